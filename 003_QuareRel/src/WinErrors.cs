/*
 * Turns Win32 error codes into readable text and logs the calling thread's last error.
 * GetSystemMessage has FormatMessage allocate a system message buffer, copies it into a managed
 * string and frees it with LocalFree. LogWin32Error reads the last error and logs its code,
 * exception message, SystemErrorCodes name and system text, then returns the code.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using QuareRel.Engine.Settings;




namespace QuareRel
{
	public static partial class WinErrors
		
	{
        #region DLL Imports
		[DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
		private static extern IntPtr LocalFree(IntPtr hMem);

		[DllImport("kernel32.dll", EntryPoint = "FormatMessage", SetLastError = true)]
		private static extern int FormatMessage(FormatMessageFlags dwFlags, IntPtr lpSource,
			uint dwMessageID, uint dwLanguageID, ref IntPtr lpBuffer, uint nSize, IntPtr Arguments);

	    #endregion

		public static string GetSystemMessage(int errorCode)
		{
			try
			{
				var lpMsgBuf = IntPtr.Zero;

				// With ALLOCATE_BUFFER the system allocates lpMsgBuf itself, which is why the size
				// is 0 and the buffer must later go to LocalFree. IGNORE_INSERTS leaves
				// placeholders unexpanded, since no arguments are passed.
				var dwChars = FormatMessage(
					FormatMessageFlags.FORMAT_MESSAGE_ALLOCATE_BUFFER | FormatMessageFlags.FORMAT_MESSAGE_FROM_SYSTEM | 
					FormatMessageFlags.FORMAT_MESSAGE_IGNORE_INSERTS, IntPtr.Zero, (uint)errorCode, 0, ref lpMsgBuf, 0, IntPtr.Zero);
				if (dwChars == 0)
				{
					// Handle the error.
					var le = Marshal.GetLastWin32Error();
					return "Unable to get the error message: " + le.ToString();
				}

				var sRet = Marshal.PtrToStringAnsi(lpMsgBuf);

				// Free the buffer.
				lpMsgBuf = LocalFree(lpMsgBuf);
				return sRet;
			}
			catch (Exception ex)
			{
				return "Unable to get the error message\r\n:" + ex.ToString();
			}
		}

		// Call this method to Log the last Windows Error constant that was stored for this thread.
		public static int LogWin32Error()
		{
			Win32Exception win32Ex = null;
			try
			{
				// The last error is read first, before any later call can overwrite it.
				win32Ex = new Win32Exception(Marshal.GetLastWin32Error());

				var winError = (SystemErrorCodes)win32Ex.NativeErrorCode;

				cGlobalSettings.oLogger.WriteLogVerbose("Windows Error code {0} was returned.\t*** Message from exception = '{1}'.\t***Error Constant = '{2}'.\t***System Error Message = '{3}'.",
					new object[] { win32Ex.NativeErrorCode, win32Ex.Message, winError.ToString(), GetSystemMessage(win32Ex.NativeErrorCode) });
				return win32Ex.NativeErrorCode;
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("Cannot retrieve Win32 Error information.", ex);
			}
			finally
			{
				win32Ex = null;
			}

			// Reached only when reading or logging the error threw.
			return -1;
		}
	}
}
