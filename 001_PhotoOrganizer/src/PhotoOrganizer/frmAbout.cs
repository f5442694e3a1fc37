/*
 * Builds and runs a borderless About dialog. It shows the product name with the application
 * version, localized info texts and three links, and each link click starts an external target
 * through Process.Start. The constructor builds the controls, gives four labels the shared regular
 * font from cGlobal, and then loads their texts from the resource manager. The dialog centers on
 * its parent when loaded. It closes through AppForms.oOptions.Progress_Close after setting
 * cGlobal.frmNagReturnCode to BACK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuareRel.Engine;

namespace PhotoOrganizer {
    public partial class frmAbout : Form {
    #region | Window Parameters |
        protected override CreateParams CreateParams {
            get {
                return base.CreateParams;
            }
        }
        #endregion

    #region | Constructor & Destructor |
        public frmAbout()
        {
            NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
            InitializeComponent();

            // The fonts can only be set after InitializeComponent, because the labels do not exist
            // before it runs.
            lblProductName.Font = cGlobal.AppFontNormalRegular;
            lblInfoPrefix.Font = cGlobal.AppFontNormalRegular;
            lnkInfo.Font = cGlobal.AppFontNormalRegular;
            lblInfoSuffix.Font = cGlobal.AppFontNormalRegular;

            // LoadTexts runs last, so the resource strings replace the texts that
            // InitializeComponent assigned.
            LoadTexts();
        }
        #endregion

    #region | Event Handling |
        #region | Control's Events |
        private void LoadTexts()
        {
            lblProductName.Text = cGlobal.GetProductName();
            // Appends a separator string and then the version, placed into a format string loaded
            // from resources. For example, a format "v{0}" and version "1.2" would end the label
            // with "v1.2".
            lblProductName.Text += IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2126650989 + 689705805) ^ -1436975148) + string.Format(QuareRel.Engine.cResourceManager.LoadString(
                                        IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1364213779 ^ -1364249385)
                                        ), cGlobal.GetApplicationVersion());

            lblInfoPrefix.Text =
                QuareRel.Engine.cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1620982225 >> 3 ^ -202591323));

            lnkInfo.Text =
                QuareRel.Engine.cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(659756330 + 1454716400) ^ 2114502810));

            lblInfoSuffix.Text =
                QuareRel.Engine.cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-157305410 ^ -157336050));

            lblDescription.Text =
                QuareRel.Engine.cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(409673246 ^ 409703872));
        }

        /// <summary>
        /// Releasing the mouse capture and sending message 161 (WM_NCLBUTTONDOWN) with 2
        /// (HTCAPTION) makes Windows treat the press as a title-bar drag, so a left press moves
        /// this borderless window.
        /// </summary>
        public void header1_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                cWin32APIs.ReleaseCapture();
                cWin32APIs.SendMessage(this.Handle, 161, 2, 0);
            }
        }
        /// <summary>
        /// StartPosition is Manual, so this call is what places the dialog over its parent.
        /// </summary>
        private void frmAbout_Load(object b, EventArgs e)
        {
            CenterToParent();
        }

        private void btn_close_Click(object b, EventArgs e)
        {
            // The return code is set before closing so that code reading frmNagReturnCode after
            // the close sees BACK.
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.BACK;
            AppForms.oOptions.Progress_Close(this);
        }
        private void lblProductName_Click(object b, EventArgs e)
        {
            // Starts the target through the shell and sets the return code to BACK, but leaves the
            // dialog open.
            System.Diagnostics.Process.Start(
                IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(885361217 ^ 885327429)
                );
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.BACK;
        }
        private void lnkInfo_Click(object b, EventArgs e)
        {
            System.Diagnostics.Process.Start(
                IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(509000362 ^ 508966642)
                );
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.BACK;
        }

        /// <summary>
        /// The form has no border, so this draws a one-pixel solid blue line around pnlMain's
        /// client area on each paint of that panel.
        /// </summary>
        private void frmAbout_Paint(object b, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, pnlMain.ClientRectangle, Color.FromArgb(56, 177, 235), ButtonBorderStyle.Solid);
        }

        private void cLinkLabel1_LinkClicked(object b, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(286541954 ^ 286573582));
        }

        private void cLinkLabel2_LinkClicked(object b, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1493117111 ^ 1493148778));
        }

        private void cLinkLabel3_LinkClicked(object b, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(964267992)) ^ -964231920));
        }
        #endregion

        #endregion

    #region | Designer |

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Panel pnlMain;
        private Label lblDescription;
        private Label lblInfoSuffix;
        private Label lblProductName;
        private Label lnkInfo;
        private Label lblInfoPrefix;
        private PictureBox picLogo;
        private Panel pnlHeader;
        public cMultiResButton btn_close;
        public Label lblTitle;
        private Panel pnlIcon;
        private FlowLayoutPanel flpInfo;
        private TableLayoutPanel tlpLinks;
        private cLinkLabel cLinkLabel3;
        private Label lblSeparator2;
        private cLinkLabel cLinkLabel1;
        private cLinkLabel cLinkLabel2;
        private Label lblSeparator1;

        /// <summary>
        /// In tlpLinks, the two outer columns share the spare width at 50% each, and the three
        /// middle columns size to their content. cLinkLabel1 is anchored right and cLinkLabel3 is
        /// anchored left, so the link group stays centered with the grey one-pixel separators
        /// between the links.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.pnlMain = new Panel();
            this.tlpLinks = new TableLayoutPanel();
            this.cLinkLabel3 = new cLinkLabel();
            this.lblSeparator2 = new Label();
            this.cLinkLabel1 = new cLinkLabel();
            this.cLinkLabel2 = new cLinkLabel();
            this.lblSeparator1 = new Label();
            this.flpInfo = new FlowLayoutPanel();
            this.lblInfoPrefix = new Label();
            this.lnkInfo = new Label();
            this.lblInfoSuffix = new Label();
            this.pnlHeader = new Panel();
            this.pnlIcon = new Panel();
            this.btn_close = new cMultiResButton();
            this.lblTitle = new Label();
            this.lblDescription = new Label();
            this.lblProductName = new Label();
            this.picLogo = new PictureBox();
            this.pnlMain.SuspendLayout();
            this.tlpLinks.SuspendLayout();
            this.flpInfo.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tlpLinks);
            this.pnlMain.Controls.Add(this.flpInfo);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.lblDescription);
            this.pnlMain.Controls.Add(this.lblProductName);
            this.pnlMain.Controls.Add(this.picLogo);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1986168034 << 5 ^ 867167866);
            this.pnlMain.Size = new System.Drawing.Size(500, 269);
            this.pnlMain.TabIndex = 11;
            this.pnlMain.Paint += new PaintEventHandler(frmAbout_Paint);
            // 
            // tlpLinks
            // 
            this.tlpLinks.Anchor = AnchorStyles.None;
            this.tlpLinks.ColumnCount = 5;
            this.tlpLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpLinks.ColumnStyles.Add(new ColumnStyle());
            this.tlpLinks.ColumnStyles.Add(new ColumnStyle());
            this.tlpLinks.ColumnStyles.Add(new ColumnStyle());
            this.tlpLinks.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpLinks.Controls.Add(this.cLinkLabel3, 4, 0);
            this.tlpLinks.Controls.Add(this.lblSeparator2, 3, 0);
            this.tlpLinks.Controls.Add(this.cLinkLabel1, 0, 0);
            this.tlpLinks.Controls.Add(this.cLinkLabel2, 2, 0);
            this.tlpLinks.Controls.Add(this.lblSeparator1, 1, 0);
            this.tlpLinks.Location = new Point(4, 137);
            this.tlpLinks.Margin = new Padding(0);
            this.tlpLinks.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(137134977 ^ 137104975);
            this.tlpLinks.RowCount = 1;
            this.tlpLinks.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpLinks.Size = new Size(441, 20);
            this.tlpLinks.TabIndex = 50;
            // 
            // cLinkLabel3
            // 
            this.cLinkLabel3.ActiveLinkColor = Color.Blue;
            this.cLinkLabel3.Anchor = AnchorStyles.Left;
            this.cLinkLabel3.AutoSize = true;
            this.cLinkLabel3.Cursor = Cursors.Hand;
            this.cLinkLabel3.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956003399 << 5 ^ 1832411638), 11F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLinkLabel3.LinkBehavior = LinkBehavior.NeverUnderline;
            this.cLinkLabel3.LinkColor = Color.Blue;
            this.cLinkLabel3.Location = new Point(249, 0);
            this.cLinkLabel3.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-792587360 ^ 1735250351 ^ -1213247493);
            this.cLinkLabel3.Size = new Size(109, 20);
            this.cLinkLabel3.TabIndex = 15;
            this.cLinkLabel3.TabStop = true;
            this.cLinkLabel3.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1592888900 ^ 1592852564);
            this.cLinkLabel3.UseCompatibleTextRendering = true;
            this.cLinkLabel3.VisitedLinkColor = Color.Blue;
            this.cLinkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(cLinkLabel3_LinkClicked);
            // 
            // lblSeparator2
            // 
            this.lblSeparator2.Anchor = AnchorStyles.None;
            this.lblSeparator2.AutoSize = true;
            this.lblSeparator2.BackColor = Color.FromArgb(141, 141, 141);
            this.lblSeparator2.Location = new Point(242, 3);
            this.lblSeparator2.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-2100254344 ^ 2100287687);
            this.lblSeparator2.Padding = new Padding(1, 0, 0, 0);
            this.lblSeparator2.Size = new Size(1, 13);
            this.lblSeparator2.TabIndex = 18;
            // 
            // cLinkLabel1
            // 
            this.cLinkLabel1.ActiveLinkColor = Color.Blue;
            this.cLinkLabel1.Anchor = AnchorStyles.Right;
            this.cLinkLabel1.AutoSize = true;
            this.cLinkLabel1.Cursor = Cursors.Hand;
            this.cLinkLabel1.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(885361217 ^ 885382295), 11F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLinkLabel1.LinkBehavior = LinkBehavior.NeverUnderline;
            this.cLinkLabel1.LinkColor = Color.Blue;
            this.cLinkLabel1.Location = new Point(121, 0);
            this.cLinkLabel1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(786435726 ^ 1605505112 ^ 1901236358);
            this.cLinkLabel1.Size = new Size(71, 20);
            this.cLinkLabel1.TabIndex = 17;
            this.cLinkLabel1.TabStop = true;
            this.cLinkLabel1.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-254765498 ^ -254797800);
            this.cLinkLabel1.UseCompatibleTextRendering = true;
            this.cLinkLabel1.VisitedLinkColor = Color.Blue;
            this.cLinkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(cLinkLabel1_LinkClicked);
            // 
            // cLinkLabel2
            // 
            this.cLinkLabel2.ActiveLinkColor = Color.Blue;
            this.cLinkLabel2.Anchor = AnchorStyles.None;
            this.cLinkLabel2.AutoSize = true;
            this.cLinkLabel2.Cursor = Cursors.Hand;
            this.cLinkLabel2.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-792587360 ^ 1735250351 ^ -1213229863), 11F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLinkLabel2.LinkBehavior = LinkBehavior.NeverUnderline;
            this.cLinkLabel2.LinkColor = Color.Blue;
            this.cLinkLabel2.Location = new Point(205, 0);
            this.cLinkLabel2.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1899440198 ^ -1899472444);
            this.cLinkLabel2.Size = new Size(31, 20);
            this.cLinkLabel2.TabIndex = 16;
            this.cLinkLabel2.TabStop = true;
            this.cLinkLabel2.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-94407181 ^ 2142614345 ^ -2048243670);
            this.cLinkLabel2.UseCompatibleTextRendering = true;
            this.cLinkLabel2.VisitedLinkColor = Color.Blue;
            this.cLinkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(cLinkLabel2_LinkClicked);
            // 
            // lblSeparator1
            // 
            this.lblSeparator1.Anchor = AnchorStyles.None;
            this.lblSeparator1.AutoSize = true;
            this.lblSeparator1.BackColor = Color.FromArgb(141, 141, 141);
            this.lblSeparator1.Location = new Point(198, 3);
            this.lblSeparator1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1985724176 << 2 ^ 647073116);
            this.lblSeparator1.Padding = new Padding(1, 0, 0, 0);
            this.lblSeparator1.Size = new Size(1, 13);
            this.lblSeparator1.TabIndex = 19;
            // 
            // flpInfo
            // 
            this.flpInfo.Controls.Add(this.lblInfoPrefix);
            this.flpInfo.Controls.Add(this.lnkInfo);
            this.flpInfo.Controls.Add(this.lblInfoSuffix);
            this.flpInfo.Location = new System.Drawing.Point(80, 163);
            this.flpInfo.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1985724176 << 2 ^ 647073132);
            this.flpInfo.Size = new System.Drawing.Size(365, 22);
            this.flpInfo.TabIndex = 49;
            // 
            // lblInfoPrefix
            // 
            this.lblInfoPrefix.Anchor = AnchorStyles.None;
            this.lblInfoPrefix.AutoSize = true;
            this.lblInfoPrefix.Location = new System.Drawing.Point(3, 0);
            this.lblInfoPrefix.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1985724176 << 2 ^ 647073040);
            this.lblInfoPrefix.Size = new System.Drawing.Size(90, 13);
            this.lblInfoPrefix.TabIndex = 13;
            this.lblInfoPrefix.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1557183515 >> 5 ^ 48630530);
            // 
            // lnkInfo
            // 
            this.lnkInfo.Anchor = AnchorStyles.None;
            this.lnkInfo.AutoSize = true;
            this.lnkInfo.Cursor = Cursors.Hand;
            this.lnkInfo.ForeColor = Color.Blue;
            this.lnkInfo.Location = new System.Drawing.Point(99, 0);
            this.lnkInfo.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1394198553 ^ 1394165535);
            this.lnkInfo.Size = new System.Drawing.Size(98, 13);
            this.lnkInfo.TabIndex = 14;
            this.lnkInfo.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-792587360 ^ 1735250351 ^ -1213248217);
            this.lnkInfo.Click += new EventHandler(lnkInfo_Click);
            // 
            // lblInfoSuffix
            // 
            this.lblInfoSuffix.Anchor = AnchorStyles.None;
            this.lblInfoSuffix.AutoSize = true;
            this.lblInfoSuffix.Location = new System.Drawing.Point(203, 0);
            this.lblInfoSuffix.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(885361217 ^ 885327119);
            this.lblInfoSuffix.Size = new System.Drawing.Size(95, 13);
            this.lblInfoSuffix.TabIndex = 15;
            this.lblInfoSuffix.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(808914140 ^ 808944568);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.White;
            this.pnlHeader.Controls.Add(this.pnlIcon);
            this.pnlHeader.Controls.Add(this.btn_close);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Location = new Point(1, 1);
            this.pnlHeader.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1899440198 ^ -1899472842);
            this.pnlHeader.Size = new Size(498, 42);
            this.pnlHeader.TabIndex = 48;
            // 
            // pnlIcon
            // 
            this.pnlIcon.BackgroundImage = ((Image)(resources.GetObject(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-673227954 - 1811582361) ^ 1810121233))));
            this.pnlIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlIcon.Location = new Point(11, 4);
            this.pnlIcon.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1068317589 ^ -1068348481);
            this.pnlIcon.Size = new Size(30, 35);
            this.pnlIcon.TabIndex = 37;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_close.BackColor = Color.Transparent;
            this.btn_close.DecreaseFontSizeAccordingToContent = true;
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_close.DisabledFont = null;
            this.btn_close.DisabledForeColor = Color.Empty;
            this.btn_close.DisabledIcon = null;
            this.btn_close.DownFont = null;
            this.btn_close.DownForeColor = Color.Empty;
            this.btn_close.DownIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = Color.Empty;
            this.btn_close.HoverIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new Point(466, 0);
            this.btn_close.Margin = new Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-1542269827)) ^ 1542300775);
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = Color.Empty;
            this.btn_close.NormalIcon = global::TalreLinUI.Properties.Resources.wiz_close_normal;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new Size(32, 32);
            this.btn_close.TabIndex = 34;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            this.btn_close.Click += new EventHandler(btn_close_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1219669656 ^ -1219688514), 18F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.FromArgb(79, 79, 79);
            this.lblTitle.Location = new Point(51, 9);
            this.lblTitle.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~55331428 ^ -55362975);
            this.lblTitle.Size = new Size(142, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1526535572 << 5 ^ -1604461170);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(40, 188);
            this.lblDescription.Margin = new Padding(0);
            this.lblDescription.MaximumSize = new Size(450, 0);
            this.lblDescription.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1489117012 ^ 1489145700);
            this.lblDescription.Size = new Size(428, 52);
            this.lblDescription.TabIndex = 16;
            this.lblDescription.Text = resources.GetString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1192910219 + 517613405) ^ 1710494882));
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblProductName
            // 
            this.lblProductName.Anchor = AnchorStyles.None;
            this.lblProductName.AutoSize = true;
            this.lblProductName.Cursor = Cursors.Hand;
            this.lblProductName.ForeColor = Color.Blue;
            this.lblProductName.Location = new Point(160, 113);
            this.lblProductName.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1307256995 ^ -1307293901);
            this.lblProductName.Size = new Size(88, 13);
            this.lblProductName.TabIndex = 12;
            this.lblProductName.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-694379995 << 4 ^ 1774793436);
            this.lblProductName.Click += new EventHandler(lblProductName_Click);
            // 
            // picLogo
            // 
            this.picLogo.Anchor = AnchorStyles.Bottom;
            this.picLogo.Image = ((Image)(resources.GetObject(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1126684515 ^ -1126647763))));
            this.picLogo.Location = new Point(167, 71);
            this.picLogo.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-412214631 ^ 412186034);
            this.picLogo.Size = new Size(164, 37);
            this.picLogo.TabIndex = 11;
            this.picLogo.TabStop = false;
            // 
            // frmAbout
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(243, 243, 243);
            this.ClientSize = new Size(500, 269);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-240388140 + -1621244560) ^ -1861669464);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-490498673 ^ -490535581);
            this.Load += new EventHandler(frmAbout_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.tlpLinks.ResumeLayout(false);
            this.tlpLinks.PerformLayout();
            this.flpInfo.ResumeLayout(false);
            this.flpInfo.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
