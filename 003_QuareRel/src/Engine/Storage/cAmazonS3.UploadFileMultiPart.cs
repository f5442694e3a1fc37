/*
 * Uploads a local file to an S3 bucket as a multipart upload that can be resumed, and maps upload
 * failures to eErrorCodes. InitiateMultiPartFileUpload starts a new upload, or reuses a stored
 * upload id, and sends parts from the resume offset. It records each part's ETag in a ';'-joined
 * string and hands it back through ref parameters. UploadFileMultiPart needs an existing upload id
 * and passes the work to ExecuteUploadFile, which sends one part at a time from a byte offset with
 * retries, optional MD5 checks and pause or cancel checks. Both paths update the shared
 * m_CurrentOperationStatus, use bIsTransferRunning and raise Progress. ExecuteUploadFile numbers
 * its parts from the status part count, so that count must match the parts already uploaded.
 */
namespace QuareRel.Engine.Storage
{
    using Amazon.Runtime;
    using Amazon.S3;
    using Amazon.S3.Model;
    using QuareRel.Engine.Settings;
    using QuareRel.RightBackupClient;
    using static QuareRel.RightBackupClient.cEnums;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;

    public partial class cAmazonS3 : MarshalByRefObject
    {
        #region PUBLIC METHODS
        /// <summary>
        /// Builds a combined ETag from per-part hash bytes: it joins the arrays, hashes the joined
        /// bytes with the global hash helper, and appends "-" and the part count. This follows the
        /// form S3 uses for ETags of multipart objects.
        /// </summary>
        public static string GetETagForMultipartUpload(List<byte[]> HashBytesList, int TotalParts)
        {
            string ETag = string.Empty;

            List<byte> allBytesList = null;
            try
            {
                allBytesList = new List<byte>();

                // Arrays are appended in list order, and the hash covers the joined bytes, so the
                // list must be in part order to give the same result.
                HashBytesList.ForEach(x => allBytesList.AddRange(x));

                // Example: three part hashes and TotalParts 3 give the helper's hash of the joined
                // bytes followed by "-3".
                ETag = cGlobalSettings.oFileHashAlgorithm.GetMd5HashFromByteArray(allBytesList.ToArray()) + "-" + TotalParts.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, such as a null list, is only logged, and the method then returns an
                // empty string instead of throwing.
                cGlobalSettings.oLogger.WriteLogException("", ex);
            }
            finally
            {
                allBytesList = null;
            }

            return ETag;
        }

        /// <summary>
        /// This method is resposible for initiating the multipart upload, Uploading file.
        /// </summary>
        /// <param name="sFilePath">File path.</param>
        /// <param name="sKeyName">Key name.</param>
        /// <param name="sStatus">Operation status.</param>
        /// <param name="sUploadId">Upload id or null.</param>
        /// <param name="sUplodedEtagids">Etag id</param>
        /// <returns></returns>
        public eErrorCodes InitiateMultiPartFileUpload(string sFilePath, string sKeyName, ref string sStatus, ref string sUploadId,
            ref string sUplodedEtagids, ref long FileSizeUploaded, Action<bool> callbackInternetStatus,
            Func<string> GetUploadResumeData)
        {
            eErrorCodes nError = eErrorCodes.AMZ_OPERATION_NOT_STARTED;
            // An anonymous method cannot capture ref parameters, so the delegate works on these
            // local copies and the finally block writes them back.
            string sTempUploadId = sUploadId, sTempUplodedEtagids = sUplodedEtagids;

            try
            {
                // This return is inside the try, so the finally block still runs and writes back
                // the unchanged upload id and ETag list.
                if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath))
                    return eErrorCodes.AMZ_INVALID_FILENAME;
                
                // A fresh status object is created so the part count and percent for this upload
                // start from zero. The loop and the progress handler below both update this shared
                // instance.
                this.m_CurrentOperationStatus = new structOperationStatus();

