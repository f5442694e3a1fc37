/*
 * Carries one scan progress report: the drive name, the folder-to-files map, the progress type, a
 * file path and an error code.
 */
using System;
using System.Collections.Generic;

namespace PhotoOrganizer
{
    [Serializable]
    public class stScanProgress
    {

        public string                                   sDriveName;
        public Dictionary<string, cDirectoryFileItem>   DtAllFileItem;
        public eScanProgressType                        oProgressType;
        public string                                   FilePath;
        public eErrorCodes                              oErrorCode;


        public stScanProgress()
        {
            // The error code starts as SUCCESS until set.
            oErrorCode = eErrorCodes.SUCCESS;
        }
    }

}
