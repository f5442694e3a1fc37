using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;
using Xunit.Abstractions;

namespace PhotoOrganizer.Tests.Job11
{
    public class AlbumHarness : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "job11_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private readonly ITestOutputHelper o;
        public AlbumHarness(ITestOutputHelper o) { this.o = o; }
        void W(string s) { Console.Error.WriteLine(s.Replace(sRoot + "/Organized Photos/2019/", "")); }

        static void Pump(int ms) { DateTime end = DateTime.Now.AddMilliseconds(ms); while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); } }

        void Dump(string s)
        {
            W("== " + s);
            W(" grid view=" + oMainForm.oResult.imageListView1.CurrentView + " items=" + string.Join(",", oMainForm.oResult.imageListView1.Items.Select(x => x.Text + "|" + x.Tag + "|" + x.AlbumName + "|fav" + x.favourite)));
            W(" listAlbums=" + string.Join(";", cGlobal.listAlbums.Select(a => a.AlbumId + ":" + a.AlbumName + ":" + a.AlbumCoverPath + ":[" + string.Join(",", a.AlbumImages ?? new System.Collections.Generic.List<string>()) + "]")));
            TreeNode an = oMainForm.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Single(p => ((cOptionsTree)p.Tag).NodeId == 4);
            W(" tree albums=" + string.Join(",", an.Nodes.Cast<TreeNode>().Select(n => n.Text)) + " selected=" + (oMainForm.oOptionsTree.treeView.SelectedNode == null ? "" : oMainForm.oOptionsTree.treeView.SelectedNode.Text));
            var db = cGlobal.sqliteLogger.osqlDBWriter;
            W(" db Albums=" + string.Join(";", db.SelectData("SELECT * FROM Albums").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => string.Join(":", r.ItemArray))));
            W(" db AlbumImages=" + string.Join(";", db.SelectData("SELECT * FROM AlbumImages").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => string.Join(":", r.ItemArray))));
            W(" db Favorite=" + string.Join(";", db.SelectData("SELECT * FROM Favorite").Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => string.Join(":", r.ItemArray))));
            W(" listFavorite=" + string.Join(",", cGlobal.listFavorite.Keys));
            W(" open forms=" + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "+" : "-"))));
        }

        [Fact]
        public void Walk()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            string[] photos = new string[3];
            for (int i = 0; i < 3; i++)
                photos[i] = PhotoOrganizer.Tests.Engine002.EngineFixture.MakeJpegFile(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_000" + i + ".jpg"), 16, new DateTime(2019, 3, 14 + i), i);
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));
            cSqliteLogger oLogger = new cSqliteLogger();
            oLogger.InitDB();
            oLogger.osqlDBWriter.CloseDbConnection();
            oLogger.oDbfRevert.CloseDbConnection();
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + cGlobalSettings.GetPhotosDBPath()))
            {
                c.Open();
                for (int i = 0; i < 3; i++) AddOrganizedPhoto(c, i + 1, photos[i], new DateTime(2019, 3, 14 + i));
            }
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Pump(1500);
            Dump("start");

            Timer t = new Timer { Interval = 150 };
            var handlers = new System.Collections.Generic.List<Tuple<string, Action<Form>>>();
            t.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == oMainForm || !f.Visible) continue;
                    var h = handlers.FirstOrDefault(x => x.Item1 == f.GetType().Name);
                    if (h != null) { handlers.Remove(h); W("dialog " + f.GetType().Name + " " + f.Text + " " + string.Join("/", f.Controls.Cast<Control>().Select(c => c.Text))); var ff = f; oMainForm.BeginInvoke((Action)(() => h.Item2(ff))); }
                }
            };
            t.Start();
            Func<string, Control> Find = n => oMainForm.Controls.Find(n, true)[0];
            Action<Form, string, string> CreateDialog = (f, album, name) => {
                var cbo = (ComboBox)f.Controls.Find("cboAlbum", true)[0];
                W(" combo=" + string.Join(",", cbo.Items.Cast<cAlbum>().Select(a => a.AlbumId + ":" + a.AlbumName)));
                cbo.SelectedIndex = cbo.Items.Cast<cAlbum>().ToList().FindIndex(a => a.AlbumName == album);
                ((TextBox)f.Controls.Find("txt_album_name", true)[0]).Text = name;
                ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick();
            };
            var grid = oMainForm.oResult.imageListView1;
            Func<string, Manina.Windows.Forms.ImageListViewItem> Item = n => grid.Items.First(x => x.Text == n || x.AlbumName == n);
            string allPhotos = cGlobal.getAlbumvalue().AlbumName;
            W("allphotos name='" + allPhotos + "' CreateAlbum='" + QuareRel.Engine.cResourceManager.LoadString("CreateAlbum") + "'");

            // A: new album through the bar
            handlers.Add(Tuple.Create<string, Action<Form>>("frmCreateAlbum", f => CreateDialog(f, allPhotos, "Trip")));
            oMainForm.ShowCreateAlbum();
            Pump(1500);
            Item("IMG_0002.jpg").Checked = true; Item("IMG_0001.jpg").Checked = true;
            Pump(300);
            handlers.Add(Tuple.Create<string, Action<Form>>("frmWait", f => f.Close()));
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            Dump("A after add");

            // B: add a selected photo to the existing album
            oMainForm.oOptionsTree.SelectTreeNode(8); Pump(1500);
            grid.ClearSelection(); Item("IMG_0000.jpg").Selected = true;
            handlers.Add(Tuple.Create<string, Action<Form>>("frmCreateAlbum", f => CreateDialog(f, "Trip", "")));
            oMainForm.ShowCreateAlbum();
            Pump(2500);
            Dump("B after add to existing");

            // C: same name again, no selection
            oMainForm.oOptionsTree.SelectTreeNode(8); Pump(1500);
            grid.ClearSelection();
            handlers.Add(Tuple.Create<string, Action<Form>>("frmCreateAlbum", f => CreateDialog(f, allPhotos, "trip")));
            oMainForm.ShowCreateAlbum();
            Pump(1500);
            Item("IMG_0000.jpg").Checked = true;
            Pump(300);
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            Dump("C after duplicate name");

            // D: empty name
            handlers.Add(Tuple.Create<string, Action<Form>>("MessageBoxForm", f => { f.Close(); }));
            handlers.Add(Tuple.Create<string, Action<Form>>("frmCreateAlbum", f => { CreateDialog(f, allPhotos, "  "); Pump(1500); W(" create still open=" + f.Visible); ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick(); }));
            oMainForm.ShowCreateAlbum();
            Pump(1500);
            Dump("D after empty name");

            // E: albums view, rename
            oMainForm.oOptionsTree.SelectTreeNode(4); Pump(1500);
            Dump("E albums view");
            grid.ClearSelection(); Item("Trip").Selected = true;
            oMainForm.mnuRenameAlbum_Click(null, null);
            Pump(300);
            var box = grid.Controls.OfType<TextBox>().FirstOrDefault();
            W(" rename box=" + (box == null ? "none" : box.Text));
            if (box != null) { box.Text = "Holiday"; typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty }); Pump(500); }
            Dump("E after rename");

            // F: open the album
            grid.ClearSelection(); Item("Holiday").Selected = true;
            oMainForm.mnuOpenAlbum_Click(null, null);
            Pump(1500);
            Dump("F after open");

            // G: cover
            grid.ClearSelection(); Item("IMG_0001.jpg").Selected = true;
            oMainForm.SetAsKeyPhoto(null, null);
            Pump(1500);
            Dump("G after cover");

            // H: remove a photo from the album
            grid.ClearSelection(); Item("IMG_0000.jpg").Selected = true;
            oMainForm.RemoveFromAlbum(null, null);
            Pump(3000);
            Dump("H after remove");

            // I: delete the album
            oMainForm.oOptionsTree.SelectTreeNode(4); Pump(1500);
            grid.ClearSelection(); Item("Holiday").Selected = true;
            handlers.Add(Tuple.Create<string, Action<Form>>("MessageBoxForm", f => { f.DialogResult = DialogResult.OK; }));
            oMainForm.mnuDeleteAlbum_Click(null, null);
            Pump(1500);
            Dump("I after delete");

            // J: favourites
            oMainForm.oOptionsTree.SelectTreeNode(8); Pump(1500);
            var fav = Item("IMG_0001.jpg");
            var r = fav.ImagePos;
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.Left + 5, r.Top + 5, 0) });
            Pump(800);
            Dump("J after fav");

            // K: restart
            t.Stop();
            oMainForm.Close(); Pump(300);
            cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Pump(1500);
            Dump("K after restart");
            Assert.True(false, "dump");
        }

        private static long Seconds(DateTime dt) { return (long)(dt - new DateTime(1970, 1, 1)).TotalSeconds; }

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
            if (oMainForm != null) oMainForm.Close();
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null) cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
