using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizer.UserControls.Wizard;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.OrganizeWizard
{
    /// <summary>
    /// The organize wizard run from its pages, as a user runs it from the main window's Import:
    /// a source folder, a destination, then Next through the pages until the summary.
    /// </summary>
    [Collection("PhotoOrganizerUI")]
    public class OrganizeWizardTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "wizard_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private frmWizard oWizard;
        private readonly string sConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        private void OpenWizardOverMain()
        {
            if (oMainForm != null)
            {
                oWizard = new frmWizard();
                oWizard.Show();
                Application.DoEvents();
                return;
            }
            // A new user: the program's data folder (Application.UserAppDataPath) under a fresh config folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(sRoot, "config"));
            cGlobalSettings._G_APP_USER_DATA = null;
            cGlobal.InitAll();
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Application.DoEvents();
            oWizard = new frmWizard();
            oWizard.Show();
            Application.DoEvents();
        }

        // The engine tests' JPEG maker (EXIF DateTimeOriginal when a date is given).
        private static void Jpeg(string sPath, int nSize, DateTime? dtTaken, int nSeed)
        {
            typeof(Engine002.EngineFixture).GetMethod("MakeJpeg", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { sPath, nSize, dtTaken, nSeed });
        }

        private static object Call(object o, string sName, params object[] args)
        {
            return o.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
        }

        private static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private void Next()
        {
            Call(oWizard, "btnWizardNext_Click", oWizard, EventArgs.Empty);
            Application.DoEvents();
        }

        // The engine tests' parameterized select on the media database (the run's id as @ScanId).
        private static DataRow[] ScanRows(string sQuery, string sWhere, int nScanId)
        {
            return Engine002.EngineFixture.Select(cGlobal.sqliteLogger.osqlDBWriter, sQuery, sWhere, "ScanId", nScanId).Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>Next through the pages with the source folder and destination given; waits for the summary.</summary>
        private void RunWizard(string sSource, string sDest, bool bAddSource)
        {
            OpenWizardOverMain();
            oWizard.oWizardHome.rb_ScanFolder.Checked = true;
            // The first time the folder is added; the next time the wizard remembers it.
            if (bAddSource)
                Assert.Equal("", oWizard.oWizardHome.addValidScanPath(new[] { sSource }));
            Assert.Contains(cGlobal.listScanPath, p => p.strPath == sSource && p.isSelected);
            Next();
            Assert.Equal(cClientEnum.eWizardView.eViewOrganizeSettings, cGlobal.CurrentWizardView);
            Field<TextBox>(oWizard.oWizardOrganizeSettings, "textboxDestPath").Text = sDest;
            Next();
            Next();
            Assert.Equal(cClientEnum.eWizardView.eViewExcludeSettings, cGlobal.CurrentWizardView);
            Next();
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            while (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eVieworganizedResult && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(cClientEnum.eWizardView.eVieworganizedResult, cGlobal.CurrentWizardView);
        }

        /// <summary>The summary's Close: the wizard goes and the main window loads the run.</summary>
        private void CloseWizard()
        {
            Next();
            DateTime dtEnd = DateTime.Now.AddSeconds(20);
            while (!oWizard.IsDisposed && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(oWizard.IsDisposed);
        }

        [Fact]
        public void Wizard_OrganizesTheSourceFolderIntoTheDestination_AndASecondRunFindsThemOrganized()
        {
            string sPhotos = Path.Combine(sRoot, "photos");
            string sDest = Path.Combine(sRoot, "dest");
            Directory.CreateDirectory(sDest);
            DateTime dtTaken = new DateTime(2019, 3, 4, 10, 11, 12);
            // Two photos over the wizard's 20 KB minimum, a copy of one, and a small one.
            Jpeg(Path.Combine(sPhotos, "a.jpg"), 400, dtTaken, 1);
            Jpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 400, dtTaken.AddDays(1), 2);
            File.Copy(Path.Combine(sPhotos, "a.jpg"), Path.Combine(sPhotos, "a copy.jpg"));
            Jpeg(Path.Combine(sPhotos, "small.jpg"), 16, dtTaken, 3);

            RunWizard(sPhotos, sDest, true);
            // The default layout: one folder a capture date, the original names, copies.
            string sCore = Path.Combine(sDest, cGlobal.PhotoOrganizerFolder);
            Assert.True(File.Exists(Path.Combine(sCore, "20190304", "a.jpg")));
            Assert.True(File.Exists(Path.Combine(sCore, "20190305", "b.jpg")));
            Assert.Equal(2, Directory.GetFiles(sDest, "*.jpg", SearchOption.AllDirectories).Length);
            Assert.True(File.Exists(Path.Combine(sPhotos, "a.jpg")));
            Assert.Equal("2", Field<ucWizardAddingPhotos>(oWizard, "ows").lblPhotosOrganizedCount.Text);
            int nScanId = Field<int>(oWizard, "iResultLogId");
            Assert.Equal(2, Convert.ToInt32(ScanRows("SELECT * FROM ScanHistory", "Id = @ScanId", nScanId)[0]["OrganizeCopied"]));

            CloseWizard();
            // The main window shows the organized photos under their days and their folders.
            Assert.Equal(2, cGlobal.listImageFileInfo.Count);
            TreeView tree = Field<TreeView>(AppForms.oOptions.oOptionsTree, "treeView");
            Assert.Single(tree.Nodes.Find("D20190305", true));
            Assert.Single(tree.Nodes.Find("20190305" + Path.DirectorySeparatorChar, true));

            RunWizard(sPhotos, sDest, false);
            Assert.Equal(2, Directory.GetFiles(sDest, "*.jpg", SearchOption.AllDirectories).Length);
            nScanId = Field<int>(oWizard, "iResultLogId");
            Assert.Equal(2, Convert.ToInt32(ScanRows("SELECT AlreadyOrganized FROM ScanHistory", "Id = @ScanId", nScanId)[0][0]));
            Assert.Equal(new[] { 1, 1 }, ScanRows("SELECT IsAlreadyOrganized FROM OrganizeHistory", "IsDuplicate = 0 AND ScanId = @ScanId", nScanId).Select(r => Convert.ToInt32(r[0])));
            CloseWizard();
            // The main window still holds each photo once.
            Assert.Equal(2, cGlobal.listImageFileInfo.Count);
        }

        [Fact]
        public void Wizard_WithNoSourceChosen_KeepsOrganizeDisabled()
        {
            OpenWizardOverMain();
            cGlobal.listScanPath.Clear();
            oWizard.oWizardHome.rb_ScanFolder.Checked = true;
            Assert.False(oWizard.ucWizBorder.ucWizFooter.btnNext.Enabled);

            // A folder chosen and then unticked leaves it disabled too.
            Directory.CreateDirectory(Path.Combine(sRoot, "photos"));
            Assert.Equal("", oWizard.oWizardHome.addValidScanPath(new[] { Path.Combine(sRoot, "photos") }));
            Assert.True(oWizard.ucWizBorder.ucWizFooter.btnNext.Enabled);
            ClickGridColumn("scan");
            Assert.False(oWizard.ucWizBorder.ucWizFooter.btnNext.Enabled);
            ClickGridColumn("scan");
            Assert.True(oWizard.ucWizBorder.ucWizFooter.btnNext.Enabled);
            ClickGridColumn("remove");
            Assert.Empty(cGlobal.listScanPath);
            Assert.False(oWizard.ucWizBorder.ucWizFooter.btnNext.Enabled);
        }

        // Custom folders 2 and 3 set, 1 empty: the list holds them as its first and second custom
        // entries, and the second entry organizes by folder 3.
        [Fact]
        public void CustomFolders2And3_TheSecondCustomEntry_IsFolder3()
        {
            string sPhotos = Path.Combine(sRoot, "photos");
            Directory.CreateDirectory(sPhotos);
            OpenWizardOverMain();
            oWizard.localOrganizeSettings.CustomFolder2.Option1.Customtext = "Two";
            oWizard.localOrganizeSettings.CustomFolder3.Option1.Customtext = "Three";
            oWizard.oWizardHome.rb_ScanFolder.Checked = true;
            Assert.Equal("", oWizard.oWizardHome.addValidScanPath(new[] { sPhotos }));
            Next();
            oWizard.oWizardOrganizeSettings.cb_subfolderFormat.SelectedIndex = (int)cEnums.SubFolderFormat.MY_OWN2;

            Assert.Equal("Three", oWizard.oWizardOrganizeSettings.cb_subfolderFormat.SelectedItem);
            Assert.Equal((int)cEnums.SubFolderFormat.MY_OWN3, oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex);
        }

        // Two names excluded on the exclusions page, then the first deleted: it leaves the settings
        // (and so the saved list) as well as the grid.
        [Fact]
        public void ExcludedNames_TheFirstDeleted_LeavesTheSettings()
        {
            ucWizardExcludeSettings oPage = OpenExclusionsPage();
            foreach (string sName in new[] { "aaa", "bbb" })
            {
                Field<TextBox>(oPage, "textBoxExcludeFileName").Text = sName;
                Call(oPage, "bt_AddExcludeFile_Click", oPage, EventArgs.Empty);
            }
            DataGridView grid = Field<DataGridView>(oPage, "dgv_ExcludeFile");
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            Call(oPage, "bt_DeleteExcludedFile_Click", oPage, EventArgs.Empty);

            Assert.Equal(new[] { "bbb.*" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Assert.Equal("bbb.*", oWizard.localOrganizeSettings.ExcludedFileNames);
            Assert.Equal("bbb.*", cGlobal.oOrganizeSettings.ExcludedFileNames);
        }

        // The minimum size in MB: 5 typed (into the box's edit part, Controls[1]) and the box left is
        // kept (the MB minimum is 1, not 20).
        [Fact]
        public void MinimumSize_FiveMB_IsKept()
        {
            ucWizardExcludeSettings oPage = OpenExclusionsPage();
            oPage.domainUpDownFileSize.SelectedIndex = 1;
            ((TextBox)oPage.numericUpDownMinFileSize.Controls[1]).Text = "5";
            Assert.Equal(0, WithMessageBoxesClosed(() => Call(oPage, "numericUpDownMinFileSize_Leave", oPage, EventArgs.Empty)));
            Assert.Equal(5m, oPage.numericUpDownMinFileSize.Value);
            Assert.Equal(5L * 1024 * 1024, oWizard.localOrganizeSettings.MinFileSize);
        }

        // Text that is no number (pasted into the size box) gets the message and goes back to 20.
        [Fact]
        public void MinimumSize_PastedLetters_AreResetTo20()
        {
            ucWizardExcludeSettings oPage = OpenExclusionsPage();
            ((TextBox)oPage.numericUpDownMinFileSize.Controls[1]).Text = "xyz";
            Assert.Equal(1, WithMessageBoxesClosed(() => Call(oPage, "numericUpDownMinFileSize_Leave", oPage, EventArgs.Empty)));
            Assert.Equal("20", oPage.numericUpDownMinFileSize.Text);
        }

        /// <summary>The wizard over a source folder, Next up to the exclusions page.</summary>
        private ucWizardExcludeSettings OpenExclusionsPage()
        {
            string sPhotos = Path.Combine(sRoot, "photos");
            Directory.CreateDirectory(sPhotos);
            OpenWizardOverMain();
            oWizard.oWizardHome.rb_ScanFolder.Checked = true;
            Assert.Equal("", oWizard.oWizardHome.addValidScanPath(new[] { sPhotos }));
            Next();
            Field<TextBox>(oWizard.oWizardOrganizeSettings, "textboxDestPath").Text = sRoot;
            Next();
            Next();
            Assert.Equal(cClientEnum.eWizardView.eViewExcludeSettings, cGlobal.CurrentWizardView);
            return Field<ucWizardExcludeSettings>(oWizard, "owes");
        }

        /// <summary>Runs the step while a timer closes each message box it shows; gives how many it showed.</summary>
        private static int WithMessageBoxesClosed(Action oStep)
        {
            int nBoxes = 0;
            using (Timer oTimer = new Timer { Interval = 100 })
            {
                oTimer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        nBoxes++;
                        f.Close();
                    }
                };
                oTimer.Start();
                oStep();
            }
            return nBoxes;
        }

        /// <summary>A click in the first row of the sources grid, in the column of that header.</summary>
        private void ClickGridColumn(string sHeader)
        {
            DataGridView grid = Field<DataGridView>(oWizard.oWizardHome, "dataGridViewFileFolderList");
            int nColumn = grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == sHeader).Index;
            Call(oWizard.oWizardHome, "dataGridViewFileFolderList_CellContentClick", grid, new DataGridViewCellEventArgs(nColumn, 0));
        }

        public void Dispose()
        {
            if (oWizard != null && !oWizard.IsDisposed)
                oWizard.Close();
            if (oMainForm != null)
                oMainForm.Close();
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sConfigHome);
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
