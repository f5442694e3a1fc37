/*
 * Downloads one S3 object to a local path in full. DownloadCompleteFile first asks GetS3FileSize
 * for the object's length, then issues its own GetObject through AmazonInvoke and streams the body
 * into a file pre-sized to that length, raising Progress about every five percent. It rejects the
 * result if the written length differs or, when asked, if the MD5 in the object metadata differs,
 * and then deletes the local file. The operations share m_CurrentOperationStatus and the resume
 * ini fields: each public call builds its own status and releases it in its finally block, so
 * progress handlers stay silent between calls. FSFileExists polls an async metadata request with a
 * one-minute limit, and small helpers read and write a byte count in a per-file ini.
 */
using System;
namespace QuareRel.Engine.Storage
{
    using Amazon;
    using Amazon.Runtime;
    using Amazon.S3;
    using Amazon.S3.Model;
    using ScanEngine.Utils;
    using QuareRel.Engine.Settings;
    using QuareRel.RightBackupClient;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.InteropServices;
    using System.Threading;

    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Reports only while a status exists and bIsTransferRunning is true. The figures are
        /// copied into the shared status, and listeners receive a separate structOperationStatus
        /// constructed from it rather than the shared instance itself.
        /// </summary>
        private void amzClient_StreamTransferProgress(object sender, StreamTransferProgressArgs e)
        {
            try
            {
                if (m_CurrentOperationStatus == null || !bIsTransferRunning)
                {
                    return;
                }
                m_CurrentOperationStatus.PercentDone = e.PercentDone;
                m_CurrentOperationStatus.TotalBytes = e.TotalBytes;
                m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
                structOperationStatus receivedCloned = new structOperationStatus(m_CurrentOperationStatus);
                Progress?.Invoke(this, receivedCloned);
            }
            catch (Exception ex)
            {
                // Any failure inside a listener or the copy is logged and swallowed, so a throwing
                // Progress handler does not end the transfer that raised it.
                cGlobalSettings.oLogger.WriteLog("stream_StreamTransferProgress- progressAction " + ex.Message, false);
            }
        }


        /// <summary>
        /// The ini sits beside the target with ".ini" appended to the full name, so "a.bin" gives
        /// "a.bin.ini".
        /// </summary>
        private string getIniFileFullFilepath(string filenameoriginal)
        {
            return String.Format("{0}.ini", filenameoriginal);
        }


        /// <summary>
        /// Returns the stored byte count, or 0 when the ini file is absent, the value is missing or
        /// not numeric, or reading throws. The ini object is created lazily and kept in
        /// oResumeIniFile for later calls.
        /// </summary>
        private long getDownloadedBytesCount()
        {
            try
            {
                if (System.IO.File.Exists(sResumeIniFilePath))
                {
                    if (oResumeIniFile == null)
                        oResumeIniFile = new cIniFile(sResumeIniFilePath);

                    string strBytesCount = oResumeIniFile.IniReadValue(FileMetaData.ST_DOWNLOADEDBYTESCOUNT, FileMetaData.ST_LASTPARTCOMPLETED);

                    int iResumablePartNumber = 0;

                    // int.TryParse leaves 0 for text it cannot parse, including counts above
                    // int.MaxValue, even though the method returns long.
                    int.TryParse(strBytesCount, out iResumablePartNumber);
                    return iResumablePartNumber;
                }
            }
            catch (Exception xEx)
            {
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3.getDownloadedBytesCount()", xEx);
            }
            return 0;
        }

        /// <summary>
        /// Writes the count as decimal text under the same section and key that
        /// getDownloadedBytesCount reads, creating the ini object if needed. It returns false and
        /// logs when the write throws.
        /// </summary>
        private bool setDownloadedBytesCount(long downloadedBytesCount)
        {
            try
            {
                if (oResumeIniFile == null)
                    oResumeIniFile = new cIniFile(sResumeIniFilePath);

                oResumeIniFile.IniWriteValue(FileMetaData.ST_DOWNLOADEDBYTESCOUNT, FileMetaData.ST_LASTPARTCOMPLETED, downloadedBytesCount.ToString());
                return true;
            }
            catch (Exception xEx)
            {
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3.setDownloadedBytesCount() ", xEx);
            }
            return false;
        }

