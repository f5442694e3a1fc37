/*
 * Extends the DataGridView text cell so that it draws an image at its left edge and shifts its
 * text right by padding equal to the image width. Each cell can hold its own image. When it has
 * none, the Image getter falls back to the Image of an owning TextAndImageColumn, and Paint draws
 * whichever image the getter returns on top of the normal text cell. Clone carries the image and
 * its size over, so cells built from a column's template keep them.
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

namespace PhotoOrganizer
{
    /// <summary>
    /// TextAndImageCell
    /// </summary>
    public class TextAndImageCell : systemWindowsForms.DataGridViewTextBoxCell
    {
        #region Constructor
        /// <summary>
        /// TextAndImageCell_New
        /// </summary>
        public TextAndImageCell()
        {

        }
        #endregion

        #region Private Member
        private system.Drawing.Image m_oImage;
        private system.Drawing.Size m_oImageSize;
        #endregion

        #region Public Method

        #region  Clone

        /// <summary>
        /// TextAndImageCell_Clone
        /// </summary>
        public override object Clone()
        {
            // base.Clone creates a cell of the same runtime type and copies the standard cell
            // state, but not the fields declared here, so they are copied by hand; the image is
            // shared by reference, not duplicated.
            TextAndImageCell c = base.Clone() as TextAndImageCell;
            c.m_oImage = this.m_oImage;
            c.m_oImageSize = this.m_oImageSize;
            return c;
        }
        #endregion
        #endregion

        #region Property

        /// <summary>
        /// TextAndImageCell_Image
        /// </summary>
        public system.Drawing.Image Image
        {
            get
            {
                // Without an owning TextAndImageColumn there is nothing to fall back to, so only
                // the cell's own image counts.
                if (this.OwningColumn == null || cell_property() == null)
                {
                    return m_oImage;
                }
                // A cell's own image takes precedence over the column's image.
                return m_oImage != null ? m_oImage : cell_property().Image;
            }
            set
            {
                // Setting the same image again is skipped, so the style is not rewritten.
                if (m_oImage != value)
                {
                    m_oImage = value;
                    // A null value clears the image and leaves an empty size.
                    this.m_oImageSize = value != null ? value.Size : system.Drawing.Size.Empty;
                    // The inherited top, right and bottom padding are kept and the left padding is
                    // replaced by the image width, e.g. a 16-pixel-wide image with inherited
                    // padding (2, 3, 4, 5) gives (16, 3, 4, 5), so the text starts after the
                    // image.
                    system.Windows.Forms.Padding inheritedPadding = this.InheritedStyle.Padding;
                    this.Style.Padding = new system.Windows.Forms.Padding(m_oImageSize.Width,
                                                                       inheritedPadding.Top, inheritedPadding.Right,
                                                                       inheritedPadding.Bottom);
                }
            }
        }

        #endregion

        #region Protected Method
        /// <summary>
        /// TextAndImageCell_Paint
        /// </summary>
        protected override void Paint(system.Drawing.Graphics graphics, system.Drawing.Rectangle clipBounds, system.Drawing.Rectangle cellBounds, int rowIndex, systemWindowsForms.DataGridViewElementStates cellState, object value, object formattedValue, string errorText, systemWindowsForms.DataGridViewCellStyle cellStyle, systemWindowsForms.DataGridViewAdvancedBorderStyle advancedBorderStyle, systemWindowsForms.DataGridViewPaintParts paintParts)
        {
            // The base cell draws its background, border and text first, so the image is drawn
            // over them.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (Image != null)
            {
                // cellBounds is a struct passed by value, so moving it down 3 pixels affects only
                // this drawing, not the caller.
                cellBounds.Y += 3;
                // The container scopes the clip change: EndContainer restores the clip, and the
                // unscaled image is cut off at the cell's edges instead of spilling into
                // neighbouring cells.
                systemDrawing2d.GraphicsContainer container = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                graphics.DrawImageUnscaled(Image, cellBounds.Location);
                graphics.EndContainer(container);
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// TextAndImageCell_cell_property
        /// </summary>
        private TextAndImageColumn cell_property()
        {
            // Returns null when the cell has no owning column or the column is another type.
            return this.OwningColumn as TextAndImageColumn;
        }

        #endregion

    }
}
