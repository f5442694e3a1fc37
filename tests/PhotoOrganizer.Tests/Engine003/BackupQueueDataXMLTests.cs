using System.IO;
using System.Linq;
using PhotoOrganizerCore;
using QuareRel;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // Backups waiting their turn are kept in the user's BackupQueueData.xml.
    public class BackupQueueDataXMLTests
    {
        [Fact]
        public void AddToQueue_Keeps_EachItem_And_RemoveFromQueue_DropsEveryItemOfThatScan()
        {
            Engine003Env.Init();
            File.Delete(QuareRel.Engine.Settings.cGlobalSettings.GetUserBackupQueueDataPath());

            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 5, nTotalFileCount = 10, nTotalFileSize = 1000 });
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 6, nTotalFileCount = 2, nTotalFileSize = 20 });
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 5, nTotalFileCount = 1, nTotalFileSize = 1 });

            cBackupQueueData oQueue = null;
            Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
            Assert.Equal(new[] { 5, 6, 5 }, oQueue.BackupQueueDataItems.Select(x => x.nLastScanId));

            cBackupQueueDataXML.RemoveFromQueue(5);
            Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
            Assert.Equal(new[] { 6 }, oQueue.BackupQueueDataItems.Select(x => x.nLastScanId));
            Assert.Equal(20, oQueue.BackupQueueDataItems[0].nTotalFileSize);
        }
    }
}
