/*
 * Extends the grid so that the area below the last row looks like it holds more empty rows, and
 * draws a one-pixel outer border in a settable color. OnPaint lets the base class draw the real
 * cells, then draws the border. It fills the blank space below with the cell and row-header back
 * colors, extends the vertical column lines and horizontal row lines, and shades alternating rows.
 * Scrolling repaints the whole control because these extra lines depend on the horizontal scroll
 * position. Double buffering in the constructor keeps these full repaints from flickering.
 */
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
    public class cDataGridView : DataGridView
    {
        #region Variables

        /// <summary>
        /// Color of the outer rectangle drawn in OnPaint; the constructor starts it as black.
        /// </summary>
        private Color m_borderColor;

        #endregion
        #region Event Handlers
        public cDataGridView()
        {
            m_borderColor = Color.Black;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
             
        }
        #endregion

        #region Methods
        public Color BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
            }
        }
        #endregion
        #region Overridden Methods
        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            // The extended column lines are placed from the first displayed column and its hidden
            // width, which change on horizontal scroll, so the whole control is redrawn to avoid
            // leaving stale lines behind.
            this.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            base.OnPaint(e);

            int rowH = this.RowTemplate.Height;
            int gridH = this.Height - 2;
            int gridW = this.Width - 2;

            int tableW = 0;

            // Bottom edge of the last real row, assuming every row has the template height; e.g.
            // header 23, row height 22 and 3 rows give 23 + 66 = 89.
            int tableTopRimY = ColumnHeadersHeight + (rowH * RowCount);
            int tableTopY = tableTopRimY + 1;

            // With a control height of 200, gridH is 198 and the empty space is 198 - 89 = 109;
            // zero or less means the rows fill the control, so only the border is drawn.
            int emptySpaceH = gridH - tableTopRimY;

            e.Graphics.DrawRectangle(new Pen(m_borderColor), 0, 0, this.Width - 1, this.Height - 1);

            if (emptySpaceH <= 0)
                return;


            int tableRightX = 0;
            int tableLeftX = 0;

            Pen p;

            // The table width is the sum of the visible column widths plus the row-header width,
            // or plus 1 for the left edge when there are no row headers; it stays 0 when there are
            // no columns.
            if (Columns.Count > 0)
            {
                if (RowHeadersVisible)
                    tableW = RowHeadersWidth;
                else
                    tableW = 1;

                for (int i = 0; i < ColumnCount; i++)
                {

                    if (Columns[i].Visible)
                        tableW += Columns[i].Width;
                }

            }

            // Narrows the drawing area to the table when the table is narrower than the control,
            // so row lines and fills stop at the last column.
            if (tableW < gridW && tableW > 0)
                gridW = tableW;

            p = new Pen(GridColor, 1);

            e.Graphics.FillRectangle(new SolidBrush(DefaultCellStyle.BackColor),
                new Rectangle(1, tableTopY, gridW, emptySpaceH));

            if (RowHeadersVisible)
            {
                e.Graphics.FillRectangle(new SolidBrush(RowHeadersDefaultCellStyle.BackColor),
                new Rectangle(2, tableTopY, RowHeadersWidth - 2, emptySpaceH));


                e.Graphics.DrawLine(p, RowHeadersWidth, tableTopY,
                    RowHeadersWidth, gridH);

                tableLeftX = RowHeadersWidth;
            }
            else
                tableLeftX = 1;

            // A negative first-column index means no scrolling column is shown, so no lines or
            // shading are drawn.
            if (Columns.Count > 0 && FirstDisplayedScrollingColumnIndex >= 0)
            {
                int hiddenW = FirstDisplayedScrollingColumnHiddenWidth;
                int i = FirstDisplayedScrollingColumnIndex;

                // Subtracts the part of the first column scrolled off to the left; e.g. left edge
                // 41, width 100, hidden 30 put the first line at x = 111.
                tableRightX = tableLeftX + Columns[i].Width - hiddenW;

                e.Graphics.DrawLine(p, tableRightX, tableTopY,
                    tableRightX, gridH);

                bool endLoop = false;
                // Adds each displayed column's width and draws its right edge until an edge would
                // pass gridW or the columns run out.
                while (tableRightX <= gridW & endLoop == false)
                {
                    i++;
                    if (i < ColumnCount)
                    {
                        if (Columns[i].Displayed)
                        {
                            tableRightX += Columns[i].Width;

                            if (tableRightX <= gridW)
                            {
                                e.Graphics.DrawLine(p, tableRightX, tableTopY,
                                    tableRightX, gridH);
                            }
                            else
                                endLoop = true;
                        }
                    }
                    else
                        endLoop = true;
                }

                int tableBottomY = tableTopY - 1;
                // Starting at RowCount continues the real rows' index sequence, so odd indices get
                // the alternate color; with 3 real rows, the first empty row (index 3) is shaded.
                int rowIndex = RowCount;
                while (tableBottomY <= gridH)
                {
                    e.Graphics.DrawLine(p, 1, tableBottomY,
                        gridW, tableBottomY);

                    #region alternate back color
                    if (rowIndex % 2 != 0 &
                        DefaultCellStyle.BackColor !=
                        AlternatingRowsDefaultCellStyle.BackColor)
                    {
                        i = FirstDisplayedScrollingColumnIndex;

                        int rowH2 = rowH;
                        // Clips the last row's fill so it does not go past the bottom of the
                        // drawing area.
                        if (tableBottomY + rowH > gridH)
                            rowH2 = gridH - tableBottomY;

                        e.Graphics.FillRectangle(
                            new SolidBrush(
                                AlternatingRowsDefaultCellStyle.BackColor),
                                new Rectangle(tableLeftX + 1,
                                    tableBottomY + 1,
                                    Columns[i].Width - 1 - hiddenW, rowH2 - 1));

                        tableRightX = tableLeftX + Columns[i].Width - hiddenW;

                        endLoop = false;
                        while (tableRightX <= gridW & endLoop == false)
                        {
                            i++;
                            if (i < ColumnCount)
                            {
                                if (Columns[i].Visible)
                                {
                                    int w = Columns[i].Width - 1;

                                    // The column crossing gridW is filled only up to gridW; its
                                    // full width is still added, which ends the loop.
                                    if (w + tableRightX > gridW)
                                    {
                                        w = gridW - tableRightX;

                                        e.Graphics.FillRectangle(
                                            new SolidBrush(
                                                AlternatingRowsDefaultCellStyle.BackColor),
                                            new Rectangle(tableRightX + 1,
                                            tableBottomY + 1,
                                            w, rowH2 - 1));

                                        tableRightX += Columns[i].Width;
                                    }
                                    else
                                    {
                                        e.Graphics.FillRectangle(
                                            new SolidBrush(
                                                AlternatingRowsDefaultCellStyle.BackColor),
                                    new Rectangle(tableRightX + 1, tableBottomY + 1,
                                    w, rowH2 - 1));

                                        tableRightX += Columns[i].Width;
                                    }

                                }
                            }
                            else
                                endLoop = true;

                        }
                    }
                    #endregion
                    rowIndex++;
                    // Moves down one template row height; the loop stops once the next row line
                    // would fall below gridH.
                    tableBottomY += rowH;
                }


            }
        }
        #endregion
    }
}
