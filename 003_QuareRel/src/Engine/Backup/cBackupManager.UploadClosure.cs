/*
 * Uploads one backup file to cloud storage and records the outcome against that file's entry in
 * its directory list. UploadSingleFile first settles the cases that need no transfer: files marked
 * as already uploaded, zero-size files, server-reported missing originals, hashes already in
 * fileByteFileHashTable, and files that are missing, too large, changed or unreadable. Each of
 * these ends in a RemoveMarkMissing call with its own numeric code. Otherwise it opens a read
 * stream, falling back to a temp copy if needed, and reloads settings. It then loops: it asks the
 * wrapper whether an object keyed by the hash exists, uploads if not, and reacts to the result
 * with a credential refresh, a reconnect wait or requeueing. It keeps its working state in
 * instance fields (oFs, bHasUploadSuccess, lstUploadResult, sCurrentFileHash, oGuid), so every
 * call on one db instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using System.Threading;
using QuareRel.RightBackupClient;
using IPCCommunication;
using System.Runtime.InteropServices;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Server;
using QuareRel.Engine.Scanner;
using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {
        private sealed partial class db
        {

            #region "# Worker Function #"

            /// <summary>
            /// Returns false on cancellation, on a failed settings reload, after a successful
            /// credential refresh from the fourth attempt on, and after a UI cancel. The
            /// early-settled cases return true. Any other path returns whatever CanWeMoveToNextFile
            /// decides for the final bHasUploadSuccess.
            /// </summary>
            internal bool UploadSingleFile(cUploadFileInfo oUploadFileInfo)
            {
                // Checks for cancellation before any counter or field is touched, so a cancelled
                // run leaves no trace of this file.
                if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                {
                    return false;
                }
                // WaitOne blocks this worker thread until BackupPauseObject is signalled. The same
                // check-then-wait pair is repeated before each network step below.
                if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                {
                     QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                }
                bool bIsTempFileCreated = false;
                // Cleared so the UI does not keep showing the previous file while this one is
                // being checked.
                oBackupManager.sCurrentFileName = string.Empty;
                // These two branches only log why no transfer will happen; the actual handling is
                // in the else branch of the upload test further down.
                if (oUploadFileInfo.bUploadSucess)
                {
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_EXISTS_ON_SERVER"), oUploadFileInfo.sFilePath, oUploadFileInfo.sFileHash, oUploadFileInfo.sFilePathToUpload, oUploadFileInfo.oServerRetVal);
                }
                else if (oUploadFileInfo.nFileSize == 0)
                {
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_SIZE_NONE"), oUploadFileInfo.sFilePath, oUploadFileInfo.sFileHash, oUploadFileInfo.sFilePathToUpload, oUploadFileInfo.oServerRetVal);
                }
                // Folds zero size into the success flag. For example, nFileSize 0 with
                // bUploadSucess false becomes true, so the file skips the upload block and is
                // counted in the else branch.
                oUploadFileInfo.bUploadSucess = oUploadFileInfo.bUploadSucess || oUploadFileInfo.nFileSize == 0;
                // Directory key into AllFilesInDir. For example, "C:\Data\a.txt" gives
                // GetDirectoryName "C:\Data", lowercased to "c:\data".
                string skey = QuareRel.Engine.Scanner.FileFunctions.RemoveEndBackSlash(System.IO.Path.GetDirectoryName(oUploadFileInfo.sFilePath)).ToLower();
                // Matches this file's entry by lowercasing both paths, so the comparison ignores
                // case. Every RemoveMarkMissing and RemoveRetryAddUpload call below uses it to
                // locate the entry under skey.
                Func<cFileItem, bool> filter = (f) =>
                {
                    return f.sFilePathLower == oUploadFileInfo.sFilePath.ToLower();
                };
                try
                {

                    // The server reported the original missing, so the file is treated as done
                    // with SUCCESS. The upload counters are not incremented.
                    if (oUploadFileInfo.oServerRetVal == QuareRel.RightBackupClient.cEnums.eErrorCodes.ORGINAL_FILE_NOT_FOUND)
                    {
                        bHasUploadSuccess = eErrorCodes.SUCCESS;
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_ORGINAL_NOT_FOUND"), oUploadFileInfo.sFilePath, oUploadFileInfo.sFileHash, oUploadFileInfo.sFilePathToUpload, oUploadFileInfo.oServerRetVal);
                        oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 214, false);
                        
                        return true;
                    }

                    if ((!oUploadFileInfo.bUploadSucess))
                    {
                        // Deduplication: an entry with the same size and hash in
                        // fileByteFileHashTable means this content needs no transfer. The file is
                        // still counted as uploaded, and its size is added to the total.
                        IEnumerable<cUploadFileInfo> oFileExistsInDB = oBackupManager.fileByteFileHashTable.Where(s => s.nFileSize == oUploadFileInfo.nFileSize && s.sFileHash == oUploadFileInfo.sFileHash);
                        // Count() enumerates the whole filtered sequence; any match at all is
                        // enough.
                        if (oFileExistsInDB != null && oFileExistsInDB.Count() > 0)
                        {
                            oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 8, false);
                            oUploadFileInfo.bUploadSucess = true;
                            oBackupManager.nFilesUploadedSuccess++;
                            oBackupManager.nTotalSizeOfFilesUploaded = oBackupManager.nTotalSizeOfFilesUploaded + oUploadFileInfo.nFileSize;
                            return true;
                        }
                        // A hash that ZeroByteHash accepts is handled like an empty file: it is
                        // counted as uploaded with no transfer.
                        if ((oUploadFileInfo.nFileSize == 0) || (QuareRel.Engine.Settings.cGlobalSettings.ZeroByteHash(oUploadFileInfo.sFileHash)))
                        {
                            oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 8, false);
                            oUploadFileInfo.bUploadSucess = true;
                            oBackupManager.nFilesUploadedSuccess++;
                            oBackupManager.nTotalSizeOfFilesUploaded = oBackupManager.nTotalSizeOfFilesUploaded + oUploadFileInfo.nFileSize;
                            return true;
                        }
                        // Stored in a field because the FileExists callback and both key arguments
                        // of the wrapper calls read it.
                        sCurrentFileHash = oUploadFileInfo.sFileHash;
                        oBackupManager.nCurrentFileSize  = oUploadFileInfo.nFileSize;
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File size not zero; Upload-File-To-AWS; Bucketname=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash);
                        // sFilePathToUpload can differ from sFilePath, which is what the finally
                        // block's delta-file cleanup relies on. If it is empty or gone, the file
                        // is settled with code 5 as SUCCESS, and no upload counters change.
                        if (string.IsNullOrEmpty(oUploadFileInfo.sFilePathToUpload) || (!File.Exists(oUploadFileInfo.sFilePathToUpload)))
                        {
                            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File path not available to upload to cloud; AmazonManager.UploadDataByMultipart; Bucketname=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; EmptyPath=" + oUploadFileInfo.sFilePathToUpload);
                            oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 5, false);
                            bHasUploadSuccess = eErrorCodes.SUCCESS;
                            return true;
                        }

                        try
                        {



                            // Reads the size from disk again rather than trusting nFileSize, so a
                            // file that grew since the scan is judged by its current size.
                            long nActualFileSize = QuareRel.Engine.Scanner.NativeMethodsExtensions.GetFileSize(oUploadFileInfo.sFilePathToUpload);
                            if (QuareRel.Engine.Settings.cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(nActualFileSize) == false)
                            {
                                // Oversized files are counted in nTotalFilesSkippedForSize,
                                // settled with code 13, and reported as SUCCESS so the run
                                // continues.
                                oBackupManager.nTotalFilesSkippedForSize += 1;
                                oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 13, false);
                                bHasUploadSuccess = eErrorCodes.SUCCESS;
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ACTION5") + oUploadFileInfo.sFilePath, false);
                                return true;
                            }
                           
                            // Recomputes MD5 from the file that will actually be sent. nChecksum
                            // is filled by reference but not used here.
                            long nChecksum = 0;
                            string sActualHash = oBackupManager.oHashGenerator.GetMd5Hash(oUploadFileInfo.sFilePathToUpload, ref nChecksum);
                            // If the hash differs, the content changed after it was hashed.
                            // Uploading it under the old hash would store mismatched data, so it
                            // is settled with code 20 instead.
                            if (!(oUploadFileInfo.sFileHash.IsEqualTo(sActualHash)))
                            {
                                oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 20, false);
                                bHasUploadSuccess = eErrorCodes.SUCCESS;
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_MODIFIED")  + oUploadFileInfo.sFilePath + ". Upload as Single File with NewHash=" + oUploadFileInfo.sFileHash);
                                return true;
                            }
                            // Kept in the field oFs so the finally block can close it on every
                            // exit path. FileShare.Read lets other readers keep the file open.
                            oFs = new System.IO.FileStream(oUploadFileInfo.sFilePathToUpload, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                        }
                        catch (Exception ex)
                        {
                            // Any exception from the size check, the hashing or the open lands
                            // here. The fallback copies the file to a random name in the temp path
                            // and opens the copy, and later steps use that copy.
                            try
                            {
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_OPEN") + oUploadFileInfo.sFilePath + ". Key=" + oUploadFileInfo.sFileHash, ex);
                                string tempPath = PathEx.Combine(QuareRel.Engine.Settings.cGlobalSettings.GetTempPath(), System.IO.Path.GetRandomFileName());
                                System.IO.File.Copy(oUploadFileInfo.sFilePathToUpload, tempPath);
                                oUploadFileInfo.sFilePathToUpload = tempPath;
                                oFs = new System.IO.FileStream(oUploadFileInfo.sFilePathToUpload, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                                // Set only after the copy opens, so the finally block rebuilds the
                                // temp directory only when a copy really exists.
                                bIsTempFileCreated = true;
                            }
                            catch (Exception tex)
                            {
                                // If both the direct open and the copy fail, the file is settled
                                // with code 14 as SUCCESS so the run can move on.
                                oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 14, false);
                                bHasUploadSuccess = eErrorCodes.SUCCESS;
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_OPEN") + oUploadFileInfo.sFilePath + ". Key=" + oUploadFileInfo.sFileHash + ". UploadAsSingleFile", tex);
                                return true;
                            }

                        }


                        
                     
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File-Open-Success ; Calling-AmazonManager.UploadDataByMultipart; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash);
                        // Settings are reloaded right before transfer. A failed reload is the only
                        // path that sets FAILED and returns false; the open stream is still closed
                        // by the finally block.
                        if (!QuareRel.Engine.Settings.cSettings.GetSettingsFromDB())
                        {
                            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Get-Latest-License-Failed UploadAsSingleFile Filepath=" + oUploadFileInfo.sFilePath + "; Hash =" + oUploadFileInfo.sFileHash);
                            bHasUploadSuccess = eErrorCodes.FAILED;
                            return false;
                        }
                        if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                        {
                            return false;
                        }
                        if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                        {
                            QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                        }
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Start-Upload-Single-File-To-AWS; FilePath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash);

                        // Holds the result of every attempt for this file. It caps plain
                        // AMZ_FAILED results at five, and is cleared to null after the loop.
                        lstUploadResult = new List<eErrorCodes>();
                        // Incremented before each wrapper call, so the first attempt passes 1 and
                        // the limit checks of 99 trigger on the 100th attempt.
                        int nRetryCount = 0;

                        do
                        {
                            bHasUploadSuccess = eErrorCodes.AMZ_FAILED;
                            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Try-To-Upload-Single-File; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; " + ((nRetryCount > 0) ? "Retry " + nRetryCount : string.Empty));
                            if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                            {
                                return false;
                            }
                            if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                            {
                                QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                            }
                            // Resets UI progress to 0 at the start of every attempt, including
                            // retries.
                            oBackupManager.SendProgressEventToUI(eProgressType.ProgressUploadDownload, eErrorCodes.NONE, new stCompleteProgress
                            {
                                sCurrentFileName = oUploadFileInfo.sFilePath,
                                CurrentFileProgress = 0,
                                oProgressType = eProgressType.ProgressUploadDownload
                            });
                            nRetryCount++;
                            // Asks the wrapper whether an object keyed by the hash already exists;
                            // the callback raises SendEventFileAvailableOnAWS. If the result is
                            // SUCCESS, the upload is skipped and the else branch reports 100.
                            bHasUploadSuccess = oAmazonWrapper.FileExists(sCurrentFileHash, sCurrentFileHash, oUploadFileInfo.nFileSize, nRetryCount, () => { QuareRel.Engine.Settings.cGlobalSettings.SendEventFileAvailableOnAWS(sCurrentFileHash, sCurrentFileHash); }, "", "", true);
                            // Stored invalid-credential results are purged as soon as any other
                            // result arrives, so the list only holds them while they are
                            // consecutive.
                            if (bHasUploadSuccess != eErrorCodes.AMZ_INVALID_CREDENTIAL)
                            {
                                lstUploadResult.RemoveAll(x => x == eErrorCodes.AMZ_INVALID_CREDENTIAL);
                            }
                            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("B4-Single-File-Upload-Result-From-S3; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Result=" + bHasUploadSuccess + "; Retry=" + nRetryCount);
                            if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                            {
                                return false;
                            }
                            if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                            {
                                QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                            }
                            // Uploads only when the existence check neither found the object nor
                            // hit a credential or bucket error; those three results go to the else
                            // branch without an upload.
                            if (bHasUploadSuccess != eErrorCodes.SUCCESS && bHasUploadSuccess != eErrorCodes.AMZ_INVALID_CREDENTIAL && bHasUploadSuccess != eErrorCodes.AMZ_INVALID_BUCKETNAME)
                            {
                                // The lambdas, in order: a progress callback, a generator that
                                // creates a new GUID and stores it in oGuid, a setter that parses
                                // a GUID string back into oGuid, and two timing callbacks,
                                // FinishAmazon then StartAmazon. Their order must match the
                                // parameter order of UploadFile.
                                bHasUploadSuccess = oAmazonWrapper.UploadFile(oUploadFileInfo.sFilePathToUpload, sCurrentFileHash, sCurrentFileHash, oBackupManager.nCurrentFileSize, Convert.ToInt32(eUploadType.AmazonS3), oUploadFileInfo.sFilePath, nRetryCount, (bCompleted) =>
                                {
                                    // The progress value comes from the field bHasUploadSuccess as
                                    // it stands when the callback runs: 100 only if it then equals
                                    // SUCCESS, otherwise 0.
                                    oBackupManager.SendProgressEventToUI(eProgressType.ProgressUploadDownload, eErrorCodes.NONE, new stCompleteProgress
                                    {
                                        sCurrentFileName = oUploadFileInfo.sFilePath,
                                        CurrentFileProgress = bHasUploadSuccess == eErrorCodes.SUCCESS ? 100 : 0,
                                        oProgressType = eProgressType.ProgressUploadDownload
                                    });
                                }, () =>
                                {
                                    oGuid = Guid.NewGuid().ToString();
                                    return oGuid;
                                }, (oVal) =>
                                {
                                    // new Guid(string) throws FormatException on a malformed
                                    // string, so the incoming value must be a valid GUID.
                                    Guid oGuidVal = new Guid(oVal);
                                    this.oGuid = oGuidVal.ToString();
                                }, () =>
                                {
                                    QuareRel.Engine.Settings.cGlobalSettings.FinishAmazon(DateTime.Now);
                                }, () =>
                                {
                                    QuareRel.Engine.Settings.cGlobalSettings.StartAmazon(DateTime.Now);
                                }, "", "", null);
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Upload-Single-File-From-S3-Response; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response =" + bHasUploadSuccess + "; Retry = " + nRetryCount);
                            }
                            else
                            {
                                oBackupManager.SendProgressEventToUI(eProgressType.ProgressUploadDownload, eErrorCodes.NONE, new stCompleteProgress
                                {
                                    sCurrentFileName = oUploadFileInfo.sFilePath,
                                    CurrentFileProgress = bHasUploadSuccess == eErrorCodes.SUCCESS ? 100 : 0,
                                    oProgressType = eProgressType.ProgressUploadDownload
                                });
                                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File-Exists-On-Cloud; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry=" + nRetryCount);
                            }
                            // Records the final result of the attempt, whether it came from the
                            // existence check or from the upload.
                            lstUploadResult.Add(bHasUploadSuccess);
                            // Once five AMZ_FAILED results have accumulated, the file is settled
                            // with code 618 and the loop is left. For example, five straight plain
                            // failures end on the fifth attempt, and bHasUploadSuccess stays
                            // AMZ_FAILED for CanWeMoveToNextFile.
                            if (lstUploadResult.Count(x => x == eErrorCodes.AMZ_FAILED) >= 5)
                            {
                                oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 618, false);
                                break;
                            }

                            switch (bHasUploadSuccess)
                            {
                                case eErrorCodes.AMZ_INVALID_CREDENTIAL:
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Invalid-Credential-From-Cloud-So-Lets-Fetch-S3; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry = " + nRetryCount);
                                    // Fetches fresh credentials from the server, and the callback
                                    // raises the renew event. Only a successful fetch from the
                                    // fourth attempt on ends the method with false; otherwise the
                                    // loop condition decides whether to try again.
                                    if (!QuareRel.Engine.Settings.cGlobalSettings.oServer.GetS3Credential(x => { QuareRel.Engine.Settings.cGlobalSettings.SendEventRenewAWSCredential(); }))
                                    {
                                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("So-Lets-Fetch-S3-Failed; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry = " + nRetryCount);
                                    }
                                    else
                                    {
                                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("So-Lets-Fetch-S3-Success; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry = " + nRetryCount);
                                        if (nRetryCount > 3)
                                        {
                                            return false;
                                        }
                                    }
                                    break;
                                case eErrorCodes.AMZ_INVALID_BUCKETNAME:
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Invalid-Bucket-From-S3; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry=" + nRetryCount);
                                    break;
                                // A confirmed upload or existing object updates the counters. It
                                // also deletes the multipart resume data stored under MPUUploadId,
                                // since that data is no longer needed.
                                case eErrorCodes.SUCCESS:
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Data-To-File-Write-Success; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash + "; Response=" + bHasUploadSuccess + "; Retry =" + nRetryCount + "; DirName =" + System.IO.Path.GetDirectoryName(oUploadFileInfo.sFilePath));
                                    bHasUploadSuccess = eErrorCodes.SUCCESS;
                                    oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 8, false);
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Mark-File-As-Refered-Success; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash);
                                    oUploadFileInfo.bUploadSucess = true;
                                    oBackupManager.nFilesUploadedSuccess++;
                                    oBackupManager.nTotalSizeOfFilesUploaded = oBackupManager.nTotalSizeOfFilesUploaded + oUploadFileInfo.nFileSize;
                                    QuareRel.Engine.Settings.cGlobalSettings.fileProcessLogger.DeleteMPUResumeData(oUploadFileInfo.MPUUploadId);
                                    break;
                                case eErrorCodes.BACKUP_CANCELLED:
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File-Is-Being-Audit-Upload-Cancel-From-UI-Removing-It-From-Backup; Filepath=" + oUploadFileInfo.sFilePath + "; Hash=" + oUploadFileInfo.sFileHash);
                                    // A UI cancel removes this file's entry from its directory
                                    // list under lock(this). Single(filter) throws
                                    // InvalidOperationException unless exactly one entry matches.
                                    oBackupManager.RemoveRetryAddUpload(ref mystore, skey, filter, (fileItem) =>
                                   {
                                       lock (this)
                                       {
                                           if (fileItem.AllFilesInDir.ContainsKey(skey))
                                           {
                                               fileItem.AllFilesInDir[skey].Remove(fileItem.AllFilesInDir[skey].Single(filter));
                                           }
                                       }
                                   }, false);
                                    oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 12, false);
                                    break;
                                // Network-type failures: wait out a pause or cancel, tell the UI
                                // the connection is down, and requeue the file unless the retry
                                // limit has been reached.
                                case eErrorCodes.AMZ_TIMEOUT:
                                case eErrorCodes.AMZ_BAD_REQUEST:
                                case eErrorCodes.AMZ_CONNECTION_FAILED:
                                case eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
                                    if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                                    {
                                        return false;
                                    }
                                    if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                                    {
                                        QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                                    }
                                    oBackupManager.SendProgressEventToUIAboutInternet(eProgressType.ProgressUploadDownload, false);
                                    // From the 100th attempt on, requeueing stops and the file is
                                    // settled with code 10.
                                    if (nRetryCount > 99)
                                    {
                                        oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 10, false);
                                        break;
                                    }
                                    oBackupManager.RemoveRetryAddUpload(ref mystore, skey, filter, (itm)=>
                                    {
                                        lock (this)
                                        {
                                            // Creates the directory list if it is missing and adds
                                            // the file only when no entry matches filter, so
                                            // repeated retries never duplicate it.
                                            if (!itm.AllFilesInDir.ContainsKey(skey))
                                            {
                                                itm.AllFilesInDir.Add(skey, new List<cFileItem>()); 
                                            }
                                            if (!itm.AllFilesInDir[skey].Any(filter))
                                            {
                                                try
                                                {
                                                    itm.AllFilesInDir[skey].Add(new cFileItem(oUploadFileInfo.sFilePath, false));
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException(MethodInfo.GetCurrentMethod().Name + " " + oUploadFileInfo.sFilePath, ex);
                                                }
                                            }
                                        }
                                    }, false);
                                    // Sleeps for WAIT_PERIOD_TO_RETRY_AWS_CALL, then blocks until
                                    // HostToVerifyAWSRunningStatus is reachable, and only then
                                    // tells the UI the connection is back.
                                    System.Threading.Thread.Sleep(QuareRel.Engine.Settings.cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    QuareRel.Engine.Settings.cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(QuareRel.Engine.Settings.cGlobalSettings.HostToVerifyAWSRunningStatus);
                                    oBackupManager.SendProgressEventToUIAboutInternet(eProgressType.ProgressUploadDownload, true);
                                    break;
                                // A clock-skew error is reported to the UI under the analyze
                                // progress type. Whether to retry is left to CheckIfRetryRequired.
                                case eErrorCodes.AMZ_RequestTimeTooSkewed:
                                    //Send-Server-Time-Difference-In-Error
                                    oBackupManager.SendProgressEventToUI(eProgressType.ProgressAnalyze, eErrorCodes.AMZ_RequestTimeTooSkewed);
                                    break;
                                default:
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File-Upload-Action-Not-Implemented; FilePath:" + oUploadFileInfo.sFilePath + "; Hash:" + oUploadFileInfo.sFileHash);
                                    break;
                            }
                            // Past the 100th attempt, any result other than SUCCESS is settled
                            // with code 10, whichever case ran above.
                            if (nRetryCount > 99 && bHasUploadSuccess != eErrorCodes.SUCCESS)
                            {
                                oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 10, false);
                            }
                            // The loop condition below repeats only while nothing has cancelled,
                            // fewer than 100 attempts have run, and CheckIfRetryRequired accepts
                            // the last result.
                            if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                            {
                                return false;
                            }
                            if (QuareRel.Engine.Settings.cGlobalSettings.bIsBackupPause)
                            {
                                QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.WaitOne();
                            }
                        } while ((!QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false)) && (nRetryCount <= 99 && oBackupManager.CheckIfRetryRequired(bHasUploadSuccess)));
                        lstUploadResult = null;
                        // A UI cancel is reported as SUCCESS in the field but returns false. The
                        // return happens inside try, so the final progress event after the finally
                        // block is not sent.
                        if (bHasUploadSuccess == eErrorCodes.BACKUP_CANCELLED)
                        {
                            bHasUploadSuccess = eErrorCodes.SUCCESS;
                            return false;
                        }
                    }
                    else
                    {
                        // This branch handles files already marked uploaded and zero-size files:
                        // they are settled with code 8 and counted as uploaded without any
                        // transfer.
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(QuareRel.RightBackupClient.cMultiLang.GetString("UPLOAD_ERR_FILE_SIZE_ZERO") + oUploadFileInfo.sFilePath + ". Hash=" + oUploadFileInfo.sFileHash + ". Response=" + bHasUploadSuccess + ". DirName =" + System.IO.Path.GetDirectoryName(oUploadFileInfo.sFilePath));
                        oBackupManager.RemoveMarkMissing(ref mystore, skey, filter, 8, false);
                        oBackupManager.sCurrentFileName = oUploadFileInfo.sFilePath;
                        oBackupManager.nFilesUploadedSuccess++;
                        oBackupManager.nTotalSizeOfFilesUploaded = oBackupManager.nTotalSizeOfFilesUploaded + oUploadFileInfo.nFileSize;
                        bHasUploadSuccess = eErrorCodes.SUCCESS;
                    }

                }
                finally
                {
                    // The finally block runs on every return inside try, including the
                    // early-settled ones, so the stream opened for the upload is always released
                    // here.
                    if (oFs != null)
                    {
                        oFs.Close();
                        oFs.TryDispose();
                        oFs = null;
                    }

                    // An incomplete delta file was uploaded from a separate path. It is deleted
                    // only when that path contains sTempPath (an ordinal, case-sensitive substring
                    // match), so files outside the temp area are left alone.
                    if (oUploadFileInfo.UploadFileStaus == eUploadFileStaus.DeltaFile)
                    {
                        if (!oUploadFileInfo.IsCompleteFile)
                        {
                            if (oUploadFileInfo.sFilePathToUpload.Contains(QuareRel.Engine.Settings.cGlobalSettings.sTempPath))
                            {
                                FileFunctions.SafeDelete(oUploadFileInfo.sFilePathToUpload);
                            }
                        }
                    }
                    // After a temp-copy fallback, the whole temp directory is cleared and
                    // recreated rather than the single copy being deleted.
                    if (bIsTempFileCreated)
                    {
                        cGlobalSettings.ClearAndRecreateTempDir();
                    }
                }
                // Reached only when the try block finishes without returning, which happens after
                // the retry loop or in the already-uploaded branch.
                oBackupManager.sCurrentFileName = string.Empty;
                // Sends the final status of this file to the UI before the next-file decision.
                oBackupManager.SendProgressEventToUI(eProgressType.ProgressUploadDownload, bHasUploadSuccess);
                if (QuareRel.Engine.Settings.cGlobalSettings.IsCancellationRequested(false))
                {
                    return false;
                }
                // Whether the backup continues after this result is decided by
                // CanWeMoveToNextFile, not here.
                return oBackupManager.CanWeMoveToNextFile(bHasUploadSuccess);
            }
            #endregion
        }
    }
}
