/*
 * Saves and loads a cBackupData object as an XML file through cSerializer, with both methods
 * guarded by one named system mutex so callers sharing that name do not read and write the file at
 * the same time. Each call opens the mutex and waits up to ten seconds for it. It then does its
 * file work and releases the mutex only if it acquired it. Any exception is logged and reported as
 * false rather than thrown. Both methods end by calling SafeExitWriteLock on the shared static
 * lock.
 */
using System;
using System.IO;
using PhotoOrganizerCore;
using QuareRel.Engine.DataParser;
using QuareRel;
using System.Threading;
using System.Windows;
using QuareRel.Engine;


namespace PhotoOrganizer
{
    public class cBackupDataXML
    {
        private static readonly ReaderWriterLockSlim rwBackupLock  = new ReaderWriterLockSlim();
        /// <summary>
        /// The Global\ prefix puts the mutex in the machine-wide namespace, so processes in other
        /// sessions that open the same name share it.
        /// </summary>
        private static string               _BackupDataMutexName   = @"Global\MutexBackupDataXml";

        /// <summary>
        /// Returns the serializer's result, or false if an exception is thrown anywhere in the
        /// call; that exception is logged here.
        /// </summary>
        public static bool SaveToXML(cBackupData oBackupData, string xmlPath)
        {
            bool                bRetVal = false;
            bool                hasHandle  = false;
            cSerializer         oSerializer = null;

            try
            {
                using (Mutex mutex = new Mutex(false, _BackupDataMutexName))
                {
                    try
                    {
                        try
                        {
                            //http://stackoverflow.com/questions/229565/what-is-a-good-pattern-for-using-a-global-mutex-in-c-sharp
                            hasHandle = mutex.WaitOne(TimeSpan.FromSeconds(10), false);
                            // A timeout does not stop the save: the method continues without
                            // owning the mutex, and hasHandle stays false so the finally block
                            // skips ReleaseMutex, which throws for a thread that does not own the
                            // mutex.
                            if (!hasHandle)
                            {
                                cGlobalSettings.oLogger.WriteLog(@"SaveToXML: _BackupDataMutexName is timedout. So, acquiring mutex ownership, you can access process resources", false);
                            }
                        }
                        catch (AbandonedMutexException ex)
                        {
                            // When WaitOne throws AbandonedMutexException, the calling thread does
                            // own the mutex, so it must still be released below.
                            hasHandle = true;
                            cGlobalSettings.oLogger.WriteLogException(@"SaveToXML: _BackupDataMutexName, Inside AbandonedMutexException => Global\MutexBackupDataXml", ex, false);
                        }

                        oSerializer = new cSerializer();
                        // The folder is made on first use, so a fresh profile can save its scan input.
                        Directory.CreateDirectory(Path.GetDirectoryName(xmlPath));
                        bRetVal = oSerializer.SerializeToXML<cBackupData>(oBackupData, xmlPath);
                    }
                    finally
                    {
                        if (hasHandle)
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }              
            }
            catch (Exception ex)
            {
                // Catches failures from opening the mutex, creating the folder or serializing;
                // bRetVal then stays false.
                cGlobalSettings.oLogger.WriteLogException(@"SaveToXML: _BackupDataMutexName, Outside AbandonedMutexException => Global\MutexBackupDataXml", ex, false); 
            }
            finally
            {
                oSerializer = null;
                //Don't forget to release the lock 
                rwBackupLock.SafeExitWriteLock();
            }

            return bRetVal;
        }

        /// <summary>
        /// Sets oBackupData to null first, so the caller sees null whenever false comes back: on a
        /// missing file, low disk space or an exception. When the file exists, it returns the
        /// deserializer's result.
        /// </summary>
        public static bool GetFromXML(ref cBackupData oBackupData, string xmlPath)
        {
            bool            bRetVal = false;
            bool            hasHandle = false;
            cSerializer     oSerializer = null;

            oBackupData = null;

            try
            {
                using (Mutex mutex = new Mutex(false, _BackupDataMutexName))
                {
                    try
                    {
                        try
                        {
                            //http://stackoverflow.com/questions/229565/what-is-a-good-pattern-for-using-a-global-mutex-in-c-sharp
                            hasHandle = mutex.WaitOne(TimeSpan.FromSeconds(10), false);
                            if (!hasHandle)
                            {
                                cGlobalSettings.oLogger.WriteLog(@"GetFromXML: _BackupDataMutexName is timedout. So, acquiring mutex ownership, you can access process resources", false);
                            }
                        }
                        catch (AbandonedMutexException ex)
                        {
                            hasHandle = true;
                            cGlobalSettings.oLogger.WriteLogException(@"GetFromXML: _BackupDataMutexName, Inside AbandonedMutexException => Global\MutexBackupDataXml", ex, false);
                        }

                        // A missing file is not an error: control falls through and the method
                        // returns bRetVal, which is still false.
                        if (File.Exists(xmlPath))
                        {
                            try
                            {
                                if (cWin32APIs.IsMinDiskAvalaible() == false)
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose(@"GetFromXML: IsMinDiskAvalaible: Not avaliable, so cannot read XML", false, true);
                                    return false;
                                }

                                oSerializer = new cSerializer();
                                // Returning from inside the try still runs both finally blocks, so
                                // the mutex is released before the caller gets the result.
                                return oSerializer.DeserializeFromXML<cBackupData>(ref oBackupData, xmlPath);
                            }
                            finally
                            {
                                oSerializer = null;
                            }
                        }
                    }
                    finally
                    {
                        if (hasHandle)
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@"GetFromXML: _BackupDataMutexName, Outside AbandonedMutexException => Global\MutexBackupDataXml", ex, false);
            }
            finally
            {
                oSerializer = null;
                //Don't forget to release the lock 
                rwBackupLock.SafeExitWriteLock();
            }

            return bRetVal;
        }

    }
}
