/*
 * Dims the owner window with a borderless, semi-transparent black overlay and shows either a
 * progress box or a caller's form on top of it. That box or form is owned by the overlay so it
 * stays in front. The overlay creates one frmShowProgress in its constructor and reuses it for
 * every call. That box's abort event feeds the Stop flag, which each progress Show resets to
 * false. Callers pair a Show with CloseAll or CloseShowedForm, which hide rather than dispose, so
 * the same instance can be shown again.
 */
#region

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PhotoOrganizerCore;

#endregion

namespace PhotoOrganizer
{
    public partial class frmShowTransDialog : Form
    {
        #region Variable

        private readonly frmShowProgress ShowProgressForm;

        /// <summary>
        /// Set to true when the progress box raises its abort event, and read by callers through
        /// Stop.
        /// </summary>
        private bool bStop;

        #endregion

        #region Property

        public bool Stop
        {
            set { bStop = value; }
            get { return bStop; }
        }

        #endregion

        #region Constructor

        public frmShowTransDialog()
        {
            InitializeComponent();

            ShowProgressForm = new frmShowProgress();
            ShowProgressForm.AbortProgressEvent += ShowProgressForm_AbortProgressDelegate;
        }

        private void ShowProgressForm_AbortProgressDelegate(bool bAborted)
        {
            bStop = bAborted;
        }

        #endregion

        #region Public

        public void Show(IWin32Window owner, string sMessage, bool ShowFixerAvi, string sAviName, bool ShowCloseButton)
        {
            bStop = false;
            CenterToParent();
            ShowProgressForm.StartPosition = FormStartPosition.CenterParent;
            // Showing the overlay first puts it beneath the progress box, which is then made its
            // owned form; the check avoids showing it again while it is already up.
            if (!Visible) Show(owner);
            ShowProgressForm.Owner = this;
            ShowProgressForm.Show(this, sMessage, ShowFixerAvi, sAviName, ShowCloseButton);
            Application.DoEvents();
        }

        public void Show(IWin32Window owner, string sMessage)
        {
            Show(owner, sMessage, false, null, false);
        }

        public void Show(IWin32Window owner, string sMessage, bool ShowCloseButton)
        {
            Show(owner, sMessage, false, null, ShowCloseButton);
        }

        /// <summary>
        /// With ShowAsDialog true this call blocks until oDisplayForm closes; with false it returns
        /// at once.
        /// </summary>
        public void Show(IWin32Window owner, ref Form oDisplayForm, bool ShowAsDialog, bool ShowWithTransDialog = true
            )
        {
            try
            {
                CenterToParent();
                oDisplayForm.Owner = this;

                if (!Visible) Show(owner);

                // The overlay is found by its Name in the open-forms list, which holds it once
                // shown. An opacity of 0.75 dims the owner, while 0 makes the overlay invisible
                // even though it still owns the display form.
                if (ShowWithTransDialog)
                    Application.OpenForms[Name].Opacity = 0.75;
                else
                    Application.OpenForms[Name].Opacity = 0d;

                if (ShowAsDialog) oDisplayForm.ShowDialog(this);
                else oDisplayForm.Show(this);
            }
            catch (Exception ex)
            {
                // Any failure while showing is logged and swallowed, so callers get no exception.
                cGlobalSettings.oLogger.WriteLogException("frmTransparentDialog.Show", ex, false);
            }
        }

        public void CloseAll()
        {
            ShowProgressForm.CloseAll();
            ShowProgressForm.Hide();
            Hide();
        }

        public void CloseShowedForm(ref Form oDisplayForm)
        {
            if (!oDisplayForm.IsDisposed) oDisplayForm.Hide();
            // The overlay stays up while a wizard view is active, so only the display form
            // disappears; with no wizard view, both are hidden.
            if (cGlobal.CurrentWizardView == cClientEnum.eWizardView.eViewNone
               )
                Hide();
        }

        public void UpdateProgressStatus(string sMessage)
        {
            ShowProgressForm.UpdateStatus(sMessage, null);
        }

        public void UpdateProgressStatus(string sMessage, Bitmap picboxImage)
        {
            ShowProgressForm.UpdateStatus(sMessage, picboxImage);
        }

        #endregion

        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateFormRgn(
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEllipse
            );

        /// <summary>
        /// Clips the window to its current size, with corners rounded by 5-pixel ellipses.
        /// </summary>
        private void SetRoundFrm()
        {
            Region = Region.FromHrgn(CreateFormRgn(0, 0, Width, Height, 5, 5));
        }
    }
}
