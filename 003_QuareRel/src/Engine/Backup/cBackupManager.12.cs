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
            cEnums.eErrorCodes directoryStatus = FileFunctions.GetDirectoryStatus(FileFunctions.AddBackSlash(directoryPlusFileArray.Key));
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

