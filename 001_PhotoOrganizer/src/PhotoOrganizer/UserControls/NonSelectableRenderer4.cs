/*
 * Lets the base class draw a cell, then repaints it according to the row's
 * cImageFileInfo.itemtype. Type -2 rows only gain a black bottom line over the base drawing. Type
 * -1 and type 0 rows have the cell cleared to the background colour and get a bottom line that
 * alternates white and light gray by group number. For type 0 rows, the column in display position
 * 2 is also redrawn with an icon, the cell text and a vertical separator on its left edge.
 */
using System.Windows.Forms;
using BrightIdeasSoftware;
using PhotoOrganizerCore;
using System.Drawing;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// This renderer removes the selection lines from renderered items
    /// </summary>
    public class NonSelectableRenderer4 : BaseRenderer
    {
        /// <summary>
        /// Draw the class using the row object in the column.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="r"></param>
        public override void Render(System.Drawing.Graphics g, Rectangle r)
        {
            // Allow the base class to do state drawing
            base.Render(g, r);

            cImageFileInfo item = null; // make the item visible in the rest of the code
            if (RowObject is cImageFileInfo)
            {
                item = RowObject as cImageFileInfo; // make the item visible in the rest of the code
                switch (item.itemtype)
                {
                    case -2:
                        Pen penSeperatorVolumeName;
                        penSeperatorVolumeName = new Pen(Color.FromArgb(0, 0, 0));
                        // There is no fill in this case, so the base renderer's output stays
                        // visible above the line.
                        g.DrawLine(penSeperatorVolumeName, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));
                        break;
                    case -1:
                        Rectangle rec = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), rec);
                        Pen pen;
                        if (item.groupNumber % 2 == 0)
                            pen = new Pen(Color.FromArgb(255, 255, 255));
                        else
                            pen = new Pen(Color.FromArgb(246, 246, 246));

                        g.DrawLine(pen, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));

                        break;
                    case 0:
                        Pen seperatorImageInfo;
                        if (item.groupNumber % 2 == 0)
                            seperatorImageInfo = new Pen(Color.FromArgb(255, 255, 255));
                        else
                            seperatorImageInfo = new Pen(Color.FromArgb(246, 246, 246));

                        Rectangle recVolumeName = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        // Clearing the cell erases what base.Render drew, so type 0 cells outside
                        // display position 2 show only the background and the bottom line.
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recVolumeName);

                        // DisplayIndex follows the on-screen order, so this targets whichever
                        // column is currently shown third.
                        if (this.Column.DisplayIndex == 2)
                        {
                            if (RowObject is cImageFileInfo)
                            {
                                // The icon is drawn in the cell bounds shifted 10 pixels right,
                                // and the text starts 35 pixels in so that it clears the icon.
                                DrawImage(g, new Rectangle(new Point(Bounds.X + 10, Bounds.Y), Bounds.Size), global::TalreLinUI.Properties.Resources.btn_pic);
                            }
                            DrawText(g, new Rectangle(r.X + 35, r.Y, r.Width, r.Height), GetText());
                            g.DrawLine(seperatorImageInfo, new Point(Bounds.X, Bounds.Top), new Point(Bounds.X, Bounds.Bottom - 1));
                        }

                        g.DrawLine(seperatorImageInfo, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));
                        break;
                }
            }
        }

        static GraphicAdornment ga = new GraphicAdornment();
    }
}
