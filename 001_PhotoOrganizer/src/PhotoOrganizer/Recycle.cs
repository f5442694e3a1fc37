using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using PhotoOrganizerCore;

namespace PhotoOrganizer
{
    /// <summary>
    /// Deletes photos the way the result views do: into the recycle bin, so the user can take them
    /// back.
    /// </summary>
    public static class Recycle
    {
        /// <summary>
        /// Sends the file to the recycle bin. A missing file gives FILE_NOT_FOUND, a failure FAIL
        /// (logged).
        /// </summary>
        public static eFuncRetVal DeleteFileOperation(string sFilePath)
        {
            if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath))
                return eFuncRetVal.FILE_NOT_FOUND;
            try
            {
                FileSystem.DeleteFile(sFilePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
                return eFuncRetVal.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Recycle.DeleteFileOperation", ex, false);
                return eFuncRetVal.FAIL;
            }
        }
    }
}
