using System;
using System.IO;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    /// <summary>
    /// One backup engine session as the program starts it: its user data in a fresh temporary folder, the two server
    /// stand-ins started (cStandIns) and the settings pointed at them; SignUp/SignIn go through cServer as frmRBLogin does.
    /// </summary>
    public sealed class BackupJobEnv : IDisposable
    {
        public readonly cStandIns oStandIns = new cStandIns();
        public readonly string sRoot;

        public BackupJobEnv()
        {
            sRoot = Path.Combine(oStandIns.sDataDir, "client");
            PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA = Path.Combine(sRoot, "AppData");
            Directory.CreateDirectory(PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA);
            PhotoOrganizerCore.cGlobalSettings.oLogger = new MyLogger.cLogger(Path.Combine(sRoot, "Logs"), "App_Logs.txt", "Tests");
            PhotoOrganizerCore.cGlobalSettings.oLoggerRBFileLog = new MyLogger.cLogger(Path.Combine(sRoot, "Logs"), "RBFileLogs.txt", "Tests");
            cGlobalSettings.oRestoreReportLogger = new MyLogger.cLogger(Path.Combine(sRoot, "Logs"), "RestoreReport.txt", "Tests");
            cGlobalSettings.nUserId = cGlobalSettings.nUserMachineId = 0;
        }

        public static cUserDetail User(string sPassword)
        {
            return new cUserDetail { usn = "Ann", eml = "ann@example.org", pwd = sPassword, mcn = "desk", mct = 1, hh = "test-machine" };
        }

        /// <summary>Registers and signs in Ann, and fetches the store's credentials as the engine does before a transfer.</summary>
        public void SignUpAndIn()
        {
            Assert.Equal(cEnums.eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserRegister(User("secret")));
            Assert.Equal(cEnums.eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserLogin(User("secret")));
            Assert.True(cGlobalSettings.oServer.GetS3Credential(null));
        }

        public void Dispose()
        {
            oStandIns.Dispose();
        }
    }
}
