using System;
using QuareRel.RightBackupClient;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // Job 1: sign in through cServer.UserLogin (frmRBLogin's button) against the service: the user and machine ids
    // it answers become the session's; a wrong password gets the service's answer and signs no one in.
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
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserRegister(BackupJobEnv.User("secret")));
            cGlobalSettings.nUserId = cGlobalSettings.nUserMachineId = 0;

            Assert.Equal(eErrorCodes.UNAUTHORIZED, cGlobalSettings.oServer.UserLogin(BackupJobEnv.User("guess")));
            Assert.False(cGlobalSettings.IsUserValid());

            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserLogin(BackupJobEnv.User("secret")));
            Assert.True(cGlobalSettings.IsUserValid());
        }
    }
}
