/*
 * Fills the photo grid imageListView1 of the result control, either by slotting one record into
 * the right group or by grouping a whole result set by day or by folder and passing each group to
 * ShowImageListViewItemToUser. Records come from cGlobal.listImageFileInfo, keyed by an int that
 * each grid item carries in its Tag. ConvertImageFileInfoIntoListViewItem turns a record into an
 * item whose groupTextLeft holds the header text for the current view. The two scan methods read
 * the grid back into a map from header to group number and position, which
 * AddSortedItemToImageList uses to join a group, or to open a new one and renumber the groups
 * after it. The time-period and folder loads call Init first and finish by filling the progress
 * bar, even when they return early or fail.
 */
namespace PhotoOrganizer.UserControls
{
  using Forms;
  using Manina.Windows.Forms;
  using PhotoOrganizerCore;
  using QuareRel.Engine;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.IO;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Threading;
  using System.Windows.Forms;
  using photo.ClassDictionary;
  using UpdatedTreeView;

  public partial class ucResult : UserControl
  {
    #region Methods
    /// <summary>
    /// Adds the record with this key to the grid without a full reload, choosing its group from the
    /// groups already shown.
    /// </summary>
    private void AddSortedItemToImageList(int Id)
    {
      // The view is read from the shared result control AppForms.oOptions.oResult, while the item
      // is added to this instance's imageListView1.
      var listView = AppForms.oOptions.oResult.imageListView1.CurrentView;
      switch (listView)
      {
        case PhotoOrganizerView.VIEW_DETAILS:
          {
            var Item = new ImageListViewItem();
            var oImageFileInfo = cGlobal.listImageFileInfo[Id];

            // If the file is gone, the blank item made above is what gets added.
            if (File.Exists(oImageFileInfo.fileItem.FullPath))
            {
              Item = ConvertImageFileInfoIntoListViewItem(Id);
            }

            // lock when modifying the image item listview.
            cGlobal.waitThread.WaitOne();

            this.UIThread(() =>
            {
              imageListView1.Items.Add(Item);
            });
          }

          break;
        case PhotoOrganizerView.VIEW_THUMBNAILS:
        case PhotoOrganizerView.VIEW_TILES:
          {
            DateTime dateTaken;

            // No EXIF yet, or a capture date of DateTime.MinValue, means there is no EXIF date, so
            // the file's last write time decides the day group.
            if (cGlobal.listImageFileInfo[Id].exifInfo == null || cGlobal.listImageFileInfo[Id].exifInfo.CaptureDate == DateTime.MinValue)
            {
              dateTaken = cGlobal.listImageFileInfo[Id].fileItem.LastWriteTime;
            }
            else
              dateTaken = cGlobal.listImageFileInfo[Id].exifInfo.CaptureDate;

            // Built from the grid as it is before this item is added; each key is a group header
            // parsed as a date.
            Dictionary<DateTime, cListInfo> listDateBasedOnGrouping = GetListOfViewsWithItsPosition();
            var oImageFileInfo = cGlobal.listImageFileInfo[Id];

            ImageListViewItem Item = new ImageListViewItem();
            if (File.Exists(oImageFileInfo.fileItem.FullPath))
            {
              Item = ConvertImageFileInfoIntoListViewItem(Id);
            }

            // An existing group for the same calendar day: the item takes that group's number.
            if (listDateBasedOnGrouping.ContainsKey(dateTaken.Date))
            {
              Item.group = listDateBasedOnGrouping[dateTaken.Date].viewText ?? "";
              // Convert.ToInt32 turns a null viewText into 0.
              oImageFileInfo.groupNumber = Convert.ToInt32(listDateBasedOnGrouping[dateTaken.Date].viewText);
              cGlobal.waitThread.WaitOne();

              this.UIThread(() =>
              {
                imageListView1.Items.Add(Item);

              });
            }
            else if (AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.VIEW_THUMBNAILS || AppForms.oOptions.oResult.imageListView1.CurrentView == PhotoOrganizerView.VIEW_TILES)
            {
              // to get the index of the last item in the list
              // to capture the date to check in the list of dates
              var listDisplayDate_Sorted = listDateBasedOnGrouping.OrderByDescending(l => l.Key).ToList();

              // Both stay -1 when no group is older than the item.
              int position_virtualItemImageListView = -1;
              int position_GroupNum_imageListView = -1;

              for (int i = 0; i < listDisplayDate_Sorted.Count; i++)
              {                
                // An item with no date taken is placed by its file's modified date instead.
                if (Item.DateTaken == DateTime.MinValue)
                {
                  if (listDisplayDate_Sorted[i].Key < Item.DateModified)
                  {
                    // The new group follows the group before the older one. Example: groups 10 May
                    // (number 0, last index 4) and 8 May (number 1, last index 9), item dated 9
                    // May: the match is at i = 1, so index 4 and number 0 are taken.
                    if (i > 0)
                    {
                      position_virtualItemImageListView = listDisplayDate_Sorted[i - 1].Value.index;
                      position_GroupNum_imageListView = Convert.ToInt32(listDisplayDate_Sorted[i - 1].Value.viewText);
                    }
                    else
                    {
                      // When even the newest group is older than the item, that first group's own
                      // position and number are used.
                      position_virtualItemImageListView = listDisplayDate_Sorted[i].Value.index;
                      position_GroupNum_imageListView = Convert.ToInt32(listDisplayDate_Sorted[i].Value.viewText);
                    }

                    break;
                  }
                }
                else if (listDisplayDate_Sorted[i].Key < Item.DateTaken)
                {
                    if (i > 0)
                    {
                        position_virtualItemImageListView = listDisplayDate_Sorted[i - 1].Value.index;
                        position_GroupNum_imageListView = Convert.ToInt32(listDisplayDate_Sorted[i - 1].Value.viewText);
                    }
                    else
                    {
                        position_virtualItemImageListView = listDisplayDate_Sorted[i].Value.index;
                        position_GroupNum_imageListView = Convert.ToInt32(listDisplayDate_Sorted[i].Value.viewText);
                    }

                    break;
                }
              }


              // The new group takes the next number, and every item after the chosen position
              // moves up one. In the example the item becomes group 1, and items 5 to 9 go from
              // group 1 to 2.
              if (position_virtualItemImageListView > -1)
              {
                Item.group = (position_GroupNum_imageListView + 1).ToString();
                oImageFileInfo.groupNumber = Convert.ToInt32(Item.group);
                // Items are renumbered in the grid and in their records together, so groupNumber
                // stays in step with the text in group.
                for (int i = position_virtualItemImageListView + 1; i < imageListView1.Items.Count; i++)
                {
                  imageListView1.Items[i].group = (Convert.ToInt32(imageListView1.Items[i].group) + 1).ToString();
                  // Each item's record is found by the listImageFileInfo key its Tag holds.
                  if (imageListView1.Items[i].Tag is int iKey && cGlobal.listImageFileInfo.ContainsKey(iKey))
                  {
                    cGlobal.listImageFileInfo[iKey].groupNumber = cGlobal.listImageFileInfo[iKey].groupNumber + 1;
                  }
                }
              }
              else if (listDisplayDate_Sorted.Count > 0)
              {
                Item.group = (Convert.ToInt32(listDisplayDate_Sorted.Last().Value.viewText) + 1).ToString();
                oImageFileInfo.groupNumber = Convert.ToInt32(Item.group);
              }
              else
              {
                // An empty grid starts numbering at 0.
                Item.group = 0.ToString();
                oImageFileInfo.groupNumber = Convert.ToInt32(Item.group);
              }

              cGlobal.waitThread.WaitOne();
              this.UIThread(() =>
              {
                
                imageListView1.Items.Add(Item);                

              });
            }

            // Runs for every branch of this view, after the add has been handed to UIThread.
            this.UIThread(imageListView1.Refresh);
          }

          break;
        case PhotoOrganizerView.VIEW_FOLDERS:
          {
            string winformLanguageName = "";
            int locationTreeNodeIndex = 0;

            this.UIThread(() =>
            {
            });
            // The folder path is looked up as the group keys hold it: each item's folder as
            // ConvertImageFileInfoIntoListViewItem writes it into groupTextLeft.
            string currentItemImageFolder = System.IO.Path.GetDirectoryName(cGlobal.listImageFileInfo[Id].fileItem.FullPath);
            // The root node of the options tree whose text equals the "loc" resource string;
            // SingleOrDefault gives null when none matches and throws when more than one does.
            TreeNode location_treenode = AppForms.oOptions.oOptionsTree.treeView.Nodes.Cast<TreeNode>().Where(l => l.Text == cResourceManager.LoadString("loc")).SingleOrDefault();
            if (currentItemImageFolder.Contains(winformLanguageName) || locationTreeNodeIndex == location_treenode.Index)
            {
              var Item = ConvertImageFileInfoIntoListViewItem(Id);
              var listInfoNew = new Dictionary<string, cListInfo>();

              // Keyed by folder path, from the headers of the items already shown.
              listInfoNew = GetListOfViewsWithItsPostionForAlbums();

              var oImageFileInfo = cGlobal.listImageFileInfo[Id];
              // The wait happens once, before whichever of the two adds below runs.
              cGlobal.waitThread.WaitOne();
              if (listInfoNew.ContainsKey(currentItemImageFolder))
              {
                Item.group = listInfoNew[currentItemImageFolder].viewText ?? "";
                oImageFileInfo.groupNumber = Convert.ToInt32(listInfoNew[currentItemImageFolder].viewText);

                this.UIThread(() =>
                {
                  imageListView1.Items.Add(Item);
                });

              }
              else
              {
                // A folder with no group yet gets the number after the group of the entry Last()
                // returns, or 0 on an empty grid.
                if (listInfoNew.Count > 0)
                {
                  Item.group = (Convert.ToInt32(listInfoNew.Last().Value.viewText) + 1).ToString();
                }
                else
                  Item.group = 0.ToString();

                oImageFileInfo.groupNumber = Convert.ToInt32(Item.group);
                this.UIThread(() =>
                {
                  imageListView1.Items.Add(Item);
                });

              }

              this.UIThread(imageListView1.Refresh);

            }

          }

          break;
      }
    }

