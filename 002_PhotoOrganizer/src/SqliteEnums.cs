/*
 * Describes the columns of the application's SQLite tables: each nested enum is one table, its
 * member names are the column names numbered from 0 in declaration order, and each member's
 * Description attribute holds that column's SQLite type and constraint text. MediaDatabaseLogType
 * gives every table a numeric code, and RevertLogDatabaseType chooses between the two revert-log
 * tables. cRevertLogSummary is a mutable record of one revert run's counts, times and interrupt
 * code. None of this runs logic, so renaming a member or editing a Description changes the column
 * it names or declares.
 */
using PhotoOrganizer;
using System;
using System.ComponentModel;

namespace PhotoOrganizer
{
    namespace Sqlite
    {
        /// <summary>
        /// Only a container for the nested types; the constructor is empty and the class keeps no
        /// state, so the types are reached as SqliteEnums.Name without creating an instance.
        /// </summary>
        public class SqliteEnums
        {
            // This class defines the below DB table definitions. 
            public SqliteEnums()
            {
            }

            /// <summary>
            /// SQLite has no boolean storage class, so yes/no columns such as IsExpand are declared
            /// INTEGER and hold plain integers.
            /// </summary>
            public enum OptionsTreeColumnsName
            {
                /// <summary>
                /// AUTOINCREMENT on an INTEGER PRIMARY KEY makes SQLite issue ids that are never
                /// reused, even after the row with the highest id is deleted.
                /// </summary>
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                NodeId = 0,
                [Description("INTEGER")]
                NodeTypeId = 1,
                [Description("TEXT")]
                NodeText = 2,
                [Description("INTEGER")]
                ParentNode = 3,
                [Description("INTEGER")]
                IsExpand = 4,
                [Description("INTEGER")]
                ImageIndex = 5
            }

            /// <summary>
            /// UNIQUE on FileExifID allows one hash row per id; the hash is a BLOB, so SQLite
            /// stores the raw bytes and compares them byte by byte.
            /// </summary>
            public enum HashTableColumnsNames
            {
                [Description("INTEGER NOT NULL UNIQUE")]
                FileExifID = 0,
                [Description("BLOB")]
                FileHash = 1
            }

            /// <summary>
            /// Key and ExifId are each NOT NULL UNIQUE, so inserting a second row that repeats
            /// either value fails with a constraint error unless the statement names a conflict
            /// clause.
            /// </summary>
            public enum DupImageFileLogColumnsName
            {
                [Description("INTEGER NOT NULL UNIQUE")]
                Key = 0,
                [Description("INTEGER NOT NULL UNIQUE")]
                ExifId = 1,
                [Description("INTEGER")]
                GroupNumber = 2,
                [Description("INTEGER")]
                IsMark = 3,
                [Description("INTEGER")]
                IsLocked = 4,
                [Description("INTEGER")]
                Match = 5,
                [Description("TEXT")]
                FolderPath = 6
            }

            /// <summary>
            /// ImportPath is NOT NULL UNIQUE under SQLite's default BINARY collation, so
            /// "C:\Photos" and "c:\photos" count as two different paths and both can be stored.
            /// </summary>
            public enum ImportPathsColumnsNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                ImportPathId = 0,
                [Description("TEXT NOT NULL UNIQUE")]
                ImportPath = 1
            }


            /// <summary>
            /// A single UNIQUE column, so each ExifId can be recorded at most once.
            /// </summary>
            public enum LastRecordColumnsName
            {
                [Description("INTEGER NOT NULL UNIQUE")]
                ExifId = 0
            }

            /// <summary>
            /// Key is TEXT here, while the Key column of DupImageFileLogColumnsName is INTEGER.
            /// </summary>
            public enum UpdateTableColumnsNames
            {
                [Description("TEXT NOT NULL UNIQUE")]
                Key = 0,
                [Description("INTEGER")]
                GroupNumber = 1,
                [Description("INTEGER")]
                IsMark = 2
            }

            /// <summary>
            /// Every code is set by hand, so it does not follow declaration order: TempTable comes
            /// first but is 9, HashTable_80 is 80, and no member is 2 or 3. Each value has to stay
            /// distinct, because two members with the same value compare equal as one code.
            /// </summary>
            public enum MediaDatabaseLogType
            {
                TempTable = 9,
                ExifInfo = 1,
                HashTable_80 = 80,
                DupImageFileLog = 4,
                UpdateTable = 5,
                OptionsTree = 6,
                Albums = 7,
                LastRecords = 8,
                Favorite = 10,
                Address = 11,
                OrganizedImageInfo = 12,
                ImportPaths = 13,
                OrganizeHistory = 14,
                ScanHistory = 15,
                RevertOrganizeHistory = 16,
                AlbumImages = 17,
                // Tables no longer created; the cache clean-up drops them where an older version left them.
                PROTECTED_FOLDERS_IDS = 18,
                THUMBNAIL_PATH = 19,
                BACKUP_LOG = 20
            }

