/*
 * Reads metadata and content checksums for a working set of image files keyed by file id, stores
 * them in the SQLite ExifInfo table, and then drops byte-identical duplicates from that set.
 * ReadAllHashes flags files for a checksum when another file has the same size. It processes new,
 * modified or flagged files in parallel batches and writes each batch to the database before
 * starting the next. RemoveExactPhotos groups by size and then by CRC, so it relies on the CRC
 * values ReadAllHashes fills in. After organizing, InsertScanHistoryToDB writes a summary row and
 * returns a scan id, which InsertOrganizeHistoryToDB stamps on one row per file and per duplicate.
 * Every write goes through the shared cGlobalSettings.sqliteLogger. Its oDsUpdate table is reset
 * with a FillBlank call, filled with rows and flushed with UpdateViaDataSet, and exceptions are
 * logged rather than rethrown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Collections.Concurrent;
using PhotoOrganizerCore;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using PhotoOrganizer.Sqlite;
using PhotoOrganizer.ClassDictionary;
using System.Text.RegularExpressions;
using QuareRel;
using MediaDatabaseLogType = PhotoOrganizer.Sqlite.SqliteEnums.MediaDatabaseLogType;
using ExifInfoColumnsNames = PhotoOrganizer.Sqlite.SqliteEnums.ExifInfoColumnsNames;
using ScanHistoryColumnNames = PhotoOrganizer.Sqlite.SqliteEnums.ScanHistoryColumnNames;
using OrganizeHistoryColumnNames = PhotoOrganizer.Sqlite.SqliteEnums.OrganizeHistoryColumnNames;

namespace PhotoOrganizer.Organize
{
	public class ScanPhotos
	{

		public int PhotoCount;
		/// <summary>
		/// Raised from ReadAllHashes with a single shared stOrganizeProgress object whose fields
		/// are overwritten before each raise, so a handler must copy any values it wants to keep.
		/// </summary>
		public event delImportProgress evtImportProgress;
		/// <summary>
		/// Raised synchronously whenever cGlobalSettings.pauseOrganize is set, so the calling batch
		/// or worker does not continue until the handler returns.
		/// </summary>
		public event delPauseOrganizing evtPauseOrganizing;
		/// <summary>
		/// Set to true here and only read in RemoveExactPhotos, where it gates the CRC grouping of
		/// same-size files.
		/// </summary>
		bool doExifCollection=true;
		
		/// <summary>
		/// Both dictionaries are mutated in place: entries gain exifInfo, CRC and, for new files, a
		/// database FileExifId. Exceptions are logged, so on failure the caller keeps whatever was
		/// filled in before the error.
		/// </summary>
		public void ReadAllHashes(ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo,ref ConcurrentDictionary<string,int> MediaFilePathToFileId)
		{
			
			CancellationTokenSource oCancellationTokenSource=null;
			int fileNumber=0;
			int progressInterval=0;
			
			bool bCalculateSimilar=cGlobalSettings.isSimilarMatchChecked;
			
			stOrganizeProgress oOrganizeProgress=null;
			try
			{
				oCancellationTokenSource=new CancellationTokenSource();
				// The statement below uses All with lambdas that always return true only to force
				// enumeration. For each size shared by two or more files, it sets bCalcCRC when no
				// CRC is stored yet (CRC is 0) or when the file was modified; files with a unique
				// size keep their current flag.
				oOrganizeProgress=new stOrganizeProgress();
				//Create CRC for the files if the file size is same for 2 or more files
				listImageFileInfo.
						GroupBy(x => x.Value.fileItem.FileSize).
						Where(x => x.Count() > 1).
						All(x=>{x.All(y=>{y.Value.bCalcCRC= y.Value.CRC==0;if(y.Value.bFileModified){y.Value.bCalcCRC=true;} return true; }); return true;});
				
				// Only files that are new to the database, modified, or flagged for a CRC are
				// processed. For example, with A (500 bytes, CRC 0), B (500 bytes, stored CRC,
				// unmodified) and C (800 bytes, found in the database), only A is selected.
				// Split(1000) yields the batches that are handled one after another below.
				List<Dictionary<int,cImageFileInfo>> lstOfFiles=listImageFileInfo.
						Where(x=>!x.Value.bFileFoundInDb || x.Value.bFileModified || x.Value.bCalcCRC ).
						ToDictionary(x=>x.Key,x=>x.Value).Split(1000);
				
				// A ref parameter cannot be captured inside a lambda, so the dictionaries are
				// copied into locals for the parallel code and assigned back to the ref parameters
				// at the end.
				ConcurrentDictionary<int, cImageFileInfo> imageFileInfos=listImageFileInfo;
				ConcurrentDictionary<string,int> filePathToFileId=MediaFilePathToFileId;
				// Progress is reported only after a tenth of all entries have been counted. With
				// 5000 entries, progressInterval is 500, so the first event fires at fileNumber
				// 504, the first multiple of 9 above 500.
				progressInterval=imageFileInfos.Keys.Count/10;
				// Batches run sequentially. A cancellation request makes each remaining batch
				// return at once, so no further database writes happen after it.
				lstOfFiles.ForEach(y=>{
				                   	if(cGlobalSettings.IsCancellationRequested())
				                   		return;
				                   	if(cGlobalSettings.pauseOrganize)
				                   	{
				                   		evtPauseOrganizing(this,new EventArgs());
				                   	}
				                   	// The flag is shared by all workers of this batch. A worker
				                   	// that finds it set does not raise the pause event again while
				                   	// another worker is inside the handler.
				                   	bool doPauseCheck=false;
				                   	y.AsParallel().
				                   		WithDegreeOfParallelism(AppFunctions.GetMaxDegreeOfParallelism()).
				                   		WithCancellation(oCancellationTokenSource.Token).
				                   		ForAll(x=>{
				                          try
				                          {
				                          // Returning here skips only this file; the other workers
				                          // check the same setting for their own items.
				                          if(cGlobalSettings.IsCancellationRequested())
				                             	return;
				                          	if(cGlobalSettings.pauseOrganize && !doPauseCheck)
				                   				{
				                   					doPauseCheck=true;
				                   					evtPauseOrganizing(this,new EventArgs());
				                   					doPauseCheck=false;
				                   				}
				                          	fileNumber++;
				                          	// The modulo 9 check limits how often the UI is
				                          	// notified. For example, fileNumber 18 raises an event
				                          	// only if progressInterval is below 18.
				                          	if(((fileNumber % 9)==0) && fileNumber > progressInterval )
				                          		{ 
		                          		// Sleep(0) gives up the rest of the time slice before the
		                          		// progress handler runs.
		                          		Thread.Sleep(0);
		                          		oOrganizeProgress.sOriginalPath=x.Value.fileItem.FullPath;
		                          		oOrganizeProgress.FileNumber=fileNumber;
		                          		oOrganizeProgress.TotalCount=imageFileInfos.Keys.Count;
		                          		evtImportProgress(this,oOrganizeProgress);
				                          		}
				                          	
				                          	
				                          	try
				  		                  		{
				                            	// Only files not yet in the database get metadata
				                            	// here. Modified files are re-read later by
				                            	// UpdateExifInfo, which keeps their existing row id.
				                            	if(!x.Value.bFileFoundInDb )
				                            		x.Value.exifInfo=SetExifInfo(x.Value,x.Key,ref imageFileInfos);
				                            	// The CRC is recomputed only for files flagged
				                            	// above, so unique-size unmodified files keep their
				                            	// stored CRC.
				                            	if(x.Value.bCalcCRC)
				                            		x.Value.CRC=AppFunctions.GetImagePartsCRC(x.Value.fileItem.FullPath,16,4096);
				                            	
				                          		
						  		                }
						  		                catch(Exception e)
						  			            {
						  		                 	 // The inner catch logs a failed metadata read or CRC
						  		                 	 // without stopping other files. The outer catch
						  		                 	 // covers the progress and pause code.
						  		                 	 cGlobalSettings.oLogger.WriteLogException("ReadAllHashes",e,false);			  		                	
						  			            }
				                          }
				                          catch(Exception e)
				                          {
				                          	cGlobalSettings.oLogger.WriteLogException("ReadAllHashes",e,false);
				                          }
				                  		}
				                          	);
				                          
				                          // Database writes run on this thread after the parallel
				                          // pass over the batch finishes. Modified files get a
				                          // full row update, and known unmodified files get only
				                          // their new CRC.
				                          UpdateExifInfo(y.Where(x=>x.Value.bFileModified).Select(x=>x.Key),ref imageFileInfos);
				                          UpdateCRCInfo(y.Where(x=>!x.Value.bFileModified && x.Value.bFileFoundInDb && x.Value.bCalcCRC).Select(x=>x.Key),ref imageFileInfos);
				                          
				                          // New files are inserted last, which also gives their
				                          // exifInfo the FileExifId values that RemoveExactPhotos
				                          // and the history rows read later.
				                          PostInsertUpdateExif(y.Where(x=>!x.Value.bFileFoundInDb).Select(x=>x.Key),ref imageFileInfos,ref filePathToFileId);
                       });
				
				// The final event has an empty path and the final count, so a listener can treat
				// it as the end of the scan.
				oOrganizeProgress.sOriginalPath="";
				oOrganizeProgress.FileNumber=fileNumber;
				oOrganizeProgress.TotalCount=imageFileInfos.Keys.Count;
				evtImportProgress(this,oOrganizeProgress);
				
				listImageFileInfo=imageFileInfos;
				MediaFilePathToFileId=filePathToFileId;
			}
			catch(Exception e)
			{
				cGlobalSettings.oLogger.WriteLogException("ReadAllHashes",e,false);
			}
			finally
			{
				oCancellationTokenSource=null;
				oOrganizeProgress=null;
			}
		}

		/// <summary>
		/// Removed duplicate photos from the input list based on the file size and hash calculated in ReadAllHashes function
		/// </summary>
		public void RemoveExactPhotos(ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo,cDuplicateHistory oDuplicateHistory)
		{
			// Holds the keys of every duplicate except the first file of each group, which stays
			// in the dictionary.
			System.Collections.Generic.List<int> listKey=null;
			
			try
			{
				int photoCountBeforeDed=listImageFileInfo.Keys.Count;
				
				// Zero-byte files are left out, and only sizes shared by at least two files can
				// hold duplicates.
				var grouppedImagefInfo=listImageFileInfo.Where(x=>x.Value.fileItem.FileSize > 0).GroupBy( x => x.Value.fileItem.FileSize ).Where(x=>x.Count() > 1 );
				
				CancellationTokenSource cts = new CancellationTokenSource();
								
				listKey=new List<int>();
				int duplicateGroupNumber=0;
				foreach(var y in grouppedImagefInfo){
				  if(doExifCollection){
					//Here group the duplicate files found in the same size,because previous section may returned
					//different duplicates groups with idet file size and no crc values
					var CRCgroups=y.GroupBy(x =>x.Value.CRC).Where (x =>x.Count () >1);
					    
						// Each CRC shared by two or more files of the same size forms one
						// duplicate group. For example, sizes of 500 bytes with A(CRC 7), B(CRC 7)
						// and C(CRC 9) give the group {A, B}: A is kept, B is recorded and
						// removed, and C stays untouched.
						foreach(var onegroup in CRCgroups.ToList()){
							
								bool bFirst=true;
								duplicateGroupNumber++;
								cDupicateGroups oDupGroup=new cDupicateGroups();
								oDupGroup.DupOrginalPathInfo=new List<DuplicateOrganizeInfo>();
								oDupGroup.GroupNumber=duplicateGroupNumber;
								foreach(var onePhoto in onegroup){
							    	// The group number is stored on every member, including the
							    	// kept first file, so later code can link the kept file to its
							    	// copies.
							    	onePhoto.Value.GroupNumberDuplicate=duplicateGroupNumber;  
								   	if(bFirst){bFirst=false;}
								   	else{
								   		listKey.Add(onePhoto.Key);
								   		// The entry reads exifInfo.FileExifId, so each duplicate
								   		// must have exifInfo set by ReadAllHashes beforehand.
								   		oDupGroup.DupOrginalPathInfo.Add(new DuplicateOrganizeInfo{
								   		                                 	DupOrginalPath=onePhoto.Value.fileItem.FullPath,
								   		                                 	DupExifId=onePhoto.Value.exifInfo.FileExifId,
								   		                                 	excludOrganize=true,
								   		                                 	FileSize=onePhoto.Value.fileItem.FileSize
								   		                                 });
								   		}
								   }
							  		// Each group goes into the history even though only the
							  		// non-first members are listed in it.
							  		oDuplicateHistory.DuplicatePhotos.Add(oDupGroup);
							};
						  }
						};
					   
				//Clear all the duplicates
				cImageFileInfo dummy=null;
				
				// Keys are removed only after all groups are built, so the lazily evaluated
				// grouping queries run over an unchanged dictionary.
				foreach(int key in listKey) 
				{
				   listImageFileInfo.TryRemove(key,out dummy);
				}
						
			}
			catch(Exception e)
			{
				cGlobalSettings.oLogger.WriteLogException("RemoveExactPhotos",e,false);
			}
			finally
			{
				if(listKey!=null)
					listKey.Clear();
				listKey=null;
			}
		}

		/// <summary>
		/// On success, imageInfo.exifInfo is replaced by a new cExifInfo built from the decoded
		/// image. The same object is returned, so callers that assign the result get the same
		/// reference.
		/// </summary>
		public cExifInfo SetExifInfo(cImageFileInfo imageInfo,int key,ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo) 
		{
		
		 try
           {
						System.IO.Stream fStream=null;
						// The stream stays open while the image is in use because Image.FromStream
						// requires its stream for the lifetime of the image; both are disposed by
						// the nested using blocks.
						using(fStream=File.OpenRead(imageInfo.fileItem.FullPath))
						{
					    Image imageOriginal=null;
					    // The two false arguments turn off embedded color management and full
					    // image data validation when loading.
					    using(imageOriginal=System.Drawing.Image.FromStream(fStream, false, false))
					    {
						imageInfo.exifInfo=new cExifInfo(imageOriginal,key,ref listImageFileInfo,false);
					    }
						}
					}
		 			catch(Exception)
		 			{
       					// If the file cannot be opened or decoded, a blank record with CaptureDate
       					// set to DateTime.MinValue is stored. The database code later writes this
       					// as the same value used for an unknown date.
       					imageInfo.exifInfo=new cExifInfo();
       					imageInfo.exifInfo.CaptureDate=DateTime.MinValue;
       				}
          		
		 return imageInfo.exifInfo;
          
		}
		
		/// <summary>
		/// Inserts ExifInfo rows for new files and then gives them ids. The id counter is read
		/// before the insert, so the n-th inserted row gets lastExifId + n; for example, with a
		/// last id of 120 and three new files, the ids are 121, 122 and 123.
		/// </summary>
		private void PostInsertUpdateExif(IEnumerable<int> photoArray,ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo,ref ConcurrentDictionary<string,int> MediaFilePathToFileId)
		{
				
						try
						{
							// Resets the shared update table to an empty ExifInfo layout before
							// rows are added. Any call that later reuses oDsUpdate for another
							// table resets it again.
							cGlobalSettings.sqliteLogger.FillBlankDataSetForTableExifInfo();
							
							int lastExifId=cGlobalSettings.sqliteLogger.GetLastExifId();
											
							foreach (int i in photoArray)
				  			{
								// A negative FileExifId marks a record without a database row yet,
								// so entries that already have an id are not inserted twice.
								if(listImageFileInfo[i].exifInfo!=null && listImageFileInfo[i].exifInfo.FileExifId<0 && !listImageFileInfo[i].bFileFoundInDb)
								{
									DataRow drExifInfo=cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
									ConvertImageFileInfoToDataRow(listImageFileInfo[i],ref drExifInfo);
									cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(drExifInfo);
								}
							}
							// Ids are handed out only if the flush reports success. This loop must
							// use the same filter and order as the insert loop, or the ids would
							// shift against the rows.
							if(cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet(MediaDatabaseLogType.ExifInfo.ToString(),true,true))
							{
								foreach (int i in photoArray)
				  				{
									if(listImageFileInfo[i].exifInfo!=null && listImageFileInfo[i].exifInfo.FileExifId<0 && !listImageFileInfo[i].bFileFoundInDb)
									{
										lastExifId++;
										listImageFileInfo[i].exifInfo.FileExifId=lastExifId;
						  			}
				  				}
							}
							
						}
						catch(Exception e)
						{
							cGlobalSettings.oLogger.WriteLogException("ScanPhotos.PostInsertUpdateExif",e,false);
						}
						
		}
		
		/// <summary>
		/// Rewrites the full ExifInfo row for modified files in place and keeps the row id they
		/// already have. Entries whose FileExifId is -1 are skipped, since no row exists to update.
		/// </summary>
		private void UpdateExifInfo(IEnumerable<int> photoArray,ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
		{
						try
						{
							foreach (int i in photoArray)
				  			{
								if(listImageFileInfo[i].exifInfo.FileExifId!=-1)
								{
									// SetExifInfo replaces exifInfo with a new object whose id
									// comes from the fresh read, so the stored id is saved first
									// and restored right after.
									int fileExifId=ExtensionMethods.Clone<int>((object)listImageFileInfo[i].exifInfo.FileExifId);
									SetExifInfo(listImageFileInfo[i],i,ref listImageFileInfo);
									listImageFileInfo[i].exifInfo.FileExifId=fileExifId;
									// Dates are turned into seconds by the helper before the
									// update; unlike the insert path, this code does no MinValue
									// or MaxValue check of its own.
									double captureDate=ExtensionMethods.GetSecondsFromDateTimeInDB(listImageFileInfo[i].exifInfo.CaptureDate);
									double lastWriteTime=ExtensionMethods.GetSecondsFromDateTimeInDB(listImageFileInfo[i].exifInfo.dateModified);
									double creationTime=ExtensionMethods.GetSecondsFromDateTimeInDB(listImageFileInfo[i].exifInfo.dateCreated);
									// Column names, the byte array and the values are matched by
									// position, 15 of each, so a column added or moved must change
									// all three arrays at the same index. The row is chosen by its
									// Id.
									cGlobalSettings.sqliteLogger.osqlDBWriter.updateData(MediaDatabaseLogType.ExifInfo.ToString(),
									                                              new string[]{ ExifInfoColumnsNames.CaptureDate.ToString(),
									                                              	ExifInfoColumnsNames.CreationTime.ToString(),
									                                              	ExifInfoColumnsNames.LastWriteTime.ToString(),
									                                              	ExifInfoColumnsNames.FileSize.ToString(),
									                                              	ExifInfoColumnsNames.GpsLatitude.ToString(),
									                                              	ExifInfoColumnsNames.GpsLongitude.ToString(),
									                                              	ExifInfoColumnsNames.PixelWidth.ToString(),
									                                              	ExifInfoColumnsNames.PixelHeight.ToString(),
									                                              	ExifInfoColumnsNames.DpiWidth.ToString(),
									                                              	ExifInfoColumnsNames.DpiHeight.ToString(),
									                                              	ExifInfoColumnsNames.Orientation.ToString(),
									                                              	ExifInfoColumnsNames.CameraModel.ToString(),
									                                              	ExifInfoColumnsNames.CameraMaker.ToString(),
									                                              	ExifInfoColumnsNames.ISO.ToString(),
									                                              		ExifInfoColumnsNames.CRC.ToString()},
									                                              new byte[]{4,4,4,4,2,2,4,4,4,4,1,1,1,1,4},
									                                              new object[]{captureDate,
									                                              		creationTime,
									                                              		lastWriteTime,
									                                              		listImageFileInfo[i].fileItem.FileSize,
									                                              		listImageFileInfo[i].exifInfo.latitudeDegree,
									                                              		listImageFileInfo[i].exifInfo.longitudeDegree,
									                                              		listImageFileInfo[i].exifInfo.ImageDimension.Width,
									                                              		listImageFileInfo[i].exifInfo.ImageDimension.Height,
									                                              		listImageFileInfo[i].exifInfo.HorizontalResolution,
									                                              		listImageFileInfo[i].exifInfo.VerticalResolution,
									                                              		listImageFileInfo[i].exifInfo.Orientation,
									                                              		listImageFileInfo[i].exifInfo.CameraModel,
									                                              		listImageFileInfo[i].exifInfo.CameraMaker,
									                                              		listImageFileInfo[i].exifInfo.ISOSpeedRating,
									                                              		listImageFileInfo[i].CRC
									                                              			},
									                                              String.Format("{0}={1}", ExifInfoColumnsNames.Id.ToString(), listImageFileInfo[i].exifInfo.FileExifId), 
																					new string[]{ExifInfoColumnsNames.Id.ToString()}, 
																					new byte[]{4}, new object[]{listImageFileInfo[i].exifInfo.FileExifId}
									                                              );
								}
				  			}
						}
						catch(Exception e)
						{
							cGlobalSettings.oLogger.WriteLogException("ScanPhotos.UpdateExifInfo",e,false);
						}
		}
		
		/// <summary>
		/// Writes only the CRC column for files already in the database and not modified, keyed on
		/// their existing FileExifId. The method issues one update per file.
		/// </summary>
		private void UpdateCRCInfo(IEnumerable<int> photoArray,ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
		{
						try
						{
							foreach (int i in photoArray)
				  			{
								cGlobalSettings.sqliteLogger.osqlDBWriter.updateData(MediaDatabaseLogType.ExifInfo.ToString(),
								                                              new string[]{ 
								                                              		ExifInfoColumnsNames.CRC.ToString()
								                                              	},
								                                              new byte[]{
								                                              		2
								                                              			},
								                                              new object[]{
								                                              		listImageFileInfo[i].CRC
								                                              			},
								                                              String.Format("{0}={1}", ExifInfoColumnsNames.Id.ToString(), listImageFileInfo[i].exifInfo.FileExifId), 
																				new string[]{ExifInfoColumnsNames.Id.ToString()}, 
																				new byte[]{4}, new object[]{listImageFileInfo[i].exifInfo.FileExifId}
								                                              );
							}
						}
						catch(Exception e)
						{
							cGlobalSettings.oLogger.WriteLogException("ScanPhotos.UpdateCRCInfo",e,false);
						}
		}
		
		/// <summary>
		/// Fills an ExifInfo insert row from a file entry. The path is written first, so an entry
		/// without metadata still gets a row with just its path and default values in the other
		/// columns.
		/// </summary>
		private void ConvertImageFileInfoToDataRow(cImageFileInfo imageInfo,ref DataRow dr)
		{
						try
						{
							dr[ExifInfoColumnsNames.FilePath.ToString()]=imageInfo.fileItem.FullPath;
							if(imageInfo.exifInfo==null)
								return;
							
							double lastWriteTime=0;
							// Times are stored as seconds since 1970-01-01. Both DateTime.MinValue
							// and DateTime.MaxValue become the seconds up to DateTime.MaxValue,
							// about 253,402,300,800, so an unknown date always gets that single
							// value.
							if(imageInfo.fileItem.LastWriteTime==DateTime.MinValue || imageInfo.fileItem.LastWriteTime==DateTime.MaxValue)
							{
								DateTime maxTime=DateTime.MaxValue;
								lastWriteTime=maxTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							else
							{
								lastWriteTime=imageInfo.fileItem.LastWriteTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							double captureDate=0;
							// The same mapping applies to the capture date, which is
							// DateTime.MinValue for files that SetExifInfo could not decode.
							if(imageInfo.exifInfo.CaptureDate==DateTime.MinValue || imageInfo.exifInfo.CaptureDate==DateTime.MaxValue)
							{
								DateTime maxTime=DateTime.MaxValue;
								captureDate=maxTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							else
							{
								captureDate=imageInfo.exifInfo.CaptureDate.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							dr[ExifInfoColumnsNames.CaptureDate.ToString()]=captureDate;
							dr[ExifInfoColumnsNames.LastWriteTime.ToString()]=lastWriteTime;
							dr[ExifInfoColumnsNames.GpsLatitude.ToString()]=imageInfo.exifInfo.latitudeDegree;
							dr[ExifInfoColumnsNames.GpsLongitude.ToString()]=imageInfo.exifInfo.longitudeDegree;
							dr[ExifInfoColumnsNames.PixelWidth.ToString()]=imageInfo.exifInfo.ImageDimension.Width;
							dr[ExifInfoColumnsNames.PixelHeight.ToString()]=imageInfo.exifInfo.ImageDimension.Height;
							dr[ExifInfoColumnsNames.DpiWidth.ToString()]=imageInfo.exifInfo.HorizontalResolution;
							dr[ExifInfoColumnsNames.DpiHeight.ToString()]=imageInfo.exifInfo.VerticalResolution;
							dr[ExifInfoColumnsNames.Orientation.ToString()]=imageInfo.exifInfo.Orientation;
							dr[ExifInfoColumnsNames.FileSize.ToString()]=imageInfo.fileItem.FileSize;
							dr[ExifInfoColumnsNames.CameraModel.ToString()]=imageInfo.exifInfo.CameraModel;
							dr[ExifInfoColumnsNames.CameraMaker.ToString()]=imageInfo.exifInfo.CameraMaker;
							dr[ExifInfoColumnsNames.ISO.ToString()]=imageInfo.exifInfo.ISOSpeedRating;
							dr[ExifInfoColumnsNames.CRC.ToString()]=imageInfo.CRC;
						}
						catch(Exception e)
						{
							cGlobalSettings.oLogger.WriteLogException("ScanPhotos.ConvertImageFileInfoToDataRow",e,false);
						}
		}
		
		/// <summary>
		/// Writes one summary row for a scan and returns the id from GetLastScanId after the flush,
		/// or 0 if any step throws.
		/// </summary>
		public int InsertScanHistoryToDB(DateTime startTime, DateTime EndTime, int ScanCount, int DuplicateFound, int OrganizeCopied,int OrganizeMoved
		                                 , cOrganizeSettings oOrganizeSettings,int alreadyOrganized,int organizeStatus,int processedCount)
		{
						double startTime1=0;
						double endTime1=0;
							
						try
						{
		 					cGlobalSettings.sqliteLogger.FillBlankDataSetForScanHistory();
						
						    DataRow drScanHistory=cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
					    	startTime1=startTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
			    			endTime1=EndTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
						
							drScanHistory[ScanHistoryColumnNames.ScanStart.ToString()]=startTime1;
							drScanHistory[ScanHistoryColumnNames.ScanEnd.ToString()]=endTime1;
							drScanHistory[ScanHistoryColumnNames.ScanCount.ToString()]=ScanCount;
							drScanHistory[ScanHistoryColumnNames.DuplicateFound.ToString()]=DuplicateFound;
							drScanHistory[ScanHistoryColumnNames.OrganizeCopied.ToString()]=OrganizeCopied;
							drScanHistory[ScanHistoryColumnNames.OrganizeMoved.ToString()]=OrganizeMoved;
							drScanHistory[ScanHistoryColumnNames.DestinationFolder.ToString()]=FileFunctions.RemoveEndBackSlash(oOrganizeSettings.Folder.Destination);
							drScanHistory[ScanHistoryColumnNames.Drive.ToString()]=System.IO.Path.GetPathRoot(oOrganizeSettings.Folder.Destination);
							
							// Counts are based on moved or copied files, depending on the mode.
							// For example, when copying with processedCount 100, OrganizeCopied 90
							// and alreadyOrganized 30, this gives NewOrganized 60,
							// TotalOrganizedCount 90 and OrganizedFailedCount 10.
							if(oOrganizeSettings.IsMovePhotos)
							{
								drScanHistory[ScanHistoryColumnNames.NewOrganized.ToString()]=OrganizeMoved-alreadyOrganized;
								drScanHistory[ScanHistoryColumnNames.TotalOrganizedCount.ToString()]=OrganizeMoved;
								drScanHistory[ScanHistoryColumnNames.OrganizedFailedCount.ToString()]=processedCount-OrganizeMoved;
							}
							else
							{
								drScanHistory[ScanHistoryColumnNames.NewOrganized.ToString()]=OrganizeCopied-alreadyOrganized;
								drScanHistory[ScanHistoryColumnNames.TotalOrganizedCount.ToString()]=OrganizeCopied;
								drScanHistory[ScanHistoryColumnNames.OrganizedFailedCount.ToString()]=processedCount-OrganizeCopied;
							}
							drScanHistory[ScanHistoryColumnNames.AlreadyOrganized.ToString()]=alreadyOrganized;
							drScanHistory[ScanHistoryColumnNames.Status.ToString()]=organizeStatus;
							// The scan type is stored as 1 for a system scan and 2 for any other
							// scan.
							drScanHistory[ScanHistoryColumnNames.ScanType.ToString()]=oOrganizeSettings.IsSystemScan?1:2;
							drScanHistory[ScanHistoryColumnNames.TotalImagesToOrganize.ToString()]=processedCount;
							drScanHistory[ScanHistoryColumnNames.DeleteDuplicate.ToString()]=oOrganizeSettings.IsDeleteDuplicates;
							cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(drScanHistory);
							cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet(MediaDatabaseLogType.ScanHistory.ToString(),true,true);
							
														
							return cGlobalSettings.sqliteLogger.GetLastScanId();
							
						}
						catch(Exception e)
									{
										cGlobalSettings.oLogger.WriteLogException("ScanPhotos.InsertScanHistoryToDB",e,false);
									}
						return 0;
		}
		
		/// <summary>
		/// Adds one history row per organized file and one per removed duplicate, all under ScanId,
		/// and then flushes them in one UpdateViaDataSet call. Each row has its own try, so a
		/// failing entry is logged and skipped while the rest are still written.
		/// </summary>
		public void InsertOrganizeHistoryToDB(int ScanId,IEnumerable<cImageFileInfo> listImageFileInfo,cDuplicateHistory oDuplicateHistory,cOrganizeSettings oOrganizeSettings)
		{
						DataRow drOrganizeHistory;
						
						try
						{
						cGlobalSettings.sqliteLogger.FillBlankDataSetForOrgnizeHistory();
						
					foreach (cImageFileInfo inFileInfo  in listImageFileInfo)
					{
						try
						{
							drOrganizeHistory=cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
							drOrganizeHistory[OrganizeHistoryColumnNames.ScanId.ToString()]=ScanId;
							// Reads exifInfo and fileItem without null checks; a missing one
							// throws into the per-row catch, and that file gets no complete row.
							drOrganizeHistory[OrganizeHistoryColumnNames.FileExifId.ToString()]=inFileInfo.exifInfo.FileExifId;
							drOrganizeHistory[OrganizeHistoryColumnNames.SourceFile.ToString()]=inFileInfo.fileItem.FullPath;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsDuplicate.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.Deleted.ToString()]=oOrganizeSettings.IsDeleteDuplicates?1:0;
							drOrganizeHistory[OrganizeHistoryColumnNames.ExcludeOrganize.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsQueuedForBackUp.ToString()]=1;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsBackedUp.ToString()]=(int)inFileInfo.ItemBackupStatus;
							// The organize time is cut to whole seconds by the long cast.
							drOrganizeHistory[OrganizeHistoryColumnNames.OrganizeTime.ToString()]=(long)(inFileInfo.OrganizeTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
							drOrganizeHistory[OrganizeHistoryColumnNames.IsExcludedFromBack.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.BackupPriority.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.FileSize.ToString()]=inFileInfo.fileItem.FileSize;
							drOrganizeHistory[OrganizeHistoryColumnNames.CameraModel.ToString()]=inFileInfo.exifInfo.CameraModel;
							drOrganizeHistory[OrganizeHistoryColumnNames.CameraMaker.ToString()]=inFileInfo.exifInfo.CameraMaker;
							drOrganizeHistory[OrganizeHistoryColumnNames.ISO.ToString()]=inFileInfo.exifInfo.ISOSpeedRating;
							double captureDate=0;
							if(inFileInfo.exifInfo.CaptureDate==DateTime.MinValue ||inFileInfo.exifInfo.CaptureDate==DateTime.MaxValue)
							{
								DateTime maxTime=DateTime.MaxValue;
								captureDate= maxTime.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							else
							{
							captureDate=inFileInfo.exifInfo.CaptureDate.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
							}
							drOrganizeHistory[OrganizeHistoryColumnNames.CaptureDate.ToString()]=captureDate;
							// The row is added before DestinationFile and IsAlreadyOrganized are
							// set; later assignments still land in it because it is the same
							// DataRow object. If something throws after this point, the row stays
							// in the table with those columns unset.
							cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(drOrganizeHistory);
							
							//Mar-14-17-Extract fileName and create path as it will give the isAlreadyOrganized Flag
							if(!string.IsNullOrEmpty(inFileInfo.FileName))
						  		{
								drOrganizeHistory[OrganizeHistoryColumnNames.DestinationFile.ToString()]=Regex.Replace(PathEx.Combine(inFileInfo.DirectoryPath,inFileInfo.FileName),Regex.Escape(cGlobalSettings.AppLetter),cGlobalSettings.AppLetter);
								// Maps the item status to the stored flag: ALREADY_ORGANIZED gives
								// 1, NEW_ORGANIZED gives 0, and any other status gives 2, as does
								// an entry without a file name.
								if(inFileInfo.OrganizedStatus==cClientEnum.ORGANIZE_ITEM_STATUS.ALREADY_ORGANIZED)
						  			drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=1;
						  		else if(inFileInfo.OrganizedStatus==cClientEnum.ORGANIZE_ITEM_STATUS.NEW_ORGANIZED)
						  			drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=0;
						  		else
						  			drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=2;
						  		}
							else
							  		{
								drOrganizeHistory[OrganizeHistoryColumnNames.DestinationFile.ToString()]=String.Empty;
								drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=2;
							  		}
						}
						catch(Exception e)
						{
							cGlobalSettings.oLogger.WriteLogException("ScanPhotos.InsertOrganizeHistoryToDB",e,false);
							continue;
						}
					}
						
					// Only the non-first members of each group are in DupOrginalPathInfo, so the
					// kept copy appears once, through the organized-file loop above.
					foreach(cDupicateGroups dupGroup in oDuplicateHistory.DuplicatePhotos)
					
					{
					foreach(DuplicateOrganizeInfo oDupOrganizeInfo in dupGroup.DupOrginalPathInfo)
					{
					try
						{
							drOrganizeHistory=cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
							drOrganizeHistory[OrganizeHistoryColumnNames.ScanId.ToString()]=ScanId;
							drOrganizeHistory[OrganizeHistoryColumnNames.FileExifId.ToString()]=oDupOrganizeInfo.DupExifId;
							drOrganizeHistory[OrganizeHistoryColumnNames.SourceFile.ToString()]=oDupOrganizeInfo.DupOrginalPath;
							// Every duplicate of a group records the group's single destination
							// path, not a destination of its own.
							drOrganizeHistory[OrganizeHistoryColumnNames.DestinationFile.ToString()]=dupGroup.DestinationFullPath;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsDuplicate.ToString()]=1;
							drOrganizeHistory[OrganizeHistoryColumnNames.Deleted.ToString()]=oOrganizeSettings.IsDeleteDuplicates?1:0;
							drOrganizeHistory[OrganizeHistoryColumnNames.ExcludeOrganize.ToString()]=1;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsQueuedForBackUp.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsBackedUp.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.IsExcludedFromBack.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.BackupPriority.ToString()]=0;
							// Duplicates are stamped with the current time rather than an organize
							// time of their own.
							drOrganizeHistory[OrganizeHistoryColumnNames.OrganizeTime.ToString()]=(long)(DateTime.Now.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds);
							
							//Mar-12-17-Introduced IsAlreadyOrganized as int field. 0-processed,1-AlreadyOrganized,2-unknown
							if(string.IsNullOrEmpty(dupGroup.DestinationFullPath))
						  	drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=2;
						  else if(dupGroup.IsAlreadOrganized)
						  	drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=1;
						  else
						  	drOrganizeHistory[OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()]=0;
							drOrganizeHistory[OrganizeHistoryColumnNames.FileSize.ToString()]=oDupOrganizeInfo.FileSize;
							
							cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(drOrganizeHistory);
							}
					catch(Exception e)
							{
								cGlobalSettings.oLogger.WriteLogException("ScanPhotos.InsertOrganizeHistoryToDB",e,false);
								continue;
							}
					}
				}
					
					// A single flush writes both the organized-file rows and the duplicate rows.
					cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet(MediaDatabaseLogType.OrganizeHistory.ToString(),true,true);
			}
						catch(Exception e)
									{
										cGlobalSettings.oLogger.WriteLogException("ScanPhotos.InsertOrganizeHistoryToDB",e,false);
									}
		}

	}
}
