namespace PhotoOrganizer.Forms
{
    partial class FormMarkFiles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle priorityColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle textBoxColumn1Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle textBoxColumn2Style = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMarkFiles));
            this.setForwardForOnlineFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.setBackForOnlineFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnSetToHigh = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSetToLow = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MainPanel = new System.Windows.Forms.Panel();
            this.btnResetSettingsMainBorder = new System.Windows.Forms.cMultiResButton();
            this.m_btn_SaveSettings = new System.Windows.Forms.cMultiResButton();
            this.btnDisplayCurrentSettings = new System.Windows.Forms.cMultiResButton();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.btn_ApplyOnHomeFolders = new System.Windows.Forms.cMultiResButton();
            this.m_rbTabControl = new System.Windows.Forms.TabControl();
            this.tp_ProcessPanel = new System.Windows.Forms.TabPage();
            this.btnAutoMarkDown = new System.Windows.Forms.Button();
            this.btnAutoMarkUp = new System.Windows.Forms.Button();
            this.dgv_AutoMark = new System.Windows.Forms.DataGridView();
            this.colChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPriority = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tp_FormatPanel = new System.Windows.Forms.TabPage();
            this.btnFormatDown = new System.Windows.Forms.Button();
            this.btnFormatUp = new System.Windows.Forms.Button();
            this.lbPhotoExt_List = new System.Windows.Forms.ListBox();
            this.tp_FoldersPanel = new System.Windows.Forms.TabPage();
            this.btnAddFolder = new System.Windows.Forms.cMultiResButton();
            this.tbAddNewFolder = new System.Windows.Forms.ButtonTextBox();
            this.btnFolderDown = new System.Windows.Forms.Button();
            this.btnFolderUp = new System.Windows.Forms.Button();
            this.lbFolders = new System.Windows.Forms.ListBox();
            this.tp_ProtectedFolders = new System.Windows.Forms.TabPage();
            this.btnRemoveSelectedProtectedFolder = new System.Windows.Forms.cMultiResButton();
            this.btnNewRuleForProtectedFolders = new System.Windows.Forms.cMultiResButton();
            this.tb_ProtectedFolders = new System.Windows.Forms.ButtonTextBox();
            this.lvProtectedFolders = new System.Windows.Forms.ListView();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.colIncludeSubFolders = new System.Windows.Forms.ColumnHeader();
            this.cb_includeSubFoldersProtected = new System.Windows.Forms.CheckBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BorderPanel = new PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsFolders.SuspendLayout();
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetSettingsMainBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btn_SaveSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDisplayCurrentSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_ApplyOnHomeFolders)).BeginInit();
            this.m_rbTabControl.SuspendLayout();
            this.tp_ProcessPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_AutoMark)).BeginInit();
            this.tp_FormatPanel.SuspendLayout();
            this.tp_FoldersPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddFolder)).BeginInit();
            this.tp_ProtectedFolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoveSelectedProtectedFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNewRuleForProtectedFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // setForwardForOnlineFolder
            // 
            this.setForwardForOnlineFolder.Name = "setForwardForOnlineFolder";
            this.setForwardForOnlineFolder.Size = new System.Drawing.Size(161, 22);
            this.setForwardForOnlineFolder.Text = "Set forward";
            // 
            // setBackForOnlineFolder
            // 
            this.setBackForOnlineFolder.Name = "setBackForOnlineFolder";
            this.setBackForOnlineFolder.Size = new System.Drawing.Size(161, 22);
            this.setBackForOnlineFolder.Text = "Set back";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(158, 6);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // btnSetToHigh
            // 
            this.btnSetToHigh.Name = "btnSetToHigh";
            this.btnSetToHigh.Size = new System.Drawing.Size(161, 22);
            this.btnSetToHigh.Text = "High priority";
            // 
            // btnSetToLow
            // 
            this.btnSetToLow.Name = "btnSetToLow";
            this.btnSetToLow.Size = new System.Drawing.Size(161, 22);
            this.btnSetToLow.Text = "Low priority";
            // 
            // cmsFolders
            // 
            this.cmsFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSetToLow,
            this.btnSetToHigh,
            this.toolStripSeparator1,
            this.setBackForOnlineFolder,
            this.setForwardForOnlineFolder});
            this.cmsFolders.Name = "cmsFolders";
            this.cmsFolders.Size = new System.Drawing.Size(162, 98);
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.MainPanel.Controls.Add(this.btnResetSettingsMainBorder);
            this.MainPanel.Controls.Add(this.m_btn_SaveSettings);
            this.MainPanel.Controls.Add(this.btnDisplayCurrentSettings);
            this.MainPanel.Controls.Add(this.m_lblTitle);
            this.MainPanel.Controls.Add(this.btn_ApplyOnHomeFolders);
            this.MainPanel.Controls.Add(this.m_rbTabControl);
            this.MainPanel.Location = new System.Drawing.Point(10, 68);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(681, 382);
            this.MainPanel.TabIndex = 2;
            // 
            // btnResetSettingsMainBorder
            // 
            this.btnResetSettingsMainBorder.DecreaseFontSizeAccordingToContent = true;
            this.btnResetSettingsMainBorder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnResetSettingsMainBorder.DisabledFont = null;
            this.btnResetSettingsMainBorder.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnResetSettingsMainBorder.DisabledIcon = null;
            this.btnResetSettingsMainBorder.DownFont = null;
            this.btnResetSettingsMainBorder.DownForeColor = System.Drawing.Color.White;
            this.btnResetSettingsMainBorder.DownIcon = null;
            this.btnResetSettingsMainBorder.DownShiftToBottom = 0;
            this.btnResetSettingsMainBorder.DownShiftToRight = 0;
            this.btnResetSettingsMainBorder.ForeColor = System.Drawing.Color.White;
            this.btnResetSettingsMainBorder.HoverFont = null;
            this.btnResetSettingsMainBorder.HoverForeColor = System.Drawing.Color.White;
            this.btnResetSettingsMainBorder.HoverIcon = null;
            this.btnResetSettingsMainBorder.IconLeft = 10F;
            this.btnResetSettingsMainBorder.IconTop = 0F;
            this.btnResetSettingsMainBorder.ImageContainsDisableImage = false;
            this.btnResetSettingsMainBorder.LeftImage = null;
            this.btnResetSettingsMainBorder.Location = new System.Drawing.Point(23, 343);
            this.btnResetSettingsMainBorder.MiddleImage = TalreLinUI.Properties.Resources.Settings_grey_btn;
            this.btnResetSettingsMainBorder.MinimumFontSize = 7F;
            this.btnResetSettingsMainBorder.Name = "btnResetSettingsMainBorder";
            this.btnResetSettingsMainBorder.NormalFont = null;
            this.btnResetSettingsMainBorder.NormalForeColor = System.Drawing.Color.White;
            this.btnResetSettingsMainBorder.NormalIcon = TalreLinUI.Properties.Resources.reset_icon;
            this.btnResetSettingsMainBorder.RightImage = null;
            this.btnResetSettingsMainBorder.Size = new System.Drawing.Size(172, 32);
            this.btnResetSettingsMainBorder.TabIndex = 33;
            this.btnResetSettingsMainBorder.TabStop = false;
            this.btnResetSettingsMainBorder.Text = "Reset settings";
            this.btnResetSettingsMainBorder.TextLeft = 25F;
            this.btnResetSettingsMainBorder.TextTop = 0F;
            this.btnResetSettingsMainBorder.ThreePartImage = false;
            this.btnResetSettingsMainBorder.UseIconLeft = true;
            this.btnResetSettingsMainBorder.UseIconTop = false;
            this.btnResetSettingsMainBorder.UseTextLeft = true;
            this.btnResetSettingsMainBorder.UseTextTop = false;
            this.btnResetSettingsMainBorder.Click += new System.EventHandler(this.btnResetSettings_Click);
            // 
            // m_btn_SaveSettings
            // 
            this.m_btn_SaveSettings.DecreaseFontSizeAccordingToContent = true;
            this.m_btn_SaveSettings.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_btn_SaveSettings.DisabledFont = null;
            this.m_btn_SaveSettings.DisabledForeColor = System.Drawing.Color.Empty;
            this.m_btn_SaveSettings.DisabledIcon = null;
            this.m_btn_SaveSettings.DownFont = null;
            this.m_btn_SaveSettings.DownForeColor = System.Drawing.Color.White;
            this.m_btn_SaveSettings.DownIcon = null;
            this.m_btn_SaveSettings.DownShiftToBottom = 0;
            this.m_btn_SaveSettings.DownShiftToRight = 0;
            this.m_btn_SaveSettings.ForeColor = System.Drawing.Color.White;
            this.m_btn_SaveSettings.HoverFont = null;
            this.m_btn_SaveSettings.HoverForeColor = System.Drawing.Color.White;
            this.m_btn_SaveSettings.HoverIcon = null;
            this.m_btn_SaveSettings.IconLeft = 10F;
            this.m_btn_SaveSettings.IconTop = 0F;
            this.m_btn_SaveSettings.ImageContainsDisableImage = false;
            this.m_btn_SaveSettings.LeftImage = null;
            this.m_btn_SaveSettings.Location = new System.Drawing.Point(409, 343);
            this.m_btn_SaveSettings.MiddleImage = TalreLinUI.Properties.Resources.Settings_grey_btn;
            this.m_btn_SaveSettings.MinimumFontSize = 7F;
            this.m_btn_SaveSettings.Name = "m_btn_SaveSettings";
            this.m_btn_SaveSettings.NormalFont = null;
            this.m_btn_SaveSettings.NormalForeColor = System.Drawing.Color.White;
            this.m_btn_SaveSettings.NormalIcon = null;
            this.m_btn_SaveSettings.RightImage = null;
            this.m_btn_SaveSettings.Size = new System.Drawing.Size(119, 32);
            this.m_btn_SaveSettings.TabIndex = 32;
            this.m_btn_SaveSettings.TabStop = false;
            this.m_btn_SaveSettings.Text = "Save";
            this.m_btn_SaveSettings.TextLeft = 0F;
            this.m_btn_SaveSettings.TextTop = 0F;
            this.m_btn_SaveSettings.ThreePartImage = false;
            this.m_btn_SaveSettings.UseIconLeft = true;
            this.m_btn_SaveSettings.UseIconTop = false;
            this.m_btn_SaveSettings.UseTextLeft = false;
            this.m_btn_SaveSettings.UseTextTop = false;
            this.m_btn_SaveSettings.Click += new System.EventHandler(this.btn_SaveSettings_Click);
            // 
            // btnDisplayCurrentSettings
            // 
            this.btnDisplayCurrentSettings.DecreaseFontSizeAccordingToContent = true;
            this.btnDisplayCurrentSettings.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDisplayCurrentSettings.DisabledFont = null;
            this.btnDisplayCurrentSettings.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnDisplayCurrentSettings.DisabledIcon = null;
            this.btnDisplayCurrentSettings.DownFont = null;
            this.btnDisplayCurrentSettings.DownForeColor = System.Drawing.Color.White;
            this.btnDisplayCurrentSettings.DownIcon = null;
            this.btnDisplayCurrentSettings.DownShiftToBottom = 0;
            this.btnDisplayCurrentSettings.DownShiftToRight = 0;
            this.btnDisplayCurrentSettings.ForeColor = System.Drawing.Color.White;
            this.btnDisplayCurrentSettings.HoverFont = null;
            this.btnDisplayCurrentSettings.HoverForeColor = System.Drawing.Color.White;
            this.btnDisplayCurrentSettings.HoverIcon = null;
            this.btnDisplayCurrentSettings.IconLeft = 10F;
            this.btnDisplayCurrentSettings.IconTop = 0F;
            this.btnDisplayCurrentSettings.ImageContainsDisableImage = false;
            this.btnDisplayCurrentSettings.LeftImage = null;
            this.btnDisplayCurrentSettings.Location = new System.Drawing.Point(540, 343);
            this.btnDisplayCurrentSettings.MiddleImage = TalreLinUI.Properties.Resources.Settings_blue_btn;
            this.btnDisplayCurrentSettings.MinimumFontSize = 7F;
            this.btnDisplayCurrentSettings.Name = "btnDisplayCurrentSettings";
            this.btnDisplayCurrentSettings.NormalFont = null;
            this.btnDisplayCurrentSettings.NormalForeColor = System.Drawing.Color.White;
            this.btnDisplayCurrentSettings.NormalIcon = null;
            this.btnDisplayCurrentSettings.RightImage = null;
            this.btnDisplayCurrentSettings.Size = new System.Drawing.Size(119, 32);
            this.btnDisplayCurrentSettings.TabIndex = 31;
            this.btnDisplayCurrentSettings.TabStop = false;
            this.btnDisplayCurrentSettings.Text = "Display settings";
            this.btnDisplayCurrentSettings.TextLeft = 0F;
            this.btnDisplayCurrentSettings.TextTop = 0F;
            this.btnDisplayCurrentSettings.ThreePartImage = false;
            this.btnDisplayCurrentSettings.UseIconLeft = true;
            this.btnDisplayCurrentSettings.UseIconTop = false;
            this.btnDisplayCurrentSettings.UseTextLeft = false;
            this.btnDisplayCurrentSettings.UseTextTop = false;
            this.btnDisplayCurrentSettings.Click += new System.EventHandler(this.pbCloseBorderInfo_Click);
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitle.ForeColor = System.Drawing.Color.White;
            this.m_lblTitle.Location = new System.Drawing.Point(24, 13);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Padding = new System.Windows.Forms.Padding(2);
            this.m_lblTitle.Size = new System.Drawing.Size(171, 23);
            this.m_lblTitle.TabIndex = 29;
            this.m_lblTitle.Text = "Choose an automatic action";
            // 
            // btn_ApplyOnHomeFolders
            // 
            this.btn_ApplyOnHomeFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ApplyOnHomeFolders.DecreaseFontSizeAccordingToContent = true;
            this.btn_ApplyOnHomeFolders.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_ApplyOnHomeFolders.DisabledFont = null;
            this.btn_ApplyOnHomeFolders.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_ApplyOnHomeFolders.DisabledIcon = null;
            this.btn_ApplyOnHomeFolders.DownFont = null;
            this.btn_ApplyOnHomeFolders.DownForeColor = System.Drawing.Color.Empty;
            this.btn_ApplyOnHomeFolders.DownIcon = null;
            this.btn_ApplyOnHomeFolders.HoverFont = null;
            this.btn_ApplyOnHomeFolders.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_ApplyOnHomeFolders.HoverIcon = null;
            this.btn_ApplyOnHomeFolders.IconLeft = 0F;
            this.btn_ApplyOnHomeFolders.IconTop = 0F;
            this.btn_ApplyOnHomeFolders.ImageContainsDisableImage = false;
            this.btn_ApplyOnHomeFolders.LeftImage = TalreLinUI.Properties.Resources.grey_btn_sm_left;
            this.btn_ApplyOnHomeFolders.Location = new System.Drawing.Point(293, 338);
            this.btn_ApplyOnHomeFolders.MiddleImage = TalreLinUI.Properties.Resources.grey_btn_sm_mid;
            this.btn_ApplyOnHomeFolders.MinimumFontSize = 7F;
            this.btn_ApplyOnHomeFolders.Name = "btn_ApplyOnHomeFolders";
            this.btn_ApplyOnHomeFolders.NormalFont = null;
            this.btn_ApplyOnHomeFolders.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_ApplyOnHomeFolders.NormalIcon = null;
            this.btn_ApplyOnHomeFolders.RightImage = TalreLinUI.Properties.Resources.grey_btn_sm_right;
            this.btn_ApplyOnHomeFolders.Size = new System.Drawing.Size(75, 23);
            this.btn_ApplyOnHomeFolders.TabIndex = 25;
            this.btn_ApplyOnHomeFolders.TabStop = false;
            this.btn_ApplyOnHomeFolders.Text = "Apply";
            this.btn_ApplyOnHomeFolders.TextLeft = 0F;
            this.btn_ApplyOnHomeFolders.TextTop = 0F;
            this.btn_ApplyOnHomeFolders.ThreePartImage = true;
            this.btn_ApplyOnHomeFolders.UseIconLeft = false;
            this.btn_ApplyOnHomeFolders.UseIconTop = false;
            this.btn_ApplyOnHomeFolders.UseTextLeft = false;
            this.btn_ApplyOnHomeFolders.UseTextTop = false;
            this.btn_ApplyOnHomeFolders.Visible = false;
            // 
            // m_rbTabControl
            // 
            this.m_rbTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_rbTabControl.Controls.Add(this.tp_ProcessPanel);
            this.m_rbTabControl.Controls.Add(this.tp_FormatPanel);
            this.m_rbTabControl.Controls.Add(this.tp_FoldersPanel);
            this.m_rbTabControl.Controls.Add(this.tp_ProtectedFolders);
            this.m_rbTabControl.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.m_rbTabControl.Location = new System.Drawing.Point(23, 42);
            this.m_rbTabControl.Name = "m_rbTabControl";
            this.m_rbTabControl.SelectedIndex = 0;
            this.m_rbTabControl.Size = new System.Drawing.Size(635, 278);
            this.m_rbTabControl.TabIndex = 28;
            // 
            // tp_ProcessPanel
            // 
            this.tp_ProcessPanel.Controls.Add(this.btnAutoMarkDown);
            this.tp_ProcessPanel.Controls.Add(this.btnAutoMarkUp);
            this.tp_ProcessPanel.Controls.Add(this.dgv_AutoMark);
            this.tp_ProcessPanel.Location = new System.Drawing.Point(4, 24);
            this.tp_ProcessPanel.Name = "tp_ProcessPanel";
            this.tp_ProcessPanel.Padding = new System.Windows.Forms.Padding(12, 12, 12, 8);
            this.tp_ProcessPanel.Size = new System.Drawing.Size(627, 250);
            this.tp_ProcessPanel.TabIndex = 0;
            this.tp_ProcessPanel.Text = "Process";
            this.tp_ProcessPanel.UseVisualStyleBackColor = true;
            // 
            // btnAutoMarkDown
            // 
            this.btnAutoMarkDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoMarkDown.BackgroundImage = TalreLinUI.Properties.Resources.arrowDown;
            this.btnAutoMarkDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAutoMarkDown.Location = new System.Drawing.Point(577, 48);
            this.btnAutoMarkDown.Name = "btnAutoMarkDown";
            this.btnAutoMarkDown.Size = new System.Drawing.Size(35, 35);
            this.btnAutoMarkDown.TabIndex = 8;
            this.btnAutoMarkDown.UseVisualStyleBackColor = true;
            this.btnAutoMarkDown.Click += new System.EventHandler(this.btnSetToLow_Click);
            // 
            // btnAutoMarkUp
            // 
            this.btnAutoMarkUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoMarkUp.BackgroundImage = TalreLinUI.Properties.Resources.arrowUp;
            this.btnAutoMarkUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAutoMarkUp.Location = new System.Drawing.Point(577, 7);
            this.btnAutoMarkUp.Name = "btnAutoMarkUp";
            this.btnAutoMarkUp.Size = new System.Drawing.Size(35, 35);
            this.btnAutoMarkUp.TabIndex = 7;
            this.btnAutoMarkUp.UseVisualStyleBackColor = true;
            this.btnAutoMarkUp.Click += new System.EventHandler(this.btnSetToHigh_Click);
            // 
            // dgv_AutoMark
            // 
            this.dgv_AutoMark.AllowUserToAddRows = false;
            this.dgv_AutoMark.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.dgv_AutoMark.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgv_AutoMark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_AutoMark.BackgroundColor = System.Drawing.Color.White;
            this.dgv_AutoMark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_AutoMark.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv_AutoMark.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_AutoMark.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChecked,
            this.colPriority,
            this.colName,
            this.colRule});
            this.dgv_AutoMark.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_AutoMark.GridColor = System.Drawing.Color.White;
            this.dgv_AutoMark.Location = new System.Drawing.Point(14, 7);
            this.dgv_AutoMark.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_AutoMark.MultiSelect = false;
            this.dgv_AutoMark.Name = "dgv_AutoMark";
            this.dgv_AutoMark.RowHeadersVisible = false;
            this.dgv_AutoMark.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_AutoMark.ShowRowErrors = false;
            this.dgv_AutoMark.Size = new System.Drawing.Size(550, 224);
            this.dgv_AutoMark.TabIndex = 6;
            this.dgv_AutoMark.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_AutoMark_CellMouseUp);
            this.dgv_AutoMark.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_AutoMark_CellValueChanged);
            this.dgv_AutoMark.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_AutoMark_EditingControlShowing);
            this.dgv_AutoMark.SelectionChanged += new System.EventHandler(this.dgv_AutoMark_SelectionChanged);
            this.dgv_AutoMark.Paint += new System.Windows.Forms.PaintEventHandler(this.BorderPanel_Paint);
            // 
            // colChecked
            // 
            this.colChecked.Frozen = true;
            this.colChecked.HeaderText = "";
            this.colChecked.Name = "colChecked";
            this.colChecked.Width = 34;
            // 
            // colPriority
            // 
            priorityColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colPriority.DefaultCellStyle = priorityColumnStyle;
            this.colPriority.Frozen = true;
            this.colPriority.HeaderText = "Priority";
            this.colPriority.Name = "colPriority";
            this.colPriority.ReadOnly = true;
            this.colPriority.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPriority.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPriority.Width = 60;
            // 
            // colName
            // 
            this.colName.Frozen = true;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 150;
            // 
            // colRule
            // 
            this.colRule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colRule.HeaderText = "Rule";
            this.colRule.Name = "colRule";
            this.colRule.ReadOnly = true;
            this.colRule.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colRule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRule.ToolTipText = "Rule";
            this.colRule.Width = 316;
            // 
            // tp_FormatPanel
            // 
            this.tp_FormatPanel.Controls.Add(this.btnFormatDown);
            this.tp_FormatPanel.Controls.Add(this.btnFormatUp);
            this.tp_FormatPanel.Controls.Add(this.lbPhotoExt_List);
            this.tp_FormatPanel.Location = new System.Drawing.Point(4, 24);
            this.tp_FormatPanel.Name = "tp_FormatPanel";
            this.tp_FormatPanel.Padding = new System.Windows.Forms.Padding(12, 12, 12, 8);
            this.tp_FormatPanel.Size = new System.Drawing.Size(627, 250);
            this.tp_FormatPanel.TabIndex = 1;
            this.tp_FormatPanel.Text = "Formats";
            this.tp_FormatPanel.UseVisualStyleBackColor = true;
            // 
            // btnFormatDown
            // 
            this.btnFormatDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFormatDown.BackgroundImage = TalreLinUI.Properties.Resources.arrowDown;
            this.btnFormatDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFormatDown.Location = new System.Drawing.Point(587, 48);
            this.btnFormatDown.Name = "btnFormatDown";
            this.btnFormatDown.Size = new System.Drawing.Size(35, 35);
            this.btnFormatDown.TabIndex = 5;
            this.btnFormatDown.UseVisualStyleBackColor = true;
            this.btnFormatDown.Click += new System.EventHandler(this.setBackForFormat_Click);
            // 
            // btnFormatUp
            // 
            this.btnFormatUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFormatUp.BackgroundImage = TalreLinUI.Properties.Resources.arrowUp;
            this.btnFormatUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFormatUp.Location = new System.Drawing.Point(587, 7);
            this.btnFormatUp.Name = "btnFormatUp";
            this.btnFormatUp.Size = new System.Drawing.Size(35, 35);
            this.btnFormatUp.TabIndex = 4;
            this.btnFormatUp.UseVisualStyleBackColor = true;
            this.btnFormatUp.Click += new System.EventHandler(this.setForwardForFormat_Click);
            // 
            // lbPhotoExt_List
            // 
            this.lbPhotoExt_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPhotoExt_List.FormattingEnabled = true;
            this.lbPhotoExt_List.ItemHeight = 15;
            this.lbPhotoExt_List.Location = new System.Drawing.Point(14, 7);
            this.lbPhotoExt_List.Name = "lbPhotoExt_List";
            this.lbPhotoExt_List.Size = new System.Drawing.Size(560, 229);
            this.lbPhotoExt_List.TabIndex = 3;
            // 
            // tp_FoldersPanel
            // 
            this.tp_FoldersPanel.Controls.Add(this.btnAddFolder);
            this.tp_FoldersPanel.Controls.Add(this.tbAddNewFolder);
            this.tp_FoldersPanel.Controls.Add(this.btnFolderDown);
            this.tp_FoldersPanel.Controls.Add(this.btnFolderUp);
            this.tp_FoldersPanel.Controls.Add(this.lbFolders);
            this.tp_FoldersPanel.Location = new System.Drawing.Point(4, 24);
            this.tp_FoldersPanel.Name = "tp_FoldersPanel";
            this.tp_FoldersPanel.Padding = new System.Windows.Forms.Padding(12, 12, 12, 8);
            this.tp_FoldersPanel.Size = new System.Drawing.Size(627, 250);
            this.tp_FoldersPanel.TabIndex = 2;
            this.tp_FoldersPanel.Text = "Folders priority";
            this.tp_FoldersPanel.UseVisualStyleBackColor = true;
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.DecreaseFontSizeAccordingToContent = true;
            this.btnAddFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAddFolder.DisabledFont = null;
            this.btnAddFolder.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnAddFolder.DisabledIcon = null;
            this.btnAddFolder.DownFont = null;
            this.btnAddFolder.DownForeColor = System.Drawing.Color.White;
            this.btnAddFolder.DownIcon = null;
            this.btnAddFolder.DownShiftToBottom = 0;
            this.btnAddFolder.DownShiftToRight = 0;
            this.btnAddFolder.ForeColor = System.Drawing.Color.White;
            this.btnAddFolder.HoverFont = null;
            this.btnAddFolder.HoverForeColor = System.Drawing.Color.White;
            this.btnAddFolder.HoverIcon = null;
            this.btnAddFolder.IconLeft = 10F;
            this.btnAddFolder.IconTop = 0F;
            this.btnAddFolder.ImageContainsDisableImage = false;
            this.btnAddFolder.LeftImage = null;
            this.btnAddFolder.Location = new System.Drawing.Point(552, 222);
            this.btnAddFolder.MiddleImage = TalreLinUI.Properties.Resources.Settings_grey_btn;
            this.btnAddFolder.MinimumFontSize = 7F;
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.NormalFont = null;
            this.btnAddFolder.NormalForeColor = System.Drawing.Color.White;
            this.btnAddFolder.NormalIcon = null;
            this.btnAddFolder.RightImage = null;
            this.btnAddFolder.Size = new System.Drawing.Size(75, 23);
            this.btnAddFolder.TabIndex = 34;
            this.btnAddFolder.TabStop = false;
            this.btnAddFolder.Text = "Add";
            this.btnAddFolder.TextLeft = 0F;
            this.btnAddFolder.TextTop = 0F;
            this.btnAddFolder.ThreePartImage = false;
            this.btnAddFolder.UseIconLeft = true;
            this.btnAddFolder.UseIconTop = false;
            this.btnAddFolder.UseTextLeft = false;
            this.btnAddFolder.UseTextTop = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddProtectedFolder_Click);
            // 
            // tbAddNewFolder
            // 
            this.tbAddNewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAddNewFolder.Location = new System.Drawing.Point(15, 187);
            this.tbAddNewFolder.Name = "tbAddNewFolder";
            this.tbAddNewFolder.Size = new System.Drawing.Size(613, 23);
            this.tbAddNewFolder.TabIndex = 11;
            // 
            // btnFolderDown
            // 
            this.btnFolderDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderDown.BackgroundImage = TalreLinUI.Properties.Resources.arrowDown;
            this.btnFolderDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFolderDown.Location = new System.Drawing.Point(587, 48);
            this.btnFolderDown.Name = "btnFolderDown";
            this.btnFolderDown.Size = new System.Drawing.Size(35, 35);
            this.btnFolderDown.TabIndex = 8;
            this.btnFolderDown.UseVisualStyleBackColor = true;
            this.btnFolderDown.Click += new System.EventHandler(this.setForwardForOnlineFolder_Click);
            // 
            // btnFolderUp
            // 
            this.btnFolderUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderUp.BackgroundImage = TalreLinUI.Properties.Resources.arrowUp;
            this.btnFolderUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFolderUp.Location = new System.Drawing.Point(587, 7);
            this.btnFolderUp.Name = "btnFolderUp";
            this.btnFolderUp.Size = new System.Drawing.Size(35, 35);
            this.btnFolderUp.TabIndex = 7;
            this.btnFolderUp.UseVisualStyleBackColor = true;
            this.btnFolderUp.Click += new System.EventHandler(this.setBackForOnlineFolder_Click);
            // 
            // lbFolders
            // 
            this.lbFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFolders.ContextMenuStrip = this.cmsFolders;
            this.lbFolders.FormattingEnabled = true;
            this.lbFolders.ItemHeight = 15;
            this.lbFolders.Location = new System.Drawing.Point(14, 7);
            this.lbFolders.Name = "lbFolders";
            this.lbFolders.Size = new System.Drawing.Size(560, 169);
            this.lbFolders.TabIndex = 6;
            // 
            // tp_ProtectedFolders
            // 
            this.tp_ProtectedFolders.Controls.Add(this.btnRemoveSelectedProtectedFolder);
            this.tp_ProtectedFolders.Controls.Add(this.btnNewRuleForProtectedFolders);
            this.tp_ProtectedFolders.Controls.Add(this.tb_ProtectedFolders);
            this.tp_ProtectedFolders.Controls.Add(this.lvProtectedFolders);
            this.tp_ProtectedFolders.Controls.Add(this.cb_includeSubFoldersProtected);
            this.tp_ProtectedFolders.Location = new System.Drawing.Point(4, 24);
            this.tp_ProtectedFolders.Name = "tp_ProtectedFolders";
            this.tp_ProtectedFolders.Padding = new System.Windows.Forms.Padding(12, 12, 12, 8);
            this.tp_ProtectedFolders.Size = new System.Drawing.Size(627, 250);
            this.tp_ProtectedFolders.TabIndex = 4;
            this.tp_ProtectedFolders.Text = "Protected folders";
            this.tp_ProtectedFolders.UseVisualStyleBackColor = true;
            // 
            // btnRemoveSelectedProtectedFolder
            // 
            this.btnRemoveSelectedProtectedFolder.DecreaseFontSizeAccordingToContent = true;
            this.btnRemoveSelectedProtectedFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRemoveSelectedProtectedFolder.DisabledFont = null;
            this.btnRemoveSelectedProtectedFolder.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnRemoveSelectedProtectedFolder.DisabledIcon = null;
            this.btnRemoveSelectedProtectedFolder.DownFont = null;
            this.btnRemoveSelectedProtectedFolder.DownForeColor = System.Drawing.Color.White;
            this.btnRemoveSelectedProtectedFolder.DownIcon = null;
            this.btnRemoveSelectedProtectedFolder.DownShiftToBottom = 0;
            this.btnRemoveSelectedProtectedFolder.DownShiftToRight = 0;
            this.btnRemoveSelectedProtectedFolder.ForeColor = System.Drawing.Color.White;
            this.btnRemoveSelectedProtectedFolder.HoverFont = null;
            this.btnRemoveSelectedProtectedFolder.HoverForeColor = System.Drawing.Color.White;
            this.btnRemoveSelectedProtectedFolder.HoverIcon = null;
            this.btnRemoveSelectedProtectedFolder.IconLeft = 10F;
            this.btnRemoveSelectedProtectedFolder.IconTop = 0F;
            this.btnRemoveSelectedProtectedFolder.ImageContainsDisableImage = false;
            this.btnRemoveSelectedProtectedFolder.LeftImage = null;
            this.btnRemoveSelectedProtectedFolder.Location = new System.Drawing.Point(465, 222);
            this.btnRemoveSelectedProtectedFolder.MiddleImage = TalreLinUI.Properties.Resources.Settings_grey_btn;
            this.btnRemoveSelectedProtectedFolder.MinimumFontSize = 7F;
            this.btnRemoveSelectedProtectedFolder.Name = "btnRemoveSelectedProtectedFolder";
            this.btnRemoveSelectedProtectedFolder.NormalFont = null;
            this.btnRemoveSelectedProtectedFolder.NormalForeColor = System.Drawing.Color.White;
            this.btnRemoveSelectedProtectedFolder.NormalIcon = null;
            this.btnRemoveSelectedProtectedFolder.RightImage = null;
            this.btnRemoveSelectedProtectedFolder.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveSelectedProtectedFolder.TabIndex = 36;
            this.btnRemoveSelectedProtectedFolder.TabStop = false;
            this.btnRemoveSelectedProtectedFolder.Text = "Remove";
            this.btnRemoveSelectedProtectedFolder.TextLeft = 0F;
            this.btnRemoveSelectedProtectedFolder.TextTop = 0F;
            this.btnRemoveSelectedProtectedFolder.ThreePartImage = false;
            this.btnRemoveSelectedProtectedFolder.UseIconLeft = true;
            this.btnRemoveSelectedProtectedFolder.UseIconTop = false;
            this.btnRemoveSelectedProtectedFolder.UseTextLeft = false;
            this.btnRemoveSelectedProtectedFolder.UseTextTop = false;
            this.btnRemoveSelectedProtectedFolder.Click += new System.EventHandler(this.btnRemoveSelectedProtectedFolder_Click);
            // 
            // btnNewRuleForProtectedFolders
            // 
            this.btnNewRuleForProtectedFolders.DecreaseFontSizeAccordingToContent = true;
            this.btnNewRuleForProtectedFolders.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnNewRuleForProtectedFolders.DisabledFont = null;
            this.btnNewRuleForProtectedFolders.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnNewRuleForProtectedFolders.DisabledIcon = null;
            this.btnNewRuleForProtectedFolders.DownFont = null;
            this.btnNewRuleForProtectedFolders.DownForeColor = System.Drawing.Color.White;
            this.btnNewRuleForProtectedFolders.DownIcon = null;
            this.btnNewRuleForProtectedFolders.DownShiftToBottom = 0;
            this.btnNewRuleForProtectedFolders.DownShiftToRight = 0;
            this.btnNewRuleForProtectedFolders.ForeColor = System.Drawing.Color.White;
            this.btnNewRuleForProtectedFolders.HoverFont = null;
            this.btnNewRuleForProtectedFolders.HoverForeColor = System.Drawing.Color.White;
            this.btnNewRuleForProtectedFolders.HoverIcon = null;
            this.btnNewRuleForProtectedFolders.IconLeft = 10F;
            this.btnNewRuleForProtectedFolders.IconTop = 0F;
            this.btnNewRuleForProtectedFolders.ImageContainsDisableImage = false;
            this.btnNewRuleForProtectedFolders.LeftImage = null;
            this.btnNewRuleForProtectedFolders.Location = new System.Drawing.Point(552, 222);
            this.btnNewRuleForProtectedFolders.MiddleImage = TalreLinUI.Properties.Resources.Settings_grey_btn;
            this.btnNewRuleForProtectedFolders.MinimumFontSize = 7F;
            this.btnNewRuleForProtectedFolders.Name = "btnNewRuleForProtectedFolders";
            this.btnNewRuleForProtectedFolders.NormalFont = null;
            this.btnNewRuleForProtectedFolders.NormalForeColor = System.Drawing.Color.White;
            this.btnNewRuleForProtectedFolders.NormalIcon = null;
            this.btnNewRuleForProtectedFolders.RightImage = null;
            this.btnNewRuleForProtectedFolders.Size = new System.Drawing.Size(75, 23);
            this.btnNewRuleForProtectedFolders.TabIndex = 35;
            this.btnNewRuleForProtectedFolders.TabStop = false;
            this.btnNewRuleForProtectedFolders.Text = "Add";
            this.btnNewRuleForProtectedFolders.TextLeft = 0F;
            this.btnNewRuleForProtectedFolders.TextTop = 0F;
            this.btnNewRuleForProtectedFolders.ThreePartImage = false;
            this.btnNewRuleForProtectedFolders.UseIconLeft = true;
            this.btnNewRuleForProtectedFolders.UseIconTop = false;
            this.btnNewRuleForProtectedFolders.UseTextLeft = false;
            this.btnNewRuleForProtectedFolders.UseTextTop = false;
            this.btnNewRuleForProtectedFolders.Click += new System.EventHandler(this.btnNewRuleForProtectedFolders_Click);
            // 
            // tb_ProtectedFolders
            // 
            this.tb_ProtectedFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ProtectedFolders.Location = new System.Drawing.Point(15, 187);
            this.tb_ProtectedFolders.Name = "tb_ProtectedFolders";
            this.tb_ProtectedFolders.Size = new System.Drawing.Size(613, 23);
            this.tb_ProtectedFolders.TabIndex = 12;
            // 
            // lvProtectedFolders
            // 
            this.lvProtectedFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProtectedFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPath,
            this.colIncludeSubFolders});
            this.lvProtectedFolders.FullRowSelect = true;
            this.lvProtectedFolders.Location = new System.Drawing.Point(14, 7);
            this.lvProtectedFolders.Name = "lvProtectedFolders";
            this.lvProtectedFolders.Size = new System.Drawing.Size(610, 169);
            this.lvProtectedFolders.TabIndex = 8;
            this.lvProtectedFolders.UseCompatibleStateImageBehavior = false;
            this.lvProtectedFolders.View = System.Windows.Forms.View.Details;
            // 
            // colPath
            // 
            this.colPath.Text = "Path";
            this.colPath.Width = 400;
            // 
            // colIncludeSubFolders
            // 
            this.colIncludeSubFolders.Text = "Type";
            this.colIncludeSubFolders.Width = 150;
            // 
            // cb_includeSubFoldersProtected
            // 
            this.cb_includeSubFoldersProtected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_includeSubFoldersProtected.AutoSize = true;
            this.cb_includeSubFoldersProtected.Checked = true;
            this.cb_includeSubFoldersProtected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_includeSubFoldersProtected.Location = new System.Drawing.Point(14, 224);
            this.cb_includeSubFoldersProtected.Name = "cb_includeSubFoldersProtected";
            this.cb_includeSubFoldersProtected.Size = new System.Drawing.Size(186, 19);
            this.cb_includeSubFoldersProtected.TabIndex = 7;
            this.cb_includeSubFoldersProtected.Text = "Include subfolders";
            this.cb_includeSubFoldersProtected.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            textBoxColumn1Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = textBoxColumn1Style;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Priority";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            textBoxColumn2Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = textBoxColumn2Style;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.HeaderText = "Rule";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.ToolTipText = "Rule";
            // 
            // BorderPanel
            // 
            this.BorderPanel.BackColor = System.Drawing.Color.Transparent;
            this.BorderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BorderPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BorderPanel.Location = new System.Drawing.Point(0, 0);
            this.BorderPanel.Name = "BorderPanel";
            this.BorderPanel.Size = new System.Drawing.Size(701, 460);
            this.BorderPanel.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "Name";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.HeaderText = "Rule";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FormMarkFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(52, 53, 55);
            this.ClientSize = new System.Drawing.Size(701, 460);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.BorderPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMarkFiles";
            this.ShowInTaskbar = false;
            this.Text = "FormMarkFiles";
            this.Load += new System.EventHandler(this.FormMarkFiles_Load);
            this.cmsFolders.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnResetSettingsMainBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btn_SaveSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDisplayCurrentSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_ApplyOnHomeFolders)).EndInit();
            this.m_rbTabControl.ResumeLayout(false);
            this.tp_ProcessPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_AutoMark)).EndInit();
            this.tp_FormatPanel.ResumeLayout(false);
            this.tp_FoldersPanel.ResumeLayout(false);
            this.tp_FoldersPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddFolder)).EndInit();
            this.tp_ProtectedFolders.ResumeLayout(false);
            this.tp_ProtectedFolders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoveSelectedProtectedFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNewRuleForProtectedFolders)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripMenuItem setForwardForOnlineFolder;
        private System.Windows.Forms.ToolStripMenuItem setBackForOnlineFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem btnSetToHigh;
        private System.Windows.Forms.ToolStripMenuItem btnSetToLow;
        private System.Windows.Forms.ContextMenuStrip cmsFolders;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder BorderPanel;
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.cMultiResButton btn_ApplyOnHomeFolders;
        private System.Windows.Forms.TabControl m_rbTabControl;
        private System.Windows.Forms.TabPage tp_ProcessPanel;
        private System.Windows.Forms.Button btnAutoMarkDown;
        private System.Windows.Forms.Button btnAutoMarkUp;
        public System.Windows.Forms.DataGridView dgv_AutoMark;
        private System.Windows.Forms.TabPage tp_FormatPanel;
        private System.Windows.Forms.Button btnFormatDown;
        private System.Windows.Forms.Button btnFormatUp;
        private System.Windows.Forms.ListBox lbPhotoExt_List;
        private System.Windows.Forms.TabPage tp_FoldersPanel;
        private System.Windows.Forms.ButtonTextBox tbAddNewFolder;
        private System.Windows.Forms.Button btnFolderDown;
        private System.Windows.Forms.Button btnFolderUp;
        public System.Windows.Forms.ListBox lbFolders;
        private System.Windows.Forms.TabPage tp_ProtectedFolders;
        private System.Windows.Forms.ButtonTextBox tb_ProtectedFolders;
        private System.Windows.Forms.ListView lvProtectedFolders;
        private System.Windows.Forms.ColumnHeader colPath;
        private System.Windows.Forms.ColumnHeader colIncludeSubFolders;
        private System.Windows.Forms.CheckBox cb_includeSubFoldersProtected;
        private System.Windows.Forms.cMultiResButton btnDisplayCurrentSettings;
        private System.Windows.Forms.cMultiResButton btnResetSettingsMainBorder;
        private System.Windows.Forms.cMultiResButton m_btn_SaveSettings;
        private System.Windows.Forms.cMultiResButton btnAddFolder;
        private System.Windows.Forms.cMultiResButton btnNewRuleForProtectedFolders;
        private System.Windows.Forms.cMultiResButton btnRemoveSelectedProtectedFolder;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChecked;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPriority;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRule;
    }
}
