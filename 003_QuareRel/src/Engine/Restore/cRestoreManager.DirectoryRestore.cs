/*
 * Restores a backed-up directory tree and its files, and builds the paths used for that restore.
 * RestoreDirectory asks the REST client for a directory's subdirectories in pages of 500 and hands
 * each page to RestoreFilesForDirIds. It keeps requesting, using the largest fetched id as the
 * cursor, until a page comes back short. RestoreFiles takes a map of file lists, optionally
 * filters them by extension, passes the map to RestoreFilesOfDirectories and then writes per-file
 * and summary rows from mcollRestoreFiles to the restore log database. Both methods read the
 * shared pause and stop flags in cGlobalSettings, blocking on RestorePauseObject while paused and
 * returning early once stopped.
 */
using IPCCommunication;
using Microsoft.SqlServer.Types;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        /// <summary>
        /// Restores the files of one directory and then pages through its subdirectories, restoring
        /// the files each page refers to; returns SUCCESS when stopped or when there is nothing to
        /// restore, and otherwise returns the first failing status.
        /// </summary>
        public cEnums.eErrorCodes RestoreDirectory(stCustomRestoreData oCustomRestoreData, ref cEnums.eErrorCodes refOperationStatus, int DirId, int nUserDirId, int nLevel, string DirPath, SqlHierarchyId parentHierarchyId, Boolean bRestoreParentDirectoryFilesAlso, cUserDir parentUserDir, List<cUserDir> PreviousCallBatchlsRestoreDirInfoForDir, cPathAndDirId baseInput)
        {
            cEnums.eErrorCodes eReturnStatus = cEnums.eErrorCodes.FAILED;
            List<cUserDir> lstUserDirs = null;
            // Gathers every full page (500 entries) already processed; from the second request on
            // it goes to RestoreFilesForDirIds with the new page, while the first call gets null.
            List<cUserDir> lstBatchUserDirs = new List<cUserDir>();
            // nLastDirId is the paging cursor sent as ldi; nNextDirId is the id passed to
            // RestoreFilesForDirIds for the next page's files.
            int nNextDirId = 0;
            int nLastDirId = 0;

            SendProgressEventToUI(eProgressType.ProgressUploadDownload, DirPath);

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Start : " + DirPath, false);

                // A value of -1 in either id counts as no directory, and SUCCESS lets a caller
                // carry on with its siblings.
                if (DirId == -1 || nUserDirId == -1)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Invalid directory id, nothing to restore : " + DirPath, false);
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // A bare drive such as "C:" gets a trailing separator. An empty DirPath also
                // matches here, because -1 equals Length - 1, so it becomes a lone separator.
                if (DirPath.LastIndexOf(":") == DirPath.Length - 1)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Appending directory separator : " + DirPath, false);
                    DirPath = DirPath + Path.DirectorySeparatorChar.ToString();
                }

                // WaitOne blocks until the pause object is signalled. The stop flag is read after
                // each wait, so a stop issued during a pause exits without fetching anything.
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }

                if (cGlobalSettings.bIsRestoreStop)
                    return cEnums.eErrorCodes.SUCCESS;

                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }

                if (cGlobalSettings.bIsRestoreStop)
                    return cEnums.eErrorCodes.SUCCESS;

                cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Getting sub directories : " + DirPath, false);

                // nLevel is passed by value, so the raised value goes to every page request below
                // and the caller never sees it.
                nLevel = nLevel + 128;

                // The first request has no ldi cursor; icn 500 is the page size, and it must match
                // the 500 used in the full-page tests further down.
                eReturnStatus = cGlobalSettings.oRbRestClient.GetUserDirectoryByLevelList(new cDirTree
                {
                    umi = oCustomRestoreData.UserMachineId,
                    did = DirId,
                    lvl = nLevel,
                    icn = 500
                }, out lstUserDirs, true, SendAnalyzeInternetStatusToUI);

                if (eReturnStatus != cEnums.eErrorCodes.SUCCESS)
                {
                    // The failing status goes to CheckIfSignOutRequired before it is returned.
                    cGlobalSettings.CheckIfSignOutRequired(eReturnStatus);
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Failed to get sub directories : " + DirPath, false);
                    return eReturnStatus;
                }

                cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Restoring files of directories : " + DirPath, false);

                // Files for this directory and for the first page of subdirectories are restored
                // before any paging, so a directory with no subdirectories still gets its files.
                eReturnStatus = RestoreFilesForDirIds(oCustomRestoreData, ref refOperationStatus, nUserDirId, bRestoreParentDirectoryFilesAlso, lstUserDirs, DirPath, parentHierarchyId, parentUserDir, null, baseInput);

                if (eReturnStatus != cEnums.eErrorCodes.SUCCESS)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Failed to restore files of directories : " + DirPath, false);
                    return eReturnStatus;
                }

                if (lstUserDirs == null || lstUserDirs.Count <= 0)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() No sub directories found : " + DirPath, false);
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // The loop ends because lstUserDirs is set to null after each page and is only
                // filled again when that page was full.
                while (lstUserDirs != null && lstUserDirs.Count > 0)
                {
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }

                    if (cGlobalSettings.bIsRestoreStop)
                        return cEnums.eErrorCodes.SUCCESS;

                    // Each page is sorted by hierarchy id before its entries are reset and
                    // prepared.
                    lstUserDirs = lstUserDirs.OrderBy(x => GetDirHierarchyId(x)).ToList();
                    lstUserDirs.ForEach(ResetUserDirState);

                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Processing sub directories : " + DirPath, false);

                    // Enumerable.All stops at the first entry for which PrepareUserDirForRestore
                    // returns false, and its result is discarded.
                    lstUserDirs.All(PrepareUserDirForRestore);

                    long nFetchedCount = 0;
                    if (lstUserDirs != null)
                    {
                        nFetchedCount = lstUserDirs.Count;
                        // The largest id in the page becomes the cursor for the next request.
                        nLastDirId = Convert.ToInt32(lstUserDirs.Max(x => GetUserDirId(x)));
                        nNextDirId = Convert.ToInt32(lstUserDirs.FirstOrDefault(IsLastFetchedDir).did);

                        // Example with 1200 subdirectories: the pages of 500 and 500 are added
                        // here, so the list holds 1000 entries, and the final page of 200 is never
                        // added.
                        if (lstBatchUserDirs != null && lstUserDirs != null && nFetchedCount >= 500)
                        {
                            lstBatchUserDirs.AddRange(lstUserDirs);
                        }

                        // Clearing and nulling the list makes the while test fail unless the next
                        // request fills it again.
                        lstUserDirs.Clear();
                        lstUserDirs = null;
                    }

                    // A page shorter than 500 is taken as the last one, so no further request is
                    // made.
                    if (nFetchedCount >= 500)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Getting next batch of sub directories : " + DirPath, false);

                        eReturnStatus = cGlobalSettings.oRbRestClient.GetUserDirectoryByLevelList(new cDirTree
                        {
                            umi = oCustomRestoreData.UserMachineId,
                            did = DirId,
                            ldi = nLastDirId,
                            lvl = nLevel,
                            icn = 500
                        }, out lstUserDirs, true, SendAnalyzeInternetStatusToUI);

                        if (eReturnStatus != cEnums.eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Failed to get next batch of sub directories : " + DirPath, false);
                            return eReturnStatus;
                        }

                        cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Got next batch of sub directories : " + DirPath, false);
                        cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Restoring files of next batch : " + DirPath, false);

                        // Unlike the first call, this one passes nNextDirId instead of nUserDirId
                        // and includes the accumulated page list.
                        eReturnStatus = RestoreFilesForDirIds(oCustomRestoreData, ref refOperationStatus, nNextDirId, bRestoreParentDirectoryFilesAlso, lstUserDirs, DirPath, parentHierarchyId, parentUserDir, lstBatchUserDirs, baseInput);

                        if (eReturnStatus != cEnums.eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Failed to restore files of next batch : " + DirPath, false);
                            return eReturnStatus;
                        }

                        cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreDirectory() Restored files of next batch : " + DirPath, false);
                    }
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, and releases both
                // working lists.
                if (lstUserDirs != null)
                {
                    lstUserDirs.Clear();
                    lstUserDirs = null;
                }
                if (lstBatchUserDirs != null)
                {
                    lstBatchUserDirs.Clear();
                    lstBatchUserDirs = null;
                }
            }
            // Reached only after the loop ends normally, and since every failure returned earlier,
            // the value here is SUCCESS.
            return eReturnStatus;
        }

        /// <summary>
        /// For a restore to a custom location, returns the lowercased path with the restore folder
        /// prefix removed; otherwise returns the path only lowercased.
        /// </summary>
        private string GetPathAfterRestoreStindrard(string sDirectoryPath, stCustomRestoreData oCustomRestoreData)
        {
            if (oCustomRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation)
            {
                // Matching is done on lowercase text, so case differences in the settings do not
                // block it. String.Replace removes every occurrence, not just a leading one. The
                // folder plus top node text is stripped first, and then the bare folder.
                return sDirectoryPath.ToLower().Replace(FileFunctions.AddBackSlash(PathEx.CombineEx(FileFunctions.AddBackSlash(oCustomRestoreData.RestoreFolderPath).ToLower(), oCustomRestoreData.TopNodeText.ToLower())), "").Replace(FileFunctions.AddBackSlash(oCustomRestoreData.RestoreFolderPath).ToLower(), "").Insert(1, "");
            }
            else
            {
                return sDirectoryPath.ToLower();
            }
        }

        public static String GetShortDirPathForLongDir(String sRestoreFolderPath)
        {
            // Builds a path under the base directory of the trimmed restore folder, from the
            // product name with "~RB" and a "TL" folder numbered by GetRandomNumber(1000, 9999),
            // so separate calls can give different paths.
            return PathEx.CombinePaths(FileFunctions.GetBaseDirectory(FileFunctions.RemoveForwardBackSlashIfIsFirstChar(FileFunctions.RemoveEndBackSlashIfIsFirstChar(sRestoreFolderPath))), cGlobalSettings.GetProductNameFromDesc() + @"~RB", @"TL" + GetRandomNumber(1000, 9999));
        }

        /// <summary>
        /// Queues every non-null file list for restore, applies the extension filter when this is a
        /// custom restore, and writes a log summary in the finally block. mcollRestoreFiles is cleared on
        /// entry, so results from an earlier call never reach this summary.
        /// </summary>
        private cEnums.eErrorCodes RestoreFiles(stCustomRestoreData oCustomRestoreData, Dictionary<string, List<cFileAndDeltaDetail>> RestoreFiles, bool b_useCustomRestoreDataSettings, ref cEnums.eErrorCodes refOperationStatus)
        {
            cEnums.eErrorCodes eReturnStatus = cEnums.eErrorCodes.SUCCESS;
            List<cFileAndDeltaDetail> lFilteredRestoreFiles = null;
            List<string> lFileToRestore = null;
            string strLongFileNamesCausedError = string.Empty;
            long nSizetoRestore = 0;
            // This runs before the try, so if it throws, the finally summary is skipped.
            cGlobalSettings.VerifyTempDirExists();
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreFiles() Start", false);

                if (mcollRestoreFiles == null)
                    mcollRestoreFiles = new List<RestoreItem>();

                mcollRestoreFiles.Clear();

                // After this early return the finally sees an empty mcollRestoreFiles, so no log
                // database rows are written.
                if (RestoreFiles == null || RestoreFiles.Count <= 0)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreFiles() : End directory has no files to restore : End", false);
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // A failure while building the log text is only logged, and the restore goes on.
                try
                {
                    StringBuilder sbLogInfo = new StringBuilder();

                    sbLogInfo.Append(string.Format(Environment.NewLine + cGlobalSettings.cPlatform.TEXT_NEW_LINE_RESTORE_FILES));

                    if (RestoreFiles != null && RestoreFiles.Count > 0)
                    {
                        RestoreFiles.All(x =>
                        {
                            sbLogInfo.Append(string.Format(Environment.NewLine + cGlobalSettings.cPlatform.TEXT_FILE_IN_DOWNLOAD_LIST,
                                (x.Value != null ? x.Value.Count : 0),
                                x.Key));
                            return true;
                        });
                    }

                    cGlobalSettings.oLogger.WriteLogVerbose(sbLogInfo.ToString(), false);

                    sbLogInfo.Remove(0, sbLogInfo.Length - 1);
                    sbLogInfo = null;
                }
                catch (Exception exGeneral)
                {
                    cGlobalSettings.oLogger.WriteLogException("cRestoreManager.RestoreFiles.", exGeneral);
                }

                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }

                if (cGlobalSettings.bIsRestoreStop)
                    return cEnums.eErrorCodes.SUCCESS;

                lFilteredRestoreFiles = new List<cFileAndDeltaDetail>();

                // When the exclude list is present, files whose extension passes
                // CheckIfExcludeExtension are added here; otherwise all files are added below.
                bool bFilterByExtension = oCustomRestoreData.oRestoreType == cClientEnum.RESTORE_TYPE.RESTORE_CUSTOM
                        && oCustomRestoreData.oExcludeFilesList != null;
                if (bFilterByExtension)
                {
                    RestoreFiles.All(
                        dicRestoreFiles =>
                        {
                            if (dicRestoreFiles.Value != null)
                            {
                                dicRestoreFiles.Value.All(
                                    fileInfo =>
                                    {
                                        // Entries with a null or empty local path are left out of
                                        // the filtered list.
                                        if (fileInfo != null && fileInfo.m_filePathLocalSystem != null &&
                                            !fileInfo.m_filePathLocalSystem.Equals(string.Empty))
                                        {
                                            if (CheckIfExcludeExtension(Path.GetExtension(fileInfo.m_filePathLocalSystem)))
                                            {
                                                lFilteredRestoreFiles.Add(fileInfo);
                                            }
                                        }

                                        return true;
                                    });
                            }
                            return true;
                        });
                }

                // Dropping entries whose list is null keeps the Sum below and
                // RestoreFilesOfDirectories from meeting a null list.
                RestoreFiles = RestoreFiles.Where(x => x.Key != null && x.Value != null).ToDictionary(x => x.Key, x => x.Value);
                // Counters start from the running total plus this call's files; for example, 10
                // already counted plus lists of 3 and 4 gives 17.
                SetRestoreInitialCounters(GetTotalFilesCountToRestore() + RestoreFiles.Sum(x => x.Value.Count));
                if (!bFilterByExtension)
                    RestoreFiles.ToList().All(x => { lFilteredRestoreFiles.AddRange(x.Value); return true; });
                // refOperationStatus keeps the raw status, so the caller can still see a failure
                // that the next line turns into SUCCESS.
                refOperationStatus = eReturnStatus = RestoreFilesOfDirectories(oCustomRestoreData, RestoreFiles, b_useCustomRestoreDataSettings);

                // A failure that does not require a break is not the result of the whole call.
                eReturnStatus = CheckIfOperationBreakRequired(eReturnStatus) ? eReturnStatus : cEnums.eErrorCodes.SUCCESS;

                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                // When stopped, the status already mapped above is returned, and the finally still
                // writes the log.
                if (cGlobalSettings.bIsRestoreStop)
                    return eReturnStatus;
            }
            finally
            {
                // The log is written only when mcollRestoreFiles holds entries at this point,
                // whether the method returned early, was stopped or threw.
                if (mcollRestoreFiles != null && mcollRestoreFiles.Count > 0)
                {
                    if (cGlobalSettings.fileProcessLogger == null)
                        cGlobalSettings.fileProcessLogger = new FileProcessLogger();

                    cGlobalSettings.fileProcessLogger.InitDB();

                    // Loads an empty restore-log dataset for ProcessResultloggingDetailsForRestore
                    // to fill with rows.
                    cGlobalSettings.fileProcessLogger.oDbfRestore.FillBlankDataSet(string.Format(cGlobalSettings.cPlatform.TEXT_SQL_RESTORE_LOG_BLANK, LogType.RestoreLog));

                    long AddedCount = 0;
                    long DeletedCount = 0;
                    long RestoreSize = 0;

                    // Each entry adds to the added, deleted and size totals through the ref
                    // arguments, and these totals feed the summary update.
                    mcollRestoreFiles.ForEach(x => ProcessResultloggingDetailsForRestore(x, ref AddedCount, ref DeletedCount, ref RestoreSize, lFileToRestore));

                    // The per-file rows are saved before the summary row is updated.
                    cGlobalSettings.fileProcessLogger.oDbfRestore.UpdateViaDataSet();

                    // The appended where clause compares the SummaryId column name, placeholder
                    // {3}, with nSummaryId, placeholder {4}; the other arguments fill whatever
                    // placeholders the platform text holds.
                    String strCmd = cGlobalSettings.cPlatform.TEXT_SQL_RESTORE_LOG_FINAL + cGlobalSettings.cPlatform.TEXT_WHERE_CLAUSE + @"{3} = '{4}'";
                    cGlobalSettings.fileProcessLogger.oDbfRestore.ExecuteQuery(String.Format(strCmd, LogType.Summary.ToString(), RBProcessSummaryColumnNames.EndTime.ToString(), cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, false),
                    RBProcessSummaryColumnNames.SummaryId.ToString(), nSummaryId, AddedCount, RestoreSize, DeletedCount, 0, mcollRestoreFiles.Count));
                }

                if (lFilteredRestoreFiles != null)
                {
                    lFilteredRestoreFiles.Clear();
                    lFilteredRestoreFiles = null;
                }
                if (lFileToRestore != null)
                {
                    lFileToRestore.Clear();
                    lFileToRestore = null;
                }
                cGlobalSettings.oLogger.WriteLogVerbose("cRestoreManager.RestoreFiles() End", false);
            }
            return eReturnStatus;
        }
    }
}
