/*
 * Models the ordered, checkable options of a priority list and keeps them in sync with a
 * comma-separated string in PhotoOrganizer.RegistryTool.priorityOrder. getLastPriorityList builds
 * six default entries in the shared dictionary cGlobal.listPriority if none exists. It then parses
 * the stored string to reassign each entry's checked state, rank and sub-option index.
 * updateRegistryValue does the reverse, writing entries in ascending priority, and
 * updateCheckedStatus changes one entry and rewrites the whole string. The dictionary key is an
 * entry's fixed identity, while priority is only its display rank.
 */
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace photo.ClassDictionary
{
    public class cPriority
    {
        int _priority;
        Boolean _isChecked;
        String _name;
        String _rule;
        Boolean _isMultiOptions; // more options in the same line, with droup down list
        int _indexSelectedInMultiOptions;

        public string initiallize = string.Empty;

        public int priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        public Boolean isChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }
        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        public String rule
        {
            get { return _rule; }
            set { _rule = value; }
        }

        public Boolean isMultiOptions
        {
            get { return _isMultiOptions; }
            set { _isMultiOptions = value; }
        }

        /// <summary>
        /// Serialized after the key in the stored string, so it survives a save and reload.
        /// </summary>
        public int indexSelectedInMultiOptions
        {
            get { return _indexSelectedInMultiOptions; }
            set { _indexSelectedInMultiOptions = value; }
        }

        /// <summary>
        /// Initiallize the list options. All six are checked, in their default order.
        /// </summary>
        private static void LoadDefaultPiority()
        {
            // Replaces the shared dictionary outright, and keys 0 to 5 become the identities that
            // the stored string refers to by the digit after the check flag.
            PhotoOrganizer.cGlobal.listPriority = new Dictionary<int, cPriority>();

            //                                           priority  isChecked    name       reule    
            cPriority p = new cPriority() { priority = 1, isChecked = true, name = cResourceManager.LoadString("taken_date_year"), rule = cResourceManager.LoadString("taken_year_rule"), isMultiOptions = false, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(0, p);

            p = new cPriority() { priority = 2, isChecked = true, name = cResourceManager.LoadString("taken_date_month"), rule = cResourceManager.LoadString("taken_month_rule"), isMultiOptions = false, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(1, p);

            // This is the only default entry created with isMultiOptions set.
            p = new cPriority() { priority = 3, isChecked = true, name = cResourceManager.LoadString("taken_date_day"), rule = cResourceManager.LoadString("or_from_folder_name"), isMultiOptions = true, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(2, p);

            p = new cPriority() { priority = 4, isChecked = true, name = cResourceManager.LoadString("countingDayFromFirstPhoto"), rule = cResourceManager.LoadString("countingDayFromFirstPhotoRule"), isMultiOptions = false, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(3, p);

            // 5
            p = new cPriority() { priority = 5, isChecked = true, name = cResourceManager.LoadString("locationFromCorrelate"), rule = cResourceManager.LoadString("locationFromCorrelateRule"), isMultiOptions = false, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(4, p);


            // 6
            p = new cPriority() { priority = 6, isChecked = true, name = cResourceManager.LoadString("locationFromUnknownRegion"), rule = cResourceManager.LoadString("locationFromUnKnwonRegionRule"), isMultiOptions = false, indexSelectedInMultiOptions = 0 };
            PhotoOrganizer.cGlobal.listPriority.Add(5, p);
        }

        /// <summary>
        /// this function should be called only when PhotoOrganizer is starting, reload the last setting
        /// </summary>
        /// <param name="useUserSettings"></param>
        public static void getLastPriorityList(Boolean useUserSettings = true)
        {
            // Init the function
            if (PhotoOrganizer.cGlobal.listPriority == null)
            {
                // Defaults are built only when the dictionary is null, so a later call keeps the
                // existing entries and just reapplies the stored order.
                LoadDefaultPiority();
            }
            try
            {
                if (useUserSettings == false)
                {
                    // With useUserSettings false, the default string first overwrites the stored
                    // setting, so the parse below applies the defaults and they also persist.
                    PhotoOrganizer.RegistryTool.priorityOrder = PhotoOrganizer.cGlobal.DefaultAutoMarkPirority;
                }

                string newOrder = PhotoOrganizer.RegistryTool.priorityOrder;
                if (newOrder != null)
                {
                    // Each entry is a check flag, a one-digit key, then an optional index; for
                    // example, "110,021" makes key 1 checked with rank 1 and index 0, and key 2
                    // unchecked with rank 2 and index 1.
                    string[] opts = newOrder.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int x = 0; x < opts.Length; x++)
                    {
                        // Any first character other than '0' counts as checked.
                        Boolean ch = opts[x].Trim()[0] == '0' ? false : true;
                        // Only one character is read for the key, so keys are addressed as single
                        // digits.
                        short order = Convert.ToInt16(opts[x].Trim().Substring(1, 1).ToString());
                        int indexMultiOpts = 0;
                        // An entry of just two characters leaves the sub-option index at 0.
                        if (opts[x].Length > 2)
                        {
                            indexMultiOpts = Convert.ToInt16(opts[x].Trim().Substring(2).ToString());
                        }
                        // set the priority according to the list in registry
                        PhotoOrganizer.cGlobal.listPriority[order].isChecked = ch;
                        // Rank comes from the entry's position in the string, not from a stored
                        // number, so the string's order is the priority order.
                        PhotoOrganizer.cGlobal.listPriority[order].priority = (short)(x + 1);
                        PhotoOrganizer.cGlobal.listPriority[order].indexSelectedInMultiOptions = indexMultiOpts;
                    }                    
                }
                
            }
            catch (Exception e)
            {
                // A malformed entry, an unknown key or a read failure is logged and ends the loop
                // there. Entries already processed keep their new values, and the rest keep what
                // they had.
                cGlobalSettings.oLogger.WriteLogException("getLastPriorityList", e, false);
            }
        }
        
        /// <summary>
        /// after update, set the new list to registry
        /// </summary>
        public static void updateCheckedStatus(int key, bool isChecked)
        {
            // update isChecked for known key
            PhotoOrganizer.cGlobal.listPriority[key].isChecked = isChecked;
            // Rewrites the whole list, not just the changed entry.
            updateRegistryValue();
        }
        public static void updateRegistryValue()
        {
            StringBuilder sp = new StringBuilder();
            // Sorting by priority makes a later read assign the same ranks, because rank is taken
            // from position.
            foreach (KeyValuePair<int, cPriority> p in PhotoOrganizer.cGlobal.listPriority.OrderBy(p => p.Value.priority))
            {
                // A checked entry with key 2 and index 1 gives "121,"; the trailing comma is
                // dropped on read by RemoveEmptyEntries.
                sp.Append(p.Value.isChecked ? "1" : "0").Append(p.Key).Append(p.Value.indexSelectedInMultiOptions).Append(",");
            }
            PhotoOrganizer.RegistryTool.priorityOrder = sp.ToString();
        }


    }
}
