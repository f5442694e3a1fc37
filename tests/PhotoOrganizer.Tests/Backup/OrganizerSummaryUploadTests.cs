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

    // Job 2: after an organize run with the backup option on, the organizer summary is zipped and uploaded
    // (frmWizard: CopyPhotoOrganizeInfoToAWS, then UploadUserPhotoOrganizerInfoToAWS) and stands in the store.
    [Collection("Backup engine")]
    public class OrganizerSummaryUploadTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        [Fact]
        public void OrganizerSummary_IsZippedAndStoredUnderTheUsersKey()
        {
            oEnv.SignUpAndIn();
            oEnv.AsInitLoginDetails();
            string sSummary = PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath();
            Directory.CreateDirectory(sSummary);
            File.WriteAllText(Path.Combine(sSummary, "OrganizeSummary.xml"), "<summary moved=\"3\" />");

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
