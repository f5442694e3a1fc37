using System;
using System.IO;
using System.Linq;
using ScanEngine.Utils;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // The language and update INI files are read through cIniFile (sections, their values, one value).
    public class IniFileTests
    {
        [Fact]
        public void ReadsSectionsAndValues_AndWritesAValueBack()
        {
            string sPath = Path.Combine(Path.GetTempPath(), "po_ini_" + Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                File.WriteAllText(sPath, "; language file\r\n[MAINAPP]\r\nMandatoryUpdate=1\r\nTotalsize = 2048\r\n\r\n[PHONENO]\r\nNORMAL=\"555-0100\"\r\n");
                cIniFile oIni = new cIniFile(sPath);

                Assert.Equal(new[] { "MAINAPP", "PHONENO" }, oIni.GetSectionNames());
                Assert.Equal(new[] { "MandatoryUpdate", "Totalsize" }, oIni.GetSectionValuesAsList("MAINAPP").Select(x => x.Key));
                Assert.Equal("2048", oIni.IniReadValue("MAINAPP", "Totalsize"));
                Assert.Equal("555-0100", oIni.IniReadValue("phoneno", "normal"));
                Assert.Equal(string.Empty, oIni.IniReadValue("MAINAPP", "Missing"));

                oIni.IniWriteValue("MAINAPP", "Totalsize", "4096");
                oIni.IniWriteValue("NEW", "Key", "v");
                Assert.Equal("4096", new cIniFile(sPath).IniReadValue("MAINAPP", "Totalsize"));
                Assert.Equal("1", new cIniFile(sPath).IniReadValue("MAINAPP", "MandatoryUpdate"));
                Assert.Equal("v", new cIniFile(sPath).IniReadValue("NEW", "Key"));
            }
            finally
            {
                File.Delete(sPath);
            }
        }
    }
}
