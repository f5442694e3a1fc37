/*
 * Shows scan or library results as a virtual ObjectListView of grouped photo rows, and drives a
 * right-click menu that marks, unmarks, locks, protects, filters and compares those rows. BindData
 * flattens the chosen item source into one list per refresh: a header row (itemtype -2), the
 * group's file rows sorted by the global sort setting (itemtype 0), then a footer row (itemtype
 * -1). That list goes to a virtual data source. A right-click stores the clicked row in the menu's
 * Tag, and the menu handlers read that Tag, the current selection and DuplicateGroupFileIDFiltered
 * before calling the selection and marking helpers. Most marking handlers work under the static
 * RefreshResultsLock write lock and release it before calling RefreshResults, which takes the same
 * lock again to rebuild the rows.
 */
using BrightIdeasSoftware;
using Manina.Windows.Forms;
using SortOrder = System.Windows.Forms.SortOrder;
using TalreLinUI.Properties;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.DataSources;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuareRel;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// Header and footer rows are plain cImageFileInfo objects told apart only by itemtype. The
    /// right-click, key-collecting, double-click and hover paths check itemtype before they treat a
    /// row as a file.
    /// </summary>
    public class ucResultObjectViewList : UserControl
    {
        /// <summary>
        /// The member order matches the columns added in InitializeComponent, so a member's numeric
        /// value is that column's index in Columns. GROUP is 0 (groupNumber), KEY is 1 (the hidden
        /// key), and so on up to IMAGEHEIGHT at 9. The Columns[n] indexes used in
        /// DoResourceAssignment and BindData follow these positions.
        /// </summary>
        public enum eOLVColumns
        {
            GROUP,
            KEY,
            FILENAME,
            PATH,
            SIZE,
            CREATED,
            MODIFIED,
            FILETYPE,
            IMAGEWIDTH,
            IMAGEHEIGHT
        }

        /// <summary>
        /// Static, so every instance of this control shares one lock. It is built with the default
        /// no-recursion policy. For that reason handlers release their own write lock before
        /// calling RefreshResults, which enters it again; entering while it is already held would
        /// throw LockRecursionException.
        /// </summary>
        public static ReaderWriterLockSlim RefreshResultsLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Group filter as an SQL fragment; empty means no filter. A non-empty value also makes
        /// CreateContextMenu offer "show all groups" in place of "filter this group".
        /// </summary>
        public string queryFilters = "";

        /// <summary>
        /// Row index of the last right-clicked file row, or -1 before any right-click.
        /// objHighlightFileToolStripMenuItem_Click does nothing while it is still -1.
        /// </summary>
        public int ItemIndexClickedOn = -1;

        /// <summary>
        /// Group number currently filtered to, or 0 when all groups are shown. It is passed to the
        /// marking and count calls so they stay scoped to the visible group. BindData applies the
        /// filter only when this is above 0 and queryFilters is non-empty, so the two fields are
        /// always set and cleared together.
        /// </summary>
        public int DuplicateGroupFileIDFiltered = 0;

        private IContainer components;

        /// <summary>
        /// Its rows come only from the ImageFileVirtualListDataSource assigned in BindData and
        /// ClearResults. The selection helpers index its Objects enumeration with SelectedIndices.
        /// </summary>
        public VirtualObjectListView ObjectListView1;

        private OLVColumn colPicIndex;

        private OLVColumn colPicObj;

        /// <summary>
        /// Bound to fileItem.FullPath at column index 3 and fills any free width. BindData relabels
        /// this position as location or album, depending on the view.
        /// </summary>
        private OLVColumn colFileName;

        private OLVColumn OLVColumn1;

        private OLVColumn colSize;

        private OLVColumn colCreated;

        /// <summary>
        /// Column index 2, bound to fileItem.FileName. It is the only column given its own renderer
        /// in the constructor and the only one whose IsEditable keeps its default.
        /// </summary>
        private OLVColumn olvColumn2;

        private OLVColumn Filetype;

        private OLVColumn colImageWidth;

        private OLVColumn colImageHeight;

        /// <summary>
        /// One menu strip shared by all right-clicks. CreateContextMenu rebuilds it each time, and
        /// its Tag carries the clicked cImageFileInfo to the click handlers.
        /// </summary>
        private ContextMenuStrip cmsResult;

        public ucResultObjectViewList()
        {
            // Must run first, because it creates the list, the columns and the menu that the
            // following lines configure.
            InitializeComponent();
            queryFilters = "";
            ItemIndexClickedOn = -1;
            ((ObjectListView)ObjectListView1).DefaultRenderer = new NonSelectableRenderer3();
            // Column 2 gets a renderer separate from the list-wide default set on the line above.
            olvColumn2.Renderer = new NonSelectableRenderer4();
            ((ObjectListView)ObjectListView1).CellRightClick += ObjectListView1_CellRightClick;
            ((ObjectListView)ObjectListView1).ColumnRightClick += ObjectListView1_ColumnRightClick;
            // Font taken from the shared globals, so this list matches the rest of the
            // application.
            ObjectListView1.Font = cGlobal.gfntSegoeUI13;
            ((ObjectListView)ObjectListView1).UnfocusedHighlightForegroundColor = Color.White;
            // Runs after InitializeComponent because it relabels columns by index. Column 1 (the
            // hidden key) keeps its designer text.
            DoResourceAssignment();
        }

        /// <summary>
        /// Replaces the designer header texts with localised strings looked up by resource key.
        /// Columns are addressed by their eOLVColumns position, so any change to the column order
        /// in InitializeComponent must be mirrored here and in BindData.
        /// </summary>
        private void DoResourceAssignment()
        {
            ((ObjectListView)ObjectListView1).Columns[0].Text = cResourceManager.LoadString("lblGroup");
            ((ObjectListView)ObjectListView1).Columns[2].Text = cResourceManager.LoadString("lblFileName");
            ((ObjectListView)ObjectListView1).Columns[3].Text = cResourceManager.LoadString("lblLocation");
            ((ObjectListView)ObjectListView1).Columns[4].Text = cResourceManager.LoadString("lblSize");
            ((ObjectListView)ObjectListView1).Columns[5].Text = cResourceManager.LoadString("lblCreated");
            ((ObjectListView)ObjectListView1).Columns[6].Text = cResourceManager.LoadString("lblModified");
            ((ObjectListView)ObjectListView1).Columns[7].Text = cResourceManager.LoadString("lblFiletype");
            ((ObjectListView)ObjectListView1).Columns[8].Text = cResourceManager.LoadString("lblImageWidth");
            ((ObjectListView)ObjectListView1).Columns[9].Text = cResourceManager.LoadString("lblImageHeight");
        }

        /// <summary>
        /// Hooks the menu's Opening event with a handler that cancels it, so a right-click on a
        /// column header does not pop up the row menu.
        /// </summary>
        private void ObjectListView1_ColumnRightClick(object sender, ColumnClickEventArgs e)
        {
            cmsResult.Opening += delegate (object s, CancelEventArgs args)
            {
                args.Cancel = true;
            };
        }

        /// <summary>
        /// Runs for every row as it is formatted. Rows alternate background by group parity, so
        /// neighbouring groups look different: group 4 gets white (255,255,255) and group 5 light
        /// grey (246,246,246). The unfocused highlight colour is set to the same value, so a
        /// selected row keeps its group shade when the list loses focus.
        /// </summary>
        private void FormatRow(object sender, FormatRowEventArgs e)
        {
            cImageFileInfo fileInfo = (cImageFileInfo)e.Model;
            if (fileInfo.groupNumber % 2 == 0)
            {
                ((ObjectListView)ObjectListView1).UnfocusedHighlightBackgroundColor = ((ListViewItem)e.Item).BackColor = Color.FromArgb(255, 255, 255);
            }
            else
            {
                ((ObjectListView)ObjectListView1).UnfocusedHighlightBackgroundColor = ((ListViewItem)e.Item).BackColor = Color.FromArgb(246, 246, 246);
            }
            // Header rows built in BindData get a text decoration with the group texts. With
            // groupTextLeft "A" and groupTextRight "B" the text is "A  | B ". With an empty right
            // text it is just "A ".
            if (fileInfo.itemtype == -2)
            {
                TextDecoration decoration = new TextDecoration(string.Format("{0} {1}", string.IsNullOrEmpty(fileInfo.groupTextLeft) ? "" : fileInfo.groupTextLeft, string.IsNullOrEmpty(fileInfo.groupTextRight) ? "" : " | " + fileInfo.groupTextRight + " "), 255);
                decoration.Alignment = ContentAlignment.MiddleLeft;
                decoration.Font = cGlobal.AppFontBigBold;
                decoration.TextColor = Color.FromArgb(88, 88, 88);
                ((ListViewItem)e.Item).BackColor = Color.FromArgb(219, 222, 229);
                // Decorations are drawn over the row, so the header text spans the row instead of
                // sitting in one cell.
                e.Item.Decorations.Add(decoration);
            }
        }

        public void ObjectListView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        /// <summary>
        /// Right-click entry point for rows. It either hands over to the menu builder or only fixes
        /// up the selection and the remembered row index.
        /// </summary>
        private void ObjectListView1_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            ((Control)ObjectListView1).ContextMenu = null;
            int cellIndex = e.RowIndex;
            // Model is the row object behind the clicked cell.
            cImageFileInfo cImageFileInfo = (cImageFileInfo)e.Model;
            // A click below the last row gives no model, so nothing happens.
            if (cImageFileInfo == null)
            {
                return;
            }
            // Group headers (-2) and footers (-1) have no file behind them, so they get neither a
            // menu nor a selection change.
            if (cImageFileInfo.itemtype == -2 || cImageFileInfo.itemtype == -1)
            {
                return;
            }
            // The custom menu is shown only while the progress form is in duplicate-scan mode. In
            // any other mode the click only adjusts the selection and the remembered index below.
            if (AppForms.oOptions.fProgress.progressType == ProgressType.ScanDuplicates)
            {
                objObjectListView1_CellRightClick(sender, e);
                return;
            }
            // If the clicked row is outside the current selection, the selection becomes that row
            // alone, so later selection-based actions include it. A right-click inside a multi-row
            // selection keeps the selection as it is.
            if (!((ListView)ObjectListView1).SelectedIndices.Contains(cellIndex))
            {
                ((ListView)ObjectListView1).SelectedIndices.Clear();
                ((ListView)ObjectListView1).SelectedIndices.Add(cellIndex);
            }
            // Remembered for handlers that need to know that a file row was right-clicked.
            ItemIndexClickedOn = cellIndex;
        }

        /// <summary>
        /// Builds and shows the menu for one file row. It repeats the null and header/footer
        /// checks, so it is safe to call on its own.
        /// </summary>
        private void objObjectListView1_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            try
            {
                int cellIndex = e.RowIndex;
                cImageFileInfo cImageFileInfo = (cImageFileInfo)e.Model;
                if (cImageFileInfo == null)
                {
                    return;
                }
                if (cImageFileInfo.itemtype == -2 || cImageFileInfo.itemtype == -1)
                {
                    return;
                }
                // RowIndex is -1 when the click is not on a row; only real rows open the menu.
                if (cellIndex > -1)
                {
                    ItemIndexClickedOn = cellIndex;
                    // CreateContextMenu stores this item in cmsResult.Tag, and the menu handlers
                    // read that Tag, so the build must happen before Show.
                    CreateContextMenu(cImageFileInfo);
                    // Adds an Opening handler that leaves the menu open, in contrast to the
                    // cancelling handler added on column right-clicks.
                    cmsResult.Opening += delegate (object s, CancelEventArgs args)
                    {
                        args.Cancel = false;
                    };
                    // e.Location is relative to the list, so the list is passed as the control the
                    // point refers to.
                    cmsResult.Show(ObjectListView1, e.Location);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and no menu is shown.
                cGlobalSettings.oLogger.WriteLogException("objObjectListView1_CellRightClick", ex, false);
            }
        }

        /// <summary>
        /// Rebuilds the whole menu on each call, so captions reflect the clicked file (extension,
        /// file name, group number), its lock state and the number of selected rows. Every item
        /// gets its caption from a resource key and a click handler from this class. Submenus are
        /// filled with DropDownItems.AddRange before the top-level items are added.
        /// </summary>
        private void CreateContextMenu(cImageFileInfo cfileItem)
        {
            try
            {
                // Clearing first stops items from the previous right-click from piling up.
                cmsResult.Items.Clear();
                // The hand-off to every click handler. They return early when it is not a
                // cImageFileInfo, or use it directly.
                cmsResult.Tag = cfileItem;
                ToolStripMenuItem markFilesAsMenu = new ToolStripMenuItem(cResourceManager.LoadString("bmiMarkFilesAs"));
                ToolStripMenuItem autoMarkItem = new ToolStripMenuItem(cResourceManager.LoadString("hdrMarkProtectedFolder"));
                autoMarkItem.Click += objAutoMarkToolStripMenuItem_Click;
                ToolStripMenuItem selectionAssistantItem = new ToolStripMenuItem(cResourceManager.LoadString("txtNotDuplicatePhoto"));
                selectionAssistantItem.Click += objSelectionAssistantToolStripMenuItem_Click;
                ToolStripSeparator separator1 = new ToolStripSeparator();
                markFilesAsMenu.DropDownItems.AddRange(new ToolStripItem[] { autoMarkItem, selectionAssistantItem });
                ToolStripMenuItem markMenu = new ToolStripMenuItem(cResourceManager.LoadString("sfmiMarkPhotoFolder"));
                // Path.GetExtension keeps the dot, so for "D:\\a\\b.jpg" the caption is formatted
                // with ".jpg". The extension mark and unmark handlers recompute the same value
                // from the Tag.
                ToolStripMenuItem markExtensionItem = new ToolStripMenuItem(string.Format(cResourceManager.LoadString("sfmiMarkExtensions"), Path.GetExtension(cfileItem.fileItem.FullPath)));
                markExtensionItem.Click += objMarkExtensionToolStripMenuItem_Click;
                ToolStripMenuItem markFolderItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiMarkFolderContents"));
                markFolderItem.Click += objMarkSelectedToolStripMenuItem_Click;
                ToolStripMenuItem markFolderTreeItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiMarkFolderTreeContents"));
                markFolderTreeItem.Click += objMarkSelectedToolStripMenuItem_Click1;
                ToolStripSeparator markSeparator = new ToolStripSeparator();
                ToolStripMenuItem markElsewhereItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiMarkFilesThatDoNotBelongToThisFolder"));
                markElsewhereItem.Click += objMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click;
                markMenu.DropDownItems.AddRange(new ToolStripItem[] { markExtensionItem, markFolderItem, markFolderTreeItem, markSeparator, markElsewhereItem });
                // The file name is shown in the caption, so the user sees which single file will
                // be marked.
                ToolStripMenuItem markFileItem = new ToolStripMenuItem(string.Format(cResourceManager.LoadString("sfmiMarkFile"), cfileItem.fileItem.FileName));
                markFileItem.Click += objMarkThisFileToolStripMenuItem_Click;
                // A locked file cannot be marked by itself.
                markFileItem.Enabled = !cfileItem.isLocked;
                ToolStripSeparator separator2 = new ToolStripSeparator();
                ToolStripMenuItem unmarkMenu = new ToolStripMenuItem(cResourceManager.LoadString("hdrUnmarkPhotoFiles"));
                ToolStripMenuItem unmarkExtensionItem = new ToolStripMenuItem(string.Format(cResourceManager.LoadString("sfmiUnMarkExtensions"), Path.GetExtension(cfileItem.fileItem.FullPath)));
                unmarkExtensionItem.Click += objUnMarkExtensionToolStripMenuItem_Click;
                ToolStripMenuItem unmarkFolderItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiUnmarkFolderContents"));
                unmarkFolderItem.Click += objUnMarkSelectedToolStripMenuItem_Click;
                ToolStripMenuItem unmarkFolderTreeItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiUnmarkFolderTreeContents"));
                unmarkFolderTreeItem.Click += objUnMarkSelectedToolStripMenuItem_Click1;
                ToolStripSeparator unmarkSeparator = new ToolStripSeparator();
                ToolStripMenuItem unmarkElsewhereItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiUnmarkFolderElsewhereContents"));
                unmarkElsewhereItem.Click += objUnMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click;
                unmarkMenu.DropDownItems.AddRange(new ToolStripItem[] { unmarkExtensionItem, unmarkFolderItem, unmarkFolderTreeItem, unmarkSeparator, unmarkElsewhereItem });
                ToolStripMenuItem unmarkFileItem = new ToolStripMenuItem(string.Format(cResourceManager.LoadString("sfmiUnmarkThisFile"), cfileItem.fileItem.FileName));
                unmarkFileItem.Click += objUnMarkThisFileToolStripMenuItem_Click;
                ToolStripMenuItem unmarkAllItem = new ToolStripMenuItem(cResourceManager.LoadString("bmiUnMarkAllPhotos"));
                unmarkAllItem.Click += tsmiUnmarkAll_Click;
                ToolStripSeparator separator3 = new ToolStripSeparator();
                ToolStripMenuItem autoMarkAllItem = new ToolStripMenuItem(cResourceManager.LoadString("txtAutoMark"));
                autoMarkAllItem.Click += objAutomarkAllGroupsToolStripMenuItem_Click;
                // Caption carries the group number that objFilterToolStripMenuItem_Click will
                // filter to.
                ToolStripMenuItem filterGroupItem = new ToolStripMenuItem(string.Format(cResourceManager.LoadString("lblClickToFilterGroup"), cfileItem.groupNumber));
                filterGroupItem.Click += objFilterToolStripMenuItem_Click;
                ToolStripMenuItem showAllGroupsItem = new ToolStripMenuItem(cResourceManager.LoadString("lblShowALlGroups"));
                showAllGroupsItem.Click += objShowAllGroupsToolStripMenuItem_Click;
                ToolStripSeparator separator4 = new ToolStripSeparator();
                ToolStripMenuItem openFileItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiOpenFile"));
                openFileItem.Click += objHighlightFileToolStripMenuItem_Click;
                ToolStripMenuItem showInExplorerItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiOpenFileLocation"));
                showInExplorerItem.Click += objPreviewFileToolStripMenuItem_Click;
                ToolStripMenuItem propertiesItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiFileProperties"));
                propertiesItem.Click += objFilePropertiesToolStripMenuItem_Click;
                ToolStripSeparator separator5 = new ToolStripSeparator();
                // The caption picks lock or unlock from the clicked file's state, and singular or
                // plural from the selection size. Whichever is shown, the handler toggles the
                // clicked file and applies its new state to the whole selection.
                ToolStripMenuItem lockItem = new ToolStripMenuItem(cfileItem.isLocked ? (((ListView)ObjectListView1).SelectedIndices.Count > 1 ? cResourceManager.LoadString("sfmiUnlockSelectedFiles") : cResourceManager.LoadString("sfmiUnlockThisFile")) : (((ListView)ObjectListView1).SelectedIndices.Count > 1 ? cResourceManager.LoadString("Lock_Selected_Files") : cResourceManager.LoadString("sfmiLockThisFile")));
                lockItem.Click += objLockedToolStripMenuItem_Click;
                ToolStripMenuItem protectMenu = new ToolStripMenuItem(cResourceManager.LoadString("sfmiMarkFavorites"));
                ToolStripMenuItem protectParentItem = new ToolStripMenuItem(cResourceManager.LoadString("Fav_Select_Do"));
                protectParentItem.Click += objProtectParentFolderToolStripMenuItem_Click;
                ToolStripMenuItem protectFolderItem = new ToolStripMenuItem(cResourceManager.LoadString("txtUnmarkFavorite"));
                protectFolderItem.Click += objProtectedToolStripMenuItem_Click_1;
                ToolStripSeparator separator6 = new ToolStripSeparator();
                // Picks one of two resource keys by whether more than one row is selected. The
                // handler always works on the selected file keys.
                ToolStripMenuItem notInGroupItem = new ToolStripMenuItem(((ListView)ObjectListView1).SelectedIndices.Count > 1 ? cResourceManager.LoadString("Fav_Select_UnDo") : cResourceManager.LoadString("Fav_Select_Undo"));
                notInGroupItem.Click += objCompareGroups_Click;
                ToolStripMenuItem compareGroupsItem = new ToolStripMenuItem(cResourceManager.LoadString("sfmiCompareGroups"));
                compareGroupsItem.Click += bmiCompareGroups_Click;
                // Comparing needs at least two distinct group numbers among the selected rows.
                // This is computed now, so the state reflects the selection at right-click time.
                compareGroupsItem.Enabled = GetDistinctGroupsSelected().Count > 1;
                protectMenu.DropDownItems.AddRange(new ToolStripItem[] { protectParentItem, protectFolderItem });
                // The two layouts are identical except for one slot. With a filter active it
                // offers "show all groups"; otherwise it offers "filter to this group" with the
                // group number in the caption.
                if (!string.IsNullOrEmpty(queryFilters))
                {
                    cmsResult.Items.AddRange(new ToolStripItem[]
                    {
                        markFilesAsMenu, separator1, markMenu, markFileItem, separator2, unmarkMenu, unmarkFileItem, unmarkAllItem, separator3, protectMenu, lockItem,
                        separator5, autoMarkAllItem, showAllGroupsItem, separator4, notInGroupItem, compareGroupsItem, separator6, openFileItem, showInExplorerItem, propertiesItem
                    });
                }
                else
                {
                    cmsResult.Items.AddRange(new ToolStripItem[]
                    {
                        markFilesAsMenu, separator1, markMenu, markFileItem, separator2, unmarkMenu, unmarkFileItem, unmarkAllItem, separator3, protectMenu, lockItem,
                        separator5, autoMarkAllItem, filterGroupItem, separator4, notInGroupItem, compareGroupsItem, separator6, openFileItem, showInExplorerItem, propertiesItem
                    });
                }
            }
            catch (Exception ex)
            {
                // Items are added only at the end, so an exception before the final AddRange
                // leaves the menu cleared.
                cGlobalSettings.oLogger.WriteLog(string.Format("-CreateContextMenu-:{0}", ex.Message), false);
            }
        }

        /// <summary>
        /// Toggles the clicked file's lock and applies the same new state to every selected file
        /// row. The in-memory flags in cGlobal.listImageFileInfo (indexed by file key) and the
        /// options list LockedItems are updated first. Then LockUnLockFiles gets 1 for lock or 0
        /// for unlock together with the keys, counts are refreshed for the current filter, and the
        /// rows are rebuilt sorted.
        /// </summary>
        private void objLockedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<int> list = null;
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                // Created on first use; the Contains checks below keep each key in it at most
                // once.
                if (AppForms.oOptions.LockedItems == null)
                {
                    AppForms.oOptions.LockedItems = new List<int>();
                }
                cImageFileInfo clickedItem = cmsResult.Tag as cImageFileInfo;
                // The clicked file's new state decides the state for the whole selection, even
                // when the selected files start out mixed.
                if (clickedItem.isLocked)
                {
                    clickedItem.isLocked = false;
                    if (AppForms.oOptions.LockedItems.Contains(clickedItem.key))
                    {
                        AppForms.oOptions.LockedItems.Remove(clickedItem.key);
                    }
                }
                else
                {
                    clickedItem.isLocked = true;
                    if (!AppForms.oOptions.LockedItems.Contains(clickedItem.key))
                    {
                        AppForms.oOptions.LockedItems.Add(clickedItem.key);
                    }
                }
                // The clicked row is normally part of this selection, because CellRightClick adds
                // it when it is outside.
                list = GetListViewSelectedIndicesKeys();
                foreach (int item in list)
                {
                    if (clickedItem.isLocked)
                    {
                        // Locking also clears the mark, so a file is never left both locked and
                        // marked.
                        cGlobal.listImageFileInfo[item].isMark = false;
                        cGlobal.listImageFileInfo[item].isLocked = true;
                        if (!AppForms.oOptions.LockedItems.Contains(item))
                        {
                            AppForms.oOptions.LockedItems.Add(item);
                        }
                    }
                    else
                    {
                        cGlobal.listImageFileInfo[item].isLocked = false;
                        if (AppForms.oOptions.LockedItems.Contains(item))
                        {
                            AppForms.oOptions.LockedItems.Remove(item);
                        }
                    }
                }
                // Runs only after every in-memory flag and LockedItems entry is set, and before
                // the counts and the rebuild.
                SelectionAssistant.LockUnLockFiles(clickedItem.isLocked ? 1 : 0, list);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                // Not under a lock held here; RefreshResults takes RefreshResultsLock itself.
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objLockedToolStripMenuItem_Click", ex, false);
            }
        }

        /// <summary>
        /// Runs the "does not belong to this group" marking for the selected file keys on a
        /// background task, so the UI thread is not blocked. The task then calls the result form's
        /// group-created handler with 0.99 and false, and finally UpdateDBFromList(true).
        /// </summary>
        private void objCompareGroups_Click(object sender, EventArgs e)
        {
            List<int> list = null;
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                list = GetListViewSelectedIndicesKeys();
                // No file rows selected (only headers or footers, or nothing) means nothing to do.
                if (list.Count <= 0)
                {
                    return;
                }
                // The key list is passed as the task's state object and cast back inside. Nothing
                // waits on the task, so its exceptions are logged inside it.
                Task.Factory.StartNew(delegate (object ids)
                {
                    try
                    {
                        SelectionAssistant.MarkSongsDoesNotBelongToThisGroup((List<int>)ids);
                        AppForms.oOptions.oResult.objScanPhotos_onGroupCreated(0.99f, false);
                        SelectionAssistant.UpdateDBFromList(true);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("uCResultObjectViewList_Task.Run : objCompareGroups_Click", ex, false);
                    }
                }, list);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objCompareGroups_Click", ex, false);
            }
        }

        /// <summary>
        /// Translates selected row indexes into file keys. Objects is copied into an ArrayList, so
        /// each index from SelectedIndices addresses the same row in the flattened list. Header and
        /// footer rows are skipped, so selecting a whole group including its header yields only the
        /// file keys. Returns an empty list when nothing is selected, and the keys gathered so far
        /// when an exception stops the loop.
        /// </summary>
        public List<int> GetListViewSelectedIndicesKeys()
        {
            List<int> list = null;
            ArrayList objects = null;
            try
            {
                list = new List<int>();
                objects = ObjectListView.EnumerableToArray(((ObjectListView)ObjectListView1).Objects, false);
                foreach (int selectedIndex in ((ListView)ObjectListView1).SelectedIndices)
                {
                    cImageFileInfo fileInfo = (cImageFileInfo)objects[selectedIndex];
                    if (fileInfo.itemtype != -2 && fileInfo.itemtype != -1 && fileInfo != null)
                    {
                        list.Add(fileInfo.key);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetListViewSelectedIndicesKeys", ex, false);
            }
            finally
            {
                objects = null;
            }
            return list;
        }

        /// <summary>
        /// Opens the selection assistant, passing 2.
        /// </summary>
        private void objSelectionAssistantToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.ShowSelectionAssistant(2);
        }

        /// <summary>
        /// Calls GetProtectedFolderExcludeQuery before the header's auto-mark button handler, the
        /// same order objAutomarkAllGroupsToolStripMenuItem_Click uses before UpdateGroupMarks.
        /// </summary>
        private void objAutoMarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionAssistant.GetProtectedFolderExcludeQuery();
            AppForms.oOptions.oResult.oDuplicateHeader.btn_autoMark_Click(this, null);
        }

        /// <summary>
        /// Adds a protected folder derived from the clicked file's folderPath, on a new thread. The
        /// item is copied into a local first, so a later right-click changing cmsResult.Tag does
        /// not change what the thread works on.
        /// </summary>
        private void objProtectedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                new Thread(delegate ()
                {
                    // Directory.GetParent returns null for a root such as "C:\\". A root folder is
                    // added as itself with a backslash appended.
                    if (Directory.GetParent(cImageFileInfo.folderPath) == null)
                    {
                        AppForms.oOptions.oFormMarkFiles.addProtectedFolder(cImageFileInfo.folderPath + "\\", 1, true);
                        return;
                    }
                    // Otherwise the parent is used. For example, Path.GetDirectoryName on
                    // "D:\\Photos\\2019" gives "D:\\Photos". The result goes through AddBackSlash,
                    // ToLower and Trim before being added with 1 and true, as in the root case.
                    string text = FileFunctions.AddBackSlash(Path.GetDirectoryName(FileFunctions.RemoveEndBackSlash(cImageFileInfo.folderPath))).ToLower().Trim();
                    AppForms.oOptions.oFormMarkFiles.addProtectedFolder(text, 1, true);
                }).Start();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("mainForm objMarkFolderAsProtectedToolStripMenuItem_Click", ex, false);
            }
        }

        /// <summary>
        /// The same addProtectedFolder call with 1 and true, but run on the UI thread. It takes
        /// Path.GetDirectoryName of folderPath as it stands, then applies AddBackSlash, ToLower and
        /// Trim.
        /// </summary>
        private void objProtectParentFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
            {
                return;
            }
            string parentFolder = FileFunctions.AddBackSlash(Path.GetDirectoryName((cmsResult.Tag as cImageFileInfo).folderPath)).ToLower().Trim();
            AppForms.oOptions.oFormMarkFiles.addProtectedFolder(parentFolder, 1, true);
        }

        /// <summary>
        /// Shows the clicked file in Explorer, falling back to its folder, and finally to a message
        /// when neither exists.
        /// </summary>
        private void objPreviewFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                string directoryName = Path.GetDirectoryName(cImageFileInfo.fileItem.FullPath);
                // Explorer's /Select switch opens the containing folder with the file highlighted.
                // The quotes keep a path with spaces as one argument.
                if (File.Exists(cImageFileInfo.fileItem.FullPath))
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "explorer.exe",
                        UseShellExecute = true,
                        Verb = "open",
                        Arguments = $"/Select,\"{cImageFileInfo.fileItem.FullPath}\""
                    });
                }
                else if (Directory.Exists(directoryName))
                {
                    // The file is gone but its folder still exists, so the folder is opened
                    // through the shell.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = directoryName,
                        UseShellExecute = true,
                        Verb = "open"
                    });
                }
                else
                {
                    // Neither the file nor its folder exists, so the user is told the file was not
                    // found.
                    MessageBoxEx.Show(cResourceManager.LoadString("msgFileNotFound"), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objHighlightFileToolStripMenuItem_Click1", ex, false);
            }
        }

        /// <summary>
        /// Opens the clicked file with its associated program by starting the file path through the
        /// shell. It needs both a file row in Tag and a recorded right-click index; a missing file
        /// is skipped without a message.
        /// </summary>
        private void objHighlightFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo) || ItemIndexClickedOn <= -1)
                {
                    return;
                }
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                if (File.Exists(cImageFileInfo.fileItem.FullPath))
                {
                    Process.Start(cImageFileInfo.fileItem.FullPath);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objHighlightFileToolStripMenuItem_Click", ex, false);
            }
        }

        /// <summary>
        /// Clears both filter fields together, then asks for counts with -1 and rebuilds the rows
        /// without the sort flag. The next menu build then offers "filter this group" again.
        /// </summary>
        private void objShowAllGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DuplicateGroupFileIDFiltered = 0;
                queryFilters = string.Empty;
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(-1);
                RefreshResults(false, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objShowAllGroupsToolStripMenuItem_Click", ex, false);
            }
        }

        /// <summary>
        /// Filters the rows to the clicked file's group.
        /// </summary>
        private void objFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Wait cursor while the counts and rows are rebuilt; the finally block restores
                // the default cursor.
                Cursor.Current = Cursors.WaitCursor;
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                // This is an SQL fragment appended to later queries. For group 5 it reads " AND
                // GroupNumber = 5 ", using the column name from the enum.
                queryFilters = string.Format(" AND {0} = {1} ", SqliteEnums.DupImageFileLogColumnsName.GroupNumber, cImageFileInfo.groupNumber);
                // Stored as a number as well, because BindData compares it with each row's group
                // text and the marking calls take it. BindData needs both fields set to filter.
                DuplicateGroupFileIDFiltered = cImageFileInfo.groupNumber;
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                RefreshResults(false, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objFilterToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Re-runs automatic marking for the current filter scope. Under the write lock it builds
        /// the protected-folder query, recomputes group marks, writes the marks to the database and
        /// updates the counts. The lock is released in a finally block before RefreshResults,
        /// because RefreshResults enters the same non-recursive lock.
        /// </summary>
        private void objAutomarkAllGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        SelectionAssistant.GetProtectedFolderExcludeQuery();
                        cGlobal.ProtectedFolderIds.Distinct();
                        DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                        SelectionAssistant.UpdateDBFromList(false);
                        SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objAutomarkAllGroupsToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    // Also reached when the marking steps throw, so a failure never leaves the
                    // lock held for the following refresh.
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objAutomarkAllGroupsToolStripMenuItem_Click : objAutomarkAllGroupsToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // Cleared in finally, so it is reset after every run, including failed ones.
                cGlobal.ProtectedFolderIds = null;
            }
        }

        /// <summary>
        /// Delegates to the header's unmark-all button handler, with this control as sender and no
        /// event args.
        /// </summary>
        public void tsmiUnmarkAll_Click(object sender, EventArgs e)
        {
            AppForms.oOptions.oResult.oDuplicateHeader.btn_unMarkAll_Click(this, null);
        }

        private void objUnMarkThisFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unmarks (0) the files that duplicate the clicked file's folder elsewhere, scoped to the
        /// current filter, under the write lock. It then releases the lock and rebuilds.
        /// </summary>
        private void objUnMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        // AddBackSlash puts the folder in the same trailing-separator form used by
                        // the other folder actions.
                        SelectionAssistant.MarkUnmarkFilesThatDuplicateThisFolderElseWhere(0, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objUnMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                // Outside the inner try/finally, so the lock is already released when
                // RefreshResults enters it.
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objUnMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unmarks (0) the files in the clicked file's folder tree, scoped to the current filter,
        /// under the write lock. It then releases the lock and rebuilds.
        /// </summary>
        private void objUnMarkSelectedToolStripMenuItem_Click1(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkFilesOfSelectedFolderTree(0, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objUnMarkSelectedToolStripMenuItem_Click1", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objUnMarkSelectedToolStripMenuItem_Click1", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unmarks (0) the files in the clicked file's folder, scoped to the current filter, under
        /// the write lock. It then releases the lock and rebuilds.
        /// </summary>
        private void objUnMarkSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkFilesOfSelectedFolder(0, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objUnMarkSelectedToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objUnMarkSelectedToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unmarks (0) the files with the clicked file's extension, scoped to the current filter,
        /// under the write lock.
        /// </summary>
        private void objUnMarkExtensionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                        // Path.GetExtension includes the dot, so ".png" is passed for "x.png". It
                        // is the same value shown in the menu caption.
                        SelectionAssistant.MarkUnmarkOfSelectedExtension(0, Path.GetExtension(cImageFileInfo.fileItem.FullPath), DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objUnMarkExtensionToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objUnMarkExtensionToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Marks only the clicked file, not the whole selection.
        /// </summary>
        private void objMarkThisFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                // An already-marked file returns before any database write; the finally block
                // still restores the cursor.
                if (cGlobal.listImageFileInfo[cImageFileInfo.key].isMark)
                {
                    return;
                }
                // The database is updated first with 1 for mark, then the in-memory flag. After
                // that, group marks are recomputed and counts refreshed for the current filter.
                // RefreshResultsLock is not held here, so RefreshResults can take it.
                SelectionAssistant.MarkUnmarkFileOfName(1, cImageFileInfo.key, DuplicateGroupFileIDFiltered);
                cGlobal.listImageFileInfo[cImageFileInfo.key].isMark = true;
                DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objMarkThisFileToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Marks (1) the files that duplicate the clicked file's folder elsewhere. Inside the same
        /// write lock it then recomputes group marks and refreshes the counts, and rebuilds after
        /// releasing the lock.
        /// </summary>
        private void objMarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkFilesThatDuplicateThisFolderElseWhere(1, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                        cGlobal.ProtectedFolderIds.Distinct();
                        DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                        SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("MarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("MarkFilesThatDuplicateThisFolderElsewhereToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // Cleared after every run, as in the other marking handlers that end in
                // UpdateGroupMarks.
                cGlobal.ProtectedFolderIds = null;
            }
        }

        /// <summary>
        /// Marks (1) the files in the clicked file's folder tree, then recomputes group marks and
        /// counts. The rows are rebuilt afterwards.
        /// </summary>
        private void objMarkSelectedToolStripMenuItem_Click1(object sender, EventArgs e)
        {
            try
            {
                RefreshResultsLock.EnterWriteLock();
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkFilesOfSelectedFolderTree(1, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                        cGlobal.ProtectedFolderIds.Distinct();
                        DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                        SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objMarkSelectedToolStripMenuItem_Click1", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objMarkSelectedToolStripMenuItem_Click1", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
                PathEx.SafeExitWriteLock(RefreshResultsLock);
            }
        }

        /// <summary>
        /// Marks (1) the files in the clicked file's folder. Group marks and counts are recomputed
        /// inside the write lock, and the lock is released before the rebuild.
        /// </summary>
        private void objMarkSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo fileItem = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkFilesOfSelectedFolder(1, FileFunctions.AddBackSlash(fileItem.folderPath), DuplicateGroupFileIDFiltered);
                        cGlobal.ProtectedFolderIds.Distinct();
                        DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                        SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objMarkSelectedToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objMarkSelectedToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
            }
        }

        /// <summary>
        /// Marks (1) every file with the clicked file's extension in the current filter scope, then
        /// recomputes group marks and counts under the same lock.
        /// </summary>
        private void objMarkExtensionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    try
                    {
                        RefreshResultsLock.EnterWriteLock();
                        cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                        SelectionAssistant.MarkUnmarkOfSelectedExtension(1, Path.GetExtension(cImageFileInfo.fileItem.FullPath), DuplicateGroupFileIDFiltered);
                        cGlobal.ProtectedFolderIds.Distinct();
                        DuplicateMarker.UpdateGroupMarks(DuplicateGroupFileIDFiltered, -1);
                        SelectionAssistant.UpdateAndShowDuplicateCountFromDB(DuplicateGroupFileIDFiltered);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("objMarkExtensionToolStripMenuItem_Click", ex, false);
                    }
                }
                finally
                {
                    PathEx.SafeExitWriteLock(RefreshResultsLock);
                }
                RefreshResults(true, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objMarkExtensionToolStripMenuItem_Click", ex, false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                cGlobal.ProtectedFolderIds = null;
            }
        }

        /// <summary>
        /// Shows the shell properties dialog, but only for a file that still exists on disk.
        /// </summary>
        private void objFilePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmsResult.Tag == null || !(cmsResult.Tag is cImageFileInfo))
                {
                    return;
                }
                cImageFileInfo cImageFileInfo = cmsResult.Tag as cImageFileInfo;
                if (File.Exists(cImageFileInfo.fileItem.FullPath))
                {
                    AppFunctions.ShowFileProperties(cImageFileInfo.fileItem.FullPath);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objFilePropertiesToolStripMenuItem_Click", ex, false);
            }
        }

        /// <summary>
        /// Compares groups against one reference group. The group of the first row in the
        /// SelectedIndices enumeration is the reference, and the other selected rows' groups are
        /// collected, made distinct, and stripped of the reference. For example, selected rows in
        /// groups 3,3,5,7,5 give reference 3, the list [3,5,7,5], distinct [3,5,7], and finally
        /// [5,7].
        /// </summary>
        private void bmiCompareGroups_Click(object sender, EventArgs e)
        {
            List<int> otherGroups = null;
            int firstGroup = -1;
            try
            {
                ArrayList objects = null;
                try
                {
                    try
                    {
                        otherGroups = new List<int>();
                        objects = ObjectListView.EnumerableToArray(((ObjectListView)ObjectListView1).Objects, false);
                        foreach (int selectedIndex in ((ListView)ObjectListView1).SelectedIndices)
                        {
                            // Header and footer rows are not skipped here. They carry their own
                            // group's number, so they add no extra group.
                            cImageFileInfo fileInfo = (cImageFileInfo)objects[selectedIndex];
                            if (fileInfo != null)
                            {
                                if (firstGroup == -1)
                                {
                                    firstGroup = fileInfo.groupNumber;
                                }
                                else
                                {
                                    otherGroups.Add(fileInfo.groupNumber);
                                }
                            }
                        }
                        otherGroups = otherGroups.Distinct().ToList();
                        // The reference group also shows up in the list when several of its rows
                        // are selected, so it is removed to avoid comparing a group with itself.
                        if (otherGroups.Contains(firstGroup))
                        {
                            otherGroups.Remove(firstGroup);
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("bmiCompareGroups_Click", ex, false);
                    }
                }
                finally
                {
                    objects = null;
                }
                // All selected rows share one group, so there is nothing to compare.
                if (otherGroups.Count <= 0)
                {
                    return;
                }
                // The group list is passed as state and the reference is captured. The comparison,
                // group refresh and database update run off the UI thread, and their exceptions
                // are logged inside the task.
                Task.Factory.StartNew(delegate (object ids)
                {
                    try
                    {
                        DuplicateMarker.CompareGroups((List<int>)ids, firstGroup);
                        AppForms.oOptions.oResult.objScanPhotos_onGroupCreated(0.99f, false);
                        SelectionAssistant.UpdateDBFromList(true);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("uCResultObjectViewList_Task.Run : bmiCompareGroups_Click", ex, false);
                    }
                }, otherGroups);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("bmiCompareGroups_Click", ex, false);
            }
        }

        /// <summary>
        /// Returns the distinct group numbers of the selected rows. Header and footer rows are
        /// included, since they carry their group's number. Rows in groups 2,2,5 give [2,5].
        /// CreateContextMenu enables "compare groups" only when there are at least two.
        /// </summary>
        public List<int> GetDistinctGroupsSelected()
        {
            List<int> list = null;
            ArrayList objects = null;
            try
            {
                list = new List<int>();
                objects = ObjectListView.EnumerableToArray(((ObjectListView)ObjectListView1).Objects, false);
                foreach (int selectedIndex in ((ListView)ObjectListView1).SelectedIndices)
                {
                    cImageFileInfo fileInfo = (cImageFileInfo)objects[selectedIndex];
                    if (fileInfo != null)
                    {
                        list.Add(fileInfo.groupNumber);
                    }
                }
                list = list.Distinct().ToList();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetDistinctGroupsSelected", ex, false);
            }
            finally
            {
                objects = null;
            }
            return list;
        }

        /// <summary>
        /// Cancels the edit when the list has no rows.
        /// </summary>
        private void objSetAlbumNameTextBoxCell_CellEditValidating(object sender, CancelEventArgs e)
        {
            if (((ObjectListView)ObjectListView1).Items.Count == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rebuild entry point that passes a column name and sort order through and sets
        /// bSortResult to true. The write lock is held for the whole bind, and a garbage collection
        /// is forced after each rebuild.
        /// </summary>
        public void RefreshResults(string ColumnName, SortOrder sortOrder, bool bUpdateCheckBoxStateOnly = false)
        {
            try
            {
                RefreshResultsLock.EnterWriteLock();
                BindData(ColumnName, sortOrder, true, bUpdateCheckBoxStateOnly, true);
                GC.Collect();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RefreshResults -> Sorted -> SortOrder -> Data ", ex, false);
            }
            finally
            {
                PathEx.SafeExitWriteLock(RefreshResultsLock);
            }
        }

        /// <summary>
        /// Parameterless-sort rebuild used by the menu handlers; each of them calls it only after
        /// releasing its own hold on RefreshResultsLock.
        /// </summary>
        public void RefreshResults(bool bSortResult = false, bool bUpdateCheckBoxStateOnly = false)
        {
            try
            {
                RefreshResultsLock.EnterWriteLock();
                BindData(string.Empty, SortOrder.None, true, bUpdateCheckBoxStateOnly, bSortResult);
                GC.Collect();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RefreshResults", ex, false);
            }
            finally
            {
                PathEx.SafeExitWriteLock(RefreshResultsLock);
            }
        }

        /// <summary>
        /// Rebuilds the rows. It first sets the column layout for the current view, optionally
        /// clears the old rows, and then builds the flattened header/file/footer list inside the
        /// delegate passed to UIThread. Callers in this class reach it through RefreshResults,
        /// which holds RefreshResultsLock around it.
        /// </summary>
        public void BindData(string olvColumnName, SortOrder sortBy, bool bClearPreviousResults = true, bool bUpdateCheckBoxStateOnly = false, bool bSortResult = false)
        {
            try
            {
                // Album view hides columns 3, 4, 7, 8 and 9 by zero width and relabels columns 2
                // and 3 as artist and album. Other views restore the widths 400, 69, 90, 90, 90
                // and the file labels. Both branches set every value they touch, because the
                // layout persists between calls.
                if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.AlbumView)
                {
                    ((ObjectListView)ObjectListView1).Columns[8].Width = 0;
                    ((ObjectListView)ObjectListView1).Columns[9].Width = 0;
                    ((ObjectListView)ObjectListView1).Columns[3].Width = 0;
                    ((ObjectListView)ObjectListView1).Columns[4].Width = 0;
                    ((ObjectListView)ObjectListView1).Columns[7].Width = 0;
                    ((ObjectListView)ObjectListView1).Columns[2].Text = cResourceManager.LoadString("lblArtist");
                    ((ObjectListView)ObjectListView1).Columns[3].Text = cResourceManager.LoadString("lblAlbum");
                }
                else
                {
                    ((ObjectListView)ObjectListView1).Columns[8].Width = 90;
                    ((ObjectListView)ObjectListView1).Columns[9].Width = 90;
                    ((ObjectListView)ObjectListView1).Columns[3].Width = 400;
                    ((ObjectListView)ObjectListView1).Columns[4].Width = 69;
                    ((ObjectListView)ObjectListView1).Columns[7].Width = 90;
                    ((ObjectListView)ObjectListView1).Columns[2].Text = cResourceManager.LoadString("lblFileName");
                    ((ObjectListView)ObjectListView1).Columns[3].Text = cResourceManager.LoadString("lblLocation");
                }
                ((ObjectListView)ObjectListView1).RebuildColumns();
                // For a checkbox-only refresh the old rows stay until the new data source below
                // replaces them.
                if (!bUpdateCheckBoxStateOnly)
                {
                    ClearResults();
                }
                GC.Collect();
                ((Control)ObjectListView1).UIThread((Action)delegate
                {
                    // Flattened output: one header, the group's file rows, and one footer per
                    // group, in display order.
                    List<cImageFileInfo> resultItems = new List<cImageFileInfo>();
                    IEnumerable<ImageListViewItem> items = null;
                    if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.DuplicateView)
                    {
                        // The rows show the marks of the duplicate table, where the marking wrote them.
                        SelectionAssistant.UpdateListFromDB();
                        // Unfiltered duplicate rows are ordered by the integer value of the group,
                        // so "10" comes after "9" instead of after "1".
                        if (string.IsNullOrEmpty(queryFilters) || DuplicateGroupFileIDFiltered <= 0)
                        {
                            items = from m in cGlobal.ImageItemsList
                                    orderby Convert.ToInt32(m.@group)
                                    select m;
                        }
                        else
                        {
                            // Group values are strings, so the filter number is converted for the
                            // comparison: filter 5 keeps items whose group is "5".
                            items = cGlobal.ImageItemsList.Where((ImageListViewItem b) => b.group == DuplicateGroupFileIDFiltered.ToString());
                        }
                    }
                    else if (AppForms.oOptions.oResult.oResultHeader.filterItems && cGlobal.SearchResultItemList != null)
                    {
                        // Search results are used only when the header's filter flag is on and a
                        // result list exists; otherwise all image items are shown.
                        items = cGlobal.SearchResultItemList;
                    }
                    else
                    {
                        items = cGlobal.ImageItemsList;
                    }
                    // GroupBy keeps groups in the order their first item appears, so the ordering
                    // chosen above carries through.
                    IEnumerable<IGrouping<string, ImageListViewItem>> groups = items.GroupBy((ImageListViewItem x) => x.group);
                    // An empty source leaves the data source untouched. If ClearResults ran above,
                    // the list stays empty.
                    if (groups.Count() >= 1)
                    {
                        // num is the 1-based position of the next row and is incremented for every
                        // header, file and footer. For a first group of 3 files: the header gets
                        // 1, the files 2 to 4, the footer 5, and num ends at 6, one past
                        // resultItems.Count.
                        int num = 1;
                        foreach (IGrouping<string, ImageListViewItem> group in groups)
                        {
                            bool isFirst = true;
                            List<cImageFileInfo> groupItems = new List<cImageFileInfo>();
                            foreach (ImageListViewItem imageItem in group)
                            {
                                if (isFirst)
                                {
                                    // Synthetic header for the group. An empty group string maps
                                    // to 0, and PhotoCountInGroup counts the group's items.
                                    cImageFileInfo header = new cImageFileInfo
                                    {
                                        groupNumber = ((imageItem.group == string.Empty) ? 0 : Convert.ToInt32(imageItem.group)),
                                        itemnumber = num,
                                        itemtype = -2,
                                        PhotoCountInGroup = group.Count(),
                                        fileItem = { LastWriteTime = imageItem.DateModified },
                                        groupTextLeft = imageItem.groupTextLeft,
                                        groupTextRight = imageItem.groupTextRight
                                    };
                                    isFirst = false;
                                    resultItems.Add(header);
                                    num++;
                                }
                                cImageFileInfo fileInfo = new cImageFileInfo();
                                // With no global info list, or when album or favourite images are
                                // shown, a fresh object is built from the list item. Otherwise the
                                // shared object in cGlobal.listImageFileInfo is reused, so the
                                // assignments after this block also change that shared object.
                                if (cGlobal.listImageFileInfo == null || AppForms.oOptions.oOptionsTree.IsAlbumOrFavImages())
                                {
                                    fileInfo.groupNumber = ((imageItem.group == string.Empty) ? 0 : Convert.ToInt32(imageItem.group));
                                    fileInfo.key = Convert.ToInt32(imageItem.Tag);
                                    // When the item has an album name it replaces the file name.
                                    // Double-click in album view relies on this field.
                                    fileInfo.fileItem.FileName = ((imageItem.AlbumName == null) ? Path.GetFileName(imageItem.FileName) : imageItem.AlbumName);
                                    fileInfo.fileItem.FullPath = imageItem.FileName;
                                    fileInfo.fileSizeWithUnit = AppFunctions.StrFormatByteSize(imageItem.FileSize);
                                    fileInfo.fileItem.CreationTime = imageItem.DateCreated;
                                    fileInfo.fileItem.LastWriteTime = imageItem.DateModified;
                                    // For "photo.jpg" this gives "JPG TYPE FILE"; an item with no
                                    // file name gets an empty type.
                                    fileInfo.Filetype = ((imageItem.FileName != null) ? (Path.GetExtension(imageItem.FileName).ToUpper().Replace(".", "") + " TYPE FILE") : string.Empty);
                                    // The checkbox column is bound to isMark, so the item's
                                    // checked state becomes the row's checkbox. A disabled item
                                    // shows as locked.
                                    fileInfo.isMark = imageItem.Checked;
                                    fileInfo.isLocked = !imageItem.Enabled;
                                }
                                else
                                {
                                    fileInfo = cGlobal.listImageFileInfo[Convert.ToInt32(imageItem.Tag)];
                                }
                                fileInfo.isFavorite = imageItem.favourite;
                                fileInfo.itemtype = 0;
                                fileInfo.itemnumber = num;
                                groupItems.Add(fileInfo);
                                num++;
                            }
                            // SortImageList returns a deferred LINQ query over groupItems.
                            // AddRange enumerates it right here, which must happen before
                            // groupItems is cleared on the next lines, or the group would be added
                            // empty.
                            resultItems.AddRange(SortImageList(groupItems));
                            if (groupItems != null)
                            {
                                groupItems.Clear();
                                groupItems = null;
                            }
                            cImageFileInfo footer = new cImageFileInfo();
                            // num - 2 is the index of the last file row just added. After a first
                            // group of 3 files, num is 5 and index 3 is its last file, so the
                            // footer gets that file's group number.
                            footer.groupNumber = resultItems[num - 2].groupNumber;
                            footer.itemnumber = num;
                            footer.itemtype = -1;
                            resultItems.Add(footer);
                            num++;
                        }
                        // A new data source is built over the finished list on each rebuild; the
                        // list itself is not shared with the previous source.
                        ObjectListView1.VirtualListDataSource = new ImageFileVirtualListDataSource(ObjectListView1, resultItems);
                        // More than one row is required because the fallback below selects index
                        // 1.
                        if (((ObjectListView)ObjectListView1).Items.Count > 1)
                        {
                            ((ObjectListView)ObjectListView1).SelectedObjects.Clear();
                            // Every checked file row is selected, so the selection mirrors the
                            // marks after a rebuild.
                            for (int i = 0; i < ((ObjectListView)ObjectListView1).Items.Count; i++)
                            {
                                cImageFileInfo rowItem = (cImageFileInfo)((OLVListItem)((ObjectListView)ObjectListView1).Items[i]).RowObject;
                                if (rowItem.itemtype == 0 && ((ObjectListView)ObjectListView1).Items[i].Checked)
                                {
                                    ((ObjectListView)ObjectListView1).Items[i].Selected = true;
                                }
                            }
                            // With nothing checked, index 1 is selected: the first file row of the
                            // first group, since index 0 is always a header.
                            if (((ObjectListView)ObjectListView1).SelectedObjects.Count < 1)
                            {
                                ((ObjectListView)ObjectListView1).Items[1].Selected = true;
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("@@~BindData~", ex, false);
            }
        }

        /// <summary>
        /// Orders one group's rows by the global sort choice. Without ReverseSorted the order is
        /// descending (newest, largest, or last name first); with it, ascending. Any other sort
        /// value leaves the order unchanged. m_Path orders by fileItem.FileName. The result is
        /// deferred, so callers must enumerate it before changing the source list.
        /// </summary>
        public IEnumerable<cImageFileInfo> SortImageList(IEnumerable<cImageFileInfo> groupOfImageList)
        {
            switch (cGlobal.SortViewSelected)
            {
                case cClientEnum.eOpenSortMenuItem.m_DateTaken:
                    groupOfImageList = ((!cGlobal.ReverseSorted) ? groupOfImageList.OrderByDescending((cImageFileInfo p) => p.exifInfo.CaptureDate) : groupOfImageList.OrderBy((cImageFileInfo p) => p.exifInfo.CaptureDate));
                    break;
                case cClientEnum.eOpenSortMenuItem.m_DateModified:
                    groupOfImageList = ((!cGlobal.ReverseSorted) ? groupOfImageList.OrderByDescending((cImageFileInfo p) => p.fileItem.LastWriteTime) : groupOfImageList.OrderBy((cImageFileInfo p) => p.fileItem.LastWriteTime));
                    break;
                case cClientEnum.eOpenSortMenuItem.m_Size:
                    groupOfImageList = ((!cGlobal.ReverseSorted) ? groupOfImageList.OrderByDescending((cImageFileInfo p) => p.fileItem.FileSize) : groupOfImageList.OrderBy((cImageFileInfo p) => p.fileItem.FileSize));
                    break;
                case cClientEnum.eOpenSortMenuItem.m_Path:
                    groupOfImageList = ((!cGlobal.ReverseSorted) ? groupOfImageList.OrderByDescending((cImageFileInfo p) => p.fileItem.FileName) : groupOfImageList.OrderBy((cImageFileInfo p) => p.fileItem.FileName));
                    break;
            }
            return groupOfImageList;
        }

        /// <summary>
        /// Swaps in an empty data source on the UI thread, but only when rows exist. Errors from
        /// the swap are swallowed.
        /// </summary>
        public void ClearResults()
        {
            ((Control)this).UIThread((Action)delegate
            {
                if (((ObjectListView)ObjectListView1).Items.Count > 0)
                {
                    try
                    {
                        ObjectListView1.VirtualListDataSource = new ImageFileVirtualListDataSource(ObjectListView1, new List<cImageFileInfo>());
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        public static void OnDoubleClickEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts on the first selected row.
        /// </summary>
        private void objOlvPhotoCollection_DoubleClick(object sender, EventArgs e)
        {
            cImageFileInfo cImageFileInfo = null;
            try
            {
                cImageFileInfo = (cImageFileInfo)((ObjectListView)ObjectListView1).SelectedItem.RowObject;
                // Only file rows react; headers and footers are ignored.
                if (cImageFileInfo.itemtype != 0)
                {
                    return;
                }
                // In album view the key identifies the album, and FileName holds the album name
                // set in BindData, so both are passed to select the album node. Otherwise the full
                // path is opened.
                if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.AlbumView)
                {
                    PhotoOrganizer.ResultViewActions.SelectAlbumNode(cImageFileInfo.key, cImageFileInfo.fileItem.FileName);
                }
                else
                {
                    PhotoOrganizer.ResultViewActions.OpenFile(cImageFileInfo.fileItem.FullPath);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objOlvPhotoCollection_DoubleClick", ex, false);
            }
            finally
            {
                cImageFileInfo = null;
            }
        }

        /// <summary>
        /// Draws a pink favourite outline on a hovered file row that is not yet a favourite.
        /// </summary>
        private void objOlvPhotoCollection_ItemHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            try
            {
                // Nothing is drawn while checkboxes are shown or in album view.
                if (AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes || AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.AlbumView)
                {
                    return;
                }
                cImageFileInfo cImageFileInfo = (cImageFileInfo)((OLVListItem)e.Item).RowObject;
                if (cImageFileInfo.isFavorite)
                {
                    return;
                }
                // Drawn straight onto the control at the row's left edge, 20 by 20 pixels, outside
                // the renderer, so the next repaint of that row removes it.
                if (cImageFileInfo.itemtype == 0)
                {
                    ((Control)ObjectListView1).CreateGraphics().DrawImage(Resources.Fav_outline_pink, 0, e.Item.Bounds.Y, 20, 20);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("objOlvPhotoCollection_ItemHover", ex, false);
            }
        }

        /// <summary>
        /// Takes focus when the mouse enters, unless a cell is being edited or the list already has
        /// focus.
        /// </summary>
        private void objOlvPhotoCollection_MouseEnter(object sender, EventArgs e)
        {
            if (!((ObjectListView)ObjectListView1).IsCellEditing && !((Control)ObjectListView1).Focused)
            {
                ((Control)ObjectListView1).Focus();
            }
        }

        /// <summary>
        /// Renames an album after its cell is edited. The new name is made unique against
        /// cGlobal.listAlbums and then written to the in-memory album, the database and the tree
        /// node, in that order.
        /// </summary>
        private void objOlvPhotoCollection_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            try
            {
                string sNewName = Convert.ToString(e.NewValue);
                string sAlbumName = sNewName;
                // An empty name restores the old value and saves nothing.
                if (string.IsNullOrEmpty(sNewName))
                {
                    e.NewValue = e.Value;
                    return;
                }
                // Names equal after trimming are treated as unchanged, so "Trip " over "Trip"
                // writes nothing.
                if (string.Compare(((object)e.Value).ToString().Trim(), ((object)e.NewValue).ToString().Trim()) == 0)
                {
                    return;
                }
                // The row's key is the album id, so it stays 0 for any other row object.
                int albumID = 0;
                if (e.RowObject is cImageFileInfo)
                {
                    cImageFileInfo cImageFileInfo = (cImageFileInfo)e.RowObject;
                    albumID = cImageFileInfo.key;
                }
                // The uniqueness check runs before any write, so all three stores get the same
                // final name.
                sAlbumName = AppFunctions.CreateUniqueAlbumName(sAlbumName, 0, cGlobal.listAlbums);
                if (cGlobal.listAlbums.Where((cAlbum x) => x.AlbumId == albumID).Count() > 0)
                {
                    cGlobal.listAlbums.Where((cAlbum x) => x.AlbumId == albumID).FirstOrDefault().AlbumName = sAlbumName;
                }
                cGlobal.sqliteLogger.UpdateAlbumNameForAlbum(sAlbumName, albumID);
                AppForms.oOptions.oOptionsTree.ModifyAlbumNodeName(sAlbumName, albumID);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("@@objOlvPhotoCollection_CellEditFinishing", ex, false);
            }
        }

        /// <summary>
        /// Disposes the designer container (and the menu strip created with it) along with the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the ten columns in the order that eOLVColumns and the Columns[n] indexes rely on.
        /// It binds the checkboxes to isMark, puts the list in virtual mode, and wires the edit,
        /// format, check, hover, double-click and mouse-enter handlers. The key column is kept
        /// hidden by a width and maximum width of 0.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ObjectListView1 = new VirtualObjectListView();
            colPicIndex = new OLVColumn();
            colPicObj = new OLVColumn();
            olvColumn2 = new OLVColumn();
            colFileName = new OLVColumn();
            OLVColumn1 = new OLVColumn();
            colCreated = new OLVColumn();
            colSize = new OLVColumn();
            Filetype = new OLVColumn();
            colImageWidth = new OLVColumn();
            colImageHeight = new OLVColumn();
            cmsResult = new ContextMenuStrip(components);
            ((ISupportInitialize)ObjectListView1).BeginInit();
            this.SuspendLayout();
            ObjectListView1.AllColumns.Add(colPicIndex);
            ObjectListView1.AllColumns.Add(colPicObj);
            ObjectListView1.AllColumns.Add(olvColumn2);
            ObjectListView1.AllColumns.Add(colFileName);
            ObjectListView1.AllColumns.Add(OLVColumn1);
            ObjectListView1.AllColumns.Add(colCreated);
            ObjectListView1.AllColumns.Add(colSize);
            ObjectListView1.AllColumns.Add(Filetype);
            ObjectListView1.AllColumns.Add(colImageWidth);
            ObjectListView1.AllColumns.Add(colImageHeight);
            ((ListView)ObjectListView1).AllowColumnReorder = true;
            ObjectListView1.CheckBoxes = true;
            ((ObjectListView)ObjectListView1).CheckedAspectName = "isMark";
            ((ObjectListView)ObjectListView1).Columns.AddRange(new ColumnHeader[10] { colPicIndex, colPicObj, olvColumn2, colFileName, OLVColumn1, colCreated, colSize, Filetype, colImageWidth, colImageHeight });
            ((Control)ObjectListView1).Cursor = Cursors.Default;
            ((Control)ObjectListView1).Dock = DockStyle.Fill;
            ((ListView)ObjectListView1).FullRowSelect = true;
            ((Control)ObjectListView1).Location = new Point(0, 0);
            ((Control)ObjectListView1).Name = "ObjectListView1";
            ((ObjectListView)ObjectListView1).ShowGroups = false;
            ((ObjectListView)ObjectListView1).ShowImagesOnSubItems = true;
            ((Control)ObjectListView1).Size = new Size(723, 508);
            ((ListView)ObjectListView1).Sorting = SortOrder.Ascending;
            ((Control)ObjectListView1).TabIndex = 0;
            ((ListView)ObjectListView1).UseCompatibleStateImageBehavior = false;
            ((ObjectListView)ObjectListView1).UseHotItem = true;
            ((ObjectListView)ObjectListView1).View = View.Details;
            ((ListView)ObjectListView1).VirtualMode = true;
            ((ObjectListView)ObjectListView1).CellEditFinishing += objOlvPhotoCollection_CellEditFinishing;
            ((ObjectListView)ObjectListView1).FormatRow += FormatRow;
            ((ListView)ObjectListView1).ItemCheck += ObjectListView1_ItemCheck;
            ((ListView)ObjectListView1).ItemMouseHover += objOlvPhotoCollection_ItemHover;
            ((Control)ObjectListView1).DoubleClick += objOlvPhotoCollection_DoubleClick;
            ((Control)ObjectListView1).MouseEnter += objOlvPhotoCollection_MouseEnter;
            colPicIndex.AspectName = "groupNumber";
            colPicIndex.IsEditable = false;
            colPicIndex.Sortable = false;
            ((ColumnHeader)colPicIndex).Text = "Group";
            colPicObj.AspectName = "key";
            colPicObj.IsEditable = false;
            colPicObj.MaximumWidth = 0;
            colPicObj.Sortable = false;
            ((ColumnHeader)colPicObj).Text = "Key";
            colPicObj.Width = 0;
            olvColumn2.AspectName = "fileItem.FileName";
            olvColumn2.Groupable = false;
            ((ColumnHeader)olvColumn2).Text = "Name";
            olvColumn2.Width = 175;
            colFileName.AspectName = "fileItem.FullPath";
            colFileName.FillsFreeSpace = true;
            colFileName.IsEditable = false;
            colFileName.MinimumWidth = 90;
            ((ColumnHeader)colFileName).Text = "Path";
            colFileName.Width = 400;
            OLVColumn1.AspectName = "fileSizeWithUnit";
            OLVColumn1.IsEditable = false;
            ((ColumnHeader)OLVColumn1).Text = "Size";
            OLVColumn1.Width = 69;
            colCreated.AspectName = "fileItem.CreationTime";
            colCreated.IsEditable = false;
            ((ColumnHeader)colCreated).Text = "Created";
            colCreated.Width = 180;
            colSize.AspectName = "fileItem.LastWriteTime";
            colSize.IsEditable = false;
            ((ColumnHeader)colSize).Text = "Modified";
            colSize.Width = 180;
            Filetype.AspectName = "Filetype";
            Filetype.IsEditable = false;
            Filetype.Sortable = false;
            ((ColumnHeader)Filetype).Text = "Filetype";
            Filetype.Width = 80;
            colImageWidth.AspectName = "exifInfo.ImageWidth";
            colImageWidth.Groupable = false;
            colImageWidth.IsEditable = false;
            ((ColumnHeader)colImageWidth).Text = "Image Width";
            colImageWidth.Width = 90;
            colImageHeight.AspectName = "exifInfo.ImageHeight";
            colImageHeight.Groupable = false;
            colImageHeight.IsEditable = false;
            ((ColumnHeader)colImageHeight).Text = "Image Height";
            colImageHeight.Width = 90;
            cmsResult.Name = "cmsResult";
            cmsResult.Size = new Size(61, 4);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(ObjectListView1);
            this.Name = "ucResultObjectViewList";
            this.Size = new Size(723, 508);
            ((ISupportInitialize)ObjectListView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
