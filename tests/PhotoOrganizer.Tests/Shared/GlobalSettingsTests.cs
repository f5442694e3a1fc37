using System;
using System.IO;
using System.Windows.Forms;
using PhotoOrganizerCore;
using QuareRel.Engine.Utility;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    public class GlobalSettingsTests
    {
        // cFnCallPointTimeCheck lets a named job run at most once an hour: it stamps the time in
        // the registry through cGlobalSettings and reads it back from there.
        [Fact]
        public void FnCallStamp_IsWrittenAndReadBack_ThroughTheRegistryStore()
        {
            string sName = "po_test_" + Guid.NewGuid().ToString("N");

            Assert.True(cFnCallPointTimeCheck.CanWeCallFn(sName));
            Assert.True(cFnCallPointTimeCheck.SetCurrentFnCallTimeStamp(sName));
            Assert.False(cFnCallPointTimeCheck.CanWeCallFn(sName));
            Assert.True(cFnCallPointTimeCheck.ClearLastFnCallTime(sName));
            Assert.True(cFnCallPointTimeCheck.CanWeCallFn(sName));
        }

        // InitAll sets the log folder under the user's app-data folder (version folder cut off)
        // and the log file name, and the engine's logger writes its lines there.
        [Fact]
        public void InitAll_PutsTheLogUnderTheUsersAppData_AndTheLoggerWritesThere()
        {
            cGlobalSettings.InitAll();
            string sMessage = "po_test_" + Guid.NewGuid().ToString("N");
            cGlobalSettings.oLogger.WriteLog(sMessage, false);

            Assert.Equal(Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "Logs"), cGlobalSettings.LogPath);
            Assert.Contains(sMessage, File.ReadAllText(Path.Combine(cGlobalSettings.LogPath, cGlobalSettings.LogFileName)));
        }
    }
}
