/*
 * Drives the photo result grid (imageListView1): it repaints marks, restores the view and
 * thumbnail size when the help form closes, shows the empty state, sorts groups of photos,
 * converts between photo records and grid items, and handles the grid's mouse, check, favourite,
 * drag and selection events. The methods share static state in cGlobal: the photo records keyed by
 * int in listImageFileInfo, the marked-name map dictMarkedPhotos with its counter
 * CountPhotosForSelection, the album and favourite lists, and the selected view, sort and
 * thumbnail settings. A grid item leads back to its record through its Tag, which
 * ConvertImageInfoListToImageListItem writes and ConvertImageListItemToImageInfoList parses back
 * as an int key. Several steps reach the control through AppForms.oOptions.oResult instead of
 * this, so they act on whichever instance that property holds.
 */
using System;
using System.ServiceModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using QuareRel.Engine;
using PhotoOrganizer;
using PhotoOrganizerCore;
using PhotoOrganizer.ClassDictionary;
using Manina.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls
{
    public partial class ucResult : UserControl
    {
        #region A. PUBLIC

        #region A1. VIEW

        #region View All
        /// <summary>
        /// Rebuilds the path-to-key map of the marked photos, which the list view reads when it
        /// paints marks (the check box handlers add and remove its paths as they mark). Only the paint is
        /// redone and no items are reloaded, so the parameter has no effect on what happens here.
        /// </summary>
        public void RefreshImageListView(bool bUpdateCheckBoxStateOnly = true)
        {
            // Any exception is logged and swallowed. A failure after the Clear below leaves the
            // map partly rebuilt, and the caller is not told.
            try
            {
                // The marks the selection assistant wrote to the duplicate table come back into
                // the photo list first.
                SelectionAssistant.UpdateListFromDB();
                // The map is created on the first call and cleared on later calls, so the grid
                // keeps the same dictionary instance.
                if (imageListView1.AutoMarkImageList == null)
                {
                    imageListView1.AutoMarkImageList = new Dictionary<string, int>();
                }
                else
                {
                    imageListView1.AutoMarkImageList.Clear();
                }
                // All is used here as a loop. The lambda returns true for each record, so All
                // visits the whole dictionary, and its bool result is discarded.
                cGlobal.listImageFileInfo.All(p =>
                    {
                        // Paths are normalised with Path.GetFullPath before the lookup and the
                        // insert. Two records that resolve to the same full path therefore keep
                        // only the first key. Records without a file item, or not marked, are skipped.
                        if (p.Value.fileItem != null && p.Value.isMark &&
                           !imageListView1.AutoMarkImageList.Keys.Contains(Path.GetFullPath(p.Value.fileItem.FullPath)))
                        {
                            // The value stored is the record's int key, so a painted path can lead
                            // back to its record in listImageFileInfo.
                            imageListView1.AutoMarkImageList.Add(Path.GetFullPath(p.Value.fileItem.FullPath), p.Value.key);
                        }
                        return true;
                    });
                // Invalidate(true) also invalidates child controls, so the whole grid repaints
                // with the new marks. Focus then gives keyboard input back to the grid.
                imageListView1.Invalidate(true);
                imageListView1.Focus();
            }
            catch (Exception exp)
            {
                // Logged with the method name as context; nothing is rethrown.
                cGlobalSettings.oLogger.WriteLogException("ucResult >> RefreshImageListView", exp);
            }

        }

        /// <summary>
        /// Handles the help form closing. When photos are loaded and the close came from the views
        /// menu, it loads the result control into the options form, works out the thumbnail size
        /// for the current view and selected size, applies it and brings the grid to the front.
        /// With no photos it shows the empty state instead. A pending abort makes it return before
        /// any change.
        /// </summary>
        public void ofrmHelp_oOpenForm_CloseMe_Event(cClientEnum.eOpenHelpMenuItem eFromNo)
        {
            try
            {
                // An abort in progress skips every UI change here, the empty state included.
                if (cGlobal.abortNow)
                {
                    return;
                }
                // ImageItemsList, not listImageFileInfo, decides between the result view and the
                // empty state.
                if (cGlobal.ImageItemsList != null && cGlobal.ImageItemsList.Count > 0)
                {
                    // pnlNoResult is made visible whenever items exist, before the menu source is
                    // checked.
                    pnlNoResult.Visible = true;
                    // Images in the add-to-album control are locked while it is shown, through the
                    // instance held by AppForms.oOptions.oResult.
                    if (ucAddPhotosToAlbum1.Visible)
                    {
                        AppForms.oOptions.oResult.ucAddPhotosToAlbum1.LockImages();
                    }
                    // Other close sources leave the grid and its size as they are. Only the panel
                    // and album lock above change.
                    if (eFromNo == cClientEnum.eOpenHelpMenuItem.CloseMe_Views)
                    {
                        // LoadControl places oResult in the options form before its grid is sized.
                        AppForms.oOptions.LoadControl(AppForms.oOptions.oResult);
                        // The starting size is a square built from the text that
                        // stringValueOfDescAttr returns for the selected size; for example, text
                        // "120" gives 120 x 120. The switch below overrides it for the listed
                        // views. Convert.ToInt16 throws on text that is not a number or is above
                        // 32767, and the catch logs that.
                        int iThumbInt = Convert.ToInt16(cGlobal.thumbnailViewSelected.stringValueOfDescAttr());
                        Size currentViewSize = new Size(iThumbInt, iThumbInt);
                        // Views not listed in this switch, such as Albums and ePhotoAlbums, keep
                        // the starting square.
                        switch (imageListView1.CurrentView)
                        {
                            case Manina.Windows.Forms.PhotoOrganizerView.Details:
                                // In Details, Small takes its list width and height as they are.
                                // Medium, Large and XLarge take SizeDiffMaxMin off both when the
                                // options form is not maximized. XSmall matches no case and keeps
                                // the starting square.
                                switch (cGlobal.thumbnailViewSelected)
                                {
                                    case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Small:
                                        {
                                            int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListSmallWidth.stringValueOfDescAttr());
                                            int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListSmallHeight.stringValueOfDescAttr());
                                            currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                            break;
                                        }
                                    case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Medium:
                                        {
                                            int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListMediumWidth.stringValueOfDescAttr());
                                            int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListMediumHeight.stringValueOfDescAttr());
                                            if (AppForms.oOptions.bIsMaximized)
                                            {
                                                currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                            }
                                            else
                                            {
                                                // Example: a width of 200, a height of 150 and a
                                                // SizeDiffMaxMin of 20 give 180 x 130 in a window
                                                // that is not maximized.
                                                currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                            }
                                            break;
                                        }
                                    case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Large:
                                        {
                                            int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListLargeWidth.stringValueOfDescAttr());
                                            int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListLargeHeight.stringValueOfDescAttr());
                                            if (AppForms.oOptions.bIsMaximized)
                                            {
                                                currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                            }
                                            else
                                            {
                                                currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                            }
                                            break;
                                        }
                                    case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_XLarge:
                                        {
                                            int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListXLargeWidth.stringValueOfDescAttr());
                                            int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuThumb_ListXLargeHeight.stringValueOfDescAttr());
                                            if (AppForms.oOptions.bIsMaximized)
                                            {
                                                currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                            }
                                            else
                                            {
                                                currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                            }
                                            break;
                                        }
                                }
                                break;
                            // Tiles use one fixed square size, whatever thumbnail size is
                            // selected and whatever the window state; Thumbnails (the moments by
                            // day) the square of the selected size.
                            case Manina.Windows.Forms.PhotoOrganizerView.Tiles:
                                iThumbInt = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuViewThumbDetails.stringValueOfDescAttr());
                                currentViewSize = new Size(iThumbInt, iThumbInt);
                                break;
                            case Manina.Windows.Forms.PhotoOrganizerView.Thumbnails:
                                iThumbInt = Convert.ToInt16(cGlobal.thumbnailViewSelected.stringValueOfDescAttr());
                                currentViewSize = new Size(iThumbInt, iThumbInt);
                                break;
                            // These views use the gallery-mode sizes under the same rule as
                            // Details: Small unchanged, and Medium to XLarge reduced by
                            // SizeDiffMaxMin unless the form is maximized.
                            case Manina.Windows.Forms.PhotoOrganizerView.List:
                            case Manina.Windows.Forms.PhotoOrganizerView.Gallery:
                            case Manina.Windows.Forms.PhotoOrganizerView.Pane:
                            case Manina.Windows.Forms.PhotoOrganizerView.Zoomed:
                            case Manina.Windows.Forms.PhotoOrganizerView.Pictures:
                            case Manina.Windows.Forms.PhotoOrganizerView.HorizontalStrip:
                            case Manina.Windows.Forms.PhotoOrganizerView.VerticalStrip:
                                {
                                    switch (cGlobal.thumbnailViewSelected)
                                    {
                                        case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Small:
                                            {
                                                int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeSmallWidth.stringValueOfDescAttr());
                                                int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeSmallHeight.stringValueOfDescAttr());
                                                currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                                break;
                                            }
                                        case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Medium:
                                            {
                                                int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeMediumWidth.stringValueOfDescAttr());
                                                int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeMediumHeight.stringValueOfDescAttr());
                                                if (AppForms.oOptions.bIsMaximized)
                                                {
                                                    currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                                }
                                                else
                                                {
                                                    currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                                }
                                                break;
                                            }
                                        case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_Large:
                                            {
                                                int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeLargeWidth.stringValueOfDescAttr());
                                                int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeLargeHeight.stringValueOfDescAttr());
                                                if (AppForms.oOptions.bIsMaximized)
                                                {
                                                    currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                                }
                                                else
                                                {
                                                    currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                                }
                                                break;
                                            }
                                        case cClientEnum.eOpenThumbnailMenuItem.mnuThumb_XLarge:
                                            {
                                                int icurSizewidth = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeXLargeWidth.stringValueOfDescAttr());
                                                int icurSizeheight = Convert.ToInt16(cClientEnum.eOpenThumbnailMenuItem.mnuGalleryModeXLargeHeight.stringValueOfDescAttr());

                                                if (AppForms.oOptions.bIsMaximized)
                                                {
                                                    currentViewSize = new Size(icurSizewidth, icurSizeheight);
                                                }
                                                else
                                                {
                                                    currentViewSize = new Size(icurSizewidth - cGlobal.SizeDiffMaxMin, icurSizeheight - cGlobal.SizeDiffMaxMin);
                                                }
                                                break;
                                            }
                                    }
                                }
                                break;
                        }
                        // Layout is suspended while size and visibility change, then resumed, so
                        // the grid lays itself out once and not after each change.
                        AppForms.oOptions.oResult.imageListView1.SuspendLayout();
                        // With XSmall selected, ThumbnailSize is not assigned at all, so the grid
                        // keeps the size it already had.
                        if (cGlobal.thumbnailViewSelected != cClientEnum.eOpenThumbnailMenuItem.mnuThumb_XSmall)
                        {
                            AppForms.oOptions.oResult.imageListView1.ThumbnailSize = currentViewSize;
                        }
                        imageListView1.Visible = true;
                        imageListView1.BringToFront();
                        AppForms.oOptions.oResult.imageListView1.ResumeLayout();

                        // Once the grid is back, the header's date-group menu and the result bar
                        // are refreshed and focus returns to the grid.
                        AppForms.oOptions.oResult.oResultHeader.ShowHideDateGroupMenu();
                        AppForms.oOptions.oResultBar.ShowResultBarPanel();
                        AppForms.oOptions.oResult.imageListView1.Focus();
                    }
                }
                else
                {
                    // Without items the empty state is shown without the header panel, since
                    // showHeader defaults to false. The result bar is then refreshed.
                    ofrmHelp_noPhotos_Event();
                    AppForms.oOptions.oResultBar.ShowResultBarPanel();
                }
            }
            catch (Exception exp)
            {
                // Only the exception message is logged, with the control's Name as context, not
                // the full exception.
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} >> ofrmHelp_oOpenForm_CloseMe_Event >> {1}", this.Name, exp.Message));
            }
        }

        /// <summary>
        /// Switches the panel to its empty state: both lists are hidden and sent to the back, and
        /// lblNoResult shows a message. pnlNoResult is shown only when the caller asks for it.
        /// </summary>
        public void ofrmHelp_noPhotos_Event(bool showHeader = false)
        {
            imageListView1.Visible = false;
            imageListView1.SendToBack();
            // ResultObjectListView is checked for null before it is hidden.
            if (ResultObjectListView != null)
            {
                ResultObjectListView.SendToBack();
                ResultObjectListView.Visible = false;
            }
            pnlNoResult.Visible = showHeader;
            lblNoResult.Visible = true;
            // Details gets its own message text. Every other view gets the general no-photos text.
            if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Details)
            {
                lblNoResult.Text = cResourceManager.LoadString("ImportPhotoPathsFrmIndexNoPhotos");
            }
            else
            {
                lblNoResult.Text = cResourceManager.LoadString("ucResultNoPhotos");
            }
            // In Pane, Thumbnails, Tiles and the two strip views, the start-organize button shows
            // when no photo records are loaded. If any records are loaded, or the view is another
            // one, the button is hidden.
            switch (imageListView1.CurrentView)
            {
                case Manina.Windows.Forms.PhotoOrganizerView.Pane:
                case Manina.Windows.Forms.PhotoOrganizerView.Thumbnails:
                case Manina.Windows.Forms.PhotoOrganizerView.Tiles:
                case Manina.Windows.Forms.PhotoOrganizerView.HorizontalStrip:
                case Manina.Windows.Forms.PhotoOrganizerView.VerticalStrip:
                    if (cGlobal.listImageFileInfo != null && cGlobal.listImageFileInfo.Count > 0)
                    {
                        btnNoResultStartOrganize.Visible = false;
                    }
                    else
                    {
                        btnNoResultStartOrganize.Visible = true;
                    }
                    break;
                default:
                    btnNoResultStartOrganize.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Hides the grid through UIThread, so it can be called from a worker thread. Nothing else
        /// is cleared: items, marks and the empty-state label stay as they are.
        /// </summary>
        public void ClearResults()
        {
            this.UIThread(() =>
            {
                imageListView1.Visible = false;

            });
        }

        #endregion

        #endregion

        #region A2. SORTING
        /// <summary>
        /// Orders a group by the sort in cGlobal.SortViewSelected: capture date, file write time,
        /// size or name, descending when cGlobal.ReverseSorted is set. The key and direction are
        /// chosen now, but the returned LINQ query is deferred, so the ordering runs each time the
        /// caller enumerates it. Null or empty input, and sort values not listed, come back
        /// unchanged. Count() enumerates the input once before any sort is chosen.
        /// </summary>
        public IEnumerable<cImageFileInfo> SortGroupOfImageList(IEnumerable<cImageFileInfo> groupOfImageList)
        {
            if (groupOfImageList != null && groupOfImageList.Count() > 0)
            {
                switch (cGlobal.SortViewSelected)
                {

                    case cClientEnum.eOpenSortMenuItem.mnuSort_Date:
                        {
                            if (cGlobal.ReverseSorted)
                            {
                                // The date sort reads exifInfo on each photo and the other sorts
                                // read fileItem, so the member used must be set on every item or
                                // the enumeration throws.
                                groupOfImageList = groupOfImageList.OrderByDescending(a => a.exifInfo.CaptureDate);
                            }
                            else
                            {
                                groupOfImageList = groupOfImageList.OrderBy(a => a.exifInfo.CaptureDate);
                            }
                        }
                        break;
                    case cClientEnum.eOpenSortMenuItem.mnuSort_ModifyDate:
                        {

                            if (cGlobal.ReverseSorted)
                            {
                                groupOfImageList = groupOfImageList.OrderByDescending(a => a.fileItem.LastWriteTime);
                            }
                            else
                            {
                                groupOfImageList = groupOfImageList.OrderBy(a => a.fileItem.LastWriteTime);
                            }
                        }
                        break;
                    case cClientEnum.eOpenSortMenuItem.mnuSort_Size:
                        {

                            if (cGlobal.ReverseSorted)
                            {
                                groupOfImageList = groupOfImageList.OrderByDescending(a => a.fileItem.FileSize);
                            }
                            else
                            {
                                groupOfImageList = groupOfImageList.OrderBy(a => a.fileItem.FileSize);
                            }
                        }
                        break;
                    case cClientEnum.eOpenSortMenuItem.mnuSort_Name:
                        {
                            if (cGlobal.ReverseSorted)
                            {
                                groupOfImageList = groupOfImageList.OrderByDescending(a => a.fileItem.FileName);
                            }
                            else
                            {
                                groupOfImageList = groupOfImageList.OrderBy(a => a.fileItem.FileName);
                            }
                        }

                        break;
                }
            }
            return groupOfImageList;
        }
        #endregion

        #region A3. CONVERTION
        /// <summary>
        /// Builds photo records from grid items. Each item's Tag is turned into text and parsed as
        /// an int key; items with no Tag, or whose Tag is not an integer, are skipped. When
        /// use_listImageFileInfo is true, the record for that key is fetched from
        /// cGlobal.listImageFileInfo and that stored object itself is changed. When it is false, a
        /// new record is built from the item's path, dates and size. Returns null when no records
        /// are loaded or no items are given. If an error is logged it returns the partly filled
        /// list.
        /// </summary>
        public List<cImageFileInfo> ConvertImageListItemToImageInfoList(IEnumerable<ImageListViewItem> listImageListViewItem, bool use_listImageFileInfo = true)
        {
            List<cImageFileInfo> listimages = new List<cImageFileInfo>();
            try
            {
                // This check applies even when new records are built, so with nothing loaded the
                // method returns null whatever the flag.
                if (cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0)
                {
                    return null;
                }
                if (listImageListViewItem == null || listImageListViewItem.Count() <= 0)
                {
                    return null;
                }
                foreach (ImageListViewItem file in listImageListViewItem)
                {
                    if (file.Tag != null)
                    {
                        int iKey = -1;
                        // Convert.ToString followed by TryParse accepts an int Tag or any Tag
                        // whose text is an integer; for example, Tag 42 gives key 42.
                        if (int.TryParse(Convert.ToString(file.Tag), out iKey))
                        {
                            // A failure for one item, such as a key missing from listImageFileInfo
                            // (KeyNotFoundException), is swallowed and that item is left out. The
                            // rest are still converted.
                            try
                            {
                                cImageFileInfo info = null;
                                if (use_listImageFileInfo)
                                {
                                    info = cGlobal.listImageFileInfo[iKey];
                                }
                                else
                                {
                                    info = new cImageFileInfo();
                                    // Outside Details, a new cExifInfo carries the parsed key as
                                    // its FileExifId.
                                    if (imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Details)
                                    {
                                        info.exifInfo = new cExifInfo();
                                        info.exifInfo.FileExifId = iKey;
                                    }
                                    info.key = iKey;
                                    info.fileItem.FullPath = file.FileName;
                                    info.fileItem.FileName = info.fileItem.FileName;
                                    info.exifInfo.CaptureDate = file.DateTaken;
                                    info.fileItem.LastWriteTime = file.DateModified;
                                    info.fileItem.FileSize = file.FileSize;

                                }
                                // These fields are copied from the item in both branches. Group
                                // text that is not an integer gives group 0, and a disabled item
                                // becomes a locked record.
                                info.isFavorite = file.favourite;
                                int icurGroup = 0;
                                int.TryParse(file.group, out icurGroup);
                                info.groupNumber = icurGroup;
                                info.groupTextLeft = file.groupTextLeft;
                                info.groupTextRight = file.groupTextRight;
                                info.isLocked = !file.Enabled;
                                info.isMark = file.Checked;
                                listimages.Add(info);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResult >> ConvertImageListItemToImageInfoList", exp);
            }
            return listimages;
        }

        /// <summary>
        /// Builds grid items from photo records, the reverse of
        /// ConvertImageListItemToImageInfoList. Records with a negative key are skipped, and an
        /// error on one record is logged and that record left out. Returns null for null or empty
        /// input. It also returns null when no records are loaded, unless the grid is in Details.
        /// </summary>
        public List<ImageListViewItem> ConvertImageInfoListToImageListItem(IEnumerable<cImageFileInfo> listImageFileInfo)
        {
            List<ImageListViewItem> imageListViewItem = new List<ImageListViewItem>();
            List<int> listExisitngImages = null;
            try
            {
                if (cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0)
                {
                    if (imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Details)
                    {
                        return null;
                    }
                }
                if (listImageFileInfo == null || listImageFileInfo.Count() <= 0)
                {
                    return null;
                }
                string rootnode = "";
                string folderNode = "";
                // In Pictures, all items share one header. The right text is the record count
                // followed by the loaded album text. The left text gives the capture dates of the
                // first and last record in input order, each shown in day format and then year
                // format. Count(), FirstOrDefault() and Last() each enumerate the input again.
                if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Pictures)
                {
                    rootnode = string.Format("{0} {1}", Convert.ToString(listImageFileInfo.Count()), cResourceManager.LoadString("frmExifPhotosInAlbum"));
                    folderNode = string.Format("{0} / {1} - {2} / {3}", new object[]	{
                                      listImageFileInfo.FirstOrDefault().exifInfo.CaptureDate.ToString(cGlobal.DateNodeDayFormat),
                                      listImageFileInfo.FirstOrDefault().exifInfo.CaptureDate.ToString(cGlobal.DateNodeYearFormat),
                                      listImageFileInfo.Last().exifInfo.CaptureDate.ToString(cGlobal.DateNodeDayFormat),
                                      listImageFileInfo.Last().exifInfo.CaptureDate.ToString(cGlobal.DateNodeYearFormat)
                                });

                }
                foreach (cImageFileInfo file in listImageFileInfo)
                {
                    if (file.key >= 0)
                    {
                        int iKey = -1;
                        if (int.TryParse(Convert.ToString(file.key), out iKey))
                        {
                            try
                            {
                                ImageListViewItem thumb = new ImageListViewItem();
                                // In List view the Tag holds the record's FileExifId, not its key,
                                // so ConvertImageListItemToImageInfoList treats that id as the key
                                // for such items.
                                if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.List)
                                {
                                    thumb.Tag = file.exifInfo.FileExifId;
                                }
                                else
                                {
                                    thumb.Tag = iKey;
                                }
                                thumb.group = Convert.ToString(file.groupNumber);
                                if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Pictures)
                                {
                                    thumb.groupTextLeft = folderNode;
                                }
                                else
                                {
                                    thumb.groupTextLeft = file.groupTextLeft;
                                }

                                // Every item gets rootnode as its right group text; outside
                                // Pictures that text is empty.
                                thumb.groupTextRight = rootnode;
                                thumb.Checked = file.isMark;
                                // Items start unselected. Enabled is the inverse of isLocked, the
                                // same pairing the reverse conversion uses when it sets isLocked
                                // from Enabled.
                                thumb.Selected = false;
                                thumb.Enabled = !file.isLocked;
                                // The heart follows the favourites list (the Favorite table), as
                                // in the other views; an album tile has no path.
                                thumb.favourite = file.fileItem.FullPath != null ? cGlobal.listFavorite.ContainsKey(file.fileItem.FullPath) : file.isFavorite;
                                thumb.DateTaken = file.exifInfo.CaptureDate;
                                thumb.DateModified = file.fileItem.LastWriteTime;
                                thumb.FileSize = file.fileItem.FileSize;
                                thumb.Text = file.fileItem.FileName;
                                thumb.ItemBackupStatus = file.ItemBackupStatus;
                                // In Details and Albums an item stands for an album. The record's
                                // FileExifId is matched to an AlbumId in cGlobal.listAlbums, and
                                // the item takes that album's name. When the cover path names a
                                // file that exists on disk, the item also takes that cover as its
                                // file. AlbumImagesCount is set to 0 on both branches. Other views
                                // take the photo's own path and exif id.
                                if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Details || imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Albums)
                                {
                                    cAlbum oCurAlbum = cGlobal.listAlbums.Where(p => p.AlbumId == file.exifInfo.FileExifId).FirstOrDefault();
                                    thumb.AlbumName = oCurAlbum.AlbumName;
                                    if (oCurAlbum.AlbumImages != null && oCurAlbum.AlbumImages.Count > 0 && cGlobal.listImageFileInfo.Count > 0)
                                    {
                                        thumb.AlbumImagesCount = 0;
                                        listExisitngImages = new List<int>();
                                        oCurAlbum.AlbumImages.All(pp =>
                                        {
                                            return true;
                                        });

                                        if (!string.IsNullOrEmpty(oCurAlbum.AlbumCoverPath))
                                        {
                                            string curCover = oCurAlbum.AlbumCoverPath;
                                            if (File.Exists(curCover))
                                            {
                                                thumb.FileName = curCover;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        thumb.AlbumImagesCount = 0;
                                    }
                                }
                                else
                                {
                                    thumb.FileName = file.fileItem.FullPath;
                                    thumb.exifId = file.exifInfo.FileExifId;
                                }
                                imageListViewItem.Add(thumb);
                            }
                            catch (Exception exp)
                            {
                                cGlobalSettings.oLogger.WriteLogException("ucResult >> ConvertImageInfoListToImageListItem", exp);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResult >> ConvertImageInfoListToImageListItem", exp);
            }
            finally
            {
                if (listExisitngImages != null)
                {
                    listExisitngImages.Clear();
                }
                listExisitngImages = null;
            }
            // If the outer try failed midway, the list holds the items built before the failure.
            return imageListViewItem;
        }

        #endregion

        #endregion

        #region B. EVENTS

        /// <summary>
        /// While a duplicate scan is running, a click goes to imageListView1_ItemMouseClick instead
        /// of the shared result view actions.
        /// </summary>
        private void imageListView1_MouseDown(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
        {
            if (AppForms.oOptions.progressType == ProgressType.ScanDuplicates)
            {
                imageListView1_ItemMouseClick(sender, e);
                return;
            }
            PhotoOrganizer.ResultViewActions.ImageListView_ItemClick(sender, e);
        }


        /// <summary>
        /// Keeps the marked state in step with the grid's check boxes. Checking adds the item's
        /// Text to cGlobal.dictMarkedPhotos and, in Details, refreshes the album name, count and
        /// cover. Unchecking removes the Text. The work is passed to UIThread, and the add-to-album
        /// button text is updated after that call.
        /// </summary>
        private void imageListView1_ItemChecked(object sender, ItemEventArgs e)
        {

            imageListView1.UIThread(() =>
                {
                    // The map is created on first use.
                    if (cGlobal.dictMarkedPhotos == null)
                    {
                        cGlobal.dictMarkedPhotos = new Dictionary<string, bool>();
                    }
                    if (e.Item.Checked)
                    {
                        // Checking adds one to the counter. Unchecking
                        // lowers it but never below zero.
                        cGlobal.CountPhotosForSelection += 1;
                        // Entries are keyed by item Text, so two checked items with the same text
                        // share one entry while the counter still rises for each. Example:
                        // checking two items named a.jpg gives a counter of 2 and one entry.
                        if (!cGlobal.dictMarkedPhotos.ContainsKey(e.Item.Text))
                        {
                            cGlobal.dictMarkedPhotos.Add(e.Item.Text, true);
                        }
                        // In Details the item's exifId is looked up as an album id. If no album
                        // matches, the item is left unchanged.
                        if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Details)
                        {
                            cAlbum oCalbum = cGlobal.listAlbums.Where(p => p.AlbumId == e.Item.exifId).FirstOrDefault();
                            if (oCalbum != null)
                            {
                                e.Item.AlbumName = oCalbum.AlbumName;
                                if (oCalbum.AlbumImages != null && oCalbum.AlbumImages.Count > 0)
                                {
                                    e.Item.AlbumImagesCount = 0;
                                    oCalbum.AlbumImages.All(r =>
                                    {
                                        return true;
                                    });

                                    if (!string.IsNullOrEmpty(oCalbum.AlbumCoverPath))
                                    {
                                        if (File.Exists(oCalbum.AlbumCoverPath))
                                        {
                                            e.Item.FileName = oCalbum.AlbumCoverPath;
                                        }
                                    }
                                }
                                else
                                {
                                    e.Item.AlbumImagesCount = 0;
                                }
                            }

                        }
                    }

                    else
                    {
                        if (cGlobal.CountPhotosForSelection > 0)
                        {
                            cGlobal.CountPhotosForSelection -= 1;
                        }
                        // Removal is by Text. Continuing the a.jpg example, unchecking one item
                        // drops the counter to 1 and removes the shared entry.
                        if (cGlobal.dictMarkedPhotos.ContainsKey(e.Item.Text))
                        {
                            cGlobal.dictMarkedPhotos.Remove(e.Item.Text);

                        }
                    }
                });
            // This runs outside the UIThread call and reaches the button through
            // AppForms.oOptions.oResult.
            AppForms.oOptions.oResult.ucAddPhotosToAlbum1.SetAddOrContinueButtonText();
        }

        /// <summary>
        /// The shared action handles the favourite click first. In Pictures, each selected item is
        /// then removed from both the grid and cGlobal.ImageItemsList, and the empty state shows
        /// once no items remain. Whatever the view, the grid is refreshed and the selection cleared
        /// afterwards.
        /// </summary>
        public void imageListView1_ItemfavouriteIconClick(object sender, ItemEventfavouriteArgs e)
        {
            try
            {
                PhotoOrganizer.ResultViewActions.ImageListView_ItemFavouriteIconClick(sender, e);
                if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.Pictures)
                {
                    // ToList copies the selection before the loop, so removing items does not
                    // change the collection being enumerated.
                    foreach (ImageListViewItem item in imageListView1.SelectedItems.Cast<ImageListViewItem>().ToList())
                    {
                        imageListView1.Items.Remove(item);
                        cGlobal.ImageItemsList.Remove(item);
                    }
                    AppForms.oOptions.oResultBar.ShowResultBarPanel();
                    if (imageListView1.Items.Count() == 0)
                    {
                        ofrmHelp_noPhotos_Event();
                    }
                }
                AppForms.oOptions.oResult.imageListView1.Refresh();
                imageListView1.SelectedItems.Clear();
            }
            catch (Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResult >> imageListView1_ItemfavouriteIconClick", exp);
            }
        }
        /// <summary>
        /// Drags with the right or middle button do nothing.
        /// </summary>
        private void imageListView1_ThumbnailDragging(object sender, ItemClickEventArgs e)
        {
            if (e.Buttons == MouseButtons.Left)
            {
                ucResult_ThumbnailDragging(sender, e);
            }
        }

        /// <summary>
        /// Each selection change refreshes the photo info on the result bar. When the selection
        /// becomes empty the focused item is cleared as well, so no item stays focused.
        /// </summary>
        private void imageListView1_SelectionChanged(object sender, EventArgs e)
        {
            AppForms.oOptions.oResultBar.showImageInfo();
            if (imageListView1.SelectedItems.Count == 0 && imageListView1.Items.FocusedItem != null)
            {
                imageListView1.Items.FocusedItem = null;
            }
        }

        /// <summary>
        /// Full-screen display runs on a named background thread, so the double-click handler
        /// returns at once. In the albums view the double click opens the album instead.
        /// </summary>
        private void imageListView1_ItemDoubleClick(object sender, EventArgs e)
        {
            // The cast requires the event arguments to be ItemClickEventArgs.
            if (imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.ePhotoAlbums)
            {
                PhotoOrganizer.ResultViewActions.ImageListView_ItemDoubleClick(sender, (ItemClickEventArgs)e);
                return;
            }
            // The thread is created with IsBackground left at its default of false, so the process
            // waits for it to finish.
            ThreadStart starter = () => DisplayFullscreenImage(null);
            new System.Threading.Thread(starter) { Name = "DisplayImageThread" }.Start();
        }

        /// <summary>
        /// Shows the double-clicked (selected) photo with the program the system opens photos
        /// with. Runs on the display thread, so the selection is read on the UI thread.
        /// </summary>
        private void DisplayFullscreenImage(object state)
        {
            try
            {
                string sFileName = null;
                // Invoke blocks the display thread until the UI thread has read the selection, so
                // sFileName is set before it is checked. With nothing selected, no file is opened.
                imageListView1.Invoke((MethodInvoker)delegate
                {
                    if (imageListView1.SelectedItems.Count > 0)
                        sFileName = imageListView1.SelectedItems[0].FileName;
                });
                if (!string.IsNullOrEmpty(sFileName))
                    PhotoOrganizer.ResultViewActions.OpenFile(sFileName);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucResult >> DisplayFullscreenImage", ex);
            }
        }

        /// <summary>
        /// A left-button drag of a thumbnail drags the selected photos' files out (to Explorer or
        /// an album).
        /// </summary>
        private void ucResult_ThumbnailDragging(object sender, ItemClickEventArgs e)
        {
            // Only selected items whose file exists on disk are dragged; if none exist, no drag
            // starts. The file-drop data is offered for copy only, so a drop does not move the
            // files.
            string[] files = imageListView1.SelectedItems.Select(i => i.FileName).Where(f => File.Exists(f)).ToArray();
            if (files.Length > 0)
                imageListView1.DoDragDrop(new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy);
        }

        /// <summary>
        /// While the grid makes many thumbnails at once it shows the wait cursor.
        /// </summary>
        private void imageListView1_DisplayWaitMessage(object sender, EventArgs e)
        {
            imageListView1.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Puts back the default cursor once DisplayWaitMessage's wait has ended.
        /// </summary>
        private void imageListView1_CloseWaitMessage(object sender, EventArgs e)
        {
            imageListView1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resting the mouse on the grid remembers the photo in the middle of the view, so the
        /// view can come back to it.
        /// </summary>
        private void imageListView1_MouseHover(object sender, EventArgs e)
        {
            UpdateMiddleItemAfterScroll();
        }

        #endregion
    }
}
