/*
 * Records one snapshot of a file's backup state, saved as XML under short element names. The
 * copying constructor takes a cFileItem's Current* values and stamps the local time. The
 * ShouldSerialize methods, which XmlSerializer calls by name, leave out negative sizes and unset
 * timestamps.
 */
using System;
using System.Xml.Serialization;

namespace QuareRel.Engine.Scanner
{
    [Serializable]
    [XmlType("DI")]
    public class cDeltaItem
    {
        [XmlElement("FZ")]
        public long FileSize { get; set; }
        [XmlElement("FH")]
        public string FileHash { get; set; }
        [XmlElement("DFZ")]
        public long DeltaFileSize { get; set; }
        [XmlElement("CFH")]
        public string DeltaFileHash { get; set; }
        [XmlElement("TSA")]
        public DateTime TimeStampAdded { get; set; }
        [XmlElement("ICF")]
        public bool IsCompleteFile { get; set; }

        public cDeltaItem()
        {
        }

        /// <summary>
        /// Most of the source fields are XmlIgnore on cFileItem, so this copy is how their values
        /// get written out inside its Delta list.
        /// </summary>
        public cDeltaItem(cFileItem obj)
        {
            this.FileSize = obj.CurrentFileSize;
            this.FileHash = obj.CurrentFileHash;
            this.DeltaFileSize = obj.CurrentDeltaFileSize;
            this.DeltaFileHash = obj.CurrentDeltaFileHash;
            this.TimeStampAdded = DateTime.Now;
            this.IsCompleteFile = obj.IsCompleteFile;
        }

        /// <summary>
        /// Zero is still written; only negative sizes such as -1 are left out.
        /// </summary>
        public bool ShouldSerializeFileSize()
        {
            return FileSize > -1;
        }
        public bool ShouldSerializeFileHash()
        {
            return !string.IsNullOrEmpty(FileHash);
        }
        public bool ShouldSerializeDeltaFileSize()
        {
            return (DeltaFileSize > -1);
        }
        public bool ShouldSerializeUploadFileHash()
        {
            return !string.IsNullOrEmpty(DeltaFileHash);
        }
        public bool ShouldSerializeTimeStampAdded()
        {
            return TimeStampAdded != DateTime.MinValue;
        }
    }


}
