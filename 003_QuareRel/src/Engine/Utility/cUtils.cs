using QuareRel.Engine.Settings;
using Microsoft.SqlServer.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace QuareRel.Engine.Utility
{
    /// <summary>
    /// Provides static methods useful for the backup and archive client.
    /// </summary>
    public static partial class cUtils
    {
        /// <summary>
        /// Shared mutable list; nothing in this class reads or fills it, so its contents depend
        /// entirely on other callers.
        /// </summary>
        public static List<string> lsOfficeExtension = new List<string>();

        /// <summary>
        /// The return value is ignored by the caller, so a failed lookup shows up only as an empty
        /// result string, not as an exception.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        /// <summary>
        /// Retrieves the path in the file system associated with the specified special folder.
        /// </summary>
        /// <param name="nCSIDL">Value indicating the special folder to retrieve.</param>
        /// <returns>Path to the specified special folder, or an empty string if an error occurs.</returns>
        public static string GetSpecialFolderPath(int nCSIDL)
        {
            string sFilePath = string.Empty;
            StringBuilder sbFilePath = null;

            try
            {
                // The buffer capacity must be at least MAX_PATH characters, because the native
                // call writes into it without being told its size.
                sbFilePath = new StringBuilder(cGlobalSettings.MAX_PATH);
                // fCreate is false, so a folder that does not exist yet is not created and the
                // result can be empty.
                SHGetSpecialFolderPath(IntPtr.Zero, sbFilePath, nCSIDL, false);
                sFilePath = sbFilePath.ToString();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetSpecialFolderPath", ex);
            }

            // Clearing the local has no effect on the return value; the string was already copied
            // out of the builder.
            sbFilePath = null;

            return sFilePath;
        }

        /// <summary>
        /// Retrieves the path in the file system associated with the specified custom special folder.
        /// </summary>
        /// <param name="sCustomFolderPath">Custom special folder.</param>
        public static string GetCustomSpecialFolderPath(string sCustomFolderPath)
        {
            string sFilePath = string.Empty;

            try
            {
                // Matching is exact and case-sensitive; an unlisted or null name falls through
                // every case and returns an empty string without logging.
                switch (sCustomFolderPath)
                {
                    case "CSIDL_DESKTOP":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        break;
                    case "CSIDL_PERSONAL":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        break;
                    case "CSIDL_MYMUSIC":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                        break;
                    case "CSIDL_MYVIDEO":
                        // Folders with no matching Environment.SpecialFolder member here go
                        // through the native lookup by CSIDL number instead.
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_MYVIDEO));
                        break;
                    case "CSIDL_MYPICTURES":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                        break;
                    // The key is spelled "CSIDL_STARMENU", so callers must pass that exact text to
                    // get the Start Menu path.
                    case "CSIDL_STARMENU":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                        break;
                    case "CSIDL_WINDOWS":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_WINDOWS));
                        break;
                    case "CSIDL_LOCAL_APPDATA":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        break;
                    case "CSIDL_COMMON_APPDATA":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        break;
                    case "CSIDL_INTERNET_CACHE":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_INTERNET_CACHE));
                        break;
                    case "CSIDL_COOKIES":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_COOKIES));
                        break;
                    case "CSIDL_PROGRAM_FILES":
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                        break;
                    case "CSIDL_SYSTEM":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_SYSTEM));
                        break;
                    case "CSIDL_APPDATA":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_APPDATA));
                        break;
                    case "CSIDL_PROGRAM_FILES_COMMON":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_PROGRAM_FILES_COMMON));
                        break;
                    case "CSIDL_PROGRAM_FILESX86":
                        sFilePath = GetSpecialFolderPath(
                            Convert.ToInt32(cClientEnum.CSIDL.CSIDL_PROGRAM_FILESX86));
                        break;
                    case "SystemDrive":
                        // Takes the text before the first backslash of the system folder, e.g.
                        // "C:\Windows\system32" gives "C:". An empty system path yields an empty
                        // string.
                        sFilePath = Environment.GetFolderPath(Environment.SpecialFolder.System).Split('\\')[0];
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetCustomSpecialFolderPath", ex);
            }

            return sFilePath;
        }

        #region DataTable Conversion

        /// <summary>
        /// Fill DataTable according to the Sql Table.
        /// Nullable properties become columns of their underlying type; null values are stored as DBNull.
        /// </summary>
        /// <param name="list">The list.</param>
        public static DataTable ListToDataSet<T>(this IList<T> list)
        {
            // Columns follow the public instance properties of T, so the property names must match
            // the target table's column names.
            Type tDataType = typeof(T);

            DataTable dataTable = new DataTable();

            try
            {
                foreach (PropertyInfo info in tDataType.GetProperties())
                {
                    // DataTable columns cannot be declared as Nullable<T>, so int? becomes an int
                    // column and nulls are written as DBNull.
                    Type columnType = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType;
                    dataTable.Columns.Add(info.Name, columnType);
                }

                foreach (T entity in list)
                {
                    DataRow row = dataTable.NewRow();

                    // GetProperties is called again for every row; it must return the same set as
                    // the column loop, or row assignment throws on an unknown column.
                    foreach (PropertyInfo info in tDataType.GetProperties())
                    {
                        row[info.Name] = info.GetValue(entity, null) ?? DBNull.Value;
                    }

                    dataTable.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // On any failure the partly filled table is still returned, so callers can get
                // fewer rows than the list held.
                cGlobalSettings.oLogger.WriteLogException("ListToDataSet", ex);
            }

            return dataTable;
        }
        #endregion

        #region DataTable Conversion

        /// <summary>
        /// Fill DataTable according to the Sql Table.
        /// Nullable properties become columns of their underlying type; null values are stored as DBNull.
        /// We need to save the hierarchy path as Sqlhierarchy so this separate table.
        /// </summary>
        /// <param name="list">The list.</param>
        public static DataTable ListToDataSetSHID<T>(this IList<T> list)
        {
            Type tDataType = typeof(T);

            DataTable dataTable = new DataTable();

            try
            {
                foreach (PropertyInfo info in tDataType.GetProperties())
                {
                    Type columnType = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType;
                    // Only a property named exactly "iSourceSHID" becomes a hierarchyid column;
                    // all others follow the same rules as ListToDataSet.
                    if (info.Name == "iSourceSHID")
                        dataTable.Columns.Add(info.Name, typeof(SqlHierarchyId));
                    else
                        dataTable.Columns.Add(info.Name, columnType);
                }

                foreach (T entity in list)
                {
                    DataRow row = dataTable.NewRow();

                    foreach (PropertyInfo info in tDataType.GetProperties())
                    {
                        if (info.Name == "iSourceSHID")
                        {
                            // The value's text is parsed as a hierarchy path, e.g. "/1/3/"; a null
                            // value throws here and ends the fill.
                            var value = info.GetValue(entity, null).ToString();
                            var iSourcePath = new SqlHierarchyId();
                            iSourcePath = SqlHierarchyId.Parse(value);
                            row[info.Name] = iSourcePath;
                        }
                        else
                            row[info.Name] = info.GetValue(entity, null) ?? DBNull.Value;
                    }

                    dataTable.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop and is passed on to the caller after logging, so no
                // partly filled table is returned.
                cGlobalSettings.oLogger.WriteLogException("ListToDataSetSHID", ex);
                throw;
            }

            return dataTable;
        }
        #endregion
    }
}
