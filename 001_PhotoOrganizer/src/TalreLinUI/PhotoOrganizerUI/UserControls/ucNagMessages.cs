/*
 * A fixed 0x307 by 0x39 (775 by 57) strip on a footer background, showing an icon, a headline
 * label and a smaller subtext label. The labels are public, so callers can replace the designer
 * texts.
 */
namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    using TalreLinUI.Properties;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucNagMessages : UserControl
    {
        private IContainer components = null;
        public Label lblbackUpCancelCompleteImg;
        public Label lblNagSubText;
        public Label lblNagText;

        public ucNagMessages()
        {
            NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
            this.InitializeComponent();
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
        /// Both text labels are anchored left and auto-sized. The subtext also shows an ellipsis
        /// when its text does not fit.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblbackUpCancelCompleteImg = new Label();
            this.lblNagSubText = new Label();
            this.lblNagText = new Label();
            base.SuspendLayout();
            this.lblbackUpCancelCompleteImg.BackColor = Color.FromArgb(0x34, 0x34, 0x34);
            this.lblbackUpCancelCompleteImg.Image = Resources.backup_canceled;
            this.lblbackUpCancelCompleteImg.Location = new Point(15, 6);
            this.lblbackUpCancelCompleteImg.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1998360640 ^ 1997199784);
            this.lblbackUpCancelCompleteImg.Size = new Size(0x2d, 0x26);
            this.lblbackUpCancelCompleteImg.TabIndex = 0x12;
            this.lblNagSubText.Anchor = AnchorStyles.Left;
            this.lblNagSubText.AutoEllipsis = true;
            this.lblNagSubText.AutoSize = true;
            this.lblNagSubText.BackColor = Color.FromArgb(0x34, 0x34, 0x34);
            this.lblNagSubText.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(509000362 ^ 509013116), 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblNagSubText.ForeColor = Color.FromArgb(0x91, 0x91, 0x91);
            this.lblNagSubText.Location = new Point(0x4a, 0x20);
            this.lblNagSubText.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956690436 ^ -1958144098);
            this.lblNagSubText.Size = new Size(0x222, 13);
            this.lblNagSubText.TabIndex = 0x11;
            this.lblNagSubText.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1306704102 ^ -1307897890);
            this.lblNagSubText.TextAlign = ContentAlignment.MiddleLeft;
            this.lblNagText.Anchor = AnchorStyles.Left;
            this.lblNagText.AutoSize = true;
            this.lblNagText.BackColor = Color.FromArgb(0x34, 0x34, 0x34);
            this.lblNagText.Font = new Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR((-1526535572 << 5) ^ -1604510870), 15f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblNagText.ForeColor = Color.FromArgb(0xf5, 0xa6, 1);
            this.lblNagText.Location = new Point(0x48, 11);
            this.lblNagText.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR((-1620982225 >> 3) ^ -201692603);
            this.lblNagText.Size = new Size(0xbc, 20);
            this.lblNagText.TabIndex = 0x10;
            this.lblNagText.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1302047598 ^ -1301150198);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.footer_bg;
            base.Controls.Add(this.lblbackUpCancelCompleteImg);
            base.Controls.Add(this.lblNagSubText);
            base.Controls.Add(this.lblNagText);
            base.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1710523624 ^ 1709364792);
            base.Size = new Size(0x307, 0x39);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
