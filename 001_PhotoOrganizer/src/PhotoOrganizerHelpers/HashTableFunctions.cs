/*
 * Keeps the per-image state in cGlobal.listImageFileInfo (mark, lock, group number and EXIF data)
 * in step with the duplicate groups in cGlobal.arrAllFilesGrouping and with the result list view.
 * Counting, marking and unmarking all take the matching level by parsing the description attribute
 * of the current eMatchingLevel value as a float, then compare each image's match score with it.
 * markDuplicates rebuilds AutoMarkList group by group through
 * GroupProtectedDuplicatesOrAllDuplicates, and updatePhotosCount prunes keys missing from the
 * image list before it recomputes the totals kept in cGlobal. The regrouping methods rewrite
 * groupNumber values and pass the keys they touched to SelectionAssistant. EXIF loading falls back
 * from a read by file path to a read from an opened stream. Most methods catch every exception and
 * log it through cGlobalSettings.oLogger rather than rethrowing.
 */
using System;
using PhotoOrganizer;
using PhotoOrganizerCore;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Manina;
using photo.ClassDictionary;

namespace PhotoOrganizerHelpers
{
    static internal class HashTableFunctions
    {
        // -- HASH TABLE
        internal static Dictionary<Int32,cImageFileInfo> htFree = new Dictionary<Int32,cImageFileInfo>();
        /// <summary>
        /// GetHashtable hands out this dictionary and the others in this block, htFree included,
        /// one for each monitor status.
        /// </summary>
        internal static Dictionary<Int32, cImageFileInfo> htBusy = new Dictionary<Int32, cImageFileInfo>();
        internal static Dictionary<Int32, cImageFileInfo> htSearchDuplicateFiles = new Dictionary<Int32, cImageFileInfo>();
        internal static Dictionary<Int32, cImageFileInfo> htMaintenance = new Dictionary<Int32, cImageFileInfo>();
        internal static Dictionary<Int32, cImageFileInfo> htResults = new Dictionary<Int32, cImageFileInfo>();
        internal static Dictionary<Int32, cImageFileInfo> htReadFileListOnly = new Dictionary<Int32, cImageFileInfo>();

        internal static void updatePhotosCount()
        {
            // The totals are only written inside the try, so on an exception cGlobal keeps
            // whatever mix of old and new values had been set by then.
            try
            {
                if (cGlobal.arrAllFilesGrouping == null)
                    return;

                float fMatchingLevel = float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel));

