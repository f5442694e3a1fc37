/*
 * Rebuilds the result list from the global image dictionary after a scan. Entries are grouped by
 * group number, optionally limited to paths under the filter text, and the groups are ordered so
 * the newest image comes first. Groups that pass the managed-folder test are counted, then each is
 * handed to ShowImageListViewItemToUser with its position and a flag marking the last one.
 * ShowResultInImageListView switches the view mode and reruns grouping at the current matching
 * level. RetriveDetailsInformation builds one details row per image, including album names, album
 * paths and a count of album files that still exist, and stores it in
 * cGlobal.imageListViewDetails.
 */
namespace PhotoOrganizer.UserControls
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;
    using Manina.Windows.Forms;
    using QuareRel.Engine;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    

    using BrightIdeasSoftware;
    using PhotoOrganizer.ClassDictionary;
    using photo.ClassDictionary;
    #endregion
    public partial class ucResult : UserControl
    {
        #region Scan Images

        #region Scan Images For Duplicates Call Backs

        private void objPhotoScanner_onGroupCreated(ConcurrentBag<KeyValuePair<int, cImageFileInfo>> listGroup)
        {
            // Holds the number of groups that will be shown, so the second pass can tell which
            // group is the last.
            int Count = 0;
            try
            {
                // Init runs first, before the null check, so it still runs when there is nothing
                // to show.
                Init();

                if (cGlobal.listImageFileInfo == null)
                    return;
                IEnumerable<IGrouping<string, KeyValuePair<int, cImageFileInfo>>> listImageGroup2 = null;
                // With empty filter text every entry is used. Otherwise only entries whose full
                // path starts with the text are used, compared case-insensitively in the current
                // culture.
                if (txtFilterFolderOnly.Text == "")
                {
                    // Groups are keyed by group number as text. A group whose newest imageDateTime
                    // is later is placed before one whose newest image is earlier.
                    listImageGroup2 = cGlobal.listImageFileInfo.GroupBy(p => p.Value.groupNumber.ToString())
                                               .OrderByDescending(g => g.Max(p => p.Value.fileItem.imageDateTime));
                }
                else
                {
                    listImageGroup2 = cGlobal.listImageFileInfo.Where(p => p.Value.fileItem.FullPath.StartsWith(txtFilterFolderOnly.Text, StringComparison.CurrentCultureIgnoreCase))
                        .GroupBy(p => p.Value.groupNumber.ToString())
                                               .OrderByDescending(g => g.Max(p => p.Value.fileItem.imageDateTime));
                }

                if (listImageGroup2 == null)
                    return;
                //Filter by managed folder only
                foreach (var group in listImageGroup2)
                {
                    // The query is deferred and is enumerated again in the second loop. Count only
                    // matches the shown groups if the global list and the filter text stay the
                    // same between the two passes.
                    var firstImage = SortGroupOfImageList(
                            group.Select(kvp => kvp.Value)).FirstOrDefault();

                    // A group passes when there is no filter text or no managed folders. Otherwise
                    // its first sorted image's folderPath must exactly equal one of the managed
                    // folder paths.
                    if (txtFilterFolderOnly.Text == "" ||
                        managedPhotosFolderPath == null ||
                        managedPhotosFolderPath.Count <= 0 ||
                        managedPhotosFolderPath.Where(p => p == firstImage.folderPath).FirstOrDefault() != null)
                    {
                        Count += 1;
                    }


                }
                // Stays true only until the first group is shown, so only that first call receives
                // true.
                bool _sortByName = true;
                int i = 0;

                //If no duplicated images found, then we need to create a dummy group so as we can add non managed folder images to manage
                if (Count <= 0)
                {
                    // When no group passes, an empty group with blank group number and caption is
                    // still shown, with the last-group flag set.
                    ShowImageListViewItemToUser(new List<int>(), i,
                         _sortByName, true, "", "", true);
                }

                foreach (var group in listImageGroup2)
                {
                    var images = SortGroupOfImageList(
                        group.Select(kvp => kvp.Value));

                    var firstImage = images.FirstOrDefault();


                    if (txtFilterFolderOnly.Text == "" ||
                        managedPhotosFolderPath == null ||
                        managedPhotosFolderPath.Count <= 0 ||
                        managedPhotosFolderPath.Where(p => p == firstImage.folderPath).FirstOrDefault() != null)
                    {
                        // i is the 1-based position among passing groups. For example, with Count
                        // 3, groups 1 and 2 get the duplicate-count caption and group 3 gets the
                        // file-locations caption with the fourth argument true.
                        i += 1;
                        if (Count == i)
                        {
                            if (_sortByName)//List sorted by ascending order of Date
                            {
                                // Passes the image keys, the first image's group number and a
                                // caption formatted with the number of images in the group.
                                ShowImageListViewItemToUser(images.Select(p => p.key).ToList(), i,
                              _sortByName, true, images.Select(j => j.groupNumber.ToString()).FirstOrDefault(), string.Format(cResourceManager.LoadString("FileLocations"), images.Count(), cResourceManager.LoadString("sharedCloud_copy_Collecting_Files")), false);
                                _sortByName = false;
                            }
                            else
                            {
                                ShowImageListViewItemToUser(images.Select(p => p.key).ToList(), i,
                                  _sortByName, true, images.Select(j => j.groupNumber.ToString()).FirstOrDefault(), string.Format(cResourceManager.LoadString("FileLocations"), images.Count(), cResourceManager.LoadString("sharedCloud_copy_Collecting_Files")), false);

                            }
                        }
                        else if (_sortByName)//List sorted by ascending order of Date
                        {
                            ShowImageListViewItemToUser(images.Select(p => p.key).ToList(), i,
                          _sortByName, false, images.Select(j => j.groupNumber.ToString()).FirstOrDefault(), string.Format(cResourceManager.LoadString("DuplicateImageCount"), images.Count(), cResourceManager.LoadString("duplicateFiles")), false);
                            _sortByName = false;
                        }
                        else
                        {
                            ShowImageListViewItemToUser(images.Select(p => p.key).ToList(), i,
                          _sortByName, false, images.Select(j => j.groupNumber.ToString()).FirstOrDefault(), string.Format(cResourceManager.LoadString("DuplicateImageCount"), images.Count(), cResourceManager.LoadString("duplicateFiles")), false);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("objPhotoScanner_onGroupCreated", ex, false);
            }
            finally
            {
                // The finally block also runs on the early returns, so progress is always set to
                // 100 and the options tree is refreshed.
                UpdateProgressStatus("", "", true, 100);
                AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
            }
        }

        #endregion Scan Images For Duplicates Call Backs

        #endregion Scan Images

        #region Show Result In Image List View

        private void ShowResultInImageListView(Manina.Windows.Forms.PhotoOrganizerView selectedView, string scrollToItemName)
        {
            try
            {
                // The size comes from the description attribute of the selected thumbnail setting.
                // A non-numeric value throws, and the outer catch logs it.
                int thumbnail = Convert.ToInt16(cGlobal.thumbnailViewSelected.stringValueOfDescAttr());

                System.Drawing.Size si = new System.Drawing.Size(thumbnail, thumbnail);
                // Each case sets the view mode and regroups using the matching level, which is
                // parsed as a float from its description attribute. For any other view value, only
                // the scroll step runs.
                switch (selectedView)
                {
                    case Manina.Windows.Forms.PhotoOrganizerView.LargeThumbnails:
                        AppForms.oOptions.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.LargeThumbnails;
                        objScanPhotos_onGroupCreated(float.Parse(((cEnums.eMatchingLevel)cGlobal.matchingLevel).stringValueOfDescAttr()), false);
                        break;
                    case Manina.Windows.Forms.PhotoOrganizerView.Details:
                        AppForms.oOptions.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.Details;
                        objScanPhotos_onGroupCreated(float.Parse(((cEnums.eMatchingLevel)cGlobal.matchingLevel).stringValueOfDescAttr()), false);
                        break;
                    case Manina.Windows.Forms.PhotoOrganizerView.Thumbnails:
                        AppForms.oOptions.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.Thumbnails;
                        objScanPhotos_onGroupCreated(float.Parse(((cEnums.eMatchingLevel)cGlobal.matchingLevel).stringValueOfDescAttr()), false);
                        break;
                }

                // The scroll is marshalled to the UI thread. A failure there is logged under its
                // own name and does not reach the outer catch.
                if (scrollToItemName != "")
                {
                    AppForms.oOptions.oResult.UIThread(() =>
                    {
                        try
                        {
                            imageListView1.ScrollToItem(scrollToItemName);
                        }
                        catch (Exception scrollException)
                        {
                            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ScrollToItem", scrollException, false);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ShowResultInImageListView", ex, false);
            }
        }

        #endregion Show Result In Image List View

        #region imageListView1 properties

        /// <summary>
        /// Store the information shown on the imageListView1 with the column index
        /// </summary>
        /// <param name="values">Information to be shown for the imageitem</param>
        /// <param name="column"> Column index to be stored as dictionary key</param>
        private void AddDetails(List<string> values, int column)
        {
            // Every call made in this class passes column 0.
            cGlobal.imageListViewDetails.Add(column, values);
        }

        public void RetriveDetailsInformation(List<cImageFileInfo> listImageFileInfo)
        {
            //Details information updation
            foreach (cImageFileInfo info in listImageFileInfo)
            {
                // Only images whose parent folder still exists get a details row.
                // Directory.GetParent returns null for a root path, which is then checked itself.
                if (System.IO.Directory.Exists(System.IO.Directory.GetParent(info.folderPath)?.ToString() ?? info.folderPath))
                {
                    // Albums are matched by AlbumId against the image key. ToList takes a
                    // snapshot, so removing entries from the settings collection below does not
                    // change this loop.
                    var Albums = cGlobal.settings_json.AlbumCollection.Where(x => x.AlbumId == info.key).ToList();
                    var Albumtxt = "";
                    var AlbumPaths = "";
                    var AlbumCount = "";
                    {
                        foreach (var Album in Albums)
                        {
                            // The first album sets the text. Later ones are appended with "||", so
                            // albums X and Y give "X||Y", and their paths are joined the same way.
                            if (Albumtxt == "")
                            {
                                Albumtxt = Album.AlbumName;
                                AlbumPaths = Album.Paths;
                                try
                                {
                                    // Adds one for each album file that exists on disk, across all
                                    // matched albums. The count is added to here, not reset.
                                    Album.ImageFileNames.ForEach(ImageFile =>
                                    {
                                        if (File.Exists(ImageFile))
                                            info.fileItem.AlbumImagesCount++;
                                    });

                                }
                                catch (Exception)
                                {
                                    // If counting the first album's files throws, every album with
                                    // that name is removed from the settings collection, and the
                                    // loop continues with the remaining matched albums.
                                    cGlobal.settings_json.AlbumCollection = cGlobal.settings_json.AlbumCollection.Where(p => p.AlbumName != Album.AlbumName).ToList();
                                }
                            }
                            else
                            {
                                Albumtxt += "||" + Album.AlbumName;
                                AlbumPaths += "||" + Album.Paths;
                                Album.ImageFileNames.ForEach(ImageFile =>
                                {
                                    if (File.Exists(ImageFile))
                                        info.fileItem.AlbumImagesCount++;
                                });
                            }
                        }

                        // AlbumCount stays empty when no album file exists.
                        if (info.fileItem.AlbumImagesCount > 0)
                            AlbumCount = info.fileItem.AlbumImagesCount.ToString();
                    }
                    // Builds a twelve-value row in column order: name, run length, date,
                    // directory, extension, size, folder path, keepSafe, vtt path, album names,
                    // album file count and album paths.
                    AddDetails(new List<string> { info.fileItem.fileNamewithoutExtension, info.fileItem.runLength.ToString(), info.fileItem.imageDateTime.ToString(),
                info.fileItem.DirectoryWithoutMainPath , info.fileItem.Extension, info.fileItem.FileSize.ToString(), info.folderPath,  info.fileItem.keepSafe,
                info.fileItem.vttImagePath,Albumtxt,AlbumCount,AlbumPaths}, 0);
                }
            }
        }

        #endregion imageListView1 properties

        #region imageListView1's user methods

        #region Item list creation

        #region Create image list view item for showing on the screen

        // ShowImageListViewItemToUser is ucResult.ShowResults.cs's: it builds the items and their groups.

        #endregion Create image list view item for showing on the screen

        #endregion Item list creation

        #endregion imageListView1's user methods
    }
}
