using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using IPCCommunication;
using PhotoOrganizerCore;
using Microsoft.SqlServer.Types;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace QuareRel.Engine.Restore
{
    /// <summary>
    /// Restore manager class
    /// </summary>
    public partial class cRestoreManager
    {

        #region » Get All Restoring Files «


        /// <summary>
        /// Builds the restore list keyed by MC_File_ID; each value holds one entry per file version
        /// or delta to fetch. nLastUserfileid ends as the largest userFileID found, or 0 when
        /// nothing was added.
        /// </summary>
        public Dictionary<string, List<cFileAndDeltaDetail>> GetRestoreFilesWithLastID(ref List<cFileCollection> oFileCollection, stCustomRestoreData oSmartRestore, out stCustomRestoreData oCustRestoreData, out int nLastUserfileid)
        {
            nLastUserfileid = 0;
            Dictionary<string, List<cFileAndDeltaDetail>> dicRestore = new Dictionary<string, List<cFileAndDeltaDetail>>();
            // The machine id, restore option, target folder and the caller's restore list are
            // copied here; RestoreFiles is refilled for every file below.
            oCustRestoreData = new stCustomRestoreData
                                    {
                                        UserMachineId = oSmartRestore.UserMachineId,
                                        restoreOption = oSmartRestore.restoreOption,
                                        RestoreFolderPath = oSmartRestore.RestoreFolderPath,
                                        RestoreFiles = oSmartRestore.RestoreFiles,

                                    };
            // The out parameter cannot be captured by the anonymous delegate, so a local copy is
            // used inside the loop.
            var oRestoreData = oCustRestoreData;
            oFileCollection.ForEach(delegate(cFileCollection item)
            {
                // Makes one blank entry per current RestoreFiles entry, then copies the fields
                // across, so that lstResNew is separate from the list that is replaced below.
                List<cRestoreFilesAndFolders> lstResNew =
                    (from lstres1 in oRestoreData.RestoreFiles select new cRestoreFilesAndFolders()).ToList();
                // This check runs only after the query above has already read RestoreFiles.
                if (oRestoreData.RestoreFiles != null)
                    for (var i = 0; i < oRestoreData.RestoreFiles.Count; i++)
                    {
                        lstResNew[i].guid = oRestoreData.RestoreFiles[i].guid;
                        lstResNew[i].sPath = oRestoreData.RestoreFiles[i].sPath;
                        lstResNew[i].sSize = oRestoreData.RestoreFiles[i].sSize;
                        lstResNew[i].sIconName = oRestoreData.RestoreFiles[i].sIconName;
                    }

                // A deleted file takes its restore path from its last non-delete operation; a file
                // that is not deleted reuses the copied list.
                switch (item.oFileData.dbdFileState.Value)
                {
                    case (int)cEnums.eFileState.Deleted:
                        // Delete events are dropped so the path comes from the operation that last
                        // wrote the file.
                        var lastOprtn = item.lsFileOperation.Where(p => p.foOperation.Value != (short)eFileEvents.DELETE).ToList();
                        var previousOprtn = lastOprtn.LastOrDefault();
                        // With no earlier operation, the caller's restore list is used as is.
                        if (previousOprtn == null)
                        {
                            //Take default as backup. 
                            oRestoreData.RestoreFiles = oSmartRestore.RestoreFiles;
                            break;
                        }
                        // Key change events are also skipped. The rest are ordered by
                        // uidFolderUserFileID so the highest id wins, whatever the list order was.
                        var operation = lastOprtn.Where(p => p.foOperation.Value != (short)eFileEvents.ENCRYPTIONKEYCHANGED).OrderBy(o => o.uidFolderUserFileID.Value).ToList().LastOrDefault();
                        if (operation == null)
                        {
                            //Take default as backup. 
                            oRestoreData.RestoreFiles = oSmartRestore.RestoreFiles;
                        }
                        else
                        {
                            // One restore entry per recorded path of that operation, each marked
                            // fileDeleted so later steps can tell it apart.
                            oRestoreData.RestoreFiles = operation.sFilePath.Select(p => new cRestoreFilesAndFolders()
                                {
                                    sPath = p.foPath,
                                    guid = item.mcFile.mc_file_id,
                                    sSize = item.oFileData.dbdFileSize.Value.ToString(),
                                    sIconName = item.oFileData.dbsExtension.Value,
                                    iUserFolderId = operation.iUserFolderId.HasValue ? operation.iUserFolderId.Value : 0,
                                    fileDeleted = true
                                }).ToList();
                        }

                        break;
                    case (int)cEnums.eFileState.NotDeleted:
                        oRestoreData.RestoreFiles = lstResNew;
                        break;
                }

                bool bProceed = false;

                // An empty Global.oUserFileIds means no single files were picked, so every file
                // goes ahead. Otherwise only files whose Guid is in that list go ahead.
                if (Global.oUserFileIds.Count == 0 || Global.oUserFileIds.Any(i => i.Guid == item.mcFile.mc_file_id))
                {
                    bProceed = true;
                }
                
                if (oRestoreData.RestoreFiles != null && oRestoreData.RestoreFiles.Count > 0 && bProceed)
                {                   
                    // The option is read from the first restore entry only; the other entries are
                    // not checked.
                    if (oRestoreData.RestoreFiles[0].restoreOption == cEnums.eRestoreOptions.Smart)
                    {
                        // If the live record is newer than the last history row, a history row is
                        // made from it, so Smart restore returns the latest version.
                        if (item.oFileData.dbdFileState.Value != (int)cEnums.eFileState.Deleted &&
                            item.oFileData.dbdLastModified.Value > item.lsFileHistory.Last().cfhVersionModifiedDate.Value)
                        {
                            item.lsFileHistory.Add(new PhotoOrganizerClient.CorePortableClasses.cFileHistory
                            {
                                cfhFileModifiedDate = item.oFileData.dbdLastModified,
                                cfhVersionModifiedDate = item.oFileData.dbdLastModified,
                                cfhFileSize = item.oFileData.dbdFileSize,
                                cfhFileId = item.oFileData.dbiFileID,
                                cfhType = item.oFileData.dbsExtension,
                                cfhUserFolderId = item.oFileData.uidFolderUserFileId,
                                cfhUserMachineId = item.oFileData.dbiUserMachineId,
                                cfhVersionNo = item.oFileData.siCurrentVersionNumber,
                            });
                        }

                        // Add throws on a duplicate key, so two collection items that end with the
                        // same MC_File_ID make the delegate throw.
                        dicRestore.Add(item.lsFileHistory.Last().MC_File_ID, new List<cFileAndDeltaDetail>());
                        dicRestore[item.lsFileHistory.Last().MC_File_ID].Add(new cFileAndDeltaDetail()
                        {
                            fileHistory = item.lsFileHistory.Last(),
                            delta = null,
                            MC_File_ID = item.lsFileHistory.Last().MC_File_ID,
                            lsRestoreFileInfo = cEnums.MapRestoreInfo(
                            oRestoreData.RestoreFiles[0],
                            item.oFileData.siCurrentVersionNumber.Value,
                            item.lsFileHistory.Last().MC_File_ID)
                        });
                    }
                    else if (oRestoreData.RestoreFiles[0].restoreOption == cEnums.eRestoreOptions.AllVersion)
                    {
                        // AllVersion walks every history row; rows that share an MC_File_ID share
                        // one dictionary entry.
                        for (Int16 ictr = 0; ictr < item.lsFileHistory.Count; ictr++)
                        {
                            if (oRestoreData.RestoreFiles != null)
                                for (var i = 0; i < oRestoreData.RestoreFiles.Count && i < lstResNew.Count; i++)
                                {
                                    // Paths are converted to UTF-8 only when the global flag says
                                    // the stored data needs it.
                                    if (modDataconversation.bConversionToUTF8Needed)
                                    {
                                        lstResNew[i].sPath =
                                            modDataconversation.Convert2ToUTF8(
                                                oRestoreData.RestoreFiles[i].sPath);
                                    }
                                    else
                                    {
                                        lstResNew[i].sPath = oRestoreData.RestoreFiles[i].sPath;
                                    }
                                }


                            // The first row for a file adds its key, which the steps below
                            // extend; later rows that share the MC_File_ID leave it as it is.
                            if (!dicRestore.ContainsKey(item.lsFileHistory[ictr].MC_File_ID))
                            {
                                dicRestore.Add(item.lsFileHistory[ictr].MC_File_ID, new List<cFileAndDeltaDetail>());
                                dicRestore[item.lsFileHistory[ictr].MC_File_ID]
                                .Add(new cFileAndDeltaDetail
                                {
                                    fileHistory = item.lsFileHistory[ictr],
                                    lastDelta = item.lsDelta,
                                    MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                    lsRestoreFileInfo =
                                        cEnums.MapRestoreInfo(lstResNew[0], item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                              item.lsFileHistory[ictr].MC_File_ID),
                                    lastFileOperation = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                });
                                // The deltas whose dDeltaEntryID is 0 follow the entry added just
                                // above.
                                dicRestore[item.lsFileHistory[ictr].MC_File_ID].AddRange(
                                    item.lsDelta.Where(p=>p.dDeltaEntryID.Value == 0).OrderBy(u=>u.dDeltaEntryID.Value).ToList().Select(k =>
                                    new cFileAndDeltaDetail()
                                    {
                                        fileHistory = item.lsFileHistory[ictr],
                                        delta = k,
                                        MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                        lsRestoreFileInfo =
                                                cEnums.MapRestoreInfo(lstResNew[0],
                                                                  item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                                  item.lsFileHistory[ictr].MC_File_ID),
                                        lastFileOperation  = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                    })
                                    .ToList());
                            }

                            // Before the last version, the deltas tagged with the next version
                            // number build toward that version.
                            if (ictr < item.lsFileHistory.Count - 1)
                            {
                                var lstDeltas = from oDeltas in item.lsDelta
                                                where
                                                    oDeltas.cfhVersionNo == item.lsFileHistory[ictr + 1].cfhVersionNo
                                                select oDeltas;

                                // Runs once when there are such deltas: the version's entry, then
                                // the deltas, are added to what the file's list holds already.
                                if (lstDeltas.Any())
                                {
                                    dicRestore[item.lsFileHistory[ictr].MC_File_ID]
                                    .Add(new cFileAndDeltaDetail
                                    {
                                        fileHistory = item.lsFileHistory[ictr],
                                        lastDelta = item.lsDelta,
                                        MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                        lsRestoreFileInfo =
                                            cEnums.MapRestoreInfo(lstResNew[0], item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                                  item.lsFileHistory[ictr].MC_File_ID),
                                        lastFileOperation = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                    });
                                    // Keeps deltas of the next version whose entry id is above 0,
                                    // in entry id order.
                                    dicRestore[item.lsFileHistory[ictr].MC_File_ID].AddRange(
                                        item.lsDelta.Where(p => p.dDeltaEntryID.Value > 0 && p.cfhVersionNo.Value == (item.lsFileHistory[ictr + 1].cfhVersionNo.Value)).OrderBy(u => u.dDeltaEntryID.Value).ToList().Select(k =>
                                        new cFileAndDeltaDetail()
                                        {
                                            fileHistory = item.lsFileHistory[ictr],
                                            delta = k,

                                            MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                            lsRestoreFileInfo =
                                                    cEnums.MapRestoreInfo(lstResNew[0],
                                                                      item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                                      item.lsFileHistory[ictr].MC_File_ID),
                                            lastFileOperation  = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                        })
                                        .ToList());
                                }
                            }
                            else
                            {
                                // For the newest version, this takes deltas tagged with the next
                                // version number, or deltas of this version whose CPos is more
                                // than one above their entry id.
                                var lstDeltas =
                                    item.lsDelta.Where(
                                        delegate(cDeltaDetail p)
                                        {
                                            if (p.cfhVersionNo.Value == item.lsFileHistory[ictr].cfhVersionNo.Value + 1)
                                                return true;

                                            if (p.cfhVersionNo.Value == item.lsFileHistory[ictr].cfhVersionNo.Value &&
                                                p.ddDeltaCPos.Value - p.dDeltaEntryID.Value > 1)
                                                return true;

                                            return false;
                                        });

                                if (lstDeltas.Any())
                                {
                                    dicRestore[item.lsFileHistory[ictr].MC_File_ID]
                                    .Add(new cFileAndDeltaDetail
                                    {
                                        fileHistory = item.lsFileHistory[ictr],
                                        lastDelta = item.lsDelta,
                                        MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                        lsRestoreFileInfo =
                                            cEnums.MapRestoreInfo(lstResNew[0], item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                                  item.lsFileHistory[ictr].MC_File_ID),
                                        lastFileOperation = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                    });
                                    // The last version has no next row, so the next version
                                    // number is this one plus 1, as in the filter above.
                                    dicRestore[item.lsFileHistory[ictr].MC_File_ID].AddRange(
                                            item.lsDelta.Where(p => p.dDeltaEntryID.Value > 0 && p.cfhVersionNo.Value == (item.lsFileHistory[ictr].cfhVersionNo.Value + 1)).OrderBy(u => u.dDeltaEntryID.Value).ToList().Select(k =>
                                        new cFileAndDeltaDetail()
                                        {
                                            fileHistory = item.lsFileHistory[ictr],
                                            delta = k,
                                            MC_File_ID = item.lsFileHistory[ictr].MC_File_ID,
                                            lsRestoreFileInfo =
                                                cEnums.MapRestoreInfo(lstResNew[0],
                                                                  item.lsFileHistory[ictr].cfhVersionNo.Value,
                                                                  item.lsFileHistory[ictr].MC_File_ID),
                                            lastFileOperation  = item.lsFileOperation != null ? item.lsFileOperation.FirstOrDefault() : null
                                        })
                                        .ToList());
                                }
                            }


                        }
                    }
                }
                // When a file is skipped, its copied restore entries are cleared.
                if (!bProceed)
                {
                    lstResNew.Clear();
                }

                // Paths are blanked after each file so the next file does not reuse them; the
                // caller's own list, taken as the default, keeps its paths.
                if (oRestoreData.RestoreFiles != oSmartRestore.RestoreFiles)
                    for (var i = 0; i < oRestoreData.RestoreFiles.Count; i++)
                    {
                        if (!String.IsNullOrEmpty(oRestoreData.RestoreFiles[i].sPath))
                            oRestoreData.RestoreFiles[i].sPath = "";

                    }
            });

            if (dicRestore != null)
            {
                // DefaultIfEmpty makes the result 0 for an empty dictionary, where Max would
                // otherwise throw.
                nLastUserfileid = dicRestore.Values.SelectMany(p => p.Select(u => u.lsRestoreFileInfo.userFileID.HasValue ? u.lsRestoreFileInfo.userFileID.Value : 0)).DefaultIfEmpty().Max();
            }
            return dicRestore;
        }

        #endregion

        /// <summary>
        /// Builds the list of files to restore for each chosen folder by matching it to the
        /// backed-up folder tree through path CRCs. No included folders means there is nothing to
        /// build, which counts as success.
        /// </summary>
        public cEnums.eErrorCodes CreateRestoreFileListFromFolders(stCustomRestoreData oCustomRestoreData, ref cEnums.eErrorCodes refOperationStatus)
        {
            cEnums.eErrorCodes retcode = cEnums.eErrorCodes.FAILED;
            cEnums.eErrorCodes eOperationStatus = cEnums.eErrorCodes.AMZ_FAILED;

            try
            {
                if (oCustomRestoreData.oIncludedDirectoryList == null || oCustomRestoreData.oIncludedDirectoryList.Count <= 0)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // All() stops at the first folder whose restore fails, because the delegate then
                // returns false.
                oCustomRestoreData.oIncludedDirectoryList.All(delegate(cPathAndDirId p)
                {
                    cUserDir dirToRestore = null;
                    SqlHierarchyId p_hierarchyId = SqlHierarchyId.Null;
                    bool bRestoreParentDirectoryFilesAlso = false;
                    int nUserDirIdParent = -1;

                    // A single chosen file only adds its Guid to the global file filter; file rows
                    // must come before folders for the filter below to see them.
                    if (p.isFile.HasValue && p.isFile.Value == true)
                    {
                        Global.oUserFileIds.Add(new cPathAndDirId()
                            {
                                Guid = p.Guid
                            });
                        return true; //get back to foreach
                    }

                    bool flag = false;

                    // Once files are picked, only folder entries whose Guid is in that list are
                    // processed.
                    if (Global.oUserFileIds.Count > 0)
                    {
                        foreach (var fileId in Global.oUserFileIds)
                        {
                            if (fileId.Guid == p.Guid)
                            {
                                flag = true;   
                            }                      
                        }

                        if (!flag)
                        {
                            return true;
                        }
                    }

                    // The hierarchy and parent maps are rebuilt for every entry, from the whole
                    // included list.
                    PathHierarchy.PopulateHierarchy(oCustomRestoreData.oIncludedDirectoryList);
                    PathHierarchy.PopulateParent(oCustomRestoreData.oIncludedDirectoryList);
                    string DirectoryPathFileBackedupFrom = p.Path;
                    string _baseDir = p.Path;
                    long filePathCrc = 0;
                    try
                    {
                        // A known parent folder id is used as it is; no hierarchy matching is
                        // needed.
                        if (p.puididFolder != -1)
                        {
                            nUserDirIdParent = p.puididFolder;
                            dirToRestore = new cUserDir()
                            {
                                dnFileLastModified = null,
                                didUserDirID = nUserDirIdParent
                            };
                        }
            
                        else if (!string.IsNullOrEmpty(p.Parent) && (p.puididFolder == -1 || p.puididFolder == 0))
                        {
                            // Parent holds several candidate relative paths, one per line. The
                            // deepest matching mapping wins. First() throws if none match, and the
                            // catch below logs it.
                            string[] strCurParent = p.Parent.Split('\n');
                            var foundParents = PathHierarchy.daMapping.FindAll(value => strCurParent.Contains(value.strRelativePath, new StringClassComparer()));
                            var longestPath = (from s in foundParents
                                               orderby s.strRelativePath.Length descending
                                               select s.strRelativePath).First();
                            var fPs = foundParents.Where(fp => fp.strRelativePath == longestPath).ToList();
                            foreach (var fPI in fPs)
                            {
                                _baseDir = Path.Combine(fPI.strFullPathName, p.Path);
                               if (!string.IsNullOrEmpty(fPI.strHierarchyDNAid))
                               {
                                   p_hierarchyId = SqlHierarchyId.Parse(fPI.strHierarchyDNAid);
                                   var nDirectoryIds =
                                       oCustomRestoreData.oIncludedDirectoryList.Where(
                                           i => i.strHierarchyDNAid == p_hierarchyId.ToString()).ToList();
                                   if (nDirectoryIds != null && nDirectoryIds.Count > 0)
                                   {
                                       bRestoreParentDirectoryFilesAlso = true;
                                       nUserDirIdParent = nDirectoryIds.FirstOrDefault().puididFolder;
                                       // Because bRestoreParentDirectoryFilesAlso was just set to
                                       // true, this keeps the parent directory and all of its
                                       // descendants.
                                       var FilterListDirs = oCustomRestoreData.lstReStoreDirInfo.Where(i => i.dno == p_hierarchyId ||
                                           ((!bRestoreParentDirectoryFilesAlso && i.dno == p_hierarchyId) || (bRestoreParentDirectoryFilesAlso && i.dno.IsDescendantOf(p_hierarchyId) == true))).ToList();

                                       if (RestoredUserDirs != null)
                                       {
                                           FilterListDirs.AddRange(RestoredUserDirs.Where(i => i.dno == p_hierarchyId ||
                                              ((!bRestoreParentDirectoryFilesAlso && i.dno == p_hierarchyId) || (bRestoreParentDirectoryFilesAlso && i.dno.IsDescendantOf(p_hierarchyId) == true))));
                                       }

                                       if (FilterListDirs.Count > 0)
                                       {
                                           // Sorting by hierarchy id before the distinct keeps one
                                           // entry per puididFolder and favours the one nearest
                                           // the root.
                                           FilterListDirs = FilterListDirs.OrderBy(d => d.dno).ToList().Distinct(d => d.puididFolder).ToList();
                                           var FilterListDirsGrps = FilterListDirs.ToLookup(d => d.iDirectoryId).ToDictionary(k => k.Key.Value, v => v.ToList());

                                           Func<int, List<cUserDir>, List<cDirsWithPath>, List<cDirsWithPath>> GetSubdirListInFilterList = delegate(int nGrpId, List<cUserDir> oFilterListGrp, List<cDirsWithPath> oLstFilterListGrps)
                                           {
                                               var oCurFilterListGrp = oLstFilterListGrps.Where(i => i.nDirGroupId == nGrpId).FirstOrDefault();
                                               if (oCurFilterListGrp == null)
                                               {
                                                   oCurFilterListGrp = new cDirsWithPath()
                                                   {
                                                       nDirGroupId = nGrpId,
                                                       dirs = new List<cUserDir>(oFilterListGrp)
                                                   };
                                                   // The subfolders are added to the group's copy while
                                                   // the given list is walked.
                                                   foreach (var nd in oFilterListGrp)
                                                   {
                                                       if (nd.iSubDirCount != null && nd.iSubDirCount.HasValue && nd.iSubDirCount.Value > 0)
                                                       {
                                                           oCurFilterListGrp.dirs.AddRange(oCustomRestoreData.oDbf.GetSubDirInfo(new cUserDir()
                                                           {
                                                               didUserDirID = nd.didUserDirID,
                                                               dno = nd.dno
                                                           }, p.MC_Device_Id, 0, true));
                                                       }
                                                   }

                                                   oCurFilterListGrp.dirsWithRelativePath = new List<KeyValuePair<string, cUserDir>>();
                                                   string strPathRelativeToASubDir = "";

                                                   // A relative prefix is only built when the mapped
                                                   // path lies under the restore folder but is not that
                                                   // folder itself.
                                                   if (fPI.strFullPathName.StartsWith(oCustomRestoreData.RestoreFolderPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.InvariantCultureIgnoreCase) &&
                                                       (string.Compare(fPI.strFullPathName, oCustomRestoreData.RestoreFolderPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.InvariantCultureIgnoreCase) != 0))
                                                   {
                                                       strPathRelativeToASubDir = fPI.strFullPathName.Replace(cGlobalSettings.sAppDirectory.ToLower(), "");
                                                   }

                                                   if (!string.IsNullOrEmpty(strPathRelativeToASubDir))
                                                   {
                                                       oCurFilterListGrp.dirs.All(delegate(cUserDir q)
                                                       {
                                                           oCurFilterListGrp.dirsWithRelativePath.Add(new KeyValuePair<string, cUserDir>(PathEx.Combine(strPathRelativeToASubDir, q.dna), q));
                                                           return true;
                                                       });
                                                   }

                                                   oLstFilterListGrps.Add(oCurFilterListGrp);
                                               }

                                               return oLstFilterListGrps;
                                           };

                                           var lstFilterListGrps = new List<cDirsWithPath>();
                                           if (FilterListDirsGrps != null && FilterListDirsGrps.Count > 0)
                                           {
                                               foreach (var kvp in FilterListDirsGrps)
                                               {
                                                   lstFilterListGrps = GetSubdirListInFilterList(kvp.Key, kvp.Value, lstFilterListGrps);
                                               }
                                           }

                                           foreach (var oCurFilterListGrp in lstFilterListGrps)
                                           {
                                               string strFilterNamePath = PathEx.Combine(oCurFilterListGrp.path, p.Path);
                                               strFilterNamePath = GetPathForCRCCheck(strFilterNamePath, oCustomRestoreData);
                                                 // The CRC covers the UTF-16 bytes of the path after
                                                 // device prefixing, so case and separators must
                                                 // match what was hashed at backup time.
                                                 long crcOutput = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(strFilterNamePath));

                                               if (p.filePathCrc == crcOutput)
                                               {
                                                   FilterListDirs = oCurFilterListGrp.dirs;
                                                   break;
                                               }
                                           }

                                           // One more round of filtering
                                           if (FilterListDirs.Count > 0)
                                           {
                                               FilterListDirs = FilterListDirs.OrderBy(d => d.dno).ToList().Distinct(d => d.puididFolder).ToList();
                                               FilterListDirs.ForEach(delegate(cUserDir p4467)
                                               {
                                                   FilterParentDirectories(oCustomRestoreData, nUserDirIdParent, bRestoreParentDirectoryFilesAlso, FilterListDirs, DirectoryPathFileBackedupFrom, p_hierarchyId, p4467, RestoredUserDirs, p, p4467, ref _baseDir, ref  DirectoryPathFileBackedupFrom, ref filePathCrc);
                                               });
                                           }
                                       }
                                   }
                               }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("Hierarchy Id Parse exception : " + p_hierarchyId + ": " + ex);
                    }
    
    
                    // Without a parent match, the CRC is computed from the lower-cased combined
                    // path.
                    if (!bRestoreParentDirectoryFilesAlso)
                    {
                        DirectoryPathFileBackedupFrom = PathEx.Combine(DirectoryPathFileBackedupFrom, p.Path).ToLower();
                        var filePath = GetPathForCRCCheck(DirectoryPathFileBackedupFrom, oCustomRestoreData);
                        filePathCrc = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(filePath));
                    }
                    _baseDir = PathEx.Combine(_baseDir, p.Path);
                    // Each folder reported during the listing is recorded once in
                    // Global.oUserFolderIds, marked "F", keyed by its path.
                    eOperationStatus = oCustomRestoreData.RestoreLstOfFiles(ref _baseDir, cHelper.GetDriveBasePath(oCustomRestoreData.RestoreFolderPath),
                                dirToRestore, p, ref nUserDirIdParent, out retcode, ref  DirectoryPathFileBackedupFrom, 
                                filePathCrc, true,
                                 delegate(int nDirectoryId, string sDirPath)
                                 {
                                     if (Global.oUserFAndL == null)
                                     {
                                         Global.oUserFAndL = new List<UserFandL>();
                                     }

                                     // Only the first folder reported is stored in oUserFAndL;
                                     // later folders go only into oUserFolderIds.
                                     var userFAndL = Global.oUserFAndL.FirstOrDefault();
                                     if (userFAndL == null)
                                     {
                                         Global.oUserFAndL.Add(new UserFandL()
                                             {
                                                 DirectoryId = nDirectoryId,
                                                 DirPath = sDirPath
                                             });

                                         Global.oUserFolderIds.Add(new cLocalRestore
                                             {
                                                 OriginalFilePath = sDirPath,
                                                 sFileFolder = "F",
                                                 Guid = null
                                             });

                                     }
                                     else
                                     {
                                         var oFileFolder = Global.oUserFolderIds.Where(
                                                 f => f.OriginalFilePath == sDirPath)
                                             .FirstOrDefault();

                                         if (oFileFolder == null)
                                         {
                                             Global.oUserFolderIds.Add(new cLocalRestore
                                             {
                                                 OriginalFilePath = sDirPath,
                                                 sFileFolder = "F",
                                                 Guid = null

                                             });
                                         }
                                     }



                                 });


                    if (eOperationStatus != cEnums.eErrorCodes.SUCCESS)
                    {
                        return false;
                    }
                    return true;
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception in building restore file list", ex);
                retcode = cEnums.eErrorCodes.FAILED;
            }
            return retcode;
        }

        /// Walks down the subfolders of dirToRestore with the same CRC matching, then sets
        /// filePathCrc from that folder's own path. The finally block writes the working paths back
        /// to the ref parameters even when an exception leaves this method.
        /// </summary>
        public void FilterParentDirectories(stCustomRestoreData oCustomRestoreData, int nUserDirIdParent,
            bool bRestoreParentDirectoryFilesAlso, List<cUserDir> lsRestoreDirInfo, string DirPath, SqlHierarchyId parentHierarchyId,
            cUserDir parentUserDir, List<cUserDir> PreviousCallBatchlsRestoreDirInfo, cPathAndDirId baseInput, cUserDir dirToRestore, 
            ref string _baseDir, ref string DirectoryPathFileBackedupFrom, ref long filePathCrc)
        {
            string sDirectoryPath = DirectoryPathFileBackedupFrom;
            string sBaseDir = _baseDir;
            try
            {
                SqlHierarchyId p_hierarchyId = SqlHierarchyId.Null;
                try
                {
                    if (!string.IsNullOrEmpty(dirToRestore.dno))
                    {
                        p_hierarchyId = SqlHierarchyId.Parse(dirToRestore.dno);
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("Hierarchy Id Parse exception : " + sBaseDir + ": ", ex);
                }

                // A hierarchy id that fails to parse leaves it as Null, and the filter then
                // compares against Null.
                var FilterListDirs = lsRestoreDirInfo.Where(i => i.dno == p_hierarchyId ||
                        ((!bRestoreParentDirectoryFilesAlso && i.dno == p_hierarchyId) || (bRestoreParentDirectoryFilesAlso && i.dno.IsDescendantOf(p_hierarchyId) == true))).ToList();

                if (PreviousCallBatchlsRestoreDirInfo != null)
                {
                    FilterListDirs.AddRange(PreviousCallBatchlsRestoreDirInfo.Where(i => i.dno == p_hierarchyId ||
                        ((!bRestoreParentDirectoryFilesAlso && i.dno == p_hierarchyId) || (bRestoreParentDirectoryFilesAlso && i.dno.IsDescendantOf(p_hierarchyId) == true))));
                }

                if (FilterListDirs.Count > 0)
                {

                    FilterListDirs = FilterListDirs.OrderBy(p => p.dno).ToList().Distinct(p => p.puididFolder).ToList();
                    var FilterListDirsGrps = FilterListDirs.ToLookup(p => p.iDirectoryId).ToDictionary(k => k.Key.Value, v => v.ToList());

                    Func<int, List<cUserDir>, List<cDirsWithPath>, List<cDirsWithPath>> GetSubdirListInFilterList = delegate(int nGrpId, List<cUserDir> oFilterListGrp, List<cDirsWithPath> oLstFilterListGrps)
                    {
                        var oCurFilterListGrp = oLstFilterListGrps.Where(i => i.nDirGroupId == nGrpId).FirstOrDefault();
                        if (oCurFilterListGrp == null)
                        {
                            oCurFilterListGrp = new cDirsWithPath()
                            {
                                nDirGroupId = nGrpId,
                                dirs = new List<cUserDir>(oFilterListGrp)
                            };
                            foreach (var nd in oFilterListGrp)
                            {
                                if (nd.iSubDirCount != null && nd.iSubDirCount.HasValue && nd.iSubDirCount.Value > 0)
                                {
                                    oCurFilterListGrp.dirs.AddRange(oCustomRestoreData.oDbf.GetSubDirInfo(new cUserDir()
                                    {
                                        didUserDirID = nd.didUserDirID,
                                        dno = nd.dno
                                    }, baseInput.MC_Device_Id, 0, true));
                                }
                            }

                            oCurFilterListGrp.dirsWithRelativePath = new List<KeyValuePair<string, cUserDir>>();
                            string strPathRelativeToASubDir = "";

                            if (DirPath.StartsWith(oCustomRestoreData.RestoreFolderPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.InvariantCultureIgnoreCase) &&
                                (string.Compare(DirPath, oCustomRestoreData.RestoreFolderPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.InvariantCultureIgnoreCase) != 0))
                            {
                                strPathRelativeToASubDir = DirPath.Replace(cGlobalSettings.sAppDirectory.ToLower(), "");
                            }

                            if (!string.IsNullOrEmpty(strPathRelativeToASubDir))
                            {
                                oCurFilterListGrp.dirs.All(delegate(cUserDir q)
                                {
                                    oCurFilterListGrp.dirsWithRelativePath.Add(new KeyValuePair<string, cUserDir>(PathEx.Combine(strPathRelativeToASubDir, q.dna), q));
                                    return true;
                                });
                            }

                            oLstFilterListGrps.Add(oCurFilterListGrp);
                        }

                        return oLstFilterListGrps;
                    };

                    var lstFilterListGrps = new List<cDirsWithPath>();
                    if (FilterListDirsGrps != null && FilterListDirsGrps.Count > 0)
                    {
                        foreach (var kvp in FilterListDirsGrps)
                        {
                            lstFilterListGrps = GetSubdirListInFilterList(kvp.Key, kvp.Value, lstFilterListGrps);
                        }
                    }

                    foreach (var oCurFilterListGrp in lstFilterListGrps)
                    {
                        string strFilterNamePath = PathEx.Combine(oCurFilterListGrp.path, dirToRestore.dna);
                        strFilterNamePath = GetPathForCRCCheck(strFilterNamePath, oCustomRestoreData);
                          long crcOutput = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(strFilterNamePath));

                        if (dirToRestore.phs == crcOutput)
                        {
                            FilterListDirs = oCurFilterListGrp.dirs;
                            break;
                        }
                    }
                }

                // One more round of filtering
                if (FilterListDirs.Count > 0)
                {
                    FilterListDirs = FilterListDirs.OrderBy(p => p.dno).ToList().Distinct(p => p.puididFolder).ToList();
                    FilterListDirs.Where(d => d.dno != dirToRestore.dno).ToList().ForEach(delegate(cUserDir p4467)
                    {
                        long nSubDirCrc = 0;
                        // Each recursive call walks one subfolder (the folder itself is left out,
                        // so the walk ends) and gets its own CRC variable, so a child's CRC never
                        // overwrites the caller's filePathCrc.
                        FilterParentDirectories(oCustomRestoreData, nUserDirIdParent, bRestoreParentDirectoryFilesAlso, FilterListDirs, DirPath, p_hierarchyId, p4467, RestoredUserDirs, baseInput, p4467, ref sBaseDir, ref sDirectoryPath, ref nSubDirCrc);
                    });
                }

                sDirectoryPath = PathEx.Combine(sDirectoryPath, dirToRestore.dna).ToLower();
                var filePath = GetPathForCRCCheck(sDirectoryPath, oCustomRestoreData);
                filePathCrc = (long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(filePath));
            }
            finally
            {
                DirectoryPathFileBackedupFrom = sDirectoryPath;
                _baseDir = sBaseDir;
            }
        }
    }
}
