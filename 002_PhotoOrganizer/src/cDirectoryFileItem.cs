/*
 * Holds one folder's scanned files in a form XmlSerializer writes with short element names, and
 * adds a filter that drops folders with no files from a folder-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
    [Serializable]
    [XmlType(TypeName = @"DF")]
    public class cDirectoryFileItem
    {
        [XmlElement(@"DC")]
        public short IsDirectoryUnChecked;

        public const short IsDirectoryUnCheckedDefault = default(short);

        [XmlArray(@"FIA")]
        [XmlArrayItem(typeof(cFileItem), ElementName = @"CF")]
        public List<cFileItem> fileItems;

        public cDirectoryFileItem()
        {
            fileItems = new List<cFileItem>();
        }

        public cDirectoryFileItem(short _IsDirectoryUnChecked, List<cFileItem> _fileItems)
        {
            fileItems = new List<cFileItem>();
            IsDirectoryUnChecked = _IsDirectoryUnChecked;
            fileItems = _fileItems;
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention. DC is written only when the value is
        /// above 0, so 1 gives &lt;DC&gt;1&lt;/DC&gt;, while 0 is left out and reads back as 0.
        /// </summary>
        public bool ShouldSerializeIsDirectoryUnChecked()
        {
            return (IsDirectoryUnChecked > IsDirectoryUnCheckedDefault);
        }

    }

    public static class cDirectoryFileItemExtensions
    {
        /// <summary>
        /// Drops the folders whose file list is empty, as the scan does before it saves.
        /// </summary>
        public static Dictionary<string, cDirectoryFileItem> RemoveBlankKeys(this Dictionary<string, cDirectoryFileItem> dict)
        {
            // Builds a new dictionary with the default key comparer. For example, key A with two
            // files and key B with none give just A.
            return dict.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value);
        }
    }
} //namespace PhotoOrganizer
