/*
 * A borderless progress dialog that, once loaded, starts one long-running job on the shared
 * AppForms.oOptions object: loading images for organizing, scanning, comparing for duplicates,
 * deleting, or loading the last scan result. Worker code reports progress through the write-only
 * properties msg, percentage, counter, progressInfo and showScan, which copy values into the
 * labels, the bar and the picture box. Cancelling is cooperative: the Cancel button, the border's
 * close button and a user-initiated close only set cGlobal.abortNow, which the running job must
 * check. isOrganize and RemoveFromPhotoListOnly must be set before the form loads, because Load
 * reads them, while the job type comes from AppForms.oOptions.fProgress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizer.PhotoOrganizerUserControls;
using QuareRel.Engine;

namespace PhotoOrganizer
{
    public class frmProgress : Form
    {
        /// <summary>
        /// Chooses the Clean label text in LoadStringsForClean and is passed to startDeleting, so
        /// it must be set before Load runs.
        /// </summary>
        public bool RemoveFromPhotoListOnly;
        public ProgressType progressType;
        /// <summary>
        /// When true, Load takes the organize path and returns before progressType is examined.
        /// </summary>
        public bool isOrganize;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private ProgressBar ProgressBar1;
        private Label lblOperationProgress;
        private Label label4;
        private Panel pnlButtons;
        private Label lblProgressInfo;
        private cMultiResButton btnCancel;
        private ucMainBorder ucMainBorder1;
        private Panel pnlProgress;
        private PictureBox pnlWarning;

        public string msg
        {
            // Null and empty values both clear the label.
            set { lblOperationProgress.Text = String.IsNullOrEmpty(value) ? "" : value; }
        }

        public int percentage
        {
            // The designer leaves Minimum and Maximum at the ProgressBar defaults of 0 and 100, so
            // a value such as 150 or -1 throws ArgumentOutOfRangeException.
            set { ProgressBar1.Value = value; }
        }

        public string counter
        {
            set { label4.Text = String.IsNullOrEmpty(value) ? "" : value; }
        }

        public string progressInfo
        {
            set { lblProgressInfo.Text = String.IsNullOrEmpty(value) ? "" : value; }
        }

        /// <summary>
        /// pnlWarning has the same 467x15 bounds as ProgressBar1 inside pnlProgress and was added
        /// first, which puts it above the bar in z-order; when visible, it covers the bar.
        /// </summary>
        public bool showScan
        {
            set { pnlWarning.Visible = value; }
        }

        /// <summary>
        /// Assigned only by the second constructor, and null when no list is given.
        /// </summary>
        public IEnumerable<string> _ListDirs { get; set; }

        /// <summary>
        /// Both constructors do the same setup; the Scan type set here is replaced in Load.
        /// </summary>
        public frmProgress()
        {
            InitializeComponent();
            progressType = ProgressType.Scan;
            lblOperationProgress.Font = cGlobal.AppFontMoreBigBold;
            label4.Font = cGlobal.AppFontBigRegular;
            lblProgressInfo.Font = cGlobal.AppFontBigRegular;

            btnCancel.SetThreeStateButtonFonts(cGlobal.AppFontNormalRegular);
            LoadStringsForScan();
            tableLayoutPanel1.BackColor = cGlobal.ThemeGreyBackgroundColor;
        }

        public frmProgress(IEnumerable<string> DirectoryList)
        {
            InitializeComponent();
            progressType = ProgressType.Scan;
            _ListDirs = null;
            if (DirectoryList != null)
                _ListDirs = DirectoryList;
            lblOperationProgress.Font = cGlobal.AppFontMoreBigBold;
            label4.Font = cGlobal.AppFontBigRegular;
            lblProgressInfo.Font = cGlobal.AppFontBigRegular;

            btnCancel.SetThreeStateButtonFonts(cGlobal.AppFontNormalRegular);
            LoadStringsForScan();
            tableLayoutPanel1.BackColor = cGlobal.ThemeGreyBackgroundColor;
        }

        /// <summary>
        /// Load wires the custom border around the layout, clears old completion messages, then
        /// starts the job that matches the flags.
        /// </summary>
        private void frmProgress_Load(object b, EventArgs e)
        {
            CenterToParent();
            ucMainBorder1.SendToBack();
            // Passes this window's handle to the border control.
            ucMainBorder1.BaseHandle = Handle;
            cMultiResButton m = ucMainBorder1.GetBtn_Minimize;
            cMultiResButton x = ucMainBorder1.GetBtn_Maximize;
            x.Visible = false;
            ucMainBorder1.GetBtn_Settings.Visible = false;
            ucMainBorder1.GetBtn_Help.Visible = false;
            // The minimize button takes the hidden maximize button's position.
            m.Location = x.Location;
            ucMainBorder1.lblPhoneNumber.Visible = false;
            ucMainBorder1.lbl_liveHelp.Visible = false;
            ucMainBorder1.picBoxPhoneNumber.Visible = false;
            Controls.Add(ucMainBorder1);
            ucMainBorder1.Dock = DockStyle.Fill;
            // The table is hosted on the border's main panel and then filled into it.
            ucMainBorder1.addContolsOnMainPanel(tableLayoutPanel1, null);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            ucMainBorder1.btn_close.Click += ExitButton_Click;
            ucMainBorder1.btn_minimized.Click += Minimize_Click;
            // Both completion messages are cleared before any job starts, so text from an earlier
            // run is not carried into this one.
            AppForms.oOptions.oResult.objScanPhotos.scanCompleteMessage1 =
                AppForms.oOptions.oResult.objScanPhotos.scanCompleteMessage2 = "";
            // The type is read from the shared AppForms.oOptions.fProgress instance, not from this
            // form's own field, so whatever a caller set on this instance before showing it is
            // replaced here.
            progressType = AppForms.oOptions.fProgress.progressType;
            // Organize ignores progressType; the early return keeps the switch from starting a
            // second job.
            if (isOrganize)
            {
                LoadStringsForProgress(cResourceManager.LoadString("SI_DPLOADORGANIZEIMGS"),
                       cResourceManager.LoadString("SI_DPLOADORGANIZECANCEL"));
                AppForms.oOptions.oResult.objScanPhotos.LoadAllImagesForOrganize();
                return;
            }
            switch (progressType)
            {
                // Four types share one loader; for example, Favorite shows the scan strings and
                // runs the scan-path load.
                case ProgressType.Scan:
                case ProgressType.Favorite:
                case ProgressType.AllPhotos:
                case ProgressType.Moments:
                    LoadStringsForProgress(cResourceManager.LoadString("SI_DPLOADSCANIMGS"),
                        cResourceManager.LoadString("SI_DPLOADSCANCANCEL"));
                    AppForms.oOptions.oResult.objScanPhotos.LoadAllScanImagesFormGivenScanPath();
                    break;

                case ProgressType.ScanDuplicates:
                    LoadStringsForProgress(cResourceManager.LoadString("SI_DPLOADDUPLICATEIMGS"),
                         cResourceManager.LoadString("SI_DPLOADDUPLICATECANCEL"));
                    AppForms.oOptions.oResult.objScanPhotos.startCompare();
                    break;

                case ProgressType.Clean:
                    LoadStringsForClean();
                    AppForms.oOptions.oResult.startDeleting(RemoveFromPhotoListOnly);
                    break;

                // LastRecords sets no labels here, so the text from LoadStringsForScan in the
                // constructor stays.
                case ProgressType.LastRecords:
                    AppForms.oOptions.oResult.objScanPhotos.LoadLastScanResult();
                    break;
            }
        }
        public void header1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button triggers this; capture is released before the message is sent
            // to this window's own handle.
            if (e.Button == MouseButtons.Left)
            {
                cWin32APIs.ReleaseCapture();
                cWin32APIs.SendMessage(Handle, 161, 2, 0);
            }
        }

        private void btnCancel_Click(object b, EventArgs e)
        {
            // The form is not closed here; it only stays open until the job sees the flag.
            cGlobal.abortNow = true;
        }

        private void Minimize_Click(object b, EventArgs e)
        {
            AppForms.oOptions.MinimizeAppToTray(true);
        }
        private void ExitButton_Click(object b, EventArgs e)
        {
            cGlobal.abortNow = true;
        }

        private void frmProgress_Activated(object b, EventArgs e)
        {
            // A width under 5 on the main options form is taken as a sign that it is hidden. It is
            // then shown in the taskbar again, either maximized or at 950x650.
            if (AppForms.oOptions.Size.Width < 5)
            {
                AppForms.oOptions.ShowInTaskbar = true;
                AppForms.oOptions.Show();
                if (AppForms.oOptions.bIsMaximized)
                {
                    AppForms.oOptions.mainBorder.MaxmizeWindow();
                }
                else
                {
                    AppForms.oOptions.Size = new Size(950, 650);
                    AppForms.oOptions.StartPosition = FormStartPosition.CenterScreen;
                }
            }
        }

        private void frmProgress_FormClosing(object b, FormClosingEventArgs e)
        {
            // Only UserClosing raises the abort flag, and the close itself is not cancelled; other
            // reasons such as WindowsShutDown leave the flag alone.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                cGlobal.abortNow = true;
                return;
            }
        }

        private void frmProgress_FormClosed(object b, FormClosedEventArgs e)
        {
        }

        public void LoadValuesForInitialLoad()
        {
            lblOperationProgress.Text = cResourceManager.LoadString("SI_DPLOADINITIAL");
            ProgressBar1.Value = 0;
            // Unlike the other loaders, this one hides Cancel, so the dialog offers no way to
            // abort during the initial load.
            btnCancel.Visible = false;
            lblProgressInfo.Text = cResourceManager.LoadString("SI_DPNASCAN");
            label4.Text = string.Empty;
        }

        public void LoadStringsForProgress(string lblText, string btnCancelText)
        {
            lblOperationProgress.Text = lblText;
            ProgressBar1.Value = 0;
            btnCancel.Text = btnCancelText;
            btnCancel.Visible = true;
            lblProgressInfo.Text = string.Empty;
            label4.Text = string.Empty;
            // Resetting for a new job also shows pnlWarning over the bar.
            showScan = true;
        }

        /// <summary>
        /// Called from both constructors; it leaves showScan unchanged.
        /// </summary>
        public void LoadStringsForScan()
        {
            lblOperationProgress.Text = cResourceManager.LoadString("SI_DPSCANNING");
            ProgressBar1.Value = 0;
            btnCancel.Visible = true;
            btnCancel.Text = cResourceManager.LoadString("SI_DPCANCEL");
            lblProgressInfo.Text = string.Empty;
            label4.Text = string.Empty;
        }

        public void LoadStringsForClean()
        {
            // The flag selects between remove-from-list wording and delete wording; both share the
            // same cancel text.
            string strLblText = RemoveFromPhotoListOnly
                                    ? cResourceManager.LoadString("SI_DPREMOVEIMGS")
                                    : cResourceManager.LoadString("SI_DPDELETEIMGS");
            LoadStringsForProgress(strLblText, cResourceManager.LoadString("SI_DPDELETEDCANCEL"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Components are disposed only on an explicit Dispose, never from finalization.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table is fixed at 513x190 because its minimum and maximum sizes are equal. Its rows
        /// are a flexible title row, a 24-pixel bar row, a 62-pixel info row and a 40-pixel button
        /// row.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmProgress));
            tableLayoutPanel1 = new TableLayoutPanel();
            lblOperationProgress = new Label();
            label4 = new Label();
            pnlButtons = new Panel();
            btnCancel = new cMultiResButton();
            lblProgressInfo = new Label();
            pnlProgress = new Panel();
            pnlWarning = new PictureBox();
            ProgressBar1 = new ProgressBar();
            ucMainBorder1 = new ucMainBorder();
            tableLayoutPanel1.SuspendLayout();
            pnlButtons.SuspendLayout();
            ((ISupportInitialize)btnCancel).BeginInit();
            pnlProgress.SuspendLayout();
            ((ISupportInitialize)pnlWarning).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 57.38095F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.61905F));
            tableLayoutPanel1.Controls.Add(lblOperationProgress, 0, 0);
            tableLayoutPanel1.Controls.Add(label4, 1, 0);
            tableLayoutPanel1.Controls.Add(pnlButtons, 1, 3);
            tableLayoutPanel1.Controls.Add(lblProgressInfo, 0, 2);
            tableLayoutPanel1.Controls.Add(pnlProgress, 0, 1);
            tableLayoutPanel1.Location = new Point(0, 38);
            tableLayoutPanel1.Margin = new Padding(3, 2, 3, 0);
            tableLayoutPanel1.MaximumSize = new Size(513, 190);
            tableLayoutPanel1.MinimumSize = new Size(513, 190);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(15, 15, 25, 15);
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 62F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.Size = new Size(513, 190);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblOperationProgress
            // 
            lblOperationProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblOperationProgress.AutoSize = true;
            lblOperationProgress.BackColor = Color.Transparent;
            lblOperationProgress.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblOperationProgress.ForeColor = Color.Black;
            lblOperationProgress.Location = new Point(18, 30);
            lblOperationProgress.Margin = new Padding(3, 0, 3, 4);
            lblOperationProgress.Name = "lblOperationProgress";
            lblOperationProgress.Size = new Size(148, 15);
            lblOperationProgress.TabIndex = 2;
            lblOperationProgress.Text = "Operation progress";
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            label4.ForeColor = Color.Black;
            label4.Location = new Point(460, 30);
            label4.Margin = new Padding(3, 0, 3, 4);
            label4.Name = "label4";
            label4.Size = new Size(25, 15);
            label4.TabIndex = 3;
            label4.Text = "0";
            // 
            // pnlButtons
            // 
            pnlButtons.Anchor = AnchorStyles.Right;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Location = new Point(314, 137);
            pnlButtons.Margin = new Padding(3, 2, 3, 2);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(171, 36);
            pnlButtons.TabIndex = 4;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Right;
            btnCancel.DecreaseFontSizeAccordingToContent = true;
            btnCancel.DialogResult = DialogResult.None;
            btnCancel.DisabledFont = null;
            btnCancel.DisabledForeColor = Color.Empty;
            btnCancel.DisabledIcon = null;
            btnCancel.DownFont = null;
            btnCancel.DownForeColor = Color.Empty;
            btnCancel.DownIcon = null;
            btnCancel.DownShiftToBottom = 0;
            btnCancel.DownShiftToRight = 0;
            btnCancel.HoverFont = null;
            btnCancel.HoverForeColor = Color.Empty;
            btnCancel.HoverIcon = null;
            btnCancel.IconLeft = 0F;
            btnCancel.IconTop = 0F;
            btnCancel.ImageContainsDisableImage = false;
            btnCancel.LeftImage = TalreLinUI.Properties.Resources.grey_btn_PNag_left;
            btnCancel.Location = new Point(62, 4);
            btnCancel.Margin = new Padding(0);
            btnCancel.MiddleImage = TalreLinUI.Properties.Resources.grey_btn_PNag_mid;
            btnCancel.MinimumFontSize = 7F;
            btnCancel.Name = "btnCancel";
            btnCancel.NormalFont = null;
            btnCancel.NormalForeColor = Color.Empty;
            btnCancel.NormalIcon = null;
            btnCancel.RightImage = TalreLinUI.Properties.Resources.grey_btn_PNag_right;
            btnCancel.Size = new Size(109, 30);
            btnCancel.TabIndex = 6;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            btnCancel.TextLeft = 0F;
            btnCancel.TextTop = 0F;
            btnCancel.ThreePartImage = true;
            btnCancel.UseIconLeft = false;
            btnCancel.UseIconTop = false;
            btnCancel.UseTextLeft = false;
            btnCancel.UseTextTop = false;
            btnCancel.Click += btnCancel_Click;
            // 
            // lblProgressInfo
            // 
            lblProgressInfo.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(lblProgressInfo, 2);
            lblProgressInfo.Font = new Font("Segoe UI", 13F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            lblProgressInfo.Location = new Point(18, 76);
            lblProgressInfo.Margin = new Padding(3);
            lblProgressInfo.MaximumSize = new Size(467, 45);
            lblProgressInfo.Name = "lblProgressInfo";
            lblProgressInfo.Size = new Size(43, 17);
            lblProgressInfo.TabIndex = 5;
            lblProgressInfo.Text = "Info";
            lblProgressInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlProgress
            // 
            tableLayoutPanel1.SetColumnSpan(pnlProgress, 2);
            pnlProgress.Controls.Add(pnlWarning);
            pnlProgress.Controls.Add(ProgressBar1);
            pnlProgress.Location = new Point(18, 52);
            pnlProgress.Name = "pnlProgress";
            pnlProgress.Size = new Size(467, 18);
            pnlProgress.TabIndex = 6;
            // 
            // pnlWarning
            // 
            pnlWarning.Image = (Image)resources.GetObject("pnlWarning.Image");
            pnlWarning.Location = new Point(0, 0);
            pnlWarning.Name = "pnlWarning";
            pnlWarning.Size = new Size(467, 15);
            pnlWarning.TabIndex = 1;
            pnlWarning.TabStop = false;
            // 
            // ProgressBar1
            // 
            ProgressBar1.Anchor = AnchorStyles.None;
            ProgressBar1.Location = new Point(0, 0);
            ProgressBar1.Margin = new Padding(3, 2, 3, 2);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new Size(467, 15);
            ProgressBar1.TabIndex = 0;
            // 
            // ucMainBorder1
            // 
            ucMainBorder1.BackColor = Color.Transparent;
            ucMainBorder1.Dock = DockStyle.Fill;
            ucMainBorder1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ucMainBorder1.Location = new Point(0, 0);
            ucMainBorder1.Name = "ucMainBorder1";
            ucMainBorder1.Size = new Size(513, 229);
            ucMainBorder1.TabIndex = 1;
            // 
            // frmProgress
            // 
            BackColor = Color.FromArgb(73, 73, 73);
            ClientSize = new Size(513, 229);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(ucMainBorder1);
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            MaximizeBox = false;
            Name = "frmProgress";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Progress";
            Activated += frmProgress_Activated;
            FormClosing += frmProgress_FormClosing;
            FormClosed += frmProgress_FormClosed;
            Load += frmProgress_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)btnCancel).EndInit();
            pnlProgress.ResumeLayout(false);
            ((ISupportInitialize)pnlWarning).EndInit();
            ResumeLayout(false);
        }
    }
}
