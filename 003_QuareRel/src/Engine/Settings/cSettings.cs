/*
 * Loads the signed-in user's stored settings into shared global state. InitLoginDetails resolves
 * the current user and finds that user's settings database. It then reads the key-value
 * collection, copies the recognised keys into cGlobalSettings, builds scanner rules and loads the
 * UI setting groups through oRegSettings, and on exit it may request sign-out through an event or
 * a window message. GetSettingsFromDB rereads only the four credential keys and needs all of them,
 * while FetchSettingKeyFromCollection applies the shared rule that a key counts only when it is
 * present, non-null and non-empty as text. The silent-scan flag from oRegSettings relaxes the
 * checks that otherwise stop loading when there is no user or no database.
 */
using QuareRel.Engine.Scanner;
using QuareRel.RightBackupClient;
using System;
using System.Collections.Generic;
using System.IO;

namespace QuareRel.Engine.Settings
{
    public static class cSettings
    {
        /// <summary>
        /// Raised only from the finally block of InitLoginDetails, in a non-interactive process, to
        /// request sign-out. With no subscriber nothing happens.
        /// </summary>
        public static event delSignOutResponse evtSignOutResponse;

        /// <summary>
        /// Fills the user ID, access key, secret key and session token in that order and returns
        /// true only if all four are found. The first missing or empty key ends the chain with
        /// false, but globals assigned before it keep their new values. A non-numeric UserID makes
        /// Convert.ToInt32 throw; the exception is logged and the method returns false.
        /// </summary>
        public static bool GetSettingsFromDB()
        {
            Dictionary<string, object> strs = null;
            string empty = string.Empty;
            bool flag;
            try
            {
                cGlobalSettings.oScanSettings.GetSettings(out strs);
                object empty1 = null;
                // One variable is reused for every lookup. FetchSettingKeyFromCollection leaves it
                // untouched when it fails, and the false branches never read it.
                if (!cSettings.FetchSettingKeyFromCollection(strs, cEnums.eSettingKey.UserID, ref empty1))
                {
                    flag = false;
                }
                else
                {
                    cGlobalSettings.nUserId = Convert.ToInt32(empty1);
                    if (!cSettings.FetchSettingKeyFromCollection(strs, cEnums.eSettingKey.AWSAccessKey, ref empty1))
                    {
                        flag = false;
                    }
                    else
                    {
                        cGlobalSettings.sAccessKey = Convert.ToString(empty1);
                        if (!cSettings.FetchSettingKeyFromCollection(strs, cEnums.eSettingKey.AWSSecretKey, ref empty1))
                        {
                            flag = false;
                        }
                        else
                        {
                            // The secret key is stored encrypted and is decrypted with a fixed key
                            // before it is kept. The other three values are kept as read.
                            cGlobalSettings.sSecretKey = EncryptDecryptQueryString.Decrypt(Convert.ToString(empty1), "<DECRYPTION_KEY>");
                            if (!cSettings.FetchSettingKeyFromCollection(strs, cEnums.eSettingKey.AWSSessionToken, ref empty1))
                            {
                                flag = false;
                            }
                            else
                            {
                                cGlobalSettings.sSessionToken = Convert.ToString(empty1);
                                flag = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("cSettings::GetSettingsFromDB", exception);
                flag = false;
            }
            finally
            {
                // Runs on success, failure and exception alike, so the collection that was read is
                // emptied on every exit path.
                if (strs != null)
                {
                    strs.Clear();
                    strs = null;
                }
            }
            return flag;
        }

        /// <summary>
        /// Looks the key up by the enum member's name; for example, eSettingKey.UserID is looked up
        /// as "UserID". It returns false when the key is missing, its value is null or its text
        /// form is empty, and in that case value is left unchanged. A null collection makes
        /// ContainsKey throw.
        /// </summary>
        public static bool FetchSettingKeyFromCollection(Dictionary<string, object> oRetSettings, cEnums.eSettingKey key, ref object value)
        {
            bool flag;
            string str = key.ToString();
            if (oRetSettings.ContainsKey(str) && oRetSettings[str] != null)
            {
                if (string.IsNullOrEmpty(oRetSettings[str].ToString()))
                {
                    flag = false;
                }
                else
                {
                    value = oRetSettings[str];
                    flag = true;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Calls the other overload and then clears the collection it returned, so callers get only
        /// the bool result and the globals it filled.
        /// </summary>
        public static bool InitLoginDetails(bool bIsSignOutIfValidUserNotLoggedIn)
        {
            bool flag;
            Dictionary<string, object> strs = null;
            try
            {
                strs = new Dictionary<string, object>();
                flag = cSettings.InitLoginDetails(bIsSignOutIfValidUserNotLoggedIn, out strs);
            }
            finally
            {
                if (strs != null)
                {
                    strs.Clear();
                    strs = null;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns true only when all four of these hold: there is a user or silent scan is on, the
        /// database exists or silent scan is on, the settings read succeeds, and the scanner rules
        /// initialise.
        /// </summary>
        public static bool InitLoginDetails(bool bIsSignOutIfValidUserNotLoggedIn, out Dictionary<string, object> oRetSettings)
        {
            string empty;
            cLoginUser oLoginUser = null;
            oRetSettings = null;
            empty = string.Empty;
            bool flag;
            try
            {
                cGlobalSettings.nUserMachineId = cLoginUser.GetCurrentLoginUserId();
                // Mirrors the machine user ID into the second global settings class so both hold
                // the same value.
                PhotoOrganizerCore.cGlobalSettings.nUserMachineId = cGlobalSettings.nUserMachineId;
                // With no logged-in user (an ID of zero or below), loading stops unless silent
                // scan is on. Scanner rules are set to null, so rules built for an earlier login
                // are dropped.
                if (cGlobalSettings.nUserMachineId <= 0 && !cGlobalSettings.oRegSettings.GetSilentScan())
                {
                    cGlobalSettings.scannerRules = null;
                    flag = false;
                    return flag;
                }
                // Both path setters run before the existence check below, and they run in silent
                // scan mode as well.
                cGlobalSettings.SetUserDBPath();
                cGlobalSettings.SetUserTempPath();
                if (!File.Exists(cGlobalSettings.GetUserSettingDBPath()) && !cGlobalSettings.oRegSettings.GetSilentScan())
                {
                    flag = false;
                    return flag;
                }
                // In silent scan mode the database is initialised here, because the check above
                // does not stop loading when the file is missing in that mode.
                if (cGlobalSettings.oRegSettings.GetSilentScan())
                {
                    cGlobalSettings.oScanSettings.InitializeSettingsDatabase();
                }
                cGlobalSettings.oScanSettings.CreateSettingsDatabaseConnection();
                // From here on every key is optional: a missing, null or empty value leaves the
                // matching global as it was, unlike GetSettingsFromDB, where any missing
                // credential means failure.
                bool flag1 = cGlobalSettings.oScanSettings.GetSettings(out oRetSettings);
                if (flag1)
                {
                    empty = cEnums.eSettingKey.UserID.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            // Convert.ToInt32 throws on non-numeric text. The catch then returns
                            // false with the later keys unread, and globals assigned before this
                            // point stay set.
                            cGlobalSettings.nUserId = Convert.ToInt32(oRetSettings[empty]);
                        }
                    }
                    empty = cEnums.eSettingKey.AWSAccessKey.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.sAccessKey = oRetSettings[empty].ToString();
                        }
                    }
                    empty = cEnums.eSettingKey.AWSSecretKey.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.sSecretKey = EncryptDecryptQueryString.Decrypt(oRetSettings[empty].ToString(), "<DECRYPTION_KEY>");
                        }
                    }
                    empty = cEnums.eSettingKey.AWSSessionToken.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.sSessionToken = oRetSettings[empty].ToString();
                        }
                    }
                    empty = cEnums.eSettingKey.LastBackupTime.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.oScanSettings.LastBackupTime = cGlobalSettings.GetDateTimeInGlobalFormat(oRetSettings[empty].ToString(), false, true);
                        }
                    }
                    empty = cEnums.eSettingKey.BackupUserMaxFileSize.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            // TryParse is used for this number, so unparsable text such as "abc"
                            // is ignored silently and the previous limit stays. UserID, by
                            // contrast, throws on bad text.
                            long num = (long)0;
                            if (long.TryParse(oRetSettings[empty].ToString(), out num))
                            {
                                cGlobalSettings.nUploadFileSizeLimitForTrial = num;
                            }
                        }
                    }
                    empty = cEnums.eSettingKey.AWSRetryUrl.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.HostToVerifyAWSRunningStatus = oRetSettings[empty].ToString();
                        }
                    }
                    empty = cEnums.eSettingKey.WebserverRetryUrl.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.HostToVerifyWEBSERVERRunningStatus = oRetSettings[empty].ToString();
                        }
                    }
                    empty = cEnums.eSettingKey.ServerRetryNo.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            int num1 = 0;
                            // Parsed the same tolerant way: text that is not an int leaves the
                            // previous retry count unchanged.
                            if (int.TryParse(oRetSettings[empty].ToString(), out num1))
                            {
                                cGlobalSettings.FAILED_SERVER_CALL_TO_USE_EXTENDED_PERIOD = num1;
                            }
                        }
                    }
                    empty = cEnums.eSettingKey.BucketName.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.sBucketName = oRetSettings[empty].ToString();
                        }
                    }
                    empty = cEnums.eSettingKey.EmailVerified.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            // If the stored value is text, only "true" or "false" in any case
                            // converts. Other text such as "1" throws and ends loading through the
                            // catch.
                            cGlobalSettings.nEmailVerified = Convert.ToBoolean(oRetSettings[empty]);
                        }
                    }
                    empty = cEnums.eSettingKey.EmailSentStatus.ToString();
                    if (oRetSettings.ContainsKey(empty) && oRetSettings[empty] != null)
                    {
                        if (!string.IsNullOrEmpty(oRetSettings[empty].ToString()))
                        {
                            cGlobalSettings.nEmailStatusID = Convert.ToInt32(oRetSettings[empty]);
                        }
                    }
                }
                else
                {
                    flag = false;
                    return flag;
                }
                // Scanner rules are rebuilt on every successful read. If Init fails the method
                // returns false, but the new instance stays assigned.
                cGlobalSettings.scannerRules = new PhotoOrganizer.ScannerRules();
                if (!cGlobalSettings.scannerRules.Init())
                {
                    flag = false;
                }
                else
                {
                    // GetUISettings logs its own failures, and its result is ignored here, so true
                    // is returned even if a UI settings group failed to load.
                    cSettings.GetUISettings();
                    flag = true;
                }
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("cSettings::InitLoginDetails", exception);
                flag = false;
                return flag;
            }
            finally
            {
                if (oLoginUser != null)
                {
                    oLoginUser = null;
                }
                // This block runs on every exit, including the early returns and the catch.
                // Sign-out is requested only when silent scan is off, the caller passed true, and
                // there is no user or no settings database. For example, a caller passing true
                // with a machine ID of 0 gets false back and a sign-out request.
                if (!cGlobalSettings.oRegSettings.GetSilentScan() & bIsSignOutIfValidUserNotLoggedIn)
                {
                    if (cGlobalSettings.nUserMachineId <= 0 || !File.Exists(cGlobalSettings.GetUserSettingDBPath()))
                    {
                        // A non-interactive process raises the event. An interactive one posts
                        // WM_CALLSIGNOUT to the broadcast window handle, 65535 (HWND_BROADCAST),
                        // which reaches every top-level window.
                        if (!Environment.UserInteractive)
                        {
                            if (cSettings.evtSignOutResponse != null)
                            {
                                cSettings.evtSignOutResponse();
                            }
                        }
                        else
                        {
                            cWin32APIs.PostMessage(new IntPtr(65535), cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Measures the days since LastLoginDate and compares them with nRetryUserLoginDays. The
        /// stored value may be either a file-time number or date text. It returns false only when
        /// the key is present but empty or an exception occurs. A missing key leaves num at 0, so
        /// file time zero makes the elapsed count very large.
        /// </summary>
        private static bool IsValidLogin(Dictionary<string, object> oSettings)
        {
            long num = (long)0;
            string empty = string.Empty;
            string str = string.Empty;
            string empty1 = string.Empty;
            bool flag;
            try
            {
                empty = cEnums.eSettingKey.LastLoginDate.ToString();
                if (oSettings.ContainsKey(empty) && oSettings[empty] != null)
                {
                    if (string.IsNullOrEmpty(oSettings[empty].ToString()))
                    {
                        flag = false;
                        return flag;
                    }
                    else if (!long.TryParse(oSettings[empty].ToString(), out num))
                    {
                        // Text that is not a number is parsed as a date and turned into a UTC file
                        // time, so both stored forms end up on one scale. Unparsable text throws,
                        // and the catch logs it and returns false.
                        num = Convert.ToDateTime(oSettings[empty]).ToFileTimeUtc();
                    }
                }
                DateTime dateTime = DateTime.FromFileTime(num);
                DateTime utcNow = DateTime.UtcNow;
                // The cast truncates, so 6.9 days counts as 6, and the threshold is reached only
                // after whole days.
                if ((int)utcNow.Subtract(dateTime).TotalDays >= cGlobalSettings.nRetryUserLoginDays)
                {
                    empty = cEnums.eSettingKey.Email.ToString();
                    if (oSettings.ContainsKey(empty) && oSettings[empty] != null)
                    {
                        oSettings[empty].ToString();
                    }
                    empty = cEnums.eSettingKey.Password.ToString();
                    if (oSettings.ContainsKey(empty) && oSettings[empty] != null)
                    {
                        oSettings[empty].ToString();
                    }
                }
                flag = true;
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("cSettings::IsValidLogin", exception);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Loads five setting groups through oRegSettings in a fixed order. An exception stops at
        /// that group, so later groups keep their previous values, and the method logs it and
        /// returns false.
        /// </summary>
        public static bool GetUISettings()
        {
            bool flag;
            try
            {
                cGlobalSettings.oRegSettings.LoadRestoreNotifySettings();
                cGlobalSettings.oRegSettings.LoadSchduleSettings();
                cGlobalSettings.oRegSettings.LoadMultiLocNotifySettings();
                cGlobalSettings.oRegSettings.LoadGeneralSettings();
                cGlobalSettings.oRegSettings.LoadExclusionSettings();
                flag = true;
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("cSettings::GetUISettings", exception);
                flag = false;
            }
            return flag;
        }
    }
}
