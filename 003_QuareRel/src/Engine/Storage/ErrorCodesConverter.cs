/*
 * Translates storage-service failures into the application's cEnums.eErrorCodes values, either
 * from an AmazonS3Exception, from an AmazonS3ErrorCodes value, or from an HttpStatusCode. The
 * exception overload validates the exception's string error code against AmazonS3ErrorCodes and
 * hands the parsed value to the enum overload. Each mapping method starts from AMZ_FAILED and
 * overwrites it only for the cases it recognises, so anything unmapped comes back as that generic
 * failure. The class keeps no state, so the methods can be called in any order.
 */
using System;
using System.Web;
using Amazon.S3;
using Amazon.S3.Model;
using System.Net;

using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Storage
{
    /// <summary>
    /// This is a static class which converts the Amazon Exceptions and HTTP Status codes
    /// to FileDesk internal Error codes.
    /// </summary>
    public static class ErrorCodesConverter
    {
        public static cEnums.eErrorCodes ConvertS3ErrorCodeToServerErrorCode(AmazonS3Exception s3Exception)
        {
            // Enum.IsDefined with a string needs an exact, case-sensitive member name, which
            // guarantees the Enum.Parse call below cannot fail on an unknown name; for example
            // "NoSuchKey" parses and maps to AMZ_NoSuchKey, while "nosuchkey" or a code absent
            // from the enum skips to AMZ_FAILED.
            if (Enum.IsDefined(typeof(AmazonS3ErrorCodes), s3Exception.ErrorCode))
            {
                return ConvertS3ErrorCodeToServerErrorCode((AmazonS3ErrorCodes)Enum.Parse(typeof(AmazonS3ErrorCodes), s3Exception.ErrorCode));
            }

            return cEnums.eErrorCodes.AMZ_FAILED;
        }

        /// <summary>
        /// Pure lookup with no side effects; eError is preset to AMZ_FAILED so any case that does
        /// not assign it falls back to that value.
        /// </summary>
        public static cEnums.eErrorCodes ConvertS3ErrorCodeToServerErrorCode(AmazonS3ErrorCodes errorCode)
        {
            cEnums.eErrorCodes eError = cEnums.eErrorCodes.AMZ_FAILED;
            switch (errorCode)
            {
                case AmazonS3ErrorCodes.AccessDenied:
                    {
                        eError = cEnums.eErrorCodes.AMZ_AccessDenied;
                    }
                    break;

                case AmazonS3ErrorCodes.BadDigest:
                    {
                        eError = cEnums.eErrorCodes.AMZ_BadDigest;
                    }
                    break;

                case AmazonS3ErrorCodes.EntityTooSmall:
                    {
                        eError = cEnums.eErrorCodes.AMZ_EntityTooSmall;
                    }
                    break;

                // ExpiredToken shares AMZ_INVALID_CREDENTIAL with SignatureDoesNotMatch, so
                // callers receiving that code cannot tell an expired token from a bad signature.
                case AmazonS3ErrorCodes.ExpiredToken:
                    {
                        eError = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
                    }
                    break;

                // InvalidDigest and BadDigest both yield AMZ_BadDigest.
                case AmazonS3ErrorCodes.InvalidDigest:
                    {
                        eError = cEnums.eErrorCodes.AMZ_BadDigest;
                    }
                    break;

                case AmazonS3ErrorCodes.InvalidPart:
                    {
                        eError = cEnums.eErrorCodes.AMZ_InvalidPart;
                    }
                    break;

                case AmazonS3ErrorCodes.InvalidPartOrder:
                    {
                        eError = cEnums.eErrorCodes.AMZ_InvalidPartOrder;
                    }
                    break;

                case AmazonS3ErrorCodes.NoSuchBucket:
                    {
                        eError = cEnums.eErrorCodes.AMZ_BUCKET_NOT_EXIST;
                    }
                    break;

                case AmazonS3ErrorCodes.NoSuchKey:
                    {
                        eError = cEnums.eErrorCodes.AMZ_NoSuchKey;
                    }
                    break;

                case AmazonS3ErrorCodes.NoSuchUpload:
                    {
                        eError = cEnums.eErrorCodes.AMZ_NoSuchUpload;
                    }
                    break;

                case AmazonS3ErrorCodes.RequestTimeTooSkewed:
                    {
                        eError = cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed;
                    }
                    break;

                case AmazonS3ErrorCodes.SignatureDoesNotMatch:
                    {
                        eError = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
                    }
                    break;

                // These listed codes behave exactly like default: nothing is assigned, so they
                // return AMZ_FAILED.
                case AmazonS3ErrorCodes.ServiceUnavailable:
                case AmazonS3ErrorCodes.SlowDown:
                case AmazonS3ErrorCodes.TemporaryRedirect:
                case AmazonS3ErrorCodes.TokenRefreshRequired:
                case AmazonS3ErrorCodes.TooManyBuckets:
                case AmazonS3ErrorCodes.UnexpectedContent:
                case AmazonS3ErrorCodes.UnresolvableGrantByEmailAddress:
                case AmazonS3ErrorCodes.UserKeyMustBeSpecified:
                default:
                    {
                        break;
                    }
            }

            return eError;
        }

        /// <summary>
        /// Only 400 BadRequest and 403 Forbidden get specific codes; every other status, for
        /// example 404 or 500, returns AMZ_FAILED.
        /// </summary>
        public static cEnums.eErrorCodes ConvertHttpStatusCodeToServerErrorCode(HttpStatusCode errorCode)
        {
            cEnums.eErrorCodes eError = cEnums.eErrorCodes.AMZ_FAILED;
            switch (errorCode)
            {
                case HttpStatusCode.BadRequest:
                    {
                        eError = cEnums.eErrorCodes.AMZ_BAD_REQUEST;
                    }
                    break;

                case HttpStatusCode.Forbidden:
                    {
                        eError = cEnums.eErrorCodes.AMZ_FORBIDDEN;
                    }
                    break;
            }

            return eError;
        }
    }
}
