using System;
using System.IO;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
    /// <summary>
    /// What the result's details view shows of a file (none of it is written to the XML lists).
    /// </summary>
    public partial class cFileItem
    {
        /// <summary>How many album files hold this file (counted when the details are read).</summary>
        [XmlIgnore]
        public int AlbumImagesCount { get; set; }

        [XmlIgnore]
        public string fileNamewithoutExtension { get { return Path.GetFileNameWithoutExtension(FileName ?? ""); } }

        [XmlIgnore]
        public string Extension { get { return FileExt; } }

        /// <summary>When the photo was made: the file's creation time.</summary>
        [XmlIgnore]
        public DateTime imageDateTime { get { return CreationTime; } }

        /// <summary>Play length in seconds of a video (0 for a photo).</summary>
        [XmlIgnore]
        public long runLength { get; set; }

        /// <summary>The file's folder below the scanned folder it was found in.</summary>
        [XmlIgnore]
        public string DirectoryWithoutMainPath { get; set; }

        /// <summary>Whether the file is kept safe (protected): "Yes" or empty.</summary>
        [XmlIgnore]
        public string keepSafe { get; set; }

        /// <summary>Path of a video's preview picture (empty for a photo).</summary>
        [XmlIgnore]
        public string vttImagePath { get; set; }
    }
}
