using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace PhotoOrganizer
{
  public static class ProgramInfo
  {
    public static string AssemblyGuid
    {
      get
      {
        object[] oAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(GuidAttribute), false);

        // An entry assembly with no Guid attribute gives an empty string, not null.
        return oAttributes.Length == 0 ? string.Empty : ((GuidAttribute)oAttributes[0]).Value;
      }
    }


    public static string AssemblyTitle
    {
      get
      {
        object[] oAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        if (oAttributes.Length > 0)
        {
          AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)oAttributes[0];
          // An empty title counts as missing and falls through to the file name.
          if (titleAttribute.Title != "")
            return titleAttribute.Title;
        }

        // CodeBase is a file URI, but the name without extension still comes out, for example
        // "Photos" from ".../Photos.exe".
        return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase);
      }
    }
  }
}
