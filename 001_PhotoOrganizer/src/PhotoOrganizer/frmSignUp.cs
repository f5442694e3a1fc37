/*
 * Borderless sign-up window with a drawn blue border, a top strip holding a logo and title, and a
 * white content panel below. Dragging the top strip moves the window. Load stores the window
 * handle in BaseHandle, which the drag handler needs. FinishWizard lets outside code close the
 * form as if its close button were pressed.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuareRel.Engine;

#endregion

namespace PhotoOrganizer
{
    public partial class frmSignUp : Form
    {
        /// <summary>
        /// Zero until Load runs, and left presses on the top strip are ignored while it is zero.
        /// </summary>
        public IntPtr BaseHandle;

        public frmSignUp()
        {
            InitializeComponent();

            BaseHandle = IntPtr.Zero;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmSignUp_Load(object sender, EventArgs e)
        {
            // The body is empty; only SuspendLayout and ResumeLayout run, queued on the UI thread.
            BeginInvoke((Action)(() =>
                {
                    SuspendLayout();
                    try
                    {

                    }
                    finally
                    {
                        ResumeLayout();
                    }
                }));

            BaseHandle = Handle;
        }
        
        public void FinishWizard()
        {
            btn_close_Click(this, null);
        }

        private void pnBasePanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel solid border around the base panel; the panel's padding of 1 keeps
            // the child panels from covering it.
            ControlPaint.DrawBorder(
                e.Graphics,
                pnBasePanel.ClientRectangle,
                Color.FromArgb(0x38, 0xb1, 0xeb),
                ButtonBorderStyle.Solid);
        }

        private void pnTopPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && BaseHandle != IntPtr.Zero)
            {
                // Releases the mouse capture taken by the press, then sends the fixed message to
                // the stored handle; this runs only for the left button.
                cWin32APIs.ReleaseCapture();
                cWin32APIs.SendMessage(BaseHandle, 0xA1, 0x2, 0);
            }
        }
    }
}
