using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// The kernel32 file calls of the scanners (Win32APIScanner, PCScanner, Scan, cFileItem). On Windows they go to
    /// kernel32; elsewhere (Mono on Linux) each call does the same work with System.IO, so a scan enumerates the same
    /// files: FindFirstFileW hands out a handle that FindNextFile walks and FindClose (or CloseHandle) releases.
    /// </summary>
    public static class NativeMethods
    {
        #region Types
        public enum GET_FILEEX_INFO_LEVELS
        {
            GetFileExInfoStandard,
            GetFileExMaxInfoLevel
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATAW
        {
            public FileAttributes dwFileAttributes;
            public FILETIME ftCreationTime;
            public FILETIME ftLastAccessTime;
            public FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WIN32_FILE_ATTRIBUTE_DATA
        {
            public FileAttributes dwFileAttributes;
            public FILETIME ftCreationTime;
            public FILETIME ftLastAccessTime;
            public FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
        }
        #endregion

        #region kernel32
        [DllImport("kernel32.dll", EntryPoint = "FindFirstFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr FindFirstFileWin32(string lpFileName, out WIN32_FIND_DATAW lpFindFileData);

        [DllImport("kernel32.dll", EntryPoint = "FindNextFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool FindNextFileWin32(IntPtr hFindFile, out WIN32_FIND_DATAW lpFindFileData);

        [DllImport("kernel32.dll", EntryPoint = "FindClose", SetLastError = true)]
        private static extern bool FindCloseWin32(IntPtr hFindFile);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandleWin32(IntPtr hObject);

        [DllImport("kernel32.dll", EntryPoint = "GetFileAttributesExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetFileAttributesExWin32(string lpFileName, GET_FILEEX_INFO_LEVELS fInfoLevelId, out WIN32_FILE_ATTRIBUTE_DATA fileData);

        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        private static extern uint SetThreadExecutionStateWin32(uint esFlags);

        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        #endregion

        #region Members
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private static readonly bool m_bIsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly Dictionary<IntPtr, IEnumerator<FileSystemInfo>> m_dictFindHandles = new Dictionary<IntPtr, IEnumerator<FileSystemInfo>>();
        private static long m_nNextFindHandle = 0x1000;
        #endregion

        #region Find
        /// <summary>
        /// lpFileName is a folder and a pattern ("c:\photos\*.*"). Returns INVALID_HANDLE_VALUE (-1) when the folder
        /// does not exist or holds nothing.
        /// </summary>
        public static IntPtr FindFirstFileW(string lpFileName, out WIN32_FIND_DATAW lpFindFileData)
        {
            if (m_bIsWindows)
                return FindFirstFileWin32(lpFileName, out lpFindFileData);

            lpFindFileData = new WIN32_FIND_DATAW();
            string sPath = ToLocalPath(lpFileName);
            int nSep = sPath.LastIndexOf(Path.DirectorySeparatorChar);
            string sDirectory = nSep < 0 ? "." : (nSep == 0 ? Path.DirectorySeparatorChar.ToString() : sPath.Substring(0, nSep));
            string sPattern = nSep < 0 ? sPath : sPath.Substring(nSep + 1);
            // On Windows "*.*" also matches names without a dot.
            if (sPattern == "*.*" || sPattern.Length == 0)
                sPattern = "*";

            try
            {
                DirectoryInfo oDirectory = new DirectoryInfo(sDirectory);
                if (!oDirectory.Exists)
                    return INVALID_HANDLE_VALUE;

                IEnumerator<FileSystemInfo> oEnumerator = oDirectory.EnumerateFileSystemInfos(sPattern).GetEnumerator();
                if (!MoveNext(oEnumerator, ref lpFindFileData))
                {
                    oEnumerator.Dispose();
                    return INVALID_HANDLE_VALUE;
                }

                lock (m_dictFindHandles)
                {
                    IntPtr hFind = new IntPtr(++m_nNextFindHandle);
                    m_dictFindHandles.Add(hFind, oEnumerator);
                    return hFind;
                }
            }
            catch (IOException)
            {
                return INVALID_HANDLE_VALUE;
            }
            catch (UnauthorizedAccessException)
            {
                return INVALID_HANDLE_VALUE;
            }
        }

        public static bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATAW lpFindFileData)
        {
            if (m_bIsWindows)
                return FindNextFileWin32(hFindFile, out lpFindFileData);

            lpFindFileData = new WIN32_FIND_DATAW();
            IEnumerator<FileSystemInfo> oEnumerator;
            lock (m_dictFindHandles)
            {
                if (!m_dictFindHandles.TryGetValue(hFindFile, out oEnumerator))
                    return false;
            }
            return MoveNext(oEnumerator, ref lpFindFileData);
        }

        public static bool FindClose(IntPtr hFindFile)
        {
            if (m_bIsWindows)
                return FindCloseWin32(hFindFile);
            return ReleaseFindHandle(hFindFile);
        }

        /// <summary>
        /// Elsewhere than Windows a find handle given to CloseHandle is released as FindClose does.
        /// </summary>
        public static bool CloseHandle(IntPtr hObject)
        {
            if (m_bIsWindows)
                return CloseHandleWin32(hObject);
            return ReleaseFindHandle(hObject);
        }
        #endregion

        #region Attributes
        public static bool GetFileAttributesExW(string lpFileName, GET_FILEEX_INFO_LEVELS fInfoLevelId, out WIN32_FILE_ATTRIBUTE_DATA fileData)
        {
            if (m_bIsWindows)
                return GetFileAttributesExWin32(lpFileName, fInfoLevelId, out fileData);

            fileData = new WIN32_FILE_ATTRIBUTE_DATA();
            if (string.IsNullOrEmpty(lpFileName))
                return false;
            try
            {
                string sPath = ToLocalPath(lpFileName);
                FileSystemInfo oInfo;
                if (File.Exists(sPath))
                    oInfo = new FileInfo(sPath);
                else if (Directory.Exists(sPath))
                    oInfo = new DirectoryInfo(sPath);
                else
                    return false;

                WIN32_FIND_DATAW oFindData = new WIN32_FIND_DATAW();
                Fill(oInfo, ref oFindData);
                fileData.dwFileAttributes = oFindData.dwFileAttributes;
                fileData.ftCreationTime = oFindData.ftCreationTime;
                fileData.ftLastAccessTime = oFindData.ftLastAccessTime;
                fileData.ftLastWriteTime = oFindData.ftLastWriteTime;
                fileData.nFileSizeHigh = oFindData.nFileSizeHigh;
                fileData.nFileSizeLow = oFindData.nFileSizeLow;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
        #endregion

        #region Power
        /// <summary>
        /// Keeps the system from sleeping while a restore runs (called again by its timer).
        /// </summary>
        public static void PreventSystemPowerEventSleep()
        {
            if (m_bIsWindows)
                SetThreadExecutionStateWin32(ES_SYSTEM_REQUIRED);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The path with this system's separators; where a part of it does not exist as written, the entry whose name
        /// differs only in case is taken, as Windows' file system ignores case (the scanners lower-case their paths).
        /// </summary>
        internal static string ToLocalPath(string sPath)
        {
            if (Path.DirectorySeparatorChar == '\\')
                return sPath;
            sPath = sPath.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(sPath) || Directory.Exists(sPath))
                return sPath;

            string[] sParts = sPath.Split(Path.DirectorySeparatorChar);
            string sResolved = sParts[0].Length == 0 ? Path.DirectorySeparatorChar.ToString() : sParts[0];
            for (int i = 1; i < sParts.Length; i++)
            {
                if (sParts[i].Length == 0)
                    continue;
                string sNext = Path.Combine(sResolved, sParts[i]);
                if (!File.Exists(sNext) && !Directory.Exists(sNext) && Directory.Exists(sResolved) && sParts[i].IndexOfAny(new[] { '*', '?' }) < 0)
                {
                    string sMatch = Directory.EnumerateFileSystemEntries(sResolved)
                        .FirstOrDefault(x => string.Equals(Path.GetFileName(x), sParts[i], StringComparison.OrdinalIgnoreCase));
                    if (sMatch != null)
                        sNext = sMatch;
                }
                sResolved = sNext;
            }
            return sResolved;
        }

        private static bool ReleaseFindHandle(IntPtr hFindFile)
        {
            IEnumerator<FileSystemInfo> oEnumerator;
            lock (m_dictFindHandles)
            {
                if (!m_dictFindHandles.TryGetValue(hFindFile, out oEnumerator))
                    return false;
                m_dictFindHandles.Remove(hFindFile);
            }
            oEnumerator.Dispose();
            return true;
        }

        private static bool MoveNext(IEnumerator<FileSystemInfo> oEnumerator, ref WIN32_FIND_DATAW oFindData)
        {
            try
            {
                if (!oEnumerator.MoveNext())
                    return false;
                Fill(oEnumerator.Current, ref oFindData);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static void Fill(FileSystemInfo oInfo, ref WIN32_FIND_DATAW oFindData)
        {
            oFindData.cFileName = oInfo.Name;
            oFindData.dwFileAttributes = oInfo.Attributes;
            oFindData.ftCreationTime = ToFileTime(oInfo.CreationTime);
            oFindData.ftLastAccessTime = ToFileTime(oInfo.LastAccessTime);
            oFindData.ftLastWriteTime = ToFileTime(oInfo.LastWriteTime);
            long nSize = (oInfo is FileInfo) ? ((FileInfo)oInfo).Length : 0;
            oFindData.nFileSizeHigh = (uint)(nSize >> 32);
            oFindData.nFileSizeLow = (uint)(nSize & 0xFFFFFFFF);
        }

        private static FILETIME ToFileTime(DateTime dt)
        {
            long nFileTime = dt.ToFileTime();
            FILETIME ft = new FILETIME();
            ft.dwHighDateTime = (int)(nFileTime >> 32);
            ft.dwLowDateTime = (int)(nFileTime & 0xFFFFFFFF);
            return ft;
        }
        #endregion
    }
}
