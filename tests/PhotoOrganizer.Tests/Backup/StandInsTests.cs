using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Xunit;

namespace PhotoOrganizer.Tests.Backup
{
    // The S3 store as the program's client reaches it: AWSSDK.S3 configured as cAmazonS3.AmazonInvoke configures it
    // (region, ServiceURL, path-style). The engine's uploads and restores (Backup*Tests) stand on it.
    [Collection("Backup engine")]
    public class StandInsTests : IDisposable
    {
        readonly cStandIns oStandIns = new cStandIns();

        public void Dispose()
        {
            oStandIns.Dispose();
        }

        [Fact]
        public void Store_KeepsWhatTheSdkPuts_WholeRangedAndMultipart_AndAnswersNoSuchKey()
        {
            AmazonS3Config oConfig = new AmazonS3Config { RegionEndpoint = RegionEndpoint.USEast1 };
            oConfig.ServiceURL = oStandIns.sS3Url;
            oConfig.ForcePathStyle = true;
            string sFile = Path.Combine(oStandIns.sDataDir, "photo.jpg");
            byte[] arrPhoto = new byte[6 * 1024 * 1024 + 123];
            new Random(7).NextBytes(arrPhoto);
            File.WriteAllBytes(sFile, arrPhoto);
            using (AmazonS3Client oClient = new AmazonS3Client(new SessionAWSCredentials("key", "secret", "token"), oConfig))
            {
                PutObjectResponse oPut = oClient.PutObject(new PutObjectRequest { BucketName = "photo-backup", Key = "a/photo.jpg", FilePath = sFile });
                Assert.Equal(oPut.ETag, oClient.GetObjectMetadata(new GetObjectMetadataRequest { BucketName = "photo-backup", Key = "a/photo.jpg" }).ETag);
                using (GetObjectResponse oRange = oClient.GetObject(new GetObjectRequest { BucketName = "photo-backup", Key = "a/photo.jpg", ByteRange = new ByteRange(100, 199) }))
                {
                    MemoryStream oPart = new MemoryStream();
                    oRange.ResponseStream.CopyTo(oPart);
                    Assert.Equal(arrPhoto.Skip(100).Take(100), oPart.ToArray());
                }

                string sUploadId = oClient.InitiateMultipartUpload(new InitiateMultipartUploadRequest { BucketName = "photo-backup", Key = "b/photo.jpg" }).UploadId;
                List<PartETag> lsParts = new List<PartETag>();
                for (int nPart = 1; nPart <= 2; nPart++)
                {
                    long nStart = (nPart - 1) * 5L * 1024 * 1024;
                    UploadPartResponse oPartAnswer = oClient.UploadPart(new UploadPartRequest { BucketName = "photo-backup", Key = "b/photo.jpg", UploadId = sUploadId, PartNumber = nPart, FilePath = sFile, FilePosition = nStart, PartSize = Math.Min(5L * 1024 * 1024, arrPhoto.Length - nStart) });
                    lsParts.Add(new PartETag(nPart, oPartAnswer.ETag));
                }
                Assert.Equal(2, oClient.ListParts(new ListPartsRequest { BucketName = "photo-backup", Key = "b/photo.jpg", UploadId = sUploadId }).Parts.Count);
                oClient.CompleteMultipartUpload(new CompleteMultipartUploadRequest { BucketName = "photo-backup", Key = "b/photo.jpg", UploadId = sUploadId, PartETags = lsParts });
                using (GetObjectResponse oWhole = oClient.GetObject(new GetObjectRequest { BucketName = "photo-backup", Key = "b/photo.jpg" }))
                {
                    MemoryStream oAll = new MemoryStream();
                    oWhole.ResponseStream.CopyTo(oAll);
                    Assert.Equal(arrPhoto, oAll.ToArray());
                }

                AmazonS3Exception oMissing = Assert.Throws<AmazonS3Exception>(() => oClient.GetObject(new GetObjectRequest { BucketName = "photo-backup", Key = "none.jpg" }));
                Assert.Equal("NoSuchKey", oMissing.ErrorCode);
            }
        }
    }
}
