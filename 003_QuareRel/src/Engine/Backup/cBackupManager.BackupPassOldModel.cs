/*
 * Scans a set of directory entries and runs one backup pass over it, as part of the backup
 * manager. SplitAndMergeData groups the entries by drive and, for each smart option, merges what
 * it builds into a per-drive XML file on disk. enumBackupDirInfo first assigns the entries to file
 * collections, then uploads them with StartFilesBackup. It then tallies per-action counts into the
 * summary row and records used space and file totals in the settings. Both methods share the
 * class's pass state: fileCollections, fileUploadInfo, the current and local-delete used-space
 * counters, nSummaryId and nTotalUnProcessedFiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using QuareRel.Engine.Scanner;
using QuareRel.RightBackupClient;
using System.IO;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Backup
{
		public partial class cBackupManager
		{
				/// <summary>
				/// Returns SUCCESS once every drive group and option is processed, and
				/// NO_CLIENT_DISK_SPACE as soon as the disk check fails. It returns FAILED when an
				/// exception escapes the per-option try, for example from grouping or from filling
				/// scan data.
				/// </summary>
				public static cEnums.eErrorCodes SplitAndMergeData(Dictionary<string, cDirectoryFileItem> dtAll)
				{
						cEnums.eErrorCodes retVal = RightBackupClient.cEnums.eErrorCodes.FAILED;
						try
						{
								// Entries are grouped by the value GetDriveNameOfEntireDisk gives
								// for each, and each group is rebuilt as a dictionary with the
								// original keys. For example, two keys under C: land in one group
								// with two entries. The inner keys cannot collide because they
								// come from one source dictionary.
								foreach (var g in dtAll.ToLookup(t => GetDriveNameOfEntireDisk(t)).ToDictionary(x => x.Key, x => x.ToDictionary(z => z.Key, z => z.Value)))
								{
										Action<cClientEnum.eSmartOptions, cScanData, string, KeyValuePair<short, cFileItem>> addToScan = (_SmartOptions, _ScanData, _KeyName, _KeyValue) =>
										{
												if (!_ScanData.tt_backup_info[Convert.ToInt16(_KeyValue.Key)].ContainsKey(_KeyName))
												{
														_ScanData.tt_backup_info[Convert.ToInt16(_KeyValue.Key)].Add(_KeyName, new cFileItem());
												}
												_ScanData.tt_backup_info[Convert.ToInt16(_KeyValue.Key)][_KeyName] = _KeyValue.Value;
										};
										var dt = g.Value;
										var driveLetter = cGlobalSettings.GetDriveLetterWithoutSlash(g.Key);
										Func<cClientEnum.eSmartOptions, cScanData, Dictionary<string, cDirectoryFileItem>> SplitData = (_SmartOptions, _ScanData) =>
										{
												var dtTemp = new Dictionary<string, cDirectoryFileItem>();
												return dtTemp;
										};
										var scanData = new cScanData();
										// All is used as a loop because its lambda returns true
										// for every entry, so every entry is visited. fileItems[0]
										// is read without a count check, so an entry with an empty
										// list throws here and the method returns FAILED. Only
										// entries whose first item has a non-null fileInfo are
										// passed to addTOScanFromDic.
										dt.All(item =>
										{
												var x = item.Value.fileItems[0];
												if (x.fileInfo != null)
												{
														cSmartScanData.addTOScanFromDic(item.Value);
												}
												return true;
										});
										GC.Collect();
										// Runs once for every value of eSmartOptions, and each
										// value gets its own output file.
										foreach (cClientEnum.eSmartOptions smartOption in Enum.GetValues(typeof(cClientEnum.eSmartOptions)))
										{
												var ar = SplitData(smartOption, scanData);
												// Only a non-empty result leads to a file being
												// written, merged or deleted.
												if (!ar.IsNullOrEmpty())
												{
														// The file path uses the group key's root from
														// Path.GetPathRoot (for example "C:\" for a key
														// under C:), passed through RemoveEndBackSlash,
														// together with the option's description-attribute
														// string.
														string saveFilePath = cGlobalSettings.GetScanSerializedXmlPath(FileFunctions.RemoveEndBackSlash(Path.GetPathRoot(g.Key)), EnumUtils.stringValueOfDescAttr((Enum)smartOption));
														// Exceptions raised while writing one option are
														// logged here, and the loop moves on to the next
														// option. Only the disk-space return leaves the
														// method early.
														try
														{
																// The disk check runs before every write. Failing it
																// ends the whole method at once, and any files
																// already written for earlier options or drives stay
																// on disk.
																if (!cWin32APIs.IsMinDiskAvalaible())
																{
																		cGlobalSettings.oLogger.WriteLogVerbose("Minimum disk space not available, stopping SplitAndMergeData()", false);
																		return RightBackupClient.cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
																}
																// If the file exists, it is loaded, merged with the
																// new data and stripped of blank keys. When nothing
																// is left the file is deleted; otherwise it is
																// rewritten. If the file does not exist, the new
																// data is written as is. A failed serialization is
																// only logged.
																if (File.Exists(saveFilePath))
																{
																		Dictionary<string, cDirectoryFileItem> dtMerged = null;
																		cGlobalSettings.oSerializer.DeserializeFromXML<string, cDirectoryFileItem>(ref dtMerged, saveFilePath);
																		dtMerged = dtMerged.Merge(ar, false).RemoveBlankKeys();
																		dtMerged.All(item => item.Value != null);
																		dtMerged = dtMerged.RemoveBlankKeys();
																		if (dtMerged.IsNullOrEmpty())
																		{
																				File.Delete(saveFilePath);
																		}
																		else if (!cGlobalSettings.oSerializer.SerializeToXML(dtMerged, saveFilePath))
																		{
																				cGlobalSettings.oLogger.WriteLog("Could not serialize XML for file type : " + saveFilePath, false);
																		}
																}
																else if (!cGlobalSettings.oSerializer.SerializeToXML(ar, saveFilePath))
																{
																		cGlobalSettings.oLogger.WriteLog("Could not serialize XML for file type : " + saveFilePath, false);
																}
														}
														catch (Exception ex)
														{
																cGlobalSettings.oLogger.WriteLogException("Exception occurred while merging scan data in SplitAndMergeData()", ex);
														}
												}
										}
								}
								// Reached only when every group finished without the early
								// disk-space return or an escaped exception.
								retVal = RightBackupClient.cEnums.eErrorCodes.SUCCESS;
						}
						catch (Exception e)
						{
								retVal = RightBackupClient.cEnums.eErrorCodes.FAILED;
								cGlobalSettings.oLogger.WriteLogException("Exception occurred in SplitAndMergeData()", e);
						}
						return retVal;
				}

				/// <summary>
				/// Runs the stages in order: assign collections, upload, remove entries, write the
				/// summary, then update space and settings. Between stages, a cancellation request
				/// returns SUCCESS rather than an error, and a set pause flag blocks on
				/// BackupPauseObject until it is signalled.
				/// </summary>
				private cEnums.eErrorCodes enumBackupDirInfo(Dictionary<string, cDirectoryFileItem> dt, cClientEnum.SCAN_BACKUP_TYPE nScanBackupType)
				{
						cGlobalSettings.oLogger.WriteLogVerbose("Starting enumBackupDirInfo()", false);
						cSerializer oSerializer = null;

						cEnums.eErrorCodes retVal = RightBackupClient.cEnums.eErrorCodes.NONE;

						try
						{
								// Resets the per-pass state so that counters and lists from an
								// earlier pass do not leak into this one.
								SetCurrentUsedSpace(0L);
								nLocalDelCurrentUsedSpace = 0;
								fileCollections = new List<cFileCollection>();
								fileUploadInfo = new List<cUploadFileInfo>();
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
										cGlobalSettings.BackupPauseObject.WaitOne();
								}
								cGlobalSettings.oLogger.WriteLogVerbose("Calling AssignSortedDirInfoToFileCollection()", false);
								retVal = AssignSortedDirInfoToFileCollection(dt);
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
										cGlobalSettings.BackupPauseObject.WaitOne();
								}
								// When quota is exceeded, the state is reset and assignment is
								// retried once. The retry's result replaces retVal, so a second
								// failure returns through the check below.
								if (retVal == RightBackupClient.cEnums.eErrorCodes.USER_QUOTA_EXCEEDED)
								{
										SetCurrentUsedSpace(0L);
										nLocalDelCurrentUsedSpace = 0;
										fileCollections = new List<cFileCollection>();
										fileUploadInfo = new List<cUploadFileInfo>();
										retVal = AssignSortedDirInfoToFileCollection(dt);
								}
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
										cGlobalSettings.BackupPauseObject.WaitOne();
								}
								cGlobalSettings.oLogger.WriteLogVerbose("returned from AssignSortedDirInfoToFileCollection()", false);
								if (retVal != RightBackupClient.cEnums.eErrorCodes.SUCCESS)
								{
										cGlobalSettings.oLogger.WriteLogVerbose("Returning from enumBackupDirInfo() because error occurred in AssignSortedDirInfoToFileCollection()", false);
										return retVal;
								}
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
										cGlobalSettings.BackupPauseObject.WaitOne();
								}
								// The collections are released before the upload starts.
								// StartFilesBackup works from dt and the shared fileUploadInfo.
								fileCollections.Clear();
								fileCollections = null;
								cGlobalSettings.oLogger.WriteLogVerbose("File collection cleared", false);
								oSerializer = new cSerializer();
								cGlobalSettings.oLogger.WriteLogVerbose("Serializer created", false);
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
										cGlobalSettings.BackupPauseObject.WaitOne();
								}
								cGlobalSettings.oLogger.WriteLogVerbose("Calling StartFilesBackup()", false);

								// BACKUP_CANCELLED is mapped to SUCCESS, so a cancelled upload is
								// not treated as a failure further down.
								retVal = StartFilesBackup(dt, nScanBackupType);
								if (retVal == cEnums.eErrorCodes.BACKUP_CANCELLED)
								{
										retVal = cEnums.eErrorCodes.SUCCESS;
								}

								if (fileUploadInfo != null)
								{
										// Writes one line per upload record to the file log: path,
										// hash, server status, file id, upload path and success
										// flag.
										foreach (var upfi in fileUploadInfo)
										{
												cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format("Path : {0}, Hash : {1}, ServerReturnStatus : {2}, file_id : {3}, FilePathToUpload : {4}, is_Uploaded : {5}", upfi.sFilePath, upfi.sFileHash, upfi.oServerRetVal, upfi.nFileId, upfi.sFilePathToUpload, upfi.bUploadSucess), false);
										}
								}

								// If cancellation is requested after the upload, the result is
								// forced to SUCCESS when any upload record's path contains the
								// scanning drive, compared case-insensitively.
								if (cGlobalSettings.IsCancellationRequested(false))
								{
										if (fileUploadInfo.Any(k => k.sFilePath.ToUpper().Contains(cGlobalSettings.oScanSettings.sScanningDrive.ToUpper())))
										{
												retVal = cEnums.eErrorCodes.SUCCESS;
										}
								}

								cGlobalSettings.oLogger.WriteLogVerbose("Returned From StartFilesBackup()", false);
								// On failure, both used-space counters are zeroed before
								// returning, so the next pass does not inherit them.
								if (retVal != RightBackupClient.cEnums.eErrorCodes.SUCCESS)
								{
										SetCurrentUsedSpace(0L);
										nLocalDelCurrentUsedSpace = 0;
										cGlobalSettings.oLogger.WriteLogVerbose("Returning from enumBackupDirInfo() because StartFilesBackup() returned : " + retVal.ToString(), false);
										return retVal;
								}

								// dt is passed by ref, so it may be replaced here. The null check
								// below applies to the result. The backup log table is then
								// loaded, because the summary checks below query its rows.
								retVal = RemoveEntryFromFileCollection(ref dt);
								cGlobalSettings.fileProcessLogger.oDbfBackup.FillBlankDataSet(string.Format("Select * from {0}", LogType.BackupLog));
								//Update Summary Table
								if (dt != null)
								{
										// nMCount, nRCountLocDel and nSize are never incremented
										// in this method, so they are written as zero.
										int nICount = 0;
										int nUCount = 0;
										int nKCount = 0;
										int nRCount = 0;
										int nMCount = 0;
										int nRCountLocDel = 0;
										int nMCountLocDel = 0;
										int nSize = 0;
										// Each file item is checked against every action
										// independently, so one item can add to several counters.
										foreach (var it in dt)
										{
												it.Value.fileItems.ForEach(info =>
												{
														if (info != null)
														{
																// An unprocessed group counts toward nUCount when
																// the pass type is GET_LATEST_VERSION. Otherwise it
																// counts only when the group has an ADD item and the
																// backup log has no row for the Between filter on
																// Identifier built from the first item's
																// nNetworkShareId and nSummaryId. It is queued for
																// processing only in SQL_SERVER_ALWAYS_CONNECTED
																// mode.
																if (info.fiAllList != null && info.fiAllList.Any(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.UNPROCESSED)))
																{
																		var fiLst = info.fiAllList.Where(g => g.Any(gd => gd.nFileAction == (short)cEnums.APP_ACTION.UNPROCESSED)).First();
																		var nRowUniqKey = fiLst[0].nNetworkShareId;
																		if (nScanBackupType == cClientEnum.SCAN_BACKUP_TYPE.GET_LATEST_VERSION ||
																		(!cGlobalSettings.IsNullOrEmpty(fiLst.FirstOrDefault(p => p.nFileAction == (short)cEnums.APP_ACTION.ADD)) &&
																		cGlobalSettings.fileProcessLogger.oDbfBackup.GetRowByFilter(BF_SearchCriteria.Between(
																		RBProcessEntriesColumnNames.Identifier.ToString(), nRowUniqKey.ToString(), nSummaryId, false)).Rows.Count == 0))
																		{
																				//add in pending collection only for sql server
																				if (cGlobalSettings.runMode == cEnums.RUN_MODE.SQL_SERVER_ALWAYS_CONNECTED)
																				{
																					cBackupQueue.pendingProcessingfileCollectionList.Enqueue(fiLst);
																				}
																				nUCount++;
																		}
																}
																// Counts at most one per item, however many IGNORE
																// entries it holds.
																if (info.fiAllList != null && info.fiAllList.Any(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.IGNORE)))
																{
																		nICount++;
																}
																// The upload record is matched by a substring check
																// against the path of the first UPDATE item. If the
																// stored hash is non-empty and differs from the
																// upload hash (stored "A", uploaded "B"), the item
																// counts as nUCount. A matching hash, a missing
																// record or a missing hash counts as nRCount.
																if (info.fiAllList != null && info.fiAllList.Any(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.UPDATE)))
																{
																		cUploadFileInfo fileToUpload;
																		string sTest;
																		fileToUpload = fileUploadInfo.FirstOrDefault(p => p.sFilePath.Contains(info.fiAllList.First(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.UPDATE)).First().sFilePath));
																		if (fileToUpload != null && fileToUpload.sFileHash != null)
																		{
																				sTest = fileToUpload.sFileHash.ToString();
																				if (info.file_info != null && !string.IsNullOrEmpty(info.file_info.sFileHash) && info.file_info.sFileHash != sTest)
																				{
																						nUCount++;
																				}
																				else
																				{
																						nRCount++;
																				}
																		}
																		else
																		{
																				nRCount++;
																		}
																}
																// Counts the item only if the first group with a
																// KEEP entry has at least one entry not flagged as
																// locally deleted.
																if (info.fiAllList != null && info.fiAllList.Any(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.KEEP)))
																{
																		var fiList =
																		info.fiAllList.First(g => g.Any(k => k.nFileAction == (short)cEnums.APP_ACTION.KEEP)).Where(g => g.nLocalDeletedFile == false).ToList();
																		if (fiList.Count() > 0)
																		{
																				nKCount++;
																		}
																}

																// Uses the first group containing REMOVE, under the
																// same condition as the unprocessed case. Unlike
																// that case, the group is queued whatever the run
																// mode.
																if (info.fiAllList != null && info.fiAllList.Any(g => g.Any(k => k.nLocalDeletedFile == true)))
																{
																		var fiLst = info.fiAllList.Where(g => g.Any(gd => gd.nFileAction == (short)cEnums.APP_ACTION.REMOVE)).FirstOrDefault();
																		if (fiLst != null)
																		{
																				var nRowUniqKey = fiLst[0].nNetworkShareId;
																				if (nScanBackupType == cClientEnum.SCAN_BACKUP_TYPE.GET_LATEST_VERSION ||
																				(!cGlobalSettings.IsNullOrEmpty(fiLst.FirstOrDefault(p => p.nFileAction == (short)cEnums.APP_ACTION.ADD)) &&
																				cGlobalSettings.fileProcessLogger.oDbfBackup.GetRowByFilter(BF_SearchCriteria.Between(
																				RBProcessEntriesColumnNames.Identifier.ToString(), nRowUniqKey.ToString(), nSummaryId, false)).Rows.Count == 0))
																				{

																						cBackupQueue.pendingProcessingfileCollectionList.Enqueue(fiLst);
																						nMCountLocDel++;
																				}
																		}
																}
														}
												});

										}
										// The summary row is updated only for a positive
										// nSummaryId; otherwise the pass is only logged.
										if (nSummaryId > 0)
										{
												// fr is the total minus ignored and kept items, so
												// nTotalUnProcessedFiles drops by nICount + nKCount.
												// For example, a total of 10 with 2 ignored and 3
												// kept gives fr = 5, and the running total falls by
												// 5.
												long fr = (dt.GetTotalValuesCount() - nICount - nKCount);
												nTotalUnProcessedFiles = nTotalUnProcessedFiles - dt.GetTotalValuesCount() + fr;
												// Placeholders are positional: {0} is the summary
												// table, {1} the EndTime column, {2} the current
												// time, and {3} = {4} restricts the update to the
												// row whose SummaryId equals nSummaryId.
												String qryUpdateLog = "Update {0} Set {1} = {2},nICount = {5},nKCount = {6},nRCount = {7},nUCount = {8},nMCount = {9},nMCountLocDel = {10},nTotalMissingFilesProcessed = {11},nTotalFilesScanned = {12},oMergeReturnVal = {13},nRetCode = {14},nBackupType = {15},nScanBackupType = {16} where {3} = {4}";
												cGlobalSettings.fileProcessLogger.oDbfBackup.ExecuteQuery(string.Format(qryUpdateLog, LogType.Summary.ToString(),
												RBProcessSummaryColumnNames.EndTime.ToString(), cGlobalSettings.GetDateTimeInGlobalFormat(DateTime.Now.ToString()),
												RBProcessSummaryColumnNames.SummaryId.ToString(), nSummaryId,
												nICount, nKCount, nRCount, nUCount, nMCount, nMCountLocDel,
												nTotalUnProcessedFiles,
												nRCountLocDel, nSize,
												0, (int) nScanBackupType, (int) nScanBackupType
														));
												cGlobalSettings.fileProcessLogger.oDbfBackup.UpdateViaDataSet();
										}
										else
										{
												cGlobalSettings.oLogger.WriteLogVerbose("enumBackupDirInfo(): nSummaryId <=0 .This should not be the case.", false);
										}



								}
								cGlobalSettings.oLogger.WriteLogVerbose("RemoveEntryFromFileCollection() completed", false);
								cGlobalSettings.oLogger.WriteLogVerbose("Execution of cBackupManager.enumBackupDirInfo() finished", false);
								// retVal here comes from RemoveEntryFromFileCollection. The
								// summary has already been written by the time this failure return
								// happens.
								if (retVal != RightBackupClient.cEnums.eErrorCodes.SUCCESS)
								{
										SetCurrentUsedSpace(0L);
										nLocalDelCurrentUsedSpace = 0;
										cGlobalSettings.oLogger.WriteLogVerbose("Returning from enumBackupDirInfo() because RemoveEntryFromFileCollection() returned : " + retVal.ToString(), false);
										return retVal;
								}
								
								// Free space is checked against current and local-delete usage
								// together. Local-delete usage is then added to the pass total
								// before being zeroed, so this order must be kept.
								CheckFreeSpace(GetCurrentUsedSpace() + GetLocalDelUsedSpace());
								
								SetCurrentUsedSpace(0L);
								nTotalLocalDelUsedSpace += nLocalDelCurrentUsedSpace;
								nLocalDelCurrentUsedSpace = 0;

								cGlobalSettings.oLogger.WriteLogVerbose("Returning from enumBackupDirInfo() because StartFilesBackup()", false);

								//put to the settings file
								var filesToUpload = fileUploadInfo.Where(k => k.sFilePath.ToUpper().Contains(cGlobalSettings.oScanSettings.sScanningDrive.ToUpper()) && k.bUploadSucess == true && k.bIsFolder != true);
								// These queries are deferred and read the list when Count and Sum
								// run. They must therefore be evaluated before fileUploadInfo is
								// cleared below, or the totals would come out as zero.
								var folders = fileUploadInfo.Where(k => k.bIsFolder == true && k.bUploadSucess == true);
								var totalSpace = filesToUpload.Sum(k => k.fileInfo.Length) + folders.Sum(k => k.fileInfo.Length);

								cGlobalSettings.oScanSettings.SetConfigurationValue(cEnums.eSettingKey.UsedSpace, totalSpace, true);
								cGlobalSettings.oScanSettings.SetConfigurationValue(cEnums.eSettingKey.BackupFilesTotal, filesToUpload.Count(), true);

								cGlobalSettings.oScanSettings.SetCurrentMachineValue(cScanSettings.MachinesColumnName.TotalFilesSize, totalSpace, true);
								cGlobalSettings.oScanSettings.SetCurrentMachineValue(cScanSettings.MachinesColumnName.TotalFiles, filesToUpload.Count(), true);

								cGlobalSettings.oLogger.WriteLogVerbose("File UPloaded :", false);

								cGlobalSettings.oLogger.WriteLogVerbose("Freeeing Memory", false);
								fileUploadInfo.Clear();
								fileUploadInfo = null;
								cGlobalSettings.oLogger.WriteLogVerbose("Freed Memory", false);
								return retVal;
						}
						catch (Exception e)
						{
								cGlobalSettings.oLogger.WriteLogException("Exception occurred in cBackupManager.enumBackupDirInfo()", e);
								return RightBackupClient.cEnums.eErrorCodes.FAILED;
						}
						finally
						{
								// Runs on every exit, including the early returns, and nulls the
								// shared lists so that later code sees null rather than stale
								// entries.
								if (fileCollections != null)
								{
										fileCollections.Clear();
										fileCollections = null;
								}
								if (fileUploadInfo != null)
								{
										fileUploadInfo.Clear();
										fileUploadInfo = null;
								}

								if (oSerializer != null)
								{
										oSerializer = null;
								}

						}
				}
		}
}
