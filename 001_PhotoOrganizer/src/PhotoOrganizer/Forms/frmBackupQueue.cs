/*
 * A borderless pop-up that lists the queued backup runs kept in the global settings and lets the
 * user clear that queue. The constructor builds one row per queued item from the shared
 * collection, falling back to an empty one when it is null. It also grows the form's height by
 * each row. Loading the form hooks Deactivate, so it closes as soon as it loses focus. Clearing
 * empties both the saved file and the shared collection, then closes. On close, the options
 * object's reference to this window is dropped.
 */
using TalreLinUI.Properties;
using PhotoOrganizer.util.herlper;
using PhotoOrganizerCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuareRel;
using TalreLinUI.PhotoOrganizerUI.UserControls;

namespace PhotoOrganizer.Forms
{
    public class frmBackupQueue : Form
    {
        #region Constructors
        public frmBackupQueue()
        {
            InitializeComponent();
            // One row a queued organize run, named by its scan id (which the row's remove button
            // reads); the window grows by each row, so it opens as tall as its rows.
            foreach (cBackupQueueDataItem oItem in QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData ?? new BlockingCollection<cBackupQueueDataItem>())
            {
                ucBackupQueueItem oRow = new ucBackupQueueItem { Name = oItem.nLastScanId.ToString() };
                // Fills the template with the localized label, the file count and the size
                // formatted by ToFileSize.
                oRow.lblPhotosCount.Text = string.Format("{0}: {1} ({2})", QuareRel.Engine.cResourceManager.LoadString("Photos_organized"), oItem.nTotalFileCount, oItem.nTotalFileSize.ToFileSize());
                oRow.lblOrganizedTime.Text = oItem.OrganizeTime.ToString();
                flowLayoutPanel1.Controls.Add(oRow);
                // Margin.Vertical is the top plus the bottom margin. For example, a 40-pixel row
                // with a margin of 3 on each side adds 46 pixels.
                Height += oRow.Height + oRow.Margin.Vertical;
            }
            // The clear button is wired here rather than in InitializeComponent.
            btnClearBackupQueue.Click += btnClearBackupQueue_Click;
        }
        #endregion

        #region Methods

        #region Public

        #region P/Invoke

        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        public static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        #endregion

        #endregion

        #region Private


        private void mouseLeftOut()
        {
            Point mousePos = Cursor.Position;

            if (!Capture)
            {
                Rectangle formRect = RectangleToScreen(DisplayRectangle);

                if (formRect.Contains(mousePos) == false)
                {
                    Close();
                }
            }
        }


        /// <summary>
        /// Empties the queue, in its file and here; the idle footer then hides the queue button.
        /// </summary>
        private void btnClearBackupQueue_Click(object sender, EventArgs e)
        {
            // The file is written before the in-memory collection is swapped. The footer is reset
            // only after both are empty and the form has been closed.
            cBackupQueueDataXML.SaveToXML(new cBackupQueueData());
            QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData = new BlockingCollection<cBackupQueueDataItem>();
            Close();
            AppForms.oOptions.oFooter.ResetFooter();
        }

