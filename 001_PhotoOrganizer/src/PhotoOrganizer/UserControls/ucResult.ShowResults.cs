/*
 * Builds the photo grid's item list and runs the background import that fills the shared image
 * catalogue. ShowImageListViewItemToUser turns catalogue keys into ImageListViewItem objects; when
 * no keys are given in the Albums view it uses the album list instead. It hands the items to
 * AddSortedItemsToImageList, which appends them to the shared cGlobal.ImageItemsList and can ask
 * ShowResultToImageListView to redraw the grid through RefreshMethod.
 * StartImoprtingImageByLazyLoading wires up and starts a BackgroundWorker. Its DoWork adds one
 * catalogue entry per file after the existing keys and attaches EXIF records read from SQLite,
 * either directly or in batches through SqlUpdateFileExifThis; its completion handler finishes the
 * progress bar and redraws. ShowResultHeader picks the visible header in pnlNoResult for the
 * current progress type, and StartLoadImages reloads photos under a write lock that it never waits
 * for.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Manina.Windows.Forms;
using PhotoOrganizerCore;
using QuareRel.Engine;
using PhotoOrganizer.UserControls;

using PhotoOrganizer.Sqlite;
using photo.ClassDictionary;
using QuareRel;

namespace PhotoOrganizer.UserControls
{
	public partial class ucResult : UserControl
	{
	    private void ShowScanProgress(string currentText)
		{
			// Only shows the wizard footer's buttons through the wizard border chain.
			AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
		}

		/// <summary>
		/// Updates the file delete progress on the UI thread
		/// </summary>
		/// <param name="sProgressString"></param>
		/// <param name="sProgressBarID"></param>
		/// <param name="sStatusText"></param><param name="sTimeLeft"></param>
		/// <param name="bShowImgProgressBar"></param>
		private void ucResult_UpdateFileDeleteProgress2(string sProgressString, int sProgressBarID, string sStatusText, string sTimeLeft, bool bShowImgProgressBar = false)
		{
			this.UIThread(delegate
			{
				UpdateProgressStatus(sStatusText, sProgressString, false, sProgressBarID);
			});
		}

		/// <summary>
		/// Updates the scan folder progress on the UI thread
		/// </summary>
		/// <param name="sFolder"></param>
		/// <param name="sFileFound"></param>
		/// <param name="bShowimage"></param>
		/// <param name="color"></param>
		private void ucResult_UpdateScanFolderProgress2(string sFolder, string sFileFound, bool bShowimage, int color)
		{
			this.UIThread(delegate
			{
				// Reports on progress bar 0, with the folder as the status text and the found-file
				// text as the progress string.
				UpdateProgressStatus(sFolder, sFileFound, false, 0);
			});
		}

		
		/// <summary>
		/// Show images to the list view using given key
		/// </summary>
		/// <param name="keys">listImageFileInfo key</param>
		/// <param name="clearItemArrayList">check if you want to clear the array</param>
		/// <param name="showUpdatedResult">check if want to re-render the list view</param>
		public void ShowImageListViewItemToUser(IEnumerable<int> keys, int GroupNumber, bool clearItemArrayList, bool showUpdatedResult, string groupTextLeft = "", string groupTextRight = "", bool sortItems = true)
		{
			try
			{
				DateTime Begin = DateTime.MaxValue;
				List<ImageListViewItem> sortedItems = new List<ImageListViewItem>();

				List<cImageFileInfo> array = new List<cImageFileInfo>();
				// Album mode needs both a null key list and the Albums view; any other combination
				// takes the catalogue path below.
				if (keys == null && imageListView1.CurrentView == PhotoOrganizerView.Albums)
				{
					// Albums are loaded on demand the first time the list is empty, so later calls
					// reuse cGlobal.listAlbums.
					if (cGlobal.listAlbums.Count == 0)
					{
						AppForms.oOptions.LoadAllAlbums();
					}

					if (cGlobal.sqliteLogger == null)
					{
						cGlobal.sqliteLogger = new cSqliteLogger();
					}

					for (int i = 0; i < cGlobal.listAlbums.Count; i++)
					{
						try
						{
							string groupText = string.Empty;
							// The built-in all-photos album is recognised by its localized display
							// name and left out of the grid.
							if (cGlobal.listAlbums[i].AlbumName != cResourceManager.LoadString("cArray_All_Photos"))
							{
								cImageFileInfo oinfo = new cImageFileInfo();
								// The album id fills both key and FileExifId, and the album's
								// create and modified dates fill the date fields the grid shows
								// for photos.
								oinfo.key = cGlobal.listAlbums[i].AlbumId;
								oinfo.fileItem = new cFileItem();
								oinfo.fileItem.FileName = cGlobal.listAlbums[i].AlbumName;
								oinfo.isFavorite = false;
								oinfo.groupNumber = GroupNumber;
								oinfo.groupTextLeft = cResourceManager.LoadString("cMediaFormatConvert_Albums");
								oinfo.groupTextRight = "";
								oinfo.isLocked = false;
								oinfo.exifInfo = new cExifInfo();
								oinfo.exifInfo.FileExifId = cGlobal.listAlbums[i].AlbumId;
								oinfo.exifInfo.CaptureDate = cGlobal.listAlbums[i].CreateDate;
								oinfo.fileItem.LastWriteTime = cGlobal.listAlbums[i].ModifiedDate;
								array.Add(oinfo);
							}
						}
						catch (Exception ex)
						{
							// A failure on one album is logged and only that album is dropped; the
							// loop goes on with the next.
							cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
						}
					}


					sortedItems = ConvertImageInfoListToImageListItem(array);
					
				}
				else
				{
					IEnumerable<int> BaseItemList = null;
					if (sortItems)
					{
						// Only keys present in the catalogue get through here, in the order
						// SortGroupOfImageList returns. With sortItems false, the caller's order
						// is kept and unknown keys are dropped by the ContainsKey test below.
						IEnumerable<cImageFileInfo> ifiList = cGlobal.listImageFileInfo.Where(x => keys.Contains(x.Key)).Select(x => x.Value);
						ifiList = SortGroupOfImageList(ifiList);
						BaseItemList = ifiList.Select(x => x.key);
					}
					else
					{
						BaseItemList = keys;
					}

					foreach (int key in BaseItemList)
					{
						try
						{
							if (cGlobal.listImageFileInfo.ContainsKey(key))
							{
								cImageFileInfo imageInfo = cGlobal.listImageFileInfo[key];
								// Files no longer on disk are skipped silently, so the grid can
								// end up with fewer items than keys.
								if (File.Exists(imageInfo.fileItem.FullPath))
								{
									ImageListViewItem oItem = new ImageListViewItem();

									// The item's Tag carries the EXIF id in the Photos, Favourites
									// and Folders views and the catalogue key in every other view;
									// the album check below uses the same id kind.
									if (imageListView1.CurrentView == PhotoOrganizerView.Photos ||
										imageListView1.CurrentView == PhotoOrganizerView.Favourites ||
										imageListView1.CurrentView == PhotoOrganizerView.Folders)
									{
										oItem.Tag = imageInfo.exifInfo.FileExifId;
									}
									else
									{
										oItem.Tag = imageInfo.key;
									}

									oItem.LastImportFavKey = imageInfo.key;
									oItem.FileName = imageInfo.fileItem.FullPath;
									oItem.group = GroupNumber.ToString();
									// The group number is also written back to the shared
									// catalogue entry, not just to the grid item.
									imageInfo.groupNumber = GroupNumber;
									oItem.Checked = imageInfo.isMark;
									oItem.Selected = false;
									// Locked entries appear disabled; the album check below can
									// disable more items but never re-enables one.
									oItem.Enabled = !imageInfo.isLocked;
									oItem.groupTextLeft = groupTextLeft;
									oItem.groupTextRight = groupTextRight;
									oItem.ItemBackupStatus = imageInfo.ItemBackupStatus;

									if (imageInfo.exifInfo != null)
									{
										oItem.exifId = imageInfo.exifInfo.FileExifId;
										// Favourites are matched by full path, and a null
										// favourites map means nothing is marked.
										oItem.favourite = cGlobal.listFavorite == null ? false : (cGlobal.listFavorite.ContainsKey(imageInfo.fileItem.FullPath) ? true : false);
									}


									// Entries without EXIF get DateTime.MaxValue as the date taken
									// and an empty size.
									oItem.DateTaken = imageInfo.exifInfo == null ? DateTime.MaxValue : imageInfo.exifInfo.CaptureDate;
									oItem.DateModified = imageInfo.fileItem.LastWriteTime;
									oItem.FileSize = imageInfo.fileItem.FileSize;
									oItem.Dimensions = imageInfo.exifInfo == null ? Size.Empty : new Size(imageInfo.exifInfo.ImageDimension.Width, imageInfo.exifInfo.ImageDimension.Height);
									// While the add-to-album panel is open, photos already in the
									// album being filled are disabled so they cannot be picked
									// twice.
									if (ucAddPhotosToAlbum1.Visible && cGlobal.TempSelectedAlbumExifIds != null)
									{
										if (imageListView1.CurrentView == PhotoOrganizerView.Photos ||
											imageListView1.CurrentView == PhotoOrganizerView.Favourites ||
											imageListView1.CurrentView == PhotoOrganizerView.Folders)
										{
											if (cGlobal.TempSelectedAlbumExifIds.Contains(imageInfo.exifInfo.FileExifId))
											{
												oItem.Enabled = false;
											}
										}
										else
										{
											if (cGlobal.TempSelectedAlbumExifIds.Contains(imageInfo.key))
											{
												oItem.Enabled = false;
											}
										}
									}

									sortedItems.Add(oItem);

								}
							}
						}
						catch (Exception ex)
						{
							// An error on one entry is logged and only that item is left out.
							cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
						}
					}
				}

				// All items built above go in as one batch, with the sort mode taken from
				// cGlobal.SortViewSelected.
				AddSortedItemsToImageList(cGlobal.SortViewSelected, sortedItems, clearItemArrayList, showUpdatedResult);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
			}
		}
			
			/// <summary>
			///  Add the sorted item list to the image item list array
			/// </summary>
			/// <param name="sortType"></param>
			/// <param name="SortItemsList"></param>
			/// <param name="clearItemArrayList"></param>
			/// <param name="showUpdatedResult"></param>
			public void AddSortedItemsToImageList(cClientEnum.eOpenSortMenuItem sortType, IEnumerable<ImageListViewItem> SortItemsList, bool clearItemArrayList, bool showUpdatedResult)
			{
				try
				{
					if (cGlobal.ImageItemsList == null)
					{
						cGlobal.ImageItemsList = new List<ImageListViewItem>();
					}

					// Clearing replaces the grid's contents; without it the new items are appended
					// after the earlier ones, as for a second group.
					if (clearItemArrayList)
					{
						cGlobal.ImageItemsList.Clear();
					}

					// A null or empty input adds nothing, but a redraw is still requested when
					// showUpdatedResult is set.
					if (SortItemsList != null && SortItemsList.Count() > 0)
					{
						cGlobal.ImageItemsList.AddRange(SortItemsList);
					}

					if (showUpdatedResult)
					{
						ShowResultToImageListView();
					}
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("This Issue", ex);

				}
				finally
				{
					if (SortItemsList != null)
					{
						SortItemsList = null;
					}
				}
			}

			public void ShowResultToImageListView()
			{
				// The call returns before the refresh happens, so the grid may not be updated yet
				// when the caller continues.
				Task.Factory.StartNew(delegate
				{
					try
					{
						// The items made for the result go into the grid on its UI thread.
						this.UIThread(RefreshMethod);
					}
					catch (Exception ex)
					{
						cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
					}
				});
			}
			public void ShowResultHeader()
			{
				try
				{
					ProgressType progressType = AppForms.oOptions.progressType;
					Control ctlFocus = null;
					switch (progressType)
					{
						case ProgressType.ScanDuplicates:
							// Only direct children of pnlNoResult are searched, matched by control
							// name.
							Control[] oTempControl = pnlNoResult.Controls.Find(oDuplicateHeader.Name, false);
							if (oTempControl.Count() > 0)
							{
								oTempControl[0].Visible = true;
								ctlFocus = oTempControl[0];
							}
							else
							{
								// An earlier duplicate header instance is reused, so only the
								// first use creates it.
								if (oDuplicateHeader == null)
								{
									oDuplicateHeader = new ucResultDuplicateHeader();
									oDuplicateHeader.Name = "oDuplicateHeader";
									oDuplicateHeader.Dock = DockStyle.Fill;
								}
								pnlNoResult.Controls.Add(oDuplicateHeader);
								oDuplicateHeader.Visible = true;
								ctlFocus = oDuplicateHeader;
							}

							showAddPhotosBar();
							// The duplicate count is shown on the result control that owns the
							// header: the options form's when no wizard view is active, otherwise
							// the wizard's.
							if (cGlobal.CurrentWizardView == cClientEnum.eWizardView.eViewNone)
							{
								AppForms.oOptions.oResult.oDuplicateHeader.showCurrentDuplicateCount(true);
							}
							else
							{
								AppForms.oWizard.oWizardResult.oDuplicateHeader.showCurrentDuplicateCount(true);
							}
							break;
						case ProgressType.Clean:
							break;
						default:
							// Unlike the duplicate case, this search also looks through nested
							// children.
							Control[] oMainControl = pnlNoResult.Controls.Find(oResultHeader.Name, true);

							if (oMainControl.Count() > 0)
							{
								if (oMainControl[0].IsDisposed)
								{
									oMainControl[0] = null;
									oMainControl[0] = new ucResultHeader();
									oMainControl[0].Name = "oResultHeader";
									oMainControl[0].Dock = DockStyle.Fill;
								}
								oMainControl[0].Visible = true;
								ctlFocus = oMainControl[0];
							}
							else
							{
								// A disposed control cannot be shown again, so a fresh header
								// replaces it before it is added.
								if (oResultHeader == null || oResultHeader.IsDisposed)
								{
									oResultHeader = null;
									oResultHeader = new ucResultHeader();
									oResultHeader.Name = "oResultHeader";
									oResultHeader.Dock = DockStyle.Fill;
								}
								pnlNoResult.Controls.Add(oResultHeader);
								oResultHeader.Visible = true;
								ctlFocus = oResultHeader;
							}

							oResultHeader.panelAction.Visible = true;
							break;
					}

					// Every other header in the host is hidden, leaving only the one chosen above
					// visible (none for Clean, which chooses none).
					foreach (Control ctl in pnlNoResult.Controls)
					{
						// Headers are compared by Name, so any control sharing the chosen header's
						// name also stays visible.
						if (ctlFocus == null || ctl.Name != ctlFocus.Name)
						{
							ctl.Visible = false;
						}
					}
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("This Issue", ex);

				}
			}
			public void StartLoadImages()
			{
				try
				{
					// With a zero timeout the attempt does not wait: if a load already holds the
					// lock, this call returns at once and does nothing.
					if (!ScanLock.TryEnterWriteLock(0))
						return;

					try
					{
						Cursor.Current = Cursors.WaitCursor;
						// The control is reset by Init before the photos for the current progress
						// type are loaded into it.
						Init();
						AppForms.oOptions.LoadPhotosForView(AppForms.oOptions.progressType);
					}
					finally
					{
						// The cursor and the lock are restored in finally, so a failed load does
						// not leave later loads locked out.
						Cursor.Current = Cursors.Default;
						ScanLock.SafeExitWriteLock();
					}
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
				}
			}

			public void StartImoprtingImageByLazyLoading()
			{
				// Handlers are removed before they are added, so a second call leaves each one on
				// the worker once.
				AppForms.oOptions.oBgLazyLoading.DoWork -= new DoWorkEventHandler(Worker_DoWorkLazyLoading);
				AppForms.oOptions.oBgLazyLoading.RunWorkerCompleted -= Worker_RunWorkerCompletedLazyLoading;
				AppForms.oOptions.oBgLazyLoading.DoWork += new DoWorkEventHandler(Worker_DoWorkLazyLoading);
				AppForms.oOptions.oBgLazyLoading.RunWorkerCompleted += Worker_RunWorkerCompletedLazyLoading;

				AppForms.oOptions.oOptionsTree.SelectTreeNode(8);

				// RunWorkerAsync throws InvalidOperationException while the worker is still busy,
				// so a second import must wait until the first completes.
				AppForms.oOptions.oBgLazyLoading.RunWorkerAsync();
			}

			/// <summary>
			/// When the folder images are loaded, the progress bar finishes and the result is shown.
			/// </summary>
			private void Worker_RunWorkerCompletedLazyLoading(object sender, RunWorkerCompletedEventArgs e)
			{
				// DoWork catches its own errors and also returns early on abort, so this handler
				// follows every run, aborted ones included.
				UpdateProgressStatus("", "", true, 100);
				ShowResultToImageListView();
			}

			/// <summary>
			/// Worker method to load folder images
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Worker_DoWorkLazyLoading(object sender, DoWorkEventArgs e)
			{
				if (cGlobal.listImageFileInfo == null)
				{
					cGlobal.listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
				}

				// New entries take keys after the existing ones: with 120 entries, file i = 3 gets
				// key 123.
				int count = cGlobal.listImageFileInfo.Count;

				List<FileInfo> filePathOfImageFiles = new List<FileInfo>();
				if (AppForms.oOptions.oCustomProgress == null)
				{
					AppForms.oOptions.oCustomProgress = new ucCustomProgress();
				}


				// The result bar switches into its scan state through UIThread before any files
				// are added.
				ControlExtensions.UIThread(AppForms.oOptions.oResultBar, delegate{
					AppForms.oOptions.oResultBar.RaiseScanDuplicateEvent();
				});

				eFuncRetVal eRes = cGlobal.sqliteLogger.FillTempTableWithScannedPath(filePathOfImageFiles.Select(x => x.FullName));
				Dictionary<string, cExifInfo> dicFileExif = new Dictionary<string, cExifInfo>();
				// If the temp table cannot be filled, the dictionary stays empty and every file
				// goes through the batched lookup instead.
				if (eRes == eFuncRetVal.SUCCESS)
				{
					cGlobal.sqliteLogger.LoadSqliteToTempDictionary(ref dicFileExif);
				}

				List<int> ExifIds = new List<int>();
				List<int> FileNamesWitouExif = new List<int>();

				try
				{
					// The main panel's content is swapped for the progress control on the UI
					// thread before the loop reports into it.
					ControlExtensions.UIThread(AppForms.oOptions, delegate
					{
						AppForms.oOptions.oMainPanel.Controls.Clear();
						AppForms.oOptions.oMainPanel.Controls.Add(AppForms.oOptions.oCustomProgress);
					});

					int fromCount = AppForms.oOptions.oCustomProgress.pbLazyAndExport.Width;
					int SqlLimit = 0;

					if (fromCount < filePathOfImageFiles.Count)
					{
						SqlLimit = filePathOfImageFiles.Count / fromCount;
					}

					for (int i = 0; i < filePathOfImageFiles.Count; i++)
					{
						// TryAdd leaves an existing entry under this key untouched, and the code
						// below then works on that entry. Filetype is the extension without its
						// dot, uppercased, plus a localized suffix, so ".jpg" becomes "JPG"
						// followed by that text.
						cGlobal.listImageFileInfo.TryAdd(i + count, new cImageFileInfo()
						{
							key = i + count,
							bHashFoundInDB = false,
							isLocked = false,
							Filetype = string.Format(filePathOfImageFiles[i].Extension.Substring(1, filePathOfImageFiles[i].Extension.Length - 1).ToUpper() + cResourceManager.LoadString("cSearch_Btn_File")),
							fileSizeWithUnit = AppFunctions.StrFormatByteSize(filePathOfImageFiles[i].Length),
							folderPath = FileFunctions.AddBackSlash(filePathOfImageFiles[i].DirectoryName),
							fileItem = new cFileItem() { FullPath = filePathOfImageFiles[i].FullName, FileName = filePathOfImageFiles[i].Name, FileExt = filePathOfImageFiles[i].Extension, FileSize = filePathOfImageFiles[i].Length, CreationTime = filePathOfImageFiles[i].CreationTime, LastWriteTime = filePathOfImageFiles[i].LastWriteTime },
							isFavorite = false
						});

						// Paths are lower-cased here, as in every EXIF lookup, so path matching
						// ignores case.
						cGlobal.MediaFilePathToFileId.TryAdd(filePathOfImageFiles[i].FullName.ToLower(), i + count);

						// On abort, the pending EXIF batch is flushed and the flag is reset so the
						// next import can run.
						if (cGlobal.LazyLoadingAbortNow == true)
						{
							if (FileNamesWitouExif.Count > 0)
							{
								SqlUpdateFileExifThis(FileNamesWitouExif);
							}
							ControlExtensions.UIThread(AppForms.oOptions.oResultBar, delegate
							{
								AppForms.oOptions.oResultBar.RaiseStaticContolEvent();
							});
							AppForms.oOptions.oCustomProgress = null;
							cGlobal.LazyLoadingAbortNow = false;
							// Returning from inside the try still runs the finally block, so
							// IdleControlEvent fires after the static-control event.
							return;
						}

						if (dicFileExif.ContainsKey(filePathOfImageFiles[i].FullName.ToLower()))
						{
							cGlobal.listImageFileInfo[i + count].exifInfo = dicFileExif[filePathOfImageFiles[i].FullName.ToLower()];
						}
						else
						{
							FileNamesWitouExif.Add(i + count);

							// Files without exif are collected and looked up in batches, one
							// database query per iExifBatchSize-th key instead of one per file; the
							// remainder is flushed after the loop.
							if ((i + count) % iExifBatchSize == 0)
							{
								SqlUpdateFileExifThis(FileNamesWitouExif);
								FileNamesWitouExif = new List<int>();

							}
						}
						// The loop blocks here between files until cGlobal.waitThread is signaled,
						// so clearing that handle from elsewhere halts the import.
						cGlobal.waitThread.WaitOne();


						DateTime capTime = default(DateTime);


						// A file whose exif is still pending in a batch, or a MinValue capture date,
						// is treated as no date, and the file's last write time places it in the date
						// tree instead.
						if (cGlobal.listImageFileInfo[count + i].exifInfo == null || cGlobal.listImageFileInfo[count + i].exifInfo.CaptureDate == DateTime.MinValue)
						{
							capTime = cGlobal.listImageFileInfo[count + i].fileItem.LastWriteTime;
						}
						else
						{
							capTime = cGlobal.listImageFileInfo[count + i].exifInfo.CaptureDate;
						}

						// Date nodes are kept per month, so a capture on any day of that month and
						// year reuses the same node.
						csDatesInMonth datesNode = cGlobal.ListDatetakenNodes.Where(x => x.dateTime.Month == capTime.Month && x.dateTime.Year == capTime.Year).FirstOrDefault();

						if (datesNode == null)
						{
							// Layout is suspended while the new month node is created, then
							// resumed.
							AppForms.oOptions.oOptionsTree.treeView.SuspendLayout();
							AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNode(capTime);
							AppForms.oOptions.oOptionsTree.treeView.ResumeLayout();
						}

						AddSortedItemToImageList(count + i);

						// The bar advances with the 1-based position, for example (3, 40) after
						// the third of 40 files.
						ControlExtensions.UIThread(AppForms.oOptions, delegate { AppForms.oOptions.SetProgressBarForDownloadLibrary((i + 1), filePathOfImageFiles.Count); });
					}
					// Files left in a partial batch after the loop get their EXIF lookup here.
					if (FileNamesWitouExif.Count > 0)
					{
						SqlUpdateFileExifThis(FileNamesWitouExif);
					}

				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("This Issue", ex);
				}
				finally
				{
					if (ExifIds != null)
					{
						ExifIds = null;
					}
					if (dicFileExif != null)
					{
						dicFileExif = null;
					}
					// In every case, including errors and abort, the result bar returns to idle
					// and the progress control reference is dropped.
					ControlExtensions.UIThread(AppForms.oOptions.oResultBar, delegate
						{
							AppForms.oOptions.oResultBar.IdleControlEvent();
						});
					AppForms.oOptions.oCustomProgress = null;
				}
			}

			/// <summary>
			/// Updates a list index in a dictionary item by retrieving SQLite file exif information
			/// </summary>
			/// <param name="FileNamesWitouExif"></param>
			private void SqlUpdateFileExifThis(List<int> FileNamesWitouExif)
			{
				if(FileNamesWitouExif.Count > 0)
				{
					// Lower-cased paths of the keys still in the catalogue are collected; the
					// database is read only if at least one was found.
					Dictionary<string, cFileItem> ListNewFilesOnly = new Dictionary<string, cFileItem>();
					for (int i = 0; i < FileNamesWitouExif.Count; i++)
					{
						if (cGlobal.listImageFileInfo.ContainsKey(FileNamesWitouExif[i]))
						{
							ListNewFilesOnly.Add(cGlobal.listImageFileInfo[FileNamesWitouExif[i]].fileItem.FullPath.ToLower(), cGlobal.listImageFileInfo[FileNamesWitouExif[i]].fileItem);
						}
					}
					if(ListNewFilesOnly.Count > 0)
					{
						// The EXIF records are read by path (lower case) from the database.
						Dictionary<string, cExifInfo> oExifInfoList = new Dictionary<string, cExifInfo>();
						// The whole temp dictionary is loaded and then matched against just the
						// keys of this batch.
						cGlobal.sqliteLogger.LoadSqliteToTempDictionary(ref oExifInfoList);
						for (int i = 0; i < FileNamesWitouExif.Count; i++)
						{
							if (cGlobal.listImageFileInfo.ContainsKey(FileNamesWitouExif[i]))
							{
								// A path with no record in the database leaves that entry's
								// exifInfo as it was, so the date tree falls back to the last
								// write time.
								if (oExifInfoList.ContainsKey(cGlobal.listImageFileInfo[FileNamesWitouExif[i]].fileItem.FullPath.ToLower()))
								{
									cGlobal.listImageFileInfo[FileNamesWitouExif[i]].exifInfo = oExifInfoList[cGlobal.listImageFileInfo[FileNamesWitouExif[i]].fileItem.FullPath.ToLower()];
								}
							}

						}
					}
				}
			}
	}
}
