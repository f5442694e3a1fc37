/*
 * Lets the user choose which organized destination folders to revert, then runs the revert on a
 * worker thread and reports progress and a summary in the same window. On load, FillRevertPathList
 * reads the organized-folders XML and adds one checkbox row per folder through addPathToDataGrid.
 * Each checkbox toggle keeps lstSelectedPaths and the XML IsRevertSelected flags in step. The
 * footer Next button follows revertView through three states: Normal starts threadJobRevert,
 * Reverting raises the shared pause flag, and Completed closes. The worker gathers revert records
 * from the database, checks free space per drive and calls OrganizePhotos.Revert, which reports
 * back through three event handlers here. Closing goes through btnCancel_Click, which waits for
 * the worker and then lets RevertDone reload the shared library lists and the options tree.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TalreLinUI;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Organize;
using PhotoOrganizerCore;
using QuareRel.Engine;
using TalreLinUI.PhotoOrganizerUI.Forms;
using Manina.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using QuareRel;
using photo.ClassDictionary;

namespace PhotoOrganizer.Forms
{
    public class frmRevert : Form
    {
        /// <summary>
        /// Template row cloned in frmRevert_Load from the designer's placeholder row before the
        /// grid is cleared; addPathToDataGrid clones it when the grid has no rows left to copy.
        /// </summary>
        private DataGridViewRow mDataGridViewRowSample;
        /// <summary>
        /// Paths whose checkbox is ticked, created in frmRevert_Load; threadJobRevert rewrites its
        /// entries in place before reverting.
        /// </summary>
        private List<string> lstSelectedPaths;
        /// <summary>
        /// Wizard state, Normal then Reverting then Completed; it picks the Next button text and
        /// action, and only Completed makes RevertDone do any work.
        /// </summary>
        private cClientEnum.eRevertView revertView;
        private UserControls.Wizard.ucWizardReverting ucWizardReverting1;
        private UserControls.Wizard.ucWizardOrganized ucWizardOrganized1;
        /// <summary>
        /// Revert records filled by the worker thread and passed by ref to OrganizePhotos.Revert;
        /// RevertDone releases it.
        /// </summary>
        private List<cRevertFileInfo> listRevert;
        /// <summary>
        /// Worker thread started by btnNext_Click; btnCancel_Click joins it before closing.
        /// </summary>
        private Thread tRevert;
        /// <summary>
        /// Stopwatch created by StartClock and read by t_Tick; the worker's finally block sets it
        /// back to null.
        /// </summary>
        private cStopWatch clock;
        /// <summary>
        /// Starts false and only StopClock sets it true; the elapsed-time timer stops itself on its
        /// next tick after that.
        /// </summary>
        private bool stopTime;
        /// <summary>
        /// Holds the argument of the last alternate-path request, which
        /// organize_evtRevertAlternatePath returns to the organizer.
        /// </summary>
        public stRevertAlternatePath oArgRevertAlternatePath;
        /// <summary>
        /// Grid-relative location of the last mouse press, used to place the context menu.
        /// </summary>
        private Point point_clicked = new Point();
        private int totalSeconds;
        private IContainer components;
        private Panel panel_outline;
        private Panel panel_titlebar;
        public cMultiResButton btn_close;
        private Label label_titlebar;
        public cMultiResButton btnMaximize;
        public cMultiResButton btn_minimized;
        private UserControls.Wizard.ucWizardFooter ucWizardFooter1;
        private TextAndImageColumn folderPath;
        private cLabel cLabel1;
        private Panel panel1;
        private CheckBox chk_RevertAlwaysAlternatePath;
        private Label label11;
        public Label lblRevertFolder;
        private Panel panel3display;
        private DataGridView dgv_sourcepath;
        private DataGridViewCheckBoxColumn chkTitleColumn;
        private TextAndImageColumn pathColumn;
        private ContextMenuStrip contextMenuStripSource;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem deselectAllToolStripMenuItem;
        private Label label12;

        /// <summary>
        /// InitializeComponent must run first because LoadLanguageStrings writes to the labels it
        /// creates.
        /// </summary>
        public frmRevert()
        {
            InitializeComponent();
            LoadLanguageStrings();
            point_clicked = new Point();
        }

        /// <summary>
        /// Replaces the designer's fixed English text and fonts with localized strings and the
        /// shared global fonts.
        /// </summary>
        private void LoadLanguageStrings()
        {
            lblRevertFolder.Text = cResourceManager.LoadString("strwhichPhotoRevert");
            lblRevertFolder.Font = cGlobal.gfntSegoeUI22;
            label12.Text = cResourceManager.LoadString("strDesktopPhotosPath");
            label12.Font = cGlobal.gfntSegoeUI12;
            chk_RevertAlwaysAlternatePath.Text = cResourceManager.LoadString("strRevertFilesToFolder");
            chk_RevertAlwaysAlternatePath.Font = cGlobal.gfntSegoeUI11;
        }

        /// <summary>
        /// Adds one checkbox row by cloning an existing row, or the saved sample row when the grid
        /// is empty, so the new row has the grid's two-column layout. Cell 0 holds the tick state
        /// and cell 1 the path. The row Tag keeps the path type, which the click handler reads
        /// back.
        /// </summary>
        public void addPathToDataGrid(bool isSelected, string pathSelected, cEnums.ePathType pathType)
        {
            DataGridViewRow row = null;
            try
            {
                row = (DataGridViewRow)(dgv_sourcepath.Rows.Count > 0 ? (DataGridViewRow)dgv_sourcepath.Rows[0].Clone() : (DataGridViewRow)mDataGridViewRowSample.Clone());
                row.Cells[0].Value = isSelected;
                row.Cells[1].Value = pathSelected;
                row.Tag = pathType;
                dgv_sourcepath.Rows.Add(row);

                // The icon goes on the last row, which is the one just added. Path types other
                // than these three get no image; FillRevertPathList only passes SourcePathFolder.
                if (pathType == cEnums.ePathType.IncludePath)
                    ((TextAndImageCell)dgv_sourcepath.Rows[dgv_sourcepath.Rows.Count - 1].Cells[1]).Image
                        = global::TalreLinUI.Properties.Resources.include_image_icon;
                else if (pathType == cEnums.ePathType.SourcePathFolder)
                    ((TextAndImageCell)dgv_sourcepath.Rows[dgv_sourcepath.Rows.Count - 1].Cells[1]).Image
                        = global::TalreLinUI.Properties.Resources.folder_path;
                else if (pathType == cEnums.ePathType.SourcePathImage)
                    ((TextAndImageCell)dgv_sourcepath.Rows[dgv_sourcepath.Rows.Count - 1].Cells[1]).Image
                        = global::TalreLinUI.Properties.Resources.media_browser;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addPathToDataGrid", ex);
            }
            finally
            {
                if (row != null)
                {
                    row.Dispose();
                    row = null;
                }
            }
        }


        /// <summary>
        /// Draws a 1-pixel light grey border around the grid panel; the panel's Padding of 1 keeps
        /// the docked grid from covering it.
        /// </summary>
        private void panelDrive_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, panel3display.ClientRectangle,
                Color.FromArgb(217, 217, 217), ButtonBorderStyle.Solid);
        }


        /// <summary>
        /// Selecting the clicked row matters because the Open Path menu item acts on
        /// SelectedRows[0]. MouseDown fires before this event, so point_clicked already holds the
        /// position where the menu should appear.
        /// </summary>
        private void dgv_sourcepath_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                dgv_sourcepath.Rows[e.RowIndex].Selected = true;
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    contextMenuStripSource.Show(this.dgv_sourcepath, point_clicked);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("dgv_sourcepath_CellMouseClick", ex);
            }
        }

        /// <summary>
        /// The form has no system border (FormBorderStyle.None), so this draws its blue outline
        /// inside the 1-pixel padding of the outer panel.
        /// </summary>
        private void panelMainPath_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, panel_outline.ClientRectangle,
                    Color.FromArgb(56, 177, 235), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Canceled out the operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // While a revert is running, closing raises abortRevert and marks the view
                // Completed so RevertDone below refreshes the library once the worker has
                // stopped. From the Normal view RevertDone does nothing.
                if (revertView == cClientEnum.eRevertView.Reverting)
                {
                    cGlobalSettings.abortRevert = true;
                    revertView = cClientEnum.eRevertView.Completed;
                }
                // Shows a wait message in the footer, because closing can take as long as the
                // worker needs to finish.
                ucWizardFooter1.DisplayPleaseWaitMsg(cResourceManager.LoadString("strPleaseWaitOneMoment"));

                // The join runs on a pool task rather than the UI thread, so the window keeps
                // painting while the worker stops. RevertDone runs after the join, so the library
                // reload never overlaps the revert.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    if (tRevert != null)
                    {
                        tRevert.Join();
                    }
                    RevertDone();
                    // Closing has to be marshalled back to the UI thread through the options form,
                    // because this delegate runs on a pool thread.
                    ControlExtensions.UIThread(AppForms.oOptions, delegate
                    {
                        AppForms.oOptions.BringToFront();
                        this.Close();
                    });
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("btnCancel_Click", ex);
            }
        }

        /// <summary>
        /// Refreshes the application's shared photo lists and the options tree after a revert has
        /// finished or been stopped. It does nothing in any view other than Completed.
        /// </summary>
        private void RevertDone()
        {
            if (revertView == cClientEnum.eRevertView.Completed)
            {
                List<KeyValuePair<string, int>> list = null;

                try
                {
                    // If the in-memory library was already empty, the tree is reset to All Images
                    // and both lookups are cleared without reading the database.
                    if (cGlobal.listImageFileInfo.Count <= 0)
                    {
                        // On the UI thread, as in the branch below: Mono waits without end when a
                        // window is hidden from another thread.
                        ControlExtensions.UIThread(AppForms.oOptions, delegate
                        {
                        AppForms.oOptions.oOptionsTree.SelectTreeNode((int)cEnums.eNodeText.AllImages);
                        AppForms.oOptions.oOptionsTree.InitLoad(false);

                        cGlobal.listImageFileInfo.Clear();
                        cGlobal.MediaFilePathToFileId.Clear();
                        this.Visible = false;

                        AppForms.oOptions.oFooter.ResetFooter();
                        });
                    }
                    else
                    {
                        // Both collections are cleared before the reload because
                        // LoadOrganizedToDictionary fills them through ref parameters.
                        cGlobal.MediaFilePathToFileId.Clear();
                        cGlobal.listImageFileInfo.Clear();
                        cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);

                        // The tree is rebuilt on the UI thread after the database load has
                        // finished on the calling thread.
                        ControlExtensions.UIThread(AppForms.oOptions, delegate
                        {
                            AppForms.oOptions.oOptionsTree.InitLoad(true);
                            AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                            AppForms.oOptions.oOptionsTree.CreateFolderNodes(true);
                            AppForms.oOptions.oOptionsTree.SelectTreeNode((int)cEnums.eNodeText.AllImages);
                            this.Visible = false;
                        });
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("RevertDone", ex);
                }
                finally
                {
                    // The worker's record list is released here, after the worker has been joined.
                    if (listRevert != null)
                    {
                        listRevert.Clear();
                        listRevert = null;
                    }

                    if (list != null)
                    {
                        list.Clear();
                        list = null;
                    }

                    // Runs in every case, including after a logged failure, so the options window
                    // ends up in front.
                    ControlExtensions.UIThread(AppForms.oOptions, delegate
                    {
                        AppForms.oOptions.BringToFront();
                    });
                }
            }
        }

        /// <summary>
        /// Load the revert window
        /// </summary>
        public void LoadRevertProgressWindow()
        {
            // Builds a new progress control each time and docks it over the folder list in panel1.
            // The worker calls this through the UI thread, which also lets StartClock create a
            // WinForms timer there.
            ucWizardReverting1 = new UserControls.Wizard.ucWizardReverting();
            ucWizardReverting1.listView1.Visible = false;
            panel1.Controls.Add(ucWizardReverting1);
            ucWizardReverting1.Dock = DockStyle.Fill;
            ucWizardReverting1.BringToFront();
            ucWizardReverting1.lblRevertingPhotos.Text = cResourceManager.LoadString("strRevertingPhotosToDesktop");
            // The label is passed so that every timer tick can write the elapsed time into it.
            StartClock(ref ucWizardReverting1.lblRevertTimeElapsed);
        }

        /// <summary>
        /// UCWizardOrganize, update values and display it
        /// </summary>
        public void LoadRevertCompleteWindow(int totalCount, int revertedCount, int failedCount)
        {
            // Lays the summary control over the progress control in panel1 and shows only the
            // reverted count.
            ucWizardOrganized1 = new UserControls.Wizard.ucWizardOrganized();
            panel1.Controls.Add(ucWizardOrganized1);
            ucWizardOrganized1.Dock = DockStyle.Fill;
            ucWizardOrganized1.BringToFront();
            ucWizardOrganized1.lblSummaryPoint2.Text = "Photos have been reverted";
            ucWizardOrganized1.lblSummaryCount2.Text = revertedCount.ToString();
            ucWizardOrganized1.lblMessage.Visible = false;
            ucWizardOrganized1.lblSummaryPoint4.Visible = false;
            ucWizardOrganized1.lblSummaryCount4.Visible = false;
            ucWizardOrganized1.picBoxRightBackup.Visible = false;
            // Switching to Completed turns Next into OK, which routes to btnCancel_Click, and lets
            // RevertDone reload the library when the window closes.
            revertView = cClientEnum.eRevertView.Completed;
            ChangeButtonText(revertView);
            ucWizardFooter1.btnViewRevertLog.Visible = true;
        }

        /// <summary>
        /// handles the event handler progress from organizephotos.cs. Updates the ui progress, 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void organize_evtRevertProgress(object sender, stRevertingProgress e)
        {
            // Raised from the worker thread during the revert, so all control updates are
            // marshalled to this form.
            ControlExtensions.UIThread(this, delegate
            {
                try
                {
                    // Maximum is set before Value, because a ProgressBar rejects a Value above its
                    // current Maximum. For example, TotalCount 200 and FileNumber 37 show the bar
                    // at 37 of 200.
                    ucWizardReverting1.progbar_organize.Maximum = e.TotalCount;
                    ucWizardReverting1.progbar_organize.Value = e.FileNumber;

                    // Loads a thumbnail of the file at sDestinationPath, sized to the picture box,
                    // using the rotation reported for that file.
                    Image image = ThumbnailExtractor.GetDesiredAssociatedImage(e.sDestinationPath, ucWizardReverting1.picbox_Organize.Size, UseEmbeddedThumbnails.Always, ThumbnailExtractor.GetRotation(e.sDestinationPath));
                    ucWizardReverting1.picbox_Organize.Image = image;

                    //set total organized count
                    ucWizardReverting1.lblPhotosOrganized.Text = e.TotalCount.ToString();
                    // The same FileNumber goes either to the reverted counter or to the deleted
                    // counter, with the matching status text, depending on IsDeletingPhotos.
                    if (!e.IsDeletingPhotos)
                    {
                        ucWizardReverting1.lblPhotosReverted.Text = e.FileNumber.ToString();
                        ucWizardReverting1.lblCurrentlyRevertingText.Text = ucWizardReverting1.currentlyReverting;
                    }
                    else
                    {
                        ucWizardReverting1.lblPhotoDeleted.Text = e.FileNumber.ToString();
                        ucWizardReverting1.lblCurrentlyRevertingText.Text = ucWizardReverting1.currentlyRemoving;
                    }

                    ucWizardReverting1.lblCurrentRevertPhoto.Text = e.sDestinationPath;
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("organize_evtRevertProgress", ex);
                }
            });
        }

        /// <summary>
        /// Called when the organizer raises evtRevertAlternatePath. It shows a browse dialog, owned
        /// by the options form, whose message names e.sSourceDrive.
        /// </summary>
        public stRevertAlternatePath organize_evtRevertAlternatePath(object sender, stRevertAlternatePath e)
        {
            frmPORevertBrowse frmPORevertBrowse = new frmPORevertBrowse();
            frmPORevertBrowse.Owner = AppForms.oOptions;
            frmPORevertBrowse.StartPosition = FormStartPosition.CenterScreen;
            frmPORevertBrowse.lblMessage.Text = String.Format(cResourceManager.LoadString("strNoOtherDrivePathToLookForRevert"), e.sSourceDrive);
            if (oArgRevertAlternatePath == null)
            {
                oArgRevertAlternatePath = new stRevertAlternatePath();
            }
            // The stored argument becomes e itself, and the same object is handed to the dialog;
            // that object is what the method returns.
            oArgRevertAlternatePath = e;
            frmPORevertBrowse.oRevertAlternatePath = e;
            // The dialog is shown through the UI thread of this form's instance on the options
            // form, because the event arrives on the worker thread.
            ControlExtensions.UIThread(AppForms.oOptions.ofrmRevert, delegate
            {
                try
                {
                    frmPORevertBrowse.ShowDialog(AppForms.oOptions);
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("organize_evtRevertAlternatePath", ex);
                }
            });
            return oArgRevertAlternatePath;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // One button serves three roles, picked by the current wizard state.
            switch (revertView)
            {
                case cClientEnum.eRevertView.Normal:
                    // Before starting, at least one ticked folder must still exist on disk.
                    bool pathExists = false;
                    foreach (string path in lstSelectedPaths)
                    {
                        if (Directory.Exists(path))
                        {
                            pathExists = true;
                            break;
                        }
                    }
                    // If none exist, the user sees a singular or plural message, the grid and
                    // selection are reloaded from the XML, and the options tree is rebuilt.
                    if (!pathExists)
                    {
                        try
                        {
                            MessageBoxEx.Show((IWin32Window)null, lstSelectedPaths.Count == 1 ? cResourceManager.LoadString("strRevertFolderNotFound") : cResourceManager.LoadString("strRevertFoldersNotFound"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("btnNext_Click", ex);
                        }
                        dgv_sourcepath.Rows.Clear();
                        lstSelectedPaths.Clear();
                        FillRevertPathList();
                        ControlExtensions.UIThread(AppForms.oOptions.oOptionsTree, delegate
                        {
                            try
                            {
                                AppForms.oOptions.Show();
                                AppForms.oOptions.oOptionsTree.InitLoad(true);
                                AppForms.oOptions.oOptionsTree.SelectTreeNode((int)cEnums.eNodeText.AllImages);
                                AppForms.oOptions.oOptionsTree.CreateFolderNodes(true);
                                AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                                Application.DoEvents();
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException("btnNext_Click", ex);
                            }
                        });
                        break;
                    }
                    // The revert runs on its own named thread. The reference is kept in tRevert so
                    // that closing can wait for it.
                    Thread t = new Thread(new ThreadStart(threadJobRevert));
                    t.Name = "Revert";
                    t.Start();
                    tRevert = t;
                    // The state changes only after the thread has started, which turns the button
                    // into Pause.
                    revertView = cClientEnum.eRevertView.Reverting;
                    ChangeButtonText(revertView);
                    break;
                case cClientEnum.eRevertView.Reverting:
                    // While reverting, Next only raises the shared pause flag;
                    // organize_evtPauseReverting clears it again.
                    cGlobalSettings.pauseRevert = true;
                    break;
                case cClientEnum.eRevertView.Completed:
                    // After completion, OK takes the same path as closing the window.
                    btnCancel_Click(sender, e);
                    break;
            }
        }

        private void frmRevert_Load(object sender, EventArgs e)
        {
            try
            {
                ucWizardFooter1.btnBack.Visible = false;

                lstSelectedPaths = new List<string>();
                // The template is cloned here because the grid still holds its placeholder
                // new-row; it disappears once AllowUserToAddRows is turned off and the rows are
                // cleared below.
                mDataGridViewRowSample = (DataGridViewRow)dgv_sourcepath.Rows[0].Clone();
                // Next is wired in code here because the footer is a separate user control whose
                // button the designer does not reach.
                ucWizardFooter1.btnNext.Click += new System.EventHandler(this.btnNext_Click);


                dgv_sourcepath.AllowUserToAddRows = false;
                dgv_sourcepath.Rows.Clear();
                // Every load starts in the Normal state with an empty selection, then rebuilds
                // both from the XML.
                revertView = cClientEnum.eRevertView.Normal;

                ucWizardFooter1.btnSkip.Visible = false;
                ucWizardFooter1.chk_AlwaysBackup.Visible = false;
                ucWizardFooter1.lblFooterMessage.Visible = false;
                ucWizardFooter1.btnViewRevertLog.Visible = false;
                ucWizardFooter1.btnViewOrganizeLog.Visible = false;

                FillRevertPathList();
                ChangeButtonText(revertView);

                // Next is green and enabled only when at least one folder is ticked, and grey and
                // disabled otherwise.
                if (lstSelectedPaths.Count > 0)
                {
                    ucWizardFooter1.btnNext.Enabled = true;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(89, 155, 80);
                }
                else
                {
                    ucWizardFooter1.btnNext.Enabled = false;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(109, 109, 109);
                }

            }
            catch (Exception exr)
            {
                cGlobalSettings.oLogger.WriteLogException("AutoAppSettings_Load", exr);
            }
        }

        /// <summary>
        /// Reads the organized-folders XML and adds a row for each destination folder that exists
        /// on disk and for which GetSubFoldersWithImages returns a list. The tick state comes from
        /// IsRevertSelected, and ticked folders are also added to lstSelectedPaths. The method does
        /// not clear the grid or the list itself, so callers clear them first to avoid duplicates.
        /// </summary>
        private void FillRevertPathList()
        {
            List<string> listString = null;
            try
            {
                OrganizedFolders folders = new OrganizedFolders();
                csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref folders);

                if (folders != null)
                {
                    foreach (DestinationPaths destinationPaths in folders.DestinationPaths)
                    {
                        listString = AppForms.oOptions.oOptionsTree.GetSubFoldersWithImages(destinationPaths);
                        if (Directory.Exists(destinationPaths.DestinationPath) && listString != null)
                        {
                            addPathToDataGrid(destinationPaths.IsRevertSelected,
                                             destinationPaths.DestinationPath, cEnums.ePathType.SourcePathFolder);
                            if (destinationPaths.IsRevertSelected)
                            {
                                lstSelectedPaths.Add(destinationPaths.DestinationPath);
                            }
                        }
                    }
                }

                // Sets the Next button from the resulting selection, the same way as
                // frmRevert_Load and the click handler.
                if (lstSelectedPaths.Count > 0)
                {
                    ucWizardFooter1.btnNext.Enabled = true;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(89, 155, 80);
                }
                else
                {
                    ucWizardFooter1.btnNext.Enabled = false;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(109, 109, 109);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FillRevertPathList", ex);
            }
            finally
            {
                // Only the list returned for the last folder is still referenced here.
                if (listString != null)
                {
                    listString.Clear();
                }

                listString = null;
            }
        }

        /// <summary>
        /// The parameter shadows the field, so the caller decides which label is shown: revert,
        /// Pause or OK.
        /// </summary>
        private void ChangeButtonText(cClientEnum.eRevertView revertView)
        {
            switch (revertView)
            {
                case cClientEnum.eRevertView.Normal:
                    ucWizardFooter1.btnNext.Text = cResourceManager.LoadString("strRevertToDesktop");
                    break;
                case cClientEnum.eRevertView.Reverting:
                    ucWizardFooter1.btnNext.Text = cResourceManager.LoadString("strPause");
                    break;
                case cClientEnum.eRevertView.Completed:
                    ucWizardFooter1.btnNext.Text = cResourceManager.LoadString("strOK");
                    break;
            }
        }

        /// <summary>
        /// Worker body: collect records, check disk space, revert, store the summary and history,
        /// then show the completion view. UI work always goes through ControlExtensions.UIThread.
        /// finalstatus starts as RevertWasCanceled until Revert writes it.
        /// </summary>
        private void threadJobRevert()
        {
            int photosRevertedCount = 0;
            int revertStatsId = 0;
            int revertFailedCount = 0;
            int sessionChanges = 0;
            cClientEnum.REVERT_FINAL_STATUS finalstatus = cClientEnum.REVERT_FINAL_STATUS.RevertWasCanceled;
            Dictionary<string, long> listDriveSpaceRequired = null;
            try
            {
                // The progress view and its timer are created on the UI thread before any progress
                // event can arrive.
                ControlExtensions.UIThread(AppForms.oOptions, delegate
                {
                    try
                    {
                        LoadRevertProgressWindow();
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("threadJobRevert.UIThread", ex);
                    }
                });

                listRevert = new List<cRevertFileInfo>();
                OrganizePhotos organize = new OrganizePhotos();
                // All three organizer callbacks are handled by this form and arrive on this worker
                // thread.
                organize.evtRevertProgress += new delRevertProgress(organize_evtRevertProgress);
                organize.evtRevertAlternatePath += new delRevertAlternatePath(organize_evtRevertAlternatePath);
                organize.evtPauseReverting += new delPauseReverting(organize_evtPauseReverting);

                // Each selected path is passed through PathEx.RemoveStringIfEndsWith with
                // PhotoOrganizerFolder and stored back in the list. The database queries below,
                // the Revert call and any later use of the list then see the adjusted paths.
                for (int i = 0; i < lstSelectedPaths.Count; i++)
                {
                    lstSelectedPaths[i] = PathEx.RemoveStringIfEndsWith(lstSelectedPaths[i], cGlobal.PhotoOrganizerFolder);
                }
                foreach (String path in lstSelectedPaths)
                {
                    // Collects the revert records for every selected path into one list.
                    listRevert.AddRange(cGlobalSettings.sqliteLogger.GetRevertDataFromDB(path));
                }
                // Totals file sizes per source drive root, using lower-cased keys matched
                // case-insensitively. For example, records of 100 bytes on C:\a, 50 bytes on c:\b
                // and 20 bytes on D:\x give {"c:\": 150, "d:\": 20}. All is used only to walk the
                // list; the lambda returns true, so every record is visited.
                listDriveSpaceRequired = new Dictionary<string, long>();
                listRevert.All(p =>
                {
                    if (listDriveSpaceRequired.Count(x => string.Compare(x.Key, Path.GetPathRoot(p.SourceLocation), true) == 0) == 0)
                    {
                        listDriveSpaceRequired.Add(Path.GetPathRoot(p.SourceLocation).ToLower(), p.FileSize);
                    }
                    else
                    {
                        listDriveSpaceRequired[Path.GetPathRoot(p.SourceLocation).ToLower()] = listDriveSpaceRequired[Path.GetPathRoot(p.SourceLocation).ToLower()] + p.FileSize;
                    }
                    return true;
                });

                // DriveInfo.Name is lower-cased the same way, so "C:\" matches the key "c:\". Only
                // ready drives that appear in the totals are checked.
                DriveInfo[] drivesinfo = DriveInfo.GetDrives();
                for (int i = 0; i < drivesinfo.Length; i++)
                {
                    DriveInfo driveInfo = drivesinfo[i];
                    if (driveInfo.IsReady && listDriveSpaceRequired.ContainsKey(driveInfo.Name.ToLower()))
                    {
                        if (driveInfo.TotalFreeSpace < listDriveSpaceRequired[driveInfo.Name.ToLower()])
                        {
                            // If one drive lacks space, the user sees the needed and free sizes,
                            // the clock stops and the window closes. The return skips the revert
                            // and both database writes, while the finally block still runs.
                            ControlExtensions.UIThread(this, delegate
                            {
                                try
                                {
                                    MessageBoxEx.Show((IWin32Window)null, String.Format(cResourceManager.LoadString("strRevertNoEnoughSpace"), driveInfo.Name, QuareRel.JSONHelper.ToFileSize(listDriveSpaceRequired[driveInfo.Name.ToLower()]), QuareRel.JSONHelper.ToFileSize(driveInfo.TotalFreeSpace)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                catch (Exception ex)
                                {
                                    cGlobalSettings.oLogger.WriteLogException("threadJobRevert", ex);
                                }
                                StopClock();
                                Close();
                            });
                            return;
                        }
                    }
                }

                // Counts, final status and session changes come back through ref parameters. The
                // shared library list is passed both by value and by ref.
                organize.Revert(lstSelectedPaths, ref listRevert, cGlobal.oOrganizeSettings, cGlobal.listImageFileInfo, ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId,
                    ref photosRevertedCount, ref revertFailedCount, ref finalstatus, ref sessionChanges);

                // A DiskFull result shows a message, and the delegate then overwrites finalstatus
                // with RevertWasSuccessful.
                ControlExtensions.UIThread(this, delegate
                 {
                     if (finalstatus == cClientEnum.REVERT_FINAL_STATUS.DiskFull)
                     {
                         MessageBoxEx.Show(this, cResourceManager.LoadString("strRevertFileCopyDiskFull"), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                         finalstatus = cClientEnum.REVERT_FINAL_STATUS.RevertWasSuccessful;
                     }
                 });

                // The clock is stopped before the summary insert, which reads both clock.StartAt
                // and clock.EndAt.
                StopClock();

                // The id returned by the summary insert is passed with every history record
                // written below.
                revertStatsId = organize.InsertRevertSummaryToDB(clock.StartAt, clock.EndAt, listRevert.Count, photosRevertedCount, revertFailedCount, (int)finalstatus, sessionChanges);

                organize.InsertRevertHistoryToDB(listRevert, revertStatsId);
                // Albums are cleared and reloaded only when some files failed and an album list
                // exists.
                if (cGlobal.listAlbums != null && revertFailedCount > 0)
                {
                    cGlobal.listAlbums.Clear();
                    AppForms.oOptions.LoadAllAlbums();
                }

                ControlExtensions.UIThread(AppForms.oOptions, delegate
                {
                    try
                    {
                        // The completion view is reached through the form instance held by the
                        // options form, and a failed count of 0 is passed.
                        AppForms.oOptions.ofrmRevert.LoadRevertCompleteWindow(listRevert.Count, photosRevertedCount, 0);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("LoadRevertCompleteWindow", ex);
                    }
                });
            }
            catch (Exception exr)
            {
                cGlobalSettings.oLogger.WriteLogException("threadJobRevert", exr);
            }
            finally
            {
                // The stopwatch reference is dropped however the job ended, including the early
                // disk-space return.
                clock = null;
                if (listDriveSpaceRequired != null)
                {
                    listDriveSpaceRequired.Clear();
                }
                listDriveSpaceRequired = null;
            }
        }

        #region StopWatch

        /// <summary>
        /// Starts a stopwatch and a one-second WinForms timer. The timer keeps the target label in
        /// its Tag, so t_Tick needs no field for it. It must be created on the UI thread for its
        /// ticks to fire.
        /// </summary>
        private void StartClock(ref Label l)
        {
            try
            {
                clock = new cStopWatch();
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                clock.Start();
                t.Interval = 1000;
                t.Enabled = true;
                t.Tag = l;
                t.Tick += new EventHandler(t_Tick);
                t.Start();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("StartClock", ex);
            }
        }

        /// <summary>
        /// On each tick it either writes the stopwatch's elapsed text into the tagged label or,
        /// once stopTime is set, stops the timer that raised it.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            try
            {
                if (stopTime)
                {
                    ((System.Windows.Forms.Timer)sender).Stop();
                }
                else
                {
                    ((Label)((System.Windows.Forms.Timer)sender).Tag).Text = clock.GetTimeSpanEx();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("t_Tick", ex);
            }
        }

        /// <summary>
        /// Can be called from the worker thread and from the UI thread. Setting stopTime lets the
        /// timer stop itself on its next tick. If clock is null, the exception from Stop is logged.
        /// </summary>
        internal void StopClock()
        {
            try
            {
                totalSeconds = 0;
                stopTime = true;
                clock.Stop();
            }
            catch (Exception exr)
            {
                cGlobalSettings.oLogger.WriteLogException("StopClock", exr);
            }
        }

        #endregion

        private void frmRevert_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void dgv_sourcepath_MouseDown(object sender, MouseEventArgs e)
        {
            // Stored for dgv_sourcepath_CellMouseClick, which fires after this and opens the menu
            // at this point.
            point_clicked = e.Location;
        }

        /// <summary>
        /// Opens Explorer with the selected row's file or folder highlighted. Quotes are stripped
        /// from the path before it is wrapped in quotes, so the argument stays one token. For
        /// example, C:\Pics becomes /select, "C:\Pics". Nothing happens if the path no longer
        /// exists.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo Info = null;
            try
            {
                int row = dgv_sourcepath.SelectedRows[0].Index;
                string fileOrFolder = dgv_sourcepath.Rows[row].Cells[1].Value.ToString();
                if (File.Exists(fileOrFolder) || Directory.Exists(fileOrFolder))
                {
                    string argsForFileManager = @"/select, """ + fileOrFolder.Replace("\"", "") + @"""";
                    Info = new System.Diagnostics.ProcessStartInfo(@"Explorer", argsForFileManager);
                    System.Diagnostics.Process.Start(Info);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("toolStripMenuItem3_Click", ex);
            }
            finally
            {
                if (Info != null)
                    Info = null;
            }
        }

        private void chk_RevertAlwaysAlternatePath_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles a folder's tick and keeps lstSelectedPaths and the saved IsRevertSelected flag
        /// in step with it. The select-all helper calls this method directly.
        /// </summary>
        private void dgv_sourcepath_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = null;
            try
            {
                DataGridView dataGridViewInner = (DataGridView)sender;
                row = dataGridViewInner.Rows[e.RowIndex];
                string pathSelected = row.Cells[1].Value.ToString();

                if (row == null)
                    return;
                cEnums.ePathType pathtype = cEnums.ePathType.None;

                // The Tag is read only when it holds a path type; otherwise the type stays None.
                if (row.Tag is cEnums.ePathType)
                {
                    pathtype = (cEnums.ePathType)row.Tag;
                }

                // Only the checkbox column acts, because its designer HeaderText equals the enum
                // name it is compared with; clicks on the path text skip to the button update.
                if (dataGridViewInner.Columns[e.ColumnIndex].HeaderText == cEnums.eDataGridViewFileFolderColumnNames.chkTitleColumn.ToString())
                {
                    // This reads the committed cell Value, which is the state before this click;
                    // the handler writes the flipped value itself below.
                    bool isSelected = (bool)row.Cells[e.ColumnIndex].Value;
                    OrganizedFolders organizedFolders = new OrganizedFolders();
                    // The XML is reread on every toggle and saved after the one change, so the
                    // file always holds the latest ticks.
                    csXmlOperations.GetOrganizedFoldersfromXML(cGlobalSettings.xmlOrganizedFoldersFile, ref organizedFolders);

                    if (row != null)
                    {

                        if (!isSelected)
                        {
                            lstSelectedPaths.Add(row.Cells[1].Value.ToString());

                            organizedFolders.DestinationPaths.Where<DestinationPaths>(p => p.DestinationPath == row.Cells[1].Value.ToString()).FirstOrDefault().IsRevertSelected = true;
                            csXmlOperations.SaveOrganizedFoldersToXML(organizedFolders, cGlobalSettings.xmlOrganizedFoldersFile);
                        }
                        else
                        {
                            // Unticking removes the path and clears its saved flag only when the
                            // path is in the list.
                            if (lstSelectedPaths.Where<string>(x => x.Equals(row.Cells[1].Value.ToString())).Count() > 0)
                            {
                                lstSelectedPaths.Remove(row.Cells[1].Value.ToString());
                                organizedFolders.DestinationPaths.Where<DestinationPaths>(p => p.DestinationPath == row.Cells[1].Value.ToString()).FirstOrDefault().IsRevertSelected = false;
                                csXmlOperations.SaveOrganizedFoldersToXML(organizedFolders, cGlobalSettings.xmlOrganizedFoldersFile);
                            }

                        }

                        // Writes the new tick state only after the list and the XML have been
                        // updated.
                        row.Cells[e.ColumnIndex].Value = !isSelected;

                    }
                }

                // The Next button is refreshed after every click, including clicks outside the
                // checkbox column.
                if (lstSelectedPaths.Count > 0)
                {
                    ucWizardFooter1.btnNext.Enabled = true;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(89, 155, 80);
                }
                else
                {
                    ucWizardFooter1.btnNext.Enabled = false;
                    ucWizardFooter1.btnNext.BackColor = Color.FromArgb(109, 109, 109);
                }
            }
            catch (Exception exr)
            {
                cGlobalSettings.oLogger.WriteLogException("dgv_sourcepath_CellContentClick", exr);
            }
        }

        private void dgv_sourcepath_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            // Forwards to the click handler, so a double click toggles the box through the same
            // path and updates the list and the XML too.
            dgv_sourcepath_CellContentClick_1(sender, e);
        }


        #region Select / Deselect all checkboxes in grid

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            userResponse_CheckOrDeselect_checkboxes(true);
        }

        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            userResponse_CheckOrDeselect_checkboxes(false);
        }

        /// <summary>
        /// Brings every row to the wanted state by simulating a checkbox click on each row whose
        /// displayed tick differs. Each such row therefore also updates lstSelectedPaths and the
        /// XML. For example, rows ticked [yes, no, no] with selectAll true get only the second and
        /// third rows toggled.
        /// </summary>
        private void userResponse_CheckOrDeselect_checkboxes(bool selectAll)
        {
            try
            {
                ControlExtensions.UIThread(this, delegate
                {
                    foreach (DataGridViewRow row in dgv_sourcepath.Rows)
                    {
                        if ((bool)(row.Cells[0].EditedFormattedValue) != selectAll)
                        {
                            DataGridViewCellEventArgs cellevent = new DataGridViewCellEventArgs(0, row.Index);
                            this.dgv_sourcepath_CellContentClick_1(this.dgv_sourcepath, cellevent);
                        }
                    }
                    // The grid is redrawn after the loop so that edited and committed tick values
                    // display alike.
                    dgv_sourcepath.RefreshEdit();
                    dgv_sourcepath.Refresh();
                });
            }
            catch (Exception exr)
            {
                cGlobalSettings.oLogger.WriteLogException("userResponse_CheckOrDeselect_checkboxes", exr);
            }
        }
        #endregion

        /// <summary>
        /// Raised by the organizer after the pause flag is set; the user's OK sets the shared abort
        /// flag.
        /// </summary>
        private void organize_evtPauseReverting(object sender, EventArgs e)
        {
            ControlExtensions.UIThread(this, delegate
             {
                 try
                 {
                     if (MessageBoxEx.Show(this, cResourceManager.LoadString("strPauseRevertMessage"), cGlobal.GetProductName(), MessageBoxButtons.OKCancel,
                                         MessageBoxIcon.Information) == DialogResult.OK)
                     {
                         cGlobalSettings.abortRevert = true;
                     }
                 }
                 catch (Exception ex)
                 {
                     cGlobalSettings.oLogger.WriteLogException("organize_evtPauseReverting", ex);
                 }
             });

            // The pause flag is cleared whether or not the user chose to abort.
            cGlobalSettings.pauseRevert = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the borderless 752×540 window: title bar, footer and a two-column
        /// grid of a checkbox and a path with icon. It wires the close button to btnCancel_Click,
        /// and the grid, mouse and context menu items to the handlers above. The checkbox column's
        /// HeaderText is the string dgv_sourcepath_CellContentClick_1 compares against.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRevert));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            this.panel_outline = new Panel();
            this.panel1 = new Panel();
            this.label12 = new Label();
            this.chk_RevertAlwaysAlternatePath = new CheckBox();
            this.label11 = new Label();
            this.lblRevertFolder = new Label();
            this.panel3display = new Panel();
            this.dgv_sourcepath = new DataGridView();
            this.chkTitleColumn = new DataGridViewCheckBoxColumn();
            this.pathColumn = new TextAndImageColumn();
            this.panel_titlebar = new Panel();
            this.cLabel1 = new cLabel();
            this.btn_close = new cMultiResButton();
            this.label_titlebar = new Label();
            this.btnMaximize = new cMultiResButton();
            this.btn_minimized = new cMultiResButton();
            this.ucWizardFooter1 = new UserControls.Wizard.ucWizardFooter();
            this.folderPath = new TextAndImageColumn();
            this.contextMenuStripSource = new ContextMenuStrip(this.components);
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.deselectAllToolStripMenuItem = new ToolStripMenuItem();
            this.panel_outline.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3display.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_sourcepath)).BeginInit();
            this.panel_titlebar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).BeginInit();
            this.contextMenuStripSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_outline
            // 
            this.panel_outline.Controls.Add(this.panel1);
            this.panel_outline.Controls.Add(this.panel_titlebar);
            this.panel_outline.Controls.Add(this.ucWizardFooter1);
            this.panel_outline.Dock = DockStyle.Fill;
            this.panel_outline.Location = new Point(0, 0);
            this.panel_outline.Name = "panel_outline";
            this.panel_outline.Padding = new Padding(1);
            this.panel_outline.Size = new Size(752, 540);
            this.panel_outline.TabIndex = 0;
            this.panel_outline.Paint += new PaintEventHandler(this.panelMainPath_Paint);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.chk_RevertAlwaysAlternatePath);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.lblRevertFolder);
            this.panel1.Controls.Add(this.panel3display);
            this.panel1.Location = new Point(1, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(750, 442);
            this.panel1.TabIndex = 50;
            // 
            // label12
            // 
            this.label12.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label12.Location = new Point(17, 60);
            this.label12.Name = "label12";
            this.label12.Size = new Size(700, 37);
            this.label12.TabIndex = 53;
            this.label12.Text = resources.GetString("label12.Text");
            // 
            // chk_RevertAlwaysAlternatePath
            // 
            this.chk_RevertAlwaysAlternatePath.AutoSize = true;
            this.chk_RevertAlwaysAlternatePath.Location = new Point(25, 391);
            this.chk_RevertAlwaysAlternatePath.Name = "chk_RevertAlwaysAlternatePath";
            this.chk_RevertAlwaysAlternatePath.Size = new Size(227, 17);
            this.chk_RevertAlwaysAlternatePath.TabIndex = 52;
            this.chk_RevertAlwaysAlternatePath.Text = "Always revert files to an alternate folder";
            this.chk_RevertAlwaysAlternatePath.UseVisualStyleBackColor = true;
            this.chk_RevertAlwaysAlternatePath.Visible = false;
            this.chk_RevertAlwaysAlternatePath.CheckedChanged += new EventHandler(this.chk_RevertAlwaysAlternatePath_CheckedChanged);
            // 
            // label11
            // 
            this.label11.BackColor = Color.FromArgb(195, 195, 195);
            this.label11.Location = new Point(20, 48);
            this.label11.MinimumSize = new Size(0, 1);
            this.label11.Name = "label11";
            this.label11.Size = new Size(727, 1);
            this.label11.TabIndex = 51;
            // 
            // lblRevertFolder
            // 
            this.lblRevertFolder.AutoSize = true;
            this.lblRevertFolder.Font = new Font("Segoe UI", 22F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblRevertFolder.ForeColor = Color.Black;
            this.lblRevertFolder.Location = new Point(13, 11);
            this.lblRevertFolder.Name = "lblRevertFolder";
            this.lblRevertFolder.Size = new Size(250, 30);
            this.lblRevertFolder.TabIndex = 50;
            this.lblRevertFolder.Text = "Revert photos";
            this.lblRevertFolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel3display
            // 
            this.panel3display.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel3display.AutoSize = true;
            this.panel3display.Controls.Add(this.dgv_sourcepath);
            this.panel3display.Location = new Point(20, 102);
            this.panel3display.Name = "panel3display";
            this.panel3display.Padding = new Padding(1);
            this.panel3display.Size = new Size(667, 312);
            this.panel3display.TabIndex = 49;
            this.panel3display.Paint += new PaintEventHandler(this.panelDrive_Paint);
            // 
            // dgv_sourcepath
            // 
            this.dgv_sourcepath.AllowDrop = true;
            this.dgv_sourcepath.AllowUserToDeleteRows = false;
            this.dgv_sourcepath.AllowUserToResizeColumns = false;
            this.dgv_sourcepath.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dgv_sourcepath.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_sourcepath.BackgroundColor = Color.White;
            this.dgv_sourcepath.BorderStyle = BorderStyle.None;
            this.dgv_sourcepath.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgv_sourcepath.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(37, 37, 37);
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(37, 37, 37);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgv_sourcepath.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_sourcepath.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_sourcepath.ColumnHeadersVisible = false;
            this.dgv_sourcepath.Columns.AddRange(new DataGridViewColumn[] {
            this.chkTitleColumn,
            this.pathColumn});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = Color.White;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dgv_sourcepath.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_sourcepath.Dock = DockStyle.Fill;
            this.dgv_sourcepath.Location = new Point(1, 1);
            this.dgv_sourcepath.MultiSelect = false;
            this.dgv_sourcepath.Name = "dgv_sourcepath";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgv_sourcepath.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_sourcepath.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = Color.White;
            dataGridViewCellStyle5.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = Color.White;
            dataGridViewCellStyle5.SelectionForeColor = Color.Black;
            this.dgv_sourcepath.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgv_sourcepath.ScrollBars = ScrollBars.Vertical;
            this.dgv_sourcepath.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_sourcepath.Size = new Size(665, 310);
            this.dgv_sourcepath.TabIndex = 14;
            this.dgv_sourcepath.CellContentClick += new DataGridViewCellEventHandler(this.dgv_sourcepath_CellContentClick_1);
            this.dgv_sourcepath.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dgv_sourcepath_CellDoubleClick_1);
            this.dgv_sourcepath.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgv_sourcepath_CellMouseClick);
            this.dgv_sourcepath.MouseDown += new MouseEventHandler(this.dgv_sourcepath_MouseDown);
            // 
            // chkTitleColumn
            // 
            this.chkTitleColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle6.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle6.ForeColor = Color.White;
            dataGridViewCellStyle6.NullValue = false;
            dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle6.SelectionForeColor = Color.White;
            this.chkTitleColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.chkTitleColumn.HeaderText = "chkTitleColumn";
            this.chkTitleColumn.MinimumWidth = 35;
            this.chkTitleColumn.Name = "chkTitleColumn";
            this.chkTitleColumn.Resizable = DataGridViewTriState.False;
            this.chkTitleColumn.Width = 35;
            // 
            // pathColumn
            // 
            this.pathColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.pathColumn.HeaderText = "Path";
            this.pathColumn.Image = null;
            this.pathColumn.Name = "pathColumn";
            this.pathColumn.ReadOnly = true;
            this.pathColumn.Resizable = DataGridViewTriState.True;
            this.pathColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel_titlebar
            // 
            this.panel_titlebar.BackColor = Color.White;
            this.panel_titlebar.Controls.Add(this.cLabel1);
            this.panel_titlebar.Controls.Add(this.btn_close);
            this.panel_titlebar.Controls.Add(this.label_titlebar);
            this.panel_titlebar.Controls.Add(this.btnMaximize);
            this.panel_titlebar.Controls.Add(this.btn_minimized);
            this.panel_titlebar.Location = new Point(1, 1);
            this.panel_titlebar.Name = "panel_titlebar";
            this.panel_titlebar.Size = new Size(750, 42);
            this.panel_titlebar.TabIndex = 49;
            // 
            // cLabel1
            // 
            this.cLabel1.AlternateFont = null;
            this.cLabel1.BackColor = Color.FromArgb(201, 201, 201);
            this.cLabel1.Dock = DockStyle.Bottom;
            this.cLabel1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cLabel1.ImeMode = ImeMode.NoControl;
            this.cLabel1.Location = new Point(0, 41);
            this.cLabel1.MainFont = null;
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new Size(750, 1);
            this.cLabel1.Spacing = 0F;
            this.cLabel1.TabIndex = 140;
            this.cLabel1.UseCompatibleTextRendering = true;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_close.BackColor = Color.Transparent;
            this.btn_close.DecreaseFontSizeAccordingToContent = true;
            this.btn_close.DialogResult = DialogResult.None;
            this.btn_close.DisabledFont = null;
            this.btn_close.DisabledForeColor = Color.Empty;
            this.btn_close.DisabledIcon = null;
            this.btn_close.DownFont = null;
            this.btn_close.DownForeColor = Color.Empty;
            this.btn_close.DownIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = Color.Empty;
            this.btn_close.HoverIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new Point(718, 0);
            this.btn_close.Margin = new Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = Color.Empty;
            this.btn_close.NormalIcon = global::TalreLinUI.Properties.Resources.wiz_close_normal;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new Size(32, 32);
            this.btn_close.TabIndex = 34;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            this.btn_close.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label_titlebar
            // 
            this.label_titlebar.AutoSize = true;
            this.label_titlebar.BackColor = Color.Transparent;
            this.label_titlebar.Font = new Font("Segoe UI", 12F);
            this.label_titlebar.ForeColor = Color.FromArgb(79, 79, 79);
            this.label_titlebar.Location = new Point(10, 9);
            this.label_titlebar.Name = "label_titlebar";
            this.label_titlebar.Size = new Size(124, 21);
            this.label_titlebar.TabIndex = 35;
            this.label_titlebar.Text = "Revert";
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnMaximize.BackColor = Color.Transparent;
            this.btnMaximize.DecreaseFontSizeAccordingToContent = true;
            this.btnMaximize.DialogResult = DialogResult.None;
            this.btnMaximize.DisabledFont = null;
            this.btnMaximize.DisabledForeColor = Color.Empty;
            this.btnMaximize.DisabledIcon = null;
            this.btnMaximize.DownFont = null;
            this.btnMaximize.DownForeColor = Color.Empty;
            this.btnMaximize.DownIcon = global::TalreLinUI.Properties.Resources.restore_down_down;
            this.btnMaximize.ErrorImage = null;
            this.btnMaximize.HoverFont = null;
            this.btnMaximize.HoverForeColor = Color.Empty;
            this.btnMaximize.HoverIcon = global::TalreLinUI.Properties.Resources.restore_down_hover;
            this.btnMaximize.IconLeft = 0F;
            this.btnMaximize.IconTop = 0F;
            this.btnMaximize.ImageContainsDisableImage = false;
            this.btnMaximize.InitialImage = null;
            this.btnMaximize.LeftImage = null;
            this.btnMaximize.Location = new Point(695, 5);
            this.btnMaximize.Margin = new Padding(0);
            this.btnMaximize.MiddleImage = null;
            this.btnMaximize.MinimumFontSize = 7F;
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.NormalFont = null;
            this.btnMaximize.NormalForeColor = Color.Empty;
            this.btnMaximize.NormalIcon = global::TalreLinUI.Properties.Resources.restore_down;
            this.btnMaximize.RightImage = null;
            this.btnMaximize.Size = new Size(22, 22);
            this.btnMaximize.TabIndex = 28;
            this.btnMaximize.TabStop = false;
            this.btnMaximize.TextLeft = 0F;
            this.btnMaximize.TextTop = 0F;
            this.btnMaximize.ThreePartImage = false;
            this.btnMaximize.UseIconLeft = false;
            this.btnMaximize.UseIconTop = false;
            this.btnMaximize.UseTextLeft = false;
            this.btnMaximize.UseTextTop = false;
            this.btnMaximize.Visible = false;
            // 
            // btn_minimized
            // 
            this.btn_minimized.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_minimized.BackColor = Color.Transparent;
            this.btn_minimized.DecreaseFontSizeAccordingToContent = true;
            this.btn_minimized.DialogResult = DialogResult.None;
            this.btn_minimized.DisabledFont = null;
            this.btn_minimized.DisabledForeColor = Color.Empty;
            this.btn_minimized.DisabledIcon = null;
            this.btn_minimized.DownFont = null;
            this.btn_minimized.DownForeColor = Color.Empty;
            this.btn_minimized.DownIcon = global::TalreLinUI.Properties.Resources.minimize_down;
            this.btn_minimized.DownShiftToBottom = 0;
            this.btn_minimized.DownShiftToRight = 0;
            this.btn_minimized.HoverFont = null;
            this.btn_minimized.HoverForeColor = Color.Empty;
            this.btn_minimized.HoverIcon = global::TalreLinUI.Properties.Resources.minimize_hover;
            this.btn_minimized.IconLeft = 0F;
            this.btn_minimized.IconTop = 0F;
            this.btn_minimized.ImageContainsDisableImage = false;
            this.btn_minimized.LeftImage = null;
            this.btn_minimized.Location = new Point(665, 6);
            this.btn_minimized.Margin = new Padding(0);
            this.btn_minimized.MiddleImage = null;
            this.btn_minimized.MinimumFontSize = 7F;
            this.btn_minimized.Name = "btn_minimized";
            this.btn_minimized.NormalFont = null;
            this.btn_minimized.NormalForeColor = Color.Empty;
            this.btn_minimized.NormalIcon = global::TalreLinUI.Properties.Resources.minimize;
            this.btn_minimized.RightImage = null;
            this.btn_minimized.Size = new Size(22, 22);
            this.btn_minimized.TabIndex = 27;
            this.btn_minimized.TabStop = false;
            this.btn_minimized.TextLeft = 0F;
            this.btn_minimized.TextTop = 0F;
            this.btn_minimized.ThreePartImage = false;
            this.btn_minimized.UseIconLeft = false;
            this.btn_minimized.UseIconTop = false;
            this.btn_minimized.UseTextLeft = false;
            this.btn_minimized.UseTextTop = false;
            this.btn_minimized.Visible = false;
            // 
            // ucWizardFooter1
            // 
            this.ucWizardFooter1.BackColor = Color.White;
            this.ucWizardFooter1.Dock = DockStyle.Bottom;
            this.ucWizardFooter1.Location = new Point(1, 486);
            this.ucWizardFooter1.Margin = new Padding(2, 3, 2, 3);
            this.ucWizardFooter1.Name = "ucWizardFooter1";
            this.ucWizardFooter1.Size = new Size(750, 53);
            this.ucWizardFooter1.TabIndex = 45;
            // 
            // folderPath
            // 
            this.folderPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.folderPath.HeaderText = "Folder Path";
            this.folderPath.Image = null;
            this.folderPath.Name = "folderPath";
            this.folderPath.ReadOnly = true;
            this.folderPath.Resizable = DataGridViewTriState.True;
            this.folderPath.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // contextMenuStripSource
            // 
            this.contextMenuStripSource.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.contextMenuStripSource.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripSeparator9,
            this.selectAllToolStripMenuItem,
            this.deselectAllToolStripMenuItem});
            this.contextMenuStripSource.Name = "contextMenuStripSource";
            this.contextMenuStripSource.ShowImageMargin = false;
            this.contextMenuStripSource.Size = new Size(142, 76);
            this.contextMenuStripSource.Text = "Source";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(141, 22);
            this.toolStripMenuItem3.Text = "Open Path";
            this.toolStripMenuItem3.TextAlign = ContentAlignment.MiddleLeft;
            this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(138, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new Size(141, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // deselectAllToolStripMenuItem
            // 
            this.deselectAllToolStripMenuItem.Name = "deselectAllToolStripMenuItem";
            this.deselectAllToolStripMenuItem.Size = new Size(141, 22);
            this.deselectAllToolStripMenuItem.Text = "Deselect All";
            this.deselectAllToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            this.deselectAllToolStripMenuItem.Click += new EventHandler(this.deselectAllToolStripMenuItem_Click);
            // 
            // frmRevert
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(752, 540);
            this.Controls.Add(this.panel_outline);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new Size(752, 580);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(752, 540);
            this.Name = "frmRevert";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Revert";
            this.FormClosing += new FormClosingEventHandler(this.frmRevert_FormClosing);
            this.Load += new EventHandler(this.frmRevert_Load);
            this.panel_outline.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3display.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_sourcepath)).EndInit();
            this.panel_titlebar.ResumeLayout(false);
            this.panel_titlebar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).EndInit();
            this.contextMenuStripSource.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
