using System;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
    /// <summary>
    /// A single file record; short XML element names keep the serialized lists compact.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = @"FI")]
    public class cFileItem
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
        /// This shares the element name FE with FileExt, so the two properties map to the same XML
        /// element name.
        /// </summary>
        [XmlElement(@"FE")]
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

        // The columns of the result view's details list.
        [XmlIgnore]
        public string fileNamewithoutExtension { get { return System.IO.Path.GetFileNameWithoutExtension(FileName); } }

        [XmlIgnore]
        public string Extension { get { return FileExt; } }

        [XmlIgnore]
        public DateTime imageDateTime { get { return LastWriteTime; } }

        /// <summary>
        /// The file's folder without its drive or root, e.g. "photos9" for c:\photos9.jpg.
        /// </summary>
        [XmlIgnore]
        public string DirectoryWithoutMainPath
        {
            get
            {
                string sDir = System.IO.Path.GetDirectoryName(FullPath) ?? string.Empty;
                return sDir.Substring(System.IO.Path.GetPathRoot(sDir).Length);
            }
        }

        /// <summary>
        /// How many of the albums' files exist; the details view counts them up.
        /// </summary>
        [XmlIgnore]
        public int AlbumImagesCount { get; set; }

        // Details of a video (its length, kept-safe mark and thumbnail track); a photo leaves them empty.
        [XmlIgnore]
        public long runLength { get; set; }

        [XmlIgnore]
        public string keepSafe { get; set; }

        [XmlIgnore]
        public string vttImagePath { get; set; }
    }
} //namespace PhotoOrganizer
