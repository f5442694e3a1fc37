using System;
using System.IO;
using System.Linq;
using PhotoOrganizer.Forms;
using PhotoOrganizer.UserControls.UpdatedTreeView;
using Xunit;

namespace PhotoOrganizer.Tests.MainWindow
{
    // The favourites and last import nodes of the options tree, on the album fixture's library
    // after a second organize run that wrote IMG_0000 alone (the loader's keys then differ from the
    // exif ids), with IMG_0000 a favourite.
    public class OptionsTreeNodeTests : Albums.AlbumWindowFixture
    {
        private readonly int nDeletedBefore = RegistryTool.totalFileDeleted;

        public OptionsTreeNodeTests()
        {
            foreach (string sQuery in new[] { "INSERT INTO ScanHistory (Id) VALUES (1), (2)", "UPDATE OrganizeHistory SET ScanId = 2 WHERE FileExifId = 1", "INSERT INTO Favorite SELECT Id, FilePath FROM ExifInfo WHERE Id = 1" })
            {
                cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(sQuery);
            }
            // The photo grid, the view a start opens (a test before may leave another).
            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.ucResultThumb;
            Restart();
        }

        private void OpenNode(int nNodeId)
        {
            oMainForm.oOptionsTree.SelectTreeNode(nNodeId);
            Pump(1000);
        }

        [Fact]
        public void LastImportNode_ShowsThePhotosOfTheLastRun()
        {
            OpenNode(ucOptionsTree.LAST_IMPORT_NODE_ID);
            Assert.Equal(new[] { "IMG_0000.jpg" }, Grid.Items.Select(x => x.Text));
        }

        [Fact]
        public void FavouritesNode_ListsTheFavourite_AndRemoveFromFavouritesTakesItOut()
        {
            OpenNode(ucOptionsTree.FAVOURITES_NODE_ID);
            Assert.Equal(new[] { "IMG_0000.jpg" }, Grid.Items.Select(x => x.Text));

            SelectOnly("IMG_0000.jpg");
            // The favourites view's tile menu item (ResultViewActions is internal).
            typeof(frmMainForm).Assembly.GetType("PhotoOrganizer.ResultViewActions").GetMethod("mnuRemoveFromFavourites_Click").Invoke(null, new object[] { null, EventArgs.Empty });
            Pump(1000);
            Assert.Empty(Grid.Items);
            Assert.Empty(Rows("SELECT * FROM Favorite"));
        }

        // A favourites tile carries the photo's exif id: the delete goes to that photo, its history
        // row is kept as deleted and its favourite goes.
        [Fact]
        public void DeleteInTheFavourites_DeletesThatPhoto_AndMarksItDeleted()
        {
            RegistryTool.totalFileDeleted = 0;
            try
            {
                OpenNode(ucOptionsTree.FAVOURITES_NODE_ID);
                SelectOnly("IMG_0000.jpg");
                Answer("frmCustomMessageBox", f => { ((frmCustomMessageBox)f).ContinueProcess = true; f.Close(); });
                Answer("MessageBoxForm", f => f.Close());
                oMainForm.DeleteImages(null, EventArgs.Empty);
                Pump(1500);

                Assert.False(File.Exists(sPhotos[0]));
                Assert.Equal(new[] { "1|1", "2|0", "3|0" }, Rows("SELECT FileExifId, Deleted FROM OrganizeHistory ORDER BY FileExifId"));
                Assert.Empty(Rows("SELECT * FROM Favorite"));
            }
            finally
            {
                RegistryTool.totalFileDeleted = nDeletedBefore;
            }
        }
    }
}
