using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuareRel
{
    /// <summary>
    /// File hashes for backup, restore and upload: the MD5 of a whole file, of a part of it, or built part by part
    /// (UpdateHash for each part, FinalHash for the last) while a multipart upload runs.
    /// </summary>
    public class cFileHashAlgorithm : IDisposable
    {
        #region Members
        private readonly HashAlgorithm m_oHashAlgorithm;
        private const int BUFFER_SIZE = 64 * 1024;
        #endregion

        #region Constructors
        public cFileHashAlgorithm() : this(MD5.Create())
        {
        }

        public cFileHashAlgorithm(HashAlgorithm oHashAlgorithm)
        {
            m_oHashAlgorithm = oHashAlgorithm;
        }
        #endregion

        #region Whole file
        /// <summary>
        /// The file's MD5 as lower-case hex.
        /// </summary>
        public string GetMd5Hash(string sFilePath)
        {
            long nFileSize = 0;
            return GetMd5Hash(sFilePath, ref nFileSize);
        }

        /// <summary>
        /// The file's MD5 as lower-case hex; nFileSize gets the file's size.
        /// </summary>
        public string GetMd5Hash(string sFilePath, ref long nFileSize)
        {
            using (MD5 oMd5 = MD5.Create())
            using (FileStream fs = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                nFileSize = fs.Length;
                return ToHex(oMd5.ComputeHash(fs));
            }
        }

        /// <summary>
        /// The SHA-1 of the file as lower-case hex (checked against an update's SHA-1).
        /// </summary>
        public string GetSha1Hash(string sFilePath)
        {
            using (SHA1 oSha1 = SHA1.Create())
            using (FileStream fs = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return ToHex(oSha1.ComputeHash(fs));
            }
        }

        /// <summary>
        /// The MD5 of the bytes as lower-case hex (a multipart upload's ETag is the MD5 of its parts' MD5s).
        /// </summary>
        public string GetMd5HashFromByteArray(byte[] bData)
        {
            using (MD5 oMd5 = MD5.Create())
            {
                return ToHex(oMd5.ComputeHash(bData));
            }
        }

        public static MD5CryptoServiceProvider GetMD5CryptoProvider()
        {
            return new MD5CryptoServiceProvider();
        }
        #endregion

        #region Parts
        /// <summary>
        /// The hash of nBytesToRead bytes of the stream from nStartPos.
        /// </summary>
        public byte[] ComputeHash(Stream oStream, long nStartPos, long nBytesToRead)
        {
            oStream.Seek(nStartPos, SeekOrigin.Begin);
            m_oHashAlgorithm.Initialize();
            byte[] bBuffer = new byte[BUFFER_SIZE];
            long nLeft = nBytesToRead;
            while (nLeft > 0)
            {
                int nRead = oStream.Read(bBuffer, 0, (int)Math.Min(bBuffer.Length, nLeft));
                if (nRead <= 0)
                    break;
                m_oHashAlgorithm.TransformBlock(bBuffer, 0, nRead, null, 0);
                nLeft -= nRead;
            }
            m_oHashAlgorithm.TransformFinalBlock(new byte[0], 0, 0);
            return m_oHashAlgorithm.Hash;
        }

        /// <summary>
        /// Adds nPartSize bytes of the file from nFilePosition to the running hash.
        /// </summary>
        public void UpdateHash(string sFilePath, long nFilePosition, long nPartSize)
        {
            AddPart(sFilePath, nFilePosition, nPartSize, false);
        }

        /// <summary>
        /// Adds the last part and gives the hash of all parts as lower-case hex.
        /// </summary>
        public string FinalHash(string sFilePath, long nFilePosition, long nPartSize)
        {
            AddPart(sFilePath, nFilePosition, nPartSize, true);
            return ToHex(m_oHashAlgorithm.Hash);
        }

        private void AddPart(string sFilePath, long nFilePosition, long nPartSize, bool bFinal)
        {
            using (FileStream fs = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(nFilePosition, SeekOrigin.Begin);
                byte[] bBuffer = new byte[BUFFER_SIZE];
                long nLeft = nPartSize;
                while (nLeft > 0)
                {
                    int nRead = fs.Read(bBuffer, 0, (int)Math.Min(bBuffer.Length, nLeft));
                    if (nRead <= 0)
                        break;
                    m_oHashAlgorithm.TransformBlock(bBuffer, 0, nRead, null, 0);
                    nLeft -= nRead;
                }
            }
            if (bFinal)
                m_oHashAlgorithm.TransformFinalBlock(new byte[0], 0, 0);
        }
        #endregion

        #region Helpers
        private static string ToHex(byte[] bHash)
        {
            StringBuilder sb = new StringBuilder(bHash.Length * 2);
            foreach (byte b in bHash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public void Dispose()
        {
            m_oHashAlgorithm.Dispose();
        }
        #endregion
    }
}
