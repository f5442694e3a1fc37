using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PhotoOrganizer.Sqlite;
using QuareRel;
using QuareRel.Engine;

namespace PhotoOrganizer
{
    public static partial class Program
    {
        /// <summary>
        /// Switches that run the program without its windows in front: the silent and the
        /// scheduled scan.
        /// </summary>
        private static readonly string[] SilentSwitches = { cGlobal.ASP_CMD_PARAMS_SILENT_SCAN, cGlobal.ASP_CMD_PARAMS_ASO_SCAN_QUICK };

        static partial void StartSequence(string[] args, ref Form oMainForm)
        {
            oMainForm = Start(args);
        }

        /// <summary>
        /// The start sequence up to Application.Run: the command line, the global values, the
        /// language strings, the splash screen, the settings, the media database with the photos
        /// already organized, and the main window, which it returns.
        /// </summary>
        public static frmMainForm Start(string[] args)
        {
            // 1. The command line: switches are kept without their leading '/' or '-', in lower case.
            cGlobal.CURRENT_PARAM_LIST = (args ?? new string[0]).Select(x => x.Trim().TrimStart('/', '-').ToLower()).Where(x => x.Length > 0).ToList();
            cGlobal.m_bSilentApp = cGlobal.CURRENT_PARAM_LIST.Intersect(SilentSwitches).Any();

            // 2. Paths, loggers and fonts, then the values of this machine.
            cGlobal.InitAll();
            cGlobal.loadAppValues();

            // 3. The language strings, before any form is built: the form constructors load them.
            cGlobal.LoadStringsFromINI();
            // The TalreLinUI screens read the backup side's current language (English by EN_US.ini
            // when none is chosen), so its list is loaded as well. Its texts only fill keys the
            // photo organizer's language lacks: a key keeps the text loaded first.
            ScanEngine.cGlobal.LoadStringsFromINI();

            // 4. The splash screen runs its own message loop, so it gets its own STA thread.
            if (!cGlobal.m_bSilentApp)
            {
                Thread splashThread = new Thread(TalreLinUI.SplashScreen.ShowSplashScreen);
                splashThread.SetApartmentState(ApartmentState.STA);
                splashThread.IsBackground = true;
                splashThread.Start();
                // The status text and the close reach the splash only once its window is made; a
                // close before that would leave it to open afterwards and stay. It is waited for
                // three seconds at most.
                for (int i = 0; i < 100 && !Application.OpenForms.OfType<TalreLinUI.SplashScreenForm>().Any(x => x.IsHandleCreated); i++)
                {
                    Thread.Sleep(30);
                }
            }
            TalreLinUI.SplashScreen.UdpateStatusText(cResourceManager.LoadString("PLEASE_WAIT_TEXT"));

            // 5. The organize settings and the scan folders, and the protected folders that
            // auto-mark leaves alone (FormMarkFiles keeps them).
            cGlobal.LoadSettings();
            xmlProtected.xmlToList();

            // 6. The media database, and the photos already organized with their destinations.
            cGlobal.sqliteLogger = new cSqliteLogger();
            PhotoOrganizerCore.cGlobalSettings.sqliteLogger = cGlobal.sqliteLogger;
            cGlobal.sqliteLogger.InitDB();
            cGlobal.listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            cGlobal.MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
            cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false);
            cGlobal.sqliteLogger.GetDestinationPathFromDB(ref cGlobal.listOrganizedPath);
            cGlobal.sqliteLogger.LoadSqlitefavoriteList(ref cGlobal.listFavorite);
            // The backup queue (organize runs waiting for backup), as its file holds it: the footer's queue button shows it.
            cBackupQueueData oQueue = new cBackupQueueData();
            if (cBackupQueueDataXML.GetFromXML(ref oQueue))
                oQueue.BackupQueueDataItems.Distinct(x => x.nLastScanId).ToList().ForEach(x => QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.TryAdd(x));

            // 7. The main window; Main runs it once the splash screen is gone.
            frmMainForm oMainForm = new frmMainForm();
            if (cGlobal.m_bSilentApp)
            {
                oMainForm.Shown += (s, e) => oMainForm.MinimizeAppToTray(true);
            }
            TalreLinUI.SplashScreen.CloseSplashScreen();
            return oMainForm;
        }
    }
}
