using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizer.Forms;
using PhotoOrganizer.UserControls;
using System.Threading;
using PhotoOrganizerCore;
using System.Data.SQLite;
using Manina.Windows.Forms;

namespace PhotoOrganizer.UserControls
{
    public partial class ucResult : UserControl
    {
        /// <summary>
        /// These locks are static, so every ucResult instance shares them.
        /// </summary>
        public static ReaderWriterLockSlim ScanLock = new ReaderWriterLockSlim();
        public static ReaderWriterLockSlim AutoMarkLock = new ReaderWriterLockSlim();

        #region Public Variables

        public ScanPhotosEx objScanPhotos;
        public bool bMomentsLoaded;

        public ucResultDuplicateHeader oDuplicateHeader;
        #endregion

        frmOptionsMenu oOptionsMenu;
        frmOptionsAlbumImages oOptionsImages;
        frmOptionsAlbum oOptionsAlbum;

        /// <summary>
        /// Files without exif are looked up in the database in batches of this many keys.
        /// </summary>
        const int iExifBatchSize = 100;

        /// <summary>
        /// The folder filter of the duplicate groups (empty: all folders) and the folders the
        /// program manages (null: none known); groups outside them are left out while a filter
        /// is set.
        /// </summary>
        private TextBox txtFilterFolderOnly = new TextBox();
        private System.Collections.Generic.List<string> managedPhotosFolderPath = null;

        public string ScrollToItem = "";
        int iViewModeDateHeaderSpace = 50;

        private IContainer components;
        private ContextMenuStrip cmsResult;
        private ContextMenuStrip cmsGroupHeader;
        private ContextMenuStrip cmsAlbum;
        public ImageListView imageListView1;
        public ucResultObjectViewList ResultObjectListView;
        private Panel pnlNoResult;
        public ucAddPhotosToAlbum ucAddPhotosToAlbum1;
        private ContextMenuStrip cmsMoments;
        public ucResultHeader oResultHeader;
        private Label lblNoResult;
        public Button btnNoResultStartOrganize;

        /// <summary>
        /// Order matters here: InitializeComponent creates imageListView1, so the appearance setup
        /// and the AutoRotateThumbnails assignment must come after it or they would hit a null
        /// control.
        /// </summary>
        public ucResult()
        {
            oOptionsMenu = new frmOptionsMenu(null);
            oOptionsImages = new frmOptionsAlbumImages((ImageListViewItem)null);
            oOptionsAlbum = new frmOptionsAlbum(null);

            InitializeComponent();
            InitImageListViewAppearance();

            // The duplicate header and the duplicate table are used by the result views but made
            // by no designer: they are made here, the table hidden behind the photo grid.
            oDuplicateHeader = new ucResultDuplicateHeader();
            oDuplicateHeader.Name = "oDuplicateHeader";
            oDuplicateHeader.Dock = DockStyle.Fill;
            ResultObjectListView = new ucResultObjectViewList();
            ResultObjectListView.Name = "ResultObjectListView";
            ResultObjectListView.Dock = DockStyle.Fill;
            ResultObjectListView.Visible = false;
            this.Controls.Add(ResultObjectListView);
            ResultObjectListView.SendToBack();

            Init();

            cGlobal.GetOSVersion();
            imageListView1.AutoRotateThumbnails = true;
        }

        public void Init()
        {
            // The null check lets Init be called more than once without creating a second scanner
            // or subscribing the handler twice, which would report each new group twice.
            if (objScanPhotos == null)
            {
                objScanPhotos = new ScanPhotosEx();
                // The scanner raises this event for each duplicate group as it is found, so
                // results can appear before the scan ends.
                objScanPhotos.onGroupCreated += new ScanPhotosEx.onGroupCreatedProcess(objScanPhotos_onGroupCreated);
            }
        }

        private void InitImageListViewAppearance()
        {
            imageListView1.GroupHeaderTextFont = cGlobal.gfntSegoeUI14;
            imageListView1.ImageNameFont = cGlobal.gfntSegoeUI14;
            imageListView1.Font = cGlobal.gfntSegoeUI14;
            // Equal red, green and blue values (109 each) give a mid grey.
            imageListView1.BackColor = Color.FromArgb(109, 109, 109);
        }

    }
}
