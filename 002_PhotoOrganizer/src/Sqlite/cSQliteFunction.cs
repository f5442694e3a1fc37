using System;

using System.Data;
using System.Data.SQLite;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using PhotoOrganizerCore;
using System.Threading;
using QuareRel;
using QuareRel.Engine;

namespace PhotoOrganizer.Sqlite
{
    public class cSQliteFunction
    {
        /// <summary>
        /// Main connection for the query, count, scalar, insert, update, delete and drop helpers.
        /// It is public, so callers may read or replace it. CloseDbConnection sets it to null; the
        /// helpers that touch it then fail until CreateConnection builds a new one.
        /// </summary>
        public SQLiteConnection dbconn;
        /// <summary>
        /// Reassigned by nearly every helper to the command it is about to run, so it only ever
        /// holds the most recent command.
        /// </summary>
        private SQLiteCommand dbcmd;
        private SQLiteCommand dbcmdcommon;

        /// <summary>
        /// SelectData, getCount, getSpywareMax and the ref insertData replace this with a new
        /// DataSet on each call. The set SelectData returns is this same object, so callers keep
        /// their own reference rather than reading the field after another call.
        /// </summary>
        public System.Data.DataSet ds;
        private System.Data.SQLite.SQLiteDataAdapter dbadapter;

        /// <summary>
        /// Floor used by getSpywareMax: a stored maximum below it is raised to it, e.g. a largest
        /// value of 42 comes back as 100000.
        /// </summary>
        public uint uiMinId = 100000;

        /// <summary>
        /// The short CreateConnection and CreateConnectionString overloads forward these two values
        /// as their last two arguments.
        /// </summary>
        private string _userName;
        private string _password;

        /// <summary>
        /// Compress and New defaults for the overloads that take no flags. The first constructor
        /// turns New on; an instance made from a connection string leaves both false.
        /// </summary>
        private bool _IsCompressed;
        private bool _CreateNew;

        /// <summary>
        /// Second connection, rebuilt by every CreateConnection from the same string as dbconn.
        /// RemoveRecord and the dataset write path open and close this one and leave dbconn alone.
        /// It stays null on the connection-string constructor until CreateConnection runs.
        /// </summary>
        public SQLiteConnection oConnection;
        /// <summary>
        /// Set by FillBlankDataSet. The command builder generates the adapter's insert, update and
        /// delete commands from the select, and UpdateViaDataSet later runs them.
        /// </summary>
        public SQLiteCommand oCommand;
        public SQLiteCommandBuilder oCommandBuilder;
        public SQLiteDataAdapter oAdatpter;

        /// <summary>
        /// oDsUpdate holds the rows UpdateViaDataSet writes back. oDsUpdateRecords is a copy taken
        /// right after the fill, so later edits to oDsUpdate do not show in it.
        /// </summary>
        public DataSet oDsUpdate;
        public DataSet oDsUpdateRecords;

        /// <summary>
        /// Only CreateConnection reads this, to choose the connection string that carries a
        /// password; CreateConnectionString ignores it.
        /// </summary>
        public bool bUseEncryption;
        /// <summary>
        /// Named, manual-reset event used as a gate, where signaled means free. Each call waits for
        /// it, resets it so other waiters on the same name block, and sets it again in finally. It
        /// is null on instances made by the connection-string constructor, and those calls skip
        /// this step.
        /// </summary>
        private System.Threading.EventWaitHandle globalDbMutex;
        /// <summary>
        /// Static, so one lock serializes database calls across all instances in the process, and
        /// every helper takes the write side even for reads. The default constructor does not allow
        /// re-entry, so a thread that already holds it and enters again gets a
        /// LockRecursionException. bUseLock in RemoveRecord and UpdateViaDataSet lets such a holder
        /// avoid that.
        /// </summary>
        public static System.Threading.ReaderWriterLockSlim sqlLiteLock = new System.Threading.ReaderWriterLockSlim();

        /// <summary>
        /// Prepares an instance with an empty connection string, so CreateConnection must be called
        /// before any query. The event name is handleName followed by randomNo, e.g. "Db" and 7
        /// give "Db7"; other instances or processes that open the same name share one event. When
        /// the name is new the event starts signaled, so the first caller passes straight through.
        /// Failures are logged, not thrown, which can leave later fields null.
        /// </summary>
        public cSQliteFunction(string handleName, int randomNo)
        {
            try
            {
                _userName = "<db-user>";
                _password = "<db-password>";
                _IsCompressed = false;
                _CreateNew = true;

                string strConnectionString = "";

                dbconn = new SQLiteConnection(strConnectionString);
                dbcmd = new SQLiteCommand();
                dbcmdcommon = new SQLiteCommand();

                dbadapter = new SQLiteDataAdapter();
                oConnection = new SQLiteConnection();
                globalDbMutex = new System.Threading.EventWaitHandle(true, System.Threading.EventResetMode.ManualReset, handleName + randomNo.ToString());
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cSQliteFunction():", ex, false);
            }
        }

        /// <summary>
        /// Builds only dbconn from the given string. globalDbMutex, oConnection and the command
        /// fields stay null, so calls skip the named-event gate, and the dataset write path needs
        /// CreateConnection first to create oConnection.
        /// </summary>
        public cSQliteFunction(string connectionString)
        {
            uiMinId = 100000;
            dbconn = new SQLiteConnection(connectionString);
        }

        /// <summary>
        /// Reads or writes dbconn's string directly, without the lock or event. After
        /// CloseDbConnection dbconn is null and both accessors throw.
        /// </summary>
        public string DatabaseConnectionString
        {
            get
            {
                return dbconn.ConnectionString;
            }
            set
            {
                dbconn.ConnectionString = value;
            }
        }

        /// <summary>
        /// The setter replaces dbconn without closing the previous connection and without touching
        /// oConnection.
        /// </summary>
        public SQLiteConnection DatabaseConnection
        {
            get
            {
                return dbconn;
            }
            set
            {
                dbconn = value;
            }
        }

