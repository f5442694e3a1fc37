/*
 * Wraps an image decoration so that it draws for one fixed list item and subitem. The constructor
 * stores all three, and each Draw call first points the decoration at the stored item and subitem,
 * then lets it draw.
 */
using BrightIdeasSoftware;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// Overlay that forwards drawing to an image decoration for a given item and subitem
    /// </summary>
    public class ForwardingDecoration3 : AbstractDecoration
    {
        public ForwardingDecoration3(OLVListItem item, OLVListSubItem subitem, ImageDecoration decoration)
            : base()
        {
            this.item = item;
            this.subitem = subitem;
            this.decoration = decoration;
        }
        public override void Draw(ObjectListView olv, System.Drawing.Graphics g, System.Drawing.Rectangle r)
        {
            this.decoration.ListItem = this.item;
            this.decoration.SubItem = this.subitem;
            this.decoration.Draw(olv, g, r);
        }

        OLVListItem item;
        OLVListSubItem subitem;
        IDecoration decoration;
    }
}
