using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using ScanEngine.Utils;

namespace QuareRel.Engine.Storage
{
    /// <summary>
    /// The members of cAmazonS3 that its other pieces use and none of them declares.
    /// </summary>
    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Set while a transfer runs, so that its progress callbacks are passed on.
        /// </summary>
        private volatile bool bIsTransferRunning;

        /// <summary>
        /// Set while the parts of a multipart upload are being sent.
        /// </summary>
        private bool bIsInternetTemporarilyNotAvailable;

        /// <summary>
        /// The resume file of the current download (beside the downloaded file) and its reader.
        /// </summary>
        private string sResumeIniFilePath;
        private cIniFile oResumeIniFile;

        public S3StorageClass StorageClass = S3StorageClass.Standard;

        /// <summary>
        /// Told the upload id after each part that UploadFileMultiPart sends, so that the upload can
        /// be resumed.
        /// </summary>
        public Action<string> setResumeData;

        /// <summary>
        /// Sends one whole-file PutObject; an error is thrown to the caller, which maps it.
        /// </summary>
        private cEnums.eErrorCodes ExecuteS3Client(AmazonS3Client client, PutObjectRequest request)
        {
            request.StreamTransferProgress += AmazonUploadProgressEventCallback;
            try
            {
                using (client.PutObject(request) as IDisposable)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }
            }
            finally
            {
                request.StreamTransferProgress -= AmazonUploadProgressEventCallback;
            }
        }

        /// <summary>
        /// Passes the progress of the request being sent on to the listeners, as a copy.
        /// </summary>
        private void AmazonUploadProgressEventCallback(object sender, StreamTransferProgressArgs e)
        {
            // A stop (power change, cancel, idle transfer) ends the request being sent.
            if (AmazonS3Stop.bIsStopped)
                throw new OperationCanceledException("AmazonS3Stop");
            if (m_CurrentOperationStatus == null)
                return;
            m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
            m_CurrentOperationStatus.PercentDone = e.PercentDone;
            Progress?.Invoke(this, new structOperationStatus(m_CurrentOperationStatus));
        }

        /// <summary>
        /// The hex MD5 the engine keeps, in the base64 form the SDK sends as Content-MD5 (MD5Digest).
        /// </summary>
        private static string Md5HexToBase64(string sMd5Hex)
        {
            if (string.IsNullOrEmpty(sMd5Hex) || sMd5Hex.Length != 32)
                return null;
            byte[] oBytes = new byte[16];
            for (int i = 0; i < 16; i++)
                oBytes[i] = Convert.ToByte(sMd5Hex.Substring(i * 2, 2), 16);
            return Convert.ToBase64String(oBytes);
        }

        /// <summary>
        /// Deletes a download that failed its check, with its resume file, so that it is not
        /// resumed the next time.
        /// </summary>
        private void deleteDownLoadedFile(string sFilePath)
        {
            try
            {
                oResumeIniFile = null;
                if (File.Exists(sFilePath))
                    File.Delete(sFilePath);
                if (!string.IsNullOrEmpty(sResumeIniFilePath) && File.Exists(sResumeIniFilePath))
                    File.Delete(sResumeIniFilePath);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3.deleteDownLoadedFile", ex);
            }
        }
    }

    /// <summary>
    /// Section and key of a download's resume file.
    /// </summary>
    public static class FileMetaData
    {
        public const string ST_DOWNLOADEDBYTESCOUNT = "DownloadedBytesCount";
        public const string ST_LASTPARTCOMPLETED = "LastPartCompleted";
    }

    /// <summary>
    /// Gives a file the restore makes the current user as owner, with full control.
    /// </summary>
    public static class cFsNtfsHelper
    {
        public static void applyLocalOwnerAndOwnersPermissions(string sFilePath)
        {
            try
            {
                SecurityIdentifier oUser = WindowsIdentity.GetCurrent().User;
                FileSecurity oSecurity = File.GetAccessControl(sFilePath);
                oSecurity.SetOwner(oUser);
                oSecurity.AddAccessRule(new FileSystemAccessRule(oUser, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(sFilePath, oSecurity);
            }
            catch (Exception ex)
            {
                // Where the file system keeps no access lists (or the call is not supported) the
                // file keeps the rights it was created with.
                cGlobalSettings.oLogger.WriteLogException("cFsNtfsHelper.applyLocalOwnerAndOwnersPermissions", ex);
            }
        }
    }
}
