using static QuareRel.RightBackupClient.cEnums;

namespace QuareRel.Engine.Backup
{
    /// <summary>
    /// Status codes are stored and compared as plain numbers, so values must not be renumbered.
    /// They are not contiguous: 3 and 21 are unused, 20 sits between 14 and 15, and 214 stands
    /// apart.
    /// </summary>
    public class eBackupStatus
    {
        // when the file is not being uploaded to backup location
        public const short ADD_FRESH_FILE = 1;

        // when the file is being uploaded to backup location
        public const short ADD_NEW_FILE = 2;

        public const short RENAME_FILE = 4;

        public const short DELETE_FILE = 5;

        public const short DELETE_FILE_COMPLETED = 6;

        public const short BACKUP_RUNNING = 7;

        public const short BACKUP_COMPLETED = 8;

        public const short BACKUP_COMPLETED_MODIFY_FILE = 9;

        public const short BACKUP_FAILED = 10;

        public const short BACKUP_PAUSED = 11;

        public const short BACKUP_CANCELLED = 12;

        public const short MORE_SIZE_FILE = 13;

        public const short BACKUP_FAILED_FILE_OPEN = 14;

        public const short BACKUP_FAILED_FILE_MODIFIED = 20;

        public const short BACKUP_FAILED_FILE_NOT_FOUND = 15;

        public const short BACKUP_COMMIT_FAILED = 16;

        public const short CLIENT_FILE_ACCESS_DENIED = 17;

        public const short CLIENT_DIRECTORY_ACCESS_DENIED = 18;

        public const short CLIENT_DIRECTORY_NOT_FOUND = 19;

        public const short CLIENT_FILE_SHARING_VIOLATION = 22;

        public const short BACKUP_SKIPPED_SYSTEM_EXLUSION = 23;


        public const short ORGINAL_FILE_NOT_FOUND = 214;

        /// <summary>
        /// Check if a file is allowed to list in backup summary for Website.
        /// </summary>
        public static bool IsFileAllowedToList(int nFlag)
        {
            // Hides deletions and files skipped on the client. CLIENT_DIRECTORY_ACCESS_DENIED and
            // CLIENT_DIRECTORY_NOT_FOUND still pass.
            return nFlag != DELETE_FILE && nFlag != DELETE_FILE_COMPLETED && nFlag != CLIENT_FILE_ACCESS_DENIED && nFlag != CLIENT_FILE_SHARING_VIOLATION && nFlag != BACKUP_SKIPPED_SYSTEM_EXLUSION;
        }

        /// <summary>
        /// Check if we can talley this file 
        /// here if the size of the allowed file is greater that configered,
        /// we won't upload, but we will add it to our records where we
        /// can tell the user that this file wasn't uploaded.
        /// so we have just checkd that file size and if not then we won't 
        /// upload it
        /// </summary>
        public static bool IsFileFlagForSizeAllowedToUpload(int nFlag)
        {
            // Only MORE_SIZE_FILE blocks; every other code passes, including failures.
            return nFlag != MORE_SIZE_FILE;
        }

        /// <summary>
        /// We can upload the following file list.
        /// </summary>
        public static bool CanWeMarkFileUploaded(int nFlag)
        {
            // Excludes the same five codes as IsFileAllowedToList. Any other code, failures
            // included, passes.
            return  nFlag != DELETE_FILE && nFlag != DELETE_FILE_COMPLETED && nFlag != CLIENT_FILE_ACCESS_DENIED && nFlag !=CLIENT_FILE_SHARING_VIOLATION && nFlag != BACKUP_SKIPPED_SYSTEM_EXLUSION;
               
        }

        public static string GetVariableName( short val)
        {
            // The name comes from eErrorCodes, not this class. A value with no matching member
            // gives its digits, so 3 yields "3".
            return  ( (eErrorCodes) val ).ToString();
        }
    }
}
