namespace PhotoOrganizer
{
    partial class frmSignUp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignUp));
            this.pnBasePanel = new System.Windows.Forms.Panel();
            this.pnTopPanel = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnLogo = new System.Windows.Forms.Panel();
            this.pnContent = new System.Windows.Forms.Panel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.pnBasePanel.SuspendLayout();
            this.pnTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            this.SuspendLayout();
            // 
            // pnBasePanel
            // 
            this.pnBasePanel.Controls.Add(this.pnTopPanel);
            this.pnBasePanel.Controls.Add(this.pnContent);
            this.pnBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnBasePanel.Location = new System.Drawing.Point(0, 0);
            this.pnBasePanel.Name = "pnBasePanel";
            this.pnBasePanel.Padding = new System.Windows.Forms.Padding(1);
            this.pnBasePanel.Size = new System.Drawing.Size(729, 537);
            this.pnBasePanel.TabIndex = 0;
            this.pnBasePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.pnBasePanel_Paint);
            // 
            // pnTopPanel
            // 
            this.pnTopPanel.Controls.Add(this.btn_close);
            this.pnTopPanel.Controls.Add(this.lblTitle);
            this.pnTopPanel.Controls.Add(this.pnLogo);
            this.pnTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopPanel.Location = new System.Drawing.Point(1, 1);
            this.pnTopPanel.Name = "pnTopPanel";
            this.pnTopPanel.Size = new System.Drawing.Size(727, 48);
            this.pnTopPanel.TabIndex = 59;
            this.pnTopPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnTopPanel_MouseDown);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.lblTitle.Location = new System.Drawing.Point(50, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(151, 25);
            this.lblTitle.TabIndex = 38;
            this.lblTitle.Text = "";
            // 
            // pnLogo
            // 
            this.pnLogo.BackgroundImage = global::TalreLinUI.Properties.Resources.logo;
            this.pnLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnLogo.Location = new System.Drawing.Point(16, 6);
            this.pnLogo.Name = "pnLogo";
            this.pnLogo.Size = new System.Drawing.Size(30, 35);
            this.pnLogo.TabIndex = 39;
            // 
            // pnContent
            // 
            this.pnContent.BackColor = System.Drawing.Color.White;
            this.pnContent.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnContent.Location = new System.Drawing.Point(1, 46);
            this.pnContent.Name = "pnContent";
            this.pnContent.Size = new System.Drawing.Size(727, 490);
            this.pnContent.TabIndex = 60;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.BackColor = System.Drawing.Color.Transparent;
            this.btn_close.DecreaseFontSizeAccordingToContent = true;
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_close.DisabledFont = null;
            this.btn_close.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_close.DisabledIcon = null;
            this.btn_close.DownFont = null;
            this.btn_close.DownForeColor = System.Drawing.Color.Empty;
            this.btn_close.DownIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(695, 0);
            this.btn_close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_close.NormalIcon = global::TalreLinUI.Properties.Resources.wiz_close_normal_greybg;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new System.Drawing.Size(32, 31);
            this.btn_close.TabIndex = 37;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmSignUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(729, 537);
            this.Controls.Add(this.pnBasePanel);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSignUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.Load += new System.EventHandler(this.frmSignUp_Load);
            this.pnBasePanel.ResumeLayout(false);
            this.pnTopPanel.ResumeLayout(false);
            this.pnTopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnBasePanel;
        private System.Windows.Forms.Panel pnTopPanel;
        public System.Windows.Forms.cMultiResButton btn_close;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnLogo;
        private System.Windows.Forms.Panel pnContent;
    }
}
