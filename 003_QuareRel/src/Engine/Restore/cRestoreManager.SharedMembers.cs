using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using IPCCommunication;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using Microsoft.SqlServer.Types;

namespace QuareRel.Engine.Restore
{
    /// <summary>
    /// The restore steps and the state of one restore run that the other pieces of cRestoreManager call.
    /// </summary>
    public partial class cRestoreManager
    {
        #region Restore run state
        // The restore options, the files of the run and the folder the current directory restores to.
        private stCustomRestoreData mxRestore;
        private Dictionary<string, List<cFileAndDeltaDetail>> dicRestore;
        private string sSelectedRestoreLocation;
        // The delta versions fetched for the files of the current directory.
        private List<cFileDetail> faDeltaFiles = new List<cFileDetail>();
        private List<cFileAndDeltaDetail> oFilesDownloadFailed = new List<cFileAndDeltaDetail>();
        private cEnums.eErrorCodes uploadResult = cEnums.eErrorCodes.SUCCESS;
        private long iPreviousFileSize;
        // The files restored so far, the count the progress sends (FilesUploadedDownloaded) under its other name.
        private long iCompletedDownloadsCount { get { return lonTotalRestoredFilesFound; } set { lonTotalRestoredFilesFound = value; } }
        private long restoredsize;
        private long nTotalFilesToRestore;
        private int nLastFetchedDirId;
        // ufi of every file restored by the smart restore of this run.
        private Dictionary<int, int> dictOnlySmartRestoredFilesIds = new Dictionary<int, int>();
        #endregion

        #region Counters
        private void SetRestoreInitialCounters(long nTotalFiles)
        {
            nTotalFilesToRestore = nTotalFiles;
        }

        private long GetTotalFilesCountToRestore()
        {
            return nTotalFilesToRestore > 0 ? nTotalFilesToRestore : 1;
        }

        private void SendProgressEventToUI(long nRestoredSize)
        {
            SendProgressEventToUI(new stCompleteProgress
            {
                OverallProgress = lonOverAllProgress,
                TotalFiles = TotalRestoreSize,
                FilesUploadedDownloaded = lonTotalRestoredFilesFound,
                CurrentFileProgress = nRestoredSize,
                oProgressType = cGlobalSettings.bIsRestoreStop ? eProgressType.ProgressStop : eProgressType.ProgressPrepare
            });
        }
        #endregion

        #region Restore of the files of each directory
        /// <summary>
        /// Restores every directory of RestoreFiles through RestoreDirectory: a whole file is downloaded
        /// at once, a file with delta versions is rebuilt from the versions fetched for it.
        /// </summary>
        private cEnums.eErrorCodes RestoreFilesOfDirectories(stCustomRestoreData oCustomRestoreData, Dictionary<string, List<cFileAndDeltaDetail>> RestoreFiles, bool bIsRestoreToMultiDestination)
        {
            cEnums.eErrorCodes errCode = cEnums.eErrorCodes.SUCCESS;
            mxRestore = oCustomRestoreData;
            dicRestore = RestoreFiles;
            foreach (KeyValuePair<string, List<cFileAndDeltaDetail>> directory in RestoreFiles)
            {
                List<cFileAndDeltaDetail> lsDeltaFiles = new List<cFileAndDeltaDetail>();
                if (!RestoreDirectory(directory, oCustomRestoreData, bIsRestoreToMultiDestination, lsDeltaFiles, ref sSelectedRestoreLocation, ref errCode, ref faDeltaFiles,
                    (oDir, oFile) =>
                    {
                        if (oFile.oFileDetail.dcn.GetValueOrDefault() > 0 && (oFile.DeltaFiles == null || oFile.DeltaFiles.Count == 0))
                        {
                            lsDeltaFiles.Add(oFile);
                            return true;
                        }
                        return oParallelOptionsRestoreCallingFun(oDir, oFile);
                    },
                    oFile => oFile.oFileDetail.ufi.GetValueOrDefault(),
                    RestoreFilesInParallel,
                    (oDir, oFile, eError) =>
                    {
                        AddFileResultInMain(PathEx.Combine(sSelectedRestoreLocation ?? oDir.Key, oFile.oFileDetail.fna), eError, true);
                        return true;
                    }))
                {
                    break;
                }
                if (oCustomRestoreData.oRestoreType != cClientEnum.RESTORE_TYPE.RESTORE_CUSTOM)
                    directory.Value.ForEach(oFile => dictOnlySmartRestoredFilesIds[oFile.oFileDetail.ufi.GetValueOrDefault()] = oFile.oFileDetail.did);
            }
            // A stop ends the run without an error; otherwise the last directory's result stands.
            return cGlobalSettings.bIsRestoreStop ? cEnums.eErrorCodes.SUCCESS : errCode;
        }

