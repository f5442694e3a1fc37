using System;
using System.Collections.Generic;
using System.IO;
using QuareRel.Engine.Backup;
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
            string sMd5 = oEnv.BackUp(sPhoto);

            List<cFileDetail> lsBackedUp;
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null));
            cFileDetail oBackedUp = Assert.Single(lsBackedUp);
            Assert.Equal(sMd5, oBackedUp.fmd);
            Assert.Equal("beach.jpg", oBackedUp.fna);
            Assert.Equal(eErrorCodes.SUCCESS, new cAmazonS3Wrapper().DownloadFile(sRestored, oBackedUp.fmd, oBackedUp.fsz.Value, sRestored, 0, null, () => { }, () => { }));
            Assert.Equal(arrPhoto, File.ReadAllBytes(sRestored));
        }
    }
}
