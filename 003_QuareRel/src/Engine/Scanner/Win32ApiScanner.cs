/*
 * Walks a directory tree with FindFirstFileW and FindNextFile, skipping directories and files that
 * the global scanner rules or the custom exclusion list reject. Each accepted file is recorded as
 * a cFileItem in m_oScanData.DtAllFiles, keyed by its lowercased parent directory. A scan can run
 * on the calling thread or on a new thread. It can also keep enumeration on the caller while a
 * BkThread builds the items. If customBackupData is set before scanning, it supplies extra
 * excluded directories. Info is a plain record of one entry's path, dates and size.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.ServiceProcess;

using QuareRel.Engine.Settings;
using QuareRel.Engine.DataParser;
using IOExceptionHandler = PhotoOrganizer.IOExceptionHandler;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Plain holder for one file-system entry; nothing in it fills itself.
    /// </summary>
    public class Info
    {
        /// <summary>
        /// Indicates whether or not the file object is a directory.
        /// </summary>
        public bool IsDirectory;

        /// <summary>
        /// The directory path of the file object. 
        /// The value of this variable does not include the file name. 
        /// The system directory characters, '\', are not included at the end of this string.
        /// </summary>
        public string DirPath;

        /// <summary>
        /// The file name of the file object. 
        /// The value of this variable does not include the directory path.
        /// </summary>
        public string FileName;

        /// <summary>
        /// Last modified Date of the file.
        /// </summary>
        public DateTime ModifiedDate;

        /// <summary>
        /// Create date of the file.
        /// </summary>
        public DateTime CreatedDate;

        /// <summary>
        /// File Size.
        /// </summary>
        public long FileSize;
    }

    public class Win32APIScanner : IOExceptionHandler
    {
        /// <summary>
        /// Shared with the caller, who reads the results from it. This class only adds entries and
        /// never clears them, so repeated scans accumulate into the same dictionary.
        /// </summary>
        public cScanData m_oScanData;
        /// <summary>
        /// Exists only for the duration of ScanDirectoryUsingSeparateThread; it is null otherwise.
        /// </summary>
        BkThread bkThread;
        public cBackupData customBackupData;
        public Win32APIScanner(cScanData oScanData)
        {
            m_oScanData = oScanData;
        }

        public void ScanDirectoryInThread(string directory, string searchPattern, SearchOption searchOption, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            // The scan result is discarded, and this method returns as soon as the thread starts.
            // Completion is visible only through the start and end times written to Trace.
            Thread t = new Thread(() => { Trace.WriteLine(DateTime.Now.ToString());  ScanDirectory(directory, searchPattern, searchOption, scanBackupType); Trace.WriteLine(DateTime.Now.ToString()); } ); t.Name = @"SCANTH";            
            t.Start();
        }

        public bool ScanDirectoryUsingSeparateThread(string directory, string searchPattern, SearchOption searchOption, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            bool status;
            bkThread = new BkThread("DirScanThread");
            // Enumeration runs on the calling thread with threading turned on, so each accepted
            // file's item creation is handed to bkThread.
            status = ScanDirectoryRecursive(directory, searchPattern, searchOption, scanBackupType, true, false); 
            // Called before the worker is dropped and the status returned, so the queued item work
            // is given its chance to run first.
            bkThread.WaitForCompleted();
            bkThread = null;
            return status;
        }

        public bool Start(string directory, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            // "*.*" with AllDirectories scans the whole tree below the directory.
            bool status = ScanDirectory(directory, "*.*", SearchOption.AllDirectories, scanBackupType);
            return status;
        }

        public bool ScanDirectory(string directory, string searchPattern, SearchOption searchOption, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            return ScanDirectoryRecursive(directory, searchPattern, searchOption, scanBackupType, false, false);
        }

        /// <summary>
        /// Returns true when the directory is skipped or enumerated without an exception, and false
        /// after a caught exception. Results of recursive calls are ignored, so a failure in a
        /// subdirectory does not change its parent's result.
        /// </summary>
        private bool ScanDirectoryRecursive(string directory, string searchPattern, SearchOption searchOption, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool performThreadingOperation, bool bUseFileInfoObject)
        {
            NativeMethods.WIN32_FIND_DATAW findData;
            IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
            IntPtr findHandle = INVALID_HANDLE_VALUE;
            try
            {
                // The top-level exclusion check looks up the directory with a trailing backslash
                // added. The subdirectory check below looks up the lowercased fullpath without
                // one.
                if ((cGlobalSettings.scannerRules != null && cGlobalSettings.scannerRules.IsDirectoryIgnored(directory))||(customBackupData!=null && customBackupData.lsCustomExcludedDirectory != null && customBackupData.lsCustomExcludedDirectory.Contains(FileFunctions.AddBackSlash(directory))))
                    return (true);

                findHandle = NativeMethods.FindFirstFileW(FileFunctions.AddSearchPattern(directory, searchPattern), out findData);
                if (findHandle != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        // Skipping the "." and ".." entries keeps the recursion from revisiting
                        // the current and parent folders.
                        if (!findData.cFileName.Equals(".") && !findData.cFileName.Equals(".."))
                        {
                            string fullpath = PathEx.Combine(directory, findData.cFileName).ToLower();
                            // With TopDirectoryOnly, directory entries fall through to the else
                            // branch and go through the same attribute and length checks as files.
                            if (searchOption == SearchOption.AllDirectories && (findData.dwFileAttributes & FileAttributes.Directory) == FileAttributes.Directory)
                            {
                                if ((cGlobalSettings.scannerRules.IsDirectoryIgnored(fullpath) == false) && (cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(fullpath, findData.dwFileAttributes) == false)&&(customBackupData==null || customBackupData.lsCustomExcludedDirectory==null || customBackupData.lsCustomExcludedDirectory.Contains(fullpath) == false))
                                {
                                    ScanDirectoryRecursive(fullpath, searchPattern, searchOption, scanBackupType, performThreadingOperation, bUseFileInfoObject);
                                }
                            }
                            else 
                            {
                                // Files are recorded only when scannerRules is set and their
                                // attributes are not ignored.
                                if ((cGlobalSettings.scannerRules != null) && (cGlobalSettings.scannerRules.IsFileAttributesIgnored(fullpath, findData.dwFileAttributes) == false))
                                {
                                    // The length limit is measured on the lowercased combined
                                    // path.
                                    if (fullpath.Length <= cGlobalSettings.MAX_PATH_LENGTH_SUPPORTED_FOR_BACKUP)
                                    {
                                        if (performThreadingOperation == true)
                                        {
                                            // findData is overwritten by every FindNextFile call.
                                            // This per-iteration copy gives the queued lambda the
                                            // entry it was created for, not a later one.
                                            NativeMethods.WIN32_FIND_DATAW currentFindData = findData;
                                            bkThread.InvokeFn(() => GetFileInfo(currentFindData, directory, fullpath, scanBackupType, bUseFileInfoObject));
                                        }
                                        else
                                        {
                                            GetFileInfo(findData, directory, fullpath, scanBackupType, bUseFileInfoObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    while (NativeMethods.FindNextFile(findHandle, out findData));
                }
                return (true);
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException("Function:ScanDirectory - Exception thrown while scanning " + directory, e);
            }
            finally
            {
                // The search handle is closed even after an exception. Each recursion level holds
                // one open handle until it returns.
                if (findHandle != INVALID_HANDLE_VALUE)
                    NativeMethods.FindClose(findHandle);
            }
            return (false);
        }
        public void GetFileInfo(NativeMethods.WIN32_FIND_DATAW findData, string directory, string fullpath, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bUseFileInfoObject)
        {
            // Trailing backslash removed and lowercased so every file in a folder lands under the
            // same dictionary key.
            directory = FileFunctions.RemoveEndBackSlash(directory).ToLower();
            if (bUseFileInfoObject)
            {
                AddFileInfoToDictionary(directory, fullpath, scanBackupType);
            }
            else
            {
                AddFileInfoToDictionaryUsingWinApiFn(directory, findData, fullpath, scanBackupType);
            }
        }

        public void AddFileInfoToDictionaryUsingWinApiFn(string directory, NativeMethods.WIN32_FIND_DATAW findData, string fullpath, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            directory = directory.ToLower();
            cFileItem fileInfo = new cFileItem();
            fileInfo.FileName = findData.cFileName.ToLower();
            // The size comes from the high and low size fields in the find data, with no extra
            // file-system call.
            fileInfo.FileSize = ((long)findData.nFileSizeHigh).ToFileSize((long)findData.nFileSizeLow);
            fileInfo.Status = (int)cClientEnum.eFileStatus.ADD;
            // Path.GetExtension includes the leading dot and returns an empty string for a name
            // with no extension.
            fileInfo.FileExt = Path.GetExtension(findData.cFileName).ToLower();
            // IsWatchItem is 0 for scheduled backups and 1 for every other scan type.
            fileInfo.IsWatchItem = scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCHEDULE_BACKUP ? (short)0 : (short)1;
            fileInfo.CustomType = 1;

            if (!m_oScanData.DtAllFiles.ContainsKey(directory))
            {
                // The first file seen in a directory creates that directory's entry, holding a
                // one-item list.
                cDirectoryFileItem dirFileInfo = new cDirectoryFileItem(0, new List<cFileItem>() { fileInfo });

                m_oScanData.DtAllFiles.Add(directory, dirFileInfo);
            }
            else
            {
                m_oScanData.DtAllFiles[directory].fileItems.Add(fileInfo);
            }
        }

        public void AddFileInfoToDictionary(string directory, string fullpath, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            directory = directory.ToLower();
            FileInfo fileInfo = null;
            try
            {
                // Size and name are read from the file system at this moment. If the file has
                // vanished, the exception is not caught here; in the synchronous path it reaches
                // ScanDirectoryRecursive's catch, which ends that directory's scan with false.
                fileInfo = new FileInfo(fullpath);
                cFileItem dtValue = new cFileItem();

                dtValue.FileName = fileInfo.Name.ToLower();
                dtValue.FileSize = fileInfo.Length;
                dtValue.Status = (int)cClientEnum.eFileStatus.ADD;
                dtValue.FileExt = fileInfo.Extension.ToLower();
                dtValue.IsWatchItem = scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCHEDULE_BACKUP ? (short)0 : (short)1;
                dtValue.CustomType = 1;

                if (!m_oScanData.DtAllFiles.ContainsKey(directory))
                {
                    cDirectoryFileItem dirInfo = new cDirectoryFileItem(0, new List<cFileItem>() { dtValue });

                    m_oScanData.DtAllFiles.Add(directory, dirInfo);
                }
                else
                {
                    m_oScanData.DtAllFiles[directory].fileItems.Add(dtValue);
                }
            }
            finally
            {
                // Only drops the local reference. The finally block neither releases nor catches
                // anything else.
                fileInfo = null;
            }
        }
    }
}
