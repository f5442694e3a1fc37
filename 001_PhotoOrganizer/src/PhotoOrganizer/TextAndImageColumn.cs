/*
 * Extends the DataGridView text column so that its cells are TextAndImageCell and it holds a
 * default image for them. Setting Image stores the image and its size and sets the left padding of
 * the column's DefaultCellStyle to the image width, so cell text starts after the image. Cells
 * without their own image read this one through their Image getter, and ImageSize gives other code
 * in the assembly the stored size.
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
    /// TextAndImageColumn
    /// </summary>
    public class TextAndImageColumn : systemWindowsForms.DataGridViewTextBoxColumn
    {
        #region Contructor and destructor
        /// <summary>
        /// TextAndImageColumn_New
        /// </summary>
        public TextAndImageColumn()
        {
            // The template decides the type of cells in new rows, so those cells are
            // TextAndImageCell and can reach this column's image.
            this.CellTemplate = new TextAndImageCell();
        }
        #endregion

        #region Private member
        private system.Drawing.Image m_oImage;
        private system.Drawing.Size m_oImageSize;
        #endregion

        #region Method
        /// <summary>
        /// TextAndImageColumn_Clone
        /// </summary>
        public override object Clone()
        {
            // As with the cell, base.Clone does not copy the fields declared here, so the image
            // reference and size are copied by hand.
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
            c.m_oImage = this.m_oImage;
            c.m_oImageSize = this.m_oImageSize;
            return c;
        }
        #endregion

        #region Property
        /// <summary>
        /// TextAndImageColumn_Image
        /// </summary>
        public system.Drawing.Image Image
        {
            get { return m_oImage; }
            set
            {
                // The comparison is by reference. Once an image is set, the new value must not be
                // null, because its Size is read next.
                if (Image != value)
                {
                    m_oImage = value;
                    this.m_oImageSize = value.Size;
                    // Padding is copied only when an inherited style is available; the left side
                    // becomes the image width and the other three sides are kept.
                    if (this.InheritedStyle != null)
                    {
                        system.Windows.Forms.Padding inheritedPadding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new system.Windows.Forms.Padding(m_oImageSize.Width,
                                                                   inheritedPadding.Top, inheritedPadding.Right,
                                                                   inheritedPadding.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// TextAndImageColumn_cell_property
        /// </summary>
        private TextAndImageCell cell_property()
        {
            return this.CellTemplate as TextAndImageCell;
        }

        /// <summary>
        /// TextAndImageColumn_ImageSize
        /// </summary>
        internal system.Drawing.Size ImageSize()
        {
            // Returns the size stored when Image was last set, or an empty size if it never was.
            return this.m_oImageSize;
        }
        #endregion

    }
}
