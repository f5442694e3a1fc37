using System;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    // Job 1: sign in through cServer.UserLogin (frmRBLogin's button, cSettings.InitLoginDetails) against the service.
    [Collection("Backup engine")]
    public class SignInTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        [Fact]
        public void UserLogin_SignsInTheRegisteredUser_AndAWrongPasswordGetsTheServiceAnswer()
        {
            Assert.Equal(cEnums.eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserRegister(BackupJobEnv.User("secret")));
            cGlobalSettings.nUserId = cGlobalSettings.nUserMachineId = 0;

            Assert.Equal(cEnums.eErrorCodes.UNAUTHORIZED, cGlobalSettings.oServer.UserLogin(BackupJobEnv.User("guess")));
            Assert.False(cGlobalSettings.IsUserValid());

            Assert.Equal(cEnums.eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserLogin(BackupJobEnv.User("secret")));
            Assert.True(cGlobalSettings.IsUserValid());
            Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
            Assert.Equal("photo-backup", cGlobalSettings.sBucketName);
        }
    }
}
