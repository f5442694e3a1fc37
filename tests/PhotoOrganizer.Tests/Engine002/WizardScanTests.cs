using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// The wizard's own scan: frmWizard.ScanThread over the chosen folder, through the engine to
    /// the organized photos and the run's history.
    /// </summary>
    [Collection("PhotoOrganizerUI")]
    public class WizardScanTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "e2w_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private frmWizard oWizard;

        public void Dispose()
        {
            try { if (oWizard != null) oWizard.Close(); if (oMainForm != null) oMainForm.Close(); } catch (Exception) { }
            cGlobalSettings.FreeSqliteObjects(false);
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }

        [Fact]
        public void ScanThread_OrganizesTheChosenFolder()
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

            string sPhotos = Path.Combine(sRoot, "photos");
            string a = Path.Combine(sPhotos, "a.jpg");
            Directory.CreateDirectory(sPhotos);
            EngineFixture.MakeJpegFile(a, 48, new DateTime(2019, 3, 4, 10, 11, 12), 1);
            cGlobal.oOrganizeSettings.Folder.Destination = Path.Combine(sRoot, "organized");
            cGlobal.oOrganizeSettings.MinFileSize = 0;
            cGlobal.listScanPath.Clear();
            cGlobal.listScanPath.Add(new cScanPaths { strPath = sPhotos, pathType = cEnums.ePathType.eFolder, isSelected = true });

            oWizard.ScanThread(false);

            Assert.Equal(1, oWizard.TotalOrganizedPhotos);
            string sOrganizedFolder = Path.Combine(cGlobal.oOrganizeSettings.Folder.Destination, cGlobalSettings.PhotoOrganizerFolderCore);
            Assert.Single(Directory.GetFiles(sOrganizedFolder, "*.jpg", SearchOption.AllDirectories));
        }
    }
}
