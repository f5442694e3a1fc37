using System;
using System.Collections.Generic;
using System.IO;
using QuareRel.Engine.Scanner;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // The scanners walk folders with FindFirstFileW / FindNextFile / FindClose; under Mono these run on System.IO.
    public class NativeMethodsTests
    {
        [Fact]
        public void FindFirstAndNext_ListEachEntryOfTheFolder_WithSizeAndFolderAttribute()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "po_find_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(sDir, "Sub"));
            File.WriteAllBytes(Path.Combine(sDir, "Sub", "B.JPG"), new byte[10]);
            File.WriteAllBytes(Path.Combine(sDir, "a.jpg"), new byte[1234]);
            File.WriteAllBytes(Path.Combine(sDir, "noext"), new byte[1]);
            try
            {
                Dictionary<string, NativeMethods.WIN32_FIND_DATAW> dictFound = new Dictionary<string, NativeMethods.WIN32_FIND_DATAW>();
                NativeMethods.WIN32_FIND_DATAW findData;
                IntPtr findHandle = NativeMethods.FindFirstFileW(sDir + "\\*.*", out findData);
                Assert.NotEqual(new IntPtr(-1), findHandle);
                do
                {
                    if (findData.cFileName != "." && findData.cFileName != "..")
                        dictFound.Add(findData.cFileName, findData);
                }
                while (NativeMethods.FindNextFile(findHandle, out findData));
                Assert.True(NativeMethods.FindClose(findHandle));

                Assert.Equal(3, dictFound.Count);
                Assert.Equal(0u, dictFound["a.jpg"].nFileSizeHigh);
                Assert.Equal(1234u, dictFound["a.jpg"].nFileSizeLow);
                Assert.True((dictFound["Sub"].dwFileAttributes & FileAttributes.Directory) == FileAttributes.Directory);
                Assert.Equal(new IntPtr(-1), NativeMethods.FindFirstFileW(Path.Combine(sDir, "missing") + "\\*.*", out findData));

                // The scanners recurse into lower-cased paths, as Windows ignores case.
                findHandle = NativeMethods.FindFirstFileW((sDir + "\\sub\\*.*").ToLower(), out findData);
                Assert.NotEqual(new IntPtr(-1), findHandle);
                Assert.Equal("B.JPG", findData.cFileName);
                Assert.False(NativeMethods.FindNextFile(findHandle, out findData));
                NativeMethods.FindClose(findHandle);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }
    }
}
