/*
 * Holds the callback state objects that cBackupManager uses while it checks, regroups, tallies and
 * marks backup file items. Each class keeps fields set by its caller and exposes methods that are
 * passed as Func or Action delegates, often to LINQ All, Any or Where over a directory's
 * fileItems. Several bool methods return the negation of cGlobalSettings.IsCancellationRequested,
 * so an All driving them stops at the first item seen after cancellation. The per-directory
 * handlers E0lv0jeVo9D, lb7v0oQWnMj and tgbvBndeVQQ each build a fresh helper
 * (DirectoryItemCounter, ScanItemDispatcher, UploadedItemMarker) for one entry, and the counters
 * accumulate in shared fields on cq and cv.
 */
namespace QuareRel.Engine.Backup
{
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.Win32;
    using Microsoft.Win32.TaskScheduler;
    using PhotoOrganizerCore;
    using QuareRel;
    using QuareRel.Engine.AvamarStorageProvider;
    using QuareRel.Engine.Backup;
    using QuareRel.Engine.Scanner;
    using QuareRel.Engine.Settings;
    using QuareRel.Engine.StorageProvider;
    using QuareRel.Helpers;
    using QuareRel.Helpers.PeekaBoo;
    using QuareRel.Properties;
    using QuareRel.RightBackupClient;
    using QuareRel.WatchFolder;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows.Forms;
    using Tscheduler = Microsoft.Win32.TaskScheduler;
    using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;

