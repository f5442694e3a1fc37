using Manina.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using PhotoOrganizerCore;
using PhotoOrganizer.UserControls;
using System.Drawing;
using QuareRel.Engine;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    partial class ucResult
    {
        public void OpenOptionMenu(Point MouseDownPoint, ImageListViewItem item)
        {
            PhotoOrganizerView view = this.imageListView1.CurrentView;
            switch (view)
            {
                case PhotoOrganizerView.Date:
                case PhotoOrganizerView.FavouritePeople:
                case PhotoOrganizerView.Favourite:
                case PhotoOrganizerView.Place:
                case PhotoOrganizerView.Places:
                    {
                        MakeOptionsMenu(item);
                        Point alignPoint = new Point(AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + MouseDownPoint.X, (AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + this.imageListView1.Location.Y) + MouseDownPoint.Y);
                        if ((alignPoint.Y + this.oOptionsMenu.Height) > ((AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + this.imageListView1.Height) + this.imageListView1.Location.Y))
                        {
                            alignPoint.Y = (alignPoint.Y - (this.oOptionsMenu.Height - (((AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + this.imageListView1.Height) + this.imageListView1.Location.Y) - alignPoint.Y)));
                        }
                        if ((alignPoint.X + this.oOptionsMenu.Width) > ((AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width) + this.imageListView1.Width))
                        {
                            alignPoint.X = alignPoint.X - ((this.oOptionsMenu.Width - ((AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width) + (this.imageListView1.Width - alignPoint.X))));
                        }
                        if (this.oOptionsMenu.IsDisposed) this.oOptionsMenu = new PhotoOrganizer.Forms.frmOptionsMenu(item);
                        this.oOptionsMenu.Owner = AppForms.oOptions;
                        this.oOptionsMenu.Location = alignPoint;
                        this.oOptionsMenu.Show(AppForms.oOptions);
                        this.oOptionsMenu.Activate();
                        break;
                    }
                case PhotoOrganizerView.Albums:
                    {
                        MakeOptionsMenu(item);
                        Point alignPoint = new Point(AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + MouseDownPoint.X, (AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + this.imageListView1.Location.Y) + MouseDownPoint.Y);
                        if ((alignPoint.Y + this.oOptionsAlbum.Height) > (this.imageListView1.Height + this.imageListView1.Location.Y))
                        {
                            alignPoint.Y = alignPoint.Y - ((alignPoint.Y + this.oOptionsAlbum.Height) - (this.imageListView1.Height + this.imageListView1.Location.Y + 5));
                        }
                        if ((alignPoint.X + this.oOptionsAlbum.Width) > (AppForms.oOptions.splitContainer.Panel1.Width + this.imageListView1.Width))
                        {
                            alignPoint.X = alignPoint.X - ((alignPoint.X + this.oOptionsAlbum.Width) - (AppForms.oOptions.splitContainer.Panel1.Width + this.imageListView1.Width + 5));
                        }
                        this.oOptionsAlbum.Owner = AppForms.oOptions;
                        this.oOptionsAlbum.Location = alignPoint;
                        this.oOptionsAlbum.Show(AppForms.oOptions);
                        this.oOptionsAlbum.Activate();
                        break;
                    }
                case PhotoOrganizerView.AlbumImages:
                    {
                        MakeOptionsMenu(item);
                        Point alignPoint = new Point(AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + MouseDownPoint.X, (AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + this.imageListView1.Location.Y) + MouseDownPoint.Y);
                        if ((alignPoint.Y + this.oOptionsImages.Height) > (this.imageListView1.Height + this.imageListView1.Location.Y))
                        {
                            alignPoint.Y = alignPoint.Y - ((alignPoint.Y + this.oOptionsImages.Height) - (this.imageListView1.Height + this.imageListView1.Location.Y + 5));
                        }
                        if ((alignPoint.X + this.oOptionsImages.Width) > (AppForms.oOptions.splitContainer.Panel1.Width + this.imageListView1.Width))
                        {
                            alignPoint.X = alignPoint.X - ((alignPoint.X + this.oOptionsImages.Width) - (AppForms.oOptions.splitContainer.Panel1.Width + this.imageListView1.Width + 5));
                        }
                        this.oOptionsImages.Owner = AppForms.oOptions;
                        this.oOptionsImages.Location = alignPoint;
                        this.oOptionsImages.Show(AppForms.oOptions);
                        this.oOptionsImages.Activate();
                        break;
                    }
            }
        }
        private void MakeOptionsMenu(ImageListViewItem b)
        {
            switch (this.imageListView1.CurrentView)
            {
                case PhotoOrganizerView.Place:
                case PhotoOrganizerView.Places:
                    if (this.oOptionsMenu != null && this.oOptionsMenu.Visible) this.oOptionsMenu.Close();
                    this.oOptionsMenu = new Forms.frmOptionsMenu(b);
                    break;
                case PhotoOrganizerView.AlbumImages:
                    if (this.oOptionsImages != null && this.oOptionsImages.Visible) this.oOptionsImages.Close();
                    this.oOptionsImages = new Forms.frmOptionsAlbumImages(b);
                    break;
                case PhotoOrganizerView.Albums:
                    if (this.oOptionsAlbum != null && this.oOptionsAlbum.Visible) this.oOptionsAlbum.Close();
                    this.oOptionsAlbum = new Forms.frmOptionsAlbum(b);
                    break;
            }
        }

        public void SelectMomentTypeView(PhotoOrganizerView NewView, string sScrollToItem = "")
        {
            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.None;
            if (cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.Results && !AppForms.oOptions.oResult.oResultHeader.filterItems)
            {
                AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
                return;
            }
            System.Threading.Tasks.Task.Factory.StartNew(delegate
            {
                imageListView1.SuspendLayout();
                // The moment view is built again by the grouping of the result (its moments
                // branch follows the grid's view); the remembered photo is scrolled to when shown.
                if (!String.IsNullOrEmpty(sScrollToItem))
                    ScrollToItem = sScrollToItem;
                this.UIThread(() => { imageListView1.CurrentView = NewView; imageListView1.Clear(); });
                objScanPhotos_onGroupCreated(0.99f, true);
                imageListView1.ResumeLayout();
            });
        }

        private void imageListView1_ExportIconClick(object sender, Manina.Windows.Forms.ItemEventExportArgs e)
        {
            imageListView1.SelectedItems.Clear();
            if (AppForms.oOptions.ofrmExportProgress != null && AppForms.oOptions.ofrmExportProgress.Visible == true)
            {
                System.Windows.Forms.MessageBox.Show(cResourceManager.LoadString("Export_Is_Already_In_Prograss"), cResourceManager.LoadString("Enhance"));
                return;
            }
            #region "When AddPhotoToAlbume is open prevent to export"
            if (AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
            {
                AppForms.oOptions.showMessage(string.Empty, cResourceManager.LoadString("Export_is_in_progress_While_You_Are_Adding_Photos_To_Albums"));
                return;
            }
            #endregion
            try
            {
                ControlExtensions.UIThread(AppForms.oOptions, delegate
                {
                    AppForms.oOptions.CurrentExportGroup = e.GroupName;
                });
                AppForms.oOptions.CurrentExportGroup = e.GroupName;
                imageListView1.Refresh();
                AppForms.oOptions.ShowExportDialog(false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("mainForm.btnExportByDate_Click[1]", ex, false);
            }
        }
        private void btnNoResultStartOrganize_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.oOptionsTree.btnImport_Click(null, null);
        }
        #region Component Designer generated code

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsGroupHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsAlbum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsMoments = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlNoResult = new System.Windows.Forms.Panel();
            this.oResultHeader = new PhotoOrganizer.UserControls.ucResultHeader();
            this.cmsResult = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageListView1 = new Manina.Windows.Forms.ImageListView();
            this.lblNoResult = new System.Windows.Forms.Label();
            this.ucAddPhotosToAlbum1 = new PhotoOrganizer.UserControls.ucAddPhotosToAlbum();
            this.btnNoResultStartOrganize = new System.Windows.Forms.Button();
            this.pnlNoResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.cmsGroupHeader.Name = "contextMenuStrip1";
            this.cmsGroupHeader.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStrip2
            // 
            this.cmsAlbum.Name = "contextMenuStrip2";
            this.cmsAlbum.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStrip3
            // 
            this.cmsMoments.Name = "contextMenuStrip3";
            this.cmsMoments.Size = new System.Drawing.Size(61, 4);
            // 
            // panelOptionPrin
            // 
            this.pnlNoResult.Controls.Add(this.oResultHeader);
            this.pnlNoResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNoResult.Location = new System.Drawing.Point(0, 0);
            this.pnlNoResult.Name = "panelOptionPrin";
            this.pnlNoResult.Size = new System.Drawing.Size(887, 50);
            this.pnlNoResult.TabIndex = 10;
            // 
            // oResultHeader
            // 
            this.oResultHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(99)))), ((int)(((byte)(100)))));
            this.oResultHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.oResultHeader.ForeColor = System.Drawing.Color.White;
            this.oResultHeader.Location = new System.Drawing.Point(0, 0);
            this.oResultHeader.Name = "oResultHeader";
            this.oResultHeader.Size = new System.Drawing.Size(887, 50);
            this.oResultHeader.TabIndex = 7;
            // 
            // contextMenuStrip4
            // 
            this.cmsResult.Name = "contextMenuStrip4";
            this.cmsResult.Size = new System.Drawing.Size(61, 4);
            // 
            // imageListView1
            // 
            this.imageListView1.BackColor = System.Drawing.Color.DimGray;
            this.imageListView1.BigRoundedCornerSize = ((short)(20));
            this.imageListView1.BigRoundedSelectedCornerSize = ((short)(20));
            this.imageListView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.imageListView1.CacheLimit = "100";
            this.imageListView1.ColumnHeaderFont = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.People;
            this.imageListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListView1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageListView1.ForeColor = System.Drawing.Color.White;
            this.imageListView1.GroupHeaderFont = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageListView1.GroupOrder = Manina.Windows.Forms.SortOrder.Descending;
            this.imageListView1.ItemBorderSize = ((short)(1));
            this.imageListView1.ItemSelectedBorderSize = ((short)(2));
            this.imageListView1.Location = new System.Drawing.Point(0, 82);
            this.imageListView1.Name = "imageListView1";
            this.imageListView1.OrganizedFolderImagesCountFont = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageListView1.OrganizedFolderNameFont = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageListView1.PersistentCacheFile = "";
            this.imageListView1.PersistentCacheSize = ((long)(100));
            this.imageListView1.Size = new System.Drawing.Size(887, 569);
            this.imageListView1.SmallRoundedCornerSize = ((short)(3));
            this.imageListView1.SmallRoundedSelectedCornerSize = ((short)(5));
            this.imageListView1.TabIndex = 6;
            this.imageListView1.thumbPath = null;
            this.imageListView1.ItemClick += new Manina.Windows.Forms.ItemClickEventHandler(this.imageListView1_MouseDown);
            this.imageListView1.ItemfavouriteIconClick += new Manina.Windows.Forms.ItemfavouriteIconClickEventHandler(this.imageListView1_ItemfavouriteIconClick);
            this.imageListView1.ItemOptionsIconClick += new Manina.Windows.Forms.ItemOptionsIconClickEventHandler(this.imageListView1_ItemOptionsIconClick);
            this.imageListView1.ExportIconClick += new Manina.Windows.Forms.ExportIconClickEventHandler(this.imageListView1_ExportIconClick);
            this.imageListView1.ItemCheckBoxClick += new Manina.Windows.Forms.ItemCheckBoxClickEventHandler(this.imageListView1_ItemChecked);
            this.imageListView1.ItemCheckBoxClick += new Manina.Windows.Forms.ItemCheckBoxClickEventHandler(PhotoOrganizer.ResultViewActions.objImageListView_ItemCheckBoxClick);
            this.imageListView1.ItemDoubleClick += new Manina.Windows.Forms.ItemDoubleClickEventHandler(this.imageListView1_ItemDoubleClick);
            this.imageListView1.SelectionChanged += new System.EventHandler(this.imageListView1_SelectionChanged);
            this.imageListView1.DisplayWaitMessage += new Manina.Windows.Forms.DisplayWaitMessageEventHandler(this.imageListView1_DisplayWaitMessage);
            this.imageListView1.CloseWaitMessage += new Manina.Windows.Forms.CloseWaitMessageEventHandler(this.imageListView1_CloseWaitMessage);
            this.imageListView1.MouseHover += new System.EventHandler(this.imageListView1_MouseHover);
            // 
            // lblNoResultMsg
            // 
            this.lblNoResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNoResult.BackColor = System.Drawing.Color.DimGray;
            this.lblNoResult.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNoResult.ForeColor = System.Drawing.Color.White;
            this.lblNoResult.Location = new System.Drawing.Point(3, 294);
            this.lblNoResult.Name = "lblNoResultMsg";
            this.lblNoResult.Size = new System.Drawing.Size(881, 43);
            this.lblNoResult.TabIndex = 14;
            this.lblNoResult.Text = "label1";
            this.lblNoResult.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblNoResult.Visible = false;
            // 
            // ucAddPhotosToAlbum1
            // 
            this.ucAddPhotosToAlbum1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.ucAddPhotosToAlbum1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucAddPhotosToAlbum1.Location = new System.Drawing.Point(0, 50);
            this.ucAddPhotosToAlbum1.Name = "ucAddPhotosToAlbum1";
            this.ucAddPhotosToAlbum1.Size = new System.Drawing.Size(887, 32);
            this.ucAddPhotosToAlbum1.TabIndex = 11;
            this.ucAddPhotosToAlbum1.Visible = false;
            // 
            // btnNoResultStartOrganize
            // 
            this.btnNoResultStartOrganize.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNoResultStartOrganize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(166)))), ((int)(((byte)(1)))));
            this.btnNoResultStartOrganize.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(174)))), ((int)(((byte)(174)))));
            this.btnNoResultStartOrganize.FlatAppearance.BorderSize = 0;
            this.btnNoResultStartOrganize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNoResultStartOrganize.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnNoResultStartOrganize.ForeColor = System.Drawing.Color.Black;
            this.btnNoResultStartOrganize.Location = new System.Drawing.Point(327, 369);
            this.btnNoResultStartOrganize.Name = "btnNoResultStartOrganize";
            this.btnNoResultStartOrganize.Size = new System.Drawing.Size(237, 50);
            this.btnNoResultStartOrganize.TabIndex = 35;
            this.btnNoResultStartOrganize.Text = "label1";
            this.btnNoResultStartOrganize.UseVisualStyleBackColor = false;
            this.btnNoResultStartOrganize.Visible = false;
            this.btnNoResultStartOrganize.Click += new System.EventHandler(this.btnNoResultStartOrganize_Click);
            // 
            // ucResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.btnNoResultStartOrganize);
            this.Controls.Add(this.lblNoResult);
            this.Controls.Add(this.imageListView1);
            this.Controls.Add(this.ucAddPhotosToAlbum1);
            this.Controls.Add(this.pnlNoResult);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucResult";
            this.Size = new System.Drawing.Size(887, 651);
            this.pnlNoResult.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        void ResumeImageListViewLayout1() { imageListView1.ResumeLayout(); }
        void ResumeImageListViewLayout2() { imageListView1.ResumeLayout(); }
        void ResumeImageListViewLayout3() { imageListView1.ResumeLayout(); }

        #endregion

        private void UpdateMiddleItemAfterScroll()
        {
            try
            {
                   ControlExtensions.UIThread(AppForms.oOptions.oResult.imageListView1, delegate
                   {
                    // The photo in the middle of the view is remembered, so the view comes back to it.
                    string SelectedID = AppForms.oOptions.oResult.imageListView1.GetMiddleItem();
                    if(!String.IsNullOrWhiteSpace(SelectedID))
                    {
                        ScrollToItem = SelectedID;
                    }
                }
                );
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Web@imageListView1_Scrolled", ex, false);
            }
        }
    }
}
