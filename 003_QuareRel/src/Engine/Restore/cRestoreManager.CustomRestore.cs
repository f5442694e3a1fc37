/*
 * Runs a custom restore and records its outcome in a restore summary row. StartCustomRestore
 * resets the shared stop and pause flags, calls WriteLog to insert a placeholder summary row, then
 * checks disk space, login and the AllowRestore setting before building the file list and
 * restoring files, returning at the first non-success code. Its finally block calls WriteEndLog,
 * reports completion or error to the UI and clears the restore-in-progress flag. nSummaryId, set
 * by WriteLog, is the key WriteEndLog uses to update that same row, so WriteLog must run first.
 * GetPathForCRCCheck prefixes paths from some machine types with a device-style root.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using IPCCommunication;
using PhotoOrganizerCore;
using Microsoft.SqlServer.Types;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace QuareRel.Engine.Restore
{
    /// <summary>
    /// Restore manager class
    /// </summary>
    public partial class cRestoreManager
    {

        #region RESTORE
        #region "Finalize Restore Summary"
        //Insert a log into RBRestoreSummary in local DB with 0 values and get the Last Inserted id
        public void WriteLog(stCustomRestoreData oCustomRestoreData)
        {
            // Reset before the insert so an id from an earlier run is never reused; insertData
            // fills it through the ref argument.
            nSummaryId = 0;

            // The logger is created lazily, so the first restore may be the one that builds it.
            if (cGlobalSettings.fileProcessLogger == null)
            {
                cGlobalSettings.fileProcessLogger = new FileProcessLogger();
            }
            // check again for DB object if still null recreate it
            cGlobalSettings.fileProcessLogger.InitDB();

            // The first enum name is skipped, and the remaining names, the eleven type codes and
            // the eleven values are matched by position, so adding or reordering a column means
            // changing all three together.
            cGlobalSettings.fileProcessLogger.oDbfRestore.insertData(
                LogType.Summary.ToString(),
                Enum.GetNames(typeof(RBRestoreSummaryColumnNames)).Skip(1).ToArray(),
                new byte[] { 2, 2, 2, 2, 2, 2, 2, 1, 1, 1, 2 }, // related to data type conversion
                new object[] { 0, 0, 0, 0, 0, ((int)oCustomRestoreData.oRestoreType).ToString(), 2, cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false, false), "", "", cGlobalSettings.nUserMachineId },
                RBProcessSummaryColumnNames.SummaryId.ToString(),
                ref nSummaryId,
                false);
            // The id logged here is what WriteEndLog later updates.
            cGlobalSettings.oLogger.WriteLogVerbose("Summary id : {0}", nSummaryId);
        }

        /// <summary>
        /// Updates the Restore Summary table with the 
        /// Progress Interrupt Reason and End date
        /// </summary>
        /// <param name="retCode">Finally specifies the interrupt code</param>
        public void WriteEndLog(cEnums.eErrorCodes retCode)
        {
            // A pending cancellation overrides whatever code the caller passed, so a cancelled run
            // is never recorded as success or as some other failure.
            if (cGlobalSettings.IsCancellationRequested(true))
            {
                retCode = cEnums.eErrorCodes.CLIENT_RESTORE_CANCELED;
            }

            // Only a successful run is checked against the logged per-file results, which can turn
            // an overall SUCCESS into the final error status stored for this summary.
            if (retCode == cEnums.eErrorCodes.SUCCESS)
            {
                var retStatus = cGlobalSettings.fileProcessLogger.GetRestoreLastLogFinalErrorStatus(retCode, nSummaryId);

                if (retStatus != cEnums.eErrorCodes.SUCCESS)
                {
                    retCode = retStatus;
                }
            }

            // The code is stored as its integer value.
            cGlobalSettings.fileProcessLogger.UpdateRestoreSummryItem(nSummaryId, RBRestoreSummaryColumnNames.InterruptCode, (int)retCode);

            // The end time uses the same UTC global format as the start time written by WriteLog.
            cGlobalSettings.fileProcessLogger.UpdateRestoreSummryItem(nSummaryId, RBRestoreSummaryColumnNames.EndTime,
                    Convert.ToString(cGlobalSettings.GetDateTimeInGlobalFormat(cGlobalSettings.GetUTCDateString(""), false,
                                                                          false)));

        }

        #endregion

        public cEnums.eErrorCodes StartCustomRestore(stCustomRestoreData oCustomRestoreData)
        {
            // Starts as FAILED so any exit before a step succeeds reports failure; retCloudCode is
            // passed by ref into the list-building and restore steps.
            var retCode = cEnums.eErrorCodes.FAILED;
            var retCloudCode = cEnums.eErrorCodes.AMZ_FAILED;

            // Clearing these flags keeps a stop or pause left over from an earlier run from ending
            // this one at once; bIsRestoreGoingOn is cleared again in finally.
            cGlobalSettings.bIsRestoreStop = false;
            cGlobalSettings.bIsScanStop = false;
            cGlobalSettings.bIsBackupStop = false;
            cGlobalSettings.bIsRestorePause = false;
            cGlobalSettings.bIsRestoreGoingOn = true;
            SendProgressEventToUI(0L);
            lonTotalRestoredFilesFound = 0;
            lonOverAllProgress = 0;

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Started Restore");

                // Called before any early return so that the WriteEndLog in finally always has a
                // summary row to update.
                WriteLog(oCustomRestoreData);

                //Check if Minimum Disk Space is Available
                if (!cWin32APIs.IsMinDiskAvalaible())
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Disk Space restriction pop ups");
                    retCode = cEnums.eErrorCodes.DOWNLOAD_DISK_SPACE_UNAVAILABLE;
                    return retCode;
                }

                //Check and Initialize login credentials
                if (!cSettings.InitLoginDetails(true))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Unable to login");
                    retCode = cEnums.eErrorCodes.CLIENT_SIGN_ERROR;
                    return retCode;
                }

                bool bAllowRestore = true;
                // If the setting cannot be read, the if is skipped and restore goes ahead; only an
                // explicit false blocks it.
                if (cGlobalSettings.oScanSettings.GetConfigurationValue(cEnums.eSettingKey.AllowRestore, out bAllowRestore))
                {
                    if (!bAllowRestore)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Restore is not Allowed for this Account" + " : " + bAllowRestore);
                        retCode = cEnums.eErrorCodes.CLIENT_DONT_HAVE_PRIVILEGE;
                        return retCode;
                    }
                }

                // Started here and stopped in finally, so it stays active only while the restore
                // runs.
                if (oTimerPreventSystemPowerEventSleep != null)
                {
                    oTimerPreventSystemPowerEventSleep.Start();
                }
                //Cloud Object initialize
                oS3Wraper = new cAmazonS3Wrapper();

                // Cloud progress callbacks flow into OnProgressChange for the UI.
                oS3Wraper.Progress += OnProgressChange;
               
                //Source list -> Given directories
                //Store temporarily for processing
                if (mcollRestoreFiles != null)
                {
                    mcollRestoreFiles.Clear();
                }

                if (RestoredUserDirs != null)
                {
                    RestoredUserDirs.Clear();
                }

                SendProgressEventToUI(eProgressType.ProgressPrepare, cEnums.eErrorCodes.SUCCESS);

                //Analyze files for restore to Source list
                SendProgressEventToUI(eProgressType.ProgressAnalyze, cEnums.eErrorCodes.SUCCESS);

                // Blocks this thread until RestorePauseObject is signalled.
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }

                if (cGlobalSettings.bIsRestoreStop)
                {
                    // A stop requested before analysis ends the run as SUCCESS, though WriteEndLog
                    // still records a cancellation code if cancellation is pending.
                    return retCode = cEnums.eErrorCodes.SUCCESS;
                }

                // Builds the list of files to restore; a non-success result ends the run before
                // any download.
                retCode = CreateRestoreFileListFromFolders(oCustomRestoreData, ref retCloudCode);

                if (retCode != cEnums.eErrorCodes.SUCCESS)
                {
                    return retCode;
                }

                // The final step; its code becomes the run's result.
                retCode = RestoreFiles(oCustomRestoreData, oCustomRestoreData.RestoreFiles, true, ref retCloudCode);

                if (retCode != cEnums.eErrorCodes.SUCCESS)
                {
                    return retCode;
                }

            }
            catch (PathTooLongException ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Folder or path length is too big...", ex);
                // Unlike the general catch, this one does not return, so control reaches the
                // return after finally with this code.
                retCode = cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception while restoring files", ex);
                retCode = cEnums.eErrorCodes.FAILED;
                return retCode;
            }
            finally
            {
                //Cloud object free up
                if (oS3Wraper != null)
                {
                    oS3Wraper = null;
                }
                // WriteEndLog receives a copy, so a code it substitutes for cancellation or logged
                // errors is saved to the summary, while the UI below still gets the local retCode.
                WriteEndLog(retCode);

                //Send Progress [Complete/Failed] depending upon Error Code
                SendProgressEventToUI((retCode == cEnums.eErrorCodes.SUCCESS) ?
                                    eProgressType.ProgressComplete : eProgressType.ProgressError, retCode);

                cGlobalSettings.oLogger.WriteLogVerbose("Restore Completed");

                cGlobalSettings.bIsRestoreGoingOn = false;

                if (oTimerPreventSystemPowerEventSleep != null)
                {
                    oTimerPreventSystemPowerEventSleep.Stop();
                }
            }
            return retCode;
        }

        #endregion »/ RESTORE «

        #region "Restore "
        /// <summary>

        public string GetPathForCRCCheck(string path, stCustomRestoreData oCustomRestoreData)
        {
            // With no current machine the path comes back unchanged, as it does for machine types
            // not listed.
            if (oCustomRestoreData.CurrentMachine != null)
            {
                switch ((cEnums.eMachineType)oCustomRestoreData.CurrentMachine.umt.Value)
                {
                    case cEnums.eMachineType.iPhone:
                    case cEnums.eMachineType.Android_Device:
                    case cEnums.eMachineType.Web_Uploads:
                    case cEnums.eMachineType.iPad:
                    case cEnums.eMachineType.MacBook:
                    case cEnums.eMachineType.MAC:
                        // For example "Photos\a.jpg" and "\Photos\a.jpg" both become
                        // "\device\harddisk\Photos\a.jpg", because the separator is added only
                        // when the path lacks a leading backslash.
                        path = @"\device\harddisk" + (path.StartsWith(@"\") ? "" : @"\") + path;
                        break;
                }
                
            }

            return path;
        }
        #endregion
    }
}
