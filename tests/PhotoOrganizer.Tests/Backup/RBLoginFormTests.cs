using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PhotoOrganizer.Forms;
using Xunit;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace PhotoOrganizer.Tests.Backup
{
    using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

    // Signing in through the window: frmRBLogin's email and password typed, its button clicked; a wrong password is
    // answered with the service's code in a message box and signs no one in, the right one signs Ann in and closes.
    [Collection("Backup engine")]
    public class RBLoginFormTests : IDisposable
    {
        readonly BackupJobEnv oEnv = new BackupJobEnv();

        public void Dispose()
        {
            oEnv.Dispose();
        }

        static T Member<T>(frmRBLogin oForm, string sName)
        {
            return (T)typeof(frmRBLogin).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oForm);
        }

        [Fact]
        public void LoginButton_SignsInTheUser_AndAWrongPasswordGetsTheServiceAnswer()
        {
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.oServer.UserRegister(BackupJobEnv.User("secret")));
            cGlobalSettings.nUserId = cGlobalSettings.nUserMachineId = 0;
            string sAnswer = null;
            using (Timer oTimer = new Timer { Interval = 100 })
            using (frmRBLogin oForm = new frmRBLogin())
            {
                // The message box is read and closed from inside its own modal loop.
                oTimer.Tick += (s, e) =>
                {
                    Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (oBox != null)
                    {
                        sAnswer = (string)oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oBox);
                        oBox.Close();
                    }
                };
                oTimer.Start();
                oForm.Show();
                Member<ucRBLoginCustomTextBox>(oForm, "ucField1").txtValue.Text = "ann@example.org";
                Member<ucRBLoginCustomTextBox>(oForm, "ucField2").txtValue.Text = "guess";
                Member<Button>(oForm, "btnLogin").PerformClick();
                Assert.Equal(eErrorCodes.UNAUTHORIZED.ToString(), sAnswer);
                Assert.False(cGlobalSettings.IsUserValid());
                Assert.True(oForm.Visible);

                Member<ucRBLoginCustomTextBox>(oForm, "ucField2").txtValue.Text = "secret";
                Member<Button>(oForm, "btnLogin").PerformClick();
                Assert.True(cGlobalSettings.IsUserValid());
                Assert.Equal(DialogResult.OK, oForm.DialogResult);
                Assert.False(oForm.Visible);
            }
        }
    }
}
