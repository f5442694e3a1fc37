/*
 * Decides whether scanned paths are excluded, using two separate sources. One is the in-memory
 * AutoExclusionList of folder, file and extension items: AddExclusionItem builds it and
 * IsFileExcluded checks it with substring and equality tests. The other is the expanded exclusion
 * table in the scan settings. FillExclusionList loads that table into a sorted file list, an
 * extension list and either a folder list or a folder regex, which IsPathExcluded then queries by
 * item type; AddAutoExclusion, DeleteAutoExclusion and EmptyExpandedExclusionTable edit the table.
 * Paths are lowercased on both sides, so matching ignores case, and exceptions inside the try
 * blocks are logged through the global logger and turned into false or no action.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Data;
using QuareRel.Engine.Settings;
using System.Collections.Generic;
using System.Linq;
using QuareRel.Engine.Utility;

namespace QuareRel.Engine.DataParser
{
    public class cExclusionList
    {
        /// <summary>
        /// Filled only by AddExclusionItem and read by IsFileExcluded, which re-sorts it by type on
        /// every call; FillExclusionList and Dispose leave it untouched.
        /// </summary>
        private List<ExclusionItem> AutoExclusionList = new List<ExclusionItem>();
        /// <summary>
        /// Rebuilt by FillExclusionList from FOLDER rows, lowercased and de-duplicated; it becomes
        /// null once FillExclusionList turns it into CustomFolderExclusionList, so readers must
        /// allow for null.
        /// </summary>
        public List<string> lsFolderExclusionList;
        /// <summary>
        /// Kept sorted by FillExclusionList so IsPathExcluded can use BinarySearch; adding entries
        /// without re-sorting would make lookups miss them.
        /// </summary>
        public List<string> lsFileExclusionList;
        /// <summary>
        /// Extension rows with lowercased Path and mask; only those two fields are set, and
        /// duplicates are kept.
        /// </summary>
        private List<ExclusionItem> lsExtension;
        /// <summary>
        /// Built from the folder list when FillExclusionList is asked for a regex; while it is
        /// null, IsPathExcluded reports no folder as excluded.
        /// </summary>
        public Regex CustomFolderExclusionList = null;

        /// <summary>
        /// Classifies sFullPath joined with sItemName as folder, extension or file and appends it
        /// to AutoExclusionList. It is a folder only if sFullPath is a directory and the joined
        /// path exists as one. Example: "C:\Data" with "*.TXT" is not a folder, and its name starts
        /// with "*.", so it becomes an extension item with Path "c:\data" and mask "txt". If
        /// sFullPath does not exist, GetAttributes throws, the error is logged and nothing is
        /// added.
        /// </summary>
        private void AddExclusionItem(String sFullPath, String sItemName)
        {
            String sTempValue = string.Empty;
            String sName = string.Empty;
            String sPath = string.Empty;

            try
            {
                ExclusionItem exclItem = new ExclusionItem();

                sTempValue = PathEx.Combine(sFullPath, sItemName).Trim();

                bool bIsFolder = (System.IO.File.GetAttributes(sFullPath) & FileAttributes.Directory) == FileAttributes.Directory && Directory.Exists(sTempValue);
                sName = (Path.GetFileName(sTempValue));
                sPath = (Path.GetDirectoryName(sTempValue));
                if (bIsFolder)
                {
                    exclItem.Path = sTempValue.ToLower();
                    exclItem.includeSub = 1;
                    exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.FOLDER);
                    exclItem.mask = string.Empty;
                }
                else if (sName.StartsWith("*."))
                {
                    exclItem.Path = sPath.ToLower();
                    exclItem.includeSub = 0;
                    exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.EXTENSION);
                    exclItem.mask = sName.ToLower().Remove(0, 2);
                }
                else
                {
                    exclItem.Path = sTempValue.ToLower();
                    exclItem.includeSub = 0;
                    exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.FILE);
                    exclItem.mask = string.Empty;
                }

                AutoExclusionList.Add(exclItem);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Checks sFullFilePath against AutoExclusionList only, not the lists filled by
        /// FillExclusionList. The loop does not stop at a match, so the result is true if any item
        /// matches. A null path throws before the try block.
        /// </summary>
        public bool IsFileExcluded(string sFullFilePath)
        {
            bool bIsExcluded = false;

            //make everything lowercase

            sFullFilePath = sFullFilePath.ToLower();

            //populate fileextensions
            string sCurrentExt = Path.GetExtension(sFullFilePath).TrimStart('.');

            try
            {
                //order by type first
                AutoExclusionList = AutoExclusionList.OrderBy(x => x.type).ToList();

                foreach (var oRow in AutoExclusionList)
                {
                    switch ((cClientEnum.eExclusionItemType)oRow.type)
                    {
                        case cClientEnum.eExclusionItemType.FOLDER:

                            //always lowcase
                            if ((sFullFilePath + "\\").Contains(oRow.Path.ToLower().TrimEnd('\\') + "\\"))
                            {
                                bIsExcluded = true;
                            }
                            break;

                        case cClientEnum.eExclusionItemType.FILE:
                            if (oRow.Path.ToLower() == sFullFilePath)
                            {
                                bIsExcluded = true;
                            }
                            break;

                        case cClientEnum.eExclusionItemType.EXTENSION:
                            // The item Path only has to occur in the file path and includeSub is
                            // not consulted, so item "c:\data" with mask "txt" also matches
                            // "c:\data\sub\a.txt".
                            if (sFullFilePath.Contains(oRow.Path.ToLower()) && sCurrentExt == oRow.mask.ToLower())
                            {
                                bIsExcluded = true;
                            }
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }


            return bIsExcluded;
        }

        /// <summary>
        /// Checks one path against the lists from FillExclusionList, using only the list for
        /// oExclusionItemType. Until FillExclusionList has run, only the "._" rule can return true.
        /// Errors, including a null path, are logged and give false.
        /// </summary>
        public bool IsPathExcluded(string sFullFilePath, cClientEnum.eExclusionItemType oExclusionItemType)
        {            
   
            bool bIsExcluded = false;

            String sExt = string.Empty;
            String sFileName = string.Empty;

            try
            {
                //make everything lowercase
                sFullFilePath = sFullFilePath.ToLower();

                sFileName = Path.GetFileName(sFullFilePath);

                //skip temporary mac files
                if (!bIsExcluded && sFileName.StartsWith("._"))
                {                   
                    bIsExcluded = true;
                }
                else if (!bIsExcluded && oExclusionItemType == cClientEnum.eExclusionItemType.FILE)
                {
                    // BinarySearch relies on the sort done in FillExclusionList and returns a
                    // negative index when absent; the lowercased path must match an entry exactly.
                    if (lsFileExclusionList != null && lsFileExclusionList.BinarySearch(sFullFilePath) > -1)
                    {
                        bIsExcluded = true;
                    }
                }
                else if (!bIsExcluded && oExclusionItemType == cClientEnum.eExclusionItemType.EXTENSION)
                {
                    if (lsExtension != null)
                    {
                        // Path.GetExtension keeps the leading dot, so "c:\data\a.log" gives
                        // ".log", which is compared with mask as stored in the table.
                        sExt = Path.GetExtension(sFullFilePath);
                        if (lsExtension.FindIndex(x => sFullFilePath.Contains(x.Path) && sExt == x.mask) > -1)
                        {
                            bIsExcluded = true;
                        }

                    }
                }
                else if (!bIsExcluded && oExclusionItemType == cClientEnum.eExclusionItemType.FOLDER && CustomFolderExclusionList != null)
                {
                    return CustomFolderExclusionList.IsMatch(sFullFilePath);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }

            return bIsExcluded;
        }

        /// <summary>
        /// Reloads the expanded exclusion table and rebuilds the file, extension and folder data,
        /// replacing earlier contents. Returns false when the table is null, leaving earlier lists
        /// as they were, or on an exception, which may leave lists half filled. Rows of any other
        /// type are ignored.
        /// </summary>
        public bool FillExclusionList(bool bIsFolderExclusionRegexExpList)
        {
            bool bToReturn = true;
            DataTable oDataTable = null;
            try
            {
                oDataTable = cGlobalSettings.oScanSettings.GetDataFromExpandedExclusionTable();

                if (oDataTable == null)
                {
                    return false;
                }
                lsFolderExclusionList = new List<string>();
                lsFileExclusionList = new List<string>();
                lsExtension = new List<ExclusionItem>();

                foreach (DataRow dr in oDataTable.Rows)
                {
                    cClientEnum.eExclusionItemType ExItemType = (cClientEnum.eExclusionItemType)Convert.ToInt32(dr["type"]);

                    switch (ExItemType)
                    {
                        case cClientEnum.eExclusionItemType.FOLDER:                            
                            lsFolderExclusionList.Add(dr["Path"].ToString().ToLower());
                            break;

                        case cClientEnum.eExclusionItemType.FILE:
                            lsFileExclusionList.Add(dr["Path"].ToString().ToLower());
                            break;

                        case cClientEnum.eExclusionItemType.EXTENSION:

                            ExclusionItem _item = new ExclusionItem();
                            _item.Path      = dr["Path"].ToString().ToLower();
                            _item.mask      = dr["mask"].ToString().ToLower();
                            
                            lsExtension.Add(_item);

                           
                            break;
                    }

                }

                // Duplicates are removed from the folder and file lists, not from the extension
                // list.
                lsFolderExclusionList = lsFolderExclusionList.Distinct().ToList();
                lsFileExclusionList = lsFileExclusionList.Distinct().ToList();

                // Required for the BinarySearch in IsPathExcluded; Sort and BinarySearch both use
                // the default string comparer, so they agree on order.
                lsFileExclusionList.Sort();

                // When the flag is false the folder list is kept and CustomFolderExclusionList
                // keeps whatever value it had before.
                if (bIsFolderExclusionRegexExpList == true)
                {

                    if (lsFolderExclusionList != null && lsFolderExclusionList.Count > 0)
                    {
                        CustomFolderExclusionList = cGlobalSettings.CreateRegexfromList(lsFolderExclusionList);
                    }
                    else
                    {
                        CustomFolderExclusionList = null;
                    }

                    // After the regex is built the list is dropped, so lsFolderExclusionList is
                    // null from here on.
                    lsFolderExclusionList.Clear();
                    lsFolderExclusionList = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
                bToReturn = false;
            }

            oDataTable = null;

            return bToReturn;
        }

        /// <summary>
        /// Releases the three table-derived lists; AutoExclusionList and CustomFolderExclusionList
        /// are kept. Afterwards IsPathExcluded finds no file or extension match until
        /// FillExclusionList runs again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (lsFolderExclusionList != null)
                {
                    lsFolderExclusionList.Clear();
                    lsFolderExclusionList = null;
                }

                if (lsFileExclusionList != null)
                {
                    lsFileExclusionList.Clear();
                    lsFileExclusionList = null;
                }

                if (lsExtension != null)
                {
                    lsExtension.Clear();
                    lsExtension = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Writes one new row for sPath to the expanded exclusion table, then calls
        /// InitCustomExclusionList on the global scanner rules. Returns false if the path cannot be
        /// read or the insert fails. AutoExclusionList is not changed.
        /// </summary>
        public bool AddAutoExclusion(String sPath)
        {
            bool bToReturn = true;
            ExclusionItem exclItem = new ExclusionItem();
            String sTemp = string.Empty;
            try
            {
                //make everything lowercase

                sPath = sPath.ToLower();

                // A nonexistent path makes GetAttributes throw, and the method then returns false.
                // A wildcard path such as "c:\data\*.log" is not read and is treated as an extension.
                bool bIsFolder = !Path.GetFileName(sPath).Contains("*") && (System.IO.File.GetAttributes(sPath) & FileAttributes.Directory) == FileAttributes.Directory;
                sTemp = Path.GetFileName(sPath);
                if (bIsFolder)
                {
                    exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.FOLDER);
                    exclItem.includeSub = 1;
                    exclItem.mask = string.Empty;
                    exclItem.Path = sPath;
                }
                else
                {
                    exclItem.includeSub = 0;

                    // Example: "c:\data\*.log" gives mask "*.log", asterisk kept, and Path
                    // "c:\data\" with a trailing backslash.
                    if (sTemp.Contains("*"))
                    {
                        exclItem.mask = sTemp;
                        exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.EXTENSION);
                        exclItem.Path = Path.GetDirectoryName(sPath) + "\\";
                    }
                    else
                    {
                        exclItem.mask = string.Empty;
                        exclItem.type = Convert.ToInt32((int)cClientEnum.eExclusionItemType.FILE);
                        exclItem.Path = sPath;
                    }
                }

                cGlobalSettings.oScanSettings.InsertIntoExpandedExclusionTable(exclItem);
                cGlobalSettings.scannerRules.InitCustomExclusionList();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
                bToReturn = false;
            }

            return bToReturn;
        }

        /// <summary>
        /// Deletes by path alone: only the lowercased Path is set on the item, type and mask stay
        /// at their defaults, and InitCustomExclusionList is then called. Returns false on any
        /// logged error.
        /// </summary>
        public bool DeleteAutoExclusion(String sPath)
        {
            bool bToReturn = true;
            ExclusionItem exclItem = new ExclusionItem();
            string sTemp = string.Empty; ;
            try
            {
                //make everything lowercase

                sPath = sPath.ToLower();

                exclItem.Path = sPath;

                cGlobalSettings.oScanSettings.DeleteFromExpandedExclusionTable(exclItem);
                cGlobalSettings.scannerRules.InitCustomExclusionList();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
                bToReturn = false;
            }

            return bToReturn;
        }

        /// <summary>
        /// Passes the request to the scan settings; errors are logged and not reported to the
        /// caller.
        /// </summary>
        public void EmptyExpandedExclusionTable()
        {
            try
            {
                cGlobalSettings.oScanSettings.EmptyExpandedExclusionTable();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
    }

}
