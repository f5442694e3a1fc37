/*
 * Keeps the running backup counters, turns them into progress reports for the UI, and totals the
 * filtered files listed in a drive's XML scan result. The smaller SendProgressEventToUI overloads
 * fill in default progress types or error codes and pass them on to the four-argument overload.
 * That overload takes a write lock, computes an overall percentage from the counters, fills an
 * stCompleteProgress and raises evtBackupProgress. GetContentAsPerSelectedType adds each file
 * list's filtered count to nTotalFiles, which becomes part of the percentage's denominator, and
 * for the desktop option calls GetMediaDetails to total files per smart type.
 */
using Microsoft.VisualBasic;
using Microsoft.Win32;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.ServiceModel;
using System.Timers;
using System.Web;
using System.Windows.Forms ;
using System.Xml.Serialization ;
using Microsoft.SqlServer.Types ;
namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {
        /// <summary>
        /// Raised with the filled progress struct on each report; with no subscriber the report is
        /// built and dropped.
        /// </summary>
        public event delBackupProgress evtBackupProgress;
        public int nLastScanId;
        private HashSet<string> _hashTableToCheckDuplicateFiles;
        private cFileHashAlgorithm _hashAlgorithm;
        private List<cFileCollection> _lstCompressFilesCollection;
        private List<cUploadFileInfo> _lstInCloudTaskDetails;
        public IPCCommunication.cUploadInfo oUploadInfo;
        /// <summary>
        /// Added with the completed count and the overall uploaded count to form the numerator of
        /// the progress percentage.
        /// </summary>
        private long _uploadingFilesCount;
        /// <summary>
        /// Summed into the progress numerator as a count, alongside the uploading count.
        /// </summary>
        private long _cCompletedUploadSizeCount;
        /// <summary>
        /// Added to both the numerator and the denominator of the progress percentage.
        /// </summary>
        private long _cOverallFileUploaded;
        public uint nSummaryId;
        public uint nSystemFilesSkipped;
        private long _OverallSkippedForFileExceed;
        /// <summary>
        /// Keeps the last computed percentage between calls and is set back to 0 when nothing has
        /// been counted yet.
        /// </summary>
        private long _OverallUploadProgress;
        private long _nPreviousPercentage;
        private long _overallSizeToUpload;
        /// <summary>
        /// Backing field for nTotalFiles; GetContentAsPerSelectedType adds each file list's
        /// filtered count to it.
        /// </summary>
        private long _nTotalFiles;
        private long _nTotalFilesNeedProcess;
        private long _nProcessedFilesCount;
        private long _overallSizeUploaded;
        /// <summary>
        /// When a report arrives without a progress struct, this file name is sent with its file
        /// progress set to 100.
        /// </summary>
        private string _strPreviousFile = string.Empty;
        private long _nTotalUnProcessedFiles;
        public bool bIsAnyFileCommitted;
        public DateTime? dtLastAddFileSetBackupCall;
        public List<long> OSFilesExclusion;

        public cBackupManager()
        {
            // Starts at -1 and is copied into every progress report unchanged until some code
            // assigns it.
            nLastScanId = -1;
            _hashAlgorithm = new cFileHashAlgorithm();
        }

        public void SendProgressEventToUIAboutInternet(bool bInternetFound)
        {
            // Internet status changes default to the analyze stage.
            SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound);
        }


        public void SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType oProgressType, bool bInternetFound)
        {
            // Only the error code carries the internet state: connected or failed.
            SendProgressEventToUI(oProgressType, bInternetFound ? cEnums.eErrorCodes.CLIENT_INTERNET_CONNECTED : cEnums.eErrorCodes.CLIENT_INTERNET_FAILED);
            cGlobalSettings.oLogger.WriteLogVerbose("SendProgressEventToUIAboutInternet:Error {0}", new object[] { bInternetFound ? cEnums.eErrorCodes.CLIENT_INTERNET_CONNECTED : cEnums.eErrorCodes.CLIENT_INTERNET_FAILED });
        }

        public void SendProgressEventToUIAboutPowerModeChange(IPCCommunication.eProgressType oProgressType)
        {
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.CLIENT_SYSTEM_POWERMODE_RESUME_RESTART);
            cGlobalSettings.oLogger.WriteLogVerbose("SendProgressEventToUIAboutPowerModeChange:Error CLIENT_SYSTEM_POWERMODE_RESUME_RESTART", false);
        }


        public void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType)
        {
            // SUCCESS is the default; for a stop report the main overload replaces it with the
            // power-option stop code.
            SendProgressEventToUI(oProgressType, cEnums.eErrorCodes.SUCCESS);
        }

        public void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType, cEnums.eErrorCodes oProgressError)
        {
            // Passing null makes the main overload build a new progress struct.
            SendProgressEventToUI(oProgressType, oProgressError, null);
        }

        private long CompletedUploadSizeCount
        {
            get
            {
                return _cCompletedUploadSizeCount;
            }
            set
            {
                _cCompletedUploadSizeCount = value;
            }
        }

        private long UploadingFilesCount
        {
            get
            {
                return _uploadingFilesCount;
            }
            set
            {
                _uploadingFilesCount = value;
            }
        }

        public long nTotalFiles
        {
            get
            {
                return _nTotalFiles;
            }
            set
            {
                _nTotalFiles = value;
            }
        }

        public long nTotalFilesSkippedForSize
        {
            get
            {
                return _OverallSkippedForFileExceed;
            }
            set
            {
                _OverallSkippedForFileExceed = value;
            }
        }


        public long nTotalUnProcessedFiles
        {
            get
            {
                return _nTotalUnProcessedFiles;
            }
            set
            {
                _nTotalUnProcessedFiles = value;
            }
        }

        public void SendProgressEventToUI(IPCCommunication.eProgressType oProgressType, cEnums.eErrorCodes oProgressError, IPCCommunication.stCompleteProgress oCompleteProgress)
        {
            try
            {
                // The write lock serialises progress reports, and the finally block releases it on
                // every path.
                cGlobalSettings.LockoBackup_Progress.EnterWriteLock();

                // Example: nTotalFiles 200 and 50 overall uploaded give a total of 250; uploading
                // 20 plus completed 30 plus 50 overall uploaded gives 100 done, so the report
                // shows 40 percent.
                var intn_totalFiles = nTotalFiles + _cOverallFileUploaded;
                var intn_uploadingFilesCount =  _uploadingFilesCount + _cCompletedUploadSizeCount + _cOverallFileUploaded;

                // A caller-supplied struct keeps its own file name and file progress; only a new
                // struct gets the previous file.
                if (oCompleteProgress == null)
                {
                    oCompleteProgress = new IPCCommunication.stCompleteProgress();
                    if (!string.IsNullOrEmpty(_strPreviousFile))
                    {
                        oCompleteProgress.sCurrentFileName = _strPreviousFile;
                        oCompleteProgress.CurrentFileProgress = 100;
                    }
                }

                // A complete report always shows 100 percent, whatever the counters hold.
                if (oProgressType == IPCCommunication.eProgressType.ProgressComplete)
                {
                    oCompleteProgress.OverallProgress = 100;
                }
                else
                {
                    // This guard keeps the division from running when nTotalFiles is zero. It
                    // tests only uploading plus completed, so with both at 0 the percentage is 0
                    // even if the overall uploaded count is above 0.
                    if ((_uploadingFilesCount + _cCompletedUploadSizeCount) > 0 && nTotalFiles > 0L)
                    {
                        // Decimal arithmetic avoids integer truncation, and Ceiling rounds up. For
                        // example, 1 of 3 gives 33.33, which is reported as 34.
                        _OverallUploadProgress = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(intn_uploadingFilesCount) * 100 / Convert.ToDecimal(intn_totalFiles)));
                        // The numerator can exceed the total, so the value is capped at 100.
                        if (_OverallUploadProgress > 100)
                        {
                            _OverallUploadProgress = 100;
                        }
                    }
                    else
                    {
                        _OverallUploadProgress = 0;
                    }

                    oCompleteProgress.OverallProgress = _OverallUploadProgress;
                }
                oCompleteProgress.oProgressType = oProgressType;
                oCompleteProgress.oProgressError = oProgressError;


                if (oCompleteProgress.oProgressType == IPCCommunication.eProgressType.ProgressStop)
                {
                    // A stop that carries SUCCESS or the enum's zero value is reported with the
                    // power-option stop code instead.
                    if (oProgressError == cEnums.eErrorCodes.SUCCESS || oProgressError == 0)
                    {
                        oCompleteProgress.oProgressError = cGlobalSettings.StoppedByPowerOption;
                    }
                }

                // These are the same sums used for the percentage, so the counts and the percent
                // stay consistent.
                oCompleteProgress.TotalFiles = intn_totalFiles;
                oCompleteProgress.FilesUploadedDownloaded = intn_uploadingFilesCount;

                oCompleteProgress.nFilesSkipped = nTotalFilesSkippedForSize;
                oCompleteProgress.nSummaryId = nSummaryId;
                oCompleteProgress.nSystemFilesSkipped = nSystemFilesSkipped;
                oCompleteProgress.nLastScanId = nLastScanId;

                if (evtBackupProgress != null)
                {
                    evtBackupProgress.Invoke(this, oCompleteProgress);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers never see a failed report.
                cGlobalSettings.oLogger.WriteLogException("Error while sending SendProgressEventToUI", ex);
            }
            finally
            {
                cGlobalSettings.LockoBackup_Progress.SafeExitWriteLock();
            }
        }

        /// <summary>
        /// Builds one entry per eSmartOptions value, with the file count and total size of every
        /// file item across all directories whose SmartType matches. Entries are appended to the
        /// caller's list, which is created if it is null. If an exception occurs, it is logged and
        /// any entries added before it stay in the list.
        /// </summary>
        private void GetMediaDetails(ref Dictionary<string, cDirectoryFileItem> oFileDirDtls, ref List<cDriveFileDetails> oFilesModuleCollection, bool blnPrePrcess)
        {
            try
            {
                if (oFilesModuleCollection == null)
                {
                    oFilesModuleCollection = new List<cDriveFileDetails>();
                }

                // The enum values are compared directly to each file's integer SmartType.
                foreach (int oloop_MediaType in Enum.GetValues(typeof(cEnums.eSmartOptions)))
                {
                    // The query is deferred, so Count and Sum each enumerate every directory's
                    // file items again.
                    IEnumerable<cFileItem> oTempMediaDtls = (from itm in oFileDirDtls.Values
                                                             from inner in itm.fileItems
                                                             where inner.SmartType == oloop_MediaType
                                                             select inner);

                    if (oTempMediaDtls != null)
                    {
                        var oTempModule = new cDriveFileDetails();
                        oTempModule.FileCount = oTempMediaDtls.Count();
                        oTempModule.FileSize = oTempMediaDtls.Sum(j => j.FileSize);
                        oTempModule.nSmartType = oloop_MediaType;
                        // Smart types with no matching files are left out of the collection.
                        if (oTempModule.FileCount > 0)
                        {
                            oFilesModuleCollection.Add(oTempModule);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error while GetMediaDetails: ", ex);
            }
        }

        /// <summary>
        /// Reads a serialized directory-to-files dictionary and fills the ref counts through the
        /// smart filter. It returns NO_CLIENT_DISK_SPACE before reading if disk space is low,
        /// FAILED if deserialization fails or an exception is thrown, and SUCCESS otherwise,
        /// including for an empty dictionary. On an empty dictionary only nDirCount and
        /// nSkipDirCount are reset to 0, and the other counts keep the caller's values.
        /// </summary>
        private cEnums.eErrorCodes GetContentAsPerSelectedType(cClientEnum.eSmartOptions eSmartOptions, string drvFileContentXMLPath, ref long nDirCount, ref long nSkipDirCount, ref long nFilterFileCount, ref long nFilterFileSize, ref long skipFileSizeCount, ref long skipFileCount, ref List<cDriveFileDetails> oFilesModuleCollection, bool blnPreprocess)
        {
            cSerializer oSerializer = null;
            nSkipDirCount = 0L;
            nDirCount = 0L;
            Dictionary<string, cDirectoryFileItem> dicFilesData = null;
            try
            {
                oSerializer = new cSerializer();
                // Disk space is checked before any XML is read.
                if (cWin32APIs.IsMinDiskAvalaible() == false)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Drive volume : Not Available", false);
                    return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
                }

                if (oSerializer.DeserializeFromXML(ref dicFilesData, drvFileContentXMLPath))
                {
                    if (dicFilesData != null && dicFilesData.Count > 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(string.Format("Files read: {0}, size: {1}, from: {2}", dicFilesData.Values.Sum(x => x.fileItems.Count), dicFilesData.Values.Sum(x => x.fileItems.Sum(y => y.FileSize)), drvFileContentXMLPath), false);
                        // The filter fills all six output counts, and the preprocess flag is
                        // passed through to it.
                        dicFilesData.GetSmartFilteredFiles(out nDirCount, out nSkipDirCount, out nFilterFileCount, out nFilterFileSize, out skipFileSizeCount, out skipFileCount, blnPreprocess);
                        // The count accumulates across calls, so several file lists add up into
                        // the progress denominator.
                        nTotalFiles += nFilterFileCount;

                        // The per-type media breakdown is built only for the desktop option, and
                        // only when the desktop setting allows it.
                        if (eSmartOptions == cClientEnum.eSmartOptions.DESKTOP && cGlobalSettings.DesktopTypeAllowed)
                        {
                            GetMediaDetails(ref dicFilesData, ref oFilesModuleCollection, blnPreprocess);
                        }
                    }
                }
                else
                {
                    return cEnums.eErrorCodes.FAILED;
                }
                return cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error while read content and get size: ", ex);
                return cEnums.eErrorCodes.FAILED;
            }
            finally
            {
                if (oSerializer != null)
                {
                    oSerializer = null;
                }
            }
        }
    }
}
