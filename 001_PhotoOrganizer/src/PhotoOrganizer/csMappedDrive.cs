using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PhotoOrganizer
{
    /// <summary>
    /// Turns a path on a mapped network drive into its UNC form (\\server\share\...), and keeps
    /// the server of the last path so turned in ip.
    /// </summary>
    public static class csMappedDrive
    {
        /// <summary>The server of the last mapped path given to GetUNCPath.</summary>
        public static string ip = string.Empty;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string lpLocalName, StringBuilder lpRemoteName, ref int lpnLength);

        /// <summary>
        /// The UNC form of a path on a mapped drive; any other path (a local drive, a path that
        /// is UNC already, or where no mapping can be read) comes back as given.
        /// </summary>
        public static string GetUNCPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.StartsWith(@"\\") || path.Length < 2 || path[1] != ':')
                return path;
            try
            {
                StringBuilder remote = new StringBuilder(512);
                int length = remote.Capacity;
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) != 0)
                    return path;
                string unc = remote.ToString().TrimEnd('\\') + path.Substring(2);
                string[] parts = remote.ToString().TrimStart('\\').Split('\\');
                ip = parts.Length > 0 ? parts[0] : string.Empty;
                return unc;
            }
            catch (Exception)
            {
                // No mpr.dll (not Windows): no drive is mapped.
                return path;
            }
        }
    }
}