    public partial class cBackupManager
    {
        private sealed partial class cq
        {
            internal bool E0lv0jeVo9D(KeyValuePair<string, cDirectoryFileItem> directoryPlusFileArray)
            {
                bool result = false;
                // AddBackSlash is applied both here and in the log line, so the status check and
                // the logged path use the same trailing-separator form.
                cEnums.eErrorCodes directoryStatus = FileFunctions.GetDirectoryStatus(FileFunctions.AddBackSlash(directoryPlusFileArray.Key));
                if (directoryStatus != cEnums.eErrorCodes.SUCCESS)
                {
                    // The counter is created per directory, so the totals added in the switch
                    // cover only this entry's items.
                    DirectoryItemCounter counter = new DirectoryItemCounter();
                    cGlobalSettings.oLogger.WriteLogVerbose(cLocalizationPath.GetValue("Common.Directory") + FileFunctions.AddBackSlash(directoryPlusFileArray.Key), false);
                    result = !directoryPlusFileArray.Value.fileItems.Any<cFileItem>(ch.LNkvXg7m1fH ?? (ch.LNkvXg7m1fH = new Func<cFileItem, bool>(ch.pRUv4cVYW9E.O0Rv4xkIR2a)));
                    this.axWv0SrWi2p = true;
                    counter.count = 0;
                    // For the SCAN_BACKUP_INITIATED_BY_APP_CUSTOM scan type the count comes from a
                    // filtered Count. Other scan types count through MarkForBackup, which also
                    // changes each visited item.
                    if (this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.D2Ev0ORBXeg.cq8v0n9w5gj == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM)
                    {
                        counter.count = directoryPlusFileArray.Value.fileItems.Where<cFileItem>(ch.lO9vXlXJLX7 ?? (ch.lO9vXlXJLX7 = new Func<cFileItem, bool>(ch.pRUv4cVYW9E.aUAv4GQPs7s))).Count<cFileItem>();
                        if (!result)
                        {
                            directoryPlusFileArray.Value.fileItems.Where<cFileItem>(ch.lY9vXfREJv0 ?? (ch.lY9vXfREJv0 = new Func<cFileItem, bool>(ch.pRUv4cVYW9E.X2Mv4mUn546))).All<cFileItem>(ch.litvX909g2e ?? (ch.litvX909g2e = new Func<cFileItem, bool>(ch.pRUv4cVYW9E.cq9v4Qf41eC)));
                        }
                    }
                    else
                    {
                        // Both flags are written before the call, so
                        // GetSmartFilteredFilesCollection always receives true and false for them
                        // here. The last argument is true only when u4nv0gEUlPd is not
                        // CUSTOM_SELECTION and YeLv0tNj3Of is set.
                        this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.h9Hv0CIsMTX = true;
                        this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.k1hv0xVWdGR = false;
                        // All stops at the first false from MarkForBackup. Example: with 4
                        // filtered items and cancellation seen while the second is marked, count
                        // ends at 2 and the last two items keep their old status.
                        directoryPlusFileArray.GetSmartFilteredFilesCollection(this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.h9Hv0CIsMTX, this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.k1hv0xVWdGR, this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.vNdv0GoqOyK, this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.inTv0ms8437, (this.a83v0raehW5.Dwjv0Kh8Kjd.u4nv0gEUlPd != cClientEnum.eSmartOptions.CUSTOM_SELECTION) && this.a83v0raehW5.Dwjv0Kh8Kjd.VWMv0lBtacw.D2Ev0ORBXeg.YeLv0tNj3Of).All<cFileItem>(new Func<cFileItem, bool>(counter.MarkForBackup));
                    }
                    // Example: 3 counted items in a directory that was not found add 3 to
                    // FOFv0dB6kjC. The same 3 with access denied, or with any other status, add 3
                    // to U3xv0yl7XH6.
                    switch (directoryStatus)
                    {
                        case cEnums.eErrorCodes.SUCCESS:
                            break;

                        case cEnums.eErrorCodes.CLIENT_DIRECTORYNOTFOUNDEXCEPTION:
                            this.FOFv0dB6kjC += counter.count;
                            break;

                        case cEnums.eErrorCodes.BACKUP_FAILED:
                        case cEnums.eErrorCodes.CLIENT_DIRECTORY_ACCESS_DENIED:
                        default:
                            this.U3xv0yl7XH6 += counter.count;
                            break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Per-directory counter. Its MarkForBackup is used as an All predicate, so count ends
        /// equal to the number of items visited.
        /// </summary>
        private sealed class DirectoryItemCounter
        {
            public int count;

            internal bool MarkForBackup(cFileItem x)
            {
                int current = this.count;
                this.count = current + 1;
                // Every visited item gets status 5 and CustomType 0. Because count rises first, an
                // item is counted even when cancellation is reported on that same call.
                x.Status = 5;
                x.CustomType = 0;
                // Returning false once cancellation is requested ends the enclosing All.
                return !cGlobalSettings.IsCancellationRequested(false);
            }
        }

        /// <summary>
        /// Keeps NKcv0hlj825, which yields a dictionary for a smart option and scan data, and
        /// poov0kTUUQy, a callback with the same signature as d2fv0UGuZTK.
        /// </summary>
        private sealed class cs
        {
            public Func<cClientEnum.eSmartOptions, cScanData, Dictionary<string, cDirectoryFileItem>> NKcv0hlj825;
            public Action<cClientEnum.eSmartOptions, cScanData, string, KeyValuePair<short, cFileItem>> poov0kTUUQy;

            /// <summary>
            /// Files one item under its path in the dictionary chosen by NKcv0hlj825. The first
            /// item for a path creates the cDirectoryFileItem with the pair's Key as its unchecked
            /// flag. Later items for that path join the existing entry, which keeps its first flag.
            /// </summary>
            internal void d2fv0UGuZTK(cClientEnum.eSmartOptions smartItem, cScanData sd, string path, KeyValuePair<short, cFileItem> IsDirectoryUnCheckedPlusFileItem)
            {
                Dictionary<string, cDirectoryFileItem> dictionary = this.NKcv0hlj825(smartItem, sd);
                // The ContainsKey guard stops Add from throwing ArgumentException on a path that
                // is already present.
                if (!dictionary.ContainsKey(path))
                {
                    dictionary.Add(path, new cDirectoryFileItem(IsDirectoryUnCheckedPlusFileItem.Key, new List<cFileItem>()));
                }
                dictionary[path].fileItems.Add(IsDirectoryUnCheckedPlusFileItem.Value);
            }
        }

        /// <summary>
        /// Keeps the scan data and a link to a cs instance, and is used to hand every file of a
        /// directory entry to the cs callback.
        /// </summary>
        private sealed class ct
        {
            public cScanData UAsv06YlEnH;
            public cBackupManager.cs TA5v0NG2amK;

            /// <summary>
            /// Always returns true, so an All over directory entries visits all of them. A new
            /// ScanItemDispatcher per entry carries that entry to AddItem.
            /// </summary>
            internal bool lb7v0oQWnMj(KeyValuePair<string, cDirectoryFileItem> x)
            {
                ScanItemDispatcher dispatcher = new ScanItemDispatcher();
                dispatcher.parent = this;
                dispatcher.directoryEntry = x;
                // AddItem always returns true, so this All reaches every item in the entry.
                dispatcher.directoryEntry.Value.fileItems.All<cFileItem>(new Func<cFileItem, bool>(dispatcher.AddItem));
                return true;
            }
        }

        private sealed class ScanItemDispatcher
        {
            public KeyValuePair<string, cDirectoryFileItem> directoryEntry;
            public cBackupManager.ct parent;

            internal bool AddItem(cFileItem Item)
            {
                // The item's SmartType is cast to eSmartOptions and passed first. Items from one
                // directory can therefore be sent with different smart options under the same
                // path, each paired with the directory's IsDirectoryUnChecked value.
                this.parent.TA5v0NG2amK.poov0kTUUQy((cClientEnum.eSmartOptions) Item.SmartType, this.parent.UAsv06YlEnH, this.directoryEntry.Key, new KeyValuePair<short, cFileItem>(this.directoryEntry.Value.IsDirectoryUnChecked, Item));
                return true;
            }
        }

        /// <summary>
        /// Eight status counters and the owning manager, which cw updates once per file.
        /// </summary>
        private sealed class cv
        {
            public int caav0eR6PVS;
            public int Giiv03nIAid;
            public int WCrv026pgoR;
            public int m8nv07S0LUB;
            public int USNv0WHYepn;
            public int q8Sv0Ik9YIs;
            public int Q90v0cevqx0;
            public int bMAv0aAgEGe;
            public cBackupManager oBackupManager;
        }

        private sealed class cw
        {
            public KeyValuePair<string, cDirectoryFileItem> hOwv0LsI1tM;
            public cBackupManager.cv ElGv04LuJjW;

            /// <summary>
            /// Logs the item, appends a row to the first table of oDsUpdate (time, combined path,
            /// status text, the manager's nSummaryId, size), then raises at most one status counter
            /// on ElGv04LuJjW, plus USNv0WHYepn for statuses 8 and 9. The row is added before the
            /// switch, so items with any status are recorded.
            /// </summary>
            internal void Sunv0MkB2j2(cFileItem x)
            {
                cGlobalSettings.oLoggerRBFileStatusLog.WriteLogVerbose(string.Format(cLocalizationPath.GetValue("cBackupManager.ApplyResponseOnFiles.DirStatus"), new object[] { this.hOwv0LsI1tM.Key, x.FileName, x.OriginalFileHash, x.UploadedFileHash, x.IsWatchItem, eBackupStatus.GetVariableName(x.Status), x.CustomType }), false);
                DataRow row = cGlobalSettings.fileProcessLogger.oDbfBackup.oDsUpdate.Tables[0].NewRow();
                row[BackupLogColumnNames.LogDate.ToString()] = DateTime.Now;
                row[BackupLogColumnNames.FilePath.ToString()] = PathEx.Combine(this.hOwv0LsI1tM.Key, x.FileName);
                row[BackupLogColumnNames.Status.ToString()] = x.Status.ToString();
                row[BackupLogColumnNames.SummaryId.ToString()] = this.ElGv04LuJjW.oBackupManager.nSummaryId;
                row[BackupLogColumnNames.FileSize.ToString()] = x.FileSize;
                cGlobalSettings.fileProcessLogger.oDbfBackup.oDsUpdate.Tables[0].Rows.Add(row);
                // Statuses 5, 6 and 15 go to caav0eR6PVS. Statuses 10, 11, 12, 16, 17 and 22 go to
                // q8Sv0Ik9YIs, 13 to Q90v0cevqx0, and 14 and 20 to bMAv0aAgEGe. Statuses 1, 2, 4,
                // 7 and 23 return without counting.
                switch (x.Status)
                {
                    case 5:
                    case 6:
                    case 15:
                    {
                        int caav0eR6PVS = this.ElGv04LuJjW.caav0eR6PVS;
                        this.ElGv04LuJjW.caav0eR6PVS = caav0eR6PVS + 1;
                        return;
                    }
                    case 8:
                    case 9:
                        // For status 8 or 9, exactly one of m8nv07S0LUB (unchanged), Giiv03nIAid
                        // (non-empty Delta) or WCrv026pgoR (otherwise) rises, and USNv0WHYepn
                        // always rises. Example: two unchanged items and one with a delta add 2,
                        // 1, 0 and 3.
                        if (x.IsFileUnchanged)
                        {
                            int m8nv07S0LUB = this.ElGv04LuJjW.m8nv07S0LUB;
                            this.ElGv04LuJjW.m8nv07S0LUB = m8nv07S0LUB + 1;
                        }
                        else if (x.Delta.Count > 0)
                        {
                            int Giiv03nIAid = this.ElGv04LuJjW.Giiv03nIAid;
                            this.ElGv04LuJjW.Giiv03nIAid = Giiv03nIAid + 1;
                        }
                        else
                        {
                            int WCrv026pgoR = this.ElGv04LuJjW.WCrv026pgoR;
                            this.ElGv04LuJjW.WCrv026pgoR = WCrv026pgoR + 1;
                        }
                        int USNv0WHYepn = this.ElGv04LuJjW.USNv0WHYepn;
                        this.ElGv04LuJjW.USNv0WHYepn = USNv0WHYepn + 1;
                        return;

                    case 10:
                    case 11:
                    case 12:
                    case 16:
                    case 17:
                    case 22:
                    {
                        int q8Sv0Ik9YIs = this.ElGv04LuJjW.q8Sv0Ik9YIs;
                        this.ElGv04LuJjW.q8Sv0Ik9YIs = q8Sv0Ik9YIs + 1;
                        return;
                    }
                    case 13:
                    {
                        int Q90v0cevqx0 = this.ElGv04LuJjW.Q90v0cevqx0;
                        this.ElGv04LuJjW.Q90v0cevqx0 = Q90v0cevqx0 + 1;
                        return;
                    }
                    case 14:
                    case 20:
                    {
                        int bMAv0aAgEGe = this.ElGv04LuJjW.bMAv0aAgEGe;
                        this.ElGv04LuJjW.bMAv0aAgEGe = bMAv0aAgEGe + 1;
                        return;
                    }
                    case 1:
                    case 2:
                    case 4:
                    case 7:
                    case 23:
                        return;
                }
                // Only statuses without a case reach this line. They are logged by number, already
                // have a table row and raise no counter.
                cGlobalSettings.oLogger.WriteLogVerbose(cLocalizationPath.GetValue("cBackupManager.ApplyResponseOnFiles.UnknownStatus") + ((int) x.Status), false);
            }
        }

        /// <summary>
        /// Holds state for reporting a file status. The four bool handlers forward internet
        /// availability to the UI as ProgressAnalyze, and t6Cv0zeMvKT reports a power mode change
        /// as ProgressUploadDownload.
        /// </summary>
        private sealed class cx
        {
            public string WidvBuJgtMq;
            public string lCXvBv6xixQ;
            public eUploadFileStaus hCtvBb7XNi7;
            public cBackupManager oBackupManager;
            public Func<cFileItem, bool> grDvBVa7mM8;
            public Action kQ4vBRN3Q8c;

            /// <summary>
            /// Logs a move from WidvBuJgtMq to lCXvBv6xixQ, then resets the item to status 5 and
            /// IsWatchItem 0. hCtvBb7XNi7 is shared, so once any item passes through, it reads
            /// DeleteFile for later users of this object.
            /// </summary>
            internal bool bqBv0XTugiY(cFileItem oFileItem)
            {
                cGlobalSettings.oLogger.WriteLogVerbose(cLocalizationPath.GetValue("SendFileStatusToServer.FileMovedFromBackupFolder") + this.WidvBuJgtMq + cLocalizationPath.GetValue("SendFileStatusToServer.FileMovedToWatchFolder") + this.lCXvBv6xixQ, false);
                this.hCtvBb7XNi7 = eUploadFileStaus.DeleteFile;
                oFileItem.Status = 5;
                oFileItem.IsWatchItem = 0;
                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(string.Format(cLocalizationPath.GetValue("SendFileStatusToServer.FileMovedFromBackupFolder.WatchStatus"), this.WidvBuJgtMq, this.lCXvBv6xixQ, oFileItem.Status), false);
                return !cGlobalSettings.IsCancellationRequested(false);
            }

            internal void aF7v00WqB0g(bool bInternetFound)
            {
                this.oBackupManager.SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound);
            }

            internal void LgIv0BREhhb(bool bInternetFound)
            {
                this.oBackupManager.SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound);
            }

            internal void Bdvv0YmdP5E(bool bInternetFound)
            {
                this.oBackupManager.SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound);
            }

            internal void ddTv05x0mbh(bool bInternetFound)
            {
                this.oBackupManager.SendProgressEventToUIAboutInternet(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound);
            }

            internal void t6Cv0zeMvKT()
            {
                this.oBackupManager.SendProgressEventToUIAboutPowerModeChange(IPCCommunication.eProgressType.ProgressUploadDownload);
            }
        }

