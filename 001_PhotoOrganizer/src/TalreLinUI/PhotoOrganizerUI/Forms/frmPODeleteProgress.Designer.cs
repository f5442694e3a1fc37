namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    partial class frmPODeleteProgress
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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitleSeparator = new System.Windows.Forms.cLabel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new PhotoOrganizer.CustomExtendClass.NoFocusCueButton();
            this.pnlDeleteProgress = new System.Windows.Forms.Panel();
            this.lblPhotosDeleteCount = new System.Windows.Forms.Label();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            this.pnlDeleteProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(19, 89);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(468, 16);
            this.progressBar1.TabIndex = 0;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(89, 155, 81);
            this.pnlTitle.Controls.Add(this.lblTitleSeparator);
            this.pnlTitle.Controls.Add(this.btn_close);
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.pnlTitle.Size = new System.Drawing.Size(509, 30);
            this.pnlTitle.TabIndex = 104;
            // 
            // lblTitleSeparator
            // 
            this.lblTitleSeparator.AlternateFont = null;
            this.lblTitleSeparator.BackColor = System.Drawing.Color.FromArgb(201, 201, 201);
            this.lblTitleSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblTitleSeparator.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitleSeparator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitleSeparator.Location = new System.Drawing.Point(1, 29);
            this.lblTitleSeparator.MainFont = null;
            this.lblTitleSeparator.Name = "lblTitleSeparator";
            this.lblTitleSeparator.Size = new System.Drawing.Size(507, 1);
            this.lblTitleSeparator.Spacing = 0F;
            this.lblTitleSeparator.TabIndex = 140;
            this.lblTitleSeparator.UseCompatibleTextRendering = true;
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
            this.btn_close.DownIcon = global::TalreLinUI.Properties.Resources.close_icon_small;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = global::TalreLinUI.Properties.Resources.close_icon_small;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(486, 6);
            this.btn_close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_close.NormalIcon = global::TalreLinUI.Properties.Resources.close_icon_small;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new System.Drawing.Size(16, 16);
            this.btn_close.TabIndex = 34;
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
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(15, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(110, 19);
            this.lblTitle.TabIndex = 35;
            this.lblTitle.Text = "";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(394, 124);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(93, 28);
            this.btnCancel.TabIndex = 102;
            this.btnCancel.Text = "";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlDeleteProgress
            // 
            this.pnlDeleteProgress.BackColor = System.Drawing.Color.White;
            this.pnlDeleteProgress.Controls.Add(this.lblPhotosDeleteCount);
            this.pnlDeleteProgress.Controls.Add(this.pnlTitle);
            this.pnlDeleteProgress.Controls.Add(this.progressBar1);
            this.pnlDeleteProgress.Controls.Add(this.btnCancel);
            this.pnlDeleteProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDeleteProgress.Location = new System.Drawing.Point(0, 0);
            this.pnlDeleteProgress.Name = "pnlDeleteProgress";
            this.pnlDeleteProgress.Size = new System.Drawing.Size(509, 172);
            this.pnlDeleteProgress.TabIndex = 105;
            this.pnlDeleteProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.deletephotos_progress_PaintBorder);
            // 
            // lblPhotosDeleteCount
            // 
            this.lblPhotosDeleteCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPhotosDeleteCount.AutoSize = true;
            this.lblPhotosDeleteCount.BackColor = System.Drawing.Color.White;
            this.lblPhotosDeleteCount.Font = new System.Drawing.Font("", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosDeleteCount.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosDeleteCount.Location = new System.Drawing.Point(20, 54);
            this.lblPhotosDeleteCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosDeleteCount.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosDeleteCount.Name = "lblPhotosDeleteCount";
            this.lblPhotosDeleteCount.Size = new System.Drawing.Size(258, 17);
            this.lblPhotosDeleteCount.TabIndex = 105;
            this.lblPhotosDeleteCount.Text = "";
            this.lblPhotosDeleteCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmPODeleteProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 172);
            this.Controls.Add(this.pnlDeleteProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPODeleteProgress";
            this.ShowInTaskbar = false;
            this.Text = "";
            this.Load += new System.EventHandler(this.btnConfirm_Click);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            this.pnlDeleteProgress.ResumeLayout(false);
            this.pnlDeleteProgress.PerformLayout();
            this.ResumeLayout(false);
        }

        public PhotoOrganizer.CustomExtendClass.NoFocusCueButton btnCancel;
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.cLabel lblTitleSeparator;
        public System.Windows.Forms.cMultiResButton btn_close;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlDeleteProgress;
        public System.Windows.Forms.Label lblPhotosDeleteCount;
    }
}
