using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Job9
{
    /// <summary>
    /// The organize wizard run from its pages, as a user runs it from the main window's Import:
    /// a source folder, a destination, then Next through the pages until the summary.
    /// </summary>
    [Collection("PhotoOrganizerUI")]
    public class OrganizeWizardTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "job9_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private frmWizard oWizard;

        private frmWizard OpenWizard()
        {
            // A new user: the program's data folder (Application.UserAppDataPath) under a fresh config folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(sRoot, "config"));
            cGlobalSettings._G_APP_USER_DATA = null;
            cGlobal.InitAll();
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Application.DoEvents();
            oWizard = new frmWizard();
            oWizard.Show();
            Application.DoEvents();
            return oWizard;
        }

        // The engine tests' JPEG maker (EXIF DateTimeOriginal when a date is given).
        private static void Jpeg(string sPath, int nSize, DateTime? dtTaken, int nSeed)
        {
            typeof(Engine002.EngineFixture).GetMethod("MakeJpeg", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { sPath, nSize, dtTaken, nSeed });
        }

        private static object Call(object o, string sName, params object[] args)
        {
            return o.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
        }

        private static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private void Next()
        {
            Call(oWizard, "btnWizardNext_Click", oWizard, EventArgs.Empty);
            Application.DoEvents();
        }

        [Fact]
        public void Wizard_OrganizesTheSourceFolderIntoTheDestination()
        {
            string sPhotos = Path.Combine(sRoot, "photos");
            string sDest = Path.Combine(sRoot, "dest");
            Directory.CreateDirectory(sDest);
            DateTime dtTaken = new DateTime(2019, 3, 4, 10, 11, 12);
            // Two photos over the wizard's 20 KB minimum, a copy of one, and a small one.
            Jpeg(Path.Combine(sPhotos, "a.jpg"), 400, dtTaken, 1);
            Jpeg(Path.Combine(sPhotos, "sub", "b.jpg"), 400, dtTaken.AddDays(1), 2);
            File.Copy(Path.Combine(sPhotos, "a.jpg"), Path.Combine(sPhotos, "a copy.jpg"));
            Jpeg(Path.Combine(sPhotos, "small.jpg"), 16, dtTaken, 3);

            frmWizard wizard = OpenWizard();
            wizard.oWizardHome.rb_ScanFolder.Checked = true;
            wizard.oWizardHome.addSelectedPath(true, false, sPhotos, cEnums.ePathType.DIR_PATH);
            Next();
            Assert.Equal(cClientEnum.eWizardView.eViewOrganizeSettings, cGlobal.CurrentWizardView);
            Field<TextBox>(wizard.oWizardOrganizeSettings, "textboxDestPath").Text = sDest;
            Next();
            Next();
            Assert.Equal(cClientEnum.eWizardView.eViewExcludeSettings, cGlobal.CurrentWizardView);
            Next();
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            while (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eVieworganizedResult && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(cClientEnum.eWizardView.eVieworganizedResult, cGlobal.CurrentWizardView);
            string[] organized = Directory.GetFiles(sDest, "*.jpg", SearchOption.AllDirectories);
            Assert.Equal(2, organized.Length);
        }

        public void Dispose()
        {
            if (oWizard != null)
                oWizard.Close();
            if (oMainForm != null)
                oMainForm.Close();
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            if (Environment.GetEnvironmentVariable("JOB9_KEEP") == null) try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
