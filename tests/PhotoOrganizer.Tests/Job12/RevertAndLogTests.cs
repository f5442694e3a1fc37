using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Tests.Engine002;
using PhotoOrganizerCore;
using QuareRel;
using TalreLinUI.PhotoOrganizerUI.Forms;
using Xunit;

namespace PhotoOrganizer.Tests.Job12
{
    /// <summary>
    /// Two organize runs into one destination, a copy and then a move, as frmWizard records them;
    /// then what frmRevert and frmOrganizeLog do with them.
    /// </summary>
    [Collection("Engine002")]
    public class RevertAndLogTests : EngineFixture
    {
        string sCopied, sMoved;

        /// <summary>
        /// frmWizard.StartScanImportPhotos: import, Organize, then the ScanHistory and OrganizeHistory rows.
        /// </summary>
        int OrganizeRun(bool bMove)
        {
            cDuplicateHistory oOrganize;
            int counter;
            ConcurrentDictionary<int, cImageFileInfo> ImportCountList = Import(out oOrganize, out counter);
            oSettings.IsMovePhotos = bMove;
            OrganizePhotos organize = new OrganizePhotos();
            int totalDuplicatesMoved = 0;
            cClientEnum.ORGANIZE_FINAL_STATUS oResultStatus = cClientEnum.ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
            int n = organize.Organize(ref ImportCountList, oOrganize, oSettings, ref totalDuplicatesMoved, ref oResultStatus);
            ScanPhotos oScanPhotos = new ScanPhotos();
            int nScanId = oScanPhotos.InsertScanHistoryToDB(DateTime.Now, DateTime.Now, counter, counter - ImportCountList.Count,
                bMove ? 0 : n, bMove ? n : 0, oSettings, totalDuplicatesMoved, (int)oResultStatus, ImportCountList.Count);
            oScanPhotos.InsertOrganizeHistoryToDB(nScanId, ImportCountList.Values, oOrganize, oSettings);
            return nScanId;
        }

        void TwoRuns()
        {
            sCopied = MakeJpeg(Path.Combine(sPhotos, "c.jpg"), 32, new DateTime(2018, 1, 2), 1);
            OrganizeRun(false);
            // The copied photo stays out of the second run's scan.
            string sAside = Path.Combine(sRoot, "c.jpg");
            File.Move(sCopied, sAside);
            sMoved = MakeJpeg(Path.Combine(sPhotos, "m.jpg"), 36, new DateTime(2018, 1, 2), 2);
            OrganizeRun(true);
            File.Move(sAside, sCopied);
        }

        [Fact]
        public void Revert_TakesBackTheMovedPhotoAndRemovesTheCopy_AndLogsBoth()
        {
            TwoRuns();
            string[] organized = Directory.GetFiles(oSettings.Folder.Destination, "*.jpg", SearchOption.AllDirectories);
            Assert.Equal(2, organized.Length);
            Assert.False(File.Exists(sMoved));

            // frmRevert.threadJobRevert on the folders FillRevertPathList offers.
            OrganizedFolders oFolders = null;
            csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref oFolders);
            List<string> lstSelectedPaths = oFolders.DestinationPaths.Select(x => PathEx.RemoveStringIfEndsWith(x.DestinationPath, cGlobalSettings.PhotoOrganizerFolderCore)).ToList();
            List<cRevertFileInfo> listRevert = new List<cRevertFileInfo>();
            foreach (string path in lstSelectedPaths)
                listRevert.AddRange(cGlobalSettings.sqliteLogger.GetRevertDataFromDB(path));
            OrganizePhotos organize = new OrganizePhotos();
            organize.evtRevertProgress += (s, e) => { };
            ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            ConcurrentDictionary<string, int> MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
            int photosRevertedCount = 0, revertFailedCount = 0, sessionChanges = 0;
            cClientEnum.REVERT_FINAL_STATUS finalstatus = cClientEnum.REVERT_FINAL_STATUS.RevertWasCanceled;
            organize.Revert(lstSelectedPaths, ref listRevert, oSettings, listImageFileInfo, ref listImageFileInfo, ref MediaFilePathToFileId,
                ref photosRevertedCount, ref revertFailedCount, ref finalstatus, ref sessionChanges);
            int revertStatsId = organize.InsertRevertSummaryToDB(DateTime.Now, DateTime.Now, listRevert.Count, photosRevertedCount, revertFailedCount, (int)finalstatus, sessionChanges);
            organize.InsertRevertHistoryToDB(listRevert, revertStatsId);

            Assert.Equal(2, photosRevertedCount);
            Assert.True(File.Exists(sMoved));
            Assert.True(File.Exists(sCopied));
            Assert.All(organized, x => Assert.False(File.Exists(x)));
            // The copy's source was there already; the moved photo was copied back.
            DataTable dtLog = Select(cGlobalSettings.sqliteLogger.oDbfRevert, "SELECT DestinationLocation, Status, SummaryId FROM RevertLog ORDER BY DestinationLocation");
            Assert.Equal(new[] { sCopied, sMoved }, dtLog.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])));
            Assert.Equal(new[] { (int)cRevertFileInfo.FILE_REVERT_STATUS.ALREADY_EXISTS, (int)cRevertFileInfo.FILE_REVERT_STATUS.COPIED },
                dtLog.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[1])));
            Assert.All(dtLog.Rows.Cast<DataRow>(), r => Assert.Equal(revertStatsId, Convert.ToInt32(r[2])));
            Assert.All(Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT IsReverted FROM ScanHistory").Rows.Cast<DataRow>(), r => Assert.Equal(1, Convert.ToInt32(r[0])));
        }

        [Fact]
        public void OrganizeLog_ShowsEachRunsCountsAndTimesBesideTheirCaptions()
        {
            TwoRuns();
            // The log reads the language from the backup settings. Made with a signed-in machine id,
            // they call back into their own lazy getter without end, so they are made without one.
            int nUserMachineId = cGlobalSettings.nUserMachineId;
            cGlobalSettings.nUserMachineId = 0;
            Assert.NotNull(cGlobalSettings.oScanSettings);
            cGlobalSettings.nUserMachineId = nUserMachineId;
            // Its language, as the start sequence sets it (the form sizes its fonts by it).
            ScanEngine.cGlobal.LoadStringsFromINI();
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
    }
}
