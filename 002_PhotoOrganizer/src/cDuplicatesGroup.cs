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

    public cDuplicatesGroup()
    {
      childrenKey = new List<int>();
    }
  }
}
