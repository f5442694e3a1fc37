namespace PhotoOrganizer.UserControls.Wizard
{
    partial class ucWizardProgress
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_ImportProgress = new System.Windows.Forms.Panel();
            this.pnl_OrganizeSettings = new System.Windows.Forms.Panel();
            this.pnl_selectLocation = new System.Windows.Forms.Panel();
            this.picBoxOrganizeSettings = new System.Windows.Forms.PictureBox();
            this.picBoxImportPhotos = new System.Windows.Forms.PictureBox();
            this.picBoxOrganizePhotos = new System.Windows.Forms.PictureBox();
            this.lblOrganizeSettings = new System.Windows.Forms.Label();
            this.picBoxSelectLocation = new System.Windows.Forms.PictureBox();
            this.lblImportPhotos = new System.Windows.Forms.Label();
            this.lblSelectLocation = new System.Windows.Forms.Label();
            this.lblOrganizePhotos = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOrganizeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImportPhotos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOrganizePhotos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSelectLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(190)))), ((int)(((byte)(113)))));
            this.panel1.Controls.Add(this.pnl_ImportProgress);
            this.panel1.Controls.Add(this.pnl_OrganizeSettings);
            this.panel1.Controls.Add(this.pnl_selectLocation);
            this.panel1.Controls.Add(this.picBoxOrganizeSettings);
            this.panel1.Controls.Add(this.picBoxImportPhotos);
            this.panel1.Controls.Add(this.picBoxOrganizePhotos);
            this.panel1.Controls.Add(this.lblOrganizeSettings);
            this.panel1.Controls.Add(this.picBoxSelectLocation);
            this.panel1.Controls.Add(this.lblImportPhotos);
            this.panel1.Controls.Add(this.lblSelectLocation);
            this.panel1.Controls.Add(this.lblOrganizePhotos);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 107);
            this.panel1.TabIndex = 41;
            // 
            // pnl_ImportProgress
            // 
            this.pnl_ImportProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(144)))), ((int)(((byte)(73)))));
            this.pnl_ImportProgress.Location = new System.Drawing.Point(471, 33);
            this.pnl_ImportProgress.Name = "pnl_ImportProgress";
            this.pnl_ImportProgress.Size = new System.Drawing.Size(131, 4);
            this.pnl_ImportProgress.TabIndex = 46;
            // 
            // pnl_OrganizeSettings
            // 
            this.pnl_OrganizeSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(144)))), ((int)(((byte)(73)))));
            this.pnl_OrganizeSettings.Location = new System.Drawing.Point(305, 33);
            this.pnl_OrganizeSettings.Name = "pnl_OrganizeSettings";
            this.pnl_OrganizeSettings.Size = new System.Drawing.Size(131, 4);
            this.pnl_OrganizeSettings.TabIndex = 46;
            // 
            // pnl_selectLocation
            // 
            this.pnl_selectLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(144)))), ((int)(((byte)(73)))));
            this.pnl_selectLocation.Location = new System.Drawing.Point(139, 33);
            this.pnl_selectLocation.Name = "pnl_selectLocation";
            this.pnl_selectLocation.Size = new System.Drawing.Size(131, 4);
            this.pnl_selectLocation.TabIndex = 45;
            // 
            // picBoxOrganizeSettings
            // 
            this.picBoxOrganizeSettings.BackColor = System.Drawing.Color.Transparent;
            this.picBoxOrganizeSettings.Image = global::TalreLinUI.Properties.Resources.pending;
            this.picBoxOrganizeSettings.Location = new System.Drawing.Point(270, 15);
            this.picBoxOrganizeSettings.Name = "picBoxOrganizeSettings";
            this.picBoxOrganizeSettings.Size = new System.Drawing.Size(35, 35);
            this.picBoxOrganizeSettings.TabIndex = 43;
            this.picBoxOrganizeSettings.TabStop = false;
            // 
            // picBoxImportPhotos
            // 
            this.picBoxImportPhotos.BackColor = System.Drawing.Color.Transparent;
            this.picBoxImportPhotos.Image = global::TalreLinUI.Properties.Resources.pending;
            this.picBoxImportPhotos.Location = new System.Drawing.Point(436, 15);
            this.picBoxImportPhotos.Name = "picBoxImportPhotos";
            this.picBoxImportPhotos.Size = new System.Drawing.Size(35, 35);
            this.picBoxImportPhotos.TabIndex = 42;
            this.picBoxImportPhotos.TabStop = false;
            // 
            // picBoxOrganizePhotos
            // 
            this.picBoxOrganizePhotos.BackColor = System.Drawing.Color.Transparent;
            this.picBoxOrganizePhotos.Image = global::TalreLinUI.Properties.Resources.pending;
            this.picBoxOrganizePhotos.Location = new System.Drawing.Point(601, 15);
            this.picBoxOrganizePhotos.Name = "picBoxOrganizePhotos";
            this.picBoxOrganizePhotos.Size = new System.Drawing.Size(35, 35);
            this.picBoxOrganizePhotos.TabIndex = 40;
            this.picBoxOrganizePhotos.TabStop = false;
            // 
            // lblOrganizeSettings
            // 
            this.lblOrganizeSettings.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblOrganizeSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(100)))), ((int)(((byte)(44)))));
            this.lblOrganizeSettings.Location = new System.Drawing.Point(258, 55);
            this.lblOrganizeSettings.Name = "lblOrganizeSettings";
            this.lblOrganizeSettings.Size = new System.Drawing.Size(74, 52);
            this.lblOrganizeSettings.TabIndex = 39;
            this.lblOrganizeSettings.Text = "Organize Settings";
            this.lblOrganizeSettings.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picBoxSelectLocation
            // 
            this.picBoxSelectLocation.BackColor = System.Drawing.Color.Transparent;
            this.picBoxSelectLocation.Image = global::TalreLinUI.Properties.Resources.pending_white;
            this.picBoxSelectLocation.Location = new System.Drawing.Point(104, 15);
            this.picBoxSelectLocation.Name = "picBoxSelectLocation";
            this.picBoxSelectLocation.Size = new System.Drawing.Size(35, 35);
            this.picBoxSelectLocation.TabIndex = 35;
            this.picBoxSelectLocation.TabStop = false;
            // 
            // lblImportPhotos
            // 
            this.lblImportPhotos.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblImportPhotos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(100)))), ((int)(((byte)(44)))));
            this.lblImportPhotos.Location = new System.Drawing.Point(421, 55);
            this.lblImportPhotos.Name = "lblImportPhotos";
            this.lblImportPhotos.Size = new System.Drawing.Size(75, 52);
            this.lblImportPhotos.TabIndex = 38;
            this.lblImportPhotos.Text = "Import Photos";
            this.lblImportPhotos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSelectLocation
            // 
            this.lblSelectLocation.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSelectLocation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(100)))), ((int)(((byte)(44)))));
            this.lblSelectLocation.Location = new System.Drawing.Point(89, 55);
            this.lblSelectLocation.Name = "lblSelectLocation";
            this.lblSelectLocation.Size = new System.Drawing.Size(74, 52);
            this.lblSelectLocation.TabIndex = 36;
            this.lblSelectLocation.Text = "Select Location";
            this.lblSelectLocation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblOrganizePhotos
            // 
            this.lblOrganizePhotos.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblOrganizePhotos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(100)))), ((int)(((byte)(44)))));
            this.lblOrganizePhotos.Location = new System.Drawing.Point(587, 55);
            this.lblOrganizePhotos.Name = "lblOrganizePhotos";
            this.lblOrganizePhotos.Size = new System.Drawing.Size(74, 52);
            this.lblOrganizePhotos.TabIndex = 37;
            this.lblOrganizePhotos.Text = "Organize Photos";
            this.lblOrganizePhotos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ucWizardProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ucWizardProgress";
            this.Size = new System.Drawing.Size(752, 107);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOrganizeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImportPhotos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOrganizePhotos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxSelectLocation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.PictureBox picBoxSelectLocation;
        public System.Windows.Forms.PictureBox picBoxOrganizeSettings;
        public System.Windows.Forms.PictureBox picBoxImportPhotos;
        public System.Windows.Forms.PictureBox picBoxOrganizePhotos;
        public System.Windows.Forms.Panel pnl_ImportProgress;
        public System.Windows.Forms.Panel pnl_OrganizeSettings;
        public System.Windows.Forms.Panel pnl_selectLocation;
        public System.Windows.Forms.Label lblOrganizeSettings;
        public System.Windows.Forms.Label lblImportPhotos;
        public System.Windows.Forms.Label lblSelectLocation;
        public System.Windows.Forms.Label lblOrganizePhotos;
    }
}
