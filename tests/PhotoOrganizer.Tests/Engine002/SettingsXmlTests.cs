using System.Collections.Generic;
using System.IO;
using System.Linq;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// The organize settings file, and the excluded and protected folder files, as the settings
    /// screens use them.
    /// </summary>
    [Collection("Engine002")]
    public class SettingsXmlTests : EngineFixture
    {
        [Fact]
        public void OrganizeSettings_AreCreatedLoadedAndUpdated()
        {
            Assert.True(File.Exists(cGlobalSettings.xmlOrganizeSettings));
            cOrganizeSettings oLoaded = null;
            csXmlOperations.LoadSettingsFromXML(ref oLoaded);
            Assert.Equal(20480, oLoaded.MinFileSize);
            Assert.Equal(oSettings.FileName.FilePrefix, oLoaded.FileName.FilePrefix);

            oLoaded.IsMovePhotos = true;
            oLoaded.Folder.Destination = sPhotos;
            oLoaded.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YearMonthDate;
            csXmlOperations.UpdateSettingsInXML(oLoaded);

            cOrganizeSettings oReloaded = null;
            csXmlOperations.LoadSettingsFromXML(ref oReloaded);
            Assert.True(oReloaded.IsMovePhotos);
            Assert.Equal(sPhotos, oReloaded.Folder.Destination);
            Assert.Equal((int)cEnums.SubFolderFormat.YearMonthDate, oReloaded.Folder.SubFolder.EnumIndex);
        }

        [Fact]
        public void ExcludedAndProtectedFolders_AreAddedAndRemoved()
        {
            string sOne = Path.Combine(sRoot, "one"), sTwo = Path.Combine(sRoot, "two");
            // As at start: nothing read yet.
            cGlobalSettings.listExcludedFolder = null;
            cGlobalSettings.listProtectedFolders = null;
            csExcludedFolders.GetExcludedFolderList();
            csExcludedFolders.AddFolderToExcludeList(sOne);
            csExcludedFolders.AddFolderToExcludeList(sTwo);
            csExcludedFolders.RemoveFolderToExcludeList(sOne);
            cGlobalSettings.listExcludedFolder = null;
            Assert.Equal(new[] { sTwo }, csExcludedFolders.GetExcludedFolderList().ToArray());

            xmlProtected.addXmlElement(sOne, 1);
            xmlProtected.addXmlElement(sTwo, 0);
            xmlProtected.removeXmlElement(sOne);
            cGlobalSettings.listProtectedFolders = null;
            xmlProtected.xmlToList();
            Assert.Equal(new Dictionary<string, int> { { sTwo, 0 } }, cGlobalSettings.listProtectedFolders);
        }
    }
}
