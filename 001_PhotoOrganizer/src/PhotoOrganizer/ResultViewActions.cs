/*
 * Handles the clicks, context menus and checkbox events of the photo result views, and carries out
 * the album, favourite, open, properties and delete actions they offer, all through static
 * members. Most actions read their target from one of two places, picked by cGlobal.CurrentView:
 * the selected rows of the ObjectListView in eResult, or the selected tiles of imageListView1 in
 * eSearchResult, where the hovered tile often stands in when nothing is selected. A right-click
 * calls GetContextMenu, which builds a fresh menu for the current view and wires its items to the
 * mnu handlers here. Deletes start in DeleteSelectedPhotos, which gathers ids and paths into a
 * frmPODeleteProgress form. DeletePhotos and RemovePhotosFromAlbum then do the per-file work,
 * report to that same oDeleteProgress form and poll the static cancel flags, keeping the cGlobal
 * maps, the sqliteLogger database and the oOptionsTree tree in step.
 */
using Manina.Windows.Forms;
using TalreLinUI.PhotoOrganizerUI.Forms;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer
{
   /// <summary>
   /// Holds only static members, so the flags and the rename state below are shared by every view
   /// and every caller. All UI access goes through the global AppForms.oOptions and
   /// AppForms.oWizard forms rather than through the sender, so these handlers work only while
   /// those forms exist.
   /// </summary>
   internal class ResultViewActions
   {
  #region fields
      public static bool IsBusy = false;
      /// <summary>
      /// Polled by DeletePhotos before each id. When that method sees the flag set, it resets it to
      /// false, stops the loop and returns CANCEL, so one request cancels exactly one run.
      /// </summary>
      public static bool CancelDelete = false;
      /// <summary>
      /// Polled by RemovePhotosFromAlbum once per file. The method resets it when it sees it set,
      /// writes the partial result to the database and returns CANCEL.
      /// </summary>
      public static bool CancelAlbumRemove = false;
      /// <summary>
      /// Set by DeleteSelectedPhotos before a delete from the thumbnail view, when the first
      /// selected tile sits past index 12. It holds the file name of the first visible tile, or
      /// else of the tile just before the selection.
      /// </summary>
      public static string ScrollToFileName = null;
      /// <summary>
      /// The tile whose album name is being edited. BeginAlbumRename sets it, and
      /// RenameTextBox_Leave reads it when the edit box loses focus to decide what to rename.
      /// </summary>
      private static ImageListViewItem renamingItem = null;
      /// <summary>
      /// A single edit box reused for every in-place album rename. It is added to imageListView1's
      /// controls when a rename starts and removed again in RenameTextBox_Leave.
      /// </summary>
      private static TextBox renameTextBox = new TextBox();
  #endregion

      /// <summary>
      /// On a double-click in the albums view, selects the album's node in the options tree. In the
      /// year and month moment views it does nothing, and in every other view it opens the file.
      /// Any exception is logged and swallowed, so a failed double-click leaves the view as it was.
      /// </summary>
      public static void ImageListView_ItemDoubleClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
      {
         try
         {
            // In the albums view a tile's Tag holds the album id, converted here with
            // Convert.ToInt32, and AlbumName holds the name that SelectAlbumNode matches on.
            if (e.Item.ImageListView.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.ePhotoAlbums)
            { SelectAlbumNode(Convert.ToInt32(e.Item.Tag), e.Item.AlbumName); }
            else
            {
               // Single clicks in the year and month moment views drill down through
               // ImageListView_ItemClick, so a double-click there opens nothing.
               if ((e.Item.ImageListView.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.eMomentsByYear) && (e.Item.ImageListView.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.eMomentsByMonth))
               { OpenFile(e.Item.FileName); }
            }
         }
         catch (Exception exception4) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1405754910 ^ -1405774774), exception4, false); }
      }
      /// <summary>
      /// Opens a file with the shell's default program, because Process.Start(string) uses shell
      /// execute. If the path does not exist, a message is shown and nothing is started; any launch
      /// error is logged rather than thrown to the caller.
      /// </summary>
      public static void OpenFile(string filePath)
      {
         try
         {
            if (!File.Exists(filePath))
            {
               PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-2127877400 ^ -2127864584)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1395014491 ^ 1395019009)));
               return;
            }
            Process.Start(filePath);
         }
         catch (Exception exception2) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-964267992 ^ -964295030), exception2, false); }
      }
      /// <summary>
      /// Selects the child of the albums tree node whose text equals albumName, ignoring case. The
      /// first matching child wins, and if the parent node or a match is missing, the tree
      /// selection is left unchanged.
      /// </summary>
      public static void SelectAlbumNode(int albumId, string albumName)
      {
         TreeNode node = null;
         try
         {
            // SingleOrDefault throws if more than one top-level node has NodeId 4, and the cast
            // throws if a node's Tag is not a cOptionsTree; both end in the catch below and are
            // only logged.
            node = (from TreeNode p in PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.Nodes where ((PhotoOrganizer.cOptionsTree)p.Tag).NodeId == 4 select p).SingleOrDefault();
            if (node == null)
            { return; }
            foreach (TreeNode node2 in node.Nodes)
            {
               if (string.Compare(node2.Text, albumName, true) == 0)
               {
                  // Setting SelectedNode makes the TreeView raise its selection events, so
                  // whatever the tree's selection handlers load for that album runs from here.
                  PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.SelectedNode = node2;
                  break;
               }
            }
            return;
         }
         catch (Exception exception2) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1675548945 ^ -1675538411), exception2, false); }
         finally
         { node = null; }
      }
      /// <summary>
      /// For a right-click, shows the context menu for the hovered tile. For other buttons in the
      /// year or month moment view, it drills down one level to month or day, using the clicked
      /// tile's file name. Clicks in any other view, or in a moment view whose bMomentsLoaded flag
      /// is false, do nothing.
      /// </summary>
      public static void ImageListView_ItemClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
      {
         if (e.Buttons == MouseButtons.Right)
         {
            // A right-click on empty space clears the list's ContextMenu, so no menu appears.
            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
            {
               // The check and the menu are run through UIThread so that the controls are touched
               // on the UI thread.
               PhotoOrganizer.AppForms.oOptions.UIThread(delegate
               {
                  try
                  {
                     // A tile whose file has vanished (outside the albums view, where tiles are
                     // albums, not files) gets a Yes/No prompt instead of a menu. Yes re-selects
                     // the current tree node, which reloads the view, and either way the method
                     // returns without a menu.
                     if (!File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName) && (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.ePhotoAlbums))
                     {
                        if (MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(282863859 ^ 281712003)), PhotoOrganizer.cGlobal.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                        { PhotoOrganizer.AppForms.oOptions.oOptionsTree.ReSelectTreeNode(); }
                        return;
                     }
                     // The hovered tile is marked selected before the menu opens, because the menu
                     // handlers read SelectedItems first and fall back to HoveredItem only when
                     // nothing is selected.
                     PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.Selected = true;
                     // A new menu is built on every right-click, so its enabled states reflect the
                     // selection count and panel visibility at this moment.
                     GetContextMenu(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView).Show(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1, e.Location);
                  }
                  catch (Exception exception5) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-1230557808)) ^ 1229877224), exception5, false); }
               });
            }
            else { PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ContextMenu = null; }
            return;
         }
         else if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eMomentsByYear && PhotoOrganizer.AppForms.oOptions.oResult.bMomentsLoaded)
         {
            // The flag is cleared before switching views, so further clicks are ignored until the
            // next moment view sets it again; without this, a fast second click could start a
            // second drill-down.
            PhotoOrganizer.AppForms.oOptions.oResult.bMomentsLoaded = false;
            var selectedfile = e.Item.FileName;
            PhotoOrganizer.AppForms.oOptions.oResult.SelectMomentTypeView(Manina.Windows.Forms.PhotoOrganizerView.eMomentsByMonth, selectedfile);
            return;
         }
         else if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eMomentsByMonth && PhotoOrganizer.AppForms.oOptions.oResult.bMomentsLoaded)
         {
            PhotoOrganizer.AppForms.oOptions.oResult.bMomentsLoaded = false;
            var selectedfile = e.Item.FileName;
            PhotoOrganizer.AppForms.oOptions.oResult.SelectMomentTypeView(Manina.Windows.Forms.PhotoOrganizerView.eMomentsByDay, selectedfile);
            return;
         }
      }
      /// <summary>
      /// Builds a new ContextMenuStrip for the given view each time it is called. Two rules recur
      /// in each case: with more than one tile selected, the single-item actions are disabled, and
      /// while the add-to-album panel (ucAddPhotosToAlbum1) is visible, the delete and remove
      /// actions are disabled. Views without a case get an empty strip.
      /// </summary>
      public static ContextMenuStrip GetContextMenu(Manina.Windows.Forms.PhotoOrganizerView view)
      {
         var menuStrip = new ContextMenuStrip();
         var show = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1057013504 ^ 1057016267)));
         var open = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-111267607 ^ -111261801)));
         var edit = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1635286515 >> 2 ^ -408840345)));
         var exiftool = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-490498673 ^ -490476127)));
         exiftool.Enabled = false;
         var delete = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(509000362 ^ 509002448)));
         var setAsMarkAsFav = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(282863859 ^ 282873915)));
         var properties = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1190485803 ^ -1190471231)));
         var removeFromFavourites = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183196066)));
         // Four separate separator instances are created because a ToolStripItem can belong to
         // only one ToolStrip position; adding the same separator twice would move it instead of
         // showing it twice.
         var mnuSeperator = new ToolStripSeparator();
         var mnuSeperator2 = new ToolStripSeparator();
         var mnuSeperator3 = new ToolStripSeparator();
         var mnuSeperator4 = new ToolStripSeparator();
         show.Click += mnuShow_Click;
         open.Click += mnuOpen_Click;
         edit.Click += mnuEdit_Click;
         exiftool.Click += mnuExifTool_Click;
         delete.Click += mnuDelete_Click;
         properties.Click += mnuProperties_Click;
         setAsMarkAsFav.Click += mnuSetAsMarkAsFav_Click;
         // Example: in eAllPhotos with three tiles selected, the strip shows Show, Open, a
         // separator, Delete, a separator and Properties, with Show, Open and Properties disabled
         // and Delete enabled unless the add-to-album panel is open.
         switch (view)
         {
            case Manina.Windows.Forms.PhotoOrganizerView.eAllPhotos:
            case Manina.Windows.Forms.PhotoOrganizerView.eMomentsByDay:
            case Manina.Windows.Forms.PhotoOrganizerView.eSearchedImages:
            case Manina.Windows.Forms.PhotoOrganizerView.eMarkedToDelete:
               {
                  menuStrip.Items.AddRange(new ToolStripItem[] {
                        show,
                        open,
                        mnuSeperator2,
                        delete,
                        mnuSeperator3,
                        properties});
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 1)
                  {
                     show.Enabled = false;
                     open.Enabled = false;
                     properties.Enabled = false;
                  }
                  if (PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
                  { delete.Enabled = false; }
                  break;
               }
            // In the albums view the items act on albums rather than photos, and only Open and
            // Rename need a single selection; Delete can act on several albums at once.
            case Manina.Windows.Forms.PhotoOrganizerView.ePhotoAlbums:
               {
                  var mnuOpenPhotoAlbum = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(160397467 - -1151024012) ^ 1311428071)));
                  var mnuDeleteAlbum = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(234994766 - -76742482) ^ 311738806)));
                  var mnuRenameAlbum = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183196344)));
                  mnuOpenPhotoAlbum.Click += mnuOpenPhotoAlbum_Click;
                  mnuDeleteAlbum.Click += mnuDeleteAlbum_Click;
                  mnuRenameAlbum.Click += mnuRenameAlbum_Click;
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 1)
                  {
                     mnuOpenPhotoAlbum.Enabled = false;
                     mnuRenameAlbum.Enabled = false;
                  }
                  if (PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
                  { mnuDeleteAlbum.Enabled = false; }
                  menuStrip.Items.AddRange(new ToolStripItem[] {
                              mnuOpenPhotoAlbum,
                              mnuDeleteAlbum,
                              mnuRenameAlbum,
                    });
                  break;
               }
            // The album-photos view adds Set as cover, Show in moment and Remove from album. The
            // cover item is disabled for multiple selections because the cover handler uses only
            // one file.
            case Manina.Windows.Forms.PhotoOrganizerView.eAlbumPhotos:
               {
                  var setAsAlbumCover = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1570055150 ^ -1570068776)));
                  var showInMoment = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183196640)));
                  var removeFromAlbum = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1364213779 ^ -1364212629)));
                  setAsAlbumCover.Click += mnuSetAsAlbumCover_Click;
                  showInMoment.Click += mnuShowInMoment_Click;
                  removeFromAlbum.Click += mnuRemoveFromAlbum_Click;
                  menuStrip.Items.AddRange(new ToolStripItem[] {
                        show,
                        open,
                        showInMoment,
                        setAsAlbumCover,
                        mnuSeperator,
                        delete,
                        removeFromAlbum,
                        mnuSeperator4,
                        properties});
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 1)
                  {
                     show.Enabled = false;
                     open.Enabled = false;
                     showInMoment.Enabled = false;
                     properties.Enabled = false;
                     setAsAlbumCover.Enabled = false;
                  }
                  if (PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
                  {
                     delete.Enabled = false;
                     removeFromAlbum.Enabled = false;
                  }
                  break;
               }
            // The favourites view offers Remove from favourites in place of Delete. Its click
            // handler is wired only here, so the removeFromFavourites item never does anything in
            // the other views.
            case Manina.Windows.Forms.PhotoOrganizerView.eFavourites:
               {
                  var showInMoment = new ToolStripMenuItem(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1437805067 >> 6 ^ 22460288)));
                  showInMoment.Click += mnuShowInMoment_Click;
                  removeFromFavourites.Click += mnuRemoveFromFavourites_Click;
                  menuStrip.Items.AddRange(new ToolStripItem[] {
                        show,
                        open,
                        showInMoment,
                        mnuSeperator,
                        removeFromFavourites,
                        mnuSeperator3,
                        properties});
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 1)
                  {
                     show.Enabled = false;
                     open.Enabled = false;
                     showInMoment.Enabled = false;
                     properties.Enabled = false;
                  }
                  if (PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.Visible)
                  { removeFromFavourites.Enabled = false; }
                  break;
               }
         }
         // Views with no case, such as eMomentsByYear, eMomentsByMonth or eDuplicatePhotos, fall
         // through and get an empty strip.
         return menuStrip;
      }

      /// <summary>
      /// Opens the album behind the clicked album tile, and only while imageListView1 is in the
      /// albums view. In eResult it reads the selected row, accepting only rows with itemtype 0; in
      /// eSearchResult it takes the first selected tile, else the hovered tile. An imgKey of -1
      /// means nothing suitable was found, and then nothing is selected.
      /// </summary>
      public static void mnuOpenPhotoAlbum_Click(object sender, System.EventArgs e)
      {
         if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.ePhotoAlbums)
         {
            int imgKey = -1;
            string albumName = "";
            switch (PhotoOrganizer.cGlobal.CurrentView)
            {
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
                  {
                     PhotoOrganizer.cImageFileInfo MyImageFileInfo = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedItem.RowObject;
                     // Only rows with itemtype 0 are taken; any other row type leaves imgKey at
                     // -1, so the method ends without selecting anything.
                     if (MyImageFileInfo.itemtype == 0)
                     {
                        imgKey = MyImageFileInfo.key;
                        albumName = MyImageFileInfo.fileItem.FileName;
                     }
                     break;
                  }
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                     {
                        imgKey = (int)PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].Tag;
                        albumName = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].AlbumName;
                     }
                     else
                     {
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                        {
                           imgKey = (int)PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.Tag;
                           albumName = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.AlbumName;
                        }
                     }
                     break;
                  }
            }
            if (imgKey != -1)
            {
               SelectAlbumNode(imgKey, albumName);
            }
         }
      }

      /// <summary>
      /// Deletes the selected albums, or the hovered one when none is selected, and only from the
      /// thumbnail view (eSearchResult). The ids and names are first collected into albumList and
      /// the tiles are removed, then each album is deleted through DeleteAlbum, and finally the
      /// result bar is shown again. In eResult the list stays empty, so only ShowResultBarPanel
      /// runs.
      /// </summary>
      public static void mnuDeleteAlbum_Click(object sender, System.EventArgs e)
      {
         Dictionary<int, string> albumList = null;
         try
         {
            albumList = new Dictionary<int, string>();
            if (PhotoOrganizer.cGlobal.CurrentView == PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult)
            {
               if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
               {
                  // The prompt text is chosen by the selection count, one string for a single
                  // album and another for several. Cancel returns before any tile or album is
                  // touched.
                  if (MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count == 1 ? cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(356309831 ^ 356296567)) : cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(356309831 ^ 356294829)), PhotoOrganizer.cGlobal.GetProductName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Cancel)
                  { return; }
                  // albumList is keyed by album id, so two selected tiles with the same Tag make
                  // Add throw. The catch then logs it, and no album is deleted, because
                  // DeleteAlbum runs only after this loop.
                  foreach (Manina.Windows.Forms.ImageListViewItem item2 in PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems)
                  {
                     albumList.Add((int)item2.Tag, item2.AlbumName);
                     PhotoOrganizer.AppForms.oOptions.UIThread(delegate
                     {
                        PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items.Remove(item2);
                     });
                     PhotoOrganizer.cGlobal.ImageItemsList.Remove(item2);
                     // When the last tile is gone, the result control is told through
                     // ofrmHelp_noPhotos_Event(false).
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items.Count() == 0)
                     { PhotoOrganizer.AppForms.oOptions.oResult.ofrmHelp_noPhotos_Event(false); }
                  }
               }
               else
               {
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                  {
                     albumList.Add((int)PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.Tag, PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.AlbumName);
                     PhotoOrganizer.AppForms.oOptions.UIThread(() => PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items.Remove(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem));
                  }
               }
            }
            // The database, listAlbums and tree are updated only after all tiles have been removed
            // from the view.
            foreach (KeyValuePair<int, string> kvp in albumList)
            {
               DeleteAlbum(kvp.Key, kvp.Value);
            }
            PhotoOrganizer.AppForms.oOptions.oResultBar.ShowResultBarPanel();
         }
         catch (Exception exception8) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1032561491 << 5 ^ -1317792236), exception8, false); }
         finally
         {
            if (albumList != null) { albumList.Clear(); }
            albumList = null;
         }
      }
      /// <summary>
      /// Deletes one album everywhere it is kept: the database row, its listAlbums entry, its child
      /// node under the albums tree node, and its listOptionsTree entry. An id of -1 is ignored. If
      /// no listAlbums entry has the id, ToList()[0] throws and the catch logs it, leaving the tree
      /// untouched, although the database delete has already run.
      /// </summary>
      public static void DeleteAlbum(int albumId, string albumName)
      {
         int aid = albumId;
         PhotoOrganizer.cOptionsTree op = null;
         try
         {
            if (aid != -1)
            {
               PhotoOrganizer.cGlobal.sqliteLogger.DeleteAlbum(aid);
               PhotoOrganizer.cGlobal.listAlbums.Remove((from x in PhotoOrganizer.cGlobal.listAlbums where (x.AlbumId == aid) select x).ToList()[0]);
               // The albums parent is found by NodeId 4, as SelectAlbumNode finds it (the moments
               // node is a primary node under 0 as well).
               TreeNode coreTreeNode = (from TreeNode p in PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.Nodes where ((PhotoOrganizer.cOptionsTree)p.Tag).NodeId == 4 select p).SingleOrDefault();
               // A missing albums node makes coreTreeNode null and the loop throws, which is
               // logged by the catch. The match trims the node text and ignores case.
               foreach (TreeNode node in coreTreeNode.Nodes)
               {
                  var selectedindex = 0;
                  if (string.Compare(node.Text.Trim(), albumName, true) == 0)
                  {
                     coreTreeNode.Nodes.Remove(node);
                     op = (PhotoOrganizer.cOptionsTree)node.Tag;
                     // selectedindex counts the listOptionsTree entries before the first one with
                     // the removed node's NodeId. Example: a match at the third entry gives 2, and
                     // RemoveAt(2) removes it; with no match the count reaches Count, which fails
                     // the range test, so nothing is removed.
                     foreach (var item in PhotoOrganizer.cGlobal.listOptionsTree)
                     {
                        if (item.NodeId == op.NodeId)
                        { break; }
                        selectedindex++;
                     }
                     if (selectedindex > 0 && selectedindex < (from item in PhotoOrganizer.cGlobal.listOptionsTree select item).Count())
                     { PhotoOrganizer.cGlobal.listOptionsTree.RemoveAt(selectedindex); }
                     // The break is required because the node was removed from coreTreeNode.Nodes;
                     // continuing the foreach over the changed collection would throw.
                     break;
                  }
               }
            }
            return;
         }
         catch (Exception exception6) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956003399 << 5 ^ 1832405988), exception6, false); }
         finally
         {
            op = null;
         }
      }

      /// <summary>
      /// Starts a rename. In eSearchResult it opens the in-place edit box over the first selected
      /// tile; in eResult it hands the selected row to the ObjectListView's own EditModel.
      /// </summary>
      public static void mnuRenameAlbum_Click(object sender, System.EventArgs e)
      {
         if (PhotoOrganizer.cGlobal.CurrentView == PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult)
         {
            BeginAlbumRename(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0]);
         }
         else if (PhotoOrganizer.cGlobal.CurrentView == PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult)
         {
            PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.EditModel(PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedItem.RowObject);
         }
      }
      /// <summary>
      /// Places the shared edit box over the tile, just under its image, and fills it with the
      /// current album name. The size comes from the description attribute of the selected
      /// thumbnail size, parsed with Convert.ToInt16, so a non-numeric value or one above 32767
      /// throws out of this method. The rename is finished by RenameTextBox_Leave when the box
      /// loses focus.
      /// </summary>
      public static void BeginAlbumRename(ImageListViewItem item)
      {
         using (Graphics graphics = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CreateGraphics())
         {
            renameTextBox.Text = item.AlbumName;
            renameTextBox.TextAlign = HorizontalAlignment.Center;
            // SelectionStart is left at 0 and SelectionLength covers the whole text, so the full
            // name is selected and typing replaces it.
            renameTextBox.SelectionLength = renameTextBox.Text.Length;
            renameTextBox.MaxLength = 100;
            int z = Convert.ToInt16(PhotoOrganizer.EnumUtils.stringValueOfDescAttr(PhotoOrganizer.cGlobal.thumbnailViewSelected));
            renameTextBox.Size = new Size(z, z);
            // The box is centred under the image. Example: ImagePos.Width 120, box width 100 and
            // boundLocationX 40 give x = (120 - 100) / 2 + 40 = 50; y is boundLocationY plus
            // ImagePos.Height. Integer division drops odd half-pixels.
            renameTextBox.Location = new Point(((item.ImagePos.Width - renameTextBox.Width) / 2) + item.boundLocationX, item.boundLocationY + item.ImagePos.Height);
            renameTextBox.Font = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ImageNameFont;
            renamingItem = item;
            // A handler is attached on every start, and RenameTextBox_Leave detaches it, so
            // exactly one subscription exists per rename.
            renameTextBox.Leave += new EventHandler(RenameTextBox_Leave);
            PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Controls.Add(renameTextBox);
            renameTextBox.BringToFront();
            // Focus is needed so that clicking elsewhere raises Leave, which is what commits the
            // rename.
            renameTextBox.Focus();
         }
      }
      /// <summary>
      /// Commits the rename when the trimmed text is non-empty and differs from the tile's name.
      /// The name is made unique against listAlbums, then written to the tile, the matching
      /// listAlbums entry, the database and the tree node. Empty or unchanged text only removes the
      /// box.
      /// </summary>
      private static void RenameTextBox_Leave(object b, System.EventArgs e)
      {
         TextBox sender = (TextBox)b;
         if (renamingItem != null)
         {
            string newAlbumName = sender.Text.Trim();
            // string.Compare without ignoreCase is case-sensitive, so changing only the case, such
            // as Trip to trip, counts as a change and is saved.
            if (!string.IsNullOrEmpty(newAlbumName) && string.Compare(newAlbumName, renamingItem.AlbumName) != 0)
            {
               // CreateUniqueAlbumName may alter the name, so the tile, the list, the database and
               // the tree all get this returned value rather than the typed text.
               newAlbumName = PhotoOrganizer.AppFunctions.CreateUniqueAlbumName(newAlbumName, 0, PhotoOrganizer.cGlobal.listAlbums);
               renamingItem.AlbumName = newAlbumName;
               if ((from item in PhotoOrganizer.cGlobal.listAlbums where item.AlbumId == (int)renamingItem.Tag select item).Count() > 0)
               {
                  // IndexOf of the first album with the tile's id gives its position; the Count
                  // check above ensures FirstOrDefault is not null, so IndexOf finds a real entry.
                  int inx = (PhotoOrganizer.cGlobal.listAlbums.IndexOf((from item in PhotoOrganizer.cGlobal.listAlbums where item.AlbumId == (int)renamingItem.Tag select item).FirstOrDefault()));
                  PhotoOrganizer.cGlobal.listAlbums[inx].AlbumName = renamingItem.AlbumName;
               }
               // The database and the tree are updated by album id even when no listAlbums entry
               // carries that id.
               PhotoOrganizer.cGlobal.sqliteLogger.UpdateAlbumNameForAlbum(renamingItem.AlbumName, (int)renamingItem.Tag);
               PhotoOrganizer.AppForms.oOptions.oOptionsTree.ModifyAlbumNodeName(renamingItem.AlbumName, (int)renamingItem.Tag);
            }
            // Detached before the Remove: removing the focused box raises Leave again (under Mono),
            // which would rename once more.
            sender.Leave -= new EventHandler(RenameTextBox_Leave);
            PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Controls.Remove(sender);
         }
      }

      /// <summary>
      /// Sets the album cover to the first selected tile's file, or else the hovered tile's file.
      /// The album is the first listAlbums entry whose name equals the current tree node's text,
      /// compared case-sensitively. When no album matches, listalbum[0] throws and the catch logs
      /// it. After the database update, the in-memory cover paths are set and AfterSelectUpdates
      /// refreshes the tree view.
      /// </summary>
      public static void mnuSetAsAlbumCover_Click(object sender, EventArgs e)
      {
         List<PhotoOrganizer.ClassDictionary.cAlbum> listalbum = null;
         string imgPath = "";
         try
         {
            listalbum = (from item in PhotoOrganizer.cGlobal.listAlbums where item.AlbumName == PhotoOrganizer.cGlobal.oTreeNode.NodeText select item).ToList();
            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
            {
               imgPath = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
               PhotoOrganizer.cGlobal.sqliteLogger.UpdateAlbumCoverIdForAlbum(imgPath, listalbum[0].AlbumId);
            }
            else if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
            {
               imgPath = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName;
               PhotoOrganizer.cGlobal.sqliteLogger.UpdateAlbumCoverIdForAlbum(imgPath, listalbum[0].AlbumId);
            }
            listalbum[0].AlbumCoverPath = imgPath;
            PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumCoverPath = imgPath;
            PhotoOrganizer.AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
         }
         catch (Exception exception5) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1254316244 ^ -1254303186), exception5, false); }
         finally
         {
            if (listalbum != null) { listalbum.Clear(); }
            listalbum = null;
         }
      }
      /// <summary>
      /// Acts on the first selected tile only, even when several are selected. Its favourite flag
      /// is cleared before the args are passed to the result control's favourite-click handler.
      /// </summary>
      public static void mnuRemoveFromFavourites_Click(object sender, EventArgs e)
      {
         var arg = new Manina.Windows.Forms.ItemEventfavouriteArgs(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0]);
         arg.Item.favourite = false;
         PhotoOrganizer.AppForms.oOptions.oResult.imageListView1_ItemfavouriteIconClick(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1, arg);
         // The favourites view shows the favourites left.
         PhotoOrganizer.AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
      }

      /// <summary>
      /// Removing from an album goes through the same gathering and progress form as a delete, with
      /// removeFromAlbumOnly set to true.
      /// </summary>
      public static void mnuRemoveFromAlbum_Click(object sender, EventArgs e)
      {
         DeleteSelectedPhotos(true);
      }
      /// <summary>
      /// With IsConfirmDelete on, the delete runs only if oMessageBox.ContinueProcess is true after
      /// the OK/Cancel message; with it off, the delete starts at once. Either way the photos are
      /// deleted, not just removed from an album.
      /// </summary>
      public static void mnuDelete_Click(object sender, EventArgs e)
      {
         if (PhotoOrganizer.cGlobal.oOrganizeSettings.IsConfirmDelete)
         {
            PhotoOrganizer.AppForms.oOptions.showOKCancelConfirmMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-490498673 ^ -490477349)), PhotoOrganizer.cClientEnum.MessageBoxType.eConfirmMove);
            if (PhotoOrganizer.AppForms.oOptions.oMessageBox.ContinueProcess)
            { DeleteSelectedPhotos(false); }
         }
         else
         { DeleteSelectedPhotos(false); }
      }
      /// <summary>
      /// Gathers what is to be deleted and opens the delete progress form with it. In eResult it
      /// collects the key of every selected row; in eSearchResult it collects each selected tile's
      /// Tag id and file name. With no selection it passes the hovered tile's path only, leaving
      /// the id list empty. In eResult, mediafiles stays null.
      /// </summary>
      public static void DeleteSelectedPhotos(bool removeFromAlbumOnly)
      {
         List<int> selectedImages = new List<int>();
         PhotoOrganizer.cImageFileInfo imageInfoItem = null;
         List<string> mediafiles = null;
         try
         {
            switch (PhotoOrganizer.cGlobal.CurrentView)
            {
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count > 0)
                     {
                        for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count; i++)
                        {
                           imageInfoItem = new PhotoOrganizer.cImageFileInfo();
                           imageInfoItem = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects[i];
                           selectedImages.Add(imageInfoItem.key);
                        }
                     }
                     break;
                  }
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                     {
                        // When the first selected tile is past index 12, the file to scroll back
                        // to is remembered: the first visible tile's file when VisibleItems has
                        // one, otherwise the file of the tile just before the first selected one.
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].Index > 12)
                        {
                           if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.VisibleItems != null && PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.VisibleItems.Count() > 0 && PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem != null)
                           { ScrollToFileName = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.VisibleItems[0].ImageItem.FileName; }
                           else
                           { ScrollToFileName = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items[PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].Index - 1].FileName; }
                        }
                        mediafiles = new List<string>();
                        foreach (Manina.Windows.Forms.ImageListViewItem item2 in PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems)
                        {
                           // Convert.ToInt32 accepts a boxed int or a numeric string in Tag; any
                           // other Tag throws and is logged by the catch, and no progress form
                           // opens.
                           selectedImages.Add(Convert.ToInt32(item2.Tag));
                           mediafiles.Add(item2.FileName);
                        }
                        // This break leaves the switch, skipping the hovered-tile branch once a
                        // selection was found.
                        break;
                     }
                     else
                     {
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                        {
                           mediafiles = new List<string>();
                           var mediaFile = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName;
                           mediafiles.Add(mediaFile);
                        }
                     }
                     break;
                  }
            }

            // A new progress form replaces oDeleteProgress on each call; DeletePhotos and
            // RemovePhotosFromAlbum send their progress to whatever form this field holds.
            PhotoOrganizer.AppForms.oOptions.oDeleteProgress = new frmPODeleteProgress(selectedImages, removeFromAlbumOnly, mediafiles);
            PhotoOrganizer.AppForms.oOptions.oDeleteProgress.Owner = PhotoOrganizer.AppForms.oOptions;
            PhotoOrganizer.AppForms.oOptions.Progress_Show(PhotoOrganizer.AppForms.oOptions.oDeleteProgress, true, true, true);
         }
         catch (Exception exception2) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1891605427 ^ -1468979519 ^ 657538840), exception2, false); }
      }
      /// <summary>
      /// Moves each file to the recycle bin, then drops it from the in-memory maps and from the
      /// folder's XML sidecar. It returns the last failure it saw, not the first. Example: the file
      /// is missing for one id, then a later one fails, and the result is FAIL.
      /// deletedImages receives FileExifIds, not the incoming ids.
      /// </summary>
      public static PhotoOrganizer.eFuncRetVal DeletePhotos(List<int> selectedImages, out List<int> deletedImages)
      {
         // deletedImages is assigned before the null check, so the out list is never null, even
         // for INVALID_INPUT.
         deletedImages = new List<int>();
         if (selectedImages == null)
         {
            return PhotoOrganizer.eFuncRetVal.INVALID_INPUT;
         }
         int runningCount = 0;
         int chunk = 0;
         PhotoOrganizer.eFuncRetVal result = PhotoOrganizer.eFuncRetVal.SUCCESS;
         try
         {
            // Progress is reported every chunk items. Fewer than 9 ids gives chunk 1: progress
            // after each file plus a 100 ms pause. Example with 20 ids: chunk is 9, so progress
            // goes out at counts 9 and 18, but only when a tile was found on that step.
            if (selectedImages.Count < 9)
            { chunk = 1; }
            else
            { chunk = 9; }
            // The view's selection is cleared on the UI thread before the tiles it points at are
            // deleted.
            PhotoOrganizer.AppForms.oOptions.UIThread(delegate
            {
               PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Clear();
            });
            foreach (int exifId in selectedImages)
            {
               if (CancelDelete)
               {
                  CancelDelete = false;
                  result = PhotoOrganizer.eFuncRetVal.CANCEL;
                  // abortNow stops the loop but leaves the result as it stands. A cancel marks the
                  // result CANCEL.
                  break;
               }
               if (PhotoOrganizer.cGlobal.abortNow)
               { break; }
               // When allowToDelete reports false, the loop stops with PARTIAL_SUCCESS if at least
               // one photo was deleted, else FAIL.
               if (!PhotoOrganizer.AppForms.oOptions.oResult.allowToDelete())
               {
                  result = deletedImages.Count > 0 ? PhotoOrganizer.eFuncRetVal.PARTIAL_SUCCESS : PhotoOrganizer.eFuncRetVal.FAIL;
                  break;
               }
               // runningCount counts attempts, not successes, so the progress figure includes
               // files that were missing or failed to delete.
               runningCount++;
               PhotoOrganizer.eFuncRetVal IsOperationCompleted = PhotoOrganizer.eFuncRetVal.SUCCESS;
               int fileKey;
               // In the all-photos, album-photos and favourites views the incoming id is a FileExifId
               // and must be mapped to its listImageFileInfo key. In other views it already is that
               // key. When nothing matches, FirstOrDefault gives key 0.
               if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eAllPhotos || PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eAlbumPhotos || PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eFavourites)
               { fileKey = (from p in PhotoOrganizer.cGlobal.listImageFileInfo where p.Value.exifInfo.FileExifId == exifId select p).FirstOrDefault().Key; }
               else
               { fileKey = exifId; }
               Manina.Windows.Forms.ImageListViewItem item = null;
               // The tile is found in ImageItemsList by its Tag matching the incoming id. Without
               // such a tile the id counts as a failure and nothing is deleted for it.
               if ((from x in PhotoOrganizer.cGlobal.ImageItemsList where Convert.ToInt32(x.Tag) == exifId select x).Count() > 0)
               {
                  int fileExifId = (from k in PhotoOrganizer.cGlobal.listImageFileInfo where k.Key == fileKey select k.Value.exifInfo.FileExifId).FirstOrDefault();
                  // A CRC of 0 means it has not been computed yet; it is filled in here because
                  // the XML sidecar entry is later found by CRC.
                  if (PhotoOrganizer.cGlobal.listImageFileInfo[fileKey].CRC == 0)
                  {
                     PhotoOrganizer.cGlobal.listImageFileInfo[fileKey].CRC = PhotoOrganizer.AppFunctions.GetImagePartsCRC(PhotoOrganizer.cGlobal.listImageFileInfo[fileKey].fileItem.FullPath, 16, 4096);
                  }
                  item = (from x in PhotoOrganizer.cGlobal.ImageItemsList where Convert.ToInt32(x.Tag) == exifId select x).FirstOrDefault();
                  if (item != null)
                  {
                     // A missing file sets FILE_NOT_FOUND and continue skips the rest of the step,
                     // including the 100 ms pause and the progress update; a later failure can
                     // still overwrite this result.
                     if (!File.Exists(item.FileName))
                     {
                        result = PhotoOrganizer.eFuncRetVal.FILE_NOT_FOUND;
                        continue;
                     }
                     IsOperationCompleted = PhotoOrganizer.Recycle.DeleteFileOperation(item.FileName);
                  }

                  if (IsOperationCompleted == PhotoOrganizer.eFuncRetVal.SUCCESS)
                  {
                     int fileId;
                     PhotoOrganizer.cImageFileInfo imageGroupItem = null;
                     PhotoOrganizer.ImageDetail originalImg = null;
                     PhotoOrganizer.OrganizeDetails xmlPhotoOrganizer = null;
                     // TryRemove drops the path from MediaFilePathToFileId; an absent path is no
                     // error and leaves the map unchanged.
                     PhotoOrganizer.cGlobal.MediaFilePathToFileId.TryRemove(item.FileName, out fileId);
                     // The organize history keeps the photo as deleted.
                     PhotoOrganizer.cGlobal.sqliteLogger.osqlDBWriter.updateData(PhotoOrganizer.Sqlite.SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString(), new[] { PhotoOrganizer.Sqlite.SqliteEnums.OrganizeHistoryColumnNames.Deleted.ToString() }, new byte[] { 2 }, new object[] { 1 }, PhotoOrganizer.Sqlite.SqliteEnums.OrganizeHistoryColumnNames.DestinationFile + " = @" + PhotoOrganizer.Sqlite.SqliteEnums.OrganizeHistoryColumnNames.DestinationFile, new[] { PhotoOrganizer.Sqlite.SqliteEnums.OrganizeHistoryColumnNames.DestinationFile.ToString() }, new byte[] { 1 }, new object[] { item.FileName });
                     PhotoOrganizer.RegistryTool.totalFileDeleted++;
                     // The FileExifId found for fileKey is reported, which may differ from the
                     // incoming id in views where that id is a listImageFileInfo key.
                     deletedImages.Add(fileExifId);
                     // The entry removed from listImageFileInfo is kept in imageGroupItem, because
                     // its path and CRC are needed to clean the folder's sidecar after it has left
                     // the map.
                     PhotoOrganizer.cGlobal.listImageFileInfo.TryRemove(fileKey, out imageGroupItem);
                     try
                     {
                        // The sidecar XML is read from the photo's folder, the first ImageDetail
                        // with the same CRC is dropped, and the file is saved back. Errors here
                        // are logged by the inner catch and do not change the result.
                        if (imageGroupItem.CRC != 0)
                        {
                           PhotoOrganizer.csXmlOperations.GetPhotoDetailfromXML(Path.Combine(Path.GetDirectoryName(imageGroupItem.fileItem.FullPath), PhotoOrganizerCore.cGlobalSettings.xmlPhotoOrganizerFile), ref xmlPhotoOrganizer);
                           if (xmlPhotoOrganizer != null)
                           {
                              originalImg = xmlPhotoOrganizer.ImageDetail.Where(p => p.CRC == imageGroupItem.CRC).FirstOrDefault();
                              xmlPhotoOrganizer.ImageDetail.Remove(originalImg);
                              PhotoOrganizer.csXmlOperations.SaveOrganizeDetailsToXML(xmlPhotoOrganizer, Path.Combine(Path.GetDirectoryName(imageGroupItem.fileItem.FullPath), PhotoOrganizerCore.cGlobalSettings.xmlPhotoOrganizerFile));
                           }
                        }
                     }
                     catch (Exception exce) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1285428251 >> 4 ^ -80321722), exce, false); }
                     finally
                     {
                        originalImg = null;
                        xmlPhotoOrganizer = null;
                     }
                  }
                  else
                  {
                     // A failed recycle marks the run FAIL, but the loop goes on with the
                     // remaining ids.
                     result = PhotoOrganizer.eFuncRetVal.FAIL;
                  }
               }
               else
               {
                  result = PhotoOrganizer.eFuncRetVal.FAIL;
               }

               if (chunk == 1)
               { Thread.Sleep(100); }

               // With chunk 9, a count divisible by both 9 and 1000 is needed for the GC.Collect
               // call, so it happens at 9000, 18000 and so on; with chunk 1, at every 1000.
               if ((runningCount % chunk) == 0 && item != null)
               {
                  if (runningCount % 1000 == 0)
                  { GC.Collect(); }
                  PhotoOrganizer.AppForms.oOptions.UIThread(delegate
                  {
                     PhotoOrganizer.AppForms.oOptions.oDeleteProgress.UpdateDeleteProgress(runningCount, selectedImages.Count);
                  });
               }
            }
         }
         catch (Exception ex)
         {
            // Any exception thrown out of the loop ends the run with FAIL; photos already deleted
            // stay deleted and remain listed in deletedImages.
            result = PhotoOrganizer.eFuncRetVal.FAIL;
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-480782439 ^ -480794015), ex, false);
         }
         return result;
      }
      /// <summary>
      /// Takes the given paths out of albums. With IsBackGround false it checks every album with an
      /// id above 0; with true, only the current tree node's album. For each album holding any of
      /// the paths, it may clear the cover, removes the paths in memory, reports progress, writes
      /// to the database, then updates the tree's cover data. In background mode the finally block
      /// closes the progress form and re-selects the tree node.
      /// </summary>
      public static PhotoOrganizer.eFuncRetVal RemovePhotosFromAlbum(List<string> fileName, bool IsBackGround = true)
      {
         List<PhotoOrganizer.ClassDictionary.cAlbum> tempAlbList = new List<PhotoOrganizer.ClassDictionary.cAlbum>();
         Thread.Sleep(1000);
         PhotoOrganizer.eFuncRetVal funcRetVal = PhotoOrganizer.eFuncRetVal.SUCCESS;
         Manina.Windows.Forms.ImageListViewItem item = null;

         try
         {
            PhotoOrganizer.AppForms.oOptions.UIThread(delegate
            {
               PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Clear();
            });
            if (IsBackGround == false)
            {
               // Foreground mode checks every album with a positive id, so one call removes the
               // paths from every album that holds them.
               tempAlbList.AddRange(from item1 in PhotoOrganizer.cGlobal.listAlbums where item1.AlbumId > 0 select item1);
            }
            else
            {
               var currentalbum = from item1 in PhotoOrganizer.cGlobal.listAlbums where item1.AlbumName.ToLower() == PhotoOrganizer.cGlobal.oTreeNode.NodeText.ToLower() select item1;
               // In background mode the album is the one whose name matches the current tree node,
               // ignoring case. When none matches, FirstOrDefault() is null and the catch returns
               // FAIL.
               tempAlbList.AddRange(from item1 in PhotoOrganizer.cGlobal.listAlbums where item1.AlbumId == currentalbum.FirstOrDefault().AlbumId select item1);
            }
            foreach (PhotoOrganizer.ClassDictionary.cAlbum album in tempAlbList)
            {
               // Intersect uses default string equality, which is case-sensitive, so an album is
               // skipped when no path matches exactly.
               if (album.AlbumImages != null && album.AlbumImages.Count > 0 && album.AlbumImages.Intersect(fileName).Any())
               {
                  // Cover rule, for example: an album of 5 images with 5 paths passed loses its
                  // cover by count alone; with 2 paths passed, the cover is cleared only when one
                  // of them equals the cover path, ignoring case.
                  if (fileName.Count == album.AlbumImages.Count)
                  {
                     album.AlbumCoverPath = "";
                  }
                  else if (fileName.Where(p => string.Equals(p.ToLower(), album.AlbumCoverPath.ToLower())).Count() > 0)
                  {
                     album.AlbumCoverPath = "";
                  }
                  int runningCount = 0;
                  foreach (string file in fileName)
                  {
                     // A cancel returns from inside the try, so later albums in tempAlbList are
                     // not processed, while the finally block still runs and, in background mode,
                     // closes the progress form.
                     if (CancelAlbumRemove)
                     {
                        CancelAlbumRemove = false;
                        if (fileName != null && fileName.Count > 0)
                        { PhotoOrganizer.cGlobal.sqliteLogger.DeleteAlbumImages(album.AlbumId, fileName); }
                        PhotoOrganizer.cGlobal.sqliteLogger.UpdateAlbumCoverIdForAlbum(album.AlbumCoverPath, album.AlbumId);
                        return PhotoOrganizer.eFuncRetVal.CANCEL;
                     }
                     else
                     {
                        // List.Remove drops only the first exact match; a path not in this album
                        // is a no-op, but it still counts toward progress.
                        album.AlbumImages.Remove(file);
                        if (IsBackGround)
                        {
                           item = (from x in PhotoOrganizer.cGlobal.ImageItemsList where x.FileName == file select x).FirstOrDefault();
                           if (item != null)
                           { PhotoOrganizer.AppForms.oOptions.UIThread(delegate { }); }
                        }
                        // item is assigned only in background mode, so in foreground mode it stays
                        // null and no progress is reported. In background mode, progress goes out
                        // at every 9th file whose tile was found.
                        if ((++runningCount) % 9 == 0 && item != null)
                        {
                           PhotoOrganizer.AppForms.oOptions.UIThread(delegate
                           {
                              PhotoOrganizer.AppForms.oOptions.oDeleteProgress.UpdateDeleteProgress(runningCount, fileName.Count());
                           });
                        }
                     }
                  }
                  // The database learns of the removals only after the loop, in one
                  // DeleteAlbumImages call for this album, followed by the cover update.
                  if (fileName != null && fileName.Count > 0)
                  { PhotoOrganizer.cGlobal.sqliteLogger.DeleteAlbumImages(album.AlbumId, fileName); }
                  PhotoOrganizer.cGlobal.sqliteLogger.UpdateAlbumCoverIdForAlbum(album.AlbumCoverPath, album.AlbumId);
                  // An empty cover is also copied to the album's tree node, found by name ignoring
                  // case, so the tree no longer shows the removed image as the cover.
                  if (String.IsNullOrEmpty(album.AlbumCoverPath))
                  {
                     PhotoOrganizer.AppForms.oOptions.UIThread(delegate
                     {
                        try
                        {
                           TreeNode albumsNode = (from TreeNode p in PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.Nodes where ((PhotoOrganizer.cOptionsTree)p.Tag).NodeId == 4 select p).SingleOrDefault();
                           foreach (TreeNode node in albumsNode.Nodes)
                           {
                              if (string.Compare(node.Text, album.AlbumName, StringComparison.CurrentCultureIgnoreCase) == 0)
                              {
                                 ((PhotoOrganizer.cOptionsTree)node.Tag).AlbumCoverPath = "";
                                 break;
                              }
                           }
                        }
                        catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-187187854)) ^ 188678010), ex, false); }
                     });
                  }
                  // When the selected tree node is a primary node, it and TempSelectedAlbum get
                  // this album's cover path, which may be the old one if it was kept.
                  PhotoOrganizer.AppForms.oOptions.UIThread(delegate
                  {
                     try
                     {
                        PhotoOrganizer.cOptionsTree selectedNode = (PhotoOrganizer.cOptionsTree)PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.SelectedNode.Tag;
                        if (selectedNode.NodeType == PhotoOrganizer.cEnums.eNodeType.ePrimaryTreeNode)
                        {
                           selectedNode.AlbumCoverPath = album.AlbumCoverPath;
                           PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumCoverPath = album.AlbumCoverPath;
                        }
                     }
                     catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-2127877400 ^ -2126670052), ex, false); }
                  });
               }
            }
            funcRetVal = PhotoOrganizer.eFuncRetVal.SUCCESS;
         }
         catch (Exception ex)
         {
            funcRetVal = PhotoOrganizer.eFuncRetVal.FAIL;
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1257063578 ^ -1257061080), ex, false);
         }
         finally
         {
            if (tempAlbList != null)
            { tempAlbList.Clear(); }
            tempAlbList = null;
            // Runs after success, failure and cancel alike, so a background caller's progress form
            // is always closed and the tree reloaded.
            if (IsBackGround)
            {
               PhotoOrganizer.AppForms.oOptions.UIThread(() => PhotoOrganizer.AppForms.oOptions.Progress_Close(PhotoOrganizer.AppForms.oOptions.oDeleteProgress));
               PhotoOrganizer.AppForms.oOptions.oOptionsTree.ReSelectTreeNode();
            }
         }
         return funcRetVal;
      }
      /// <summary>
      /// Removes the paths from the in-memory favourites keyed by path, then removes the ids from
      /// the database. The two lists are used independently; nothing checks that they describe the
      /// same photos.
      /// </summary>
      public static void RemoveFromFavourites(List<string> filelist, List<int> ExifIdList)
      {
         foreach (var path in filelist)
         {
            if (PhotoOrganizer.cGlobal.listFavorite.ContainsKey(path))
            {
               PhotoOrganizer.cGlobal.listFavorite.Remove(path);
            }
         }
         PhotoOrganizer.cGlobal.sqliteLogger.RemoveFromFavoriteList(ExifIdList);
      }

      /// <summary>
      /// Jumps from a photo to its place in the moments view. The top-level node with NodeId 8 is
      /// selected only when its text equals a resource string. In eResult the photo's row is then
      /// selected in the list; in eSearchResult its path is handed to oResult.ScrollToItem. With no
      /// photo found, nothing happens.
      /// </summary>
      public static void mnuShowInMoment_Click(object sender, System.EventArgs e)
      {
         TreeNode node = null;
         try
         {
            switch (PhotoOrganizer.cGlobal.CurrentView)
            {
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
                  {
                     try
                     {
                        PhotoOrganizer.cImageFileInfo MyImageFileInfo = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedItem.RowObject;
                        node = (from TreeNode p in PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.Nodes where ((PhotoOrganizer.cOptionsTree)p.Tag).NodeId == 8 select p).SingleOrDefault();
                        // A missing node makes node null and this line throws; the inner catch
                        // logs it, so SelectResultListItem is not reached.
                        if (((PhotoOrganizer.cOptionsTree)node.Tag).NodeText == cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1875291323 ^ 1875300984)))
                        { PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.SelectedNode = node; }
                        if (MyImageFileInfo != null)
                        {
                           SelectResultListItem(MyImageFileInfo.fileItem.FullPath);
                        }
                     }
                     catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1302047598 ^ -1302058490), ex, false); }
                     break;
                  }
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
                  {
                     string imageFilePath = "";

                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                     {
                        try
                        {
                           imageFilePath = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[0].FileName;
                        }
                        catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(638799882 >> 1 ^ 319411857), ex, false); }
                     }
                     else
                     {
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                        {
                           try
                           { imageFilePath = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName; }
                           catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1620982225 >> 3 ^ -202619311), ex, false); }
                        }
                     }
                     // An empty path means neither a selected nor a hovered tile was found, and
                     // the tree is left as it is.
                     if (imageFilePath != "")
                     {
                        node = (from TreeNode p in PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.Nodes where ((PhotoOrganizer.cOptionsTree)p.Tag).NodeId == 8 select p).SingleOrDefault();
                        if (((PhotoOrganizer.cOptionsTree)node.Tag).NodeText == cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-181218452 ^ -181228114)))
                        { PhotoOrganizer.AppForms.oOptions.oOptionsTree.treeView.SelectedNode = node; }
                        PhotoOrganizer.AppForms.oOptions.oResult.ScrollToItem = imageFilePath;
                     }
                     break;
                  }

            }
         }
         catch (Exception exception11) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1257741136 ^ 1257760219), exception11, false); }
         finally
         {
            node = null;
         }
      }
      /// <summary>
      /// Selects the first list row of itemtype 0 whose full path equals hoverFilePath exactly,
      /// case included. The list is refreshed, the old selection cleared and the row scrolled into
      /// view before it is selected. With no match, the selection is left unchanged.
      /// </summary>
      public static void SelectResultListItem(string hoverFilePath)
      {
         var _ResultListView = PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1;
         for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.Items.Count; i++)
         {
            var item = (PhotoOrganizer.cImageFileInfo)((BrightIdeasSoftware.OLVListItem)_ResultListView.Items[i]).RowObject;
            if (item.itemtype == 0 && item.fileItem.FullPath == hoverFilePath)
            {
               PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.Refresh();
               PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedIndices.Clear();
               PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.EnsureVisible(i);
               PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedIndices.Add(i);
               break;
            }
         }
      }
      /// <summary>
      /// In eResult, each selected existing file is started through a ProcessStartInfo whose
      /// program name and argument format come from mRyvn2bfycR, with the path formatted into the
      /// arguments; missing files are skipped silently. In eSearchResult the same is done for the
      /// selected tiles. With no selection there, the hovered tile's Checked is set to false when
      /// the clicked item's text equals a certain resource string, otherwise to true.
      /// </summary>
      public static void mnuOpen_Click(object sender, System.EventArgs e)
      {
         var item = (ToolStripMenuItem)sender;
         PhotoOrganizer.cImageFileInfo MyImageFileInfo = null;
         try
         {
            switch (PhotoOrganizer.cGlobal.CurrentView)
            {
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count > 0)
                     {
                        for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count; i++)
                        {
                           MyImageFileInfo = new PhotoOrganizer.cImageFileInfo();

                           MyImageFileInfo = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects[i];
                           if (File.Exists(MyImageFileInfo.fileItem.FullPath))
                           {
                              string command = MyImageFileInfo.fileItem.FullPath;
                              string parameters = string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-181701775 ^ -181727865), command);
                              Process.Start(new ProcessStartInfo(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1946759659 << 1 ^ 401466172), parameters));
                           }
                        }
                     }
                     break;
                  }
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                     {
                        for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count; i++)
                        {
                           if (File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName))
                           {
                              string command = PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName;
                              string parameters = string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1388418382 << 1 ^ -1518119830), command);
                              Process.Start(new ProcessStartInfo(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(356309831 ^ 356295761), parameters));
                           }
                        }
                     }
                     else
                     {
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                        {
                           if (item.Text == cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(384108375 ^ 384137317)))
                           {
                              PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.Checked = false;
                           }
                           else { PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.Checked = true; }
                        }
                     }
                     break;
                  }
            }
         }
         catch (Exception exception8) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-1230557808)) ^ 1230548478), exception8, false); }
         finally
         {
            MyImageFileInfo = null;
         }
      }
      public static void mnuSetAsMarkAsFav_Click(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Opens each selected file through OpenFile, in list order. The first missing file shows a
      /// message and returns, so the files after it are not opened while those before it stay open.
      /// With nothing selected in eSearchResult, the hovered tile's file is opened.
      /// </summary>
      public static void mnuShow_Click(object sender, EventArgs e)
      {
         switch (PhotoOrganizer.cGlobal.CurrentView)
         {
            case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
               {
                  if (PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count > 0)
                  {
                     for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count; i++)
                     {
                        PhotoOrganizer.cImageFileInfo MyImageFileInfo = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects[i];
                        // This check comes before OpenFile's own, so a missing file here stops the
                        // whole loop rather than only showing OpenFile's message.
                        if (!File.Exists(MyImageFileInfo.fileItem.FullPath))
                        {
                           PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956690436 ^ -1956695060)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(638799882 >> 1 ^ 319413855)));
                           return;
                        }
                        OpenFile(MyImageFileInfo.fileItem.FullPath);
                     }
                  }
                  break;
               }
            case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
               {
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                  {
                     for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count; i++)
                     {
                        try
                        {
                           if (!File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName))
                           {
                              PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(282863859 ^ 282877667)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-780905049 ^ -780917763)));
                              return;
                           }
                           OpenFile(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName);
                        }
                        catch (Exception exception9) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1466048132 ^ -1466065218), exception9, false); }
                     }
                  }
                  else
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                     {
                        try
                        {
                           if (!File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName))
                           {
                              PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1277554614 ^ 1277532581)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1405754910 ^ -1405773896)));
                              return;
                           }
                           OpenFile(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName);
                        }
                        catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1394198553 ^ 1394194429), ex, false); }
                     }
                  }
                  break;
               }
         }
      }

      public static void mnuEdit_Click(object sender, EventArgs e)
      {
      }
      public static void mnuExifTool_Click(object sender, EventArgs e)
      {
      }
      /// <summary>
      /// Shows the shell's properties for each selected file through ShowFileProperties, with the
      /// same rule as mnuShow_Click: the first missing file shows a message and ends the loop. With
      /// nothing selected in eSearchResult, the hovered tile's file is used.
      /// </summary>
      public static void mnuProperties_Click(object sender, System.EventArgs e)
      {
         PhotoOrganizer.cImageFileInfo MyImageFileInfo = null;
         try
         {

            switch (PhotoOrganizer.cGlobal.CurrentView)
            {
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count > 0)
                     {
                        for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects.Count; i++)
                        {
                           MyImageFileInfo = new PhotoOrganizer.cImageFileInfo();
                           MyImageFileInfo = (PhotoOrganizer.cImageFileInfo)PhotoOrganizer.AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SelectedObjects[i];
                           if (!File.Exists(MyImageFileInfo.fileItem.FullPath))
                           {
                              PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(1214220368)) ^ -1214250592)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1672189127 ^ -1672209053)));
                              return;
                           }
                           PhotoOrganizer.AppFunctions.ShowFileProperties(MyImageFileInfo.fileItem.FullPath);
                        }
                     }
                     break;
                  }
               case PhotoOrganizer.cClientEnum.eOpenHelpMenuItem.eSearchResult:
                  {
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 0)
                     {
                        for (int i = 0; i < PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count; i++)
                        {
                           if (!File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName))
                           {
                              PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1254316244 ^ -1254305476)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1192910219 + 517613405) ^ 1710551730)));
                              return;
                           }
                           PhotoOrganizer.AppFunctions.ShowFileProperties(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems[i].FileName);
                        }
                     }
                     else
                     {
                        if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem != null)
                        {
                           try
                           {
                              if (!File.Exists(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName))
                              {
                                 PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2126650989 + 689705805) ^ -1436974352)), cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-960266824 ^ -960295966)));
                                 return;
                              }
                              PhotoOrganizer.AppFunctions.ShowFileProperties(PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.HoveredItem.FileName);
                           }
                           catch (Exception ex) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1620982225 >> 3 ^ -202590003), ex, false); }
                        }
                     }
                     break;
                  }
            }
         }
         catch (Exception exception9) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1437805067 >> 6 ^ 22433018), exception9, false); }
         finally
         {
            MyImageFileInfo = null;
         }
      }

      /// <summary>
      /// Applies the clicked tile's new favourite state to every selected tile, updates
      /// listFavorite keyed by path, and writes only the changed entries to the database. If the
      /// clicked tile was not selected, it becomes the only selection first, so the click acts on
      /// it alone.
      /// </summary>
      public static void ImageListView_ItemFavouriteIconClick(object sender, Manina.Windows.Forms.ItemEventfavouriteArgs e)
      {
         Dictionary<string, int> FileExifId = null;
         List<int> exifList = null;
         bool isFavEnable = false;
         try
         {
            if (sender is Manina.Windows.Forms.ImageListView)
            {
               // The new state is read from the clicked tile, so every selected tile is set to
               // match it, whatever their own states were.
               isFavEnable = e.Item.favourite;
               FileExifId = new Dictionary<string, int>();
               if (!e.Item.Selected)
               {
                  PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ClearSelection();
                  e.Item.Selected = true;
               }

               // Album and favourite views, or a missing listImageFileInfo, take the path and exif
               // id straight from each tile; the other views go through listImageFileInfo by Tag.
               if (PhotoOrganizer.cGlobal.listImageFileInfo == null || PhotoOrganizer.AppForms.oOptions.oOptionsTree.IsAlbumOrFavImages())
               {
                  foreach (Manina.Windows.Forms.ImageListViewItem item in PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems)
                  {
                     // The tile's FileExifId, as the other views write it (Tag holds the
                     // listImageFileInfo key here).
                     var exifValue = item.exifId;
                     if (isFavEnable)
                     {
                        // A path already in listFavorite is not added again, so FileExifId holds
                        // only real changes and its Add cannot meet a repeated path from this map.
                        if (!PhotoOrganizer.cGlobal.listFavorite.ContainsKey(item.FileName))
                        { PhotoOrganizer.cGlobal.listFavorite.Add(item.FileName, exifValue); FileExifId.Add(item.FileName, exifValue); }
                        item.favourite = true;
                     }
                     else
                     {
                        if (PhotoOrganizer.cGlobal.listFavorite.ContainsKey(item.FileName))
                        { PhotoOrganizer.cGlobal.listFavorite.Remove(item.FileName); FileExifId.Add(item.FileName, exifValue); }
                        item.favourite = false;
                     }
                     if (exifList == null)
                     {
                        exifList = new List<int>();
                     }
                  }
               }
               else
               {
                  if (exifList == null)
                  { exifList = new List<int>(); }
                  foreach (Manina.Windows.Forms.ImageListViewItem item in PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems)
                  {
                     if (isFavEnable)
                     { item.favourite = true; }
                     else
                     { item.favourite = false; }
                     exifList.Add(Convert.ToInt32(item.Tag));
                  }

                  foreach (var exifitem in exifList)
                  {
                     int exifId = 0;
                     int id = exifitem;
                     // In eAllPhotos the Tag is a FileExifId, and id is the first
                     // listImageFileInfo key with it, or 0 if none. In other views the Tag is the
                     // key and the exif id is read from it. Example: in all photos, Tag 57 gives
                     // exifId 57 and id is the key whose FileExifId is 57.
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eAllPhotos)
                     { exifId = exifitem; }
                     else
                     {
                        exifId = PhotoOrganizer.cGlobal.listImageFileInfo[exifitem].exifInfo.FileExifId;
                     }
                     if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eAllPhotos)
                     {
                        id = (from p in PhotoOrganizer.cGlobal.listImageFileInfo where p.Value.exifInfo.FileExifId == exifId select p.Key).FirstOrDefault();
                     }

                     // The favourite map is keyed by full path, so the photo is looked up through
                     // its listImageFileInfo entry; an id missing from the map throws and is
                     // logged.
                     if (PhotoOrganizer.cGlobal.listFavorite.ContainsKey(PhotoOrganizer.cGlobal.listImageFileInfo[id].fileItem.FullPath))
                     {
                        if (!isFavEnable)
                        {
                           PhotoOrganizer.cGlobal.listFavorite.Remove(PhotoOrganizer.cGlobal.listImageFileInfo[id].fileItem.FullPath);
                           FileExifId.Add(PhotoOrganizer.cGlobal.listImageFileInfo[id].fileItem.FullPath, exifId);
                        }
                     }
                     else
                     {
                        if (isFavEnable)
                        {
                           PhotoOrganizer.cGlobal.listFavorite.Add(PhotoOrganizer.cGlobal.listImageFileInfo[id].fileItem.FullPath, exifId);
                           FileExifId.Add(PhotoOrganizer.cGlobal.listImageFileInfo[id].fileItem.FullPath, exifId);
                        }
                     }
                  }
               }
            }
            // Adding passes the path-to-exif map together with listImageFileInfo; removing needs
            // only the exif ids of the changed entries.
            if (isFavEnable)
            { PhotoOrganizer.cGlobal.sqliteLogger.AddToFavoriteList(FileExifId, PhotoOrganizer.cGlobal.listImageFileInfo); }
            else
            { PhotoOrganizer.cGlobal.sqliteLogger.RemoveFromFavoriteList(FileExifId.Values.ToList()); }
         }
         catch (Exception exception5) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2126650989 + 689705805) ^ -1436978078), exception5, false); }
         finally
         {
            if (FileExifId != null)
            {
               FileExifId.Clear();
            }
            FileExifId = null;
            if (exifList != null)
            {
               exifList.Clear();
            }
            exifList = null;
         }
      }

      public static void ImageListView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
      {
      }
      /// <summary>
      /// Keeps AutoMarkImageList, keyed by path, in step with the checkbox. In the duplicates view
      /// the mark is also passed to SelectionAssistant by the item's key (its Tag). The mark status
      /// is updated through the listImageFileInfo key found for the item's path (copies of one
      /// photo share its exif id).
      /// </summary>
      public static void objImageListView_ItemCheckBoxClick(object sender, Manina.Windows.Forms.ItemEventArgs e)
      {
         try
         {
            var expropertyitemId = e.Item.exifId;
            // The mark list is created on first use, so the count checks at the end of the method
            // always find a dictionary.
            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList == null)
            { PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList = new Dictionary<string, int>(); }

            if (e.Item.Checked)
            {
               // Only a path not yet in the list is handled, so a repeated check event for the
               // same path changes nothing, including the SelectionAssistant call.
               if (!PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.ContainsKey(e.Item.FileName))
               {
                  PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Add(e.Item.FileName, expropertyitemId);
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eDuplicatePhotos)
                  { PhotoOrganizer.SelectionAssistant.MarkUnmarkFileOfName(1, Convert.ToInt32(e.Item.Tag)); }
                  // The mark status is keyed by the first listImageFileInfo key whose full path
                  // equals the tile's file; with no match, FirstOrDefault passes key 0.
                  PhotoOrganizerHelpers.HashTableFunctions.updateMarkStatus((from p in PhotoOrganizer.cGlobal.listImageFileInfo where p.Value.fileItem.FullPath == e.Item.FileName select p.Key).FirstOrDefault(), e.Item.Checked);
               }
            }
            else
            {
               if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.ContainsKey(e.Item.FileName))
               {
                  PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Remove(e.Item.FileName);
                  if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eDuplicatePhotos)
                  { PhotoOrganizer.SelectionAssistant.MarkUnmarkFileOfName(0, Convert.ToInt32(e.Item.Tag)); }
                  PhotoOrganizerHelpers.HashTableFunctions.updateMarkStatus((from p in PhotoOrganizer.cGlobal.listImageFileInfo where p.Value.fileItem.FullPath == e.Item.FileName select p.Key).FirstOrDefault(), e.Item.Checked);
               }
            }
            // In the duplicates view with checkboxes hidden, a multiple selection collapses to the
            // clicked tile and the current duplicate count is shown again.
            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.SelectedItems.Count > 1 && !PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes && PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eDuplicatePhotos)
            {
               PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ClearSelection();
               PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.Items[e.Item.Index].Selected = true;
               PhotoOrganizer.AppForms.oOptions.ucResult_showCurrentDuplicateCount(true);
            }
            // The label text is chosen by the mark count: one resource string for zero, one for
            // exactly one and one for several, each formatted with the current album's name.
            if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count == 0)
            {
               PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.lblSelectedPhotos.Text = string.Format(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(2115096842 << 5 ^ -1036344934)), PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumName);
            }
            else if (PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count == 1)
            {
               PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.lblSelectedPhotos.Text = string.Format(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1493117111 ^ 1493150140)), PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count.ToString(), PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumName);
            }
            else
            {
               PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.lblSelectedPhotos.Text = string.Format(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(832948807 - 275483617) ^ 557498192)), PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count.ToString(), PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumName);
            }
         }
         catch (Exception exception4) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1946759659 << 1 ^ 401415502), exception4, false); }
      }
      /// <summary>
      /// Keeps the wizard's mark list in step with a tile's checkbox. It also refuses to let every
      /// tile of a group be marked, unless the mark came from a mark/unmark action. Marks are keyed
      /// by path, with the tile's Tag as the value and as the key for the mark status.
      /// </summary>
      public static void WizardImageListView_ItemCheckBoxClick(object sender, Manina.Windows.Forms.ItemEventArgs e)
      {
         try
         {
            IEnumerable<Manina.Windows.Forms.ImageListViewItem> checkedItems = null;
            int exifValue = Convert.ToInt32(e.Item.Tag);
            // When every tile is selected, the click is honoured only on the hovered tile or on a
            // path already in oOptions.AutoMarkList; otherwise, or with no hovered tile, the
            // method returns with nothing changed.
            if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.Items.Count == PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.SelectedItems.Count())
            {
               if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.HoveredItem != null)
               {
                  int hoveredExifId = (int)PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.HoveredItem.Tag;
                  if (exifValue == hoveredExifId || PhotoOrganizer.AppForms.oOptions.AutoMarkList.ContainsKey(e.Item.FileName)) { }
                  else { return; }
               }
               else { return; }
            }
            if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList == null)
            { PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList = new Dictionary<string, int>(); }

            // Unless the change came from a mark/unmark action, a group may not end up fully
            // checked. Example: in a group of 3 with 2 checked, checking the third undoes that
            // check, drops the path from the list and shows a message.
            if (!PhotoOrganizer.cGlobal.isMarkUnMarkClicked)
            {
               checkedItems = ((ImageListView)sender).Items.Where(p => p.group == e.Item.group);
               // The count includes the clicked tile's current Checked value, so the test reflects
               // the state after this click.
               if (checkedItems.Count() == checkedItems.Where(p => p.Checked == true).Count())
               {
                  if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList != null)
                  {
                     PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList.Remove(e.Item.FileName);
                  }
                  e.Item.Checked = false;
                  PhotoOrganizer.AppForms.oOptions.showMessage(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-157305410 ^ -157338606)), "");
                  return;
               }
            }
            // The same add-or-remove rule as in the result view applies, except that the Tag
            // itself, not a looked-up key, goes to SelectionAssistant and updateMarkStatus.
            if (e.Item.Checked)
            {
               if (!PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList.ContainsKey(e.Item.FileName))
               {
                  PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList.Add(e.Item.FileName, exifValue);
                  if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.CurrentView == PhotoOrganizerView.eDuplicatePhotos)
                  { PhotoOrganizer.SelectionAssistant.MarkUnmarkFileOfName(1, exifValue); }
                  PhotoOrganizerHelpers.HashTableFunctions.updateMarkStatus(exifValue, e.Item.Checked);
               }
            }
            else
            {
               if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList.ContainsKey(e.Item.FileName))
               {
                  PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.AutoMarkImageList.Remove(e.Item.FileName);
                  if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.CurrentView == PhotoOrganizerView.eDuplicatePhotos)
                  { PhotoOrganizer.SelectionAssistant.MarkUnmarkFileOfName(0, exifValue); }
                  PhotoOrganizerHelpers.HashTableFunctions.updateMarkStatus(exifValue, e.Item.Checked);
               }
            }
            // The footer buttons are refreshed after every mark change, because their state
            // depends on what is marked.
            PhotoOrganizer.AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
            // As in the result view, a multiple selection in the duplicates view collapses to the
            // clicked tile when checkboxes are hidden.
            if (PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.SelectedItems.Count > 1 && !PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.ShowCheckBoxes && PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.eDuplicatePhotos)
            {
               PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.ClearSelection();
               PhotoOrganizer.AppForms.oWizard.oWizardResult.imageListView1.Items[e.Item.Index].Selected = true;
            }
            PhotoOrganizer.AppForms.oOptions.oResult.ucAddPhotosToAlbum1.lblSelectedPhotos.Text = string.Format(cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1532969012 - -1470783657) ^ -1291247125)), PhotoOrganizer.AppForms.oOptions.oResult.imageListView1.AutoMarkImageList.Count.ToString(), PhotoOrganizer.cGlobal.TempSelectedAlbum.AlbumName);
         }
         catch (Exception exception6) { PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1107147130 << 1 ^ -2080640112), exception6, false); }
      }
   }
}