    /// <summary>
    /// Where a group starts in the grid: the index of its first item and the group's text.
    /// </summary>
    private class cListInfo
    {
      /// <summary>
      /// The position in imageListView1.Items of the group's last item, as both scan methods record
      /// it.
      /// </summary>
      public int index;
      /// <summary>
      /// The group's number as text, the same value the items hold in group and that callers parse
      /// with Convert.ToInt32.
      /// </summary>
      public string viewText;
    }

    /// <summary>
    /// Scans the grid for places where group changes between neighbours and maps each group's
    /// header, read as a date, to its number and last position. An empty grid gives an empty map.
    /// </summary>
    private Dictionary<DateTime, cListInfo> GetListOfViewsWithItsPosition()
    {
      var listInfo = new Dictionary<DateTime, cListInfo>();

      if (this.imageListView1.Items.Count > 0)
      {
        // Stops one short of the end because each step compares an item with the next. Example:
        // groups 0,0,1,1,1 record index 1 for group 0 here and index 4 for group 1 after the loop.
        for (int i = 0; i < this.imageListView1.Items.Count - 1; i++)
        {
          if (this.imageListView1.Items[i].group != this.imageListView1.Items[i + 1].group)
          {
            var oListInfo = new cListInfo();
            oListInfo.index = i;
            oListInfo.viewText = this.imageListView1.Items[i].group;

            // Convert.ToDateTime parses with the current culture and throws FormatException when
            // the header is not a date.
            DateTime dtViewText = Convert.ToDateTime(this.imageListView1.Items[i].groupTextLeft);
            // When two groups share a header date, the first one scanned is kept.
            if (!listInfo.ContainsKey(dtViewText))
            {
              listInfo.Add(dtViewText, oListInfo);
            }

          }
        }

        // The last item always closes the final group, which the loop above never records.
        var oListInfoLast = new cListInfo();
        oListInfoLast.index = this.imageListView1.Items.Count - 1;
        oListInfoLast.viewText = this.imageListView1.Items[this.imageListView1.Items.Count - 1].group;
        DateTime dtViewTextLast = Convert.ToDateTime(this.imageListView1.Items[this.imageListView1.Items.Count - 1].groupTextLeft);
        if (!listInfo.ContainsKey(dtViewTextLast))
        {
          listInfo.Add(dtViewTextLast, oListInfoLast);
        }

      }

      return listInfo;
    }

