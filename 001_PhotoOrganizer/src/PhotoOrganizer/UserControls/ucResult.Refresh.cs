/*
 * Refreshes the result control's photo grid from the global item list, shows either the duplicate
 * table or the grid, and restores a pending scroll position; the helpers switch view, record
 * marked images, empty the table and toggle check boxes. RefreshMethod clears and refills the grid
 * inside a suspended layout that its finally block resumes. It then shows the header and help form
 * for the current view before choosing which list to show. Scroll targets come from two places:
 * the control's ScrollToItem, consumed on the UI thread in Details view, and the global
 * cGlobal.ScrollToItem, consumed afterwards.
 */
using BrightIdeasSoftware;
using Manina.Windows.Forms;
using PhotoOrganizer.UserControls;
using PhotoOrganizerCore;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.DataSources;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    public partial class ucResult : UserControl
    {
        /// <summary>
        /// Errors anywhere in the refresh are logged, not rethrown, so a failed refresh leaves
        /// whatever items were already added.
        /// </summary>
        void RefreshMethod()
        {
            try
            {
                if (AppForms.oOptions.oResult.imageListView1.Items.Count > 0)
                    AppForms.oOptions.oResult.imageListView1.Items.Clear();

                this.imageListView1.SuspendLayout();

                // Items are appended after the clear, so the grid holds just the global list;
                // without the clear each refresh would repeat the items.
                AppForms.oOptions.oResult.imageListView1.Items.AddRange(cGlobal.ImageItemsList.ToArray());

                AppForms.oOptions.oResult.ShowResultHeader();

                AppForms.oOptions.oResult.ofrmHelp_oOpenForm_CloseMe_Event(cGlobal.CurrentView);

                // The duplicate table stands over the grid while the duplicate header's table view
                // is chosen.
                bool bTableView = AppForms.oOptions.progressType == ProgressType.ScanDuplicates && cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView;
                // Visibility is set in both branches, so leaving the table view hides the table
                // again. Example: a duplicate scan shown in another view gives false, so the table
                // hides and the grid tiles are refreshed instead.
                AppForms.oOptions.oResult.ResultObjectListView.Visible = bTableView;
                if (bTableView)
                {
                    AppForms.oOptions.oResult.ResultObjectListView.BringToFront();
                    AppForms.oOptions.oResult.ResultObjectListView.RefreshResults();
                }
                else if (AppForms.oOptions.progressType == ProgressType.ScanDuplicates)
                {
                    // The grid's tiles show the marks made meanwhile (in the table as well).
                    AppForms.oOptions.oResult.RefreshImageListView(true);
                }

                if (this.imageListView1.CurrentView == PhotoOrganizerView.Details ||
                   this.imageListView1.CurrentView == PhotoOrganizerView.Calendar ||
                   this.imageListView1.CurrentView == PhotoOrganizerView.TwoMonthsCalendar)
                {
                    // Any of the three date-based views marks moments as loaded, but only Details
                    // consumes the control's pending scroll target.
                    bMomentsLoaded = true;
                    if (this.imageListView1.CurrentView == PhotoOrganizerView.Details)
                    {
                        if (ScrollToItem != "")
                        {
                            // The scroll runs through UIThread, and the finally block clears
                            // ScrollToItem even when scrolling throws, so a bad target is tried
                            // only once.
                            AppForms.oOptions.oResult.UIThread(() =>
                            {
                                try
                                {
                                    this.imageListView1.ScrollToItem(ScrollToItem);
                                }
                                catch (Exception ex)
                                {
                                    cGlobalSettings.oLogger.WriteLogException("imageListView1.ScrollToItem Error", ex);
                                }
                                finally
                                {
                                    ScrollToItem = "";
                                }
                            });
                        }
                    }
                }

                // The global target is cleared right after scrolling and the selection is emptied,
                // so the item is brought into view without staying selected.
                if (!string.IsNullOrEmpty(cGlobal.ScrollToItem))
                {
                   
                    this.imageListView1.ScrollToItem(cGlobal.ScrollToItem);
                    cGlobal.ScrollToItem = null;
                    this.imageListView1.SelectedItems.Clear();
                }
              
            }

            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RefreshMethod Error", ex);
            }
            finally
            {
                // Runs in finally so the layout is resumed even when the refresh fails part way.
                AppForms.oOptions.oResult.imageListView1.ResumeLayout();
            }
        }

        private void ShowFlowLayoutViewItemToUser()
        {
            try
            {
                this.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.FlowLayout;
                this.imageListView1.ImageNameFont = cGlobal.AppFontBigRegular;
                ShowImageListViewItemToUser(null, 1, true, true, "", "", true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ShowFlowLayoutViewItemToUser Error", ex);
            }
        }
        /// <summary>
        /// Adds a marked image's path and EXIF id to the list's auto-mark list as a side effect;
        /// the result is true for every pair, whether marked or not.
        /// </summary>
        private bool GetItemChecked(KeyValuePair<int, cImageFileInfo> x)
        {
            if (x.Value.isMark)
            {
                this.imageListView1.AutoMarkImageList.Add(x.Value.fileItem.FullPath, x.Value.exifInfo.FileExifId);
            }
            return true;
        }


        /// <summary>
        /// Replaces the table's data source with one over an empty list, which empties the table;
        /// nothing happens when it already has no rows, and a failed swap is ignored.
        /// </summary>
        private void UpdateObjectListView()
        {
            if (this.ResultObjectListView.ObjectListView1.Items.Count > 0)
            {
                try
                {
                    this.ResultObjectListView.ObjectListView1.VirtualListDataSource = new ImageFileVirtualListDataSource(this.ResultObjectListView.ObjectListView1, new List<cImageFileInfo>());
                }
                catch (Exception)
                {

                }
            }
        }
        private void OnLoadTestMethod()
        {
            try
            {
                // Blocks the calling thread for one second before checking every item in the grid.
                Thread.Sleep(1000);
                this.imageListView1.CheckAll();

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("OnLoadTestMethod Error", ex);
            }
        }

        /// <summary>
        /// Suspends layout of the whole control; pair each call with ResumeDrawing.
        /// </summary>
        private void SuspendDrawing()
        {
            this.SuspendLayout();
        }

        private void ResumeDrawing()
        {
            this.ResumeLayout();
        }
        /// <summary>
        /// Check boxes are always turned on; the album panel is hidden in the add-to-album view,
        /// where a new empty album replaces the temporary selection, and shown in every other view.
        /// </summary>
        private void UpdateShowCheckBoxs()
        {
            this.imageListView1.ShowCheckBoxes = true;
                if (this.imageListView1.CurrentView == PhotoOrganizerView.AddPhotosToAlbum)
                {
                    this.ucAddPhotosToAlbum1.Visible = false;
                    cGlobal.TempSelectedAlbum = new cAlbum();
                    
                }
                else
                {
                    this.ucAddPhotosToAlbum1.Visible = true;
                    

                }
             
           
        }

        /// <summary>
        /// Pairs a moment's title with its item count.
        /// </summary>
        private class cMomentInfo
        {
            public int ItemCount;
            public string Title;
        }
    }
}
