/*
 * Holds the settings for one S3 connection: access keys, an optional session token, bucket, proxy,
 * buffer, connection and timeout values, part size and the current operation status. Both
 * constructors set the same defaults and turn off Nagle's algorithm for the whole process through
 * ServicePointManager; they differ only in whether a progress-events object is kept. SetAmazonInfo
 * stores keys, and InitAWSCredentials builds session or basic credentials depending on whether a
 * token is given. GetUploadPartRequests splits a content length into numbered multipart upload
 * part requests that share the global PUT timeouts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Linq;
using ScanEngine.Utils;
using Microsoft.Win32.TaskScheduler;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3: MarshalByRefObject
    {
        /// <summary>
        /// These three start as empty strings in both constructors; SetAmazonInfo fills the keys,
        /// and the BUCKET_NAME property reads and writes sBucketName.
        /// </summary>
        public string sAccessKeyID;
        public string sSecretKey;
        public string sBucketName;

        // Temporary Credentials
        // For more information regarding Using Temporary Security Credentials: http://docs.aws.amazon.com/STS/latest/UsingSTS/UsingTokens.html
        public string sSessionToken;

        public structOperationStatus m_CurrentOperationStatus;

        /// <summary>
        /// Marked volatile so that a value written on one thread is seen by reads on other threads
        /// without a lock.
        /// </summary>
        volatile bool m_isCancelRunning;
        public string m_ProxyHost;
        public int m_ProxyPort;
        public bool m_UseProxy;
        public string m_UserName;
        public string m_Passoword;
        public event delProgress Progress;
        public IProgressEvents m_oProgressEvents;
        public IProgressEvents oProgressEvents
        {
            get { return m_oProgressEvents; }
        }

        public string ProxyHost
        {
            set { m_ProxyHost = value; }
            get { return m_ProxyHost; }
        }

        public int ProxyPort
        {
            set { m_ProxyPort = value; }
            get { return m_ProxyPort; }
        }

        public bool UseProxy
        {
            set { m_UseProxy = value; }
            get { return m_UseProxy; }
        }

        public string UserName
        {
            set { m_UserName = value; }
            get { return m_UserName; }
        }

        public string Passoword
        {
            set { m_Passoword = value; }
            get { return m_Passoword; }
        }

        public int BufferSize
        {
            set { iBufferSize = value; }
            get { return iBufferSize; }
        }

        private int iBufferSize;

        public int ConnectionLimit
        {
            set { iConnectionLimit = value; }
            get { return iConnectionLimit; }
        }

        private int iConnectionLimit;

        public int MaxServicePointIdleTime
        {
            set { iMaxServicePointIdleTime = value; }
            get { return iMaxServicePointIdleTime; }
        }

        private int iMaxServicePointIdleTime;
        
        public System.TimeSpan Timeout
        {
            set { iTimeout = value; }
            get { return iTimeout; }
        }

        private System.TimeSpan iTimeout;

        public System.TimeSpan ReadWriteTimeout
        {
            set { iReadWriteTimeout = value; }
            get { return iReadWriteTimeout; }
        }

        private System.TimeSpan iReadWriteTimeout;

        public string ServiceURL;

        cInternet oInternet;

        /// <summary>
        /// Neither constructor sets this, so the part size stays 0 until PART_SIZE is assigned.
        /// </summary>
        long m_Part_SIZE;
        public long PART_SIZE
        {
            set { m_Part_SIZE = value; }
            get { return m_Part_SIZE; }
        }

        public string BUCKET_NAME
        {
            set { sBucketName = value; }
            get { return sBucketName; }
        }

        /// <summary>
        /// Static, so one request reference is shared by every instance of this class.
        /// </summary>
        public static System.Net.HttpWebRequest httpWebRequest;

        public structOperationStatus CurrentOperationStatus
        {
            set { m_CurrentOperationStatus = value; }
            get { return m_CurrentOperationStatus; }
        }

        /// <summary>
        /// Static and not created by either constructor here, so it stays null until something
        /// assigns it.
        /// </summary>
        public static List<string> MetaDatasToIgnoreFromSet;
        private string m_AWSRegion;

        private ScanEngine.Utils.cIniFile INI;
        public bool bIsFileHashMatchedWithETag;

        /// <summary>
        /// Used when progress should be reported; the passed object is kept and returned by
        /// oProgressEvents. The UseNagleAlgorithm change affects every ServicePoint created
        /// afterwards in the process, not only this instance.
        /// </summary>
        public cAmazonS3(IProgressEvents oTempProgressEvents)
        {
            // Constructor
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
            sAccessKeyID = string.Empty;
            sSecretKey = string.Empty;
            sBucketName = string.Empty;

            sSessionToken = string.Empty;

            m_CurrentOperationStatus = new structOperationStatus();
            m_ProxyHost = string.Empty;
            m_UserName = string.Empty;
            m_Passoword = string.Empty;
            // 8192 bytes is the only numeric default set; ConnectionLimit,
            // MaxServicePointIdleTime, Timeout, ReadWriteTimeout and the proxy port keep their
            // zero defaults unless assigned.
            iBufferSize = 8192;
            ServiceURL = string.Empty;
            m_AWSRegion = string.Empty;
            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
            m_oProgressEvents = oTempProgressEvents;
            oInternet = new cInternet();
        }

        /// <summary>
        /// Same defaults as the other constructor, but with no progress-events object.
        /// </summary>
        public cAmazonS3()
        {
            // Constructor
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
            sAccessKeyID = string.Empty;
            sSecretKey = string.Empty;
            sBucketName = string.Empty;

            sSessionToken = string.Empty;

            m_CurrentOperationStatus = new structOperationStatus();
            m_ProxyHost = string.Empty;
            m_UserName = string.Empty;
            m_Passoword = string.Empty;
            iBufferSize = 8192;
            ServiceURL = string.Empty;
            m_AWSRegion = string.Empty;
            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
            m_oProgressEvents = null;
            oInternet = new cInternet();
        }

        ~cAmazonS3()
        {
        }

        public bool SetAmazonInfo(string _sAccessKey, string _sSecretKey)
        {
            bool result = false;
            try
            {
                sAccessKeyID = _sAccessKey;
                sSecretKey = _sSecretKey;
                // Clearing the token keeps an earlier session token from being paired with new
                // keys, so credentials built from these fields become basic ones.
                sSessionToken = string.Empty;

                result = true;
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("<SetAmazonInfo>{0}", Ex.Message), false);
            }
            return result;
        }

        public bool SetAmazonInfo(string _sAccessKey, string _sSecretKey, string _sSessionToken)
        {
            bool result = false;
            try
            {
                sAccessKeyID = _sAccessKey;
                sSecretKey = _sSecretKey;
                // Storing the token here lets InitAWSCredentials return session credentials when
                // it is given these fields.
                sSessionToken = _sSessionToken; // The session token must also be kept in your application and provided during initial client configuration. 

                result = true;
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("<SetAmazonInfo>{0}", Ex.Message), false);
            }
            return result;
        }

        /// <summary>
        /// The parameters shadow the fields of the same names, so only the passed arguments are
        /// used. A null or empty token gives BasicAWSCredentials; any other token gives
        /// SessionAWSCredentials.
        /// </summary>
        public Amazon.Runtime.AWSCredentials InitAWSCredentials(string sAccessKeyID, string sSecretKey, string sSessionToken)
        {
            if (!string.IsNullOrEmpty(sSessionToken))
                return new Amazon.Runtime.SessionAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken);
            else
                return new Amazon.Runtime.BasicAWSCredentials(sAccessKeyID, sSecretKey);
        }
        
        /// <summary>
        /// Example: a content length of 25 and a PartSize of 10 give part 1 at position 0 with size
        /// 10, part 2 at 10 with size 10, and part 3 at 20 with size 5, which is marked last. A
        /// content length of 0 or less gives an empty list.
        /// </summary>
        public static List<Amazon.S3.Model.UploadPartRequest> GetUploadPartRequests(string bucket_name, long lContentLength, string sKeyName, long PartSize)
        {
            List<Amazon.S3.Model.UploadPartRequest> Requests = new List<Amazon.S3.Model.UploadPartRequest>();

            long filePosition = 0;
            int k = 1;

            while (filePosition < lContentLength)
            {
                // Math.Min trims the final part to the bytes that remain, so the part sizes add up
                // exactly to lContentLength.
                long xPartSize = Math.Min(PartSize, (lContentLength - filePosition));

                var upr = new Amazon.S3.Model.UploadPartRequest
                {
                    BucketName = bucket_name,
                    Key = sKeyName,


                    Timeout = cGlobalSettings.HttpWebRequestTimeoutPUT,
                    ReadWriteTimeout = cGlobalSettings.HttpWebRequestReadWriteTimeoutPUT,

                    PartSize = xPartSize,

                    PartNumber = k,
                    FilePosition = filePosition,

                };


                // Each request carries only its bucket, key, position, size and number; the caller
                // has to supply the upload ID and data source.
                Requests.Add(upr);

                filePosition += xPartSize;
                // Part numbers start at 1 and rise by one per part, in the same order as the file
                // positions.
                k++;
            }

            // The guard prevents indexing an empty list when the content length is zero or
            // negative.
            if (Requests.Count > 0)
            {
               Requests[Requests.Count - 1].IsLastPart = true;
                
            }


            return Requests;
        }
    }
}
