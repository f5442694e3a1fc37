namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Backup states of a scanned file (cFileItem.Status). They follow the FILE_NEW (0) and
    /// FILE_DELETED (1) values of cEnums.FILESTATUS that the scanner writes to the same field.
    /// </summary>
    public class cFileState
    {
        public enum eFileState : short
        {
            Backup = 2,
            Backup2 = 3,
            MarkedToDelete = 4
        }
    }
}
