using System;
using System.Threading;
using QuareRel.Engine.Backup;
using QuareRel.Engine.DataParser;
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

        public void StartBackup(cBackupData oBackupData, cClientEnum.SCAN_BACKUP_TYPE eScanBackupType, bool bRunInThread)
        {
            if (!bRunInThread)
            {
                RunBackup(oBackupData, eScanBackupType);
                return;
            }
            Thread oThread = new Thread(() => RunBackup(oBackupData, eScanBackupType));
            oThread.IsBackground = true;
            oThread.Start();
        }

        private void RunBackup(cBackupData oBackupData, cClientEnum.SCAN_BACKUP_TYPE eScanBackupType)
        {
            try
            {
                var eRetVal = oBackupManager.StartBackup(oBackupData, null, eScanBackupType, eScanBackupType);
                cGlobalSettings.oLogger?.WriteLogVerbose(string.Format("cBackupClientManager.StartBackup {0}: {1}", eScanBackupType, eRetVal), false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger?.WriteLogException("cBackupClientManager.StartBackup", ex, false);
            }
        }
    }
}
