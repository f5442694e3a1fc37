using System;
using QuareRel.RightBackupClient;

namespace IPCCommunication
{
    /// <summary>
    /// Restore choice built from one backed-up file: the original copy, selected, with no deltas yet.
    /// </summary>
    public partial class cFileAndDeltaDetail
    {
        public string m_filePathLocalSystem;
        public cFileAndDeltaDetail(cFileDetail oFile) : this()
        {
            oFileDetail = oFile;
            Selected = true;
            bIsOriginalFileSelectedToRestore = true;
        }
    }

    /// <summary>
    /// Path hash of the directory and whether the user included or excluded it (cClientEnum.e_RestoreActionTypes).
    /// </summary>
    public partial class cPathAndDirId
    {
        public long? phs;
        public int restoreaction;
    }
}
