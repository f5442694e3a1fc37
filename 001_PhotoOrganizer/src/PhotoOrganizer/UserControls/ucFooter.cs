using System;
using System.Drawing;
using System.Windows.Forms;
using photo.ClassDictionary;
using PhotoOrganizer.Forms;
using TalreLinUI.PhotoOrganizerUI.UserControls;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// The footer of the main window. Its left part shows the backup or restore progress, the
    /// cancel/complete note of the last backup, or a nag or best-results message; the queue button
    /// opens the backup queue above it.
    /// </summary>
    public partial class ucFooter : UserControl
    {
        #region Variables

        public ucBackupProgress oBackupProgress;
        public ucRestoreProgress oRestoreProgress;
        public ucBackupCancelComplete oBackupCancelComplete;
        public ucNagMessages oNagMessages;
        public ucBestResultsMessage oBestResultsMessage;

        #endregion

        public ucFooter()
        {
            InitializeComponent();

            oBackupProgress = new ucBackupProgress() { Dock = DockStyle.Fill };
            oRestoreProgress = new ucRestoreProgress() { Dock = DockStyle.Fill };
            oRestoreProgress.btnCancelRestore.Click += (sender, e) => StopRestore();
            oBackupCancelComplete = new ucBackupCancelComplete() { Dock = DockStyle.Fill };
            oNagMessages = new ucNagMessages() { Dock = DockStyle.Fill };
            oBestResultsMessage = new ucBestResultsMessage() { Dock = DockStyle.Fill };
            oBackupProgress.btnCancelBackup.Click += (sender, e) => StopBackup();
            // The backup's progress reaches the footer while it is on screen (the engine waits for the UI thread).
            HandleCreated += (sender, e) => QuareRel.Engine.Settings.cGlobalSettings.oBackupClientManager.evtBackupProgress += OnBackupProgress;
            HandleDestroyed += (sender, e) => QuareRel.Engine.Settings.cGlobalSettings.oBackupClientManager.evtBackupProgress -= OnBackupProgress;
            ResetFooter();
        }

        #region Functions

        /// <summary>
        /// Shows one control alone in the left part of the footer.
        /// </summary>
        private void ShowInFooter(Control control)
        {
            this.UIThread(() =>
            {
                if (!pnl_bk_left_progress.Controls.Contains(control))
                {
                    pnl_bk_left_progress.Controls.Clear();
                    pnl_bk_left_progress.Controls.Add(control);
                }
                control.Visible = true;
            });
        }

        /// <summary>
        /// Back to the idle footer: the best-results message, and the queue button only while the
        /// backup queue holds items.
        /// </summary>
        public void ResetFooter()
        {
            ShowInFooter(oBestResultsMessage);
            this.UIThread(() =>
            {
                btnShowBackupQueue.Visible = QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData != null && QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.Count > 0;
            });
        }

        /// <summary>
        /// Asks the running backup to stop (its cancellation token, which the engine polls; a paused
        /// backup is let go so it can see it) and shows the cancel note.
        /// </summary>
        public void StopBackup()
        {
            if (!QuareRel.Engine.Settings.cGlobalSettings.bIsBackupGoingOn)
            {
                return;
            }
            QuareRel.Engine.Settings.cGlobalSettings.bIsBackupStop = true;
            QuareRel.Engine.Settings.cGlobalSettings.cancellationTokenSource?.Cancel();
            QuareRel.Engine.Settings.cGlobalSettings.BackupPauseObject.Set();
            ShowInFooter(oBackupCancelComplete);
        }

        /// <summary>
        /// The backup's progress in the footer: the overall percentage and the files done of all,
        /// the cancel note when it stopped, the idle footer once it completed.
        /// </summary>
        private void OnBackupProgress(object sender, IPCCommunication.stCompleteProgress oProgress)
        {
            if (oProgress.oProgressType == IPCCommunication.eProgressType.ProgressComplete)
            {
                ResetFooter();
                return;
            }
            if (oProgress.oProgressType == IPCCommunication.eProgressType.ProgressStop)
            {
                ShowInFooter(oBackupCancelComplete);
                return;
            }
            ShowInFooter(oBackupProgress);
            this.UIThread(() =>
            {
                oBackupProgress.pbBackUp.MaxValue = 100;
                oBackupProgress.pbBackUp.Value = (int)oProgress.OverallProgress;
                oBackupProgress.lblBackupCount.Text = string.Format("{0} / {1}", oProgress.FilesUploadedDownloaded, oProgress.TotalFiles);
            });
        }

        /// <summary>
        /// Asks the running restore to stop, as StopBackup does for the backup.
        /// </summary>
        public void StopRestore()
        {
            if (!QuareRel.Engine.Settings.cGlobalSettings.bIsRestoreGoingOn)
            {
                return;
            }
            QuareRel.Engine.Settings.cGlobalSettings.bIsRestoreStop = true;
            QuareRel.Engine.Settings.cGlobalSettings.RestorePauseObject.Set();
            ResetFooter();
        }

        /// <summary>
        /// Opens the backup queue window again, on screen just above the queue button, right edges
        /// aligned (measured where it is on screen: location, from the callers, measures it inside its panel). bIdle tells that
        /// no backup progress is in the footer: then the window opens only while the queue holds items.
        /// </summary>
        public void OpenHideBackupQueue(bool bIdle, Point location)
        {
            frmMainForm oMainForm = AppForms.oOptions;
            if (oMainForm.ofrmBackupQueue != null && !oMainForm.ofrmBackupQueue.IsDisposed)
            {
                oMainForm.ofrmBackupQueue.Close();
            }
            oMainForm.ofrmBackupQueue = null;
            if (bIdle && (QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData == null || QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.Count == 0))
            {
                ResetFooter();
                return;
            }
            oMainForm.ofrmBackupQueue = new frmBackupQueue();
            oMainForm.ofrmBackupQueue.StartPosition = FormStartPosition.Manual;
            Point buttonTopLeft = btnShowBackupQueue.PointToScreen(Point.Empty);
            oMainForm.ofrmBackupQueue.Location = new Point(buttonTopLeft.X + btnShowBackupQueue.Width - oMainForm.ofrmBackupQueue.Width, buttonTopLeft.Y - oMainForm.ofrmBackupQueue.Height);
            oMainForm.ofrmBackupQueue.Show(oMainForm);
        }

        #endregion

        #region Events

        private void btnShowBackupQueue_Click(object sender, EventArgs e)
        {
            frmMainForm oMainForm = AppForms.oOptions;
            if (oMainForm.ofrmBackupQueue != null && !oMainForm.ofrmBackupQueue.IsDisposed && oMainForm.ofrmBackupQueue.Visible)
            {
                oMainForm.ofrmBackupQueue.Close();
                return;
            }
            Point location = new Point(pnl_left_backupQueue.Location.X + btnShowBackupQueue.Location.X,
                oMainForm.mainBorder.Height - btnShowBackupQueue.Location.Y - btnShowBackupQueue.Height);
            OpenHideBackupQueue(!pnl_bk_left_progress.Controls.Contains(oBackupProgress), location);
        }

        #endregion
    }
}
