using System;
using System.Collections.Concurrent;
using PhotoOrganizer;
using QuareRel;
using QuareRel.Engine;
using QuareRel.Engine.Server;

namespace PhotoOrganizerCore
{
    /// <summary>
    /// The backup engine's objects in the settings holder: settings, server and transfer clients,
    /// the backup queue, and the timers that wait for internet and the server. They stand in a
    /// file of their own, so the rest of the holder builds without the backup engine.
    /// </summary>
    public partial class cGlobalSettings
    {
        #region Engine objects
        private static QuareRel.Engine.Settings.cScanSettings _oScanSettings = null;
        private static bool _bMakingScanSettings = false;
        private static cServer _oServer = null;
        private static cRbRestClient _oRbRestClient = null;

        public static cSerializer oSerializer = new cSerializer();
        public static FileProcessLogger fileProcessLogger = null;
        // The backup engine's registry settings; the photo side keeps PhotoOrganizer.cRegistrySettings in cGlobal.
        public static QuareRel.Engine.cRegistrySettings oRegSettings = new QuareRel.Engine.cRegistrySettings();

        /// <summary>
        /// Each object below is made on first use, so none of them is built while this class is
        /// set up.
        /// </summary>
        public static QuareRel.Engine.Settings.cScanSettings oScanSettings
        {
            get
            {
                // The settings' constructor saves its defaults, and the save reads the settings here
                // again: that read gets null (the save fails and is logged) rather than making
                // another settings object, and another, until the stack runs out.
                if (_oScanSettings == null && !_bMakingScanSettings)
                {
                    _bMakingScanSettings = true;
                    try { _oScanSettings = new QuareRel.Engine.Settings.cScanSettings(); }
                    finally { _bMakingScanSettings = false; }
                }
                return _oScanSettings;
            }
        }

        public static cServer oServer
        {
            get
            {
                if (_oServer == null)
                    _oServer = new cServer();
                return _oServer;
            }
        }

        public static cRbRestClient oRbRestClient
        {
            get
            {
                if (_oRbRestClient == null)
                    _oRbRestClient = new cRbRestClient();
                return _oRbRestClient;
            }
        }


        public static BlockingCollection<cBackupQueueDataItem> BackupQueueData = new BlockingCollection<cBackupQueueDataItem>();
        public static QuareRel.RightBackupClient.cEnums.RUN_MODE runMode = QuareRel.RightBackupClient.cEnums.RUN_MODE.SQL_SERVER_ALWAYS_CONNECTED;
        #endregion

        #region Timers
        public static cTimer InternetCheckTimer = new cTimer("InternetCheckTimer");
        public static cTimer Timer_ConnectToServiceForGet = null;
        public static cTimer Timer_ConnectToServiceForPost = null;
        public static cInternetConnection InternetConnection = new cInternetConnection();

        /// <summary>
        /// Stops the work reached from here: the running cancellation token and the waits for
        /// internet and for the server. Loops of scan, backup and restore stop on their own flags.
        /// </summary>
        public static void StopAll()
        {
            try
            {
                if (cancellationTokenSource != null)
                    cancellationTokenSource.Cancel();
                if (InternetConnection != null)
                    InternetConnection.Stop();
                if (Timer_ConnectToServiceForGet != null)
                    Timer_ConnectToServiceForGet.Stop();
                if (Timer_ConnectToServiceForPost != null)
                    Timer_ConnectToServiceForPost.Stop();
            }
            catch (Exception ex)
            {
                oLogger?.WriteLogException("StopAll : ", ex, false);
            }
        }
        #endregion

        #region Helpers of the backup engine
        public static string GetDriveLetter(string drive)
        {
            return FileFunctions.GetDriveLetter(drive);
        }

        public static bool CheckIfSignOutRequired(QuareRel.RightBackupClient.cEnums.eErrorCodes eErrorCode)
        {
            return eErrorCode == QuareRel.RightBackupClient.cEnums.eErrorCodes.UNAUTHORIZED
                || eErrorCode == QuareRel.RightBackupClient.cEnums.eErrorCodes.SERVICE_UNAUTHORIZED
                || eErrorCode == QuareRel.RightBackupClient.cEnums.eErrorCodes.LOGIN_DETAIL_NOT_AVAILABLE;
        }

        /// <summary>
        /// Reloads the registration state that cRegistrySettings stored in the per-user store.
        /// </summary>
        public static void SetRegistrationProperties()
        {
            cRegDetails.Key = Convert.ToString(GetUserAppDataRegistryValue(QuareRel.Engine.cRegistrySettings.REGSTR_KEY, string.Empty));
            cRegDetails.IsExpired = Convert.ToInt32(GetUserAppDataRegistryValue(QuareRel.Engine.cRegistrySettings.REGSTR_EXPIRED, 1)) == 1;
            cRegDetails.IsRegistered = Convert.ToInt32(GetUserAppDataRegistryValue(QuareRel.Engine.cRegistrySettings.REGSTR_REGVER, 0)) == 1;
        }
        #endregion
    }
}
