// Stands in for the Windows Script Host object model (COM library IWshRuntimeLibrary, wshom.ocx):
// WshShellClass.CreateShortcut and IWshShortcut.TargetPath, reading the target of an existing
// .lnk file (its LinkInfo local base path) so that it works where the COM library is missing.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
    }

    public class WshShellClass
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public WshShortcut(string sPath)
        {
            FullName = sPath;
            TargetPath = File.Exists(sPath) ? ReadTarget(File.ReadAllBytes(sPath)) : string.Empty;
        }

        public string FullName { get; private set; }
        public string TargetPath { get; set; }

        // Shell link layout: a 0x4C-byte header whose flags tell whether an item-id list and a
        // LinkInfo block follow; LinkInfo holds the local base path and the common path suffix.
        private static string ReadTarget(byte[] data)
        {
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                throw new InvalidDataException("Not a shell link file.");
            int nFlags = BitConverter.ToInt32(data, 0x14);
            int nPos = 0x4C;
            if ((nFlags & 0x1) != 0)
                nPos += 2 + BitConverter.ToUInt16(data, nPos);
            if ((nFlags & 0x2) == 0)
                return string.Empty;
            int nLinkInfoFlags = BitConverter.ToInt32(data, nPos + 8);
            if ((nLinkInfoFlags & 0x1) == 0)
                return string.Empty;
            string sBase = ReadAnsi(data, nPos + BitConverter.ToInt32(data, nPos + 16));
            string sSuffix = ReadAnsi(data, nPos + BitConverter.ToInt32(data, nPos + 24));
            return sBase + sSuffix;
        }

        private static string ReadAnsi(byte[] data, int nStart)
        {
            int nEnd = nStart;
            while (nEnd < data.Length && data[nEnd] != 0)
                nEnd++;
            return Encoding.Default.GetString(data, nStart, nEnd - nStart);
        }
    }
}
