/*
 * Frames a wizard page: a header with logo, title and window buttons, and a white main panel with
 * a footer, which pages are added to or brought forward in. The container panel's border is
 * painted blue on each repaint, and a left press on the header lets the user drag the window whose
 * handle is stored in BaseHandle.
 */
using System;
using System.Linq;
using PhotoOrganizerCore;
using QuareRel;
using QuareRel.Engine;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls.Wizard
{
    public partial class ucWizardBorder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stays zero until the host assigns it; while it is zero, pressing on the header does
        /// nothing.
        /// </summary>
        public IntPtr BaseHandle = IntPtr.Zero;


        public ucWizardBorder()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because it replaces the designer's title text
            // and font with the localized string and the shared font.
            setLabelText();
        }

        private void setLabelText()
        {
            lbl_titleText.Text = QuareRel.Engine.cResourceManager.LoadString("mc_title");
            lbl_titleText.Font = cGlobal.gfntSegoeUI24;
        }

        public void addContolsOnMainPanel(System.Windows.Forms.Control control, System.Windows.Forms.Control parentControl = null)
        {
            try
            {
                this.UIThread(() =>
                {
                    if (control == null)
                    {
                        return;
                    }
                    if (parentControl == null)
                    {
                        // Searches only direct children by Name, so a page already added is not
                        // added again. It is only made visible and raised, and Dock Fill is set on
                        // the first add only.
                        if (pnl_main.Controls.Find(control.Name, false).Count() <= 0)
                        {
                            pnl_main.Controls.Add(control);
                            control.Visible = true;
                            control.BringToFront();
                            control.Dock = System.Windows.Forms.DockStyle.Fill;
                        }
                        else
                        {
                            control.Visible = true;
                            control.BringToFront();
                        }
                    }
                    else
                    {
                        // This search is recursive, so a same-named control anywhere under the
                        // parent skips the add.
                        if (parentControl.Controls.Find(control.Name, true).Count() <= 0)
                        {
                            parentControl.Controls.Add(control);
                            control.Visible = true;
                            control.BringToFront();
                        }
                        else
                        {
                            control.Visible = true;
                            control.BringToFront();
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucWizardBorder.addContolsOnMainPanel", ex, false);
            }
        }

        private void ucWizardBorder_Load(object sender, EventArgs e)
        {
        }

        private void pnl_maincontainer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, this.pnl_maincontainer.ClientRectangle,
                System.Drawing.Color.FromArgb(56, 177, 235), System.Windows.Forms.ButtonBorderStyle.Solid);
        }

        private void pnl_headerArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && BaseHandle != IntPtr.Zero)
            {
                QuareRel.Engine.cWin32APIs.ReleaseCapture();
                // Sends WM_NCLBUTTONDOWN with HTCAPTION, so Windows moves the window as if its
                // title bar were dragged. ReleaseCapture first frees the mouse from the panel.
                QuareRel.Engine.cWin32APIs.SendMessage(BaseHandle, 0xA1, 0x02, 0);
            }
        }
    }
}
