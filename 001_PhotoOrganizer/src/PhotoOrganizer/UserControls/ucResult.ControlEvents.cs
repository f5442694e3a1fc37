/*
 * Handles the results control's buttons, context-menu commands and thumbnail option icons. Most
 * commands act on the cImageFileInfo held in cmsResult.Tag or on imageListView1's current
 * selection. They change the shared cGlobal.listImageFileInfo and grouping data, send the changes
 * to the database through SelectionAssistant, and then refresh counts and the grid. Auto-marking
 * and group merging hold AutoMarkLock's write lock for their whole run. Deletion runs on its own
 * thread: it walks the duplicate groups, removes marked files from the shared dictionary and from
 * each group's child keys, and reports progress as it goes. The button and menu click handlers log
 * exceptions through cGlobalSettings.oLogger instead of letting them escape.
 */
using PhotoOrganizer.Forms;
using photo.ClassDictionary;
using QuareRel;

namespace PhotoOrganizer.UserControls
{
    using Manina.Windows.Forms;
    using PhotoOrganizerCore;
    using PhotoOrganizer.Sqlite;
    using QuareRel.Engine;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Linq.Expressions;
    using Forms = System.Windows.Forms;

    public partial class ucResult : UserControl
    {
        #region Event handler for all controls

        /// <summary>
        /// Re-marks the duplicate groups, writes the marks to the database and redraws the grid,
        /// all while holding AutoMarkLock's write lock.
        /// </summary>
        private void btnAutoMarkToday_Click(object sender, EventArgs e)
        {
            try
            {
                // The lock is taken inside the try, so the finally block always releases it, even
                // when an earlier step throws.
                AutoMarkLock.EnterWriteLock();
                Cursor.Current = Cursors.WaitCursor;

                SelectionAssistant.GetProtectedFolderExcludeQuery();

                cGlobal.ProtectedFolderIds.Distinct();

                SelectionAssistant sel = new SelectionAssistant();

                // The steps run in order: marks change in memory, the list is written to the
                // database, and only then are counts read back from the database for the group
                // currently filtered.
                DuplicateMarker.UpdateGroupMarks(this.ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateDBFromList(false);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(this.ResultObjectListView.DuplicateGroupFileIDFiltered);


                cGlobal.listImageFileInfo.Where(o => o.Value.isMark).Count();

                // Old check boxes are cleared before the refresh, so the grid shows only the new
                // marks.
                imageListView1.UncheckAll();
                RefreshImageListView(true);

 

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // ProtectedFolderIds is reset in the finally block, so a later run starts from
                // null whether this one finished or failed.
                cGlobal.ProtectedFolderIds = null;
                // This pairs with EnterWriteLock above and is reached on every path out of the
                // method.
                AutoMarkLock.SafeExitWriteLock();

            }
        }
        /// <summary>
        /// Narrows the result grid to the group of the thumbnail whose context menu was opened.
        /// </summary>
        private void btnGroupClose_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                cImageFileInfo item = cmsResult.Tag as cImageFileInfo;
                // Builds the filter from the enum member's name and the group number, for example
                // "GroupNumber = 5" for group 5.
                ResultObjectListView.queryFilters = string.Format("{0} = {1}", SqliteEnums.DupImageFileLogColumnsName.GroupNumber, item.groupNumber);
                ResultObjectListView.DuplicateGroupFileIDFiltered = item.groupNumber;

                // The member keys come from arrAllFilesGrouping at the item's
                // DuplicatesGroupIndex, not from the database, and their count fills the "Member
                // found" caption.
                IEnumerable<int> guys = cGlobal.arrAllFilesGrouping.ElementAt(item.DuplicatesGroupIndex).childrenKey;
                ShowImageListViewItemToUser(guys, item.groupNumber, true, true, "Group: " + item.groupNumber,
                                           "Member found: " + guys.Count(), true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Clears the single-group filter set by btnGroupClose_Click: the filtered id goes to 0 and
        /// the query filter to empty. Counts are then refreshed and the groups are redrawn.
        /// </summary>
        private void btnGroupDone_Click(object sender, EventArgs e)
        {
            try
            {
                ResultObjectListView.DuplicateGroupFileIDFiltered = 0;
                ResultObjectListView.queryFilters = string.Empty;
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(-1);
                objScanPhotos_onGroupCreated(0.99f, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }

        }
        /// <summary>
        /// Opens the right-clicked photo by handing its full path to Process.Start. Nothing happens
        /// when the tag is not a cImageFileInfo or the file no longer exists.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag ==null || !(cmsResult.Tag is cImageFileInfo))
                    {
                        return;
                    }
                cImageFileInfo image = cmsResult.Tag as cImageFileInfo;

                if (System.IO.File.Exists(image.fileItem.FullPath))
                {
                    System.Diagnostics.Process.Start(image.fileItem.FullPath);
                }
            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
        }
        /// <summary>
        /// Shows the right-clicked photo in Explorer. There are three outcomes: a window with the
        /// file selected, only its folder, or a message box when neither the file nor the folder is
        /// there.
        /// </summary>
        private void btnOpenWIthExplorer_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo image = cmsResult.Tag as cImageFileInfo;
                // The folder is worked out before the checks, so a deleted file can still fall
                // back to opening its folder.
                string direct = Path.GetDirectoryName(image.fileItem.FullPath);

                if (File.Exists(image.fileItem.FullPath))
                {
                     // Explorer's "/select," switch with the quoted path opens the containing
                     // folder with that file highlighted.
                     System.Diagnostics.Process.Start(new ProcessStartInfo
                    {
                        FileName = "explorer",
                        UseShellExecute = true,
                        Verb = "open",
                        Arguments = string.Format("/select, \"{0}\"", image.fileItem.FullPath)
                    });

                }
                else if (Directory.Exists(direct))
                {
                    System.Diagnostics.Process.Start(new ProcessStartInfo
                    {
                        FileName = direct,
                        UseShellExecute = true,
                        Verb = "open"
                    });
                }
                else
                {
                    // This is reached only when both the file and its folder are missing.
                    MessageBoxEx.Show(cResourceManager.LoadString("TextSelectedDirectoryIsNotAvailable"),
                                                     cGlobal.GetProductName(),
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Asterisk);
                }


            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
        }

        /// <summary>
        /// Opens the system properties view for the right-clicked photo, but only when the file is
        /// still on disk.
        /// </summary>
        private void ShowFileProperties(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo image = cmsResult.Tag as cImageFileInfo;
                if (File.Exists(image.fileItem.FullPath))
                {
                    AppFunctions.ShowFileProperties(image.fileItem.FullPath);
                }

            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
        }
        /// <summary>
        /// Toggles the lock of the right-clicked photo, then applies the new state to every
        /// selected thumbnail and saves it.
        /// </summary>
        private void Lock_CheckedChanged(object sender, EventArgs e)
        {
            List<int> selectedIndexes = null;
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                
                cImageFileInfo thumbnailInfo = cmsResult.Tag as cImageFileInfo;
                // The clicked item flips state. AppForms.oOptions.LockedItems is kept in step, and
                // the Contains checks stop the same key being added twice.
                if (thumbnailInfo.isLocked)
                {
                    thumbnailInfo.isLocked = false;
                    if (AppForms.oOptions.LockedItems.Contains(thumbnailInfo.key))
                        AppForms.oOptions.LockedItems.Remove(thumbnailInfo.key);
                }
                else
                {
                    thumbnailInfo.isLocked = true;
                    if (!AppForms.oOptions.LockedItems.Contains(thumbnailInfo.key))
                        AppForms.oOptions.LockedItems.Add(thumbnailInfo.key);
                }
                // When nothing is selected, only the in-memory flag and LockedItems change; the
                // database call and count refresh below are skipped.
                if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                {
                    selectedIndexes = new List<int>();
                    int i = 0;
                    while (i < imageListView1.SelectedItems.Count)
                    {
						var itemId = Convert.ToInt32(imageListView1.SelectedItems[i].Tag);
						// Each selected item takes the clicked item's new state, not its own
						// toggled value.
						if (thumbnailInfo.isLocked)
                        {
                            cGlobal.listImageFileInfo[itemId].isLocked = true;
                            // A locked photo is unmarked, unchecked and disabled, so marking and
                            // deletion leave it alone.
                            cGlobal.listImageFileInfo[itemId].isMark = false;
                            if (imageListView1.SelectedItems[i].Checked)
                            {
                                imageListView1.SelectedItems[i].Checked = false;
                            }

                            imageListView1.SelectedItems[i].Enabled = false;

                            if (!AppForms.oOptions.LockedItems.Contains(itemId))
                            {
                                AppForms.oOptions.LockedItems.Add(itemId);
                            }
                        }
                        else
                        {
                            cGlobal.listImageFileInfo[itemId].isLocked = false;
                            // Unlocking enables the thumbnail again but leaves its mark state
                            // unchanged.
                            imageListView1.SelectedItems[i].Enabled = true;

                            if (AppForms.oOptions.LockedItems.Contains(itemId))
                            {
                                AppForms.oOptions.LockedItems.Remove(itemId);
                            }
                            i++;
                        }

                        selectedIndexes.Add(itemId);
                    }

                    // The locked flag becomes 1 or 0 for the clicked item and the selected items
                    // changed here.
                    selectedIndexes.Add(thumbnailInfo.key);
                    // For example, if the clicked item ends up locked, 1 is passed with the keys
                    // of the selected items plus the clicked key.
                    SelectionAssistant.LockUnLockFiles((thumbnailInfo.isLocked ? 1 : 0), selectedIndexes);

                    SelectionAssistant.UpdateAndShowDuplicateCountFromDB(this.ResultObjectListView.DuplicateGroupFileIDFiltered);

                }
            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            finally
            {
                // The list is cleared and released in the finally block on every path, including
                // the early return.
                if(selectedIndexes!=null)
                selectedIndexes.Clear();
                selectedIndexes = null;
			}
          
        }
        private void btnAddFolderToProtect_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }

