using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IPCCommunication;
using QuareRel;
using QuareRel.Engine;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Restore;
using QuareRel.RightBackupClient;
using cClientEnum = PhotoOrganizer.cClientEnum;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace BackupExample
{
    /// <summary>
    /// Backs a folder up and restores it twice through the backup engine, making only the calls its callers make:
    /// BackupExample.exe FOLDER RESTORE_FOLDER [EMAIL PASSWORD]. Each step prints the engine's answer.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // The arguments and the folder are checked before anything signs in: two or four arguments, an existing folder.
            if ((args.Length != 2 && args.Length != 4) || !Directory.Exists(args[0]))
            {
                Console.WriteLine("usage: BackupExample.exe FOLDER RESTORE_FOLDER [EMAIL PASSWORD]");
                return 2;
            }
            string sFolder = Path.GetFullPath(args[0]), sRestoreTo = Path.GetFullPath(args[1]);
            string sEmail = args.Length > 2 ? args[2] : "ann@example.org", sPassword = args.Length > 3 ? args[3] : "secret";

            // The program's own start: its paths and loggers, and the organizer's photos database (its runs' scan history).
            PhotoOrganizerCore.cGlobalSettings.InitAll();
            PhotoOrganizerCore.cGlobalSettings.sqliteLogger = new PhotoOrganizer.Sqlite.cSqliteLogger();
            PhotoOrganizerCore.cGlobalSettings.sqliteLogger.InitDB();

            // 1. Register, sign in (a wrong password first), and load the stored sign-in.
            cUserDetail oUser = new cUserDetail { usn = sEmail.Split('@')[0], eml = sEmail, pwd = sPassword, mcn = Environment.MachineName, mct = (short)QuareRel.RightBackupClient.cEnums.eMachineType.PC };
            Console.WriteLine("UserRegister: {0}", cGlobalSettings.oServer.UserRegister(oUser));
            Console.WriteLine("UserLogin, wrong password: {0}", cGlobalSettings.oServer.UserLogin(new cUserDetail { eml = sEmail, pwd = sPassword + "-wrong", mcn = Environment.MachineName }));
            Console.WriteLine("UserLogin: {0}", cGlobalSettings.oServer.UserLogin(new cUserDetail { eml = sEmail, pwd = sPassword, mcn = Environment.MachineName }));
            Console.WriteLine("InitLoginDetails: {0} (user {1}, machine {2}, bucket {3}, file size limit {4})", QuareRel.Engine.Settings.cSettings.InitLoginDetails(false),
                cGlobalSettings.nUserId, cGlobalSettings.nUserMachineId, cGlobalSettings.sBucketName, cGlobalSettings.nUploadFileSizeLimitForTrial);

            // 2. The summary of the last organize run, uploaded as frmWizard does when backup is on.
            string sSummaryCopy = cBackupSmartData.CopyPhotoOrganizeInfoToAWS();
            Console.WriteLine("CopyPhotoOrganizeInfoToAWS: {0}", sSummaryCopy);
            Console.WriteLine("UploadUserPhotoOrganizerInfoToAWS: {0}", cBackupSmartData.UploadUserPhotoOrganizerInfoToAWS(sSummaryCopy));

            // 3. The folder queued for backup, as an organize run queues its photos: under the organizer's last scan id (its
            // last run's id in ScanHistory, as the wizard's run gets it from InsertScanHistoryToDB); the queue window shows
            // one row a run.
            int nScanId = PhotoOrganizerCore.cGlobalSettings.sqliteLogger.GetLastScanId();
            FileInfo[] arrFiles = new DirectoryInfo(sFolder).GetFiles("*", SearchOption.AllDirectories);
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = nScanId, nTotalFileCount = arrFiles.Length, nTotalFileSize = arrFiles.Sum(f => f.Length), OrganizeTime = DateTime.Now });
            Console.WriteLine("AddToQueue: scan id {0}, {1} files, {2} bytes", nScanId, arrFiles.Length, arrFiles.Sum(f => f.Length));

            // 4. The backup of the folder, with its progress and its result.
            string sLastProgress = null;
            cGlobalSettings.oBackupClientManager.evtBackupProgress += (sender, oProgress) =>
            {
                // A large file sends its progress once a part: a line is printed when it says something new.
                string sProgress = string.Format("  progress {0}: {1} / {2} files, {3}%, {4}", oProgress.oProgressType, oProgress.FilesUploadedDownloaded, oProgress.TotalFiles, oProgress.OverallProgress, oProgress.sCurrentFileName);
                if (sProgress != sLastProgress)
                    Console.WriteLine(sLastProgress = sProgress);
            };
            Console.WriteLine("StartBackup: {0}", cGlobalSettings.oBackupClientManager.StartBackup(new cBackupData { lsCustomIncludedDirectory = new List<string> { sFolder } }, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, false));

            // 5. Restores into another folder: smart (the pictures), then custom (the folder picked in the restore tree).
            List<cUserMachines> lsMachines;
            cGlobalSettings.oRbRestClient.GetUserMachines(cGlobalSettings.nUserId, out lsMachines);
            cUserMachines oMachine = lsMachines.Single(m => m.umi == cGlobalSettings.nUserMachineId);
            stCustomRestoreData oSmart = new stCustomRestoreData { UserMachineId = cGlobalSettings.nUserMachineId, CurrentMachine = oMachine, restoreOption = cClientEnum.RestoreOptions.RestoreToCustomLocation,
                RestoreFolderPath = Path.Combine(sRestoreTo, "smart"), SmartSelectionSettings = new List<int> { (int)QuareRel.RightBackupClient.cEnums.eSmartOptions.PICTURES } };
            Directory.CreateDirectory(oSmart.RestoreFolderPath);
            Console.WriteLine("StartSmartRestore: {0}", new cRestoreManager().StartSmartRestore(oSmart));

            cUserDir oDir = null;
            string sRoot = Path.GetPathRoot(sFolder);
            foreach (string sName in new[] { sRoot }.Concat(sFolder.Substring(sRoot.Length).Split(Path.DirectorySeparatorChar)))
            {
                List<cUserDir> lsLevel;
                cGlobalSettings.oRbRestClient.GetUserDirectoryTreeList(new cDirTree { umi = cGlobalSettings.nUserMachineId, did = oDir == null ? 0 : oDir.did }, out lsLevel);
                oDir = lsLevel.Single(d => d.dna == sName);
            }
            stCustomRestoreData oCustom = new stCustomRestoreData { UserMachineId = cGlobalSettings.nUserMachineId, CurrentMachine = oMachine, restoreOption = cClientEnum.RestoreOptions.RestoreToCustomLocation,
                RestoreFolderPath = Path.Combine(sRestoreTo, "custom"), oRestoreType = cClientEnum.RESTORE_TYPE.RESTORE_CUSTOM, TopNodeText = cGlobalSettings.cStringConstant.MyComputerNodeText,
                oIncludedDirectoryList = new List<cPathAndDirId> { new cPathAndDirId { sDirectoryPath = sFolder, nDirId = oDir.did.Value, nUserDirId = oDir.udi.Value, nLevel = oDir.lvl.Value, dno = oDir.dno, userDir = oDir, bChecked = true } } };
            Directory.CreateDirectory(oCustom.RestoreFolderPath);
            Console.WriteLine("StartCustomRestore: {0}", new cRestoreManager().StartCustomRestore(oCustom));
            return 0;
        }
    }
}
