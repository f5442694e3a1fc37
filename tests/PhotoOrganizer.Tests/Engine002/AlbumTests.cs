using System;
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
    }
}
