using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PhotoOrganizer
{
    /// <summary>
    /// The patterns a scan leaves out. Hard rules (system folders, system files and extensions) always apply; soft
    /// rules (temporary folders and files) apply to the scans that ask for them; custom rules are the file names the
    /// user excluded in the organize settings (FilesExclusionCustomRules, "thumbs" also leaves out "thumbs.db").
    /// Paths are matched lower-cased, with backslashes.
    /// </summary>
    public class IgnoreRules
    {
        #region Rules
        /// <summary>
        /// File names excluded by the user, lower-cased; GenerateRegEx turns them into IgnoreFileCustomPattern.
        /// </summary>
        public static List<string> FilesExclusionCustomRules = new List<string>();

        private const string HARD_PATHS = @"^[a-z]:\\(\$recycle\.bin|system volume information|\$unalloc|windows|programdata)(\\|$)";
        private const string HARD_FILES = @"(^|\\)(pagefile\.sys|hiberfil\.sys|swapfile\.sys|desktop\.ini|thumbs\.db|ntuser\.dat)$";
        private const string HARD_EXTENSIONS = @"\.(sys|dll|tmp)$";
        private const string SOFT_FOLDERS = @"(^|\\)(temp|tmp|temporary internet files|\$recycle\.bin|appdata\\local\\temp)(\\|$)";
        private const string SOFT_FILES = @"(^|\\)~\$|\.(tmp|temp|bak|partial|crdownload)$";
        private const string SOFT_EXTENSIONS = @"\.(log|old|chk|dmp)$";
        private const string SMART_ONLY_EXTENSIONS = @"\.(ini|lnk|url|db)$";
        #endregion

        #region Patterns
        public Regex IgnorePathHardPattern;
        public Regex IgnoreFileHardPattern;
        public Regex IgnoreExtensionHardPattern;
        public Regex IgnoreFolderSoftPattern;
        public Regex IgnoreFileSoftPattern;
        public Regex IgnoreExtensionSoftPattern;
        public Regex IgnoreExtensionForSmartOnlyPattern;
        /// <summary>
        /// One pattern per custom rule; empty when the user excluded nothing.
        /// </summary>
        public List<Regex> IgnoreFileCustomPattern = new List<Regex>();
        #endregion

        public IgnoreRules()
        {
            GenerateRegEx();
        }

        /// <summary>
        /// Builds the patterns again, taking in the current FilesExclusionCustomRules.
        /// </summary>
        public bool GenerateRegEx()
        {
            RegexOptions eOptions = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            IgnorePathHardPattern = new Regex(HARD_PATHS, eOptions);
            IgnoreFileHardPattern = new Regex(HARD_FILES, eOptions);
            IgnoreExtensionHardPattern = new Regex(HARD_EXTENSIONS, eOptions);
            IgnoreFolderSoftPattern = new Regex(SOFT_FOLDERS, eOptions);
            IgnoreFileSoftPattern = new Regex(SOFT_FILES, eOptions);
            IgnoreExtensionSoftPattern = new Regex(SOFT_EXTENSIONS, eOptions);
            IgnoreExtensionForSmartOnlyPattern = new Regex(SMART_ONLY_EXTENSIONS, eOptions);

            // "thumbs" leaves out "thumbs" and "thumbs.db"; '*' and '?' work as in a file search.
            IgnoreFileCustomPattern = (FilesExclusionCustomRules ?? new List<string>())
                .Select(x => x.Trim())
                .Where(x => x.Length > 0)
                .Distinct()
                .Select(x => new Regex("^" + Regex.Escape(x).Replace(@"\*", ".*").Replace(@"\?", ".") + @"(\.[^.\\]*)?$", RegexOptions.IgnoreCase))
                .ToList();
            return true;
        }

        /// <summary>
        /// True for the system folders the hard rules leave out (and everything under them).
        /// </summary>
        public bool IsDirectoryIgnored(string sDirectory)
        {
            return !string.IsNullOrEmpty(sDirectory) && IgnorePathHardPattern.IsMatch(sDirectory.Replace('/', '\\'));
        }
    }
}
