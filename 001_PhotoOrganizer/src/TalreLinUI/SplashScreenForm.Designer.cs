using System.Windows.Forms;
using ScanEngine;

namespace TalreLinUI
{
    public class SplashScreenForm : Form
    {
        delegate void UpdateStatusTextWithStatusCallback(string Text, TypeOfMessage tom);
        delegate void UdpateStatusTextCallback(string Text);
        delegate void CloseSplashScreenCallback();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ScanEngine.Utils.CUtils oUtils = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel pnlBackground;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyRight;
        private bool m_bCanclose = false;

        public SplashScreenForm()
        {
            oUtils = new ScanEngine.Utils.CUtils();
            InitializeComponent();
            pnlBackground.Parent = this;
            lblCopyRight.BackColor = lblStatus.BackColor = lblVersion.BackColor = System.Drawing.Color.Transparent;
            lblVersion.Text = string.Format("{0} © {1}", ScanEngine.cGlobal.GetProductNameFromDesc(), ScanEngine.cGlobal.GetCompanyName());
            this.Text = ScanEngine.cGlobal.GetProductNameFromDesc();
            this.progressBar1.Show();
        }

        public void ShowSplashScreen()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CloseSplashScreenCallback(this.ShowSplashScreen));
                return;
            }

            lblCopyRight.Text = QuareRel.Engine.cResourceManager.LoadString("idsCopyYear");
            
            pnlBackground.Parent = this;
            this.Show(); 
            this.Activate();
            Application.Run(this);
        }

        public void CloseSplashScreen()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CloseSplashScreenCallback(this.CloseSplashScreen));
                return;
            }
            m_bCanclose = true;
            this.Close();
        }

        public void UdpateStatusText(string Text)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UdpateStatusTextCallback(this.UdpateStatusText), new object[] { Text });
                return;
            }
            lblStatus.Text = Text;
        }

        public void UpdateStatusTextWithStatus(string Text, TypeOfMessage tom)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateStatusTextWithStatusCallback(this.UpdateStatusTextWithStatus), new object[] { Text ,tom});
                return;
            }
            switch (tom)
            {
                case TypeOfMessage.Error:
                    lblStatus.ForeColor = System.Drawing.Color.Red;                    
                    break;
                case TypeOfMessage.Warning:
                    lblStatus.ForeColor = System.Drawing.Color.Yellow;   
                    break;
                case TypeOfMessage.Success:
                    lblStatus.ForeColor = System.Drawing.Color.Green;   
                    break;
            }

            lblStatus.Text = Text;
        }

        private void SplashScreenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bCanclose)
            {
                e.Cancel = true;             
            }      
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlBackground = new System.Windows.Forms.Panel();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.pnlBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 179);
            this.progressBar1.MarqueeAnimationSpeed = 50;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(455, 12);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(12, 147);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(64, 16);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Loading...";
            // 
            // pnlBackground
            // 
            this.pnlBackground.BackgroundImage = global::TalreLinUI.Properties.Resources.splash_screen;
            this.pnlBackground.Controls.Add(this.lblVersion);
            this.pnlBackground.Controls.Add(this.lblCopyRight);
            this.pnlBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBackground.Location = new System.Drawing.Point(0, 0);
            this.pnlBackground.Name = "pnlBackground";
            this.pnlBackground.Size = new System.Drawing.Size(444, 254);
            this.pnlBackground.TabIndex = 6;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.White;
            this.lblVersion.Location = new System.Drawing.Point(8, 202);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(27, 13);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text = "Test";
            this.lblVersion.Visible = true;
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCopyRight.ForeColor = System.Drawing.Color.White;
            this.lblCopyRight.Location = new System.Drawing.Point(160, 148);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(234, 43);
            this.lblCopyRight.TabIndex = 4;
            this.lblCopyRight.Text = "13-15 Sample Company";
            this.lblCopyRight.UseCompatibleTextRendering = true;
            this.lblCopyRight.Visible = true;
            // 
            // SplashScreenForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Azure;
            this.ClientSize = new System.Drawing.Size(444, 254);
            this.Controls.Add(this.pnlBackground);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Right Backup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashScreenForm_FormClosing);
            this.pnlBackground.ResumeLayout(false);
            this.pnlBackground.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
