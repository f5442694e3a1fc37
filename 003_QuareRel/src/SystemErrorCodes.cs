using System;

namespace QuareRel
{
    /// <summary>
    /// The Win32 system error codes (GetLastWin32Error, Win32Exception.NativeErrorCode) that the
    /// file functions tell apart; the values are Windows' own.
    /// </summary>
    public enum SystemErrorCodes : int
    {
        ERROR_FILE_NOT_FOUND = 2,
        ERROR_PATH_NOT_FOUND = 3,
        ERROR_ACCESS_DENIED = 5,
        ERROR_SHARING_VIOLATION = 32
    }

    /// <summary>
    /// The dwFlags of kernel32's FormatMessage; the values are Windows' own.
    /// </summary>
    [Flags]
    public enum FormatMessageFlags : uint
    {
        FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100,
        FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200,
        FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000
    }
}
