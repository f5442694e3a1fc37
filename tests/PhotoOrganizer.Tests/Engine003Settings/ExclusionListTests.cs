using System.Collections.Generic;
using QuareRel.Engine.DataParser;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // The user's exclusions decide which scanned paths the backup skips (cExclusionList as FillExclusionList leaves it).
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
    }
}
