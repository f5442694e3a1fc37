using System;
using System.IO;

namespace PhotoOrganizer.Tests.Engine003
{
    // The backup engine logs through cGlobalSettings.oLogger and keeps its files under G_APP_USER_DATA: both are
    // pointed at a temporary folder once, as InitLogging and the start-up do in the program.
    internal static class Engine003Env
    {
        private static readonly object oLock = new object();

        internal static void Init()
        {
            lock (oLock)
            {
                if (string.IsNullOrEmpty(PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA))
                    PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA = Path.Combine(Path.GetTempPath(), "po_e003_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA);
                if (PhotoOrganizerCore.cGlobalSettings.oLogger == null)
                    PhotoOrganizerCore.cGlobalSettings.oLogger = new MyLogger.cLogger(Path.Combine(PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA, "Logs"), "App_Logs.txt", "Tests");
            }
        }
    }
}
