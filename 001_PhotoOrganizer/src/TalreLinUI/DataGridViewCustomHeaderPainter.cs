/*
 * Paints DataGridView column header cells by hand from a CellPainting handler. Each header gets a
 * white fill, an optional background image, one-pixel separator lines on the bottom and right
 * edges, the header's own content and, optionally, a check box. All settings are static, so
 * SeparatorColor and HeaderImage apply to every grid in the process that calls Paint, and they are
 * read again at each paint. Both Paint overloads act only on header-row cells and mark the event
 * handled, which stops the grid from painting those cells itself. The second overload also records
 * the check box rectangle in a shared static field.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TalreLinUI
{
    /// <summary>
    /// Custom header painter for the datagridview
    /// </summary>
    public class DataGridViewCustomHeaderPainter
    {
        #region Static Fields

        /// <summary>
        /// Transparent means the color is not set, and Paint then uses a light gray pen instead.
        /// </summary>
        static Color separatorColor = Color.Transparent;
        static Image headerImage = null;
        /// <summary>
        /// Overwritten on every call of the check box overload, so it holds the box of the last
        /// header cell painted, across all columns and grids.
        /// </summary>
        static Rectangle rectHeader;
        /// <summary>
        /// Size of the header check box in pixels, used to centre it in the cell.
        /// </summary>
        static int checkBoxWidth = 15;
        static int checkBoxHeight = 15;

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets or sets the color of the separator drawn after every row.
        /// The default value is Color.Transparent
        /// </summary>
        static public Color SeparatorColor
        {
            get { return separatorColor; }
            set { separatorColor = value; }
        }

        /// <summary>
        /// Gets or sets the image to be used for the background of the header
        /// </summary>
        static public Image HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for the DataGridViewCustomHeaderPainter.
        /// </summary>
        public DataGridViewCustomHeaderPainter() { }

        #endregion

        #region Static Functions

        /// <summary>
        /// Paints the header
        /// </summary>
        /// <param name="oDGVCellPaintEventArgs">DataGridViewCellPaintEventArgs object as provided by the CellPainting event of the DataGridView</param>
        static public void Paint(DataGridViewCellPaintingEventArgs oDGVCellPaintEventArgs)
        {
            // RowIndex -1 is the column header row. Cells in data rows are left to the grid's
            // default painting.
            if (oDGVCellPaintEventArgs.RowIndex == -1)
            {
                Brush backBrush = new SolidBrush(Color.White);

                Pen separatorPen = null;
                if (separatorColor == Color.Transparent)
                {
                    separatorPen = new Pen(Color.FromArgb(213, 213, 213));
                }
                else
                {
                    separatorPen = new Pen(separatorColor);
                }

                oDGVCellPaintEventArgs.Graphics.FillRectangle(backBrush, oDGVCellPaintEventArgs.CellBounds);
                
                if (headerImage != null)
                {
                    // The image is drawn at the cell's origin with the cell's height but with the
                    // width of the clip area, so it is stretched to that width rather than to the
                    // cell's width.
                    oDGVCellPaintEventArgs.Graphics.DrawImage(headerImage, oDGVCellPaintEventArgs.CellBounds.X, oDGVCellPaintEventArgs.CellBounds.Y, oDGVCellPaintEventArgs.ClipBounds.Width, oDGVCellPaintEventArgs.CellBounds.Height);
                }
                
                // The bottom and right lines sit one pixel inside the cell bounds, because Bottom
                // and Right lie just past the last pixel row and column.
                oDGVCellPaintEventArgs.Graphics.DrawLine(separatorPen, oDGVCellPaintEventArgs.CellBounds.Left, oDGVCellPaintEventArgs.CellBounds.Bottom - 1, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Bottom - 1);
                oDGVCellPaintEventArgs.Graphics.DrawLine(separatorPen, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Top, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Bottom);
                // Content is painted after the background and lines so that header text and glyphs
                // stay on top.
                oDGVCellPaintEventArgs.PaintContent(oDGVCellPaintEventArgs.ClipBounds);
                // Without Handled set, the grid would paint its default header over this drawing.
                oDGVCellPaintEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Paints the header 
        /// </summary>
        /// <param name="oDGVCellPaintEventArgs">DataGridViewCellPaintEventArgs object as provided by the CellPainting event of the DataGridView</param>
        static public void Paint(DataGridViewCellPaintingEventArgs oDGVCellPaintEventArgs, bool bChecked)
        {
            if (oDGVCellPaintEventArgs.RowIndex == -1)
            {
                // Centres the box using integer division. A 100 by 24 cell at (0,0) gives a 15 by
                // 15 box at (42,4).
                rectHeader = new Rectangle(oDGVCellPaintEventArgs.CellBounds.Location.X + (oDGVCellPaintEventArgs.CellBounds.Width - checkBoxWidth) / 2, oDGVCellPaintEventArgs.CellBounds.Location.Y + (oDGVCellPaintEventArgs.CellBounds.Height - checkBoxHeight) / 2, checkBoxWidth, checkBoxHeight);

                Brush backBrush = new SolidBrush(Color.White);

                Pen separatorPen = null;
                if (separatorColor == Color.Transparent)
                {
                    separatorPen = new Pen(Color.FromArgb(213, 213, 213));
                }
                else
                {
                    separatorPen = new Pen(separatorColor);
                }

                oDGVCellPaintEventArgs.Graphics.FillRectangle(backBrush, oDGVCellPaintEventArgs.CellBounds);

                if (headerImage != null)
                {
                    System.Drawing.Imaging.ImageAttributes imgBrush = new System.Drawing.Imaging.ImageAttributes();
                    // Tile wrap mode is set on the attributes passed to DrawImage below, which
                    // maps the whole image, from 0,0 to its own width and height, onto the full
                    // cell bounds.
                    imgBrush.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);
                    // Scaled as if in tile mode, but scale to fit the rectangle
                    oDGVCellPaintEventArgs.Graphics.DrawImage(headerImage, new Rectangle(oDGVCellPaintEventArgs.CellBounds.X, oDGVCellPaintEventArgs.CellBounds.Y, oDGVCellPaintEventArgs.CellBounds.Width, oDGVCellPaintEventArgs.CellBounds.Height), 0, 0, headerImage.Width, headerImage.Height, System.Drawing.GraphicsUnit.Pixel, imgBrush);

                }

                oDGVCellPaintEventArgs.Graphics.DrawLine(separatorPen, oDGVCellPaintEventArgs.CellBounds.Left, oDGVCellPaintEventArgs.CellBounds.Bottom - 1, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Bottom - 1);
                oDGVCellPaintEventArgs.Graphics.DrawLine(separatorPen, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Top, oDGVCellPaintEventArgs.CellBounds.Right - 1, oDGVCellPaintEventArgs.CellBounds.Bottom);
                oDGVCellPaintEventArgs.PaintContent(oDGVCellPaintEventArgs.ClipBounds);

                // The check box is drawn only in the first column's header, and after
                // PaintContent, so it sits above any header text.
                if (oDGVCellPaintEventArgs.ColumnIndex == 0)
                {
                    if (bChecked == true)
                    {
                        // ButtonState here is the Windows Forms enum that ControlPaint takes, not
                        // a cell property, and bChecked alone decides between checked and
                        // unchecked.
                        ControlPaint.DrawCheckBox(oDGVCellPaintEventArgs.Graphics, rectHeader, ButtonState.Checked);

                    }
                    else
                    {
                        ControlPaint.DrawCheckBox(oDGVCellPaintEventArgs.Graphics, rectHeader, ButtonState.Normal);
                    }
                }

                oDGVCellPaintEventArgs.Handled = true;
            }
        }

        #endregion
    }
}
