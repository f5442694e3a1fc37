using System;
using System.IO;

namespace PhotoOrganizer.Tests.Engine003
{
    // The backup engine logs through cGlobalSettings.oLogger and keeps its files under G_APP_USER_DATA: both are
    // pointed at a temporary folder, as InitLogging and the start-up do in the program. The classes that use them
    // run in the "Backup engine" collection, one at a time, since these settings are statics.
    internal static class Engine003Env
    {
        private static readonly string sRoot = Path.Combine(Path.GetTempPath(), "po_e003_" + Guid.NewGuid().ToString("N"));

        internal static void Init()
        {
            PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA = sRoot;
            Directory.CreateDirectory(sRoot);
            QuareRel.Engine.Settings.cGlobalSettings.SetUserDBPath();
            if (PhotoOrganizerCore.cGlobalSettings.oLogger == null)
                PhotoOrganizerCore.cGlobalSettings.oLogger = new MyLogger.cLogger(Path.Combine(sRoot, "Logs"), "App_Logs.txt", "Tests");
        }
    }
}
