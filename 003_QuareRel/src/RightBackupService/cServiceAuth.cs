/*
 * Authenticates a web request by reading a numeric signature from the Authorization header and a
 * seconds-since-Unix-epoch timestamp from x-timestamp. It rejects timestamps more than
 * DateTimeStampValidity seconds from the server clock, then compares the signature with
 * hash64shift of AccessKey + SecretKey + timestamp. A matching request carries
 * GenerateSignature(timestamp) as its Authorization value. Authenticate returns OK on a match,
 * PreconditionFailed for a missing, unparsable or out-of-window timestamp, and Unauthorized
 * otherwise, including when any exception is thrown.
 */
using System;
using System.Linq;
using System.Text;

using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net;

namespace RightBackupService
{
    public class cServiceAuth
    {
        public const string HeaderDateTimeStamp = "x-timestamp";
        public const string HeaderUserInfo1 = "x-u1";
        public const string HeaderUserInfo2 = "x-u2";
        public const string HeaderUserInfo3 = "x-u3";
        public const string HeaderUserInfo4 = "x-u4";
        public const string HeaderUserInfo5 = "x-u5";
        /// <summary>
        /// Allowed skew in seconds on either side: a request stamped 600 seconds ahead gives tick
        /// -600, which is inside [-1200, 1200].
        /// </summary>
        public const long DateTimeStampValidity = 1200;

        /// <summary>
        /// Rebuilt digit by digit and parsed on every read, so it yields the same constant each
        /// time.
        /// </summary>
        public static long AccessKey
        {
            get 
            {
                StringBuilder oBuilder = new StringBuilder();
                oBuilder.Append('1');
                oBuilder.Append('2');
                oBuilder.Append('3');
                oBuilder.Append('4');
                oBuilder.Append('5');
                oBuilder.Append('6');

                return Convert.ToInt64(oBuilder.ToString());
            }
        }

        /// <summary>
        /// A fixed constant as well; it reaches the signature only through the sum with AccessKey
        /// and the timestamp.
        /// </summary>
        public static long SecretKey
        {
            get 
            {
                //Obfuscating
                StringBuilder oBuilder = new StringBuilder();
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');
                oBuilder.Append('0');

                return Convert.ToInt64(oBuilder.ToString());
            }
        }

        public static HttpStatusCode Authenticate(IncomingWebRequestContext context)
        {
            // Every early return and the catch path report this value unless the signature match
            // sets OK.
            HttpStatusCode oStatus = HttpStatusCode.Unauthorized;
            long timestamp=0, signature = 0;
            string encodedSignature=null;

            try
            {
                if (context == null)
                {
                    return oStatus;
                }

                //Get the signature based on incoming client's access key, secret key and time stamp
                encodedSignature = context.Headers[HttpRequestHeader.Authorization];

                if (string.IsNullOrEmpty(encodedSignature))
                {
                    return oStatus;
                }

                // Non-numeric or out-of-range text throws here, and the catch turns that into
                // Unauthorized rather than PreconditionFailed.
                signature = Convert.ToInt64(encodedSignature);

                // An absent header reads as null, which TryParse rejects.
                if (!Int64.TryParse(context.Headers[HeaderDateTimeStamp], out timestamp))
                {
                    return oStatus = HttpStatusCode.PreconditionFailed;
                }


                //Validate if the Date and Time is with in the validity period
                long tick = GenerateTimeStamp() - timestamp;

                //for back-dated request
                if (tick <(Math.Abs( DateTimeStampValidity)* -1) || tick > DateTimeStampValidity)
                {
                    // Both bounds are inclusive: with server time 1000000, timestamp 998700 gives
                    // tick 1300 and is rejected, while 1001200 gives -1200 and passes.
                    return oStatus = HttpStatusCode.PreconditionFailed;
                }

                //Compare the signature.
                if (signature == GenerateSignature(timestamp))
                {
                    //Update the status to OK
                    oStatus = HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
            }

            //Send the result back to client.
            return oStatus;
        }


        public static Int64 GenerateTimeStamp()
        {
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole number instead of
            // truncating.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        }
        
        /// <summary>
        /// Same scale as GenerateTimeStamp but 600 seconds ahead, which is still inside the
        /// validity window.
        /// </summary>
        public static Int64 GenerateTimeStampTest()
        {
            //For Unit test
            //To bring the timestamp 10 mins ahead of current time
            var oTimeSpan = DateTime.UtcNow.AddMinutes(10) - new DateTime(1970, 1, 1);
            return  Convert.ToInt64(oTimeSpan.TotalSeconds);
        }


        public static Int64 GenerateSignature(Int64 nTimeStamp)
        {
            // A timestamp that is one second off produces a completely different hash, so the
            // signature is bound to the exact second that was sent.
            return cNumericHashing.hash64shift(AccessKey + SecretKey + nTimeStamp);
        }
    }
}
