/*
 * Supplies shared helpers and data holders for the QuareRel backup and restore code. WebDownload
 * is a WebClient that stamps its own timeout onto each request it creates. LogWriter passes
 * messages straight to the logger held in the global settings. JSONHelper adds extension methods
 * that serialize any object with JavaScriptSerializer and turn a byte count into a short size
 * string. The remaining classes are plain mutable records for per-file backup and restore entries
 * and for run summaries; they have no behaviour of their own.
 */
using QuareRel.RightBackupClient;
using System;
using System.Net;
using System.Web.Script.Serialization;

namespace QuareRel
{
    /// <summary>
    /// Class to customize the timeout of Web client (300 seconds by default)
    /// </summary>
    public class WebDownload : WebClient
    {
        /// <summary>
        /// Milliseconds, because it is copied as is onto WebRequest.Timeout; the default of 300000
        /// is 300 seconds.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Chains to the other constructor, so a parameterless instance gets the 300000 ms timeout.
        /// </summary>
        public WebDownload()
            : this(300000)
        {
        }

        public WebDownload(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>
        /// WebClient calls this for each request it builds, so a Timeout changed between downloads
        /// applies to the next request.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            // The timeout is only set when the base class actually returned a request object.
            if (request != null)
                request.Timeout = Timeout;

            return request;
        }
    }
}

namespace LogHelpers
{
    internal static class LogWriter
    {
        public static void WriteLog(string message)
        {
            // Every message goes to the single logger in cGlobalSettings with the second argument
            // fixed to false.
            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLog(message, false);
        }
    }
}

namespace QuareRel
{
    public static class JSONHelper
    {
        /// <summary>
        /// A new serializer per call with default settings, so nesting deeper than its default
        /// recursion limit makes Serialize throw.
        /// </summary>
        public static string ToJSON(this object obj)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Serialize(obj);
        }

