using System;
using System.Runtime.InteropServices;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Utility
{
    public class cHardwareHashFromCPP
    {
        [DllImport("aspsys.dll", EntryPoint = "#23", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr PC_GetHardwareHashFromCpp();

        /// <summary>
        /// Leaves 0 when the native call yields nothing. A string that is not a decimal Int64 is
        /// logged and also leaves 0.
        /// </summary>
        public static void GetHardwareHash(ref Int64 nHardwareHash)
        {
            nHardwareHash = 0;
            try
            {
                string sHardwarehashVal = GetHardwareHash();

                if (!string.IsNullOrEmpty(sHardwarehashVal))
                    nHardwareHash = Convert.ToInt64(sHardwarehashVal);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1047948310 ^ -1047977138), ex);
            }
        }

        /* Hardware ID generated using CPP code */
        public static string PC_GetHardwareHash() 
        {
            string sHardwarehashVal = "";          
            try
            {
                
                    // The entry is bound by ordinal from the native library. A missing DLL or
                    // ordinal throws here and is logged, and the result stays an empty string.
                    IntPtr ptr = PC_GetHardwareHashFromCpp();
                    if (ptr != IntPtr.Zero)
                    {
                        // Read as ANSI despite the Unicode CharSet on the import, because the
                        // return type is a raw IntPtr and no marshalling is applied to it.
                        sHardwarehashVal = Marshal.PtrToStringAnsi(ptr);
                        Marshal.Release(ptr);
                    }                
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-871926445 ^ -190281364 ^ 951012583), ex);
            }
            return sHardwarehashVal;
        }

        public static string GetHardwareHash()
        {
            return PC_GetHardwareHash(); 
        }
    }
}
