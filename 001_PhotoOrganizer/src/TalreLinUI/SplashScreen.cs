/*
 * Keeps at most one SplashScreenForm in a static field and forwards calls to it only while it
 * exists. ShowSplashScreen blocks the calling thread inside the form's Application.Run until the
 * form closes. CloseSplashScreen clears the field, so the next show builds a new form.
 */
using ScanEngine;
using System.Windows.Forms;
namespace TalreLinUI
{
    public static class SplashScreen
    {
        static SplashScreenForm objfrmSplash = null;

        public static void ShowSplashScreen()
        {
            if (objfrmSplash == null)  
            {
                objfrmSplash = new SplashScreenForm();
                objfrmSplash.ShowSplashScreen();
            }
        }

        public static void CloseSplashScreen()
        {
            if (objfrmSplash != null)
            {
                objfrmSplash.CloseSplashScreen();
                objfrmSplash = null;
            }
        }

        public static void UdpateStatusText(string Text)
        {
            if (objfrmSplash != null)
            {
                objfrmSplash.UdpateStatusText(Text);
            }
        }
        public static void UpdateStatusTextWithStatus(string Text, TypeOfMessage tom)
        {
            if (objfrmSplash != null)
            {
                objfrmSplash.UpdateStatusTextWithStatus(Text,tom);
            }
        }
    }
}
