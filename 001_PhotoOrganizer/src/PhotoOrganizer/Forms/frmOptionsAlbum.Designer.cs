namespace PhotoOrganizer.Forms
{
    partial class frmOptionsAlbum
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnDelete = new System.Windows.Forms.cMultiResButton();
            this.btnRename = new System.Windows.Forms.cMultiResButton();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.cMultiResButton();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRename)).BeginInit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.DecreaseFontSizeAccordingToContent = true;
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDelete.DisabledFont = null;
            this.btnDelete.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnDelete.DisabledIcon = null;
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnDelete.DownFont = null;
            this.btnDelete.DownForeColor = System.Drawing.Color.Empty;
            this.btnDelete.DownIcon = null;
            this.btnDelete.HoverFont = null;
            this.btnDelete.HoverForeColor = System.Drawing.Color.Empty;
            this.btnDelete.HoverIcon = null;
            this.btnDelete.IconLeft = 12F;
            this.btnDelete.IconTop = 0F;
            this.btnDelete.ImageContainsDisableImage = false;
            this.btnDelete.LeftImage = null;
            this.btnDelete.Location = new System.Drawing.Point(0, 80);
            this.btnDelete.MiddleImage = null;
            this.btnDelete.MinimumFontSize = 7F;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.NormalFont = null;
            this.btnDelete.NormalForeColor = System.Drawing.Color.Empty;
            this.btnDelete.NormalIcon = TalreLinUI.Properties.Resources.delete1;
            this.btnDelete.RightImage = null;
            this.btnDelete.Size = new System.Drawing.Size(184, 40);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.TabStop = false;
            this.btnDelete.Text = "";
            this.btnDelete.TextLeft = 40F;
            this.btnDelete.TextTop = 0F;
            this.btnDelete.ThreePartImage = true;
            this.btnDelete.UseIconLeft = true;
            this.btnDelete.UseIconTop = false;
            this.btnDelete.UseTextLeft = true;
            this.btnDelete.UseTextTop = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRename
            // 
            this.btnRename.BackColor = System.Drawing.Color.White;
            this.btnRename.DecreaseFontSizeAccordingToContent = true;
            this.btnRename.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRename.DisabledFont = null;
            this.btnRename.DisabledForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btnRename.DisabledIcon = TalreLinUI.Properties.Resources.rename_disabled;
            this.btnRename.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRename.DownFont = null;
            this.btnRename.DownForeColor = System.Drawing.Color.Empty;
            this.btnRename.DownIcon = null;
            this.btnRename.HoverFont = null;
            this.btnRename.HoverForeColor = System.Drawing.Color.Empty;
            this.btnRename.HoverIcon = null;
            this.btnRename.IconLeft = 12F;
            this.btnRename.IconTop = 0F;
            this.btnRename.ImageContainsDisableImage = false;
            this.btnRename.LeftImage = null;
            this.btnRename.Location = new System.Drawing.Point(0, 40);
            this.btnRename.MiddleImage = null;
            this.btnRename.MinimumFontSize = 7F;
            this.btnRename.Name = "btnRename";
            this.btnRename.NormalFont = null;
            this.btnRename.NormalForeColor = System.Drawing.Color.Empty;
            this.btnRename.NormalIcon = TalreLinUI.Properties.Resources.rename;
            this.btnRename.RightImage = null;
            this.btnRename.Size = new System.Drawing.Size(184, 40);
            this.btnRename.TabIndex = 1;
            this.btnRename.TabStop = false;
            this.btnRename.Text = "";
            this.btnRename.TextLeft = 40F;
            this.btnRename.TextTop = 0F;
            this.btnRename.ThreePartImage = true;
            this.btnRename.UseIconLeft = true;
            this.btnRename.UseIconTop = false;
            this.btnRename.UseTextLeft = true;
            this.btnRename.UseTextTop = false;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnDelete);
            this.pnlButtons.Controls.Add(this.btnRename);
            this.pnlButtons.Controls.Add(this.btnOpen);
            this.pnlButtons.Location = new System.Drawing.Point(0, 40);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(184, 122);
            this.pnlButtons.TabIndex = 5;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.White;
            this.btnOpen.DecreaseFontSizeAccordingToContent = true;
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpen.DisabledFont = null;
            this.btnOpen.DisabledForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btnOpen.DisabledIcon = TalreLinUI.Properties.Resources.open_disabled;
            this.btnOpen.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnOpen.DownFont = null;
            this.btnOpen.DownForeColor = System.Drawing.Color.Empty;
            this.btnOpen.DownIcon = null;
            this.btnOpen.DownShiftToBottom = 0;
            this.btnOpen.DownShiftToRight = 0;
            this.btnOpen.HoverFont = null;
            this.btnOpen.HoverForeColor = System.Drawing.Color.Empty;
            this.btnOpen.HoverIcon = null;
            this.btnOpen.IconLeft = 12F;
            this.btnOpen.IconTop = 0F;
            this.btnOpen.ImageContainsDisableImage = false;
            this.btnOpen.LeftImage = null;
            this.btnOpen.Location = new System.Drawing.Point(0, 0);
            this.btnOpen.MiddleImage = null;
            this.btnOpen.MinimumFontSize = 7F;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.NormalFont = null;
            this.btnOpen.NormalForeColor = System.Drawing.Color.Empty;
            this.btnOpen.NormalIcon = TalreLinUI.Properties.Resources.open;
            this.btnOpen.RightImage = null;
            this.btnOpen.Size = new System.Drawing.Size(184, 40);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.TabStop = false;
            this.btnOpen.Text = "";
            this.btnOpen.TextLeft = 40F;
            this.btnOpen.TextTop = 0F;
            this.btnOpen.ThreePartImage = true;
            this.btnOpen.UseIconLeft = true;
            this.btnOpen.UseIconTop = false;
            this.btnOpen.UseTextLeft = true;
            this.btnOpen.UseTextTop = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(186, 41);
            this.pnlHeader.TabIndex = 4;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.White;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(162, 160, 161);
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(186, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmOptionsAlbum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(186, 162);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmOptionsAlbum";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.Load += new System.EventHandler(this.frmOptionsAlbum_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRename)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnOpen)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.cMultiResButton btnDelete;
        private System.Windows.Forms.cMultiResButton btnRename;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.cMultiResButton btnOpen;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
    }
}
