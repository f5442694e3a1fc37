namespace PhotoOrganizer
{
    /// <summary>
    /// Discount offered with a purchase link; None adds none.
    /// </summary>
    public enum eDiscountOffers
    {
        None = 0
    }

    /// <summary>
    /// Which button a purchase link was opened from; None names none.
    /// </summary>
    public enum eUTM_BTN_TYPE
    {
        None = 0
    }

    /// <summary>
    /// How the user came into the application.
    /// </summary>
    public enum eUserEntryType
    {
        None = 0
    }

    /// <summary>
    /// The work a progress window shows.
    /// </summary>
    public enum ProgressType
    {
        Scan = 0,
        ScanDuplicates,
        AllPhotos,
        Moments,
        Favorite,
        LastRecords,
        Clean
    }

    /// <summary>
    /// Part of the program a logged exception comes from; UC is a user control.
    /// </summary>
    public enum ExceptionType
    {
        UC = 0
    }
}
