/*
 * Uploads one local file to S3 as a multipart upload and returns an error code that says how far
 * it got. It splits the file into part requests, then may try to resume a stored upload ID. It
 * initiates an upload with AES256 server-side encryption and sends the parts one at a time, each
 * with its own retry loop, before completing the upload with the collected part ETags. Shared
 * progress goes into m_CurrentOperationStatus and the Progress event. Per-upload state lives in a
 * cAmazonMultipartStatus whose methods AmazonInvoke runs. Resume data is read once at the start,
 * saved after each stored part, and deleted on a bad digest or a failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuareRel.Engine.Restore;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Returns AMZ_OPERATION_STARTED only if every part was stored and the complete call
        /// reported that code. Any other value is the first failure, cancellation or error code met
        /// on the way. The three resume delegates let the caller keep the S3 upload ID between
        /// runs, and any of them may be null. nNoOfRetry is the number of attempts per part: with
        /// zero or less, no part is attempted.
        /// </summary>
        public cEnums.eErrorCodes UploadMultiPart(string sFilePath, string sKeyName, string sFileMd5, long nUploadFileSize, int nUploadType, string DisplayPath, int nNoOfRetry,
            int nDelayBeforeRetryInMiliseconds, bool bVerifyMd5, Action<bool> callbackInternetStatus, Func<string> GetUploadResumeData, Action<string> SetUploadResumeData, Action DeleteResumeData)
        {
            // Every request, response, ETag slot and hash for this upload hangs off this one
            // status object, which the AmazonInvoke callbacks below read and fill.
            cAmazonMultipartStatus Status = new cAmazonMultipartStatus();
            Status.KeyName = sKeyName;

            Status.FilePath = sFilePath;
            Status.FileMd5 = sFileMd5;
            Status.m_AmazonS3 = this;

            // A missing path returns at once, before any shared progress state is touched or any
            // S3 call is made.
            if (string.IsNullOrEmpty(Status.FilePath) || !File.Exists(Status.FilePath))
            {
                return cEnums.eErrorCodes.AMZ_INVALID_FILENAME;
            }

            Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

            FileStream fsUploadStream = null;
            Status.m_InitResponse = null;
            Status.m_InitRequest = null;
            Status.m_CompleteRequest = null;
            Status.m_CompleteResponse = null;
            Status.m_UploadPartRequests = new List<UploadPartRequest>();
            Status.m_Etags = null;
            Status.m_CompleteMultipartUploadRequest = null;
            Status.m_CompleteMultipartUploadResponse = null;
            Status.PartFileSizes = new List<long>();
            Status.UploadType = new List<int>();
            Status.ReaderWriterLockSlim = new ReaderWriterLockSlim();
            CancellationTokenSource cts = new CancellationTokenSource();
            ParallelOptions options = new ParallelOptions();
            options.CancellationToken = cts.Token;
            // Parallelism is half the processor count when there is more than one processor, so 8
            // processors give 4, 3 give 1, and 1 gives 1.
            options.MaxDegreeOfParallelism = Environment.ProcessorCount > 1 ? Environment.ProcessorCount / 2 : Environment.ProcessorCount;
            Dictionary<int, Byte[]> PartMD5DigestDictionary = null;
            long[] noOfFiles = null;

            Status.FileSize = 0;
            Status.nFileProgressSize = 0;
            Status.sResumableUploadID = string.Empty;
            Status.fileHashAlgorithm = null;
            Status.sMd5 = string.Empty;
            try
            {
                Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - START File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} PartSize:{PART_SIZE}");

                try
                {
                    // The same byte count goes into the shared progress status and into the upload
                    // status. An empty file returns AMZ_FAILED here, so a zero-length file never
                    // reaches S3 through this method.
                    Status.FileSize = m_CurrentOperationStatus.TotalBytes = NativeMethodsExtensions.GetFileSize(Status.FilePath);

                    if (Status.FileSize == 0)
                    {
                        return cEnums.eErrorCodes.AMZ_FAILED;
                    }

                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - START File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} PartSize:{PART_SIZE} FileSize:{Status.FileSize}");

                    // The shared status is marked running and started before any network call. The
                    // completion step later requires RunningStatus to still be Running.
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.MP_Download;
                    m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                    m_CurrentOperationStatus.Status = eOperationState.Started;
                    m_CurrentOperationStatus.TotalFileSize = Status.FileSize;

                    // The part count of this template list sets the size of every per-part array
                    // below. Each part's PartNumber is 1-based and maps to index PartNumber - 1.
                    Status.m_UploadPartRequests = GetUploadPartRequests(BUCKET_NAME, Status.FileSize, Status.KeyName, PART_SIZE);
                    m_CurrentOperationStatus.TotalParts = Status.m_UploadPartRequests.Count;
                    if (Progress != null)
                    {
                        Progress(this, m_CurrentOperationStatus);
                    }

                    // A zeroed array of TotalParts entries seeds PartFileSizes with one 0 per part
                    // and UploadType with one 0 per part. For example, 3 parts give slots 0 to 2.
                    noOfFiles = new long[m_CurrentOperationStatus.TotalParts];

                    Status.PartFileSizes.AddRange(noOfFiles.ToList());
                    Status.UploadType.AddRange(noOfFiles.Select(t => 0).ToList());

                    // A null slot in this array marks a part that has no stored ETag. The
                    // completion step runs only when no slot is null.
                    Status.m_Etags = new UploadPartResponse[m_CurrentOperationStatus.TotalParts];
                    PartMD5DigestDictionary = new Dictionary<int, Byte[]>(m_CurrentOperationStatus.TotalParts);
                    // This running MD5 over the whole file is fed part by part as the part ETags
                    // are confirmed, in the order of the part list.
                    Status.fileHashAlgorithm = new cFileHashAlgorithm(MD5.Create());

                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - START File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count}");

                    // An empty or null result from the caller means there is no upload to resume.
                    if (GetUploadResumeData != null)
                    {
                        Status.sResumableUploadID = GetUploadResumeData();
                    }

                    if (!string.IsNullOrEmpty(Status.sResumableUploadID))
                    {
                        try
                        {
                            Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(
                                $"UploadMultiPart - START RESUME File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.sResumableUploadID}");

                            // The result is judged after the listing call. If no part requests
                            // remain and every ETag slot is filled, the status is set to started.
                            Status.Status = AmazonInvoke(Status.KeyName, false, Status.ListMultipartUploads);

                            if (Status.m_UploadPartRequests == null || Status.m_UploadPartRequests.Count <= 0)
                            {
                                if (!Status.m_Etags.Any(t => t == null))
                                {
                                    Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // If resuming throws, the stored ID is dropped and the full part list
                            // is rebuilt, so the upload continues as a fresh one from the first
                            // part.
                            Status.sResumableUploadID = string.Empty;
                            Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"cAmazonS3 - UploadMultiPart - Unable to resume", ex);
                            Status.Status = ProcessBaseException(ex);
                            Status.m_UploadPartRequests = GetUploadPartRequests(BUCKET_NAME, Status.FileSize, Status.KeyName, PART_SIZE);
                        }
                    }

                    // The status is reset to not-started here whatever the resume step produced.
                    // The initiate call below then decides it.
                    Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - Initiate File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.sResumableUploadID}");

                    // The new upload asks S3 to encrypt the object at rest with AES256. The
                    // caller's file hash and the part size go with it as object metadata.
                    Status.m_InitRequest = new InitiateMultipartUploadRequest()
                    {
                        BucketName = BUCKET_NAME,
                        Key = Status.KeyName,
                        ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256,
                    };

                    // The using only disposes the request when it implements IDisposable.
                    // Otherwise the cast yields null, and a using over null does nothing.
                    using (Status.m_InitRequest as IDisposable)
                    {
                        Status.m_InitRequest.Metadata.Add(cGlobalSettings.AWS_FILE_HASH_METADATA_NAME, Status.FileMd5);
                        Status.m_InitRequest.Metadata.Add(cGlobalSettings.AWS_ACTUAL_PART_SIZE_METADATA_NAME, PART_SIZE.ToString());

                        // Cancellation and pause are checked before each network step. A pause
                        // blocks this thread on BackupPauseObject until it is released.
                        if (cGlobalSettings.IsCancellationRequested())
                            return cEnums.eErrorCodes.BACKUP_CANCELLED;

                        if (cGlobalSettings.bIsBackupPause)
                            cGlobalSettings.BackupPauseObject.WaitOne();

                        // Initiate the upload.
                        Status.Status = AmazonInvoke(Status.KeyName, false, Status.InitiateMultipartUpload);
                    }

                    // Only AMZ_OPERATION_STARTED means the initiate step succeeded. Any other code
                    // is handed straight back to the caller.
                    if (Status.Status != cEnums.eErrorCodes.AMZ_OPERATION_STARTED)
                    {
                        return Status.Status;
                    }

                    Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

                    // From here on, m_InitResponse.UploadId is read for every part and for the
                    // complete call, so it must have been filled by the initiate step.
                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(
                        $"UploadMultiPart - Initiate Success File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}");

                    if (cGlobalSettings.IsCancellationRequested())
                        return cEnums.eErrorCodes.BACKUP_CANCELLED;

                    if (cGlobalSettings.bIsBackupPause)
                        cGlobalSettings.BackupPauseObject.WaitOne();

                    try
                    {
                        // An empty part list skips the loop and goes straight to completion with
                        // status set to started.
                        if (Status.m_UploadPartRequests.Count > 0)
                        {
                            // This flag stays set while parts are being sent and is cleared once
                            // the loop over every part has finished.
                            bIsInternetTemporarilyNotAvailable = true;

                            foreach (var uploadRequest in Status.m_UploadPartRequests)
                            {
                                Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

                                UploadPartRequest IndividualUploadRequest = null;

                                if (cGlobalSettings.IsCancellationRequested())
                                    return cEnums.eErrorCodes.BACKUP_CANCELLED;

                                if (cGlobalSettings.bIsBackupPause)
                                    cGlobalSettings.BackupPauseObject.WaitOne();

                                string sCurrentFileMd5 = string.Empty;
                                string sCurrentFileCalculatedBase64Md5 = string.Empty;

                                // Each part gets up to nNoOfRetry attempts. A success breaks out,
                                // a non-recoverable error returns, and a recoverable error waits
                                // and tries again. If the attempts run out after a recoverable
                                // error, Status is left at started and the next part begins. That
                                // part's ETag slot stays null, which later keeps the complete call
                                // from running.
                                for (int nRetryCounter = 0; nRetryCounter < nNoOfRetry; nRetryCounter++)
                                {
                                    Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                                    // Each attempt opens its own read-only handle that still lets
                                    // others read the file. The handle is closed when the attempt
                                    // ends, including on the early returns inside it.
                                    using (FileStream fsFileToUpload = new FileStream(Status.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                                    {
                                        try
                                        {
                                            #region Upload each part

                                            GC.Collect();

                                            // Each attempt builds a fresh request from the
                                            // precomputed template. It copies position, size,
                                            // number and last-part flag, and adds the PUT timeouts
                                            // from global settings.
                                            IndividualUploadRequest = new UploadPartRequest()
                                            {
                                                BucketName = uploadRequest.BucketName,
                                                Key = Status.KeyName,
                                                Timeout = cGlobalSettings.HttpWebRequestTimeoutPUT,
                                                ReadWriteTimeout = cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT,
                                                PartSize = uploadRequest.PartSize,
                                                PartNumber = uploadRequest.PartNumber,
                                                FilePosition = uploadRequest.FilePosition,
                                                IsLastPart = uploadRequest.IsLastPart
                                            };

                                            IndividualUploadRequest.UploadId = Status.m_InitResponse.UploadId;
                                            IndividualUploadRequest.InputStream = fsFileToUpload;
                                            // The stream is moved to the part's starting offset
                                            // before the request reads from it. Without this,
                                            // every part would be read from wherever the previous
                                            // attempt left the handle.
                                            fsFileToUpload.Seek(IndividualUploadRequest.FilePosition, SeekOrigin.Begin);

                                            if (cGlobalSettings.IsCancellationRequested())
                                                return cEnums.eErrorCodes.BACKUP_CANCELLED;

                                            if (cGlobalSettings.bIsBackupPause)
                                                cGlobalSettings.BackupPauseObject.WaitOne();

                                            EventHandler<StreamTransferProgressArgs> ProgressHandler = null;
                                            ProgressHandler = new EventHandler<StreamTransferProgressArgs>(AmazonUploadProgressEventCallback);
                                            // The progress handler is attached only for this one
                                            // part call and is removed right after the call
                                            // returns.
                                            IndividualUploadRequest.StreamTransferProgress += ProgressHandler;


                                            if (cGlobalSettings.IsCancellationRequested())
                                                return cEnums.eErrorCodes.BACKUP_CANCELLED;

                                            // GetMd5Hash returns one form of this part's MD5 and
                                            // fills the base64 form and the raw digest through its
                                            // ref arguments. The base64 form is sent as the
                                            // request's MD5Digest, so S3 can reject a part whose
                                            // body does not match. The raw digest is kept by part
                                            // number for the multipart ETag. With verification
                                            // off, sCurrentFileMd5 stays empty.
                                            if (bVerifyMd5)
                                            {
                                                byte[] bypartMd5Digest = null;

                                                sCurrentFileMd5 = GetMd5Hash(Status.FilePath,
                                                    IndividualUploadRequest.FilePosition, IndividualUploadRequest.PartSize, ref sCurrentFileCalculatedBase64Md5, ref bypartMd5Digest);

                                                PartMD5DigestDictionary[IndividualUploadRequest.PartNumber] = bypartMd5Digest;
                                                IndividualUploadRequest.MD5Digest = sCurrentFileCalculatedBase64Md5;
                                            }

                                            if (cGlobalSettings.IsCancellationRequested())
                                                return cEnums.eErrorCodes.BACKUP_CANCELLED;

                                            Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - UploadPart File: {Status.FilePath} Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {IndividualUploadRequest.FilePosition} ChunkSize: {IndividualUploadRequest.PartSize} Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{IndividualUploadRequest.PartNumber}");

                                            // The old response is cleared first, so the null check
                                            // below can only see a response set by this call.
                                            Status.m_PartResponse = null;
                                            // The lambda lets AmazonInvoke run the part upload
                                            // through its own client handling.
                                            // Status.PutUploadPart is what leaves the response in
                                            // m_PartResponse.
                                            Status.Status = AmazonInvoke(Status.KeyName, false, s3Client => Status.PutUploadPart(s3Client, IndividualUploadRequest));

                                            IndividualUploadRequest.StreamTransferProgress -= ProgressHandler;

                                            Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - UploadPartComplete File: {Status.FilePath} Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {IndividualUploadRequest.FilePosition} ChunkSize: {IndividualUploadRequest.PartSize} Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{IndividualUploadRequest.PartNumber}");

                                            if (Status.m_PartResponse != null)
                                            {
                                                try
                                                {
                                                    // The write lock covers the ETag array, the resume
                                                    // save and the progress update. It is released in
                                                    // the finally even if recording throws.
                                                    Status.ReaderWriterLockSlim.EnterWriteLock();

                                                    if (Status.m_Etags != null)
                                                    {
                                                        // PartNumber is 1-based, so part 1 fills slot 0.
                                                        // Only the ETag, part number, encryption method and
                                                        // response metadata are copied out of the live
                                                        // response.
                                                        Status.m_Etags[IndividualUploadRequest.PartNumber - 1] =
                                                            new UploadPartResponse
                                                            {
                                                                ETag = Status.m_PartResponse.ETag,
                                                                PartNumber = Status.m_PartResponse.PartNumber,
                                                                ServerSideEncryptionMethod = Status.m_PartResponse.ServerSideEncryptionMethod,
                                                                ResponseMetadata = Status.m_PartResponse.ResponseMetadata as ResponseMetadata
                                                            };

                                                        #region Save ResumeUploadId
                                                        if (SetUploadResumeData != null)
                                                        {
                                                            // The upload ID is saved after each stored part. A
                                                            // later run can then get it back through
                                                            // GetUploadResumeData instead of starting over.
                                                            SetUploadResumeData(Status.m_InitResponse.UploadId);
                                                        }
                                                        #endregion

                                                        // One part is counted and the operation is marked
                                                        // Partial. Listeners get the update while the write
                                                        // lock is still held.
                                                        m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded++;
                                                        m_CurrentOperationStatus.Status = eOperationState.Partial;
                                                        if (Progress != null)
                                                            Progress(this, m_CurrentOperationStatus);

                                                        // S3 returns a part's ETag as its hex MD5 in quotes,
                                                        // so the quotes are stripped before comparing with
                                                        // the locally computed hash. Only a matching part
                                                        // feeds the whole-file hash. Non-last parts update
                                                        // the running hash, and the last part produces the
                                                        // final value in sMd5.
                                                        if (sCurrentFileMd5.IsEqualTo(Status.m_PartResponse.ETag.Trim(new char[] { '"' })))
                                                        {
                                                            if (!IndividualUploadRequest.IsLastPart)
                                                            {
                                                                Status.fileHashAlgorithm.UpdateHash(Status.FilePath, IndividualUploadRequest.FilePosition, IndividualUploadRequest.PartSize);
                                                            }
                                                            else
                                                            {
                                                                Status.sMd5 = Status.fileHashAlgorithm.FinalHash(Status.FilePath, 
                                                                    IndividualUploadRequest.FilePosition, IndividualUploadRequest.PartSize);
                                                            }
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    Status.m_PartResponse = null;
                                                    Status.ReaderWriterLockSlim.SafeExitWriteLock();
                                                }
                                            }

                                            Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - UploadPartSuccess File: {Status.FilePath} Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {IndividualUploadRequest.FilePosition} ChunkSize: {IndividualUploadRequest.PartSize} Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{IndividualUploadRequest.PartNumber}");

                                            // Reaching here means the part was sent without an
                                            // exception. The status is set to started and the
                                            // retry loop ends.
                                            Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_STARTED;

                                            break;
                                            #endregion
                                        }
                                        catch (Exception ex1)
                                        {
                                            // From here on the log lines use the template
                                            // request's fields, since the per-attempt request may
                                            // not have been built when the failure happened.
                                            Trace.WriteLine(string.Concat("Error occurred for - UploadPart PartNo: ", uploadRequest.PartNumber));
                                            Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"UploadMultiPart - UploadPartFail File:{Status.FilePath}" +
                                                $" Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {uploadRequest.FilePosition} ChunkSize: {uploadRequest.PartSize}" +
                                                $" Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{uploadRequest.PartNumber}", ex1);

                                            m_CurrentOperationStatus.Status = eOperationState.Error;

                                            // A failed attempt clears this part's size and type
                                            // slots back to 0.
                                            Status.PartFileSizes[uploadRequest.PartNumber - 1] = 0;
                                            Status.UploadType[uploadRequest.PartNumber - 1] = 0;

                                            // Cancellation is never retried. A status that reads
                                            // as success or as a user cancel is turned into
                                            // AMZ_FAILED, so the caller sees a failure. For
                                            // example, a status of SUCCESS is returned as
                                            // AMZ_FAILED, while AMZ_OPERATION_NOT_STARTED is
                                            // returned unchanged.
                                            if (ex1 is OperationCanceledException)
                                            {
                                                Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"UploadMultiPart - UploadPartCancelled File:{Status.FilePath}" +
                                                $" Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {uploadRequest.FilePosition} ChunkSize: {uploadRequest.PartSize}" +
                                                $" Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{uploadRequest.PartNumber}", ex1);

                                                m_CurrentOperationStatus.Status = eOperationState.Error;

                                                if (Status.Status == cEnums.eErrorCodes.SUCCESS || Status.Status == cEnums.eErrorCodes.TASK_CANCELLED || Status.Status == cEnums.eErrorCodes.BACKUP_CANCELLED)
                                                    Status.Status = cEnums.eErrorCodes.AMZ_FAILED;
                                                return Status.Status;
                                            }

                                            bool bIsRecoverableError = false;
                                            // ProcessBaseException maps the exception to an error
                                            // code and reports through the out flag whether
                                            // another attempt makes sense.
                                            Status.Status = ProcessBaseException(ex1, out bIsRecoverableError);
                                            Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"UploadMultiPart - Retry UploadPartFail File:{Status.FilePath}" +
                                                $" Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {uploadRequest.FilePosition} ChunkSize: {uploadRequest.PartSize}" +
                                                $" Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{uploadRequest.PartNumber} {Status.Status.ToString()}", ex1);

                                            // Bad credentials end the upload at once, before the
                                            // recoverable check, so no retry is spent on them.
                                            if (Status.Status == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL)
                                            {
                                                return Status.Status;
                                            }

                                            if (bIsRecoverableError)
                                            {
                                                if (cGlobalSettings.bIsBackupPause)
                                                    cGlobalSettings.BackupPauseObject.WaitOne();

                                                if (cGlobalSettings.IsCancellationRequested())
                                                {
                                                    return cEnums.eErrorCodes.BACKUP_CANCELLED;
                                                }

                                                #region Waiting for retry
                                                // The caller's delay runs first. Then connectivity
                                                // is probed two ways: the system check, and an HTTP
                                                // request to the AWS status host. If either probe
                                                // fails, the caller is told the connection is down,
                                                // and this thread blocks until the host is reachable
                                                // again before the next attempt.
                                                if (nDelayBeforeRetryInMiliseconds > 0)
                                                {
                                                    Thread.Sleep(nDelayBeforeRetryInMiliseconds);
                                                }

                                                if (!cWin32APIs.IsInternetConnected() ||
                                                    !oInternet.IsInternetConnectedUsingHttpWebRequest(cGlobalSettings.HostToVerifyAWSRunningStatus))
                                                {
                                                    if (callbackInternetStatus != null)
                                                    {
                                                        callbackInternetStatus(false);
                                                    }

                                                    //reconnect the connection after short period of wait
                                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);

                                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);

                                                    if (callbackInternetStatus != null)
                                                    {
                                                        callbackInternetStatus(true);
                                                    }
                                                }
                                                else
                                                {
                                                    //reconnect the connection after short period of wait
                                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                                }

                                                // Status is set to started so that, if this was the
                                                // last attempt, the part loop carries on. Otherwise
                                                // the next attempt resets it to not-started.
                                                Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
                                                #endregion
                                            }
                                            else
                                            {
                                                // For a non-recoverable error other than a thread
                                                // abort, a BadDigest result deletes the stored
                                                // upload ID. The next run then starts a fresh upload
                                                // instead of resuming one whose data did not match.
                                                if (!(ex1 is ThreadAbortException))
                                                {
                                                    if (Status.Status == cEnums.eErrorCodes.AMZ_BadDigest)
                                                    {
                                                        if (DeleteResumeData != null)
                                                        {
                                                            DeleteResumeData();
                                                        }
                                                    }
                                                }

                                                return Status.Status;
                                            }
                                        }

                                        // This line is reached only after a recoverable failure,
                                        // because a success breaks out and every other failure
                                        // returns.
                                        Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - DisposeMemoryResources File: {Status.FilePath} Key: {Status.KeyName} FilePos: {fsFileToUpload.Position} UploadPart FilePos: {uploadRequest.FilePosition} ChunkSize: {uploadRequest.PartSize} Md5: {sCurrentFileMd5} Base64Md5: {sCurrentFileCalculatedBase64Md5} Retry: {nRetryCounter} FileName:{Status.FilePath} PartNo:{uploadRequest.PartNumber}");
                                    }
                                }
                            }

                            bIsInternetTemporarilyNotAvailable = false;
                        }
                        else
                        {
                            Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"UploadMultiPart - MultiPartUploadCancelled File:{Status.FilePath}" +
                            $" Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}", ex);

                        m_CurrentOperationStatus.Status = eOperationState.Error;

                        if (Status.Status == cEnums.eErrorCodes.SUCCESS || Status.Status == cEnums.eErrorCodes.TASK_CANCELLED || Status.Status == cEnums.eErrorCodes.BACKUP_CANCELLED)
                            Status.Status = cEnums.eErrorCodes.AMZ_FAILED;

                        return Status.Status;
                    }

                    // Only started moves on to completion. A not-started status left by an empty
                    // retry count, or any error code, is returned here.
                    if (Status.Status != cEnums.eErrorCodes.AMZ_OPERATION_STARTED)
                    {
                        return Status.Status;
                    }

                    Status.Status = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;

                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(
                            $"UploadMultiPart - CompleteMultipartUpload File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}");

                    // The per-part digests are put in part-number order before the multipart ETag
                    // is derived from them. With verification off, the dictionary is empty.
                    PartMD5DigestDictionary = PartMD5DigestDictionary.OrderBy(t => t.Key).ToDictionary(x => x.Key, x => x.Value);

                    Status.sMultipartETag = GetETagForMultipartUpload(PartMD5DigestDictionary.Values.ToList(), m_CurrentOperationStatus.TotalParts);

                    // The complete call is made only while the operation is still Running, the
                    // upload was initiated, and every part has an ETag. If any of these is false,
                    // the method returns not-started without completing.
                    if (m_CurrentOperationStatus.RunningStatus == eRunningOperationState.Running && Status.m_InitResponse != null && Status.m_Etags != null &&
                        !Status.m_Etags.Any(t => t == null))
                    {
                        try
                        {
                            Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(
                                $"UploadMultiPart - StartCompleteMultipartUpload File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}");

                            Status.m_CompleteMultipartUploadRequest = new CompleteMultipartUploadRequest()
                            {
                                BucketName = BUCKET_NAME,
                                Key = Status.KeyName,
                                UploadId = Status.m_InitResponse.UploadId
                            };
                            using (Status.m_CompleteMultipartUploadRequest as IDisposable)
                            {
                                // Every stored part ETag, one per slot, goes into the complete
                                // request that tells S3 to assemble the object.
                                Status.m_CompleteMultipartUploadRequest.AddPartETags(Status.m_Etags);
                                Status.Status = AmazonInvoke(Status.KeyName, false, Status.PutCompleteMultipartUpload);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed complete call is logged and mapped to an error code. Unless
                            // the thread is being aborted, the stored upload ID is deleted, so no
                            // later run tries to resume it.
                            Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"UploadMultiPart - CompleteMultipartUploadFail File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}", ex);
                            m_CurrentOperationStatus.Status = eOperationState.Error;
                            Status.Status = ProcessBaseException(ex);

                            #region Delete resume
                            if (!(ex is ThreadAbortException))
                                if (DeleteResumeData != null)
                                {
                                    DeleteResumeData();
                                }
                            #endregion
                        }

                        // The shared status is set to Completed and Progress is raised whether the
                        // complete call succeeded or fell into the catch. The returned Status is
                        // what tells the two cases apart.
                        ExtensionMethodsClass.TryDispose(Status.m_CompleteMultipartUploadResponse);
                        Status.m_CompleteMultipartUploadResponse = null;

                        m_CurrentOperationStatus.Status = eOperationState.Completed;
                        m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                        if (Progress != null)
                            Progress(this, m_CurrentOperationStatus);
                    }

                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose($"UploadMultiPart - END File: {Status.FilePath} Key: {Status.KeyName} MD5: {Status.FileMd5} FileSize:{Status.FileSize} PartSize:{PART_SIZE} NoofChunks: {Status.m_UploadPartRequests.Count} UploadId: {Status.m_InitResponse.UploadId}");

                    return Status.Status;
                }
                catch (Exception ex)
                {
                    // A failure anywhere after the size check lands here. A thread abort cancels
                    // the token source, and any other exception deletes the resume data. The
                    // method then falls through to the final return with the mapped code.
                    Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"cAmazonS3 - UploadMultiPart - Failed uploading", ex);
                    m_CurrentOperationStatus.Status = eOperationState.Error;

                    Status.Status = ProcessBaseException(ex);
                    if (ex is ThreadAbortException)
                    {
                        if (cts != null)
                            cts.Cancel();
                    }
                    else
                    {
                        if (DeleteResumeData != null)
                        {
                            DeleteResumeData();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything thrown outside the inner block is logged and mapped in the same way,
                // without touching the resume data.
                Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"cAmazonS3 - UploadMultiPart - Unexpected failure", ex);
                m_CurrentOperationStatus.Status = eOperationState.Error;

                Status.Status = ProcessBaseException(ex);
            }
            finally
            {
                // The finally runs on every path, including the early returns. It disposes the
                // init and complete request and response objects when they support disposal, then
                // drops the references.
                ExtensionMethodsClass.TryDispose(Status.m_InitRequest);
                Status.m_InitRequest = null;
                ExtensionMethodsClass.TryDispose(Status.m_InitResponse);
                Status.m_InitResponse = null;
                ExtensionMethodsClass.TryDispose(Status.m_CompleteRequest);
                Status.m_CompleteRequest = null;
                ExtensionMethodsClass.TryDispose(Status.m_CompleteResponse);
                Status.m_CompleteResponse = null;

                if (fsUploadStream != null)
                {
                    fsUploadStream.Dispose();
                    fsUploadStream = null;
                }

                Status.m_UploadPartRequests.ForEach(t => { t = null; });
                Status.m_UploadPartRequests = null;

                // Each recorded part response is disposed if it supports disposal, and then the
                // array is released.
                if (Status.m_Etags != null)
                {
                    foreach (var item in Status.m_Etags)
                    {
                        ExtensionMethodsClass.TryDispose(item);
                    }
                }

                Status.m_Etags = null;
                Status.m_CompleteMultipartUploadRequest = null;
                if (Status.m_CompleteMultipartUploadResponse != null)
                {
                    Status.m_CompleteMultipartUploadResponse = null;
                }

                cts = null;
                noOfFiles = null;
                PartMD5DigestDictionary = null;
                Status.fileHashAlgorithm = null;
            }

            // Reached only after one of the two catch blocks. The mapped error code left in Status
            // is returned.
            return Status.Status;
        }
    }
}
