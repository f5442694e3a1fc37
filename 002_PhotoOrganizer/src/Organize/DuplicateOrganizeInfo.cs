/*
 * Describes one file in a duplicate group: its path, EXIF id, size, backup status and a flag
 * excluding it, false by default.
 */
namespace PhotoOrganizer.Organize
{
    public class DuplicateOrganizeInfo
    {
        public string DupOrginalPath;
        public int DupExifId;
        public bool excludOrganize = false;
        public cEnums.BackupStatus ItemBackStatus;
        public long FileSize;
    }
}
