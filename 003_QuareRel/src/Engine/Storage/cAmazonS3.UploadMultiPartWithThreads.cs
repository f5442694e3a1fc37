/*
 * Uploads one local file to S3 as a server-side encrypted multipart upload. It checks the file,
 * splits it into part requests and starts the upload. It then sends each part in turn on the
 * calling thread with per-part retries, and completes the upload once every part has a stored
 * response. Progress goes out through the shared m_CurrentOperationStatus object and the Progress
 * event, while the global cancellation flag and pause handle are checked between steps. Callbacks
 * read, save and delete resume data and report internet loss and recovery. Every S3 call goes
 * through AmazonInvoke, whose AMZ_OPERATION_STARTED result is treated as success.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using PhotoOrganizerCore;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using S3Object = Amazon.S3.Model.S3Object;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

#endregion

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        #region METHODS

        /// <summary>
        /// Returns AMZ_INVALID_FILENAME for an empty or missing path, and AMZ_FAILED for a
        /// zero-length file. It returns BACKUP_CANCELLED when cancellation is seen, and otherwise
        /// the code from the last S3 stage it reached. nNoOfRetry is the number of attempts per
        /// part, so zero or less means no part is sent and the method returns
        /// AMZ_OPERATION_NOT_STARTED.
        /// </summary>
        public cEnums.eErrorCodes UploadMultiPartWithThreads(string sFilePath, string sKeyName, string sFileMd5,
            long nUploadFileSize, int nUploadType, string DisplayPath, int nNoOfRetry,
            int nDelayBeforeRetryInMiliseconds
            , bool bVerifyMd5, Action<bool> callbackInternetStatus, Func<string> GetUploadResumeData,
            Action<string> SetUploadResumeData, Action DeleteResumeData)
        {
            // Verify file present on disk to be uploaded
            if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath))
                return cEnums.eErrorCodes.AMZ_INVALID_FILENAME;


            // Reset to AMZ_OPERATION_NOT_STARTED before each stage, so a stage that never assigns
            // a result reads as not started and does not inherit the previous stage's success.
            cEnums.eErrorCodes rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
            FileStream StreamReader = null;
            InitiateMultipartUploadRequest initMPURequest = null;
            InitiateMultipartUploadResponse initMPUResponse = null;
            UploadPartRequest uploadPartRequest = null;
            UploadPartResponse uploadPartResult = null;
            List<UploadPartRequest> uploadPartRequests = new List<UploadPartRequest>();
            UploadPartResponse[] uploadPartResponses = null;
            CompleteMultipartUploadRequest completeMPURequest = null;
            CopyPartRequest copyPartRequest = null;
            // Holds one zeroed slot per part, indexed by PartNumber - 1; the catch block of a
            // failed attempt writes 0 back into that part's slot.
            List<long> RetryPartPosition = new List<long>();
            List<int> RetryPartNumber = new List<int>();
            // Taken in write mode around storing a part response and advancing the uploaded-part
            // count, so the response slot and the progress fields change together.
            ReaderWriterLockSlim lockStream = new ReaderWriterLockSlim();
            Queue<Thread> thrQueue = new Queue<Thread>();
            // Holds the raw MD5 of each part, keyed by the 1-based part number; it is filled only
            // when bVerifyMd5 is true and stays empty otherwise.
            Dictionary<int, byte[]> allPartMd5Hash = null;
            long[] arrPart = null;
            long nFileSize = 0;
            long TotalPart = 0;
            string sResumeData = string.Empty;
            object objLock = new object();

            try
            {
                // The return at the file check sits before this try, so the finally block below
                // runs only for calls that passed that check.
                cGlobalSettings.oLogger.WriteLogVerbose("cAmazonS3.UploadMultiPartWithThreads() : Entered function.",
                    sFilePath, sKeyName, sFileMd5, PART_SIZE);
                try
                {
                    // Get the size of the file to be uploaded.
                    m_CurrentOperationStatus.TotalBytes = nFileSize = NativeMethodsExtensions.GetFileSize(sFilePath);
                    // An empty file yields no parts to send, so the method fails before any S3
                    // call is made.
                    if (nFileSize == 0)
                        return cEnums.eErrorCodes.AMZ_FAILED;
                    cGlobalSettings.oLogger.WriteLogVerbose("cAmazonS3.UploadMultiPartWithThreads() : File size.", sFilePath,
                        sKeyName, sFileMd5, PART_SIZE, nFileSize);
                    // RunningStatus must still be Running after the part loop, otherwise the
                    // completion step is skipped.
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.MP_Download;
                    m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                    m_CurrentOperationStatus.Status = eOperationState.Started;
                    m_CurrentOperationStatus.TotalFileSize = nFileSize;

                    // Get the upload part requests based on the file length
                    uploadPartRequests = GetUploadPartRequests(BUCKET_NAME, nFileSize, sKeyName, PART_SIZE);
                    m_CurrentOperationStatus.TotalParts = uploadPartRequests.Count;
                    if (Progress != null) Progress(this, m_CurrentOperationStatus);

                    // This zero-filled array serves only to size the two retry lists, giving each
                    // of them one zero per part.
                    arrPart = new long[m_CurrentOperationStatus.TotalParts];
                    RetryPartPosition.AddRange(arrPart.ToList());
                    RetryPartNumber.AddRange(arrPart.Select(x => (int)x).ToList());

                    // Indexed by PartNumber - 1, so part 1 lands in slot 0 and part N in slot N-1;
                    // any slot still null after the loop blocks completion.
                    uploadPartResponses = new UploadPartResponse[m_CurrentOperationStatus.TotalParts];
                    allPartMd5Hash = new Dictionary<int, byte[]>(m_CurrentOperationStatus.TotalParts);
                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "cAmazonS3.UploadMultiPartWithThreads() : Upload file details.", sFilePath, sKeyName, sFileMd5,
                        PART_SIZE, nFileSize, uploadPartRequests.Count);

                    // The callback is optional; without it sResumeData stays empty and the resume
                    // branch is skipped.
                    if (GetUploadResumeData != null)
                        sResumeData = GetUploadResumeData.Invoke();

                    if (!string.IsNullOrEmpty(sResumeData))
                        try
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(
                                "cAmazonS3.UploadMultiPartWithThreads() : Upload resume data available.", sFilePath,
                                sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count, sResumeData);
                            // The result of this branch is overwritten by the reset below, so it
                            // does not decide whether the upload goes ahead.
                            rtVal = AmazonInvoke(sKeyName, false, objClient => objClient.InitiateMultipartUploadRequest());


                            // The call counts as started here only when there are no part requests
                            // and no stored responses.
                            if ((uploadPartRequests == null || uploadPartRequests.Count <= 0) &&
                                !uploadPartResponses.Any(c => c != null))
                                rtVal = cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
                        }
                        catch (Exception exc)
                        {
                            // On failure the resume data is dropped and the part requests are
                            // rebuilt from the file size, so the upload proceeds as a fresh one.
                            sResumeData = string.Empty;
                            cGlobalSettings.oLogger.WriteLogException("cAmazonS3.UploadMultiPartWithThreads() : ", exc);
                            rtVal = ProcessBaseException(exc);
                            uploadPartRequests = GetUploadPartRequests(BUCKET_NAME, nFileSize, sKeyName, PART_SIZE);
                        }


                    // Reset here so that only the initiate call below decides whether the method
                    // continues.
                    rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                    cGlobalSettings.oLogger.WriteLogVerbose("cAmazonS3.UploadMultiPartWithThreads() : Before Patrs Loop",
                        sFilePath, sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count, sResumeData);
                    // The object is requested with AES256 server-side encryption.
                    initMPURequest = new InitiateMultipartUploadRequest
                    {
                        BucketName = BUCKET_NAME,
                        Key = sKeyName,
                        ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256
                    };

                    using (initMPURequest as IDisposable)
                    {
                        // The whole-file hash and the part size are stored as object metadata
                        // under the configured names.
                        initMPURequest.Metadata.Add(cGlobalSettings.AWS_FILE_HASH_METADATA_NAME, sFileMd5);
                        initMPURequest.Metadata.Add(cGlobalSettings.AWS_ACTUAL_PART_SIZE_METADATA_NAME, PART_SIZE.ToString());

                        // The header holds only the date part of the current UTC time, formatted
                        // by ToLongDateString in the current culture.
                        initMPURequest.Headers[cGlobalSettings.S3_OBJECT_CREATION_TIMESTAMP] =
                            DateTime.UtcNow.ToLongDateString();

                        // A cancellation seen here returns before any multipart upload is created
                        // on S3.
                        if (cGlobalSettings.IsCancellationRequested())
                        {
                            return cEnums.eErrorCodes.BACKUP_CANCELLED;
                        }

                        // While the pause flag is set, WaitOne blocks this thread until the pause
                        // object is signalled.
                        if (cGlobalSettings.bIsBackupPause) cGlobalSettings.BackupPauseObject.WaitOne();

                        // The out parameter captures the response whose UploadId is attached to
                        // every part and to the complete request.
                        rtVal = AmazonInvoke(sKeyName, false,
                            objClient => objClient.InitiateMultipartUploadRequest(initMPURequest, out initMPUResponse));
                    }

                    // Any result other than AMZ_OPERATION_STARTED is returned as-is, and the
                    // finally block still disposes the request objects.
                    if (rtVal != cEnums.eErrorCodes.AMZ_OPERATION_STARTED) return rtVal;
                    rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                    cGlobalSettings.oLogger.WriteLogVerbose("cAmazonS3.UploadMultiPartWithThreads() : After Patrs Loop.",
                        sFilePath, sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count, initMPUResponse.UploadId);

                    // A cancellation seen after initiation returns without sending parts or
                    // completing the upload.
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.BACKUP_CANCELLED;
                    }

                    if (cGlobalSettings.bIsBackupPause) cGlobalSettings.BackupPauseObject.WaitOne();

                    // Step 2 upload each part.
                    try
                    {
                        // With no part requests the loop is skipped, rtVal stays
                        // AMZ_OPERATION_NOT_STARTED, and the check after the loop returns that
                        // code.
                        if (uploadPartRequests.Count > 0)
                        {
                            // The bFileRead field is set while parts are read from disk and reset
                            // once the loop ends without returning.
                            bFileRead = true;
                            foreach (UploadPartRequest item in uploadPartRequests)
                            {
                                rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                                // Cancellation is checked before each part, so parts already
                                // stored remain uploaded and later ones are not sent.
                                if (cGlobalSettings.IsCancellationRequested())
                                {
                                    rtVal = cEnums.eErrorCodes.BACKUP_CANCELLED;
                                    return rtVal;
                                }

                                if (cGlobalSettings.bIsBackupPause) cGlobalSettings.BackupPauseObject.WaitOne();

                                string MD5_Local = string.Empty;
                                string CHKS_Local = string.Empty;
                                // Say nNoOfRetry is 3 and attempt 0 throws an interruption: the
                                // catch waits, the retry delay runs, and if attempt 1 returns
                                // started the loop breaks. If all three attempts fail, rtVal keeps
                                // the last failure code and the part loop stops.
                                for (int nCurrentRetry = 0; nCurrentRetry < nNoOfRetry; nCurrentRetry++)
                                {
                                    rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

                                    // A new read-only stream is opened for each attempt and
                                    // disposed when the attempt ends, so a retry never reuses a
                                    // stream position left by a failed send.
                                    using (var stream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read,
                                               FileShare.Read))
                                    {
                                        try
                                        {
                                            GC.Collect();
                                            // The upload id and the stream are attached, then the
                                            // stream is moved to the part's offset so the SDK
                                            // reads this part's bytes from there.
                                            item.UploadId = initMPUResponse.UploadId;
                                            item.InputStream = stream;
                                            stream.Seek(item.FilePosition, SeekOrigin.Begin);

                                            // Cancellation is checked again between the setup,
                                            // hashing and sending of one part, so a cancel takes
                                            // effect before the next costly step.
                                            if (cGlobalSettings.IsCancellationRequested())
                                            {
                                                rtVal = cEnums.eErrorCodes.BACKUP_CANCELLED;
                                                return rtVal;
                                            }

                                            if (cGlobalSettings.bIsBackupPause) cGlobalSettings.BackupPauseObject.WaitOne();
                                            // Reports the bytes and percentage of the current part
                                            // only; CurrentBytes restarts for each part while
                                            // NoOfPartsUploadedOrDownloaded tracks whole parts.
                                            EventHandler<StreamTransferProgressArgs> handlerUpload = (sndr, e) =>
                                            {
                                                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                                                m_CurrentOperationStatus.CurrentBytes = e.TransferredBytes;
                                                m_CurrentOperationStatus.CurrentPercentage = e.PercentDone;
                                                if (Progress != null)
                                                    Progress(this, m_CurrentOperationStatus);
                                            };
                                            // Attached just before the upload call and detached
                                            // once the call returns normally.
                                            item.StreamTransferProgress += handlerUpload;
                                            if (cGlobalSettings.IsCancellationRequested())
                                            {
                                                rtVal = cEnums.eErrorCodes.BACKUP_CANCELLED;
                                                return rtVal;
                                            }

                                            // With verification on, S3 receives a digest for this
                                            // part and can reject the body if the bytes it got do
                                            // not match.
                                            if (bVerifyMd5)
                                            {
                                                byte[] md5Hash = null;
                                                // GetMd5Hash reads the range FilePosition to
                                                // FilePosition + PartSize and fills CHKS_Local,
                                                // which becomes the part's MD5Digest, along with the
                                                // raw hash bytes.
                                                MD5_Local = GetMd5Hash(sFilePath, item.FilePosition, item.PartSize, ref CHKS_Local, ref md5Hash);
                                                // The indexer overwrites the entry on a retry, so
                                                // each part keeps exactly one hash.
                                                allPartMd5Hash[item.PartNumber] = md5Hash;
                                                item.MD5Digest = CHKS_Local;
                                            }

                                            if (cGlobalSettings.IsCancellationRequested())
                                            {
                                                rtVal = cEnums.eErrorCodes.BACKUP_CANCELLED;
                                                return rtVal;
                                            }

                                            cGlobalSettings.oLogger.WriteLogVerbose(
                                                "cAmazonS3.UploadMultiPartWithThreads() : Initiate Upload part.", sFilePath,
                                                sKeyName, stream.Position, item.FilePosition, item.PartSize, MD5_Local,
                                                CHKS_Local, nCurrentRetry, item.PartNumber);

                                            UploadPartResponse uploadPartResponse = null;
                                            // The out parameter stays null unless the call
                                            // produced a response, and only a non-null response is
                                            // recorded below.
                                            rtVal = AmazonInvoke(sKeyName, false,
                                                objClient => objClient.UploadPartRequest(item, out uploadPartResponse));

                                            // Detaching here keeps a later attempt on the same
                                            // request from firing the progress handler twice.
                                            item.StreamTransferProgress -= handlerUpload;

                                            cGlobalSettings.oLogger.WriteLogVerbose(
                                                "cAmazonS3.UploadMultiPartWithThreads() : After Upload part.", sFilePath,
                                                sKeyName, stream.Position, item.FilePosition, item.PartSize, MD5_Local,
                                                CHKS_Local, nCurrentRetry, item.PartNumber);

                                            // Step 3 save results of upload parts to a list
                                            if (uploadPartResponse != null)
                                                try
                                                {
                                                    // A copy of the response fields is stored in slot
                                                    // PartNumber - 1 under the write lock. The local
                                                    // reference is cleared in finally whether or not the
                                                    // store happened.
                                                    lockStream.EnterWriteLock();
                                                    if (uploadPartResponses != null)
                                                    {
                                                        uploadPartResponses[item.PartNumber - 1] = new UploadPartResponse
                                                        {
                                                            ETag = uploadPartResponse.ETag,
                                                            PartNumber = uploadPartResponse.PartNumber,
                                                            ServerSideEncryptionMethod =
                                                                uploadPartResponse.ServerSideEncryptionMethod,
                                                            ResponseMetadata = uploadPartResponse.ResponseMetadata
                                                        };

                                                        // The upload id is saved after every stored part so
                                                        // a later run can find the upload in progress.
                                                        if (SetUploadResumeData != null)
                                                            SetUploadResumeData.Invoke(initMPUResponse.UploadId);
                                                        // The count rises once per stored response; Status
                                                        // becomes Partial until completion or an error
                                                        // changes it.
                                                        m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded++;
                                                        m_CurrentOperationStatus.Status = eOperationState.Partial;
                                                        if (Progress != null)
                                                            Progress(this, m_CurrentOperationStatus);
                                                    }
                                                }
                                                finally
                                                {
                                                    uploadPartResponse = null;
                                                    lockStream.SafeExitWriteLock();
                                                }

                                            cGlobalSettings.oLogger.WriteLogVerbose(
                                                "cAmazonS3.UploadMultiPartWithThreads() : UploadPartResponse().",
                                                sFilePath, sKeyName, stream.Position, item.FilePosition, item.PartSize,
                                                MD5_Local, CHKS_Local, nCurrentRetry, item.PartNumber);
                                            // Reaching here means the part call returned without
                                            // throwing. The retry loop ends for this part only if
                                            // the call reported success.
                                            if (rtVal == cEnums.eErrorCodes.AMZ_OPERATION_STARTED)
                                                break;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed attempt marks the operation as Error and
                                            // clears this part's retry slots before the exception
                                            // is classified.
                                            System.Diagnostics.Trace.WriteLine("Exception on Thread- " + item.PartNumber);
                                            cGlobalSettings.oLogger.WriteLogException(
                                                string.Format(
                                                    "cAmazonS3.UploadMultiPartWithThreads() - Exception : {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                                                    sFilePath, sKeyName, stream.Position, item.FilePosition,
                                                    item.PartSize, MD5_Local, CHKS_Local, nCurrentRetry, item.PartNumber),
                                                ex);
                                            m_CurrentOperationStatus.Status = eOperationState.Error;
                                            RetryPartPosition[item.PartNumber - 1] = 0;
                                            RetryPartNumber[item.PartNumber - 1] = 0;
                                            var bThreadInterrupt = false;
                                            // The out flag chooses the path below: true waits for
                                            // pause, cancellation or connectivity and lets the
                                            // retry loop continue, while false ends the retries
                                            // for this part.
                                            rtVal = ProcessBaseException(ex, out bThreadInterrupt);

                                            cGlobalSettings.oLogger.WriteLogException(
                                                string.Format(
                                                    "cAmazonS3.UploadMultiPartWithThreads() - ExceptionComplete : {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, : {9}",
                                                    sFilePath, sKeyName, stream.Position, item.FilePosition,
                                                    item.PartSize, MD5_Local, CHKS_Local, nCurrentRetry, item.PartNumber,
                                                    rtVal), ex);

                                            // Bad credentials would fail on every attempt, so the
                                            // method returns at once without retrying.
                                            if (rtVal == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL)
                                                return rtVal;

                                            if (bThreadInterrupt)
                                            {
                                                if (cGlobalSettings.bIsBackupPause)
                                                    cGlobalSettings.BackupPauseObject.WaitOne();
                                                if (cGlobalSettings.IsCancellationRequested())
                                                {
                                                    rtVal = cEnums.eErrorCodes.BACKUP_CANCELLED;
                                                    return rtVal;
                                                }

                                                // Either check failing counts as offline. The
                                                // callback is told false, the thread waits until the
                                                // host is reachable again, then the callback is told
                                                // true before the next attempt.
                                                if (!cWin32APIs.IsInternetConnected() ||
                                                    !NativeMethodsExtensions.IsInternetConnectedUsingHttpWebRequest(
                                                        cGlobalSettings.HostToVerifyAWSRunningStatus))
                                                {
                                                    if (callbackInternetStatus != null)
                                                        callbackInternetStatus.Invoke(false);
                                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(
                                                        cGlobalSettings.HostToVerifyAWSRunningStatus);
                                                    if (callbackInternetStatus != null)
                                                        callbackInternetStatus.Invoke(true);
                                                }
                                                else
                                                {
                                                    // When online, the thread still waits the configured
                                                    // period before the next attempt.
                                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                                }
                                            }
                                            else
                                            {
                                                // AMZ_BadDigest means S3 rejected the part against
                                                // its MD5 digest. The resume data is deleted, unless
                                                // the thread is aborting, so a later run starts a
                                                // new upload instead of resuming this one.
                                                if (!(ex is ThreadAbortException) &&
                                                    rtVal == cEnums.eErrorCodes.AMZ_BadDigest &&
                                                    DeleteResumeData != null)
                                                    DeleteResumeData.Invoke();
                                                // Non-interruption failures are not retried; rtVal
                                                // keeps the mapped code and the part loop then
                                                // stops.
                                                break;
                                            }
                                        }

                                        // Reached after an attempt that did not break out: either
                                        // a handled interruption or a call that returned a
                                        // non-started code without throwing.
                                        cGlobalSettings.oLogger.WriteLogVerbose(
                                            "cAmazonS3.UploadMultiPartWithThreads() : Exception - retry", sFilePath,
                                            sKeyName, stream.Position, item.FilePosition, item.PartSize, MD5_Local,
                                            CHKS_Local, nCurrentRetry, item.PartNumber);
                                        // The caller's delay runs before the next attempt only
                                        // when it is positive; zero or less retries immediately.
                                        if (nDelayBeforeRetryInMiliseconds > 0)
                                            Thread.Sleep(nDelayBeforeRetryInMiliseconds);
                                    }

                                    // A part that never succeeded stops the loop, so later parts
                                    // are not sent and rtVal carries that part's failure out of
                                    // the method.
                                    if (rtVal != cEnums.eErrorCodes.AMZ_OPERATION_STARTED)
                                        break;
                                }
                            }

                            // Reset only when the loop ends without an early return.
                            bFileRead = false;
                        }
                    }
                    catch (OperationCanceledException theException)
                    {
                        // A cancellation exception thrown during the part loop is logged against
                        // the upload id and ends the method here.
                        cGlobalSettings.oLogger.WriteLogException(
                            string.Format(
                                "cAmazonS3.UploadMultiPartWithThreads() - ExceptionAll : {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                sFilePath, sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count,
                                initMPUResponse.UploadId), theException);
                        m_CurrentOperationStatus.Status = eOperationState.Error;
                        // A success or part-cancel code would hide the exception, so it is
                        // reported as AMZ_FAILED. Any other code, such as a credential error, is
                        // returned unchanged.
                        if (rtVal is cEnums.eErrorCodes.SUCCESS or cEnums.eErrorCodes.AMZ_PART_UPLOAD_CANCELLED
                            or cEnums.eErrorCodes.AMZ_PART_DOWNLOAD_CANCELLED)
                            rtVal = cEnums.eErrorCodes.AMZ_FAILED;
                        return rtVal;
                    }

                    // The method goes on to completion only when the last part handled ended with
                    // AMZ_OPERATION_STARTED.
                    if (rtVal != cEnums.eErrorCodes.AMZ_OPERATION_STARTED)
                        return rtVal;
                    rtVal = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "cAmazonS3.UploadMultiPartWithThreads() : Reading ".PadRight(140) + ".", sFilePath, sKeyName,
                        sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count, initMPUResponse.UploadId);

                    // The hashes are rebuilt in ascending part-number order so the list passed on
                    // matches the part order; the list is empty when verification was off.
                    allPartMd5Hash = allPartMd5Hash.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
                    // The multipart ETag is derived from the per-part hashes in part order and
                    // from the part count.
                    var sFileETag = GetETagForMultipartUpload(allPartMd5Hash.Values.ToList(), m_CurrentOperationStatus.TotalParts);
                    //Step 4 - complete multipart upload
                    if (m_CurrentOperationStatus.RunningStatus == eRunningOperationState.Running &&
                        initMPUResponse != null && uploadPartResponses != null)
                    {
                        // One null slot skips completion, and rtVal, still
                        // AMZ_OPERATION_NOT_STARTED, is returned to the caller.
                        if (!uploadPartResponses.Any(c => c == null))
                        {
                            try
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(
                                    "cAmazonS3.UploadMultiPartWithThreads() : Complete upload part.", sFilePath, sKeyName,
                                    sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count, initMPUResponse.UploadId);
                                completeMPURequest = new CompleteMultipartUploadRequest
                                {
                                    BucketName = BUCKET_NAME,
                                    Key = sKeyName,
                                    UploadId = initMPUResponse.UploadId
                                };
                                using (completeMPURequest as IDisposable)
                                {
                                    // The part ETags are taken from the stored responses in slot
                                    // order, which is ascending part number.
                                    completeMPURequest.AddPartETags(uploadPartResponses);
                                    // The result of the complete call becomes the method's return
                                    // value unless this call throws.
                                    rtVal = AmazonInvoke(sKeyName, false,
                                        objClient => objClient.CompleteMultipartUploadRequest(completeMPURequest));
                                }
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException(
                                    string.Format(
                                        "cAmazonS3.UploadMultiPartWithThreads() - Exception : {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                        sFilePath, sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count,
                                        initMPUResponse.UploadId), ex);
                                m_CurrentOperationStatus.Status = eOperationState.Error;
                                // A failed completion is mapped to an error code, and the resume
                                // data is deleted unless the thread is aborting, so the next run
                                // starts a new upload.
                                rtVal = ProcessBaseException(ex);
                                if (!(ex is ThreadAbortException))
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose(
                                        "cAmazonS3.UploadMultiPartWithThreads() : Exception Resume - abort multipart.",
                                        sFilePath, sKeyName, sFileMd5, PART_SIZE, nFileSize, uploadPartRequests.Count,
                                        initMPUResponse.UploadId);
                                    if (DeleteResumeData != null)
                                        DeleteResumeData.Invoke();
                                }
                            }

                            // Status and RunningStatus are set to Completed after the completion
                            // attempt whether or not it threw; the returned rtVal carries the
                            // actual result.
                            ExtensionMethodsClass.TryDispose(copyPartRequest);
                            copyPartRequest = null;
                            m_CurrentOperationStatus.Status = eOperationState.Completed;
                            m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                            if (Progress != null)
                                Progress(this, m_CurrentOperationStatus);
                        }
                    }

                    cGlobalSettings.oLogger.WriteLogVerbose(
                        "cAmazonS3.UploadMultiPartWithThreads() : Before exit function.", sFilePath, sKeyName, sFileMd5,
                        PART_SIZE, nFileSize, uploadPartRequests.Count, initMPUResponse.UploadId);
                    return rtVal;
                }
                catch (Exception ex)
                {
                    // Any other exception in the upload steps is logged, mapped to an error code
                    // and clears the resume data unless the thread is aborting. The method then
                    // returns that code below.
                    cGlobalSettings.oLogger.WriteLogException("cAmazonS3.UploadMultiPartWithThreads() : ", ex);
                    m_CurrentOperationStatus.Status = eOperationState.Error;
                    rtVal = ProcessBaseException(ex);
                    if (!(ex is ThreadAbortException) && DeleteResumeData != null)
                        DeleteResumeData.Invoke();
                }

                return rtVal;
            }
            catch (Exception exc)
            {
                // Catches exceptions raised outside the inner try, such as in the entry log or
                // inside the inner catch block; this path leaves the resume data in place.
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3.UploadMultiPartWithThreads() : ", exc);
                m_CurrentOperationStatus.Status = eOperationState.Error;
                rtVal = ProcessBaseException(exc);
                return rtVal;
            }
            finally
            {
                // Runs on every exit once the outer try has begun, including cancellation returns,
                // and disposes each request and response through TryDispose.
                ExtensionMethodsClass.TryDispose(initMPURequest);
                initMPURequest = null;
                ExtensionMethodsClass.TryDispose(initMPUResponse);
                initMPUResponse = null;
                ExtensionMethodsClass.TryDispose(uploadPartRequest);
                uploadPartRequest = null;
                ExtensionMethodsClass.TryDispose(uploadPartResult);
                uploadPartResult = null;
                if (StreamReader != null)
                {
                    StreamReader.Dispose();
                    StreamReader = null;
                }
                // Every part request is disposed here; the file streams attached to them were
                // already closed by their using blocks.
                uploadPartRequests.ForEach(c => ExtensionMethodsClass.TryDispose(c));
                uploadPartRequests = null;
                if (uploadPartResponses != null)
                    foreach (UploadPartResponse item in uploadPartResponses)
                        ExtensionMethodsClass.TryDispose(item);
                uploadPartResponses = null;
                completeMPURequest = null;
                if (copyPartRequest != null)
                    copyPartRequest = null;
                arrPart = null;
                allPartMd5Hash = null;
            }
        }

        #endregion
    }
}
