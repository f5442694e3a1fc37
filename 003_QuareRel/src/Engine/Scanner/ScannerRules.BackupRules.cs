using System.Collections.Generic;
using System.Reflection;
using IPCCommunication;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Scanner;

namespace PhotoOrganizer
{
    /// <summary>
    /// The backup engine's part of the scanner rules: the smart backup rules, the user's exclusion table, the filters
    /// of its file lists, the upload size limit and the category totals of cUploadInfo.
    /// </summary>
    public partial class ScannerRules
    {
        #region Members
        /// <summary>
        /// The largest object the cloud storage takes (5 TB).
        /// </summary>
        private const long MAX_UPLOAD_FILE_SIZE = 5L * 1024 * 1024 * 1024 * 1024;

        public SBRulesUser smartRules;
        #endregion

        public ScannerRules() : this(1, 1)
        {
        }

        /// <summary>
        /// Loads the smart backup rules and the user's exclusions; false when either fails.
        /// </summary>
        public bool Init()
        {
            smartRules = new SBRulesUser();
            bool bExclusionsLoaded = InitCustomExclusionList();
            return smartRules.bIsLoadedSuccessfully && bExclusionsLoaded;
        }

        /// <summary>
        /// Reads the user's excluded folders and files from the settings table into ExcludedDirectoryList and
        /// ExcludedFilesList; false (lists kept) when the table cannot be read.
        /// </summary>
        public bool InitCustomExclusionList()
        {
            cExclusionList oExclusionList = new cExclusionList();
            if (!oExclusionList.FillExclusionList(false))
                return false;
            ExcludedDirectoryList = oExclusionList.lsFolderExclusionList ?? new List<string>();
            ExcludedFilesList = oExclusionList.lsFileExclusionList ?? new List<string>();
            return true;
        }

        /// <summary>
        /// The plan's file size limit (BackupUserMaxFileSize, kept at sign-in in nUploadFileSizeLimitForTrial) where it
        /// has one, else what the storage takes.
        /// </summary>
        public bool IsFileSizeAllowedToUpload(long nFileSize)
        {
            long nLimit = PhotoOrganizerCore.cGlobalSettings.nUploadFileSizeLimitForTrial;
            return nFileSize > 0 && nFileSize <= (nLimit > 0 ? nLimit : MAX_UPLOAD_FILE_SIZE);
        }

        #region File list filters
        /// <summary>
        /// A folder of a scanned list stays when no rule leaves it out and it is no soft-excluded (temporary) folder.
        /// </summary>
        public bool DirectoryFilterRule(string sDirectory)
        {
            return !IsDirectoryIgnored(sDirectory) && (ignoreRules == null || !ignoreRules.IgnoreFolderSoftPattern.IsMatch(sDirectory));
        }

        /// <summary>
        /// A file of a scanned list stays when no rule leaves it out, it is not backed up already (when bSkipAlreadyBackedupFiles)
        /// and it is selected for backup (unless bIncludeFilesUnSelectedFromBackup).
        /// </summary>
        public bool FileFilterRule(string sDirectory, QuareRel.Engine.Scanner.cFileItem oFile, bool bSkipAlreadyBackedupFiles, bool bIncludeFilesUnSelectedFromBackup)
        {
            return IsFileKept(sDirectory, oFile)
                && (!bSkipAlreadyBackedupFiles || !oFile.IsBackedUp())
                && (bIncludeFilesUnSelectedFromBackup || !oFile.IsUnSelectedFromBackup());
        }

        /// <summary>
        /// As FileFilterRule, keeping only the files unselected from backup.
        /// </summary>
        public bool FileFilterRuleReturnUnSelectedFilesOnly(string sDirectory, QuareRel.Engine.Scanner.cFileItem oFile, bool bSkipAlreadyBackedupFiles)
        {
            return IsFileKept(sDirectory, oFile)
                && (!bSkipAlreadyBackedupFiles || !oFile.IsBackedUp())
                && oFile.IsUnSelectedFromBackup();
        }

