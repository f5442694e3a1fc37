/*
 * Copies or moves photos into a date- or camera-based folder tree under a destination folder, and
 * later undoes that placement from a list of revert items. Organize walks the files newest capture
 * day first. For each file it builds the target folder and name, checks that folder's XML records
 * by CRC and file size to find photos placed before, and reports progress, rename questions and
 * pauses through events. After the walk it saves each touched folder's XML and merges the folder
 * list into a shared organized-folders XML, which Revert later reads and trims. Revert first
 * copies files back to their sources, then recycles the organized copies and removes their records
 * and map entries. The abort and pause flags, the logger and the SQLite logger are shared through
 * cGlobalSettings, and the two Insert methods write a revert run's summary row and per-file rows
 * through that logger.
 */
using Microsoft.VisualBasic.FileIO;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using PhotoOrganizerCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Threading;
using QuareRel;

namespace PhotoOrganizer.Organize
{

    /// <summary>
    /// Has no fields besides its events. All per-run state lives in locals of Organize and Revert,
    /// and state that lasts across runs is kept in the XML files and the cGlobalSettings flags, so
    /// one instance can run organize and revert calls one after another.
    /// </summary>
    public class OrganizePhotos
    {
        /// <summary>
        /// Organize raises evtOrganizeProgress only when it has a subscriber. It invokes
        /// evtRenameOrganize and evtPauseOrganizing directly, so those need handlers: without one,
        /// the invoke throws and that file ends in the per-file catch as ORGANIZE_SKIPPED. Revert
        /// invokes evtRevertProgress and evtPauseReverting directly in the same way. The rename
        /// event's return value is read, so its handler decides the outcome.
        /// </summary>
        public event delOrganizeProgress evtOrganizeProgress;
        public event delRevertProgress evtRevertProgress;
        public event delRenameOrganize evtRenameOrganize;
        public event delRevertAlternatePath evtRevertAlternatePath;
        public event delPauseOrganizing evtPauseOrganizing;
        public event delPauseReverting evtPauseReverting;

