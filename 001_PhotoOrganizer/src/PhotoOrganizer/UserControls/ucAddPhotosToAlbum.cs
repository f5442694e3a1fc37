/*
 * Runs the bar that adds photos to a new or existing album. CreateAlbum copies the chosen album
 * into cGlobal.TempSelectedAlbum on a background task and sets the bar's label. It then either
 * adds the current selection right away or shows the bar so the user can mark photos, and the Add
 * button later runs AddImagesToAlbum on another task with the marked photos. AddImagesToAlbum
 * inserts a new album (id 0) through cGlobal.sqliteLogger, drops paths an existing album already
 * holds, and hands the rest to UpdateAlbumImagesForAlbum. It then selects the album's tree node
 * and runs the cancel path to hide the bar and clear marks, so CreateAlbum must come before Add
 * because everything reads TempSelectedAlbum.
 */
namespace PhotoOrganizer.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Manina.Windows.Forms;
    using TalreLinUI.PhotoOrganizerUI.Forms;
    using TalreLinUI.PhotoOrganizerUI;
    using PhotoOrganizer;
    using PhotoOrganizer.ClassDictionary;
    using System.Threading.Tasks;
    using System.Linq;
    using BrightIdeasSoftware;
    using PhotoOrganizerCore;
    using PhotoOrganizer.CustomExtendClass;
    using photo.ClassDictionary;

    public partial class ucAddPhotosToAlbum : UserControl
    {
        #region Constructor

        public ucAddPhotosToAlbum()
        {
            InitializeComponent();
            SetControlLangulangeTexts();

        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the designer's fonts with the shared cGlobal fonts and loads both button
        /// captions from the resource strings, so the designer's "Add"/"Cancel" texts are only
        /// placeholders.
        /// </summary>
        private void SetControlLangulangeTexts()
        {
            lblSelectedPhotos.Font = cGlobal.gfntSegoeUI13;
            lblSearchStatus.Font = cGlobal.gfntSegoeUI13;
            btnAddPhotosToAlbum.Font = cGlobal.gfntSegoeUI12;
            btnCancel.Font = cGlobal.gfntSegoeUI12;

            btnAddPhotosToAlbum.Text = QuareRel.Engine.cResourceManager.LoadString("btnAdd");
            btnCancel.Text = QuareRel.Engine.cResourceManager.LoadString("btnCancel");
        }

        /// <summary>
        /// Shows the wait dialog on the UI thread and runs the add on a background task, so the UI
        /// stays responsive while albums and images are written.
        /// </summary>
        private void btnAddPhotosToAlbum_Click(object sender, EventArgs e)
        {

            // Post queues the callback until this handler returns, so the oWait form created at
            // the end of this method already exists when Progress_Show receives it. The dialog is
            // shown only when some photos are marked.
            SynchronizationContext.Current.Post(_ =>
            {
                try
                {
                    if (AppForms.oOptions.oResult.imageListView1.AutoMarkImageList != null && AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count > 0)
                    {
                        AppForms.oOptions.Progress_Show(AppForms.oOptions.oWait, true, true, true);
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("btnAddPhotosToAlbum_Click_Progress", ex, false);
                }
            }, null);

            // isAlreadySelected is false here, so AddImagesToAlbum takes its paths from the image
            // list's AutoMarkImageList rather than a caller's list or the search rows.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    AddImagesToAlbum(false);
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("btnAddPhotosToAlbum_Click", ex, false);
                }
            });

            if (AppForms.oOptions.oWait == null) { AppForms.oOptions.oWait = new frmWait(QuareRel.Engine.cResourceManager.LoadString("lblWaitNoteImageLoad")); }

        }

        /// <summary>
        /// Also called from AddImagesToAlbum on a separate thread once the add finishes, so every
        /// UI change here goes through UIThread rather than touching controls directly.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.UIThread(() =>
            {
                AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible = false;
                AppForms.oOptions.oOptionsTree.CreateAlbumIconClicked = false;
            });
            // Clears the marks so a later Add does not pick up photos from this session.
            PhotoOrganizerHelpers.HashTableFunctions.unMarkAll();
            // Selection reset, form activation and the result bar run together on the result
            // view's thread, after the bar is hidden.
            AppForms.oOptions.oResult.UIThread(() =>
            {
                ResetImageListViewSelection();
                AppForms.oOptions.Activate();
                AppForms.oOptions.oResultBar.ShowResultBarPanel();
            });
        }

        /// <summary>
        /// Entry point for adding to an album: selectedItem with AlbumId 0 means a new album named
        /// by txtBoxAlbumName, any other id means an existing album. Only the selection is read
        /// here on the calling thread; the album set-up, label and add run on a background task.
        /// </summary>
        public void CreateAlbum(cAlbum selectedItem, string txtBoxAlbumName)
        {
            List<string> selectedImagesKeys = null;
            int selectedCount = 0;

            try
            {
                // In the folders view the selected items' file names are captured now, before the
                // task starts, so a later change of selection does not alter what is added.
                if (cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.FoldersViewItem)
                {
                    selectedImagesKeys = new List<string>();
                    selectedCount = AppForms.oOptions.oResult.imageListView1.SelectedItems.Count;
                    foreach (ImageListViewItem item in AppForms.oOptions.oResult.imageListView1.SelectedItems)
                    {
                        selectedImagesKeys.Add(item.FileName);
                    }
                }
                else if (cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.SearchViewItem)
                {
                    // In the search view only the count is taken here; AddImagesToAlbum reads the
                    // paths from the selected rows itself, so selectedImagesKeys stays null.
                    selectedCount = AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count;
                }

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // A fresh cAlbum is built rather than storing selectedItem, so edits to
                        // TempSelectedAlbum's image list below do not change the caller's object.
                        cGlobal.TempSelectedAlbum = new cAlbum() { AlbumId = selectedItem.AlbumId, AlbumName = selectedItem.AlbumName };

                        if (cGlobal.TempSelectedAlbum.AlbumId == 0)
                        {
                            // The trimmed name is made unique against cGlobal.listAlbums, so two
                            // albums never end up with the same name from this path.
                            string albumName = txtBoxAlbumName.Trim();
                            albumName = AppFunctions.CreateUniqueAlbumName(albumName, 0, cGlobal.listAlbums);
                            cGlobal.TempSelectedAlbum.AlbumName = albumName;
                        }
                        else
                        {
                            // Existing images are copied path by path into the temporary album,
                            // giving it its own list.
                            if (selectedItem.AlbumImages != null && selectedItem.AlbumImages.Count > 0)
                            {
                                if (cGlobal.TempSelectedAlbum.AlbumImages == null)
                                {
                                    cGlobal.TempSelectedAlbum.AlbumImages = new List<string>();
                                }
                                foreach (string image in selectedItem.AlbumImages)
                                {
                                    cGlobal.TempSelectedAlbum.AlbumImages.Add(image);
                                }
                            }

                            // Rebuilt on each call: each album path is mapped to its file id and
                            // then to that file's EXIF id. Paths missing from
                            // MediaFilePathToFileId, or whose file has no EXIF info, are skipped,
                            // so this list can be shorter than AlbumImages.
                            cGlobal.TempSelectedAlbumExifIds = new List<int>();
                            if (cGlobal.TempSelectedAlbum.AlbumImages != null && cGlobal.TempSelectedAlbum.AlbumImages.Count() > 0)
                            {
                                foreach (string image in cGlobal.TempSelectedAlbum.AlbumImages)
                                {
                                    if (cGlobal.MediaFilePathToFileId.ContainsKey(image))
                                    {
                                        int id = cGlobal.MediaFilePathToFileId[image];
                                        if (cGlobal.listImageFileInfo[id].exifInfo != null)
                                        {
                                            cGlobal.TempSelectedAlbumExifIds.Add(cGlobal.listImageFileInfo[id].exifInfo.FileExifId);
                                        }
                                    }
                                }
                            }
                        }

                        this.UIThread(() =>
                        {
                            // Three resource strings cover zero, one and many photos; with 0 only
                            // the album name is formatted in, otherwise the count comes first,
                            // e.g. 3 photos use the "Multiple" string with 3 and the album name.
                            if (selectedCount == 0)
                            {
                                lblSelectedPhotos.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString("lblSelectedPhotosNone"), cGlobal.TempSelectedAlbum.AlbumName);
                            }
                            else if (selectedCount == 1)
                            {
                                lblSelectedPhotos.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString("lblSelectedPhotosSingle"), selectedCount, cGlobal.TempSelectedAlbum.AlbumName);
                            }
                            else
                            {
                                lblSelectedPhotos.Text = string.Format(QuareRel.Engine.cResourceManager.LoadString("lblSelectedPhotosMultiple"), selectedCount, cGlobal.TempSelectedAlbum.AlbumName);
                            }
                        });

                        // With photos already selected they are added at once; the album itself is
                        // only inserted into the store inside AddImagesToAlbum, never here.
                        if (selectedCount > 0)
                        {
                            AddImagesToAlbum(true, selectedImagesKeys);
                        }
                        else
                        {
                            // With nothing selected the add photos bar is shown instead, so the
                            // user can mark photos and press Add, which runs
                            // AddImagesToAlbum(false).
                            this.UIThread(() =>
                            {
                                try
                                {
                                    AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                                    AppForms.oOptions.oResult.showAddPhotosBar();
                                    if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.VerticalStrip)
                                    {
                                        AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    cGlobalSettings.oLogger.WriteLogException("CreateAlbum_ShowAddPhotosBar", ex, false);
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("CreateAlbum_Task", ex, false);
                    }
                    finally
                    {
                        // Runs whether the task succeeded or failed, handing focus back to the
                        // options form and dropping the captured path list.
                        this.UIThread(() => { AppForms.oOptions.Activate(); });
                        if (selectedImagesKeys != null)
                        {
                            selectedImagesKeys.Clear();
                        }
                        selectedImagesKeys = null;
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CreateAlbum", ex, false);
            }
        }


        /// <summary>
        /// Adds the selected images to the album when the "Add" button is clicked.
        /// </summary>
        /// <param name="isAlreadySelected">[False=Search new images & add] [True=Already after search images are found and selected & add ]</param>
        public void AddImagesToAlbum(bool isAlreadySelected, List<string> selectedImagesKeys = null)
        {
            cAlbum tempSelectedAlbum = null;
            List<string> selectedFileExifIds = null;

            try
            {
                #region COmment
                // A caller may pass null, e.g. CreateAlbum from the search view, so an empty list
                // is made for the paths gathered below.
                if (selectedImagesKeys == null)
                {
                    selectedImagesKeys = new List<string>();
                }

                #endregion
                selectedFileExifIds = new List<string>();

                // In the search view the paths of the selected rows are added to the list the
                // caller passed in.
                if (isAlreadySelected)
                {
                    try
                    {
                        // Only the search view is handled here; in the folders view the caller's
                        // list already holds the selected file names.
                        switch (cGlobal.CurrentView)
                        {
                            case cClientEnum.eOpenHelpMenuItem.SearchViewItem:
                                if (AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count > 0)
                                {
                                    for (int i = 0; i < AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count; i++)
                                    {
                                        var item = (cImageFileInfo)AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects[i];
                                        selectedImagesKeys.Add(item.fileItem.FullPath);
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("AddImagesToAlbum", ex, false);
                    }
                }
                else
                {
                    // Without a prior selection the paths are the keys of the image list's
                    // auto-mark dictionary, i.e. the photos the user marked on the add photos bar.
                    if (AppForms.oOptions.oResult.imageListView1.AutoMarkImageList != null && AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count > 0)
                    {
                        selectedImagesKeys.AddRange(AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Keys.ToList());
                    }
                }

                // From here both names refer to the same list of paths; the list created above is
                // no longer used.
                selectedFileExifIds = selectedImagesKeys;

                tempSelectedAlbum = cGlobal.TempSelectedAlbum;

                //Creating a New Album
                if (tempSelectedAlbum.AlbumId == 0)
                {
                    // An empty name stops the album from being created and shows a message; the
                    // album keeps id 0.
                    if (tempSelectedAlbum.AlbumName == String.Empty)
                    {
                        AppForms.oOptions.showMessage(string.Empty, QuareRel.Engine.cResourceManager.LoadString("msgInvalidAlbumName"));
                    }
                    else
                    {
                        if (selectedFileExifIds != null && selectedFileExifIds.Count > 0)
                        {
                            // A new album takes the first selected path as its cover, set on both
                            // the local reference and the global, which point at the same object
                            // here.
                            tempSelectedAlbum.AlbumCoverPath = (selectedFileExifIds.FirstOrDefault());
                            cGlobal.TempSelectedAlbum.AlbumCoverPath = selectedFileExifIds.FirstOrDefault();
                        }
                        tempSelectedAlbum.CreateDate = DateTime.Now;
                        tempSelectedAlbum.ModifiedDate = DateTime.Now;
                        // The id returned by the insert replaces 0; the album is added to
                        // listAlbums and the tree only when that id is positive.
                        tempSelectedAlbum.AlbumId = cGlobal.sqliteLogger.InsertAlbumInList(tempSelectedAlbum);
                        if (tempSelectedAlbum.AlbumId > 0)
                        {
                            cGlobal.listAlbums.Add(tempSelectedAlbum);
                            AppForms.oOptions.oOptionsTree.CreateAlbumTreeNodes(tempSelectedAlbum);
                        }
                    }
                }
                else if (tempSelectedAlbum.AlbumId != 0) //This is when we select a existing album[without any creation of album] and add images.
                {
                    if (tempSelectedAlbum.AlbumImages != null && tempSelectedAlbum.AlbumImages.Count() > 0)
                    {
                        // Paths the album already holds are removed so they are not stored twice,
                        // e.g. album {a, b} and selection {b, c} leave only {c}. The result is a
                        // new list, so selectedImagesKeys keeps all paths.
                        if (tempSelectedAlbum.AlbumImages.Intersect(selectedFileExifIds).Count() > 0)//That means some indexes from selected images already exist in the album so they can be removed
                        {
                            selectedFileExifIds = selectedFileExifIds.Except(tempSelectedAlbum.AlbumImages.Intersect(selectedFileExifIds)).ToList();
                        }
                    }
                }

                // Runs for both branches; with an empty list nothing is written.
                UpdateAlbumImagesForAlbum(selectedFileExifIds, tempSelectedAlbum);

                AppForms.oOptions.UIThread(() =>
                {
                    try
                    {
                        // The wait dialog the Add button opened closes once the photos are stored.
                        AppForms.oOptions.Progress_Close(AppForms.oOptions.oWait);
                        // The albums' parent is the top-level node whose tag has NodeId 4; each
                        // album is a child of it matched by its shown name.
                        var treeview = AppForms.oOptions.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Where(p => ((cOptionsTree)p.Tag).NodeId == 4).SingleOrDefault();

                        foreach (TreeNode subNode in treeview.Nodes)
                        {
                            var tag = (cOptionsTree)subNode.Tag;
                            if (tag.NodeText == tempSelectedAlbum.AlbumName)
                            {
                                // A node without a cover takes the album's cover, which the
                                // new-album branch or UpdateAlbumImagesForAlbum may just have set.
                                if (string.IsNullOrEmpty(tag.AlbumCoverPath) && !string.IsNullOrEmpty(tempSelectedAlbum.AlbumCoverPath)) { tag.AlbumCoverPath = tempSelectedAlbum.AlbumCoverPath; }

                                AppForms.oOptions.oOptionsTree.CreateAlbumIconClicked = false;
                                if (!subNode.Parent.IsExpanded)
                                {
                                    // allowExpandCollapse is turned on only around Expand and
                                    // turned off right after.
                                    AppForms.oOptions.oOptionsTree.allowExpandCollapse = true;
                                    subNode.Parent.Expand();
                                    AppForms.oOptions.oOptionsTree.allowExpandCollapse = false;
                                }

                                // The cancel path runs on its own named thread, hiding the bar and
                                // clearing marks and selection while this UI callback selects the
                                // node.
                                new Thread(new ThreadStart(() => btnCancel_Click(this, null))) { Name = "ucAddPhotosToAlbum.Albumthread" }.Start();

                                AppForms.oOptions.oOptionsTree.treeView.SelectedNode = subNode;
                                // The node's cover path is copied back to the global album so
                                // later steps see the same cover as the tree.
                                cGlobal.TempSelectedAlbum.AlbumCoverPath = tag.AlbumCoverPath;

                                // Refreshes the views for the newly selected album node; the loop
                                // stops at the first node with a matching name.
                                AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("ucAddPhotosToAlbum_AddImagesToAlbum", ex, false);
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Update_AddedImageAlbum", ex, false);
            }
            finally
            {
                // The lists are cleared as well as dropped, which also empties the list the caller
                // passed in.
                if (selectedFileExifIds != null)
                {
                    selectedFileExifIds.Clear();
                    selectedFileExifIds = null;
                }
                if (selectedImagesKeys != null)
                {
                    selectedImagesKeys.Clear();
                    selectedImagesKeys = null;
                }
            }
        }

        public List<int> GetExifIdsFromSelectedKeys(IEnumerable<int> seletedImagesKeys)
        {
            return new List<int>();
        }

        /// <summary>
        /// Marks photos already in the selected album so they cannot be added again: matching grid
        /// items are disabled and their file info gets isLocked.
        /// </summary>
        public void LockImages()
        {
            List<ImageListViewItem> gridViewItem;
            Dictionary<int, int> tempindexdictionary = new Dictionary<int, int>();
            IEnumerable<int> imageids = null;

            try
            {
                // The auto-mark list is cleared first, even when the early return below leaves
                // everything else unchanged.
                AppForms.oOptions.AutoMarkList.Clear();
                // A new album (id 0) holds no images yet, so nothing needs locking.
                if (cGlobal.TempSelectedAlbum.AlbumId == 0) return;

                // When the result header filter is on and search results exist, the filtered items
                // are used; otherwise the full image list.
                if (AppForms.oOptions.oResult.oResultHeader.filterItems && cGlobal.SearchResultItemList != null)
                {
                    gridViewItem = cGlobal.SearchResultItemList;
                }
                else
                {
                    gridViewItem = cGlobal.ImageItemsList;
                }

                if (gridViewItem != null && gridViewItem.Count > 0)
                {
                    // The ids to lock are computed on the calling thread before the UI work; they
                    // are keys into cGlobal.listImageFileInfo.
                    imageids = AppFunctions.GetImageListKeysForAlbum(cGlobal.TempSelectedAlbum.AlbumId, cGlobal.TempSelectedAlbum.AlbumImages, cGlobal.MediaFilePathToFileId);

                    if (cGlobal.TempSelectedAlbum.AlbumImages != null)
                    {
                        AppForms.oOptions.oResult.imageListView1.UIThread(() =>
                        {
                            try
                            {
                                // Layout is suspended around the loops so the grid is not laid out
                                // once per disabled item.
                                AppForms.oOptions.oResult.imageListView1.SuspendLayout();
                                if (cGlobal.TempSelectedAlbum.AlbumImages.Count() > 0)
                                {
                                    if (AppForms.oOptions.oOptionsTree.IsAlbumOrFavImages())
                                    {
                                        // In album or favorites view an item's Tag is used as the
                                        // key; duplicate keys keep the first item's index.
                                        foreach (var item in gridViewItem)
                                        {
                                            if (!tempindexdictionary.ContainsKey(Convert.ToInt32(item.Tag)))
                                            {
                                                tempindexdictionary.Add(Convert.ToInt32(item.Tag), item.Index);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In other views the key is the file's EXIF id looked up
                                        // by the item's Tag, or 0 when the file has no EXIF info.
                                        foreach (var item in gridViewItem)
                                        {
                                            var id = cGlobal.listImageFileInfo.Where(x => x.Key == Convert.ToInt32(item.Tag)).Select(x => x.Value.exifInfo != null ? x.Value.exifInfo.FileExifId : 0).FirstOrDefault();
                                            if (!tempindexdictionary.ContainsKey(id))
                                            {
                                                tempindexdictionary.Add(id, item.Index);
                                            }
                                        }
                                    }

                                    foreach (var image in cGlobal.TempSelectedAlbum.AlbumImages)
                                    {
                                        // Album images are matched to grid items by full file
                                        // name; album paths that are not in the grid are skipped.
                                        var item = gridViewItem.Where(x => x.FileName == image).FirstOrDefault();
                                        if (item != null)
                                        {
                                            item.Enabled = false;
                                        }
                                    }

                                    if (cGlobal.listImageFileInfo != null)
                                    {
                                        // Only ids present in listImageFileInfo are locked, so ids
                                        // the helper returns for files not loaded are ignored.
                                        foreach (var id in imageids)
                                        {
                                            if (cGlobal.listImageFileInfo.Keys.Contains(id))
                                            {
                                                cGlobal.listImageFileInfo[id].isLocked = true;
                                            }
                                        }
                                    }
                                }

                                AppForms.oOptions.oResult.imageListView1.ResumeLayout();
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException("Albumthread", ex, false);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Albumthread", ex, false);
            }
            finally
            {
                if (imageids != null) { imageids = null; }

                if (tempindexdictionary != null) { tempindexdictionary.Clear(); }
                tempindexdictionary = null;
            }
        }

        /// <summary>
        /// Writes the paths for the album to the store, and only when that write reports success
        /// mirrors them into the matching entry of cGlobal.listAlbums. An empty or null list writes
        /// nothing.
        /// </summary>
        public void UpdateAlbumImagesForAlbum(List<string> selectedFileExifIds, cAlbum CurrentAlbum)
        {
            if (selectedFileExifIds != null && selectedFileExifIds.Count > 0)
            {
                if (cGlobal.sqliteLogger.UpdateExifInfoIdsForAlbum(selectedFileExifIds, CurrentAlbum.AlbumId))// UPdate the Album ID with ImageList
                {
                    // The matching entry is found by id, so an album added to listAlbums under its
                    // new id is updated here as well.
                    var listAlbums = cGlobal.listAlbums.Where(x => x.AlbumId == CurrentAlbum.AlbumId).FirstOrDefault();
                    if (listAlbums.AlbumImages == null)
                    {
                        listAlbums.AlbumImages = new List<string>();
                    }
                    // Paths are appended without a duplicate check; AddImagesToAlbum has already
                    // removed paths the album held.
                    foreach (string fileid in selectedFileExifIds)
                    {
                        listAlbums.AlbumImages.Add(fileid);
                    }

                    // An album without a cover takes the first added path as its cover, set in the
                    // list entry, on the passed album and in the store.
                    if (string.IsNullOrEmpty(listAlbums.AlbumCoverPath))
                    {
                        listAlbums.AlbumCoverPath = selectedFileExifIds[0];
                        CurrentAlbum.AlbumCoverPath = selectedFileExifIds[0];
                        cGlobal.sqliteLogger.UpdateAlbumCoverIdForAlbum(listAlbums.AlbumCoverPath, listAlbums.AlbumId);
                    }
                }
            }
        }

        /// <summary>
        /// Clears marks, hides the checkboxes and empties the auto-mark list, returning the image
        /// list to plain browsing.
        /// </summary>
        public void ResetImageListViewSelection()
        {
            AppForms.oOptions.oResult.imageListView1.UncheckAll();
            AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes = false;
            AppForms.oOptions.AutoMarkList.Clear();
        }

        /// <summary>
        /// The Add button says "continue" style text while marked photos exist and plain "Add" once
        /// none are marked.
        /// </summary>
        public void SetAddOrContinueButtonText()
        {
            try
            {
                if (AppForms.oOptions.oResult.imageListView1.AutoMarkImageList != null && AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count > 0)
                {
                    this.btnAddPhotosToAlbum.Text = QuareRel.Engine.cResourceManager.LoadString("btnAddContinueToAddImage");
                }
                else
                {
                    this.btnAddPhotosToAlbum.Text = QuareRel.Engine.cResourceManager.LoadString("btnAdd");
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SetAddOrContinueButtonText", ex, false);
            }
        }

        #endregion
    }
}