        /// <summary>
        /// The path the file had on the machine it was backed up from.
        /// </summary>
        private string GetFullPathName(string sRestoreActualPath, stCustomRestoreData oCustomRestoreData)
        {
            if (oCustomRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation && !string.IsNullOrEmpty(oCustomRestoreData.RestoreFolderPath)
                && sRestoreActualPath.StartsWith(oCustomRestoreData.RestoreFolderPath, StringComparison.OrdinalIgnoreCase))
                return sRestoreActualPath.Substring(oCustomRestoreData.RestoreFolderPath.Length).TrimStart('\\', '/');
            return sRestoreActualPath;
        }

        /// <summary>
        /// True when files of this extension are to be restored: the custom restore's exclude list names no file
        /// with the extension.
        /// </summary>
        private bool CheckIfExcludeExtension(string sExtension)
        {
            if (mxRestore == null || mxRestore.oExcludeFilesList == null)
                return true;
            return !mxRestore.oExcludeFilesList.Values.Any(ls => ls != null && ls.Any(f => f.oFileDetail != null &&
                string.Equals(Path.GetExtension(f.oFileDetail.fna), sExtension, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// One RestoreLog row for the restored file; counts the restored files and bytes, and the failed ones.
        /// </summary>
        private bool ProcessResultloggingDetailsForRestore(RestoreItem oItem, ref long AddedCount, ref long DeletedCount, ref long RestoreSize, List<string> lFileToRestore)
        {
            // No row set when the log database could not be read (FillBlankDataSet logs why): the row is not written.
            DataSet oDsUpdate = cGlobalSettings.fileProcessLogger.oDbfRestore.oDsUpdate;
            if (oDsUpdate == null || oDsUpdate.Tables.Count == 0)
                return false;
            DataTable oTable = oDsUpdate.Tables[0];
            DataRow oRow = oTable.NewRow();
            oRow["FileId"] = oItem.ufi;
            oRow["Crc"] = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes((oItem.RestoreActualPath ?? string.Empty).ToLower()));
            oRow["Status"] = (int)oItem.Status;
            oRow["SummaryId"] = nSummaryId;
            oTable.Rows.Add(oRow);
            if (oItem.Status == cEnums.eErrorCodes.SUCCESS)
            {
                AddedCount++;
                RestoreSize += oItem.FileSize;
            }
            else
                DeletedCount++;
            return true;
        }
        #endregion

        #region Files and folders to restore
        /// <summary>
        /// The restore list of the files the service gave for a smart directory (lsf of each collection), keyed by
        /// the directory they were backed up from (din); nLastUserfileid is the last file id given (the next call's
        /// start).
        /// </summary>
        public Dictionary<string, List<cFileAndDeltaDetail>> GetRestoreFilesWithLastID(ref List<cFileCollection> oFileCollection, stCustomRestoreData oSmartRestore, out stCustomRestoreData oCustRestoreData, out int nLastUserfileid)
        {
            nLastUserfileid = 0;
            Dictionary<string, List<cFileAndDeltaDetail>> dicRestore = new Dictionary<string, List<cFileAndDeltaDetail>>();
            oCustRestoreData = new stCustomRestoreData
            {
                UserMachineId = oSmartRestore.UserMachineId,
                restoreOption = oSmartRestore.restoreOption,
                RestoreFolderPath = oSmartRestore.RestoreFolderPath,
                CurrentMachine = oSmartRestore.CurrentMachine,
                oRestoreType = oSmartRestore.oRestoreType
            };
            // Restored to a custom location, the folders keep their path below the desktop's parent folder.
            string sAboveDesktop = Path.GetDirectoryName(oSmartRestore.CurrentDesktopPath.TrimEnd('\\', '/'));
            foreach (cFileCollection item in oFileCollection.Where(c => c.lsf != null && !string.IsNullOrEmpty(c.din)))
            {
                if (!dicRestore.ContainsKey(item.din))
                    dicRestore.Add(item.din, new List<cFileAndDeltaDetail>());
                foreach (cFileDetail oFile in item.lsf)
                {
                    oFile.dna = string.IsNullOrEmpty(sAboveDesktop) ? Path.GetPathRoot(item.din) : sAboveDesktop;
                    dicRestore[item.din].Add(new cFileAndDeltaDetail(oFile) { DirectoryPathFileBackedupFrom = item.din });
                }
                nLastUserfileid = Math.Max(nLastUserfileid, item.tli ?? item.lsf.Max(f => f.ufi.GetValueOrDefault()));
            }
            return dicRestore;
        }

        /// <summary>
        /// Restores each folder the user chose (oIncludedDirectoryList) with its subfolders and files through
        /// RestorePathIfNotRestored (a folder restored already is skipped; restored to a custom location, it goes
        /// below RestoreFolderPath), until one fails or the restore is stopped. No included folders means there is
        /// nothing to restore, which counts as success.
        /// </summary>
        public cEnums.eErrorCodes CreateRestoreFileListFromFolders(stCustomRestoreData oCustomRestoreData, ref cEnums.eErrorCodes refOperationStatus)
        {
            cEnums.eErrorCodes retcode = cEnums.eErrorCodes.SUCCESS;
            if (oCustomRestoreData.oIncludedDirectoryList == null)
                return retcode;
            foreach (cPathAndDirId oDir in oCustomRestoreData.oIncludedDirectoryList)
            {
                if (!RestorePathIfNotRestored(oDir, oCustomRestoreData, ref retcode, ref refOperationStatus))
                    break;
            }
            return retcode;
        }

        /// <summary>
        /// Appends the folders between the restored parent and dirToRestore (the known folders above it, from the
        /// top down) to the restore path and to the path it was backed up from, then sets filePathCrc from the
        /// backed-up path of dirToRestore itself.
        /// </summary>
        public void FilterParentDirectories(stCustomRestoreData oCustomRestoreData, int nUserDirIdParent,
            bool bRestoreParentDirectoryFilesAlso, List<cUserDir> lsRestoreDirInfo, string DirPath, SqlHierarchyId parentHierarchyId,
            cUserDir parentUserDir, List<cUserDir> PreviousCallBatchlsRestoreDirInfo, cPathAndDirId baseInput, cUserDir dirToRestore,
            ref string _baseDir, ref string DirectoryPathFileBackedupFrom, ref long filePathCrc)
        {
            List<cUserDir> lsKnownDirs = new List<cUserDir>(lsRestoreDirInfo);
            if (PreviousCallBatchlsRestoreDirInfo != null)
                lsKnownDirs.AddRange(PreviousCallBatchlsRestoreDirInfo);
            SqlHierarchyId oDirId = GetDirHierarchyId(dirToRestore);
            foreach (cUserDir oDir in lsKnownDirs.Where(d => !string.IsNullOrEmpty(d.dno) && d.udi != nUserDirIdParent
                    && IsAncestorOfRestoringUserDir(d, dirToRestore, parentUserDir ?? dirToRestore, oDirId)
                    && (parentHierarchyId.IsNull || GetDirHierarchyId(d).IsDescendantOf(parentHierarchyId).IsTrue))
                .GroupBy(d => d.udi).Select(g => g.First()).OrderBy(d => GetDirHierarchyId(d)))
            {
                _baseDir = PathEx.CombineAndRemoveEndVolumeSeparatorChar(_baseDir, oDir.dna, oCustomRestoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
                DirectoryPathFileBackedupFrom = PathEx.Combine(DirectoryPathFileBackedupFrom, oDir.dna);
            }
            filePathCrc = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(GetPathForCRCCheck(PathEx.Combine(DirectoryPathFileBackedupFrom, dirToRestore.dna).ToLower(), oCustomRestoreData)));
        }
        #endregion

        #region Directories of a custom restore
        private static SqlHierarchyId GetDirHierarchyId(cUserDir oDir)
        {
            return string.IsNullOrEmpty(oDir.dno) ? SqlHierarchyId.GetRoot() : SqlHierarchyId.Parse(oDir.dno);
        }

        private static int GetUserDirId(cUserDir oDir)
        {
            return oDir.did.GetValueOrDefault();
        }

        private void ResetUserDirState(cUserDir oDir)
        {
            oDir.status = null;
        }

        /// <summary>
        /// Notes the directory as the last one fetched of its page; false on a stop.
        /// </summary>
        private bool PrepareUserDirForRestore(cUserDir oDir)
        {
            nLastFetchedDirId = GetUserDirId(oDir);
            return !cGlobalSettings.bIsRestoreStop;
        }

        private bool IsLastFetchedDir(cUserDir oDir)
        {
            return GetUserDirId(oDir) == nLastFetchedDirId;
        }

        /// <summary>
        /// The candidate for the directories of one order number (os) that share a name: their name is the path
        /// from the root (the service gives smart directories their full path, lower-cased, which phs hashes),
        /// and once it is found to be the restored directory's, the directories of the group stored at another path
        /// are the ones renamed.
        /// </summary>
        private List<cDirsWithPath> DirectoryPathSimillarity1(int nOrder, List<cUserDir> lsDirs, List<cDirsWithPath> lsPaths)
        {
            lsPaths.Add(new cDirsWithPath { path = string.Empty, dirs = lsDirs.Where(d => d.phs != (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(d.dna ?? string.Empty))).ToList() });
            return lsPaths;
        }
        #endregion
    }

    /// <summary>
    /// Log lines of the restore manager.
    /// </summary>
    internal static class Strings
    {
        internal const string SufficientDiskSpaceNotAvailable = "Restore: not enough free disk space.";
        internal const string LoginDetailsNotExists = "Restore: no login details.";
        internal const string ConfigNotAllowed = "Restore: not allowed by the user configuration, AllowRestore = ";
        internal const string SelectedDirPathbyUser = "Restore: directories found for the selected files: ";
        internal const string ChangedPathSelectbyUser = "Restore: restore path changed by the user: ";
        internal const string SmartRestoreNotCommenced = "Restore: the smart restore could not be carried out.";
    }

    /// <summary>
    /// Restore paths of one file: where it is downloaded, where it stood, and where it is restored.
    /// </summary>
    internal class cRestorePaths
    {
        public string sTempDownloadPath;
        public string sRestoreActualPath;
        public string sRestoreFilePath;
        public cRestorePaths(string sTempDownloadPath, string sRestoreActualPath, string sRestoreFilePath)
        {
            this.sTempDownloadPath = sTempDownloadPath;
            this.sRestoreActualPath = sRestoreActualPath;
            this.sRestoreFilePath = sRestoreFilePath;
        }
    }
}
