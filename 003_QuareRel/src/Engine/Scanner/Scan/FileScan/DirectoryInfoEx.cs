/*
 * Lists a directory's subdirectories with excluded entries removed, by checking each against the
 * global scanner rules. Every GetDirectories overload passes its result through FilterDirectories,
 * which applies IsDirectoryExcluded with the soft-exclusion flag set at construction. FilterFiles
 * does the same for files through IsFileExcluded. Both checks match on the lowercased full path,
 * and any exception is logged and counted as excluded.
 */
using System;
using System.Linq;
using System.IO;
using QuareRel.Engine;
using QuareRel.Engine.Settings;
namespace QuareRel.Engine.Scanner.Scan.FileScan {
    public class DirectoryInfoEx {
        public DirectoryInfo di;
        public bool bCheckSoftExclusion;
        public DirectoryInfoEx(string path, bool _bCheckSoftExclusion) {
            di = new DirectoryInfo(path);
            this.bCheckSoftExclusion = _bCheckSoftExclusion;
        }
        /// <summary>
        /// Returns the wrapped instance itself, so calls made through it skip the filtering.
        /// </summary>
        public static implicit operator DirectoryInfo(DirectoryInfoEx self) {
            return self.di;
        }
        public DirectoryInfo[] GetDirectories() {
            return FilterDirectories(di.GetDirectories());
        }
        public DirectoryInfo[] GetDirectories(string searchPattern) {
            return FilterDirectories(di.GetDirectories(searchPattern));
        }
        public DirectoryInfo[] GetDirectories(string searchPattern, SearchOption searchOption) {
            return FilterDirectories(di.GetDirectories(searchPattern, searchOption));
        }
        public FileInfo[] GetFiles() {
            return di.GetFiles();
        }
        public FileInfo[] GetFiles(string searchPattern) {
            return di.GetFiles(searchPattern);

        }
        public FileInfo[] GetFiles(string searchPattern, SearchOption searchOption) {
            return di.GetFiles(searchPattern, searchOption);
        }
        public DirectoryInfo[] FilterDirectories(DirectoryInfo[] dirs) {

            // Keeps only entries not excluded and copies them to a new array, so an empty input
            // gives an empty array.
            return dirs.Where(a => !IsDirectoryExcluded(a, bCheckSoftExclusion)).ToArray();
        }


        public FileInfo[] FilterFiles(FileInfo[] files) {

            return files.Where(a => !IsFileExcluded(a, bCheckSoftExclusion)).ToArray();

        }


        public static bool IsDirectoryExcluded(DirectoryInfo dir, bool bCheckSoftExclusion) {
            try {
                // The ignore and attribute rules always apply, but the soft pattern applies only
                // when the flag is true. The length limit is 254 - 6 = 248, so a 249-character
                // path is excluded.
                return cGlobalSettings.scannerRules.IsDirectoryIgnored(dir.FullName.ToLower()) ||
                    cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(dir.FullName.ToLower(), dir.Attributes) ||
                    (dir.FullName.Length > (254 - 6)) ||
                    (bCheckSoftExclusion && cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(dir.FullName.ToLower()));
            } catch (Exception ex) {
                cGlobalSettings.oLogger.WriteLogException("Error IsDirectoryExcluded", ex);
                // On failure the entry is dropped rather than scanned.
                return true;
            }

        }

        public static bool IsFileExcluded(FileInfo file, bool bCheckSoftExclusion) {
            try {
                // Files longer than 259 characters are excluded. Each soft pattern is skipped when
                // null, and the extension pattern is matched against the whole lowercased path.
                return (cGlobalSettings.scannerRules.IsFileAttributesIgnored(file.FullName.ToLower(), file.Attributes) ||
                (file.FullName.Length > 259) ||
                cGlobalSettings.scannerRules.IsFileInHardExclusion(file.FullName.ToLower()) ||
                (bCheckSoftExclusion && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(file.FullName.ToLower()))) ||
                (bCheckSoftExclusion && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern.IsMatch(file.FullName.ToLower()));
            } catch (Exception ex) { cGlobalSettings.oLogger.WriteLogException("Error IsFileExcluded", ex); return true; }
        }
    }
}
