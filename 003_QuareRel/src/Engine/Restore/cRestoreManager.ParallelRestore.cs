/*
 * Restores backed-up entries one at a time for the restore manager, with each call returning
 * whether the overall run should go on. For a file it builds three paths: a temp download path
 * named by the content hash, the entry's path under the chosen restore location, and the final
 * restore path. It then registers a RestoreItem and either rebuilds the file through
 * RestoreFilesWithDelta or fetches the whole content into temp and moves it into place. Every
 * stage honours the shared pause flag by blocking on RestorePauseObject, and returns false once
 * the stop flag is set. The outcome lives in the instance field uploadResult, which finally blocks
 * pass to AddFileResultInMain and CheckIfOperationBreakRequired. Directory entries are only
 * registered and recorded as SUCCESS.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        /// <summary>
        /// Restores one file entry and returns true when the run may move on to the next entry.
        /// Entries with dcn above zero go through RestoreFilesWithDelta. Other entries are first
        /// offered to CopyIfFileHashAlreadyDownloaded, then downloaded with DownloadFile if still
        /// needed. Whatever uploadResult holds when the try block ends, whether by return or by
        /// exception, is recorded by the finally block.
        /// </summary>
        private bool oParallelOptionsRestoreCallingFun(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> oDownloadData, IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails)
        {
            bool bStatus = true;
            // Reset because uploadResult is an instance field shared across calls. Stop returns
            // inside the try record this value unchanged, so without the reset they would record
            // the previous file's code.
            this.uploadResult = eErrorCodes.SUCCESS;

            cGlobalSettings.oLogger.WriteLogVerbose("File restore started for file: " + oDownloadFileDetails.oFileDetail.fna, false);
            // Pausing blocks this thread on RestorePauseObject until it is signalled. The stop
            // flag is checked right after, so a stop issued during a pause ends the call at once.
            // This check sits before the try, so returning here records no result for the file.
            if (cGlobalSettings.bIsRestorePause)
            {
                cGlobalSettings.RestorePauseObject.WaitOne();
            }
            if (cGlobalSettings.bIsRestoreStop) return false;

            // The first path is a temp file named by the hash fmd in the temp folder on the
            // restore location's drive root. The second is fna under sSelectedRestoreLocation. The
            // third is GetRestoreFilePath applied to fna under either the custom location or the
            // group key. The trailing flag is true for every option except
            // RestoreToCustomLocation. Because the temp name is the hash, two entries with equal
            // content share one temp path.
            cRestorePaths 
                oTuple = new cRestorePaths
                (PathEx.CombineAndRemoveEndVolumeSeparatorChar(cGlobalSettings.GetTempPath(Path.GetPathRoot(this.sSelectedRestoreLocation), true),
                oDownloadFileDetails.oFileDetail.fmd, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation)),
                PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.sSelectedRestoreLocation, oDownloadFileDetails.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation)),
                    this.GetRestoreFilePath(this.mxRestore, PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.mxRestore.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation ?
                    this.sSelectedRestoreLocation
                    : oDownloadData.Key, oDownloadFileDetails.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation))));
            RestoreItem oRestoreItem;
            try
            {
                // Nullable size and ids fall back to 0, so an entry whose ufi is null is stored
                // with ufi 0.
                oRestoreItem = new RestoreItem()
                {
                    FileLocation = PathEx.Combine(oDownloadFileDetails.DirectoryPathFileBackedupFrom, oDownloadFileDetails.oFileDetail.fna),
                    RestoreLocation = oTuple.sRestoreFilePath,
                    RestoreActualPath = oTuple.sRestoreActualPath,
                    RestoreTempPath = oTuple.sTempDownloadPath,
                    LogDate = cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, true),
                    FileSize = oDownloadFileDetails.oFileDetail.fsz == null ? default(long) : (long)oDownloadFileDetails.oFileDetail.fsz,
                    Status = eErrorCodes.NONE,
                    ufi = oDownloadFileDetails.oFileDetail.ufi == null ? default(int) : (int)oDownloadFileDetails.oFileDetail.ufi,
                    udi = oDownloadFileDetails.oFileDetail.udi == null ? default(int) : (int)oDownloadFileDetails.oFileDetail.udi
                };
                // Only one RestoreItem is kept per ufi. If two entries both carry ufi 7, only the
                // first is added, and every entry with a null ufi collapses into a single item
                // with ufi 0. The Count call scans the whole collection for each file.
                if (this.mcollRestoreFiles.Count(item => item.ufi == oRestoreItem.ufi) <= 0)
                {
                    this.mcollRestoreFiles.Add(oRestoreItem);
                }
                // RootPath is the drive root of the final restore path, and it feeds the
                // disk-space check below.
                oRestoreItem.RootPath = Path.GetPathRoot(oTuple.sRestoreFilePath);
                // Without a hash there is nothing to fetch and nothing to name the temp file by.
                // The failure code is recorded through finally, yet the method returns true so the
                // run moves on. Setting bStatus in finally cannot change a value that has already
                // been returned.
                if (string.IsNullOrEmpty(oDownloadFileDetails.oFileDetail.fmd))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Restore DownloadFile: oDownloadFileDetails.oFileDetail.Value is empty for " +
                        oTuple.sRestoreFilePath, false);
                    this.uploadResult = eErrorCodes.CLIENT_FAILED_TO_CREATE_FILE;
                    return true;

                }

                cGlobalSettings.oLogger.WriteLogVerbose("Restore calling task DownloadFile for file " + oTuple.sRestoreFilePath, false);
                // Announces the file to the UI by its restore path. The whole-file branch below
                // sends the same event again.
                this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, oTuple.sRestoreFilePath);

                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                // From here on, returns inside the try still pass through finally, so a stop
                // records the current uploadResult for this file. That value is SUCCESS unless a
                // step has changed it.
                if (cGlobalSettings.bIsRestoreStop) return false;


                // The bytes requested come from fsz, with null treated as 0. When space is short
                // the file fails, and the run continues only if it is not stopped and the
                // parameterless IsMinDiskAvalaible check passes.
                if (!cWin32APIs.IsMinDiskAvalaible(oRestoreItem.RootPath, (ulong)oDownloadFileDetails.oFileDetail.fsz.GetValueOrDefault()))
                {
                    this.uploadResult = eErrorCodes.NO_CLIENT_DISK_SPACE_FILE;
                    return !cGlobalSettings.bIsRestoreStop && cWin32APIs.IsMinDiskAvalaible();
                }
                
                //check if file is a deltafile
                if (oDownloadFileDetails.oFileDetail.dcn > 0)
                {
                    // A delta entry with no delta list is queued in oFilesDownloadFailed but
                    // recorded as SUCCESS, and the method returns true.
                    if (oDownloadFileDetails.DeltaFiles == null ||
                        oDownloadFileDetails.DeltaFiles.Count <= 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Restore No detla files to restore", false);
                        this.oFilesDownloadFailed.Add(oDownloadFileDetails);
                        this.uploadResult = eErrorCodes.SUCCESS;
                        return true;
                    }
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;
                    // The assignment inside the condition stores the delta result in uploadResult,
                    // so both the failure branch and finally see it.
                    if ((this.uploadResult = this.RestoreFilesWithDelta(this.mxRestore, oDownloadFileDetails, 
                        this.sSelectedRestoreLocation, oTuple.sRestoreActualPath, oTuple.sRestoreFilePath, oRestoreItem)) != eErrorCodes.SUCCESS)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Restore " + this.uploadResult.ToString(), false);

                        if (cGlobalSettings.bIsRestorePause)
                        {
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        }
                        if (cGlobalSettings.bIsRestoreStop) return false;
                        // Clock skew returns false without consulting
                        // CheckIfOperationBreakRequired. Any other code ends the run only when
                        // that check asks for a break.
                        if (this.uploadResult == eErrorCodes.AMZ_RequestTimeTooSkewed)
                        {
                            return false;
                        }
                        return !this.CheckIfOperationBreakRequired(this.uploadResult);
                    }
                   
                }
                else
                {
                    this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, oTuple.sRestoreFilePath);
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;
                    cGlobalSettings.oLogger.WriteLogVerbose("Restore Downloading file.. " + oDownloadFileDetails.oFileDetail.fna, false);
                    // iPreviousFileSize is reset for each file and passed by reference, so
                    // CopyIfFileHashAlreadyDownloaded can update it.
                    this.iPreviousFileSize = 0;
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;
                    cGlobalSettings.oLogger.WriteLogVerbose("Restore CheckIf File Already Downloaded... "
                        + oDownloadFileDetails.oFileDetail.fna, false);
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;

                    cGlobalSettings.oLogger.WriteLogVerbose("Restore CheckIf File Already Downloaded... " +
                      oDownloadFileDetails.oFileDetail.fmd.ToLower() + " isNotDownloaded", false);
                    // Starts as true, so the file is downloaded unless
                    // CopyIfFileHashAlreadyDownloaded clears the flag.
                    bool bIsNotDownloaded = true;

                    this.CopyIfFileHashAlreadyDownloaded(this.mxRestore, oDownloadFileDetails, oRestoreItem, ref this.iPreviousFileSize, ref bIsNotDownloaded);
                    cGlobalSettings.oLogger.WriteLogVerbose("Restore CheckIf File Already Downloaded... " +
                        oDownloadFileDetails.oFileDetail.fmd.ToLower() + " isNotDownloaded = " + bIsNotDownloaded.ToString(), false);
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;


                    if (bIsNotDownloaded)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Restore Downloading File.... " + oDownloadFileDetails.oFileDetail.fna.ToLower(), false);
                        // Casting the nullable fsz to long throws InvalidOperationException when
                        // it is null, and the catch maps that to CLIENT_RESTORE_FAILED.
                        this.uploadResult = this.DownloadFile(oTuple.sTempDownloadPath, oDownloadFileDetails.oFileDetail.fmd, (long)oDownloadFileDetails.oFileDetail.fsz, oTuple.sRestoreFilePath);
                        if (this.uploadResult != eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Restore Download failed for " + oDownloadFileDetails.oFileDetail.fna.ToLower() + "," + this.uploadResult, false);
                            // Any other download failure falls through with its code still in
                            // uploadResult, which finally then records and checks for a break.
                            if (this.uploadResult == eErrorCodes.AMZ_RequestTimeTooSkewed)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            this.uploadResult = eErrorCodes.SUCCESS;
                            cGlobalSettings.oLogger.WriteLogVerbose("Restore Download success for file " + oDownloadFileDetails.oFileDetail.fna.ToLower(), false);
                            // An existing file at the target is removed first because File.Move
                            // with two arguments throws when the destination already exists.
                            if (File.Exists(oTuple.sRestoreFilePath))
                            {
                                File.Delete(oTuple.sRestoreFilePath);
                            }

                            // proceed with file renaming if download is complete
                            if (File.Exists(oTuple.sTempDownloadPath))
                            {
                                // When the temp path and the target are the same path, the
                                // downloaded file is already in place and nothing is moved.
                                if (!ExtensionMethods.AreTwoFilePathsEqual(oTuple.sTempDownloadPath, oTuple.sRestoreFilePath))
                                {

                                    if (!Directory.Exists(Path.GetDirectoryName(oTuple.sRestoreFilePath)))
                                        Directory.CreateDirectory(Path.GetDirectoryName(oTuple.sRestoreFilePath));
                                    File.Move(oTuple.sTempDownloadPath, oTuple.sRestoreFilePath);
                                }
                            }
                            else
                            {
                                // A missing temp file is accepted only for empty content. An fsz
                                // of 0 gets a freshly created zero-byte file, while an fsz of 5,
                                // or null (null == 0 is false), marks the restore as failed.
                                if ((oDownloadFileDetails.oFileDetail.fsz) == 0)
                                {
                                    if (!Directory.Exists(Path.GetDirectoryName(oTuple.sRestoreFilePath)))
                                        Directory.CreateDirectory(Path.GetDirectoryName(oTuple.sRestoreFilePath));
                                    FileFunctions.CreateZeroByteFile(oTuple.sRestoreFilePath);
                                }
                                else
                                {
                                    this.uploadResult = eErrorCodes.CLIENT_RESTORE_FAILED;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when CopyIfFileHashAlreadyDownloaded cleared bIsNotDownloaded,
                        // so the file counts as restored without a download.
                        this.uploadResult = eErrorCodes.SUCCESS;
                    }
                }
                // Success here covers delta rebuilds, downloads and hash matches alike. The hash
                // is lowercased so keys differing only in case are treated as one, and only the
                // first restore path per hash is kept.
                if (this.uploadResult == eErrorCodes.SUCCESS)
                {
                    this.iCompletedDownloadsCount = this.iCompletedDownloadsCount + 1;
                    if (!this.DownloadedHashFilePathCollection.ContainsKey(oDownloadFileDetails.oFileDetail.fmd.ToLower()))
                    {
                        this.DownloadedHashFilePathCollection.Add(oDownloadFileDetails.oFileDetail.fmd.ToLower(), oTuple.sRestoreFilePath);
                    }
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop) return false;
                // The closing progress event carries the result code rather than a path.
                this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, this.uploadResult);
            }
            catch (Exception exception)
            {
                // The Win32 error code is taken first and logged beside the mapped restore code.
                int iWin32Error = WinErrors.LogWin32Error();
                // Exception types map to restore codes. DriveNotFoundException shares the
                // directory-not-found code, and any type not listed becomes CLIENT_RESTORE_FAILED.
                if (exception is UnauthorizedAccessException)
                {
                    this.uploadResult = eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
                }
                else if (exception is DirectoryNotFoundException)
                {
                    this.uploadResult = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (exception is DriveNotFoundException)
                {
                    this.uploadResult = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (exception is FileNotFoundException)
                {
                    this.uploadResult = eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
                }
                else if (exception is PathTooLongException)
                {
                    this.uploadResult = eErrorCodes.CLIENT_PATH_TOO_LONG;
                }
                else
                {
                    this.uploadResult = eErrorCodes.CLIENT_RESTORE_FAILED;
                }
                cGlobalSettings.oLogger.WriteLogException(string.Format("cRestoreManager.DownloadViaAmazonS3 : Error code = {0} : {1}",
                    iWin32Error, this.uploadResult), exception);
            }
            finally
            {
                // Runs on every exit from the try, including early returns and caught exceptions,
                // so each file that reaches the try gets one result entry keyed by its actual
                // path.
                this.AddFileResultInMain(oTuple.sRestoreActualPath, this.uploadResult, false);
                if (this.CheckIfOperationBreakRequired(this.uploadResult))
                {
                    bStatus = false;
                }
            }

            // bStatus is lowered only in finally, and it matters only when the try block falls
            // through or an exception was caught.
            return !cGlobalSettings.bIsRestoreStop && bStatus;
        }

        /// <summary>
        /// Registers a directory entry without touching the disk. It builds the same paths with an
        /// empty temp path, adds the RestoreItem if its ufi is new, and records SUCCESS through
        /// AddFileResultInMain.
        /// </summary>
        private bool AddDirectory(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> oDownloadData, IPCCommunication.cFileAndDeltaDetail oDownloadFilesDetail)
        {
            // This local shadows the uploadResult field, so directory entries leave the shared
            // file result untouched.
            eErrorCodes uploadResult = eErrorCodes.SUCCESS;
            {
                cRestorePaths
                oTuple = new cRestorePaths("", PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.sSelectedRestoreLocation, oDownloadFilesDetail.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation)),
                            this.GetRestoreFilePath(this.mxRestore, PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.mxRestore.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation ?
                            this.sSelectedRestoreLocation
                            : oDownloadData.Key, oDownloadFilesDetail.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation))));
                RestoreItem oRestoreItem = new RestoreItem()
                {

                    RootPath = string.Empty,
                    FileLocation = PathEx.Combine(oDownloadFilesDetail.DirectoryPathFileBackedupFrom, oDownloadFilesDetail.oFileDetail.fna),
                    RestoreLocation = oTuple.sRestoreFilePath,
                    RestoreActualPath = oTuple.sRestoreActualPath,
                    RestoreTempPath = oTuple.sTempDownloadPath,
                    LogDate = cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, true),
                    FileSize = oDownloadFilesDetail.oFileDetail.fsz == null ? default(long) : (long)oDownloadFilesDetail.oFileDetail.fsz,
                    Status = eErrorCodes.NONE,
                    ufi = oDownloadFilesDetail.oFileDetail.ufi == null ? default(int) : (int)oDownloadFilesDetail.oFileDetail.ufi,
                    udi = oDownloadFilesDetail.oFileDetail.udi == null ? default(int) : (int)oDownloadFilesDetail.oFileDetail.udi
                };

                if (this.mcollRestoreFiles.Count(item => item.ufi == oRestoreItem.ufi) <= 0)
                {
                    this.mcollRestoreFiles.Add(oRestoreItem);
                }
                this.AddFileResultInMain(oTuple.sRestoreActualPath, uploadResult, false);
                // Returns true unless a stop was requested; the pause flag is not consulted here.
                return !cGlobalSettings.bIsRestoreStop;
            }
        }

        /// <summary>
        /// Restores one entry purely from its delta files, looked up in faDeltaFiles by ufi, with
        /// no whole-file download or hash match. Unlike oParallelOptionsRestoreCallingFun, it
        /// neither resets uploadResult nor adds the item to mcollRestoreFiles. It also has no
        /// catch, so exceptions propagate once finally has run.
        /// </summary>
        private bool RestoreFilesInParallel(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> oDownloadData, IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails)
        {
            RestoreItem oRestoreItem = null;
            bool bStatus = true;

            try
            {
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop) return false;
                cRestorePaths
                            oTuple = new cRestorePaths(PathEx.CombineAndRemoveEndVolumeSeparatorChar(cGlobalSettings.GetTempPath(Path.GetPathRoot(this.sSelectedRestoreLocation), true),
                            oDownloadFileDetails.oFileDetail.fmd, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation)),
                            PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.sSelectedRestoreLocation, oDownloadFileDetails.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation)),
                            this.GetRestoreFilePath(this.mxRestore, PathEx.CombineAndRemoveEndVolumeSeparatorChar(this.mxRestore.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation ?
                            this.sSelectedRestoreLocation
                            : oDownloadData.Key, oDownloadFileDetails.oFileDetail.fna, (this.mxRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation))));

                // FileLocation here comes from GetFullPathName on the actual restore path, not
                // from the folder the file was backed up from.
                oRestoreItem = new RestoreItem()
                {
                    RootPath = Path.GetPathRoot(oTuple.sRestoreFilePath),
                    FileLocation = this.GetFullPathName(oTuple.sRestoreActualPath, this.mxRestore),
                    RestoreLocation = oTuple.sRestoreFilePath,
                    RestoreActualPath = oTuple.sRestoreActualPath,
                    RestoreTempPath = oTuple.sTempDownloadPath,
                    LogDate = cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, true),
                    FileSize = oDownloadFileDetails.oFileDetail.fsz == null ? default(long) : (long)oDownloadFileDetails.oFileDetail.fsz,
                    Status = eErrorCodes.NONE,
                    ufi = oDownloadFileDetails.oFileDetail.ufi == null ? default(int) : (int)oDownloadFileDetails.oFileDetail.ufi,
                    udi = oDownloadFileDetails.oFileDetail.udi == null ? default(int) : (int)oDownloadFileDetails.oFileDetail.udi
                };
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop) return false;
                // Replaces any delta list the entry already had with the items of faDeltaFiles
                // whose ufi equals this file's. An empty result is passed on to
                // RestoreFilesWithDelta as it is.
                oDownloadFileDetails.DeltaFiles=this.faDeltaFiles.Where(oFile=> oFile.ufi == oDownloadFileDetails.oFileDetail.ufi).ToList();
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop) return false;
                if ((this.uploadResult = this.RestoreFilesWithDelta(this.mxRestore, 
                    oDownloadFileDetails, this.sSelectedRestoreLocation, oTuple.sRestoreActualPath,
                    oTuple.sRestoreFilePath, oRestoreItem)) != eErrorCodes.SUCCESS)
                {
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;
                    // As above, clock skew ends the run, while any other delta failure lets the
                    // next file proceed unless a break is required.
                    if (uploadResult == eErrorCodes.AMZ_RequestTimeTooSkewed)
                    {
                        return false;
                    }
                    return !this.CheckIfOperationBreakRequired(uploadResult);
                    
                }
                else
                {
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop) return false;

                }
            }
            finally
            {
                // oRestoreItem stays null if the first stop check returns or building the paths
                // throws, so such entries record no result.
                if (oRestoreItem != null)
                {
                    this.AddFileResultInMain(oRestoreItem.RestoreActualPath, uploadResult, false);
                }
                // The break check runs even when no item was recorded, using the current value of
                // the uploadResult field.
                if (this.CheckIfOperationBreakRequired(uploadResult))
                {
                    bStatus = false;
                }
            }

            return !cGlobalSettings.bIsRestoreStop && bStatus;
        }
    }
}
