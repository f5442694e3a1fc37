namespace PhotoOrganizer
{
    /// <summary>
    /// SQL of the duplicate table (SqliteEnums.MediaDatabaseLogType.DupImageFileLog: Key, ExifId,
    /// GroupNumber, IsMark, IsLocked, Match, FolderPath) that SelectionAssistant builds its
    /// statements from. The placeholders ({0}, {1} ...) are the table, column names and values
    /// each caller passes in the order its string.Format gives them; the callers double the
    /// quotes of the text they pass. IsMark is 0 (unmarked), 1 (marked) or 2 (marked anyway: the
    /// middle state of the invert). A clause opened with "(" is closed by the caller after the
    /// exclusion clauses.
    /// </summary>
    public static class cGlobalSettings_PhotoOrganizer
    {
        #region Names

        public const string TableColumn_TOTAL_ROWS_CNT = "TOTAL_ROWS_CNT";
        public const string TableColumn_GROUPS_CNT = "GROUPS_CNT";
        public const string TableColumn_SUM_CNT = "SUM_CNT";
        public const string TableColumn_SIZE = "SIZE";

        /// <summary>Stand-ins replaced by text in UpdateDupImageFile_MergeGroups (no one inside another).</summary>
        public const string Table_DupImageFileLog = "@DUP_TABLE";
        public const string Column_DUPLICATE_GROUP_NUMBER = "@GROUP_COLUMN";
        public const string Column_DuplicateGroupFileIdToMergeWith = "@MERGE_WITH_GROUP";
        public const string Column_DuplicateGroupFileIdList = "@MERGED_GROUP_LIST";

        #endregion

        #region Select

        /// <summary>{0} table, {1} group column: the rows that are in a group (column 0 the key, column 6 the folder).</summary>
        public const string SelectTempDupImageFileLog_DifferentColumn = "SELECT * FROM {0} WHERE {1} > 0";

        /// <summary>Totals of the rows in groups: rows, groups, marked rows and the marked files' size; a group filter may follow.</summary>
        public const string SelectTempDupImageFileLog_COUNT_GROUPBY_SUM_BLANK_FILTERED =
            "SELECT COUNT(*) AS " + TableColumn_TOTAL_ROWS_CNT +
            ", COUNT(DISTINCT d.GroupNumber) AS " + TableColumn_GROUPS_CNT +
            ", IFNULL(SUM(CASE WHEN d.IsMark > 0 THEN 1 ELSE 0 END), 0) AS " + TableColumn_SUM_CNT +
            ", IFNULL(SUM(CASE WHEN d.IsMark > 0 THEN IFNULL(e.FileSize, 0) ELSE 0 END), 0) AS " + TableColumn_SIZE +
            " FROM DupImageFileLog d LEFT JOIN ExifInfo e ON e.Id = d.ExifId WHERE d.GroupNumber > 0";

        /// <summary>Keys of the rows that are alone in their group.</summary>
        public const string GetDupImageGroupFile_Items1Grp =
            "SELECT Key FROM DupImageFileLog WHERE GroupNumber > 0 AND GroupNumber IN " +
            "(SELECT GroupNumber FROM DupImageFileLog GROUP BY GroupNumber HAVING COUNT(*) = 1)";

        /// <summary>{0} key column, {1} keys: the rows of protected folders stay out.</summary>
        public const string SelectDupImageFile_Exclude_Protected_FolderKeys = "{0} NOT IN ({1})";
        public const string SelectDupImageFile_Exclude_Protected_Folder_AND = " AND ";
        public const string SelectDupImageFile_Exclude_Protected_Albums_AND = " AND ";

        #endregion

        #region Mark and unmark

        /// <summary>{0} table, {1} mark: every unlocked row; a group filter may follow.</summary>
        public const string UpdateDupImageFile_MarkAll = "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0";

        /// <summary>{0} group column, {1} group: limits a statement to one group.</summary>
        public const string UpdateDupImageFile_MarkAll_Group_AND = " AND {0} = {1}";

        /// <summary>{0} table, {1} mark, {2} key column, {3} extension (".jpg"): the files with that extension.</summary>
        public const string UpdateDupImageFile_MarkFilesOfExtension =
            "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0 AND ({2} IN (SELECT d.Key FROM {0} d JOIN ExifInfo e ON e.Id = d.ExifId " +
            "WHERE lower(e.FilePath) LIKE '%' || lower('{3}'))";

        /// <summary>{0} table, {1} mark, {2} folder column, {3} folder, {4} group column: the grouped files of the folder.</summary>
        public const string UpdateDupImageFile_MarkFilesOfFolder =
            "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0 AND {4} > 0 AND (lower({2}) = lower('{3}')";

        /// <summary>{0} table, {1} mark, {2} folder column, {3} folder: the files of the folder and the folders below it.</summary>
        public const string UpdateDupImageFile_MarkFilesOfFolderTree =
            "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0 AND (substr(lower({2}), 1, length('{3}')) = lower('{3}')";

        /// <summary>
        /// {0} table, {1} mark, {2} folder column, {3} folder, {4} group column: the files elsewhere
        /// that duplicate a file of the folder.
        /// </summary>
        public const string UpdateDupImageFile_MarkFilesOfFolderDuplicates =
            "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0 AND ({4} IN (SELECT {4} FROM {0} WHERE {4} > 0 AND lower({2}) = lower('{3}')) " +
            "AND lower({2}) <> lower('{3}')";

        /// <summary>{0} table, {1} mark column, {2} mark, {3} key column, {4} key: one file.</summary>
        public const string UpdateDupImageFile_Mark_Unmark_image_key = "UPDATE {0} SET {1} = {2} WHERE {3} = {4}";

        /// <summary>{0} table, {1} mark, {2} key column, {3} keys: the listed unlocked files.</summary>
        public const string UpdateDupImageFile_MarkSelectedIds = "UPDATE {0} SET IsMark = {1} WHERE IsLocked = 0 AND {2} IN ({3})";

        /// <summary>{0} table, {1} key column, {2} keys: the listed files leave their group (and their mark).</summary>
        public const string UpdateDupImageFile_MarkSelectedIdIsNotInCurrentGroup = "UPDATE {0} SET GroupNumber = 0, IsMark = 0 WHERE {1} IN ({2})";

        /// <summary>{0} table, {1} lock column, {2} lock, {3} key column, {4} keys: a locked file is never marked.</summary>
        public const string UpdateDupImageFile_Mark_Unmark_IsLocked =
            "UPDATE {0} SET {1} = {2}, IsMark = CASE WHEN {2} = 1 THEN 0 ELSE IsMark END WHERE {3} IN ({4})";

        /// <summary>{0} table, {1} mark column: invert, first pass (marked to "marked anyway").</summary>
        public const string UpdateTempDupImageFileLog_MarkedTo_UnMarked_MarkAnyway = "UPDATE {0} SET {1} = 2 WHERE {1} = 1";

        /// <summary>{0} table, {1} mark column, {2} lock column: invert, second pass (unmarked to marked).</summary>
        public const string UpdateTempDupImageFileLog_UnMarked_To_Marked = "UPDATE {0} SET {1} = 1 WHERE {1} = 0 AND {2} = 0";

        /// <summary>{0} table, {1} mark column: invert, last pass ("marked anyway" to unmarked).</summary>
        public const string UpdateTempDupImageFileLog_MarkAnyway_To_UnMarked = "UPDATE {0} SET {1} = 0 WHERE {1} = 2";

        /// <summary>{0} table, {1} keys: the files of protected folders are unmarked.</summary>
        public const string UpdateDupImageFile_Unmark_Keys = "UPDATE {0} SET IsMark = 0 WHERE Key IN ({1})";

        #endregion

        #region Groups and the marks written from memory

        /// <summary>{0} table: the marks start again from scratch.</summary>
        public const string DeleteALLTempDupImageFileLog_orderby_grp_size_DESC = "UPDATE {0} SET IsMark = 0";

        /// <summary>
        /// {0} table, {1} key column, {2} temp column, {3} temp table: the keys listed in the temp
        /// table (the photos marked in memory) are marked.
        /// </summary>
        public const string SelectDupImageFile_ImageKeyIn_GROUPBY_HASH_HAVING_CNT =
            "UPDATE {0} SET IsMark = 1 WHERE IsLocked = 0 AND CAST({1} AS TEXT) IN (SELECT {2} FROM {3})";

        /// <summary>
        /// Groups of one file are no groups: their file leaves the group (run after the groups in
        /// memory were written).
        /// </summary>
        public const string UpdateDupImageFile_GroupNumber_View =
            "UPDATE DupImageFileLog SET GroupNumber = 0, IsMark = 0 WHERE GroupNumber > 0 AND GroupNumber IN " +
            "(SELECT GroupNumber FROM DupImageFileLog GROUP BY GroupNumber HAVING COUNT(*) = 1)";

        /// <summary>{0} table, {1} group column, {2} key column, {3} keys: the listed files leave their group.</summary>
        public const string MarkDupImageFile_Reset_GroupNumber = "UPDATE {0} SET {1} = 0 WHERE {2} IN ({3})";

        /// <summary>The groups of the list join the group merged with (stand-ins above, replaced as text).</summary>
        public const string UpdateDupImageFile_MergeGroups =
            "UPDATE " + Table_DupImageFileLog + " SET " + Column_DUPLICATE_GROUP_NUMBER + " = " + Column_DuplicateGroupFileIdToMergeWith +
            " WHERE " + Column_DUPLICATE_GROUP_NUMBER + " IN (" + Column_DuplicateGroupFileIdList + ")";

        #endregion
    }
}
