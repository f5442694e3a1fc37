/*
 * Drives a status strip under the photo result list that shows the number of items, the number
 * selected and, for one selected photo, its size, pixel dimensions and path. It also holds three
 * buttons that regroup the list by day, month or year. The public refresh methods hop onto the UI
 * thread of the shared AppForms.oOptions.oResultBar. They then run private workers that read the
 * current view, items and selection from AppForms.oOptions.oResult.imageListView1.
 * ShowDimensionAndPath is the one place that shows or hides the detail group and the divider after
 * the item count. The view buttons record an anchor file name and clear bMomentsLoaded before
 * asking the result control for the new grouping. Other code enables and disables the bar around
 * duplicate scans.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using QuareRel.Engine;
using TalreLinUI.Properties;
using Manina.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    public class ucResultBar : UserControl
    {
        /// <summary>
        /// Starts with both counts blank, the view buttons hidden and the detail group and count
        /// divider hidden, so nothing shows until the result list reports.
        /// </summary>
        public ucResultBar()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the labels it sets do not exist before that
            // call.
            ApplyResourceFonts();
            lbl_ImageCount.Text = string.Empty;
            lbl_SelectedCount.Text = string.Empty;
            lbl_ImageCount.Visible = false;
            // The view buttons stay hidden until HandleResultBarPanelVisibility finds a day, month
            // or year view.
            pnl_views.Visible = false;

            // dimension and image path
            ShowDimensionAndPath(false, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// apply default fonts for all controls
        /// </summary>
        private void ApplyResourceFonts()
        {
            // Replaces the designer font of each label with the shared application font from
            // cGlobal.
            lbl_ImageCount.Font = cGlobal.AppFontNormalRegular;
            lbl_SelectedCount.Font = cGlobal.AppFontNormalRegular;
            lblDimesion.Font = cGlobal.AppFontNormalRegular;
            lbl_SelectedCount.Font = cGlobal.AppFontNormalRegular;
        }

        /// <summary>
        /// show ResultBar
        /// </summary>
        public void ShowResultBarPanel()
        {
            // Marshals through the shared AppForms.oOptions.oResultBar instance rather than this one, so it
            // can be called from worker threads. The layout work always runs on the UI thread of
            // that global bar.
            AppForms.oOptions.oResultBar.UIThread(() => HandleResultBarPanelVisibility());
        }

        /// <summary>
        /// show image info in resultbar
        /// </summary>
        public void showImageInfo()
        {
            // Uses the same marshalling as ShowResultBarPanel, so the selection label and detail
            // group are refreshed on the shared bar's UI thread.
            AppForms.oOptions.oResultBar.UIThread(() => ShowSelectedImageInfo());
        }

        /// <summary>
        /// Update results count on the result bar
        /// </summary>
        public void UpdateItemCountOnResultBar()
        {
            // The count is written by UpdateImageCountInfo on the shared bar's UI thread, so this
            // method can be called from any thread.
            AppForms.oOptions.oResultBar.UIThread(() => UpdateImageCountInfo());
        }

        /// <summary>
        /// While a duplicate scan loads its results the bar waits; when loading stops (aborted)
        /// or ends (idle) it works again and shows the counts.
        /// </summary>
        public void RaiseScanDuplicateEvent()
        {
            // A disabled bar is greyed out and ignores clicks on the view buttons until one of the
            // two methods below enables it again.
            this.Enabled = false;
        }

        /// <summary>
        /// Re-enables the bar and refreshes only the item count, leaving the view buttons and bar
        /// visibility as they were.
        /// </summary>
        public void RaiseStaticContolEvent()
        {
            this.Enabled = true;
            UpdateItemCountOnResultBar();
        }

        /// <summary>
        /// Unlike RaiseStaticContolEvent, this also recomputes which view buttons and whether the
        /// bar itself are shown.
        /// </summary>
        public void IdleControlEvent()
        {
            this.Enabled = true;
            ShowResultBarPanel();
            UpdateItemCountOnResultBar();
        }

        public void showCurrentDuplicateCount(bool calcDuplicateCount)
        {
            string totalDuplicateCount = string.Empty;
            string totalDuplicateSize = string.Empty;
        }

        /// <summary>
        /// Switch the result list to the date view
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        private void btnDateView_Click(object b, EventArgs e)
        {
            // The click does nothing if the list is already in day view or while bMomentsLoaded is
            // false, that is, while an earlier switch has not finished.
            if (AppForms.oOptions.oResult.imageListView1.CurrentView != PhotoOrganizerView.DateView
                && AppForms.oOptions.oResult.bMomentsLoaded)
            {
                // The anchor file name is taken from the first visible item, or else from the
                // first selected item; if neither exists, g_FileNameForMoment keeps its previous
                // value.
                if (AppForms.oOptions.oResult.imageListView1.VisibleItems != null
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems.Count > 0
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem != null)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem.FileName;

                }
                else if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
                }
                // The flag is cleared before the switch is requested, so clicks on any of the
                // three buttons are ignored until other code sets it true again.
                AppForms.oOptions.oResult.bMomentsLoaded = false;
                AppForms.oOptions.oResult.SelectMomentTypeView(PhotoOrganizerView.DateView, "");

            }
        }

        /// <summary>
        /// Switch the result list to the month view
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        private void btnMonthView_Click(object b, EventArgs e)
        {
            // Same steps as the day handler; only the target view differs.
            if (AppForms.oOptions.oResult.imageListView1.CurrentView != PhotoOrganizerView.MonthView
                 && AppForms.oOptions.oResult.bMomentsLoaded)
            {
                if (AppForms.oOptions.oResult.imageListView1.VisibleItems != null
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems.Count > 0
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem != null)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem.FileName;
                }
                else if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
                }
                AppForms.oOptions.oResult.bMomentsLoaded = false;
                AppForms.oOptions.oResult.SelectMomentTypeView(PhotoOrganizerView.MonthView, "");

            }
        }

        /// <summary>
        /// Switch the result list to the year view
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        private void btnYearView_Click(object b, EventArgs e)
        {
            // Same steps as the day handler, with the year grouping as the target.
            if (AppForms.oOptions.oResult.imageListView1.CurrentView != PhotoOrganizerView.YearView
                 && AppForms.oOptions.oResult.bMomentsLoaded)
            {
                if (AppForms.oOptions.oResult.imageListView1.VisibleItems != null
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems.Count > 0
                    && AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem != null)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem.FileName;
                }
                else if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                {
                    AppForms.oOptions.g_FileNameForMoment = AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
                }
                AppForms.oOptions.oResult.bMomentsLoaded = false;
                AppForms.oOptions.oResult.SelectMomentTypeView(PhotoOrganizerView.YearView, "");

            }
        }

        /// <summary>
        /// show path and dimension
        /// </summary>
        /// <param name="isVisible"></param>
        /// <param name="dimension"></param>
        /// <param name="path"></param>
        public void ShowDimensionAndPath(bool isVisible, string dimension, string path, bool isVisibleCount)
        {
            // isVisible controls the folder icon, the two dividers around the dimension label, and
            // the dimension label itself; the path label stays visible and shows whatever text is
            // passed in.
            picBoxFolder.Visible = isVisible;
            lblContainerImg.Visible = isVisible;
            label6.Visible = isVisible;
            lblDimesion.Visible = isVisible;
            // isVisibleCount controls the divider after the item count; hiding it also blanks the
            // count text, which is how an empty list clears the count.
            if (!isVisibleCount)
            {
                lblContainer.Visible = false;
                lbl_ImageCount.Text = string.Empty;
            }
            else
            {
                lblContainer.Visible = true;
            }
            // Both texts are always overwritten, so callers that hide the group pass empty strings
            // and thereby blank the path label.
            lblDimesion.Text = dimension;
            lbl_selectedImagePath.Text = path;
        }

        /// <summary>
        /// To check and set label width while form maximize
        /// </summary>
        /// <param name="bIsMaximized"></param>
        public void ResetPathLabelSize(bool bIsMaximized)
        {
            // set label width
            if (bIsMaximized)
            {
                // The extra room beyond the default window width goes to the path label; for
                // example, a 1920 px working area and a 1280 px default width give the label 640
                // px.
                lbl_selectedImagePath.Width = Screen.PrimaryScreen.WorkingArea.Width - cGlobal.DefaultWindowSize.Width;
            }
            else
            {
        		// 302 px is the designer width of the path label.
        		lbl_selectedImagePath.Width = 302;
            }
        }

        /// <summary>
        /// To check and set label width while minimize and maximize
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        private void ucResultBar_Load(object b, EventArgs e)
        {
            // The label is sized once on load from the shared maximized flag; later resizes rely
            // on callers of ResetPathLabelSize.
            ResetPathLabelSize(AppForms.oOptions.bIsMaximized);
        }

        #region Proptected and Private methods ...

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void
        Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it also removes the tooltips from the view
            // buttons.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// control initialization ...
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnl_main = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lbl_selectedImagePath = new System.Windows.Forms.Label();
            this.picBoxFolder = new System.Windows.Forms.PictureBox();
            this.lbl_ImageCount = new System.Windows.Forms.Label();
            this.lblContainer = new System.Windows.Forms.Label();
            this.lbl_SelectedCount = new System.Windows.Forms.Label();
            this.lblContainerImg = new System.Windows.Forms.Label();
            this.lblDimesion = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnl_views = new System.Windows.Forms.Panel();
            this.btnViewsLast = new System.Windows.Forms.Label();
            this.btnYearView = new System.Windows.Forms.cMultiResButton();
            this.btnMonthView = new System.Windows.Forms.cMultiResButton();
            this.btnDateView = new System.Windows.Forms.cMultiResButton();
            this.btnViewsFirst = new System.Windows.Forms.Label();
            this.pb_divider = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnl_main.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxFolder)).BeginInit();
            this.pnl_views.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnYearView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMonthView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_divider)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_main
            // 
            this.pnl_main.BackColor = System.Drawing.Color.White;
            this.pnl_main.BackgroundImage = TalreLinUI.Properties.Resources.result_bar;
            this.pnl_main.Controls.Add(this.label3);
            this.pnl_main.Controls.Add(this.pnlLeft);
            this.pnl_main.Controls.Add(this.pnl_views);
            this.pnl_main.Controls.Add(this.pb_divider);
            this.pnl_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_main.Location = new System.Drawing.Point(0, 0);
            this.pnl_main.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_main.Name = "pnl_main";
            this.pnl_main.Size = new System.Drawing.Size(1090, 36);
            this.pnl_main.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Image = TalreLinUI.Properties.Resources.divider_resultbar_left1;
            this.label3.Location = new System.Drawing.Point(0, 1);
            this.label3.MinimumSize = new System.Drawing.Size(1, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 35);
            this.label3.TabIndex = 46;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeft.Controls.Add(this.lbl_selectedImagePath);
            this.pnlLeft.Controls.Add(this.picBoxFolder);
            this.pnlLeft.Controls.Add(this.lbl_ImageCount);
            this.pnlLeft.Controls.Add(this.lblContainer);
            this.pnlLeft.Controls.Add(this.lbl_SelectedCount);
            this.pnlLeft.Controls.Add(this.lblContainerImg);
            this.pnlLeft.Controls.Add(this.lblDimesion);
            this.pnlLeft.Controls.Add(this.label6);
            this.pnlLeft.Location = new System.Drawing.Point(1, 2);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pnlLeft.Size = new System.Drawing.Size(933, 35);
            this.pnlLeft.TabIndex = 13;
            // 
            // lbl_selectedImagePath
            // 
            this.lbl_selectedImagePath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_selectedImagePath.AutoEllipsis = true;
            this.lbl_selectedImagePath.BackColor = System.Drawing.Color.Transparent;
            this.lbl_selectedImagePath.ForeColor = System.Drawing.Color.White;
            this.lbl_selectedImagePath.Location = new System.Drawing.Point(494, 6);
            this.lbl_selectedImagePath.Name = "lbl_selectedImagePath";
            this.lbl_selectedImagePath.Padding = new System.Windows.Forms.Padding(5);
            this.lbl_selectedImagePath.Size = new System.Drawing.Size(302, 23);
            this.lbl_selectedImagePath.TabIndex = 49;
            this.lbl_selectedImagePath.Text = "Path";
            this.lbl_selectedImagePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picBoxFolder
            // 
            this.picBoxFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picBoxFolder.Image = TalreLinUI.Properties.Resources.btn_folder;
            this.picBoxFolder.Location = new System.Drawing.Point(470, 6);
            this.picBoxFolder.Name = "picBoxFolder";
            this.picBoxFolder.Padding = new System.Windows.Forms.Padding(5);
            this.picBoxFolder.Size = new System.Drawing.Size(18, 19);
            this.picBoxFolder.TabIndex = 50;
            this.picBoxFolder.TabStop = false;
            // 
            // lbl_ImageCount
            // 
            this.lbl_ImageCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_ImageCount.AutoSize = true;
            this.lbl_ImageCount.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ImageCount.ForeColor = System.Drawing.Color.White;
            this.lbl_ImageCount.Location = new System.Drawing.Point(11, 6);
            this.lbl_ImageCount.MinimumSize = new System.Drawing.Size(100, 23);
            this.lbl_ImageCount.Name = "lbl_ImageCount";
            this.lbl_ImageCount.Padding = new System.Windows.Forms.Padding(5);
            this.lbl_ImageCount.Size = new System.Drawing.Size(100, 23);
            this.lbl_ImageCount.TabIndex = 41;
            this.lbl_ImageCount.Text = "label1";
            this.lbl_ImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContainer
            // 
            this.lblContainer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblContainer.AutoSize = true;
            this.lblContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.lblContainer.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContainer.Image = TalreLinUI.Properties.Resources.divider_v;
            this.lblContainer.Location = new System.Drawing.Point(118, 7);
            this.lblContainer.MaximumSize = new System.Drawing.Size(1, 24);
            this.lblContainer.MinimumSize = new System.Drawing.Size(1, 0);
            this.lblContainer.Name = "lblContainer";
            this.lblContainer.Size = new System.Drawing.Size(1, 24);
            this.lblContainer.TabIndex = 46;
            // 
            // lbl_SelectedCount
            // 
            this.lbl_SelectedCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_SelectedCount.AutoSize = true;
            this.lbl_SelectedCount.BackColor = System.Drawing.Color.Transparent;
            this.lbl_SelectedCount.ForeColor = System.Drawing.Color.White;
            this.lbl_SelectedCount.Location = new System.Drawing.Point(124, 6);
            this.lbl_SelectedCount.MinimumSize = new System.Drawing.Size(161, 0);
            this.lbl_SelectedCount.Name = "lbl_SelectedCount";
            this.lbl_SelectedCount.Padding = new System.Windows.Forms.Padding(5);
            this.lbl_SelectedCount.Size = new System.Drawing.Size(161, 23);
            this.lbl_SelectedCount.TabIndex = 42;
            this.lbl_SelectedCount.Text = "label1";
            this.lbl_SelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContainerImg
            // 
            this.lblContainerImg.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblContainerImg.AutoSize = true;
            this.lblContainerImg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.lblContainerImg.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContainerImg.Image = TalreLinUI.Properties.Resources.divider_v;
            this.lblContainerImg.Location = new System.Drawing.Point(292, 7);
            this.lblContainerImg.MaximumSize = new System.Drawing.Size(1, 24);
            this.lblContainerImg.MinimumSize = new System.Drawing.Size(1, 0);
            this.lblContainerImg.Name = "lblContainerImg";
            this.lblContainerImg.Size = new System.Drawing.Size(1, 24);
            this.lblContainerImg.TabIndex = 47;
            // 
            // lblDimesion
            // 
            this.lblDimesion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDimesion.AutoSize = true;
            this.lblDimesion.BackColor = System.Drawing.Color.Transparent;
            this.lblDimesion.ForeColor = System.Drawing.Color.White;
            this.lblDimesion.Location = new System.Drawing.Point(298, 6);
            this.lblDimesion.Name = "lblDimesion";
            this.lblDimesion.Padding = new System.Windows.Forms.Padding(5);
            this.lblDimesion.Size = new System.Drawing.Size(60, 23);
            this.lblDimesion.TabIndex = 43;
            this.lblDimesion.Text = "lblDim";
            this.lblDimesion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.label6.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Image = TalreLinUI.Properties.Resources.divider_v;
            this.label6.Location = new System.Drawing.Point(465, 7);
            this.label6.MaximumSize = new System.Drawing.Size(1, 24);
            this.label6.MinimumSize = new System.Drawing.Size(1, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 24);
            this.label6.TabIndex = 48;
            // 
            // pnl_views
            // 
            this.pnl_views.BackColor = System.Drawing.Color.Transparent;
            this.pnl_views.Controls.Add(this.btnViewsLast);
            this.pnl_views.Controls.Add(this.btnYearView);
            this.pnl_views.Controls.Add(this.btnMonthView);
            this.pnl_views.Controls.Add(this.btnDateView);
            this.pnl_views.Controls.Add(this.btnViewsFirst);
            this.pnl_views.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_views.Location = new System.Drawing.Point(933, 1);
            this.pnl_views.Name = "pnl_views";
            this.pnl_views.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.pnl_views.Size = new System.Drawing.Size(157, 35);
            this.pnl_views.TabIndex = 12;
            // 
            // btnViewsLast
            // 
            this.btnViewsLast.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewsLast.AutoSize = true;
            this.btnViewsLast.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.btnViewsLast.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewsLast.Image = TalreLinUI.Properties.Resources.divider_v;
            this.btnViewsLast.Location = new System.Drawing.Point(102, 5);
            this.btnViewsLast.MinimumSize = new System.Drawing.Size(1, 0);
            this.btnViewsLast.Name = "btnViewsLast";
            this.btnViewsLast.Size = new System.Drawing.Size(1, 24);
            this.btnViewsLast.TabIndex = 39;
            // 
            // btnYearView
            // 
            this.btnYearView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYearView.BackColor = System.Drawing.Color.Transparent;
            this.btnYearView.DecreaseFontSizeAccordingToContent = true;
            this.btnYearView.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnYearView.DisabledFont = null;
            this.btnYearView.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnYearView.DisabledIcon = null;
            this.btnYearView.DownFont = null;
            this.btnYearView.DownForeColor = System.Drawing.Color.Empty;
            this.btnYearView.DownIcon = TalreLinUI.Properties.Resources.year_active;
            this.btnYearView.DownShiftToBottom = 0;
            this.btnYearView.DownShiftToRight = 0;
            this.btnYearView.HoverFont = null;
            this.btnYearView.HoverForeColor = System.Drawing.Color.Empty;
            this.btnYearView.HoverIcon = TalreLinUI.Properties.Resources.year_active;
            this.btnYearView.IconLeft = 0F;
            this.btnYearView.IconTop = 0F;
            this.btnYearView.ImageContainsDisableImage = false;
            this.btnYearView.LeftImage = null;
            this.btnYearView.Location = new System.Drawing.Point(115, 6);
            this.btnYearView.Margin = new System.Windows.Forms.Padding(0);
            this.btnYearView.MiddleImage = null;
            this.btnYearView.MinimumFontSize = 7F;
            this.btnYearView.Name = "btnYearView";
            this.btnYearView.NormalFont = null;
            this.btnYearView.NormalForeColor = System.Drawing.Color.Empty;
            this.btnYearView.NormalIcon = TalreLinUI.Properties.Resources.year_norm;
            this.btnYearView.RightImage = null;
            this.btnYearView.Size = new System.Drawing.Size(18, 18);
            this.btnYearView.TabIndex = 28;
            this.btnYearView.TabStop = false;
            this.btnYearView.TextLeft = 0F;
            this.btnYearView.TextTop = 0F;
            this.btnYearView.ThreePartImage = false;
            this.toolTip1.SetToolTip(this.btnYearView, "Year");
            this.btnYearView.UseIconLeft = false;
            this.btnYearView.UseIconTop = false;
            this.btnYearView.UseTextLeft = false;
            this.btnYearView.UseTextTop = false;
            this.btnYearView.Click += new System.EventHandler(this.btnYearView_Click);
            // 
            // btnMonthView
            // 
            this.btnMonthView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMonthView.BackColor = System.Drawing.Color.Transparent;
            this.btnMonthView.DecreaseFontSizeAccordingToContent = true;
            this.btnMonthView.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMonthView.DisabledFont = null;
            this.btnMonthView.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnMonthView.DisabledIcon = null;
            this.btnMonthView.DownFont = null;
            this.btnMonthView.DownForeColor = System.Drawing.Color.Empty;
            this.btnMonthView.DownIcon = TalreLinUI.Properties.Resources.month_active;
            this.btnMonthView.DownShiftToBottom = 0;
            this.btnMonthView.DownShiftToRight = 0;
            this.btnMonthView.HoverFont = null;
            this.btnMonthView.HoverForeColor = System.Drawing.Color.Empty;
            this.btnMonthView.HoverIcon = TalreLinUI.Properties.Resources.month_active;
            this.btnMonthView.IconLeft = 0F;
            this.btnMonthView.IconTop = 0F;
            this.btnMonthView.ImageContainsDisableImage = false;
            this.btnMonthView.LeftImage = null;
            this.btnMonthView.Location = new System.Drawing.Point(71, 5);
            this.btnMonthView.Margin = new System.Windows.Forms.Padding(0);
            this.btnMonthView.MiddleImage = null;
            this.btnMonthView.MinimumFontSize = 7F;
            this.btnMonthView.Name = "btnMonthView";
            this.btnMonthView.NormalFont = null;
            this.btnMonthView.NormalForeColor = System.Drawing.Color.Empty;
            this.btnMonthView.NormalIcon = TalreLinUI.Properties.Resources.month_norm;
            this.btnMonthView.RightImage = null;
            this.btnMonthView.Size = new System.Drawing.Size(18, 18);
            this.btnMonthView.TabIndex = 28;
            this.btnMonthView.TabStop = false;
            this.btnMonthView.TextLeft = 0F;
            this.btnMonthView.TextTop = 0F;
            this.btnMonthView.ThreePartImage = false;
            this.toolTip1.SetToolTip(this.btnMonthView, "Month");
            this.btnMonthView.UseIconLeft = false;
            this.btnMonthView.UseIconTop = false;
            this.btnMonthView.UseTextLeft = false;
            this.btnMonthView.UseTextTop = false;
            this.btnMonthView.Click += new System.EventHandler(this.btnMonthView_Click);
            // 
            // btnDateView
            // 
            this.btnDateView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDateView.BackColor = System.Drawing.Color.Transparent;
            this.btnDateView.DecreaseFontSizeAccordingToContent = true;
            this.btnDateView.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDateView.DisabledFont = null;
            this.btnDateView.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnDateView.DisabledIcon = null;
            this.btnDateView.DownFont = null;
            this.btnDateView.DownForeColor = System.Drawing.Color.Empty;
            this.btnDateView.DownIcon = TalreLinUI.Properties.Resources.day_active;
            this.btnDateView.DownShiftToBottom = 0;
            this.btnDateView.DownShiftToRight = 0;
            this.btnDateView.HoverFont = null;
            this.btnDateView.HoverForeColor = System.Drawing.Color.Empty;
            this.btnDateView.HoverIcon = TalreLinUI.Properties.Resources.day_active;
            this.btnDateView.IconLeft = 0F;
            this.btnDateView.IconTop = 0F;
            this.btnDateView.ImageContainsDisableImage = false;
            this.btnDateView.LeftImage = null;
            this.btnDateView.Location = new System.Drawing.Point(20, 5);
            this.btnDateView.Margin = new System.Windows.Forms.Padding(0);
            this.btnDateView.MiddleImage = null;
            this.btnDateView.MinimumFontSize = 7F;
            this.btnDateView.Name = "btnDateView";
            this.btnDateView.NormalFont = null;
            this.btnDateView.NormalForeColor = System.Drawing.Color.Empty;
            this.btnDateView.NormalIcon = TalreLinUI.Properties.Resources.day_norm;
            this.btnDateView.RightImage = null;
            this.btnDateView.Size = new System.Drawing.Size(18, 18);
            this.btnDateView.TabIndex = 28;
            this.btnDateView.TabStop = false;
            this.btnDateView.TextLeft = 0F;
            this.btnDateView.TextTop = 0F;
            this.btnDateView.ThreePartImage = false;
            this.toolTip1.SetToolTip(this.btnDateView, "Calendar");
            this.btnDateView.UseIconLeft = false;
            this.btnDateView.UseIconTop = false;
            this.btnDateView.UseTextLeft = false;
            this.btnDateView.UseTextTop = false;
            this.btnDateView.Click += new System.EventHandler(this.btnDateView_Click);
            // 
            // btnViewsFirst
            // 
            this.btnViewsFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewsFirst.AutoSize = true;
            this.btnViewsFirst.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.btnViewsFirst.Font = new System.Drawing.Font("Open Sans", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewsFirst.Image = TalreLinUI.Properties.Resources.divider_v;
            this.btnViewsFirst.Location = new System.Drawing.Point(56, 5);
            this.btnViewsFirst.MinimumSize = new System.Drawing.Size(1, 0);
            this.btnViewsFirst.Name = "btnViewsFirst";
            this.btnViewsFirst.Size = new System.Drawing.Size(1, 24);
            this.btnViewsFirst.TabIndex = 38;
            // 
            // pb_divider
            // 
            this.pb_divider.BackColor = System.Drawing.Color.Transparent;
            this.pb_divider.Dock = System.Windows.Forms.DockStyle.Top;
            this.pb_divider.Location = new System.Drawing.Point(0, 0);
            this.pb_divider.Name = "pb_divider";
            this.pb_divider.Size = new System.Drawing.Size(1090, 1);
            this.pb_divider.TabIndex = 3;
            this.pb_divider.TabStop = false;
            // 
            // ucResultBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnl_main);
            this.DoubleBuffered = true;
            this.Name = "ucResultBar";
            this.Size = new System.Drawing.Size(1090, 36);
            this.Load += new System.EventHandler(this.ucResultBar_Load);
            this.pnl_main.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxFolder)).EndInit();
            this.pnl_views.ResumeLayout(false);
            this.pnl_views.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnYearView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMonthView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_divider)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// show resultbar
        /// </summary>
        private void HandleResultBarPanelVisibility()
        {
            // Layout is suspended so that the visibility and icon changes below cause one layout
            // pass; finally resumes it even when the switch throws and the error is logged.
            SuspendLayout();
            try
            {
                lbl_ImageCount.Visible = true;
                // For the three date groupings, the current grouping's button gets its active
                // image as NormalIcon and the other two get their normal image, so the pressed
                // look follows the list view.
                switch (AppForms.oOptions.oResult.imageListView1.CurrentView)
                {
                    case PhotoOrganizerView.DateView:
                        {
                            UpdateItemCountOnResultBar();
                            pnl_views.Visible = true;
                            btnMonthView.NormalIcon = Resources.month_norm;
                            btnYearView.NormalIcon = Resources.year_norm;
                            btnDateView.NormalIcon = Resources.day_active;
                            // Visibility is set on the shared bar rather than on this instance.
                            AppForms.oOptions.oResultBar.Visible = true;
                        }
                        break;
                    case PhotoOrganizerView.MonthView:
                        {
                            UpdateItemCountOnResultBar();
                            pnl_views.Visible = true;
                            btnDateView.NormalIcon = Resources.day_norm;
                            btnYearView.NormalIcon = Resources.year_norm;
                            btnMonthView.NormalIcon = Resources.month_active;
                            AppForms.oOptions.oResultBar.Visible = true;
                        }
                        break;
                    case PhotoOrganizerView.YearView:
                        {
                            UpdateItemCountOnResultBar();
                            pnl_views.Visible = true;
                            btnDateView.NormalIcon = Resources.day_norm;
                            btnMonthView.NormalIcon = Resources.month_norm;
                            btnYearView.NormalIcon = Resources.year_active;
                            AppForms.oOptions.oResultBar.Visible = true;
                        }
                        break;
                    // Flat list views show the bar with counts but hide the grouping buttons.
                    case PhotoOrganizerView.AllPhotos:
                    case PhotoOrganizerView.Album:
                    case PhotoOrganizerView.Favourites:
                    case PhotoOrganizerView.RecentlyAdded:
                    case PhotoOrganizerView.Search:
                    case PhotoOrganizerView.Folder:
                    case PhotoOrganizerView.Person:
                    case PhotoOrganizerView.Duplicate:
                        {
                            UpdateItemCountOnResultBar();
                            pnl_views.Visible = false;
                            AppForms.oOptions.oResultBar.Visible = true;
                        }
                        break;
                    // Copying photos into an album leaves the bar and the buttons exactly as they
                    // were.
                    case PhotoOrganizerView.CopyPhotosToAlbum:
                        break;
                    // Any other view, including moving photos to an album, hides the whole bar.
                    default:
                        {
                            AppForms.oOptions.oResultBar.Visible = false;
                            pnl_views.Visible = false;
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResultBar - showResultBarPanel", ex, false);
            }
            finally
            {
                ResumeLayout();
            }
            // hide the views panel when there are no images or the add photos panel is visible
            if (cGlobal.listImageFileInfo == null
                || cGlobal.listImageFileInfo.Count <= 0
                || AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
            {
                // This check runs after the switch, so it hides the grouping buttons even in the
                // day, month and year views.
                pnl_views.Visible = false;
            }
        }

        /// <summary>
        /// display image info
        /// </summary>
        private void ShowSelectedImageInfo()
        {
            // image list controll count
            int iListImageCount = AppForms.oOptions.oResult.imageListView1.Items.Count;

            // dimesion
            string dimesionstr = string.Empty;
            string pathstr = string.Empty;
            try
            {
                // The selection count is read once and reused for the text and for the single-item
                // test below.
                int selectedItemsCount = AppForms.oOptions.oResult.imageListView1.SelectedItems.Count;
                // While the add-photos panel is open, the details are hidden and the count divider
                // is kept, and the selection text is left as it was.
                if (AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
                {
                    ShowDimensionAndPath(false, string.Empty, string.Empty, true);
                }
                else
                {
                    switch (AppForms.oOptions.oResult.imageListView1.CurrentView)
                    {
                        // In duplicate view this method leaves every label untouched.
                        case PhotoOrganizerView.Duplicate:
                            break;
                        case PhotoOrganizerView.Search:
                        case PhotoOrganizerView.Favourites:
                        case PhotoOrganizerView.AllPhotos:
                        case PhotoOrganizerView.RecentlyAdded:
                        case PhotoOrganizerView.DateView:
                        case PhotoOrganizerView.CopyPhotosToAlbum:
                        case PhotoOrganizerView.MovePhotosToAlbum:
                        case PhotoOrganizerView.Person:
                        case PhotoOrganizerView.Folder:
                            {
                                if (selectedItemsCount > 0)
                                {
                                    // The localized string is a format template filled with the
                                    // count; for example, 3 selected items use the "Selected
                                    // Files" template with 3.
                                    lbl_SelectedCount.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString((selectedItemsCount > 1) ? "Selected Files" : "Selected File"), selectedItemsCount);
                                    // Size, dimensions and path appear only when exactly one item
                                    // is selected; with two or more, only the count text remains.
                                    if (selectedItemsCount == 1) // only one file selected show details
                                    {
                                        lblContainerImg.Visible = true;
                                        lblDimesion.Visible = true;
                                        ImageListViewItem oItemSelected = AppForms.oOptions.oResult.imageListView1.SelectedItems[0];

                                        // Appends the formatted file size of that item after a
                                        // comma.
                                        lbl_SelectedCount.Text += ", " + AppFunctions.StrFormatByteSize(oItemSelected.FileSize) + " ";

                                        // Fills the "Dimension" template with the pixel width and
                                        // height; for example, a 4000 by 3000 photo passes 4000
                                        // and 3000.
                                        dimesionstr = string.Format(QuareRel.Engine.cResourceManager.LoadString("Dimension"), oItemSelected.Dimensions.Width, oItemSelected.Dimensions.Height);
                                        pathstr = oItemSelected.FileName;
                                        ShowDimensionAndPath(true, dimesionstr, pathstr, true);
                                    }
                                    else
                                    {
                                        ShowDimensionAndPath(false, string.Empty, string.Empty, true);
                                    }
                                }
                                else
                                {
                                    // With nothing selected, the count divider and image count are
                                    // also cleared only when the list itself is empty.
                                    lbl_SelectedCount.Text = string.Empty;
                                    if (iListImageCount == 0)
                                    {
                                        ShowDimensionAndPath(false, string.Empty, string.Empty, false);
                                    }
                                    else
                                    {
                                        ShowDimensionAndPath(false, string.Empty, string.Empty, true);


                                    }
                                }
                            }
                            break;
                        case PhotoOrganizerView.Album:
                            {
                                // In the album view the selected items are albums, so the
                                // selection text reports how many photos those albums hold.
                                if (AppForms.oOptions.oResult.imageListView1.CurrentView != PhotoOrganizerView.Album)
                                    return;
                                else
                                {
                                    if (selectedItemsCount > 0)
                                    {
                                        lbl_SelectedCount.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString((selectedItemsCount > 1) ? "Selected Files" : "Selected File"), selectedItemsCount);
                                        if (selectedItemsCount > 0)
                                        {
                                            int totImgAlbumCount = 0;
                                            string tempstr;
                                            foreach (ImageListViewItem selectedItem in AppForms.oOptions.oResult.imageListView1.SelectedItems)
                                            {
                                                // Each item's Tag is cast to an int album id; a Tag
                                                // of another type, or an id with no album in
                                                // cGlobal.listAlbums, throws, and the catch below
                                                // logs it.
                                                int tempid = (int)selectedItem.Tag;
                                                // Albums whose AlbumImages is null add nothing to
                                                // the total.
                                                if (cGlobal.listAlbums.Where(x => x.AlbumId == tempid).FirstOrDefault().AlbumImages != null)
                                                {
                                                    totImgAlbumCount = totImgAlbumCount + cGlobal.listAlbums.Where(x => x.AlbumId == tempid).FirstOrDefault().AlbumImages.Count();
                                                }
                                            }
                                            // For example, selected albums of 5 and 7 photos give
                                            // a total of 12, which picks the plural "Files"
                                            // template.
                                            tempstr = " " + totImgAlbumCount + " " + string.Format((totImgAlbumCount > 1) ? QuareRel.Engine.cResourceManager.LoadString("Files") : QuareRel.Engine.cResourceManager.LoadString("File"), totImgAlbumCount) + " ";
                                            lbl_SelectedCount.Text += tempstr;
                                        }
                                        ShowDimensionAndPath(false, string.Empty, string.Empty, true);
                                    }
                                    else
                                    {
                                        lbl_SelectedCount.Text = string.Empty;
                                        if (iListImageCount == 0)
                                        {
                                            ShowDimensionAndPath(false, string.Empty, string.Empty, false);
                                        }
                                        else
                                        {
                                            ShowDimensionAndPath(false, string.Empty, string.Empty, true);
                                        }
                                    }
                                }
                            }
                            break;

                        // Views not listed, such as month and year, clear the selection text and
                        // show only the count divider.
                        default:
                            {
                                lbl_SelectedCount.Text = string.Empty;
                                ShowDimensionAndPath(false, string.Empty, string.Empty, true);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without rethrowing, so a failed refresh leaves the labels as
                // they were at the moment of failure.
                cGlobalSettings.oLogger.WriteLogException("ucResultbar - showImageInfo()", ex, false);
            }
        }

        /// <summary>
        /// update imge count info
        /// </summary>
        private void UpdateImageCountInfo()
        {
            try
            {
                // The count is the number of items in the list control, so in album view it counts
                // albums rather than photos.
                int iListImageCount = AppForms.oOptions.oResult.imageListView1.Items.Count;
                if (iListImageCount > 0)
                {
                    // This first text is kept only in duplicate view; the album and default cases
                    // below replace it.
                    lbl_ImageCount.Text = " " + string.Format(QuareRel.Engine.cResourceManager.LoadString((iListImageCount > 1) ? "Files" : "File"), iListImageCount);
                    PhotoOrganizerView oActiveView = AppForms.oOptions.oResult.imageListView1.CurrentView;
                    switch (oActiveView)
                    {
                        case PhotoOrganizerView.Duplicate:
                            {
                                showCurrentDuplicateCount(true);
                            }
                            break;
                        case PhotoOrganizerView.Album:
                            {
                                // For example, one album gives "1 " followed by the singular
                                // "Album" string.
                                lbl_ImageCount.Text = iListImageCount + " " + QuareRel.Engine.cResourceManager.LoadString((iListImageCount > 1) ? "Albums" : "Album");
                            }
                            break;
                        default:
                            {
                                lbl_ImageCount.Text = iListImageCount + " " + QuareRel.Engine.cResourceManager.LoadString((iListImageCount > 1) ? "Files" : "File");
                            }
                            break;
                    }
                }
                else
                {
                    // An empty list blanks the count; the divider after it is handled separately
                    // by ShowDimensionAndPath.
                    lbl_ImageCount.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResultBar - settingImageCount()", ex, false);
            }
        }
        #endregion
        #region Private members - Do not add code outside InitializeComponent method. This code is used by the Windows Forms Designer.

        /// <summary>
        /// Holds the components that need disposing, here the tooltip, and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pb_divider;
        public System.Windows.Forms.Panel pnl_main;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnl_views;
        /// <summary>
        /// The three grouping buttons swap their NormalIcon in HandleResultBarPanelVisibility to
        /// mark the active grouping.
        /// </summary>
        public System.Windows.Forms.cMultiResButton btnDateView;
        public System.Windows.Forms.cMultiResButton btnYearView;
        public System.Windows.Forms.cMultiResButton btnMonthView;
        private System.Windows.Forms.Label btnViewsLast;
        private System.Windows.Forms.Label btnViewsFirst;
        private System.Windows.Forms.Panel pnlLeft;
        public System.Windows.Forms.Label lbl_ImageCount;
        /// <summary>
        /// This 1 px divider after the image count is shown and hidden through the isVisibleCount
        /// argument of ShowDimensionAndPath.
        /// </summary>
        private System.Windows.Forms.Label lblContainer;
        public System.Windows.Forms.Label lbl_SelectedCount;
        private System.Windows.Forms.Label lblContainerImg;
        public System.Windows.Forms.Label lblDimesion;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// The path label uses AutoEllipsis, so long paths are cut with an ellipsis to the width
        /// set by ResetPathLabelSize.
        /// </summary>
        public System.Windows.Forms.Label lbl_selectedImagePath;
        public System.Windows.Forms.PictureBox picBoxFolder;
        private System.Windows.Forms.Label label3;
        #endregion
    }
}
