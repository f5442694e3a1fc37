/*
 * Calls the server's REST functions for the rest of the program. Each public method checks its
 * input, builds a ConnectService typed by request and response, and calls ConnectToServiceForPost
 * or ConnectToServiceForGet with a cEnums.eServerFunc name and a slash-separated route suffix. It
 * returns an eErrorCodes value and hands the response back through an out parameter or a list the
 * caller supplies. The connect call fills the error code; several list methods then replace it
 * with the response's err field, and the config methods with an ErrorCode entry of the returned
 * dictionary. Exceptions that reach a method's outer catch are logged and become ERROR_DEFAULT.
 * Static state is shared by all instances: the constructor stores the configured base URL in
 * sDefaultURL, and GetRandomServiceURLInRange picks a numbered URL setting at random under a lock,
 * falling back to that default.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Text;
using QuareRel.RightBackupClient;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace QuareRel
{
    /// <summary>
    /// Summary description for cRbRestClient
    /// </summary>
    public class cRbRestClient
    {
        /// <summary>
        /// Shared by every instance and overwritten each time a constructor runs.
        /// GetRandomServiceURLInRange returns it whenever the numbered setting it picked is missing
        /// or empty, or when reading configuration throws.
        /// </summary>
        public static string sDefaultURL = string.Empty;

        /// <summary>
        /// Reading does not return the value last assigned. Each get runs
        /// GetRandomServiceURLInRange again, so two reads in a row can give different URLs, while
        /// set only stores into _sURL.
        /// </summary>
        public static string sURL
        {
            get
            {
                return GetRandomServiceURLInRange();
            }
            set
            {
                _sURL = value;
            }
        }
        public static string _sURL = string.Empty;

        /// <summary>
        /// Loads the RbBaseUrlLive app setting into the static default and, through the setter,
        /// into _sURL. Because both are static, creating any instance changes the fallback seen by
        /// every other instance and by the static helpers.
        /// </summary>
        public cRbRestClient()
        {
            try
            {
                // The chained assignment runs right to left: sDefaultURL gets the setting first,
                // then the same string goes to the sURL setter. A missing key makes both null,
                // because Convert.ToString on a null string returns null.
                sURL = sDefaultURL = Convert.ToString(ConfigurationManager.AppSettings["RbBaseUrlLive"]);
                // Reading sURL here goes through the getter, so the logged text is a fresh random
                // pick from the numbered settings, or the default just stored. It is not
                // necessarily the value assigned on the line above.
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("RBClientService: url = " + sURL, false);
            }
            catch (Exception ee)
            {
                // A failure while reading configuration is only logged. The instance is still
                // created, and sDefaultURL keeps whatever it held before.
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("RBClientService constructor: ", ee);
            }

        }

        /// <summary>
        /// Proxy passed to every ConnectService this instance creates. It stays null when the
        /// parameterless constructor is used, and a new value affects only calls made after it is
        /// set.
        /// </summary>
        WebProxy _ClientProxy;
        public System.Net.WebProxy ClientProxy
        {
            get
            {
                return _ClientProxy;
            }
            set
            {
                _ClientProxy = value;
            }
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the URL settings are loaded before the
        /// proxy is stored.
        /// </summary>
        public cRbRestClient(WebProxy oProxySettings) : this()
        {
            _ClientProxy = oProxySettings;
        }

        /// <summary>
        /// One Random shared by all callers and guarded by RandomLock, because System.Random is not
        /// safe for concurrent calls from several threads.
        /// </summary>
        private static readonly Random RandomNum = new Random();
        private static readonly object RandomLock = new object();

        /// <summary>
        /// Returns a value from min inclusive to max exclusive, as Random.Next defines it. For (1,
        /// 5) that is 1, 2, 3 or 4.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (RandomLock)
            {
                return RandomNum.Next(min, max);
            }
        }

        /// <summary>
        /// Picks one of the numbered URL settings at random and falls back to sDefaultURL when the
        /// chosen key is missing or empty. Example: a draw of 3 reads RbBaseUrlLive3; if only keys
        /// 1 and 2 exist, draws of 3 or 4 yield the default, so the default comes back about half
        /// the time.
        /// </summary>
        public static string GetRandomServiceURLInRange()
        {
            string sServiceURL = string.Empty;
            try
            {
                // GetRandomNumber(1, 5) never yields 5, so the keys read are RbBaseUrlLive1
                // through RbBaseUrlLive4 only.
                sServiceURL = Convert.ToString(ConfigurationManager.AppSettings["RbBaseUrlLive" + GetRandomNumber(1, 5)]);
                // Covers both a key that is absent, which gives null, and a key present with an
                // empty value.
                if (string.IsNullOrEmpty(sServiceURL))
                {
                    sServiceURL = sDefaultURL;
                }
            }
            catch (Exception error)
            {
                // This catch writes to the general oLogger rather than the request logger used
                // elsewhere in the class, and still returns the default.
                sServiceURL = sDefaultURL;
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("GetRandomServiceURLInRange: ", error);
            }
            return sServiceURL;
        }

        public void InitService()
        {
        }

        #region User Functions

        /// <summary>
        /// Login User
        /// </summary>
        /// <param name="UserDetail"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes LoginUser(cUserDetail UserDetail, out Dictionary<string, object> oRetVal)
        {
            // Posts the user details to the LoginUser function with an empty route, false as the
            // fifth argument and no callback, then converts the returned cList into a dictionary.
            // A null UserDetail returns NO_POST_DATA_FOUND before any connection is made.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cUserDetail, cList> ClientService = null;
            cList oReturnVal = null;
            // Out parameters must be assigned on every return path, including the early return and
            // the catch return below, so oRetVal is cleared first and stays null unless a response
            // is converted.
            oRetVal = null;

            try
            {
                if (UserDetail == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cUserDetail, cList>(_ClientProxy);
                // errCode is replaced by whatever code the connect call reports. A non-null
                // response is still converted even when that code is not SUCCESS.
                oReturnVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.LoginUser.ToString(), UserDetail, string.Empty, out errCode, false, null);
                if (oReturnVal != null)
                {
                    // ToDictionary throws on two entries with the same K value, or on a null one.
                    // The catch then returns ERROR_DEFAULT, and oRetVal stays null.
                    oRetVal = oReturnVal.ToDictionary(x => x.K, x => x.V);
                }
            }
            catch (Exception ee)
            {
                // The exception is written as verbose text to the request logger; the caller sees
                // only ERROR_DEFAULT.
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                if (ClientService != null)
                    ClientService = null;
            }

            // Reached only when no early return happened. It returns the connect call's code
            // whether or not a response was converted.
            return errCode;
        }

        /// <summary>
        /// Register User
        /// </summary>
        /// <param name="UserDetail"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes RegisterUser(cUserDetail UserDetail, out Dictionary<string, object> oRetVal)
        {
            // Same shape as LoginUser, but posts to the RegisterUser function. Null input gives
            // NO_POST_DATA_FOUND without a request; otherwise the connect call's code is returned,
            // with the cList response turned into a dictionary.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cUserDetail, cList> ClientService = null;
            cList oReturnVal = null;
            oRetVal = null;

            try
            {
                if (UserDetail == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cUserDetail, cList>(_ClientProxy);
                oReturnVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.RegisterUser.ToString(), UserDetail, string.Empty, out errCode, false, null);
                if (oReturnVal != null)
                {
                    // As in LoginUser, a duplicate key in the response throws inside ToDictionary
                    // and ends as ERROR_DEFAULT.
                    oRetVal = oReturnVal.ToDictionary(x => x.K, x => x.V);
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                if (ClientService != null)
                    ClientService = null;
            }

            return errCode;
        }

        #endregion User Functions

        #region Add File Functions

        /// <summary>
        /// Add file for backup
        /// </summary>
        /// <param name="userMachineId"></param>
        /// <param name="userid"></param>
        /// <param name="nBucketIdId"></param>
        /// <param name="oFileDetail"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes AddFileForBackup(string userMachineId, int userid, int StorageId, int nBucketIdId, cFileDetail oFileDetail,Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Starts a single-file backup by posting oFileDetail to BeginFileBackup. Only a null
            // oFileDetail is rejected locally; the ids are not checked and go straight into the
            // route. This call passes true as the fifth argument and forwards
            // callbackInternetStatus, which the login and register calls do not.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cFileDetail, cReturnValue> ClientService = null;
            oRetVal = null;

            try
            {
                if (oFileDetail == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cFileDetail, cReturnValue>(_ClientProxy);
                // The route order is machine, user, storage, bucket. For userMachineId "42",
                // userid 7, StorageId 3 and nBucketIdId 11 it is "/42/7/3/11/". A null
                // userMachineId formats as an empty segment, giving "//7/3/11/".
                oRetVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.BeginFileBackup.ToString(), oFileDetail, string.Format("/{0}/{1}/{2}/{3}/", userMachineId, userid, StorageId, nBucketIdId), out errCode, true, callbackInternetStatus);
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Commit file backup
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userid"></param>
        /// <param name="oSmartItem"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes CommitAddFileForBackup(int usermachineid,int userid, cSmartItem oSmartItem,Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Commits one file by posting oSmartItem to CommitFileBackup under
            // "/usermachineid/userid/", e.g. "/42/7/". oSmartItem itself is not checked for null
            // here.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cSmartItem, cReturnValue> ClientService = null;
            oRetVal = null;

            try
            {
                // The call is refused only when both ids are zero. (0, 7) or (42, 0) still reach
                // the server, with the zero written into the route as "0".
                if ((usermachineid == 0) && (userid == 0))
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cSmartItem, cReturnValue>(_ClientProxy);
                oRetVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.CommitFileBackup.ToString(), oSmartItem, string.Format("/{0}/{1}/", usermachineid, userid), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Add File Set for Backup
        /// </summary>
        /// <param name="userMachineId"></param>
        /// <param name="oFileColl"></param>
        /// <param name="oRetvalList"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes AddFileSetForBackup(int userMachineId, int userId, int StorageId, int nBucketIdId, long totalsize, List<cFileCollection> oFileColl, Action<bool> callbackInternetStatus, out cRetValCollection oRetvalList)
        {
            // Begins a backup of several files in one request. The whole oFileColl list is posted
            // to BeginFileSetBackup, and each entry of the returned rtd and rtf lists is written
            // to the file log. Only a null list is rejected; an empty list is still sent.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            oRetvalList = null;
            ConnectService<List<cFileCollection>, cRetValCollection> ClientService = null;
            try
            {
                if (oFileColl == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<List<cFileCollection>, cRetValCollection>(_ClientProxy);
                // totalsize is the fifth route segment, after machine, user, storage and bucket.
                // (42, 7, 3, 11, 1048576) gives "/42/7/3/11/1048576/".
                oRetvalList = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.BeginFileSetBackup.ToString(), oFileColl, string.Format("/{0}/{1}/{2}/{3}/{4}/", userMachineId, userId, StorageId, nBucketIdId, totalsize), out errCode, true, callbackInternetStatus);
                if (oRetvalList != null)
                {
                    // rtd and rtf are each checked for null on their own, so a response that
                    // carries only one of them still logs that one.
                    if (oRetvalList.rtd != null)
                    {
                        if (oRetvalList.rtd.Count > 0)
                        {
                            foreach (var k in oRetvalList.rtd)
                            {
                                // Each log line joins rtv, srt and err with commas: rtv 15, srt 1
                                // and err 0 give "rtd: 15,1,0". The srt and err part is
                                // concatenated before string.Format sees it; the rtf loop below
                                // writes the same format with the prefix "rtf: ".
                                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format("rtd: {0}{1}{2}", k.rtv,",", k.srt + "," + k.err), false);
                            }
                        }
                    }
                    if(oRetvalList.rtf !=null)
                        if (oRetvalList.rtf.Count > 0)
                        {
                            foreach (var k in oRetvalList.rtf)
                            {
                                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format("rtf: {0}{1}{2}", k.rtv, "," , k.srt + "," + k.err), false);
                            }
                        }
                }
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Commit FileSetBackup
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="nUserId"></param>
        /// <param name="CommitFiles"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes CommitAddFileSetBackup(int usermachineid, int nUserId, List<cSmartItem> CommitFiles,Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Commits a set of files by posting the CommitFiles list to CommitFileSetBackup under
            // "/usermachineid/nUserId/". Unlike the single-file commit, the ids are not checked;
            // only a null list is refused, and an empty list is still posted.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<List<cSmartItem>, cReturnValue> ClientService = null;
            oRetVal = null;

            try
            {
                if (CommitFiles == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<List<cSmartItem>, cReturnValue>(_ClientProxy);
                oRetVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.CommitFileSetBackup.ToString(), CommitFiles, string.Format("/{0}/{1}/", usermachineid, nUserId), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }
        #endregion Add File Functions

        #region Add Delta Functions
        
        /// <summary>
        /// Add delta for  file for backup
        /// </summary>
        /// <param name="userMachineId"></param>
        /// <param name="userid"></param>
        /// <param name="nBucketIdId"></param>
        /// <param name="oFileDetail"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes AddDeltaFileForBackup(int userMachineId, int userid, int nBucketIdId, int StorageId, cFileDetail oFileDetail,Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Begins a delta backup for one file by posting oFileDetail to BeginDeltaFileBackup.
            // Only a null oFileDetail is refused locally.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cFileDetail, cReturnValue> ClientService = null;
            oRetVal = null;

            try
            {
                if (oFileDetail == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cFileDetail, cReturnValue>(_ClientProxy);
                // This route puts the bucket before the storage id, following this method's own
                // parameter order (machine, user, bucket, storage), whereas AddFileForBackup puts
                // storage first. Bucket 11 and storage 3 give "/42/7/11/3/", so callers must pass
                // arguments in this method's order.
                oRetVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.BeginDeltaFileBackup.ToString(), oFileDetail, string.Format("/{0}/{1}/{2}/{3}/", userMachineId, userid, nBucketIdId, StorageId), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }


        
        /// <summary>
        /// Commit delta file backup
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userdeltafileid"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes CommitAddDeltaFileBackup(int usermachineid, int userdeltafileid, Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Commits a delta with a GET instead of a POST. No body is sent, and both ids travel
            // in the route, e.g. "/42/905/".
            ConnectService<int, cReturnValue> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            oRetVal = null;

            try
            {
                // As with CommitAddFileForBackup, the call is refused only when both ids are zero;
                // one zero id is still sent.
                if ((usermachineid == 0) && (userdeltafileid == 0))
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<int, cReturnValue>(_ClientProxy);
                oRetVal = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.CommitDeltaFileBackup.ToString(), string.Format("/{0}/{1}/", usermachineid, userdeltafileid), out errCode, true, callbackInternetStatus);
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Add Delta File Set for Backup
        /// </summary>
        /// <param name="userMachineId"></param>
        /// <param name="oFileColl"></param>
        /// <param name="oRetvalList"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes AddDeltaFileSetForBackup(int userMachineId, int userId, int StorageId, int nBucketIdId, long totalsize, List<cFileCollection> oFileColl, Action<bool> callbackInternetStatus, out cRetValCollection oRetvalList)
        {
            // Delta counterpart of AddFileSetForBackup: the same null check and the same route
            // layout "/machine/user/storage/bucket/totalsize/", posted to BeginDeltaFileSetBackup.
            // The returned rtd and rtf lists are handed back but not logged.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            oRetvalList = null;
            ConnectService<List<cFileCollection>, cRetValCollection> ClientService = null;
            try
            {
                if (oFileColl == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                InitService();
                ClientService = new ConnectService<List<cFileCollection>, cRetValCollection>(_ClientProxy);
                oRetvalList = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.BeginDeltaFileSetBackup.ToString(), oFileColl, string.Format("/{0}/{1}/{2}/{3}/{4}/", userMachineId, userId, StorageId, nBucketIdId, totalsize), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Commit delta file set backup
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userid"></param>
        /// <param name="CommitFiles"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes CommitAddDeltaFileSetBackup(int usermachineid, int userid, List<cSmartItem> CommitFiles, Action<bool> callbackInternetStatus, out cReturnValue oRetVal)
        {
            // Posts the CommitFiles list to CommitDeltaFileSetBackup under
            // "/usermachineid/userid/". Only a null list is refused locally; a zero id is sent as
            // "0".
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<List<cSmartItem>, cReturnValue> ClientService = null;
            oRetVal = null;

            try
            {
                if (CommitFiles == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<List<cSmartItem>, cReturnValue>(_ClientProxy);
                oRetVal = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.CommitDeltaFileSetBackup.ToString(), CommitFiles, string.Format("/{0}/{1}/", usermachineid,userid), out errCode, true, callbackInternetStatus);
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }
        #endregion Add Delta Functions

        #region Get File Functions

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetDirectoryTree(cDirTree oDirTree, out DataSet dsRes)
        {
            // Posts oDirTree to the GetDirTree function and returns the response as a DataSet
            // through dsRes, with an empty route, false as the fifth argument and no callback. A
            // null oDirTree yields NO_POST_DATA_FOUND and a null dsRes.
            ConnectService<cDirTree, DataSet> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;
            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cDirTree, DataSet>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTree.ToString(), oDirTree, string.Empty, out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Unlike the other getters, this fills a list the caller owns instead of returning one
        /// through out. No id is validated, so zero ids are still sent to the server.
        /// </summary>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryTree(int usermachineid, int directoryid, List<cUserDir> dsRes)
        {
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            // Clearing happens before the try, so the caller's list is emptied even when the
            // request fails or throws. A null list is allowed: the request is still sent and its
            // result is dropped.
            if (dsRes != null)
                dsRes.Clear();
            try
            {
                ConnectService<int, List<cUserDir>> ClientService = new ConnectService<int, List<cUserDir>>(_ClientProxy);
                // Calls GetDirTreeList by GET with "/usermachineid/directoryid/", e.g. "/42/0/".
                // GetUserDirectoryTreeList reaches the same function by POST with a cDirTree body.
                List<cUserDir> lsResult = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetDirTreeList.ToString(), string.Format("/{0}/{1}/", usermachineid, directoryid), out errCode, false, null);
                if (dsRes != null && lsResult != null)
                {
                    // AddRange appends after the earlier Clear, so on success the list holds
                    // exactly the server's entries, in the server's order.
                    dsRes.AddRange(lsResult);
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryTreeList(cDirTree oDirTree, out List<cUserDir> dsRes)
        {
            // POST form of the GetDirTreeList call. oDirTree is the body, the response is read
            // directly as a List<cUserDir>, and a null oDirTree is refused locally.
            ConnectService<cDirTree, List<cUserDir>> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cDirTree, List<cUserDir>>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeList.ToString(), oDirTree, string.Empty, out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryByLevel(cDirTree oDirTree, out DataSet dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Posts oDirTree to GetDirTreeByLevel and returns a DataSet. The caller's bRetry and
            // callbackInternetStatus go through unchanged as the fifth and sixth arguments, so the
            // caller decides them instead of the fixed values the tree calls above use.
            ConnectService<cDirTree, DataSet> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cDirTree, DataSet>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeByLevel.ToString(), oDirTree, string.Empty, out errCode, bRetry, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryByLevelList(cDirTree oDirTree, out List<cUserDir> dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Posts oDirTree to GetDirTreeByLevelList and unpacks the cUserDirCollection response.
            // The result code comes from three places in turn: the local null check, the connect
            // call's out code, and then the response's err field, which takes over whenever a
            // response arrives and err is not SUCCESS.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;
            cUserDirCollection ofs = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<cDirTree, cUserDirCollection> ClientService = new ConnectService<cDirTree, cUserDirCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeByLevelList.ToString(), oDirTree, string.Empty, out errCode, bRetry, callbackInternetStatus);
                // Everything after the call sits in an inner try whose catch is empty. An
                // exception while reading the response or writing the log is swallowed; the method
                // then returns the connect call's errCode, and dsRes keeps whatever was assigned
                // before the failure.
                try
                {
                    if (ofs != null)
                    {
                        if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                        {
                            // The int err is cast straight to the enum, so a value with no named
                            // member, say 977, is still returned as (eErrorCodes)977. dsRes stays
                            // null on this path.
                            return (cEnums.eErrorCodes)ofs.err;
                        }
                        dsRes = ofs.ldr;
                        StringBuilder sb = new StringBuilder();
                        // Builds one verbose log entry: a header line with the request's did, lvl
                        // and icn, then one line per returned entry with its dna, udi and did,
                        // each starting with Environment.NewLine. It goes to the general oLogger,
                        // not the request logger.
                        sb.Append(string.Format(Environment.NewLine + "cDirTree = {0}, Level = {1}, IsChild = {2}", oDirTree.did, oDirTree.lvl, oDirTree.icn));
                        if (dsRes != null)
                        {
                            dsRes.ForEach(x => sb.Append(string.Format(Environment.NewLine + "Path = {0}, SmartMediaType = {1}, DirectoryId = {2}",
                                                                       x.dna, x.udi, x.did)));
                        }
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(sb.ToString(), false);
                        sb.Remove(0, sb.Length - 1);
                        sb = null;
                    }
                }
                catch (Exception) { }

            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetDirTreeByPathHashList(cDirTree oDirTree, out List<cUserDir> dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Same flow as GetUserDirectoryByLevelList against GetDirTreeByPathHashList, but
            // without logging. A non-SUCCESS err in the response becomes the method's code and
            // leaves dsRes null; otherwise dsRes gets the response's ldr list. A null response
            // leaves dsRes null and returns whatever code the connect call reported.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;
            cUserDirCollection ofs = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<cDirTree, cUserDirCollection> ClientService = new ConnectService<cDirTree, cUserDirCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeByPathHashList.ToString(), oDirTree, string.Empty, out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    dsRes = ofs.ldr;
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryByNode(cDirTree oDirTree, out DataSet dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // DataSet form for the GetDirTreeByNode function. Apart from the function name it
            // matches GetUserDirectoryByLevel, including passing bRetry and the callback through.
            ConnectService<cDirTree, DataSet> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cDirTree, DataSet>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeByNode.ToString(), oDirTree, string.Empty, out errCode, bRetry, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get Directory List
        /// </summary>
        /// <param name="oDirTree"></param>
        /// <param name="dsRes"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDirectoryByNodeList(cDirTree oDirTree, out List<cUserDir> dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // List form for GetDirTreeByNodeList. It takes ldr from a cUserDirCollection and
            // applies the same err override as GetDirTreeByPathHashList.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;
            cUserDirCollection ofs = null;

            try
            {
                if (oDirTree == null)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<cDirTree, cUserDirCollection> ClientService = new ConnectService<cDirTree, cUserDirCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetDirTreeByNodeList.ToString(), oDirTree, string.Empty, out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    dsRes = ofs.ldr;
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get User Files
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userdirectoryid"></param>
        /// <param name="nLastFileId"></param>
        /// <param name="dsRes"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserFiles(int usermachineid, int userdirectoryid, int nLastFileId, out DataSet dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Fetches files by GET with the route "/usermachineid/userdirectoryid/nLastFileId" and
            // no trailing slash, e.g. "/42/310/0". Only usermachineid is validated; a zero
            // directory id or last-file id is sent as it is.
            ConnectService<string, DataSet> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<string, DataSet>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserFiles.ToString(), string.Format("/{0}/{1}/{2}", usermachineid, userdirectoryid, nLastFileId), out errCode, bRetry, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get User Files
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userdirectoryid"></param>
        /// <param name="nLastFileId"></param>
        /// <param name="lsFileDetail"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserFilesList(int usermachineid, int userdirectoryid, int nLastFileId, out List<cFileDetail> lsFileDetail, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // List form of GetUserFiles, using the same route against GetUserFilesList. The
            // response is a cFileCollection: its err overrides the code, and its lsf list becomes
            // lsFileDetail.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            lsFileDetail = null;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<string, cFileCollection> ClientService = new ConnectService<string, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserFilesList.ToString(), string.Format("/{0}/{1}/{2}", usermachineid, userdirectoryid, nLastFileId), out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    lsFileDetail = ofs.lsf;
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get User Files
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userdirectoryid"></param>
        /// <param name="nLastFileId"></param>
        /// <param name="Count"></param>
        /// <param name="lsFileDetail"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserFilesListByDir(int usermachineid, List<int> userdirectoryid, int nLastFileId, int Count, out List<cFileDetail> lsFileDetail, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Posts the list of directory ids as the body to GetUserFilesListByDir, with
            // usermachineid, nLastFileId and Count in the route. Machine 42, last id 500 and count
            // 100 give "/42/500/100". The directory list is not checked before sending.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            lsFileDetail = null;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<List<int>, cFileCollection> ClientService = new ConnectService<List<int>, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetUserFilesListByDir.ToString(), userdirectoryid, string.Format("/{0}/{1}/{2}", usermachineid, nLastFileId, Count), out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    try
                    {
                        // lsFileDetail is assigned before the log text is built. If building that
                        // text throws, for instance in Select on a null userdirectoryid, the empty
                        // catch keeps the list and the method returns the connect call's code.
                        lsFileDetail = ofs.lsf;
                        StringBuilder sb = new StringBuilder();
                        // The header joins the directory ids with commas, so [3, 8, 21] becomes
                        // "3,8,21". Each returned file then adds a line with its fna, udi and ufi;
                        // for an empty list only the header is logged.
                        sb.Append(string.Format(Environment.NewLine + "LastFileId = {0}, Count:{1}, Directories:{2}", nLastFileId, Count, string.Join(",", userdirectoryid.Select(x=> x.ToString()).ToList().ToArray())));
                        if (lsFileDetail != null && lsFileDetail.Count > 0)
                        {
                            lsFileDetail.ForEach(x => sb.Append(string.Format(Environment.NewLine + "FileName = {0}, SmartMediaType = {1}, FileId = {2}",x.fna,x.udi, x.ufi)));
                        }
                        QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(sb.ToString(), false);
                        sb.Remove(0, sb.Length - 1);
                        sb = null;
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }
        #endregion Get File Functions

        #region Get Delta Functions

        /// <summary>
        /// Get User Delta Files
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userfileid"></param>
        /// <param name="dsRes"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDeltaFiles(int usermachineid, int userfileid, out DataSet dsRes, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // GET to GetUserDeltaFiles with "/usermachineid/userfileid/", e.g. "/42/905/",
            // returning a DataSet. Only a zero machine id is refused; userfileid is not checked.
            ConnectService<string, DataSet> ClientService = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            dsRes = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<string, DataSet>(_ClientProxy);
                dsRes = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserDeltaFiles.ToString(), string.Format("/{0}/{1}/", usermachineid, userfileid), out errCode, bRetry, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get User Delta Files
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userfileid"></param>
        /// <param name="lsFileDetail"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDeltaFilesList(int usermachineid, int userfileid, out List<cFileDetail> lsFileDetail, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // List form of GetUserDeltaFiles against GetUserDeltaFilesList, with the usual err
            // override. It takes the lsd list of the cFileCollection response, whereas
            // GetUserFilesList and GetUserFilesListByDir take lsf.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            lsFileDetail = null;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<string, cFileCollection> ClientService = new ConnectService<string, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserDeltaFilesList.ToString(), string.Format("/{0}/{1}/", usermachineid, userfileid), out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    lsFileDetail = ofs.lsd;
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// GetUserDeltaFileSetList
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="lsuserfileid"></param>
        /// <param name="lsFileDetail"></param>
        /// <param name="bRetry"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserDeltaFileSetList(int usermachineid, List<int> lsuserfileid, out List<cFileDetail> lsFileDetail, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Set form: posts the list of file ids as the body, puts only the machine id in the
            // route ("/42/"), then unpacks lsd as GetUserDeltaFilesList does. A null or empty id
            // list is not refused locally.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            lsFileDetail = null;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<List<int>, cFileCollection> ClientService = new ConnectService<List<int>, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetUserDeltaFileSetList.ToString(), lsuserfileid, string.Format("/{0}/", usermachineid), out errCode, bRetry, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    lsFileDetail = ofs.lsd;
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get User Config
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="PlanId"></param>
        /// <param name="nGetAllMachineinfo"></param>
        /// <param name="oRetVal"></param>
        /// <returns></returns>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserConfig(int userid, int PlanId, int nGetAllMachineinfo, out Dictionary<string, object> oRetVal)
        {
            // GETs a key/value cList under "/userid/PlanId/nGetAllMachineinfo", e.g. "/7/2/1", and
            // converts it to a dictionary. If that dictionary has an ErrorCode entry with
            // non-empty text, the entry replaces the connect call's code.
            cList lsReturnVal = null;
            oRetVal = null;

            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

            try
            {
                if (userid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<string, cList> ClientService = new ConnectService<string, cList>(_ClientProxy);
                lsReturnVal = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserConfig.ToString(), string.Format("/{0}/{1}/{2}", userid, PlanId, nGetAllMachineinfo), out errCode, false, null);
                if (lsReturnVal != null)
                {
                    oRetVal = lsReturnVal.ToDictionary(x => x.K, x => x.V);
                    // The key looked up is the text that ToString gives for
                    // cEnums.eSettingKey.ErrorCode.
                    if (oRetVal.ContainsKey(cEnums.eSettingKey.ErrorCode.ToString()))
                    {
                        // A null value under that key throws on ToString and ends as
                        // ERROR_DEFAULT. A non-empty value is unboxed straight to the enum, which
                        // works only when the boxed object is the enum itself or its underlying
                        // integer type. A string such as "5" throws InvalidCastException and also
                        // ends as ERROR_DEFAULT, with oRetVal still holding the dictionary.
                        if (!string.IsNullOrEmpty(oRetVal[cEnums.eSettingKey.ErrorCode.ToString()].ToString()))
                        {
                            errCode = (cEnums.eErrorCodes)oRetVal[cEnums.eSettingKey.ErrorCode.ToString()];
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // The log line starts with this, which formats as the type name because the class
                // does not override ToString.
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(string.Format("{0}, Error : {1}",this, ee.ToString()), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Same as GetUserConfig, but against GetUserConfigOrderId with nOrderId as a fourth route
        /// segment: "/7/2/1/90001".
        /// </summary>
        public QuareRel.RightBackupClient.cEnums.eErrorCodes GetUserConfigOrderId(int userid, int PlanId, int nGetAllMachineinfo, long nOrderId, out Dictionary<string, object> oRetVal)
        {
            cList lsReturnVal = null;
            oRetVal = null;

            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

            try
            {
                if (userid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<string, cList> ClientService = new ConnectService<string, cList>(_ClientProxy);
                lsReturnVal = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserConfigOrderId.ToString(), string.Format("/{0}/{1}/{2}/{3}", userid, PlanId, nGetAllMachineinfo,nOrderId), out errCode, false, null);
                if (lsReturnVal != null)
                {
                    oRetVal = lsReturnVal.ToDictionary(x => x.K, x => x.V);
                }
                // This ErrorCode check sits outside the response null check, so it tests oRetVal
                // for null itself. With no response it is skipped, and the connect call's code is
                // returned.
                if (oRetVal != null && oRetVal.ContainsKey(cEnums.eSettingKey.ErrorCode.ToString()))
                {
                    if (!string.IsNullOrEmpty(oRetVal[cEnums.eSettingKey.ErrorCode.ToString()].ToString()))
                    {
                        errCode = (cEnums.eErrorCodes)oRetVal[cEnums.eSettingKey.ErrorCode.ToString()];
                    }
                }
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(string.Format("{0}, Error : {1}", this, ee.ToString()), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get User Computers
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="lsUserMachines"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetUserMachines(int userid, out List<cUserMachines> lsUserMachines)
        {
            // GETs a user's machines with the route "/userid", e.g. "/7", read directly as a
            // List<cUserMachines>. A zero userid is refused without a request.
            ConnectService<string, List<cUserMachines>> ClientService = null;
            cEnums.eErrorCodes errCode = cEnums.eErrorCodes.SUCCESS;
            lsUserMachines = null;

            try
            {
                if (userid == 0)
                {
                    errCode = cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<string, List<cUserMachines>>(_ClientProxy);
                lsUserMachines = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserMachines.ToString(), string.Format("/{0}", userid), out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        #endregion Get Delta Functions

        /// <summary>
        /// Get temporary credentials
        /// </summary>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetTempS3Credentials(Action<bool> callbackInternetStatus, out cS3Crendentials oRetval)
        {
            // Asks the GetAmazonCredentials function for a cS3Crendentials object by GET with an
            // empty route. There is no input to validate, so the only local failure is an
            // exception, reported as ERROR_DEFAULT.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<string, cS3Crendentials> ClientService = null;
            try
            {
                ClientService = new ConnectService<string, cS3Crendentials>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetAmazonCredentials.ToString(), string.Empty, out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// DeleteFilesById
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userid"></param>
        /// <param name="lsIds"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes DeleteFilesById(string usermachineid, string userid, List<int> lsIds, out cReturnValue oRetval)
        {
            // Posts the list of ids to DeleteFilesById under "/usermachineid/userid/". Both ids
            // are strings inserted verbatim, so "42" and "7" give "/42/7/". Nothing is checked
            // locally: a null list, or null ids producing "///", are passed to the connect call
            // unchanged.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<List<int>, cReturnValue> ClientService = null;
            try
            {
                ClientService = new ConnectService<List<int>, cReturnValue>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.DeleteFilesById.ToString(), lsIds, string.Format("/{0}/{1}/", usermachineid, userid), out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// DeleteFilesByPath
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userid"></param>
        /// <param name="lsIds"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes DeleteFilesByPath(string usermachineid, string userid, List<cFileCollection> lsIds, out cReturnValue oRetval)
        {
            // Same route and the same lack of local checks as DeleteFilesById, but the body is a
            // list of cFileCollection and the function is DeleteFilesByPath.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<List<cFileCollection>, cReturnValue> ClientService = null;
            try
            {
                ClientService = new ConnectService<List<cFileCollection>, cReturnValue>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.DeleteFilesByPath.ToString(), lsIds, string.Format("/{0}/{1}/", usermachineid, userid), out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Update the device information
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="oUserDetail"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes UpdateMachineInfo(int usermachineid, cUserDetail oUserDetail, out cReturnValue oRetval)
        {
            // Posts oUserDetail to UpdateMachineInfo with the route "/usermachineid/", e.g.
            // "/42/". Neither the id nor the body is checked here, so a zero id or a null detail
            // still reaches the connect call.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cUserDetail, cReturnValue> ClientService = null;
            try
            {
                ClientService = new ConnectService<cUserDetail, cReturnValue>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.UpdateMachineInfo.ToString(), oUserDetail, string.Format("/{0}/", usermachineid), out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// RestoreSmartTypeFiles
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="nLastUserfileid"></param>
        /// <param name="lsSmartTypes"></param>
        /// <param name="nDate"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes RestoreSmartTypeFiles(int usermachineid, int nLastUserfileid, cGetSMTInput lsSmartTypes, long nDate, out List<cFileCollection> oRetval,Action<bool> callbackInternetStatus)
        {
            // Posts lsSmartTypes to GetUserSmartTypeFiles with the machine id, last file id and
            // nDate in the route, so 42, 0 and a date value d give "/42/0/d/". The callback comes
            // after the out parameter in this signature, unlike most methods in the class.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cGetSMTInput, List<cFileCollection>> ClientService = null;
            try
            {
                if (usermachineid == 0)
                {
                    // Returns directly without setting errCode; oRetval is already null.
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cGetSMTInput, List<cFileCollection>>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetUserSmartTypeFiles.ToString(), lsSmartTypes, string.Format("/{0}/{1}/{2}/", usermachineid, nLastUserfileid, nDate), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get user directory details from smart backup and restore
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="LastUserDiretoryID"></param>
        /// <param name="Count"></param>
        /// <param name="LsDirectoryId"></param>
        /// <param name="lsDirDetail"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetUserSmartDirDetails(int usermachineid, int LastUserDiretoryID, int Count, List<int> LsDirectoryId, out List<cUserDir> lsDirDetail, Action<bool> callbackInternetStatus)
        {
            // Posts the directory id list to GetUserSmartDirDetails with
            // "/usermachineid/LastUserDiretoryID/Count/". The response type is cFileCollection,
            // but the method reads its ldr list of cUserDir rather than lsf. A non-SUCCESS err in
            // the response is returned and leaves lsDirDetail null.
            lsDirDetail = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<List<int>, cFileCollection> ClientService = new ConnectService<List<int>, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetUserSmartDirDetails.ToString(), LsDirectoryId, string.Format("/{0}/{1}/{2}/", usermachineid,LastUserDiretoryID,Count), out errCode, true, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    lsDirDetail = ofs.ldr;
                }
            }
            catch (Exception ee)
            {
                // This method and the smart-restore methods after it log through WriteLogException
                // with a fixed label, instead of the verbose exception text the earlier methods
                // write.
                Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("commitSmartItems", ee);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Get user smart files list
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="LastFileId"></param>
        /// <param name="Count"></param>
        /// <param name="oInput"></param>
        /// <param name="lsFileDetail"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetUserSmartFilesList(int usermachineid, int LastFileId, int Count, cGetSMTInput oInput, out List<cFileDetail> lsFileDetail, Action<bool> callbackInternetStatus)
        {
            // Posts oInput to GetUserSmartFilesList with "/usermachineid/LastFileId/Count/", e.g.
            // "/42/0/100/", then applies the usual err override and takes lsf. oInput itself is
            // not checked for null.
            lsFileDetail = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            cFileCollection ofs = null;

            try
            {
                if (usermachineid == 0)
                {
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<cGetSMTInput, cFileCollection> ClientService = new ConnectService<cGetSMTInput, cFileCollection>(_ClientProxy);
                ofs = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetUserSmartFilesList.ToString(), oInput, string.Format("/{0}/{1}/{2}/", usermachineid, LastFileId, Count), out errCode, true, callbackInternetStatus);
                if (ofs != null)
                {
                    if (ofs.err != (int)cEnums.eErrorCodes.SUCCESS)
                    {
                        return (cEnums.eErrorCodes)ofs.err;
                    }
                    lsFileDetail = ofs.lsf;
                }
            }
            catch (Exception ee)
            {
                Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("commitSmartItems", ee);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// RestoreSmartDirFiles
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="nLastUserfileid"></param>
        /// <param name="SmartType"></param>
        /// <param name="nDirPathHash"></param>
        /// <param name="nDate"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes RestoreSmartDirFiles(int usermachineid, int nLastUserfileid, int SmartType, long nDirPathHash, long nDate, out List<cFileCollection> oRetval, Action<bool> callbackInternetStatus)
        {
            // GET to GetUserSmartDirFiles with five route segments and no trailing slash: machine,
            // last file id, SmartType, nDirPathHash and nDate. (42, 0, 3, h, d) gives
            // "/42/0/3/h/d", and a negative hash keeps its minus sign in the route.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<int, List<cFileCollection>> ClientService = null;
            try
            {
                if (usermachineid == 0)
                {
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<int, List<cFileCollection>>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserSmartDirFiles.ToString(), string.Format("/{0}/{1}/{2}/{3}/{4}", usermachineid, nLastUserfileid, SmartType, nDirPathHash,nDate), out errCode, true, callbackInternetStatus);
                ClientService = null;
            }
            catch (Exception ee)
            {
                Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("commitSmartItems", ee);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get the details of the rightbackup for the given machine
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="TillDate"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetSmartRestoreDetails(int usermachineid, long TillDate, out cSmartBackupDetailCollection oRetval)
        {
            // GETs a cSmartBackupDetailCollection from GetUserSmartBackupDetails with
            // "/usermachineid/TillDate", with no trailing slash and no callback. Only a zero
            // machine id is refused.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<int, cSmartBackupDetailCollection> ClientService = null;
            try
            {
                if (usermachineid == 0)
                {
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<int, cSmartBackupDetailCollection>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetUserSmartBackupDetails.ToString(), string.Format("/{0}/{1}", usermachineid,TillDate), out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("commitSmartItems", ee);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get Files for given search name
        /// </summary>
        /// <param name="oFileSearch"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetFileSearchByName(cFileSearch oFileSearch, out List<cFileCollection> oRetval)
        {
            // Posts the search object to GetFileSearchByName with an empty route and returns a
            // list of cFileCollection. A null search object is refused locally, without a request.
            oRetval = null;
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            ConnectService<cFileSearch, List<cFileCollection>> ClientService = null;
            try
            {
                if (oFileSearch == null)
                {
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<cFileSearch, List<cFileCollection>>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetFileSearchByName.ToString(), oFileSearch, string.Empty, out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogException("commitSmartItems", ee);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Set the restored files to the server
        /// </summary>
        /// <param name="usermachineid"></param>
        /// <param name="userRestoreFiles"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes SetRestoreLogs(int usermachineid, List<cRestoreFileLogs> userRestoreFiles)
        {
            // Posts the restore log entries to SetRestoreLogs under "/usermachineid/". The
            // response, typed cFileCollection, is discarded, so the caller learns the outcome only
            // from the connect call's code. userRestoreFiles is not checked for null or emptiness.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

            try
            {
                if (usermachineid == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<List<cRestoreFileLogs>, cFileCollection> ClientService = new ConnectService<List<cRestoreFileLogs>, cFileCollection>(_ClientProxy);
                ClientService.ConnectToServiceForPost(cEnums.eServerFunc.SetRestoreLogs.ToString(), userRestoreFiles, string.Format("/{0}/", usermachineid), out errCode, false, null);
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// invite people to join rightbackup
        /// </summary>
        /// <param name="invites"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes InviteFriends(cInvite invites)
        {
            // Posts the invitation object to SendInvitation with an empty route and discards the
            // response. The guard reads invites.umi, so a null invites throws there, and the catch
            // returns ERROR_DEFAULT rather than NO_POST_DATA_FOUND.
            QuareRel.RightBackupClient.cEnums.eErrorCodes errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

            try
            {
                if (invites.umi == 0)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ConnectService<cInvite, cFileCollection> ClientService = new ConnectService<cInvite, cFileCollection>(_ClientProxy);
                ClientService.ConnectToServiceForPost(cEnums.eServerFunc.SendInvitation.ToString(), invites, "", out errCode, false, null);
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
            }

            return errCode;
        }

        /// <summary>
        /// Check which of the given emails already exist on the server
        /// </summary>
        /// <param name="emails"></param>
        /// <param name="oRetval"></param>
        /// <returns></returns>
        public cEnums.eErrorCodes GetEmailExistStatus(List<string> emails, out List<string> oRetval)
        {
            // Posts the email list to GetEmailExistStatus and returns the server's list of
            // strings. An empty list is refused locally; a null list throws on Count and ends as
            // ERROR_DEFAULT.
            oRetval = null;
            ConnectService<List<string>, List<string>> ClientService = null;
            cEnums.eErrorCodes errCode = cEnums.eErrorCodes.SUCCESS;
            try
            {
                if (emails.Count == 0)
                {
                    errCode = cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                    return cEnums.eErrorCodes.NO_POST_DATA_FOUND;
                }
                ClientService = new ConnectService<List<string>, List<string>>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForPost(cEnums.eServerFunc.GetEmailExistStatus.ToString(), emails, string.Empty, out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }

        /// <summary>
        /// Get Country id with IP address
        /// </summary>
        /// <returns></returns>
        public cEnums.eErrorCodes GetCountryIdFromIP(out string oRetval)
        {
            // GETs a plain string from GetCountryIdFromIP with an empty route. The method takes no
            // input, so only the connect call's code or an exception decides the result.
            oRetval = null;
            ConnectService<string, string> ClientService = null;
            cEnums.eErrorCodes errCode = cEnums.eErrorCodes.SUCCESS;
            try
            {
                ClientService = new ConnectService<string, string>(_ClientProxy);
                oRetval = ClientService.ConnectToServiceForGet(cEnums.eServerFunc.GetCountryIdFromIP.ToString(), string.Empty, out errCode, false, null);
                ClientService = null;
            }
            catch (Exception ee)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ee.ToString(), false);
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
                return QuareRel.RightBackupClient.cEnums.eErrorCodes.ERROR_DEFAULT;
            }
            finally
            {
                ClientService = null;
            }

            return errCode;
        }
    }
}
