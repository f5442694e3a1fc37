using System;
using System.Collections.Generic;
using System.IO;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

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
            // The settings point the engine at the stand-ins: the service's address where no RbBaseUrlLive1..4 is
            // set (the client's fallback, loaded when it is made), the store's as S3ServiceURL.
            Assert.NotNull(cGlobalSettings.oRbRestClient);
            QuareRel.cRbRestClient.sDefaultURL = oStandIns.sRestUrl;
            QuareRel.Engine.Storage.cAmazonS3.sConfiguredServiceURL = oStandIns.sS3Url;
        }

        public static cUserDetail User(string sPassword)
        {
            return new cUserDetail { usn = "Ann", eml = "ann@example.org", pwd = sPassword, mcn = "desk", mct = (short)QuareRel.RightBackupClient.cEnums.eMachineType.PC, hh = "test-machine" };
        }

        /// <summary>Registers and signs in Ann (the sign-in brings the store's credentials).</summary>
        public void SignUpAndIn()
        {
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserRegister(User("secret")));
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserLogin(User("secret")));
        }

        /// <summary>
        /// Writes one photo of random bytes a name (a path below sFolder) a little over 5 MB, so each goes up in parts;
        /// gives back each name's bytes.
        /// </summary>
        public static Dictionary<string, byte[]> WritePhotos(string sFolder, params string[] arrNames)
        {
            Dictionary<string, byte[]> dictPhotos = new Dictionary<string, byte[]>();
            Random oRandom = new Random(3);
            foreach (string sName in arrNames)
            {
                byte[] arrPhoto = new byte[5 * 1024 * 1024 + 1 + dictPhotos.Count * 7000];
                oRandom.NextBytes(arrPhoto);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(sFolder, sName)));
                File.WriteAllBytes(Path.Combine(sFolder, sName), arrPhoto);
                dictPhotos[sName] = arrPhoto;
            }
            return dictPhotos;
        }

        public void Dispose()
        {
            oStandIns.Dispose();
        }
    }
}
