using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PhotoOrganizer.Tests.Albums
{
    public class FavouriteTests : AlbumWindowFixture
    {
        // A left click on the tile's favourite icon (its top left corner).
        private void ClickFavouriteIcon(string sPhoto)
        {
            System.Drawing.Rectangle rIcon = Tile(sPhoto).ImagePos;
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, rIcon.Left + 5, rIcon.Top + 5, 0) });
            Pump(500);
        }

        // The favourite icon marks a photo (Favorite table, the tile), the mark is there after a
        // restart, and a second click takes it away again.
        [Fact]
        public void FavouriteIcon_MarksAndUnmarks_AndSurvivesRestart()
        {
            ClickFavouriteIcon("IMG_0001.jpg");
            Assert.Equal(new[] { "2|IMG_0001.jpg" }, Rows("SELECT * FROM Favorite"));
            Assert.True(Tile("IMG_0001.jpg").favourite);

            Restart();
            Assert.True(Tile("IMG_0001.jpg").favourite);
            Assert.False(Tile("IMG_0000.jpg").favourite);

            ClickFavouriteIcon("IMG_0001.jpg");
            Assert.Empty(Rows("SELECT * FROM Favorite"));
            Assert.False(Tile("IMG_0001.jpg").favourite);
            Assert.False(cGlobal.listFavorite.ContainsKey(Tile("IMG_0001.jpg").FileName));
        }

        // In an album's view the heart shows the photo's real state, and marking the selection there
        // writes one Favorite row a photo, with its exif id, whichever view marked it before.
        [Fact]
        public void FavouriteIcon_InAlbumView_OneRowAPhoto()
        {
            ClickFavouriteIcon("IMG_0001.jpg");
            CreateAlbumDialog(cGlobal.getAlbumvalue().AlbumName, "Trip");
            Tile("IMG_0001.jpg").Checked = true;
            Tile("IMG_0002.jpg").Checked = true;
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            Assert.Equal("Trip", oMainForm.oOptionsTree.treeView.SelectedNode.Text);
            Assert.True(Tile("IMG_0001.jpg").favourite);
            Assert.False(Tile("IMG_0002.jpg").favourite);

            SelectOnly("IMG_0001.jpg");
            Tile("IMG_0002.jpg").Selected = true;
            ClickFavouriteIcon("IMG_0002.jpg");
            Assert.Equal(new[] { "2|IMG_0001.jpg", "3|IMG_0002.jpg" }, Rows("SELECT * FROM Favorite ORDER BY ExifId"));
        }

        // An album tile in the albums view is an album, not a photo: a click where a photo's heart
        // sits writes no favourite (it wrote its cover with exif id 0).
        [Fact]
        public void FavouriteIcon_InAlbumsView_WritesNothing()
        {
            CreateAlbumDialog(cGlobal.getAlbumvalue().AlbumName, "Trip");
            Tile("IMG_0001.jpg").Checked = true;
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            oMainForm.oOptionsTree.SelectTreeNode(4);
            Pump(1500);

            ClickFavouriteIcon("Trip");
            Assert.Empty(Rows("SELECT * FROM Favorite"));
            Assert.False(Tile("Trip").favourite);
        }
    }
}
