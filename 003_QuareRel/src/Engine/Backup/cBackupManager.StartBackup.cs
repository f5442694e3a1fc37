/*
 * Two overloads of StartBackup on the partial cBackupManager class both forward their arguments to
 * StartBackupWithFixedNumberOfFilesBlock and return its error code unchanged, and the shorter
 * overload supplies the count-related arguments itself.
 */
using System.Collections.Generic;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
using QuareRel.Engine.DataParser;
using System.Data.SqlClient;
using QuareRel.Engine.Backup;
using System.Security.Cryptography;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using System.Diagnostics.Eventing.Reader;
using QuareRel;
using QuareRel.Engine.Backup;


namespace QuareRel.Engine.Backup
{
    public partial class cBackupManager
    {
        public cEnums.eErrorCodes StartBackup(cBackupData customBackupData, Dictionary<string, cClientEnum.eSmartOptions> smartOptionsPlusDrive, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, cClientEnum.SCAN_BACKUP_TYPE scanBackupTypeInput)
        {
            bool bDummy = false;
            // The ref parameter needs an assignable variable, and whatever value the delegated
            // call writes into Dummy is dropped when this method returns.
            long Dummy = 0;
            // Both flags are passed as false, so this overload never asks for the count-only
            // behaviour.
            return StartBackupWithFixedNumberOfFilesBlock(customBackupData, smartOptionsPlusDrive, scanBackupType, scanBackupTypeInput, bDummy, ref Dummy, false);
        }

        /// <summary>
        /// This overload hands the count flags to the caller, and nCustomFileCount receives
        /// whatever value the delegated call assigns to it.
        /// </summary>
        public cEnums.eErrorCodes StartBackup(cBackupData customBackupData, Dictionary<string, cClientEnum.eSmartOptions> smartOptionsPlusDrive, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, cClientEnum.SCAN_BACKUP_TYPE scanBackupTypeInput, bool bReturnCustomFileCountWithSkippedSelectedSmartFiles, 
    ref long nCustomFileCount, bool bReturnCountOnly)
        {
            return StartBackupWithFixedNumberOfFilesBlock(customBackupData, smartOptionsPlusDrive, scanBackupType, scanBackupTypeInput, bReturnCustomFileCountWithSkippedSelectedSmartFiles, ref nCustomFileCount, bReturnCountOnly);
        }


    }
}
