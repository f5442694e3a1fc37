using System;
using System.Collections.Concurrent;
using System.IO;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Tests.Engine002;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Job9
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
            cDuplicateHistory oOrganize;
            int counter;
            ConcurrentDictionary<int, cImageFileInfo> ImportCountList = Import(out oOrganize, out counter);
            int totalDuplicatesMoved = 0;
            cClientEnum.ORGANIZE_FINAL_STATUS oResultStatus = cClientEnum.ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
            Assert.Equal(1, new OrganizePhotos().Organize(ref ImportCountList, oOrganize, oSettings, ref totalDuplicatesMoved, ref oResultStatus));

            string sName = Path.GetFileName(Assert.Single(Directory.GetFiles(oSettings.Folder.Destination, "*.jpg", SearchOption.AllDirectories)));
            string sPattern = cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oSettings.FileName.FileDateFormat,
                (cEnums.ShootingDateDelimiter)oSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)oSettings.FileName.FileDatePattern);
            Assert.StartsWith(File.GetCreationTime(sPath).Date.ToString(sPattern), sName);
        }
    }
}
