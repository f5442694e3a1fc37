using System;
using System.Windows.Forms;
using PhotoOrganizerCore;
using System.Media;
using System.Runtime.InteropServices;


namespace PhotoOrganizer
{
  static partial class ErrorModeHelper
  {
    [DllImport("kernel32.dll")]
    static extern ErrorModes SetErrorMode(ErrorModes mode);

    /// <summary>
    /// The current mode is read by setting SystemDefault and is then OR-ed with three more flags,
    /// so flags already set are kept and only added to.
    /// </summary>
    public static void SuppressErrorDialogs()
    {
      try
      {
				// 0x0001 fail critical errors without a system dialog

				// 0x0002 no general protection fault dialog

				// 0x8000 no dialog when a file cannot be opened
        SetErrorMode(SetErrorMode(ErrorModes.SystemDefault) | ErrorModes.NoGpFaultErrorBox | ErrorModes.FailCriticalErrors | ErrorModes.NoOpenFileErrorBox);
      }
      catch (Exception oException)
      {
        // Failures are only logged, so a caller never sees an exception from this method.
        cGlobalSettings.oLogger.WriteLogException(swRCvuv9FRtY2YaP5S6A.wVOA5Uv91b31fLJ4uttp.auuv94VS6XQ((-1985724176 << 2) ^ 647057912), oException, false);
      }
    }
  }          
}
