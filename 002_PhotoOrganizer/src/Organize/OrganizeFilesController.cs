/*
 * Declares four serializable classes of public fields for organizing and reverting files: file
 * position and paths, a rename choice, and an alternate path with a source drive; they have no
 * methods, so callers set and read every field.
 */
using System;
using System.Data;
using System.Management;
using System.Windows.Forms;

namespace PhotoOrganizer.Organize
{
    [Serializable]
    public class stOrganizeProgress
    {
        public string sOriginalPath;
        public string sDestinationPath;
        /// <summary>
        /// Nothing here keeps FileNumber within TotalCount.
        /// </summary>
        public int FileNumber;
        public int TotalCount;
        public DataTable dTable;
        public string Orientation;
    }
    [Serializable]
    public class stRevertingProgress
    {
        public string sOriginalPath;
        public string sDestinationPath;
        public int FileNumber;
        public int TotalCount;
        public bool IsDeletingPhotos;
    }
    [Serializable]
    public class stConfirmRenameOrganize
    {
        /// <summary>
        /// These flags are separate fields, so nothing stops both being true.
        /// </summary>
        public bool bRenameAllFiles;
        public bool bDoNotRenameAllFiles;
        public bool bRenameFile;
        public string sCurrentFileName;
        public string sNewFileName;
    }
    [Serializable]
    public class stRevertAlternatePath
    {
        public string sAlternatePath;
        public string sSourceDrive;
        public bool bSkipDrive;
    }
}
