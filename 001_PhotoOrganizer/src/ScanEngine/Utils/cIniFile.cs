using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ScanEngine.Utils
{
    /// <summary>
    /// One INI file ([section] lines, key=value lines, ';' comments), read and written in managed code so that it
    /// works where kernel32's profile calls do not. Each call reads the file as it is on disk; a write rewrites it.
    /// </summary>
    public class cIniFile
    {
        #region Members
        private readonly string m_sPath;
        #endregion

        #region Constructor
        public cIniFile(string sIniPath)
        {
            m_sPath = sIniPath;
        }
        #endregion

        #region Read
        /// <summary>
        /// The section names in file order; none when the file does not exist.
        /// </summary>
        public string[] GetSectionNames()
        {
            return ReadLines().Select(ParseSection).Where(x => x != null).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// The key=value pairs of a section (section name matched without case), in file order.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSectionValuesAsList(string sSection)
        {
            List<KeyValuePair<string, string>> lsValues = new List<KeyValuePair<string, string>>();
            bool bInSection = false;
            foreach (string sLine in ReadLines())
            {
                string sSectionName = ParseSection(sLine);
                if (sSectionName != null)
                {
                    bInSection = string.Equals(sSectionName, sSection, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                if (!bInSection)
                    continue;

                KeyValuePair<string, string>? kvp = ParseKeyValue(sLine);
                if (kvp.HasValue)
                    lsValues.Add(kvp.Value);
            }
            return lsValues;
        }

        /// <summary>
        /// The value of the key in the section (both matched without case); an empty string when there is none.
        /// </summary>
        public string IniReadValue(string sSection, string sKey)
        {
            foreach (KeyValuePair<string, string> kvp in GetSectionValuesAsList(sSection))
            {
                if (string.Equals(kvp.Key, sKey, StringComparison.OrdinalIgnoreCase))
                    return kvp.Value;
            }
            return string.Empty;
        }
        #endregion

        #region Write
        /// <summary>
        /// Sets the key in the section, adding the key or the section (and the file) where missing.
        /// </summary>
        public void IniWriteValue(string sSection, string sKey, string sValue)
        {
            List<string> lsLines = ReadLines().ToList();
            int nSectionLine = -1;
            int nInsertAt = -1;
            for (int i = 0; i < lsLines.Count; i++)
            {
                string sSectionName = ParseSection(lsLines[i]);
                if (sSectionName != null)
                {
                    if (nSectionLine >= 0)
                        break;
                    if (string.Equals(sSectionName, sSection, StringComparison.OrdinalIgnoreCase))
                    {
                        nSectionLine = i;
                        nInsertAt = i + 1;
                    }
                    continue;
                }
                if (nSectionLine < 0)
                    continue;

                KeyValuePair<string, string>? kvp = ParseKeyValue(lsLines[i]);
                if (kvp.HasValue && string.Equals(kvp.Value.Key, sKey, StringComparison.OrdinalIgnoreCase))
                {
                    lsLines[i] = sKey + "=" + sValue;
                    WriteLines(lsLines);
                    return;
                }
                if (lsLines[i].Trim().Length > 0)
                    nInsertAt = i + 1;
            }

            if (nSectionLine < 0)
            {
                lsLines.Add("[" + sSection + "]");
                nInsertAt = lsLines.Count;
            }
            lsLines.Insert(nInsertAt, sKey + "=" + sValue);
            WriteLines(lsLines);
        }
        #endregion

        #region Helpers
        private IEnumerable<string> ReadLines()
        {
            if (string.IsNullOrEmpty(m_sPath) || !File.Exists(m_sPath))
                return new string[0];
            // The byte order mark decides the encoding (language files may be UTF-16); UTF-8 otherwise.
            return File.ReadAllLines(m_sPath);
        }

        private void WriteLines(List<string> lsLines)
        {
            Encoding oEncoding = new UTF8Encoding(false);
            if (File.Exists(m_sPath))
            {
                using (StreamReader sr = new StreamReader(m_sPath, true))
                {
                    sr.Peek();
                    oEncoding = sr.CurrentEncoding;
                }
            }
            else
            {
                string sDirectory = Path.GetDirectoryName(m_sPath);
                if (!string.IsNullOrEmpty(sDirectory) && !Directory.Exists(sDirectory))
                    Directory.CreateDirectory(sDirectory);
            }
            File.WriteAllLines(m_sPath, lsLines, oEncoding);
        }

        private static string ParseSection(string sLine)
        {
            string sTrimmed = sLine.Trim();
            if (sTrimmed.Length >= 2 && sTrimmed[0] == '[' && sTrimmed[sTrimmed.Length - 1] == ']')
                return sTrimmed.Substring(1, sTrimmed.Length - 2).Trim();
            return null;
        }

        private static KeyValuePair<string, string>? ParseKeyValue(string sLine)
        {
            string sTrimmed = sLine.Trim();
            if (sTrimmed.Length == 0 || sTrimmed[0] == ';' || sTrimmed[0] == '#')
                return null;
            int nEquals = sTrimmed.IndexOf('=');
            if (nEquals <= 0)
                return null;
            string sValue = sTrimmed.Substring(nEquals + 1).Trim();
            // GetPrivateProfileString drops one pair of surrounding quotes.
            if (sValue.Length >= 2 && ((sValue[0] == '"' && sValue[sValue.Length - 1] == '"') || (sValue[0] == '\'' && sValue[sValue.Length - 1] == '\'')))
                sValue = sValue.Substring(1, sValue.Length - 2);
            return new KeyValuePair<string, string>(sTrimmed.Substring(0, nEquals).Trim(), sValue);
        }
        #endregion
    }
}
