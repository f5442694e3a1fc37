/*
 * Fills the result grid once a scan has produced its groups, choosing what to build from the
 * progress type in the options form. In duplicate scans, each group of two or more files becomes
 * grid items in the shared cGlobal.ImageItemsList, and these are handed to
 * ShowResultToImageListView. The all-photos and moments modes pass photo ids, a heading and a
 * count to ShowImageListViewItemToUser one group at a time, flagging the first and last group.
 * State is shared through cGlobal and the options form. The finally block asks for a grid refresh
 * on every exit, including early returns and logged exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manina.Windows.Forms;
using PhotoOrganizerCore;
using QuareRel.Engine;
using photo.ClassDictionary;
using PhotoOrganizer.UserControls.UpdatedTreeView;

namespace PhotoOrganizer.UserControls
{
    public partial class ucResult : UserControl
    {
        /// <summary>
        /// Grid changes go through UIThread. createForcefully lets the grid be rebuilt even after
        /// cGlobal.abortNow was set; without it, an abort leaves the grid as it was apart from the
        /// refresh in finally.
        /// </summary>
        public void objScanPhotos_onGroupCreated(float matchingLevel, bool createForcefully = false)
        {
            List<ImageListViewItem> imageList = null;
            IEnumerable<IGrouping<DateTime, KeyValuePair<int, cImageFileInfo>>> KeyValList = null;
            try
            {
                // An abort skips all building. Because this return sits inside the try block, the
                // finally block still calls RefreshMethod.
                if (cGlobal.abortNow && !createForcefully)
                {
                    return;
                }
                var type = AppForms.oOptions.progressType;
                switch (type)
                {
                    case ProgressType.ScanDuplicates:
                        int itemIndex = 0;
                        // With no groups at all, the grid is only redrawn, and ImageItemsList
                        // keeps whatever it held before this call.
                        if (cGlobal.arrAllFilesGrouping == null || cGlobal.arrAllFilesGrouping.Count <= 0)
                        {
                            AppForms.oOptions.oResult.imageListView1.UIThread(() => AppForms.oOptions.oResult.imageListView1.Refresh());
                            return;
                        }
                        // The grid shows the groups in its duplicate view (the table's group filter
                        // reads it).
                        imageListView1.UIThread(() => imageListView1.CurrentView = PhotoOrganizerView.DuplicateView);
                        // Only groups of more than one file are shown, so lone files never appear
                        // as duplicates.
                        var localImageItemsList = cGlobal.arrAllFilesGrouping.Where(g => g.childrenKey.Count > 1);
                        itemIndex = 0;
                        // ImageItemsList is shared and reused across calls, so an existing list is
                        // emptied rather than replaced. Without the Clear, items from an earlier
                        // scan would stay in the result alongside the new ones.
                        if (cGlobal.ImageItemsList == null)
                        {
                            cGlobal.ImageItemsList = new List<ImageListViewItem>();
                        }
                        else
                        {
                            cGlobal.ImageItemsList.Clear();
                        }
                        // Each member of a shown group becomes one grid item. childrenKey entries
                        // are keys into cGlobal.listImageFileInfo, and every field of the item is
                        // read from that entry.
                        foreach (cDuplicatesGroup arrfg in localImageItemsList)
                        {
                            itemIndex += 1;
                            arrfg.childrenKey.ForEach(cp =>
                            {
                                var item = new ImageListViewItem(cGlobal.listImageFileInfo[cp].filePath);
                                // The thumbnail flag is true only for the photo that is already
                                // selected. It is computed before the -1 check below, so a photo
                                // that becomes selected on this pass is fetched with the flag
                                // false.
                                var smallT = (cGlobal.SelectedImageBox == cp);
                                var image = cGlobal.GetImageThumb(cGlobal.listImageFileInfo[cp].filePath, smallT, cGlobal.thumbSmall, cGlobal.thumbLarge);
                                // -1 means nothing is selected. The first member of the first
                                // shown group then becomes the selection, and later members leave
                                // it alone because the value is no longer -1.
                                if (cGlobal.SelectedImageBox == -1)
                                {
                                    cGlobal.SelectedImageBox = cp;
                                }
                                item.Dimensions = cGlobal.listImageFileInfo[cp].exifInfo.Dimensions;
                                item.DateTaken = cGlobal.listImageFileInfo[cp].exifInfo.CaptureDate;
                                item.DateAccessed = DateTime.Now;
                                item.DateModified = cGlobal.listImageFileInfo[cp].exifInfo.CaptureDate;
                                item.FileSize = cGlobal.listImageFileInfo[cp].exifInfo.FileSize;
                                item.Hash = cGlobal.listImageFileInfo[cp].fileHash;
                                // The chained assignment also stores cp in cGlobal.gThumbID, so
                                // once the loops finish, gThumbID holds the key of the last item
                                // built.
                                item.ImageTag = new cImageItemTag
                                {
                                    imgIndex = cGlobal.gThumbID = cp
                                };
                                item.Localtion = cGlobal.listImageFileInfo[cp].filePath;
                                // The key, the photo's EXIF id and the group, as the grid's actions,
                                // its check box and the table read them.
                                item.Tag = cp;
                                item.exifId = cGlobal.listImageFileInfo[cp].exifInfo.FileExifId;
                                // The group number is turned into text and reused for the two
                                // header strings. For example, group 7 with three members gives
                                // "Group: 7" on the left and "Member found: 3" on the right.
                                item.group = cGlobal.listImageFileInfo[cp].groupNumber.ToString();
                                item.groupTextLeft = "Group: " + item.group;
                                item.groupTextRight = "Member found: " + arrfg.childrenKey.Count;
                                cGlobal.ImageItemsList.Add(item);
                            });
                        }
                        // The folder list is built only when it is still null and is then kept for
                        // later calls. Entries keyed -1 are left out, and each directory appears
                        // once, so files a/1.jpg, a/2.jpg and b/3.jpg give two paths.
                        if (cGlobal.folderPaths == null)
                        {
                            cGlobal.folderPaths = cGlobal.listImageFileInfo.Where(l=>l.Key != -1).Select(l => Path.GetDirectoryName(l.Value.filePath)).Distinct().ToList();
                        }
                        // The duplicate layout is drawn by ShowResultToImageListView, which works
                        // from the ImageItemsList rebuilt above, so the list must be complete
                        // before this call.
                        ShowResultToImageListView();
                        break;

                    case ProgressType.AllPhotos:
                        {
                            // All photos form a single group, ordered by SortGroupOfImageList. The
                            // heading uses the first and last photo in that order as the ends of
                            // the date range, each printed with the day and the year format.
                            var arrFiles = SortGroupOfImageList(cGlobal.listImageFileInfo.Select(x => x.Value));
                            var displayStr = string.Format(
                                "{0}_Year_{1}_-_{2}_Year_{3}",
                                arrFiles.FirstOrDefault().exifInfo.CaptureDate.ToString(cGlobalSettings.DateNodeDayFormat),
                                arrFiles.FirstOrDefault().exifInfo.CaptureDate.ToString(cGlobalSettings.DateNodeYearFormat),
                                arrFiles.Last().exifInfo.CaptureDate.ToString(cGlobalSettings.DateNodeDayFormat),
                                arrFiles.Last().exifInfo.CaptureDate.ToString(cGlobalSettings.DateNodeYearFormat));
                            // Group index 1 is passed, and both the first-group and last-group
                            // flags are true, because this is the only group sent.
                            ShowImageListViewItemToUser(arrFiles.Select(af => af.id), 1, true, true, displayStr,
                                arrFiles.Count().ToString() + cResourceManager.LoadString("_photos_of_your_collection."));
                            break;
                        }
                    case ProgressType.Moments:
                        {
                            // The moments layouts send ids rather than items, but the shared item
                            // list is still reset so no duplicate-scan items linger.
                            if (cGlobal.ImageItemsList == null)
                            {
                                cGlobal.ImageItemsList = new List<ImageListViewItem>();
                            }
                            else
                            {
                                cGlobal.ImageItemsList.Clear();
                            }
                            // Moments has three layouts, picked by the grid's current view: days
                            // for Thumbnails, months for Generic and years for Gallery. Any other
                            // view sends nothing.
                            if (imageListView1.CurrentView == PhotoOrganizerView.Thumbnails)
                            {
                                // Groups by calendar day, newest day first, the day the tree files
                                // the photo under (its file's date when it has no date taken).
                                KeyValList = (from pic in cGlobal.listImageFileInfo
                                              group pic by ucOptionsTree.GetMomentDate(pic.Value).Date
                                                  into grp
                                                  orderby grp.Key descending
                                                  select grp);
                                if (KeyValList == null) return;
                                var firstGroup = true;
                                var j = 0;
                                // totalCount is the number of days and is used only to spot the
                                // last group. Count runs the grouping query once, and the foreach
                                // below runs it again.
                                var totalCount = KeyValList.Count();
                                if (imageListView1.CurrentView == PhotoOrganizerView.Thumbnails)
                                {
                                    // With no photos, one empty call is made with the final flag
                                    // true, and the loop below has no pass.
                                    if (totalCount <= 0)
                                        ShowImageListViewItemToUser(new List<int>(), 0, true, true, "", "", true);

                                    // j numbers the groups from 1. The third argument is true only
                                    // for the first group, and the fourth only when j reaches
                                    // totalCount. Three days send (1, true, false), (2, false,
                                    // false) and (3, false, true); a single day sends (1, true,
                                    // true).
                                    foreach (var group in KeyValList)
                                    {
                                        j++;
                                        var arrFiles =
                                            SortGroupOfImageList(group.Select(x => x.Value));
                                        var groupDate = string.Empty;
                                        var firstOrDefault = arrFiles.FirstOrDefault();
                                        // When the sorted group yields no first photo, or that
                                        // photo has no EXIF data, the heading stays empty.
                                        if (firstOrDefault != null && firstOrDefault.exifInfo != null)
                                        {
                                            // A day equal to MinValue, or to the date part of
                                            // MaxValue, is labelled with the
                                            // "Time_is_not_specified" text. Any other day is
                                            // printed as day, month and year, each in its own
                                            // configured format.
                                            if (group.Key == DateTime.MinValue ||
                                                group.Key == DateTime.MaxValue.Date)
                                                groupDate = cResourceManager.LoadString("Time_is_not_specified");
                                            else
                                                groupDate =
                                                    string.Format("{0} {1} {2}",
                                                        group.Key.ToString(cGlobalSettings.DateNodeDayFormat), group.Key.ToString(cGlobalSettings.DateNodeMonthFormat),
                                                        group.Key.ToString(cGlobalSettings.DateNodeYearFormat));
                                        }

                                        if (totalCount == j)
                                        {
                                            if (firstGroup)
                                            {

                                                ShowImageListViewItemToUser(arrFiles.Select(af => af.id), j, true, true,
                                                    groupDate,
                                                    arrFiles.Count() + cResourceManager.LoadString(
                                                        "_photos_of_your_collection."));
                                                firstGroup = false;
                                            }

                                            else
                                            {

                                                ShowImageListViewItemToUser(arrFiles.Select(af => af.id), j, false, true,
                                                    groupDate,
                                                    arrFiles.Count() + cResourceManager.LoadString(
                                                        "_photos_of_your_collection."));
                                            }
                                        }
                                        else if (firstGroup)
                                        {
                                            ShowImageListViewItemToUser(arrFiles.Select(af => af.id), j, true, false,
                                                groupDate,
                                                arrFiles.Count() +
                                                cResourceManager.LoadString("_photos_of_your_collection."));
                                            firstGroup = false;
                                        }
                                        else
                                        {
                                            ShowImageListViewItemToUser(arrFiles.Select(af => af.id), j, false, false,
                                                groupDate,
                                                arrFiles.Count() +
                                                cResourceManager.LoadString("_photos_of_your_collection."));
                                        }
                                    }
                                }
                            }
                            else if (imageListView1.CurrentView == PhotoOrganizerView.Generic)
                            {
                                var firstGroup = true;
                                var j = 0;
                                var totalCount = 0;
                                var groupDate = "";
                                IOrderedEnumerable<KeyValuePair<int, cImageFileInfo>> sortedGroup = null;
                                try
                                {
                                    // Every photo in a year group shares that year, so ordering by
                                    // the moment date of each group's first photo, newest first,
                                    // sorts the years in descending order.
                                    var yearGroupedList = (from pic in cGlobal.listImageFileInfo
                                                           group pic by ucOptionsTree.GetMomentDate(pic.Value).Year
                                                               into grp
                                                               orderby ucOptionsTree.GetMomentDate(grp.First().Value) descending
                                                               select grp);

                                    // totalCount starts as the number of years. It is raised year
                                    // by year below so that, by the final year, it equals the
                                    // number of month groups and can mark the last one.
                                    totalCount = yearGroupedList.Count();
                                    if (totalCount <= 0)
                                        ShowImageListViewItemToUser(new List<int>(), j, true, true, "", "", true);

                                    foreach (var yearGroup in yearGroupedList)
                                    {
                                        var monthGroupedList = (from pic in yearGroup
                                                                group pic by ucOptionsTree.GetMomentDate(pic.Value).Month
                                                                    into grp
                                                                    orderby ucOptionsTree.GetMomentDate(grp.First().Value) descending
                                                                    select grp);
                                        // Each year with m months adds m - 1. With 2021 holding
                                        // three months and 2020 one: totalCount starts at 2 and
                                        // becomes 4 in 2021 while j reaches 3; in 2020, j becomes
                                        // 4 and matches. j trails totalCount until the final year,
                                        // so no earlier month is flagged last.
                                        if (monthGroupedList.Count() > 1)
                                            totalCount += monthGroupedList.Count() - 1;

                                        foreach (var group in monthGroupedList)
                                        {
                                            j++;
                                            // Photos inside a month run oldest first, while months
                                            // and years run newest first.
                                            sortedGroup = group.OrderBy(x => ucOptionsTree.GetMomentDate(x.Value));
                                            var firstItem = sortedGroup.FirstOrDefault();
                                            if (firstItem.Value.exifInfo != null)
                                            {
                                                // The month heading is taken from the oldest photo
                                                // in the group. A moment date of MinValue or
                                                // MaxValue gets the "Time_is_not_specified" text
                                                // instead.
                                                if (ucOptionsTree.GetMomentDate(firstItem.Value) == DateTime.MinValue ||
                                                    ucOptionsTree.GetMomentDate(firstItem.Value) == DateTime.MaxValue)
                                                    groupDate = cResourceManager.LoadString("Time_is_not_specified");
                                                else
                                                    groupDate = ucOptionsTree.GetMomentDate(firstItem.Value).ToString(cGlobalSettings.DateNodeMonthFormat) + " " +
                                                                ucOptionsTree.GetMomentDate(firstItem.Value).ToString(cGlobalSettings.DateNodeYearFormat);
                                            }

                                            // Same first/last flag rule as the day layout, counted
                                            // across all months of all years.
                                            if (totalCount == j)
                                            {
                                                if (firstGroup)
                                                {
                                                    ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, true, true, groupDate,
                                                        sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                                    firstGroup = false;
                                                }
                                                else
                                                {
                                                    ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, false, true, groupDate,
                                                        sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                                }
                                            }
                                            else if (firstGroup)
                                            {
                                                ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, true, false, groupDate,
                                                    sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                                firstGroup = false;
                                            }
                                            else
                                            {
                                                ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, false, false, groupDate,
                                                    sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                            }
                                            if (imageList != null)
                                            {
                                                imageList.Clear();
                                            }
                                            imageList = null;
                                            KeyValList = null;
                                            // The grid is refreshed after every month group, not
                                            // just once at the end.
                                            this.UIThread(RefreshMethod);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure stops the month loop at that point. Groups already
                                    // sent stay shown, and the outer finally still refreshes the
                                    // grid.
                                    cGlobalSettings.oLogger.WriteLogException("ucResult", ex);
                                }
                            }
                            // Gallery is tested with a separate if after the other two views, and
                            // it groups whole years with no month level.
                            if (imageListView1.CurrentView == PhotoOrganizerView.Gallery)
                            {
                                var groupDate = "";
                                var firstGroup = true;
                                var j = 0;
                                var totalCount = 0;
                                IOrderedEnumerable<KeyValuePair<int, cImageFileInfo>> sortedGroup = null;
                                try
                                {
                                    // Photos are sorted by year, newest first, and then grouped.
                                    // GroupBy keeps the order in which each key first appears, so
                                    // the year groups come out newest first.
                                    var eMDGroupedList = (from pic in cGlobal.listImageFileInfo
                                                          orderby ucOptionsTree.GetMomentDate(pic.Value).Year descending
                                                          group pic by ucOptionsTree.GetMomentDate(pic.Value).Year);

                                    // Here totalCount is simply the number of years, since each
                                    // year is one group.
                                    totalCount = eMDGroupedList.Count();
                                    if (totalCount <= 0)
                                        ShowImageListViewItemToUser(new List<int>(), j, true, true, "", "", true);

                                    foreach (var group in eMDGroupedList)
                                    {
                                        j++;
                                        sortedGroup = group.OrderBy(x => ucOptionsTree.GetMomentDate(x.Value));
                                        var firstItem = sortedGroup.FirstOrDefault();
                                        if (firstItem.Value.exifInfo != null)
                                        {
                                            if (ucOptionsTree.GetMomentDate(firstItem.Value) == DateTime.MinValue || ucOptionsTree.GetMomentDate(firstItem.Value) == DateTime.MaxValue)
                                            {
                                                groupDate = cResourceManager.LoadString("Time_is_not_specified");
                                            }
                                            else
                                            {
                                                // The heading is the year alone, printed with the
                                                // year format and taken from the group's oldest
                                                // photo.
                                                groupDate = ucOptionsTree.GetMomentDate(firstItem.Value).ToString(cGlobalSettings.DateNodeYearFormat);
                                            }
                                        }
                                        // Same first/last flag rule as the other layouts: with
                                        // years 2022 and 2021, 2022 is sent with (1, true, false)
                                        // and 2021 with (2, false, true).
                                        if (totalCount == j && sortedGroup != null)
                                        {
                                            if (firstGroup)
                                            {
                                                ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, true, true, groupDate,
                                                    sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                                firstGroup = false;
                                            }
                                            else
                                            {
                                                ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, false, true, groupDate,
                                                    sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                            }
                                        }
                                        else if (firstGroup)
                                        {
                                            ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, true, false, groupDate,
                                                sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                            firstGroup = false;
                                        }
                                        else
                                        {
                                            ShowImageListViewItemToUser(sortedGroup.Select(af => af.Value.id), j, false, false, groupDate,
                                                sortedGroup.Count() + cResourceManager.LoadString("_photos_of_your_collection."));
                                        }
                                    }
                                    if (imageList != null)
                                    {
                                        imageList.Clear();
                                    }
                                    imageList = null;
                                    KeyValList = null;
                                    // Unlike the month layout, the year layout refreshes the grid
                                    // once, after all year groups have been sent.
                                    this.UIThread(RefreshMethod);
                                }
                                catch (Exception ex)
                                {
                                    cGlobalSettings.oLogger.WriteLogException("ucResult", ex);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Errors from the duplicate and all-photos modes, and from the day layout, are
                // logged under "ucResult" and not rethrown to the caller.
                cGlobalSettings.oLogger.WriteLogException("ucResult", ex);
            }
            finally
            {
                // Runs on every exit path, so RefreshMethod is invoked through UIThread even after
                // an abort return, an empty-group return or a logged exception.
                if (imageList != null)
                {
                    imageList.Clear();
                }
                imageList = null;
                KeyValList = null;
                this.UIThread(RefreshMethod);
            }
        }
    }
}
