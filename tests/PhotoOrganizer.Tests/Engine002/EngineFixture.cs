using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using QuareRel.Engine.DataParser;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    [CollectionDefinition("Engine002", DisableParallelization = true)]
    public class Engine002Collection { }

    /// <summary>
    /// A fresh user-data folder, database and settings for each test, set up the way the program's
    /// start does it (cGlobalSettings paths, the SQLite logger), and the wizard's import steps as
    /// frmWizard.StartScanImportPhotos runs them.
    /// </summary>
    public abstract class EngineFixture : IDisposable
    {
        protected readonly string sRoot;
        protected string sPhotos;
        protected cOrganizeSettings oSettings;

        protected EngineFixture()
        {
            // The scanner lower-cases the paths it finds; a test may point sPhotos at a folder with capitals.
            sRoot = Path.Combine(Path.GetTempPath(), "e2_" + Guid.NewGuid().ToString("N"));
            sPhotos = Path.Combine(sRoot, "photos");
            Directory.CreateDirectory(sPhotos);

            nUserMachineIdBefore = cGlobalSettings.nUserMachineId;
            cGlobalSettings.nUserMachineId = 1;
            cGlobalSettings._G_APP_USER_DATA = Path.Combine(sRoot, "appdata");
            // InitAll names the log files after the entry assembly, which a test run does not have.
            string sDbFolder = cGlobalSettings.GetUserRevertLogDbStoredPath();
            Directory.CreateDirectory(sDbFolder);
            cGlobalSettings.oLogger = new MyLogger.cLogger(Path.Combine(sRoot, "logs"), "Engine_Logs.txt", "Engine");
            cGlobalSettings.oLoggerRBFileLog = new MyLogger.cLogger(Path.Combine(sRoot, "logs"), "Engine_RBFileLogs.txt", "Revert");
            cGlobalSettings.xmlOrganizeSettings = Path.Combine(sDbFolder, "Organizesettings.xml");
            cGlobalSettings.xmlOrganizedFoldersFile = Path.Combine(sDbFolder, "OrganizedFiles.xml");
            cGlobalSettings.xmlExludedFoldersPath = Path.Combine(sDbFolder, "ExcludedFiles.xml");
            cGlobalSettings.xmlProtectedFoldersPath = Path.Combine(sDbFolder, "ProtectedFiles.xml");
            cGlobalSettings.abortOrganize = false;
            cGlobalSettings.pauseOrganize = false;

            cGlobalSettings.sqliteLogger = new cSqliteLogger();
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.sqliteLogger.InitDB());

            csXmlOperations.createSettingsXmLDocument(ref oSettings);
            oSettings.Folder.Destination = Path.Combine(sRoot, "organized");
            oSettings.MinFileSize = 0;
        }

        private readonly int nUserMachineIdBefore;

        public void Dispose()
        {
            cGlobalSettings.nUserMachineId = nUserMachineIdBefore;
            cGlobalSettings.FreeSqliteObjects(false);
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }

        /// <summary>
        /// A JPEG of the given size in pixels; with a date it carries an EXIF DateTimeOriginal.
        /// The seed draws a pattern, so different seeds give different files of similar size.
        /// </summary>
        internal static string MakeJpegFile(string sPath, int nSize, DateTime? dtTaken, int nSeed)
        {
            return MakeJpeg(sPath, nSize, dtTaken, nSeed);
        }

        protected static string MakeJpeg(string sPath, int nSize, DateTime? dtTaken, int nSeed)
        {
            byte[] jpg;
            Random oRandom = new Random(nSeed);
            using (Bitmap bmp = new Bitmap(nSize, nSize))
            {
                for (int x = 0; x < nSize; x++)
                    for (int y = 0; y < nSize; y++)
                        bmp.SetPixel(x, y, Color.FromArgb(oRandom.Next(256), oRandom.Next(256), oRandom.Next(256)));
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Jpeg);
                    jpg = ms.ToArray();
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            if (dtTaken == null)
            {
                File.WriteAllBytes(sPath, jpg);
                return sPath;
            }
            // TIFF block: IFD0 pointing at an Exif IFD that holds DateTimeOriginal (0x9003).
            byte[] date = Encoding.ASCII.GetBytes(dtTaken.Value.ToString("yyyy:MM:dd HH:mm:ss") + "\0");
            MemoryStream tiff = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(tiff);
            bw.Write(new byte[] { 0x49, 0x49, 0x2A, 0x00 }); bw.Write(8);
            bw.Write((short)1); bw.Write((ushort)0x8769); bw.Write((short)4); bw.Write(1); bw.Write(26); bw.Write(0);
            bw.Write((short)1); bw.Write((ushort)0x9003); bw.Write((short)2); bw.Write(date.Length); bw.Write(44); bw.Write(0);
            bw.Write(date); bw.Flush();
            byte[] tiffBytes = tiff.ToArray();
            // The APP1 segment goes right after the JFIF APP0 segment.
            int nApp0End = 4 + ((jpg[4] << 8) | jpg[5]);
            using (MemoryStream o = new MemoryStream())
            {
                o.Write(jpg, 0, nApp0End);
                int nLen = tiffBytes.Length + 8;
                o.WriteByte(0xFF); o.WriteByte(0xE1); o.WriteByte((byte)(nLen >> 8)); o.WriteByte((byte)nLen);
                o.Write(Encoding.ASCII.GetBytes("Exif\0\0"), 0, 6);
                o.Write(tiffBytes, 0, tiffBytes.Length);
                o.Write(jpg, nApp0End, jpg.Length - nApp0End);
                File.WriteAllBytes(sPath, o.ToArray());
            }
            return sPath;
        }

        /// <summary>
        /// frmWizard.ScanThread and StartScanImportPhotos: the scan input saved to its XML, the
        /// temp table dropped, Scan.StartScan, then LoadSqliteToDictionary.
        /// </summary>
        protected eErrorCodes ScanAndLoad(List<string> lsIncluded, List<string> lsExcluded,
            out ConcurrentDictionary<int, cImageFileInfo> ImportCountList, out ConcurrentDictionary<string, int> tempMediaPaths)
        {
            cBackupData backupData = new cBackupData();
            backupData.IsSystemScan = 0;
            backupData.lsCustomIncludedDirectory = lsIncluded;
            backupData.lsCustomExcludedDirectory = lsExcluded;
            cBackupDataXML.SaveToXML(backupData, cGlobalSettings.GetScanDirectoriesDetailsFilePath());

            cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
            Scan oScan = new Scan();
            eErrorCodes eScanErrcode = oScan.StartScan(backupData, cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, oSettings);

            ImportCountList = new ConcurrentDictionary<int, cImageFileInfo>();
            tempMediaPaths = new ConcurrentDictionary<string, int>();
            cGlobalSettings.sqliteLogger.LoadSqliteToDictionary(false, ref ImportCountList, ref tempMediaPaths);
            cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
            return eScanErrcode;
        }

        /// <summary>
        /// The wizard's whole import: scan and load, hashes, exact duplicates out.
        /// </summary>
        protected ConcurrentDictionary<int, cImageFileInfo> Import(out cDuplicateHistory oOrganize, out int nScanned)
        {
            ConcurrentDictionary<int, cImageFileInfo> ImportCountList;
            ConcurrentDictionary<string, int> tempMediaPaths;
            Assert.Equal(eErrorCodes.SUCCESS, ScanAndLoad(new List<string> { sPhotos }, new List<string>(), out ImportCountList, out tempMediaPaths));
            nScanned = ImportCountList.Count;
            ScanPhotos oScanPhotos = new ScanPhotos();
            oScanPhotos.evtImportProgress += (s, e) => { };
            oScanPhotos.ReadAllHashes(ref ImportCountList, ref tempMediaPaths);
            oOrganize = new cDuplicateHistory();
            oOrganize.DuplicatePhotos = new List<cDupicateGroups>();
            oScanPhotos.RemoveExactPhotos(ref ImportCountList, oOrganize);
            return ImportCountList;
        }

        protected static System.Data.DataTable Select(cSQliteFunction oDb, string sQuery)
        {
            return oDb.SelectData(sQuery).Tables[0];
        }
    }
}
