/*
 * Uploads files to cloud object storage, checks whether objects already exist there, and downloads
 * them back, all through a wrapper object, with each call inside a retry loop. UploadFile and
 * CheckFileExistsOnAmazonS3 are static: each builds a fresh wrapper, asks whether the object
 * exists with the given key, hash and size, and (for upload) sends the file. They repeat until
 * CheckIfRetryRequired reports a final status or 100 attempts pass. DownloadFile is an instance
 * method that reports restore progress to evtRestoreProgress subscribers through the
 * SendProgressEventToUI overloads. Cancel and pause flags, the logger, temp paths and credentials
 * all come from cGlobalSettings.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Collections.Generic;
using PhotoOrganizer;
using cEnums = QuareRel.RightBackupClient.cEnums;
using System.Timers;
using IPCCommunication;
using QuareRel.RightBackupClient;
using QuareRel.Engine;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;

#endregion

namespace QuareRel.Storage.GS
{
    /// <summary>
    /// Holds the retry policy as static fields and methods shared by the upload and existence
    /// checks. Per-instance state (counters, summary id, the progress event) is used only by the
    /// restore path.
    /// </summary>
    public class cGoogleStorage
    {
        /// <summary>
        /// Statuses for which the loops skip further cloud calls within an attempt: a FileExists
        /// result in this list suppresses the upload. ShouldRetry returns true for these codes. The
        /// list is public and mutable, so changes apply process-wide.
        /// </summary>
        public static List<cEnums.eErrorCodes> ErrorCodesToSkipRetryOn = new List<cEnums.eErrorCodes> {
            cEnums.eErrorCodes.SUCCESS,
            cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL,
            cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME
        };
        /// <summary>
        /// Connection-level WebException statuses, held in a HashSet so membership tests are
        /// constant time. Being static and public, the set is shared by every caller in the
        /// process.
        /// </summary>
        public static ICollection<WebExceptionStatus> WebExceptionStatusesToRetryOn =
            new HashSet<WebExceptionStatus> {
                WebExceptionStatus.ConnectFailure,
                WebExceptionStatus.ConnectionClosed,
                WebExceptionStatus.KeepAliveFailure,
                WebExceptionStatus.NameResolutionFailure
            };

        private List<RestoreItem> _oRestoreItemList;

        public System.Timers.Timer oTimerPreventSystemPowerEventSleep;
        /// <summary>
        /// Counts of processed files and overall percent, copied into each progress record built by
        /// SendProgressEventToUI.
        /// </summary>
        private long _nFilesUploadedDownloaded;
        private long _nTotalFiles;
        private long _nOverallProgress;
        private cFileHashAlgorithm _oFileHA;

        /// <summary>
        /// Backing delegate for evtRestoreProgress. It is replaced atomically by the event's add
        /// and remove accessors.
        /// </summary>
        private delRestoreProgress _evtRestoreProgress;
        public Dictionary<string, string> DownloadedHashFilePathCollection = new Dictionary<string, string>();
        public List<cUserDir> RestoredUserDirs;
        /// <summary>
        /// Stamped onto every progress record in SendProgressEventToUI, so subscribers can tell
        /// which summary a report belongs to.
        /// </summary>
        public uint nSummaryId;

        /// <summary>
        /// Returns SUCCESS for cancellation, a missing file, a rejected size and an unreadable
        /// file, as well as for real success, so callers count all of them as handled.
        /// sFilePathToUpload is the local source; sFilePath is used in logs and passed to the
        /// wrapper. nFileSize is re-read from disk, and sFileHash is computed when empty. With
        /// bVerifyExistsOn set, only the existence check runs. Invalid credentials return
        /// CLIENT_FAILED.
        /// </summary>
        public static cEnums.eErrorCodes UploadFile(string bucketName, string sFilePathToUpload, string sFilePath,
            string awsKeyName, Action ExitOnUploadHang,
            string sFileHash = "", long nFileSize = 0, bool bVerifyExistsOn = false,
            StorageType storageType = StorageType.GoogleStorage,
            List<KeyValuePair<string, string>> MetaDataListToSet = null)
        {
            var eRetStatus = cEnums.eErrorCodes.SUCCESS;
            FileStream oFS = null;
            // Set once a temporary copy has been made, so the finally block knows to delete it and
            // reset the temp directory.
            var bTempFileCreated = false;
            List<cEnums.eErrorCodes> oStatusList = null;
            cAmazonS3Wrapper s3 = null;
            try
            {
                // This cancel-then-pause pair recurs before every network step. Cancellation
                // returns SUCCESS at once, while a pause blocks the thread on BackupPauseObject
                // until it is signalled.
                if (cGlobalSettings.IsCancellationRequested())
                    return cEnums.eErrorCodes.SUCCESS;
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.UPLOAD_FILE, sFilePathToUpload, sFilePath,
                    awsKeyName, nFileSize);
                if (string.IsNullOrEmpty(sFilePathToUpload) || !File.Exists(sFilePathToUpload))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.UPLOAD_FILE_NOTFOUND, sFilePathToUpload,
                        sFilePath, awsKeyName, nFileSize);
                    eRetStatus = cEnums.eErrorCodes.SUCCESS; // Hack to make count equal to files from log.
                    return eRetStatus;
                }

                try
                {
                    // The on-disk size replaces whatever the caller passed.
                    nFileSize = NativeMethodsExtensions.GetFileSize(sFilePathToUpload);
                    // Both parts must hold to skip the file: the size is zero or less and the
                    // scanner rules reject that size. A zero-byte file the rules allow still goes
                    // on to hashing and upload.
                    if (nFileSize <= 0 &&
                        !cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(nFileSize))
                    {
                        eRetStatus = cEnums.eErrorCodes.SUCCESS; // Hack to make count equal to files from log.

                        cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.UPLOAD_FILE_SIZEMISMATCH, sFilePathToUpload,
                            sFilePath, awsKeyName, nFileSize);
                        return eRetStatus;
                    }

                    // GetMd5Hash takes the size by ref, so it may update nFileSize along with
                    // producing the hash.
                    if (string.IsNullOrEmpty(sFileHash))
                        sFileHash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sFilePathToUpload, ref nFileSize);

                    // FileShare.Read lets other processes read the file while it is held open, but
                    // not write to it.
                    oFS = File.Open(sFilePathToUpload, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception oEx)
                {
                    try
                    {
                        cGlobalSettings.oLogger.WriteLogException(
                            "FileBasicOperations.GetFileSize/GetMd5Hash FAILED File Will try to copy and upload for path: " +
                            sFilePath + " Calculated Hash: " + sFileHash + " Will try to delete the file", oEx);
                        var sTempFile = PathEx.Combine(cGlobalSettings.GetTempPath(),
                            Path.GetRandomFileName());
                        File.Copy(sFilePathToUpload, sTempFile);
                        sFilePathToUpload = sTempFile;
                        oFS = File.Open(sFilePathToUpload, FileMode.Open, FileAccess.Read, FileShare.Read);
                        bTempFileCreated = true;
                    }
                    catch (Exception oTEx)
                    {
                        eRetStatus = cEnums.eErrorCodes.SUCCESS; // Hack to make count equal to files from log.
                        cGlobalSettings.oLogger.WriteLogException(
                            "FAILED File size Zero for Only for path: " + sFilePath + " Calculated Hash: " + sFileHash +
                            " Skipping the file", oTEx);
                        return eRetStatus;
                    }
                }
                cGlobalSettings.oLogger.WriteLogVerbose("FilesToUpload.Add entering for path: " + sFilePath +
                                                        " Calculated Hash: " + sFileHash, false);

                if (cGlobalSettings.IsCancellationRequested())
                    return cEnums.eErrorCodes.SUCCESS;
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
                cGlobalSettings.oLogger.WriteLogVerbose("FilesToUpload.Add starting amazon wrapper for path: " +
                                                        sFilePath + " Calculated Hash: " + sFileHash, false);
                // Records every attempt's status, so the loop can count clock-skew results across
                // attempts.
                oStatusList = new List<cEnums.eErrorCodes>();
                // A single wrapper serves all attempts of this call and is dropped in the finally
                // block.
                s3 = new cAmazonS3Wrapper();
                s3.storageType = storageType;
                var nRetries = 0;
                do
                {
                    // Resetting to AMZ_FAILED each pass means an earlier attempt's status cannot
                    // suppress this attempt's existence check. With the list as initialized,
                    // AMZ_FAILED is not in it, so the check at 147 passes.
                    eRetStatus = cEnums.eErrorCodes.AMZ_FAILED;
                    cGlobalSettings.oLogger.WriteLogVerbose("FilesToUpload.Add looping amazon wrapper for path: " +
                                                            sFilePath + " Calculated Hash: " + sFileHash +
                                                            (nRetries > 0 ? " #retries #" + nRetries : string.Empty),
                        false);

                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    // Incremented before the calls, so the wrapper receives a 1-based attempt
                    // number.
                    ++nRetries;
                    if (!ErrorCodesToSkipRetryOn.Contains(eRetStatus))
                    {
                        // The existence check compares key, hash and size. Its status decides
                        // below whether an upload is attempted.
                        eRetStatus = s3.FileExists(awsKeyName, sFileHash, nFileSize, nRetries, ExitOnUploadHang,
                            bucketName,
                            cGlobalSettings.sGoogleStorageServiceURL);
                        cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.CLOUD_CALL_OUTPUT, sFilePath, sFileHash,
                            eRetStatus, nRetries);
                    }
                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    // An existence status listed in ErrorCodesToSkipRetryOn, such as SUCCESS,
                    // skips the upload, and so does bVerifyExistsOn. In both cases the existence
                    // status becomes this attempt's result.
                    if (!ErrorCodesToSkipRetryOn.Contains(eRetStatus) && !bVerifyExistsOn)
                    {
                        // The handler is added on every upload attempt to the same wrapper
                        // instance.
                        s3.Progress += new delBackupProgress(S3_UploadProgress);
                        eRetStatus = s3.UploadFile(sFilePathToUpload, awsKeyName, sFileHash, nFileSize,
                            Convert.ToInt32(eUploadType.AmazonS3),
                            sFilePath, nRetries, null, null, null, null, ExitOnUploadHang, bucketName,
                            cGlobalSettings.sGoogleStorageServiceURL, MetaDataListToSet);
                        cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.CLOUD_UPLOAD_CALL_OUTPUT, sFilePath, sFileHash,
                            eRetStatus, nRetries);
                    }
                    else
                        cGlobalSettings.oLogger.WriteLogVerbose("Skipping upload as error code falls under #" +
                                                                LogConsts.CLOUD_UPLOAD_CALL_OUTPUT, sFilePath, sFileHash,
                            eRetStatus, nRetries);
                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "FilesToUpload.Add returned from amazon wrapper for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}",
                        sFilePath, sFileHash, eRetStatus, nRetries, eRetStatus);
                    // Leaves the loop once five recorded attempts have returned a clock-skew
                    // error.
                    oStatusList.Add(eRetStatus);
                    if (oStatusList.Count(x => x == cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed) >= 5)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(
                            "FilesToUpload.Add looping amazon wrapper exiting as AMZ_RequestTimeTooSkewed found for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}",
                            sFilePath, sFileHash, eRetStatus, nRetries);
                        break;
                    }

                    // Invalid credentials end the call with CLIENT_FAILED. The four network errors
                    // wait and then block until the health-check host is reachable. Every other
                    // status falls through to the loop condition.
                    switch (eRetStatus)
                    {
                        case cEnums.eErrorCodes.SUCCESS:
                            {
                                eRetStatus = cEnums.eErrorCodes.SUCCESS;
                                break;
                            }
                        case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(
                                    "FilesToUpload.Add looping amazon wrapper return invalid credential for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}",
                                    sFilePath, sFileHash, eRetStatus, nRetries);
                                return cEnums.eErrorCodes.CLIENT_FAILED;
                            }
                        case cEnums.eErrorCodes.AMZ_TIMEOUT:
                        case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
                        case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
                        case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
                            {
                                if (cGlobalSettings.IsCancellationRequested())
                                    return cEnums.eErrorCodes.SUCCESS;
                                if (cGlobalSettings.bIsBackupPause)
                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                // nRetries ranges from 1 to 100 here. On the 100th attempt the
                                // wait is skipped, because the loop condition ends the loop
                                // anyway.
                                if (nRetries <= 99)
                                {
                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings
                                        .HostToVerifyAWSRunningStatus);
                                }
                                break;
                            }

                        case cEnums.eErrorCodes.AMZ_UPLOAD_ABORT:
                        case cEnums.eErrorCodes.AMZ_BUCKET_OR_FILE_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_BUCKET_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_SIZE:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_PART:
                        case cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME:
                        case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
                        default:
                            {
                                break;
                            }
                    }

                    // The loop repeats only while not cancelled, with at most 100 attempts, and
                    // while CheckIfRetryRequired is true. SUCCESS, clock skew and invalid bucket
                    // or file names end it after one pass, while AMZ_FAILED and network errors
                    // repeat.
                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                } while (!cGlobalSettings.IsCancellationRequested() &&
                         nRetries <= 99 && CheckIfRetryRequired(eRetStatus));
                // Clearing the reference here means the finally block has nothing left to clear on
                // this path.
                oStatusList = null;

                // A cancellation reported by the wrapper is mapped to SUCCESS, matching the other
                // cancel paths.
                if (eRetStatus == cEnums.eErrorCodes.BACKUP_CANCELLED)
                {
                    eRetStatus = cEnums.eErrorCodes.SUCCESS;
                    return eRetStatus;
                }
            }
            finally
            {
                // Runs on every exit, including early returns inside the loop: it closes the
                // stream, then removes any temporary copy.
                s3 = null;
                if (oFS != null)
                {
                    oFS.Close();
                    oFS.TryDispose();
                    oFS = null;
                }
                // The copy is deleted only when its path contains the configured temp path. The
                // temp directory is rebuilt whenever a copy was made.
                if (bTempFileCreated && sFilePathToUpload.Contains(cGlobalSettings.sTempPath))
                    FileFunctions.SafeDelete(sFilePathToUpload);
                if (bTempFileCreated)
                    cGlobalSettings.ClearAndRecreateTempDir();
                if (oStatusList != null)
                {
                    oStatusList.Clear();
                    oStatusList = null;
                }
            }
            return eRetStatus;
        }

        /// <summary>
        /// When the percentage is above 1, blanks the current console line and returns the cursor
        /// to column 0 before printing the new value.
        /// </summary>
        private static void S3_UploadProgress(object sender, IPCCommunication.stCompleteProgress progress)
        {
            if (progress.CurrentFileProgress > 1)
            {
                Console.SetCursorPosition(0, Console.CursorTop);
                Console.Write(new string(' ', Console.WindowWidth));
                Console.SetCursorPosition(0, Console.CursorTop);
            }

            Console.WriteLine("    Uploaded: {0}%", progress.CurrentFileProgress);
        }

        /// <summary>
        /// Download counterpart of S3_UploadProgress. It is an instance method because DownloadFile
        /// subscribes it from an instance.
        /// </summary>
        private void S3_DownloadProgress(object sender, IPCCommunication.stCompleteProgress progress)
        {
            if (progress.CurrentFileProgress > 1)
            {
                Console.SetCursorPosition(0, Console.CursorTop);
                Console.Write(new string(' ', Console.WindowWidth));
                Console.SetCursorPosition(0, Console.CursorTop);
            }

            Console.WriteLine("    Downloaded: {0}%", progress.CurrentFileProgress);
        }

        /// <summary>
        /// Same loop as UploadFile without the upload step. It returns the existence status itself,
        /// and sFilePathToUpload is only logged. AMZ_AccessDenied and AMZ_NoSuchKey return at once
        /// without retry, and invalid credentials return CLIENT_FAILED without logging.
        /// </summary>
        public static cEnums.eErrorCodes CheckFileExistsOnAmazonS3(string bucketName, string sFilePathToUpload,
            string sFilePath,
            string awsKeyName, Action ExitOnUploadHang, string sFileHash = "", long nFileSize = 0,
            StorageType storageType = StorageType.GoogleStorage)
        {
            var eRetStatus = cEnums.eErrorCodes.SUCCESS;
            List<cEnums.eErrorCodes> oStatusList = null;
            cAmazonS3Wrapper s3 = null;
            try
            {
                if (cGlobalSettings.IsCancellationRequested())
                    return cEnums.eErrorCodes.SUCCESS;
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.START_FILE_EXISTS_ON_CLOUD, sFilePathToUpload,
                    sFilePath, awsKeyName, nFileSize);
                if (cGlobalSettings.IsCancellationRequested())
                    return cEnums.eErrorCodes.SUCCESS;
                if (cGlobalSettings.bIsBackupPause)
                    cGlobalSettings.BackupPauseObject.WaitOne();
                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.BEFORE_LOOP_FILE_EXISTS_ON_CLOUD + sFilePath +
                                                        "Calculated Hash: " + sFileHash, false);
                oStatusList = new List<cEnums.eErrorCodes>();
                s3 = new cAmazonS3Wrapper();
                s3.storageType = storageType;
                var nRetries = 0;
                do
                {
                    // Reset each pass for the same reason as in UploadFile, so the existence check
                    // at 328 runs on every attempt.
                    eRetStatus = cEnums.eErrorCodes.AMZ_FAILED;
                    cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.LOOP_FILE_EXISTS_ON_CLOUD + sFilePath +
                                                            "Calculated Hash: " + sFileHash +
                                                            (nRetries > 0 ? " #retries #" + nRetries : string.Empty),
                        false);
                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    nRetries++;
                    if (!ErrorCodesToSkipRetryOn.Contains(eRetStatus))
                    {
                        eRetStatus = s3.FileExists(awsKeyName, sFileHash, nFileSize, nRetries, ExitOnUploadHang,
                            bucketName,
                            cGlobalSettings.sGoogleStorageServiceURL);

                        cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.ON_FILE_EXISTS_ON_CLOUD, sFilePath, sFileHash,
                            eRetStatus, nRetries);
                    }
                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.POST_FILE_EXISTS_ON_CLOUD, sFilePath, sFileHash,
                        eRetStatus, nRetries, eRetStatus);
                    // These two answers are treated as final and returned before being recorded or
                    // retried.
                    if (eRetStatus == cEnums.eErrorCodes.AMZ_AccessDenied ||
                        eRetStatus == cEnums.eErrorCodes.AMZ_NoSuchKey)
                    {
                        return eRetStatus;
                    }
                    oStatusList.Add(eRetStatus);
                    // Leaves the loop once five recorded attempts have returned a clock-skew
                    // error.
                    if (oStatusList.Count(x => x == cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed) >= 5)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(
                            LogConsts.LOOP_BREAK_FILE_EXISTS_ON_CLOUD, sFilePath,
                            sFileHash, eRetStatus, nRetries);
                        break;
                    }

                    switch (eRetStatus)
                    {
                        case cEnums.eErrorCodes.SUCCESS:
                            {
                                eRetStatus = cEnums.eErrorCodes.SUCCESS;
                                break;
                            }
                        case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
                            {
                                return cEnums.eErrorCodes.CLIENT_FAILED;
                            }
                        case cEnums.eErrorCodes.AMZ_TIMEOUT:
                        case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
                        case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
                        case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
                            {
                                if (cGlobalSettings.IsCancellationRequested())
                                    return cEnums.eErrorCodes.SUCCESS;
                                if (cGlobalSettings.bIsBackupPause)
                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                // On the 100th attempt the wait is skipped, since the loop
                                // condition will stop the loop.
                                if (nRetries <= 99)
                                {
                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings
                                        .HostToVerifyAWSRunningStatus);
                                }
                                break;
                            }

                        case cEnums.eErrorCodes.AMZ_UPLOAD_ABORT:
                        case cEnums.eErrorCodes.AMZ_BUCKET_OR_FILE_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_BUCKET_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_SIZE:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_PART:
                        case cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME:
                        case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
                        default:
                            {
                                break;
                            }
                    }

                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.SUCCESS;
                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();
                } while (!cGlobalSettings.IsCancellationRequested() &&
                         nRetries <= 99 && CheckIfRetryRequired(eRetStatus));
                // Cleared here so the finally block skips the clear on this path.
                oStatusList = null;

                // Cancellation reported by the wrapper becomes SUCCESS.
                if (eRetStatus == cEnums.eErrorCodes.BACKUP_CANCELLED)
                {
                    eRetStatus = cEnums.eErrorCodes.SUCCESS;
                    return eRetStatus;
                }
            }
            finally
            {
                s3 = null;
                if (oStatusList != null)
                {
                    oStatusList.Clear();
                    oStatusList = null;
                }
            }
            return eRetStatus;
        }

        /// <summary>
        /// Returns false once retries reaches MaxErrorRetry; with retries 3 and MaxErrorRetry 3,
        /// the result is false. Below the limit, it returns true only for codes in
        /// ErrorCodesToSkipRetryOn and false for all others.
        /// </summary>
        public static bool ShouldRetry(cEnums.eErrorCodes errorCode, int retries, int MaxErrorRetry)
        {
            if (retries >= MaxErrorRetry)
                return false;
            if (ErrorCodesToSkipRetryOn.Contains(errorCode))
                return true;
            return false;
        }

        /// <summary>
        /// Drives the do-while conditions of the three loops. The listed statuses are final and
        /// stop the loop, while any other status, including AMZ_FAILED, AMZ_TIMEOUT and
        /// AMZ_INVALID_CREDENTIAL, asks for another attempt. The loops return on invalid
        /// credentials before this is evaluated.
        /// </summary>
        public static bool CheckIfRetryRequired(cEnums.eErrorCodes oOperationStatus)
        {
            switch (oOperationStatus)
            {
                case cEnums.eErrorCodes.BACKUP_CANCELLED:
                case cEnums.eErrorCodes.SUCCESS:
                case cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME:
                case cEnums.eErrorCodes.AMZ_INVALID_FILENAME:
                case cEnums.eErrorCodes.AMZ_INVALID_KEY:
                case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True for SUCCESS and the four network-error statuses, and false for every other status.
        /// </summary>
        public static bool CanWeMoveToNextFile(cEnums.eErrorCodes oOperationStatus)
        {
            switch (oOperationStatus)
            {
                case cEnums.eErrorCodes.SUCCESS:
                case cEnums.eErrorCodes.AMZ_TIMEOUT:
                case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
                case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
                case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reports a SUCCESS error code, which goes through the overload that fixes OverallProgress
        /// at 100.
        /// </summary>
        private void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType)
        {
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.SUCCESS);
        }

        /// <summary>
        /// Every overload ends here. It stamps nSummaryId onto the record and invokes subscribers
        /// only when at least one is attached.
        /// </summary>
        private void SendProgressEventToUI(IPCCommunication.stCompleteProgress e)
        {
            e.nSummaryId = nSummaryId;
            if (_evtRestoreProgress != null)
                _evtRestoreProgress(this, e);
        }

        private long TotalFiles
        {
            get
            {
                return _nTotalFiles;
            }
            set
            {
                _nTotalFiles = value;
            }
        }

        /// <summary>
        /// Custom accessors that update the delegate without a lock. Each pass reads the current
        /// delegate, builds the combined or reduced one, and swaps it in with CompareExchange. If
        /// another thread changed the field meanwhile, the loop retries with the newer value, so
        /// concurrent subscriptions are not lost.
        /// </summary>
        public event delRestoreProgress evtRestoreProgress
        {
            add
            {
                delRestoreProgress temp1, temp2 = _evtRestoreProgress;
                do
                {
                    temp1 = temp2;
                    var temp3 = (delRestoreProgress)Delegate.Combine(temp1, value);
                    temp2 = Interlocked.CompareExchange(ref _evtRestoreProgress, temp3, temp1);
                } while (temp2 != temp1);
            }
            remove
            {
                delRestoreProgress temp1, temp2 = _evtRestoreProgress;
                do
                {
                    temp1 = temp2;
                    var temp3 = (delRestoreProgress)Delegate.Remove(temp1, value);
                    temp2 = Interlocked.CompareExchange(ref _evtRestoreProgress, temp3, temp1);
                } while (temp2 != temp1);
            }
        }

        /// <summary>
        /// Builds a record from the live counters and the current file name. A global restore stop
        /// overrides the requested type with ProgressStop.
        /// </summary>
        private void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType, string _sCurrentFileName)
        {
            SendProgressEventToUI(new stCompleteProgress
            {
                sCurrentFileName = _sCurrentFileName,
                OverallProgress = _nOverallProgress,
                TotalFiles = TotalFiles,
                FilesUploadedDownloaded = _nFilesUploadedDownloaded,
                oProgressType = cGlobalSettings.bIsRestoreStop
                    ? IPCCommunication.eProgressType.ProgressStop
                    : oProgressType
            });
        }

        /// <summary>
        /// Reports an error or status code with OverallProgress fixed at 100. A restore stop
        /// likewise forces ProgressStop.
        /// </summary>
        private void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType,
            cEnums.eErrorCodes oProgressError)
        {
            SendProgressEventToUI(new stCompleteProgress
            {
                OverallProgress = 100,
                TotalFiles = TotalFiles,
                FilesUploadedDownloaded = _nFilesUploadedDownloaded,
                oProgressError = oProgressError,
                oProgressType = cGlobalSettings.bIsRestoreStop
                    ? IPCCommunication.eProgressType.ProgressStop
                    : oProgressType
            });
        }

        /// <summary>
        /// Tells the UI during the analyze phase whether the internet is reachable, and logs the
        /// same status code.
        /// </summary>
        public void SendProgressEventToUIAboutInternet(bool bInternetFound)
        {
            SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze,
                bInternetFound ? cEnums.eErrorCodes.CLIENT_INTERNET_AVAILABLE : cEnums.eErrorCodes.CLIENT_NO_INTERNET);

            cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.INTERNET_CONNECTION_STATUS,
                bInternetFound ? cEnums.eErrorCodes.CLIENT_INTERNET_AVAILABLE : cEnums.eErrorCodes.CLIENT_NO_INTERNET);
        }

        /// <summary>
        /// Reports a power-mode resume or restart to the UI using the supplied progress type, then
        /// logs it.
        /// </summary>
        public void SendProgressEventToUIAboutPowerModeChange(IPCCommunication.eProgressType oProgressType)
        {
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME_RESTART);

            cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.SYSTEM_POWERMODE_RESUME_RESTART, false);
        }

        /// <summary>
        /// Downloads the object identified by sDownloadFileId into sDownloadFilePath.
        /// sDownloadFileId is compared with content hashes, both the zero-byte hash and the MD5 of
        /// sCurrentFile. bIsFileHashMatchedWithETag starts true and takes the wrapper's value only
        /// after a SUCCESS attempt. Exceptions are logged, not thrown, and the call then returns
        /// the last status held.
        /// </summary>
        public cEnums.eErrorCodes DownloadFile(string sDownloadFilePath, string sDownloadFileId,
            long nDownloadFileSize, string sCurrentFile, StorageType storageType, ref bool bIsFileHashMatchedWithETag)
        {
            var eRetStatus = cEnums.eErrorCodes.AMZ_FAILED;
            List<cEnums.eErrorCodes> oStatusList = null;
            // A restore pause blocks until RestorePauseObject is signalled. A stop then returns
            // SUCCESS without downloading.
            if (cGlobalSettings.bIsRestorePause)
                cGlobalSettings.RestorePauseObject.WaitOne();
            if (cGlobalSettings.bIsRestoreStop)
                return cEnums.eErrorCodes.SUCCESS;
            cAmazonS3Wrapper s3 = null;
            bIsFileHashMatchedWithETag = true;

            try
            {
                s3 = new cAmazonS3Wrapper();
                s3.storageType = storageType;
                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.DOWNLOAD_FILE, sDownloadFileId, sDownloadFilePath,
                    nDownloadFileSize, sCurrentFile);

                // A zero size, or an id equal to the zero-byte hash after lowercasing, needs no
                // network call. Any existing file is deleted and an empty one created in its
                // place.
                if (nDownloadFileSize == 0 || cGlobalSettings.ZeroByteHash(sDownloadFileId.ToLower()))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.ZEROBYTE_FILE_DOWNLOADED,
                        sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile);
                    if (File.Exists(sDownloadFilePath))
                        File.Delete(sDownloadFilePath);

                    using (var oFS = new FileStream(sDownloadFilePath,
                        FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        oFS.Close();
                        oFS.Dispose();
                    }

                    eRetStatus = cEnums.eErrorCodes.SUCCESS;
                    return eRetStatus;
                }

                // Missing credentials fail the call at once with AMZ_FAILED, without entering the
                // retry loop.
                if (string.IsNullOrEmpty(cGlobalSettings.sAccessKey) ||
                    string.IsNullOrEmpty(cGlobalSettings.sSecretKey))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.DOWNLOAD_FILE_CREDENTIAL_MISSING, false);
                    return cEnums.eErrorCodes.AMZ_FAILED;
                }
                // If sCurrentFile already exists and its MD5 equals the id, the download is
                // skipped and reported as SUCCESS. This comparison is case-sensitive, unlike the
                // zero-byte check above.
                if (File.Exists(sCurrentFile) && sDownloadFileId == cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sCurrentFile))
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }
                // Records each attempt's status, for counting hash mismatches and for the
                // credential callback below.
                oStatusList = new List<cEnums.eErrorCodes>();
                var nRetries = 0;
                do
                {
                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                        return cEnums.eErrorCodes.SUCCESS;
                    // Counted before the call, so the loop condition limits downloads to 99
                    // attempts. nRetries is 99 after the 99th attempt, so nRetries < 99 fails.
                    nRetries++;
                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "DownloadFile loop iteration started for {1} (id {0}, size {2}, file {3}, retry {4})",
                        sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetries);
                    // The handler is added on every attempt to the same wrapper instance.
                    s3.Progress += new delBackupProgress(S3_DownloadProgress);
                    // The three callbacks forward internet status and power-mode changes to the
                    // UI. The third removes any recorded AMZ_INVALID_CREDENTIAL entries from
                    // oStatusList.
                    eRetStatus = s3.DownloadFile(sDownloadFilePath, sDownloadFileId, nDownloadFileSize, sCurrentFile,
                        nRetries, delegate (bool bInternetFound) { SendProgressEventToUIAboutInternet(bInternetFound); },
                        delegate { SendProgressEventToUIAboutPowerModeChange(IPCCommunication.eProgressType.ProgressUploadDownload); },
                        delegate { oStatusList.RemoveAll(x => x == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL); }
                    );
                    oStatusList.Add(eRetStatus);
                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "DownloadFile from cloud returned for {1} (id {0}, size {2}, file {3}, retry {4}, status {5})",
                        sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetries, eRetStatus);
                    // Invalid credentials, sharing violations, forbidden, access-denied and
                    // missing-key results return at once. Hash mismatches retry up to a limit, and
                    // network errors wait for connectivity. Other statuses are left to
                    // CheckIfRetryRequired.
                    switch (eRetStatus)
                    {
                        case cEnums.eErrorCodes.SUCCESS:
                            {
                                bIsFileHashMatchedWithETag = s3.bIsFileHashMatchedWithETag;
                                break;
                            }
                        case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.CLOUD_CALL_WITHOUT_CREDENTIAL,
                                    sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetries,
                                    eRetStatus);
                                return eRetStatus;
                            }
                        // After a one-second pause, connectivity is probed. Only when the host is
                        // unreachable does the UI get a no-internet notice, followed by a wait, a
                        // block until the connection returns, and a reconnected notice.
                        case cEnums.eErrorCodes.AMZ_TIMEOUT:
                        case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
                        case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
                        case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
                            {
                                Thread.Sleep(1000);
                                if (!cInternet.IsInternetConnected(cGlobalSettings.HostToVerifyAWSRunningStatus))
                                {
                                    SendProgressEventToUIAboutInternet(false);
                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(
                                        cGlobalSettings.HostToVerifyAWSRunningStatus);
                                    SendProgressEventToUIAboutInternet(true);
                                }
                                break;
                            }
                        // The bad file is deleted first. continue jumps to the loop condition, so
                        // up to four mismatch results are retried and the fifth is returned. For
                        // example, four mismatches followed by a fifth returns that fifth status.
                        case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH:
                        case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND:
                            {
                                FileFunctions.SafeDelete(sDownloadFilePath);
                                if (oStatusList.Count(x => x == cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH || x == cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND) < 5) continue;
                                return eRetStatus;
                            }
                        // Clock skew is reported to the UI, and CheckIfRetryRequired then ends the
                        // loop with this status.
                        case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
                            {
                                SendProgressEventToUI(eProgressType.ProgressAnalyze,
                                    cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed);
                                break;
                            }
                        // These failures are treated as final for this file: they are logged with
                        // the attempt number and returned without retry.
                        case cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION:
                        case cEnums.eErrorCodes.AMZ_FORBIDDEN:
                        case cEnums.eErrorCodes.AMZ_AccessDenied:
                        case cEnums.eErrorCodes.AMZ_NoSuchKey:
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(LogConsts.CLOUD_CALL_FAILED,
                                    sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetries,
                                    eRetStatus);
                                return eRetStatus;
                            }
                        case cEnums.eErrorCodes.AMZ_UPLOAD_ABORT:
                        case cEnums.eErrorCodes.AMZ_BUCKET_OR_FILE_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_BUCKET_NOT_EXIST:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_SIZE:
                        case cEnums.eErrorCodes.AMZ_FAIL_GET_FILE_PART:
                        case cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME:
                        case cEnums.eErrorCodes.AMZ_INVALID_FILENAME:
                        case cEnums.eErrorCodes.AMZ_INVALID_KEY:
                        // Falls through to the loop condition. A final status ends the loop, and
                        // anything else is retried while attempts remain and no stop is requested.
                        default:
                            {
                                break;
                            }
                    }
                } while (nRetries < 99 && !cGlobalSettings.bIsRestoreStop &&
                         nRetries <= 99 && CheckIfRetryRequired(eRetStatus));
            }
            catch (Exception ex)
            {
                // The exception is only logged. The method then returns the last status held,
                // which is AMZ_FAILED if no attempt had completed.
                cGlobalSettings.oLogger.WriteLogException("Problem downloading file from cloud", ex);
            }
            finally
            {
                // Runs on every exit, including early returns from inside the loop.
                if (oStatusList != null)
                {
                    oStatusList.Clear();
                }
                oStatusList = null;
            }
            return eRetStatus;
        }
    }
}
