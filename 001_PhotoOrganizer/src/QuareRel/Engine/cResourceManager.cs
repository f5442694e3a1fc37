/*
 * Loads localized UI strings from INI files into the shared cGlobal.dResStrings table, expands
 * placeholder tokens when a string is requested, and builds per-language INI files by matching
 * reference keys against translated INI files. LoadStringsFromIni, or either constructor, sets the
 * static oLanguageIni. The loader merges every section into dResStrings with upper-cased keys,
 * then patches the support phone and OS entries. LoadString upper-cases its argument to match
 * those keys. The CreateOtherLanguage and AddMissingString methods read reference keys from one
 * section of oLanguageIni, so it must be assigned first, and each uses a small nested holder whose
 * CopyMatching runs for every reference pair through Enumerable.All.
 */
using ScanEngine;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuareRel.Engine
{
  /// <summary>
  /// Most members are static and share oLanguageIni and cGlobal.dResStrings; instances only choose
  /// which INI oLanguageIni points to and run the file-building methods against it.
  /// </summary>
  public class cResourceManager
  {
    /// <summary>
    /// Error log writer; each exception caught in LoadStringsFromIni is formatted into a message
    /// and written through it instead of being rethrown.
    /// </summary>
    private static ScanEngine.Utils.CUtils sErr = new ScanEngine.Utils.CUtils();
    /// <summary>
    /// Null until a constructor or LoadStringsFromIni assigns it; the instance methods that call
    /// GetSectionNames on it throw NullReferenceException before then.
    /// </summary>
    private static cIniFile oLanguageIni = (cIniFile) null;
    /// <summary>
    /// Filled only by ShiftString, and it accumulates across calls because each merge starts from
    /// the current contents.
    /// </summary>
    private static Dictionary<string, string> dictUserDefaults = new Dictionary<string, string>();

    /// <summary>
    /// Path under the common application data folder; used by the parameterless constructor.
    /// </summary>
    private static string GetMainLangIni()
    {
      return PathEx.Combine(Application.CommonAppDataPath, Constants.MainLangIni);
    }

    /// <summary>
    /// Same path that LoadStringsFromIni builds inline: IniName taken relative to the executable's
    /// folder.
    /// </summary>
    private static string GetIniPath(cLanguageSettings cLanguageSettings)
    {
      return PathEx.Combine(Application.StartupPath, cLanguageSettings.IniName);
    }

    /// <summary>
    /// oLanguageIni is static, so constructing any instance redirects every later call that reads oLanguageIni to this
    /// file.
    /// </summary>
    public cResourceManager()
    {
      cResourceManager.oLanguageIni = new cIniFile(cResourceManager.GetMainLangIni());
    }

    /// <summary>
    /// Like the parameterless constructor, this replaces the static oLanguageIni for all callers,
    /// here with the INI named by the settings next to the executable.
    /// </summary>
    public cResourceManager(cLanguageSettings oLanguageSettings)
    {
      cResourceManager.oLanguageIni = new cIniFile(cResourceManager.GetIniPath(oLanguageSettings));
    }

    /// <summary>
    /// Merges every section of the Language1Ini file next to the executable into dictUserDefaults,
    /// keeping keys in their original case.
    /// </summary>
    public void ShiftString()
    {
      cIniFile cIniFile = new cIniFile(PathEx.Combine(Application.StartupPath, ScanEngine.Constants.Language1Ini));
      // Within a section, GroupBy keeps the first value of a repeated key. Union then drops pairs
      // already present with the same key and value, so reloading identical data does not throw,
      // but ToDictionary throws ArgumentException if a key comes back with a different value, e.g.
      // K=a already stored and K=b in a later section.
      foreach (string sectionName in cIniFile.GetSectionNames())
        cResourceManager.dictUserDefaults = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.dictUserDefaults, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cIniFile.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (x => x.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
    }

    /// <summary>
    /// Replaces oLanguageIni with the settings' INI and merges each section into
    /// cGlobal.dResStrings on top of what is already there. Always returns true; failures are only
    /// logged, so callers cannot detect a failed load from the result.
    /// </summary>
    public static bool LoadStringsFromIni(cLanguageSettings oLanguageSettings)
    {
      try
      {
        cResourceManager.oLanguageIni = new cIniFile(PathEx.Combine(Application.StartupPath, oLanguageSettings.IniName));
        foreach (string sectionName in cResourceManager.oLanguageIni.GetSectionNames())
        {
          // Per-section try: dResStrings is reassigned only after the whole expression succeeds,
          // so a failing section leaves the table as it was and the loop goes on to the next
          // section.
          try
          {
            // Entries are ordered and passed through ExtensionMethods.Distinct on the upper-cased
            // key before ToDictionary stores them under that upper-cased key, e.g. btnOk becomes
            // BTNOK. ToDictionary uses the default case-sensitive comparer, so every later lookup
            // must upper-case its key, as LoadString does.
            cGlobal.dResStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(ExtensionMethods.Distinct<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) Enumerable.OrderBy<KeyValuePair<string, string>, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) cGlobal.dResStrings, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.oLanguageIni.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (x => x.Key.ToUpper())), (Func<KeyValuePair<string, string>, string>) (x => x.Key.ToUpper())), (Func<KeyValuePair<string, string>, string>) (item => item.Key.ToUpper()), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
          }
          catch (Exception ex)
          {
            cResourceManager.sErr.WriteToFile(string.Format(Constants.LoadSectionErrorFormat, (object) ex.Message));
          }
        }
        // Phone and OS entries are patched after all sections are merged, because both methods
        // only overwrite keys that already exist in the table.
        cResourceManager.SetPhoneNo();
        cResourceManager.SetOS();
      }
      catch (Exception ex)
      {
        // Catches failures outside the per-section try, such as opening the INI or the SetPhoneNo
        // and SetOS calls.
        cResourceManager.sErr.WriteToFile(string.Format(Constants.LoadStringsErrorFormat, (object) ex.Message));
      }
      return true;
    }

    /// <summary>
    /// Overwrites the OS name entry only if the loaded strings define it; it never adds the key.
    /// The lookup is case-sensitive against upper-cased keys, so Constants.OsNameKey has to be
    /// upper case to match.
    /// </summary>
    public static void SetOS()
    {
      if (!cGlobal.dResStrings.ContainsKey(Constants.OsNameKey))
        return;
      cGlobal.dResStrings[Constants.OsNameKey] = global::OSInfo.FriendlyName;
    }

    /// <summary>
    /// Same pattern as SetOS for the user login name: it only replaces a key that is already
    /// present.
    /// </summary>
    public static void SetUserName()
    {
      if (!cGlobal.dResStrings.ContainsKey(Constants.UserNameKey))
        return;
      cGlobal.dResStrings[Constants.UserNameKey] = cGlobal.sUserLoginName;
    }

    /// <summary>
    /// Reads the support number from the registry, with an empty string as the default. It changes
    /// nothing when the value is null or empty, the table is null, or the strings lack
    /// SupportPhoneKey.
    /// </summary>
    public static void SetPhoneNo()
    {
      object oPhoneNo = Settings.cGlobalSettings.GetCommonAppDataRootRegistryValue(Constants.SupportPhoneRegValue, (object) string.Empty);
      if (oPhoneNo == null)
        return;
      string sPhoneNo = oPhoneNo.ToString();
      if (string.IsNullOrEmpty(sPhoneNo) || cGlobal.dResStrings == null || !cGlobal.dResStrings.ContainsKey(Constants.SupportPhoneKey))
        return;
      // SupportPhoneKey gets the prefixed form and SupportPhoneNumberKey the bare number. The
      // indexer adds SupportPhoneNumberKey when it is absent, and LoadString reads that entry with
      // the indexer when its token appears.
      cGlobal.dResStrings[Constants.SupportPhoneKey] = Constants.SupportPhonePrefix + sPhoneNo;
      cGlobal.dResStrings[Constants.SupportPhoneNumberKey] = sPhoneNo;
    }

    /// <summary>
    /// Groups the table by value and, for every value shared by two or more keys, appends one
    /// report line to a local StringBuilder.
    /// </summary>
    public static void findDuplicates()
    {
      StringBuilder stringBuilder = new StringBuilder();
      foreach (IGrouping<string, string> grouping in Enumerable.Where<IGrouping<string, string>>((IEnumerable<IGrouping<string, string>>) Enumerable.ToLookup<KeyValuePair<string, string>, string, string>((IEnumerable<KeyValuePair<string, string>>) cGlobal.dResStrings, (Func<KeyValuePair<string, string>, string>) (x => x.Value), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, string>, bool>) (x => Enumerable.Count<string>((IEnumerable<string>) x) > 1)))
      {
        // The seed is empty and each key is prefixed by the separator, so keys A and B give
        // separator+A+separator+B, with a leading separator.
        string sKeys = Enumerable.Aggregate<string, string>((IEnumerable<string>) grouping, "", (Func<string, string, string>) ((s, v) => s + Constants.DuplicateKeySeparator + v));
        string sLine = Constants.DuplicateValuesLabel + sKeys + Constants.DuplicateKeyLabel + grouping.Key;
        stringBuilder.AppendLine(sLine);
      }
    }

    /// <summary>
    /// For each language file, copies it to a target name and writes into its RCP section every
    /// reference key from oLanguageIni's Default section that the matching translated INI also
    /// defines, using the translated value. Reference keys without a translation are not written,
    /// so the target keeps whatever it already had for them.
    /// </summary>
    public void CreateOtherLanguageFROMRCP_INI()
    {
      string[] sectionNames = cResourceManager.oLanguageIni.GetSectionNames();
      Dictionary<string, string> dReferenceStrings = new Dictionary<string, string>();
      foreach (string sectionName in sectionNames)
      {
        // Only the Default section supplies reference keys. Keys keep their original case here,
        // unlike in LoadStringsFromIni.
        if (sectionName == "Default")
          dReferenceStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.oLanguageIni.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
      }
      foreach (string file in Directory.GetFiles(Constants.LanguageFilesFolder, Constants.LanguageFilePattern))
      {
        cResourceManager.SingleFile07 singleFile07 = new cResourceManager.SingleFile07();
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
        // The language name is the file name up to the first separator. A name without the
        // separator makes IndexOf return -1, and Substring then throws.
        string sLanguage = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.IndexOf(Constants.LanguageNameSeparator));
        // First throws InvalidOperationException when no translated INI matches the language name
        // plus suffix; with several matches, the first one returned by GetFiles is used.
        cIniFile cIniFile = new cIniFile(Enumerable.First<string>((IEnumerable<string>) Directory.GetFiles(Constants.RcpIniFolder, sLanguage + Constants.SourceIniSuffix)));
        string[] translationSectionNames = cIniFile.GetSectionNames();
        singleFile07.MatchCollection = new Dictionary<string, string>();
        // Merges all sections of the translated INI; a key present in two sections with different
        // values makes ToDictionary throw.
        foreach (string sectionName in translationSectionNames)
          singleFile07.MatchCollection = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>(Enumerable.Distinct<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) singleFile07.MatchCollection), Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cIniFile.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
        singleFile07.NewDictionary = new Dictionary<string, string>();
        // Enumerable.All serves as a loop: CopyMatching always returns true, so every reference
        // pair is visited in order. Example: reference A=Open, B=Close and translation A=Ouvrir
        // give NewDictionary {A=Ouvrir}.
        Enumerable.All<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, new Func<KeyValuePair<string, string>, bool>(singleFile07.CopyMatching));
        // The source tag is replaced anywhere in the full path. The copy is made only once, so a
        // rerun updates the existing target instead of starting again from the source; if the tag
        // is absent, the target is the source file itself and is written in place.
        string sTargetFile = file.Replace(Constants.LanguageFileSourceTag, Constants.LanguageFileTargetTag);
        if (!File.Exists(sTargetFile))
          File.Copy(file, sTargetFile);
        foreach (KeyValuePair<string, string> keyValuePair in singleFile07.NewDictionary)
          cWin32APIs.IniWriteValue(Constants.RcpSectionName, keyValuePair.Key, keyValuePair.Value, sTargetFile);
      }
    }

    /// <summary>
    /// Same flow as the RCP variant, but reference keys come from the ADU section, translations
    /// come from AduIniFolder, and values are written to the ADU section of each target.
    /// </summary>
    public void CreateOtherLanguageFROMADU_INI()
    {
      string[] sectionNames = cResourceManager.oLanguageIni.GetSectionNames();
      Dictionary<string, string> dReferenceStrings = new Dictionary<string, string>();
      foreach (string sectionName in sectionNames)
      {
        if (sectionName == Constants.AduSectionName)
          dReferenceStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.oLanguageIni.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
      }
      foreach (string file in Directory.GetFiles(Constants.LanguageFilesFolder, Constants.LanguageFilePattern))
      {
        cResourceManager.SingleFile06 singleFile06 = new cResourceManager.SingleFile06();
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
        string sLanguage = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.IndexOf(Constants.LanguageNameSeparator));
        cIniFile cIniFile = new cIniFile(Enumerable.First<string>((IEnumerable<string>) Directory.GetFiles(Constants.AduIniFolder, sLanguage + Constants.SourceIniSuffix)));
        string[] translationSectionNames = cIniFile.GetSectionNames();
        singleFile06.MatchCollection = new Dictionary<string, string>();
        foreach (string sectionName in translationSectionNames)
          singleFile06.MatchCollection = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>(Enumerable.Distinct<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) singleFile06.MatchCollection), Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cIniFile.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
        singleFile06.NewDictionary = new Dictionary<string, string>();
        Enumerable.All<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, new Func<KeyValuePair<string, string>, bool>(singleFile06.CopyMatching));
        string sTargetFile = file.Replace(Constants.LanguageFileSourceTag, Constants.LanguageFileTargetTag);
        if (!File.Exists(sTargetFile))
          File.Copy(file, sTargetFile);
        foreach (KeyValuePair<string, string> keyValuePair in singleFile06.NewDictionary)
          cWin32APIs.IniWriteValue(Constants.AduSectionName, keyValuePair.Key, keyValuePair.Value, sTargetFile);
      }
    }

    /// <summary>
    /// Same flow for the PB section, using PbIniFolder, PbIniSuffix and PbLanguageFileSourceTag,
    /// except that every reference key is written and untranslated keys get the reference value.
    /// </summary>
    public void CreateOtherLanguageFROMPB_INI()
    {
      string[] sectionNames = cResourceManager.oLanguageIni.GetSectionNames();
      Dictionary<string, string> dReferenceStrings = new Dictionary<string, string>();
      foreach (string sectionName in sectionNames)
      {
        if (sectionName == Constants.PbSectionName)
          dReferenceStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.oLanguageIni.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
      }
      foreach (string file in Directory.GetFiles(Constants.LanguageFilesFolder, Constants.LanguageFilePattern))
      {
        cResourceManager.SingleFile08 singleFile08 = new cResourceManager.SingleFile08();
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
        string sLanguage = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.IndexOf(Constants.LanguageNameSeparator));
        cIniFile cIniFile = new cIniFile(Enumerable.First<string>((IEnumerable<string>) Directory.GetFiles(Constants.PbIniFolder, sLanguage + Constants.PbIniSuffix)));
        string[] translationSectionNames = cIniFile.GetSectionNames();
        singleFile08.MatchCollection = new Dictionary<string, string>();
        foreach (string sectionName in translationSectionNames)
          singleFile08.MatchCollection = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>(Enumerable.Distinct<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) singleFile08.MatchCollection), Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cIniFile.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
        singleFile08.NewDictionary = new Dictionary<string, string>();
        Enumerable.All<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, new Func<KeyValuePair<string, string>, bool>(singleFile08.CopyMatching));
        // AddMissing must run after CopyMatching because it skips keys already present; in the
        // reverse order, CopyMatching's Add would throw on keys AddMissing had already added.
        // Example: reference A=Open, B=Close with translation A=Ouvrir give {A=Ouvrir, B=Close}.
        Enumerable.All<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, new Func<KeyValuePair<string, string>, bool>(singleFile08.AddMissing));
        string sTargetFile = file.Replace(Constants.PbLanguageFileSourceTag, Constants.LanguageFileTargetTag);
        if (!File.Exists(sTargetFile))
          File.Copy(file, sTargetFile);
        foreach (KeyValuePair<string, string> keyValuePair in singleFile08.NewDictionary)
          cWin32APIs.IniWriteValue(Constants.PbSectionName, keyValuePair.Key, keyValuePair.Value, sTargetFile);
      }
    }

    /// <summary>
    /// Copies one string, MissingStringKey from the ADU section, into each file in
    /// MissingStringsFolder, taking its value from that language's translated ADU INI. Files are
    /// written in place, not copied.
    /// </summary>
    public void AddMissingStringFROMADU_INI()
    {
      string[] sectionNames = cResourceManager.oLanguageIni.GetSectionNames();
      Dictionary<string, string> dReferenceStrings = new Dictionary<string, string>();
      foreach (string sectionName in sectionNames)
      {
        if (sectionName == Constants.AduSectionName)
          dReferenceStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cResourceManager.oLanguageIni.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
      }
      // After this filter the reference table holds at most one entry, so each file gets at most
      // one write, and nothing is written when the ADU section or the translation lacks the key.
      dReferenceStrings = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Where<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, (Func<KeyValuePair<string, string>, bool>) (x => x.Key == Constants.MissingStringKey)), (Func<KeyValuePair<string, string>, string>) (x => x.Key), (Func<KeyValuePair<string, string>, string>) (x => x.Value));
      foreach (string file in Directory.GetFiles(Constants.MissingStringsFolder, Constants.LanguageFilePattern))
      {
        cResourceManager.SingleFile05 singleFile05 = new cResourceManager.SingleFile05();
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
        string sLanguage = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.IndexOf(Constants.LanguageNameSeparator));
        cIniFile cIniFile = new cIniFile(Enumerable.First<string>((IEnumerable<string>) Directory.GetFiles(Constants.AduIniFolder, sLanguage + Constants.SourceIniSuffix)));
        string[] translationSectionNames = cIniFile.GetSectionNames();
        singleFile05.NewDictionary = new Dictionary<string, string>();
        // In this holder NewDictionary holds the translations and ToWriteDictionary the output,
        // the reverse of the naming in the other holders.
        foreach (string sectionName in translationSectionNames)
          singleFile05.NewDictionary = Enumerable.ToDictionary<KeyValuePair<string, string>, string, string>(Enumerable.Union<KeyValuePair<string, string>>(Enumerable.Distinct<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) singleFile05.NewDictionary), Enumerable.Select<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>(Enumerable.GroupBy<KeyValuePair<string, string>, string>((IEnumerable<KeyValuePair<string, string>>) cIniFile.GetSectionValuesAsList(sectionName), (Func<KeyValuePair<string, string>, string>) (x => x.Key)), (Func<IGrouping<string, KeyValuePair<string, string>>, KeyValuePair<string, string>>) (y => Enumerable.First<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) y)))), (Func<KeyValuePair<string, string>, string>) (item => item.Key), (Func<KeyValuePair<string, string>, string>) (item => item.Value));
        singleFile05.ToWriteDictionary = new Dictionary<string, string>();
        Enumerable.All<KeyValuePair<string, string>>((IEnumerable<KeyValuePair<string, string>>) dReferenceStrings, new Func<KeyValuePair<string, string>, bool>(singleFile05.CopyMatching));
        foreach (KeyValuePair<string, string> keyValuePair in singleFile05.ToWriteDictionary)
          cWin32APIs.IniWriteValue(Constants.AduSectionName, keyValuePair.Key, keyValuePair.Value, file);
      }
    }

    /// <summary>
    /// Dumps the whole loaded table into NewIniFileName next to the executable. oLanguageIni is
    /// read only for its section names, so it must already be assigned.
    /// </summary>
    public void WriteNewINI()
    {
      string[] sectionNames = cResourceManager.oLanguageIni.GetSectionNames();
      // The whole table goes into the first section of oLanguageIni. This throws if oLanguageIni has no sections. The
      // keys are written upper-cased, as loaded.
      foreach (KeyValuePair<string, string> keyValuePair in cGlobal.dResStrings)
        cWin32APIs.IniWriteValue(sectionNames[0], keyValuePair.Key, keyValuePair.Value, PathEx.Combine(Application.StartupPath, Constants.NewIniFileName));
    }

    /// <summary>
    /// Upper-cases the key the same way the loader did, looks it up, and expands placeholder tokens
    /// in a fixed order before returning the text. An unknown key returns Constants.StringNotFound,
    /// and a null key throws. ToUpper uses the current culture on both sides, so keys match as long
    /// as the culture does not change between load and lookup.
    /// </summary>
    public static string LoadString(string sKey)
    {
      sKey = sKey.ToUpper();
      if (cGlobal.dResStrings.ContainsKey(sKey))
      {
        string resString = cGlobal.dResStrings[sKey];
        if (resString.IndexOf(Constants.ProductNameToken) != -1)
          resString = resString.Replace(Constants.ProductNameToken, cGlobal.GetProductNameFromDesc());
        if (resString.IndexOf(Constants.RemovedToken) != -1)
          resString = resString.Replace(Constants.RemovedToken, "");
        if (resString.IndexOf(Constants.TempPathToken) != -1)
          resString = resString.Replace("%temp%", Constants.TempPathValue);
        if (resString.IndexOf(Constants.FolderToken) != -1)
          resString = resString.Replace(Constants.FolderToken, Constants.FolderValue);
        // For the phone, OS and user-name tokens, the placeholder text is the table key itself.
        // The phone and OS replacements read the table with the indexer, so the key must exist or
        // KeyNotFoundException is thrown.
        if (resString.IndexOf(Constants.SupportPhoneKey) != -1)
          resString = resString.Replace(Constants.SupportPhoneKey, cGlobal.dResStrings[Constants.SupportPhoneKey]);
        if (resString.IndexOf(Constants.SupportPhoneNumberKey) != -1)
          resString = resString.Replace(Constants.SupportPhoneNumberKey, cGlobal.dResStrings[Constants.SupportPhoneNumberKey]);
        if (resString.IndexOf(Constants.OsNameKey) != -1)
          resString = resString.Replace(Constants.OsNameKey, cGlobal.dResStrings[Constants.OsNameKey]);
        // The user-name token uses the trimmed login name directly, not the table entry that
        // SetUserName maintains.
        if (resString.IndexOf(Constants.UserNameKey) != -1)
          resString = resString.Replace(Constants.UserNameKey, cGlobal.GetLoginNameTrimmed(cGlobal.sUserLoginName));
        return resString;
      }
      return Constants.StringNotFound;
    }

    /// <summary>
    /// Per-file state for the RCP pass: MatchCollection holds the translations and NewDictionary
    /// collects the matched pairs. CopyMatching is passed as a delegate to Enumerable.All and
    /// returns true so that no pair stops the iteration.
    /// </summary>
    private sealed class SingleFile07
    {
      public Dictionary<string, string> MatchCollection;
      public Dictionary<string, string> NewDictionary;

      public SingleFile07()
      {
      }

      /// <summary>
      /// Add throws on a repeated key, which cannot happen here because the reference pairs come
      /// from a dictionary and NewDictionary is created fresh for each file.
      /// </summary>
      internal bool CopyMatching(KeyValuePair<string, string> x)
      {
        if (this.MatchCollection.ContainsKey(x.Key))
          this.NewDictionary.Add(x.Key, this.MatchCollection[x.Key]);
        return true;
      }
    }

    /// <summary>
    /// Same holder as SingleFile07, used by the ADU pass.
    /// </summary>
    private sealed class SingleFile06
    {
      public Dictionary<string, string> MatchCollection;
      public Dictionary<string, string> NewDictionary;

      public SingleFile06()
      {
      }

      internal bool CopyMatching(KeyValuePair<string, string> x)
      {
        if (this.MatchCollection.ContainsKey(x.Key))
          this.NewDictionary.Add(x.Key, this.MatchCollection[x.Key]);
        return true;
      }
    }

    /// <summary>
    /// Holder for the PB pass; AddMissing fills in reference values for the keys CopyMatching did
    /// not find.
    /// </summary>
    private sealed class SingleFile08
    {
      public Dictionary<string, string> MatchCollection;
      public Dictionary<string, string> NewDictionary;

      public SingleFile08()
      {
      }

      internal bool CopyMatching(KeyValuePair<string, string> x)
      {
        if (this.MatchCollection.ContainsKey(x.Key))
          this.NewDictionary.Add(x.Key, this.MatchCollection[x.Key]);
        return true;
      }

      internal bool AddMissing(KeyValuePair<string, string> x)
      {
        if (!this.NewDictionary.ContainsKey(x.Key))
          this.NewDictionary.Add(x.Key, x.Value);
        return true;
      }
    }

    /// <summary>
    /// Holder for the missing-string pass; CopyMatching copies the translated value of each
    /// reference key into ToWriteDictionary when the translation has that key.
    /// </summary>
    private sealed class SingleFile05
    {
      public Dictionary<string, string> NewDictionary;
      public Dictionary<string, string> ToWriteDictionary;

      public SingleFile05()
      {
      }

      internal bool CopyMatching(KeyValuePair<string, string> x)
      {
        if (this.NewDictionary.ContainsKey(x.Key))
          this.ToWriteDictionary.Add(x.Key, this.NewDictionary[x.Key]);
        return true;
      }
    }
  }
}
