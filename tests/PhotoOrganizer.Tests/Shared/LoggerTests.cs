using System;
using System.IO;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // The logger that cGlobalSettings.InitLogging builds writes each call as a line of its file.
    public class LoggerTests
    {
        [Fact]
        public void WriteLogVerbose_And_WriteLogException_AppendLinesToTheLogFile()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "po_log_" + Guid.NewGuid().ToString("N"));
            try
            {
                MyLogger.cLogger oLogger = new MyLogger.cLogger(Path.Combine(sDir, "Logs"), "App_Logs.txt", "App");
                oLogger.WriteLogVerbose("scan of {0} started", "C:\\Photos");
                oLogger.WriteLogException("ScanFolder()", new InvalidOperationException("disk gone"), false);

                string[] lines = File.ReadAllLines(Path.Combine(sDir, "Logs", "App_Logs.txt"));
                Assert.Contains(lines, l => l.Contains("scan of C:\\Photos started"));
                Assert.Contains(lines, l => l.Contains("ScanFolder()") && l.Contains("disk gone"));
            }
            finally
            {
                if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
            }
        }
    }
}
