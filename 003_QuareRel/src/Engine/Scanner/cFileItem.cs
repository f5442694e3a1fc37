/*
 * Holds one scanned file's backup record, with persisted fields saved as XML under short element
 * names and XmlIgnore fields that carry runtime values such as current sizes, hashes and path. The
 * ShouldSerialize methods keep zero, empty and minimum-date values out of the XML. Rescans refresh
 * an existing record through UpdateSizeOnly or UpdateForCustomTypeScan, which set Status from the
 * file's presence, and MarkBackupCompleted settles it after upload. Equality and hashing use
 * FileName alone.
 */
using QuareRel.Engine.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuareRel.Engine.Scanner
{
    [Serializable]
    [XmlType("FI")]
    public class cFileItem
    {
        [XmlElement("FN")]

        public string FileName { get; set; }

        [XmlElement("FZ")]
        public long FileSize { get; set; }

        [XmlElement("FE")]
        public string FileExt { get; set; }

        [XmlElement("OFH")]
        public string OriginalFileHash { get; set; }

        [XmlElement("UFH")]
        public string UploadedFileHash { get; set; }

        [XmlElement("TSA")]
        public DateTime TimeStampAdded { get; set; }

        [XmlElement("TLM")]
        public DateTime TimeStampLastModified { get; set; }

        [XmlElement("TLU")]
        public DateTime TimeStampLastUploaded { get; set; }

        [XmlElement("ST")]
        public short Status { get; set; }

        [XmlElement("FS")]
        public uint FileSignatureId { get; set; }

        [XmlIgnore]
        public int signatureLength { get; set; }

        [XmlElement("RD")]
        public object ResumeData { get; set; }

        [XmlElement("UD")]
        public short UploadType { get; set; }

        [XmlElement("PT")]
        public short Priority { get; set; }

        [XmlElement("SF")]
        public short IsSyncFile { get; set; }

        [XmlElement("FT")]
        public short SmartType { get; set; }

        [XmlElement("CT")]
        public short CustomType { get; set; }


        [XmlElement("DP")]
        public short DesktopPath { get; set; }

        [XmlElement("WI")]
        public short IsWatchItem { get; set; }


        /// <summary>
        /// History of snapshots, each built from this item's Current* values by the cDeltaItem
        /// constructor; IsOnceBackedUp reads its Count, so it must not be null there.
        /// </summary>
        [XmlArray("FD")]
        [XmlArrayItem(typeof(cDeltaItem), ElementName = "dt")]
        public List<cDeltaItem> Delta { get; set; }

        [XmlIgnore]
        public long CurrentFileSize { get; set; }

        [XmlElement("CFH")]
        public string CurrentFileHash { get; set; }

        [XmlIgnore]
        public long CurrentDeltaFileSize { get; set; }


        [XmlIgnore]
        public string CurrentDeltaFileHash { get; set; }

        [XmlIgnore]
        public string FileToUpload { get; set; }

        [XmlIgnore]
        public bool IsCompleteFile { get; set; }

        [XmlIgnore]
        public string FilePath { get; set; }


        [XmlIgnore]
        public bool IsFileUnchanged { get; set; }


        /// <summary>
        /// Indicates if File is unchecked from user backup selection.
        /// </summary>
        [DefaultValue(0)]
        [XmlElement("BUS")]
        public short bIsUnSelectedFromBackup { get; set; }
        [DefaultValue(0)]
        [XmlIgnore]
        public long USN { get; set; }

        [XmlIgnore]
        public Byte[] byteFile_Sig { get; set; }


        [XmlElement("MPU")]
        public uint MPUUploadId { get; set; }


        #region  Supporting functions to Store Serialize Only not null / Non empty  variable values
        /// <summary>
        /// XmlSerializer calls ShouldSerializeX before writing property X, and returning false
        /// leaves that element out so it loads back as the default.
        /// </summary>
        public bool ShouldSerializeMPUUploadId()
        {
            return MPUUploadId != 0;
        }
        public bool ShouldSerializeFileSignatureId()
        {
            return FileSignatureId != 0;
        }
        public bool ShouldSerializeTimeOriginalFileHash()
        {
            return !string.IsNullOrEmpty(OriginalFileHash);
        }
        public bool ShouldSerializeUploadFileHash()
        {
            return !string.IsNullOrEmpty(UploadedFileHash);
        }
        public bool ShouldSerializeTimeStampAdded()
        {
            return TimeStampAdded != DateTime.MinValue;
        }
        public bool ShouldSerializeTimeStampLastModified()
        {
            return TimeStampLastModified != DateTime.MinValue;
        }
        public bool ShouldSerializeTimeStampLastUploaded()
        {
            return TimeStampLastUploaded != DateTime.MinValue;
        }
        public bool ShouldSerializeUploadType()
        {
            return UploadType > 0;
        }
        public bool ShouldSerializesignatureLength()
        {
            return signatureLength > 0;
        }
        public bool ShouldSerializePriority()
        {
            return Priority > 0;
        }
        public bool ShouldSerializeIsSyncFile()
        {
            return IsSyncFile > 0;
        }
        public bool ShouldSerializeCurrentFileHash()
        {
            return !string.IsNullOrEmpty(UploadedFileHash);
        }
        /// <summary>
        /// Only exactly 1 is written, the same test IsUnSelectedFromBackup uses, so the default 0
        /// stays out of the XML.
        /// </summary>
        public bool ShouldSerializebIsUnSelectedFromBackup()
        {
            return bIsUnSelectedFromBackup == 1;
        }
        #endregion

        /// <summary>
        /// Matches on FileName only, with an ordinal case-sensitive comparison, so both items need
        /// a non-null FileName; GetHashCode uses the same field so the two stay consistent in
        /// dictionaries and sets.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is cFileItem))
            {
                return false;
            }
            cFileItem oFileItem = (cFileItem)obj;
            return oFileItem.FileName.Equals(this.FileName);
        }

        public override int GetHashCode()
        {
            return this.FileName.GetHashCode();
        }

        /// <summary>
        /// Only the size is taken from obj. A MarkedToDelete record returns to Backup2 because the
        /// file was seen again, and other statuses are kept. A selected, previously uploaded file
        /// gets its MD5 recomputed from dir plus FileName into CurrentFileHash, which IsBackedUp
        /// then compares.
        /// </summary>
        public cFileItem UpdateSizeOnly(cFileItem obj, string dir)
        {
            this.FileSize = obj.FileSize;
            this.Status = this.Status != (short)cFileState.eFileState.MarkedToDelete ? this.Status : (short)cFileState.eFileState.Backup2;
            if (!this.IsUnSelectedFromBackup() && !string.IsNullOrEmpty(this.UploadedFileHash)) {  this.CurrentFileHash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(PathEx.Combine(dir, this.FileName));}
            return this;
        }

        /// <summary>
        /// With bScanAndFilterDifferenceOnly true, CustomType and IsWatchItem are cleared to 0;
        /// otherwise CustomType becomes 1 and IsWatchItem is taken from obj.
        /// </summary>
        public cFileItem UpdateForCustomTypeScan(cFileItem obj, string dir, IPCCommunication.eBackupSelType bIsScanCustom,
            bool bScanAndFilterDifferenceOnly)
        {
            this.CustomType = bScanAndFilterDifferenceOnly ? (short)0 : (short)1;
            this.IsWatchItem = bScanAndFilterDifferenceOnly ? (short)0 : obj.IsWatchItem;
            // A size of 0 or less is filled from the Win32 file attributes of dir plus FileName.
            if (this.FileSize <= 0)
            {
                NativeMethods.WIN32_FILE_ATTRIBUTE_DATA fInfo;
                NativeMethods.GetFileAttributesExW(PathEx.Combine(dir, this.FileName), NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out fInfo);
                this.FileSize = fInfo.ToFileSize();
            }
            // A present file becomes Backup2 in a CustomBackup scan; otherwise only a
            // MarkedToDelete status is reset to Backup2. A missing file is marked MarkedToDelete.
            if (System.IO.File.Exists(PathEx.Combine(dir, this.FileName)))
            {
                if (bIsScanCustom == IPCCommunication.eBackupSelType.CustomBackup)
                {
                    this.Status = (int)cFileState.eFileState.Backup2;
                }
                else
                {
                    this.Status = this.Status != (short)cFileState.eFileState.MarkedToDelete ? this.Status : (short)cFileState.eFileState.Backup2; //Overwrite the status
                }
            }
            else
            {
                this.Status = (short)cFileState.eFileState.MarkedToDelete;
            }
            return this;
        }

        /// <summary>
        /// True when any delta snapshot exists or a hash was ever uploaded, even if the file
        /// changed since.
        /// </summary>
        public bool IsOnceBackedUp() {
            return this.Delta.Count > 0 || !string.IsNullOrEmpty(this.UploadedFileHash);
        }

        /// <summary>
        /// True only when an uploaded hash exists and IsEqualTo holds against CurrentFileHash; a
        /// null or empty UploadedFileHash gives false without that call.
        /// </summary>
        public bool IsBackedUp() {
            return (!string.IsNullOrEmpty(this.UploadedFileHash) && this.UploadedFileHash.IsEqualTo( this.CurrentFileHash));
        }

        public bool IsUnSelectedFromBackup() {
            return bIsUnSelectedFromBackup == 1;
        }

        /// <summary>
        /// Sets Status to Backup and clears the CustomType flag that UpdateForCustomTypeScan may
        /// have set to 1.
        /// </summary>
        public cFileItem MarkBackupCompleted() {
            this.Status = (short)cFileState.eFileState.Backup;
            this.CustomType = 0;
            return this;
        }
    }
}
