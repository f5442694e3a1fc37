/*
 * Extends TabControl so that it paints its own tabs. Each tab gets a filled rectangle, blue when
 * selected and dark grey otherwise, a light grey outline, a step image for pages with an image
 * index, the page title and its 1-based step number. The background is copied by asking the parent
 * control to paint itself into this control's area. Font changes are sent to the native window by
 * message, and WndProc edits the structure of one native message before the base class handles it.
 * Mouse move and hover store in _HotTrack and selectedIndex1 whether a tab other than the selected
 * one is under the pointer, and leaving the control clears both.
 */
using system = System;
using systemCollections = System.Collections;
using systemCollectionsGeneric = System.Collections.Generic;
using systemComponentModel = System.ComponentModel;
using systemAssemblies = System.Configuration.Assemblies;
using systemData = System.Data;
using systemDiagnostics = System.Diagnostics;
using systemDrawing = System.Drawing;
using systemDrawing2d = System.Drawing.Drawing2D;
using systemWindowsForms = System.Windows.Forms;
using systemLogging = PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// UserControlTabControl
    /// </summary>
    [systemDrawing.ToolboxBitmap(typeof(systemWindowsForms.TabControl))]
    public class UserControlTabControl : systemWindowsForms.TabControl
    {
        #region User32

        /// <summary>
        /// Declare API
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern system.IntPtr SendMessage(system.IntPtr p0, int p1, system.IntPtr p2, system.IntPtr p3);
        #endregion

        #region Constructor

        /// <summary>
        /// UserControlTabControl_new
        /// </summary>
        public UserControlTabControl()
        {
            // -1 means that no tab is recorded as being under the pointer.
            this.selectedIndex1 = -1;
            // The display manager is set to Custom just before this check, so UserPaint is always
            // turned on at construction; changing DisplayManager later does not turn it off.
            this.m_displayManager = TabControlDisplayManager.Custom;

            if (m_displayManager.Equals(TabControlDisplayManager.Custom))
            {
                this.SetStyle(systemWindowsForms.ControlStyles.UserPaint, true);
            }
            // Double buffering avoids flicker while the parent's background and every tab are
            // redrawn, and ResizeRedraw repaints the whole control on resize, because tab
            // positions depend on its size.
            this.SetStyle(systemWindowsForms.ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(systemWindowsForms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(systemWindowsForms.ControlStyles.ResizeRedraw, true);
            this.ResizeRedraw = true;
            // In Fixed size mode all tabs get the same width, which the fixed offsets used in
            // PaintTabImage and PaintTabText rely on.
            this.SizeMode = systemWindowsForms.TabSizeMode.Fixed;
            systemWindowsForms.TabSizeMode oStyle = systemWindowsForms.TabSizeMode.Fixed;
            this.SizeMode = oStyle;
        }
        #endregion

        #region Private Member
        private TabControlDisplayManager m_displayManager;

        /// <summary>
        /// The four fields are marshalled by position to and from the native memory that the
        /// message's LParam points to, so their order and types must match that layout.
        /// </summary>
        private struct TCITEM
        {
            public int xpos;
            public int width;
            public int height;
            public int pad;
        }

        public enum TabControlDisplayManager
        {
            Default,
            Custom
        }

        #endregion

        #region Public Variable
        public bool _HotTrack;
        public int selectedIndex1;
        #endregion

        #region Protected Method

        /// <summary>
        /// OnCreateControl
        /// </summary>
        protected override void OnCreateControl()
        {
            // Once the control is created, the font handling runs once, so the native window gets
            // the current font without waiting for a font change.
            base.OnCreateControl();
            this.OnFontChanged(system.EventArgs.Empty);
        }

        /// <summary>
        /// OnFontChanged
        /// </summary>
        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            // Creates a native font handle from Font and passes it to the control's window by
            // message, then sends a second message with no arguments.
            system.IntPtr hFont = this.Font.ToHfont();
            SendMessage(this.Handle, 0x30, hFont, (system.IntPtr)(-1));
            SendMessage(this.Handle, 0x1D, system.IntPtr.Zero, system.IntPtr.Zero);
            // UpdateStyles reapplies the control styles after the native window has been changed.
            this.UpdateStyles();

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            // UserControlTabControl
            this.SuspendLayout();
            this.Cursor = systemWindowsForms.Cursors.Hand;
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// DisplayManager
        /// </summary>
        [systemComponentModel.DefaultValue(typeof(TabControlDisplayManager), "Custom")]
        public TabControlDisplayManager DisplayManager
        {
            get { return m_displayManager; }
            // Only the field changes; the control is not restyled or repainted.
            set { m_displayManager = value; }
        }
        #endregion

        #region Event
        /// <summary>
        /// OnPaintBackground
        /// </summary>
        protected override void OnPaintBackground(systemWindowsForms.PaintEventArgs pevent)
        {
            // In the designer the control is filled with one color, since both gradient stops are
            // equal; at run time the parent's painting shows through.
            if ((this.DesignMode))
            {
                systemDrawing2d.LinearGradientBrush lgb = new systemDrawing2d.LinearGradientBrush(this.Bounds,
                                                                                                 system.Drawing.Color.
                                                                                                     FromArgb(174, 99, 127),
                                                                                                 system.Drawing.Color.
                                                                                                     FromArgb(174, 99, 127),
                                                                                                 60, true);
                pevent.Graphics.FillRectangle(lgb, this.Bounds);
                lgb.Dispose();
            }
            else
            {
                PaintTransparentBackground(pevent.Graphics, this.ClientRectangle);
            }
        }

        /// <summary>
        /// PaintTransparentBackground
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected void PaintTransparentBackground(system.Drawing.Graphics g, system.Drawing.Rectangle clipRect)
        {
            // Without a parent there is nothing to copy, so a vertical gradient of light system
            // colors is drawn instead.
            if (Parent != null)
            {
                // The parent paints in its own coordinates, so the clip rectangle is moved by this
                // control's Location into the parent's space.
                clipRect.Offset(Location);
                systemWindowsForms.PaintEventArgs e = new systemWindowsForms.PaintEventArgs(g, clipRect);
                // Saving the state lets the translation and smoothing mode below be undone after
                // the parent has painted.
                systemDrawing2d.GraphicsState state = g.Save();
                g.SmoothingMode = systemDrawing2d.SmoothingMode.HighQuality;

                try
                {
                    // Shifting by -Location maps the parent's point at Location onto this
                    // control's origin, e.g. a control at (10, 20) shows the parent's pixel (10,
                    // 20) at its own (0, 0).
                    g.TranslateTransform(-Location.X, -Location.Y);
                    // The parent's background is painted first and its foreground on top, as the
                    // parent would draw them itself.
                    InvokePaintBackground(Parent, e);
                    InvokePaint(Parent, e);
                }
                finally
                {
                    // The finally block restores the graphics state even if the parent's painting
                    // throws; clipRect is a by-value copy, so undoing its offset does not reach
                    // the caller.
                    g.Restore(state);
                    clipRect.Offset(-Location.X, -Location.Y);
                }
            }
            else
            {
                systemDrawing2d.LinearGradientBrush brush = new systemDrawing2d.LinearGradientBrush(this.Bounds,
                                                                              systemDrawing.SystemColors.
                                                                                  ControlLightLight,
                                                                              systemDrawing.SystemColors.ControlLight,
                                                                              systemDrawing2d.LinearGradientMode.
                                                                                  Vertical);
                g.FillRectangle(brush, this.Bounds);
                brush.Dispose();
            }
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        protected override void OnPaint(systemWindowsForms.PaintEventArgs e)
        {
            // The order sets the layering: the copied background first, then every tab, then the
            // overlay on top.
            this.PaintTransparentBackground(e.Graphics, this.ClientRectangle);
            PaintAllTabs(e);
            PaintTabOverlay(e);
        }

        #region Rectangle get the Tabs Rect
        /// <summary>
        /// Returns the bounds of a tab
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public system.Drawing.Rectangle GetTabRectnew(int index)
        {
            // GetTabRect throws ArgumentOutOfRangeException for an index outside 0 to TabCount -
            // 1, so callers pass existing tab indexes only.
            system.Drawing.Rectangle r = this.GetTabRect(index);
            return r;
        }
        #endregion
        #region Paintethe Tabs
        /// <summary>
        /// Builds the border path of a tab
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        private systemDrawing2d.GraphicsPath DrawBorder(int b)
        {
            // Builds the top, right and bottom edges; the first line has zero length and only sets
            // the start at the top-left corner. FillPath closes the figure, so the fill covers the
            // whole tab, while DrawPath leaves the left edge unstroked.
            systemDrawing2d.GraphicsPath myGraphicsPath = new systemDrawing2d.GraphicsPath();
            myGraphicsPath.Reset();
            system.Drawing.Rectangle r = this.GetTabRectnew(b);
            myGraphicsPath.AddLine(r.Left, r.Top, r.Left, r.Top);
            myGraphicsPath.AddLine(r.Left, r.Top, r.Right, r.Top);
            myGraphicsPath.AddLine(r.Right, r.Top, r.Right, r.Bottom);
            myGraphicsPath.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
            return myGraphicsPath;
        }
        /// <summary>
        /// Paints a single tab
        /// </summary>
        /// <param name="e"></param>
        /// <param name="index"></param>
        public void PaintTab(systemWindowsForms.PaintEventArgs e, int index)
        {
            // The steps run in layering order, fill, outline, image and then text, so the text
            // ends up on top.
            systemDrawing2d.GraphicsPath path = DrawBorder(index);

            PaintTabBackground(e.Graphics, index, path);

            pictureborder(e.Graphics, index, path);

            PaintTabImage(e.Graphics, index);

            PaintTabText(e.Graphics, index);

        }
        /// <summary>
        /// Paints the background of a tab
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        /// <param name="g"></param>
        private void PaintTabBackground(system.Drawing.Graphics b, int e, systemDrawing2d.GraphicsPath g)
        {
            system.Drawing.Color c0, c1;

            system.Drawing.Rectangle r = this.GetTabRectnew(e);
            // Both gradient stops use the same color, so each tab is filled with a solid color:
            // blue for the selected tab, dark grey for the others.
            if (e == this.SelectedIndex)
            {
                c0 = system.Drawing.Color.FromArgb(38, 163, 255);
                c1 = system.Drawing.Color.FromArgb(38, 163, 255);
            }
            else
            {
                c0 = system.Drawing.Color.FromArgb(58, 58, 58);
                c1 = system.Drawing.Color.FromArgb(58, 58, 58);
            }
            this.PaintTabColor(c0, c1, r, b, g);
        }
        /// <summary>
        /// Fills a tab path with a gradient
        /// </summary>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        /// <param name="rect"></param>
        /// <param name="graph"></param>
        /// <param name="path"></param>
        public void PaintTabColor(system.Drawing.Color c1, system.Drawing.Color c2, system.Drawing.Rectangle rect, system.Drawing.Graphics graph, systemDrawing2d.GraphicsPath path)
        {
            // The angle of 0 gives a left-to-right gradient across rect, and FillPath limits
            // painting to the tab's path.
            system.Drawing.Brush brush = new systemDrawing2d.LinearGradientBrush(rect, c1, c2, 0f, true);
            graph.FillPath(brush, path);
            brush.Dispose();
        }

        /// <summary>
        /// Draws the border of a tab
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        /// <param name="g"></param>
        private void pictureborder(system.Drawing.Graphics b, int e, systemDrawing2d.GraphicsPath g)
        {
            system.Drawing.Rectangle r = this.GetTabRectnew(e);;
            system.Drawing.Pen ps = new system.Drawing.Pen(system.Drawing.Color.FromArgb(0, 0, 0));

            ps = new system.Drawing.Pen(system.Drawing.Color.FromArgb(220, 220, 220));
            system.Drawing.Point pt = new system.Drawing.Point(r.Left + 2, r.Bottom + 2);
            system.Drawing.Point pe = new system.Drawing.Point(r.Left + 2, r.Top);
            // The outline is drawn in light grey along the three edges that DrawBorder builds.
            b.DrawPath(ps, g);
            ps.Dispose();
        }
        /// <summary>
        /// Draws the step image of a tab
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="index"></param>
        public void PaintTabImage(system.Drawing.Graphics graph, int index)
        {
            system.Drawing.Rectangle rectpic = GetTabRectnew(index);
     
               system.Drawing.Image img = null;

            // Only pages with an ImageIndex of 0 or more get an image. That index only switches
            // the image on; the drawn image is one of two resource images chosen by whether the
            // tab is selected.
            if (this.TabPages[index].ImageIndex > -1)
            {
                if (index == this.SelectedIndex)
                    img = TalreLinUI.Properties.Resources.Active_step;
                else
                    img = TalreLinUI.Properties.Resources.normal_step;
            }

            if (img != null)
                graph.DrawImage(img, rectpic.Left + 15, rectpic.Top + 13, 20, 20);
        }
        /// <summary>
        /// Draws the text and step number of a tab
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        private void PaintTabText(system.Drawing.Graphics b, int e)
        {
            string text = this.TabPages[e].Text;
            system.Drawing.Rectangle r = new system.Drawing.Rectangle();
            system.Drawing.Rectangle rtext = new system.Drawing.Rectangle();
            system.Drawing.Rectangle rnumber = new system.Drawing.Rectangle();
            try
            {
                r = GetTabRectnew(e);
                system.Drawing.StringFormat format = new system.Drawing.StringFormat();
                format.Alignment = system.Drawing.StringAlignment.Near;
                format.LineAlignment = system.Drawing.StringAlignment.Center;

                format.Trimming = system.Drawing.StringTrimming.EllipsisCharacter;
                system.Drawing.Brush foreBrush;
                if (!this.TabPages[e].Enabled)
                {
                    foreBrush = system.Drawing.SystemBrushes.ControlDark;
                }
                else
                {
                    foreBrush = system.Drawing.SystemBrushes.ControlText;
                }
                system.Drawing.Font textFont = this.Font;
                // The title starts 45 pixels in, to the right of the step image, which ends at
                // left + 35.
                rtext = new system.Drawing.Rectangle(r.Left + 45, r.Top, r.Width, r.Height);
                // The number box at left + 19, top + 13 lies inside the step image's area, so the
                // step number is drawn over the image.
                rnumber = new system.Drawing.Rectangle(r.Left + 19, r.Top + 13, 20, 20);
                // The selected tab shows white text and a black number; the others show both in
                // light grey.
                if (e == this.SelectedIndex)
                {
                    b.DrawString(text, textFont, new system.Drawing.SolidBrush(system.Drawing.Color.White), rtext, format);

                    // The index is shown 1-based, so the first tab reads "1".
                    b.DrawString(string.Format("{0}", e + 1), textFont, new system.Drawing.SolidBrush(system.Drawing.Color.Black), rnumber, format);
                }
                else
                {
                    b.DrawString(text, textFont, new system.Drawing.SolidBrush(system.Drawing.Color.FromArgb(171, 171, 171)), rtext, format);

                    b.DrawString(string.Format("{0}", e + 1), textFont, new system.Drawing.SolidBrush(system.Drawing.Color.FromArgb(171, 171, 171)), rnumber, format);

                }

            }
            catch (system.Exception ex)
            {
                // A failure is logged and not rethrown, so one tab's text failing does not stop
                // the remaining tabs from being painted.
                systemLogging.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-1227527185 + -668662762) ^ -1896211507), ex, false);
            }
            finally
            {
                QuareRel.ExtensionMethodsClass.TryDispose(rtext);
                QuareRel.ExtensionMethodsClass.TryDispose(r);
                QuareRel.ExtensionMethodsClass.TryDispose(rnumber);
            }
        }

        /// <summary>
        /// Paints all tabs
        /// </summary>
        /// <param name="b"></param>
        private void PaintAllTabs(systemWindowsForms.PaintEventArgs b)
        {
            // Tabs are painted in index order, so a later tab covers an earlier one wherever their
            // rectangles overlap.
            if (this.TabCount > 0)
            {
                for (int e = 0; e < this.TabCount; e += 1)
                {
                    this.PaintTab(b, e);
                }
            }
        }
        /// <summary>
        /// Paints an overlay over the tabs
        /// </summary>
        /// <param name="b"></param>
        private void PaintTabOverlay(systemWindowsForms.PaintEventArgs b)
        {
            if (this.TabCount > 0)
            {

            }
        }
        #endregion
        /// <summary>
        /// WndProc
        /// </summary>
        protected override void WndProc(ref system.Windows.Forms.Message m)
        {
            // For this one message the LParam structure is read, its position moved 2 pixels left,
            // its width reduced by 4 and its pad increased by 4, then written back into the same
            // native memory before the base class processes the message.
            if (m.Msg == 0x1328)
            {
                TCITEM Gss_TCItem = (TCITEM)m.GetLParam(typeof(TCITEM));

                Gss_TCItem.xpos -= 2;
                Gss_TCItem.width -= 4;
                Gss_TCItem.pad += 4;

                // Passing true to StructureToPtr frees any content of the old structure before it
                // is overwritten.
                system.Runtime.InteropServices.Marshal.StructureToPtr(Gss_TCItem, m.LParam, true);
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// OnMouseHover
        /// </summary>
        protected override void OnMouseHover(System.EventArgs e)
        {
            base.OnMouseHover(e);
            // The state is cleared first, so it stays cleared unless a tab other than the selected
            // one is found under the pointer.
            this._HotTrack = false;
            this.selectedIndex1 = -1;
            // Control.MousePosition is named in full to get the screen position; the unqualified
            // name refers to this class's property, which is already in client coordinates.
            System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);

            System.Drawing.Rectangle r = new System.Drawing.Rectangle(p.X, p.Y, 1, 1);

            int index = -1;

            // The first tab whose rectangle overlaps the 1-by-1 rectangle at the pointer wins.
            for (int i = 0; i < this.TabCount; i++)
            {
                System.Drawing.Rectangle r1 = GetTabRect(i);

                if (r1.IntersectsWith(r))
                {
                    index = i;
                    break;
                }
            }
            // When the pointer is over no tab, index stays -1, so _HotTrack can be true while
            // selectedIndex1 is -1 whenever a tab is selected.
            if (index != this.SelectedIndex)
            {
                // MousePosition here is this class's property, which mirrors X when
                // RightToLeftLayout is set; the check holds when it matches the unmirrored point
                // used for r.
                if (r.Contains(MousePosition))
                {
                    this._HotTrack = true;
                    this.selectedIndex1 = index;
                }
            }
        }

        /// <summary>
        /// OnMouseMove
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Runs the same pointer-to-tab lookup as OnMouseHover, so the state is kept up to date
            // on every move.
            this._HotTrack = false;
            this.selectedIndex1 = -1;
            System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);

            System.Drawing.Rectangle r = new System.Drawing.Rectangle(p.X, p.Y, 1, 1);

            int index = -1;

            for (int i = 0; i < this.TabCount; i++)
            {
                System.Drawing.Rectangle r1 = this.GetTabRect(i);

                if (r1.IntersectsWith(r))
                {
                    index = i;
                    break;
                }
            }
            if (index != this.SelectedIndex)
            {
                if (r.Contains(MousePosition))
                {
                    this._HotTrack = true;
                    this.selectedIndex1 = index;
                }
            }
        }

        /// <summary>
        /// MousePosition
        /// </summary>
        public system.Drawing.Point MousePosition
        {
            get
            {
                // Converts the screen position to client coordinates and mirrors X under
                // RightToLeftLayout, e.g. Width 300 and client X 40 give 260.
                System.Drawing.Point point = this.PointToClient(systemWindowsForms.Control.MousePosition);
                if ((this.RightToLeftLayout))
                {
                    point.X = this.Width - point.X;
                }
                return point;
            }
        }

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control clears the state, so no tab stays recorded as under the pointer.
            this._HotTrack = false;
            this.selectedIndex1 = -1;
        }
        #endregion
    }
}
