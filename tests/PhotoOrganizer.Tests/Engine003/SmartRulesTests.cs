using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuareRel.Engine.Scanner;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // The smart backup rules: the default rule file, the user's copy made from it, and the patterns built from rules.
    public class SmartRulesTests
    {
        [Fact]
        public void Init_WritesTheDefaultRules_AndGivesTheUserACopyOfThem()
        {
            Engine003Env.Init();
            File.Delete(QuareRel.Engine.Settings.cGlobalSettings.GetUserSmartBackupRulesPath());
            File.Delete(QuareRel.Engine.Settings.cGlobalSettings.GetDefaultSmartBackupRulesPath());

            SBRulesUser oRules = new SBRulesUser();

            Assert.Equal(new[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 }, oRules.LsSmartRuleDefault.Select(x => x.Id));
            List<SmartRule> lsSaved = null;
            Assert.True(oRules.LoadRules(QuareRel.Engine.Settings.cGlobalSettings.GetUserSmartBackupRulesPath(), ref lsSaved));
            Assert.Equal(oRules.LsSmartRuleDefault.Select(x => x.Id + x.ext + string.Join(";", x.path)),
                         lsSaved.Select(x => x.Id + x.ext + string.Join(";", x.path)));
        }

        [Fact]
        public void CreateRegexExp_OfAnExtensionList_MatchesEachExtensionOnlyAtTheEnd()
        {
            Engine003Env.Init();
            SBRulesUser oRules = new SBRulesUser();

            var oPattern = oRules.CreateRegexExp("PDF, .epub,pdf");

            Assert.Matches(oPattern, @"c:\books\guide.pdf");
            Assert.Matches(oPattern, @"c:\books\novel.epub");
            Assert.DoesNotMatch(oPattern, @"c:\pdf files\notes.txt");
        }
    }
}