        /// <summary>
        /// Setting this changes neither connection until CreateConnection runs again.
        /// </summary>
        public bool IsCompressed
        {
            get
            {
                return _IsCompressed;
            }
            set
            {
                _IsCompressed = value;
            }
        }

        /// <summary>
        /// Only the overloads without a CreateNew argument read this; the overloads that take the
        /// flag ignore the stored value.
        /// </summary>
        public bool CreateNew
        {
            get
            {
                return _CreateNew;
            }
            set
            {
                _CreateNew = value;
            }
        }

        #region Create Connection
        /// <summary>
        /// The folder comes from cGlobalSettings.GetDBPath(), and the stored credentials are passed
        /// along.
        /// </summary>
        public void CreateConnection(string databaseName, bool IsCompressed, bool CreateNew)
        {
            CreateConnection(cGlobalSettings.GetDBPath(), databaseName, IsCompressed, CreateNew, _userName, _password);
        }

        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            CreateConnection(DatabasePath, databaseName, IsCompressed, CreateNew, _userName, _password);
        }

        public void CreateConnection(string DatabasePath, string databaseName)
        {
            CreateConnection(DatabasePath, databaseName, _IsCompressed, _CreateNew, _userName, _password);
        }

        /// <summary>
        /// Splits at the last backslash, so @"C:\Data\photos.db" gives folder "C:\Data" and file
        /// "photos.db". A name with no backslash, such as "photos.db", takes its folder from
        /// cGlobalSettings.GetDBPath(). A path that uses only forward slashes also goes the
        /// no-backslash way.
        /// </summary>
        public void CreateConnection(string DatabaseFullPath)
        {
            string databasePath = string.Empty;
            string databaseName = string.Empty;

            if (DatabaseFullPath.Contains("\\") == true)
            {
                databasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf("\\"));
                databaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf("\\") + 1);
            }
            else
            {
                databasePath = cGlobalSettings.GetDBPath();
                databaseName = DatabaseFullPath;
            }

            CreateConnection(databasePath, databaseName, _IsCompressed, _CreateNew, _userName, _password);
        }

        /// <summary>
        /// Builds the connection string and points dbconn at it: it creates dbconn when null and
        /// closes it first when open. It then replaces oConnection with a fresh connection on the
        /// same string. Running under both the write lock and the named event means no helper is
        /// mid-query while the string changes. There is no catch, so errors reach the caller after
        /// the finally releases both.
        /// </summary>
        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                string sConnection = string.Empty;
                if (bUseEncryption == true)
                {
                    // FailIfMissing is the opposite of New, so a database asked for new is
                    // created when missing. sUserName ({3}) never appears in the string. sPassword
                    // is included only on this encrypted path.
                    sConnection = string.Format("Data Source={0};New={1};Compress={2};FailIfMissing={5};UseUTF16Encoding=True;Password={4}", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, sUserName, sPassword, !CreateNew);
                }
                else
                {
                    // If the combined path is C:\Data\photos.db, then New true and Compress false
                    // give "Data
                    // Source=C:\Data\photos.db;New=True;Compress=False;FailIfMissing=False;UseUTF16Encoding=True",
                    // because bools format as True and False.
                    sConnection = string.Format("Data Source={0};New={1};Compress={2};FailIfMissing={3};UseUTF16Encoding=True", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, !CreateNew);
                }

                if (dbconn == null)
                {
                    dbconn = new SQLiteConnection(sConnection);
                }
                else
                {
                    // An open dbconn is closed first so the new string is assigned to a closed
                    // connection; anything still reading from it loses it.
                    if (dbconn.State == System.Data.ConnectionState.Open)
                    {
                        dbconn.Close();
                    }

                    dbconn.ConnectionString = sConnection;
                }
                // This is a new object each time, so an adapter built earlier by FillBlankDataSet
                // still points at the previous oConnection. Call FillBlankDataSet after the
                // CreateConnection the update should use.
                oConnection = new SQLiteConnection(sConnection);
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }


        public string CreateConnectionString(string databaseName, bool IsCompressed, bool CreateNew)
        {
            return CreateConnectionString(cGlobalSettings.GetDBPath(), databaseName, IsCompressed, CreateNew, _userName, _password);
        }

        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            return CreateConnectionString(DatabasePath, databaseName, IsCompressed, CreateNew, _userName, _password);
        }

        public string CreateConnectionString(string DatabasePath, string databaseName)
        {
            return CreateConnectionString(DatabasePath, databaseName, _IsCompressed, _CreateNew, _userName, _password);
        }

        /// <summary>
        /// Splits the path at the last backslash exactly as CreateConnection(string) does.
        /// </summary>
        public string CreateConnectionString(string DatabaseFullPath)
        {
            string databasePath = string.Empty;
            string databaseName = string.Empty;

            if (DatabaseFullPath.Contains("\\") == true)
            {
                databasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf("\\"));
                databaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf("\\") + 1);
            }
            else
            {
                databasePath = cGlobalSettings.GetDBPath();
                databaseName = DatabaseFullPath;
            }

            return CreateConnectionString(databasePath, databaseName, _IsCompressed, _CreateNew, _userName, _password);
        }

        /// <summary>
        /// Returns the same text as CreateConnection's unencrypted branch and touches no
        /// connection, lock or event. The user name, password and bUseEncryption never enter the
        /// result.
        /// </summary>
        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            return string.Format("Data Source={0};New={1};Compress={2};FailIfMissing={3};UseUTF16Encoding=True", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, !CreateNew);
        }
        #endregion

        /// <summary>
        /// First step of the dataset write path. It runs sQuery on oConnection into a fresh
        /// oDsUpdate and keeps the adapter in oAdatpter, whose write commands the builder derives
        /// from that select. Callers then add or edit rows in oDsUpdate.Tables[0] and call
        /// UpdateViaDataSet. Errors are only logged; oDsUpdate is then left with no table, and
        /// UpdateViaDataSet's Tables[0] lookup fails into its own log and returns false.
        /// </summary>
        public void FillBlankDataSet(string sQuery)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                oDsUpdate = new DataSet();
                oDsUpdateRecords = new DataSet();
                oCommand = new SQLiteCommand(sQuery, oConnection);
                oAdatpter = new SQLiteDataAdapter(oCommand);
                oCommandBuilder = new SQLiteCommandBuilder(oAdatpter);

                // Fill opens oConnection when it is closed and closes it afterwards, so no
                // explicit Open is needed.
                oAdatpter.Fill(oDsUpdate);

                // Copy takes schema and rows, giving a snapshot that later edits to oDsUpdate do
                // not change.
                oDsUpdateRecords = oDsUpdate.Copy();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillBlankDataSet():", ex, false);
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Runs any non-query statement, not only deletes, inside a transaction on oConnection.
        /// Failures are logged and swallowed, so the caller gets no signal. Pass bUseLock false
        /// only when the current thread already holds sqlLiteLock's write side, since a second
        /// entry throws; the named event is taken either way.
        /// </summary>
        public void RemoveRecord(string sQuery, bool bUseLock = true)
        {
            try
            {
                if(bUseLock)
                {
                    sqlLiteLock.EnterWriteLock();
                }

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                // oConnection is null until CreateConnection runs, so calling this first ends in
                // the catch.
                oConnection.Open();

                using (SQLiteTransaction transaction = oConnection.BeginTransaction())
                {
                    SQLiteCommand objCmd = new SQLiteCommand();
                    objCmd.Connection = oConnection;
                    objCmd.CommandText = sQuery;
                    objCmd.ExecuteNonQuery();
                    transaction.Commit();
                }

                oConnection.Close();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RemoveRecord():", ex, false);
            }
            finally
            {
                // Closing again here leaves oConnection closed even when an exception skipped the
                // earlier Close; closing an already closed connection does nothing.
                try
                {
                    if (oConnection != null)
                    {
                        oConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("RemoveRecord():", ex, false);
                }
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                if (bUseLock)
                {
                    PathEx.SafeExitWriteLock(sqlLiteLock);
                }
            }
        }

        /// <summary>
        /// Second step of the dataset write path. It writes the changes in oDsUpdate.Tables[0]
        /// through oAdatpter inside one transaction on oConnection and returns true once committed.
        /// It returns false when FillBlankDataSet never ran, when the table has no rows, or when
        /// anything throws; the error is logged with calledFrom as prefix. bUseLock works as in
        /// RemoveRecord.
        /// </summary>
        public bool UpdateViaDataSet(string calledFrom
                                        , bool bClearTableRows = false
                                        , bool bUseLock = true
                                    )
        {
            bool updateValue = false;

            try
            {
                if(bUseLock)
                {
                    sqlLiteLock.EnterWriteLock();
                }

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                // These early returns still pass through finally, so the event and lock are
                // released on these exits too.
                if (oDsUpdate == null)
                {
                    return false;
                }

                if (oDsUpdate.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                oConnection.Open();

                using (SQLiteTransaction transaction = oConnection.BeginTransaction())
                {
                    // Update sends each added, modified and deleted row through the
                    // builder-generated commands.
                    oAdatpter.Update(oDsUpdate.Tables[0]);
                    transaction.Commit();

                    oDsUpdate.Dispose();
                    updateValue = true;
                }

                oConnection.Close();

                // With bClearTableRows true the table is emptied after a successful write, so the
                // next batch starts with no rows. After a failure the catch runs instead and the
                // rows stay.
                if (bClearTableRows == true)
                {
                    oDsUpdate.Tables[0].Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(calledFrom + " -> UpdateViaDataSet():", ex, false);
            }
            finally
            {
                try
                {
                    if (oConnection != null)
                    {
                        oConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("UpdateViaDataSet():", ex, false);
                }

                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                if (bUseLock)
                {
                    PathEx.SafeExitWriteLock(sqlLiteLock);
                }
            }

            return updateValue;
        }

        #region Select
        /// <summary>
        /// With no table name given, the filled table takes the adapter's default name, "Table".
        /// </summary>
        public DataSet SelectData(string sSqlQuery)
        {
            return SelectData(sSqlQuery, null);
        }

        /// <summary>
        /// Fills a new DataSet, stores it in the field ds as well and returns it. sTableName, when
        /// given, names the filled table. On failure the error is logged and the same set, possibly
        /// with no table, is returned, so Tables[0] on the result can throw.
        /// </summary>
        public DataSet SelectData(string sSqlQuery, string sTableName)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                ds = new System.Data.DataSet();

                // An instance from the first constructor has an empty string until
                // CreateConnection runs, so this returns an empty DataSet instead of attempting
                // the query.
                if(string.IsNullOrEmpty(dbconn.ConnectionString) == true)
                {
                    return ds;
                }
                
                ds.Clear();

                System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter();

                dbcmd = new SQLiteCommand(sSqlQuery, dbconn);

                adapter = new SQLiteDataAdapter(dbcmd);

                if (string.IsNullOrEmpty(sTableName))
                {
                    adapter.Fill(ds);
                }
                else
                {
                    adapter.Fill(ds, sTableName);
                }

                dbcmd.Dispose();

                return ds;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("SelectData(string sSqlQuery = {0}):{1}", sSqlQuery, ex), ex, false);

                // The broadcast is sent only when the file at cGlobalSettings.GetPhotosDBPath() no
                // longer exists. It posts cWin32APIs.WM_CALLSIGNOUT to every top-level window
                // without waiting for a reply.
                if (System.IO.File.Exists(cGlobalSettings.GetPhotosDBPath()) == false)
                {
                    cWin32APIs.PostMessage((IntPtr)cWin32APIs.HWND_BROADCAST, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
                }
                return ds;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }


        /// <summary>
        /// Binds aParameters to sSqlQuery on dbconn, opens dbconn when it is closed and returns the
        /// reader from ExecuteReader. dbconn stays open after the return. Each parameter is added
        /// as given, so its ParameterName must match the name used in the SQL. On failure the error
        /// is logged and null is returned.
        /// </summary>
        public System.Data.SQLite.SQLiteDataReader SelectDataReader(string sSqlQuery, params SQLiteParameter[] aParameters)
        {
            System.Data.SQLite.SQLiteDataReader dataSetReader = null;
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                dbcmd = new SQLiteCommand(sSqlQuery, dbconn);
                dbcmd.Parameters.AddRange(aParameters);
                if (dbconn.State == ConnectionState.Closed)
                {
                    dbconn.Open();
                }
                dataSetReader = dbcmd.ExecuteReader();

                return dataSetReader;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("SelectDataReader(string sSqlQuery = {0}):{1}", sSqlQuery, ex), ex, false);

                return dataSetReader;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        public DataSet SelectData(string sSqlQuery, string sWhere, string[] sFieldName, byte[] byFieldType, string[] sFieldValue)
        {
            ds = new System.Data.DataSet();
            ds.Clear();

            string strQuery = "";

            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                if ((sFieldName.Length == byFieldType.Length) && (byFieldType.Length == sFieldValue.Length))
                {
                    strQuery = sSqlQuery + " WHERE " + sWhere;

                    dbcmd = new SQLiteCommand(strQuery, dbconn);

                    for (byte byValue = 0; byValue < sFieldValue.Length; byValue++)
                    {
                        // Code 1 binds text with size 4000. Code 2 uses Convert.ToInt32, so "5.5"
                        // throws and lands in the catch. Code 3 uses Convert.ToDateTime. Any other
                        // code adds no parameter.
                        if (byFieldType[byValue] == (byte)DataType.String)
                        {
                            dbcmd.Parameters.Add("@" + sFieldName[byValue], System.Data.DbType.AnsiStringFixedLength, 4000).Value = System.Convert.ToString(sFieldValue[byValue]);
                        }
                        else if (byFieldType[byValue] == (byte)DataType.Number)
                        {
                            dbcmd.Parameters.Add("@" + sFieldName[byValue], System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[byValue]);
                        }
                        else if (byFieldType[byValue] == (byte)DataType.DateTime)
                        {
                            dbcmd.Parameters.Add("@" + sFieldName[byValue], System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[byValue]);
                        }
                    }

                    dbadapter = new SQLiteDataAdapter(dbcmd);

                    dbadapter.Fill(ds);

                    return ds;
                }
                else
                {
                    return ds;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("SelectData(string sSqlQuery = {0}, string sWhere = {1}):{2}", sSqlQuery, sWhere, ex), ex, false);

                // Same missing-file check and broadcast as in SelectData.
                if (System.IO.File.Exists(cGlobalSettings.GetPhotosDBPath()) == false)
                {
                    cWin32APIs.PostMessage((IntPtr)cWin32APIs.HWND_BROADCAST, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
                }
                return ds;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Runs "SELECT COUNT(field) FROM table" and reads the single result column by its
        /// unaliased name, e.g. "COUNT(Id)" for field Id, since SQLite names such a column after
        /// its expression text. COUNT skips NULLs, so a nullable field counts only its non-null
        /// values, while "*" counts rows. There is no catch, so errors propagate after the lock and
        /// event are released.
        /// </summary>
        public uint getCount(string sTableName, string sFieldName)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                ds = new System.Data.DataSet();
                uint rowcount = 0;

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(new SQLiteCommand("SELECT COUNT(" + sFieldName + ") FROM " + sTableName, dbconn));
                adapter.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    rowcount = System.Convert.ToUInt32(ds.Tables[0].Rows[0]["COUNT(" + sFieldName + ")"]);
                }

                ds.Clear();
                return rowcount;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();

                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Same count through ExecuteScalar. An empty sWhere leaves out the clause; otherwise the
        /// text is appended as written. dbconn is closed if open, opened fresh and closed again
        /// before the return, so the query always runs on the current connection string.
        /// </summary>
        public uint getCount(string sTableName, string sFieldName, string sWhere)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                string strQuery = "";

                strQuery = "SELECT COUNT(" + sFieldName + ") FROM " + sTableName;
                if (sWhere != string.Empty)
                {
                    strQuery = strQuery + " WHERE " + sWhere;
                }

                dbcmd = new SQLiteCommand(strQuery, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                uint rowCount;
                rowCount = System.Convert.ToUInt32(dbcmd.ExecuteScalar());

                dbconn.Close();

                return rowCount;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Runs any single-value query and converts the first column of the first row to uint. No
        /// row gives null, which converts to 0. A NULL or negative value throws inside Convert, and
        /// the catch logs it and returns 0, so both -1 and MAX over an empty table yield 0.
        /// </summary>
        public uint getScalar(string Command)
        {
            uint rowCount = 0;
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                dbcmd = new SQLiteCommand(Command, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                rowCount = System.Convert.ToUInt32(dbcmd.ExecuteScalar());

                dbconn.Close();

                dbcmd.Dispose();

                return rowCount;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("getScalar(string Command = {0}):{1}", Command, ex.Message), ex, false);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                return rowCount;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Works like getScalar but returns text. Convert.ToString turns both no row and a NULL
        /// cell into an empty string. On failure an open dbconn is closed, the error logged and the
        /// empty string returned.
        /// </summary>
        public string getScalarString(string Command)
        {
            string value = string.Empty;
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                dbcmd = new SQLiteCommand(Command, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                value = System.Convert.ToString(dbcmd.ExecuteScalar());

                dbconn.Close();

                dbcmd.Dispose();

                return value;
            }
            catch (Exception ex)
            {
                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                cGlobalSettings.oLogger.WriteLogException(string.Format("getScalarString(string Command = {0}):{1}", Command, ex.Message), ex, false);
                return value;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Converts the scalar with Convert.ChangeType, so T must be a type Convert handles, such
        /// as int, long, double, string or DateTime. For a value type, no row or a NULL cell fails
        /// the conversion and returns default(T), e.g. 0 for int. For string, no row gives null and
        /// a NULL cell gives an empty string.
        /// </summary>
        public T getScalarT<T>(string Command)
        {
            T value = default(T);
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                dbcmd = new SQLiteCommand(Command, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                value = (T)Convert.ChangeType(dbcmd.ExecuteScalar(), typeof(T));

                dbconn.Close();

                dbcmd.Dispose();

                return value;
            }
            catch (Exception ex)
            {
                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                cGlobalSettings.oLogger.WriteLogException(string.Format("getScalarT<T>(string Command = {0}):{1}", Command, ex.Message), ex, false);
                return value;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Builds "SELECT MAX(field) FROM table". An empty table returns NULL, which Convert
        /// rejects, so the catch logs it and returns 0. A negative maximum or one above uint's
        /// range also ends as 0.
        /// </summary>
        public uint getMax(string sTableName, string sFieldName)
        {
            uint rowCount = 0;
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string strQuery = "SELECT MAX(" + sFieldName + ") FROM " + sTableName;

                dbcmd = new SQLiteCommand(strQuery, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                rowCount = System.Convert.ToUInt32(dbcmd.ExecuteScalar());
                dbconn.Close();

                return rowCount;
            }
            catch (Exception ex)
            {
                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                cGlobalSettings.oLogger.WriteLogException(string.Format("getMax( sTableName={0}):{1}", sTableName, ex.Message), ex, false);
                return rowCount;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Same query with an optional WHERE but no catch. An empty table, a WHERE that matches
        /// nothing, or any other failure throws to the caller after the finally releases the lock
        /// and event.
        /// </summary>
        public uint getMax(string sTableName, string sFieldName, string sWhere)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string strQuery = "SELECT MAX(" + sFieldName + ") FROM " + sTableName;
                if (sWhere != "")
                {
                    strQuery = strQuery + " WHERE " + sWhere;
                }

                dbcmd = new SQLiteCommand(strQuery, dbconn);

                if (dbconn.State == System.Data.ConnectionState.Open)
                {
                    dbconn.Close();
                }

                dbconn.Open();

                uint rowCount;
                rowCount = System.Convert.ToUInt32(dbcmd.ExecuteScalar());
                dbconn.Close();

                return rowCount;
            }
            finally
            {

                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Finds the largest value by sorting descending and taking one row; LIMIT 0,1 means offset
        /// 0, count 1. It then reads the SpyId column of that row. A value below uiMinId is raised
        /// to it, and a NULL gives 200000. An empty table has no first row, and that exception,
        /// like any other, reaches the caller.
        /// </summary>
        public uint getSpywareMax(string sTableName, string sFieldName)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                ds = new System.Data.DataSet();

                string strQuery;

                uint uiMax = 0;
                strQuery = "SELECT " + sFieldName + " from " + sTableName + " order by " + sFieldName + " desc limit 0,1";

                dbcmd = new SQLiteCommand(strQuery, dbconn);
                dbadapter = new SQLiteDataAdapter(dbcmd);


                dbadapter.Fill(ds);

                if (ds.Tables[0].Rows[0]["SpyId"] != DBNull.Value)
                {
                    uiMax = System.Convert.ToUInt32(ds.Tables[0].Rows[0]["SpyId"]);
                    if (uiMax < uiMinId)
                    {
                        uiMax = uiMinId;
                    }
                }
                else
                {
                    uiMax = 200000;
                }

                ds.Clear();

                return uiMax;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        #endregion

        /// <summary>
        /// Numeric codes carried in the byte type arrays. Methods differ in which codes they bind.
        /// SelectData with WHERE handles 1 to 3, the string insertData 1 to 4 and the object
        /// insertData 1 to 5. updateData handles 1 to 6 for SET values and 1 to 4 and 6 for WHERE
        /// values, and deleteData 1 to 3. A code a method lacks adds no parameter.
        /// </summary>
        public enum DataType
        {
            String = 1,
            Number = 2,
            DateTime = 3,
            Long = 4,
            Binary = 5,
            Real = 6
        };

        #region Insert
        public uint insertData(string sTableName, string[] sFieldName, byte[] sFieldType, string[] sFieldValue)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string strQuery = "";

                string sValueFields = "";
                string sFields = "";

                for (int iValue = 0; iValue < sFieldValue.Length; iValue++)
                {
                    if (iValue != sFieldValue.Length - 1)
                    {
                        sFields = sFields + System.Convert.ToString(sFieldName[iValue]) + ", ";
                        sValueFields = sValueFields + " @" + System.Convert.ToString(sFieldName[iValue]) + ",";
                    }
                    else
                    {
                        sFields = sFields + System.Convert.ToString(sFieldName[iValue]);
                        sValueFields = sValueFields + " @" + System.Convert.ToString(sFieldName[iValue]);
                    }
                }

                if (sValueFields != "" && sValueFields != null && sTableName != "")
                {
                    strQuery = "INSERT INTO " + sTableName + "(" + sFields + ") VALUES (" + sValueFields + " )";

                    dbcmd = dbconn.CreateCommand();
                    dbcmd.CommandText = strQuery;

                    for (byte byValue = 0; byValue < sFieldValue.Length; byValue++)
                    {
                        // The byte code is compared as its decimal text, which is the same as
                        // comparing the number, since 1 becomes "1".
                        if (System.Convert.ToString(sFieldType[byValue]) == "1")
                        {
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiStringFixedLength, 5000).Value = System.Convert.ToString(sFieldValue[byValue]);
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "2")
                        {
                            // For code 2 an empty string binds NULL, and the words true and false
                            // are matched case-insensitively and mapped to fixed numbers. Any
                            // other value must parse as a whole number.
                            if (sFieldValue[byValue].ToString() != string.Empty)
                            {
                                if (sFieldValue[byValue].ToString().ToLower() == "false")
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = 1;
                                }
                                else if (sFieldValue[byValue].ToString().ToLower() == "true")
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = 0;
                                }
                                else
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[byValue]);
                                }
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "3")
                        {
                            // For code 3, null or empty binds NULL; otherwise the text is parsed
                            // as a date using the current culture.
                            if (string.IsNullOrEmpty(sFieldValue[byValue]))
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Currency).Value = DBNull.Value;
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[byValue]);
                            }
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "4")
                        {
                            // Code 4 parses a 64-bit whole number, e.g. "12345678901", and binds
                            // NULL for an empty string.
                            if (sFieldValue[byValue].ToString() != string.Empty)
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(sFieldValue[byValue]);
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiString).Value = DBNull.Value;
                            }
                        }
                    }

                    if (dbconn.State == System.Data.ConnectionState.Open)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();
                    int iRecordAdded = dbcmd.ExecuteNonQuery();

                    dbconn.Close();

                    dbcmd.Dispose();

                    return (uint)iRecordAdded;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() already carries the stack trace into the logged text.
                cGlobalSettings.oLogger.WriteLogException(string.Format("insertData(string sTableName = {0}):{1}", sTableName, ex.ToString()), ex, false);
                dbconn.Close();
                if (dbcmd != null)
                {
                    dbcmd.Dispose();
                }
                // Same missing-file check and broadcast as in SelectData.
                if (System.IO.File.Exists(cGlobalSettings.GetPhotosDBPath()) == false)
                {
                    cWin32APIs.PostMessage((IntPtr)cWin32APIs.HWND_BROADCAST, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
                }

                return 0;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Inserts one row and reports its id through SpyId. When getMaxId is false, the SQL also
        /// selects last_insert_rowid(), and the command runs through a data adapter so that one-row
        /// result lands in ds; its first cell becomes SpyId, e.g. a new rowid of 57 sets SpyId to
        /// 57. With no result row, SpyId keeps the caller's value. Values are objects here, and
        /// code 5 binds a byte array. Failures are logged and the method returns without changing
        /// SpyId.
        /// </summary>
        public void insertData(string sTableName, string[] sFieldName, byte[] sFieldType, object[] sFieldValue, string sMasterid, ref uint SpyId, bool getMaxId)
        {
            string strQuery = "";
            string sFields = "";
            string sSpyID = "";

            ds = new System.Data.DataSet();

            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                if (getMaxId)
                {
                    sSpyID = sMasterid + ",";
                    sFields = "max(" + sMasterid + ")+1 AS SpyId }";
                }

                for (int iValue = 0; iValue < sFieldValue.Length; iValue++)
                {
                    if (iValue != sFieldValue.Length - 1)
                    {
                        sSpyID = sSpyID + System.Convert.ToString(sFieldName[iValue]) + ", ";
                        sFields = sFields + " @" + System.Convert.ToString(sFieldName[iValue]) + ",";
                    }
                    else
                    {
                        sSpyID = sSpyID + System.Convert.ToString(sFieldName[iValue]);
                        sFields += " @" + System.Convert.ToString(sFieldName[iValue]);
                    }
                }

                if (sFields != "" && sFields != null && sTableName != "")
                {
                    if (getMaxId)
                    {
                        strQuery = " Select " + sMasterid + " from ( select max(" + sMasterid + ") AS " + sMasterid + " FROM " + sTableName + ")";
                    }

                    strQuery = strQuery + "INSERT INTO " + sTableName + "(" + sSpyID + ") VALUES (" + sFields + " )";
                    // Without the max id the new row's id is read back, so the caller gets it in SpyId.
                    if (!getMaxId) strQuery = strQuery + "; SELECT last_insert_rowid()";
                     
                    dbcmd = dbconn.CreateCommand();
                    dbcmd.CommandText = strQuery;
                    dbcmd.CommandTimeout = 0;

                    for (byte byValue = 0; byValue < sFieldValue.Length; byValue++)
                    {
                        if (System.Convert.ToString(sFieldType[byValue]) == "1")
                        {
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiStringFixedLength, 5000).Value = System.Convert.ToString(sFieldValue[byValue]);
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "2")
                        {
                            if (sFieldValue[byValue].ToString() != string.Empty)
                            {
                                if (sFieldValue[byValue].ToString().ToLower() == "false")
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = 1;
                                }
                                else if (sFieldValue[byValue].ToString().ToLower() == "true")
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = 0;
                                }
                                else
                                {
                                    dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[byValue]);
                                }
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Double).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "3")
                        {
                            if (string.IsNullOrEmpty(System.Convert.ToString(sFieldValue[byValue])))
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Currency).Value = DBNull.Value;
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[byValue]);
                            }
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "4")
                        {
                            if (sFieldValue[byValue].ToString() != string.Empty)
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(sFieldValue[byValue]);
                            }
                            else
                            {
                                dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.AnsiString).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString(sFieldType[byValue]) == "5")
                        {
                            // Code 5 casts the value to byte[], so it must already be a byte array
                            // or null.
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(sFieldName[byValue]), System.Data.DbType.Binary).Value = (byte[])sFieldValue[byValue];
                        }
                    }

                    // This checks for any state other than Closed, so a connection in any
                    // non-closed state is closed before it is reopened.
                    if (dbconn.State != System.Data.ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();
                    // Fill leaves a connection in the state it found it, so dbconn is still open
                    // after this method; the next helper that finds it open closes it first.
                    dbadapter = new SQLiteDataAdapter(dbcmd);


                    dbadapter.Fill(ds);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        SpyId = System.Convert.ToUInt32(ds.Tables[0].Rows[0][0]);
                    }
                    ds.Dispose();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("insertData(string sTableName = {0},ref SpyId):{1}", sTableName, ex.ToString()), ex, false);
                dbconn.Close();
                if (dbcmd != null)
                {
                    dbcmd.Dispose();
                }

                // Same missing-file check and broadcast as in SelectData.
                if (System.IO.File.Exists(cGlobalSettings.GetPhotosDBPath()) == false)
                {
                    cWin32APIs.PostMessage((IntPtr)cWin32APIs.HWND_BROADCAST, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
                }
                return;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }
        #endregion

        /// <summary>
        /// Returns false without querying when the Data Source file named in dbconn's string is
        /// missing; otherwise it looks the name up in sqlite_master. The path is the text between
        /// "data source=" and ";new" in the lowercased string, which matches strings built by
        /// CreateConnection. A string without ";new" makes Substring throw, and the catch returns
        /// false. Any failure, including a null dbconn, returns false after logging.
        /// </summary>
        public bool doesTableExist(string tableName)
        {
            bool bDoesTableExist = false;

            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string sValue = dbconn.ConnectionString.ToLower();
                if (sValue.IndexOf(@"data source=") != -1)
                {
                    sValue = sValue.Substring(sValue.IndexOf(@"data source=") + @"data source=".Length);
                    sValue = sValue.Substring(0, sValue.IndexOf(@";new"));
                    if (System.IO.File.Exists(sValue) == false)
                    {
                        return false;
                    }
                }

                using (SQLiteCommand cmdtemp = new SQLiteCommand(dbconn))
                {
                    if (dbconn.State == System.Data.ConnectionState.Open)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();

                    cmdtemp.CommandText = @"SELECT * FROM sqlite_master WHERE type='table' AND name=@tableName;";
                    // The argument is lowercased before it is compared with the names stored in
                    // sqlite_master.
                    cmdtemp.Parameters.AddWithValue("@tableName", tableName.ToLower());

                    SQLiteDataReader dataSetReader = cmdtemp.ExecuteReader();

                    if (dataSetReader.HasRows)
                    {
                        bDoesTableExist = true;
                    }
                    else
                    {
                        bDoesTableExist = false;
                    }

                    dataSetReader.Dispose();

                    dbconn.Close();


                    cmdtemp.Dispose();
                }

                return bDoesTableExist;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(string.Format("doesTableExist(string tableName = {0}):{1})", tableName, ex.Message), ex, false);
                bDoesTableExist = false;
                return bDoesTableExist;
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        #region Update
        public uint updateData(string sTableName, string[] aFieldNames, byte[] aFieldTypes, object[] aFieldValues, string sWhere, string[] aWhereFieldNames, byte[] aWhereFieldTypes, object[] aWhereFieldValues)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string strQuery = "";
                string sFields = "";

                for (byte byValue = 0; byValue < aFieldValues.Length; byValue++)
                {
                    if (byValue != aFieldValues.Length - 1)
                    {
                        sFields = sFields + aFieldNames[byValue] + " = @" + aFieldNames[byValue] + ",";
                    }
                    else
                    {
                        sFields = sFields + aFieldNames[byValue] + " = @" + aFieldNames[byValue];
                    }
                }

                strQuery = "UPDATE " + sTableName + " SET " + sFields + " WHERE " + sWhere;

                dbcmd = dbconn.CreateCommand();

                dbcmd.CommandText = strQuery;

                for (byte byValue = 0; byValue < aFieldValues.Length; byValue++)
                {
                    // SET values of code 2 have no empty-string case here, so an empty value
                    // throws in Convert.ToInt32. Code 6 binds a double.
                    if (aFieldTypes[byValue] == 1)
                    {
                        dbcmd.Parameters.Add("@" + aFieldNames[byValue], System.Data.DbType.AnsiStringFixedLength).Value = System.Convert.ToString(aFieldValues[byValue]);
                    }
                    else if (aFieldTypes[byValue] == 2)
                    {
                        if (aFieldValues[byValue].ToString().ToLower() == "false")
                        {
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.Double).Value = 1;
                        }
                        else if (aFieldValues[byValue].ToString().ToLower() == "true")
                        {
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.Double).Value = 0;
                        }
                        else
                        {
                            dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.Double).Value = System.Convert.ToInt32(aFieldValues[byValue]);
                        }
                    }
                    else if (aFieldTypes[byValue] == 3)
                    {
                        dbcmd.Parameters.Add("@" + aFieldNames[byValue], System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(aFieldValues[byValue]);
                    }
                    else if (aFieldTypes[byValue] == 4)
                    {
                        dbcmd.Parameters.Add("@" + aFieldNames[byValue], System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(aFieldValues[byValue]);
                    }
                    else if (aFieldTypes[byValue] == 5)
                    {
                        dbcmd.Parameters.Add("@" + aFieldNames[byValue], System.Data.DbType.Binary).Value = (byte[])aFieldValues[byValue];
                    }
                    else if (aFieldTypes[byValue] == 6)
                    {
                        dbcmd.Parameters.Add("@" + aFieldNames[byValue], System.Data.DbType.Object).Value = System.Convert.ToDouble(aFieldValues[byValue]);
                    }
                }

                // WHERE values for codes 1 to 3 are bound exactly as passed, without conversion;
                // codes 4 and 6 are converted to long and double.
                for (byte byValue = 0; byValue < aWhereFieldValues.Length; byValue++)
                {
                    if (aWhereFieldTypes[byValue] == 1)
                    {
                        dbcmd.Parameters.Add("@" + aWhereFieldNames[byValue], System.Data.DbType.AnsiStringFixedLength).Value = aWhereFieldValues[byValue];
                    }
                    else if (aWhereFieldTypes[byValue] == 2)
                    {
                        dbcmd.Parameters.Add("@" + aWhereFieldNames[byValue], System.Data.DbType.Double).Value = aWhereFieldValues[byValue];
                    }
                    else if (aWhereFieldTypes[byValue] == 3)
                    {
                        dbcmd.Parameters.Add("@" + aWhereFieldNames[byValue], System.Data.DbType.DateTime).Value = aWhereFieldValues[byValue];
                    }
                    else if (aWhereFieldTypes[byValue] == 4)
                    {
                        dbcmd.Parameters.Add("@" + aWhereFieldNames[byValue], System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(aWhereFieldValues[byValue]);
                    }
                    else if (aWhereFieldTypes[byValue] == 6)
                    {
                        dbcmd.Parameters.Add("@" + aWhereFieldNames[byValue], System.Data.DbType.Object).Value = System.Convert.ToDouble(aWhereFieldValues[byValue]);
                    }
                }

                if (sTableName != "")
                {
                    if (dbconn.State != System.Data.ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();

                    int iRecordAdded = dbcmd.ExecuteNonQuery();

                    dbconn.Close();

                    return (uint)iRecordAdded;
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }
        #endregion

        /// <summary>
        /// Runs "DELETE FROM table WHERE sWhere" with parameters for codes 1 to 3 bound from the
        /// parallel arrays and returns the rows deleted. An empty table name returns 0. An empty
        /// sWhere leaves a bare WHERE, so the statement fails and, with no catch, the error reaches
        /// the caller.
        /// </summary>
        public uint deleteData(string sTableName, string sWhere, string[] aFieldNames, byte[] aFieldTypes, string[] aFieldValues)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                string strQuery = "";

                strQuery = "DELETE FROM " + sTableName + " WHERE " + sWhere;

                dbcmd = dbconn.CreateCommand();

                dbcmd.CommandText = strQuery;

                for (byte byValue = 0; byValue < aFieldValues.Length; byValue++)
                {
                    if (aFieldTypes[byValue] == 1)
                    {
                        dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.AnsiStringFixedLength, 4000).Value = System.Convert.ToString(aFieldValues[byValue]);
                    }
                    else if (aFieldTypes[byValue] == 2)
                    {
                        dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.Double).Value = System.Convert.ToInt32(aFieldValues[byValue]);
                    }
                    else if (aFieldTypes[byValue] == 3)
                    {
                        dbcmd.Parameters.Add("@" + System.Convert.ToString(aFieldNames[byValue]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(aFieldValues[byValue]);
                    }
                }

                if (sTableName != "")
                {
                    if (dbconn.State != System.Data.ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();
                    int iRecordAdded = dbcmd.ExecuteNonQuery();

                    dbconn.Close();

                    return (uint)iRecordAdded;
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Runs sQuery as written on a freshly opened dbconn and returns ExecuteNonQuery's count
        /// cast to uint. An empty string returns 0 without touching the connection, and errors
        /// propagate.
        /// </summary>
        public uint ExecuteQuery(string sQuery)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }

                if (sQuery != "")
                {
                    dbcmd = dbconn.CreateCommand();

                    dbcmd.CommandText = sQuery;

                    if (dbconn.State != System.Data.ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();

                    int iRecordAdded = dbcmd.ExecuteNonQuery();

                    dbconn.Close();

                    dbcmd.Dispose();

                    return (uint)iRecordAdded;
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Drops the table if it is present, with the name placed into the SQL as given. An empty
        /// name returns 0 without running anything; otherwise the method returns whatever count
        /// ExecuteNonQuery reports for the statement.
        /// </summary>
        public uint DropTable(string tableName)
        {
            try
            {
                sqlLiteLock.EnterWriteLock();

                if (globalDbMutex != null)
                {
                    globalDbMutex.WaitOne();
                    globalDbMutex.Reset();
                }
                if (tableName != "")
                {
                    dbcmd = dbconn.CreateCommand();
                    dbcmd.CommandText = "DROP TABLE IF EXISTS " + tableName + ";";

                    if (dbconn.State != System.Data.ConnectionState.Closed)
                    {
                        dbconn.Close();
                    }

                    dbconn.Open();

                    int iRecordAdded = dbcmd.ExecuteNonQuery();

                    dbconn.Close();

                    dbcmd.Dispose();

                    return (uint)iRecordAdded;
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                if (globalDbMutex != null)
                {
                    globalDbMutex.Set();
                }
                PathEx.SafeExitWriteLock(sqlLiteLock);
            }
        }

        /// <summary>
        /// Asks SQLite for its local time as year-month-day hours:minutes:seconds text, which
        /// Convert.ToDateTime parses. If SelectData failed, the returned set has no Tables[0], and
        /// that exception reaches the caller, unlike the byte overload, which catches it.
        /// </summary>
        public DateTime getDateTime()
        {
            ds = SelectData("SELECT datetime('now','localtime') AS DATENOW");
            return System.Convert.ToDateTime(ds.Tables[0].Rows[0]["DATENOW"]);
        }

        /// <summary>
        /// Selects the byte as a number, which is no date (nor is an empty DataSet from a failed
        /// query), so it falls back to the local clock.
        /// </summary>
        public DateTime getDateTime(byte byDateFormat)
        {
            try
            {
                // The byte is written into the SQL as its decimal digits, e.g. 3 gives "SELECT 3
                // AS DATENOW".
                ds = SelectData("SELECT " + byDateFormat + " AS DATENOW");

                return System.Convert.ToDateTime(ds.Tables[0].Rows[0]["DATENOW"]);
            }
            catch(Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Closes and disposes dbconn and leaves it null even when closing throws; oConnection is
        /// left as it is. It takes neither the lock nor the event. Afterwards the helpers that read
        /// dbconn throw, or log and return defaults, until CreateConnection creates a new
        /// connection for the null dbconn.
        /// </summary>
        public void CloseDbConnection()
        {
            try
            {
                if (dbconn != null)
                {
                    dbconn.Close();
                    dbconn.Dispose();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CloseDbConnection():", ex, false);
            }
            finally
            {
                dbconn = null;
            }
        }
    }
}
