/*
 * Enumerates Amazon S3 error codes. Each member's name is spelled like a code string the S3 REST
 * API returns, and a System.ComponentModel.DescriptionAttribute on the member holds a readable
 * message. The values are explicit and run without gaps from 0 to 76, so the 77 members can be
 * stored or compared as integers. Message text is read by reflecting on a member's field. The type
 * has no logic of its own, so turning a service reply into a member, or a member into text, is
 * left to the code that uses it.
 */
using System;
using System.Linq;

namespace QuareRel.Engine.Storage
{
    /// <summary>
    /// default(AmazonS3ErrorCodes) and any unset field of this type hold 0, which is AccessDenied,
    /// so a zero value alone cannot tell "nothing recorded" apart from a real access denial.
    /// Casting an int outside 0–76 also succeeds; the result has no name, its ToString gives the
    /// digits, and it has no description to read.
    /// </summary>
    public enum AmazonS3ErrorCodes
    {
        /// <summary>
        /// Each attribute applies to the member on the line below it. Read it with
        /// typeof(AmazonS3ErrorCodes).GetField(value.ToString()) and then
        /// GetCustomAttributes(typeof(DescriptionAttribute), false); for example, value 0 gives
        /// "Access Denied".
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Access Denied")]
        AccessDenied = 0,
        [System.ComponentModel.DescriptionAttribute("There is a problem with your AWS account that prevents the operation from completing successfully. Please use\u00A0Contact Us.")]
        AccountProblem = 1,
        [System.ComponentModel.DescriptionAttribute("The e-mail address you provided is associated with more than one account.")]
        AmbiguousGrantByEmailAddress = 2,
        /// <summary>
        /// BadDigest (3) means a well-formed Content-MD5 did not match the body received, while
        /// InvalidDigest (22) means the header value itself was rejected.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The Content-MD5 you specified did not match what we received.")]
        BadDigest = 3,
        /// <summary>
        /// BucketAlreadyExists (4) means another owner holds the name. BucketAlreadyOwnedByYou (5)
        /// means the caller already has the bucket, so a create step that gets 5 already has what
        /// it asked for.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The requested bucket name is not available. The bucket namespace is shared by all users of the system. Please select a different name and try again.")]
        BucketAlreadyExists = 4,
        [System.ComponentModel.DescriptionAttribute("Your previous request to create the named bucket succeeded and you already own it.")]
        BucketAlreadyOwnedByYou = 5,
        [System.ComponentModel.DescriptionAttribute("The bucket you tried to delete is not empty.")]
        BucketNotEmpty = 6,
        [System.ComponentModel.DescriptionAttribute("This request does not support credentials.")]
        CredentialsNotSupported = 7,
        [System.ComponentModel.DescriptionAttribute("Cross location logging not allowed. Buckets in one geographic location cannot log information to a bucket in another location.")]
        CrossLocationLoggingProhibited = 8,
        /// <summary>
        /// EntityTooSmall (9) and EntityTooLarge (10) are the two ends of one upload-size check.
        /// Values follow line order, not alphabetical order, so sorting by value and sorting by
        /// name put these two differently.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Your proposed upload is smaller than the minimum allowed object size.")]
        EntityTooSmall = 9,
        [System.ComponentModel.DescriptionAttribute("Your proposed upload exceeds the maximum allowed object size.")]
        EntityTooLarge = 10,
        /// <summary>
        /// Three members describe token states: ExpiredToken (11), InvalidToken (35) for malformed
        /// tokens, and TokenRefreshRequired (72).
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The provided token has expired.")]
        ExpiredToken = 11,
        [System.ComponentModel.DescriptionAttribute("Indicates that the Versioning configuration specified in the request is invalid.")]
        IllegalVersioningConfigurationException = 12,
        /// <summary>
        /// IncompleteBody (13) means Content-Length was sent but fewer bytes followed, for example
        /// a header of 1000 with 600 bytes sent. MissingContentLength (46) means the header was
        /// absent.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("You did not provide the number of bytes specified by the Content-Length HTTP header")]
        IncompleteBody = 13,
        [System.ComponentModel.DescriptionAttribute("POST requires exactly one file upload per request.")]
        IncorrectNumberOfFilesInPostRequest = 14,
        [System.ComponentModel.DescriptionAttribute("Inline data exceeds the maximum allowed size.")]
        InlineDataTooLarge = 15,
        /// <summary>
        /// The members whose text asks the caller to try again or reduce the rate are InternalError
        /// (16), OperationAborted (59), ServiceUnavailable (69) and SlowDown (70).
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("We encountered an internal error. Please try again.")]
        InternalError = 16,
        /// <summary>
        /// InvalidAccessKeyId (17) is about the key id itself. SignatureDoesNotMatch (68) means the
        /// id was accepted but the signature computed with the secret key differed.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The AWS Access Key Id you provided does not exist in our records.")]
        InvalidAccessKeyId = 17,
        [System.ComponentModel.DescriptionAttribute("You must specify the Anonymous role.")]
        InvalidAddressingHeader = 18,
        [System.ComponentModel.DescriptionAttribute("Invalid Argument")]
        InvalidArgument = 19,
        [System.ComponentModel.DescriptionAttribute("The specified bucket is not valid.")]
        InvalidBucketName = 20,
        [System.ComponentModel.DescriptionAttribute("The request is not valid with the current state of the bucket.")]
        InvalidBucketState = 21,
        [System.ComponentModel.DescriptionAttribute("The Content-MD5 you specified was an invalid.")]
        InvalidDigest = 22,
        [System.ComponentModel.DescriptionAttribute("The specified location constraint is not valid. For more information about Regions, see\u00A0How to Select a Region for Your Buckets.")]
        InvalidLocationConstraint = 23,
        [System.ComponentModel.DescriptionAttribute("The operation is not valid for the current state of the object.")]
        InvalidObjectState = 24,
        /// <summary>
        /// InvalidPart (25), InvalidPartOrder (26) and NoSuchUpload (54) all describe multipart
        /// uploads: a part or its entity tag not found, the part list out of order, and an upload
        /// id that is unknown or already finished.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("One or more of the specified parts could not be found. The part might not have been uploaded, or the specified entity tag might not have matched the part's entity tag.")]
        InvalidPart = 25,
        /// <summary>
        /// Parts must be listed by ascending part number, so 1, 2, 3 is accepted and 1, 3, 2 gives
        /// this value, 26.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The list of parts was not in ascending order.Parts list must specified in order by part number.")]
        InvalidPartOrder = 26,
        [System.ComponentModel.DescriptionAttribute("All access to this object has been disabled.")]
        InvalidPayer = 27,
        [System.ComponentModel.DescriptionAttribute("The content of the form does not meet the conditions specified in the policy document.")]
        InvalidPolicyDocument = 28,
        /// <summary>
        /// Covers byte ranges that cannot be served, for example asking for bytes from offset 500
        /// onward on a 100-byte object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The requested range cannot be satisfied.")]
        InvalidRange = 29,
        /// <summary>
        /// The text given to InvalidRequest (30) speaks only of SOAP over HTTPS. The other SOAP
        /// members are InvalidSOAPRequest (32), MissingAttachment (45) and MissingSecurityElement
        /// (48).
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("SOAP requests must be made over an HTTPS connection.")]
        InvalidRequest = 30,
        [System.ComponentModel.DescriptionAttribute("The provided security credentials are not valid.")]
        InvalidSecurity = 31,
        [System.ComponentModel.DescriptionAttribute("The SOAP request body is invalid.")]
        InvalidSOAPRequest = 32,
        [System.ComponentModel.DescriptionAttribute("The storage class you specified is not valid.")]
        InvalidStorageClass = 33,
        /// <summary>
        /// Bucket logging has three members: CrossLocationLoggingProhibited (8),
        /// InvalidTargetBucketForLogging (34) and NoLoggingStatusForKey (50).
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The target bucket for logging does not exist, is not owned by you, or does not have the appropriate grants for the log-delivery group.")]
        InvalidTargetBucketForLogging = 34,
        [System.ComponentModel.DescriptionAttribute("The provided token is malformed or otherwise invalid.")]
        InvalidToken = 35,
        [System.ComponentModel.DescriptionAttribute("Couldn't parse the specified URI.")]
        InvalidURI = 36,
        [System.ComponentModel.DescriptionAttribute("Your key is too long.")]
        KeyTooLong = 37,
        [System.ComponentModel.DescriptionAttribute("The XML you provided was not well-formed or did not validate against our published schema.")]
        MalformedACLError = 38,
        [System.ComponentModel.DescriptionAttribute("The body of your POST request is not well-formed multipart/form-data.")]
        MalformedPOSTRequest = 39,
        /// <summary>
        /// The escaped quotes become literal quote characters in Description. The quoted message is
        /// the same sentence used for MalformedACLError (38), so matching on that sentence alone
        /// cannot tell 38 from 40.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("This happens when the user sends a malformed xml (xml that doesn't conform to the published xsd) for the configuration. The error message is, \"The XML you provided was not well-formed or did not validate against our published schema.\"")]
        MalformedXML = 40,
        [System.ComponentModel.DescriptionAttribute("Your request was too big.")]
        MaxMessageLengthExceeded = 41,
        [System.ComponentModel.DescriptionAttribute("Your POST request fields preceding the upload file were too large.")]
        MaxPostPreDataLengthExceededError = 42,
        [System.ComponentModel.DescriptionAttribute("Your metadata headers exceed the maximum allowed metadata size.")]
        MetadataTooLarge = 43,
        [System.ComponentModel.DescriptionAttribute("The specified method is not allowed against this resource.")]
        MethodNotAllowed = 44,
        [System.ComponentModel.DescriptionAttribute("A SOAP attachment was expected, but none were found.")]
        MissingAttachment = 45,
        [System.ComponentModel.DescriptionAttribute("You must provide the Content-Length HTTP header.")]
        MissingContentLength = 46,
        [System.ComponentModel.DescriptionAttribute("This happens when the user sends an empty xml document as a request. The error message is, \"Request body is empty.\"")]
        MissingRequestBodyError = 47,
        [System.ComponentModel.DescriptionAttribute("The SOAP 1.1 request is missing a security element.")]
        MissingSecurityElement = 48,
        [System.ComponentModel.DescriptionAttribute("Your request was missing a required header.")]
        MissingSecurityHeader = 49,
        [System.ComponentModel.DescriptionAttribute("There is no such thing as a logging status sub-resource for a key.")]
        NoLoggingStatusForKey = 50,
        /// <summary>
        /// NoSuchBucket (51) means the bucket is missing. NoSuchKey (52) means the bucket exists
        /// but the object key does not.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The specified bucket does not exist.")]
        NoSuchBucket = 51,
        [System.ComponentModel.DescriptionAttribute("The specified key does not exist.")]
        NoSuchKey = 52,
        [System.ComponentModel.DescriptionAttribute("The lifecycle configuration does not exist.")]
        NoSuchLifecycleConfiguration = 53,
        [System.ComponentModel.DescriptionAttribute("The specified multipart upload does not exist. The upload ID might be invalid, or the multipart upload might have been aborted or completed.")]
        NoSuchUpload = 54,
        [System.ComponentModel.DescriptionAttribute("Indicates that the version ID specified in the request does not match an existing version.")]
        NoSuchVersion = 55,
        [System.ComponentModel.DescriptionAttribute("A header you provided implies functionality that is not implemented.")]
        NotImplemented = 56,
        [System.ComponentModel.DescriptionAttribute("Your account is not signed up for the Amazon S3 service. You must sign up before you can use Amazon S3. You can sign up at the following URL:\u00A0http://aws.amazon.com/s3")]
        NotSignedUp = 57,
        [System.ComponentModel.DescriptionAttribute("The specified bucket does not have a bucket policy.")]
        NotSuchBucketPolicy = 58,
        [System.ComponentModel.DescriptionAttribute("A conflicting conditional operation is currently in progress against this resource. Please try again.")]
        OperationAborted = 59,
        /// <summary>
        /// There are three redirect members: PermanentRedirect (60), which asks that future
        /// requests go to the named endpoint, Redirect (62), and TemporaryRedirect (71), which
        /// applies while DNS updates.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The bucket you are attempting to access must be addressed using the specified endpoint. Please send all future requests to this endpoint.")]
        PermanentRedirect = 60,
        [System.ComponentModel.DescriptionAttribute("At least one of the preconditions you specified did not hold.")]
        PreconditionFailed = 61,
        [System.ComponentModel.DescriptionAttribute("Temporary redirect.")]
        Redirect = 62,
        [System.ComponentModel.DescriptionAttribute("Object restore is already in progress.")]
        RestoreAlreadyInProgress = 63,
        [System.ComponentModel.DescriptionAttribute("Bucket POST must be of the enclosure-type multipart/form-data.")]
        RequestIsNotMultiPartContent = 64,
        [System.ComponentModel.DescriptionAttribute("Your socket connection to the server was not read from or written to within the timeout period.")]
        RequestTimeout = 65,
        /// <summary>
        /// Compares the request time with the server clock, so resending without correcting the
        /// local clock repeats this value, 66.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The difference between the request time and the server's time is too large.")]
        RequestTimeTooSkewed = 66,
        [System.ComponentModel.DescriptionAttribute("Requesting the torrent file of a bucket is not permitted.")]
        RequestTorrentOfBucketError = 67,
        [System.ComponentModel.DescriptionAttribute("The request signature we calculated does not match the signature you provided. Check your AWS Secret Access Key and signing method. For more information, see\u00A0REST Authentication\u00A0and\u00A0SOAP Authentication\u00A0for details.")]
        SignatureDoesNotMatch = 68,
        /// <summary>
        /// ServiceUnavailable (69) and SlowDown (70) have the same description text, so that text
        /// cannot be mapped back to a single member.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Please reduce your request rate.")]
        ServiceUnavailable = 69,
        [System.ComponentModel.DescriptionAttribute("Please reduce your request rate.")]
        SlowDown = 70,
        [System.ComponentModel.DescriptionAttribute("You are being redirected to the bucket while DNS updates.")]
        TemporaryRedirect = 71,
        [System.ComponentModel.DescriptionAttribute("The provided token must be refreshed.")]
        TokenRefreshRequired = 72,
        /// <summary>
        /// This is a per-account limit that a bucket create can reach.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("You have attempted to create more buckets than allowed.")]
        TooManyBuckets = 73,
        [System.ComponentModel.DescriptionAttribute("This request does not support content.")]
        UnexpectedContent = 74,
        [System.ComponentModel.DescriptionAttribute("The e-mail address you provided does not match any account on record.")]
        UnresolvableGrantByEmailAddress = 75,
        /// <summary>
        /// This is the highest value. A new member numbered 77 keeps the range contiguous; reusing
        /// a number would make two names share one value, and ToString returns only one of them.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The bucket POST must contain the specified field name. If it is specified, please check the order of the fields.")]
        UserKeyMustBeSpecified = 76
    }
}
