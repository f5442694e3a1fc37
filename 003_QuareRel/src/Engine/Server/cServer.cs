/*
 * Handles account registration, login, user configuration, temporary S3 credentials and the
 * add-then-commit steps of a file backup, all through the REST client held in cGlobalSettings.
 * Each public method makes one REST client call, takes a transport SUCCESS as meaning only that a
 * reply arrived, and then reads the server's own error code from the reply and returns that
 * instead. A successful registration or login passes through SaveLoginDataInConfig, which sets the
 * global user and machine ids, points the settings database at that user and writes the reply's
 * values into it. AddFileSetForBackup keeps the caller's upload list in a field so the per-file
 * reply handlers can update or remove entries before the list is handed back. Exceptions are
 * logged and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Runtime.Serialization.Json;
using System;
using System.Data;

using QuareRel.RightBackupClient;
using System.Data.SqlClient;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Settings;
using System.Security.Permissions;

namespace QuareRel.Engine.Server
{
    /// <summary>
    /// Holds one piece of instance state, the upload list field, and every AddFileSetForBackup call
    /// on the same instance replaces it. The reply handlers therefore always act on the list passed
    /// to the most recent call.
    /// </summary>
    public class cServer
    {
       #region User

        /// <summary>
        /// Set at the start of AddFileSetForBackup and read by AfterAddFileBackupResposne, which
        /// marks or removes entries in place, so the caller sees the changes through the same list
        /// object.
        /// </summary>
        List<cUploadFileInfo> oLsUploadFileInfo;
        /// <summary>
        /// Returns the server's ErrorCode from the reply dictionary when the transport succeeds,
        /// otherwise the transport code. On success it saves the login data under the user name
        /// from the request, without the follow-up GetUserConfig call, and reloads the UI settings.
        /// A missing ErrorCode key throws, and the method then returns BAD_REQUEST.
        /// </summary>
        public cEnums.eErrorCodes UserRegister(cUserDetail oUserDetail)
        {
            Dictionary<string, object> oDictRetVal = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.BAD_REQUEST;
            string sResponse = string.Empty;

            try
            {
                // SUCCESS here only means a reply was received and parsed into oDictRetVal. The
                // outcome of the registration itself is read from the ErrorCode entry below.
                eServerRetVal = cGlobalSettings.oRbRestClient.RegisterUser(oUserDetail, out oDictRetVal);
                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                {
                    //get error code
                    eServerRetVal = (RightBackupClient.cEnums.eErrorCodes)oDictRetVal[cEnums.eSettingKey.ErrorCode.ToString()];

                    // The dictionary value is unboxed straight to the enum, so it must hold a
                    // value of the enum's underlying type; any other boxed type throws and ends in
                    // BAD_REQUEST.
                    if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                    {
                        // The last argument, false, skips the GetUserConfig call, so after
                        // registering only the values in this reply are saved to settings.
                        SaveLoginDataInConfig(ref oDictRetVal, oUserDetail.usn, oUserDetail.eml, oUserDetail.pwd, false);
                        cSettings.GetUISettings();
                    }
                    else
                        return eServerRetVal;
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: UserRegister ", oEx);
                eServerRetVal = cEnums.eErrorCodes.BAD_REQUEST;
            }
            finally
            {
                // The finally block also runs on the early return of a server error code, so the
                // reply dictionary is cleared on every path.
                if (oDictRetVal != null)
                {
                    oDictRetVal.Clear();
                    oDictRetVal = null;
                }

                if (oUserDetail != null)
                    oUserDetail = null;
            }
            return eServerRetVal;
        }

        /// <summary>
        /// Works like UserRegister, except that a server MACHINE_CONFIG_SET reply is also counted
        /// as success. The last argument, true, makes SaveLoginDataInConfig pull the full user
        /// configuration afterwards.
        /// </summary>
        public cEnums.eErrorCodes UserLogin(cUserDetail oUserDetail)
        {
            Dictionary<string, object> oDictRetVal = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.BAD_REQUEST;
            string sResponse = string.Empty;

            try
            {
                // Writes pid = 1 into the caller's cUserDetail before it is sent, so the caller's
                // object is changed by this call.
                oUserDetail.pid = 1;
                eServerRetVal = cGlobalSettings.oRbRestClient.LoginUser(oUserDetail, out oDictRetVal);
                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                {
                    //get error code
                    eServerRetVal = (RightBackupClient.cEnums.eErrorCodes)(oDictRetVal[cEnums.eSettingKey.ErrorCode.ToString()]);

                    if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                    {
                        // An empty user name is passed because SaveLoginDataInConfig takes the
                        // name from the reply's UserName key. FillLoginDataInCollection writes
                        // UserName only when the name is non-empty, so the reply's value is kept.
                        SaveLoginDataInConfig(ref oDictRetVal, "", oUserDetail.eml, oUserDetail.pwd, true);
                        cSettings.GetUISettings();
                    }
                    else if (eServerRetVal == cEnums.eErrorCodes.MACHINE_CONFIG_SET)
                    {
                        // MACHINE_CONFIG_SET is rewritten to SUCCESS before saving, so callers
                        // never see it. From here on it runs the same path as a plain success.
                        eServerRetVal = cEnums.eErrorCodes.SUCCESS;
                        SaveLoginDataInConfig(ref oDictRetVal, "", oUserDetail.eml, oUserDetail.pwd, true);
                        cSettings.GetUISettings();
                    }
                    else
                        return eServerRetVal;
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: UserLogin ", oEx);
                eServerRetVal = cEnums.eErrorCodes.BAD_REQUEST;
            }
            finally
            {
                if (oDictRetVal != null)
                {
                    oDictRetVal.Clear();
                    oDictRetVal = null;
                }
                if (oUserDetail != null)
                    oUserDetail = null;
            }
            return eServerRetVal;
        }

        /// <summary>
        /// Order matters here. The user and machine ids from the reply are set first on both
        /// cGlobalSettings and PhotoOrganizerCore.cGlobalSettings, then the user is checked with
        /// IsUserValid. Only after that are the credentials added, the per-user database opened and
        /// the reply written into it. If the check fails, nothing is saved and no error reaches the
        /// caller, which still returns SUCCESS.
        /// </summary>
        private void SaveLoginDataInConfig(ref Dictionary<string, object> oDictRetVal, string sUserName, string sEmailId, string sPassword, bool bIsMachineData)
        {
            string sKey = string.Empty;
            try
            {
                sKey = cEnums.eSettingKey.UserID.ToString();
                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                {
                    // Convert.ToInt32 throws on a non-numeric string or a value outside the Int32
                    // range. The catch then logs it and every later step, including the database
                    // writes, is skipped.
                    cGlobalSettings.nUserId = PhotoOrganizerCore.cGlobalSettings.nUserId = Convert.ToInt32(oDictRetVal[sKey]);
                }
                sKey = cEnums.eSettingKey.UserMachineID.ToString();
                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                {
                    cGlobalSettings.nUserMachineId = PhotoOrganizerCore.cGlobalSettings.nUserMachineId = Convert.ToInt32(oDictRetVal[sKey]);
                }
                sKey = cEnums.eSettingKey.UserName.ToString();
                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                {
                    // A UserName in the reply replaces the parameter. This is how a login, which
                    // passes an empty name, still stores the account's name.
                    sUserName = oDictRetVal[sKey].ToString();
                }
                sKey = cEnums.eSettingKey.PlanDescription.ToString();
                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null && !string.IsNullOrEmpty(oDictRetVal[sKey].ToString()))
                {
                    // Drops every carriage return, line feed and tab, so for example
                    // "Plan\r\n\tBasic" is stored as "PlanBasic". Empty or null descriptions are
                    // left as they are.
                    oDictRetVal[sKey] = new string(oDictRetVal[sKey].ToString().Where(x => x != '\r' && x != '\n' && x != '\t').ToArray());
                }

                if (cGlobalSettings.IsUserValid())
                {
                    // The password is encrypted before it goes into the dictionary, so the
                    // settings database only receives the encrypted form.
                    FillLoginDataInCollection(ref oDictRetVal, sUserName, sEmailId, EncryptDecryptQueryString.Encrypt(sPassword, "ENCRYPTION-KEY-PLACEHOLDER"));
                    // The login user id is set to the machine id, not the user id.
                    cLoginUser.SetCurrentLoginUserId(cGlobalSettings.nUserMachineId);
                    // Settings are read from the database first, so EditSettings applies the
                    // server values over the current stored state. The user's database path follows the ids set above.
                    cGlobalSettings.SetUserDBPath();
                    cGlobalSettings.oScanSettings.InitializeSettingsDatabase();
                    cGlobalSettings.oScanSettings.EditSettings(oDictRetVal);
                   
                    if (bIsMachineData)
                    {
                        // Runs after EditSettings, so for any key present in both replies the user
                        // configuration overwrites the login value. Its return code is ignored.
                        GetUserConfig();
                    }
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: SaveLoginDataInConfig ", oEx);
            }
        }

        /// <summary>
        /// Adds local values to the login reply before it is stored. It passes the RegisterDate and
        /// LastLoginDate keys to cGlobalSettings.SetDateInCollection, upserts user name, email and
        /// the encrypted password only when they are non-empty, and copies the current machine's
        /// name and type from AllMachineInfo. Any exception is logged and the remaining keys are
        /// left unfilled.
        /// </summary>
        private void FillLoginDataInCollection(ref Dictionary<string, object> oDictRetVal, string sUserName, string sEmailId, string sPassword)
        {
            string sKey = string.Empty;
            try
            {
                sKey = cEnums.eSettingKey.RegisterDate.ToString();
                cGlobalSettings.SetDateInCollection(ref  oDictRetVal, cEnums.eSettingKey.RegisterDate.ToString());

               cGlobalSettings.SetDateInCollection(ref oDictRetVal, cEnums.eSettingKey.LastLoginDate.ToString());
                if (!string.IsNullOrEmpty(sUserName))
                {
                    sKey = cEnums.eSettingKey.UserName.ToString();
                    if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                    {
                        oDictRetVal[sKey] = sUserName;
                    }
                    else
                    {
                        oDictRetVal.Add(sKey, sUserName);
                    }
                }
                if (!string.IsNullOrEmpty(sEmailId))
                {
                    sKey = cEnums.eSettingKey.Email.ToString();
                    if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                    {
                        oDictRetVal[sKey] = sEmailId;
                    }
                    else
                    {
                        oDictRetVal.Add(sKey, sEmailId);
                    }
                }
                if (!string.IsNullOrEmpty(sPassword))
                {
                    sKey = cEnums.eSettingKey.Password.ToString();
                    if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                    {
                        oDictRetVal[sKey] = sPassword;
                    }
                    else
                    {
                        oDictRetVal.Add(sKey, sPassword);
                    }
                }
                sKey = cEnums.eSettingKey.AllMachineInfo.ToString();
                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                {
                    List<cUserMachines> lsUserMachines = null;
                    // Only an object[] value gets past the as cast below. Each item is cast to
                    // cUserMachines, and an item of another type throws, which is logged and stops
                    // the fill.
                    if ((oDictRetVal[sKey] is cUserMachines) || (oDictRetVal[sKey] is cUserMachines[]) || (oDictRetVal[sKey] is object[]))
                    {
                        object[] oObject = oDictRetVal[sKey] as object[];
                        if (oObject != null)
                        {
                            lsUserMachines = new System.Collections.Generic.List<cUserMachines>();
                            foreach (object oItem in oObject)
                            {
                                lsUserMachines.Add((cUserMachines)oItem);
                            }
                            // Picks the first machine whose umi equals the global machine id. With
                            // no match, ComputerName and ComputerType are left untouched.
                            var oMachine = lsUserMachines.FirstOrDefault(machine => machine.umi == cGlobalSettings.nUserMachineId);
                            if (oMachine != null)
                            {
                                sKey = cEnums.eSettingKey.ComputerName.ToString();
                                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                                {
                                    oDictRetVal[sKey] = oMachine.umn;
                                }
                                else
                                {
                                    oDictRetVal.Add(sKey, oMachine.umn);
                                }

                                sKey = cEnums.eSettingKey.ComputerType.ToString();
                                if (oDictRetVal.ContainsKey(sKey) && oDictRetVal[sKey] != null)
                                {
                                    oDictRetVal[sKey] = oMachine.umt;
                                }
                                else
                                {
                                    oDictRetVal.Add(sKey, oMachine.umt);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: SaveLoginDataInConfig ", oEx);

            }
        }

        #endregion

        /// <summary>
        /// Returns true only when both the transport and the reply's err field are SUCCESS. The
        /// access key, secret key, session token and expiry are kept in cGlobalSettings, while only
        /// the three keys are written to the settings database. The callback is passed straight to
        /// the REST client.
        /// </summary>
        public bool GetS3Credential(Action<bool> callbackInternetStatus)
        {
            bool bRetVal = true;
            cS3Crendentials oS3Creds = null;
            Dictionary<string, object> oDictRetVal = null;
            try
            {
                if (cGlobalSettings.oRbRestClient.GetTempS3Credentials(callbackInternetStatus, out oS3Creds) == cEnums.eErrorCodes.SUCCESS)
                {

                    // If the transport succeeds but returns a null credentials object, reading err
                    // throws, and the catch returns false.
                    if (oS3Creds.err == Convert.ToInt32(cEnums.eErrorCodes.SUCCESS))
                    {
                        cGlobalSettings.sAccessKey = oS3Creds.ack;
                        cGlobalSettings.sSecretKey = oS3Creds.sck;
                        cGlobalSettings.sSessionToken = oS3Creds.tok;
                        // The expiry date is kept only in memory, because the dictionary below
                        // holds just the three key values.
                        cGlobalSettings.AWSCredentialsExpirationDate = oS3Creds.exd;

                        oDictRetVal = new Dictionary<string, object>();

                        oDictRetVal.Add(cEnums.eSettingKey.AWSAccessKey.ToString(), oS3Creds.ack);
                        oDictRetVal.Add(cEnums.eSettingKey.AWSSecretKey.ToString(), oS3Creds.sck);
                        oDictRetVal.Add(cEnums.eSettingKey.AWSSessionToken.ToString(), oS3Creds.tok);
          
                        cGlobalSettings.oScanSettings.EditSettings(oDictRetVal);

                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
                else
                {
                    bRetVal = false;
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: GetS3Credential ", oEx);
                bRetVal = false;
            }
            finally
            {
                if (oS3Creds != null)
                    oS3Creds = null;
                if (oDictRetVal != null)
                {
                    oDictRetVal.Clear();
                    oDictRetVal = null;
                }

            }
            return bRetVal;
        }

        /// <summary>
        /// Fetches the user configuration for the current user id, or the one tied to an order when
        /// nOrderId is greater than 0. It converts four date keys, strips PlanDescription, and
        /// writes everything to settings. A SUCCESS transport with a null dictionary returns
        /// BAD_REQUEST, and any other transport code is returned unchanged.
        /// </summary>
        public cEnums.eErrorCodes GetUserConfig(long nOrderId = 0)
        {
            Dictionary<string, object> oDictRetVal = null;
            // The machine id sent is always 1, and so is the third argument, whatever the global
            // machine id is.
            int nMachineID = 1;
            string ekey = string.Empty;
            var eGetSettingsStatus = cEnums.eErrorCodes.CLIENT_FAILED;

            try
            {
                // For example, nOrderId 0 or -5 takes the plain GetUserConfig call, and 42 takes
                // the order variant.
                if (nOrderId > 0)
                    eGetSettingsStatus = cGlobalSettings.oRbRestClient.GetUserConfigOrderId(cGlobalSettings.nUserId, nMachineID, 1, nOrderId, out oDictRetVal);
                else
                    eGetSettingsStatus = cGlobalSettings.oRbRestClient.GetUserConfig(cGlobalSettings.nUserId, nMachineID, 1, out oDictRetVal);

                if (eGetSettingsStatus == cEnums.eErrorCodes.SUCCESS)
                {
                    if (oDictRetVal != null)
                    {
                        ekey = cEnums.eSettingKey.RegisterDate.ToString();
                        cGlobalSettings.SetDateInCollection(ref  oDictRetVal, cEnums.eSettingKey.RegisterDate.ToString());

                        cGlobalSettings.SetDateInCollection(ref  oDictRetVal, cEnums.eSettingKey.LastLoginDate.ToString());

                        cGlobalSettings.SetDateInCollection(ref  oDictRetVal, cEnums.eSettingKey.PurchaseDate.ToString());

                        cGlobalSettings.SetDateInCollection(ref  oDictRetVal, cEnums.eSettingKey.ConfigurationDate.ToString());

                        ekey = cEnums.eSettingKey.PlanDescription.ToString();
                        if (oDictRetVal.ContainsKey(ekey) && oDictRetVal[ekey] != null && !string.IsNullOrEmpty(oDictRetVal[ekey].ToString()))
                        {
                            oDictRetVal[ekey] = new string(oDictRetVal[ekey].ToString().Where(x => x != '\r' && x != '\n' && x != '\t').ToArray());
                        }

                        cGlobalSettings.oScanSettings.EditSettings(oDictRetVal);
                        // The finally block still runs after this return and clears the dictionary
                        // once EditSettings has been called with it.
                        return eGetSettingsStatus;
                    }
                    else
                    {
                        return cEnums.eErrorCodes.BAD_REQUEST;
                    }
                }
                return eGetSettingsStatus;

            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: GetUserConfig ", oEx);
                return cEnums.eErrorCodes.BAD_REQUEST;
            }
            finally
            {
                if (oDictRetVal != null)
                {
                    oDictRetVal.Clear();
                    oDictRetVal = null;
                }
            }
        }

        /// <summary>
        /// First phase of a backup. It registers the file set with the server and applies the
        /// per-file replies to the caller's upload list. The returned code is the transport code,
        /// or the server's err when the transport succeeded but the server did not. The finally
        /// block assigns the field back to the ref parameter, so the caller holds the list the
        /// handlers worked on.
        /// </summary>
        public cEnums.eErrorCodes AddFileSetForBackup(List<cFileCollection> lsFileCollection, long nTotalSize, ref List<cUploadFileInfo> lsUploadFileInfo, Action<bool> callbackInternetStatus)
        {

            cRetValCollection oRetVal = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.UNKNOWN_ERROR;
            // Must come before the REST call, because the handlers called from rtf and rtd read
            // and change this field.
            oLsUploadFileInfo = lsUploadFileInfo;
            try
            {
                eServerRetVal = cGlobalSettings.oRbRestClient.AddFileSetForBackup(cGlobalSettings.nUserMachineId, cGlobalSettings.nUserId, cGlobalSettings.G_STORAGE_ID, cGlobalSettings.G_BUCKET_ID, nTotalSize, lsFileCollection, callbackInternetStatus, out oRetVal);

                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                {
                    if (oRetVal.err == Convert.ToInt32(cEnums.eErrorCodes.SUCCESS))
                    {
                        if (oRetVal.rtf != null && oRetVal.rtf.Count > 0)
                        {
                            // Replies for whole files (rtf) are applied before replies for delta
                            // files (rtd). Both go through the same handler.
                            oRetVal.rtf.ForEach(OnFileReturnValue);
                        }
                        if (oRetVal.rtd != null && oRetVal.rtd.Count > 0)
                        {
                            oRetVal.rtd.ForEach(OnDeltaFileReturnValue);
                        }

                        // Passes the server's ser value and whether iev equals 1 on to the email
                        // delivery setting. It is called only on a full success.
                        cGlobalSettings.oScanSettings.SetEmailDelieveryStatus(oRetVal.ser, oRetVal.iev == 1);
                    }
                    else
                    {
                        // Server-side failures are written to the server request log, and the
                        // reply's err becomes the return code.
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(string.Format("received error err={0} retcode={1} ", cGlobalSettings.nUserMachineId, oRetVal.err), false);
                        eServerRetVal = (cEnums.eErrorCodes)oRetVal.err;
                        if (eServerRetVal == cEnums.eErrorCodes.USER_QUOTA_EXCEEDED && oRetVal.lmi != null)
                        {
                            // Null sizes and counts count as 0. For example, lmi entries with tfz
                            // 100, null and 50 give a UsedSpace of 150.
                            Int64 nUsedSpace = oRetVal.lmi.Sum(m => m.tfz ?? 0);
                            Int64 nTotalFiles = oRetVal.lmi.Sum(m => m.tfc ?? 0);
                            cGlobalSettings.oScanSettings.updateMachineSettings(oRetVal.lmi);
                            cGlobalSettings.oScanSettings.SetConfigurationValue(cEnums.eSettingKey.UsedSpace, nUsedSpace);
                            cGlobalSettings.oScanSettings.SetConfigurationValue(cEnums.eSettingKey.BackupFilesTotal, nTotalFiles);

                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: AddFileSetForBackup ", oEx);
            }
            finally {
                lsUploadFileInfo = oLsUploadFileInfo;
            }

            return eServerRetVal;
        }

        /// <summary>
        /// A file reply needs no handling of its own, so it uses the shared handler.
        /// </summary>
        private void OnFileReturnValue(cReturnValue oRetVal)
        {
            AfterAddFileBackupResposne(oRetVal);
        }

        /// <summary>
        /// A delta reply uses the same shared handler as a file reply.
        /// </summary>
        private void OnDeltaFileReturnValue(cReturnValue oRetVal)
        {
            AfterAddFileBackupResposne(oRetVal);
        }

        /// <summary>
        /// Applies one server reply to every upload entry whose FilePathHash equals the reply's
        /// crc. The err code picks the action: record the file id, switch the entry to delta
        /// upload, mark it as already uploaded or as failed, or drop it from the list. Exceptions
        /// are logged, so the remaining replies in the ForEach still run.
        /// </summary>
        private void AfterAddFileBackupResposne(cReturnValue oRetVal)
        {
            cEnums.eErrorCodes eExevutionRetVal = (cEnums.eErrorCodes)(oRetVal.err);
            try
            {
                switch (eExevutionRetVal)
                {
                    case cEnums.eErrorCodes.FILE_ALREADY_EXIST_BUT_NOT_COMMITTED:
                    case cEnums.eErrorCodes.FILE_DELTA_ALREADY_EXIST_BUT_NOT_COMMITTED:
                    case cEnums.eErrorCodes.SUCCESS:
                        oLsUploadFileInfo.ForEach((cUploadFileInfo oUploadInfo) =>
                        {
                            // A null or zero crc matches nothing, and every entry with the same
                            // hash is updated, not just the first. The server's rtv becomes the
                            // entry's nFileId, which CommitAddFileSetBackup may then need.
                            if (oRetVal.crc != null && oRetVal.crc != 0 && oUploadInfo.FilePathHash == oRetVal.crc)
                            {
                                oUploadInfo.nFileId = oRetVal.rtv;
                                oUploadInfo.oServerRetVal = eExevutionRetVal;
                            }
                        });
                        break;
                    case cEnums.eErrorCodes.FILE_ALREADY_EXIST_ADD_DELTA:
                        oLsUploadFileInfo.ForEach((cUploadFileInfo oUploadInfo) =>
                        {
                            if (oRetVal.crc != null && oRetVal.crc != 0 && oUploadInfo.FilePathHash == oRetVal.crc)
                            {
                                // Only the status changes to DeltaFile, and bUploadSucess and the
                                // file id are left as they were.
                                oUploadInfo.UploadFileStaus = eUploadFileStaus.DeltaFile;
                            }
                        });
                        break;
                    case cEnums.eErrorCodes.FILE_ALREADY_EXIST_BUT_DELETED:
                    case cEnums.eErrorCodes.FILE_ALREADY_COMMITED_OR_NOT_EXISTS:
                    case cEnums.eErrorCodes.FILE_ALREADY_EXIST:
                    case cEnums.eErrorCodes.FILE_DELTA_ALREADY_EXIST:
                        oLsUploadFileInfo.ForEach((cUploadFileInfo oUploadInfo) =>
                        {
                            if (oRetVal.crc != null && oRetVal.crc != 0 && oUploadInfo.FilePathHash == oRetVal.crc)
                            {
                                // For example, a reply with crc 123 and FILE_ALREADY_EXIST marks
                                // the entry with hash 123 as uploaded and as an existing record,
                                // with no file id set.
                                oUploadInfo.bUploadSucess = true;
                                oUploadInfo.ExistingRecord = true;
                                oUploadInfo.oServerRetVal = eExevutionRetVal;
                            }
                        });
                        break;
                    case cEnums.eErrorCodes.FILE_EXISTS_REF_COPIED:
                        oLsUploadFileInfo.ForEach((cUploadFileInfo oUploadInfo) =>
                        {
                            if (oRetVal.crc != null && oRetVal.crc != 0 && oUploadInfo.FilePathHash == oRetVal.crc)
                            {
                                // The file is counted as uploaded, but unlike the previous case
                                // ExistingRecord is not set.
                                oUploadInfo.bUploadSucess = true;
                                oUploadInfo.oServerRetVal = eExevutionRetVal;
                            }
                        });
                        break;

                    case cEnums.eErrorCodes.ORGINAL_FILE_NOT_FOUND:
                    case cEnums.eErrorCodes.DONOT_ADD_DELTA_ORG_FILE_IS_DELETED:
                    case cEnums.eErrorCodes.DONOT_ADD_DELTA_ORG_FILE_BCKUP_IN_PROC:
                    case cEnums.eErrorCodes.INVALID_STORAGE_PROVIDER:
                    case cEnums.eErrorCodes.INVALID_BUCKET:
                        oLsUploadFileInfo.ForEach((cUploadFileInfo oUploadInfo) =>
                        {
                            if (oRetVal.crc != null && oRetVal.crc != 0 && oUploadInfo.FilePathHash == oRetVal.crc)
                            {
                                // These codes leave the entry in the list, marked failed, with the
                                // server code stored on it.
                                oUploadInfo.bUploadSucess = false;
                                oUploadInfo.oServerRetVal = eExevutionRetVal;
                            }
                        });
                        break;
                    case cEnums.eErrorCodes.USER_QUOTA_EXCEEDED:
                    case cEnums.eErrorCodes.BAD_REQUEST:
                    default:
                        // Quota, bad-request and any unlisted code remove the matching entries, so
                        // they are not uploaded. This removal has no null or zero check on crc,
                        // unlike the other branches.
                        oLsUploadFileInfo.RemoveAll(u => u.FilePathHash == oRetVal.crc);
                        cGlobalSettings.oLogger.WriteLogVerbose("Error:AfterAddFileBackupResposne - File can not be added. New error received form server ecc : " + eExevutionRetVal,false);
                        break;
                }

            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: AfterAddFileBackupResposne ", oEx);
            }
        }

        /// <summary>
        /// Second phase for whole files. It commits the listed items and returns the reply's err
        /// when the transport succeeded but the server did not. A null reply gives NOT_FOUND, and
        /// an exception leaves whatever code was last assigned, CLIENT_FAILED if the call never
        /// returned.
        /// </summary>
        public cEnums.eErrorCodes CommitAddFileSetBackup(List<cSmartItem> lsCommitFileId, Action<bool> callbackInternetStatus)
        {
            cReturnValue oRetVal = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.CLIENT_FAILED;

            try
            {
                eServerRetVal = cGlobalSettings.oRbRestClient.CommitAddFileSetBackup(cGlobalSettings.nUserMachineId, cGlobalSettings.nUserId, lsCommitFileId, callbackInternetStatus, out oRetVal);

                // Logs the reply's err before any check, writing "null" when no reply object came
                // back.
                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ending server call commit, retcode=" + (oRetVal != null ? oRetVal.err.ToString() : "null"), false);

                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                {
                    if (oRetVal != null)
                    {
                        if (oRetVal.err != Convert.ToInt32(cEnums.eErrorCodes.SUCCESS))
                        {
                            eServerRetVal = (cEnums.eErrorCodes)oRetVal.err;
                        }
                    }
                    else
                    {
                        eServerRetVal = cEnums.eErrorCodes.NOT_FOUND;
                        cGlobalSettings.oLogger.WriteLogVerbose("Error: Response is null", false);
                    }
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: CommitAddFileSetBackup ", oEx);
            }
            finally
            {
                if (oRetVal != null)
                    oRetVal = null;
            }
            return eServerRetVal;
        }

        /// <summary>
        /// Same flow as CommitAddFileSetBackup, but for delta files and without the request-log
        /// line.
        /// </summary>
        public cEnums.eErrorCodes CommitAddDeltaFileSetBackup(List<cSmartItem> lsCommitFileId, Action<bool> callbackInternetStatus)
        {
            cReturnValue oRetVal = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.CLIENT_FAILED;

            try
            {
                eServerRetVal = cGlobalSettings.oRbRestClient.CommitAddDeltaFileSetBackup(cGlobalSettings.nUserMachineId, cGlobalSettings.nUserId, lsCommitFileId, callbackInternetStatus, out oRetVal);

                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS)
                {
                    if (oRetVal != null)
                    {
                        if (oRetVal.err != Convert.ToInt32(cEnums.eErrorCodes.SUCCESS))
                        {
                            eServerRetVal = (cEnums.eErrorCodes)oRetVal.err;
                        }
                    }
                    else
                    {
                        eServerRetVal = cEnums.eErrorCodes.NOT_FOUND;
                        cGlobalSettings.oLogger.WriteLogVerbose("Error: Response is null", false);
                    }
                }
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("Error: CommitAddDeltaFileSetBackup ", oEx);
            }
            finally
            {
                if (oRetVal != null)
                    oRetVal = null;
            }
            return eServerRetVal;
        }
        /// <summary>
        /// Sends only the machine type (mct) and name (mcn) for the current machine id. When the
        /// transport succeeds but the reply's err does not, that err is returned. An exception
        /// leaves the code as it was, BAD_REQUEST if the call never returned.
        /// </summary>
        public cEnums.eErrorCodes UpdateMachineInfo(short nMachineType, string sMachineName)
        {
            cReturnValue oRetVal = null;
            cUserDetail oUserDetail = null;
            cEnums.eErrorCodes eServerRetVal = cEnums.eErrorCodes.BAD_REQUEST;
            try
            {
                oUserDetail = new cUserDetail
                {
                    mct = nMachineType,
                    mcn = sMachineName
                };

                eServerRetVal = cGlobalSettings.oRbRestClient.UpdateMachineInfo(cGlobalSettings.nUserMachineId, oUserDetail, out  oRetVal);

                // The reply's err is checked only after a transport success, so a failed transport
                // code is returned unchanged.
                if (eServerRetVal == cEnums.eErrorCodes.SUCCESS && (oRetVal.err != Convert.ToInt32(cEnums.eErrorCodes.SUCCESS)))
                {
                    eServerRetVal = (cEnums.eErrorCodes)oRetVal.err;
                }
            }
            catch (Exception oEx)
            {

                cGlobalSettings.oLogger.WriteLogException("Error: UpdateComputerName ", oEx);
            }
            finally
            {
                if (oRetVal != null)
                    oRetVal = null;
                if (oUserDetail != null)
                    oUserDetail = null;
            }
            return eServerRetVal;
        }       
     }
}
