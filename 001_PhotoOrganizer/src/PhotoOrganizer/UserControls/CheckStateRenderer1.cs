using System.Windows.Forms;
using BrightIdeasSoftware;
using System.Drawing;
using PhotoOrganizerCore;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// @brief Draws the checkbox with the group number
    /// </summary>
    public class CheckStateRenderer1 : CheckStateRenderer
    {
        /// <summary>
        /// Draw the class using the row object in the column.
        /// </summary>
        /// <param name="g">Gdi drawing object to be used for drawing</param>
        /// <param name="r">The rectangle bounds where the image will be drawn</param>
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
                        Rectangle recVolumeName = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recVolumeName);
                        break;

                    case -1:
                        Rectangle rec = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), rec);
                        break;

                    // The label text comes from groupNumber, so every file row in a group shows
                    // the same label.
                    case 0:
                        // Group Number displaying for checkstate.
                        this.DrawText(g, Bounds, "Group " + item.groupNumber.ToString());

                        // Odd groups here use a dark grey line, unlike the light grey the other
                        // renderers use for the same parity.
                        Pen seperatorImageInfo;
                        if (item.groupNumber % 2 == 0)
                            seperatorImageInfo = new Pen(Color.FromArgb(255, 255, 255));
                        else
                            seperatorImageInfo = new Pen(Color.FromArgb(83, 83, 83));

                        g.DrawLine(seperatorImageInfo, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));

                        break;
                }
            }
        }

        static GraphicAdornment ga = new GraphicAdornment();
    }
}
