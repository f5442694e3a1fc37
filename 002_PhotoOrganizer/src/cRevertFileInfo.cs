using System;
using System.Linq;

namespace PhotoOrganizer
{
    /// <summary>
    /// cRevertFileInfo holds the information of a processed file used to revert it.
    /// </summary>
    public class cRevertFileInfo
    {
        /// <summary>
        /// What the revert did with the file, kept in Status and written to the RevertLog.
        /// </summary>
        public enum FILE_REVERT_STATUS
        {
            COPIED = 1,
            ALREADY_EXISTS = 2
        }

        /// <summary>
        /// Gets or sets the log date of revert
        /// </summary>
        public DateTime LogDate { get; set; }

        /// <summary>
        /// Gets or sets source path : from where the images originally came from.
        /// </summary>
        public string SourceLocation { get; set; }

        /// <summary>
        /// Gets or sets destination path.
        /// </summary>
        public string DestinationLocation { get; set; }

        /// <summary>
        /// Gets or sets the update status.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the file key.
        /// </summary>
        public int FileKey { get; set; }

        /// <summary>
        /// Gets or sets the scan id.
        /// </summary>
        public int ScanId { get; set; }

        /// <summary>
        /// Gets or sets the file name 
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the value for the file size.
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the boolean value, which determines if the entity is duplicate.
        /// </summary>
        public bool isDuplicate { get; set; }
    }
}
