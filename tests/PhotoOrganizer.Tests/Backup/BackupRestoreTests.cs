using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IPCCommunication;
using PhotoOrganizer.UserControls;
using QuareRel.Engine;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Restore;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // Photos backed up by the engine's backup run (whose scan types them) restored to another folder through
    // cRestoreManager (smart: by type; custom: a folder picked in the restore tree, with its subfolder), equal to the originals; SUCCESS is
    // what the restore log's rows for this run say. The stop button of ucRestoreProgress stops a running restore.
    [Collection("Backup engine")]
    public class BackupRestoreTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();
        readonly string sPhotos;
        readonly Dictionary<string, byte[]> dictPhotos;

        public BackupRestoreTests()
        {
            sPhotos = Path.Combine(oEnv.sRoot, "Photos");
            // Photos by their path below the photos folder; one stands in a subfolder.
            dictPhotos = BackupJobEnv.WritePhotos(sPhotos, "beach.jpg", "party.jpg", "snow.jpg", Path.Combine("Trip", "hike.jpg"));
        }

        public void Dispose()
        {
            oEnv.Dispose();
        }

        /// <summary>
        /// Backs the photos up through the engine's backup run, as the program starts it (it scans the folder and types
        /// each file), and gives the request to restore this machine's backup to another folder (sRestored).
        /// </summary>
        stCustomRestoreData BackUpAndAskForARestore(out string sRestored)
        {
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            new cBackupClientManager().StartBackup(new QuareRel.Engine.DataParser.cBackupData { lsCustomIncludedDirectory = new List<string> { sPhotos } }, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, false);
            sRestored = Path.Combine(oEnv.sRoot, "Restored");
            Directory.CreateDirectory(sRestored);
            List<cUserMachines> lsMachines;
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oRbRestClient.GetUserMachines(cGlobalSettings.nUserId, out lsMachines));
            return new stCustomRestoreData
            {
                UserMachineId = cGlobalSettings.nUserMachineId,
                CurrentMachine = lsMachines.Single(m => m.umi == cGlobalSettings.nUserMachineId),
                restoreOption = cClientEnum.RestoreOptions.RestoreToCustomLocation,
                RestoreFolderPath = sRestored
            };
        }

        /// <summary>The photos folder picked in the restore tree: found from the machine's root down, one level a call.</summary>
        void PickThePhotosFolder(stCustomRestoreData oRequest)
        {
            cUserDir oFolder = null;
            string sRoot = Path.GetPathRoot(sPhotos);
            foreach (string sName in new[] { sRoot }.Concat(sPhotos.Substring(sRoot.Length).Split(Path.DirectorySeparatorChar)))
            {
                List<cUserDir> lsLevel;
                Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oRbRestClient.GetUserDirectoryTreeList(new cDirTree { umi = oRequest.UserMachineId, did = oFolder == null ? 0 : oFolder.did }, out lsLevel));
                oFolder = lsLevel.Single(d => d.dna == sName);
            }
            oRequest.oRestoreType = cClientEnum.RESTORE_TYPE.RESTORE_CUSTOM;
            oRequest.TopNodeText = cGlobalSettings.cStringConstant.MyComputerNodeText;
            oRequest.oIncludedDirectoryList = new List<cPathAndDirId> { new cPathAndDirId { sDirectoryPath = sPhotos, nDirId = oFolder.did.Value, nUserDirId = oFolder.udi.Value, nLevel = oFolder.lvl.Value, dno = oFolder.dno, userDir = oFolder, bChecked = true } };
        }

        /// <summary>
        /// The restored photos equal the originals and stand as they stood (the subfolder's photo in a subfolder of the
        /// same name below the others; a smart restore names the folders as the service's smart list does, lower-cased,
        /// which Windows does not tell apart), and the restore log's summary says all were restored.
        /// </summary>
        void AssertAllRestored(string sRestored)
        {
            QuareRel.cRbRestoreLogSummary oLogged = cGlobalSettings.fileProcessLogger.GetLastRestoreDetail(0);
            Assert.Equal(new object[] { eErrorCodes.SUCCESS, dictPhotos.Count }, new object[] { oLogged.InterruptCode, oLogged.TotalFiles });
            string sRestoredPhotos = Path.GetDirectoryName(Directory.GetFiles(sRestored, "beach.jpg", SearchOption.AllDirectories).Single());
            foreach (KeyValuePair<string, byte[]> kvPhoto in dictPhotos)
            {
                string sFile = Directory.GetFiles(sRestored, Path.GetFileName(kvPhoto.Key), SearchOption.AllDirectories).Single();
                Assert.Equal(kvPhoto.Key, sFile.Substring(sRestoredPhotos.Length + 1), ignoreCase: true);
                Assert.Equal(kvPhoto.Value, File.ReadAllBytes(sFile));
            }
        }

        [Fact]
        public void SmartRestore_ToAnotherFolder_GivesBackTheOriginals()
        {
            string sRestored;
            stCustomRestoreData oRequest = BackUpAndAskForARestore(out sRestored);
            oRequest.SmartSelectionSettings = new List<int> { (int)QuareRel.RightBackupClient.cEnums.eSmartOptions.PICTURES };

            Assert.Equal(eErrorCodes.SUCCESS, new cRestoreManager().StartSmartRestore(oRequest));
            AssertAllRestored(sRestored);
        }

        [Fact]
        public void CustomRestore_OfTheBackedUpFolder_ToAnotherFolder_GivesBackTheOriginals()
        {
            // Among the photos, one under 5 MB goes up in one part and comes down whole, its MD5 checked against the stored one.
            byte[] arrSmall = new byte[300 * 1024];
            new Random(5).NextBytes(arrSmall);
            File.WriteAllBytes(Path.Combine(sPhotos, "small.jpg"), arrSmall);
            dictPhotos["small.jpg"] = arrSmall;
            string sRestored;
            stCustomRestoreData oRequest = BackUpAndAskForARestore(out sRestored);
            PickThePhotosFolder(oRequest);

            Assert.Equal(eErrorCodes.SUCCESS, new cRestoreManager().StartCustomRestore(oRequest));
            AssertAllRestored(sRestored);
        }

        [Fact]
        public void DownloadCompleteFile_OfAMissingPhoto_TwiceOnOneStoreClient_GivesAnErrorCodeEachTime()
        {
            oEnv.SignUpAndIn();
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            QuareRel.Engine.Storage.cAmazonS3 oStore = new cAmazonS3Wrapper().InitializeAmazonS3(1, WebRequestType.GET);
            string sStatus = string.Empty;
            for (int i = 0; i < 2; i++)
                Assert.NotEqual(eErrorCodes.SUCCESS, oStore.DownloadCompleteFile(Path.Combine(oEnv.sRoot, "missing.jpg"), "missing.jpg", ref sStatus, true, 1000, null, () => { }));
        }

        [Fact]
        public void CancelOnTheRestoreProgress_StopsTheRestoreAfterThePhotoInHand()
        {
            string sRestored;
            stCustomRestoreData oRequest = BackUpAndAskForARestore(out sRestored);
            PickThePhotosFolder(oRequest);
            ucFooter oFooter = new ucFooter();
            using (Form oWindow = new Form())
            using (ManualResetEvent evtOneRestored = new ManualResetEvent(false))
            using (ManualResetEvent evtCancelled = new ManualResetEvent(false))
            {
                oWindow.Controls.Add(oFooter.oRestoreProgress);
                oWindow.Show();
                // The restore runs beside the window, as the program runs it; it waits after the first photo until the
                // stop button is pressed.
                cRestoreManager oManager = new cRestoreManager();
                oManager.evtRestoreProgress += (sender, e) =>
                {
                    if (e.FilesUploadedDownloaded == 1 && !evtOneRestored.WaitOne(0))
                    {
                        evtOneRestored.Set();
                        evtCancelled.WaitOne(30000);
                    }
                };
                Task<eErrorCodes> tRestore = Task.Run(() => oManager.StartCustomRestore(oRequest));
                while (!evtOneRestored.WaitOne(10) && !tRestore.IsCompleted)
                    Application.DoEvents();
                oFooter.oRestoreProgress.btnCancelRestore.PerformClick();
                evtCancelled.Set();

                Assert.Equal(eErrorCodes.SUCCESS, tRestore.Result);
            }
            Assert.Single(Directory.GetFiles(sRestored, "*.jpg", SearchOption.AllDirectories));
        }
    }
}
