using System;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
    /// <summary>
    /// A single file record; short XML element names keep the serialized lists compact.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = @"FI")]
    public partial class cFileItem
    {
        [XmlElement(@"FN")]
        public string FileName
        {
            get;
            set;
        }

        [XmlElement(@"FZ")]
        public long FileSize
        {
            get;
            set;
        }
        
        [XmlElement(@"FE")]
        public string FileExt
        {
            get;
            set;
        }

        [XmlElement(@"CT")]
        public DateTime CreationTime
        {
            get;
            set;
        }

        [XmlElement(@"LT")]
        public DateTime LastWriteTime
        {
            get;
            set;
        }

        /// <summary>
        /// This has its own element name, distinct from FileExt, so each property maps to a separate XML
        /// element name.
        /// </summary>
        [XmlElement(@"FP")]
        public string FullPath
        {
            get;
            set;
        }

        /// <summary>
        /// The full path in lower case, as the scan stores paths in the database; the result views
        /// key the EXIF lookup by it.
        /// </summary>
        [XmlIgnore]
        public string FileNameLowered
        {
            get { return FullPath == null ? null : FullPath.ToLower(); }
        }
    }
} //namespace PhotoOrganizer
