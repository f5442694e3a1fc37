/*
 * Groups the scanned files of one folder with a flag for whether the user excluded that folder,
 * saved as XML under short names. It also sums the listed files' sizes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuareRel.Engine.Scanner
{
    [Serializable]
    [XmlType("DF")]
    public class cDirectoryFileItem
    {
        /// <summary>
        /// Indicates if Directory is unchecked from user backup selection . 0-False 1-True
        /// </summary>
        [XmlElement("DC")]
        public short IsDirectoryUnChecked = IsDirectoryUnCheckedDefault;

        [XmlArray("FIA")]
        [XmlArrayItem(typeof(cFileItem), ElementName = "CF")]
        public List<cFileItem> fileItems;

        public const short IsDirectoryUnCheckedDefault = 0;

        public cDirectoryFileItem()
        {
            fileItems = new List<cFileItem>();
        }
        public cDirectoryFileItem(short _IsDirectoryUnChecked, List<cFileItem> _fileItems)
        {
            fileItems = new List<cFileItem>();
            this.IsDirectoryUnChecked = _IsDirectoryUnChecked;
            this.fileItems = _fileItems;
        }

        /// <summary>
        /// Only non-zero flags are written; an absent DC element leaves the field at its default of
        /// 0 on load.
        /// </summary>
        public bool ShouldSerializeIsDirectoryUnChecked()
        {
            return IsDirectoryUnChecked > 0;
        }

        /// <summary>
        /// The size of the folder's listed files together.
        /// </summary>
        public long getTotalSize()
        {
            // Adds the FileSize of every item: files of 10 and 20 bytes give 30, and an empty list
            // gives 0.
            long nSize = 0;
            fileItems.ForEach(x => nSize += x.FileSize);
            return nSize;
        }
    }
}
