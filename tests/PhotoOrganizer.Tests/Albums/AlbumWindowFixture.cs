using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manina.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;

namespace PhotoOrganizer.Tests.Albums
{
    /// <summary>
    /// The main window after an organize run: three photos of 14-16 March 2019 in the media
    /// database as organized, the window started through Program.Start. Dialogs the steps open are
    /// answered by the handlers queued in Answer (by form type), from a timer, as a user would.
    /// </summary>
    public abstract class AlbumWindowFixture : IDisposable
    {
        protected readonly string sRoot = Path.Combine(Path.GetTempPath(), "albums_" + Guid.NewGuid().ToString("N"));
        protected readonly string[] sPhotos = new string[3];
        protected frmMainForm oMainForm;
        private readonly List<Tuple<string, Action<Form>>> listAnswers = new List<Tuple<string, Action<Form>>>();
        private readonly Timer oTimer = new Timer { Interval = 150 };

        protected AlbumWindowFixture()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            for (int i = 0; i < 3; i++)
                sPhotos[i] = Engine002.EngineFixture.MakeJpegFile(Path.Combine(sRoot, "Organized Photos", "2019", "IMG_000" + i + ".jpg"), 16, new DateTime(2019, 3, 14 + i), i);
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));
            cSqliteLogger oLogger = new cSqliteLogger();
            oLogger.InitDB();
            oLogger.osqlDBWriter.CloseDbConnection();
            oLogger.oDbfRevert.CloseDbConnection();
            using (SQLiteConnection oConnection = new SQLiteConnection("Data Source=" + cGlobalSettings.GetPhotosDBPath()))
            {
                oConnection.Open();
                for (int i = 0; i < 3; i++)
                {
                    using (SQLiteCommand oCommand = oConnection.CreateCommand())
                    {
                        oCommand.CommandText = "INSERT INTO ExifInfo (Id, FilePath, CaptureDate, CreationTime, LastWriteTime, FileSize, GpsLatitude, GpsLongitude, PixelWidth, PixelHeight, DpiWidth, DpiHeight, Orientation, CameraModel, CameraMaker, ISO, CRC) VALUES (@id, @path, @taken, @taken, @taken, 1, 0.0, 0.0, 16, 16, 72, 72, '1', '', '', '', 0);" +
                                               "INSERT INTO OrganizeHistory (ScanId, FileExifId, SourceFile, DestinationFile, IsDuplicate, Deleted, ExcludeOrganize, IsQueuedForBackUp, IsBackedUp, IsExcludedFromBack, BackupPriority, IsAlreadyOrganized, OrganizeTime, FileSize, CameraModel, CameraMaker, ISO, CaptureDate) VALUES (1, @id, @path, @path, 0, 0, 0, 0, 0, 0, 0, '0', '', 1, '', '', '', @taken)";
                        oCommand.Parameters.AddWithValue("@id", i + 1);
                        oCommand.Parameters.AddWithValue("@path", sPhotos[i]);
                        oCommand.Parameters.AddWithValue("@taken", (long)(new DateTime(2019, 3, 14 + i) - new DateTime(1970, 1, 1)).TotalSeconds);
                        oCommand.ExecuteNonQuery();
                    }
                }
            }
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f != oMainForm && f.Visible).ToList())
                {
                    Tuple<string, Action<Form>> oAnswer = listAnswers.FirstOrDefault(x => x.Item1 == oForm.GetType().Name);
                    if (oAnswer != null)
                    {
                        listAnswers.Remove(oAnswer);
                        oMainForm.BeginInvoke((Action)(() => oAnswer.Item2(oForm)));
                    }
                }
            };
            StartWindow();
            oTimer.Start();
        }

        protected void StartWindow()
        {
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Pump(1500);
        }

        /// <summary>Closes the window and starts the program again on the same database.</summary>
        protected void Restart()
        {
            oMainForm.Close();
            cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            StartWindow();
        }

        protected static void Pump(int nMilliseconds)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
            while (DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        protected void Answer(string sFormType, Action<Form> oAction)
        {
            listAnswers.Add(Tuple.Create(sFormType, oAction));
        }

        // frmCreateAlbum: the album picked in its list (the all-photos entry names a new one), the name typed, OK.
        protected void CreateAlbumDialog(string sAlbum, string sName)
        {
            Answer("frmCreateAlbum", f =>
            {
                ComboBox cboAlbum = (ComboBox)f.Controls.Find("cboAlbum", true)[0];
                cboAlbum.SelectedIndex = cboAlbum.Items.Cast<cAlbum>().ToList().FindIndex(x => x.AlbumName == sAlbum);
                f.Controls.Find("txt_album_name", true)[0].Text = sName;
                ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick();
            });
            oMainForm.ShowCreateAlbum();
            Pump(1500);
        }

        protected ImageListView Grid { get { return oMainForm.oResult.imageListView1; } }

        /// <summary>The grid's tile of a photo file name or an album name.</summary>
        protected ImageListViewItem Tile(string sText)
        {
            return Grid.Items.First(x => x.Text == sText);
        }

        protected void SelectOnly(string sText)
        {
            Grid.ClearSelection();
            Tile(sText).Selected = true;
        }

        /// <summary>The rows of a query on the media database, each row's values joined by '|', paths as file names.</summary>
        protected string[] Rows(string sQuery)
        {
            return cGlobal.sqliteLogger.osqlDBWriter.SelectData(sQuery).Tables[0].Rows.Cast<System.Data.DataRow>()
                .Select(r => string.Join("|", r.ItemArray.Select(v => Convert.ToString(v).Replace(Path.GetDirectoryName(sPhotos[0]) + Path.DirectorySeparatorChar, "")))).ToArray();
        }

        public void Dispose()
        {
            oTimer.Stop();
            if (oMainForm != null && !oMainForm.IsDisposed)
                oMainForm.Close();
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
