/*
 * Decides whether a restored file must be downloaded or can be filled from a copy already on disk,
 * builds a restore path that fits length and character limits, sorts error codes into fatal and
 * non-fatal, records per-file results and turns per-file progress into overall progress. The two
 * CopyIf methods compare the expected MD5 hash, lowercased, against several local candidates in a
 * fixed order and report the outcome through the ref flag bDownloadFile. They always return
 * SUCCESS. GetRestoreFilePath shortens names that are too long, using GetShortFileName with a
 * four-digit suffix from the shared, locked random generator. AddFileResultInMain and
 * OnProgressChange read and write the manager's shared file collection and counters.
 */
#pragma warning disable 0168
using System;
using System.IO;
using IPCCommunication;
using QuareRel.Engine.Settings;
using System.Linq;
using QuareRel.RightBackupClient;
using PhotoOrganizerCore;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
        // check works for files
        public cEnums.eErrorCodes CopyIfFileHashAlreadyDownloaded(stCustomRestoreData oCustomRestoreData, cFileAndDeltaDetail oDownloadFileDetails, RestoreItem RestorePaths, ref long nFileSize, ref bool bDownloadFile)
        {
            // The flag starts as true so that any path through the method that does not prove a
            // local copy leaves the file marked for download.
            bDownloadFile = true;
            try
            {
                // A zero size or a hash that ZeroByteHash accepts needs no data, so an empty file
                // is created at the target instead of downloading anything.
                if (oDownloadFileDetails.oFileDetail.fsz == 0 || cGlobalSettings.ZeroByteHash(oDownloadFileDetails.oFileDetail.fmd.ToLower()))
                {
                    FileFunctions.CreateZeroByteFile(RestorePaths.RestoreLocation);
                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreLocation) && oDownloadFileDetails.oFileDetail.fmd.ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreLocation, ref nFileSize).ToLower())
                {
                    // The target already holds the expected content, so nothing is copied.
                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreActualPath) && oDownloadFileDetails.oFileDetail.fmd.ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreActualPath, ref nFileSize).ToLower())
                {
                    // The original location holds the expected content. It is copied to the target
                    // only under the new-name option. Under any other option the flag is still
                    // cleared without a copy.
                    if (oCustomRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist)
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreActualPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreActualPath));
                        }

                        if (File.Exists(RestorePaths.RestoreLocation))
                        {
                            // Any existing file at the target is removed first, because File.Copy
                            // without overwrite throws if the destination exists.
                            FileFunctions.SafeDelete(RestorePaths.RestoreLocation);
                        }

                        File.Copy(RestorePaths.RestoreActualPath, RestorePaths.RestoreLocation);
                    }

                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreTempPath) && oDownloadFileDetails.oFileDetail.fmd.ToLower().ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreTempPath, ref nFileSize).ToLower())
                {
                    if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreLocation)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreLocation));
                    }
                    // A temp file with a matching hash is promoted to the target. Unlike the other
                    // branches, this one does not delete an existing target first, so File.Copy
                    // throws if a file is there and the catch block then sets the flag back to
                    // true.
                    File.Copy(RestorePaths.RestoreTempPath, RestorePaths.RestoreLocation);
                    bDownloadFile = false;
                }
                else // check for hash values in dictionary collection
                {
                    // check whether file hash is found in already downloaded list or not
                    if (!DownloadedHashFilePathCollection.ContainsKey(oDownloadFileDetails.oFileDetail.fmd.ToLower()))
                    {
                        // The hash is unknown to earlier downloads in this restore, so the only
                        // choice left is a real download.
                        bDownloadFile = true;
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                    // The size is reset so that the hash call below measures only the cached file.
                    nFileSize = 0;

                    // get location of already downloaded files from hash
                    var sDownloadedFilePath = DownloadedHashFilePathCollection[oDownloadFileDetails.oFileDetail.fmd.ToLower()];
                    if (File.Exists(sDownloadedFilePath) && oDownloadFileDetails.oFileDetail.fmd.ToLower() == oHashAlg.GetMd5Hash(sDownloadedFilePath, ref nFileSize).ToLower())
                    {
                        // When the cached copy is the target itself, nothing is copied and
                        // bDownloadFile keeps its starting value of true before the early return.
                        if (!ExtensionMethods.AreTwoFilePathsEqual(sDownloadedFilePath, RestorePaths.RestoreLocation))
                        {
                            if (File.Exists(RestorePaths.RestoreLocation))
                            {
                                File.Delete(RestorePaths.RestoreLocation);
                            }

                            if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreLocation)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreLocation));
                            }

                            File.Copy(sDownloadedFilePath, RestorePaths.RestoreLocation);
                            bDownloadFile = false;
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose("File already present. No need to download: " + oDownloadFileDetails.oFileDetail.fna.ToLower());
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                }

                // Runs only when a local source was used. nFileSize holds whatever the last hash
                // call, or the caller, left in it. The temp file is deleted only if both that size
                // differs from the expected size and the temp file's own hash does not match.
                if (!bDownloadFile && File.Exists(RestorePaths.RestoreTempPath))//Condition added to delete a file if it is corrupt or hash is mismatch
                {
                    if (!(nFileSize == oDownloadFileDetails.oFileDetail.fsz) && oDownloadFileDetails.oFileDetail.fmd.ToLower() != oHashAlg.GetMd5Hash(RestorePaths.RestoreTempPath, ref nFileSize).ToLower())
                    {
                        File.Delete(RestorePaths.RestoreTempPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any I/O or hashing failure falls back to downloading. The method still returns
                // SUCCESS, so callers must read bDownloadFile and not the return code.
                bDownloadFile = true;
                cGlobalSettings.oLogger.WriteLogException("cRestore.CopyIfFileHashAlreadyDownloaded", ex);
            }
            return cEnums.eErrorCodes.SUCCESS;
        }
        //Updated for Delta changes.
        public cEnums.eErrorCodes CopyIfFileHashWithDeltaAlreadyDownloaded(stCustomRestoreData oCustomRestoreData, cFileAndDeltaDetail oDownloadFileDetails, RestoreItem RestorePaths, ref long nFileSize, ref bool bDownloadFile)
        {
            bDownloadFile = true;
            try
            {
                // With no deltas there is nothing to compare, so the file is marked for download
                // right away.
                if (oDownloadFileDetails.DeltaFiles == null || oDownloadFileDetails.DeltaFiles.Count <= 0)
                {
                    bDownloadFile = true;
                    return cEnums.eErrorCodes.SUCCESS;
                }
                // OrderBy followed by LastOrDefault picks the delta with the greatest dta value.
                // Its size (daz) and hash (dam) then take the place of the base file's fsz and fmd
                // in the same candidate order as CopyIfFileHashAlreadyDownloaded.
                var oDelFile = oDownloadFileDetails.DeltaFiles.OrderBy(i => i.dta).LastOrDefault();
                if (oDelFile.daz == 0 || cGlobalSettings.ZeroByteHash(oDelFile.dam.ToLower()))
                {
                    FileFunctions.CreateZeroByteFile(RestorePaths.RestoreLocation);
                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreLocation) && oDelFile.dam.ToLower().ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreLocation, ref nFileSize).ToLower())
                {
                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreActualPath) && oDelFile.dam.ToLower().ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreActualPath, ref nFileSize).ToLower())
                {
                    if (oCustomRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist)
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreActualPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreActualPath));
                        }

                        if (File.Exists(RestorePaths.RestoreLocation))
                        {
                            FileFunctions.SafeDelete(RestorePaths.RestoreLocation);
                        }

                        File.Copy(RestorePaths.RestoreActualPath, RestorePaths.RestoreLocation);
                    }

                    bDownloadFile = false;
                }
                else if (File.Exists(RestorePaths.RestoreTempPath) && oDelFile.dam.ToLower().ToLower() == oHashAlg.GetMd5Hash(RestorePaths.RestoreTempPath, ref nFileSize).ToLower())
                {
                    if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreLocation)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreLocation));
                    }
                    File.Copy(RestorePaths.RestoreTempPath, RestorePaths.RestoreLocation);
                    bDownloadFile = false;
                }
                else // check for hash values in dictionary collection
                {
                    // check whether file hash is found in already downloaded list or not
                    if (!DownloadedHashFilePathCollection.ContainsKey(oDelFile.dam.ToLower()))
                    {
                        bDownloadFile = true;
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                    // As in the base-file method, the size is cleared before the cached path is
                    // hashed.
                    nFileSize = 0;
                    // get location of already downloaded files from hash
                    string sDownloadedFilePath = DownloadedHashFilePathCollection[oDelFile.dam.ToLower()];
                    if (File.Exists(sDownloadedFilePath) && oDelFile.dam.ToLower() == oHashAlg.GetMd5Hash(sDownloadedFilePath, ref nFileSize).ToLower())
                    {
                        // The same rule as the base-file method: when the cached path equals the
                        // target, no copy is made and the flag stays true.
                        if (!ExtensionMethods.AreTwoFilePathsEqual(sDownloadedFilePath, RestorePaths.RestoreLocation))
                        {
                            if (File.Exists(RestorePaths.RestoreLocation))
                            {
                                File.Delete(RestorePaths.RestoreLocation);
                            }

                            if (!Directory.Exists(Path.GetDirectoryName(RestorePaths.RestoreLocation)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(RestorePaths.RestoreLocation));
                            }

                            File.Copy(sDownloadedFilePath, RestorePaths.RestoreLocation);
                            bDownloadFile = false;
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose("File already present. No need to download: " + oDownloadFileDetails.oFileDetail.fna.ToLower());
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                }

                if (!bDownloadFile && File.Exists(RestorePaths.RestoreTempPath))//Condition added to delete a file if it is corrupt or hash is mismatch
                {
                    // The cleanup compares the measured size with the base file's fsz, not the
                    // delta's daz, while the hash test uses the delta's dam.
                    if (!(nFileSize == oDownloadFileDetails.oFileDetail.fsz) && oDelFile.dam.ToLower() != oHashAlg.GetMd5Hash(RestorePaths.RestoreTempPath, ref nFileSize).ToLower())
                    {
                        File.Delete(RestorePaths.RestoreTempPath);
                    }
                }
            }
            catch (Exception ex)
            {
                bDownloadFile = true;
                cGlobalSettings.oLogger.WriteLogException("cRestore.CopyIfFileHashWithDeltaAlreadyDownloaded", ex);
            }
            return cEnums.eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Wraps RestoreFileFromCloud with log lines before and after, and returns its error code
        /// unchanged.
        /// </summary>
        public cEnums.eErrorCodes RestoreFilesWithDelta(stCustomRestoreData oCustomRestoreData, cFileAndDeltaDetail oDownloadFileDetails, string sRestoreFolderPath, string sRestoreActualPath, string sRestoreFilePath, RestoreItem restoreItem)
        {
            cGlobalSettings.oLogger.WriteLogVerbose("Raising Download request for: " + oDownloadFileDetails.oFileDetail.fna);
            // sRestoreActualPath is not passed on; only the folder path, file path and restoreItem
            // reach RestoreFileFromCloud.
            cEnums.eErrorCodes retCode = RestoreFileFromCloud(oCustomRestoreData, oDownloadFileDetails, sRestoreFolderPath, sRestoreFilePath, restoreItem);
            cGlobalSettings.oLogger.WriteLogVerbose("Download Request raised Done for: " + oDownloadFileDetails.oFileDetail.fna);
            return retCode;
        }

        /// <summary>
        /// Returns random number based on the min amd max value specified
        /// </summary>
        /// <param Name="min">minimun value</param>
        /// <param Name="max">maximum value</param>
        /// <returns>int</returns>
        public static int GetRandomNumber(int min, int max)
        {
            // System.Random is not safe for concurrent use, so every caller shares oRandom under
            // oSyncLock.
            lock (oSyncLock)
            { // synchronize
                // Next excludes its upper bound, so GetRandomNumber(1000, 9999) yields 1000 to
                // 9998, which is always four digits.
                return oRandom.Next(min, max);
            }
        }

        /// <summary>
        /// The file stem cut so that directory + stem + '~' + 4 digits + extension fits within
        /// MAX_PATH minus one, then '~' and the digits. Example: MAX_PATH 260, directory 200, ".txt"
        /// gives a stem of 260 - 200 - 4 - 5 - 1 = 50 characters, then "~1234". A length of zero or
        /// less gives an empty name, and the stem is never cut past its own length.
        /// </summary>
        private static string GetShortFileName(string sFileName, string dirPath, string fileExt, string newRanPart)
        {
            var sStem = Path.GetFileNameWithoutExtension(sFileName);
            int nStemLength = cGlobalSettings.MAX_PATH - dirPath.Length - fileExt.Length - (newRanPart.Length + 1) - 1;
            // Math.Min keeps Substring in range when the stem is shorter than the space allowed. A
            // non-positive space returns an empty string, which callers treat as "does not fit".
            return nStemLength > 0 ? $@"{sStem.Substring(0, Math.Min(nStemLength, sStem.Length))}~{newRanPart}" : string.Empty;
        }

        /// <summary>
        /// Returns file path to be restored considering pathvalidatin logic
        /// </summary>
        /// <param Name="oCustomRestoreData">Restore option specified by the user</param>
        /// <param Name="sRestoreFilePath">restore file path</param>
        /// <returns>file path</returns>
        public string GetRestoreFilePath(stCustomRestoreData oCustomRestoreData, string sRestoreFilePath)
        {
            // Takes the text after the last '/' as the name, if anything follows it. A trailing
            // '/' keeps the name from Path.GetFileName.
            var sFileName = Path.GetFileName(sRestoreFilePath);

            var nLastIndex = sRestoreFilePath.LastIndexOf('/');
            if (nLastIndex >= 0)
            {
                if (sRestoreFilePath.Length > nLastIndex + 1)
                {
                    sFileName = sRestoreFilePath.Substring(nLastIndex + 1);
                }
            }

            try
            {
                // The returned root is discarded. The call serves only to make an over-long or
                // malformed path throw here rather than later during the copy.
                Path.GetPathRoot(sRestoreFilePath);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException($"cRestore.GetRestoreFilePath Path:{sRestoreFilePath} Error: {WinErrors.LogWin32Error()}", ex);
                if (ex is PathTooLongException)
                {
                    // Removing the name leaves the directory part, including its trailing
                    // separator, which GetShortFileName measures.
                    var dirPath = sRestoreFilePath.Replace(sFileName, "");
                    var fileExt = Path.GetExtension(sFileName);
                    var newRanPart = GetRandomNumber(1000, 9999).ToString();
                    string fileName = GetShortFileName(sFileName, dirPath, fileExt, newRanPart);

                    // Even an empty stem does not fit beside this directory, so the directory is
                    // shortened with GetShortDirPathForLongDir and the name is fitted again with
                    // the same random suffix.
                    if (string.IsNullOrEmpty(fileName))
                    {
                        dirPath = GetShortDirPathForLongDir(dirPath);
                        fileName = GetShortFileName(sFileName, dirPath, fileExt, newRanPart);
                    }

                    if (string.IsNullOrEmpty(fileName))
                    {
                        // Neither the name nor the directory could be made short enough, so the
                        // original exception is rethrown to the caller.
                        throw ex;
                    }

                    // The extension is appended again after the stem and suffix, for example
                    // "longname~4821" plus ".txt".
                    sFileName = fileName + fileExt;
                    sRestoreFilePath = PathEx.Combine(dirPath, sFileName);
                }

                // Exceptions other than PathTooLongException leave the path as it was and
                // continue, unless no file name could be found at all.
                if (string.IsNullOrEmpty(sFileName))
                {
                    throw ex;
                }
            }

            if (FileFunctions.PathHasInValidCharacters(sFileName))
            {
                cGlobalSettings.oLogger.WriteLogVerbose($@"OnClientDownloadProgressChange - File Contains Invalid Restore Path: sOriginalRestorePath = {sRestoreFilePath}", false);
                // Only the file name is cleaned. The directory part is kept as given.
                sRestoreFilePath = PathEx.Combine(Path.GetDirectoryName(sRestoreFilePath), FileFunctions.CleanFileName(sFileName));
            }

            if (File.Exists(sRestoreFilePath) && oCustomRestoreData.restoreOption == cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist)
            {
                // When the target exists under the new-name option, eight digits of the current
                // date are added before the extension, so "report.txt" becomes
                // "reportYYYYMMDD.txt".
                sRestoreFilePath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(Path.GetDirectoryName(sRestoreFilePath),
                    Path.GetFileNameWithoutExtension(sRestoreFilePath) + DateTime.Now.ToString("yyyyMMdd") + Path.GetExtension(sRestoreFilePath),
                    oCustomRestoreData.restoreOption != cClientEnum.RestoreOptions.RestoreToCustomLocation);
            }


            // The rename and character cleanup above can lengthen the path, so it is probed again
            // and shortened in the same way as before.
            try
            {
                Path.GetPathRoot(sRestoreFilePath);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException($"cRestore.GetRestoreFilePath Path:{sRestoreFilePath} Error: {WinErrors.LogWin32Error()}", ex);
                if (ex is PathTooLongException)
                {
                    // The name is found again from the current path because the earlier steps may
                    // have changed it.
                    sFileName = Path.GetFileName(sRestoreFilePath);

                    nLastIndex = sRestoreFilePath.LastIndexOf('/');
                    if (nLastIndex >= 0)
                    {
                        if (sRestoreFilePath.Length > nLastIndex + 1)
                        {
                            sFileName = sRestoreFilePath.Substring(nLastIndex + 1);
                        }
                    }

                    var dirPath = sRestoreFilePath.Replace(sFileName, "");
                    var fileExt = Path.GetExtension(sFileName);
                    var newRanPart = GetRandomNumber(1000, 9999).ToString();
                    string fileName = GetShortFileName(sFileName, dirPath, fileExt, newRanPart);

                    if (string.IsNullOrEmpty(fileName))
                    {
                        dirPath = GetShortDirPathForLongDir(dirPath);
                        fileName = GetShortFileName(sFileName, dirPath, fileExt, newRanPart);
                    }

                    if (string.IsNullOrEmpty(fileName))
                    {
                        throw ex;
                    }

                    sFileName = fileName + fileExt;
                    sRestoreFilePath = PathEx.Combine(dirPath, sFileName);
                }


                if (string.IsNullOrEmpty(sFileName))
                {
                    throw ex;
                }
            }

            return sRestoreFilePath;
        }

        /// <summary>
        /// Determines whether the operation requsted has to be aborted based on the error code provided
        /// </summary>
        /// <param Name="oOperationStatus">Errorcode</param>
        /// <returns>bool</returns>
        public bool CheckIfOperationBreakRequired(cEnums.eErrorCodes oOperationStatus)
        {
            // The seven listed codes, covering client failure, connectivity, authorization, bad
            // request, service precondition and clock skew, stop the whole operation. Every other
            // code, including failures of a single file, lets it continue.
            switch (oOperationStatus)
            {
                case cEnums.eErrorCodes.CLIENT_FAILED:
                case cEnums.eErrorCodes.NO_INTERNET_CONNECTION:
                case cEnums.eErrorCodes.SERVICE_PRECONDITION_FAILED:
                case cEnums.eErrorCodes.SERVICE_UNAUTHORIZED:
                case cEnums.eErrorCodes.BAD_REQUEST:
                case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
                case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the retcode for a particular file in restoreitem list in Restore manager.
        /// Also, check UpdateIfSet flag before updating an existing Retcode.
        /// </summary>
        /// <param Name="sRestoreActualPath">actual path of the restored file</param>
        /// <param Name="retCode">Error code to be updated</param>
        /// <param Name="UpdateIfNoteSet">Flag to determine whether error code is to be updated or just add</param>
        public void AddFileResultInMain(string sRestoreActualPath, cEnums.eErrorCodes retCode, bool UpdateIfNoteSet)
        {
            // The three-argument form passes false for isDirPath.
            AddFileResultInMain(sRestoreActualPath, retCode, UpdateIfNoteSet, false);
        }

        public void AddFileResultInMain(string sRestoreActualPath, cEnums.eErrorCodes retCode, bool UpdateIfNoteSet, bool isDirPath)
        {
            // With no collection loaded, the call does nothing and logs nothing.
            if (mcollRestoreFiles != null)
            {
                //Filters the existing resoreitem list in restore manager to the restoreitem based on the actual restore file path
                var oRestoreItem = mcollRestoreFiles.FirstOrDefault(oItem => oItem.RestoreActualPath.ToLower() == sRestoreActualPath.ToLower());
                if (oRestoreItem != null)
                {
                    //checks the flag before updating the existing retcode
                    if (UpdateIfNoteSet)
                    {
                        // In this mode the first result recorded for a file wins, and later calls
                        // cannot overwrite it.
                        if (oRestoreItem.Status == cEnums.eErrorCodes.NOT_SET)
                        {
                            oRestoreItem.Status = retCode;
                        }
                    }
                    else
                    {
                        // Without the flag, the latest result replaces any earlier status.
                        oRestoreItem.Status = retCode;
                    }
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose($"AddOrUpdateFileRestoreResult- Unable to update the Restore Result because file cannot be found within the local collection... {sRestoreActualPath} - {retCode}");
                }
            }
        }

        private void OnProgressChange(object Sender, stCompleteProgress cd)
        {
            try
            {
                // Reports above 100 percent for the current file are dropped rather than clamped.
                if (cd.CurrentFileProgress <= 100)
                {
                    cd.FilesUploadedDownloaded = lonTotalRestoredFilesFound;
                    cd.TotalFiles = GetTotalFilesCountToRestore();

                    // Files before the current one count as full shares of 100 with integer
                    // division, plus the current file's percentage. For example, 3 files found out
                    // of 10 with the current file at 40 gives 40 + (2 * 100 / 10) = 60.
                    lonOverAllProgress = cd.CurrentFileProgress + ((lonTotalRestoredFilesFound > 0) ? ((lonTotalRestoredFilesFound - 1) * 100 / GetTotalFilesCountToRestore()) : 0);
                    lonOverAllProgress = (lonOverAllProgress > 100) ? 100 : lonOverAllProgress;

                    if (lonOverAllProgress > 100) { lonOverAllProgress = 100; }
                    cd.OverallProgress = lonOverAllProgress;
                    // The computed overall value is stored in lonOverAllProgress before it is
                    // sent, so later calls start from the shared counters and not from the event.
                    SendProgressEventToUI(cd);
                }
            }
            catch (Exception ex)
            {
                // Any failure while computing or sending progress is logged and swallowed, so a
                // progress problem never interrupts the restore.
                cGlobalSettings.oLogger.WriteLogException("cRestore.OnProgressChange", ex);
            }
        }
    }
}
