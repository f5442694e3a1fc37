/*
 * Works out the backup state of single files and of folders of files. CheckIfFileExists hashes a
 * watched file on disk with MD5 and clears its IsWatchItem flag when there is no uploaded hash or
 * the new hash equals UploadedFileHash. IsDelta and AddDelta keep a list of delta records for
 * files whose original and uploaded hashes differ. Three small predicates sort error codes into
 * move on, retry and sign out. MarkWatchItem and UpdateUploadFlag apply a predicate-filtered
 * change to file items, either in every folder of the collection or only in one named folder.
 */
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
            // Starts as FAILED so that the early return for an empty path reports failure.
            QuareRel.RightBackupClient.cEnums.eErrorCodes nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            try
            {
                // Items whose IsWatchItem is already 0 return SUCCESS without touching the disk.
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
                // A missing file leaves IsWatchItem unchanged and still ends in SUCCESS.
                if (System.IO.File.Exists(filepath) == true)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@"CheckIfFileExists : " + filepath, false);
                    long lFileSize = 0;                    
                    // lFileSize is filled through the ref argument but is not used afterwards in
                    // this method.
                    String newhash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(filepath, ref lFileSize);
                    // On cancellation the method returns SUCCESS before the flag is touched, so
                    // the file stays watched.
                    if (cGlobalSettings.IsCancellationRequested() == true)
                    {
                        return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        // Blocks this thread on the pause object until it is signalled, then
                        // carries on with the same file.
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, QuareRel.RightBackupClient.cEnums.eErrorCodes.NONE, new IPCCommunication.stCompleteProgress { sCurrentFileName = filepath, CurrentFileProgress = 100 });
                    cGlobalSettings.oLogger.WriteLogVerbose(@"SendProgressEventToUI : " + filepath, false);
                    // A null uploaded hash clears the flag just as a matching hash does. Only a
                    // differing hash, such as "abc" against "abd", leaves the item watched.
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
                // Any exception is logged and turns the result into FAILED.
                cGlobalSettings.oLogger.WriteLogException(@"Error in CheckIfFileExists", ee);
                nResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            }
            return nResult;
        }

        /// <summary>
        /// Returns true only when both hashes are present and either a non-empty Delta list exists
        /// or the hashes differ by IsEqualTo. For example, original "A" and uploaded "B" give true,
        /// and "A" and "A" with no deltas give false.
        /// </summary>
        public bool IsDelta(cFileItem oFileItem)
        {
            if (oFileItem == null)
            {
                return false;
            }
            if (String.IsNullOrEmpty(oFileItem.UploadedFileHash) || String.IsNullOrEmpty(oFileItem.OriginalFileHash))
            {
                return false;
            }
            // An existing delta list takes priority, so equal hashes with one delta still return
            // true.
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

        /// <summary>
        /// Does nothing unless IsDelta is true. A null or empty list is replaced by a new list
        /// holding one cDeltaItem, and otherwise a record is appended only when the last record's
        /// FileHash differs from UploadedFileHash, so the same hash is not added twice in a row.
        /// </summary>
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
                // The finally block also runs on the early return, so the current size and delta
                // hash fields are reset on every call.
                oFileItem.CurrentFileSize = 0;
                oFileItem.CurrentDeltaFileSize = 0;
                oFileItem.CurrentDeltaFileHash = string.Empty;
            }
        }

        /// <summary>
        /// Returns true for SUCCESS and four AMZ timeout, bad-request, connection and
        /// name-resolution codes. Every other code returns false.
        /// </summary>
        public bool CanWeMoveToNextFile(QuareRel.RightBackupClient.cEnums.eErrorCodes oOperationStatus)
        {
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
            // Returns false only for these six codes and true for every other one, so AMZ_TIMEOUT
            // returns true here and also from CanWeMoveToNextFile.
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
            // Only a name-resolution failure asks for sign-out.
            return (result == QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE);
        }

        /// <summary>
        /// Sets IsWatchItem to nIsWatchItem on each item the predicate accepts and returns the same
        /// dictionary it was given. When bIsFolder is false, the Folder key must exist, because the
        /// dictionary indexer throws for an absent key.
        /// </summary>
        private Dictionary<string, cDirectoryFileItem> MarkWatchItem(ref Dictionary<string, cDirectoryFileItem> FolderFileItemCollection, string Folder, Func<cFileItem, bool> nWatchItemStatus, short nIsWatchItem, bool bIsFolder)
        {
            Action<cFileItem> MarkThisWatchItem = new Action<cFileItem>(ocFileItem =>
            {
                ocFileItem.IsWatchItem = nIsWatchItem;
            });
            if (bIsFolder == true)
            {
                // All is used as a loop: every lambda returns true, so no entry is skipped by
                // short-circuiting.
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

        /// <summary>
        /// Same traversal as MarkWatchItem, but the caller supplies the change to apply to each
        /// item the nUploadFlag predicate accepts.
        /// </summary>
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
            if (bIsFolder == true)
            {
                FolderFileItemCollection.All(item1 =>
                {
                    UpdateFlags(item1.Value.fileItems);
                    return true;
                });
                // The return keeps the single-folder branch below from also running after a walk
                // over all folders.
                return;
            }
            UpdateFlags(FolderFileItemCollection[Folder].fileItems);
        }

        /// <summary>
        /// This parameterless overload always returns false.
        /// </summary>
        private bool OperationFileProgress()
        {
            return false;
        }

        private bool OperationFileProgress(long lChunkNumber, cFileItem oFileItem)
        {
            // Returns true while the chunk number is below CurrentFileSize and the delta count is
            // below MAX_DELTA_COUNT. A value of -1 or lower removes the cap. For example, with
            // CurrentFileSize 10 and chunk 3, MAX_DELTA_COUNT 5 allows Delta.Count 4 but not 5.
            if (lChunkNumber < oFileItem.CurrentFileSize)
            {
                if (cGlobalSettings.MAX_DELTA_COUNT <= -1)
                {
                    return true;
                }
                return oFileItem.Delta.Count < cGlobalSettings.MAX_DELTA_COUNT;
            }
            return false;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        private bool OnWaitCallback()
        {
            return true;
        }
    }
}
