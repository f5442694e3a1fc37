using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizer;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmWait : Form
    {
        public frmWait(string message)
        {
            InitializeComponent();
            lblWaitMessage.Font = cGlobal.gfntSegoeUI14;
            lblWaitMessage.Text = message;
        }

        private void pnl_title_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, pnlContainer.ClientRectangle,
                Color.FromArgb(56, 177, 235), ButtonBorderStyle.Solid);
        }
    }
}
