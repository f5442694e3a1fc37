/*
 * Persists the application's user settings as named values in the user's app-data registry area,
 * one static property per setting, each value named after the matching cEnums.eRegistryKeys
 * member. Every getter calls ReadRegistry, which returns the stored value as text or null, then
 * parses that text and substitutes its own default when nothing came back. Every setter calls
 * WriteRegistry with the same registry kind its getter names. Both helpers catch and log any
 * exception, so a failed read looks like an absent value and a failed write is only logged.
 */
using MetadataAttributes;
using Microsoft.Win32;
using PhotoOrganizerCore;
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;

namespace PhotoOrganizer
{
  public static class RegistryTool
  {
    /// <summary>
    /// This path is generally use for the first time import.
    /// </summary>
    public static string defaultImportPath
    {
      get
      {
        // An empty stored string is not null, so it is returned as the path rather than the
        // Pictures folder.
        string path = (string)ReadRegistry(
          cEnums.eRegistryKeys.importDir.ToString(), "", RegistryValueKind.String);
        if (path == null)
          path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        return path;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.importDir.ToString(), value, RegistryValueKind.String); }
    }

    public static int notShowDeleteConfirmation
    {
      get
      {
        string qNotShowDeleteConf = (string)ReadRegistry(cEnums.eRegistryKeys.bNotShowDeleteConfirmation.ToString(), 0, RegistryValueKind.DWord);

        // An absent value reads as 1, not 0; stored text is converted to a byte, so it holds 0 to
        // 255.
        if (qNotShowDeleteConf == null) return 1;
        return Convert.ToByte(qNotShowDeleteConf);
      }
      set
      {
        WriteRegistry(cEnums.eRegistryKeys.bNotShowDeleteConfirmation.ToString(), value, RegistryValueKind.DWord);
      }
    }

    public static short notShowAutoMarkConfirmation
    {
      get
      {
        string ConfirmInscan = (string)ReadRegistry(
          cEnums.eRegistryKeys.bNotShowAutoMarkConfirmation.ToString(), 0, RegistryValueKind.DWord);

        // As with the delete confirmation, a missing value reads as 1.
        if (ConfirmInscan == null) return 1;
        return Convert.ToInt16(ConfirmInscan);
      }
      set { WriteRegistry(cEnums.eRegistryKeys.bNotShowAutoMarkConfirmation.ToString(), value, RegistryValueKind.DWord); }
    }

    public static short notShowBackConfirmation
    {
      get
      {
        string ConfirmBack = (string)ReadRegistry(cEnums.eRegistryKeys.bNotShowBackConfirmation.ToString(), 0, RegistryValueKind.DWord);

        // A missing value reads as 1, like the other confirmation flags.
        if (ConfirmBack == null) return 1;
        return Convert.ToInt16(ConfirmBack);
      }
      set { WriteRegistry(cEnums.eRegistryKeys.bNotShowBackConfirmation.ToString(), value, RegistryValueKind.DWord); }
    }

