/*
 * A WinForms strip with two side-by-side panels: a tip message with bulb, plug and sleep icons,
 * and a connection-lost notice with a no-network image that starts hidden. Both panels sit in a
 * FlowLayoutPanel docked to fill the control, so each panel's place comes from the flow order and
 * not from its Location. The constructor builds the controls first and then replaces the labels'
 * texts and fonts with values loaded at run time. The panels and most labels are public, so other
 * code can switch which panel shows and rewrite the texts.
 */
namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    using TalreLinUI.Properties;
    using PhotoOrganizer;
    using QuareRel.Engine;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucBestResultsMessage : UserControl
    {
        private Label lblMessageDividerLeft;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private PictureBox pictureBox1;
        public Label label1;
        public Label lblbestResultTipText2;
        public Label lblBestResultsText;
        public Label lblBestResultTipText;
        public Label lblBulbImg;
        public Label lblConnectionErrMsg;
        public Label lblConnectionLost;
        private Label lblConnectionDividerRight;
        public Label lblPlugImg;
        private Label lblMessageDividerRight;
        public Panel pnl_connectionLost;
        public Panel pnl_message;
        private Label lblConnectionDividerLeft;

        public ucBestResultsMessage()
        {
            NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
            this.InitializeComponent();
            // Must follow InitializeComponent, because the labels it writes to are null until that
            // method creates them.
            this.ApplyLocalizedTexts();
        }

        private void ApplyLocalizedTexts()
        {
            this.lblConnectionErrMsg.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1672189127 ^ -1673381417));
            // The loaded string is inserted into a format string rather than used as it is, unlike
            // the other labels.
            this.lblBestResultsText.Text = string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1214220368 ^ -1214195590), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-969239875 ^ -970145379)));
            this.lblBestResultTipText.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR((-1635286515 >> 2) ^ -407391289));
            this.lblbestResultTipText2.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR((-1285428251 >> 4) ^ -81769010));
            this.lblConnectionLost.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-419593478 ^ -420753046));
            // These fonts override the fonts set per label in InitializeComponent.
            this.lblConnectionErrMsg.Font = cGlobal.gfntSegoeUI11Bold;
            this.lblBestResultsText.Font = cGlobal.gfntSegoeUI11Bold;
            this.lblBestResultTipText.Font = cGlobal.gfntSegoeUI11Bold;
            this.lblbestResultTipText2.Font = cGlobal.gfntSegoeUI11Bold;
            this.lblConnectionLost.Font = cGlobal.gfntSegoeUI11Bold;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the control and both panels while children are added, then
        /// resumed. The flow panel and the control are both 0x37e by 0x39 (894 by 57), and each
        /// child panel is 0x1b9 (441) wide, so both panels fit on one row.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.pnl_message = new Panel();
            this.lblMessageDividerLeft = new Label();
            this.label1 = new Label();
            this.lblPlugImg = new Label();
            this.lblBulbImg = new Label();
            this.lblMessageDividerRight = new Label();
            this.lblbestResultTipText2 = new Label();
            this.lblBestResultTipText = new Label();
            this.lblBestResultsText = new Label();
            this.pnl_connectionLost = new Panel();
            this.lblConnectionDividerLeft = new Label();
            this.lblConnectionDividerRight = new Label();
            this.pictureBox1 = new PictureBox();
            this.lblConnectionLost = new Label();
            this.lblConnectionErrMsg = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnl_message.SuspendLayout();
            this.pnl_connectionLost.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.flowLayoutPanel1.Controls.Add(this.pnl_message);
            this.flowLayoutPanel1.Controls.Add(this.pnl_connectionLost);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1652502502 ^ 1652531530);
            this.flowLayoutPanel1.Size = new Size(0x37e, 0x39);
            this.flowLayoutPanel1.TabIndex = 0;
            this.pnl_message.Controls.Add(this.lblMessageDividerLeft);
            this.pnl_message.Controls.Add(this.label1);
            this.pnl_message.Controls.Add(this.lblPlugImg);
            this.pnl_message.Controls.Add(this.lblBulbImg);
            this.pnl_message.Controls.Add(this.lblMessageDividerRight);
            this.pnl_message.Controls.Add(this.lblbestResultTipText2);
            this.pnl_message.Controls.Add(this.lblBestResultTipText);
            this.pnl_message.Controls.Add(this.lblBestResultsText);
            this.pnl_message.Location = new Point(3, 3);
            this.pnl_message.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1073675883);
            this.pnl_message.Size = new Size(0x1b9, 50);
            this.pnl_message.TabIndex = 1;
            this.lblMessageDividerLeft.Anchor = AnchorStyles.Left;
            this.lblMessageDividerLeft.AutoSize = true;
            this.lblMessageDividerLeft.BackColor = Color.FromArgb(0x53, 0x53, 0x53);
            this.lblMessageDividerLeft.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-73965576 ^ -36258890 ^ 104942670), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMessageDividerLeft.Image = Resources.divider_v;
            this.lblMessageDividerLeft.Location = new Point(5, 12);
            this.lblMessageDividerLeft.MinimumSize = new Size(1, 0);
            this.lblMessageDividerLeft.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1057013503 ^ 1058467115);
            this.lblMessageDividerLeft.Size = new Size(1, 0x18);
            this.lblMessageDividerLeft.TabIndex = 40;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1319322255 ^ 1319310425), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.label1.Image = Resources.sleep;
            this.label1.Location = new Point(240, 0x15);
            this.label1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1652502502 ^ 1652531578);
            this.label1.Size = new Size(0x13, 0x12);
            this.label1.TabIndex = 0x27;
            this.lblPlugImg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPlugImg.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1899440198 ^ -1899462292), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPlugImg.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblPlugImg.Image = Resources.plug;
            this.lblPlugImg.Location = new Point(0x19, 0x13);
            this.lblPlugImg.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(2114472730 ^ 2115901672);
            this.lblPlugImg.Size = new Size(0x22, 0x12);
            this.lblPlugImg.TabIndex = 0x26;
            this.lblBulbImg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBulbImg.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-776326499 ^ 139395502 ^ -638229019), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblBulbImg.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblBulbImg.Image = Resources.bulb;
            this.lblBulbImg.Location = new Point(7, 4);
            this.lblBulbImg.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-969239875 ^ -970144073);
            this.lblBulbImg.Size = new Size(0x12, 13);
            this.lblBulbImg.TabIndex = 0x25;
            this.lblMessageDividerRight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessageDividerRight.AutoSize = true;
            this.lblMessageDividerRight.BackColor = Color.FromArgb(0x53, 0x53, 0x53);
            this.lblMessageDividerRight.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1115001844 ^ 642517604 ^ 1681469840), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMessageDividerRight.Image = Resources.divider_v;
            this.lblMessageDividerRight.Location = new Point(0x1a6, 15);
            this.lblMessageDividerRight.MinimumSize = new Size(1, 0);
            this.lblMessageDividerRight.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1072189529);
            this.lblMessageDividerRight.Size = new Size(1, 0x18);
            this.lblMessageDividerRight.TabIndex = 0x24;
            this.lblbestResultTipText2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblbestResultTipText2.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1592888900 ^ 1592907922), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblbestResultTipText2.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblbestResultTipText2.Location = new Point(0x106, 0x11);
            this.lblbestResultTipText2.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(766448285 ^ 767116991);
            this.lblbestResultTipText2.Size = new Size(0x98, 0x1c);
            this.lblbestResultTipText2.TabIndex = 0x23;
            this.lblbestResultTipText2.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1489117012 ^ 1490307844);
            this.lblBestResultTipText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBestResultTipText.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(311737248 ^ 311750006), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblBestResultTipText.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblBestResultTipText.Location = new Point(0x3e, 0x11);
            this.lblBestResultTipText.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(807423030 ^ -1962634228 ^ -1154315128);
            this.lblBestResultTipText.Size = new Size(0xac, 0x1c);
            this.lblBestResultTipText.TabIndex = 0x22;
            this.lblBestResultTipText.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1672189127 ^ -1673379865);
            this.lblBestResultsText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBestResultsText.AutoSize = true;
            this.lblBestResultsText.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1311421479 ^ 1311433457), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblBestResultsText.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblBestResultsText.Location = new Point(0x1f, 4);
            this.lblBestResultsText.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-490498673 ^ -489307981);
            this.lblBestResultsText.Size = new Size(0x59, 13);
            this.lblBestResultsText.TabIndex = 0x21;
            this.lblBestResultsText.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(2114472730 ^ 2115903102);
            this.pnl_connectionLost.Controls.Add(this.lblConnectionDividerLeft);
            this.pnl_connectionLost.Controls.Add(this.lblConnectionDividerRight);
            this.pnl_connectionLost.Controls.Add(this.pictureBox1);
            this.pnl_connectionLost.Controls.Add(this.lblConnectionLost);
            this.pnl_connectionLost.Controls.Add(this.lblConnectionErrMsg);
            this.pnl_connectionLost.Location = new Point(450, 3);
            this.pnl_connectionLost.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1364484838 ^ 1363294060);
            this.pnl_connectionLost.Size = new Size(0x1b9, 0x33);
            this.pnl_connectionLost.TabIndex = 2;
            this.pnl_connectionLost.Visible = false;
            this.lblConnectionDividerLeft.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConnectionDividerLeft.AutoSize = true;
            this.lblConnectionDividerLeft.BackColor = Color.FromArgb(0x53, 0x53, 0x53);
            this.lblConnectionDividerLeft.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1219669656 ^ -1219626648), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblConnectionDividerLeft.Image = Resources.divider_v;
            this.lblConnectionDividerLeft.Location = new Point(5, 15);
            this.lblConnectionDividerLeft.MinimumSize = new Size(1, 0);
            this.lblConnectionDividerLeft.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1068317589 ^ -1068284987);
            this.lblConnectionDividerLeft.Size = new Size(1, 0x18);
            this.lblConnectionDividerLeft.TabIndex = 40;
            this.lblConnectionDividerRight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConnectionDividerRight.AutoSize = true;
            this.lblConnectionDividerRight.BackColor = Color.FromArgb(0x53, 0x53, 0x53);
            this.lblConnectionDividerRight.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1084049078 ^ 1084092086), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblConnectionDividerRight.Image = Resources.divider_v;
            this.lblConnectionDividerRight.Location = new Point(0x1b0, 15);
            this.lblConnectionDividerRight.MinimumSize = new Size(1, 0);
            this.lblConnectionDividerRight.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-608749622 ^ -698316131 ^ 232224955);
            this.lblConnectionDividerRight.Size = new Size(1, 0x18);
            this.lblConnectionDividerRight.TabIndex = 0x27;
            this.pictureBox1.Image = Resources.no_network;
            this.pictureBox1.Location = new Point(13, 11);
            this.pictureBox1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(311737248 ^ 311802664);
            this.pictureBox1.Size = new Size(0x1f, 0x1c);
            this.pictureBox1.TabIndex = 0x26;
            this.pictureBox1.TabStop = false;
            this.lblConnectionLost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConnectionLost.AutoSize = true;
            this.lblConnectionLost.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-877597572 ^ -877610326), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblConnectionLost.ForeColor = Color.FromArgb(0xff, 0xb5, 0);
            this.lblConnectionLost.Location = new Point(0x35, 10);
            this.lblConnectionLost.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1592888900 ^ 1592253430);
            this.lblConnectionLost.Size = new Size(0x5c, 13);
            this.lblConnectionLost.TabIndex = 0x25;
            this.lblConnectionLost.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1073674249);
            this.lblConnectionErrMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConnectionErrMsg.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(786435726 ^ 1605505112 ^ 1901217792), 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblConnectionErrMsg.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblConnectionErrMsg.Location = new Point(0x35, 0x18);
            this.lblConnectionErrMsg.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(730692965 ^ 731588767);
            this.lblConnectionErrMsg.Size = new Size(0x179, 0x13);
            this.lblConnectionErrMsg.TabIndex = 0x24;
            this.lblConnectionErrMsg.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-549559951 ^ -551012523);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.flowLayoutPanel1);
            base.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1493117110 ^ 1491697152);
            base.Size = new Size(0x37e, 0x39);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnl_message.ResumeLayout(false);
            this.pnl_message.PerformLayout();
            this.pnl_connectionLost.ResumeLayout(false);
            this.pnl_connectionLost.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
