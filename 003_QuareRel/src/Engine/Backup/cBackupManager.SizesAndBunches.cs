/*
 * Works out how many files and bytes each selected smart-backup category would cover, and uploads
 * bunches of files while keeping a master file list in step. GetSmartBackupSizeInfo walks the
 * options flagged in the backup data's smart selection and hands each one to GetSmartItemSize.
 * That method reads every valid serialized XML list for the option through
 * GetSerializedFileSizeInfo, sums the per-file counts and sizes, and stores the totals in the
 * shared upload info. The instance counters nTotalFiles and _nTotalFilesNeedProcess are only ever
 * added to here, so they accumulate across calls. UploadBunch backs up one bunch, removes its
 * items from the master list, then either splits them further or writes the merged master list
 * back to its XML file.
 */
using QuareRel.Engine.Scanner;
using System;
using System.Data;
using System.Data.SQLite;
using QuareRel.RightBackupClient;
using System.Collections.Generic;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Settings;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using IPCCommunication;
using System.Linq;

namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {
        /// <summary>
        /// Sizes one serialized folder list: deserializes it, filters out folders that do not
        /// belong to this category, and reports the file count and byte total of what remains
        /// through the two ref outputs.
        /// </summary>
        private cEnums.eErrorCodes GetSerializedFileSizeInfo(cClientEnum.eSmartOptions eTypeFileName, string strFile, ref long nTotalProcessedItemsSize, ref long nTotalFileCount, ref List<cDriveFileDetails> lstDriveDetails, cBackupData oBackupData, bool SkipBackupedFiles)
        {
            cSerializer oSerilizer = null;
            // Outputs are zeroed first, so every early SUCCESS return (wrong drive, cancel, stop)
            // reports zero files and zero bytes to the caller's running sums.
            nTotalProcessedItemsSize = 0;
            nTotalFileCount = 0;
            Dictionary<string, cDirectoryFileItem> dtList = null;
            try
            {
                // The file name without extension is compared, lowercased, against the drive of
                // the current desktop path; lists for other drives are skipped as a success rather
                // than an error.
                string currentDesktopDrive = cGlobalSettings.GetDriveLetterWithoutSlash(cGlobalSettings.sCurrentDesktopPath.ToLower());
                if (!Path.GetFileNameWithoutExtension(strFile).ToLower().StartsWith(currentDesktopDrive.ToLower()))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }
                oSerilizer = new cSerializer();
                // Only the non-desktop branch uses this regex: any folder key it matches is
                // dropped from the count.
                Regex oPaths = cGlobalSettings.CreateRegexfromList(oBackupData.LsPersonalFolderList);
                // Cancellation and stop both return SUCCESS, so GetSmartItemSize does not treat an
                // abort as a failure.
                if (cGlobalSettings.IsCancellationRequested(false) || cGlobalSettings.bIsScanStop)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // WaitOne blocks this thread until the pause handle is signalled again; the same
                // cancel and pause checks are repeated between each expensive step.
                if (cGlobalSettings.bIsScanPause)
                    cGlobalSettings.ScanPauseObject.WaitOne();

                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();

                // The only path that returns NO_CLIENT_DISK_SPACE; the caller sees any non-SUCCESS
                // code the same way and gives up on the whole option.
                if (!cWin32APIs.IsMinDiskAvalaible())
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cBackupManager.ProcessXml cWin32APIs.IsMinDiskAvalaible() == false. All Drive Free Space < 500 MB", false);
                    return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
                }

                // A deserialization failure returns FAILED, which makes GetSmartItemSize return
                // false for this option.
                if (!oSerilizer.DeserializeFromXML<string, cDirectoryFileItem>(ref dtList, strFile))
                {
                    return cEnums.eErrorCodes.FAILED;
                }
                else
                {
                    if (dtList == null && dtList.Count <= 0)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                }

                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                if (cGlobalSettings.bIsScanPause)
                    cGlobalSettings.ScanPauseObject.WaitOne();

                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
               
                cGlobalSettings.oLogger.WriteLogVerbose(string.Format("{0} ProcessXml :: before filter = {1} xml path = {2}",
                    dtList.Values.Sum(n => n.fileItems.Count), dtList.Values.Sum(n => n.getTotalSize()), strFile), false);
                Dictionary<string, cDirectoryFileItem> dtListFiltered = null;
                // Desktop entries are copied first so that FilterDesktopEntries edits the copy and
                // not dtList; it may also add to lstDriveDetails, which the caller carries across
                // all files of the option.
                if (eTypeFileName == cClientEnum.eSmartOptions.DESKTOP
                    && cGlobalSettings.DesktopTypeAllowed)
                {
                    dtListFiltered = dtList.ToDictionary(n => n.Key, n => n.Value);
                    FilterDesktopEntries(ref dtListFiltered, ref lstDriveDetails, false);
                }
                else
                {
                    dtListFiltered = dtList.Where(n => !oPaths.IsMatch(n.Key)).ToDictionary(n => n.Key, n => n.Value);
                }
                cGlobalSettings.oLogger.WriteLogVerbose(string.Format("{0} ProcessXml :: after filter = {1} xml path = {2}",
                    dtList.Values.Sum(n => n.fileItems.Count), dtList.Values.Sum(n => n.getTotalSize()), strFile), false);
                if (dtListFiltered == null && dtListFiltered.Count <= 0)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }
                if (cGlobalSettings.bIsScanPause)
                    cGlobalSettings.ScanPauseObject.WaitOne();

                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();

                // Both branches compute the same count and size; only the SkipBackupedFiles branch
                // also adds to _nTotalFilesNeedProcess.
                if (!SkipBackupedFiles)
                {
                    // Folders with no files are dropped before RemoveBlankKeys; for example,
                    // folders holding 3, 0 and 2 files give nTotalFileCount 5, with size summed
                    // from each folder's getTotalSize.
                    Dictionary<string, cDirectoryFileItem> dtListFilteredBlankRemoved = (dtListFiltered.Where(n => n.Value.fileItems.Count > 0)
                        .ToDictionary(n => n.Key, n => n.Value)).RemoveBlankKeys();

                    nTotalFileCount = dtListFilteredBlankRemoved.Values.Sum(n => n.fileItems.Count);
                    // nTotalFiles is an instance field, so it grows with every list sized by this
                    // manager.
                    nTotalFiles = nTotalFiles + nTotalFileCount;

                    nTotalProcessedItemsSize = dtListFilteredBlankRemoved.Values.Sum(n => n.getTotalSize());
                    if (dtListFilteredBlankRemoved != null)
                    {
                        // Clear empties only the dictionary built by ToDictionary here, so
                        // dtListFiltered and dtList keep their entries.
                        dtListFilteredBlankRemoved.Clear();//MEMORY
                        dtListFilteredBlankRemoved = null;
                    }
                }
                else
                {
                    Dictionary<string, cDirectoryFileItem> dtListFilteredBlankRemoved = (dtListFiltered.Where(n => n.Value.fileItems.Count > 0)
                        .ToDictionary(n => n.Key, n => n.Value)).RemoveBlankKeys();

                    nTotalFileCount = dtListFilteredBlankRemoved.Values.Sum(n => n.fileItems.Count);
                    nTotalFiles = nTotalFiles + nTotalFileCount;

                    nTotalProcessedItemsSize = dtListFilteredBlankRemoved.Values.Sum(n => n.getTotalSize());
                   
                    // Summed over dtListFiltered rather than the blank-removed copy, so this total
                    // can exceed nTotalFileCount by the files in any entries that RemoveBlankKeys
                    // drops.
                    _nTotalFilesNeedProcess += dtListFiltered.Values.Sum(n => n.fileItems.Count);

                    if (dtListFilteredBlankRemoved != null)
                    {
                        dtListFilteredBlankRemoved.Clear();//MEMORY
                        dtListFilteredBlankRemoved = null;
                    }
                }

                return cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the filters or sums, is logged and reported as
                // FAILED.
                cGlobalSettings.oLogger.WriteLogException("PerformBackup: ", ex);
                return cEnums.eErrorCodes.FAILED;

            }
            finally
            {
                if (oSerilizer != null)
                {
                    oSerilizer = null;
                }
            }
        }
        /// <summary>
        /// Resets the shared upload info and sizes each smart option whose flag is set in
        /// oBackupData.SmartSelection; returns FAILED as soon as one option fails.
        /// </summary>
        public cEnums.eErrorCodes GetSmartBackupSizeInfo(cBackupData oBackupData, bool SkipBackupedFiles)
        {
            try
            {
                cEnums.eErrorCodes InfoCode = cEnums.eErrorCodes.SUCCESS;
                // A fresh cUploadInfo per call; it is passed by ref to each option so all of them
                // write their totals into the same object.
                oUploadInfo = new cUploadInfo();
                string schemaPath = oBackupData.CurrentDesktopPath;
                cClientEnum.eSmartOptions oOption = (cClientEnum.eSmartOptions)oBackupData.SmartSelection;

                // Every declared enum value is tried: All_SMART_SEL is never sized on its own, and
                // CUSTOM_SELECTION is skipped while the other category is disabled, even if its
                // flag is set.
                foreach (cClientEnum.eSmartOptions oSmartOption in Enum.GetValues(typeof(cClientEnum.eSmartOptions)))
                {
                    if (oSmartOption == cClientEnum.eSmartOptions.All_SMART_SEL)
                        continue;
                    if (cGlobalSettings.IsOtherCategoryEnabled() == false && oSmartOption == cClientEnum.eSmartOptions.CUSTOM_SELECTION)
                        continue;
                    if (cGlobalSettings.IsCancellationRequested(false))
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsScanPause)
                        cGlobalSettings.ScanPauseObject.WaitOne();

                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();

                    if (EnumUtils.IsFlagSet(oOption, oSmartOption))
                    {
                        // The first failing option stops the loop; totals already stored for
                        // earlier options stay in oUploadInfo.
                        if (!this.GetSmartItemSize(oSmartOption, ref oUploadInfo, oBackupData, SkipBackupedFiles))
                        {
                            return cEnums.eErrorCodes.FAILED;
                        }
                    }
                }
                return InfoCode;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cSmartSection.GetSmartBackupSizeInfo: ", ex);
                return cEnums.eErrorCodes.FAILED;
            }
            finally
            {
                if (oBackupData != null)
                {
                    oBackupData = null;
                }
            }
        }
        /// <summary>
        /// Sums counts and sizes over all valid serialized lists of one option and stores them in
        /// oUploadInfo; returns true on success and also on cancellation, false if any list fails
        /// or an exception is thrown.
        /// </summary>
        public bool GetSmartItemSize(cClientEnum.eSmartOptions oTypeFileName, ref cUploadInfo oUploadInfo, cBackupData oBackupData, bool SkipBackupedFiles)
        {
            bool bSuccess = false;
            try
            {
                long nTotalFileCount = 0;
                long nTotalProcessedItemsSize = 0;
                long nTotalFileCountTemp = 0;
                long nTotalProcessedItemsSizeTemp = 0;
                long nPhotoCountTemp = 0;
                long nPhotoTotalCount = 0;
                long nPhotoSizeTemp = 0;
                long nPhotoTotalSize = 0;
                long nVideoSizeTemp = 0;
                long nVideoTotalSize = 0;
                long nVideoCountTemp = 0;
                long nVideoTotalCount = 0;
                // Starts null and is passed by ref to every list, so desktop filtering can build
                // it up across files; it reaches SetSmartItemValues still null if nothing filled
                // it.
                List<cDriveFileDetails> lstDriveDetails = null;
                // The folder comes from the option's description attribute and only *.xml files
                // are listed; Directory.GetFiles throws if the folder is missing, which lands in
                // the catch and returns false.
                foreach (var strFile in System.IO.Directory.GetFiles(cGlobalSettings.GetScanSerializedXmlFolderPath(EnumUtils.stringValueOfDescAttr(oTypeFileName)), "*.xml"))
                {

                    // Files whose names IsSmartDataSerializedFileValid rejects are ignored without
                    // touching the totals.
                    if (cGlobalSettings.IsSmartDataSerializedFileValid(Path.GetFileName(strFile), EnumUtils.stringValueOfDescAttr(oTypeFileName)))
                    {
                        Trace.WriteLine(strFile);
                        if (cGlobalSettings.IsCancellationRequested(false))
                        {
                            return true;
                        }

                        if (cGlobalSettings.bIsScanPause)
                            cGlobalSettings.ScanPauseObject.WaitOne();

                        if (cGlobalSettings.bIsBackupPause)
                            cGlobalSettings.BackupPauseObject.WaitOne();

                        // The temp values logged here are still the previous file's results, since
                        // GetSerializedFileSizeInfo resets them only once it is called.
                        cGlobalSettings.oLogger.WriteLogVerbose(string.Format("Get{0}FileList, file_cnt = {1}, size = {2}, xml file = {3}",
                               oTypeFileName, nTotalFileCountTemp, nTotalProcessedItemsSizeTemp, strFile), false);

                        if (cEnums.eErrorCodes.SUCCESS != GetSerializedFileSizeInfo(oTypeFileName, strFile,
                            ref nTotalProcessedItemsSizeTemp, ref nTotalFileCountTemp,
                            ref lstDriveDetails, oBackupData, SkipBackupedFiles))
                        {
                            // A single failing list aborts the option, and nothing is written to
                            // oUploadInfo for it.
                            return false;
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose(string.Format("After Get{0}FileList,  file_cnt = {1}, size = {2}, xml file = {3}",
                        oTypeFileName, nTotalFileCountTemp, nTotalProcessedItemsSizeTemp, strFile), false);

                        // Running totals; for example, lists of 10 files/4 MB and 5 files/1 MB
                        // give 15 files and 5 MB.
                        nTotalFileCount = nTotalFileCount + nTotalFileCountTemp;
                        nTotalProcessedItemsSize = nTotalProcessedItemsSize + nTotalProcessedItemsSizeTemp;

                        //calculate Photo/video item size/count
                        nPhotoTotalCount = nPhotoTotalCount + nPhotoCountTemp;
                        nPhotoTotalSize = nPhotoTotalSize + nPhotoSizeTemp;
                        nVideoTotalSize = nVideoTotalSize + nVideoSizeTemp;
                        nVideoTotalCount = nVideoTotalCount + nVideoCountTemp;
                        cGlobalSettings.oLogger.WriteLogVerbose(string.Format("After Summing, {0} nTotalFileCount  = {1}, nTotalProcessedItemsSize = {2}",
                        oTypeFileName, nTotalFileCount, nTotalProcessedItemsSize), false);
                    }

                }

                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return true;
                }
                if (cGlobalSettings.bIsScanPause)
                    cGlobalSettings.ScanPauseObject.WaitOne();

                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();

                // Totals reach oUploadInfo only here, after every list has been read; a
                // cancellation before this point returns true without storing them.
                cGlobalSettings.scannerRules.SetSmartItemValues(ref oUploadInfo, oTypeFileName, nTotalFileCount, nTotalProcessedItemsSize, nPhotoTotalSize,
                    nPhotoTotalCount, nVideoTotalCount, nVideoTotalSize, lstDriveDetails);
                bSuccess = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cBackupManager.GetSmartItemSize failed", ex);
                bSuccess = false;
            }
            return bSuccess;
        }
        /// <summary>
        /// Folds one bunch into the final upload dictionary, keyed by folder.
        /// </summary>
        private void MergeDictionarytoFinalDictionary(ref Dictionary<string, cDirectoryFileItem> dtFinalItemsForUpload, Dictionary<string, cDirectoryFileItem> dtDictionaryUploadBunch)
        {
            try
            {
                foreach (KeyValuePair<string, cDirectoryFileItem> kvp in dtDictionaryUploadBunch)
                {
                    if (dtFinalItemsForUpload.ContainsKey(kvp.Key))
                    {
                        // Union keeps the existing items in order and appends only those not
                        // already present by the default equality of the item type; ToList then
                        // replaces the folder's list object, and duplicates already in the
                        // existing list also collapse.
                        dtFinalItemsForUpload[kvp.Key].fileItems = dtFinalItemsForUpload[kvp.Key].fileItems.Union(kvp.Value.fileItems).ToList();
                    }
                    else
                    {
                        // The bunch's own cDirectoryFileItem object is added, so the two
                        // dictionaries then share it and later changes through either are seen by
                        // both.
                        dtFinalItemsForUpload.Add(kvp.Key, kvp.Value);
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; folders merged before the failure stay merged.
                cGlobalSettings.oLogger.WriteLogException("MergeDictionarytoFinalDictionary: ", ex);
            }
        }
        /// <summary>
        /// Backs up one bunch, removes its items from the master list, and then either splits the
        /// bunch or writes the merged master list to sXMLFile; dtUploadBunch always comes back as a
        /// new empty dictionary.
        /// </summary>
        public cEnums.eErrorCodes UploadBunch(ref Dictionary<string, cDirectoryFileItem> DtAllFiles,
            ref Dictionary<string, cDirectoryFileItem> dtUploadBunch, string sXMLFile,
            cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bIsUsingFilesBunch)
        {
            // Starts as FAILED and is overwritten by each step's status before it is returned.
            cEnums.eErrorCodes eStatus = cEnums.eErrorCodes.FAILED;
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("DoUploadBunchfromDataTable", false);
                // A null bunch, an empty bunch, or one whose folders all hold no files counts as
                // success with nothing uploaded; the finally block still resets it.
                if (dtUploadBunch == null
                    || dtUploadBunch.Count <= 0
                    || dtUploadBunch.Values.Sum(n => n.fileItems.Count) <= 0)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("DoUploadBunchfromDataTable     SUCCESS", false);
                    return cEnums.eErrorCodes.SUCCESS;
                }
                cGlobalSettings.oLogger.WriteLogVerbose("DataTable to upload", false);
                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();

                // If the backup of the bunch fails, the method returns before the master list
                // changes, so those items stay in DtAllFiles.
                eStatus = enumBackupDirInfo(dtUploadBunch, scanBackupType);
                cGlobalSettings.oLogger.WriteLogVerbose("After processFiles", false);
                if (eStatus != cEnums.eErrorCodes.SUCCESS)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("processxml->eStatus!=cStatus.SUCCESS", false);
                    return eStatus;
                }

                // A ref parameter cannot be used inside a lambda, so this local alias is needed
                // for the removal below.
                Dictionary<string, cDirectoryFileItem> dtAllFiles = DtAllFiles;
                foreach(var kvp in dtUploadBunch)
                {
                    // Uploaded items are taken out of the master list where it holds their folder;
                    // the bunch may hold folders of an earlier smart option that this list lacks.
                    if (dtAllFiles.ContainsKey(kvp.Key))
                        kvp.Value.fileItems.ForEach(fileItem => dtAllFiles[kvp.Key].fileItems.Remove(fileItem));
                }

                // With file bunches the items go to SplitAndMergeData; otherwise the bunch is
                // merged into the master list, which is saved to disk.
                if (bIsUsingFilesBunch)
                {
                    eStatus = SplitAndMergeData(dtUploadBunch);
                    if (cEnums.eErrorCodes.SUCCESS != eStatus)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("cBackupManager.UploadBunch() eStatus != cEnums.eErrorCodes.SUCCESS", false);
                        return eStatus;
                    }
                }
                else
                {
                    // The result of Merge replaces the caller's master dictionary through the ref
                    // parameter.
                    DtAllFiles = DtAllFiles.Merge(dtUploadBunch, false);
                    if (!cGlobalSettings.oSerializer.SerializeToXML(DtAllFiles, sXMLFile))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("cBackupManager.UploadBunch() SerializeToXML Failed", false);
                        return cEnums.eErrorCodes.FAILED;
                    }
                    // All is used as a loop here; because the lambda always returns true, every
                    // folder's list is emptied. The folder keys stay, and the data has already
                    // been written to sXMLFile above.
                    DtAllFiles.Values.All(n => { n.fileItems.Clear(); return true; });

                }

                cGlobalSettings.oLogger.WriteLogVerbose("DoUploadBunchfromDataTable     SUCCESS", false);
            }
            finally
            {
                // Clear also empties the dictionary object the caller passed in, and the ref
                // parameter then receives a new empty dictionary. This runs on every return and on
                // exceptions, which are not caught here and pass on to the caller.
                if (dtUploadBunch != null)
                {
                    dtUploadBunch.Clear();
                    dtUploadBunch = null;
                    dtUploadBunch = new Dictionary<string, cDirectoryFileItem>();
                }
            }
            return eStatus;
        }
    }
}
