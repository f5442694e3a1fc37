using System.IO;
using System.IO.Compression;

namespace QuareRel.Engine
{
    /// <summary>
    /// Packs a folder into one zip file and unpacks it again (the smart backup data is uploaded as
    /// one archive).
    /// </summary>
    public static class cFileCompression
    {
        public static void CompressDirectory(string sInDir, string sOutFile)
        {
            using (FileStream oOut = new FileStream(sOutFile, FileMode.Create, FileAccess.Write))
            using (ZipArchive oZip = new ZipArchive(oOut, ZipArchiveMode.Create))
            {
                foreach (string sFile in Directory.GetFiles(sInDir, "*", SearchOption.AllDirectories))
                {
                    string sEntry = sFile.Substring(sInDir.Length).TrimStart('\\', '/').Replace('\\', '/');
                    using (Stream oEntry = oZip.CreateEntry(sEntry).Open())
                    using (FileStream oIn = File.OpenRead(sFile))
                        oIn.CopyTo(oEntry);
                }
            }
        }

        public static void DecompressToDirectory(string sCompressedFile, string sDir)
        {
            using (ZipArchive oZip = new ZipArchive(File.OpenRead(sCompressedFile), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry oEntry in oZip.Entries)
                {
                    string sPath = Path.Combine(sDir, oEntry.FullName.Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                    if (oEntry.Name.Length == 0)
                        continue;
                    using (Stream oIn = oEntry.Open())
                    using (FileStream oOut = new FileStream(sPath, FileMode.Create, FileAccess.Write))
                        oIn.CopyTo(oOut);
                }
            }
        }
    }
}
