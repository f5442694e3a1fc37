/*
 * Builds and runs SQLite statements over the duplicate-image log table to mark, unmark, lock,
 * regroup and count duplicate files, and keeps marks in step with the in-memory cache
 * cGlobal.listImageFileInfo. Statements come from format templates in
 * cGlobalSettings_PhotoOrganizer, filled with table and column names, and run through
 * cGlobal.sqliteLogger. The extension and folder marking methods share one pattern: fill a
 * template, append protected-folder exclusions only when marking, close the template's
 * parenthesis, then narrow to one duplicate group when a positive group id is given.
 * GetProtectedFolderExcludeQuery also refreshes cGlobal.ProtectedFolderIds, which
 * UnmarkProtectedFolders reads, so it has to run first for that method to act. Marks written to
 * the table reach the cache only through UpdateListFromDB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer.Sqlite;
using static PhotoOrganizer.Sqlite.SqliteEnums;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// Stateless helpers, apart from removeSingleGroupItems, that work on shared globals in
    /// cGlobal; every change goes straight to the database, and nothing is batched or held here.
    /// </summary>
    public class SelectionAssistant
    {
        #region Selection/Deselection methods

        /// <summary>
        /// One row read from the duplicate log: the row key and its folder path, normalized so it
        /// can be compared with the protected-folder entries.
        /// </summary>
        public class DupFolders
        {
            /// <summary>
            /// Row key from the first column of the log query; it is the value collected into
            /// cGlobal.ProtectedFolderIds.
            /// </summary>
            public int ID;
            /// <summary>
            /// Folder path after AddBackSlash, ToLower and Trim, so it compares equal to protected
            /// entries built the same way.
            /// </summary>
            public string FolderPath;

            /// <summary>
            /// Starting with an empty string keeps FolderPath non-null, so the StartsWith and
            /// BinarySearch comparisons never meet a null path.
            /// </summary>
            public DupFolders() => FolderPath = "";
        }


        public static string GetProtectedAlbumExcludeQuery()
        {
            string AlbumExclude = string.Empty;

            return AlbumExclude;
        }


        /// <summary>
        /// Finds the keys of duplicate rows that lie in protected folders, stores them in
        /// cGlobal.ProtectedFolderIds, and returns a SQL fragment that excludes those keys. Callers
        /// test the result with IsNullOrEmpty, so an empty string or null both mean that no
        /// exclusion is appended.
        /// </summary>
        public static string GetProtectedFolderExcludeQuery()
        {
            string ProtectedFolderExclude = string.Empty;

            // Any exception is logged, and the method falls through to return whatever fragment
            // has been built so far, normally an empty one, so the update then runs without a
            // protected-folder exclusion.
            try {
                #region Collecting Protected Folder ID's

                // clear anything if not empty
                if (cGlobal.ProtectedFolderIds != null) {
                    // The ID list is reset before any early return. After a call that finds no
                    // protected folders, UnmarkProtectedFolders therefore sees an empty list and
                    // does nothing.
                    cGlobal.ProtectedFolderIds.Clear();
                }
                else {
                    cGlobal.ProtectedFolderIds = new List<int>();
                }

                // With no protected folders there is nothing to exclude. The empty string makes
                // callers skip the exclusion clause.
                if (cGlobal.listProtectedFolders == null || cGlobal.listProtectedFolders.Count <= 0) {
                    return string.Empty;
                }

                // Entries whose value is 0 protect only that exact folder, and the lookup below is
                // an exact match. The paths get the same AddBackSlash, ToLower and Trim
                // normalization as the log rows, so "C:\Photos" in one list and "c:\photos" in the
                // other compare equal.
                var lpf0 = cGlobal.listProtectedFolders.Where(x => x.Value == 0).Select(x => FileFunctions.AddBackSlash(x.Key).ToLower().Trim()).ToList();
                // Entries whose value is 1 are matched below by prefix, so they also protect every
                // subfolder beneath the listed path.
                var lpf2 = cGlobal.listProtectedFolders.Where(x => x.Value == 1).Select(x => FileFunctions.AddBackSlash(x.Key).ToLower().Trim()).ToList();

                // BinarySearch below gives correct answers only on a list sorted with the same
                // default comparer, so this Sort has to stay ahead of the lookup.
                lpf0.Sort();
                lpf2.Sort();

                var DupFolderList = new List<DupFolders>();

                // get Image list from marked list
                string readQuery = string.Format(cGlobalSettings_PhotoOrganizer.SelectTempDupImageFileLog_DifferentColumn,
                                                 MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.GroupNumber.ToString());

                // Reads every log row the temp query returns. Column 0 becomes the key and column
                // 6 becomes the folder path, so a change to the column order in that template
                // breaks this mapping.
                SQLiteDataReader rdr = cGlobal.sqliteLogger.osqlDBWriter.SelectDataReader(readQuery);
                while (rdr.Read()) {
                    var dupFolderStruct = new DupFolders();
                    dupFolderStruct.ID = rdr.GetInt32(0);
                    dupFolderStruct.FolderPath = FileFunctions.AddBackSlash(rdr.GetString(6)).ToLower().Trim();
                    DupFolderList.Add((dupFolderStruct));
                }

                // If there are no log rows there is nothing to protect. The null return is treated
                // by callers the same way as an empty string.
                if (DupFolderList.Count <= 0) {
                    return null;
                }

                var ProtectedFolder1 = new List<int>();
                var ProtectedFolder2 = new List<int>();

                // Each row is checked against both lists. A row can appear in both result lists,
                // for example when its folder is listed exactly and also sits under a protected
                // tree.
                DupFolderList.ForEach(x => {
                                          // BinarySearch returns the index when it finds the path
                                          // and a negative value when it does not, so > -1 means
                                          // an exact match in the sorted exact-folder list.
                                          if (lpf0.BinarySearch(x.FolderPath) > -1) {
                                              ProtectedFolder1.Add(x.ID);
                                          }

                                          // A prefix test: with y = "c:\photos\", a row in
                                          // "c:\photos\2020\" matches and is protected together
                                          // with its parent.
                                          if (lpf2.Any(y => y == x.FolderPath || x.FolderPath.StartsWith(y))) {
                                              ProtectedFolder2.Add(x.ID);
                                          }
                                      });

                // Union removes keys that were found by both tests, so each protected key appears
                // once in the stored list and in the IN list built from it.
                cGlobal.ProtectedFolderIds = ProtectedFolder1.Union(ProtectedFolder2).ToList();
                
                if (cGlobal.ProtectedFolderIds.Count >= 0) {
                    // The keys are joined with commas, e.g. [3, 7] gives "3,7", and placed into
                    // the exclude template against the Key column.
                    ProtectedFolderExclude = string.Format(cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_FolderKeys,
                                                           DupImageFileLogColumnsName.Key.ToString(), 
                                                           string.Join(",", cGlobal.ProtectedFolderIds.Select(x=> x.ToString()).ToArray()));
                }

                #endregion

                return ProtectedFolderExclude;
            }
            catch (Exception ex) {
                cGlobalSettings.oLogger.WriteLogException("GetProtectedFolderExcludeQuery err", ex, false);
            }

            return ProtectedFolderExclude;
        }


        /// <summary>
        /// Sets the mark of every grouped row to nMark. With a positive group id it sets only that
        /// group's rows; otherwise the added "GroupNumber &gt; 0" keeps rows with group 0 or lower
        /// out of the update. Protected folders are not excluded here.
        /// </summary>
        public static void MarkUnmarkALL(int nMark, int DuplicateGroupFileID = -1)
        {
            string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll,
                                               MediaDatabaseLogType.DupImageFileLog, nMark);

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                                             DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }
            else {
                updateQuery += string.Format(" AND {0} > 0",
                                             DupImageFileLogColumnsName.GroupNumber);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Marks or unmarks the rows that match the given extension. The protected-folder exclusion
        /// is added only when nMark is 1, so unmarking also reaches files in protected folders.
        /// </summary>
        public static void MarkUnmarkOfSelectedExtension(int nMark, string extension, int DuplicateGroupFileID = -1)
        {
            // Doubling single quotes keeps the value inside the SQL string literal, e.g. "o'k"
            // becomes "o''k". A null extension stays null and is formatted as an empty string.
            string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkFilesOfExtension,
                                               MediaDatabaseLogType.DupImageFileLog, nMark,
                                               DupImageFileLogColumnsName.Key, extension?.Replace("'", "''"));

            if (nMark == 1) {
                // This call also rewrites cGlobal.ProtectedFolderIds as a side effect, on every
                // marking call.
                string ProtectedFolderQuery = GetProtectedFolderExcludeQuery();

                if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
                }

                string AlbumExcludeQuery = GetProtectedAlbumExcludeQuery();

                if (!string.IsNullOrEmpty(AlbumExcludeQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + AlbumExcludeQuery;
                }

            }
            // This closes the parenthesis the template opens for the exclusion clauses. It must
            // come after them and before the group filter, on both paths.
            updateQuery = updateQuery + ")";

            // The group filter is appended after the closing parenthesis, so it applies to the
            // whole update and not only inside the exclusion group.
            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Marks or unmarks grouped rows whose FolderPath matches sFolderPath. As in the extension
        /// method, protected rows are left out only when marking.
        /// </summary>
        public static void MarkUnmarkFilesOfSelectedFolder(int nMark, string sFolderPath, int DuplicateGroupFileID = -1)
        {
            string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkFilesOfFolder,
                                               MediaDatabaseLogType.DupImageFileLog, nMark, DupImageFileLogColumnsName.FolderPath, sFolderPath?.Replace("'", "''"), DupImageFileLogColumnsName.GroupNumber);

            if (nMark == 1) {
                string ProtectedFolderQuery = GetProtectedFolderExcludeQuery();

                if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
                }

                string AlbumExcludeQuery = GetProtectedAlbumExcludeQuery();

                if (!string.IsNullOrEmpty(AlbumExcludeQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + AlbumExcludeQuery;
                }

            }
            // Closes the parenthesis opened by the folder template. It must stay after the
            // exclusion clauses and before the group filter.
            updateQuery = updateQuery + ")";

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Sets IsMark for a single row key, optionally limited to one group. The cached entry is
        /// read but not changed here, so the cache matches the table again only after
        /// UpdateListFromDB.
        /// </summary>
        public static void MarkUnmarkFileOfName(int nMark, int key, int DuplicateGroupFileID = -1)
        {
            #region Update DB

            // Any non-zero nMark counts as marked for the cache comparison, while nMark itself is
            // the value written to the table.
            bool isMarked = nMark != 0;

            // Skips the write when the cache already shows the requested state. The indexer
            // assumes the key exists in listImageFileInfo.
            if (cGlobal.listImageFileInfo[key].isMark == isMarked) {
                return;
            }

            string updateQuery = string.Format(
                cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_Mark_Unmark_image_key,
                MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.IsMark, nMark,
                DupImageFileLogColumnsName.Key, key);

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);

            #endregion
        }


        /// <summary>
        /// Like MarkUnmarkFilesOfSelectedFolder, but uses the folder-tree template, so the path
        /// condition is set by that template rather than by an equality against FolderPath.
        /// </summary>
        public static void MarkUnmarkFilesOfSelectedFolderTree(int nMark, string sFolderPath, int DuplicateGroupFileID = -1)
        {
            string updateQuery = string.Format(
                cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkFilesOfFolderTree,
                MediaDatabaseLogType.DupImageFileLog, nMark, DupImageFileLogColumnsName.FolderPath, sFolderPath?.Replace("'", "''"));

            if (nMark == 1) {
                string ProtectedFolderQuery = GetProtectedFolderExcludeQuery();

                if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
                }

                string AlbumExcludeQuery = GetProtectedAlbumExcludeQuery();

                if (!string.IsNullOrEmpty(AlbumExcludeQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + AlbumExcludeQuery;
                }

            }
            // Closes the template's open parenthesis after any exclusions and before the group
            // filter.
            updateQuery = updateQuery + ")";

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Marks or unmarks rows picked by the folder-duplicates template, which receives the
        /// folder path and the GroupNumber column name. Protected exclusions are added only when
        /// marking.
        /// </summary>
        public static void MarkUnmarkFilesThatDuplicateThisFolderElseWhere(int nMark, string sFolderPath, int DuplicateGroupFileID = -1)
        {
            string updateQuery = string.Format(
                cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkFilesOfFolderDuplicates,
                MediaDatabaseLogType.DupImageFileLog, nMark, DupImageFileLogColumnsName.FolderPath, sFolderPath?.Replace("'", "''"),
                DupImageFileLogColumnsName.GroupNumber);

            if (nMark == 1) {
                string ProtectedFolderQuery = GetProtectedFolderExcludeQuery();

                if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
                }

                string AlbumExcludeQuery = GetProtectedAlbumExcludeQuery();

                if (!string.IsNullOrEmpty(AlbumExcludeQuery)) {
                    updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + AlbumExcludeQuery;
                }

            }
            // Closes the parenthesis opened by the duplicates template, in the same position as in
            // the other marking methods.
            updateQuery = updateQuery + ")";

            if (DuplicateGroupFileID > 0)
            {
                updateQuery += string.Format(
                cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Unmarks the files of protected folders (the keys GetProtectedFolderExcludeQuery left in
        /// cGlobal.ProtectedFolderIds). A positive group id limits it to that group.
        /// </summary>
        public static void UnmarkProtectedFolders(int DuplicateGroupFileID = -1, int nMark = -1)
        {
            // An empty or null list means that GetProtectedFolderExcludeQuery has not run, or
            // found nothing protected, so no update is issued.
            if (cGlobal.ProtectedFolderIds == null || cGlobal.ProtectedFolderIds.Count <= 0)
                return;

            // Puts the stored keys straight into the unmark template as a comma list. The list is
            // not rebuilt here, so it reflects the most recent GetProtectedFolderExcludeQuery
            // call.
            string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_Unmark_Keys,
                                               MediaDatabaseLogType.DupImageFileLog,
                                               string.Join(",", cGlobal.ProtectedFolderIds.Select(x => x.ToString()).ToArray()));

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Inverts the marks in three passes, each with the same protected exclusions and group
        /// filter. From the template names: marked rows move to an intermediate value, unmarked
        /// rows become marked, then the intermediate rows become unmarked. The intermediate value
        /// keeps the second pass from catching rows that the first pass has just cleared.
        /// </summary>
        public static void OnINVERT_MARKED_FILES(int DuplicateGroupFileID = -1)
        {
            // Both exclusion fragments are built once and reused in all three passes, so every
            // pass skips the same protected keys.
            string ProtectedFolderQuery = GetProtectedFolderExcludeQuery();
            string ProtectedAlbumQuery = GetProtectedAlbumExcludeQuery();

            string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateTempDupImageFileLog_MarkedTo_UnMarked_MarkAnyway,
                                               MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.IsMark);

            if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
            }

            if (!string.IsNullOrEmpty(ProtectedAlbumQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + ProtectedAlbumQuery;
            }

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);

            //-----------------------------------
            // Marking
            //-----------------------------------

            updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateTempDupImageFileLog_UnMarked_To_Marked,
                                        MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.IsMark,
                                        DupImageFileLogColumnsName.IsLocked);

            if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
            }

            if (!string.IsNullOrEmpty(ProtectedAlbumQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + ProtectedAlbumQuery;
            }

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);

            //-----------------------------------
            // UN Marking
            //-----------------------------------

            updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateTempDupImageFileLog_MarkAnyway_To_UnMarked,
                                        MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.IsMark);

            if (!string.IsNullOrEmpty(ProtectedFolderQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Folder_AND + ProtectedFolderQuery;
            }

            if (!string.IsNullOrEmpty(ProtectedAlbumQuery)) {
                updateQuery = updateQuery + cGlobalSettings_PhotoOrganizer.SelectDupImageFile_Exclude_Protected_Albums_AND + ProtectedAlbumQuery;
            }

            if (DuplicateGroupFileID > 0) {
                updateQuery += string.Format(
                    cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                    DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
            }

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        #endregion

        #region DB Update Methods

        /// <summary>
        /// Rebuilds the derived duplicate data from scratch. It first runs the delete template,
        /// then either the group-number view template, or loads the keys of marked cache entries
        /// into the temp table and runs the grouped select against them.
        /// </summary>
        public static void UpdateDBFromList(bool updateGroupNumber = false)
        {
            string addQuery = string.Empty;

            // 1. CLEAN TABLE TO SCRATCH
            addQuery = string.Format(cGlobalSettings_PhotoOrganizer.DeleteALLTempDupImageFileLog_orderby_grp_size_DESC,
                                     MediaDatabaseLogType.DupImageFileLog);
            // This delete always runs first, so both branches start from an emptied table and a
            // failure in the later step leaves that table empty.
            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(addQuery);


            if (updateGroupNumber)
            {
                // Format is called with no arguments here, so the template is used as it stands;
                // any brace placeholder in it would make Format throw.
                addQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_GroupNumber_View);
            }
            else
            {
                // Fill the temp table with the keys of the marked images
                cGlobal.sqliteLogger.FillTempTableWithScannedPath(
                    cGlobal.listImageFileInfo.Where(p => p.Value.isMark).Select(p => p.Key.ToString()).ToArray());

                // The marked keys sit in the temp table's FilePath column as strings, and the
                // template compares them with the log's Key column.
                addQuery = string.Format(cGlobalSettings_PhotoOrganizer.SelectDupImageFile_ImageKeyIn_GROUPBY_HASH_HAVING_CNT,
                                         MediaDatabaseLogType.DupImageFileLog, DupImageFileLogColumnsName.Key,
                                         TempTableColumnsNames.FilePath,
                                         MediaDatabaseLogType.TempTable);
            }
            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(addQuery);
        }


        /// <summary>
        /// The marks of the duplicate table back into the cache, whose marks the grid and the
        /// table show.
        /// </summary>
        public static void UpdateListFromDB()
        {
            // Copies IsMark from the table into every cached entry whose key exists. Any value
            // above 0 counts as marked. Rows without a cache entry are skipped, and cache entries
            // without a row keep their current mark.
            using (SQLiteDataReader oMarks = cGlobal.sqliteLogger.osqlDBWriter.SelectDataReader("SELECT Key, IsMark FROM DupImageFileLog"))
                while (oMarks.Read())
                    if (cGlobal.listImageFileInfo.ContainsKey(Convert.ToInt32(oMarks[0])))
                        cGlobal.listImageFileInfo[Convert.ToInt32(oMarks[0])].isMark = Convert.ToInt32(oMarks[1]) > 0;
        }

        /// <summary>
        /// Reads one aggregate row and stores the totals of duplicate photos, groups, marked photos
        /// and marked size in the cGlobal counters. A positive group id narrows the totals to that
        /// group.
        /// </summary>
        public static void UpdateAndShowDuplicateCountFromDB(int DuplicateGroupFileID = -1)
        {
            SQLiteDataReader countReader = null;

            try
            {
                string selectQuery = cGlobalSettings_PhotoOrganizer.SelectTempDupImageFileLog_COUNT_GROUPBY_SUM_BLANK_FILTERED;

                if (DuplicateGroupFileID > 0)
                {
                    selectQuery += string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkAll_Group_AND,
                                                 DupImageFileLogColumnsName.GroupNumber, DuplicateGroupFileID);
                }

                using (countReader = cGlobal.sqliteLogger.osqlDBWriter.SelectDataReader(selectQuery))
                {
                    // When the query returns no row, the counters keep their previous values.
                    if (countReader.Read())
                    {
                        cGlobal.TotalDuplicatePhotos =
                            Convert.ToInt32(countReader[cGlobalSettings_PhotoOrganizer.TableColumn_TOTAL_ROWS_CNT]);

                        cGlobal.TotalDuplicateGroups =
                            Convert.ToInt32(countReader[cGlobalSettings_PhotoOrganizer.TableColumn_GROUPS_CNT]);

                        cGlobal.TotalDuplicateMarkPhotos =
                            Convert.ToInt32(countReader[cGlobalSettings_PhotoOrganizer.TableColumn_SUM_CNT]);

                        // The size total is read as a 64-bit value, because summed file sizes can
                        // go past the int range that is enough for the counts.
                        cGlobal.TotalDuplicateMarkPhotosSize =
                            Convert.ToInt64(countReader[cGlobalSettings_PhotoOrganizer.TableColumn_SIZE]);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateAndShowDuplicateCountFromDB Error", ex, false);
            }
            finally
            {
                // Closes the reader in case an exception left it open. The using block has already
                // disposed it on the normal path.
                if (countReader != null) countReader.Close();
                countReader = null;
            }
        }

        #endregion

        #region Select/Deselect on Click of Row/Col Header

        /// <summary>
        /// Writes nMark for the listed keys only. The ids are joined into a comma list, e.g. [4, 9]
        /// gives "4,9", and no group filter or protected exclusion is applied.
        /// </summary>
        public static void MarkIdsChecked(List<int> ids, int nMark = 1)
        {
            string updateCurQuery = String.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkSelectedIds,   
                                                  MediaDatabaseLogType.DupImageFileLog, nMark, DupImageFileLogColumnsName.Key, 
                                                  string.Join(",", ids.Select(x=> x.ToString()).ToArray()));

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateCurQuery);
        }


        /// <summary>
        /// Runs the not-in-current-group template for the listed keys; removeSingleGroupItems
        /// passes it the items of one-item groups.
        /// </summary>
        public static void MarkSongsDoesNotBelongToThisGroup(List<int> ids)
        {
            string updateCurQuery = String.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MarkSelectedIdIsNotInCurrentGroup, 
                                                  MediaDatabaseLogType.DupImageFileLog, 
                                                  DupImageFileLogColumnsName.Key, 
                                                  string.Join(",", ids.Select(x=> x.ToString()).ToArray()));

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateCurQuery);
        }


        /// <summary>
        /// Fills the merge template by replacing named tokens instead of positional placeholders,
        /// so the token strings in cGlobalSettings_PhotoOrganizer have to appear exactly as written
        /// in the template text.
        /// </summary>
        public static void MergeGroups(List<int> DuplicateGroupFileIdList, int DuplicateGroupFileIdToMergeWith)
        {
            string updateCurQuery = cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_MergeGroups;

            updateCurQuery = updateCurQuery.Replace(cGlobalSettings_PhotoOrganizer.Table_DupImageFileLog, MediaDatabaseLogType.DupImageFileLog.ToString());
            updateCurQuery = updateCurQuery.Replace(cGlobalSettings_PhotoOrganizer.Column_DUPLICATE_GROUP_NUMBER, DupImageFileLogColumnsName.GroupNumber.ToString());
            updateCurQuery = updateCurQuery.Replace(cGlobalSettings_PhotoOrganizer.Column_DuplicateGroupFileIdToMergeWith, DuplicateGroupFileIdToMergeWith.ToString());

            // The groups to merge become a comma list, e.g. [12, 15] gives "12,15", and replace
            // the list token.
            updateCurQuery = updateCurQuery.Replace(cGlobalSettings_PhotoOrganizer.Column_DuplicateGroupFileIdList,                           String.Join(",", DuplicateGroupFileIdList.Select(x=> x.ToString()).ToArray()));

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateCurQuery);
        }

        #endregion

        #region Auto Marking of files

        public static void AutomarkFiles()
        {
        }

        #endregion
        #region Group/Unlock Rows

        /// <summary>
        /// Collects every value of every row and column of the one-item-group query as an int key
        /// and passes them to MarkSongsDoesNotBelongToThisGroup. Unlike the other members, this one
        /// is an instance method.
        /// </summary>
        public void removeSingleGroupItems()
        {
            try
            {
                string selectQuery = cGlobalSettings_PhotoOrganizer.GetDupImageGroupFile_Items1Grp;

                DataSet ds = cGlobal.sqliteLogger.osqlDBWriter.SelectData(selectQuery);

                List<int> IdsList = new List<int>();

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    foreach (DataColumn col in ds.Tables[0].Columns)
                    {
                        // Each cell is converted to an int, so the query has to return only
                        // numeric columns; a non-numeric cell throws, and the exception is logged
                        // below.
                        IdsList.Add(Convert.ToInt32(row[col]));
                    }
                }

                MarkSongsDoesNotBelongToThisGroup(IdsList);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("removeSingleGroupItems", ex, false);
            }
        }


        /// <summary>
        /// Resets GroupNumber for the listed keys by using the reset template with the GroupNumber
        /// and Key column names.
        /// </summary>
        public static void ResetGroupNumber(List<int> keys)
        {
            string updateQuery = String.Format(cGlobalSettings_PhotoOrganizer.MarkDupImageFile_Reset_GroupNumber,
                                               MediaDatabaseLogType.DupImageFileLog,
                                               DupImageFileLogColumnsName.GroupNumber,
                                               DupImageFileLogColumnsName.Key,
                                               String.Join(",", keys.Select(x=> x.ToString()).ToArray()));
            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }


        /// <summary>
        /// Writes nLock into IsLocked for the listed keys. The invert method passes IsLocked to its
        /// marking pass, so the lock state can affect later inversions.
        /// </summary>
        public static void LockUnLockFiles(int nLock, List<int> keys)
        {
                string updateQuery = string.Format(cGlobalSettings_PhotoOrganizer.UpdateDupImageFile_Mark_Unmark_IsLocked,
                                                   MediaDatabaseLogType.DupImageFileLog,
                                                   DupImageFileLogColumnsName.IsLocked,
                                                   nLock,
                                                   DupImageFileLogColumnsName.Key,
                                                   String.Join(",", keys.Select(x=> x.ToString()).ToArray()));

            cGlobal.sqliteLogger.osqlDBWriter.ExecuteQuery(updateQuery);
        }

        #endregion
    }
}
