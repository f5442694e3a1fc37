using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalreLinUI
{
    /// <summary>
    /// Base of the nag forms: a borderless form with one-pixel outer border lines, a top bar
    /// (panelTopBorder) holding the application icon (pictureBox1), a minimize button
    /// (cMultiResButton1) and a close button (btnCloseFullScreen). Derived forms place these.
    /// </summary>
    public class cPNagFrom : Form
    {
        #region Controls
        protected Panel panelTopBorder;
        protected PictureBox pictureBox1;
        protected cMultiResButton cMultiResButton1;
        protected cMultiResButton btnCloseFullScreen;
        protected Label label23;
        protected Label lblLeftBorder;
        protected Label lblRightBorder;
        protected Label lblTopOuterBorder;
        protected Label lblLeftOuterBorder;
        #endregion

        public cPNagFrom()
        {
            panelTopBorder = new Panel();
            pictureBox1 = new PictureBox();
            cMultiResButton1 = new cMultiResButton();
            btnCloseFullScreen = new cMultiResButton();
            label23 = new Label();
            lblLeftBorder = new Label();
            lblRightBorder = new Label();
            lblTopOuterBorder = new Label();
            lblLeftOuterBorder = new Label();
            SuspendLayout();

            Color oBorderColor = Color.FromArgb(200, 200, 200);
            foreach (Label oLine in new[] { label23, lblLeftBorder, lblRightBorder, lblTopOuterBorder, lblLeftOuterBorder })
            {
                oLine.BackColor = oBorderColor;
                oLine.Text = string.Empty;
                oLine.AutoSize = false;
            }

            pictureBox1.Location = new Point(6, 6);
            pictureBox1.Size = new Size(18, 18);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.Image = Properties.Resources.nag_logo;

            cMultiResButton1.Size = new Size(16, 16);
            cMultiResButton1.Cursor = Cursors.Hand;
            cMultiResButton1.NormalIcon = Properties.Resources.minimize;
            cMultiResButton1.HoverIcon = Properties.Resources.minimize_hover;
            cMultiResButton1.DownIcon = Properties.Resources.minimize_down;
            cMultiResButton1.Click += (sender, e) => WindowState = FormWindowState.Minimized;

            btnCloseFullScreen.Size = new Size(16, 16);
            btnCloseFullScreen.Cursor = Cursors.Hand;
            btnCloseFullScreen.NormalIcon = Properties.Resources.close;
            btnCloseFullScreen.HoverIcon = Properties.Resources.close_hover;
            btnCloseFullScreen.DownIcon = Properties.Resources.close_down;
            btnCloseFullScreen.Click += (sender, e) => Close();

            panelTopBorder.Location = new Point(2, 1);
            panelTopBorder.Controls.Add(pictureBox1);
            panelTopBorder.Controls.Add(cMultiResButton1);
            panelTopBorder.Controls.Add(btnCloseFullScreen);

            lblTopOuterBorder.Location = new Point(0, 0);
            lblLeftOuterBorder.Location = new Point(0, 1);
            lblLeftBorder.Location = new Point(0, 0);

            Controls.Add(panelTopBorder);
            Controls.Add(label23);
            Controls.Add(lblLeftBorder);
            Controls.Add(lblRightBorder);
            Controls.Add(lblTopOuterBorder);
            Controls.Add(lblLeftOuterBorder);

            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
