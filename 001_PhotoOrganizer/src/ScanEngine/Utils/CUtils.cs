/*
 * Collects general helpers for the scan engine and its forms: file hashing and executable
 * detection, path, temp-folder and app-data handling, registry hive lookup, key and email
 * validation, update-server settings read from the application config, WMI shutdown and small text
 * and XML builders. Many methods catch their own exceptions and report them through WriteToFile,
 * so callers get an empty string, false, zero, null or a default enum value instead of an
 * exception. Instance state is small: two extension regexes set in the constructor, a Random for
 * folder names, and two lazily cached host strings built from a DNS lookup plus an ARP query.
 * String replacement, hashing, file signatures and ARP are handed to cWin32APIs.
 */
using QuareRel.Engine;
namespace ScanEngine.Utils
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using PhotoOrganizer;
    using QuareRel;
    using QuareRel.Engine.Settings;
    using ScanEngine.Core;

    /// <summary>
    /// Declaratively demands unrestricted file IO permission for all files from code that uses this
    /// class.
    /// </summary>
    [FileIOPermission(SecurityAction.Demand, AllFiles = FileIOPermissionAccess.AllAccess, Unrestricted = true)]
    public class CUtils
    {
        /// <summary>
        /// Created in the constructor but not configured or started here; interval, handler and
        /// start are up to the code that owns the instance.
        /// </summary>
        public System.Timers.Timer AutoHandleTimer;
        /// <summary>
        /// Case-sensitive regex for the extensions treated as executable; it is always matched
        /// against a lower-cased path, so casing in file names does not matter.
        /// </summary>
        private string peExtensionPattern;
        private string systemInfo;
        private string macAddress;
        /// <summary>
        /// Shared by all instances, as it is static, so anything that locks on it is serialized
        /// across every CUtils object.
        /// </summary>
        public static object oLockObject = new object();
        /// <summary>
        /// One Random per instance, used by GetTempExtPathWithRandID to pick folder names.
        /// </summary>
        public Random oRandom;
        /// <summary>
        /// Narrower companion to peExtensionPattern; only .exe and .dll count as restorable.
        /// </summary>
        private string restorableExtensionPattern;

        /// <summary>
        /// Lazily computed from the local machine name and cached in macAddress.
        /// </summary>
        public string MacAddress
        {
            get
            {
                // An empty result is never cached, so after a failed lookup every later read
                // repeats the DNS and ARP calls.
                if (string.IsNullOrEmpty(this.macAddress))
                {
                    this.macAddress = this.getMACAddress(Environment.MachineName);
                }
                return this.macAddress;
            }
        }

        /// <summary>
        /// Same lazy caching as MacAddress, but it stores the "name#addresses#mac" string from
        /// getNodeInfo; an empty result is likewise retried on each read.
        /// </summary>
        public string GetSystemInfo
        {
            get
            {
                if (string.IsNullOrEmpty(this.systemInfo))
                {
                    this.systemInfo = this.getNodeInfo(Environment.MachineName);
                }
                return this.systemInfo;
            }
        }

        public CUtils()
        {
            oRandom = new Random();
            this.AutoHandleTimer = new System.Timers.Timer();
            // Both patterns end in $, so only the final extension counts: "a.exe" matches,
            // "a.exe.txt" does not.
            this.peExtensionPattern = @"(\.exe|\.com|\.dll|\.ocx|\.sys|\.prg|\.bin|\.mod|\.mdl|\.msi)$";
            this.restorableExtensionPattern = @"(\.exe|\.dll)$";
        }

        /// <summary>
        /// Removes the engine's temp folder and everything in it; failures are logged, never
        /// thrown.
        /// </summary>
        public void ClearTempDir()
        {
            try
            {
                string tempPath = cGlobalSettings.GetTempPath();
                if (Directory.Exists(tempPath))
                {
                    // Subfolders are deleted one at a time so a locked folder is logged and
                    // skipped instead of stopping the others.
                    Directory.GetDirectories(tempPath).ToList<string>().ForEach(b =>
                    {
                        try
                        {
                            Directory.Delete(b, true);
                        }
                        catch (Exception exception)
                        {
                            this.WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
                        }
                    });
                    // The final recursive delete also removes loose files in the root; if anything
                    // is still locked, the outer catch logs it and the folder stays.
                    Directory.Delete(tempPath, true);
                }
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
            }
        }

        /// <summary>
        /// Returns true only when the file existed and was deleted; a missing file or any failure
        /// returns false.
        /// </summary>
        public bool DeleteFileSystemItem(string sFilePath)
        {
            bool flag = false;
            try
            {
                if (File.Exists(sFilePath))
                {
                    // Resetting attributes first clears read-only, which would otherwise make
                    // File.Delete throw.
                    File.SetAttributes(sFilePath, FileAttributes.Normal);
                    File.Delete(sFilePath);
                    flag = true;
                }
                return flag;
            }
            catch (Exception exception)
            {
                this.WriteToFile("RestoreQFile - " + exception.Message);
            }
            return flag;
        }

        /// <summary>
        /// Mirror of EncodeSpywareName with the search and replacement strings swapped.
        /// </summary>
        public string DecodeSpywareName(string sSpywareName)
        {
            // When this first replacement gives any result but -1, the name it wrote back through
            // the ref argument is returned and the second pattern is not tried.
            if (-1 != cWin32APIs.Replace(sSpywareName, @"\ou0x2011", @"ou0x201",
                                       ref sSpywareName, StringComparison.OrdinalIgnoreCase))
            {
                return sSpywareName;
            }
            // Reached only when the first Replace returned -1; its own result is ignored and
            // whatever it left in sSpywareName is returned.
            cWin32APIs.Replace(sSpywareName, @"\ou0x20110", @"ou0x2011",
                             ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }

        /// <summary>
        /// Tries the shorter marker first; only when that Replace returns -1 is the second, longer
        /// pattern applied.
        /// </summary>
        public string EncodeSpywareName(string sSpywareName)
        {
            if (-1 != cWin32APIs.Replace(sSpywareName, @"ou0x201", @"\ou0x2011",
                                       ref sSpywareName, StringComparison.OrdinalIgnoreCase))
            {
                return sSpywareName;
            }
            cWin32APIs.Replace(sSpywareName, @"ou0x2011", @"\ou0x20110",
                             ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }

        /// <summary>
        /// Flips every bit of each 16-bit char, so running the output through it again restores the
        /// input; for example 'A' (0x0041) becomes 0xFFBE and then 0x0041 again.
        /// </summary>
        public string EncryptAnsiString(string Value)
        {
            StringBuilder builder = new StringBuilder(0x400);
            foreach (char ch in Value.ToCharArray())
            {
                // The 0x400 capacity only sizes the buffer up front; longer input still works
                // because StringBuilder grows.
                builder.Append((char) ~ch);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same bitwise complement as EncryptAnsiString, char for char, so either method decodes
        /// the output of the other.
        /// </summary>
        public string EncryptString(string Value)
        {
            StringBuilder builder = new StringBuilder(0x400);
            foreach (char ch in Value.ToCharArray())
            {
                builder.Append((char) ~ch);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Starts a process with the given shell and window options; the exit code is read only
        /// when WaitForExit is true.
        /// </summary>
        public int ExecuteProcess(string sProcName, string ProcArgs, bool shellExecute, bool CreateNoWindow, bool WaitForExit)
        {
            int exitCode = 0;
            Process process = new Process();
            process.StartInfo.FileName = sProcName;
            process.StartInfo.Arguments = ProcArgs;
            process.StartInfo.UseShellExecute = shellExecute;
            process.StartInfo.CreateNoWindow = CreateNoWindow;
            // Hidden window style is always requested, whatever the CreateNoWindow argument.
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.ErrorDialog = false;
            process.Start();
            // Only the waiting path reads ExitCode and closes the process object.
            if (WaitForExit)
            {
                process.WaitForExit();
                exitCode = process.ExitCode;
                process.Close();
                process.Dispose();
            }
            // Without waiting this is always 0, so 0 does not mean the process succeeded or even
            // finished.
            return exitCode;
        }

        /// <summary>
        /// Returns an empty list when nothing matches or an exception is logged.
        /// </summary>
        public List<string> FindKeysFromClibBoard(string sClipBoardData)
        {
            List<string> list = new List<string>();
            try
            {
                // Anchored with ^ and $ and no Multiline option, so the whole input must be one
                // key: six dash-separated groups of uppercase letters or digits of at least 3, 4,
                // 4, 4, 4 and 3 characters, e.g. "ABC-DEFG-HIJK-LMNO-PQRS-TUV".
                string pattern = "(^[A-Z\\d]{3,}[-][A-Z\\d]{4,}[-][A-Z\\d]{4,}[-][A-Z\\d]{4,}[-][A-Z\\d]{4,}[-][A-Z\\d]{3,}$)";
                MatchCollection matches = Regex.Matches(sClipBoardData, pattern, RegexOptions.None);
                foreach (Match match in matches)
                {
                    list.Add(match.Groups["ActivationKey"].Value);
                }
                return list;
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format(Strings.Str_LogGetFaildKey, exception.Message));
            }
            return list;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so calling it twice adds every entry
        /// twice; entries mix upper and lower case, so any comparison against them must ignore
        /// case.
        /// </summary>
        public void FillDefaultExclusionFileList(ref List<string> oLsFileList)
        {
            oLsFileList.Add(@"c:\system volume information");
            oLsFileList.Add(@"c:\$recycle.bin");
            oLsFileList.Add(@"c:\windows");
            oLsFileList.Add(@"C:\Windows\System32");
            oLsFileList.Add(@"C:\Windows\SysWOW64");
            oLsFileList.Add(@"C:\ProgramData");
            oLsFileList.Add(@"C:\ProgramData\Microsoft\Network\Downloader");
            oLsFileList.Add(@"C:\Windows\System32\Tasks");
            oLsFileList.Add(@"C:\Windows\SysWOW64\Tasks");
            oLsFileList.Add(@"c:\Program Files\Common files");
            oLsFileList.Add(@"c:\Program Files (x86)\Common Files");
            oLsFileList.Add(@"C:\Windows\WinSxS");
            oLsFileList.Add(@"c:\Windows\AppPatch\Custom");
            oLsFileList.Add(@"c:\Windows\AppPatch\Custom\Custom64");
            oLsFileList.Add(@"C:\$Unalloc");
            oLsFileList.Add(@"C:\Windows\System32\mpr.dll");
            oLsFileList.Add(@"C:\Windows\System32\cryptdll.dll");
        }

        /// <summary>
        /// Indexing [0] throws IndexOutOfRangeException when the assembly has no
        /// AssemblyFileVersion attribute.
        /// </summary>
        public string GetApplicationVersion()
        {
            return ((AssemblyFileVersionAttribute) Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyFileVersionAttribute), true)[0]).Version;
        }

        /// <summary>
        /// Returns the folder of the executing assembly, without a trailing backslash.
        /// </summary>
        public static string GetApplicationExecutablePath()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            // Cuts at the last backslash, e.g. "C:\App\Engine.dll" becomes "C:\App".
            location = location.Substring(0, location.LastIndexOf(@"\"));
            return location;
        }

        /// <summary>
        /// Returns the per-user application data folder one level above the WinForms default,
        /// creating it if needed.
        /// </summary>
        public string getAppDataApplicationPath()
        {
            string userAppDataPath = Application.UserAppDataPath;
            // Application.UserAppDataPath ends in a version folder; dropping the last segment
            // gives a path that stays the same across versions.
            userAppDataPath = userAppDataPath.Substring(0, userAppDataPath.LastIndexOf(@"\"));
            if (!Directory.Exists(userAppDataPath))
            {
                Directory.CreateDirectory(userAppDataPath);
            }
            return userAppDataPath;
        }

        /// <summary>
        /// Fills the custom control property value.
        /// </summary>
        /// <param name="oControl">o control.</param>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="propValue">The prop value.</param>
        public void SetControlPropertyValue(Control oControl, string propName, object propValue)
        {
            try
            {
                // Calls from worker threads are marshalled to the control's UI thread; the
                // re-entered call then sees InvokeRequired false and takes the else branch.
                if (oControl.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the call, so the property is set
                    // before this method returns.
                    oControl.Invoke(new Action<Control, string, object>(this.SetControlPropertyValue),
                                    new object[]
                                        {
                                            oControl,
                                            propName,
                                            propValue
                                        });
                }
                else
                {
                    var _PropInfo = oControl.GetType().GetProperties();
                    foreach (PropertyInfo oInfo in _PropInfo)
                    {
                        // The name comparison ignores case, and the loop does not stop at the
                        // first match, so every public property whose upper-cased name equals
                        // propName is set.
                        if (oInfo.Name.ToUpper() == propName.ToUpper())
                        {
                            oInfo.SetValue(oControl, propValue, null);
                            // DoEvents pumps pending window messages so the change paints at once;
                            // it can also run other queued UI events re-entrantly before this loop
                            // ends.
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception oExp)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Fill_Control_PropertyValue, this,
                                          oControl.Name, oExp.Message));
            }
        }

        /// <summary>
        /// Returns the value held in PhotoOrganizer.cGlobal, not an assembly attribute.
        /// </summary>
        public string GetCompanyName()
        {
            return PhotoOrganizer.cGlobal.CompanyName;
        }

        /// <summary>
        /// Like GetApplicationVersion, throws when the AssemblyProduct attribute is absent.
        /// </summary>
        public string GetProductName()
        {
            return ((AssemblyProductAttribute) Assembly.GetExecutingAssembly().GetCustomAttributes(typeof (AssemblyProductAttribute), true)[0]).Product;
        }

        /// <summary>
        /// Machine-wide twin of getAppDataApplicationPath: the trailing version folder of
        /// CommonAppDataPath is dropped and the result is created if missing.
        /// </summary>
        public string getCommonAppDataApplicationPath()
        {
            string commonAppDataPath = Application.CommonAppDataPath;
            commonAppDataPath = commonAppDataPath.Substring(0, commonAppDataPath.LastIndexOf(@"\"));
            if (!Directory.Exists(commonAppDataPath))
            {
                Directory.CreateDirectory(commonAppDataPath);
            }
            return commonAppDataPath;
        }

        /// <summary>
        /// Thin alias kept beside getNewFileSign; both return the same text.
        /// </summary>
        public string getFileSign(string filepath)
        {
            return getNewFileSign(filepath);
        }

        /// <summary>
        /// Gets the MAC address.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        public string getMACAddress(string nodeName)
        {
            // Any failure yields string.Empty; DNS failures return quietly, later failures are
            // logged first.
            try
            {
                IPHostEntry hostEntry0 = null;
                try
                {
                    hostEntry0 = Dns.GetHostByName(nodeName);
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                // Only the first resolved address is used; IPAddress.Address throws for an IPv6
                // entry, which the outer catch logs.
                IPAddress[] array = hostEntry0.AddressList;
                byte[] byteArray = new byte[6];
                int length = byteArray.Length;
                // SendARP's return value is not checked; the six-byte buffer starts as zeros and
                // is formatted as it stands afterwards.
                cWin32APIs.SendARP((int) array[0].Address, 0, byteArray, ref length);
                // Formats as six dash-separated uppercase hex pairs, e.g. "00-1A-2B-3C-4D-5E".
                return BitConverter.ToString(byteArray, 0, 6);
            }
            catch (Exception localException)
            {
                WriteToFile(string.Format(Strings.Str_Log_Mac_Address_Failed, nodeName, localException.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the lowercase hex MD5 of the file's contents, or an empty string after logging a
        /// failure.
        /// </summary>
        public string getMD5(string sFilepath)
        {
            try
            {
                // FileShare.ReadWrite lets the hash be read while another process holds the file
                // open for writing.
                FileStream stream = new FileStream(sFilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                byte[] buffer = new MD5CryptoServiceProvider().ComputeHash((Stream) stream);
                stream.Close();
                StringBuilder builder = new StringBuilder(0x21);
                for (int i = 0; i < buffer.Length; i++)
                {
                    // Each byte is padded to two digits, e.g. 0x0A gives "a" and then "0a", so 16
                    // bytes always give 32 characters; 0x21 is just the starting capacity.
                    builder.Append(Convert.ToString(buffer[i], 0x10).PadLeft(2, '0'));
                }
                buffer = null;
                return builder.ToString();
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_CheckSum_Calc, sFilepath, exception.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Computes SHA-1 (20 bytes, 40 hex characters) with the same hex formatting as getMD5.
        /// </summary>
        public string getSha128(string sFilepath)
        {
            try
            {
                FileStream stream = new FileStream(sFilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                byte[] buffer = new SHA1CryptoServiceProvider().ComputeHash((Stream) stream);
                stream.Close();
                StringBuilder builder = new StringBuilder(0x21);
                for (int i = 0; i < buffer.Length; i++)
                {
                    builder.Append(Convert.ToString(buffer[i], 0x10).PadLeft(2, '0'));
                }
                return builder.ToString();
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_CheckSum_Calc, sFilepath, exception.Message));
                // Unlike getMD5, a failure returns the exception text rather than an empty string,
                // so a non-empty result is not proof that hashing worked.
                return exception.ToString();
            }
        }

        /// <summary>
        /// Hashes the given string in native code with its char count as length; any exception,
        /// including a null input, is logged and 0 is returned.
        /// </summary>
        public ulong getUnmanagedFileCrc(string sInput)
        {
            try
            {
                return cWin32APIs.GetStringHash(sInput, (ulong) sInput.Length);
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
            }
            return 0;
        }

        /// <summary>
        /// Passes the path to native code and returns whatever text it wrote into the result
        /// buffer.
        /// </summary>
        public string getNewFileSign(string filepath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(filepath.ToCharArray());

            // Capacity 520 is the room the native call gets for its output.
            StringBuilder sbErrorInfo = new StringBuilder(520);

            try
            {
                // Exceptions are swallowed here, so the caller gets whatever the buffer held,
                // which is empty when nothing was written.
                cWin32APIs.GetCRCSigNature(sb, ref sbErrorInfo);
            }
            catch (Exception)
            {
            }
            finally
            {
                sb = null;
            }
            return sbErrorInfo.ToString();
        }

        /// <summary>
        /// Gets the node info.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        public string getNodeInfo(string nodeName)
        {
            // Slots are filled as [0] machine name, [1] addresses joined by ';', [2] MAC, then
            // joined with '#', giving "host#addr1;addr2#00-1A-2B-3C-4D-5E".
            string[] strArray = new string[3];
            try
            {
                strArray[0] = nodeName;
                IPHostEntry hostEntry0 = null;
                try
                {
                    hostEntry0 = Dns.GetHostByName(nodeName);
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                IPAddress[] addresses = hostEntry0.AddressList;
                foreach (IPAddress t in addresses)
                {
                    // Every resolved address is kept here, even though only the first is used for
                    // ARP below.
                    strArray[1] += t + ";";
                }

                // With an empty address list strArray[1] is still null, EndsWith throws, and the
                // outer catch logs it and returns empty.
                if (strArray[1].EndsWith(";"))
                {
                    strArray[1] = strArray[1].Substring(0, strArray[1].Length - 1);
                }
                var byteArray = new byte[6];
                int length = byteArray.Length;
                // Same ARP lookup as getMACAddress, with the same unchecked result and IPv6
                // limitation.
                cWin32APIs.SendARP((int) addresses[0].Address, 0, byteArray, ref length);
                string str = BitConverter.ToString(byteArray, 0, 6);
                strArray[2] = str;
                // An unfilled slot joins as an empty string, so the output always has two '#'
                // separators.
                return string.Join("#", strArray);
            }
            catch (Exception localException)
            {
                WriteToFile(string.Format(Strings.Str_Log_Get_System_ID_Failed, nodeName, localException.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a hive name to its RegistryKey, ignoring case; a null argument throws on ToLower.
        /// </summary>
        public RegistryKey GetRegistryHive(string sRegistryHive)
        {
            sRegistryHive = sRegistryHive.ToLower();
            // Any name not listed below, including short forms such as "hklm", falls back to
            // HKEY_USERS.
            RegistryKey registryKey = Registry.Users;
            if (sRegistryHive == "hkey_classes_root")
            {
                registryKey = Registry.ClassesRoot;
            }
            else if (sRegistryHive == "hkey_current_user")
            {
                registryKey = Registry.CurrentUser;
            }
            else if (sRegistryHive == "hkey_local_machine")
            {
                registryKey = Registry.LocalMachine;
            }
            else if (sRegistryHive == "hkey_current_config")
            {
                registryKey = Registry.CurrentConfig;
            }
            else if (sRegistryHive == "hkey_users")
            {
                registryKey = Registry.Users;
            }
            return registryKey;
        }

        /// <summary>
        /// Returns subkey names under the hive, or under one of its subkeys, that begin with
        /// sPattern.
        /// </summary>
        public List<string> GetRegistryExt(string sPattern, RegistryKey oRegistryHive, string sSubKey)
        {
            RegistryKey key = oRegistryHive;
            if (!string.IsNullOrEmpty(sSubKey))
            {
                // OpenSubKey returns null for a missing subkey, and the GetSubKeyNames call below
                // then throws; nothing here catches it.
                key = oRegistryHive.OpenSubKey(sSubKey);
            }
            var subKeyNames = key.GetSubKeyNames();
            var collection = new List<string>(subKeyNames.Length);
            collection.AddRange(subKeyNames);
            // StartsWith here is case-sensitive and culture-aware, so "Foo" does not match the
            // pattern "foo".
            collection.RemoveAll(item => !item.StartsWith(sPattern));
            subKeyNames = null;
            // When sSubKey is empty, the key closed here is the hive object the caller passed in.
            key.Close();
            return collection;
        }

        /// <summary>
        /// Reads a .lnk through the Windows Script Host COM object; on failure it logs and returns
        /// an empty string.
        /// </summary>
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            string targetPath = string.Empty;
            try
            {
                // CreateShortcut on an existing path loads that shortcut; the cast is null for a
                // non-shortcut, and the null access lands in the catch.
                var shell = new IWshRuntimeLibrary.WshShellClass();
                var shortcut = shell.CreateShortcut(shortcutFilename) as IWshRuntimeLibrary.IWshShortcut;
                targetPath = shortcut.TargetPath;
            }
            catch (Exception x)
            {
                WriteToFile(string.Format(@"{0} - Extract target path from shortcut. {1} MSG {2}", this,
                                          shortcutFilename, x.Message));
            }
            return targetPath;
        }

        /// <summary>
        /// Reads the PRODSETUP value from appSettings.
        /// </summary>
        public string GetShortProductName()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["PRODSETUP"]);
        }

        /// <summary>
        /// Builds a random-numbered subfolder of the extraction folder, e.g.
        /// "...\Extraction\1804289383".
        /// </summary>
        public string GetTempExtPathWithRandID(bool CreateIfNotExists)
        {
            string userAppDataPath = PathEx.Combine(getTempExtractionPath(), oRandom.Next().ToString());
            // With CreateIfNotExists false the path is returned without being created; a random
            // number that hits an existing folder returns that folder as is.
            if (Directory.Exists(userAppDataPath) || false == CreateIfNotExists) return userAppDataPath;
            Directory.CreateDirectory(userAppDataPath);
            return userAppDataPath;
        }

        /// <summary>
        /// Builds a fixed folder under the system temp path and creates it on first use.
        /// </summary>
        public string getTempExtractionPath()
        {
            string path = PathEx.Combine(Path.GetTempPath(), "{0}Extraction");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Returns the enum member name, e.g. the text of whichever eThreatLevel value is passed.
        /// </summary>
        public string GetThreatLevelString(cCoreEnums.eThreatLevel oThreatLevel)
        {
            return oThreatLevel.ToString();
        }

        /// <summary>
        /// Log folder under the per-user app data path from getAppDataApplicationPath, created on
        /// demand.
        /// </summary>
        public string getUserAppDataLogPath()
        {
            string path = PathEx.Combine(this.getAppDataApplicationPath(), ScanEngine.cGlobal.LOG_FOLDERNAME);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Convenience overload that discards the file size.
        /// </summary>
        public cCoreEnums.eFileType isFilePE(string sPath)
        {
            long nSize = 0L;
            return this.isFilePE(sPath, out nSize);
        }

        /// <summary>
        /// The path is lower-cased before matching because the pattern lists only lowercase
        /// extensions.
        /// </summary>
        private bool IsPEByExtension(string b)
        {
            return Regex.IsMatch(b.ToLower(), this.peExtensionPattern);
        }

        /// <summary>
        /// Decides between PE, PE_BY_EXT and NONPE from the first two bytes, then the extension;
        /// nSize holds the file length when the file could be opened.
        /// </summary>
        public cCoreEnums.eFileType isFilePE(string sPath, out long nSize)
        {
            nSize = 0L;
            FileStream stream = null;
            try
            {
                stream = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                nSize = stream.Length;
                byte[] buffer = new byte[2];
                // A file shorter than two bytes leaves zeros in the buffer, which cannot equal
                // "MZ", so it falls through to the extension test.
                stream.Read(buffer, 0, 2);
                stream.Close();
                stream.Dispose();
                string str = new ASCIIEncoding().GetString(buffer);
                buffer = null;
                // ToUpper makes "mz" count too; a file that lacks the header but has a listed
                // extension, e.g. "a.dll", comes back as PE_BY_EXT.
                if (str.ToUpper() != "MZ")
                {
                    if (!this.IsPEByExtension(sPath))
                    {
                        return cCoreEnums.eFileType.NONPE;
                    }
                    return cCoreEnums.eFileType.PE_BY_EXT;
                }
                return cCoreEnums.eFileType.PE;
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format("Unable To Check File Type {0} Reason {1}", sPath, exception.Message));
                return cCoreEnums.eFileType.NONPE;
            }
        }

        /// <summary>
        /// Same lower-casing and end-anchored test as IsPEByExtension, limited to .exe and .dll.
        /// </summary>
        internal bool isRestorableByExtension(string b)
        {
            return Regex.IsMatch(b.ToLower(), this.restorableExtensionPattern);
        }

        /// <summary>
        /// Version 6.2 is Windows 8; later systems that report 6.2 or higher also return true.
        /// </summary>
        public bool IsWindows8OrAbove()
        {
            return ((Environment.OSVersion.Version.Major > 6) ||
                    ((Environment.OSVersion.Version.Major == 6) && (Environment.OSVersion.Version.Minor >= 2)));
        }

        /// <summary>
        /// Returns a dictionary with one entry, sExtKey mapped to every match in sValue; an
        /// exception leaves it empty.
        /// </summary>
        public Dictionary<string, List<string>> MatchRegistryForHomePage(string sExtKey, string sValue)
        {
            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            try
            {
                // Finds URL-like runs followed directly by the literal marker ou0x2011; the marker
                // is part of each stored match.
                string pattern = "[\\w\\\\;:?/*;)(\"<|>&]+[/.]+[\\w#?/&=%.]+ou0x2011";
                MatchCollection matchs = Regex.Matches(sValue, pattern);
                List<string> list = new List<string>();
                foreach (Match match in matchs)
                {
                    GroupCollection gs = match.Groups;
                    list.Add(gs[0].Value);
                }
                // The dictionary is new on each call, so this Add cannot collide with an existing
                // key.
                dictionary.Add(sExtKey, list);
                return dictionary;
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
            }
            return dictionary;
        }

        /// <summary>
        /// Reads from file.
        /// </summary>
        /// <param name="sFileName">Name of the s file.</param>
        /// <returns></returns>
        public string ReadFromFile(string sFileName)
        {
            string sText = string.Empty;
            try
            {
                var oReader = new StreamReader(sFileName);
                // The whole file is lower-cased on read, so callers must compare against lowercase
                // text.
                sText = oReader.ReadToEnd().ToLower();
                oReader.Close();
                oReader.Dispose();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Read_File, this, sFileName, ex.Message));
            }
            return sText;
        }

        /// <summary>
        /// Reads from file as binary.
        /// </summary>
        /// <param name="sFileName">Name of the s file.</param>
        /// <param name="SkipFirstLineIfFileExists">if set to <c>true</c> [skip first line if file exists].</param>
        /// <returns></returns>
        public byte[] ReadFromFileAsBinary(string sFileName, bool SkipFirstLineIfFileExists)
        {
            byte[] fileContents = null;
            try
            {
                var fileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                var binaryReader = new BinaryReader(fileStream);

                if (SkipFirstLineIfFileExists)
                {
                    // With the flag set, reading starts at byte 78. The buffer is sized to
                    // the bytes that remain from there.
                    fileStream.Position = 78;
                }
                // Math.Max keeps the length at zero when the file is shorter than the 78-byte
                // skip; on any failure the method returns null, not an empty array.
                fileContents = new byte[Math.Max(0L, fileStream.Length - fileStream.Position)];
                binaryReader.Read(fileContents, 0, fileContents.Length);

                binaryReader.Close();
                fileStream.Close();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Read_File_Binary, this, sFileName, ex.Message));
            }
            return fileContents;
        }

        /// <summary>
        /// Splits on ';' and escapes a leading '*' in each entry, e.g. "*.jpg;a.png" becomes
        /// "\*.jpg;a.png".
        /// </summary>
        public string ConvertListToRegexPattern(string sCommaList)
        {
            string str = string.Empty;
            string[] strArray = Regex.Split(sCommaList, ";");
            foreach (string str2 in strArray)
            {
                if (str2.StartsWith("*"))
                {
                    // Only a '*' in the first position is escaped; other regex characters pass
                    // through unchanged.
                    str = str + @"\" + str2 + ";";
                }
                else
                {
                    str = str + str2 + ";";
                }
            }
            // Every entry got a trailing ';', so exactly the last one is removed; input "a;" gives
            // "a;;" and then "a;".
            if (str.EndsWith(";"))
            {
                str = str.Remove(str.LastIndexOf(";"), 1);
            }
            return str;
        }

        /// <summary>
        /// Counts exact, case-sensitive occurrences of one char; a null src throws.
        /// </summary>
        public static int stringCount(string src, char find)
        {
            int count = 0;
            foreach (char ch in src)
            {
                if (ch == find)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// nType 1 checks a file, 0 a directory, and any other value returns false; with
        /// CreateIfNotExists the missing item is created and true returned.
        /// </summary>
        public bool ValidatePath(string m_CustomFilePath, bool CreateIfNotExists, int nType)
        {
            bool blnRetVal = false;

            try
            {
                ///File Type
                if (1 == nType)
                {
                    blnRetVal = File.Exists(m_CustomFilePath);

                    if (!blnRetVal)
                    {
                        ///If True, Create the Directory
                        if (CreateIfNotExists)
                        {
                            if (!m_CustomFilePath.Contains(@"\"))
                            {
                                m_CustomFilePath += @"\";
                            }

                            // The directory part is everything before the last backslash, e.g.
                            // "C:\data\log.txt" gives "C:\data", created before the empty file is
                            // made.
                            string sFilePath = m_CustomFilePath.Substring(0, m_CustomFilePath.LastIndexOf(@"\"));

                            if (!Directory.Exists(sFilePath))
                            {
                                Directory.CreateDirectory(sFilePath);
                            }

                            var fileInfo = new FileInfo(m_CustomFilePath);
                            fileInfo.Create().Close();
                            blnRetVal = true;
                        }
                    }
                }

                ///Directory Type
                if (0 == nType)
                {
                    blnRetVal = Directory.Exists(m_CustomFilePath);

                    if (!blnRetVal)
                    {
                        ///If True, Create the Directory
                        if (CreateIfNotExists)
                        {
                            Directory.CreateDirectory(m_CustomFilePath);
                            blnRetVal = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Path_Validation_Failed, m_CustomFilePath, exception.Message));
                blnRetVal = false;
            }

            return blnRetVal;
        }

        /// <summary>
        /// Checks each ';'-separated directory and stops at the first missing one; CustomPathList
        /// still holds every entry.
        /// </summary>
        public bool ValidatePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            CustomPathList = m_CustomFilePath.Split(';');

            for (int iter = 0; iter < CustomPathList.Length; iter++)
            {

                // An entry already ending in a backslash gets a second one, e.g. "C:\x\" becomes
                // "C:\x\\".
                if (CustomPathList[iter].EndsWith(@"\"))
                {
                    CustomPathList[iter] += @"\";
                }

                if (!Directory.Exists(CustomPathList[iter]))
                {
                    // An empty entry, e.g. from a trailing ';', fails Directory.Exists and makes
                    // the whole check false.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Drops missing directories from the array in place and returns true; only an exception,
        /// such as a null array, returns false.
        /// </summary>
        public bool ValidatePath(ref string[] CustomPathList)
        {
            try
            {
                var oFinalPath = CustomPathList.ToList();

                for (int iter = 0; iter < oFinalPath.Count; iter++)
                {

                    if (oFinalPath[iter].EndsWith(@"\"))
                    {
                        oFinalPath[iter] += @"\";
                    }
                    if (!Directory.Exists(oFinalPath[iter]))
                    {
                        // Stepping iter back after RemoveAt keeps the next item from being
                        // skipped; [A, missing, B] is checked as A, missing, then B at its new
                        // index.
                        oFinalPath.RemoveAt(iter);
                        iter--;
                    }
                }
                CustomPathList = oFinalPath.ToArray();
                return true;
            }
            catch (Exception exception)
            {
                WriteToFile(Strings.Fmt_Exception_Path_Validation_Failed + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// File version of ValidatePath with out: false at the first missing file.
        /// </summary>
        public bool ValidateFilePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            CustomPathList = m_CustomFilePath.Split(';');

            for (int iter = 0; iter < CustomPathList.Length; iter++)
            {

                // A name ending in '.' gets "ini" appended, e.g. "settings." is checked as
                // "settings.ini".
                if (CustomPathList[iter].EndsWith(@"."))
                {
                    CustomPathList[iter] += "ini";
                }

                if (!File.Exists(CustomPathList[iter]))
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsEmailAddressValid(string sEmailAddress)
        {
            string matchEmailPattern =
                @"^(([\w-]+\.)+[\w-]+|([a-zA-Z]{1}|[\w-]{2,}))@"
                + @"((([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?"
                + @"[0-9]{1,2}|25[0-5]|2[0-4][0-9])\."
                + @"([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?"
                + @"[0-9]{1,2}|25[0-5]|2[0-4][0-9])){1}|"
                + @"([a-zA-Z]+[\w-]+\.)+[a-zA-Z]{2,4})$";

            // A null address throws here; nothing catches it.
            return Regex.IsMatch(sEmailAddress, matchEmailPattern);
        }

        /// <summary>
        /// Uses the same anchored key pattern as FindKeysFromClibBoard and is case-sensitive, so
        /// lowercase keys fail.
        /// </summary>
        public bool VerifyKeyFromClibBoard(string sClipBoardData)
        {

            string regPattern = @"(^[A-Z\d]{3,}[-][A-Z\d]{4,}[-][A-Z\d]{4,}[-][A-Z\d]{4,}[-][A-Z\d]{4,}[-][A-Z\d]{3,}$)";
            return Regex.IsMatch(sClipBoardData, regPattern);
        }

        /// <summary>
        /// Asks WMI to run Win32Shutdown on each operating system instance, passing type unchanged
        /// as the Flags value.
        /// </summary>
        public void SystemShutDown(int type)
        {
            try
            {
                var mc = new ManagementClass("Win32_OperatingSystem");
                // Enabling privileges lets WMI use the shutdown privilege the call needs.
                mc.Scope.Options.EnablePrivileges = true;
                ManagementBaseObject inParams, outParams;
                int regResult;
                foreach (ManagementObject managementObject in mc.GetInstances())
                {
                    inParams = managementObject.GetMethodParameters("Win32Shutdown");
                    inParams["Flags"] = type;
                    inParams["Reserved"] = 0;
                    outParams = managementObject.InvokeMethod("Win32Shutdown", inParams, null);
                    regResult = Convert.ToInt32(outParams["ReturnValue"]);
                    if (regResult != 0)
                    {
                        // A non-zero return code is raised as a Win32Exception, caught just below
                        // and only logged, so callers never see a failure.
                        throw new Win32Exception(regResult);
                    }
                }
            }
            catch (Exception exception)
            {
                WriteToFile(
                    string.Format("Error in shutting down, Win32Shutdown method of class Win32_OperatingSystem. {0} ",
                        exception.Message));
            }
        }

        /// <summary>
        /// Reads the InfoFunction appSettings value.
        /// </summary>
        public string GetUpdateUrl()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["InfoFunction"]);
        }

        /// <summary>
        /// Returns the server list for the requested update mode; other enum values or a failure
        /// give an empty list.
        /// </summary>
        public List<string> GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType oCheckForUpdateType)
        {
            var collection = new List<string>();
            try
            {
                switch (oCheckForUpdateType)
                {
                    case cClientEnum.eCheckForUpdateType.Check_All_Servers:
                        // A missing ServerIpCount converts to 0, so no servers are added; keys run
                        // ServerIp1 to ServerIpN.
                        int count = Convert.ToInt32(ConfigurationManager.AppSettings["ServerIpCount"]);
                        for (int i = 1; i <= count; i++)
                        {
                            collection.Add(Convert.ToString(ConfigurationManager.AppSettings["ServerIp" + i]));
                        }
                        break;

                    case cClientEnum.eCheckForUpdateType.Check_Primary_Server:
                        // "ServerIp" + 1 concatenates to the key "ServerIp1"; the alternate case
                        // below reads "ServerIp2".
                        collection.Add(Convert.ToString(ConfigurationManager.AppSettings["ServerIp" + 1]));
                        break;

                    case cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1:
                        collection.Add(Convert.ToString(ConfigurationManager.AppSettings["ServerIp" + 2]));
                        break;
                }
                return collection;
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
            }
            return collection;
        }

        /// <summary>
        /// Classifies sUrl as primary when it is the first configured server, and as alternate in
        /// every other case.
        /// </summary>
        public cClientEnum.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            cClientEnum.eCheckForUpdateType primaryServer = cClientEnum.eCheckForUpdateType.Check_Primary_Server;
            try
            {
                // Stored URLs are lower-cased but sUrl is not, so it must already be lowercase to
                // match; a URL not found (index -1) counts as alternate.
                if (this.GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType.Check_All_Servers).FindIndex(x => x.ToLower() == sUrl) == 0)
                {
                    return cClientEnum.eCheckForUpdateType.Check_Primary_Server;
                }
                return cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1;
            }
            catch (Exception exception)
            {
                this.WriteToFile(string.Format(Strings.Fmt_LogGetExceptionMsg, this, exception.Message));
            }
            return primaryServer;
        }

        /// <summary>
        /// Returns the raw BasicParams template unformatted.
        /// </summary>
        public string GetUpdateParamsBasic()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["BasicParams"]);
        }

        /// <summary>
        /// Fills the BasicParams template with {0} product name, {1} application id and {2} update
        /// version, in that order.
        /// </summary>
        public string GetUpdateParamsBasic(string m_ApplicationId, string m_ProductName, uint m_CurrentUpdateVersion)
        {
            return string.Format(Convert.ToString(ConfigurationManager.AppSettings["BasicParams"]), m_ProductName, m_ApplicationId, m_CurrentUpdateVersion);
        }

        public string GetUpdateParamsAdvanced()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["AdvancedParams"]);
        }

        /// <summary>
        /// Every single-message log call in this class ends here, as a verbose entry in the global
        /// logger.
        /// </summary>
        public void WriteToFile(string msg)
        {
            cGlobalSettings.oLogger.WriteLogVerbose(msg, false);
        }

        /// <summary>
        /// Writes to file.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void WriteToFile(string msg, string ExcelPath)
        {
            // Forwards with line and append set, which lands in the overload that only logs.
            WriteToFile(msg, ExcelPath, true, true);
        }

        /// <summary>
        /// ExcelPath, bWriteLine and Append are not used; the message goes to the verbose log only.
        /// </summary>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append)
        {
            cGlobalSettings.oLogger.WriteLogVerbose(msg, false);
        }

        /// <summary>
        /// Writes to file.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="ExcelPath">The excel path.</param>
        /// <param name="bWriteLine">if set to <c>true</c> [b write line].</param>
        /// <param name="Append">if set to <c>true</c> [append].</param>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append, Encoding oEncoding)
        {
            try
            {
                // Creates an empty file first when missing, so the StreamWriter below always opens
                // an existing file.
                if (!File.Exists(ExcelPath))
                {
                    var fileStream = new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);
                    fileStream.Close();
                    fileStream.Dispose();
                }

                // Append false truncates the file before writing; the encoding applies to the text
                // written in this call.
                var oWriter = new StreamWriter(ExcelPath, Append, oEncoding);

                if (bWriteLine)
                {
                    oWriter.WriteLine(msg);
                }
                else
                {
                    oWriter.Write(msg);
                }
                oWriter.Close();
                oWriter.Dispose();
            }
            catch (Exception exception)
            {
                // Failures go to the Windows event log under the product name instead of the
                // logger.
                EventLog.WriteEntry(ScanEngine.cGlobal.GetProductNameFromDesc(), "Unable To create file Reason" + exception);
            }
        }

        /// <summary>
        /// Writes to reg file.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="ExcelPath">The excel path.</param>
        /// <param name="bWriteLine">if set to <c>true</c> [b write line].</param>
        public void WriteToRegFile(byte[] msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream fileStream = null;

                // Opens an existing file and seeks to its end to append; otherwise creates a new
                // one. bWriteLine is not used.
                if (File.Exists(ExcelPath))
                {
                    fileStream = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    fileStream.Position = fileStream.Length;
                }
                else
                {
                    fileStream = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);
                }

                // Writing a byte array puts the raw bytes only, with no length prefix, so the UTF8
                // encoding here has no effect on them.
                var oBinaryWriter = new BinaryWriter(fileStream, Encoding.UTF8);

                oBinaryWriter.Write(msg);
                oBinaryWriter.Close();
                fileStream.Close();
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Create_Reg_File, this, ExcelPath, exception.Message));
            }
        }

        /// <summary>
        /// Writes to reg file.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="ExcelPath">The excel path.</param>
        /// <param name="bWriteLine">if set to <c>true</c> [b write line].</param>
        public void WriteToRegFile(string msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream fileStream = null;

                // Same append-or-create logic as the byte overload; bWriteLine is not used here
                // either.
                if (File.Exists(ExcelPath))
                {
                    fileStream = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    fileStream.Position = fileStream.Length;
                }
                else
                {
                    fileStream = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);
                }

                var oBinaryWriter = new BinaryWriter(fileStream);

                // Writing a char array, not a string, avoids the length prefix BinaryWriter adds
                // to strings; the chars are encoded with the writer's default UTF-8.
                oBinaryWriter.Write(Convert.ToString(msg).ToCharArray());
                oBinaryWriter.Close();
                fileStream.Close();
            }
            catch (Exception exception)
            {
                WriteToFile(string.Format(Strings.Fmt_Exception_Create_Reg_File, this, ExcelPath, exception));
            }
        }

        /// <summary>
        /// Builds a flat XML-style string with one element per item, its value taken from ToString.
        /// </summary>
        public string ConvertToXMLAttributes<T>(List<T> args, string rootName, string elemName, string attribName)
        {
            var sbData = new StringBuilder();

            sbData.Append("<" + rootName + ">");

            foreach (T arg in args)
            {
                object elem = arg;
                // For root "r", element "e", attribute "v" and items 1 and 2, the result is "<r>
                // <e v = \"1\"/> <e v = \"2\"/></r>"; an empty list gives "<r></r>".
                sbData.Append(" <" + elemName + " " + attribName + " = " + "\"" + elem + "\"" + "/>");
            }

            sbData.Append("</" + rootName + ">");

            return sbData.ToString();
        }
    }
}
