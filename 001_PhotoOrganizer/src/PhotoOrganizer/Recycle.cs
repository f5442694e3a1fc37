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
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // Mono's FileSystem.DeleteFile deletes outright; the freedesktop trash keeps the
                    // file so it can be taken back.
                    string sTrash = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash");
                    Directory.CreateDirectory(Path.Combine(sTrash, "files"));
                    Directory.CreateDirectory(Path.Combine(sTrash, "info"));
                    string sName = Path.GetFileName(sFilePath);
                    for (int i = 1; File.Exists(Path.Combine(sTrash, "files", sName)) || File.Exists(Path.Combine(sTrash, "info", sName + ".trashinfo")); i++)
                        sName = Path.GetFileNameWithoutExtension(sFilePath) + "." + i + Path.GetExtension(sFilePath);
                    File.WriteAllText(Path.Combine(sTrash, "info", sName + ".trashinfo"), "[Trash Info]\nPath=" + Uri.EscapeUriString(Path.GetFullPath(sFilePath)) + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
                    File.Move(sFilePath, Path.Combine(sTrash, "files", sName));
                }
                else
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
