using PhotoOrganizerCore;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PhotoOrganizer
{
  /// <summary>
  /// State of one scanned image: file and EXIF data, hashes, duplicate and similarity grouping,
  /// database flags and user marks. DuplicatesGroupIndex, itemnumber and ImportNumber start at -1.
  /// FolderPriority starts at 0, meaning no priority change. OrganizeTime starts at the local time
  /// of construction. The DefaultValue(0) on FolderPriority does not set the value; the initializer
  /// does.
  /// </summary>
  public class cImageFileInfo
  {
    /// <summary>
    /// Empty until a file item is assigned (the result table's group header and footer rows set
    /// only its date through an object initializer).
    /// </summary>
    private cFileItem mFileItem = new cFileItem();
    private cExifInfo mExifInfo;

    /// <summary>
    /// this value is calculated when md5 string is assigned to the item
    /// md5 represents the Hex-string for the CRC value
    /// </summary>
    private string mMD5String;

    private bool mbFileFoundInDb;
    private bool mbFileModified;

    private string mDirPath;
    private string mName;

    /// <summary>
    /// Group number that holds all duplicate file's item.
    /// At the end of the scan the value of this field will indicate the unique
    /// and identify image (photo) groups partitions.
    /// </summary>
    private int mGroupNumberDuplicate = 0;

    /// <summary>
    /// CRC value -- store in the db as an integer
    /// </summary>
    private int mCRC;

    private cClientEnum.ORGANIZE_ITEM_STATUS mOrganizedStatus;

    /// <summary>
    /// This flag will indicate if the file has been backed up or not.
    /// 
    /// The status of an item both in Add state and Edit state changes as per the
    /// requirement.
    ///
    /// for the moment only Add state is defined.
    /// </summary>
    private cEnums.BackupStatus mBackupStatus = cEnums.BackupStatus.NONE;

    ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// 
    ///// properties from the database
    private int mItemScanId;

    private int mKey; //count at which this class object is inserted into the db

    // distinguishes between create and edit operations
    private bool mbFoundHashInDB = false;

    // size K<B> M<B> G<B>
    private string mFileSizeWithUnit;

    //this field indicates whether the item is selected by the user and to be marked as to be deleted.
    public bool isMark { get; set; }

    public bool isFavorite { get; set; } = false;

    public bool bCalcCRC;

    ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// ///// 
    ///// Related to Image Comparison Search.

    /// <summary>
    /// this value is used to calculate the similarities in the image comparison module
    /// </summary>
    public byte[] byteHash { get; set; }

    /// <summary>
    /// Null until set. byteHash and hash are separate, so setting one leaves the other unchanged.
    /// </summary>
    public ulong[] hash { get; set; }

    /// <summary>
    /// The similarities are represented using this field
    /// </summary>
    public float match { get; set; }

    /// <summary>
    /// groups formed from the images. One group number will represent one set of similar images(potential duplicates).
    /// It and the group
    /// </summary>
    public int groupNumber { get; set; }

    /// <summary>
    /// Fill from the left predictate in the comparision results grid view
    /// </summary>
    public string groupTextLeft { get; set; }

    /// <summary>
    /// Fill from right predictate in the comparision results grid view.
    /// </summary>
    public string groupTextRight { get; set; }

    /// <summary>
    /// the logic is such that, 
    /// if a image has duplicates, it and all of its duplicates will be grouped under those conditions. 
    /// As a result, each duplicates will have a integer number assigned as a reference to that master in
    /// their matchindex
    ///
    /// this value will be matched with all values in the nodekey and its  DescendantsAndSelf will represent
    /// all the images in the group
    /// </summary>
    public int matchesWithNodeKey { get; set; }

    /// <summary>
    /// special text coded holding format - eg., FFFF for all seached for item values in the db
    /// </summary>
    public string md5 { get; set; }

    public string folderPath { get; set; }

    /// <summary>
    /// Null until the item is put into a group. Setting it does not add the item's key to that
    /// group's childrenKey.
    /// </summary>
    public cDuplicatesGroup parent { get; set; }

    /// <summary>
    /// -1 is outside any list index, so it cannot be confused with the first group at 0.
    /// </summary>
    public int DuplicatesGroupIndex { get; set; } = -1;

    public bool isLocked { get; set; } = false;

    public string Filetype { get; set; }

    /// <summary>
    /// number created while importing the image, starting from 0.
    /// Two or more images will have the same itemnumber if they are from the same sequence
    /// </summary>
    public int itemnumber { get; set; } = -1;

    /// <summary>
    /// eNone, eBurst, eSequence
    /// </summary>
    public int itemtype { get; set; } = 0;

    /// <summary>
    /// Total number of photos (or, duplicate photo) in a single group
    /// </summary>
    public int PhotoCountInGroup { get; set; } = 0;

    /// <summary>
    /// last loaded item from the result set
    /// </summary>
    public bool isLastLoadedResult { get; set; } = false;

    /// <summary>
    /// Higher number is of higher priority
    /// Given a twist in this logic for the compare priority field
    /// the lower is the number, that lower priority, though it would give a higher
    /// number value in the dropdown selection
    /// Another twist
    /// 0 = no change to priority settings
    /// 1 = highest
    /// 
    /// this is item priority
    /// </summary>
    [DefaultValue(0)]
    public int FolderPriority { get; set; } = 0;

    /// <summary>
    /// the actual directory the scanning of this image began
    /// </summary>
    public string scanDirPath { get; set; }

    /// <summary>
    /// Holds the import number from which a group of items are found as new or updated items
    /// </summary>
    public int ImportNumber { get; set; } = -1;

    /// <summary>
    /// Time at which this instance has been created or entered in the db
    /// </summary>
    public DateTime OrganizeTime { get; set; } = DateTime.Now;

    #region Properties

    public cFileItem fileItem
    {
      get { return mFileItem; }
      set { mFileItem = value; }
    }

    public cExifInfo exifInfo
    {
      get { return mExifInfo; }
      set { mExifInfo = value; }
    }

    /// <summary>
    /// This value is used to update the table item
    /// Seprate from file modification status
    /// </summary>
    public string MD5String
    {
      // Stored as given. It is not computed from, or checked against, CRC here.
      set { mMD5String = value; }
      get { return mMD5String; }
    }

    /// <summary>
    /// This flag indicates if there is a update to the file
    /// from the one found in the database. This indicates whether
    /// the file was found in the db or not.
    ///
    /// This is not the same as directory where the file is present
    /// </summary>
    public bool bFileFoundInDb
    {
      // Separate from bFileModified and bHashFoundInDB; setting one changes neither of the others.
      set { mbFileFoundInDb = value; }
      get { return mbFileFoundInDb; }
    }

    public bool bFileModified
    {
      set { mbFileModified = value; }
      get { return mbFileModified; }
    }

    public string DirectoryPath
    {
      get { return mDirPath; }
      set { mDirPath = value; }
    }

    public string FileName
    {
      get { return mName; }
      set { mName = value; }
    }

    /// <summary>
    /// group ID of the image that has duplicates
    /// </summary>
    public int GroupNumberDuplicate
    {
      // Plain storage. Nothing here keeps this number in step with groupNumber or
      // DuplicatesGroupIndex, so callers must keep them consistent.
      get { return mGroupNumberDuplicate; }
      set { mGroupNumberDuplicate = value; }
    }

    public int CRC
    {
      get { return mCRC; }
      // Any int, negative included, is stored as is.
      set { mCRC = value; }
    }

    /// <summary>
    /// No status, to be added, to be deleted
    /// </summary>
    public cClientEnum.ORGANIZE_ITEM_STATUS OrganizedStatus
    {
      get { return mOrganizedStatus; }
      set { mOrganizedStatus = value; }
    }

    public cEnums.BackupStatus ItemBackupStatus
    {
      // Starts at BackupStatus.NONE from the field initializer.
      get { return mBackupStatus; }
      set { mBackupStatus = value; }
    }

    public int ItemScanId
    {
      get { return mItemScanId; }
      set { mItemScanId = value; }
    }

    public int key
    {
      //if image is inserted and scanid is create, once
      //scan is complete, get the same and insert it in the result grid

      //env to fill object id - last insert of the image props in the db
      get { return mKey; }
      // Plain setter, so the key can be reassigned at any time.
      set { mKey = value; }
    }

    /// <summary>
    /// this property can be used to check if the file's hash was found in the datbase
    /// </summary>
    public bool bHashFoundInDB
    {
      set { mbFoundHashInDB = value; }
      get { return mbFoundHashInDB; }
    }

    public string fileSizeWithUnit
    {
      // Stored as given. It is not derived from the file size here.
      set { mFileSizeWithUnit = value; }
      get { return mFileSizeWithUnit; }
    }

    // The names the result views use for the key, the file's full path and its hash text.
    public int id { get { return key; } set { key = value; } }

    public string filePath { get { return mFileItem == null ? null : mFileItem.FullPath; } }

    public string fileHash { get { return MD5String; } }

    // The result view's "file locations" groups: one group, named by it, for each folder.
    public string groupName { get { return mFileItem == null ? null : System.IO.Path.GetDirectoryName(mFileItem.FullPath); } }

    public string identifierWithGroup { get { return groupName; } }

    #endregion Properties
  }
}
