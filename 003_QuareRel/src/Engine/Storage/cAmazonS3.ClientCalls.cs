/*
 * Talks to S3 for one cAmazonS3 instance: it copies objects, renames them by copy-then-delete,
 * uploads a whole file in one PutObject, turns SDK and network exceptions into eErrorCodes with a
 * retry flag, and hashes a file range with MD5. FSCopyFile and RenameFile build their own client
 * and map errors inline. UploadCompleteFile goes through AmazonInvoke, which takes its config from
 * GetClientConfig, builds a client, runs the given action and releases everything afterwards.
 * Failures go to ProcessBaseException, which hands off to ProcessException, ProcessWebException or
 * ProcessAmazonException. All of them share the instance's credentials, proxy settings,
 * BUCKET_NAME and the m_CurrentOperationStatus object that they replace, update and reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Microsoft.VisualBasic.CompilerServices;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using eErrorCodes = QuareRel.RightBackupClient.cEnums.eErrorCodes;

namespace QuareRel.Engine.Storage
{
    public partial class cAmazonS3 : MarshalByRefObject
    {
        /// <summary>
        /// Copies one object from any bucket and key to another through a client built for this
        /// call alone. It returns SUCCESS only when S3 answers with a non-empty ETag. Only the
        /// proxy is set on its config, so it does not get the region, service URL or app id that
        /// GetClientConfig sets. Exceptions other than AmazonS3Exception and WebException are not
        /// caught here.
        /// </summary>
        public eErrorCodes FSCopyFile(string sSourceBucketName, string sSourceKeyName, string sDestBucketName,
            string sDestKeyName)
        {
            eErrorCodes eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
            // A new status object replaces the previous one, so anything that reads
            // m_CurrentOperationStatus sees Copy while the request runs.
            m_CurrentOperationStatus = new structOperationStatus();
            m_CurrentOperationStatus.CurrentOperation = OperationNames.Copy;
            try
            {
                if (string.IsNullOrEmpty(sSourceBucketName) || string.IsNullOrEmpty(sSourceKeyName) ||
                    string.IsNullOrEmpty(sDestBucketName) || string.IsNullOrEmpty(sDestKeyName))
                {
                    // The shared status would otherwise stay at Copy, because this early return
                    // skips the reset at the end of the method.
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
                    // Still AMZ_FAILED here: an empty argument is reported like a failed copy, and
                    // no request is sent.
                    return eReturnedErrorCode;
                }
                AmazonS3Config clientConfig = new AmazonS3Config();
                // Enable public proxy settings where host + port are provided
                if (m_UseProxy)
                {
                    // The proxy login uses the same m_UserName and m_Passoword fields that
                    // GetClientConfig uses.
                    clientConfig.ProxyHost = m_ProxyHost;
                    clientConfig.ProxyPort = m_ProxyPort;
                    clientConfig.ProxyCredentials = new NetworkCredential(m_UserName, m_Passoword);
                }
                AmazonS3Client client = null;
                // A session token means temporary credentials, so all three values go into
                // SessionAWSCredentials. Without one, only the access key and secret are used.
                if (!string.IsNullOrEmpty(sSessionToken))
                {
                    client = new AmazonS3Client(new SessionAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken),
                        clientConfig);
                }
                else
                {
                    client = new AmazonS3Client(new BasicAWSCredentials(sAccessKeyID, sSecretKey), clientConfig);
                }
                if (client != null)
                {
                    CopyObjectRequest request = new CopyObjectRequest();
                    request.DestinationBucket = sDestBucketName;
                    request.DestinationKey = sDestKeyName;
                    request.SourceBucket = sSourceBucketName;
                    request.SourceKey = sSourceKeyName;
                    CopyObjectResponse response = client.CopyObject(request);
                    if (response != null)
                    {
                        // The ETag is the only success test. A response with an empty ETag leaves
                        // the result at AMZ_FAILED.
                        if (!string.IsNullOrEmpty(response.ETag))
                        {
                            eReturnedErrorCode = eErrorCodes.SUCCESS;
                        }
                        response = null;
                    }
                    request = null;
                }
            }
            catch (AmazonS3Exception s3Exception)
            {
                cGlobalSettings.oLogger.WriteLog(
                    string.Format("Method=AWSCopyFile Amaon WS error = {0}", s3Exception.Message),
                    false);
                // Both sides are lowercased, so the match ignores case. S3 error codes are checked
                // before HTTP status. For example, a NoSuchBucket error that comes with a 404
                // gives AMZ_BUCKET_NOT_EXIST rather than the AMZ_FAILED that the NotFound branch
                // would give.
                if (s3Exception.ErrorCode.ToLower() == "InvalidAccessKeyId".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (s3Exception.ErrorCode.ToLower() ==
                         "AuthFailure".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (s3Exception.ErrorCode.ToLower() ==
                         "NoSuchBucket".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_BUCKET_NOT_EXIST;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.Forbidden)
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_FORBIDDEN;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.NotFound)
                {
                    // Any other 404, such as a missing source key, is reported as a plain failure.
                    eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.BadRequest)
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_BAD_REQUEST;
                }
                else
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                }
            }
            catch (WebException webException)
            {
                cGlobalSettings.oLogger.WriteLog(
                    string.Format("Method=AWSCopyFile Web error = {0}", webException.Message),
                    false);
                // Only ConnectFailure and Timeout get their own codes. Every other WebException
                // status becomes AMZ_FAILED.
                switch (webException.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        eReturnedErrorCode = eErrorCodes.AMZ_CONNECTION_FAILED;
                        break;
                    case WebExceptionStatus.Timeout:
                        eReturnedErrorCode = eErrorCodes.AMZ_TIMEOUT;
                        break;
                    default:
                        eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                        break;
                }
            }
            // Reached after success, after a failed check of the response, or after one of the two
            // caught exception types. In each of these cases the shared status goes back to None.
            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
            return eReturnedErrorCode;
        }

        /// <summary>
        /// S3 has no rename, so this copies the source key to the destination key inside
        /// BUCKET_NAME and then deletes the source. It returns SUCCESS only if both steps succeed.
        /// If the copy works but the delete removes nothing, both keys exist afterwards and the
        /// method returns AMZ_FAILED.
        /// </summary>
        public eErrorCodes RenameFile(string sSourceKeyName, string sDestKeyName)
        {
            eErrorCodes eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
            m_CurrentOperationStatus = new structOperationStatus();
            m_CurrentOperationStatus.CurrentOperation = OperationNames.Rename;
            try
            {
                // BUCKET_NAME is checked too, because both the source and the destination are
                // taken from it.
                if (string.IsNullOrEmpty(BUCKET_NAME) || string.IsNullOrEmpty(sSourceKeyName) ||
                    string.IsNullOrEmpty(sDestKeyName))
                {
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
                    return eReturnedErrorCode;
                }
                AmazonS3Config clientConfig = new AmazonS3Config();
                // Enable public proxy settings where host + port are provided
                if (m_UseProxy)
                {
                    clientConfig.ProxyHost = m_ProxyHost;
                    clientConfig.ProxyPort = m_ProxyPort;
                    clientConfig.ProxyCredentials = new NetworkCredential(m_UserName, m_Passoword);
                }
                AmazonS3Client client = null;
                if (!string.IsNullOrEmpty(sSessionToken))
                {
                    client = new AmazonS3Client(new SessionAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken),
                        clientConfig);
                }
                else
                {
                    client = new AmazonS3Client(new BasicAWSCredentials(sAccessKeyID, sSecretKey), clientConfig);
                }
                if (client != null)
                {
                    CopyObjectRequest request = new CopyObjectRequest();
                    request.DestinationBucket = BUCKET_NAME;
                    request.DestinationKey = sDestKeyName;
                    request.SourceBucket = BUCKET_NAME;
                    request.SourceKey = sSourceKeyName;
                    CopyObjectResponse response = client.CopyObject(request);
                    if (response != null)
                    {
                        if (!string.IsNullOrEmpty(response.ETag))
                        {
                            // The delete only runs once the copy has returned an ETag, so the
                            // source is never removed unless a copy was confirmed.
                            DeleteObjectsRequest oRequest = new DeleteObjectsRequest();
                            if (oRequest != null)
                            {
                                oRequest.BucketName = BUCKET_NAME;
                                // A multi-object delete request carrying a single key: the source
                                // of the copy.
                                oRequest.AddKey(sSourceKeyName);
                                DeleteObjectsResponse r = client.DeleteObjects(oRequest);
                                if (r != null)
                                {
                                    // The source key must be listed among the deleted objects. An
                                    // empty list leaves the result at AMZ_FAILED.
                                    if (r.DeletedObjects.Count > 0)
                                    {
                                        eReturnedErrorCode = eErrorCodes.SUCCESS;
                                    }
                                    r = null;
                                }
                            }
                        }
                        response = null;
                    }
                    request = null;
                }
            }
            catch (AmazonS3Exception s3Exception)
            {
                cGlobalSettings.oLogger.WriteLog(
                    string.Format("Method=AWSRenameFile Amaon WS error = {0}", s3Exception.Message),
                    false);
                // The same error mapping as FSCopyFile. A failure in either the copy or the delete
                // ends up here.
                if (s3Exception.ErrorCode.ToLower() == "InvalidAccessKeyId".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (s3Exception.ErrorCode.ToLower() ==
                         "AuthFailure".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_INVALID_CREDENTIAL;
                }
                else if (s3Exception.ErrorCode.ToLower() ==
                         "NoSuchBucket".ToLower())
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_BUCKET_NOT_EXIST;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.Forbidden)
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_FORBIDDEN;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.NotFound)
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                }
                else if (s3Exception.StatusCode == HttpStatusCode.BadRequest)
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_BAD_REQUEST;
                }
                else
                {
                    eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                }
            }
            catch (WebException webException)
            {
                cGlobalSettings.oLogger.WriteLog(
                    string.Format("Method=AWSRenameFile Web error = {0}", webException.Message),
                    false);
                switch (webException.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        eReturnedErrorCode = eErrorCodes.AMZ_CONNECTION_FAILED;
                        break;
                    case WebExceptionStatus.Timeout:
                        eReturnedErrorCode = eErrorCodes.AMZ_TIMEOUT;
                        break;
                    default:
                        eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                        break;
                }
            }
            // Reached on every path except the early return above and exceptions of types not
            // caught here.
            m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
            return eReturnedErrorCode;
        }

        /// <summary>The S3 store's address from app.config (S3ServiceURL), read once; empty: the region's endpoint.</summary>
        public static string sConfiguredServiceURL = System.Configuration.ConfigurationManager.AppSettings["S3ServiceURL"];

        /// <summary>
        /// The config a client is built with: the region, the proxy (with the configured limits and
        /// timeouts unless the caller asks for the defaults), the store's address and the app id.
        /// </summary>
        private AmazonS3Config GetClientConfig(bool bUseDefaultTimeOutProperties)
        {
            // Both branches pin the region to us-east-1. BufferSize and the connection limits are
            // applied only when a proxy is in use.
            AmazonS3Config clientConfig = null;
            // Enable public proxy settings where host + port are provided
            if (m_UseProxy)
            {
                clientConfig = new AmazonS3Config
                {
                    RegionEndpoint = RegionEndpoint.USEast1,
                    ProxyHost = m_ProxyHost,
                    ProxyPort = m_ProxyPort,
                    ProxyCredentials = new NetworkCredential(m_UserName, m_Passoword),
                    BufferSize = this.BufferSize
                };
                // The configured ConnectionLimit, MaxIdleTime, Timeout and ReadWriteTimeout
                // replace the SDK defaults only in the proxy branch, and only when the caller has
                // not asked for the defaults. Without a proxy the SDK defaults always apply.
                if (!bUseDefaultTimeOutProperties)
                {
                    clientConfig.ConnectionLimit = ConnectionLimit;
                    clientConfig.MaxIdleTime = MaxServicePointIdleTime;
                    clientConfig.Timeout = Timeout;
                    clientConfig.ReadWriteTimeout = ReadWriteTimeout;
                }
            }
            else
            {
                clientConfig = new AmazonS3Config
                {
                    RegionEndpoint = RegionEndpoint.USEast1
                };
            }


            // Where the caller names no store, app.config's S3ServiceURL does (path-style URLs).
            if (string.IsNullOrEmpty(ServiceURL))
                ServiceURL = sConfiguredServiceURL;
            // ServiceURL is assigned above, not just read, so after the first call it keeps the
            // configured address for later calls. When it is set, ForcePathStyle puts the bucket
            // name in the URL path instead of the host name.
            if (!string.IsNullOrEmpty(ServiceURL))
            {
                clientConfig.ServiceURL = ServiceURL;
                clientConfig.ForcePathStyle = true;
            }

            // Every request sent by this client carries the application name and version from
            // cGlobalSettings.
            clientConfig.ClientAppId = string.Format("StormTransfer/{0}",
                cGlobalSettings.GetApplicationVersion());
            return clientConfig;
        }

        /// <summary>
        /// Runs one S3 operation with a fresh client and returns whatever code the action returns.
        /// It fails with AMZ_OPERATION_NOT_STARTED if BUCKET_NAME or the key is empty. Exceptions
        /// thrown by the action are not caught; they reach the caller after the finally block has
        /// released the config, credentials and client.
        /// </summary>
        public eErrorCodes AmazonInvoke(string sKeyName, bool bUseDefaultTimeOutProperties, Func<AmazonS3Client, eErrorCodes> action,
            params object[] args)
        {
            AmazonS3Client client = null;
            AWSCredentials credentials = null;
            AmazonS3Config clientConfig = null;
            try
            {
                GC.Collect();
                // This sets the process-wide default proxy to null, which affects every WebRequest
                // in the process, not only this client. Any proxy then comes from clientConfig
                // alone.
                System.Net.WebRequest.DefaultWebProxy = null;
                if (string.IsNullOrEmpty(BUCKET_NAME) || string.IsNullOrEmpty(sKeyName))
                {
                    // The shared status is reset before the early return, and the action is never
                    // run.
                    m_CurrentOperationStatus.CurrentOperation = OperationNames.None;
                    return eErrorCodes.AMZ_OPERATION_NOT_STARTED;
                }

                clientConfig = GetClientConfig(bUseDefaultTimeOutProperties);
                // Credentials are cast with as IDisposable: when they do not implement it, the
                // cast gives null and using does nothing for them.
                using ((credentials = InitAWSCredentials(sAccessKeyID, sSecretKey, sSessionToken)) as IDisposable)
                {
                    using (client = new AmazonS3Client(credentials, clientConfig))
                    {
                        // Returning from inside both using blocks disposes the client and then the
                        // credentials, before the finally block runs.
                        return action(client);
                    }
                }
            }
            finally
            {
                // clientConfig is not covered by a using, so it is released only here. The client
                // and credentials are passed to TryDispose again after their using blocks have
                // already disposed them.
                if (clientConfig != null)
                {
                    clientConfig.TryDispose();
                    clientConfig = null;
                }
                if (credentials != null)
                {
                    credentials.TryDispose();
                    credentials = null;
                }
                if (client != null)
                {
                    client.TryDispose();
                    client = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Uploads the whole file at sFilePath to sKeyName in BUCKET_NAME with one PutObject
        /// request, through AmazonInvoke with the configured timeouts. A null, empty or missing
        /// path returns AMZ_INVALID_FILENAME without contacting S3. Any exception is turned into an
        /// error code and reported through Progress.
        /// </summary>
        public eErrorCodes UploadCompleteFile(string sFilePath, string sKeyName, string sFileMd5,
            ref string sStatus, bool bVerifyMd5, List<KeyValuePair<string, string>> MetaDataListToSet = null)
        {
            eErrorCodes rtn_eUploadStatus = eErrorCodes.AMZ_OPERATION_NOT_STARTED;
            try
            {
                if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath))
                {
                    // This return still runs the finally block, so the status object from any
                    // earlier operation is released as well.
                    return eErrorCodes.AMZ_INVALID_FILENAME;
                }
                else
                {
                    m_CurrentOperationStatus = new structOperationStatus();
                    // False asks GetClientConfig for the configured limits and timeouts rather
                    // than the SDK defaults, which only matters when a proxy is in use.
                    rtn_eUploadStatus = AmazonInvoke(sKeyName, false, client =>
                    {
                        // sFileMd5 is expected in hex and is converted to base64 for MD5Digest.
                        // That lets S3 compare the body it receives against the digest and refuse
                        // the upload if they differ.
                        var request = new PutObjectRequest
                        {
                            BucketName = BUCKET_NAME,
                            Key = sKeyName,
                            FilePath = sFilePath,
                            MD5Digest = Md5HexToBase64(sFileMd5),
                        };
                        // The whole-file MD5 the download checks, as the multipart upload stores it.
                        request.Metadata.Add(cGlobalSettings.AWS_FILE_HASH_METADATA_NAME, sFileMd5);
                        // The storage class is looked up by the string in StorageClass.Value.
                        request.StorageClass = S3StorageClass.FindValue(StorageClass.Value);
                        if (MetaDataListToSet != null)
                        {
                            // Caller metadata is added after the hash entry, in list order.
                            foreach (KeyValuePair<string, string> s in MetaDataListToSet)
                            {
                                request.Metadata.Add((s.Key), s.Value);
                            }
                        }
                        // The put itself and its result code come from ExecuteS3Client.
                        return ExecuteS3Client(client, request);
                    });
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UploadCompleteFile", ex);
                // The retry flag is dropped here; only the mapped code is kept.
                rtn_eUploadStatus = ProcessBaseException(ex);
                m_CurrentOperationStatus.Status = eOperationState.Error;
                m_CurrentOperationStatus.RunningStatus = eRunningOperationState.NotRunning;
                // Listeners are told about the failure with the status set to Error and
                // NotRunning. This happens only on an exception, not when ExecuteS3Client returns
                // a failure code.
                if (Progress != null)
                {
                    Progress(this, m_CurrentOperationStatus);
                }
            }

            finally
            {
                // This runs on every exit, including success, so m_CurrentOperationStatus is null
                // once the method returns.
                if (m_CurrentOperationStatus != null)
                {
                    m_CurrentOperationStatus.TryDispose();
                    m_CurrentOperationStatus = null;
                }
            }
            return rtn_eUploadStatus;
        }

        /// <summary>
        /// For callers that only need the error code and not the retry flag.
        /// </summary>
        public eErrorCodes ProcessBaseException(Exception ex)
        {
            bool bCanRetry = false;
            return ProcessBaseException(ex, out bCanRetry);
        }
        /// <summary>
        /// Process amazon exceptions and try to normalize Priterix errors / return code
        /// </summary>
        /// <param name="bCanRetryAWSCall">True if we can retry the AWS operation</param>
        /// <remarks>Check the exception series by casting</remarks>
        public eErrorCodes ProcessBaseException(Exception ex, out bool bCanRetryAWSCall)
        {
            eErrorCodes eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
            try
            {
                // The out flag starts at false. Only the network and clock-skew paths below can
                // set it to true.
                bCanRetryAWSCall = false;
                if (ex == null)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("AmazonS3Client.ProcessBaseException No Exception", false);
                    eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                }
                // Network-level exceptions, namely WebException, SocketException and
                // EndpointNotFoundException, go straight to ProcessException and are not
                // unwrapped.
                if ((IsInternetFailureException(ex)))
                {
                    eReturnedErrorCode = ProcessException(ex, ref bCanRetryAWSCall);
                }
                else
                {
                    // When the converter recognises the S3 error code, that code wins. A
                    // request-time-too-skewed error, meaning the client clock differs from the
                    // server's, is marked retryable.
                    if ((ex is AmazonS3Exception)
                        && (ErrorCodesConverter.ConvertS3ErrorCodeToServerErrorCode(ex as AmazonS3Exception) !=
                            eErrorCodes.AMZ_FAILED))
                    {
                        eReturnedErrorCode = ErrorCodesConverter.ConvertS3ErrorCodeToServerErrorCode(ex as AmazonS3Exception);
                        if (eReturnedErrorCode == eErrorCodes.AMZ_RequestTimeTooSkewed)
                        {
                            bCanRetryAWSCall = true;
                        }
                        return eReturnedErrorCode;
                    }
                    // Only one level is unwrapped. For example, an SDK exception that wraps a
                    // WebException with ConnectFailure goes to ProcessException, then
                    // ProcessWebException, and gives AMZ_CONNECTION_FAILED with retry set to true.
                    if (ex.InnerException != null)
                        // process Amazon inner exceptions (Ex : AmazonServiceException => exception Host unreachable
                    {
                        cGlobalSettings.oLogger.WriteLogException("ProcessBaseException GetBaseException",
                            ex.InnerException);
                        eReturnedErrorCode = ProcessException(ex.InnerException, ref bCanRetryAWSCall);
                    }
                    else
                    {
                        cGlobalSettings.oLogger.WriteLogException("ProcessBaseException GetBaseException",
                            ex);
                        eReturnedErrorCode = ProcessException(ex, ref bCanRetryAWSCall);
                    }
                }
                return eReturnedErrorCode;
            }
            finally
            {
                // Logs the final code on every exit, including the early return for a recognised
                // S3 error.
                cGlobalSettings.oLogger.WriteLogVerbose("ProcessBaseException eReturnedErrorCode =", eReturnedErrorCode);
            }
        }

        public bool IsInternetFailureException(Exception ex)
        {
            // The is test also matches subclasses of these three types. A null exception gives
            // false.
            if ((ex is WebException) || (ex is SocketException) || (ex is EndpointNotFoundException))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Analyse un type d'exception donné (dont AmazonS3Exception) 
        /// </summary>
        /// <param name="ex">Exception à analyser</param>
        /// <param name="bCanRetryAWSCall">indique si l'appel aws est SENSE être en échec (et rejouable)</param>
        /// <returns>Bad Request si on peut retenter l'appel AWS Call, sinon retourne le mapping Amazon / Priterix de l'erreur</returns>
        public eErrorCodes ProcessException(Exception ex, ref bool bCanRetryAWSCall)
        {
            // Sends each kind of exception to its own handler. A type not listed here returns
            // AMZ_FAILED and leaves the retry flag as the caller set it.
            if (ex is WebException)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("WebException ", false);
                return ProcessWebException(ex as WebException, ref bCanRetryAWSCall);
            }
            if (ex is SocketException)
            {
                // Socket and endpoint failures are reported as a retryable AMZ_BAD_REQUEST rather
                // than as a plain failure.
                bCanRetryAWSCall = true;
                cGlobalSettings.oLogger.WriteLogVerbose("SocketException ", false);
                return eErrorCodes.AMZ_BAD_REQUEST;
            }
            if (ex is EndpointNotFoundException)
            {
                bCanRetryAWSCall = true;
                cGlobalSettings.oLogger.WriteLogVerbose("EndpointNotFoundException ", false);
                return eErrorCodes.AMZ_BAD_REQUEST;
            }
            if (ex is AmazonS3Exception)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("AmazonS3Exception ", false);
                return ProcessAmazonException(ex as AmazonS3Exception, ref bCanRetryAWSCall);
            }
            return eErrorCodes.AMZ_FAILED;
        }
        /// <summary>
        /// Parse an amazon exception to return a PriteRix status return code
        /// </summary>
        /// <remarks>Try to catch error or parse them to remove specific handling in all the code</remarks>
        public eErrorCodes ProcessAmazonException(AmazonS3Exception ex)
        {
            bool bRetry = false;
            return ProcessAmazonException(ex, ref bRetry);
        }

        /// <summary>
        /// Parse an amazon exception to return a PriteRix status return code
        /// </summary>
        /// <param name="ex">Exception à analyser</param>
        /// <param name="bCanRetryAWSCall">indique si l'appel aws est SENSE être en échec (et rejouable)</param>
        /// <returns>convertion des code erreur amazon en code de retour de transfert (PriteRix)</returns>
        public eErrorCodes ProcessAmazonException(AmazonS3Exception ex, ref bool bCanRetryAWSCall)
        {
            var eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
            // Reset first, so every path below that does not set it reports the error as not
            // retryable.
            bCanRetryAWSCall = false;
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Process Amazon S3 Exception ", false);

                // Catch exception error code (ex : bad time on client computer) before http status code to handle that errors
                if (!(string.IsNullOrEmpty(ex.ErrorCode)) && Enum.IsDefined(typeof(AmazonS3ErrorCodes), ex.ErrorCode))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Amazon error code", ex.ErrorCode);
                    eReturnedErrorCode = ErrorCodesConverter.ConvertS3ErrorCodeToServerErrorCode(ex);
                    if (eReturnedErrorCode != eErrorCodes.AMZ_FAILED)
                    {
                        return eReturnedErrorCode;
                    }
                }


                // Process WebEception to leverage that error status, and the allow to retry
                if ((ex.InnerException != null) && (ex.InnerException is WebException))
                {
                    // The value set here is overwritten: ProcessWebException starts by setting the
                    // flag to true and clears it only for statuses it does not list.
                    bCanRetryAWSCall = false;
                    cGlobalSettings.oLogger.WriteLogVerbose("Inner exception is WebException", false);
                    return ProcessWebException(ex.InnerException as WebException, ref bCanRetryAWSCall);
                }
                bCanRetryAWSCall = false;
                cGlobalSettings.oLogger.WriteLogVerbose("Convert StatusCode", false);
                // Last resort: the HTTP status decides the code, and the error stays not
                // retryable.
                return ErrorCodesConverter.ConvertHttpStatusCodeToServerErrorCode(ex.StatusCode);
            }
            catch (Exception exc)
            {
                // Any failure while classifying, such as a null exception reaching ex.ErrorCode
                // above, gives AMZ_FAILED with no retry.
                bCanRetryAWSCall = false;
                cGlobalSettings.oLogger.WriteLogException("Convert StatusCode", exc);
            }
            return eReturnedErrorCode;
        }


        /// <summary>
        /// Analyse une WebException pour en ressortir un code d'erreur (StormFile) et savoir si on peut rejouer l'appel
        /// </summary>
        /// <param name="ex">Exception à étudier</param>
        /// <param name="bCanRetryAWSCall">indique si l'appel aws est SENSE être en échec (et rejouable)</param>
        /// <returns>code d'erreur PriteRix correspondant à l'erreur</returns>
        public eErrorCodes ProcessWebException(WebException ex, ref bool bCanRetryAWSCall)
        {
            eErrorCodes eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
            // Starts as retryable, so each status listed below keeps retry set to true. Only the
            // default branch and the catch clear it.
            bCanRetryAWSCall = true;
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("WebException Status ", ex.Status);
                switch (ex.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        eReturnedErrorCode = eErrorCodes.AMZ_CONNECTION_FAILED;
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        // A failed DNS lookup of the S3 host gets its own code, separate from a
                        // failed lookup of the proxy, which falls into the generic group below.
                        eReturnedErrorCode = eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE;
                        break;
                    case WebExceptionStatus.Timeout:
                        eReturnedErrorCode = eErrorCodes.AMZ_TIMEOUT;
                        break;
                    case WebExceptionStatus.ReceiveFailure:
                    case WebExceptionStatus.SendFailure:
                    case WebExceptionStatus.PipelineFailure:
                    case WebExceptionStatus.RequestCanceled:
                    case WebExceptionStatus.ProtocolError:
                    case WebExceptionStatus.ConnectionClosed:
                    case WebExceptionStatus.TrustFailure:
                    case WebExceptionStatus.SecureChannelFailure:
                    case WebExceptionStatus.ServerProtocolViolation:
                    case WebExceptionStatus.KeepAliveFailure:
                    case WebExceptionStatus.Pending:
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                    case WebExceptionStatus.UnknownError:
                    case WebExceptionStatus.MessageLengthLimitExceeded:
                    case WebExceptionStatus.CacheEntryNotFound:
                    case WebExceptionStatus.RequestProhibitedByCachePolicy:
                    case WebExceptionStatus.RequestProhibitedByProxy:
                        // All of these transport, TLS, proxy and cache failures become
                        // AMZ_BAD_REQUEST, and the call may be retried.
                        eReturnedErrorCode = eErrorCodes.AMZ_BAD_REQUEST;
                        break;
                    case WebExceptionStatus.Success:
                        // Success is mapped like the failures above, so it also returns
                        // AMZ_BAD_REQUEST with retry set to true.
                        eReturnedErrorCode = eErrorCodes.AMZ_BAD_REQUEST;
                        break;
                    default:
                        // Any status not listed above is treated as final: AMZ_FAILED with no
                        // retry.
                        bCanRetryAWSCall = false;
                        eReturnedErrorCode = eErrorCodes.AMZ_FAILED;
                        break;
                }
            }
            catch (Exception exc)
            {
                bCanRetryAWSCall = false;
                cGlobalSettings.oLogger.WriteLogException("Convert WebExceptionStatus", exc);
            }
            return eReturnedErrorCode;
        }

        /// <summary>
        /// Returns the MD5 hash of a file
        /// </summary>
        /// <param name="sFilePath">File Path to process</param>
        /// <param name="nStartPos">Offset</param>
        /// <param name="nBytesToRead">Nb bytes to read</param>
        /// <param name="sBaseEncodedMd5String">Base 64 Encoded MD5 string</param>
        /// <param name="oBytes">Buffered bytes</param>
        public string GetMd5Hash(string sFilePath, long nStartPos, long nBytesToRead, ref string sBaseEncodedMd5String, ref Byte[] oBytes)
        {
            // Hashes nBytesToRead bytes starting at nStartPos through cFileHashAlgorithm. It
            // returns the digest as lowercase hex and fills the ref arguments with the raw bytes
            // and their base64 form. If the file is missing, it returns an empty string and leaves
            // both ref arguments untouched. If hashing throws, the error is logged and the empty
            // string is returned.
            var sHashResult = string.Empty;
            FileStream oFileStreamSource = null;
            try
            {
                if (!string.IsNullOrEmpty(sFilePath) && File.Exists(sFilePath))
                {
                    // Use a buffered Md5 hash
                    oFileStreamSource = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); 
                    // The MD5 instance is wrapped by cFileHashAlgorithm and disposed straight
                    // after the one hash is computed.
                    var cFileHashAlgorithm = new cFileHashAlgorithm(MD5.Create());
                    oBytes = cFileHashAlgorithm.ComputeHash(oFileStreamSource, nStartPos, nBytesToRead);
                    cFileHashAlgorithm.Dispose();
                    cFileHashAlgorithm = null;
                    // BitConverter writes bytes as dash-separated uppercase pairs. For example,
                    // bytes 0x9E and 0x10 give "9E-10", which the next lines turn into "9e10". A
                    // 16-byte MD5 gives 32 hex characters.
                    sHashResult = BitConverter.ToString(oBytes);
                    sHashResult = sHashResult.Replace("-", string.Empty);
                    if (!string.IsNullOrEmpty(sHashResult))
                    {
                        sHashResult = sHashResult.ToLower();
                    }
                    // Base64 of the same 16 bytes gives 24 characters, the form S3 expects for a
                    // Content-MD5 value.
                    sBaseEncodedMd5String = Convert.ToBase64String(oBytes);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(
                    string.Format("cAmazonS3.GetMd5ChkSm512 error = {0}", ex.Message),
                    false);
            }
            finally
            {
                // Close source file
                if (oFileStreamSource != null)
                {
                    // Closed in finally, so the file handle is released whether hashing succeeds
                    // or throws.
                    oFileStreamSource.Close();
                    oFileStreamSource = null;
                }
            }
            return sHashResult;
        }

        /// <summary>
        /// Keeps the HttpWebRequest from the latest progress event in the httpWebRequest field,
        /// replacing whatever was stored before.
        /// </summary>
        private void OnWebRequestProgress(object sender, WebRequestProgressArgs e)
        {
            httpWebRequest = e.httpWebRequest;
        }
    }
}
