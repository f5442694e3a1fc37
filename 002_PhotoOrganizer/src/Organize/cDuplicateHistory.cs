/*
 * Collects all duplicate groups in one list, which stays null until assigned.
 */
using System.Collections.Generic;

namespace PhotoOrganizer.Organize
{
    public class cDuplicateHistory
    {
        public List<cDupicateGroups> DuplicatePhotos;
    }
}
