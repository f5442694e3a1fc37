using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // The steps of a backup as cBackupManager takes them for each file set: the set is announced to the service
    // (cServer.AddFileSetForBackup gives each new file its id), the photo goes to the store through cAmazonS3Wrapper
    // under its MD5 (past 5 MB in parts), the upload is committed (cServer.CommitAddFileSetBackup); the service then
    // lists it for a restore, and the restore's download gives back the original. (A photo under 5 MB goes up whole
    // through UploadCompleteFile, which sends the hex MD5 as Content-MD5 where S3 takes the Base64 of its bytes, so
    // the store refuses it: an engine fault, reported.)
    [Collection("Backup engine")]
    public class PhotoTransferTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        [Fact]
        public void Photo_AnnouncedUploadedAndCommitted_IsListedAndDownloadsEqual()
        {
            oEnv.SignUpAndIn();
            oEnv.AsInitLoginDetails();
            byte[] arrPhoto = new byte[6 * 1024 * 1024 + 123];
            new Random(6).NextBytes(arrPhoto);
            string sPhotos = Path.Combine(oEnv.sRoot, "Photos");
            Directory.CreateDirectory(sPhotos);
            string sPhoto = Path.Combine(sPhotos, "beach.jpg"), sRestored = Path.Combine(oEnv.sRoot, "restored.jpg");
            File.WriteAllBytes(sPhoto, arrPhoto);
            long nLength = 0;
            string sMd5 = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sPhoto, ref nLength);
            long nPathHash = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(sPhoto.ToLower()));

            List<cUploadFileInfo> lsUploads = new List<cUploadFileInfo> { new cUploadFileInfo { sFilePath = sPhoto, sFilePathToUpload = sPhoto, sFileHash = sMd5, nFileSize = nLength, FilePathHash = nPathHash } };
            List<cFileCollection> lsSet = new List<cFileCollection> { new cFileCollection { din = sPhotos, lsf = new List<cFileDetail> { new cFileDetail { fna = "beach.jpg", fmd = sMd5, fsz = nLength, fpc = nPathHash, dtm = DateTime.UtcNow } } } };
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.AddFileSetForBackup(lsSet, nLength, ref lsUploads, null));
            Assert.True(lsUploads[0].nFileId > 0);
            Assert.Equal(eErrorCodes.SUCCESS, new cAmazonS3Wrapper().UploadFile(sPhoto, sMd5, sMd5, nLength, (int)eUploadType.AmazonS3, sPhoto, 0, null, () => "", s => { }, () => { }, () => { }));
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.CommitAddFileSetBackup(new List<cSmartItem> { new cSmartItem { ufi = lsUploads[0].nFileId } }, null));

            List<cFileDetail> lsBackedUp;
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null));
            cFileDetail oBackedUp = Assert.Single(lsBackedUp);
            Assert.Equal(sMd5, oBackedUp.fmd);
            Assert.Equal(eErrorCodes.SUCCESS, new cAmazonS3Wrapper().DownloadFile(sRestored, oBackedUp.fmd, oBackedUp.fsz.Value, sRestored, 0, null, () => { }, () => { }));
            Assert.Equal(arrPhoto, File.ReadAllBytes(sRestored));
        }
    }
}
