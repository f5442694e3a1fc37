/*
 * Keeps a queue of backup items in an XML file at cGlobalSettings.GetUserBackupQueueDataPath, read
 * and written through cSerializer. AddToQueue and RemoveFromQueue each run a read, change and save
 * cycle inside ChangeQueue, which holds a named mutex for the whole cycle. GetFromXML and
 * SaveToXML open the same named mutex again on their own. A thread may wait again on a mutex it
 * already owns, releasing it once per wait, so these nested waits succeed at once and the outer
 * hold lasts until the save ends.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using System.Collections.Generic;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Scanner;
using QuareRel.Engine;

namespace QuareRel
{
    /// <summary>
    /// Root element of the XML file; its items are written inside a BQ array, each as a CF element.
    /// </summary>
    [Serializable, XmlType(TypeName = "BQD")]
    public class cBackupQueueData
    {
        [XmlArray("BQ"), XmlArrayItem(typeof(cBackupQueueDataItem), ElementName = "CF")]
        public List<cBackupQueueDataItem> BackupQueueDataItems;

        public cBackupQueueData()
        {
            BackupQueueDataItems = new List<cBackupQueueDataItem>();
        }
    }

    /// <summary>
    /// Inside the root's list each item is written as CF, as set by the XmlArrayItem attribute
    /// there.
    /// </summary>
    [Serializable, XmlType(TypeName = "BackupQueueDataItem")]
    public class cBackupQueueDataItem
    {
        [XmlElement("TFC")]
        public long nTotalFileCount;

        [XmlElement("TFS")]
        public long nTotalFileSize;

        /// <summary>
        /// The key RemoveFromQueue matches on; AddToQueue never checks it for duplicates.
        /// </summary>
        [XmlElement("LSI")]
        public int nLastScanId;

        [XmlElement("PSI")]
        public int Priority;

        [XmlElement("OT")]
        public DateTime OrganizeTime;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild items when it reads
        /// the file.
        /// </summary>
        public cBackupQueueDataItem()
        {
        }
    }

    public static class cBackupQueueDataXML
    {
        private static readonly ReaderWriterLockSlim oBackupQueueDataXMLReaderWriterLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Every method here opens a mutex by this name, so all code using the name, in this
        /// process or another, takes turns on the queue file.
        /// </summary>
        private static string MutexName = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-2126650989 + 689705805) ^ -1436954840);

		/// <summary>
		///  Add item to current queue
		/// </summary>
		/// <param name="item"></param>
		public static void AddToQueue(cBackupQueueDataItem item)
		{
			try
			{
				ChangeQueue(() =>
				{
				// This instance is replaced: GetFromXML sets its ref argument to null first and
				// fills it only from a read.
				cBackupQueueData oBackupQueueData = new cBackupQueueData();
				bool bRead = GetFromXML(ref oBackupQueueData);
				// When there is no queue file, the new item starts a new queue holding
				// only that item. A queue file that exists but cannot be read is left untouched.
				if (oBackupQueueData == null)
				{
					if (!bRead && File.Exists(cGlobalSettings.GetUserBackupQueueDataPath()))
					{
						return;
					}
					oBackupQueueData = new cBackupQueueData();
				}
				// Appended at the end with no duplicate check, so the same nLastScanId can be
				// queued twice; RemoveFromQueue later drops every such copy.
				oBackupQueueData.BackupQueueDataItems.Add(item);
				SaveToXML(oBackupQueueData);
				});
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-94407181 ^ 2142614345 ^ -2048197062), ex);
			}
		}

		/// <summary>
		///  Remove the completed Task
		/// </summary>
		/// <param name="nLastScanId"></param>
		public static void RemoveFromQueue(int nLastScanId)
		{
			try
			{
				ChangeQueue(() =>
				{
				cBackupQueueData oBackupQueueData = new cBackupQueueData();
				GetFromXML(ref oBackupQueueData);
				// A missing file, a failed disk check or a failed read leaves the reference null,
				// so the file is not rewritten.
				if (oBackupQueueData == null)
				{
					return;
				}
				// Removes every item with this id; when none match, the unchanged queue is still
				// saved.
				oBackupQueueData.BackupQueueDataItems.RemoveAll((cBackupQueueDataItem x) => x.nLastScanId == nLastScanId);
				SaveToXML(oBackupQueueData);
				});
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-181218452 ^ -181212252), ex);
			}
		}

        /// <summary>
        /// Runs a read, change and save of the queue while holding the queue file's mutex, so two
        /// runs that change the queue at once do not overwrite each other's change. The mutex is
        /// released only when the wait took it (or found it abandoned).
        /// </summary>
        private static void ChangeQueue(Action oChange)
        {
            using (Mutex mutex = new Mutex(false, MutexName))
            {
                bool bOwned = false;
                try
                {
                    try
                    {
                        // The change below runs even when this wait times out after 10 seconds.
                        bOwned = mutex.WaitOne(TimeSpan.FromSeconds(10), false);
                    }
                    catch (AbandonedMutexException)
                    {
                        // The thread that receives AbandonedMutexException owns the mutex, so it
                        // must be released just as after a normal wait.
                        bOwned = true;
                    }
                    oChange();
                }
                finally
                {
                    if (bOwned)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole queue over the file through cSerializer and returns the serializer's
        /// result, or false if an exception is caught before that result is assigned.
        /// </summary>
        public static Boolean SaveToXML(cBackupQueueData oBackupQueueData)
        {
            Boolean retVal = false;
            cSerializer oSerializer = null;

            try
            {
                using (Mutex mutex = new Mutex(false, MutexName))
                {
                    try
                    {
                        try
                        {
                            // A timeout is only logged; the write still goes ahead.
                            if (!mutex.WaitOne(TimeSpan.FromSeconds(10), false))
                            {
                                cGlobalSettings.oLogger.WriteLog(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(384108375 ^ 384122445), false);
                            }
                        }
                        catch (AbandonedMutexException aex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-803870527 ^ -2064777226 ^ 1425550923), aex);
                        }

                        oSerializer = new cSerializer();
                        retVal = oSerializer.SerializeToXML<cBackupQueueData>(oBackupQueueData, cGlobalSettings.GetUserBackupQueueDataPath());
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-467615761 << 3 ^ 554026634), ex);
			}
			finally
			{
				if (oSerializer != null)
				{
					oSerializer = null;
				}
				oBackupQueueDataXMLReaderWriterLock.SafeExitWriteLock();
			}

            return retVal;
        }

        /// <summary>
        /// Sets oBackupQueueData to null, then fills it from the file and returns the serializer's
        /// result. It returns false with a null reference when the file is missing or the disk
        /// check fails.
        /// </summary>
        public static Boolean GetFromXML(ref cBackupQueueData oBackupQueueData)
        {
            Boolean retVal = false;
            cSerializer oSerializer = null;

            oBackupQueueData = null;

            try
            {
                using (Mutex mutex = new Mutex(false, MutexName))
                {
                    try
                    {
                        try
                        {
                            if (!mutex.WaitOne(TimeSpan.FromSeconds(10), false))
                            {
                                cGlobalSettings.oLogger.WriteLog(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(832948807 - 275483617) ^ 557450334), false);
                            }
                        }
                        catch (AbandonedMutexException aex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1891605427 ^ -1468979519 ^ 657553424), aex);
                        }

                        if (File.Exists(cGlobalSettings.GetUserBackupQueueDataPath()))
                        {
                            try
                            {
                                if (!cWin32APIs.IsMinDiskAvalaible())
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(1532969012 - -1470783657) ^ -1291215927), false);
                                    // Returning here still runs both finally blocks, so the mutex
                                    // is released.
                                    return false;
                                }

                                oSerializer = new cSerializer();
                                retVal = oSerializer.DeserializeFromXML<cBackupQueueData>(ref oBackupQueueData, cGlobalSettings.GetUserBackupQueueDataPath());
                            }
                            finally
                            {
                                oSerializer = null;
                            }
                        }
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1946759659 << 1 ^ 401450922), ex);
			}
			finally
			{
				if (oSerializer != null)
				{
					oSerializer = null;
				}
				oBackupQueueDataXMLReaderWriterLock.SafeExitWriteLock();
			}

            return retVal;
        }
    }
}
