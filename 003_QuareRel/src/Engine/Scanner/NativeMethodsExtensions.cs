using System;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Sizes and times out of the NativeMethods structures, and the file size of a path.
    /// </summary>
    public static partial class NativeMethodsExtensions
    {
        /// <summary>
        /// Joins the high and low 32-bit halves of a size into one 64-bit size.
        /// </summary>
        public static long ToFileSize(this long nFileSizeHigh, long nFileSizeLow)
        {
            return (nFileSizeHigh << 32) | (nFileSizeLow & 0xFFFFFFFFL);
        }

        public static long ToFileSize(this NativeMethods.WIN32_FILE_ATTRIBUTE_DATA data)
        {
            return ((long)data.nFileSizeHigh).ToFileSize((long)data.nFileSizeLow);
        }

        /// <summary>
        /// Local time, as FileInfo.LastWriteTime gives it.
        /// </summary>
        public static DateTime ToDateTime(this FILETIME ft)
        {
            long nFileTime = ((long)ft.dwHighDateTime << 32) | (ft.dwLowDateTime & 0xFFFFFFFFL);
            return DateTime.FromFileTime(nFileTime);
        }

        /// <summary>
        /// The size of the file at sFilePath; 0 when it cannot be read.
        /// </summary>
        public static long GetFileSize(string sFilePath)
        {
            NativeMethods.WIN32_FILE_ATTRIBUTE_DATA data;
            if (!NativeMethods.GetFileAttributesExW(sFilePath, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out data))
                return 0;
            return data.ToFileSize();
        }
    }
}