        private void frmBackupQueue_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Drops the reference the options object holds to this window, since the window is
                // closed.
                AppForms.oOptions.ofrmBackupQueue = null;
            }

            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException(Interaction.AppResource("379445554"), Ex, false);
            }
        }
        #endregion
        #endregion
        #region Fields
        private IContainer components = null;
        public FlowLayoutPanel flowLayoutPanel1;
        public cMultiResButton btnClearBackupQueue;
        #endregion

        #region Methods

        #region Protected
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private


        /// <summary>
        /// The 39-pixel footer docks at the bottom and the 15-pixel strip at the top, with the list
        /// filling the rest. With a client height of 64 the list starts 10 pixels tall (64 − 39 −
        /// 15). Its BottomUp flow stacks the first row at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            btnRestartAllBackup = new cMultiResButton();
            btnClearBackupQueue = new cMultiResButton();
            label2 = new Label();
            label1 = new Label();
            panel2 = new Panel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnRestartAllBackup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnClearBackupQueue).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(81, 81, 81);
            panel1.Controls.Add(btnRestartAllBackup);
            panel1.Controls.Add(btnClearBackupQueue);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 25);
            panel1.Name = "panel1";
            panel1.Size = new Size(340, 39);
            panel1.TabIndex = 0;
            // 
            // btnRestartAllBackup
            // 
            btnRestartAllBackup.DecreaseFontSizeAccordingToContent = true;
            btnRestartAllBackup.DialogResult = DialogResult.None;
            btnRestartAllBackup.DisabledFont = null;
            btnRestartAllBackup.DisabledForeColor = Color.Empty;
            btnRestartAllBackup.DisabledIcon = null;
            btnRestartAllBackup.DownFont = null;
            btnRestartAllBackup.DownForeColor = Color.Empty;
            btnRestartAllBackup.DownIcon = global::TalreLinUI.Properties.Resources.restart;
            btnRestartAllBackup.HoverFont = null;
            btnRestartAllBackup.HoverForeColor = Color.Empty;
            btnRestartAllBackup.HoverIcon = global::TalreLinUI.Properties.Resources.restart;
            btnRestartAllBackup.IconLeft = 0F;
            btnRestartAllBackup.IconTop = 0F;
            btnRestartAllBackup.ImageContainsDisableImage = false;
            btnRestartAllBackup.LeftImage = null;
            btnRestartAllBackup.Location = new Point(282, 3);
            btnRestartAllBackup.MiddleImage = null;
            btnRestartAllBackup.MinimumFontSize = 7F;
            btnRestartAllBackup.Name = "btnRestartAllBackup";
            btnRestartAllBackup.NormalFont = null;
            btnRestartAllBackup.NormalForeColor = Color.Empty;
            btnRestartAllBackup.NormalIcon = global::TalreLinUI.Properties.Resources.restart;
            btnRestartAllBackup.RightImage = null;
            btnRestartAllBackup.Size = new Size(22, 27);
            btnRestartAllBackup.TabIndex = 5;
            btnRestartAllBackup.TabStop = false;
            btnRestartAllBackup.TextLeft = 0F;
            btnRestartAllBackup.TextTop = 0F;
            btnRestartAllBackup.ThreePartImage = false;
            btnRestartAllBackup.UseIconLeft = false;
            btnRestartAllBackup.UseIconTop = false;
            btnRestartAllBackup.UseTextLeft = false;
            btnRestartAllBackup.UseTextTop = false;
            btnRestartAllBackup.Visible = false;
            // 
            // btnClearBackupQueue
            // 
            btnClearBackupQueue.DecreaseFontSizeAccordingToContent = true;
            btnClearBackupQueue.DialogResult = DialogResult.None;
            btnClearBackupQueue.DisabledFont = null;
            btnClearBackupQueue.DisabledForeColor = Color.Empty;
            btnClearBackupQueue.DisabledIcon = null;
            btnClearBackupQueue.DownFont = null;
            btnClearBackupQueue.DownForeColor = Color.Empty;
            btnClearBackupQueue.DownIcon = global::TalreLinUI.Properties.Resources.delete_que;
            btnClearBackupQueue.HoverFont = null;
            btnClearBackupQueue.HoverForeColor = Color.Empty;
            btnClearBackupQueue.HoverIcon = global::TalreLinUI.Properties.Resources.delete_que;
            btnClearBackupQueue.IconLeft = 0F;
            btnClearBackupQueue.IconTop = 0F;
            btnClearBackupQueue.ImageContainsDisableImage = false;
            btnClearBackupQueue.LeftImage = null;
            btnClearBackupQueue.Location = new Point(310, 3);
            btnClearBackupQueue.MiddleImage = null;
            btnClearBackupQueue.MinimumFontSize = 7F;
            btnClearBackupQueue.Name = "btnClearBackupQueue";
            btnClearBackupQueue.NormalFont = null;
            btnClearBackupQueue.NormalForeColor = Color.Empty;
            btnClearBackupQueue.NormalIcon = global::TalreLinUI.Properties.Resources.delete_que;
            btnClearBackupQueue.RightImage = null;
            btnClearBackupQueue.Size = new Size(22, 27);
            btnClearBackupQueue.TabIndex = 4;
            btnClearBackupQueue.TabStop = false;
            btnClearBackupQueue.TextLeft = 0F;
            btnClearBackupQueue.TextTop = 0F;
            btnClearBackupQueue.ThreePartImage = false;
            btnClearBackupQueue.UseIconLeft = false;
            btnClearBackupQueue.UseIconTop = false;
            btnClearBackupQueue.UseTextLeft = false;
            btnClearBackupQueue.UseTextTop = false;
            // 
            // label2
            // 
            label2.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = Color.FromArgb(166, 166, 166);
            label2.Image = global::TalreLinUI.Properties.Resources.clock;
            label2.Location = new Point(8, 3);
            label2.Name = "label2";
            label2.Size = new Size(22, 27);
            label2.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(166, 166, 166);
            label1.Location = new Point(33, 11);
            label1.Name = "label1";
            label1.Size = new Size(82, 13);
            label1.TabIndex = 0;
            label1.Text = "Queue Status";
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(81, 81, 81);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(340, 15);
            panel2.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoScroll = true;
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = FlowDirection.BottomUp;
            flowLayoutPanel1.Location = new Point(0, 15);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(340, 10);
            flowLayoutPanel1.TabIndex = 2;
            flowLayoutPanel1.WrapContents = false;
            // 
            // frmBackupQueue
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.DimGray;
            ClientSize = new Size(340, 64);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBackupQueue";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Text = "frmBackupQueue";
            FormClosed += frmBackupQueue_FormClosed;
            Load += new EventHandler(this.frmBackupQueue_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnRestartAllBackup).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClearBackupQueue).EndInit();
            ResumeLayout(false);
        }
        private void frmBackupQueue_Load(object sender, EventArgs e)
        {
            // Deactivate is hooked at load, so clicking anywhere outside the shown form dismisses
            // it.
            Deactivate += new EventHandler(this.OnFormBackupQueueDeactivateCalled);
        }

        private void OnFormBackupQueueDeactivateCalled(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region Fields

        private Panel panel1;
        /// <summary>
        /// Set invisible in InitializeComponent.
        /// </summary>
        public cMultiResButton btnRestartAllBackup;
        private Label label2;
        private Label label1;
        private Panel panel2;

        #endregion
        #endregion
    }
}
