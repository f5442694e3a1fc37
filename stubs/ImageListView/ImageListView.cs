// Stands in for the ImageListView control (Manina.Windows.Forms), which NuGet does not serve:
// the photo grid, built on WinForms' own ListView. One tile per item with a thumbnail made from
// the file and a caption, in groups, with selection, check boxes, scroll-to-item, the views that
// PhotoOrganizerView names, and the events the result screens handle. Only the members the
// program's files call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    /// <summary>The views of the photo grid (display modes and the screens that show it).</summary>
    public enum PhotoOrganizerView
    {
        Thumbnails, Gallery, Pane, Details, List, Tiles, LargeThumbnails, HorizontalStrip, VerticalStrip,
        Zoomed, FlowLayout, People, Pictures, DuplicateDetail, DuplicatesTreeView, GridBox, GridDetail,
        ThumbnailDuplicate, FaceThumbnails, FavouriteThumbnails, AlbumThumbnails, TimelineLarge, TimelineSmall,
        DuplicateView, AlbumView, CloseUp,
        AddPhotosToAlbum, CopyPhotosToAlbum, MovePhotosToAlbum, Album, AlbumImages, Albums, AllPhotos, Date,
        Duplicate, Favourite, Favourites, FavouritePeople, Folder, Folders, Person, Photos, Place,
        Places, RecentlyAdded, Search,
        VIEW_DETAILS, VIEW_FOLDERS, VIEW_GALLERY, VIEW_THUMBNAILS, VIEW_TILES, VIEW_TIMELINE,
        eAllPhotos, eMarkedToDelete, eSearchedImages,
        // The albums grid, one album's photos, the favourites and the duplicates under the names ResultViewActions gives them.
        ePhotoAlbums = Albums, eAlbumPhotos = AlbumImages, eFavourites = Favourites, eDuplicatePhotos = DuplicateView,
        // The moments by day, month and year: as the result bar names them, as the grouping
        // (ucResult.objScanPhotos_onGroupCreated) and the tile options icon switch on them, as
        // RefreshMethod marks them loaded, and as ResultViewActions names them.
        DateView = Thumbnails, MonthView = Details, YearView = Gallery,
        Generic = MonthView, Calendar = DateView, TwoMonthsCalendar = YearView,
        eMomentsByDay = DateView, eMomentsByMonth = MonthView, eMomentsByYear = YearView
    }

    public enum SortOrder { None, Ascending, Descending }

    /// <summary>What an item's ImageTag holds: the key of its record in the scan result.</summary>
    public class cImageItemTag
    {
        public int imgIndex;
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(ImageListViewItem item) { Item = item; }
        public ImageListViewItem Item { get; private set; }
    }

    public class ItemClickEventArgs : ItemEventArgs
    {
        public ItemClickEventArgs(ImageListViewItem item, Point location, MouseButtons buttons) : base(item)
        {
            Location = location;
            Buttons = buttons;
        }
        public Point Location { get; private set; }
        public MouseButtons Buttons { get; private set; }
    }

    public class ItemEventfavouriteArgs : ItemEventArgs
    {
        public ItemEventfavouriteArgs(ImageListViewItem item) : base(item) { }
    }

    public class ItemEventOptionsMenuArgs : ItemClickEventArgs
    {
        public ItemEventOptionsMenuArgs(ImageListViewItem item, Point location, MouseButtons buttons) : base(item, location, buttons) { }
    }

    public class ItemEventExportArgs : ItemEventArgs
    {
        public ItemEventExportArgs(ImageListViewItem item) : base(item) { GroupName = item == null ? null : item.group; }
        /// <summary>The group whose export icon was clicked.</summary>
        public string GroupName { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public delegate void ItemDoubleClickEventHandler(object sender, ItemClickEventArgs e);
    public delegate void ItemCheckBoxClickEventHandler(object sender, ItemEventArgs e);
    public delegate void ItemOptionsIconClickEventHandler(object sender, ItemEventOptionsMenuArgs e);
    public delegate void ItemfavouriteIconClickEventHandler(object sender, ItemEventfavouriteArgs e);
    public delegate void ExportIconClickEventHandler(object sender, ItemEventExportArgs e);
    public delegate void DisplayWaitMessageEventHandler(object sender, EventArgs e);
    public delegate void CloseWaitMessageEventHandler(object sender, EventArgs e);

    /// <summary>A group of tiles (a folder, a date, a duplicate set, an album).</summary>
    public class ImageListViewGroup
    {
        public ImageListViewGroup(string name, string description, bool dummyAlbum)
        {
            Name = name;
            Description = description;
            DummyAlbum = dummyAlbum;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool DummyAlbum { get; set; }
        public object Tag { get; set; }
        internal ListViewGroup Group;
    }

    /// <summary>One photo of the grid: its file, caption, tag and marks.</summary>
    public class ImageListViewItem
    {
        internal readonly ListViewItem Lvi;
        internal ImageListView Owner;
        private string mFileName = "";

        public ImageListViewItem()
        {
            Lvi = new ListViewItem();
            Lvi.Tag = this;
            Enabled = true;
        }

        public ImageListViewItem(string filename) : this()
        {
            FileName = filename;
        }

        public string FileName
        {
            get { return mFileName; }
            set
            {
                mFileName = value ?? "";
                if (string.IsNullOrEmpty(Lvi.Text))
                    Lvi.Text = Path.GetFileName(mFileName);
                if (Owner != null)
                    Owner.LoadThumbnail(this);
            }
        }

        public string Text { get { return Lvi.Text; } set { Lvi.Text = value ?? ""; } }
        public string DisplayName { get { return Text; } }
        public object Tag { get; set; }
        private bool mEnabled;
        /// <summary>A disabled (locked) item cannot stay selected.</summary>
        public bool Enabled { get { return mEnabled; } set { mEnabled = value; if (!value) Lvi.Selected = false; } }
        public bool Checked { get { return Lvi.Checked; } set { Lvi.Checked = value; } }
        public bool Selected { get { return Lvi.Selected; } set { Lvi.Selected = value; } }
        public int Index { get { return Lvi.Index; } }
        /// <summary>The key of the item's group; items with the same key share a group.</summary>
        public string group { get; set; }
        /// <summary>The group header's text, left and right of the bar.</summary>
        public string groupTextLeft { get; set; }
        public string groupTextRight { get; set; }
        /// <summary>A favourite's tile shows its heart filled.</summary>
        public bool favourite { get { return mFavourite; } set { bool bChanged = mFavourite != value; mFavourite = value; if (bChanged && Owner != null) Owner.LoadThumbnail(this); } }
        private bool mFavourite;
        /// <summary>An album tile's name, which is also its caption.</summary>
        public string AlbumName { get { return mAlbumName; } set { mAlbumName = value; if (!string.IsNullOrEmpty(value)) Lvi.Text = value; } }
        private string mAlbumName;
        public int AlbumImagesCount { get; set; }
        public string Localtion { get; set; }
        public string Hash { get; set; }
        public object ImageTag { get; set; }
        public object ItemBackupStatus { get; set; }
        public int LastImportFavKey { get; set; }
        public DateTime DateCreated { get; set; }
        public ImageListView ImageListView { get { return Owner; } }
        /// <summary>The photo this tile shows (the item itself).</summary>
        public ImageListViewItem ImageItem { get { return this; } }
        /// <summary>The tile's place in the grid and its image's size.</summary>
        public int boundLocationX { get { return Lvi.ListView == null ? 0 : Lvi.Bounds.X; } }
        public int boundLocationY { get { return Lvi.ListView == null ? 0 : Lvi.Bounds.Y; } }
        public Rectangle ImagePos { get { return Lvi.ListView == null ? Rectangle.Empty : Lvi.GetBounds(ItemBoundsPortion.Icon); } }
        public int exifId { get; set; }
        public long FileSize { get; set; }
        public Size Dimensions { get; set; }
        public DateTime DateTaken { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateAccessed { get; set; }
        public Image ThumbnailImage { get; internal set; }
    }

    /// <summary>The items of the grid, in order; each keeps its ListView row.</summary>
    public class ImageListViewItemCollection : IEnumerable<ImageListViewItem>
    {
        private readonly ImageListView mOwner;
        private readonly List<ImageListViewItem> mItems = new List<ImageListViewItem>();

        internal ImageListViewItemCollection(ImageListView owner) { mOwner = owner; }

        public int Count { get { return mItems.Count; } }
        public ImageListViewItem this[int index] { get { return mItems[index]; } }

        public ImageListViewItem FocusedItem
        {
            get
            {
                ListViewItem lvi = mOwner.FocusedListItem;
                return lvi == null ? null : lvi.Tag as ImageListViewItem;
            }
            set { if (value != null) mOwner.FocusedListItem = value.Lvi; }
        }

        public void Add(ImageListViewItem item)
        {
            mOwner.AddItems(new[] { item });
            mItems.Add(item);
        }

        public void Add(string filename) { Add(new ImageListViewItem(filename)); }

        public void AddRange(IEnumerable<ImageListViewItem> items)
        {
            ImageListViewItem[] arr = items.ToArray();
            mOwner.AddItems(arr);
            mItems.AddRange(arr);
        }

        public bool Remove(ImageListViewItem item)
        {
            if (item == null || !mItems.Remove(item))
                return false;
            mOwner.RemoveItem(item);
            return true;
        }

        public void Clear()
        {
            foreach (ImageListViewItem item in mItems)
                mOwner.RemoveItem(item);
            mItems.Clear();
            // The groups (and their headers) are those of the items shown: they go with them.
            mOwner.Groups.Clear();
        }

        public bool Contains(ImageListViewItem item) { return mItems.Contains(item); }
        public int IndexOf(ImageListViewItem item) { return mItems.IndexOf(item); }

        public IEnumerator<ImageListViewItem> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A read view of some of the grid's items (the selected or the visible ones).</summary>
    public class ImageListViewItemView : IEnumerable<ImageListViewItem>
    {
        private readonly Func<IEnumerable<ImageListViewItem>> mSource;
        private readonly Action mClear;

        internal ImageListViewItemView(Func<IEnumerable<ImageListViewItem>> source, Action clear)
        {
            mSource = source;
            mClear = clear;
        }

        public int Count { get { return mSource().Count(); } }
        public ImageListViewItem this[int index] { get { return mSource().ElementAt(index); } }
        public void Clear() { if (mClear != null) mClear(); }
        public bool Contains(ImageListViewItem item) { return mSource().Contains(item); }
        public IEnumerator<ImageListViewItem> GetEnumerator() { return mSource().ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The groups of the grid.</summary>
    public class ImageListViewGroupCollection : IEnumerable<ImageListViewGroup>
    {
        private readonly ImageListView mOwner;
        private readonly List<ImageListViewGroup> mGroups = new List<ImageListViewGroup>();

        internal ImageListViewGroupCollection(ImageListView owner) { mOwner = owner; }

        public int Count { get { return mGroups.Count; } }
        public ImageListViewGroup this[int index] { get { return mGroups[index]; } }
        public ImageListViewGroup this[string name] { get { return mGroups.FirstOrDefault(g => g.Name == name); } }

        public void Add(ImageListViewGroup group)
        {
            group.Group = new ListViewGroup(group.Name, StripMarkup(group.Description ?? group.Name));
            mGroups.Add(group);
            mOwner.BaseGroups.Add(group.Group);
        }

        /// <summary>Group descriptions may carry font tags; the header shows their text.</summary>
        private static string StripMarkup(string s)
        {
            return System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", "");
        }

        public void Clear()
        {
            mGroups.Clear();
            mOwner.BaseGroups.Clear();
        }

        public IEnumerator<ImageListViewGroup> GetEnumerator() { return mGroups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// The photo grid. Tiles are ListView items whose large image is a thumbnail made from the file;
    /// the small icons drawn over a tile (favourite at the top left, options at the top right, export
    /// at the bottom right) raise their events when clicked.
    /// </summary>
    public class ImageListView : ListView
    {
        private const int IconSize = 20;
        private readonly ImageList mThumbs = new ImageList();
        private PhotoOrganizerView mView = PhotoOrganizerView.Thumbnails;

        public ImageListView()
        {
            mThumbs.ColorDepth = ColorDepth.Depth32Bit;
            mThumbs.ImageSize = new Size(120, 120);
            base.LargeImageList = mThumbs;
            base.SmallImageList = mThumbs;
            base.ShowGroups = true;
            base.HideSelection = false;
            base.FullRowSelect = true;
            base.Columns.Add("Name", 240);
            Items = new ImageListViewItemCollection(this);
            Groups = new ImageListViewGroupCollection(this);
            // The selection is read from each item's own flag: Mono's cached list of selected indices can keep an
            // item that was deselected (disabled) while the list was being changed.
            SelectedItems = new ImageListViewItemView(
                () => Items.Where(i => i.Lvi.Selected),
                () => base.SelectedItems.Clear());
            VisibleItems = new ImageListViewItemView(
                () => Items.Where(i => IsOnScreen(i.Lvi)), null);
            ApplyView();
        }

        #region Items, groups, selection

        public new ImageListViewItemCollection Items { get; private set; }
        public new ImageListViewGroupCollection Groups { get; private set; }
        public new ImageListViewItemView SelectedItems { get; private set; }
        public ImageListViewItemView VisibleItems { get; private set; }
        internal ListViewGroupCollection BaseGroups { get { return base.Groups; } }
        internal ListViewItem FocusedListItem { get { return base.FocusedItem; } set { base.FocusedItem = value; } }

        /// <summary>The marked photos, by path (with their key or exif id): their tiles show checked.</summary>
        public Dictionary<string, int> AutoMarkImageList { get; set; }
        private bool mShowingMarks;

        /// <summary>Repaints the grid, its tiles checked as AutoMarkImageList holds them.</summary>
        public new void Invalidate(bool invalidateChildren)
        {
            ShowMarks();
            base.Invalidate(invalidateChildren);
        }

        public override void Refresh()
        {
            ShowMarks();
            base.Refresh();
        }

        private void ShowMarks()
        {
            mShowingMarks = true;
            foreach (ImageListViewItem item in Items)
                ShowMark(item);
            mShowingMarks = false;
        }

        private void ShowMark(ImageListViewItem item)
        {
            if (AutoMarkImageList != null)
                item.Lvi.Checked = AutoMarkImageList.ContainsKey(item.FileName);
        }

        /// <summary>The item under the mouse, or null.</summary>
        public ImageListViewItem HoveredItem
        {
            get
            {
                Point p = PointToClient(Control.MousePosition);
                ListViewItem lvi = GetItemAt(p.X, p.Y);
                return lvi == null ? null : (ImageListViewItem)lvi.Tag;
            }
        }

        internal void AddItems(IList<ImageListViewItem> items)
        {
            if (items.Count > 20)
                OnDisplayWaitMessage(EventArgs.Empty);
            BeginUpdate();
            try
            {
                foreach (ImageListViewItem item in items)
                {
                    item.Owner = this;
                    LoadThumbnail(item);
                    ShowMark(item);
                    if (!string.IsNullOrEmpty(item.group))
                    {
                        ImageListViewGroup g = Groups[item.group];
                        if (g == null)
                        {
                            string header = string.IsNullOrEmpty(item.groupTextRight) ? (item.groupTextLeft ?? item.group) : (item.groupTextLeft + " | " + item.groupTextRight);
                            g = new ImageListViewGroup(item.group, header, false);
                            Groups.Add(g);
                        }
                        item.Lvi.Group = g.Group;
                    }
                    else if (base.Groups.Count > 0)
                    {
                        item.Lvi.Group = base.Groups[base.Groups.Count - 1];
                    }
                    base.Items.Add(item.Lvi);
                }
            }
            finally
            {
                EndUpdate();
                if (items.Count > 20)
                    OnCloseWaitMessage(EventArgs.Empty);
            }
        }

        internal void RemoveItem(ImageListViewItem item)
        {
            if (item.Lvi.ListView == this)
                base.Items.Remove(item.Lvi);
            item.Owner = null;
        }

        /// <summary>Makes the item's thumbnail from its file (a blank tile when the file cannot be read).</summary>
        internal void LoadThumbnail(ImageListViewItem item)
        {
            string key = item.FileName ?? "";
            if (key.Length == 0)
                return;
            string path = key;
            if (item.favourite)
                key += "|favourite";
            // An album tile (the albums view) stands for an album, not a photo: it has no heart.
            if (mView == PhotoOrganizerView.Albums)
                key += "|album";
            if (!mThumbs.Images.ContainsKey(key))
                mThumbs.Images.Add(key, MakeThumbnail(path, mThumbs.ImageSize, AutoRotateThumbnails, item.favourite, mView != PhotoOrganizerView.Albums));
            item.ThumbnailImage = mThumbs.Images[key];
            item.Lvi.ImageKey = key;
        }

        /// <summary>The file's thumbnail centred on a tile of the given size (a framed blank tile when the file is no image).</summary>
        private static Image MakeThumbnail(string path, Size size, bool autoRotate, bool favourite, bool heart)
        {
            Bitmap tile = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(tile))
            {
                g.Clear(Color.Transparent);
                Image img = ThumbnailExtractor.ExtractThumbnailOrDefault(path, size, UseEmbeddedThumbnails.Auto,
                    autoRotate ? ThumbnailExtractor.GetRotation(path) : RotateFlipType.RotateNoneFlipNone);
                if (img == null)
                {
                    g.DrawRectangle(Pens.Gray, 0, 0, size.Width - 1, size.Height - 1);
                }
                else
                {
                    using (img)
                        g.DrawImage(img, (size.Width - img.Width) / 2, (size.Height - img.Height) / 2, img.Width, img.Height);
                }
                DrawTileIcons(g, size, favourite, heart);
            }
            return tile;
        }

        /// <summary>
        /// The tile's icons, where a click raises their events: favourite (a heart, top left; none on
        /// an album tile), options (three dots, top right) and export (an arrow, bottom right).
        /// </summary>
        private static void DrawTileIcons(Graphics g, Size size, bool favourite, bool heart)
        {
            if (size.Width < IconSize * 3 || size.Height < IconSize * 2)
                return;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (SolidBrush back = new SolidBrush(Color.FromArgb(160, 40, 40, 40)))
            using (Pen pen = new Pen(Color.White, 1.5f))
            using (SolidBrush dot = new SolidBrush(Color.White))
            {
                Rectangle fav = new Rectangle(0, 0, IconSize, IconSize);
                Rectangle opt = new Rectangle(size.Width - IconSize, 0, IconSize, IconSize);
                Rectangle exp = new Rectangle(size.Width - IconSize, size.Height - IconSize, IconSize, IconSize);
                if (!heart)
                    g.SetClip(fav, System.Drawing.Drawing2D.CombineMode.Exclude);
                foreach (Rectangle r in new[] { fav, opt, exp })
                    g.FillEllipse(back, r);
                // Heart: two circles and a point.
                g.DrawArc(pen, fav.X + 4, fav.Y + 5, 6, 6, 135, 225);
                g.DrawArc(pen, fav.X + 10, fav.Y + 5, 6, 6, 180, 225);
                g.DrawLine(pen, fav.X + 5, fav.Y + 10, fav.X + 10, fav.Y + 15);
                g.DrawLine(pen, fav.X + 15, fav.Y + 10, fav.X + 10, fav.Y + 15);
                if (favourite)
                {
                    g.FillPolygon(Brushes.Red, new[] { new Point(fav.X + 4, fav.Y + 8), new Point(fav.X + 10, fav.Y + 7), new Point(fav.X + 16, fav.Y + 8), new Point(fav.X + 10, fav.Y + 15) });
                    g.FillEllipse(Brushes.Red, fav.X + 4, fav.Y + 5, 6, 6);
                    g.FillEllipse(Brushes.Red, fav.X + 10, fav.Y + 5, 6, 6);
                }
                // Options: three dots.
                for (int i = 0; i < 3; i++)
                    g.FillEllipse(dot, opt.X + 4 + i * 5, opt.Y + 9, 3, 3);
                // Export: an arrow up out of a tray.
                g.DrawLine(pen, exp.X + 10, exp.Y + 4, exp.X + 10, exp.Y + 12);
                g.DrawLine(pen, exp.X + 7, exp.Y + 7, exp.X + 10, exp.Y + 4);
                g.DrawLine(pen, exp.X + 13, exp.Y + 7, exp.X + 10, exp.Y + 4);
                g.DrawLines(pen, new[] { new Point(exp.X + 5, exp.Y + 12), new Point(exp.X + 5, exp.Y + 15), new Point(exp.X + 15, exp.Y + 15), new Point(exp.X + 15, exp.Y + 12) });
            }
        }

        public new void Clear()
        {
            Items.Clear();
            Groups.Clear();
            mThumbs.Images.Clear();
        }

        public void ClearSelection() { base.SelectedItems.Clear(); }

        public void CheckAll() { foreach (ImageListViewItem i in Items) i.Checked = true; }
        public void UncheckAll() { foreach (ImageListViewItem i in Items) i.Checked = false; }

        /// <summary>Selects every item of the named group and shows the first of them.</summary>
        public void SelectGroup(string groupName)
        {
            ImageListViewGroup g = Groups[groupName];
            if (g == null)
                return;
            base.SelectedItems.Clear();
            foreach (ListViewItem lvi in g.Group.Items)
                lvi.Selected = true;
            if (g.Group.Items.Count > 0)
                g.Group.Items[0].EnsureVisible();
        }

        /// <summary>Scrolls until the item with this file name (or text) is in view.</summary>
        public void ScrollToItem(string fileName)
        {
            ImageListViewItem item = Items.FirstOrDefault(i => i.FileName == fileName || i.Text == fileName);
            if (item != null)
                item.Lvi.EnsureVisible();
        }

        public void ScrollToItem(ImageListViewItem item)
        {
            if (item != null && item.Lvi.ListView == this)
                item.Lvi.EnsureVisible();
        }

        /// <summary>The file name of the item in the middle of the visible ones ("" when none shows).</summary>
        public string GetMiddleItem()
        {
            List<ImageListViewItem> visible = VisibleItems.ToList();
            return visible.Count == 0 ? "" : visible[visible.Count / 2].FileName;
        }

        private bool IsOnScreen(ListViewItem lvi)
        {
            try { return lvi.ListView == this && ClientRectangle.IntersectsWith(lvi.Bounds); }
            catch (Exception) { return false; }
        }

        #endregion

        #region View and appearance

        public PhotoOrganizerView CurrentView
        {
            get { return mView; }
            set { mView = value; ApplyView(); }
        }

        private void ApplyView()
        {
            base.CheckBoxes = mShowCheckBoxes || mView == PhotoOrganizerView.DuplicateView;
            switch (mView)
            {
                case PhotoOrganizerView.GridDetail:
                case PhotoOrganizerView.DuplicateDetail:
                case PhotoOrganizerView.VIEW_DETAILS:
                    base.View = View.Details;
                    break;
                case PhotoOrganizerView.List:
                    base.View = View.List;
                    break;
                case PhotoOrganizerView.Tiles:
                case PhotoOrganizerView.VIEW_TILES:
                    base.View = View.Tile;
                    break;
                default:
                    base.View = View.LargeIcon;
                    break;
            }
        }

        /// <summary>The size of the thumbnails; changing it makes them again.</summary>
        public Size ThumbnailSize
        {
            get { return mThumbs.ImageSize; }
            set
            {
                if (value == mThumbs.ImageSize || value.Width < 1 || value.Height < 1)
                    return;
                // Inside an update, so that the tiles are laid out again for the new size.
                BeginUpdate();
                mThumbs.Images.Clear();
                mThumbs.ImageSize = new Size(Math.Min(256, value.Width), Math.Min(256, value.Height));
                foreach (ImageListViewItem i in Items)
                    LoadThumbnail(i);
                EndUpdate();
            }
        }

        /// <summary>Check boxes show when asked, and in the duplicate view, where the photos are marked.</summary>
        public bool ShowCheckBoxes { get { return CheckBoxes; } set { mShowCheckBoxes = value; ApplyView(); } }
        private bool mShowCheckBoxes;
        public bool AutoRotateThumbnails { get; set; }
        public Font GroupHeaderTextFont { get; set; }
        public Font GroupHeaderFont { get; set; }
        public Font ImageNameFont { get; set; }
        public Font ColumnHeaderFont { get; set; }
        public Font OrganizedFolderNameFont { get; set; }
        public Font OrganizedFolderImagesCountFont { get; set; }
        public SortOrder GroupOrder { get; set; }
        public short BigRoundedCornerSize { get; set; }
        public short BigRoundedSelectedCornerSize { get; set; }
        public short SmallRoundedCornerSize { get; set; }
        public short SmallRoundedSelectedCornerSize { get; set; }
        public short ItemBorderSize { get; set; }
        public short ItemSelectedBorderSize { get; set; }
        public string CacheLimit { get; set; }
        public string PersistentCacheFile { get; set; }
        public long PersistentCacheSize { get; set; }
        public string thumbPath { get; set; }

        #endregion

        #region Events

        public event ItemClickEventHandler ItemClick;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemCheckBoxClickEventHandler ItemCheckBoxClick;
        public event ItemOptionsIconClickEventHandler ItemOptionsIconClick;
        public event ItemfavouriteIconClickEventHandler ItemfavouriteIconClick;
        public event ExportIconClickEventHandler ExportIconClick;
        public event EventHandler SelectionChanged;
        public event DisplayWaitMessageEventHandler DisplayWaitMessage;
        public event CloseWaitMessageEventHandler CloseWaitMessage;

        protected virtual void OnDisplayWaitMessage(EventArgs e) { if (DisplayWaitMessage != null) DisplayWaitMessage(this, e); }
        protected virtual void OnCloseWaitMessage(EventArgs e) { if (CloseWaitMessage != null) CloseWaitMessage(this, e); }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            ImageListViewItem item = e.Item.Tag as ImageListViewItem;
            if (item != null && ItemCheckBoxClick != null && !mShowingMarks)
                ItemCheckBoxClick(this, new ItemEventArgs(item));
        }

        /// <summary>A click on a tile's icon raises that icon's event, anywhere else ItemClick.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewItem lvi = GetItemAt(e.X, e.Y);
            if (lvi == null)
                return;
            ImageListViewItem item = (ImageListViewItem)lvi.Tag;
            Rectangle icon = lvi.GetBounds(ItemBoundsPortion.Icon);
            if (base.View == View.LargeIcon && e.Button == MouseButtons.Left)
            {
                if (mView != PhotoOrganizerView.Albums && new Rectangle(icon.Left, icon.Top, IconSize, IconSize).Contains(e.Location))
                {
                    // The icon flips the tile's favourite first; the handlers read the new state.
                    item.favourite = !item.favourite;
                    if (ItemfavouriteIconClick != null)
                        ItemfavouriteIconClick(this, new ItemEventfavouriteArgs(item));
                    return;
                }
                if (new Rectangle(icon.Right - IconSize, icon.Top, IconSize, IconSize).Contains(e.Location))
                {
                    if (ItemOptionsIconClick != null)
                        ItemOptionsIconClick(this, new ItemEventOptionsMenuArgs(item, e.Location, e.Button));
                    return;
                }
                if (new Rectangle(icon.Right - IconSize, icon.Bottom - IconSize, IconSize, IconSize).Contains(e.Location))
                {
                    if (ExportIconClick != null)
                        ExportIconClick(this, new ItemEventExportArgs(item));
                    return;
                }
            }
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(item, e.Location, e.Button));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewItem lvi = GetItemAt(e.X, e.Y);
            if (lvi != null && ItemDoubleClick != null)
                ItemDoubleClick(this, new ItemClickEventArgs((ImageListViewItem)lvi.Tag, e.Location, e.Button));
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                mThumbs.Dispose();
            base.Dispose(disposing);
        }
    }
}
