/*
 * Checks remote servers for a newer build of the running application, downloads the installer the
 * server describes, verifies it by SHA-1 and starts it silently. CheckForUpdate gets an INI text,
 * either from a cache kept for a set number of minutes or fresh from a server. It writes that text
 * lowercased to a temp file, compares the file's version with the running one and fills LsUpdates.
 * StartDownloadUpdates then works from LsUpdates, calling DownloadAllUpdates in rounds and tries
 * and moving to another server between rounds through GetDownloadServer and a fresh
 * CheckForUpdate. CheckForUpdate therefore has to run first, since with an empty LsUpdates nothing
 * is downloaded. Progress reaches listeners through events that all share one cProgressArgs
 * instance, and the Stop and Pause flags are polled while bytes are being read.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using System.Threading;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Reflection;

namespace QuareRel.Engine.Updator
{
    public class cUpdator
    {
        private string m_sUpdateUrl = null;

        private string m_sUpdateInfo;

        /// <summary>
        /// Counts the items handled in the current DownloadAllUpdates pass. It is reset to 0 at the
        /// start of each pass, raised by one before each item, and passed to RaiseTotalProgress as
        /// the progress value.
        /// </summary>
        private int m_nDownloadCounter;

        public string CurrentVersionDate
        {
            get;
            set;
        }

        public string UpdateUrl
        {
            get { return m_sUpdateUrl; }
            set { m_sUpdateUrl = value; }
        }

        private string m_sUpdateParams;

        /// <summary>
        /// Appended exactly as it is to every server URL when the INI is fetched, so it has to
        /// carry its own separator (for example a leading query marker).
        /// </summary>
        public string UpdateParams
        {
            get
            {
                return m_sUpdateParams;
            }
            set { m_sUpdateParams = value; }
        }

        private uint m_nCurrentUpdateVersion;

        public uint CurrentUpdateVersion
        {
            get
            {
                return m_nCurrentUpdateVersion;
            }

            set { m_nCurrentUpdateVersion = value; }
        }

        private string m_sProductName = null;

        public string ProductName
        {
            get
            {
                return m_sProductName;
            }
            set { m_sProductName = value; }
        }

        private string m_sApplicationId;

        public string ApplicationId
        {
            get
            {
                return m_sApplicationId;
            }
            set { m_sApplicationId = value; }
        }

        private string m_sMachineID;

        public string MachineID
        {
            get { return m_sMachineID; }
            set { m_sMachineID = value; }
        }

        private int m_nDaysLeft;

        public int DaysLeft
        {
            get
            {
                return m_nDaysLeft;
            }

            set { m_nDaysLeft = value; }
        }

        private string m_sUpdateParamsAdvanced;

        public string UpdateParamsAdvanced
        {
            get { return m_sUpdateParamsAdvanced; }
            set { m_sUpdateParamsAdvanced = value; }
        }

        private bool m_boStop;

        /// <summary>
        /// Once true, downloads end with DownloadAborted at the next check: at the start of
        /// DownloadAllUpdates, before each item, and after every buffer read. Only the constructor
        /// sets it back to false.
        /// </summary>
        public bool Stop
        {
            get { return m_boStop; }
            set { m_boStop = value; }
        }

        private bool m_boPause;

        /// <summary>
        /// While true, both download methods sleep in 200 ms steps before the request and after
        /// each buffer read. There is no timeout, so a pause that is never cleared holds the
        /// calling thread for good.
        /// </summary>
        public bool Pause
        {
            get { return m_boPause; }
            set { m_boPause = value; }
        }

        public delegate void delUpdateInitalized(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised at the start of CheckForUpdate with an empty message, and only when that call's
        /// bRaiseEvents is true.
        /// </summary>
        public event delUpdateInitalized oShowUpdateInitializedEvent;

        public delegate void delUpdateFinished(cProgressArgs oProgress, bool PrintInNewLine, bool bSuccess);
        /// <summary>
        /// Raised with success false by CheckForUpdate when no server answers, and at the end of
        /// StartDownloadUpdates with the real result. DownloadAllUpdates also raises it with
        /// success true when Stop is set, and it does so without checking _RaiseEvents.
        /// </summary>
        public event delUpdateFinished oShowUpdateFinishedEvent;

        public delegate void delUpdateInstallStatus(string sMessage, bool PrintInNewLine);
        /// <summary>
        /// Raised once, with an empty message, just before a verified package is handed to
        /// InstallApplicationUpdate.
        /// </summary>
        public event delUpdateInstallStatus oShowUpdateInstallEvent;

        public delegate void delUpdateProgress(cProgressArgs oProgress);
        /// <summary>
        /// Raised once per received buffer, and once more when a stream ends, through
        /// RaiseUpdateProgress.
        /// </summary>
        public event delUpdateProgress oShowUpdateProgress;

        public delegate void delUpdateTotalInitialized(cProgressArgs oProgress, bool PrintInNewLine);
        public event delUpdateTotalInitialized oShowUpdateTotalInitializedEvent;

        public delegate void delUpdateTotalProgress(cProgressArgs oProgress);
        public event delUpdateTotalProgress oShowUpdateTotalProgress;

        /// <summary>
        /// Cleared at the start of every CheckForUpdate. That method adds at most one ClientUpdate
        /// entry, and DownloadAllUpdates and InstallDownloadedUpdates walk the list in index order.
        /// </summary>
        public List<cUpdateDetails> LsUpdates;

        /// <summary>
        /// The single progress object that every Raise method changes and hands to its handlers.
        /// Each handler gets the same instance every time, so a handler that keeps the reference
        /// will see its values change on later events.
        /// </summary>
        public cProgressArgs oUpdateProgressClass;

        /// <summary>
        /// Refilled from the PHONENO section of the INI on every successful check, whether or not a
        /// newer version was found.
        /// </summary>
        public cPhoneNoDetails PhoneDetails;

        #region Classes
        public Engine.Data.cSQliteFunction oSqlFunc;
        public cSerializer oSerializer;
        #endregion

        /// <summary>
        /// Reads the application version, the update URL and the local save folder from
        /// cGlobalSettings, and starts with the stop and pause flags cleared and events enabled.
        /// </summary>
        public cUpdator()
        {
            m_sUpdateInfo = String.Empty;
            LsUpdates = new List<cUpdateDetails>();
            oSqlFunc = new Engine.Data.cSQliteFunction();
            oSerializer = new cSerializer();
            _RaiseEvents = true;
            LsLastUpdateCheckedStatus = new List<cUpdateAvaiableDetails>();
            m_sApplicationId = cGlobalSettings.GetApplicationVersion();
            m_sUpdateUrl = cGlobalSettings.GetUpdateUrl();
            m_sLocalSavePath = cGlobalSettings.GetUpdatePath();
            m_sUpdateInfo = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(638799882 >> 1 ^ 319357037);
            m_boPause = false;

            m_boStop = false;
            LsLastUpdateCheckedStatus.Clear();
        }

        //Function overload
        public cClientEnum.eUpdateStatus CheckForUpdate()
        {
            // Sets the shared field as well as passing it on, so the later StartDownloadUpdates
            // finish event, the install event and the progress events also fire after this
            // overload is used.
            _RaiseEvents = true;
            return CheckForUpdate(_RaiseEvents);
        }

        /// <summary>
        /// Public flag that gates the progress, total-progress, install and StartDownloadUpdates
        /// finish events. The overloads below that take a bool only read their parameter and never
        /// change this field.
        /// </summary>
        public bool _RaiseEvents;

        /// <summary>
        /// The parameter has the same name as the field and hides it, so this overload leaves the
        /// field unchanged and only passes the flag on, with every server as the target.
        /// </summary>
        public cClientEnum.eUpdateStatus CheckForUpdate(bool _RaiseEvents)
        {
            return CheckForUpdate(_RaiseEvents, cClientEnum.eCheckForUpdateType.Check_All_Servers);
        }

        /// <summary>
        /// Holds at most one entry: the last successful INI fetch with its text, its source URL and
        /// its time. It is always cleared before an Add, so index 0 is the cache that
        /// GetLastModifiedIniDetails and StartDownloadUpdates read.
        /// </summary>
        public List<cUpdateAvaiableDetails> LsLastUpdateCheckedStatus;

        public bool GetLastModifiedIniDetails(out string sIniDetails)
        {
            // Worked example with nUpdateIniCacheMinutes at 10: a fetch 4 minutes old returns its
            // text and true, while a fetch 12 minutes old clears the cache and returns false, so
            // the caller goes back to the network.
            sIniDetails = string.Empty;
            bool boFoundListedIni = false;
            try
            {
                if (LsLastUpdateCheckedStatus.Count > 0)
                {
                    if (DateTime.Now.Subtract(LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < cGlobalSettings.nUpdateIniCacheMinutes)
                    {
                        sIniDetails = LsLastUpdateCheckedStatus[0].IniDetails;
                        boFoundListedIni = true;
                    }
                    else
                    {
                        LsLastUpdateCheckedStatus.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-969239875 ^ -969262533), ex);
            }
            return boFoundListedIni;
        }
        /// <summary>
        /// By Default proxy cache causes hard huge traffic and cpu load. No need to cache update file as it will downloaded
        /// once in a single machine and deleted after update.
        /// </summary>
        ///
        public WebResponse GetResponseNoCache(System.Uri uri, int nTimeOutInMilliSecond)
        {
            // The request takes its proxy from the scan settings. When the timeout is 0 or less,
            // the request keeps its default timeout, which is 100 seconds for HTTP.
            WebRequest request = WebRequest.Create(uri);
            request.Proxy = cGlobalSettings.oScanSettings.FetchProxySettings(); // Proxy Support

            if (nTimeOutInMilliSecond > 0)
            {//if timeout not set then option required server to be proactive at all times
                request.Timeout = nTimeOutInMilliSecond;
            }
            // NoCacheNoStore means the response is neither served from nor written to the local
            // cache. The caller owns the returned response and has to close it.
            System.Net.Cache.HttpRequestCachePolicy noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            request.CachePolicy = noCachePolicy;
            WebResponse respons = request.GetResponse();
            Console.WriteLine(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(51006710 ^ 51045450), respons.IsFromCache);
            return respons;
        }

        public cClientEnum.eUpdateStatus CheckForUpdate(bool bRaiseEvents, cClientEnum.eCheckForUpdateType eCheckUpdateType)
        {
            // Any exception in the steps below, including a malformed version string or a
            // non-numeric size, ends up in the catch and is reported as ConnectionError.
            try
            {
                if (oShowUpdateInitializedEvent != null && bRaiseEvents)
                {
                    oShowUpdateInitializedEvent(string.Empty, true);
                }

                // Clearing first means a check that fails or finds no newer version leaves no
                // stale entries for StartDownloadUpdates.
                LsUpdates.Clear();
                string sDownloadedPageContent = string.Empty;
                // The URL list depends on eCheckUpdateType, so a retry between download rounds can
                // be limited to one server.
                List<string> LsProactiveUrl = cGlobalSettings.GetUpdateUrlCollection(eCheckUpdateType);

                // A fresh cached INI skips all network traffic. In that case
                // sDownloadedPageContent already holds the cached text when the code below writes
                // the temp file.
                bool boFoundIni = GetLastModifiedIniDetails(out sDownloadedPageContent);

                if (!boFoundIni)
                {
                    // Each round tries every URL in order and stops at the first success. A round
                    // in which every URL fails is followed by a sleep, including the last round.
                    // Example: 3 rounds and 2 URLs give at most 6 requests and 3 sleeps before
                    // ConnectionError.
                    for (int i = 0; i < cGlobalSettings.nUpdateIniReadRounds; i++)
                    {
                        foreach (string sURL in LsProactiveUrl)
                        {
                            // On failure DownloadWebPage puts exception text in the out string.
                            // That text is only used when the call returns true.
                            if (DownloadWebPage(sURL + m_sUpdateParams, out sDownloadedPageContent))
                            {
                                // Replaces the single cache entry and records which URL answered,
                                // so StartDownloadUpdates can later work out which server served
                                // this INI.
                                LsLastUpdateCheckedStatus.Clear();
                                LsLastUpdateCheckedStatus.Add(new cUpdateAvaiableDetails()
                                {
                                    isIniChecked = true,
                                    IniFoundFromURL = sURL,
                                    IniDetails = sDownloadedPageContent,
                                    LastCheckTime = DateTime.Now
                                });

                                boFoundIni = true;
                                break;
                            }
                        }
                        if (boFoundIni)
                            break;
                        Thread.Sleep(cGlobalSettings.nUpdateRetryWaitMs);
                    }
                }

                // Reached only when the cache was stale and every round failed. Listeners are told
                // with an empty progress object and success false.
                if (!boFoundIni)
                {

                    if (oShowUpdateFinishedEvent != null && bRaiseEvents)
                    {
                        oShowUpdateFinishedEvent(new cProgressArgs(), true, false);
                    }

                    return cClientEnum.eUpdateStatus.ConnectionError;
                }

                // Write the content to a local temp ini file
                string TempPathForUpdate = Path.Combine(cGlobalSettings.getAppDataApplicationPath(), j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-13594811 << 2 ^ -54356492));

                // FileMode.Create truncates any earlier file. The whole text is lowercased, so
                // every value read below, including the package URL and the SHA-1, arrives in
                // lower case.
                FileStream fs = new FileStream(TempPathForUpdate, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write((sDownloadedPageContent).ToLower());
                sw.Close();
                fs.Close();
                string sUpdateVersion = string.Empty;
                // The remote version comes from the Updatever key in the INFO section.
                sUpdateVersion = cWin32APIs.IniReadValue("INFO", "Updatever", TempPathForUpdate);
                Version oCurrentVersion = new Version(cGlobalSettings.GetApplicationVersion());
                // When that key is empty, a fixed default version string is used instead. A value
                // that new Version cannot parse throws, and the check reports ConnectionError.
                Version oDownloadedVesion = new Version(String.IsNullOrEmpty(sUpdateVersion) ? j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(730692965 ^ 730715217) : sUpdateVersion);

                // Read before the version comparison, so the phone data is refreshed even when the
                // application is up to date.
                PhoneDetails = ReadPhoneSection(TempPathForUpdate);

                if (oDownloadedVesion > oCurrentVersion)
                {
                    cUpdateDetails oDetails = new cUpdateDetails();

                    oDetails.UpdateUrl = cWin32APIs.IniReadValue("MAINAPP", "Url", TempPathForUpdate);
                    // Convert.ToInt32 throws on empty or non-numeric text, which makes the whole
                    // check return ConnectionError. That makes Totalsize and OpenInBrowser
                    // required keys.
                    oDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue("MAINAPP", "Totalsize", TempPathForUpdate));
                    oDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue("MAINAPP", "SHA1", TempPathForUpdate));
                    oDetails.OpenInBrowser = Convert.ToInt32(cWin32APIs.IniReadValue("MAINAPP", "OpenInBrowser", TempPathForUpdate));
                    int nIsMandatoryUpdate = 0;
                    // TryParse leaves 0 when the key is missing or malformed, so such an update is
                    // treated as optional.
                    int.TryParse(cWin32APIs.IniReadValue("MAINAPP", "MandatoryUpdate", TempPathForUpdate), out nIsMandatoryUpdate);
                    oDetails.IsMandatoryUpdate = nIsMandatoryUpdate;
                    oDetails.UpdateType = (int)cClientEnum.eUpdateType.ClientUpdate;
                    oDetails.Secquence = (int)1;
                    // The package file name is the text after the last slash. Example:
                    // "a/b/setup.exe" gives "setup.exe". A URL without a slash gives the whole
                    // string, because LastIndexOf returns -1 and the Substring then starts at 0.
                    string sPckgFileName = oDetails.UpdateUrl.Substring(oDetails.UpdateUrl.LastIndexOf('/') + 1);

                    // The save folder is created on demand, so LocalDownloadPath below always
                    // points into an existing folder.
                    if (!Directory.Exists(m_sLocalSavePath))
                    {
                        Directory.CreateDirectory(m_sLocalSavePath);
                    }

                    oDetails.LocalDownloadPath = Path.Combine(m_sLocalSavePath, sPckgFileName);
                    oDetails.UpdateName = sPckgFileName;
                    LsUpdates.Add(oDetails);
                    oDetails = null;
                }

                // The status is chosen from the first entry only. OpenInBrowser 1 selects the
                // manual pair and any other value the automatic pair, and MandatoryUpdate 1 picks
                // the mandatory member of each pair. Example: OpenInBrowser=1 and
                // MandatoryUpdate=0 give UpdateAvaliableManual.
                if (LsUpdates.Count > 0)
                {
                    if (LsUpdates[0].UpdateType == (int)cClientEnum.eUpdateType.ClientUpdate)
                    {
                        if (LsUpdates[0].OpenInBrowser == 1)
                        {
                            if (LsUpdates[0].IsMandatoryUpdate == 1)
                            {
                                return cClientEnum.eUpdateStatus.UpdateAvaliableManual_Mandatory;
                            }
                            else
                            {
                                return cClientEnum.eUpdateStatus.UpdateAvaliableManual;
                            }
                        }
                        else
                        {
                            if (LsUpdates[0].IsMandatoryUpdate == 1)
                            {
                                return cClientEnum.eUpdateStatus.UpdateAvaliableayto_Mandatory;
                            }
                            else
                            {
                                return cClientEnum.eUpdateStatus.UpdateAvailableAvto;
                            }
                        }
                    }
                    else
                    {
                        return cClientEnum.eUpdateStatus.NewUpdateAvailable;
                    }
                }

                return cClientEnum.eUpdateStatus.UptoDate;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-157305410 ^ -157344642), ex);
                return cClientEnum.eUpdateStatus.ConnectionError;
            }
        }

        public cPhoneNoDetails ReadPhoneSection(string TempPathForUpdate)
        {
            // DefaultPhoneNo comes from PHONENO/NORMAL. Every value in that section that has the
            // form "old:new" becomes a map entry, and values without ':' are skipped. If reading
            // fails, whatever was already filled in is returned and the failure is logged.
            cPhoneNoDetails tmpPhoneDetails = null;
            try
            {
                tmpPhoneDetails = new cPhoneNoDetails();
                ScanEngine.Utils.cIniFile ini = new ScanEngine.Utils.cIniFile(TempPathForUpdate);
                tmpPhoneDetails.DefaultPhoneNo = Convert.ToString(ini.IniReadValue("PHONENO", "NORMAL"));
                // Only the values are used and the key names are dropped. The NORMAL value is in
                // this list too, so it is added to the map if it contains a colon.
                var tmpList = ini.GetSectionValuesAsList("PHONENO").Select(x => x.Value).ToList();
                if (tmpList.Count > 0)
                {
                    tmpPhoneDetails.PhoneListForUpdate = new Dictionary<string, string>();
                    tmpList.ForEach( x =>
                        {
                            if (x.IndexOf(':') > -1)
                            {
                                // Split cuts at every colon but only the first two parts are used.
                                // Example: "111:222:333" maps 111 to 222.
                                string[] sOrgPhoneList = x.Split(':');
                                // When several lines share the same old number, the first one read
                                // wins and later ones are ignored.
                                if (!tmpPhoneDetails.PhoneListForUpdate.ContainsKey(sOrgPhoneList[0]))
                                {
                                    tmpPhoneDetails.PhoneListForUpdate.Add(sOrgPhoneList[0], sOrgPhoneList[1]);
                                }
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~1821360175 ^ -1821338150), ex);
            }
            return tmpPhoneDetails;
        }

        public bool UpdateTelephoneNo(cPhoneNoDetails m_PhoneDetails)
        {
            // Nothing is written here. The method only reports whether the number that would be
            // chosen differs from the one stored in the registry under CUSTOMER_PH_NO.
            bool boRetValue = false;
            try
            {
                if (m_PhoneDetails == null)
                {
                    return false;
                }

                string sActualPhoneNO=string.Empty;
                string sCurrentPhoneNO = Convert.ToString(cGlobalSettings.GetCommonAppDataRootRegistryValue("CUSTOMER_PH_NO", string.Empty));
                // With no stored number, the default number is the candidate.
                if (string.IsNullOrEmpty(sCurrentPhoneNO))
                {
                    sActualPhoneNO = m_PhoneDetails.DefaultPhoneNo;
                }
                else
                {
                    // A stored number that is a key in the map is swapped for its mapped value.
                    // Otherwise the default is the candidate. Example: stored "111" with map
                    // {111:222} gives "222", which differs, so the result is true.
                    sActualPhoneNO = m_PhoneDetails.DefaultPhoneNo;
                    if (m_PhoneDetails.PhoneListForUpdate !=null && m_PhoneDetails.PhoneListForUpdate.Count > 0 &&m_PhoneDetails.PhoneListForUpdate.ContainsKey(sCurrentPhoneNO))
                    {
                        sActualPhoneNO = m_PhoneDetails.PhoneListForUpdate[sCurrentPhoneNO];
                    }
                }
                // An empty candidate never counts as a change. A null details object returns false
                // earlier on.
                if (!string.IsNullOrEmpty(sActualPhoneNO) && sCurrentPhoneNO!=sActualPhoneNO)
                {
                    boRetValue = true;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(183181512 ^ 183208586), ex);
            }
            return boRetValue;
        }

        /// <summary>
        /// Get update Details from ini
        /// </summary>
        ///
        public cUpdateDetails GetDetailsFromINI(string section, string TempPathForUpdate, cClientEnum.eUpdateType nUpdateType, int nIndex, int sequence)
        {
            // Each key name gets nIndex appended when nIndex is above 0, so index 0 reads the bare
            // keys and index 2 reads keys ending in "2". Any read or parse failure is logged, and
            // the partly filled object is still returned, never null.
            cUpdateDetails oDetails = new cUpdateDetails();

            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text. The catch then returns an
                // object whose URL, size and hash may still be unset.
                oDetails.UpdateVersion = Convert.ToInt32(cWin32APIs.IniReadValue(section, j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(638799882 >> 1 ^ 319357545) + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oDetails.UpdateUrl = cWin32APIs.IniReadValue(section, j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(638799882 >> 1 ^ 319357563) + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate);
                oDetails.TotalSize = Convert.ToInt32(cWin32APIs.IniReadValue(section, j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-2003215304 >> 4 ^ -125223093) + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oDetails.UpdateType = (int)nUpdateType;
                oDetails.UpdateSha1 = Convert.ToString(cWin32APIs.IniReadValue(section, j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~55331428 ^ -55370521) + (nIndex > 0 ? nIndex.ToString() : string.Empty), TempPathForUpdate));
                oDetails.Secquence = sequence;
                string sPckgFileName = string.Empty;

                // The file name is taken after the last slash, the same way CheckForUpdate does
                // it.
                sPckgFileName = oDetails.UpdateUrl.Substring(oDetails.UpdateUrl.LastIndexOf('/') + 1);

                if (!Directory.Exists(m_sLocalSavePath))
                {
                    Directory.CreateDirectory(m_sLocalSavePath);
                }

                oDetails.LocalDownloadPath = Path.Combine(m_sLocalSavePath, sPckgFileName);
                oDetails.UpdateName = sPckgFileName;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(384108375 ^ 384150979), ex);
            }

            return oDetails;
        }

        /// <summary>
        /// Folder that receives downloaded packages. The constructor fills it from cGlobalSettings,
        /// and both detail builders create it when it is missing.
        /// </summary>
        private string m_sLocalSavePath;

        public string LocalSavePath
        {
            get
            {
                return m_sLocalSavePath;
            }

            set { m_sLocalSavePath = value; }
        }

        public bool StartDownloadUpdates()
        {
            // The result is true only when a download verified and installed. If installation
            // succeeds, the current process is killed inside InstallApplicationUpdate, so this
            // method does not return in that case.
            bool boIsSucessfullDownload = false;
            try
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }

                // The starting point for server rotation is the server type of the URL that served
                // the cached INI, or the primary server when nothing is cached.
                cClientEnum.eCheckForUpdateType eServerTypeLastCheck = LsLastUpdateCheckedStatus.Count > 0 ? cGlobalSettings.GetUrlServerType(LsLastUpdateCheckedStatus[0].IniFoundFromURL) : cClientEnum.eCheckForUpdateType.Check_Primary_Server;

                if (LsUpdates.Count > 0)
                {
                    // Browser-type updates are handed to the shell with their URL and counted as
                    // success without any download or hash check.
                    if (LsUpdates[0].OpenInBrowser == 1)
                    {
                        System.Diagnostics.Process.Start(LsUpdates[0].UpdateUrl);
                        boIsSucessfullDownload = true;
                    }
                    else
                    {
                        bool boMakeDownload = false;
                        // The outer loop counts rounds and the inner loop counts tries within a
                        // round. Only DownloadError and PartialDownload lead to another try.
                        // Example: 2 rounds of 3 tries give at most 6 calls to DownloadAllUpdates,
                        // with one fresh update check between the rounds.
                        for (int i = 1; i <= cGlobalSettings.nUpdateDownloadRounds; i++)
                        {
                            for (int j = 0; j < cGlobalSettings.nUpdateDownloadTries; j++)
                            {
                                // LsUpdates can become empty after a re-check between rounds finds
                                // no newer version. That round ends as a failure, but the outer
                                // loop can still re-check before the next round.
                                if (LsUpdates.Count == 0)
                                {
                                    boIsSucessfullDownload = false;
                                    boMakeDownload = true;
                                    break;
                                }
                                cClientEnum.eDownloadStatus eDownloadStatus = DownloadAllUpdates();

                                if (oUpdateProgressClass == null)
                                    {
                                        oUpdateProgressClass = new cProgressArgs();
                                    }
                                switch (eDownloadStatus)
                                {
                                    case cClientEnum.eDownloadStatus.DownloadSucessFull:
                                        boIsSucessfullDownload = true;
                                        boMakeDownload = false;
                                        break;

                                    case cClientEnum.eDownloadStatus.DownloadError:
                                        boMakeDownload = true;
                                        boIsSucessfullDownload = false;
                                        break;

                                    case cClientEnum.eDownloadStatus.PartialDownload:
                                        boMakeDownload = true;
                                        boIsSucessfullDownload = false;
                                        break;

                                    case cClientEnum.eDownloadStatus.DownloadAborted:
                                        boMakeDownload = false;
                                        boIsSucessfullDownload = false;

                                        break;

                                    case cClientEnum.eDownloadStatus.InstallError:
                                        boMakeDownload = false;
                                        boIsSucessfullDownload = false;
                                        break;
                                    // Low disk space stops the retries but leaves the success flag
                                    // as the previous try left it.
                                    case cClientEnum.eDownloadStatus.DownloadFailed_LowDiskSpace:
                                        boMakeDownload = false;
                                        break;
                                }
                                // The last status is stored on the shared progress object, which
                                // the finish event below passes to its listeners.
                                oUpdateProgressClass.DownloadStatus = eDownloadStatus;
                                oUpdateProgressClass.PrintOnNewLine = true;
                          
                                if (!boMakeDownload)
                                {
                                    break;
                                }

                                cGlobalSettings.oLogger.WriteLog(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-344389768 ^ 344347207) + j, false);
                                // The wait comes only between failed tries, never after the try
                                // that ends the loop.
                                Thread.Sleep(cGlobalSettings.nUpdateRetryWaitMs); //Let it recover a little
                            }

                            // Stops all rounds when a try succeeded or ended with a status that
                            // should not be retried.
                            if (!boMakeDownload || boIsSucessfullDownload)
                                break;

                            if (i < cGlobalSettings.nUpdateDownloadRounds)
                            {
                                // The server name in this log line depends only on the round
                                // number: an even i logs the primary server and an odd i logs
                                // alternate server 1. The server actually used is chosen below.
                                cGlobalSettings.oLogger.WriteLogVerbose("Retrying Download using :" + ((i % 2 == 0) ? cClientEnum.eCheckForUpdateType.Check_Primary_Server.ToString()
                                 : cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1.ToString()), false);

                                //re-check for updates                              

                                try
                                {
                                    // Moves to the next server in the rotation. If the cached INI
                                    // is still fresh, the next server is worked out again from the
                                    // URL that served it. The cache is cleared either way, so the
                                    // CheckForUpdate below has to fetch again.
                                    eServerTypeLastCheck = GetDownloadServer(eServerTypeLastCheck);
                                    if (LsLastUpdateCheckedStatus.Count > 0)
                                    {
                                        if (DateTime.Now.Subtract(LsLastUpdateCheckedStatus[0].LastCheckTime).TotalMinutes < cGlobalSettings.nUpdateIniCacheMinutes)
                                        {
                                            eServerTypeLastCheck = GetDownloadServer(cGlobalSettings.GetUrlServerType(LsLastUpdateCheckedStatus[0].IniFoundFromURL));
                                        }
                                        LsLastUpdateCheckedStatus.Clear();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1190485803 ^ -1190524131), ex);
                                }

                                // Runs with events off and only for the chosen server type. Its
                                // status is ignored; what matters is the LsUpdates list it
                                // rebuilds, which the next try checks.
                                CheckForUpdate(false, eServerTypeLastCheck);
                            }
                        }
                    }
                }

                // Gated by the shared field, so calling CheckForUpdate(false, …) between rounds
                // does not silence this event.
                if (oShowUpdateFinishedEvent != null && _RaiseEvents)
                {
                    oShowUpdateFinishedEvent(oUpdateProgressClass, oUpdateProgressClass.PrintOnNewLine, boIsSucessfullDownload);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-254765498 ^ -254789116), ex);
            }
            return boIsSucessfullDownload;
        }

        public cClientEnum.eCheckForUpdateType GetDownloadServer(cClientEnum.eCheckForUpdateType eCurrentServer)
        {
            // Every case of the switch overwrites this starting value. The rotation is All to
            // Primary, Primary to Alternate 1, Alternate 1 to Alternate 2, and Alternate 2 back to
            // Primary. Any other value maps to All servers.
            cClientEnum.eCheckForUpdateType eReturnValue = cClientEnum.eCheckForUpdateType.Check_Alternate_Server_2;
            try
            {
                switch (eCurrentServer)
                {
                    case cClientEnum.eCheckForUpdateType.Check_All_Servers:
                        eReturnValue = cClientEnum.eCheckForUpdateType.Check_Primary_Server;
                        break;

                    case cClientEnum.eCheckForUpdateType.Check_Primary_Server:
                        eReturnValue = cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1;
                        break;

                    case cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1:
                        eReturnValue = cClientEnum.eCheckForUpdateType.Check_Alternate_Server_2;
                        break;

                    case cClientEnum.eCheckForUpdateType.Check_Alternate_Server_2:
                        eReturnValue = cClientEnum.eCheckForUpdateType.Check_Primary_Server;
                        break;

                    default:
                        eReturnValue = cClientEnum.eCheckForUpdateType.Check_All_Servers;
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(533291657 ^ 533319423), ex);
            }
            return eReturnValue;
        }

        private cClientEnum.eDownloadStatus DownloadAllUpdates()
        {
            // Downloads every entry of LsUpdates in order and, when all of them are in place,
            // installs them. The first item that fails ends the pass with that item's status.
            cClientEnum.eDownloadStatus eReturnStatus = cClientEnum.eDownloadStatus.DownloadSucessFull;

            try
            {
                // The stop flag also raises the finish event, with success true and without
                // checking _RaiseEvents, before reporting DownloadAborted.
                if (m_boStop)
                {
                    if (oShowUpdateFinishedEvent != null)
                    {
                        oShowUpdateFinishedEvent(oUpdateProgressClass, true, true);
                    }

                    return cClientEnum.eDownloadStatus.DownloadAborted;
                }

                if (LsUpdates.Count == 0)
                    return cClientEnum.eDownloadStatus.DownloadError;

                // Free space is checked on the root of the drive that holds the application data
                // folder. Example: a folder under C:\ is checked as C:\.
                if (!cWin32APIs.IsMinDiskAvalaible(Directory.GetDirectoryRoot(cGlobalSettings.getAppDataApplicationPath())))
                {
                    return cClientEnum.eDownloadStatus.DownloadFailed_LowDiskSpace;
                }

                // Opens the overall progress with a fixed maximum of 100 and a starting value of
                // 2, named after the first package.
                RaiseTotalInitialized(string.Empty, LsUpdates[0].UpdateName, 100, 2, true);

                m_nDownloadCounter = 0;

                for (int i = 0; i < LsUpdates.Count; i++)
                {
                    if (m_boStop)
                    {
                        if (oShowUpdateFinishedEvent != null)
                        {
                            oShowUpdateFinishedEvent(oUpdateProgressClass, true, true);
                        }

                        return cClientEnum.eDownloadStatus.DownloadAborted;
                    }

                    m_nDownloadCounter++;

                    cClientEnum.eDownloadStatus eStatus = cClientEnum.eDownloadStatus.DownloadError;
                    if (LsUpdates.Count > 1 && i > 0)
                    {
                        eStatus = cClientEnum.eDownloadStatus.PartialDownload;
                    }
                    string sDownloadURL = LsUpdates[i].UpdateUrl;
                    int nOldValue = 0;

                    // A file that is already on disk with a matching SHA-1 is not fetched again,
                    // so a package verified in an earlier try or round is reused.
                    if (!CheckDownloadedUpdate(LsUpdates[i]))
                    {
                        // nOldValue starts at 0 and is passed by reference. The download adds each
                        // received buffer to it, so afterwards it holds the bytes received in this
                        // call only.
                        eStatus = DownloadWithResume(sDownloadURL, LsUpdates[i].LocalDownloadPath, ref nOldValue, LsUpdates[i].UpdateName, LsUpdates[i]);
                    }
                    else // has been already downloaded successfully
                    {
                        // For a package already on disk, its full declared size stands in for the
                        // received byte count.
                        nOldValue = LsUpdates[i].TotalSize;
                        eStatus = cClientEnum.eDownloadStatus.DownloadSucessFull;
                    }

                    RaiseTotalProgress(string.Empty, LsUpdates[i].UpdateName, LsUpdates.Count, m_nDownloadCounter, true);

                    if (eStatus.Equals(cClientEnum.eDownloadStatus.DownloadSucessFull))
                    {
                        // Packages other than Report are hashed again after the download. A
                        // mismatch returns PartialDownload, which StartDownloadUpdates retries.
                        // The file on disk is kept, so the next try resumes only if its length is
                        // no more than TotalSize.
                        if (LsUpdates[i].UpdateType != (int)cClientEnum.eUpdateType.Report)
                        {
                            if (CheckDownloadedUpdate(LsUpdates[i]))
                            {
                                LsUpdates[i].DownloadedSize = nOldValue;
                            }
                            else
                            {
                                eReturnStatus = cClientEnum.eDownloadStatus.PartialDownload;
                                return eReturnStatus;
                            }
                        }
                        else
                        {
                            //File does't required to be removed hence
                            LsUpdates[i].DownloadedSize = LsUpdates[i].TotalSize;
                        }
                    }
                    else
                    {
                        return eStatus;
                    }
                }

                // Installation starts only after every item has downloaded and verified. A
                // successful install ends the process, so the return below is reached only on
                // failure or when there is nothing to install.
                if (!InstallDownloadedUpdates())
                {
                    return cClientEnum.eDownloadStatus.InstallError;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1302047598 ^ -1302005726), ex);
                return cClientEnum.eDownloadStatus.DownloadError;
            }
            return eReturnStatus;
        }

        public bool CheckDownloadedUpdate(cUpdateDetails oCurrentUpdateFile)
        {
            // Returns true only when the file exists and its SHA-1 matches UpdateSha1, compared
            // without regard to case. A missing file gives false, and an exception from hashing or
            // a null hash is logged and also gives false.
            bool boRetValue = false;
            try
            {
                if (System.IO.File.Exists(oCurrentUpdateFile.LocalDownloadPath))
                {
                    if (cGlobalSettings.oFileHashAlgorithm.GetSha1Hash(oCurrentUpdateFile.LocalDownloadPath).ToLower() == oCurrentUpdateFile.UpdateSha1.ToLower())
                    {
                        boRetValue = true;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1595665346 << 6 ^ 956670808), ex);
            }
            return boRetValue;
        }

        private cClientEnum.eDownloadStatus DownloadUsingWebClient(string sDownloadURL, string sLocalPath, ref int nDownloadedBytes, string sUpdateName, cUpdateDetails oUpdateDetails)
        {
            // Waits out a pause and honours Stop before any connection is made.
            while (Pause)
            {
                Thread.Sleep(200);
            }

            if (m_boStop)
            {
                return cClientEnum.eDownloadStatus.DownloadAborted;
            }

            System.IO.Stream oResponseStream = null;
            System.IO.Stream oFileStream = null;
            System.Net.HttpWebResponse oHttpResponse = null;

            using (WebClient client = new WebClient())
            {
                try{

                    // A first request, with a 20-second timeout, is used only to read the content
                    // length. The body is then fetched by a second request through WebClient
                    // below.
                    oHttpResponse = (System.Net.HttpWebResponse)GetResponseNoCache(new System.Uri(sDownloadURL), 20000);
                    long nContentLength = oHttpResponse.ContentLength;

                    client.Proxy = (System.Net.IWebProxy)cGlobalSettings.oScanSettings.FetchProxySettings(); //Proxy Support

                    oResponseStream = client.OpenRead(sDownloadURL);
                    // FileMode.Create means this method always starts the file from zero and never
                    // resumes.
                    oFileStream = new FileStream(sLocalPath, System.IO.FileMode.Create, System.IO.FileAccess.Write,
                                                  FileShare.None);
                  
                    int nBytesSize = 0;
                    double dReadBytes = 0;
                    double dPercentage = 0;
                    byte[] buffer = new byte[16 * 1024];// 16K Buffer added

                    while ((nBytesSize = oResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        while (Pause)
                        {
                            Thread.Sleep(200);
                        }

                        if (m_boStop)
                        {
                            return cClientEnum.eDownloadStatus.DownloadAborted;
                        }

                        // The percentage is computed before the current buffer is added, so the
                        // first event shows 0. Example: with 32768 bytes in two 16384-byte buffers
                        // and a count starting at 0, the events show 0, then 50.0, then 100.0 from
                        // the final event.
                        if (dReadBytes > 0)
                        {
                            dPercentage = Math.Round(((double)nDownloadedBytes * ((double)100 / (double)nContentLength)), 1);
                        }

                        if (oShowUpdateProgress != null)
                        {
                            RaiseUpdateProgress(String.Empty, sDownloadURL, dReadBytes, nContentLength, false, dPercentage);
                        }

                        oFileStream.Write(buffer, 0, nBytesSize);

                        dReadBytes += nBytesSize;
                        nDownloadedBytes = nDownloadedBytes + nBytesSize;
                    }

                    // After the stream ends, one more event is raised with the final percentage,
                    // so listeners see the count that includes the last buffer.
                    if (oShowUpdateProgress != null)
                    {
                        dPercentage = Math.Round(((double)nDownloadedBytes * ((double)100 / (double)nContentLength)), 1);
                        RaiseUpdateProgress(String.Empty, sDownloadURL, dReadBytes, nContentLength, false, dPercentage);
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-(-1230557808)) ^ 1230536570), ex);
                    return cClientEnum.eDownloadStatus.DownloadError;
                }
                finally
                {
                    if (oHttpResponse != null)
                    {
                        oHttpResponse.Close();
                    }
                    if (oResponseStream != null)
                    {
                        oResponseStream.Close();
                    }
                    if (oFileStream != null)
                    {
                        oFileStream.Close();
                    }
                }
            }
            return cClientEnum.eDownloadStatus.DownloadSucessFull;
        }

        private cClientEnum.eDownloadStatus DownloadWithResume(string sDownloadURL, string sLocalPath, ref int nDownloadedBytes, string sUpdateName, cUpdateDetails oUpdateDetails)
        {
            // Continues a partial file with an HTTP range request when one exists. The result is
            // DownloadSucessFull whenever the stream ends without an exception, and the caller
            // checks the hash afterwards.
            bool boDeleteFile = false;

            while (Pause)
            {
                Thread.Sleep(200);
            }

            if (m_boStop)
            {
                return cClientEnum.eDownloadStatus.DownloadAborted;
            }

            System.IO.Stream oResponseStream = null;
            System.IO.Stream oFileStream = null;
            System.Net.HttpWebRequest oHttpRequest = null;
            System.Net.HttpWebResponse oHttpResponse = null;

            try
            {
                long nExistingLength = 0L;

                if (System.IO.File.Exists(sLocalPath))
                {
                    System.IO.FileInfo oFileInfo = new System.IO.FileInfo(sLocalPath);
                    nExistingLength = oFileInfo.Length;
                }

                // The download resumes only when the existing file has between 1 and TotalSize
                // bytes. Example: with TotalSize 1000, a 400-byte file is appended to from offset
                // 400, while a 1200-byte file is truncated and downloaded in full.
                if (nExistingLength > 0 && nExistingLength <= oUpdateDetails.TotalSize)
                {
                    oFileStream = new System.IO.FileStream(sLocalPath, System.IO.FileMode.Append, System.IO.FileAccess.Write, FileShare.ReadWrite);
                }
                else
                {
                    nExistingLength = 0;
                    oFileStream = new System.IO.FileStream(sLocalPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, FileShare.None);
                }

                oHttpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sDownloadURL);

                if (nExistingLength > 0)
                {
                    // Asks the server to send only the bytes from the existing length onward.
                    oHttpRequest.AddRange((int)nExistingLength);
                }

                oHttpResponse = (System.Net.HttpWebResponse)oHttpRequest.GetResponse();
                oResponseStream = oHttpResponse.GetResponseStream();

                // For a ranged request ContentLength is the remaining part, and nDownloadedBytes
                // counts only bytes received in this call. Example: with 400 of 1000 bytes already
                // present, 600 remain, and after 300 more bytes the percentage is 50.0.
                long nContentLength = oHttpResponse.ContentLength;
                int nBytesSize = 0;
                double dReadBytes = 0;
                double dPercentage = 0;
                byte[] buffer = new byte[16 * 1024];// 16K Buffer added

                while ((nBytesSize = oResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    while (Pause)
                    {
                        Thread.Sleep(200);
                    }

                    if (m_boStop)
                    {
                        return cClientEnum.eDownloadStatus.DownloadAborted;
                    }

                    // As in DownloadUsingWebClient, each event reports the count from before the
                    // current buffer is written.
                    if (dReadBytes > 0)
                    {
                        dPercentage = Math.Round(((double)nDownloadedBytes * ((double)100 / (double)nContentLength)), 1);
                    }
                    if (oShowUpdateProgress != null)
                    {
                        RaiseUpdateProgress(String.Empty, sDownloadURL, dReadBytes, nContentLength, false, dPercentage);
                    }

                    oFileStream.Write(buffer, 0, nBytesSize);

                    dReadBytes += nBytesSize;
                    nDownloadedBytes = nDownloadedBytes + nBytesSize;
                }

                if (oShowUpdateProgress != null)
                {
                    dPercentage = Math.Round(((double)nDownloadedBytes * ((double)100 / (double)nContentLength)), 1);
                    RaiseUpdateProgress(String.Empty, sDownloadURL, dReadBytes, nContentLength, false, dPercentage);
                }
            }
            catch (System.Net.WebException ex)
            {
                // An HTTP error status marks the file for deletion, so the next try starts from
                // nothing. Timeouts and connection failures keep the partial file for a later
                // resume.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    boDeleteFile = true;
                }

                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(286541954 ^ 286582188), ex);
                return cClientEnum.eDownloadStatus.DownloadError;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1888191518 ^ 1888168311), ex);
                return cClientEnum.eDownloadStatus.DownloadError;
            }
            finally
            {
                if (oHttpResponse != null)
                {
                    oHttpResponse.Close();
                }
                if (oResponseStream != null)
                {
                    oResponseStream.Close();
                }
                if (oFileStream != null)
                {
                    oFileStream.Close();
                }
                // The file is deleted only after the file stream has been closed above, because
                // the open stream holds the file.
                if (boDeleteFile && System.IO.File.Exists(sLocalPath))
                {
                    System.IO.File.Delete(sLocalPath);
                }
            }
            return cClientEnum.eDownloadStatus.DownloadSucessFull;
        }

        public void DownloadFile(string sSourceURL, string sDestinationPath)
        {
            // Resumes a download without progress events, without stop or pause checks and without
            // catching anything, so any exception reaches the caller. The buffer is 1,024,000
            // bytes.
            int bufferSize = 1024 * 1000;

            long existLen = 0;

            if (System.IO.File.Exists(sDestinationPath))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(sDestinationPath);
                existLen = fileInfo.Length;
            }

            System.IO.FileStream saveFileStream;
            // Any existing bytes are kept and appended to. Nothing checks them against an expected
            // size first.
            if (existLen > 0)
                saveFileStream = new System.IO.FileStream(sDestinationPath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            else
                saveFileStream = new System.IO.FileStream(sDestinationPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

            System.Net.HttpWebRequest httpReq;
            System.Net.HttpWebResponse httpRes;
            httpReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sSourceURL);
            // The range is always sent. With no existing file it starts at 0 and asks for the
            // whole body.
            httpReq.AddRange((int)existLen);
            httpRes = (System.Net.HttpWebResponse)httpReq.GetResponse();

            System.IO.Stream resStream = httpRes.GetResponseStream();
            long totalDownloadSize = httpRes.ContentLength;
            int count;
            byte[] buffer = new byte[bufferSize];

            while ((count = resStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                saveFileStream.Write(buffer, 0, count);
            }
            saveFileStream.Close();
        }

        public bool DownloadWebPage(string Url, out string PageContent)
        {
            // Reads the whole response as text. On failure the out value holds the exception text
            // and the result is false, so callers must check the result before using the content.
            PageContent = String.Empty;
            try
            {
                // A timeout of 0 leaves the request's default timeout in place.
                WebResponse httpWebResponse = GetResponseNoCache(new System.Uri(Url), 0);

                Stream httpResponseStream = httpWebResponse.GetResponseStream();

                StreamReader strmReader = new StreamReader(httpResponseStream);
                PageContent = strmReader.ReadToEnd();

                strmReader.Close();
                httpResponseStream.Close();
                httpWebResponse.Close();
                return true;
            }
            catch (System.Exception ex)
            {
                PageContent = ex.ToString();
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(160668280 >> 5 ^ 4993355), ex);
            }
            return false;
        }

        internal bool InstallDownloadedUpdates()
        {
            // Walks LsUpdates in order. A Report entry must have DownloadedSize equal to
            // TotalSize, and any other entry must pass the SHA-1 check. The first entry that fails
            // stops the walk with false. The first entry that passes and is a ClientUpdate or a
            // Report is installed, and the method returns true. Passing entries of other types are
            // skipped.
            try
            {
                foreach (cUpdateDetails oCurrentUpdateFile in LsUpdates)
                {
                    if (oCurrentUpdateFile.UpdateType == (int)cClientEnum.eUpdateType.Report)
                    {
                        if (oCurrentUpdateFile.TotalSize != oCurrentUpdateFile.DownloadedSize)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Report Missing size" + oCurrentUpdateFile.UpdateName, false);
                            break;
                        }
                    }
                    else
                    {
                        if (!CheckDownloadedUpdate(oCurrentUpdateFile))
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("Broken Download" + oCurrentUpdateFile.UpdateName, false);
                            break;
                        }
                    }

                    if (oShowUpdateInstallEvent != null && _RaiseEvents)
                    {
                        oShowUpdateInstallEvent(string.Empty, true);
                    }

                    if (oCurrentUpdateFile.UpdateType == (int)cClientEnum.eUpdateType.ClientUpdate ||
                        oCurrentUpdateFile.UpdateType == (int)cClientEnum.eUpdateType.Report)
                    {
                        InstallApplicationUpdate(oCurrentUpdateFile, true);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-73965576 ^ -36258890 ^ 104942320), ex);
                return false;
            }
            finally
            {
                // A trace line with a formatted timestamp is written on every exit through this
                // block. It does not run when the installer call kills the process.
                System.Diagnostics.Trace.WriteLine(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-339050399 - 2130907387) ^ 1825030546) + System.DateTime.Now.ToString(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1570055150 ^ -1570081990)));
            }

            return false;
        }

        /// <summary>
        /// Install the downloaded Application
        /// </summary>
        ///
        public void InstallApplicationUpdate(object oDetails, bool boWaitForExit)
        {
            // A non-cUpdateDetails argument throws InvalidCastException, which is logged, and
            // nothing starts.
            try
            {
                cUpdateDetails oCurrentUpdateFile = (cUpdateDetails)oDetails;

                string sCommand = string.Empty;
                string sParams = string.Empty;

                sCommand = oCurrentUpdateFile.LocalDownloadPath;
                // The package is started with the /VERYSILENT argument.
                sParams = "/VERYSILENT";

                {
                    System.Diagnostics.Process oProcess = new System.Diagnostics.Process();
                    oProcess.StartInfo.FileName = sCommand;
                    oProcess.StartInfo.Arguments = sParams;
                    oProcess.Start();

                    // Kills this process right after the installer starts. Process.Kill ends it at
                    // once, so no caller code after this point, including finally blocks, runs.
                    // The second parameter is not read.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-579142269 << 3 ^ -338214040), ex);
            }
        }

        /// <summary>
        /// Install the downloaded Application
        /// </summary>
        ///
        public void InstallApplicationUpdate(object oDetails)
        {
            // Starts the same package with the same silent argument but, unlike the two-argument
            // overload, leaves the current process running.
            try
            {
                cUpdateDetails oCurrentUpdateFile = (cUpdateDetails)oDetails;

                bool WaitForExit = false;

                string sCommand = string.Empty;
                string sParams = string.Empty;

                sCommand = oCurrentUpdateFile.LocalDownloadPath;
                sParams = "/VERYSILENT";

                System.Diagnostics.Process oProcess = new Process();

                oProcess.StartInfo.FileName = sCommand;
                oProcess.StartInfo.Arguments = sParams;

                // On Windows with a major version above 5, a verb is set on the start info before
                // the package is launched.
                if ((System.Environment.OSVersion.Version.Major > 5))
                {
                    oProcess.StartInfo.Verb = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-780905049 ^ -780862963);
                }

                oProcess.Start();

                if (WaitForExit)
                {
                    oProcess.WaitForExit();
                    oProcess.Dispose();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1257063578 ^ -1257106210), ex);
            }
        }

        internal void ShowMessage(string sMessage, bool boPrintOnNewLine)
        {
            // Sends a text-only progress event with all sizes and the percentage at zero. Like
            // every progress event, it is dropped when _RaiseEvents is false or no handler is
            // attached.
            RaiseUpdateProgress(sMessage, string.Empty, 0, 0, boPrintOnNewLine, 0);
        }

        #region Events
        public delegate void delUpdateUI(int nNumber, cClientEnum.eDownloadStatus enumStatus);

        private delegate void delNoArguments();

        internal void RaiseUpdateProgress(string sMessage, string sScanItem, double dTotalSize, double dDownloadedSize, bool boPrintOnNewLine, double dPercentage)
        {
            // An event is sent only when a handler is attached and the shared _RaiseEvents flag is
            // true. The shared progress object is created on first use, and its StartTime is reset
            // on every call.
            if (oShowUpdateProgress != null && _RaiseEvents)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = boPrintOnNewLine;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oUpdateProgressClass.TotalPercentage = dPercentage;
                oUpdateProgressClass.DownloadedSize = dDownloadedSize;
                oUpdateProgressClass.TotalSize = dTotalSize;
                oShowUpdateProgress(oUpdateProgressClass);
            }
        }

        internal void RaiseTotalInitialized(string sMessage, string sScanItem, int nMaxCount, int nProgress, bool boPrintOnNewLine)
        {
            // Sets the maximum and the current value on the shared progress object and sends it
            // together with the new-line flag. The gating is the same as for RaiseUpdateProgress.
            if (oShowUpdateTotalInitializedEvent != null && _RaiseEvents)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = boPrintOnNewLine;
                oUpdateProgressClass.MaxCount = nMaxCount;
                oUpdateProgressClass.Progress = nProgress;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oShowUpdateTotalInitializedEvent(oUpdateProgressClass, boPrintOnNewLine);
            }
        }

        internal void RaiseTotalProgress(string sMessage, string sScanItem, int nMaxCount, int nProgress, bool boPrintOnNewLine)
        {
            // Fills the same fields as RaiseTotalInitialized but raises the total-progress event,
            // which takes only the progress object.
            if (oShowUpdateTotalProgress != null && _RaiseEvents)
            {
                if (oUpdateProgressClass == null)
                {
                    oUpdateProgressClass = new cProgressArgs();
                }
                oUpdateProgressClass.CustomMessage = sMessage;
                oUpdateProgressClass.PrintOnNewLine = boPrintOnNewLine;
                oUpdateProgressClass.MaxCount = nMaxCount;
                oUpdateProgressClass.Progress = nProgress;
                oUpdateProgressClass.ScanItem = sScanItem;
                oUpdateProgressClass.StartTime = DateTime.Now;
                oShowUpdateTotalProgress(oUpdateProgressClass);
            }
        }
        #endregion Events

        #region NESTED_TYPES
        /// <summary>
        /// One cached INI fetch, with its text, the URL that served it and the fetch time. The
        /// cache age check and the server rotation both read it.
        /// </summary>
        public class cUpdateAvaiableDetails
        {

            bool m_boIsIniChecked;
            string m_sIniFoundFromURL;
            string m_sIniDetails;
            DateTime m_dtLastCheckTime;
            public bool isIniChecked
            {
                get { return m_boIsIniChecked; }
                set { m_boIsIniChecked = value; }
            }

            public string IniFoundFromURL
            {
                get { return m_sIniFoundFromURL; }
                set { m_sIniFoundFromURL = value; }
            }

            public string IniDetails
            {
                get { return m_sIniDetails; }
                set { m_sIniDetails = value; }
            }

            public DateTime LastCheckTime
            {
                get { return m_dtLastCheckTime; }
                set { m_dtLastCheckTime = value; }
            }
        }
        #endregion NESTED_TYPES

        private delegate void delSetText(string text);

        private delegate void delFileProgress(
            int filesRead,
            int totalFiles
            );
    }

}
