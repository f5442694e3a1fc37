/*
 * Stages scan and photo-organizer summary folders in a temporary directory, zips them and uploads
 * the archive to an S3 key built from the user, machine, product and the archive's MD5 hash, and
 * can also download the organizer archive back into its summary folder. The copy methods return
 * the staging folder path, or an empty string on failure, and that path is passed to the matching
 * upload method, which deletes it afterwards when it lies under the temp path. Each upload sets a
 * shared timestamp on success and clears it on failure, and DoesLastUploadTimeIsGreaterThen24Hours
 * passes the smart timestamp to cFnCallPointTimeCheck.CanWeCallFn. Uploads and the download run
 * under global reader-writer locks held in write mode, and the organizer upload and download share
 * one lock.
 */
using Microsoft.VisualBasic.Devices;
using ScanEngine.Utils;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using System;
using System.IO;
using System.Reflection;

namespace QuareRel.Engine
{
    public class cBackupSmartData
    {
        /// <summary>
        /// Copy file system show data to a temp directory
        /// </summary>
        /// <returns></returns>
        public static string CopySmartInfoToAWS()
        {
            try
            {
                var tempScanDir = cGlobalSettings.GetTempScanSerializedXmlDir();
                var computer = new Computer();
                // The third CopyDirectory argument, true, overwrites files of the same name
                // already in the staging folder instead of throwing.
                computer.FileSystem.CopyDirectory(cGlobalSettings.GetScanSerializedXmlDir(), tempScanDir, true);
                return tempScanDir;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException($"{Assembly.GetExecutingAssembly().GetName().Name} Generating smart summary to AWS", ex);
                // An empty string is the failure signal, and the upload's cleanup skips it through
                // its IsNullOrEmpty check.
                return string.Empty;
            }
        }

        public static bool DoesLastUploadTimeIsGreaterThen24Hours()
        {
            // Returns whatever CanWeCallFn reports for the smart-upload timestamp, which
            // UploadUserSmartInfoToAWS sets after a successful upload and clears after a failed
            // one so a retry is allowed.
            return cFnCallPointTimeCheck.CanWeCallFn(cGlobalSettings.LastUploadUserSmartUploadTime);
        }

        /// <summary>
        /// Zips dirpath into a randomly named archive under the temp path, rejects it when its size
        /// is zero or not allowed by scannerRules, and uploads it; returns SUCCESS, the uploader's
        /// error code, or CLIENT_FAILED when any step throws.
        /// </summary>
        public static cEnums.eErrorCodes UploadUserSmartInfoToAWS(string dirpath)
        {
            var eRetVal = cEnums.eErrorCodes.SUCCESS;
            string sZipFile = string.Empty;
            try
            {
                // The lock is taken before the inner try so the outer finally releases it on every
                // exit, including the early returns and exceptions below.
                cGlobalSettings.LockUploadUserSmartInfoToAWS.EnterWriteLock();
                try
                {
                    // GetRandomFileName yields a random 8.3-style name such as "abcd1234.xyz"; its
                    // extension is dropped and ".zip" appended, giving "abcd1234.zip", so each
                    // call writes a fresh archive.
                    sZipFile = PathEx.Combine(cGlobalSettings.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".zip");
                    cFileCompression.CompressDirectory(dirpath, sZipFile);

                    long fileSize = 0;
                    // GetMd5Hash fills fileSize through the ref argument, and the hash becomes the
                    // last segment of the object key, so archives with identical contents map to
                    // the same key.
                    var hashMd5Str = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sZipFile, ref fileSize);
                    // Returning here still runs both finally blocks, so the staging folder and zip
                    // are deleted and the lock released, while the stored upload time is left as
                    // it was.
                    if (fileSize <= 0 || !cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(fileSize))
                    {
                        return cEnums.eErrorCodes.CLIENT_FAILED;
                    }
                    // Example: product name "Foo", user 5 and machine 7 give
                    // "<sBucketName>/UserData/5/7/Smart/foo/<md5>"; sBucketName is only a key
                    // prefix, while the upload itself targets sRBTasksBucketName.
                    var hashStoreFileKey = $"{cGlobalSettings.sBucketName}/UserData/{cGlobalSettings.nUserId}/{cGlobalSettings.nUserMachineId}/Smart/{cGlobalSettings.GetProductName().ToLower()}/{hashMd5Str}";
                    if (cEnums.eErrorCodes.SUCCESS != (eRetVal = cAmazonS3Uploader.UploadFile(cGlobalSettings.sRBTasksBucketName, sZipFile, sZipFile, hashStoreFileKey,
                                    () =>
                                    {
                                        // When UploadFile invokes this delegate the current
                                        // process is killed outright, so none of this method's
                                        // finally blocks, including temp cleanup and lock release,
                                        // get to run.
                                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                                        Environment.Exit(0);
                                }, hashMd5Str,
                                    fileSize, 99, true)))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("AWS Error Code: {0}", eRetVal);
                        //upload failed so clear the time out value to allow a retry.
                        cFnCallPointTimeCheck.ClearLastFnCallTime(cGlobalSettings.LastUploadUserSmartUploadTime);
                        return eRetVal;
                    }
                    //upload succeeded so remember the time of this upload
                    cFnCallPointTimeCheck.SetCurrentFnCallTimeStamp(cGlobalSettings.LastUploadUserSmartUploadTime);

                }
                finally
                {
                    // Only paths whose text contains the temp path are deleted, so a
                    // caller-supplied folder elsewhere survives; the test is a substring match,
                    // not a parent-folder check.
                    if (!string.IsNullOrEmpty(dirpath) && dirpath.Contains(cGlobalSettings.GetTempPath()))
                    {
                        Directory.Delete(dirpath,true);
                    }
                    if (!string.IsNullOrEmpty(sZipFile) && sZipFile.Contains(cGlobalSettings.GetTempPath()))
                    {
                        File.Delete(sZipFile);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from compression, hashing, upload or cleanup lands here as
                // CLIENT_FAILED, and on this path the stored timestamp is neither set nor cleared.
                cGlobalSettings.oLogger.WriteLogException($"{Assembly.GetExecutingAssembly().GetName().Name} Uploading generating smart summary to AWS", ex);
                return cEnums.eErrorCodes.CLIENT_FAILED;
            }
            finally
            {
                cGlobalSettings.LockUploadUserSmartInfoToAWS.SafeExitWriteLock();
            }
            // Reached only after a successful upload, because every failure above returns early,
            // so eRetVal is SUCCESS here.
            return eRetVal;
        }

