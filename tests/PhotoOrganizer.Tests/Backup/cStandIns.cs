using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PhotoOrganizer.Tests.Backup
{
    /// <summary>
    /// Starts the two stand-ins the backup engine talks to (stubs/RestService, stubs/S3) with Mono on free ports
    /// of 127.0.0.1, each with its own data folder; Dispose stops both and removes the folders.
    /// </summary>
    public sealed class cStandIns : IDisposable
    {
        public readonly string sRestUrl;
        public readonly string sS3Url;
        public readonly string sDataDir;
        readonly Process oRest;
        readonly Process oS3;

        public cStandIns()
        {
            sDataDir = Path.Combine(Path.GetTempPath(), "po_standins_" + Guid.NewGuid().ToString("N"));
            int nRestPort = FreePort(), nS3Port = FreePort();
            sRestUrl = string.Format("http://127.0.0.1:{0}/", nRestPort);
            sS3Url = string.Format("http://127.0.0.1:{0}", nS3Port);
            oRest = Start("RestService", nRestPort, Path.Combine(sDataDir, "service"), sS3Url);
            oS3 = Start("S3", nS3Port, Path.Combine(sDataDir, "s3"), "");
            WaitFor(nRestPort);
            WaitFor(nS3Port);
        }

        /// <summary>The objects the S3 stand-in holds in a bucket (one file a key, named by the escaped key).</summary>
        public string BucketDir(string sBucket)
        {
            return Path.Combine(sDataDir, "s3", Uri.EscapeDataString(sBucket));
        }

        static Process Start(string sFolder, int nPort, string sData, string sMore)
        {
            string sRepo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
            string sExe = sFolder == "S3" ? "S3Server.exe" : sFolder + ".exe";
            string sPath = Path.Combine(sRepo, "stubs", sFolder, "bin", "Debug", "net48", sExe);
            ProcessStartInfo oInfo = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" {3}", sPath, nPort, sData, sMore))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            Process oProcess = Process.Start(oInfo);
            oProcess.OutputDataReceived += (s, e) => { };
            oProcess.ErrorDataReceived += (s, e) => { };
            oProcess.BeginOutputReadLine();
            oProcess.BeginErrorReadLine();
            return oProcess;
        }

        static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return nPort;
        }

        static void WaitFor(int nPort)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient oClient = new TcpClient())
                    {
                        oClient.Connect(IPAddress.Loopback, nPort);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("stand-in did not start on port " + nPort);
        }

        public void Dispose()
        {
            foreach (Process oProcess in new[] { oRest, oS3 })
            {
                try
                {
                    if (!oProcess.HasExited) oProcess.Kill();
                    oProcess.WaitForExit(5000);
                }
                catch (InvalidOperationException) { }
                oProcess.Dispose();
            }
            try { if (Directory.Exists(sDataDir)) Directory.Delete(sDataDir, true); } catch (IOException) { }
        }
    }
}