    /// <summary>
    /// Same scan as GetListOfViewsWithItsPosition, but keyed by the raw header text, as the folders
    /// view needs.
    /// </summary>
    private Dictionary<string, cListInfo> GetListOfViewsWithItsPostionForAlbums()
    {
      var listInfo = new Dictionary<string, cListInfo>();

      if (this.imageListView1.Items.Count > 0)
      {
        for (int i = 0; i < this.imageListView1.Items.Count - 1; i++)
        {
          if (this.imageListView1.Items[i].group != this.imageListView1.Items[i + 1].group)
          {
            var oListInfo = new cListInfo();
            oListInfo.index = i;
            oListInfo.viewText = this.imageListView1.Items[i].group;

            string dtViewText = this.imageListView1.Items[i].groupTextLeft;
            if (!listInfo.ContainsKey(dtViewText))
            {
              listInfo.Add(dtViewText, oListInfo);
            }


          }
        }

        var oListInfoLast = new cListInfo();
        oListInfoLast.index = this.imageListView1.Items.Count - 1;
        oListInfoLast.viewText = this.imageListView1.Items[this.imageListView1.Items.Count - 1].group;
        string dtViewTextLast = this.imageListView1.Items[this.imageListView1.Items.Count - 1].groupTextLeft;
        if (!listInfo.ContainsKey(dtViewTextLast))
        {
          listInfo.Add(dtViewTextLast, oListInfoLast);
        }

      }

      return listInfo;
    }

