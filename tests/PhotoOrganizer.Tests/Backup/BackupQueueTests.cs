using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.Forms;
using QuareRel;
using TalreLinUI.PhotoOrganizerUI.UserControls;
using Xunit;

namespace PhotoOrganizer.Tests.Backup
{
    // The backup engine keeps its state in cGlobalSettings and the settings (statics): its tests run on their own.
    [CollectionDefinition("Backup engine", DisableParallelization = true)]
    public class BackupEngineCollection { }

    // The backup queue (frmBackupQueue, ucBackupQueueItem) kept in BackupQueueData.xml: photos queued by
    // organize runs, one run's entry removed from its item, the queue cleared; the footer's Queue window lists the
    // queued runs above its button, and a row's remove button takes its run out.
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

        [Fact]
        public void Queue_TakesEveryRun_QueuedByTwoRunsAtOnce()
        {
            // Two organize runs queue their photos at the same time: none of their entries is lost.
            System.Threading.Tasks.Parallel.For(0, 2, nRun =>
            {
                for (int i = 0; i < 20; i++)
                    cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = nRun * 100 + i, nTotalFileCount = 1, nTotalFileSize = 100 });
            });

            cBackupQueueData oQueue = new cBackupQueueData();
            Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
            Assert.Equal(40, oQueue.BackupQueueDataItems.Count);
        }

        [Fact]
        public void QueueWindow_ListsEachQueuedRunAboveItsButton_AndARowsRemoveTakesItOut()
        {
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 1, nTotalFileCount = 5, nTotalFileSize = 25 << 20, OrganizeTime = DateTime.Now });
            cBackupQueueDataXML.AddToQueue(new cBackupQueueDataItem { nLastScanId = 2, nTotalFileCount = 1, nTotalFileSize = 1 << 20, OrganizeTime = DateTime.Now });
            // The program started over this queue; the user clicks the footer's Queue button.
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(PhotoOrganizerCore.cGlobalSettings.GetPhotosDBPath()));
            frmMainForm oMainForm = Program.Start(new string[0]);
            try
            {
                oMainForm.Show();
                Application.DoEvents();
                oMainForm.oFooter.btnShowBackupQueue.PerformClick();
                Application.DoEvents();

                frmBackupQueue oWindow = oMainForm.ofrmBackupQueue;
                Assert.Equal(new[] { "1", "2" }, oWindow.flowLayoutPanel1.Controls.OfType<ucBackupQueueItem>().Select(x => x.Name).OrderBy(x => x));
                Rectangle rButton = oMainForm.oFooter.btnShowBackupQueue.RectangleToScreen(oMainForm.oFooter.btnShowBackupQueue.ClientRectangle);
                Assert.InRange(oWindow.Top, 0, rButton.Top - oWindow.Height);

                oWindow.flowLayoutPanel1.Controls.OfType<ucBackupQueueItem>().Single(x => x.Name == "1").btnClearBackupItem.PerformClick();
                Application.DoEvents();
                cBackupQueueData oQueue = new cBackupQueueData();
                Assert.True(cBackupQueueDataXML.GetFromXML(ref oQueue));
                Assert.Equal(new[] { 2 }, oQueue.BackupQueueDataItems.Select(x => x.nLastScanId));
                Assert.Equal(new[] { "2" }, oMainForm.ofrmBackupQueue.flowLayoutPanel1.Controls.OfType<ucBackupQueueItem>().Select(x => x.Name));
            }
            finally
            {
                oMainForm.Close();
                QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData = new BlockingCollection<cBackupQueueDataItem>();
            }
        }
    }
}
