/*
 * Carries what is known about one image file being organized: where it comes from, where it goes,
 * its size, its dates, a 64-bit hash, two status flags and two integer ids. Every property is a
 * bare get/set over its field with no checks, so setting one never updates another. For instance,
 * DestFilePath is not built from DestDirPath and ImageName here.
 */
using System;

namespace PhotoOrganizer.ClassDictionary
{
    public class cOrganizedImageInfo
    {
        private int _ExifId;
        public int ExifId
        {
            get { return _ExifId; }
            set { _ExifId = value; }
        }

        private int _ImportPathId;
        public int ImportPathId
        {
            get { return _ImportPathId; }
            set { _ImportPathId = value; }
        }

        private string _SourceFileDirectory;
        public string SourceFileDirectory
        {
            get { return _SourceFileDirectory; }
            set { _SourceFileDirectory = value; }
        }

        private string _SourceFilePath;
        public string SourceFilePath
        {
            get { return _SourceFilePath; }
            set { _SourceFilePath = value; }
        }

        private string _DestDirPath;
        public string DestDirPath
        {
            get { return _DestDirPath; }
            set { _DestDirPath = value; }
        }

        private string _ImageName;
        public string ImageName
        {
            get { return _ImageName; }
            set { _ImageName = value; }
        }

        private string _DestFilePath;
        public string DestFilePath
        {
            get { return _DestFilePath; }
            set { _DestFilePath = value; }
        }

        private long _FileSize;
        public long FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }

        /// <summary>
        /// Reads as DateTime.MinValue until assigned, as does ModDate.
        /// </summary>
        private DateTime _DateTaken;
        public DateTime DateTaken
        {
            get { return _DateTaken; }
            set { _DateTaken = value; }
        }

        private DateTime _ModDate;
        public DateTime ModDate
        {
            get { return _ModDate; }
            set { _ModDate = value; }
        }

        /// <summary>
        /// Stored as a signed long and 0 until assigned, so a stored 0 cannot be told apart from no
        /// hash at all.
        /// </summary>
        private long _Hash;
        public long Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }

        /// <summary>
        /// Both flags start false in a new instance.
        /// </summary>
        private bool _bFoundInDB;
        public bool bFoundInDB
        {
            get { return _bFoundInDB; }
            set { _bFoundInDB = value; }
        }

        private bool _bFileModified;
        public bool bFileModified
        {
            get { return _bFileModified; }
            set { _bFileModified = value; }
        }

    }
}