            /// <summary>
            /// FilePath is NOT NULL UNIQUE, which limits each path to one row; size and both times
            /// are kept as integers.
            /// </summary>
            public enum TempTableColumnsNames
            {
                [Description("TEXT NOT NULL UNIQUE")]
                FilePath = 0,
                [Description("INTEGER")]
                FileSize = 1,
                [Description("INTEGER")]
                CreationTime = 2,
                [Description("INTEGER")]
                LastWriteTime = 3
            }

            /// <summary>
            /// One UNIQUE column, so an AlbumItemExifId appears at most once.
            /// </summary>
            public enum TempTableAlbumIdsColumnsNames
            {
                [Description("INTEGER NOT NULL UNIQUE")]
                AlbumItemExifId = 0
            }


            /// <summary>
            /// Id is the auto-incremented key and FilePath is unique, so one file path maps to
            /// exactly one Id.
            /// </summary>
            public enum ExifInfoColumnsNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                Id = 0,
                [Description("TEXT NOT NULL UNIQUE")]
                FilePath = 1,
                [Description("INTEGER")]
                CaptureDate = 2,
                [Description("INTEGER")]
                CreationTime = 3,
                [Description("INTEGER")]
                LastWriteTime = 4,
                [Description("INTEGER")]
                FileSize = 5,
                /// <summary>
                /// NUMERIC affinity keeps a fractional value such as 47.25 as REAL, but a value
                /// with no fraction such as 10.0 is stored as the integer 10.
                /// </summary>
                [Description("NUMERIC")]
                GpsLatitude = 6,
                [Description("NUMERIC")]
                GpsLongitude = 7,
                [Description("INTEGER")]
                PixelWidth = 8,
                [Description("INTEGER")]
                PixelHeight = 9,
                [Description("INTEGER")]
                DpiWidth = 10,
                [Description("INTEGER")]
                DpiHeight = 11,
                /// <summary>
                /// Orientation, ISO and the camera fields are TEXT, so they hold whatever string is
                /// written, not a number.
                /// </summary>
                [Description("TEXT")]
                Orientation = 12,
                [Description("TEXT")]
                CameraModel = 13,
                [Description("TEXT")]
                CameraMaker = 14,
                [Description("TEXT")]
                ISO = 15,
                [Description("INTEGER")]
                CRC = 16
            }


