using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.PhotoOrganizerUI
{
    /// <summary>
    /// The organize wizard, opened over the main window the program's start sequence builds: it
    /// opens on its first page (where the photos come from), and its custom folder dialog turns
    /// the parts the user gives into the folder path.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "WizardTests_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private frmWizard oWizard;

        private frmWizard OpenWizard()
        {
            cGlobalSettings._G_APP_USER_DATA = sRoot;
            cGlobal.InitAll();
            Directory.CreateDirectory(Path.GetDirectoryName(cGlobalSettings.GetPhotosDBPath()));
            oMainForm = Program.Start(new string[0]);
            oMainForm.Show();
            Application.DoEvents();
            oWizard = new frmWizard();
            oWizard.Show();
            Application.DoEvents();
            return oWizard;
        }

        private static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void Wizard_OpensOnThePageWherePhotosComeFrom()
        {
            frmWizard wizard = OpenWizard();

            Assert.Same(wizard, AppForms.oWizard);
            Assert.Equal(cClientEnum.eWizardView.eViewImportPhotos, cGlobal.CurrentWizardView);
            Assert.True(wizard.ucWizBorder.pnl_main.Controls.Contains(wizard.oWizardHome));
            Assert.False(string.IsNullOrEmpty(wizard.ucWizProgress.lblSelectLocation.Text));
        }

        [Fact]
        public void CustomFolder_PartsBecomeTheFolderPath()
        {
            frmWizard wizard = OpenWizard();
            using (frmWizardCustomFolder dialog = new frmWizardCustomFolder())
            {
                wizard.oWizCustomFolder = dialog;
                dialog.Show();
                Application.DoEvents();

                // A token part and a text part: the year the photo was taken, then "Trips".
                Field<ComboBox>(dialog, "cb1_customFolder1").Text = "<<DateTakenYear:1>>";
                Field<ComboBox>(dialog, "cb2_customFolder1").Text = " Trips ";

                Assert.Equal("<<DateTakenYear:1>>", wizard.localOrganizeSettings.CustomFolder1.Option1.Customtext);
                Assert.Equal(DateTime.Now.ToString("yyyy") + "Trips", Field<Label>(dialog, "lblCustom1").Text);
                dialog.Close();
            }
        }

        public void Dispose()
        {
            if (oWizard != null)
                oWizard.Close();
            if (oMainForm != null)
                oMainForm.Close();
            if (cGlobal.sqliteLogger != null && cGlobal.sqliteLogger.osqlDBWriter != null)
                cGlobal.sqliteLogger.osqlDBWriter.CloseDbConnection();
            try { Directory.Delete(sRoot, true); } catch (IOException) { }
        }
    }
}
