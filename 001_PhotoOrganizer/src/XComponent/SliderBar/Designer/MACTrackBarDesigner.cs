/*
 * Design-time support for the MACTrackBar control. It limits the resize handles the designer
 * offers when the bar auto-sizes, and it strips a fixed set of property and event names from the
 * lists the designer shows. The designer host reads SelectionRules when drawing grab handles. It
 * calls the two filter overrides while building the property and event lists, so each override
 * edits what it is given rather than building anything new.
 */
namespace XComponent.SliderBar.Designer
{
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public class MACTrackBarDesigner : ControlDesigner
    {
        public override
        SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selRules = base.SelectionRules;
                // The as-cast yields null for any other control, and then the base rules are
                // returned unchanged.
                MACTrackBar m = this.Control as MACTrackBar;
                if ((null != m) && (m.AutoSize))
                {
                    // A horizontal auto-sized bar loses its top and bottom handles, and a vertical
                    // one loses left and right, so only the handles along the bar's length remain.
                    if (m.Orientation == Orientation.Horizontal)
                        selRules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
                    else
                        selRules &= ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                }
                return selRules;
            }
        }

        protected override
        void PostFilterProperties(IDictionary Properties)
        {
            // IDictionary.Remove leaves the dictionary unchanged and throws nothing when a key is
            // absent, so listing a name the control does not expose causes no error.
            Properties.Remove("Font");
            Properties.Remove("BackgroundImage");
            Properties.Remove("ForeColor");
            Properties.Remove("ImeMode");
            Properties.Remove("BackColor");
            Properties.Remove("BackgroundImageLayout");
        }

        protected override
        void PostFilterEvents(IDictionary events)
        {
            events.Remove("AutoSizeChanged");
            events.Remove("BackColorChanged");
            events.Remove("CursorChanged");
            events.Remove("Enter");
            events.Remove("ForeColorChanged");
            events.Remove("Leave");
            events.Remove("BackgroundImageChanged");
            events.Remove("BackgroundImageLayoutChanged");
            events.Remove("ImeModeChanged");
            events.Remove("Invalidated");
            events.Remove("KeyDown");
            events.Remove("KeyPress");
            events.Remove("KeyUp");
            events.Remove("MouseClick");
            events.Remove("MouseDoubleClick");
            events.Remove("MouseDown");
            events.Remove("MouseEnter");
            events.Remove("MouseHover");
            events.Remove("MouseLeave");
            events.Remove("MouseMove");
            events.Remove("MouseUp");
            events.Remove("MouseWheel");
            events.Remove("Paint");
            events.Remove("PaintBackground");
            events.Remove("PaddingChanged");
            // Base filtering runs after the removals, on the already reduced event list.
            base.PostFilterEvents(events);
        }
    }
}
