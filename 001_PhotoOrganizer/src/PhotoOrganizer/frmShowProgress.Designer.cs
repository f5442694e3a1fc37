namespace PhotoOrganizer
{
    partial class frmShowProgress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnBase = new global::CustomPanel();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.picBottomRight = new System.Windows.Forms.PictureBox();
            this.picBottomLeft = new System.Windows.Forms.PictureBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.pnBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // pnBase
            // 
            this.pnBase.BackColor = System.Drawing.Color.Transparent;
            this.pnBase.BackColor2 = System.Drawing.Color.Transparent;
            this.pnBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnBase.BorderColor = System.Drawing.Color.Black;
            this.pnBase.BorderWidth = 0;
            this.pnBase.Controls.Add(this.pbProgress);
            this.pnBase.Controls.Add(this.picBottomRight);
            this.pnBase.Controls.Add(this.picBottomLeft);
            this.pnBase.Controls.Add(this.lbStatus);
            this.pnBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnBase.Location = new System.Drawing.Point(0, 0);
            this.pnBase.Name = "pnBase";
            this.pnBase.Size = new System.Drawing.Size(398, 109);
            this.pnBase.TabIndex = 0;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(21, 78);
            this.pbProgress.MarqueeAnimationSpeed = 25;
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(345, 18);
            this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbProgress.TabIndex = 104;
            // 
            // picBottomRight
            // 
            this.picBottomRight.Location = new System.Drawing.Point(644, 394);
            this.picBottomRight.Name = "picBottomRight";
            this.picBottomRight.Size = new System.Drawing.Size(6, 6);
            this.picBottomRight.TabIndex = 103;
            this.picBottomRight.TabStop = false;
            // 
            // picBottomLeft
            // 
            this.picBottomLeft.Location = new System.Drawing.Point(0, 394);
            this.picBottomLeft.Name = "picBottomLeft";
            this.picBottomLeft.Size = new System.Drawing.Size(6, 6);
            this.picBottomLeft.TabIndex = 102;
            this.picBottomLeft.TabStop = false;
            // 
            // lbStatus
            // 
            this.lbStatus.CausesValidation = false;
            this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbStatus.Location = new System.Drawing.Point(0, 0);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(398, 69);
            this.lbStatus.TabIndex = 1;
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbStatus.UseCompatibleTextRendering = true;
            this.lbStatus.Click += new System.EventHandler(this.label1_Click);
            // 
            // frmShowProgress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(398, 109);
            this.ControlBox = false;
            this.Controls.Add(this.pnBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmShowProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmShowProgress_FormClosing);
            this.Load += new System.EventHandler(this.frmShowProgress_Load);
            this.pnBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBottomRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeft)).EndInit();
            this.ResumeLayout(false);
        }

        private global::CustomPanel pnBase;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.PictureBox picBottomRight;
        private System.Windows.Forms.PictureBox picBottomLeft;
        private System.Windows.Forms.ProgressBar pbProgress;
    }
}
