/*
 * Keeps the program's SQLite store of photo records and moves data between it and the in-memory
 * file dictionaries. InitDB opens two connections, one to a separate revert-log file and one to
 * the main photo database, creates every missing table from enum column lists, and builds the
 * indexes; every other method needs it to have run first, because both connection fields are set
 * only there. Inserts follow one order throughout: a FillBlankDataSet call loads one table's empty
 * layout into the writer's oDsUpdate, rows are made with NewRow and added, and UpdateViaDataSet is
 * called once the rows are staged. A scan writes its files into TempTable, and the loaders join
 * that table (or OrganizeHistory) to ExifInfo to fill dictionaries keyed by integers counting from
 * 1, with MediaFilePathToFileId mapping each path to its key. Dates are stored as seconds since
 * 1970-01-01, and an unknown date is stored as the seconds up to DateTime.MaxValue and read back
 * as a sentinel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;

using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Reflection;

using System.Diagnostics;
using System.Collections;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using System.ComponentModel;
using QuareRel;

namespace PhotoOrganizer.Sqlite
{
    /// <summary>
    /// Holds the two SQLite connections and every query the program runs against them. Both fields
    /// stay null until InitDB runs. Many methods work through the global
    /// cGlobalSettings.sqliteLogger instead of this instance, and create and initialise that global
    /// on first use, so a caller holding a different instance gets its own connections.
    /// </summary>
    public class cSqliteLogger
    {
        /// <summary>
        /// Connection to the main photo database, set by InitDB. Its oDsUpdate DataSet is the
        /// staging buffer that each row-inserting method here fills through NewRow and Rows.Add
        /// before calling UpdateViaDataSet, so only one table's rows can be staged at a time.
        /// </summary>
        public cSQliteFunction osqlDBWriter;

        /// <summary>
        /// Connection to RevertLog.sqlite in the user's revert-log folder, which holds the Summary
        /// and RevertLog tables. InitDB sets it, and GetRevertSummaryId and the two revert Fill
        /// methods read through it. Because this is a separate file, queries on the main connection
        /// cannot see these tables.
        /// </summary>
        public cSQliteFunction oDbfRevert;

        /// <summary>
        /// Column layout for a table of scanned files, with one member per column in declaration
        /// order and the SQL type and constraints in each member's Description. When a CREATE TABLE
        /// is built from such an enum, the layout becomes 'FilePath TEXT NOT NULL UNIQUE,FileSize
        /// INTEGER,CreationTime INTEGER,LastWriteTime INTEGER'.
        /// </summary>
        public enum TempTableColumnsNames
        {
            /// <summary>
            /// UNIQUE lets a table built from this layout hold each path only once, so a second
            /// insert of the same path fails; NOT NULL rejects a row with no path.
            /// </summary>
            [Description("TEXT NOT NULL UNIQUE")]
            FilePath,
            [Description("INTEGER")]
            FileSize,
            [Description("INTEGER")]
            CreationTime,
            [Description("INTEGER")]
            LastWriteTime,
        }

        /// <summary>
        /// Opens both connections, creates each missing table, then builds the indexes through
        /// BuildIndex(true). CREATE TABLE IF NOT EXISTS leaves an existing table and its rows as
        /// they are, so adding a member to a column enum changes only databases created after that.
        /// If any step throws, the method returns CLIENT_FAILED and keeps the tables made before
        /// the failure. A failure inside BuildIndex is logged there, and InitDB still returns
        /// SUCCESS.
        /// </summary>
        public eErrorCodes InitDB()
        {
            try
            {
                // The revert log gets its own cSQliteFunction. The second argument is built from
                // the global lock identifier, and the main writer below is given the same value.
                oDbfRevert = new cSQliteFunction("RevertLog", 45 + PhotoOrganizerCore.cGlobalSettings.GlobalLockIdentifier);
                // The revert-log tables live in this file under the user's revert-log path, apart
                // from the photo database opened below.
                oDbfRevert.CreateConnection(PhotoOrganizerCore.cGlobalSettings.GetUserRevertLogDbStoredPath(), "RevertLog.sqlite");
                // Each column list is built from an enum. Every member becomes its name, a space
                // and the text that EnumUtils.stringValueOfDescAttr returns for it, and the
                // members are joined with commas in declaration order, which also sets the table's
                // column order.
                oDbfRevert.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.RevertLogDatabaseType.Summary, string.Join(",", Enum.GetValues(typeof(SqliteEnums.RevertLogSummaryColumnNames)).Cast<SqliteEnums.RevertLogSummaryColumnNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                oDbfRevert.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.RevertLogDatabaseType.RevertLog, string.Join(",", Enum.GetValues(typeof(SqliteEnums.RevertLogColumnNames)).Cast<SqliteEnums.RevertLogColumnNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // The main photo database, where all the remaining tables are created.
                osqlDBWriter = new cSQliteFunction("Program", 45 + PhotoOrganizerCore.cGlobalSettings.GlobalLockIdentifier);
                osqlDBWriter.CreateConnection(PhotoOrganizerCore.cGlobalSettings.GetPhotosDBPath());

                // ExifInfo holds one row per known file, keyed by Id. The loaders below read its
                // columns by position (0 Id, 1 FilePath, 2 capture date, 4 last write time, 5
                // size, and so on), so a change to the order of its enum also has to change those
                // readers.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.ExifInfo, string.Join(",", Enum.GetValues(typeof(SqliteEnums.ExifInfoColumnsNames)).Cast<SqliteEnums.ExifInfoColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // Only HashTable_80 is created here. ReturnTableNameOnBaseOfCurrentAlgo can name
                // other MediaDatabaseLogType members as the hash table to read.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.HashTable_80, string.Join(",", Enum.GetValues(typeof(SqliteEnums.HashTableColumnsNames)).Cast<SqliteEnums.HashTableColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // TempTable is created here as well, but the scan fills below drop it or reuse it,
                // and FillTempTableWithAlbumIds can recreate it with a different layout.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.TempTable, string.Join(",", Enum.GetValues(typeof(SqliteEnums.TempTableColumnsNames)).Cast<SqliteEnums.TempTableColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // DupImageFileLog is the only table here given a primary key, on its Key column,
                // so two rows with the same key cannot both be stored.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1},PRIMARY KEY ({2}))", SqliteEnums.MediaDatabaseLogType.DupImageFileLog, string.Join(",", Enum.GetValues(typeof(SqliteEnums.DupImageFileLogColumnsName)).Cast<SqliteEnums.DupImageFileLogColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray()), SqliteEnums.DupImageFileLogColumnsName.Key));

                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.UpdateTable, string.Join(",", Enum.GetValues(typeof(SqliteEnums.UpdateTableColumnsNames)).Cast<SqliteEnums.UpdateTableColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.OptionsTree, string.Join(",", Enum.GetValues(typeof(SqliteEnums.OptionsTreeColumnsName)).Cast<SqliteEnums.OptionsTreeColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.Albums, string.Join(",", Enum.GetValues(typeof(SqliteEnums.AlbumColumnsName)).Cast<SqliteEnums.AlbumColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                // LastRecords, Favorite and the tables after them get no key clause, so any row
                // constraints come only from the Description texts of their enums.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.LastRecords, string.Join(",", Enum.GetValues(typeof(SqliteEnums.LastRecordColumnsName)).Cast<SqliteEnums.LastRecordColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.Favorite, string.Join(",", Enum.GetValues(typeof(SqliteEnums.FavoriteColumnsName)).Cast<SqliteEnums.FavoriteColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.Address, string.Join(",", Enum.GetValues(typeof(SqliteEnums.AddressColumnsName)).Cast<SqliteEnums.AddressColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.OrganizedImageInfo, string.Join(",", Enum.GetValues(typeof(SqliteEnums.OrganizedImageInfoColumnsNames)).Cast<SqliteEnums.OrganizedImageInfoColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.ImportPaths, string.Join(",", Enum.GetValues(typeof(SqliteEnums.ImportPathsColumnsNames)).Cast<SqliteEnums.ImportPathsColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.OrganizeHistory, string.Join(",", Enum.GetValues(typeof(SqliteEnums.OrganizeHistoryColumnNames)).Cast<SqliteEnums.OrganizeHistoryColumnNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.ScanHistory, string.Join(",", Enum.GetValues(typeof(SqliteEnums.ScanHistoryColumnNames)).Cast<SqliteEnums.ScanHistoryColumnNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.RevertOrganizeHistory, string.Join(",", Enum.GetValues(typeof(SqliteEnums.RevertOrganizeHistoryColumnNames)).Cast<SqliteEnums.RevertOrganizeHistoryColumnNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.AlbumImages, string.Join(",", Enum.GetValues(typeof(SqliteEnums.AlbumImagesColumnsNames)).Cast<SqliteEnums.AlbumImagesColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // Passing true skips the index drop, the VACUUM and the ANALYZE steps. Only an
                // explicit BuildIndex() call with the default false runs them.
                BuildIndex(true);
                return eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure while opening connections or creating tables ends up here. Fields
                // set before the failure stay set, so a later call can find oDbfRevert ready while
                // osqlDBWriter is still null.
                cGlobalSettings.oLogger.WriteLogException("InitDB", ex, false);
                return eErrorCodes.CLIENT_FAILED;
            }

        }

        /// <summary>
        /// Creates lookup indexes on ExifInfo Id and FilePath, on the hash table's FileExifID and
        /// on DupImageFileLog's Key, each named table_column in the main schema. With
        /// bOmitExtraInitializations false, it first drops the Id index so that the next statement
        /// rebuilds it, and then runs VACUUM and ANALYZE afterwards. Exceptions are logged and
        /// swallowed, so a failing step silently skips the rest as far as the caller can tell.
        /// </summary>
        public void BuildIndex(bool bOmitExtraInitializations = false)
        {
            try
            {
                // SQLite compares identifiers without regard to case, so Exifinfo_Id names the
                // same index that the next statement calls ExifInfo_Id. Dropping it makes the
                // following CREATE build it again from scratch.
                if (!bOmitExtraInitializations) osqlDBWriter.ExecuteQuery("DROP INDEX IF EXISTS main.Exifinfo_Id");

                osqlDBWriter.ExecuteQuery(string.Format("CREATE INDEX IF NOT EXISTS main.{0}_{1} ON {0} ({1})", SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString(), SqliteEnums.ExifInfoColumnsNames.Id));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE INDEX IF NOT EXISTS main.{0}_{1} ON {0} ({1})", SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString(), SqliteEnums.ExifInfoColumnsNames.FilePath));
                // This index is always put on HashTable_80, whichever hash table the current
                // settings select for reading.
                osqlDBWriter.ExecuteQuery(string.Format("CREATE INDEX IF NOT EXISTS main.{0}_{1} ON {0} ({1})", SqliteEnums.MediaDatabaseLogType.HashTable_80.ToString(), SqliteEnums.HashTableColumnsNames.FileExifID));
                osqlDBWriter.ExecuteQuery(string.Format("CREATE INDEX IF NOT EXISTS main.{0}_{1} ON {0} ({1})" , SqliteEnums.MediaDatabaseLogType.DupImageFileLog.ToString() , SqliteEnums.DupImageFileLogColumnsName.Key));

                if (!bOmitExtraInitializations)
                {
                    osqlDBWriter.ExecuteQuery(string.Format("VACUUM {0}", SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString()));
                    // ANALYZE refreshes the statistics that SQLite's query planner keeps for these
                    // three tables, which the large joins in the loaders run against.
                    osqlDBWriter.ExecuteQuery(string.Format("ANALYZE {0}", SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString()));
                    osqlDBWriter.ExecuteQuery(string.Format("ANALYZE {0}", SqliteEnums.MediaDatabaseLogType.HashTable_80.ToString()));
                    osqlDBWriter.ExecuteQuery(string.Format("ANALYZE {0}", SqliteEnums.MediaDatabaseLogType.DupImageFileLog.ToString()));
                }

                // Leaves the writer's oDsUpdate holding ExifInfo's empty layout, the same as
                // FillBlankDataSetForTableExifInfo does.
                osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString(), SqliteEnums.ExifInfoColumnsNames.Id.ToString()));
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("BuildIndex", ex, false);
            }
        }

        /// <summary>
        /// Picks the hash table to read. When similar matching is on and
        /// cGlobalSettings.ImageResize equals the number of a MediaDatabaseLogType member, that
        /// member's name is returned. Otherwise, including when ImageResize matches no member, the
        /// result is HashTable_80. The Enum.IsDefined test runs first, so a number with no member
        /// never reaches the cast.
        /// </summary>
        public string ReturnTableNameOnBaseOfCurrentAlgo()
        {
            if (cGlobalSettings.isSimilarMatchChecked && Enum.IsDefined(typeof(SqliteEnums.MediaDatabaseLogType), cGlobalSettings.ImageResize))
            {
                return ((SqliteEnums.MediaDatabaseLogType)cGlobalSettings.ImageResize).ToString();
            }
            else
            {
                return SqliteEnums.MediaDatabaseLogType.HashTable_80.ToString();
            }
        }

        /// <summary>
        /// Each FillBlankDataSet method asks for the rows of one table whose key is 0, or '' for a
        /// text key, which is a value the rows are not expected to hold. What the writer's
        /// oDsUpdate gets is the table's column layout with no rows, so oDsUpdate.Tables[0].NewRow
        /// then gives a row shaped for that table.
        /// </summary>
        public void FillBlankDataSetForTableExifInfo()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.ExifInfo, SqliteEnums.ExifInfoColumnsNames.Id));
        }

        /// <summary>
        /// Goes to whichever hash table ReturnTableNameOnBaseOfCurrentAlgo picks at the moment of
        /// the call, so the layout follows the current similar-match settings.
        /// </summary>
        public void FillBlankDataSetForTableHash()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", ReturnTableNameOnBaseOfCurrentAlgo(), SqliteEnums.HashTableColumnsNames.FileExifID));
        }
        /// <summary>
        /// Key is a text column, so the empty string takes the place of the 0 that the other
        /// methods use.
        /// </summary>
        public void FillBlankDataSetForTableImageFileLog()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = '' ", SqliteEnums.MediaDatabaseLogType.DupImageFileLog, SqliteEnums.DupImageFileLogColumnsName.Key));
        }

        public void FillBlankDataSetForTableOptionsTree()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.OptionsTree, SqliteEnums.OptionsTreeColumnsName.NodeId));
        }

        public void FillBlankDataSetForTableAlbum()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.Albums, SqliteEnums.AlbumColumnsName.AlbumId));
        }

        public void FillBlankDataSetForTableOrganizeImageInfo()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.OrganizedImageInfo, SqliteEnums.OrganizedImageInfoColumnsNames.OrganizeId));
        }

        public void FillBlankDataSetForTableImportPathInfo()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.ImportPaths, SqliteEnums.OrganizedImageInfoColumnsNames.ImportPathId));
        }

        public void FillBlankDataSetForScanHistory()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.ScanHistory, SqliteEnums.ScanHistoryColumnNames.Id));
        }

        public void FillBlankDataSetForOrgnizeHistory()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.OrganizeHistory, SqliteEnums.OrganizeHistoryColumnNames.Id));
        }

        /// <summary>
        /// This method and the next one use the revert-log connection, so their layout goes into
        /// oDbfRevert's buffer and not into osqlDBWriter's.
        /// </summary>
        public void FillBlankDataSetForRevertLog()
        {
            oDbfRevert.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.RevertLogDatabaseType.RevertLog, SqliteEnums.RevertLogColumnNames.Id));
        }

        public void FillBlankDataSetForRevertSummaryLog()
        {
            oDbfRevert.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.RevertLogDatabaseType.Summary, SqliteEnums.RevertLogSummaryColumnNames.SummaryId));
        }

        public void FillBlankDataSetForRevertOrgnizeHistory()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.RevertOrganizeHistory, SqliteEnums.RevertOrganizeHistoryColumnNames.Id));
        }

        public void FillBlankDataSetForTableAlbumImages()
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} =  0 ", SqliteEnums.MediaDatabaseLogType.AlbumImages, SqliteEnums.AlbumImagesColumnsNames.AlbumId));
        }

        /// <summary>
        /// Replaces TempTable with one row per given path. The table is dropped and recreated, its
        /// empty layout is loaded, and each path goes into the row's first column while the other
        /// columns stay unset; one UpdateViaDataSet call follows. Any exception is logged and gives
        /// FAIL. An empty sequence leaves an empty TempTable and returns SUCCESS.
        /// </summary>
        public eFuncRetVal FillTempTableWithScannedPath(IEnumerable<string> FilePathOfImagesScanned)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                // Dropping before recreating means no rows from an earlier scan or an earlier id
                // list stay behind, and the table always gets the path layout.
                osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.TempTable, string.Join(",", Enum.GetValues(typeof(SqliteEnums.TempTableColumnsNames)).Cast<SqliteEnums.TempTableColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // FilePath is text, so the layout-only filter compares it with ''.
                osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = '' ", SqliteEnums.MediaDatabaseLogType.TempTable.ToString() , SqliteEnums.TempTableColumnsNames.FilePath)); 
                // All with a lambda that always returns true works as a foreach: it visits every
                // path and never stops early.
                FilePathOfImagesScanned.All(x =>
                {
                    DataRow dr = osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                    dr[0] = x;
                    osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                    return true;
                });
                osqlDBWriter.UpdateViaDataSet("TEMP", true, true);

                eResult = eFuncRetVal.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillBlankDataSetForTableTemp", ex,false);
            }
            return eResult;
        }

        /// <summary>
        /// Writes every file in the folder map into TempTable with its full path, size, and
        /// creation and last-write times in seconds. Without dropTemp, the rows are added to
        /// whatever TempTable already holds. CREATE TABLE IF NOT EXISTS keeps an existing table's
        /// layout, so a TempTable left in the id layout by FillTempTableWithAlbumIds needs dropTemp
        /// true here. The dictionary is passed by ref but is neither replaced nor changed.
        /// </summary>
        public eFuncRetVal FillTempTableWithScannedPath(ref Dictionary<string,cDirectoryFileItem> DtAllFiles , bool dropTemp = false)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                // Dropping is optional so that several calls can add files to one TempTable before
                // the loader reads it.
                if (dropTemp)
                {
                    osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
                }
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.TempTable, string.Join(",", Enum.GetValues(typeof(SqliteEnums.TempTableColumnsNames)).Cast<SqliteEnums.TempTableColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = '' ", SqliteEnums.MediaDatabaseLogType.TempTable.ToString() , SqliteEnums.TempTableColumnsNames.FilePath));
                int n = 0;
                // The outer All walks the folders and the inner All walks each folder's fileItems.
                // Both lambdas return true, so every file is visited.
                DtAllFiles.All(x =>
                {
                    // The key is the lower-cased folder; off Windows the folder's real-case path is stored.
                    string sDirectory = QuareRel.Engine.Scanner.NativeMethods.ToLocalPath(FileFunctions.AddBackSlash(x.Key));
                    x.Value.fileItems.All(item =>
                    {
                        DataRow dr = osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                        // The full path is joined from the folder, with its separator added, and
                        // the file name. For example, folder 'c:\photos' and file 'a.jpg' give
                        // 'c:\photos\a.jpg' when ToLocalPath keeps the folder as it is. This
                        // string is what LoadSqliteToDictionary later matches against
                        // ExifInfo.FilePath.
                        dr[SqliteEnums.TempTableColumnsNames.FilePath.ToString()] = Path.Combine(sDirectory , item.FileName);
                        dr[SqliteEnums.TempTableColumnsNames.FileSize.ToString()] = item.FileSize;
                        // Times go through ExtensionMethods.GetSecondsFromDateTimeInDB and are
                        // cast to long, to fit the INTEGER columns that the loader reads back as
                        // seconds.
                        dr[SqliteEnums.TempTableColumnsNames.CreationTime.ToString()] = (long)ExtensionMethods.GetSecondsFromDateTimeInDB(item.CreationTime);
                        dr[SqliteEnums.TempTableColumnsNames.LastWriteTime.ToString()] = (long)ExtensionMethods.GetSecondsFromDateTimeInDB(item.LastWriteTime);
                        osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr); 
                        if(++n > 1000000) osqlDBWriter.UpdateViaDataSet("Temp" , true , true); 
                        return true;
                    });
                    return true;
                });
                // This final call writes the rows still staged after the loops.
                osqlDBWriter.UpdateViaDataSet("TEMP" , true , true);

                eResult = eFuncRetVal.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillBlankDataSetForTableTemp", ex,false);
            }
            return eResult;
        }

        /// <summary>
        /// Loads a set of EXIF ids into TempTable in the TempTableAlbumIdsColumnsNames layout, one
        /// AlbumItemExifId per row, for getExifRecordsFromExifIDs to join against. The layout
        /// applies only when TempTable does not exist yet, which is why that caller passes dropTemp
        /// true. Duplicate ids in the input are staged as separate rows.
        /// </summary>
        public eFuncRetVal FillTempTableWithAlbumIds(IEnumerable<int> exifIds, bool dropTemp = false)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                if (dropTemp)
                {
                    osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
                }
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.TempTable, string.Join(",", Enum.GetValues(typeof(SqliteEnums.TempTableAlbumIdsColumnsNames)).Cast<SqliteEnums.TempTableAlbumIdsColumnsNames>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));

                // An AlbumItemExifId of 0 matches no stored id, so only the empty layout is
                // loaded.
                osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = 0 ", SqliteEnums.MediaDatabaseLogType.TempTable.ToString() , SqliteEnums.TempTableAlbumIdsColumnsNames.AlbumItemExifId ));
                exifIds.All(x =>
                {
                    DataRow dr = osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                    dr[SqliteEnums.TempTableAlbumIdsColumnsNames.AlbumItemExifId.ToString()] = x;
                    osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                    return true;
                });
                osqlDBWriter.UpdateViaDataSet("TempTableAlbumIdsColumnsNames", true , true);

                eResult = eFuncRetVal.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillBlankDataSetForTableTemp", ex, false);
            }
            return eResult;
        }

        /// <summary>
        /// Copies one duplicate-scan entry into a DupImageFileLog row: the key, the EXIF id, the
        /// group number, the two flags as 1 or 0, the match and the folder. The row is filled in
        /// place. If a setter throws, the error is logged and the row keeps what was set before it,
        /// and the caller still adds that row.
        /// </summary>
        private void ConvertImageFileInfoToDataRow(cImageFileInfo imageInfo, ref DataRow dr)
        {
            try
            {
                dr[SqliteEnums.DupImageFileLogColumnsName.Key.ToString()] = imageInfo.key;
                dr[SqliteEnums.DupImageFileLogColumnsName.ExifId.ToString()] = imageInfo.exifInfo.FileExifId;
                dr[SqliteEnums.DupImageFileLogColumnsName.GroupNumber.ToString()] = imageInfo.groupNumber;
                dr[SqliteEnums.DupImageFileLogColumnsName.IsMark.ToString()] = imageInfo.isMark ? 1 : 0;
                dr[SqliteEnums.DupImageFileLogColumnsName.IsLocked.ToString()] = imageInfo.isLocked ? 1 : 0;
                dr[SqliteEnums.DupImageFileLogColumnsName.Match.ToString()] = imageInfo.match;
                // A null folder is stored as null and is not passed to AddBackSlash.
                dr[SqliteEnums.DupImageFileLogColumnsName.FolderPath.ToString()] = imageInfo.folderPath == null ? null : FileFunctions.AddBackSlash(imageInfo.folderPath); // the marking queries compare folders with their end separator

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ConvertImageFileInfoToDataRow", ex,false);
            }
        }

        /// <summary>
        /// Rewrites DupImageFileLog from scratch, with one row per key in keyToInsert taken from
        /// listImageFileInfo. An entry whose EXIF id is below 1 first has its id looked up in
        /// ExifInfo by full path, and the id found is stored back on the entry, so the dictionary
        /// changes as a side effect. A key that is missing from the dictionary throws, and the
        /// outer catch rethrows it before anything reaches UpdateViaDataSet.
        /// </summary>
        public void InsertImageFileLog(IEnumerable<int> keyToInsert, ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            try
            {
                // Dropping first clears every row from the previous run. The table is then
                // recreated from the enum.
                osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.DupImageFileLog.ToString());
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.DupImageFileLog, string.Join(",", Enum.GetValues(typeof(SqliteEnums.DupImageFileLogColumnsName)).Cast<SqliteEnums.DupImageFileLogColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                FillBlankDataSetForTableImageFileLog();

                foreach (int k in keyToInsert)
                {
                    // An id below 1 means the entry has no link to an ExifInfo row yet. The lookup
                    // below puts the path in a quoted literal with single quotes doubled, so
                    // o'neil.jpg is written o''neil.jpg, and a null path becomes the empty
                    // literal.
                    if (listImageFileInfo[k].exifInfo.FileExifId < 1)
                    {
                        // No EXIF ID, so find it
                        string sWhere = string.Format("SELECT {0} FROM {1} WHERE {2} = '{3}'",
                            SqliteEnums.ExifInfoColumnsNames.Id, SqliteEnums.MediaDatabaseLogType.ExifInfo, SqliteEnums.ExifInfoColumnsNames.FilePath, (listImageFileInfo[k].fileItem.FullPath ?? "").Replace("'", "''"));

                        SQLiteDataReader odt = null;
                        try
                        {
                            odt = osqlDBWriter.SelectDataReader(sWhere);
                            // Only the first matching row is read. With no match, the id stays as
                            // it was and the row is still written with it.
                            if (odt.Read())
                            {
                                listImageFileInfo[k].exifInfo.FileExifId = Convert.ToInt32(odt[0].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("InsertImageFileLog", ex,false);
                        }
                        finally
                        {
                            // Closing in finally releases the reader whether or not the read
                            // threw.
                            if (odt != null)
                            {
                                odt.Close();
                            }
                            odt = null;
                        }
                    }

                    // This goes through cGlobalSettings.sqliteLogger's writer, not this instance's
                    // own. The two are the same object only when this instance is the global one.
                    var dr = cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                    ConvertImageFileInfoToDataRow(listImageFileInfo[k], ref dr);
                    cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                }

                // One UpdateViaDataSet call writes all the staged rows after the loop.
                cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet(SqliteEnums.MediaDatabaseLogType.DupImageFileLog.ToString(), true , true);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Turns stored seconds since 1970-01-01 into a DateTime. For example, 0 gives 1970-01-01
        /// 00:00 and 86400 gives 1970-01-02. A value whose date one second earlier falls on
        /// 9999-12-31 decodes to DateTime.MaxValue, the marker the writers store for an unknown
        /// date. If AddSeconds throws because the result leaves DateTime's range, the error is
        /// logged and 1970-01-01 is returned, which IsValidCaptureDate rejects.
        /// </summary>
        public DateTime GetDateValueFromDB(long value)
        {
            DateTime tempCaptureDate = new DateTime(1970, 1, 1);
            {
                try //to handle negative values of seconds
                {
                    // DateTime.MaxValue minus 1970-01-01 is 253402300799.9999999 seconds. As a
                    // double this becomes 253402300800, one second past the last representable
                    // second, and that is the number the writers store. AddSeconds on it would
                    // throw, while one second less lands on 9999-12-31 23:59:59 and matches
                    // MaxValue's date.
                    tempCaptureDate = tempCaptureDate.AddSeconds(value - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempCaptureDate.AddSeconds(value);
                }
                catch (Exception a_err) // the value can be negative of -n so add error handling
                {
                    cGlobalSettings.oLogger.WriteLogException("GetDateValueFromDB" , a_err, false);
                }
            }
            return tempCaptureDate;
        }

        /// <summary>
        /// Rejects any time on 1970-01-01. Every stored value from 0 up to 86399 lands on that day,
        /// and so does a failed GetDateValueFromDB decode. For example, a stored 3600 decodes to
        /// 01:00 on that day and is rejected, while 86400 passes.
        /// </summary>
        public bool IsValidCaptureDate(DateTime capDateTime)
        {
            DateTime tempCaptureDate = new DateTime(1970, 1, 1);
            if (capDateTime.Date == tempCaptureDate.Date)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Replaces a date that falls on 1970-01-01 with the last write time of the file at path s,
        /// read from disk; any other date comes back unchanged. If reading LastWriteTime throws
        /// after the FileInfo was created, the file's creation time is used instead. If the
        /// FileInfo constructor itself throws, the original date is returned.
        /// </summary>
        private DateTime ReplaceIncorrectDateTime(DateTime capDateTime , string s)
        {
            FileInfo fileInfo = null;
            try
            {
                if (capDateTime.Date == new DateTime(1970, 1, 1))
                {
                    // For the bad photos in 19700101
                    fileInfo = new FileInfo(s);
                    var timeFileLastWrite = fileInfo.LastWriteTime;
                    capDateTime = fileInfo.LastWriteTime;
                }
            }
            catch (Exception)
            {
                if (fileInfo != null)
                {
                    capDateTime = fileInfo.CreationTime;
                }
            }
            finally
            {
                if (fileInfo != null) fileInfo = null;
            }

            return capDateTime;
        }

        /// <summary>
        /// Builds the in-memory file list for a scan from TempTable left-joined to ExifInfo on the
        /// path. Each TempTable row gets a new key counting up from 1, carrying the disk facts from
        /// TempTable and, where ExifInfo has the path, the stored id and EXIF data. An entry is
        /// flagged bFileModified when its stored size or last-write seconds differ from the scan's.
        /// Entries under the same keys are overwritten, and errors are logged, not thrown.
        /// </summary>
        public void LoadSqliteToDictionary(bool bGetIdsOnly, 
            ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo, 
            ref ConcurrentDictionary<string, int> MediaFilePathToFileId)
        {
            Stopwatch stopWatch = null;
            SQLiteDataReader dt = null;
            try
            {
                // When the global logger is missing it is created and initialised here, and the
                // query below runs on that global instance, not on this one.
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                stopWatch = new Stopwatch();
                // The SELECT lists all ExifInfo columns first and then TempTable's. ExifInfo's
                // columns therefore keep their own positions, and TempTable's columns start at the
                // ordinal equal to the number of ExifInfo columns.
                string selectStr = string.Format("SELECT {3},{4} FROM {0} LEFT OUTER JOIN {1} ON {0}.{2} = {1}.{2}"
                    , SqliteEnums.MediaDatabaseLogType.TempTable
                    , SqliteEnums.MediaDatabaseLogType.ExifInfo
                    , SqliteEnums.TempTableColumnsNames.FilePath
                    , string.Join(",", Enum.GetValues(typeof(SqliteEnums.ExifInfoColumnsNames)).Cast<SqliteEnums.ExifInfoColumnsNames>().Select(x => SqliteEnums.MediaDatabaseLogType.ExifInfo + "." + x.ToString()).ToArray())
                    , string.Join(",", Enum.GetValues(typeof(SqliteEnums.TempTableColumnsNames)).Cast<SqliteEnums.TempTableColumnsNames>().Select(x => SqliteEnums.MediaDatabaseLogType.TempTable + "." + x.ToString()).ToArray())
                   );

                int colExifInfo = Enum.GetNames(typeof(SqliteEnums.TempTableColumnsNames)).Length;
                // The number of ExifInfo columns is also the reader ordinal of TempTable.FilePath;
                // the ordinals at +1, +2 and +3 hold its size, creation time and last write time.
                int colExifInfoColumnsMax = Enum.GetNames(typeof(SqliteEnums.ExifInfoColumnsNames)).Length;

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);

                // A null reader returns at once and leaves both dictionaries as they were.
                if (dt == null)
                {
                    return;
                }

                cGlobalSettings.oLogger.WriteLogVerbose("TimePoint 00 (0)", new object[1] { TimeSpanExtensionMethods.GetTimeSpanEx(stopWatch) });

                stopWatch.Reset(); stopWatch.Start();
                int intGarbageCollect = 0;
                int rowcount = 0;
                if (dt.HasRows)
                {
                    while (dt.Read())
                    {
                        // The path comes from TempTable, so it is present even when the LEFT JOIN
                        // found no ExifInfo row.
                        var filePath = dt.GetString(colExifInfoColumnsMax);
                        // The row counter is pre-incremented here, so the path map and the
                        // dictionary keys below share the same key, starting at 1.
                        MediaFilePathToFileId.TryAdd(filePath, ++rowcount);

                        int keyValue = rowcount;
                        // Indexing with [] replaces any entry already stored under this key
                        // instead of failing.
                        listImageFileInfo[keyValue] = new cImageFileInfo();
                        listImageFileInfo[keyValue].fileItem = new cFileItem() { FullPath = filePath, FileName = Path.GetFileName(filePath), FileExt = Path.GetExtension(filePath) };
                        listImageFileInfo[keyValue].fileItem.FileSize = dt.GetInt64(colExifInfoColumnsMax + 1);
                        listImageFileInfo[keyValue].fileItem.CreationTime = GetDateValueFromDB(dt.GetInt64(colExifInfoColumnsMax + 2));
                        listImageFileInfo[keyValue].fileItem.LastWriteTime = GetDateValueFromDB(dt.GetInt64(colExifInfoColumnsMax + 3));
                        // A last write time on 1970-01-01 is replaced from the file on disk before
                        // the comparison below, so such a file is compared using its real time.
                        listImageFileInfo[keyValue].fileItem.LastWriteTime = ReplaceIncorrectDateTime(listImageFileInfo[keyValue].fileItem.LastWriteTime, filePath);
                        listImageFileInfo[keyValue].bCalcCRC = false;
                        // Column 1 is ExifInfo.FilePath, which the LEFT JOIN leaves null when the
                        // path has no ExifInfo row.
                        if (dt.IsDBNull(1))
                        {
                            // should not happen as all data has been updated into DB
                            listImageFileInfo[keyValue].bFileFoundInDb = false;
                            listImageFileInfo[keyValue].bFileModified = false;
                        }
                        else
                        {
                            listImageFileInfo[keyValue].bFileFoundInDb = true;
                            listImageFileInfo[keyValue].bFileModified = false;
                            // With bGetIdsOnly, only the stored id is copied and no modification
                            // check is made.
                            if (bGetIdsOnly)
                            {
                                listImageFileInfo[keyValue].exifInfo.FileExifId = dt.GetInt32(0);

                            }
                            else
                            {
                                // The CRC is read from column 16 before any check, so even an
                                // entry later flagged as modified keeps it.
                                listImageFileInfo[keyValue].CRC = Convert.ToInt32(dt.GetValue(16));
                                listImageFileInfo[keyValue].exifInfo = new cExifInfo();
                                listImageFileInfo[keyValue].exifInfo.FileExifId = dt.GetInt32(0);

                                // A size change alone flags the file as modified, and the rest of
                                // the stored EXIF is not read.
                                if (listImageFileInfo[keyValue].fileItem.FileSize != dt.GetInt64(5))
                                {
                                    listImageFileInfo[keyValue].bFileModified = true;
                                }
                                else
                                {
                                    DateTime tempLastWriteDate = new DateTime(1970, 1, 1);
                                    long dtLastWriteTime = dt.GetInt64(4);
                                    tempLastWriteDate = tempLastWriteDate.AddSeconds(dtLastWriteTime - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempLastWriteDate.AddSeconds(dtLastWriteTime);
                                    long fileLastWriteTime = 0L;
                                    // An unknown time (MinValue or MaxValue) becomes 253402300800
                                    // seconds, the same sentinel the writers store, so an unknown
                                    // time on both sides counts as unchanged. Any other time is
                                    // truncated to whole seconds; for example, 2020-01-01
                                    // 00:00:00.7 becomes 1577836800.
                                    if (listImageFileInfo[keyValue].fileItem.LastWriteTime == DateTime.MinValue || listImageFileInfo[keyValue].fileItem.LastWriteTime == DateTime.MaxValue)
                                    {
                                        fileLastWriteTime = (long)DateTime.MaxValue.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                                    }
                                    else
                                    {
                                        fileLastWriteTime = (long)listImageFileInfo[keyValue].fileItem.LastWriteTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                                    }

                                    // An exact match to the second is required here. For example,
                                    // a stored 1577836800 and a file time of 2020-01-01 00:00:01
                                    // flag the file as modified.
                                    if (fileLastWriteTime != dtLastWriteTime)
                                    {
                                        listImageFileInfo[keyValue].bFileModified = true;
                                    }
                                    else
                                    {
                                        // Only an unchanged file has its stored EXIF fields copied
                                        // into the new cExifInfo.
                                        listImageFileInfo[keyValue].exifInfo.FileSize = dt.GetInt64(5);
                                        listImageFileInfo[keyValue].exifInfo.latitudeDegree = dt.GetDouble(6);
                                        listImageFileInfo[keyValue].exifInfo.longitudeDegree = dt.GetDouble(7);
                                        listImageFileInfo[keyValue].exifInfo.Orientation = Convert.ToString(dt.GetValue(12));
                                        listImageFileInfo[keyValue].exifInfo.ImageDimension = new System.Drawing.Size(dt.GetInt32(8), dt.GetInt32(9));
                                        listImageFileInfo[keyValue].exifInfo.HorizontalResolution = dt.GetFloat(10);
                                        listImageFileInfo[keyValue].exifInfo.VerticalResolution = dt.GetFloat(11);

                                        listImageFileInfo[keyValue].exifInfo.CameraModel = Convert.ToString(dt.GetValue(13));
                                        listImageFileInfo[keyValue].exifInfo.CameraMaker = Convert.ToString(dt.GetValue(14));
                                        listImageFileInfo[keyValue].exifInfo.ISOSpeedRating = Convert.ToString(dt.GetValue(15));

                                        DateTime tempCaptureDate = new DateTime(1970, 1, 1);
                                        // Here the unknown-date sentinel decodes to MinValue
                                        // rather than MaxValue, and the next step also turns a
                                        // 1970-01-01 date into MinValue, so MinValue alone means
                                        // there is no capture date.
                                        tempCaptureDate = tempCaptureDate.AddSeconds(dt.GetInt64(2) - 1L).Date == DateTime.MaxValue.Date ? DateTime.MinValue : tempCaptureDate.AddSeconds(dt.GetInt64(2));
                                        if (!IsValidCaptureDate(tempCaptureDate))
                                        {
                                            listImageFileInfo[keyValue].exifInfo.CaptureDate = DateTime.MinValue;
                                        }
                                        else
                                        {
                                            listImageFileInfo[keyValue].exifInfo.CaptureDate = tempCaptureDate;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                dt.Close();
                dt.Dispose();
                intGarbageCollect++;
                if (intGarbageCollect > 10000) { GC.Collect(); intGarbageCollect = 0; }
                cGlobalSettings.oLogger.WriteLogVerbose("TimePoint 99 SELECT DONE ({0})", new object[1] { TimeSpanExtensionMethods.GetTimeSpanEx(stopWatch) });
            }
            catch (Exception a_err)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqliteToDictionary", a_err, false);
            }
            finally
            {
                if (dt != null) dt = null;
                // GC.Collect runs on every exit, after success and failure alike.
                GC.Collect();
            }
        }

        /// <summary>
        /// Rebuilds both dictionaries from the organize history. Each OrganizeHistory row that has
        /// a DestinationFile, has ExcludeOrganize 0 and IsAlreadyOrganized other than 2, and
        /// belongs to a scan that was not reverted, is joined to its ExifInfo row. If its
        /// destination file still exists, the row is loaded under a new key counting up from 1.
        /// bRefreshData re-reads last write times that fall on 1970-01-01 from disk. Errors are
        /// logged, and the dictionaries keep what was filled before the error.
        /// </summary>
        public void LoadOrganizedToDictionary(ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo,
            ref ConcurrentDictionary<string, int> MediaFilePathToFileId ,bool bRefreshData , int ScanId = 0)            
        {
            Stopwatch stopWatch = null;
            SQLiteDataReader dt = null;
            int intGarbageCollect = 0;
            List<int> list = null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }

                stopWatch = new Stopwatch();
                string selectStr = "";
                list = new List<int>();
                // These are the ScanHistory ids marked as reverted; rows from those scans are
                // skipped below.
                list = GetRevertedScanIds();
                // ExifInfo's columns come first at their own positions, and OrganizeHistory's
                // columns follow from the ordinal equal to the number of ExifInfo columns. The
                // ORDER BY on ScanId makes earlier scans take the lower keys.
                selectStr = string.Format("SELECT {4},{5} " +
                                "FROM {0} INNER JOIN {1} ON {0}.{2} = {1}.{3}" +
                                " WHERE {6} AND {0}.{7} = 0 AND {0}.{8} <> {9} ORDER BY {0}.{10}",
                    SqliteEnums.MediaDatabaseLogType.OrganizeHistory,
                    SqliteEnums.MediaDatabaseLogType.ExifInfo,
                    SqliteEnums.OrganizeHistoryColumnNames.FileExifId,
                    SqliteEnums.ExifInfoColumnsNames.Id,
                    string.Join(",", Enum.GetValues(typeof(SqliteEnums.ExifInfoColumnsNames)).Cast<SqliteEnums.ExifInfoColumnsNames>().Select(x => SqliteEnums.MediaDatabaseLogType.ExifInfo + "." + x.ToString()).ToArray()),
                    string.Join(",", Enum.GetValues(typeof(SqliteEnums.OrganizeHistoryColumnNames)).Cast<SqliteEnums.OrganizeHistoryColumnNames>().Select(x => SqliteEnums.MediaDatabaseLogType.OrganizeHistory + "." + x.ToString()).ToArray()),
                    string.Format("{0} IS NOT NULL", SqliteEnums.OrganizeHistoryColumnNames.DestinationFile),
                    SqliteEnums.OrganizeHistoryColumnNames.ExcludeOrganize.ToString(),
                    SqliteEnums.OrganizeHistoryColumnNames.IsAlreadyOrganized,
                    2,
                    SqliteEnums.OrganizeHistoryColumnNames.ScanId
                    );

                // Both dictionaries are emptied before reading, so the keys given below start
                // again at 1.
                listImageFileInfo.Clear();
                MediaFilePathToFileId.Clear();

                int colExifInfo = Enum.GetNames(typeof(SqliteEnums.TempTableColumnsNames)).Length;
                int colExifInfoColumnsMax = Enum.GetNames(typeof(SqliteEnums.ExifInfoColumnsNames)).Length;

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                cGlobalSettings.oLogger.WriteLogVerbose("TimePoint 00 (0)", new object[1] { TimeSpanExtensionMethods.GetTimeSpanEx(stopWatch) });

                stopWatch.Reset(); stopWatch.Start();

                int intRowCount = 0;

                // With both maps just cleared, the counter starts at 0.
                if (listImageFileInfo.Count > 0)
                {
                    intRowCount = listImageFileInfo.Keys.Last();
                }
                else
                {
                    intRowCount = MediaFilePathToFileId.Count;
                }

                
                cImageFileInfo outValue = null;
                int out2Val = 0;
                foreach (KeyValuePair<int, cImageFileInfo> imgInfo in listImageFileInfo)
                {
                    if (!System.IO.File.Exists(imgInfo.Value.fileItem.FullPath))
                    {
                        listImageFileInfo.TryRemove(imgInfo.Key, out outValue);
                        MediaFilePathToFileId.TryRemove(imgInfo.Value.fileItem.FullPath, out out2Val);
                    }
                }
                if (dt.HasRows)
                {
                    while (dt.Read())
                    {
                        intGarbageCollect++;
                        // Offset 4 past the ExifInfo columns holds the path the file was organized
                        // to. That destination, not the source, becomes the entry's FullPath and
                        // its key in MediaFilePathToFileId.
                        var filePath = dt.GetString(colExifInfoColumnsMax + 4);
                        // A destination that no longer exists on disk is skipped, and so is a row
                        // from a reverted scan, and a later run's row for a photo already loaded.
                        if (File.Exists(filePath) && !MediaFilePathToFileId.ContainsKey(filePath))
                        if (!list.Contains(dt.GetInt32(colExifInfoColumnsMax+ 1)))
                        {
                            // The assignment inside the call increments intRowCount first, so the
                            // path map and the entry share the same key; for example, the first
                            // kept row gets key 1.
                            MediaFilePathToFileId.TryAdd(filePath, intRowCount = intRowCount + 1);

                            int keyValue = intRowCount;
                            listImageFileInfo[keyValue] = new cImageFileInfo();
                            listImageFileInfo[keyValue].key = keyValue;
                            listImageFileInfo[keyValue].fileItem = new cFileItem() { FullPath = filePath, FileName = Path.GetFileName(filePath), FileExt = Path.GetExtension(filePath) };
                            // DirectoryPath and FileName come from OrganizeHistory's offset 3,
                            // while fileItem and folderPath describe the destination at offset 4.
                            listImageFileInfo[keyValue].DirectoryPath = Path.GetDirectoryName(dt.GetString(colExifInfoColumnsMax + 3));
                            // ItemScanId is the same offset-1 value that was tested against the
                            // reverted-scan list above.
                            listImageFileInfo[keyValue].ItemScanId = dt.GetInt32(colExifInfoColumnsMax + 1);
                            listImageFileInfo[keyValue].FileName = Path.GetFileName(dt.GetString(colExifInfoColumnsMax + 3));
                            // The number at offset 9 is cast to cEnums.BackupStatus by its value.
                            listImageFileInfo[keyValue].ItemBackupStatus = (cEnums.BackupStatus)Convert.ToInt32(dt.GetValue(colExifInfoColumnsMax + 9));
                            // folderPath is the destination's folder with trailing white space
                            // trimmed.
                            listImageFileInfo[keyValue].folderPath = Path.GetDirectoryName(filePath).TrimEnd();

                            // Size and last write time are taken from ExifInfo columns 5 and 4
                            // only when they are not null; otherwise the new fileItem keeps its
                            // defaults.
                            if (!dt.IsDBNull(5))
                            {
                                listImageFileInfo[keyValue].fileItem.FileSize = dt.GetInt64(5);
                            }

                            if (!dt.IsDBNull(4))
                            {
                                listImageFileInfo[keyValue].fileItem.LastWriteTime = GetDateValueFromDB(dt.GetInt64(4));
                            }

                            // Only a refresh re-reads a 1970-01-01 time from disk. Without it, the
                            // stored time is used as it is.
                            if (bRefreshData)
                            {
                                listImageFileInfo[keyValue].fileItem.LastWriteTime = ReplaceIncorrectDateTime(listImageFileInfo[keyValue].fileItem.LastWriteTime, filePath);
                            }

                            if (dt.IsDBNull(1))
                            {
                                // should not happen as all data has been updated into DB
                                listImageFileInfo[keyValue].bFileFoundInDb = false;
                                listImageFileInfo[keyValue].bFileModified = false;
                            }
                            else
                            {
                                listImageFileInfo[keyValue].bFileFoundInDb = true;
                                listImageFileInfo[keyValue].bFileModified = false;

                                listImageFileInfo[keyValue].CRC = Convert.ToInt32(dt.GetValue(16));
                                listImageFileInfo[keyValue].exifInfo = new cExifInfo();
                                listImageFileInfo[keyValue].exifInfo.FileExifId = dt.GetInt32(0);


                                // A size mismatch flags the entry as modified and as not found in
                                // the database, so its stored EXIF is not copied.
                                if (listImageFileInfo[keyValue].fileItem.FileSize != dt.GetInt64(5))
                                {
                                    listImageFileInfo[keyValue].bFileModified = true;
                                    listImageFileInfo[keyValue].bFileFoundInDb = false;
                                }
                                else
                                {
                                    DateTime tempLastWriteDate = new DateTime(1970, 1, 1);
                                    long dtLastWriteTime = dt.GetInt64(4);
                                    // The stored time is decoded with the same sentinel rule as
                                    // GetDateValueFromDB, so an unknown time compares as
                                    // 9999-12-31.
                                    tempLastWriteDate = tempLastWriteDate.AddSeconds(dtLastWriteTime - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempLastWriteDate.AddSeconds(dtLastWriteTime);

                                    // date comparison not precise up to seconds
                                    if (listImageFileInfo[keyValue].fileItem.LastWriteTime.Date != tempLastWriteDate.Date)
                                    {
                                        listImageFileInfo[keyValue].bFileModified = true;
                                        listImageFileInfo[keyValue].bFileFoundInDb = false;
                                    }
                                    else
                                    {
                                        listImageFileInfo[keyValue].exifInfo.FileSize = dt.GetInt64(5);
                                        listImageFileInfo[keyValue].exifInfo.latitudeDegree = dt.GetDouble(6);
                                        listImageFileInfo[keyValue].exifInfo.longitudeDegree = dt.GetDouble(7);
                                        listImageFileInfo[keyValue].exifInfo.Orientation = Convert.ToString(dt.GetValue(12));
                                        listImageFileInfo[keyValue].exifInfo.ImageDimension = new System.Drawing.Size(dt.GetInt32(8), dt.GetInt32(9));
                                        listImageFileInfo[keyValue].exifInfo.HorizontalResolution = dt.GetFloat(10);
                                        listImageFileInfo[keyValue].exifInfo.VerticalResolution = dt.GetFloat(11);

                                        // Camera model, maker, ISO and, below, the capture date
                                        // are read from OrganizeHistory's columns at offsets 15 to
                                        // 18, not from ExifInfo's.
                                        listImageFileInfo[keyValue].exifInfo.CameraModel = Convert.ToString(dt.GetValue(colExifInfoColumnsMax + 15));
                                        listImageFileInfo[keyValue].exifInfo.CameraMaker = Convert.ToString(dt.GetValue(colExifInfoColumnsMax + 16));
                                        listImageFileInfo[keyValue].exifInfo.ISOSpeedRating = Convert.ToString(dt.GetValue(colExifInfoColumnsMax + 17));

                                        DateTime tempCaptureDate = new DateTime(1970, 1, 1);
                                        long dtCaptureDate = dt.GetInt64(colExifInfoColumnsMax + 18);

                                        // The sentinel becomes MinValue, and so does a 1970-01-01
                                        // date in the next step, so MinValue means there is no
                                        // capture date.
                                        tempCaptureDate = tempCaptureDate.AddSeconds(dtCaptureDate - 1L).Date == DateTime.MaxValue.Date ? DateTime.MinValue : tempCaptureDate.AddSeconds(dtCaptureDate);

                                        if (!IsValidCaptureDate(tempCaptureDate))
                                        {
                                            tempCaptureDate = DateTime.MinValue;
                                        }
                                        listImageFileInfo[keyValue].exifInfo.CaptureDate = tempCaptureDate;
                                    }
                                }
                            }
                        }

                    }
                }
                dt.Close();
                dt.Dispose();

                if (intGarbageCollect > 10000) { GC.Collect(); intGarbageCollect = 0; }
                cGlobalSettings.oLogger.WriteLogVerbose("LoadingData END ({0})", new object[1] { TimeSpanExtensionMethods.GetTimeSpanEx(stopWatch) });
            }
            catch (Exception a_err)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadingData ERROR", a_err, false);                
            }
            finally
            {
                if (dt != null) dt = null;
                if (stopWatch != null) stopWatch = null;
                GC.Collect();

                if (list != null)
                {
                    list.Clear();
                }
                list = null;
            }
        }

        /// <summary>
        /// Fills EXIF data and hashes into entries that a scan has already created. Every ExifInfo
        /// row is read with the current hash table left-joined, and each row whose path is in
        /// cGlobalSettings.MediaFilePathToFileId updates the entry under that key. Those entries
        /// must already exist with a fileItem, because they are indexed directly; a mapped key
        /// missing from listImageFileInfo throws, and the catch ends the whole load. Errors are
        /// logged, not thrown.
        /// </summary>
        public void LoadSqliteToDictionary(bool bGetIdsOnly, ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            int intGarbageCollect = 0;
            SQLiteDataReader dt = null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                Stopwatch stopWatch = new Stopwatch();
                string selectStr = "";

                string strHashTable = "";
                // The table is chosen the same way as in ReturnTableNameOnBaseOfCurrentAlgo: the
                // member named by the image size when similar matching is on and that size matches
                // a member, and HashTable_80 otherwise.
                if (cGlobalSettings.isSimilarMatchChecked && Enum.IsDefined(typeof(SqliteEnums.MediaDatabaseLogType), cGlobalSettings.ImageResize))
                {
                    strHashTable = ((SqliteEnums.MediaDatabaseLogType)cGlobalSettings.ImageResize).ToString();
                }
                else
                {
                    strHashTable = SqliteEnums.MediaDatabaseLogType.HashTable_80.ToString();
                }
                
                // ExifInfo's columns keep their positions (0 Id, 1 FilePath, 2 capture date, and
                // so on) and the hash value comes after them. The LEFT JOIN keeps files that have
                // no hash row.
                selectStr = string.Format("SELECT {0},{1}.hashValue FROM ExifInfo LEFT OUTER JOIN {1} ON ExifInfo.Id = {1}.FileExifID"
                    , string.Join(",", Enum.GetValues(typeof(SqliteEnums.ExifInfoColumnsNames)).Cast<SqliteEnums.ExifInfoColumnsNames>().Select(x => SqliteEnums.MediaDatabaseLogType.ExifInfo + "." + x.ToString()).ToArray())
                    , strHashTable
                   );

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);

                stopWatch.Reset(); stopWatch.Start();
                while (dt.Read())
                {
                    var filePath = dt.GetString(1);
                    // Rows for files that are not in this scan's path map are passed over.
                    if (cGlobalSettings.MediaFilePathToFileId.ContainsKey(filePath))
                    {
                        int keyValue = cGlobalSettings.MediaFilePathToFileId[filePath];
                        // FullPath is overwritten with the path as ExifInfo stores it.
                        listImageFileInfo[keyValue].fileItem.FullPath = filePath;
                        if (bGetIdsOnly)
                        {
                            listImageFileInfo[keyValue].exifInfo.FileExifId = dt.GetInt32(0);
                        }
                        else
                        {
                            listImageFileInfo[keyValue].exifInfo = new cExifInfo();
                            listImageFileInfo[keyValue].exifInfo.FileExifId = dt.GetInt32(0);

                            // A size mismatch, or a last write time on a different day, sets
                            // bFileModified and continues. Such an entry keeps a new cExifInfo
                            // holding only its id, with no hash and without the capture-date step
                            // at the end.
                            if (listImageFileInfo[keyValue].fileItem.FileSize != dt.GetInt64(5))
                            {
                                listImageFileInfo[keyValue].bFileModified = true;
                                continue;
                            }
                            else
                            {
                                DateTime tempLastWriteDate = new DateTime(1970, 1, 1);
                                long dtLastWriteTime = dt.GetInt64(4);
                                // A stored sentinel (MaxValue - 1970-01-01 in seconds) decodes to
                                // MaxValue, as the writers store an unknown date.
                                tempLastWriteDate = tempLastWriteDate.AddSeconds(dtLastWriteTime - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempLastWriteDate.AddSeconds(dtLastWriteTime);
                                if (listImageFileInfo[keyValue].fileItem.LastWriteTime.Date != tempLastWriteDate.Date)
                                {
                                    listImageFileInfo[keyValue].bFileModified = true;
                                    continue;
                                }
                                else
                                {
                                    listImageFileInfo[keyValue].exifInfo.FileSize = dt.GetInt64(5);
                                    listImageFileInfo[keyValue].exifInfo.latitudeDegree = dt.GetDouble(6);
                                    listImageFileInfo[keyValue].exifInfo.longitudeDegree = dt.GetDouble(7);
                                    listImageFileInfo[keyValue].exifInfo.Orientation = Convert.ToString(dt.GetValue(12));
                                    listImageFileInfo[keyValue].exifInfo.ImageDimension = new System.Drawing.Size(dt.GetInt32(8), dt.GetInt32(9));
                                    listImageFileInfo[keyValue].exifInfo.HorizontalResolution = dt.GetFloat(10);
                                    listImageFileInfo[keyValue].exifInfo.VerticalResolution = dt.GetFloat(11);
                                    DateTime tempCaptureDate = new DateTime(1970, 1, 1);
                                    long dtCaptureDate = dt.GetInt64(2);
                                    tempCaptureDate = tempCaptureDate.AddSeconds(dtCaptureDate - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempCaptureDate.AddSeconds(dtCaptureDate);

                                    // An unknown capture date takes the dateModified of the
                                    // cExifInfo just created here. The step after this block then
                                    // sets the capture date again.
                                    if (tempCaptureDate == DateTime.MaxValue)
                                    {
                                        listImageFileInfo[keyValue].exifInfo.CaptureDate = listImageFileInfo[keyValue].exifInfo.dateModified;
                                    }
                                    else
                                    {
                                        listImageFileInfo[keyValue].exifInfo.CaptureDate = tempCaptureDate;
                                    }
                                    // The hash column is DBNull when the LEFT JOIN found no row in
                                    // the hash table, and in that case bHashFoundInDB is left as
                                    // it was.
                                    object hash = dt[SqliteEnums.HashTableColumnsNames.FileHash.ToString()];
                                    if ( hash != null && hash.GetType() != typeof(DBNull) )
                                    {
                                        byte[] arrayhash = (byte[])hash;
                                        ConvertByteArrayToLongArray(keyValue, ref arrayhash , ref listImageFileInfo);
                                        arrayhash = null;                                            
                                        listImageFileInfo[keyValue].bHashFoundInDB = true;
                                    }
                                }
                            }
                        }

                        // Runs for every matched row that was not skipped, including with
                        // bGetIdsOnly, and overrides the capture date chosen above. An unknown
                        // stored date (the sentinel) or MinValue falls back to the file's last
                        // write time from the scan; any other stored date is used as it is.
                        DateTime dateAsFileName = new DateTime(1970, 1, 1);
                        long dt2 = dt.GetInt64(2);
                        dateAsFileName = dateAsFileName.AddSeconds(dt2 - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : dateAsFileName.AddSeconds(dt2);
                        
                        if (dateAsFileName == DateTime.MaxValue || dateAsFileName == DateTime.MinValue)
                        {
                            listImageFileInfo[keyValue].exifInfo.CaptureDate = listImageFileInfo[keyValue].fileItem.LastWriteTime;
                        }else
                        {
                            listImageFileInfo[keyValue].exifInfo.CaptureDate = dateAsFileName;
                        }
                        intGarbageCollect++;
                    }
                }
                dt.Close();
                dt.Dispose();
                if (intGarbageCollect > 10000) { GC.Collect(); intGarbageCollect = 0; }
            }
            catch (Exception a_err)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqliteToDictionary", a_err, false);
            }
            finally
            {
                if (dt != null) dt = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Packs a stored hash blob into the entry's ulong array, eight bytes per element in the
        /// byte order BitConverter uses on this machine, and then clears byteHash. For example, 32
        /// bytes give len 4, with reads at offsets 0, 8, 16 and 24. Each read needs eight bytes
        /// from its offset, so the blob length must be a multiple of eight. Any other length makes
        /// the last read throw; the error is logged and byteHash stays as it was.
        /// </summary>
        public static void ConvertByteArrayToLongArray(int index, ref byte[] arr, ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            try
            {
                int len = (arr.Length + 7) / 8;
                listImageFileInfo[index].hash = new ulong[len];
                int j = 0;
                int i = 0;
                while (j < len)
                {
                    listImageFileInfo[index].hash[j] = BitConverter.ToUInt64(arr, i);
                    j++;
                    i += 8;
                }
                listImageFileInfo[index].byteHash = null;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ConvertByteArrayToLongArray" , ex, false);
            }
        }

        /// <summary>
        /// Returns one entry per requested EXIF id whose organized destination file still exists,
        /// built from ExifInfo and OrganizeHistory. The ids are first written to a fresh TempTable,
        /// and the query joins ExifInfo to OrganizeHistory and to TempTable so that only the
        /// requested ids come back. Returns null when the query gives no rows or anything throws,
        /// and an empty list when rows came back but none passed the checks.
        /// </summary>
        public List<cImageFileInfo> getExifRecordsFromExifIDs(IEnumerable<int> exifIDs , Dictionary<string, int> listFavorite,IEnumerable<int> existingExifIds = null, bool ShowCheckBoxes = false)
        {
            SQLiteDataReader dtReader = null;
            List<cImageFileInfo> outList = null;
            List<int> logInfo = null;
            try
            {

                // dropTemp true gives TempTable the id layout even when a scan left it in the path
                // layout.
                FillTempTableWithAlbumIds(exifIDs , true);

                string selectQuery = string.Format("SELECT {6}.{0},{6}.{1},{6}.{2},{6}.{3},{6}.{4},{7}.{5} FROM {6} INNER JOIN {7} ON {6}.{1} = {7}.{8} INNER JOIN {9} ON {6}.{1} = {9}.{10}"
                    , SqliteEnums.ExifInfoColumnsNames.FilePath.ToString()
                    , SqliteEnums.ExifInfoColumnsNames.Id
                    , SqliteEnums.ExifInfoColumnsNames.CaptureDate
                    , SqliteEnums.ExifInfoColumnsNames.LastWriteTime
                    , SqliteEnums.ExifInfoColumnsNames.FileSize
                    , SqliteEnums.OrganizeHistoryColumnNames.DestinationFile
                    , SqliteEnums.MediaDatabaseLogType.ExifInfo
                    , SqliteEnums.MediaDatabaseLogType.OrganizeHistory
                    , SqliteEnums.OrganizeHistoryColumnNames.FileExifId
                    , SqliteEnums.MediaDatabaseLogType.TempTable
                    , SqliteEnums.TempTableAlbumIdsColumnsNames.AlbumItemExifId
                    );
                dtReader = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectQuery);

                if (dtReader.HasRows)
                {
                    outList = new List<cImageFileInfo>();
                    logInfo = new List<int>();
                    while (dtReader.Read())
                    {
                        var imageFileInfo = new cImageFileInfo();
                        var filePath = Convert.ToString(dtReader[SqliteEnums.OrganizeHistoryColumnNames.DestinationFile.ToString()]);

                        var flag = Convert.ToInt32(dtReader[SqliteEnums.ExifInfoColumnsNames.Id.ToString()]);
                        // Rows with an empty destination, or one no longer on disk, are skipped; a
                        // null DestinationFile becomes '' through Convert.ToString.
                        if (exifIDs.Contains(flag) && filePath != "" && File.Exists(filePath))
                        {
                            var tempLastWriteDate = new DateTime(1970, 1, 1);
                            long dtLastWriteTime = Convert.ToInt64(dtReader[SqliteEnums.ExifInfoColumnsNames.LastWriteTime.ToString()]);

                            tempLastWriteDate = tempLastWriteDate.AddSeconds(dtLastWriteTime - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempLastWriteDate.AddSeconds(dtLastWriteTime);

                            var tempCaptureDate = new DateTime(1970, 1, 1);
                            long dtCaptureDate = dtReader.GetInt64((int)SqliteEnums.ExifInfoColumnsNames.CaptureDate);
                            tempCaptureDate = tempCaptureDate.AddSeconds(dtCaptureDate - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempCaptureDate.AddSeconds(dtCaptureDate);

                            // logInfo holds the ids already returned, so when several history rows
                            // share an id, the first one that passes the checks wins.
                            if (!logInfo.Contains(flag)) 
                            {
                                logInfo.Add(flag);
                                imageFileInfo.fileItem = new cFileItem() { FullPath = filePath };
                                imageFileInfo.fileItem.FileName = Path.GetFileName(filePath);
                                imageFileInfo.exifInfo = new cExifInfo();
                                imageFileInfo.key = imageFileInfo.exifInfo.FileExifId = flag;
                                imageFileInfo.fileItem.FileName = Path.GetFileName(filePath);
                                // Favorite status is looked up by the destination path, and a null
                                // listFavorite means there are no favorites.
                                imageFileInfo.isFavorite = listFavorite==null? false:listFavorite.ContainsKey(filePath);
                                imageFileInfo.groupNumber = 1;
                                imageFileInfo.isLocked = false;
                                // An unknown capture date, either the sentinel decoded to MaxValue
                                // or MinValue, is replaced with the stored last write time.
                                imageFileInfo.exifInfo.CaptureDate = tempCaptureDate == DateTime.MaxValue || tempCaptureDate == DateTime.MinValue ? tempLastWriteDate : tempCaptureDate;
                                imageFileInfo.fileItem.LastWriteTime = tempLastWriteDate;
                                imageFileInfo.fileItem.FileSize = Convert.ToInt64(dtReader[SqliteEnums.ExifInfoColumnsNames.FileSize.ToString()]);
                                // isLocked is set only when existingExifIds is given and
                                // ShowCheckBoxes is true, and only for ids already in that set.
                                if (existingExifIds != null)
                                {
                                    if (ShowCheckBoxes)
                                    {
                                        if (existingExifIds.Contains(flag))
                                        {
                                            imageFileInfo.isLocked = true;
                                        }
                                    }
                                }

                                outList.Add(imageFileInfo);
                            }                                
                        }
                    }
                }
                dtReader.Close();
                dtReader.Dispose();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("getExifRecordsFromExifIDs", ex, false);
                return null;
            }
            finally
            {
                if (logInfo != null)
                {
                    logInfo.Clear();
                }
                logInfo = null;
            }

            return outList;
        }

        /// <summary>
        /// Lists, as revert items, the organize-history entries of scans whose DestinationFolder
        /// equals the given folder, excluding rows with IsAlreadyOrganized 2 and rows whose
        /// destination file is gone. Rows are sorted by ScanHistory's OrganizeCopied and then
        /// OrganizeMoved, both descending, and then by source path. Errors are logged, and whatever
        /// was gathered before the error is returned.
        /// </summary>
        public List<cRevertFileInfo> GetRevertDataFromDB(string Organizedpaths)
        {
            SQLiteDataReader dt = null;
            List<string> existingPaths = null;
            List<cRevertFileInfo> listRevertFileInfo = null;
            try
            {
                existingPaths = new List<string>();
                listRevertFileInfo = new List<cRevertFileInfo>();
                string selectStr = string.Format("SELECT {0} FROM {1} " +
                                                 "INNER JOIN {4} " +
                                                 "ON {1}.{2} = {4}.{3} " +
                                                 "WHERE {5} IN ({6}) AND {1}.{10} <> {11} " +
                                                 "ORDER BY {7} DESC, {8} DESC, {1}.{9} ",
                                                  string.Join(",", Enum.GetValues(typeof(SqliteEnums.OrganizeHistoryColumnNames)).Cast<SqliteEnums.OrganizeHistoryColumnNames>().Select(x => SqliteEnums.MediaDatabaseLogType.OrganizeHistory + "." + x.ToString()).ToArray()),
                                                  SqliteEnums.MediaDatabaseLogType.OrganizeHistory,
                                                  SqliteEnums.OrganizeHistoryColumnNames.ScanId,
                                                  SqliteEnums.ScanHistoryColumnNames.Id,
                                                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                  SqliteEnums.ScanHistoryColumnNames.DestinationFolder,
                                                  "@Organizedpaths",
                                                  SqliteEnums.ScanHistoryColumnNames.OrganizeCopied,
                                                  SqliteEnums.ScanHistoryColumnNames.OrganizeMoved,
                                                  SqliteEnums.OrganizeHistoryColumnNames.SourceFile,
                                                  SqliteEnums.OrganizeHistoryColumnNames.IsAlreadyOrganized,
                                                  2
                    );
                
                // The folder is passed as a parameter with its end separator removed, matching how
                // ScanHistory stores folders. As one value inside IN (...), it matches exactly one
                // folder string per call.
                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr, new SQLiteParameter("@Organizedpaths", FileFunctions.RemoveEndBackSlash(Organizedpaths)));
                if (dt.HasRows)
                {
                    int colExifInfoColumnsMax = Enum.GetNames(typeof(SqliteEnums.OrganizeHistoryColumnNames)).Length;
                    while (dt.Read())
                    {
                        // Reader ordinals follow OrganizeHistory's enum order: 4 is the
                        // destination file, 3 the source file, 2 the key, 5 the duplicate flag, 14
                        // the size and 1 the scan id.
                        string destinationFileName = dt.GetString(4);
                        if (File.Exists(destinationFileName))
                        {
                            cRevertFileInfo fi = new cRevertFileInfo();
                            fi.DestinationLocation = destinationFileName;
                            fi.SourceLocation = dt.GetString(3);
                            fi.FileName = Path.GetFileName(dt.GetString(3));
                            fi.FileKey = dt.GetInt32(2);
                            fi.isDuplicate = dt.GetBoolean(5);
                            fi.FileSize = dt.GetInt64(14);
                            fi.ScanId = dt.GetInt32(1);
                            existingPaths.Add(fi.SourceLocation);
                            listRevertFileInfo.Add(fi);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetRevertDataFromDB", ex, false);
            }
            finally
            {
                if (dt != null)
                {
                    dt = null;
                }
                if (existingPaths != null)
                {
                    existingPaths.Clear();
                }
                existingPaths = null;
                GC.Collect();
            }

            return listRevertFileInfo;
        }

        /// <summary>
        /// The stored EXIF of the given files, under the same keys (their lower-cased paths); a file
        /// with no ExifInfo row is left out.
        /// </summary>
        public eFuncRetVal GetFileExifInfoByFilePath(Dictionary<string, cFileItem> files, out Dictionary<string, cExifInfo> exifInfoList)
        {
            exifInfoList = new Dictionary<string, cExifInfo>();
            Dictionary<string, cExifInfo> storedExif = new Dictionary<string, cExifInfo>();
            // The whole ExifInfo table is loaded and then filtered, so the cost grows with the
            // database rather than with the number of files asked for. A load that stops partway
            // leaves storedExif partly filled, and the method still returns SUCCESS.
            LoadSqliteToTempDictionary(ref storedExif);
            foreach (KeyValuePair<string, cFileItem> file in files)
            {
                if (storedExif.ContainsKey(file.Key))
                    exifInfoList[file.Key] = storedExif[file.Key];
            }
            return eFuncRetVal.SUCCESS;
        }

        /// <summary>
        /// Reads every ExifInfo row into tempDict, keyed by its FilePath, with size, GPS,
        /// orientation, dimensions, resolution, the last write time as dateModified, and the
        /// capture date. tempDict.Add throws on a path already present, whether it was there before
        /// the call or comes from a row the LEFT JOIN repeated. The catch logs it, and the
        /// dictionary keeps the rows added up to that point.
        /// </summary>
        public void LoadSqliteToTempDictionary( ref Dictionary<string, cExifInfo> tempDict)
        {
            SQLiteDataReader dt = null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }

                string strHashTable = "";
                // The hash table is chosen as in ReturnTableNameOnBaseOfCurrentAlgo. No hash
                // column is selected, so the join affects only which ExifInfo rows appear and how
                // many times.
                if(cGlobalSettings.isSimilarMatchChecked && Enum.IsDefined(typeof(SqliteEnums.MediaDatabaseLogType), cGlobalSettings.ImageResize))
                {
                    strHashTable = ((SqliteEnums.MediaDatabaseLogType)cGlobalSettings.ImageResize).ToString();
                }else
                {
                    strHashTable = SqliteEnums.MediaDatabaseLogType.HashTable_80.ToString();
                }

                string selectStr = string.Format("SELECT {0} FROM ExifInfo LEFT OUTER JOIN {1} ON ExifInfo.Id = {1}.FileExifID"
                      , string.Join(",", Enum.GetValues(typeof(SqliteEnums.ExifInfoColumnsNames)).Cast<SqliteEnums.ExifInfoColumnsNames>().Select(x => SqliteEnums.MediaDatabaseLogType.ExifInfo + "." + x.ToString()).ToArray())
                      , strHashTable
                     );

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);

                int intRowCount = 0;
                while (dt.Read())
                {
                    // Column 1 is FilePath, used as the dictionary key exactly as stored, with no
                    // change of case.
                    var filePath = dt.GetString(1);
                    cExifInfo exifInfo = new cExifInfo();
                    exifInfo.FileExifId = dt.GetInt32(0);
                    exifInfo.FileSize = dt.GetInt64(5);
                    exifInfo.latitudeDegree = dt.GetDouble(6);
                    exifInfo.longitudeDegree = dt.GetDouble(7);
                    exifInfo.Orientation = Convert.ToString(dt.GetValue(12));
                    exifInfo.ImageDimension = new System.Drawing.Size(dt.GetInt32(8), dt.GetInt32(9));
                    exifInfo.HorizontalResolution = dt.GetFloat(10);
                    exifInfo.VerticalResolution = dt.GetFloat(11);

                    {
                        DateTime tempCaptureDate = new DateTime(1970, 1, 1);
                        long dtCaptureDateTicks = dt.GetInt64(2);

                        // A stored sentinel decodes to MaxValue, so the fallback below applies
                        // to an unknown capture date.
                        tempCaptureDate = tempCaptureDate.AddSeconds(dtCaptureDateTicks - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempCaptureDate.AddSeconds(dtCaptureDateTicks);
                        exifInfo.CaptureDate = tempCaptureDate;
                    }

                    {
                        DateTime tempLastWriteDate = new DateTime(1970, 1, 1);
                        long dtLastWriteTimeTicks = dt.GetInt64(4);
                        tempLastWriteDate = tempLastWriteDate.AddSeconds(dtLastWriteTimeTicks - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : tempLastWriteDate.AddSeconds(dtLastWriteTimeTicks);
                        // dateModified comes from the stored last write time, so an unknown
                        // capture date becomes the file's last write time. When both are unknown,
                        // the capture date stays MaxValue.
                        exifInfo.dateModified = tempLastWriteDate;
                        if (exifInfo.CaptureDate == DateTime.MaxValue)
                        {
                            // For the bad photos in 19700101
                            exifInfo.CaptureDate = exifInfo.dateModified;
                        }
                    }

                    tempDict.Add(filePath, exifInfo);
                }
                dt.Close();
                dt.Dispose();

                intRowCount++;
                if (intRowCount > 10000) { GC.Collect(); intRowCount = 0; }
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqliteToTempDictionary", ex, false);
            }
            finally
            {
                if (dt != null) dt = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Writes the in-memory EXIF values of many files back to ExifInfo in one UPDATE. For each
        /// listed key that is in the dictionary with an exifInfo, ten columns each get a 'WHEN id
        /// THEN value' branch in a CASE on Id, and the WHERE limits the update to those ids. Keys
        /// with no entry or no exifInfo are skipped, and when none are left no statement runs.
        /// Errors are logged, not thrown.
        /// </summary>
        public void updateExifInfoToDb(IEnumerable<int> fileIdsToUpdateInDb, ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            int n = 0;
            try
            {
                string sCaptureTimeUpdate = string.Empty;
                string sVerticalResolutionUpdate = string.Empty;
                string sHorizontalResolution = string.Empty;
                string sFileSizeUpdate = string.Empty;
                string sGpsLatitudeUpdate = string.Empty;
                string sGpsLongitudeUpdate = string.Empty;
                string sLastWriteTimeUpdate = string.Empty;
                string sOrientationUpdate = string.Empty;
                string sPixelHeightUpdate = string.Empty;
                string sPixelWidthUpdate = string.Empty;

                // integerList collects the ids for the WHERE ... IN list, one for each set of CASE
                // branches.
                List<int> integerList = new List<int>();
                int exif;
                   
                // The loop variable is a dictionary key; the id written into the SQL is the
                // entry's exifInfo.FileExifId.
                foreach (int fileExifId in fileIdsToUpdateInDb)
                {
                    if (listImageFileInfo.Keys.Contains(fileExifId) && listImageFileInfo[fileExifId].exifInfo != null)
                    {

                        double capTime = 0;
                        // An unknown capture date (MinValue or MaxValue) is written as the
                        // sentinel, and any other date as fractional seconds; for example,
                        // 2020-01-01 00:00:00.5 gives 1577836800.5.
                        if (listImageFileInfo[fileExifId].exifInfo.CaptureDate == DateTime.MinValue || listImageFileInfo[fileExifId].exifInfo.CaptureDate == DateTime.MaxValue)
                        {
                            capTime = (DateTime.MaxValue.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                        }
                        else
                        {
                            capTime = listImageFileInfo[fileExifId].exifInfo.CaptureDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                        }

                        double lattime = 0;
                        if (listImageFileInfo[fileExifId].fileItem.LastWriteTime == DateTime.MinValue || listImageFileInfo[fileExifId].fileItem.LastWriteTime == DateTime.MaxValue)
                        {
                            lattime = (DateTime.MaxValue.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                        }
                        else
                        {
                            lattime = listImageFileInfo[fileExifId].fileItem.LastWriteTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                        }
                        exif = listImageFileInfo[fileExifId].exifInfo.FileExifId;

                        integerList.Add(exif);

                        // Numbers are formatted with the invariant culture, so the decimal
                        // separator is '.' whatever the user's locale. For ids 7 and 9, the
                        // capture-date part reads ' WHEN 7 THEN 1577836800 WHEN 9 THEN ...'.
                        sCaptureTimeUpdate = sCaptureTimeUpdate + " WHEN " + exif + " THEN " + capTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        sVerticalResolutionUpdate = sVerticalResolutionUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.VerticalResolution.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        sHorizontalResolution = sHorizontalResolution + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.HorizontalResolution.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        sFileSizeUpdate = sFileSizeUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].fileItem.FileSize;
                        sGpsLatitudeUpdate = sGpsLatitudeUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.latitudeDegree.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        sGpsLongitudeUpdate = sGpsLongitudeUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.longitudeDegree.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        sLastWriteTimeUpdate = sLastWriteTimeUpdate + " WHEN " + exif + " THEN " + lattime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // Orientation is the only text value. It is quoted with single quotes
                        // doubled, and null is written as ''.
                        sOrientationUpdate = sOrientationUpdate + " WHEN " + exif + " THEN '" + (listImageFileInfo[fileExifId].exifInfo.Orientation ?? "").Replace("'", "''") + "'";
                        sPixelHeightUpdate = sPixelHeightUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.ImageDimension.Height;
                        sPixelWidthUpdate = sPixelWidthUpdate + " WHEN " + exif + " THEN " + listImageFileInfo[fileExifId].exifInfo.ImageDimension.Width;

                        n++;
                    }

                }
                if (n > 0)  // Check if we updated any file
                {
                    // The statement has the shape UPDATE ExifInfo SET CaptureDate = CASE Id WHEN 7
                    // THEN ... END, DpiHeight = CASE Id ... END, ... WHERE Id IN (7,9). DpiHeight
                    // takes the vertical resolution and DpiWidth the horizontal one. The WHERE is
                    // needed because a CASE with no matching WHEN and no ELSE gives NULL, which
                    // would clear all ten columns on every other row.
                    string updateQuery = string.Format("UPDATE {0} SET " 

                        + SqliteEnums.ExifInfoColumnsNames.CaptureDate.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " " 
                        + (string.IsNullOrEmpty(sCaptureTimeUpdate) ? "" : sCaptureTimeUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.DpiHeight.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sVerticalResolutionUpdate) ? "" : sVerticalResolutionUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.DpiWidth.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sHorizontalResolution) ? "" : sHorizontalResolution)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.FileSize.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sFileSizeUpdate) ? "" : sFileSizeUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.GpsLatitude.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sGpsLatitudeUpdate) ? "" : sGpsLatitudeUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.GpsLongitude.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sGpsLongitudeUpdate) ? "" : sGpsLongitudeUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.LastWriteTime.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sLastWriteTimeUpdate) ? "" : sLastWriteTimeUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.Orientation.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sOrientationUpdate) ? "" : sOrientationUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.PixelHeight.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sPixelHeightUpdate) ? "" : sPixelHeightUpdate)
                        + " END "

                        + "," + SqliteEnums.ExifInfoColumnsNames.PixelWidth.ToString()
                        + " = CASE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " "
                        + (string.IsNullOrEmpty(sPixelWidthUpdate) ? "" : sPixelWidthUpdate)
                        + " END "                        
                        
                        + " WHERE " + SqliteEnums.ExifInfoColumnsNames.Id.ToString()
                        + " IN "
                        + string.Format("({0})", string.Join(",", System.Array.ConvertAll<int, String>(integerList.ToArray(), Convert.ToString))),
                        new object[1] { SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString() }
                        );

                    osqlDBWriter.ExecuteQuery(updateQuery);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("updateExifInfoToDb", ex, false);
            }
            finally
            {
                GC.Collect();
            }
        }
        
        #region task_row10time
        /// <summary>
        /// Returns FAIL without touching the database.
        /// </summary>
        public eFuncRetVal FillLastRecordsList()
        {
            return eFuncRetVal.FAIL;
        }

        /// <summary>
        /// Fills destinationPaths from the XML file at cGlobalSettings.xmlOrganizedFoldersFile, not
        /// from SQLite, in the order the file lists them. The list is cleared first and stays empty
        /// when the file does not exist.
        /// </summary>
        public void GetDestinationPathFromDB(ref List<string> destinationPaths)
        {
            destinationPaths.Clear();

            if (File.Exists(cGlobalSettings.xmlOrganizedFoldersFile))
            {
                OrganizedFolders organizedFolders = new OrganizedFolders();
                csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref organizedFolders);
                foreach (DestinationPaths o in organizedFolders.DestinationPaths)
                {
                    destinationPaths.Add(o.DestinationPath);
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaces the LastRecords table with the EXIF ids of files whose scanDirPath is in
        /// scannedPathList, skipping entries whose id is not above 0. Returns OTHER for a null or
        /// empty dictionary and FAIL on an error. Returns CANCEL when cGlobalSettings.abortNow is
        /// set after the rows are staged, which leaves the table recreated but empty. Otherwise
        /// returns SUCCESS.
        /// </summary>
        public eFuncRetVal FillLastRecordsListWithExif(IEnumerable<string> scannedPathList, ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                if (listImageFileInfo != null && listImageFileInfo.Count > 0)
                {
                    // The table is dropped only when there is something to write, so an empty
                    // dictionary leaves the previous import's records in place.
                    osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.LastRecords.ToString());
                    osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.LastRecords, string.Join(",", Enum.GetValues(typeof(SqliteEnums.LastRecordColumnsName)).Cast<SqliteEnums.LastRecordColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                    osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = 0 ", SqliteEnums.MediaDatabaseLogType.LastRecords.ToString(), SqliteEnums.LastRecordColumnsName.ExifId));

                    listImageFileInfo.All(x => {
                        if (scannedPathList.Contains(x.Value.scanDirPath))
                        {
                            if (x.Value.exifInfo != null && x.Value.exifInfo.FileExifId > 0)
                            {
                                DataRow dr = osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                                // Column 0 of LastRecords takes the EXIF id, which
                                // getLastRecordsImagePath joins back to ExifInfo.
                                dr[0] = x.Value.exifInfo.FileExifId;
                                osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                                
                            }
                        }
                        return true;
                    });
                    if (cGlobalSettings.abortNow) return eFuncRetVal.CANCEL;
                    osqlDBWriter.UpdateViaDataSet("LAST_RECORD", true, true);

                    eResult = eFuncRetVal.SUCCESS;

                }
                else
                {
                    eResult = eFuncRetVal.OTHER;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillLastRecordsListWithExif", ex, false);
            }
            return eResult;
        }
        
        /// <summary>
        /// Returns the ExifInfo paths for the ids stored in LastRecords, as the first table of the
        /// result. Returns null when the query gives no table or throws; the exception is dropped
        /// without being logged.
        /// </summary>
        public DataTable getLastRecordsImagePath()
        {
            DataSet dsLastRecords = null;
            try
            {
                string selectStr = string.Format("SELECT {0} FROM {1} " +
                                                 "INNER JOIN {4} " +
                                                 "ON {1}.{2} = {4}.{3} ",
                                                 SqliteEnums.ExifInfoColumnsNames.FilePath.ToString(),
                                                 SqliteEnums.MediaDatabaseLogType.ExifInfo,
                                                 SqliteEnums.ExifInfoColumnsNames.Id,
                                                 SqliteEnums.LastRecordColumnsName.ExifId,
                                                 SqliteEnums.MediaDatabaseLogType.LastRecords
                    );

                dsLastRecords = osqlDBWriter.SelectData(selectStr);
                if (dsLastRecords != null && dsLastRecords.Tables.Count > 0)
                {
                    return dsLastRecords.Tables[0];
                }

            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// True when getCount finds no ExifId rows in LastRecords, and also when the count throws.
        /// </summary>
        public bool IsLastImportEmpty()
        {
            try
            {
                 return ( osqlDBWriter.getCount(SqliteEnums.MediaDatabaseLogType.LastRecords.ToString(), SqliteEnums.LastRecordColumnsName.ExifId.ToString()) == 0);

            }
            catch(Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Adds to the dictionary, keyed by EXIF id, the destination of every file organized in the
        /// newest scan (the highest ScanHistory Id) that still exists on disk. The dictionary is
        /// not cleared first. An id already present makes Add throw, which is logged and ends the
        /// read. With no scans, GetLastScanId gives -1 and that value is used as the scan id.
        /// </summary>
        public void GetLastImportRecordsFromDB(ref Dictionary<int,string> lastImportDestinations)
        {
            SQLiteDataReader dt = null;
            try
            {
               int irecentScanId = GetLastScanId();

                string selectStr = string.Format("SELECT {0},{1} FROM {2} " +
                                        " WHERE {3} = {4}",
                                        SqliteEnums.OrganizeHistoryColumnNames.FileExifId,
                                        SqliteEnums.OrganizeHistoryColumnNames.DestinationFile,
                                        SqliteEnums.MediaDatabaseLogType.OrganizeHistory,
                                        SqliteEnums.OrganizeHistoryColumnNames.ScanId,
                                        irecentScanId
                        );
                dt = osqlDBWriter.SelectDataReader(selectStr);
                if (dt == null)
                {
                    return;
                }
                while (dt.Read())
                {
                    // Column 1 is the destination file, and rows whose file is gone are skipped.
                    if (File.Exists(dt[1].ToString()))
                    {
                        lastImportDestinations.Add(Convert.ToInt32(dt[0]), dt[1].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetRecentScanId", ex, false);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Close();
                    dt.Dispose();
                }
                GC.Collect();
            }
        }
        #region RELEASE2_ROW12

        /// <summary>
        /// Appends every OptionsTree row to cGlobalSettings.listOptionsTree without clearing it
        /// first, so a second call adds the nodes again. Columns are read by position: 0 id, 1 node
        /// type, 2 text, 3 parent, 5 image index. Column 4 is not read, and IsExpand is set to true
        /// for every node loaded.
        /// </summary>
        public void LoadSqliteToOptionsTreeList()
        {
            SQLiteDataReader dt = null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }

                string selectStr = string.Format("SELECT * FROM {0}" 
                    , SqliteEnums.MediaDatabaseLogType.OptionsTree
                   );

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                cOptionsTree o = null;
                while(dt.Read())
                {
                    o = new cOptionsTree();
                    o.NodeId = dt.GetInt32(0);
                    o.NodeType = (cEnums.eNodeType)dt.GetInt32(1);
                    o.NodeText = dt.GetString(2);
                    o.ParentNode = dt.GetInt32(3);
                    o.ImageIndex = dt.GetInt32(5);
                    o.IsExpand = true;
                    cGlobalSettings.listOptionsTree.Add(o);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqliteToOptionsTreeList", ex, false);
            }
        }

        /// <summary>
        /// Appends the given nodes to OptionsTree through the staging buffer. The table is created
        /// if missing and its empty layout loaded before rows are staged. NodeId is not copied from
        /// the list. Errors are logged.
        /// </summary>
        public void InsertOptionsTreeStructure(List<cOptionsTree> listOptionsTree)
        {
            try
            {
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.OptionsTree, string.Join(",", Enum.GetValues(typeof(SqliteEnums.OptionsTreeColumnsName)).Cast<SqliteEnums.OptionsTreeColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                FillBlankDataSetForTableOptionsTree();

                foreach (cOptionsTree o in listOptionsTree)
                {
                    DataRow dr = cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                    ConvertOptionsTreeToDataRow(o, ref dr);
                    cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                }
                cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet("TEST", true, true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("InsertOptionsTreeStructure", ex, false);
            }
        }

        /// <summary>
        /// Fills every OptionsTree column except NodeId. IsExpand is stored as 1 or 0, and NodeType
        /// as the enum value handed to the row.
        /// </summary>
        private void ConvertOptionsTreeToDataRow(cOptionsTree opt, ref DataRow dr)
        {
            try
            {
                dr[SqliteEnums.OptionsTreeColumnsName.NodeText.ToString()] = opt.NodeText;
                dr[SqliteEnums.OptionsTreeColumnsName.NodeTypeId.ToString()] = opt.NodeType;
                dr[SqliteEnums.OptionsTreeColumnsName.ParentNode.ToString()] = opt.ParentNode;
                dr[SqliteEnums.OptionsTreeColumnsName.ImageIndex.ToString()] = opt.ImageIndex;
                dr[SqliteEnums.OptionsTreeColumnsName.IsExpand.ToString()] = opt.IsExpand ? 1 : 0;

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ConvertOptionsTreeToDataRow", ex, false);
            }
        }

        /// <summary>
        /// Rebuilds the favorites map from the Favorite table. The key is the path in column 1 and
        /// the value the EXIF id in column 0; for a path listed twice, the first row wins. A null
        /// reference passed in is replaced with a new dictionary, and an error leaves the map
        /// partly filled.
        /// </summary>
        public void LoadSqlitefavoriteList(ref Dictionary<string, int> listFavorite)
        {
            if (listFavorite == null)
            {
                listFavorite = new Dictionary<string, int>();
            }
            if (listFavorite.Count > 0)
            {
                listFavorite.Clear();
            }
            SQLiteDataReader dt =  null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                string selectStr = string.Format("SELECT * FROM {0}", SqliteEnums.MediaDatabaseLogType.Favorite);
                cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(selectStr);

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                while (dt.Read())
                {
                    if (!listFavorite.ContainsKey(dt.GetString(1)))
                    {
                        listFavorite.Add(dt.GetString(1), dt.GetInt32(0));
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqlitefavoriteList", ex, false);
            }
        }

        /// <summary>
        /// Appends one Favorite row per pair in FileExifIds, with the id in column 0 and the path
        /// in column 1, the same order LoadSqlitefavoriteList reads. listImageFileInfo only decides
        /// whether the write happens: null or empty gives OTHER and stores nothing.
        /// </summary>
        public eFuncRetVal AddToFavoriteList(Dictionary<string, int> FileExifIds, ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                if (listImageFileInfo != null && listImageFileInfo.Count > 0)
                {
                    osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.Favorite, string.Join(",", Enum.GetValues(typeof(SqliteEnums.FavoriteColumnsName)).Cast<SqliteEnums.FavoriteColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                    osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = 0 ", SqliteEnums.MediaDatabaseLogType.Favorite.ToString(), SqliteEnums.FavoriteColumnsName.ExifId));
                    foreach (KeyValuePair<string, int> kvp in FileExifIds)
                    {

                        DataRow dr = osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                        dr[0] = kvp.Value;
                        dr[1] = kvp.Key;
                        osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                    }
                    osqlDBWriter.UpdateViaDataSet("FAVORITE", true, true);

                    eResult = eFuncRetVal.SUCCESS;
                }
                else
                {
                    eResult = eFuncRetVal.OTHER;
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillLastRecordsListWithExif", ex, false);
            }
            return eResult;
        }

        /// <summary>
        /// Deletes the Favorite rows of the given EXIF ids in one statement, removing duplicates
        /// first; for example, [3, 3, 5] gives 'IN (3,5)'. SUCCESS means the statement ran, whether
        /// or not any row matched.
        /// </summary>
        public eFuncRetVal RemoveFromFavoriteList(List<int> FileExifId)
        {
            eFuncRetVal eResult = eFuncRetVal.FAIL;
            try
            {
                string deleteQuery = string.Format("DELETE FROM {0} Where {1} IN " +
                    string.Format("({0})",
                                    string.Join(",",
                                                System.Array.ConvertAll<int, String>(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Distinct(FileExifId)),
                                                Convert.ToString)
                                                )
                                  )
                    , SqliteEnums.MediaDatabaseLogType.Favorite.ToString(), SqliteEnums.FavoriteColumnsName.ExifId
                    );
                osqlDBWriter.ExecuteQuery(deleteQuery);

                eResult = eFuncRetVal.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RemoveFromFavoriteList", ex, false);
            }
            return eResult;
        }

        /// <summary>
        /// Appends every Albums row to listAlbums, creating the list if it is null but not clearing
        /// it, and then attaches each album's existing image files. Columns are read by position: 0
        /// id, 1 name, 2 create date, 3 modified date, 4 cover path. Dates are decoded from seconds
        /// with the sentinel rule, so an album saved with an unknown date comes back with MaxValue.
        /// </summary>
        public void LoadSqliteAlbumsList(ref List<cAlbum> listAlbums)
        {
            if (listAlbums == null)
            {
                listAlbums = new List<cAlbum>();
            }
            SQLiteDataReader dt = null;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                string selectStr = string.Format("SELECT * FROM {0}",
                      SqliteEnums.MediaDatabaseLogType.Albums
                   );

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                cAlbum o = null;
                while(dt.Read())
                {
                    o = new cAlbum();
                    o.AlbumId = dt.GetInt32(0);
                    o.AlbumName = dt.GetString(1);

                    // Convert.ToString turns a null cover into an empty string, where GetString
                    // would throw.
                    o.AlbumCoverPath = Convert.ToString(dt.GetValue(4));

                    DateTime timeStampAlbumCreateDate = new DateTime(1970, 1, 1);
                    long dt2a = dt.GetInt64(2);
                    timeStampAlbumCreateDate = timeStampAlbumCreateDate.AddSeconds(dt2a - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : timeStampAlbumCreateDate.AddSeconds(dt2a);
                    o.CreateDate = timeStampAlbumCreateDate;

                    DateTime timeStampAlbumModifiedDate = new DateTime(1970, 1, 1);
                    long dt3 = dt.GetInt64(3);
                    // As for the create date above, a stored sentinel decodes to MaxValue.
                    timeStampAlbumModifiedDate = timeStampAlbumModifiedDate.AddSeconds(dt3 - 1L).Date == DateTime.MaxValue.Date ? DateTime.MaxValue : timeStampAlbumModifiedDate.AddSeconds(Convert.ToInt64(dt3));
                    o.ModifiedDate = timeStampAlbumModifiedDate;

                    listAlbums.Add(o);
                }

                // Image lists are attached while this reader is still open; LoadAlbumImagesToList
                // opens its own reader.
                LoadAlbumImagesToList(ref listAlbums);

                dt.Close();
                dt.Dispose();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadSqliteAlbumsList", ex, false);
            }
            finally
            {
                if (dt != null) dt = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Adds each AlbumImages path that exists on disk to the AlbumImages list of its album in
        /// listAlbums, appending to any list the album already has. Rows come sorted by AlbumId, so
        /// an album is looked up only when the id changes; for example, rows (1,a),(1,b),(2,c)
        /// search the list twice. Rows for an id with no matching album go into a throwaway cAlbum
        /// and are dropped.
        /// </summary>
        public void LoadAlbumImagesToList(ref List<cAlbum> listAlbums)
        {
            if (listAlbums == null || listAlbums.Count == 0)
            {
                return;
            }
            SQLiteDataReader dt = null;
            int AlbumIdPrev = -1, AlbumIdNow = -1;
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }

                string selectStr = string.Format("SELECT * FROM {0} " +
                    "ORDER BY {1}",
                      SqliteEnums.MediaDatabaseLogType.AlbumImages,
                      SqliteEnums.AlbumImagesColumnsNames.AlbumId
                   );

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                cAlbum cAl = null;
                string sFileName = "";
                while(dt.Read())
                {
                    AlbumIdNow = dt.GetInt32(0);

                    if (AlbumIdPrev != AlbumIdNow)
                    {
                        cAl = listAlbums.Where(p => p.AlbumId == AlbumIdNow).FirstOrDefault();
                        if (cAl == null)
                        {
                            cAl = new cAlbum();
                        }

                        if (cAl.AlbumImages == null)
                        {
                            cAl.AlbumImages = new List<string>();
                        }


                        AlbumIdPrev = AlbumIdNow;
                    }
                    // Column 1 is the image path; empty values and files no longer on disk are
                    // skipped.
                    sFileName = dt.GetString(1);
                    if (!string.IsNullOrEmpty(sFileName))
                    {
                        if (File.Exists(sFileName))
                        {
                            cAl.AlbumImages.Add(dt.GetString(1));
                        }
                    }
                }
                dt.Close();
                dt.Dispose();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadAlbumImagesToList", ex, false);
            }
            finally
            {
                if (dt != null) dt = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Inserts one album row and returns the new id that insertData reports through id, or 0
        /// when anything throws. Dates are stored as whole seconds since 1970-01-01; for example,
        /// 1970-01-02 00:00 becomes 86400. MinValue and MaxValue become the unknown-date sentinel.
        /// </summary>
        public int InsertAlbumInList(cAlbum album)
        {
            uint id = 0;
            try
            {
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", SqliteEnums.MediaDatabaseLogType.Albums, string.Join(",", Enum.GetValues(typeof(SqliteEnums.AlbumColumnsName)).Cast<SqliteEnums.AlbumColumnsName>().Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray())));
                FillBlankDataSetForTableAlbum();

                {
                    double tempCreateDateForAlbum;
                    if (album.CreateDate == DateTime.MinValue || album.CreateDate == DateTime.MaxValue)
                    {
                        tempCreateDateForAlbum = Convert.ToInt64(DateTime.MaxValue.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    }
                    else
                    {
                        tempCreateDateForAlbum = Convert.ToInt64(album.CreateDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    }

                    double tempModifiedDateForAlbum2;
                    if (album.ModifiedDate == DateTime.MinValue || album.ModifiedDate == DateTime.MaxValue)
                    {

                        tempModifiedDateForAlbum2 = Convert.ToInt64(DateTime.MaxValue.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    }
                    else
                    {

                        tempModifiedDateForAlbum2 = Convert.ToInt64(album.ModifiedDate.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    }

                    // The columns are every AlbumColumnsName member except AlbumId, in enum order,
                    // so the value array must follow that order. The dates are passed as strings
                    // of their second counts.
                    cGlobalSettings.sqliteLogger.osqlDBWriter.insertData(SqliteEnums.MediaDatabaseLogType.Albums.ToString(),
                        Enum.GetNames(typeof(SqliteEnums.AlbumColumnsName)).Where(x => x != SqliteEnums.AlbumColumnsName.AlbumId.ToString()).ToArray(),
                        new byte[] { 1, 4, 4, 1 },
                        new object[]
                        {
                        album.AlbumName,
                        tempCreateDateForAlbum.ToString(),
                        tempModifiedDateForAlbum2.ToString(),
                        album.AlbumCoverPath,
                        },
                        string.Empty, ref id, false);
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("InsertAlbumInList", ex, false);
            }
            return (int)id;
        }

        /// <summary>
        /// Inserts one OptionsTree node and returns its new id, or 0 on failure. The values must
        /// follow OptionsTreeColumnsName order with NodeId left out.
        /// </summary>
        public int AddNodeToOptionTree(cOptionsTree node)
        {
            uint id = 0;
            try
            {
                osqlDBWriter.ExecuteQuery(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})",
                                SqliteEnums.MediaDatabaseLogType.OptionsTree,
                                string.Join(",",
                                Enum.GetValues(typeof(SqliteEnums.OptionsTreeColumnsName))
                                .Cast<SqliteEnums.OptionsTreeColumnsName>()
                                .Select(x => x + " " + EnumUtils.stringValueOfDescAttr(x))
                                .ToArray())));
                FillBlankDataSetForTableOptionsTree();

                cGlobalSettings.sqliteLogger.osqlDBWriter.insertData(SqliteEnums.MediaDatabaseLogType.OptionsTree.ToString(),
                     Enum.GetNames(typeof(SqliteEnums.OptionsTreeColumnsName)).Where(x => x != SqliteEnums.OptionsTreeColumnsName.NodeId.ToString()).ToArray(),
                     new byte[] { 4, 1, 4, 4, 4 },

                     new object[]
                     {
                    node.NodeType,
                    node.NodeText,
                    node.ParentNode,
                    node.IsExpand,
                    node.ImageIndex,
                     },
                     string.Empty, ref id, false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("InsertAlbumInList", ex, false);
            }
            return (int)id;
        }


        /// <summary>
        /// Copies an album into an Albums row, including AlbumId, and puts the two dates in as
        /// DateTime values rather than seconds.
        /// </summary>
        private void ConvertAlbumToDataRow(cAlbum al, ref DataRow dr)
        {
            try
            {
                dr[SqliteEnums.AlbumColumnsName.AlbumId.ToString()] = al.AlbumId;
                dr[SqliteEnums.AlbumColumnsName.AlbumName.ToString()] = al.AlbumName;
                dr[SqliteEnums.AlbumColumnsName.AlbumCoverPath.ToString()] = al.AlbumCoverPath;
                dr[SqliteEnums.AlbumColumnsName.CreateDate.ToString()] = al.CreateDate;
                dr[SqliteEnums.AlbumColumnsName.ModifiedDate.ToString()] = al.ModifiedDate;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ConvertAlbumToDataRow", ex, false);
            }
        }

        /// <summary>
        /// Does the same as SetExifInfoIdsForAlbum, with an extra catch that returns false.
        /// </summary>
        public bool UpdateExifInfoIdsForAlbum(List<string> imageKeys, int albumId)
        {
            try
            {
                return SetExifInfoIdsForAlbum(imageKeys, albumId);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateExifInfoIdsForAlbum", ex, false);
                return false;
            }
        }

        /// <summary>
        /// Appends one AlbumImages row per path for albumId. Paths already in the album are added
        /// again, since nothing checks for them. Returns false, after logging, when any step
        /// throws.
        /// </summary>
        public bool SetExifInfoIdsForAlbum(List<string> imageKeys, int albumId)
        {
            try
            {
                cGlobalSettings.sqliteLogger.FillBlankDataSetForTableAlbumImages();
                foreach (string s in imageKeys)
                {

                    DataRow dr = cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].NewRow();
                    dr[SqliteEnums.AlbumImagesColumnsNames.AlbumId.ToString()] = albumId;
                    dr[SqliteEnums.AlbumImagesColumnsNames.ImagePath.ToString()] = s;
                    cGlobalSettings.sqliteLogger.osqlDBWriter.oDsUpdate.Tables[0].Rows.Add(dr);
                }
                cGlobalSettings.sqliteLogger.osqlDBWriter.UpdateViaDataSet("SetImageAsAlbumCover", true, true);

                return true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SetExifInfoIdsForAlbum", ex, false);
                return false;
            }
        }

        /// <summary>
        /// Sets the cover path of one album. The path is inlined as a quoted literal with single
        /// quotes doubled, and null becomes ''. Returns true when ExecuteQuery reports a nonzero
        /// result, and false for zero or an error.
        /// </summary>
        public bool UpdateAlbumCoverIdForAlbum(string NewAlbumCoverPath, int albumId)
        {
            try
            {
                string updateQuery = string.Format("UPDATE {0} SET {1} = '{2}'" +
                                                     "WHERE {3} = {4}",
                                                  SqliteEnums.MediaDatabaseLogType.Albums,
                                                  SqliteEnums.AlbumColumnsName.AlbumCoverPath.ToString(),
                                                  (NewAlbumCoverPath ?? "").Replace("'", "''"),
                                                  SqliteEnums.AlbumColumnsName.AlbumId,
                                                  albumId
                                                  );
                return osqlDBWriter.ExecuteQuery(updateQuery) != 0;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateAlbumCoverIdForAlbum", ex, false);
                return false;
            }
        }

        /// <summary>
        /// Renames one album, quoting the name the same way as the cover path above. Returns true
        /// only when ExecuteQuery reports a nonzero result.
        /// </summary>
        public bool UpdateAlbumNameForAlbum(string NewAlbumName, int albumId)
        {
            try
            {
                string updateQuery = string.Format("UPDATE {0} SET {1} = '{2}'" +
                                                     "WHERE {3} = {4}",
                                                  SqliteEnums.MediaDatabaseLogType.Albums,
                                                  SqliteEnums.AlbumColumnsName.AlbumName.ToString(),
                                                  (NewAlbumName ?? "").Replace("'", "''"),
                                                  SqliteEnums.AlbumColumnsName.AlbumId,
                                                  albumId
                                                  );
                return osqlDBWriter.ExecuteQuery(updateQuery) != 0;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateAlbumNameForAlbum", ex, false);
                return false;
            }
        }

        /// <summary>
        /// Deletes the album row and then, only when that reported a nonzero result, its
        /// AlbumImages rows. The value returned is the result of the image delete.
        /// </summary>
        public bool DeleteAlbum(int albumId)
        {
            try
            {
                string deleteQuery = string.Format("DELETE FROM {0} WHERE {1} = {2}",
                                                  SqliteEnums.MediaDatabaseLogType.Albums,
                                                  SqliteEnums.AlbumColumnsName.AlbumId.ToString(),
                                                  albumId.ToString()
                                                  );
                uint delAlbumResult = osqlDBWriter.ExecuteQuery(deleteQuery);
                if (delAlbumResult > 0)
                {
                    return DeleteAlbumImages(albumId, null);
                }
                return false;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("DeleteAlbum", ex, false);
                return false;
            }
        }

        /// <summary>
        /// With albumImages null, removes every image of the album. Otherwise removes only the
        /// listed paths, each quoted with single quotes doubled; for example, ["a'b.jpg"] becomes
        /// IN ('a''b.jpg').
        /// </summary>
        public bool DeleteAlbumImages(int albumId, List<string> albumImages = null)
        {
            try
            {
                string deleteQuery = "";
                if (albumImages != null)
                {
                    deleteQuery = string.Format("DELETE FROM {0} " +
                                                      "WHERE {1} = {2} AND " +
                                                      "{3} IN ({4})",
                                                      SqliteEnums.MediaDatabaseLogType.AlbumImages,
                                                      SqliteEnums.AlbumImagesColumnsNames.AlbumId.ToString(),
                                                      albumId.ToString(),
                                                      SqliteEnums.AlbumImagesColumnsNames.ImagePath.ToString(),
                                                      string.Join(",", albumImages.Select(x => string.Format("'{0}'", (x ?? "").Replace("'", "''"))).ToArray())
                                                      );
                }
                else
                {
                    deleteQuery = string.Format("DELETE FROM {0} WHERE {1} = {2}",
                                                  SqliteEnums.MediaDatabaseLogType.AlbumImages,
                                                  SqliteEnums.AlbumImagesColumnsNames.AlbumId.ToString(),
                                                  albumId.ToString()
                                                  );
                }
                return osqlDBWriter.ExecuteQuery(deleteQuery) != 0;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("DeleteAlbumImages", ex, false);
                return false;
            }
        }

        /// <summary>
        /// Loads the empty layout of tableName by asking for rows where sColName is 0, and returns
        /// a new row of that layout. The row is not yet in the table, so the caller must add it to
        /// osqlDBWriter.oDsUpdate.Tables[0] and write it before another FillBlankDataSet call.
        /// </summary>
        public DataRow GetNewBlankRow(SqliteEnums.MediaDatabaseLogType tableName, string sColName)
        {
            osqlDBWriter.FillBlankDataSet(string.Format("SELECT * FROM {0} WHERE {1} = 0 ", tableName, sColName));

            return osqlDBWriter.oDsUpdate.Tables[0].NewRow();
        }

        /// <summary>
        /// Returns the destination paths of one scan's files that are not backed up and not
        /// excluded, at most topCount of them when topCount is positive. A scanId of 0 or below
        /// means the newest scan; when no scan exists, or on an error, the list is empty. Null or
        /// empty destinations are dropped, so fewer than topCount paths may come back.
        /// </summary>
        public List<string> GetTopFilesNotBackedUp(int scanId, int topCount = -1)
        {
            List<string> listFilePaths = null;
            try
            {
                if (scanId <= 0)
                {
                    scanId = GetLastScanId();
                }
                if (scanId <= 0)
                {
                    return new List<string>();
                }
                listFilePaths = new List<string>();
                string whereClause = string.Format("{0} = {1} AND {2} = {3} AND {4} = 0"                                                  
                                                  , SqliteEnums.OrganizeHistoryColumnNames.ScanId
                                                  , scanId
                                                  , SqliteEnums.OrganizeHistoryColumnNames.IsBackedUp
                                                  , 0
                                                  , SqliteEnums.OrganizeHistoryColumnNames.ExcludeOrganize);
                string selectQuery = "";
                // LIMIT is added only for a positive topCount, so -1 or 0 return every matching
                // row.
                if (topCount > 0)
                {
                    selectQuery = string.Format("SELECT {1} FROM {2} WHERE {3} LIMIT {0}"
                                                  , topCount
                                                  , SqliteEnums.OrganizeHistoryColumnNames.DestinationFile
                                                  , SqliteEnums.MediaDatabaseLogType.OrganizeHistory
                                                  , whereClause);
                }
                else
                {
                    selectQuery = string.Format("SELECT {1} FROM {2} WHERE {3}"
                                                  , topCount
                                                  , SqliteEnums.OrganizeHistoryColumnNames.DestinationFile
                                                  , SqliteEnums.MediaDatabaseLogType.OrganizeHistory
                                                  , whereClause);
                }
                DataSet dt =  cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(selectQuery);

                if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                    {
                        string file = (dt.Tables[0].Rows[i][0] != DBNull.Value ? Convert.ToString(dt.Tables[0].Rows[i][0]) : "");
                        if (!string.IsNullOrEmpty(file)) listFilePaths.Add(file);
                    }
                }
                return listFilePaths;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetTopFilesNotBackedUp", ex, false);
                listFilePaths.Clear();
                listFilePaths = null;
            }
            return new List<string>();
        }

        /// <summary>
        /// Counts the non-excluded OrganizeHistory rows of a scan, using the newest scan when
        /// bQueryLastScanId is true and writing its id back through scanId. Returns 0 when the scan
        /// id is negative, and -1 when the count cannot be read or the query throws.
        /// OrganizeDestinationFolder is not touched.
        /// </summary>
        public int GetLastOrganizedFilesCount(bool bQueryLastScanId, ref int scanId, ref string OrganizeDestinationFolder)
        {
            int FileCount = -1;
            DataSet dt = null;

            try
            {
                if (bQueryLastScanId)
                {
                    scanId = -1;
                    scanId = GetLastScanId();
                }
                // A scan id of 0 still runs the count; only a negative id returns 0 at once.
                if (scanId < 0)
                {
                    return 0;
                }
                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(string.Format("SELECT COUNT(*) FROM {0} " +
                      "WHERE {0}.{1} = {2} AND {0}.{3} = {4}",
                          SqliteEnums.MediaDatabaseLogType.OrganizeHistory,
                          SqliteEnums.OrganizeHistoryColumnNames.ScanId,
                          scanId,
                          SqliteEnums.OrganizeHistoryColumnNames.ExcludeOrganize,
                          0
                       ));

                if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {
                    FileCount = dt.Tables[0].Rows[0][0] != DBNull.Value ? Convert.ToInt32(dt.Tables[0].Rows[0][0]) : -1;
                }

                if (dt != null)
                {
                    dt.Clear();
                }
                dt = null;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetLastOrganizedFilesCount", ex, false);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Clear();
                }
                dt = null;
            }
            return FileCount;
        }
        /// <summary>
        /// Returns the highest Id in ScanHistory, or -1 when the table is empty (MAX gives NULL) or
        /// the query fails.
        /// </summary>
        public int GetLastScanId()
        {
            int scanResult = -1;
            try
            {
                DataSet dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(string.Format("SELECT MAX({1}) FROM {0} ",
                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                  SqliteEnums.ScanHistoryColumnNames.Id
                ));

                if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {

                    scanResult = dt.Tables[0].Rows[0][0] != DBNull.Value ? Convert.ToInt32(dt.Tables[0].Rows[0][0]) : -1;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetLastScanId", ex, false);
            }
            return scanResult;
        }
        /// <summary>
        /// Returns the highest SummaryId in the revert log's Summary table, read over oDbfRevert,
        /// or -1 when the table is empty or the query fails.
        /// </summary>
        public int GetRevertSummaryId()
        {
            int scanResult = -1;
            try
            {
                DataSet dt =
                    cGlobalSettings.sqliteLogger.oDbfRevert.SelectData(string.Format("SELECT MAX({1}) FROM {0} ",
                      SqliteEnums.RevertLogDatabaseType.Summary,
                      SqliteEnums.RevertLogSummaryColumnNames.SummaryId
                    ));

                if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {
                    scanResult = dt.Tables[0].Rows[0][0] != DBNull.Value ? Convert.ToInt32(dt.Tables[0].Rows[0][0]) : -1;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetRevertSummaryId", ex, false);
            }
            return scanResult;
        }
        public int GetLastExifId()
        {
            // An empty table, like a failed query, gives 0, so the first row's id counts up to 1
            // as SQLite's AUTOINCREMENT gives it.
            int exifIdResult = 0;
            try
            {
                DataSet dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(string.Format("SELECT MAX({1}) FROM {0} ",
                    SqliteEnums.MediaDatabaseLogType.ExifInfo, SqliteEnums.ExifInfoColumnsNames.Id));
                if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {
                    exifIdResult = dt.Tables[0].Rows[0][0] != DBNull.Value ? Convert.ToInt32(dt.Tables[0].Rows[0][0]) : 0;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetLastExifId", ex, false);

            }
            return exifIdResult;
        }
        /// <summary>
        /// Returns the Ids of ScanHistory rows whose DestinationFolder equals one of the given
        /// folders. An error is logged, and the ids read before it are returned.
        /// </summary>
        public List<int> GetScanIds(List<string> destinationFolders)
        {
            List<int> scanResult = new List<int>();
            SQLiteDataReader dt = null;
            try
            {
                // Each folder becomes a quoted SQL literal with its quotes doubled, without the end
                // separator that ScanHistory does not store either. Column 0 of ScanHistory is read
                // as the id.
                string selectStr = string.Format("SELECT * FROM {0} WHERE {1} IN ({2})",
                                                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                  SqliteEnums.ScanHistoryColumnNames.DestinationFolder,
                                                  string.Join(",",
                                                  destinationFolders.Select(x => string.Format("'{0}'", FileFunctions.RemoveEndBackSlash(x ?? "").Replace("'", "''"))).ToArray()));
                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);

                if (dt.HasRows)
                {
                    while(dt.Read())
                    {
                        scanResult.Add(dt.GetInt32(0));
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetScanIds", ex, false);

            }
            finally
            {
                if (dt != null)
                {
                    dt = null;
                }
            }
            return scanResult;
        }

        /// <summary>
        /// Returns the DestinationFolder of each listed scan id, in the order SQLite returns the
        /// rows, which need not be the order of ScanIds.
        /// </summary>
        public List<string> GetOrganizedPathScanIds(List<int> ScanIds)
        {
            List<string> listOrganizedPath = new List<string>();
            SQLiteDataReader dt = null;
            try
            {
                string selectStr = string.Format("SELECT DestinationFolder FROM {0} WHERE {1} IN ({2}) ",
                                                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                  SqliteEnums.ScanHistoryColumnNames.Id,
                                                  string.Join(",", ScanIds.Select(x => x.ToString()).ToArray()));

                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                if (dt.HasRows)
                {
                    while (dt.Read())
                    {
                        if (dt.GetString(0) != null)
                        {
                            listOrganizedPath.Add(dt.GetString(0));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetScanIds", ex, false);

            }
            finally
            {
                if (dt != null)
                {
                    dt = null;
                }
            }
            return listOrganizedPath;
        }

        /// <summary>
        /// Looks for a table of that name in the sqlite_master of the given connection, so passing
        /// oDbfRevert checks the revert log instead. Returns false only when the lookup ran and
        /// found nothing; an exception is logged and gives true.
        /// </summary>
        public bool IsTableExists(string tableName, cSQliteFunction oDBWriter)
        {
            DataSet dt = null;

            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }

                // The name is compared as a quoted literal with single quotes doubled.
                string selectStr = string.Format("SELECT * FROM sqlite_master WHERE name = '{0}' and type ='table'", (tableName ?? "").Replace("'", "''"));
                dt = oDBWriter.SelectData(string.Format(selectStr, SqliteEnums.MediaDatabaseLogType.ScanHistory.ToString()));

                if (dt == null || dt.Tables.Count <= 0 || dt.Tables[0].Rows.Count <= 0)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetRecentScanId", ex, false);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Clear();
                    dt = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets IsReverted to 1 on the listed scans, which GetRevertedScanIds then reports and
        /// LoadOrganizedToDictionary skips. Returns true when ExecuteQuery reports a nonzero
        /// result.
        /// </summary>
        public bool UpdateRevertStatus(List<int> ScanIds)
        {
            try
            {
                string updateQuery = string.Format("UPDATE {0} SET {1} = {2}" +
                                                     " WHERE {3} IN ({4})",
                                                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                  SqliteEnums.ScanHistoryColumnNames.IsReverted,
                                                  1,
                                                  SqliteEnums.ScanHistoryColumnNames.Id,
                                                  string.Join(",", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(ScanIds, x => string.Format("{0}", x))))
                                                  );
                return osqlDBWriter.ExecuteQuery(updateQuery) != 0;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateRevertStatus", ex, false);
                return false;
            }
        }
        /// <summary>
        /// Returns column 0, the id, of every ScanHistory row with IsReverted 1. An error is
        /// logged, and the ids read before it are returned.
        /// </summary>
        public List<int> GetRevertedScanIds()
        {
            List<int> scanResult = new List<int>();
            SQLiteDataReader dt = null;
            try
            {
                string selectStr = string.Format("SELECT * FROM {0} WHERE {1} = 1",
                                                  SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                   SqliteEnums.ScanHistoryColumnNames.IsReverted);
                dt = cGlobalSettings.sqliteLogger.osqlDBWriter.SelectDataReader(selectStr);
                if (dt.HasRows)
                {
                    while (dt.Read())
                    {
                        scanResult.Add(dt.GetInt32(0));
                    }

                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetRevertedScanIds", ex, false);
            }
            finally
            {
                if (dt != null)
                {
                    dt = null;
                }

            }
            return scanResult;
        }
        #endregion
    }

    
}
