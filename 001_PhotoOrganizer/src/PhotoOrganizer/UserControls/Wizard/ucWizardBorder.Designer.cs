namespace PhotoOrganizer.UserControls.Wizard
{
    partial class ucWizardBorder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucWizardBorder));
            this.pnl_maincontainer = new System.Windows.Forms.Panel();
            this.pnl_header = new System.Windows.Forms.Panel();
            this.pnl_headerArea = new System.Windows.Forms.Panel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.pnl_logo = new System.Windows.Forms.Panel();
            this.lbl_titleText = new System.Windows.Forms.Label();
            this.btnMaximize = new System.Windows.Forms.cMultiResButton();
            this.btn_minimized = new System.Windows.Forms.cMultiResButton();
            this.pnl_contentArea = new System.Windows.Forms.Panel();
            this.pnl_main = new System.Windows.Forms.Panel();
            this.ucWizFooter = new PhotoOrganizer.UserControls.Wizard.ucWizardFooter();
            this.pnl_maincontainer.SuspendLayout();
            this.pnl_header.SuspendLayout();
            this.pnl_headerArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).BeginInit();
            this.pnl_contentArea.SuspendLayout();
            this.pnl_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_maincontainer
            // 
            this.pnl_maincontainer.BackColor = System.Drawing.Color.Transparent;
            this.pnl_maincontainer.Controls.Add(this.pnl_header);
            this.pnl_maincontainer.Controls.Add(this.pnl_contentArea);
            this.pnl_maincontainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_maincontainer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnl_maincontainer.Location = new System.Drawing.Point(0, 0);
            this.pnl_maincontainer.Name = "pnl_maincontainer";
            this.pnl_maincontainer.Padding = new System.Windows.Forms.Padding(1);
            this.pnl_maincontainer.Size = new System.Drawing.Size(752, 580);
            this.pnl_maincontainer.TabIndex = 0;
            this.pnl_maincontainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_maincontainer_Paint);
            // 
            // pnl_header
            // 
            this.pnl_header.BackColor = System.Drawing.Color.Transparent;
            this.pnl_header.Controls.Add(this.pnl_headerArea);
            this.pnl_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_header.Location = new System.Drawing.Point(1, 1);
            this.pnl_header.Name = "pnl_header";
            this.pnl_header.Size = new System.Drawing.Size(750, 169);
            this.pnl_header.TabIndex = 28;
            // 
            // pnl_headerArea
            // 
            this.pnl_headerArea.Controls.Add(this.btn_close);
            this.pnl_headerArea.Controls.Add(this.pnl_logo);
            this.pnl_headerArea.Controls.Add(this.lbl_titleText);
            this.pnl_headerArea.Controls.Add(this.btnMaximize);
            this.pnl_headerArea.Controls.Add(this.btn_minimized);
            this.pnl_headerArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_headerArea.Location = new System.Drawing.Point(0, 0);
            this.pnl_headerArea.Name = "pnl_headerArea";
            this.pnl_headerArea.Size = new System.Drawing.Size(750, 61);
            this.pnl_headerArea.TabIndex = 35;
            this.pnl_headerArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_headerArea_MouseDown);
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
            this.btn_close.DownIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(718, 0);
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
            // 
            // pnl_logo
            // 
            this.pnl_logo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnl_logo.BackgroundImage")));
            this.pnl_logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnl_logo.Location = new System.Drawing.Point(14, 12);
            this.pnl_logo.Name = "pnl_logo";
            this.pnl_logo.Size = new System.Drawing.Size(30, 35);
            this.pnl_logo.TabIndex = 36;
            // 
            // lbl_titleText
            // 
            this.lbl_titleText.AutoSize = true;
            this.lbl_titleText.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_titleText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(79)))), ((int)(((byte)(79)))));
            this.lbl_titleText.Location = new System.Drawing.Point(55, 13);
            this.lbl_titleText.Name = "lbl_titleText";
            this.lbl_titleText.Size = new System.Drawing.Size(189, 32);
            this.lbl_titleText.TabIndex = 35;
            this.lbl_titleText.Text = "Ditto Cloud Backup";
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
            this.btnMaximize.Location = new System.Drawing.Point(632, 6);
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
            this.btnMaximize.Visible = false;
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
            this.btn_minimized.DownIcon = TalreLinUI.Properties.Resources.wiz_minimize_hover;
            this.btn_minimized.DownShiftToBottom = 0;
            this.btn_minimized.DownShiftToRight = 0;
            this.btn_minimized.HoverFont = null;
            this.btn_minimized.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.HoverIcon = TalreLinUI.Properties.Resources.wiz_minimize_hover;
            this.btn_minimized.IconLeft = 0F;
            this.btn_minimized.IconTop = 0F;
            this.btn_minimized.ImageContainsDisableImage = false;
            this.btn_minimized.LeftImage = null;
            this.btn_minimized.Location = new System.Drawing.Point(686, 0);
            this.btn_minimized.Margin = new System.Windows.Forms.Padding(0);
            this.btn_minimized.MiddleImage = null;
            this.btn_minimized.MinimumFontSize = 7F;
            this.btn_minimized.Name = "btn_minimized";
            this.btn_minimized.NormalFont = null;
            this.btn_minimized.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.NormalIcon = TalreLinUI.Properties.Resources.wiz_minimize;
            this.btn_minimized.RightImage = null;
            this.btn_minimized.Size = new System.Drawing.Size(32, 32);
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
            // pnl_contentArea
            // 
            this.pnl_contentArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_contentArea.Controls.Add(this.pnl_main);
            this.pnl_contentArea.Location = new System.Drawing.Point(1, 169);
            this.pnl_contentArea.Name = "pnl_contentArea";
            this.pnl_contentArea.Size = new System.Drawing.Size(750, 410);
            this.pnl_contentArea.TabIndex = 29;
            // 
            // pnl_main
            // 
            this.pnl_main.BackColor = System.Drawing.Color.White;
            this.pnl_main.Controls.Add(this.ucWizFooter);
            this.pnl_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_main.Location = new System.Drawing.Point(0, 0);
            this.pnl_main.Name = "pnl_main";
            this.pnl_main.Size = new System.Drawing.Size(750, 410);
            this.pnl_main.TabIndex = 26;
            // 
            // ucWizFooter
            // 
            this.ucWizFooter.BackColor = System.Drawing.Color.White;
            this.ucWizFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucWizFooter.Location = new System.Drawing.Point(0, 370);
            this.ucWizFooter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ucWizFooter.Name = "ucWizFooter";
            this.ucWizFooter.Size = new System.Drawing.Size(750, 40);
            this.ucWizFooter.TabIndex = 38;
            // 
            // ucWizardBorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnl_maincontainer);
            this.Name = "ucWizardBorder";
            this.Size = new System.Drawing.Size(752, 580);
            this.pnl_maincontainer.ResumeLayout(false);
            this.pnl_header.ResumeLayout(false);
            this.pnl_headerArea.ResumeLayout(false);
            this.pnl_headerArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).EndInit();
            this.pnl_contentArea.ResumeLayout(false);
            this.pnl_main.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnl_maincontainer;
        public System.Windows.Forms.Panel pnl_header;
        public System.Windows.Forms.cMultiResButton btn_close;
        private System.Windows.Forms.Panel pnl_logo;
        private System.Windows.Forms.Label lbl_titleText;
        public System.Windows.Forms.cMultiResButton btnMaximize;
        public System.Windows.Forms.cMultiResButton btn_minimized;
        private System.Windows.Forms.Panel pnl_contentArea;
        public System.Windows.Forms.Panel pnl_main;
        private System.Windows.Forms.Panel pnl_headerArea;
        public ucWizardFooter ucWizFooter;
    }
}
