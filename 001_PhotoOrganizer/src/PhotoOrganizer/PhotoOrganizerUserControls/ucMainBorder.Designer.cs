namespace PhotoOrganizer.PhotoOrganizerUserControls
{
    partial class ucMainBorder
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucMainBorder));
            this.pcmMainBorderCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tssMainBorder = new System.Windows.Forms.ToolStripSeparator();
            this.pnl_main = new System.Windows.Forms.Panel();
            this.pnl_header = new System.Windows.Forms.Panel();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.lblPhoneNumber = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl_liveHelp = new System.Windows.Forms.Label();
            this.picBoxPhoneNumber = new System.Windows.Forms.PictureBox();
            this.btnMaximize = new System.Windows.Forms.cMultiResButton();
            this.btn_minimized = new System.Windows.Forms.cMultiResButton();
            this.lnkLblHelp = new System.Windows.Forms.LinkLabel();
            this.linklblSettings = new System.Windows.Forms.LinkLabel();
            this.tsmiMainBorder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnl_header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPhoneNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).BeginInit();
            this.SuspendLayout();
            // 
            // pcmMainBorderCM
            // 
            this.pcmMainBorderCM.Name = "pcmMainBorderCM";
            this.pcmMainBorderCM.Size = new System.Drawing.Size(61, 4);
            // 
            // tssMainBorder
            // 
            this.tssMainBorder.Name = "tssMainBorder";
            this.tssMainBorder.Size = new System.Drawing.Size(167, 6);
            // 
            // pnl_main
            // 
            this.pnl_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_main.BackColor = System.Drawing.Color.Black;
            this.pnl_main.Location = new System.Drawing.Point(10, 72);
            this.pnl_main.Name = "pnl_main";
            this.pnl_main.Size = new System.Drawing.Size(1087, 244);
            this.pnl_main.TabIndex = 25;
            // 
            // pnl_header
            // 
            this.pnl_header.BackColor = System.Drawing.Color.Transparent;
            this.pnl_header.BackgroundImage = TalreLinUI.Properties.Resources.header_mid;
            this.pnl_header.Controls.Add(this.pnlLogo);
            this.pnl_header.Controls.Add(this.btn_close);
            this.pnl_header.Controls.Add(this.lblPhoneNumber);
            this.pnl_header.Controls.Add(this.pictureBox1);
            this.pnl_header.Controls.Add(this.lbl_liveHelp);
            this.pnl_header.Controls.Add(this.picBoxPhoneNumber);
            this.pnl_header.Controls.Add(this.btnMaximize);
            this.pnl_header.Controls.Add(this.btn_minimized);
            this.pnl_header.Controls.Add(this.lnkLblHelp);
            this.pnl_header.Controls.Add(this.linklblSettings);
            this.pnl_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_header.Location = new System.Drawing.Point(0, 0);
            this.pnl_header.Name = "pnl_header";
            this.pnl_header.Size = new System.Drawing.Size(1107, 71);
            this.pnl_header.TabIndex = 18;
            this.pnl_header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_header_MouseDown);
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogo.BackgroundImage")));
            this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLogo.Location = new System.Drawing.Point(14, 16);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(30, 35);
            this.pnlLogo.TabIndex = 37;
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
            this.btn_close.DownIcon = TalreLinUI.Properties.Resources.close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = TalreLinUI.Properties.Resources.close_hover;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(1070, 27);
            this.btn_close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_close.NormalIcon = TalreLinUI.Properties.Resources.close;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new System.Drawing.Size(22, 22);
            this.btn_close.TabIndex = 34;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            // 
            // lblPhoneNumber
            // 
            this.lblPhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPhoneNumber.AutoSize = true;
            this.lblPhoneNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblPhoneNumber.ForeColor = System.Drawing.Color.White;
            this.lblPhoneNumber.Location = new System.Drawing.Point(769, 41);
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            this.lblPhoneNumber.Size = new System.Drawing.Size(25, 14);
            this.lblPhoneNumber.TabIndex = 33;
            this.lblPhoneNumber.Text = "Phone";
            this.lblPhoneNumber.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = TalreLinUI.Properties.Resources.PO_logo;
            this.pictureBox1.Location = new System.Drawing.Point(60, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(171, 22);
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // lbl_liveHelp
            // 
            this.lbl_liveHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_liveHelp.AutoSize = true;
            this.lbl_liveHelp.BackColor = System.Drawing.Color.Transparent;
            this.lbl_liveHelp.ForeColor = System.Drawing.Color.White;
            this.lbl_liveHelp.Location = new System.Drawing.Point(769, 29);
            this.lbl_liveHelp.MinimumSize = new System.Drawing.Size(41, 17);
            this.lbl_liveHelp.Name = "lbl_liveHelp";
            this.lbl_liveHelp.Size = new System.Drawing.Size(43, 17);
            this.lbl_liveHelp.TabIndex = 32;
            this.lbl_liveHelp.Text = "Live Help";
            this.lbl_liveHelp.Visible = false;
            // 
            // picBoxPhoneNumber
            // 
            this.picBoxPhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBoxPhoneNumber.Image = TalreLinUI.Properties.Resources.support_icon;
            this.picBoxPhoneNumber.Location = new System.Drawing.Point(734, 24);
            this.picBoxPhoneNumber.Name = "picBoxPhoneNumber";
            this.picBoxPhoneNumber.Size = new System.Drawing.Size(28, 28);
            this.picBoxPhoneNumber.TabIndex = 31;
            this.picBoxPhoneNumber.TabStop = false;
            this.picBoxPhoneNumber.Visible = false;
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.DecreaseFontSizeAccordingToContent = true;
            this.btnMaximize.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMaximize.DisabledFont = null;
            this.btnMaximize.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.DisabledIcon = null;
            this.btnMaximize.DownFont = null;
            this.btnMaximize.DownForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.DownIcon = TalreLinUI.Properties.Resources.restore_down_down;
            this.btnMaximize.ErrorImage = null;
            this.btnMaximize.HoverFont = null;
            this.btnMaximize.HoverForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.restore_down_hover;
            this.btnMaximize.IconLeft = 0F;
            this.btnMaximize.IconTop = 0F;
            this.btnMaximize.ImageContainsDisableImage = false;
            this.btnMaximize.InitialImage = null;
            this.btnMaximize.LeftImage = null;
            this.btnMaximize.Location = new System.Drawing.Point(1034, 27);
            this.btnMaximize.Margin = new System.Windows.Forms.Padding(0);
            this.btnMaximize.MiddleImage = null;
            this.btnMaximize.MinimumFontSize = 7F;
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.NormalFont = null;
            this.btnMaximize.NormalForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.restore_down;
            this.btnMaximize.RightImage = null;
            this.btnMaximize.Size = new System.Drawing.Size(22, 22);
            this.btnMaximize.TabIndex = 28;
            this.btnMaximize.TabStop = false;
            this.btnMaximize.TextLeft = 0F;
            this.btnMaximize.TextTop = 0F;
            this.btnMaximize.ThreePartImage = false;
            this.btnMaximize.UseIconLeft = false;
            this.btnMaximize.UseIconTop = false;
            this.btnMaximize.UseTextLeft = false;
            this.btnMaximize.UseTextTop = false;
            // 
            // btn_minimized
            // 
            this.btn_minimized.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_minimized.BackColor = System.Drawing.Color.Transparent;
            this.btn_minimized.DecreaseFontSizeAccordingToContent = true;
            this.btn_minimized.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_minimized.DisabledFont = null;
            this.btn_minimized.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.DisabledIcon = null;
            this.btn_minimized.DownFont = null;
            this.btn_minimized.DownForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.DownIcon = TalreLinUI.Properties.Resources.minimize_down;
            this.btn_minimized.DownShiftToBottom = 0;
            this.btn_minimized.DownShiftToRight = 0;
            this.btn_minimized.HoverFont = null;
            this.btn_minimized.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.HoverIcon = TalreLinUI.Properties.Resources.minimize_hover;
            this.btn_minimized.IconLeft = 0F;
            this.btn_minimized.IconTop = 0F;
            this.btn_minimized.ImageContainsDisableImage = false;
            this.btn_minimized.LeftImage = null;
            this.btn_minimized.Location = new System.Drawing.Point(997, 27);
            this.btn_minimized.Margin = new System.Windows.Forms.Padding(0);
            this.btn_minimized.MiddleImage = null;
            this.btn_minimized.MinimumFontSize = 7F;
            this.btn_minimized.Name = "btn_minimized";
            this.btn_minimized.NormalFont = null;
            this.btn_minimized.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.NormalIcon = TalreLinUI.Properties.Resources.minimize;
            this.btn_minimized.RightImage = null;
            this.btn_minimized.Size = new System.Drawing.Size(22, 22);
            this.btn_minimized.TabIndex = 27;
            this.btn_minimized.TabStop = false;
            this.btn_minimized.TextLeft = 0F;
            this.btn_minimized.TextTop = 0F;
            this.btn_minimized.ThreePartImage = false;
            this.btn_minimized.UseIconLeft = false;
            this.btn_minimized.UseIconTop = false;
            this.btn_minimized.UseTextLeft = false;
            this.btn_minimized.UseTextTop = false;
            // 
            // lnkLblHelp
            // 
            this.lnkLblHelp.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkLblHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkLblHelp.BackColor = System.Drawing.Color.Transparent;
            this.lnkLblHelp.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lnkLblHelp.ForeColor = System.Drawing.Color.White;
            this.lnkLblHelp.Image = TalreLinUI.Properties.Resources.help;
            this.lnkLblHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkLblHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkLblHelp.LinkColor = System.Drawing.Color.White;
            this.lnkLblHelp.Location = new System.Drawing.Point(910, 27);
            this.lnkLblHelp.Margin = new System.Windows.Forms.Padding(0);
            this.lnkLblHelp.Name = "lnkLblHelp";
            this.lnkLblHelp.Size = new System.Drawing.Size(22, 22);
            this.lnkLblHelp.TabIndex = 13;
            this.lnkLblHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.lnkLblHelp, "Help");
            this.lnkLblHelp.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // linklblSettings
            // 
            this.linklblSettings.ActiveLinkColor = System.Drawing.Color.White;
            this.linklblSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linklblSettings.AutoSize = true;
            this.linklblSettings.BackColor = System.Drawing.Color.Transparent;
            this.linklblSettings.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.linklblSettings.ForeColor = System.Drawing.Color.White;
            this.linklblSettings.Image = TalreLinUI.Properties.Resources.setting;
            this.linklblSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linklblSettings.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblSettings.LinkColor = System.Drawing.Color.White;
            this.linklblSettings.Location = new System.Drawing.Point(955, 27);
            this.linklblSettings.Margin = new System.Windows.Forms.Padding(0);
            this.linklblSettings.MinimumSize = new System.Drawing.Size(22, 22);
            this.linklblSettings.Name = "linklblSettings";
            this.linklblSettings.Size = new System.Drawing.Size(22, 22);
            this.linklblSettings.TabIndex = 8;
            this.linklblSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.linklblSettings, "Settings");
            this.linklblSettings.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // tsmiMainBorder
            // 
            this.tsmiMainBorder.Image = TalreLinUI.Properties.Resources.help_icon;
            this.tsmiMainBorder.Name = "tsmiMainBorder";
            this.tsmiMainBorder.Size = new System.Drawing.Size(170, 22);
            this.tsmiMainBorder.Text = "Exit...";
            // 
            // ucMainBorder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.Controls.Add(this.pnl_header);
            this.Controls.Add(this.pnl_main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "ucMainBorder";
            this.Size = new System.Drawing.Size(1107, 335);
            this.Load += new System.EventHandler(this.ucMainBorder_Load);
            this.Resize += new System.EventHandler(this.ucMainBorder_Resize);
            this.pnl_header.ResumeLayout(false);
            this.pnl_header.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPhoneNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip pcmMainBorderCM;
        private System.Windows.Forms.ToolStripMenuItem tsmiMainBorder;
        private System.Windows.Forms.ToolStripSeparator tssMainBorder;
        public System.Windows.Forms.LinkLabel lnkLblHelp;
        public System.Windows.Forms.Panel pnl_header;
        public System.Windows.Forms.cMultiResButton btnMaximize;
        public System.Windows.Forms.cMultiResButton btn_minimized;
        public System.Windows.Forms.Panel pnl_main;
        public System.Windows.Forms.Label lblPhoneNumber;
        public System.Windows.Forms.Label lbl_liveHelp;
        public System.Windows.Forms.PictureBox picBoxPhoneNumber;
        public System.Windows.Forms.cMultiResButton btn_close;
        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.LinkLabel linklblSettings;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
