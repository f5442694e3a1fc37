namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public class ucBackupProgress : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PhotoOrganizer.ExtPanelProgressBar pbBackUp;
        public System.Windows.Forms.Label lblBackupCount;
        public System.Windows.Forms.cMultiResButton btnCancelBackup;
        public System.Windows.Forms.cMultiResButton btnShowBackupQueue;
        public System.Windows.Forms.PictureBox picbox_uploadImg;
        public System.Windows.Forms.Label lblBackupBothViews;


        public ucBackupProgress()
        {
            InitializeComponent();
            CustomizeFont();
        }
        private void CustomizeFont()
        {
            lblBackupCount.Font = PhotoOrganizer.cGlobal.gfntSegoeUI12;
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
            this.lblBackupCount = new System.Windows.Forms.Label();
            this.picbox_uploadImg = new System.Windows.Forms.PictureBox();
            this.lblBackupBothViews = new System.Windows.Forms.Label();
            this.btnShowBackupQueue = new System.Windows.Forms.cMultiResButton();
            this.btnCancelBackup = new System.Windows.Forms.cMultiResButton();
            this.pbBackUp = new PhotoOrganizer.ExtPanelProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_uploadImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowBackupQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelBackup)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBackupCount
            // 
            this.lblBackupCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBackupCount.AutoEllipsis = true;
            this.lblBackupCount.AutoSize = true;
            this.lblBackupCount.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackupCount.ForeColor = System.Drawing.Color.White;
            this.lblBackupCount.Location = new System.Drawing.Point(50, 10);
            this.lblBackupCount.MaximumSize = new System.Drawing.Size(215, 0);
            this.lblBackupCount.Name = "lblBackupCount";
            this.lblBackupCount.Size = new System.Drawing.Size(0, 15);
            this.lblBackupCount.TabIndex = 8;
            // 
            // picbox_uploadImg
            // 
            this.picbox_uploadImg.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picbox_uploadImg.Image = global::TalreLinUI.Properties.Resources.Process_upload;
            this.picbox_uploadImg.Location = new System.Drawing.Point(5, 16);
            this.picbox_uploadImg.Margin = new System.Windows.Forms.Padding(0);
            this.picbox_uploadImg.Name = "picbox_uploadImg";
            this.picbox_uploadImg.Size = new System.Drawing.Size(34, 31);
            this.picbox_uploadImg.TabIndex = 18;
            this.picbox_uploadImg.TabStop = false;
            // 
            // lblBackupBothViews
            // 
            this.lblBackupBothViews.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupBothViews.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblBackupBothViews.Image = global::TalreLinUI.Properties.Resources.multiprocess;
            this.lblBackupBothViews.Location = new System.Drawing.Point(327, 0);
            this.lblBackupBothViews.Name = "lblBackupBothViews";
            this.lblBackupBothViews.Size = new System.Drawing.Size(15, 57);
            this.lblBackupBothViews.TabIndex = 20;
            this.lblBackupBothViews.Visible = false;
            // 
            // btnShowBackupQueue
            // 
            this.btnShowBackupQueue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowBackupQueue.BackColor = System.Drawing.Color.Transparent;
            this.btnShowBackupQueue.DecreaseFontSizeAccordingToContent = true;
            this.btnShowBackupQueue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnShowBackupQueue.DisabledFont = null;
            this.btnShowBackupQueue.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnShowBackupQueue.DisabledIcon = null;
            this.btnShowBackupQueue.DownFont = null;
            this.btnShowBackupQueue.DownForeColor = System.Drawing.Color.Empty;
            this.btnShowBackupQueue.DownIcon = global::TalreLinUI.Properties.Resources.queue_icon;
            this.btnShowBackupQueue.HoverFont = null;
            this.btnShowBackupQueue.HoverForeColor = System.Drawing.Color.Empty;
            this.btnShowBackupQueue.HoverIcon = global::TalreLinUI.Properties.Resources.queue_icon;
            this.btnShowBackupQueue.IconLeft = 0F;
            this.btnShowBackupQueue.IconTop = 0F;
            this.btnShowBackupQueue.ImageContainsDisableImage = false;
            this.btnShowBackupQueue.LeftImage = null;
            this.btnShowBackupQueue.Location = new System.Drawing.Point(282, 20);
            this.btnShowBackupQueue.MiddleImage = null;
            this.btnShowBackupQueue.MinimumFontSize = 7F;
            this.btnShowBackupQueue.Name = "btnShowBackupQueue";
            this.btnShowBackupQueue.NormalFont = null;
            this.btnShowBackupQueue.NormalForeColor = System.Drawing.Color.Empty;
            this.btnShowBackupQueue.NormalIcon = global::TalreLinUI.Properties.Resources.queue_icon;
            this.btnShowBackupQueue.RightImage = null;
            this.btnShowBackupQueue.Size = new System.Drawing.Size(31, 26);
            this.btnShowBackupQueue.TabIndex = 19;
            this.btnShowBackupQueue.TabStop = false;
            this.btnShowBackupQueue.TextLeft = 0F;
            this.btnShowBackupQueue.TextTop = 0F;
            this.btnShowBackupQueue.ThreePartImage = true;
            this.btnShowBackupQueue.UseIconLeft = false;
            this.btnShowBackupQueue.UseIconTop = false;
            this.btnShowBackupQueue.UseTextLeft = false;
            this.btnShowBackupQueue.UseTextTop = false;
            this.btnShowBackupQueue.Visible = false;
            // 
            // btnCancelBackup
            // 
            this.btnCancelBackup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancelBackup.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelBackup.DecreaseFontSizeAccordingToContent = true;
            this.btnCancelBackup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancelBackup.DisabledFont = null;
            this.btnCancelBackup.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnCancelBackup.DisabledIcon = null;
            this.btnCancelBackup.DownFont = null;
            this.btnCancelBackup.DownForeColor = System.Drawing.Color.Empty;
            this.btnCancelBackup.DownIcon = global::TalreLinUI.Properties.Resources.stoped_button;
            this.btnCancelBackup.HoverFont = null;
            this.btnCancelBackup.HoverForeColor = System.Drawing.Color.Empty;
            this.btnCancelBackup.HoverIcon = global::TalreLinUI.Properties.Resources.stop_button;
            this.btnCancelBackup.IconLeft = 0F;
            this.btnCancelBackup.IconTop = 0F;
            this.btnCancelBackup.ImageContainsDisableImage = false;
            this.btnCancelBackup.LeftImage = null;
            this.btnCancelBackup.Location = new System.Drawing.Point(248, 20);
            this.btnCancelBackup.MiddleImage = null;
            this.btnCancelBackup.MinimumFontSize = 7F;
            this.btnCancelBackup.Name = "btnCancelBackup";
            this.btnCancelBackup.NormalFont = null;
            this.btnCancelBackup.NormalForeColor = System.Drawing.Color.Empty;
            this.btnCancelBackup.NormalIcon = global::TalreLinUI.Properties.Resources.stop_button;
            this.btnCancelBackup.RightImage = null;
            this.btnCancelBackup.Size = new System.Drawing.Size(31, 26);
            this.btnCancelBackup.TabIndex = 9;
            this.btnCancelBackup.TabStop = false;
            this.btnCancelBackup.TextLeft = 0F;
            this.btnCancelBackup.TextTop = 0F;
            this.btnCancelBackup.ThreePartImage = true;
            this.btnCancelBackup.UseIconLeft = false;
            this.btnCancelBackup.UseIconTop = false;
            this.btnCancelBackup.UseTextLeft = false;
            this.btnCancelBackup.UseTextTop = false;
            // 
            // pbBackUp
            // 
            this.pbBackUp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbBackUp.AutoSize = true;
            this.pbBackUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.pbBackUp.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(228)))));
            this.pbBackUp.ForeColor = System.Drawing.Color.White;
            this.pbBackUp.Location = new System.Drawing.Point(47, 33);
            this.pbBackUp.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.pbBackUp.MaxValue = 0;
            this.pbBackUp.MinimumSize = new System.Drawing.Size(0, 5);
            this.pbBackUp.MinValue = 0;
            this.pbBackUp.Name = "pbBackUp";
            this.pbBackUp.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.pbBackUp.Size = new System.Drawing.Size(194, 5);
            this.pbBackUp.TabIndex = 5;
            this.pbBackUp.Value = 0;
            // 
            // ucBackupProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblBackupBothViews);
            this.Controls.Add(this.btnShowBackupQueue);
            this.Controls.Add(this.picbox_uploadImg);
            this.Controls.Add(this.btnCancelBackup);
            this.Controls.Add(this.lblBackupCount);
            this.Controls.Add(this.pbBackUp);
            this.MaximumSize = new System.Drawing.Size(342, 57);
            this.MinimumSize = new System.Drawing.Size(342, 57);
            this.Name = "ucBackupProgress";
            this.Size = new System.Drawing.Size(342, 57);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_uploadImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowBackupQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelBackup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
