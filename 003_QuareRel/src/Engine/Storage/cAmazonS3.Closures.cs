/*
 * Helper objects that carry state and callbacks for cAmazonS3 multipart uploads and object
 * downloads. On the upload side, MultipartInitiateCall either resumes an upload by listing the
 * parts already stored under a known upload id, or starts a new multipart upload; FileUploadCall
 * then rebuilds the part list from the comma-separated ETag string, hands it to
 * UploadMultipartFileParts, and completes or aborts the upload. Per-part progress is written into
 * shared arrays under a write lock, and totals are published through OperationStatusUpdated. On
 * the download side, ObjectInfoCall reads the ETag, metadata and length into a shared
 * DownloadState, and ChunkDownloadCall streams an object into a local file. The methods that talk
 * to S3 take an AmazonS3Client and return cEnums.eErrorCodes, which matches the
 * Func<AmazonS3Client, cEnums.eErrorCodes> shape of ChunkDownloadCall.downloadFunc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
	{

        #region Amazon Multipart Upload

        private sealed partial class eb
        {
            /// <summary>
            /// Progress callback for one part upload. It stores that part's byte count and percent,
            /// then recomputes the file-wide totals on the owner's m_CurrentOperationStatus and
            /// raises OperationStatusUpdated.
            /// </summary>
            internal void OnUploadPartProgress(object sender, StreamTransferProgressArgs eUploadPartProgressArgs)
            {
                try
                {
                    // The write lock serialises updates to the shared per-part arrays and status.
                    // The finally block releases it on every path, including the early return
                    // below.
                    zB2vzxFyDfK.uploadState.lockSlim.EnterWriteLock();
                    // Nothing is recorded once the owner has no current status or has stopped
                    // running. The finally block still exits the lock.
                    if (zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus == null || !zB2vzxFyDfK.uploadState.owner.isRunning)
                    {
                        return;
                    }
                    // The part number comes from the sending UploadPartRequest when there is one,
                    // otherwise from uOevzCecmjD.
                    if (sender is UploadPartRequest)
                    {
                        // PartNumber is 1-based and the arrays are 0-based, so part 1 writes index
                        // 0. A part number above the array length throws and ends up in the catch
                        // block.
                        zB2vzxFyDfK.uploadState.xferProgress[(sender as UploadPartRequest).PartNumber - 1] = eUploadPartProgressArgs.TransferredBytes;
                        zB2vzxFyDfK.uploadState.xferProgressPercent[(sender as UploadPartRequest).PartNumber - 1] = eUploadPartProgressArgs.PercentDone;
                    }
                    else
                    {
                        zB2vzxFyDfK.uploadState.xferProgress[uOevzCecmjD.PartNumber - 1] = eUploadPartProgressArgs.TransferredBytes;
                        zB2vzxFyDfK.uploadState.xferProgressPercent[uOevzCecmjD.PartNumber - 1] = eUploadPartProgressArgs.PercentDone;
                    }
                    // Total transferred bytes is the sum over all parts, so parts may report in
                    // any order.
                    zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus.TransferredBytes = zB2vzxFyDfK.uploadState.xferProgress.Sum();
                    // The overall percent is the mean of the per-part percents. For example, with
                    // 4 parts at 100, 100, 50 and 0, the sum is 250, 250/4 = 62.5, and the floor
                    // is 62. If TotalParts is 0 the quotient is not finite, Convert.ToInt32
                    // throws, and the catch below logs it.
                    double num = (double)zB2vzxFyDfK.uploadState.xferProgressPercent.Sum() / (double)zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus.TotalParts;
                    zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus.PercentDone = Convert.ToInt32(Math.Floor(num));
                    // Caps the reported percent at 100 in case the summed part percents exceed the
                    // part count times 100.
                    if (zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus.PercentDone > 100)
                    {
                        zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus.PercentDone = 100;
                    }
                    if (zB2vzxFyDfK.uploadState.owner.OperationStatusUpdated != null)
                    {
                        // Listeners receive a new structOperationStatus constructed from the
                        // current status, with the owner as sender.
                        zB2vzxFyDfK.uploadState.owner.OperationStatusUpdated(zB2vzxFyDfK.uploadState.owner, new structOperationStatus(zB2vzxFyDfK.uploadState.owner.m_CurrentOperationStatus));
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so a failing progress update does not
                    // propagate out of the callback.
                    cGlobalSettings.oLogger.WriteLog(string.Format("Error while track upload file part progress [{0}]", new object[]
                    {
                        ex.Message
                    }), false);
                }
                finally
                {
                    zB2vzxFyDfK.uploadState.lockSlim.SafeExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Uploads a single part with the request held in progressHandler.uOevzCecmjD and keeps the
        /// SDK response in uploadPartResponse.
        /// </summary>
        private sealed class PartUploadCall
        {
            public UploadPartResponse uploadPartResponse;

            public eb progressHandler;

            internal cEnums.eErrorCodes UploadPart(AmazonS3Client s3AmzClient)
            {
                // The result returned is the error code in the shared upload state, not anything
                // read from the response. SDK exceptions from UploadPart propagate to the caller.
                uploadPartResponse = s3AmzClient.UploadPart(progressHandler.uOevzCecmjD);
                return progressHandler.zB2vzxFyDfK.uploadState.errorCode;
            }
        }

        /// <summary>
        /// Appends the bytes of an array to the bytes list one at a time. The bytes list must be
        /// assigned before AddRange or AddByte is called.
        /// </summary>
        private sealed class ByteCollector
        {
            public List<byte> bytes;

            public Action<byte> addByte;

            internal void AddRange(byte[] x)
            {
                // The addByte delegate is created on the first call and reused afterwards. A null
                // array throws before any byte is added.
                x.ToList<byte>().ForEach(addByte ?? (addByte = new Action<byte>(AddByte)));
            }

            internal void AddByte(byte y)
            {
                bytes.Add(y);
            }
        }

        #endregion

        #region Amazon upload multi part 2

        /// <summary>
        /// State passed between starting or resuming a multipart upload and the later part uploads.
        /// An empty uploadId means no earlier upload is resumed, and eTags holds the stored part
        /// ETags joined with ", ".
        /// </summary>
        private sealed class MultipartUploadState
        {
            public string strFilePath;

            public cAmazonS3 owner;

            public string uploadId;

            public string strKey;

            public string eTags;

            public cEnums.eErrorCodes eErrorCode;
        }

        private sealed class MultipartInitiateCall
        {
            public long uploadedSize;

            public MultipartUploadState state;

            /// <summary>
            /// Resumes the upload named by state.uploadId when it is set, counting the stored parts
            /// and their bytes. If that is not possible, it starts a new multipart upload and
            /// stores its id. Both successful paths return AMZ_UPLOAD_REQUEST_INITIATED.
            /// </summary>
            internal cEnums.eErrorCodes InitiateOrResumeUpload(AmazonS3Client s3AmzClient)
            {
                InitiateMultipartUploadRequest initiateMultipartUploadRequest = null;
                InitiateMultipartUploadResponse initiateMultipartUploadResponse = null;
                ListPartsRequest listPartsRequest = null;
                ListPartsResponse listPartsResponse = null;
                try
                {
                    // An empty file fails at once, before any S3 request is sent.
                    if (NativeMethodsExtensions.GetFileSize(state.strFilePath) == 0L)
                    {
                        return cEnums.eErrorCodes.AMZ_FAILED;
                    }
                    state.owner.m_CurrentOperationStatus.CurrentOperation = OperationNames.MP_Download;
                    // A known upload id selects the resume path. Any failure in it falls through
                    // to starting a fresh upload.
                    if (!string.IsNullOrEmpty(state.uploadId))
                    {
                        try
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Listing uploaded parts.", false);
                            listPartsRequest = new ListPartsRequest();
                            try
                            {
                                listPartsRequest.Key = state.strKey;
                                listPartsRequest.BucketName = state.owner.BUCKET_NAME;
                                listPartsRequest.UploadId = state.uploadId;
                                // The counters are reset so a repeated call does not add to sizes
                                // and ETags from an earlier listing.
                                uploadedSize = 0L;
                                state.eTags = string.Empty;
                                // ListParts returns parts in pages, and this loop runs until a
                                // response is not truncated.
                                while (true)
                                {
                                    listPartsResponse = s3AmzClient.ListParts(listPartsRequest);
                                    try
                                    {
                                        listPartsResponse.Parts.Select(p => p.ETag).ToList<string>();
                                        foreach (PartDetail partDetail in listPartsResponse.Parts)
                                        {
                                            // ETags are joined in listing order. For example,
                                            // parts with ETags A then B give "A, B", which
                                            // FileUploadCall later splits back into parts 1 and 2.
                                            if (string.IsNullOrEmpty(state.eTags))
                                            {
                                                state.eTags = partDetail.ETag;
                                            }
                                            else
                                            {
                                                state.eTags = state.eTags + ", " + partDetail.ETag;
                                            }
                                            state.owner.m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded++;
                                            uploadedSize += partDetail.Size;
                                        }
                                        string text = string.Empty;
                                        // Only a truncated response yields a marker. Setting
                                        // PartNumberMarker makes the next request continue after
                                        // the last listed part.
                                        if (listPartsResponse.IsTruncated)
                                        {
                                            text = listPartsResponse.NextPartNumberMarker.ToString();
                                        }
                                        if (!string.IsNullOrEmpty(text))
                                        {
                                            listPartsRequest.PartNumberMarker = text;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    finally
                                    {
                                        ExtensionMethodsClass.TryDispose(listPartsResponse);
                                        listPartsResponse = null;
                                    }
                                }
                                // A successful listing keeps the existing upload id and skips
                                // InitiateMultipartUpload. The operation is marked Started, so
                                // FileUploadCall takes its resume branch.
                                state.eErrorCode = cEnums.eErrorCodes.AMZ_UPLOAD_REQUEST_INITIATED;
                                state.owner.m_CurrentOperationStatus.Status = eOperationState.Started;
                                return state.eErrorCode;
                            }
                            finally
                            {
                                ExtensionMethodsClass.TryDispose(listPartsRequest);
                                listPartsRequest = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // After a listing failure, the upload id and size are cleared and the
                            // mapped error is stored. Execution then continues to start a new
                            // upload, whose success overwrites eErrorCode.
                            uploadedSize = 0L;
                            state.uploadId = string.Empty;
                            cGlobalSettings.oLogger.WriteLogException("List Parts Exception", ex);
                            state.eErrorCode = state.owner.ProcessBaseException(ex);
                        }
                    }
                    uploadedSize = 0L;
                    // The value from GetOriginalEncryptedSize is stored as object metadata and
                    // read back by ObjectInfoCall on download.
                    string text2 = state.owner.GetOriginalEncryptedSize(state.strFilePath);
                    // The new multipart upload is requested with AES256 server-side encryption.
                    initiateMultipartUploadRequest = new InitiateMultipartUploadRequest
                    {
                        BucketName = state.owner.BUCKET_NAME,
                        Key = state.strKey,
                        ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256
                    };
                    try
                    {
                        // These two metadata keys are the ones ObjectInfoCall looks up, so
                        // renaming either one breaks reading the original size and part size on
                        // download.
                        initiateMultipartUploadRequest.Metadata.Add("x-amz-meta-orig_enc_size", text2);
                        initiateMultipartUploadRequest.Metadata.Add("x-amz-meta-dataqueue-partsize", state.owner.PART_SIZE.ToString());
                        initiateMultipartUploadRequest.Headers["x-amz-storage-class"] = "rrs";
                        initiateMultipartUploadResponse = s3AmzClient.InitiateMultipartUpload(initiateMultipartUploadRequest);
                        try
                        {
                            // The new upload id is saved in the shared state, where the part
                            // uploads and the completion request use it.
                            state.uploadId = initiateMultipartUploadResponse.UploadId;
                            state.eErrorCode = cEnums.eErrorCodes.AMZ_UPLOAD_REQUEST_INITIATED;
                            return state.eErrorCode;
                        }
                        finally
                        {
                            ExtensionMethodsClass.TryDispose(initiateMultipartUploadResponse);
                            initiateMultipartUploadResponse = null;
                        }
                    }
                    finally
                    {
                        ExtensionMethodsClass.TryDispose(initiateMultipartUploadRequest);
                        initiateMultipartUploadRequest = null;
                    }
                }
                finally
                {
                    // This outer cleanup covers exceptions that leave before an inner finally has
                    // run. Variables that inner blocks already released are null by this point.
                    ExtensionMethodsClass.TryDispose(initiateMultipartUploadRequest);
                    initiateMultipartUploadRequest = null;
                    ExtensionMethodsClass.TryDispose(initiateMultipartUploadResponse);
                    initiateMultipartUploadResponse = null;
                    ExtensionMethodsClass.TryDispose(listPartsRequest);
                    listPartsRequest = null;
                    ExtensionMethodsClass.TryDispose(listPartsResponse);
                    listPartsResponse = null;
                }
            }
        }
        #endregion

        #region Amazon UploadFile (Multi Part)

        /// <summary>
        /// Per-file state for uploading all parts of a file and completing the multipart upload.
        /// Resume data (eTags, alreadyUploadedSize, uploadId) comes in through the fields, and
        /// errorCode and errorMessage carry the outcome.
        /// </summary>
        private sealed class FileUploadCall
        {
            public decimal fileTotalSize;

            public string strFilePath;

            public cAmazonS3 owner;

            public string eTags;

            public long uploadedSize;

            public long alreadyUploadedSize;

            public cEnums.eErrorCodes errorCode;

            public string strKey;

            public string errorMessage;

            public string uploadId;

            public bool isCompleteFileSubmitted;

            public int fileVersionId;

            public int userBackupFilesId;

            public Action<bool> ChunkUploaded;

            public Action<string> UploadPartError;

            public Action CallBackError;

            /// <summary>
            /// Computes the part count, prepares the list of completed parts (empty for a new
            /// upload, rebuilt from eTags when resuming), and delegates the part uploads to
            /// owner.UploadMultipartFileParts. It completes the multipart upload only when that
            /// succeeds and the operation is still running.
            /// </summary>
            internal cEnums.eErrorCodes UploadFile(AmazonS3Client s3AmzClient)
            {
                CompleteMultipartUploadRequest completeMultipartUploadRequest = null;
                CompleteMultipartUploadResponse completeMultipartUploadResponse = null;
                List<UploadPartResponse> list = null;
                UploadPartResponse uploadPartResponse = null;
                try
                {
                    // The size is held as decimal so the part-count division below is exact. A
                    // zero-length file returns AMZ_FAILED.
                    fileTotalSize = (decimal)NativeMethodsExtensions.GetFileSize(strFilePath);
                    if (fileTotalSize == 0m)
                    {
                        return cEnums.eErrorCodes.AMZ_FAILED;
                    }
                    owner.m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
                    owner.m_CurrentOperationStatus.TotalFileSize = Convert.ToInt64(fileTotalSize);
                    // TotalParts is the ceiling of size divided by PART_SIZE. For example, a 25 MB
                    // file with a 10 MB part size gives ceil(2.5) = 3 parts.
                    owner.m_CurrentOperationStatus.TotalParts = Convert.ToInt32(Math.Ceiling(fileTotalSize / (decimal)owner.PART_SIZE));
                    if (owner.OperationStatusUpdated != null)
                    {
                        owner.OperationStatusUpdated(owner, owner.m_CurrentOperationStatus);
                    }
                    // NotStarted means a fresh upload with no completed parts. Any other status is
                    // treated as a resume, which needs the stored ETags.
                    if (owner.m_CurrentOperationStatus.Status == eOperationState.NotStarted)
                    {
                        owner.m_CurrentOperationStatus.Status = eOperationState.Started;
                        list = new List<UploadPartResponse>();
                    }
                    else
                    {
                        list = new List<UploadPartResponse>();
                        if (string.IsNullOrEmpty(eTags))
                        {
                            // A resume with no stored ETags cannot rebuild the part list and
                            // fails.
                            return cEnums.eErrorCodes.AMZ_FAILED;
                        }
                        // Each entry becomes the part with number index + 1 and its ETag trimmed,
                        // so "A, B" gives part 1 = A and part 2 = B. Empty entries are skipped but
                        // still use up a part number.
                        string[] array = eTags.Split(',');
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(array[i]))
                            {
                                uploadPartResponse = new UploadPartResponse();
                                try
                                {
                                    uploadPartResponse.ETag = array[i].Trim();
                                    uploadPartResponse.PartNumber = i + 1;
                                    list.Add(uploadPartResponse);
                                }
                                finally
                                {
                                    ExtensionMethodsClass.TryDispose(uploadPartResponse);
                                    uploadPartResponse = null;
                                }
                            }
                        }
                        // On resume, counting starts from the bytes already stored rather than
                        // from zero.
                        uploadedSize = alreadyUploadedSize;
                    }
                    // The part list, ETags, upload id and error message are passed by ref, so the
                    // part uploader can extend and change them before completion.
                    errorCode = owner.UploadMultipartFileParts(s3AmzClient, strFilePath, strKey, ref errorMessage, ref uploadId, ref eTags, uploadedSize, owner.m_CurrentOperationStatus.TotalFileSize, ref list, isCompleteFileSubmitted, fileVersionId, userBackupFilesId, ChunkUploaded, UploadPartError, CallBackError);
                    // Completion happens only on SUCCESS while the status is still Running.
                    // Otherwise the upload is neither completed nor aborted here, and errorCode is
                    // returned unchanged.
                    if (errorCode == cEnums.eErrorCodes.SUCCESS && owner.m_CurrentOperationStatus.RunningStatus == eRunningOperationState.Running)
                    {
                        completeMultipartUploadRequest = new CompleteMultipartUploadRequest
                        {
                            BucketName = owner.BUCKET_NAME,
                            Key = strKey,
                            UploadId = uploadId
                        };
                        try
                        {
                            // The completion request lists every part's number and ETag collected
                            // in the list, both the rebuilt ones and those added during the
                            // upload.
                            completeMultipartUploadRequest.AddPartETags(list);
                            completeMultipartUploadResponse = s3AmzClient.CompleteMultipartUpload(completeMultipartUploadRequest);
                            ExtensionMethodsClass.TryDispose(completeMultipartUploadResponse);
                            completeMultipartUploadResponse = null;
                        }
                        finally
                        {
                            ExtensionMethodsClass.TryDispose(completeMultipartUploadRequest);
                            completeMultipartUploadRequest = null;
                        }
                        owner.m_CurrentOperationStatus.Status = eOperationState.Completed;
                        owner.m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                        if (owner.OperationStatusUpdated != null)
                        {
                            owner.OperationStatusUpdated(owner, owner.m_CurrentOperationStatus);
                        }
                    }
                }
                catch (AmazonS3Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("Multipart upload exception", ex);
                    errorMessage = ex.Message;
                    s3AmzClient.AbortMultipartUpload(new AbortMultipartUploadRequest
                    {
                        BucketName = owner.BUCKET_NAME,
                        Key = strKey,
                        UploadId = uploadId
                    });
                    errorCode = owner.ProcessAmazonException(ex);
                }
                catch (WebException ex)
                {
                    owner.m_CurrentOperationStatus.RunningStatus = eRunningOperationState.NotRunning;
                    errorMessage = ex.Message;
                    s3AmzClient.AbortMultipartUpload(new AbortMultipartUploadRequest
                    {
                        BucketName = owner.BUCKET_NAME,
                        Key = strKey,
                        UploadId = uploadId
                    });
                    bool flag = false;
                    errorCode = owner.ProcessWebException(ex, ref flag);
                }
                finally
                {
                    ExtensionMethodsClass.TryDispose(completeMultipartUploadRequest);
                    completeMultipartUploadRequest = null;
                    ExtensionMethodsClass.TryDispose(list);
                    list = null;
                    ExtensionMethodsClass.TryDispose(completeMultipartUploadResponse);
                    completeMultipartUploadResponse = null;
                    ExtensionMethodsClass.TryDispose(uploadPartResponse);
                    uploadPartResponse = null;
                }
                // Returns the code stored by the part uploader or one of the handlers. It keeps
                // its previous value when neither ran.
                return errorCode;
            }
        }
        #endregion

        #region s3direct download

        /// <summary>
        /// Reacts to an S3 error with code InvalidRange, which comes back when the requested range
        /// is not satisfiable, by calling verifyCheckSumNotMatched.
        /// </summary>
        private sealed class RangeErrorHandler
        {
            public Action verifyCheckSumNotMatched;

            public Action<AmazonS3Exception> amazonErrorHandler;

            internal void HandleAmazonError(AmazonS3Exception ex1)
            {
                // The callback runs only for InvalidRange and only when it is set. Errors with any
                // other code are ignored by this method.
                if (!string.IsNullOrEmpty(ex1.ErrorCode) && ex1.ErrorCode.IsEqualTo("InvalidRange") && verifyCheckSumNotMatched != null)
                {
                    verifyCheckSumNotMatched();
                }
            }
        }
        #endregion

        #region Amazon Download file

        /// <summary>
        /// State shared by the object-info read and the chunk downloads of one object, filled
        /// mostly from the response headers and metadata.
        /// </summary>
        private sealed class DownloadState
        {
            public cAmazonS3 owner;

            public string hashString;

            public long orginalSize;

            public string fileChunkSize;

            public long downloadFileSize;

            public cEnums.eErrorCodes eErrorCode;

            public long chunkDownloadSize;

            public int chunkId;
        }

        private sealed class ObjectInfoCall
        {
            public GetObjectResponse getObjectResponse;

            public GetObjectRequest getObjectRequest;

            public decimal fileTotalSize;

            public string filePath;

            public DownloadState state;

            /// <summary>
            /// Sends getObjectRequest and records the ETag, the original size and part-size
            /// metadata, and the content length in the shared state. The response is disposed on
            /// return and no body data is read here.
            /// </summary>
            internal cEnums.eErrorCodes ReadObjectInfo(AmazonS3Client s3AmzClient)
            {
                using (getObjectResponse = s3AmzClient.GetObject(getObjectRequest))
                {
                    if (getObjectResponse.Metadata != null)
                    {
                        state.hashString = getObjectResponse.ETag;
                        // The original size is set only when its metadata key exists, and
                        // Convert.ToInt64 throws on a value that is not a number.
                        if (getObjectResponse.Metadata.Keys.Contains("x-amz-meta-orig_enc_size"))
                        {
                            state.orginalSize = Convert.ToInt64(getObjectResponse.Metadata["x-amz-meta-orig_enc_size"]);
                        }
                        // The part size is kept as the raw metadata string and is not converted
                        // here.
                        state.fileChunkSize = getObjectResponse.Metadata["x-amz-meta-dataqueue-partsize"];
                    }
                    // The same content length goes to both the shared state and this call's
                    // fileTotalSize.
                    fileTotalSize = (decimal)(state.downloadFileSize = getObjectResponse.ContentLength);
                    // Returns whatever code is already in the shared state. This method does not
                    // set it.
                    return state.eErrorCode;
                }
            }
        }

        /// <summary>
        /// Sizes for a download: the total size and the byte count already present from an earlier
        /// attempt, plus the object-info call whose request and response are reused.
        /// </summary>
        private sealed class DownloadSizeState
        {
            public decimal fileTotalSize;

            public long resumedDownloadSize;

            public ObjectInfoCall objectCall;
        }

        private sealed class ChunkDownloadCall
        {
            public int chunkIndex;

            public DownloadSizeState sizeState;

            public Func<AmazonS3Client, cEnums.eErrorCodes> downloadFunc;

            /// <summary>
            /// Fetches the object again with the request shared through objectCall and writes the
            /// body into filePath, with progress reported through an eo handler. The operation
            /// state then advances to the next chunk as Partial.
            /// </summary>
            internal cEnums.eErrorCodes DownloadToFile(AmazonS3Client amazonClient)
            {
                // The response is also stored on objectCall so other code holding that call can
                // reach it. The using block disposes it when writing ends.
                using (sizeState.objectCall.getObjectResponse = amazonClient.GetObject(sizeState.objectCall.getObjectRequest))
                {
                    eo progressHandler = new eo();
                    progressHandler.downloadCall = this;
                    // The first logged value is the chunk size for chunkIndex > 0, and otherwise
                    // the whole file size.
                    cGlobalSettings.oLogger.WriteLogVerbose("Start Downloading S3 file from {0} to file {1} resume size {2}", new object[]
                    {
                        (chunkIndex > 0) ? sizeState.objectCall.state.chunkDownloadSize : Convert.ToInt64(sizeState.fileTotalSize),
                        sizeState.resumedDownloadSize,
                        chunkIndex
                    });
                    // The byte counter starts at zero for each GetObject response.
                    progressHandler.transferredBytes = 0L;
                    sizeState.objectCall.getObjectResponse.WriteObjectProgressEvent += new EventHandler<WriteObjectProgressArgs>(progressHandler.OnWriteObjectProgress);
                    // BufferSizeDownload is a static on AmazonS3Stop, so setting it here applies
                    // to every reader of that value, not just this download.
                    AmazonS3Stop.BufferSizeDownload = sizeState.objectCall.state.owner.BufferSize;
                    // The second argument true appends to an existing file instead of overwriting
                    // it, so data from earlier chunks or attempts stays in front.
                    sizeState.objectCall.getObjectResponse.WriteResponseStreamToFile(sizeState.objectCall.filePath, true);
                    cGlobalSettings.oLogger.WriteLogVerbose("Finish Downloading S3 file from {0} to file {1} resume size {2}", new object[]
                    {
                        (chunkIndex > 0) ? sizeState.objectCall.state.chunkDownloadSize : Convert.ToInt64(sizeState.fileTotalSize),
                        sizeState.resumedDownloadSize,
                        chunkIndex
                    });
                    // Moves the owner's status on to chunkId + 1 with state Partial once this
                    // chunk has been fully written.
                    sizeState.objectCall.state.owner.ChangeOperationState(ref sizeState.objectCall.state.owner.m_CurrentOperationStatus, sizeState.objectCall.state.chunkId + 1, eOperationState.Partial);
                }
                return sizeState.objectCall.state.eErrorCode;
            }
        }

        private sealed partial class eo
        {
            /// <summary>
            /// Reset to 0 before each download.
            /// </summary>
            public long transferredBytes;

            /// <summary>
            /// Set to the ChunkDownloadCall that created this handler.
            /// </summary>
            public ChunkDownloadCall downloadCall;
        }
        #endregion
    }
}
