using System;
using System.IO;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Tests.Engine002;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Job13
{
    /// <summary>
    /// Settings, File filters: a folder added to the excluded folders is left out of the next scan.
    /// </summary>
    [Collection("PhotoOrganizerUI")]
    public class ExcludedFolderScanTests : IDisposable
    {
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "j13x_" + Guid.NewGuid().ToString("N"));
        private frmMainForm oMainForm;
        private frmWizard oWizard;

        public void Dispose()
        {
            try { if (oWizard != null) oWizard.Close(); if (oMainForm != null) oMainForm.Close(); } catch (Exception) { }
            cGlobalSettings.FreeSqliteObjects(false);
            cGlobalSettings.listExcludedFolder = null;
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }

        [Fact]
        public void ScanThread_SkipsTheExcludedFolder()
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

            string sPhotos = Path.Combine(sRoot, "photos"), sPrivate = Path.Combine(sPhotos, "private");
            Directory.CreateDirectory(sPrivate);
            EngineFixture.MakeJpegFile(Path.Combine(sPhotos, "a.jpg"), 48, new DateTime(2019, 3, 4, 10, 11, 12), 1);
            EngineFixture.MakeJpegFile(Path.Combine(sPrivate, "b.jpg"), 48, new DateTime(2019, 5, 6, 10, 11, 12), 2);
            cGlobal.oOrganizeSettings.Folder.Destination = Path.Combine(sRoot, "organized");
            cGlobal.oOrganizeSettings.MinFileSize = 0;
            cGlobal.listScanPath.Clear();
            cGlobal.listScanPath.Add(new cScanPaths { strPath = sPhotos, pathType = cEnums.ePathType.eFolder, isSelected = true });
            cGlobalSettings.xmlExludedFoldersPath = Path.Combine(sRoot, "ExcludedFiles.xml");
            cGlobalSettings.listExcludedFolder = null;
            csExcludedFolders.GetExcludedFolderList();
            csExcludedFolders.AddFolderToExcludeList(sPrivate);

            oWizard.ScanThread(false);

            Assert.Equal(1, oWizard.TotalOrganizedPhotos);
        }
    }
}
