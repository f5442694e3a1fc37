/*
 * Builds per-directory upload manifests for the backup engine and keeps a duplicate-check hash
 * table on disk. AddIntoFilecollectionList turns one scanned file into a cFileDetail carrying
 * CRC64 checksums of its path, name and hash. It then finds or creates the cFileCollection for the
 * file's parent directory in _lstCompressFilesCollection and passes the detail to
 * InAdditemCollection, which files it under the new, delta or delete list. For new and delta files
 * it also queues a cUploadFileInfo in _lstInCloudTaskDetails. SerializeHashCollection and
 * DeSerializeHashCollection write and read _hashTableToCheckDuplicateFiles using the XML path from
 * GetServerHashCollection, and every method here logs and swallows its exceptions.
 */
namespace QuareRel.Engine.Backup
{
    using Microsoft.VisualBasic.Devices;
    using PhotoOrganizerCore;
    using QuareRel.Engine.Scanner;
    using QuareRel.Engine.Settings;
    using QuareRel.Engine.Utility;
    using QuareRel.RightBackupClient;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

    public partial class cBackupManager
    {
        /// <summary>
        /// Records one file in the manifest for its directory and, unless it is a delete, queues an
        /// upload task for it. The first log line reads oSelectedFileItem outside the try, so a
        /// null item throws to the caller instead of being logged.
        /// </summary>
        public void AddIntoFilecollectionList(cFileItem oSelectedFileItem, eUploadFileStaus UploadFileStaus, short nSmartFolderType)
        {
            QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File to send = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash);

            cFileCollection item = null;
            cFileDetail fileToSend = null;
            string dirToSend = string.Empty;
            cUploadFileInfo fileInfo = null;
            
            try
            {
                // The directory, in its original case, is the key for the collection. For a root
                // path this gives null, the lookup below then throws into the catch, and the file
                // is not recorded.
                dirToSend = Path.GetDirectoryName(oSelectedFileItem.FilePath);

                fileToSend = new cFileDetail();
                fileToSend.fna = oSelectedFileItem.FileName;
                fileToSend.smt = oSelectedFileItem.SmartType;
                // The detail is stamped with the current UTC time, not the file's own time.
                fileToSend.dtm = DateTime.UtcNow;

                // For a delta, daz and dam always hold the full file's size and hash. fmd and fsz
                // describe what is actually sent: the full file when IsCompleteFile is true,
                // otherwise the delta. For example, a 10 MB file with a 2 MB delta and
                // IsCompleteFile false gets daz 10 MB and fsz 2 MB.
                if (UploadFileStaus == eUploadFileStaus.DeltaFile)
                {
                    fileToSend.daz = oSelectedFileItem.CurrentFileSize;
                    fileToSend.dam = oSelectedFileItem.CurrentFileHash;
                    
                    fileToSend.fmd = oSelectedFileItem.IsCompleteFile ?
                        oSelectedFileItem.CurrentFileHash : oSelectedFileItem.CurrentDeltaFileHash;
                    fileToSend.fsz = oSelectedFileItem.IsCompleteFile ?
                        oSelectedFileItem.CurrentFileSize : oSelectedFileItem.CurrentDeltaFileSize;
                }
                else
                {
                    // New and deleted files carry no delta fields, and their hash and size are
                    // those of the whole file.
                    fileToSend.daz = null;
                    fileToSend.dam = null;
                    fileToSend.fmd = oSelectedFileItem.CurrentFileHash;
                    fileToSend.fsz = oSelectedFileItem.CurrentFileSize;
                }

                // The path is lower-cased before hashing, so paths that differ only in case give
                // the same fpc. The file name in fnc is hashed as it is, so there case does
                // matter. Both hash the UTF-16 bytes with seed 0.
                fileToSend.fpc = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(oSelectedFileItem.FilePath.ToLower()));
                fileToSend.fnc = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(fileToSend.fna));

                // A delta's fhc always uses the delta hash, even when IsCompleteFile makes fmd the
                // full hash. Any other status leaves fhc unset.
                switch (UploadFileStaus)
                {
                    case eUploadFileStaus.NewFile:
                        fileToSend.fhc = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(oSelectedFileItem.CurrentFileHash));
                        break;

