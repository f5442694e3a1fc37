/*
 * Backs up the files found by an earlier scan, reading them from per-drive serialized XML files
 * and sending them to UploadBunch in blocks of up to 50. The method walks every smart-selection
 * option, and inside each option every drive from GetDrivesForPath. For each drive it loads the
 * saved entries, prunes and rewrites the saved file, filters what remains according to the backup
 * type, and then either adds to a count or moves the files into a shared block that is uploaded
 * whenever it reaches 50. Progress lives in fields of cBackupManager and in cGlobalSettings, which
 * is also polled throughout for cancel and pause requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPCCommunication;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using Amazon.S3;
using Amazon.S3.Util;
using QuareRel.Engine.DataParser;
using System.Runtime.InteropServices;
using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {

        #region Start Backup With Fixed File Count

        /// <summary>
        /// This method used to start backup.
        /// Get list of all serialized files from scan summary table and start backup operation
        /// Deserialize file one by one and add files in block format
        /// </summary>
        public eErrorCodes StartBackupWithFixedNumberOfFilesBlock(cBackupData customBackupData, Dictionary<string, cClientEnum.eSmartOptions> smartOptionsPlusDrive, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, cClientEnum.SCAN_BACKUP_TYPE scanBackupTypeInput, bool bReturnCustomFileCountWithSkippedSelectedSmartFiles, ref long nCustomFileCount, bool bReturnCountOnly)
        {
            // Holds the result of the last UploadBunch call so that a failure can be returned. The
            // successful end of the method returns SUCCESS directly rather than this value.
            eErrorCodes returnErrorCode = eErrorCodes.FAILED;
            cSerializer serializerTemp = null;
            // The block waiting to be uploaded. It is not reset between drives or options, so one
            // block can hold files from several drives or options until it reaches 50.
            Dictionary<string, cDirectoryFileItem> fileToBeuploadedDictionary = null;
            // Entries of the drive being processed. The same variable is reused for every drive
            // and is passed by ref to both DeserializeFromXML and UploadBunch.
            Dictionary<string, cDirectoryFileItem> convertedFilesPerDrive = null;
            // Stays false in this method, so CustomBackup always passes false for including the
            // smart-file selection.
            bool bUseCustomTimeOffSet = false;
            try
            {

                /************************* FileProcessLogger changes begin *******************************/
                if (cGlobalSettings.fileProcessLogger == null)
                    cGlobalSettings.fileProcessLogger = new FileProcessLogger();
                // The process database is initialised here, before any of the
                // SetConfigurationValue calls made further down.
                cGlobalSettings.fileProcessLogger.InitDB();
                nTotalFiles = customBackupData.nTotalFileCount;
                nTotalFileSize = customBackupData.nTotalFileSize;
                oUploadInfo = null;
                // Overrides the size just read from customBackupData, so the size total starts at
                // zero for this run.
                nTotalFileSize = 0;
                // Upload counters and UI progress are zeroed before any drive is read, because
                // nTotalFiles is later rebuilt from these counters.
                UploadingFilesCount = CompletedUploadSizeCount = 0;
                SendTotalFileSizeProgressToUI(0);
                SendTotalFileCountProgressToUI(0);
                /************************* FileProcessLogger changes end *******************************/

                if (scanBackupTypeInput != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_SCHEDULE)
                {
                    // Backups started by a schedule keep their existing unprocessed count; every
                    // other start begins with the full total.
                    nTotalUnProcessedFiles = nTotalFiles;
                }

                nSystemFilesSkipped = 0;
                bool bIncludeSmartFilesSelection = false;
                bool bIgnoreSmartSelectionOptions = false;
                bool bSkipSelectedSmartFiles = false;
                // fpsdol is a path filter that is set only in the SmartBackupPersonal case.
                // Because it is declared outside the loops, it stays set for every option handled
                // after that. obfpsdol wraps SkipBackupProcess and is passed to each filter call
                // made outside schedule and monitor backups.
                Predicate<string> fpsdol = null;
                Predicate<cFileItem> obfpsdol = SkipBackupProcess;
                Regex ofpsdol = null;
                nLastScanId = customBackupData.nLastScanId;

                //Sending Progress To UI
                SendProgressEventToUI(eProgressType.ProgressPrepare);

                // This check repeats throughout the method. A cancel request ends the method with
                // SUCCESS rather than an error, and a pause blocks the thread on BackupPauseObject
                // until it is signalled.
                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return eErrorCodes.SUCCESS;
                }
                else if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // lTotalUploadSize is taken from the used space reported by the scan settings
                // before any upload starts.
                lTotalUploadSize = cGlobalSettings.oScanSettings.GetUsedSpace();

                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return eErrorCodes.SUCCESS;
                }
                else if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                //Log Entry - Print Enter Msg In the Log File
                cGlobalSettings.oLogger.WriteLogVerbose("Entering Function: StartBackupWithFixedNumberOfFilesBlock For file backup with File Count", false);
                //Log Entry - Print Enter Msg In the Log File
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose("Entering Function: StartBackupWithFixedNumberOfFilesBlock Blocks Uploaded Files", false);
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose("Entering Function: StartBackupWithFixedNumberOfFilesBlock Blocks Backup type", false);
                //Log Entry - Print Enter Msg In the Log File
                cGlobalSettings.oLoggerRBFileStatusLog.WriteLogVerbose("Entering Function: StartBackupWithFixedNumberOfFilesBlock Blocks Uploaded Files", false);
                //Log Entry - Print Enter Msg In the Log File
                cGlobalSettings.oLoggerRBFileStatusLog.WriteLogVerbose("Entering Function: StartBackupWithFixedNumberOfFilesBlock Blocks Backup type", false);

                // The stored selection is treated as flags, so several options can be set at once
                // and are tested with IsFlagSet.
                cClientEnum.eSmartOptions SmartOption = (cClientEnum.eSmartOptions)customBackupData.SmartSelection;

                // Every value of eSmartOptions is visited in declaration order. Each value decides
                // which serialized file name is used for each drive.
                foreach (cClientEnum.eSmartOptions item in System.Enum.GetValues(typeof(cClientEnum.eSmartOptions)))
                {
                    if (cGlobalSettings.IsCancellationRequested(false))
                    {
                        return eErrorCodes.SUCCESS;
                    }
                    else if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    // An option is processed when scanBackupType is non-zero, when its flag is
                    // set, or when it is DESKTOP and DESKTOP is not set. For example, with
                    // scanBackupType 0 and no DESKTOP flag, DESKTOP is still processed, and any
                    // other unset option is skipped.
                    if ((scanBackupType != 0 || EnumUtils.IsFlagSet(SmartOption, item)) || (item == cClientEnum.eSmartOptions.DESKTOP && !EnumUtils.IsFlagSet(SmartOption, cClientEnum.eSmartOptions.DESKTOP)))
                    {
                        //Drive/DirectoryPath Relationship With Smart Selection
                        Dictionary<string, cClientEnum.eSmartOptions> oPathAndSmartSelectionOptions = smartOptionsPlusDrive
                                                                                                        .Where(xx => EnumUtils.IsFlagSet(xx.Value, item))
                                                                                                        .ToDictionary(each => each.Key, each => each.Value);

                        // With an app-started custom backup, an option is skipped when no selected
                        // path carries its flag. Every other backup type goes ahead even when no
                        // path matches.
                        if (((oPathAndSmartSelectionOptions != null && oPathAndSmartSelectionOptions.Count > 0) || scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM))
                        {
                            // The option's description attribute names its scan data. The same
                            // value is used again when building the serialized file path for each
                            // drive.
                            string scanPath = EnumUtils.stringValueOfDescAttr(item);

                            //Log Entry - Print Enter Msg In the Log File
                            cGlobalSettings.oLogger.WriteLogVerbose("Processing Data For: " + scanPath + " With backup type " + eBackupSelType.CustomBackup.ToString(), false);

                            //PM - Create Serializer Obj
                            //PM - All Files List Was Processed During Scan Stage By Folder-Wise. Here We Will Upload Files
                            //PM - Upload Files In Block Wise
                            serializerTemp = new cSerializer();
                            cGlobalSettings.GetScanSerializedXmlFolderPath(scanPath);

                            //Log Entry - Print Enter Msg In the Log File
                            cGlobalSettings.oLogger.WriteLogVerbose("Processing Serialized Data For: " + scanPath + " With backup type " + eBackupSelType.CustomBackup.ToString(), false);

                            //PM - Get Files From Serialized File Drive Wise
                            foreach (string drive in GetDrivesForPath(oPathAndSmartSelectionOptions, item, customBackupData, scanBackupType))
                            {
                                if (cGlobalSettings.IsCancellationRequested(false))
                                {
                                    return eErrorCodes.SUCCESS;
                                }
                                else if (cGlobalSettings.bIsBackupPause)
                                {
                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                }

                                // When scanBackupType is 0 and BackupType is 2, only the system
                                // drive is processed. Drive letters are compared without their
                                // trailing slash.
                                if (scanBackupType == 0
                                    && customBackupData.BackupType == 2
                                    && cGlobalSettings.GetSystemDriveLetterWithOutSlash().IsEqualTo(cGlobalSettings.GetDriveLetterWithoutSlash(drive)) == false)
                                {
                                    continue;
                                }

                                // One serialized file exists per drive root and option. Its path
                                // comes from the root with the end backslash removed plus the
                                // option's description.
                                string sSerializedXMLFilePath = cGlobalSettings.GetScanSerializedXmlPath(FileFunctions.RemoveEndBackSlash(Path.GetPathRoot(drive)), EnumUtils.stringValueOfDescAttr(item));
                                // A missing file means there is nothing saved for this drive and
                                // option. It counts as success, and the method moves on to the
                                // next drive.
                                if (!File.Exists(sSerializedXMLFilePath))
                                {
                                    returnErrorCode = eErrorCodes.SUCCESS;
                                    cGlobalSettings.oLogger.WriteLogVerbose("Serialized File Not Found: " + sSerializedXMLFilePath, false);
                                    continue;
                                }

                                if (cGlobalSettings.IsCancellationRequested(false))
                                {
                                    return eErrorCodes.SUCCESS;
                                }
                                else if (cGlobalSettings.bIsBackupPause)
                                {
                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                }

                                // Empties the previous drive's entries before this drive's data is
                                // loaded into the same variable.
                                if (convertedFilesPerDrive != null)
                                    convertedFilesPerDrive.Clear();

                                //CHECK if SPACE AVAILABLE on CLIENT AVAILABLE
                                if (!cWin32APIs.IsMinDiskAvalaible())
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose("Not Sufficient Disk Space To Process Non System PC Backup.", false);
                                    return eErrorCodes.NO_CLIENT_DISK_SPACE;
                                }

                                // A deserialization failure also ends the whole run, with FAILED.
                                if (!serializerTemp.DeserializeFromXML(ref convertedFilesPerDrive, sSerializedXMLFilePath))
                                    return eErrorCodes.FAILED;

                                if (convertedFilesPerDrive.IsNullOrEmpty())
                                {
                                    returnErrorCode = eErrorCodes.SUCCESS;
                                    continue;
                                }

                                //Log Entry - Print Enter Msg In the Log File
                                cGlobalSettings.oLogger.WriteLogVerbose("Deserialize data is not null", false);
                                Dictionary<string, cDirectoryFileItem> filteredFileDictionary;
                                int nDeletedFiles = 0;
                                int nFailedFiles = 0;
                                bool isDriveDictionaryUpdated = false;

                                // IsDirectoryEntryToBeRemoved decides, per entry, whether to drop
                                // it. It counts deleted and failed files through its ref
                                // arguments, and sets isDriveDictionaryUpdated when the saved data
                                // no longer matches.
                                Dictionary<string, cDirectoryFileItem> RemoveINtDirpaths = convertedFilesPerDrive.RemoveAll(xx => IsDirectoryEntryToBeRemoved(xx, ref nDeletedFiles, ref nFailedFiles, ref isDriveDictionaryUpdated));

                                RemoveINtDirpaths = RemoveINtDirpaths.RemoveBlankKeys();

                                cGlobalSettings.oLogger.WriteLogVerbose("Describilize data is null", false);
                                // The pruned dictionary, without blank keys, replaces the
                                // deserialized one for the rest of this drive.
                                convertedFilesPerDrive = RemoveINtDirpaths.RemoveBlankKeys();

                                // The counts and the saved file are updated only when pruning
                                // changed something. For example, 100 unprocessed with 3 deleted
                                // and 2 failed becomes 97 and then 95, and each step is written to
                                // the summary row nSummaryId.
                                if (isDriveDictionaryUpdated)
                                {
                                    if (nTotalFiles > 0 && nDeletedFiles > 0)
                                    {
                                        nTotalUnProcessedFiles -= nDeletedFiles;
                                        cGlobalSettings.fileProcessLogger.SetConfigurationValue(RBProcessSummaryColumnNames.DeletedFiles, nDeletedFiles, nSummaryId, false);
                                        cGlobalSettings.fileProcessLogger.SetConfigurationValue(RBProcessSummaryColumnNames.Unprocessed, nTotalUnProcessedFiles, nSummaryId, false);
                                    }
                                    if (nTotalFiles > 0 && nFailedFiles > 0)
                                    {
                                        nTotalUnProcessedFiles -= nFailedFiles;
                                        cGlobalSettings.fileProcessLogger.SetConfigurationValue(RBProcessSummaryColumnNames.Failed, nFailedFiles, nSummaryId, false);
                                        cGlobalSettings.fileProcessLogger.SetConfigurationValue(RBProcessSummaryColumnNames.Unprocessed, nTotalUnProcessedFiles, nSummaryId, false);
                                    }
                                    // When pruning leaves nothing, the serialized file is deleted
                                    // so that it is not loaded again. Otherwise it is rewritten
                                    // with the pruned entries, and a failed write ends the run
                                    // with CLIENT_FAILED.
                                    if (convertedFilesPerDrive.IsNullOrEmpty())
                                    {
                                        File.Delete(sSerializedXMLFilePath);
                                        returnErrorCode = eErrorCodes.SUCCESS;
                                    }
                                    else
                                    {
                                        if (!cGlobalSettings.oSerializer.SerializeToXML(convertedFilesPerDrive, sSerializedXMLFilePath))
                                        {
                                            return eErrorCodes.CLIENT_FAILED;
                                        }
                                    }
                                }

                                cGlobalSettings.oLogger.WriteLogVerbose("Recalculating Scan Data As Filtered Files Were Uploaded.", false);
                                // Entries are prepared for filtering only when scanBackupType is
                                // 0. An unselected DESKTOP uses the desktop preparation, which is
                                // also given the whole selection. Parallel.ForEach runs these
                                // calls on several threads at once, so each call should touch only
                                // the entry it is given.
                                if (scanBackupType == 0)
                                {
                                    if (item == cClientEnum.eSmartOptions.DESKTOP && !EnumUtils.IsFlagSet(SmartOption, cClientEnum.eSmartOptions.DESKTOP))
                                    {
                                        Parallel.ForEach(convertedFilesPerDrive, (pair, loopState) => PrepareDesktopEntryForFiltering(pair, SmartOption));
                                    }
                                    else
                                    {
                                        Parallel.ForEach(convertedFilesPerDrive.Values, (directoryItem, loopState) => PrepareDirectoryItemForFiltering(directoryItem));
                                    }
                                }

                                cGlobalSettings.oLogger.WriteLogVerbose("Filtering files : Starts", false);
                                // Schedule and monitor backups filter with every option off and no
                                // predicates, so the backup type and selection flags below play no
                                // part for them.
                                if (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_SCHEDULE || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR)
                                {
                                    filteredFileDictionary = convertedFilesPerDrive.GetSmartFilteredFilesCollection(false, false, null, null, false);
                                }
                                else
                                {
                                    // Selected smart files are skipped only when the caller asks
                                    // for it, and never for CUSTOM_SELECTION.
                                    bSkipSelectedSmartFiles = item != cClientEnum.eSmartOptions.CUSTOM_SELECTION && bReturnCustomFileCountWithSkippedSelectedSmartFiles;
                                    // The backup type chosen in customBackupData sets the filter
                                    // arguments. Because the flags are declared outside the loops,
                                    // each case overwrites the values left by the previous option.
                                    switch ((eBackupSelType)customBackupData.BackupType)
                                    {
                                        case eBackupSelType.SmartBackupFull:
                                            bIncludeSmartFilesSelection = true;
                                            bIgnoreSmartSelectionOptions = false;
                                            break;
                                        case eBackupSelType.CustomBackup:
                                            bIncludeSmartFilesSelection = bUseCustomTimeOffSet;
                                            bIgnoreSmartSelectionOptions = true; // Ignore Smart Selection settings for CustomBackupType
                                            // In a custom backup, the skip is turned back off for
                                            // an option that is not part of the stored selection.
                                            if (bSkipSelectedSmartFiles && item != cClientEnum.eSmartOptions.CUSTOM_SELECTION && !EnumUtils.IsFlagSet((cClientEnum.eSmartOptions)customBackupData.SmartSelection, item))
                                            {
                                                bSkipSelectedSmartFiles = false;
                                            }
                                            break;
                                        case eBackupSelType.SmartBackupPersonal:
                                            // The personal folder list becomes one regex, and a
                                            // file path passes the filter when the regex matches
                                            // it.
                                            ofpsdol = cGlobalSettings.CreateRegexfromList(customBackupData.LsPersonalFolderList);
                                            fpsdol = sPath => ofpsdol.IsMatch(sPath);  //PM Filter
                                            bIncludeSmartFilesSelection = true;
                                            bIgnoreSmartSelectionOptions = false;
                                            break;
                                        // An unknown backup type ends the run with CLIENT_FAILED,
                                        // even if earlier drives were already uploaded.
                                        default:
                                            cGlobalSettings.oLogger.WriteLogVerbose("Undefined Smart Backup Type: " + customBackupData.BackupType.ToString(), false);
                                            return eErrorCodes.CLIENT_FAILED;
                                    }

                                    filteredFileDictionary = convertedFilesPerDrive.GetSmartFilteredFilesCollection(bIncludeSmartFilesSelection, bIgnoreSmartSelectionOptions, fpsdol, obfpsdol, bSkipSelectedSmartFiles);
                                }

                                //PM - Remove Empty Folder keys From the dictionary
                                filteredFileDictionary = filteredFileDictionary.RemoveBlankKeys();

                                // A drive that has nothing left after filtering, whether there are
                                // no folders or only empty ones, is treated as success.
                                if (filteredFileDictionary == null || filteredFileDictionary.Count <= 0 || filteredFileDictionary.GetTotalValuesCount() <= 0)
                                {
                                    returnErrorCode = eErrorCodes.SUCCESS;
                                    continue;
                                }
                                else
                                {
                                    // In count-only mode, files are added to nCustomFileCount and
                                    // nothing is uploaded. The final upload after the loops is
                                    // skipped as well.
                                    if (bReturnCountOnly)
                                    {
                                        nCustomFileCount += filteredFileDictionary.GetTotalValuesCount();
                                        continue;
                                    }
                                    else
                                    {
                                        // The block is created on first use. An empty block is
                                        // also replaced by a new one.
                                        if (fileToBeuploadedDictionary.IsNullOrEmpty())
                                            fileToBeuploadedDictionary = new Dictionary<string, cDirectoryFileItem>();

                                        // Files already waiting in the block, possibly from
                                        // earlier drives or options, count toward the 50 limit of
                                        // the current block.
                                        int nLastScanFileCount = (int)fileToBeuploadedDictionary.GetTotalValuesCount();
                                        // nTotalFiles is overwritten with the run's files met so far (it no
                                        // longer holds the total passed in with customBackupData): those done,
                                        // those waiting in the block from the options before, and this drive's.
                                        nTotalFiles = UploadingFilesCount + CompletedUploadSizeCount + nLastScanFileCount + filteredFileDictionary.Values.Sum(x => x.fileItems.Count);
                                        // Folders are moved into the block one at a time, keeping
                                        // each folder as its own key.
                                        foreach (var pair in filteredFileDictionary)
                                        {
                                            //If user click on Stop button from UI
                                            if (cGlobalSettings.IsCancellationRequested(false))
                                            {
                                                return eErrorCodes.SUCCESS;
                                            }
                                            else if (cGlobalSettings.bIsBackupPause)
                                            {
                                                cGlobalSettings.BackupPauseObject.WaitOne();
                                            }
                                            // A refresh request stops this drive's remaining
                                            // folders. The loops then continue with the next
                                            // drive, and the final upload after the loops is
                                            // skipped.
                                            if (cGlobalSettings.bRefreshBackupFilesCount)
                                            {
                                                break;
                                            }
                                            // The folder's list is drained into the block, and a
                                            // full block is uploaded before the rest of the folder
                                            // is taken.
                                            while (pair.Value != null && pair.Value.fileItems.Count > 0)
                                            {
                                                if (cGlobalSettings.IsCancellationRequested(false))
                                                {
                                                    return eErrorCodes.SUCCESS;
                                                }
                                                else if (cGlobalSettings.bIsBackupPause)
                                                {
                                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                                }
                                                // The folder key is added to the block with the
                                                // source folder's unchecked flag and an empty list.
                                                if (!fileToBeuploadedDictionary.ContainsKey(pair.Key))
                                                    fileToBeuploadedDictionary.Add(pair.Key, new cDirectoryFileItem((pair.Value != null) ? pair.Value.IsDirectoryUnChecked : (short)0, new List<cFileItem>()));
                                                // When the whole folder fits and the block stays
                                                // under 50, all its files are moved and the source
                                                // list is emptied. For example, a block of 45 plus 4
                                                // files gives 49.
                                                if (nLastScanFileCount + pair.Value.fileItems.Count < 50)
                                                {
                                                    fileToBeuploadedDictionary[pair.Key].fileItems.AddRange(pair.Value.fileItems.ToList());
                                                    nLastScanFileCount += pair.Value.fileItems.Count;
                                                    pair.Value.fileItems.Clear();
                                                }
                                                else
                                                {
                                                    // Otherwise, exactly enough files are taken to reach
                                                    // 50. For example, a block of 45 and a folder of 12
                                                    // moves 5 files and leaves 7 for the next pass of
                                                    // the while loop. A folder that makes exactly 50
                                                    // comes here too, and all of its files are moved.
                                                    int nDifferenceAfterAdding = 50 - nLastScanFileCount;
                                                    fileToBeuploadedDictionary[pair.Key].fileItems.AddRange(pair.Value.fileItems.Take(nDifferenceAfterAdding).ToList());
                                                    pair.Value.fileItems.RemoveRange(0, nDifferenceAfterAdding);
                                                    nLastScanFileCount += nDifferenceAfterAdding;
                                                    //If user click on Stop button from UI
                                                    if (cGlobalSettings.IsCancellationRequested(false))
                                                    {
                                                        return eErrorCodes.SUCCESS;
                                                    }
                                                    else if (cGlobalSettings.bIsBackupPause)
                                                    {
                                                        cGlobalSettings.BackupPauseObject.WaitOne();
                                                    }
                                                    // The full block goes to UploadBunch together with
                                                    // the current drive's entries and XML path. Any
                                                    // result other than SUCCESS ends the run with that
                                                    // code.
                                                    if (fileToBeuploadedDictionary.GetTotalValuesCount() >= 50)
                                                    {
                                                        returnErrorCode = UploadBunch(ref convertedFilesPerDrive, ref fileToBeuploadedDictionary, sSerializedXMLFilePath, scanBackupType, true);
                                                        if (returnErrorCode != eErrorCodes.SUCCESS)
                                                        {
                                                            cGlobalSettings.oLogger.WriteLogVerbose("Non Success Code returned from upload bunch method", false);
                                                            return returnErrorCode;
                                                        }
                                                        // The count restarts at zero, so the next files of
                                                        // this folder start a new block of 50.
                                                        nLastScanFileCount = 0;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                // The last block, which holds fewer than 50 files, is uploaded with an empty XML
                // path. It is skipped in count-only mode or after a refresh request.
                if (!cGlobalSettings.bRefreshBackupFilesCount && !bReturnCountOnly)
                {
                    returnErrorCode = UploadBunch(ref convertedFilesPerDrive, ref fileToBeuploadedDictionary, string.Empty, scanBackupType, true);
                    if (returnErrorCode != eErrorCodes.SUCCESS)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Non Success Code returned from upload bunch method - End", false);
                        return returnErrorCode;
                    }
                }
                // Frees the last drive's entries before the method logs its exit.
                if (convertedFilesPerDrive != null)
                    convertedFilesPerDrive.Clear();

                cGlobalSettings.oLogger.WriteLogVerbose("Exiting From Backup Process As TotalFilesUploaded Smaller Than mMaxNumOfFiles", false);

                // The run returns SUCCESS once every option and drive has been handled.
                return eErrorCodes.SUCCESS;
            }
            catch (Exception exc)
            {
                // Any exception, including one from the filters, the serializer or UploadBunch, is
                // logged and returned as FAILED.
                cGlobalSettings.oLogger.WriteLogException("Check For Dictionary Exception", exc);
                return eErrorCodes.FAILED;
            }
            finally
            {
                // The finally block runs on every exit, including the early returns for cancel and
                // errors. It writes the exit log lines and clears the shared upload info and both
                // dictionaries.
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose("Exiting From Backup Method: StartBackupWithFixedNumberOfFiles.", false);
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose("Exiting Method: StartBackupWithFixedNumberOfFilesBlock", false);
                cGlobalSettings.oLoggerRBFileStatusLog.WriteLogVerbose("Exiting From Backup Method: StartBackupWithFixedNumberOfFiles.", false);
                cGlobalSettings.oLoggerRBFileStatusLog.WriteLogVerbose("Exiting Method: StartBackupWithFixedNumberOfFilesBlock", false);
                serializerTemp = null;
                oUploadInfo = null;
                if (convertedFilesPerDrive != null)
                    convertedFilesPerDrive.Clear();
                convertedFilesPerDrive = null;
                if (fileToBeuploadedDictionary != null)
                    fileToBeuploadedDictionary.Clear();
                fileToBeuploadedDictionary = null;
            }
        }
        #endregion
    }
}
