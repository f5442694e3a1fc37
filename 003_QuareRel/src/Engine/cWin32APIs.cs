using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using QuareRel.Engine.Utility;
using ScanEngine.Utils;

namespace QuareRel.Engine
{
    /// <summary>
    /// Windows calls used across the program. The window messages, capture and resource calls go to user32 and
    /// kernel32 on Windows and do nothing elsewhere; the calls that a job needs (disk space, INI values, sizes,
    /// folders, the internet state, string hashes) are done in managed code, so they work under Mono as well.
    /// </summary>
    public static class cWin32APIs
    {
        #region Constants
        public const int HWND_BROADCAST = 0xFFFF;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Broadcast when a database query failed because the user's data is gone, so that the windows sign out.
        /// </summary>
        public const int WM_CALLSIGNOUT = 0x0400 + 0x1F5;
        #endregion

        private static readonly bool m_bIsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        #region user32 / kernel32 / iphlpapi
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageWin32(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageWin32(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool ReleaseCaptureWin32();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindResource(IntPtr hModule, string lpName, string lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int LoadString(IntPtr hInstance, int uID, StringBuilder lpBuffer, int nBufferMax);

        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref int PhyAddrLen);
        #endregion

        #region Window messages
        public static bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            return m_bIsWindows && PostMessageWin32(hWnd, Msg, wParam, lParam);
        }

        public static IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            return m_bIsWindows ? SendMessageWin32(hWnd, Msg, wParam, lParam) : IntPtr.Zero;
        }

        public static bool ReleaseCapture()
        {
            return m_bIsWindows && ReleaseCaptureWin32();
        }
        #endregion

        #region Disk, folders, network
        /// <summary>
        /// False when no fixed drive (nor the drive of the temporary folder) has MIN_DISK_REQUIREMENT megabytes free.
        /// </summary>
        public static bool IsMinDiskAvalaible()
        {
            ulong nMinBytes = PhotoOrganizerCore.cGlobalSettings.MIN_DISK_REQUIREMENT * 1024UL * 1024UL;
            string sTempRoot = Path.GetPathRoot(Path.GetTempPath());
            return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed || string.Equals(d.Name, sTempRoot, StringComparison.OrdinalIgnoreCase)).Any(d =>
            {
                try
                {
                    return d.IsReady && (ulong)d.AvailableFreeSpace >= nMinBytes;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// False when the drive of sDrivePath cannot take nFileSize bytes and still keep MIN_DISK_REQUIREMENT megabytes free.
        /// </summary>
        public static bool IsMinDiskAvalaible(string sDrivePath, ulong nFileSize)
        {
            try
            {
                return (ulong)new DriveInfo(sDrivePath).AvailableFreeSpace >= PhotoOrganizerCore.cGlobalSettings.MIN_DISK_REQUIREMENT * 1024UL * 1024UL + nFileSize;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// False when the drive of sDrivePath has less than MIN_DISK_REQUIREMENT megabytes free.
        /// </summary>
        public static bool IsMinDiskAvalaible(string sDrivePath)
        {
            try
            {
                return (ulong)new DriveInfo(sDrivePath).AvailableFreeSpace >= PhotoOrganizerCore.cGlobalSettings.MIN_DISK_REQUIREMENT * 1024UL * 1024UL;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The folder of a CSIDL value (its values are those of Environment.SpecialFolder).
        /// </summary>
        public static string GetShFolderPath(Enum eCsidl)
        {
            return Environment.GetFolderPath((Environment.SpecialFolder)Convert.ToInt32(eCsidl));
        }

        public static bool IsInternetConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
        #endregion

        #region INI
        public static string IniReadValue(string sSection, string sKey, string sIniPath)
        {
            return new cIniFile(sIniPath).IniReadValue(sSection, sKey);
        }

        public static void IniWriteValue(string sSection, string sKey, string sValue, string sIniPath)
        {
            new cIniFile(sIniPath).IniWriteValue(sSection, sKey, sValue);
        }
        #endregion

        #region Strings
        /// <summary>
        /// A size as Windows' StrFormatByteSize writes it: "532 bytes", "1.30 KB", "2.04 MB", "15.1 GB".
        /// </summary>
        public static string StrFormatByteSize(long nSize)
        {
            string[] sUnits = { "KB", "MB", "GB", "TB", "PB", "EB" };
            if (nSize < 1024)
                return nSize + " bytes";

            double dSize = nSize;
            int nUnit = -1;
            while (dSize >= 1024 && nUnit < sUnits.Length - 1)
            {
                dSize /= 1024;
                nUnit++;
            }
            // Three significant digits, cut off rather than rounded.
            string sFormat = dSize >= 100 ? "0" : (dSize >= 10 ? "0.0" : "0.00");
            double dFactor = dSize >= 100 ? 1 : (dSize >= 10 ? 10 : 100);
            return (Math.Floor(dSize * dFactor) / dFactor).ToString(sFormat) + " " + sUnits[nUnit];
        }

        /// <summary>
        /// Replaces each sFind in sSource with sReplace into sResult; returns the index of the first match, or -1
        /// (sResult then unchanged).
        /// </summary>
        public static int Replace(string sSource, string sFind, string sReplace, ref string sResult, StringComparison eComparison)
        {
            int nFirst = sSource.IndexOf(sFind, eComparison);
            if (nFirst < 0)
                return -1;

            StringBuilder sb = new StringBuilder();
            int nStart = 0;
            for (int nIndex = nFirst; nIndex >= 0; nIndex = sSource.IndexOf(sFind, nStart, eComparison))
            {
                sb.Append(sSource, nStart, nIndex - nStart).Append(sReplace);
                nStart = nIndex + sFind.Length;
            }
            sb.Append(sSource, nStart, sSource.Length - nStart);
            sResult = sb.ToString();
            return nFirst;
        }

        /// <summary>
        /// The CRC-64 of the first nLength characters of the string (UTF-16).
        /// </summary>
        public static ulong GetStringHash(string sInput, ulong nLength)
        {
            string sPart = sInput.Substring(0, (int)Math.Min((ulong)sInput.Length, nLength));
            return Crc64New.Compute(Crc64New.DefaultSeed, Encoding.Unicode.GetBytes(sPart));
        }

        /// <summary>
        /// Writes the CRC-64 signature (hex) of the file named in sbFilePath into sbSignature.
        /// </summary>
        public static void GetCRCSigNature(StringBuilder sbFilePath, ref StringBuilder sbSignature)
        {
            byte[] bHash;
            using (Crc64New oCrc = new Crc64New())
            using (FileStream fs = File.OpenRead(sbFilePath.ToString()))
            {
                bHash = oCrc.ComputeHash(fs);
            }
            sbSignature.Clear();
            foreach (byte b in bHash)
                sbSignature.Append(b.ToString("x2"));
        }
        #endregion
    }
}
