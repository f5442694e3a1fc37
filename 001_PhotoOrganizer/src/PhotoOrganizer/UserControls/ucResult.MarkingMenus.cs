/*
 * Builds and handles the right-click menu of the result image list for duplicate photos. A right
 * click looks up the item's cImageFileInfo record by the int key in the item's Tag, rebuilds every
 * item of cmsResult for that record, stores the record in cmsResult.Tag and shows the menu. Each
 * item's Click handler later reads the record back from that Tag. Most mark and unmark handlers
 * take the AutoMarkLock write lock, ask SelectionAssistant to change marks within
 * ResultObjectListView.DuplicateGroupFileIDFiltered, and redraw with RefreshImageListView(true),
 * releasing the lock in finally. The Opening handlers are attached for a single showing and detach
 * themselves when it fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manina.Windows.Forms;
using System.Threading;
using PhotoOrganizerCore;
using QuareRel.Engine;
using QuareRel;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    public partial class ucResult : UserControl
    {
        /// <summary>
        /// Runs its delegate on the UI thread of AppForms.oOptions through
        /// ControlExtensions.UIThread; an exception from that call is logged with the
        /// "AutoMarkThread." prefix and does not reach the event source.
        /// </summary>
        private void AutoMarkThread(object sender, EventArgs e)
        {
            try
            {
                ControlExtensions.UIThread(AppForms.oOptions, delegate
                {
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("AutoMarkThread.", ex);
            }
        }

        private void imageListView1_ItemMouseClick(object sender, ItemClickEventArgs e)
        {
            // Only right clicks are handled here; any other button leaves the menu untouched and
            // unshown.
            if (e.Buttons == MouseButtons.Right)
            {
                // The item's Tag holds the int key of its record in cGlobal.listImageFileInfo; a
                // Tag of any other type makes this cast throw.
                int fileId = (int)e.Item.Tag;
                // An unknown key, a null record or an itemtype of -1 or -2 returns before the menu
                // is rebuilt or Show is called, so these items get no menu.
                if (!cGlobal.listImageFileInfo.ContainsKey(fileId))
                    return;
                cImageFileInfo record = cGlobal.listImageFileInfo[fileId];
                if (record == null) return;
                if (record.itemtype == -2 || record.itemtype == -1)
                    return;

                if (record == null)
                {
                    cmsResult.Opening += Make_imageContextMenu_Opening;
                    return;
                }
                else
                {
                    // The items are rebuilt for this record before the one-shot Opening handler is
                    // attached, so the Show call below opens the fresh items and the handler is
                    // gone after that opening.
                    SetSelectionAssistantContextMenu(record);
                    cmsResult.Opening += Clear_imageContextMenu_Opening;
                }
                // e.Location is in imageListView1's coordinates, so the menu appears at the click
                // point.
                cmsResult.Show(imageListView1, e.Location);
            }
        }

        /// <summary>
        /// Rebuilds cmsResult from scratch for one record. Items are created with texts from
        /// cResourceManager, some filled through String.Format with the record's extension, file
        /// name or group number, and only the final AddRange puts them on the menu. An exception
        /// before that AddRange therefore leaves the menu cleared and is only logged.
        /// </summary>
        public void SetSelectionAssistantContextMenu(cImageFileInfo record)
        {
            try
            {
                cmsResult.Items.Clear();
                // Tag is the hand-off to the Click handlers below, which read it back with "as
                // cImageFileInfo"; it is overwritten on each rebuild.
                cmsResult.Tag = record;
                var markExtension = new ToolStripMenuItem(cResourceManager.LoadString("MarkExtension"));
                var markAll = new ToolStripMenuItem(cResourceManager.LoadString("MarkAll"));
                markAll.Click += btnMarkAll_Click;
                var unmarkAll = new ToolStripMenuItem(cResourceManager.LoadString("UnMarkAll"));
                unmarkAll.Click += btnUnMarkAll_Click;
                var tssep1 = new ToolStripSeparator();
                markExtension.DropDownItems.AddRange(new ToolStripItem[] { markAll, unmarkAll });

                var unmarkExtension = new ToolStripMenuItem(cResourceManager.LoadString("UnMarkExtension"));
                // Path.GetExtension keeps the leading dot, so a file named a.JPG fills the
                // placeholder with ".JPG"; the unmark and mark-by-extension handlers pass this
                // same value.
                var UnmarkThisFileExtension = new ToolStripMenuItem(String.Format(cResourceManager.LoadString("UnmarkThisFileExtension"), Path.GetExtension(record.fileItem.FullPath)));
                UnmarkThisFileExtension.Click += UnmarkThisFileExtension_Click;
                var UnmarkFilesOfSelectedFolder = new ToolStripMenuItem(cResourceManager.LoadString("UnmarkFilesInThisFolder"));
                UnmarkFilesOfSelectedFolder.Click += UnmarkFilesOfSelectedFolder_Click;
                var UnmarkFilesOfSelectedFolderTree = new ToolStripMenuItem(cResourceManager.LoadString("UnmarkFilesInTheFolderTree"));
                UnmarkFilesOfSelectedFolderTree.Click += UnmarkFilesOfSelectedFolderTree_Click;
                var tssep2 = new ToolStripSeparator();
                var UnmarkFilesFolder = new ToolStripMenuItem(cResourceManager.LoadString("UnmarkFilesDuplicateFolder"));
                UnmarkFilesFolder.Click += UnmarkFilesFolder_Click;
                unmarkExtension.DropDownItems.AddRange(new ToolStripItem[] { UnmarkThisFileExtension, UnmarkFilesOfSelectedFolder, UnmarkFilesOfSelectedFolderTree, tssep2, UnmarkFilesFolder });

                var markFolder = new ToolStripMenuItem(String.Format(cResourceManager.LoadString("MarkThisFile"), record.fileItem.FileName));
                markFolder.Click += markFolder_Click;
                // A locked record cannot be marked on its own through this item.
                markFolder.Enabled = !record.isLocked;
                var tsep = new ToolStripSeparator();
                var ctmMarkFolder = new ToolStripMenuItem(cResourceManager.LoadString("MarkFolder"));
                var ctmMarkExtensionOfSelFolder = new ToolStripMenuItem(String.Format(cResourceManager.LoadString("MarkExtensionOfSelFolder"), Path.GetExtension(record.fileItem.FullPath)));
                ctmMarkExtensionOfSelFolder.Click += ctmMarkExtensionOfSelFolder_Click;
                var ctmMarkFilesOfSelectedFolder = new ToolStripMenuItem(cResourceManager.LoadString("MarkFilesInThisFolder"));
                ctmMarkFilesOfSelectedFolder.Click += ctmMarkFilesOfSelectedFolder_Click;
                var ctmMarkFilesOfSelectedFolderTree = new ToolStripMenuItem(cResourceManager.LoadString("MarkFilesInTheFolderTree"));
                ctmMarkFilesOfSelectedFolderTree.Click += ctmMarkFilesOfSelectedFolderTree_Click;
                var tssep3 = new ToolStripSeparator();
                var ctmMarkInDuplicateFolder = new ToolStripMenuItem(cResourceManager.LoadString("MarkFilesDuplicateFolder"));
                ctmMarkInDuplicateFolder.Click += ctmMarkInDuplicateFolder_Click;
                ctmMarkFolder.DropDownItems.AddRange(new ToolStripItem[] { ctmMarkExtensionOfSelFolder, ctmMarkFilesOfSelectedFolder, ctmMarkFilesOfSelectedFolderTree, tssep3, ctmMarkInDuplicateFolder });

                var openFile = new ToolStripMenuItem(cResourceManager.LoadString("OpenThisFile"));
                openFile.Click += btnOpen_Click;
                var tssep4 = new ToolStripSeparator();
                var ctmOpenOriginal = new ToolStripMenuItem(cResourceManager.LoadString("OpenOriginal"));
                ctmOpenOriginal.Click += btnOpen_Click;
                var tssep5 = new ToolStripSeparator();
                // The group number fills the resource placeholder, so for a record in group 12 the
                // item names group 12.
                var ctmMarkAllDuplicates = new ToolStripMenuItem(String.Format(cResourceManager.LoadString("MarkAllDuplicates"), record.groupNumber));
                // Both duplicate-marking items run btnAutoMarkToday_Click; only one of them is put
                // on the menu, chosen by the filter test further down.
                ctmMarkAllDuplicates.Click += btnAutoMarkToday_Click;
                var ctmMarkFilteredDuplicates = new ToolStripMenuItem(cResourceManager.LoadString("MarkFilteredDuplicates"));
                ctmMarkFilteredDuplicates.Click += btnAutoMarkToday_Click;
                var ctmUnMarkAllDuplicates = new ToolStripMenuItem(cResourceManager.LoadString("UnMarkAllDuplicates"));
                ctmUnMarkAllDuplicates.Click += ctmUnMarkAllDuplicates_Click;
                var ctmMarkFilesHigherResolution = new ToolStripMenuItem(String.Format(cResourceManager.LoadString("MarkFilesHigherResolution"), record.fileItem.FileName));
                ctmMarkFilesHigherResolution.Click += ctmMarkFilesHigherResolution_Click;
                var tssep7 = new ToolStripSeparator();
                // The label depends on lock state and selection size: locked with more than one
                // item selected gives MarkAll, locked with one gives Unmark, unlocked with more
                // than one gives MarkSelected, unlocked with one gives MarkThisFile. All four run
                // Lock_CheckedChanged.
                var ctmMarkFilesCaseMatchFolder = new ToolStripMenuItem(record.isLocked ? imageListView1.SelectedItems.Count > 1 ? cResourceManager.LoadString("MarkAll") : cResourceManager.LoadString("Unmark") :
                     imageListView1.SelectedItems.Count > 1 ? cResourceManager.LoadString("MarkSelected") : cResourceManager.LoadString("MarkThisFile"));
                ctmMarkFilesCaseMatchFolder.Click += Lock_CheckedChanged;
                var ctmOtherCopies = new ToolStripMenuItem(cResourceManager.LoadString("OtherCopies"));
                var ctmSelectOtherCopy = new ToolStripMenuItem(cResourceManager.LoadString("OtherCopy"));
                ctmSelectOtherCopy.Click += btnGroupClose_Click;
                var ctmSendOtherCopy = new ToolStripMenuItem(cResourceManager.LoadString("SendOtherCopy"));
                ctmSendOtherCopy.Click += ctmSendOtherCopy_Click;
                ctmOtherCopies.DropDownItems.AddRange(new ToolStripItem[] { ctmSelectOtherCopy, ctmSendOtherCopy });

                // More than one selected item switches the label to DeleteAllDuplicates; the
                // handler works from every marked record in either case.
                var ctmDeleteImages = new ToolStripMenuItem(imageListView1.SelectedItems.Count > 1 ? cResourceManager.LoadString("DeleteAllDuplicates") : cResourceManager.LoadString("DeleteImage"));
                ctmDeleteImages.Click += ctmDeleteImages_Click;
                var ctmMergeDuplicate = new ToolStripMenuItem(cResourceManager.LoadString("MergeDuplicate"));
                ctmMergeDuplicate.Click += btnRefine_Click;
                // Merging is enabled only when the selection spans at least two distinct groups;
                // the count is taken anew on every rebuild.
                ctmMergeDuplicate.Enabled = (GetDistinctGroupsSelected().Count > 1);
                var tssep8 = new ToolStripSeparator();
                var ctmOpenFolder = new ToolStripMenuItem(cResourceManager.LoadString("OpenFolder"));
                ctmOpenFolder.Click += btnOpenWIthExplorer_Click;
                var ctmOpenWindow = new ToolStripMenuItem(cResourceManager.LoadString("OpenWindow"));
                ctmOpenWindow.Click += ShowFileProperties;

                // A non-empty query filter swaps the all-duplicates item for the
                // filtered-duplicates item; the other twenty entries and their order are the same
                // in both branches.
                if (!String.IsNullOrEmpty(ResultObjectListView.queryFilters))
                {
                    cmsResult.Items.AddRange(new ToolStripItem[] { markExtension, tssep1, unmarkExtension, markFolder, tsep, ctmMarkFolder, 
                    ctmMarkFilesHigherResolution, ctmUnMarkAllDuplicates, tssep4, ctmOtherCopies, ctmMarkFilesCaseMatchFolder, 
                    tssep7, ctmOpenOriginal, ctmMarkFilteredDuplicates, tssep5, ctmDeleteImages, ctmMergeDuplicate, 
                    tssep8, openFile, ctmOpenFolder, ctmOpenWindow }
                        );
                }
                else
                {
                    cmsResult.Items.AddRange(new ToolStripItem[] { markExtension, tssep1, unmarkExtension, markFolder, tsep, ctmMarkFolder, 
                    ctmMarkFilesHigherResolution, ctmUnMarkAllDuplicates, tssep4, ctmOtherCopies, ctmMarkFilesCaseMatchFolder, 
                    tssep7, ctmOpenOriginal, ctmMarkAllDuplicates, tssep5, ctmDeleteImages, ctmMergeDuplicate, 
                    tssep8, openFile, ctmOpenFolder, ctmOpenWindow }
                        );
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SetSelectionAssistantContextMenu.", ex);
            }
        }

        /// <summary>
        /// With no record under the mouse the menu does not open.
        /// </summary>
        private void Make_imageContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The handler is detached before cancelling, so the cancel applies to this opening
            // only.
            cmsResult.Opening -= Make_imageContextMenu_Opening;
            e.Cancel = true;
        }

        /// <summary>
        /// The menu opens once with the items just built; the handler takes itself off so that
        /// right clicks do not pile handlers up.
        /// </summary>
        private void Clear_imageContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cmsResult.Opening -= Clear_imageContextMenu_Opening;
            e.Cancel = false;
        }

        /// <summary>
        /// Sends the other copies of the clicked photo away: every other photo of its group is
        /// marked, so the next delete removes them and keeps this one.
        /// </summary>
        private void ctmSendOtherCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // The write lock is taken before any mark is read, and the finally releases it on
                // every path, including the two early returns.
                AutoMarkLock.EnterWriteLock();
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                if (fileinfo == null)
                    return;
                // Candidates share the clicked record's groupNumber, have a different key and are
                // not locked. For example, group 5 holding keys 10, 11 and 12 with 12 locked,
                // clicked on 10, yields [11].
                List<int> otherCopies = cGlobal.listImageFileInfo.Values.Where(o => o.groupNumber == fileinfo.groupNumber && o.key != fileinfo.key && !o.isLocked).Select(o => o.key).ToList();
                if (otherCopies.Count <= 0)
                    return;
                // After the keys are marked, the duplicate counts are recomputed for the filtered
                // group set and the list is redrawn, so the new marks and counts show together.
                SelectionAssistant.MarkIdsChecked(otherCopies, 1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);
                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmSendOtherCopy_Click", ex);
            }
            finally
            {
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Deletes the marked photos (within what the licence allows) in the delete progress
        /// window, whose cancel stops the run.
        /// </summary>
        private void ctmDeleteImages_Click(object sender, EventArgs e)
        {
            // Marked records are taken from the whole dictionary, not from the current selection
            // or view.
            List<cImageFileInfo> listMarked = cGlobal.listImageFileInfo.Values.Where(x => x.isMark).ToList();
            // Nothing opens when allowToDelete returns false or no record is marked.
            if (allowToDelete() && listMarked.Count > 0)
            {
                // Keys and full paths are projected from the same listMarked in the same order, so
                // position i in both lists refers to one file.
                AppForms.oOptions.oDeleteProgress = new TalreLinUI.PhotoOrganizerUI.Forms.frmPODeleteProgress(listMarked.Select(x => x.key).ToList(), false, listMarked.Select(x => x.fileItem.FullPath).ToList());
                AppForms.oOptions.Progress_Show(AppForms.oOptions.oDeleteProgress, true, true, true);
            }
        }

        /// <summary>
        /// Forwards to the duplicate header's auto-mark button handler, with the list view as
        /// sender and null event arguments.
        /// </summary>
        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.oResult.oDuplicateHeader.btn_autoMark_Click(imageListView1, null);
        }

        /// <summary>
        /// Opens the selection assistant with argument 2 rather than changing marks here.
        /// </summary>
        private void btnUnMarkAll_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ShowSelectionAssistant(2);
        }

        /// <summary>
        /// Unmarks the files of the filtered groups whose extension equals the clicked file's. It
        /// then runs UnmarkProtectedFolders and the count update, in that order, before redrawing,
        /// so the counts shown include both changes.
        /// </summary>
        private void UnmarkThisFileExtension_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // fileinfo is not null-checked; a missing Tag throws on the next call, and the
                // exception is logged by the catch below.
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //unmark file extension
                SelectionAssistant.MarkUnmarkOfSelectedExtension(0, Path.GetExtension(fileinfo.fileItem.FullPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                cGlobal.ProtectedFolderIds.Distinct();
                SelectionAssistant.UnmarkProtectedFolders(ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);

                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("UnmarkThisFileExtension_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // Each unmark handler resets cGlobal.ProtectedFolderIds to null in finally, so
                // this runs even when an exception occurred.
                cGlobal.ProtectedFolderIds = null;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }

        }

        /// <summary>
        /// Unmarks, within the filtered groups, the files of the clicked file's own folder. The
        /// folder path is passed after FileFunctions.AddBackSlash, followed by the same
        /// protected-folder, count and redraw steps as the extension variant.
        /// </summary>
        void UnmarkFilesOfSelectedFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Thread.Sleep(1000);
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //unmark selected terms; pass criteria as the string path to selected folder
                SelectionAssistant.MarkUnmarkFilesOfSelectedFolder(0, FileFunctions.AddBackSlash(fileinfo.folderPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                cGlobal.ProtectedFolderIds.Distinct();
                SelectionAssistant.UnmarkProtectedFolders(ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);

                RefreshImageListView(true);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("UnmarkFilesOfSelectedFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Same steps as the single-folder variant, but the criterion is
        /// MarkUnmarkFilesOfSelectedFolderTree on the same folder path.
        /// </summary>
        void UnmarkFilesOfSelectedFolderTree_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //unmark selected terms; pass criteria as the string path to selected folder tree
                SelectionAssistant.MarkUnmarkFilesOfSelectedFolderTree(0, FileFunctions.AddBackSlash(fileinfo.folderPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                cGlobal.ProtectedFolderIds.Distinct();
                SelectionAssistant.UnmarkProtectedFolders(ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);

                RefreshImageListView(true);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("UnmarkFilesOfSelectedFolderTree_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Unmarks through MarkUnmarkFilesThatDuplicateThisFolderElseWhere, using the clicked
        /// file's folder path after AddBackSlash, then runs the shared protected-folder, count and
        /// redraw steps.
        /// </summary>
        void UnmarkFilesFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //unmark selected terms
                SelectionAssistant.MarkUnmarkFilesThatDuplicateThisFolderElseWhere(0, FileFunctions.AddBackSlash(fileinfo.folderPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                cGlobal.ProtectedFolderIds.Distinct();
                SelectionAssistant.UnmarkProtectedFolders(ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);

                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("UnmarkFilesFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }

        }

        /// <summary>
        /// Marks only the clicked file, by its key. An already marked file returns at once, and the
        /// finally still resets the cursor and releases the lock.
        /// </summary>
        void markFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //mark this file
                if (cGlobal.listImageFileInfo[fileinfo.key].isMark)
                    return;
                SelectionAssistant.MarkUnmarkFileOfName(1, fileinfo.key, ResultObjectListView.DuplicateGroupFileIDFiltered);
                // The record's isMark is set here as well as through the SelectionAssistant call,
                // so the in-memory record reads marked before the redraw.
                cGlobal.listImageFileInfo[fileinfo.key].isMark = true;
                // Unlike the unmark handlers, this one does not reset cGlobal.ProtectedFolderIds
                // afterwards.
                SelectionAssistant.UnmarkProtectedFolders(ResultObjectListView.DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(ResultObjectListView.DuplicateGroupFileIDFiltered);

                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("markFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// The mark handlers from here on call one SelectionAssistant method with 1 and then
        /// redraw; they skip the UnmarkProtectedFolders and count-update steps that the unmark
        /// handlers run. Here fileinfo is read before the try, so a failure in that read is not
        /// logged.
        /// </summary>
        void ctmMarkExtensionOfSelFolder_Click(object sender, EventArgs e)
        {
            cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                //mark selected terms
                SelectionAssistant.MarkUnmarkOfSelectedExtension(1, Path.GetExtension(fileinfo.fileItem.FullPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                RefreshImageListView(true);
            }

            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmMarkExtensionOfSelFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Marks the files of the clicked file's folder within the filtered groups, using the
        /// folder path after AddBackSlash.
        /// </summary>
        void ctmMarkFilesOfSelectedFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;

                //mark selected terms
                SelectionAssistant.MarkUnmarkFilesOfSelectedFolder(1, FileFunctions.AddBackSlash(fileinfo.folderPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmMarkFilesOfSelectedFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Marks across the clicked file's folder tree within the filtered groups, using the same
        /// path form as the single-folder variant.
        /// </summary>
        void ctmMarkFilesOfSelectedFolderTree_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;

                //mark selected terms
                SelectionAssistant.MarkUnmarkFilesOfSelectedFolderTree(1, FileFunctions.AddBackSlash(fileinfo.folderPath),
                    ResultObjectListView.DuplicateGroupFileIDFiltered);
                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmMarkFilesOfSelectedFolderTree_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Marks through MarkUnmarkFilesThatDuplicateThisFolderElseWhere for the clicked file's
        /// folder.
        /// </summary>
        void ctmMarkInDuplicateFolder_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo fileinfo = cmsResult.Tag as cImageFileInfo;
                //mark selected terms
                SelectionAssistant.MarkUnmarkFilesThatDuplicateThisFolderElseWhere(1, FileFunctions.AddBackSlash(fileinfo.folderPath), ResultObjectListView.DuplicateGroupFileIDFiltered);
                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmMarkInDuplicateFolder_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Clears the clicked file's mark. It returns at once when the file is not marked;
        /// otherwise it unmarks the file by key through SelectionAssistant, sets isMark false and
        /// drops the file from the auto-mark list, all before redrawing.
        /// </summary>
        void ctmMarkFilesHigherResolution_Click(object sender, EventArgs e)
        {
            try
            {
                AutoMarkLock.EnterWriteLock();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                cImageFileInfo singlefileinfo = cmsResult.Tag as cImageFileInfo;

                //unmark this file
                if (!cGlobal.listImageFileInfo[singlefileinfo.key].isMark)
                    return;
                SelectionAssistant.MarkUnmarkFileOfName(0, singlefileinfo.key, ResultObjectListView.DuplicateGroupFileIDFiltered);
                cGlobal.listImageFileInfo[singlefileinfo.key].isMark = false;
                // AutoMarkImageList is keyed by full path and may be null; both conditions are
                // checked before Remove, so a path that was never auto-marked is skipped.
                if (AppForms.oOptions.oResult.imageListView1.AutoMarkImageList != null)
                    if (AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.ContainsKey(singlefileinfo.fileItem.FullPath))
                        AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Remove(singlefileinfo.fileItem.FullPath);
                RefreshImageListView(true);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ctmMarkFilesHigherResolution_Click", ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                PathEx.SafeExitWriteLock(AutoMarkLock);
            }
        }

        /// <summary>
        /// Forwards to the duplicate header's unmark-all handler, with this control as sender and
        /// null event arguments.
        /// </summary>
        void ctmUnMarkAllDuplicates_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.oResult.oDuplicateHeader.btn_unMarkAll_Click(this, null);
        }


    }
}
