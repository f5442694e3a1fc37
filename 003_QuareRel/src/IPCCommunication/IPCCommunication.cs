/*
 * Serializable data holders for progress snapshots, operation envelopes, login replies, restore
 * selections and upload statistics. They carry almost no behavior of their own. Constructors set
 * the few defaults that must differ from zero or null, and cPathAndDirId matches entries by
 * directory path alone. cUploadInfo's nine category count setters and nine category size setters
 * each add the assigned value into a running total. Lists, dictionaries and nested objects start
 * null unless a constructor sets them, so whoever builds a message must create them before filling
 * them, and [Serializable] marks every field, private ones included, for runtime serialization.
 */
using System;
using System.Collections.Generic;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;
namespace IPCCommunication
{
    /// <summary>
    /// Progress snapshot for a running operation; numeric counters start at 0 and flags at false,
    /// and the constructor sets only the three fields that need another starting value.
    /// </summary>
    [Serializable]
    public class stCompleteProgress
    {
        public string sCurrentFileName;
        public long TotalFiles;
        public long TotalSize;
        public long CurrentFileProgress;
        public long OverallProgress;
        /// <summary>
        /// TotalSize and TotalFileSize are separate fields, and nothing here keeps them in step.
        /// </summary>
        public long TotalFileSize;
        public eProgressType oProgressType;
        public cEnums.eErrorCodes oProgressError;
        public long FilesUploadedDownloaded;
        public bool bUpdateProgress;
        /// <summary>
        /// Kept alongside oProgressType; setting one does not update the other.
        /// </summary>
        public eProgressTypeInternal progressDetailed;
        public long nFilesSkipped;
        public uint nSummaryId;
        public uint nSystemFilesSkipped;
        public uint MPUUploadId;
        public int nLastScanId;
        /// <summary>
        /// sCurrentFileName starts empty rather than null so readers can use it without a null
        /// check, oProgressType starts at ProgressAnalyze, and nLastScanId starts at -1 so an unset
        /// value can be told apart from 0.
        /// </summary>
        public stCompleteProgress()
        {
            sCurrentFileName = string.Empty;
            oProgressType = eProgressType.ProgressAnalyze;
            nLastScanId = -1;
        }
    }
    /// <summary>
    /// Untyped envelope pairing an action type with an object payload and a return code. A receiver
    /// has to cast objData back to whatever type the sender stored for that action; an explicit
    /// cast to the wrong type throws InvalidCastException, and the payload must itself be
    /// serializable for the envelope to serialize.
    /// </summary>
    [Serializable]
    public class stOperation
    {
        private eActionType m_ActionType;
        public eActionType oActionType
        {
            get
            {
                return m_ActionType;
            }
            set
            {
                m_ActionType = value;
            }
        }
        private object m_Data;
        public object objData
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }
        private cEnums.eErrorCodes m_ReturnCode;
        public cEnums.eErrorCodes oReturnCode
        {
            get
            {
                return m_ReturnCode;
            }
            set
            {
                m_ReturnCode = value;
            }
        }
    }
    /// <summary>
    /// Typed form of the same envelope: Toutput fixes the payload's type at compile time, so no
    /// cast is needed on receipt, and the error code is named ErrorCode here rather than
    /// oReturnCode. A cOperation&lt;T&gt; and an stOperation are unrelated types, so one cannot be
    /// read back as the other.
    /// </summary>
    [Serializable]
    public class cOperation<Toutput>
    {
        private eActionType m_ActionType;
        public eActionType oActionType
        {
            get
            {
                return m_ActionType;
            }
            set
            {
                m_ActionType = value;
            }
        }
        /// <summary>
        /// Defaults to default(Toutput): null for reference types, zero for numeric ones.
        /// </summary>
        private Toutput m_Data;
        public Toutput objData
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }
        private cEnums.eErrorCodes m_ErrorCode;
        public cEnums.eErrorCodes ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
            set
            {
                m_ErrorCode = value;
            }
        }
    }
    [Serializable]
    public class stFileDeltaInfo
    {
        public int UserMachineId;
        public int UserFileId;
    }
    /// <summary>
    /// Login reply; Name and EmailId are null until set, and oErrorCode holds the enum's zero value
    /// if never assigned.
    /// </summary>
    [Serializable]
    public class stUserLoginInfoResponse
    {
        public string Name;
        public string EmailId;
        public cEnums.eErrorCodes oErrorCode;
    }
    [Serializable]
    public partial class cFileAndDeltaDetail
    {
        /// <summary>
        /// SelectedDeltaDateTime is nullable, so it can be left with no time at all; oFileDetail
        /// and DeltaFiles start null and must be assigned before use.
        /// </summary>
        public DateTime? SelectedDeltaDateTime;
        public bool Selected;
        public bool bIsOriginalFileSelectedToRestore;
        public cFileDetail oFileDetail;
        public List<cFileDetail> DeltaFiles;
        public string DirectoryPathFileBackedupFrom;
        /// <summary>
        /// Only the backup source path gets a default, the empty string, so it can be read without
        /// a null check.
        /// </summary>
        public cFileAndDeltaDetail()
        {
            DirectoryPathFileBackedupFrom = string.Empty;
        }
    }
    [Serializable]
    public partial class cPathAndDirId : IEquatable<cPathAndDirId>
    {
        /// <summary>
        /// The path is the only field Equals looks at; the constructor starts it as empty rather
        /// than null.
        /// </summary>
        public string sDirectoryPath;
        public int nDirId;
        public int nUserDirId;
        public int nLevel;
        public string dno;
        public cUserDir userDir;
        public bool bChecked;
        /// <summary>
        /// Equality is an ordinal, case-sensitive comparison of sDirectoryPath alone. Entries for
        /// "C:\Data" with nDirId 3 and 7 are equal, while "C:\Data" and "c:\data" are not, and two
        /// null paths also compare equal. Because the type implements IEquatable&lt;T&gt;,
        /// List&lt;cPathAndDirId&gt;.Contains, IndexOf and Remove match entries through this
        /// method.
        /// </summary>
        public bool Equals(cPathAndDirId other)
        {
            bool isEqual = false;
            try
            {
                if (this.sDirectoryPath == other.sDirectoryPath)
                    isEqual = true;
            }
            catch (Exception e)
            {
                // Any exception, such as the NullReferenceException raised when other is null, is
                // logged and the method falls through to return false.
                cGlobalSettings.oLogger.WriteLog(e.Message, false);
            }
            return isEqual;
        }
        /// <summary>
        /// Ids and level start at -1 and strings at empty, so a fresh entry can be told apart from
        /// one given id 0; userDir stays null and bChecked false.
        /// </summary>
        public cPathAndDirId()
        {
            sDirectoryPath = string.Empty;
            nDirId = -1;
            nUserDirId = -1;
            nLevel = -1;
            dno = string.Empty;
        }
    }
    /// <summary>
    /// Restore request naming the machine, option and type, destination folder, chosen files and
    /// included or excluded directories. The constructor sets only TopNodeText, so both
    /// dictionaries and all three lists stay null until the caller creates them.
    /// </summary>
    [Serializable]
    public class stCustomRestoreData
    {
        /// <summary>
        /// UserMachineId and CurrentMachine are stored independently; setting one does not update
        /// the other.
        /// </summary>
        public int UserMachineId;
        public cClientEnum.RestoreOptions restoreOption;
        public string RestoreFolderPath;
        public long nFilesCount;
        /// <summary>
        /// Keys are compared with the dictionary's default ordinal, case-sensitive string comparer,
        /// so keys differing only in case are separate entries; oExcludeFilesList below has the
        /// same shape.
        /// </summary>
        public Dictionary<string, List<cFileAndDeltaDetail>> RestoreFiles;
        public List<cPathAndDirId> oIncludedDirectoryList;
        public List<cPathAndDirId> oExcludedDirectoryList;
        public Dictionary<string, List<cFileAndDeltaDetail>> oExcludeFilesList;
        public List<int> SmartSelectionSettings;
        public string CurrentDesktopPath;
        public long RestoreDateTime;
        public string TopNodeText;
        public cClientEnum.RESTORE_TYPE oRestoreType;
        private cUserMachines m_CurrentMachine;
        public cUserMachines CurrentMachine
        {
            get
            {
                return m_CurrentMachine;
            }
            set
            {
                m_CurrentMachine = value;
            }
        }
        public stCustomRestoreData()
        {
            TopNodeText = string.Empty;
        }
    }//stCustomRestoreData
    /// <summary>
    /// Upload statistics for nine file categories, each with a size and a count in three forms:
    /// plain, Selected*, and Selected*WithBackedUpData. Only the plain category setters have a side
    /// effect: each adds the assigned value into m_TotalFilesSize or m_TotalCount. Every Selected*
    /// setter only stores its value.
    /// </summary>
    [Serializable]
    public class cUploadInfo
    {
        /// <summary>
        /// Sum built up by the nine category size setters; TotalFilesSize reads it and can also
        /// overwrite it.
        /// </summary>
        private long m_TotalFilesSize;
        private long m_DesktopSize;
        private long m_DocumentsSize;
        private long m_VideoSize;
        private long m_EbookSize;
        private long m_PictueSize;
        private long m_MusicSize;
        private long m_BrowserDataSize;
        private long m_FinancialSize;
        private long m_OtherSize;
        private long m_SelectedDesktopSize;
        private long m_SelectedDocumentsSize;
        private long m_SelectedVideoSize;
        private long m_SelectedEbookSize;
        private long m_SelectedPictueSize;
        private long m_SelectedMusicSize;
        private long m_SelectedBrowserDataSize;
        private long m_SelectedFinancialSize;
        private long m_SelectedOtherSize;
        private long m_SelectedDesktopCount;
        private long m_SelectedDocumentsCount;
        private long m_SelectedVideoCount;
        private long m_SelectedEbookCount;
        private long m_SelectedPictueCount;
        private long m_SelectedMusicCount;
        private long m_SelectedBrowserDataCount;
        private long m_SelectedFinancialCount;
        private long m_SelectedOtherCount;
        private long m_SelectedDesktopSizeWithBackedUpData;
        private long m_SelectedDocumentsSizeWithBackedUpData;
        private long m_SelectedVideoSizeWithBackedUpData;
        private long m_SelectedEbookSizeWithBackedUpData;
        private long m_SelectedPictueSizeWithBackedUpData;
        private long m_SelectedMusicSizeWithBackedUpData;
        private long m_SelectedBrowserDataSizeWithBackedUpData;
        private long m_SelectedFinancialSizeWithBackedUpData;
        private long m_SelectedOtherSizeWithBackedUpData;
        private long m_SelectedDesktopCountWithBackedUpData;
        private long m_SelectedDocumentsCountWithBackedUpData;
        private long m_SelectedVideoCountWithBackedUpData;
        private long m_SelectedEbookCountWithBackedUpData;
        private long m_SelectedPictueCountWithBackedUpData;
        private long m_SelectedMusicCountWithBackedUpData;
        private long m_SelectedBrowserDataCountWithBackedUpData;
        private long m_SelectedFinancialCountWithBackedUpData;
        private long m_SelectedOtherCountWithBackedUpData;
        /// <summary>
        /// Sum built up by the nine category count setters; unlike m_TotalFilesSize it has no
        /// property of its own.
        /// </summary>
        private long m_TotalCount;
        private List<cDriveFileDetails> m_DesktopSubItems;

        /// <summary>
        /// From here down to DesktopSubItems the properties are plain storage; assigning them never
        /// changes m_TotalFilesSize or m_TotalCount.
        /// </summary>
        public long SelectedDesktopSize
        {
            get
            {
                return m_SelectedDesktopSize;
            }
            set
            {
                m_SelectedDesktopSize = value;
            }
        }

        public long SelectedDocumentsSize
        {
            get
            {
                return m_SelectedDocumentsSize;
            }
            set
            {
                m_SelectedDocumentsSize = value;
            }
        }

        public long SelectedVideoSize
        {
            get
            {
                return m_SelectedVideoSize;
            }
            set
            {
                m_SelectedVideoSize = value;
            }
        }

        public long SelectedEbookSize
        {
            get
            {
                return m_SelectedEbookSize;
            }
            set
            {
                m_SelectedEbookSize = value;
            }
        }

        public long SelectedPictueSize
        {
            get
            {
                return m_SelectedPictueSize;
            }
            set
            {
                m_SelectedPictueSize = value;
            }
        }

        public long SelectedMusicSize
        {
            get
            {
                return m_SelectedMusicSize;
            }
            set
            {
                m_SelectedMusicSize = value;
            }
        }

        public long SelectedBrowserDataSize
        {
            get
            {
                return m_SelectedBrowserDataSize;
            }
            set
            {
                m_SelectedBrowserDataSize = value;
            }
        }

        public long SelectedFinancialSize
        {
            get
            {
                return m_SelectedFinancialSize;
            }
            set
            {
                m_SelectedFinancialSize = value;
            }
        }
        public long SelectedOtherSize
        {
            get
            {
                return m_SelectedOtherSize;
            }
            set
            {
                m_SelectedOtherSize = value;
            }
        }

        public long SelectedDesktopCount
        {
            get
            {
                return m_SelectedDesktopCount;
            }
            set
            {
                m_SelectedDesktopCount = value;
            }
        }

        public long SelectedDocumentsCount
        {
            get
            {
                return m_SelectedDocumentsCount;
            }
            set
            {
                m_SelectedDocumentsCount = value;
            }
        }

        public long SelectedVideoCount
        {
            get
            {
                return m_SelectedVideoCount;
            }
            set
            {
                m_SelectedVideoCount = value;
            }
        }

        public long SelectedEbookCount
        {
            get
            {
                return m_SelectedEbookCount;
            }
            set
            {
                m_SelectedEbookCount = value;
            }
        }

        public long SelectedPictueCount
        {
            get
            {
                return m_SelectedPictueCount;
            }
            set
            {
                m_SelectedPictueCount = value;
            }
        }

        public long SelectedMusicCount
        {
            get
            {
                return m_SelectedMusicCount;
            }
            set
            {
                m_SelectedMusicCount = value;
            }
        }
        public long SelectedBrowserDataCount
        {
            get
            {
                return m_SelectedBrowserDataCount;
            }
            set
            {
                m_SelectedBrowserDataCount = value;
            }
        }

        public long SelectedFinancialCount
        {
            get
            {
                return m_SelectedFinancialCount;
            }
            set
            {
                m_SelectedFinancialCount = value;
            }
        }

        public long SelectedOtherCount
        {
            get
            {
                return m_SelectedOtherCount;
            }
            set
            {
                m_SelectedOtherCount = value;
            }
        }
        /// <summary>
        /// These WithBackedUpData values are kept apart from the plain Selected* values above, and
        /// nothing here derives one from the other.
        /// </summary>
        public long SelectedDesktopSizeWithBackedUpData
        {
            get
            {
                return m_SelectedDesktopSizeWithBackedUpData;
            }
            set
            {
                m_SelectedDesktopSizeWithBackedUpData = value;
            }
        }

        public long SelectedDocumentsSizeWithBackedUpData
        {
            get
            {
                return m_SelectedDocumentsSizeWithBackedUpData;
            }
            set
            {
                m_SelectedDocumentsSizeWithBackedUpData = value;
            }
        }

        public long SelectedVideoSizeWithBackedUpData
        {
            get
            {
                return m_SelectedVideoSizeWithBackedUpData;
            }
            set
            {
                m_SelectedVideoSizeWithBackedUpData = value;
            }
        }

        public long SelectedEbookSizeWithBackedUpData
        {
            get
            {
                return m_SelectedEbookSizeWithBackedUpData;
            }
            set
            {
                m_SelectedEbookSizeWithBackedUpData = value;
            }
        }

        public long SelectedPictueSizeWithBackedUpData
        {
            get
            {
                return m_SelectedPictueSizeWithBackedUpData;
            }
            set
            {
                m_SelectedPictueSizeWithBackedUpData = value;
            }
        }

        public long SelectedMusicSizeWithBackedUpData
        {
            get
            {
                return m_SelectedMusicSizeWithBackedUpData;
            }
            set
            {
                m_SelectedMusicSizeWithBackedUpData = value;
            }
        }

        public long SelectedBrowserDataSizeWithBackedUpData
        {
            get
            {
                return m_SelectedBrowserDataSizeWithBackedUpData;
            }
            set
            {
                m_SelectedBrowserDataSizeWithBackedUpData = value;
            }
        }

        public long SelectedFinancialSizeWithBackedUpData
        {
            get
            {
                return m_SelectedFinancialSizeWithBackedUpData;
            }
            set
            {
                m_SelectedFinancialSizeWithBackedUpData = value;
            }
        }
        public long SelectedOtherSizeWithBackedUpData
        {
            get
            {
                return m_SelectedOtherSizeWithBackedUpData;
            }
            set
            {
                m_SelectedOtherSizeWithBackedUpData = value;
            }
        }

        public long SelectedDesktopCountWithBackedUpData
        {
            get
            {
                return m_SelectedDesktopCountWithBackedUpData;
            }
            set
            {
                m_SelectedDesktopCountWithBackedUpData = value;
            }
        }

        public long SelectedDocumentsCountWithBackedUpData
        {
            get
            {
                return m_SelectedDocumentsCountWithBackedUpData;
            }
            set
            {
                m_SelectedDocumentsCountWithBackedUpData = value;
            }
        }

        public long SelectedVideoCountWithBackedUpData
        {
            get
            {
                return m_SelectedVideoCountWithBackedUpData;
            }
            set
            {
                m_SelectedVideoCountWithBackedUpData = value;
            }
        }

        public long SelectedEbookCountWithBackedUpData
        {
            get
            {
                return m_SelectedEbookCountWithBackedUpData;
            }
            set
            {
                m_SelectedEbookCountWithBackedUpData = value;
            }
        }

        public long SelectedPictueCountWithBackedUpData
        {
            get
            {
                return m_SelectedPictueCountWithBackedUpData;
            }
            set
            {
                m_SelectedPictueCountWithBackedUpData = value;
            }
        }

        public long SelectedMusicCountWithBackedUpData
        {
            get
            {
                return m_SelectedMusicCountWithBackedUpData;
            }
            set
            {
                m_SelectedMusicCountWithBackedUpData = value;
            }
        }
        public long SelectedBrowserDataCountWithBackedUpData
        {
            get
            {
                return m_SelectedBrowserDataCountWithBackedUpData;
            }
            set
            {
                m_SelectedBrowserDataCountWithBackedUpData = value;
            }
        }

        public long SelectedFinancialCountWithBackedUpData
        {
            get
            {
                return m_SelectedFinancialCountWithBackedUpData;
            }
            set
            {
                m_SelectedFinancialCountWithBackedUpData = value;
            }
        }

        public long SelectedOtherCountWithBackedUpData
        {
            get
            {
                return m_SelectedOtherCountWithBackedUpData;
            }
            set
            {
                m_SelectedOtherCountWithBackedUpData = value;
            }
        }

        public List<cDriveFileDetails> DesktopSubItems
        {
            get
            {
                return m_DesktopSubItems;
            }
            set
            {
                m_DesktopSubItems = value;
            }
        }
        private long m_DesktopCount;
        /// <summary>
        /// Each count setter adds the assigned value to m_TotalCount instead of replacing the
        /// category's earlier share, so the total matches the sum of the categories only when each
        /// is set once. For example, DesktopCount = 5 then DesktopCount = 7 leaves DesktopCount at
        /// 7 but has added 12 to m_TotalCount. Negative values are added as given.
        /// </summary>
        public long DesktopCount
        {
            get
            {
                return m_DesktopCount;
            }
            set
            {
                m_DesktopCount = value;
                m_TotalCount += m_DesktopCount;
            }
        }
        private long m_DocumentsCount;
        public long DocumentsCount
        {
            get
            {
                return m_DocumentsCount;
            }
            set
            {
                m_DocumentsCount = value;
                m_TotalCount += m_DocumentsCount;
                return;
            }
        }
        private long m_VideoCount;
        public long VideoCount
        {
            get
            {
                return m_VideoCount;
            }
            set
            {
                m_VideoCount = value;
                m_TotalCount += m_VideoCount;
            }
        }
        private long m_EbookCount;
        public long EbookCount
        {
            get
            {
                return m_EbookCount;
            }
            set
            {
                m_EbookCount = value;
                m_TotalCount += m_EbookCount;
            }
        }
        private long m_PictueCount;
        public long PictueCount
        {
            get
            {
                return m_PictueCount;
            }
            set
            {
                m_PictueCount = value;
                m_TotalCount += m_PictueCount;
            }
        }
        private long m_MusicCount;
        public long MusicCount
        {
            get
            {
                return m_MusicCount;
            }
            set
            {
                m_MusicCount = value;
                m_TotalCount += m_MusicCount;
            }
        }
        private long m_BrowserDataCount;
        public long BrowserDataCount
        {
            get
            {
                return m_BrowserDataCount;
            }
            set
            {
                m_BrowserDataCount = value;
                m_TotalCount += m_BrowserDataCount;
            }
        }
        private long m_FinancialCount;
        public long FinancialCount
        {
            get
            {
                return m_FinancialCount;
            }
            set
            {
                m_FinancialCount = value;
                m_TotalCount += m_FinancialCount;
            }
        }
        private long m_OtherCount;
        public long OtherCount
        {
            get
            {
                return m_OtherCount;
            }
            set
            {
                m_OtherCount = value;
                m_TotalCount += m_OtherCount;
            }
        }

        /// <summary>
        /// Assigning here replaces whatever the size setters have accumulated, and later size
        /// setters add on top, so order matters. TotalFilesSize = 0 followed by DesktopSize = 100
        /// and VideoSize = 50 gives 150, while the same sizes followed by TotalFilesSize = 0 gives
        /// 0.
        /// </summary>
        public long TotalFilesSize
        {
            get
            {
                return m_TotalFilesSize;
            }
            set
            {
                m_TotalFilesSize = value;
            }
        }
        /// <summary>
        /// The field is public as well as the property, and both read and write the same storage,
        /// so a write through either is seen by the other.
        /// </summary>
        public long m_ItemCount;
        public long ItemCount
        {
            get
            {
                return m_ItemCount;
            }
            set
            {
                m_ItemCount = value;
            }
        }
        /// <summary>
        /// Same pattern as m_ItemCount: the public field and the property share one value, which is
        /// null until set.
        /// </summary>
        public string m_ItemPath;
        public string ItemPath
        {
            get
            {
                return m_ItemPath;
            }
            set
            {
                m_ItemPath = value;
            }
        }
        /// <summary>
        /// Each size setter adds the assigned value to m_TotalFilesSize, so reassigning a category
        /// counts it again: DesktopSize = 100 twice raises the total by 200. In the default
        /// unchecked context, a sum past long.MaxValue wraps to a negative number without an
        /// exception.
        /// </summary>
        public long DesktopSize
        {
            get
            {
                return m_DesktopSize;
            }
            set
            {
                m_DesktopSize = value;
                m_TotalFilesSize += m_DesktopSize;
            }
        }
        public long DocumentsSize
        {
            get
            {
                return m_DocumentsSize;
            }
            set
            {
                m_DocumentsSize = value;
                m_TotalFilesSize += m_DocumentsSize;
            }
        }
        public long VideoSize
        {
            get
            {
                return m_VideoSize;
            }
            set
            {
                m_VideoSize = value;
                m_TotalFilesSize += m_VideoSize;
            }
        }
        public long PictueSize
        {
            get
            {
                return m_PictueSize;
            }
            set
            {
                m_PictueSize = value;
                m_TotalFilesSize += m_PictueSize;
            }
        }
        public long MusicSize
        {
            get
            {
                return m_MusicSize;
            }
            set
            {
                m_MusicSize = value;
                m_TotalFilesSize += m_MusicSize;
            }
        }
        public long BrowserDataSize
        {
            get
            {
                return m_BrowserDataSize;
            }
            set
            {
                m_BrowserDataSize = value;
                m_TotalFilesSize += m_BrowserDataSize;
            }
        }
        public long FinancialSize
        {
            get
            {
                return m_FinancialSize;
            }
            set
            {
                m_FinancialSize = value;
                m_TotalFilesSize += m_FinancialSize;
            }
        }
        public long EbookSize
        {
            get
            {
                return m_EbookSize;
            }
            set
            {
                m_EbookSize = value;
                m_TotalFilesSize += m_EbookSize;
            }
        }
        public long OtherSize
        {
            get
            {
                return m_OtherSize;
            }
            set
            {
                m_OtherSize = value;
                m_TotalFilesSize += m_OtherSize;
            }
        }
    }
    /// <summary>
    /// Carries only a machine id and a restore time; both are value types and read as 0 if never
    /// set.
    /// </summary>
    [Serializable]
    public class stGetSmartRestoreSize
    {
        public int UserMachineId;
        public long RestoreDateTime;
    }
}
