/*
 * Runs a delegate on a control's UI thread. From another thread it goes through the blocking
 * Invoke, on the owning thread it is called directly, and it is silently skipped for a null or
 * disposed control.
 */
namespace photo.ClassDictionary
{
    using System;
    using System.Windows.Forms;

    public static class ControlExtensions
    {
        public static void UIThread(this Control @this, Action code)
        {
            if (@this == null)
                return;

            if (@this.IsDisposed)
                return;

            if (@this.InvokeRequired)
            {
                @this.Invoke(code);
            }
            else
            {
                code.Invoke();
            }
        }
    }
}
