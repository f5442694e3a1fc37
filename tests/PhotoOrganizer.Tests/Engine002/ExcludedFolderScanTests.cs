using System;
using System.IO;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    /// <summary>
    /// Settings, File filters: a folder added to the excluded folders is left out of the next scan.
    /// </summary>
    [Collection("Engine002")]
    public class ExcludedFolderScanTests : EngineFixture
    {
        [Fact]
        public void ScanThread_SkipsTheExcludedFolder()
        {
            string sPrivate = Path.Combine(sPhotos, "private");
            MakeJpeg(Path.Combine(sPhotos, "a.jpg"), 48, new DateTime(2019, 3, 4, 10, 11, 12), 1);
            MakeJpeg(Path.Combine(sPrivate, "b.jpg"), 48, new DateTime(2019, 5, 6, 10, 11, 12), 2);
            csExcludedFolders.GetExcludedFolderList();
            csExcludedFolders.AddFolderToExcludeList(sPrivate);

            int nScanId;
            Assert.Equal(1, RunWizard(out nScanId));
        }
    }
}
