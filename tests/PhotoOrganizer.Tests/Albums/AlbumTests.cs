using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PhotoOrganizer.Tests.Albums
{
    public class AlbumTests : AlbumWindowFixture
    {
        private string[] AlbumNodes()
        {
            TreeNode albumsNode = oMainForm.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Single(p => ((cOptionsTree)p.Tag).NodeId == 4);
            return albumsNode.Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray();
        }

        // The albums view, the album's rename started from its menu: the grid's rename box.
        private TextBox RenameBox(string sAlbum)
        {
            oMainForm.oOptionsTree.SelectTreeNode(4);
            Pump(1500);
            SelectOnly(sAlbum);
            oMainForm.mnuRenameAlbum_Click(null, null);
            return Grid.Controls.OfType<TextBox>().Single();
        }

        // The album steps as the window runs them, after an organize run: a new album from photos
        // checked in the add-photos bar, a selected photo added to it, the same name again, an empty
        // name, rename, cover, a photo removed, the album deleted; tables and views agree after a restart.
        [Fact]
        public void AlbumSteps_TablesAndViewsAgree()
        {
            string sAllPhotos = cGlobal.getAlbumvalue().AlbumName;
            CreateAlbumDialog(sAllPhotos, "Trip");
            Tile("IMG_0002.jpg").Checked = true;
            Tile("IMG_0001.jpg").Checked = true;
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            Assert.Equal(new[] { "1|Trip|IMG_0002.jpg" }, Rows("SELECT AlbumId, AlbumName, AlbumCoverPath FROM Albums"));
            Assert.Equal(new[] { "1|IMG_0001.jpg", "1|IMG_0002.jpg" }, Rows("SELECT * FROM AlbumImages ORDER BY ImagePath"));
            Assert.Equal(new[] { "Trip" }, AlbumNodes());
            Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0002.jpg" }, Grid.Items.Select(x => x.Text).OrderBy(x => x));
            Assert.True(Grid.Visible);
            Assert.False(Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "frmWait" && f.Visible));

            oMainForm.oOptionsTree.SelectTreeNode(8);
            Pump(1500);
            SelectOnly("IMG_0000.jpg");
            CreateAlbumDialog("Trip", "");
            Assert.Equal(3, Rows("SELECT * FROM AlbumImages WHERE AlbumId = 1").Length);

            // A name that exists gets a number; an empty one is refused with a message.
            Grid.ClearSelection();
            CreateAlbumDialog(sAllPhotos, "trip");
            Tile("IMG_0000.jpg").Checked = true;
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            bool bRefused = false;
            Answer("MessageBoxForm", f => { bRefused = true; f.Close(); });
            Answer("frmCreateAlbum", f =>
            {
                f.Controls.Find("txt_album_name", true)[0].Text = " ";
                ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick();
                ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick();
            });
            oMainForm.ShowCreateAlbum();
            Pump(1500);
            Assert.True(bRefused);
            Assert.Equal(new[] { "Trip", "trip (1)" }, Rows("SELECT AlbumName FROM Albums ORDER BY AlbumId"));

            // The albums view: rename Trip in the grid's box.
            TextBox txtRename = RenameBox("Trip");
            txtRename.Text = "Holiday";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(txtRename, new object[] { EventArgs.Empty });
            Assert.Equal(new[] { "Holiday", "trip (1)" }, Rows("SELECT AlbumName FROM Albums ORDER BY AlbumId"));
            Assert.Equal(new[] { "Holiday", "trip (1)" }, AlbumNodes());

            // Open it, make IMG_0001 its cover, take IMG_0000 out.
            SelectOnly("Holiday");
            oMainForm.mnuOpenAlbum_Click(null, null);
            Pump(1500);
            Assert.Equal("Holiday", oMainForm.oOptionsTree.treeView.SelectedNode.Text);
            SelectOnly("IMG_0001.jpg");
            oMainForm.SetAsKeyPhoto(null, null);
            Pump(1000);
            Assert.Equal(new[] { "IMG_0001.jpg" }, Rows("SELECT AlbumCoverPath FROM Albums WHERE AlbumId = 1"));
            SelectOnly("IMG_0000.jpg");
            oMainForm.RemoveFromAlbum(null, null);
            Pump(3000);
            Assert.Equal(new[] { "1|IMG_0001.jpg", "1|IMG_0002.jpg" }, Rows("SELECT * FROM AlbumImages WHERE AlbumId = 1 ORDER BY ImagePath"));
            Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0002.jpg" }, Grid.Items.Select(x => x.Text).OrderBy(x => x));

            Restart();
            Assert.Equal(new[] { "Holiday", "trip (1)" }, AlbumNodes());
            Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0002.jpg" }, cGlobal.listAlbums.Single(x => x.AlbumId == 1).AlbumImages.Select(System.IO.Path.GetFileName).OrderBy(x => x));

            // Delete Holiday from the albums view, confirming the question.
            oMainForm.oOptionsTree.SelectTreeNode(4);
            Pump(1500);
            SelectOnly("Holiday");
            Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
            oMainForm.mnuDeleteAlbum_Click(null, null);
            Pump(1000);
            Assert.Equal(new[] { "trip (1)" }, Rows("SELECT AlbumName FROM Albums"));
            Assert.Equal(new[] { "2|IMG_0000.jpg" }, Rows("SELECT * FROM AlbumImages"));
            Assert.Equal(new[] { "trip (1)" }, AlbumNodes());
            Assert.Equal(new[] { "trip (1)" }, Grid.Items.Select(x => x.Text));
            Assert.True(Grid.Visible);
        }

        // A new album made from the search view (the table, shown with the photos) takes the photo
        // selected in it.
        [Fact]
        public void CreateAlbum_FromTheSearchView_TakesTheSelectedPhoto()
        {
            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.SearchViewItem;
            oMainForm.oResult.ResultObjectListView.Visible = true;
            oMainForm.oResult.ResultObjectListView.ObjectListView1.SetObjects(cGlobal.listImageFileInfo.Values.OrderBy(x => x.fileItem.FullPath).ToList());
            oMainForm.oResult.ResultObjectListView.ObjectListView1.SelectedIndices.Add(1);
            CreateAlbumDialog(cGlobal.getAlbumvalue().AlbumName, "Search");
            Pump(2500);
            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.ucResultThumb;
            Assert.Equal(new[] { "1|IMG_0001.jpg" }, Rows("SELECT * FROM AlbumImages"));
        }

        // A rename in the albums view to a name that is taken gets the first free number, once: the
        // box's Leave, raised again when the focused box is removed, renamed a second time.
        [Fact]
        public void AlbumRename_ToTakenName_GetsFirstFreeNumber()
        {
            string sAllPhotos = cGlobal.getAlbumvalue().AlbumName;
            foreach (string sName in new[] { "holiday", "trip" })
            {
                CreateAlbumDialog(sAllPhotos, sName);
                Tile("IMG_0000.jpg").Checked = true;
                ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
                Pump(2500);
            }
            TextBox txtRename = RenameBox("trip");
            txtRename.Text = "holiday";
            oMainForm.oOptionsTree.treeView.Focus();
            Pump(500);
            Assert.Equal(new[] { "holiday", "holiday (1)" }, Rows("SELECT AlbumName FROM Albums ORDER BY AlbumId"));
            Assert.Equal(new[] { "holiday", "holiday (1)" }, AlbumNodes());
        }

        // Two album photos selected: the photo menu disables Make key photo, and a click on it
        // changes no cover.
        [Fact]
        public void AlbumPhotoMenu_DisabledButton_RunsNothing()
        {
            CreateAlbumDialog(cGlobal.getAlbumvalue().AlbumName, "Trip");
            Tile("IMG_0002.jpg").Checked = true;
            Tile("IMG_0001.jpg").Checked = true;
            ((Button)oMainForm.oResult.ucAddPhotosToAlbum1.Controls.Find("btnAddPhotosToAlbum", true)[0]).PerformClick();
            Pump(2500);
            SelectOnly("IMG_0001.jpg");
            Tile("IMG_0002.jpg").Selected = true;
            using (Forms.frmOptionsAlbumImages oMenu = new Forms.frmOptionsAlbumImages(Tile("IMG_0001.jpg")))
            {
                oMenu.Show(oMainForm);
                Pump(500);
                Control btnKey = (Control)typeof(Forms.frmOptionsAlbumImages).GetField("btnMakeKeyPhoto", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oMenu);
                Assert.False(btnKey.Enabled);
                Cursor.Position = btnKey.PointToScreen(new Point(btnKey.Width / 2, btnKey.Height / 2));
                oMenu.Capture = false;
                typeof(Forms.frmOptionsAlbumImages).GetMethod("mw_CaptureChangedOnce", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oMenu, null);
                Pump(500);
            }
            Assert.Equal(new[] { "IMG_0002.jpg" }, Rows("SELECT AlbumCoverPath FROM Albums"));
        }
    }
}
