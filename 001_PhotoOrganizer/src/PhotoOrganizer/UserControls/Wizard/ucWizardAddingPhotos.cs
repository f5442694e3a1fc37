/*
 * A wizard page that shows progress while photos are scanned, imported, checked for duplicates and
 * organized. The constructor builds the designer layout and then fills in the localized captions
 * and shared fonts. During the run, ShowProgress writes the current file path and counters into
 * the labels. UpdateCurrentProcessImageStatus moves the status icons down four table rows as the
 * wizard stage advances. Each row's icon shows a background image (due or done) with an optional
 * foreground "processing" image on top of it.
 */
using TalreLinUI.Properties;
using PhotoOrganizer;
using PhotoOrganizer.Organize;
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls.Wizard
{
    public class ucWizardAddingPhotos : UserControl
    {
        /// <summary>
        /// The localized start text and the three status images are loaded once in the constructor;
        /// imageDone becomes the background of every finished row.
        /// </summary>
        private string sStartText;
        private Image imageNotDone;
        private Image imageDone;
        private Image imageProcessing;

        public ucWizardAddingPhotos()
        {
            this.sStartText = cResourceManager.LoadString("It_s_time_to_set_photos_free");

            this.imageNotDone = Resources.due;
            this.imageDone = Resources.done;
            this.imageProcessing = Resources.processing;

            // Must run before SetControlsText, because the labels it writes are only created here;
            // reversing the two calls would throw a NullReferenceException.
            InitializeComponent();
            SetControlsText();
        }


        #region Methods

        private void SetControlsText()
        {
            lblDetailsHeader.Text = cResourceManager.LoadString("Details");
            lblStatusHeader.Text = cResourceManager.LoadString("Status");
            // Each caption gets a trailing colon, e.g. "Photos found:"; the currently-processing
            // caption also gets a space, since the path label fills the space right after it.
            lblObjectScannedText.Text = string.Format("{0}:", cResourceManager.LoadString("Objects_scanned"));
            lblPhotosFoundText.Text = string.Format("{0}:", cResourceManager.LoadString("Photos_found"));
            lblPhotosImportedText.Text = string.Format("{0}:", cResourceManager.LoadString("Photos_imported"));
            lblPhotosOrganizedText.Text = string.Format("{0}:", cResourceManager.LoadString("Photos_organized"));
            lblScanTimeElapsedText.Text = string.Format("{0}:", cResourceManager.LoadString("Time_elapsed"));
            lblCurrentlyScanningText.Text = string.Format("{0}: ", cResourceManager.LoadString("Currently_processing"));

            // These fonts replace the designer fonts; the imported and organized labels are not
            // listed, so they keep their designer font.
            this.lblDetailsHeader.Font = cGlobal.gfntSegoeUI12Bold;
            this.lblStatusHeader.Font = cGlobal.gfntSegoeUI12Bold;
            this.lblCurrentlyScanningText.Font = cGlobal.gfntSegoeUI13;
            this.lblCurrentPhoto.Font = cGlobal.gfntSegoeUI13;
            this.lblObjectScannedCount.Font = cGlobal.gfntSegoeUI13;
            this.lblObjectScannedText.Font = cGlobal.gfntSegoeUI13;
            this.lblPhotosFoundCount.Font = cGlobal.gfntSegoeUI13;
            this.lblPhotosFoundText.Font = cGlobal.gfntSegoeUI13;
            this.lblScanTimeElapsed.Font = cGlobal.gfntSegoeUI13;
            this.lblScanTimeElapsedText.Font = cGlobal.gfntSegoeUI13;
        }

        /// <summary>
        /// TotalCount goes to the found label and FileNumber to the imported label; e.g. file 5 of
        /// 12 shows "12" found and "5" imported. Any exception is logged and swallowed, so the
        /// labels may keep older values.
        /// </summary>
        public void ShowProgress(stOrganizeProgress oImportProgress)
        {
            try
            {
                lblCurrentPhoto.Text = oImportProgress.sOriginalPath;
                lblPhotosFoundCount.Text = oImportProgress.TotalCount.ToString();
                lblPhotosImportedCount.Text = oImportProgress.FileNumber.ToString();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ShowProgress method.", ex, false);
            }
        }

        private void lblPhotosOrganizedCount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws a one-pixel light grey border around the client area of the control that raised
        /// Paint. The panel's padding of 1 keeps the table inside that border. If sender is not a
        /// Control, oPanel is null, and the exception is logged rather than thrown.
        /// </summary>
        private void grpDetails_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Control oPanel = sender as Control;
                ControlPaint.DrawBorder(e.Graphics, oPanel.ClientRectangle, Color.FromArgb(238, 238, 238), ButtonBorderStyle.Solid);
            }
            catch (Exception oEx)
            {
                cGlobalSettings.oLogger.WriteLogException("grpDetails_Paint method.", oEx, false);
            }
        }

        /// <summary>
        /// Rows map to icons as elapsedImage (row 2), pb_found (row 4), pb_process (row 6) and
        /// pb_organize (row 8). Each stage clears the foreground of the rows before it, marks them
        /// done, and puts the processing image on its own row. For example,
        /// eViewDuplicateFinderProgress leaves rows 2 and 4 done and row 6 processing. Stages not
        /// listed change nothing.
        /// </summary>
        public void UpdateCurrentProcessImageStatus(cClientEnum.eWizardView CurrentProcess)
        {
            // The work is passed as a lambda to UIThread; an exception inside it is logged under
            // the ucWizardOrganize label.
            this.UIThread(() =>
            {
                try
                {
                    switch (CurrentProcess)
                    {
                        // The first stage only sets the spinner on the first row; its background
                        // keeps the designer's due image.
                        case cClientEnum.eWizardView.eViewAddingPhotos:
                            elapsedImage.Image = Resources.processing;
                            pb_process.Image = null;
                            break;
                        case cClientEnum.eWizardView.eViewImportingPhotos:
                            elapsedImage.BackgroundImage = this.imageDone;
                            elapsedImage.Image = null;
                            pb_found.Image = Resources.processing;
                            break;
                        case cClientEnum.eWizardView.eViewDuplicateFinderProgress:
                            elapsedImage.BackgroundImage = this.imageDone;
                            elapsedImage.Image = null;
                            pb_found.Image = null;
                            pb_found.BackgroundImage = this.imageDone;
                            pb_process.Image = Resources.processing;
                            break;
                        case cClientEnum.eWizardView.eViewOrganizingPhotos:
                            elapsedImage.BackgroundImage = this.imageDone;
                            pb_found.BackgroundImage = this.imageDone;
                            pb_process.BackgroundImage = this.imageDone;
                            pb_process.Image = null;
                            pb_organize.Image = Resources.processing;
                            break;
                        // The final case marks all four rows done and shows no spinner anywhere.
                        case cClientEnum.eWizardView.eViewBackUpProgress:
                            elapsedImage.BackgroundImage = this.imageDone;
                            pb_found.BackgroundImage = this.imageDone;
                            pb_process.BackgroundImage = this.imageDone;
                            pb_organize.BackgroundImage = this.imageDone;
                            pb_organize.Image = null;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("ucWizardOrganize.UpdateCurrentProcessImageStatus", ex, false);
                }
            });

            
        }

        #endregion Methods

        #region Resource Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the timer created with it, so disposing it
            // releases both.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Resource Dispose

        #region Component Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.forceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCurrentPhoto = new System.Windows.Forms.Label();
            this.lblCurrentlyScanningText = new System.Windows.Forms.Label();
            this.grpDetails = new System.Windows.Forms.Panel();
            this.tlpScanningStatus = new System.Windows.Forms.TableLayoutPanel();
            this.lblObjectScannedText = new System.Windows.Forms.Label();
            this.lblObjectScannedCount = new System.Windows.Forms.Label();
            this.ptboxElapsedProgress = new System.Windows.Forms.PictureBox();
            this.lblScanTimeElapsed = new System.Windows.Forms.Label();
            this.lblScanTimeElapsedText = new System.Windows.Forms.Label();
            this.lblStatusHeader = new System.Windows.Forms.Label();
            this.lblPhotosOrganizedCount = new System.Windows.Forms.Label();
            this.lblDetailsHeader = new System.Windows.Forms.Label();
            this.lblPhotosOrganizedText = new System.Windows.Forms.Label();
            this.lblPhotosImportedCount = new System.Windows.Forms.Label();
            this.lblPhotosImportedText = new System.Windows.Forms.Label();
            this.lblPhotosFoundText = new System.Windows.Forms.Label();
            this.lblPhotosFoundCount = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.elapsedImage = new System.Windows.Forms.PictureBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pb_found = new System.Windows.Forms.PictureBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pb_process = new System.Windows.Forms.PictureBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.pb_organize = new System.Windows.Forms.PictureBox();
            this.picbox_Organize = new System.Windows.Forms.PictureBox();
            this.scanBar = new System.Windows.Forms.PictureBox();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ctxStartImage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tButtonFlash = new System.Windows.Forms.Timer(this.components);
            this.lblObjectScanned = new System.Windows.Forms.DataGridViewImageColumn();
            this.ScanningInfoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScanningInfoTextImageColumn = new PhotoOrganizer.TextAndImageColumn();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpDetails.SuspendLayout();
            this.tlpScanningStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptboxElapsedProgress)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.elapsedImage)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_found)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_process)).BeginInit();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_organize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Organize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanBar)).BeginInit();
            this.ctxStartImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // forceToolStripMenuItem
            // 
            this.forceToolStripMenuItem.Name = "forceToolStripMenuItem";
            this.forceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.forceToolStripMenuItem.Text = "Force";
            this.forceToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Controls.Add(this.panel1);
            this.splitContainer1.Controls.Add(this.grpDetails);
            this.splitContainer1.Controls.Add(this.picbox_Organize);
            this.splitContainer1.Controls.Add(this.scanBar);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(750, 316);
            this.splitContainer1.TabIndex = 23;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.lblCurrentPhoto);
            this.panel1.Controls.Add(this.lblCurrentlyScanningText);
            this.panel1.Location = new System.Drawing.Point(11, 230);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(595, 61);
            this.panel1.TabIndex = 64;
            // 
            // lblCurrentPhoto
            // 
            this.lblCurrentPhoto.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCurrentPhoto.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrentPhoto.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentPhoto.Location = new System.Drawing.Point(119, 0);
            this.lblCurrentPhoto.Margin = new System.Windows.Forms.Padding(0);
            this.lblCurrentPhoto.Name = "lblCurrentPhoto";
            this.lblCurrentPhoto.Size = new System.Drawing.Size(476, 61);
            this.lblCurrentPhoto.TabIndex = 54;
            this.lblCurrentPhoto.Text = " ";
            // 
            // lblCurrentlyScanningText
            // 
            this.lblCurrentlyScanningText.AutoSize = true;
            this.lblCurrentlyScanningText.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentlyScanningText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCurrentlyScanningText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrentlyScanningText.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentlyScanningText.Location = new System.Drawing.Point(0, 0);
            this.lblCurrentlyScanningText.Margin = new System.Windows.Forms.Padding(0);
            this.lblCurrentlyScanningText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblCurrentlyScanningText.Name = "lblCurrentlyScanningText";
            this.lblCurrentlyScanningText.Size = new System.Drawing.Size(119, 17);
            this.lblCurrentlyScanningText.TabIndex = 50;
            this.lblCurrentlyScanningText.Text = "Currently Processing";
            // 
            // grpDetails
            // 
            this.grpDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDetails.Controls.Add(this.tlpScanningStatus);
            this.grpDetails.Location = new System.Drawing.Point(10, 25);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Padding = new System.Windows.Forms.Padding(1);
            this.grpDetails.Size = new System.Drawing.Size(726, 190);
            this.grpDetails.TabIndex = 63;
            this.grpDetails.Paint += new System.Windows.Forms.PaintEventHandler(this.grpDetails_Paint);
            // 
            // tlpScanningStatus
            // 
            this.tlpScanningStatus.ColumnCount = 3;
            this.tlpScanningStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpScanningStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 171F));
            this.tlpScanningStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScanningStatus.Controls.Add(this.lblObjectScannedText, 1, 2);
            this.tlpScanningStatus.Controls.Add(this.lblObjectScannedCount, 2, 2);
            this.tlpScanningStatus.Controls.Add(this.ptboxElapsedProgress, 0, 10);
            this.tlpScanningStatus.Controls.Add(this.lblScanTimeElapsed, 2, 10);
            this.tlpScanningStatus.Controls.Add(this.lblScanTimeElapsedText, 1, 10);
            this.tlpScanningStatus.Controls.Add(this.lblStatusHeader, 2, 0);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosOrganizedCount, 2, 8);
            this.tlpScanningStatus.Controls.Add(this.lblDetailsHeader, 0, 0);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosOrganizedText, 1, 8);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosImportedCount, 2, 6);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosImportedText, 1, 6);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosFoundText, 1, 4);
            this.tlpScanningStatus.Controls.Add(this.lblPhotosFoundCount, 2, 4);
            this.tlpScanningStatus.Controls.Add(this.panel3, 0, 1);
            this.tlpScanningStatus.Controls.Add(this.panel4, 0, 3);
            this.tlpScanningStatus.Controls.Add(this.panel5, 0, 5);
            this.tlpScanningStatus.Controls.Add(this.panel7, 0, 7);
            this.tlpScanningStatus.Controls.Add(this.panel8, 0, 9);
            this.tlpScanningStatus.Controls.Add(this.panel9, 0, 2);
            this.tlpScanningStatus.Controls.Add(this.panel10, 0, 4);
            this.tlpScanningStatus.Controls.Add(this.panel6, 0, 6);
            this.tlpScanningStatus.Controls.Add(this.panel11, 0, 8);
            this.tlpScanningStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpScanningStatus.Location = new System.Drawing.Point(1, 1);
            this.tlpScanningStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tlpScanningStatus.Name = "tlpScanningStatus";
            this.tlpScanningStatus.RowCount = 11;
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66666F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tlpScanningStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpScanningStatus.Size = new System.Drawing.Size(724, 188);
            this.tlpScanningStatus.TabIndex = 62;
            // 
            // lblObjectScannedText
            // 
            this.lblObjectScannedText.BackColor = System.Drawing.Color.Transparent;
            this.lblObjectScannedText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectScannedText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblObjectScannedText.ForeColor = System.Drawing.Color.Black;
            this.lblObjectScannedText.Location = new System.Drawing.Point(35, 31);
            this.lblObjectScannedText.Margin = new System.Windows.Forms.Padding(0);
            this.lblObjectScannedText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblObjectScannedText.Name = "lblObjectScannedText";
            this.lblObjectScannedText.Size = new System.Drawing.Size(171, 30);
            this.lblObjectScannedText.TabIndex = 47;
            this.lblObjectScannedText.Text = "Label";
            this.lblObjectScannedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectScannedCount
            // 
            this.lblObjectScannedCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblObjectScannedCount.AutoSize = true;
            this.lblObjectScannedCount.BackColor = System.Drawing.Color.White;
            this.lblObjectScannedCount.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblObjectScannedCount.ForeColor = System.Drawing.Color.Black;
            this.lblObjectScannedCount.Location = new System.Drawing.Point(206, 31);
            this.lblObjectScannedCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblObjectScannedCount.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblObjectScannedCount.Name = "lblObjectScannedCount";
            this.lblObjectScannedCount.Size = new System.Drawing.Size(15, 30);
            this.lblObjectScannedCount.TabIndex = 51;
            this.lblObjectScannedCount.Text = "2";
            this.lblObjectScannedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ptboxElapsedProgress
            // 
            this.ptboxElapsedProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.ptboxElapsedProgress.BackgroundImage = global::TalreLinUI.Properties.Resources.time_elapsed;
            this.ptboxElapsedProgress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ptboxElapsedProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptboxElapsedProgress.Location = new System.Drawing.Point(0, 155);
            this.ptboxElapsedProgress.Margin = new System.Windows.Forms.Padding(0);
            this.ptboxElapsedProgress.Name = "ptboxElapsedProgress";
            this.ptboxElapsedProgress.Size = new System.Drawing.Size(35, 33);
            this.ptboxElapsedProgress.TabIndex = 62;
            this.ptboxElapsedProgress.TabStop = false;
            // 
            // lblScanTimeElapsed
            // 
            this.lblScanTimeElapsed.AutoSize = true;
            this.lblScanTimeElapsed.BackColor = System.Drawing.Color.White;
            this.lblScanTimeElapsed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScanTimeElapsed.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblScanTimeElapsed.ForeColor = System.Drawing.Color.Black;
            this.lblScanTimeElapsed.Location = new System.Drawing.Point(206, 155);
            this.lblScanTimeElapsed.Margin = new System.Windows.Forms.Padding(0);
            this.lblScanTimeElapsed.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblScanTimeElapsed.Name = "lblScanTimeElapsed";
            this.lblScanTimeElapsed.Size = new System.Drawing.Size(518, 33);
            this.lblScanTimeElapsed.TabIndex = 53;
            this.lblScanTimeElapsed.Text = "elapsed_time";
            this.lblScanTimeElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblScanTimeElapsedText
            // 
            this.lblScanTimeElapsedText.AutoSize = true;
            this.lblScanTimeElapsedText.BackColor = System.Drawing.Color.White;
            this.lblScanTimeElapsedText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScanTimeElapsedText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblScanTimeElapsedText.ForeColor = System.Drawing.Color.Black;
            this.lblScanTimeElapsedText.Location = new System.Drawing.Point(35, 155);
            this.lblScanTimeElapsedText.Margin = new System.Windows.Forms.Padding(0);
            this.lblScanTimeElapsedText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblScanTimeElapsedText.Name = "lblScanTimeElapsedText";
            this.lblScanTimeElapsedText.Size = new System.Drawing.Size(171, 33);
            this.lblScanTimeElapsedText.TabIndex = 49;
            this.lblScanTimeElapsedText.Text = "Time Elapsed";
            this.lblScanTimeElapsedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatusHeader
            // 
            this.lblStatusHeader.AutoSize = true;
            this.lblStatusHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.lblStatusHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusHeader.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStatusHeader.Location = new System.Drawing.Point(206, 0);
            this.lblStatusHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatusHeader.Name = "lblStatusHeader";
            this.lblStatusHeader.Size = new System.Drawing.Size(518, 30);
            this.lblStatusHeader.TabIndex = 1;
            this.lblStatusHeader.Text = "Status";
            this.lblStatusHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosOrganizedCount
            // 
            this.lblPhotosOrganizedCount.AutoSize = true;
            this.lblPhotosOrganizedCount.BackColor = System.Drawing.Color.White;
            this.lblPhotosOrganizedCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhotosOrganizedCount.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosOrganizedCount.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosOrganizedCount.Location = new System.Drawing.Point(206, 124);
            this.lblPhotosOrganizedCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosOrganizedCount.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosOrganizedCount.Name = "lblPhotosOrganizedCount";
            this.lblPhotosOrganizedCount.Size = new System.Drawing.Size(518, 30);
            this.lblPhotosOrganizedCount.TabIndex = 58;
            this.lblPhotosOrganizedCount.Text = "organized";
            this.lblPhotosOrganizedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPhotosOrganizedCount.Click += new System.EventHandler(this.lblPhotosOrganizedCount_Click);
            // 
            // lblDetailsHeader
            // 
            this.lblDetailsHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.tlpScanningStatus.SetColumnSpan(this.lblDetailsHeader, 2);
            this.lblDetailsHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDetailsHeader.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDetailsHeader.Location = new System.Drawing.Point(0, 0);
            this.lblDetailsHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblDetailsHeader.Name = "lblDetailsHeader";
            this.lblDetailsHeader.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.lblDetailsHeader.Size = new System.Drawing.Size(206, 30);
            this.lblDetailsHeader.TabIndex = 0;
            this.lblDetailsHeader.Text = "Details";
            this.lblDetailsHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosOrganizedText
            // 
            this.lblPhotosOrganizedText.AutoSize = true;
            this.lblPhotosOrganizedText.BackColor = System.Drawing.Color.White;
            this.lblPhotosOrganizedText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhotosOrganizedText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosOrganizedText.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosOrganizedText.Location = new System.Drawing.Point(35, 124);
            this.lblPhotosOrganizedText.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosOrganizedText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosOrganizedText.Name = "lblPhotosOrganizedText";
            this.lblPhotosOrganizedText.Size = new System.Drawing.Size(171, 30);
            this.lblPhotosOrganizedText.TabIndex = 56;
            this.lblPhotosOrganizedText.Text = "Label";
            this.lblPhotosOrganizedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosImportedCount
            // 
            this.lblPhotosImportedCount.AutoSize = true;
            this.lblPhotosImportedCount.BackColor = System.Drawing.Color.White;
            this.lblPhotosImportedCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhotosImportedCount.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosImportedCount.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosImportedCount.Location = new System.Drawing.Point(206, 93);
            this.lblPhotosImportedCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosImportedCount.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosImportedCount.Name = "lblPhotosImportedCount";
            this.lblPhotosImportedCount.Size = new System.Drawing.Size(518, 30);
            this.lblPhotosImportedCount.TabIndex = 57;
            this.lblPhotosImportedCount.Text = "0";
            this.lblPhotosImportedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosImportedText
            // 
            this.lblPhotosImportedText.AutoSize = true;
            this.lblPhotosImportedText.BackColor = System.Drawing.Color.Transparent;
            this.lblPhotosImportedText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhotosImportedText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosImportedText.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosImportedText.Location = new System.Drawing.Point(35, 93);
            this.lblPhotosImportedText.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosImportedText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosImportedText.Name = "lblPhotosImportedText";
            this.lblPhotosImportedText.Size = new System.Drawing.Size(171, 30);
            this.lblPhotosImportedText.TabIndex = 55;
            this.lblPhotosImportedText.Text = "Photos_imported";
            this.lblPhotosImportedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosFoundText
            // 
            this.lblPhotosFoundText.BackColor = System.Drawing.Color.White;
            this.lblPhotosFoundText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPhotosFoundText.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosFoundText.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosFoundText.Location = new System.Drawing.Point(35, 62);
            this.lblPhotosFoundText.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosFoundText.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosFoundText.Name = "lblPhotosFoundText";
            this.lblPhotosFoundText.Size = new System.Drawing.Size(171, 30);
            this.lblPhotosFoundText.TabIndex = 48;
            this.lblPhotosFoundText.Text = "2";
            this.lblPhotosFoundText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPhotosFoundCount
            // 
            this.lblPhotosFoundCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPhotosFoundCount.AutoSize = true;
            this.lblPhotosFoundCount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.lblPhotosFoundCount.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhotosFoundCount.ForeColor = System.Drawing.Color.Black;
            this.lblPhotosFoundCount.Location = new System.Drawing.Point(206, 62);
            this.lblPhotosFoundCount.Margin = new System.Windows.Forms.Padding(0);
            this.lblPhotosFoundCount.MaximumSize = new System.Drawing.Size(704, 0);
            this.lblPhotosFoundCount.Name = "lblPhotosFoundCount";
            this.lblPhotosFoundCount.Size = new System.Drawing.Size(15, 30);
            this.lblPhotosFoundCount.TabIndex = 52;
            this.lblPhotosFoundCount.Text = "2";
            this.lblPhotosFoundCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tlpScanningStatus.SetColumnSpan(this.panel3, 3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 30);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(724, 1);
            this.panel3.TabIndex = 63;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tlpScanningStatus.SetColumnSpan(this.panel4, 3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 61);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(724, 1);
            this.panel4.TabIndex = 64;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tlpScanningStatus.SetColumnSpan(this.panel5, 3);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 92);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(724, 1);
            this.panel5.TabIndex = 65;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tlpScanningStatus.SetColumnSpan(this.panel7, 3);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 123);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(724, 1);
            this.panel7.TabIndex = 66;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tlpScanningStatus.SetColumnSpan(this.panel8, 3);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 154);
            this.panel8.Margin = new System.Windows.Forms.Padding(0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(724, 1);
            this.panel8.TabIndex = 68;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.elapsedImage);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 31);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(35, 30);
            this.panel9.TabIndex = 69;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.panel10.Controls.Add(this.pb_found);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 62);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(35, 30);
            this.panel10.TabIndex = 70;
            // 
            // elapsedImage
            // 
            this.elapsedImage.BackgroundImage = global::TalreLinUI.Properties.Resources.due;
            this.elapsedImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.elapsedImage.Location = new System.Drawing.Point(9, 5);
            this.elapsedImage.Margin = new System.Windows.Forms.Padding(0);
            this.elapsedImage.Name = "elapsedImage";
            this.elapsedImage.Size = new System.Drawing.Size(17, 17);
            this.elapsedImage.TabIndex = 3;
            this.elapsedImage.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.pb_process);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 93);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(35, 30);
            this.panel6.TabIndex = 71;
            // 
            // pb_found
            // 
            this.pb_found.BackgroundImage = global::TalreLinUI.Properties.Resources.due;
            this.pb_found.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_found.Location = new System.Drawing.Point(9, 5);
            this.pb_found.Margin = new System.Windows.Forms.Padding(0);
            this.pb_found.Name = "pb_found";
            this.pb_found.Size = new System.Drawing.Size(17, 17);
            this.pb_found.TabIndex = 4;
            this.pb_found.TabStop = false;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            this.panel11.Controls.Add(this.pb_organize);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 124);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(35, 30);
            this.panel11.TabIndex = 72;
            // 
            // pb_process
            // 
            this.pb_process.BackgroundImage = global::TalreLinUI.Properties.Resources.due;
            this.pb_process.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_process.Location = new System.Drawing.Point(9, 5);
            this.pb_process.Margin = new System.Windows.Forms.Padding(0);
            this.pb_process.Name = "pb_process";
            this.pb_process.Size = new System.Drawing.Size(17, 17);
            this.pb_process.TabIndex = 4;
            this.pb_process.TabStop = false;
            // 
            // pb_organize
            // 
            this.pb_organize.BackgroundImage = global::TalreLinUI.Properties.Resources.due;
            this.pb_organize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_organize.Location = new System.Drawing.Point(9, 5);
            this.pb_organize.Margin = new System.Windows.Forms.Padding(0);
            this.pb_organize.Name = "pb_organize";
            this.pb_organize.Size = new System.Drawing.Size(17, 17);
            this.pb_organize.TabIndex = 4;
            this.pb_organize.TabStop = false;
            // 
            // picbox_Organize
            // 
            this.picbox_Organize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picbox_Organize.Location = new System.Drawing.Point(628, 221);
            this.picbox_Organize.Name = "picbox_Organize";
            this.picbox_Organize.Size = new System.Drawing.Size(108, 80);
            this.picbox_Organize.TabIndex = 59;
            this.picbox_Organize.TabStop = false;
            this.picbox_Organize.Visible = false;
            // 
            // scanBar
            // 
            this.scanBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.scanBar.Image = global::TalreLinUI.Properties.Resources.PB;
            this.scanBar.Location = new System.Drawing.Point(0, 0);
            this.scanBar.Name = "scanBar";
            this.scanBar.Size = new System.Drawing.Size(750, 10);
            this.scanBar.TabIndex = 45;
            this.scanBar.TabStop = false;
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.hideToolStripMenuItem.Text = "Hide Completed";
            this.hideToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // replaceToolStripMenuItem
            // 
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            this.replaceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.replaceToolStripMenuItem.Text = "Replace";
            this.replaceToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctxStartImage
            // 
            this.ctxStartImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replaceToolStripMenuItem,
            this.toolStripSeparator1,
            this.hideToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItem1,
            this.forceToolStripMenuItem});
            this.ctxStartImage.Name = "ctxStartImage";
            this.ctxStartImage.ShowImageMargin = false;
            this.ctxStartImage.Size = new System.Drawing.Size(190, 126);
            this.ctxStartImage.Text = "Options";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.resetToolStripMenuItem.Text = "Reset to default";
            this.resetToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(186, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(189, 22);
            this.toolStripMenuItem1.Text = "Reload online images";
            this.toolStripMenuItem1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tButtonFlash
            // 
            this.tButtonFlash.Interval = 200;
            // 
            // lblObjectScanned
            // 
            this.lblObjectScanned.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(95)))));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(95)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.lblObjectScanned.DefaultCellStyle = dataGridViewCellStyle4;
            this.lblObjectScanned.HeaderText = "";
            this.lblObjectScanned.Image = global::TalreLinUI.Properties.Resources.delete;
            this.lblObjectScanned.MinimumWidth = 35;
            this.lblObjectScanned.Name = "lblObjectScanned";
            this.lblObjectScanned.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.lblObjectScanned.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.lblObjectScanned.ToolTipText = "Information";
            // 
            // ScanningInfoColumn
            // 
            this.ScanningInfoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ScanningInfoColumn.HeaderText = "Column1";
            this.ScanningInfoColumn.Name = "ScanningInfoColumn";
            this.ScanningInfoColumn.ReadOnly = true;
            this.ScanningInfoColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ScanningInfoTextImageColumn
            // 
            this.ScanningInfoTextImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(95)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(95)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            this.ScanningInfoTextImageColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.ScanningInfoTextImageColumn.HeaderText = "Column2";
            this.ScanningInfoTextImageColumn.Image = null;
            this.ScanningInfoTextImageColumn.Name = "ScanningInfoTextImageColumn";
            this.ScanningInfoTextImageColumn.ReadOnly = true;
            this.ScanningInfoTextImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ScanningInfoTextImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ucWizardAddingPhotos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ucWizardAddingPhotos";
            this.Size = new System.Drawing.Size(750, 316);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpDetails.ResumeLayout(false);
            this.tlpScanningStatus.ResumeLayout(false);
            this.tlpScanningStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptboxElapsedProgress)).EndInit();
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.elapsedImage)).EndInit();
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_found)).EndInit();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_process)).EndInit();
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_organize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Organize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scanBar)).EndInit();
            this.ctxStartImage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer Generated Code

        #region Control

        /// <summary>
        /// Container passed to ctxStartImage and tButtonFlash in InitializeComponent and disposed
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem forceToolStripMenuItem;
        private Panel splitContainer1;
        private ToolStripMenuItem resetToolStripMenuItem;
        private DataGridViewImageColumn lblObjectScanned;
        private ToolStripSeparator toolStripSeparator2;
        private DataGridViewTextBoxColumn ScanningInfoColumn;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolStripMenuItem toolStripMenuItem1;
        private OpenFileDialog openFileDialog1;
        private ContextMenuStrip ctxStartImage;
        private ToolStripMenuItem replaceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem hideToolStripMenuItem;
        private Timer tButtonFlash;
        private TextAndImageColumn ScanningInfoTextImageColumn;
        public Label lblCurrentlyScanningText;
        public Label lblCurrentPhoto;
        public PictureBox picbox_Organize;
        private Panel panel1;
        public PictureBox scanBar;
        private Panel grpDetails;
        /// <summary>
        /// Eleven rows alternate between content rows (0, 2, 4, 6, 8, 10) and one-pixel separator
        /// rows. Columns are a 35px icon, a 171px caption and a value column that takes the rest of
        /// the width.
        /// </summary>
        private TableLayoutPanel tlpScanningStatus;
        public Label lblObjectScannedText;
        public Label lblObjectScannedCount;
        private Label lblStatusHeader;
        public Label lblPhotosOrganizedCount;
        private Label lblDetailsHeader;
        public Label lblPhotosOrganizedText;
        public Label lblPhotosImportedCount;
        public Label lblPhotosImportedText;
        public Label lblPhotosFoundText;
        public Label lblPhotosFoundCount;
        /// <summary>
        /// These panels are the grey separator rows; each spans all three columns and uses the same
        /// colour as the border drawn in grpDetails_Paint.
        /// </summary>
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel7;
        private Panel panel8;
        private Panel panel9;
        /// <summary>
        /// Despite its name, this icon sits beside the objects-scanned row; the static time icon in
        /// row 10 is ptboxElapsedProgress.
        /// </summary>
        private PictureBox elapsedImage;
        private Panel panel10;
        private Panel panel6;
        public PictureBox pb_process;
        private Panel panel11;
        public PictureBox pb_organize;
        private PictureBox ptboxElapsedProgress;
        public Label lblScanTimeElapsed;
        public Label lblScanTimeElapsedText;
        public PictureBox pb_found;
        #endregion Control

    }
}