        /// <summary>
        /// Same staging as CopySmartInfoToAWS, but the source is the organizer summary folder from
        /// PhotoOrganizerCore.cGlobalSettings, a separate settings class from the one used
        /// elsewhere in this file.
        /// </summary>
        public static string CopyPhotoOrganizeInfoToAWS()
        {
            try
            {
                string tempScanDir = cGlobalSettings.GetTempScanSerializedXmlDir();
                Computer computer = new Computer();
                computer.FileSystem.CopyDirectory(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath(), tempScanDir, true);
                return tempScanDir;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException($"{Assembly.GetExecutingAssembly().GetName().Name} Generating PhotoOrganizer summary to AWS", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same steps as UploadUserSmartInfoToAWS, but it takes LockUploadUserPOInfoToAWS, records
        /// LastUploadUserPOUploadTime, and stores the archive under a product segment ending in
        /// "POrganizer".
        /// </summary>
        public static cEnums.eErrorCodes UploadUserPhotoOrganizerInfoToAWS(string dirpath)
        {
            var eRetVal = cEnums.eErrorCodes.SUCCESS;
            string sZipFile = string.Empty;
            try
            {
                cGlobalSettings.LockUploadUserPOInfoToAWS.EnterWriteLock();
                try
                {
                    sZipFile = PathEx.Combine(cGlobalSettings.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".zip");
                    cFileCompression.CompressDirectory(dirpath, sZipFile);
                    long nFileSize = 0;
                    var hashMd5Str = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sZipFile, ref nFileSize);
                    if (nFileSize <= 0 || !cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(nFileSize))
                    {
                        return cEnums.eErrorCodes.CLIENT_FAILED;
                    }
                    // ToLower applies only to the product name before the suffix is appended, so
                    // "Foo" yields the segment "fooPOrganizer" with the suffix's capitals kept.
                    var hashStoreFileKey = $"{cGlobalSettings.sBucketName}/UserData/{cGlobalSettings.nUserId}/{cGlobalSettings.nUserMachineId}/Smart/{cGlobalSettings.GetProductName().ToLower() + "POrganizer"}/{hashMd5Str}";
                    if (cEnums.eErrorCodes.SUCCESS != (eRetVal = cAmazonS3Uploader.UploadFile(cGlobalSettings.sRBTasksBucketName, sZipFile, sZipFile, hashStoreFileKey,
                                    () =>
                                    {
                                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                                        Environment.Exit(0);
                                    }, hashMd5Str,
                                    nFileSize, 99, true)))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("AWS Error Code: {0}", eRetVal);
                        //upload failed so clear the time out value to allow a retry.
                        cFnCallPointTimeCheck.ClearLastFnCallTime(cGlobalSettings.LastUploadUserPOUploadTime);
                        return eRetVal;
                    }
                    //upload succeeded so remember the time of this upload
                    cFnCallPointTimeCheck.SetCurrentFnCallTimeStamp(cGlobalSettings.LastUploadUserPOUploadTime);
                }
                finally
                {
                    if (!string.IsNullOrEmpty(dirpath) && dirpath.Contains(cGlobalSettings.GetTempPath()))
                    {
                        Directory.Delete(dirpath, true);
                    }
                    if (!string.IsNullOrEmpty(sZipFile) && sZipFile.Contains(cGlobalSettings.GetTempPath()))
                    {
                        File.Delete(sZipFile);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException($"{Assembly.GetExecutingAssembly().GetName().Name}Uploading generating PhotoOrganizer summary to AWS", ex);
                return cEnums.eErrorCodes.CLIENT_FAILED;
            }
            finally
            {
                cGlobalSettings.LockUploadUserPOInfoToAWS.SafeExitWriteLock();
            }
            return eRetVal;
        }

        /// <summary>
        /// Downloads from the key prefix ending in "/", which has no hash segment, into a random
        /// temp zip, then replaces the organizer summary folder with the extracted contents; it
        /// holds the organizer upload lock so the two never overlap.
        /// </summary>
        public static cEnums.eErrorCodes DownloadUserPhotoOrganizerInfoToAWS()
        {
            var eRetVal = cEnums.eErrorCodes.SUCCESS;
            string sZipFile = string.Empty;
            try
            {
                cGlobalSettings.LockUploadUserPOInfoToAWS.EnterWriteLock();
                try
                {
                    var hashStoreFileKey = $"{cGlobalSettings.sBucketName}/UserData/{cGlobalSettings.nUserId}/{cGlobalSettings.nUserMachineId}/Smart/{cGlobalSettings.GetProductName().ToLower() + "POrganizer"}/";
                    sZipFile = hashStoreFileKey;

                    var tempScanDir = cGlobalSettings.GetTempScanSerializedXmlDir();

                    // From here on sZipFile holds the local download target, replacing the key
                    // assigned just above.
                    sZipFile = PathEx.Combine(cGlobalSettings.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".zip");

                    if (cEnums.eErrorCodes.SUCCESS != (eRetVal = cAmazonS3Uploader.DownloadFileFromS3(cGlobalSettings.sRBTasksBucketName,
                                        sZipFile,
                                        hashStoreFileKey, -1L, sZipFile, true, 3, bInternetFound => { }, () => { }, () => { }, (eProgress, eError) => { })))
                    {
                        // A failed download returns the uploader's code before the existing
                        // summary folder is touched, and the inner finally still deletes any
                        // partial zip.
                        return eRetVal;
                    }

                    if (!Directory.Exists(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath()))
                    {
                        Directory.CreateDirectory(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath());
                    }
                    // Existing summary files are kept by moving the whole folder into a random
                    // subfolder of G_APP_PROGRAM_DATA under the machine id, so extraction starts
                    // empty; a failed move is only logged, and extraction goes ahead over whatever
                    // is left.
                    if (Directory.GetFiles(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath()).Length > 0)
                    {
                        //move the files out of the directory!
                        try
                        {
                            var tempMoveDir =
                                PathEx.CombinePaths(cGlobalSettings.G_APP_PROGRAM_DATA,
                                    cGlobalSettings.nUserMachineId, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
                            Directory.CreateDirectory(tempMoveDir);
                            new Computer().FileSystem.MoveDirectory(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath(),
                                   tempMoveDir, true);
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException($"Downloading POrganizer info from AWS.", ex);
                        }
                    }

                    // MoveDirectory takes the summary folder itself away, so it has to be created
                    // again before extracting into it.
                    if (!Directory.Exists(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath()))
                    {
                        Directory.CreateDirectory(PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath());
                    }

                    cFileCompression.DecompressToDirectory(sZipFile, PhotoOrganizerCore.cGlobalSettings.GetOrganizeSummaryPath());
                    //delete the file.
                    FileFunctions.SafeDelete(sZipFile);
                }
                finally
                {
                    // Deleting again here covers the early return and any exception after the
                    // download started.
                    FileFunctions.SafeDelete(sZipFile);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Downloading POrganizer summary from AWS", ex);
                return cEnums.eErrorCodes.CLIENT_FAILED;
            }
            finally
            {
                cGlobalSettings.LockUploadUserPOInfoToAWS.SafeExitWriteLock();
            }
            return eRetVal;
        }
    }
}
