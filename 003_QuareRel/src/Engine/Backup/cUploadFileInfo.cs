/*
 * Groups one file's upload data into public fields with no methods, so each value stays at its
 * type's default until outside code assigns it.
 */
using System.Data.SQLite;
using static QuareRel.RightBackupClient.cEnums;

namespace QuareRel.Engine.Backup
{
    public class cUploadFileInfo
    {
        public int nFileId;
        public string sFilePath;
        public string sFilePathToUpload;
        public eUploadFileStaus UploadFileStaus;
        public string sFileHash;
        public long nFileSize;
        public bool bUploadSucess;

        /// <summary>
        /// The only auto-property here; the other members are plain fields, which matters to code
        /// that reflects over fields or passes members by ref.
        /// </summary>
        public uint MPUUploadId {
            get;
            set;
        }

        public bool IsCompleteFile;
        public bool ExistingRecord;
        public eErrorCodes oServerRetVal;
        public int SmartType;
        public int DirSmartType;
        public long FilePathHash;
    }
}
