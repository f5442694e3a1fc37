namespace PhotoOrganizer
{
    /// <summary>
    /// Values are not contiguous; XP is 4 and Win10 is 10, so casts from int must use these exact
    /// numbers.
    /// </summary>
    public enum eOS : int
    {
        other = 0,
        XP = 4,
        XP64 = 5,
        Vista = 6,
        Win7 = 7,
        Win8 = 8,
        Win10 = 10
    }

    public enum eFuncRetVal
    {
        /// <summary>
        /// SUCCESS is 0, so a default-initialized result reads as success.
        /// </summary>
        SUCCESS = 0,
        FAIL = 1,
        OTHER = 2,
        FILE_NOT_FOUND = 3,
        CANCEL = 4,
        DEST_DIR_NOT_EXIST = 5,
        NEED_PERMISSION_TO_WRITE = 6,
        DISK_FULL_WHILE_COPY = 7,
        INVALID_INPUT = 8,
        THREAD_QUEUED = 9,
        PARTIAL_SUCCESS = 10,
    }

    public enum csViewNodeInfo : int
    {
        AllPhotos = 0,
        Moments = 1,
        LastImport = 2,
        Favorites = 3,
    }

    /// <summary>
    /// Flags of kernel32 SetErrorMode (the SEM_ values).
    /// </summary>
    [System.Flags]
    public enum ErrorModes : uint
    {
        SystemDefault = 0x0,
        FailCriticalErrors = 0x0001,
        NoGpFaultErrorBox = 0x0002,
        NoOpenFileErrorBox = 0x8000
    }

    /// <summary>
    /// Named events another process can see; the member name is the event name.
    /// </summary>
    public enum eEvents
    {
        PO_RBACKUP_ACTIVE = 0,
        PO_RRESTORE_ACTIVE = 1
    }
}
