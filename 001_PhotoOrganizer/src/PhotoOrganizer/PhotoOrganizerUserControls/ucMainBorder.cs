/*
 * A title-bar-and-frame user control for a borderless window. It has a header with logo, settings
 * and help links and minimize, maximize and close buttons, plus a main panel that hosts the
 * window's content. Pressing the header moves the window whose handle is stored in BaseHandle.
 * Content controls are added once to pnl_main, or to a given parent, and afterwards only shown or
 * hidden. MaxmizeWindow, MinimizeWindow and the Resize handler all update the shared
 * AppForms.oOptions state (bIsMaximized, thumbnail size, button icons, path label width,
 * date-group flag), and bIsMaximized keeps each grow or shrink step to one per change of state.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using PhotoOrganizerCore;
using QuareRel.Engine;
using photo.ClassDictionary;

namespace PhotoOrganizer.PhotoOrganizerUserControls
{
    public partial class ucMainBorder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stays IntPtr.Zero until a caller assigns the handle of the window to drag; while it is
        /// zero, pressing the header does nothing.
        /// </summary>
        public IntPtr BaseHandle; // stores the handle of the form.

        public ucMainBorder()
        {
            InitializeComponent();

            // Explicitly zero so that pnl_header_MouseDown skips dragging until a real handle is
            // supplied.
            BaseHandle = IntPtr.Zero;
           
            // Takes both link labels out of keyboard tab order; the designer already does the same
            // for the three window buttons.
            linklblSettings.TabStop = false;
            lnkLblHelp.TabStop = false;
        }

        #region Properties

        /// <summary>
        /// Read-only accessors that return the designer's header controls, so callers can reach
        /// them without touching the fields directly.
        /// </summary>
        public cMultiResButton GetBtn_Minimize
        {
            get { return btn_minimized; }
        }

        public LinkLabel GetBtn_Help
        {
            get { return lnkLblHelp; }
        }

        public cMultiResButton GetBtn_Maximize
        {
            get { return btnMaximize; }
        }

        public Panel GetHeaderPanel
        {
            get { return pnl_header; }
        }

        public LinkLabel GetBtn_Settings
        {
            get { return linklblSettings; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Runs from the Load handler, after InitializeComponent has built the controls. Fonts come
        /// from cGlobal, label texts from resource strings, and the phone text from a registry
        /// value with an empty string as its default.
        /// </summary>
        private void SetFontForAllControls()
        {
            linklblSettings.Font = cGlobal.AppFontBigRegular;
            lnkLblHelp.Font = cGlobal.AppFontBigRegular;
            pcmMainBorderCM.Font = cGlobal.AppFontNormalRegular;
            tsmiMainBorder.Font = cGlobal.AppFontNormalRegular;

            lbl_liveHelp.Font = cGlobal.gfntSegoeUI11;
            lblPhoneNumber.Font = cGlobal.gfntSegoeUI16;
            tsmiMainBorder.Text = cResourceManager.LoadString(Video.cStringLiterals.MainBorderTsmiExitText);
            lbl_liveHelp.Text = cResourceManager.LoadString(Video.cStringLiterals.MainBorderLiveHelpLabelText);
            lblPhoneNumber.Text = Convert.ToString(cGlobal.GetCommonAppDataRootRegistryValue(Video.cStringLiterals.RootRegistryPhoneKey, string.Empty));
           
        }

        /// <summary>
        /// Re-reads the same registry value as SetFontForAllControls and sets the label inside a
        /// UIThread call on that label; the text changes even though the designer starts the label
        /// hidden.
        /// </summary>
        public void UpdatePhoneNo()
        {
            lblPhoneNumber.UIThread(() =>
                {
                    lblPhoneNumber.Text = Convert.ToString(cGlobal.GetCommonAppDataRootRegistryValue(Video.cStringLiterals.RootRegistryPhoneKey, string.Empty));
                });

        }

        /// <summary>
        /// This method is for setting the windows button (Close,Minimized,Maximized)
        /// </summary>
        /// <param name="showClose">for show/hide close button</param>
        /// <param name="showMinimize">for show/hide minimize button</param>
        /// <param name="showMaximize">for show/hide maximize button</param>
        public void isShowWindowsButtons(bool showClose, bool showMinimize, bool showMaximize)
        {
            // All three visibilities are set together inside one UIThread call.
            this.UIThread(() =>
                {
                    btn_close.Visible = showClose;
                    btn_minimized.Visible = showMinimize;
                    btnMaximize.Visible = showMaximize;
                });
        }

        /// <summary>
        /// This method use add contols  on main panel(pnl_main)
        /// </summary>
        /// <param name="control">Control that need to add</param>
        /// <param name="parentControl">Parent controls of control</param>
        public void addContolsOnMainPanel(Control control, Control parentControl = null)
        {
            // Exceptions raised during the call are logged rather than rethrown.
            try
            {
                this.UIThread(() =>
                {
                    // A null control is ignored and nothing is added or shown.
                    if (control == null)
                    {
                        return;
                    }

                    // With no parent given, pnl_main is the target.
                    if (parentControl == null)
                    {

                        // Find with searchAllChildren false matches only direct children of
                        // pnl_main. A match is by Name, so if another control with the same name
                        // is already there, the passed control is only made visible and is not
                        // added.
                        if (pnl_main.Controls.Find(control.Name, false).Count() > 0)
                        {
                            control.Visible = true;
                        }
                        else
                        {
                            pnl_main.Controls.Add(control);
                            control.Visible = true;
                        }
                    }
                    else
                    {
                        // With an explicit parent the search is recursive: a control of that name
                        // anywhere below parentControl, for example inside a nested panel, counts
                        // as present, and nothing is added.
                        if (parentControl.Controls.Find(control.Name, true).Count() > 0)
                        {
                            control.Visible = true;
                        }
                        else
                        {
                            parentControl.Controls.Add(control);
                            control.Visible = true;
                        }
                    }
                });
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception in addingControlOnMainPanel function in e3back method", exception);
            }
        }

        /// <summary>
        /// This method use for removing controls from control collection
        /// </summary>
        /// <param name="control">Control that need to remove</param>
        /// <param name="parentControl">Parent controls of control</param>
        public void removeControlsFrmMainPanel(Control control, Control parentControl = null)
        {
            // Removal never takes a control out of any collection; it only hides it. A later
            // addContolsOnMainPanel call then finds it by name and shows it again.
            try
            {
                this.UIThread(() =>
                {
                    if (control == null)
                    {
                        return;
                    }
                    if (parentControl == null)
                    {
                        // Unlike the add path, this search of pnl_main is recursive, so a control
                        // nested in a child panel is hidden too.
                        if (pnl_main.Controls.Find(control.Name, true).Count() > 0)
                        {
                            control.Visible = false;
                        }
                    }
                    else
                    {
                        if (parentControl.Controls.Find(control.Name, true).Count() > 0)
                        {
                            control.Visible = false;
                        }
                    }
                });
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception in removing removeControlOnMainPanel function in e3back method", exception);
            }
        }

        private void pnl_header_MouseDown(Object sender, MouseEventArgs e)
        {
            // Acts only for the left button and only once BaseHandle is set. Releasing the mouse
            // capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the press
            // as a click on a title bar, which starts its normal window-move loop.
            if (e.Button == MouseButtons.Left && BaseHandle != IntPtr.Zero)
            {
                cWin32APIs.ReleaseCapture();
                cWin32APIs.SendMessage(BaseHandle, cWin32APIs.WM_NCLBUTTONDOWN, cWin32APIs.HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// Works on the instance passed in, not on this. The header shrinks to 50 px, and pnl_main
        /// starts at 50 with height Height − 60. At the designer height of 335, pnl_main becomes
        /// 275 px tall.
        /// </summary>
        public void SetFlatBorderStyle(ucMainBorder oMainBorder)
        {
            const int TopPanelHeight = 50;
            const int BottomPanelHeight = 10;
            oMainBorder.pnl_header.Height = TopPanelHeight;
            oMainBorder.pnl_header.BringToFront();
            

            oMainBorder.pnl_header.BackgroundImage = null;
            // Relative to oMainBorder.Top, so the logo lands at 14 only when the control sits at
            // the top of its parent.
            oMainBorder.pictureBox1.Top = (oMainBorder.Top + 14);
            oMainBorder.pnl_main.Location = new Point(oMainBorder.pnl_main.Location.X, TopPanelHeight);
            oMainBorder.pnl_main.Size = new Size(oMainBorder.pnl_main.Width, (oMainBorder.Height - (TopPanelHeight + BottomPanelHeight)));

          
            oMainBorder.pnl_header.BackColor = Color.FromArgb(52, 53, 55);
            // Right is in the parent's coordinates. For a control at Left 0 and width 1107, the
            // close button moves to x = 1062.
            oMainBorder.btn_close.Location = new Point(oMainBorder.Right - 45, 15);

            oMainBorder.btn_close.MiddleImage = null;
            oMainBorder.btn_close.NormalIcon = TalreLinUI.Properties.Resources.close;
            oMainBorder.btn_close.HoverIcon = TalreLinUI.Properties.Resources.close_hover;
            oMainBorder.btn_close.DownIcon = TalreLinUI.Properties.Resources.close_clicked;
        }

        /// <summary>
        /// Returns the name of the top-level control. If getting it throws, for example because
        /// TopLevelControl is null, the exception is logged and an empty string is returned.
        /// </summary>
        private string GetCurrentFormName(Control control)
        {
            try
            {
                return control.TopLevelControl.Name;
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException("Exception in Getting current formname", exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Sizes the form to the primary screen's working area, whatever screen the window is on.
        /// bIsMaximized is set first; ucMainBorder_Resize acts only when the flag disagrees with
        /// the new size, so it does not repeat these steps.
        /// </summary>
        public void MaxmizeWindow()
        {
            AppForms.oOptions.bIsMaximized = true;
            AppForms.oOptions.Height = Screen.PrimaryScreen.WorkingArea.Height;
            AppForms.oOptions.Width = Screen.PrimaryScreen.WorkingArea.Width;
            AppForms.oOptions.Location = Screen.PrimaryScreen.WorkingArea.Location;
            // Thumbnails grow only outside folder-tree mode and only in views other than
            // Thumbnails and Gallery. For example, 120×90 with SizeDiffMaxMin 20 becomes 140×110.
            if (cGlobal.thumbnailViewSelected != cClientEnum.eOpenThumbnailMenuItem.eOpenFileFolderTree)
            {
                if (AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Thumbnails && AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Gallery)
                {
                    var thumbnailSize = AppForms.oOptions.oResult.imageListView1.ThumbnailSize;
                    AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new System.Drawing.Size(thumbnailSize.Width + cGlobal.SizeDiffMaxMin, thumbnailSize.Height + cGlobal.SizeDiffMaxMin);
                }
            }

            // Switches the maximize button to the restore icon set to match the maximized state.
            btnMaximize.DownIcon = TalreLinUI.Properties.Resources.restore_down_down;
            btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.restore_down_hover;
            btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.restore_down;
            // The path label gets the width the form gained over the default size; a 1920-wide
            // working area with a default width of 1100 gives 820.
            AppForms.oOptions.oResultBar.lbl_selectedImagePath.Width = (AppForms.oOptions.Width - cGlobal.DefaultWindowSize.Width);
            AppForms.oOptions.oResultBar.ResetPathLabelSize(AppForms.oOptions.bIsMaximized);
            // The date group exists only sometimes. When it does, it is flagged to rebuild rather
            // than rebuilt here.
            if (AppForms.oOptions.oDateWiseGroup != null)
            {
                //Need to update the date group
                AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
            }
        }

        /// <summary>
        /// Restores the form to cGlobal.DefaultWindowSize and centers it on the screen that holds
        /// this control. Centering uses this control's size, and Math.Max keeps the top-left corner
        /// inside the working area. For example, a working area at X 0 and 1920 wide with
        /// this.Width 1107 gives X = 406.
        /// </summary>
        public void MinimizeWindow()
        {
            AppForms.oOptions.bIsMaximized = false;
            var screen = Screen.FromControl(this);
            var rect = screen.WorkingArea;
            AppForms.oOptions.Width = cGlobal.DefaultWindowSize.Width;
            AppForms.oOptions.Height = cGlobal.DefaultWindowSize.Height;
            AppForms.oOptions.WindowState = FormWindowState.Normal;
            AppForms.oOptions.Location = new Point()
            {
                X = Math.Max(rect.X, rect.X + (rect.Width - this.Width) / 2),
                Y = Math.Max(rect.Y, rect.Y + (rect.Height - this.Height) / 2)
            };
            if (cGlobal.thumbnailViewSelected != cClientEnum.eOpenThumbnailMenuItem.eOpenFileFolderTree)
            {
                // Shrinks by the same SizeDiffMaxMin that MaxmizeWindow added, so a grow and a
                // shrink cancel out. The else branch assigns the current size unchanged.
                if (AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Thumbnails && AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Gallery)
                {
                    var thumbnailSize = AppForms.oOptions.oResult.imageListView1.ThumbnailSize;
                    AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new System.Drawing.Size(thumbnailSize.Width - cGlobal.SizeDiffMaxMin, thumbnailSize.Height - cGlobal.SizeDiffMaxMin);
                }
                else
                {
                    AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new Size(AppForms.oOptions.oResult.imageListView1.ThumbnailSize.Width, AppForms.oOptions.oResult.imageListView1.ThumbnailSize.Height);
                }
            }
            btnMaximize.DownIcon = TalreLinUI.Properties.Resources.maximize_down;
            btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.maximize_hover;
            btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.maximize;
            // Restored state uses a fixed path-label width of 302.
            AppForms.oOptions.oResultBar.lbl_selectedImagePath.Width = 500 - 198;
            AppForms.oOptions.oResultBar.ResetPathLabelSize(AppForms.oOptions.bIsMaximized);
            
            if (AppForms.oOptions.oDateWiseGroup != null)
            {
                //Need to update the date group
                AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
            }
            // If the splitter sits beyond the default window width, it is reset to Panel1MinSize
            // so the left pane fits the smaller window.
            if (AppForms.oOptions.splitContainer.SplitterDistance > cGlobal.DefaultWindowSize.Width)
            {
                AppForms.oOptions.splitContainer.SplitterDistance = AppForms.oOptions.splitContainer.Panel1MinSize;
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Fonts and texts are applied at load, once the control is created, rather than in the
        /// constructor.
        /// </summary>
        private void ucMainBorder_Load(object sender, EventArgs e)
        {
            SetFontForAllControls();
        }

        /// <summary>
        /// Picks up size changes not made through MaxmizeWindow or MinimizeWindow. Only an exact
        /// match counts: the working-area size while the flag is false, or the default size while
        /// it is true. Any other size leaves the state untouched. This control's own size is
        /// compared, not the form's.
        /// </summary>
        private void ucMainBorder_Resize(object sender, EventArgs e)
        {
            if (this.Width == Screen.PrimaryScreen.WorkingArea.Width && this.Height == Screen.PrimaryScreen.WorkingArea.Height && !AppForms.oOptions.bIsMaximized)
            {
                // The same steps as MaxmizeWindow except resizing the form, which has already
                // reached this size.
                AppForms.oOptions.bIsMaximized = true;
               
                if (cGlobal.thumbnailViewSelected != cClientEnum.eOpenThumbnailMenuItem.eOpenFileFolderTree)
                {
                    if (AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Thumbnails && AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Gallery)
                    {
                        var thumbnailSize = AppForms.oOptions.oResult.imageListView1.ThumbnailSize;
                        AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new System.Drawing.Size(thumbnailSize.Width + cGlobal.SizeDiffMaxMin, thumbnailSize.Height + cGlobal.SizeDiffMaxMin);
                    }
                }
                btnMaximize.DownIcon = TalreLinUI.Properties.Resources.restore_down_down;
                btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.restore_down_hover;
                btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.restore_down;
                AppForms.oOptions.oResultBar.lbl_selectedImagePath.Width = (AppForms.oOptions.Width - cGlobal.DefaultWindowSize.Width);
                AppForms.oOptions.oResultBar.ResetPathLabelSize(AppForms.oOptions.bIsMaximized);
                if (AppForms.oOptions.oDateWiseGroup != null)
                {
                    //Need to update the date group
                    AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
                }
            }
            else if (this.Width == cGlobal.DefaultWindowSize.Width && this.Height == cGlobal.DefaultWindowSize.Height && AppForms.oOptions.bIsMaximized)
            {
                // The same steps as MinimizeWindow except resizing and recentering the form.
                AppForms.oOptions.bIsMaximized = false;
                if (cGlobal.thumbnailViewSelected != cClientEnum.eOpenThumbnailMenuItem.eOpenFileFolderTree)
                {
                    if (AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Thumbnails && AppForms.oOptions.oResult.imageListView1.CurrentView != Manina.Windows.Forms.PhotoOrganizerView.Gallery)
                    {
                        Size thumbnailSize = AppForms.oOptions.oResult.imageListView1.ThumbnailSize;
                        AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new System.Drawing.Size(thumbnailSize.Width - cGlobal.SizeDiffMaxMin, thumbnailSize.Height - cGlobal.SizeDiffMaxMin);
                    }
                    else
                    {
                        AppForms.oOptions.oResult.imageListView1.ThumbnailSize = new Size(AppForms.oOptions.oResult.imageListView1.ThumbnailSize.Width, AppForms.oOptions.oResult.imageListView1.ThumbnailSize.Height);
                    }
                }
                btnMaximize.DownIcon = TalreLinUI.Properties.Resources.maximize_down;
                btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.maximize_hover;
                btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.maximize;
                AppForms.oOptions.oResultBar.lbl_selectedImagePath.Width = 500 - 198;
                AppForms.oOptions.oResultBar.ResetPathLabelSize(AppForms.oOptions.bIsMaximized);
                
                if (AppForms.oOptions.oDateWiseGroup != null)
                {
                    //Need to update the date group
                    AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
                }
                if (AppForms.oOptions.splitContainer.SplitterDistance > cGlobal.DefaultWindowSize.Width)
                {
                    AppForms.oOptions.splitContainer.SplitterDistance = AppForms.oOptions.splitContainer.Panel1MinSize;
                }
            }
        }

        #endregion
    }
}
