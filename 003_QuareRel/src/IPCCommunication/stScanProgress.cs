/*
 * A serializable record of one scan progress report, holding the drive name, a string-keyed map of
 * file items, the progress type, upload details, an error code and a file path.
 */
using System;
using System.Collections.Generic;
using QuareRel.Engine.Scanner;
using static QuareRel.RightBackupClient.cEnums;

namespace IPCCommunication
{
    #region classes
    [Serializable]
    public class stScanProgress
    {
        public string sDriveName;
        public Dictionary<string, cDirectoryFileItem> DtAllFileItem;
        public eScanProgressType oProgressType;
        public cUploadInfo oUploadInfo;
        public eErrorCodes oErrorCode;
        public string FilePath;
        public stScanProgress()
        {
            // A new report starts as a success, so a producer has to set the error code explicitly
            // to report a failure.
            oErrorCode = eErrorCodes.SUCCESS;
        }

    }

    #endregion

}
