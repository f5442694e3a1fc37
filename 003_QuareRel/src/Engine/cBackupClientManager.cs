using System;
using System.Collections.Generic;
using System.Threading;
using QuareRel.Engine.Backup;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine
{
    /// <summary>
    /// Starts backups for the UI and the monitor: each request goes to the one backup manager this
    /// client holds, on its own thread when asked, so the caller's loop goes on.
    /// </summary>
    public class cBackupClientManager
    {
        private readonly cBackupManager oBackupManager;

        public cBackupClientManager()
        {
            oBackupManager = new cBackupManager();
        }

        /// <summary>
        /// The progress of the running backup, as the backup manager sends it (the footer shows it).
        /// </summary>
        public event delBackupProgress evtBackupProgress
        {
            add { oBackupManager.evtBackupProgress += value; }
            remove { oBackupManager.evtBackupProgress -= value; }
        }

        /// <summary>
        /// Runs a backup and gives back its result (the backup manager's); a run on its own thread gives NONE, its
        /// result goes to the log.
        /// </summary>
        public RightBackupClient.cEnums.eErrorCodes StartBackup(cBackupData oBackupData, cClientEnum.SCAN_BACKUP_TYPE eScanBackupType, bool bRunInThread)
        {
            if (!bRunInThread)
                return RunBackup(oBackupData, eScanBackupType);
            Thread oThread = new Thread(() => RunBackup(oBackupData, eScanBackupType));
            oThread.IsBackground = true;
            oThread.Start();
            return RightBackupClient.cEnums.eErrorCodes.NONE;
        }

        private RightBackupClient.cEnums.eErrorCodes RunBackup(cBackupData oBackupData, cClientEnum.SCAN_BACKUP_TYPE eScanBackupType)
        {
            RightBackupClient.cEnums.eErrorCodes eRetVal = RightBackupClient.cEnums.eErrorCodes.FAILED;
            // A stop left from an earlier run does not end this one; the footer's stop cancels this token.
            cGlobalSettings.bIsBackupStop = false;
            CancellationTokenSource oCancel = cGlobalSettings.cancellationTokenSource = new CancellationTokenSource();
            cGlobalSettings.bIsBackupGoingOn = true;
            try
            {
                // The backup reads the per-drive, per-option scan files: the selection is scanned first,
                // which also tells the drives and smart options it found.
                Dictionary<string, cClientEnum.eSmartOptions> smartOptionsPlusDrive = new Dictionary<string, cClientEnum.eSmartOptions>();
                if (oBackupData != null)
                {
                    // The scan sorts all four path lists; a selection that names only some of them
                    // gets empty ones for the rest.
                    oBackupData.lsCustomIncludedDirectory = oBackupData.lsCustomIncludedDirectory ?? new List<string>();
                    oBackupData.lsCustomExcludedDirectory = oBackupData.lsCustomExcludedDirectory ?? new List<string>();
                    oBackupData.lsCustomIncludedFile = oBackupData.lsCustomIncludedFile ?? new List<string>();
                    oBackupData.lsCustomExcludedFile = oBackupData.lsCustomExcludedFile ?? new List<string>();
                    new PCScanner().ScanDirectories(oBackupData, ref smartOptionsPlusDrive, eScanBackupType, false);
                    // The scan takes any selection as a custom backup; a selection with no type is one.
                    if (oBackupData.BackupType == 0)
                        oBackupData.BackupType = (int)IPCCommunication.eBackupSelType.CustomBackup;
                }
                eRetVal = oBackupManager.StartBackup(oBackupData, smartOptionsPlusDrive, eScanBackupType, eScanBackupType);
                cGlobalSettings.oLogger?.WriteLogVerbose(string.Format("cBackupClientManager.StartBackup {0}: {1}", eScanBackupType, eRetVal), false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger?.WriteLogException("cBackupClientManager.StartBackup", ex, false);
            }
            finally
            {
                cGlobalSettings.bIsBackupGoingOn = false;
                // A stop of this run ends no later work (uploads, restores) that polls the same token, even one
                // started as soon as the last progress arrives.
                if (cGlobalSettings.cancellationTokenSource == oCancel)
                    cGlobalSettings.cancellationTokenSource = null;
                oBackupManager.SendProgressEventToUI(oCancel.IsCancellationRequested ? IPCCommunication.eProgressType.ProgressStop : IPCCommunication.eProgressType.ProgressComplete);
            }
            return eRetVal;
        }
    }
}
