/*
 * Stores and retrieves the current login user id as a decimal string under one key of an INI file
 * whose path, section and key come from cGlobalSettings, using cReadINI for the file access.
 * Reading turns the stored text back into an int and returns -1 when nothing usable is found.
 * Writing also copies the id into a DWORD registry value. Both methods log exceptions rather than
 * throwing them.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// cLoginUser class...
    /// </summary>
    public class cLoginUser
    {
        /// <summary>
        /// Method to get logged in user id
        /// </summary>
        /// <returns>Returns int (current logged in User Id)</returns>
        public static int GetCurrentLoginUserId()
        {
            string _sCurrentLoginUserId = string.Empty;
            // Stays -1 when the key is empty or missing, or when parsing throws; for example "abc"
            // makes Convert.ToInt32 throw, the catch logs it and -1 is returned.
            int _nUserId = -1;
            cReadINI _oReadINI = null;

            try
            {
                _oReadINI = new cReadINI();
                _oReadINI.FileName = cGlobalSettings.sLoginINIFilePath;

                // GetValue starts the out value as an empty string, so a missing key leaves it
                // empty and skips the parse.
                _oReadINI.GetValue(cGlobalSettings.sSection, cGlobalSettings.sLoginKey, out _sCurrentLoginUserId);

                if (!string.IsNullOrEmpty(_sCurrentLoginUserId))
                {
                    // Text "42" becomes 42.
                    _nUserId = System.Convert.ToInt32(_sCurrentLoginUserId);
                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("Current Login User ID: {0}", _nUserId), false);
                }
            }
            catch (System.Exception _oException)
            {
                cGlobalSettings.oLogger.WriteLogException("cLoginUser::GetCurrentLoginUserId", _oException);
            }
            finally
            {
                if (_oReadINI != null) { _oReadINI = null; }
            }

            return _nUserId;
        }// End of GetCurrentLoginUserId method.

        /// <summary>
        /// Method to SetCurrentLoginUserId
        /// </summary>
        /// <param name="nCurrentLoginUserId"></param>
        /// <returns></returns>
        public static bool SetCurrentLoginUserId(int nCurrentLoginUserId)
        {
            bool _bIsSuccess = false;
            cReadINI _oReadINI = null;

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("cLoginUser::SetCurrentLoginUserId Entered...", false);

                _oReadINI = new cReadINI();
                _oReadINI.FileName = cGlobalSettings.sLoginINIFilePath;

                _oReadINI.SetValue(cGlobalSettings.sSection, cGlobalSettings.sLoginKey, nCurrentLoginUserId.ToString());

                // This is set before the registry write, so if that write throws, the catch resets
                // the result to false.
                _bIsSuccess = true;

                // The registry copy stores the id as a number, while the INI file keeps its
                // decimal text.
                cGlobalSettings.SetCommonAppDataRootRegistryValue("LoginKey", nCurrentLoginUserId, RegistryValueKind.DWord);

                cGlobalSettings.oLogger.WriteLogVerbose("cLoginUser::SetCurrentLoginUserId Exiting...", false);
            }
            catch (System.Exception _oException)
            {
                _bIsSuccess = false;
                cGlobalSettings.oLogger.WriteLogException("cLoginUser::SetCurrentLoginUserId", _oException);
            }
            finally
            {
                if (_oReadINI != null) { _oReadINI = null; }
            }

            return _bIsSuccess;
        }// End of SetCurrentLoginUserId method.
    }// End of cLoginUser class.
}// End of QuareRel.Engine.Settings namespace.
