/*
 * Turns the file records of one drive into a map from lowercase directory path to the file items
 * kept in that directory, and compares a current record map with a snapshot saved on disk. ScanMFT
 * enumerates every record, and ScanMFTWithReadJournalData reads the records returned by ReadUSN.
 * Both rebuild each file's directory path by following parent reference numbers through the
 * Directories map of one PInvokeWin32 instance, then apply the ignore rules, the category rules
 * and the custom include and exclude lists. Both hold cGlobalSettings.LockMftScan as writer, check
 * cancellation and pause often, and null customBackupData when they finish, so a caller must set
 * it again before each custom scan. GetChangeJournalRecords sorts reference numbers into new,
 * deleted and moved sets.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Scanner;

namespace QuareRel.Engine.Scanner.Scan
{
    public class MFTScanner : IDisposable
    {
        /// <summary>
        /// Custom include and exclude lists, read only when the backup type is CustomBackup. Both
        /// scan methods set it to null in their finally blocks, so it holds for one scan. A custom
        /// scan that returns false early, before the lock is taken, leaves it as it was.
        /// </summary>
        public QuareRel.Engine.DataParser.cBackupData customBackupData;

        #region IDisposable region

        /// <summary>
        /// Only drops the reference to the custom backup data. Nothing native is held by this class
        /// between calls.
        /// </summary>
        public void Dispose()
        {
            customBackupData = null;
        }
        #endregion

        #region MFT functions
        /// <summary>
        /// Diffs mDictCur against the map saved at GetUserMftScanFilesDataPath(drive), with
        /// reference numbers as keys. For example, old keys {1,2,3} and current keys {2,3,4}, where
        /// record 3 now has a different ParentFrn, give new {4}, deleted {1} holding the old value,
        /// and moved {3} holding the current value. The out maps are filled only when the saved
        /// file exists and deserializes. Otherwise they stay null while SUCCESS is still returned,
        /// so callers must null-check them.
        /// </summary>
        public cEnums.eErrorCodes GetChangeJournalRecords(string drive, Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictCur, out Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictNew, out Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictDelete, out Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictModified, out Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictMoved)
        {
            // Filled by the deserializer through ref. It is cleared in finally on every path.
            Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDictOld = null;
            cEnums.eErrorCodes eRetVal = cEnums.eErrorCodes.FAILED;

            mDictNew = null;
            mDictDelete = null;
            mDictModified = null;
            mDictMoved = null;
            try
            {
                // The disk-space check comes before any file access. On low space, every out map
                // is still null.
                if (!cWin32APIs.IsMinDiskAvalaible())
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("GASF:Low disk space.", false);
                    return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
                }

                //check file exists
                if (File.Exists(cGlobalSettings.GetUserMftScanFilesDataPath(drive)))
                {
                    // The diffs below run only when deserialization reports true. Except and
                    // Intersect compare keys only, so a record whose name changed but whose parent
                    // did not appears in none of the sets. ToDictionary builds new dictionaries,
                    // so clearing mDictOld in finally does not empty them.
                    if (cGlobalSettings.oSerializer.DeserializeFromXML<ulong, MFTScan.FileNameAndParentFrn>(ref mDictOld, cGlobalSettings.GetUserMftScanFilesDataPath(drive)))
                    {
                        //New
                        mDictNew = mDictCur.Keys.Except(mDictOld.Keys).ToDictionary(frn => frn, frn => mDictCur[frn]);

                        //Deleted
                        mDictDelete = mDictOld.Keys.Except(mDictCur.Keys).ToDictionary(frn => frn, frn => mDictOld[frn]);

                        //Moved
                        mDictMoved = mDictCur.Keys.Intersect(mDictOld.Keys).Where(frn => !(mDictOld[frn].ParentFrn == mDictCur[frn].ParentFrn)).ToDictionary(frn => frn, frn => mDictCur[frn]);


                    }

                }

                // Reached both after a full diff and when no usable snapshot exists, so SUCCESS
                // alone does not mean the out maps were set.
                eRetVal = cEnums.eErrorCodes.SUCCESS;
                return eRetVal;
            }
            catch (Exception ex)
            {
                // Any exception during deserialization or diffing gives FAILED. Out maps assigned
                // before the exception keep their contents.
                eRetVal = cEnums.eErrorCodes.FAILED;
                cGlobalSettings.oLogger.WriteLogException("GASF:", ex);
                return eRetVal;
            }
            finally
            {
                // Releases the snapshot map on every return path, including the early low-disk
                // return.
                if (mDictOld != null)
                {
                    mDictOld.Clear();
                    mDictOld = null;
                }
            }
        }

        /// <summary>
        /// Backup dialog version to read MFT data and filter preset types
        /// </summary>
        /// <param name="drive"> Drive path </param>
        /// <param name="fExt"> Extension filter, for custom backup </param>
        /// <param name="DirFiles"> To store the indexed data </param>
        /// <param name="bCheckForDirPath"> check directory include regx or not, for custom backup </param>
        /// <param name="oBackupType"> Backup type </param>
        /// <returns> success/fail </returns>
        public bool ScanMFT(string drive, string[] fExt, out Dictionary<string, cDirectoryFileItem> DirFiles, bool bCheckForDirPath, IPCCommunication.eBackupSelType oBackupType, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanDifferenceOnly)
        {
            // Stays null until enumeration has finished. A cancellation before then returns true
            // with DirFiles null, and a later one returns true with a partly filled map.
            DirFiles = null;

            MFTScan.PInvokeWin32 pinvoke = null;
            Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDict = null;
            // Built only for CustomBackup, from the included directory list, and matched against
            // each rebuilt directory path.
            Regex regex = null;
            Regex excludeRegex = null;

            // These flags are declared once per call. bCheckForCustomFile changes only when
            // lsCustomIncludedFile is not null, and otherwise stays false for every record.
            bool bCheckForCustomPath = false;
            bool bCheckForCustomFile = false;
            bool bCheckParentInDesktop = false;
            // A custom scan needs the data object and its included-directory list. Without them it
            // returns false before the lock is taken, so finally does not run and customBackupData
            // is not cleared.
            if (oBackupType == IPCCommunication.eBackupSelType.CustomBackup)
            {
                // check if the include path list is empty, in dialog, the folder must be selected if only choose the file
                if (customBackupData == null || customBackupData.lsCustomIncludedDirectory == null)
                {
                    return false;
                }

                regex = cGlobalSettings.CreateRegexfromList(customBackupData.lsCustomIncludedDirectory);

                if (customBackupData.lsCustomExcludedDirectory != null)
                {
                    // The exclude regex is optional. When it is null, no path is excluded by the
                    // custom lists.
                    excludeRegex = cGlobalSettings.CreateRegexfromList(customBackupData.lsCustomExcludedDirectory);
                }
            }

            try
            {
                // backup dialog is ui thread, so need to lock, to avoid exit frorm dialog while scanner is processing
                cGlobalSettings.LockMftScan.EnterWriteLock();
                // The drive letter is logged before the drive string is normalized below.
                cGlobalSettings.oLogger.WriteLogVerbose("SCAN: Drive to parse:" + cGlobalSettings.GetDriveLetter(drive), false);

                // Reduces any path on the drive to its root, for example C:\Users\x becomes C:\
                // through Path.GetPathRoot. RemoveEndBackSlash is then applied before the value is
                // given to PInvokeWin32.
                drive = FileFunctions.RemoveEndBackSlash(Path.GetPathRoot(drive));

                // This empty map is replaced by the out argument of EnumerateVolume. The finally
                // block clears whichever map mDict then refers to.
                mDict = new Dictionary<ulong, MFTScan.FileNameAndParentFrn>();

                try
                {
                    if (pinvoke != null)
                    {
                        if (pinvoke.Directories != null)
                        {
                            pinvoke.Directories.Clear();
                            pinvoke.Directories = null;
                        }
                        pinvoke = null;
                    }
                    // The instance stays alive for the whole loop, because its Directories map is
                    // needed to resolve parent reference numbers into directory names.
                    pinvoke = new MFTScan.PInvokeWin32 { Drive = drive };
                    // Fills mDict with records keyed by reference number, each carrying its name,
                    // attributes and ParentFrn.
                    pinvoke.EnumerateVolume(out mDict, new string[] { "BackupSelectionForm" });

                    // Cancellation returns true, the same value as a completed scan. WaitOne
                    // blocks until the pause object is signaled, and the scan pause is waited on
                    // before the backup pause.
                    if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                    //check scanner pause event
                    if (cGlobalSettings.bIsScanPause)
                    {
                        cGlobalSettings.ScanPauseObject.WaitOne();
                    }
                    //check backup pause event
                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    if (DirFiles != null)
                    {
                        DirFiles.Clear();
                    }
                    DirFiles = null;
                    // Any enumeration failure returns false with DirFiles null. The outer finally
                    // still releases the lock.
                    cGlobalSettings.oLogger.WriteLogException("SCAN, failed to read Jetanal info:", ex);
                    return false;
                }
                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Enumerate folders and files and add or update existing entries by filtering MFT files and folders dictionary
                DirFiles = new Dictionary<string, cDirectoryFileItem>();

                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Every record is visited once. Each record that passes all filters adds one
                // cFileItem to the list of its directory path.
                foreach (KeyValuePair<ulong, MFTScan.FileNameAndParentFrn> keyvalue in mDict)
                {
                    if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                    //check scanner pause event
                    if (cGlobalSettings.bIsScanPause)
                    {
                        cGlobalSettings.ScanPauseObject.WaitOne();
                    }
                    //check backup pause event
                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    MFTScan.FileNameAndParentFrn keydata = keyvalue.Value;
                    // Names are lowercased before every rule check and before storage. A name of
                    // 260 or more characters is skipped.
                    string filename = keydata.Name.ToLower();
                    if (filename.Length > 259)
                        continue;

                    // The stored attribute value is cast to FileAttributes so the scanner rules
                    // can test it, together with the name.
                    if (cGlobalSettings.scannerRules.IsFileAttributesIgnored(filename, (FileAttributes)keydata.FileAttributes))
                        continue;

                    // Without path checks, files outside every preset category are dropped here
                    // unless the Other category is enabled. With path checks, this test waits
                    // until the path is known, so files under the desktop pattern can be kept.
                    if ((!bCheckForDirPath) && (cGlobalSettings.IsOtherCategoryEnabled() == false) && IsOtherCategoryFile(filename))
                        continue;
                    // Set when an ancestor has ignored attributes or the path grows too long.
                    // Either case skips the file.
                    bool bAttrIsIgnored = false;
                    string fullpath = string.Empty;

                    // Iteratively navigate the folders up to the root
                    MFTScan.FileNameAndParentFrn value = keydata;
                    // Each pass overwrites value with the parent record and prepends its name. The
                    // walk stops at the first ParentFrn that is missing from Directories. For
                    // example, a file whose parent is docs, whose parent is users, whose parent is
                    // missing, yields users joined with docs by PathEx.Combine.
                    while (pinvoke.Directories.TryGetValue(value.ParentFrn, out value))
                    {
                        // The ancestor attribute test runs before the name is joined, so an
                        // ignored directory excludes everything beneath it.
                        if (cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(value.Name, (FileAttributes)value.FileAttributes))
                        {
                            bAttrIsIgnored = true;
                            break;
                        }
                        fullpath = PathEx.Combine(value.Name, fullpath);
                        // The length is checked after every join, so a path that becomes too deep
                        // stops the walk and drops the file.
                        if (!FileFunctions.IsDirPathLengthAllowed(fullpath))
                        {
                            bAttrIsIgnored = true;
                            break;
                        }
                    }

                    if (bAttrIsIgnored)
                        continue;

                    if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                    //check scanner pause event
                    if (cGlobalSettings.bIsScanPause)
                    {
                        cGlobalSettings.ScanPauseObject.WaitOne();
                    }
                    //check backup pause event
                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    // Removes the device-namespace prefix and lowercases the path, so ignore
                    // patterns, regexes and dictionary keys all see one form.
                    fullpath = fullpath.Replace(MFTScan.PInvokeWin32.UseWin32DeviceNamespaceStrPrefix, "").ToLower();

                    // Ignored directories apply to every backup type. The soft folder pattern
                    // applies only to SmartBackupFull and SmartBackupPersonal. A match sets the
                    // flag, the else branch is skipped, and nothing is added for this record.
                    if (cGlobalSettings.scannerRules.IsDirectoryIgnored(fullpath) ||
                        ((oBackupType == IPCCommunication.eBackupSelType.SmartBackupFull || oBackupType == IPCCommunication.eBackupSelType.SmartBackupPersonal) &&
                        cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(fullpath)))
                    {
                        bAttrIsIgnored = true;
                    }
                    else
                    {
                        if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                        //check scanner pause event
                        if (cGlobalSettings.bIsScanPause)
                        {
                            cGlobalSettings.ScanPauseObject.WaitOne();
                        }
                        //check backup pause event
                        if (cGlobalSettings.bIsBackupPause)
                        {
                            cGlobalSettings.BackupPauseObject.WaitOne();
                        }


                        // Path-based filtering runs only when the caller asks for it. Otherwise
                        // every record that passed the earlier checks is added.
                        if (bCheckForDirPath)
                        {
                            if (oBackupType == IPCCommunication.eBackupSelType.CustomBackup)
                            {
                                // List.BinarySearch needs lsCustomIncludedFile sorted with the
                                // default string comparer and holding lowercase paths built the
                                // same way, or listed files will not be found. A listed file is
                                // kept even if its directory fails the regexes.
                                if (customBackupData.lsCustomIncludedFile != null)
                                {
                                    bCheckForCustomFile =
                                    (customBackupData.lsCustomIncludedFile.BinarySearch(
                                    PathEx.Combine(fullpath, filename)) > -1);
                                }

                                // A file that is not listed needs a directory matching the include
                                // regex and not matching the exclude regex.
                                if (!bCheckForCustomFile)
                                {
                                    bCheckForCustomPath = regex.IsMatch(fullpath);
                                    if (!bCheckForCustomPath)
                                        continue;

                                    if (excludeRegex != null && excludeRegex.IsMatch(fullpath))
                                        continue;
                                }
                            }
                            else
                            {
                                // For non-custom types, files under the desktop pattern are kept
                                // whatever their category. Other files outside the preset
                                // categories are kept only when the Other category is enabled.
                                if (cGlobalSettings.scannerRules.smartRules.DesktopPattern != null)
                                    bCheckParentInDesktop = cGlobalSettings.scannerRules.smartRules.DesktopPattern.IsMatch(fullpath);
                                else
                                    bCheckParentInDesktop = false;

                                if ((bCheckParentInDesktop == false) && (cGlobalSettings.IsOtherCategoryEnabled() == false) && IsOtherCategoryFile(filename))
                                    continue;
                            }
                        }

                        if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                        //check scanner pause event
                        if (cGlobalSettings.bIsScanPause)
                        {
                            cGlobalSettings.ScanPauseObject.WaitOne();
                        }
                        //check backup pause event
                        if (cGlobalSettings.bIsBackupPause)
                        {
                            cGlobalSettings.BackupPauseObject.WaitOne();
                        }
                        // Removing a trailing backslash makes both forms of the same directory end
                        // up under one key.
                        fullpath = FileFunctions.RemoveEndBackSlash(fullpath.ToLower());

                        // Check if the directory exists in the dictionary
                        if (!DirFiles.ContainsKey(fullpath))
                        {
                            // Starts a directory entry with its first file. FileExt keeps the dot,
                            // so report.docx gives .docx and a name without a dot gives an empty
                            // string. IsWatchItem is FS_NONE for SCAN_BACKUP_USE_FILTER and
                            // SCAN_BACKUP_INITIATED_BY_APP_CUSTOM, and FS_OTHER_CHANGE for every
                            // other scan type.
                            DirFiles.Add(fullpath, new cDirectoryFileItem(0, new List<cFileItem> { new cFileItem { FileName = filename, FileExt = Path.GetExtension(filename), CustomType = 1, IsWatchItem = (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_USE_FILTER || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM)?(short)(cClientEnum.FILE_STATUS.FS_NONE):(short)(cClientEnum.FILE_STATUS.FS_OTHER_CHANGE) } }));
                        }
                        else
                        {
                            // Appends to the existing list. No check for an item with the same
                            // name is made, so two records with the same name under one path give
                            // two items.
                            DirFiles[fullpath].fileItems.Add(new cFileItem { FileName = filename, FileExt = Path.GetExtension(filename), CustomType = 1, IsWatchItem = (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_USE_FILTER || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM) ? (short)(cClientEnum.FILE_STATUS.FS_NONE) : (short)(cClientEnum.FILE_STATUS.FS_OTHER_CHANGE) });
                        }
                    }
                }

                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }
                FileFunctions.TraceTime("MFLP2");

            }
            catch (Exception ex)
            {
                // Failures during filtering return false. DirFiles keeps whatever was added before
                // the exception.
                cGlobalSettings.oLogger.WriteLogException("SCAN, failed to index:", ex);
                return false;
            }
            finally
            {
                // Runs for every return inside the try, including the cancellation returns. It
                // drops the native instance, clears the record map, ends the custom data's
                // one-scan lifetime and leaves the write lock through SafeExitWriteLock.
                pinvoke = null;
                if (mDict != null)
                {
                    mDict.Clear();
                }
                mDict = null;
                customBackupData = null;
                cGlobalSettings.LockMftScan.SafeExitWriteLock();
            }
            return true;
        }

        /// <summary>
        /// Applies the same filters as ScanMFT to records returned by ReadUSN, and also stores each
        /// record's Usn on its file item. Unlike ScanMFT, the parent walk checks neither ancestor
        /// attributes nor path length, records whose path resolves to empty are skipped, and the
        /// final key is only lowercased.
        /// </summary>
        public bool ScanMFTWithReadJournalData(string drive, string[] fExt, out Dictionary<string, cDirectoryFileItem> DirFiles, bool bCheckForDirPath, IPCCommunication.eBackupSelType oBackupType, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanDifferenceOnly)
        {
            DirFiles = null;

            MFTScan.PInvokeWin32 pinvoke = null;
            // ReadUSN fills both maps. Only usr_res drives the loop below, and both maps are
            // cleared in finally.
            Dictionary<ulong, List<MFTScan.PInvokeWin32.USN_RECORD>> usr = null;
            Dictionary<ulong, List<MFTScan.PInvokeWin32.USN_RECORD>> usr_res = null;
            Regex regex = null;
            Regex excludeRegex = null;

            bool bCheckForCustomPath = false;
            bool bCheckForCustomFile = false;
            bool bCheckParentInDesktop = false;
            // Same custom-backup precondition as ScanMFT. The early false return happens before
            // the lock and before finally.
            if (oBackupType == IPCCommunication.eBackupSelType.CustomBackup)
            {
                // the include path list is empty, in dialog, the folder must be selected if only choose the file
                if (customBackupData == null || customBackupData.lsCustomIncludedDirectory == null)
                {
                    return false;
                }

                regex = cGlobalSettings.CreateRegexfromList(customBackupData.lsCustomIncludedDirectory);
                if (customBackupData.lsCustomExcludedDirectory != null)
                {
                    excludeRegex = cGlobalSettings.CreateRegexfromList(customBackupData.lsCustomExcludedDirectory);
                }
            }

            try
            {
                // backup dialog is ui thread, so need to lock, to avoid exit frorm dialog while scanner is processing
                cGlobalSettings.LockMftScan.EnterWriteLock();
                cGlobalSettings.oLogger.WriteLogVerbose("SCAN: Drive to parse:" + cGlobalSettings.GetDriveLetter(drive), false);

                drive = FileFunctions.RemoveEndBackSlash(Path.GetPathRoot(drive));

                try
                {
                    // A new instance per call. Its Directories map is what the parent walk below
                    // reads.
                    pinvoke = new MFTScan.PInvokeWin32 { Drive = drive };

                    string[] filterTypes = new string[] { "BackupSelectionForm" };

                    // A false result returns false with DirFiles null. This return is inside the
                    // outer try, so the lock is still released.
                    bool result = pinvoke.ReadUSN(out usr, out usr_res, filterTypes);

                    string[] log = usr_res.Select(x => string.Join(",", x.Value.Select(y => string.Format("{0}, {1}, {2}, {3}, {4}, {5}", y.FileReferenceNumber, y.ParentFileReferenceNumber, y.Usn, y.Reason, new DateTime((long)y.TimeStamp, DateTimeKind.Utc).ToString(), y.FileName)).ToArray())).ToArray();

                    if (result == false)
                        return false;

                    if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                    //check scanner pause event
                    if (cGlobalSettings.bIsScanPause)
                    {
                        cGlobalSettings.ScanPauseObject.WaitOne();
                    }
                    //check backup pause event
                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    if (DirFiles != null)
                    {
                        DirFiles.Clear();
                    }
                    DirFiles = null;
                    // Any exception while reading records returns false with DirFiles null.
                    cGlobalSettings.oLogger.WriteLogException("SCAN, failed to read Jetanal info:", ex);
                    return false;
                }

                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Enumerate folders and files and add or update existing entries by filtering MFT files and folders dictionary
                DirFiles = new Dictionary<string, cDirectoryFileItem>();

                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Each key maps to a list of records, and every record is filtered on its own. A
                // key with three records that all pass adds three file items.
                foreach (KeyValuePair<ulong, List<MFTScan.PInvokeWin32.USN_RECORD>> keyvalue in usr_res)
                {
                    foreach (MFTScan.PInvokeWin32.USN_RECORD value in keyvalue.Value)
                    {
                        if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                        //check scanner pause event
                        if (cGlobalSettings.bIsScanPause)
                        {
                            cGlobalSettings.ScanPauseObject.WaitOne();
                        }
                        //check backup pause event
                        if (cGlobalSettings.bIsBackupPause)
                        {
                            cGlobalSettings.BackupPauseObject.WaitOne();
                        }

                        MFTScan.PInvokeWin32.USN_RECORD keydata = value;
                        // The same lowercasing and 259-character limit as in ScanMFT apply to the
                        // record's own name.
                        string filename = value.FileName.ToLower();

                        if (filename.Length > 259)
                            continue;

                        if (cGlobalSettings.scannerRules.IsFileAttributesIgnored(filename, (FileAttributes)keydata.FileAttributes))
                            continue;

                        if ((!bCheckForDirPath) && (cGlobalSettings.IsOtherCategoryEnabled() == false) && IsOtherCategoryFile(filename))
                            continue;

                        // Iteratively navigate the folders up to the root, as ScanMFT does, from
                        // the record's parent reference through pinvoke.Directories.
                        string fullpath = string.Empty;
                        MFTScan.FileNameAndParentFrn parent;
                        // The walk starts from the record's ParentFileReferenceNumber and then
                        // follows each parent's ParentFrn. It stops at the first number missing
                        // from Directories.
                        ulong nParentFrn = value.ParentFileReferenceNumber;
                        while (pinvoke.Directories.TryGetValue(nParentFrn, out parent))
                        {
                            fullpath = PathEx.Combine(parent.Name, fullpath);
                            nParentFrn = parent.ParentFrn;
                        }

                        int index = 0;
                        if (index == 0)
                        {
                            if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                            //check scanner pause event
                            if (cGlobalSettings.bIsScanPause)
                            {
                                cGlobalSettings.ScanPauseObject.WaitOne();
                            }
                            //check backup pause event
                            if (cGlobalSettings.bIsBackupPause)
                            {
                                cGlobalSettings.BackupPauseObject.WaitOne();
                            }
                            // Removes the device-namespace prefix and lowercases the path. A
                            // record whose parent number is not in Directories gets an empty path
                            // and is skipped.
                            fullpath = fullpath.Replace(MFTScan.PInvokeWin32.UseWin32DeviceNamespaceStrPrefix, "").ToLower();
                            if (String.IsNullOrEmpty(fullpath))
                                continue;

                            // An ignored directory drops the record at once, with no flag as used
                            // in ScanMFT.
                            if (cGlobalSettings.scannerRules.IsDirectoryIgnored(fullpath))
                            {
                                continue;
                            }

                            // The soft folder pattern is applied only for the two smart backup
                            // types, as in ScanMFT.
                            if (oBackupType == IPCCommunication.eBackupSelType.SmartBackupFull || oBackupType == IPCCommunication.eBackupSelType.SmartBackupPersonal)
                            {
                                if (cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(fullpath))
                                {
                                    continue;
                                }
                            }

                            if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                            //check scanner pause event
                            if (cGlobalSettings.bIsScanPause)
                            {
                                cGlobalSettings.ScanPauseObject.WaitOne();
                            }
                            //check backup pause event
                            if (cGlobalSettings.bIsBackupPause)
                            {
                                cGlobalSettings.BackupPauseObject.WaitOne();
                            }

                            // Custom and desktop handling match ScanMFT, including the sorted-list
                            // precondition of BinarySearch below.
                            if (bCheckForDirPath)
                            {
                                if (oBackupType == IPCCommunication.eBackupSelType.CustomBackup)
                                {
                                    if (customBackupData.lsCustomIncludedFile != null)
                                    {
                                        // The searched value is the lowercase path joined with the
                                        // lowercase name, so the list must hold entries in that
                                        // form.
                                        bCheckForCustomFile =
                                        (customBackupData.lsCustomIncludedFile.BinarySearch(
                                        PathEx.Combine(fullpath, filename)) > -1);
                                    }

                                    if (!bCheckForCustomFile)
                                    {
                                        bCheckForCustomPath = regex.IsMatch(fullpath);
                                        if (!bCheckForCustomPath)
                                            continue;

                                        if (excludeRegex != null && excludeRegex.IsMatch(fullpath))
                                            continue;
                                    }
                                }
                                else
                                {
                                    if (cGlobalSettings.scannerRules.smartRules.DesktopPattern != null)
                                        bCheckParentInDesktop = cGlobalSettings.scannerRules.smartRules.DesktopPattern.IsMatch(fullpath);
                                    else
                                        bCheckParentInDesktop = false;

                                    if ((bCheckParentInDesktop == false) && (cGlobalSettings.IsOtherCategoryEnabled() == false) && IsOtherCategoryFile(filename))
                                        continue;
                                }
                            }

                            if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                            //check scanner pause event
                            if (cGlobalSettings.bIsScanPause)
                            {
                                cGlobalSettings.ScanPauseObject.WaitOne();
                            }
                            //check backup pause event
                            if (cGlobalSettings.bIsBackupPause)
                            {
                                cGlobalSettings.BackupPauseObject.WaitOne();
                            }
                            // The path is only lowercased here. ScanMFT also passes it through
                            // RemoveEndBackSlash, so keys from the two methods can be compared
                            // only if no trailing backslash remains.
                            fullpath = fullpath.ToLower();

                            // Check if the directory exists in the dictionary
                            if (!DirFiles.ContainsKey(fullpath))
                            {
                                // Besides the fields set in ScanMFT, each item carries the Usn of
                                // its record. Several records for one file under one path
                                // therefore give several items with different Usn values.
                                DirFiles.Add(fullpath, new cDirectoryFileItem(0, new List<cFileItem> { new cFileItem { FileName = filename, FileExt = Path.GetExtension(filename), USN = value.Usn, CustomType = 1, IsWatchItem = (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_USE_FILTER || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM) ? (short)(cClientEnum.FILE_STATUS.FS_NONE) : (short)(cClientEnum.FILE_STATUS.FS_OTHER_CHANGE) } }));
                            }
                            else
                            {
                                DirFiles[fullpath].fileItems.Add(new cFileItem { FileName = filename, FileExt = Path.GetExtension(filename), USN = value.Usn, CustomType = 1, IsWatchItem = (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_USE_FILTER || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM) ? (short)(cClientEnum.FILE_STATUS.FS_NONE) : (short)(cClientEnum.FILE_STATUS.FS_OTHER_CHANGE) });
                            }
                        }

                    }
                }

                if (cGlobalSettings.IsCancellationRequested(false)) { return true; }
                //check scanner pause event
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                //check backup pause event
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }
                // Clear on the instance is reached only when the loop completes. Cancellation
                // returns skip it, although finally still drops the reference.
                pinvoke.Clear();
                FileFunctions.TraceTime("MFLP2");

            }
            catch (Exception ex)
            {
                // Failures during filtering return false, and DirFiles keeps any entries already
                // added.
                cGlobalSettings.oLogger.WriteLogException("SCAN, failed to index:", ex);
                return false;
            }
            finally
            {
                // Runs on every return inside the try, releasing both record maps, the custom data
                // and the write lock.
                pinvoke = null;
                if (usr_res != null)
                {
                    usr_res.Clear();
                }
                usr_res = null;
                if (usr != null)
                {
                    usr.Clear();
                }
                usr = null;
                customBackupData = null;
                cGlobalSettings.LockMftScan.SafeExitWriteLock();
            }
            return true;
        }
        /// <summary>
        /// True when the lowercase name matches none of seven patterns: documents, pictures, music,
        /// video, financial, browser data and ebook or pdf. PicturePattern is read from
        /// scannerRules and the other six from smartRules. The || chain stops at the first matching
        /// pattern.
        /// </summary>
        internal bool IsOtherCategoryFile(string fileName)
        {
            return !(cGlobalSettings.scannerRules.smartRules.DocumentsPattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.PicturePattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.smartRules.MusicPattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.smartRules.VideoPattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.smartRules.FinancialPattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.smartRules.BrowserDataPattern.IsMatch(fileName) ||
                    cGlobalSettings.scannerRules.smartRules.eBookAndPdfPattern.IsMatch(fileName));
        }
        /// <summary>
        /// Backup dialog version which reads the MFT data of the drive and checks the files against the preset types
        /// </summary>
        /// <param name="drive"> The drive to scan </param>
        /// <param name="fExt"> Extension filter, for custom backup </param>
        /// <param name="DtPics"> Store the string path as key and the cDirectoryFileItem instance which includes pictures in fileItems fileds </param>
        /// <param name="DtMusic"> Store the string path as key and the cDirectoryFileItem instance which includes music in fileItems fileds  </param>
        /// <param name="DtDocs"> Store the string path as key and the cDirectoryFileItem instance which includes documents in fileItems fileds  </param>
        /// <param name="DtVideos"> Store the string path as key and the cDirectoryFileItem instance which includes videos in fileItems fileds  </param>
        /// <param name="DtEbooks"> Store the string path as key and the cDirectoryFileItem instance which includes eBooks in fileItems fileds  </param>
        /// <param name="DtDesktops"> Store the string path as key and the cDirectoryFileItem instance which includes files in fileItems fileds  </param>
        /// <returns> success/fail </returns>
        public bool ScanMFTAndFilterTypes(string drive, string[] fExt, out Dictionary<string, cDirectoryFileItem> DtPics, out Dictionary<string, cDirectoryFileItem> DtMusic, out Dictionary<string, cDirectoryFileItem> DtDocs, out Dictionary<string, cDirectoryFileItem> DtVideos, out Dictionary<string, cDirectoryFileItem> DtEbooks, out Dictionary<string, cDirectoryFileItem> DtDesktops)
        {
            // Every out map is null until enumeration succeeds, so an enumeration failure returns
            // false with all six null.
            DtDesktops = DtDocs = DtVideos = DtPics = DtMusic = DtEbooks = null;

            // A failed Init is only logged. The patterns of this SBRulesUser instance are still
            // used by the filter below.
            SBRulesUser user = new SBRulesUser();
            if (!user.Init())
            {
                cGlobalSettings.oLogger.WriteLogVerbose("SR: Failed using pre-set rules", false);
            }

            MFTScan.PInvokeWin32 pinvoke = null;
            Dictionary<ulong, MFTScan.FileNameAndParentFrn> mDict = null;
            try
            {
                // Drive normalization is the same as in ScanMFT. This method takes no lock and
                // checks neither cancellation nor pause.
                drive = FileFunctions.RemoveEndBackSlash(Path.GetPathRoot(drive));

                mDict = new Dictionary<ulong, MFTScan.FileNameAndParentFrn>();

                try
                {
                    pinvoke = new MFTScan.PInvokeWin32 { Drive = drive };
                    pinvoke.EnumerateVolume(out mDict, new string[] { "BackupSelectionForm" });
                }
                catch (Exception ex)
                {
                    DtDesktops = null;
                    DtDocs = DtVideos = DtPics = DtMusic = DtEbooks = null;
                    cGlobalSettings.oLogger.WriteLogException("SCAN, failed to read Jetanal info:", ex);
                    return false;
                }

                // The six maps are created empty only after enumeration succeeded.
                DtEbooks = new Dictionary<string, cDirectoryFileItem>();
                DtDesktops = new Dictionary<string, cDirectoryFileItem>();
                DtVideos = new Dictionary<string, cDirectoryFileItem>();
                DtDocs = new Dictionary<string, cDirectoryFileItem>();
                DtMusic = new Dictionary<string, cDirectoryFileItem>();
                DtPics = new Dictionary<string, cDirectoryFileItem>();

                foreach (KeyValuePair<ulong, MFTScan.FileNameAndParentFrn> keyvalue in mDict)
                {
                    MFTScan.FileNameAndParentFrn keydata = keyvalue.Value;
                    // The limit here is 256 characters on the original name, not the 259 used by
                    // the other scans.
                    if (keydata.Name.Length > 256)
                        continue;

                    string filename = keydata.Name.ToLower();
                    // Names ending in _srdbtemp are logged but not skipped. They still go through
                    // the pattern filter below.
                    if (filename.EndsWith("_srdbtemp"))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"SCAN: *_srdbtemp found!!! " + filename, false);
                    }
                    // A file must match at least one of the five user patterns. Financial and
                    // browser-data patterns are not part of this test.
                    if (!(user.DocumentsPattern.IsMatch(filename) || user.PicturePattern.IsMatch(filename) || user.MusicPattern.IsMatch(filename) || user.VideoPattern.IsMatch(filename) || user.eBookAndPdfPattern.IsMatch(filename)))
                        continue;

                    // Iteratively navigate the folders up to the root
                    string fullpath = string.Empty;
                    MFTScan.FileNameAndParentFrn value = keydata;

                    // Unlike ScanMFT, a path that becomes too long only stops the walk. The file
                    // keeps the partial path built so far and is not dropped.
                    while (pinvoke.Directories.TryGetValue(value.ParentFrn, out value))
                    {
                        fullpath = PathEx.Combine(value.Name, fullpath);

                        if (!FileFunctions.IsDirPathLengthAllowed(fullpath))
                            break;
                    }

                    fullpath = fullpath.Replace(MFTScan.PInvokeWin32.UseWin32DeviceNamespaceStrPrefix, "").ToLower();

                    // Only the directory ignore rules are applied here. Attribute rules and the
                    // soft folder pattern are not used.
                    if (cGlobalSettings.scannerRules.IsDirectoryIgnored(fullpath))
                    {
                        continue;
                    }

                    // The extension comes from the original-case name, so Photo.JPG gives FileName
                    // photo.jpg but FileExt .JPG.
                    cFileItem cItem = new cFileItem();
                    cItem.FileName = keydata.Name.ToLower();
                    cItem.FileExt = Path.GetExtension(keydata.Name);
                    cItem.IsWatchItem = (short)(cClientEnum.FILE_STATUS.FS_NONE);
                }

                FileFunctions.TraceTime("MFLP2");
                // Reached after every record is visited. Per-record filter failures are skipped
                // with continue, so only exceptions return false.
                return true;
            }

            catch (Exception ex)
            {
                // Any exception after enumeration returns false, with the six maps as they were at
                // that point.
                cGlobalSettings.oLogger.WriteLogException("SCAN, failed to index:", ex);
                return false;
            }
            finally
            {
                // Drops the native instance and clears the record map on every path.
                pinvoke = null;
                if (mDict != null)
                {
                    mDict.Clear();
                }
                mDict = null;
            }

        }

        /// <summary>
        /// Resets data to a new default struct first, so callers get a zeroed structure whenever
        /// false is returned for an empty path or an exception. Otherwise the result of
        /// GetFileAttributesExW with GetFileExInfoStandard is returned as is.
        /// </summary>
        private static bool GetFileAttributeData(string path, ref NativeMethods.WIN32_FILE_ATTRIBUTE_DATA data)
        {
            data = new NativeMethods.WIN32_FILE_ATTRIBUTE_DATA();
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }
                return
                    NativeMethods.GetFileAttributesExW(path, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard,
                    out data);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into false, so callers see no difference
                // between an error and a failed native call.
                cGlobalSettings.oLogger.WriteLogException("MUI:", ex);
            }
            return false;
        }
        #endregion
    }

}