                // Only groups with more than one key are pruned, because single-key groups never
                // count as duplicates.
                foreach (cDuplicatesGroup f in cGlobal.arrAllFilesGrouping.Where(p => p.childrenKey.Count > 1))
                {
                    for (int i = 0; i < f.childrenKey.Count; i++)
                    {
                        // Keys whose image entry has left listImageFileInfo are dropped from the
                        // group. Stepping i back after RemoveAt makes the next pass look at the
                        // key that slid into slot i. Without it, that key would be skipped.
                        if (!cGlobal.listImageFileInfo.ContainsKey(f.childrenKey.ElementAt(i)))
                        {
                            f.childrenKey.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // The query is lazy, so it runs after the pruning above and leaves out groups that
                // pruning cut down to one key. It is evaluated again by every Count, Select and
                // foreach that uses it.
                System.Collections.Generic.IEnumerable<cDuplicatesGroup> arrDuplicatesGroup = cGlobal.arrAllFilesGrouping.Where(p => p.childrenKey.Count > 1);

                // Level 0 counts every multi-key group and every marked image in the whole list,
                // whatever its match score.
                if (cGlobal.matchingLevel == 0)
                {
                    cGlobal.TotalDuplicateGroups = arrDuplicatesGroup.Count();
                    cGlobal.TotalDuplicatePhotos = arrDuplicatesGroup.Select(l => l.childrenKey.Count).Sum();
                    cGlobal.TotalDuplicateMarkPhotos = cGlobal.listImageFileInfo.Where(p => p.Value.isMark).Count();
                    // The size total is the FileSize sum over marked images. Example: two marked
                    // files of 100 and 250 give 350.
                    cGlobal.TotalDuplicateMarkPhotosSize = cGlobal.listImageFileInfo.Where(p => p.Value.isMark).Sum(p => p.Value.fileItem.FileSize);
                }
                else
                {
                    cGlobal.TotalDuplicateGroups = 0;
                    cGlobal.TotalDuplicatePhotos = 0;
                    cGlobal.TotalDuplicateMarkPhotos = 0;
                    cGlobal.TotalDuplicateMarkPhotosSize = 0;

                    foreach (cDuplicatesGroup f in arrDuplicatesGroup)
                    {
                        bool bDuplicatesGroupFound = false;
                        short cDuplicatesCount = 0;

                        // Indexing listImageFileInfo[k] directly depends on the pruning above
                        // having removed keys that are absent.
                        foreach (int k in f.childrenKey)
                        {
                            // Marks are tallied for every qualifying image, even when its group
                            // ends up not counted. Example: a group with scores 0.9 and 0.8 at
                            // level 0.85 adds a marked 0.9 image to the mark totals, but the group
                            // adds nothing to the group and photo counts.
                            if (cGlobal.listImageFileInfo[k].match >= fMatchingLevel)
                            {
                                bDuplicatesGroupFound = true;
                                cDuplicatesCount++;

                                if (cGlobal.listImageFileInfo[k].isMark == true)
                                {
                                    cGlobal.TotalDuplicateMarkPhotos++;
                                    cGlobal.TotalDuplicateMarkPhotosSize += cGlobal.listImageFileInfo[k].fileItem.FileSize;
                                }
                            }
                        }

                        // A group counts only when at least two of its images reach the level.
                        // cDuplicatesCount is a short, so a group is assumed to hold fewer than
                        // 32768 qualifying images.
                        if (bDuplicatesGroupFound && cDuplicatesCount > 1)
                        {
                            cGlobal.TotalDuplicateGroups += 1;
                            cGlobal.TotalDuplicatePhotos += cDuplicatesCount;
                        }
                    }

                    if (cGlobal.TotalDuplicateGroups == cGlobal.TotalDuplicatePhotos)
                    {
                        cGlobal.TotalDuplicateGroups = 0;
                        cGlobal.TotalDuplicatePhotos = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.updatePhotosCount", ex, false);
            }
        }

        internal static void unMarkAllDuplicates(bool bAllPhotos)
        {
            try
            {
                // Despite the name, this removes entries rather than clearing their isMark flag.
                float fMatchingLevel = float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel));

                // Count is read again on every pass, so removals shrink the bound. ElementAt(i)
                // walks the dictionary from the start each time, so the loop costs grows with the
                // square of the list size.
                for (int i = 0; i < cGlobal.listImageFileInfo.Count; i++)
                {
                    cImageFileInfo oImageFileInfo = cGlobal.listImageFileInfo[cGlobal.listImageFileInfo.ElementAt(i).Key];

                    if (oImageFileInfo.isMark && oImageFileInfo.match >= fMatchingLevel)
                    {
                        // When bAllPhotos is false, the file is also deleted from disk before its
                        // entry is removed. When it is true, only the in-memory entry goes.
                        if (!bAllPhotos)
                            AppFunctions.deletePhotoFormDisk(oImageFileInfo.fileItem.FullPath);

                        cImageFileInfo DummyValue = null;
                        cGlobal.listImageFileInfo.TryRemove(cGlobal.listImageFileInfo.ElementAt(i).Key, out DummyValue);
                        // Stepping back after TryRemove makes the next pass read whatever entry
                        // now sits at position i.
                        i--;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.unMarkAllDuplicates", ex, false);
            }
        }

        internal static void markDuplicates()
        {
            try
            {
                if (cGlobal.arrAllFilesGrouping == null)
                    return;

                // Both lists are replaced with fresh dictionaries before marking, so marks from an
                // earlier run do not carry over. GroupProtectedDuplicatesOrAllDuplicates depends
                // on AutoMarkList being non-null.
                PhotoOrganizer.AppForms.oOptions.AutoMarkList = new Dictionary<string, int>();
                PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList = new Dictionary<string, int>();

                System.Collections.Generic.IEnumerable<cDuplicatesGroup> arrDuplicatesGroup = cGlobal.arrAllFilesGrouping.Where(p => p.childrenKey.Count > 1);

                if (arrDuplicatesGroup == null)
                    return;

                float fMatchingLevel = float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel));

                foreach (cDuplicatesGroup f in arrDuplicatesGroup)
                {
                    GroupProtectedDuplicatesOrAllDuplicates(f, fMatchingLevel);
                }

                arrDuplicatesGroup = null;

                if (!cGlobal.bShowDuplicatesInListForm && PhotoOrganizer.AppForms.oOptions.AutoMarkList.Count > 0)
                {
                    // This assigns the same dictionary instance, so any later change to
                    // AutoMarkList also shows in the view's AutoMarkImageList.
                    PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList = PhotoOrganizer.AppForms.oOptions.AutoMarkList;
                }
            }
            catch (Exception ex)
            {
                 cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.markDuplicates", ex, false);
            }
        }

        internal static void GroupProtectedDuplicatesOrAllDuplicates(cDuplicatesGroup grp, float fMatchingLevel)
        {
            // The protected-folder list is created on first use so the Contains check below never
            // runs on null.
            if (cGlobal.ProtectedFolderIds == null)
                cGlobal.ProtectedFolderIds = new List<int>();
            // One photo of the group is kept: the one whose folder stands highest in the folder
            // priority (cGlobal.folderPaths), else the first. The others that match at least at
            // the matching level are marked, except locked ones and those in protected folders.
            List<cImageFileInfo> files = grp.childrenKey.Where(k => cGlobal.listImageFileInfo.ContainsKey(k)).Select(k => cGlobal.listImageFileInfo[k]).ToList();
            // Each file ranks by the index of its folderPath in cGlobal.folderPaths, compared
            // without regard to case. A folder not in the list, or a null list, ranks
            // int.MaxValue. OrderBy is stable, so ties keep group order. Example: with folderPaths
            // [D:\A, D:\B] and files in B, C and A, the A file is kept. If no folder is listed,
            // the first file is kept. An empty group gives null, and nothing is marked.
            cImageFileInfo keep = files.OrderBy(p => { int i = cGlobal.folderPaths == null ? -1 : cGlobal.folderPaths.FindIndex(f => string.Equals(f, p.folderPath, StringComparison.OrdinalIgnoreCase)); return i < 0 ? int.MaxValue : i; }).FirstOrDefault();
            foreach (cImageFileInfo file in files)
            {
                // isMark is recomputed for every file, so a file marked earlier that no longer
                // qualifies is unmarked here. The protection test looks up the file's key in
                // ProtectedFolderIds.
                file.isMark = file != keep && file.match >= fMatchingLevel && !file.isLocked && !cGlobal.ProtectedFolderIds.Contains(file.key);
                // AutoMarkList is keyed by file path, so two entries with the same path keep only
                // the later key.
                if (file.isMark)
                    PhotoOrganizer.AppForms.oOptions.AutoMarkList[file.filePath] = file.key;
            }
        }

        #region HashTableFunctions

        static Dictionary<Int32, cImageFileInfo> GetHashtable(int monitorStatus)
        {
            // The int is compared against the eMonitorStatus values. Any other value returns null,
            // which callers must handle.
            switch (monitorStatus)
            {
                case (int)cEnums.eMonitorStatus.Free:
                    return HashTableFunctions.htFree;
                case (int)cEnums.eMonitorStatus.Busy:
                    return HashTableFunctions.htBusy;
                case (int)cEnums.eMonitorStatus.SearchdDuplicateFiles:
                    return HashTableFunctions.htSearchDuplicateFiles;
                case (int)cEnums.eMonitorStatus.Results:
                    return HashTableFunctions.htResults;
                case (int)cEnums.eMonitorStatus.Maintenance:
                    return HashTableFunctions.htMaintenance;
                case (int)cEnums.eMonitorStatus.ReadFileListOnly:
                    return HashTableFunctions.htReadFileListOnly;
                default:
                    return null;
            }
        }

        internal static void unMarkAll()
        {
            try
            {
                if (cGlobal.listImageFileInfo != null && cGlobal.listImageFileInfo.Count > 0)
                    cGlobal.listImageFileInfo.Where(p => p.Value.isMark).All(p => { p.Value.isMark = false; return true; });

                // Both auto-mark lists are left untouched while the add-to-album control is
                // visible, so its pending selection survives a general unmark.
                if (PhotoOrganizer.AppForms.oOptions.AutoMarkList != null && PhotoOrganizer.AppForms.oOptions.AutoMarkList.Count > 0
                    && PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible == false)

                    PhotoOrganizer.AppForms.oOptions.AutoMarkList.Clear();

                if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList != null && PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count > 0
                    && PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible == false)

                    PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Clear();

                // The button text is refreshed through the control's UIThread helper after the
                // marks and lists change, so the text reflects the new state.
                PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.UIThread(() =>
                    {
                        PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.SetAddOrContinueButtonText();
                    });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.unMarkAll", ex, false);
            }
        }
        internal static void updateMarkStatus(int key, bool markStatus)
        {
            try
            {
                // The lookup throws if the key is absent. That exception is logged and the call
                // does nothing.
                if (cGlobal.listImageFileInfo[key].isMark != markStatus)
                {
                    cGlobal.listImageFileInfo[key].isMark = markStatus;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.updateMarkStatus", ex, false);
            }
        }

        internal static void updateMarkStatusByGroupNo(int groupNo, bool markStatus)
        {
            
        }
        internal static void updateListImageFileInfo(int keyToUpdate, cImageFileInfo updatedValue)
        {
            try
            {
                // Indexer assignment replaces the stored object for the key. Any code still
                // holding the old cImageFileInfo will not see the new values.
                cGlobal.listImageFileInfo[keyToUpdate] = updatedValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.updateListImageFileInfo", ex, false);
            }
        }
        internal static void addItem(int keyValue, cImageFileInfo oImageFileInfo)
        {
            try
            {
                // The bool returned by TryAdd is ignored, so adding a key that already exists
                // keeps the existing entry and logs nothing.
                cGlobal.listImageFileInfo.TryAdd(keyValue, oImageFileInfo);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.addItem", ex, false);
            }
        }


        #endregion

        internal static void SortImageListByGroup()
        {
            List<int> keysToChange = null;

            try
            {
                //Group image files by GroupNumber
                var grp = cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber > 0).GroupBy(p => p.Value.groupNumber);
                keysToChange = new List<int>();

                if (grp.Count() > 0)
                {
                    // Renumbering restarts at 1 only when some group exists. Otherwise
                    // NextAvaliableGroupNo keeps its old value.
                    PhotoOrganizer.cGlobal.NextAvaliableGroupNo = 1;

                    foreach (var f in grp)
                    {
                        int iGroupNoCount = f.Count();
                        bool ChangeGroupNo = false;

                        if (iGroupNoCount > 1)
                        {
                            // Every member of a grouping shares one number, so checking the first
                            // one is enough. A group that already has the next free number is left
                            // as it is.
                            if (f.ElementAt(0).Value.groupNumber == PhotoOrganizer.cGlobal.NextAvaliableGroupNo)
                            {
                                //Image File at index 0, already got the right group number, skip the loop
                                PhotoOrganizer.cGlobal.NextAvaliableGroupNo++;
                                continue;
                            }
                        }

                        // Example: groups numbered 2 (three images), 5 (one) and 7 (two), met in
                        // that order, become 1, 0 and 2. Key of the single image in group 5 is
                        // collected for ResetGroupNumber.
                        foreach (KeyValuePair<int, cImageFileInfo> p in f)
                        {
                            if (iGroupNoCount > 1)
                            {
                                p.Value.groupNumber = PhotoOrganizer.cGlobal.NextAvaliableGroupNo;
                                ChangeGroupNo = true;
                                continue;
                            }
                            else
                            {
                                // A group with one image is no longer a group: its number drops to
                                // 0 and it does not use up a number, so the remaining numbers stay
                                // contiguous.
                                ChangeGroupNo = false;
                                keysToChange.Add(p.Key);
                                cGlobal.listImageFileInfo[p.Key].groupNumber = 0;
                            }
                        }

                        if (ChangeGroupNo)
                            PhotoOrganizer.cGlobal.NextAvaliableGroupNo++;
                    }
                }

                // Runs even when keysToChange is empty, so SelectionAssistant is told about every
                // pass.
                PhotoOrganizer.SelectionAssistant.ResetGroupNumber(keysToChange);

                return;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.SortImageListByGroup", ex, false);
            }
            finally
            {
                if (keysToChange != null)
                    keysToChange.Clear();

                keysToChange = null;
            }
        }

