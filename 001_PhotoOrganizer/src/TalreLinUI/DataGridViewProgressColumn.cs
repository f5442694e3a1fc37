/*
 * Shows an integer per row as a progress bar with a status label, inside a DataGridView image
 * column. The column only installs ProgressCell as its template. The cell declares int as its
 * value type and returns a 1 by 1 blank bitmap as its formatted value, so the image cell has no
 * image of its own to draw. The cell then paints the bar and the text itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalreLinUI
{
    /// <summary>
    /// The grid column for displaying progress bars inside the dgv cell. Use
    /// Percent field to sets the bar progress 
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn() : base()
        {
            CellTemplate = new TalreLinUI.ProgressCells.ProgressCell();
        }
    }
}
namespace TalreLinUI.ProgressCells
{
    /// <summary>
    /// Implementation of the inner cell (DataGridViewCell). Do not use directly
    /// </summary>
    internal class ProgressCell : DataGridViewImageCell
    {
        static Image empty;

        static ProgressCell()
        {
            empty = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        public ProgressCell() : base()
        {
            this.ValueType = typeof(int);
        }

        protected override object GetFormattedValue(object value,int rowIndex, ref DataGridViewCellStyle cellStyle,System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,DataGridViewDataErrorContexts context)
        {
            // The int is never turned into an image, because every value formats to the same blank
            // bitmap.
            return empty;
        }

        protected override void Paint(System.Drawing.Graphics g,System.Drawing.Rectangle clipBounds,System.Drawing.Rectangle cellBounds,int rowIndex,DataGridViewElementStates cellState,object value,object formattedValue,string errorText,DataGridViewCellStyle cellStyle,DataGridViewAdvancedBorderStyle advancedBorderStyle,DataGridViewPaintParts paintParts)
        {
            int percent=0;
            if( value != null ){
                // A null value counts as 0. Any other value must be a boxed int, or the cast
                // throws.
                percent = (int)value;
            }
            float frac = ((float)percent) / 100;

            SolidBrush backgroundBrush = new SolidBrush(cellStyle.BackColor);
            Brush foregroundBrush = new SolidBrush(cellStyle.ForeColor);

            // Lets the base cell paint every requested part except the content foreground, leaving
            // the inside of the cell for the bar.
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts&(~DataGridViewPaintParts.ContentForeground));

            // Draw progress
            if (frac >= 0)
            {
                // The bar starts 2 pixels in and is 4 pixels narrower than its share. For example,
                // 40 in a 200-pixel cell gives 0.4 * 200 - 4 = 76 pixels.
                g.FillRectangle(new SolidBrush(Color.FromArgb(163, 189, 242)), cellBounds.X + 2, cellBounds.Y + 2, Convert.ToInt32(((float)(frac * cellBounds.Width)) - 4), cellBounds.Height - 4);

                // 0 shows Waiting, exactly 100 shows Completed, and any other non-negative value
                // shows the number with a percent sign.
                if (frac == 0) g.DrawString("Waiting", cellStyle.Font, foregroundBrush, cellBounds.X + 6, cellBounds.Y + 2);
                else if (percent == 100) g.DrawString("Completed", cellStyle.Font, foregroundBrush, cellBounds.X + 6, cellBounds.Y + 2);
                else g.DrawString(percent.ToString() + "%", cellStyle.Font, foregroundBrush, cellBounds.X + 6, cellBounds.Y + 2);
            }
            else {
                // Only -1 and -2 have labels. Any other negative value leaves the cell with just
                // its base painting.
                if (percent < 0)
                {
                    if (percent == -1) g.DrawString("Cancelled", cellStyle.Font, foregroundBrush, cellBounds.X + 6, cellBounds.Y + 2);
                    else if (percent == -2) g.DrawString("Not Downloaded", cellStyle.Font, foregroundBrush, cellBounds.X + 6, cellBounds.Y + 2);
                }
            }
        }
    }
}