                cImageFileInfo thumbnailInfo = cmsResult.Tag as cImageFileInfo;
                // GetDirectoryName is applied to folderPath, so the parent of that path is
                // protected; addProtectedFolder lower-cases it with a trailing separator so the
                // comparison ignores case and separators (the real case finds the folder on disk).
                string folderToProtect = FileFunctions.AddBackSlash(Path.GetDirectoryName(thumbnailInfo.folderPath)).Trim();
                // The mark-files form is created when it is null and kept on AppForms.oOptions, so
                // later calls reuse the same instance.
                if (AppForms.oOptions.oFormMarkFiles == null)
                    AppForms.oOptions.oFormMarkFiles = new FormMarkFiles();
                // The arguments 1 and true are passed as they stand to addProtectedFolder.
                AppForms.oOptions.oFormMarkFiles.addProtectedFolder(folderToProtect, 1, true);
            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
        }

      
       
        /// <summary>
        /// Rotates the right-clicked photo to the left on a new thread, so the click returns at
        /// once.
        /// </summary>
        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.cmsResult.Tag == null || !(this.cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo image = this.cmsResult.Tag as cImageFileInfo;
                // The catch below covers only starting the thread; an exception thrown inside
                // FRotate.rotate runs on the new thread and does not reach it.
                new Thread(() =>
                {
                    FRotate oFRotate = new FRotate();
                    oFRotate.rotate("L", image);
                }).Start();
            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
        }
        /// <summary>
        /// Merges the groups of the selected thumbnails into the group of the first selected
        /// thumbnail.
        /// </summary>
        private void btnRefine_Click(object sender, EventArgs e)
        {
            List<int> selectedIndiceGroup = null;
            int selectedIndiceOther = -1;
            try
            {
                AutoMarkLock.EnterWriteLock();
                try
                {
                    selectedIndiceGroup = new List<int>();
                    // Example: selected items in groups 4, 7, 4 and 9 give target 4. After
                    // Distinct and removal of the target, 7 and 9 remain to merge into 4.
                    selectedIndiceGroup = imageListView1.SelectedItems.Select(o => Convert.ToInt32(o.group)).ToList();

                    // With no selection the target stays -1. The list is then empty, so the method
                    // returns before any merge.
                    if (selectedIndiceGroup.Count > 0)
                    {
                        selectedIndiceOther = selectedIndiceGroup[0];
                    }

                    selectedIndiceGroup = selectedIndiceGroup.Distinct().ToList();

                    if (selectedIndiceGroup.Contains(selectedIndiceOther))
                        selectedIndiceGroup.Remove(selectedIndiceOther);
                }
                catch (Exception ex)
                {
                    // If reading the selection fails, the error is logged and the empty list from
                    // the line above remains, so the count check below returns early.
                    cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
                }

                if (selectedIndiceGroup.Count <= 0)
                {
                    // One selected group, or none, leaves nothing to merge; the finally block
                    // still releases the lock.
                    return;
                }

                // The database merge runs on a task, while CompareGroups and the redraw run
                // straight away on this thread using the same list and target.
                Task.Factory.StartNew(o => SelectionAssistant.MergeGroups(o as List<int>, selectedIndiceOther), selectedIndiceGroup);
                // The grid and the table show the merged group at once.
                DuplicateMarker.CompareGroups(selectedIndiceGroup, selectedIndiceOther);
                objScanPhotos_onGroupCreated(0.99f, true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            finally
            {
                AutoMarkLock.SafeExitWriteLock();
              
            }
        }
		#endregion

		#region Public Function

		/// <summary>
		/// Returns the Tag of each selected thumbnail unboxed as an int, which is the key into
		/// cGlobal.listImageFileInfo.
		/// </summary>
		public List<int> GetImageListViewSelectedIndices()
        {
            List<int> selectedIndiceGroup = null;
            try
            {
                selectedIndiceGroup = new List<int>();
                selectedIndiceGroup.AddRange(imageListView1.SelectedItems.Select(o => (Int32)o.Tag));
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            // The list is created before the selection is read, so callers get a list rather than
            // null, even after a logged exception.
            return selectedIndiceGroup;
        }
        /// <summary>
        /// Returns each group number that appears among the selected thumbnails once, converted
        /// from the item's group value with Convert.ToInt32.
        /// </summary>
        public List<int> GetDistinctGroupsSelected()
        {
            List<int> distinctGroup = null;
            try
            {
                distinctGroup = new List<int>();
                distinctGroup.AddRange(imageListView1.SelectedItems.Select(o => Convert.ToInt32(o.group)));
                distinctGroup = distinctGroup.Distinct().ToList();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            return distinctGroup;
        }
        #endregion

        #region Private Function

        #endregion


        /// <summary>
        /// Runs startDeleteFiles on a new named thread, so the caller, usually the UI thread, does
        /// not wait for the deletion.
        /// </summary>
        public void startDeleting(bool RemoveFromPhotoListOnly)
        {
            Thread thdStartDeleting = new Thread(new ThreadStart(() => startDeleteFiles(RemoveFromPhotoListOnly)));
            thdStartDeleting.Name = "UI - startDeleteFiles()";

            thdStartDeleting.Start();
        }

        /// <summary>
        /// Deletion is allowed for a registered, unexpired copy. Otherwise it is allowed only while
        /// the trial count in RegistryTool.totalFileDeleted is below cGlobal.maxTrialDeleteLimit.
        /// </summary>
        public bool allowToDelete()
        {
            if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
            {

                return true;
            }
            // startDeleteFiles checks this again before each file, so a run stops at
            // maxTrialDeleteLimit.
            if (RegistryTool.totalFileDeleted < cGlobal.maxTrialDeleteLimit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks every non-empty duplicate group and deletes its marked files from disk and from
        /// the shared lists. It stops when cGlobal.abortNow is set or the delete allowance runs
        /// out.
        /// </summary>
        private void startDeleteFiles(bool RemoveFromPhotoListOnly)
        {
            List<int> deletedFiles = new List<int>();
            try
            {
                if (!allowToDelete())
                {
                    return;
                }

                // This runs on a worker thread, so the cursor change is sent through UIThread.
                this.UIThread(() => this.Cursor = System.Windows.Forms.Cursors.WaitCursor);

                string ProcessingText = cResourceManager.LoadString("TextProgressDelete");
                string ProcessingTextCount = cResourceManager.LoadString("TextProgressDeleteCount");

                // This is a deferred LINQ query. It is evaluated again for Count, for the foreach,
                // and for the check after the loop, each time against the current child lists.
                var distinctGroup = cGlobal.arrAllFilesGrouping.Where(o => o.childrenKey.Count > 0);
                long totalCount = distinctGroup.Count();
                long currentCount = 0, processed = 0, deleteCount = 0;
                // The count text reads "{0} of {1}": files deleted of the files marked.
                long markedCount = cGlobal.listImageFileInfo.Count(p => p.Value.isMark);
                showProcessProgress(ProcessingText, 0, string.Format(ProcessingTextCount, deleteCount, markedCount), string.Empty);
                foreach (cDuplicatesGroup ang in distinctGroup)
                {

                    // abortNow is checked before each group and before each file, so a stop
                    // request takes effect within one file.
                    if (cGlobal.abortNow)
                    {
                        break;
                    }
                    currentCount++;
                    List<int> deletedKeysFromList = null;
                    foreach (int key in ang.childrenKey)
                    {
                        if (cGlobal.abortNow)
                        {
                            break;
                        }
                        processed++;
                        cImageFileInfo fileInfo = null;
                        // Only marked files are deleted; unmarked members stay in the group.
                        if (cGlobal.listImageFileInfo[key].isMark)
                        {
                            if (deletedKeysFromList == null)
                            {
                                deletedKeysFromList = new List<int>();
                            }
                            // If the allowance runs out mid-group, the inner loop stops. Each
                            // later group then stops again at its first marked file.
                            if (!allowToDelete())
                            {
                                break;
                            }

                            deleteCount++;

                            fileInfo = null;

                            // This finds the group index by scanning every entry of
                            // listImageFileInfo for the matching key.
                            int DeletedFileDuplicatesGroupingKey = cGlobal.listImageFileInfo.Where(o => o.Value.key == key).Select(o => o.Value.DuplicatesGroupIndex).FirstOrDefault();
                            deletedFiles.Add(DeletedFileDuplicatesGroupingKey);


                            // The entry leaves the shared dictionary before the disk delete. The
                            // trial counter rises only when DeleteFileOperation returns SUCCESS.
                            cGlobal.listImageFileInfo.TryRemove(key, out fileInfo);
                            if (fileInfo != null)
                            {
                                if (Recycle.DeleteFileOperation(fileInfo.fileItem.FullPath) == eFuncRetVal.SUCCESS)
                                    RegistryTool.totalFileDeleted++;
                            }
                            deletedKeysFromList.Add(key);
                        }

                        // Progress is posted on every ninth file visited, and only when that file
                        // was just removed. The percentage counts groups: 3 of 12 groups done
                        // gives 25.
                        if (processed % 9 == 0 && fileInfo != null)
                        {
                            int progressPercentage = (int)((currentCount * 100) / totalCount);

                            if (progressPercentage > 100)
                            {
                                progressPercentage = 100;
                            }

                            showProcessProgress(ProcessingText, progressPercentage, string.Format(ProcessingTextCount, deleteCount, markedCount), fileInfo.fileItem.FullPath);
                        }
                    }

                    // Removed keys are taken out of the group only after the inner foreach ends,
                    // because changing childrenKey while it is being enumerated would invalidate
                    // the enumerator.
                    if (deletedKeysFromList != null && deletedKeysFromList.Count > 0)
                    {
                        foreach (int deletedkey in deletedKeysFromList)
                        {
                            ang.childrenKey.Remove(deletedkey);
                        }
                    }

                }


                // The re-run query sees the child lists after removal. If any group still has
                // members the grid is redrawn as a duplicate scan; otherwise tree node 8 is
                // selected.
                if (distinctGroup.Where(o => o.childrenKey.Count > 0).Count() > 0)
                {
                    AppForms.oOptions.progressType = ProgressType.ScanDuplicates;
                    objScanPhotos_onGroupCreated(0.99f, true);
                }
                else
                {
                    AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                }

               
            }
            catch (Exception ex)
            {
               cGlobalSettings.oLogger.WriteLogException(ExceptionType.UC.ToString(), ex);
            }
            finally
            {
                // Whether the run finished, stopped or threw, the cursor is restored and progress
                // is reported as done at 100.
                this.UIThread(() => this.Cursor = System.Windows.Forms.Cursors.Default);
                showProcessProgress(cResourceManager.LoadString("TextDone"), string.Empty, false, 100);
            }
        }


        /// <summary>
        /// The delete run's progress, shown as the loading progress: title, the count text and a
        /// percentage.
        /// </summary>
        private void showProcessProgress(string sTitle, int iPercentage, string sCountText, string sCurrentFile)
        {
            // sCurrentFile is accepted but not passed on; only the title, count text and
            // percentage reach UpdateProgressStatus, and the run is never flagged complete here.
            UpdateProgressStatus(sTitle, sCountText, false, iPercentage);
        }

        /// <summary>
        /// This overload passes completeProcess through, which the delete run uses to end its
        /// progress display.
        /// </summary>
        private void showProcessProgress(string sTitle, string sCaption, bool completeProcess, int howmuchworkcompleted)
        {
            UpdateProgressStatus(sTitle, sCaption, completeProcess, howmuchworkcompleted);
        }

        /// <summary>
        /// The photo whose options menu opens becomes the only selected one.
        /// </summary>
        private void HightLightOption(ImageListViewItem item)
        {
            imageListView1.ClearSelection();
            if (item != null)
                item.Selected = true;
        }

        /// <summary>
        /// Opens the add-photos bar over the results while photos are being picked for an album
        /// (from Create album until the bar's add or cancel); the duplicate header asks for it too.
        /// </summary>
        private void openNow()
        {
            if (!AppForms.oOptions.oOptionsTree.CreateAlbumIconClicked)
            {
                return;
            }
            ucAddPhotosToAlbum1.Visible = true;
            ucAddPhotosToAlbum1.BringToFront();
            ucAddPhotosToAlbum1.SetAddOrContinueButtonText();
        }

        /// <summary>
        /// Sends openNow through UIThread, so a worker thread can call it.
        /// </summary>
        public void showAddPhotosBar()
        {
            this.UIThread(() => this.openNow());
        }

        private void ucResult_MouseClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// While the backup queue window is visible, focus stays where it is; otherwise it returns
        /// to this control.
        /// </summary>
        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (AppForms.oOptions.ofrmBackupQueue != null && AppForms.oOptions.ofrmBackupQueue.Visible)
            {
                return;
            }
            this.Focus();
        }

        /// <summary>
        /// Shows the menu for the clicked options icon. The menu form and its placement depend on
        /// which view the list is showing.
        /// </summary>
        public void imageListView1_ItemOptionsIconClick(object sender, ItemEventOptionsMenuArgs e)
        {
            switch (imageListView1.CurrentView)
            {
                case PhotoOrganizerView.ThumbnailDuplicate:  //Thumbnail Group View
                    {
                        HightLightOption(e.Item);
                        // The menu's left edge starts 30 px left of the thumbnail's right edge,
                        // and its top sits just below the thumbnail, offset by the form position,
                        // the left panel width and the header height.
                        Point location = new Point(AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + e.Item.boundLocationX + e.Item.ImageListView.ThumbnailSize.Width - 30, AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + e.Item.boundLocationY + e.Item.ImageListView.ThumbnailSize.Height);
                        // If the menu would pass the list's bottom edge, it moves up. Example:
                        // limit 700, Y 650, height 100 gives Y = 650 - (750 - 705) = 605, so its
                        // bottom ends 5 px past the limit.
                        if ((location.Y + oOptionsImages.Height) > (AppForms.oOptions.Location.Y + imageListView1.Height + imageListView1.Location.Y))
                        {
                            location.Y = location.Y - (location.Y + oOptionsImages.Height - (AppForms.oOptions.Location.Y + imageListView1.Height + imageListView1.Location.Y + 5));
                        }
                        // The same rule applies on the right: the menu's right edge ends 5 px past
                        // the list's right edge, measured from the form's left plus the panel and
                        // list widths.
                        if ((location.X + oOptionsImages.Width) > (AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + imageListView1.Width))
                        {
                            location.X = location.X - (location.X + oOptionsImages.Width - (AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + imageListView1.Width + 5));
                        }

                        // The same oOptionsImages form is reused for each call. It is owned by the
                        // main form, shown with it as owner and then activated.
                        oOptionsImages.Owner = AppForms.oOptions;
                        oOptionsImages.Location = location;
                        oOptionsImages.Show(AppForms.oOptions);
                        oOptionsImages.Activate();
                        break;
                    }
                // An album tile and an album's photo get the album menus (frmOptionsAlbum,
                // frmOptionsAlbumImages) under the icon.
                case PhotoOrganizerView.Albums:
                case PhotoOrganizerView.AlbumImages:
                    HightLightOption(e.Item);
                    OpenOptionMenu(e.Location, e.Item);
                    break;
                case PhotoOrganizerView.Details:     //grouping photo
                case PhotoOrganizerView.Thumbnails: //Photo list view
                case PhotoOrganizerView.Gallery:   //Other type photo list view
                    {
                        HightLightOption(e.Item);
                        // As in the duplicate view, this position adds the main form location, so
                        // it is in screen coordinates.
                        Point location = new Point(AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + e.Item.boundLocationX + e.Item.ImageListView.ThumbnailSize.Width - 30, AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + e.Item.boundLocationY + e.Item.ImageListView.ThumbnailSize.Height);
                        // Here the bottom limit includes the header height. Example: limit 700, Y
                        // 650, height 100 gives Y = 650 - (100 - 50) = 600, so the menu's bottom
                        // lands exactly on the limit.
                        if ((location.Y + oOptionsMenu.Height) > (AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + imageListView1.Height + imageListView1.Location.Y))
                        {
                            location.Y = location.Y - ((oOptionsMenu.Height) - (AppForms.oOptions.Location.Y + AppForms.oOptions.mainBorder.GetHeaderPanel.Height + imageListView1.Height + imageListView1.Location.Y - (location.Y)));
                        }
                        // On the right, the menu shifts left until its right edge meets the list's
                        // right edge, with no extra 5 px.
                        if ((location.X + oOptionsMenu.Width) > (AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + imageListView1.Width))
                        {
                            location.X = location.X - (oOptionsMenu.Width - (AppForms.oOptions.Location.X + AppForms.oOptions.splitContainer.Panel1.Width + imageListView1.Width - (location.X)));
                        }

                        // Unlike the duplicate view, a new frmOptionsMenu is built for each click,
                        // so the menu is tied to the clicked item.
                        oOptionsMenu = new frmOptionsMenu(e.Item);
                        oOptionsMenu.Owner = AppForms.oOptions;
                        oOptionsMenu.Location = location;
                        oOptionsMenu.Show(AppForms.oOptions);
                        oOptionsMenu.Activate();
                        break;
                    }
            }
        }
    }
}
