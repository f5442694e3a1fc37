/*
 * Lays out the borderless wait dialog: a fill-docked panel whose Paint handler draws its border,
 * holding a loading animation above a centered message label.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmWait
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.PictureBox loading;
        public System.Windows.Forms.Label lblWaitMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label's Font and Text set here are overwritten by the constructor as soon as this
        /// method returns.
        /// </summary>
        private void InitializeComponent()
        {
            pnlContainer = new System.Windows.Forms.Panel();
            loading = new System.Windows.Forms.PictureBox();
            lblWaitMessage = new System.Windows.Forms.Label();
            pnlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(loading)).BeginInit();
            this.SuspendLayout();

            pnlContainer.Controls.Add(loading);
            pnlContainer.Controls.Add(lblWaitMessage);
            pnlContainer.Dock = DockStyle.Fill;
            pnlContainer.Location = new Point(0, 0);
            pnlContainer.Name = "pnlContainer";
            pnlContainer.Size = new Size(424, 277);
            pnlContainer.TabIndex = 0;
            pnlContainer.Paint += new PaintEventHandler(pnl_title_Paint);

            loading.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            loading.BackgroundImageLayout = ImageLayout.Center;
            loading.Image = global::TalreLinUI.Properties.Resources.loading;
            loading.Location = new Point(119, 25);
            loading.Margin = new Padding(0);
            loading.Name = "loading";
            loading.Size = new Size(166, 173);
            loading.TabIndex = 52;
            loading.TabStop = false;

            lblWaitMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            lblWaitMessage.Font = new Font("Segoe UI", 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblWaitMessage.ForeColor = Color.FromArgb(37, 37, 37);
            lblWaitMessage.Location = new Point(3, 226);
            lblWaitMessage.Name = "lblSetting";
            lblWaitMessage.Size = new Size(418, 19);
            lblWaitMessage.TabIndex = 51;
            lblWaitMessage.Text = "Settings";
            lblWaitMessage.TextAlign = ContentAlignment.MiddleCenter;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new System.Drawing.Size(424, 277);
            this.Controls.Add(pnlContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmWait";
            this.ShowInTaskbar = false;
            this.Text = "frmSettings";
            pnlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(loading)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
