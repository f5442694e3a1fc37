using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuareRel.RightBackupClient;
using RightBackupService;
using Xunit;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // The two servers the backup engine needs, as the program's own client pieces reach them: the backup service
    // through its data contracts and request signature (cServiceAuth), the store through AWSSDK.S3 configured
    // as cAmazonS3.AmazonInvoke configures it. The engine's jobs (Backup*Tests) stand on these.
    [Collection("Backup engine")]
    public class StandInsTests : IDisposable
    {
        readonly cStandIns oStandIns = new cStandIns();

        public void Dispose()
        {
            oStandIns.Dispose();
        }

        TOut Post<TIn, TOut>(string sFunction, TIn oInput, bool bSigned = true)
        {
            using (WebClient oClient = new WebClient())
            {
                if (bSigned)
                {
                    long lTimeStamp = cServiceAuth.GenerateTimeStamp();
                    oClient.Headers.Add(HttpRequestHeader.Authorization, cServiceAuth.GenerateSignature(lTimeStamp).ToString());
                    oClient.Headers.Add("RBTimeStamp", lTimeStamp.ToString());
                }
                MemoryStream oBody = new MemoryStream();
                new DataContractJsonSerializer(typeof(TIn)).WriteObject(oBody, oInput);
                byte[] arrAnswer = oClient.UploadData(oStandIns.sRestUrl + sFunction, "POST", oBody.ToArray());
                return (TOut)new DataContractJsonSerializer(typeof(TOut)).ReadObject(new MemoryStream(arrAnswer));
            }
        }

        [Fact]
        public void BackupService_SignsInTheRegisteredUser_RefusesAWrongPasswordAndAnUnsignedRequest()
        {
            Dictionary<string, object> dictRegistered = Post<cUserDetail, cList>("RegisterUser", new cUserDetail { eml = "ann@example.org", pwd = "secret", mcn = "desk", hh = "H1" }).ToDictionary(x => x.K, x => x.V);
            Assert.Equal(eErrorCodes.SUCCESS, (eErrorCodes)dictRegistered["ErrorCode"]);

            Dictionary<string, object> dictWrong = Post<cUserDetail, cList>("LoginUser", new cUserDetail { eml = "ann@example.org", pwd = "guess", hh = "H1" }).ToDictionary(x => x.K, x => x.V);
            Assert.Equal(eErrorCodes.UNAUTHORIZED, (eErrorCodes)dictWrong["ErrorCode"]);
            Assert.False(dictWrong.ContainsKey("UserID"));

            Dictionary<string, object> dictSignedIn = Post<cUserDetail, cList>("LoginUser", new cUserDetail { eml = "ann@example.org", pwd = "secret", hh = "H1" }).ToDictionary(x => x.K, x => x.V);
            Assert.Equal(eErrorCodes.SUCCESS, (eErrorCodes)dictSignedIn["ErrorCode"]);
            Assert.Equal(dictRegistered["UserID"], dictSignedIn["UserID"]);
            Assert.Equal(dictRegistered["UserMachineID"], dictSignedIn["UserMachineID"]);
            Assert.Equal("Trial", dictSignedIn["PlanDescription"]);

            WebException oRefused = Assert.Throws<WebException>(() => Post<cUserDetail, cList>("LoginUser", new cUserDetail { eml = "ann@example.org", pwd = "secret" }, false));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)oRefused.Response).StatusCode);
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
