using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace QuareRel
{
    /// <summary>
    /// Path joining used by the engine, the backup and the UI. CombinePaths and SafeExitWriteLock stand in
    /// ExtensionMethods; PathEx hands those on to it.
    /// </summary>
    public static class PathEx
    {
        /// <summary>
        /// Added to the name of a restored folder whose name another restored folder already has.
        /// </summary>
        public const string DefaultAddDir = " (1)";

        public static string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }

        public static string CombinePaths(params object[] paths)
        {
            return ExtensionMethods.CombinePaths(paths);
        }

        public static void SafeExitWriteLock(ReaderWriterLockSlim LockSlim)
        {
            ExtensionMethods.SafeExitWriteLock(LockSlim);
        }

        /// <summary>
        /// Joins the two parts with one backslash between them, without Path.Combine's check of the
        /// characters (a tree node's text may hold any of them).
        /// </summary>
        public static string CombineEx(string sPath1, string sPath2)
        {
            if (string.IsNullOrEmpty(sPath1))
                return sPath2;
            if (string.IsNullOrEmpty(sPath2))
                return sPath1;
            return sPath1.TrimEnd('\\') + "\\" + sPath2.TrimStart('\\');
        }

        /// <summary>
        /// Joins a folder and a folder name; when bKeepVolumeSeparator is false, a drive name's ending
        /// colon goes ("C:" becomes the folder "C").
        /// </summary>
        public static string CombineAndRemoveEndVolumeSeparatorChar(string sBasePath, string sPath, bool bKeepVolumeSeparator)
        {
            if (!bKeepVolumeSeparator && sPath != null)
                sPath = sPath.TrimEnd(':');
            return CombineEx(sBasePath, AddSeparatorToDrive(sPath));
        }

        /// <summary>
        /// Joins a folder and a path; when bKeepVolumeSeparator is false, the path's drive colon goes,
        /// so "C:\x" becomes "...\C\x".
        /// </summary>
        public static string CombineAndRemoveVolumeSeparatorChar(string sBasePath, string sPath, bool bKeepVolumeSeparator)
        {
            if (!bKeepVolumeSeparator && sPath != null)
                sPath = sPath.Replace(":", string.Empty);
            return CombineEx(sBasePath, AddSeparatorToDrive(sPath));
        }

        public static string RemoveStringIfEndsWith(string str, string searchText)
        {
            if (!string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(searchText) && str.EndsWith(searchText))
            {
                str = str.Remove(str.Length - searchText.Length);
            }

            return str;
        }

        /// <summary>
        /// "C:" alone names the drive's current folder; "C:\" names its root.
        /// </summary>
        private static string AddSeparatorToDrive(string sPath)
        {
            if (!string.IsNullOrEmpty(sPath) && sPath.Length == 2 && sPath[1] == ':')
                return sPath + "\\";
            return sPath;
        }
    }
}
