/*
 * Decides, for the files listed under each scanned folder, whether each one needs to go to the
 * backup server and in what form, then commits the whole batch in one server call. Each file
 * passes a status check, the plan's size limit and quota checks, an MD5 hash compared with the
 * last stored hash, an OS-file exclusion lookup and a signature step run through RSyncCaller that
 * picks either the complete file or a delta against the stored signature. Accepted files go to
 * AddIntoFilecollectionList and their sizes are summed in nSizeUploaded, which drives the quota
 * checks and the server call. After the loop the batch is sent with AddFileSetForBackup, retried
 * on ERROR_CREATING_DIRECTORY, and on success each reported upload is checked against Amazon S3.
 * Cancellation is polled between stages and returns SUCCESS early, while a pause blocks on the
 * shared BackupPauseObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Amazon.S3.Model;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Server;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using System.Threading;
using Microsoft.VisualBasic.Devices;
using IPCCommunication;
using Amazon.S3;

namespace QuareRel.Engine.Backup
{
    // in case of exceeding space available for the specific user, 
    // files will be skipped during the process. 
    public partial class cBackupManager
    {
        /// <summary>
        /// Takes a map from folder path to its cDirectoryFileItem and returns SUCCESS, a server or
        /// quota error code, SES_EMAIL_BOUNCED or UNKNOWN_ERROR. Per-file results are written back
        /// onto each cFileItem (Status, sizes, hashes, signature), and the counters
        /// nTotalFilesSkippedForSize and nSystemFilesSkipped are bumped as files are skipped.
        /// </summary>
        private cEnums.eErrorCodes DoBackUp(Dictionary<string, cDirectoryFileItem> FileToBackup)
        {
            // Entry is logged to both the general log and the per-file backup log; the finally
            // block further down writes one line per file to the second log.
            cGlobalSettings.oLogger.WriteLogVerbose("BackupManager.DoBackUp ... Entry", false);
            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose("BackupManager.DoBackUp ... Entry", false);

            // Running total of bytes queued across all folders: the full size for complete uploads
            // or the delta size for delta uploads. Every quota check adds the current file's size
            // to it, and it is passed to the server with the batch.
            long nSizeUploaded = 0;
            long nFileSize = 0;
            // These per-file working values are declared outside both loops, so they are reset at
            // the start of each file; otherwise the previous file's hash or path would leak into
            // the next checks and into the finally log line.
            string sFileHash = string.Empty;
            string sFileHashOld = string.Empty;
            string sFileToUpload = string.Empty;
            string sFileToUploadOld = string.Empty;
            eUploadFileStaus eUploadStatus = eUploadFileStaus.NewFile;
            cEnums.eErrorCodes uRetStatus = cEnums.eErrorCodes.NONE;
            // Despite its name, true means the whole file is sent and false means a delta is sent;
            // it is copied into file.IsCompleteFile. Every path that reaches that copy assigns it
            // first.
            bool bIsDelta = false;
            try
            {

                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Count to backup " + ExtensionMethods.GetTotalValuesCount(FileToBackup), false);
                // A cancel at any stage returns SUCCESS rather than an error code, and because the
                // server call only happens after the loops, anything queued so far is not
                // committed in this call.
                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // WaitOne blocks this thread until BackupPauseObject is signalled; the same pause
                // check is repeated at each stage below so a pause takes effect between steps of a
                // single file.
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();

                }

                // Progress events use CurrentFileProgress as a stage marker for the file being
                // analysed: 0 on entry, 1 after hashing, 10 before the signature, 20 after it, 50
                // before queueing and 100 when queued.
                SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = "", CurrentFileProgress = 0 });
                cAmazonS3Wrapper s3client = new cAmazonS3Wrapper();
                foreach (KeyValuePair<string, cDirectoryFileItem> currentDir in FileToBackup)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... current Dir to backup " + currentDir.Key, false);
                    if (cGlobalSettings.IsCancellationRequested(false))
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = currentDir.Key, CurrentFileProgress = 0 });

                    // The key gets a trailing backslash and is converted with ToLocalPath before
                    // the check; a folder that no longer exists is skipped with none of its files
                    // touched.
                    if (!Directory.Exists(NativeMethods.ToLocalPath(FileFunctions.AddBackSlash(currentDir.Key))))
                    {
                        // if folder might be deleted
                        currentDir.Value.fileItems.All(obj => { return true; });
                        continue;
                    }

                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("DoBackUp ... processing folder {0}, Total Files {1}",
                        currentDir.Key, currentDir.Value.fileItems.Count), false);

                    // The try has a finally but no catch, so an exception from one file ends both
                    // loops and reaches the outer catch, which returns UNKNOWN_ERROR; only the
                    // file-size read below catches its own failure.
                    foreach (cFileItem file in currentDir.Value.fileItems)
                    {
                        try
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... currentfile: " + file.FileName, false);
                            if (cGlobalSettings.IsCancellationRequested(false))
                            {
                                return cEnums.eErrorCodes.SUCCESS; ;
                            }
                            if (cGlobalSettings.bIsBackupPause)
                            {
                                cGlobalSettings.BackupPauseObject.WaitOne();
                            }

                            nFileSize = 0;
                            sFileHash = string.Empty;
                            sFileHashOld = string.Empty;
                            sFileToUpload = string.Empty;
                            sFileToUploadOld = string.Empty;
                            eUploadStatus = eUploadFileStaus.NewFile;
                            // The file item's current size and hash fields are cleared too, so a
                            // skipped file does not keep values from an earlier pass.
                            file.CurrentFileSize = 0;
                            file.CurrentFileHash = string.Empty;
                            file.CurrentDeltaFileSize = 0;
                            file.CurrentDeltaFileHash = string.Empty;

                            // Full local path of the file, used for every status check, hash and
                            // signature call; sFileToUpload may later point to a delta file
                            // instead.
                            sFileToUploadOld = NativeMethods.ToLocalPath(PathEx.Combine(FileFunctions.AddBackSlash(currentDir.Key), file.FileName));
                            // The stored hash to compare against is the hash of the newest delta
                            // entry when deltas exist, otherwise the hash of the last full upload;
                            // an empty result marks the file as new to the backup.
                            sFileHashOld = file.Delta != null && file.Delta.Count > 0 ? file.Delta[file.Delta.Count - 1].FileHash : file.UploadedFileHash;

                            SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 0 });

                            if (string.IsNullOrEmpty(sFileToUploadOld))
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... File to Upload set to empty", false);
                                continue;
                            }

                            // Each non-success status sets a Status code, clears IsWatchItem and
                            // moves on; continue inside this switch continues the foreach over
                            // files, and the finally block still logs the file.
                            switch (FileFunctions.GetFileStatus(sFileToUploadOld))
                            {
                                case cEnums.eErrorCodes.CLIENT_FILE_ACCESS_DENIED:
                                    file.Status = ((int)eFileProcessingLog.FILE_OPEN_NOT_ALLOWED);
                                    file.IsWatchItem = 0;
                                    continue;

                                // A missing file only gets FILE_DELETE recorded on its item; it is
                                // not queued in this pass.
                                case cEnums.eErrorCodes.BACKUP_FAILED_FILE_NOT_FOUND:
                                    eUploadStatus = eUploadFileStaus.DeleteFile;
                                    file.Status = ((int)eFileProcessingLog.FILE_DELETE);
                                    file.IsWatchItem = 0;
                                    continue;

                                case cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION:
                                    file.Status = ((int)eFileProcessingLog.SHARING_VIOLATION_DETECTED);
                                    file.IsWatchItem = 0;
                                    continue;

                                // Any status not listed, including BACKUP_FAILED itself, is
                                // treated as a failed backup for this file.
                                case cEnums.eErrorCodes.BACKUP_FAILED:
                                default:
                                    file.Status = ((int)eFileProcessingLog.BACKUP_FAILED);
                                    file.IsWatchItem = 0;
                                    continue;

                                case cEnums.eErrorCodes.SUCCESS:
                                    // GetFileStatus reported success but the path is not an
                                    // existing file, so the else branch at the end treats it as
                                    // deleted locally.
                                    if (System.IO.File.Exists(sFileToUploadOld))
                                    {
                                        try
                                        {
                                            // The size goes both into the item and into nFileSize,
                                            // which the quota checks and nSizeUploaded use; if
                                            // reading it throws, only this file is skipped.
                                            file.CurrentFileSize = nFileSize = NativeMethodsExtensions.GetFileSize(sFileToUploadOld);
                                        }
                                        catch (Exception ex)
                                        {
                                            cGlobalSettings.oLogger.WriteLogException("DoBackUp ... Joining failed. Skipping file: " + sFileToUploadOld, ex);
                                            continue;
                                        }
                                        {
                                            // The plan's file size limit, checked per file as the single-file upload
                                            // does: a file past it is skipped, neither hashed nor sent (a zero-size
                                            // file, no upload there, passes).
                                            if (nFileSize > 0 && cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(nFileSize) == false)
                                            {
                                                nTotalFilesSkippedForSize += 1;
                                                file.Status = ((int)eFileProcessingLog.STORAGE_LIMIT_EXCEEDED);
                                                cGlobalSettings.oLogger.WriteLogVerbose(cMultiLang.GetString("UPLOAD_ACTION5") + sFileToUploadOld, false);
                                                continue;
                                            }

                                            // New files (no stored hash) face a quota check before
                                            // hashing, so a file that cannot fit is not read at
                                            // all. Example: with 900 MB already queued, a new 200
                                            // MB file asks IsSpaceAvailable about 1,100 MB; if
                                            // refused, it is skipped and counted.
                                            if (string.IsNullOrEmpty(sFileHashOld) && !cGlobalSettings.oScanSettings.IsSpaceAvailable(nSizeUploaded + nFileSize))
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Skip - Exceeding Quota for the user in size: " + sFileToUploadOld, false);
                                                file.Status = ((int)eFileProcessingLog.STORAGE_LIMIT_EXCEEDED);
                                                nTotalFilesSkippedForSize++;

                                                continue;
                                            }

                                            cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... File Path {0}. File Size: {1}", new object[] { sFileToUploadOld, file.CurrentFileSize });
                                            // nFileSize is passed by ref, so the hashing call can
                                            // change the size used by the later checks and the
                                            // running total.
                                            file.CurrentFileHash = sFileHash = _hashAlgorithm.GetMd5Hash(sFileToUploadOld, ref nFileSize);
                                            // An empty hash means hashing failed; the file is
                                            // marked BACKUP_FAILED and not sent.
                                            if (string.IsNullOrEmpty(sFileHash))
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Skip - Hash Value Failed for the file: " + sFileToUploadOld, false);
                                                file.Status = ((int)eFileProcessingLog.BACKUP_FAILED);
                                                continue;
                                            }

                                            // The OS-file exclusion database is loaded once and
                                            // kept in OSFilesExclusion; if LoadDb gives null, the
                                            // exclusion check is skipped and loading is tried
                                            // again for the next file.
                                            if (OSFilesExclusion == null)
                                            {
                                                OSFilesExclusion = cOSFilesExclusion.LoadDb();
                                            }

                                            if (OSFilesExclusion != null)
                                            {
                                                // The lookup key is a CRC-64, seeded with 0, of the
                                                // UTF-16 bytes of the hash string, cast to long; a
                                                // match means the content is a known
                                                // operating-system file and it is not backed up.
                                                long ncrc = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(sFileHash));
                                                if (OSFilesExclusion.Contains(ncrc))
                                                {
                                                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Skip - Windows file: {0}, Hash {1}, Crc {2}", new object[] { sFileToUploadOld, sFileHash, ncrc });
                                                    file.Status = ((int)eFileProcessingLog.IGNORED_OS_FILE);
                                                    nSystemFilesSkipped++;
                                                    continue;
                                                }
                                            }

                                            if (cGlobalSettings.IsCancellationRequested(false))
                                            {
                                                return cEnums.eErrorCodes.SUCCESS; ;
                                            }

                                            if (cGlobalSettings.bIsBackupPause)
                                            {
                                                cGlobalSettings.BackupPauseObject.WaitOne();
                                            }

                                            SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 1 });

                                            cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Hash calculated for: " + sFileToUploadOld, false);
                                            // A hash equal to the stored one means the content has
                                            // not changed since the last backup: the file is
                                            // marked SUCCESS and unchanged, and is neither queued
                                            // nor added to the size total.
                                            if (sFileHash.CompareTo(sFileHashOld) == 0)
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Skipped File Since Unchanged: {0}. Local: {1}", new object[] { sFileToUploadOld, sFileHash });
                                                file.Status = ((int)eFileProcessingLog.SUCCESS);
                                                file.IsFileUnchanged = true;
                                                continue;
                                            }

                                            // This second quota check covers every changed file,
                                            // including ones already backed up before, which
                                            // skipped the earlier check. New files are checked
                                            // again here with the same numbers.
                                            if (!cGlobalSettings.oScanSettings.IsSpaceAvailable(nSizeUploaded + nFileSize))
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Skip - Exceeding Quota for the user in size: " + sFileToUploadOld, false);
                                                file.Status = ((int)eFileProcessingLog.STORAGE_LIMIT_EXCEEDED);
                                                nTotalFilesSkippedForSize++;
                                                continue;
                                            }

                                            if (cGlobalSettings.IsCancellationRequested(false))
                                            {
                                                return cEnums.eErrorCodes.SUCCESS; ;
                                            }

                                            if (cGlobalSettings.bIsBackupPause)
                                            {
                                                cGlobalSettings.BackupPauseObject.WaitOne();
                                            }

                                            SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 10 });

                                            cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Generate Signature: " + sFileToUploadOld + ". Local: " + sFileHash, false);

                                            byte[] sigFile = null;
                                            int signatureLength = 0;


                                            int retVal = -1;
                                            // A non-zero return means no signature could be made;
                                            // the file is then sent whole, as NewFile when it has
                                            // no stored hash or as DeltaFile otherwise, with the
                                            // signature fields and FileSignatureId cleared so no
                                            // stale signature stays on the item.
                                            if ((retVal = RSyncCaller.GetFileSignature(sFileToUploadOld, ref sigFile, ref signatureLength)) != 0)
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... " + retVal + " getting File Signature for: " + sFileToUploadOld + ". Local: " + sFileHash, false);

                                                eUploadStatus = string.IsNullOrEmpty(sFileHashOld) ? eUploadFileStaus.NewFile : eUploadFileStaus.DeltaFile;
                                                sFileToUpload = sFileToUploadOld;
                                                file.OriginalFileHash = sFileHash;
                                                file.signatureLength = 0;
                                                file.TimeStampAdded = DateTime.UtcNow;
                                                file.IsCompleteFile = true;
                                                bIsDelta = true;
                                                file.CurrentFileSize = nFileSize;
                                                file.CurrentFileHash = sFileHash;
                                                file.CurrentDeltaFileSize = nFileSize;
                                                file.CurrentDeltaFileHash = sFileHash;
                                                file.byteFile_Sig = null;
                                                file.FileSignatureId = 0;
                                            }
                                            else
                                            {
                                                cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Got File Signature for: " + sFileToUploadOld + ". Local: " + sFileHash, false);

                                                // The new signature is kept on the file item so it
                                                // can be stored for the next delta; the local
                                                // reference is dropped further down.
                                                file.byteFile_Sig = sigFile;
                                                file.signatureLength = signatureLength;

                                                if (cGlobalSettings.IsCancellationRequested(false))
                                                {
                                                    return cEnums.eErrorCodes.SUCCESS; ;
                                                }

                                                if (cGlobalSettings.bIsBackupPause)
                                                {
                                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                                }

                                                SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 20 });

                                                file.Status = ((int)eFileProcessingLog.SIGNATURE_GENERATED);

                                                sigFile = null;

                                                // First backup of this file: with no stored hash
                                                // there is nothing to diff against, so the complete
                                                // file is sent and the new signature is kept for
                                                // later deltas.
                                                if (string.IsNullOrEmpty(sFileHashOld))
                                                {
                                                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... " + sFileToUploadOld + ". Absent in db, Found local. Local: " + sFileHash, false);

                                                    eUploadStatus = eUploadFileStaus.NewFile;
                                                    bIsDelta = true;
                                                    sFileToUpload = sFileToUploadOld;
                                                    file.OriginalFileHash = sFileHash;
                                                    file.signatureLength = signatureLength;
                                                    file.TimeStampAdded = DateTime.UtcNow;
                                                }
                                                else
                                                {
                                                    byte[] reader = null;

                                                    int prevSigLength = 0;
                                                    // The previous signature is read from the
                                                    // file-processing log only when the item has a
                                                    // stored signature id above zero; otherwise reader
                                                    // stays null and the file is sent whole by the last
                                                    // branch.
                                                    if (file.FileSignatureId > 0)
                                                    {
                                                        reader = cGlobalSettings.fileProcessLogger.GetSignatureFromId(file.FileSignatureId, ref prevSigLength);
                                                    }
                                                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... BF Signature found for. Delta Generation Started  " + sFileToUploadOld + ". Local: " + sFileHash, false);

                                                    eUploadStatus = eUploadFileStaus.DeltaFile;
                                                    sFileToUpload = sFileToUploadOld;
                                                    bIsDelta = true;

                                                    // Files no larger than nFileSizeLimitForDelta are
                                                    // always sent whole, even when a previous signature
                                                    // exists. Example: with a limit of 1,048,576 bytes,
                                                    // a 500,000-byte file skips delta generation and its
                                                    // full size is recorded as the delta size.
                                                    if (cGlobalSettings.nFileSizeLimitForDelta >= nFileSize)
                                                    {
                                                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Uploading complete file for file size < DeltaLimit  - " + sFileToUploadOld + ". Local: " + sFileHash, false);
                                                        eUploadStatus = eUploadFileStaus.DeltaFile;
                                                        sFileToUpload = sFileToUploadOld;
                                                        bIsDelta = true;
                                                        file.CurrentDeltaFileSize = nFileSize;
                                                        file.CurrentDeltaFileHash = sFileHash;
                                                    }
                                                    else if (reader != null)
                                                    {
                                                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Delta Generation using ApiSyncCaller - " + sFileToUploadOld + ". Local: " + sFileHash, false);
                                                        string sFileDelta = string.Empty;
                                                        string sDeltaHash = string.Empty;
                                                        long nDeltaFileSize = 0;
                                                        int ret = -1;

                                                        // Builds a delta of the current file against the
                                                        // previous signature; on success sFileDelta names
                                                        // the delta file and sDeltaHash and nDeltaFileSize
                                                        // describe it. A non-zero return is only logged, and
                                                        // the decision below falls back to the whole file.
                                                        if ((ret = RSyncCaller.GetFileDelta(sFileToUploadOld, ref reader, prevSigLength, ref sFileDelta, ref sDeltaHash, ref nDeltaFileSize)) != 0)
                                                        {
                                                            cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... " + ret + " in Delta Generation for - " + sFileToUploadOld + ". Local: " + sFileHash + ", File Size " + nFileSize.ToString(), false);
                                                        }
                                                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Delta Generation using ApiSyncCaller - {0}. Local: {1}, File Size {2}, Delta File {3}, Delta Hash {4}, Delta File Size {5}",
                                                            new object[] { sFileToUploadOld, sFileHash, nFileSize, sFileDelta, sDeltaHash, nDeltaFileSize });

                                                        if (sigFile != null)
                                                        {
                                                            sigFile = null;
                                                        }
                                                        file.signatureLength = signatureLength;
                                                        eUploadStatus = eUploadFileStaus.DeltaFile;
                                                        // The delta is used only when generation returned 0
                                                        // and VerifyWithAddedSignature returns true for the
                                                        // delta size; every other case keeps bIsDelta true
                                                        // and the whole file is sent.
                                                        bIsDelta = ret == 0 ? !VerifyWithAddedSignature(nDeltaFileSize, file) : true;
                                                        if (bIsDelta)
                                                        {
                                                            // When falling back to the whole file, the generated
                                                            // delta file is deleted from disk and the delta size
                                                            // and hash fields are set to the full file's values.
                                                            if (File.Exists(sFileDelta))
                                                            {
                                                                File.Delete(sFileDelta);
                                                            }
                                                            file.CurrentDeltaFileSize = nFileSize;
                                                            file.CurrentDeltaFileHash = sFileHash;
                                                        }
                                                        else
                                                        {
                                                            file.CurrentFileSize = nFileSize;
                                                            file.CurrentFileHash = sFileHash;
                                                            file.CurrentDeltaFileSize = nDeltaFileSize;
                                                            file.CurrentDeltaFileHash = sDeltaHash;

                                                            // For a delta upload the path, hash and size switch
                                                            // to the delta file, so the running total grows by
                                                            // the delta size only. Example: a 10 MB file with a
                                                            // 200 KB delta adds 200 KB to nSizeUploaded.
                                                            sFileToUpload = sFileDelta;
                                                            sFileHash = sDeltaHash;
                                                            nFileSize = nDeltaFileSize;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No previous signature could be read, so the
                                                        // changed file is sent whole as a DeltaFile entry.
                                                        eUploadStatus = eUploadFileStaus.DeltaFile;
                                                        sFileToUpload = sFileToUploadOld;
                                                        bIsDelta = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the file reported success in the status
                                        // check but is not found as a file now; it is marked for
                                        // deletion and skipped.
                                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... " + sFileToUploadOld + ". Absent Local, Found in db. Marked for delete - " + sFileHash, false);
                                        eUploadStatus = eUploadFileStaus.DeleteFile;
                                        file.Status = ((int)eFileProcessingLog.FILE_DELETE);
                                        file.IsWatchItem = 0;
                                        continue;
                                    }

                                    // FileToUpload is either the original path or the delta file
                                    // path, while FilePath always keeps the original, so the
                                    // upload stage can tell what it sends from what it backs up.
                                    file.IsCompleteFile = bIsDelta;
                                    file.FileToUpload = sFileToUpload;
                                    file.FilePath = sFileToUploadOld;


                                    if (cGlobalSettings.IsCancellationRequested(false))
                                    {
                                        return cEnums.eErrorCodes.SUCCESS;
                                    }

                                    if (cGlobalSettings.bIsBackupPause)
                                    {
                                        cGlobalSettings.BackupPauseObject.WaitOne();
                                    }

                                    SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 50 });
                                    // The file is handed over with its NewFile or DeltaFile status
                                    // and desktop path, and only then is its size (full or delta)
                                    // added to the running total used by the later quota checks.
                                    AddIntoFilecollectionList(file, eUploadStatus, file.DesktopPath);
                                    nSizeUploaded += nFileSize;

                                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Added - " + sFileToUploadOld + ". Local: " + sFileHash + "Total Size :" + nSizeUploaded.ToString(), false);


                                    SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = sFileToUploadOld, CurrentFileProgress = 100 });
                                    break;
                            }
                        }
                        finally
                        {
                            // Runs for every file, including skipped ones, so the per-file log
                            // records the final Status of each; for skipped files the hash may
                            // still be empty.
                            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format("DoBackUp ... currentfile: {0}, Hash {1}, Status {2} ",
                                sFileToUploadOld, sFileHash, file.Status), false);
                        }

                    }

                    // Collections is the size of _lstCompressFilesCollection, the batch that is
                    // later sent to the server.
                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Files Iteration Completed For {0}, Files {1}, Collections {2}", new object[] { currentDir.Key, currentDir.Value.fileItems.Count, _lstCompressFilesCollection.Count });

                    SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.NONE, new stCompleteProgress { sCurrentFileName = currentDir.Key, CurrentFileProgress = 100 });
                }

                // A last pause and cancel check before anything is sent to the server.
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Handling Pause in while Backup", false);
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                if (cGlobalSettings.IsCancellationRequested(false))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Return on cancel", false);
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // Nothing is sent when the batch is null or empty; the method then returns SUCCESS
                // with nothing committed.
                if ((_lstCompressFilesCollection != null) && (_lstCompressFilesCollection.Count > 0))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("DoBackUp ... files for total {0} size = {1}, del files {2}", 
                        _lstCompressFilesCollection.Sum(obj => obj.lsf == null ? 0 : obj.lsf.Count), _lstCompressFilesCollection.Sum(obj => obj.del == null ? 0 : obj.del.Count), nSizeUploaded), false);
                    
                    // The whole batch is checked against the quota once more; if it does not fit,
                    // USER_QUOTA_EXCEEDED is returned and nothing is sent.
                    if (!cGlobalSettings.oScanSettings.IsSpaceAvailable(nSizeUploaded))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... Status: " + nSizeUploaded.ToString() + " STATUS_CODE" + Enum.GetName(typeof(RightBackupClient.cEnums.eErrorCodes), RightBackupClient.cEnums.eErrorCodes.USER_QUOTA_EXCEEDED), false);
                        return cEnums.eErrorCodes.USER_QUOTA_EXCEEDED;
                    }

                    if (cGlobalSettings.IsCancellationRequested(false))
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    // The callback closes open handles when the server signals it with true.
                    // _lstInCloudTaskDetails is filled by ref and is read by the existence
                    // check below.
                    uRetStatus = cGlobalSettings.oServer.AddFileSetForBackup(_lstCompressFilesCollection, nSizeUploaded, ref _lstInCloudTaskDetails,  new Action<bool>(delegate(bool obj) { if(obj) CloseOpenHandle(); }) );
                    // ERROR_CREATING_DIRECTORY is retried up to three more times, after waits of 1
                    // minute, 5 minutes and 1 hour, so one batch can wait 66 minutes in all. The
                    // thread blocks for each whole wait, and cancel and pause are not checked
                    // during these waits.
                    if (uRetStatus == cEnums.eErrorCodes.ERROR_CREATING_DIRECTORY)
                    {
                        // try again after 1 minute
                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server, will retry again after some time. for first time after 1 minute.", false);
                        Thread.Sleep(TimeSpan.FromMinutes(1));

                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server ... first retry.", false);
                        uRetStatus = cGlobalSettings.oServer.AddFileSetForBackup(_lstCompressFilesCollection, nSizeUploaded, ref _lstInCloudTaskDetails,
                            new Action<bool>(delegate(bool obj) { if (obj) CloseOpenHandle(); }));
                    }

                    // Second retry, reached only if the first retry also returned
                    // ERROR_CREATING_DIRECTORY.
                    if (uRetStatus == cEnums.eErrorCodes.ERROR_CREATING_DIRECTORY)
                    {
                        // try again after 5 minutes
                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server ... second check after 5 minutes.", false);
                        Thread.Sleep(TimeSpan.FromMinutes(5));

                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server ... second retry.", false);
                        uRetStatus = cGlobalSettings.oServer.AddFileSetForBackup(_lstCompressFilesCollection, nSizeUploaded, ref _lstInCloudTaskDetails,
                            new Action<bool>(delegate(bool obj) { if (obj) CloseOpenHandle(); }));
                    }

                    // Final retry; whatever this call returns is treated as the result, even if it
                    // is still ERROR_CREATING_DIRECTORY.
                    if (uRetStatus == cEnums.eErrorCodes.ERROR_CREATING_DIRECTORY)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server ... Third last check after 1 hour.", false);
                        Thread.Sleep(TimeSpan.FromHours(1));
                        
                        // try again after 1 hour
                        cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... ERROR_CREATING_DIRECTORY from server.", false);
                        uRetStatus = cGlobalSettings.oServer.AddFileSetForBackup(_lstCompressFilesCollection, nSizeUploaded, ref _lstInCloudTaskDetails,
                            new Action<bool>(delegate(bool obj) { if (obj) CloseOpenHandle(); }));
                    }

                    if (uRetStatus == cEnums.eErrorCodes.SUCCESS)
                    {
                        // A committed batch sets bIsAnyFileCommitted and records the time of this
                        // successful AddFileSetForBackup call in the global date format.
                        bIsAnyFileCommitted = true;
                        dtLastAddFileSetBackupCall = cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, false);

                        // check is email verified status changed
                        if (!cGlobalSettings.nEmailVerified)
                        {
                            // Only for an unverified email whose status counts as bounced are the
                            // registration details reloaded; if the account is then unregistered
                            // or expired, SES_EMAIL_BOUNCED is returned and the S3 check below is
                            // skipped.
                            if (cGlobalSettings.IsEmailBounced(cGlobalSettings.nEmailStatusID))
                            {
                                cGlobalSettings.SetRegistrationProperties();
                                if (!cGlobalSettings.cRegDetails.IsRegistered || cGlobalSettings.cRegDetails.IsExpired)
                                {
                                    return cEnums.eErrorCodes.SES_EMAIL_BOUNCED;
                                }
                            }
                        }

                        // Cache of S3 check results keyed by file hash, so content shared by
                        // several entries is checked only once per call.
                        Dictionary<string, bool> file_upload_success = new Dictionary<string, bool>();
                        foreach (cUploadFileInfo f in _lstInCloudTaskDetails)
                        {
                            // check file upload success status
                            if (file_upload_success.ContainsKey(f.sFileHash))
                            {
                                // An entry whose hash was already checked takes the cached result.
                                // Example: two entries with hash H both reported as uploaded; the
                                // first gets a 404 from S3 and is set false, then the second is
                                // set false without another request.
                                f.bUploadSucess = file_upload_success[f.sFileHash];
                            }
                            else
                            {
                                // Only entries the server reported as uploaded are checked against
                                // S3 and cached; an entry already marked as failed stays failed
                                // and is not cached, so a later entry with the same hash is still
                                // checked.
                                if (f.bUploadSucess)
                                {
                                    int iStatusCode = (int)cAmazonS3Uploader.CheckFileExistsOnAmazonS3(cGlobalSettings.sBucketName, f.sFilePathToUpload, f.sFilePath, f.sFileHash,
                                        new Action(delegate()
                                        {
                                        }),
                                            f.sFileHash, f.nFileSize, -1, true);
                                    // Any status other than 200 means the object was not confirmed
                                    // in the bucket, so the entry is marked as not uploaded.
                                    if (iStatusCode != 200)
                                    {
                                        f.bUploadSucess = false;
                                    }
                                    if (!file_upload_success.ContainsKey(f.sFileHash))
                                    {
                                        file_upload_success.Add(f.sFileHash, f.bUploadSucess);
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // On a failed server call, the method returns right away only when the
                        // code requires a sign-out; otherwise it logs and returns the failure code
                        // at the end.
                        if (cGlobalSettings.CheckIfSignOutRequired(uRetStatus))
                        {
                            return uRetStatus;
                        }
                    }

                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("DoBackUp ... InitiateBackUp: Total sent for AddFileSetForBackup: {0}, status: {1}", nSizeUploaded, uRetStatus.ToString()), false);
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("DoBackUp ... No Files to Upload: " + nSizeUploaded.ToString(), false);
                    uRetStatus = cEnums.eErrorCodes.SUCCESS;
                }
            }
            catch (Exception e)
            {
                // Any exception from the loops or the server step, including one from a single
                // file, ends the whole pass with UNKNOWN_ERROR.
                cGlobalSettings.oLogger.WriteLogException("DoBackUp ... Failed with exception", e);
                uRetStatus = cEnums.eErrorCodes.UNKNOWN_ERROR;
            }
            finally
            {
            }
            return uRetStatus;
        }
    }
}
