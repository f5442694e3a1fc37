using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    [CollectionDefinition("Engine002", DisableParallelization = true)]
    public class Engine002Collection { }

    /// <summary>
    /// A fresh user-data folder, database and settings for each test, set up the way the program's
    /// start does it (cGlobalSettings paths, the SQLite logger), and the organize wizard's run over it.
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
            cGlobalSettings.listExcludedFolder = null;

            cGlobalSettings.sqliteLogger = new cSqliteLogger();
            Assert.Equal(eErrorCodes.SUCCESS, cGlobalSettings.sqliteLogger.InitDB());

            csXmlOperations.createSettingsXmLDocument(ref oSettings);
            oSettings.Folder.Destination = Path.Combine(sRoot, "organized");
            oSettings.MinFileSize = 0;
        }

        private readonly int nUserMachineIdBefore;
        private frmMainForm oMainForm;
        private frmWizard oWizard;

        public void Dispose()
        {
            if (oWizard != null)
                oWizard.Close();
            if (oMainForm != null)
                oMainForm.Close();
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
        /// The program's start over this folder (the main window, in English) and the organize wizard opened over it,
        /// once a test.
        /// </summary>
        protected frmWizard OpenWizard()
        {
            if (oWizard == null)
            {
                oMainForm = Program.Start(new string[0]);
                // The program reads its language file from its own folder; a test run starts in the
                // runner's folder, so the same file is read from the test's folder.
                ScanEngine.Utils.cIniFile oIni = new ScanEngine.Utils.cIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EN_US.ini"));
                foreach (string sSection in oIni.GetSectionNames())
                    foreach (var oEntry in oIni.GetSectionValuesAsList(sSection))
                        ScanEngine.cGlobal.dResStrings[oEntry.Key.ToUpper()] = oEntry.Value;
                oMainForm.Show();
                Application.DoEvents();
                oWizard = new frmWizard();
                oWizard.Show();
                Application.DoEvents();
            }
            return oWizard;
        }

        /// <summary>
        /// The wizard's run over the photos folder with oSettings, as its last page starts it: the settings become
        /// cGlobal.oOrganizeSettings, then frmWizard.ScanThread (StartScanImportPhotos: scan, hashes and EXIF, exact
        /// duplicates out, Organize, the run's ScanHistory and OrganizeHistory rows). Gives back the organized count;
        /// nScanId is the run's ScanHistory row.
        /// </summary>
        protected int RunWizard(out int nScanId)
        {
            OpenWizard();
            cGlobal.oOrganizeSettings = oSettings;
            cGlobal.listScanPath.Clear();
            cGlobal.listScanPath.Add(new cScanPaths { strPath = sPhotos, pathType = cEnums.ePathType.eFolder, isSelected = true });
            oWizard.ScanThread(false);
            nScanId = (int)typeof(frmWizard).GetField("iResultLogId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oWizard);
            return oWizard.TotalOrganizedPhotos;
        }

        protected static System.Data.DataTable Select(cSQliteFunction oDb, string sQuery)
        {
            return oDb.SelectData(sQuery).Tables[0];
        }

        /// <summary>A query whose WHERE takes one number as the parameter @sName, through the program's own parameterized select.</summary>
        protected internal static System.Data.DataTable Select(cSQliteFunction oDb, string sQuery, string sWhere, string sName, int nValue)
        {
            return oDb.SelectData(sQuery, sWhere, new[] { sName }, new[] { (byte)cSQliteFunction.DataType.Number }, new[] { nValue.ToString() }).Tables[0];
        }
    }
}
