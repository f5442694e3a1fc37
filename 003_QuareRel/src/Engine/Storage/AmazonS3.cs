using System;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using QuareRel.Engine.Settings;
using System.Threading;
using QuareRel.RightBackupClient;
using System.Collections.Concurrent;
using System.Diagnostics;
using Amazon.Runtime;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Returns SUCCESS only when the object exists and, if CheckForETag is set, matches
        /// FileMD5; any mismatch or missing checksum gives AMZ_AccessDenied. Exceptions from
        /// GetObject are not caught here and reach the caller.
        /// </summary>
        private cEnums.eErrorCodes IsFileExists(AmazonS3Client s3AmzClient, string strKeyOnS3, bool CheckForETag, string FileMD5,
                                  long Length)
        {
            GetObjectRequest major = null;
            GetObjectResponse s3Response = null;
            // Defaults to AMZ_AccessDenied so that every path that does not positively match
            // reports failure.
            var outputLbl = cEnums.eErrorCodes.AMZ_AccessDenied;
            try
            {
                major = new GetObjectRequest { BucketName = BUCKET_NAME, Key = strKeyOnS3 };
                using (major as IDisposable)
                using (s3Response = s3AmzClient.GetObject(major))
                {
                    // Without an ETag check, a successful GetObject alone counts as the file
                    // existing.
                    if (!CheckForETag)
                    {
                        outputLbl = cEnums.eErrorCodes.SUCCESS;
                    }
                    else if (s3Response.ETag.Contains("-"))
                    {
                        // An ETag containing "-" is a multipart upload ETag, not the MD5 of the
                        // content, so the comparison relies on the "md5checksum" metadata stored
                        // with the object instead.
                        if (s3Response.Metadata is null || s3Response.Metadata.Count is 0 || !s3Response.Metadata.Keys.Contains("md5checksum"))
                        {
                            outputLbl = cEnums.eErrorCodes.AMZ_AccessDenied;
                        }
                        else if (s3Response.Metadata["md5checksum"].IsEqualTo(FileMD5) && s3Response.ContentLength == Length)
                        {
                            outputLbl = cEnums.eErrorCodes.SUCCESS;
                        }
                        else
                        {
                            outputLbl = cEnums.eErrorCodes.AMZ_AccessDenied;
                        }
                    }
                    else
                    {
                        // A single-part ETag is the content MD5 wrapped in double quotes, which
                        // must be trimmed before comparing.
                        if (s3Response.ETag.Trim('"').IsEqualTo(FileMD5))
                        {
                            outputLbl = cEnums.eErrorCodes.SUCCESS;
                        }
                        else
                        {
                            outputLbl = cEnums.eErrorCodes.AMZ_AccessDenied;
                        }
                    }
                }
            }
            finally
            {
                // Both objects were already disposed by the using blocks; this second pass also
                // covers the case where GetObject threw before s3Response was assigned.
                if (major is not null)
                {
                    major.TryDispose();
                    major = null;
                }
                if (s3Response is not null)
                {
                    s3Response.TryDispose();
                    s3Response = null;
                }
            }

            return outputLbl;
        }
    }
    /// <summary>
    /// Use background process for all operations. Thread will run in background and keep on checking queue if any action is added, perform that action.
    /// All process will be queued using this mechanism
    /// IMP : if process is higher priority and has to be executed first, then the implementation will change
    /// </summary>
    public class BackgroundDispatcherEx : IDisposable
    {
        /// <summary>
        /// Stays null because the constructor never stores its sender argument, so action is always
        /// invoked with a null sender.
        /// </summary>
        private object _sender;
        private Thread th;
        /// <summary>
        /// Must be assigned before the first item is queued; the worker invokes it without a null
        /// check, and a null here ends the worker loop through the general catch.
        /// </summary>
        public delProgress action;

        /// <summary>
        /// Maintains the collection of all the process that will be added to the queue
        /// </summary>
        volatile public BlockingCollection<structOperationStatus> fnInputBlockingCollection;

        /// <summary>
        /// Used to cancel existing process which is executing inside the background thread and any process that may be added to execute in future from the Queue
        /// </summary>
        volatile public CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Constructor added to initialize the private members and start internal thread
        /// </summary>
        /// <param name="sender"></param>
        public BackgroundDispatcherEx(object sender)
        {
            // Created before Start so the worker thread never sees a null queue or token source.
            fnInputBlockingCollection = new BlockingCollection<structOperationStatus>();
            cancellationTokenSource = new CancellationTokenSource();
            Start();
        }

        /// <summary>
        /// Dispose background thread, cancellation token, queue etc.
        /// </summary>
        public void Dispose()
        {
            // Cancelling the token source wakes the worker if it is blocked in Take and makes Take
            // throw, which ends the loop through the general catch.
            _sender = null;

            cancellationTokenSource.Cancel();
            cancellationTokenSource.TryDispose();
            cancellationTokenSource = null;

            fnInputBlockingCollection.TryDispose();
            fnInputBlockingCollection = null;

            // Abort is attempted only when the thread is in the Running state; a thread blocked in
            // Take is in WaitSleepJoin and is not aborted.
            if (th.IsAlive && th.ThreadState is System.Threading.ThreadState.Running)
            {
                th.Abort();
            }
        }

        /// <summary>
        /// Stops a background thread.
        /// </summary>
        public void Stop()
        {
            // Cancelling makes the blocked Take throw OperationCanceledException, which ends the
            // worker loop; the dispatcher cannot be restarted afterwards.
            this.cancellationTokenSource.Cancel(true);
        }

        /// <summary>
        /// Starts a background thread which keeps checking new process added to Queue, if no new process found, this thread goes in suspend mode until another
        /// process in added.
        /// </summary>
        private void Start()
        {
            th = new Thread(this.Entry) { Name = "RightBackupClient Process Queue Handler" };
            th.Start();
        }

        /// <summary>
        /// It dequeue a process and execute the concurrent function.
        /// </summary>
        private void WorkerProc()
        {
            try
            {
                // Replaces the token source created by the constructor, so a Stop call made before
                // this point is lost.
                if (cancellationTokenSource is not null)
                {
                    cancellationTokenSource.Dispose();
                    cancellationTokenSource = null;
                    cancellationTokenSource = new CancellationTokenSource();
                }

                // Runs until Take throws; items are handled one at a time in queue order on this
                // single thread.
                while (true)
                {
                    structOperationStatus checkOp;
                    // Blocks without spinning while the queue is empty.
                    checkOp = fnInputBlockingCollection.Take(cancellationTokenSource.Token);

                    action.Invoke(_sender, checkOp);
                }
            }
            catch (ThreadAbortException tx)
            {
                cGlobalSettings.oLogger.WriteLogException("Operation cancelled forcefully.", tx);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error dequeuing the process.", ex);
            }
        }

        /// <summary>
        /// Runnable code for trhead entry point
        /// </summary>
        private void Entry()
        {
            WorkerProc();
        }
    }

    /// <summary>
    /// Used to log or maintain a current status of any operation that is in progress. used internally and will be used by external UI which will report operaiton status
    /// to user
    /// </summary>
    [Serializable]
    public class structOperationStatus
    {
        /// <summary>
        /// Plain mutable fields; the copy constructor below must be updated whenever a field is
        /// added here.
        /// </summary>
        public int TotalParts;
        public long NoOfPartsUploadedOrDownloaded;
        public OperationNames CurrentOperation;
        public eOperationState Status;
        public eRunningOperationState RunningStatus;
        public int PercentDone;
        public long TotalFileSize;
        public long TotalBytes;
        public long TransferredBytes;

        public structOperationStatus()
        {
        }

        /// <summary>
        /// Field-by-field copy, so a snapshot can be handed out while the source keeps changing.
        /// </summary>
        public structOperationStatus(structOperationStatus obj)
        {
            this.TotalParts = obj.TotalParts;
            this.NoOfPartsUploadedOrDownloaded = obj.NoOfPartsUploadedOrDownloaded;
            this.CurrentOperation = obj.CurrentOperation;
            this.Status = obj.Status;
            this.RunningStatus = obj.RunningStatus;
            this.TotalParts = obj.TotalParts;
            this.PercentDone = obj.PercentDone;
            this.TotalParts = obj.TotalParts;
            this.TotalFileSize = obj.TotalFileSize;

            this.TotalBytes = obj.TotalBytes;
            this.TransferredBytes = obj.TransferredBytes;
        }
    }

    /// <summary>
    /// Used internally to record the last event time. Used to cool down the events so that screen on/off event will not be raised multiple times (seen in case of VAIO)
    /// It will be used by Power event handler
    /// </summary>
    public class cFnCallTime
    {
        private DateTime LastCalledTime;

        /// <summary>
        /// Return true or false. If any function call with in the 8 seconds is detected, this should be avoided and will return true to avoid execution
        /// of event
        /// </summary>
        /// <returns>true or false</returns>
        public bool ShouldReturn()
        {
            DateTime coolDown = DateTime.Now;
            // The check applies only when the clock has moved forward; if the clock went back, the
            // call is allowed and the timestamp is reset.
            if (coolDown > this.LastCalledTime)
            {
                // Calls within 8 seconds of the last accepted one are suppressed, for example
                // 10:00:00 accepted, 10:00:05 suppressed, 10:00:09 accepted.
                if ((coolDown - this.LastCalledTime).TotalSeconds < 8)
                {
                    // A suppressed call does not update LastCalledTime, so the 8-second window is
                    // counted from the last accepted call, not the last attempt.
                    return true;
                }
            }
            this.LastCalledTime = coolDown;
            return false;
        }

        public cFnCallTime()
        {
            // MinValue makes the first call always pass.
            LastCalledTime = DateTime.MinValue;
        }
    }
}
