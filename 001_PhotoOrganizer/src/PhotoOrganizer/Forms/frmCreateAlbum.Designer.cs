using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizer.CustomExtendClass;

namespace PhotoOrganizer.Forms
{
    partial class frmCreateAlbum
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlBorder = new System.Windows.Forms.Panel();
            this.pnlAllPhotoContainerDiv = new System.Windows.Forms.Panel();
            this.cboAlbum = new System.Windows.Forms.ComboBox();
            this.btnCancel = new PhotoOrganizer.CustomExtendClass.NoFocusCueButton();
            this.btnOk = new PhotoOrganizer.CustomExtendClass.NoFocusCueButton();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.lblCreateAlbum = new System.Windows.Forms.Label();
            this.pnlCreateAlbum = new System.Windows.Forms.Panel();
            this.txtNameContainerDiv = new System.Windows.Forms.Panel();
            this.txt_album_name = new System.Windows.Forms.TextBox();
            this.lblEnter = new System.Windows.Forms.Label();
            this.lblSelect = new System.Windows.Forms.Label();
            this.pnlBorder.SuspendLayout();
            this.pnlAllPhotoContainerDiv.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            this.pnlCreateAlbum.SuspendLayout();
            this.txtNameContainerDiv.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBorder
            // 
            this.pnlBorder.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.pnlBorder.Controls.Add(this.pnlAllPhotoContainerDiv);
            this.pnlBorder.Controls.Add(this.btnCancel);
            this.pnlBorder.Controls.Add(this.btnOk);
            this.pnlBorder.Controls.Add(this.pnlHeader);
            this.pnlBorder.Controls.Add(this.pnlCreateAlbum);
            this.pnlBorder.Controls.Add(this.lblSelect);
            this.pnlBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBorder.Location = new System.Drawing.Point(0, 0);
            this.pnlBorder.Name = "pnlBorder";
            this.pnlBorder.Size = new System.Drawing.Size(422, 233);
            this.pnlBorder.TabIndex = 0;
            this.pnlBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.Border_Paint);
            // 
            // pnlAllPhotoContainerDiv
            // 
            this.pnlAllPhotoContainerDiv.Controls.Add(this.cboAlbum);
            this.pnlAllPhotoContainerDiv.Location = new System.Drawing.Point(121, 87);
            this.pnlAllPhotoContainerDiv.Name = "pnlAllPhotoContainerDiv";
            this.pnlAllPhotoContainerDiv.Size = new System.Drawing.Size(270, 23);
            this.pnlAllPhotoContainerDiv.TabIndex = 47;
            this.pnlAllPhotoContainerDiv.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlAllPhotoContainerDiv_Paint);
            // 
            // cboAlbum
            // 
            this.cboAlbum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlbum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboAlbum.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cboAlbum.ForeColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.cboAlbum.FormattingEnabled = true;
            this.cboAlbum.Location = new System.Drawing.Point(1, 1);
            this.cboAlbum.Name = "cboAlbum";
            this.cboAlbum.Size = new System.Drawing.Size(268, 21);
            this.cboAlbum.TabIndex = 0;
            this.cboAlbum.SelectedIndexChanged += new System.EventHandler(this.cboAlbum_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(197, 187);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(89, 155, 80);
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(49, 115, 40);
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(323, 187);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 30);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Controls.Add(this.btn_close);
            this.pnlHeader.Controls.Add(this.lblCreateAlbum);
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(420, 42);
            this.pnlHeader.TabIndex = 47;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_close.BackColor = System.Drawing.Color.Transparent;
            this.btn_close.DecreaseFontSizeAccordingToContent = true;
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_close.DisabledFont = null;
            this.btn_close.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_close.DisabledIcon = null;
            this.btn_close.DownFont = null;
            this.btn_close.DownForeColor = System.Drawing.Color.Empty;
            this.btn_close.DownIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(388, 0);
            this.btn_close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_close.NormalIcon = TalreLinUI.Properties.Resources.wiz_close_normal;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new System.Drawing.Size(32, 32);
            this.btn_close.TabIndex = 34;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            this.btn_close.Click += new System.EventHandler(this.pbCancel_Click);
            // 
            // lblCreateAlbum
            // 
            this.lblCreateAlbum.AutoSize = true;
            this.lblCreateAlbum.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCreateAlbum.ForeColor = System.Drawing.Color.FromArgb(79, 79, 79);
            this.lblCreateAlbum.Location = new System.Drawing.Point(12, 11);
            this.lblCreateAlbum.Name = "lblCreateAlbum";
            this.lblCreateAlbum.Size = new System.Drawing.Size(141, 21);
            this.lblCreateAlbum.TabIndex = 0;
            this.lblCreateAlbum.Text = "Create Album";
            // 
            // pnlCreateAlbum
            // 
            this.pnlCreateAlbum.Controls.Add(this.txtNameContainerDiv);
            this.pnlCreateAlbum.Controls.Add(this.lblEnter);
            this.pnlCreateAlbum.Location = new System.Drawing.Point(8, 122);
            this.pnlCreateAlbum.Name = "pnlCreateAlbum";
            this.pnlCreateAlbum.Size = new System.Drawing.Size(402, 45);
            this.pnlCreateAlbum.TabIndex = 2;
            this.pnlCreateAlbum.TabStop = true;
            // 
            // txtNameContainerDiv
            // 
            this.txtNameContainerDiv.BackColor = System.Drawing.Color.White;
            this.txtNameContainerDiv.Controls.Add(this.txt_album_name);
            this.txtNameContainerDiv.Location = new System.Drawing.Point(113, 10);
            this.txtNameContainerDiv.Name = "txtNameContainerDiv";
            this.txtNameContainerDiv.Size = new System.Drawing.Size(270, 23);
            this.txtNameContainerDiv.TabIndex = 48;
            this.txtNameContainerDiv.Paint += new System.Windows.Forms.PaintEventHandler(this.txtNameContainerDiv_Paint);
            // 
            // txt_album_name
            // 
            this.txt_album_name.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txt_album_name.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_album_name.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txt_album_name.ForeColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.txt_album_name.Location = new System.Drawing.Point(3, 4);
            this.txt_album_name.MaxLength = 100;
            this.txt_album_name.Name = "txt_album_name";
            this.txt_album_name.Size = new System.Drawing.Size(266, 15);
            this.txt_album_name.TabIndex = 1;
            this.txt_album_name.TextChanged += new System.EventHandler(this.textAlbumName_TextChanged);
            this.txt_album_name.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_album_name_KeyUp);
            // 
            // lblEnter
            // 
            this.lblEnter.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblEnter.ForeColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.lblEnter.Location = new System.Drawing.Point(11, 12);
            this.lblEnter.Name = "lblEnter";
            this.lblEnter.Size = new System.Drawing.Size(99, 23);
            this.lblEnter.TabIndex = 38;
            this.lblEnter.Text = "Enter a name:";
            this.lblEnter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSelect
            // 
            this.lblSelect.Font = new System.Drawing.Font(cGlobal.gfntSegoeUI11.FontFamily, 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSelect.ForeColor = System.Drawing.Color.FromArgb(42, 42, 42);
            this.lblSelect.Location = new System.Drawing.Point(28, 87);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(89, 25);
            this.lblSelect.TabIndex = 42;
            this.lblSelect.Text = "Select an album:";
            this.lblSelect.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmCreateAlbum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(422, 233);
            this.Controls.Add(this.pnlBorder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCreateAlbum";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Create Album";
            this.Load += new System.EventHandler(this.frmOrganizeDateTaken_Load);
            this.pnlBorder.ResumeLayout(false);
            this.pnlAllPhotoContainerDiv.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            this.pnlCreateAlbum.ResumeLayout(false);
            this.txtNameContainerDiv.ResumeLayout(false);
            this.txtNameContainerDiv.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBorder;
        private System.Windows.Forms.Panel pnlCreateAlbum;
        private System.Windows.Forms.TextBox txt_album_name;
        private System.Windows.Forms.Label lblEnter;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.Panel pnlHeader;
        public System.Windows.Forms.cMultiResButton btn_close;
        public System.Windows.Forms.Label lblCreateAlbum;
        public PhotoOrganizer.CustomExtendClass.NoFocusCueButton btnCancel;
        public PhotoOrganizer.CustomExtendClass.NoFocusCueButton btnOk;
        private System.Windows.Forms.Panel pnlAllPhotoContainerDiv;
        private System.Windows.Forms.ComboBox cboAlbum;
        private System.Windows.Forms.Panel txtNameContainerDiv;
    }
}
