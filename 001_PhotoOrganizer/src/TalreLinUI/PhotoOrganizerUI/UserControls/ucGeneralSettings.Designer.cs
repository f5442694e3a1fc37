namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    partial class ucGeneralSettings
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.cLabel lblSeparatorTop;
        private System.Windows.Forms.cLabel lblSeparator;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Panel pnlAlwaysBackup;
        public System.Windows.Forms.CheckBox chk_AlwaysBackup;
        private System.Windows.Forms.Panel pnlDeleteConfirm;
        public System.Windows.Forms.CheckBox chkDeleteConfirm;
        public System.Windows.Forms.cMultiResButton btnViewRevertLog;
        public System.Windows.Forms.cMultiResButton btnViewOrganizeLog;
        private System.Windows.Forms.Label lblLogs;
        private System.Windows.Forms.Panel pnlLogs;
        public System.Windows.Forms.cMultiResButton btnResetOrganizeSettings;
        public System.Windows.Forms.cMultiResButton btnRefresh;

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
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.pnlAlwaysBackup = new System.Windows.Forms.Panel();
            this.chk_AlwaysBackup = new System.Windows.Forms.CheckBox();
            this.pnlDeleteConfirm = new System.Windows.Forms.Panel();
            this.chkDeleteConfirm = new System.Windows.Forms.CheckBox();
            this.lblLogs = new System.Windows.Forms.Label();
            this.pnlLogs = new System.Windows.Forms.Panel();
            this.btnResetOrganizeSettings = new System.Windows.Forms.cMultiResButton();
            this.btnViewOrganizeLog = new System.Windows.Forms.cMultiResButton();
            this.btnViewRevertLog = new System.Windows.Forms.cMultiResButton();
            this.lblSeparator = new System.Windows.Forms.cLabel();
            this.lblSeparatorTop = new System.Windows.Forms.cLabel();
            this.btnRefresh = new System.Windows.Forms.cMultiResButton();
            this.pnlAlwaysBackup.SuspendLayout();
            this.pnlDeleteConfirm.SuspendLayout();
            this.pnlLogs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetOrganizeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewOrganizeLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewRevertLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.Transparent;
            this.lblIcon.Font = new System.Drawing.Font("Segoe UI", 12.5F);
            this.lblIcon.ForeColor = System.Drawing.Color.Black;
            this.lblIcon.Image = global::TalreLinUI.Properties.Resources.settings_general;
            this.lblIcon.Location = new System.Drawing.Point(7, 7);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(41, 46);
            this.lblIcon.TabIndex = 145;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblInfo.ForeColor = System.Drawing.Color.DimGray;
            this.lblInfo.Location = new System.Drawing.Point(18, 65);
            this.lblInfo.MaximumSize = new System.Drawing.Size(600, 100);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(500, 46);
            this.lblInfo.TabIndex = 144;
            this.lblInfo.Text = "General settings";
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblName.ForeColor = System.Drawing.Color.Black;
            this.lblName.Location = new System.Drawing.Point(49, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(176, 30);
            this.lblName.TabIndex = 143;
            this.lblName.Text = "General";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlAlwaysBackup
            // 
            this.pnlAlwaysBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlAlwaysBackup.Controls.Add(this.chk_AlwaysBackup);
            this.pnlAlwaysBackup.Location = new System.Drawing.Point(18, 97);
            this.pnlAlwaysBackup.Name = "pnlAlwaysBackup";
            this.pnlAlwaysBackup.Size = new System.Drawing.Size(460, 42);
            this.pnlAlwaysBackup.TabIndex = 142;
            this.pnlAlwaysBackup.Visible = false;
            // 
            // chk_AlwaysBackup
            // 
            this.chk_AlwaysBackup.AutoSize = true;
            this.chk_AlwaysBackup.Checked = true;
            this.chk_AlwaysBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_AlwaysBackup.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chk_AlwaysBackup.ForeColor = System.Drawing.Color.Black;
            this.chk_AlwaysBackup.Location = new System.Drawing.Point(13, 11);
            this.chk_AlwaysBackup.Name = "chk_AlwaysBackup";
            this.chk_AlwaysBackup.Size = new System.Drawing.Size(295, 23);
            this.chk_AlwaysBackup.TabIndex = 40;
            this.chk_AlwaysBackup.Text = "Always start backup automatically";
            this.chk_AlwaysBackup.UseVisualStyleBackColor = true;
            this.chk_AlwaysBackup.CheckedChanged += new System.EventHandler(this.chk_AlwaysBackup_CheckedChanged);
            // 
            // pnlDeleteConfirm
            // 
            this.pnlDeleteConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlDeleteConfirm.Controls.Add(this.chkDeleteConfirm);
            this.pnlDeleteConfirm.Location = new System.Drawing.Point(18, 97);
            this.pnlDeleteConfirm.Name = "pnlDeleteConfirm";
            this.pnlDeleteConfirm.Size = new System.Drawing.Size(460, 42);
            this.pnlDeleteConfirm.TabIndex = 147;
            // 
            // chkDeleteConfirm
            // 
            this.chkDeleteConfirm.AutoSize = true;
            this.chkDeleteConfirm.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkDeleteConfirm.ForeColor = System.Drawing.Color.Black;
            this.chkDeleteConfirm.Location = new System.Drawing.Point(13, 11);
            this.chkDeleteConfirm.Name = "chkDeleteConfirm";
            this.chkDeleteConfirm.Size = new System.Drawing.Size(290, 23);
            this.chkDeleteConfirm.TabIndex = 40;
            this.chkDeleteConfirm.Text = "Don't ask for confirmation before deleting";
            this.chkDeleteConfirm.UseVisualStyleBackColor = true;
            this.chkDeleteConfirm.CheckedChanged += new System.EventHandler(this.chkDeleteConfirm_CheckedChanged);
            // 
            // lblLogs
            // 
            this.lblLogs.AutoSize = true;
            this.lblLogs.BackColor = System.Drawing.Color.Transparent;
            this.lblLogs.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLogs.ForeColor = System.Drawing.Color.Black;
            this.lblLogs.Location = new System.Drawing.Point(9, 6);
            this.lblLogs.Name = "lblLogs";
            this.lblLogs.Size = new System.Drawing.Size(96, 21);
            this.lblLogs.TabIndex = 144;
            this.lblLogs.Text = "Logs";
            // 
            // pnlLogs
            // 
            this.pnlLogs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pnlLogs.Controls.Add(this.lblLogs);
            this.pnlLogs.Location = new System.Drawing.Point(18, 224);
            this.pnlLogs.Name = "pnlLogs";
            this.pnlLogs.Size = new System.Drawing.Size(460, 33);
            this.pnlLogs.TabIndex = 150;
            // 
            // btnResetOrganizeSettings
            // 
            this.btnResetOrganizeSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnResetOrganizeSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResetOrganizeSettings.DecreaseFontSizeAccordingToContent = true;
            this.btnResetOrganizeSettings.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnResetOrganizeSettings.DisabledFont = null;
            this.btnResetOrganizeSettings.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnResetOrganizeSettings.DisabledIcon = null;
            this.btnResetOrganizeSettings.DownFont = null;
            this.btnResetOrganizeSettings.DownForeColor = System.Drawing.Color.Red;
            this.btnResetOrganizeSettings.DownIcon = null;
            this.btnResetOrganizeSettings.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnResetOrganizeSettings.ForeColor = System.Drawing.Color.Blue;
            this.btnResetOrganizeSettings.HoverFont = null;
            this.btnResetOrganizeSettings.HoverForeColor = System.Drawing.Color.Blue;
            this.btnResetOrganizeSettings.HoverIcon = null;
            this.btnResetOrganizeSettings.IconLeft = 50F;
            this.btnResetOrganizeSettings.IconTop = 0F;
            this.btnResetOrganizeSettings.ImageContainsDisableImage = false;
            this.btnResetOrganizeSettings.LeftImage = null;
            this.btnResetOrganizeSettings.Location = new System.Drawing.Point(15, 146);
            this.btnResetOrganizeSettings.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnResetOrganizeSettings.MiddleImage = null;
            this.btnResetOrganizeSettings.MinimumFontSize = 7F;
            this.btnResetOrganizeSettings.Name = "btnResetOrganizeSettings";
            this.btnResetOrganizeSettings.NormalFont = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnResetOrganizeSettings.NormalForeColor = System.Drawing.Color.Blue;
            this.btnResetOrganizeSettings.NormalIcon = null;
            this.btnResetOrganizeSettings.RightImage = null;
            this.btnResetOrganizeSettings.Size = new System.Drawing.Size(141, 24);
            this.btnResetOrganizeSettings.TabIndex = 151;
            this.btnResetOrganizeSettings.TabStop = false;
            this.btnResetOrganizeSettings.Text = "Reset settings";
            this.btnResetOrganizeSettings.TextLeft = 0F;
            this.btnResetOrganizeSettings.TextTop = 0F;
            this.btnResetOrganizeSettings.ThreePartImage = false;
            this.btnResetOrganizeSettings.UseIconLeft = false;
            this.btnResetOrganizeSettings.UseIconTop = false;
            this.btnResetOrganizeSettings.UseTextLeft = false;
            this.btnResetOrganizeSettings.UseTextTop = false;
            this.btnResetOrganizeSettings.Click += new System.EventHandler(this.btnResetOrganizeSettings_Click);
            // 
            // btnViewOrganizeLog
            // 
            this.btnViewOrganizeLog.BackColor = System.Drawing.Color.Transparent;
            this.btnViewOrganizeLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewOrganizeLog.DecreaseFontSizeAccordingToContent = true;
            this.btnViewOrganizeLog.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnViewOrganizeLog.DisabledFont = null;
            this.btnViewOrganizeLog.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnViewOrganizeLog.DisabledIcon = null;
            this.btnViewOrganizeLog.DownFont = null;
            this.btnViewOrganizeLog.DownForeColor = System.Drawing.Color.Red;
            this.btnViewOrganizeLog.DownIcon = null;
            this.btnViewOrganizeLog.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnViewOrganizeLog.ForeColor = System.Drawing.Color.Blue;
            this.btnViewOrganizeLog.HoverFont = null;
            this.btnViewOrganizeLog.HoverForeColor = System.Drawing.Color.Blue;
            this.btnViewOrganizeLog.HoverIcon = null;
            this.btnViewOrganizeLog.IconLeft = 50F;
            this.btnViewOrganizeLog.IconTop = 0F;
            this.btnViewOrganizeLog.ImageContainsDisableImage = false;
            this.btnViewOrganizeLog.LeftImage = null;
            this.btnViewOrganizeLog.Location = new System.Drawing.Point(17, 263);
            this.btnViewOrganizeLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnViewOrganizeLog.MiddleImage = null;
            this.btnViewOrganizeLog.MinimumFontSize = 7F;
            this.btnViewOrganizeLog.Name = "btnViewOrganizeLog";
            this.btnViewOrganizeLog.NormalFont = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnViewOrganizeLog.NormalForeColor = System.Drawing.Color.Blue;
            this.btnViewOrganizeLog.NormalIcon = null;
            this.btnViewOrganizeLog.RightImage = null;
            this.btnViewOrganizeLog.Size = new System.Drawing.Size(119, 24);
            this.btnViewOrganizeLog.TabIndex = 149;
            this.btnViewOrganizeLog.TabStop = false;
            this.btnViewOrganizeLog.Text = "View organize log";
            this.btnViewOrganizeLog.TextLeft = 0F;
            this.btnViewOrganizeLog.TextTop = 0F;
            this.btnViewOrganizeLog.ThreePartImage = false;
            this.btnViewOrganizeLog.UseIconLeft = false;
            this.btnViewOrganizeLog.UseIconTop = false;
            this.btnViewOrganizeLog.UseTextLeft = false;
            this.btnViewOrganizeLog.UseTextTop = false;
            this.btnViewOrganizeLog.Click += new System.EventHandler(this.btnViewOrganizeLog_Click);
            // 
            // btnViewRevertLog
            // 
            this.btnViewRevertLog.BackColor = System.Drawing.Color.Transparent;
            this.btnViewRevertLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewRevertLog.DecreaseFontSizeAccordingToContent = true;
            this.btnViewRevertLog.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnViewRevertLog.DisabledFont = null;
            this.btnViewRevertLog.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnViewRevertLog.DisabledIcon = null;
            this.btnViewRevertLog.DownFont = null;
            this.btnViewRevertLog.DownForeColor = System.Drawing.Color.Red;
            this.btnViewRevertLog.DownIcon = null;
            this.btnViewRevertLog.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnViewRevertLog.ForeColor = System.Drawing.Color.Blue;
            this.btnViewRevertLog.HoverFont = null;
            this.btnViewRevertLog.HoverForeColor = System.Drawing.Color.Blue;
            this.btnViewRevertLog.HoverIcon = null;
            this.btnViewRevertLog.IconLeft = 50F;
            this.btnViewRevertLog.IconTop = 0F;
            this.btnViewRevertLog.ImageContainsDisableImage = false;
            this.btnViewRevertLog.LeftImage = null;
            this.btnViewRevertLog.Location = new System.Drawing.Point(263, 263);
            this.btnViewRevertLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnViewRevertLog.MiddleImage = null;
            this.btnViewRevertLog.MinimumFontSize = 7F;
            this.btnViewRevertLog.Name = "btnViewRevertLog";
            this.btnViewRevertLog.NormalFont = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnViewRevertLog.NormalForeColor = System.Drawing.Color.Blue;
            this.btnViewRevertLog.NormalIcon = null;
            this.btnViewRevertLog.RightImage = null;
            this.btnViewRevertLog.Size = new System.Drawing.Size(119, 24);
            this.btnViewRevertLog.TabIndex = 148;
            this.btnViewRevertLog.TabStop = false;
            this.btnViewRevertLog.Text = "View revert log";
            this.btnViewRevertLog.TextLeft = 0F;
            this.btnViewRevertLog.TextTop = 0F;
            this.btnViewRevertLog.ThreePartImage = false;
            this.btnViewRevertLog.UseIconLeft = false;
            this.btnViewRevertLog.UseIconTop = false;
            this.btnViewRevertLog.UseTextLeft = false;
            this.btnViewRevertLog.UseTextTop = false;
            this.btnViewRevertLog.Click += new System.EventHandler(this.btnViewRevertLog_Click);
            // 
            // lblSeparator
            // 
            this.lblSeparator.AlternateFont = null;
            this.lblSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.lblSeparator.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSeparator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSeparator.Location = new System.Drawing.Point(18, 47);
            this.lblSeparator.MainFont = null;
            this.lblSeparator.MaximumSize = new System.Drawing.Size(600, 1);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(450, 1);
            this.lblSeparator.Spacing = 0F;
            this.lblSeparator.TabIndex = 146;
            this.lblSeparator.UseCompatibleTextRendering = true;
            // 
            // lblSeparatorTop
            // 
            this.lblSeparatorTop.AlternateFont = null;
            this.lblSeparatorTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.lblSeparatorTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparatorTop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSeparatorTop.Location = new System.Drawing.Point(0, 1);
            this.lblSeparatorTop.MainFont = null;
            this.lblSeparatorTop.Name = "lblSeparatorTop";
            this.lblSeparatorTop.Size = new System.Drawing.Size(685, 1);
            this.lblSeparatorTop.Spacing = 0F;
            this.lblSeparatorTop.TabIndex = 141;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.DecreaseFontSizeAccordingToContent = true;
            this.btnRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRefresh.DisabledFont = null;
            this.btnRefresh.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnRefresh.DisabledIcon = null;
            this.btnRefresh.DownFont = null;
            this.btnRefresh.DownForeColor = System.Drawing.Color.Red;
            this.btnRefresh.DownIcon = null;
            this.btnRefresh.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnRefresh.ForeColor = System.Drawing.Color.Blue;
            this.btnRefresh.HoverFont = null;
            this.btnRefresh.HoverForeColor = System.Drawing.Color.Blue;
            this.btnRefresh.HoverIcon = null;
            this.btnRefresh.IconLeft = 50F;
            this.btnRefresh.IconTop = 0F;
            this.btnRefresh.ImageContainsDisableImage = false;
            this.btnRefresh.LeftImage = null;
            this.btnRefresh.Location = new System.Drawing.Point(263, 146);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnRefresh.MiddleImage = null;
            this.btnRefresh.MinimumFontSize = 7F;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.NormalFont = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Underline);
            this.btnRefresh.NormalForeColor = System.Drawing.Color.Blue;
            this.btnRefresh.NormalIcon = null;
            this.btnRefresh.RightImage = null;
            this.btnRefresh.Size = new System.Drawing.Size(169, 24);
            this.btnRefresh.TabIndex = 152;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Text = "Refresh organized photos";
            this.btnRefresh.TextLeft = 0F;
            this.btnRefresh.TextTop = 0F;
            this.btnRefresh.ThreePartImage = false;
            this.btnRefresh.UseIconLeft = false;
            this.btnRefresh.UseIconTop = false;
            this.btnRefresh.UseTextLeft = false;
            this.btnRefresh.UseTextTop = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // ucGeneralSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnResetOrganizeSettings);
            this.Controls.Add(this.pnlLogs);
            this.Controls.Add(this.btnViewOrganizeLog);
            this.Controls.Add(this.btnViewRevertLog);
            this.Controls.Add(this.pnlDeleteConfirm);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlAlwaysBackup);
            this.Controls.Add(this.lblSeparatorTop);
            this.Name = "ucGeneralSettings";
            this.Size = new System.Drawing.Size(685, 451);
            this.Load += new System.EventHandler(this.ucGeneralSettings_Load);
            this.pnlAlwaysBackup.ResumeLayout(false);
            this.pnlAlwaysBackup.PerformLayout();
            this.pnlDeleteConfirm.ResumeLayout(false);
            this.pnlDeleteConfirm.PerformLayout();
            this.pnlLogs.ResumeLayout(false);
            this.pnlLogs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetOrganizeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewOrganizeLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewRevertLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRefresh)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
