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

    // The plan's limits stay in force on a trial account: a file set past the quota is refused as a whole, and a
    // file past the plan's file size is dropped from the uploads (cServer.AddFileSetForBackup); the client refuses to
    // upload a file past the plan's file size itself (ScannerRules.IsFileSizeAllowedToUpload).
    [Collection("Backup engine")]
    public class PlanChecksTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        static List<cFileCollection> Set(long nSize)
        {
            return new List<cFileCollection> { new cFileCollection { din = "/photos", lsf = new List<cFileDetail> { new cFileDetail { fna = "big.mov", fmd = "0123456789abcdef0123456789abcdef", fsz = nSize, fpc = 42 } } } };
        }

        [Fact]
        public void AddFileSetForBackup_PastTheQuota_IsRefused_AndAFilePastTheSizeLimitIsNotUploaded()
        {
            oEnv.SignUpAndIn();

            List<cUploadFileInfo> lsUploads = new List<cUploadFileInfo> { new cUploadFileInfo { FilePathHash = 42, nFileSize = 3L << 30 } };
            Assert.Equal(eErrorCodes.USER_QUOTA_EXCEEDED, cGlobalSettings.oServer.AddFileSetForBackup(Set(3L << 30), 3L << 30, ref lsUploads, null));
            Assert.Equal(0, lsUploads[0].nFileId);

            lsUploads = new List<cUploadFileInfo> { new cUploadFileInfo { FilePathHash = 42, nFileSize = 200L << 20 } };
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.AddFileSetForBackup(Set(200L << 20), 200L << 20, ref lsUploads, null));
            Assert.Empty(lsUploads);
        }

        [Fact]
        public void Upload_PastThePlansFileSize_IsRefusedByTheClient()
        {
            oEnv.SignUpAndIn();
            // The sign-in's settings keep the plan's file size limit (BackupUserMaxFileSize).
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            string sSummary = Path.Combine(oEnv.sRoot, "Summary");
            Directory.CreateDirectory(sSummary);
            byte[] arrBig = new byte[cGlobalSettings.nUploadFileSizeLimitForTrial + 1];
            new Random(7).NextBytes(arrBig);
            File.WriteAllBytes(Path.Combine(sSummary, "big.db"), arrBig);

            Assert.Equal(eErrorCodes.CLIENT_FAILED, QuareRel.Engine.cBackupSmartData.UploadUserPhotoOrganizerInfoToAWS(sSummary));
            Assert.False(Directory.Exists(oEnv.oStandIns.BucketDir("photo-backup")));
        }
    }
}
