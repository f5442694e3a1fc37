using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// What a scan takes in and leaves out: the ignore rules, the folders and files excluded for this scan
    /// (ExcludedDirectoryList, ExcludedFilesList, lower-cased), the attributes that leave an entry out, and the
    /// picture extensions (PicturePattern) a photo scan keeps.
    /// </summary>
    public partial class ScannerRules
    {
        #region Members
        /// <summary>
        /// Used when cGlobalSettings.ImageFileExtensionsList is empty.
        /// </summary>
        private const string DEFAULT_PICTURE_EXTENSIONS = ".jpg,.jpeg,.jpe,.png,.bmp,.gif,.tif,.tiff";

        public IgnoreRules ignoreRules;
        public Regex PicturePattern;
        public List<string> ExcludedDirectoryList = new List<string>();
        public List<string> ExcludedFilesList = new List<string>();
        #endregion

        #region Constructors
        /// <summary>
        /// nIgnoreRules = 1 builds the ignore rules, nPicturePattern = 1 the picture extensions pattern; with 0 the
        /// part is left empty (an ignore rule set with no patterns, a pattern matching no extension).
        /// </summary>
        public ScannerRules(int nIgnoreRules, int nPicturePattern)
        {
            ignoreRules = new IgnoreRules();
            if (nIgnoreRules == 0)
                ignoreRules.IgnorePathHardPattern = ignoreRules.IgnoreFileHardPattern = ignoreRules.IgnoreExtensionHardPattern = new Regex("(?!)");

            string sExtensions = string.IsNullOrEmpty(cGlobalSettings.ImageFileExtensionsList) ? DEFAULT_PICTURE_EXTENSIONS : cGlobalSettings.ImageFileExtensionsList;
            PicturePattern = nPicturePattern == 0 ? new Regex("(?!)") : CreateRegexExp(sExtensions, true);
        }
        #endregion

        #region Patterns
        /// <summary>
        /// A pattern matching the end of a name against a comma (or semicolon) separated list of extensions
        /// (".jpg,.png" or "jpg;png").
        /// </summary>
        public Regex CreateRegexExp(string sExtensions, bool bIgnoreCase)
        {
            IEnumerable<string> lsExtensions = (sExtensions ?? string.Empty)
                .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim().TrimStart('*').TrimStart('.'))
                .Where(x => x.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(x => Regex.Escape("." + x));
            string sPattern = "(" + string.Join("|", lsExtensions) + ")$";
            if (sPattern == "()$")
                sPattern = "(?!)";
            return new Regex(sPattern, bIgnoreCase ? RegexOptions.IgnoreCase | RegexOptions.Compiled : RegexOptions.Compiled);
        }
        #endregion

        #region Folders
        /// <summary>
        /// True for a system folder of the hard rules, or a folder in (or under) ExcludedDirectoryList.
        /// </summary>
        public bool IsDirectoryIgnored(string sDirectory)
        {
            if (string.IsNullOrEmpty(sDirectory))
                return false;
            if (ignoreRules != null && ignoreRules.IsDirectoryIgnored(sDirectory))
                return true;

            string sDirectoryWithSlash = AddBackSlash(sDirectory.ToLower());
            return ExcludedDirectoryList != null
                && ExcludedDirectoryList.Any(x => !string.IsNullOrEmpty(x) && sDirectoryWithSlash.StartsWith(AddBackSlash(x.ToLower())));
        }

        /// <summary>
        /// Links (reparse points, which can loop) and folders both hidden and system are left out.
        /// </summary>
        public bool IsDirectoryAttributesIgnored(string sDirectory, FileAttributes eAttributes)
        {
            return (eAttributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint
                || ((eAttributes & FileAttributes.Hidden) == FileAttributes.Hidden && (eAttributes & FileAttributes.System) == FileAttributes.System);
        }
        #endregion

        #region Files
        /// <summary>
        /// System, temporary, offline and device entries are left out.
        /// </summary>
        public bool IsFileAttributesIgnored(string sFilePath, FileAttributes eAttributes)
        {
            return (eAttributes & (FileAttributes.System | FileAttributes.Temporary | FileAttributes.Offline | FileAttributes.Device)) != 0;
        }

        /// <summary>
        /// True for a file of ExcludedFilesList, or one the hard path rule leaves out.
        /// </summary>
        public bool IsFileIgnored(string sFilePath)
        {
            if (string.IsNullOrEmpty(sFilePath))
                return false;
            string sLower = sFilePath.ToLower();
            return (ExcludedFilesList != null && ExcludedFilesList.Any(x => string.Equals(x, sLower, StringComparison.OrdinalIgnoreCase)))
                || IsFilePathInHardExclusion(sLower);
        }

        /// <summary>
        /// True for a system file name or extension (a name or a full path).
        /// </summary>
        public bool IsFileInHardExclusion(string sFile)
        {
            return !string.IsNullOrEmpty(sFile) && ignoreRules != null
                && (ignoreRules.IgnoreFileHardPattern.IsMatch(sFile) || ignoreRules.IgnoreExtensionHardPattern.IsMatch(sFile));
        }

        /// <summary>
        /// True for a file under a system folder of the hard rules.
        /// </summary>
        public bool IsFilePathInHardExclusion(string sFilePath)
        {
            return !string.IsNullOrEmpty(sFilePath) && ignoreRules != null && ignoreRules.IsDirectoryIgnored(sFilePath);
        }
        #endregion

        private static string AddBackSlash(string sPath)
        {
            sPath = sPath.Replace('/', '\\');
            return sPath.EndsWith("\\") ? sPath : sPath + "\\";
        }
    }
}
