/*
 * Keeps a list of folder paths to exclude in a shared global object and mirrors it to an XML file.
 * Reads reload the list from that file before returning the paths. Adds and removes change the
 * in-memory list and then write the whole list back at once. The init step must have run first,
 * because the add and save methods do not create the serializer or the list themselves. The
 * settings class holds constant key names and counter accessors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
   public class cRegistrySettings
    {
        #region ALL REGISTRY VALUES
        /// <summary>
        /// Names under which settings and counters are stored and looked up; changing a string
        /// breaks lookups of values already saved under the old name.
        /// </summary>
        public const string REGSTR_TOOL_HANDLE = "TOOLHWND";
        public const string REGSTR_PBKEY = "PbKey";
        public const string REGSTR_OLDASP_KEY = "RegisteredPass";
        public const string REGSTR_OLDASP_UNAME = "RegisteredUser";
        public const string REGSTR_OLDASP_REGDATE = "RegisterDate";
        public const string REGSTR_SILENT_ENALBELD = "issilent";
        public const string REGSTR_PHONE_NO_ENABLED = "isphone";
        public const string REGSTR_VALUE_MACHINE_UNIQUE_ID = "MachineUniqueId";
        public const string REGSTR_PHONENO = "TELNO";
        public const string REGSTR_KEY = "Key";
        public const string REGSTR_EXPIRED = "Expired";
        public const string REGSTR_REGVER = "REGVER";
        public const string REGSTR_REGVER_UINS = "REGVER-UNINSTALL";
        public const string REGSTR_MAXFIXLIMIT = "MaxFixLimit";
        public const string REGSTR_INSTALLEDPATH = "InstalledPath";
        public const string REGSTR_APP_BUYNOW_URL = "BuyNowURL";
        public const string REGSTR_APP_RENEWNOW_URL = "RenewNowURL";
        public const string REGSTR_APP_FORGOTPASSWORD = "forgotpwdURL";
        public const string REGSTR_APP_CONTROLPANEL_URL = "CplURL";
        public const string REGSTR_APP_FEEDBACK_URL = "feedbackurl";
        public const string REGSTR_APP_UTM_SRC = "utm_source";
        public const string REGSTR_APP_UTM_CAMPAIGN = "utm_campaign";
        public const string REGSTR_APP_UTM_MEDIUM = "utm_medium";
        public const string REGSTR_APP_UTM_AFFILIATEID = "affiliateid";
        public const string REGSTR_APP_X_AT = "x-at";
        public const string REGSTR_APP_SUPPORT_PHONE = "G_SUPPORT_PHONE_NUM";
        public const string REGSTR_AFTER_INSTALL_URL = "afterInstallUrl";

        public const string REGSTR_TOTAL_MARKED = "TotalMarked";
        public const string REGSTR_TOTAL_DUPLICATES = "TotalDuplicates";
        #endregion

        public void SetRegistartionSettings()
        {
            

        }

        public void SetTotalFileMarked(long nValue)
        {
        }
        public long GetTotalFilesMarked()
        {
            // The count starts at zero and is returned unchanged; if an exception occurs it is
            // logged and the same zero comes back.
            long nFileCnt = 0;
            try
            {
                return nFileCnt;
            }
            catch(Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("cOrganizer.GetDupTotals", exp, false);
            }
            return nFileCnt;
        }

        public void SetTotalDuplicatesFound(long nValue)
        {


        }

        public long GetTotalDuplicatesFound()
        {
            long nDupCnt = 0;
            try
            {
                
               
                return nDupCnt;
            }
            catch(Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("cOrganizer.GetDupTotals", exp, false);
            }
            return nDupCnt;
        }
    } 

    public class csExcludedFolders
    {
        /// <summary>
        /// Shared by all calls and created lazily in init; UpdateToXml uses it directly, so a save
        /// before any init throws, and that exception is logged rather than rethrown.
        /// </summary>
        static cSerializer xmlSerelizer;

        static void init()
        {
            if (xmlSerelizer == null)
            {
                xmlSerelizer = new cSerializer();
            }
            // Both the container and its inner list are checked, so a container that was loaded
            // without entries still gets an empty list for Add and FindIndex to use.
            if (cGlobalSettings.listExcludedFolder == null || cGlobalSettings.listExcludedFolder.ExcludePathList == null)
            {
                cGlobalSettings.listExcludedFolder = new ExcludeFolderList();
                cGlobalSettings.listExcludedFolder.ExcludePathList = new List<FolderPath>();
            }

        }

        /// <summary>
        /// The file is reread on every call. The returned sequence is a deferred LINQ query over
        /// the global list, so it reflects the list as it stands when it is enumerated.
        /// </summary>
        public static IEnumerable<string> GetExcludedFolderList()
        {
            try
            {
                init();

                GetFoldeListFromXml();
                //Linq to return folder path list
                return (from p in cGlobalSettings.listExcludedFolder.ExcludePathList select p.Path);
            }
            catch(Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("csExcludedFolder.GetExcludedFolderList", exp, false);
            }
            // Callers must handle null here, since any failure while loading or building the query
            // lands in this path.
            return null;
        }

        static void GetFoldeListFromXml()
        {
            init();
            // When no file exists yet, the current in-memory list, possibly the empty one from
            // init, is kept as it is.
            if (File.Exists(cGlobalSettings.xmlExludedFoldersPath))
            {
                xmlSerelizer.DeserializeFromXML<ExcludeFolderList>(ref cGlobalSettings.listExcludedFolder,
                        cGlobalSettings.xmlExludedFoldersPath);
            }
        }

        /// <summary>
        /// There is no duplicate check, so adding the same path twice stores and saves two entries;
        /// init must already have created the list.
        /// </summary>
        public static void AddFolderToExcludeList(string DirPath)
        {
            cGlobalSettings.listExcludedFolder.ExcludePathList.Add(
                 new FolderPath() { Path = DirPath });

            UpdateToXml();
        }

        public static void RemoveFolderToExcludeList(string DirPath)
        {
            try
            {
                // Matching uses exact, case-sensitive string equality, and only the first matching
                // entry is removed; for example, with two "D:\a" entries, one is left.
                int iPos = cGlobalSettings.listExcludedFolder.ExcludePathList.FindIndex(p => p.Path == DirPath);
                if (iPos >= 0)
                    cGlobalSettings.listExcludedFolder.ExcludePathList.RemoveAt(iPos);

                // The file is rewritten even when no entry matched.
                UpdateToXml();
            }
            catch(Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("csExcludedFolder.RemoveFolderToExcludeList", exp, false);
            }
            
        }

        public static void UpdateToXml()
        {
            try
            {
                // before writing to xml the list must be already
                // loaded with correct values
                xmlSerelizer.SerializeToXML<ExcludeFolderList>(
                        cGlobalSettings.listExcludedFolder,
                        cGlobalSettings.xmlExludedFoldersPath);
            }
            catch(Exception exp)
            {
                cGlobalSettings.oLogger.WriteLogException("csExcludedFolder.UpdateToXml", exp, false);
            }
        }

        /// <summary>
        /// Inside the list, each entry is named by the XmlElement on ExcludePathList, giving a file
        /// such as
        /// &lt;excludedList&gt;&lt;path&gt;&lt;path&gt;D:\a&lt;/path&gt;&lt;/path&gt;&lt;/excludedList&gt;.
        /// </summary>
        [XmlRoot(ElementName = "path")]
        public class FolderPath
        {
            [XmlElement(ElementName = "path")]
            public string Path { get; set; }
        }

        [XmlRoot(ElementName = "excludedList")]
        public class ExcludeFolderList
        {
            [XmlElement(ElementName = "path")]
            public List<FolderPath> ExcludePathList { get; set; }
        }
    }
}
