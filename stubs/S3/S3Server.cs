// Stands in for the S3 object store (Amazon S3, and Google Storage's S3 interface) that the backup engine
// reaches through cAmazonS3Uploader -> cAmazonS3Wrapper -> cAmazonS3 and AWSSDK.S3. It keeps the objects as
// files in a folder and answers, on path-style URLs (http://127.0.0.1:PORT/bucket/key), the calls the engine
// makes: PUT, GET (with ranges), HEAD, DELETE, copy, delete of several objects, bucket listing and the
// multipart upload calls. Signatures are taken as they come (no check): a stand-in on this machine only.
// Start: mono S3Server.exe PORT [FOLDER]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace S3Server
{
    public static class Program
    {
        static readonly XNamespace Ns = "http://s3.amazonaws.com/doc/2006-03-01/";
        static readonly object Lock = new object();
        static string Root;

        public static void Main(string[] args)
        {
            int nPort = args.Length > 0 ? int.Parse(args[0]) : 8732;
            Root = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "s3data"));
            Directory.CreateDirectory(Root);
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nPort));
            oListener.Start();
            Console.WriteLine("S3 stand-in on http://127.0.0.1:{0}/, objects in {1}", nPort, Root);
            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(oContext));
            }
        }

        static void Handle(HttpListenerContext oContext)
        {
            HttpListenerRequest oRequest = oContext.Request;
            HttpListenerResponse oResponse = oContext.Response;
            try
            {
                oResponse.Headers["x-amz-request-id"] = Guid.NewGuid().ToString("N").Substring(0, 16);
                string sRaw = oRequest.RawUrl;
                int nQuery = sRaw.IndexOf('?');
                string sPath = nQuery < 0 ? sRaw : sRaw.Substring(0, nQuery);
                NameValueCollection oQuery = ParseQuery(nQuery < 0 ? "" : sRaw.Substring(nQuery + 1));
                string[] arrParts = sPath.TrimStart('/').Split(new[] { '/' }, 2);
                string sBucket = Uri.UnescapeDataString(arrParts[0]);
                string sKey = arrParts.Length > 1 ? Uri.UnescapeDataString(arrParts[1]) : "";
                string sMethod = oRequest.HttpMethod;

                if (sBucket.Length == 0)
                {
                    if (sMethod == "HEAD") Send(oResponse, 200, null);
                    else ListBuckets(oResponse);
                    return;
                }
                if (sKey.Length == 0)
                {
                    if (sMethod == "PUT") { Directory.CreateDirectory(BucketDir(sBucket)); Send(oResponse, 200, null); }
                    else if (sMethod == "HEAD") Send(oResponse, Directory.Exists(BucketDir(sBucket)) ? 200 : 404, null);
                    else if (sMethod == "GET") ListObjects(oResponse, sBucket, oQuery);
                    else if (sMethod == "POST" && oQuery["delete"] != null) DeleteObjects(oRequest, oResponse, sBucket);
                    else Error(oResponse, 405, "MethodNotAllowed", "The specified method is not allowed against this resource.", sBucket);
                    return;
                }
                // The service hands out the bucket's name (BucketName); the stand-in makes the bucket on its first write.
                if (sMethod == "PUT" || sMethod == "POST")
                    Directory.CreateDirectory(BucketDir(sBucket));
                else if (!Directory.Exists(BucketDir(sBucket)))
                {
                    if (sMethod == "HEAD") Send(oResponse, 404, null);
                    else Error(oResponse, 404, "NoSuchBucket", "The specified bucket does not exist", sBucket);
                    return;
                }

                string sUploadId = oQuery["uploadId"];
                switch (sMethod)
                {
                    case "PUT":
                        if (sUploadId != null) UploadPart(oRequest, oResponse, sUploadId, int.Parse(oQuery["partNumber"]));
                        else if (oRequest.Headers["x-amz-copy-source"] != null) CopyObject(oRequest, oResponse, sBucket, sKey);
                        else PutObject(oRequest, oResponse, sBucket, sKey);
                        break;
                    case "GET":
                        if (sUploadId != null) ListParts(oResponse, sBucket, sKey, sUploadId);
                        else GetObject(oRequest, oResponse, sBucket, sKey, true);
                        break;
                    case "HEAD":
                        GetObject(oRequest, oResponse, sBucket, sKey, false);
                        break;
                    case "DELETE":
                        if (sUploadId != null) { DeleteDir(UploadDir(sUploadId)); Send(oResponse, 204, null); }
                        else { DeleteObject(sBucket, sKey); Send(oResponse, 204, null); }
                        break;
                    case "POST":
                        if (oQuery["uploads"] != null) InitiateMultipartUpload(oRequest, oResponse, sBucket, sKey);
                        else if (sUploadId != null) CompleteMultipartUpload(oRequest, oResponse, sBucket, sKey, sUploadId);
                        else Error(oResponse, 405, "MethodNotAllowed", "The specified method is not allowed against this resource.", sKey);
                        break;
                    default:
                        Error(oResponse, 405, "MethodNotAllowed", "The specified method is not allowed against this resource.", sKey);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Error(oResponse, 500, "InternalError", ex.Message, ""); } catch { }
            }
        }

        #region Objects

        static void PutObject(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket, string sKey)
        {
            string sTemp = Path.Combine(Root, ".tmp-" + Guid.NewGuid().ToString("N"));
            using (FileStream oOut = File.Create(sTemp))
                CopyBody(oRequest, oOut);
            string sETag = Md5Of(sTemp);
            if (!IsDigestRight(oRequest, sETag, sTemp, oResponse, sKey))
                return;
            StoreObject(sBucket, sKey, sTemp, sETag, MetaFrom(oRequest.Headers));
            oResponse.Headers["ETag"] = Quote(sETag);
            Send(oResponse, 200, null);
        }

        static void StoreObject(string sBucket, string sKey, string sTempFile, string sETag, Dictionary<string, string> dictMeta)
        {
            dictMeta["ETag"] = sETag;
            string sFile = ObjectFile(sBucket, sKey);
            lock (Lock)
            {
                if (File.Exists(sFile)) File.Delete(sFile);
                File.Move(sTempFile, sFile);
                File.WriteAllLines(sFile + ".meta", dictMeta.Select(kv => kv.Key + ": " + kv.Value));
            }
        }

        static void GetObject(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket, string sKey, bool bBody)
        {
            string sFile = ObjectFile(sBucket, sKey);
            Dictionary<string, string> dictMeta;
            FileStream oIn;
            lock (Lock)
            {
                if (!File.Exists(sFile))
                {
                    if (bBody) Error(oResponse, 404, "NoSuchKey", "The specified key does not exist.", sKey);
                    else Send(oResponse, 404, null);
                    return;
                }
                dictMeta = ReadMeta(sFile);
                oIn = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            }
            using (oIn)
            {
                long nLength = oIn.Length, nStart = 0, nEnd = nLength - 1;
                string sRange = oRequest.Headers["Range"];
                int nStatus = 200;
                if (!string.IsNullOrEmpty(sRange) && sRange.StartsWith("bytes="))
                {
                    string[] arrRange = sRange.Substring(6).Split(',')[0].Split('-');
                    if (arrRange[0].Length == 0) nStart = Math.Max(0, nLength - long.Parse(arrRange[1]));
                    else
                    {
                        nStart = long.Parse(arrRange[0]);
                        if (arrRange[1].Length > 0) nEnd = Math.Min(nEnd, long.Parse(arrRange[1]));
                    }
                    if (nStart >= nLength)
                    {
                        Error(oResponse, 416, "InvalidRange", "The requested range is not satisfiable", sKey);
                        return;
                    }
                    nStatus = 206;
                    oResponse.Headers["Content-Range"] = string.Format("bytes {0}-{1}/{2}", nStart, nEnd, nLength);
                }
                foreach (KeyValuePair<string, string> kv in dictMeta)
                {
                    if (kv.Key == "ETag") oResponse.Headers["ETag"] = Quote(kv.Value);
                    else if (kv.Key == "Content-Type") oResponse.ContentType = kv.Value;
                    else oResponse.Headers[kv.Key] = kv.Value;
                }
                oResponse.Headers["Last-Modified"] = File.GetLastWriteTimeUtc(sFile).ToString("R");
                oResponse.Headers["Accept-Ranges"] = "bytes";
                oResponse.StatusCode = nStatus;
                oResponse.ContentLength64 = nEnd - nStart + 1;
                if (bBody)
                {
                    oIn.Seek(nStart, SeekOrigin.Begin);
                    byte[] arrBuffer = new byte[81920];
                    long nLeft = nEnd - nStart + 1;
                    while (nLeft > 0)
                    {
                        int nRead = oIn.Read(arrBuffer, 0, (int)Math.Min(arrBuffer.Length, nLeft));
                        if (nRead <= 0) break;
                        oResponse.OutputStream.Write(arrBuffer, 0, nRead);
                        nLeft -= nRead;
                    }
                }
                oResponse.Close();
            }
        }

        static void CopyObject(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket, string sKey)
        {
            string sSource = Uri.UnescapeDataString(oRequest.Headers["x-amz-copy-source"].TrimStart('/'));
            int nQuery = sSource.IndexOf("?versionId=", StringComparison.Ordinal);
            if (nQuery >= 0) sSource = sSource.Substring(0, nQuery);
            string[] arrSource = sSource.Split(new[] { '/' }, 2);
            string sSourceFile = ObjectFile(arrSource[0], arrSource.Length > 1 ? arrSource[1] : "");
            string sTemp = Path.Combine(Root, ".tmp-" + Guid.NewGuid().ToString("N"));
            Dictionary<string, string> dictMeta;
            lock (Lock)
            {
                if (!File.Exists(sSourceFile))
                {
                    Error(oResponse, 404, "NoSuchKey", "The specified key does not exist.", sSource);
                    return;
                }
                File.Copy(sSourceFile, sTemp);
                dictMeta = ReadMeta(sSourceFile);
            }
            if (string.Equals(oRequest.Headers["x-amz-metadata-directive"], "REPLACE", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, string> dictNew = MetaFrom(oRequest.Headers);
                dictNew["ETag"] = dictMeta["ETag"];
                dictMeta = dictNew;
            }
            StoreObject(sBucket, sKey, sTemp, dictMeta["ETag"], dictMeta);
            SendXml(oResponse, 200, new XElement(Ns + "CopyObjectResult",
                new XElement(Ns + "LastModified", IsoDate(DateTime.UtcNow)),
                new XElement(Ns + "ETag", Quote(dictMeta["ETag"]))));
        }

        static void DeleteObject(string sBucket, string sKey)
        {
            string sFile = ObjectFile(sBucket, sKey);
            lock (Lock)
            {
                if (File.Exists(sFile)) File.Delete(sFile);
                if (File.Exists(sFile + ".meta")) File.Delete(sFile + ".meta");
            }
        }

        static void DeleteObjects(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket)
        {
            XDocument oDoc;
            using (MemoryStream oBody = new MemoryStream())
            {
                CopyBody(oRequest, oBody);
                oBody.Position = 0;
                oDoc = XDocument.Load(oBody);
            }
            bool bQuiet = oDoc.Descendants().Any(e => e.Name.LocalName == "Quiet" && e.Value.Trim() == "true");
            XElement oResult = new XElement(Ns + "DeleteResult");
            foreach (XElement oObject in oDoc.Descendants().Where(e => e.Name.LocalName == "Object"))
            {
                string sKey = oObject.Elements().First(e => e.Name.LocalName == "Key").Value;
                DeleteObject(sBucket, sKey);
                if (!bQuiet) oResult.Add(new XElement(Ns + "Deleted", new XElement(Ns + "Key", sKey)));
            }
            SendXml(oResponse, 200, oResult);
        }

        static void ListObjects(HttpListenerResponse oResponse, string sBucket, NameValueCollection oQuery)
        {
            string sDir = BucketDir(sBucket);
            if (!Directory.Exists(sDir))
            {
                Error(oResponse, 404, "NoSuchBucket", "The specified bucket does not exist", sBucket);
                return;
            }
            bool bV2 = oQuery["list-type"] == "2";
            string sPrefix = oQuery["prefix"] ?? "";
            string sDelimiter = oQuery["delimiter"];
            string sAfter = (bV2 ? (oQuery["continuation-token"] ?? oQuery["start-after"]) : oQuery["marker"]) ?? "";
            int nMax = oQuery["max-keys"] != null ? int.Parse(oQuery["max-keys"]) : 1000;
            List<string> lsKeys;
            lock (Lock)
            {
                lsKeys = Directory.GetFiles(sDir).Where(f => !f.EndsWith(".meta"))
                    .Select(f => Uri.UnescapeDataString(Path.GetFileName(f)))
                    .Where(k => k.StartsWith(sPrefix, StringComparison.Ordinal) && string.CompareOrdinal(k, sAfter) > 0)
                    .OrderBy(k => k, StringComparer.Ordinal).ToList();
            }
            XElement oResult = new XElement(Ns + "ListBucketResult", new XElement(Ns + "Name", sBucket), new XElement(Ns + "Prefix", sPrefix));
            SortedSet<string> setPrefixes = new SortedSet<string>(StringComparer.Ordinal);
            int nCount = 0;
            string sLast = null;
            bool bTruncated = false;
            foreach (string sKey in lsKeys)
            {
                if (!string.IsNullOrEmpty(sDelimiter))
                {
                    int nAt = sKey.IndexOf(sDelimiter, sPrefix.Length, StringComparison.Ordinal);
                    if (nAt >= 0) { setPrefixes.Add(sKey.Substring(0, nAt + sDelimiter.Length)); continue; }
                }
                if (nCount == nMax) { bTruncated = true; break; }
                string sFile = ObjectFile(sBucket, sKey);
                Dictionary<string, string> dictMeta = ReadMeta(sFile);
                oResult.Add(new XElement(Ns + "Contents",
                    new XElement(Ns + "Key", sKey),
                    new XElement(Ns + "LastModified", IsoDate(File.GetLastWriteTimeUtc(sFile))),
                    new XElement(Ns + "ETag", Quote(dictMeta.ContainsKey("ETag") ? dictMeta["ETag"] : "")),
                    new XElement(Ns + "Size", new FileInfo(sFile).Length),
                    new XElement(Ns + "StorageClass", "STANDARD")));
                sLast = sKey;
                nCount++;
            }
            foreach (string sCommon in setPrefixes)
                oResult.Add(new XElement(Ns + "CommonPrefixes", new XElement(Ns + "Prefix", sCommon)));
            oResult.Add(new XElement(Ns + "MaxKeys", nMax), new XElement(Ns + "IsTruncated", bTruncated ? "true" : "false"));
            if (bV2)
            {
                oResult.Add(new XElement(Ns + "KeyCount", nCount));
                if (bTruncated) oResult.Add(new XElement(Ns + "NextContinuationToken", sLast));
            }
            else if (bTruncated) oResult.Add(new XElement(Ns + "NextMarker", sLast));
            SendXml(oResponse, 200, oResult);
        }

        static void ListBuckets(HttpListenerResponse oResponse)
        {
            XElement oBuckets = new XElement(Ns + "Buckets");
            foreach (string sDir in Directory.GetDirectories(Root).Where(d => !Path.GetFileName(d).StartsWith(".")))
                oBuckets.Add(new XElement(Ns + "Bucket", new XElement(Ns + "Name", Path.GetFileName(sDir)),
                    new XElement(Ns + "CreationDate", IsoDate(Directory.GetCreationTimeUtc(sDir)))));
            SendXml(oResponse, 200, new XElement(Ns + "ListAllMyBucketsResult", new XElement(Ns + "Owner", new XElement(Ns + "ID", "stand-in")), oBuckets));
        }

        #endregion

        #region Multipart upload

        static void InitiateMultipartUpload(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket, string sKey)
        {
            string sUploadId = Guid.NewGuid().ToString("N");
            string sDir = UploadDir(sUploadId);
            Directory.CreateDirectory(sDir);
            Dictionary<string, string> dictMeta = MetaFrom(oRequest.Headers);
            dictMeta["x-stand-in-bucket"] = sBucket;
            dictMeta["x-stand-in-key"] = sKey;
            File.WriteAllLines(Path.Combine(sDir, "upload.meta"), dictMeta.Select(kv => kv.Key + ": " + kv.Value));
            SendXml(oResponse, 200, new XElement(Ns + "InitiateMultipartUploadResult",
                new XElement(Ns + "Bucket", sBucket), new XElement(Ns + "Key", sKey), new XElement(Ns + "UploadId", sUploadId)));
        }

        static void UploadPart(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sUploadId, int nPartNumber)
        {
            string sDir = UploadDir(sUploadId);
            if (!Directory.Exists(sDir))
            {
                Error(oResponse, 404, "NoSuchUpload", "The specified upload does not exist.", sUploadId);
                return;
            }
            string sPart = Path.Combine(sDir, nPartNumber.ToString("D5") + ".part");
            string sTemp = sPart + "." + Guid.NewGuid().ToString("N");
            using (FileStream oOut = File.Create(sTemp))
                CopyBody(oRequest, oOut);
            if (!IsDigestRight(oRequest, Md5Of(sTemp), sTemp, oResponse, sUploadId))
                return;
            lock (Lock)
            {
                if (File.Exists(sPart)) File.Delete(sPart);
                File.Move(sTemp, sPart);
            }
            oResponse.Headers["ETag"] = Quote(Md5Of(sPart));
            Send(oResponse, 200, null);
        }

        static void ListParts(HttpListenerResponse oResponse, string sBucket, string sKey, string sUploadId)
        {
            string sDir = UploadDir(sUploadId);
            if (!Directory.Exists(sDir))
            {
                Error(oResponse, 404, "NoSuchUpload", "The specified upload does not exist.", sUploadId);
                return;
            }
            XElement oResult = new XElement(Ns + "ListPartsResult", new XElement(Ns + "Bucket", sBucket), new XElement(Ns + "Key", sKey),
                new XElement(Ns + "UploadId", sUploadId), new XElement(Ns + "IsTruncated", "false"));
            foreach (string sPart in Directory.GetFiles(sDir, "*.part").OrderBy(p => p, StringComparer.Ordinal))
                oResult.Add(new XElement(Ns + "Part",
                    new XElement(Ns + "PartNumber", int.Parse(Path.GetFileNameWithoutExtension(sPart))),
                    new XElement(Ns + "LastModified", IsoDate(File.GetLastWriteTimeUtc(sPart))),
                    new XElement(Ns + "ETag", Quote(Md5Of(sPart))),
                    new XElement(Ns + "Size", new FileInfo(sPart).Length)));
            SendXml(oResponse, 200, oResult);
        }

        static void CompleteMultipartUpload(HttpListenerRequest oRequest, HttpListenerResponse oResponse, string sBucket, string sKey, string sUploadId)
        {
            string sDir = UploadDir(sUploadId);
            if (!Directory.Exists(sDir))
            {
                Error(oResponse, 404, "NoSuchUpload", "The specified upload does not exist.", sUploadId);
                return;
            }
            XDocument oDoc;
            using (MemoryStream oBody = new MemoryStream())
            {
                CopyBody(oRequest, oBody);
                oBody.Position = 0;
                oDoc = XDocument.Load(oBody);
            }
            List<int> lsParts = oDoc.Descendants().Where(e => e.Name.LocalName == "PartNumber").Select(e => int.Parse(e.Value)).OrderBy(n => n).ToList();
            string sTemp = Path.Combine(Root, ".tmp-" + Guid.NewGuid().ToString("N"));
            List<byte> lsPartHashes = new List<byte>();
            using (FileStream oOut = File.Create(sTemp))
            {
                foreach (int nPart in lsParts)
                {
                    string sPart = Path.Combine(sDir, nPart.ToString("D5") + ".part");
                    if (!File.Exists(sPart))
                    {
                        oOut.Close();
                        File.Delete(sTemp);
                        Error(oResponse, 400, "InvalidPart", "One or more of the specified parts could not be found.", sKey);
                        return;
                    }
                    using (FileStream oIn = File.OpenRead(sPart))
                    using (MD5 oMd5 = MD5.Create())
                    {
                        lsPartHashes.AddRange(oMd5.ComputeHash(oIn));
                        oIn.Position = 0;
                        oIn.CopyTo(oOut);
                    }
                }
            }
            string sETag;
            using (MD5 oMd5 = MD5.Create())
                sETag = Hex(oMd5.ComputeHash(lsPartHashes.ToArray())) + "-" + lsParts.Count;
            Dictionary<string, string> dictMeta = ReadMeta(Path.Combine(sDir, "upload"));
            dictMeta.Remove("x-stand-in-bucket");
            dictMeta.Remove("x-stand-in-key");
            StoreObject(sBucket, sKey, sTemp, sETag, dictMeta);
            DeleteDir(sDir);
            SendXml(oResponse, 200, new XElement(Ns + "CompleteMultipartUploadResult",
                new XElement(Ns + "Location", string.Format("http://{0}/{1}/{2}", oRequest.Url.Authority, sBucket, sKey)),
                new XElement(Ns + "Bucket", sBucket), new XElement(Ns + "Key", sKey), new XElement(Ns + "ETag", Quote(sETag))));
        }

        #endregion

        #region Helpers

        static string BucketDir(string sBucket)
        {
            return Path.Combine(Root, Uri.EscapeDataString(sBucket));
        }

        static string ObjectFile(string sBucket, string sKey)
        {
            // One file a key, named by the escaped key, so any key (with '/' or '\') is one flat name.
            return Path.Combine(BucketDir(sBucket), Uri.EscapeDataString(sKey));
        }

        static string UploadDir(string sUploadId)
        {
            return Path.Combine(Root, ".uploads", Uri.EscapeDataString(sUploadId));
        }

        static void DeleteDir(string sDir)
        {
            if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
        }

        /// <summary>
        /// A Content-MD5 that is no Base64 of 16 bytes is refused (InvalidDigest), one that does not match the body
        /// too (BadDigest), as S3 does.
        /// </summary>
        static bool IsDigestRight(HttpListenerRequest oRequest, string sMd5, string sTemp, HttpListenerResponse oResponse, string sResource)
        {
            string sDigest = oRequest.Headers["Content-MD5"];
            if (string.IsNullOrEmpty(sDigest) || sDigest == Convert.ToBase64String(Enumerable.Range(0, 16).Select(i => Convert.ToByte(sMd5.Substring(i * 2, 2), 16)).ToArray()))
                return true;
            File.Delete(sTemp);
            byte[] arrDigest = null;
            try { arrDigest = Convert.FromBase64String(sDigest); } catch (FormatException) { }
            if (arrDigest == null || arrDigest.Length != 16)
                Error(oResponse, 400, "InvalidDigest", "The Content-MD5 you specified was invalid.", sResource);
            else
                Error(oResponse, 400, "BadDigest", "The Content-MD5 you specified did not match what we received.", sResource);
            return false;
        }

        static NameValueCollection ParseQuery(string sQuery)
        {
            NameValueCollection oQuery = new NameValueCollection();
            foreach (string sPair in sQuery.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int nEq = sPair.IndexOf('=');
                string sName = Uri.UnescapeDataString(nEq < 0 ? sPair : sPair.Substring(0, nEq));
                oQuery[sName] = nEq < 0 ? "" : Uri.UnescapeDataString(sPair.Substring(nEq + 1).Replace('+', ' '));
            }
            return oQuery;
        }

        /// <summary>
        /// The request body, with the SDK's aws-chunked framing ("size;chunk-signature=...\r\n data \r\n",
        /// ending with a zero-size chunk and optional trailers) taken off where the request uses it.
        /// </summary>
        static void CopyBody(HttpListenerRequest oRequest, Stream oOut)
        {
            Stream oIn = oRequest.InputStream;
            string sSha = oRequest.Headers["x-amz-content-sha256"] ?? "";
            string sEncoding = oRequest.Headers["Content-Encoding"] ?? "";
            if (!sSha.StartsWith("STREAMING-") && !sEncoding.Contains("aws-chunked"))
            {
                oIn.CopyTo(oOut);
                return;
            }
            byte[] arrBuffer = new byte[81920];
            while (true)
            {
                string sHeader = ReadLine(oIn);
                if (sHeader == null) break;
                if (sHeader.Length == 0) continue;
                long nSize = Convert.ToInt64(sHeader.Split(';')[0].Trim(), 16);
                if (nSize == 0) break;
                while (nSize > 0)
                {
                    int nRead = oIn.Read(arrBuffer, 0, (int)Math.Min(arrBuffer.Length, nSize));
                    if (nRead <= 0) return;
                    oOut.Write(arrBuffer, 0, nRead);
                    nSize -= nRead;
                }
                ReadLine(oIn);
            }
            while (oIn.Read(arrBuffer, 0, arrBuffer.Length) > 0) { }
        }

        static string ReadLine(Stream oIn)
        {
            StringBuilder oLine = new StringBuilder();
            int nByte;
            while ((nByte = oIn.ReadByte()) >= 0)
            {
                if (nByte == '\n') return oLine.ToString().TrimEnd('\r');
                oLine.Append((char)nByte);
            }
            return oLine.Length > 0 ? oLine.ToString() : null;
        }

        static Dictionary<string, string> MetaFrom(NameValueCollection oHeaders)
        {
            Dictionary<string, string> dictMeta = new Dictionary<string, string>();
            foreach (string sName in oHeaders.AllKeys)
            {
                string sLower = sName.ToLowerInvariant();
                if (sLower.StartsWith("x-amz-meta-") || sLower == "x-amz-server-side-encryption" || sLower == "x-amz-storage-class"
                    || sLower == "content-disposition" || sLower == "cache-control")
                    dictMeta[sLower] = oHeaders[sName];
                else if (sLower == "content-type")
                    dictMeta["Content-Type"] = oHeaders[sName];
            }
            return dictMeta;
        }

        static Dictionary<string, string> ReadMeta(string sFile)
        {
            Dictionary<string, string> dictMeta = new Dictionary<string, string>();
            if (File.Exists(sFile + ".meta"))
                foreach (string sLine in File.ReadAllLines(sFile + ".meta"))
                {
                    int nAt = sLine.IndexOf(": ", StringComparison.Ordinal);
                    if (nAt > 0) dictMeta[sLine.Substring(0, nAt)] = sLine.Substring(nAt + 2);
                }
            return dictMeta;
        }

        static string Md5Of(string sFile)
        {
            using (FileStream oIn = File.OpenRead(sFile))
            using (MD5 oMd5 = MD5.Create())
                return Hex(oMd5.ComputeHash(oIn));
        }

        static string Hex(byte[] arrBytes)
        {
            return string.Concat(arrBytes.Select(b => b.ToString("x2")));
        }

        static string Quote(string sETag)
        {
            return "\"" + sETag + "\"";
        }

        static string IsoDate(DateTime dt)
        {
            return dt.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        }

        static void Error(HttpListenerResponse oResponse, int nStatus, string sCode, string sMessage, string sResource)
        {
            SendXml(oResponse, nStatus, new XElement("Error", new XElement("Code", sCode), new XElement("Message", sMessage),
                new XElement("Resource", sResource), new XElement("RequestId", oResponse.Headers["x-amz-request-id"])));
        }

        static void SendXml(HttpListenerResponse oResponse, int nStatus, XElement oXml)
        {
            oResponse.ContentType = "application/xml";
            Send(oResponse, nStatus, Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + oXml.ToString(SaveOptions.DisableFormatting)));
        }

        static void Send(HttpListenerResponse oResponse, int nStatus, byte[] arrBody)
        {
            oResponse.StatusCode = nStatus;
            oResponse.ContentLength64 = arrBody == null ? 0 : arrBody.Length;
            if (arrBody != null) oResponse.OutputStream.Write(arrBody, 0, arrBody.Length);
            oResponse.Close();
        }

        #endregion
    }
}
