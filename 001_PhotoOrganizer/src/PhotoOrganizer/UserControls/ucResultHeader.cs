/*
 * Builds the header strip over the photo result view: a title with an icon, sort and
 * thumbnail-size drop-down menus, date-group, share and export buttons, and a search box that
 * filters the shown photos. Most state lives in cGlobal (chosen sort, reverse flag, thumbnail
 * mode, item lists), and the results are shown through AppForms.oOptions.oResult. A menu click
 * updates cGlobal and then either reloads the selected tree node or rebuilds the filtered list
 * with ShowSearchResult. Search runs on a background thread and sends all list and header updates
 * back to the UI thread through UIThread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Manina.Windows.Forms;
using Microsoft.Win32;
using PhotoOrganizer.Forms;
using PhotoOrganizerCore;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// The header user control. btnSort_Click must run before SortItemsList or setItemGroupTextLeft
    /// use their reverse-sort case, because those read the menu stored in btnSort.ContextMenuStrip.
    /// </summary>
    public class ucResultHeader : UserControl
    {
        /// <summary>
        /// True while a non-empty search filter is applied. SortReValidateFunction uses it to
        /// re-sort the search matches instead of reloading the whole tree node.
        /// </summary>
        public bool filterItems = false;

        /// <summary>
        /// The sort the header's sort menu has chosen, as a number (cGlobal.SortViewSelected).
        /// </summary>
        public int iOrderByID { get { return (int)cGlobal.SortViewSelected; } }

        /// <summary>
        /// Characters that get a backslash before the search text is used as a regular expression,
        /// so that typing them does not make the pattern invalid. The backslash comes first, so the
        /// backslashes added for the others are not doubled. Other regex metacharacters are not in
        /// this list and keep their regex meaning.
        /// </summary>
        private char[] invalidText = new char[] { '\\', '*', '+', '?', '{', '}', '(', ')', '[', ']' };

        /// <summary>
        /// Makes background searches run one at a time, so two threads never rebuild
        /// cGlobal.SortItemsInfoList at once.
        /// </summary>
        private readonly object searchLock = new object();
        /// <summary>
        /// Incremented for each delayed text change; a search thread runs only if its version is
        /// still the latest when it gets the lock.
        /// </summary>
        private int searchVersion;

        /// <summary>
        /// When false, txtSearch_DelayedTextChanged does nothing. ClearSearchItems sets it false
        /// before emptying the box, and txtSearch_Enter sets it true again.
        /// </summary>
        public bool callTextChangedEvent;
        /// <summary>
        /// Last header text. pnlHeader_Paint uses it to redraw the title after each repaint.
        /// </summary>
        public string headerLabelText;
        /// <summary>
        /// Button of the last mouse-down on pnlMain, checked by ContextMenuStrip_Opening.
        /// </summary>
        private MouseButtons MouseClickedButton_Event;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlMain;
        private cMultiResButton btnDateGroup;
        private cMultiResButton btnSort;
        public cMultiResButton btnThumbMenu;
        private cMultiResButton btnShare;
        private Panel pnlSearch;
        public TextBoxTextDelay txtSearch;
        public FlowLayoutPanel panelAction;
        private Panel pnlHeader;
        public PictureBox picBox_selectedNodeImg;
        private ToolTip toolTipHeader;
        private cMultiResButton btnExport;
        private ToolTip toolTipButtons;

        /// <summary>
        /// The designer's "Sort" text on btnSort is replaced by the localized string, and the three
        /// round-bordered buttons get their paint handler from Init.
        /// </summary>
        public ucResultHeader()
        {
            InitializeComponent();
            this.callTextChangedEvent = true;
            this.headerLabelText = string.Empty;

            this.Init();

            this.btnSort.Font = cGlobal.gfntSegoeUI12;
            this.btnSort.Text = QuareRel.Engine.cResourceManager.LoadString("mnuContent_Sort");
        }

        /// <summary>
        /// Calling Init twice attaches tlBar_Paint twice, so each border would be drawn twice.
        /// </summary>
        public void Init()
        {
            btnDateGroup.Paint += new PaintEventHandler(tlBar_Paint);
            btnThumbMenu.Paint += new PaintEventHandler(tlBar_Paint);
            btnShare.Paint += new PaintEventHandler(tlBar_Paint);
        }

        void cmsAccount_Opening(object sender, EventArgs e)
        {
        }

        void cmsAccount_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new sort menu is built on every click, so its check marks always match cGlobal. The
        /// menu is stored in btnSort.ContextMenuStrip, where SortItemsList and setItemGroupTextLeft
        /// later read it.
        /// </summary>
        void btnSort_Click(object sender, EventArgs e)
        {
            cMultiResButton b = (cMultiResButton)sender;
            btnSort.ContextMenuStrip = CreateSortingMenu();
            // x is b.Top + 10 - menu width: with Top 3 (designer) and a 150-pixel menu it is -137,
            // so the menu opens to the left and its right edge sits 13 pixels past the button's
            // left edge.
            b.ContextMenuStrip.Show(b, new Point(b.Top + 10 - b.ContextMenuStrip.Width, b.Bottom - 10));
            b.Focus();
        }

        /// <summary>
        /// Builds five checkable entries: four base sorts, where the one equal to
        /// cGlobal.SortViewSelected is checked, and a reverse entry checked from
        /// cGlobal.ReverseSorted. Each entry's Tag holds its cSortMenuItem, which sortItem_Click
        /// and SortItemsList read back.
        /// </summary>
        private ContextMenuStrip CreateSortingMenu()
        {
            List<cSortMenuItem> MenuItemList = new List<cSortMenuItem>();
            MenuItemList.Add(new cSortMenuItem
            {
                Item = cClientEnum.eOpenSortMenuItem.SortByCaptureDate,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_CaptureDate"),
                isSeprator = false
            });

            MenuItemList.Add(new cSortMenuItem
            {
                Item = cClientEnum.eOpenSortMenuItem.SortByModifiedDate,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_ModifiedDate"),
                isSeprator = false
            });

            MenuItemList.Add(new cSortMenuItem
            {
                Item = cClientEnum.eOpenSortMenuItem.SortByName,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_FileName"),
                isSeprator = false
            });
            MenuItemList.Add(new cSortMenuItem
            {
                Item = cClientEnum.eOpenSortMenuItem.SortByFileSize,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_FileSize"),
                isSeprator = false
            });

            // Only this last entry has isSeprator set, and the loop adds no separator after the
            // last entry, so the finished menu holds only ToolStripMenuItems. The foreach loops
            // that cast every entry to ToolStripMenuItem depend on this.
            MenuItemList.Add(new cSortMenuItem
            {
                Item = cClientEnum.eOpenSortMenuItem.SortByReverseSort,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_Reverse"),
                isSeprator = true
            });

            ContextMenuStrip cms = new ContextMenuStrip();

            for (int i = 0; i < MenuItemList.Count; i++)
            {
                cSortMenuItem item = (cSortMenuItem)MenuItemList[i];
                ToolStripMenuItem mi = new ToolStripMenuItem(item.DisplayName, null);
                mi.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

                if (item.Item == cGlobal.SortViewSelected)
                    mi.CheckState = CheckState.Checked;
                else
                    mi.CheckState = CheckState.Unchecked;

                if (item.Item == cClientEnum.eOpenSortMenuItem.SortByReverseSort)
                {
                    if (cGlobal.ReverseSorted)
                        mi.CheckState = CheckState.Checked;
                    else
                        mi.CheckState = CheckState.Unchecked;
                }

                // CheckOnClick flips the check before sortItem_Click runs. For a base entry,
                // sortItem_Click then leaves only the clicked base entry checked.
                mi.CheckOnClick = true;
                mi.Tag = item;
                mi.Click += new EventHandler(sortItem_Click);
                cms.Items.Add(mi);

                // A separator is added only between entries, never after the last one.
                if (i != (MenuItemList.Count - 1))
                {
                    if (item.isSeprator == true)
                    {
                        ToolStripSeparator ts = new ToolStripSeparator();
                        cms.Items.Add(ts);
                        ts.Paint += new PaintEventHandler(tsSeperator_Paint);
                    }
                }
            }

            // The same strip also becomes this control's own right-click menu;
            // ContextMenuStrip_Opening cancels it when the last mouse-down on pnlMain was the
            // right button.
            this.ContextMenuStrip = cms;
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            this.ContextMenuStrip.Closing += new ToolStripDropDownClosingEventHandler(ContextMenuStrip_Closing);

            return this.ContextMenuStrip;
        }

        /// <summary>
        /// Holds one sort entry in a menu item's Tag: which sort it is, its localized label, and
        /// whether a separator follows it.
        /// </summary>
        public class cSortMenuItem
        {
            private cClientEnum.eOpenSortMenuItem _item;
            public cClientEnum.eOpenSortMenuItem Item
            {
                get { return _item; }
                set { _item = value; }
            }

            private string _displayName;
            public string DisplayName
            {
                get { return _displayName; }
                set { _displayName = value; }
            }

            private bool _isSeprator;
            public bool isSeprator
            {
                get { return _isSeprator; }
                set { _isSeprator = value; }
            }
        }

        /// <summary>
        /// Holds one thumbnail-size entry in a menu item's Tag: the mode and its localized label.
        /// </summary>
        public class cThumbMenuItem
        {
            private cClientEnum.eOpenThumbnailMenuItem _item;
            public cClientEnum.eOpenThumbnailMenuItem Item
            {
                get { return _item; }
                set { _item = value; }
            }

            private string _displayName;
            public string DisplayName
            {
                get { return _displayName; }
                set { _displayName = value; }
            }
        }

        /// <summary>
        /// Choosing the reverse entry only flips cGlobal.ReverseSorted and keeps the base sort.
        /// Choosing a base entry makes it cGlobal.SortViewSelected and unchecks the other base
        /// entries while leaving the reverse check as it is. Either way the view is then rebuilt.
        /// </summary>
        void sortItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                cSortMenuItem p = (cSortMenuItem)(sender as ToolStripMenuItem).Tag;

                if (p.Item == cClientEnum.eOpenSortMenuItem.SortByReverseSort)
                {
                    if (cGlobal.ReverseSorted)
                        cGlobal.ReverseSorted = false;
                    else
                        cGlobal.ReverseSorted = true;
                }
                else
                {
                    cGlobal.SortViewSelected = p.Item;
                    foreach (ToolStripItem t in (sender as ToolStripMenuItem).Owner.Items)
                    {
                        ToolStripMenuItem m = t as ToolStripMenuItem;
                        // Every item in this menu carries a cSortMenuItem Tag, so the cast holds;
                        // the reverse entry is skipped so its check survives a change of base
                        // sort.
                        if (m != null && ((cSortMenuItem)m.Tag).Item != cClientEnum.eOpenSortMenuItem.SortByReverseSort)
                            m.Checked = (m == sender);
                    }
                }

                cClientEnum.eOpenSortMenuItem itemSelected = p.Item;

                switch (itemSelected)
                {
                    case cClientEnum.eOpenSortMenuItem.SortByCaptureDate:
                    case cClientEnum.eOpenSortMenuItem.SortByModifiedDate:
                    case cClientEnum.eOpenSortMenuItem.SortByName:
                    case cClientEnum.eOpenSortMenuItem.SortByFileSize:
                    case cClientEnum.eOpenSortMenuItem.SortByReverseSort:
                        SortReValidateFunction(itemSelected);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// With an active filter and existing results, ShowSearchResult runs with doSearch false
        /// and re-sorts the matches already in cGlobal.SortItemsInfoList without searching again;
        /// otherwise the selected tree node is loaded again, which brings its full list back.
        /// </summary>
        private void SortReValidateFunction(cClientEnum.eOpenSortMenuItem itemSelected)
        {
            if (filterItems && cGlobal.SearchResultItemList != null)
            {
                ShowSearchResult(string.Empty, false);
            }
            else
            {
                AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
            }
        }

        /// <summary>
        /// Replaces ItemsList with a new sorted list; the caller's reference changes, and the old
        /// list object is left as it was. The four base sorts are all newest, largest or Z-first
        /// (descending).
        /// </summary>
        public void SortItemsList(PhotoOrganizer.cClientEnum.eOpenSortMenuItem sortType, ref List<ImageListViewItem> ItemsList)
        {
            switch (sortType)
            {
                case cClientEnum.eOpenSortMenuItem.SortByCaptureDate:
                    // Capture date falls back to the modified date when DateTaken is MinValue or
                    // MaxValue, so photos without a capture date are placed by file time instead
                    // of gathering at one end.
                    ItemsList = ItemsList.OrderByDescending(p => p.DateTaken == DateTime.MinValue || p.DateTaken == DateTime.MaxValue ? p.DateModified : p.DateTaken).ToList();
                    break;
                case cClientEnum.eOpenSortMenuItem.SortByModifiedDate:
                    ItemsList = ItemsList.OrderByDescending(p => p.DateModified).ToList();
                    break;
                case cClientEnum.eOpenSortMenuItem.SortByName:
                    ItemsList = ItemsList.OrderByDescending(p => p.Text).ToList();
                    break;
                case cClientEnum.eOpenSortMenuItem.SortByFileSize:
                    ItemsList = ItemsList.OrderByDescending(p => p.FileSize).ToList();
                    break;
                // The reverse case reads the menu's check marks rather than cGlobal: the checked
                // base entry gives the key and the reverse entry's check gives the direction. When
                // the reverse entry is checked the list is sorted ascending; otherwise it is
                // sorted descending, as in the base cases.
                case cClientEnum.eOpenSortMenuItem.SortByReverseSort:
                    cSortMenuItem sortingType = new cSortMenuItem();
                    bool descending = false;

                    foreach (ToolStripMenuItem i in btnSort.ContextMenuStrip.Items)
                    {
                        // Entries are told apart by comparing their text to the localized reverse
                        // label, so this depends on the menu text matching that resource string.
                        if (i.Checked == true && i.Text != QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_Reverse"))
                        {
                            sortingType = (cSortMenuItem)i.Tag;
                        }
                        else if (i.Text == QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Sort_Reverse"))
                        {
                            descending = i.Checked;
                        }
                    }

                    // If no base entry is checked, sortingType keeps its default Item and the list
                    // may stay in its incoming order.
                    switch (sortingType.Item)
                    {
                        case cClientEnum.eOpenSortMenuItem.SortByCaptureDate:
                            if (!descending)
                            {
                                ItemsList = ItemsList.OrderByDescending(p => p.DateTaken == DateTime.MinValue || p.DateTaken == DateTime.MaxValue ? p.DateModified : p.DateTaken).ToList();
                            }
                            else
                            {
                                ItemsList = ItemsList.OrderBy(p => p.DateTaken == DateTime.MinValue || p.DateTaken == DateTime.MaxValue ? p.DateModified : p.DateTaken).ToList();
                            }
                            break;
                        case cClientEnum.eOpenSortMenuItem.SortByModifiedDate:
                            if (!descending)
                            {
                                ItemsList = ItemsList.OrderByDescending(p => p.DateModified).ToList();
                            }
                            else
                            {
                                ItemsList = ItemsList.OrderBy(p => p.DateModified).ToList();
                            }
                            break;
                        case cClientEnum.eOpenSortMenuItem.SortByName:
                            if (!descending)
                            {
                                ItemsList = ItemsList.OrderByDescending(p => p.Text).ToList();
                            }
                            else
                            {
                                ItemsList = ItemsList.OrderBy(p => p.Text).ToList();
                            }
                            break;
                        case cClientEnum.eOpenSortMenuItem.SortByFileSize:
                            if (!descending)
                            {
                                ItemsList = ItemsList.OrderByDescending(p => p.FileSize).ToList();
                            }
                            else
                            {
                                ItemsList = ItemsList.OrderBy(p => p.FileSize).ToList();
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the group caption on item and counts groups for a list walked in sorted order.
        /// PreviousDate and GroupNumber are carried by the caller from item to item, so they must
        /// start out the same for every walk. Returns the same item.
        /// </summary>
        public ImageListViewItem setItemGroupTextLeft(ImageListViewItem item, cClientEnum.eOpenSortMenuItem sortType, cImageFileInfo keyItem, ref DateTime PreviousDate, ref int GroupNumber)
        { 
          switch (sortType)
            {
                case cClientEnum.eOpenSortMenuItem.SortByCaptureDate:
                    
                    DateTime groupDate = keyItem.exifInfo.CaptureDate == DateTime.MinValue || keyItem.exifInfo.CaptureDate == DateTime.MaxValue ? keyItem.fileItem.LastWriteTime : keyItem.exifInfo.CaptureDate;
                    // Only the calendar day is compared: two photos from the same day share one
                    // group, and the next photo from another day raises GroupNumber by 1 and
                    // becomes the new PreviousDate.
                    if (groupDate.Date != PreviousDate.Date)
                    {
                        GroupNumber++;
                        PreviousDate = groupDate.Date;
                    }
                    // "D" is the long date pattern of the current culture.
                    item.groupTextLeft = groupDate.Date.ToString("D");
                    break;
                case cClientEnum.eOpenSortMenuItem.SortByModifiedDate:
                    
                    if (keyItem.fileItem.LastWriteTime.Date != PreviousDate.Date)
                    {
                        GroupNumber++;
                        PreviousDate = keyItem.fileItem.LastWriteTime.Date;
                    }
                    item.groupTextLeft = keyItem.fileItem.LastWriteTime.Date.ToString("D");
                    break;
                // Name and size sorts don't group by value: every item gets the same localized
                // caption and GroupNumber is not changed.
                case cClientEnum.eOpenSortMenuItem.SortByName:
                        item.groupTextLeft = QuareRel.Engine.cResourceManager.LoadString("MoreOption_oOptionsResult1_Title");
                    break;
                case cClientEnum.eOpenSortMenuItem.SortByFileSize:
                    item.groupTextLeft = QuareRel.Engine.cResourceManager.LoadString("MoreOption_oOptionsResult2_Title"); 
                    break;
                // Looks for the checked base entry in the sort menu and calls itself once with
                // that sort, so reverse order groups like its base. The reverse entry's own check
                // matches no inner case and is passed over.
                case cClientEnum.eOpenSortMenuItem.SortByReverseSort:
                    foreach (ToolStripMenuItem i in btnSort.ContextMenuStrip.Items)
                    {
                        if (i.Checked == true)
                        {
                            cSortMenuItem p = (cSortMenuItem)i.Tag;
                            switch (p.Item)
                            {
                                case cClientEnum.eOpenSortMenuItem.SortByCaptureDate:
                                case cClientEnum.eOpenSortMenuItem.SortByModifiedDate:
                                case cClientEnum.eOpenSortMenuItem.SortByName:
                                case cClientEnum.eOpenSortMenuItem.SortByFileSize:
                                    return setItemGroupTextLeft(item, p.Item, keyItem, ref PreviousDate, ref GroupNumber);
                            }
                        }
                    }
                    break;
            }

        return item;
        }

        /// <summary>
        /// If the menu's bottom, measured from the button's bottom on screen, would pass the
        /// primary screen's working-area height, the menu is shown above the button at -Height;
        /// otherwise it opens beside it like the sort menu.
        /// </summary>
        void thumbMenuItem_Click(object sender, EventArgs e)
        {
            cMultiResButton b = (cMultiResButton)sender;

            ContextMenuStrip cmsThumb = CreateThumbnailContextMenu();

            if ((b.PointToScreen(new Point(b.Left, b.Bottom)).Y + cmsThumb.Size.Height) > Screen.PrimaryScreen.WorkingArea.Height)
            {
                cmsThumb.Show((Control)b,new Point(0, -(cmsThumb.Size.Height)));
                return;
            }

            cmsThumb.Show((Control)b, new Point(b.Top + 10 - cmsThumb.Width, b.Bottom - 10));
        }

        /// <summary>
        /// The menu offers four modes (Medium, Large, Small, List); the one equal to
        /// cGlobal.thumbnailViewSelected is checked. Each Tag holds a cThumbMenuItem for
        /// thumbnailItem_Click.
        /// </summary>
        public ContextMenuStrip CreateThumbnailContextMenu()
        {
            List<cThumbMenuItem> MenuItemList = new List<cThumbMenuItem>();

            MenuItemList.Add(new cThumbMenuItem
            {
                Item = cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Medium,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Thumbnail_Medium")
            });

            MenuItemList.Add(new cThumbMenuItem
            {
                Item = cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Large,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Thumbnail_Large")
            });

            MenuItemList.Add(new cThumbMenuItem
            {
                Item = cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Small,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Thumbnail_Small")
            });

            MenuItemList.Add(new cThumbMenuItem
            {
                Item = cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_List,
                DisplayName = QuareRel.Engine.cResourceManager.LoadString("TitleLabel_Thumbnail_List")
            });

            ContextMenuStrip cms = new ContextMenuStrip();

            for (int i = 0; i < MenuItemList.Count; i++)
            {
                cThumbMenuItem item = (cThumbMenuItem)MenuItemList[i];
                ToolStripThumbButton mi = new ToolStripThumbButton(item.DisplayName);
                mi.Tag = item;

                if (item.Item == cGlobal.thumbnailViewSelected)
                    mi.Checked = true;
                else
                    mi.Checked = false;

                mi.Click += new EventHandler(thumbnailItem_Click);
                cms.Items.Add(mi);
            }

            return cms;
        }

        /// <summary>
        /// Backing field for onGroupCreated; null while no handler is attached.
        /// </summary>
        private onGroupCreatedProcess onGroupCreatedProcess_Event;
        public event onGroupCreatedProcess onGroupCreated
        {
            // Adds a handler without a lock: it combines against the value it read and stores the
            // result only if the field still holds that value, retrying otherwise, so a handler
            // added or removed at the same time on another thread is not lost.
            add
            {
                onGroupCreatedProcess currentValue = onGroupCreatedProcess_Event;
                onGroupCreatedProcess originalValue;
                do
                {
                    originalValue = currentValue;
                    onGroupCreatedProcess combinedValue = (onGroupCreatedProcess)Delegate.Combine(originalValue, value);
                    currentValue = Interlocked.CompareExchange(ref onGroupCreatedProcess_Event, combinedValue, originalValue);
                } while (!object.ReferenceEquals(originalValue, currentValue));

            }
            // Removal uses the same compare-and-retry loop as add; removing a handler that is not
            // attached leaves the field unchanged.
            remove
            {
                onGroupCreatedProcess currentValue = onGroupCreatedProcess_Event;
                onGroupCreatedProcess originalValue;
                do
                {
                    originalValue = currentValue;
                    onGroupCreatedProcess removeValue = (onGroupCreatedProcess)Delegate.Remove(originalValue, value);
                    currentValue = Interlocked.CompareExchange(ref onGroupCreatedProcess_Event, removeValue, originalValue);
                } while (!object.ReferenceEquals(originalValue, currentValue));
            }
        }

        /// <summary>
        /// createForceFully defaults to false when a caller leaves it out.
        /// </summary>
        public delegate void onGroupCreatedProcess(float matchingLevel, bool createForceFully = false);

        /// <summary>
        /// Stores the chosen mode, then maps it to the result view: Details goes to ucResult and
        /// the four thumbnail modes to ucResultThumb. Only a ToolStripMenuItem sender is handled;
        /// any exception is logged and swallowed.
        /// </summary>
        public void thumbnailItem_Click(object sender, EventArgs e)
        {
            string scrollToView = "";
            bool onlyFirstRowSelected = false;

            try
            {
                if (sender is ToolStripMenuItem)
                {
                    cThumbMenuItem p = (cThumbMenuItem)(sender as ToolStripMenuItem).Tag;
                    cClientEnum.eOpenThumbnailMenuItem thumbSet = p.Item;
                    cGlobal.thumbnailViewSelected = thumbSet;

                    switch (thumbSet)
                    {
                        case cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Details:
                            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.ucResult;
                            break;
                        case cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Medium:
                        case cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Large:
                        case cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_Small:
                        case cClientEnum.eOpenThumbnailMenuItem.Picutre_Mode_List:
                            cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.ucResultThumb;
                            break;
                        default:
                            break;
                    }

                    // Inside the wizard the wizard's result control is switched and no scroll
                    // position is kept.
                    if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewNone)
                    {
                        AppForms.oWizard.oWizardResult.ofrmHelp_oOpenForm_CloseMe_Event(cGlobal.CurrentView);
                    }
                    else
                    {
                        // The position is recorded before the view changes: the first selected
                        // file, or else the first visible one. In that second case the selection
                        // made by scrolling is cleared afterwards, so switching size does not
                        // leave a photo selected that the user never picked.
                        if (AppForms.oOptions.oResult.imageListView1.SelectedItems != null && AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                        {
                            scrollToView = AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
                        }
                        else if (AppForms.oOptions.oResult.imageListView1.VisibleItems.Count() > 0 && AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem != null)
                        {
                            scrollToView = AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem.FileName;
                            onlyFirstRowSelected = true;
                        }

                        AppForms.oOptions.oResult.ofrmHelp_oOpenForm_CloseMe_Event(cGlobal.CurrentView);
                        if (!string.IsNullOrEmpty(scrollToView))
                        {
                            // Scrolling is queued on the UI thread after the view switch, so it
                            // works on the new layout.
                            AppForms.oOptions.oResult.UIThread((Action)delegate()
                            {
                                AppForms.oOptions.oResult.imageListView1.ScrollToItem(scrollToView);

                                if (onlyFirstRowSelected)
                                {
                                    AppForms.oOptions.oResult.imageListView1.SelectedItems.Clear();
                                    onlyFirstRowSelected = false;
                                }

                                scrollToView = null;
                            }
                            );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ucHelp_thumbnailItem_Click_Exception1 : {0}", ex.Message),false);
            }
        }

        void tsSeperator_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.DrawLine(new Pen(Color.FromArgb(189, 189, 189)), new Point(e.ClipRectangle.Top + 23, 3), new Point(e.ClipRectangle.Right, 3));
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ucResultHeader_tsSeperator_Paint_Exception1 : {0}", ex.Message),false);
            }
        }

        /// <summary>
        /// Creates the date-group window on first use or after it was closed. If it is already
        /// visible the click does nothing; otherwise the main form is activated and groups are
        /// reloaded only when bNeedUpdateDateGroup asks for it. The window is placed to the left of
        /// the button, like the menus, and owned by the main form.
        /// </summary>
        void btnDateGroup_Click(object sender, EventArgs e)
        {
            try
            {
                if (AppForms.oOptions.oDateWiseGroup == null || AppForms.oOptions.oDateWiseGroup.IsDisposed)
                {
                    AppForms.oOptions.oDateWiseGroup = new frmDateWiseGroup();
                }
                else
                {
                    if (AppForms.oOptions.oDateWiseGroup.Visible == true)
                    {
                        return;
                    }

                    AppForms.oOptions.Activate();
                    if (AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup == true)
                    {
                        AppForms.oOptions.oDateWiseGroup.LoadDateGroups();
                    }
                }

                AppForms.oOptions.oDateWiseGroup.StartPosition = FormStartPosition.Manual;
                AppForms.oOptions.oDateWiseGroup.Location = btnDateGroup.PointToScreen(new Point(btnDateGroup.Top + 10 - AppForms.oOptions.oDateWiseGroup.Width, btnDateGroup.Bottom - 10));
                AppForms.oOptions.oDateWiseGroup.Show(AppForms.oOptions);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("btnDateGroup_Click-oResultHeader : ", ex, false);
            }
        }

        /// <summary>
        /// Creates the sharing window on first use or after it was disposed and shows it by the
        /// button, owned by the main form; any exception is swallowed without logging.
        /// </summary>
        void btnShare_Click(object sender, EventArgs e)
        {
            try
            {
                if (AppForms.oOptions.fSocialSharing == null || AppForms.oOptions.fSocialSharing.IsDisposed)
                {
                    AppForms.oOptions.fSocialSharing = new frmSocialSharing();
                }

                AppForms.oOptions.fSocialSharing.StartPosition = FormStartPosition.Manual;
                AppForms.oOptions.fSocialSharing.Location = btnShare.PointToScreen(new Point(btnShare.Top + 10 - AppForms.oOptions.fSocialSharing.Width, btnShare.Bottom - 10));
                AppForms.oOptions.fSocialSharing.Show(AppForms.oOptions);
            }
            catch (Exception)
            {
            }
        }

        void pnlSearch_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Draws a gray rounded border, radius argument 5. Width - 1 and Height - 1 keep the right
        /// and bottom edges inside the area being painted.
        /// </summary>
        void tlBar_Paint(object sender, PaintEventArgs e)
        {
            Utility.DrawRoundedRectangle(e.Graphics, Pens.Gray, e.ClipRectangle.Left, e.ClipRectangle.Top, e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1, 5);
            base.OnPaint(e);
        }

        /// <summary>
        /// A right mouse-down on pnlMain cancels the opening; any other button lets the menu open.
        /// </summary>
        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (MouseClickedButton_Event == System.Windows.Forms.MouseButtons.Right)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        void ContextMenuStrip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        { 
        }

        /// <summary>
        /// Records the button so ContextMenuStrip_Opening can tell a right click from a left one.
        /// </summary>
        private void pnlMain_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseClickedButton_Event = e.Button;
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the box has been quiet for DelayedTextChangedTimeout (500 ms in the
        /// designer). Each run takes a new version and starts a thread; a thread that gets the lock
        /// after newer typing finds a higher searchVersion and skips. For example, "ab" then "abc"
        /// give versions 1 and 2, and if thread 1 waits behind the lock only "abc" is searched.
        /// </summary>
        void txtSearch_DelayedTextChanged(object sender, EventArgs e)
        {
            // The text is read here, on the UI thread, before the background thread starts.
            string SearchString = txtSearch.Text.Trim();
            if (!callTextChangedEvent)
                return;

            int version = Interlocked.Increment(ref searchVersion);
            new Thread(() =>
            {
                try
                {
                    lock (searchLock)
                    {
                        if (version == searchVersion)
                            ShowSearchResult(SearchString);
                    }
                }
                catch (Exception exceppt)
                {
                    cGlobalSettings.oLogger.WriteLogException("mnuLeftPerson_MouseMove", exceppt, false);
                }
            })
            {
                Name = "RefreshItems"
            }.Start();
        }

        /// <summary>
        /// With doSearch true it filters cGlobal.ImageItemsList by SearchString into
        /// cGlobal.SortItemsInfoList. With doSearch false it reuses the previous SortItemsInfoList.
        /// In both cases the UI step sorts that list, turns it into cGlobal.SearchResultItemList
        /// and refills imageListView1. Called from the search thread, so all control access goes
        /// through UIThread.
        /// </summary>
        public void ShowSearchResult(string SearchString, bool doSearch = true)
        {
            try
            {
                if (AppForms.oOptions.oResult.imageListView1 != null)
                {
                    // Reset before filtering, so on the doSearch path this list holds only the
                    // items of this run.
                    cGlobal.SearchResultItemList = new List<ImageListViewItem>();
                    if (doSearch)
                    {
                        IEnumerable<ImageListViewItem> filterList;

                        if (cGlobal.SortItemsInfoList != null)
                            cGlobal.SortItemsInfoList = null;

                        // An empty search turns filtering off and reloads the selected tree node;
                        // it returns before the UI step, so the list is not cleared here.
                        if (string.IsNullOrEmpty(SearchString))
                        {
                            filterItems = false;
                            AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
                            return;
                        }

                        filterItems = true;
                        string strRegex = SearchString;
                        foreach (var i in invalidText)
                        {
                            if (txtSearch.Text.Contains(i.ToString()))
                            {
                                strRegex = strRegex.Replace(i.ToString(), @"\" + i.ToString());
                            }
                        }

                        // Album view matches on album name with string.Contains, which is
                        // case-sensitive and does not use the regex.
                        if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.AlbumThumbnails)
                            filterList = cGlobal.ImageItemsList.Where(x => x.AlbumName.Contains(SearchString));
                        else
                            filterList = cGlobal.ImageItemsList.Where((imageItem) =>
                            {
                                // Other views match the regex, ignoring case, against the capture
                                // date written as year|day|month name in the current culture,
                                // followed by the trimmed item text, so typing a month name finds
                                // photos captured in that month.
                                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                                // Tag must hold a boxed int, or the cast throws; items with no
                                // entry in listImageFileInfo are matched on their text only.
                                if (cGlobal.listImageFileInfo.ContainsKey((int)imageItem.Tag))
                                {
                                    PhotoOrganizer.cImageFileInfo item = cGlobal.listImageFileInfo[(int)imageItem.Tag];

                                    sb.Append(item.exifInfo.CaptureDate.ToString("yyyy|dd|MMMM"));
                                }


                                sb.Append(imageItem.Text.Trim());
                                if (Regex.IsMatch(sb.ToString(), strRegex, RegexOptions.IgnoreCase))
                                {
                                    // Where is lazy, so these group fields are set only when
                                    // filterList is enumerated, and only on items that match.
                                    imageItem.group = "`";
                                    imageItem.groupTextLeft = SearchString;
                                    return true;
                                }

                                return false;
                            }
                            );


                        // Album and favourite views pass false to the conversion, all others true.
                        if (AppForms.oOptions.oOptionsTree.IsAlbumOrFavImages())
                        {
                            cGlobal.SortItemsInfoList = AppForms.oOptions.oResult.ConvertImageListItemToImageInfoList(filterList, false);
                        }
                        else
                        {
                            cGlobal.SortItemsInfoList = AppForms.oOptions.oResult.ConvertImageListItemToImageInfoList(filterList, true);
                        }
                    }

                    AppForms.oOptions.oResult.imageListView1.UIThread((Action)delegate()
                    {
                        AppForms.oOptions.oResult.imageListView1.Items.Clear();

                        // An empty or null result shows the no-photos state instead of a list.
                        if (cGlobal.SortItemsInfoList != null && cGlobal.SortItemsInfoList.Count() > 0)
                        {
                            //sort items based on filter selected
                            cGlobal.SortItemsInfoList = AppForms.oOptions.oResult.SortGroupOfImageList(cGlobal.SortItemsInfoList);

                            //make list in to image list item
                            cGlobal.SearchResultItemList = AppForms.oOptions.oResult.ConvertImageInfoListToImageListItem(cGlobal.SortItemsInfoList);

                            AppForms.oOptions.oResult.imageListView1.SuspendLayout();
                            AppForms.oOptions.oResult.imageListView1.Items.AddRange(cGlobal.SearchResultItemList.ToArray());
                            AppForms.oOptions.oResult.imageListView1.Refresh();
                            if (AppForms.oOptions.oResult == null)
                            {
                                AppForms.oOptions.oResult = new ucResult();
                            }

                            AppForms.oOptions.oResult.ofrmHelp_oOpenForm_CloseMe_Event(cGlobal.CurrentView);
                            if (cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.ucResultThumb)
                            {
                                AppForms.oOptions.oResult.imageListView1.ResumeLayout();
                            }
                        }
                        else
                        {
                            AppForms.oOptions.oResult.ofrmHelp_noPhotos_Event(true);
                        }
                        txtSearch.Focus();

                        // The icon is found from the selected tree node's ImageIndex; a negative
                        // index or no node leaves it null.
                        Image imgViewIcon = null;
                        if (cGlobal.oTreeNode != null && cGlobal.oTreeNode.ImageIndex >= 0)
                        {
                            PhotoOrganizer.cClientEnum.eOptionsTreeImagesIndex imgIndex = (cClientEnum.eOptionsTreeImagesIndex)Enum.ToObject(typeof(cClientEnum.eOptionsTreeImagesIndex), cGlobal.oTreeNode.ImageIndex);
                            imgViewIcon = AppForms.oOptions.oOptionsTree.GetImageFromIndex(imgIndex, true);
                        }
                        
                        // Focus and the header update run after the list is filled. Passing false
                        // keeps the current header image and changes only the text.
                        if (txtSearch.Text == "")
                        {
                            filterItems = false;
                        }
                        else
                            AppForms.oOptions.oResult.oResultHeader.SetResultHeaderText(QuareRel.Engine.cResourceManager.LoadString("Exceptions_Mi_Result"),imgViewIcon, false);
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLog(string.Format("ShowSearchResult_Exception1 : {0}", ex.Message), false);
            }
        }

        /// <summary>
        /// callTextChangedEvent is set false before the text is emptied, so the delayed text event
        /// started by that change returns at once instead of starting a search. It is set true
        /// again when the box gets focus.
        /// </summary>
        public void ClearSearchItems()
        {
            try
            {
                filterItems = false;
                txtSearch.UIThread((Action)delegate()
                {
                    callTextChangedEvent = false;
                    txtSearch.Text = string.Empty;
                }
                );

                if (cGlobal.SearchResultItemList != null)
                {
                    cGlobal.SearchResultItemList.Clear();
                }
                cGlobal.SearchResultItemList = null;
            }
            catch (Exception e)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ClearSearchItems-Exception", e, false);
            }
        }

        private void pic_txtSearch_OnMouseLeave_Event(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When bUpdateHeaderImage is true the old image is disposed before img is set, so the
        /// control takes img over and disposes it at the next image update; callers must not
        /// dispose it themselves. The text is kept in headerLabelText for repaints.
        /// </summary>
        public void SetResultHeaderText(string headerText,Image img, bool bUpdateHeaderImage=true)
        {
            try
            {
                this.UIThread((Action)delegate()
                {
                    if (bUpdateHeaderImage)
                    {
                        if (picBox_selectedNodeImg.Image != null)
                        {
                            picBox_selectedNodeImg.Image.Dispose();
                        }

                        picBox_selectedNodeImg.Image = null;
                        picBox_selectedNodeImg.Image = img;
                        
                    }
                    headerLabelText = headerText;
                    // Refresh repaints the panel first, clearing the old text, and then the new
                    // text is drawn on top.
                    pnlHeader.Refresh();

                    DrawHeaderText(headerText);
                });
            }
            catch (Exception e)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("ucResultHeader.SetResultHeaderText-caught an exception.", e, false);
            }
        }

        /// <summary>
        /// Draws the title with CreateGraphics right after the icon. The width is the panel's width
        /// minus the icon's width minus 100: with the designer's 381 and 22 that gives 259 pixels,
        /// starting at x 62 (icon Right 57 + 5). Longer text ends in an ellipsis.
        /// </summary>
        public void DrawHeaderText(string headerText)
        {
            using (Graphics g = pnlHeader.CreateGraphics())
            {
                Size size = TextRenderer.MeasureText(headerText, cGlobal.gfntSegoeUI18);
                int newWidth = pnlHeader.Width - picBox_selectedNodeImg.Width - 100;
                Rectangle rect = new Rectangle(picBox_selectedNodeImg.Right + 5, picBox_selectedNodeImg.Top - 4, newWidth, size.Height);
                TextRenderer.DrawText(g, headerText,
                    cGlobal.gfntSegoeUI18, rect,
                    Color.FromArgb(255, 255, 255),
                    TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

                // The full title is offered as a tooltip only in Details view and only when the
                // measured text is wider than the box.
                if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.Details && size.Width > rect.Width)
                {
                    toolTipHeader.SetToolTip(pnlHeader, headerText);
                }
                else
                {
                    toolTipHeader.RemoveAll();
                }
            }
        }

        private void SFA_Load(object sender, EventArgs e)
        {
            panelAction.Visible = true;
        }

        private void txtSearch_Enter(object sender, EventArgs e)
        {
            callTextChangedEvent = true;
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Text drawn with CreateGraphics is lost on repaint, so each Paint draws the stored title
        /// again.
        /// </summary>
        private void pnlHeader_Paint(object sender, PaintEventArgs e)
        {
            if (!string.IsNullOrEmpty(headerLabelText))
            {
                DrawHeaderText(headerLabelText);
            }
        }

        /// <summary>
        /// In the wizard the date-group button is hidden and nothing else changes. Timeline views
        /// hide the thumbnail-size button, the other listed views show both, and any other view
        /// shows btnThumbMenu and leaves btnDateGroup as it was.
        /// </summary>
        public void ShowHideDateGroupMenu()
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewNone)
            {
                btnDateGroup.Visible = false;
                return;
            }

            switch (AppForms.oOptions.oResult.imageListView1.CurrentView)
            {
                case PhotoOrganizerView.Thumbnails:
                case PhotoOrganizerView.FaceThumbnails:
                case PhotoOrganizerView.FavouriteThumbnails:
                case PhotoOrganizerView.AlbumThumbnails:
                case PhotoOrganizerView.Details:
                case PhotoOrganizerView.List:
                case PhotoOrganizerView.GridBox:
                case PhotoOrganizerView.GridDetail:
                case PhotoOrganizerView.CloseUp:
                    btnDateGroup.Visible = true;
                    btnThumbMenu.Visible = true;
                    break;
                case PhotoOrganizerView.TimelineLarge:
                case PhotoOrganizerView.TimelineSmall:
                    btnDateGroup.Visible = true;
                    btnThumbMenu.Visible = false;
                    break;
                default:
                    btnThumbMenu.Visible = true;
                    break;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ShowExportDialog(true);
        }

        /// <summary>
        /// Disposes the designer's container, which holds the two ToolTips.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnSort starts disabled and hidden, and pnlSearch, which holds txtSearch, starts hidden.
        /// panelAction flows right to left, so btnSort, added first, sits at its right end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.picBox_selectedNodeImg = new System.Windows.Forms.PictureBox();
            this.panelAction = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSort = new System.Windows.Forms.cMultiResButton();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.txtSearch = new TextBoxTextDelay();
            this.btnThumbMenu = new System.Windows.Forms.cMultiResButton();
            this.btnShare = new System.Windows.Forms.cMultiResButton();
            this.btnDateGroup = new System.Windows.Forms.cMultiResButton();
            this.btnExport = new System.Windows.Forms.cMultiResButton();
            this.toolTipHeader = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipButtons = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_selectedNodeImg)).BeginInit();
            this.panelAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSort)).BeginInit();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnThumbMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExport)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.panelAction);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(840, 50);
            this.pnlMain.TabIndex = 15;
            this.pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.Controls.Add(this.picBox_selectedNodeImg);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(381, 50);
            this.pnlHeader.TabIndex = 19;
            this.pnlHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHeader_Paint);
            // 
            // picBox_selectedNodeImg
            // 
            this.picBox_selectedNodeImg.BackColor = System.Drawing.Color.Transparent;
            this.picBox_selectedNodeImg.Location = new System.Drawing.Point(35, 21);
            this.picBox_selectedNodeImg.Name = "picBox_selectedNodeImg";
            this.picBox_selectedNodeImg.Size = new System.Drawing.Size(22, 22);
            this.picBox_selectedNodeImg.TabIndex = 0;
            this.picBox_selectedNodeImg.TabStop = false;
            // 
            // panelAction
            // 
            this.panelAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAction.BackColor = System.Drawing.Color.Transparent;
            this.panelAction.Controls.Add(this.btnSort);
            this.panelAction.Controls.Add(this.pnlSearch);
            this.panelAction.Controls.Add(this.btnThumbMenu);
            this.panelAction.Controls.Add(this.btnShare);
            this.panelAction.Controls.Add(this.btnDateGroup);
            this.panelAction.Controls.Add(this.btnExport);
            this.panelAction.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelAction.Location = new System.Drawing.Point(400, 5);
            this.panelAction.MinimumSize = new System.Drawing.Size(369, 0);
            this.panelAction.Name = "panelAction";
            this.panelAction.Size = new System.Drawing.Size(440, 40);
            this.panelAction.TabIndex = 18;
            // 
            // btnSort
            // 
            this.btnSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSort.BackColor = System.Drawing.Color.Transparent;
            this.btnSort.DecreaseFontSizeAccordingToContent = true;
            this.btnSort.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSort.DisabledFont = null;
            this.btnSort.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnSort.DisabledIcon = null;
            this.btnSort.DownFont = null;
            this.btnSort.DownForeColor = System.Drawing.Color.Empty;
            this.btnSort.DownIcon = null;
            this.btnSort.Enabled = false;
            this.btnSort.HoverFont = null;
            this.btnSort.HoverForeColor = System.Drawing.Color.Empty;
            this.btnSort.HoverIcon = null;
            this.btnSort.IconLeft = 30F;
            this.btnSort.IconTop = 10F;
            this.btnSort.ImageContainsDisableImage = false;
            this.btnSort.LeftImage = null;
            this.btnSort.Location = new System.Drawing.Point(393, 3);
            this.btnSort.MiddleImage = null;
            this.btnSort.MinimumFontSize = 7F;
            this.btnSort.Name = "btnSort";
            this.btnSort.NormalFont = null;
            this.btnSort.NormalForeColor = System.Drawing.Color.Empty;
            this.btnSort.NormalIcon = TalreLinUI.Properties.Resources.sort;
            this.btnSort.RightImage = null;
            this.btnSort.Size = new System.Drawing.Size(44, 32);
            this.btnSort.TabIndex = 3;
            this.btnSort.TabStop = false;
            this.btnSort.Text = "Sort";
            this.btnSort.TextLeft = 0F;
            this.btnSort.TextTop = 0F;
            this.btnSort.ThreePartImage = false;
            this.btnSort.UseIconLeft = true;
            this.btnSort.UseIconTop = true;
            this.btnSort.UseTextLeft = true;
            this.btnSort.UseTextTop = false;
            this.btnSort.Visible = false;
            this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
            // 
            // pnlSearch
            // 
            this.pnlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSearch.BackColor = System.Drawing.Color.Transparent;
            this.pnlSearch.BackgroundImage = TalreLinUI.Properties.Resources.search_box;
            this.pnlSearch.Controls.Add(this.txtSearch);
            this.pnlSearch.Location = new System.Drawing.Point(159, 3);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Padding = new System.Windows.Forms.Padding(1);
            this.pnlSearch.Size = new System.Drawing.Size(228, 29);
            this.pnlSearch.TabIndex = 15;
            this.pnlSearch.Visible = false;
            this.pnlSearch.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSearch_Paint);
            // 
            // txtSearch
            // 
            this.txtSearch.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearch.DelayedTextChangedTimeout = 500;
            this.txtSearch.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSearch.ForeColor = System.Drawing.Color.Black;
            this.txtSearch.Location = new System.Drawing.Point(253, 41);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(184, 22);
            this.txtSearch.TabIndex = 12;
            this.txtSearch.DelayedTextChanged += new System.EventHandler(this.txtSearch_DelayedTextChanged);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.Enter += new System.EventHandler(this.txtSearch_Enter);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // btnThumbMenu
            // 
            this.btnThumbMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnThumbMenu.BackColor = System.Drawing.Color.Transparent;
            this.btnThumbMenu.DecreaseFontSizeAccordingToContent = true;
            this.btnThumbMenu.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnThumbMenu.DisabledFont = null;
            this.btnThumbMenu.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnThumbMenu.DisabledIcon = null;
            this.btnThumbMenu.DownFont = null;
            this.btnThumbMenu.DownForeColor = System.Drawing.Color.Empty;
            this.btnThumbMenu.DownIcon = TalreLinUI.Properties.Resources.thumb_view_down;
            this.btnThumbMenu.HoverFont = null;
            this.btnThumbMenu.HoverForeColor = System.Drawing.Color.Empty;
            this.btnThumbMenu.HoverIcon = TalreLinUI.Properties.Resources.thumb_view_hover;
            this.btnThumbMenu.IconLeft = 0F;
            this.btnThumbMenu.IconTop = 0F;
            this.btnThumbMenu.ImageContainsDisableImage = false;
            this.btnThumbMenu.LeftImage = null;
            this.btnThumbMenu.Location = new System.Drawing.Point(121, 3);
            this.btnThumbMenu.MiddleImage = null;
            this.btnThumbMenu.MinimumFontSize = 7F;
            this.btnThumbMenu.Name = "btnThumbMenu";
            this.btnThumbMenu.NormalFont = null;
            this.btnThumbMenu.NormalForeColor = System.Drawing.Color.Empty;
            this.btnThumbMenu.NormalIcon = TalreLinUI.Properties.Resources.thumb_view;
            this.btnThumbMenu.RightImage = null;
            this.btnThumbMenu.Size = new System.Drawing.Size(32, 32);
            this.btnThumbMenu.TabIndex = 4;
            this.btnThumbMenu.TabStop = false;
            this.btnThumbMenu.TextLeft = 0F;
            this.btnThumbMenu.TextTop = 0F;
            this.btnThumbMenu.ThreePartImage = false;
            this.toolTipButtons.SetToolTip(this.btnThumbMenu, "Thumbnail View");
            this.btnThumbMenu.UseIconLeft = false;
            this.btnThumbMenu.UseIconTop = false;
            this.btnThumbMenu.UseTextLeft = false;
            this.btnThumbMenu.UseTextTop = false;
            this.btnThumbMenu.Click += new System.EventHandler(this.thumbMenuItem_Click);
            // 
            // btnShare
            // 
            this.btnShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(99)))), ((int)(((byte)(100)))));
            this.btnShare.DecreaseFontSizeAccordingToContent = true;
            this.btnShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnShare.DisabledFont = null;
            this.btnShare.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnShare.DisabledIcon = null;
            this.btnShare.DownFont = null;
            this.btnShare.DownForeColor = System.Drawing.Color.Empty;
            this.btnShare.DownIcon = TalreLinUI.Properties.Resources.share_icon_down;
            this.btnShare.HoverFont = null;
            this.btnShare.HoverForeColor = System.Drawing.Color.Empty;
            this.btnShare.HoverIcon = TalreLinUI.Properties.Resources.share_icon_hover;
            this.btnShare.IconLeft = 0F;
            this.btnShare.IconTop = 0F;
            this.btnShare.ImageContainsDisableImage = false;
            this.btnShare.LeftImage = null;
            this.btnShare.Location = new System.Drawing.Point(83, 3);
            this.btnShare.MiddleImage = null;
            this.btnShare.MinimumFontSize = 7F;
            this.btnShare.Name = "btnShare";
            this.btnShare.NormalFont = null;
            this.btnShare.NormalForeColor = System.Drawing.Color.Empty;
            this.btnShare.NormalIcon = TalreLinUI.Properties.Resources.share_icon;
            this.btnShare.RightImage = null;
            this.btnShare.Size = new System.Drawing.Size(32, 32);
            this.btnShare.TabIndex = 8;
            this.btnShare.TabStop = false;
            this.btnShare.TextLeft = 0F;
            this.btnShare.TextTop = 0F;
            this.btnShare.ThreePartImage = true;
            this.btnShare.UseIconLeft = false;
            this.btnShare.UseIconTop = false;
            this.btnShare.UseTextLeft = false;
            this.btnShare.UseTextTop = false;
            this.btnShare.Visible = false;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            // 
            // btnDateGroup
            // 
            this.btnDateGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDateGroup.BackColor = System.Drawing.Color.Transparent;
            this.btnDateGroup.DecreaseFontSizeAccordingToContent = true;
            this.btnDateGroup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDateGroup.DisabledFont = null;
            this.btnDateGroup.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnDateGroup.DisabledIcon = null;
            this.btnDateGroup.DownFont = null;
            this.btnDateGroup.DownForeColor = System.Drawing.Color.Empty;
            this.btnDateGroup.DownIcon = TalreLinUI.Properties.Resources.date_icon_down;
            this.btnDateGroup.HoverFont = null;
            this.btnDateGroup.HoverForeColor = System.Drawing.Color.Empty;
            this.btnDateGroup.HoverIcon = TalreLinUI.Properties.Resources.date_icon_hover;
            this.btnDateGroup.IconLeft = 0F;
            this.btnDateGroup.IconTop = 0F;
            this.btnDateGroup.ImageContainsDisableImage = false;
            this.btnDateGroup.LeftImage = null;
            this.btnDateGroup.Location = new System.Drawing.Point(45, 3);
            this.btnDateGroup.MiddleImage = null;
            this.btnDateGroup.MinimumFontSize = 7F;
            this.btnDateGroup.Name = "btnDateGroup";
            this.btnDateGroup.NormalFont = null;
            this.btnDateGroup.NormalForeColor = System.Drawing.Color.Empty;
            this.btnDateGroup.NormalIcon = TalreLinUI.Properties.Resources.date_icon;
            this.btnDateGroup.RightImage = null;
            this.btnDateGroup.Size = new System.Drawing.Size(32, 32);
            this.btnDateGroup.TabIndex = 7;
            this.btnDateGroup.TabStop = false;
            this.btnDateGroup.TextLeft = 0F;
            this.btnDateGroup.TextTop = 0F;
            this.btnDateGroup.ThreePartImage = false;
            this.toolTipButtons.SetToolTip(this.btnDateGroup, "Date Groups");
            this.btnDateGroup.UseIconLeft = false;
            this.btnDateGroup.UseIconTop = false;
            this.btnDateGroup.UseTextLeft = false;
            this.btnDateGroup.UseTextTop = false;
            this.btnDateGroup.Click += new System.EventHandler(this.btnDateGroup_Click);
            this.btnDateGroup.MouseLeave += new System.EventHandler(this.pic_txtSearch_OnMouseLeave_Event);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.DecreaseFontSizeAccordingToContent = true;
            this.btnExport.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnExport.DisabledFont = null;
            this.btnExport.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnExport.DisabledIcon = null;
            this.btnExport.DownFont = null;
            this.btnExport.DownForeColor = System.Drawing.Color.Empty;
            this.btnExport.DownIcon = TalreLinUI.Properties.Resources.export_button_down;
            this.btnExport.HoverFont = null;
            this.btnExport.HoverForeColor = System.Drawing.Color.Empty;
            this.btnExport.HoverIcon = TalreLinUI.Properties.Resources.export_button_hover;
            this.btnExport.IconLeft = 0F;
            this.btnExport.IconTop = 0F;
            this.btnExport.ImageContainsDisableImage = false;
            this.btnExport.LeftImage = null;
            this.btnExport.Location = new System.Drawing.Point(7, 3);
            this.btnExport.MiddleImage = null;
            this.btnExport.MinimumFontSize = 7F;
            this.btnExport.Name = "btnExport";
            this.btnExport.NormalFont = null;
            this.btnExport.NormalForeColor = System.Drawing.Color.Empty;
            this.btnExport.NormalIcon = TalreLinUI.Properties.Resources.export_button;
            this.btnExport.RightImage = null;
            this.btnExport.Size = new System.Drawing.Size(32, 32);
            this.btnExport.TabIndex = 16;
            this.btnExport.TabStop = false;
            this.btnExport.TextLeft = 0F;
            this.btnExport.TextTop = 0F;
            this.btnExport.ThreePartImage = false;
            this.toolTipButtons.SetToolTip(this.btnExport, "Export");
            this.btnExport.UseIconLeft = false;
            this.btnExport.UseIconTop = false;
            this.btnExport.UseTextLeft = false;
            this.btnExport.UseTextTop = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ucResultHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(99)))), ((int)(((byte)(100)))));
            this.Controls.Add(this.pnlMain);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ucResultHeader";
            this.Size = new System.Drawing.Size(840, 50);
            this.Load += new System.EventHandler(this.SFA_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBox_selectedNodeImg)).EndInit();
            this.panelAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSort)).EndInit();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnThumbMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDateGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExport)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
