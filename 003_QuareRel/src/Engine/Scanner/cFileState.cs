namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Backup states of a scanned file (cFileItem.Status), as the backup's own status codes
    /// (eBackupStatus) that the same field holds.
    /// </summary>
    public class cFileState
    {
        public enum eFileState : short
        {
            Backup = QuareRel.Engine.Backup.eBackupStatus.BACKUP_COMPLETED,
            Backup2 = QuareRel.Engine.Backup.eBackupStatus.BACKUP_COMPLETED_MODIFY_FILE,
            MarkedToDelete = QuareRel.Engine.Backup.eBackupStatus.DELETE_FILE
        }
    }
}
