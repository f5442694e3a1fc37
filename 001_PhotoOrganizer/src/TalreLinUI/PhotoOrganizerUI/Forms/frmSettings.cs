/*
 * Shows the shared settings control in a borderless window. On load, it creates the ucSetting held
 * in PhotoOrganizer.AppForms.oOptions.oSetting if needed and docks it into pnlContainer. The close
 * button closes the form, and panel1's Paint handler draws a solid blue border.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TalreLinUI.UserControls;
using TalreLinUI.PhotoOrganizerUI;
using PhotoOrganizer;
using PhotoOrganizerCore;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
        }

        private void pnl_title_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, panel1.ClientRectangle,
            Color.FromArgb(56, 177, 235), ButtonBorderStyle.Solid);
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            // The control is created only while the shared field is null, so later openings reuse
            // the same instance and any state it holds.
            if (PhotoOrganizer.AppForms.oOptions.oSetting == null)
            {
                PhotoOrganizer.AppForms.oOptions.oSetting = new TalreLinUI.UserControls.ucSetting();
            }
            PhotoOrganizer.AppForms.oOptions.oSetting.Dock = DockStyle.Fill;
            pnlContainer.Controls.Add(PhotoOrganizer.AppForms.oOptions.oSetting);
        }
    }
}
