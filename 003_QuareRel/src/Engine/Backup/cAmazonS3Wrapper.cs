/*
 * Runs each storage operation (upload, existence check or download) against Amazon S3 or Google
 * Storage on its own worker thread, while the calling thread polls that worker once a second. The
 * polling lets cancellation, a restart request, a machine suspend or resume, or a long stall
 * without progress stop the work. Each public entry point (UploadFile, FileExists, DownloadFile)
 * starts a thread running the matching l_ method, which builds a fresh cAmazonS3 client with
 * InitializeAmazonS3, picks a single-request or multipart transfer and disposes the client. Client
 * progress callbacks refresh LastProgressWasOn, which the watchdog in
 * WaitUntilThreadOpperationComplete reads to detect stalls, and forward percentages through the
 * Progress event. The thread fields are shared so that StopAllThreads can abort whichever worker
 * is still running.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Amazon.Runtime;
using IPCCommunication;
using Microsoft.Win32;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Storage;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Backup
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets code in another AppDomain hold a proxy to one instance
    /// instead of a copy, so progress events and results cross the boundary by reference.
    /// </summary>
    public class cAmazonS3Wrapper : MarshalByRefObject
    {
        /// <summary>
        /// Display name stamped into every progress report. It is set from DisplayPath for uploads
        /// and from _sCurrentFile for downloads, but not by FileExists.
        /// </summary>
        private string sCurrentFile;
        public event delBackupProgress Progress;
        /// <summary>
        /// Last percentage forwarded through Progress, used to drop repeated reports. Uploads and
        /// downloads reset it to 0 at their start.
        /// </summary>
        private long CurrentProgress;
        /// <summary>
        /// When not null, MakeExecutionDone unloads this AppDomain as part of a stop.
        /// </summary>
        private AppDomain domain;
        /// <summary>
        /// Selects credentials in InitializeAmazonS3: AmazonS3 uses the S3 keys and any other value
        /// uses the Google Storage keys. The bucket switches to the Google bucket only for exactly
        /// GoogleStorage.
        /// </summary>
        public StorageType storageType;
        /// <summary>
        /// Starts true and is overwritten from the download client after each download that
        /// completes without an exception.
        /// </summary>
        public bool bIsFileHashMatchedWithETag;
        /// <summary>
        /// Worker threads for the three operations, kept in fields so StopAllThreads can find and
        /// abort them from a progress callback or the watchdog.
        /// </summary>
        private Thread t_UploadFile = null;
        private Thread t_DownloadFile = null;
        private Thread t_FileExists = null;
        /// <summary>
        /// Time of the last progress callback of any kind. It is not reset when a new operation
        /// starts, so the first idle check of an operation measures from the previous operation's
        /// last callback or from construction.
        /// </summary>
        private DateTime LastProgressWasOn;

        public cAmazonS3Wrapper()
        {
            this.sCurrentFile = string.Empty;
            bIsFileHashMatchedWithETag = true;
            this.LastProgressWasOn = DateTime.Now;
            // Loads the proxy settings once, up front, so every client built later copies the
            // current proxy host, port, flag and credentials.
            cGlobalSettings.oScanSettings.LoadProxySettings();
        }

        /// <summary>
        /// Low-bandwidth mode always returns 8192 bytes. Otherwise retries 0 through 10 use the
        /// configured PUT or GET buffer, and any later retry falls back to 8192; for example
        /// NoOfRetry 11 with PUT yields 8192.
        /// </summary>
        public int GetBufferSize(int NoOfRetry, WebRequestType webRequestType)
        {
            if (cGlobalSettings.oScanSettings.oGeneral.UseLowBandwidth)
            {
                return 8192;
            }

            if (NoOfRetry <= 10)
            {
                if (webRequestType == WebRequestType.PUT)
                {
                    return cGlobalSettings.BufferSizePUT;
                }
                else
                {
                    return cGlobalSettings.BufferSizeGET;
                }
            }

            return 8192;
        }

        /// <summary>
        /// Builds a new client for a single operation and clears the shared AmazonS3Stop flag,
        /// which MakeExecutionDone and the power-mode handler raise to stop work.
        /// </summary>
        public cAmazonS3 InitializeAmazonS3(int NoOfRetry, WebRequestType webRequestType, string bucketName = "", string serviceURL = "")
        {
            AmazonS3Stop.bIsStopped = false;
            // For GoogleStorage the bucket is always the global Google bucket and bucketName is
            // ignored; otherwise a non-empty bucketName wins over the global S3 bucket. Timeout,
            // read-write timeout, connection limit and idle time come from the PUT or GET pair
            // matching webRequestType.
            cAmazonS3 oAmazonS3 = new cAmazonS3()
            {
                sAccessKeyID = (storageType == StorageType.AmazonS3) ? cGlobalSettings.sAccessKey : cGlobalSettings.sGoogleStorageAccessKey,
                sSecretKey = (storageType == StorageType.AmazonS3) ? cGlobalSettings.sSecretKey : cGlobalSettings.sGoogleStorageSecretKey,
                sSessionToken = (storageType == StorageType.AmazonS3) ? cGlobalSettings.sSessionToken : cGlobalSettings.sGoogleStorageSessionToken,
                ServiceURL = serviceURL,
                BUCKET_NAME = (storageType == StorageType.GoogleStorage) ? cGlobalSettings.sGoogleStorageBucketName : (string.IsNullOrEmpty(bucketName) ? cGlobalSettings.sBucketName : bucketName),
                PART_SIZE = NoOfRetry > 10 ? 5 * 1024 * 1024 : 5 * 1024 * 1024,
                BufferSize = GetBufferSize(NoOfRetry, webRequestType),
                ProxyHost = cGlobalSettings.oScanSettings.IPAddress,
                ProxyPort = cGlobalSettings.oScanSettings.Port,
                UseProxy = cGlobalSettings.oScanSettings.UseProxy,
                UserName = cGlobalSettings.oScanSettings.UserName,
                Passoword = cGlobalSettings.oScanSettings.Passoword,
                Timeout = webRequestType == WebRequestType.PUT ? cGlobalSettings.HttpWebRequestTimeoutPUT : cGlobalSettings.HttpWebRequestTimeoutGET,
                ReadWriteTimeout = webRequestType == WebRequestType.PUT ? cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT : cGlobalSettings.HttpWebRequestReadWriteTimeoutGET,
                ConnectionLimit = webRequestType == WebRequestType.PUT ? cGlobalSettings.ServicePointManagerConnectionLimitPUT : cGlobalSettings.ServicePointManagerConnectionLimitGET,
                MaxServicePointIdleTime = webRequestType == WebRequestType.PUT ? cGlobalSettings.ServicePointManagerMaxServicePointIdleTimePUT : cGlobalSettings.ServicePointManagerMaxServicePointIdleTimeGET
            };

            return oAmazonS3;
        }

        /// <summary>
        /// Called from Client. Used to give user a seamless upload experience if system goes into suspend/resume mode
        /// </summary>
        public cEnums.eErrorCodes UploadFile(string sUploadFilePath, string sUploadFileID, string sFileMd5, long nUploadFileSize, int nUploadType, string DisplayPath, int NoOfRetry, Action<bool> callbackInternetStatus, Func<string> GetUploadResumeData, Action<string> SetUploadResumeData, Action DeleteResumeData, Action PowerModeResume, string bucketName = "", string serviceURL = "", List<KeyValuePair<string, string>> MetaDataListToSet = null)
        {
            // The worker lambda captures m_eRet and writes its result there. The wait only returns
            // once Join succeeds, so the value read afterwards is the worker's final one unless it
            // is overridden below.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            t_UploadFile = null;
            try
            {
                t_UploadFile = new Thread(() => m_eRet = l_UploadFile(sUploadFilePath, sUploadFileID, sFileMd5, nUploadFileSize, nUploadType, DisplayPath, NoOfRetry, callbackInternetStatus, GetUploadResumeData, SetUploadResumeData, DeleteResumeData, bucketName, serviceURL, MetaDataListToSet))
                {
                    Name = "l_UploadFile"
                };
                t_UploadFile.Start();

                // A resume seen by the wait is reported through PowerModeResume.
                cEnums.eErrorCodes sOutput = this.WaitUntilThreadOpperationComplete<cEnums.eErrorCodes>(t_UploadFile, PowerModeResume, string.Format("do{{}}while following ({0}, {1}, {2}, {3}, {4}, {5}, {6})", sUploadFilePath, DisplayPath, sFileMd5, nUploadFileSize, nUploadType, NoOfRetry, serviceURL));
                // After a resume, m_eRet still holds whatever the stopped worker returned; only
                // the callback signals the resume.
                if (sOutput == cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME)
                {
                    PowerModeResume?.Invoke();
                }
                // Cancellation overrides the worker's result unless the wait ended on a system resume.
                if (cGlobalSettings.IsCancellationRequested() && sOutput != cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME)
                {
                    m_eRet = cEnums.eErrorCodes.BACKUP_CANCELLED;
                }
                
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->UploadFile", ex);
            }
            catch (Exception ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->UploadFile", ex);
            }
            return m_eRet;
        }

        /// <summary>
        /// Called by wrapper(from client). Gives user a seamless upload experience in case system goes into suspend/resume mode
        /// </summary>
        public cEnums.eErrorCodes l_UploadFile(string sUploadFilePath, string sUploadFileID, string sFileMd5, long nUploadFileSize, int nUploadType, string DisplayPath, int NoOfRetry, Action<bool> callbackInternetStatus, Func<string> GetUploadResumeData, Action<string> SetUploadResumeData, Action DeleteResumeData, string bucketName = "", string serviceURL = "", List<KeyValuePair<string, string>> MetaDataListToSet = null)
        {
            // Worker body for UploadFile. It returns the client's result code, or AMZ_FAILED if
            // anything throws, and always disposes the client before returning.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            cAmazonS3 oUploadServices = null;
            string sUploadedFileVersionID = string.Empty;
            if (GetUploadResumeData != null)
            {
                // This call's return value is discarded here; the same delegate is also handed to
                // the multipart upload.
                GetUploadResumeData();
            }

            // Resetting to 0 means a report equal to the previous file's last percentage is still
            // forwarded; only a first report of 0 is dropped as a repeat.
            CurrentProgress = 0;
            try
            {
                oUploadServices = InitializeAmazonS3(NoOfRetry, WebRequestType.PUT, bucketName, serviceURL);

                // In low-bandwidth mode every upload attempt pauses for the configured interval
                // before any data is sent.
                if (cGlobalSettings.oScanSettings.oGeneral.UseLowBandwidth)
                    Thread.Sleep(cGlobalSettings.LowBandwith_DelayInterval);

                sCurrentFile = DisplayPath;
                {
                    // Multipart is used only when no service URL is given and the size exceeds
                    // 5,242,880 bytes. A file of exactly 5 MiB, or any upload to a custom service
                    // URL, goes as a single request.
                    if (string.IsNullOrEmpty(serviceURL) && nUploadFileSize > 5 * 1024 * 1024)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Upload.AmazonS3.UploadMultiPart.Start", sUploadFilePath, DisplayPath, sFileMd5, nUploadFileSize, nUploadType);
                        // The multipart client reports an overall percentage, so its handler
                        // forwards PercentDone unchanged.
                        oUploadServices.Progress += new delProgress(oMultiPartUpload_Progress);
                        m_eRet = oUploadServices.UploadMultiPart(sUploadFilePath, sUploadFileID, sFileMd5, nUploadFileSize, nUploadType, DisplayPath, 3, 10000, cGlobalSettings.bVerifyMd5, callbackInternetStatus, GetUploadResumeData, SetUploadResumeData, DeleteResumeData);
                        cGlobalSettings.oLogger.WriteLogVerbose("Upload.AmazonS3.UploadMultiPart.End", sUploadFilePath, DisplayPath, sFileMd5, nUploadFileSize, nUploadType);
                    }
                    else
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Upload.AmazonS3.UploadCompleteFile.Start", sUploadFilePath, DisplayPath, sFileMd5, nUploadFileSize, nUploadType);
                        // The single-request path uses the handler that combines completed part
                        // count with the current part's percentage.
                        oUploadServices.Progress += new delProgress(m_oUploadServices_Progress);
                        m_eRet = oUploadServices.UploadCompleteFile(sUploadFilePath, sUploadFileID, sFileMd5, ref sUploadedFileVersionID, cGlobalSettings.bVerifyMd5, MetaDataListToSet);
                        cGlobalSettings.oLogger.WriteLogVerbose("Upload.AmazonS3.UploadCompleteFile.End", sUploadFilePath, DisplayPath, sFileMd5, nUploadFileSize, nUploadType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the client becomes AMZ_FAILED, which UploadFile returns
                // unless cancellation overrides it.
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->UploadFile", ex);
            }
            finally
            {
                //Dispose the Amazon services
                oUploadServices.TryDispose();
                oUploadServices = null;
                // The worker pauses 351 ms after disposing, and the caller's Join cannot succeed
                // until this pause ends.
                Thread.Sleep(351);
            }
            return m_eRet;
        }

        /// <summary>
        /// Called from Client. Gives user a seamless user experience in case system gets into suspend/resume mode.
        /// </summary>
        public cEnums.eErrorCodes FileExists(string sUploadFileID, string sFileMd5, long ContentLength, int NoOfRetry, Action PowerModeResume, string bucketName = "", string serviceURL = "", bool bVerifyHash = true)
        {
            // Unlike upload and download, the wait's result is ignored here. A resume does not
            // trigger the callback from this method, and any cancellation request replaces the
            // worker's answer with BACKUP_CANCELLED.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            t_FileExists = null;
            try
            {
                t_FileExists = new Thread(() => m_eRet = l_FileExists(sUploadFileID, sFileMd5, ContentLength, NoOfRetry, bucketName, serviceURL, bVerifyHash))
                {
                    Name = "l_FileExists"
                };
                t_FileExists.Start();

                this.WaitUntilThreadOpperationComplete<cEnums.eErrorCodes>(t_FileExists, PowerModeResume, string.Format("FileExists.do{{}}while following ({0}, {1}, {2}, {3}, {4})", sUploadFileID, sFileMd5, ContentLength, NoOfRetry, serviceURL));
                if (cGlobalSettings.IsCancellationRequested())
                {
                    m_eRet = cEnums.eErrorCodes.BACKUP_CANCELLED;
                }
                
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->FileExists", ex);
            }
            catch (Exception ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->FileExists", ex);
            }
            return m_eRet;
        }

        /// <summary>
        /// Called from wrapper(from client). Gives user a seamless user experience in case system goes into suspend/resume mode.
        /// </summary>
        public cEnums.eErrorCodes l_FileExists(string sUploadFileID, string sFileMd5, long ContentLength, int NoOfRetry, string bucketName = "", string serviceURL = "", bool bVerifyHash = true)
        {
            // Checks a stored object against the ID, MD5 and length using GET settings. On an
            // exception it only logs, so the result stays NONE rather than a failure code.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            cAmazonS3 oDownloadServices = null;
            try
            {
                oDownloadServices = InitializeAmazonS3(NoOfRetry, WebRequestType.GET, bucketName, serviceURL);
                // Attaching a handler means any callback during the check also refreshes
                // LastProgressWasOn for the watchdog.
                oDownloadServices.Progress += new delProgress(m_oUploadServices_Progress);
                cGlobalSettings.oLogger.WriteLogVerbose("getChecksum for upload=" + sFileMd5 + "::", false);
                m_eRet = oDownloadServices.FSFileExists(sUploadFileID, sFileMd5, ContentLength, bVerifyHash);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->FileExists", ex);
            }
            finally
            {
                //Dispose the Amazon services
                oDownloadServices.TryDispose();
                oDownloadServices = null;
                // Logged in finally, so the final code is recorded whether the check succeeded or
                // threw.
                cGlobalSettings.oLogger.WriteLogVerbose("getChecksum for upload=" + sFileMd5 + "::Return value=" + m_eRet.ToString(), false);
            }
            return m_eRet;
        }

        /// <summary>
        /// Called from Client to Download file
        /// </summary>
        public cEnums.eErrorCodes DownloadFile(string sDownloadFilePath, string sDownloadFileId, long nDownloadFileSize, string _sCurrentFile, int NoOfRetry, Action<bool> callbackInternetStatus, Action PowerModeResume, Action InformS3Responded, bool bVerifyMd5 = true, string _sBucketName = "")
        {
            // Cancellation maps to CLIENT_RESTORE_CANCELED here. A resume seen by the wait only
            // blocks that override; this method does not invoke PowerModeResume itself.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            t_DownloadFile = null;
            try
            {
                t_DownloadFile = new Thread(() => m_eRet = l_DownloadFile(sDownloadFilePath, sDownloadFileId, nDownloadFileSize, _sCurrentFile, NoOfRetry, callbackInternetStatus, InformS3Responded, bVerifyMd5, _sBucketName))
                {
                    Name = "l_DownloadFile"
                };
                t_DownloadFile.Start();

                cEnums.eErrorCodes sOutput = this.WaitUntilThreadOpperationComplete<cEnums.eErrorCodes>(t_DownloadFile, PowerModeResume, string.Format("do{{}}while following ({0}, {1}, {2}, {3}, {4})", sDownloadFilePath, _sCurrentFile, sDownloadFileId, nDownloadFileSize, NoOfRetry));
                if (cGlobalSettings.IsCancellationRequested() && sOutput!= cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME)
                {
                    m_eRet = cEnums.eErrorCodes.CLIENT_RESTORE_CANCELED;
                }
                
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->DownloadFile", ex);
            }
            catch (Exception ex)
            {
                m_eRet = cEnums.eErrorCodes.AMZ_FAILED;
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->DownloadFile", ex);
            }
            return m_eRet;
        }

        /// <summary>
        /// Called from wrapper(from client). Gives user a seamless user experience in case system goes into suspend/resume mode.
        /// </summary>
        public cEnums.eErrorCodes l_DownloadFile(string sDownloadFilePath, string sDownloadFileId, long nDownloadFileSize, string _sCurrentFile, int NoOfRetry, Action<bool> callbackInternetStatus, Action InformS3Responded, bool bVerifyMd5 = true, string _sBucketName = "")
        {
            // Worker body for DownloadFile. It returns the client's code, AMAZON_EXCEPTION on an
            // exception unless a restore stop is flagged, and always disposes the client.
            cEnums.eErrorCodes m_eRet = cEnums.eErrorCodes.NONE;
            cAmazonS3 oDownloadServices = null;
            try
            {
                string sDownloadedVersionID = string.Empty;
                CurrentProgress = 0;
                sCurrentFile = _sCurrentFile;
                // Downloads use the given bucket (or the global one when empty) and the default
                // endpoint for initialization.
                oDownloadServices = InitializeAmazonS3(NoOfRetry, WebRequestType.GET, _sBucketName);
                oDownloadServices.Progress += new delProgress(m_oUploadServices_Progress);

                // Files over 5,242,880 bytes are downloaded in parts; a 6 MiB file, for example,
                // takes DownloadMultiPart. The single-request path also receives the expected size
                // and the bucket name.
                if (nDownloadFileSize > 5 * 1024 * 1024)
                {
                    m_eRet = oDownloadServices.DownloadMultiPart(sDownloadFilePath, sDownloadFileId, ref sDownloadedVersionID, bVerifyMd5, 3, 10000, callbackInternetStatus, InformS3Responded);
                }
                else
                {
                    m_eRet = oDownloadServices.DownloadCompleteFile(sDownloadFilePath, sDownloadFileId, ref sDownloadedVersionID, bVerifyMd5, nDownloadFileSize, callbackInternetStatus, InformS3Responded, _sBucketName);
                }
                // Copied only when a download call returned normally; after an exception the flag
                // keeps its earlier value.
                bIsFileHashMatchedWithETag = oDownloadServices.bIsFileHashMatchedWithETag;
                

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Client->cAmazonS3Wrapper->DownloadFile", ex);
                // When bIsRestoreStop is set, an exception leaves m_eRet at NONE instead of
                // reporting AMAZON_EXCEPTION.
                if (!cGlobalSettings.bIsRestoreStop)
                {
                    m_eRet = cEnums.eErrorCodes.AMAZON_EXCEPTION;
                }
            }
            finally
            {
                //Dispose the Amazon services
                oDownloadServices.TryDispose();
                oDownloadServices = null;
            }
            return m_eRet;
        }

        /// <summary>
        /// Handles multipart upload progress under the global progress write lock, so callbacks
        /// from concurrent transfers are handled one at a time. On cancellation it aborts the
        /// workers instead of reporting.
        /// </summary>
        private void oMultiPartUpload_Progress(object sender, structOperationStatus operations)
        {
            try
            {
                cGlobalSettings.LockoManagerUploadAmazonS3_Progress.EnterWriteLock();
                // The timestamp is updated before any early return, so duplicate or invalid
                // reports still count as activity for the stall watchdog.
                this.LastProgressWasOn = DateTime.Now;
                if (cGlobalSettings.IsCancellationRequested())
                {
                    StopAllThreads();
                    return;
                }
                if (Progress == null || this.CurrentProgress == operations.PercentDone)
                    return;
                if (operations.TotalFileSize <= 0 || operations.TotalParts < 0)
                    return;
                // CurrentProgress is recorded only after subscribers return. If a subscriber
                // throws, the same percentage is offered again on the next callback.
                Progress(this, new stCompleteProgress() { TotalFileSize = operations.TotalFileSize, sCurrentFileName = this.sCurrentFile, CurrentFileProgress = operations.PercentDone, oProgressType = eProgressType.ProgressUploadDownload });
                this.CurrentProgress = operations.PercentDone;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3Wrapper.oMultiPartUpload_Progress", ex);
            }
            finally
            {
                cGlobalSettings.LockoManagerUploadAmazonS3_Progress.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Turns part-level progress into an overall percentage: (parts done × 100 + current part
        /// percent) / total parts. For example, 1 of 4 parts done with the current part at 50%
        /// gives 150 / 4 = 37 by integer division.
        /// </summary>
        private void m_oUploadServices_Progress(object sender, structOperationStatus operations)
        {
            try
            {
                cGlobalSettings.LockoManagerUploadAmazonS3_Progress.EnterWriteLock();
                this.LastProgressWasOn = DateTime.Now;
                if (cGlobalSettings.IsCancellationRequested())
                {
                    StopAllThreads();
                    return;
                }
                if (Progress != null)
                {
                    // Because this local is named eProgressType, the enum below is reached through
                    // its full namespace.
                    stCompleteProgress eProgressType = new stCompleteProgress();
                    eProgressType.TotalFileSize = operations.TotalFileSize;
                    eProgressType.sCurrentFileName = sCurrentFile;
                    if (operations.TotalFileSize <= 0 || operations.TotalParts < 0)
                        return;

                    // Nothing is forwarded once the part count reaches the total, so this handler
                    // never emits a report for the finished state.
                    if (operations.NoOfPartsUploadedOrDownloaded != operations.TotalParts)
                    {
                        long PercentDone = (operations.NoOfPartsUploadedOrDownloaded * 100 + operations.PercentDone) / operations.TotalParts;
                        // Values above 100 and repeats of the last forwarded value are dropped.
                        if (PercentDone <= 100 && CurrentProgress != PercentDone)
                        {
                            CurrentProgress = PercentDone;
                            eProgressType.CurrentFileProgress = PercentDone;
                            eProgressType.oProgressType = IPCCommunication.eProgressType.ProgressUploadDownload;
                            Progress(this, eProgressType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cAmazonS3Wrapper.m_oUploadServices_Progress", ex);
            }
            finally
            {
                cGlobalSettings.LockoManagerUploadAmazonS3_Progress.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Polls the worker with one-second Joins until it exits, listening to power-mode changes
        /// meanwhile. It returns CLIENT_SYSTEM_POWERMODE_RESUME if the last mode seen was Resume,
        /// otherwise SUCCESS, and never returns the worker's own result.
        /// </summary>
        private cEnums.eErrorCodes WaitUntilThreadOpperationComplete<T>(Thread t, Action PowerModeResume, string sOperatioType)
        {
            bool bSystemRestored = false;
            PowerModes sPowerModes = PowerModes.StatusChange;

            // Suspend and Resume both raise the stop flag and mark the wait for a restart stop.
            // Only the last mode seen decides the return value, so suspend followed by resume
            // yields the resume code, while suspend alone yields SUCCESS.
            void PowerModeChanged(object sender, PowerModeChangedEventArgs e)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Power Mode changed to {0}.{1}", e.Mode, sOperatioType);
                sPowerModes = e.Mode;
                switch (e.Mode)
                {
                    case PowerModes.Resume:
                        AmazonS3Stop.bIsStopped = true;
                        bSystemRestored = true;
                        break;
                    case PowerModes.Suspend:
                        AmazonS3Stop.bIsStopped = true;
                        bSystemRestored = true;
                        break;
                    case PowerModes.StatusChange:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            // Full stop: raises the stop flag, aborts running worker threads, calls the global
            // StopAll and unloads the domain when one is set.
            void MakeExecutionDone()
            {
                AmazonS3Stop.bIsStopped = true;
                StopAllThreads();
                cGlobalSettings.StopAll();
                if (domain != null)
                {
                    AppDomain.Unload(domain);
                }
            }

            SystemEvents.PowerModeChanged += PowerModeChanged;

            bool bDisconnetSocket = false;
            bool bRestartthread = false;
            while (!t.Join(1000))
            {
                // While cancellation is requested, the full stop repeats every second until the
                // worker exits.
                if (cGlobalSettings.IsCancellationRequested())
                {
                    MakeExecutionDone();
                } else if (bSystemRestored || cGlobalSettings.bRestartProcess)
                {
                    // A restart stop runs only once per wait. After it, every later iteration
                    // continues early, skipping the idle checks below for the rest of the wait.
                    if (bRestartthread)
                    {
                        continue;
                    }
                    bRestartthread = true;
                    MakeExecutionDone();
                    cGlobalSettings.oLogger.WriteLogVerbose("Package successfully cancelled.{0}", sOperatioType);
                    // The global restart request is cleared once handled, so a later wait does not
                    // act on it again.
                    cGlobalSettings.bRestartProcess = false;
                }

                var idleTime = DateTime.Now - this.LastProgressWasOn;
                // Second stage, armed only after a no-progress stall. While idle time stays above
                // MaxIdleTimeForRestartService, each second aborts the shared request and invokes
                // PowerModeResume again.
                if (idleTime.TotalMilliseconds >= cGlobalSettings.MaxIdleTimeForRestartService && bDisconnetSocket)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Package Cancelled due to long waiting after socket wite break.{0}", sOperatioType);
                    if (cAmazonS3.httpWebRequest != null)
                    {
                        cAmazonS3.httpWebRequest.Abort();
                    }

                    PowerModeResume?.Invoke();
                }

                // First stage: a stall longer than MaxIdleTimeForNoProgressEvent stops everything
                // and aborts the static request shared by all clients. Because only a progress
                // callback resets the timestamp, this repeats each second until the worker exits.
                if (idleTime.TotalMilliseconds >= cGlobalSettings.MaxIdleTimeForNoProgressEvent)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Package Cancelled due to long waiting for processor.{0}", sOperatioType);
                    MakeExecutionDone();
                    if (cAmazonS3.httpWebRequest != null)
                    {
                        cAmazonS3.httpWebRequest.Abort();
                    }
                    bDisconnetSocket = true;
                }
            }

            // Unsubscribed after the loop, so the local handler does not outlive the wait.
            SystemEvents.PowerModeChanged -= PowerModeChanged;

            if (sPowerModes == PowerModes.Resume)
            {
                return cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME;
            }

            return cEnums.eErrorCodes.SUCCESS;

        }
        /// <summary>
        /// Aborts only threads whose state is exactly Running; a worker that is sleeping or blocked
        /// in a wait at that moment is left alone. It is called from both progress handlers on
        /// cancellation and from MakeExecutionDone.
        /// </summary>
        private void StopAllThreads()
        {
            if (t_UploadFile != null && t_UploadFile.IsAlive && t_UploadFile.ThreadState == ThreadState.Running)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Thread upload terminated.", false);
                t_UploadFile.Abort();
            }
            if (t_DownloadFile != null && t_DownloadFile.IsAlive && t_DownloadFile.ThreadState == ThreadState.Running)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Thread download terminated.", false);
                t_DownloadFile.Abort();
            }
            if (t_FileExists != null && t_FileExists.IsAlive && t_FileExists.ThreadState == ThreadState.Running)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Thread FileExists terminated.", false);
                t_FileExists.Abort();
            }
        }
        /// <summary>
        /// Logs every power-mode change. On Resume it schedules one more log entry 30 seconds later
        /// through DelayExecution, and Suspend adds nothing further.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Power Mode changed to {0}.", e.Mode);
                switch (e.Mode)
                {
                    case PowerModes.Resume:
                        {
                            ExtensionMethods.DelayExecution(TimeSpan.FromSeconds(30), () =>
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose("Service Restarted.{0}", e.Mode);
                            });
                        }
                        break;
                    case PowerModes.Suspend:
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PMClient.SystemEvents_PowerModeChanged", ex);
            }
        }


    }
}
