namespace System.Windows.Forms
{
    /// <summary>
    /// Which checked paths of the tri-state tree a query looks at: the included ones, or
    /// included and excluded both.
    /// </summary>
    public enum eListType
    {
        Both = 0,
        IncludeDirFile
    }

    /// <summary>
    /// What a selection list is asked for; for a backup only paths that exist are kept.
    /// </summary>
    public enum eRequestType
    {
        Backup = 0
    }
}