    /// <summary>
    ///  priority order folder names.  
    ///  Eg: From left with 'OrderBy' folder name will be used as the destination folder and other files will be moved to 'OrderBy' folder
    ///       a-Date;Event;Place
    /// </summary>
    public static string priorityOrder
    {
      get
      {
        var readValue = ReadRegistry(cEnums.eRegistryKeys.priority.ToString(),
                                     cGlobalSettings.DefaultAutoMarkPirority, RegistryValueKind.String);
        // With nothing stored this gives null, not DefaultAutoMarkPirority, because ReadRegistry
        // returns null for an absent value.
        if (readValue == null) return null;

        return (string)readValue;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.priority.ToString(), value, RegistryValueKind.String); }
    }

    public static string fileTypes
    {
      get
      {
        var readValue = ReadRegistry(cEnums.eRegistryKeys.fileTypes.ToString(), null, RegistryValueKind.String);
        // Null when no file-type list has been saved; callers handle that case.
        if (readValue == null)
          return null;

        return (string)readValue;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.fileTypes.ToString(), value, RegistryValueKind.String); }
    }

    /// <summary>
    /// There is a possibility that some valid files are skipped
    /// </summary>
    public static long minFileSize
    {
      get
      {
        long ret = cGlobalSettings.DefaultMinFileSize;

        var readValue = ReadRegistry(cEnums.eRegistryKeys.minSize.ToString(), cGlobalSettings.DefaultMinFileSize, RegistryValueKind.QWord);
        if (readValue == null)
          return ret;

        if (long.TryParse((string)readValue, out ret))
        {
          // Only sizes from 10240 bytes up to just under 1 GiB are kept; a stored 5000 or
          // 2000000000 falls back to DefaultMinFileSize, while 20480 is returned as is.
          if (ret < 1024 * 1024 * 1024 && ret >= 10240)
            return ret;
          return cGlobalSettings.DefaultMinFileSize;
        }

        return ret;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.minSize.ToString(), value, RegistryValueKind.QWord); }
    }

    public static int totalFileDeleted
    {
      get
      {
        int ret = 0;

        var readValue = ReadRegistry(cEnums.eRegistryKeys.FilesDeleted.ToString(), ret, RegistryValueKind.DWord);
        if (readValue == null)
          return ret;

        if (int.TryParse((string)readValue, out ret))
        {
          // The count is capped at maxTrialDeleteLimit: with a limit of 50, a stored 70 reads back
          // as 50.
          if (ret >= cGlobalSettings.maxTrialDeleteLimit)
            return cGlobalSettings.maxTrialDeleteLimit;
          else
            return ret;
        }
        return ret;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.FilesDeleted.ToString(), value, RegistryValueKind.DWord); }
    }

    public static int isSimilarMatch
    {
      get
      {
        int similarMatch = cGlobalSettings.isSimilarMatchChecked ? 1 : 0;

        var readValue = ReadRegistry(cEnums.eRegistryKeys.isSimilar.ToString(), similarMatch, RegistryValueKind.DWord);
        // The global default stands only when nothing is stored; stored text that is not a number
        // makes TryParse set the result to 0.
        if (readValue != null)
          int.TryParse((string)readValue, out similarMatch);

        return similarMatch;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.isSimilar.ToString(), value, RegistryValueKind.DWord); }
    }

    public static int bitMapSize
    {
      get
      {
        int bitMapSize = cGlobalSettings.bitMapSizeValue;

        var readValue = ReadRegistry(cEnums.eRegistryKeys.bitMapSizeValue.ToString(), cGlobalSettings.bitMapSizeValue, RegistryValueKind.DWord);
        // Same pattern as isSimilarMatch, starting from the global bitmap size.
        if (readValue != null)
          int.TryParse((string)readValue, out bitMapSize);

        return bitMapSize;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.bitMapSizeValue.ToString(), value, RegistryValueKind.DWord); }
    }

    public static int timeInterval
    {
      get
      {
        int timeIntervalValue = cGlobalSettings.timeInterval;
        var readValue = ReadRegistry(cEnums.eRegistryKeys.timeInterval.ToString(), cGlobalSettings.timeInterval, RegistryValueKind.DWord);
        // Same pattern, starting from the global interval.
        if (readValue != null)
          int.TryParse((string)readValue, out timeIntervalValue);
        return timeIntervalValue;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.timeInterval.ToString(), value, RegistryValueKind.DWord); }
    }

    public static int GPS
    {
      get
      {
        int gpsValue = cGlobalSettings.gpsValue;

        var readValue = ReadRegistry(cEnums.eRegistryKeys.gpsValue.ToString(), cGlobalSettings.gpsValue, RegistryValueKind.DWord);
        // Same pattern, starting from the global GPS value.
        if (readValue != null)
          int.TryParse((string)readValue, out gpsValue);

        return gpsValue;
      }
      set { WriteRegistry(cEnums.eRegistryKeys.gpsValue.ToString(), value, RegistryValueKind.DWord); }
    }

    public static int moveImportImages
    {
      get
      {
        string autoDelete = (string)ReadRegistry(cEnums.eRegistryKeys.bMoveImportImages.ToString(), 0, RegistryValueKind.DWord);

        // An absent value reads as 1; stored text is converted to a byte.
        if (autoDelete == null) return 1;
        return Convert.ToByte(autoDelete);
      }
      set { WriteRegistry(cEnums.eRegistryKeys.bMoveImportImages.ToString(), value, RegistryValueKind.DWord); }
    }

    private static object ReadRegistry(string valueName, object defaultValue, RegistryValueKind valueKind)
    {
      // The value as text, or null when it is not stored, so each getter applies its own default.
      try
      {
        // A null default makes the lookup return null for an absent value, which every getter
        // tests for; a stored number comes back as its decimal text through ToString.
        object regValue = cGlobal.GetUserAppDataRegistryValue(valueName, null);
        return regValue == null ? null : regValue.ToString();
      }
      catch (Exception ex)
      {
        // Errors are logged and turned into null, so callers fall back to their defaults instead
        // of failing.
        cGlobalSettings.oLogger.WriteLogException("RegistryTool.ReadRegistry", ex, false);
        return null;
      }
    }

    private static bool WriteRegistry(string valueName, object value, RegistryValueKind valueKind)
    {
      try
      {
        // The kind decides the stored type: DWord for flags and counters, QWord for the minimum
        // file size, String for paths and lists.
        cGlobal.SetUserAppDataRegistryValue(valueName, value, valueKind);
        return true;
      }
      catch (Exception ex)
      {
        cGlobalSettings.oLogger.WriteLogException("RegistryTool.WriteRegistry", ex, false);
        // False signals a failed write; the property setters ignore this result.
        return false;
      }
    }

    public static bool DeleteKey(string KeyName)
    {
      return true;
    }
  }
}
