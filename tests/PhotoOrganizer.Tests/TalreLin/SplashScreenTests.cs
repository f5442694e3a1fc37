using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuareRel.Engine;
using Xunit;

namespace PhotoOrganizer.Tests.TalreLin
{
    // The start shows TalreLinUI.SplashScreen on its own thread and closes it once the main window is built.
    [Collection("TalreLin")]
    public class SplashScreenTests
    {
        [Fact]
        public void Splash_ShowsProductNameAndCopyright_AndClosesItsThread()
        {
            // The English texts the program ships beside the exe (and so beside this test).
            string sEnglish = Path.Combine(Path.GetDirectoryName(new Uri(typeof(SplashScreenTests).Assembly.CodeBase).LocalPath), "EN_US.ini");
            cResourceManager.LoadStringsFromIni(new cLanguageSettings(sEnglish, "English", "English", "Restart", "Setup/English.mofo", 10,
                PhotoOrganizer.cClientEnum.LanguageIdentifier.English_US, null, "English"));

            Thread oSplashThread = new Thread(TalreLinUI.SplashScreen.ShowSplashScreen);
            oSplashThread.SetApartmentState(ApartmentState.STA);
            oSplashThread.IsBackground = true;
            oSplashThread.Start();

            Form oSplash = null;
            for (int i = 0; i < 200 && oSplash == null; i++)
            {
                Thread.Sleep(50);
                oSplash = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is TalreLinUI.SplashScreenForm && f.Visible);
            }
            Assert.NotNull(oSplash);

            string sVersion = null, sCopyRight = null;
            bool bShown = false;
            oSplash.Invoke((MethodInvoker)delegate
            {
                Control oVersion = oSplash.Controls.Find("lblVersion", true)[0], oCopyRight = oSplash.Controls.Find("lblCopyRight", true)[0];
                sVersion = oVersion.Text;
                sCopyRight = oCopyRight.Text;
                bShown = oVersion.Visible && oCopyRight.Visible;
            });
            Assert.True(bShown, "the product name and copyright labels are hidden");
            Assert.Equal(ScanEngine.cGlobal.GetProductNameFromDesc() + " © " + ScanEngine.cGlobal.GetCompanyName(), sVersion);
            Assert.StartsWith("Copyright ©", sCopyRight);

            TalreLinUI.SplashScreen.CloseSplashScreen();
            Assert.True(oSplashThread.Join(10000), "the splash thread did not end after CloseSplashScreen");
        }
    }
}
