using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    [Collection("Engine002")]
    public class AlbumTests : EngineFixture
    {
        // insertData without the max id hands back the new row's id, so the album can be used at once.
        [Fact]
        public void InsertAlbumInList_GivesTheNewAlbumsId()
        {
            int nFirst = cGlobalSettings.sqliteLogger.InsertAlbumInList(new cAlbum { AlbumName = "One", AlbumCoverPath = "", CreateDate = DateTime.Now, ModifiedDate = DateTime.Now });
            int nSecond = cGlobalSettings.sqliteLogger.InsertAlbumInList(new cAlbum { AlbumName = "Two", AlbumCoverPath = "", CreateDate = DateTime.Now, ModifiedDate = DateTime.Now });

            Assert.Equal(1, nFirst);
            Assert.Equal(2, nSecond);
            Assert.Equal("Two", Convert.ToString(Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT AlbumName FROM Albums", "AlbumId = @AlbumId", "AlbumId", nSecond).Rows[0][0]));
        }

        // An album saved without a modified date stores the unknown-date sentinel, which loads back as MaxValue.
        [Fact]
        public void LoadSqliteAlbumsList_GivesTheUnknownModifiedDateAsMaxValue()
        {
            cGlobalSettings.sqliteLogger.InsertAlbumInList(new cAlbum { AlbumName = "One", AlbumCoverPath = "", CreateDate = DateTime.Now, ModifiedDate = DateTime.MinValue });
            List<cAlbum> listAlbums = new List<cAlbum>();

            cGlobalSettings.sqliteLogger.LoadSqliteAlbumsList(ref listAlbums);

            Assert.Equal(DateTime.MaxValue, Assert.Single(listAlbums).ModifiedDate);
        }

        // An organized photo's EXIF id gives back its organized copy, with the file's write time.
        [Fact]
        public void GetExifRecordsFromExifIDs_GivesTheOrganizedCopy()
        {
            DateTime dtWritten = new DateTime(2020, 5, 6, 7, 8, 9);
            File.SetLastWriteTime(MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 48, null, 1), dtWritten);
            int nScanId;
            RunWizard(out nScanId);
            DataRow oRow = Select(cGlobalSettings.sqliteLogger.osqlDBWriter, "SELECT FileExifId, DestinationFile FROM OrganizeHistory").Rows[0];

            List<cImageFileInfo> listRecords = cGlobalSettings.sqliteLogger.getExifRecordsFromExifIDs(new[] { Convert.ToInt32(oRow[0]) }, null);

            cImageFileInfo oRecord = Assert.Single(listRecords);
            Assert.Equal((string)oRow[1], oRecord.fileItem.FullPath);
            Assert.Equal(dtWritten, oRecord.fileItem.LastWriteTime);
        }
    }
}