        /// <summary>
        /// Same as ToJSON above, but recursionDepth raises or lowers the nesting limit before
        /// Serialize throws.
        /// </summary>
        public static string ToJSON(this object obj, int recursionDepth)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer { RecursionLimit = recursionDepth };
            return serializer.Serialize(obj);
        }

        /// <summary>
        /// Picks the first unit i where value &lt;= 1024^(i+1) and divides by 1024^i. For example,
        /// 1536 skips Bytes (1536 &gt; 1024) and gives 1536/1024 = 1.5, shown as "1.50 KB". An
        /// exact power stays in the lower unit: 1024 gives "1024 Bytes". Small or negative counts
        /// stop at Bytes with two decimals: 5 gives "5.00 Bytes".
        /// </summary>
        public static string ToFileSize(this long value)
        {
            string[] suffix = { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            for (int i = 0; i < suffix.Length; i++)
            {
                if (value <= (Math.Pow(1024, i + 1)))
                {
                    return ThreeNonZeroDigits(value / Math.Pow(1024, i)) + " " + suffix[i];
                }
            }

            return ThreeNonZeroDigits(value / Math.Pow(1024, suffix.Length - 1)) +
                " " + suffix[suffix.Length - 1];
        }

        /// <summary>
        /// Keeps about three significant digits: 512 gives "512", 15.25 gives "15.3", 1.5 gives
        /// "1.50". The thresholds test the unrounded value, so 99.96 formats as "100.0". ToString
        /// uses the current culture's decimal separator.
        /// </summary>
        static private string ThreeNonZeroDigits(double value)
        {
            if (value >= 100)
            {
                // No digits after the decimal.
                return value.ToString("0");
            }
            else if (value >= 10)
            {
                // One digit after the decimal.
                return value.ToString("0.0");
            }
            else
            {
                // Two digits after the decimal.
                return value.ToString("0.00");
            }
        }
    }

    /// <summary>
    /// One file's backup record. Status is a bare int with no enum attached here.
    /// </summary>
    public class BackupLogItem
    {
        public DateTime LogDate;
        public string FilePath;
        public long FileSize;
        public int Status;
    }

    /// <summary>
    /// One file's restore record. Unlike BackupLogItem, Status uses the eErrorCodes enum. The two
    /// id fields start at 0 until they are assigned.
    /// </summary>
    public class RestoreItem
    {
        public DateTime LogDate;
        public string FileLocation;
        public string RestoreLocation;
        public string RestoreActualPath;
        public string RestoreTempPath;
        public long FileSize;
        public cEnums.eErrorCodes Status;

        public int udi = 0;  //userdevice_id
        public int ufi = 0;  //userfile_id
        public string RootPath;
    }

    /// <summary>
    /// Counters for one backup run. They start at 0, and the dates start at DateTime.MinValue until
    /// set. The properties only wrap the fields and check nothing, so the counts are not kept
    /// consistent with TotalFiles here.
    /// </summary>
    public class cRbBackupLogSummary
    {
        private int _SummaryId = 0;
        private int _TotalFiles = 0;
        private int _SuccessFiles = 0;
        private int _DeletedFiles = 0;
        private int _ModifiedFiles = 0;
        private int _AddedFiles = 0;
        private int _OpenedFiles = 0;
        private int _UnchangedFiles = 0;
        private int _Unprocessed = 0;
        private int _Failed = 0;
        private int _Skipped = 0;
        private cEnums.eErrorCodes _InterruptCode;
        private int _BackupType;
        private int _TypeReason;
        private DateTime _BeginTime;
        private DateTime _EndTime;
        private String _Comments;
        private int _usermachineid = 0;


        /// <summary>
        /// properties
        /// </summary>
        public int SummaryId { get { return _SummaryId; } set { _SummaryId = value; } }
        public int TotalFiles { get { return _TotalFiles; } set { _TotalFiles = value; } }
        public int SuccessFiles { get { return _SuccessFiles; } set { _SuccessFiles = value; } }
        public int DeletedFiles { get { return _DeletedFiles; } set { _DeletedFiles = value; } }
        public int ModifiedFiles { get { return _ModifiedFiles; } set { _ModifiedFiles = value; } }
        public int AddedFiles { get { return _AddedFiles; } set { _AddedFiles = value; } }
        public int OpenedFiles { get { return _OpenedFiles; } set { _OpenedFiles = value; } }
        public int UnchangedFiles { get { return _UnchangedFiles; } set { _UnchangedFiles = value; } }
        public int Unprocessed { get { return _Unprocessed; } set { _Unprocessed = value; } }
        public int Failed { get { return _Failed; } set { _Failed = value; } }
        public int Skipped { get { return _Skipped; } set { _Skipped = value; } }
        public cEnums.eErrorCodes InterruptCode { get { return _InterruptCode; } set { _InterruptCode = value; } }
        public int BackupType { get { return _BackupType; } set { _BackupType = value; } }
        public int TypeReason { get { return _TypeReason; } set { _TypeReason = value; } }
        public DateTime BeginTime { get { return _BeginTime; } set { _BeginTime = value; } }
        public DateTime EndTime { get { return _EndTime; } set { _EndTime = value; } }
        public String Comments { get { return _Comments; } set { _Comments = value; } }
        public int usermachineid { get { return _usermachineid; } set { _usermachineid = value; } }
    }

    /// <summary>
    /// The restore counterpart of cRbBackupLogSummary, with only total, success, failed and
    /// unprocessed counters and RestoreType in place of BackupType.
    /// </summary>
    public class cRbRestoreLogSummary
    {
        private int _SummaryId = 0;
        private int _TotalFiles = 0;
        private int _SuccessFiles = 0;
        private int _Failed = 0;
        private int _Unprocessed = 0;
        private cEnums.eErrorCodes _InterruptCode;
        private int _RestoreType;
        private int _TypeReason;
        private DateTime _BeginTime;
        private DateTime _EndTime;
        private String _Comments;
        private int _usermachineid = 0;


        /// <summary>
        /// properties
        /// </summary>
        public int SummaryId { get { return _SummaryId; } set { _SummaryId = value; } }
        public int TotalFiles { get { return _TotalFiles; } set { _TotalFiles = value; } }
        public int SuccessFiles { get { return _SuccessFiles; } set { _SuccessFiles = value; } }
        public int Failed { get { return _Failed; } set { _Failed = value; } }
        public int Unprocessed { get { return _Unprocessed; } set { _Unprocessed = value; } }
        public cEnums.eErrorCodes InterruptCode { get { return _InterruptCode; } set { _InterruptCode = value; } }
        public int RestoreType { get { return _RestoreType; } set { _RestoreType = value; } }
        public int TypeReason { get { return _TypeReason; } set { _TypeReason = value; } }
        public DateTime BeginTime { get { return _BeginTime; } set { _BeginTime = value; } }
        public DateTime EndTime { get { return _EndTime; } set { _EndTime = value; } }
        public String Comments { get { return _Comments; } set { _Comments = value; } }
        public int usermachineid { get { return _usermachineid; } set { _usermachineid = value; } }
    }

    /// <summary>
    /// Running totals for a process as public int fields, all zero on construction. Comments is an
    /// int here, unlike the string Comments in the log summaries.
    /// </summary>
    public class RBProcessSummary
    {
        public int TotalFiles;
        public int Success;
        public int Failed;
        public int Skipped;
        public int InterruptCode;
        public int CurrentBlockSize;
        public int SizeProcessed;
        public int Comments;
    }
}
