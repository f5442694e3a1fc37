using System;
using System.IO;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Tests.Engine002;
using Xunit;

namespace PhotoOrganizer.Tests.OrganizeWizard
{
    /// <summary>
    /// A photo with no EXIF capture date, organized with date-based file names as the wizard runs it.
    /// </summary>
    [Collection("Engine002")]
    public class NoExifDateNameTests : EngineFixture
    {
        [Fact]
        public void DateBasedName_OfAPhotoWithNoExifDate_TakesTheFilesCreationDate()
        {
            string sPath = MakeJpeg(Path.Combine(sPhotos, "nodate.jpg"), 32, null, 1);
            oSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.DateNumber;
            int nScanId;
            Assert.Equal(1, RunWizard(out nScanId));

            string sName = Path.GetFileName(Assert.Single(Directory.GetFiles(oSettings.Folder.Destination, "*.jpg", SearchOption.AllDirectories)));
            string sPattern = cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oSettings.FileName.FileDateFormat,
                (cEnums.ShootingDateDelimiter)oSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)oSettings.FileName.FileDatePattern);
            Assert.StartsWith(File.GetCreationTime(sPath).Date.ToString(sPattern), sName);
        }
    }
}
