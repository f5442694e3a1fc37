/*
 * Uploads a whole local file to S3 as one encrypted PutObject, computes MD5 sums for upload parts,
 * and downloads an object by its hash key into a local file, resuming from the bytes already on
 * disk. Upload and download both report progress through the shared m_CurrentOperationStatus and
 * the Progress event. The StartTimerForCheckingStreamTransfer flag gates every progress handler
 * here: it is raised just before a transfer and cleared in finally blocks, so late SDK events are
 * ignored. Downloads finish by hashing the written file and comparing it with the server ETag, the
 * object metadata or the caller's hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.S3.Model;
using Amazon.S3;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Scanner;


namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        #region S3 Operations

        #region S3 Upload

        /// <summary>
        /// Hashes the byte range that uploadRequest describes (FilePosition, PartSize) and appends
        /// the raw digest to md5SumsBytes, so the list order matches the order of calls. Callers
        /// must invoke it once per part in part order if the list is later combined. hashFilePath
        /// is passed through by ref, so GetMd5Hash can set or reuse it across calls.
        /// </summary>
        private void ComputePartMd5(string filePath, QuareRel.RightBackupClient.cEnums.eErrorCodes iFetchMd5SumFromS3File, UploadPartRequest uploadRequest, List<byte[]> md5SumsBytes, ref string hashFilePath)
        {
            byte[] partMd5Bytes = null;
            // GetMd5Hash returns the hex string and fills partMd5Bytes through the ref argument;
            // only the bytes are kept, and the string is used just for logging.
            string partMd5 = this.GetMd5Hash(filePath, uploadRequest.FilePosition, uploadRequest.PartSize, ref hashFilePath, ref partMd5Bytes);
            md5SumsBytes.Add(partMd5Bytes);
            // Per-part details are logged only when the caller's earlier attempt to fetch the MD5
            // list from S3 did not succeed.
            if (iFetchMd5SumFromS3File != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Part md5 [{0}] position:{1} size:{2} hash file:{3} md5:{4}", new object[] { filePath, uploadRequest.FilePosition, uploadRequest.PartSize, hashFilePath, partMd5 });
            }
        }

        /// <summary>
        /// Sends the file in one PutObject with AES256 server-side encryption and returns SUCCESS,
        /// AMZ_SUCCESS_BUTMD5NOTMATCH when verifyMd5 finds a differing ETag, or AMZ_FAILED for an
        /// empty file. It writes into the existing m_CurrentOperationStatus without creating it, so
        /// that object must already be set before the call. SDK exceptions are not caught here and
        /// reach the caller after the finally block disposes the request and response.
        /// </summary>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes UploadCompleteFile(string objectToWrite, string key, string md5Hash, List<KeyValuePair<string, string>> metaDatas, bool verifyMd5)
        {

            AmazonS3Client s3AmzClient = null;
            PutObjectRequest putRequest = null;
            FileStream fs = null;
            PutObjectResponse uploadResponse = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes uploadResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_FAILED;
            try
            {
                long fileSize = NativeMethodsExtensions.GetFileSize(objectToWrite);
                // An empty file returns at once, before any status change or Progress event.
                if (fileSize == 0)
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_FAILED;

                m_CurrentOperationStatus.CurrentOperation = OperationNames.CF_Upload;
                m_CurrentOperationStatus.Status = eOperationState.Started;
                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                m_CurrentOperationStatus.TotalFileSize = fileSize;
                m_CurrentOperationStatus.TotalParts = 1;
                // The live status object is passed here, while the stream handler below passes a
                // copy.
                if (Progress != null) Progress(this, m_CurrentOperationStatus);

                s3AmzClient = this.S3Client;
                using (fs = new FileStream(objectToWrite, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    putRequest = new PutObjectRequest()
                    {
                        BucketName = BUCKET_NAME,
                        InputStream = fs,
                        Key = key,
                        ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256,
                        Timeout = QuareRel.Engine.Settings.cGlobalSettings.HttpWebRequestTimeoutPUT,
                        ReadWriteTimeout = QuareRel.Engine.Settings.cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT
                    };

                    using (putRequest as IDisposable)
                    {
                        EventHandler<Amazon.Runtime.StreamTransferProgressArgs> streamTransferProgress = null;
                        try
                        {
                            // The lambda is kept in a variable so that the same delegate instance
                            // can be unsubscribed both after the response and in the finally
                            // block.
                            streamTransferProgress = (sender, e) =>
                            {
                                try
                                {
                                    // Events arriving before the flag is raised or after it is
                                    // cleared are dropped.
                                    if (m_CurrentOperationStatus == null || this.StartTimerForCheckingStreamTransfer == false)
                                    {
                                        return;
                                    }

                                    m_CurrentOperationStatus.PercentDone = e.PercentDone;
                                    m_CurrentOperationStatus.TotalBytes = e.TotalBytes;
                                    m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
                                    // Subscribers get a snapshot, so later writes to
                                    // m_CurrentOperationStatus do not change a status they already
                                    // received.
                                    structOperationStatus m_Status = new structOperationStatus(m_CurrentOperationStatus);
                                    if (this.Progress != null)
                                    {
                                        this.Progress(this, m_Status);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLog(String.Format("StreamTransferProgress:{0}", ex.Message), false);
                                }
                            };

                            putRequest.StreamTransferProgress += streamTransferProgress;
                            // The flag is raised only after the handler is attached; the finally
                            // block clears it whatever the outcome.
                            this.StartTimerForCheckingStreamTransfer = true;

                            // The upload header value is built from md5Hash and the file
                            // extension, for example ".bak" for "x.bak" and an empty string when
                            // the name has no extension.
                            putRequest.Headers[cConstants.HEADER_S3_UPLOAD_KEY] = string.Format(cConstants.HEADER_S3_UPLOAD_VALUE_FORMAT, md5Hash, Path.HasExtension(objectToWrite) ? Path.GetExtension(objectToWrite) : string.Empty);
                            putRequest.ContentType = cConstants.S3_UPLOAD_CONTENT_TYPE;
                            putRequest.Metadata.Add(cConstants.HEADER_S3_MD5_METADATA_KEY, md5Hash);
                            putRequest.Headers[cConstants.HEADER_S3_EXTRA_KEY] = cConstants.HEADER_S3_EXTRA_VALUE;

                            if (metaDatas != null)
                            {
                                // Caller metadata is added after the MD5 entry, and any key listed
                                // in MetaDatasToIgnoreFromSet is skipped.
                                metaDatas.ForEach(x =>
                                {
                                    if (!MetaDatasToIgnoreFromSet.Contains(x.Key))
                                        putRequest.Metadata.Add(x.Key, x.Value);
                                });
                            }

                            uploadResponse = s3AmzClient.PutObject(putRequest);
                            using (uploadResponse as IDisposable)
                            {
                                // Unsubscribing before the completion status is set keeps a late
                                // stream event from overwriting PercentDone after the Completed
                                // report.
                                putRequest.StreamTransferProgress -= streamTransferProgress;
                                streamTransferProgress = null;

                                if (verifyMd5)
                                {
                                    string eTag = uploadResponse.ETag;
                                    if (!string.IsNullOrEmpty(eTag))
                                    {
                                        // S3 returns the ETag quoted and may use a different case,
                                        // so "\"AB12\"" becomes "ab12" before the comparison;
                                        // md5Hash must therefore be lowercase hex without quotes
                                        // to match.
                                        eTag = eTag.ToLower();
                                        eTag = eTag.Trim('\"');
                                    }

                                    uploadResult = eTag == md5Hash ? QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS : QuareRel.RightBackupClient.cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH;
                                }
                                else
                                {
                                    uploadResult = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                                }

                                m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded = 1;
                                m_CurrentOperationStatus.PercentDone = 0;
                                m_CurrentOperationStatus.Status = eOperationState.Completed;
                                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                                if (Progress != null) Progress(this, m_CurrentOperationStatus);
                            }
                        }
                        finally
                        {
                            // Removing a handler that is already detached or null is a no-op for a
                            // C# event, so repeating the removal here is harmless.
                            putRequest.StreamTransferProgress -= streamTransferProgress;
                            streamTransferProgress = null;
                            this.StartTimerForCheckingStreamTransfer = false;
                            putRequest.StreamTransferProgress -= new EventHandler<Amazon.Runtime.StreamTransferProgressArgs>(putRequest_StreamTransferProgress);
                        }
                    }
                }

                return uploadResult;
            }
            finally
            {
                // The outer finally disposes the request and response again even if an exception
                // left the inner using blocks early.
                if (putRequest != null)
                {
                    ExtensionMethodsClass.TryDispose(putRequest);
                    putRequest = null;
                }

                if (uploadResponse != null)
                {
                    ExtensionMethodsClass.TryDispose(uploadResponse);
                    uploadResponse = null;
                }

            }

        } 

        #endregion
        #region S3 Download

        /// <summary>
        /// Issues a GetObject only to read ContentLength, calls onResponse first and disposes the
        /// response without reading its body. It always returns SUCCESS; failures surface as
        /// exceptions from the client.
        /// </summary>
        private QuareRel.RightBackupClient.cEnums.eErrorCodes GetObjectContentLength(AmazonS3Client s3AmzClient, GetObjectRequest downloadRequest, Action onResponse, out long contentLength)
        {
            using (GetObjectResponse response = s3AmzClient.GetObject(downloadRequest))
            {
                onResponse();
                contentLength = response.ContentLength;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            }
        }

        /// <summary>
        /// Downloads the object keyed by md5Hash into fileToWrite. A local file that already has
        /// the expected size is verified and kept, a shorter one is resumed with a byte range, and
        /// a longer one is deleted and fetched again. The return value is whatever the
        /// VerifyUploadResult closure last wrote into downloadResults.
        /// </summary>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes DownloadFile(string bucketNameToDownload, string md5Hash, string fileToWrite, long fileSizeToVerify, bool verifyMd5FileDownload)
        {
            QuareRel.RightBackupClient.cEnums.eErrorCodes downloadResults = default(QuareRel.RightBackupClient.cEnums.eErrorCodes);
            string fEtag = null;
            cFileHashAlgorithm _FileMD5HashAlgorithm = null;
            // A null or empty bucket name falls back to BUCKET_NAME.
            string bucketName = string.IsNullOrEmpty(bucketNameToDownload) ? BUCKET_NAME : bucketNameToDownload;
            GetObjectRequest downloadRequest = null;
            GetObjectResponse response = null;
            AmazonS3Client s3AmzClient = this.S3Client;

            // The closure writes the captured downloadResults, fEtag and _FileMD5HashAlgorithm, so
            // each call changes the method's return value even when its own result is ignored.
            var VerifyUploadResult = new Func<string, QuareRel.RightBackupClient.cEnums.eErrorCodes>((sEtag) =>
                                    {
                                        try
                                        {
                                            if (verifyMd5FileDownload)
                                            {
                                                // With no ETag, the caller's stored hash is used as
                                                // the expected value instead.
                                                if (string.IsNullOrEmpty(sEtag))
                                                {
                                                    sEtag = md5Hash; //EtagHash stored by Client Datastore
                                                    cGlobalSettings.oLogger.WriteLogVerbose("likely encrypted time share file" + md5Hash, false);
                                                }
                                                sEtag = sEtag.ToLower().Trim('\"');
                                                _FileMD5HashAlgorithm = new cFileHashAlgorithm();
                                                string _finalMd5 = _FileMD5HashAlgorithm.GetMd5Hash(fileToWrite);

                                                // Three outcomes are possible: the expected value
                                                // equals the file hash and gives SUCCESS, an empty
                                                // expected value gives
                                                // AMZ_MD5SUM_VERIFICATION_FAILED_DOWNLOAD, and
                                                // anything else gives AMZ_VERIFICATION_FAIL.
                                                downloadResults = (sEtag == _finalMd5) ? cEnums.eErrorCodes.SUCCESS :
                                                  string.IsNullOrEmpty(sEtag) ? cEnums.eErrorCodes.AMZ_MD5SUM_VERIFICATION_FAILED_DOWNLOAD : cEnums.eErrorCodes.AMZ_VERIFICATION_FAIL;

                                                switch (downloadResults)
                                                {
                                                    case cEnums.eErrorCodes.AMZ_MD5SUM_VERIFICATION_FAILED_DOWNLOAD:
                                                    case cEnums.eErrorCodes.AMZ_VERIFICATION_FAIL:
                                                        {
                                                            cGlobalSettings.oLogger.WriteLogVerbose("Looks like md5 calculation diff on upload {0} {1} {2} {3}", new object[] { sEtag, _finalMd5, md5Hash, downloadResults });
                                                            // On a mismatch the file hash is compared again with
                                                            // the caller's md5Hash, so a file matching the
                                                            // stored hash still succeeds even when the ETag
                                                            // differs.
                                                            downloadResults = md5Hash == _finalMd5 ? cEnums.eErrorCodes.SUCCESS :
                                                              string.IsNullOrEmpty(sEtag) ? cEnums.eErrorCodes.AMZ_MD5SUM_VERIFICATION_FAILED_DOWNLOAD : cEnums.eErrorCodes.AMZ_VERIFICATION_FAIL;

                                                            break;
                                                        }
                                                }

                                                try
                                                {
                                                    // The decrypted temporary file is removed after each
                                                    // verification; a failed delete is only logged and
                                                    // does not change the result.
                                                    if (File.Exists(this.decryptedTempFile))
                                                        File.Delete(this.decryptedTempFile);

                                                }
                                                catch (Exception ex)
                                                {
                                                    cGlobalSettings.oLogger.WriteLogException("Not able to delete temporarily downloaded file", ex);

                                                }

                                                // On the pre-download check fEtag is still null, so
                                                // the expected value fills it; after a download it
                                                // already holds the response ETag.
                                                if (string.IsNullOrEmpty(fEtag))
                                                    fEtag = sEtag;

                                                // The result of VerifyUpload is stored in
                                                // bIsFileHashMatchedWithETag and only logged on
                                                // failure; it does not change downloadResults.
                                                bool bVerifyUploadResult = VerifyUpload(bucketName, fileToWrite, fileSizeToVerify, md5Hash, _finalMd5, m_CurrentOperationStatus.TotalParts, fEtag, 0, false, downloadResults);
                                                this.bIsFileHashMatchedWithETag = bVerifyUploadResult;
                                                if (!bVerifyUploadResult)
                                                {
                                                    cGlobalSettings.oLogger.WriteLogVerbose("Docs DownloadFile File Md5 verification Failed...", false);

                                                }
                                            }
                                            else
                                            {
                                                downloadResults = cEnums.eErrorCodes.SUCCESS;
                                            }
                                        }
                                        finally
                                        {
                                            _FileMD5HashAlgorithm = null;
                                        }
                                        return downloadResults;
                                    });

            try
            {
                // Each download starts with a fresh status object, which replaces whatever an
                // earlier operation left in m_CurrentOperationStatus.
                m_CurrentOperationStatus = new structOperationStatus();
                m_CurrentOperationStatus.CurrentOperation = OperationNames.CF_Download;
                m_CurrentOperationStatus.Status = eOperationState.Started;
                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                m_CurrentOperationStatus.TotalParts = 1;
                if (Progress != null) Progress(this, m_CurrentOperationStatus);

                long localFileSize = NativeMethodsExtensions.GetFileSize(fileToWrite);

                // A local file of exactly the expected size is hashed first; on a match the method
                // returns without any network call, otherwise the file is deleted and downloaded
                // again from offset 0.
                if (localFileSize == fileSizeToVerify)
                {
                    if (cEnums.eErrorCodes.SUCCESS == VerifyUploadResult(md5Hash))
                    {
                        return downloadResults;
                    }
                    else //clean the file and redownload
                    {
                        if (File.Exists(fileToWrite))
                            File.Delete(fileToWrite);

                        localFileSize = 0;
                    }

                }
                else if (localFileSize > fileSizeToVerify) //clean the file and redownload
                {
                    if (File.Exists(fileToWrite))
                        File.Delete(fileToWrite);

                    localFileSize = 0;
                }

                // The range starts at the bytes already present: with 400 bytes on disk and
                // fileSizeToVerify 1000, the request asks for bytes 400 to 1000. With nothing on
                // disk it starts at 0.
                downloadRequest = new GetObjectRequest()
                {
                    BucketName = bucketName,
                    Key = md5Hash,
                    ByteRange = new ByteRange(localFileSize, fileSizeToVerify)
                };

                using (downloadRequest as IDisposable)
                {

                    using (response = s3AmzClient.GetObject(downloadRequest))
                    {
                        string localFileMd5Hash = string.Empty;
                        fEtag = response.ETag;
                        if (response.Metadata != null)
                        {
                            // The expected hash comes from the object's metadata when present; an
                            // empty value falls back to the ETag.
                            localFileMd5Hash = response.Metadata[cConstants.HEADER_AMZ_CMD_KEY];
                        }

                        if (string.IsNullOrEmpty(localFileMd5Hash))
                        {
                            localFileMd5Hash = fEtag;
                        }

                        // TotalFileSize records the length of this ranged response, which on a
                        // resumed download is only the remaining bytes.
                        m_CurrentOperationStatus.TotalFileSize = response.ContentLength;

                        this.StartTimerForCheckingStreamTransfer = true;
                        response.WriteObjectProgressEvent += new EventHandler<WriteObjectProgressArgs>(response_WriteObjectProgressEvent);
                        // The buffer size is assigned to a static member, so it applies to every
                        // download that reads that setting and not only this one.
                        Amazon.Runtime.AmazonS3Stop.BufferSizeDownload = this.BufferSize;
                        // Append mode places the ranged bytes after the part already on disk,
                        // which makes resuming produce the full file.
                        response.WriteResponseStreamToFile(fileToWrite, true);

                        // Clearing response stops the outer finally from disposing it; the using
                        // statement still disposes the object it captured when the block ends.
                        ExtensionMethodsClass.TryDispose(response);
                        response = null;

                        m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded = 1;
                        m_CurrentOperationStatus.PercentDone = 0;
                        m_CurrentOperationStatus.Status = eOperationState.Completed;
                        m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                        if (Progress != null) Progress(this, m_CurrentOperationStatus);

                        // The whole file is hashed after writing; the closure sets
                        // downloadResults, which the method then returns.
                        VerifyUploadResult(localFileMd5Hash);
                    }

                }

                return downloadResults;
            }
            finally
            {
                // Clearing the flag makes any progress event that arrives after the method ends
                // return without touching the status.
                this.StartTimerForCheckingStreamTransfer = false;
                if (_FileMD5HashAlgorithm != null)
                {
                    ExtensionMethodsClass.TryDispose(_FileMD5HashAlgorithm);
                    _FileMD5HashAlgorithm = null;
                }

                if (downloadRequest != null)
                {
                    ExtensionMethodsClass.TryDispose(downloadRequest);
                    downloadRequest = null;
                }

                if (response != null)
                {
                    ExtensionMethodsClass.TryDispose(response);
                    response = null;
                }
            }

        }

        /// <summary>
        /// Keeps progress for a download that is split into parts and reports it through the
        /// owner's Progress. PartsDownloaded must be advanced by the caller as each part
        /// completes.
        /// </summary>
        private sealed class PartDownloadProgress
        {
            private readonly cAmazonS3 m_Owner;
            /// <summary>
            /// Holds the last reported byte count so that repeated events with an unchanged
            /// TransferredBytes are ignored.
            /// </summary>
            private long m_LastTransferredBytes;
            /// <summary>
            /// The count of completed parts, which is used to offset per-part byte counts into a
            /// whole-file total.
            /// </summary>
            public long PartsDownloaded;
            public long TotalTransferredBytes;

            public PartDownloadProgress(cAmazonS3 owner)
            {
                m_Owner = owner;
            }

            public void OnWriteObjectProgress(object sender, WriteObjectProgressArgs e)
            {
                try
                {
                    // The handler reads the owner's private status and flag directly, so it
                    // follows the same gating as the single-file transfers.
                    if (m_Owner.m_CurrentOperationStatus == null || m_Owner.StartTimerForCheckingStreamTransfer == false)
                    {
                        return;
                    }
                    else if (m_LastTransferredBytes == e.TransferredBytes)
                    {
                        return;
                    }

                    m_LastTransferredBytes = e.TransferredBytes;
                    // Every part before the current one is counted as a full PART_SIZE; for
                    // example, with PART_SIZE 1000, two parts done and 300 bytes into the third,
                    // the total is 2300. The status below still gets the per-part values from the
                    // event.
                    TotalTransferredBytes = PartsDownloaded * m_Owner.PART_SIZE + e.TransferredBytes;

                    m_Owner.m_CurrentOperationStatus.PercentDone = e.PercentDone;
                    m_Owner.m_CurrentOperationStatus.TotalBytes = e.TotalBytes;
                    m_Owner.m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
                    structOperationStatus m_Status = new structOperationStatus(m_Owner.m_CurrentOperationStatus);
                    if (m_Owner.Progress != null)
                    {
                        m_Owner.Progress(m_Owner, m_Status);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed so that a failing subscriber cannot
                    // interrupt the SDK's write loop.
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLog(String.Format("WriteObjectProgress:{0}", ex.Message), false);
                }
            }
        }
        #endregion

        #endregion
    }
}
