using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using QuareRel;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// Organize as the wizard runs it, and Revert as frmRevert runs it, with their history rows and XML.
    /// </summary>
    [Collection("Engine002")]
    public class OrganizeJobTests : EngineFixture
    {
        static readonly DateTime dtTaken = new DateTime(2019, 3, 4, 10, 11, 12);

        string PhotoOrganizerFolder { get { return PathEx.Combine(oSettings.Folder.Destination, cGlobalSettings.PhotoOrganizerFolderCore); } }

        [Theory]
        [InlineData(cEnums.SubFolderFormat.Date, cEnums.FileNameType.None, false)]
        [InlineData(cEnums.SubFolderFormat.YearDate, cEnums.FileNameType.PrefixNumber, true)]
        [InlineData(cEnums.SubFolderFormat.YearMonthDate, cEnums.FileNameType.DateNumber, false)]
        [InlineData(cEnums.SubFolderFormat.CameraModelDate, cEnums.FileNameType.PrefixDateNumber, true)]
        [InlineData(cEnums.SubFolderFormat.CustomFolder1, cEnums.FileNameType.DatePrefixNumber, false)]
        [InlineData(cEnums.SubFolderFormat.Date, cEnums.FileNameType.CameraModelNumber, false)]
        [InlineData(cEnums.SubFolderFormat.YearDate, cEnums.FileNameType.customFile1, false)]
        public void Organize_PutsPhotosInTheLayoutAndNames(cEnums.SubFolderFormat eLayout, cEnums.FileNameType eName, bool bMove)
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            string b = MakeJpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 36, dtTaken.AddHours(1), 2);
            oSettings.Folder.SubFolder.EnumIndex = (int)eLayout;
            oSettings.FileName.FileNameType.EnumIndex = (int)eName;
            oSettings.CustomFolder1.Option1.OptionNumber = (int)cEnums.CustomFolderOptions.DateTakenYear;
            oSettings.CustomFile1.Option1.OptionNumber = (int)cEnums.CustomFileOptions.DateTakenYear;
            oSettings.CustomFile1.Option2.OptionNumber = (int)cEnums.CustomFileOptions.SequentialNumber;
            oSettings.IsMovePhotos = bMove;

            int nScanId;
            Assert.Equal(2, RunWizard(out nScanId));

            string sDate = dtTaken.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oSettings.Folder.Dateformat,
                (cEnums.ShootingDateDelimiter)oSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)oSettings.Folder.Datepattern));
            string sExpectedFolder =
                eLayout == cEnums.SubFolderFormat.Date ? PathEx.Combine(PhotoOrganizerFolder, sDate) :
                eLayout == cEnums.SubFolderFormat.YearDate ? PathEx.CombinePaths(PhotoOrganizerFolder, "2019", sDate) :
                eLayout == cEnums.SubFolderFormat.YearMonthDate ? PathEx.CombinePaths(PhotoOrganizerFolder, "2019", dtTaken.ToString("MMMM"), sDate) :
                eLayout == cEnums.SubFolderFormat.CameraModelDate ? PathEx.CombinePaths(PhotoOrganizerFolder, cGlobalSettings.strUnknownCamerModel, sDate) :
                PathEx.Combine(PhotoOrganizerFolder, "2019");
            Assert.True(Directory.Exists(sExpectedFolder), sExpectedFolder);
            string[] organized = Directory.GetFiles(sExpectedFolder, "*.jpg").Select(Path.GetFileName).OrderBy(x => x).ToArray();
            Assert.Equal(2, organized.Length);
            if (eName == cEnums.FileNameType.None)
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, organized);
            else if (eName == cEnums.FileNameType.PrefixNumber || eName == cEnums.FileNameType.PrefixDateNumber)
                Assert.All(organized, x => Assert.StartsWith(oSettings.FileName.FilePrefix, x));
            else if (eName == cEnums.FileNameType.customFile1)
                Assert.All(organized, x => Assert.StartsWith("2019", x));
            else if (eName == cEnums.FileNameType.DateNumber || eName == cEnums.FileNameType.DatePrefixNumber)
                Assert.All(organized, x => Assert.StartsWith(dtTaken.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oSettings.FileName.FileDateFormat,
                    (cEnums.ShootingDateDelimiter)oSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)oSettings.FileName.FileDatePattern)), x));
            Assert.Equal(!bMove, File.Exists(a));
            Assert.Equal(!bMove, File.Exists(b));

            // The folder's photoorganizerfile.xml and OrganizedFiles.xml record the run.
            OrganizeDetails oDetails = null;
            csXmlOperations.GetPhotoDetailfromXML(Path.Combine(sExpectedFolder, cGlobalSettings.xmlPhotoOrganizerFile), ref oDetails);
            Assert.Equal(organized, oDetails.ImageDetail.Select(x => x.ModifiedName).OrderBy(x => x));
            OrganizedFolders oFolders = null;
            csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref oFolders);
            Assert.Contains(oFolders.DestinationPaths, x => x.DestinationPath == PhotoOrganizerFolder);

            DataTable dtScan = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT * FROM ScanHistory");
            DataRow rScan = Assert.Single(dtScan.Rows.Cast<DataRow>());
            Assert.Equal(nScanId, Convert.ToInt32(rScan["Id"]));
            Assert.Equal((int)cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_COMPLETED, Convert.ToInt32(rScan["Status"]));
            Assert.Equal(2, Convert.ToInt32(rScan[bMove ? "OrganizeMoved" : "OrganizeCopied"]));
            Assert.Equal(oSettings.Folder.Destination, Convert.ToString(rScan["DestinationFolder"]));
            DataTable dtOrganize = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT SourceFile, DestinationFile, IsAlreadyOrganized FROM OrganizeHistory", "ScanId = @ScanId", "ScanId", nScanId);
            Assert.Equal(new[] { a, b }, dtOrganize.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["SourceFile"])).OrderBy(x => x));
            Assert.All(dtOrganize.Rows.Cast<DataRow>(), r => Assert.True(File.Exists(Convert.ToString(r["DestinationFile"]))));
            // 0: organized by this run.
            Assert.All(dtOrganize.Rows.Cast<DataRow>(), r => Assert.Equal(0, Convert.ToInt32(r["IsAlreadyOrganized"])));
        }

        [Fact]
        public void Organize_FromAFolderWithCapitals_CopiesThePhotos()
        {
            // The scanner lower-cases the paths it finds; the files must still be reached where
            // the file system tells case apart.
            sPhotos = Path.Combine(sRoot, "Holiday Photos");
            MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            MakeJpeg(Path.Combine(sPhotos, "Sub", "B.jpg"), 36, dtTaken, 2);
            int nScanId;
            Assert.Equal(2, RunWizard(out nScanId));
            Assert.Equal(new[] { "B.jpg", "a.jpg" }, Directory.GetFiles(PhotoOrganizerFolder, "*.jpg", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
        }

        /// <summary>
        /// The main window's organize (cMd5Engine.OragnizeImages) hands over cGlobal's photo list, where a photo whose
        /// EXIF could not be read has no EXIF info: that photo is skipped, the others are organized.
        /// </summary>
        [Fact]
        public void Organize_BesideAPhotoWithNoExifInfo_OrganizesTheOthers()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            string b = MakeJpeg(Path.Combine(sPhotos, "b.jpg"), 36, dtTaken, 2);
            ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            listImageFileInfo[1] = new cImageFileInfo { fileItem = new cFileItem { FullPath = a, FileName = "a.jpg", FileExt = ".jpg", FileSize = new FileInfo(a).Length }, exifInfo = new cExifInfo(a) };
            listImageFileInfo[2] = new cImageFileInfo { fileItem = new cFileItem { FullPath = b, FileName = "b.jpg", FileExt = ".jpg", FileSize = new FileInfo(b).Length } };
            int nAlreadyOrganized = 0;
            cClientEnum.ORGANIZE_FINAL_STATUS eStatus = cClientEnum.ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
            new OrganizePhotos().Organize(ref listImageFileInfo, new cDuplicateHistory(), oSettings, ref nAlreadyOrganized, ref eStatus);

            Assert.Equal(new[] { "a.jpg" }, Directory.GetFiles(PhotoOrganizerFolder, "*.jpg", SearchOption.AllDirectories).Select(Path.GetFileName));
            Assert.Equal(cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_PARTIAL, eStatus);
        }

        /// <summary>A moved photo is copied back; of a copied one, whose source is still there, the copy goes.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Revert_PutsThePhotosBack_AndLogsTheRun(bool bMove)
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            string b = MakeJpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 36, dtTaken, 2);
            oSettings.IsMovePhotos = bMove;
            int nScanId;
            Assert.Equal(2, RunWizard(out nScanId));
            Assert.Equal(!bMove, File.Exists(a));

            // frmRevert: the folders of OrganizedFiles.xml, less the organize folder's name.
            OrganizedFolders oFolders = null;
            csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref oFolders);
            List<string> lstSelectedPaths = oFolders.DestinationPaths.Select(x => PathEx.RemoveStringIfEndsWith(x.DestinationPath, cGlobalSettings.PhotoOrganizerFolderCore)).ToList();
            List<cRevertFileInfo> listRevert = new List<cRevertFileInfo>();
            foreach (string path in lstSelectedPaths)
                listRevert.AddRange(cGlobalSettings.sqliteLogger.GetRevertDataFromDB(path));
            Assert.Equal(2, listRevert.Count);

            OrganizePhotos organize = new OrganizePhotos();
            organize.evtRevertProgress += (s, e) => { };
            organize.evtRevertAlternatePath += (s, e) => e;
            organize.evtPauseReverting += (s, e) => { };
            ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            ConcurrentDictionary<string, int> MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
            int photosRevertedCount = 0, revertFailedCount = 0, sessionChanges = 0;
            cClientEnum.REVERT_FINAL_STATUS finalstatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_NONE;
            organize.Revert(lstSelectedPaths, ref listRevert, oSettings, listImageFileInfo, ref listImageFileInfo, ref MediaFilePathToFileId,
                ref photosRevertedCount, ref revertFailedCount, ref finalstatus, ref sessionChanges);
            int revertStatsId = organize.InsertRevertSummaryToDB(DateTime.Now, DateTime.Now, listRevert.Count, photosRevertedCount, revertFailedCount, (int)finalstatus, sessionChanges);
            organize.InsertRevertHistoryToDB(listRevert, revertStatsId);

            Assert.Equal(cClientEnum.REVERT_FINAL_STATUS.REVERT_COMPLETED, finalstatus);
            Assert.Equal(2, photosRevertedCount);
            Assert.True(File.Exists(a));
            Assert.True(File.Exists(b));
            Assert.All(listRevert, x => Assert.False(File.Exists(x.DestinationLocation)));
            DataRow rSummary = Assert.Single(Select(cGlobalSettings.sqliteLogger.oDbfRevert, "SELECT * FROM Summary").Rows.Cast<DataRow>());
            Assert.Equal(2, Convert.ToInt32(rSummary["RevertedCount"]));
            DataTable dtLog = Select(cGlobalSettings.sqliteLogger.oDbfRevert, "SELECT * FROM RevertLog");
            Assert.Equal(new[] { a, b }, dtLog.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["DestinationLocation"])).OrderBy(x => x));
            Assert.All(dtLog.Rows.Cast<DataRow>(), r => Assert.Equal(revertStatsId, Convert.ToInt32(r["SummaryId"])));
            Assert.All(dtLog.Rows.Cast<DataRow>(), r => Assert.Equal((int)(bMove ? cRevertFileInfo.FILE_REVERT_STATUS.COPIED : cRevertFileInfo.FILE_REVERT_STATUS.ALREADY_EXISTS), Convert.ToInt32(r["Status"])));
            Assert.Equal(1, Convert.ToInt32(Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT IsReverted FROM ScanHistory", "Id = @Id", "Id", nScanId).Rows[0][0]));
        }
    }
}
