/*
 * Holds one scan's results as dictionaries keyed by folder path, each value a cDirectoryFileItem
 * with its fileItems list: DtAllFiles for everything and one dictionary per category. The static
 * split methods take matching entries out of the all-files dictionary and put them into a category
 * dictionary, replacing both through ref. Each split removes what it matched, so later splits only
 * see what is left and the order of calls decides which category a file lands in. ClearAllList
 * empties the dictionaries for reuse, while Dispose empties them and also sets them to null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PhotoOrganizer
{
    public class cScanData
    {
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

        public cScanData()
        {
            DtAllFiles = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtDesktops = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtDocs = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtPics = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtMusic = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtVideos = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtFinance = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtEbooks = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtBrowserData = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
            DtOther = new System.Collections.Generic.Dictionary<string, cDirectoryFileItem>();
        }

        /// <summary>
        /// After this runs every field is null, and ClearAllList skips null fields.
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
        /// Keeps the dictionary objects, so code that already holds references to them sees them
        /// empty.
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

        /// <summary>
        /// Returns SUCCESS on a null or empty dtAll without touching dtFiltered, and INVALID_DATA
        /// on a null regEx; any other path ends with SUCCESS.
        /// </summary>
        public static eErrorCodes SplitDataOnTypes(ref Dictionary<string, cDirectoryFileItem> dtAll,
            ref Dictionary<string, cDirectoryFileItem> dtFiltered, System.Text.RegularExpressions.Regex regEx)
        {
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("Creating a data subset based on ", false, true);
            if (dtAll == null || dtAll.Count == 0)
            {
                return eErrorCodes.SUCCESS;
            }

            if (regEx == null)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("IF regEx is null", false, true);
                return eErrorCodes.INVALID_DATA;
            }

            // This empties the dictionary the caller passed in, not just the reference, and the
            // ref is then pointed at a new dictionary.
            if (dtFiltered != null)
                dtFiltered.Clear();
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("dtFiltered.Clear();", false, true);

            // Builds a new cDirectoryFileItem for every folder, keeping IsDirectoryUnChecked. It
            // keeps only the items whose FileExt matches regEx, whose file name is not matched by
            // the soft file ignore pattern and whose folder is not matched by the soft folder
            // pattern. Items left out by the soft ignore rules stay in dtAll.
            dtFiltered = dtAll.ToDictionary(x => x.Key, x =>
                new cDirectoryFileItem(x.Value.IsDirectoryUnChecked,
                    x.Value.fileItems.Where(item => regEx.IsMatch(item.FileExt)
                    && !PhotoOrganizerCore.cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(x.Key)
                    && !PhotoOrganizerCore.cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(item.FileName)).ToList()));
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("dtFiltered Created from dtAll", false, true);
            // Removes the folders that ended up with no matching files, so dtFiltered only lists
            // folders that have a hit.
            dtFiltered = dtFiltered.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
            // When nothing matched, dtAll is returned unchanged and dtFiltered is an empty
            // dictionary.
            if (dtFiltered.Values.Sum(x => x.fileItems.Count) <= 0)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("No results found", false, true);
                return eErrorCodes.SUCCESS;
            }
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("Results found! removing results from dtAll", false, true);
            foreach (var entry in dtFiltered)
            {
                // This changes the cDirectoryFileItem objects held in dtAll. Except uses the item
                // type's default equality, and the filtered lists hold the same item objects that
                // Where passed through. Except also returns distinct elements, so duplicate items
                // left in a list collapse to one. For example, folder A holding a photo and a
                // document, with regEx matching only the photo's FileExt, leaves dtFiltered with A
                // holding the photo and dtAll with A holding the document.
                dtAll[entry.Key].fileItems = dtAll[entry.Key].fileItems.Except(entry.Value.fileItems).ToList();
            }
            // Folders whose files were all moved are dropped, and the caller's dtAll is replaced
            // with this new dictionary.
            dtAll = dtAll.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("Removed used Keys that have no left over fileItems", false, true);
            return eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// This version matches regEx against the folder path and moves whole entries. The soft
        /// ignore rules are not applied here. It returns true on success and on a null or empty
        /// dtAll, and false only for a null regEx.
        /// </summary>
        public static bool SplitDataOnPathTypes(ref Dictionary<string, cDirectoryFileItem> dtAll,
            ref Dictionary<string, cDirectoryFileItem> dtFiltered, System.Text.RegularExpressions.Regex regEx)
        {
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("SplitDataOnPathTypes(", false, true);
            if (dtAll == null || dtAll.Count == 0)
            {
                return true;
            }

            if (regEx == null)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("IF regEx is null", false, true);
                return false;
            }

            if (dtFiltered != null)
                dtFiltered.Clear();

            // dtFiltered shares the cDirectoryFileItem objects from dtAll rather than copying
            // them.
            dtFiltered = dtAll.Where(x => regEx.IsMatch(x.Key)).ToDictionary(x => x.Key, x => x.Value);
            // A matching folder with no files is not moved, but it is still dropped from dtAll by
            // the rebuild below.
            dtFiltered = dtFiltered.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
            foreach (var entry in dtFiltered)
            {
                // Removes the entries from the caller's dictionary in place before dtAll is
                // replaced with a new dictionary.
                dtAll.Remove(entry.Key);
            }

            // Also removes any unmatched folders that already had no files.
            dtAll = dtAll.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
            PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogVerbose("dtFiltered Removed unused Keys that have no fileItems", false, true);
            return true;
        }

    }
}
