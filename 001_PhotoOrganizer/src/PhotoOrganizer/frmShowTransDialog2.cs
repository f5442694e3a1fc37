/*
 * Follows the same overlay pattern as frmShowTransDialog, with a lighter 0.6 opacity fixed by the
 * designer. It is a black borderless window that owns either a reused frmShowProgress or a
 * caller's form, and the progress box's abort event sets Stop. Errors in the try-wrapped methods
 * are shown in a message box instead of being logged. ShowTransOnly and CloseShowedTansOnly let a
 * caller dim the owner with no content above it.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PhotoOrganizer
{
    public partial class frmShowTransDialog2 : Form
    {
        #region Variable

        private readonly frmShowProgress ShowProgressForm;

        /// <summary>
        /// True after the progress box reports an abort; each progress Show clears it.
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

        public frmShowTransDialog2()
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
            // Unlike the form-display overload, this calls Show on the overlay without first
            // checking Visible.
            Show(owner);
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
        /// Unlike frmShowTransDialog, opacity is left at the designer's 0.6 and Show is skipped
        /// when already visible.
        /// </summary>
        public void Show(IWin32Window owner, ref Form oDisplayForm, bool ShowAsDialog)
        {
            try
            {
                CenterToParent();
                oDisplayForm.Owner = this;

                if (!Visible) Show(owner);

                // With ShowAsDialog true this blocks until oDisplayForm closes, after which the
                // overlay stays shown until the caller hides it.
                if (ShowAsDialog) oDisplayForm.ShowDialog(this);
                else oDisplayForm.Show(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void CloseAll()
        {
            ShowProgressForm.CloseAll();

            ShowProgressForm.Hide();
            Hide();
        }

        /// <summary>
        /// Always hides the overlay, whatever view is current; the display form is hidden first,
        /// and only if it is not already disposed.
        /// </summary>
        public void CloseShowedForm(ref Form oDisplayForm)
        {
            if (!oDisplayForm.IsDisposed) oDisplayForm.Hide();
            Hide();
        }

        public void UpdateProgressStatus(string sMessage)
        {
            // A null image goes down the same path as a supplied one.
            UpdateProgressStatus(sMessage, null);
        }

        public void UpdateProgressStatus(string sMessage, Bitmap picboxImage)
        {
            ShowProgressForm.UpdateStatus(sMessage, picboxImage);
        }

        /// <summary>
        /// Centres and shows the overlay alone, leaving the progress box and Stop untouched.
        /// </summary>
        public void ShowTransOnly(IWin32Window owner)
        {
            try
            {
                CenterToParent();
                Show(owner);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void CloseShowedTansOnly()
        {
            try
            {
                Hide();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #endregion
    }
}
