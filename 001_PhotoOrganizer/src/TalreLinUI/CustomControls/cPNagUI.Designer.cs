using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IlSXhOvnfwqQDbw2sRav;
namespace TalreLinUI.CustomControls
{
	public class cPNagUI : UserControl
	{
		public event EventHandler OnClose_Event;

		public event EventHandler OnMaximize_Event;

		public event EventHandler OnMinimize_Event;

		public string TopTitle
		{
			get
			{
				return this._topTitle;
			}
			set
			{
				this._topTitle = value;
				this.lblTitle.Text = value;
				this.lblTitle.Invalidate();
			}
		}

		public bool ShowMaximizeButton
		{
			get
			{
				return this._showMaximizeButton;
			}
			set
			{
				this._showMaximizeButton = value;
				this.cMaximizeBtn.Visible = value;
			}
		}

		private void cMaximizeBtn_Click(object sender, EventArgs e)
		{
			if (this.OnMaximize_Event != null)
			{
				this.OnMaximize_Event(sender, e);
			}
		}

		private void btnCloseFullScreen_Click(object sender, EventArgs e)
		{
			if (this.OnClose_Event != null)
			{
				this.OnClose_Event(sender, e);
			}
		}

		private void cMinimizeBtn_Click(object sender, EventArgs e)
		{
			if (this.OnMinimize_Event != null)
			{
				this.OnMinimize_Event(sender, e);
			}
		}

		private void InitializeComponent()
		{
			this.lblBottomBorder = new Label();
			this.lblTopLine = new Label();
			this.pnlTitleBar = new Panel();
			this.cMinimizeBtn = new cMultiResButton();
			this.btnCloseFullScreen = new cMultiResButton();
			this.cMaximizeBtn = new cMultiResButton();
			this.picAppIcon = new PictureBox();
			this.lblTitle = new Label();
			this.lblRightBorder = new Label();
			this.lblLeftBorder = new Label();
			this.lblLeftBorderHidden = new Label();
			this.lblTopBorder = new Label();
			this.pnlTitleBar.SuspendLayout();
			((ISupportInitialize)this.cMinimizeBtn).BeginInit();
			((ISupportInitialize)this.btnCloseFullScreen).BeginInit();
			((ISupportInitialize)this.cMaximizeBtn).BeginInit();
			((ISupportInitialize)this.picAppIcon).BeginInit();
			base.SuspendLayout();

			this.lblBottomBorder.BackColor = Color.FromArgb(56, 177, 234);
			this.lblBottomBorder.Dock = DockStyle.Bottom;
			this.lblBottomBorder.ForeColor = Color.Black;
			this.lblBottomBorder.Location = new Point(0, 220);
			this.lblBottomBorder.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-490498673 ^ -489293661);
			this.lblBottomBorder.Size = new Size(455, 1);
			this.lblBottomBorder.TabIndex = 75;

			this.lblTopLine.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.lblTopLine.BackColor = Color.FromArgb(37, 37, 37);
			this.lblTopLine.Location = new Point(0, -2);
			this.lblTopLine.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-419593478 ^ -419614972);
			this.lblTopLine.Size = new Size(456, 1);
			this.lblTopLine.TabIndex = 74;
			this.lblTopLine.Text = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(119056890 << 2 ^ 476195188);
			this.lblTopLine.Visible = false;