    /// <summary>
    /// Builds a grid item from the record with this key, with the header text the current view
    /// groups by.
    /// </summary>
    private ImageListViewItem ConvertImageFileInfoIntoListViewItem(int Id)
    {
      var oImageFileInfo = cGlobal.listImageFileInfo[Id];

      var itemListViewIem = new ImageListViewItem();

      // For a missing file the item stays at its defaults, with no Tag, file name or header.
      if (File.Exists(oImageFileInfo.fileItem.FullPath))
      {
        // AddSortedItemToImageList finds an item's record through this Tag when it renumbers
        // groups.
        itemListViewIem.Tag = oImageFileInfo.key;
        itemListViewIem.FileName = oImageFileInfo.fileItem.FullPath;
        itemListViewIem.Checked = oImageFileInfo.isMark;
        itemListViewIem.Selected = false;
        itemListViewIem.Enabled = !oImageFileInfo.isLocked;

        switch (AppForms.oOptions.oResult.imageListView1.CurrentView)
        {
          case PhotoOrganizerView.VIEW_THUMBNAILS:
          case PhotoOrganizerView.VIEW_TILES:
            itemListViewIem.groupTextLeft = string.Format(cResourceManager.LoadString("DayYear"), oImageFileInfo.exifInfo.CaptureDate.ToString(cGlobal.DateNodeDayFormat), oImageFileInfo.exifInfo.CaptureDate.ToString(cGlobal.DateNodeYearFormat));
            break;
          case PhotoOrganizerView.VIEW_GALLERY:
            // Month, the "Stringis" resource formatted with an empty argument, then year.
            itemListViewIem.groupTextLeft = oImageFileInfo.exifInfo.CaptureDate.ToString(cGlobal.DateNodeMonthFormat) + string.Format(cResourceManager.LoadString("Stringis"), "") + oImageFileInfo.exifInfo.CaptureDate.ToString(cGlobal.DateNodeYearFormat);
            break;
          case PhotoOrganizerView.VIEW_TIMELINE:
            itemListViewIem.groupTextLeft = oImageFileInfo.exifInfo.CaptureDate.ToString(cGlobal.DateNodeYearFormat);
            break;
          case PhotoOrganizerView.VIEW_FOLDERS:
            itemListViewIem.groupTextLeft = System.IO.Path.GetDirectoryName(oImageFileInfo.fileItem.FullPath);
            break;
          case PhotoOrganizerView.VIEW_DETAILS:

            itemListViewIem.groupTextLeft = "";
            break;
        }

        itemListViewIem.groupTextRight = "";
        if (oImageFileInfo.exifInfo != null)
        {
          // Favourites are looked up by full path; when there is no favourite list the item is not
          // marked.
          itemListViewIem.favourite = (cGlobal.listFavorite == null ? false : cGlobal.listFavorite.ContainsKey(oImageFileInfo.fileItem.FullPath));
          itemListViewIem.exifId = oImageFileInfo.exifInfo.FileExifId;
        }

        itemListViewIem.DateTaken = oImageFileInfo.exifInfo.CaptureDate;
        itemListViewIem.DateModified = oImageFileInfo.fileItem.LastWriteTime;
      }

      return itemListViewIem;
    }

