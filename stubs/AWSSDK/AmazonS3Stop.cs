// Stands in for two additions of the AWS SDK build the backup engine was written against, which
// AWSSDK.S3/AWSSDK.Core 3.7 do not have: the shared stop switch with the download buffer size
// (AmazonS3Stop), and the arguments of the requests' WebRequestProgress event (3.7 raises no such
// event and hands out no HttpWebRequest, so cAmazonS3.httpWebRequest stays null; a stop is seen by
// cAmazonS3's upload progress callback, which ends the request, and by the wrapper's worker threads).
namespace Amazon.Runtime
{
    public static class AmazonS3Stop
    {
        public static bool bIsStopped;
        public static int BufferSizeDownload;
    }

    public class WebRequestProgressArgs : System.EventArgs
    {
        public System.Net.HttpWebRequest httpWebRequest;
    }
}
