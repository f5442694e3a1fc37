using System.Windows.Forms;

namespace PhotoOrganizer.CustomExtendClass
{
    /// <summary>
    /// A button that never draws the dotted focus rectangle.
    /// </summary>
    public class NoFocusCueButton : Button
    {
        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        public override void NotifyDefault(bool value)
        {
            // A default button would draw its thick border; this one keeps its flat look.
            base.NotifyDefault(false);
        }
    }
}
