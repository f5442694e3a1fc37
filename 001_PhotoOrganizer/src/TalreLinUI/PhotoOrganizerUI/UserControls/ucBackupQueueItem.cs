/*
 * A list row for one backup queue entry, with a photo count label, a time label and a delete
 * button. Clicking delete removes the entry whose id is this control's Name from the XML queue. It
 * then empties the shared in-memory BlockingCollection, refills it from XML, closes the queue form
 * and calls the footer to reposition the queue view. InitializeComponent must run before
 * LoadCustomFonts, because the labels it styles are created there.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PhotoOrganizerCore;
using QuareRel;
using TalreLinUI;
using TalreLinUI.PhotoOrganizerUI.UserControls;
using TalreLinUI.Properties;
using PhotoOrganizer;


namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public class ucBackupQueueItem : UserControl
    {
        private IContainer components;
        private Label lblTopSeparator;
        public Label lblPhotosCount;
        public Label lblOrganizedTime;
        private Label lblQueueIcon;
        private Label lblVerticalSeparator;
        public cMultiResButton btnClearBackupItem;

        public ucBackupQueueItem()
        {
            this.InitializeComponent();
            LoadCustomFonts();
        }

        private void LoadCustomFonts()
        {
            lblPhotosCount.Font = cGlobal.gfntSegoeUI14Bold;
            lblOrganizedTime.Font = cGlobal.gfntSegoeUI12Bold;
        }

        private void btnEmptyCart_Click(object sender, EventArgs e)
        {
            try
            {
                // The control's Name is the queue id: the panel lookup by Name checks that this
                // row is still listed, and Convert.ToInt32 throws on a non-numeric Name, which the
                // catch below logs.
                if (PhotoOrganizer.AppForms.oOptions.ofrmBackupQueue.flowLayoutPanel1.Controls.Count > 0 && PhotoOrganizer.AppForms.oOptions.ofrmBackupQueue.flowLayoutPanel1.Controls[this.Name] != null)
                {
                    cBackupQueueDataXML.RemoveFromQueue(Convert.ToInt32(this.Name));

                    // Each TryTake waits at most 10 ms, and the loop ends once Count reaches zero.
                    while (QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.Count > 0)
                    {
                        cBackupQueueDataItem oVal = null;
                        QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.TryTake(out oVal, 10);
                    }

                    cBackupQueueData cBackupQueueData = new cBackupQueueData();
                    cBackupQueueDataXML.GetFromXML(ref  cBackupQueueData);

                    QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData = new BlockingCollection<cBackupQueueDataItem>();
                    // Items are keyed on nLastScanId by the Distinct overload before they are
                    // added to the new collection.
                    cBackupQueueData.BackupQueueDataItems.Distinct(x => x.nLastScanId).ToList().ForEach(x => QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.TryAdd(x));

                    PhotoOrganizer.AppForms.oOptions.ofrmBackupQueue.Close();

                    // For example, a panel X of 100 and a button X of 20 give X = 120, and a
                    // mainBorder height of 600 with a button Y of 10 and height 30 gives Y = 560.
                    var location = new Point(PhotoOrganizer.AppForms.oOptions.oFooter.pnl_left_backupQueue.Location.X + PhotoOrganizer.AppForms.oOptions.oFooter.btnShowBackupQueue.Location.X,
                        PhotoOrganizer.AppForms.oOptions.mainBorder.Height - PhotoOrganizer.AppForms.oOptions.oFooter.btnShowBackupQueue.Location.Y - PhotoOrganizer.AppForms.oOptions.oFooter.btnShowBackupQueue.Height);
                    
                        // Passes false when the backup progress control sits in the left progress
                        // panel, and true otherwise.
                        if (PhotoOrganizer.AppForms.oOptions.oFooter.pnl_bk_left_progress.Controls.Contains(PhotoOrganizer.AppForms.oOptions.oFooter.oBackupProgress))
                        {
                            PhotoOrganizer.AppForms.oOptions.oFooter.OpenHideBackupQueue(false, location);
                        }
                        else
                        {
                            PhotoOrganizer.AppForms.oOptions.oFooter.OpenHideBackupQueue(true, location);
                        }

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the click handler returns normally.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("Exception occured in btnEmptyCart_Click", ex, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblPhotosCount = new Label();
            this.lblOrganizedTime = new Label();
            this.lblTopSeparator = new Label();
            this.lblQueueIcon = new Label();
            this.lblVerticalSeparator = new Label();
            this.btnClearBackupItem = new cMultiResButton();
            ((ISupportInitialize)this.btnClearBackupItem).BeginInit();
            this.SuspendLayout();
            // 
            // lblPhotosCount
            // 
            this.lblPhotosCount.AutoSize = true;
            this.lblPhotosCount.Font = new Font("Segoe UI", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblPhotosCount.ForeColor = Color.FromArgb(208, 208, 208);
            this.lblPhotosCount.Location = new Point(56, 10);
            this.lblPhotosCount.Name = "lblPhotosCount";
            this.lblPhotosCount.Size = new Size(50, 19);
            this.lblPhotosCount.TabIndex = 0;
            this.lblPhotosCount.Text = "";
            // 
            // lblOrganizedTime
            // 
            this.lblOrganizedTime.AutoSize = true;
            this.lblOrganizedTime.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblOrganizedTime.ForeColor = Color.FromArgb(166, 166, 166);
            this.lblOrganizedTime.Location = new Point(56, 31);
            this.lblOrganizedTime.Name = "lblOrganizedTime";
            this.lblOrganizedTime.Size = new Size(195, 15);
            this.lblOrganizedTime.TabIndex = 1;
            this.lblOrganizedTime.Text = "";
            // 
            // lblTopSeparator
            // 
            this.lblTopSeparator.Anchor = AnchorStyles.Top;
            this.lblTopSeparator.BackColor = Color.FromArgb(93, 93, 93);
            this.lblTopSeparator.Location = new Point(11, 0);
            this.lblTopSeparator.MaximumSize = new Size(295, 1);
            this.lblTopSeparator.Name = "lblTopSeparator";
            this.lblTopSeparator.Size = new Size(295, 1);
            this.lblTopSeparator.TabIndex = 2;
            // 
            // lblQueueIcon
            // 
            this.lblQueueIcon.Image = Resources.queue;
            this.lblQueueIcon.Location = new Point(9, 18);
            this.lblQueueIcon.Name = "lblQueueIcon";
            this.lblQueueIcon.Size = new Size(35, 23);
            this.lblQueueIcon.TabIndex = 3;
            // 
            // lblVerticalSeparator
            // 
            this.lblVerticalSeparator.BackColor = Color.FromArgb(93, 93, 93);
            this.lblVerticalSeparator.Location = new Point(47, 18);
            this.lblVerticalSeparator.Name = "lblVerticalSeparator";
            this.lblVerticalSeparator.Size = new Size(1, 23);
            this.lblVerticalSeparator.TabIndex = 4;
            // 
            // btnClearBackupItem
            // 
            this.btnClearBackupItem.DecreaseFontSizeAccordingToContent = true;
            this.btnClearBackupItem.DialogResult = DialogResult.None;
            this.btnClearBackupItem.DisabledFont = null;
            this.btnClearBackupItem.DisabledForeColor = Color.Empty;
            this.btnClearBackupItem.DisabledIcon = null;
            this.btnClearBackupItem.DownFont = null;
            this.btnClearBackupItem.DownForeColor = Color.Empty;
            this.btnClearBackupItem.DownIcon = Resources.delete_que;
            this.btnClearBackupItem.HoverFont = null;
            this.btnClearBackupItem.HoverForeColor = Color.Empty;
            this.btnClearBackupItem.HoverIcon = Resources.delete_que;
            this.btnClearBackupItem.IconLeft = 0F;
            this.btnClearBackupItem.IconTop = 0F;
            this.btnClearBackupItem.ImageContainsDisableImage = false;
            this.btnClearBackupItem.LeftImage = null;
            this.btnClearBackupItem.Location = new Point(281, 24);
            this.btnClearBackupItem.MiddleImage = null;
            this.btnClearBackupItem.MinimumFontSize = 7F;
            this.btnClearBackupItem.Name = "btnClearBackupItem";
            this.btnClearBackupItem.NormalFont = null;
            this.btnClearBackupItem.NormalForeColor = Color.Empty;
            this.btnClearBackupItem.NormalIcon = Resources.delete_que;
            this.btnClearBackupItem.RightImage = null;
            this.btnClearBackupItem.Size = new Size(22, 27);
            this.btnClearBackupItem.TabIndex = 6;
            this.btnClearBackupItem.TabStop = false;
            this.btnClearBackupItem.TextLeft = 0F;
            this.btnClearBackupItem.TextTop = 0F;
            this.btnClearBackupItem.ThreePartImage = false;
            this.btnClearBackupItem.UseIconLeft = false;
            this.btnClearBackupItem.UseIconTop = false;
            this.btnClearBackupItem.UseTextLeft = false;
            this.btnClearBackupItem.UseTextTop = false;
            this.btnClearBackupItem.Click += new EventHandler(this.btnEmptyCart_Click);
            // 
            // ucBackupQueueItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DimGray;
            this.Controls.Add(this.btnClearBackupItem);
            this.Controls.Add(this.lblVerticalSeparator);
            this.Controls.Add(this.lblQueueIcon);
            this.Controls.Add(this.lblTopSeparator);
            this.Controls.Add(this.lblOrganizedTime);
            this.Controls.Add(this.lblPhotosCount);
            this.Name = "ucBackupQueueItem";
            this.Size = new Size(314, 53);
            ((ISupportInitialize)this.btnClearBackupItem).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
