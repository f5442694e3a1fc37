/*
 * Restores the files of a set of backed-up directories that sit below one parent directory.
 * RestoreFilesForDirIds first narrows the candidate directory list to entries for which
 * FilterParentDirectories yields a ParentID equal to their phs. It can then add the parent itself
 * and applies the include/exclude rules. The remaining directory ids go to the server, which
 * returns file records in pages of 500. Each page is grouped by directory id, each group gets a
 * target path built from the parent path plus the directory's dna, and RestoreFiles restores it.
 * The shared pause and stop flags in cGlobalSettings are checked between steps, and a successful
 * run merges its directories into RestoredUserDirs.
 */
using IPCCommunication;
using Microsoft.SqlServer.Types;
using QuareRel.Engine.Restore;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web.Script.Serialization;

namespace QuareRel.Engine.Restore
{

    public partial class cRestoreManager
    {
        /// <summary>
        /// A stop request is returned as SUCCESS, and a server or restore status other than 200 is
        /// returned as is. The RemoveAll below prunes the caller's lsRestoreDirInfo list in place
        /// before the local variable is replaced.
        /// </summary>
        public cEnums.eErrorCodes RestoreFilesForDirIds(stCustomRestoreData oCustomRestoreData, ref cEnums.eErrorCodes refOperationStatus, int nUserDirIdParent, bool bRestoreParentDirectoryFilesAlso, List<cUserDir> lsRestoreDirInfo, string DirPath, SqlHierarchyId parentHierarchyId, cUserDir parentUserDir, List<cUserDir> PreviousCallBatchlsRestoreDirInfo, cPathAndDirId baseInput)
        {
            // eReturn holds the last server or restore status. The finally block reads it, so a
            // run records its directories only if eReturn ends at SUCCESS.
            cEnums.eErrorCodes eReturn = cEnums.eErrorCodes.FAILED;
            cEnums.eErrorCodes eStatus = cEnums.eErrorCodes.AMZ_FAILED, status;

            List<cUserDir> lsRestoreDirInfoTemp = null, toRemoveDr = null;
            List<cFileDetail> lsFileToRestore = null;
            // Paging cursor for GetUserFilesListByDir: 0 for the first page, then the highest ufi
            // of the previous page.
            int index = 0;

            // Blocks on the shared pause handle while restore is paused. The stop flag is checked
            // after the wait, so a stop set during the pause is seen once the wait returns.
            if (cGlobalSettings.bIsRestorePause)
            {
                cGlobalSettings.RestorePauseObject.WaitOne();
            }
            if (cGlobalSettings.bIsRestoreStop)
            {
                // This return comes before the try, so no cleanup runs and no directories are
                // recorded.
                return cEnums.eErrorCodes.SUCCESS;
            }

            SendProgressEventToUI(eProgressType.ProgressUploadDownload, DirPath);

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("######################## Started processing RestoreFilesForDirIds for : " + DirPath, false);

                //For the snapshot file we need to traverse back to build the required directory 
                if (lsRestoreDirInfo != null && lsRestoreDirInfo.Count > 1)
                {
                    // Runs only with more than one entry. It drops ACTIVE entries whose
                    // sUserOSFilePath doesn't end with the snapshot-file marker, while snapshot
                    // entries and non-ACTIVE entries stay. A single-entry list is left as it is.
                    lsRestoreDirInfo.RemoveAll(r => (false == r.sUserOSFilePath.EndsWith(WorkFileIdentifier.SnapShotFile) && r.status == (int)cEnums.DirectoryStatus.ACTIVE));
                }


                // lsRestoreDirInfoTemp collects the entries that pass the parent check; toRemoveDr
                // collects the rejected ones.
                lsRestoreDirInfoTemp = new List<cUserDir>();
                toRemoveDr = new List<cUserDir>();

                if (lsRestoreDirInfo != null)
                {

                    // An entry whose udi equals nUserDirIdParent is neither kept nor rejected, so
                    // it drops out of the rebuilt list. The parent returns only through
                    // bRestoreParentDirectoryFilesAlso.
                    for (int i = 0; i < lsRestoreDirInfo.Count; i++)
                    {
                        // An exception for one entry is logged and the loop moves on, so that
                        // entry is left out of the rebuilt list.
                        try
                        {
                            if (cGlobalSettings.bIsRestorePause)
                            {
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            }
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                return cEnums.eErrorCodes.SUCCESS;
                            }

                            string sOriginalDirectoryPathRestore = DirPath;
                            // Both path strings are reset for each entry because
                            // FilterParentDirectories receives them by ref.
                            string sCurrentUserMachineDirPath = GetUserMachineOriginalDirectoryPath(baseInput, oCustomRestoreData);


                            if (lsRestoreDirInfo[i].udi != nUserDirIdParent)
                            {

                                // The entry is kept only if its path, rebuilt below the parent,
                                // hashes to its phs.
                                cUserDir dir_with_parent_id = lsRestoreDirInfo.FirstOrDefault((d) => d.phs == lsRestoreDirInfo[i].phs);
                                // The phs lookup returns the first entry with an equal phs, which
                                // is this entry itself or an earlier one that shares its phs.
                                if (null == dir_with_parent_id)
                                {
                                    continue;
                                }

                                // Starts at -1, so if FilterParentDirectories doesn't set ParentID
                                // the match below fails unless a phs is itself -1.
                                long ParentID = -1;
                                FilterParentDirectories(oCustomRestoreData, nUserDirIdParent, bRestoreParentDirectoryFilesAlso, lsRestoreDirInfo, DirPath, parentHierarchyId, parentUserDir, PreviousCallBatchlsRestoreDirInfo, baseInput,dir_with_parent_id, ref sOriginalDirectoryPathRestore, ref sCurrentUserMachineDirPath, ref  ParentID);

                                // An entry with a null phs goes to toRemoveDr, so the rebuilt list
                                // holds only entries whose phs equals ParentID.
                                if (dir_with_parent_id.phs != null)
                                {
                                    if (ParentID == dir_with_parent_id.phs)
                                    {
                                        lsRestoreDirInfoTemp.Add(lsRestoreDirInfo[i]);
                                        continue;
                                    }
                                }

                                toRemoveDr.Add(lsRestoreDirInfo[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("RestoreFilesForDirIds :", ex);
                        }


                    }
                }
                // The kept entries replace the list. From here lsRestoreDirInfo is a new local
                // list, separate from the caller's.
                lsRestoreDirInfo = null;

                lsRestoreDirInfo = new List<cUserDir>();
                lsRestoreDirInfo.AddRange(lsRestoreDirInfoTemp);
                lsRestoreDirInfoTemp = null;


                List<int> li = new List<int>();

                //if is restore parent directory files also allowed,
                //then add parent directory to the list
                if (bRestoreParentDirectoryFilesAlso)
                {
                    if (lsRestoreDirInfo == null)
                        lsRestoreDirInfo = new List<cUserDir>();

                    // parentUserDir is added after the parent check, so FilterParentDirectories
                    // never filters it. It still goes through the include/exclude rules below.
                    lsRestoreDirInfo.Add(parentUserDir);
                }


                // The include/exclude rules apply only when the exclusion list has entries;
                // otherwise every remaining directory id is sent.
                if (oCustomRestoreData.oExcludedDirectoryList != null &&
                    oCustomRestoreData.oExcludedDirectoryList.Count > 0
                    && lsRestoreDirInfo != null)
                {
                    // Merges the excluded and included rules and orders them by phs descending.
                    // The first rule the scan matches is therefore the one with the highest phs
                    // below the directory's own phs.
                    var union_previous_current_include_exclude_list = (oCustomRestoreData.oExcludedDirectoryList.Union(oCustomRestoreData.oIncludedDirectoryList)).OrderByDescending(r => r.phs).ToList();

                    li = lsRestoreDirInfo.Where(r =>
                    {
                        bool bFound = false;
                        foreach (cPathAndDirId v in union_previous_current_include_exclude_list)
                        {
                            // Rules with a phs at or above r.phs are skipped, and a null phs on
                            // either side also skips the rule. The first remaining rule whose
                            // sDirectoryPath prefixes r.sUserOSFilePath decides: INCLUDE keeps r
                            // and any other action drops it. A directory that matches no rule is
                            // dropped. Example: rules phs 5 'C:\a' INCLUDE and phs 3 'C:\'
                            // EXCLUDE, with directory phs 9 'C:\a\b', match the phs 5 rule first,
                            // so the directory is kept.
                            if (v.phs < r.phs)
                            {
                                // Guards the Substring call against a path shorter than the rule
                                // path.
                                if (r.sUserOSFilePath.Length < v.sDirectoryPath.Length)
                                {
                                    continue;
                                }
                                // A plain, case-sensitive prefix test: 'C:\ab' also matches a rule
                                // path of 'C:\a'.
                                if (r.sUserOSFilePath.Substring(0, v.sDirectoryPath.Length) == v.sDirectoryPath)
                                {
                                    bFound = v.restoreaction == (int)cClientEnum.e_RestoreActionTypes.INCLUDE;
                                    break;
                                }
                            }
                        }

                        if (bFound)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }).Select(r => r.udi.Value).ToList();
                }
                else
                {
                    if (lsRestoreDirInfo != null)
                    {
                        // udi.Value throws InvalidOperationException for an entry without a udi,
                        // here and in the filtered branch.
                        li = lsRestoreDirInfo.Select(r => r.udi.Value).ToList();
                    }
                }

                if (li == null)
                {
                    li = new List<int>();
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // Sorting before Distinct gives an ascending id list without duplicates, because
                // Distinct keeps the order of first occurrence.
                li.Sort();
                li = li.Distinct().ToList();

                // With no ids left, the call ends as SUCCESS without contacting the server. Since
                // eReturn is SUCCESS, the finally block still records lsRestoreDirInfo.
                if (li.Count <= 0)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("No directories to restore.", false);
                    eReturn = cEnums.eErrorCodes.SUCCESS;
                    status = eReturn;
                    return status;
                }

                // Fetches the first page: up to 500 file records for all ids in li, starting at
                // cursor 0. This page's sign-out callback does nothing. Any status other than 200
                // is passed to CheckIfSignOutRequired and then returned.
                if (200 != (int)(eReturn = cGlobalSettings.oRbRestClient.GetUserFilesListByDir(oCustomRestoreData.UserMachineId, li, index, 500, out lsFileToRestore, true, (signOutRequired) =>
                {
                })))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Error when trying to get user files list : " + DirPath, false);
                    cGlobalSettings.CheckIfSignOutRequired(eReturn);
                    status = eReturn;
                    return status;
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                cGlobalSettings.oLogger.WriteLogVerbose("Obtaining files list from server : " + DirPath, false);

                //first batch here
                while (lsFileToRestore != null)
                {
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    // The page's files are grouped by udi, and groups with a negative udi are
                    // skipped. One directory's files can span pages, so a directory may be
                    // restored across several RestoreFiles calls.
                    foreach (var item in lsFileToRestore
                                        .GroupBy(p => p.udi)
                                        .ToDictionary(g => g.Key, g => g.ToList()).Where(d => d.Key > -1))
                    {
                        if (cGlobalSettings.bIsRestorePause)
                        {
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        }
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        string sOriginalDirectoryPathRestore = DirPath;
                        string sCurrentUserMachineDirPath = GetUserMachineOriginalDirectoryPath(baseInput, oCustomRestoreData);


                        // Files of the parent directory itself keep DirPath as their target; every
                        // other group gets its own directory name appended.
                        if (item.Key != nUserDirIdParent)
                        {
                            // The lookup uses the filtered list, so files of directories dropped
                            // earlier are skipped here.
                            cUserDir dir_with_parent_id = lsRestoreDirInfo.FirstOrDefault((d) => d.udi == item.Key);
                            if (null == dir_with_parent_id)
                            {
                                continue;
                            }

                            long ParentID = -1;

                            // The parent check is repeated for each group. A mismatch puts the
                            // directory in toRemoveDr and skips its files, while a null phs lets
                            // the files through.
                            FilterParentDirectories(oCustomRestoreData, nUserDirIdParent, bRestoreParentDirectoryFilesAlso, lsRestoreDirInfo, DirPath, parentHierarchyId, parentUserDir, PreviousCallBatchlsRestoreDirInfo, baseInput, dir_with_parent_id, ref sOriginalDirectoryPathRestore, ref sCurrentUserMachineDirPath, ref  ParentID);

                            if (dir_with_parent_id.phs != null)
                            {
                                if (ParentID != dir_with_parent_id.phs)
                                {
                                    toRemoveDr.Add(dir_with_parent_id);
                                    continue;
                                }
                            }

                            // Appends dna to the target path. The last argument is true for every
                            // restore option except RestoreToCustomLocation.
                            sOriginalDirectoryPathRestore = PathEx.CombineAndRemoveEndVolumeSeparatorChar(sOriginalDirectoryPathRestore, dir_with_parent_id.dna, (oCustomRestoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation));
                        }


                        cGlobalSettings.oLogger.WriteLogVerbose("Getting list of files to restore. " + DirPath, false);

                        List<cFileAndDeltaDetail> lFileList = item.Value.Select(f => new cFileAndDeltaDetail(f)).ToList();

                        Dictionary<string, List<cFileAndDeltaDetail>> dicLFileList = new Dictionary<string, List<cFileAndDeltaDetail>>();
                        // RestoreFiles receives a single target path holding all the files of this
                        // group.
                        dicLFileList.Add(sOriginalDirectoryPathRestore, lFileList);

                        cGlobalSettings.oLogger.WriteLogVerbose("Done restore file details  : " + DirPath, false);

                        if (cGlobalSettings.bIsRestorePause)
                        {
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        }
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return cEnums.eErrorCodes.SUCCESS;
                        }

                        // The first group whose RestoreFiles status isn't 200 ends the whole call
                        // with that status. Groups already restored stay restored.
                        if (200 != (int)(eReturn = RestoreFiles(oCustomRestoreData, dicLFileList, false, ref eStatus)))
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("RestoreFilesForDirIds : RestoreFiles STATUS FAILED . " + DirPath, false);
                            status = eReturn;
                            return status;
                        }
                        else
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("RestoreFilesForDirIds : RestoreFiles STATUS SUCCESS . " + DirPath, false);
                        }

                    }

                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    long TotalRows = 0;
                    if (lsFileToRestore != null)
                    {
                        TotalRows = lsFileToRestore.Count;
                        // The next page starts from the highest ufi of this page. Convert.ToInt32
                        // throws OverflowException if that ufi is outside int range.
                        index = Convert.ToInt32(lsFileToRestore.Max((f) => f.ufi));

                        lsFileToRestore.Clear();
                        lsFileToRestore = null;
                    }

                    // A full page of 500 rows means more may follow, and a shorter page ends the
                    // loop. Example: 500 rows with a highest ufi of 8123 make the next fetch start
                    // at index 8123, while 37 rows break the loop.
                    if (TotalRows >= 500)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Obtaining LATEST files list from server : index = {0} : {1}", index, DirPath);

                        // Unlike the first page's callback, this one logs, starts a background
                        // thread that logs again after 5 seconds, and calls
                        // cCommonHelper.AutoSignOut.
                        if (200 != (int)(eReturn = cGlobalSettings.oRbRestClient.GetUserFilesListByDir(oCustomRestoreData.UserMachineId, li, index, 500, out lsFileToRestore, true, (signOutRequired) => { 
                            cGlobalSettings.oLogger.WriteLogVerbose("GetUserFilesListByDir before signout:::  " + signOutRequired.ToString());

                            new System.Threading.Thread(() =>
                            {
                                System.Threading.Thread.Sleep(5000);
                                cGlobalSettings.oLogger.WriteLogVerbose("GetUserFilesListByDir after signout:::  " + signOutRequired.ToString());
                            }).Start();

                            cGlobalSettings.oLogger.WriteLogVerbose("Initiating auto-signout from RestoreFilesForDirIds loop");

                            cCommonHelper.AutoSignOut();
                        })))
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Error when trying to get user files list SECOND BATCH : index = {0} : {1}", index, DirPath);
                            cGlobalSettings.CheckIfSignOutRequired(eReturn);
                            status = eReturn;
                            return status;
                        }
                        else
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Completed the trying to GetUserFilesListByDir() from server SECOND BATCH : index = {0} : {1}", index, DirPath);
                        }
                    }
                    else
                    {
                        break;
                    }
                };
            }
            finally
            {
                // Runs on every exit from the try, stop returns included; eReturn then decides
                // whether directories are recorded.
                lsRestoreDirInfoTemp = null;
                toRemoveDr = null;
                if (lsFileToRestore != null)
                {
                    lsFileToRestore.Clear();
                    lsFileToRestore = null;
                }

                // A stop return inside the try doesn't change eReturn, so whether a stopped run is
                // recorded depends on the last status eReturn held.
                if (eReturn == cEnums.eErrorCodes.SUCCESS)
                {
                    if (lsRestoreDirInfo != null)
                    {
                        RestoredUserDirs.AddRange(lsRestoreDirInfo);
                        // RestoredUserDirs is kept ordered by phs. Distinct uses cUserDir's
                        // equality, which is reference equality unless the type overrides it.
                        RestoredUserDirs = RestoredUserDirs.OrderBy(s => s.phs).ToList();
                        RestoredUserDirs = RestoredUserDirs.Distinct().ToList();
                    }
                }
            }
            return eReturn;
        }



        /// <summary>
        /// Removes every occurrence of the lowercased TopNodeText from baseInput.sDirectoryPath.
        /// The match is case-sensitive, so an upper-case occurrence stays. Example: 'mypc\docs'
        /// with a TopNodeText of 'MyPC' gives '\docs'.
        /// </summary>
        public string GetUserMachineOriginalDirectoryPath(cPathAndDirId baseInput, stCustomRestoreData oCustomRestoreData)
        {
            return baseInput.sDirectoryPath.Replace(
             oCustomRestoreData.TopNodeText.ToLower(), string.Empty);
        }
    }
}
