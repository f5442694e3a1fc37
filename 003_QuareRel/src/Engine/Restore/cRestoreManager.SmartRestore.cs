/*
 * Runs a smart restore for one user machine. It first checks disk space, login details and the
 * AllowRestore setting. When the desktop is selected, it restores the files the server holds for
 * the current desktop path, found by a CRC64 of that path. It then pages through the server's
 * smart file list 500 entries at a time, fetches details for each page's directories, rebuilds
 * each directory's local path, checks it against the directory's stored phs hash and passes
 * matching files to RestoreFiles. Global pause and stop flags are checked between steps, and the
 * finally block reports the outcome to the log and UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Windows.Forms;
using IPCCommunication;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using Microsoft.SqlServer.Types;
using System.Data.SqlTypes;


namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        #region Public methods

        /// <summary>
        /// Returns INSUFFICIENT_DISK_SPACE, LOGIN_DETAIL_NOT_AVAILABLE or NOT_ALLOWED from the
        /// precondition checks, SUCCESS when a stop is seen, CLIENT_FAILED on any exception, and
        /// otherwise the code left by the last server call or RestoreFiles. Returns that do not
        /// assign rbRetCode leave the finally block logging and reporting whatever rbRetCode held
        /// at that moment.
        /// </summary>
        public cEnums.eErrorCodes StartSmartRestore(stCustomRestoreData oSmartRestore)
        {
            // iStartID is the paging cursor for both passes, and 0 means start from the beginning.
            var iStartID = 0;
            List<cFileCollection> oFileCollection = null;
            // Starts as a failure code, so the NOT_ALLOWED return, which does not assign it, is
            // logged and reported by the finally block as CLIENT_RESTORE_FAILED.
            cEnums.eErrorCodes rbRetCode = cEnums.eErrorCodes.CLIENT_RESTORE_FAILED;
            // Clears every stop flag so a stop left over from an earlier scan, backup or restore
            // cannot end this run at once, and marks a restore as running until the finally block
            // clears it.
            cGlobalSettings.bIsRestoreStop = cGlobalSettings.bIsScanStop = cGlobalSettings.bIsBackupStop = false;
            cGlobalSettings.bIsRestoreGoingOn = true;

            // These working collections are created during the passes, and the finally block drops
            // the directory lists.
            List<int> oIdDataStore = null;
            List<cFileDetail> oRestoredFiles = null;
            List<cUserDir> oDirFound = null;
            Dictionary<int, cUserDirWithPath> oRestoredUserDirWithPath = null;

            try
            {
                // Resets the byte counter so progress reported to the UI starts from zero.
                restoredsize = 0;
                SendProgressEventToUI(0L);

                var isEnoughDiskSpaceAvailable = cWin32APIs.IsMinDiskAvalaible();
                if (!isEnoughDiskSpaceAvailable)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(Strings.SufficientDiskSpaceNotAvailable, false);
                    return rbRetCode = cEnums.eErrorCodes.INSUFFICIENT_DISK_SPACE;
                }

                // Login details must load before any server request below can be made.
                bool resLogin = cSettings.InitLoginDetails(true);
                if (!resLogin)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(Strings.LoginDetailsNotExists, false);
                    return rbRetCode = cEnums.eErrorCodes.LOGIN_DETAIL_NOT_AVAILABLE;
                }

                // Defaults to true, so restore is refused only when the setting is read and is
                // false, and a missing setting allows it.
                var allowRestore = true;
                if (cGlobalSettings.oScanSettings.GetConfigurationValue<bool>(cEnums.eSettingKey.AllowRestore, out allowRestore) && !allowRestore)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(Strings.ConfigNotAllowed + allowRestore.ToString(), false);
                    return cEnums.eErrorCodes.NOT_ALLOWED;
                }

                // Started here to keep the system awake during the restore and stopped in the
                // finally block.
                if (oTimerPreventSystemPowerEventSleep != null)
                    oTimerPreventSystemPowerEventSleep.Start();
                // While paused, the thread blocks on RestorePauseObject, then checks for a stop.
                // This pair repeats before each request and restore so a pause or stop takes
                // effect between steps, and a stop always returns SUCCESS.
                if (cGlobalSettings.bIsRestorePause)
                    cGlobalSettings.RestorePauseObject.WaitOne();
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                }

                // Empties per-run collections that may still hold results from an earlier restore.
                if (dictOnlySmartRestoredFilesIds != null)
                    dictOnlySmartRestoredFilesIds.Clear();

                if (RestoredUserDirs != null)
                    RestoredUserDirs.Clear();

                // Logs the request, and WriteEndLog in the finally block closes it with the final
                // code.
                WriteLog(oSmartRestore);

                // Each run gets a fresh wrapper whose Progress events feed OnProgressChange, and
                // the finally block drops it.
                oS3Wraper = new cAmazonS3Wrapper();
                oS3Wraper.Progress += OnProgressChange;


                SendProgressEventToUI(IPCCommunication.eProgressType.ProgressPrepare);
                SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze);

                if (cGlobalSettings.bIsRestorePause)
                    cGlobalSettings.RestorePauseObject.WaitOne();
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                }

                // Stays empty when the desktop pass is skipped. It is later sent as eud in every
                // smart file request of the main pass.
                oIdDataStore = new List<int>();

                // The desktop pass runs only when a current desktop path is given, Desktop is
                // among the selected user dir types and the global DesktopTypeAllowed flag is set.
                if (!string.IsNullOrEmpty(oSmartRestore.CurrentDesktopPath) &&
                    oSmartRestore.SmartSelectionSettings.Contains((int)cEnums.UserDirTypes.Desktop) &&
                    cGlobalSettings.DesktopTypeAllowed)
                {
                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                    }

                    // Hashes the UTF-16 bytes of the lowercased desktop path with seed 0, so the
                    // value does not depend on letter case, and casts it to long for the request.
                    long PathCRC = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(oSmartRestore.CurrentDesktopPath.ToLower()));

                    iStartID = 0;
                    while (!cGlobalSettings.bIsRestoreStop)
                    {
                        if (cGlobalSettings.bIsRestorePause)
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                        }

                        // Asks for a page of size 1 starting at iStartID. The callback returns
                        // without doing anything either way, so the result is read from the
                        // returned code and oFileCollection.
                        rbRetCode = cGlobalSettings.oRbRestClient.RestoreSmartDirFiles(oSmartRestore.UserMachineId, iStartID, 1, PathCRC, oSmartRestore.RestoreDateTime, out oFileCollection, (success) =>
                        {
                            if (!success)
                                return;
                        });
                        // A failed call or an empty result ends the desktop pass, and the main
                        // pass still runs after it.
                        if (rbRetCode != cEnums.eErrorCodes.SUCCESS || oFileCollection == null || oFileCollection.Count == 0)
                            break;

                        if (cGlobalSettings.bIsRestorePause)
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        bool isDataAvailable = true;
                        // The first entry's err field carries the server's status. The two
                        // not-available codes mean there is nothing to restore and are turned into
                        // SUCCESS.
                        rbRetCode = (cEnums.eErrorCodes)oFileCollection[0].err;
                        if (rbRetCode == cEnums.eErrorCodes.RESTORE_DETAILS_NOT_AVAIALABLE || rbRetCode == cEnums.eErrorCodes.ERROR_SMT_DETAIL_NOT_AVAILABLE)
                        {
                            rbRetCode = cEnums.eErrorCodes.SUCCESS;
                            break;
                        }

                        // Ends the desktop pass with rbRetCode still holding this code until a
                        // later request overwrites it.
                        if(rbRetCode == cEnums.eErrorCodes.ERROR_MULTIPLE_SMT_PATH_FOUND)
                        {
                            isDataAvailable = false;
                            break;
                        }

                        if (cGlobalSettings.bIsRestorePause)
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        // Collects the distinct did values of every ldr entry, with a null did
                        // becoming 0. The list is replaced on each page, so it holds only the
                        // latest page's ids.
                        oIdDataStore = oFileCollection.SelectMany(fileCollection => fileCollection.ldr.Select(oDir => oDir.did.GetValueOrDefault())).Distinct().ToList();

                        if (isDataAvailable)
                        {
                            if (cGlobalSettings.bIsRestorePause)
                                cGlobalSettings.RestorePauseObject.WaitOne();

                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return cEnums.eErrorCodes.SUCCESS;
                            }

                            stCustomRestoreData oSmartRestoreOld = null;
                            // Builds the path-to-files dictionary and the restore data to use from
                            // this page. It also writes iStartID, the cursor for the next request,
                            // and may replace oFileCollection through the ref.
                            Dictionary<string, List<cFileAndDeltaDetail>> oDictRestoreFilesOld = GetRestoreFilesWithLastID(ref oFileCollection, oSmartRestore, out oSmartRestoreOld, out iStartID);

                            cEnums.eErrorCodes rbRetCodeForDesktop = cEnums.eErrorCodes.FAILED;
                            if (cGlobalSettings.bIsRestorePause)
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return cEnums.eErrorCodes.SUCCESS;
                            }

                            // Passes true as the flag, where the main pass passes false, and any
                            // code RestoreFiles sets in the ref slot stays local to this
                            // iteration.
                            rbRetCode = RestoreFiles(oSmartRestoreOld, oDictRestoreFilesOld,true,ref rbRetCodeForDesktop);

                            // A failed restore stops only the desktop pass; the main pass below
                            // still runs and overwrites rbRetCode.
                            if (rbRetCode != cEnums.eErrorCodes.SUCCESS)
                                break;

                            if (cGlobalSettings.bIsRestorePause)
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return cEnums.eErrorCodes.SUCCESS;
                            }
                        }
                    }
                }
                // Caches directories whose rebuilt path matched their phs hash, keyed by did, so
                // files on later pages reuse the stored path instead of matching again.
                oRestoredUserDirWithPath = new Dictionary<int, cUserDirWithPath>();

                iStartID = 0;
                // Holds the highest did among the fetched directory details and is the start
                // offset for the extra detail request made when a directory has no dno.
                int iRecordCount = 0;
                while (!cGlobalSettings.bIsRestoreStop)
                {
                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                    }

                    // With no user dir types selected there is nothing to list, and rbRetCode
                    // keeps its current value.
                    if (oSmartRestore.SmartSelectionSettings == null || oSmartRestore.SmartSelectionSettings.Count == 0)
                        break;

                    // The request carries the selected user dir types and the ids gathered by the
                    // desktop pass.
                    cGetSMTInput pstrct = new cGetSMTInput()
                    {
                        smt = oSmartRestore.SmartSelectionSettings,
                        eud = oIdDataStore
                    };

                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                    }

                    // Directory details are collected afresh for each page of files.
                    if (oDirFound == null)
                        oDirFound = new List<cUserDir>();
                    else
                        oDirFound.Clear();

                    // Fetches up to 500 files starting at iStartID.
                    rbRetCode = cGlobalSettings.oRbRestClient.GetUserSmartFilesList(oSmartRestore.UserMachineId, iStartID, 500, pstrct, out oRestoredFiles, (success) =>
                    {
                        if (!success)
                            return;
                    });
                    // Both values are reset here, and the cursor is recomputed from this page once
                    // its files are handled.
                    iRecordCount = 0;
                    iStartID = 0;

                    // Codes that need the user signed out are returned at once, without touching
                    // the remaining pages.
                    if (cGlobalSettings.CheckIfSignOutRequired(rbRetCode))
                    {
                        return rbRetCode;
                    }

                    if (rbRetCode == cEnums.eErrorCodes.RESTORE_DETAILS_NOT_AVAIALABLE || rbRetCode == cEnums.eErrorCodes.ERROR_SMT_DETAIL_NOT_AVAILABLE)
                    {
                        rbRetCode = cEnums.eErrorCodes.SUCCESS;
                        break;
                    }

                    if (rbRetCode != cEnums.eErrorCodes.SUCCESS || oRestoredFiles == null || oRestoredFiles.Count == 0)
                    {
                        break;
                    }

                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    cGlobalSettings.oLogger.WriteLogVerbose(Strings.ChangedPathSelectbyUser + oRestoredFiles.Count, false);

                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    // Reduces the page to its distinct directory ids, and zero ids are removed
                    // before the details request.
                    List<int> iDirectoryIDList = oRestoredFiles.Select(oFiles => oFiles.did).Distinct().ToList();
                    iDirectoryIDList.RemoveAll((iDirID) => { return iDirID == 0; });
                    if (iDirectoryIDList != null && iDirectoryIDList.Count > 0)
                    {
                        if (cGlobalSettings.bIsRestorePause)
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        List<cUserDir> oListUserDir = null;
                        // Requests details for those ids from offset 0, up to 500 entries.
                        rbRetCode = cGlobalSettings.oRbRestClient.GetUserSmartDirDetails(oSmartRestore.UserMachineId, 0, 500, iDirectoryIDList, out oListUserDir, (success) =>
                        {
                            if (!success)
                                return;
                        });
                      
                        if (cGlobalSettings.CheckIfSignOutRequired(rbRetCode))
                        {
                            return rbRetCode;
                        }

                        if (rbRetCode == cEnums.eErrorCodes.RESTORE_DETAILS_NOT_AVAIALABLE || rbRetCode == cEnums.eErrorCodes.ERROR_SMT_DETAIL_NOT_AVAILABLE)
                        {
                            rbRetCode = cEnums.eErrorCodes.SUCCESS;
                            break;
                        }
                        // Goes to the next page, skipping the files on this one. The cursor is
                        // set from this page the same way as at the end of the loop.
                        if (rbRetCode != cEnums.eErrorCodes.SUCCESS || oListUserDir == null || oListUserDir.Count == 0)
                        {
                            // Only a full page of 500 moves the cursor; a shorter page leaves it
                            // at 0 and ends the pass.
                            if (oRestoredFiles.Count >= 500)
                                iStartID = oRestoredFiles.Max(oFile => oFile.did);
                            oRestoredFiles = null;
                            if (iStartID <= 0)
                                break;
                            continue;
                        }

                        cGlobalSettings.oLogger.WriteLogVerbose(Strings.SelectedDirPathbyUser + oListUserDir.Count, false);

                        if (cGlobalSettings.bIsRestorePause)
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        // Merged and kept to one entry per did, so repeated ids from later
                        // requests do not duplicate directories.
                        oDirFound.AddRange(oListUserDir);
                        oDirFound = oDirFound.Distinct(c => c.did).ToList();

                        // Records the highest did returned, with null counting as 0.
                        iRecordCount = oListUserDir.Max(o => o.did.GetValueOrDefault());
                    }

                    if (cGlobalSettings.bIsRestorePause)
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    // Groups the page's files by did so that each directory's files are restored
                    // as one batch to one target path.
                    foreach (var oFiles in oRestoredFiles.ToLookup(oFile => oFile.did).ToDictionary(all => all.Key, value => value.ToList()))
                    {
                        string sFilePath = string.Empty;

                        //If Restore selected is custom locaiton
                        if (oSmartRestore.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation)
                        {
                            // For a custom location the base path is RestoreFolderPath joined with
                            // the machine's umn; otherwise the base stays empty.
                            sFilePath = Path.Combine(oSmartRestore.RestoreFolderPath, oSmartRestore.CurrentMachine.umn);
                        }
                        string sFilePathFromTheRootOfUserDir = string.Empty;
                        SqlHierarchyId oLevelFileBackedUpFrom = SqlHierarchyId.Null;

                        cUserDir oUserDir = oDirFound.FirstOrDefault(o => o.did == oFiles.Key);
                        // A directory cached from an earlier match reuses its stored relative path
                        // and skips the matching below.
                        if(oRestoredUserDirWithPath != null && oRestoredUserDirWithPath.ContainsKey(oFiles.Key))
                        {
                            oUserDir = oRestoredUserDirWithPath[oFiles.Key].dir;
                            sFilePathFromTheRootOfUserDir = oRestoredUserDirWithPath[oFiles.Key].DirectoryPathFileBackedupFrom;
                            // The third argument is true when the restore does not target a custom
                            // location.
                            sFilePath = PathEx.CombineAndRemoveVolumeSeparatorChar(sFilePath, sFilePathFromTheRootOfUserDir, oSmartRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
                        }
                        else
                        {
                            // Files whose directory has no fetched details are skipped.
                            oUserDir = oDirFound.FirstOrDefault(o => o.did == oFiles.Key);
                            if (oUserDir == null)
                                continue;
                            try
                            {
                                if (!string.IsNullOrEmpty(oUserDir.dno))
                                {
                                    // A directory without dno triggers another details request for
                                    // the same ids starting at iRecordCount, and the results are
                                    // merged into oDirFound.
                                    oLevelFileBackedUpFrom = SqlHierarchyId.Parse(oUserDir.dno);
                                }
                                else
                                {
                                    // Exceptions from parsing or from this request are caught and
                                    // ignored, and matching goes on with whatever oDirFound holds.
                                    iDirectoryIDList.RemoveAll((iDirID) => { return iDirID == 0; });
                                    if (iDirectoryIDList == null || iDirectoryIDList.Count <= 0)
                                        continue;

                                    List<cUserDir> oListUserDirs = null;
                                    rbRetCode = cGlobalSettings.oRbRestClient.GetUserSmartDirDetails(oSmartRestore.UserMachineId, iRecordCount, 500, iDirectoryIDList, out oListUserDirs, (success) =>
                                    {
                                        if (!success)
                                            return;
                                    });
                                    oDirFound.AddRange(oListUserDirs);
                                    oDirFound = oDirFound.Distinct(c => c.did).ToList();
                                }
                            }
                            catch (Exception e)
                            {
                            }

                            // Gathers all fetched directories that share this directory's dna name
                            // as candidates for rebuilding its path.
                            var oSimilarDirName = oDirFound.Where(o => o.dna == oUserDir.dna).ToList();
                            if (oSimilarDirName.Count > 0)
                            {
                                // Orders the candidates by their parsed dno hierarchy position,
                                // then keeps one per did.
                                oSimilarDirName = oSimilarDirName.OrderBy(o => SqlHierarchyId.Parse(o.dno)).ToList().Distinct(c => c.did).ToList();
                                // Groups the candidates by os, with a null key becoming 0.
                                var oSimilarDirPaths = oSimilarDirName.ToLookup(o => o.os).ToDictionary(o => o.Key ?? 0, o => o.ToList());
                                var oSimilarDirs = oSimilarDirPaths.SelectMany(oDirs => oDirs.Value).ToList();

                                // Each group passes through DirectoryPathSimillarity1, which
                                // receives the list built so far and returns the accumulated
                                // candidate paths.
                                Func<int, List<cUserDir>, List<cDirsWithPath>, List<cDirsWithPath>> fncGetMatchedDir = DirectoryPathSimillarity1;
                                List<cDirsWithPath> oMachingDirName = new List<cDirsWithPath>();

                                if (oSimilarDirPaths != null && oSimilarDirPaths.Count > 0)
                                {
                                    foreach (var orderPathObj in oSimilarDirPaths)
                                    {
                                        oMachingDirName = fncGetMatchedDir(orderPathObj.Key, orderPathObj.Value, oMachingDirName);
                                    }
                                }

                                // For each candidate, it joins the path with the dna name,
                                // normalizes it with GetPathForCRCCheck and hashes it. The first
                                // candidate whose hash equals phs replaces the candidate list with
                                // its dirs.
                                foreach (var dirPath in oMachingDirName)
                                {
                                    string path = PathEx.Combine(dirPath.path, oUserDir.dna);

                                    path = GetPathForCRCCheck(path, oSmartRestore);

                                    long ulPathCRC = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(path));
                                    if (oUserDir.phs.HasValue && ulPathCRC == oUserDir.phs.Value)
                                    {
                                        oSimilarDirName = dirPath.dirs;
                                        break;
                                    }
                                }
                            }

                            if (oSimilarDirName.Count > 0)
                            {
                                oSimilarDirName = oSimilarDirName.OrderBy(o => SqlHierarchyId.Parse(o.dno)).ToList().Distinct(c => c.did).ToList();
                                // Appends PathEx.DefaultAddDir to the dna of every listed
                                // directory. The lists hold the same objects as oDirFound, so the
                                // change is seen there too, and the name used on the next line
                                // carries the suffix when oUserDir is among them.
                                oSimilarDirName.ForEach((dir) => dir.dna = dir.dna + PathEx.DefaultAddDir);
                            }

                            // Here the relative path starts empty, so it becomes the directory's
                            // dna name, lowercased.
                            sFilePathFromTheRootOfUserDir = PathEx.Combine(sFilePathFromTheRootOfUserDir, oUserDir.dna).ToLower();
                            sFilePath = PathEx.CombineAndRemoveVolumeSeparatorChar(sFilePath, sFilePathFromTheRootOfUserDir, oSmartRestore.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
                        }

                        // The rebuilt relative path is accepted only when its normalized CRC64
                        // equals the directory's phs. Otherwise this directory's files are not
                        // restored.
                        string sPathForCRC = GetPathForCRCCheck(sFilePathFromTheRootOfUserDir, oSmartRestore);
                        long lPathCRC = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(sPathForCRC));
                        string sFile = sFilePath;
                        if (oUserDir.phs.HasValue && lPathCRC == oUserDir.phs.Value)
                        {
                            // Only the first match for a did is cached, and later batches with the
                            // same did read it back.
                            if (!oRestoredUserDirWithPath.ContainsKey(oUserDir.did.GetValueOrDefault()))
                            {
                                oRestoredUserDirWithPath.Add(oUserDir.did.GetValueOrDefault(), new cUserDirWithPath() { dir = oUserDir, path = sFile, DirectoryPathFileBackedupFrom = sFilePathFromTheRootOfUserDir });
                            }
                            Dictionary<string, List<cFileAndDeltaDetail>> oDictRestoreFiles = new Dictionary<string, List<cFileAndDeltaDetail>>();
                            // A single entry maps the target path to all of this directory's
                            // files, each wrapped as cFileAndDeltaDetail.
                            oDictRestoreFiles.Add(sFile, oFiles.Value.Select(oDeltaFile => new cFileAndDeltaDetail(oDeltaFile)).ToList());

                            if (cGlobalSettings.bIsRestorePause)
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                            }

                            cEnums.eErrorCodes dtaError = cEnums.eErrorCodes.FAILED;
                            // Passes false as the flag, and any code RestoreFiles sets in the ref
                            // slot stays local.
                            rbRetCode = RestoreFiles(oSmartRestore, oDictRestoreFiles,false,ref dtaError);

                            // A failure moves on to the next directory unless
                            // CheckIfOperationBreakRequired asks to stop. That break leaves only
                            // the directory loop, and paging continues below.
                            if (rbRetCode != cEnums.eErrorCodes.SUCCESS)
                                if (CheckIfOperationBreakRequired(rbRetCode))
                                    break;

                            if (cGlobalSettings.bIsRestorePause)
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return rbRetCode = cEnums.eErrorCodes.SUCCESS;
                            }
                        }
                    }

                    // For example, a full page of 500 files whose largest did is 812 makes the
                    // next request start at 812, while a page of 120 files leaves 0 and ends the
                    // pass.
                    iStartID = 0;
                    if (oRestoredFiles != null && oRestoredFiles.Count >= 500)
                        iStartID = oRestoredFiles.Max(oFile => oFile.did);

                    oRestoredFiles = null;
                    if (iStartID <= 0)
                        break;
                }
                // Returns the code of the last request or restore, which is SUCCESS when the pages
                // ran out normally.
                return rbRetCode = rbRetCode;
            }
            catch (Exception ex)
            {
                // Any exception ends the restore, and its reason is logged before CLIENT_FAILED is
                // returned.
                cGlobalSettings.oLogger.WriteLogException(Strings.SmartRestoreNotCommenced, ex);
                return rbRetCode = cEnums.eErrorCodes.CLIENT_FAILED;
            }
            finally
            {
                oDirFound = null;
                oRestoredUserDirWithPath = null;
                // Runs on every exit, including stops and precondition failures, with whatever
                // rbRetCode holds.
                WriteEndLog(rbRetCode);
                
               
                // The UI first gets the download phase with the final code, then completion when
                // that code is SUCCESS and an error otherwise. A stop therefore shows as complete
                // when SUCCESS was assigned before returning.
                SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, rbRetCode);
                var progType = rbRetCode == cEnums.eErrorCodes.SUCCESS ? IPCCommunication.eProgressType.ProgressComplete : IPCCommunication.eProgressType.ProgressError;
                SendProgressEventToUI(progType, rbRetCode);
                if (oS3Wraper != null)
                {                    
                    oS3Wraper = null;
                }

                // Lets the system sleep again, and clearing the running flag lets another scan,
                // backup or restore start.
                if (oTimerPreventSystemPowerEventSleep != null)
                    oTimerPreventSystemPowerEventSleep.Stop();
                cGlobalSettings.bIsRestoreGoingOn = false;
            }

           
        }

        #endregion

     
    }
}
