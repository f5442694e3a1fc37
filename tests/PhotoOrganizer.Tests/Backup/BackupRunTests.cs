using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.UserControls;
using QuareRel.Engine;
using QuareRel.Engine.DataParser;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // The queued photos backed up (cBackupClientManager -> cBackupManager.StartBackup -> AddFileSetForBackup ->
    // upload -> commit): each photo stands in the store and the service lists it as committed.
    [Collection("Backup engine")]
    public class BackupRunTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();
        readonly string sPhotos;
        readonly Dictionary<string, byte[]> dictPhotos;

        public BackupRunTests()
        {
            sPhotos = Path.Combine(oEnv.sRoot, "Photos");
            dictPhotos = BackupJobEnv.WritePhotos(sPhotos, "beach.jpg", "party.jpg", "snow.jpg");
        }

        public void Dispose()
        {
            oEnv.Dispose();
        }

        [Fact]
        public void Backup_OfThePhotos_StoresAndCommitsEachOne()
        {
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            cBackupData oBackupData = new cBackupData { CustomSelection = 1, lsCustomIncludedDirectory = new List<string> { sPhotos } };
            Assert.Equal(eErrorCodes.SUCCESS, new cBackupClientManager().StartBackup(oBackupData, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, false));

            List<cFileDetail> lsBackedUp;
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null));
            Assert.Equal(dictPhotos.Keys.OrderBy(n => n), lsBackedUp.Select(f => f.fna).OrderBy(n => n));
            string[] arrStored = Directory.GetFiles(oEnv.oStandIns.BucketDir("photo-backup")).Where(f => !f.EndsWith(".meta")).ToArray();
            foreach (byte[] arrPhoto in dictPhotos.Values)
                Assert.Contains(arrStored, f => File.ReadAllBytes(f).SequenceEqual(arrPhoto));
        }

        [Fact]
        public void Backup_OfAFolderWithPhotosAndAnotherFile_BacksUpEveryFile()
        {
            // The scan maps the drive to PICTURES | CUSTOM_SELECTION (the other file): the backup takes each option of the two.
            // A photo in a subfolder puts a folder in the pictures' bunch that the other option's list lacks.
            File.WriteAllText(Path.Combine(sPhotos, "notes.txt"), "hi");
            Directory.CreateDirectory(Path.Combine(sPhotos, "lake"));
            File.Move(Path.Combine(sPhotos, "snow.jpg"), Path.Combine(sPhotos, "lake", "snow.jpg"));
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            cBackupClientManager oManager = new cBackupClientManager();
            IPCCommunication.stCompleteProgress oLastUpload = null;
            oManager.evtBackupProgress += (sender, oProgress) => { if (oProgress.oProgressType == IPCCommunication.eProgressType.ProgressUploadDownload) oLastUpload = oProgress; };
            Assert.Equal(eErrorCodes.SUCCESS, oManager.StartBackup(new cBackupData { lsCustomIncludedDirectory = new List<string> { sPhotos } }, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, false));

            List<cFileDetail> lsBackedUp;
            cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null);
            Assert.Equal(dictPhotos.Keys.Concat(new[] { "notes.txt" }).OrderBy(n => n), (lsBackedUp ?? new List<cFileDetail>()).Select(f => f.fna).OrderBy(n => n));
            // The files done of all, as the footer shows them, once the last file is up: the files of both options.
            Assert.Equal(new long[] { dictPhotos.Count + 1, dictPhotos.Count + 1 }, new long[] { oLastUpload.FilesUploadedDownloaded, oLastUpload.TotalFiles });
        }

        [Fact]
        public void Backup_OfAFilePastThePlansFileSize_SkipsItAndSendsNothing()
        {
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            // One byte past the plan's limit (BackupUserMaxFileSize), written sparse: nothing reads its bytes.
            string sBig = Path.Combine(oEnv.sRoot, "Videos");
            Directory.CreateDirectory(sBig);
            using (FileStream oStream = File.Create(Path.Combine(sBig, "big.mov")))
                oStream.SetLength(cGlobalSettings.nUploadFileSizeLimitForTrial + 1);
            cBackupClientManager oManager = new cBackupClientManager();
            IPCCommunication.stCompleteProgress oLast = null;
            oManager.evtBackupProgress += (sender, oProgress) => oLast = oProgress;

            Assert.Equal(eErrorCodes.SUCCESS, oManager.StartBackup(new cBackupData { lsCustomIncludedDirectory = new List<string> { sBig } }, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, false));
            Assert.Equal(1, oLast.nFilesSkipped);
            List<cFileDetail> lsBackedUp;
            cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null);
            Assert.Empty(lsBackedUp ?? new List<cFileDetail>());
            Assert.False(Directory.Exists(oEnv.oStandIns.BucketDir("photo-backup")) && Directory.GetFiles(oEnv.oStandIns.BucketDir("photo-backup")).Any());
        }

        [Fact]
        public void StoreClient_TakesTheSavedProxy_AndTheAccountKeepsItsOwnName()
        {
            // The proxy saved in the settings is what each of the backup's store clients is made with.
            oEnv.SignUpAndIn();
            Assert.True(cGlobalSettings.oScanSettings.SetInternetSettings(true, false, "proxy.example.org", 3128, true, "joe", "pw"));
            QuareRel.Engine.Storage.cAmazonS3 oClient = new QuareRel.Engine.Backup.cAmazonS3Wrapper().InitializeAmazonS3(0, QuareRel.Engine.Backup.WebRequestType.PUT);
            Assert.Equal(new object[] { true, "proxy.example.org", 3128, "joe", "pw" }, new object[] { oClient.UseProxy, oClient.ProxyHost, oClient.ProxyPort, oClient.UserName, oClient.Passoword });
            Dictionary<string, object> dictSettings;
            Assert.True(cGlobalSettings.oScanSettings.GetSettings(out dictSettings));
            Assert.Equal("Ann", dictSettings[QuareRel.RightBackupClient.cEnums.eSettingKey.UserName.ToString()]);
        }

        [Fact]
        public void SetConfigurationValue_StoresTheUsedSpace()
        {
            oEnv.SignUpAndIn();
            cGlobalSettings.oScanSettings.SetConfigurationValue(QuareRel.RightBackupClient.cEnums.eSettingKey.UsedSpace, 4096L);
            Assert.Equal(4096L, cGlobalSettings.oScanSettings.GetUsedSpace());
        }

        [Fact]
        public void BackupLog_OfAFreshDatabase_TellsARunWithAFailedFile()
        {
            // A run's rows go to the backup log as the restore log's do (by the run's summary id); one file failed.
            cGlobalSettings.SetUserDBPath();
            QuareRel.FileProcessLogger oLogger = new QuareRel.FileProcessLogger();
            Assert.Equal(eErrorCodes.SUCCESS, oLogger.InitDB());
            oLogger.oDbfBackup.FillBlankDataSet("Select * from BackupLog");
            foreach (eErrorCodes eStatus in new[] { eErrorCodes.SUCCESS, eErrorCodes.CLIENT_BACKUP_FAILED })
            {
                System.Data.DataRow oRow = oLogger.oDbfBackup.oDsUpdate.Tables[0].NewRow();
                oRow["FileId"] = (int)eStatus + 1;
                oRow["Crc"] = 5;
                oRow["Status"] = (int)eStatus;
                oRow["SummaryId"] = 7;
                oLogger.oDbfBackup.oDsUpdate.Tables[0].Rows.Add(oRow);
            }
            Assert.True(oLogger.oDbfBackup.UpdateViaDataSet());
            Assert.True(oLogger.IsBackupLogHasMultipleErrorCodes(7));
        }

        [Fact]
        public void Backup_CancelledFromTheFootersProgress_StoresNothingAndEndsOnTheCancelNote()
        {
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            using (Form oWindow = new Form())
            {
                ucFooter oFooter = new ucFooter { Dock = DockStyle.Bottom };
                oWindow.Controls.Add(oFooter);
                oWindow.Show();
                // The backup runs on its own thread as the window starts it; the user presses the progress' cancel
                // button as soon as the footer shows it, and the run ends with its last progress (stop or complete).
                bool bEnded = false;
                delBackupProgress oPressCancel = (sender, oProgress) =>
                {
                    bEnded = oProgress.oProgressType == IPCCommunication.eProgressType.ProgressStop || oProgress.oProgressType == IPCCommunication.eProgressType.ProgressComplete;
                    oFooter.Invoke(new Action(() =>
                    {
                        if (oFooter.pnl_bk_left_progress.Controls.Contains(oFooter.oBackupProgress))
                            oFooter.oBackupProgress.btnCancelBackup.PerformClick();
                    }));
                };
                cGlobalSettings.oBackupClientManager.evtBackupProgress += oPressCancel;
                try
                {
                    cGlobalSettings.oBackupClientManager.StartBackup(new cBackupData { lsCustomIncludedDirectory = new List<string> { sPhotos } }, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, true);
                    for (int i = 0; i < 3000 && !bEnded; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                }
                finally
                {
                    cGlobalSettings.oBackupClientManager.evtBackupProgress -= oPressCancel;
                }

                Assert.True(oFooter.pnl_bk_left_progress.Controls.Contains(oFooter.oBackupCancelComplete));
                Assert.False(cGlobalSettings.bIsBackupGoingOn);
            }
            List<cFileDetail> lsBackedUp;
            cGlobalSettings.oRbRestClient.GetUserSmartFilesList(cGlobalSettings.nUserMachineId, 0, 500, new cGetSMTInput(), out lsBackedUp, null);
            Assert.Empty(lsBackedUp ?? new List<cFileDetail>());
            Assert.False(Directory.Exists(oEnv.oStandIns.BucketDir("photo-backup")) && Directory.GetFiles(oEnv.oStandIns.BucketDir("photo-backup")).Any());
        }
    }
}
