/*
 * Draws the header bar above the duplicate results, with two count labels, Auto mark and Unmark
 * All buttons, a view switcher and a button that opens the selection assistant. The work runs
 * through global state rather than fields. cGlobal holds the file list, the counts and the view
 * choice, and AppForms.oOptions holds the result views, the message box and the auto-mark lists.
 * Both mark buttons call markPhotos, which changes the marks and repaints the views, then write
 * the change to the database and refresh the counts. The view button builds a one-item menu;
 * clicking that item flips cGlobal.CurrentView and rebuilds the results.
 */
using TalreLinUI;
using PhotoOrganizerCore;
using QuareRel.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using photo.ClassDictionary;
using QuareRel;
namespace PhotoOrganizer.UserControls
{
	public class ucResultDuplicateHeader : UserControl
	{
		private ScanPhotosEx oSP;

		private ToolTip toolTip1;

		/// <summary>
		/// Static, so one lock is shared by every instance. Auto mark holds it for writing across
		/// marking, the database update and the count refresh.
		/// </summary>
		public static ReaderWriterLockSlim RefreshResultsLock = new ReaderWriterLockSlim();

		private IContainer components;

		private Panel pnl_result_menu;

		private cMultiResButton btn_Help;

		private cMultiResButton btn_menu;

		private cMultiResButton btn_View;

		private PictureBox BottomHorizontalBorder;

		private cMultiResButton btn_cleanView;

		private ContextMenuStrip contextMenuStrip1;

		private cMultiResButton btn_UnMarkAll;

		private PictureBox BorderRightMiddleLine;

		private PictureBox BorderMiddleRightCenterLine;

		private PictureBox BorderMiddleLeftCenterLine;

		public Panel pnl_GroupCount;

		public Label lblScannedPhotos;

		private Panel pnl_DuplicateCount;

		public Label lblDupliacteFound;

		public Label label1;

		public Label lblScannedCount;

		public Label lblDuplicateCount;

		/// <summary>
		/// The tooltip is created before the Designer code runs. SetLabelText must come after
		/// InitializeComponent, because it overwrites the Designer's placeholder texts and fonts on
		/// controls that exist only from then on.
		/// </summary>
		public ucResultDuplicateHeader()
		{
			this.toolTip1 = new ToolTip();
			this.InitializeComponent();
			this.SetLabelText();
		}

