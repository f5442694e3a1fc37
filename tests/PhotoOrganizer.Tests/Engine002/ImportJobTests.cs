using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using PhotoOrganizer;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// The wizard's import through the engine: scan, hashes and EXIF, exact duplicates.
    /// </summary>
    [Collection("Engine002")]
    public class ImportJobTests : EngineFixture
    {
        [Fact]
        public void Scan_TakesIncludedPicturesAboveMinimumSize_AndLoadsThem()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 48, null, 1);
            string b = MakeJpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 48, null, 2);
            MakeJpeg(Path.Combine(sPhotos, "excluded", "c.jpg"), 48, null, 3);
            MakeJpeg(Path.Combine(sPhotos, "small.jpg"), 4, null, 4);
            File.WriteAllText(Path.Combine(sPhotos, "notes.txt"), new string('x', 5000));
            DateTime dtWritten = new DateTime(2020, 5, 6, 7, 8, 9);
            File.SetLastWriteTime(a, dtWritten);
            oSettings.MinFileSize = new FileInfo(a).Length / 2;

            ConcurrentDictionary<int, cImageFileInfo> ImportCountList;
            ConcurrentDictionary<string, int> tempMediaPaths;
            eErrorCodes eScan = ScanAndLoad(new List<string> { sPhotos }, new List<string> { Path.Combine(sPhotos, "excluded") }, out ImportCountList, out tempMediaPaths);

            Assert.Equal(eErrorCodes.SUCCESS, eScan);
            Assert.Equal(new[] { a, b }.OrderBy(x => x), ImportCountList.Values.Select(x => x.fileItem.FullPath).OrderBy(x => x));
            cImageFileInfo oA = ImportCountList.Values.Single(x => x.fileItem.FullPath == a);
            Assert.Equal(new FileInfo(a).Length, oA.fileItem.FileSize);
            // TempTable keeps seconds since 1970, so the write time comes back whole.
            Assert.Equal(dtWritten, oA.fileItem.LastWriteTime);
            Assert.False(oA.bFileFoundInDb);
        }

        [Fact]
        public void ReadAllHashes_StoresCaptureDatesAndCrcsInExifInfo()
        {
            DateTime dtTaken = new DateTime(2019, 3, 4, 10, 11, 12);
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, dtTaken, 1);
            string b = Path.Combine(sPhotos, "b.jpg");
            File.Copy(a, b);
            string c = MakeJpeg(Path.Combine(sPhotos, "c.jpg"), 40, null, 3);

            ConcurrentDictionary<int, cImageFileInfo> ImportCountList;
            ConcurrentDictionary<string, int> tempMediaPaths;
            Assert.Equal(eErrorCodes.SUCCESS, ScanAndLoad(new List<string> { sPhotos }, new List<string>(), out ImportCountList, out tempMediaPaths));
            ScanPhotos oScanPhotos = new ScanPhotos();
            int nReports = 0;
            oScanPhotos.evtImportProgress += (s, e) => nReports++;
            oScanPhotos.ReadAllHashes(ref ImportCountList, ref tempMediaPaths);

            Assert.True(nReports > 0);
            DataTable dt = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT FilePath, CaptureDate, CRC FROM ExifInfo");
            Assert.Equal(3, dt.Rows.Count);
            long nTaken = (long)dtTaken.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            DataRow rA = dt.Rows.Cast<DataRow>().Single(r => (string)r["FilePath"] == a);
            DataRow rB = dt.Rows.Cast<DataRow>().Single(r => (string)r["FilePath"] == b);
            Assert.Equal(nTaken, Convert.ToInt64(rA["CaptureDate"]));
            // Files of equal size get a CRC; the copy has the same CRC as its original.
            Assert.NotEqual(0, Convert.ToInt32(rA["CRC"]));
            Assert.Equal(Convert.ToInt32(rA["CRC"]), Convert.ToInt32(rB["CRC"]));
            Assert.All(ImportCountList.Values, x => Assert.True(x.exifInfo.FileExifId > 0));

            // A second load finds the files in ExifInfo with their dates.
            Assert.Equal(eErrorCodes.SUCCESS, ScanAndLoad(new List<string> { sPhotos }, new List<string>(), out ImportCountList, out tempMediaPaths));
            cImageFileInfo oA = ImportCountList.Values.Single(x => x.fileItem.FullPath == a);
            Assert.True(oA.bFileFoundInDb);
            Assert.False(oA.bFileModified);
            Assert.Equal(dtTaken, oA.exifInfo.CaptureDate);
        }

        [Fact]
        public void RemoveExactPhotos_KeepsOneOfEachDuplicateGroup()
        {
            string a = MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 32, new DateTime(2019, 3, 4), 1);
            string b = Path.Combine(sPhotos, "sub", "b.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(b));
            File.Copy(a, b);
            MakeJpeg(Path.Combine(sPhotos, "c.jpg"), 40, null, 3);

            cDuplicateHistory oOrganize;
            int nScanned;
            ConcurrentDictionary<int, cImageFileInfo> ImportCountList = Import(out oOrganize, out nScanned);

            Assert.Equal(3, nScanned);
            Assert.Equal(2, ImportCountList.Count);
            cDupicateGroups oGroup = Assert.Single(oOrganize.DuplicatePhotos);
            DuplicateOrganizeInfo oDup = Assert.Single(oGroup.DupOrginalPathInfo);
            string sKept = ImportCountList.Values.Single(x => x.GroupNumberDuplicate == oGroup.GroupNumber).fileItem.FullPath;
            Assert.Equal(new[] { a, b }.OrderBy(x => x), new[] { sKept, oDup.DupOrginalPath }.OrderBy(x => x));
            Assert.True(oDup.excludOrganize);
        }
    }
}
