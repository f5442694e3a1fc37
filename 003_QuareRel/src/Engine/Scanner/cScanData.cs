/*
 * Keeps a scan's file lists in one dictionary per category and moves entries out of a source
 * dictionary into a filtered one, either by matching each file's extension or by matching the
 * dictionary key as a folder path. Both split methods take the two dictionaries by ref and replace
 * them with newly built dictionaries, so callers must use the variables they passed in afterwards
 * rather than older references. Items that are moved are taken out of the source, so when splits
 * run one after another on the same source, each later split only sees what the earlier ones left
 * behind. The instance methods either empty the category dictionaries so they can be reused, or
 * empty them and set them to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuareRel.Engine.Utility;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Each dictionary maps a key, which the split methods match as a folder path, to the item that
    /// holds that folder's file list.
    /// </summary>
    public class cScanData
    {
        #region Constructor

        /// <summary>
        /// All ten dictionaries start empty and not null, so a new instance can be filled or passed
        /// to the split methods straight away.
        /// </summary>
        public cScanData()
        {
            SizeObject = 0;
            DtAllFiles = new Dictionary<string, cDirectoryFileItem>();
            DtDesktops = new Dictionary<string, cDirectoryFileItem>();
            DtDocs = new Dictionary<string, cDirectoryFileItem>();
            DtPics = new Dictionary<string, cDirectoryFileItem>();
            DtMusic = new Dictionary<string, cDirectoryFileItem>();
            DtVideos = new Dictionary<string, cDirectoryFileItem>();
            DtFinance = new Dictionary<string, cDirectoryFileItem>();
            DtEbooks = new Dictionary<string, cDirectoryFileItem>();
            DtBrowserData = new Dictionary<string, cDirectoryFileItem>();
            DtOther = new Dictionary<string, cDirectoryFileItem>();

        }

        #endregion Constructor

        #region Variable Declarations

        public Dictionary<string, cDirectoryFileItem> DtAllFiles;
        public Dictionary<string, cDirectoryFileItem> DtDesktops;
        public Dictionary<string, cDirectoryFileItem> DtDocs;
        public Dictionary<string, cDirectoryFileItem> DtPics;
        public Dictionary<string, cDirectoryFileItem> DtMusic;
        public Dictionary<string, cDirectoryFileItem> DtVideos;
        public Dictionary<string, cDirectoryFileItem> DtFinance;
        public Dictionary<string, cDirectoryFileItem> DtEbooks;
        public Dictionary<string, cDirectoryFileItem> DtBrowserData;
        public Dictionary<string, cDirectoryFileItem> DtOther;

        SmartSelectionFolderSize SizeObject;


        #endregion Variable Declarations

        #region Destructors

        /// <summary>
        /// Clears each dictionary and then sets it to null. After this call ClearAllList does
        /// nothing because of its null checks, and any code that reads a field directly will find
        /// null.
        /// </summary>
        public void Dispose()
        {
            if (DtAllFiles != null)
            {
                DtAllFiles.Clear();
                DtAllFiles = null;
            }

            if (DtDesktops != null)
            {
                DtDesktops.Clear();
                DtDesktops = null;
            }

            if (DtDocs != null)
            {
                DtDocs.Clear();
                DtDocs = null;
            }

            if (DtPics != null)
            {
                DtPics.Clear();
                DtPics = null;
            }

            if (DtMusic != null)
            {
                DtMusic.Clear();
                DtMusic = null;
            }

            if (DtVideos != null)
            {
                DtVideos.Clear();
                DtVideos = null;
            }

            if (DtFinance != null)
            {
                DtFinance.Clear();
                DtFinance = null;
            }

            if (DtEbooks != null)
            {
                DtEbooks.Clear();
                DtEbooks = null;
            }

            if (DtBrowserData != null)
            {
                DtBrowserData.Clear();
                DtBrowserData = null;
            }

            if (DtOther != null)
            {
                DtOther.Clear();
                DtOther = null;
            }
        }

        /// <summary>
        /// Empties the dictionaries but keeps the same instances, so references held elsewhere stay
        /// valid and can be filled again by a new scan.
        /// </summary>
        public void ClearAllList()
        {
            if (DtAllFiles != null)
            {
                DtAllFiles.Clear();
            }

            if (DtDesktops != null)
            {
                DtDesktops.Clear();
            }

            if (DtDocs != null)
            {
                DtDocs.Clear();
            }

            if (DtPics != null)
            {
                DtPics.Clear();
            }

            if (DtMusic != null)
            {
                DtMusic.Clear();
            }

            if (DtVideos != null)
            {
                DtVideos.Clear();
            }

            if (DtFinance != null)
            {
                DtFinance.Clear();
            }

            if (DtEbooks != null)
            {
                DtEbooks.Clear();
            }

            if (DtBrowserData != null)
            {
                DtBrowserData.Clear();
            }

            if (DtOther != null)
            {
                DtOther.Clear();
            }
        }

  
        #endregion Destructors

        #region Methods

        /// <summary>
        /// Split the file list on extension types
        /// </summary>
        /// <param name="dtAll">A dictionary object containing all the files</param>
        /// <param name="dtFiltered">A Dictionary object containing all the filtered data</param>
        /// <param name="regEx">Regular expression to be matched</param>
        public static RightBackupClient.cEnums.eErrorCodes SplitDataOnTypes(ref Dictionary<string, cDirectoryFileItem> dtAll, ref Dictionary<string, cDirectoryFileItem> dtFiltered
            , Regex regEx)
        {
            cGlobalSettings.oLogger.WriteLogVerbose("Entering To SplitDataOnTypes", false);

            // An empty or null source returns SUCCESS before the regex is checked, so a null regex
            // is only reported when there is data, and dtFiltered keeps whatever it held before.
            if (dtAll == null || dtAll.Count == 0)
            {
                return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            }

            if (regEx == null)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("regEx is null, Exiting from SplitDataOnTypes", false);
                return RightBackupClient.cEnums.eErrorCodes.INVALID_DATA;
            }

            // Clears the caller's old dictionary object before the reference is replaced, so other
            // holders of that object also see it empty.
            if (dtFiltered != null)
                dtFiltered.Clear();

            cGlobalSettings.oLogger.WriteLogVerbose("Starting classifying on type", false);

            // Builds one entry for every source folder, holding only the files whose extension
            // matches the regex and where neither the folder key nor the file name matches a soft
            // ignore pattern. Files that are ignored stay in dtAll.
            dtFiltered = dtAll.ToDictionary(x => x.Key, x => new cDirectoryFileItem((x.Value).IsDirectoryUnChecked,
                                                                              x.Value.fileItems.Where(item => regEx.IsMatch(item.FileExt) == true &&
                                                                                  false == cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(x.Key) &&
                                                                                  false == cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(item.FileName)
                                                                              ).ToList<cFileItem>()));

            cGlobalSettings.oLogger.WriteLogVerbose("Stopping classifying on type", false);

            cGlobalSettings.oLogger.WriteLogVerbose("Removing items having 0 size", false);

            // Drops folders that got no matches, so after this dtFiltered only holds non-empty
            // entries.
            dtFiltered = dtFiltered.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);

            // Because of the previous step, this sum is zero only when dtFiltered is empty, and in
            // that case dtAll is returned unchanged.
            if (dtFiltered.Values.Sum(x => x.fileItems.Count) <= 0)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("There is no date with {0} extension, Exiting from SplitDataOnTypes", false);
                return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
            }
            else
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Removing the filtered data", false);

                foreach (var pair in dtFiltered)
                {
                    // Changes the item object shared with dtAll. The filtered lists hold the same
                    // file objects, so Except removes them. Except also merges duplicates in the
                    // items that remain. For example, a folder with a.jpg and b.doc and a jpg
                    // regex leaves [b.doc] here and [a.jpg] in dtFiltered.
                    dtAll[pair.Key].fileItems = dtAll[pair.Key].fileItems.Except(pair.Value.fileItems).ToList();
                }

                // Rebuilds dtAll without the folders that are now empty, such as a folder that
                // only held a.jpg. Folders that were already empty are dropped too.
                dtAll = dtAll.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);

                cGlobalSettings.oLogger.WriteLogVerbose("Finished removing the filtered data", false);
            }

            return RightBackupClient.cEnums.eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Split the file list on folder path
        /// </summary>
        /// <param name="dtAll">A dictionary object containing all the files</param>
        /// <param name="dtFiltered">A Dictionary object containing all the filtered data</param>
        /// <param name="regEx">Regular expression to be matched</param>
        public static bool SplitDataOnPathTypes(ref Dictionary<string, cDirectoryFileItem> dtAll, ref Dictionary<string, cDirectoryFileItem> dtFiltered
            , Regex regEx)
        {
            // Moves whole folders, not single files: a folder whose key matches takes its entire
            // file list, and the soft ignore patterns are not applied here.
            cGlobalSettings.oLogger.WriteLogVerbose("Entering To SplitDataOnPathTypes", false);

            if (dtAll == null || dtAll.Count == 0)
            {
                return true;
            }

            if (regEx == null)
            {
                cGlobalSettings.oLogger.WriteLogVerbose("regEx is null, Exiting from SplitDataOnPathTypes", false);
                // Unlike SplitDataOnTypes, this reports its result as a bool, and false only means
                // the regex was null.
                return false;
            }

            if (dtFiltered != null)
                dtFiltered.Clear();

            // ToList copies each matched folder's list into a new item, so the later change to
            // dtAll's item does not touch it.
            dtFiltered = dtAll.Where(x => regEx.IsMatch(x.Key) == true).ToDictionary(x => x.Key, x => new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.ToList<cFileItem>()));
            dtFiltered = dtFiltered.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
            

            foreach (var pair in dtFiltered)
            {
                // Since the copy holds every file of the folder, Except leaves an empty list for
                // each matched folder.
                dtAll[pair.Key].fileItems = dtAll[pair.Key].fileItems.Except(pair.Value.fileItems).ToList();
            }

            // Removes the emptied folders. This rebuild runs even when nothing matched, so folders
            // that were already empty are also dropped.
            dtAll = dtAll.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);

            cGlobalSettings.oLogger.WriteLogVerbose("Exiting from SplitDataOnPathTypes", false);

            return true;
        }
        #endregion Methods
    }
}
