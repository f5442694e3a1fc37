using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// cReadINI class...
    /// </summary>
    public class cReadINI
    {
        //Declare a variable.
        /// <summary>
        /// Variable
        /// </summary>
        private string _sFileName;
        /// <summary>
        /// Variable
        /// </summary>
        private Encoding _oEncode;

        //declare the function
        /// <summary>
        /// Import kernel32 method for reading INI file values.
        /// </summary>
        /// <param name="sSectionName"></param>
        /// <param name="sKeyName"></param>
        /// <param name="sDefaultValue"></param>
        /// <param name="bReturnValue"></param>
        /// <param name="nSize"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        [DllImport("kernel32", SetLastError = true)]
        private static extern int GetPrivateProfileString(string sSectionName, string sKeyName, string sDefaultValue, byte[] bReturnValue, int nSize, string sFileName);

        /// <summary>
        /// Import kernel32 method for writing INI file values.
        /// </summary>
        /// <param name="sSectionName"></param>
        /// <param name="sKeyName"></param>
        /// <param name="sKeyValue"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WritePrivateProfileString(string sSectionName, string sKeyName, string sKeyValue, string sFileName);

        /// <summary>
        /// Constructor
        /// </summary>
        public cReadINI()
        {
            _sFileName = string.Empty;
        }

        /// <summary>
        /// FileName property...
        /// </summary>
        public string FileName
        {
            get { return _sFileName; }
            set
            {
                _sFileName = value;
                // The encoding is taken only from a file that already exists; a file created later
                // is decoded with Encoding.Default.
                if (File.Exists(_sFileName))
                {
                    StreamReader sRead = new StreamReader(_sFileName);
                    // CurrentEncoding is read before any Read call, so it is the reader's default
                    // encoding and not one detected from the file.
                    _oEncode = sRead.CurrentEncoding;
                    sRead.Close();
                    sRead.Dispose();
                    sRead = null;
                }
            }
        }// End of FileName property.

        /// <summary>
        /// Method to provide list of SectionName properties
        /// </summary>
        public string GetSectionNames()
        {
            string _sValue = string.Empty;

            try
            {
                ReadFromIni(null, null, ref _sValue);
            }
            catch (System.Exception _oException)
            {
                cGlobalSettings.oLogger.WriteLogException("cReadINI::GetSectionNames", _oException);
            }

            return _sValue;
        }// End of GetSectionNames method.

        /// <summary>
        /// Method to GetValue
        /// </summary>
        /// <param name="sSection">Section Argument</param>
        /// <param name="sKeyName">Key Value Argument</param>
        public bool GetValue(string sSection, string sKeyName, out string sValue)
        {
            bool _bIsSuccess = false;
            sValue = string.Empty;

            try
            {
                _bIsSuccess = ReadFromIni(sSection, sKeyName, ref sValue);
            }
            catch (System.Exception _oException)
            {
                cGlobalSettings.oLogger.WriteLogException("cReadINI::GetValue", _oException);
            }

            return _bIsSuccess;
        }// End of GetValue method.

        /// <summary>
        /// Method to Read Ini params.
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKeyName"></param>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public bool ReadFromIni(string sSection, string sKeyName, ref string sValue)
        {
            // 32767 bytes is the buffer size handed to the profile API; longer results are cut off
            // at that size.
            byte[] _bReturn = new byte[32767];
            bool _bIsSuccess = false;
            int _nReturnLength = -1;

            try
            {
                if (_oEncode == null)
                {
                    // Used when no file existed when FileName was set, or when it was never set.
                    _oEncode = Encoding.Default;
                }

                if (sKeyName != null && Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    // kernel32's profile calls are not there under Mono: the same read, managed.
                    sValue = cWin32APIs.IniReadValue(sSection, sKeyName, _sFileName);
                    return !string.IsNullOrEmpty(sValue);
                }
                if (sKeyName != null)
                {
                    // With a null key name, GetPrivateProfileString lists every key in the section
                    // as null-separated names ending in a double null.
                    _nReturnLength = GetPrivateProfileString(sSection, null, string.Empty, _bReturn, 32767, _sFileName);

                    if (_nReturnLength > 0)
                    {
                        // Trailing nulls are trimmed before splitting so that no empty name is
                        // matched; a name that was cut off by the buffer limit will not match.
                        string[] _sKeys = _oEncode.GetString(_bReturn, 0, _nReturnLength).TrimEnd('\x0').Split('\x0');

                        foreach (string _sKey in _sKeys)
                        {
                            // Key names are compared without regard to case, the same way the
                            // profile API looks them up.
                            if (_sKey.ToLower() == sKeyName.ToLower())
                            {
                                _bIsSuccess = true;
                            }
                        }
                    }
                }
                else
                {
                    // A null key name skips the existence check; with a null section as well, the
                    // read below returns the section names instead of a value.
                    _bIsSuccess = true;
                }

                if (_bIsSuccess)
                {
                    // The buffer is reused; only the first _nReturnLength bytes are decoded, so
                    // bytes left from the key list are ignored.
                    _nReturnLength = GetPrivateProfileString(sSection, sKeyName, string.Empty, _bReturn, 32767, _sFileName);

                    if (_nReturnLength > 0)
                    {
                        // A key that exists but is empty leaves sValue unchanged and still returns
                        // true.
                        sValue = _oEncode.GetString(_bReturn, 0, _nReturnLength).TrimEnd('\x0');
                    }
                }
            }
            catch (System.Exception _oException)
            {
                cGlobalSettings.oLogger.WriteLogException("cReadINI::ReadFromIni", _oException);
            }

            // True means the key was found (or no key was asked for), not that a value was read.
            return _bIsSuccess;
        }// End of ReadFromIni method.

        /// <summary>
        /// Method to SetValue
        /// </summary>
        /// <param name="sSection">Section Argument</param>
        /// <param name="sKeyName">Key name Argument</param>
        /// <param name="sValue">Value Argument</param>
        public bool SetValue(string sSection, string sKeyName, string sValue)
        {
            bool _bIsSuccess = false;

            try
            {
                // An empty file is created first so that the profile write has a file to update.
                if (!File.Exists(_sFileName))
                {
                    FileStream _oFileStream = File.Create(_sFileName);
                    if (_oFileStream != null)
                    {
                        _oFileStream.Close();
                        _oFileStream = null;
                    }
                }

                // The result comes from the Win32 call; failures show up only as false, since the
                // last error is never read.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    // kernel32's profile calls are not there under Mono: the same write, managed.
                    cWin32APIs.IniWriteValue(sSection, sKeyName, sValue, _sFileName);
                    _bIsSuccess = true;
                }
                else
                _bIsSuccess = WritePrivateProfileString(sSection, sKeyName, sValue, _sFileName);
            }
            catch (System.Exception _oException)
            {
                cGlobalSettings.oLogger.WriteLogException("cReadINI::SetValue", _oException);
            }

            return _bIsSuccess;
        }// End of SetValue method.
    }// End of cReadINI class.
}// End of QuareRel.Engine.Settings namespace.
