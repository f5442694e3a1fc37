using System.Drawing;
using System.Windows.Forms;

namespace PhotoOrganizer.Forms
{
    /// <summary>
    /// One field of the account login form: its caption above a text box that fills the width.
    /// </summary>
    public class ucRBLoginCustomTextBox : UserControl
    {
        public Label lblCaption;
        public TextBox txtValue;

        public ucRBLoginCustomTextBox()
        {
            lblCaption = new Label { AutoSize = true, Location = new Point(8, 4) };
            txtValue = new TextBox { Location = new Point(8, 26), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(lblCaption);
            Controls.Add(txtValue);
            Resize += (s, e) => txtValue.Width = System.Math.Max(10, Width - 16);
        }
    }
}
