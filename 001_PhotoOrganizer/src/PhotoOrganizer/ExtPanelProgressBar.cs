/*
 * Draws a horizontal progress bar on a Panel by filling rectangles in BarColor from the left edge.
 * Setting MinValue, MaxValue or Value recomputes the width in pixels of one value step from the
 * panel's Width and the value range, and setting Value or BarColor repaints the panel at once.
 * OnPaint fills one step width for each value above MinValue and remembers how many steps it drew,
 * so the next paint can treat those steps as done and add the new ones one by one. MinValue and
 * MaxValue need to be set, with MaxValue above MinValue, before Value is used, or the step width
 * keeps its previous value, which starts at zero.
 */
using system = System;
using systemCollections = System.Collections;
using systemCollectionsGeneric = System.Collections.Generic;
using systemComponentModel = System.ComponentModel;
using systemConfigurationAssemblies = System.Configuration.Assemblies;
using systemData = System.Data;
using systemDiagnostics = System.Diagnostics;
using systemDrawing = System.Drawing;
using systemWindowsForms = System.Windows.Forms;
using systemReflection = System.Reflection;
using systemLogging = PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// cExtPanelProgressBar
    /// </summary>
    public class ExtPanelProgressBar : systemWindowsForms.Panel
    {
        #region Private Member

        /// <summary>
        /// m_intMaxSize
        /// </summary>
        private int m_intMaxSize;

        /// <summary>
        /// m_intMinSize
        /// </summary>
        private int m_intMinSize;

        /// <summary>
        /// m_intCurrentSize
        /// </summary>
        private int m_intCurrentSize;

        /// <summary>
        /// m_intUsedSize
        /// </summary>
        private int m_intUsedSize;

        /// <summary>
        /// m_sglPixelSize
        /// </summary>
        private float m_sglPixelSize;

        /// <summary>
        /// m_intMaxPixelSize
        /// </summary>
        private int m_intMaxPixelSize;

        /// <summary>
        /// m_colBarColor
        /// </summary>
        private System.Drawing.Color m_colBarColor;

        /// <summary>
        /// m_colBorderColor
        /// </summary>
        private System.Drawing.Color m_colBorderColor;

        /// <summary>
        /// m_sglStepOffset
        /// </summary>
        private float m_sglStepOffset;

        /// <summary>
        /// m_intMinPixelSize
        /// </summary>
        private int m_intMinPixelSize;

        /// <summary>
        /// m_intUsedWidth
        /// </summary>
        private int m_intUsedWidth;

        #endregion Private Member

        #region Public Property

        /// <summary>
        /// MinValue
        /// </summary>
        public int MinValue
        {
            get
            {
                return m_intMinSize;
            }
            set
            {
                // Raising the minimum also lifts the count of steps recorded as already painted to
                // at least the new minimum, which OnPaint compares against.
                m_intMinSize = value;
                if (m_intUsedWidth < m_intMinSize)
                {
                    m_intUsedWidth = m_intMinSize;
                }
                // The step width depends on the range, so it is recomputed whenever either bound
                // changes.
                RecalculatePixelSize();
            }
        }

        /// <summary>
        /// MaxValue
        /// </summary>
        public int MaxValue
        {
            get
            {
                return m_intMaxSize;
            }
            set
            {
                // Lowering the maximum below the current value clamps the value down to it; the
                // painted step count is not recomputed until Value is set again.
                m_intMaxSize = value;
                if (m_intCurrentSize > m_intMaxSize)
                {
                    m_intCurrentSize = m_intMaxSize;
                }
                RecalculatePixelSize();
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        public int Value
        {
            get
            {
                return m_intCurrentSize;
            }
            set
            {
                // Only the lower bound is checked here: a value below MinValue shows a message box
                // and is clamped up to MinValue, while a value above MaxValue is stored as given.
                m_intCurrentSize = value;
                if (m_intCurrentSize < m_intMinSize)
                {
                    system.Windows.Forms.MessageBox.Show(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(971312117 ^ 971333791));
                    m_intCurrentSize = m_intMinSize;
                }
                RecalculatePixelSize();
                // The bar length is counted in steps above the minimum, e.g. MinValue 10 and Value
                // 25 give 15 steps.
                m_intUsedSize = m_intCurrentSize - m_intMinSize;
                // Invalidate marks the panel for repainting and Update paints it right away, so
                // the bar moves even before the calling code returns to the message loop.
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// BarColor
        /// </summary>
        public system.Drawing.Color BarColor
        {
            get { return m_colBarColor; }
            set
            {
                m_colBarColor = value;
                // A new color is shown immediately, in the same way as a new value.
                this.Invalidate();
                this.Update();
            }
        }

        #endregion Public Property

        #region Private Methods

        /// <summary>
        /// Recalculates the pixel size of one value step
        /// </summary>
        private void RecalculatePixelSize()
        {
            // Only a range with MaxValue above MinValue updates the step width; otherwise the
            // previous width is kept. Example: Width 200, MinValue 0, MaxValue 50 give 200 / 50 =
            // 4 pixels per step.
            if (m_intMaxSize > m_intMinSize)
            {
                float sglRange = system.Math.Abs(m_intMaxSize - m_intMinSize);
                if (sglRange > 0f)
                {
                    m_sglPixelSize = this.Width / sglRange;
                }
                else
                {
                    m_sglPixelSize = this.Width;
                }
            }
            // With a step width of 4 on a 200-pixel panel, the first result is ceil(200 / 4) = 50,
            // the number of steps across the panel, and the offset is ceil(4 / 10) = 1.
            if (m_sglPixelSize > 0f)
            {
                m_intMinPixelSize = (int)system.Math.Ceiling(this.Width / m_sglPixelSize);
                m_sglStepOffset = (int)system.Math.Ceiling(m_sglPixelSize / m_intMaxPixelSize);
            }
            else
            {
                // With no step width yet, Width / m_intMaxPixelSize is integer division, so a
                // 205-pixel panel gives 20.
                m_intMinPixelSize = 1;
                m_sglStepOffset = this.Width / m_intMaxPixelSize;
            }
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// OnPaint
        /// </summary>
        protected override void OnPaint(systemWindowsForms.PaintEventArgs e)
        {
            // When the bar has fewer steps than were last painted, the whole bar is drawn again as
            // one rectangle from the left edge.
            if (m_intUsedSize < m_intUsedWidth)
            {
                system.Drawing.RectangleF rect = new system.Drawing.RectangleF(0, 0, m_sglPixelSize * m_intUsedSize, this.Height);
                e.Graphics.FillRectangle(new system.Drawing.SolidBrush(m_colBarColor), rect);
            }
            else
            {
                // Otherwise the previously painted part is filled again, then each new step gets
                // its own rectangle. Example: step width 4, 10 steps painted before and 13 now
                // fill 0 to 40, then three 4-pixel rectangles at 40, 44 and 48, so the bar ends at
                // 52.
                int intStepsToDo = m_intUsedSize - m_intUsedWidth;

                system.Drawing.RectangleF rect = new system.Drawing.RectangleF(0, 0, m_sglPixelSize * m_intUsedWidth, this.Height);
                e.Graphics.FillRectangle(new system.Drawing.SolidBrush(m_colBarColor), rect);

                float sglLeft = m_sglPixelSize * m_intUsedWidth;
                for (int i = 1; i <= intStepsToDo; i++)
                {
                    rect = new system.Drawing.RectangleF(sglLeft, 0, m_sglPixelSize, this.Height);
                    e.Graphics.FillRectangle(new system.Drawing.SolidBrush(m_colBarColor), rect);
                    sglLeft = sglLeft + m_sglPixelSize;
                }
            }

            // The next paint compares against this count to decide which steps are new.
            m_intUsedWidth = m_intUsedSize;
            base.OnPaint(e);
            e.Dispose();
        }
        #endregion Protected Methods

        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExtPanelProgressBar()
        {
            // m_intMaxPixelSize is a divisor in RecalculatePixelSize, so it gets a non-zero value
            // here before any property setter can run that calculation.
            m_intMinPixelSize = 1;
            m_colBarColor = system.Drawing.Color.Black;
            m_colBorderColor = system.Drawing.Color.White;
            m_intMaxPixelSize = 10;
        }
        #endregion Constructor and Destructor

    }
}