                long nFileSizeUploaded = 0;
                // The delegate runs against the client that AmazonInvoke supplies, and
                // AmazonInvoke's return code becomes nError.
                nError = AmazonInvoke(sKeyName, false, new Func<AmazonS3Client, eErrorCodes>(delegate(AmazonS3Client aS3)
                {
                    FileStream hCurrentFileStream = null;

                    /// Step 1: initialize
                    using (hCurrentFileStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        bool bNewUploadStarted = false;
                        // With no stored upload id, a new multipart upload is started and its id
                        // is kept. Otherwise the stored id is reused to resume.
                        if (string.IsNullOrEmpty(sTempUploadId))
                        {
                            InitiateMultipartUploadRequest hInitiateRequest = new InitiateMultipartUploadRequest
                            {
                                BucketName = this.BUCKET_NAME,
                                Key = sKeyName,
                            };

                            InitiateMultipartUploadResponse hInitiateResponse = aS3.InitiateMultipartUpload(hInitiateRequest);
                            sTempUploadId = hInitiateResponse.UploadId;
                            // The flag skips the offset lookup below, so a newly started upload
                            // always begins at byte 0.
                            bNewUploadStarted = true;
                        }

                        //// Step 2: upload parts.
                        if (PART_SIZE <= 0)
                            PART_SIZE = cGlobalSettings.CHUNK_SIZE;

                        // The total length is taken from this first stream. The parts themselves
                        // are read from the second stream opened below.
                        long contentLength = hCurrentFileStream.Length;
                        long filePosition = 0;

                        if (!bNewUploadStarted)
                        {
                            // When resuming, the start offset comes from the global helper, which
                            // works it out from the stored ETag list and the part size.
                            filePosition = cGlobalSettings.GetUploadedFileSizeFromEtags(sTempUplodedEtagids, PART_SIZE);
                        }

                        // A second read handle is opened on the same file, and every part is read
                        // from it. FileShare.Read lets both handles stay open at once.
                        using (hCurrentFileStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // FileSizeUploaded is later set from this value, so the caller
                            // receives the offset where this call began, not the bytes sent during
                            // the call.
                            nFileSizeUploaded = filePosition;
                            while (filePosition < contentLength)
                            {
                                // The part number is the count of stored ETags plus one. For
                                // example, "e1;e2" gives part 3 and an empty list gives part 1.
                                // Each success appends one ETag, so the number rises by one on
                                // each pass.
                                UploadPartRequest uploadRequest = new UploadPartRequest
                                {
                                    BucketName = BUCKET_NAME,
                                    Key = sKeyName,
                                    UploadId = sTempUploadId,
                                    PartNumber = (!string.IsNullOrEmpty(sTempUplodedEtagids)) ? sTempUplodedEtagids.Split(';').Count() + 1 : 1,
                                    PartSize = PART_SIZE,
                                    FilePosition = filePosition,
                                    InputStream = hCurrentFileStream,
                                    Timeout = cGlobalSettings.HttpWebRequestTimeoutPUT,
                                    ReadWriteTimeout = cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT
                                };

                                // This inline handler copies the SDK's transfer progress into the
                                // shared status. Unlike UploadPartProgressEventCallback, it does
                                // not check bIsTransferRunning.
                                uploadRequest.StreamTransferProgress += new EventHandler<StreamTransferProgressArgs>(delegate(object sender, StreamTransferProgressArgs me)
                                {
                                    try
                                    {
                                        // If the status object is null, the event is dropped
                                        // instead of throwing.
                                        if (this.m_CurrentOperationStatus == null)
                                            return;

                                        // Process event. 
                                        this.m_CurrentOperationStatus.PercentDone = me.PercentDone;
                                        this.m_CurrentOperationStatus.TotalBytes = me.TotalBytes;
                                        this.m_CurrentOperationStatus.TransferredBytes = me.TransferredBytes;

                                        // Listeners receive a separate object built from the
                                        // status, not the shared instance that later events keep
                                        // changing.
                                        structOperationStatus hClonedOperationStatus = new structOperationStatus(this.m_CurrentOperationStatus);

                                        if (this.Progress != null)
                                            this.Progress(this, hClonedOperationStatus);
                                    }
                                    catch (Exception ex)
                                    {
                                        cGlobalSettings.oLogger.WriteLog("" + ex.Message, false);
                                    }
                                });


                                cGlobalSettings.oLogger.WriteLogVerbose("", new object[] { sFilePath, sKeyName, hCurrentFileStream.Position, filePosition, PART_SIZE });
                                // The stream is moved back to the part's offset whenever its
                                // position has drifted, so each part starts reading at the right
                                // byte.
                                if (hCurrentFileStream.Position != filePosition)
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose("", new object[] { sFilePath, sKeyName, hCurrentFileStream.Position, filePosition, PART_SIZE });
                                    hCurrentFileStream.Position = filePosition;
                                }
                                // UploadPartProgressEventCallback only passes on progress while
                                // this flag is true.
                                this.bIsTransferRunning = true;

                                // Upload part and add response to our list.
                                UploadPartResponse up1Response = aS3.UploadPart(uploadRequest);

                                // ETags are appended in upload order. The part-number calculation
                                // and the resume offset both count the entries in this string.
                                if (string.IsNullOrEmpty(sTempUplodedEtagids))
                                {
                                    sTempUplodedEtagids = up1Response.ETag;
                                }
                                else
                                {
                                    sTempUplodedEtagids = sTempUplodedEtagids + ";" + up1Response.ETag;
                                }
                                
                                // After each part, the upload id is handed to the setResumeData
                                // callback, if one is set, so an interrupted run can resume the
                                // same upload.
                                if (this.setResumeData != null)
                                    this.setResumeData(sTempUploadId);

                                // The position advances by a full PART_SIZE, and the loop ends
                                // once it reaches or passes the file length.
                                filePosition += PART_SIZE;

                                // Finish uploading.
                                this.m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded = sTempUplodedEtagids.Split(';').Count();
                                // The percent is reset so the next part's progress starts from
                                // zero. The part count is set from the number of stored ETags.
                                this.m_CurrentOperationStatus.PercentDone = 0;
                                this.m_CurrentOperationStatus.Status = eOperationState.Partial;

                                // Here the live status instance is passed to Progress, not a copy.
                                if (this.Progress != null)
                                    this.Progress(this, this.m_CurrentOperationStatus);
                            }
                        }
                    }

                    return eErrorCodes.SUCCESS;
                }));
                // This line runs only when AmazonInvoke returned without throwing. On an
                // exception, FileSizeUploaded keeps its old value.
                FileSizeUploaded = nFileSizeUploaded;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("", ex);
                // The base exception handler turns the exception into the error code returned. The
                // status is then marked as an error and not running, and Progress is raised.
                nError = this.ProcessBaseException(ex);

