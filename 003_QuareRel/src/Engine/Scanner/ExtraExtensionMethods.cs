/*
 * Filters a map of directory path to file list through the global scanner rules and optional
 * predicates. It also totals file counts and sizes for several narrowed views of that set, and
 * prunes one directory's list while resetting the remaining items to backed-up.
 * GetSmartFilteredFiles builds on the dictionary overload of GetSmartFilteredFilesCollection, then
 * narrows the result by backed-up and unselected state before summing. Every rule check reads
 * Settings.cGlobalSettings.scannerRules, so results depend on that shared state at call time.
 */
namespace QuareRel.Engine.Scanner
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public static class ExtraExtensionMethods
    {
        /// <summary>
        /// Get all the files that should be backup up, given a list of directories and a list of files
        /// </summary>
        /// <param name="DtAllFiles"></param>
        /// <param name="bSkipAlreadyBackedupFiles"></param>
        /// <param name="bReturnUnSelectedFilesOnly"></param>
        public static Dictionary<string, cDirectoryFileItem> GetSmartFilteredFilesCollection(this Dictionary<string, cDirectoryFileItem> DtAllFiles, bool bSkipAlreadyBackedupFiles, bool bIncludeFilesUnSelectedFromBackup, Predicate<string> dirMatch, Predicate<cFileItem> fileMatch, bool bReturnUnSelectedFilesOnly)
        {
            // A directory is kept only if the global DirectoryFilterRule and dirMatch both accept
            // its key; a null dirMatch accepts all. Each kept directory gets a new
            // cDirectoryFileItem with its IsDirectoryUnChecked flag and a new list of passing
            // files. bReturnUnSelectedFilesOnly picks FileFilterRuleReturnUnSelectedFilesOnly,
            // which takes no bIncludeFilesUnSelectedFromBackup, over FileFilterRule, and a
            // non-null fileMatch must also accept. The lists are copies, but the cFileItem objects
            // in them are shared with DtAllFiles.
            return DtAllFiles
                .Where(x => Settings.cGlobalSettings.scannerRules.DirectoryFilterRule(x.Key) && (dirMatch == null || dirMatch(x.Key)))
                .ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(@file => (bReturnUnSelectedFilesOnly ? Settings.cGlobalSettings.scannerRules.FileFilterRuleReturnUnSelectedFilesOnly(x.Key, @file, bSkipAlreadyBackedupFiles) : Settings.cGlobalSettings.scannerRules.FileFilterRule(x.Key, @file, bSkipAlreadyBackedupFiles, bIncludeFilesUnSelectedFromBackup)) && (fileMatch == null || fileMatch(@file))).ToList()))
                .RemoveBlankKeys();
        }

        public static IEnumerable<cFileItem> GetSmartFilteredFilesCollection(this KeyValuePair<string, cDirectoryFileItem> DirectoryPlusFileArray, bool bSkipAlreadyBackedupFiles, bool bIncludeFilesUnSelectedFromBackup, Predicate<string> dirMatch, Predicate<cFileItem> fileMatch, bool bReturnUnSelectedFilesOnly)
        {
            // The result is lazy: the rule and fileMatch run only when it is enumerated, against
            // the list as it is then, and changing that list during enumeration makes List throw
            // InvalidOperationException.
            return DirectoryPlusFileArray.Value.fileItems
                .Where(@file => (bReturnUnSelectedFilesOnly ? Settings.cGlobalSettings.scannerRules.FileFilterRuleReturnUnSelectedFilesOnly(DirectoryPlusFileArray.Key, @file, bSkipAlreadyBackedupFiles) : Settings.cGlobalSettings.scannerRules.FileFilterRule(DirectoryPlusFileArray.Key, @file, bSkipAlreadyBackedupFiles, bIncludeFilesUnSelectedFromBackup)) && (fileMatch == null || fileMatch(@file)));
        }

        /// <summary>
        /// Get the backedup count and size scaned from file.
        /// Note : Please note that this will non performant given the number of cFileItem that will be processed
        /// </summary>
        /// <param name="DtAllFiles"></param>
        /// <param name="ChangedCount_ExcludingBackedUpFiles"></param>
        /// <param name="ChangedSize_ExcludingBackedUpFiles"></param>
        /// <param name="SelectedChangedCount_ExcludingBackedUpFiles"></param>
        /// <param name="SelectedChangedSize_ExcludingBackedUpFiles"></param>
        /// <param name="SelectedChangedCount_IncludingBackedUpFiles"></param>
        /// <param name="SelectedChangedSize_IncludingBackedUpFiles"></param>
        public static void GetSmartFilteredFiles(this Dictionary<string, cDirectoryFileItem> DtAllFiles, out long ChangedCount_ExcludingBackedUpFiles, out long ChangedSize_ExcludingBackedUpFiles, out long SelectedChangedCount_ExcludingBackedUpFiles, out long SelectedChangedSize_ExcludingBackedUpFiles, out long SelectedChangedCount_IncludingBackedUpFiles, out long SelectedChangedSize_IncludingBackedUpFiles, bool bSkipAlreadyBackedupFiles)
        {
            // All six totals start at zero, which is also what each reads when the input is empty
            // or nothing passes the filters.
            ChangedCount_ExcludingBackedUpFiles = ChangedSize_ExcludingBackedUpFiles = SelectedChangedCount_IncludingBackedUpFiles = SelectedChangedSize_IncludingBackedUpFiles = SelectedChangedCount_ExcludingBackedUpFiles = SelectedChangedSize_ExcludingBackedUpFiles = 0;
            Dictionary<string, cDirectoryFileItem> ChangedFilesRecords = null;
            Dictionary<string, cDirectoryFileItem> ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = null;
            Dictionary<string, cDirectoryFileItem> SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = null;
            Dictionary<string, cDirectoryFileItem> SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles = null;
            try
            {
                // Base set: everything the scanner rules pass, with already backed-up files kept
                // and unselected files included, using the regular FileFilterRule and no
                // predicates.
                ChangedFilesRecords = DtAllFiles.GetSmartFilteredFilesCollection(false, true, null, null, false);
                // Backed-up files are dropped only when bSkipAlreadyBackedupFiles is true;
                // otherwise this copy holds the same files as the base set.
                ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = ChangedFilesRecords.ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(@file => !bSkipAlreadyBackedupFiles || !@file.IsBackedUp()).ToList())).RemoveBlankKeys();
                SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(@file => !@file.IsUnSelectedFromBackup()).ToList())).RemoveBlankKeys();
                // Taken from the base set rather than the narrowed one, so backed-up files stay in
                // these totals whatever bSkipAlreadyBackedupFiles is.
                SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles = ChangedFilesRecords.ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(@file => !@file.IsUnSelectedFromBackup()).ToList())).RemoveBlankKeys();

                // Example with bSkipAlreadyBackedupFiles true and one directory holding A (backed
                // up, selected, size 10), B (selected, 20) and C (unselected, 5): changed totals
                // are 2 and 25, selected excluding backed-up 1 and 20, selected including
                // backed-up 2 and 30.
                ChangedCount_ExcludingBackedUpFiles = ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Count);
                ChangedSize_ExcludingBackedUpFiles = ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Sum(z => z.FileSize));

                SelectedChangedCount_ExcludingBackedUpFiles = SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Count);
                SelectedChangedSize_ExcludingBackedUpFiles = SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Sum(z => z.FileSize));

                SelectedChangedCount_IncludingBackedUpFiles = SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Count);
                SelectedChangedSize_IncludingBackedUpFiles = SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles.Values.Sum(x => x.fileItems.Sum(z => z.FileSize));
            }
            finally
            {
                // Clears only the dictionaries built in the try block; with no catch, an exception
                // from the rules or sums still propagates after this runs.
                if(ChangedFilesRecords != null)
                {
                    ChangedFilesRecords.Clear();
                }
                ChangedFilesRecords = null;
                if(ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles != null)
                {
                    ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Clear();
                }
                ChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = null;
                if(SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles != null)
                {
                    SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles.Clear();
                }
                SelectedChangedFilesRecordsExcludingBackedupFilesYetToBackedUpFiles = null;
                if(SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles != null)
                {
                    SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles.Clear();
                }
                SelectedChangedFilesRecordsIncludingBackedupFilesYetToBackedUpFiles = null;
            }
        }

        /// <summary>
        /// Mark the file items as in folder as not deleted. 
        /// Please Note: The need for this method is that we delete all the records of a folder before we try and update them.
        /// This method ensures we don't loose the backup status when this is done.
        /// </summary>
        /// <param name="directoryPlusFileArray"></param>
        /// <returns></returns>
        public static KeyValuePair<string, cDirectoryFileItem> MarkDeletedFileRecords(this KeyValuePair<string, cDirectoryFileItem> directoryPlusFileArray, ref int FilesDeletedCount, ref int SelectedFilesDeletedCount)
        {
            int deleted = 0;
            Settings.cGlobalSettings.oLogger.WriteLogVerbose(@"Removal of May be Included Files started for : " + FileFunctions.AddBackSlash(directoryPlusFileArray.Key), false);
            // Firstly...
            // Remove selected files that were never backed up
            SelectedFilesDeletedCount += directoryPlusFileArray.Value.fileItems.RemoveAll(x => !x.IsUnSelectedFromBackup() && !x.IsOnceBackedUp());
            // Must run after the first pass, which already took out the selected never-backed-up
            // files, so this one removes just the unselected never-backed-up files and counts them
            // separately.
            deleted += directoryPlusFileArray.Value.fileItems.RemoveAll(x => !x.IsOnceBackedUp());
            // Adds the current SelectedFilesDeletedCount, including what the caller passed in,
            // plus this call's unselected removals; starting both at 0 with 2 selected and 1
            // unselected never-backed-up file gives 2 and 3.
            FilesDeletedCount += SelectedFilesDeletedCount + deleted;

            Settings.cGlobalSettings.oLogger.WriteLogVerbose(@"Removal of May be Included Files ended for : " + FileFunctions.AddBackSlash(directoryPlusFileArray.Key), false);
            // Then...
            // Mark the remaining files in the backedup store as backed up so our count of backedup files are not wrong.
            Parallel.ForEach(directoryPlusFileArray.Value.fileItems, (x, loopState) => 
            { 
                // Stop prevents iterations not yet started, but this one still sets the fields
                // below, so after cancellation some items may keep their old Status and
                // IsWatchItem.
                if(Settings.cGlobalSettings.IsCancellationRequested(false))
                {
                    loopState.Stop();
                }
                // Every item left is once backed up, since the passes removed all others, so each
                // is set to the Backup state with its watch flag cleared.
                x.Status = (short)cFileState.eFileState.Backup; 
                x.IsWatchItem = 0; 
            });
            Settings.cGlobalSettings.oLogger.WriteLogVerbose(@"Set bacup status started started for : " + FileFunctions.AddBackSlash(directoryPlusFileArray.Key), false);
            return directoryPlusFileArray;
        }
    }
}
