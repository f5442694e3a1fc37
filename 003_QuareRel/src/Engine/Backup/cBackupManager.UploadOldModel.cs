using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using System.IO;
using PhotoOrganizerCore;
using IPCCommunication;
using QuareRel.RightBackupClient;
using System.Windows.Forms.VisualStyles;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {
        /// <summary>
        /// This function updates total count of files
        /// </summary>
        private void UpdateFileCount(ref Dictionary<string, cDirectoryFileItem> FolderFileItemCollection, short nIsWatchItem)
        {
            FolderFileItemCollection.All(item =>
            {
                if (item.Value.fileItems.Exists(a => a.IsWatchItem == nIsWatchItem))
                {
                    // ToList takes a snapshot first, since CheckIfFileExists changes IsWatchItem,
                    // which the Where filter tests.
                    item.Value.fileItems.Where(a => a.IsWatchItem == nIsWatchItem).ToList().All(b =>
                    {
                        long m_lFileIndex = 0;
                        CheckIfFileExists(item.Key, ref b);
                        // Each checked file reports a fixed 100, so progress advances per file and
                        // not by bytes hashed.
                        m_lFileIndex = 100;
                        UpdateBackupProgress(m_lFileIndex);
                        return true;
                    });
                }
                return true;
            });
        }

        /// <summary>
        /// This function uploads file set to server
        /// </summary>
        /// <returns>eErrorCodes</returns>
        private QuareRel.RightBackupClient.cEnums.eErrorCodes StartBackup(Dictionary<string, cDirectoryFileItem> FolderFileItemCollection, cClientEnum.SCAN_BACKUP_TYPE BackupType)
        {
            cGlobalSettings.oLogger.WriteLogVerbose(@"START : StartBackup", false);            
            cAmazonS3Wrapper oTransferUtility = null;
            System.IO.Stream oStream = null;
            String sKey = String.Empty;
            QuareRel.Engine.Scanner.cSerializer oFileSetInfoSerializer = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            BlockingCollection<cUploadFileInfo> oFileSetInfoArrTemp = null;
            try
            {
                // IS CANCELLED
                if (cGlobalSettings.IsCancellationRequested() == true)
                {
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }
                if (cGlobalSettings.bIsBackupPause == true)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }
                oFileSetInfoSerializer = new QuareRel.Engine.Scanner.cSerializer();
                oTransferUtility = new cAmazonS3Wrapper();
                oTransferUtility.Progress += new delBackupProgress(oTransferUtility_Progress);

                // send progress to UI before backup operation
                SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload);
                // An empty upload set, or one holding only scan-save entries, skips uploading:
                // every flagged file is marked 8 and all files in every folder are counted as done
                // at once.
                if (oFileSetInfoArr == null || oFileSetInfoArr.Count == 0 || oFileSetInfoArr.Count(item => item.oFileItem.bIsScanSaveFile == false) <= 0)
                {

                    cGlobalSettings.oLogger.WriteLogVerbose(@"NO UPLOAD FILE, ONLY SCAN FILES EXIST", false);
                    // Level 8 is the mark StartBackup treats as needing no upload.
                    MarkWatchItem(ref FolderFileItemCollection, String.Empty, item => item.IsWatchItem != 0, 8, true);
                    SetFilesUploadedDownloaded(GetFilesUploadedDownloaded() + FolderFileItemCollection.Values.Sum(item => item.fileItems.Count));
                    SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload);
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }
                cGlobalSettings.oLogger.WriteLogVerbose(@"START UPLOADING FILES", false);
                // IS CANCELLED
                if (cGlobalSettings.IsCancellationRequested() == true)
                {
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }

                if (cGlobalSettings.bIsBackupPause == true)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }
                // update directory file count since there is no explicit commit for version control files
                SetFilesUploadedDownloaded(GetFilesUploadedDownloaded() + (FolderFileItemCollection.Values.Sum(item => item.fileItems.Count) - oFileSetInfoArr.Count));
                // Each upload entry takes its current size, hashes, dates and watch level from the
                // first existing folder that lists a file of the same name; the break below stops
                // the search at that folder, so a name found in several folders only uses the
                // first one.
                oFileSetInfoArr.All(item =>
                {
                    if (item.oFileItem.bIsScanSaveFile == true)
                    {
                        return true;
                    }
                    foreach (KeyValuePair<string, cDirectoryFileItem> folderFileItem in FolderFileItemCollection)
                    {
                        if (Directory.Exists(folderFileItem.Key) == false)
                        {
                            continue;
                        }
                        var oFiles = folderFileItem.Value.fileItems.Where(item1 => item1.FileName == item.oFileItem.FileName);
                        if (oFiles == null || oFiles.Count() <= 0)
                        {
                            continue;
                        }
                        oFiles.All(item1 =>
                        {
                            if (item1.bIsScanSaveFile == true)
                            {
                                return true;
                            }
                            // Levels 8 and 0 mean the folder copy needs no upload, so both the
                            // upload entry and the folder item are flagged scan-save and later
                            // passes skip them.
                            if (item1.IsWatchItem == 8 || item1.IsWatchItem == 0)
                            {
                                item.oFileItem.bIsScanSaveFile = true;
                                item1.bIsScanSaveFile = true;
                                return true;
                            }
                            item.oFileItem.CurrentFileSize = item1.CurrentFileSize;
                            item.oFileItem.UploadedFileHash = item1.UploadedFileHash;
                            item.oFileItem.CurrentDeltaFileHash = item1.CurrentDeltaFileHash;
                            item.oFileItem.CurrentDeltaFileSize = item1.CurrentDeltaFileSize;
                            item.oFileItem.LastModifiedOn = item1.LastModifiedOn;
                            item.oFileItem.IsWatchItem = item1.IsWatchItem;
                            item.oFileItem.OriginalFileHash = item1.OriginalFileHash;
                            item.oFileItem.FileSize = item1.FileSize;
                            return true;
                        });
                        break;
                    }
                    return true;
                });
                nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException(@"StartBackup ", ee);
                nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            }
            // FINALLY BLOCK FREES MEMORY ALLOCATED IN THIS FUNCTION TO PREVENT MEMORY LEAKS
            finally
            {
                if (oStream != null)
                {
                    oStream.Close();
                    ExtensionMethodsClass.TryDispose(oStream);
                    oStream = null;
                }
                if (oTransferUtility != null)
                {
                    oTransferUtility = null;
                }
                if (oFileSetInfoSerializer != null)
                {
                    oFileSetInfoSerializer = null;
                }
                // A cancelled backup is reported as success so the caller does not treat it as a
                // failure.
                if (nResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.BACKUP_CANCELLED)
                {
                    nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }
                oFileSetInfoArrTemp = null;
            }
            return nResult;
        }

        private QuareRel.RightBackupClient.cEnums.eErrorCodes CommitUploadedFiles(ref Dictionary<string, cDirectoryFileItem> FolderFileItemCollection)
        {
            QuareRel.RightBackupClient.cEnums.eErrorCodes nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            QuareRel.RightBackupClient.cEnums.eErrorCodes nDeltaResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            List<QuareRel.RightBackupClient.cSmartItem> items = null;
            List<QuareRel.RightBackupClient.cSmartItem> deltaItems = null;
            cGlobalSettings.oLogger.WriteLogVerbose(@"START : CommitUploadedFiles", false);
            try
            {
                if (oFileSetInfoArr != null && oFileSetInfoArr.Count > 0)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@"PROCESSING FILES", false);
                    // process commitaddfileset
                    items = oFileSetInfoArr.Where(item => item.oVCFileInfo != null && item.oVCFileInfo.objectVersion.isEncrypted == false)
                        .Select(item =>
                        {
                            return new QuareRel.RightBackupClient.cSmartItem
                            {
                                FileName = item.oFileItem.FileName,
                                FileSize = item.oFileItem.FileSize,
                                CurrentFileSize = item.oFileItem.CurrentFileSize,
                                FileRunLevel = item.oFileItem.IsWatchItem,
                                LastModifiedOn = item.oFileItem.LastModifiedOn,
                                LocalPath = item.oFileItem.LocalPath,
                                OriginalFileHash = item.oFileItem.OriginalFileHash,
                                UploadedFileHash = item.oFileItem.UploadedFileHash,
                                UploadFolder = item.oFileItem.UploadFolder,
                                StorageLocation = item.oVCFileInfo.objectVersion.location
                            };
                        }).ToList<QuareRel.RightBackupClient.cSmartItem>();
                    if (items.Count > 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING COMPLETE FILE UPLOAD STATUS", false);
                        // The callback moves nFilesUploadedDownloaded up on success and down on
                        // failure, so the retry below can move it a second time for the same
                        // items.
                        nResult = cGlobalSettings.oServer.CommitAddFileSetBackup(items, result =>
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING COMPLETE FILE UPLOAD STATUS : CALLBACK", false);
                            if (result == false)
                            {
                                nFilesUploadedDownloaded--;
                            }
                            else
                            {
                                nFilesUploadedDownloaded++;
                            }
                        });
                        // BAD_REQUEST gets exactly one retry after a one minute sleep that blocks
                        // this thread; any other failure is not retried here.
                        if (nResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.BAD_REQUEST)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING COMPLETE FILE UPLOAD : FATAL ERROR", false);
                            Thread.Sleep(TimeSpan.FromMinutes(1));
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING COMPLETE FILE UPLOAD : RETRYING", false);
                            nResult = cGlobalSettings.oServer.CommitAddFileSetBackup(items, result =>
                            {
                                if (result == false)
                                {
                                    nFilesUploadedDownloaded--;
                                }
                                else
                                {
                                    nFilesUploadedDownloaded++;
                                }
                            });
                        }
                        if (nResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                        {
                            this.bIsAnyFileCommitted = true;
                        }
                        else if (cGlobalSettings.CheckIfSignOutRequired(nResult) == true)
                        {
                            // need to sign out and sign in again
                            return nResult;
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING COMPLETE FILE UPLOAD STATUS ERROR CODE : " + nResult, false);
                    }

                    // On a failed commit the uploaded hash and current delta hash and size are
                    // restored from oVCFileInfo.oFileItem, so the next pass compares against the
                    // last committed state.
                    if (nResult != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                    {                                        
                        oFileSetInfoArr.Where(item => item.oVCFileInfo != null && item.oVCFileInfo.objectVersion.isEncrypted == false)
                        .All(item =>
                        {
                            item.oFileItem.UploadedFileHash = item.oVCFileInfo.oFileItem.UploadedFileHash;
                            item.oFileItem.CurrentDeltaFileHash = item.oVCFileInfo.oFileItem.CurrentDeltaFileHash;
                            item.oFileItem.CurrentDeltaFileSize = item.oVCFileInfo.oFileItem.CurrentDeltaFileSize;
                            return true;
                        });
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose(@"PROCESSING DELTA FILES", false);
                    // process commitadddeltafileset
                    deltaItems = oFileSetInfoArr.Where(item => item.oVCFileInfo != null && item.oVCFileInfo.objectVersion.isEncrypted == true)
                        .Select(item =>
                        {
                            return new QuareRel.RightBackupClient.cSmartItem
                            {
                                FileName = item.oFileItem.FileName,
                                FileSize = item.oFileItem.FileSize,
                                CurrentFileSize = item.oFileItem.CurrentFileSize,
                                FileRunLevel = item.oFileItem.IsWatchItem,
                                LastModifiedOn = item.oFileItem.LastModifiedOn,
                                LocalPath = item.oFileItem.LocalPath,
                                OriginalFileHash = item.oFileItem.OriginalFileHash,
                                UploadedFileHash = item.oFileItem.UploadedFileHash,
                                UploadFolder = item.oFileItem.UploadFolder,
                                StorageLocation = item.oVCFileInfo.objectVersion.location
                            };
                        }).ToList<QuareRel.RightBackupClient.cSmartItem>();
                    if (deltaItems.Count > 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD STATUS", false);
                        // update based on the transaction result directly
                        nDeltaResult = cGlobalSettings.oServer.CommitAddDeltaFileSetBackup(deltaItems, result =>
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD STATUS : CALLBACK", false);
                            if (result == false)
                            {
                                nFilesUploadedDownloaded--;
                            }
                            else
                            {
                                nFilesUploadedDownloaded++;
                            }
                        });
                        if (nDeltaResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.BAD_REQUEST)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD : FATAL ERROR", false);
                            Thread.Sleep(TimeSpan.FromMinutes(1));
                            cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD : RETRYING", false);
                            nDeltaResult = cGlobalSettings.oServer.CommitAddDeltaFileSetBackup(deltaItems, result =>
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD : RETRYING CALLBACK", false);
                                if (result == false)
                                {
                                    nFilesUploadedDownloaded--;
                                }
                                else
                                {
                                    nFilesUploadedDownloaded++;
                                }
                            });
                        }
                        if (nDeltaResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                        {
                            this.bIsAnyFileCommitted = true;
                        }
                        else if (cGlobalSettings.CheckIfSignOutRequired(nDeltaResult) == true)
                        {
                            // need to sign out and sign in again
                            return nDeltaResult;
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose(@"COMMITING DELTA FILE UPLOAD STATUS ERROR CODE : " + nDeltaResult, false);
                    }
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@"NO FILES TO COMMIT", false);
                }
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException(@"CommitUploadedFiles ", ee);
                // Any exception reports CLIENT_FAILED, not FAILED, and skips the result merge
                // below.
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_FAILED;
            }
            finally
            {
                if (items != null)
                {
                    items.Clear();
                    items = null;
                }
                if (deltaItems != null)
                {
                    deltaItems.Clear();
                    deltaItems = null;
                }
            }
            // A failed full file commit wins; the delta result is returned only when the full file
            // commit succeeded or was skipped.
            if (nResult == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
            {
                return nDeltaResult;
            }
            return nResult;
        }

        private void oTransferUtility_Progress(object obj, stCompleteProgress Progress)
        {
            try
            {
                // The write lock keeps the counters and m_lOverallProgress consistent while
                // several transfers report at once; the finally block always releases it.
                cGlobalSettings.LockoBackup_Progress.EnterWriteLock();
                // Expected failures are added to both the total and the done count, so they never
                // hold the percentage below 100.
                long lTotalFiles = this.nTotalFiles + this.nExpectedFailedFiles;
                long lFilesUploadedDownloaded = GetFailedFileCount() + GetFilesUploadedDownloaded() + this.nExpectedFailedFiles;
                // 5242880 bytes is 5 MiB; the UI is updated for files above that size or once the
                // transfer reports any progress.
                if (this.nCurrentFileSize > 5242880 || Progress.CurrentFileProgress > 0 || Progress.CurrentFileProgress == 100)
                {
                    if (lTotalFiles > 0 && lFilesUploadedDownloaded > 0)
                    {
                        // Rounded up, for example 1 of 3 files gives 33.33, reported as 34, and 45
                        // of 60 gives 75.
                        this.m_lOverallProgress = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(lFilesUploadedDownloaded) * 100 / Convert.ToDecimal(lTotalFiles)));
                    }
                    else
                    {
                        this.m_lOverallProgress = 0;
                    }
                    Progress.OverallProgress = this.m_lOverallProgress;
                    Progress.FilesUploadedDownloaded = lFilesUploadedDownloaded;
                    Progress.TotalFiles = lTotalFiles;
                    Progress.nSummaryId = this.nSummaryId;
                    if (this.BackupProgressHandler != null)
                    {
                        this.BackupProgressHandler(this, Progress);
                    }
                }
                return;
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException(@"oTransferUtility_Progress", ee);
            }
            finally
            {
                cGlobalSettings.LockoBackup_Progress.SafeExitWriteLock();
            }
        }
    }
}
