using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizerCore;
using PhotoOrganizerHelpers;

namespace PhotoOrganizer.HashEngine
{
    /// <summary>
    /// The compare and organize steps of the photo list in cGlobal: reads each photo's checksum and EXIF (the engine's
    /// ScanPhotos.ReadAllHashes), groups duplicates into cGlobal.arrAllFilesGrouping, and organizes the photos (the
    /// engine's OrganizePhotos.Organize). Exact duplicates (same size and checksum) match at 1; photos taken within the
    /// time interval (seconds) of each other, and within the GPS distance (kilometres) where both have a position,
    /// match lower the further apart they were taken (down to 0.75, the lowest matching level).
    /// </summary>
    public class cMd5Engine
    {
        public delegate void OnProcessProgressProcess(string message, int percentageCompleted, string counterMsg, string progressInfo, bool showScanBar);
        public event OnProcessProgressProcess OnProcessProgress;

        private const float EXACT_MATCH = 1f;
        private const float LOWEST_SIMILAR_MATCH = 0.75f;
        private const double EARTH_RADIUS_KM = 6371.0;

        /// <summary>
        /// Forgets the groups of an earlier compare, so no earlier time or GPS tolerance carries over;
        /// a photo in no duplicate group keeps no group number (another view's, which the marking
        /// would take for a duplicate group).
        /// </summary>
        public void reset()
        {
            cGlobal.arrAllFilesGrouping = null;
            if (cGlobal.listImageFileInfo == null)
                return;
            foreach (cImageFileInfo oInfo in cGlobal.listImageFileInfo.Values)
            {
                oInfo.match = 0;
                oInfo.DuplicatesGroupIndex = -1;
                oInfo.groupNumber = 0;
                oInfo.parent = null;
                oInfo.PhotoCountInGroup = 0;
            }
        }

        public void ReadAllHashes()
        {
            RaiseProgress(0);
            ScanPhotos oScanPhotos = new ScanPhotos();
            // ScanPhotos raises evtImportProgress without a null check; it is not forwarded to
            // RaiseProgress (the compare runs on the UI thread).
            oScanPhotos.evtImportProgress += delegate { };
            oScanPhotos.ReadAllHashes(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId);
            RaiseProgress(50);
        }

        /// <summary>
        /// Groups the photos of cGlobal.listImageFileInfo and updates the duplicate totals.
        /// </summary>
        public void buildDupesList(uint nTimeInterval, uint nGpsDistance)
        {
            reset();
            if (cGlobal.listImageFileInfo == null)
                return;

            List<cDuplicatesGroup> lsGroups = new List<cDuplicatesGroup>();
            HashSet<int> setGrouped = new HashSet<int>();

            // Exact duplicates: same size and the same (read) checksum.
            foreach (var oSame in cGlobal.listImageFileInfo.Where(x => x.Value.CRC != 0 && x.Value.fileItem != null)
                                                           .GroupBy(x => new { x.Value.CRC, x.Value.fileItem.FileSize })
                                                           .Where(g => g.Count() > 1))
            {
                AddGroup(lsGroups, oSame.ToDictionary(x => x.Key, x => EXACT_MATCH));
                setGrouped.UnionWith(oSame.Select(x => x.Key));
            }

            // Similar photos: taken within nTimeInterval seconds of the group's first photo.
            if (nTimeInterval > 0 && !cGlobal.abortNow)
            {
                List<KeyValuePair<int, cImageFileInfo>> lsDated = cGlobal.listImageFileInfo
                    .Where(x => !setGrouped.Contains(x.Key) && x.Value.exifInfo != null && x.Value.exifInfo.CaptureDate != DateTime.MinValue)
                    .OrderBy(x => x.Value.exifInfo.CaptureDate)
                    .ToList();

                for (int i = 0; i < lsDated.Count; i++)
                {
                    if (setGrouped.Contains(lsDated[i].Key))
                        continue;
                    cExifInfo oFirst = lsDated[i].Value.exifInfo;
                    Dictionary<int, float> dictMatches = new Dictionary<int, float> { { lsDated[i].Key, EXACT_MATCH } };
                    for (int j = i + 1; j < lsDated.Count; j++)
                    {
                        double dSeconds = (lsDated[j].Value.exifInfo.CaptureDate - oFirst.CaptureDate).TotalSeconds;
                        if (dSeconds > nTimeInterval)
                            break;
                        if (setGrouped.Contains(lsDated[j].Key) || !IsNear(oFirst, lsDated[j].Value.exifInfo, nGpsDistance))
                            continue;
                        dictMatches.Add(lsDated[j].Key, EXACT_MATCH - (EXACT_MATCH - LOWEST_SIMILAR_MATCH) * (float)(dSeconds / (nTimeInterval + 1)));
                    }
                    if (dictMatches.Count > 1)
                    {
                        AddGroup(lsGroups, dictMatches);
                        setGrouped.UnionWith(dictMatches.Keys);
                    }
                }
            }

            cGlobal.arrAllFilesGrouping = new BlockingCollection<cDuplicatesGroup>();
            foreach (cDuplicatesGroup oGroup in lsGroups)
                cGlobal.arrAllFilesGrouping.Add(oGroup);
            // The duplicate table (DupImageFileLog) that SelectionAssistant marks and counts in.
            cGlobal.sqliteLogger.InsertImageFileLog(lsGroups.SelectMany(g => g.childrenKey).ToList(), ref cGlobal.listImageFileInfo);

            HashTableFunctions.updatePhotosCount();
            RaiseProgress(100);
        }

