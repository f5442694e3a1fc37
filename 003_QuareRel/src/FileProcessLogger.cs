/*
 * Keeps four SQLite databases for a session: a backup database with a per-file BackupLog table and
 * a Summary table, a restore database with a RestoreLog table and its own Summary table, a
 * Signatures database, and an MPU database that holds resume text. InitDB must run before any
 * other data method, because it creates the connection objects that every query uses. Summary
 * columns are read and written one at a time through the Get/Set configuration methods, which rest
 * on the UpdateSummryItem methods. The final-status methods count per-file log rows for one
 * summary id and turn those counts into a single result code. The MPU methods serialise through
 * mpuWriteLock, while signatures follow an insert-or-update pattern keyed on FileId.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Threading;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Data;
using QuareRel.RightBackupClient;

namespace QuareRel
{
    /// <summary>
    /// Responsible for maintaining the Processed logs for a given backup sessions
    /// which shall be later used for generating the summary and for restarting the 
    /// current partial backup
    /// </summary>
    public class FileProcessLogger
    {
        /// <summary>
        /// Column names of the Signatures table. Each member's ToString text is used directly as
        /// the SQL column name in the queries below, so renaming a member changes the column those
        /// queries expect.
        /// </summary>
        public enum eSignatureTblColumnNames
        {
            FileId,
            Signature,
            SignatureLength,
            FilePathCrc
        }
        #region Variables
        
        /// <summary>
        /// Connection to the backup database that holds the BackupLog and Summary tables; it stays
        /// null until InitDB runs.
        /// </summary>
        public cSQliteFunction oDbfBackup;
        /// <summary>
        /// Connection to the restore database that holds the RestoreLog table and a separate
        /// Summary table with restore columns.
        /// </summary>
        public cSQliteFunction oDbfRestore;
        /// <summary>
        /// Connection to the database that stores per-file signature blobs.
        /// </summary>
        public cSQliteFunction oDbfSignatures;
        /// <summary>
        /// Connection to the database that stores MPU resume text keyed by MPUId.
        /// </summary>
        public cSQliteFunction oDbfMPU;

        /// <summary>
        /// Created anew on every InitDB call, so it is null before the first call.
        /// </summary>
        public ReaderWriterLockSlim writeLock;
        public const string SignatureTable = "Signatures";
        public const string MPUTable = "MPU";
        /// <summary>
        /// Makes get, set and delete of MPU resume data exclusive with one another. It is created
        /// in the constructor, not in InitDB, so it stays the same object across repeated InitDB
        /// calls.
        /// </summary>
        private ReaderWriterLockSlim mpuWriteLock;
        /// <summary>
        /// Error codes that both final-status methods return unchanged, without looking at the
        /// per-file log counts.
        /// </summary>
        public static List<cEnums.eErrorCodes> PRIORITY_ERROR_CODES = new List<cEnums.eErrorCodes>(new cEnums.eErrorCodes[]{
            cEnums.eErrorCodes.UNAUTHORIZED,
            cEnums.eErrorCodes.CLIENT_SERVICE_NOT_RUNNING,
            cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME_RESTART_FAIL,
            cEnums.eErrorCodes.SERVICE_PRECONDITION_FAILED,
            cEnums.eErrorCodes.SERVICE_UNAUTHORIZED,
            cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed,
            cEnums.eErrorCodes.USER_QUOTA_EXCEEDED,
            cEnums.eErrorCodes.CLIENT_INTRUPTED_LOW_BATTARY,
            cEnums.eErrorCodes.CLIENT_INTRUPTED_NOT_ON_POWER,
            cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE,
            cEnums.eErrorCodes.BACKUP_CANCELLED
        });
        #endregion

        /// <summary>
        /// Column names of the MPU table. As with the signature enum, each ToString result is used
        /// as the SQL identifier.
        /// </summary>
        public enum eMPUTblColumnNames
        {
            MPUId,
            MPUResumeData
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public FileProcessLogger()
        {
            // Only the MPU lock is set up here; the database fields and writeLock wait for InitDB.
            mpuWriteLock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Function to Initialise at the start of the Get File notification
        /// </summary>
        public cEnums.eErrorCodes InitDB()
        {
            // Each call replaces writeLock and all four connection objects with new instances, so
            // callers that keep references to the old objects will not see the new connections.
            writeLock = new ReaderWriterLockSlim();

            oDbfBackup = new cSQliteFunction();
            oDbfRestore = new cSQliteFunction();
            oDbfSignatures = new cSQliteFunction();
            oDbfMPU = new cSQliteFunction();
            try
            {
                // CREATE TABLE IF NOT EXISTS lets InitDB run again on an existing file and keep
                // the rows already logged there.
                oDbfBackup.CreateConnection(cGlobalSettings.GetUserBackupLogDbStoredPath());
                oDbfBackup.ExecuteQuery(String.Format( "CREATE TABLE IF NOT EXISTS {0} (RowID INTEGER PRIMARY KEY AUTOINCREMENT, FileId INTEGER NOT NULL, Crc INTEGER NOT NULL, Status INTEGER NOT NULL, SummaryId INTEGER)", LogType.BackupLog.ToString()));
                // The Summary schema comes from RBProcessSummaryColumnNames: each member
                // contributes its name followed by the text of its description attribute. For
                // example, a member X whose description is "INTEGER" yields "X INTEGER", and the
                // fragments are joined with ", ". Because of IF NOT EXISTS, a newly added enum
                // member becomes a column only when the table is first created.
                oDbfBackup.ExecuteQuery(String.Format("CREATE TABLE IF NOT EXISTS {0} (" + String.Join(", ",(from RBProcessSummaryColumnNames x in Enum.GetValues(typeof(RBProcessSummaryColumnNames)) select x.ToString() + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray()) + ")", LogType.Summary.ToString()));

                oDbfRestore.CreateConnection(cGlobalSettings.GetUserRestoreLogDbStoredPath());
                // Same per-file log layout as BackupLog, but written to the restore database file.
                oDbfRestore.ExecuteQuery(String.Format("CREATE TABLE IF NOT EXISTS {0} (RowID INTEGER PRIMARY KEY AUTOINCREMENT, FileId INTEGER NOT NULL, Crc INTEGER NOT NULL, Status INTEGER NOT NULL, SummaryId INTEGER)", LogType.RestoreLog.ToString()));
                // Restore Summary columns are built the same way from RBRestoreSummaryColumnNames.
                // The table is also named Summary, but it lives in the restore file.
                oDbfRestore.ExecuteQuery(String.Format("CREATE TABLE IF NOT EXISTS {0} (" + String.Join(", ", (from RBRestoreSummaryColumnNames x in Enum.GetValues(typeof(RBRestoreSummaryColumnNames)) select x.ToString() + " " + EnumUtils.stringValueOfDescAttr(x)).ToArray()) + ")", LogType.Summary.ToString()));

                oDbfSignatures.CreateConnection(cGlobalSettings.GetUserSignatureDbStoredPath());
                // FileId is an INTEGER PRIMARY KEY, so SQLite assigns a value when an insert
                // leaves it out. SetSignature's insert path relies on this.
                oDbfSignatures.ExecuteQuery(String.Format("CREATE TABLE IF NOT EXISTS {0} ( FileId INTEGER PRIMARY KEY, Signature BLOB, SignatureLength INTEGER, FilePathCrc INTEGER NOT NULL)", FileProcessLogger.SignatureTable));

                oDbfMPU.CreateConnection(cGlobalSettings.GetUserMPUDbStoredPath());
                // MPUId is an INTEGER PRIMARY KEY in the same way, so new rows get their id from
                // SQLite.
                oDbfMPU.ExecuteQuery(String.Format("CREATE TABLE IF NOT EXISTS {0} ( MPUId INTEGER PRIMARY KEY ASC, MPUResumeData BLOB)", FileProcessLogger.MPUTable));
                
                return cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                // A failure at any step returns CLIENT_FAILED. Connections created before the
                // failing step stay assigned to their fields.
                cGlobalSettings.oLogger.WriteLogException("FileProcessLogger.InitDB", ex);
                return cEnums.eErrorCodes.CLIENT_FAILED;
            }
        }

        /// <summary>
        /// Function to get MPU Resume data 
        /// </summary>
        public string GetMPUResumeData(UInt32 ID)
        {
            try
            {
                // Takes the write lock even though this method only reads, so a read cannot
                // interleave with a set or delete.
                mpuWriteLock.EnterWriteLock();
                // The literal "MPU" is the same name as MPUTable.
                DataSet oDs = oDbfMPU.SelectData(String.Format("select MPUResumeData from {0} where {1} = {2}", "MPU", FileProcessLogger.eMPUTblColumnNames.MPUId, ID));

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    var objLink = oDs.Tables[0].Rows[0][FileProcessLogger.eMPUTblColumnNames.MPUResumeData.ToString()];
                    // Returns null for a row whose data column is NULL. It also returns null after
                    // the method ends when no row matches or an exception was logged.
                    if (objLink == DBNull.Value)
                        return null;
                    // Text is stored as UTF-16 bytes (Encoding.Unicode), matching
                    // SetMPUResumeData; for example, "ab" is stored as 4 bytes and decodes back to
                    // "ab".
                    return Encoding.Unicode.GetString((byte[])objLink);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetMPUResumeData", ex);
            }
            finally
            {
                // The finally block runs on every exit, including the early returns inside try, so
                // the lock is released on each path.
                mpuWriteLock.SafeExitWriteLock();
            }
            return null;
        }

        /// <summary>
        /// Function to set MPU Resume data 
        /// </summary>
        public UInt32 SetMPUResumeData(UInt32 ID, string mpuResumeData)
        {
            try
            {
                // The lock is taken before the empty check, and the early return below still
                // releases it through finally.
                mpuWriteLock.EnterWriteLock();

                // Null or empty data returns 0 and writes nothing, even when ID names an existing
                // row.
                if (string.IsNullOrEmpty(mpuResumeData))
                    return 0;

                bool bInsertDataBlock = true;
                
                // An ID of 0 always inserts. A nonzero ID updates the row if it exists, and
                // otherwise falls through to an insert.
                if (ID > 0)
                {
                    string strDeleteQuery = String.Format("{0} = {1}", FileProcessLogger.eMPUTblColumnNames.MPUId.ToString(), ID);
                    if (oDbfMPU.getCount(FileProcessLogger.MPUTable, FileProcessLogger.eMPUTblColumnNames.MPUId.ToString(), strDeleteQuery) > 0)
                    {
                        // Only MPUResumeData is updated, and the match is made through a bound
                        // @MPUId parameter.
                        oDbfMPU.updateData(FileProcessLogger.MPUTable, new string[] { FileProcessLogger.eMPUTblColumnNames.MPUResumeData.ToString() }, new byte[] { (byte)cSQliteFunction.DataType.Binary }, new Object[] { Encoding.Unicode.GetBytes(mpuResumeData) }, String.Format("{0} = @{0}", FileProcessLogger.eMPUTblColumnNames.MPUId), new string[] { FileProcessLogger.eMPUTblColumnNames.MPUId.ToString() }, new byte[] { (byte)cSQliteFunction.DataType.Number }, new Object[] { ID });
                        bInsertDataBlock = false;
                    }
                }
                if (bInsertDataBlock)
                {
                    // ID is passed by reference and returned at the end, so whatever insertData
                    // leaves in it becomes the caller's id for later get and delete calls.
                    oDbfMPU.insertData(FileProcessLogger.MPUTable, new string[] { FileProcessLogger.eMPUTblColumnNames.MPUResumeData.ToString() }, new byte[] { (byte)cSQliteFunction.DataType.Binary }, new Object[] { Encoding.Unicode.GetBytes(mpuResumeData) }, FileProcessLogger.eMPUTblColumnNames.MPUId.ToString(), ref ID, false);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SetMPUResumeData", ex);
            }
            finally
            {
                mpuWriteLock.SafeExitWriteLock();
            }

            // If an exception occurs, the ID is returned as it stood when the exception was
            // logged.
            return ID;
        }

        public bool DeleteMPUResumeData(UInt32 ID)
        {
            try
            {
                mpuWriteLock.EnterWriteLock();
                // ID is unsigned, so this test only catches 0. A zero id is treated as nothing to
                // delete and reported as success.
                if (ID <= 0)
                    return true;

               // Returns true only when at least one row was removed; an id with no row gives
               // false.
               return oDbfMPU.ExecuteQuery(String.Format("DELETE FROM {0} WHERE {1} = {2}", FileProcessLogger.MPUTable, FileProcessLogger.eMPUTblColumnNames.MPUId.ToString(), ID)) >= 1 ;
                    
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("DeleteMPUResumeData", ex);
            }
            finally
            {
                mpuWriteLock.SafeExitWriteLock();
            }
            return false;
        }

        /// <summary>
        /// Reads the signature blob and its stored length for one FileId. It returns null with
        /// nSigLength 0 when no row matches, when the columns are NULL, or after a logged
        /// exception. It takes no lock.
        /// </summary>
        public byte[] GetSignatureFromId(uint FileID, ref int nSigLength)
        {
            byte[] sig = null;
            nSigLength = 0;
            try
            {
                DataSet oDs = oDbfSignatures.SelectData(String.Format("select Signature, SignatureLength from {0} where {1} = {2}", "Signatures", FileProcessLogger.eSignatureTblColumnNames.FileId, FileID));

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    var ret = oDs.Tables[0].Rows[0][FileProcessLogger.eSignatureTblColumnNames.Signature.ToString()];
                    // A NULL blob becomes a null array and a NULL length becomes 0, so a caller
                    // can test either value.
                    sig = (byte[])(ret == DBNull.Value ? null : ret);
                    ret = oDs.Tables[0].Rows[0][FileProcessLogger.eSignatureTblColumnNames.SignatureLength.ToString()];
                    nSigLength = Convert.ToInt32(ret == DBNull.Value ? 0 : ret);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetSignatureFromId", ex);
            }

            return sig;
        }

        /// <summary>
        /// Stores a signature as insert-or-update keyed by FileId and returns the row's id. The
        /// update path rewrites only Signature and SignatureLength, so fileCrc is written only when
        /// a new row is inserted. An nFileid of 0 always inserts.
        /// </summary>
        public UInt32 SetSignature(byte[] big_Sig, Int64 SigLength, Int64 fileCrc, UInt32 nFileid)
        {
            try
            {
                bool bInsertDataBlock = true;
                if (nFileid > 0)
                {
                    string strDeleteQuery = String.Format("{0} = {1}", FileProcessLogger.eSignatureTblColumnNames.FileId.ToString(), nFileid);
                    if (oDbfSignatures.getCount(FileProcessLogger.SignatureTable, FileProcessLogger.eSignatureTblColumnNames.FileId.ToString(), strDeleteQuery) > 0)
                    {
                        oDbfSignatures.updateData(FileProcessLogger.SignatureTable, new string[] { FileProcessLogger.eSignatureTblColumnNames.Signature.ToString(), FileProcessLogger.eSignatureTblColumnNames.SignatureLength.ToString()}, new byte[] { (byte)cSQliteFunction.DataType.Binary, (byte)cSQliteFunction.DataType.Long }, new Object[] { big_Sig, SigLength}, String.Format("{0} = @{0}", FileProcessLogger.eSignatureTblColumnNames.FileId), new string[] { FileProcessLogger.eSignatureTblColumnNames.FileId.ToString() }, new byte[] { (byte)cSQliteFunction.DataType.Number }, new Object[] { nFileid });
                        bInsertDataBlock = false;
                    }
                }
                if (bInsertDataBlock)
                {
                    // FileId is left out of the column list so the table's integer key supplies
                    // it, and nFileid is passed by reference to carry back the resulting id.
                    oDbfSignatures.insertData(FileProcessLogger.SignatureTable, new string[] { FileProcessLogger.eSignatureTblColumnNames.FilePathCrc.ToString(), FileProcessLogger.eSignatureTblColumnNames.Signature.ToString(), FileProcessLogger.eSignatureTblColumnNames.SignatureLength.ToString()}, new byte[] { (byte)cSQliteFunction.DataType.Long, (byte)cSQliteFunction.DataType.Binary, (byte)cSQliteFunction.DataType.Long }, new Object[] { fileCrc, big_Sig, SigLength }, FileProcessLogger.eSignatureTblColumnNames.FileId.ToString(), ref nFileid, false);
                }
            }
            catch (Exception e)
            {
                // If an exception occurs, the incoming nFileid is returned unchanged, so callers
                // cannot tell from the return value alone that the write failed.
                cGlobalSettings.oLogger.WriteLogException("SetSignatue io", e);
            }

            return nFileid;
        }

        /// <summary>
        /// Writes one backup Summary column for one summary id. The value goes through
        /// Convert.ToString, and each single quote is doubled, so O'Neil is stored from 'O''Neil'.
        /// Summary id 0 is only logged. Exceptions are not caught here, so they reach the caller.
        /// </summary>
        public void UpdateSummryItem<T>(UInt32 nSummaryId, RBProcessSummaryColumnNames oCol, T Value)
        {
            if (nSummaryId > 0)
            {
                oDbfBackup.ExecuteQuery(String.Format("UPDATE {0} SET {1} = '{2}' WHERE {3} = '{4}'", new Object[] { LogType.Summary.ToString(), oCol.ToString(), Convert.ToString(Value).Replace("'", "''"), RBProcessSummaryColumnNames.SummaryId.ToString(), nSummaryId }));
            }
            else
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Could not update value, invalid summaryId::" + nSummaryId, false);
            }
        }

        /// <summary>
        /// Reads one Summary column as a string and converts it with Convert.ChangeType. For
        /// example, a stored "42" read with T=int gives 42. It returns false, with oRetVal left at
        /// default(T), when the value is empty or NULL, when the conversion fails, or when the
        /// query throws.
        /// </summary>
        public bool GetConfigurationValue<T>(RBProcessSummaryColumnNames sKey, UInt32 nSummaryId, out T oRetVal)
        {
            oRetVal = default(T);
            var value = string.Empty;
            bool bRet = false;
            try
            {
                value = oDbfBackup.getScalarString(String.Format("select {0} from {1} where {2} = {3}", new Object[] { sKey, LogType.Summary.ToString(), RBProcessSummaryColumnNames.SummaryId.ToString(), nSummaryId }));

                if (!string.IsNullOrEmpty(value))
                {
                    oRetVal = (T)Convert.ChangeType(value, typeof(T));
                    bRet = true;
                }
                else
                    bRet = false;
            }
            catch (Exception ex)
            {
                bRet = false;
                cGlobalSettings.oLogger.WriteLogException("GetConfigurationValue", ex);
            }
            return bRet;
        }



        /// <summary>
        /// Sets a backup Summary column. When IncrementExisting is true, it first reads the current
        /// value as text and adds to it, but only for Int32 or Int64. Any other type, or a missing
        /// value, is simply overwritten.
        /// </summary>
        public void SetConfigurationValue<T>(RBProcessSummaryColumnNames sKey, T Value, UInt32 nSummaryId, bool IncrementExisting)
        {
            try
            {
                //If Octrement is true than Increment in the LOG table, applicable only for long and int type values
                if (IncrementExisting == true)
                {
                    string temp = string.Empty;
                    if (GetConfigurationValue<string>(sKey, nSummaryId, out temp) && !string.IsNullOrEmpty(temp))
                    {
                        if (typeof(T) == typeof(Int64) || typeof(T) == typeof(Int32))
                        {
                            // The sum is done in Int64 and converted back to T. For example, a
                            // stored "10" plus Value 5 writes 15. A sum beyond Int32's range for
                            // T=int throws, and the catch logs it without writing anything.
                            Value = (T)Convert.ChangeType(Convert.ToInt64(temp) + Convert.ToInt64(Value), typeof(T));
                        }
                    }
                }

                UpdateSummryItem<T>(nSummaryId, sKey, Value);
            }
            catch (Exception ex)
            {
                // Exceptions from the read, the addition or UpdateSummryItem all end here. The
                // column keeps its previous value.
                cGlobalSettings.oLogger.WriteLog(String.Format("{0} SetConfigurationValue Exception: {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Builds a backup summary object from one Summary row: the given id, or the highest
        /// SummaryId when nSummaryId is 0. It returns null when there is no row, or when any column
        /// fails conversion; for example, Convert.ToInt32 throws on a NULL cell.
        /// </summary>
        public cRbBackupLogSummary GetLastBackupDetail(UInt32 nSummaryId = 0)
        {
            cRbBackupLogSummary details = null;
            try
            {
                //1. First get latest Sid
                string strQuery = String.Format("SELECT * FROM '{0}' WHERE {1}={2} ORDER BY {1} DESC LIMIT 1", LogType.Summary.ToString(), RBProcessSummaryColumnNames.SummaryId.ToString(), nSummaryId);
                string strDef = String.Format("SELECT * FROM '{0}' ORDER BY {1} DESC LIMIT 1", LogType.Summary.ToString(), RBProcessSummaryColumnNames.SummaryId.ToString());
                
                // The default query sorts by SummaryId descending, so "latest" here means the
                // largest id.
                DataSet ds = oDbfBackup.SelectData(nSummaryId > 0 ? strQuery : strDef, LogType.Summary.ToString());
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    details = new cRbBackupLogSummary();
                    details.BeginTime = cGlobalSettings.GetDateTimeInGlobalFormat(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.BeginTime.ToString()].ToString());
                    details.EndTime = cGlobalSettings.GetDateTimeInGlobalFormat(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.EndTime.ToString()].ToString());
                    details.TotalFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.TotalFiles.ToString()]);
                    details.AddedFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.AddedFiles.ToString()]);
                    details.ModifiedFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.ModifiedFiles.ToString()]);
                    details.DeletedFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.DeletedFiles.ToString()]);
                    details.UnchangedFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.UnchangedFiles.ToString()]);
                    details.Unprocessed = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.Unprocessed.ToString()]);
                    details.InterruptCode = (cEnums.eErrorCodes)ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.InterruptCode.ToString()];
                    details.BackupType = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.BackupType.ToString()]);
                    details.TypeReason = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.TypeReason.ToString()]);
                    details.SummaryId = Convert.ToInt32(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.SummaryId.ToString()]);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetLastBackupDetail", ex);
            }

            return details;
        }

        public bool GetLastSuccessBackupFromLog(out DateTime EndTime)
        {
            bool bRetVal = false;
            // EndTime defaults to the current UTC time so the out parameter is always set. It is
            // meaningful only when the method returns true.
            EndTime = DateTime.UtcNow;
            try
            {
                //1. First get last Success Scheduled backup
                string strQuery = String.Format("SELECT * FROM '{0}' WHERE ({2}={3} OR {2}={4}) ORDER BY {1} DESC LIMIT 1", new Object[] { LogType.Summary.ToString(),
                    RBProcessSummaryColumnNames.SummaryId.ToString(), RBProcessSummaryColumnNames.InterruptCode.ToString(), 
                    (int)cEnums.eErrorCodes.SUCCESS, (int)cEnums.eErrorCodes.SSCHEDULER_SUCCESS });
                // Picks the summary with the highest SummaryId whose InterruptCode is SUCCESS or
                // SSCHEDULER_SUCCESS. Rows with other codes are skipped, even if they are newer.
                DataSet ds = oDbfBackup.SelectData(strQuery);
                
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    EndTime = cGlobalSettings.GetDateTimeInGlobalFormat(ds.Tables[0].Rows[0][RBProcessSummaryColumnNames.EndTime.ToString()].ToString());
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetLastSuccessBackupFromLog", ex);
            }

            return bRetVal;
        }

        /// <summary>
        /// Function to Check if Smart Backup is done till now or not 
        /// </summary>
        public bool IsSmartBackupDoneOnce()
        {
            bool bRetVal = false;
            try
            {
                // A null connection means InitDB has not run. In that case the method reports that
                // no smart backup has happened, instead of throwing.
                if (oDbfBackup == null)
                {
                    return false;
                }
                // Any Summary row whose BackupType equals SMART_BACKUP makes the result true.
                bRetVal = oDbfBackup.getCount(LogType.Summary.ToString(), RBProcessSummaryColumnNames.SummaryId.ToString(), String.Format("{0}={1}", RBProcessSummaryColumnNames.BackupType.ToString(), (int)cEnums.BackupType.SMART_BACKUP)) != 0;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("IsSmartBackupDoneOnce", ex);
            }

            return bRetVal;
        }
        #region for restore functions

        /// <summary>
        /// Restore counterpart of UpdateSummryItem. It writes to the restore database's Summary
        /// table, with the same quote doubling and the same skip for summary id 0.
        /// </summary>
        public void UpdateRestoreSummryItem<T>(UInt32 nSummaryId, RBRestoreSummaryColumnNames oCol, T Value)
        {
            if (nSummaryId > 0)
            {
                oDbfRestore.ExecuteQuery(String.Format("UPDATE {0} SET {1} = '{2}' WHERE {3} = '{4}'", new Object[] { LogType.Summary.ToString(), oCol.ToString(), Convert.ToString(Value).Replace("'", "''"), RBRestoreSummaryColumnNames.SummaryId.ToString(), nSummaryId }));
            }
            else
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Could not update value, invalid summaryId::" + nSummaryId, false);
            }
        }

        /// <summary>
        /// Restore counterpart of GetConfigurationValue. It reads from oDbfRestore and returns
        /// false on an empty value, a NULL value, a conversion error or a query error.
        /// </summary>
        public bool GetRestoreConfigurationValue<T>(RBRestoreSummaryColumnNames sKey, UInt32 nSummaryId, out T oRetVal)
        {
            oRetVal = default(T);
            var value = string.Empty;
            bool bRet = false;
            try
            {
                value = oDbfRestore.getScalarString(String.Format("select {0} from {1} where {2} = {3}", new Object[] { sKey, LogType.Summary.ToString(), RBRestoreSummaryColumnNames.SummaryId.ToString(), nSummaryId }));

                if (!string.IsNullOrEmpty(value))
                {
                    oRetVal = (T)Convert.ChangeType(value, typeof(T));
                    bRet = true;
                }
                else
                    bRet = false;
            }
            catch (Exception ex)
            {
                bRet = false;
                cGlobalSettings.oLogger.WriteLogException("GetRestoreConfigurationValue", ex);
            }
            return bRet;
        }

        /// <summary>
        /// Restore counterpart of SetConfigurationValue. Increments apply only to Int32 and Int64,
        /// and are computed in Int64 from the stored text. For example, a stored "3" plus 2 writes
        /// 5.
        /// </summary>
        public void SetRestoreConfigurationValue<T>(RBRestoreSummaryColumnNames sKey, T Value, UInt32 nSummaryId, bool IncrementExisting)
        {
            try
            {
                //If Octrement is true than Increment in the LOG table, applicable only for long and int type values
                if (IncrementExisting == true)
                {
                    string temp = string.Empty;
                    if (GetRestoreConfigurationValue<string>(sKey, nSummaryId, out temp) && !string.IsNullOrEmpty(temp))
                    {
                        if (typeof(T) == typeof(Int64) || typeof(T) == typeof(Int32))
                        {
                            Value = (T)Convert.ChangeType(Convert.ToInt64(temp) + Convert.ToInt64(Value), typeof(T));
                        }
                    }
                }

                UpdateRestoreSummryItem<T>(nSummaryId, sKey, Value);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0} SetRestoreConfigurationValue Exception: {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// for restore operation, final error code
        /// </summary>
        public cEnums.eErrorCodes GetRestoreLastLogFinalErrorStatus(cEnums.eErrorCodes oErrorcode, UInt32 nSummaryId)
        {
            // Turns a restore run into one result code. Priority codes pass straight through.
            // Otherwise, RestoreLog rows for the summary are counted in total and with SUCCESS
            // status. If no summary row is found, details is null, the count lines throw, and the
            // incoming code is returned after logging.
            cRbRestoreLogSummary details = null;
            try
            {
                // if error code is priority error then return same
                if (PRIORITY_ERROR_CODES.Contains(oErrorcode))
                {
                    return oErrorcode;
                }
                // With nSummaryId 0, this loads the summary with the highest SummaryId.
                details = GetLastRestoreDetail(nSummaryId);
                //Success error code type
                List<int> nxCodeType1 = new List<int> { (int)cEnums.eErrorCodes.SUCCESS };
                // Makes an SQL IN list from the success codes. With one code, the list is just
                // that code's integer value.
                string nxCodeType1CSV = string.Join(", ", nxCodeType1.Select(x => x.ToString()).ToArray());
                //Check for items with alternate status
                UInt32 total = oDbfRestore.getCount(LogType.RestoreLog.ToString(), details.SummaryId.ToString(), String.Format("{0}={1}", RestoreLogColumnNames.SummaryId.ToString(), details.SummaryId));
                UInt32 nx1Count = oDbfRestore.getCount(LogType.RestoreLog.ToString(), BackupLogColumnNames.Status.ToString(), String.Format("{0}={1} AND ({2} in ({3}))", RestoreLogColumnNames.SummaryId.ToString(), details.SummaryId, RestoreLogColumnNames.Status, nxCodeType1CSV));

                // Traced cases: total 0 gives FAILED; 10 of 10 successful gives SUCCESS; 7 of 10
                // gives COMPLETED_WITH_ERRORS; 0 of 10 gives FAILED.
                if (total == 0) //either execption or total failure.
                {
                    oErrorcode = cEnums.eErrorCodes.CLIENT_RESTORE_FAILED;
                }
                else if (total == nx1Count)
                {
                    oErrorcode = cEnums.eErrorCodes.SUCCESS;
                }
                else if (nx1Count > 0 && total > 0)
                {
                    //Some thing went wrong partial backup failed
                    oErrorcode = cEnums.eErrorCodes.CLIENT_RESTORE_COMPLETED_WITH_ERRORS;
                }
                else if (nx1Count == 0 && total > 0)
                {
                    oErrorcode = cEnums.eErrorCodes.CLIENT_RESTORE_FAILED;
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Unexpected state\noErrorcode:{0}\nTotalCount:{1}\nnx1Count:{2}\nSummaryid:{3}", new Object[] { oErrorcode, total, nx1Count, details.SummaryId });
                    oErrorcode = cEnums.eErrorCodes.CLIENT_RESTORE_FAILED;
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0}::RestoreLog GetLastLogFinalErrorStatus reason : {1}", this, ex.Message), false);
            }
            finally
            {
                // Only clears the local reference; the returned code does not depend on it.
                details = null;
            }

            return oErrorcode;
        }

        /// <summary>
        /// for backup operation, final error code
        /// </summary>
        public cEnums.eErrorCodes GetBackupLastLogFinalErrorStatus(cEnums.eErrorCodes oErrorcode, cClientEnum.SCAN_BACKUP_TYPE scanBackupTypeInput, bool bScanOnly, UInt32 nSummaryId)
        {
            // Turns a backup run into one result code. Priority codes pass straight through.
            // Otherwise, BackupLog rows for the summary are counted: the total, those with SUCCESS
            // or CLIENT_ATTRIB_CHANGED, and those with CLIENT_SKIP_SESSION_IN_BTS_MODE. A missing
            // summary row makes details null, and the incoming code is returned after the
            // exception is logged.
            cRbBackupLogSummary details = null;
            try
            {
                // if error code is priority error then return same
                if (PRIORITY_ERROR_CODES.Contains(oErrorcode))
                {
                    return oErrorcode;
                }

                // With nSummaryId 0, this uses the summary with the highest SummaryId.
                details = GetLastBackupDetail(nSummaryId);
                //Success error code type
                List<int> nxCodeType1 = new List<int> { (int)cEnums.eErrorCodes.SUCCESS, (int)cEnums.eErrorCodes.CLIENT_ATTRIB_CHANGED};
                // Comma-joined integer codes used inside the IN clause. Both success codes count
                // as a finished file.
                string nxCodeType1CSV = string.Join(", ", nxCodeType1.Select(x => x.ToString()).ToArray());
                
                //Skipped BTS
                List<int> nxCodeType2 = new List<int> { (int)cEnums.eErrorCodes.CLIENT_SKIP_SESSION_IN_BTS_MODE };
                // The skipped-session code is counted separately. It counts toward success only
                // when at least one row succeeded.
                string nxCodeType2CSV = string.Join(", ", nxCodeType2.Select(x => x.ToString()).ToArray());
                
                //Check for items with alternate status
                //(200, 8)
                UInt32 total = oDbfBackup.getCount(LogType.BackupLog.ToString(), details.SummaryId.ToString(), String.Format("{0}={1}", BackupLogColumnNames.SummaryId.ToString(), details.SummaryId));
                UInt32 nx1Count = oDbfBackup.getCount(LogType.BackupLog.ToString(), BackupLogColumnNames.Status.ToString(), String.Format("{0}={1} AND ({2} in ({3}))", new Object[] { BackupLogColumnNames.SummaryId.ToString(), details.SummaryId, BackupLogColumnNames.Status, nxCodeType1CSV }));
                UInt32 nx2Count = oDbfBackup.getCount(LogType.BackupLog.ToString(), BackupLogColumnNames.Status.ToString(), String.Format("{0}={1} AND ({2} in ({3}))", new Object[] { BackupLogColumnNames.SummaryId.ToString(), details.SummaryId, BackupLogColumnNames.Status, nxCodeType2CSV }));
                
                // A scheduled scan that logged no file rows counts as SUCCESS. Any other run with
                // zero rows is a failure.
                if (total == 0 && scanBackupTypeInput == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_SCHEDULE)
                {
                    //This is for BTS scan case only
                    oErrorcode = cEnums.eErrorCodes.SUCCESS;
                }
                else if (total == 0) //either execption or total failure.
                {
                    oErrorcode = cEnums.eErrorCodes.CLIENT_BACKUP_FAILED;
                }
                else if (total == nx1Count )
                {
                    oErrorcode = cEnums.eErrorCodes.SUCCESS;
                }
                else if (nx1Count > 0 && total > 0)
                {
                    // Skipped rows make up the remainder. For example, total 10 with 8 successful
                    // and 2 skipped gives SUCCESS. With 8 successful and 1 skipped, the one
                    // leftover row makes it COMPLETED_WITH_ERRORS.
                    if (total == nx1Count + nx2Count)
                    {
                        oErrorcode = cEnums.eErrorCodes.SUCCESS;
                    }
                    else
                    {
                        // Some thing went wrong partial backup failed
                        oErrorcode = cEnums.eErrorCodes.CLIENT_BACKUP_COMPLETED_WITH_ERRORS;
                    }
                }
                else if (nx1Count == 0 && total > 0)
                {
                    // Here no row succeeded, even if every row was skipped. For example, 0
                    // successful with 10 skipped gives CLIENT_BACKUP_FAILED.
                    oErrorcode = cEnums.eErrorCodes.CLIENT_BACKUP_FAILED;
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Unexpected state\noErrorcode:{0}\nTotalCount:{1}\nnx1Count:{2}\nSummaryid:{3}",new object[]{oErrorcode, total, nx1Count, details.SummaryId});
                    oErrorcode = cEnums.eErrorCodes.CLIENT_BACKUP_FAILED;
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0}::BackupLog GetLastLogFinalErrorStatus reason : {1}", this, ex.Message), false);
            }
            finally
            {
                details = null;
            }

            return oErrorcode;
        }

        /// <summary>
        /// Returns true when the summary's BackupLog has at least one row whose Status is outside
        /// the accepted set: SUCCESS, the session skip code, CLIENT_ATTRIB_CHANGED and
        /// CLIENT_SKIP_FILE_MORE_THAN_100MB. Summary id 0, a missing connection or an exception all
        /// give false.
        /// </summary>
        public bool IsBackupLogHasMultipleErrorCodes(UInt32 nSummaryId)
        {
            try
            {
                if (nSummaryId <= 0 || oDbfBackup == null)
                {
                    return false;
                }
                //Success error code type
                List<int> nxCodeType = new List<int> { (int)cEnums.eErrorCodes.SUCCESS, (int)cEnums.eErrorCodes.CLIENT_SKIP_SESSION_IN_BTS_MODE, (int)cEnums.eErrorCodes.CLIENT_ATTRIB_CHANGED, (int)cEnums.eErrorCodes.CLIENT_SKIP_FILE_MORE_THAN_100MB };
                string nxCodeTypeCSV = string.Join(", ", nxCodeType.Select(x => x.ToString()).ToArray());

                // NOT IN over the accepted codes. For example, rows with statuses SUCCESS and
                // CLIENT_ATTRIB_CHANGED give false, and adding one CLIENT_BACKUP_FAILED row makes
                // the result true.
                if (oDbfBackup.getCount(LogType.BackupLog.ToString(), BackupLogColumnNames.Status.ToString(), String.Format("{0}={1} AND ({2} not in ({3}))", new Object[] { BackupLogColumnNames.SummaryId.ToString(), nSummaryId, BackupLogColumnNames.Status, nxCodeTypeCSV })) > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0}::BackupLog IsBackupLogHasMultipleErrorCodes reason : {1}", this, ex.Message), false);
            }

            return false;
        }

        /// <summary>
        /// Restore counterpart of GetLastBackupDetail. It reads the given id's row, or the highest
        /// SummaryId when nSummaryId is 0. It returns null when there is no row or when a column
        /// conversion throws; that error is logged as a message, not as an exception entry.
        /// </summary>
        public cRbRestoreLogSummary GetLastRestoreDetail(UInt32 nSummaryId)
        {
            cRbRestoreLogSummary details = null;
            try
            {
                //1. First get latest Sid
                string strQuery = String.Format("SELECT * FROM '{0}' WHERE {1}={2} ORDER BY {1} DESC LIMIT 1", LogType.Summary.ToString(), RBRestoreSummaryColumnNames.SummaryId.ToString(), nSummaryId);
                string strDef = String.Format("SELECT * FROM '{0}' ORDER BY {1} DESC LIMIT 1", LogType.Summary.ToString(), RBRestoreSummaryColumnNames.SummaryId.ToString());

                // Both queries read the Summary table of the restore database, not the backup one.
                DataSet ds = oDbfRestore.SelectData(nSummaryId > 0 ? strQuery : strDef, LogType.Summary.ToString());
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    details = new cRbRestoreLogSummary();
                    details.BeginTime = cGlobalSettings.GetDateTimeInGlobalFormat(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.BeginTime.ToString()].ToString());
                    details.EndTime = cGlobalSettings.GetDateTimeInGlobalFormat(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.EndTime.ToString()].ToString());
                    details.TotalFiles = Convert.ToInt32(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.TotalFiles.ToString()]);
                    details.Unprocessed = Convert.ToInt32(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.Unprocessed.ToString()]);
                    details.InterruptCode = (cEnums.eErrorCodes)ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.InterruptCode.ToString()];
                    details.RestoreType = Convert.ToInt32(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.RestoreType.ToString()]);
                    details.TypeReason = Convert.ToInt32(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.TypeReason.ToString()]);
                    details.SummaryId = Convert.ToInt32(ds.Tables[0].Rows[0][RBRestoreSummaryColumnNames.SummaryId.ToString()]);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0}::RestoreLog GetLastRestoreDetail reason : {1}", this, ex.Message), false);
            }

            return details;
        }

        #endregion for restore functions
    }
}