                this.m_CurrentOperationStatus.Status = eOperationState.Error;
                this.m_CurrentOperationStatus.RunningStatus = eRunningOperationState.NotRunning;

                if (this.Progress != null)
                    this.Progress(this, this.m_CurrentOperationStatus);
            }
            finally
            {
                // The upload id and ETags are written back even after a failure, so the caller
                // still has what it needs to resume.
                sUploadId = sTempUploadId;
                sUplodedEtagids = sTempUplodedEtagids;
            }
            return nError;
        }

        /// <summary>
        ///  This method is resposible for uploading file.
        /// </summary>
        /// <param name="sFilePath">File path.</param>
        /// <param name="sKeyName">Key name.</param>
        /// <param name="sStatus">Operation status.</param>
        /// <param name="sUploadId">Upload id or null.</param>
        /// <param name="sUplodedEtagids">Etag id</param>
        /// <returns></returns>
        public eErrorCodes UploadFileMultiPart(string sFilePath, string sKeyName, ref string sStatus, ref string sUploadId,
            ref string sUplodedEtagids, bool bVerifyMd5, int nNoOfRetry, int nDelayBeforeRetryInMiliseconds,
            long nFilePartUploadedSize, Action<bool> callbackInternetStatus, Action<string> SetUploadResumeData, Action DeleteResumeData)
        {
            // The path is checked before any network work. A missing or empty path returns
            // AMZ_INVALID_FILENAME.
            if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath))
                return eErrorCodes.AMZ_INVALID_FILENAME;

            // This method never starts an upload. Without an upload id from an earlier start, it
            // fails at once with AMZ_FAILED.
            if (string.IsNullOrEmpty(sUploadId))
                return eErrorCodes.AMZ_FAILED;

            eErrorCodes nError = eErrorCodes.AMZ_FAILED;
            long TotalFileSizeUploaded = 0;
            decimal nFilePartsCount = 0;
            // These are local copies, because the delegate below cannot capture ref parameters.
            // The finally block writes them back.
            string sTempStatus = sStatus, sTempUploadId = sUploadId, sTempUploadedEtagIds = sUplodedEtagids;
            try
            {
                nError = AmazonInvoke(sKeyName, false, new Func<AmazonS3Client, eErrorCodes>(delegate(AmazonS3Client aS3)
                {
                    /// Collecting parts upload response for verifying md5.
                    List<UploadPartResponse> partResponses = new List<UploadPartResponse>();

                    // The file size is read when the delegate runs. The partResponses list is
                    // created for each call and is not used after it returns.
                    return this.ExecuteUploadFile(aS3, sFilePath, sKeyName, ref sTempStatus, ref sTempUploadId, ref sTempUploadedEtagIds,
                        nFilePartUploadedSize, new FileInfo(sFilePath).Length, ref partResponses, bVerifyMd5, nNoOfRetry, nDelayBeforeRetryInMiliseconds,
                        callbackInternetStatus, SetUploadResumeData, DeleteResumeData);
                }));
            }
            finally
            {
                // There is no catch here, so an exception propagates to the caller, but the
                // status, upload id and ETags are still written back first.
                sStatus = sTempStatus;
                sUploadId = sTempUploadId;
                sUplodedEtagids = sTempUploadedEtagIds;                
            }

            // CurrentOperation is cleared only on a normal return, because an exception skips this
            // line.
            this.m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
            return nError;
        }
        #endregion

        #region PRIVATE SUB FUNCTIONS
        /// <summary>
        /// Sends the parts of the file from nFilePartUploadedSize to nFileSize one at a time. Each
        /// part is retried up to nNoOfRetry times, and the loop stops at the first part that fails.
        /// It returns SUCCESS only when every remaining part was uploaded.
        /// </summary>
        private eErrorCodes ExecuteUploadFile(AmazonS3Client aS3, string sFilePath, string sKeyName, ref string sStatus, ref string sTempUploadId,
            ref string sTempUploadedEtagIds, long nFilePartUploadedSize, long nFileSize, ref List<UploadPartResponse> partResponses, bool bVerifyMd5, int nNoOfRetry,
            int nDelayBeforeRetryInMiliseconds, Action<bool> callbackInternetStatus, Action<string> SetUploadResumeData, Action DeleteResumeData)
        {
            eErrorCodes nError = eErrorCodes.AMZ_FAILED;
            // The position starts at the caller's offset, and the stream is moved there below so
            // the first read matches it.
            long filePosition = nFilePartUploadedSize;
            FileStream hCurrentFileStream = null;
            UploadPartRequest uploadRequest = null;
            UploadPartResponse up1Response = null;
            string md5Digest = string.Empty;
            string sMd5Hash = string.Empty;
            try
            {
                // Create filestream.
                using (hCurrentFileStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (nFilePartUploadedSize > 0)
                    {
                        hCurrentFileStream.Seek(nFilePartUploadedSize, SeekOrigin.Begin);
                    }

                    //An id for this part.
                    //The part number must be an integer between 1 and 10000, inclusive.
                    int part = Convert.ToInt32(this.m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded) + 1;

                    // Part numbers continue from the status part count, so after 3 parts the next
                    // part is 4. The loop runs until the position reaches the file size.
                    while (filePosition < nFileSize)
                    {
                        // nError is reset for each part, so a cancel break leaves AMZ_FAILED and
                        // this method does not report success.
                        nError = eErrorCodes.AMZ_FAILED;
                        if (cGlobalSettings.IsCancellationRequested(false))
                            break;

                        // While a backup pause is set, the thread blocks on the shared wait object
                        // until it is signalled.
                        if (cGlobalSettings.bIsBackupPause)
                            cGlobalSettings.BackupPauseObject.WaitOne();

                        long bytesRemaining = Convert.ToInt64(nFileSize - filePosition);
                        // Each part is PART_SIZE bytes except the last one. For example, a 25 MB
                        // file with 10 MB parts at offset 20 MB sends 5 MB.
                        long bytesToUpload = (bytesRemaining < this.PART_SIZE) ? bytesRemaining : this.PART_SIZE;

                        // If nNoOfRetry is zero or less, no attempt is made, nError stays
                        // AMZ_FAILED, and the outer loop stops.
                        for (int nRetryConnection = 0; nRetryConnection < nNoOfRetry; nRetryConnection++)
                        {
                            GC.Collect();

                            if (cGlobalSettings.IsCancellationRequested(false))
                                break;

                            if (cGlobalSettings.bIsBackupPause)
                                cGlobalSettings.BackupPauseObject.WaitOne();

                            try
                            {
                                uploadRequest = null;
                                // The `as IDisposable` cast gives null when the request is not
                                // disposable, and a using block on null does nothing.
                                using ((uploadRequest = new UploadPartRequest
                                {
                                    BucketName = this.BUCKET_NAME,
                                    Key = sKeyName,
                                    UploadId = sTempUploadId,
                                    PartNumber = part,
                                    PartSize = bytesToUpload,
                                    FilePosition = filePosition,
                                    InputStream = hCurrentFileStream,
                                    Timeout = cGlobalSettings.HttpWebRequestTimeoutPUT,
                                    ReadWriteTimeout = cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT
                                }) as IDisposable)
                                {
                                    // The named handler ignores events while bIsTransferRunning is
                                    // false, so events that arrive after an attempt ends do not
                                    // change the status.
                                    uploadRequest.StreamTransferProgress += new
                                        EventHandler<StreamTransferProgressArgs>(this.UploadPartProgressEventCallback);

                                    if (bVerifyMd5 == true)
                                    {
                                        byte[] hFilePartHash = null;
                                        // The MD5 is computed over exactly this part's byte range
                                        // and sent as the part's digest, so S3 can reject a
                                        // mismatch. That rejection, BadDigest, is handled in the
                                        // catch below.
                                        sMd5Hash = GetMd5Hash(sFilePath, filePosition, bytesToUpload, ref md5Digest, ref hFilePartHash);
                                        uploadRequest.MD5Digest = md5Digest;
                                    }

                                    // Breaking out here leaves nError as AMZ_FAILED, which also
                                    // ends the outer part loop.
                                    if (cGlobalSettings.IsCancellationRequested(false))
                                        break;

                                    if (cGlobalSettings.bIsBackupPause)
                                        cGlobalSettings.BackupPauseObject.WaitOne();

                                    cGlobalSettings.oLogger.WriteLogVerbose("Upload file with following details : ", new object[] { 
                                        sFilePath, sKeyName, hCurrentFileStream.Position, filePosition, bytesToUpload, sMd5Hash, md5Digest });

                                    // A failed attempt may have read part of the stream, so the
                                    // position is moved back to the part's offset before each try.
                                    if (hCurrentFileStream.Position != filePosition)
                                    {
                                        cGlobalSettings.oLogger.WriteLogVerbose("Upload file - Position is not equal to file position, Now setting uploading position to : ", new object[] { 
                                            sFilePath, sKeyName, hCurrentFileStream.Position, filePosition, bytesToUpload, sMd5Hash, md5Digest });

                                        hCurrentFileStream.Position = filePosition;
                                    }

                                    this.bIsTransferRunning = true;
                                    using ((up1Response = aS3.UploadPart(uploadRequest)) as IDisposable)
                                    {
                                        // The needed fields are copied into a new response object
                                        // before the original is disposed at the end of the using
                                        // block.
                                        UploadPartResponse hUploadedPartResponse = new UploadPartResponse()
                                        {
                                            ETag = up1Response.ETag,
                                            PartNumber = up1Response.PartNumber,
                                            ServerSideEncryptionMethod = up1Response.ServerSideEncryptionMethod,
                                            ResponseMetadata = up1Response.ResponseMetadata
                                        };

                                        partResponses.Add(hUploadedPartResponse);

                                        // Finish uploading.
                                        this.m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded++;
                                        // The part count rises by one per uploaded part. The next
                                        // call's starting part number depends on it.
                                        this.m_CurrentOperationStatus.PercentDone = 0;
                                        this.m_CurrentOperationStatus.Status = eOperationState.Partial;

                                        // Each ETag is joined to the list with ';' between
                                        // entries, as in InitiateMultiPartFileUpload.
                                        sTempUploadedEtagIds = string.IsNullOrEmpty(sTempUploadedEtagIds) ? up1Response.ETag : sTempUploadedEtagIds + ";" + up1Response.ETag;
                                        // This raises Progress with the live status instance, not
                                        // a copy.
                                        if (this.Progress != null)
                                            this.Progress(this, this.m_CurrentOperationStatus);

                                        // The upload id is handed to the caller's resume callback
                                        // after each successful part.
                                        if (SetUploadResumeData != null)
                                            SetUploadResumeData(sTempUploadId);
                                    }
                                }

                                /// Successfully uploaded.
                                nError = eErrorCodes.SUCCESS;
                                // A success ends the retry loop at once, so the delay below is
                                // skipped.
                                break;
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException(string.Format("You opt for not upload file<InnerException> : {0}", sStatus), ex);
                                this.m_CurrentOperationStatus.Status = eOperationState.Error;

                                bool bHasToCheckAWSStatus = false;
                                // The out flag tells whether the error calls for checking
                                // connectivity and retrying, or whether retrying should stop.
                                nError = this.ProcessBaseException(ex, out bHasToCheckAWSStatus);

                                // With invalid credentials, the retries stop and the code is
                                // returned through the outer loop.
                                if (nError == eErrorCodes.AMZ_INVALID_CREDENTIAL)
                                    break;

                                if (bHasToCheckAWSStatus)
                                {
                                    // Cancellation returns straight away, and the finally blocks
                                    // still clear the request, reset bIsTransferRunning and drop
                                    // the stream reference.
                                    if (cGlobalSettings.IsCancellationRequested(false))
                                        return nError;
                                    if (cGlobalSettings.bIsBackupPause)
                                        cGlobalSettings.BackupPauseObject.WaitOne();

                                    /// Check AWS Running Status.
                                    if (!cWin32APIs.IsInternetConnected() || !this.oInternet.IsInternetConnectedUsingHttpWebRequest(cGlobalSettings.HostToVerifyAWSRunningStatus))
                                    {
                                        // When the machine or the status host cannot be reached,
                                        // the caller is told the connection is down, and the
                                        // thread waits until it is back before retrying.
                                        if (callbackInternetStatus != null)
                                            callbackInternetStatus(false);

                                        Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                        cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);

                                        if (callbackInternetStatus != null)
                                            callbackInternetStatus(true);
                                    }
                                    else
                                    {
                                        // When the connection looks fine, the code only waits the
                                        // fixed retry period and then tries again.
                                        Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    }
                                }
                                else
                                {
                                    // Errors that are not transient end the retries for this part.
                                    // Only an S3 BadDigest code, compared without regard to case,
                                    // gets extra handling.
                                    Action<AmazonS3Exception> doSomething = new Action<AmazonS3Exception>(delegate(AmazonS3Exception KnownError)
                                    {
                                        /// CRC Exception.
                                        if (KnownError.ErrorCode.ToLower() == "BadDigest".ToLower())
                                        {
                                            // On BadDigest, the resume data is deleted through the
                                            // caller's callback, so a later run does not resume
                                            // from it.
                                            if (DeleteResumeData != null)
                                                DeleteResumeData();
                                        }
                                    });

                                    // The S3 error may be the exception itself or its inner
                                    // exception, so both are checked.
                                    if (ex is AmazonS3Exception)
                                        doSomething(ex as AmazonS3Exception);
                                    else if (ex.InnerException != null && ex.InnerException is AmazonS3Exception)
                                        doSomething(ex.InnerException as AmazonS3Exception);

                                    break;
                                }
                            }
                            finally
                            {
                                uploadRequest = null;
                                // Clearing the flag after every attempt makes
                                // UploadPartProgressEventCallback ignore any progress events that
                                // come in late.
                                this.bIsTransferRunning = false;
                            }

                            // After a failed attempt that is retried, the thread waits the
                            // caller's delay, if it is above zero, before the next try.
                            if (nDelayBeforeRetryInMiliseconds > 0)
                                Thread.Sleep(nDelayBeforeRetryInMiliseconds);
                        }

                        // If the retries end without success, the whole upload stops, and this
                        // part's error code is returned.
                        if (nError != eErrorCodes.SUCCESS)
                            break;

                        // Increment data offset and part.
                        filePosition += bytesToUpload;
                        // The offset moves by the bytes actually sent, so a short last part brings
                        // it exactly to nFileSize.
                        part = part + 1;
                    }
                }
                
                if (this.m_CurrentOperationStatus.RunningStatus == eRunningOperationState.Stop)
                    return nError;
            }
            catch (Exception ex)
            {
                // This catches failures outside a single attempt, such as the file not opening.
                // The message is put in sStatus and the code comes from the base handler.
                sStatus = ex.Message;
                cGlobalSettings.oLogger.WriteLogException(string.Format("You opt for not upload file : {0}", sStatus), ex);
                this.m_CurrentOperationStatus.Status = eOperationState.Error;
                nError = this.ProcessBaseException(ex);
            }
            finally
            {
                hCurrentFileStream = null;
                uploadRequest = null;

                if (up1Response != null)
                {
                    up1Response = null;
                }
            }

            return nError;
        }

        /// <summary>
        /// Maps an exception to an error code. Unmatched types, error codes and statuses give
        /// AMZ_FAILED.
        /// </summary>
        private eErrorCodes ProcessException(System.Exception ex)
        {
            eErrorCodes nError = eErrorCodes.AMZ_FAILED;
            try
            {
                Type eType = ex.GetType();
                // The check is on exact type equality, so a subclass of AmazonS3Exception or
                // WebException is not matched and falls through to AMZ_FAILED.
                if (eType == typeof(AmazonS3Exception))
                {
                    AmazonS3Exception aex = (AmazonS3Exception)ex;

                    // The S3 error codes are compared without regard to case and are checked
                    // before the HTTP status codes.
                    if (aex.ErrorCode.ToLower() == ("InvalidAccessKeyId").ToLower())
                    {
                        nError = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                    }
                    else if (aex.ErrorCode.ToLower() == ("InvalidObjectState").ToLower())
                    {
                        // InvalidObjectState is mapped to the same code as an invalid access key.
                        nError = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                    }
                    else if (aex.ErrorCode.ToLower() == "NoSuchBucket".ToLower())
                    {
                        /// Bucket does not exist.
                        nError = eErrorCodes.AMZ_BUCKET_NOT_EXIST;
                    }
                    else if (aex.ErrorCode.ToLower() == "NoSuchKey".ToLower())
                    {
                        /// Key does not exist.
                        nError = eErrorCodes.AMZ_INVALID_KEY;
                    }
                    else if (aex.StatusCode == HttpStatusCode.Forbidden)
                    {
                        // An HTTP status is used only when none of the named S3 error codes
                        // matched.
                        nError = eErrorCodes.AMZ_FORBIDDEN;
                    }
                    else if (aex.StatusCode == HttpStatusCode.NotFound)
                    {
                        nError = eErrorCodes.AMZ_FAILED;
                    }
                    else if (aex.StatusCode == HttpStatusCode.BadRequest)
                    {
                        nError = eErrorCodes.AMZ_BAD_REQUEST;
                    }
                }
                else if (eType == typeof(WebException))
                {
                    // Only connect failure, timeout and name-resolution failure get their own
                    // codes. Any other WebException status gives AMZ_FAILED.
                    WebExceptionStatus Status = ((WebException)ex).Status;
                    if (Status == WebExceptionStatus.ConnectFailure)
                        nError = eErrorCodes.AMZ_CONNECTION_FAILED;
                    else if (Status == WebExceptionStatus.Timeout)
                        nError = eErrorCodes.AMZ_TIMEOUT;
                    else if (Status == WebExceptionStatus.NameResolutionFailure)
                        nError = eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE;
                }
            }
            catch (Exception ex1)
            {
                // A failure here, such as a null exception or a null error code, is logged, and
                // AMZ_FAILED is returned.
                cGlobalSettings.oLogger.WriteLog("" + ex1.Message, false);
            }

            return nError;
        }

        /// <summary>
        /// Handles progress events for each attempt in ExecuteUploadFile. It copies the byte counts
        /// and percent into the shared status.
        /// </summary>
        private void UploadPartProgressEventCallback(object sender, StreamTransferProgressArgs e)
        {
            try
            {
                // Events are dropped when there is no status, or when no attempt is running, which
                // is after the retry loop's finally block has cleared bIsTransferRunning.
                if (this.m_CurrentOperationStatus == null || !this.bIsTransferRunning)
                    return;

                // Process event
                this.m_CurrentOperationStatus.PercentDone = e.PercentDone;
                this.m_CurrentOperationStatus.TotalBytes = e.TotalBytes;
                this.m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
                // Listeners receive a separate object built from the status, not the shared
                // instance that the upload loop keeps changing.
                structOperationStatus hClonedOperationStatus = new structOperationStatus(this.m_CurrentOperationStatus);

                if (this.Progress != null)
                    this.Progress(this, hClonedOperationStatus);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog("" + ex.Message, false);
            }
        }
        #endregion
    }
}