			this.pnlTitleBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.pnlTitleBar.BackColor = Color.White;
			this.pnlTitleBar.Controls.Add(this.cMinimizeBtn);
			this.pnlTitleBar.Controls.Add(this.btnCloseFullScreen);
			this.pnlTitleBar.Controls.Add(this.cMaximizeBtn);
			this.pnlTitleBar.Controls.Add(this.picAppIcon);
			this.pnlTitleBar.Controls.Add(this.lblTitle);
			this.pnlTitleBar.Location = new Point(2, 1);
			this.pnlTitleBar.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-964267992 ^ -963633898);
			this.pnlTitleBar.Size = new Size(453, 42);
			this.pnlTitleBar.TabIndex = 73;

			this.cMinimizeBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.cMinimizeBtn.Cursor = Cursors.Hand;
			this.cMinimizeBtn.DecreaseFontSizeAccordingToContent = true;
			this.cMinimizeBtn.DialogResult = DialogResult.None;
			this.cMinimizeBtn.DisabledFont = null;
			this.cMinimizeBtn.DisabledForeColor = Color.Empty;
			this.cMinimizeBtn.DisabledIcon = null;
			this.cMinimizeBtn.DownFont = null;
			this.cMinimizeBtn.DownForeColor = Color.Empty;
			this.cMinimizeBtn.DownIcon = TalreLinUI.Properties.Resources.minimize;
			this.cMinimizeBtn.HoverFont = null;
			this.cMinimizeBtn.HoverForeColor = Color.Empty;
			this.cMinimizeBtn.HoverIcon = TalreLinUI.Properties.Resources.minimize_hover;
			this.cMinimizeBtn.IconLeft = 0f;
			this.cMinimizeBtn.IconTop = 0f;
			this.cMinimizeBtn.ImageContainsDisableImage = false;
			this.cMinimizeBtn.LeftImage = null;
			this.cMinimizeBtn.Location = new Point(360, 0);
			this.cMinimizeBtn.MiddleImage = null;
			this.cMinimizeBtn.MinimumFontSize = 7f;
			this.cMinimizeBtn.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1107147130 << 1 ^ -2081611862);
			this.cMinimizeBtn.NormalFont = null;
			this.cMinimizeBtn.NormalForeColor = Color.Empty;
			this.cMinimizeBtn.NormalIcon = TalreLinUI.Properties.Resources.minimize_down;
			this.cMinimizeBtn.RightImage = null;
			this.cMinimizeBtn.Size = new Size(32, 32);
			this.cMinimizeBtn.TabIndex = 39;
			this.cMinimizeBtn.TabStop = false;
			this.cMinimizeBtn.TextLeft = 0f;
			this.cMinimizeBtn.TextTop = 0f;
			this.cMinimizeBtn.ThreePartImage = false;
			this.cMinimizeBtn.UseIconLeft = false;
			this.cMinimizeBtn.UseIconTop = false;
			this.cMinimizeBtn.UseTextLeft = false;
			this.cMinimizeBtn.UseTextTop = false;
			this.cMinimizeBtn.Visible = false;
			this.cMinimizeBtn.Click += new EventHandler(this.cMinimizeBtn_Click);

			this.btnCloseFullScreen.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnCloseFullScreen.BackColor = Color.Transparent;
			this.btnCloseFullScreen.DecreaseFontSizeAccordingToContent = true;
			this.btnCloseFullScreen.DialogResult = DialogResult.None;
			this.btnCloseFullScreen.DisabledFont = null;
			this.btnCloseFullScreen.DisabledForeColor = Color.Empty;
			this.btnCloseFullScreen.DisabledIcon = null;
			this.btnCloseFullScreen.DownFont = null;
			this.btnCloseFullScreen.DownForeColor = Color.Empty;
			this.btnCloseFullScreen.DownIcon = TalreLinUI.Properties.Resources.wiz_close_down;
			this.btnCloseFullScreen.ErrorImage = null;
			this.btnCloseFullScreen.HoverFont = null;
			this.btnCloseFullScreen.HoverForeColor = Color.Empty;
			this.btnCloseFullScreen.HoverIcon = TalreLinUI.Properties.Resources.wiz_close_down;
			this.btnCloseFullScreen.IconLeft = 0f;
			this.btnCloseFullScreen.IconTop = 0f;
			this.btnCloseFullScreen.ImageContainsDisableImage = false;
			this.btnCloseFullScreen.LeftImage = null;
			this.btnCloseFullScreen.Location = new Point(422, 0);
			this.btnCloseFullScreen.Margin = new System.Windows.Forms.Padding(0);
			this.btnCloseFullScreen.MiddleImage = null;
			this.btnCloseFullScreen.MinimumFontSize = 7f;
			this.btnCloseFullScreen.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1493117111 ^ 1491682764);
			this.btnCloseFullScreen.NormalFont = null;
			this.btnCloseFullScreen.NormalForeColor = Color.Empty;
			this.btnCloseFullScreen.NormalIcon = TalreLinUI.Properties.Resources.wiz_close_normal;
			this.btnCloseFullScreen.RightImage = null;
			this.btnCloseFullScreen.Size = new Size(32, 32);
			this.btnCloseFullScreen.TabIndex = 38;
			this.btnCloseFullScreen.TabStop = false;
			this.btnCloseFullScreen.TextLeft = 0f;
			this.btnCloseFullScreen.TextTop = 0f;
			this.btnCloseFullScreen.ThreePartImage = false;
			this.btnCloseFullScreen.UseIconLeft = false;
			this.btnCloseFullScreen.UseIconTop = false;
			this.btnCloseFullScreen.UseTextLeft = false;
			this.btnCloseFullScreen.UseTextTop = false;
			this.btnCloseFullScreen.Click += new EventHandler(this.btnCloseFullScreen_Click);

			this.cMaximizeBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.cMaximizeBtn.Cursor = Cursors.Hand;
			this.cMaximizeBtn.DecreaseFontSizeAccordingToContent = true;
			this.cMaximizeBtn.DialogResult = DialogResult.None;
			this.cMaximizeBtn.DisabledFont = null;
			this.cMaximizeBtn.DisabledForeColor = Color.Empty;
			this.cMaximizeBtn.DisabledIcon = null;
			this.cMaximizeBtn.DownFont = null;
			this.cMaximizeBtn.DownForeColor = Color.Empty;
			this.cMaximizeBtn.DownIcon = TalreLinUI.Properties.Resources.maximize_down_log;
			this.cMaximizeBtn.HoverFont = null;
			this.cMaximizeBtn.HoverForeColor = Color.Empty;
			this.cMaximizeBtn.HoverIcon = TalreLinUI.Properties.Resources.maximize_hover_log;
			this.cMaximizeBtn.IconLeft = 0f;
			this.cMaximizeBtn.IconTop = 0f;
			this.cMaximizeBtn.ImageContainsDisableImage = false;
			this.cMaximizeBtn.LeftImage = null;
			this.cMaximizeBtn.Location = new Point(391, 0);
			this.cMaximizeBtn.MiddleImage = null;
			this.cMaximizeBtn.MinimumFontSize = 7f;
			this.cMaximizeBtn.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-480782439 ^ -482231749);
			this.cMaximizeBtn.NormalFont = null;
			this.cMaximizeBtn.NormalForeColor = Color.Empty;
			this.cMaximizeBtn.NormalIcon = TalreLinUI.Properties.Resources.maximize_normal;
			this.cMaximizeBtn.RightImage = null;
			this.cMaximizeBtn.Size = new Size(32, 32);
			this.cMaximizeBtn.TabIndex = 18;
			this.cMaximizeBtn.TabStop = false;
			this.cMaximizeBtn.TextLeft = 0f;
			this.cMaximizeBtn.TextTop = 0f;
			this.cMaximizeBtn.ThreePartImage = false;
			this.cMaximizeBtn.UseIconLeft = false;
			this.cMaximizeBtn.UseIconTop = false;
			this.cMaximizeBtn.UseTextLeft = false;
			this.cMaximizeBtn.UseTextTop = false;
			this.cMaximizeBtn.Click += new EventHandler(this.cMaximizeBtn_Click);

			this.picAppIcon.BackColor = Color.Transparent;
			this.picAppIcon.Image = TalreLinUI.Properties.Resources.logs_app_icon;
			this.picAppIcon.Location = new Point(9, 6);
			this.picAppIcon.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1570055150 ^ -1569989478);
			this.picAppIcon.Size = new Size(23, 27);
			this.picAppIcon.TabIndex = 13;
			this.picAppIcon.TabStop = false;

			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font(AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1395014491 ^ 1395027341), 12f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblTitle.ForeColor = Color.FromArgb(79, 79, 79);
			this.lblTitle.Location = new Point(37, 9);
			this.lblTitle.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(119056890 << 2 ^ 477416022);
			this.lblTitle.Size = new Size(124, 21);
			this.lblTitle.TabIndex = 12;
			this.lblTitle.Text = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183218374);

			this.lblRightBorder.BackColor = Color.FromArgb(56, 177, 234);
			this.lblRightBorder.Dock = DockStyle.Right;
			this.lblRightBorder.Location = new Point(455, 0);
			this.lblRightBorder.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1601202701 ^ 1600522203);
			this.lblRightBorder.Size = new Size(1, 221);
			this.lblRightBorder.TabIndex = 72;

			this.lblLeftBorder.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			this.lblLeftBorder.BackColor = Color.FromArgb(56, 177, 234);
			this.lblLeftBorder.ForeColor = Color.Black;
			this.lblLeftBorder.Location = new Point(0, 0);
			this.lblLeftBorder.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-181701775 ^ -180543865);
			this.lblLeftBorder.Size = new Size(1, 223);
			this.lblLeftBorder.TabIndex = 70;

			this.lblLeftBorderHidden.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			this.lblLeftBorderHidden.BackColor = Color.FromArgb(56, 177, 234);
			this.lblLeftBorderHidden.ForeColor = Color.Black;
			this.lblLeftBorderHidden.Location = new Point(0, 0);
			this.lblLeftBorderHidden.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(187187854 ^ 187231402);
			this.lblLeftBorderHidden.Size = new Size(1, 220);
			this.lblLeftBorderHidden.TabIndex = 71;
			this.lblLeftBorderHidden.Visible = false;

			this.lblTopBorder.BackColor = Color.FromArgb(56, 177, 234);
			this.lblTopBorder.Dock = DockStyle.Top;
			this.lblTopBorder.ForeColor = Color.Black;
			this.lblTopBorder.Location = new Point(0, 0);
			this.lblTopBorder.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-960266824 ^ -959114324);
			this.lblTopBorder.Size = new Size(455, 1);
			this.lblTopBorder.TabIndex = 76;

			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.Controls.Add(this.lblTopBorder);
			this.Controls.Add(this.lblBottomBorder);
			this.Controls.Add(this.lblTopLine);
			this.Controls.Add(this.pnlTitleBar);
			this.Controls.Add(this.lblRightBorder);
			this.Controls.Add(this.lblLeftBorder);
			this.Controls.Add(this.lblLeftBorderHidden);
			this.Font = new System.Drawing.Font(AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1190485803 ^ -1190467611), 12f, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
			this.Name = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1891605427 ^ -1468979519 ^ 656878780);
			this.Size = new Size(456, 221);
			this.pnlTitleBar.ResumeLayout(false);
			this.pnlTitleBar.PerformLayout();
			((ISupportInitialize)this.cMinimizeBtn).EndInit();
			((ISupportInitialize)this.btnCloseFullScreen).EndInit();
			((ISupportInitialize)this.cMaximizeBtn).EndInit();
			((ISupportInitialize)this.picAppIcon).EndInit();
			base.ResumeLayout(false);
		}

		public cPNagUI()
		{
			NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
			this._topTitle = AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-701882733 ^ -2112304736 ^ 1411691571);
			this._showMaximizeButton = true;
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private Label lblBottomBorder;

		private Label lblTopLine;

		private Panel pnlTitleBar;

		private PictureBox picAppIcon;

		private Label lblTitle;

		private Label lblRightBorder;

		private Label lblLeftBorder;

		private Label lblLeftBorderHidden;

		private Label lblTopBorder;

		public System.Windows.Forms.cMultiResButton btnCloseFullScreen;

		public System.Windows.Forms.cMultiResButton cMaximizeBtn;

		public System.Windows.Forms.cMultiResButton cMinimizeBtn;

		private string _topTitle;

		private bool _showMaximizeButton;

		private IContainer components;
	}
}
