using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Cryptography;


using Amazon;
using Amazon.Runtime;
using Amazon.Util;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Util;

using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Storage
{
    /// <summary>
    /// cAmazonS3 Class
    /// You need to have the l AWS SDK from Amazon (downloadable from their site)
    /// </summary>
    /// <remarks></remarks>
    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Uploads a stream to Amazon S3 service.  For this to work, you also need to provide the MD5 hash of the file.
        /// You could also check the progress during the upload of the file and calls a delegate to show you the progress
        /// </summary>
        /// <param name="strUploadToKeyName">Remote file/Key name to be uploaded to Amazon S3 service. I have used the S3 API/UI naming convention of calling this as Key name.</param>
        /// <param name="eUploadObjectStreamRequest">Request holding the stream to upload together with its metadata and tags</param>
        /// <returns>Returns a value indicating the status of the upload operation</returns>
        /// <remarks>The S3 API only allows a maximum of 10000 parts when you do a multipart upload.  The minimum part size is 5MB and maximum part size is 5GB.
        /// so using these calculations I have used a default part size of 50MB, and I am computing the number of parts required based on the total file size (any incomplete remainder will be uploaded in TransferUtilityUploadRequest
        /// as the last part of the upload).  This means that you cannot upload files more than 500 Gb in size in 50MB part size.  You can still increase the part size based on the size of 
        /// the file you want to upload.  See the link http://docs.amazonwebservices.com/AmazonS3/latest/dev/qfacts.html for more details</remarks>
        private  structAmazonS3UploadResult s3Upload(ref string strUploadToKeyName, Amazon.S3.Model.PutObjectRequest eUploadObjectStreamRequest)
        {
            String md5Hash = string.Empty;
            Byte[] md5HashBytes = null;
            structAmazonS3UploadResult eUploadResult = new structAmazonS3UploadResult();
            AmazonS3Client s3AmzClient = null;
            PutObjectResponse UploadResponse;

            // To compute the MD5 hash of the file to ensure the integraty of the parts uploaded
            md5Hash = String.Empty;
            md5HashBytes = new Byte[1];

            // An empty stream is never hashed or uploaded. The method then returns the result
            // unchanged.
            if (eUploadObjectStreamRequest.InputStream.Length != 0)
            { 
                // The using block disposes the request's input stream when it ends, so the caller
                // cannot read it again after this method returns.
                using (var streamToUpload = eUploadObjectStreamRequest.InputStream)
                { 
                    // The client is built from the stored keys with the config AmazonInvoke's clients
                    // get; Cleanup below disposes it.
                    s3AmzClient = new AmazonS3Client(InitAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken), GetClientConfig(false));
                    // The stream is hashed and verified up to five times. The break at the end of
                    // the body stops after the first pass whose hash verifies, whether or not the
                    // upload itself succeeded.
                    for (int checkCount = 1; checkCount <= 5; checkCount++)
                    { 
                        // Each pass must rewind, because the previous pass or a part upload left
                        // the position at the end of the stream.
                        streamToUpload.Position = 0;

                        byte[] localBuf = new byte[128 * 1024];
                        int localByteCount = 0;

                        using (MD5CryptoServiceProvider md5BlockCalc = cFileHashAlgorithm.GetMD5CryptoProvider())
                        {
                            do
                            {
                                localByteCount = streamToUpload.Read(localBuf, 0, localBuf.Length);
                                // A zero-length read at end of stream transforms zero bytes and
                                // ends the loop. TransformFinalBlock is still required before Hash
                                // can be read.
                                md5BlockCalc.TransformBlock(localBuf, 0, localByteCount, localBuf, 0);
                            } while (localByteCount != 0);

                            md5BlockCalc.TransformFinalBlock(localBuf, 0, 0);

                            md5Hash = ExtensionMethods.GetHashString(md5BlockCalc.Hash);
                            md5HashBytes = md5BlockCalc.Hash;
                        }

                        // The freshly computed hash must match the cached hash of the encrypted
                        // stream. On a mismatch this pass is abandoned and the next one re-reads
                        // the stream from the start. If all five passes mismatch, nothing is
                        // uploaded and the result keeps the ReturnCode it was constructed with.
                        if (!md5Hash.IsEqualTo(eUploadObjectStreamRequest.InputStream.Md5HashforEncrypted(true))) // Lazy operation to get cached md5Hash
                        {
                            Engine.Settings.cGlobalSettings.oLogger.WriteLog(string.Format("[s3Upload] Local MD5 computation 1 of 5 consecutive checks failed for backupsetId/formatedFileId {0}/{1}", s3uploadStatusIndicator.BackupSetId, s3uploadStatusIndicator.FormatedFileId), true);
                            md5Hash = string.Empty;
                            md5HashBytes = null;
                            continue;
                        }

                        Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("[s3Upload] Local MD5 computation is verified.");

                        // Streams no larger than one part go up in a single PutObject carrying the
                        // whole-stream MD5. Larger ones use a multipart upload.
                        if (eUploadObjectStreamRequest.InputStream.Length <= PART_SIZE)
                        { 
                            eUploadObjectStreamRequest.MD5Digest = Convert.ToBase64String(md5HashBytes);

                            UploadResponse = s3AmzClient.PutObject(eUploadObjectStreamRequest);

                            eUploadResult.ReturnCode = cEnums.eErrorCodes.SUCCESS;
                        }
                        else
                        { 
                            // Parts needed, rounded up. For example, a length of 120 with a part
                            // size of 50 gives Ceiling(2.4) = 3 parts of 50, 50 and 20.
                            Int32 totalParts = Convert.ToInt32(Math.Ceiling((eUploadObjectStreamRequest.InputStream.Length / (double)PART_SIZE)));

                            // Initiate the multipart upload stream
                            InitiateMultipartUploadRequest initiateMultipartUploadRequest = new InitiateMultipartUploadRequest(){ BucketName = BUCKET_NAME, Key = strUploadToKeyName, ServerSideEncryptionMethod = "AES256", StorageClass = eS3StorageClass, CannedACL = S3CannedACL.Private, TagSet = eUploadObjectStreamRequest.TagSet, ContentType = global::QuareRel.Engine.Settings.cConstants.CONTENT_TYPE_SERVICEABLE_MIME_BINARY_FILE };
                            foreach (string sKey in eUploadObjectStreamRequest.Metadata.Keys) initiateMultipartUploadRequest.Metadata.Add(sKey, eUploadObjectStreamRequest.Metadata[sKey]);
                            InitiateMultipartUploadResponse initResponse = s3AmzClient.InitiateMultipartUpload(initiateMultipartUploadRequest);

                            // There is one progress slot per part, indexed by PartNumber - 1, so
                            // each part's callback overwrites only its own entry.
                            List<Int64> bytesTransferredCollection = Enumerable.Repeat(new long(), totalParts).ToList();
                            List<Int32> percentDoneCollection = bytesTransferredCollection.Select(x => (int)x).ToList();
                            Int64 totalRead = 0;

                            // Populate the upload request parts
                            List<UploadPartRequest> uploadUploadPartRequests = new List<UploadPartRequest>();
                            UploadPartResponse[] uploadUploadPartResponses = new UploadPartResponse[totalParts];

                            long filePosition = 0;
                            long partSeqence = 1;

                            // Parts are cut consecutively from position 0. Every part except the
                            // last is exactly PART_SIZE, and the last takes the remainder.
                            while (filePosition < eUploadObjectStreamRequest.InputStream.Length)
                            {
                                // All parts share the same input stream. The SDK ignores FilePosition
                                // for a stream and reads PartSize bytes from its position, so each
                                // upload below first seeks the stream to the part's FilePosition.
                                UploadPartRequest uploadRequest = new UploadPartRequest
                                {
                                    PartSize = Math.Min(PART_SIZE, (eUploadObjectStreamRequest.InputStream.Length - filePosition)), FilePosition = filePosition,
                                    Key = strUploadToKeyName, BucketName = BUCKET_NAME, UploadId = initResponse.UploadId, PartNumber = Convert.ToInt32(partSeqence),
                                    InputStream = eUploadObjectStreamRequest.InputStream, IsLastPart = ((filePosition + PART_SIZE) <= eUploadObjectStreamRequest.InputStream.Length) ? false : true
                                };

                                uploadRequest.CalculateContentMD5Header = true;
                                uploadUploadPartRequests.Add(uploadRequest);

                                uploadRequest.StreamTransferProgress += (sender, eUploadPartProgressArgs) =>
                                {
                                    try
                                    {
                                        s3uploadStatusIndicator.m_InternalLock.EnterWriteLock();

                                        // Progress is dropped when no status object exists or the
                                        // indicator is inactive. The finally block still releases
                                        // the write lock.
                                        if ((s3uploadStatusIndicator.m_CurrentOperationStatus == null) || (!s3uploadStatusIndicator.isActive))
                                            return;

                                        // Both branches use the part's number. The captured
                                        // request covers a sender of another type.
                                        if (sender is UploadPartRequest)
                                        {
                                            bytesTransferredCollection[(sender as UploadPartRequest).PartNumber - 1] = eUploadPartProgressArgs.TransferredBytes;
                                            percentDoneCollection[(sender as UploadPartRequest).PartNumber - 1] = eUploadPartProgressArgs.PercentDone;
                                        }
                                        else
                                        {
                                            bytesTransferredCollection[uploadRequest.PartNumber - 1] = eUploadPartProgressArgs.TransferredBytes;
                                            percentDoneCollection[uploadRequest.PartNumber - 1] = eUploadPartProgressArgs.PercentDone;
                                        }

                                        s3uploadStatusIndicator.m_CurrentOperationStatus.TransferredBytes = bytesTransferredCollection.Sum();
                                        // Overall percent is the average of the per-part
                                        // percentages over TotalParts. For example, three parts at
                                        // 100, 100 and 40 give 240 / 3 = 80.
                                        double percentDoneCalc = ((double)percentDoneCollection.Sum() / s3uploadStatusIndicator.m_CurrentOperationStatus.TotalParts);
                                        s3uploadStatusIndicator.m_CurrentOperationStatus.PercentDone = Convert.ToInt32(Math.Floor(percentDoneCalc));

                                        // Clamped so that rounding or over-reporting never shows
                                        // more than 100.
                                        if (s3uploadStatusIndicator.m_CurrentOperationStatus.PercentDone > 100)
                                            s3uploadStatusIndicator.m_CurrentOperationStatus.PercentDone = 100;

                                        if (s3uploadStatusIndicator.cbOperationStatusUpdateCallback != null)
                                            s3uploadStatusIndicator.cbOperationStatusUpdateCallback(s3uploadStatusIndicator, new structOperationStatus(s3uploadStatusIndicator.m_CurrentOperationStatus));
                                    }
                                    catch (Exception e)
                                    {
                                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLog(string.Format("[s3Upload] Exception while capturing upload progress {0}", e.Message), false);
                                    }
                                    finally
                                    {
                                        ExtensionMethods.SafeExitWriteLock(s3uploadStatusIndicator.m_InternalLock);
                                    }
                                };

                                partSeqence++;
                                filePosition += uploadRequest.PartSize;
                            }

                            foreach (var uploadPartRequestLocal in uploadUploadPartRequests)
                            {
                                // An abort request skips the remaining parts and the completion
                                // step and goes straight to disposing the client. The result keeps
                                // whatever code it held at that point.
                                if (s3uploadStatusIndicator.m_CurrentOperationStatus.m_CurrentOperationMessage == OPERATION_MESSAGE.OPERATION_MESSAGE_ABORT) goto Cleanup;

                                cEnums.eErrorCodes partReturnCode = eUploadResult.ReturnCode;
                                UploadPartResponse tmpMultiPartResponse = null;

                                // Each part gets up to five attempts. partReturnCode starts from
                                // the overall result code and is passed by reference so the retry
                                // helper can update it.
                                cAmazonS3.TryThisMethod(5, ref partReturnCode, () =>
                                {
                                    try
                                    {
                                        streamToUpload.Position = uploadPartRequestLocal.FilePosition;
                                        tmpMultiPartResponse = s3AmzClient.UploadPart(uploadPartRequestLocal);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }

                                    return partReturnCode;
                                });

                                // A part whose retries all failed leaves a null response. Its slot
                                // in the response array stays null, and the filter in the
                                // completion request drops it.
                                if (ExtensionMethods.IsNotNull(tmpMultiPartResponse))
                                {
                                    int partNumber = Convert.ToInt32(uploadPartRequestLocal.PartNumber) - 1;

                                    // A finished part is forced to 100 percent, so later averages
                                    // count it as complete even if its last progress event
                                    // reported less.
                                    percentDoneCollection[partNumber] = 100;
                                    totalRead += uploadPartRequestLocal.PartSize;
                                    s3uploadStatusIndicator.m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded++;

                                    // The shared stream reference is detached from the part
                                    // request once the part has been sent.
                                    uploadPartRequestLocal.InputStream = null;

                                    uploadUploadPartResponses[partNumber] = new Amazon.S3.Model.UploadPartResponse() { ETag = tmpMultiPartResponse.ETag, PartNumber = tmpMultiPartResponse.PartNumber, ServerSideEncryptionMethod = ServerSideEncryptionMethod.AES256 };

                                    Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(string.Format("[s3Upload] Successfully uploaded stream LocalHashMD5 {0}; MultiPartResponseMD5 {1}; PartSize {2}; totalRead {3};backupsetId/formatedFileId {4}/{5}", md5Hash, strUploadToKeyName, PART_SIZE, totalRead, s3uploadStatusIndicator.BackupSetId, s3uploadStatusIndicator.FormatedFileId), true);
                                }

                                uploadPartRequestLocal.InputStream = null;
                            }

                            // Step 3: complete
                            CompleteMultipartUploadRequest completeRequest = new CompleteMultipartUploadRequest
                            {
                                UploadId = initResponse.UploadId,
                                Key = strUploadToKeyName,
                                BucketName = BUCKET_NAME,
                                PartETags = new List<PartETag>(from uploadPartResponseLocal in uploadUploadPartResponses
                                                               where uploadPartResponseLocal != null
                                                               orderby uploadPartResponseLocal.PartNumber
                                                               select new PartETag { ETag = uploadPartResponseLocal.ETag, PartNumber = uploadPartResponseLocal.PartNumber })
                            };

                            // The completion response is cast to IDisposable. If it does not
                            // implement the interface, the cast yields null, and the using block
                            // then disposes nothing.
                            System.IDisposable tmpDispose = s3AmzClient.CompleteMultipartUpload(completeRequest) as System.IDisposable;

                            // S3 gives a multipart object the ETag GetETagForMultipartUpload builds
                            // (the MD5 of the parts' MD5 digests, then "-" and the part count), not
                            // the MD5 of the whole stream, so the parts are hashed again for it.
                            string sMultipartETag;
                            using (cFileHashAlgorithm oPartHashAlgorithm = new cFileHashAlgorithm())
                                sMultipartETag = GetETagForMultipartUpload(uploadUploadPartRequests.Select(x => oPartHashAlgorithm.ComputeHash(streamToUpload, x.FilePosition, x.PartSize)).ToList(), totalParts);

                            using (tmpDispose)
                            {
                                // The upload counts as a success only when the completion ETag,
                                // with its surrounding quotes trimmed, equals the multipart ETag of
                                // the local parts and the server reports AES256 encryption.
                                // Anything else is recorded as AMZ_FAILED.
                                if (((Amazon.S3.Model.CompleteMultipartUploadResponse)tmpDispose).ETag.Trim('"').IsEqualTo(sMultipartETag) && ServerSideEncryptionMethod.AES256.Value.ToLower() == ((Amazon.S3.Model.CompleteMultipartUploadResponse)tmpDispose).ServerSideEncryptionMethod.Value.ToLower())
                                {
                                    eUploadResult.ReturnCode = cEnums.eErrorCodes.SUCCESS;
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(string.Format("[s3Upload] Successfully uploaded stream backupsetId/formatedFileId {0}/{1}, LocalHashMD5 {2}; MultiPartResponseMD5 {3}", s3uploadStatusIndicator.BackupSetId, s3uploadStatusIndicator.FormatedFileId, md5Hash, ((Amazon.S3.Model.CompleteMultipartUploadResponse)tmpDispose).ETag.Trim('"')));
                                }
                                else
                                {
                                    eUploadResult.ReturnCode = cEnums.eErrorCodes.AMZ_FAILED;
                                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLog(string.Format("[s3Upload] Failed to process uploaded stream; LocalHashMD5 {0}; MultiPartResponseMD5 {1} backupsetId/formatedFileId {2}/{3}", md5Hash, ((Amazon.S3.Model.CompleteMultipartUploadResponse)tmpDispose).ETag.Trim('"'), s3uploadStatusIndicator.BackupSetId, s3uploadStatusIndicator.FormatedFileId), false);
                                }
                            }
                        }

                        break;
                    }

                    // Reached both after the retry loop ends and on an abort. The client is
                    // disposed in both cases, while the stream is disposed by the enclosing using
                    // block.
                    Cleanup: ExtensionMethodsClass.TryDispose(s3AmzClient);
                }
            }

            // This point is also reached for an empty stream. In that case nothing was uploaded.
            return eUploadResult;
        }
    }
}
