/*
 * Lets the user edit four kinds of preference, one per tab: the order and on/off state of
 * auto-mark rules in a grid backed by cGlobal.listPriority, the folder priority order in lbFolders
 * mirrored into cGlobal.folderPaths, the file format order, and the protected folders kept in
 * cGlobal.listProtectedFolders and xmlProtected. The constructor sets up controls, localized
 * strings, fonts and the grid's commit handler. The Load event dresses the border panel and fills
 * each tab from cGlobal. Grid reorders and checks are written at once through
 * cPriority.updateRegistryValue, while format order reaches cGlobal only on Save. Every close path
 * ends in AppForms.oOptions.Progress_Close, and Display and Reset first leave a return code in
 * cGlobal.frmNagReturnCode.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using PhotoOrganizer.PhotoOrganizerUserControls;
using PhotoOrganizerCore;
using QuareRel.Engine;
using BrightIdeasSoftware;
using System.Drawing;
using QuareRel;
using photo.ClassDictionary;

namespace PhotoOrganizer.Forms
{
    public partial class FormMarkFiles : Form
    {
        /// <summary>
        /// Set to true each time the grid's border is drawn in BorderPanel_Paint.
        /// </summary>
        bool _bd = false;
        /// <summary>
        /// Folders the user added or moved on the Folders tab. Add and move-up put entries at the
        /// front, move-down appends, and each change is followed by Distinct, so a path string
        /// appears once. Comparison is case-sensitive.
        /// </summary>
        public List<string> FoldersPriorityChangedByUserInFoldersTab;
        public FormMarkFiles()
        {
            // InitializeComponent must come first because LoadStrings, LoadFonts and Init all
            // touch designer controls. The list is created before any handler can add to it.
            InitializeComponent();
            FoldersPriorityChangedByUserInFoldersTab = new List<string>();
            LoadStrings();
            LoadFonts();
            Init();
        }

        public void Init()
        {
            // Without this, a checkbox cell stays in edit mode after a click and CellValueChanged
            // does not fire until the cell loses focus. Committing on the dirty state makes the
            // check change reach listPriority right away. Calling Init twice would subscribe
            // twice.
            dgv_AutoMark.CurrentCellDirtyStateChanged += new EventHandler(DataGridView2_CurrentCellDirtyStateChanged);
        }

        private void DataGridView2_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Only commits when there is a pending edit, so committed values are not pushed again.
            if (dgv_AutoMark.IsCurrentCellDirty)
            {
                dgv_AutoMark.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        public void LoadStrings()
        {
            // The window title comes from the product name, and the tab captions come from
            // resource keys.
            Text = cGlobal.GetProductName();
            tp_ProcessPanel.Text = cResourceManager.LoadString("PreferencesForm_lblStartingFolder");
            tp_FormatPanel.Text = cResourceManager.LoadString("PreferencesForm_lblFormats");
            tp_FoldersPanel.Text = cResourceManager.LoadString("PreferencesForm_lblFoldersPriority"); //Folder priority
            tp_ProtectedFolders.Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Write"); //protected folders


            m_lblTitle.Text = cResourceManager.LoadString("FormMarkFiles_lblChooseAutomaticAction");
            btnResetSettingsMainBorder.Text = cResourceManager.LoadString("button_ResetSettings");
            btnAddFolder.Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Add");
            cb_includeSubFoldersProtected.Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Include_subfolders");
            btnRemoveSelectedProtectedFolder.Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Remove");
            btnNewRuleForProtectedFolders.Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Add");

            // Column 0 shows the protected path and column 1 shows the stored include-subfolders
            // value (1 or 0).
            lvProtectedFolders.Columns[0].Text = cResourceManager.LoadString("PreferencesFormHomeFolders_Path");
            lvProtectedFolders.Columns[1].Text = cResourceManager.LoadString("PreferencesForm_preferenceType");

            //Selected folder in right click
            btnSetToLow.Text = cResourceManager.LoadString("NauGetSetPriority_Low");
            // These texts belong to the folder list's right-click menu, cmsFolders.
            btnSetToHigh.Text = cResourceManager.LoadString("NauGetSetPriority_High");
            setBackForOnlineFolder.Text = cResourceManager.LoadString("lblSetback");
            setForwardForOnlineFolder.Text = cResourceManager.LoadString("lblSetForward");

            btnDisplayCurrentSettings.Text = cResourceManager.LoadString("button_DisplaySettings");
            m_btn_SaveSettings.Text = cResourceManager.LoadString("PreferencesForm_btn_Save");
            btn_ApplyOnHomeFolders.Text = cResourceManager.LoadString("FormMarkFiles_lblSecureHomeFolder");

            // The browse buttons of the two path text boxes are wired here rather than in the
            // designer, so calling LoadStrings a second time would subscribe each handler twice
            // and open the dialog twice per click.
            tb_ProtectedFolders.ButtonClick += new EventHandler(tbProtectedFolders_ButtonClick);
            tbAddNewFolder.ButtonClick += new EventHandler(tbAddNewFolder_ButtonClick);

        }

        public void LoadFonts()
        {
            // Replaces the designer fonts with the application's shared fonts, including all three
            // states of the custom buttons.
            m_rbTabControl.Font = cGlobal.AppFontNormalRegular;
            m_lblTitle.Font = cGlobal.gfntSegoeUI15;
            btnResetSettingsMainBorder.SetThreeStateButtonFonts(cGlobal.AppFontBigRegular);
            btnDisplayCurrentSettings.SetThreeStateButtonFonts(cGlobal.AppFontBigRegular);
            m_btn_SaveSettings.SetThreeStateButtonFonts(cGlobal.AppFontBigRegular);
            btn_ApplyOnHomeFolders.SetThreeStateButtonFonts(cGlobal.AppFontBigRegular);
            btn_ApplyOnHomeFolders.SetThreeStateButtonFonts(cGlobal.AppFontBigRegular);
        }

        private void btn_SaveSettings_Click(object sender, EventArgs e)
        {
            // The auto-mark order and checks go to the registry; the folder and format orders
            // stay in cGlobal as the lists show them; then the form closes.
            dgv_AutoMark.EndEdit();
            // EndEdit runs first so a checkbox or combo edit still open in the grid passes through
            // CellValueChanged into listPriority before that list is written out.
            cPriority.updateRegistryValue();
            // Rebuilds AutoMarkPreferences from listPriority after the final write.
            UpdateAutoMarkList(dgv_AutoMark);
            // Both lists are rebuilt from the list boxes, so the saved order is exactly the order
            // on screen, including format moves that were never mirrored before.
            cGlobal.folderPaths = lbFolders.Items.Cast<string>().ToList();
            cGlobal.fileFormats = lbPhotoExt_List.Items.Cast<string>().ToList();
            BorderPanelClose(sender, e);
        }

        /// <summary>
        /// Bound to the "Display settings" button. It stores DISPLAY_SETTINGS as the return code
        /// and closes the form through the options form, without saving the list boxes.
        /// </summary>
        private void pbCloseBorderInfo_Click(object sender, EventArgs e)
        {
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.DISPLAY_SETTINGS;
            AppForms.oOptions.Progress_Close(AppForms.oOptions.oFormMarkFiles);
        }

        private void btnResetSettings_Click(object sender, EventArgs e)
        {
            // Bound to the reset button. Nothing is reset here: the form only records
            // RESET_SETTINGS in cGlobal.frmNagReturnCode and closes.
            cGlobal.frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.RESET_SETTINGS;
            AppForms.oOptions.Progress_Close(AppForms.oOptions.oFormMarkFiles);
        }

        private void tbProtectedFolders_ButtonClick(Object sender, EventArgs e)
        {
            try
            {
                // The dialog starts at the Desktop each time. Choosing a folder only fills the
                // text box, and the folder is added when the Add button is pressed.
                folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    tb_ProtectedFolders.Text = folderBrowserDialog.SelectedPath.Trim();
                }
            }
            catch (Exception ex)
            {
                // Any failure while showing the dialog is logged and not rethrown, so the text box
                // keeps its previous value.
                cGlobalSettings.oLogger.WriteLogException("FormMarkFiles tbProtectedFolders_ButtonClick", ex, false);
            }
        }

        private void tbAddNewFolder_ButtonClick(Object sender, EventArgs e)
        {
            try
            {
                // Same browse step as above, but for the Folders priority tab's text box.
                folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    tbAddNewFolder.Text = folderBrowserDialog.SelectedPath.Trim();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FormMarkFiles tbAddNewFolder_ButtonClick", ex, false);
            }
        }
        public void loadSettings()
        {
            // Reloads the auto-mark grid and calls xmlProtected.xmlToList, which
            // loadProtectedFolders relies on to fill cGlobal.listProtectedFolders. The
            // protected-folder list view is not refreshed here.
            loadAutoMark();
            xmlProtected.xmlToList();
        }

        private void FormMarkFiles_Load(object sender, EventArgs e)
        {
            // The border panel is sent behind MainPanel so the tab content draws on top of it.
            BorderPanel.SendToBack();
            BorderPanel.btn_close.Click += new EventHandler(BorderPanelClose);
            // Places the close button 45 pixels in from the panel's right edge. With the designer
            // width of 701, it lands at x = 656, y = 15.
            BorderPanel.btn_close.Location = new System.Drawing.Point(BorderPanel.Right - 45, 15);
            BorderPanel.btn_close.MiddleImage = null;
            BorderPanel.btn_close.NormalIcon = TalreLinUI.Properties.Resources.close;
            BorderPanel.btn_close.HoverIcon = TalreLinUI.Properties.Resources.close_hover;
            BorderPanel.btn_close.DownIcon = TalreLinUI.Properties.Resources.close_clicked;
            CenterToParent();
            // The help, maximize, minimize, settings and phone/live-help items of the shared
            // border control are hidden on this dialog.
            BorderPanel.GetBtn_Help.Visible = false;
            BorderPanel.GetBtn_Maximize.Visible = false;
            BorderPanel.GetBtn_Minimize.Visible = false;
            BorderPanel.GetBtn_Settings.Visible = false;
            BorderPanel.lblPhoneNumber.Visible = false;
            BorderPanel.lbl_liveHelp.Visible = false;
            BorderPanel.picBoxPhoneNumber.Visible = false;
            this.Controls.Add(BorderPanel);
            BorderPanel.Dock = DockStyle.Fill;
            MainPanel.Dock = DockStyle.Fill;
            // The border panel is given MainPanel to host after both are docked to fill the form.
            BorderPanel.addContolsOnMainPanel(MainPanel, null);
            BorderPanel.SetFlatBorderStyle(BorderPanel);
            // Each tab is filled from the current cGlobal state every time the form loads, so
            // changes made since the last load show up.
            loadAutoMark();
            loadFolderPath();
            loadFileFormats();
            loadProtectedFolders();
        }

        private void BorderPanelClose(object sender, EventArgs e)
        {
            // Runs through UIThread so the close can be requested from the close button or from
            // Save alike. The close only happens while the options form still holds a reference to
            // this form, and the options form is activated afterward either way.
            this.UIThread(() =>
            {
                if (AppForms.oOptions.oFormMarkFiles != null)
                {
                    AppForms.oOptions.Progress_Close(AppForms.oOptions.oFormMarkFiles);
                }
                AppForms.oOptions.Activate();
            });
        }
        
        public void selectTab(int index)
        {
            // The index follows the tab order 0 Process, 1 Formats, 2 Folders priority, 3
            // Protected folders. TabControl.SelectTab throws for an index outside 0 to 3.
            m_rbTabControl.SelectTab(index);
        }

        #region Generl folder
        public void loadGeneral()
        {
        }
        #endregion

        #region CheckBoxChanged
        private void chkDesktop_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.UIThread(() =>
                {
                    // The checkbox is matched by its Name, and each match stores Checked in a
                    // cGlobal flag and 1 or 0 in RegistryTool. A name matching none of the three
                    // does nothing.
                    CheckBox chk = (CheckBox)sender;
                    if (chk.Name == "chknotshowautomarkconfirmation")
                    {
                        cGlobal.bNotShowAutoMarkConfirmation = chk.Checked;
                        RegistryTool.notShowAutoMarkConfirmation = (short)(cGlobal.bNotShowAutoMarkConfirmation ? 1 : 0);
                    }
                    if (chk.Name == "chknotshowbackconfirmation")
                    {
                        cGlobal.bNotShowBackConfirmation = chk.Checked;

                        RegistryTool.notShowBackConfirmation = (short)(cGlobal.bNotShowBackConfirmation ? 1 : 0);

                    }
                    if (chk.Name == "chknotshowdeleteconfirmation")
                    {
                        cGlobal.bNotShowDeleteConfirmation = chk.Checked;
                        RegistryTool.notShowDeleteConfirmation = cGlobal.bNotShowDeleteConfirmation ? 1 : 0;
                    }
                });
            }
            catch (Exception ex)
            {
                // A sender that is not a CheckBox fails the cast, and that failure is logged here
                // together with the sender's string form.
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("chkDesktop_CheckedChanged " + Convert.ToString(sender), ex, false);
            }
        }
        #endregion

        #region Folders



        public void loadFolderPath()
        {
            try
            {
                // The box is cleared first and stays empty when cGlobal.folderPaths is null.
                // Otherwise its items and folderPaths share indexes, which lbSetBack and
                // lbSetForward depend on when they mirror a move.
                lbFolders.Items.Clear();
                if (cGlobal.folderPaths != null)
                {
                    lbFolders.Items.AddRange(cGlobal.folderPaths.ToArray());
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("loadFolderPath", ex, false);
            }
        }



        private void setBackForOnlineFolder_Click(object sender, EventArgs e)
        {
            // Bound to the up arrow. It moves the selected folder one place up, then moves the
            // USERSPECIFIED auto-mark rule to the top of the grid with priority 1.
            lbSetBack(lbFolders);
            changePriority(cEnums.ePriority.USERSPECIFIED);
            
        }

        private void setForwardForOnlineFolder_Click(object sender, EventArgs e)
        {
            // Bound to the down arrow. It moves the selected folder one place down and, like the
            // up arrow, raises the USERSPECIFIED rule to the top.
            lbSetForward(lbFolders);
            changePriority(cEnums.ePriority.USERSPECIFIED);
        }

        private void btnAddProtectedFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The entry is trimmed, passed through AddBackSlash and lowercased. Existence is
                // tested on the trimmed text as typed.
                string sProtectedFolderPath = tbAddNewFolder.Text.Trim().AddBackSlash().ToLower();
                if (string.IsNullOrEmpty(sProtectedFolderPath) || !Directory.Exists(tbAddNewFolder.Text.Trim()) || sProtectedFolderPath.Length < 2)
                {
                    // An empty entry, a folder that does not exist, or a normalized path shorter
                    // than 2 characters is refused with this message, and the list is left
                    // unchanged.
                    MessageBoxEx.Show(this, "The selected folder is not valid.", cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string folderselect = string.Empty;
                var folders = lbFolders.Items.Cast<string>().ToList();
                // Entries in the list are normalized the same way before comparison, so
                // "C:\Photos" typed now matches an entry stored as "c:\photos" earlier. FindIndex
                // returns -1 when there is no match.
                var temp = folders.FindIndex(x => x.AddBackSlash().ToLower() == sProtectedFolderPath);
                // If the folder is already in the list, it moves to the top, so no duplicate entry
                // is made. A new folder is inserted at the top. cGlobal.folderPaths is changed the
                // same way, so its indexes keep matching the list box.
                if (temp >= 0)
                {
                    int foundOnIndex = temp;
                    object itemFound = lbFolders.Items[temp];
                    if (foundOnIndex>=0)
                    {
                        // Example: with [a, b, c] in the list, adding c gives [c, a, b] and
                        // selects row 0.
                        lbFolders.Items.RemoveAt(foundOnIndex);
                        lbFolders.Items.Insert(0, itemFound);
                        if (cGlobal.folderPaths != null)
                        {
                            cGlobal.folderPaths.RemoveAt(foundOnIndex);
                            cGlobal.folderPaths.Insert(0, itemFound.ToString());
                        }
                        lbFolders.SelectedIndex = 0;
                        folderselect = itemFound.ToString();
                    }
                    else
                    {
                        lbFolders.Items.Insert(0, sProtectedFolderPath);
                        folderselect = sProtectedFolderPath;
                    }
                }
                else
                {
                    // A folder not yet listed is stored in its lowercased, normalized form.
                    lbFolders.Items.Insert(0, sProtectedFolderPath);
                    if (cGlobal.folderPaths != null)
                        cGlobal.folderPaths.Insert(0, sProtectedFolderPath);
                    folderselect = sProtectedFolderPath;
                }
                if (!string.IsNullOrEmpty(folderselect))
                {
                    // The text box is cleared after a successful add. The stored path keeps the
                    // list's existing case for a found entry and is lowercased for a new one.
                    tbAddNewFolder.Text = "";
                    FoldersPriorityChangedByUserInFoldersTab.Add(folderselect);
                    FoldersPriorityChangedByUserInFoldersTab = FoldersPriorityChangedByUserInFoldersTab.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("btnAddProtectedFolder", ex,false);
            }
        }

        #endregion

        #region Formats
        public void loadFileFormats()
        {
            try
            {
                // The box is cleared first. When cGlobal.listImageFileInfo is null it stays empty,
                // even if cGlobal.fileFormats already holds formats.
                lbPhotoExt_List.Items.Clear();
                if (cGlobal.listImageFileInfo == null) { return; }
                if (cGlobal.fileFormats == null)
                {
                    // This runs only when no format order exists yet. It keeps the extensions of
                    // image entries whose groupNumber is above 0, lowercased and without repeats;
                    // for example JPG, jpg and PNG give jpg and png. Their order follows the
                    // enumeration order of listImageFileInfo.
                    cGlobal.fileFormats = cGlobal.listImageFileInfo.Where(p => p.Value.groupNumber>0).Select(p=>p.Value.fileItem.FileExt.ToLower()).ToArray().Distinct().ToList();
                }
                lbPhotoExt_List.Items.AddRange(cGlobal.fileFormats.ToArray());
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("loadFileFormats", ex,false);
            }
        }

        private void setForwardForFormat_Click(object sender, EventArgs e)
        {
            // Bound to the format tab's up arrow, so it moves the selected format one place up.
            // The new order reaches cGlobal.fileFormats only when Save copies the list box.
            lbSetBack(lbPhotoExt_List);
        }

        private void setBackForFormat_Click(object sender, EventArgs e)
        {
            // Bound to the down arrow, so it moves the selected format one place down.
            lbSetForward(lbPhotoExt_List);
        }

        #endregion

        #region Protected folder
        public void loadProtectedFolders()
        {
            // The view is rebuilt from scratch. When the shared list is null it is first filled
            // from the protected-folders XML.
            lvProtectedFolders.Items.Clear();
            if (cGlobal.listProtectedFolders == null)
            {
                xmlProtected.xmlToList();
            }
            foreach (var item in cGlobal.listProtectedFolders)
            {
                // Column 0 shows the trimmed key after AddBackSlash, and column 1 shows the stored
                // value.
                ListViewItem q1 = new ListViewItem(new string[] { item.Key.Trim().AddBackSlash(), item.Value.ToString() });
                lvProtectedFolders.Items.Add(q1);
            }
        }

        private void btnNewRuleForProtectedFolders_Click(object sender, EventArgs e)
        {
            try
            {
                // The folder is looked up in its own case (addProtectedFolder lowercases what it keeps).
                string sProtectedFolderPath = tb_ProtectedFolders.Text.Trim();
                // An empty entry or a folder that does not exist returns silently, with no message
                // and with the text box kept.
                if (string.IsNullOrEmpty(sProtectedFolderPath))
                    return;
                bool includeSubFolders = cb_includeSubFoldersProtected.Checked;
                if (string.IsNullOrEmpty(sProtectedFolderPath) || !Directory.Exists(sProtectedFolderPath))
                    return;
                // The checkbox becomes 1 or 0. False from addProtectedFolder, shown as "already
                // exists", also covers a path under 2 characters or a logged exception.
                if (!addProtectedFolder(sProtectedFolderPath, includeSubFolders ? 1 : 0, true))
                {
                    MessageBoxEx.Show(this, cResourceManager.LoadString("PreferencesPanelHomeFolders_AlreadyExists"), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Cleared after any attempt that got past the checks above, whether or not the
                // folder was added.
                tb_ProtectedFolders.Text = "";
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("AddNewRuleForProtectedFolders", ex, false);
            }
        }

        public bool addProtectedFolder(String protectedFolderPath , int includeSubFolders , bool addToXml)
        {
            try
            {
                // The key is trimmed, passed through AddBackSlash and lowercased before it is
                // checked or stored.
                string sProtectedFolderPath = protectedFolderPath.Trim().AddBackSlash().ToLower();
                if (string.IsNullOrEmpty(sProtectedFolderPath) || !Directory.Exists(protectedFolderPath.Trim()) || sProtectedFolderPath.Length < 2)
                    return false;
                
                // When the shared list was never loaded, loadProtectedFolders fills it from XML
                // and also fills the view before the duplicate check.
                if (cGlobal.listProtectedFolders == null)
                    loadProtectedFolders();
                // The duplicate check ignores case, so an existing key refuses the same folder in
                // any casing, and false is returned without any change.
                if (cGlobal.listProtectedFolders.Where(p => string.Compare(p.Key, sProtectedFolderPath, true) == 0).Count() > 0)
                    return false;
                // Memory is updated first and the XML only when addToXml is true, so a caller
                // passing false changes the shared list and the view but not the stored file.
                cGlobal.listProtectedFolders.Add(sProtectedFolderPath, includeSubFolders);
                if (addToXml)
                    xmlProtected.addXmlElement(sProtectedFolderPath, includeSubFolders);
                // The view row is added through UIThread, with the normalized path and the 1 or 0
                // value.
                lvProtectedFolders.UIThread(() => lvProtectedFolders.Items.Add(new ListViewItem(new string[] { sProtectedFolderPath.Trim(), includeSubFolders.ToString() })));
                return true;
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("addProtectedFolder", ex, false);
            }
            return false;
        }

        private void btnRemoveSelectedProtectedFolder_Click(object sender, EventArgs e)
        {
            // An empty list and an empty selection each show their own message and remove nothing.
            if (lvProtectedFolders.Items.Count <= 0)
            {
                MessageBoxEx.Show(this, cResourceManager.LoadString("PreferencesFormHomeFolders_HomeFolderslistIsEmpty_write"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (lvProtectedFolders.SelectedItems.Count <= 0)
            {
                MessageBoxEx.Show(this, cResourceManager.LoadString("PreferencesFormHomeFolders_SelectOneHomeFolderOnTheList_write"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The selected paths are copied into a list first. Each one is removed from the XML
            // and from the shared list using the text shown in column 0, so that text must equal
            // the stored key.
            foreach (var item in lvProtectedFolders.SelectedItems.Cast<ListViewItem>().Select(x => x.SubItems[0].Text).ToList())
            {
                xmlProtected.removeXmlElement(item);
                cGlobal.listProtectedFolders.Remove(item);
            }
            // The view is rebuilt from the shared list, and then the first remaining row, if any,
            // is selected and focused.
            lvProtectedFolders.UIThread(() => loadProtectedFolders());
            if (lvProtectedFolders.Items.Count > 0)
            {
                lvProtectedFolders.Items[0].Selected = true;
                lvProtectedFolders.Items[0].Focused = true;
                lvProtectedFolders.Select();
            }
        }

        #endregion

        #region  Auto-Mark

        public void loadAutoMark()
        {
            // Refreshes cGlobal.listPriority before the grid is built from it.
            cPriority.getLastPriorityList(true);
            int i = 0;
            this.dgv_AutoMark.AutoGenerateColumns = false;
            DataGridViewRow row1 = null;
            // A row is added when the grid is empty so row 0 can always be cloned. The clone
            // serves as a template with the grid's column layout for multi-option rows.
            if (this.dgv_AutoMark.Rows.Count <= 0)
            {
                dgv_AutoMark.Rows.Add();
            }
            row1 = (DataGridViewRow)this.dgv_AutoMark.Rows[0].Clone();
            this.dgv_AutoMark.Rows.Clear();
            // Rows are added in ascending priority, so row index i shows the rule with the (i+1)th
            // lowest priority.
            foreach (var item in cGlobal.listPriority.OrderBy(p => p.Value.priority))
            {
                try
                {
                    if (item.Value.isMultiOptions)
                    {
                        DataGridViewRow row3 = (DataGridViewRow)row1.Clone();
                        DataGridViewComboBoxCell combo = new DataGridViewComboBoxCell();
                        row3.Cells[0].Value = item.Value.isChecked;
                        row3.Cells[1].Value = item.Value.priority.ToString();
                        row3.Cells[2].Value = item.Value.name.ToString();
                        // The Tag holds the rule's key. CellValueChanged, changePriority and both
                        // move helpers cast it back to int to index listPriority.
                        row3.Tag = item.Key;
                        this.dgv_AutoMark.Rows.Add(row3);
                        // Options are split on ';' with empty parts dropped, so "A;B;;C" gives
                        // three choices. indexSelectedInMultiOptions picks among them, and an
                        // index outside that range throws and is logged.
                        combo.Items.AddRange(item.Value.rule.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                        combo.Value = combo.Items[item.Value.indexSelectedInMultiOptions];
                        dgv_AutoMark[3, i].ReadOnly = false;
                        // The rule cell can only be swapped for a combo cell after the row is in
                        // the grid, which is why the swap uses the grid indexer at row i.
                        dgv_AutoMark[3, i] = combo;
                        dgv_AutoMark[3, i].Value = combo.Items[item.Value.indexSelectedInMultiOptions];
                    }
                    else
                    {
                        
                        dgv_AutoMark.Rows.Add(item.Value.isChecked, item.Value.priority.ToString(), item.Value.name.ToString(), item.Value.rule.ToString());
                        dgv_AutoMark.Rows[i].Tag = item.Key;
                        // Single-option rules show their rule text and cannot be edited.
                        dgv_AutoMark.Rows[i].Cells[3].ReadOnly = (true);
                    }
                    // i counts the rows added. If a rule throws, the catch sets i from the grid's
                    // row count, so the next rule's Tag and cells go to the right row.
                    i++;
                }
                catch (Exception ex)
                {
                    PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("LoadAutoMark", ex, false);
                    i = dgv_AutoMark.Rows.Count;
                }
            }
            // Rebuilds AutoMarkPreferences so it matches the freshly loaded rules.
            UpdateAutoMarkList(dgv_AutoMark);
        }

        public void UpdateAutoMarkList(DataGridView dataGrid)
        {
            try
            {
                if (AppForms.oOptions.AutoMarkPreferences == null)
                    AppForms.oOptions.AutoMarkPreferences = new List<string>();
                // The list is read from cGlobal.listPriority, not from the grid, and it is cleared
                // before refilling.
                AppForms.oOptions.AutoMarkPreferences.Clear();

                // All is used as a loop: the lambda returns true, so every rule is visited in
                // ascending priority. Example: A(1, checked), B(2, unchecked), C(3, checked) gives
                // ["A", "C"] as key strings.
                cGlobal.listPriority.OrderBy(p => p.Value.priority).All(p => { if (p.Value.isChecked) AppForms.oOptions.AutoMarkPreferences.Add(p.Key.ToString()); return true; });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UpdateAutoMarkList", ex, false);
            }
        }

        private void BorderPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Control control = sender as Control;
                // This handler is attached to the grid's Paint event. It draws a one-pixel solid
                // border in a fixed color around the grid's client area after the grid paints.
                ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle, Color.FromArgb(130, 135, 144), ButtonBorderStyle.Solid);
                _bd = true;
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("BorderPanel_Paint", ex, false);
            }
        }

        private void dgv_AutoMark_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells (row -1) are ignored.
                if (e.RowIndex < 0)
                    return;
                if (sender is DataGridView)
                {
                    DataGridView dataGrid = (DataGridView)sender;
                    int key = (int)dataGrid.Rows[e.RowIndex].Tag;
                    if (e.ColumnIndex == 0)
                    {
                        bool isChecked = Convert.ToBoolean((dataGrid.Rows[e.RowIndex].Cells[0] as DataGridViewCheckBoxCell).Value);
                        // listPriority is only written when the checkbox differs from the stored
                        // state. The preference list is rebuilt in both cases.
                        if (cGlobal.listPriority[key].isChecked != isChecked)
                            cPriority.updateCheckedStatus(key, isChecked);
                        UpdateAutoMarkList(dataGrid);
                    }
                    if (e.ColumnIndex == 3 && cGlobal.listPriority[key].isMultiOptions)
                    {
                        DataGridViewCell cell = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        // The chosen option's index is found by its displayed text. It is -1 when
                        // the text is not among the items, and it is written out at once.
                        cGlobal.listPriority[key].indexSelectedInMultiOptions = (cell as DataGridViewComboBoxCell).Items.IndexOf(cell.FormattedValue.ToString());
                        cPriority.updateRegistryValue();
                    }
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("dgv_AutoMark_CellValueChanged", ex, false);
            }
        }

        private void dgv_AutoMark_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                // Ends the edit on mouse release over a checkbox, so the toggle is committed even
                // when the dirty-state commit did not run.
                dgv_AutoMark.EndEdit();
            }
        }

        #endregion    AutoMark
        #region   Move up and down and Set priority Folder


        #region  Priority of Automarking

        private void btnSetToLow_Click(object sender, EventArgs e)
        {
            this.UIThread(() =>
            {
                // MultiSelect is off, so at most one row is selected. Nothing happens without a
                // selection, because the helpers read SelectedRows[0].
                if (dgv_AutoMark.SelectedRows.Count > 0)
                {
                    // Bound to the down arrow: the selected rule moves one row down, which gives
                    // it a larger priority number.
                    setBackAutomaticSelectedItem(dgv_AutoMark);
                    UpdateAutoMarkList(dgv_AutoMark);
                }
            });
        }

        private void btnSetToHigh_Click(object sender, EventArgs e)
        {
            this.UIThread(() =>
            {
                if (dgv_AutoMark.SelectedRows.Count > 0)
                {
                    // Bound to the up arrow: the selected rule moves one row up, which gives it a
                    // smaller priority number.
                    setLowAutomaticSelectedItem(dgv_AutoMark);
                    UpdateAutoMarkList(dgv_AutoMark);
                }
            });
        }

        #endregion

        private void changePriority(cEnums.ePriority priority)
        {
            try
            {
                int foundIndex = -1;
                // First throws when no row has this enum value as its Tag; the catch logs that and
                // nothing moves. A rule already in row 0 is left as it is.
                DataGridViewRow foundRow = dgv_AutoMark.Rows.Cast<DataGridViewRow>().Where(r => (int)r.Tag == (int)priority).First();
                foundIndex = foundRow.Index;
                if (foundIndex == 0)
                    return;
                // Each row above the target moves one place down, and its priority becomes its new
                // index + 1. Example: [A, B, C, U] with U at 3 gives C→3 (4), B→2 (3), A→1 (2),
                // then U at 0 with priority 1. Rows below U keep their numbers.
                for (int j = foundIndex - 1; j >= 0; j--)
                {
                    DataGridViewRow row = dgv_AutoMark.Rows[j];
                    dgv_AutoMark.Rows.RemoveAt(j);
                    dgv_AutoMark.Rows.Insert(j + 1, row);
                    dgv_AutoMark.Rows[j + 1].Cells[1].Value = j + 2;
                    cGlobal.listPriority[(int)row.Tag].priority = j + 2;
                }
                dgv_AutoMark.Rows[0].Cells[1].Value = 1;
                cGlobal.listPriority[(int)foundRow.Tag].priority = 1;
                // Written out once after the whole shift, and the moved rule is selected.
                cPriority.updateRegistryValue();
                dgv_AutoMark.Rows[0].Selected = true;
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("changePriority", ex, false);
            }
        }

        #endregion

        #region helper methodes

        private void setLowAutomaticSelectedItem(DataGridView dataGrid)
        {
            try
            {
                this.UIThread(() =>
                {
                    // The new numbers come from row positions, not from the old values. Example:
                    // the row at index 2 moves to 1 with priority 2, and the row it displaces goes
                    // to 2 with priority 3. The top row does not move.
                    int currentIndex = dataGrid.SelectedRows[0].Index;
                    DataGridViewRow currentRow = dataGrid.SelectedRows[0];

                    if (currentIndex > 0)
                    {
                        dataGrid.Rows.RemoveAt(currentIndex);
                        dataGrid.Rows.Insert(currentIndex - 1, currentRow);
                        dataGrid.Rows[currentIndex - 1].Cells[1].Value = (currentIndex).ToString();
                        dataGrid.Rows[currentIndex].Cells[1].Value = (currentIndex + 1).ToString();
                        cGlobal.listPriority[(int)currentRow.Tag].priority = (Int16)(currentIndex);
                        cGlobal.listPriority[(int)dataGrid.Rows[currentIndex].Tag].priority = (Int16)(currentIndex + 1);
                        cPriority.updateRegistryValue();
                        dataGrid.Rows[currentIndex - 1].Selected = true;
                    }
                });
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("SetLowAutomaticSelectedItem_Click", ex, false);
            }
        }

        private void setBackAutomaticSelectedItem(DataGridView dataGrid)
        {
            try
            {
                this.UIThread(() =>
                {
                    // Mirrors the move-up helper in the other direction. Example: the row at index
                    // 1 moves to 2 with priority 3, and the displaced row gets 2. The last row
                    // does not move.
                    int currentIndex = dataGrid.SelectedRows[0].Index;
                    DataGridViewRow currentRow = dataGrid.SelectedRows[0];
                    if (currentIndex < dataGrid.Rows.Count - 1)
                    {
                        dataGrid.Rows.RemoveAt(currentIndex);
                        dataGrid.Rows.Insert(currentIndex + 1, currentRow);
                        dataGrid.Rows[currentIndex + 1].Cells[1].Value = (currentIndex + 2).ToString();
                        dataGrid.Rows[currentIndex].Cells[1].Value = (currentIndex + 1).ToString();
                        cGlobal.listPriority[(int)currentRow.Tag].priority = (Int16)(currentIndex + 2);
                        cGlobal.listPriority[(int)dataGrid.Rows[currentIndex].Tag].priority = (Int16)(currentIndex + 1);
                        cPriority.updateRegistryValue();
                        dataGrid.Rows[currentIndex + 1].Selected = true;
                    }
                });
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("SetBackAutomaticSelectedItem_Click", ex, false);
            }
        }
        #region Folders Priority
        /// <summary>
        /// set back for the manual priority
        /// </summary>
        /// <param name="lb"></param>
        private void lbSetBack(ListBox lb)
        {
            try
            {
                // With no selection the index is -1, so the move is skipped. For lbFolders the
                // same swap is applied to cGlobal.folderPaths, which must have the same order as
                // the box.
                int currentIndex = lb.SelectedIndex;
                object currentObject = lb.SelectedItem;
                if (currentIndex > 0)
                {
                    lb.Items.RemoveAt(currentIndex);
                    lb.Items.Insert(currentIndex - 1, currentObject);
                    lb.SelectedIndex = currentIndex - 1;
                    if (lb.Equals(this.lbFolders))
                    {
                        cGlobal.folderPaths.RemoveAt(currentIndex);
                        cGlobal.folderPaths.Insert(currentIndex - 1, currentObject.ToString());
                    }
                }

                if (lb.Equals(this.lbFolders))
                {
                    // The selected folders go to the front of the changed-folders list whether or
                    // not a move happened. Distinct then drops repeated strings.
                    var fldrs = lbFolders.SelectedItems.Cast<string>().ToList();
                    FoldersPriorityChangedByUserInFoldersTab.InsertRange(0, fldrs);
                    FoldersPriorityChangedByUserInFoldersTab = FoldersPriorityChangedByUserInFoldersTab.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("SetBack_Click", ex, false);
            }
        }
        /// <summary>
        /// set forward for the manual folder priority
        /// </summary>
        /// <param name="lb"></param>
        private void lbSetForward(ListBox lb)
        {
            try
            {
                // The selected item moves one place down, and the last item stays where it is. For
                // lbFolders the move is mirrored in cGlobal.folderPaths.
                int currentIndex = lb.SelectedIndex;
                object currentObject = lb.SelectedItem;
                if (currentIndex < lb.Items.Count - 1)
                {
                    lb.Items.RemoveAt(currentIndex);
                    lb.Items.Insert(currentIndex + 1, currentObject);
                    lb.SelectedIndex = currentIndex + 1;
                    if (lb.Equals(this.lbFolders))
                    {
                        cGlobal.folderPaths.RemoveAt(currentIndex);
                        cGlobal.folderPaths.Insert(currentIndex + 1, currentObject.ToString());
                    }
                }
                if (lb.Equals(this.lbFolders))
                {
                    // Unlike moving up, the selected folders are appended to the end of the
                    // changed-folders list.
                    var selectedFolders = lbFolders.SelectedItems.Cast<string>().ToList();
                    FoldersPriorityChangedByUserInFoldersTab.AddRange(selectedFolders);
                    FoldersPriorityChangedByUserInFoldersTab = FoldersPriorityChangedByUserInFoldersTab.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("SetBack_Click", ex, false);
            }
        }
        #endregion
        /// <summary>
        /// 显示mulitiselection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_AutoMark_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Editable cells in this grid are the rule combo cells. The handler is removed before
            // it is added because the grid reuses its editing control, so this keeps exactly one
            // subscription.
            ComboBox combo = e.Control as ComboBox;
            combo.Enter -= new EventHandler(combox_Enter);
            combo.Enter += new EventHandler(combox_Enter);
        }

        /// <summary>
        /// Opens the option list as soon as the combo gets focus, so with EditOnEnter a single
        /// click shows the choices.
        /// </summary>
        private void combox_Enter(object sender, EventArgs e)
        {
            (sender as ComboBox).DroppedDown = true;
        }
        #endregion

        private void dgv_AutoMark_SelectionChanged(object sender, EventArgs e)
        {

        }
    }
}
