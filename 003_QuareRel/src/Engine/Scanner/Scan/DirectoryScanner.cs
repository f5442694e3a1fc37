/*
 * Walks a directory tree recursively and records, for each visited directory, the files that pass
 * the scanner rules into the shared scan data, keyed by the directory path. Start checks the root
 * against the global ignore rules and hands ScanDirectory to the inherited Invoke. ScanDirectory
 * first lists the directory's files through GetFiles, then descends through GetDirectories, which
 * checks each subdirectory against the same rules and a path-length limit before calling
 * ScanDirectory again. Exceptions are logged at each step, so one unreadable file or folder does
 * not end the walk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Scanner.Scan
{
	public class DirectoryScanner : PhotoOrganizer.IOExceptionHandler
	{
		public Int64 nFileCount = 0;
		public cScanData m_oScanData;

		public DirectoryScanner(cScanData oScanData)
		{
			this.m_oScanData = oScanData;
		}

		public void Dispose()
		{
		}

		public bool Start(string directory, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
		{
			DirectoryInfo fqDirectory = new DirectoryInfo(directory);
			// A root that is ignored by name or by attributes is not scanned at all.
			if (!cGlobalSettings.scannerRules.IsDirectoryIgnored(fqDirectory.FullName)
				&& !cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(fqDirectory.FullName, fqDirectory.Attributes))
			{
				this.Invoke(delegate () {
					return ScanDirectory(fqDirectory, scanBackupType);
				});
			}

			// Returns true whether or not the root was scanned.
			return true;
		}

		public bool ScanDirectory(System.IO.DirectoryInfo di, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
		{
			// Files and subdirectories are in separate try blocks, so a failure while listing
			// files still lets the subdirectories be scanned, and the reverse.
			try
			{
				GetFiles(di, scanBackupType);
			}
			catch (UnauthorizedAccessException ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetFiles : access denied", ex);
			}
			catch (DirectoryNotFoundException ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetFiles : directory not found", ex);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetFiles : ", ex);
			}

			try
			{
				GetDirectories(di, scanBackupType);
			}
			catch (UnauthorizedAccessException ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetDirectories : access denied", ex);
			}
			catch (DirectoryNotFoundException ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetDirectories : directory not found", ex);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("GetDirectories : ", ex);
			}

			return true;
		}

		public void GetFiles(System.IO.DirectoryInfo di, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
		{
			List<System.IO.FileInfo> arrFiles = new List<System.IO.FileInfo>();
			arrFiles.AddRange(di.GetFiles());

			List<cFileItem> arrSqlFileItems = new List<cFileItem>(arrFiles.Count);

			foreach (System.IO.FileInfo fi in arrFiles)
			{
				try
				{
					// Files whose full path is longer than 259 characters are left out; a
					// 260-character path is skipped.
					if (!cGlobalSettings.scannerRules.IsFileAttributesIgnored(fi.FullName, fi.Attributes) && fi.FullName.Length <= 259)
					{
						// Name and extension are lowercased, and IsWatchItem is 1 only for a WATCH
						// scan.
						arrSqlFileItems.Add(new cFileItem()
						{
							FileName = fi.Name.ToLower(),
							FileSize = fi.Length,
							Status = 1,
							FileExt = fi.Extension.ToLower(),
							IsWatchItem = scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.WATCH ? (short)1 : (short)0,
							CustomType = (short)cClientEnum.CATALOG_TYPE.FILE,
						});
					}
				}
				catch (UnauthorizedAccessException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("Problem setting up thread : access denied", ex);
				}
				catch (DirectoryNotFoundException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("Problem setting up thread : directory not found", ex);
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("Problem setting up thread : ", ex);
				}
			}

			// The key is the lowercased path with any trailing backslash removed. An entry is
			// added even when no file qualifies, but not when di.GetFiles throws.
			m_oScanData.DtAllFiles.Add(FileFunctions.RemoveEndBackSlash(di.FullName.ToLower()), new cDirectoryFileItem((short)cClientEnum.STATUS.DISABLED, arrSqlFileItems));
		}

		public void GetDirectories(System.IO.DirectoryInfo di, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
		{
			foreach (System.IO.DirectoryInfo fi1 in di.GetDirectories())
			{
				try
				{
					// Subdirectories with a full path over 248 characters are skipped, as are ones
					// the rules ignore. A rule check that throws also skips that subdirectory.
					if (cGlobalSettings.scannerRules.IsDirectoryIgnored(fi1.FullName) || cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(fi1.FullName, fi1.Attributes) || fi1.FullName.Length > 248)
					{
						continue;
					}
				}
				catch (UnauthorizedAccessException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("IgnoreDirectory : access denied", ex);
					continue;
				}
				catch (DirectoryNotFoundException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("IgnoreDirectory : directory not found", ex);
					continue;
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("IgnoreDirectory : ", ex);
					continue;
				}
				try
				{
					// Recursion depth follows the depth of the directory tree.
					this.ScanDirectory(fi1, scanBackupType);
				}
				catch (UnauthorizedAccessException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("ScanDirectory : access denied", ex);
				}
				catch (DirectoryNotFoundException ex)
				{
					cGlobalSettings.oLogger.WriteLogException("ScanDirectory : directory not found", ex);
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("GetDirectories : ", ex);
				}
			}
		}
	}
}
