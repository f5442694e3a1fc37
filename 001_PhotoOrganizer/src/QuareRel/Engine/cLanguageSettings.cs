using System.Drawing;
using System.IO;

namespace QuareRel.Engine
{
    /// <summary>
    /// One language the program offers: its INI file of texts (IniName), its short name (NameAbbv) and its
    /// identifier. Two lists build these with the same argument types in different orders: the photo organizer's
    /// (name, short name, code, "\file", country, ...) and the backup's ("XX_YY.ini", native name, English name, ...);
    /// a first argument naming an INI file marks the second, whose short name comes from the file name ("EN_US.ini"
    /// gives "en-us").
    /// </summary>
    public class cLanguageSettings
    {
        public string IniName { get; private set; }
        public string NameAbbv { get; private set; }
        public cClientEnum.LanguageIdentifier LangIdentifier { get; private set; }

        public cLanguageSettings(string sName, string sNameAbbv, string sCode, string sIniName, string sCountry, int nFontSize,
                                 cClientEnum.LanguageIdentifier eLangIdentifier, Image oFlag, string sDisplayName, int nFlagOffset = 0)
        {
            LangIdentifier = eLangIdentifier;
            if (sName.EndsWith(".ini", System.StringComparison.OrdinalIgnoreCase))
            {
                IniName = sName;
                NameAbbv = Path.GetFileNameWithoutExtension(sName).Replace('_', '-').ToLower();
            }
            else
            {
                IniName = sIniName.TrimStart('\\', '/');
                NameAbbv = sNameAbbv;
            }
        }
    }
}
