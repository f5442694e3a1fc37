using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Amazon.S3;
using Amazon.S3.Model;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Storage
{
    /// <summary>
    /// State of one multipart upload (cAmazonS3.UploadMultiPart): the file, its parts and their
    /// ETags, and the four S3 calls of the upload, each run through cAmazonS3.AmazonInvoke.
    /// </summary>
    public class cAmazonMultipartStatus
    {
        public cAmazonS3 m_AmazonS3;
        public string KeyName;
        public string FilePath;
        public string FileMd5;
        public long FileSize;
        public long nFileProgressSize;
        public string sResumableUploadID;
        public string sMd5;
        public string sMultipartETag;
        public cEnums.eErrorCodes Status;
        public cFileHashAlgorithm fileHashAlgorithm;
        public ReaderWriterLockSlim ReaderWriterLockSlim;
        public List<long> PartFileSizes;
        public List<int> UploadType;

        public InitiateMultipartUploadRequest m_InitRequest;
        public InitiateMultipartUploadResponse m_InitResponse;
        public List<UploadPartRequest> m_UploadPartRequests;
        public UploadPartResponse m_PartResponse;
        public UploadPartResponse[] m_Etags;
        public CompleteMultipartUploadRequest m_CompleteRequest;
        public CompleteMultipartUploadResponse m_CompleteResponse;
        public CompleteMultipartUploadRequest m_CompleteMultipartUploadRequest;
        public CompleteMultipartUploadResponse m_CompleteMultipartUploadResponse;

        /// <summary>
        /// Resumes the upload sResumableUploadID: the parts already on S3 (same number and size)
        /// take their ETag slot and leave the list of parts to send.
        /// </summary>
        public cEnums.eErrorCodes ListMultipartUploads(AmazonS3Client s3Client)
        {
            ListPartsResponse oParts = s3Client.ListParts(new ListPartsRequest { BucketName = m_AmazonS3.BUCKET_NAME, Key = KeyName, UploadId = sResumableUploadID });
            foreach (PartDetail oPart in oParts.Parts)
            {
                UploadPartRequest oSent = m_UploadPartRequests.FirstOrDefault(r => r.PartNumber == oPart.PartNumber && r.PartSize == oPart.Size);
                if (oSent == null)
                    continue;
                m_Etags[oPart.PartNumber - 1] = new UploadPartResponse { ETag = oPart.ETag, PartNumber = oPart.PartNumber };
                m_UploadPartRequests.Remove(oSent);
            }
            m_InitResponse = new InitiateMultipartUploadResponse { BucketName = m_AmazonS3.BUCKET_NAME, Key = KeyName, UploadId = sResumableUploadID };
            return cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
        }

        /// <summary>
        /// Starts the upload, unless ListMultipartUploads resumed one.
        /// </summary>
        public cEnums.eErrorCodes InitiateMultipartUpload(AmazonS3Client s3Client)
        {
            if (m_InitResponse == null || string.IsNullOrEmpty(m_InitResponse.UploadId))
                m_InitResponse = s3Client.InitiateMultipartUpload(m_InitRequest);
            return cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
        }

        public cEnums.eErrorCodes PutUploadPart(AmazonS3Client s3Client, UploadPartRequest oRequest)
        {
            m_PartResponse = s3Client.UploadPart(oRequest);
            return cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
        }

        public cEnums.eErrorCodes PutCompleteMultipartUpload(AmazonS3Client s3Client)
        {
            m_CompleteMultipartUploadResponse = s3Client.CompleteMultipartUpload(m_CompleteMultipartUploadRequest);
            return cEnums.eErrorCodes.SUCCESS;
        }
    }
}