        /// <summary>
        /// Updates DirectoryPath, FileName, CRC, OrganizedStatus and OrganizeTime on each
        /// cImageFileInfo in place. It returns the number of files that got past the copy or
        /// conflict step without an exception, and that count includes files found to be already
        /// organized. Example: with 10 files, 3 already placed and 1 throwing, it returns 9 and
        /// sets alreadyOrganized to 3.
        /// </summary>
        public int Organize(ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo, cDuplicateHistory oOrganizeHistory, cOrganizeSettings oOrganizeSettings, ref int alreadyOrganized, ref cClientEnum.ORGANIZE_FINAL_STATUS eOrganizeFinalStatus)
        {
            List<cImageFileInfo> ltsupdateNotes = null;
            List<string> lstDirectory = null;
            List<string> lstDestinationPaths = null;
            int insertCount = 0;
            int progressCount = 0;

            int totalcount;
            // Both flags carry over between loop iterations. They are cleared only in the conflict
            // branch near the end of the loop body and in the per-file catch, so every path
            // through one file must end in one of those places.
            bool bNameConflict = false;
            bool bNameChanged = false;
            // Numbers files within one capture day for the name patterns. Because compareDate
            // starts at MaxValue, the first file always resets it to 0.
            int Sequencecount = 0;
            DateTime compareDate = DateTime.MaxValue;
            stOrganizeProgress orgProgress = null;
            ConcurrentDictionary<string, OrganizeDetails> dicDirectories = null;
            // Sticky answers from the rename dialog. Once the handler sets either one, later
            // conflicts in this run are settled without raising evtRenameOrganize again.
            bool RenameAll = false;
            bool DoNotRenameAll = false;

            alreadyOrganized = 0;
            eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_NONE;
            try
            {
                try
                {
                    ltsupdateNotes = new List<cImageFileInfo>();
                    lstDirectory = new List<string>();
                    lstDestinationPaths = new List<string>();

                    dicDirectories = new ConcurrentDictionary<string, OrganizeDetails>();

                    string PhotoOrganizerFolder = PathEx.Combine(oOrganizeSettings.Folder.Destination, cGlobalSettings.PhotoOrganizerFolderCore);

                    insertCount = 0;
                    totalcount = listImageFileInfo.Count;
                    // Orders by capture day, newest first, and sorts null exif data as MinValue so
                    // those entries come last. Files of one day end up next to each other, which
                    // lets Sequencecount restart per day: two files from one day followed by one
                    // from the day before get 0, 1 and then 0.
                    foreach (KeyValuePair<int, cImageFileInfo> kvp in listImageFileInfo.OrderByDescending(p => p.Value.exifInfo == null ? DateTime.MinValue : p.Value.exifInfo.CaptureDate.Date))
                    {
                        OrganizeDetails organizepathdetails = null;
                        try
                        {
                            DateTime captureDate = kvp.Value.exifInfo.CaptureDate;
                            // Only the date parts are compared, so two shots taken hours apart on
                            // the same day share one sequence.
                            if (DateTime.Compare(captureDate.Date, compareDate.Date) != 0)
                            {
                                Sequencecount = 0;
                                compareDate = kvp.Value.exifInfo.CaptureDate;
                            }


                            // This null check comes after exifInfo has already been read on the
                            // line above. A null exifInfo therefore throws
                            // first and ends in the catch, which marks the file ORGANIZE_SKIPPED
                            // instead of reaching this continue.
                            if (kvp.Value.exifInfo == null)
                            {
                                continue;
                            }

                            // The flag is reset so the next run does not start out cancelled. The
                            // break skips the remaining files, but the code after the loop still
                            // saves the XML for the folders touched so far, so the files already
                            // placed keep their records.
                            if (cGlobalSettings.abortOrganize)
                            {

                                cGlobalSettings.abortOrganize = false;
                                eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED;
                                break;
                            }

                            // Raised once per file while the flag is set. Any waiting happens
                            // inside the handler, and the loop goes on when the handler returns.
                            if (cGlobalSettings.pauseOrganize)
                            {
                                evtPauseOrganizing.Invoke(this, new EventArgs());
                            }


                            // Folder names use the Folder date settings. File names use the
                            // separate FileName date settings inside getDisplayDateFormat, so the
                            // two can differ.
                            string strOutputDatePattern;
                            strOutputDatePattern = cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)oOrganizeSettings.Folder.Delimiter,
                                                                                                       (cEnums.ShootingDatePattern)oOrganizeSettings.Folder.Datepattern);


                            if (oOrganizeSettings.Folder.Datepattern == (int)cEnums.ShootingDatePattern.yy_MM_dd_0)
                            {
                                strOutputDatePattern = strOutputDatePattern.Replace("MM", "mm");
                            }

                            // Every branch builds its path under PhotoOrganizerFolder. A capture
                            // date of MinValue goes to the strUnknown leaf instead of a dated one.
                            // "MMMM" gives the full month name in the current culture, for example
                            // <year>\March\<day>. A format value not listed here leaves
                            // DirectoryPath at whatever value the object already held.
                            switch ((cEnums.SubFolderFormat)oOrganizeSettings.Folder.SubFolder.EnumIndex)
                            {
                                case cEnums.SubFolderFormat.Date:
                                    #region "Date"
                                    if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknown);
                                    }
                                    else
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                    }
                                    #endregion
                                    break;
                                case cEnums.SubFolderFormat.YearDate:
                                    #region "Year/Date"
                                    if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknown);
                                    }
                                    else
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, kvp.Value.exifInfo.CaptureDate.Year.ToString(), kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                    }
                                    #endregion

                                    break;
                                case cEnums.SubFolderFormat.YearMonthDate:
                                    #region "Year/Month/Date"
                                    if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknown);
                                    }
                                    else
                                    {
                                        kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)",
                                                                                      PhotoOrganizerFolder,
                                                                                      kvp.Value.exifInfo.CaptureDate.Year.ToString(),
                                                                                      kvp.Value.exifInfo.CaptureDate.ToString("MMMM"),
                                                                                      kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                    }
                                    #endregion
                                    break;
                                // An empty camera model falls back to strUnknownCamerModel, so
                                // photos without a model still land together under one folder
                                // rather than directly under the root.
                                case cEnums.SubFolderFormat.CameraModelDate:
                                    #region "CameraModel/Date"
                                    if (!string.IsNullOrEmpty(kvp.Value.exifInfo.CameraModel))
                                    {
                                        if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, kvp.Value.exifInfo.CameraModel, cGlobalSettings.strUnknown);
                                        }
                                        else
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, kvp.Value.exifInfo.CameraModel, kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                        }
                                    }
                                    else
                                    {
                                        if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknownCamerModel, cGlobalSettings.strUnknown);
                                        }
                                        else
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknownCamerModel, kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                        }
                                    }
                                    #endregion
                                    break;
                                case cEnums.SubFolderFormat.CameraModelYearMonthDate:
                                    #region "CameraModel/Year/Month/Date"
                                    if (!string.IsNullOrEmpty(kvp.Value.exifInfo.CameraModel))
                                    {
                                        if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, kvp.Value.exifInfo.CameraModel, cGlobalSettings.strUnknown);
                                        }
                                        else
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)",
                                                                                          PhotoOrganizerFolder,
                                                                                          kvp.Value.exifInfo.CameraModel,
                                                                                          kvp.Value.exifInfo.CaptureDate.Year.ToString(),
                                                                                          kvp.Value.exifInfo.CaptureDate.ToString("MMMM"),
                                                                                          kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                        }
                                    }
                                    else
                                    {
                                        if (kvp.Value.exifInfo.CaptureDate == DateTime.MinValue)
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)", PhotoOrganizerFolder, cGlobalSettings.strUnknownCamerModel, cGlobalSettings.strUnknown);
                                        }
                                        else
                                        {
                                            kvp.Value.DirectoryPath = PathEx.CombinePaths("(None)",
                                                                                          PhotoOrganizerFolder,
                                                                                          cGlobalSettings.strUnknownCamerModel,
                                                                                          kvp.Value.exifInfo.CaptureDate.Year.ToString(),
                                                                                          kvp.Value.exifInfo.CaptureDate.ToString("MMMM"),
                                                                                          kvp.Value.exifInfo.CaptureDate.Date.ToString(strOutputDatePattern));
                                        }
                                    }
                                    #endregion
                                    break;
                                // The custom formats hand the whole path build to
                                // GetCustomFolderPath, which gets the file info and the full
                                // settings object.
                                case cEnums.SubFolderFormat.CustomFolder1:
                                    kvp.Value.DirectoryPath = cSettingFunctions.GetCustomFolderPath(PhotoOrganizerFolder, kvp.Value, oOrganizeSettings.CustomFolder1, oOrganizeSettings);
                                    break;
                                case cEnums.SubFolderFormat.CustomFolder2:
                                    kvp.Value.DirectoryPath = cSettingFunctions.GetCustomFolderPath(PhotoOrganizerFolder, kvp.Value, oOrganizeSettings.CustomFolder2, oOrganizeSettings);
                                    break;
                                case cEnums.SubFolderFormat.CustomFolder3:
                                    kvp.Value.DirectoryPath = cSettingFunctions.GetCustomFolderPath(PhotoOrganizerFolder, kvp.Value, oOrganizeSettings.CustomFolder3, oOrganizeSettings);
                                    break;
                            }

                            // CreateDirectory makes every missing parent as well, so a deep
                            // model/year/month/day path is created in one call.
                            if (!Directory.Exists(kvp.Value.DirectoryPath))
                            {
                                Directory.CreateDirectory(kvp.Value.DirectoryPath);
                            }



                            // FileName is a full path here. The no-conflict branch below cuts it
                            // down to the bare file name before the copy or move.
                            kvp.Value.FileName = PathEx.Combine(kvp.Value.DirectoryPath,
                                                                       getOriginalfilename(Path.GetFileName(kvp.Value.fileItem.FullPath), Sequencecount, kvp.Value, oOrganizeSettings));

                            // Incremented before the conflict check, so the next file of the same
                            // day gets the next number whatever happens to this one.
                            Sequencecount++;

                            // Each folder's records are loaded from its XML once per run and then
                            // served from dicDirectories. The lookup ignores case, while TryAdd
                            // keys by the first casing seen for that folder.
                            organizepathdetails = dicDirectories.Where(p => string.Compare(p.Key, kvp.Value.DirectoryPath, true) == 0).Select(p => p.Value).FirstOrDefault();
                            if (organizepathdetails == null)
                            {
                                // The XML reader may leave the reference null when the folder has
                                // no readable file, so both null cases are filled with empty
                                // objects before caching.
                                csXmlOperations.GetPhotoDetailfromXML(Path.Combine(kvp.Value.DirectoryPath, cGlobalSettings.xmlPhotoOrganizerFile), ref organizepathdetails);
                                if (organizepathdetails == null)
                                {
                                    organizepathdetails = new OrganizeDetails();
                                }
                                if (organizepathdetails.ImageDetail == null)
                                {
                                    organizepathdetails.ImageDetail = new List<ImageDetail>();
                                }
                                dicDirectories.TryAdd(kvp.Value.DirectoryPath, organizepathdetails);
                            }

                            if (organizepathdetails != null)
                            {
                                if (organizepathdetails.ImageDetail != null)
                                {
                                    if (organizepathdetails.ImageDetail.Count > 0)
                                    {

                                        // The CRC is computed only when the folder already has
                                        // records to compare against. It is stored on the item, so
                                        // creating the record later reuses it instead of reading
                                        // the file again.
                                        if (kvp.Value.CRC == 0)
                                        {
                                            kvp.Value.CRC = AppFunctions.GetImagePartsCRC(kvp.Value.fileItem.FullPath);
                                        }

                                        // A match needs an equal CRC and an equal file size. The
                                        // file name and source folder play no part, so a photo
                                        // renamed or moved at the source still counts as already
                                        // placed.
                                        ImageDetail oDetailPhoto = organizepathdetails.ImageDetail.Where(p => p.CRC == kvp.Value.CRC && p.FileSize==kvp.Value.fileItem.FileSize).FirstOrDefault();
                                        if (oDetailPhoto != null)
                                        {
                                            // The earlier copy is still on disk, so this photo is
                                            // treated as already organized. bNameConflict then
                                            // stops both the copy and the creation of a new record
                                            // further down.
                                            if (File.Exists(Path.Combine(oDetailPhoto.DestinationFolder, oDetailPhoto.ModifiedName)))
                                            {
                                                bNameConflict = true;
                                                // The name the current settings produce is free in
                                                // that folder, so the existing copy can be renamed
                                                // to it. In the else branch the existing copy
                                                // already carries that name.
                                                if (!File.Exists(Path.Combine(oDetailPhoto.DestinationFolder, Path.GetFileName(kvp.Value.FileName))))
                                                {
                                                    if (!RenameAll && !DoNotRenameAll)
                                                    {
                                                        stConfirmRenameOrganize oRenameOrganize = new stConfirmRenameOrganize();
                                                        oRenameOrganize.sCurrentFileName = oDetailPhoto.ModifiedName;
                                                        oRenameOrganize.sNewFileName = Path.GetFileName(kvp.Value.FileName);




                                                        // The all-files choices are read from the returned
                                                        // value, and the choice for this single file is read
                                                        // from oRenameOrganize.
                                                        stConfirmRenameOrganize oConRename =  evtRenameOrganize.Invoke(this, oRenameOrganize);
                                                        RenameAll = oConRename.bRenameAllFiles;
                                                        DoNotRenameAll = oConRename.bDoNotRenameAllFiles;
                                                        if (oRenameOrganize.bRenameFile)
                                                        {
                                                            // Renames the existing copy in place. ModifiedName
                                                            // is then set to a full path, and bNameChanged makes
                                                            // this file count as newly organized.
                                                            File.Move(Path.Combine(oDetailPhoto.DestinationFolder, oDetailPhoto.ModifiedName), Path.Combine(oDetailPhoto.DestinationFolder, Path.GetFileName(kvp.Value.FileName)));
                                                            oDetailPhoto.ModifiedName = Path.Combine(oDetailPhoto.DestinationFolder, Path.GetFileName(kvp.Value.FileName));
                                                            bNameChanged = true;
                                                        }
                                                        else
                                                        {
                                                            // The rename was declined, so FileName points at the
                                                            // existing copy and the progress rows report where
                                                            // the photo already lives.
                                                            kvp.Value.FileName = oDetailPhoto.ModifiedName;
                                                        }
                                                    }
                                                    else if (RenameAll && !DoNotRenameAll)
                                                    {
                                                        File.Move(Path.Combine(oDetailPhoto.DestinationFolder, oDetailPhoto.ModifiedName), Path.Combine(oDetailPhoto.DestinationFolder, Path.GetFileName(kvp.Value.FileName)));
                                                        oDetailPhoto.ModifiedName = Path.Combine(oDetailPhoto.DestinationFolder, Path.GetFileName(kvp.Value.FileName));
                                                        bNameChanged = true;
                                                    }
                                                    else if (DoNotRenameAll)
                                                    {
                                                        kvp.Value.FileName = oDetailPhoto.ModifiedName;
                                                    }

                                                }
                                                else
                                                {
                                                    // The existing copy already has the target name. In
                                                    // move mode the source is sent to the recycle bin,
                                                    // since a copy with the same CRC and size stays at
                                                    // the destination.
                                                    kvp.Value.FileName = Path.Combine(oDetailPhoto.DestinationFolder, oDetailPhoto.ModifiedName);

                                                    if (oOrganizeSettings.IsMovePhotos)
                                                    {
                                                        FileSystem.DeleteFile(kvp.Value.fileItem.FullPath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // The record points to a file that no longer exists,
                                                // so the record is dropped. bNameConflict stays
                                                // false, and the photo is placed again and gets a
                                                // fresh record.
                                                organizepathdetails.ImageDetail.Remove(oDetailPhoto);
                                            }
                                        }
                                        oDetailPhoto = null;
                                    }
                                }
                            }

                            if (!bNameConflict)
                            {
                                // When the target name is taken, numbered names are tried from (1)
                                // upward until one is free. For example, if IMG_0001.jpg exists,
                                // IMG_0001(1).jpg is tried next, then IMG_0001(2).jpg.
                                if (File.Exists(kvp.Value.FileName))
                                {
                                    string sFileName = Path.GetFileNameWithoutExtension(kvp.Value.FileName);
                                    string fileExt = kvp.Value.fileItem.FileExt;
                                    bool bfileLookup = true;
                                    int count = 1;
                                    while (bfileLookup)
                                    {
                                        // The base name comes from the generated name and the
                                        // extension comes from the source file item.
                                        string fName = String.Format("{0}({1}){2}", sFileName, count, fileExt);
                                        if (!File.Exists(Path.Combine(kvp.Value.DirectoryPath, fName)))
                                        {
                                            bfileLookup = false;
                                            sFileName = fName;
                                        }
                                        count++;
                                    }
                                    // Either branch leaves FileName as a bare file name, and from
                                    // here on it is combined with DirectoryPath for the real path.
                                    kvp.Value.FileName = sFileName;
                                }
                                else
                                {
                                    kvp.Value.FileName = Path.GetFileName(kvp.Value.FileName);
                                }

                                // File.Move and File.Copy both throw when the target exists, which
                                // the free-name search above prevents unless another process
                                // creates the file in between.
                                if (oOrganizeSettings.IsMovePhotos)
                                {
                                    System.IO.File.Move(kvp.Value.fileItem.FullPath, PathEx.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName));
                                }
                                else
                                {
                                    System.IO.File.Copy(kvp.Value.fileItem.FullPath, PathEx.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName));
                                }
                            }
                            // insertCount grows for already-organized files too, which is why the
                            // return value counts processed files rather than only new copies.
                            progressCount++;
                            insertCount++;

                            // For a file in a duplicate group, the group's history entry gets the
                            // final path. IsAlreadOrganized is true only when the photo was found
                            // already placed and was not renamed. If no entry has the group
                            // number, the null result throws and the catch marks the file skipped.
                            if (kvp.Value.GroupNumberDuplicate > 0)
                            {
                                var duplicate = oOrganizeHistory.DuplicatePhotos.Where(p => p.GroupNumber == kvp.Value.GroupNumberDuplicate).FirstOrDefault();
                                duplicate.DestinationFullPath = PathEx.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName);
                                if (bNameChanged)
                                {
                                    var duplicate2 = oOrganizeHistory.DuplicatePhotos.Where(p => p.GroupNumber == kvp.Value.GroupNumberDuplicate).FirstOrDefault();
                                    duplicate2.IsAlreadOrganized = false;

                                }
                                else
                                {
                                    var duplicate2 = oOrganizeHistory.DuplicatePhotos.Where(p => p.GroupNumber == kvp.Value.GroupNumberDuplicate).FirstOrDefault();
                                    duplicate2.IsAlreadOrganized = bNameConflict;

                                }
                            }

                            if (organizepathdetails == null)
                            {
                                organizepathdetails = new OrganizeDetails();
                            }
                            if (organizepathdetails.ImageDetail == null)
                            {
                                organizepathdetails.ImageDetail = new List<ImageDetail>();
                            }

                            // Only newly copied or moved files get a record. The conflict and
                            // rename flags are cleared on the conflict path, which keeps them
                            // from carrying over to the next file.
                            if (!bNameConflict)
                            {
                                // The CRC is reused when already known. Otherwise it is read from
                                // the placed copy, so the record can be matched at the CRC and
                                // size check on a later run.
                                organizepathdetails.ImageDetail.Add(new ImageDetail()
                                {
                                    CRC = ((kvp.Value.CRC > 0) ? kvp.Value.CRC : AppFunctions.GetImagePartsCRC(Path.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName))),
                                    DestinationFolder = kvp.Value.DirectoryPath,
                                    ModifiedName = Path.GetFileName(kvp.Value.FileName),
                                    OriginalName = Path.GetFileName(kvp.Value.fileItem.FullPath),
                                    SourceFolder = Path.GetDirectoryName(kvp.Value.fileItem.FullPath),
                                    CaptureDate = kvp.Value.exifInfo.CaptureDate,
                                    FileSize = kvp.Value.fileItem.FileSize

                                });
                                kvp.Value.OrganizedStatus = cClientEnum.ORGANIZE_ITEM_STATUS.NEW_ORGANIZED;
                            }
                            else
                            {
                                // A rename of an existing copy counts as newly organized and not
                                // toward alreadyOrganized, and bNameChanged is cleared here so it
                                // does not carry over to the next file.
                                if (!bNameChanged)
                                {
                                    alreadyOrganized = alreadyOrganized + 1;
                                    kvp.Value.OrganizedStatus = cClientEnum.ORGANIZE_ITEM_STATUS.ALREADY_ORGANIZED;
                                } else
                                {
                                    kvp.Value.OrganizedStatus = cClientEnum.ORGANIZE_ITEM_STATUS.NEW_ORGANIZED;
                                    bNameChanged = false;
                                }

                                bNameConflict = false;
                            }

                            kvp.Value.OrganizeTime = DateTime.Now;

                            // Rows pile up in one DataTable between events, and each event
                            // delivers every row gathered since the last one. The path and count
                            // fields describe the file that triggered the event.
                            if (evtOrganizeProgress != null)
                            {
                                if (orgProgress == null)
                                {
                                    orgProgress = new stOrganizeProgress();
                                }

                                if (orgProgress.dTable == null)
                                {
                                    orgProgress.dTable = new DataTable();
                                    orgProgress.dTable.Columns.Add(cGlobalSettings.strfileoriginallocation);
                                    orgProgress.dTable.Columns.Add(cGlobalSettings.strfilecurrentlocation);
                                }
                                orgProgress.dTable.Rows.Add(kvp.Value.fileItem.FullPath, Path.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName));

                                // Only the orientation of the file that triggers the event is
                                // reported, and an empty value becomes "0".
                                orgProgress.Orientation = String.IsNullOrEmpty(kvp.Value.exifInfo.Orientation) ? "0" : kvp.Value.exifInfo.Orientation;

                                // Fires on every 9th processed file and on the last one. With 20
                                // files, events carry 9, 9 and 2 rows at counts 9, 18 and 20. A
                                // skipped file still advances progressCount in the catch but adds
                                // no row.
                                if (progressCount %  9 ==0 || progressCount == totalcount)
                                {
                                    orgProgress.sOriginalPath = kvp.Value.fileItem.FullPath;
                                    orgProgress.sDestinationPath = Path.Combine(kvp.Value.DirectoryPath, kvp.Value.FileName);
                                    orgProgress.FileNumber = progressCount;
                                    orgProgress.TotalCount = totalcount;

                                    evtOrganizeProgress.Invoke(this, orgProgress);
                                    // Clears the rows but keeps the columns, so the next batch
                                    // starts empty in the same table.
                                    orgProgress.dTable.Clear();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure in one file marks the run partial and skips that file
                            // only, and the loop goes on. The flags are cleared here because the
                            // normal clearing spot was not reached.
                            eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_PARTIAL;
                            kvp.Value.OrganizedStatus = cClientEnum.ORGANIZE_ITEM_STATUS.ORGANIZE_SKIPPED;
                            progressCount++;
                            bNameConflict = false;
                            bNameChanged = false;
                            // Gives a skipped file a name for reporting when none was set yet.
                            // Sequencecount has already moved on, so this name can differ from the
                            // one the file would have got.
                            if (String.IsNullOrEmpty(kvp.Value.FileName))
                            {
                                kvp.Value.FileName = PathEx.Combine(kvp.Value.DirectoryPath,
                                                                    getOriginalfilename(Path.GetFileName(kvp.Value.fileItem.FullPath), Sequencecount, kvp.Value, oOrganizeSettings)); 
                            }
                            cGlobalSettings.oLogger.WriteLogException("Organize file", ex, false);
                        }
                        finally
                        {

                            // This only drops the local reference. The object stays in
                            // dicDirectories and is still saved after the loop.
                            if(organizepathdetails !=null)
                            {
                                organizepathdetails = null;
                            }
                        }
                    }

                    // Each folder is ordered by its first record's capture date. A folder with an
                    // empty ImageDetail list sorts last.
                    var sortedDirs = dicDirectories.OrderByDescending(p => p.Value.ImageDetail.Count > 0 ? p.Value.ImageDetail[0].CaptureDate : DateTime.MinValue);
                    // Describes this run's root and its touched subfolders, ready to merge into
                    // the shared organized-folders XML.
                    var mDestinationPath = new DestinationPaths();

                    mDestinationPath.DestinationPath = FileFunctions.RemoveEndBackSlash(PhotoOrganizerFolder);
                    mDestinationPath.DestinationSubFolders = new List<string>();

                    // All is used as a loop, and because the lambda returns true, every folder is
                    // visited. Each folder's records go back to its own XML file. The subfolder is
                    // stored relative to the root: <root>\<year>\March becomes <year>\March.
                    sortedDirs.All(p =>

                    {
                        p.Value.ParentString = PhotoOrganizerFolder;
                        csXmlOperations.SaveOrganizeDetailsToXML(p.Value, Path.Combine(p.Key, cGlobalSettings.xmlPhotoOrganizerFile));
                        mDestinationPath.DestinationSubFolders.Add(p.Key.Replace(PhotoOrganizerFolder + @"\", ""));
                        return true;
                    });

                    OrganizedFolders mOrganizedFolders = new OrganizedFolders();

                    // The organized-folders XML lasts across runs and is what Revert later uses to
                    // drop folder entries. A missing or empty file is replaced with empty objects.
                    csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref mOrganizedFolders);

                    if (mOrganizedFolders == null)
                    {
                        mOrganizedFolders = new OrganizedFolders();
                    }
                    if (mOrganizedFolders.DestinationPaths == null)
                    {
                        mOrganizedFolders.DestinationPaths = new List<DestinationPaths>();
                    }

                    // Roots are matched by exact string, so the same root in different casing gets
                    // a separate entry. For a known root, only subfolders not yet listed are
                    // appended.
                    var exists = mOrganizedFolders.DestinationPaths.Where(p => p.DestinationPath == mDestinationPath.DestinationPath).FirstOrDefault();
                    if (exists != null)
                    {
                        foreach (string item in mDestinationPath.DestinationSubFolders)
                        {
                            var exists1 = exists.DestinationSubFolders.Where(p => p == item).FirstOrDefault();
                            if (exists1 == null)
                            {
                                exists.DestinationSubFolders.Add(FileFunctions.RemoveEndBackSlash(item));
                            }
                        }
                    }
                    else
                    {
                        mOrganizedFolders.DestinationPaths.Add(mDestinationPath);
                    }

                    csXmlOperations.SaveOrganizedFoldersToXML(mOrganizedFolders, cGlobalSettings.xmlOrganizedFoldersFile);

                    // The flag is checked again because an abort may arrive while the XML is being
                    // written. The return runs the finally block and skips both the duplicate
                    // deletion and the final status mapping, so the status stays
                    // ORGANIZE_CANCELED.
                    if (cGlobalSettings.abortOrganize || eOrganizeFinalStatus == cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED)
                    {
                        cGlobalSettings.abortOrganize = false;
                        eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED;
                        return insertCount;
                    }                
                }
                catch (Exception ex)
                {
                    // A failure outside the per-file loop keeps a cancelled status and otherwise
                    // marks the run partial. The duplicate deletion below still runs.
                    cGlobalSettings.oLogger.WriteLogException("Organize file", ex, false);
                    if (eOrganizeFinalStatus != cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED)
                    {
                        eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_PARTIAL;
                    }
                }
                finally
                {
                    if (ltsupdateNotes != null)
                    {
                        ltsupdateNotes.Clear();
                    }
                    ltsupdateNotes = null;
                    if (lstDirectory != null)
                    {
                        lstDirectory.Clear();
                    }
                    lstDirectory = null;
                    if (lstDestinationPaths != null)
                    {
                        lstDestinationPaths.Clear();
                    }
                    lstDestinationPaths = null;
                    if (orgProgress != null)
                    {
                        orgProgress = null;
                    }
                    if (dicDirectories != null)
                    {
                        dicDirectories.Clear();
                    }
                    dicDirectories = null;

                }

                // Reached only when the run was not cancelled. Every original path of every
                // duplicate group goes to the recycle bin, and each failure is logged before the
                // next path is tried.
                if(oOrganizeSettings.IsDeleteDuplicates)
                {
                    oOrganizeHistory.DuplicatePhotos.ForEach(p =>
                                                             {
                                                                 p.DupOrginalPathInfo.ForEach(pp =>
                                                                       {
                                                                           try
                                                                           {
                                                                               Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(pp.DupOrginalPath,
                                                                                                                              Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                                                                                                              Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin,
                                                                                                                              Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                                                                           }
                                                                           catch (Exception ex)
                                                                           {
                                                                               cGlobalSettings.oLogger.WriteLogException("Delete file while organize(Delete duplicate)", ex, false);
                                                                           }                                                                      
                                                                       });
                                                             });
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Organize file", ex, false);
            }

            // Any status that is not cancelled or partial becomes completed. A run whose main
            // block failed is reported as partial. A partial run that inserted nothing
            // becomes failed.
            if (eOrganizeFinalStatus != cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_CANCELED && eOrganizeFinalStatus != cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_PARTIAL)
            {
                eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_COMPLETED;
            }

            if(eOrganizeFinalStatus == cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_PARTIAL && insertCount == 0)
            {
                eOrganizeFinalStatus = cClientEnum.ORGANIZE_FINAL_STATUS.ORGANIZE_FAILED;
            }

            return insertCount;
        }

        /// <summary>
        /// Builds only the file name, not the folder. The date is the exif capture date, or the
        /// file's creation date when exif is missing or its capture date is MinValue. Sequencecount
        /// is the per-day counter from Organize, so numbering restarts each capture day.
        /// </summary>
        private string getOriginalfilename(string originalFileName, int Sequencecount, cImageFileInfo fileInfo, cOrganizeSettings oAdvOrganizeSettings)
        {
            DateTime CaptureDate = default(DateTime);

            if (fileInfo.exifInfo != null && fileInfo.exifInfo.CaptureDate != DateTime.MinValue)
            {
                CaptureDate = fileInfo.exifInfo.CaptureDate;
            } else {
                CaptureDate = fileInfo.fileItem.CreationTime.Date;
            }
            string renamefileandpath = "";

            // A type not listed here leaves the result empty, and Organize then uses the bare
            // folder path as FileName.
            switch((cEnums.FileNameType)oAdvOrganizeSettings.FileName.FileNameType.EnumIndex)
            {
				case cEnums.FileNameType.None:
					renamefileandpath = originalFileName;
					break;
                // Pieces are joined in the order the type's name lists them, and the source
                // extension is kept. For example, prefix Trip, a delimiter of "-" and a sequence
                // string of 001 on IMG_5.JPG give Trip-001.JPG.
                case cEnums.FileNameType.PrefixNumber:                
                    renamefileandpath = oAdvOrganizeSettings.FileName.FilePrefix;
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetImageSequenceNumber(Sequencecount, oAdvOrganizeSettings) + Path.GetExtension(originalFileName);
                    break;
                case cEnums.FileNameType.DateNumber:                    
                    renamefileandpath = getDisplayDateFormat(CaptureDate, oAdvOrganizeSettings);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetImageSequenceNumber(Sequencecount, oAdvOrganizeSettings) + Path.GetExtension(originalFileName);
                    break;
                case cEnums.FileNameType.PrefixDateNumber:                 
                    renamefileandpath = oAdvOrganizeSettings.FileName.FilePrefix;
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + getDisplayDateFormat(CaptureDate, oAdvOrganizeSettings);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetImageSequenceNumber(Sequencecount, oAdvOrganizeSettings) + Path.GetExtension(originalFileName);
                    break;
                case cEnums.FileNameType.DatePrefixNumber:                    
                    renamefileandpath = getDisplayDateFormat(CaptureDate, oAdvOrganizeSettings);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + oAdvOrganizeSettings.FileName.FilePrefix;
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter);
                    renamefileandpath = renamefileandpath + cSettingFunctions.GetImageSequenceNumber(Sequencecount, oAdvOrganizeSettings) + Path.GetExtension(originalFileName);
                    break;
                // Passes null when there is no exif data, and adds the sequence straight after the
                // camera-model text with no delimiter, unlike the other fixed patterns.
                case cEnums.FileNameType.CameraModelNumber:
                    if(fileInfo.exifInfo !=null)
                    {
                        renamefileandpath = cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.CameraModel, oAdvOrganizeSettings, Sequencecount, fileInfo, 4, (int)cEnums.DuplicatesOrderType.Order1);
                    } else
                    {
                        renamefileandpath = cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.CameraModel, oAdvOrganizeSettings, Sequencecount, null, 4, (int)cEnums.DuplicatesOrderType.Order1);
                    }

                    renamefileandpath = renamefileandpath + cSettingFunctions.GetImageSequenceNumber(Sequencecount, oAdvOrganizeSettings) + Path.GetExtension(originalFileName);
                    break;
                // The custom types hand the whole name build to GetCustomFileName with their own
                // template settings.
                case cEnums.FileNameType.customFile1:
                    renamefileandpath = cSettingFunctions.GetCustomFileName(originalFileName, fileInfo, oAdvOrganizeSettings.CustomFile1, Sequencecount, oAdvOrganizeSettings);
                    break;
                case cEnums.FileNameType.customFile2:
                    renamefileandpath = cSettingFunctions.GetCustomFileName(originalFileName, fileInfo, oAdvOrganizeSettings.CustomFile2, Sequencecount, oAdvOrganizeSettings);
                    break;
				case cEnums.FileNameType.customFile3:
					renamefileandpath = cSettingFunctions.GetCustomFileName(originalFileName, fileInfo, oAdvOrganizeSettings.CustomFile3, Sequencecount, oAdvOrganizeSettings);
					break;

            }

            return renamefileandpath;
        }

        /// <summary>
        /// Formats only the date part, using the FileName date settings rather than the Folder ones
        /// Organize uses for folder names.
        /// </summary>
        private string getDisplayDateFormat(DateTime CapturedDate, cOrganizeSettings oAdvOrganizeSettings)
        {            
            return CapturedDate.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)oAdvOrganizeSettings.FileName.FileDateFormat,
                                                                                      (cEnums.ShootingDateDelimiter)oAdvOrganizeSettings.FileName.FileDelimiter,
                                                                                      (cEnums.ShootingDatePattern)oAdvOrganizeSettings.FileName.FileDatePattern));
        }


        /// <summary>
        /// Works in two passes. The first copies each organized file back to its source. The
        /// second, run only if something was reverted, recycles the organized copies, removes their
        /// XML records and map entries, and then trims the organized-folders list. The ref counters
        /// and eRevertStatus are reset at the start.
        /// </summary>
        public void Revert(List<string> OrganizedPaths,
                           ref List<cRevertFileInfo> revertItems,
                           cOrganizeSettings oOrganizeSettings,
                           ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo,
                           ref ConcurrentDictionary<int, cImageFileInfo> listImageFileInfoRef,
                           ref ConcurrentDictionary<string, int> MediaFilePathToFileId, ref int TotalRevertCount,
                           ref int totalOrganizedDeleted, ref cClientEnum.REVERT_FINAL_STATUS eRevertStatus,
                           ref int totalDuplicateReverted)
        {
            int insertCount = 0;
            int organizedPathDeleted = 0;
            int totalcount = 0;
            stRevertingProgress revertProg = null;
            List<string> destPathtoCompare = new List<string>();

            OrganizeDetails oDetail = null;
            List<cRevertFileInfo> lstRevertItems = new List<cRevertFileInfo>();
            List<cRevertFileInfo> lstRevertHistNew = new List<cRevertFileInfo>();
            List<int> lstScanIdsToBeDeleted = new List<int>();
            List<int> lstScanIdsFailedToRevert = new List<int>();

            cImageFileInfo removefromList = null;
            int indexofremovefrmlist = 0;
            totalDuplicateReverted = 0;
            totalOrganizedDeleted = 0;
            eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_NONE;
            try
            {
                lstScanIdsToBeDeleted = new List<int>();
                lstRevertItems = new List<cRevertFileInfo>();
                destPathtoCompare = new List<string>();
                lstRevertHistNew = new List<cRevertFileInfo>();
                lstScanIdsFailedToRevert = new List<int>();

                // Scan IDs of all the organized paths, later passed to UpdateRevertStatus.
                lstScanIdsToBeDeleted = cGlobalSettings.sqliteLogger.GetScanIds(OrganizedPaths);

                // destPathtoCompare gets one entry per item. The first pass removes one entry for
                // each item it handles, and the second pass deletes a copy only once no entry for
                // it is left.
                foreach (cRevertFileInfo item in revertItems)
                {
                    try
                    {
                        destPathtoCompare.Add(item.DestinationLocation);
                        lstRevertItems.Add(item);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException(" create List of RevertItems", ex, false);
                    }
                }
                totalcount = lstRevertItems.Count;
                revertProg = new stRevertingProgress();

                foreach (cRevertFileInfo item in lstRevertItems)
                {
                    try
                    {
                        // An item whose organized copy is gone is skipped without counting, and
                        // its path stays in destPathtoCompare.
                        if (!File.Exists(item.DestinationLocation))
                        {
                            continue;
                        }

                        // A missing source folder is recreated when its root exists. When the root
                        // itself is missing, the item's scan ID is recorded once as failed, the
                        // status becomes partial, and the item is skipped.
                        if (!Directory.Exists(Path.GetDirectoryName(item.SourceLocation)))
                        {
                            if (!Directory.Exists(Path.GetPathRoot(item.SourceLocation)))
                            {
                                if (!lstScanIdsFailedToRevert.Contains(item.ScanId))
                                {
                                    lstScanIdsFailedToRevert.Add(item.ScanId);
                                    eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_PARTIAL;
                                }
                                continue;
                            }
                            else
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(item.SourceLocation));
                            }
                        }

                        // List.Remove takes out one occurrence. A destination listed for two items
                        // keeps an entry until both are handled, which protects it from deletion
                        // in the second pass if the other item failed.
                        destPathtoCompare.Remove(item.DestinationLocation);

                        // An existing source file is never overwritten. It is only marked
                        // ALREADY_EXISTS and still counts as reverted.
                        if (!(File.Exists(item.SourceLocation)))
                        {
                            System.IO.File.Copy(item.DestinationLocation, item.SourceLocation);
                            item.Status = (int)cRevertFileInfo.FILE_REVERT_STATUS.COPIED;
                        }
                        else
                        {
                            item.Status = (int)cRevertFileInfo.FILE_REVERT_STATUS.ALREADY_EXISTS;
                        }

                        if (item.isDuplicate)
                        {
                            totalDuplicateReverted = totalDuplicateReverted + 1;
                        }

                        insertCount++;
                        lstRevertHistNew.Add(item);

                        // Progress fires on every 9th reverted file and on the last one, and each
                        // event is followed by a 100 ms pause.
                        if (insertCount%  9 ==0 || insertCount == totalcount)
						{
                            if (revertProg != null)
                            {
                                revertProg.IsDeletingPhotos = false;
                                revertProg.sDestinationPath = item.SourceLocation;
                                revertProg.sOriginalPath = item.DestinationLocation;
                                revertProg.FileNumber = insertCount;
                                revertProg.TotalCount = totalcount;
                                evtRevertProgress.Invoke(this, revertProg);
                                Thread.Sleep(100);
                            }
						}

                        if (cGlobalSettings.pauseRevert)
                        {
                            evtPauseReverting.Invoke(this, new EventArgs());
                        }

                        // Returning here skips the second pass and the final status mapping, so no
                        // organized copy is deleted and the status stays REVERT_CANCELED.
                        if (cGlobalSettings.abortRevert)
                        {
                            cGlobalSettings.abortRevert = false;
                            TotalRevertCount = insertCount;
                            eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_CANCELED;
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("Revert file", ex, false);
                    }

                }

                if (insertCount > 0)
                {                    
                    foreach (cRevertFileInfo item in lstRevertHistNew)
                    {
                        try
                        {                            
                            // The check runs before the counter changes, so it fires at 0 for the
                            // first item, and it fires again for each item that leaves the count
                            // on a multiple of 9 without deleting anything.
                            if (totalOrganizedDeleted%  9 ==0 || totalOrganizedDeleted == totalcount)
                            {
                                if (revertProg != null)
                                {
                                    revertProg.IsDeletingPhotos = true;
                                    revertProg.sDestinationPath = item.DestinationLocation;
                                    revertProg.FileNumber = totalOrganizedDeleted;
                                    revertProg.TotalCount = totalcount;
                                    evtRevertProgress.Invoke(this, revertProg);
                                    Thread.Sleep(100);
                                }
                            }                            

                            if (!File.Exists(item.DestinationLocation))
                            {
                                continue;
                            }

                            if (cGlobalSettings.abortRevert)
                            {
                                cGlobalSettings.abortRevert = false;
                                TotalRevertCount = insertCount;
                                eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_CANCELED;
                                return;
                            }

							// Deletes only when no unhandled item still refers to this organized
							// copy.
							if (destPathtoCompare.Where(p => p == item.DestinationLocation).Count() == 0)
							{
								csXmlOperations.GetPhotoDetailfromXML(Path.Combine(Path.GetDirectoryName(item.DestinationLocation), cGlobalSettings.xmlPhotoOrganizerFile), ref oDetail);
								if (oDetail != null)
								{
									// The record is found by its folder plus its OriginalName
									// matched against the organized path, and the folder's XML is
									// rewritten only when such a record is removed.
									var UpdatingdPhoto = oDetail.ImageDetail.Where(p => Path.Combine(p.DestinationFolder, p.OriginalName) == item.DestinationLocation).FirstOrDefault();
									if (UpdatingdPhoto != null)
									{
										oDetail.ImageDetail.Remove(UpdatingdPhoto);

										csXmlOperations.SaveOrganizeDetailsToXML(oDetail, Path.Combine(Path.GetDirectoryName(item.DestinationLocation), cGlobalSettings.xmlPhotoOrganizerFile));
									}
								}

                                // Sent to the recycle bin, so the organized copy can still be
                                // restored by hand.
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(item.DestinationLocation,
                                UIOption.OnlyErrorDialogs,
                                RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);

                                totalOrganizedDeleted = totalOrganizedDeleted + 1;

                                // Drops the deleted file from the caller's image map and its
                                // path-to-ID map so they no longer list it.
                                if (MediaFilePathToFileId.Where(p => p.Key.Equals(item.DestinationLocation)).Count() > 0)
                                                  {
                                                      listImageFileInfoRef.TryRemove(MediaFilePathToFileId[item.DestinationLocation], out removefromList);
                                                      MediaFilePathToFileId.TryRemove(item.DestinationLocation, out indexofremovefrmlist);
                                                  }
                                            
                                            
							}
							organizedPathDeleted++;

							if (cGlobalSettings.pauseRevert)
								evtPauseReverting.Invoke(this, new EventArgs());
						}
						catch (Exception ex)
						{
                            cGlobalSettings.oLogger.WriteLogException("Revert while reverting file", ex, false);
						}
					}

                    OrganizedFolders mOrganizedFolders = new OrganizedFolders();

                    csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref mOrganizedFolders);

                    List<string> lstFailedDirectories = new List<string>();

                    // Folders whose scan IDs failed are kept in the organized-folders list, and
                    // the run stays partial.
                    if (lstScanIdsFailedToRevert.Count > 0)
                    {
                        lstFailedDirectories = cGlobalSettings.sqliteLogger.GetOrganizedPathScanIds(lstScanIdsFailedToRevert);
                        eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_PARTIAL;
                    }
                    // Folders are compared ignoring case. An entry is removed only when its root
                    // plus the core folder matches exactly and that directory still exists on
                    // disk.
                    foreach (var item in OrganizedPaths)
                    {
                        if (lstFailedDirectories.Count > 0 && lstFailedDirectories.Where(p => String.Compare(p.ToLower(), item.ToLower()) == 0).Count() > 0)
                            continue;
                        var mOrganizedFolder = mOrganizedFolders.DestinationPaths.Where(p => p.DestinationPath == PathEx.Combine(item, cGlobalSettings.PhotoOrganizerFolderCore)).FirstOrDefault();
                        if (mOrganizedFolder != null)
                        {
                            if (Directory.Exists(mOrganizedFolder.DestinationPath))
                            {
                                mOrganizedFolders.DestinationPaths.Remove(mOrganizedFolder);
                            }
                        }
                    }


                    // Marks every scan ID of the given paths as reverted, including IDs recorded
                    // as failed above.
                    cGlobalSettings.sqliteLogger.UpdateRevertStatus(lstScanIdsToBeDeleted);

                    csXmlOperations.SaveOrganizedFoldersToXML(mOrganizedFolders, cGlobalSettings.xmlOrganizedFoldersFile);
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Revert", ex, false);
            }
            finally
            {
                if (destPathtoCompare != null)
                {
                    destPathtoCompare.Clear();
                }
                destPathtoCompare = null;
                if (oDetail != null)
                {
                    oDetail = null;
                }
                if (lstRevertItems != null)
                {
                    lstRevertItems.Clear();
                }
                lstRevertItems = null;
                if (lstRevertHistNew != null)
                {
                    lstRevertHistNew.Clear();
                }
                lstRevertHistNew = null;
            }
            // Counts the files copied back or found already present at their source.
            TotalRevertCount = insertCount;

            // Any status other than partial becomes completed here, including a run whose main
            // block threw. Cancelled runs returned earlier and never reach this point.
            if (eRevertStatus != cClientEnum.REVERT_FINAL_STATUS.REVERT_PARTIAL)
            {
                eRevertStatus = cClientEnum.REVERT_FINAL_STATUS.REVERT_COMPLETED;
            }
        }



        /// <summary>
        /// Stages one row per item in the revert log table, with each row tied to summaryId, and
        /// writes them all with one update call. Any error is logged, not thrown.
        /// </summary>
        public void InsertRevertHistoryToDB(IEnumerable<cRevertFileInfo> listImageFileInfo, int summaryId)
        {
            try
            {
                cGlobalSettings.sqliteLogger.FillBlankDataSetForRevertLog();
                // All stops at the first false result, so a row that fails to build ends staging,
                // and the rows before it are still written.
                listImageFileInfo.All(p =>
                {
                    try
                    {                            
                        var newRow = cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].NewRow();

                        newRow[SqliteEnums.RevertLogColumnNames.SummaryId.ToString()] = summaryId;
                        // Source and destination are stored swapped compared with the item,
                        // because a revert copies from the organized location back to the original
                        // one.
                        newRow[SqliteEnums.RevertLogColumnNames.SourceLocation.ToString()] = p.DestinationLocation;
                        newRow[SqliteEnums.RevertLogColumnNames.DestinationLocation.ToString()] = p.SourceLocation;
                        newRow[SqliteEnums.RevertLogColumnNames.Status.ToString()] = p.Status;
                        newRow[SqliteEnums.RevertLogColumnNames.IsDuplicate.ToString()] = p.isDuplicate ? 1 : 0;

                        cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].Rows.Add(newRow);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("Insert sq lite RevertHistoryToDB", ex, false);
                        return false;
                    }
                });

                cGlobalSettings.sqliteLogger.oDbfRevert.UpdateViaDataSet(cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].TableName, true, true);              
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("InsertRevertHistoryToDB", ex, false);
            }
        }

        /// <summary>
        /// Writes one summary row and returns the ID from GetRevertSummaryId, or 0 when the write
        /// throws. A failure while building the row is logged, and the update call still runs.
        /// </summary>
        public int InsertRevertSummaryToDB(DateTime startTime, DateTime endTime, int totalFiles, int revertCount, int OrganizedRemovedCount,int status, int DuplicateReverted)
        {
            double beginTime = 0;
            double endTimeinUnix = 0;
            try
            {
                cGlobalSettings.sqliteLogger.FillBlankDataSetForRevertSummaryLog();

                try
                {
                    var newRow = cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].NewRow();

                    // Times are stored as seconds since 1970-01-01 without any time-zone change,
                    // so a start time one day past that instant becomes 86400.
                    beginTime = (startTime - new DateTime(1970, 1, 1)).TotalSeconds;
                    endTimeinUnix = (endTime - new DateTime(1970, 1, 1)).TotalSeconds;


                    newRow[SqliteEnums.RevertLogSummaryColumnNames.RevertedCount.ToString()] = revertCount;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.BeginTime.ToString()] = beginTime;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.EndTime.ToString()] = endTimeinUnix;
                    // Failed counts are derived, not measured. For example, 10 files with 7
                    // reverted give 3.
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.Failed.ToString()] = totalFiles - revertCount;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.Status.ToString()] = status;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.TotalFiles.ToString()] = totalFiles;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.OrganizedRemovedCount.ToString()] = OrganizedRemovedCount;
                    newRow[SqliteEnums.RevertLogSummaryColumnNames.DuplicateRevertCount.ToString()] = DuplicateReverted;

                    cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].Rows.Add(newRow);
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("Insert revert summary to sqlit database.", ex, false);
                }

                cGlobalSettings.sqliteLogger.oDbfRevert.UpdateViaDataSet(cGlobalSettings.sqliteLogger.oDbfRevert.oDsUpdate.Tables[0].TableName, true, true);

                return cGlobalSettings.sqliteLogger.GetRevertSummaryId();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Insert revert summary to sqlit database.", ex, false);
            }
            return 0;
        }
    }
}
