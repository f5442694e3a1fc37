using System;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.MainWindow
{
    // The main window, started through the program's own start sequence, lists in its tree the
    // moments (year, month, day) of the photos the media database holds as organized.
    public class MainWindowTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "MainWindowTests_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;

        [Fact]
        public void Start_TreeListsTheMomentsOfTheOrganizedPhotos()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            DateTime dtTaken = new DateTime(2019, 3, 14, 9, 30, 0);
            DateTime dtWritten = new DateTime(2021, 7, 2, 10, 0, 0);
            // One photo with a date taken, one without: that one stands under its file's date.
            string sPhoto1 = WritePhoto(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_0001.jpg"), new DateTime(2020, 1, 1));
            string sPhoto2 = WritePhoto(Path.Combine(sRoot, "Organized Photos", "2021", "IMG_0002.jpg"), dtWritten);
            StartWithOrganizedPhotos(o =>
            {
                AddOrganizedPhoto(o, 1, sPhoto1, dtTaken);
                AddOrganizedPhoto(o, 2, sPhoto2, null);
            });

            TreeNode momentsNode = oMainForm.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Single(p => ((cOptionsTree)p.Tag).NodeId == 8);
            Assert.Equal(new[] { "2021", "2019" }, momentsNode.Nodes.Cast<TreeNode>().Select(p => p.Text));
            TreeNode monthNode = momentsNode.Nodes[1].Nodes.Cast<TreeNode>().Single();
            Assert.Equal(dtTaken.ToString("MMMM"), monthNode.Text);
            Assert.Equal(new[] { "14" }, monthNode.Nodes.Cast<TreeNode>().Select(p => p.Text));
            Assert.Equal(new[] { "2" }, momentsNode.Nodes[0].Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Select(p => p.Text));
        }

        // An organized folder that is gone (deleted or moved away) leaves the folders node with the
        // organized folders listed after it all the same.
        [Fact]
        public void Start_FoldersNodeListsTheOrganizedFolders_ThoughAnEarlierOneIsGone()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            string sOrganized = Path.Combine(sRoot, "Organized Photos");
            string sPhoto = WritePhoto(Path.Combine(sOrganized, "2019", "IMG_0001.jpg"), new DateTime(2020, 1, 1));
            StartWithOrganizedPhotos(o =>
            {
                AddOrganizedPhoto(o, 1, sPhoto, new DateTime(2019, 3, 14, 9, 30, 0));
                // OrganizedFiles.xml as organize runs into two destinations leave it; the first is gone.
                OrganizedFolders oFolders = new OrganizedFolders { DestinationPaths = new[] { Path.Combine(sRoot, "Gone"), sOrganized }.Select(p => new DestinationPaths { DestinationPath = p }).ToList() };
                csXmlOperations.SaveOrganizedFoldersToXML(oFolders, cGlobalSettings.xmlOrganizedFoldersFile);
            });

            TreeNode foldersNode = oMainForm.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Single(p => ((cOptionsTree)p.Tag).NodeId == 6);
            Assert.Equal(new[] { "Organized Photos" }, foldersNode.Nodes.Cast<TreeNode>().Select(p => ((cOptionsTree)p.Tag).NodeText));
        }

        // The media database holding the photos the action adds, then the window started on it.
        private void StartWithOrganizedPhotos(Action<SQLiteConnection> addPhotos)
        {
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));
            cSqliteLogger oLogger = new cSqliteLogger();
            oLogger.InitDB();
            oLogger.osqlDBWriter.CloseDbConnection();
            oLogger.oDbfRevert.CloseDbConnection();
            using (SQLiteConnection oConnection = new SQLiteConnection("Data Source=" + cGlobalSettings.GetPhotosDBPath()))
            {
                oConnection.Open();
                addPhotos(oConnection);
            }

            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Application.DoEvents();
        }

        // A day node shows its photo under a header of that day, though the photo's ExifInfo id (5)
        // is not the key the window loaded it under (1).
        [Fact]
        public void DayNode_ShowsAPhotoWhoseExifIdIsNotItsKey_UnderItsDate()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            DateTime dtTaken = new DateTime(2019, 3, 14, 9, 30, 0);
            string sPhoto = WritePhoto(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_0001.jpg"), new DateTime(2020, 1, 1));
            StartWithOrganizedPhotos(o => AddOrganizedPhoto(o, 5, sPhoto, dtTaken));

            TreeNode momentsNode = oMainForm.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Single(p => ((cOptionsTree)p.Tag).NodeId == 8);
            oMainForm.oOptionsTree.treeView.SelectedNode = momentsNode.Nodes[0].Nodes[0].Nodes[0];
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }

            Assert.Equal(new[] { sPhoto }, oMainForm.oResult.imageListView1.Items.Select(x => x.FileName));
            Assert.StartsWith(dtTaken.ToString("dd MMMM yyyy"), oMainForm.oResult.imageListView1.Groups.Single().Description);
        }

        // A search typed with a parenthesis, as in a copy's name, finds that photo by its name.
        [Fact]
        public void Search_WithAParenthesis_FindsThePhotoByName()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            string sPhoto1 = WritePhoto(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_0001.jpg"), new DateTime(2020, 1, 1));
            string sPhoto2 = WritePhoto(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_0001 (1).jpg"), new DateTime(2020, 1, 1));
            StartWithOrganizedPhotos(o =>
            {
                AddOrganizedPhoto(o, 1, sPhoto1, new DateTime(2019, 3, 14));
                AddOrganizedPhoto(o, 2, sPhoto2, new DateTime(2019, 3, 14));
            });

            oMainForm.oResult.oResultHeader.txtSearch.Text = "(1";
            for (int i = 0; i < 100; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }

            Assert.Equal(new[] { sPhoto2 }, oMainForm.oResult.imageListView1.Items.Select(x => x.FileName));
        }

        // A scheduled or silent scan (/silentscan) starts the program without its window in front:
        // the main window goes to the notification area as soon as it shows.
        [Fact]
        public void Start_SilentScanSwitch_PutsTheWindowInTheTray()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));

            oMainForm = Program.Start(new[] { "/SilentScan" });
            oMainForm.Show();
            Application.DoEvents();

            Assert.True(cGlobal.m_bSilentApp);
            Assert.True(oMainForm.minimizedToTray);
            Assert.False(oMainForm.Visible);
        }

        // The lazy import started a second time, after its first run ended, leaves its work and
        // completion handlers on the main window's worker once, so each run raises them once.
        [Fact]
        public void LazyImport_StartedTwice_KeepsItsHandlersOnce()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            StartWithOrganizedPhotos(o => { });
            // Mono posts a worker's end to the thread of its first WinForms context, here not this
            // test's: the plain context ends each run on the thread pool.
            System.Threading.SynchronizationContext oContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
            for (int n = 0; n < 2; n++)
            {
                oMainForm.oResult.StartImoprtingImageByLazyLoading();
                for (int i = 0; i < 250 && oMainForm.oBgLazyLoading.IsBusy; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(oContext);

            // Mono's worker keeps each event in a field of the event's name.
            foreach (string sEvent in new[] { "DoWork", "RunWorkerCompleted" })
                Assert.Single(((Delegate)typeof(System.ComponentModel.BackgroundWorker).GetField(sEvent, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(oMainForm.oBgLazyLoading)).GetInvocationList());
        }

        private static string WritePhoto(string sPath, DateTime dtLastWrite)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            using (Bitmap oBitmap = new Bitmap(2, 2))
            {
                oBitmap.Save(sPath, ImageFormat.Jpeg);
            }
            File.SetLastWriteTime(sPath, dtLastWrite);
            return sPath;
        }

        private static long Seconds(DateTime dt)
        {
            return (long)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        // One ExifInfo row and its OrganizeHistory row, as an organize run leaves them.
        private static void AddOrganizedPhoto(SQLiteConnection oConnection, int iId, string sPath, DateTime? dtTaken)
        {
            FileInfo oFile = new FileInfo(sPath);
            using (SQLiteCommand oCommand = oConnection.CreateCommand())
            {
                oCommand.CommandText = "INSERT INTO ExifInfo (Id, FilePath, CaptureDate, CreationTime, LastWriteTime, FileSize, GpsLatitude, GpsLongitude, PixelWidth, PixelHeight, DpiWidth, DpiHeight, Orientation, CameraModel, CameraMaker, ISO, CRC) " +
                                       "VALUES (@id, @path, @taken, @written, @written, @size, 0.0, 0.0, 1, 1, 72, 72, '1', '', '', '', 0)";
                oCommand.Parameters.AddWithValue("@id", iId);
                oCommand.Parameters.AddWithValue("@path", sPath);
                oCommand.Parameters.AddWithValue("@taken", dtTaken.HasValue ? Seconds(dtTaken.Value) : 0);
                oCommand.Parameters.AddWithValue("@written", Seconds(oFile.LastWriteTime));
                oCommand.Parameters.AddWithValue("@size", oFile.Length);
                oCommand.ExecuteNonQuery();
            }
            using (SQLiteCommand oCommand = oConnection.CreateCommand())
            {
                oCommand.CommandText = "INSERT INTO OrganizeHistory (ScanId, FileExifId, SourceFile, DestinationFile, IsDuplicate, Deleted, ExcludeOrganize, IsQueuedForBackUp, IsBackedUp, IsExcludedFromBack, BackupPriority, IsAlreadyOrganized, OrganizeTime, FileSize, CameraModel, CameraMaker, ISO, CaptureDate) " +
                                       "VALUES (1, @id, @source, @path, 0, 0, 0, 0, 0, 0, 0, '0', '', @size, '', '', '', @taken)";
                oCommand.Parameters.AddWithValue("@id", iId);
                oCommand.Parameters.AddWithValue("@source", Path.Combine(Path.GetTempPath(), Path.GetFileName(sPath)));
                oCommand.Parameters.AddWithValue("@path", sPath);
                oCommand.Parameters.AddWithValue("@size", oFile.Length);
                oCommand.Parameters.AddWithValue("@taken", dtTaken.HasValue ? Seconds(dtTaken.Value) : 0);
                oCommand.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            if (oMainForm != null)
            {
                oMainForm.Close();
            }
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
            {
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            }
            cGlobalSettings._G_APP_USER_DATA = null;
            cGlobal.m_bSilentApp = false;
            cGlobal.CURRENT_PARAM_LIST.Clear();
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
