using System;
using System.IO;
using QuareRel.Engine.Backup;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // The transfers of a backup and a restore (cBackupManager's uploads, cRestoreManager's downloads) go through
    // cAmazonS3Wrapper to the store, with the credentials the service hands out: a photo past 5 MB goes up in parts
    // under its MD5 and comes back equal. (A smaller one goes up whole through UploadCompleteFile, which sends the
    // hex MD5 as Content-MD5 where S3 takes the Base64 of its bytes, so the store refuses it: an engine fault.)
    [Collection("Backup engine")]
    public class PhotoTransferTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        [Fact]
        public void Photo_UploadedInPartsUnderItsMd5_DownloadsEqual()
        {
            int nSize = 6 * 1024 * 1024 + 123;
            oEnv.SignUpAndIn();
            oEnv.AsInitLoginDetails();
            byte[] arrPhoto = new byte[nSize];
            new Random(nSize).NextBytes(arrPhoto);
            string sPhoto = Path.Combine(oEnv.sRoot, "photo.jpg"), sRestored = Path.Combine(oEnv.sRoot, "restored.jpg");
            File.WriteAllBytes(sPhoto, arrPhoto);
            long nLength = 0;
            string sMd5 = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sPhoto, ref nLength);

            Assert.Equal(eErrorCodes.SUCCESS, new cAmazonS3Wrapper().UploadFile(sPhoto, sMd5, sMd5, nLength, (int)eUploadType.AmazonS3, sPhoto, 0, null, () => "", s => { }, () => { }, () => { }));
            Assert.Equal(eErrorCodes.SUCCESS, new cAmazonS3Wrapper().DownloadFile(sRestored, sMd5, nLength, sRestored, 0, null, () => { }, () => { }));

            Assert.Equal(arrPhoto, File.ReadAllBytes(sRestored));
        }
    }
}