        internal static void MoveImageToGroup(List<int> keysToMove, int toDupGroupIndex)
        {
            List<int> keysInGroup = null;

            try
            {
                //Get the duplicates group index of the destination group
                int iTargetGroupIndex = cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber == toDupGroupIndex).Select(p => p.Value.DuplicatesGroupIndex).FirstOrDefault();

                keysInGroup = new List<int>();

                //Move the images of each group into the destination group
                foreach (int ki in keysToMove)
                {
                    //Get first key found in the group
                    bool bFirstFound = true;
                    int iFirstFoundIndex = -1;

                    // All with a lambda that returns true visits every image of the source group.
                    // Each image is collected and given the destination group number and
                    // duplicates group index.
                    cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber == ki)
                                        .All(p =>
                                        {
                                            if (bFirstFound)
                                            {
                                                iFirstFoundIndex = p.Key;
                                                bFirstFound = false;
                                            }

                                            keysInGroup.Add(p.Key);

                                            p.Value.groupNumber = toDupGroupIndex;
                                            p.Value.DuplicatesGroupIndex = iTargetGroupIndex;

                                            return true;
                                        });

                    // The duplicates group that held the first moved image is emptied, because its
                    // keys are re-added to the destination below. If the source group had no
                    // images, iFirstFoundIndex stays -1; FirstOrDefault then gives null unless
                    // some group holds -1. The resulting exception goes to the catch, and any
                    // groups handled before it stay moved.
                    cGlobal.arrAllFilesGrouping.Where(p => p.childrenKey.Contains(iFirstFoundIndex)).FirstOrDefault().childrenKey.Clear();
                }

