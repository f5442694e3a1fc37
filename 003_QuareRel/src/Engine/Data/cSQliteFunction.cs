/*
 * Wraps one SQLite database for the engine. The CreateConnection overloads turn a folder, a file
 * name and flags into a System.Data.SQLite connection string whose password comes from
 * HardwareHash.GetHardwareHash, and the select, count, max, insert, update, delete and execute
 * methods run SQL over the main connection. Each of these takes the static sqlLiteLock write lock,
 * so calls from every instance and thread run one at a time. A second connection serves a two-step
 * path: FillBlankDataSet loads editable rows and UpdateViaDataSet writes them back. Values go in
 * as named parameters typed by DataType byte codes, while table, field and where text is
 * concatenated into the SQL.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data.Common;

namespace QuareRel.Engine.Data
{
    /// <summary>
    /// Its methods overwrite shared fields such as oSQliteCommand, oSQliteDataAdapter and ds on
    /// every call, so these fields hold only the objects of the most recent call.
    /// </summary>
    public class cSQliteFunction
    {
        #region variables
        /// <summary>
        /// Main connection, used by every query method except the FillBlankDataSet and
        /// UpdateViaDataSet pair. CreateConnection replaces its connection string, and most methods
        /// open and close it around a single command.
        /// </summary>
        private SQLiteConnection oSQliteConnection;
        /// <summary>
        /// Nearly every query method assigns a new command here, and several of them dispose it
        /// before returning.
        /// </summary>
        private SQLiteCommand oSQliteCommand;
        private SQLiteCommand oSQliteCommanPreInsertLink;
        /// <summary>
        /// Public DataSet that SelectData, getCount, getSpywareMax and the id-returning insertData
        /// assign a new instance to. SelectData returns this same object, while getCount and
        /// getSpywareMax clear it before returning.
        /// </summary>
        public System.Data.DataSet ds;
        /// <summary>
        /// Replaced and reused by the parameterized SelectData, getSpywareMax and the id-returning
        /// insertData.
        /// </summary>
        private SQLiteDataAdapter oSQliteDataAdapter;
        /// <summary>
        /// Lower bound that getSpywareMax raises a found maximum to. Both constructors set it to
        /// 100000.
        /// </summary>
        public uint uiMinId;
        /// <summary>
        /// Fills the UserID slot of the connection strings built by the shorter CreateConnection
        /// and CreateConnectionString overloads.
        /// </summary>
        private string sCustomEncryptionPassword;
        /// <summary>
        /// Fills the Password slot of those connection strings. Only the parameterless constructor
        /// sets it, from HardwareHash.GetHardwareHash(); the string constructor leaves it null.
        /// </summary>
        private string sHardwareKey;
        /// <summary>
        /// Value written as New= in the connection string when an overload takes no CreateNew flag.
        /// </summary>
        private bool bCreateNew = false;
        /// <summary>
        /// Value written as Compress= in the connection string when an overload takes no
        /// IsCompressed flag.
        /// </summary>
        private bool bIsCompressed = false;

        /// <summary>
        /// Second connection, built from the same connection string by the six-argument
        /// CreateConnection. Only FillBlankDataSet and UpdateViaDataSet use it, together with the
        /// four fields below.
        /// </summary>
        public SQLiteConnection oConnection;
        public SQLiteCommand oCommand;
        /// <summary>
        /// Attached to oAdatpter so that the adapter gets insert, update and delete commands
        /// derived from the select in FillBlankDataSet. Without it, UpdateViaDataSet would have no
        /// commands for changed rows.
        /// </summary>
        public SQLiteCommandBuilder oCommandBuilder;
        public SQLiteDataAdapter oAdatpter;
        /// <summary>
        /// Holds the rows loaded by FillBlankDataSet. UpdateViaDataSet writes back only Tables[0].
        /// </summary>
        public System.Data.DataSet oDsUpdate;

        /// <summary>
        /// a basic lock implementation to ensure that the database is only used by one thread at a time.
        /// </summary>
        public static System.Threading.ReaderWriterLockSlim sqlLiteLock = new System.Threading.ReaderWriterLockSlim();

        /// <summary>
        /// Decides whether CreateConnection and CreateConnectionString add UserID and Password to
        /// the connection string. Both constructors set it to true.
        /// </summary>
        public bool bUseEncryption;

        /// <summary>
        /// Codes passed as bytes in the field-type arrays of the select, insert, update and delete
        /// methods. Each method binds a parameter only for the codes it handles, and a value with
        /// no matching code gets no parameter at all.
        /// </summary>
        public enum DataType
        {
            String = 1,
            Number = 2,
            DateTime = 3,
            Long = 4,
            Binary = 5
        };

        #endregion

        #region constructor and destructor
        /// <summary>
        /// Sets up the key fields and sets the New and Compress defaults to true. The connection
        /// string stays blank until a CreateConnection overload or the DatabaseConnectionString
        /// setter sets one.
        /// </summary>
        public cSQliteFunction()
        {
            uiMinId = 100000;

            bUseEncryption = true;
            try
            {
                // get system-specific string for encryption, to be used unless user has chosen alternative     
                sCustomEncryptionPassword = "";
                // If this call throws, the catch below logs it, and the connection, command and
                // adapter objects after it stay null while both flags stay false. The six-argument
                // CreateConnection still works afterwards because it creates the connection when
                // it finds null.
                sHardwareKey = HardwareHash.GetHardwareHash().ToString();
                // Only a masked placeholder goes to the verbose log, not sHardwareKey.
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("key: ********", false);
                bCreateNew = true;
                bIsCompressed = true;

                // The connection object is created up front, so members that read
                // oSQliteConnection.ConnectionString, such as SelectData, find an object rather
                // than null.
                string connectionString = "";
                // this will only open database is the connection string is passed from other function
                oSQliteConnection = new SQLiteConnection(connectionString);
                oSQliteCommand = new SQLiteCommand();
                oSQliteCommanPreInsertLink = new SQLiteCommand();
                oSQliteDataAdapter = new SQLiteDataAdapter();
                oConnection = new SQLiteConnection();
            }
            catch (Exception ex)
            {
                // A failure here is only logged, and the constructor still returns an instance.
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("e5ExI8ueLEvnxnarqIeT", ex);
            }
        }

        /// <summary>
        /// Creates a new SQLite connection
        /// </summary>
        /// <param name="connectionString">ConnectionString for SQLite connection to be used</param>
        public cSQliteFunction(string connectionString)
        {
            // Stores the connection string without opening anything. Unlike the other constructor,
            // it leaves sHardwareKey, sCustomEncryptionPassword, oConnection and the command and
            // adapter objects null, and bCreateNew and bIsCompressed false. The FillBlankDataSet
            // path therefore needs a CreateConnection call first.
            uiMinId = 100000;
            bUseEncryption = true;
            oSQliteConnection = new SQLiteConnection(connectionString);
        }

        #endregion

        #region properties
        /// <summary>
        /// Reads and writes the main connection's string directly, so a null oSQliteConnection,
        /// possible after a constructor failure, throws NullReferenceException. SQLiteConnection
        /// refuses a new string while open, which is why CreateConnection closes the connection
        /// first.
        /// </summary>
        public string DatabaseConnectionString
        {
            get
            {
                return oSQliteConnection.ConnectionString;
            }
            set
            {
                oSQliteConnection.ConnectionString = value;
            }
        }

        /// <summary>
        /// gets or sets the sqlite connection object.
        /// </summary>
        public SQLiteConnection DatabaseConnection
        {
            get
            {
                return this.oSQliteConnection;
            }
            // Replacing the connection here does not touch oConnection, so the batch-update pair
            // keeps its own connection.
            set
            {
                this.oSQliteConnection = value;
            }
        }

        /// <summary>
        /// gets or sets the value of IsCompressed
        /// will be used to create connection string with compressed database
        /// </summary>
        public bool IsCompressed
        {
            get
            {
                return bIsCompressed;
            }
            set
            {
                bIsCompressed = value;
            }
        }

        /// <summary>
        /// gets or sets the value of CreateNew which define new database or use existing
        /// </summary>
        public bool CreateNew
        {
            get
            {
                return bCreateNew;
            }
            set
            {
                bCreateNew = value;
            }
        }
        #endregion

        #region Generic Methods
        #region CreateConnection
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="databaseName">Name of the database to connect</param>
        /// <param name="IsCompressed">flag to indicate that the database should use compression</param>
        /// <param name="CreateNew">flag to indicate that the database should be recreated if already exists</param>
        public void CreateConnection(string databaseName, bool IsCompressed, bool CreateNew)
        {
            // Uses the user-settings database folder as the directory, and the stored key fields
            // for UserID and Password.
            CreateConnection(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath(), databaseName, IsCompressed, CreateNew, sCustomEncryptionPassword, sHardwareKey);
        }
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        /// <param name="IsCompressed">flag to indicate that the database should use compression</param>
        /// <param name="CreateNew">flag to indicate that the database should be recreated if already exists</param>
        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            // Same as above, but with a folder given by the caller.
            CreateConnection(DatabasePath, databaseName, IsCompressed, CreateNew, sCustomEncryptionPassword, sHardwareKey);
        }
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        public void CreateConnection(string DatabasePath, string databaseName)
        {
            // Takes New and Compress from the CreateNew and IsCompressed properties, so set those
            // first when the defaults do not fit.
            CreateConnection(DatabasePath, databaseName, bIsCompressed, bCreateNew, sCustomEncryptionPassword, sHardwareKey);
        }

        /// <summary>
        /// Splits a full path at its last backslash, so C:\Data\main.db becomes folder C:\Data and
        /// name main.db. A bare name such as main.db is placed in the user-settings database
        /// folder. Forward slashes are not treated as separators, so C:/Data/main.db is taken as a
        /// bare name.
        /// </summary>
        public void CreateConnection(string DatabaseFullPath)
        {
            string sDatabasePath, sDatabaseName;
            sDatabasePath = sDatabaseName = string.Empty;
            if (DatabaseFullPath.Contains("\\"))
            {
                sDatabasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf("\\"));
                sDatabaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf("\\") + 1);
            }
            else
            {
                sDatabasePath = QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath();
                sDatabaseName = DatabaseFullPath;
            }
            CreateConnection(sDatabasePath, sDatabaseName, bIsCompressed, bCreateNew, sCustomEncryptionPassword, sHardwareKey);
        }
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        /// <param name="IsCompressed">flag to indicate that the database should use compression</param>
        /// <param name="CreateNew">flag to indicate that the database should be recreated if already exists</param>
        public void CreateConnection(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            // Builds the connection string, points oSQliteConnection at it and creates a fresh
            // oConnection, all under the write lock. Nothing is opened. Exceptions are not caught
            // here; the finally block only releases the lock.
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                // Full path of database with all required options
                string connectionString = string.Empty;
                // With encryption, the two trailing arguments fill UserID and Password; without
                // it, string.Format ignores them. Booleans format as True or False, giving for
                // example New=True;Compress=False. Synchronous=Off is added here but not in
                // CreateConnectionString, so strings from the two methods differ.
                if (bUseEncryption)
                {
                    connectionString = string.Format("Data Source={0};Version=3;New={1};Compress={2};UseUTF16Encoding=True;UserID={3};Password={4};Synchronous=Off", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, sUserName, sPassword);
                }
                else
                {
                    connectionString = string.Format("Data Source={0};Version=3;New={1};Compress={2};UseUTF16Encoding=True;Synchronous=Off", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, sUserName, sPassword);
                }

                // setup the connections using the new connection string
                if (oSQliteConnection == null)
                {
                    // Covers the case where the parameterless constructor failed before it created
                    // the connection.
                    oSQliteConnection = new SQLiteConnection(connectionString);
                }
                else
                {
                    // SQLiteConnection rejects a new connection string while it is open, so an
                    // open connection is closed first.
                    if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                        oSQliteConnection.Close();

                    oSQliteConnection.ConnectionString = connectionString;
                }

                // oConnection becomes a new object on every call, so FillBlankDataSet must run
                // after this for its command to use the new object.
                oConnection = new System.Data.SQLite.SQLiteConnection(connectionString);
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }

        }
        #endregion

        #region createconnectionstring 
        /// <summary>
        /// Builds a connection string without touching either connection, using the user-settings
        /// folder and the stored key fields.
        /// </summary>
        public string CreateConnectionString(string databaseName, bool IsCompressed, bool CreateNew)
        {
            return CreateConnectionString(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath(), databaseName, IsCompressed, CreateNew, sCustomEncryptionPassword, sHardwareKey);
        }

        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        /// <param name="IsCompressed">flag to indicate that the database should use compression</param>
        /// <param name="CreateNew">flag to indicate that the database should be recreated if already exists</param>
        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew)
        {
            // Uses the folder given by the caller with the stored key fields.
            return CreateConnectionString(DatabasePath, databaseName, IsCompressed, CreateNew, sCustomEncryptionPassword, sHardwareKey);
        }
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        public string CreateConnectionString(string DatabasePath, string databaseName)
        {
            // Takes New and Compress from the properties, like the matching CreateConnection
            // overload.
            return CreateConnectionString(DatabasePath, databaseName, bIsCompressed, bCreateNew, sCustomEncryptionPassword, sHardwareKey);
        }

        /// <summary>
        /// Splits the path exactly as CreateConnection(string) does, then returns the string
        /// instead of connecting.
        /// </summary>
        public string CreateConnectionString(string DatabaseFullPath)
        {
            string sDatabasePath, sDatabaseName;
            sDatabasePath = sDatabaseName = string.Empty;
            if (DatabaseFullPath.Contains("\\"))
            {
                sDatabasePath = DatabaseFullPath.Substring(0, DatabaseFullPath.LastIndexOf("\\"));
                sDatabaseName = DatabaseFullPath.Substring(DatabaseFullPath.LastIndexOf("\\") + 1);
            }
            else
            {
                sDatabasePath = QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath();
                sDatabaseName = DatabaseFullPath;
            }
            return CreateConnectionString(sDatabasePath, sDatabaseName, bIsCompressed, bCreateNew, sCustomEncryptionPassword, sHardwareKey);
        }
        /// <summary>
        /// Creates connection to sqlite database
        /// </summary>
        /// <param name="DatabasePath">Path to the database file</param>
        /// <param name="databaseName">Name of the database to connect</param>
        /// <param name="IsCompressed">flag to indicate that the database should use compression</param>
        /// <param name="CreateNew">flag to indicate that the database should be recreated if already exists</param>
        public string CreateConnectionString(string DatabasePath, string databaseName, bool IsCompressed, bool CreateNew, string sUserName, string sPassword)
        {
            // Full path of database with all required options
            string connectionString = bUseEncryption
                ? string.Format("Data Source={0};Version=3;New={1};Compress={2};UseUTF16Encoding=True;UserID={3};Password={4};", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed, sUserName, sPassword)
                : string.Format("Data Source={0};Version=3;New={1};Compress={2};UseUTF16Encoding=True;", PathEx.Combine(DatabasePath, databaseName), CreateNew, IsCompressed);

            // Reads only fields and arguments, so it runs without the lock.
            return connectionString;
        }
        #endregion

        #region filldatasetBlank
        /// <summary>
        /// First half of the batch-update path: runs sQuery on oConnection, keeps the rows in
        /// oDsUpdate, and leaves oAdatpter and oCommandBuilder ready for UpdateViaDataSet. Errors
        /// are only logged, which leaves oDsUpdate as an empty DataSet with no tables.
        /// </summary>
        public void FillBlankDataSet(string sQuery)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                this.oDsUpdate = new System.Data.DataSet();

                this.oCommand = new SQLiteCommand(sQuery, this.oConnection);

                this.oAdatpter = new SQLiteDataAdapter(this.oCommand);

                // The select must return a primary key or unique column for the builder to produce
                // update and delete commands.
                this.oCommandBuilder = new SQLiteCommandBuilder(this.oAdatpter);

                // Fill opens the closed oConnection itself and closes it again, so no explicit
                // Open is needed.
                this.oAdatpter.Fill(this.oDsUpdate);

                return;
            }
            catch (Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("rouaUxgbiEjLVwugj0cC", exp);
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        #endregion
        #region update via dataset
        /// <summary>
        /// Second half: writes the rows of oDsUpdate.Tables[0] back in one transaction and returns
        /// true once it commits. Returns false when FillBlankDataSet was never called, when the
        /// table holds no rows, or on any logged error. If FillBlankDataSet failed, oDsUpdate has
        /// no tables, so Tables[0] throws, lands in the catch and also gives false.
        /// </summary>
        public bool UpdateViaDataSet()
        {
            var success = false;
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                if (this.oDsUpdate == null)
                    return false;

                // Rows.Count includes rows marked deleted until changes are accepted, so a table
                // whose rows were all deleted still counts as non-empty here.
                if (this.oDsUpdate.Tables[0].Rows.Count == 0)
                    return false;

                this.oConnection.Open();

                // If Update or Commit throws, leaving the using block disposes the uncommitted
                // transaction, which rolls it back.
                using (SQLiteTransaction oTran = this.oConnection.BeginTransaction())
                {
                    this.oAdatpter.Update(this.oDsUpdate.Tables[0]);

                    oTran.Commit();

                    // The DataSet is disposed after the commit but the field still points to it,
                    // so call FillBlankDataSet again before another update.
                    this.oDsUpdate.Dispose();
                    success = true;
                }

                // Closed here only on success; the catch closes it on failure.
                this.oConnection.Close();
            }
            catch (System.Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("MJI1xYK5r0CdQeUPbn7y", exp);
                if (this.oConnection.State == System.Data.ConnectionState.Open)
                    this.oConnection.Close();
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
            return success;
        }
        #endregion
        #region select from a table in Dataset contains
        /// <summary>
        /// Runs a query with no parameters and names the result table with the adapter's default,
        /// Table.
        /// </summary>
        public System.Data.DataSet SelectData(string sSqlQuery)
        {
            return SelectData(sSqlQuery, null);
        }
        /// <summary>
        /// Loads every row of sSqlQuery into a new DataSet, also stored in ds, and names the table
        /// sTableName or, when that is empty, Table. Returns a DataSet with no tables when no
        /// connection string is set, and an empty or partly filled one on failure.
        /// </summary>
        public System.Data.DataSet SelectData(string sSqlQuery, string sTableName)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                ds = new System.Data.DataSet();
                // No query runs without a connection string.
                if (string.IsNullOrEmpty(oSQliteConnection.ConnectionString))
                {
                    // connection is not created, just return empty dataset need to create the database
                    return ds;
                }
                ds.Clear();
                // Fill opens the main connection if it is closed and then restores its earlier
                // state, so this method needs no Open or Close. The adapter created here is
                // replaced two lines further on.
                System.Data.SQLite.SQLiteDataAdapter da = new System.Data.SQLite.SQLiteDataAdapter();
                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sSqlQuery, oSQliteConnection);
                da = new System.Data.SQLite.SQLiteDataAdapter(oSQliteCommand);
                if (string.IsNullOrEmpty(sTableName))
                {
                    da.Fill(ds);
                }
                else
                {
                    da.Fill(ds, sTableName);
                }
                oSQliteCommand.Dispose();
                return ds;
            }
            catch (Exception exp ) 
            {
                // The logged text includes the full SQL and the exception.
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {sSqlQuery}\n{exp}", exp);

                // When no file exists at the path from GetUserSettingDBPath, WM_CALLSIGNOUT is
                // posted through cWin32APIs.PostMessage. The same check follows failures in the
                // parameterized SelectData and in both insertData overloads.
                if (!System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath()))
                {
                    cWin32APIs.PostMessage((IntPtr)0xffff, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);

                }
                return ds;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        #endregion
        #region return datareader by used canonical function
        /// <summary>
        /// Returns a live reader over sSqlQuery and leaves the main connection open so the rows can
        /// be read. The caller owns the reader and must dispose it. Returns null on failure. The
        /// write lock is already released by the time the caller reads rows.
        /// </summary>
        public SQLiteDataReader SelectDataReader(string sSqlQuery)
        {

            SQLiteDataReader dr = null;
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sSqlQuery, oSQliteConnection);
                // Only a closed connection is opened; an open one is used as it is, whereas the
                // count and scalar methods close and reopen.
                if (oSQliteConnection.State == System.Data.ConnectionState.Closed)
                    oSQliteConnection.Open();
                dr = oSQliteCommand.ExecuteReader();
                return dr;
            }
            catch (Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {sSqlQuery}\n{exp}", exp);
                return dr;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }

        }

        #endregion
        #region select from a table in Dataset contains
        #region slecet data contains where funcation with protection against sql injections attacks
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sSqlQuery">Query to be executed</param>
        /// <param name="sWhere">Where part of the sql query</param>
        /// <param name="sFieldName">Fields to be used while querying, this depends on the number of fields in the where section</param>
        /// <param name="byFieldType">Type of the field</param>
        /// <param name="sFieldValue">Field of querying</param>
        /// <returns></returns>
        public System.Data.DataSet SelectData(string sSqlQuery, string sWhere, string[] sFieldName, byte[] byFieldType, string[] sFieldValue)
        {
            // Appends " where " and sWhere to sSqlQuery and binds one parameter named @ plus each
            // field name, so the placeholders in sWhere must use those names. For example, select
            // * from Items with sWhere Status = @Status and Qty = @Qty, names {Status, Qty}, types
            // {1, 2} and values {open, 3} binds @Status as text and @Qty as the integer 3.
            ds = new System.Data.DataSet();
            ds.Clear();
            string sCommand = "";
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                // Arrays of unequal length return an empty DataSet without running the query or
                // logging anything.
                if ((sFieldName.Length == byFieldType.Length) && (byFieldType.Length == sFieldValue.Length))
                {
                    sCommand = sSqlQuery + " where " + sWhere;
                    oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sCommand, oSQliteConnection);
                    //If more than one fild
                    for (byte i = 0; i < sFieldValue.Length; i++)
                    {
                        // Only codes 1 to 3 are bound here, so a Long or Binary code leaves its
                        // placeholder unbound.
                        if (byFieldType[i] == (byte)DataType.String)
                        {
                            oSQliteCommand.Parameters.Add("@" + sFieldName[i], System.Data.DbType.AnsiStringFixedLength, 4000).Value = System.Convert.ToString(sFieldValue[i]);
                        }
                        else if (byFieldType[i] == (byte)DataType.Number)
                        {
                            // Number text is parsed with Convert.ToInt32, so 3 works, while 3.5
                            // throws FormatException, which the catch below handles.
                            oSQliteCommand.Parameters.Add("@" + sFieldName[i], System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[i]);
                        }
                        else if (byFieldType[i] == (byte)DataType.DateTime)
                        {
                            // Convert.ToDateTime parses the text with the current culture.
                            oSQliteCommand.Parameters.Add("@" + sFieldName[i], System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[i]);
                        }
                    }
                    this.oSQliteDataAdapter = new System.Data.SQLite.SQLiteDataAdapter(oSQliteCommand);
                    // Fill opens and closes the connection around the query.
                    this.oSQliteDataAdapter.Fill(ds);
                    return ds;
                }
                else
                {
                    return ds;
                }
            }
            catch (Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {sSqlQuery} {sWhere}\n{exp}", exp);

                if (!System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath()))
                {
                    cWin32APIs.PostMessage((IntPtr)0xffff, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);

                }
                return ds;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion
        #endregion
        #region Functions for getting count (No where functions)
        /// <summary>
        /// returns the number of records in a table
        /// NOTES: 
        ///     1. DO NOT pass any filter, if you want to filter the records use getCount(string sTableName,string sFieldName,string sWhere)
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="sFieldName"></param>
        /// <returns></returns>
        public uint getCount(string sTableName, string sFieldName)
        {
            // Counts with Select Count(field) CNT from table and reads the CNT column, so
            // sTableName Items with sFieldName * gives Select Count(*) CNT from Items. Counting a
            // named column skips NULL values. Exceptions are not caught.
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                
                ds = new System.Data.DataSet();
                uint uiCount = 0;
                string sQuery;
                sQuery = "Select Count(" + sFieldName + ") CNT from " + sTableName;
                System.Data.SQLite.SQLiteDataAdapter oda = new SQLiteDataAdapter(new System.Data.SQLite.SQLiteCommand(sQuery, oSQliteConnection));
                oda.Fill(ds);
                // An aggregate without GROUP BY returns exactly one row, even on an empty table,
                // where CNT is 0.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    uiCount = System.Convert.ToUInt32(ds.Tables[0].Rows[0]["CNT"]);
                }
                // Clears the shared ds, so the count is available only through the return value.
                ds.Clear();
                return uiCount;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region Functions for getting Count with where condions
        /// <summary>
        /// Returns the number of records in a table that match the where condition
        /// </summary>
        /// <param name="sTableName">Name of the table</param>
        /// <param name="sFieldName">Field to count</param>
        /// <param name="sWhere">Where condition, may be empty</param>
        /// <returns></returns>
        public uint getCount(string sTableName, string sFieldName, string sWhere)
        {
            // Same count, with " Where " and sWhere appended when sWhere is not empty, so
            // getCount(Items, *, Done = 1) runs Select Count(*) CNT from Items Where Done = 1. The
            // value comes from ExecuteScalar rather than a DataSet, and exceptions reach the
            // caller after the lock is released.
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                string sQuery = "";
                sQuery = "Select Count(" + sFieldName + ") CNT from " + sTableName;
                if (sWhere != string.Empty)
                {
                    sQuery = sQuery + " Where " + sWhere;
                }
                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sQuery, oSQliteConnection);
                // This close, open, run, close pattern recurs in getScalar, getScalarString,
                // getScalarT, both getMax overloads, the row-count insertData, updateData,
                // deleteData and ExecuteQuery. Each leaves the main connection closed on success.
                // Those without a catch leave it open when the command throws.
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                {
                    oSQliteConnection.Close();
                }
                oSQliteConnection.Open();
                // Convert.ToUInt32 turns the count into the uint return type.
                uint uiReturn = System.Convert.ToUInt32(oSQliteCommand.ExecuteScalar());
                oSQliteConnection.Close();
                return uiReturn;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion
        #region Functions for getting scalar queries
        /// <summary>
        /// Returns a scalar (a single value) in uint
        /// </summary>
        /// <param name="Command">The command to execute</param>
        /// <returns></returns>
        public uint getScalar(string Command)
        {
            // Returns the first column of the first row as uint. With no row the result is 0,
            // because Convert.ToUInt32 turns null into 0. A NULL value, non-numeric text or a
            // negative number such as -1 throws instead, and the catch logs it and returns 0.
            uint Count = 0;

            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                oSQliteCommand = new SQLiteCommand(Command, oSQliteConnection);
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                oSQliteConnection.Open();

                Count = Convert.ToUInt32(oSQliteCommand.ExecuteScalar());

                oSQliteConnection.Close();
                
                oSQliteCommand.Dispose();

                return Count;
            }
            catch (System.Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {Command}\n{exp.Message}", exp);

                if(oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                return Count;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Returns a scalar (a single value in string)
        /// </summary>
        /// <param name="Command">The query to execute</param>
        /// <returns></returns>
        public string getScalarString(string Command)
        {
            // Returns the first column of the first row as text. Convert.ToString gives
            // String.Empty both when no row comes back and when the value is NULL, so those two
            // cases look the same to the caller, as does a logged failure.
            string Count = string.Empty;
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                oSQliteCommand = new SQLiteCommand(Command, oSQliteConnection);
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                oSQliteConnection.Open();

                Count = Convert.ToString(oSQliteCommand.ExecuteScalar());

                oSQliteConnection.Close();

                oSQliteCommand.Dispose();

                return Count;
            }
            catch (System.Exception exp)
            {
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {Command}\n{exp.Message}", exp);

                return Count;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Returns scalar value of with specific type, useful while querying count with different datatype
        /// </summary>
        /// <typeparam name="T">Type of the returned value</typeparam>
        /// <param name="Command">Command to execute</param>
        /// <returns></returns>
        public T getScalarT<T>(string Command)
        {
            // Converts the scalar to T with Convert.ChangeType, for example getScalarT<long> for a
            // count beyond uint range or getScalarT<double> for an average. For value types, a
            // NULL value or a missing row throws and lands in the catch, which returns default(T),
            // such as 0 for int. Nullable types such as int? are not supported by
            // Convert.ChangeType and also end in the catch.
            T Count = default(T);
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(Command, oSQliteConnection);
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                oSQliteConnection.Open();

                Count = (T)System.Convert.ChangeType(oSQliteCommand.ExecuteScalar(), typeof(T));

                oSQliteConnection.Close();

                oSQliteCommand.Dispose();

                return Count;
            }
            catch (System.Exception exp)
            {
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error executing {Command}\n{exp.Message}", exp);

                return Count;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region Functions for getting maximum id
        /// <summary>
        /// Used to get maximum id in a table
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="fieldName">Name of the field in which maximum id to be fetched</param>
        /// <returns>uint containing maximum id in the specified table</returns>
        public uint getMax(string sTableName, string sFieldName)
        {
            // Runs Select max(field) from table. On an empty table max gives NULL,
            // Convert.ToUInt32 throws on DBNull, and the catch returns 0, so an empty table and a
            // failure both give 0.
            uint Ret = 0;
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                var sQuery = "Select max(" + sFieldName + ") from " + sTableName;
                oSQliteCommand = new SQLiteCommand(sQuery, oSQliteConnection);

                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                oSQliteConnection.Open();

                Ret = Convert.ToUInt32(oSQliteCommand.ExecuteScalar());                

                oSQliteConnection.Close();

                return Ret;
            }
            catch (Exception exp)
            {
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error to execute maximum id on the table {sTableName}\n {exp.Message}", exp);
                return Ret;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }

        }

        /// <summary>
        /// Same maximum, with " Where " and sWhere appended when sWhere is not empty. Here a NULL
        /// maximum, for instance when no row matches, throws InvalidCastException to the caller
        /// because there is no catch.
        /// </summary>
        public uint getMax(string sTableName, string sFieldName, string sWhere)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                string sQuery = "Select max(" + sFieldName + ") from " + sTableName;
                if (sWhere != "")
                {
                    sQuery = sQuery + " Where " + sWhere;
                }
                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sQuery, oSQliteConnection);
                if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    oSQliteConnection.Close();

                oSQliteConnection.Open();

                uint uiReturn = System.Convert.ToUInt32(oSQliteCommand.ExecuteScalar());

                oSQliteConnection.Close();

                return uiReturn;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Returns the maximum of a field raised to at least uiMinId, or 200000 when the maximum is
        /// NULL. With uiMinId at 100000, a maximum of 5000 returns 100000, a maximum of 150000
        /// returns 150000, and an empty table returns 200000. Exceptions reach the caller.
        /// </summary>
        public uint getSpywareMax(string sTableName, string sFieldName)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                ds = new System.Data.DataSet();
                string sQuery;
                uint uiReturn = 0;
                sQuery = "Select max(" + sFieldName + ") MaxID from " + sTableName;
                oSQliteCommand = new System.Data.SQLite.SQLiteCommand(sQuery, oSQliteConnection);
                this.oSQliteDataAdapter = new System.Data.SQLite.SQLiteDataAdapter(oSQliteCommand);
                // Fill opens and closes the connection itself.
                this.oSQliteDataAdapter.Fill(ds);
                // Rows[0] always exists because the aggregate returns one row; only its value can
                // be NULL.
                if (ds.Tables[0].Rows[0]["MaxID"] != DBNull.Value)
                {
                    uiReturn = System.Convert.ToUInt32(ds.Tables[0].Rows[0]["MaxID"]);
                    if (uiReturn < uiMinId)
                    {
                        uiReturn = uiMinId;
                    }
                }
                else
                {
                    uiReturn = 200000;
                }
                ds.Clear();
                return uiReturn;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion
        #region insert Queries
        public uint insertData(string sTableName, string[] sFieldName, byte[] sFieldType, string[] sFieldValue)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                string sCommand = "";
                string sFieldNames = "";
                string sValues = "";
                // Field names come from sFieldName but the loop count comes from sFieldValue, so
                // sFieldName needs at least as many entries as sFieldValue.
                for (int c = 0; c < sFieldValue.Length; c++)
                {
                    if (c != sFieldValue.Length - 1)
                    {
                        sFieldNames = sFieldNames + System.Convert.ToString(sFieldName[c]) + " ,";
                        sValues = sValues + "@" + System.Convert.ToString(sFieldName[c]) + " ,";
                    }
                    else
                    {
                        sFieldNames = sFieldNames + System.Convert.ToString(sFieldName[c]);
                        sValues = sValues + "@" + System.Convert.ToString(sFieldName[c]);
                    }
                }

                // With an empty sFieldValue array, sValues stays empty and nothing is executed.
                if (sValues != "" && sValues != null && sTableName != "")
                {
                    sCommand = "insert into " + sTableName + "(" + sFieldNames + ") Values (" + sValues + ")";
                    oSQliteCommand = oSQliteConnection.CreateCommand();
                    oSQliteCommand.CommandText = sCommand;
                    for (byte i = 0; i < sFieldValue.Length; i++)
                    {
                        // Types are matched by enum name. A byte outside 1 to 5 converts to its
                        // number text and matches no branch, and code 5, Binary, is not handled in
                        // this overload, so such fields get no parameter.
                        if (System.Convert.ToString((DataType)sFieldType[i]) == "String")
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiStringFixedLength, 5000).Value = System.Convert.ToString(sFieldValue[i]);
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "Number")
                        {
                            // Number accepts true or false in any letter case as 1 or 0, and an
                            // empty string as NULL. Any other text must be a whole number for
                            // Convert.ToInt32: 2.5 throws FormatException, and the insert returns
                            // 0.
                            if (sFieldValue[i].ToString() != string.Empty)
                            {
                                if (sFieldValue[i].ToString().ToLower() == "true")
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = 1;
                                }
                                else if (sFieldValue[i].ToString().ToLower() == "false")
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = 0;
                                }
                                else
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[i]);
                                }
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "DateTime")
                        {
                            // A null or empty date is stored as NULL; any other text is parsed
                            // with the current culture.
                            if (string.IsNullOrEmpty(sFieldValue[i]))
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Currency).Value = DBNull.Value;
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[i]);
                            }
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "Long")
                        {
                            // Long text is parsed with Convert.ToInt64 and bound under
                            // DbType.AnsiString, and an empty string becomes NULL.
                            if (sFieldValue[i].ToString() != string.Empty)
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(sFieldValue[i]);
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiString).Value = DBNull.Value;
                            }
                        }
                    }
                    if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                    {
                        oSQliteConnection.Close();
                    }
                    oSQliteConnection.Open();
                    int Ret = oSQliteCommand.ExecuteNonQuery();
                    oSQliteConnection.Close();

                    oSQliteCommand.Dispose();

                    // ExecuteNonQuery returns the affected-row count, which is 1 for this
                    // single-row insert.
                    return (uint)Ret;
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception exp)
            {
                // On failure, the connection is closed and the command disposed before the
                // sign-out check below.
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error execute insert {sTableName}\n{exp}", exp);

                oSQliteConnection.Close();
                if (oSQliteCommand != null)
                    oSQliteCommand.Dispose();
                if (!System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath()))
                {
                    cWin32APIs.PostMessage((IntPtr)0xffff, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);

                }
                return 0;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }

        #endregion

        #region Insert with Id comparsion operations
        /// <summary>
        /// Inserts one row and reports an id through SpyId. With getMaxId true, the id column
        /// sMasterid is filled with max(sMasterid) + 1, and a select run first in the same batch
        /// returns that same number. On a table whose largest id is 41, both the select and the new
        /// row give 42. sMasterid is ignored when getMaxId is false. SpyId keeps its old value when
        /// nothing was inserted or an error was logged.
        /// </summary>
        public void insertData(string sTableName, string[] sFieldName, byte[] sFieldType, object[] sFieldValue, string sMasterid, ref uint SpyId, bool getMaxId)
        {
            string sCommand = "";
            string sFieldNames = "";
            string sValues = "";
            ds = new System.Data.DataSet();
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                if (getMaxId)
                {
                    sFieldNames = sMasterid + ",";
                    // ifnull makes the first id 1 on an empty table: max is NULL, ifnull gives 0,
                    // and adding 1 gives 1.
                    sValues = " (Select ifnull(max(" + sMasterid + "), 0) + 1 from " + sTableName + ") ,";
                }
                for (int c = 0; c < sFieldValue.Length; c++)
                {
                    if (c != sFieldValue.Length - 1)
                    {
                        sFieldNames = sFieldNames + System.Convert.ToString(sFieldName[c]) + " ,";
                        sValues = sValues + "@" + System.Convert.ToString(sFieldName[c]) + " ,";
                    }
                    else
                    {
                        sFieldNames = sFieldNames + System.Convert.ToString(sFieldName[c]);
                        sValues = sValues + "@" + System.Convert.ToString(sFieldName[c]);
                    }
                }

                if (sValues != "" && sValues != null && sTableName != "")
                {
                    if (getMaxId)
                    {
                        // The select comes before the insert in the batch, so it reads the maximum
                        // before the new row exists and yields the id that the insert subquery
                        // will use.
                        sCommand = "Select ifnull(max(" + sMasterid + "), 0) + 1 " + sMasterid + " from (Select " + sMasterid + " from " + sTableName + ");";
                    }

                    // For table Items, id field Id, one field Title and getMaxId true, the batch
                    // reads Select ifnull(max(Id), 0) + 1 Id from (Select Id from Items); Insert
                    // into Items(Id,Title) Values ( (Select ifnull(max(Id), 0) + 1 from Items)
                    // ,@Title);
                    sCommand = sCommand + " Insert into " + sTableName + "(" + sFieldNames + ") Values (" + sValues + ");";
                    // Without the max id the new row's id is read back, so the caller gets it in SpyId.
                    if (!getMaxId) sCommand = sCommand + " SELECT last_insert_rowid();";
                    oSQliteCommand = oSQliteConnection.CreateCommand();
                    oSQliteCommand.CommandText = sCommand;
                    oSQliteCommand.CommandTimeout = 0;
                    for (byte i = 0; i < sFieldValue.Length; i++)
                    {
                        // Types are matched by enum name as in the other insertData, and this
                        // overload also binds Binary values, cast from object to byte[]. Number
                        // and Long values are turned into text with ToString first, so a null
                        // entry there throws and is logged.
                        if (System.Convert.ToString((DataType)sFieldType[i]) == "String")
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiStringFixedLength, 5000).Value = System.Convert.ToString(sFieldValue[i]);
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "Number")
                        {
                            if (sFieldValue[i].ToString() != string.Empty)
                            {
                                if (sFieldValue[i].ToString().ToLower() == "true")
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = 1;
                                }
                                else if (sFieldValue[i].ToString().ToLower() == "false")
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = 0;
                                }
                                else
                                {
                                    oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = System.Convert.ToInt32(sFieldValue[i]);
                                }
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Double).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "DateTime")
                        {
                            // Convert.ToString turns a null entry into an empty string, so null
                            // dates are stored as NULL here.
                            if (string.IsNullOrEmpty(System.Convert.ToString(sFieldValue[i])))
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Currency).Value = DBNull.Value;
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(sFieldValue[i]);
                            }
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "Long")
                        {
                            if (sFieldValue[i].ToString() != string.Empty)
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(sFieldValue[i]);
                            }
                            else
                            {
                                oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.AnsiString).Value = DBNull.Value;
                            }
                        }
                        else if (System.Convert.ToString((DataType)sFieldType[i]) == "Binary")
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(sFieldName[i]), System.Data.DbType.Binary).Value = (byte[])sFieldValue[i];
                        }
                    }
                    // Any state other than Closed is closed before opening.
                    if (oSQliteConnection.State != System.Data.ConnectionState.Closed)
                    {
                        oSQliteConnection.Close();
                    }
                    oSQliteConnection.Open();
                    oSQliteDataAdapter = new System.Data.SQLite.SQLiteDataAdapter(oSQliteCommand);
                    // Fill runs the whole batch, and the first result set, either the max-id
                    // select or last_insert_rowid, becomes Tables[0]. Because the connection was
                    // opened above, Fill leaves it open after this call.
                    oSQliteDataAdapter.Fill(ds);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first column of the first row is read.
                        SpyId = Convert.ToUInt32(ds.Tables[0].Rows[0][0]);
                    }
                    ds.Dispose();
                }
            }
            catch (System.Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error execute insert {sTableName}\n{exp}", exp);
                oSQliteConnection.Close();
                if (oSQliteCommand != null)
                    oSQliteCommand.Dispose();
                if (!System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserSettingDBPath()))
                {
                    cWin32APIs.PostMessage((IntPtr)0xffff, cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);

                }
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region check whether table exists or not
        /// <summary>
        /// checks if a given table existsin the database
        /// </summary>
        /// <param name="tableName">Name of the table to be checked</param>
        /// <returns>true if the table already existsand false otherwise</returns>
        public bool doesTableExist(String tableName)
        {
            // Returns true only when the database file named in the connection string exists and
            // sqlite_master lists a table with the given name. Any failure is logged and gives
            // false.
            Boolean retVal = false;
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                // Takes the text after data source= up to the next semicolon, so Data
                // Source=C:\Data\main.db;Version=3 yields c:\data\main.db. The whole string is
                // lowercased first so the key matches in any case, which lowercases the path too.
                // If data source is the last item with no semicolon after it, Substring throws and
                // the catch returns false.
                var dbPath = this.oSQliteConnection.ConnectionString.ToLower();
                if (dbPath.IndexOf(@"data source=") != -1)
                {
                    dbPath = dbPath.Substring(dbPath.IndexOf(@"data source=") + @"data source=".Length);
                    dbPath = dbPath.Substring(0, dbPath.IndexOf(";"));
                    // A missing file returns false before any connection is opened.
                    if (!System.IO.File.Exists(dbPath))
                        return false;
                }
                using (SQLiteCommand command = new SQLiteCommand(oSQliteConnection))
                {
                    if (oSQliteConnection.State == System.Data.ConnectionState.Open)
                        oSQliteConnection.Close();
                    oSQliteConnection.Open();
                    command.CommandText = "SELECT NAME FROM SQLITE_MASTER WHERE TYPE='table' and NAME = @tableName";
                    // The name is lowercased, and = compares text case-sensitively in SQLite by
                    // default, so only a table stored under a lowercase name matches.
                    command.Parameters.AddWithValue("@tableName", tableName.ToLower());
                    SQLiteDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                        retVal = true;
                    else
                        retVal = false;

                    reader.Dispose();
                    oSQliteConnection.Close();
                    command.Dispose();
                }
                return retVal;
            }
            catch (System.Exception exp)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException($"Error execute doesTableExist {tableName}\n{exp.Message}", exp);
                return false;
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region update table
        public uint updateData(string sTableName, string[] aFieldNames, byte[] aFieldTypes, object[] aFieldValues, string sWhere, string[] aWhereFieldNames, byte[] aWhereFieldTypes, object[] aWhereFieldValues)
        {
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                string sCommand = "";
                string sFieldNames = "";
                for (byte i = 0; i < aFieldValues.Length; i++)
                {
                    if (i != aFieldValues.Length - 1)
                    {
                        sFieldNames = sFieldNames + aFieldNames[i] + " = @" + aFieldNames[i] + ",";
                    }
                    else
                    {
                        sFieldNames = sFieldNames + aFieldNames[i] + " = @" + aFieldNames[i];
                    }
                }
                sCommand = "update " + sTableName + " set " + sFieldNames + " where " + sWhere;
                oSQliteCommand = oSQliteConnection.CreateCommand();
                oSQliteCommand.CommandText = sCommand;
                // For set values, Number maps true or false text to 1 or 0 and otherwise needs
                // whole-number text. DateTime is parsed with the current culture, Long is bound
                // under DbType.AnsiString, and Binary must already be a byte[]. A null Number
                // value throws when ToString is called.
                for (byte i = 0; i < aFieldValues.Length; i++)
                {
                    if (aFieldTypes[i] == (byte)DataType.String)
                    {
                        oSQliteCommand.Parameters.Add("@" + aFieldNames[i], System.Data.DbType.AnsiStringFixedLength).Value = System.Convert.ToString(aFieldValues[i]);
                    }
                    else if (aFieldTypes[i] == (byte)DataType.Number)
                    {
                        if (aFieldValues[i].ToString().ToLower() == "true")
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.Double).Value = 1;
                        }
                        else if (aFieldValues[i].ToString().ToLower() == "false")
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.Double).Value = 0;
                        }
                        else
                        {
                            oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.Double).Value = System.Convert.ToInt32(aFieldValues[i]);
                        }
                    }
                    else if (aFieldTypes[i] == (byte)DataType.DateTime)
                    {
                        oSQliteCommand.Parameters.Add("@" + aFieldNames[i], System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(aFieldValues[i]);
                    }
                    else if (aFieldTypes[i] == (byte)DataType.Long)
                    {
                        oSQliteCommand.Parameters.Add("@" + aFieldNames[i], System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(aFieldValues[i]);
                    }
                    else if (aFieldTypes[i] == (byte)DataType.Binary)
                    {
                        oSQliteCommand.Parameters.Add("@" + aFieldNames[i], System.Data.DbType.Binary).Value = (byte[])aFieldValues[i];
                    }
                }
                // Where values for String, Number and DateTime are bound as given, without
                // conversion. Only Long is converted, and Binary where fields get no parameter.
                for (byte i = 0; i < aWhereFieldValues.Length; i++)
                {
                    if (aWhereFieldTypes[i] == (byte)DataType.String)
                    {
                        oSQliteCommand.Parameters.Add("@" + aWhereFieldNames[i], System.Data.DbType.AnsiStringFixedLength).Value = aWhereFieldValues[i];
                    }
                    else if (aWhereFieldTypes[i] == (byte)DataType.Number)
                    {
                        oSQliteCommand.Parameters.Add("@" + aWhereFieldNames[i], System.Data.DbType.Double).Value = aWhereFieldValues[i];
                    }
                    else if (aWhereFieldTypes[i] == (byte)DataType.DateTime)
                    {
                        oSQliteCommand.Parameters.Add("@" + aWhereFieldNames[i], System.Data.DbType.DateTime).Value = aWhereFieldValues[i];
                    }
                    else if (aWhereFieldTypes[i] == (byte)DataType.Long)
                    {
                        oSQliteCommand.Parameters.Add("@" + aWhereFieldNames[i], System.Data.DbType.AnsiString).Value = System.Convert.ToInt64(aWhereFieldValues[i]);
                    }
                }
                // The command is built and its parameters bound before this check, but with an
                // empty table name nothing runs and 0 is returned.
                if (sTableName != "")
                {
                    if (oSQliteConnection.State != System.Data.ConnectionState.Closed)
                    {
                        oSQliteConnection.Close();
                    }
                    oSQliteConnection.Open();
                    int iRet = oSQliteCommand.ExecuteNonQuery();
                    oSQliteConnection.Close();
                    return (uint)iRet;
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region delete
        /// <summary>
        /// Delete Query fundtion that accepts multiple parameters
        /// </summary>
        /// <param name="sTableName">table to which delete query has to be executed</param>
        /// <param name="sWhere">where clause which will have n parameter</param>
        /// <param name="aFieldNames">field name  to be passed</param>
        /// <param name="aFieldTypes">type of the field</param>
        /// <param name="aFieldValues">values which will be replacing in query</param>
        /// <returns></returns>
        public uint deleteData(string sTableName, string sWhere, string[] aFieldNames,
                                         byte[] aFieldTypes, string[] aFieldValues)
        {
            // Deletes the rows matching sWhere, whose placeholders must be @ plus the entries of
            // aFieldNames, so delete from Items where Id = @Id needs aFieldNames {Id}. Only
            // String, Number and DateTime codes are bound, and Number goes through
            // Convert.ToInt32. Returns the number of rows removed, or 0 for an empty table name;
            // exceptions reach the caller.
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();
                string sCommand = "";
                sCommand = "delete from " + sTableName + " where " + sWhere;
                oSQliteCommand = oSQliteConnection.CreateCommand();
                oSQliteCommand.CommandText = sCommand;
                for (byte i = 0; i < aFieldValues.Length; i++)
                {
                    if (aFieldTypes[i] == (byte)DataType.String)
                    {
                        oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.AnsiStringFixedLength, 4000).Value = System.Convert.ToString(aFieldValues[i]);
                    }
                    else if (aFieldTypes[i] == (byte)DataType.Number)
                    {
                        oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.Double).Value = System.Convert.ToInt32(aFieldValues[i]);
                    }
                    else if (aFieldTypes[i] == (byte)DataType.DateTime)
                    {
                        oSQliteCommand.Parameters.Add("@" + System.Convert.ToString(aFieldNames[i]), System.Data.DbType.DateTime).Value = System.Convert.ToDateTime(aFieldValues[i]);
                    }
                }
                if (sTableName != "")
                {
                    if (oSQliteConnection.State != System.Data.ConnectionState.Closed)
                    {
                        oSQliteConnection.Close();
                    }
                    oSQliteConnection.Open();
                    int iRet = oSQliteCommand.ExecuteNonQuery();
                    oSQliteConnection.Close();
                    return (uint)iRet;

                }
                else
                {
                    return 0;
                }
            }
            finally {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region execute query
        /// <summary>
        /// executes the query passed
        /// </summary>
        /// <param name="squery">the query to be executed</param>
        /// <returns>no of rows affected</returns>
        public uint ExecuteQuery(string sQuery)
        {
            // Runs sQuery as a non-query on the main connection and returns the count from
            // ExecuteNonQuery as uint. An empty string runs nothing and returns 0, and exceptions
            // reach the caller.
            try
            {
                // ensure locked
                sqlLiteLock.EnterWriteLock();

                if (sQuery != "")
                {
                    oSQliteCommand = oSQliteConnection.CreateCommand();
                    oSQliteCommand.CommandText = sQuery;

                    if (oSQliteConnection.State != System.Data.ConnectionState.Closed)
                    {
                        oSQliteConnection.Close();
                    }

                    oSQliteConnection.Open();
                    int iRet = oSQliteCommand.ExecuteNonQuery();
                    oSQliteConnection.Close();

                    oSQliteCommand.Dispose();

                    return (uint)iRet;

                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                // unlock for any other threads
                sqlLiteLock.SafeExitWriteLock();
            }
        }
        #endregion

        #region get current date time from database

        /// <summary>
        /// returns the dadtetime from the sqlite database
        /// </summary>
        /// <returns>date time as given in the sqlite databse</returns>
        public DateTime getDateTime()
        {
            // datetime('now','localtime') gives local time as text in the form YYYY-MM-DD
            // HH:MM:SS, which Convert.ToDateTime parses. If SelectData failed, ds has no tables
            // and Tables[0] throws to the caller. SelectData takes the lock itself; since
            // ReaderWriterLockSlim defaults to no recursion, a method that already holds the lock
            // cannot call another locked method on the same thread.
            ds = this.SelectData("select datetime('now','localtime') Now");
            return Convert.ToDateTime(ds.Tables[0].Rows[0]["Now"]);
        }

        /// <summary>
        /// returns the dadtetime from the sqlite database
        /// </summary>
        /// <returns>date time as given in the sqlite databse</returns>
        public DateTime getDateTime(byte byDateFormat)
        {
            try
            {
                // The byte is concatenated as a number literal, so the query selects that number
                // as Now. A number is no date (nor is an empty DataSet from a failed query), so the
                // local clock is returned.
                ds = this.SelectData("select " + byDateFormat + " Now");
                return Convert.ToDateTime(ds.Tables[0].Rows[0]["Now"]);
            }
            catch (Exception)
            {
                // Every exception is caught here, so this overload always returns a value.
                return System.DateTime.Now;
            }
        }
        #endregion
        #endregion
    }
}
