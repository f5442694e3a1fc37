namespace PhotoOrganizer.UserControls
{
    partial class ucAddPhotosToAlbum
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
            this.lblSelectedPhotos = new System.Windows.Forms.Label();
            this.lblSearchStatus = new System.Windows.Forms.Label();
            this.btnCancel = new PhotoOrganizer.CustomExtendClass.NoFocusCueButton();
            this.btnAddPhotosToAlbum = new PhotoOrganizer.CustomExtendClass.NoFocusCueButton();
            this.SuspendLayout();
            // 
            // lblSelectedPhotos
            // 
            this.lblSelectedPhotos.AutoEllipsis = true;
            this.lblSelectedPhotos.Location = new System.Drawing.Point(17, 0);
            this.lblSelectedPhotos.Name = "lblSelectedPhotos";
            this.lblSelectedPhotos.Size = new System.Drawing.Size(425, 31);
            this.lblSelectedPhotos.TabIndex = 46;
            this.lblSelectedPhotos.Text = "0 Selected photos will be added to the album: -Test-";
            this.lblSelectedPhotos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSearchStatus
            // 
            this.lblSearchStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSearchStatus.Location = new System.Drawing.Point(326, 5);
            this.lblSearchStatus.MaximumSize = new System.Drawing.Size(200, 50);
            this.lblSearchStatus.MinimumSize = new System.Drawing.Size(169, 17);
            this.lblSearchStatus.Name = "lblSearchStatus";
            this.lblSearchStatus.Size = new System.Drawing.Size(169, 17);
            this.lblSearchStatus.TabIndex = 47;
            this.lblSearchStatus.Text = "Searching Completed";
            this.lblSearchStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSearchStatus.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102))))); this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(588, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 102;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAddPhotosToAlbum
            // 
            this.btnAddPhotosToAlbum.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnAddPhotosToAlbum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(155)))), ((int)(((byte)(80))))); this.btnAddPhotosToAlbum.FlatAppearance.BorderSize = 0;
            this.btnAddPhotosToAlbum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddPhotosToAlbum.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddPhotosToAlbum.ForeColor = System.Drawing.Color.White;
            this.btnAddPhotosToAlbum.Location = new System.Drawing.Point(692, 5);
            this.btnAddPhotosToAlbum.Name = "btnAddPhotosToAlbum";
            this.btnAddPhotosToAlbum.Size = new System.Drawing.Size(91, 23);
            this.btnAddPhotosToAlbum.TabIndex = 101;
            this.btnAddPhotosToAlbum.Text = "Add";
            this.btnAddPhotosToAlbum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAddPhotosToAlbum.UseVisualStyleBackColor = false;
            this.btnAddPhotosToAlbum.Click += new System.EventHandler(this.btnAddPhotosToAlbum_Click);
            // 
            // ucAddPhotosToAlbum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddPhotosToAlbum);
            this.Controls.Add(this.lblSelectedPhotos);
            this.Controls.Add(this.lblSearchStatus);
            this.Name = "ucAddPhotosToAlbum";
            this.Size = new System.Drawing.Size(790, 32);
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Label lblSelectedPhotos;
        private  System.Windows.Forms.Label lblSearchStatus;
        public   CustomExtendClass.NoFocusCueButton btnAddPhotosToAlbum;
        public   CustomExtendClass.NoFocusCueButton btnCancel;
        
    }
}
