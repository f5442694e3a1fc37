using System;
using System.IO;
using System.Linq;
using QuareRel;
using Xunit;

namespace PhotoOrganizer.Tests.Backup
{
    // The backup engine keeps its state in cGlobalSettings and the settings (statics): its tests run on their own.
    [CollectionDefinition("Backup engine", DisableParallelization = true)]
    public class BackupEngineCollection { }

    // Job 3: the backup queue (frmBackupQueue, ucBackupQueueItem) kept in BackupQueueData.xml: photos queued by
    // organize runs, one run's entry removed from its item, the queue cleared.
    [Collection("Backup engine")]
    public class BackupQueueTests : IDisposable
    {
        readonly string sRoot = Path.Combine(Path.GetTempPath(), "po_queue_" + Guid.NewGuid().ToString("N"));

        public BackupQueueTests()
        {
            PhotoOrganizerCore.cGlobalSettings._G_APP_USER_DATA = sRoot;
            Directory.CreateDirectory(sRoot);
            if (PhotoOrganizerCore.cGlobalSettings.oLogger == null)
                PhotoOrganizerCore.cGlobalSettings.oLogger = new MyLogger.cLogger(Path.Combine(sRoot, "Logs"), "App_Logs.txt", "Tests");
        }

        public void Dispose()
        {
            if (Directory.Exists(sRoot)) Directory.Delete(sRoot, true);
        }

        [Fact]
        public void Queue_TakesEachRun_DropsTheRemovedOne_AndIsEmptyOnceCleared()
        {
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 1, nTotalFileCount = 3, nTotalFileSize = 300 });
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 2, nTotalFileCount = 1, nTotalFileSize = 100 });
            cBackupQueueDataXML.RemoveFromQueue(1);

            cBackupQueueData oQueue = new cBackupQueueData();
            Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
            Assert.Equal(new[] { 2 }, oQueue.BackupQueueDataItems.Select(x => x.nLastScanId));

            Assert.True(cBackupQueueDataXML.SaveToXML(new cBackupQueueData()));
            Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
            Assert.Empty(oQueue.BackupQueueDataItems);
        }
    }
}
