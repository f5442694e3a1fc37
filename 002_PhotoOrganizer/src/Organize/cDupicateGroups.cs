/*
 * Bundles duplicate file entries under a group number, with one shared destination path and a flag
 * marking the group as already organized.
 */
using System.Collections.Generic;

namespace PhotoOrganizer.Organize
{
    public class cDupicateGroups
    {
        /// <summary>
        /// No initializer, so the list stays null until a caller assigns it.
        /// </summary>
        public List<DuplicateOrganizeInfo> DupOrginalPathInfo;
        public int GroupNumber;
        public string DestinationFullPath;
        private bool isAlreadyOrganized;
        /// <summary>
        /// Plain read and write of the private field, with no checks.
        /// </summary>
        public bool IsAlreadOrganized
        {
            get
            {
                return isAlreadyOrganized;
            }
            set
            {
                isAlreadyOrganized = value;
            }
        }
    }
}
