using System.Collections.Generic;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // The scan leaves out the excluded folders (and what lies under them) and keeps only picture extensions.
    public class ScannerRulesTests
    {
        [Fact]
        public void ExcludedFolderCoversItsSubfolders_NotASiblingWithTheSamePrefix_AndPicturesAreKeptByExtension()
        {
            ScannerRules oRules = new ScannerRules(1, 1);
            oRules.ExcludedDirectoryList = new List<string> { @"c:\photos\private\" };

            Assert.True(oRules.IsDirectoryIgnored(@"c:\photos\private"));
            Assert.True(oRules.IsDirectoryIgnored(@"c:\Photos\Private\2019"));
            Assert.False(oRules.IsDirectoryIgnored(@"c:\photos\private2"));
            Assert.True(oRules.IsDirectoryIgnored(@"c:\$recycle.bin\s-1-5"));

            Assert.Matches(oRules.PicturePattern, ".JPG");
            Assert.DoesNotMatch(oRules.PicturePattern, ".txt");
        }
    }
}
