/*
 * Small tool-window progress box with a bold, centred status label above a marquee bar. Callers
 * set the text through Show and change it through UpdateStatus. All three Show overloads lead to
 * the five-argument one, which centres the box on its parent, sets the label and the title, and
 * then shows the box owned by the caller. Abort is reported outward through AbortProgressEvent,
 * which the cancel handler raises with true.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using QuareRel.Engine;
using photo.ClassDictionary;

#endregion

namespace PhotoOrganizer
{
    public partial class frmShowProgress : Form
    {
        public delegate void delAbortProgress(bool bAborted);

        public frmShowProgress()
        {
            InitializeComponent();

            LoadStrings();
        }

        public void LoadStrings()
        {
            Text = cResourceManager.LoadString("");
        }

        public event delAbortProgress AbortProgressEvent;

        /// <summary>
        /// Only ShowFixingAvi changes what happens here: when it is false, pending window messages
        /// are processed before the box is shown.
        /// </summary>
        public void Show(IWin32Window owner, string sMessage, bool ShowFixingAvi, string sAviName, bool ShowCloseButton)
        {
            CenterToParent();
            StartPosition = FormStartPosition.CenterParent;
            lbStatus.Text = sMessage;
            // Replaces the title that LoadStrings set in the constructor.
            Text = cResourceManager.LoadString("drvlang.PleaseWait");
            if (ShowFixingAvi) Show(owner);
            else
            {
                Application.DoEvents();
                Show(owner);
            }
        }

        public void Show(IWin32Window owner, string sMessage)
        {
            Show(owner, sMessage, false, null, false);
        }

        public void Show(IWin32Window owner, string sMessage, bool ShowCloseButton)
        {
            Show(owner, sMessage, false, null, ShowCloseButton);
        }

        public void UpdateStatus(string sMessage)
        {
            lbStatus.UIThread(() => lbStatus.Text = sMessage);
            // Refresh repaints the label at once, so the new text appears even while the caller
            // keeps the UI thread busy.
            lbStatus.Refresh();
        }

        /// <summary>
        /// Makes the new text visible by pumping pending messages with DoEvents rather than by
        /// calling Refresh.
        /// </summary>
        public void UpdateStatus(string sMessage, Bitmap oImagetoDisplay)
        {
            // Update StatusLabel with sMessage 
            lbStatus.UIThread(() => lbStatus.Text = sMessage);
            Application.DoEvents();
        }

        private void frmShowProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        public void CloseAll()
        {
        }

        private void frmShowProgress_Load(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when no handler has subscribed, since
            // invoking a null delegate would throw.
            if (AbortProgressEvent != null)
                AbortProgressEvent(true);
        }

        private void label1_Click(object sender, EventArgs e)
        {
        }
    }
}
