using Microsoft.Win32;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    /// <summary>
    /// The language chosen in the registry decides the INI loaded; with none chosen, or one whose
    /// file is not beside the program, English.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void LoadStringsFromINI_LanguageWithoutItsFile_LoadsEnglish()
        {
            string sKey = cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup";
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(sKey))
            {
                oKey.SetValue("Language", "es");
            }
            try
            {
                cGlobal.dResStrings.Clear();
                cGlobal.LoadStringsFromINI();
                Assert.Equal("es", cGlobal.oScanSettings.LanguageCode);
                Assert.Equal("eng.txt", cGlobal.oScanSettings.CurrentLangSettings.IniName);
            }
            finally
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(sKey, true))
                {
                    oKey.DeleteValue("Language", false);
                }
            }
        }
    }
}
