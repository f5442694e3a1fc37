namespace PhotoOrganizer
{
    /// <summary>
    /// Parts of the names under which the album dialog logs its exceptions
    /// ("frmCreateAlbum - btnOk").
    /// </summary>
    public static class PhotoOrganizerContants
    {
        public const string EXCEPTION_CONTROLNAME = "frmCreateAlbum";
        public const string EXCEPTION_HYPHEN = " - ";
        public const string EXCEPTION_CONTROLNAME_btnCancel = "btnCancel";
        public const string EXCEPTION_CONTROLNAME_btnOk = "btnOk";
        public const string EXCEPTION_CONTROLNAME_txt_album_name_keyup = "txt_album_name_KeyUp";
    }
}
