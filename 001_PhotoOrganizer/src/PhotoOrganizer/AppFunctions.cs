using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using QuareRel.Engine;
using QuareRel.Engine.Utility;

namespace PhotoOrganizer
{
    /// <summary>
    /// Small functions the photo organizer's screens and engine share: folder tests, sizes as text, the CRC of a
    /// photo's sampled parts, album names, file properties.
    /// </summary>
    public static class AppFunctions
    {
        #region Folders
        /// <summary>
        /// True when sChildPath is sParentPath or lies under it (case ignored, trailing backslash or not).
        /// </summary>
        public static bool isChildFolder(string sChildPath, string sParentPath)
        {
            if (string.IsNullOrEmpty(sChildPath) || string.IsNullOrEmpty(sParentPath))
                return false;
            return AddSeparator(sChildPath).StartsWith(AddSeparator(sParentPath), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when sPath is one of the default exclude paths or lies under one.
        /// </summary>
        public static bool isDefaultExcludePath(string sPath, List<string> lsDefaultExcludePaths)
        {
            return lsDefaultExcludePaths != null && lsDefaultExcludePaths.Any(x => isChildFolder(sPath, x));
        }

        /// <summary>
        /// Deletes the folder and all it holds, if it exists.
        /// </summary>
        public static void DeleteDir(string sDirectory)
        {
            if (!string.IsNullOrEmpty(sDirectory) && Directory.Exists(sDirectory))
                Directory.Delete(sDirectory, true);
        }

        /// <summary>
        /// Deletes the photo's file; read-only files too.
        /// </summary>
        public static void deletePhotoFormDisk(string sFilePath)
        {
            if (!File.Exists(sFilePath))
                return;
            File.SetAttributes(sFilePath, FileAttributes.Normal);
            File.Delete(sFilePath);
        }

        private static string AddSeparator(string sPath)
        {
            sPath = sPath.Replace('/', '\\');
            return sPath.EndsWith("\\") ? sPath : sPath + "\\";
        }
        #endregion

        #region Text
        public static bool IsEmptyOrWhiteSpace(string sValue)
        {
            return string.IsNullOrWhiteSpace(sValue);
        }

        public static string StrFormatByteSize(long nSize)
        {
            return cWin32APIs.StrFormatByteSize(nSize);
        }

        /// <summary>
        /// The name itself when no album has it (case ignored); else the name with the first free " (n)" from
        /// nStart + 1 on.
        /// </summary>
        public static string CreateUniqueAlbumName(string sAlbumName, int nStart, List<cAlbum> lsAlbums)
        {
            for (int n = nStart; ; n++)
            {
                string sCandidate = n == 0 ? sAlbumName : string.Format("{0} ({1})", sAlbumName, n);
                if (lsAlbums == null || !lsAlbums.Any(x => string.Equals(x.AlbumName, sCandidate, StringComparison.OrdinalIgnoreCase)))
                    return sCandidate;
            }
        }
        #endregion

        #region Photos
        /// <summary>
        /// The keys (file ids) of the album's photos, found by path.
        /// </summary>
        public static IEnumerable<int> GetImageListKeysForAlbum(int nAlbumId, List<string> lsAlbumImages, ConcurrentDictionary<string, int> dictMediaFilePathToFileId)
        {
            if (lsAlbumImages == null || dictMediaFilePathToFileId == null)
                return new List<int>();

            List<int> lsKeys = new List<int>();
            foreach (string sPath in lsAlbumImages)
            {
                int nKey;
                if (sPath != null && (dictMediaFilePathToFileId.TryGetValue(sPath, out nKey) || dictMediaFilePathToFileId.TryGetValue(sPath.ToLower(), out nKey)))
                    lsKeys.Add(nKey);
            }
            return lsKeys;
        }

        /// <summary>
        /// A checksum of the photo read in nParts samples of nPartSize bytes spread over the file, with the file's
        /// length: fast on large photos, and equal for byte-equal files. 0 when the file cannot be read.
        /// </summary>
        public static int GetImagePartsCRC(string sFilePath, int nParts = 16, int nPartSize = 4096)
        {
            try
            {
                using (FileStream fs = File.Open(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    long nLength = fs.Length;
                    List<byte> lsBytes = new List<byte>(BitConverter.GetBytes(nLength));
                    byte[] bBuffer = new byte[nPartSize];
                    if (nLength <= (long)nParts * nPartSize)
                    {
                        int nRead;
                        while ((nRead = fs.Read(bBuffer, 0, bBuffer.Length)) > 0)
                            lsBytes.AddRange(bBuffer.Take(nRead));
                    }
                    else
                    {
                        long nStep = (nLength - nPartSize) / (nParts - 1);
                        for (int i = 0; i < nParts; i++)
                        {
                            fs.Seek(i * nStep, SeekOrigin.Begin);
                            int nRead = fs.Read(bBuffer, 0, nPartSize);
                            lsBytes.AddRange(bBuffer.Take(nRead));
                        }
                    }
                    ulong nCrc = Crc64New.Compute(Crc64New.DefaultSeed, lsBytes.ToArray());
                    return (int)(nCrc ^ (nCrc >> 32));
                }
            }
            catch (IOException)
            {
                return 0;
            }
            catch (UnauthorizedAccessException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Half the processors (at least one), as the uploads use.
        /// </summary>
        public static int GetMaxDegreeOfParallelism()
        {
            return Environment.ProcessorCount > 1 ? Environment.ProcessorCount / 2 : Environment.ProcessorCount;
        }

        /// <summary>
        /// The rotation that shows a photo upright, from its EXIF orientation ("1" to "8").
        /// </summary>
        public static RotateFlipType GetImageRotation(string sOrientation)
        {
            switch (sOrientation)
            {
                case "2": return RotateFlipType.RotateNoneFlipX;
                case "3": return RotateFlipType.Rotate180FlipNone;
                case "4": return RotateFlipType.Rotate180FlipX;
                case "5": return RotateFlipType.Rotate90FlipX;
                case "6": return RotateFlipType.Rotate90FlipNone;
                case "7": return RotateFlipType.Rotate270FlipX;
                case "8": return RotateFlipType.Rotate270FlipNone;
                default: return RotateFlipType.RotateNoneFlipNone;
            }
        }
        #endregion

        #region Windows
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        private const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;

        /// <summary>
        /// The file's properties window (Explorer's on Windows; elsewhere a message with its name, folder, size and
        /// dates).
        /// </summary>
        public static void ShowFileProperties(string sFilePath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SHELLEXECUTEINFO oInfo = new SHELLEXECUTEINFO();
                oInfo.cbSize = Marshal.SizeOf(oInfo);
                oInfo.lpVerb = "properties";
                oInfo.lpFile = sFilePath;
                oInfo.nShow = 5;
                oInfo.fMask = SEE_MASK_INVOKEIDLIST;
                ShellExecuteEx(ref oInfo);
                return;
            }

            FileInfo oFileInfo = new FileInfo(sFilePath);
            if (!oFileInfo.Exists)
                return;
            MessageBox.Show(string.Format("{0}\n{1}\n{2}\n{3}\n{4}", oFileInfo.Name, oFileInfo.DirectoryName, StrFormatByteSize(oFileInfo.Length),
                                          oFileInfo.CreationTime, oFileInfo.LastWriteTime), oFileInfo.Name);
        }

        /// <summary>
        /// Turns on the control's (protected) double buffering, so large grids redraw without flicker.
        /// </summary>
        public static void SetDoubleBuffered(Control oControl)
        {
            PropertyInfo oProperty = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            if (oProperty != null)
                oProperty.SetValue(oControl, true, null);
        }
        #endregion
    }
}