        /// <summary>
        /// GVFvBsqejS8 holds the status given to items that may be marked uploaded.
        /// </summary>
        private sealed class cy
        {
            public short GVFvBsqejS8;
            public cBackupManager oBackupManager;

            /// <summary>
            /// Marks the entry's items that match the ch predicate through a fresh
            /// UploadedItemMarker. It returns false after cancellation so that an outer All over
            /// entries stops.
            /// </summary>
            internal bool tgbvBndeVQQ(KeyValuePair<string, cDirectoryFileItem> x)
            {
                UploadedItemMarker marker = new UploadedItemMarker();
                marker.parent = this;
                marker.directoryEntry = x;
                marker.directoryEntry.Value.fileItems.Where<cFileItem>(ch.zglvX3lORER ?? (ch.zglvX3lORER = new Func<cFileItem, bool>(ch.pRUv4cVYW9E.lgav4UxWDEF))).All<cFileItem>(new Func<cFileItem, bool>(marker.MarkUploaded));
                return !cGlobalSettings.IsCancellationRequested(false);
            }
        }

        private sealed class UploadedItemMarker
        {
            public KeyValuePair<string, cDirectoryFileItem> directoryEntry;
            public cBackupManager.cy parent;

            internal bool MarkUploaded(cFileItem item)
            {
                // The status becomes GVFvBsqejS8 only when CanWeMarkFileUploaded allows it and the
                // status is not 10. Example: an item with status 10 keeps 10.
                item.Status = (eBackupStatus.CanWeMarkFileUploaded(item.Status) && (item.Status != 10)) ? this.parent.GVFvBsqejS8 : item.Status;
                item.CustomType = 0;
                // Only watch items call cUmvDAsdjCH with the directory path. Because item is
                // passed by ref, the call can replace it, and a non-SUCCESS result sets
                // IsWatchItem back to 1.
                if ((item.IsWatchItem == 1) && (cEnums.eErrorCodes.SUCCESS != this.parent.oBackupManager.cUmvDAsdjCH(this.directoryEntry.Key, ref item)))
                {
                    item.IsWatchItem = 1;
                }
                // The current hash and size are copied into the uploaded fields before AddDelta
                // receives the item by ref with its directory path.
                item.UploadedFileHash = item.CurrentFileHash;
                item.FileSize = item.CurrentFileSize;
                this.parent.oBackupManager.AddDelta(this.directoryEntry.Key, ref item);
                return !cGlobalSettings.IsCancellationRequested(false);
            }
        }

        private sealed partial class db
        {
            /// <summary>
            /// Shared state for one upload run: the manager, the upload result code and result
            /// list, a FileStream, the S3 wrapper and the callbacks set up by the caller.
            /// </summary>
            public cBackupManager oBackupManager;
            public cEnums.eErrorCodes bHasUploadSuccess;
            public Dictionary<string, cDirectoryFileItem> mystore;
            public string EUvvBpiV8WG;
            public FileStream oFs;
            public List<cEnums.eErrorCodes> lstUploadResult;
            public cAmazonS3Wrapper oAmazonWrapper;
            public Action yG2vBlPSg39;
            public Action<bool> UwUvBfhlnfj;
            public Action WGAvB9C2Aqv;
            public Action<bool> geuvBKNpbK9;
        }
    }
}
