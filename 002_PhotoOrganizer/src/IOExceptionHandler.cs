/*
 * Runs a delegate supplied by the caller and turns any exception it throws into a logged entry and
 * a false result, so callers test a bool instead of catching. Both overloads share one catch
 * chain. The first passes through the delegate's own bool; the second counts finishing normally as
 * true.
 */
using System;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// http://docs.microsoft.com/en-us/dotnet/api/system.unauthorizedaccessexception
    /// </summary>
    public class IOExceptionHandler
    {
        public delegate bool CustomAction();

        /// <summary>
        /// Returns the delegate's own answer. A null delegate gives false, and so does any
        /// exception, which is logged through cGlobalSettings.oLogger with a label naming its kind.
        /// </summary>
        public bool Invoke(CustomAction code)
        {
            try
            {
                if (code == null)
                {
                    return false;
                }
                return code();
            }
            catch (UnauthorizedAccessException e)
            {
                cGlobalSettings.oLogger.WriteLogException("UnauthorizedAccessException", e);
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                cGlobalSettings.oLogger.WriteLogException("DirectoryNotFoundException", e);
            }
            catch (Exception e)
            {
                // The general catch must come last, or the two specific catches above would never
                // be reached; anything else lands here.
                cGlobalSettings.oLogger.WriteLogException("Exception", e);
            }
            return false;
        }


        public bool Invoke(Action code)
        {
            try
            {
                if (code == null)
                {
                    return false;
                }
                // An Action returns nothing, so finishing without an exception is what counts as
                // success.
                code();
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                cGlobalSettings.oLogger.WriteLogException("UnauthorizedAccessException", e);
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                cGlobalSettings.oLogger.WriteLogException("DirectoryNotFoundException", e);
            }
            catch (Exception e)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception", e);
            }
            return false;
        }
    }
}
