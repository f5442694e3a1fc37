/*
 * Static Windows file-system helpers: path-string extensions, drive discovery, permission and
 * status probes, file creation and directory copying. GetLocalDrives filters DriveInfo results
 * through ShouldSkipDriveWithRealPath, which resolves a drive letter to its NT device path with
 * the QueryDosDevice import. GetDirectoryStatus, GetFileStatus and
 * CheckPermissonsToCreateFileFolder turn exceptions and Win32 error codes into eErrorCodes values
 * instead of throwing. Many methods catch their own exceptions, log them through
 * cGlobalSettings.oLogger, and return false, an empty string or a failure code, so callers must
 * check results rather than expect exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Security.AccessControl;
using PhotoOrganizerCore;
using QuareRel;
using QuareRel.Engine;



namespace PhotoOrganizer
{
    /// <summary>
    /// Static so that the methods taking "this string" work as extension methods on any path
    /// string.
    /// </summary>
    public static class FileFunctions
    {
        /// <summary>
        /// Returns the number of characters copied, or the buffer size needed when shortPathLength
        /// is too small, or 0 on failure.
        /// </summary>
        [DllImport(@"kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern Int32 GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath, Int32 shortPathLength);

        /// <summary>
        /// On success it returns the length copied without the terminating null. If cchBuffer is
        /// too small it returns the size needed including the null. On failure it returns 0, and
        /// SetLastError lets Marshal.GetLastWin32Error read the cause.
        /// </summary>
        [DllImport(@"kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.U4)]
        public static extern int GetLongPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszShortPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszLongPath, [MarshalAs(UnmanagedType.U4)] int cchBuffer);

        /// <summary>
        /// Maps a DOS device name such as "C:" to its NT device path in lpTargetPath. On failure
        /// the buffer stays empty.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        /// <summary>
        /// Returns the root names, such as "C:\", of ready NTFS or FAT-family drives that are fixed
        /// or removable and are not floppy or CD-ROM devices by their NT device path.
        /// </summary>
        public static List<string> GetLocalDrives()
        {
            List<string> drives = new List<string>();

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    switch (drive.DriveType)
                    {
                        // These drive types fall through to break and are never added.
                        case DriveType.Unknown:
                        case DriveType.NoRootDirectory:
                        case DriveType.Network:
                        case DriveType.CDRom:
                        case DriveType.Ram:
                        {
                            break;
                        }

                        case DriveType.Removable:
                        case DriveType.Fixed:
                        {
                            try
                            {
                                // The device-path check catches removable floppy and CD-ROM drives
                                // whose DriveType alone would let them through. Here continue
                                // moves on to the next drive.
                                if (ShouldSkipDriveWithRealPath(drive.Name))
                                {
                                    continue;
                                }

                                // Contains("FAT") accepts FAT, FAT32 and exFAT. DriveFormat is
                                // read before IsReady, so a drive that throws because it is not
                                // ready is skipped by the inner catch.
                                if (drive.DriveFormat == "NTFS" || drive.DriveFormat.Contains("FAT"))
                                {
                                    if (drive.IsReady)
                                    {
                                        drives.Add(drive.Name);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                continue;
                            }
                            break;
                        }
                    }
                }
                catch (Exception er)
                {
                    // Any other failure is logged and the drive is left out. The loop goes on with
                    // the remaining drives.
                    cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetLocalDrives_Exception", er);
                }
            }
            return drives;
        }

               

       
        /// <summary>
        /// Example: ("C:\pics", "*.jpg") gives "C:\pics\*.jpg". The backslash is added first, so
        /// Combine always sees a directory.
        /// </summary>
        public static string AddSearchPattern(string path, string searchPattern)
        {
            return Path.Combine(AddBackSlash(path), searchPattern);
        }

        /// <summary>
        /// Checks if the string ends with a slash, adds it if it doesn't and returns it.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string AddBackSlash(this string path)
        {
            if (!(path.EndsWith(Path.DirectorySeparatorChar.ToString())))
            {
                path += Path.DirectorySeparatorChar;
            }

            return path;
        }

        /// <summary>
        /// Strips one leading DirectorySeparatorChar. "\a\b" becomes "a\b", and "\\a" keeps one
        /// backslash.
        /// </summary>
        public static string RemoveEndBackSlashIfIsFirstChar(this string path)
        {
            if (path.StartsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path.Substring(Path.DirectorySeparatorChar.ToString().Length);
            }

            return path;
        }
        
        /// <summary>
        /// Same as the method above but for the alternate separator '/': "/a/b" becomes "a/b".
        /// </summary>
        public static string RemoveForwardBackSlashIfIsFirstChar(this string path)
        {
            if (path.StartsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                path = path.Substring(Path.AltDirectorySeparatorChar.ToString().Length);
            }

            return path;
        }

        /// <summary>
        /// Splits on both '/' and '\' and keeps empty segments. "a//b" gives "a", "", "b", and a
        /// leading separator gives an empty first element.
        /// </summary>
        public static List<string> SplitPath(this string path)
        {
            return path.Split(new char[] { Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar }).ToList(); ;
        }

        public static string GetBaseDirectory(this string path)
        {
            // Returns the first segment: "photos/trip/a.jpg" gives "photos", and "\photos" gives
            // "" because the first segment is empty.
            return path.SplitPath().DefaultIfEmpty(string.Empty).First();
        }

        public static bool PathHasInValidCharacters(this string path)
        {
            // The || short-circuits, so Path.GetFileName only runs when the whole path has no
            // invalid path characters. On .NET Framework it throws on such characters.
            return path.IndexOfAny(Path.GetInvalidPathChars()) > -1 || Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) > -1;
        }

        /// <summary>
        /// Removes any invalid characters for file names.
        /// </summary>
        /// <param name="fileName">The file name to clean.</param>
        /// <returns>The file name with no invalid characters.</returns>
        public static string CleanFileName(string fileName)
        {
            // Removes each invalid character in turn, everywhere it occurs. "a:b?.jpg" becomes
            // "ab.jpg", and a name made only of invalid characters becomes "".
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        /// <summary>
        /// Checks if the string ends with a slash, removes it if it does and returns it.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string RemoveEndBackSlash(this string path)
        {
            // Removes only one trailing separator, so "C:\\" becomes "C:\". A trailing '/' is left
            // as is.
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path.Remove(path.Length - 1);
            }

            return path;
        }

        public static string RemoveEndVolumeSeparatorChar(this string path)
        {
            // The trailing backslash must go first, otherwise the colon is not the last character.
            // "C:\" becomes "C:" and then "C".
            path = path.RemoveEndBackSlash();

            if (path.EndsWith(Path.VolumeSeparatorChar.ToString()))
            {
                path = path.Remove(path.Length - 1);
            }

            return path;
        }

        public static void TraceTime(string traceMsg)
        {
            // Appends only the local time of day in 12-hour form, such as "3:07:45 PM", with no
            // date.
            Trace.WriteLine(traceMsg + " - " + DateTime.Now.ToString("h:mm:ss tt"));
        }

        public static string GetDriveLetter(string drive)
        {
            // Removes every colon and slash anywhere in the string, not only at the end. "C:\"
            // gives "C", but "C:\pics" gives "Cpics".
            return drive.Replace(":", "").Replace("\\", "").Replace(@"/", "");
        }

        public static bool FileOrDirectoryExists(string name)
        {
            return Directory.Exists(name) || File.Exists(name);
        }

        public static bool IsDirectory(string FileorFolderPath)
        {
            try
            {
                // True only when the Directory attribute bit is set on an existing path.
                return (File.GetAttributes(FileorFolderPath) & FileAttributes.Directory) == FileAttributes.Directory;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
                // A missing or unreadable path also yields false, so false does not prove the path
                // is a file.
                return false;
            }
        }

        /// <summary>
        /// Creates the directory if needed and a file of exactly size bytes. Returns false and logs
        /// on any failure, such as a negative size or a path with no directory part.
        /// </summary>
        public static bool PreallocateSpaceUsingDumpFile(string path, long size)
        {
            try
            {
                string directory = Path.GetDirectoryName(path);

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                using (FileStream fs = File.Create(path))
                {
                    // SetLength extends the new file to the full size in one step.
                    fs.SetLength(size);

                    if (size > 0)
                    {
                        // Writes a zero at position 0. That lies inside the extended length, so
                        // the file stays exactly size bytes long.
                        fs.WriteByte(0);
                    }

                    fs.Close();
                    fs.Dispose();
                }

                return true;
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_PreallocateSpaceUsingDumpFile_Exception", e);
            }

            return false;
        }

        /// <summary>
        /// File.Create truncates an existing file at path to zero bytes rather than failing.
        /// </summary>
        public static bool CreateZeroByteFile(string path)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }

                using (FileStream fs = File.Create(path))
                {
                    fs.Close();
                    fs.Dispose();
                }

                return true;
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_CreateZeroByteFile_Exception", e);
            }

            return false;
        }

        /// <summary>
        /// May not give accurate results on network shares.
        /// </summary>
        /// <param name="longPath">The long path to get the short path from.</param>
        /// <returns></returns>
        private static string GetShortPath(string longPath)
        {
            // The buffer holds 255 characters. The API's return value is ignored, so on failure or
            // a longer short path the result is an empty or partial string.
            StringBuilder shortPath = new StringBuilder(255);
            GetShortPathName(longPath, shortPath, 255);
            string sPath = shortPath.ToString();
            shortPath = null;

            return sPath;
        }

        /// <summary>
        /// Gets the long path based on the short path.
        /// </summary>
        /// <param name="shortPath">The path.</param>
        /// <returns>The long path.</returns>
        internal static string GetLongPath(string shortPath)
        {

            // Null or empty input is returned unchanged without calling the API.
            if (string.IsNullOrEmpty(shortPath))
            {
                return shortPath;
            }

            StringBuilder builder = new StringBuilder(4096);
            // A 4096-character buffer covers most paths in one call.
            int length = GetLongPathName(shortPath, builder, builder.Capacity); 

            //Try Again
            if (length > builder.Capacity)
            {
                builder = new StringBuilder(length);
                length = GetLongPathName(shortPath, builder, builder.Capacity); 
            }

            // A success must be strictly less than the capacity, since the returned length leaves
            // out the null terminator.
            if (length > 0 && length < builder.Capacity)
            {
                return builder.ToString(0, length);
            }
            else if (length > 0)
            {
                // Reached when a length is returned that is not below the current capacity, so the
                // buffer is rebuilt at that length and the call is made once more.
                builder = new StringBuilder(length);
                length = GetLongPathName(shortPath, builder, builder.Capacity); 
                return builder.ToString(0, length);
            }
            else
            {
                Win32Exception exception = null;
                try
                {
                    // Only a 0 return lands here. The last Win32 error is logged verbosely, and
                    // the method falls through to return the short path unchanged.
                    exception = new Win32Exception(Marshal.GetLastWin32Error());
                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("failed to get long path on path {0} errorcode {1} message {2} ", shortPath, exception.NativeErrorCode, exception.Message), false, true);
                }
                finally
                {
                    exception = null;
                }
            }

            return shortPath;
        }//end GetLongPath

        private static string GetDriveRealPath(string path)
        {
            try
            {
                StringBuilder realPath = new StringBuilder(260);
                // The root "C:\" is passed as "C:" because the device name must not end in a
                // backslash. The return value is not used; a failed lookup just leaves realPath
                // empty.
                uint ret = QueryDosDevice(Path.GetPathRoot(path).RemoveEndBackSlash(), realPath, 260);
                return realPath.ToString();
            }
            catch (Exception er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetDriveRealPath_Exception", er);
            }

            // Reached only after an exception, for example when the path has no root.
            return string.Empty;
        }

        public static bool IsCDROMDrive(string path)
        {
            // Case-insensitive substring test on the device path, so a failed lookup giving "" is
            // never treated as a CD-ROM.
            return GetDriveRealPath(path).ToLower().Contains("cdrom".ToLower());
        }

        public static bool IsFloppyDrive(string path)
        {
            // The same test as IsCDROMDrive, for "floppy".
            return GetDriveRealPath(path).ToLower().Contains("floppy".ToLower());
        }

        public static bool ShouldSkipDriveWithRealPath(string path)
        {
            // GetDriveRealPath runs up to twice here, once per check.
            return IsFloppyDrive(path) || IsCDROMDrive(path);
        }

        public static string GetOsDrive()
        {
            // The root of the system directory, for example "C:\".
            return Path.GetPathRoot(Environment.SystemDirectory);
        }

        public static List<string> GetSmartBackupPersonalItems()
        {
            // Five folders: desktop, documents, pictures, music and the CSIDL_MYVIDEO folder.
            // Environment.GetFolderPath returns "" for a folder that does not exist, so entries
            // may be empty.
            List<string> items = new List<string>()
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Environment.GetFolderPath(Environment.SpecialFolder.Personal) ,
                Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
                Environment.GetFolderPath(Environment.SpecialFolder.MyMusic),
                cWin32APIs.GetShFolderPath(cClientEnum.CSIDL.CSIDL_MYVIDEO)
            };

            return items;
        }

        public static bool IsDirPathLengthAllowed(string path)
        {
            //Directories have special rules around their path length. You are allowed to create a folder path of length 248
            //even when Windows 10 Long Filepath settings are turned off. Probably a legancy rule from Windows NT
            //https://msdn.microsoft.com/en-us/library/aa365247.aspx#maxpath 
            return path.Length <= 248;
        }

        /// <summary>
        /// Example: a 261-character path returns false. The check counts characters only and does
        /// not look at the file system.
        /// </summary>
        public static bool IsFilePathLengthAllowed(string path)
        {
            //File Paths should max out at length 260
            return path.Length <= 260;
        }
      
        /// <summary>
        /// True only when some access rule on the folder names the current user's own SID and
        /// grants read rights. Rules held through groups are not matched.
        /// </summary>
        public static bool DirectoryCanListFiles(string folder)
        {
            try
            {               
                bool isReadable = false;

                // Turns the current Windows account name into its SID so it can be compared with
                // the rule identities.
                SecurityIdentifier identity = new NTAccount(WindowsIdentity.GetCurrent().Name).
                    Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

                // Both explicit and inherited rules are listed, with identities given as SIDs.
                foreach (FileSystemAccessRule rule in Directory.GetAccessControl(folder)
                    .GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {
                    if (identity.CompareTo(rule.IdentityReference as SecurityIdentifier) == 0)
                    {
                        FileSystemRights Flags = rule.FileSystemRights;
                        Console.WriteLine(Flags);

                        // The rights are masked with ReadAndExecute and must equal one of the
                        // three values exactly. FullControl masks to ReadAndExecute and passes. A
                        // write-only rule masks to 0 and hits continue. ReadAttributes alone does
                        // not match.
                        switch (Flags & FileSystemRights.ReadAndExecute)
                        {
                            case FileSystemRights.Read:
                            case FileSystemRights.ReadAndExecute:
                            case FileSystemRights.ReadData:
                                break;
                            default: continue;
                        }

                        // One matching rule is enough, and later rules cannot reset the flag.
                        isReadable = true;    
                    }
                }

               return isReadable;
            }
            catch (UnauthorizedAccessException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_DirectoryCanListFilesUnauthorizedAccessException_Exception", er);
                return false;
            }
            catch (System.IO.DirectoryNotFoundException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_DirectoryCanListFilesDirectoryNotFoundException_Exception", er);
                return false;
            }
            catch (Exception er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_DirectoryCanListFilesException_Exception", er);
                return false;
            }
        }

        /// <summary>
        /// Same rule matching as DirectoryCanListFiles, applied to a file's access rules. Every
        /// exception is logged and returns false.
        /// </summary>
        public static bool DoesFileHasReadPermissions(string file)
        {
            try
            {
                bool isReadable = false;

                SecurityIdentifier identity = new NTAccount(WindowsIdentity.GetCurrent().Name).
                    Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
            
                foreach (FileSystemAccessRule rule in File.GetAccessControl(file)
                    .GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {
                    if (identity.CompareTo(rule.IdentityReference as SecurityIdentifier) == 0)
                    {
                        FileSystemRights Flags = rule.FileSystemRights;
                        Console.WriteLine(Flags);

                        switch (Flags & FileSystemRights.ReadAndExecute)
                        {
                            case FileSystemRights.Read:
                            case FileSystemRights.ReadAndExecute:
                            case FileSystemRights.ReadData:
                                break;
                            default: continue;
                        }

                        isReadable = true;
                    }
                }
            
                return isReadable;
            }
            catch (Exception er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_DoesUserHaveReadPermissions_Exception", er);
                return false;
            }
        }

        /// <summary>
        /// Reading the folder's access rules is the probe. If GetAccessControl and GetAccessRules
        /// succeed, SUCCESS is returned; otherwise the exception type chooses the error code.
        /// </summary>
        public static eErrorCodes GetDirectoryStatus(string folder)
        {
            try
            {
                SecurityIdentifier identity = new NTAccount(WindowsIdentity.GetCurrent().Name).
                    Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

                foreach (FileSystemAccessRule rule in Directory.GetAccessControl(folder)
                    .GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {

                }          
            }
            catch (UnauthorizedAccessException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetDirectoryStatus_UnauthorizedAccessException_Exception", er);
                return eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
            }
            catch (System.IO.DirectoryNotFoundException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetDirectoryStatus_DirectoryNotFoundException_Exception", er);                   
                return eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
            }
            catch (Exception er)
            {
                // Any other exception is mapped by type. WinErrors.LogWin32Error supplies the code
                // used in the log key.
                int Win32ErrorCode = WinErrors.LogWin32Error();
                eErrorCodes ret = eErrorCodes.FAILED;

                if (er is UnauthorizedAccessException)
                {
                    ret = eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED; 
                }
                else if (er is System.IO.DirectoryNotFoundException)
                {
                    ret = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.DriveNotFoundException)
                {
                    ret = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.FileNotFoundException)
                {
                    ret = eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.PathTooLongException)
                {
                    ret = eErrorCodes.CLIENT_PATH_TOO_LONG;
                }
                else if (er is System.InvalidOperationException)
                {
                    try
                    {
                        // For InvalidOperationException, an existence check separates a missing
                        // folder from other failures. An exception here is logged and the result
                        // stays FAILED.
                        DirectoryInfo di = new DirectoryInfo(folder);

                        if (!di.Exists)
                        {
                            ret = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                        }
                        else
                        {
                            ret = eErrorCodes.FAILED; 
                        }
                    }
                    catch(Exception tr)
                    {
                        cGlobalSettings.oLogger.WriteLogException(string.Format("FileFunctions_GetDirectoryStatus_Win32ErrorCode_{0}", Win32ErrorCode), tr); 
                    }
                    finally { }
                }
                else
                {
                    ret = eErrorCodes.FAILED;
                }

                // Every exception mapped by this catch is logged once with the Win32 code, after
                // its code has been chosen.
                cGlobalSettings.oLogger.WriteLogException(string.Format("FileFunctions_GetDirectoryStatus_Win32ErrorCode_{0}", Win32ErrorCode), er);

                return ret; 
            }
            finally { }

            return eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Opens the file read-only, letting others keep reading and writing, and maps the kind of
        /// open failure to an eErrorCodes value. SUCCESS means the open worked.
        /// </summary>
        public static eErrorCodes GetFileStatus(string sFilePath)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (UnauthorizedAccessException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetFileStatus_FileStreamUnauthorizedAccessException_Exception_" + sFilePath, er);
                return eErrorCodes.CLIENT_FILE_ACCESS_DENIED;
            }
            catch (FileNotFoundException er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetFileStatus_FileNotFoundException_Exception_" + sFilePath, er);
                return eErrorCodes.FAILED_FILE_NOT_FOUND;
            }
            catch (IOException er)
            {
                // Read straight after the failed open, so the code belongs to the FileStream
                // constructor.
                int Win32ErrorCode = Marshal.GetLastWin32Error();
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetFileStatus_Exception_" + sFilePath + " error:" + Win32ErrorCode.ToString(), er);
                 
                // Maps the known Win32 codes directly. Any other code goes on to the existence
                // check below.
                switch ((SystemErrorCodes)Win32ErrorCode)
                {
                    case SystemErrorCodes.ERROR_FILE_NOT_FOUND:
                    case  SystemErrorCodes.ERROR_PATH_NOT_FOUND:
                    {
                        return eErrorCodes.FAILED_FILE_NOT_FOUND;
                    }

                    case SystemErrorCodes.ERROR_ACCESS_DENIED:
                    {
                        return eErrorCodes.CLIENT_FILE_ACCESS_DENIED; 
                    }

                    case SystemErrorCodes.ERROR_SHARING_VIOLATION:
                    {
                        return eErrorCodes.CLIENT_FILE_SHARING_VOILATION; 
                        //the process cannot access the file because it is being used by another process;   
                        //the file has a password assigned to it        
                    }
                    default:
                    {
                        break; 
                    }
                }

                try
                {
                    // A missing file is reported as not found. Otherwise, or if the check itself
                    // throws, the result is FAILED.
                    FileInfo fInfo = new FileInfo(sFilePath);

                    if (!fInfo.Exists)
                    {
                        return eErrorCodes.FAILED_FILE_NOT_FOUND;
                    }
                }
                catch (Exception tr)
                {
                    cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetFileStatus_IOException_Exception_" + sFilePath + " error:" + Win32ErrorCode.ToString(), tr);
                }

                return eErrorCodes.FAILED; 
            }
            catch (Exception er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_GetFileStatus_FileStream_Exception_" + sFilePath, er);
                return eErrorCodes.FAILED;
            }
            finally
            {
                // The finally runs on every return path above, including the early returns from
                // the catches.
                fs.TryDispose();
                fs = null; 
            }
         
            return eErrorCodes.SUCCESS; 
        }

        //default error is the error we use in case we can't pinpoint the error
        public static eErrorCodes CheckPermissonsToCreateFileFolder(string dirpath, eErrorCodes defaultErrorCode)
        {
            // Tests write access by creating and then deleting a randomly named directory and file
            // in dirpath. The first exception decides the code, and steps after it are not run.
            eErrorCodes code = eErrorCodes.SUCCESS;

            try
            {
                // GetRandomFileName gives an 8.3-style random name, so the test names are unlikely
                // to clash with existing items.
                string sFileName = Path.GetRandomFileName();
                string TESTdir = sFileName;

                string srcPath = PathEx.Combine(dirpath, TESTdir);
                // The directory test uses the same random name without its extension, so the two
                // test items have different names.
                string destPath = PathEx.Combine(dirpath, Path.GetFileNameWithoutExtension(TESTdir));

                // Each test item is made only if nothing by that name exists, so an existing item
                // is never deleted.
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                    Directory.Delete(destPath); 
                }

                if (!File.Exists(srcPath))
                {
                    using (FileStream fs = File.Create(srcPath))
                    {
                        fs.Close();
                        fs.Dispose(); 
                    }

                    File.Delete(srcPath); 
                }
            }
            catch (Exception er)
            {
                // LogWin32Error's return feeds the IOException switch and the log line.
                int Win32ErrorCode = WinErrors.LogWin32Error();

                if (er is UnauthorizedAccessException)
                {
                    code = eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
                }
                else if (er is System.IO.DirectoryNotFoundException)
                {
                    code = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.DriveNotFoundException)
                {
                    code = eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.FileNotFoundException)
                {
                    code = eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
                }
                else if (er is System.IO.PathTooLongException) //PathTooLong occurs when usiung Get Directories fails
                {
                    code = eErrorCodes.CLIENT_PATH_TOO_LONG;
                }
                else if (er is System.IO.IOException)
                {
                    switch (Win32ErrorCode)
                    {
                        // 32 is the Win32 ERROR_SHARING_VIOLATION code.
                        case 32: //error file sharing violation
                        {
                            code = eErrorCodes.CLIENT_FILE_SHARING_VOILATION;
                            break;
                        }

                        default:
                        {
                            // An IOException with any other code, and any exception type not
                            // listed, gets the caller's defaultErrorCode.
                            code = defaultErrorCode;
                            break; 
                        }
                    }
                }
                else
                {
                    code = defaultErrorCode; 
                }

                cGlobalSettings.oLogger.WriteLogException("FileFunctions_CheckPermissonsToCreateFileFolder Win32ErrorCode:" + Win32ErrorCode, er);
            }

            return code;
        }

        /// <summary>
        /// Deletes the file if it exists. A missing file is a no-op, and a failed delete is logged,
        /// not thrown.
        /// </summary>
        public static void SafeDelete(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception er)
            {
                cGlobalSettings.oLogger.WriteLogException("FileFunctions_SafeDelete", er);
            }
        }

        /// <summary>
        /// Copies the files of sourceDirName into destDirName, and subfolders too when copySubDirs
        /// is set. Returns false on the first failure and leaves any items already copied in place.
        /// </summary>
        public static bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            bool ret = false; 

            // Get the subdirectories for the specified directory.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);
                DirectoryInfo[] dirs = dir.GetDirectories();

                if (!dir.Exists)
                {
                    throw new DirectoryNotFoundException(
                        "Source directory does not exist or could not be found: "
                        + sourceDirName);
                }


                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }

                // Get the files in the directory and copy them to the new location.
                FileInfo[] files = dir.GetFiles();

                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    // overwrite is false, so a file that already exists in the destination throws.
                    // The method then returns false.
                    file.CopyTo(temppath, false);
                }

                // If copying subdirectories, copy them and their contents to new location.
                if (copySubDirs)
                {
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        // Recursion walks the whole tree. The first failing subfolder stops the
                        // copy at once and returns false.
                        if (!DirectoryCopy(subdir.FullName, temppath, copySubDirs))
                        {
                            return false;
                        }
                    }
                }

                ret = true; 
            }
            catch(Exception er)
            {
                // Any exception, including the not-found one thrown above, is logged verbosely and
                // turns into false.
                cGlobalSettings.oLogger.WriteLogVerbose("Exception In Directory copy", er); 
                ret = false; 
            }
            return ret;
        }
    }
}