                    case eUploadFileStaus.DeltaFile:
                        fileToSend.fhc = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(oSelectedFileItem.CurrentDeltaFileHash));
                        break;

                    case eUploadFileStaus.DeleteFile:
                        fileToSend.fhc = (long)Crc64New.Compute(0L, Encoding.Unicode.GetBytes(oSelectedFileItem.CurrentFileHash));
                        break;
                }

                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File to send = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash + "; dir = " + dirToSend);

                // Check if Dir exist in the returned collection
                item = _lstCompressFilesCollection.FirstOrDefault(collection => (collection.din.ToLower() == dirToSend.ToLower()));
                
                // Set Flag to check if new dir to be created
                bool bNewDirectory = (item == null);

                // Create Dir if not exist
                if (bNewDirectory == true)
                {
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Directory not found creating new one for  file = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash + "; dir = " + dirToSend);

                    // The new collection is only added to the list after it has been filled below.
                    // An exception before that point leaves _lstCompressFilesCollection unchanged.
                    item = new cFileCollection();
                    item.din = dirToSend;
                }

                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Value set to file = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash + "; dir = " + dirToSend, false);

                //only possibility desktop
                if (cGlobalSettings.DesktopTypeAllowed && nSmartFolderType == 1)
                {
                    // For desktop items, a collection whose directory is exactly the current
                    // desktop path takes the smart type itself as smt.
                    if (item.din.ToLower() == cGlobalSettings.sCurrentDesktopPath.ToLower())
                    {
                        item.smt = nSmartFolderType;
                    }
                    else if (item.din.ToLower().StartsWith(cGlobalSettings.sCurrentDesktopPath.ToLower()))
                    {
                        // A subfolder of the desktop needs a collection for the desktop root too.
                        // One is added, with the lower-cased desktop path and smt, when none with
                        // that exact din exists. The subfolder's own collection then records the
                        // type as its parent's, in psm.
                        if (this._lstCompressFilesCollection.Count(collection => string.Compare(collection.din, cGlobalSettings.sCurrentDesktopPath.ToLower()) == 0) == 0)
                        {
                            this._lstCompressFilesCollection.Add(new cFileCollection
                            {
                                din = cGlobalSettings.sCurrentDesktopPath.ToLower(),
                                smt = nSmartFolderType
                            });
                           
                        }

                        item.psm = nSmartFolderType;
                    }
                }

                // InAdditemCollection changes this collection's lists, so a new collection is
                // appended below only after it has its first entry.
                InAdditemCollection(ref item, ref fileToSend, UploadFileStaus, oSelectedFileItem.IsCompleteFile);

                if (bNewDirectory == true)
                {
                    _lstCompressFilesCollection.Add(item);
                }

                // Deletes appear only in the manifest; no upload task is queued for them.
                if (UploadFileStaus != eUploadFileStaus.DeleteFile)
                {
                    fileInfo = new cUploadFileInfo();
                    fileInfo.sFilePath = oSelectedFileItem.FilePath;
                    fileInfo.UploadFileStaus = UploadFileStaus;
                    fileInfo.sFilePathToUpload = oSelectedFileItem.FileToUpload;
                    // The task keeps the same CRC64 path checksum as the manifest entry, which
                    // ties the two together; a null fpc would become 0.
                    fileInfo.FilePathHash = fileToSend.fpc.GetValueOrDefault();
                    fileInfo.MPUUploadId = oSelectedFileItem.MPUUploadId;
                    fileInfo.IsCompleteFile = oSelectedFileItem.IsCompleteFile;
                    // As with fhc, a delta task takes the delta hash and size even when
                    // IsCompleteFile is true.
                    switch (UploadFileStaus)
                    {
                        case eUploadFileStaus.NewFile:
                            fileInfo.sFileHash = oSelectedFileItem.CurrentFileHash;
                            fileInfo.nFileSize = oSelectedFileItem.CurrentFileSize;
                            break;
                        case eUploadFileStaus.DeltaFile:
                            fileInfo.sFileHash = oSelectedFileItem.CurrentDeltaFileHash;
                            fileInfo.nFileSize = oSelectedFileItem.CurrentDeltaFileSize;
                            break;
                        case eUploadFileStaus.DeleteFile:
                            break;
                    }

                    fileInfo.SmartType = oSelectedFileItem.SmartType;
                    // A positive smt on the directory takes precedence, then psm, then 0. For
                    // example, a desktop subfolder with smt null and psm 1 gives 1, while the
                    // desktop root with smt 1 gives 1.
                    fileInfo.DirSmartType = (item.smt.HasValue && item.smt.Value > 0) ? item.smt.Value : ((item.psm.HasValue) ? item.psm.Value : 0);
                    this._lstInCloudTaskDetails.Add(fileInfo);
                    fileInfo = null;
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("File Info Set For = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash + "; dir = " + dirToSend);
                }
                else
                {
                    QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogVerbose("Nothing to do for delete = " + oSelectedFileItem.FileToUpload + "; hash = " + oSelectedFileItem.CurrentFileHash + "; dir = " + dirToSend);
                }
            }
            catch (Exception exception)
            {
                // The exception is only logged, so the caller cannot tell that the file was
                // skipped.
                cGlobalSettings.oLogger.WriteLogException("AddIntoFilecollectionList ", exception);
            }
            finally
            {
                if (item != null)
                {
                    item = null;
                }
                if (fileToSend != null)
                {
                    fileToSend = null;
                }
                if (fileInfo != null)
                {
                    fileInfo = null;
                }
            }
        }

        /// <summary>
        /// Adds the detail to lsf, lsd or del according to the status, creating each list the first
        /// time it is needed. Any other status adds nothing. A delta gets icd set only when it is a
        /// complete file.
        /// </summary>
        private void InAdditemCollection(ref cFileCollection aFileCollection, ref cFileDetail theFileDetail,
                                         eUploadFileStaus UploadFileStaus, bool bIsCompleteFile)
        {
            try
            {
                switch (UploadFileStaus)
                {
                    case eUploadFileStaus.NewFile:
                        if(aFileCollection.lsf == null)
                        {
                            aFileCollection.lsf = new List<cFileDetail>();
                        }
                        aFileCollection.lsf.Add(theFileDetail);
                        break;
                    case eUploadFileStaus.DeltaFile:
                        if(aFileCollection.lsd == null)
                        {
                            aFileCollection.lsd = new List<cFileDetail>();
                        }
                        // Only IsComplete flag if set to true, else it should be null
                        if (bIsCompleteFile == true)
                        {
                            theFileDetail.icd = bIsCompleteFile;    
                        }                        
                        aFileCollection.lsd.Add(theFileDetail);
                        break;
                    case eUploadFileStaus.DeleteFile:
                        if (aFileCollection.del == null)
                        {
                            aFileCollection.del = new List<cFileDetail>();
                        }
                        aFileCollection.del.Add(theFileDetail);
                        break;
                }
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("AddDetailcollection ", exception);
            }
        }

        /// <summary>
        /// Writes the whole duplicate-check table to the XML file at GetServerHashCollection.
        /// Failures are logged and not passed to the caller.
        /// </summary>
        public void SerializeHashCollection()
        {
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Enter");
                cGlobalSettings.oSerializer.SerializeToXML(_hashTableToCheckDuplicateFiles, cGlobalSettings.GetServerHashCollection());
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("SerializeHashCollection ", exception);
            }
            finally
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Exit");
            }
        }

        /// <summary>
        /// Loads the duplicate-check table from XML unless a usable copy is already in memory. For
        /// example, with bForcedRefresh false and a table of 3 entries the method returns at once,
        /// while an empty or null table is reloaded. A missing file or too little disk space leaves
        /// the current table as it is.
        /// </summary>
        public void DeSerializeHashCollection(bool bForcedRefresh)
        {

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Enter");
                if ((bForcedRefresh == false)
                    && (this._hashTableToCheckDuplicateFiles != null) && (this._hashTableToCheckDuplicateFiles.Count > 0))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Set already, using old Set");
                    return;
                }

                if (!File.Exists(cGlobalSettings.GetServerHashCollection()))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Server Collection Xml not found");
                    return;
                }
                else
                {
                    // The disk-space check is made only once the file is known to exist, and a
                    // failed check skips loading silently apart from the log.
                    if (cWin32APIs.IsMinDiskAvalaible() == false)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Not enough space exiting");
                        return;
                    }
                }

                // The table is passed by ref, so the serializer can replace the field with the
                // newly loaded instance.
                cGlobalSettings.oSerializer.DeserializeFromXML(ref this._hashTableToCheckDuplicateFiles, cGlobalSettings.GetServerHashCollection());
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("DeSerializeHashCollection ", exception);
            }
            finally
            {
                cGlobalSettings.oLogger.WriteLogVerbose("Exit");
            }

        }
    }
}
