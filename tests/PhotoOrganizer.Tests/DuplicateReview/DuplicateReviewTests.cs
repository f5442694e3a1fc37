using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using photo.ClassDictionary;
using PhotoOrganizer.Forms;
using PhotoOrganizer.HashEngine;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.DuplicateReview
{
    // After an organize run, the main window shows the duplicate groups (cMd5Engine and
    // ucOptionsTree.LoadDupliacteResult, as ScanPhotosEx.StartCompare runs them); the user marks,
    // deletes and sets the auto-mark priorities there.
    public class DuplicateReviewTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "DuplicateReview_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private readonly int nDeletedBefore = RegistryTool.totalFileDeleted;
        private readonly string sPriorityBefore = RegistryTool.priorityOrder;

        // Folders a and b each hold copies of the same three photos: three groups of two.
        private void StartWithDuplicates(bool bOneExifRow = false)
        {
            StartLibrary(3, bOneExifRow);
            new cMd5Engine().ReadAllHashes();
            new cMd5Engine().buildDupesList(0, 0);
            oMainForm.oOptionsTree.LoadDupliacteResult(true);
            Application.DoEvents();
        }

        // The window started on folders a and b, each holding copies of the same nPhotos photos (b's
        // dated an hour later, past the compare's time match: only their checksums group them). With
        // bOneExifRow b's copies share a's ExifInfo rows, as copies organized from one source do.
        private void StartLibrary(int nPhotos, bool bOneExifRow = false)
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            cGlobal.listProtectedFolders = new Dictionary<string, int>();
            cGlobal.folderPaths = null;
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));
            cSqliteLogger oLogger = new cSqliteLogger();
            oLogger.InitDB();
            oLogger.osqlDBWriter.CloseDbConnection();
            oLogger.oDbfRevert.CloseDbConnection();
            using (SQLiteConnection oConnection = new SQLiteConnection("Data Source=" + cGlobalSettings.GetPhotosDBPath()))
            {
                oConnection.Open();
                int iId = 1;
                foreach (string sFolder in new[] { "a", "b" })
                {
                    for (int i = 1; i <= nPhotos; i++)
                    {
                        string sPath = WritePhoto(Path.Combine(sRoot, "Organized Photos", sFolder, "IMG_000" + i + ".jpg"), i);
                        bool bCopy = bOneExifRow && sFolder == "b";
                        AddOrganizedPhoto(oConnection, bCopy ? i : iId++, sPath, new DateTime(2019, 3, i, sFolder == "a" ? 9 : 10, 0, 0), !bCopy);
                    }
                }
            }
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Application.DoEvents();
        }

        // The tree's duplicates node runs the comparison in the progress window, which closes when
        // it is done, and shows the groups under the duplicate header; ten copies pass the read's
        // progress point (its 9th file), and each copy is in its group. The header, in the English
        // texts shipped beside the program, shows the count of copies beside its caption.
        [Fact]
        public void DuplicatesNode_FivePhotosTwoCopiesEach_ShowAsFiveGroupsOfTwo()
        {
            QuareRel.Engine.cResourceManager.LoadStringsFromIni(new QuareRel.Engine.cLanguageSettings(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EN_US.ini"), "English", "English", "Restart", "Setup/English.mofo", 10,
                PhotoOrganizer.cClientEnum.LanguageIdentifier.English_US, null, "English"));
            StartLibrary(5);
            oMainForm.oOptionsTree.SelectTreeNode(PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree.DUPLICATES_NODE_ID);
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }

            Assert.Equal(new[] { 2, 2, 2, 2, 2 }, oMainForm.oResult.imageListView1.Items.GroupBy(x => x.group).Select(x => x.Count()));
            Assert.True(oMainForm.oResult.oDuplicateHeader.Visible);
            Assert.False(oMainForm.fProgress.Visible);
            Assert.Equal("10 files", oMainForm.oResult.oDuplicateHeader.lblDuplicateCount.Text);
            Assert.True(oMainForm.oResult.oDuplicateHeader.lblDuplicateCount.Left >= oMainForm.oResult.oDuplicateHeader.lblDupliacteFound.Right);
        }

        [Fact]
        public void DuplicateGroups_ShowInTheGridAndInTheTable_OneGroupFiltered()
        {
            StartWithDuplicates();
            Assert.Equal(6, oMainForm.oResult.imageListView1.Items.Count);
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);

            Assert.True(oMainForm.oResult.ResultObjectListView.Visible);
            // Each group is a header row, its two photos and a footer row.
            ListView oTable = (ListView)oMainForm.oResult.ResultObjectListView.ObjectListView1;
            Assert.Equal(12, oTable.Items.Count);
            Assert.Equal(new[] { "Group: 1 | Member found: 2", "Group: 2 | Member found: 2", "Group: 3 | Member found: 2" },
                         Enumerable.Range(0, 12).Select(i => (cImageFileInfo)((BrightIdeasSoftware.OLVListItem)oTable.Items[i]).RowObject).Where(x => x.itemtype == -2).Select(x => x.groupTextLeft + " | " + x.groupTextRight));
            TableMenuOn(cGlobal.listImageFileInfo.Values.First());
            Invoke(oMainForm.oResult.ResultObjectListView, "objFilterToolStripMenuItem_Click");
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.Equal(4, ((ListView)oMainForm.oResult.ResultObjectListView.ObjectListView1).Items.Count);
            Invoke(oMainForm.oResult.ResultObjectListView, "objShowAllGroupsToolStripMenuItem_Click");
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.Equal(12, ((ListView)oMainForm.oResult.ResultObjectListView.ObjectListView1).Items.Count);
        }

        [Fact]
        public void MergeGroups_TwoSelectedGroupsBecomeOne()
        {
            StartWithDuplicates();
            oMainForm.oResult.imageListView1.Items.First(x => x.group == "1").Selected = true;
            oMainForm.oResult.imageListView1.Items.First(x => x.group == "2").Selected = true;
            Invoke(oMainForm.oResult, "btnRefine_Click");
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);

            Assert.Equal(2, cGlobal.listImageFileInfo.Values.Select(x => x.groupNumber).Distinct().Count());
            // A group of four and a group of two, each with its header and footer row.
            Assert.Equal(10, ((ListView)oMainForm.oResult.ResultObjectListView.ObjectListView1).Items.Count);
        }

        [Fact]
        public void MarkFilesOfFolder_MarksTheDuplicatesInThatFolderOnly()
        {
            StartWithDuplicates();
            cImageFileInfo oClicked = cGlobal.listImageFileInfo.Values.First(x => x.filePath.Contains(Path.DirectorySeparatorChar + "a" + Path.DirectorySeparatorChar));
            oMainForm.oResult.SetSelectionAssistantContextMenu(oClicked);
            Invoke(oMainForm.oResult, "ctmMarkFilesOfSelectedFolder_Click");

            Dictionary<string, bool> dictMarks = cGlobal.listImageFileInfo.Values.ToDictionary(x => x.filePath, x => x.isMark);
            Assert.Equal(6, dictMarks.Count);
            Assert.All(dictMarks, x => Assert.Equal(x.Key.Contains(Path.DirectorySeparatorChar + "a" + Path.DirectorySeparatorChar), x.Value));
            SelectionAssistant.UpdateAndShowDuplicateCountFromDB();
            Assert.Equal(3, cGlobal.TotalDuplicateMarkPhotos);
            // The marks show in the grid's check boxes and, switched, in the table's.
            Assert.True(oMainForm.oResult.imageListView1.ShowCheckBoxes);
            Assert.Equal(dictMarks, oMainForm.oResult.imageListView1.Items.ToDictionary(x => x.FileName, x => x.Checked));
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            Assert.Equal(dictMarks, TableMarks());
        }

        // The table's own mark menu (files of folder a) marks the duplicate table; the table and,
        // switched back, the grid show those marks.
        [Fact]
        public void MarkFilesOfFolderInTheTable_TheMarksShowInTheTableAndInTheGrid()
        {
            StartWithDuplicates();
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            TableMenuOn(cGlobal.listImageFileInfo.Values.First(x => x.filePath.Contains(Path.DirectorySeparatorChar + "a" + Path.DirectorySeparatorChar)));
            Invoke(oMainForm.oResult.ResultObjectListView, "objMarkSelectedToolStripMenuItem_Click");

            Dictionary<string, bool> dictInFolderA = cGlobal.listImageFileInfo.Values.ToDictionary(x => x.filePath, x => x.filePath.Contains(Path.DirectorySeparatorChar + "a" + Path.DirectorySeparatorChar));
            Assert.Equal(dictInFolderA, TableMarks());
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView);
            Assert.Equal(dictInFolderA, oMainForm.oResult.imageListView1.Items.ToDictionary(x => x.FileName, x => x.Checked));
        }

        // After a delete left one copy alone and the month view numbered every photo's group 1,
        // the duplicates node shows two groups; marking one photo in the table marks that photo
        // only (the delete takes every marked photo, shown or not).
        [Fact]
        public void MarkInTheTable_AfterAnotherView_MarksNoPhotoOutsideTheDuplicates()
        {
            StartLibrary(3);
            string sMarked = Path.Combine(sRoot, "Organized Photos", "a", "IMG_0002.jpg");
            File.Delete(Path.Combine(sRoot, "Organized Photos", "a", "IMG_0001.jpg"));
            cGlobal.listImageFileInfo.Clear();
            cGlobal.MediaFilePathToFileId.Clear();
            cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);
            oMainForm.oOptionsTree.SelectTreeNode(PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree.MOMENTS_NODE_ID);
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Invoke(oMainForm.oResultBar, "btnMonthView_Click");
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            oMainForm.oOptionsTree.SelectTreeNode(PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree.DUPLICATES_NODE_ID);
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            TableMenuOn(cGlobal.listImageFileInfo.Values.First(x => x.filePath == sMarked));
            Invoke(oMainForm.oResult.ResultObjectListView, "objMarkThisFileToolStripMenuItem_Click");

            Assert.Equal(new[] { sMarked }, cGlobal.listImageFileInfo.Values.Where(x => x.isMark).Select(x => x.filePath));
        }

        [Fact]
        public void AutoMark_KeepsThePhotoInTheFolderOfHighestPriority()
        {
            StartWithDuplicates();
            string sFolderB = Path.Combine(sRoot, "Organized Photos", "b");
            cGlobal.folderPaths = new List<string> { sFolderB, Path.Combine(sRoot, "Organized Photos", "a") };
            oMainForm.oResult.oDuplicateHeader.btn_autoMark_Click(null, EventArgs.Empty);

            Assert.All(cGlobal.listImageFileInfo.Values, x => Assert.Equal(x.folderPath != sFolderB, x.isMark));
            SelectionAssistant.UpdateAndShowDuplicateCountFromDB();
            Assert.Equal(3, cGlobal.TotalDuplicateMarkPhotos);
            // The grid shows the marks.
            Assert.All(oMainForm.oResult.imageListView1.Items, x => Assert.Equal(Path.GetDirectoryName(x.FileName) != sFolderB, x.Checked));
        }

        // Auto-mark with the table showing ticks the table's rows in place: the group rows and the
        // selected row stay.
        [Fact]
        public void AutoMarkWithTheTableShowing_TicksTheTableRowsInPlace()
        {
            StartWithDuplicates();
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            BrightIdeasSoftware.VirtualObjectListView oTable = oMainForm.oResult.ResultObjectListView.ObjectListView1;
            object oSelected = oTable.SelectedObjects[0];
            Assert.DoesNotContain(true, TableMarks().Values);
            oMainForm.oResult.oDuplicateHeader.btn_autoMark_Click(null, EventArgs.Empty);

            Assert.Equal(12, ((ListView)oTable).Items.Count);
            Assert.Equal(cGlobal.listImageFileInfo.Values.ToDictionary(x => x.filePath, x => x.isMark), TableMarks());
            Assert.Same(oSelected, oTable.SelectedObjects[0]);
        }

        // A tile's tick marks its photo as the mark menus do: the table and the database show it.
        [Fact]
        public void TickATile_MarksThatPhotoInTheTableAndTheDatabase()
        {
            StartWithDuplicates();
            Manina.Windows.Forms.ImageListViewItem oItem = oMainForm.oResult.imageListView1.Items.Last();
            oItem.Checked = true;

            SelectionAssistant.UpdateAndShowDuplicateCountFromDB();
            Assert.Equal(1, cGlobal.TotalDuplicateMarkPhotos);
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            Assert.Equal(cGlobal.listImageFileInfo.Values.ToDictionary(x => x.filePath, x => x.filePath == oItem.FileName), TableMarks());
        }

        // Copies of one source share its ExifInfo row: a tick on the second copy's tile marks that
        // copy, not the first, as the table shows.
        [Fact]
        public void TickATile_CopiesShareOneExifRow_MarksThatCopy()
        {
            StartWithDuplicates(true);
            Manina.Windows.Forms.ImageListViewItem oItem = oMainForm.oResult.imageListView1.Items.Last(x => x.FileName.Contains(Path.DirectorySeparatorChar + "b" + Path.DirectorySeparatorChar));
            oItem.Checked = true;

            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView);
            Assert.Equal(cGlobal.listImageFileInfo.Values.ToDictionary(x => x.filePath, x => x.filePath == oItem.FileName), TableMarks());
        }

        [Fact]
        public void LockedPhoto_IsNotAutoMarked()
        {
            StartWithDuplicates();
            Manina.Windows.Forms.ImageListViewItem oItem = oMainForm.oResult.imageListView1.Items.First(x => x.FileName.Contains(Path.DirectorySeparatorChar + "b" + Path.DirectorySeparatorChar));
            cImageFileInfo oLocked = cGlobal.listImageFileInfo[Convert.ToInt32(oItem.Tag)];
            oItem.Selected = true;
            oMainForm.oResult.SetSelectionAssistantContextMenu(oLocked);
            Invoke(oMainForm.oResult, "Lock_CheckedChanged");
            oMainForm.oResult.oDuplicateHeader.btn_autoMark_Click(null, EventArgs.Empty);

            Assert.True(oLocked.isLocked);
            Assert.False(oLocked.isMark);
            SelectionAssistant.UpdateAndShowDuplicateCountFromDB();
            Assert.Equal(2, cGlobal.TotalDuplicateMarkPhotos);
        }

        // The lock menu again on the locked photo, selected, unlocks it: its tile is enabled
        // again, wherever the mouse is (here over no tile).
        [Fact]
        public void UnlockSelectedPhoto_ItsTileIsEnabledAgain()
        {
            StartWithDuplicates();
            Manina.Windows.Forms.ImageListViewItem oItem = oMainForm.oResult.imageListView1.Items.First();
            cImageFileInfo oPhoto = cGlobal.listImageFileInfo[Convert.ToInt32(oItem.Tag)];
            Cursor.Position = Point.Empty;
            for (int i = 0; i < 2; i++)
            {
                oItem.Selected = true;
                oMainForm.oResult.SetSelectionAssistantContextMenu(oPhoto);
                Invoke(oMainForm.oResult, "Lock_CheckedChanged");
            }

            Assert.False(oPhoto.isLocked);
            Assert.True(oItem.Enabled);
        }

        // Locking two photos and unlocking the first stores the first unlocked and the second
        // locked in the duplicate log.
        [Fact]
        public void UnlockOneOfTwoLockedPhotos_TheLogKeepsTheOtherLocked()
        {
            StartWithDuplicates();
            cImageFileInfo[] arrPhotos = oMainForm.oResult.imageListView1.Items.Take(2).Select(x => cGlobal.listImageFileInfo[Convert.ToInt32(x.Tag)]).ToArray();
            foreach (int i in new[] { 0, 1, 0 })
            {
                oMainForm.oResult.imageListView1.Items[i].Selected = true;
                oMainForm.oResult.SetSelectionAssistantContextMenu(arrPhotos[i]);
                Invoke(oMainForm.oResult, "Lock_CheckedChanged");
            }

            using (SQLiteConnection oConnection = new SQLiteConnection("Data Source=" + cGlobalSettings.GetPhotosDBPath()))
            using (SQLiteCommand oCommand = new SQLiteCommand("SELECT IsLocked FROM DupImageFileLog WHERE Key = @key", oConnection))
            {
                oConnection.Open();
                oCommand.Parameters.AddWithValue("@key", 0);
                Assert.Equal(new long[] { 0, 1 }, arrPhotos.Select(x => { oCommand.Parameters["@key"].Value = x.key; return (long)oCommand.ExecuteScalar(); }));
            }
        }

        [Fact]
        public void ProtectFolder_ItsPhotosAreNotAutoMarked()
        {
            StartWithDuplicates();
            oMainForm.oResult.SetSelectionAssistantContextMenu(cGlobal.listImageFileInfo.Values.First());
            Invoke(oMainForm.oResult, "btnAddFolderToProtect_Click");
            oMainForm.oResult.oDuplicateHeader.btn_autoMark_Click(null, EventArgs.Empty);

            Assert.Single(cGlobal.listProtectedFolders);
            Assert.DoesNotContain(cGlobal.listImageFileInfo.Values, x => x.isMark);
        }

        [Fact]
        public void Delete_Unregistered_StopsAtTheTrialLimit()
        {
            StartWithDuplicates();
            cGlobal.cRegDetails.IsRegistered = false;
            RegistryTool.totalFileDeleted = cGlobal.maxTrialDeleteLimit - 1;
            List<string> lsMarked = cGlobal.listImageFileInfo.Values.Where(x => x.filePath.Contains(Path.DirectorySeparatorChar + "b" + Path.DirectorySeparatorChar)).Select(x => x.filePath).ToList();
            cGlobal.listImageFileInfo.Values.Where(x => lsMarked.Contains(x.filePath)).ToList().ForEach(x => x.isMark = true);

            Invoke(oMainForm.oResult, "startDeleteFiles", false);

            Assert.Equal(1, lsMarked.Count(x => !File.Exists(x)));
            Assert.Equal(cGlobal.maxTrialDeleteLimit, RegistryTool.totalFileDeleted);
            Assert.False(oMainForm.oResult.allowToDelete());
        }

        [Fact]
        public void AutoMarkPriority_MovedUpAndSaved_IsReadBack()
        {
            StartWithDuplicates();
            cGlobal.listPriority = null;
            cPriority.getLastPriorityList(false);
            FormMarkFiles oForm = new FormMarkFiles();
            oMainForm.oFormMarkFiles = oForm;
            oForm.Show(oMainForm);
            oForm.loadAutoMark();
            DataGridView dgv = (DataGridView)oForm.Controls.Find("dgv_AutoMark", true)[0];
            int iKey = (int)dgv.Rows[2].Tag;
            dgv.ClearSelection();
            dgv.Rows[2].Selected = true;
            Invoke(oForm, "btnSetToHigh_Click", null, EventArgs.Empty);
            ((IButtonControl)oForm.Controls.Find("m_btn_SaveSettings", true)[0]).PerformClick();

            cGlobal.listPriority = null;
            cPriority.getLastPriorityList(true);
            Assert.Equal(2, cGlobal.listPriority[iKey].priority);
        }

        // A protected folder added in the selection assistant (its path typed in its own case) is
        // kept in the protected folders file, and the program started again reads it back.
        [Fact]
        public void ProtectedFolder_AddedInTheSelectionAssistant_IsReadBackAfterARestart()
        {
            StartLibrary(1);
            string sFolder = Path.Combine(sRoot, "Organized Photos", "b");
            // The file lies in the user's data folder, made here for the test and taken away after.
            string sDataFolder = Path.GetDirectoryName(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
            bool bDataFolderBefore = Directory.Exists(sDataFolder);
            Directory.CreateDirectory(sDataFolder);
            File.Delete(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
            FormMarkFiles oForm = new FormMarkFiles();
            oMainForm.oFormMarkFiles = oForm;
            oForm.Show(oMainForm);
            oForm.Controls.Find("tb_ProtectedFolders", true)[0].Text = sFolder;
            Invoke(oForm, "btnNewRuleForProtectedFolders_Click");

            oMainForm.Close();
            cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            cGlobal.listProtectedFolders = null;
            oMainForm = Program.Start(new string[0]);
            string[] arrProtected = cGlobal.listProtectedFolders.Keys.ToArray();
            File.Delete(PhotoOrganizerCore.cGlobalSettings.xmlProtectedFoldersPath);
            if (!bDataFolderBefore)
            {
                Directory.Delete(sDataFolder, true);
            }
            Assert.Equal(new[] { (sFolder + Path.DirectorySeparatorChar).ToLower() }, arrProtected);
        }

        [Fact]
        public void MomentsByDayMonthYear_ResultBarRegroupsTheGrid()
        {
            StartWithDuplicates();
            oMainForm.oOptionsTree.SelectTreeNode(PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree.MOMENTS_NODE_ID);
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Dictionary<string, string[]> dictHeaders = new Dictionary<string, string[]>();
            foreach (string sButton in new[] { "btnDateView_Click", "btnMonthView_Click", "btnYearView_Click" })
            {
                Invoke(oMainForm.oResultBar, sButton);
                for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                dictHeaders[sButton] = oMainForm.oResult.imageListView1.Groups.Select(x => x.Description).ToArray();
            }

            // Three days of March 2019: three day groups, one month group, one year group.
            Assert.Equal(3, dictHeaders["btnDateView_Click"].Length);
            Assert.Single(dictHeaders["btnMonthView_Click"]);
            Assert.Single(dictHeaders["btnYearView_Click"]);
            Assert.NotEqual(dictHeaders["btnMonthView_Click"][0], dictHeaders["btnYearView_Click"][0]);
            Assert.Equal(6, oMainForm.oResult.imageListView1.Items.Count);
        }

        [Fact]
        public void DeleteFromTheMomentsGrid_DeletesTheSelectedPhoto()
        {
            StartWithDuplicates();
            oMainForm.oOptionsTree.SelectTreeNode(PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree.MOMENTS_NODE_ID);
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Invoke(oMainForm.oResultBar, "btnMonthView_Click");
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            DeleteSelectedAndCheck();
        }

        [Fact]
        public void DeleteFromTheDuplicateHeadersThumbnailsView_DeletesTheSelectedPhoto()
        {
            StartWithDuplicates();
            ShowView(cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView);
            DeleteSelectedAndCheck();
        }

        // A tile's options menu in the duplicate thumbnails view opens under its icon, in screen
        // coordinates: with the main window moved by (200, 150) the menu moves as far.
        [Fact]
        public void OptionsIconInTheDuplicateThumbnails_MenuMovesWithTheMainWindow()
        {
            StartWithDuplicates();
            oMainForm.oResult.imageListView1.CurrentView = Manina.Windows.Forms.PhotoOrganizerView.ThumbnailDuplicate;
            Func<Point> menuAt = () =>
            {
                oMainForm.oResult.imageListView1_ItemOptionsIconClick(null, new Manina.Windows.Forms.ItemEventOptionsMenuArgs(oMainForm.oResult.imageListView1.Items.First(), Point.Empty, MouseButtons.Left));
                Application.DoEvents();
                return ((Form)typeof(PhotoOrganizer.UserControls.ucResult).GetField("oOptionsImages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oMainForm.oResult)).Location;
            };
            oMainForm.Location = Point.Empty;
            Point ptAtOrigin = menuAt();
            oMainForm.Location = new Point(200, 150);
            Assert.Equal(new Point(ptAtOrigin.X + 200, ptAtOrigin.Y + 150), menuAt());
        }

        // A delete run (progress type Clean) chooses no header, so the result header shows none.
        [Fact]
        public void ShowResultHeader_WhileCleaning_HidesTheDuplicateHeader()
        {
            StartWithDuplicates();
            oMainForm.progressType = ProgressType.Clean;
            oMainForm.oResult.ShowResultHeader();
            Assert.False(oMainForm.oResult.oDuplicateHeader.Visible);
        }

        // The grid's first photo selected and deleted through the main window's Delete; its
        // confirmation is answered OK and the result message closed.
        private void DeleteSelectedAndCheck()
        {
            RegistryTool.totalFileDeleted = 0;
            Manina.Windows.Forms.ImageListViewItem oItem = oMainForm.oResult.imageListView1.Items.First();
            string sPath = oItem.FileName;
            oItem.Selected = true;
            using (Timer oTimer = new Timer { Interval = 100 })
            {
                oTimer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is frmCustomMessageBox || f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        if (f is frmCustomMessageBox)
                            ((frmCustomMessageBox)f).ContinueProcess = true;
                        f.Close();
                    }
                };
                oTimer.Start();
                oMainForm.DeleteImages(null, EventArgs.Empty);
                for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            }
            Assert.False(File.Exists(sPath));
            Assert.Equal(5, Directory.GetFiles(Path.Combine(sRoot, "Organized Photos"), "*.jpg", SearchOption.AllDirectories).Length);
        }

        // The duplicate header's view menu switches to the grid (thumbnails) or the table.
        private void ShowView(cClientEnum.eOpenHelpMenuItem eView)
        {
            Invoke(oMainForm.oResult.oDuplicateHeader, "contextMenuStrip1_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = eView }));
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        // The table's row menu opened on this photo (its handlers read the photo from its Tag).
        private void TableMenuOn(cImageFileInfo oPhoto)
        {
            ((ContextMenuStrip)typeof(PhotoOrganizer.UserControls.ucResultObjectViewList).GetField("cmsResult", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oMainForm.oResult.ResultObjectListView)).Tag = oPhoto;
        }

        // The table's file rows: path and check box.
        private Dictionary<string, bool> TableMarks()
        {
            ListView oTable = (ListView)oMainForm.oResult.ResultObjectListView.ObjectListView1;
            return Enumerable.Range(0, oTable.Items.Count).Select(i => (BrightIdeasSoftware.OLVListItem)oTable.Items[i]).Where(x => ((cImageFileInfo)x.RowObject).itemtype == 0).ToDictionary(x => ((cImageFileInfo)x.RowObject).filePath, x => x.Checked);
        }

        private static void Invoke(object oTarget, string sMethod, params object[] args)
        {
            MethodInfo oMethod = oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            oMethod.Invoke(oTarget, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        private static string WritePhoto(string sPath, int nSeed)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            using (Bitmap bmp = new Bitmap(8, 8))
            {
                bmp.SetPixel(nSeed, nSeed, Color.Red);
                bmp.Save(sPath, ImageFormat.Jpeg);
            }
            return sPath;
        }

        private static long Seconds(DateTime dt)
        {
            return (long)(dt - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        // One ExifInfo row (no checksum read; none with bExifRow false) and its OrganizeHistory row.
        private static void AddOrganizedPhoto(SQLiteConnection oConnection, int iId, string sPath, DateTime dtTaken, bool bExifRow = true)
        {
            FileInfo oFile = new FileInfo(sPath);
            if (bExifRow)
            using (SQLiteCommand oCommand = oConnection.CreateCommand())
            {
                oCommand.CommandText = "INSERT INTO ExifInfo (Id, FilePath, CaptureDate, CreationTime, LastWriteTime, FileSize, GpsLatitude, GpsLongitude, PixelWidth, PixelHeight, DpiWidth, DpiHeight, Orientation, CameraModel, CameraMaker, ISO, CRC) " +
                                       "VALUES (@id, @path, @taken, @written, @written, @size, 0.0, 0.0, 8, 8, 72, 72, '1', '', '', '', 0)";
                oCommand.Parameters.AddWithValue("@id", iId);
                oCommand.Parameters.AddWithValue("@path", sPath);
                oCommand.Parameters.AddWithValue("@taken", Seconds(dtTaken));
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
                oCommand.Parameters.AddWithValue("@taken", Seconds(dtTaken));
                oCommand.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            RegistryTool.totalFileDeleted = nDeletedBefore;
            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.WHAT_GIVES_APP_HIGH_GLOSS;
            if (sPriorityBefore != null)
            {
                RegistryTool.priorityOrder = sPriorityBefore;
            }
            if (oMainForm != null)
            {
                oMainForm.Close();
            }
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
            {
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            }
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
