/*
 * Holds the settings and results of a backup scan: selection modes, custom include and exclude
 * paths, per-drive file counts and totals, and the last scan id. Short XML element names are used
 * for writing. cDriveFileDetails supplies the entries of both drive lists.
 */
using System;
using System.Collections.Generic;
namespace QuareRel.Engine.DataParser
{
    [Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "BackupData")]
    public class cBackupData
    {
        [System.Xml.Serialization.XmlElement("FSS")]
        public int FirstScanStatus;
        [System.Xml.Serialization.XmlElement("SMT")]
        public int SmartSelection;
        [System.Xml.Serialization.XmlElement("BTP")]
        public int BackupType;
        [System.Xml.Serialization.XmlElement("CDP")]
        public string CurrentDesktopPath;
        [System.Xml.Serialization.XmlElement("CTM")]
        public int CustomSelection;
        /// <summary>
        /// The constructor never creates these lists, so they stay null until assigned or read from
        /// XML; code using them, like Clear, has to allow for null.
        /// </summary>
        [System.Xml.Serialization.XmlArray("CID")]
        [System.Xml.Serialization.XmlArrayItem(typeof(string), ElementName = "item")]
        public List<string> lsCustomIncludedDirectory;
        [System.Xml.Serialization.XmlArrayItem(typeof(string), ElementName = "item")]
        [System.Xml.Serialization.XmlArray("CED")]
        public List<string> lsCustomExcludedDirectory;
        [System.Xml.Serialization.XmlArray("CIF")]
        [System.Xml.Serialization.XmlArrayItem(typeof(string), ElementName = "item")]
        public List<string> lsCustomIncludedFile;
        [System.Xml.Serialization.XmlArray("CEF")]
        [System.Xml.Serialization.XmlArrayItem(typeof(string), ElementName = "item")]
        public List<string> lsCustomExcludedFile;
        [System.Xml.Serialization.XmlArrayItem(typeof(string), ElementName = "item")]
        [System.Xml.Serialization.XmlArray("PFL")]
        public List<string> LsPersonalFolderList;
        /// <summary>
        /// Custom and smart drive lists share the cDriveFileDetails item type but sit under
        /// separate CDFL and SDFL wrappers.
        /// </summary>
        [System.Xml.Serialization.XmlArray("CDFL")]
        [System.Xml.Serialization.XmlArrayItem(typeof(cDriveFileDetails), ElementName = "item")]
        public List<cDriveFileDetails> LsCustomDriveFileCount;
        /// <summary>
        /// Totals are long so file counts and byte sizes past the int range still fit.
        /// </summary>
        [System.Xml.Serialization.XmlElement("TFC")]
        public long nTotalFileCount;
        [System.Xml.Serialization.XmlElement("TFS")]
        public long nTotalFileSize;
        [System.Xml.Serialization.XmlArrayItem(typeof(cDriveFileDetails), ElementName = "item")]
        [System.Xml.Serialization.XmlArray("SDFL")]
        public List<cDriveFileDetails> LsSmartFileCount;
        [System.Xml.Serialization.XmlElement("LSI")]
        public int nLastScanId;
        /// <summary>
        /// 1 when the photo organizer's wizard scans the whole computer, 0 for the chosen paths.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ISS")]
        public int IsSystemScan;

        public cBackupData ()
        {
            // XmlSerializer runs this constructor before reading, so a stored SMT element replaces
            // this starting value and files without it keep it.
            SmartSelection = 478;
        }

        /// <summary>
        /// Empties the path lists once a scan has taken them.
        /// </summary>
        public void Clear ()
        {
            // Null-conditional calls skip lists that were never assigned; personal folders, drive
            // lists and totals are left untouched.
            lsCustomIncludedDirectory?.Clear ();
            lsCustomExcludedDirectory?.Clear ();
            lsCustomIncludedFile?.Clear ();
            lsCustomExcludedFile?.Clear ();
        }
    }
    /// <summary>
    /// One drive's figures, tagged with nSmartType; with no XML attributes its properties are
    /// written under their own names.
    /// </summary>
    [Serializable]
    public class cDriveFileDetails
    {
        public int nSmartType { get; set; }
        public string Drive { get; set; }
        public long FileCount { get; set; }
        public long FileSize { get; set; }
        public long SelectedFileSize { get; set; }
    }
}
