/*
 * Repaints an image-list cell after the base renderer has drawn it, choosing what to draw from the
 * row's cImageFileInfo.itemtype. Types -2 and -1 get a background fill and a bottom separator;
 * type 0 gets a separator and, in the column with Index 0, favourite and lock icons. Column 0's
 * layout also depends on global state: whether the result list shows checkboxes and whether
 * cGlobal.IsDuplicateView is set. Rows that are not cImageFileInfo keep only the base drawing.
 */
using System;
using System.Windows.Forms;
using BrightIdeasSoftware;
using System.Drawing;
using PhotoOrganizerCore;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// This renderer removes the selection lines from renderered items
    /// </summary>
    public class NonSelectableRenderer3 : BaseRenderer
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
                // Item types other than -2, -1 and 0 match no case and keep only the base
                // renderer's drawing.
                switch (item.itemtype)
                {
                    case -2:
                        // The fill starts one pixel above the cell and is one pixel taller, so r =
                        // (0, 20, 100, 18) gives a fill covering y 19 to 37, which ends on the
                        // cell's own last row.
                        Rectangle recVolumeName = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recVolumeName);
                        Pen penSeperatorVolumeName;
                        penSeperatorVolumeName = new Pen(Color.FromArgb(0, 0, 0));
                        g.DrawLine(penSeperatorVolumeName, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));
                        break;
                    case -1:
                        Rectangle rec = new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 1);
                        g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), rec);
                        Pen pen;
                        // Even group numbers get a white line and odd ones a light gray (246)
                        // line, so adjacent groups alternate; a negative odd number leaves
                        // remainder -1 and also takes the gray branch.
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

                        g.DrawLine(seperatorImageInfo, new Point(r.X, r.Bottom - 1), new Point(r.Right, r.Bottom - 1));

                        // Index is the column's position in the column collection, not on screen,
                        // so this block follows the same column when columns are reordered.
                        if (Column.Index == 0)
                        {
                            Image imgFav = null;
                            Rectangle recFile = new Rectangle(r.X, r.Y, r.Width, r.Height);
                            Rectangle recFileWithIcons = recFile;
                            // When the result list shows checkboxes, the icons start 25 pixels
                            // right of the cell's left edge, leaving room for the checkbox that
                            // the base renderer draws there.
                            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes)
                            {
                                if (!PhotoOrganizer.cGlobal.IsDuplicateView)
                                {
                                    // Outside the duplicate view, everything right of the first 20
                                    // pixels is cleared, which keeps the checkbox area intact.
                                    Rectangle recFileCheckBox = new Rectangle(r.X + 20, r.Y, r.Width - 20, r.Height);
                                    g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recFileCheckBox);
                                }
                                recFileWithIcons = new Rectangle(recFile.X + 25, recFile.Y, recFile.Width, recFile.Height);
                            }
                            else
                            {
                                // Without checkboxes the whole cell is cleared; this fill spans
                                // the cell's full height, so it also covers the separator line
                                // drawn just above.
                                g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recFile);
                            }
                            if (item.isFavorite)
                            {
                                imgFav = global::TalreLinUI.Properties.Resources.oTree_favourite;
                                g.DrawImage(imgFav, recFileWithIcons.X, recFileWithIcons.Y, 20, 20);
                            }

                            if (item.isLocked) // Draw lock on previous image
                            {
                                // A locked item clears the whole cell again, so the lock icon
                                // replaces any checkbox or favourite icon drawn before it.
                                g.FillRectangle(new SolidBrush(base.GetBackgroundColor()), recFile);
                                imgFav = global::TalreLinUI.Properties.Resources.lock_trans_bg;
                                // Draw row item with columns 0 
                                Rectangle bounds = ga.CreateAlignedRectangle(r, imgFav.Size, System.Drawing.ContentAlignment.MiddleLeft, System.Drawing.ContentAlignment.MiddleLeft, new Size(0, 0));
                                g.DrawImage(imgFav, bounds.X + 2, bounds.Y, imgFav.Width, imgFav.Height);
                            }

                            imgFav = null; // Free the memory used in the drawing
                        }

                        break;
                }
            }
        }

        static GraphicAdornment ga = new GraphicAdornment();
    }
}