        /// <summary>
        /// Organizes cGlobal's photo list with the organize settings.
        /// </summary>
        public eFuncRetVal OragnizeImages()
        {
            int nAlreadyOrganized = 0;
            cClientEnum.ORGANIZE_FINAL_STATUS eStatus = cClientEnum.ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
            RaiseProgress(0);
            new OrganizePhotos().Organize(ref cGlobal.listImageFileInfo, new cDuplicateHistory(), cGlobal.oOrganizeSettings, ref nAlreadyOrganized, ref eStatus);
            RaiseProgress(100);

            switch (eStatus)
            {
                case cClientEnum.ORGANIZE_FINAL_STATUS.NO_SPACE_LEFT:
                    return eFuncRetVal.DISK_FULL_WHILE_COPY;
                case cClientEnum.ORGANIZE_FINAL_STATUS.NO_PERMISSION_DESTINATION:
                    return eFuncRetVal.NEED_PERMISSION_TO_WRITE;
                case cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED:
                    return eFuncRetVal.CANCEL;
                case cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_FAILED:
                    return eFuncRetVal.FAIL;
                default:
                    return eFuncRetVal.SUCCESS;
            }
        }

        #region Helpers
        private static void AddGroup(List<cDuplicatesGroup> lsGroups, Dictionary<int, float> dictMatches)
        {
            cDuplicatesGroup oGroup = new cDuplicatesGroup();
            oGroup.childrenKey.AddRange(dictMatches.Keys);
            foreach (KeyValuePair<int, float> kvp in dictMatches)
            {
                cImageFileInfo oInfo = cGlobal.listImageFileInfo[kvp.Key];
                oInfo.match = kvp.Value;
                oInfo.DuplicatesGroupIndex = lsGroups.Count;
                oInfo.groupNumber = lsGroups.Count + 1; // the duplicate table and views take groups from 1
                oInfo.parent = oGroup;
                oInfo.PhotoCountInGroup = dictMatches.Count;
            }
            lsGroups.Add(oGroup);
        }

        /// <summary>
        /// True when either photo has no position, or the two lie within nDistanceKm (great-circle distance).
        /// </summary>
        private static bool IsNear(cExifInfo oA, cExifInfo oB, uint nDistanceKm)
        {
            bool bAHasPosition = oA.latitudeDegree != 0 || oA.longitudeDegree != 0;
            bool bBHasPosition = oB.latitudeDegree != 0 || oB.longitudeDegree != 0;
            if (!bAHasPosition || !bBHasPosition)
                return true;

            double dLat1 = oA.latitudeDegree * Math.PI / 180, dLat2 = oB.latitudeDegree * Math.PI / 180;
            double dDeltaLat = dLat2 - dLat1, dDeltaLon = (oB.longitudeDegree - oA.longitudeDegree) * Math.PI / 180;
            double dA = Math.Sin(dDeltaLat / 2) * Math.Sin(dDeltaLat / 2) + Math.Cos(dLat1) * Math.Cos(dLat2) * Math.Sin(dDeltaLon / 2) * Math.Sin(dDeltaLon / 2);
            return 2 * EARTH_RADIUS_KM * Math.Asin(Math.Min(1, Math.Sqrt(dA))) <= nDistanceKm;
        }

        private void RaiseProgress(int nPercent)
        {
            if (OnProcessProgress != null)
                OnProcessProgress(string.Empty, nPercent, string.Empty, string.Empty, false);
        }
        #endregion
    }
}
