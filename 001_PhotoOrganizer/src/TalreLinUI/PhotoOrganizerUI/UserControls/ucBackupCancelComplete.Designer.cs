namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public class ucBackupCancelComplete : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.Label lblBackupContinueText;
        public System.Windows.Forms.Label lblbackCancelCompleteText;
        public System.Windows.Forms.Label lblbackUpCancelCompleteImg;
        public System.Windows.Forms.cMultiResButton btnViewBackUpLog;
        public System.Windows.Forms.cMultiResButton btnRestoreLog;
        public ucBackupCancelComplete()
        {
            InitializeComponent();
            CustomizeString();
        }

        private void CustomizeString()
        {
            btnRestoreLog.Text = QuareRel.Engine.cResourceManager.LoadString("lblRestore");
            btnViewBackUpLog.Text = QuareRel.Engine.cResourceManager.LoadString("lblViewBackUpLog");
            lblbackCancelCompleteText.Font = PhotoOrganizer.cGlobal.gfntSegoeUI15SemiBold;
            lblBackupContinueText.Font = PhotoOrganizer.cGlobal.gfntSegoeUI11Bold;
            btnRestoreLog.Font = btnRestoreLog.NormalFont = btnRestoreLog.HoverFont = btnRestoreLog.DownFont = PhotoOrganizer.cGlobal.gfntSegoeUI11ULBold;
            btnViewBackUpLog.Font = btnViewBackUpLog.NormalFont = btnViewBackUpLog.HoverFont = btnViewBackUpLog.DownFont = PhotoOrganizer.cGlobal.gfntSegoeUI11ULBold;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBackupContinueText = new System.Windows.Forms.Label();
            this.lblbackCancelCompleteText = new System.Windows.Forms.Label();
            this.lblbackUpCancelCompleteImg = new System.Windows.Forms.Label();
            this.btnRestoreLog = new System.Windows.Forms.cMultiResButton();
            this.btnViewBackUpLog = new System.Windows.Forms.cMultiResButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnRestoreLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewBackUpLog)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBackupContinueText
            // 
            this.lblBackupContinueText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBackupContinueText.AutoEllipsis = true;
            this.lblBackupContinueText.AutoSize = true;
            this.lblBackupContinueText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblBackupContinueText.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackupContinueText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.lblBackupContinueText.Location = new System.Drawing.Point(62, 31);
            this.lblBackupContinueText.Name = "lblBackupContinueText";
            this.lblBackupContinueText.Size = new System.Drawing.Size(546, 13);
            this.lblBackupContinueText.TabIndex = 14;
            this.lblBackupContinueText.Text = "Your files and folders have not been fully backed up.";
            this.lblBackupContinueText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblbackCancelCompleteText
            // 
            this.lblbackCancelCompleteText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblbackCancelCompleteText.AutoSize = true;
            this.lblbackCancelCompleteText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblbackCancelCompleteText.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblbackCancelCompleteText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(166)))), ((int)(((byte)(1)))));
            this.lblbackCancelCompleteText.Location = new System.Drawing.Point(60, 10);
            this.lblbackCancelCompleteText.Name = "lblbackCancelCompleteText";
            this.lblbackCancelCompleteText.Size = new System.Drawing.Size(129, 20);
            this.lblbackCancelCompleteText.TabIndex = 13;
            this.lblbackCancelCompleteText.Text = "Backup Canceled";
            // 
            // lblbackUpCancelCompleteImg
            // 
            this.lblbackUpCancelCompleteImg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblbackUpCancelCompleteImg.Image = global::TalreLinUI.Properties.Resources.backup_canceled;
            this.lblbackUpCancelCompleteImg.Location = new System.Drawing.Point(8, 8);
            this.lblbackUpCancelCompleteImg.Name = "lblbackUpCancelCompleteImg";
            this.lblbackUpCancelCompleteImg.Size = new System.Drawing.Size(45, 38);
            this.lblbackUpCancelCompleteImg.TabIndex = 15;
            // 
            // btnRestoreLog
            // 
            this.btnRestoreLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRestoreLog.BackColor = System.Drawing.Color.Transparent;
            this.btnRestoreLog.DecreaseFontSizeAccordingToContent = true;
            this.btnRestoreLog.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRestoreLog.DisabledFont = null;
            this.btnRestoreLog.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnRestoreLog.DisabledIcon = null;
            this.btnRestoreLog.DownFont = null;
            this.btnRestoreLog.DownForeColor = System.Drawing.Color.Empty;
            this.btnRestoreLog.DownIcon = null;
            this.btnRestoreLog.Font = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.btnRestoreLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.btnRestoreLog.HoverFont = null;
            this.btnRestoreLog.HoverForeColor = System.Drawing.Color.Empty;
            this.btnRestoreLog.HoverIcon = null;
            this.btnRestoreLog.IconLeft = 0F;
            this.btnRestoreLog.IconTop = 0F;
            this.btnRestoreLog.ImageContainsDisableImage = false;
            this.btnRestoreLog.LeftImage = null;
            this.btnRestoreLog.Location = new System.Drawing.Point(662, 31);
            this.btnRestoreLog.MiddleImage = null;
            this.btnRestoreLog.MinimumFontSize = 7F;
            this.btnRestoreLog.Name = "btnRestoreLog";
            this.btnRestoreLog.NormalFont = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.btnRestoreLog.NormalForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.btnRestoreLog.NormalIcon = null;
            this.btnRestoreLog.RightImage = null;
            this.btnRestoreLog.Size = new System.Drawing.Size(98, 13);
            this.btnRestoreLog.TabIndex = 21;
            this.btnRestoreLog.TabStop = false;
            this.btnRestoreLog.Text = "Restore";
            this.btnRestoreLog.TextLeft = 0F;
            this.btnRestoreLog.TextTop = 0F;
            this.btnRestoreLog.ThreePartImage = true;
            this.btnRestoreLog.UseIconLeft = false;
            this.btnRestoreLog.UseIconTop = false;
            this.btnRestoreLog.UseTextLeft = false;
            this.btnRestoreLog.UseTextTop = false;
            // 
            // btnViewBackUpLog
            // 
            this.btnViewBackUpLog.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnViewBackUpLog.BackColor = System.Drawing.Color.Transparent;
            this.btnViewBackUpLog.DecreaseFontSizeAccordingToContent = true;
            this.btnViewBackUpLog.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnViewBackUpLog.DisabledFont = null;
            this.btnViewBackUpLog.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnViewBackUpLog.DisabledIcon = null;
            this.btnViewBackUpLog.DownFont = null;
            this.btnViewBackUpLog.DownForeColor = System.Drawing.Color.Empty;
            this.btnViewBackUpLog.DownIcon = null;
            this.btnViewBackUpLog.Font = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.btnViewBackUpLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.btnViewBackUpLog.HoverFont = null;
            this.btnViewBackUpLog.HoverForeColor = System.Drawing.Color.Empty;
            this.btnViewBackUpLog.HoverIcon = null;
            this.btnViewBackUpLog.IconLeft = 0F;
            this.btnViewBackUpLog.IconTop = 0F;
            this.btnViewBackUpLog.ImageContainsDisableImage = false;
            this.btnViewBackUpLog.LeftImage = null;
            this.btnViewBackUpLog.Location = new System.Drawing.Point(619, 31);
            this.btnViewBackUpLog.MiddleImage = null;
            this.btnViewBackUpLog.MinimumFontSize = 7F;
            this.btnViewBackUpLog.Name = "btnViewBackUpLog";
            this.btnViewBackUpLog.NormalFont = new System.Drawing.Font("Segoe UI", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.btnViewBackUpLog.NormalForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(145)))), ((int)(((byte)(145)))), ((int)(((byte)(145)))));
            this.btnViewBackUpLog.NormalIcon = null;
            this.btnViewBackUpLog.RightImage = null;
            this.btnViewBackUpLog.Size = new System.Drawing.Size(98, 13);
            this.btnViewBackUpLog.TabIndex = 20;
            this.btnViewBackUpLog.TabStop = false;
            this.btnViewBackUpLog.Text = "View Backup Log";
            this.btnViewBackUpLog.TextLeft = 0F;
            this.btnViewBackUpLog.TextTop = 0F;
            this.btnViewBackUpLog.ThreePartImage = true;
            this.btnViewBackUpLog.UseIconLeft = false;
            this.btnViewBackUpLog.UseIconTop = false;
            this.btnViewBackUpLog.UseTextLeft = false;
            this.btnViewBackUpLog.UseTextTop = false;
            // 
            // ucBackupCancelComplete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::TalreLinUI.Properties.Resources.footer_bg;
            this.Controls.Add(this.btnRestoreLog);
            this.Controls.Add(this.btnViewBackUpLog);
            this.Controls.Add(this.lblbackUpCancelCompleteImg);
            this.Controls.Add(this.lblBackupContinueText);
            this.Controls.Add(this.lblbackCancelCompleteText);
            this.Name = "ucBackupCancelComplete";
            this.Size = new System.Drawing.Size(775, 57);
            ((System.ComponentModel.ISupportInitialize)(this.btnRestoreLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnViewBackUpLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
