/*
 * Builds a small borderless window that takes a glass frame when desktop composition is on and a
 * class-style flag when it is off. The CreateParams getter asks CheckAeroStatus about composition
 * and stores the answer in blnGlassEnabled. WndProc then reads that flag on each message, and for
 * message 133 it sets a window attribute and extends the frame into the client area. Errors in
 * both paths are written to the shared logger and are not rethrown.
 */
using System;
using TalreLinUI.Properties;
using System.Windows.Forms;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmDualView
    {
        /// <summary>
        /// Set in the CreateParams getter, which runs before the handle is created. It stays false
        /// until then, so WndProc skips the glass branch.
        /// </summary>
        bool blnGlassEnabled = false;

        [System.Runtime.InteropServices.DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);
        [System.Runtime.InteropServices.DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        [System.Runtime.InteropServices.DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                try
                {
                    blnGlassEnabled = CheckAeroStatus();
                    if (!blnGlassEnabled)
                    {
                        // OR adds the flag while keeping any class-style bits the base form
                        // already set.
                        cp.ClassStyle = cp.ClassStyle | 0x00020000;
                    }

                }
                catch (Exception ex)
                {
                    PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("RegisterDevice.frmReg -> CreateParams(get) ", ex, false);
                }
                return cp;
            }
        }

        /// <summary>
        /// On a major OS version below 6 (for example 5.1) it returns false without calling into
        /// dwmapi.dll. Otherwise it returns true only when DwmIsCompositionEnabled writes 1.
        /// </summary>
        private bool CheckAeroStatus()
        {
            if (Environment.OSVersion.Version.Major >= 6)
            {
                int pfEnabled = 0;
                DwmIsCompositionEnabled(ref pfEnabled);
                if (pfEnabled != 1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 133 && blnGlassEnabled == true)
                {
                    int trueValue = 2;
                    DwmSetWindowAttribute(this.Handle, 2, ref trueValue, 10);
                    // These margins extend the frame 5 px into the left, right and top edges, and
                    // 0 px into the bottom.
                    MARGINS marg = new MARGINS { bottomHeight = 0, leftWidth = 5, rightWidth = 5, topHeight = 5 };
                    DwmExtendFrameIntoClientArea(this.Handle, ref marg);
                }
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("RegisterDevice.frmReg -> WndProc ", ex, false);
            }
        }

        /// <summary>
        /// The native call reads these fields by position, so their order must stay left, right,
        /// top, bottom.
        /// </summary>
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }
    }
    public partial class frmDualView : Form
    {
        #region Constructor / Destructor
        public frmDualView()
        {
            InitializeComponent();
        }
        #endregion

    }
}
