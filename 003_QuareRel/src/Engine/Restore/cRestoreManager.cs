using System;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Backup;
using IPCCommunication;
using System.Timers;
using Amazon.S3.Model;
using System.ServiceModel.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using QuareRel.RightBackupClient;
 


namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        #region Class Members

        List<RestoreItem> mcollRestoreFiles;
        public System.Timers.Timer oTimerPreventSystemPowerEventSleep;

        long lonTotalRestoredFilesFound  = 0;

        long lonTotalRestoreSizeFound = 0;

        long lonOverAllProgress = 0;

        long TotalRestoreSize
        {
            get { return lonTotalRestoreSizeFound; }
            set { lonTotalRestoreSizeFound = value; }
        }
        
        cAmazonS3Wrapper oS3Wraper;

        cFileHashAlgorithm oHashAlg;

        //will help to upload the progress to the backup server
        private delRestoreProgress evtRestoreProgressHandle;        

        //key=filepath,value=hashdata
        //this is the collection of hashdata files that we have to download first
        //we will read the files in the offline engine and will have all files and hashes in this collection so that we dont have to download them agian and again
        public Dictionary<string, string> DownloadedHashFilePathCollection;

        //this collection will have the user directories which were restored lastly so as to be just reverted back to original folder later
        public List<QuareRel.RightBackupClient.cUserDir> RestoredUserDirs;
        #endregion
        public uint nSummaryId;

        /// <summary>
        /// These are shared by every instance. Random is not thread-safe, so use it only while
        /// holding oSyncLock.
        /// </summary>
        private static readonly Random oRandom = new Random();
        private static readonly object oSyncLock = new object();

        public event delRestoreProgress evtRestoreProgress
        {
            add { evtRestoreProgressHandle += value; }
            remove { evtRestoreProgressHandle -= value; }
        }
        #region Constructor
        public cRestoreManager()
        {
            DownloadedHashFilePathCollection = new Dictionary<string, string>();
            
            //Steps:
            //Get all files and folders in the backed up source
            //Create the dir structure for the restore at specified RestoreFrom directory           

            oHashAlg = new cFileHashAlgorithm();

            // Building a manager replaces the shared restore report logger in cGlobalSettings, so
            // the most recently created instance decides where restore report lines go.
            QuareRel.Engine.Settings.cGlobalSettings.oRestoreReportLogger = new 
                MyLogger.cLogger(QuareRel.Engine.Settings.cGlobalSettings.GetUserRestoreReportLogPath(),
                                                                                        QuareRel.Engine.Settings.cGlobalSettings.RestoreReportLogFileName, 
                                                                                        cUtility.LogNameSpace(cEnums.eRb_Components.RestoreManager));

            //this should be there becoz if we restart an existing interupted restore operation mcollRestoreFiles will have some records in it so no point holding those records in this instance variable
            mcollRestoreFiles = new List<RestoreItem>();
            RestoredUserDirs  = new List<QuareRel.RightBackupClient.cUserDir>();

            //Timer for continously keeping system up awake when restore is running
            oTimerPreventSystemPowerEventSleep = new System.Timers.Timer();
            // Elapsed runs on a thread-pool thread, so TimerPreventSystemPowerEventSleep must not
            // touch state that belongs to the UI thread.
            oTimerPreventSystemPowerEventSleep.Elapsed += new System.Timers.ElapsedEventHandler(TimerPreventSystemPowerEventSleep);
            //100 ms interval
            oTimerPreventSystemPowerEventSleep.Interval = 100;
            // The timer starts as soon as the manager is built, not when a restore begins. The
            // sleep-prevention call then runs every 100 ms for as long as the timer stays enabled.
            oTimerPreventSystemPowerEventSleep.Enabled = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Keeps the system from going to sleep while a restore is running.
        /// Called on every tick of oTimerPreventSystemPowerEventSleep.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TimerPreventSystemPowerEventSleep(object sender, System.Timers.ElapsedEventArgs e)
        {
            NativeMethods.PreventSystemPowerEventSleep();
        }
        #endregion
        #region Private Methods
        private void SendProgressEventToUI(eProgressType oProgressType)
        {
            // Plain progress notices go out as SUCCESS with overall progress at 100.
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.SUCCESS);
        }
        private void SendProgressEventToUI(stCompleteProgress e)
        {
            // The summary id is stamped here on every event, so callers building a
            // stCompleteProgress never need to set it themselves.
            e.nSummaryId = nSummaryId;
            // With no subscribers the event is dropped. The handle is read twice, so an
            // unsubscribe from another thread between the check and the call could leave it null.
            if (evtRestoreProgressHandle != null)
                evtRestoreProgressHandle(this, e);
        }

        private void SendProgressEventToUI(eProgressType oProgressType, string _sCurrentFileName)
        {
            // Here OverallProgress carries the running lonOverAllProgress, unlike the error
            // overload. TotalFiles is filled from TotalRestoreSize, which holds the total size,
            // not a file count.
            stCompleteProgress oProgress = new stCompleteProgress {
                sCurrentFileName = _sCurrentFileName,
                OverallProgress = lonOverAllProgress,
                TotalFiles = TotalRestoreSize,
                FilesUploadedDownloaded = lonTotalRestoredFilesFound,
                oProgressType = QuareRel.Engine.Settings.cGlobalSettings.bIsRestoreStop ? eProgressType.ProgressStop : oProgressType
            };

            SendProgressEventToUI(oProgress); 
        }

        private void SendProgressEventToUI(eProgressType oProgressType, cEnums.eErrorCodes oProgressError)
        {
            stCompleteProgress oProgress = new stCompleteProgress
            {
                OverallProgress = 100,
                TotalFiles = TotalRestoreSize,
                FilesUploadedDownloaded = lonTotalRestoredFilesFound,
                oProgressError = oProgressError,
                oProgressType = QuareRel.Engine.Settings.cGlobalSettings.bIsRestoreStop ? eProgressType.ProgressStop : oProgressType
            };
            
            SendProgressEventToUI(oProgress);
        }

        public void SendProgressEventToUIAboutInternet(bool bInternetFound)
        {
            // Connectivity changes go out as ProgressAnalyze, and the error code tells which way
            // the connection went.
            SendProgressEventToUI(eProgressType.ProgressAnalyze,
                                  bInternetFound == true
                                      ? cEnums.eErrorCodes.CLIENT_GOT_INTERNET_CONNECTION
                                      : cEnums.eErrorCodes.CLIENT_NO_INTERNET_CONNECTION);
            
            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(cUtility.LogNameSpace(cEnums.eRb_Components.RestoreManager)+ "Sent progress info:{0}", 
                                               bInternetFound == true ? cEnums.eErrorCodes.CLIENT_GOT_INTERNET_CONNECTION : cEnums.eErrorCodes.CLIENT_NO_INTERNET_CONNECTION);
        }

        public void SendProgressEventToUIAboutPowerModeChange(eProgressType oProgressType)
        {
            //send the status update to UI so as to halt the restire progress as well
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME_RESTART);
            // The value logged is always the literal false, not the code that was sent.
            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose(cUtility.LogNameSpace(cEnums.eRb_Components.RestoreManager) + "Sent progress info:{0}",
                                          false);
        }
        #endregion
    }
}
