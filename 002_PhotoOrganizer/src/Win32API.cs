/*
 * Walks a directory tree with the Win32 FindFirstFileW/FindNextFile calls and records each
 * accepted file's name, size, extension and timestamps in the shared cScanData, grouped under its
 * lowercased directory. ScanDirectory checks the cancellation, pause and exclusion settings in
 * cGlobalSettings before and during enumeration, recurses into subdirectories itself, and passes
 * files to GetFileInfo, which normalises the directory key and calls
 * AddFileInfoToDictionaryUsingWinApiFn. Subscribers get OnFindFirstFile for each entry seen and
 * OnScanProgress for each file stored. WinErrors turns the last Win32 error code into log text
 * through FormatMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using Microsoft.Win32;
using System.ComponentModel;
using PhotoOrganizer.Organize;
using PhotoOrganizerCore;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.ConstrainedExecution;
using QuareRel;
using QuareRel.Engine.Scanner;

namespace PhotoOrganizer
{
	public class ScannerConstants
	{
		/// <summary>
		/// Files whose lowercased combined path is longer than this many characters are not
		/// recorded.
		/// </summary>
		public const int MAX_PATH_LENGTH_SUPPORTED = 259;
	}
	public class Win32APIScanner : IOExceptionHandler
	{
		/// <summary>
		/// The scan data passed here is filled in place, and its DtAllFiles dictionary receives
		/// every recorded file.
		/// </summary>
		public Win32APIScanner(cScanData oScanData)
		{
			
			this.m_oScanData = oScanData;
		}

        public event delPauseOrganizing evtPauseOrganizing;

		public delegate void FindFirstFileDelegate(string path, bool bIsDir);
		public event FindFirstFileDelegate OnFindFirstFile;

		/// <summary>
		/// Scans the whole tree under the given directory, descending into every subdirectory that
		/// the rules allow.
		/// </summary>
		public bool Start(string directory)
		{

			return ScanDirectory(directory, "*.*", SearchOption.AllDirectories);
                
		}

		public delegate void ScanProgress(string path);
		public event ScanProgress OnScanProgress;
		/// <summary>
		/// Returns true on normal completion, on cancellation and for an excluded directory, and
		/// false only when an exception was caught and logged; recursive calls ignore the returned
		/// value, so a failing subdirectory does not stop its parent.
		/// </summary>
		public bool ScanDirectory(string directory, string searchPattern, SearchOption searchOption)
		{
			// findHandle starts at the Win32 invalid-handle value, so the finally block closes
			// only a handle that was actually opened.
			IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
			NativeMethods.WIN32_FIND_DATAW findData;
			IntPtr findHandle = INVALID_HANDLE_VALUE;

            try
            {
                // Cancellation request from Main Form
                if(cGlobalSettings.IsCancellationRequested())
                    return true;
                if(cGlobalSettings.bIsScanPause && cGlobalSettings.ScanPauseObject != null)
                    cGlobalSettings.ScanPauseObject.WaitOne();

                if ((null != cGlobalSettings.scannerRules) && cGlobalSettings.scannerRules.IsDirectoryIgnored(directory))
                    return true;
                // The start directory is compared in its trailing-backslash form, while
                // subdirectories are compared below as built by PathEx.Combine; Contains on
                // strings is case-sensitive, so entries must be lowercase to match.
                if ((null != lsCustomExcludedDirectory) && lsCustomExcludedDirectory.Contains(FileFunctions.AddBackSlash(directory)))
                    return true;

                findHandle = NativeMethods.FindFirstFileW(FileFunctions.AddSearchPattern(directory, "*.*"), out findData);
                if (findHandle != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        if (cGlobalSettings.pauseOrganize)
                            evtPauseOrganizing(this, new EventArgs());

                        // Cancellation request from Main Form
                        if (cGlobalSettings.IsCancellationRequested())
                            break;

                        if (cGlobalSettings.bIsScanPause && cGlobalSettings.ScanPauseObject != null)
                        {
                            cGlobalSettings.ScanPauseObject.WaitOne();
                        }

                        // Skipping the current and parent entries keeps the recursion from
                        // revisiting the same or an enclosing directory without end.
                        if (findData.cFileName == "." || findData.cFileName == "..")
                            continue;

                        // Lowercasing makes dictionary keys and path comparisons consistent
                        // regardless of how names are cased on disk.
                        String path = PathEx.Combine(directory, findData.cFileName).ToLower();
                        if ((searchOption == SearchOption.AllDirectories) && ((findData.dwFileAttributes & FileAttributes.Directory) == FileAttributes.Directory))
                        {
                            if (OnFindFirstFile != null)
                                OnFindFirstFile(path, true);

                            // A subdirectory is entered when there are no scanner rules, or when
                            // neither its path nor its attributes are ignored.
                            if (cGlobalSettings.scannerRules == null || (!cGlobalSettings.scannerRules.IsDirectoryIgnored(path) && !cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(path, findData.dwFileAttributes)))
                            {
                                if ((null != lsCustomExcludedDirectory) && lsCustomExcludedDirectory.Contains(path))
                                    continue;

                                // Cancellation request from Main Form
                                if (cGlobalSettings.IsCancellationRequested())
                                    break;
                                if (cGlobalSettings.bIsScanPause && cGlobalSettings.ScanPauseObject != null)
                                {
                                    cGlobalSettings.ScanPauseObject.WaitOne();
                                }

                                ScanDirectory(path, searchPattern, searchOption);
                            }
                        }
                        else
                        {
                            if (OnFindFirstFile != null)
                                OnFindFirstFile(path, false);

                            // Unlike directories, files are recorded only when scanner rules exist
                            // and do not ignore the file's attributes.
                            if (cGlobalSettings.scannerRules != null
                                && !cGlobalSettings.scannerRules.IsFileAttributesIgnored(path, findData.dwFileAttributes)
                                && path.Length <= ScannerConstants.MAX_PATH_LENGTH_SUPPORTED)
                            {
								GetFileInfo (findData, directory, path);
                            }

                        }

                        // Cancellation request from Main Form
                        if (cGlobalSettings.IsCancellationRequested())
                            break;
                        if(cGlobalSettings.bIsScanPause && cGlobalSettings.ScanPauseObject != null)
                            cGlobalSettings.ScanPauseObject.WaitOne();
                    }
                    while (NativeMethods.FindNextFile(findHandle, out findData));
                }

                return true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Win32APIScanner.ScanDirectory", ex, false);
            }
            finally
            {
                // Close the find handle
                if (findHandle != INVALID_HANDLE_VALUE) NativeMethods.FindClose(findHandle);
            }

            return false;
        }

		public void GetFileInfo(NativeMethods.WIN32_FIND_DATAW findData, string directory, string fullpath)
		{
			// Removing the trailing backslash and lowercasing ensures that one directory always
			// maps to a single dictionary key.
			directory = FileFunctions.RemoveEndBackSlash (directory).ToLower ();
			AddFileInfoToDictionaryUsingWinApiFn (directory, findData, fullpath);                
		}
		/// <summary>
		/// Exceptions are logged and swallowed, so one bad entry does not end the scan.
		/// </summary>
		public void AddFileInfoToDictionaryUsingWinApiFn(string directory, NativeMethods.WIN32_FIND_DATAW findData, string fullpath)
		{
            try {
                directory = directory.ToLower ();
                // The size is built from the high and low 32-bit halves of the find data, and
                // times are converted from Win32 FILETIME values.
                cFileItem fi = new cFileItem {
                    FileName = findData.cFileName,
                    FileSize = NativeMethodsExtensions.ToFileSize ((long)findData.nFileSizeHigh, (long)findData.nFileSizeLow),
                    FileExt = Path.GetExtension (findData.cFileName).ToLower (),
                    CreationTime = NativeMethodsExtensions.ToDateTime (findData.ftCreationTime),
                    LastWriteTime = NativeMethodsExtensions.ToDateTime (findData.ftLastWriteTime)
                };

                // The first file seen in a directory creates its entry with a one-item list, and
                // later files append to that list.
                if (!m_oScanData.DtAllFiles.ContainsKey (directory)) {
                    m_oScanData.DtAllFiles.Add (directory, new cDirectoryFileItem((Int16)0, new List<cFileItem>() {fi}));
                } else {
                    m_oScanData.DtAllFiles [directory].fileItems.Add (fi);
                }
                // Progress is raised only after the file has been stored.
                if (OnScanProgress != null)
                    OnScanProgress(fullpath);
            }
            catch(Exception ex){
                cGlobalSettings.oLogger.WriteLogException ("Win32APIScanner.AddFileInfoToDictionaryUsingWinApiFn", ex, false);
            }
        }

        
        public cScanData m_oScanData;
        /// <summary>
        /// Directories whose paths are in this set are skipped along with everything under them;
        /// null disables this check.
        /// </summary>
        public IEnumerable<string> lsCustomExcludedDirectory;
    }
	/// <summary>
	/// Used for logging WinAPI errors.<br />
	/// Look up error codes at this website: http://msdn.microsoft.com/en-us/library/windows/desktop/ms681381%28v=vs.85%29.aspx
	/// </summary>
	public static class WinErrors
	{
		/// <summary>
		/// ALLOCATE_BUFFER makes FormatMessage allocate the text and return its pointer through
		/// lpBuffer, which must then be released with LocalFree; IGNORE_INSERTS leaves insert
		/// sequences untouched, and FROM_SYSTEM reads the system message table.
		/// </summary>
		[Flags]
		private enum Win32FormatMessage : uint
		{
			FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100,
			FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200,
			FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000,
		}
		/// <summary>
		/// With the default ANSI character set this binds to the ANSI form of FormatMessage, which
		/// matches the PtrToStringAnsi read below.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern int FormatMessage(Win32FormatMessage dwFlags, IntPtr lpSource, uint dwMessageId,
			uint dwLanguageId, ref IntPtr lpBuffer, uint nSize, IntPtr pArguments);
		
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr LocalFree(IntPtr p);

		public static string GetSystemMessage(int errorCode)
		{
			try
			{

				IntPtr lpBuffer = IntPtr.Zero;
				const Win32FormatMessage flags = Win32FormatMessage.FORMAT_MESSAGE_FROM_SYSTEM | Win32FormatMessage.FORMAT_MESSAGE_ALLOCATE_BUFFER
					| Win32FormatMessage.FORMAT_MESSAGE_IGNORE_INSERTS;


				// The call returns the number of characters written, and zero means it failed, in
				// which case its own last error is reported instead.
				int judge = WinErrors.FormatMessage(flags, IntPtr.Zero, (uint)errorCode, 0U, ref lpBuffer, 0U, IntPtr.Zero);
				if (judge == 0)
				{
					int em = Marshal.GetLastWin32Error();
					return "FormatMessage error: " + em;
				}

				string ret = Marshal.PtrToStringAnsi(lpBuffer);
				// Frees the buffer allocated by FormatMessage after its text has been copied into
				// a managed string.
				lpBuffer = LocalFree(lpBuffer);

				return ret;
			}
			catch (Exception e) 
			{
				return "Error in GetSystemMessage: " + e.ToString();
			}
		}
		
		/// <summary>
		/// Reads Marshal.GetLastWin32Error, so it must run right after the failing P/Invoke with
		/// SetLastError set, before any other such call overwrites the code. It returns that code,
		/// or -1 if logging throws.
		/// </summary>
		public static int LogWin32Error ()
		{
			System.ComponentModel.Win32Exception eWin32 = null;
			try {
				eWin32 = new System.ComponentModel.Win32Exception (Marshal.GetLastWin32Error ());
				// Casting to the enum gives a readable name when the code is defined and the plain
				// number otherwise.
				SystemErrorCodes erCode = (SystemErrorCodes)eWin32.NativeErrorCode;
				cGlobalSettings.oLogger.WriteLogVerbose (
					"Error was: [{0}] {1}. [{0}] is the designated name for this error code. More info = {2}",
					eWin32.NativeErrorCode,
					eWin32.Message,
					erCode.ToString (),
					GetSystemMessage(eWin32.NativeErrorCode)
				);
				
				return eWin32.NativeErrorCode;
			} catch (Exception e) {
				cGlobalSettings.oLogger.WriteLogException ("Win32API.LogWin32Error", e, false);
			} finally {
				eWin32 = null;
			}
			
			return -1;
		}
	}
}
