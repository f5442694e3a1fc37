/*
 * Restores one backed-up directory for the restore manager, with small static helpers that filter,
 * list and place user directories. RestoreDirectory works out the destination folder and creates
 * it, falling back to a short path when the path is too long. It then runs caller-supplied
 * delegates to prepare each file, fetches file details from the server in batches of up to 100
 * ids, and runs the restore delegate. Between steps it reads the shared pause and stop flags in
 * cGlobalSettings: pause blocks on RestorePauseObject, and stop makes the method return false.
 * Failures are mapped to error codes and passed through ReportDirectoryRestoreFailure to the
 * reportFailedFile delegate for each file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.IO;
using System.Management;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Settings;
using System.Data;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Types;

namespace QuareRel.Engine.Restore
{
    /// <summary>
    /// This class responsible to manage all the operation related to Restore
    /// </summary>
    public partial class cRestoreManager
    {
        /// <summary>
        /// Turns the connectivity flag into the connected or not-connected code and sends it to the
        /// UI as analyze progress.
        /// </summary>
        private void SendAnalyzeInternetStatusToUI(bool bInternetFound)
        {
            this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound ? QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_INTERNET_CONNECTED : QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_INTERNET_NOT_CONNECTED);
        }

        /// <summary>
        /// Returns true when the hierarchy path in x.dno is an ancestor of restoringHierarchyId.
        /// The restoring and selected directories themselves, matched by udi, give false, because
        /// IsDescendantOf also holds for a node and itself.
        /// </summary>
        private static bool IsAncestorOfRestoringUserDir(QuareRel.RightBackupClient.cUserDir x, QuareRel.RightBackupClient.cUserDir restoringUserDir, QuareRel.RightBackupClient.cUserDir selectedUserDir, SqlHierarchyId restoringHierarchyId)
        {
            if (x.udi == restoringUserDir.udi || x.udi == selectedUserDir.udi)
            {
                return false;
            }
            // A SqlBoolean.Null comparison result has IsTrue false, so a null answer counts as not
            // an ancestor.
            return (restoringHierarchyId.IsDescendantOf(SqlHierarchyId.Parse(x.dno)) == SqlBoolean.True).IsTrue;
        }

        /// <summary>
        /// The last argument is true for every restore option except a custom location.
        /// </summary>
        private static string AppendUserDirName(string restoreFolderPath, QuareRel.RightBackupClient.cUserDir x, IPCCommunication.stCustomRestoreData customRestoreData)
        {
            return PathEx.CombineAndRemoveEndVolumeSeparatorChar(restoreFolderPath, x.dna, customRestoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
        }

        /// <summary>
        /// Removes, in place, every file whose ufi appears in any exclude list. Each file scans all
        /// exclude entries. Returning false on stop lets callers use this inside All to halt the
        /// walk.
        /// </summary>
        private static bool RemoveExcludedFiles(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> x, IPCCommunication.stCustomRestoreData customRestoreData)
        {
            x.Value.RemoveAll((IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails) => customRestoreData.oExcludeFilesList.Count(y => y.Value.Any(z => z.oFileDetail.ufi == oDownloadFileDetails.oFileDetail.ufi)) > 0);
            return !cGlobalSettings.bIsRestoreStop;
        }

        /// <summary>
        /// Adds a newline and "key/fna" for each file. Inner All stops at the first cancellation,
        /// and the result is false when cancelled.
        /// </summary>
        private static bool AppendRestoreFileNames(System.Text.StringBuilder stringBuilder, KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> x)
        {
            x.Value.All(delegate (IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails)
            {
                stringBuilder.Append(string.Format(Environment.NewLine + "{0}/{1}", x.Key, oDownloadFileDetails.oFileDetail.fna));
                return !cGlobalSettings.IsCancellationRequested(true);
            });
            return !cGlobalSettings.IsCancellationRequested(true);
        }

        /// <summary>
        /// Returns false to stop the whole restore and true to go on, even after a failure handled
        /// in the catch. prepareFile runs over directory.Value, while selectFileId and restoreFile
        /// run over restoreFileList. restorePath, errCode and lstFileDetail are handed back through
        /// ref.
        /// </summary>
        private bool RestoreDirectory(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> directory, IPCCommunication.stCustomRestoreData customRestoreData, bool bIsRestoreToMultiDestination, List<IPCCommunication.cFileAndDeltaDetail> restoreFileList, ref string restorePath, ref QuareRel.RightBackupClient.cEnums.eErrorCodes errCode, ref List<QuareRel.RightBackupClient.cFileDetail> lstFileDetail, Func<KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>>, IPCCommunication.cFileAndDeltaDetail, bool> prepareFile, Func<IPCCommunication.cFileAndDeltaDetail, int> selectFileId, Func<KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>>, IPCCommunication.cFileAndDeltaDetail, bool> restoreFile, Func<KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>>, IPCCommunication.cFileAndDeltaDetail, QuareRel.RightBackupClient.cEnums.eErrorCodes, bool> reportFailedFile)
        {
            List<int> fileIdList;
            bool result;
            try
            {
                // Resets the code so a value from an earlier directory cannot decide this call's
                // result.
                errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                cGlobalSettings.oLogger.WriteLogVerbose(string.Concat("", directory.Key), false);
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return false;
                }
                this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, directory.Key);
                string text;
                if (bIsRestoreToMultiDestination)
                {
                    // With a custom location, the first dictionary entry's dna is removed from the
                    // key. For example, key "C:\Data\Docs" with dna "C:\Data" leaves "\Docs".
                    // Replace removes every occurrence, not only a leading one.
                    text = customRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation ? FileFunctions.AddBackSlash(directory.Key.Replace(this.dicRestore.First<KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>>>().Value.First<IPCCommunication.cFileAndDeltaDetail>().oFileDetail.dna, string.Empty)) : FileFunctions.AddBackSlash(directory.Key);
                    restorePath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(customRestoreData.RestoreFolderPath, text, customRestoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
                }
                else
                {
                    restorePath = FileFunctions.AddBackSlash(directory.Key);
                }
                try
                {
                    // First creation attempt. On PathTooLongException the path is swapped for a
                    // short form and the too-long code is recorded. Any other error is rethrown
                    // only when restorePath is null or empty; otherwise the retry below decides.
                    if (!System.IO.Directory.Exists(restorePath))
                    {
                        System.IO.Directory.CreateDirectory(restorePath);
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException(string.Format("Unable to create directory: {0}. ErrorCode={1}", restorePath, WinErrors.LogWin32Error()), ex);
                    if (ex is PathTooLongException)
                    {
                        restorePath = cRestoreManager.GetShortDirPathForLongDir(restorePath);
                        errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
                    }
                    if (string.IsNullOrEmpty(restorePath))
                    {
                        throw;
                    }
                }
                // Retry with the possibly shortened path; an exception here goes to the outer
                // catch and its error mapping.
                if (!System.IO.Directory.Exists(restorePath))
                {
                    System.IO.Directory.CreateDirectory(restorePath);
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return false;
                }
                // All stops at the first prepareFile that returns false, leaving the later files
                // unprepared.
                directory.Value.All((IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails) => prepareFile(directory, oDownloadFileDetails));
                // errCode can already be CLIENT_PATH_TOO_LONG from the fallback above.
                if (this.CheckIfOperationBreakRequired(errCode))
                {
                    return false;
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return false;
                }
                // If there are no ids, there is nothing to download, so the result is simply
                // whether a stop was requested.
                fileIdList = restoreFileList.Select(selectFileId).ToList<int>();
                if (fileIdList.Count <= 0)
                {
                    return !cGlobalSettings.bIsRestoreStop;
                }
                if (cGlobalSettings.bIsRestorePause)
                {
                    cGlobalSettings.RestorePauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsRestoreStop)
                {
                    return false;
                }
                while (fileIdList.Count > 0 && !cGlobalSettings.bIsRestoreStop)
                {
                    if (cGlobalSettings.bIsRestorePause)
                    {
                        cGlobalSettings.RestorePauseObject.WaitOne();
                    }
                    if (cGlobalSettings.bIsRestoreStop)
                    {
                        return false;
                    }
                    // Takes at most 100 ids per request, so 250 ids go as 100, 100 and then 50;
                    // GetRange copies a batch and RemoveRange shrinks the queue.
                    int batchCount = fileIdList.Count > 100 ? 100 : fileIdList.Count;
                    List<int> batchFileIdList = fileIdList.GetRange(0, batchCount);
                    fileIdList.RemoveRange(0, batchCount);
                    // Any status other than 200 reports every file in the directory as failed and
                    // ends the restore with false.
                    errCode = cGlobalSettings.oRbRestClient.GetUserDeltaFileSetList(customRestoreData.UserMachineId, batchFileIdList, out lstFileDetail, true, new Action<bool>(this.SendProgressEventToUIAboutInternet));
                    if (200 != (int)errCode)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(string.Concat("Download transfer operation response: ", errCode), false);
                        this.ReportDirectoryRestoreFailure(directory, errCode, reportFailedFile);
                        return false;
                    }
                    // A null or empty detail list skips restoring for this batch, but the loop
                    // goes on with the next one.
                    if (lstFileDetail != null && lstFileDetail.Count > 0)
                    {
                        if (cGlobalSettings.bIsRestorePause)
                        {
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        }
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return false;
                        }
                        // restoreFile runs over the whole restoreFileList for each batch that
                        // returns details, stopping at the first false.
                        restoreFileList.All((IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails) => restoreFile(directory, oDownloadFileDetails));
                        if (cGlobalSettings.bIsRestorePause)
                        {
                            cGlobalSettings.RestorePauseObject.WaitOne();
                        }
                        if (cGlobalSettings.bIsRestoreStop)
                        {
                            return false;
                        }
                    }
                }
                if (fileIdList != null)
                {
                    fileIdList.Clear();
                    fileIdList = null;
                }
                // Success needs the last status to equal SUCCESS and no stop request.
                result = errCode == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS && !cGlobalSettings.bIsRestoreStop;
            }
            catch (System.Exception e)
            {
                // Read the native error first, before later calls can overwrite it.
                int nativeErrorCode = WinErrors.LogWin32Error();
                // Maps the exception type to a client code; drive-not-found shares the
                // directory-not-found code.
                if (e is System.UnauthorizedAccessException)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
                }
                else if (e is System.IO.DirectoryNotFoundException)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (e is System.IO.DriveNotFoundException)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (e is System.IO.FileNotFoundException)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
                }
                else if (e is System.IO.PathTooLongException)
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
                }
                else
                {
                    errCode = QuareRel.RightBackupClient.cEnums.eErrorCodes.CLIENT_RESTORE_FAILED;
                }
                this.ReportDirectoryRestoreFailure(directory, errCode, reportFailedFile);
                cGlobalSettings.oLogger.WriteLogException("Restore failed", e);
                // Returning true otherwise lets the caller move on to the next directory after a
                // failure that does not require a break.
                if (this.CheckIfOperationBreakRequired(errCode))
                {
                    return false;
                }
                cGlobalSettings.oLogger.WriteLogException(string.Format("", directory.Key, nativeErrorCode), e);
                return true;
            }
            return result;
        }

        /// <summary>
        /// Logs the last Win32 error, then calls reportFailedFile for each file until one returns
        /// false. Exceptions from either part are logged and swallowed, so reporting never throws
        /// back into RestoreDirectory.
        /// </summary>
        private void ReportDirectoryRestoreFailure(KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>> directory, QuareRel.RightBackupClient.cEnums.eErrorCodes errCode, Func<KeyValuePair<string, List<IPCCommunication.cFileAndDeltaDetail>>, IPCCommunication.cFileAndDeltaDetail, QuareRel.RightBackupClient.cEnums.eErrorCodes, bool> reportFailedFile)
        {
            Win32Exception win32Exception = null;
            try
            {
                // GetLastWin32Error returns the error left by the last platform call made with
                // SetLastError.
                win32Exception = new Win32Exception(Marshal.GetLastWin32Error());
                cGlobalSettings.oLogger.WriteLogVerbose(string.Format("", win32Exception.NativeErrorCode, win32Exception.Message), false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("", ex);
            }
            finally
            {
                win32Exception = null;
            }
            try
            {
                directory.Value.All((IPCCommunication.cFileAndDeltaDetail oDownloadFileDetails) => reportFailedFile(directory, oDownloadFileDetails, errCode));
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("", ex);
            }
        }
    }
}
