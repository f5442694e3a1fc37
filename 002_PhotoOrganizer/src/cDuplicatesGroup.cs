using PhotoOrganizerCore;
using System.Collections.Generic;

namespace PhotoOrganizer
{
  /// <summary>
  /// One group of duplicate photos. childrenKey starts empty, and filteredChildren stays null until
  /// assigned.
  /// </summary>
  public class cDuplicatesGroup
  {
    public List<int> childrenKey;
    public IEnumerable<cImageFileInfo> filteredChildren;

    /// <summary>
    /// The group's first photo, the one the others duplicate; -1 for a photo with no duplicate.
    /// </summary>
    public int parentKey
    {
      get { return childrenKey.Count > 1 ? childrenKey[0] : -1; }
    }

    public cDuplicatesGroup()
    {
      childrenKey = new List<int>();
    }
  }
}
