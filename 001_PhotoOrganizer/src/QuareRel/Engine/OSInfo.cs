using System;
using Microsoft.Win32;

/// <summary>
/// The name of the operating system as its maker shows it, for the texts that name it.
/// </summary>
public static class OSInfo
{
    /// <summary>
    /// Windows' product name from the registry (e.g. with its edition); elsewhere, or when that is missing, the
    /// runtime's description of the system.
    /// </summary>
    public static string FriendlyName
    {
        get
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                try
                {
                    using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    {
                        object oName = oKey == null ? null : oKey.GetValue("ProductName");
                        if (oName != null)
                            return oName.ToString();
                    }
                }
                catch (Exception)
                {
                }
            }
            return Environment.OSVersion.VersionString;
        }
    }
}
