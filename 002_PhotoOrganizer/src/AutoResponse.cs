using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PhotoOrganizer;
using System.Drawing;

namespace PhotoOrganizer
{
  public class AutoResponse
  {
    public struct RECT
    {
      public int left;
      public int top;
      public int right;
      public int bottom;
    }
    [DllImport("user32.dll")]
    static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    [DllImport("user32.dll")]
    static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);
    [DllImport("user32.dll")]
    static extern bool SetWindowText(IntPtr hWnd, string text);
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern int GetWindowTextLength(IntPtr hWnd);
    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern bool GetClientRect(IntPtr hWnd, ref Rectangle lpRect);
    [DllImport("user32.dll")]
    static extern IntPtr SetFocus(IntPtr hWnd);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint msg,int w, string lpszMessage);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int w, long l);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int w, int l);
    [DllImport("user32.dll")]
    public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

    private IntPtr m_Windows;
    public AutoResponse() : base() { 
    }

    public IntPtr Find(string className, string windowText)
    {
      return FindWindow(className, windowText);
    }
    public IntPtr Find(IntPtr parent, IntPtr after, string className, string windowText)
    {
      return FindWindowEx(parent, after, className, windowText);
    }
    public IntPtr Find(IntPtr parent, string className, string windowText)
    {
      IntPtr after = new IntPtr(0);
      return FindWindowEx(parent, after, className, windowText);
    }
    /// <summary>
    /// Only the zero handle is rejected; a nonzero handle to a window that has closed is still
    /// accepted.
    /// </summary>
    public void UseWindow(IntPtr handle)
    {
      if (!this.IsWindowValid(handle))
        throw new ArgumentException("The window handle is invalid", "handle");

      this.m_Windows = handle;
    }
    public bool IsWindowValid(IntPtr handle)
    {
      return handle != IntPtr.Zero;
    }
    public IntPtr Window
    {
      get { return this.m_Windows; }
      set { this.m_Windows = value; }
    }
    public void SetText(string text)
    {
      this.SetText(this.Window, text);
    }
    public void SetText(IntPtr handle, string text)
    {
      SetWindowText(handle, text);
    }
    public void SetEditText(string text)
    {
    }
    public string GetText()
    {
      return GetText(this.Window);
    }
    public string GetText(IntPtr handle)
    {
      // One more than the reported length leaves room for the terminating null, so the last
      // character is not cut off.
      int iLength = GetWindowTextLength(handle) + 1;
      System.Text.StringBuilder oResult = new System.Text.StringBuilder(iLength);
      // A handle with no text gives an empty string.
      GetWindowText(handle, oResult, oResult.Capacity);

      return oResult.ToString();
    }
    public void SetFocus()
    {
      SetFocus(this.Window);
    }
    public void ClickButton()
    {
      const uint BM_CLICK = 0x00F5;
      // BM_CLICK acts on the window held in Window, so UseWindow or the Window setter must come
      // first.
      SendMessage(this.Window, BM_CLICK, 0, 0);
    }
    public void CloseWindow()
    {
      const int WM_CLOSE = 0x0010;
      // WM_CLOSE is sent synchronously, so this returns only after the target window has handled
      // the message.
      SendMessage(this.Window, WM_CLOSE, 0, 0);
    }
    public void RefreshTaskbar()
    {
    }

    public static void RefreshTaskbarNotificationArea()
    {
      // The path runs Progman, Shell_TrayWnd, TrayNotifyWnd; if any step is not found, the zero
      // handle passes down the chain.
      IntPtr progman = FindWindowEx(FindWindowEx(FindWindow("Progman", null), IntPtr.Zero, "Shell_TrayWnd", null), IntPtr.Zero, "TrayNotifyWnd", null);
      IntPtr sysTray = FindWindowEx(progman, IntPtr.Zero, "ToolbarWindow32", "Notification Area");

      // With no "Notification Area" toolbar, the "User Promoted" toolbar and the overflow toolbar
      // are both swept instead.
      if (sysTray == IntPtr.Zero)
      {
        sysTray = FindWindowEx(progman, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");
        SweepTrayArea(FindWindowEx(FindWindow("NotifyIconOverflowWindow", null), IntPtr.Zero, "ToolbarWindow32", "Overflow Notification Area"));
      }
      SweepTrayArea(sysTray);
    }
    /// <summary>
    /// Moving the mouse over each point makes the tray check each icon, so icons whose owner
    /// process has exited are removed.
    /// </summary>
    private static void SweepTrayArea(IntPtr trayHandle)
    {
      AutoResponse.RECT rect;
      GetClientRect(trayHandle, out rect);

      // A 5-pixel grid; for a 100 by 40 area that is 20 by 8, or 160 messages.
      for (int x = 0; x < rect.right; x += 5)
        for (int y = 0; y < rect.bottom; y += 5)
          SendMessage(trayHandle, 0x200 /*WM_MOUSEMOVE*/, 0, (y << 16) + x);
    }
    public void RefreshTaskbarNotificationAreaOld()
    {
      // Every failure here is ignored, so nothing reaches the caller.
      try
      {
        AutoResponse.RECT oRect = new AutoResponse.RECT();
        AutoResponse progman = new AutoResponse();
        AutoResponse systray = new AutoResponse();
        AutoResponse systemTray = new AutoResponse();
        AutoResponse sysTray = new AutoResponse();
        progman.Window = progman.Find("Progman", "");
        systray.Window = systray.Find(progman.Window, "Shell_TrayWnd", "");
        systemTray.Window = systemTray.Find(systray.Window, "TrayNotifyWnd", "");
        // Major version 6 and above uses the "User Promoted" toolbar, and 5 uses "Notification
        // Area".
        if (Environment.OSVersion.Version.Major > 5)
          // Windows Vista and Windows 7
          sysTray.Window = sysTray.Find(systemTray.Window, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");
        else
          // Windows XP
          sysTray.Window = sysTray.Find(systemTray.Window, IntPtr.Zero, "ToolbarWindow32", "Notification Area");
        AutoResponse.GetClientRect(sysTray.Window, out oRect);
        for (int x = 0; x < oRect.right; x += 5)
          for (int y = 0; y < oRect.bottom; y += 5)
          {
            int lParam = (y << 16) + x;
            SendMessage(sysTray.Window, 0x200 /*WM_MOUSEMOVE*/, 0, lParam);
          }
      }
      catch (Exception)
      {
        // ignore
      }
    }
  }
}
