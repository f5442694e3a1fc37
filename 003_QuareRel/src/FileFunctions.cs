using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Principal;
using System.IO;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.ComponentModel;
using QuareRel.Engine;
using System.Diagnostics;
using System.Security.Permissions;
using System.Security;
using QuareRel.RightBackupClient;
using QuareRel.Engine.Settings;
using Microsoft.Win32;
using QuareRel;
public static class FileFunctions
{
	[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
	public static extern int GetShortPathName(
	[MarshalAs(UnmanagedType.LPTStr)]
	 string path,
	[MarshalAs(UnmanagedType.LPTStr)]
	 StringBuilder shortPath,
	int shortPathLength);


	[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U4)]
	public static extern int GetLongPathName(
	[MarshalAs(UnmanagedType.LPTStr)]
	string lpszShortPath,
	[MarshalAs(UnmanagedType.LPTStr)]
	StringBuilder lpszLongPath,
	[MarshalAs(UnmanagedType.U4)]
	int cchBuffer);

    [DllImport("kernel32.dll")]
    private static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);
	/// <summary>
	/// Lists roots of ready NTFS or FAT-family drives that are fixed or removable. Drives that
	/// throw while being inspected are skipped and never end the enumeration.
	/// </summary>
	public static List<String> GetLocalDrives()
	{
		List<String> lstDrives = new List<string>();
		foreach (DriveInfo drive in DriveInfo.GetDrives())
		{
			try
			{
				switch (drive.DriveType)
				{
					case DriveType.Unknown:
					case DriveType.NoRootDirectory://This can be I/O errors.
					case DriveType.Network:
                    case DriveType.CDRom:
                    case DriveType.Ram:// This means RAM Disk
						continue;
					case DriveType.Removable://Floppy or thumb drive comes here
					case DriveType.Fixed:
						{
							try
							{
                                // Floppy and CD-ROM devices are excluded before DriveFormat or
                                // IsReady is touched, since those properties touch the drive.
                                if(ShouldSkipDriveWithRealPath(drive.Name))
                                {
                                    continue ;
                                }
						// Do not backup devices which have problem accessing the drives?
								if (drive.DriveFormat == CENumClientConstants.FILE_SYSTEM_TYPE_NTFS ||
									 drive.DriveFormat.Contains(CENumClientConstants.FILE_SYSTEM_TYPE_FAT))
								{
									if (drive.IsReady)
									{
										lstDrives.Add(@drive.Name);
									}
								}
							}
							catch (Exception)
							{
								//Apart from drive not ready this can be access denied or file not found
								//Just continue and keep processing other drives.
								continue; 
							}
							// Ends the switch case; the outer continue statements move to the next
							// drive.
							break;
						}
				}

			}
			catch (Exception ex)
			{

				cGlobalSettings.oLogger.WriteLogException("GetLocalDrives", ex);
			}

		}
		return lstDrives;
	}

    //This is same as Path.Combine()
	public static string AddSearchPattern(string path, string searchPattern)
	{
		return Path.Combine(path.AddBackSlash(), searchPattern);
	}
	/// <summary>
	/// This assumes the Path passed in is a complete path and not a relative path.
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static string AddBackSlash(this string path)
	{
		if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
			path += Path.DirectorySeparatorChar;

		return path;
	}

    public static string RemoveEndBackSlashIfIsFirstChar(this string path)
    {
        if (path.StartsWith(Path.DirectorySeparatorChar.ToString()))
            path = path.Substring(Path.DirectorySeparatorChar.ToString().Length);
        return path;
    }

    public static string RemoveForwardBackSlashIfIsFirstChar(this string path)
    {
        if (path.StartsWith(Path.AltDirectorySeparatorChar.ToString()))
            path = path.Substring(Path.AltDirectorySeparatorChar.ToString().Length);
        return path;
    }

	/// <summary>
	/// Splits the given path into a list of directories.
	/// </summary>
	public static List<string> SplitPath(this string path)
	{
		// Splits on both '/' and '\'; empty entries are kept, so "a\\b" gives three items.
		return path.Split(new char[] { Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar }).ToList();
	}

	/// <summary>
	/// Returns the first directory in the path. 
	/// </summary>
	public static string GetBaseDirectory(this string path)
	{
		// A rooted path such as "C:\Data" yields "C:"; a path starting with a separator yields an
		// empty string because Split keeps the leading empty entry.
		return path.SplitPath().DefaultIfEmpty(string.Empty).First();
	}


	public static bool PathHasInValidCharacters(this string path)
	{
		if (path.IndexOfAny(Path.GetInvalidFileNameChars()) > -1 ||
		path.IndexOfAny(Path.GetInvalidPathChars()) > -1)
			return true;
		else
			return false;
	}
	public static string CleanFileName(string fileName)
	{
		// Removes each invalid character in turn, for example "a?b:c" becomes "abc".
		return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
	}
	/// <summary>
	/// Chop the directory separator char if found at the end
	/// </summary>
	/// <returns></returns>
	public static string RemoveEndBackSlash(this string path)
	{
		if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
		{
			// Removes only one trailing separator; "C:\\" becomes "C:\".
			path = path.Remove(path.Length - 1);
		}
		return path;
	}
	/// <summary>
	/// Chop the volume separator char ':' if found at the end.
	/// Also removes the trailing directory separator char by calling RemoveEndBackSlash first.
	/// </summary>
	/// <returns></returns>
	public static string RemoveEndVolumeSeparatorChar(this string path)
	{
		path = RemoveEndBackSlash(path);
		// After the trailing separator goes, "C:\" becomes "C", which GetDriveLetter-style callers
		// can use.
		if (path.EndsWith(Path.VolumeSeparatorChar.ToString()))
		{
			path = path.Remove(path.Length - 1);
		}
		return path;
	}


	public static void TraceTime(string traceMsg)
	{
		Trace.WriteLine(
				traceMsg + " at " + DateTime.Now.ToString("mm:ss.f")); //minutes seconds and  time
	}


  public static string GetDriveLetter(string drive)
{
  // Strips every colon and slash anywhere in the string, for example "D:\" becomes "D".
  return  drive.Replace(":", "").Replace("\\", "").Replace("/", "");
}



	public static bool FileOrDirectoryExists(String name)
	{
		return Directory.Exists(name) || File.Exists(name);
	}

	public static bool IsDirectory(string FileorFolderPath)
	{
		try
		{
			// Throws for a missing path; the catch turns that into false, so a missing path is
			// treated as not a directory.
			FileAttributes attr = File.GetAttributes(FileorFolderPath);

			//detect whether its a directory or file
			if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
				return true;
			else
				return false;
		}
		catch (Exception ex)
		{
			Trace.WriteLine(ex.ToString());
			return false;
		}
	}

	/// <summary>
	/// Pre allocate space for a file.
	/// </summary>
	/// <param name="path"></param>
	/// <param name="size"></param>
	/// <returns></returns>
	public static bool PreallocateSpaceUsingDumpFile(string path, long size)
	{
		try
		{
			// GetDirectoryName returns null for a root path, which makes Directory.Exists false
			// and CreateDirectory throw, ending in a logged false return.
			String directoryName = Path.GetDirectoryName(path);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
			//Create a zero size file.
			using (FileStream fileStream = File.Create(path))
			{
				fileStream.SetLength(size);
				
				//Size ==0 Will cause some named pipe functions to fail.
				//This is a hack, since Length Property on the file strea fails to work?
				if (size > 0)
				{
					//This is required so that the file gets commited with the right lenght information.
					fileStream.WriteByte((byte)0); //Write a '\0' char
				}

				fileStream.Close();
				fileStream.Dispose();
			}

			return true;
		}
		catch (Exception exc)
		{
			cGlobalSettings.oLogger.WriteLogException("PreallocateSpaceUsingDumpFile", exc);
		}
		return false;
	}


	public static bool CreateZeroByteFile(string path)
	{
		try
		{

			if (!Directory.Exists(Path.GetDirectoryName(path)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
			}
			//Create a zero size file.
			using (FileStream fileStream = File.Create(path))
			{
				fileStream.Close();
				fileStream.Dispose();
			}

			return true;
		}
		catch (Exception exc)
		{
			cGlobalSettings.oLogger.WriteLogException("CreateZeroByteFile", exc);
		}
		return false;
	}

	/// <summary>
	/// The returned value is empty if the API call fails, since its return value is not checked.
	/// </summary>
	private static string GetPathShortName(string longpath)
	{
		StringBuilder buffer = new StringBuilder(255);
		GetShortPathName(longpath, buffer, 255);

		string shortPath = buffer.ToString();
		buffer = null;
		return shortPath;
	}

	internal static string GetPathLongName(string shortPath)
	{
		if (string.IsNullOrEmpty(shortPath))
			return shortPath;

		// 4096 characters is the first guess; a larger return value means the needed size
		// including the terminator and triggers a retry with that capacity.
		StringBuilder buffer = new StringBuilder(4096);
		var ret = GetLongPathName(shortPath, buffer, buffer.Capacity);

		// If the return value is greater than the length of the buffer recreate the buffer
		if (ret > buffer.Capacity)
		{
			buffer = new StringBuilder(ret);
			ret = GetLongPathName(shortPath, buffer, buffer.Capacity);
		}

		// When API call is successful the return value is the size of the string excluding
		// the terminating null character.
		if (ret > 0 && ret < buffer.Capacity)
		{
			return buffer.ToString(0, ret);
		}
		else if (ret > 0)
		{
			// The buffer is not big enough to contain long name, recreate new buffer by
			// using the size returned by the GetLongPathName method.
			buffer = new StringBuilder(ret);
			ret = GetLongPathName(shortPath, buffer, buffer.Capacity);
			return buffer.ToString(0, ret);
		}
		else
		{
			Win32Exception ex = null;
			try
			{
				// On failure the input path is returned unchanged, so callers always get a usable
				// string.
				ex = new Win32Exception(Marshal.GetLastWin32Error());
				cGlobalSettings.oLogger.WriteLogVerbose(
					string.Format("GetKFileSystemInfoGetPathLongName' Error:{0} for path:{1}.{2}", shortPath,
						ex.NativeErrorCode, ex.Message), false);
			}
			finally
			{

				ex = null;
			}
		}
		// Reached only when the API reports failure.
		return shortPath;
	}

	private static string GetDeviceType(string dir)
	{
		try
		{
			//String.Format: \Device\Floppy0, \Device\Harddisk0, \Device\Cdrom0
			StringBuilder buffer = new StringBuilder(260);
			// QueryDosDevice expects a device name without the trailing backslash, for example
			// "C:" from "C:\".
			QueryDosDevice(Path.GetPathRoot(dir).Replace("\\", ""), buffer, 260);
			return buffer.ToString();
		}
		catch (Exception ex)
		{
			cGlobalSettings.oLogger.WriteLogException("GetDeviceType", ex);
		}
		// An empty result makes both drive-type checks below return false.
		return String.Empty;
	}
	//@"\Device\CdRom"  @"\Device\Floppy"
	public static bool IsCDROMDrive(string path)
	{
		return GetDeviceType(path).ToLower().Contains(CENumClientConstants.DEVICE_TYPE_CDROM.ToLower());
	}
	//@"\Device\CdRom"  @"\Device\Floppy"
	public static bool IsFloppyDrive(string path)
	{
		return GetDeviceType(path).ToLower().Contains(CENumClientConstants.DEVICE_TYPE_FLOPPY.ToLower());
	}
    /// <summary>
    /// Some drives like these if you try to open the root dir or a file in the root it will hang for 20 -30secs.
    ///  \Device\Floppy1 A:\
    /// \Device\Floppy0  B:\
    /// \Device\CdRom0 F:\
    /// So simple solution is not to open the path and just trace it out
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool ShouldSkipDriveWithRealPath(string path)
    {
        return IsFloppyDrive(path) || IsCDROMDrive(path);
    }

	public static string GetOsDrive()
	{
		return Path.GetPathRoot(Environment.SystemDirectory);
	}
	public static List<string> GetSmartBackupPersonalItems()
	{
		List<string> smartBackupItems = new List<string>
		{
			Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
			Environment.GetFolderPath(Environment.SpecialFolder.Personal),
			Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
			Environment.GetFolderPath(Environment.SpecialFolder.MyMusic),
			cWin32APIs.GetShFolderPath(cClientEnum.CSIDL.CSIDL_MYVIDEO)
		};
		return smartBackupItems;
	}
	/// <summary>
	/// Limits of 248 for directories and 260 for files, counted in characters of the whole path.
	/// </summary>
	public static bool IsDirPathLengthAllowed(string path)
	{
		return (path.Length <= 248);
	}

	public static bool IsFilePathLengthAllowed(string path)
	{
		return (path.Length <= 260);
	}


	/// <summary>
	/// True only when some rule for the current user's SID includes ReadData, alone or in a
	/// combined value such as FullControl or Modify.
	/// </summary>
	public static bool DirectoryCanListFiles(string folder)
	{
 		try
		{
			bool bRightsExists = false;

			SecurityIdentifier sid =
			  new NTAccount(WindowsIdentity.GetCurrent().Name).
				Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

			foreach (FileSystemAccessRule rule in Directory.GetAccessControl(folder).
				GetAccessRules(true, true, typeof(SecurityIdentifier)))
			{
				// Rules whose identity is not a SecurityIdentifier give null after the cast and
				// are compared against it.
				if (sid.CompareTo(rule.IdentityReference as SecurityIdentifier) == 0)
				{
					FileSystemRights fileSystemRights = rule.FileSystemRights;
					Console.WriteLine(fileSystemRights);

					switch (fileSystemRights & FileSystemRights.ReadData)
					{
						case FileSystemRights.Read:
						case FileSystemRights.ReadAndExecute:
						case FileSystemRights.ReadData:
							{
								bRightsExists = true;
								break;
							}

						default: { continue; }
					}

				}
			}

			return bRightsExists;

		}
		catch (UnauthorizedAccessException ac)
		{
			cGlobalSettings.oLogger.WriteLogException("DirectoryCanListFiles", ac);
			return false;
		}
		catch (DirectoryNotFoundException dic)
		{
			cGlobalSettings.oLogger.WriteLogException("DirectoryCanListFiles", dic);
			return false;
		}

		catch (Exception ex)
		{
			cGlobalSettings.oLogger.WriteLogException("DirectoryCanListFiles", ex);
			return false;
		}
	}

	public static bool DoesFileHasReadPermissions(string file)
	{
		try
		{
			bool bRightsExists = false;

			SecurityIdentifier sid =
			  new NTAccount(WindowsIdentity.GetCurrent().Name).
				Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

			foreach (FileSystemAccessRule rule in File.GetAccessControl(file).GetAccessRules(true, true, typeof(SecurityIdentifier)))
			{
				if (sid.CompareTo(rule.IdentityReference as SecurityIdentifier) == 0)
				{
					FileSystemRights fileSystemRights = rule.FileSystemRights;
					Console.WriteLine(fileSystemRights);

					switch (fileSystemRights & FileSystemRights.ReadData)
					{
						case FileSystemRights.Read:
						case FileSystemRights.ReadAndExecute:
						case FileSystemRights.ReadData:
							{
								bRightsExists = true;
								break;
							}

						default: { continue; }
					}

				}
			}

			return bRightsExists;

		}
		catch (Exception ex)
		{
			cGlobalSettings.oLogger.WriteLogException("DirectoryCanListFiles", ex);
			return false;
		}
	}


	/// <summary>
	/// Reading the ACL is used as an access probe: SUCCESS means the rules could be read, not that
	/// any particular right is granted.
	/// </summary>
	public static cEnums.eErrorCodes GetDirectoryStatus(string folder)
	{

		try
		{
			// Mono has no Windows accounts or ACLs to read: there a folder whose entries can be
			// listed is reachable, and the same exceptions below tell why one is not.
			if (Path.DirectorySeparatorChar != '\\')
			{
				Directory.GetFileSystemEntries(folder);
				return cEnums.eErrorCodes.SUCCESS;
			}
 
			SecurityIdentifier sid = new NTAccount(WindowsIdentity.GetCurrent().Name).Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

			Directory.GetAccessControl(folder).GetAccessRules(true, true,
										   typeof(SecurityIdentifier));
			return cEnums.eErrorCodes.SUCCESS;

		}
		catch (UnauthorizedAccessException uex)

		{
			cGlobalSettings.oLogger.WriteLogException("GetDirectoryStatus", uex);
			return cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;

		}

		catch (DirectoryNotFoundException dirNotFound)
		{
			cGlobalSettings.oLogger.WriteLogException("GetDirectoryStatus", dirNotFound);

			return cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;

		}
		catch (Exception ex)
		{
			int nLastError = WinErrors.LogWin32Error();

			cEnums.eErrorCodes clientErrorCode = cEnums.eErrorCodes.BACKUP_FAILED;
			//Check what python cloud side is expecting.
			if (ex is UnauthorizedAccessException)
			{
				clientErrorCode = cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
			}
			else if (ex is DirectoryNotFoundException)
			{
				clientErrorCode = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
			}
			else if (ex is DriveNotFoundException)
			{
				clientErrorCode = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
			}
			else if (ex is FileNotFoundException)
			{
				clientErrorCode = cEnums.eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
			}
			else if (ex is PathTooLongException)
			{
				clientErrorCode = cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
			}
            else if(ex is InvalidOperationException)
            {
                try
                {
                    if(!new DirectoryInfo(folder).Exists)
                    {
                        clientErrorCode = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
                    }
                    else
                    {
                        clientErrorCode = cEnums.eErrorCodes.BACKUP_FAILED;
                    }

                    
                }
                catch(Exception exc)
                {
                    cGlobalSettings.oLogger.WriteLogException(
            string.Format("GetDirectoryStatus, nLastError:{0}", nLastError), exc);

                }
                finally
                {
                    

                }



            }
			else
			{
				clientErrorCode = cEnums.eErrorCodes.BACKUP_FAILED;
			}

			cGlobalSettings.oLogger.WriteLogException(
			string.Format("GetDirectoryStatus, nLastError:{0}", nLastError), ex);
 

			return clientErrorCode;
		}
	}


	public static cEnums.eErrorCodes GetFileStatus(string sFilePath)
	{
		FileStream fs = null;
		try
		{
			 // FileShare.ReadWrite lets the open succeed while another process has the file open
			 // for writing, so only real access or sharing conflicts surface as errors.
			 fs  = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			return cEnums.eErrorCodes.SUCCESS;
		}
		catch (UnauthorizedAccessException uex)
		{
			cGlobalSettings.oLogger.WriteLogException("GetFileStatus.FileName:" + sFilePath, uex);

			return cEnums.eErrorCodes.CLIENT_FILE_ACCESS_DENIED;

		}

		catch (FileNotFoundException fex)
		{
			cGlobalSettings.oLogger.WriteLogException("GetFileStatus.FileName:" + sFilePath, fex);
			return cEnums.eErrorCodes.BACKUP_FAILED_FILE_NOT_FOUND;
		}
		catch (IOException IOex)
		{
			int nLastError = Marshal.GetLastWin32Error();
			cGlobalSettings.oLogger.WriteLogException("GetFileStatus.FileName" + sFilePath + "Last error code=" + nLastError.ToString(), IOex);

			// Marshal.GetLastWin32Error is read right after the failed open, before any logging
			// call can overwrite it.
			switch ((SystemErrorCodes)nLastError)
			{
				case SystemErrorCodes.ERROR_FILE_NOT_FOUND:
				case SystemErrorCodes.ERROR_PATH_NOT_FOUND:
					{
						return cEnums.eErrorCodes.BACKUP_FAILED_FILE_NOT_FOUND;
					}

				case SystemErrorCodes.ERROR_ACCESS_DENIED:
					{
						return cEnums.eErrorCodes.CLIENT_FILE_ACCESS_DENIED;
					}

				case SystemErrorCodes.ERROR_SHARING_VIOLATION:
					{
						return cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION;
					}
				default:
					{
						try
						{
							FileInfo fInfo = new FileInfo(sFilePath);

							if (!fInfo.Exists)
							{
								return cEnums.eErrorCodes.BACKUP_FAILED_FILE_NOT_FOUND;
							}

						}
						catch (Exception ex)
						{
							cGlobalSettings.oLogger.WriteLogException("GetFileStatus.1st Time Reading file failed check for existence of file,filename=" + sFilePath + "Last error code=" + nLastError.ToString(), ex);

						}
						return cEnums.eErrorCodes.BACKUP_FAILED;
					}
			}


		}
		catch (Exception ex)
		{
			cGlobalSettings.oLogger.WriteLogException("GetFileStatus.FileName:" + sFilePath, ex);

			return cEnums.eErrorCodes.BACKUP_FAILED;
		}
		finally
		{
			// fs stays null when the open throws, so disposal goes through TryDispose rather than
			// a direct Dispose.
			fs.TryDispose();
			fs = null;
		}
	}

	//This should be called only when the backup has failed
	public static cEnums.eErrorCodes CheckPermissonsToCreateFileFolder(string dirpath, cEnums.eErrorCodes defaultErrorCode)
	{
		cEnums.eErrorCodes eRet = cEnums.eErrorCodes.SUCCESS; // Default to no error


		try
		{
			string sFileName = Path.GetRandomFileName();

			string sFilePath2Create2 = PathEx.Combine(dirpath, sFileName); //Could be created at the top level.

			// The folder probe uses the random name without its extension so it differs from the
			// file probe's name in the same directory.
			string sPathFr2cCreateFolder2 = PathEx.Combine(dirpath, Path.GetFileNameWithoutExtension(sFileName)); //Could be created at the top level.

			// An existing entry with the random name is left untouched, so nothing of the user's
			// is deleted; the probe is simply skipped in that case.
			if (!Directory.Exists(sPathFr2cCreateFolder2))
			{
				Directory.CreateDirectory(sPathFr2cCreateFolder2);
				Directory.Delete(sPathFr2cCreateFolder2);
			}

			if (!File.Exists(sFilePath2Create2))
			{
				using (FileStream fs = File.Create(sFilePath2Create2))
				{
					fs.Close();
					fs.Dispose();
				}
				File.Delete(sFilePath2Create2);
			}



		}
		catch (Exception ex)
		{
			int nLastError = WinErrors.LogWin32Error();


			//Check what python cloud side is expecting.
			if (ex is UnauthorizedAccessException)
			{
				eRet = cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED;
			}
			else if (ex is DirectoryNotFoundException)
			{
				//This usually won't happen.
				eRet = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
			}
			else if (ex is DriveNotFoundException)
			{
				eRet = cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION;
			}
			else if (ex is FileNotFoundException)
			{
				//File not found can mean basically any of the missing folder here.
				eRet = cEnums.eErrorCodes.CIIENT_FILENOTFOUNDEXCEPTION;
			}
			else if (ex is PathTooLongException)
			{
				eRet = cEnums.eErrorCodes.CLIENT_PATH_TOO_LONG;
			}
			else if (ex is IOException)
			{
				// Only a sharing violation gets its own code among generic IOExceptions; every
				// other I/O failure reports the caller's default.
				if (nLastError == (int)SystemErrorCodes.ERROR_SHARING_VIOLATION)//It could be sharing violation
				{
					//Valid sharing violation.
					//This require fix in cloud side
					eRet = cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION;
				}
				else
				{
					eRet = defaultErrorCode;

				}
			}
			else
			{
				eRet = defaultErrorCode;
			}

			cGlobalSettings.oLogger.WriteLogException(
			   "CheckPermissonsToCreateFileFolder. Last Win32 error:" + nLastError, ex);




		}
		return eRet;
	}


	public static void SafeDelete(string path)
	{
		try
		{
			if (!string.IsNullOrEmpty(path))
			{
				if (File.Exists(path))
					File.Delete(path);
			}

		}
		catch (Exception ex)
		{
			cGlobalSettings.oLogger.WriteLogException("SafeDelete", ex);

		}
	}
	public static bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
	{
		bool bRetVal = false;
		try
		{


            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            // Listing subdirectories before the existence check means a missing source throws from
            // GetDirectories rather than from the explicit throw below.
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Existing files at the destination are not overwritten; any clash throws and the
                // whole copy reports false, leaving earlier copied files in place.
                file.CopyTo(temppath, false);
            }


            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Recursion failures are logged inside the nested call and make the outer copy
                    // return false.
                    if (!DirectoryCopy(subdir.FullName, temppath, copySubDirs))
                        return false;
                }

            }
            bRetVal = true;
		}
		catch (Exception ex)
		{

			cGlobalSettings.oLogger.WriteLogVerbose("DirectoryCopy failed", ex);
			bRetVal = false;
		}
		return bRetVal;
	}
}
