using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PhotoOrganizer.Tests.Job11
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
    }
}