            /// <summary>
            /// AlbumId auto-increments and is never reused; AlbumName has no NOT NULL or UNIQUE, so
            /// two albums can share a name or have none.
            /// </summary>
            public enum AlbumColumnsName
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                AlbumId = 0,
                [Description("TEXT ")]
                AlbumName = 1,
                [Description("INTEGER")]
                CreateDate = 2,
                [Description("INTEGER")]
                ModifiedDate = 3,
                [Description("TEXT")]
                AlbumCoverPath = 4
            }

            /// <summary>
            /// Neither column is unique, so an album can hold many images, and the same AlbumId and
            /// ImagePath pair can be stored more than once.
            /// </summary>
            public enum AlbumImagesColumnsNames
            {
                [Description("INTEGER NOT NULL")]
                AlbumId = 0,
                [Description("TEXT")]
                ImagePath = 1
            }

            /// <summary>
            /// ExifId is NOT NULL but not unique, so nothing in the column definition stops the
            /// same ExifId being added twice.
            /// </summary>
            public enum FavoriteColumnsName
            {
                [Description("INTEGER NOT NULL")]
                ExifId = 0,
                [Description("TEXT")]
                FilePath = 1
            }


            /// <summary>
            /// ExifId is INTEGER PRIMARY KEY without AUTOINCREMENT: it is still the rowid alias and
            /// holds one row per id, but a row inserted without an id gets max plus one, which can
            /// reuse the id of a deleted last row.
            /// </summary>
            public enum AddressColumnsName
            {
                [Description("INTEGER NOT NULL PRIMARY KEY UNIQUE")]
                ExifId = 0,
                [Description("TEXT")]
                ShortName = 1,
                [Description("TEXT")]
                Country = 2,
                [Description("TEXT")]
                Administrative_area_level1 = 3,
                [Description("TEXT")]
                Administrative_area_level2 = 4,
                [Description("TEXT")]
                Administrative_area_level3 = 5,
                [Description("TEXT")]
                Colloquial_area = 6,
                [Description("TEXT")]
                Locality = 7,
                [Description("TEXT")]
                SubLocality = 8,
                [Description("TEXT")]
                Neighborhood = 9
            }


            /// <summary>
            /// ImportPathId and FileExifID are NOT NULL but carry no REFERENCES clause, so SQLite
            /// does not check that they exist in ImportPaths or ExifInfo.
            /// </summary>
            public enum OrganizedImageInfoColumnsNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                OrganizeId = 0,
                [Description("INTEGER NOT NULL")]
                ImportPathId = 1,
                [Description("INTEGER NOT NULL")]
                FileExifID = 2,
                [Description("TEXT NOT NULL")]
                DestFilePath = 3,
                [Description("INTEGER")]
                DateModified = 4,
                [Description("INTEGER")]
                FileSize = 5
            }

            /// <summary>
            /// Most yes/no columns are INTEGER, but IsAlreadyOrganized and OrganizeTime are TEXT
            /// and keep the text written to them.
            /// </summary>
            public enum OrganizeHistoryColumnNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                Id = 0,
                [Description("INTEGER")]
                ScanId = 1,
                [Description("INTEGER")]
                FileExifId = 2,
                [Description("TEXT")]
                SourceFile = 3,
                [Description("TEXT")]
                DestinationFile = 4,
                [Description("INTEGER")]
                IsDuplicate = 5,
                [Description("INTEGER")]
                Deleted = 6,
                [Description("INTEGER")]
                ExcludeOrganize = 7,
                [Description("INTEGER")]
                IsQueuedForBackUp = 8,
                [Description("INTEGER")]
                IsBackedUp = 9,
                [Description("INTEGER")]
                IsExcludedFromBack = 10,
                [Description("INTEGER")]
                BackupPriority = 11,
                [Description("TEXT")]
                IsAlreadyOrganized = 12,
                [Description("TEXT")]
                OrganizeTime = 13,
                [Description("INTEGER")]
                FileSize = 14,
                [Description("TEXT")]
                CameraModel = 15,
                [Description("TEXT")]
                CameraMaker = 16,
                [Description("TEXT")]
                ISO = 17,
                [Description("INTEGER")]
                CaptureDate = 18
            }

            /// <summary>
            /// Counts and Status are INTEGER; DestinationFolder and Drive are TEXT.
            /// </summary>
            public enum ScanHistoryColumnNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                Id = 0,
                [Description("INTEGER")]
                ScanStart = 1,
                [Description("INTEGER")]
                ScanEnd = 2,
                [Description("INTEGER")]
                ScanCount = 3,
                [Description("INTEGER")]
                DuplicateFound = 4,
                [Description("INTEGER")]
                OrganizeCopied = 5,
                [Description("INTEGER")]
                OrganizeMoved = 6,
                [Description("TEXT")]
                DestinationFolder = 7,
                [Description("TEXT")]
                Drive = 8,
                [Description("INTEGER")]
                NewOrganized = 9,
                [Description("INTEGER")]
                AlreadyOrganized = 10,
                [Description("INTEGER")]
                Status = 11,
                [Description("INTEGER")]
                ScanType = 12,
                [Description("INTEGER")]
                TotalOrganizedCount = 13,
                [Description("INTEGER")]
                OrganizedFailedCount = 14,
                [Description("INTEGER")]
                TotalImagesToOrganize = 15,
                [Description("INTEGER")]
                DeleteDuplicate = 16,
                [Description("INTEGER")]
                IsReverted = 17,
                // Shown by the organize log; no run writes them yet.
                [Description("INTEGER")]
                TotalRenamed = 18,
                [Description("INTEGER")]
                Duration = 19
            }

            /// <summary>
            /// ScanId has no constraint, so several rows can share one ScanId.
            /// </summary>
            public enum RevertOrganizeHistoryColumnNames
            {
                [Description("INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE")]
                Id = 0,
                [Description("INTEGER")]
                ScanId = 1,
                [Description("TEXT")]
                OrganizedXMLPath = 2
            }
            /// <summary>
            /// These type names are lowercase and non-standard, but SQLite reads them by affinity:
            /// int gives INTEGER affinity, and varchar(50) or varchar(100) gives TEXT affinity with
            /// the length not enforced, so a 300-character path is stored in full.
            /// </summary>
            public enum RevertLogColumnNames
            {
                /// <summary>
                /// SQLite reads type names without regard to case, so integer PRIMARY KEY is still
                /// the rowid alias, and autoincrement keeps ids from being reused.
                /// </summary>
                [Description("integer PRIMARY KEY autoincrement")]
                Id = 0,
                [Description("int")]
                SummaryId = 1,
                [Description("varchar(50)")]
                LogDate = 2,
                [Description("varchar(100)")]
                SourceLocation = 3,
                [Description("varchar(100)")]
                DestinationLocation = 4,
                [Description("TEXT")]
                Status = 5,
                [Description("int")]
                IsDuplicate = 6,
            }

            /// <summary>
            /// Chooses between the summary table and the per-file revert log table.
            /// </summary>
            public enum RevertLogDatabaseType
            {
                Summary = 0,
                RevertLog = 1,
            }

            /// <summary>
            /// Plain get/set pairs with no checks, so any int, including a negative count, is
            /// accepted. The properties do not match RevertLogSummaryColumnNames one to one:
            /// SuccessFiles, Unprocessed, InterruptCode and usermachineid have no column of the
            /// same name, and the class has no Status.
            /// </summary>
            public class cRevertLogSummary
            {
                private int m_SummaryId;
                private int m_TotalFiles;
                private int m_SuccessFiles;
                private int m_Failed;
                private int m_Unprocessed;
                /// <summary>
                /// Until set, this holds the enum's zero value, whether or not eErrorCodes names a
                /// member 0.
                /// </summary>
                private eErrorCodes m_InterruptCode;
                /// <summary>
                /// Both time fields are DateTime.MinValue until they are set.
                /// </summary>
                private DateTime m_BeginTime;
                private DateTime m_EndTime;
                private int m_usermachineid;

                public int SummaryId
                {
                    get
                    {
                        return m_SummaryId;
                    }

                    set
                    {
                        m_SummaryId = value;
                    }
                }

                public int TotalFiles
                {
                    get
                    {
                        return m_TotalFiles;
                    }

                    set
                    {
                        m_TotalFiles = value;
                    }
                }

                public int SuccessFiles
                {
                    get
                    {
                        return m_SuccessFiles;
                    }

                    set
                    {
                        m_SuccessFiles = value;
                    }
                }

                public int Failed
                {
                    get
                    {
                        return m_Failed;
                    }

                    set
                    {
                        m_Failed = value;
                    }
                }

                public int Unprocessed
                {
                    get
                    {
                        return m_Unprocessed;
                    }

                    set
                    {
                        m_Unprocessed = value;
                    }
                }

                public eErrorCodes InterruptCode
                {
                    get
                    {
                        return m_InterruptCode;
                    }

                    set
                    {
                        m_InterruptCode = value;
                    }
                }

                public DateTime BeginTime
                {
                    get
                    {
                        return m_BeginTime;
                    }

                    set
                    {
                        m_BeginTime = value;
                    }
                }

                public DateTime EndTime
                {
                    get
                    {
                        return m_EndTime;
                    }

                    set
                    {
                        m_EndTime = value;
                    }
                }

                public int usermachineid
                {
                    get
                    {
                        return m_usermachineid;
                    }

                    set
                    {
                        m_usermachineid = value;
                    }
                }
            }
            /// <summary>
            /// BeginTime and EndTime are declared int here, while cRevertLogSummary holds DateTime
            /// values. An int column in SQLite still stores integers of up to 8 bytes, so 64-bit
            /// values fit.
            /// </summary>
            public enum RevertLogSummaryColumnNames
            {
                /// <summary>
                /// Same auto-incremented key form as RevertLogColumnNames.Id, so summary ids are
                /// never reused.
                /// </summary>
                [Description("integer PRIMARY KEY autoincrement")]
                SummaryId = 0,
                [Description("int")]
                TotalFiles = 1,
                [Description("int")]
                RevertedCount = 2,
                [Description("int")]
                Failed = 3,
                [Description("int")]
                OrganizedRemovedCount = 4,
                [Description("int")]
                DuplicateRevertCount = 5,
                [Description("TEXT")]
                Status = 6,
                [Description("int")]
                BeginTime = 7,
                [Description("int")]
                EndTime = 8,
                // Shown by the revert log; no run writes them yet.
                [Description("int")]
                SkippedCount = 9,
                [Description("int")]
                TotalTime = 10,
            }
        }
    }
}
