namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// The backup state kept in cFileItem.Status.
    /// </summary>
    public static class cFileState
    {
        public enum eFileState : short
        {
            Backup = 1,
            // Selected again by a custom scan, so it is backed up again.
            Backup2 = 2,
            // Gone from disk; removed from the backup data.
            MarkedToDelete = 3
        }
    }
}
