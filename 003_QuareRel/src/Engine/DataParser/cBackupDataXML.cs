/*
 * Saves and loads cBackupData at the path from cGlobalSettings.GetUserBackupDataPath through
 * cSerializer. Both methods open the same named mutex and wait up to 10 seconds before touching
 * the file; a timeout or an abandoned mutex is only logged and the work goes on. Exceptions inside
 * the main try are logged and give a false result. Each method ends by calling SafeExitWriteLock
 * on the shared ReaderWriterLockSlim.
 */
using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using System;
using System.Threading;


namespace QuareRel.Engine.DataParser
{
    public static class cBackupDataXML
    {
        /// <summary>
        /// The Global\ prefix puts the mutex in the machine-wide namespace, so processes in other
        /// sessions open the same one.
        /// </summary>
        private static string _sMutexName = "Global\\" + "{CadSDsdE-sss5-1SgvE-22S1-4aFD1aSDDF4a}";
        private static readonly ReaderWriterLockSlim _backupData = new ReaderWriterLockSlim();

        /// <summary>
        /// Returns the serializer's result, or false when anything in the try throws, since the
        /// catch logs and falls through to return bSuccess.
        /// </summary>
        public static bool SaveToXML ( cBackupData oBackupData )
        {
            bool bSuccess = false;
            cSerializer oSerializer = null;
            try
            {
                // initiallyOwned is false, so ownership comes only from the WaitOne call below.
                using ( Mutex instanceMutex = new Mutex ( false, _sMutexName ) )
                {
                    try
                    {
                        // AbandonedMutexException means an earlier holder ended without releasing;
                        // the wait still grants ownership, so logging and carrying on is enough.
                        try
                        {
                            // wait up to 10 seconds
                            if ( !instanceMutex.WaitOne ( TimeSpan.FromSeconds ( 10 ), false ) )
                            {
                                // A timeout is only logged; serialization still runs.
                                cGlobalSettings.oLogger.WriteLog ( "Unable to wait the mutex:", false );
                            }
                        }
                        catch ( AbandonedMutexException exx )
                        {
                            cGlobalSettings.oLogger.WriteLogException ( "Error occured", exx );
                        }

                        oSerializer = new cSerializer ();
                        bSuccess = oSerializer.SerializeToXML<cBackupData> ( oBackupData, cGlobalSettings.GetUserBackupDataPath () );
                    }
                    finally
                    {
                        // Runs whether serialization returned or threw.
                        instanceMutex.ReleaseMutex ();
                    }
                }
            }
            catch ( Exception ex )
            {
                cGlobalSettings.oLogger.WriteLogException ( "Issue occured SaveToXML getting finished", ex );
            }
            finally
            {
                if ( oSerializer != null )
                    oSerializer = null;

                _backupData.SafeExitWriteLock ();
            }
            return bSuccess;
        }
        /// <summary>
        /// oBackupData is set to null first, so a missing file, failed disk check or exception
        /// leaves the caller with null; true comes only from a successful deserialization.
        /// </summary>
        public static bool GetFromXML ( ref cBackupData oBackupData )
        {
            bool bSuccess = false;
            cSerializer oSerializer = null;
            oBackupData = null;
            try
            {
                using ( Mutex instanceMutex = new Mutex ( false, _sMutexName ) )
                {
                    try
                    {
                        try
                        {
                            // wait up to 10 seconds
                            if ( !instanceMutex.WaitOne ( TimeSpan.FromSeconds ( 10 ), false ) )
                            {
                                cGlobalSettings.oLogger.WriteLog ( "Unable to wait the mutex:", false );
                            }
                        }
                        catch ( AbandonedMutexException exx )
                        {
                            cGlobalSettings.oLogger.WriteLogException ( "Error occured", exx );
                        }
                        // A missing file is not logged: control skips to the end and returns
                        // false.
                        if ( System.IO.File.Exists ( cGlobalSettings.GetUserBackupDataPath () ) )
                        {
                            try
                            {
                                // Reading is skipped when cWin32APIs.IsMinDiskAvalaible reports
                                // false.
                                if ( !cWin32APIs.IsMinDiskAvalaible () )
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose ( "IsMinDiskAvalaible failed", false );
                                    return false;
                                }
                                oSerializer = new cSerializer ();
                                // Returning here still runs the inner finally, the mutex release
                                // and the outer finally, in that order.
                                return ( oSerializer.DeserializeFromXML<cBackupData> ( ref oBackupData, cGlobalSettings.GetUserBackupDataPath () ) );
                            }
                            finally
                            {
                                oSerializer = null;
                            }
                        }
                    }
                    finally
                    {
                        instanceMutex.ReleaseMutex ();
                    }
                }
            }
            catch ( Exception ex )
            {
                cGlobalSettings.oLogger.WriteLogException ( "Issue occured SaveToXML getting finished", ex );
            }
            finally
            {
                if ( oSerializer != null )
                    oSerializer = null;

                _backupData.SafeExitWriteLock ();
            }
            return bSuccess;
        }
    }
}
