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
        /// This function is used to check if the file is touched or not, touched means need to uploaded
        /// </summary>
        /// <returns>
        /// Error codes indicating if hte operation is successfull or fails
        /// </returns>
        private QuareRel.RightBackupClient.cEnums.eErrorCodes CheckIfFileExists(String Folder, ref cFileItem file)
        {
            QuareRel.RightBackupClient.cEnums.eErrorCodes nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            try
            {
                // Level 0 means already decided as not needing upload, so no hashing is done.
                if (file.IsWatchItem == 0)
                {
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }
                String filepath = PathEx.Combine(FileFunctions.AddBackSlash(Folder), file.FileName);
                String oldhash = file.UploadedFileHash;

                if (String.IsNullOrEmpty(filepath))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@"SCANNER IS GENERATING INVALID FILE PATH", false);
                    return nResult;
                }
                // A missing file keeps its watch level and still returns SUCCESS.
                if (System.IO.File.Exists(filepath) == true)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@"CheckIfFileExists : " + filepath, false);
                    long lFileSize = 0;                    
                    String newhash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(filepath, ref lFileSize);
                    // A cancellation after hashing returns SUCCESS and leaves the watch level
                    // unchanged.
                    if (cGlobalSettings.IsCancellationRequested() == true)
                    {
                        return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        // Blocks until the pause object is signalled, so the UI progress and hash
                        // compare run only after resume.
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, QuareRel.RightBackupClient.cEnums.eErrorCodes.NONE, new IPCCommunication.stCompleteProgress { sCurrentFileName = filepath, CurrentFileProgress = 100 });
                    cGlobalSettings.oLogger.WriteLogVerbose(@"SendProgressEventToUI : " + filepath, false);
                    // A file with no uploaded hash is cleared to level 0 just like an unchanged
                    // file; only a differing hash keeps it marked for upload.
                    if (oldhash == null)
                    {
                        file.IsWatchItem = 0;
                    }
                    else if (newhash.CompareTo(oldhash) == 0)
                    {
                        file.IsWatchItem = 0;
                    }
                }
                nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Error in CheckIfFileExists", ee);
                nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            }
            return nResult;
        }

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

        public bool IsDelta(cFileItem oFileItem)
        {
            if (oFileItem == null)
            {
                return false;
            }
            // Both hashes are needed before a file can count as a delta; a missing one always
            // means no delta.
            if (String.IsNullOrEmpty(oFileItem.UploadedFileHash) || String.IsNullOrEmpty(oFileItem.OriginalFileHash))
            {
                return false;
            }
            // An existing delta history makes the file a delta even when the two hashes now match.
            if (oFileItem.Delta != null && oFileItem.Delta.Count > 0)
            {
                return true;
            }
            if (oFileItem.OriginalFileHash.IsEqualTo(oFileItem.UploadedFileHash))
            {
                return false;
            }
            return true;
        }

        public void AddDelta(string dir, ref cFileItem oFileItem)
        {
            try
            {
                if (IsDelta(oFileItem) == false)
                {
                    return;
                }

                if (oFileItem.Delta == null || oFileItem.Delta.Count <= 0)
                {
                    oFileItem.Delta = new List<cDeltaItem>();
                    oFileItem.Delta.Add(new cDeltaItem(oFileItem));
                }
                else if (oFileItem.Delta[oFileItem.Delta.Count - 1].FileHash != oFileItem.UploadedFileHash)
                {
                    oFileItem.Delta.Add(new cDeltaItem(oFileItem));
                }
            }
            catch (Exception ee)
            {
                cGlobalSettings.oLogger.WriteLogException(@"AddDelta : FILE: " + PathEx.Combine(dir, oFileItem.FileName) + @"ORIGINALHASH: " + oFileItem.OriginalFileHash + @"UPLOADEDHASH" + oFileItem.UploadedFileHash + @"DELTAHASH", ee);
            }
            finally
            {
                // The current sizes and delta hash are reset even when no delta was added or an
                // exception occurred.
                oFileItem.CurrentFileSize = 0;
                oFileItem.CurrentDeltaFileSize = 0;
                oFileItem.CurrentDeltaFileHash = string.Empty;
            }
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

        public bool CanWeMoveToNextFile(QuareRel.RightBackupClient.cEnums.eErrorCodes oOperationStatus)
        {
            // Network level failures still let the backup move on to the next file instead of
            // stopping.
            if (oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS ||
                oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_TIMEOUT ||
                oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_BAD_REQUEST ||
                oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_CONNECTION_FAILED ||
                oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE)
            {
                return true;
            }
            return false;
        }

        public bool CheckIfRetryRequired(QuareRel.RightBackupClient.cEnums.eErrorCodes oOperationStatus)
        {
            // Cancellation, success and errors from a bad bucket, file name, key or clock skew are
            // never retried; every other code is.
            if (oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.BACKUP_CANCELLED ||
                    oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS ||
                    oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME ||
                    oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_INVALID_FILENAME ||
                    oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_INVALID_KEY ||
                    oOperationStatus == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed)
            {
                return false;
            }
            return true;
        }

        private bool SignOutRequired(QuareRel.RightBackupClient.cEnums.eErrorCodes result)
        {
            // Only a name resolution failure calls for signing out.
            return (result == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE);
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

        private Dictionary<string, cDirectoryFileItem> MarkWatchItem(ref Dictionary<string, cDirectoryFileItem> FolderFileItemCollection, string Folder, Func<cFileItem, bool> nWatchItemStatus, short nIsWatchItem, bool bIsFolder)
        {
            Action<cFileItem> MarkThisWatchItem = new Action<cFileItem>(ocFileItem =>
            {
                ocFileItem.IsWatchItem = nIsWatchItem;
            });
            // With bIsFolder true every folder is marked and Folder is ignored; otherwise Folder
            // must be a key of the collection or the indexer throws KeyNotFoundException.
            if (bIsFolder == true)
            {
                FolderFileItemCollection.All(item1 =>
                {
                    item1.Value.fileItems.Where(item2 => nWatchItemStatus(item2) == true).All(item2 =>
                    {
                        MarkThisWatchItem(item2);
                        return true;
                    });
                    return true;
                });
            }
            else
            {
                FolderFileItemCollection[Folder].fileItems.Where(item2 => nWatchItemStatus(item2) == true).All(item2 =>
                {
                    MarkThisWatchItem(item2);
                    return true;
                });
            }
            return FolderFileItemCollection;
        }       

        private void UpdateUploadFlag(ref Dictionary<string, cDirectoryFileItem> FolderFileItemCollection, string Folder, Func<cFileItem, bool> nUploadFlag, Action<cFileItem> UpdateThisFlag, bool bIsFolder)
        {
            Action<IEnumerable<cFileItem>> UpdateFlags = new Action<IEnumerable<cFileItem>>(fileItems =>
            {
                fileItems.Where(item2 => nUploadFlag(item2) == true).All(item2 =>
                {
                    UpdateThisFlag(item2);
                    return true;
                });
            });
            // Same rule as MarkWatchItem: true covers all folders, false requires Folder to be
            // present in the collection.
            if (bIsFolder == true)
            {
                FolderFileItemCollection.All(item1 =>
                {
                    UpdateFlags(item1.Value.fileItems);
                    return true;
                });
                return;
            }
            UpdateFlags(FolderFileItemCollection[Folder].fileItems);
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

        private bool OperationFileProgress()
        {
            return false;
        }

        private bool OperationFileProgress(long lChunkNumber, cFileItem oFileItem)
        {
            if (lChunkNumber < oFileItem.CurrentFileSize)
            {
                // A limit of -1 or lower means no cap on the number of deltas kept for a file.
                if (cGlobalSettings.MAX_DELTA_COUNT <= -1)
                {
                    return true;
                }
                // Requires Delta to be non-null whenever a limit is set.
                return oFileItem.Delta.Count < cGlobalSettings.MAX_DELTA_COUNT;
            }
            return false;
        }

        private bool OnWaitCallback()
        {
            return true;
        }
    }
}