        //if file size is not same, then its reason to download the file again. S3 content must be corrupt with earlier download
        public cEnums.eErrorCodes GetS3FileSize(string sFilePath, string sKeyName, long fileSize, System.Action<bool> callbackInternetStatus, System.Action InformS3Responded, ref long nFileSize, string _sBucketName = "")
        {
            // Reports the object's length through nFileSize. On SUCCESS this is the ContentLength
            // S3 returned; otherwise it is the fileSize passed in, unchanged. An empty
            // _sBucketName falls back to the sBucketName field.
            cEnums.eErrorCodes eReturnCode = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
            GetObjectRequest getObjectRequest = new GetObjectRequest
            { BucketName = string.IsNullOrEmpty(_sBucketName) ? sBucketName : _sBucketName, Key = sKeyName };
            {
                eReturnCode = AmazonInvoke(sKeyName, true, (amzClient) =>
                {
                    try
                    {
                        // InformS3Responded runs at the start of the lambda, before the GetObject
                        // request is sent.
                        InformS3Responded();
                        using (GetObjectResponse response = amzClient.GetObject(getObjectRequest))
                        {
                            if (response.Headers.ContentLength != fileSize)
                            {
                                // The captured parameter is overwritten here and copied into
                                // nFileSize after AmazonInvoke returns.
                                fileSize = response.Headers.ContentLength;
                            }
                        }
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                    catch (AmazonS3Exception amzaonEx)
                    {
                        // S3 service errors are mapped by ProcessAmazonException, while any other
                        // exception is logged and becomes AMZ_FAILED.
                        return ProcessAmazonException(amzaonEx);
                    }
                    catch (Exception xEx)
                    {
                        cGlobalSettings.oLogger.WriteLogException("cAmazonS3.DownloadCompleteFile()1", xEx);
                        return cEnums.eErrorCodes.AMZ_FAILED;
                    }
                });
            }
            nFileSize = fileSize;
            return eReturnCode;
        }

        /// <summary>
        /// Returns SUCCESS only when the whole body was written, its length matches and, if
        /// bVerifyMd5 is set, the hash matches. An empty sFilePath returns AMZ_INVALID_FILENAME
        /// before anything is touched. sStatus receives the exception message only when an
        /// exception reaches the outer catch.
        /// </summary>
        public cEnums.eErrorCodes DownloadCompleteFile(string sFilePath, string sKeyName, ref string sStatus, bool bVerifyMd5, long fileSize,
                                                        System.Action<bool> callbackInternetStatus, System.Action InformS3Responded, string _sBucketName = "")
        {
            cEnums.eErrorCodes eReturnCode = cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED;
            try
            {
                if (string.IsNullOrEmpty(sFilePath))
                {
                    return cEnums.eErrorCodes.AMZ_INVALID_FILENAME;
                }
                long nFileSize = 0;
                string _sBucketName_ = _sBucketName;
                // Points the resume ini at sFilePath plus ".ini" and opens a fresh ini object for
                // this call; the finally block drops it again.
                sResumeIniFilePath = getIniFileFullFilepath(sFilePath);
                oResumeIniFile = new cIniFile(sResumeIniFilePath);
                // Each call makes its own status, as the other calls do: the finally below released
                // the one of the call before.
                m_CurrentOperationStatus = new structOperationStatus();

                // The length S3 reports replaces the caller's fileSize only when that lookup
                // succeeds. Otherwise the caller's value sets the file length and drives the
                // checks below.
                if (cEnums.eErrorCodes.SUCCESS == GetS3FileSize(sFilePath, sKeyName, fileSize, callbackInternetStatus, InformS3Responded, ref nFileSize, _sBucketName_))
                    fileSize = nFileSize;

                eReturnCode = AmazonInvoke(sKeyName, true, (amzClient) =>
                {
                    GetObjectRequest getObjectRequest = new GetObjectRequest
                    {
                        BucketName = string.IsNullOrEmpty(_sBucketName_) ? sBucketName : _sBucketName_,
                        Key = sKeyName,
                    };
                    using (GetObjectResponse response = amzClient.GetObject(getObjectRequest))
                    {

                        // A body of zero or negative length ends the attempt with
                        // AMZ_OPERATION_STARTED before the local file is opened, so an existing
                        // local file is left as it is.
                        if (response.Headers.ContentLength <= 0)
                        {
                            return cEnums.eErrorCodes.AMZ_OPERATION_STARTED;
                        }

                        // Replaces the status built at the start of the call with one describing
                        // the download; the progress and completion events report this one.
                        m_CurrentOperationStatus = new structOperationStatus { CurrentOperation = OperationNames.CF_Download,
                                                                TotalFileSize = fileSize, Status = eOperationState.Started, RunningStatus = eRunningOperationState.Running };

                        //Immediately after downloading to local path, open the file
                        //so that no other process can modify the local file
                        using (FileStream fstream = new FileStream(sFilePath,
                                                                    FileMode.OpenOrCreate, FileAccess.Write,
                                                                    FileShare.Read))
                        {
                            //Reapply ownership permissions
                            cFsNtfsHelper.applyLocalOwnerAndOwnersPermissions(sFilePath);
                            // SetLength fixes the file at the expected size, growing or truncating
                            // any existing file. Writing starts at position 0, so earlier content
                            // is overwritten from the start rather than appended to.
                            fstream.SetLength(fileSize);

                            // The 500 KB buffer bounds each read, and a read may return fewer
                            // bytes.
                            var counter = new byte[500 * 1024];
                            using (var stream = response.ResponseStream)
                            {
                                int readCnt = 0;
                                float minPercentAlerts = 5.0f; //Could be filesize based
                                var nextPercArrivalAlert = minPercentAlerts;
                                var percentComplete = 0.0f;

                                while (0 < (readCnt = stream.Read(counter, 0, counter.Length)))
                                {
                                    fstream.Write(counter, 0, readCnt);
                                    // Percent is bytes written so far against fileSize. For a
                                    // 10,000,000-byte object, a first full chunk of 512,000 bytes
                                    // gives 5.12 percent, which reaches the 5 percent threshold.
                                    percentComplete = (((float)fstream.Position) / ((float)fileSize)) * 100;
                                    if (nextPercArrivalAlert <= percentComplete)
                                    {
                                        amzClient_StreamTransferProgress(this, new StreamTransferProgressArgs(readCnt, fstream.Position, fileSize));
                                        // The threshold moves one step per alert. When one chunk
                                        // jumps several steps, for example from 4 to 16 percent,
                                        // the following chunks keep alerting until the threshold
                                        // catches up.
                                        nextPercArrivalAlert += minPercentAlerts;
                                    }
                                }
                                // After the loop readCnt is 0, and this closing event reports
                                // fileSize as both transferred and total, whatever was actually
                                // written.
                                amzClient_StreamTransferProgress(this, new StreamTransferProgressArgs(readCnt, fileSize, fileSize));
                            }
                            cGlobalSettings.oLogger.WriteLogVerbose("DownFile: {0} Downloaded Completely {1} ", sKeyName, sFilePath);
                            // SetLength already made the file fileSize long, so the stream
                            // position, not the file length, shows how many bytes arrived. A short
                            // or long body fails here.
                            if (fileSize != fstream.Position)
                            {
                                string strSize = String.Format("{0} downloaded file has different/corrupt S3Size:{1} , DownloadedFile Size: {2}", sFilePath, fileSize, fstream.Position);
                                cGlobalSettings.oLogger.WriteLog(strSize, true);
                                deleteDownLoadedFile(sFilePath);//Delete the existing corrupt file otherwise it will be resumed next time
                                return cEnums.eErrorCodes.AMZ_FAILED;
                            }

                            if (bVerifyMd5)
                            {
                                // The hash reads the file this stream still holds open (shared for reading).
                                fstream.Flush();
                                string sDownLoadedFileMD5 = getLocalFileHash(sFilePath);
                                // The expected hash is the metadata value named by
                                // AWS_FILE_HASH_METADATA_NAME, with surrounding double quotes
                                // removed.
                                string sOriginalMd5 = response.Metadata[cGlobalSettings.AWS_FILE_HASH_METADATA_NAME].Trim('\"');
                                if (false == sDownLoadedFileMD5.IsEqualTo(sOriginalMd5))
                                {
                                    try
                                    {
                                        //throw exception to delete the existing corrupt file
                                        //otherwise it will be resumed next time
                                        throw new Exception(String.Format("{0} downloaded file has different md5 as in S3 {1} ",
                                                                            sFilePath, sKeyName));
                                    }
                                    catch (Exception xEx)
                                    {
                                        // The local file is deleted before the exception is
                                        // rethrown, so a hash mismatch surfaces as an exception
                                        // rather than as a return code.
                                        deleteDownLoadedFile(sFilePath);
                                        throw xEx;
                                    }
                                }
                            }
                        }
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose("Downloaded File {0} at {1} ",
                                                            sFilePath, System.DateTime.Now.ToLongTimeString());
                    // Completion is marked on the download's status and passed to Progress as the
                    // shared instance itself, unlike the progress events, which pass copies.
                    m_CurrentOperationStatus.Status = eOperationState.Completed;
                    m_CurrentOperationStatus.RunningStatus = eRunningOperationState.NotRunning;
                    if (Progress != null)
                    {
                        Progress(this, m_CurrentOperationStatus);
                    }

                    return cEnums.eErrorCodes.SUCCESS;
                });

            }
            catch (Exception xEx)
            {
                int lastError = 0;
                // The last Win32 error is read only for IOException, such as a failure while
                // opening or writing the target file.
                if (xEx is IOException)
                {
                    lastError = Marshal.GetLastWin32Error();
                }
                sStatus = xEx.Message;
                cGlobalSettings.oLogger.WriteLog(String.Format("cAmazonS3.DownloadCompleteFile() {0}", sStatus), false);
                eReturnCode = ProcessBaseException(xEx);
                // The status made at the start of the call, or the download's own once the object answered.
                m_CurrentOperationStatus.Status = eOperationState.Error;
                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.NotRunning;
                if (Progress != null)
                {
                    Progress(this, m_CurrentOperationStatus);
                }

                // 32 is the Win32 sharing-violation code. It overrides the code from
                // ProcessBaseException after Progress has already reported the error.
                if (lastError == 32)
                {
                    eReturnCode = cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION;
                }
            }
            finally
            {
                // Disposes and clears the status on every exit, including early returns inside the
                // try, so progress callbacks arriving afterwards find null and return without
                // reporting.
                if (m_CurrentOperationStatus != null)
                {
                    m_CurrentOperationStatus.TryDispose();
                    m_CurrentOperationStatus = null;
                }
                // sResumeIniFilePath is kept and only the ini object is dropped, so a helper
                // called later reopens that path lazily.
                oResumeIniFile = null;
            }
            return eReturnCode;
        }

        /// <summary>
        /// Applies the same reporting rule as the stream handler to the SDK's write-to-file
        /// progress: nothing is raised without a status or while bIsTransferRunning is false, and
        /// listeners get a copy.
        /// </summary>
        private void amzClient_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e)
        {
            try
            {
                if (m_CurrentOperationStatus == null || !bIsTransferRunning)
                {
                    return;
                }
                m_CurrentOperationStatus.PercentDone = e.PercentDone;
                m_CurrentOperationStatus.TotalBytes = e.TotalBytes;
                m_CurrentOperationStatus.TransferredBytes = e.TransferredBytes;
                structOperationStatus receivedCloned = new structOperationStatus(m_CurrentOperationStatus);
                Progress?.Invoke(this, receivedCloned);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog("amzClient_WriteObjectProgressEvent- progressAction " + ex.Message, false);
            }
        }


        /// <summary>
        /// Returns SUCCESS when a metadata request for sKeyName in BUCKET_NAME completes within a
        /// minute. S3 errors go through ProcessAmazonException, and any other exception leaves
        /// AMZ_FAILED.
        /// </summary>
        public cEnums.eErrorCodes FSFileExists(string sUploadFileID, string sKeyName, long ContentLength, bool bVerifyHash = true)
        {
            cEnums.eErrorCodes eReturnCode = cEnums.eErrorCodes.AMZ_FAILED;
            try
            {
                m_CurrentOperationStatus = new structOperationStatus();
                m_CurrentOperationStatus.CurrentOperation = OperationNames.VerifyFile;

                eReturnCode = AmazonInvoke(sKeyName, true, (amzClient) =>
                {
                    GetObjectMetadataRequest metadataRequest = new GetObjectMetadataRequest
                    {
                        //We will only check the Size because the user could have changed last write time.
                        BucketName = BUCKET_NAME,
                        Key = sKeyName
                    };
                    // The async call is polled every millisecond instead of awaited. After one
                    // minute, a timeout exception with its own Source is thrown out of the lambda.
                    System.IAsyncResult asynch = amzClient.GetObjectMetadataAsync(metadataRequest);
                    DateTime enddatetime = DateTime.Now.AddMinutes(1);
                    while (false == asynch.IsCompleted)
                    {
                        System.Threading.Thread.Sleep(1);
                        if (DateTime.Now > enddatetime)
                        {
                            cGlobalSettings.oLogger.WriteLog(String.Format("cAmazonS3.GetObjectMetadata aborted {0} ", DateTime.Now), false);
                            Exception xEx = new Exception("GetObjectMetadata Timed-Out ");
                            xEx.Source = "cAmazonS3.FSFileExists-TimeOut";
                            throw xEx;
                        }
                    }

                    // The answer is read: a missing object (404) throws here instead of counting as found.
                    ((System.Threading.Tasks.Task)asynch).GetAwaiter().GetResult();
                    // The logged size is the caller's ContentLength, not a value read from the
                    // response.
                    cGlobalSettings.oLogger.WriteLogVerbose("{0} has Size(in Bytes) {1}", sKeyName, ContentLength);
                    return cEnums.eErrorCodes.SUCCESS;
                });
                // The finally block still runs after this return and releases the VerifyFile
                // status.
                return eReturnCode;
            }
            catch (AmazonS3Exception amzaonEx)
            {
                cGlobalSettings.oLogger.WriteLogException("amzClient_WriteObjectProgressEvent", amzaonEx);
                eReturnCode = ProcessAmazonException(amzaonEx);
            }
            catch (Exception xEx)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("cAmazonS3.FSFileExists {0}", xEx.Message), false);
            }
            finally
            {
                if (m_CurrentOperationStatus != null)
                {
                    m_CurrentOperationStatus.TryDispose();
                    m_CurrentOperationStatus = null;
                }
            }
            return eReturnCode;
        }
        /// <summary>
        /// Returns the MD5 of the file on disk as trimmed lowercase text, for comparison with the
        /// metadata hash. Any exception from hashing propagates to the caller.
        /// </summary>
        private string getLocalFileHash(string sFilePath)
        {
            cFileHashAlgorithm hash = null;
            try
            {
                using (hash = new cFileHashAlgorithm())
                    return hash.GetMd5Hash(sFilePath).Trim().ToLower();
            }
            finally
            {
                hash.TryDispose();
                hash = null;
            }
        }

        /// <summary>
        /// Nothing is held here; per-call state is released in each operation's finally block.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