        private bool IsFileKept(string sDirectory, QuareRel.Engine.Scanner.cFileItem oFile)
        {
            string sFilePath = QuareRel.PathEx.Combine(sDirectory, oFile.FileName);
            return !IsFileIgnored(sFilePath) && !IsFileInHardExclusion(oFile.FileName)
                && (ignoreRules == null || (!ignoreRules.IgnoreFileSoftPattern.IsMatch(oFile.FileName) && !ignoreRules.IgnoreExtensionSoftPattern.IsMatch(oFile.FileName)));
        }
        #endregion

        #region Category totals
        /// <summary>
        /// The totals of one smart category from a scan: all changed files, the selected ones, and the selected ones
        /// with those backed up already.
        /// </summary>
        public void SetSmartItemValues(ref cUploadInfo oUploadInfo, cClientEnum.eSmartOptions eOption, long nCount, long nSize,
                                       long nSelectedCount, long nSelectedSize, long nSelectedCountWithBackedUp, long nSelectedSizeWithBackedUp)
        {
            string sCategory = GetCategoryName(eOption);
            SetValue(oUploadInfo, sCategory + "Count", nCount);
            SetValue(oUploadInfo, sCategory + "Size", nSize);
            SetValue(oUploadInfo, "Selected" + sCategory + "Count", nSelectedCount);
            SetValue(oUploadInfo, "Selected" + sCategory + "Size", nSelectedSize);
            SetValue(oUploadInfo, "Selected" + sCategory + "CountWithBackedUpData", nSelectedCountWithBackedUp);
            SetValue(oUploadInfo, "Selected" + sCategory + "SizeWithBackedUpData", nSelectedSizeWithBackedUp);
        }

        /// <summary>
        /// The totals of one smart category from its saved file lists; the photos and videos counted among them are added
        /// to the picture and video categories, and the desktop keeps its drive details.
        /// </summary>
        public void SetSmartItemValues(ref cUploadInfo oUploadInfo, cClientEnum.eSmartOptions eOption, long nTotalFileCount, long nTotalSize,
                                       long nPhotoTotalSize, long nPhotoTotalCount, long nVideoTotalCount, long nVideoTotalSize, List<cDriveFileDetails> lstDriveDetails)
        {
            string sCategory = GetCategoryName(eOption);
            SetValue(oUploadInfo, sCategory + "Count", nTotalFileCount);
            SetValue(oUploadInfo, sCategory + "Size", nTotalSize);
            if (eOption != cClientEnum.eSmartOptions.PICTURES && eOption != cClientEnum.eSmartOptions.VIDEOS)
            {
                oUploadInfo.PictueCount += nPhotoTotalCount;
                oUploadInfo.PictueSize += nPhotoTotalSize;
                oUploadInfo.VideoCount += nVideoTotalCount;
                oUploadInfo.VideoSize += nVideoTotalSize;
            }
            if (eOption == cClientEnum.eSmartOptions.DESKTOP && lstDriveDetails != null)
                oUploadInfo.DesktopSubItems = lstDriveDetails;
        }

        /// <summary>
        /// The part of cUploadInfo's member names that names the category.
        /// </summary>
        private static string GetCategoryName(cClientEnum.eSmartOptions eOption)
        {
            switch (eOption)
            {
                case cClientEnum.eSmartOptions.DESKTOP: return "Desktop";
                case cClientEnum.eSmartOptions.DOCUMENTS: return "Documents";
                case cClientEnum.eSmartOptions.PICTURES: return "Pictue";
                case cClientEnum.eSmartOptions.MUSIC: return "Music";
                case cClientEnum.eSmartOptions.VIDEOS: return "Video";
                case cClientEnum.eSmartOptions.FINANCIALS: return "Financial";
                case cClientEnum.eSmartOptions.EBOOKs_AND_PDFs: return "Ebook";
                case cClientEnum.eSmartOptions.BROWSER_DATA: return "BrowserData";
                default: return "Other";
            }
        }

        private static void SetValue(cUploadInfo oUploadInfo, string sProperty, long nValue)
        {
            PropertyInfo oProperty = typeof(cUploadInfo).GetProperty(sProperty);
            if (oProperty != null && oProperty.CanWrite)
                oProperty.SetValue(oUploadInfo, nValue, null);
        }
        #endregion
    }
}
