/*
 * Runs a photo deletion, or removal from an album, in the background as soon as the borderless
 * progress form loads, because the designer wires the form's Load event to btnConfirm_Click. The
 * constructor stores the selected keys, the mode flag and the file paths, and the background task
 * reads them. Progress-bar and label updates, the tree refresh and the result message are run
 * through UIThread. Cancel and the title close button only raise the static cancel flag for the
 * current mode on ResultViewActions, and the task's finally block lowers both flags again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizerCore;
using QuareRelWrapper;
using photo.ClassDictionary;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmPODeleteProgress : Form
    {
        /// <summary>
        /// Keys of the items to delete or remove. They are cleared and set to null once the work
        /// finishes, so a second run on this instance finds nothing to do.
        /// </summary>
        List<int> selectedkeys;
        bool removeFromAlbum = false;
        /// <summary>
        /// Filled by DeletePhotos as an out argument. Its Count is the number shown in the success
        /// and partial-success messages.
        /// </summary>
        List<int> n64;
        List<string> FilePaths;
        /// <summary>
        /// Starts as SUCCESS and is only overwritten when deleting. In album-removal mode the
        /// rescan step therefore always runs.
        /// </summary>
        eFuncRetVal result = eFuncRetVal.SUCCESS;

        /// <summary>
        /// Leaves the keys null, so the load handler skips the whole deletion step.
        /// </summary>
        public frmPODeleteProgress()
        {
            InitializeComponent();

        }

        public frmPODeleteProgress(List<int> selectedkeys, bool removeFromAlbum,  List<string> FilePaths)
        {
            InitializeComponent();

            this.selectedkeys = selectedkeys;
            this.removeFromAlbum = removeFromAlbum;
            this.FilePaths = FilePaths;
        }

        /// <summary>
        /// Called on Load, not by a button. The work runs on a task so the form can paint and take
        /// Cancel clicks meanwhile.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                
                try
                {
                    // With null or empty keys nothing is deleted, but the finally block below
                    // still runs.
                    if (this.selectedkeys != null && this.selectedkeys.Count > 0)
                    {

                        // Resets the bar to 0 of N before the work starts. For example, 5 keys
                        // shows 0/5.
                        PhotoOrganizer.AppForms.oOptions.UIThread(() => { UpdateDeleteProgress(0, this.selectedkeys.Count); });
                        // Only a real delete calls DeletePhotos. Album removal leaves result at
                        // SUCCESS and n64 unset.
                        if (!removeFromAlbum)
                        {
                            result = PhotoOrganizer.ResultViewActions.DeletePhotos(this.selectedkeys, out n64);
                        }

                        if (result == eFuncRetVal.SUCCESS)
                        {
                            // The rescan is told which mode ran, and the reverse rescan with n64
                            // is sent only for deletes.
                            PhotoOrgCommon.SendItemRescan(FilePaths, removeFromAlbum);
                            if (!removeFromAlbum)
                            {
                                PhotoOrgCommon.SendReverseItemRescan(FilePaths, n64);
                            }

                            PhotoOrganizer.AppForms.oOptions.oResultBar.ShowResultBarPanel();
                            // An empty result list switches the view to the no-photos help.
                            var lstrfd = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items.Count();
                            if (lstrfd == 0)
                            {
                                // If none we show that
                                PhotoOrganizer.AppForms.oOptions.UIThread(() => { PhotoOrganizer.AppForms.oOptions.oResult.ofrmHelp_noPhotos_Event(false); });
                            }
                        }
      
                        // Returning here still runs the finally block.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name.ToString(), ex, false);
                }
                finally
                {
                    if (!removeFromAlbum)
                    {
                        // Refreshing the library state and reporting the outcome both happen on
                        // the UI thread, and only in delete mode.
                        PhotoOrganizer.AppForms.oOptions.UIThread(() =>
                            {
                                if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items.Count() == 0)
                                {
                                    PhotoOrganizer.AppForms.oOptions.oResult.ofrmHelp_noPhotos_Event(false);
                                }
                                // Both global lookups are emptied and then refilled by reference
                                // from the logger, so they reflect the library after the deletion.
                                cGlobal.MediaFilePathToFileId.Clear();
                                cGlobal.listImageFileInfo.Clear();
                                cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);
                                // If no organized images remain, the whole tree is rebuilt and All
                                // Images is selected. Otherwise only the date nodes are rebuilt
                                // and the previous node is reselected.
                                if (cGlobal.listImageFileInfo.Count <= 0)
                                {
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.InitLoad(true);
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.CreateFolderNodes(true);
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.SelectTreeNode((int)PhotoOrganizer.cEnums.eNodeText.AllImages);
                                }
                                else
                                {
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                                    PhotoOrganizer.AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
                                }




                                // Closes the form held in oDeleteProgress before the outcome
                                // message appears.
                                PhotoOrganizer.AppForms.oOptions.Progress_Close((object)PhotoOrganizer.AppForms.oOptions.oDeleteProgress);
                                if (result == eFuncRetVal.SUCCESS)
                                {

                                    // Picks the singular or plural string from n64.Count. For
                                    // example, 1 gives PhotoDeletedSucceded and 4 gives
                                    // PhotosDeletedSucceded.
                                    if (n64.Count == 1)
                                    {
                                        PhotoOrganizer.AppForms.oOptions.showMessage(string.Format(QuareRel.Engine.cResourceManager.LoadString("PhotoDeletedSucceded"), n64.Count), "");
                                    }
                                    else
                                    {
                                        PhotoOrganizer.AppForms.oOptions.showMessage(string.Format(QuareRel.Engine.cResourceManager.LoadString("PhotosDeletedSucceded"), n64.Count), "");
                                    }
                                }
                                else if (result == eFuncRetVal.PARTIAL_SUCCESS)
                                {
                                    // Chooses by the deleted count against the selected count. For
                                    // example, 3 of 5 gives PartialPhotosDeleted with {0}=3 and
                                    // {1}=5, and 1 of 5 gives PartialMultiPhotoDeleted. When n64
                                    // holds other than one entry and one key was selected, no
                                    // branch matches and no message is shown.
                                    if (n64.Count == 1 && selectedkeys.Count() == 1)
                                    {
                                        PhotoOrganizer.AppForms.oOptions.showMessage(string.Format(QuareRel.Engine.cResourceManager.LoadString("PartialPhotoDeleted"), n64.Count, selectedkeys.Count()), "");
                                    }
                                    else if (n64.Count != 1 && selectedkeys.Count() != 1)
                                    {
                                        PhotoOrganizer.AppForms.oOptions.showMessage(string.Format(QuareRel.Engine.cResourceManager.LoadString("PartialPhotosDeleted"), n64.Count, selectedkeys.Count()), "");
                                    }
                                    else if (n64.Count == 1 && selectedkeys.Count() != 1)
                                    {
                                        PhotoOrganizer.AppForms.oOptions.showMessage(string.Format(QuareRel.Engine.cResourceManager.LoadString("PartialMultiPhotoDeleted"), n64.Count, selectedkeys.Count()), "");
                                    }
                                }
                                else if (result == eFuncRetVal.CANCEL)
                                {
                                    PhotoOrganizer.AppForms.oOptions.showMessage(QuareRel.Engine.cResourceManager.LoadString("PhotosDeletedFailed"), "");
                                }
                                else
                                {
                                    PhotoOrganizer.AppForms.oOptions.showMessage(QuareRel.Engine.cResourceManager.LoadString("PhotosDeletedFailed"), "");
                                }

                                if (selectedkeys != null)
                                {
                                    selectedkeys.Clear();
                                }

                                selectedkeys = null;
                                if (n64 != null)
                                {
                                    n64.Clear();
                                }

                                n64 = null;
                            }
                            );
                    }
                    else
                    { 
                        if (selectedkeys != null)
                         {
                             selectedkeys.Clear();
                         }

                        selectedkeys = null;
                        if (n64 != null)
                        {
                            n64.Clear();
                        }

                        n64 = null;               
                    }

                    // Lowers both cancel flags so the next delete or removal does not start
                    // already cancelled.
                    PhotoOrganizer.ResultViewActions.CancelAlbumRemove = false;
                    PhotoOrganizer.ResultViewActions.CancelDelete = false;
                    if (PhotoOrganizer.AppForms.oOptions.oDateWiseGroup != null)
                    {
                        // Marks the date-wise grouping for rebuilding after items were removed.
                        PhotoOrganizer.AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
                    }

                }
            }
            );
        }

        /// <summary>
        /// Called with the done count and the total. Maximum is set before Value so that a Value
        /// above the old Maximum is not rejected. For example, (3, 5) sets a maximum of 5 and a
        /// value of 3, and the label text comes from the mode's resource string.
        /// </summary>
        public void UpdateDeleteProgress(int Count, int TotalCount)
        {
            try
            {
                progressBar1.Maximum = TotalCount;
                progressBar1.Value = Count;
                if (removeFromAlbum)
                {
                    lblPhotosDeleteCount.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString("RemoveFromAlbum_Count"), Count, TotalCount);
                }
                else
                {
                    lblPhotosDeleteCount.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString("DeletePhotosProgress"), Count, TotalCount);
                }
            }
            catch (Exception ex)
            {
                // A failure, such as an out-of-range value, is logged and the bar stays as it was.
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name.ToString(), ex, false);
            }
        }

        /// <summary>
        /// Only raises the static cancel flag for the current mode and refreshes the result bar
        /// count. Nothing is stopped directly here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (removeFromAlbum)
            {
                PhotoOrganizer.ResultViewActions.CancelAlbumRemove = true;
            }
            else
            {
                PhotoOrganizer.ResultViewActions.CancelDelete = true;
            }
            PhotoOrganizer.AppForms.oOptions.oResultBar.UpdateItemCountOnResultBar();
        }

        /// <summary>
        /// The title close button acts exactly like Cancel and does not close the form.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            btnCancel_Click(null, null);
        }

        /// <summary>
        /// The form has no border, so the panel paints a solid outline in the title bar's green.
        /// </summary>
        private void deletephotos_progress_PaintBorder(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder
            (e.Graphics,
             this.pnlDeleteProgress.ClientRectangle,
             Color.FromArgb(89, 155, 81),
             ButtonBorderStyle.Solid);
        }
    }
}
