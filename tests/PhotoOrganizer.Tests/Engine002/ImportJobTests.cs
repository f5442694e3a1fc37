using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using PhotoOrganizerCore;
using QuareRel.Engine.DataParser;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// The wizard's import, as its run records it: the scan, hashes and EXIF into ExifInfo, exact duplicates.
    /// </summary>
    [Collection("Engine002")]
    public class ImportJobTests : EngineFixture
    {
        [Fact]
        public void Scan_TakesThePictures_AndLoadsThem()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 48, null, 1);
            string b = MakeJpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 48, null, 2);
            File.WriteAllText(Path.Combine(sPhotos, "notes.txt"), new string('x', 5000));
            DateTime dtWritten = new DateTime(2020, 5, 6, 7, 8, 9);
            File.SetLastWriteTime(a, dtWritten);

            int nScanId;
            Assert.Equal(2, RunWizard(out nScanId));

            DataTable dt = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT FilePath, FileSize, LastWriteTime FROM ExifInfo");
            Assert.Equal(new[] { a, b }.OrderBy(x => x), dt.Rows.Cast<DataRow>().Select(r => (string)r["FilePath"]).OrderBy(x => x));
            DataRow rA = dt.Rows.Cast<DataRow>().Single(r => (string)r["FilePath"] == a);
            Assert.Equal(new FileInfo(a).Length, Convert.ToInt64(rA["FileSize"]));
            // TempTable keeps seconds since 1970, so the write time comes back whole.
            Assert.Equal((long)dtWritten.Subtract(new DateTime(1970, 1, 1)).TotalSeconds, Convert.ToInt64(rA["LastWriteTime"]));
        }

        [Fact]
        public void Import_StoresCaptureDatesAndCrcsInExifInfo_AndKeepsOneOfEachDuplicateGroup()
        {
            DateTime dtTaken = new DateTime(2019, 3, 4, 10, 11, 12);
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            string b = Path.Combine(sPhotos, "sub", "b.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(b));
            File.Copy(a, b);
            string c = MakeJpeg(Path.Combine(sPhotos, "c.jpg"), 40, null, 3);

            int nScanId;
            Assert.Equal(2, RunWizard(out nScanId));

            DataTable dt = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT Id, FilePath, CaptureDate, CRC FROM ExifInfo");
            Assert.Equal(3, dt.Rows.Count);
            long nTaken = (long)dtTaken.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            DataRow rA = dt.Rows.Cast<DataRow>().Single(r => (string)r["FilePath"] == a);
            DataRow rB = dt.Rows.Cast<DataRow>().Single(r => (string)r["FilePath"] == b);
            Assert.Equal(nTaken, Convert.ToInt64(rA["CaptureDate"]));
            // Files of equal size get a CRC; the copy has the same CRC as its original.
            Assert.NotEqual(0, Convert.ToInt32(rA["CRC"]));
            Assert.Equal(Convert.ToInt32(rA["CRC"]), Convert.ToInt32(rB["CRC"]));

            // Three found, one of the copy and its original kept out of the organize as a duplicate, with the kept
            // one's destination; each row holds its photo's ExifInfo id.
            DataRow rScan = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT ScanCount, DuplicateFound FROM ScanHistory", "Id = @Id", "Id", nScanId).Rows[0];
            Assert.Equal(new[] { 3, 1 }, new[] { Convert.ToInt32(rScan[0]), Convert.ToInt32(rScan[1]) });
            DataRow[] rows = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT SourceFile, DestinationFile, FileExifId, IsDuplicate, ExcludeOrganize FROM OrganizeHistory", "ScanId = @ScanId", "ScanId", nScanId).Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { a, b, c }.OrderBy(x => x), rows.Select(r => (string)r["SourceFile"]).OrderBy(x => x));
            DataRow rDup = Assert.Single(rows, r => Convert.ToInt32(r["IsDuplicate"]) == 1);
            Assert.Equal(1, Convert.ToInt32(rDup["ExcludeOrganize"]));
            DataRow rKept = rows.Single(r => (string)r["SourceFile"] == ((string)rDup["SourceFile"] == a ? b : a));
            Assert.Equal(rKept["DestinationFile"], rDup["DestinationFile"]);
            Assert.All(rows, r => Assert.True(Convert.ToInt32(r["FileExifId"]) > 0));

            // A second run finds the files in ExifInfo, under their ids, with their dates.
            RunWizard(out nScanId);
            Assert.Equal(3, Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT Id FROM ExifInfo").Rows.Count);
            DataRow rAgain = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT SourceFile, FileExifId, CaptureDate FROM OrganizeHistory", "IsDuplicate = 0 AND ScanId = @ScanId", "ScanId", nScanId).Rows.Cast<DataRow>().First(r => (string)r["SourceFile"] != c);
            Assert.Equal(Convert.ToInt32(dt.Rows.Cast<DataRow>().Single(r => r["FilePath"].Equals(rAgain[0]))["Id"]), Convert.ToInt32(rAgain[1]));
            Assert.Equal(nTaken, Convert.ToInt64(rAgain[2]));
        }

        // The scan's temp table loaded back: the path map gives the key the path's entry sits under.
        [Fact]
        public void LoadSqliteToDictionary_MapsEachPathToItsEntry()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 16, null, 1);
            var dtFiles = new Dictionary<string, cDirectoryFileItem> { { sPhotos, new cDirectoryFileItem(0, new List<cFileItem> { new cFileItem { FileName = "a.jpg", FileSize = new FileInfo(a).Length, CreationTime = DateTime.Now, LastWriteTime = DateTime.Now } }) } };
            cGlobalSettings.sqliteLogger.FillTempTableWithScannedPath(ref dtFiles, true);
            var listFiles = new ConcurrentDictionary<int, cImageFileInfo>();
            var mapPaths = new ConcurrentDictionary<string, int>();
            cGlobalSettings.sqliteLogger.LoadSqliteToDictionary(false, ref listFiles, ref mapPaths);
            Assert.Equal(a, listFiles[mapPaths[a]].fileItem.FullPath);
        }

        // A photo without an EXIF date is stored with the unknown-date sentinel; loaded back it takes its write time.
        [Fact]
        public void LoadSqliteToTempDictionary_GivesAnUndatedPhotoItsWriteTime()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 16, null, 1);
            DateTime dtWritten = new DateTime(2020, 5, 6, 7, 8, 9);
            File.SetLastWriteTime(a, dtWritten);
            int nScanId;
            RunWizard(out nScanId);

            var dictExif = new Dictionary<string, cExifInfo>();
            cGlobalSettings.sqliteLogger.LoadSqliteToTempDictionary(ref dictExif);
            Assert.Equal(dtWritten, dictExif[a].CaptureDate);
        }

        // A scan the user cancels is no finished first scan: the next app-started scan takes the folder again.
        [Fact]
        public void StartScan_Cancelled_LeavesTheFirstScanToBeDoneAgain()
        {
            MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 16, null, 1);
            cBackupDataXML.SaveToXML(new cBackupData { lsCustomIncludedDirectory = new List<string> { sPhotos } }, cGlobalSettings.GetScanDirectoriesDetailsFilePath());
            Scan oScan = new Scan();
            // The wizard's cancel, as the first photo is found.
            oScan.evtScanProgress += (s, e) => { cGlobalSettings.cancellationTokenSource = new CancellationTokenSource(); cGlobalSettings.cancellationTokenSource.Cancel(); };
            oScan.StartScan(null, cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, oSettings);
            cGlobalSettings.cancellationTokenSource = null;

            Assert.Equal(eErrorCodes.SUCCESS, new Scan().StartScan(null, cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, oSettings));
            Assert.Equal(1, Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT * FROM TempTable").Rows.Count);
        }

        // A scan refused because another one holds the lock leaves the other's scan-complete event unset.
        [Fact]
        public void StartScan_WhileAnotherRuns_LeavesTheCompleteEventUnset()
        {
            ManualResetEvent oTaken = new ManualResetEvent(false), oDone = new ManualResetEvent(false);
            Thread oOther = new Thread(() => { cGlobalSettings.LockBackupRestoreRunRequest.EnterWriteLock(); cGlobalSettings.PCScanCompleteEvent.Reset(); oTaken.Set(); oDone.WaitOne(); cGlobalSettings.LockBackupRestoreRunRequest.ExitWriteLock(); });
            oOther.Start();
            oTaken.WaitOne();
            Assert.Equal(eErrorCodes.FAILED_PROCESS_ALREADY_RUNNING, new Scan().StartScan(null, cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, oSettings));
            bool bSet = cGlobalSettings.PCScanCompleteEvent.WaitOne(0);
            oDone.Set();
            oOther.Join();
            Assert.False(bSet);
        }

        // The photos database's clock, with and without a format byte: a time near the local clock, not an exception.
        [Fact]
        public void GetDateTime_GivesTheLocalTime()
        {
            foreach (DateTime dtNow in new[] { cGlobalSettings.sqliteLogger.osqlDBWriter.getDateTime(), cGlobalSettings.sqliteLogger.osqlDBWriter.getDateTime(0) })
                Assert.True(Math.Abs((dtNow - DateTime.Now).TotalMinutes) < 1);
        }
    }
}
