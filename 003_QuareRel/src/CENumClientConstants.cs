namespace QuareRel.Engine
{
    /// <summary>
    /// File system and device names FileFunctions compares drives against
    /// (DriveInfo.DriveFormat, and the QueryDosDevice names such as \Device\CdRom0).
    /// </summary>
    public static class CENumClientConstants
    {
        public const string FILE_SYSTEM_TYPE_NTFS = "NTFS";
        public const string FILE_SYSTEM_TYPE_FAT = "FAT";
        public const string DEVICE_TYPE_CDROM = @"\Device\CdRom";
        public const string DEVICE_TYPE_FLOPPY = @"\Device\Floppy";
    }
}
