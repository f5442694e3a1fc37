using System;
using System.Collections.Generic;
using System.IO;

namespace MFTScan
{
    /// <summary>
    /// Reads a volume's file table for the MFT scanner: every file as a FileNameAndParentFrn keyed by
    /// its reference number, and every folder in Directories, so that a path is rebuilt by climbing
    /// ParentFrn up to the root. The table is read through System.IO (so the scan runs under Mono as
    /// on Windows); reference numbers are handed out as the walk meets each entry, the root being 5
    /// as on NTFS.
    /// </summary>
    public class PInvokeWin32
    {
        public const string UseWin32DeviceNamespaceStrPrefix = @"\\.\";
        private const ulong ROOT_FRN = 5;

        public string Drive = string.Empty;
        public Dictionary<ulong, FileNameAndParentFrn> Directories = new Dictionary<ulong, FileNameAndParentFrn>();

        /// <summary>
        /// One change journal record.
        /// </summary>
        public class USN_RECORD
        {
            public ulong FileReferenceNumber;
            public ulong ParentFileReferenceNumber;
            public long Usn;
            public ulong TimeStamp;
            public uint Reason;
            public uint FileAttributes;
            public string FileName;
        }

        public void EnumerateVolume(out Dictionary<ulong, FileNameAndParentFrn> files, string[] fileExtensions)
        {
            files = new Dictionary<ulong, FileNameAndParentFrn>();
            if (Directories == null)
                Directories = new Dictionary<ulong, FileNameAndParentFrn>();
            string sRoot = Drive.EndsWith(Path.VolumeSeparatorChar.ToString()) ? Drive + Path.DirectorySeparatorChar : Drive;
            if (sRoot.Length == 0)
                sRoot = Path.DirectorySeparatorChar.ToString();
            ulong nNextFrn = ROOT_FRN + 1;
            Directories[ROOT_FRN] = new FileNameAndParentFrn(Drive.Length > 0 ? Drive : sRoot, 0, (uint)FileAttributes.Directory, 0);
            Queue<KeyValuePair<ulong, DirectoryInfo>> oPending = new Queue<KeyValuePair<ulong, DirectoryInfo>>();
            oPending.Enqueue(new KeyValuePair<ulong, DirectoryInfo>(ROOT_FRN, new DirectoryInfo(sRoot)));
            while (oPending.Count > 0)
            {
                KeyValuePair<ulong, DirectoryInfo> oDir = oPending.Dequeue();
                FileSystemInfo[] oEntries;
                try
                {
                    oEntries = oDir.Value.GetFileSystemInfos();
                }
                catch (Exception)
                {
                    continue;   // a folder that can't be read is skipped, as the file table skips it
                }
                foreach (FileSystemInfo oEntry in oEntries)
                {
                    ulong nFrn = nNextFrn++;
                    FileNameAndParentFrn oItem = new FileNameAndParentFrn(oEntry.Name, oDir.Key, (uint)oEntry.Attributes, 0);
                    if ((oEntry.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        Directories[nFrn] = oItem;
                        if ((oEntry.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                            oPending.Enqueue(new KeyValuePair<ulong, DirectoryInfo>(nFrn, (DirectoryInfo)oEntry));
                    }
                    else
                    {
                        files[nFrn] = oItem;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the volume's change journal. System.IO has no change journal, so no records are
        /// read and the caller falls back to a full scan (false).
        /// </summary>
        public bool ReadUSN(out Dictionary<ulong, List<USN_RECORD>> usr, out Dictionary<ulong, List<USN_RECORD>> usr_res, string[] fileExtensions)
        {
            usr = new Dictionary<ulong, List<USN_RECORD>>();
            usr_res = new Dictionary<ulong, List<USN_RECORD>>();
            return false;
        }

        public void Clear()
        {
            if (Directories != null)
                Directories.Clear();
        }
    }
}
