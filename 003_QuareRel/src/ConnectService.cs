/*
 * Sends JSON POST and GET requests to the REST server at cRbRestClient.sURL and reads each reply
 * back into a TOutput, retrying when a failure looks like lost connectivity. The public
 * ConnectToServiceFor* methods call the l_ConnectToServiceFor* methods. Those build a fresh
 * WebDownload for each request with the global proxy, a no-cache policy, a timestamp-signed
 * Authorization header and the identity headers added by RegisterProxy, then turn the result or
 * any WebException into an eErrorCodes value plus a connectivity-failure flag. Only that flag
 * leads to a retry: one more try after a pause, then, when allowed, repeated tries on a cTimer
 * held in cGlobalSettings. Certificate checks hook the process-wide ServicePointManager callback.
 */
using System;
using System.Net;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Net.Security;
using QuareRel.Engine.Settings;
using QuareRel.Engine;
using QuareRel.Engine.Utility;
using System.Threading;
using static QuareRel.RightBackupClient.cEnums;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace QuareRel
{
    /// <summary>
    /// TOutput must be a reference type because replies are converted with "as TOutput", which
    /// yields null when the decoded object is not a TOutput. TInput has no constraint, since the
    /// request body is serialized by the runtime type of the object passed in.
    /// </summary>
    public class ConnectService<TInput, TOutput> 
        where TOutput: class
    {
        /// <summary>
        /// Set once in the constructor and may be null. Each request assigns it to
        /// WebDownload.Proxy, so every call made through one instance goes through the same proxy.
        /// </summary>
        private readonly WebProxy oProxySettings;
        
        /// <summary>
        /// Adds the caller-identity headers to a request after the Authorization and RBTimeStamp
        /// headers are in place and before it is sent. It reads only global settings, so its output
        /// depends on cGlobalSettings and not on the instance. Every request gets a new
        /// WebDownload, so calling Headers.Add here never collects duplicate header values across
        /// calls.
        /// </summary>
        private Action<string, WebDownload> RegisterProxy = (FunctionName, oProxy) => 
        {
            try
            {
                //Set Headers

                string sEmailId = string.Empty;
                string sHashedValue_EmailId = string.Empty;

                string sPassword = string.Empty;
                string sHashedValue_Password = string.Empty;

                // RegisterUser and LoginUser skip the whole identity block and carry only
                // ClientVersion. Every other function name gets CustomerEmail and CustomerPassword
                // when those settings exist, and always gets UserId and MachineId.
                if (FunctionName != QuareRel.RightBackupClient.cEnums.eServerFunc.RegisterUser.ToString())
                {                    
                    
                    if (FunctionName != QuareRel.RightBackupClient.cEnums.eServerFunc.LoginUser.ToString())
                    {


                        //CustomerEmail
                        if (cGlobalSettings.oScanSettings.GetConfigurationValue(eSettingKey.Email, out sEmailId))
                        {
                            // The stored email's UTF-16 (Encoding.Unicode) bytes go through
                            // Crc64New.Compute with seed 0. The result is cast to long and written
                            // in decimal, so a checksum with its top bit set is sent as a negative
                            // number.
                            sHashedValue_EmailId = Convert.ToString((long)Crc64New.Compute(0, Encoding.Unicode.GetBytes(sEmailId)));
                            if (!string.IsNullOrEmpty(sHashedValue_EmailId))
                            {
                                oProxy.Headers.Add("CustomerEmail", sHashedValue_EmailId);
                            }
                        }                        
                        
                        //CustomerPassword
                        if (cGlobalSettings.oScanSettings.GetConfigurationValue(eSettingKey.Password, out sPassword))
                        {
                            // The stored password value is first passed through
                            // EncryptDecryptQueryString.Decrypt. The checksum is then computed
                            // over the decrypted text's UTF-16 bytes, using the same seed-0 CRC64
                            // and signed decimal form as the email header.
                            sHashedValue_Password = Convert.ToString((long)Crc64New.Compute(0,
                                Encoding.Unicode.GetBytes(EncryptDecryptQueryString.Decrypt(sPassword, "ENCRYPTION-KEY-PLACEHOLDER"))));
                            if (!string.IsNullOrEmpty(sHashedValue_Password))
                            {
                                oProxy.Headers.Add("CustomerPassword", sHashedValue_Password);
                            }
                        }
                        //UserId
                        oProxy.Headers.Add("UserId", cGlobalSettings.nUserId.ToString());
                        //MachindId
                        oProxy.Headers.Add("MachineId", cGlobalSettings.nUserMachineId.ToString());
                    }
                }
                //Client Version
                oProxy.Headers.Add("ClientVersion", string.Format("{0}", cGlobalSettings.GetApplicationVersion()));                
            }
            catch(Exception ex)
            {
                // Any failure here is logged and swallowed, and the request is still sent with the
                // headers added so far. For example, if Decrypt throws, CustomerEmail is already
                // present, but CustomerPassword, UserId, MachineId and ClientVersion are all left
                // off.
                cGlobalSettings.oLogger.WriteLogException("Setting Headers while connecting to server ", ex);
            }
        };

        /// <summary>
        /// The proxy is taken from cGlobalSettings.oScanSettings.FetchProxySettings(). A null
        /// result means the requests are built without a proxy object from this class.
        /// </summary>
        public ConnectService(System.Net.WebProxy oProxySettings)
        {            
            this.oProxySettings = cGlobalSettings.oScanSettings.FetchProxySettings();

            // Logs the proxy address, or an empty string when no proxy was returned, so the log
            // shows which route later requests take.
            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose($@"ConnectService : oProxySettings : {
                (this.oProxySettings == null ? @"" : Convert.ToString(this.oProxySettings.Address)
                )}");
        }

        /// <summary>
        /// Do handle 2 retry
        /// Return only when retry succeeded or Retry Limit Exceeded
        /// </summary>
        public TOutput ConnectToServiceForPost(string FunctionName, TInput clsObj, string sOtherParams, out QuareRel.RightBackupClient.cEnums.eErrorCodes eError, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Tracks whether the latest attempt failed in a way the l_ method classes as
            // connectivity: a WebException other than 401, 412 or 403. The retry closure below
            // captures this same local and updates it.
            bool bInternetFailureOccured = false;
            // The first attempt. On success eError is SUCCESS, both failure branches are skipped,
            // and the output comes back through the bRetry check or the final return unchanged.
            TOutput output = l_ConnectToServiceForPost(FunctionName, clsObj, sOtherParams, out eError, ref bInternetFailureOccured);
            if(eError != eErrorCodes.SUCCESS)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("eError" + eError.ToString(), false);
                // A failure that is not connectivity-related returns at once with no retry.
                // Examples are a 401 mapped to SERVICE_UNAUTHORIZED, or a JSON decoding error that
                // leaves FAILED.
                if (!bInternetFailureOccured)
                {
                    if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}", new object[] { bInternetFailureOccured, eError.ToString() });
                    }
                    return output;
                }
                else
                {
                    // Waits 1024 * 10 = 10240 milliseconds before the single quick retry, which
                    // gives a dropped connection time to return.
                    Thread.Sleep(1024 * 10);
                    // The second attempt overwrites output, eError and the flag. If it again
                    // reports a connectivity failure, control falls through to the timer-based
                    // retry below.
                    output = l_ConnectToServiceForPost(FunctionName, clsObj, sOtherParams, out eError, ref bInternetFailureOccured);
                    if (!bInternetFailureOccured)
                    {
                        if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}", new object[] { bInternetFailureOccured, eError.ToString() });
                        }
                        return output;
                    }
                }
            }

            // Callers that pass bRetry false get the second attempt's result, including its error
            // code, without any timer retries.
            if(bRetry == false)
            {
                return output;
            }

            // The timer loop runs only while the last error is not SUCCESS and no global
            // cancellation has been requested. Otherwise the current output is returned as is.
            if(eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS && !cGlobalSettings.IsCancellationRequested())
            {
                cInternet Internet = new cInternet();
                if (callbackInternetStatus != null)
                {
                    // Tells the caller that the connection is considered down before the retry
                    // loop starts. The same callback is called again afterwards with the final
                    // outcome.
                    callbackInternetStatus?.Invoke(false);
                }
                // The lambdas below capture err together with output, RetryCount and
                // bInternetFailureOccured. Each tick writes err, the stop predicate reads it, and
                // it is copied back into eError once RunInInfinteTimer returns.
                QuareRel.RightBackupClient.cEnums.eErrorCodes err = eError;
                //Retry Timer
                int RetryCount = 0;
                // The timer is created lazily and stored in cGlobalSettings. Every ConnectService
                // instance and every generic instantiation shares this one cTimer for POST
                // retries.
                if (cGlobalSettings.Timer_ConnectToServiceForPost == null)
                {
                    cGlobalSettings.Timer_ConnectToServiceForPost = new cTimer("Timer_ConnectToServiceForPost");
               }
                // Passes a tick function and a stop predicate, along with the normal and extended
                // wait periods, the failure count for the extended period, and 9. That 9 matches
                // the RetryCount cap in the stop predicate.
                cGlobalSettings.Timer_ConnectToServiceForPost.RunInInfinteTimer(cGlobalSettings.WAIT_PERIOD_TO_RETRY_SERVER_CALL,
                
                 ()=> {

                     // Counts every tick, including ticks that end early because of cancellation.
                     // The stop predicate's RetryCount >= 9 test therefore limits the total number
                     // of ticks, not the number of requests actually sent.
                     RetryCount++;
                     
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        //Timer period may not got completed.
                        return false;
                    }

                    // A cheap system connectivity check comes first. The HTTP probe to
                    // HostToVerifyWEBSERVERRunningStatus runs only when that check fails, and the
                    // blocking wait only when both fail. The tick can stay inside
                    // WaitUntilConnectedToInternet for an unbounded time.
                    if (!cWin32APIs.IsInternetConnected() )
                    {
                        if (!Internet.IsInternetConnectedUsingHttpWebRequest(cGlobalSettings.HostToVerifyWEBSERVERRunningStatus)) 
                        {
                            //To avoid repeatative http request if internet is running, otherwise generates raw socket error
                            cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyWEBSERVERRunningStatus);
                        }
                    }
                    
                    // Cancellation is checked again because the wait above may have run for a long
                    // time, and the request should not be sent after cancellation was requested
                    // meanwhile.
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        //Timer period may not got completed.
                        return false;
                    }

                        // Each tick replaces the captured output and err, so the values left when
                        // the timer stops are the ones returned.
                        output = l_ConnectToServiceForPost(FunctionName, clsObj, sOtherParams, out err, ref bInternetFailureOccured);
                        // A reply that is not a connectivity failure returns true, which covers
                        // success and the 401, 412 and 403 mappings. In that case err still holds
                        // the real code, for example SERVICE_UNAUTHORIZED.
                        if (!bInternetFailureOccured)
                        {
                            if (err != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}", new object[] { bInternetFailureOccured, err.ToString() });
                            }
                            return true;
                        }
                        
                    //STOP Timer only if Success otherwise Do retry.
                    return err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                    
                }, ()=> {
                    //STOP TIMER
                    return cGlobalSettings.IsCancellationRequested() || RetryCount >= 9 || err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                    }, cGlobalSettings.WAIT_PERIOD_EXTENDED_TO_RETRY_SERVER_CALL, cGlobalSettings.FAILED_SERVER_CALL_TO_USE_EXTENDED_PERIOD, 9);

                // eError ends up as the result of the last tick that sent a request. If
                // cancellation stopped the loop before any tick sent one, it keeps the pre-loop
                // error.
                eError = err;

                if (callbackInternetStatus != null)
                {
                    // Reports true only when the final error is SUCCESS. An HTTP error that ended
                    // the retries is reported as false.
                    callbackInternetStatus?.Invoke(err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS);
                }
                Internet = null;
            }                       
            return output;
        }

        /// <summary>
        /// Accepts a server certificate only when there are no SSL policy errors, the certificate
        /// is non-null, and its Subject contains HostToVerifySSLCertificate. The host comparison is
        /// case-insensitive because both sides are lowercased, so a subject "CN=Api.Host" matches a
        /// setting of "api.host".
        /// </summary>
        static bool SSLValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        { bool bValid = false;
            if (sslPolicyErrors == SslPolicyErrors.None && certificate != null &&
                certificate.Subject.ToLower().Contains(cGlobalSettings.HostToVerifySSLCertificate.ToLower()))
            { bValid = true; }
            return bValid; }
        /// <summary>
        /// Assigns SSLValidation as the whole ServicePointManager callback for the process,
        /// replacing any handlers already attached. Later requests then add
        /// ValidateServerCertificate alongside it with += .
        /// </summary>
        public static void TrustCertificate()
        {
            ServicePointManager.ServerCertificateValidationCallback = SSLValidation;
        }

        /// <summary>
        /// Makes one POST attempt and never throws for network or HTTP errors. It reports through
        /// eError and bInternetFailureOccured and returns the decoded reply or default(TOutput).
        /// Both wrapper methods rely on that flag to decide whether to retry.
        /// </summary>
        public TOutput l_ConnectToServiceForPost(string FunctionName, TInput clsObj, string sOtherParams, out QuareRel.RightBackupClient.cEnums.eErrorCodes eError, ref bool bInternetFailureOccured)
        {
            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose($@"ConnectToServiceForPost : FunctionName : {FunctionName} : sOtherParams : {sOtherParams}", false);
            // Stays null (default of a class type) on every failure path, and also on success when
            // the reply body is empty.
            TOutput output = default(TOutput);
            // FAILED is the fallback code for any path that does not set a more specific one, such
            // as an unexpected exception or a 500 response.
            eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            bInternetFailureOccured = false;

            try
            {
                // clsObj must not be null. GetType() sits outside the inner catch blocks, so a
                // NullReferenceException escapes to the caller after the finally block logs
                // FAILED.
                Type myType = clsObj.GetType();                  
                using (WebDownload oProxy = new WebDownload())
                {
                    try
                    {
                        // Both branches only log. The proxy address appears in the message only
                        // when a proxy is configured.
                        if (oProxySettings != null)
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForPost : FunctionName : {0} : sOtherParams : {1} :  oProxySettings : {2}", FunctionName, sOtherParams,
                                (oProxySettings == null) ? "NULL" : Convert.ToString(oProxySettings.Address));
                        }
                        else
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForPost : FunctionName : {0} : sOtherParams : {1}", FunctionName, sOtherParams);
                        }

                        // A null oProxySettings is assigned as is, so a request without a
                        // configured proxy uses whatever default WebDownload applies for a null
                        // Proxy.
                        oProxy.Proxy = oProxySettings;
                        // Removing the handler before adding it keeps exactly one copy of
                        // ValidateServerCertificate on the process-wide callback. Without the
                        // removal, each request would append another copy.
                        ServicePointManager.ServerCertificateValidationCallback -= ValidateServerCertificate;
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForPost : FunctionName : {0} : sOtherParams : {1}", FunctionName, sOtherParams);

                        ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
                        // NoCacheNoStore forces every request to go to the server and keeps the
                        // response out of the cache, so each retry asks the server again.
                        System.Net.Cache.HttpRequestCachePolicy noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                        oProxy.CachePolicy = noCachePolicy;

                        // Marks the body as JSON. It is set before the other headers, and
                        // RegisterProxy only adds headers, so it is not overwritten.
                        oProxy.Headers[HttpRequestHeader.ContentType] = "application/json";
                        oProxy.Timeout = 180000;
                        MemoryStream oStreamReceived = new MemoryStream();
                        // The serializer is built for the runtime type of clsObj. A subclass
                        // passed as TInput is therefore written with its own data contract.
                        DataContractJsonSerializer ser = new DataContractJsonSerializer(myType);
                        ser.WriteObject(oStreamReceived, clsObj);
                        // The URL is a plain concatenation with no separator. sOtherParams must
                        // bring its own "?" or "/": for example, FunctionName "LoginUser" with
                        // sOtherParams "?a=1" gives sURL + "LoginUser?a=1".
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForPost : URL " + string.Format("{0}{1}{2}", cRbRestClient.sURL, FunctionName, sOtherParams), false);
                        // The request body is logged as ASCII. Any non-ASCII characters in the
                        // JSON appear as '?' in the log, but the bytes sent are not affected.
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForPost : POSTDATA : " + Encoding.ASCII.GetString(oStreamReceived.ToArray()), true);

                        //Set Authorization

                        long lTimeStamp = RightBackupService.cServiceAuth.GenerateTimeStamp();
                        // The Authorization value is a number made by GenerateSignature from the
                        // timestamp. The same timestamp is sent in RBTimeStamp, so both headers
                        // come from one GenerateTimeStamp call.
                        long lCookie = RightBackupService.cServiceAuth.GenerateSignature(lTimeStamp);
                        oProxy.Headers.Add(HttpRequestHeader.Authorization, lCookie.ToString());
                        oProxy.Headers.Add("RBTimeStamp", lTimeStamp.ToString());

                        // Identity headers are added after the auth headers and before UploadData,
                        // because headers must be on the WebDownload before the request is sent.
                        RegisterProxy.Invoke(FunctionName, oProxy);
                        // Sends the serialized bytes as a POST and blocks until the reply arrives
                        // or a WebException is thrown.
                        byte[] oByteArray = oProxy.UploadData(cRbRestClient.sURL + FunctionName + sOtherParams, "POST", oStreamReceived.ToArray());

                        MemoryStream oStreamObj = null;
                        // An empty reply body skips deserialization, so the call returns null with
                        // SUCCESS. Callers must treat a null output as a valid empty answer.
                        if (oByteArray.Length > 0)
                        {
                            oStreamObj = new MemoryStream(oByteArray);
                            // Malformed JSON makes ReadObject throw. That is caught by the general
                            // Exception handler below, which leaves FAILED and does not retry.
                            output = new DataContractJsonSerializer(typeof(TOutput)).ReadObject(oStreamObj) as TOutput;
                        }
                        if (oStreamObj != null)
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(Encoding.ASCII.GetString(oStreamObj.ToArray()), true);
                        }

                        oStreamReceived.Dispose();
                        noCachePolicy = null;

                        // SUCCESS is set only after sending, decoding and logging have all
                        // finished, so any exception before this point leaves the error code at
                        // FAILED.
                        eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                        return output;
                    }
                    catch (System.Net.WebException we)
                    {
                        // Every WebException starts out marked as a connectivity failure. Only the
                        // three HTTP statuses below clear the flag.
                        bInternetFailureOccured = true;
                        if (we.Status == WebExceptionStatus.ProtocolError)
                        {
                            // A ProtocolError can arrive without an HttpWebResponse. That case is
                            // handled below as SERVER_PROTOCOLERROR and still counts as a
                            // connectivity failure.
                            HttpWebResponse httpResponse = (we.Response as HttpWebResponse);
                            if (httpResponse != null)
                            {
                                switch (httpResponse.StatusCode)
                                {
                                    // 401, 412 and 403 are treated as definite server answers.
                                    // Their specific codes are set and the flag is cleared, so the
                                    // wrappers return at once instead of retrying.
                                    case HttpStatusCode.Unauthorized:
                                        eError = RightBackupClient.cEnums.eErrorCodes.SERVICE_UNAUTHORIZED;
                                        bInternetFailureOccured = false;
                                        break;
                                    case HttpStatusCode.PreconditionFailed:
                                        eError = RightBackupClient.cEnums.eErrorCodes.SERVICE_PRECONDITION_FAILED;
                                        bInternetFailureOccured = false;
                                        break;
                                    case HttpStatusCode.Forbidden:
                                        eError = RightBackupClient.cEnums.eErrorCodes.FORBIDDEN;
                                        bInternetFailureOccured = false;
                                        break;
                                    // Any other HTTP status, such as 500, keeps FAILED with the
                                    // flag set, so the wrappers treat it like a network failure
                                    // and retry.
                                    default:
                                        break;
                                }

                                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForPost : Exception : {0} : Status : {1} : HttpWebResponse StatusCode : {2}", we.ToString(), we.Status, httpResponse.StatusCode);
                            }
                            else
                            {
                                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForPost : Exception : {0} : Status : {1}", we.ToString(), we.Status);
                                // A protocol error without a response object keeps the
                                // connectivity flag set, so it is retried.
                                eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.SERVER_PROTOCOLERROR;
                            }
                        }
                        else
                        {
                            switch (we.Status)
                            {
                                // These statuses keep FAILED with the connectivity flag set, so
                                // they are retried without a specific code.
                                case WebExceptionStatus.ProxyNameResolutionFailure:
                                case WebExceptionStatus.MessageLengthLimitExceeded:
                                    break;
                                // In the POST path CacheEntryNotFound is reported as
                                // NO_INTERNET_CONNECTION. The GET path leaves that status at
                                // FAILED.
                                case WebExceptionStatus.CacheEntryNotFound:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_INTERNET_CONNECTION;
                                    break;
                                case WebExceptionStatus.ConnectFailure:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_INTERNET_CONNECTION;
                                    break;
                                case WebExceptionStatus.UnknownError:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.UNKNOWN_ERROR;
                                    break;
                                case WebExceptionStatus.Timeout:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.OPERATION_TIME_OUT;
                                    break;
                                case WebExceptionStatus.NameResolutionFailure:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_INTERNET_CONNECTION;
                                    break;
                                default:
                                    break;
                            }
                        }
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForPost : Exception : {0} : Status : {1}", new object[] { we.ToString(), we.Status });
                        return output;
                    }
                    catch (Exception ex)
                    {
                        // A non-web exception, for example a serialization error, clears the flag
                        // so the wrappers return FAILED at once without retrying.
                        bInternetFailureOccured = false;
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ex.ToString(), false);
                        return output;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the success return and any exception that escapes,
                // and logs the final error code for the function name.
                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForPost : FunctionName : {0}: Error : {1}", new object[] { FunctionName, eError.ToString() });
            }
        }

        /// <summary>
        /// Do handle 2 retry
        /// Return only when retry succeeded or Retry Limit Exceeded
        /// </summary>
        public TOutput ConnectToServiceForGet(string FunctionName, string sOtherParams, out QuareRel.RightBackupClient.cEnums.eErrorCodes eError, bool bRetry, Action<bool> callbackInternetStatus)
        {
            // Same retry structure as ConnectToServiceForPost: one attempt, one more after 10240
            // milliseconds when it failed for connectivity, then timer-driven retries when bRetry
            // is true. The only difference is that the l_ call sends a GET with no body.
            bool bInternetFailureOccured = false;
            // First attempt. An HTTP 401, 412 or 403 or a non-web exception returns from the
            // branch below without any retry.
            TOutput output = l_ConnectToServiceForGet(FunctionName, sOtherParams, out eError, ref bInternetFailureOccured);
            if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
            {
                if (!bInternetFailureOccured)
                {
                    if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}",new object[] { bInternetFailureOccured, eError.ToString() });
                    }
                    return output;
                }
                else
                {
                    // Same 10240-millisecond pause before the single quick retry as in the POST
                    // path.
                    Thread.Sleep(1024 * 10);
                    output = l_ConnectToServiceForGet(FunctionName, sOtherParams, out eError, ref bInternetFailureOccured);
                    if (!bInternetFailureOccured)
                    {
                        if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}",new object[] { bInternetFailureOccured, eError.ToString() });
                        }
                        return output;
                    }
                }
            }

            // With bRetry false, the caller gets the result of the last attempt, including a
            // connectivity error code.
            if (bRetry == false)
            {
                return output;
            }

            if (eError != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS && !cGlobalSettings.IsCancellationRequested())
            {
                cInternet Internet = new cInternet();
                if (callbackInternetStatus != null)
                {
                    callbackInternetStatus?.Invoke(false);
                }
                QuareRel.RightBackupClient.cEnums.eErrorCodes err = eError;
                //Retry Timer
                int RetryCount = 0;
                // A separate shared timer is kept for GET retries, so GET and POST retry loops do
                // not share one cTimer.
                if (cGlobalSettings.Timer_ConnectToServiceForGet == null)
                {
                    cGlobalSettings.Timer_ConnectToServiceForGet = new cTimer("Timer_ConnectToServiceForGet");
               }
                cGlobalSettings.Timer_ConnectToServiceForGet.RunInInfinteTimer(cGlobalSettings.WAIT_PERIOD_TO_RETRY_SERVER_CALL,

                 () => {

                     // Counts ticks toward the cap of 9 in the stop predicate, including ticks
                     // that end early on cancellation.
                     RetryCount++;

                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        //Timer period may not got completed.
                        return false;
                    }

                    // Same staged check as the POST loop: system status, then the HTTP probe, then
                    // a blocking wait until connected.
                    if (!cWin32APIs.IsInternetConnected())
                    {
                        if (!Internet.IsInternetConnectedUsingHttpWebRequest(cGlobalSettings.HostToVerifyWEBSERVERRunningStatus))
                        {
                            //To avoid repeatative http request if internet is running, otherwise generates raw socket error
                            cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyWEBSERVERRunningStatus);
                        }
                    }

                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        //Timer period may not got completed.
                        return false;
                    }

                    // Each tick overwrites the captured output and err, and the final values
                    // become the method's result.
                    output = l_ConnectToServiceForGet(FunctionName, sOtherParams, out err, ref bInternetFailureOccured);
                    if (!bInternetFailureOccured)
                    {
                        if (err != QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("output == null && bInternetFailureOccured == false && eError != SUCCESS : {0} {1}", new object[] { bInternetFailureOccured, err.ToString() });
                        }
                        return true;
                    }

                    //STOP Timer only if Success otherwise Do retry.
                    return err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

                }, () => {
                    //STOP TIMER
                    return cGlobalSettings.IsCancellationRequested() || RetryCount >= 9 || err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
                }, cGlobalSettings.WAIT_PERIOD_EXTENDED_TO_RETRY_SERVER_CALL, cGlobalSettings.FAILED_SERVER_CALL_TO_USE_EXTENDED_PERIOD, 9);

                // The last tick's code replaces the pre-loop error before the callback is told
                // whether the call ended in SUCCESS.
                eError = err;

                if (callbackInternetStatus != null)
                {
                    callbackInternetStatus?.Invoke(err == QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS);
                }
                 Internet = null;
            }
            return output;
        }

        /// <summary>
        /// One GET attempt with the same header, proxy, certificate and error mapping as the POST
        /// attempt, but no request body. The URL is still the plain concatenation of sURL,
        /// FunctionName and sOtherParams.
        /// </summary>
        public TOutput l_ConnectToServiceForGet(string FunctionName, string sOtherParams, out QuareRel.RightBackupClient.cEnums.eErrorCodes eError, ref bool bInternetFailureOccured)
        {
            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose($@"ConnectToServiceForGet : FunctionName : {
                FunctionName
                } : sOtherParams : {
                sOtherParams
                }", false);
            

            TOutput output = default(TOutput);
            eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.FAILED;
            bInternetFailureOccured = false;
            try
            {
                // A new WebDownload for each attempt, so headers added here never pile up across
                // retries.
                using (WebDownload oProxy = new WebDownload())
                {
                    try
                    {
                        if (oProxySettings != null)
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForGet : FunctionName : {0} : sOtherParams : {1} :  oProxySettings : {2}", FunctionName, sOtherParams,
                                (oProxySettings == null) ? "NULL" : Convert.ToString(oProxySettings.Address));
                        }
                        else
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForGet : FunctionName : {0} : sOtherParams : {1}", FunctionName, sOtherParams);
                        }

                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(@"ConnectToServiceForGet : URL " + string.Format("{0}{1}{2}", cRbRestClient.sURL, FunctionName, sOtherParams), true);
                        oProxy.Proxy = oProxySettings;
                        // Keeps a single copy of ValidateServerCertificate on the shared
                        // ServicePointManager callback, in the same way as the POST path.
                        ServicePointManager.ServerCertificateValidationCallback -= ValidateServerCertificate;
                        ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
                        System.Net.Cache.HttpRequestCachePolicy noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                        oProxy.CachePolicy = noCachePolicy;

                        //Set Authorization
                        long lTimeStamp = RightBackupService.cServiceAuth.GenerateTimeStamp();
                        // Signature and timestamp are generated together for each attempt, so
                        // every retry carries a fresh pair.
                        long lCookie = RightBackupService.cServiceAuth.GenerateSignature(lTimeStamp);
                        oProxy.Headers.Add(HttpRequestHeader.Authorization, lCookie.ToString());
                        oProxy.Headers.Add("RBTimeStamp", lTimeStamp.ToString());

                        RegisterProxy.Invoke(FunctionName, oProxy);
                        // Blocks until the whole body arrives or a WebException is thrown. The
                        // byte array is non-null on return, so the length check below is enough.
                        byte[] oByteArray = oProxy.DownloadData(cRbRestClient.sURL + FunctionName + sOtherParams);                       

                        MemoryStream oStreamObj = null;
                        // As with POST, an empty body returns null with SUCCESS, and a body that
                        // decodes to some other type also yields null through "as".
                        if (oByteArray.Length > 0)
                        {                            
                            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(TOutput));
                            oStreamObj = new MemoryStream(oByteArray);
                            output = ser.ReadObject(oStreamObj) as TOutput;
                        }                        
                        if (oStreamObj != null)
                        {
                            cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(Encoding.ASCII.GetString(oStreamObj.ToArray()), true);
                        }
                        // Clears the local array and disposes the response stream once the body
                        // has been logged, before SUCCESS is set.
                        oByteArray = null;
                        if (oStreamObj != null)
                        {
                            oStreamObj.Dispose();
                        }
                        noCachePolicy = null;
                        
                        eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;

                        return output;
                    }
                    catch (System.Net.WebException we)
                    {
                        // Same classification as POST: connectivity failure unless the server
                        // answered with 401, 412 or 403.
                        bInternetFailureOccured = true;
                        if (we.Status == WebExceptionStatus.ProtocolError)
                        {
                            HttpWebResponse httpResponse = (we.Response as HttpWebResponse);
                            if (httpResponse != null)
                            {
                                switch (httpResponse.StatusCode)
                                {
                                    case HttpStatusCode.Unauthorized:
                                        eError = RightBackupClient.cEnums.eErrorCodes.SERVICE_UNAUTHORIZED;
                                        bInternetFailureOccured = false;
                                        break;
                                    case HttpStatusCode.PreconditionFailed:
                                        eError = RightBackupClient.cEnums.eErrorCodes.SERVICE_PRECONDITION_FAILED;
                                        bInternetFailureOccured = false;
                                        break;
                                    case HttpStatusCode.Forbidden:
                                        eError = RightBackupClient.cEnums.eErrorCodes.FORBIDDEN;
                                        bInternetFailureOccured = false;
                                        break;
                                    default:
                                        break;
                                }
                                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForGet : Exception : {0} : Status : {1} : HttpWebResponse StatusCode : {2}", new object[] { we.ToString(), we.Status, httpResponse.StatusCode });
                            }
                            else
                            {
                                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose("ConnectToServiceForGet : Exception : {0} : Status : {1}", new object[] { we.ToString(), we.Status });
                                eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.SERVER_PROTOCOLERROR;
                            }
                        }
                        else
                        {
                            switch (we.Status)
                            {
                                // Unlike the POST path, CacheEntryNotFound falls into this group,
                                // so it stays FAILED with the connectivity flag set.
                                case WebExceptionStatus.ProxyNameResolutionFailure:
                                case WebExceptionStatus.MessageLengthLimitExceeded:
                                case WebExceptionStatus.CacheEntryNotFound:
                                    break;
                                case WebExceptionStatus.ConnectFailure:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_INTERNET_CONNECTION;
                                    break;
                                case WebExceptionStatus.UnknownError:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.UNKNOWN_ERROR;
                                    break;
                                case WebExceptionStatus.Timeout:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.OPERATION_TIME_OUT;
                                    break;
                                case WebExceptionStatus.NameResolutionFailure:
                                    eError = QuareRel.RightBackupClient.cEnums.eErrorCodes.NO_INTERNET_CONNECTION;
                                    break;
                                default:
                                    break;
                            }
                        }
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(we.ToString(), false);
                        return output;
                    }
                    catch (Exception ex)
                    {
                        // Non-web exceptions, including JSON decoding errors, end the call as
                        // FAILED with no retry.
                        bInternetFailureOccured = false;
                        cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose(ex.ToString());
                        return output;
                    }
                }
            }
            finally
            {
                // Logs the final error code on every exit path, including success.
                cGlobalSettings.oLoggerRBServerRequest.WriteLogVerbose($@"ConnectToServiceForGet : FunctionName : {
                    FunctionName
                    }: Error : {eError.ToString()}");
            }
        }
        /// <summary>
        /// Attached to the process-wide ServicePointManager callback on each request. It accepts a
        /// certificate only when the platform reports no SSL policy errors, and does no host or
        /// subject comparison of its own.
        /// </summary>
        static bool ValidateServerCertificate(
      object sender,
      X509Certificate certificate,
      X509Chain chain,
      SslPolicyErrors sslPolicyErrors)
        {
            X509Certificate2 cert = (X509Certificate2)certificate;
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }// end of class
}// end of namespace
