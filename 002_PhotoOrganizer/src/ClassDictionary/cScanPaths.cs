/*
 * Describes one scan location: its path, its path type, and flags for whether it is selected,
 * excluded or imported.
 */
using static PhotoOrganizer.cEnums;

namespace PhotoOrganizer.ClassDictionary
{
  public class cScanPaths
  {
    public string strPath { get; set; }
    public ePathType pathType { get; set; }
    public bool isSelected { get; set; }
    public bool isExcluded { get; set; }
    public bool isImported { get; set; }
  }
}