		/// <summary>
		/// Replaces the Designer's fixed English captions and 12 px fonts with resource strings and
		/// the shared cGlobal fonts. The wording can change per language, so the layout is
		/// corrected after the texts are set.
		/// </summary>
		private void SetLabelText()
		{
			this.btn_cleanView.Text = cResourceManager.LoadString("Str_AutomarkAll");
			this.btn_UnMarkAll.Text = cResourceManager.LoadString("Str_UnMarkAll");
			this.btn_View.Text = cResourceManager.LoadString("NewResult_MenuTooltip_OpenThumbnailsView");
			this.lblScannedPhotos.Text = cResourceManager.LoadString("NewResult_Label_ScannedPhotos");
			this.lblDupliacteFound.Text = cResourceManager.LoadString("NewResult_Label_DuplicateGroupsFound");
			this.btn_cleanView.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI14SemiBold);
			this.btn_UnMarkAll.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI14SemiBold);
			this.btn_View.SetThreeStateButtonFonts(cGlobal.gfntSegoeUI16Bold);
			this.lblScannedPhotos.Font = cGlobal.gfntSegoeUI14;
			this.lblDupliacteFound.Font = cGlobal.gfntSegoeUI14;
			this.lblScannedCount.Font = cGlobal.gfntSegoeUI14SemiBold;
			this.lblDuplicateCount.Font = cGlobal.gfntSegoeUI14SemiBold;
			// The count stands after its caption, which the language's text and font make wider
			// than the Designer's.
			this.lblDuplicateCount.Left = this.lblDupliacteFound.Right;
		}

		/// <summary>
		/// Wired to btn_menu's Click. A real click passes non-null EventArgs and opens the
		/// assistant with 2. A direct call with a null e opens it with 0.
		/// </summary>
		private void btn_cls_Click(object sender, EventArgs e)
		{
			if (e == null)
			{
				AppForms.oOptions.ShowSelectionAssistant(0);
			}
			else
			{
				AppForms.oOptions.ShowSelectionAssistant(2);
			}
		}

		/// <summary>
		/// The tooltip text is set again on every hover, so it follows the currently loaded
		/// resource strings.
		/// </summary>
		private void btn_menu_MouseHover(object sender, EventArgs e)
		{
			this.toolTip1.SetToolTip(this.btn_menu, cResourceManager.LoadString("TT_HelpMenu"));
		}

		/// <summary>
		/// Handler for the Auto mark button. The flag is read back after the prompt. When the run
		/// marks nothing, ContinueProcess and isMarkUnMarkClicked stay true, so the next click
		/// skips the confirmation.
		/// </summary>
		public void btn_autoMark_Click(object sender, EventArgs e)
		{
			cGlobal.isMarkUnMarkClicked = true;
			// Either a CONTINUE answer from the nag form or the opt-out of the confirmation forces
			// ContinueProcess on; otherwise the message box's own earlier answer decides.
			// The opt-out is the stored one; the answer holder exists before it is read.
			cGlobal.bNotShowAutoMarkConfirmation = RegistryTool.notShowAutoMarkConfirmation == 1;
			if (AppForms.oOptions.oMessageBox == null)
			{
				AppForms.oOptions.oMessageBox = new PhotoOrganizer.Forms.frmCustomMessageBox(cGlobal.GetProductName(), string.Empty);
			}
			if (cGlobal.frmNagReturnCode == cClientEnum.FORM_RETURN_CODES.CONTINUE || cGlobal.bNotShowAutoMarkConfirmation)
			{
				AppForms.oOptions.oMessageBox.ContinueProcess = true;
			}
			else if (!AppForms.oOptions.oMessageBox.ContinueProcess)
			{
				AppForms.oOptions.showOKCancelConfirmMessage(cResourceManager.LoadString("Str_AutomarkAll"), cClientEnum.MessageBoxType.eConfirmMove);
			}
			if (AppForms.oOptions.oMessageBox.ContinueProcess)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					// Taken inside the try so the finally block releases it and resets the cursor
					// even when marking or the database update throws.
					RefreshResultsLock.EnterWriteLock();
					SelectionAssistant.GetProtectedFolderExcludeQuery();
					this.markPhotos(bMarkDuplicates: true);
					SelectionAssistant.UpdateDBFromList(false);
					// With a filter active and a filtered group id above zero, the count is
					// reloaded from the database for that group. Otherwise the in-memory count is
					// recalculated.
					if (!string.IsNullOrEmpty(AppForms.oOptions.oResult.ResultObjectListView.queryFilters) && AppForms.oOptions.oResult.ResultObjectListView.DuplicateGroupFileIDFiltered > 0)
					{
						SelectionAssistant.UpdateAndShowDuplicateCountFromDB(AppForms.oOptions.oResult.ResultObjectListView.DuplicateGroupFileIDFiltered);
					}
					else
					{
						AppForms.oOptions.ucResult_showCurrentDuplicateCount(true);
					}
					if (cGlobal.TotalDuplicateMarkPhotos > 0L)
					{
						cGlobal.isMarkUnMarkClicked = false;
						AppForms.oOptions.oMessageBox.ContinueProcess = false;
					}
				}
				catch (Exception ex)
				{
					cGlobalSettings.oLogger.WriteLogException("btn_autoMark_Click()", ex, showSplashScreen: false);
				}
				finally
				{
					this.UIThread(delegate
					{
						base.Cursor = Cursors.Default;
					});
					RefreshResultsLock.SafeExitWriteLock();
				}
			}
		}

		/// <summary>
		/// Unlike Auto mark, this handler asks for no confirmation and takes no lock. It clears the
		/// marks in memory and, through MarkUnmarkALL with 0, in the database for the filtered
		/// group id. If any step throws, isMarkUnMarkClicked stays true and AutoMarkList is not
		/// cleared.
		/// </summary>
		public void btn_unMarkAll_Click(object sender, EventArgs e)
		{
			try
			{
				cGlobal.isMarkUnMarkClicked = true;
				this.markPhotos(bMarkDuplicates: false);
				SelectionAssistant.MarkUnmarkALL(0, AppForms.oOptions.oResult.ResultObjectListView.DuplicateGroupFileIDFiltered);
				if (!string.IsNullOrEmpty(AppForms.oOptions.oResult.ResultObjectListView.queryFilters) && AppForms.oOptions.oResult.ResultObjectListView.DuplicateGroupFileIDFiltered > 0)
				{
					SelectionAssistant.UpdateAndShowDuplicateCountFromDB(AppForms.oOptions.oResult.ResultObjectListView.DuplicateGroupFileIDFiltered);
				}
				else
				{
					AppForms.oOptions.ucResult_showCurrentDuplicateCount(true);
				}
				cGlobal.isMarkUnMarkClicked = false;
				if (AppForms.oOptions.AutoMarkList != null)
				{
					AppForms.oOptions.AutoMarkList.Clear();
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("btn_unMarkAll_Click()", ex, showSplashScreen: false);
			}
		}

		/// <summary>
		/// Marks or unmarks through SelectionAssistant, then refreshes the wizard thumbnails
		/// directly (when the wizard is open and shows results) and the result views on the UI
		/// thread.
		/// </summary>
		private void markPhotos(bool bMarkDuplicates)
		{
			// Before marking, AutoMarkPreferences is made an empty list if it is null. The wizard
			// refresh uses null-conditionals, so it is skipped when the wizard or its result page
			// does not exist.
			if (bMarkDuplicates)
			{
				if (AppForms.oOptions.AutoMarkPreferences == null)
				{
					AppForms.oOptions.AutoMarkPreferences = new List<string>();
				}
				PhotoOrganizerHelpers.HashTableFunctions.markDuplicates();
				AppForms.oWizard?.oWizardResult?.imageListView1.Refresh();
			}
			else
			{
				PhotoOrganizerHelpers.HashTableFunctions.unMarkAll();
				AppForms.oWizard?.oWizardResult?.imageListView1.Refresh();
			}
			try
			{
				this.UIThread(delegate
				{
					AppForms.oOptions.oResult.imageListView1.Refresh();
					AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.SuspendLayout();
					// Only grouped files go to the list view, sorted by group. For example, files
					// with groupNumber 2, 0 and 1 are sent as group 1 then group 2; the file with
					// 0 is left out.
					AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.UpdateObjects((from p in cGlobal.listImageFileInfo
						where p.Value.groupNumber > 0
						select p.Value into p
						orderby p.groupNumber
						select p).ToList());
					AppForms.oOptions.oResult.ResultObjectListView.ObjectListView1.ResumeLayout();
					AppForms.oOptions.oResult.imageListView1.Focus();
				});
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("markPhotos()", ex, showSplashScreen: false);
			}
		}

		/// <summary>
		/// Offers only the view that is not current. Thumbnails offers the group table, and any
		/// other view offers thumbnails. The Tag carries the enum that the ItemClicked handler
		/// switches on. The menu opens 45 px from the control's right edge and 5 px below btn_View,
		/// and only when the app is not busy.
		/// </summary>
		private void btn_menu_Click(object sender, EventArgs e)
		{
			try
			{
				cGlobal.abortNow = false;
				this.contextMenuStrip1.Items.Clear();
				ToolStripMenuItem toolStripMenuItem;
				if (cGlobal.CurrentView == cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView)
				{
					toolStripMenuItem = new ToolStripMenuItem(cResourceManager.LoadString(cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView.stringValueOfDescAttr()), TalreLinUI.Properties.Resources.image_view_ico);
					toolStripMenuItem.Tag = cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView;
				}
				else
				{
					toolStripMenuItem = new ToolStripMenuItem(cResourceManager.LoadString(cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView.stringValueOfDescAttr()), TalreLinUI.Properties.Resources.detailed_view_ico);
					toolStripMenuItem.Tag = cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView;
				}
				this.contextMenuStrip1.Items.Add(toolStripMenuItem);
				if (!cGlobal.isAppBusy())
				{
					this.contextMenuStrip1.Show(this, base.Width - 45, this.btn_View.Bottom + 5);
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("btn_menu_Click()", ex, showSplashScreen: false);
			}
		}

		/// <summary>
		/// Stores the chosen view and gives btn_View the icons of the other view. The results are
		/// rebuilt even when the Tag matches neither case. A Tag that is not this enum makes the
		/// cast throw, and the exception is only logged.
		/// </summary>
		private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				switch ((cClientEnum.eOpenHelpMenuItem)e.ClickedItem.Tag)
				{
				case cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView:
					cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView;
					cGlobal.thumbnailViewSelected = cClientEnum.eOpenThumbnailMenuItem.eOpenGrpTableView;
					this.btn_View.UIThread(delegate
					{
						this.btn_View.NormalIcon = TalreLinUI.Properties.Resources.DetailedView;
						this.btn_View.DownIcon = TalreLinUI.Properties.Resources.DetailedView_clicked;
						this.btn_View.HoverIcon = TalreLinUI.Properties.Resources.DetailedView_hover;
						this.btn_View.Tag = cClientEnum.eOpenHelpMenuItem.eOpenThumbnailsView;
					});
					break;
				case cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView:
					cGlobal.CurrentView = cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView;
					cGlobal.thumbnailViewSelected = cClientEnum.eOpenThumbnailMenuItem.eOpenThumbnailView;
					this.btn_View.UIThread(delegate
					{
						this.btn_View.NormalIcon = TalreLinUI.Properties.Resources.thumb_view;
						this.btn_View.DownIcon = TalreLinUI.Properties.Resources.thumb_view_down;
						this.btn_View.HoverIcon = TalreLinUI.Properties.Resources.thumb_view_hover;
						this.btn_View.Tag = cClientEnum.eOpenHelpMenuItem.eOpenGrpTableView;
					});
					break;
				}
				AppForms.oOptions.oResult.objScanPhotos_onGroupCreated(0.99f, false);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLog($"Exception occured in {base.Name} ::::: {ex.Message}", false);
			}
		}

		/// <summary>
		/// Recalculates the totals only when asked, then saves the marked total to the settings.
		/// The labels use the plural string only when a count is above 1, so both 0 and 1 take the
		/// singular form, as in "1 " followed by the singular text.
		/// </summary>
		public void showCurrentDuplicateCount(bool calcDuplicateCount)
		{
			try
			{
				if (calcDuplicateCount)
				{
					PhotoOrganizerHelpers.HashTableFunctions.updatePhotosCount();
				}
				cGlobal.oRegSettings.SetTotalFileMarked(cGlobal.TotalDuplicateMarkPhotos);
				this.UIThread(delegate
				{
					this.lblScannedCount.Text = cGlobal.listImageFileInfo.Count + " " + cResourceManager.LoadString((cGlobal.listImageFileInfo.Count > 1) ? "NewResult_Label_Scanlabel_plural" : "NewResult_Label_ScanlabelFile");
					this.lblDuplicateCount.Text = cGlobal.TotalDuplicatePhotos + " " + cResourceManager.LoadString((cGlobal.TotalDuplicatePhotos > 1) ? "NewResult_Label_Scanfiles_plural" : "NewResult_Label_Scanfile");
				});
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("showCurrentDuplicateCount()", ex, showSplashScreen: false);
			}
		}

		/// <summary>
		/// The components container holds the context menu, so the menu is disposed with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout for the 1094×50 bar. It wires btn_UnMarkAll to unmark, btn_cleanView to
		/// auto mark, btn_menu to btn_cls_Click and its hover tooltip, btn_View to btn_menu_Click,
		/// and the menu's ItemClicked to the view switch.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.pnl_result_menu = new Panel();
			this.BorderRightMiddleLine = new PictureBox();
			this.pnl_GroupCount = new Panel();
			this.lblScannedCount = new Label();
			this.lblScannedPhotos = new Label();
			this.pnl_DuplicateCount = new Panel();
			this.lblDuplicateCount = new Label();
			this.lblDupliacteFound = new Label();
			this.label1 = new Label();
			this.BorderMiddleRightCenterLine = new PictureBox();
			this.BorderMiddleLeftCenterLine = new PictureBox();
			this.BottomHorizontalBorder = new PictureBox();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.btn_UnMarkAll = new cMultiResButton();
			this.btn_cleanView = new cMultiResButton();
			this.btn_Help = new cMultiResButton();
			this.btn_menu = new cMultiResButton();
			this.btn_View = new cMultiResButton();
			this.pnl_result_menu.SuspendLayout();
			((ISupportInitialize)this.BorderRightMiddleLine).BeginInit();
			this.pnl_GroupCount.SuspendLayout();
			this.pnl_DuplicateCount.SuspendLayout();
			((ISupportInitialize)this.BorderMiddleRightCenterLine).BeginInit();
			((ISupportInitialize)this.BorderMiddleLeftCenterLine).BeginInit();
			((ISupportInitialize)this.BottomHorizontalBorder).BeginInit();
			((ISupportInitialize)this.btn_UnMarkAll).BeginInit();
			((ISupportInitialize)this.btn_cleanView).BeginInit();
			((ISupportInitialize)this.btn_Help).BeginInit();
			((ISupportInitialize)this.btn_menu).BeginInit();
			((ISupportInitialize)this.btn_View).BeginInit();
			base.SuspendLayout();
			this.pnl_result_menu.BackColor = Color.Transparent;
			this.pnl_result_menu.Controls.Add(this.BorderRightMiddleLine);
			this.pnl_result_menu.Controls.Add(this.pnl_GroupCount);
			this.pnl_result_menu.Controls.Add(this.pnl_DuplicateCount);
			this.pnl_result_menu.Controls.Add(this.BorderMiddleRightCenterLine);
			this.pnl_result_menu.Controls.Add(this.BorderMiddleLeftCenterLine);
			this.pnl_result_menu.Controls.Add(this.BottomHorizontalBorder);
			this.pnl_result_menu.Controls.Add(this.btn_UnMarkAll);
			this.pnl_result_menu.Controls.Add(this.btn_cleanView);
			this.pnl_result_menu.Controls.Add(this.btn_Help);
			this.pnl_result_menu.Controls.Add(this.btn_menu);
			this.pnl_result_menu.Controls.Add(this.btn_View);
			this.pnl_result_menu.Dock = DockStyle.Top;
			this.pnl_result_menu.Location = new Point(0, 0);
			this.pnl_result_menu.MinimumSize = new Size(0, 50);
			this.pnl_result_menu.Name = "pnl_result_menu";
			this.pnl_result_menu.Padding = new Padding(0, 0, 0, 2);
			this.pnl_result_menu.Size = new Size(1094, 50);
			this.pnl_result_menu.TabIndex = 19;
			this.BorderRightMiddleLine.BackColor = Color.FromArgb(83, 83, 83);
			this.BorderRightMiddleLine.InitialImage = null;
			this.BorderRightMiddleLine.Location = new Point(505, 0);
			this.BorderRightMiddleLine.Margin = new Padding(0);
			this.BorderRightMiddleLine.Name = "BorderRightMiddleLine";
			this.BorderRightMiddleLine.Size = new Size(1, 50);
			this.BorderRightMiddleLine.TabIndex = 39;
			this.BorderRightMiddleLine.TabStop = false;
			this.pnl_GroupCount.Controls.Add(this.lblScannedCount);
			this.pnl_GroupCount.Controls.Add(this.lblScannedPhotos);
			this.pnl_GroupCount.Location = new Point(3, 0);
			this.pnl_GroupCount.Name = "pnl_GroupCount";
			this.pnl_GroupCount.Size = new Size(250, 50);
			this.pnl_GroupCount.TabIndex = 38;
			this.lblScannedCount.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this.lblScannedCount.AutoSize = true;
			this.lblScannedCount.BackColor = Color.Transparent;
			this.lblScannedCount.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblScannedCount.ForeColor = Color.White;
			this.lblScannedCount.Location = new Point(125, 16);
			this.lblScannedCount.Margin = new Padding(0);
			this.lblScannedCount.Name = "lblScannedCount";
			this.lblScannedCount.Size = new Size(53, 15);
			this.lblScannedCount.TabIndex = 36;
			this.lblScannedCount.Text = "250 files";
			this.lblScannedCount.TextAlign = ContentAlignment.MiddleLeft;
			this.lblScannedPhotos.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this.lblScannedPhotos.AutoSize = true;
			this.lblScannedPhotos.BackColor = Color.Transparent;
			this.lblScannedPhotos.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblScannedPhotos.ForeColor = Color.FromArgb(182, 182, 182);
			this.lblScannedPhotos.Location = new Point(10, 11);
			this.lblScannedPhotos.Name = "lblScannedPhotos";
			this.lblScannedPhotos.Padding = new Padding(5);
			this.lblScannedPhotos.Size = new Size(108, 25);
			this.lblScannedPhotos.TabIndex = 3;
			this.lblScannedPhotos.Text = "Scanned photos";
			this.lblScannedPhotos.TextAlign = ContentAlignment.MiddleRight;
			this.pnl_DuplicateCount.Controls.Add(this.lblDuplicateCount);
			this.pnl_DuplicateCount.Controls.Add(this.lblDupliacteFound);
			this.pnl_DuplicateCount.Controls.Add(this.label1);
			this.pnl_DuplicateCount.Location = new Point(253, 0);
			this.pnl_DuplicateCount.Name = "pnl_DuplicateCount";
			this.pnl_DuplicateCount.Size = new Size(250, 50);
			this.pnl_DuplicateCount.TabIndex = 37;
			this.lblDuplicateCount.AutoSize = true;
			this.lblDuplicateCount.BackColor = Color.Transparent;
			this.lblDuplicateCount.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblDuplicateCount.ForeColor = Color.White;
			this.lblDuplicateCount.Location = new Point(117, 16);
			this.lblDuplicateCount.Margin = new Padding(0);
			this.lblDuplicateCount.Name = "lblDuplicateCount";
			this.lblDuplicateCount.Size = new Size(53, 15);
			this.lblDuplicateCount.TabIndex = 3;
			this.lblDuplicateCount.Text = "250 files";
			this.lblDuplicateCount.TextAlign = ContentAlignment.MiddleLeft;
			this.lblDupliacteFound.AutoSize = true;
			this.lblDupliacteFound.BackColor = Color.Transparent;
			this.lblDupliacteFound.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblDupliacteFound.ForeColor = Color.FromArgb(182, 182, 182);
			this.lblDupliacteFound.Location = new Point(1, 11);
			this.lblDupliacteFound.Name = "lblDupliacteFound";
			this.lblDupliacteFound.Padding = new Padding(5);
			this.lblDupliacteFound.Size = new Size(118, 25);
			this.lblDupliacteFound.TabIndex = 3;
			this.lblDupliacteFound.Text = "Duplicate groups";
			this.lblDupliacteFound.TextAlign = ContentAlignment.MiddleRight;
			this.label1.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Transparent;
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(25, 14);
			this.label1.Name = "label1";
			this.label1.Padding = new Padding(5);
			this.label1.Size = new Size(10, 23);
			this.label1.TabIndex = 2;
			this.BorderMiddleRightCenterLine.BackColor = Color.FromArgb(83, 83, 83);
			this.BorderMiddleRightCenterLine.InitialImage = null;
			this.BorderMiddleRightCenterLine.Location = new Point(635, 0);
			this.BorderMiddleRightCenterLine.Margin = new Padding(0);
			this.BorderMiddleRightCenterLine.Name = "BorderMiddleRightCenterLine";
			this.BorderMiddleRightCenterLine.Size = new Size(1, 50);
			this.BorderMiddleRightCenterLine.TabIndex = 34;
			this.BorderMiddleRightCenterLine.TabStop = false;
			this.BorderMiddleLeftCenterLine.BackColor = Color.FromArgb(83, 83, 83);
			this.BorderMiddleLeftCenterLine.InitialImage = null;
			this.BorderMiddleLeftCenterLine.Location = new Point(791, -1);
			this.BorderMiddleLeftCenterLine.Margin = new Padding(0);
			this.BorderMiddleLeftCenterLine.Name = "BorderMiddleLeftCenterLine";
			this.BorderMiddleLeftCenterLine.Size = new Size(1, 50);
			this.BorderMiddleLeftCenterLine.TabIndex = 33;
			this.BorderMiddleLeftCenterLine.TabStop = false;
			this.BottomHorizontalBorder.Dock = DockStyle.Bottom;
			this.BottomHorizontalBorder.Location = new Point(0, 47);
			this.BottomHorizontalBorder.Name = "BottomHorizontalBorder";
			this.BottomHorizontalBorder.Padding = new Padding(0, 0, 0, 1);
			this.BottomHorizontalBorder.Size = new Size(1094, 1);
			this.BottomHorizontalBorder.TabIndex = 19;
			this.BottomHorizontalBorder.TabStop = false;
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(61, 4);
			this.contextMenuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(contextMenuStrip1_ItemClicked);
			this.btn_UnMarkAll.DecreaseFontSizeAccordingToContent = true;
			this.btn_UnMarkAll.DialogResult = DialogResult.None;
			this.btn_UnMarkAll.DisabledFont = null;
			this.btn_UnMarkAll.DisabledForeColor = Color.Empty;
			this.btn_UnMarkAll.DisabledIcon = null;
			this.btn_UnMarkAll.DownFont = null;
			this.btn_UnMarkAll.DownForeColor = Color.White;
			this.btn_UnMarkAll.DownIcon = TalreLinUI.Properties.Resources.unmark_all_down;
			this.btn_UnMarkAll.DownShiftToBottom = 0;
			this.btn_UnMarkAll.DownShiftToRight = 0;
			this.btn_UnMarkAll.Font = new Font("Segoe UI", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.btn_UnMarkAll.ForeColor = Color.White;
			this.btn_UnMarkAll.HoverFont = null;
			this.btn_UnMarkAll.HoverForeColor = Color.White;
			this.btn_UnMarkAll.HoverIcon = TalreLinUI.Properties.Resources.unmark_all_hover;
			this.btn_UnMarkAll.IconLeft = 0f;
			this.btn_UnMarkAll.IconTop = 5f;
			this.btn_UnMarkAll.ImageContainsDisableImage = false;
			this.btn_UnMarkAll.LeftImage = null;
			this.btn_UnMarkAll.Location = new Point(650, 0);
			this.btn_UnMarkAll.MiddleImage = null;
			this.btn_UnMarkAll.MinimumFontSize = 7f;
			this.btn_UnMarkAll.Name = "btn_UnMarkAll";
			this.btn_UnMarkAll.NormalFont = null;
			this.btn_UnMarkAll.NormalForeColor = Color.White;
			this.btn_UnMarkAll.NormalIcon = TalreLinUI.Properties.Resources.unmark;
			this.btn_UnMarkAll.RightImage = null;
			this.btn_UnMarkAll.Size = new Size(136, 50);
			this.btn_UnMarkAll.TabIndex = 31;
			this.btn_UnMarkAll.TabStop = false;
			this.btn_UnMarkAll.Text = "Unmark All";
			this.btn_UnMarkAll.TextLeft = 45f;
			this.btn_UnMarkAll.TextTop = 0f;
			this.btn_UnMarkAll.ThreePartImage = false;
			this.btn_UnMarkAll.UseIconLeft = true;
			this.btn_UnMarkAll.UseIconTop = false;
			this.btn_UnMarkAll.UseTextLeft = true;
			this.btn_UnMarkAll.UseTextTop = false;
			this.btn_UnMarkAll.Click += new EventHandler(btn_unMarkAll_Click);
			this.btn_cleanView.DecreaseFontSizeAccordingToContent = true;
			this.btn_cleanView.DialogResult = DialogResult.None;
			this.btn_cleanView.DisabledFont = null;
			this.btn_cleanView.DisabledForeColor = Color.Empty;
			this.btn_cleanView.DisabledIcon = null;
			this.btn_cleanView.DownFont = null;
			this.btn_cleanView.DownForeColor = Color.White;
			this.btn_cleanView.DownIcon = TalreLinUI.Properties.Resources.automark_down;
			this.btn_cleanView.DownShiftToBottom = 0;
			this.btn_cleanView.DownShiftToRight = 0;
			this.btn_cleanView.Font = new Font("Segoe UI", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.btn_cleanView.ForeColor = Color.White;
			this.btn_cleanView.HoverFont = null;
			this.btn_cleanView.HoverForeColor = Color.White;
			this.btn_cleanView.HoverIcon = TalreLinUI.Properties.Resources.autoMark_hover;
			this.btn_cleanView.IconLeft = 0f;
			this.btn_cleanView.IconTop = 5f;
			this.btn_cleanView.ImageContainsDisableImage = false;
			this.btn_cleanView.LeftImage = null;
			this.btn_cleanView.Location = new Point(518, 0);
			this.btn_cleanView.MiddleImage = null;
			this.btn_cleanView.MinimumFontSize = 7f;
			this.btn_cleanView.Name = "btn_cleanView";
			this.btn_cleanView.NormalFont = null;
			this.btn_cleanView.NormalForeColor = Color.White;
			this.btn_cleanView.NormalIcon = TalreLinUI.Properties.Resources.autoMark;
			this.btn_cleanView.RightImage = null;
			this.btn_cleanView.Size = new Size(110, 50);
			this.btn_cleanView.TabIndex = 29;
			this.btn_cleanView.TabStop = false;
			this.btn_cleanView.Text = "Auto mark";
			this.btn_cleanView.TextLeft = 25f;
			this.btn_cleanView.TextTop = 0f;
			this.btn_cleanView.ThreePartImage = false;
			this.btn_cleanView.UseIconLeft = true;
			this.btn_cleanView.UseIconTop = false;
			this.btn_cleanView.UseTextLeft = true;
			this.btn_cleanView.UseTextTop = false;
			this.btn_cleanView.Click += new EventHandler(btn_autoMark_Click);
			this.btn_Help.Anchor = AnchorStyles.Right;
			this.btn_Help.DecreaseFontSizeAccordingToContent = true;
			this.btn_Help.DialogResult = DialogResult.None;
			this.btn_Help.DisabledFont = null;
			this.btn_Help.DisabledForeColor = Color.Empty;
			this.btn_Help.DisabledIcon = null;
			this.btn_Help.DownFont = null;
			this.btn_Help.DownForeColor = Color.White;
			this.btn_Help.DownIcon = TalreLinUI.Properties.Resources.erase_down;
			this.btn_Help.DownShiftToBottom = 0;
			this.btn_Help.DownShiftToRight = 0;
			this.btn_Help.ForeColor = Color.White;
			this.btn_Help.HoverFont = null;
			this.btn_Help.HoverForeColor = Color.White;
			this.btn_Help.HoverIcon = TalreLinUI.Properties.Resources.erase_hover;
			this.btn_Help.IconLeft = 0f;
			this.btn_Help.IconTop = 0f;
			this.btn_Help.ImageContainsDisableImage = false;
			this.btn_Help.LeftImage = null;
			this.btn_Help.Location = new Point(1008, 10);
			this.btn_Help.MiddleImage = null;
			this.btn_Help.MinimumFontSize = 7f;
			this.btn_Help.Name = "btn_Help";
			this.btn_Help.NormalFont = null;
			this.btn_Help.NormalForeColor = Color.White;
			this.btn_Help.NormalIcon = TalreLinUI.Properties.Resources.erase;
			this.btn_Help.RightImage = null;
			this.btn_Help.Size = new Size(32, 32);
			this.btn_Help.TabIndex = 27;
			this.btn_Help.TabStop = false;
			this.btn_Help.TextLeft = 0f;
			this.btn_Help.TextTop = 0f;
			this.btn_Help.ThreePartImage = false;
			this.btn_Help.UseIconLeft = false;
			this.btn_Help.UseIconTop = false;
			this.btn_Help.UseTextLeft = false;
			this.btn_Help.UseTextTop = true;
			this.btn_menu.Anchor = AnchorStyles.Right;
			this.btn_menu.DecreaseFontSizeAccordingToContent = true;
			this.btn_menu.DialogResult = DialogResult.None;
			this.btn_menu.DisabledFont = null;
			this.btn_menu.DisabledForeColor = Color.Empty;
			this.btn_menu.DisabledIcon = null;
			this.btn_menu.DownFont = null;
			this.btn_menu.DownForeColor = Color.White;
			this.btn_menu.DownIcon = TalreLinUI.Properties.Resources.click_icon_down;
			this.btn_menu.DownShiftToBottom = 0;
			this.btn_menu.DownShiftToRight = 0;
			this.btn_menu.ForeColor = Color.White;
			this.btn_menu.HoverFont = null;
			this.btn_menu.HoverForeColor = Color.White;
			this.btn_menu.HoverIcon = TalreLinUI.Properties.Resources.click_icon_hover;
			this.btn_menu.IconLeft = 0f;
			this.btn_menu.IconTop = 0f;
			this.btn_menu.ImageContainsDisableImage = false;
			this.btn_menu.LeftImage = null;
			this.btn_menu.Location = new Point(969, 10);
			this.btn_menu.Margin = new Padding(0);
			this.btn_menu.MiddleImage = null;
			this.btn_menu.MinimumFontSize = 7f;
			this.btn_menu.Name = "btn_menu";
			this.btn_menu.NormalFont = null;
			this.btn_menu.NormalForeColor = Color.White;
			this.btn_menu.NormalIcon = TalreLinUI.Properties.Resources.click_icon;
			this.btn_menu.RightImage = null;
			this.btn_menu.Size = new Size(32, 32);
			this.btn_menu.TabIndex = 26;
			this.btn_menu.TabStop = false;
			this.btn_menu.TextLeft = 0f;
			this.btn_menu.TextTop = 0f;
			this.btn_menu.ThreePartImage = false;
			this.btn_menu.UseIconLeft = false;
			this.btn_menu.UseIconTop = false;
			this.btn_menu.UseTextLeft = false;
			this.btn_menu.UseTextTop = true;
			this.btn_menu.Click += new EventHandler(btn_cls_Click);
			this.btn_menu.MouseHover += new EventHandler(btn_menu_MouseHover);
			this.btn_View.Anchor = AnchorStyles.Right;
			this.btn_View.DecreaseFontSizeAccordingToContent = true;
			this.btn_View.DialogResult = DialogResult.None;
			this.btn_View.DisabledFont = null;
			this.btn_View.DisabledForeColor = Color.Empty;
			this.btn_View.DisabledIcon = null;
			this.btn_View.DownFont = null;
			this.btn_View.DownForeColor = Color.Black;
			this.btn_View.DownIcon = TalreLinUI.Properties.Resources.thumb_view_down;
			this.btn_View.DownShiftToBottom = 0;
			this.btn_View.DownShiftToRight = 0;
			this.btn_View.ForeColor = Color.Black;
			this.btn_View.HoverFont = null;
			this.btn_View.HoverForeColor = Color.Black;
			this.btn_View.HoverIcon = TalreLinUI.Properties.Resources.thumb_view_hover;
			this.btn_View.IconLeft = 0f;
			this.btn_View.IconTop = 5f;
			this.btn_View.ImageContainsDisableImage = false;
			this.btn_View.LeftImage = null;
			this.btn_View.Location = new Point(1047, 10);
			this.btn_View.MiddleImage = null;
			this.btn_View.MinimumFontSize = 7f;
			this.btn_View.Name = "btn_View";
			this.btn_View.NormalFont = null;
			this.btn_View.NormalForeColor = Color.Black;
			this.btn_View.NormalIcon = TalreLinUI.Properties.Resources.thumb_view;
			this.btn_View.RightImage = null;
			this.btn_View.Size = new Size(32, 32);
			this.btn_View.TabIndex = 24;
			this.btn_View.TabStop = false;
			this.btn_View.TextLeft = 0f;
			this.btn_View.TextTop = 28f;
			this.btn_View.ThreePartImage = false;
			this.btn_View.UseIconLeft = false;
			this.btn_View.UseIconTop = false;
			this.btn_View.UseTextLeft = false;
			this.btn_View.UseTextTop = false;
			this.btn_View.Click += new EventHandler(btn_menu_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(101, 99, 100);
			base.Controls.Add(this.pnl_result_menu);
			base.Name = "NewResultMenu1";
			base.Size = new Size(1094, 50);
			this.pnl_result_menu.ResumeLayout(false);
			((ISupportInitialize)this.BorderRightMiddleLine).EndInit();
			this.pnl_GroupCount.ResumeLayout(false);
			this.pnl_GroupCount.PerformLayout();
			this.pnl_DuplicateCount.ResumeLayout(false);
			this.pnl_DuplicateCount.PerformLayout();
			((ISupportInitialize)this.BorderMiddleRightCenterLine).EndInit();
			((ISupportInitialize)this.BorderMiddleLeftCenterLine).EndInit();
			((ISupportInitialize)this.BottomHorizontalBorder).EndInit();
			((ISupportInitialize)this.btn_UnMarkAll).EndInit();
			((ISupportInitialize)this.btn_cleanView).EndInit();
			((ISupportInitialize)this.btn_Help).EndInit();
			((ISupportInitialize)this.btn_menu).EndInit();
			((ISupportInitialize)this.btn_View).EndInit();
			base.ResumeLayout(false);
		}
	}
}
