using System;
using System.Windows.Forms;
using PhotoOrganizer;

namespace PhotoOrganizer
{
	/// <summary>
	/// Holds a native handle so it can be passed where an owner window is asked for.
	/// </summary>
	public class ParentWndWrapper : IWin32Window
	{
    private IntPtr m_Parent;

    public ParentWndWrapper(Int64 pParent)
    {
      // The 64-bit value is cast to IntPtr, which overflows in a 32-bit process if the value is
      // out of range.
      this.m_Parent = (IntPtr)pParent;
    }

    public IntPtr Handle
    {
      get { return m_Parent; }
    }
  }
}
