using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.Tests.Engine002;
using TalreLinUI.PhotoOrganizerUI.Forms;
using Xunit;

namespace PhotoOrganizer.Tests.RevertAndLogs
{
    /// <summary>
    /// Two organize runs of the wizard into one destination, a copy and then a move; then what
    /// frmOrganizeLog shows of them.
    /// </summary>
    [Collection("Engine002")]
    public class RevertAndLogTests : EngineFixture
    {
        [Fact]
        public void OrganizeLog_ShowsEachRunsCountsAndTimesBesideTheirCaptions()
        {
            // A copy run, then a move run of another photo (the first kept out of the second run's scan).
            int nScanId;
            string sCopied = MakeJpeg(Path.Combine(sPhotos, "c.jpg"), 32, new DateTime(2018, 1, 2), 1);
            RunWizard(out nScanId);
            File.Move(sCopied, Path.Combine(sRoot, "c.jpg"));
            MakeJpeg(Path.Combine(sPhotos, "m.jpg"), 36, new DateTime(2018, 1, 2), 2);
            oSettings.IsMovePhotos = true;
            RunWizard(out nScanId);
            using (frmOrganizeLog oLog = new frmOrganizeLog())
            {
                oLog.Show();
                TableLayoutPanel oTable = (TableLayoutPanel)oLog.Controls.Find("tableLayoutPanel1", true)[0];
                // The text in the table cell to the right of the named caption label.
                Func<string, string> beside = caption =>
                {
                    TableLayoutPanelCellPosition oCell = oTable.GetPositionFromControl(oLog.Controls.Find(caption, true)[0]);
                    Control oValue = oTable.GetControlFromPosition(oCell.Column + 1, oCell.Row);
                    return oValue == null ? null : oValue.Text;
                };
                BindingNavigator oNavigator = (BindingNavigator)oLog.Controls.Find("bDNavigator", true)[0];

                // The first run: 1 found, none duplicated, a copy so none moved; its start and end as
                // dates; the folder it organized into.
                Assert.Equal("1", beside("lblTotalMediaFilesFound"));
                Assert.Equal("0", beside("lblTotalMediaFilesDuplicated"));
                Assert.Equal("0", beside("label5"));
                DateTime dtStart, dtEnd;
                Assert.True(DateTime.TryParse(beside("lbldate"), out dtStart), beside("lbldate"));
                Assert.Equal(DateTime.Now.Year, dtStart.Year);
                Assert.True(DateTime.TryParse(beside("lblTime"), out dtEnd), beside("lblTime"));
                Assert.Equal(oSettings.Folder.Destination, beside("lblDestPath"));

                // Paging on to the second run: 1 found, 1 moved.
                oNavigator.MoveNextItem.PerformClick();
                Assert.Equal("2", oNavigator.PositionItem.Text);
                Assert.Equal("1", beside("lblTotalMediaFilesFound"));
                Assert.Equal("1", beside("label5"));
                oLog.Close();
            }
        }

        // The revert window closed right after its run starts: the run stops and is recorded before
        // the window reloads the photo lists and closes.
        [Fact]
        public void Revert_ClosedWhileRunning_RecordsTheStoppedRun()
        {
            int nScanId;
            MakeJpeg(Path.Combine(sPhotos, "r.jpg"), 32, new DateTime(2018, 1, 2), 1);
            RunWizard(out nScanId);
            cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);
            Forms.frmRevert oRevert = AppForms.oOptions.ofrmRevert = new Forms.frmRevert();
            oRevert.Show();
            Application.DoEvents();
            // This run's destination ticked in the folder list, then Revert and at once the close button.
            DataGridView dgvPaths = (DataGridView)oRevert.Controls.Find("dgv_sourcepath", true)[0];
            DataGridViewRow oRow = dgvPaths.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[1].Value).StartsWith(sRoot));
            typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dgvPaths, new object[] { new DataGridViewCellEventArgs(0, oRow.Index) });
            ((Button)oRevert.Controls.Find("btnNext", true)[0]).PerformClick();
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(oRevert.btn_close, new object[] { EventArgs.Empty });
            // Until the window is gone, then a second more for a run still going.
            for (int i = 0, nAfter = 0; i < 300 && nAfter < 50; i++, nAfter += oRevert.IsDisposed ? 1 : 0)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(oRevert.IsDisposed);
            Assert.Equal(new[] { "1" }, Select(PhotoOrganizerCore.cGlobalSettings.sqliteLogger.oDbfRevert, "SELECT TotalFiles FROM " + Sqlite.SqliteEnums.RevertLogDatabaseType.Summary)
                .Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])).ToArray());
        }

        [Fact]
        public void OrganizeLog_ActionSaysWhatTheEngineRecorded()
        {
            // A copy run of a photo and its exact copy, then a second run over the same photos.
            int nScanId;
            string sPhoto = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, new DateTime(2018, 1, 2), 1);
            File.Copy(sPhoto, Path.Combine(sPhotos, "b.jpg"));
            RunWizard(out nScanId);
            RunWizard(out nScanId);
            using (frmOrganizeLog oLog = new frmOrganizeLog())
            {
                oLog.Show();
                DataGridView oGrid = (DataGridView)oLog.Controls.Find("dgVU", true)[0];
                BindingNavigator oNavigator = (BindingNavigator)oLog.Controls.Find("bDNavigator", true)[0];
                // The grid is filled from a pool thread, back through the form's BeginInvoke.
                Func<string[]> actions = () =>
                {
                    for (int i = 0; i < 200 && oGrid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow) < 2; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    return oGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[2].Value)).OrderBy(x => x).ToArray();
                };

                Assert.Equal(new[] { "Duplicated", "Organized" }, actions());
                oGrid.DataSource = null;
                oNavigator.MoveNextItem.PerformClick();
                Assert.Equal(new[] { "Already organized", "Duplicated" }, actions());
                oLog.Close();
            }
        }
    }
}
