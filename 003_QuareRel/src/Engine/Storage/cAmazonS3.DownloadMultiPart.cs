/*
 * Downloads one S3 object into a local file one byte range at a time, starting after any bytes
 * already on disk. It can then check the file's hash and ETag, and it can also delete a single
 * object. DownloadMultiPart reads the object's length and ETag first, then asks for one range per
 * part. A failed range is retried from the byte where it stopped, and progress is reported through
 * the Progress event using the shared m_CurrentOperationStatus. After the loop it compares hashes
 * and calls VerifyUpload, which rebuilds a multipart-style ETag from per-part MD5 hashes of the
 * local file. FillStatusAndForward pushes a copy of the status to listeners, and FSDeleteFile
 * removes one key with its own client and maps S3 errors to codes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using Amazon.S3;
using Amazon;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.Runtime;
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using ScanEngine.Utils;
using QuareRel.Engine.Utility;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        ///<summary>
        ///Downloads an S3 object from the current bucket. The object is parted into smaller chunks
        ///and downloaded as separate parts.
        ///</summary>
        ///<param name="sFilePath">Path and name of the file to create on the file system.</param>
        ///<param name="sKeyName">Name of the object stored in the current bucket to download.</param>
        ///<param name="sStatus">If an error happens this variable will hold an error message.</param>
        ///<returns>An error code to indicate success and various other outcomes.</returns>
        public cEnums.eErrorCodes DownloadMultiPart(string sFilePath, string sKeyName, ref string sStatus, bool bVerifyMd5, int nNoOfRetry, int nDelayBeforeRetryInMiliseconds, Action<bool> callbackInternetStatus, Action InformS3Responded)
        {
            // eResult starts as AMZ_FAILED, so the guard's early return and any path that never
            // assigns success report failure.
            cEnums.eErrorCodes eResult = cEnums.eErrorCodes.AMZ_FAILED;
            // bRetryFailed is set when a part cannot be fetched after its retries or when the
            // restore is stopped. exRetry keeps the last exception so it can be turned into an
            // error code.
            bool bRetryFailed = false;
            Exception exRetry = null;
            // nPartsDone counts finished parts, including those already on disk, and is what the
            // exception handler reports.
            int nPartsDone = 0;
            // nResumePosition is the next file offset to write. It is advanced per chunk written,
            // so a retry can resume partway through a part.
            long nResumePosition = 0L;

            // Without a bucket or key nothing is attempted and the status object is left
            // untouched.
            if (string.IsNullOrEmpty(BUCKET_NAME) || string.IsNullOrEmpty(sKeyName))
            {
                return eResult;
            }

            m_CurrentOperationStatus.CurrentOperation = OperationNames.MP_Download;
            m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Running;
            m_CurrentOperationStatus.Status = eOperationState.NotStarted;

            // Listeners get a first report before any network call.
            if (Progress != null)
            {
                Progress(this, m_CurrentOperationStatus);
            }

            string sExpectedHash = string.Empty;
            string sETag = string.Empty;
            long nPartSizeProperty = 0L;
            long nTotalFileSize = 0L;
            try
            {
                // A missing target file is set up through PreallocateSpaceUsingDumpFile with a
                // zero size, so the size read below finds a file. An existing file is kept, and
                // its length decides where the download resumes.
                if (!File.Exists(sFilePath))
                {
                    FileFunctions.PreallocateSpaceUsingDumpFile(sFilePath, 0L);
                }

                // l is the number of bytes already on disk and becomes the starting offset of the
                // download.
                var l = NativeMethodsExtensions.GetFileSize(sFilePath);

                GetObjectRequest oRequest = null;
                GetObjectResponse oResponse = null;
                decimal dRemoteSize = 0;
                try
                {
                    // This first full-object request is used only for its metadata, the content
                    // length and the ETag. Its response is released at the top of the part loop
                    // without reading the body.
                    GetObjectRequest oFirstRequest = new GetObjectRequest { BucketName = sBucketName, Key = sKeyName };
                    oRequest = oFirstRequest;
                    using (oFirstRequest as IDisposable)
                    {
                        eResult = AmazonInvoke(sKeyName, true, (s3) =>
                        {
                            oResponse = s3.GetObject(oRequest);
                            nTotalFileSize = oResponse.ContentLength;
                            dRemoteSize = oResponse.ContentLength;
                            sETag = oResponse.ETag;
                            return cEnums.eErrorCodes.SUCCESS;
                        }, new object[0]);

                        long nRangeEnd = 0L;
                        m_CurrentOperationStatus.TotalFileSize = nTotalFileSize;
                        // The part count is rounded up: a 250-byte object with a PART_SIZE of 100
                        // gives 3 parts.
                        decimal dTotalParts = Math.Ceiling(dRemoteSize / (decimal)PART_SIZE);
                        m_CurrentOperationStatus.TotalParts = Convert.ToInt32(dTotalParts);
                        decimal dPosition = (decimal)l;
                        int n = -1;

                        // For a partial file, n is the number of whole parts already on disk; l =
                        // 250 and PART_SIZE = 100 give n = 2. A file as long as the object raises
                        // nPartsDone by one more, and the while loop below then does not run.
                        if (l > 0)
                        {
                            n = (int)Math.Floor((decimal)l / (decimal)PART_SIZE);
                            nPartsDone = n;
                            if ((decimal)l == dRemoteSize)
                            {
                                nPartsDone++;
                            }
                        }

                        m_CurrentOperationStatus.NoOfPartsUploadedOrDownloaded = nPartsDone;

                        if (Progress != null)
                        {
                            Progress(this, m_CurrentOperationStatus);
                        }

                        // Each pass fetches one byte range starting at dPosition and writes it at
                        // the same file offset, so the file fills in order.
                        while (dPosition < dRemoteSize)
                        {
                            // While a restore is paused, the loop blocks on RestorePauseObject
                            // until it is signalled.
                            if (cGlobalSettings.bIsRestorePause)
                            {
                                cGlobalSettings.RestorePauseObject.WaitOne();
                            }

                            // A stop leaves the loop early and sets bRetryFailed, so the code
                            // below returns a failure instead of reporting Completed.
                            if (cGlobalSettings.bIsRestoreStop)
                            {
                                eResult = cEnums.eErrorCodes.AMZ_FAILED;
                                bRetryFailed = true;
                                break;
                            }

                            // dd is the number of bytes still missing from the local copy.
                            var dd = dRemoteSize - dPosition;
                            long nRange = Convert.ToInt64(PART_SIZE);
                            if (dd >= PART_SIZE)
                            {
                                // On the first pass after resuming, the range is shortened so it
                                // ends on the next part boundary. With l = 250, n = 2 and
                                // PART_SIZE = 100, dDiff is 50, nRange becomes 50 and nRangeEnd is
                                // 299. n is then set to -1 so later parts use the full size.
                                if (n != -1)
                                {
                                    decimal dDiff = (decimal)(l - n * nRange);
                                    nRange = Convert.ToInt64((decimal)nRange - dDiff);
                                    n = -1;
                                }
                                // The ByteRange end is inclusive, hence the minus one: a full part
                                // of 100 starting at offset 300 ends at 399.
                                nRangeEnd = nRange + Convert.ToInt64(dPosition) - 1;
                            }
                            else
                            {
                                // The last, shorter part ends at the object's final byte: with
                                // dRemoteSize 950, dPosition 900 and dd 50, the end is 949.
                                nRangeEnd = Convert.ToInt64(dPosition) + Convert.ToInt64(dd) - 1;
                            }

                            // The previous request and response are released before a new range is
                            // requested; on the first pass this drops the metadata response.
                            ExtensionMethodsClass.TryDispose(oRequest);
                            oRequest = null;

                            ExtensionMethodsClass.TryDispose(oResponse);
                            oResponse = null;

                            // nTempRetryCount counts retries of this part only and starts again at
                            // zero for each part.
                            var nTempRetryCount = 0;

                            // This retry loop for one range exits on success or when it gives up.
                            // It returns straight out of the method for credential or clock-skew
                            // errors.
                            while (true)
                            {
                                bool bRetryRequired = false;
                                System.GC.Collect();

                                try
                                {
                                    try
                                    {
                                        // A retry starts at nResumePosition, the byte after the
                                        // last one written, so data saved during the failed
                                        // attempt is not fetched again. The end of the range stays
                                        // nRangeEnd.
                                        long nStart = nTempRetryCount > 0 ? nResumePosition : Convert.ToInt64(dPosition);
                                        cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("COkkiEeva7B"), nStart, nRangeEnd, nTempRetryCount);

                                        GetObjectRequest go = new GetObjectRequest { BucketName = sBucketName, Key = sKeyName };
                                        go.ByteRange = new ByteRange(nStart, nRangeEnd);
                                        oRequest = go;

                                        using (go as IDisposable)
                                        {
                                            try
                                            {
                                                bIsTransferRunning = true;
                                                // The lambda runs through AmazonInvoke, and its
                                                // result becomes eResult for this range.
                                                eResult = AmazonInvoke(sKeyName, true, (s3) =>
                                                {
                                                    // nResumePosition is reset to the write start and
                                                    // then raised by each chunk written. After a failure
                                                    // it therefore points just past the last byte saved.
                                                    long nWritePosition = nTempRetryCount > 0 ? nResumePosition : Convert.ToInt64(dPosition);
                                                    nResumePosition = nWritePosition;
                                                    oResponse = s3.GetObject(oRequest);
                                                    // The file is opened for each range and shared for
                                                    // reading and writing. Seek places the data at its
                                                    // absolute offset, so bytes already at that position
                                                    // are overwritten rather than appended.
                                                    using (var fs = new FileStream(sFilePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                                                    {
                                                        fs.Seek(nWritePosition, SeekOrigin.Begin);
                                                        byte[] buffer = new byte[81920];
                                                        int nRead;
                                                        // The body is copied in 80 KB chunks until the
                                                        // response stream ends.
                                                        while ((nRead = oResponse.ResponseStream.Read(buffer, 0, buffer.Length)) > 0)
                                                        {
                                                            fs.Write(buffer, 0, nRead);
                                                            nResumePosition += nRead;
                                                        }
                                                    }
                                                    return cEnums.eErrorCodes.SUCCESS;
                                                }, new object[0]);
                                            }
                                            finally
                                            {
                                                // The response is released and the running flag
                                                // cleared whether or not the copy succeeded.
                                                ExtensionMethodsClass.TryDispose(oResponse);
                                                oResponse = null;
                                                bIsTransferRunning = false;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("Sk8GlhUlLxc"), ex);
                                        // ProcessBaseException maps the exception to an error
                                        // code. Invalid credentials and a skewed request time end
                                        // the whole download at once without retries, and the
                                        // enclosing finally blocks still run.
                                        eResult = ProcessBaseException(ex);
                                        if (eResult == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL || eResult == cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed)
                                        {
                                            return eResult;
                                        }

                                        // Any other error keeps the exception and requests another
                                        // attempt at the same range.
                                        exRetry = ex;
                                        bRetryRequired = true;
                                    }
                                }
                                finally
                                {
                                    oRequest = null;
                                }

                                if (!bRetryRequired)
                                {
                                    break;
                                }

                                // Retries stop when none are allowed or after nNoOfRetry of them,
                                // so with nNoOfRetry = 3 a range is tried at most four times in
                                // all.
                                if (nNoOfRetry < 1 || nTempRetryCount == nNoOfRetry)
                                {
                                    bRetryFailed = true;
                                    break;
                                }

                                nTempRetryCount++;

                                if (nDelayBeforeRetryInMiliseconds > 0)
                                {
                                    Thread.Sleep(nDelayBeforeRetryInMiliseconds);
                                }

                                // If either connectivity check fails, the callback is told the
                                // connection is down, the method waits until the host is reachable
                                // again, and the callback is told it is back. Otherwise the method
                                // only waits the fixed retry period.
                                if (!cWin32APIs.IsInternetConnected() || !oInternet.IsInternetConnectedUsingHttpWebRequest(cGlobalSettings.HostToVerifyAWSRunningStatus))
                                {
                                    if (callbackInternetStatus != null)
                                    {
                                        callbackInternetStatus(false);
                                    }

                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                    cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);

                                    if (callbackInternetStatus != null)
                                    {
                                        callbackInternetStatus(true);
                                    }
                                }
                                else
                                {
                                    Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
                                }
                            }

                            // Once retries run out, the last kept exception decides the returned
                            // error code and the status shows Error.
                            if (bRetryFailed)
                            {
                                eResult = ProcessBaseException(exRetry);
                                m_CurrentOperationStatus.Status = eOperationState.Error;
                                break;
                            }

                            // dPosition advances by the range just fetched, which is the shortened
                            // length right after a resume. After the last, shorter part it passes
                            // dRemoteSize, which ends the loop.
                            dPosition = dPosition + (decimal)nRange;
                            nPartsDone++;
                        }
                    }

                    // A stop or exhausted retries return here, before the completion report is
                    // sent.
                    if (bRetryFailed)
                    {
                        return eResult;
                    }

                    m_CurrentOperationStatus.Status = eOperationState.Completed;
                    m_CurrentOperationStatus.RunningStatus = eRunningOperationState.Completed;
                    m_CurrentOperationStatus.PercentDone = 0;

                    if (Progress != null)
                    {
                        Progress(this, m_CurrentOperationStatus);
                    }

                    // sExpectedHash is still empty at this point, so the key name becomes the
                    // expected hash. It is lowercased and stripped of quote characters, then
                    // compared with the local file's hash from getLocalFileHash.
                    if (bVerifyMd5)
                    {
                        if (string.IsNullOrEmpty(sExpectedHash))
                        {
                            sExpectedHash = sKeyName;
                            cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("JSyynHywUgQ") + sKeyName, false);
                        }

                        sExpectedHash = sExpectedHash.ToLower();

                        sExpectedHash = sExpectedHash.Trim(new char[] { '"' });

                        string sFileHash = getLocalFileHash(sFilePath).ToLower();
                        // A match gives SUCCESS, an empty expected hash gives AMZ_CORRUPT, and any
                        // other difference gives AMZ_DIFF_MD5.
                        eResult = sExpectedHash.ToLower() == sFileHash.ToLower()
                                      ? cEnums.eErrorCodes.SUCCESS
                                      : (string.IsNullOrEmpty(sExpectedHash) ? cEnums.eErrorCodes.AMZ_CORRUPT : cEnums.eErrorCodes.AMZ_DIFF_MD5);

                        if (eResult == cEnums.eErrorCodes.AMZ_DIFF_MD5 || eResult == cEnums.eErrorCodes.AMZ_CORRUPT)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("RTdERTQyMUE7RTU3NTM4OTc5OEVFLi47QkZDQTIzQkVGQDcxMEI1Q0IyMkFFMEVFM0QzVTU0"), sExpectedHash, sFileHash, sKeyName, eResult);
                            // After a mismatch is logged, the key name as given, without lowering
                            // or quote trimming, is compared once more with the lowercased file
                            // hash.
                            eResult = sKeyName == sFileHash
                                          ? cEnums.eErrorCodes.SUCCESS
                                          : (string.IsNullOrEmpty(sExpectedHash) ? cEnums.eErrorCodes.AMZ_CORRUPT : cEnums.eErrorCodes.AMZ_DIFF_MD5);
                        }

                        try
                        {
                            // The resume settings file at sResumeIniFilePath is removed after the
                            // hash check whatever its result; a failure to delete is only logged.
                            if (File.Exists(sResumeIniFilePath))
                            {
                                File.Delete(sResumeIniFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("AEh8RgTOE9"), ex);
                        }

                        // nPartSizeProperty is still zero here, so VerifyUpload falls back to its
                        // own part-size rule. Its answer is stored in bIsFileHashMatchedWithETag
                        // and only logged, while eResult stays as the hash comparison set it.
                        var b = VerifyUpload(BUCKET_NAME, sFilePath, nTotalFileSize, sKeyName,
                                                                sFileHash, m_CurrentOperationStatus.TotalParts,
                                                                sETag,
                                                                nPartSizeProperty, true, eResult);
                        bIsFileHashMatchedWithETag = b;

                        if (!b)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("Ur5qr6n9Sqi"), false);
                        }
                    }
                    else
                    {
                        // Without verification, a finished loop counts as success.
                        eResult = cEnums.eErrorCodes.SUCCESS;
                    }

                    return eResult;
                }
                finally
                {
                    // These releases run on every exit from the inner block, including the early
                    // returns, and oResumeIniFile is cleared as well.
                    ExtensionMethodsClass.TryDispose(oRequest);
                    oRequest = null;
                    ExtensionMethodsClass.TryDispose(oResponse);
                    oResponse = null;
                    oResumeIniFile = null;
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception resets the operation and sends listeners a status
                // carrying nPartsDone and NotStarted via FillStatusAndForward. It also puts the
                // message into sStatus and maps the exception to the returned code.
                m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
                m_CurrentOperationStatus.Status = eOperationState.Error;
                FillStatusAndForward(ref m_CurrentOperationStatus, nPartsDone, eOperationState.NotStarted);
                sStatus = string.Format(cUtils.Decr("SqutjsSrJtC"), ex.Message);
                cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("Hqifq9NVZIw"), ex);
                eResult = ProcessBaseException(ex);
            }

            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;

            return eResult;
        }

        /// <summary>
        /// Checks a local file against an S3 ETag and returns true when they match. The ETag is
        /// unquoted and lowercased, and an ETag without a dash on a non-multipart call is compared
        /// with fileMD5 directly. Otherwise the file is split by GetUploadPartRequests, each part
        /// is hashed with MD5, and GetETagForMultipartUpload combines the hashes for the
        /// comparison. It returns false on a part-count mismatch or any exception, and true when no
        /// part size can be set.
        /// </summary>
        bool VerifyUpload(string bucket_name, string sFilePath, long fileSize, string sKeyName, string fileMD5, int TotalParts, string ETagProperty, long PartSizeProperty, bool bIsMultipart, cEnums.eErrorCodes eStatus)
        {
            List<UploadPartRequest> oPartsRequest = null;

            try
            {
                ETagProperty = ETagProperty.Trim(new char[] { '"' }).ToLower();

                if (bIsMultipart == false && !ETagProperty.Contains("-"))
                {
                    return ETagProperty.IsEqualTo(fileMD5);
                }

                // A dashed ETag with no known part size treats the whole file as one part, using
                // fileSize as the part size.
                if (PartSizeProperty <= 0 && ETagProperty.Contains("-"))
                {
                    PartSizeProperty = fileSize;
                }

                if (PartSizeProperty > 0)
                {
                    oPartsRequest = GetUploadPartRequests(bucket_name, fileSize, sKeyName, PartSizeProperty);
                    var count = oPartsRequest.Count;

                    // If the split yields a different number of parts than TotalParts, the details
                    // are logged and the check fails without hashing anything.
                    if (count != TotalParts)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("UyX6aX8RXmp"), sFilePath, fileSize, sKeyName, fileMD5, TotalParts, count, ETagProperty, PartSizeProperty, bIsMultipart);
                        return false;
                    }

                    string sMd5 = string.Empty;
                    List<byte[]> laMd5BinaryParts = new List<byte[]>();
                    oPartsRequest.ForEach((up) =>
                    {
                        System.GC.Collect();

                        // The last part may reach past the end of the file, so its length is cut
                        // back to what remains. fileSize 250, PartSize 100 and FilePosition 200
                        // give a dDiff of 50 and a length of 50.
                        var dDiff = (up.FilePosition + up.PartSize) - fileSize;

                        var newLength = (dDiff > 0 ? up.PartSize - dDiff : up.PartSize);

                        System.GC.Collect();
                        using (var hmd5 = MD5.Create())
                        using (var fs = new FileStream(up.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            fs.Seek(up.FilePosition, SeekOrigin.Begin);
                            var buffer = new byte[newLength];
                            int nTotalRead = 0;
                            int nRead;
                            // Read can return fewer bytes than asked, so the loop continues until
                            // the buffer is full or the file ends. Only the bytes actually read
                            // are hashed.
                            while (nTotalRead < buffer.Length && (nRead = fs.Read(buffer, nTotalRead, buffer.Length - nTotalRead)) > 0)
                            {
                                nTotalRead += nRead;
                            }

                            laMd5BinaryParts.Add(hmd5.ComputeHash(buffer, 0, nTotalRead));
                        }
                    });

                    // The part hashes are passed on in part order, since ForEach walks the list in
                    // sequence.
                    var sMD5Hash = GetETagForMultipartUpload(laMd5BinaryParts, TotalParts);

                    cGlobalSettings.oLogger.WriteLogVerbose(cUtils.Decr("JzfzfrjqQtb"), sFilePath, sMD5Hash, ETagProperty);

                    return ETagProperty.IsEqualTo(sMD5Hash);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("AjUaTeKsfA9"), ex);
                return false;
            }
            finally
            {
                oPartsRequest = null;
            }

            // This is reached only when the call is multipart, the ETag has no dash and no part
            // size is set; the file is then accepted without hashing.
            return true;
        }

        #region Helper Functions
        /// <summary>
        /// Writes the given part count (passed as percent), a zero PercentDone and the given state
        /// into the caller's status through ref. It then sends listeners a new
        /// structOperationStatus built from it. Any exception, including one thrown by a listener,
        /// is only logged.
        /// </summary>
        void FillStatusAndForward(ref structOperationStatus operationStatus, int percent, eOperationState state)
        {
            try
            {
                operationStatus.NoOfPartsUploadedOrDownloaded = percent;
                operationStatus.PercentDone = 0;
                operationStatus.Status = state;

                var sClone = new structOperationStatus(operationStatus);
                if (Progress != null)
                {
                    Progress(this, sClone);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("CNssnXqNhoO"), ex);
            }
        }
        #endregion
        /// <summary>
        /// Deletes one object from the bucket with a DeleteObjects request and returns SUCCESS only
        /// when the response lists at least one deleted object. It replaces
        /// m_CurrentOperationStatus with a fresh status and builds its own client from the proxy
        /// and credential fields. CurrentOperation is reset to None on every return.
        /// </summary>
        public cEnums.eErrorCodes FSDeleteFile(string sKeyName)
        {
            m_CurrentOperationStatus = new structOperationStatus();
            m_CurrentOperationStatus.CurrentOperation = OperationNames.Delete;
            cEnums.eErrorCodes nErrorCode = cEnums.eErrorCodes.AMZ_FAILED;
            try
            {
                if (string.IsNullOrEmpty(BUCKET_NAME) || string.IsNullOrEmpty(sKeyName))
                {
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
                    return nErrorCode;
                }

                AmazonS3Config s3Config = new AmazonS3Config();
                // Proxy host, port and network credentials are applied only when m_UseProxy is
                // set.
                if (m_UseProxy)
                {
                    s3Config.ProxyHost = m_ProxyHost;
                    s3Config.ProxyPort = m_ProxyPort;
                    s3Config.ProxyCredentials = new NetworkCredential(m_UserName, m_Passoword);
                }

                AmazonS3Client s3 = null;
                // A session token selects session credentials; otherwise the key pair alone is
                // used.
                if (!string.IsNullOrEmpty(sSessionToken))
                {
                    s3 = new AmazonS3Client(new SessionAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken), s3Config);

                }
                else
                {
                    s3 = new AmazonS3Client(new BasicAWSCredentials(sAccessKeyID, sSecretKey), s3Config);
                }
                if (s3 != null)
                {
                    // Main part of the Function. 
                    Amazon.S3.Model.DeleteObjectsRequest request = new DeleteObjectsRequest(); // RequestinG
                    if (request != null)
                    {
                        request.BucketName = BUCKET_NAME;
                        request.AddKey(sKeyName);
                        Amazon.S3.Model.DeleteObjectsResponse response = s3.DeleteObjects(request);// Responding

                        if (response != null)
                        {
                            // An empty DeletedObjects list leaves the result at AMZ_FAILED.
                            if (response.DeletedObjects.Count > 0)
                            {
                                nErrorCode = cEnums.eErrorCodes.SUCCESS;
                            }
                            response = null;
                        }
                    }
                }
            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                cGlobalSettings.oLogger.WriteLogException(cUtils.Decr("Hgr0tOwIDvC"), amazonS3Exception);
                // Error codes are compared case-insensitively against three strings from
                // cUtils.Decr. The first two give AMZ_INVALID_CREDENTIAL and the third
                // AMZ_BUCKET_NOT_EXIST, and only if none match does the HTTP status decide.
                if (amazonS3Exception.ErrorCode.ToLower() == cUtils.Decr("OMablDAEc6t").ToLower())
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (amazonS3Exception.ErrorCode.ToLower() == cUtils.Decr("SyhQzzQjOtf").ToLower())
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (amazonS3Exception.ErrorCode.ToLower() == cUtils.Decr("TPFqa7vOHwO").ToLower())
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_BUCKET_NOT_EXIST;
                }
                else if (amazonS3Exception.StatusCode == HttpStatusCode.Forbidden)
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_FORBIDDEN;
                }
                else if (amazonS3Exception.StatusCode == HttpStatusCode.NotFound)
                {
                    // NotFound gives the same code as the final fallback.
                    nErrorCode = cEnums.eErrorCodes.AMZ_FAILED;
                }
                else if (amazonS3Exception.StatusCode == HttpStatusCode.BadRequest)
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_BAD_REQUEST;
                }
                else
                {
                    nErrorCode = cEnums.eErrorCodes.AMZ_FAILED;
                }
            }
            catch (Exception ex)
            {
                // Exceptions other than AmazonS3Exception are logged, and the result stays
                // AMZ_FAILED.
                cGlobalSettings.oLogger.WriteLog(string.Format(cUtils.Decr("SjGbwbrbXr3"), ex.Message), false);
            }
            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;

            return nErrorCode;
        }
    }
}
