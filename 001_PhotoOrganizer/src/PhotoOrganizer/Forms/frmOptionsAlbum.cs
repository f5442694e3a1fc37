/*
 * Pop-up menu of actions for album items, shown as a borderless window with rounded corners. A
 * nested NativeWindow hooks this form's handle and reports each loss of mouse capture. On that
 * report the form closes if the cursor is outside it. Otherwise it takes capture back and runs the
 * button under the cursor. Each button forwards to a matching handler on AppForms.oOptions and
 * then closes the menu. On load, Open and Rename are turned off when more than one item is
 * selected in the result list.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using Manina.Windows.Forms;

namespace PhotoOrganizer.Forms
{
    public partial class frmOptionsAlbum : Form
    {
        public delegate void CaptureChanged();

        public CaptureChanged OnCaptureChanged;

        /// <summary>
        /// Forwards this window's messages to base.WndProc after its own check, so the form still
        /// handles them normally.
        /// </summary>
        SObserver obs;

        ImageListViewItem item;

        #region Ctor, dtor, Load, LoadComplete

        public frmOptionsAlbum(ImageListViewItem item)
        {
            InitializeComponent();

            this.item = item;

            this.obs = new SObserver();
            // Reading Handle creates the window handle if it does not exist yet; the hook must
            // come after InitializeComponent so it wraps the finished window.
            this.obs.AssignHandle(Handle);
            this.obs.OnCaptureChanged += new CaptureChanged(OnCaptureChangedInternal);

            FormBorderStyle = FormBorderStyle.None;

            // Rounded corners with a 12 by 6 ellipse. The size is taken once here, so a later
            // resize keeps the old outline.
            // Without GDI (not on Windows) the window keeps its square corners.
            try { Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 12, 6)); }
            catch (DllNotFoundException) { }

            btnOpen.SetThreeStateButtonFonts( cGlobal.gfntSegoeUI13);
            btnDelete.SetThreeStateButtonFonts( cGlobal.gfntSegoeUI13);
            btnRename.SetThreeStateButtonFonts( cGlobal.gfntSegoeUI13);
        }

        /// <summary>
        /// Does nothing while Capture is still true. Bounds are checked in order Open, Rename,
        /// Delete; the first hit runs its action and stops the rest, so only one action fires per
        /// capture change. Open and Rename count only when enabled.
        /// </summary>
        void OnCaptureChangedInternal()
        {
            if (!Capture)
                if (!RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
                {
                    Close();
                    return;
                }
                else
                {
                    Capture = true;
                    if (btnOpen.Enabled && new Rectangle(btnOpen.Location, btnOpen.Size).Contains(PointToClient(Cursor.Position)))
                    {
                        btnOpen_Click(null, null);
                        return;
                    }
                    if (btnRename.Enabled && new Rectangle(btnRename.Location, btnRename.Size).Contains(PointToClient(Cursor.Position)))
                    {
                        btnRename_Click(null, null);
                        return;
                    }
                    if (new Rectangle(btnDelete.Location, btnDelete.Size).Contains(PointToClient(Cursor.Position)))
                    {
                        btnDelete_Click(null, null);
                        return;
                    }
                }

        }

        #endregion

        #region Функционал

        private void btnRename_Click(object b, EventArgs e)
        {
            AppForms.oOptions.mnuRenameAlbum_Click(null, null);
            Close();
        }

        private void btnOpen_Click(object b, EventArgs e)
        {
            AppForms.oOptions.mnuOpenAlbum_Click(null, null);
            Close();
        }
		
		private void btnClose_Click(object b, EventArgs e)
        {
            Close();
        }

        private void btnDelete_Click(object b, EventArgs e)
        {
            AppForms.oOptions.mnuDeleteAlbum_Click(null, null);
            Close();
        }

        /// <summary>
        /// Count() walks the whole selection; for example, two selected albums disable Open and
        /// Rename, leaving Delete.
        /// </summary>
        private void frmOptionsAlbum_Load(object sender, EventArgs e)
        {
            if (AppForms.oOptions.oResult.imageListView1.SelectedItems.Count() > 1)
            {
                btnOpen.Enabled = false;
                btnRename.Enabled = false;
            }
        }
        #endregion

        #region Win32

        /// <summary>
        /// Returns a GDI region handle, which the constructor turns into the form's Region.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
   int x1, int x2, int x3, int x4, int x5, int x6);

        class SObserver : NativeWindow
        {
            public CaptureChanged OnCaptureChanged;

            protected override void WndProc(ref Message m)
            {
                // WM_CAPTURECHANGED
                if (m.Msg == 0x215)
                {
                    // Invoked with no null check, so a handler must be attached before any capture
                    // change reaches this window.
                    OnCaptureChanged();
                }

                base.WndProc(ref m);
            }
        }

        #endregion
    }
}
