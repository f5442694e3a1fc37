using System;
using System.IO;
using QuareRel.Engine;
using Xunit;

namespace PhotoOrganizer.Tests.TalreLin
{
    // The screens take their texts from the language INI through cResourceManager.
    [Collection("TalreLin")]
    public class ResourceManagerTests
    {
        [Fact]
        public void LoadString_AnswersFromTheIni_WhateverTheCase_WithTheTokensFilledIn()
        {
            string sIni = Path.Combine(Path.GetTempPath(), "talrelin_" + Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(sIni, "[Default]\r\nidsTalreLinTitle=Settings\r\nidsTalreLinWelcome=Welcome to %productname%%removed%!\r\n[Other]\r\nidsTalreLinFolder=Files in %folder%\r\n");
            try
            {
                cResourceManager.LoadStringsFromIni(new cLanguageSettings(sIni, "English", "English", "Restart", "Setup/English.mofo", 10,
                    PhotoOrganizer.cClientEnum.LanguageIdentifier.English_US, null, "English"));

                Assert.Equal("Settings", cResourceManager.LoadString("IDSTALRELINTITLE"));
                Assert.Equal("Welcome to " + ScanEngine.cGlobal.GetProductNameFromDesc() + "!", cResourceManager.LoadString("idstalrelinwelcome"));
                Assert.Equal("Files in " + ScanEngine.Constants.FolderValue, cResourceManager.LoadString("idsTalreLinFolder"));
                Assert.Equal(ScanEngine.Constants.StringNotFound, cResourceManager.LoadString("idsTalreLinMissing"));
            }
            finally
            {
                File.Delete(sIni);
            }
        }

        [Fact]
        public void LoadString_KeepsTheLeadingSpaceTheShippedIniQuotes()
        {
            // The month and year group headers put the count right before this text ("7 photos of your collection.").
            cResourceManager.LoadStringsFromIni(new cLanguageSettings(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EN_US.ini"), "English", "English", "Restart", "Setup/English.mofo", 10,
                PhotoOrganizer.cClientEnum.LanguageIdentifier.English_US, null, "English"));

            Assert.Equal(" photos of your collection.", cResourceManager.LoadString("_photos_of_your_collection."));
        }
    }
}
