using System;
using System.Collections.Generic;
using System.Linq;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// Marks duplicates in the scan result held in memory (cGlobal.listImageFileInfo); the callers
    /// write the marks to the duplicate table afterwards (SelectionAssistant.UpdateDBFromList).
    /// </summary>
    public static class DuplicateMarker
    {
        /// <summary>
        /// In every duplicate group (or only in group iDuplicateGroupFileID when it is above 0)
        /// one photo is kept and the others are marked. The kept photo is iKeepKey when it is in
        /// the group, else the group's first photo. Locked photos and photos in protected folders
        /// (cGlobal.ProtectedFolderIds) are never marked.
        /// </summary>
        public static void UpdateGroupMarks(int iDuplicateGroupFileID, int iKeepKey)
        {
            if (cGlobal.listImageFileInfo == null)
                return;
            List<int> protectedKeys = cGlobal.ProtectedFolderIds ?? new List<int>();
            var groups = cGlobal.listImageFileInfo.Values
                .Where(p => p.itemtype == 0 && p.groupNumber > 0 && (iDuplicateGroupFileID <= 0 || p.groupNumber == iDuplicateGroupFileID))
                .GroupBy(p => p.groupNumber);
            foreach (var group in groups)
            {
                List<cImageFileInfo> files = group.OrderBy(p => p.key).ToList();
                if (files.Count < 2)
                    continue;
                cImageFileInfo keep = files.FirstOrDefault(p => p.key == iKeepKey) ?? files[0];
                foreach (cImageFileInfo file in files)
                    file.isMark = file != keep && !file.isLocked && !protectedKeys.Contains(file.key);
            }
        }

        /// <summary>
        /// Puts the photos of the other groups into iFirstGroup, so the selected groups are
        /// compared (and marked) as one group.
        /// </summary>
        public static void CompareGroups(List<int> otherGroups, int iFirstGroup)
        {
            if (cGlobal.listImageFileInfo == null || otherGroups == null || otherGroups.Count <= 0)
                return;
            foreach (cImageFileInfo file in cGlobal.listImageFileInfo.Values.Where(p => otherGroups.Contains(p.groupNumber)))
                file.groupNumber = iFirstGroup;
        }
    }
}
