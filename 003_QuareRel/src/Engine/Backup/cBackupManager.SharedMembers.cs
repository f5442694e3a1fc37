using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IPCCommunication;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Backup
{
    /// <summary>
    /// The members of cBackupManager that its other pieces use and none of them declares.
    /// </summary>
    public partial class cBackupManager
    {
        /// <summary>
        /// Total size of the files this backup is to upload.
        /// </summary>
        public long nTotalFileSize
        {
            get
            {
                return _overallSizeToUpload;
            }
            set
            {
                _overallSizeToUpload = value;
            }
        }

        /// <summary>
        /// Space the user's backups already take on the server.
        /// </summary>
        public long lTotalUploadSize
        {
            get
            {
                return _overallSizeUploaded;
            }
            set
            {
                _overallSizeUploaded = value;
            }
        }

        private void SendTotalFileSizeProgressToUI(long nFileSize)
        {
            SendProgressEventToUI(eProgressType.ProgressPrepare, cEnums.eErrorCodes.SUCCESS, new stCompleteProgress { TotalFileSize = nFileSize, TotalSize = nFileSize });
        }

        private void SendTotalFileCountProgressToUI(long nFileCount)
        {
            SendProgressEventToUI(eProgressType.ProgressPrepare, cEnums.eErrorCodes.SUCCESS, new stCompleteProgress { TotalFiles = nFileCount });
        }

        /// <summary>
        /// The file filter of a backup: true for a file that goes on to the upload. A file the user
        /// took out of the backup is skipped.
        /// </summary>
        private bool SkipBackupProcess(cFileItem oFileItem)
        {
            return !oFileItem.IsUnSelectedFromBackup();
        }

        /// <summary>
        /// The drives whose serialized scan holds files of this smart option: those of the paths
        /// mapped to it, or, with no mapping, every ready fixed drive.
        /// </summary>
        private IEnumerable<string> GetDrivesForPath(Dictionary<string, cClientEnum.eSmartOptions> oPathAndSmartSelectionOptions, cClientEnum.eSmartOptions eSmartOption, cBackupData customBackupData, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            if (oPathAndSmartSelectionOptions != null && oPathAndSmartSelectionOptions.Count > 0)
                return oPathAndSmartSelectionOptions.Keys.Select(x => Path.GetPathRoot(x)).Where(x => !string.IsNullOrEmpty(x)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return DriveInfo.GetDrives().Where(x => x.IsReady && x.DriveType == DriveType.Fixed).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// A folder that can no longer be reached leaves the backup list when none of its files was
        /// ever backed up; its files count as deleted (folder not found) or failed (any other
        /// error), and the drive's list is marked as changed.
        /// </summary>
        private bool IsDirectoryEntryToBeRemoved(KeyValuePair<string, cDirectoryFileItem> directoryPlusFileArray, ref int nDeletedFiles, ref int nFailedFiles, ref bool isDriveDictionaryUpdated)
        {
            cEnums.eErrorCodes directoryStatus = FileFunctions.GetDirectoryStatus(NativeMethods.ToLocalPath(FileFunctions.AddBackSlash(directoryPlusFileArray.Key)));
            if (directoryStatus == cEnums.eErrorCodes.SUCCESS)
                return false;
            isDriveDictionaryUpdated = true;
            int nCount = directoryPlusFileArray.Value.fileItems.Count;
            if (directoryStatus == cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION)
                nDeletedFiles += nCount;
            else
                nFailedFiles += nCount;
            return !directoryPlusFileArray.Value.fileItems.Any(x => x.IsOnceBackedUp());
        }

        /// <summary>
        /// A desktop folder scanned while the desktop is not in the smart selection: only its files
        /// of the selected smart types stay for the filter.
        /// </summary>
        private void PrepareDesktopEntryForFiltering(KeyValuePair<string, cDirectoryFileItem> pair, cClientEnum.eSmartOptions SmartOption)
        {
            pair.Value.fileItems.RemoveAll(x => !EnumUtils.IsFlagSet(SmartOption, (cClientEnum.eSmartOptions)x.SmartType));
            PrepareDirectoryItemForFiltering(pair.Value);
        }

        /// <summary>
        /// Before the filter of a smart backup each file starts as a fresh (not custom) file.
        /// </summary>
        private void PrepareDirectoryItemForFiltering(cDirectoryFileItem directoryItem)
        {
            directoryItem.fileItems.ForEach(x => x.CustomType = 0);
        }

        /// <summary>
        /// The desktop category of a scan holds the folders under the current desktop only.
        /// </summary>
        private void FilterDesktopEntries(ref Dictionary<string, cDirectoryFileItem> dtList, ref List<cDriveFileDetails> lstDriveDetails, bool bKeepOtherFolders)
        {
            string sDesktop = FileFunctions.AddBackSlash(cGlobalSettings.sCurrentDesktopPath ?? string.Empty).ToLower();
            if (bKeepOtherFolders || sDesktop.Length <= 1)
                return;
            dtList = dtList.Where(n => FileFunctions.AddBackSlash(n.Key).ToLower().StartsWith(sDesktop)).ToDictionary(n => n.Key, n => n.Value);
        }
        /// <summary>
        /// One pass of a backup bunch: the files are registered with the server in file collections
        /// (DoBackUp, once more after a quota answer with fresh lists), then uploaded and committed
        /// (StartFilesBackup). A cancelled pass counts as done.
        /// </summary>
        private cEnums.eErrorCodes enumBackupDirInfo(Dictionary<string, cDirectoryFileItem> dt, cClientEnum.SCAN_BACKUP_TYPE nScanBackupType)
        {
            _lstCompressFilesCollection = new List<cFileCollection>();
            _lstInCloudTaskDetails = new List<cUploadFileInfo>();
            cEnums.eErrorCodes retVal = DoBackUp(dt);
            if (retVal == cEnums.eErrorCodes.USER_QUOTA_EXCEEDED)
            {
                _lstCompressFilesCollection = new List<cFileCollection>();
                _lstInCloudTaskDetails = new List<cUploadFileInfo>();
                retVal = DoBackUp(dt);
            }
            if (retVal != cEnums.eErrorCodes.SUCCESS || cGlobalSettings.IsCancellationRequested(false))
                return retVal;
            retVal = StartFilesBackup(dt, nScanBackupType);
            return retVal == cEnums.eErrorCodes.BACKUP_CANCELLED ? cEnums.eErrorCodes.SUCCESS : retVal;
        }

        /// <summary>
        /// Uploads the files the server took (a file id, not yet stored) to the bucket under their
        /// MD5, commits them (whole files and deltas apart), and marks the uploaded files of the
        /// bunch as backed up.
        /// </summary>
        private cEnums.eErrorCodes StartFilesBackup(Dictionary<string, cDirectoryFileItem> dt, cClientEnum.SCAN_BACKUP_TYPE nScanBackupType)
        {
            List<cSmartItem> lsCommit = new List<cSmartItem>();
            List<cSmartItem> lsCommitDelta = new List<cSmartItem>();
            cAmazonS3Wrapper oTransfer = new cAmazonS3Wrapper();
            oTransfer.Progress += new delBackupProgress((sender, oProgress) => SendProgressEventToUI(eProgressType.ProgressUploadDownload, cEnums.eErrorCodes.NONE, oProgress));
            List<cUploadFileInfo> lsUploads = _lstInCloudTaskDetails.Where(x => !x.bUploadSucess && x.nFileId > 0 && x.UploadFileStaus != eUploadFileStaus.DeleteFile).ToList();
            // The progress counts (SendProgressEventToUI): the bunch's files that need no upload are done at once, each
            // uploaded one as its upload ends.
            CompletedUploadSizeCount += dt.Values.Sum(x => x.fileItems.Count) - lsUploads.Count;
            foreach (cUploadFileInfo oFile in lsUploads)
            {
                if (cGlobalSettings.IsCancellationRequested(false))
                    return cEnums.eErrorCodes.BACKUP_CANCELLED;
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
                cEnums.eErrorCodes eUpload = oTransfer.UploadFile(oFile.sFilePathToUpload, oFile.sFileHash, oFile.sFileHash, oFile.nFileSize, Convert.ToInt32(eUploadType.AmazonS3), oFile.sFilePath, 3,
                    SendProgressEventToUIAboutInternet, null, null, null, () => SendProgressEventToUIAboutPowerModeChange(eProgressType.ProgressUploadDownload), cGlobalSettings.sBucketName, "");
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format("StartFilesBackup: {0}, hash {1}, file id {2}: {3}", oFile.sFilePath, oFile.sFileHash, oFile.nFileId, eUpload), false);
                UploadingFilesCount++;
                SendProgressEventToUI(eProgressType.ProgressUploadDownload, eUpload);
                if (eUpload != cEnums.eErrorCodes.SUCCESS)
                    continue;
                oFile.bUploadSucess = true;
                (oFile.UploadFileStaus == eUploadFileStaus.DeltaFile ? lsCommitDelta : lsCommit).Add(new cSmartItem { ufi = oFile.nFileId, smt = oFile.SmartType });
            }
            cEnums.eErrorCodes eRet = cEnums.eErrorCodes.SUCCESS;
            if (lsCommit.Count > 0)
                eRet = cGlobalSettings.oServer.CommitAddFileSetBackup(lsCommit, SendProgressEventToUIAboutInternet);
            if (eRet == cEnums.eErrorCodes.SUCCESS && lsCommitDelta.Count > 0)
                eRet = cGlobalSettings.oServer.CommitAddDeltaFileSetBackup(lsCommitDelta, SendProgressEventToUIAboutInternet);
            if (eRet != cEnums.eErrorCodes.SUCCESS)
                return eRet;
            this.bIsAnyFileCommitted = this.bIsAnyFileCommitted || lsCommit.Count + lsCommitDelta.Count > 0;
            // A file is done once its upload went through or the server already held it.
            HashSet<string> lsDone = new HashSet<string>(_lstInCloudTaskDetails.Where(x => x.bUploadSucess).Select(x => x.sFilePath), StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, cDirectoryFileItem> oDir in dt)
                foreach (cFileItem oItem in oDir.Value.fileItems.Where(x => lsDone.Contains(PathEx.Combine(oDir.Key, x.FileName)) || lsDone.Contains(x.FilePath ?? string.Empty)))
                {
                    oItem.UploadedFileHash = oItem.CurrentFileHash;
                    oItem.MarkBackupCompleted();
                }
            return cEnums.eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Merges a bunch into the serialized scan files: per drive and smart option, the bunch's
        /// files of that option go into the option's file, which is deleted when nothing is left.
        /// </summary>
        public static cEnums.eErrorCodes SplitAndMergeData(Dictionary<string, cDirectoryFileItem> dtAll)
        {
            try
            {
                foreach (var oDrive in dtAll.GroupBy(x => Path.GetPathRoot(x.Key) ?? string.Empty))
                {
                    foreach (cClientEnum.eSmartOptions smartOption in Enum.GetValues(typeof(cClientEnum.eSmartOptions)))
                    {
                        Dictionary<string, cDirectoryFileItem> ar = oDrive.ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(f => f.SmartType == (short)smartOption).ToList())).RemoveBlankKeys();
                        if (ar.IsNullOrEmpty())
                            continue;
                        if (!cWin32APIs.IsMinDiskAvalaible())
                            return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
                        string saveFilePath = cGlobalSettings.GetScanSerializedXmlPath(FileFunctions.RemoveEndBackSlash(oDrive.Key), EnumUtils.stringValueOfDescAttr(smartOption));
                        if (File.Exists(saveFilePath))
                        {
                            Dictionary<string, cDirectoryFileItem> dtMerged = null;
                            cGlobalSettings.oSerializer.DeserializeFromXML<string, cDirectoryFileItem>(ref dtMerged, saveFilePath);
                            dtMerged = (dtMerged ?? new Dictionary<string, cDirectoryFileItem>()).Merge(ar, false).RemoveBlankKeys();
                            if (dtMerged.IsNullOrEmpty())
                                File.Delete(saveFilePath);
                            else if (!cGlobalSettings.oSerializer.SerializeToXML(dtMerged, saveFilePath))
                                cGlobalSettings.oLogger.WriteLog("Could not serialize XML for file type : " + saveFilePath, false);
                        }
                        else if (!cGlobalSettings.oSerializer.SerializeToXML(ar, saveFilePath))
                        {
                            cGlobalSettings.oLogger.WriteLog("Could not serialize XML for file type : " + saveFilePath, false);
                        }
                    }
                }
                return cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception occurred in SplitAndMergeData()", e);
                return cEnums.eErrorCodes.FAILED;
            }
        }

        /// <summary>
        /// A delta is worth sending only when it and the signature it adds stay smaller than the
        /// file: true when the whole file is to be sent instead.
        /// </summary>
        private bool VerifyWithAddedSignature(long nDeltaFileSize, cFileItem oFileItem)
        {
            return nDeltaFileSize + oFileItem.signatureLength >= oFileItem.CurrentFileSize;
        }

        /// <summary>
        /// Called when the server call finds the internet again: the UI is told the backup goes on.
        /// </summary>
        private void CloseOpenHandle()
        {
            SendProgressEventToUIAboutInternet(true);
        }
    }

    /// <summary>
    /// The file states DoBackUp writes to cFileItem.Status, as the backup states of eBackupStatus.
    /// </summary>
    public enum eFileProcessingLog : short
    {
        SUCCESS = eBackupStatus.BACKUP_COMPLETED,
        SIGNATURE_GENERATED = eBackupStatus.BACKUP_RUNNING,
        FILE_DELETE = eBackupStatus.DELETE_FILE,
        BACKUP_FAILED = eBackupStatus.BACKUP_FAILED,
        FILE_OPEN_NOT_ALLOWED = eBackupStatus.BACKUP_FAILED_FILE_OPEN,
        SHARING_VIOLATION_DETECTED = eBackupStatus.CLIENT_FILE_SHARING_VIOLATION,
        STORAGE_LIMIT_EXCEEDED = eBackupStatus.MORE_SIZE_FILE,
        IGNORED_OS_FILE = eBackupStatus.BACKUP_SKIPPED_SYSTEM_EXLUSION
    }

    /// <summary>
    /// The CRCs of the operating system's own files, which a backup skips. Their list ships with
    /// the product's installer, not with these files, so no file is known as a system file here.
    /// </summary>
    public static class cOSFilesExclusion
    {
        public static List<long> LoadDb()
        {
            return new List<long>();
        }
    }
}

