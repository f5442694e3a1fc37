using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using QuareRel.Engine;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // After an organize run with the backup option on, the organizer summary is zipped and uploaded
    // (frmWizard: CopyPhotoOrganizeInfoToAWS, then UploadUserPhotoOrganizerInfoToAWS) and stands in the store.
    [Collection("Backup engine")]
    public class OrganizerSummaryUploadTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();
        string sSummaryFile;

        public void Dispose()
        {
            if (sSummaryFile != null)
                File.Delete(sSummaryFile);
            oEnv.Dispose();
        }

        [Fact]
        public void OrganizerSummary_OfARunBeforeSignIn_IsZippedAndStoredUnderTheUsersKey()
        {
            // The program's start places the organizer's files while no one is signed in (InitPath, machine -1).
            cGlobalSettings.nUserMachineId = -1;
            PhotoOrganizerCore.cGlobalSettings.InitPath();
            sSummaryFile = Path.Combine(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath(), "OrganizeSummary.xml");
            File.WriteAllText(sSummaryFile, "<summary moved=\"3\" />");
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            // An organize run: its scan (Scan.StartScan, here with no folders saved for it, so it ends at once through the
            // same finally), then the close of its summary page, which cancels the wizard's work and starts the upload.
            new Scan().StartScan(new QuareRel.Engine.DataParser.cBackupData(), cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, null);
            using (frmWizard oWizard = new frmWizard())
                oWizard.BeforeCloseWizard();

            string sCopy = cBackupSmartData.CopyPhotoOrganizeInfoToAWS();
            Assert.Equal(eErrorCodes.SUCCESS, cBackupSmartData.UploadUserPhotoOrganizerInfoToAWS(sCopy));

            string sPrefix = string.Format("photo-backup/UserData/{0}/{1}/Smart/", cGlobalSettings.nUserId, cGlobalSettings.nUserMachineId);
            string sObject = Directory.GetFiles(oEnv.oStandIns.BucketDir("photo-backup")).Where(f => !f.EndsWith(".meta"))
                .Single(f => Uri.UnescapeDataString(Path.GetFileName(f)).StartsWith(sPrefix));
            using (ZipArchive oZip = ZipFile.OpenRead(sObject))
            using (StreamReader oReader = new StreamReader(oZip.Entries.Single(e => e.Name == "OrganizeSummary.xml").Open()))
                Assert.Equal("<summary moved=\"3\" />", oReader.ReadToEnd());
        }
    }
}