    private void completeBackgroundTasks(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Shows the photos of the chosen tree node's period, one group per day, newest day first.
    /// </summary>
    public void StartLoadImagesForSelectedTimePeriod(csDateTakenNodeInfo oDateTakenNode)
    {
      try
      {
        try
        {
          this.Init();

          // Nothing is loaded. The return still runs the finally block, so the progress bar is
          // filled and the tree updates run.
          if (cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0)
          {
            if (cGlobal.ImageItemsList != null && cGlobal.ImageItemsList.Count > 0)
              cGlobal.ImageItemsList.Clear();

            AppForms.oOptions.oResult.ofrmHelp_oOpenForm_CloseMe_Event(cGlobal.CurrentView);
            return;
          }

          IEnumerable<IGrouping<DateTime, KeyValuePair<int, cImageFileInfo>>> oGroupedListByMonth = null;

          // For any other dateType the query stays null and nothing is shown.
          switch (oDateTakenNode.dateType)
          {
            case csDateTakenNodeInfo.eDatePartType.All:
              // One group a day, newest first, by the date the tree files the photo under (its date
              // taken, or its file's date when it has none). Each later case narrows the set to the
              // chosen year, month or day first.
              oGroupedListByMonth = cGlobal.listImageFileInfo.GroupBy(s => ucOptionsTree.GetMomentDate(s.Value).Date).OrderByDescending(g => g.Key);
              break;
            case csDateTakenNodeInfo.eDatePartType.Year:
              oGroupedListByMonth = cGlobal.listImageFileInfo.Where(s => ucOptionsTree.GetMomentDate(s.Value).Year == oDateTakenNode.dateTime.Year).GroupBy(s => ucOptionsTree.GetMomentDate(s.Value).Date).OrderByDescending(g => g.Key);
              break;
            case csDateTakenNodeInfo.eDatePartType.Month:
              oGroupedListByMonth = cGlobal.listImageFileInfo.Where(s => ucOptionsTree.GetMomentDate(s.Value).Year == oDateTakenNode.dateTime.Year && ucOptionsTree.GetMomentDate(s.Value).Month == oDateTakenNode.dateTime.Month).GroupBy(s => ucOptionsTree.GetMomentDate(s.Value).Date).OrderByDescending(g => g.Key);
              break;
            case csDateTakenNodeInfo.eDatePartType.Day:
              oGroupedListByMonth = cGlobal.listImageFileInfo.Where(s => ucOptionsTree.GetMomentDate(s.Value).Date == oDateTakenNode.dateTime.Date).GroupBy(s => ucOptionsTree.GetMomentDate(s.Value).Date).OrderByDescending(g => g.Key);
              break;
          }

          if (oGroupedListByMonth != null)
          {
            // start to process
            int pos = 0;

            bool firstTime = true;

            // Count() runs the grouping once, and the foreach below runs it again, since the query
            // is not materialised.
            int totalGroup = oGroupedListByMonth.Count();
            #region "Nothing to display"
            // An empty period still calls ShowImageListViewItemToUser once, with no keys and both
            // first and last flags set.
            if (totalGroup <= 0)
            {
              ShowImageListViewItemToUser(new List<int>(),
                                          pos,
                                          true,
                                          true,
                                          "",
                                          "",
                                          true

                                          );
            }

            #endregion "Nothing to display"
            string dateKey = "";
            // to add each group to list based on the search results
            foreach (var eachGroup in oGroupedListByMonth)
            {
              // Within a day, records are ordered by the same moment date used for grouping; list
              // is also deferred, so Count() and Select each run it again.
              var list = (from kvp in eachGroup
                          select kvp.Value).OrderBy(l => ucOptionsTree.GetMomentDate(l));

              // The first record decides the header. A day key of DateTime.MinValue or of
              // DateTime.MaxValue's date gets the "ExifUnavailable" text instead of a date.
              if (list.FirstOrDefault().exifInfo != null)
              {
                if (eachGroup.Key == DateTime.MinValue || eachGroup.Key == DateTime.MaxValue.Date)
                {
                  dateKey = cResourceManager.LoadString("ExifUnavailable");
                }
                else
                {
                  dateKey = string.Format("{0} {1} {2}", eachGroup.Key.ToString(cGlobalSettings.DateNodeDayFormat), eachGroup.Key.ToString(cGlobalSettings.DateNodeMonthFormat), eachGroup.Key.ToString(cGlobalSettings.DateNodeYearFormat));

                }
              }
              else
              {

                // Without EXIF info the header is the day the group stands for (the file's date).
                dateKey = string.Format("{0} {1} {2}", eachGroup.Key.ToString(cGlobalSettings.DateNodeDayFormat), eachGroup.Key.ToString(cGlobalSettings.DateNodeMonthFormat), eachGroup.Key.ToString(cGlobalSettings.DateNodeYearFormat));
              }



              // Counted before the call, so the first group is 1 and the last equals totalGroup.
              pos++;
              // The third argument is true only for the first group, and the fourth only for the
              // last.
              if (firstTime)
              {
                ShowImageListViewItemToUser(list.Select(l => l.key),
                                            pos,
                                            true,
                                            (pos == totalGroup),
                                            dateKey,
                                            string.Format(cResourceManager.LoadString("DayImages"), list.Count().ToString(), cResourceManager.LoadString("Found")),
                                            false


                        );

                firstTime = false;
              }
              else
              {
                ShowImageListViewItemToUser(list.Select(l => l.key),
                                            pos,
                                            false,
                                            (pos == totalGroup),
                                            dateKey,
                                            string.Format(cResourceManager.LoadString("DayImages"), list.Count().ToString(), cResourceManager.LoadString("Found")),
                                            false

                        );

              }

            }
          }

        }
        catch (Exception Ex)
        {
          cGlobalSettings.oLogger.WriteLogException("StartLoadImagesForSelectedTimePeriod", Ex);
        }
        finally
        {
          // Runs on success, on a logged failure and on the early return above.
          this.UpdateProgressStatus(sTitle: "", sCaption: "", completeProcess: true, howmuchworkcompleted: 100);
          AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
        }
      }
      catch (Exception Ex)
      {
        // Catches what the finally block itself throws, so no failure leaves this method.
        cGlobalSettings.oLogger.WriteLogException("StartLoadImagesForSelectedTimePeriod", Ex);
      }
    }

    /// <summary>
    /// Starts the folder load on its own thread named "LoadImages" and returns at once; only
    /// NodeFolderPaths is passed on.
    /// </summary>
    public void StartLoadImagesForSelectedFolder(string dirPath, string nodeText, List<string> NodeFolderPaths)
    {
      try
      {
        Thread thrTagFile = new Thread(delegate()
        {
          this.LoadImages(FolderPaths: NodeFolderPaths);
        });
        thrTagFile.Name = "LoadImages";
        thrTagFile.Start();

      }
      catch (Exception Ex)
      {
        // Only failures in creating or starting the thread reach here; LoadImages logs its own
        // failures.
        cGlobalSettings.oLogger.WriteLogException("StartLoadImagesForSelectedFolder", Ex);
        return;
      }
    }

    /// <summary>
    /// Shows the given album records: they are sorted, turned into grid items and added in one call
    /// to AddSortedItemsToImageList.
    /// </summary>
    public void showAlbumImages(List<cImageFileInfo> dt)
    {
      List<ImageListViewItem> list = new List<Manina.Windows.Forms.ImageListViewItem>();
      List<cImageFileInfo> removedlist = new List<cImageFileInfo>();

      List<int> updatedOrder = null;

      try
      {
        var sortedList = this.SortGroupOfImageList(dt);

        list = this.ConvertImageInfoListToImageListItem(sortedList);

        AppForms.oOptions.oResult.AddSortedItemsToImageList(cGlobal.SortViewSelected, list, true, true);
      }
      catch (Exception Ex)
      {
        cGlobalSettings.oLogger.WriteLogException("Load image to from database", Ex);
      }
      finally
      {

        // This empties the same list object handed to AddSortedItemsToImageList, so anything that
        // call does with it must be done by the time it returns.
        if (list != null)
        {
          list.Clear();
        }

        list = null;

        if (removedlist != null)
        {
          removedlist.Clear();
        }

        removedlist = null;

        if (updatedOrder != null)
        {
          updatedOrder.Clear();
        }

        updatedOrder = null;
      }
    }

    /// <summary>
    /// Shows the loading progress on the main window's progress bar; a completed process fills
    /// it.
    /// </summary>
    private void UpdateProgressStatus(string sTitle, string sCaption, bool completeProcess, int howmuchworkcompleted)
    {
      try
      {
        // A completed process shows 100, and other values are clamped to 0 to 100, so 150 shows
        // 100 and -5 shows 0.
        AppForms.oOptions.SetProgressBarForDownloadLibrary(completeProcess ? 100 : Math.Max(0, Math.Min(100, howmuchworkcompleted)), 100);
      }
      catch (Exception Ex)
      {
        cGlobalSettings.oLogger.WriteLogException("UpdateProgressStatus", Ex);
      }
    }

    /// <summary>
    /// Shows the photos of the given folders, one group a folder, newest folder first.
    /// </summary>
    public void LoadImages(List<string> FolderPaths)
    {
      try
      {
        this.Init();
        if (cGlobal.listImageFileInfo == null || FolderPaths == null)
          return;
        // Paths get a trailing backslash and are lowercased, so a folder matches however its path
        // is cased or ended.
        List<string> folders = FolderPaths.Select(f => FileFunctions.AddBackSlash(f).ToLower()).ToList();
        // The groups key on folderPath as stored, not the normalised form, and that raw string
        // becomes each group's header. They are ordered by each folder's newest file write time.
        var groups = cGlobal.listImageFileInfo.Values
          .Where(p => p.folderPath != null && folders.Contains(FileFunctions.AddBackSlash(p.folderPath).ToLower()))
          .GroupBy(p => p.folderPath)
          .OrderByDescending(g => g.Max(p => p.fileItem.LastWriteTime))
          .ToList();
        // With no matching folder the grid is still told once that there is nothing to show.
        if (groups.Count <= 0)
          ShowImageListViewItemToUser(new List<int>(), 0, true, true, "", "", true);
        int pos = 0;
        foreach (var group in groups)
        {
          pos++;
          // pos == 1 marks the first group and pos == groups.Count the last; the header is the
          // folder path.
          ShowImageListViewItemToUser(group.Select(p => p.key), pos, pos == 1, pos == groups.Count, group.Key,
                                      string.Format(cResourceManager.LoadString("DayImages"), group.Count().ToString(), cResourceManager.LoadString("Found")), true);
          // Integer progress per group: with 3 groups it shows 33, 66 and 100.
          UpdateProgressStatus("", "", false, pos * 100 / groups.Count);
        }
      }
      catch (Exception Ex)
      {
        cGlobalSettings.oLogger.WriteLogException("LoadImages", Ex);
      }
      finally
      {
        // Fills the bar even after an early return or a logged failure.
        UpdateProgressStatus("", "", true, 100);
      }
    }

    /// <summary>
    /// The albums view: one tile an album (ShowImageListViewItemToUser builds them when it gets
    /// no keys in this view).
    /// </summary>
    private void ShowResultViewInTheImageListByExtensionSort()
    {
      imageListView1.CurrentView = PhotoOrganizerView.Albums;
      // No keys, position 1, and both first and last flags set, since the view is built in one
      // call.
      ShowImageListViewItemToUser(null, 1, true, true, "", "", true);
    }

    public void startLoadAlbumsView()
    {
      try
      {
        Init();
        // Init runs on the calling thread; the view switch and the album build are passed to
        // imageListView1's UIThread.
        imageListView1.UIThread(ShowResultViewInTheImageListByExtensionSort);

      }
      catch (Exception XT)
      {
        cGlobalSettings.oLogger.WriteLogException("AlbumUserControl.cs;ExportAlbum:Progressbar is incorrect to process since it related to Ui thread", XT);
      }
    }
    #endregion
  }
}
