/*
 * Builds target paths for user folders and runs the restore of each folder through
 * RestoreDirectory. BuildRestorePaths extends folder chains one level at a time. CollectUserDirId
 * and IsPathOfUserDir decide which user folder ids count as selected by comparing SQL hierarchy
 * ids. RestorePathIfNotRestored and RestoreUserDirectory work out where a folder goes; the second
 * does this by adding the names of already restored or existing ancestor folders. Both read the
 * stop flag in cGlobalSettings and return false once it is set, so the caller can end its loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Microsoft.Win32;
using System.Data.SqlClient;
using IPCCommunication;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using System.IO;
using Microsoft.SqlServer.Types;
using System.Data.SqlTypes;
using System.Data;

namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        #region Private methods

        /// <summary>
        /// Extends every chain in paths by every folder in dirs, or, when paths is empty, starts
        /// one chain per folder under sBasePath. For example, 2 existing chains and 3 folders give
        /// 6 chains; level is not read.
        /// </summary>
        private List<cDirsWithPath> BuildRestorePaths(string sBasePath, int level, List<cUserDir> dirs, List<cDirsWithPath> paths)
        {
            // paths is cleared and then refilled below, so the earlier chains are read from this
            // copy; adding to paths while looping over it would throw.
            List<cDirsWithPath> list = new List<cDirsWithPath>(paths);
            paths.Clear();
            foreach (cUserDir userDirs in dirs)
            {
                if (list.Count > 0)
                {
                    foreach (cDirsWithPath p in list)
                    {
                        cDirsWithPath restorePath = new cDirsWithPath();
                        restorePath.path = PathEx.Combine(p.path, userDirs.dna);
                        // The folder chain of the earlier path is copied before this folder is
                        // appended, so dirs keeps the order from the top folder down.
                        restorePath.dirs.AddRange(p.dirs);
                        restorePath.dirs.Add(userDirs);
                        paths.Add(restorePath);
                    }
                }
                else
                {
                    cDirsWithPath restorePath = new cDirsWithPath();
                    restorePath.path = PathEx.Combine(sBasePath, userDirs.dna);
                    restorePath.dirs.Add(userDirs);
                    paths.Add(restorePath);
                }
            }
            // The returned list is the same object the caller passed in, now holding only the new
            // chains.
            return paths;
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Restores the directory of a path unless it was restored already.
        /// </summary>
        /// <param name="x">The path to restore.</param>
        /// <param name="restoreData">The restore options.</param>
        /// <param name="eRestoreError">Receives the result of the directory restore.</param>
        /// <param name="eDownloadError">The error of the downloads.</param>
        /// <returns>False when the restore failed or was stopped.</returns>
        private bool RestorePathIfNotRestored(IPCCommunication.cPathAndDirId x, stCustomRestoreData restoreData, ref cEnums.eErrorCodes eRestoreError, ref cEnums.eErrorCodes eDownloadError)
        {
            // A user folder whose udi is already in RestoredUserDirs counts as done, and the
            // method returns true without restoring it again.
            if (this.RestoredUserDirs.Any(y => y.udi == x.userDir.udi))
            {
                return true;
            }
            // For a custom location the backslashes are stripped, so the whole source path becomes
            // one folder name under RestoreFolderPath.
            string sDirectoryPath = restoreData.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation ? x.sDirectoryPath.Replace("\\", string.Empty) : x.sDirectoryPath;
            string sRestorePath = sDirectoryPath;
            if (restoreData.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation)
            {
                sRestorePath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(restoreData.RestoreFolderPath, sDirectoryPath, restoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
            }
            // Passes the hierarchy id parsed from x.dno and the path's own user folder; the result
            // goes to the caller through eRestoreError.
            eRestoreError = this.RestoreDirectory(restoreData, ref eDownloadError, x.nDirId, x.nUserDirId, x.nLevel, sRestorePath, SqlHierarchyId.Parse(x.dno), true, x.userDir, null, x);
            if (cEnums.eErrorCodes.SUCCESS != eRestoreError)
            {
                return false;
            }
            // A successful restore still returns false if a stop was requested meanwhile.
            return !cGlobalSettings.bIsRestoreStop;
        }

        /// <summary>
        /// Adds the folder's udi, or -1 when udi is null, unless the first matching path exists and
        /// is unchecked. A folder that no path covers is therefore collected too.
        /// </summary>
        private bool CollectUserDirId(cUserDir userDirs, List<IPCCommunication.cPathAndDirId> paths, List<int> existingUserDirIds)
        {
            IPCCommunication.cPathAndDirId pathAndDirId = paths.FirstOrDefault(x => this.IsPathOfUserDir(x, userDirs));
            if (pathAndDirId == null)
            {
                existingUserDirIds.Add(userDirs.udi != null ? Convert.ToInt32(userDirs.udi) : -1);
            }
            else if (pathAndDirId.bChecked)
            {
                existingUserDirIds.Add(userDirs.udi != null ? Convert.ToInt32(userDirs.udi) : -1);
            }
            return !cGlobalSettings.bIsRestoreStop;
        }

        /// <summary>
        /// A path covers a folder when both have the same udi or when the folder's hierarchy id
        /// lies under the path's folder id. IsDescendantOf also returns true for equal ids. A Null
        /// comparison makes IsTrue false.
        /// </summary>
        private bool IsPathOfUserDir(IPCCommunication.cPathAndDirId x, cUserDir userDir)
        {
            if (x.userDir.udi == userDir.udi || (SqlHierarchyId.Parse(userDir.dno).IsDescendantOf(SqlHierarchyId.Parse(x.userDir.dno)) == SqlBoolean.True).IsTrue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for a folder strictly above dirToRestore whose level differs from the selected
        /// path's folder. The folder must also be a different folder from restoreUserDir and lie on
        /// the hierarchy route of restorePathHierarchyId.
        /// </summary>
        private static bool IsAncestorUserDir(cUserDir x, cUserDir dirToRestore, IPCCommunication.cPathAndDirId pathAndDirId, cUserDir restoreUserDir, SqlHierarchyId restorePathHierarchyId)
        {
            if (x.did == dirToRestore.did)
            {
                return false;
            }
            if (x.lvl == pathAndDirId.userDir.lvl || x.lvl == dirToRestore.lvl || x.lvl > dirToRestore.lvl)
            {
                return false;
            }
            if (x.udi == restoreUserDir.udi)
            {
                return false;
            }
            return (restorePathHierarchyId.IsDescendantOf(SqlHierarchyId.Parse(x.dno)) == SqlBoolean.True).IsTrue;
        }

        /// <summary>
        /// Wraps a file detail with no delta files and records the folder it was backed up from.
        /// </summary>
        private static IPCCommunication.cFileAndDeltaDetail CreateFileAndDeltaDetail(cFileDetail item, string sDirectoryPath)
        {
            return new IPCCommunication.cFileAndDeltaDetail() { oFileDetail = item, DeltaFiles = null, DirectoryPathFileBackedupFrom = sDirectoryPath };
        }

        /// <summary>
        /// Reports the connection check to the UI as an analyze progress step.
        /// </summary>
        private void OnInternetConnectionChecked(bool bInternetFound)
        {
            this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound ? cEnums.eErrorCodes.InternetConnectionFound : cEnums.eErrorCodes.InternetConnectionNotFound);
        }

        /// <summary>
        /// Restores a directory.
        /// </summary>
        /// <param name="restoreData">The restore options.</param>
        /// <param name="eDownloadError">The error of the downloads.</param>
        /// <param name="eRestoreError">Receives the result of the directory restore.</param>
        /// <param name="directoryId">The id of the directory in which the files are located.</param>
        /// <param name="userDirId">The id of the directory for the user on which the directory are located. This information is needed to restore the correct file.</param>
        /// <param name="sRestorePath">Specify in which directory the restored files and folders should be restored.</param>
        /// <returns>False when the restore failed or was stopped.</returns>
        private bool RestoreUserDirectory(stCustomRestoreData restoreData, ref cEnums.eErrorCodes eDownloadError, ref cEnums.eErrorCodes eRestoreError, Int32 directoryId, Int32 userDirId, int level, string sRestorePath, SqlHierarchyId sqlHierarchyId, cUserDir userDirs, List<cUserDir> restoredUserDirs, List<cUserDir> existingUserDirIds, List<cUserDir> parentUserDirs, IPCCommunication.cPathAndDirId pathAndDir)
        {
            this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, userDirs.dna);
            string sBasePath = sRestorePath;
            // A -1 id, as CollectUserDirId stores for a null udi, means nothing to restore; this
            // is not an error.
            if (userDirId == -1 || directoryId == -1)
            {
                return true;
            }
            // Blocks until the pause object is signalled, so the stop check below runs after a
            // resume.
            if (cGlobalSettings.bIsRestorePause)
            {
                cGlobalSettings.RestorePauseObject.WaitOne();
            }
            if (cGlobalSettings.bIsRestoreStop)
            {
                return false;
            }
            bool bRestoreLevelExceeded = false;
            SqlHierarchyId restoreLocationHierarchyId = SqlHierarchyId.Null;
            try
            {
                // If dno is empty or fails to parse, restoreLocationHierarchyId stays Null and is
                // handled by the level checks below.
                if (!string.IsNullOrEmpty(userDirs.dno))
                {
                    restoreLocationHierarchyId = SqlHierarchyId.Parse(userDirs.dno);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error parsing restorepath into hierarchy id in RestoreDirectory. path:" + sBasePath + " hierarchyid:", ex);
            }
            if (!sqlHierarchyId.IsNull)
            {
                try
                {
                    // Depth below the given root, for example a folder at level 5 under a root at
                    // level 2 gives 3. A Null id makes the cast throw, and the catch then sets the
                    // flag.
                    bRestoreLevelExceeded = (short)(restoreLocationHierarchyId.GetLevel() - sqlHierarchyId.GetLevel()) >= 128;
                }
                catch (Exception ex)
                {
                    bRestoreLevelExceeded = true;
                    cGlobalSettings.oLogger.WriteLogException("Error RestoreDirectory level exceeded-1 " + sBasePath, ex);
                }
            }
            else
            {
                // With no root id, the folder's absolute depth is used, and a missing id sets the
                // flag.
                if (restoreLocationHierarchyId.IsNull)
                {
                    bRestoreLevelExceeded = true;
                }
                else
                {
                    bRestoreLevelExceeded = (short)restoreLocationHierarchyId.GetLevel() >= 128;
                }
            }
            // Collects the ancestors of this folder from the restored list and then the existing
            // list; the udi check leaves out the folder itself, which IsDescendantOf would
            // otherwise match.
            List<cUserDir> alDirs = restoredUserDirs.Where(x => x.udi != userDirs.udi && !string.IsNullOrEmpty(x.dno) && (SqlHierarchyId.Parse(userDirs.dno).IsDescendantOf(SqlHierarchyId.Parse(x.dno)) == SqlBoolean.True).IsTrue).ToList();
            if (existingUserDirIds != null && existingUserDirIds.Count > 0)
            {
                alDirs.AddRange(existingUserDirIds.Where(x => x.udi != userDirs.udi && !string.IsNullOrEmpty(x.dno) && (SqlHierarchyId.Parse(userDirs.dno).IsDescendantOf(SqlHierarchyId.Parse(x.dno)) == SqlBoolean.True).IsTrue).ToList());
            }
            if (alDirs.Count > 0)
            {
                // Hierarchy id order puts a parent before its children, so names are appended
                // top-down. Distinct removes an ancestor that is in both lists.
                alDirs = alDirs.OrderBy(m => SqlHierarchyId.Parse(m.dno)).ToList();
                alDirs = alDirs.Distinct(m => m.udi).ToList();
                alDirs.ForEach(x =>
                        {
                            // For example, with ancestors /1/ named A and /1/2/ named B, sBasePath
                            // becomes base\A\B and the id ends as /1/2/. The level check above
                            // used the folder's own id, but RestoreDirectory gets the deepest
                            // ancestor id.
                            sBasePath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(sBasePath, x.dna, restoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
                            restoreLocationHierarchyId = SqlHierarchyId.Parse(x.dno);
                        });
            }

            // Writes the folder name and each ancestor name to the trace listeners between two
            // marker lines; nothing else reads them.
            Trace.WriteLine("Error synching after KA Time");
            Trace.WriteLine(userDirs.dna);

            foreach (var item in alDirs)
            {
                Trace.WriteLine(item.dna);
            }


            Trace.WriteLine("Error synching after KA Time");

            // RestoreDirectory is called only when the level flag is set; otherwise the method
            // returns just the stop state.
            if (bRestoreLevelExceeded)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Skip Directory:" + sBasePath, false);
                // Uses did and udi from userDirs rather than the directoryId and userDirId
                // arguments, and appends the folder's own name to the ancestor-based path.
                eRestoreError = this.RestoreDirectory(restoreData, ref eDownloadError, Convert.ToInt32(userDirs.did), Convert.ToInt32(userDirs.udi), level, PathEx.CombineAndRemoveEndVolumeSeparatorChar(sBasePath, userDirs.dna, restoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation), restoreLocationHierarchyId, false, userDirs, parentUserDirs, pathAndDir);
                if (cEnums.eErrorCodes.SUCCESS != eRestoreError)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Error Restore, File Details not fetched Directory:" + sBasePath, false);
                    return false;
                }
                cGlobalSettings.oLogger.WriteLogVerbose("Restore Directory Success:" + sBasePath, false);
            }
            return !cGlobalSettings.bIsRestoreStop;
        }
        #endregion
    }
}
