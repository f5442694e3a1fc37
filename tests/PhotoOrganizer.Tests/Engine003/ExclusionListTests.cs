using System.Collections.Generic;
using System.IO;
using QuareRel.Engine.DataParser;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // The user's exclusions decide which scanned paths the backup skips (cExclusionList as FillExclusionList leaves it).
    [Collection("Backup engine")]
    public class ExclusionListTests
    {
        [Fact]
        public void IsPathExcluded_TakesFilesWhateverTheirCase_FoldersWithTheirContents_AndMacTempFiles()
        {
            Engine003Env.Init();
            cExclusionList oList = new cExclusionList();
            oList.lsFileExclusionList = new List<string> { @"c:\data\b.doc", @"c:\data\notes.txt", @"c:\data\a.txt" };
            oList.lsFileExclusionList.Sort();
            oList.CustomFolderExclusionList = QuareRel.Engine.Settings.cGlobalSettings.CreateRegexfromList(new List<string> { @"c:\temp" });

            Assert.True(oList.IsPathExcluded(@"C:\Data\Notes.TXT", PhotoOrganizer.cClientEnum.eExclusionItemType.FILE));
            Assert.False(oList.IsPathExcluded(@"C:\Data\other.txt", PhotoOrganizer.cClientEnum.eExclusionItemType.FILE));
            Assert.True(oList.IsPathExcluded(@"C:\Temp\sub\x.jpg", PhotoOrganizer.cClientEnum.eExclusionItemType.FOLDER));
            Assert.False(oList.IsPathExcluded(@"C:\Temporary\x.jpg", PhotoOrganizer.cClientEnum.eExclusionItemType.FOLDER));
            Assert.True(oList.IsPathExcluded(@"C:\Photos\._IMG_1.jpg", PhotoOrganizer.cClientEnum.eExclusionItemType.FILE));
        }

        [Fact]
        public void AddAutoExclusion_PutsTheFileInTheBackupsRules_AndDeleteAutoExclusionTakesItOut()
        {
            using (Backup.BackupJobEnv oEnv = new Backup.BackupJobEnv())
            {
                oEnv.SignUpAndIn();
                Assert.True(QuareRel.Engine.Settings.cSettings.InitLoginDetails(false));
                string sPhoto = Path.Combine(oEnv.sRoot, "beach.jpg");
                File.WriteAllText(sPhoto, "photo");

                Assert.True(new cExclusionList().AddAutoExclusion(sPhoto));
                Assert.Contains(sPhoto.ToLower(), QuareRel.Engine.Settings.cGlobalSettings.scannerRules.ExcludedFilesList);
                Assert.True(new cExclusionList().DeleteAutoExclusion(sPhoto));
                Assert.DoesNotContain(sPhoto.ToLower(), QuareRel.Engine.Settings.cGlobalSettings.scannerRules.ExcludedFilesList);
            }
        }
    }
}