                //Get index of the destination group
                int iIndexToUse = cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber == toDupGroupIndex && !keysInGroup.Contains(p.Key)).FirstOrDefault().Key;

                //Insert Images into group where destination index is same as dest GroupNumber
                cGlobal.arrAllFilesGrouping.Where(p => p.childrenKey.Contains(iIndexToUse)).FirstOrDefault().childrenKey.AddRange(keysInGroup);
  
                return;

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.MoveImageToGroup", ex, false);
            }
            finally
            {
                if (keysInGroup != null)
                    keysInGroup.Clear();

                keysInGroup = null;
            }
        }

        internal static bool UnMarkCurrentGroup(int filterOutKeyCurrent = -1, int keyToMarkInstead = -1)
        {
            bool wasUnmarked = false;

            List<int> keysInGroup = null;

            try
            {
                keysInGroup = new List<int>();

                // A positive argument limits the check to that one group number. Otherwise every
                // group is checked, including the entries whose groupNumber is 0.
                if (filterOutKeyCurrent > 0)
                {
                    var g = cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber == filterOutKeyCurrent);

                    // Action is taken only when every image in the group is marked. One image is
                    // then unmarked so the group keeps a survivor. For an empty group both counts
                    // are 0, and ElementAt(0) throws, which ends in the catch with false.
                    if (g.Count() == g.Where(p => p.Value.isMark).Count())
                    {
                        int iKeyToUnMark = g.ElementAt(0).Key;

                        // keyToMarkInstead picks which image to leave unmarked. Any value from 0
                        // upward overrides the default choice, the first image in dictionary
                        // order.
                        if (keyToMarkInstead > -1)
                            iKeyToUnMark = keyToMarkInstead;

                        keysInGroup.Add(iKeyToUnMark);
                        cGlobal.listImageFileInfo[iKeyToUnMark].isMark = false;
                    }
                }
                else
                {
                    // All with a lambda that returns true walks every group. In a fully marked
                    // group, the first image is unmarked.
                    cGlobal.listImageFileInfo.GroupBy(p => p.Value.groupNumber).All(p =>
                    {
                        if (p.Where(pp => pp.Value.isMark).Count() == p.Count())
                        {
                            keysInGroup.Add(p.ElementAt(0).Key);
                            p.ElementAt(0).Value.isMark = false;
                        }
                        return true;
                    });
                }

                if (keysInGroup.Count > 0)
                {
                    wasUnmarked = true;
                    // The unmarked keys are passed with 0 so SelectionAssistant can bring the
                    // view's check state into line with the flags changed above.
                    PhotoOrganizer.SelectionAssistant.MarkIdsChecked(keysInGroup, 0);
                }


                return wasUnmarked;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HS.UnMarkCurrentGroup", ex, false);
                return wasUnmarked;
            }
            finally
            {
                if (keysInGroup != null)
                    keysInGroup.Clear();

                keysInGroup = null;
            }
        }

        internal static void GetExfInfo(int p)
        {
            try
            {
                // EXIF data is loaded lazily. When none is present, it is read from the file path,
                // and if that read throws, the stream-based fallback is used.
                if( cGlobal.listImageFileInfo[p].exifInfo == null)
                {
                    try
                    {
                        cGlobal.listImageFileInfo[p].exifInfo = new cExifInfo(cGlobal.listImageFileInfo[p].fileItem.FullPath);
                    }
                    catch (Exception)
                    {
                        HandleExifExceptionInFileInfo(p);
                    }
                }
                else
                {
                    // Existing EXIF data is reloaded only for a modified file. bFileModified is
                    // not cleared here, so each later call reloads again.
                    if (cGlobal.listImageFileInfo[p].bFileModified)
                    {
                        // FileExifId is saved before the reload and copied onto the new object
                        // afterwards, so a reload keeps the same id.
                        int iCurrentFileExifId = cGlobal.listImageFileInfo[p].exifInfo.FileExifId;

                        try
                        {
                            cGlobal.listImageFileInfo[p].exifInfo = new cExifInfo(cGlobal.listImageFileInfo[p].fileItem.FullPath);
                        }
                        catch (Exception)
                        {
                            HandleExifExceptionInFileInfo(p);
                        }

                        // The fallback nulls exifInfo before it reads. If it also fails, exifInfo
                        // stays null, and the fallback is tried once more here.
                        if (cGlobal.listImageFileInfo[p].exifInfo == null)
                            HandleExifExceptionInFileInfo(p);

                        if (cGlobal.listImageFileInfo[p].exifInfo != null)
                            cGlobal.listImageFileInfo[p].exifInfo.FileExifId = iCurrentFileExifId;

                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.GetExfInfo - ", ex, false);
            }
        }

       
        private static void HandleExifExceptionInFileInfo(int p)
        {
            //SOME PHONES OR TABLETS SOMETIMES GIVE AN ERROR WHEN FETCHING EXIF INFO FROM THE FILE PATH
            try
            {
                // Failures of the path-based cExifInfo read end up here. The image is then opened
                // from a stream and passed to GetExfInfoHSExtension.
                string ImagePath = cGlobal.listImageFileInfo[p].fileItem.FullPath;

                // For a missing file, the method returns without clearing exifInfo, so any earlier
                // value is kept.
                if (!File.Exists(ImagePath))
                    return;

                FileStream fs = null;
                Image imgOriginal = null;

                try
                {
                    // exifInfo is cleared first, so GetExfInfoHSExtension always builds a new
                    // cExifInfo from the image. If the open fails, exifInfo stays null.
                    cGlobal.listImageFileInfo[p].exifInfo = null;

                    using (fs = File.OpenRead(ImagePath))
                    {
                        // The two false arguments skip embedded color management and full
                        // image-data validation. Only the metadata is needed here.
                        using (imgOriginal = Image.FromStream(fs, false, false))
                        {
                          GetExfInfoHSExtension(p, imgOriginal);
                        }
                    }
                }
                catch (Exception exRead)
                {
                    cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.GetExfInfo(2) - ", exRead, false);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                    }

                    fs = null;

                    if (imgOriginal != null)
                        imgOriginal.Dispose();

                    imgOriginal = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.HandleExifExceptionInFileInfo", ex, false);
            }
        }

        internal static void GetExfInfoHSExtension(int p, System.Drawing.Image imgOriginal)
        {
            try
            {
                // Same rules as GetExfInfo, with the data read from an image already in memory:
                // load it when none is present, and rebuild it for a modified file while keeping
                // its FileExifId.
                if (cGlobal.listImageFileInfo[p].exifInfo == null)
                {
                    cGlobal.listImageFileInfo[p].exifInfo = new cExifInfo(p, imgOriginal);
                }
                else
                {
                    if (cGlobal.listImageFileInfo[p].bFileModified)
                    {
                        int iCurrentFileExifId = cGlobal.listImageFileInfo[p].exifInfo.FileExifId;
                        cGlobal.listImageFileInfo[p].exifInfo = new cExifInfo(p, imgOriginal);
                        cGlobal.listImageFileInfo[p].exifInfo.FileExifId = iCurrentFileExifId;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.GetExfInfoHSExtension - ", ex, false);
            }
        }

        #region Functions for Re-Scan

        internal static void AddFilesFoldersAddedInCurrentInstance(IEnumerable<string> sNewScanFolderInCurrentInstance)
        {
            // The list is created on first use. AddRange appends without checking for duplicates,
            // and with no try/catch here, an exception such as from a null argument reaches the
            // caller.
            if (AppForms.oWizard.oWizardHome.ScanFoldersAddedInCurrentInstance == null)
                AppForms.oWizard.oWizardHome.ScanFoldersAddedInCurrentInstance = new List<string>();

            AppForms.oWizard.oWizardHome.ScanFoldersAddedInCurrentInstance.AddRange(sNewScanFolderInCurrentInstance);
        }

        internal static bool JointScanNReScanFoldersCheck(string sVirtualRootId, IEnumerable<string> foldersFromCase)
        {
            bool result = false;

            if (foldersFromCase == null)
                return result;

            // Returns true when some entry equals sVirtualRootId, compared without regard to case.
            // A match that is null or empty still gives false, because IsNullOrEmpty is tested on
            // the matched entry.
            if (!String.IsNullOrEmpty(foldersFromCase.Where(p => String.Compare(p, sVirtualRootId, true) == 0).FirstOrDefault()))
                result = true;

            return result;
        }

        /// <summary>
        /// Check if a potential child folder is part of an existing folder. Returns boolean value if an existin folder can be cound to hold th epotential child folder. e.g.: C:\Temp and C:\Temp\TempChild will return true
        /// </summary>
        internal static bool ValidateFolderIsChildOfAnyExistingFolder(string folderPath, IEnumerable<string> searhIntoFolders)
        {
            bool bIsChild = false;

            try
            {
                // This is a prefix test, ignoring case under the current culture, on the
                // AddBackSlash forms of both paths. A folder equal to one in the list also counts
                // as a child. A null list throws inside the try, which logs it and returns false.
                foreach (string s in searhIntoFolders)
                {
                    if (FileFunctions.AddBackSlash(folderPath).StartsWith(FileFunctions.AddBackSlash(s), StringComparison.CurrentCultureIgnoreCase))
                    {
                        bIsChild = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.ValidateFolderIsChildOfAnyExistingFolder", ex, false);
            }

            return bIsChild;
        }

        /// <summary>
        /// Check if folder exists in a list of folder. Returns true if it does
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="searhInFolders"></param>
        /// <returns></returns>
        internal static bool FolderExistsInListOfFolders(string folderPath, IEnumerable<string> searhInFolders)
        {
            bool bExist = false;

            try
            {
                foreach (string s in searhInFolders)
                {
                    // Both sides go through AddBackSlash before the case-insensitive compare, so
                    // the same folder written with or without the trailing form is matched alike.
                    // The method returns true as soon as one matches.
                    if (String.Compare(FileFunctions.AddBackSlash(s), FileFunctions.AddBackSlash(folderPath), true) == 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.FolderExistsInListOfFolders", ex, false);
            }

            return bExist;
        }

        #endregion

        internal static void RemoveLockStatusFromKeyLockListInListImageFileInfo()
        {
            try
            {
                if (cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0)
                    return;

                // Every locked entry is unlocked. All with a lambda that returns true makes sure
                // each one is visited.
                cGlobal.listImageFileInfo.Where(p => p.Value.isLocked == true).All(p => { p.Value.isLocked = false; return true; });

                //UPDATE FORM LIST
                System.Collections.Generic.IEnumerable<Manina.Windows.Forms.ImageListViewItem> arrFilteredList = null;

                // Only the list the view is showing is re-enabled: the filtered search results
                // when filtering is on and that list exists, otherwise the full ImageItemsList.
                if (AppForms.oOptions.oResult.oResultHeader.filterItems && PhotoOrganizer.cGlobal.SearchResultItemList != null)
                    arrFilteredList = PhotoOrganizer.cGlobal.SearchResultItemList.Where(p => !p.Enabled).Select(p => p);
                else
                    arrFilteredList = PhotoOrganizer.cGlobal.ImageItemsList.Where(p => !p.Enabled).Select(p => p);

                arrFilteredList.All(p => { p.Enabled = true; return true; });

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("HashTableFunctions.unMarkAll", ex, false);
            }
        }
    }
}
