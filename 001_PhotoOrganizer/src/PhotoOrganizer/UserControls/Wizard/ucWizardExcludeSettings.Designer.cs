namespace PhotoOrganizer.UserControls.Wizard
{
	partial class ucWizardExcludeSettings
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucWizardExcludeSettings));
			this.dgv_ExcludedFolders = new System.Windows.Forms.DataGridView();
			this.columnExcludedFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.domainUpDownFileSize = new System.Windows.Forms.DomainUpDown();
			this.numericUpDownMinFileSize = new System.Windows.Forms.NumericUpDown();
			this.labelMinFileSize = new System.Windows.Forms.Label();
			this.labelExcludeFolder = new System.Windows.Forms.Label();
			this.labelExcludedFileName = new System.Windows.Forms.Label();
			this.dgv_ExcludeFile = new System.Windows.Forms.DataGridView();
			this.columnExcludedFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textBoxExcludeFileName = new System.Windows.Forms.TextBox();
			this.panelExcludeFolders = new System.Windows.Forms.Panel();
			this.panelExcludeFoldersHeader = new System.Windows.Forms.Panel();
			this.bt_DeleteExcludedFolder = new System.Windows.Forms.Button();
			this.bt_AddExcludedFolder = new System.Windows.Forms.cMultiResButton();
			this.panelExcludeFiles = new System.Windows.Forms.Panel();
			this.panelExcludeFilesHeader = new System.Windows.Forms.Panel();
			this.flowLayoutPanelExcludeFiles = new System.Windows.Forms.FlowLayoutPanel();
			this.labelFileSize = new System.Windows.Forms.Label();
			this.panelExcludeFilesButtons = new System.Windows.Forms.Panel();
			this.bt_AddExcludeFile = new System.Windows.Forms.cMultiResButton();
			this.bt_ResetFileNames = new System.Windows.Forms.cMultiResButton();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bt_DeleteExcludedFile = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgv_ExcludedFolders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinFileSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgv_ExcludeFile)).BeginInit();
			this.panelExcludeFolders.SuspendLayout();
			this.panelExcludeFoldersHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bt_AddExcludedFolder)).BeginInit();
			this.panelExcludeFiles.SuspendLayout();
			this.panelExcludeFilesHeader.SuspendLayout();
			this.flowLayoutPanelExcludeFiles.SuspendLayout();
			this.panelExcludeFilesButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bt_AddExcludeFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bt_ResetFileNames)).BeginInit();
			this.SuspendLayout();
			// 
			// dgv_ExcludedFolders
			// 
			this.dgv_ExcludedFolders.AllowUserToAddRows = false;
			this.dgv_ExcludedFolders.AllowUserToDeleteRows = false;
			this.dgv_ExcludedFolders.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(253, 251, 252);
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
			this.dgv_ExcludedFolders.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dgv_ExcludedFolders.BackgroundColor = System.Drawing.Color.White;
			this.dgv_ExcludedFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgv_ExcludedFolders.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.dgv_ExcludedFolders.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dgv_ExcludedFolders.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(255, 242, 214);
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(78, 73, 64);
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(255, 242, 214);
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(78, 73, 64);
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgv_ExcludedFolders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgv_ExcludedFolders.ColumnHeadersHeight = 27;
			this.dgv_ExcludedFolders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgv_ExcludedFolders.ColumnHeadersVisible = false;
			this.dgv_ExcludedFolders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnExcludedFolder});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_ExcludedFolders.DefaultCellStyle = dataGridViewCellStyle3;
			this.dgv_ExcludedFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgv_ExcludedFolders.EnableHeadersVisualStyles = false;
			this.dgv_ExcludedFolders.GridColor = System.Drawing.Color.FromArgb(238, 238, 238);
			this.dgv_ExcludedFolders.Location = new System.Drawing.Point(1, 28);
			this.dgv_ExcludedFolders.Margin = new System.Windows.Forms.Padding(0);
			this.dgv_ExcludedFolders.Name = "dgv_ExcludedFolders";
			this.dgv_ExcludedFolders.ReadOnly = true;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(255, 242, 214);
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(255, 242, 214);
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgv_ExcludedFolders.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.dgv_ExcludedFolders.RowHeadersVisible = false;
			this.dgv_ExcludedFolders.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.dgv_ExcludedFolders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgv_ExcludedFolders.Size = new System.Drawing.Size(723, 98);
			this.dgv_ExcludedFolders.TabIndex = 42;
			// 
			// columnExcludedFolder
			// 
			this.columnExcludedFolder.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.columnExcludedFolder.Frozen = true;
			this.columnExcludedFolder.HeaderText = "Excluded Folders";
			this.columnExcludedFolder.Name = "columnExcludedFolder";
			this.columnExcludedFolder.ReadOnly = true;
			this.columnExcludedFolder.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.columnExcludedFolder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.columnExcludedFolder.Width = 722;
			// 
			// domainUpDownFileSize
			// 
			this.domainUpDownFileSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.domainUpDownFileSize.Items.Add("KB");
			this.domainUpDownFileSize.Items.Add("MB");
			this.domainUpDownFileSize.Location = new System.Drawing.Point(266, 311);
			this.domainUpDownFileSize.Name = "domainUpDownFileSize";
			this.domainUpDownFileSize.ReadOnly = true;
			this.domainUpDownFileSize.Size = new System.Drawing.Size(41, 22);
			this.domainUpDownFileSize.TabIndex = 47;
			this.domainUpDownFileSize.Text = "KB";
			this.domainUpDownFileSize.TextChanged += new System.EventHandler(this.domainUpDownFileSize_TextChanged);
			// 
			// numericUpDownMinFileSize
			// 
			this.numericUpDownMinFileSize.Location = new System.Drawing.Point(210, 311);
			this.numericUpDownMinFileSize.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.numericUpDownMinFileSize.Name = "numericUpDownMinFileSize";
			this.numericUpDownMinFileSize.Size = new System.Drawing.Size(51, 22);
			this.numericUpDownMinFileSize.TabIndex = 46;
			this.numericUpDownMinFileSize.Value = new decimal(new int[] {
			20,
			0,
			0,
			0});
			this.numericUpDownMinFileSize.ValueChanged += new System.EventHandler(this.numericUpDownMinFileSize_ValueChanged);
			this.numericUpDownMinFileSize.Leave += new System.EventHandler(this.numericUpDownMinFileSize_Leave);
			// 
			// labelMinFileSize
			// 
			this.labelMinFileSize.AutoSize = true;
			this.labelMinFileSize.Location = new System.Drawing.Point(9, 313);
			this.labelMinFileSize.Margin = new System.Windows.Forms.Padding(0);
			this.labelMinFileSize.Name = "labelMinFileSize";
			this.labelMinFileSize.Size = new System.Drawing.Size(186, 13);
			this.labelMinFileSize.TabIndex = 45;
			this.labelMinFileSize.Text = "Minimum file size";
			// 
			// labelExcludeFolder
			// 
			this.labelExcludeFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelExcludeFolder.AutoSize = true;
			this.labelExcludeFolder.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.labelExcludeFolder.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
			this.labelExcludeFolder.Location = new System.Drawing.Point(3, 5);
			this.labelExcludeFolder.Name = "labelExcludeFolder";
			this.labelExcludeFolder.Size = new System.Drawing.Size(112, 17);
			this.labelExcludeFolder.TabIndex = 48;
			this.labelExcludeFolder.Text = "Exclude Folders";
			// 
			// labelExcludedFileName
			// 
			this.labelExcludedFileName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelExcludedFileName.AutoSize = true;
			this.labelExcludedFileName.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.labelExcludedFileName.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
			this.labelExcludedFileName.Location = new System.Drawing.Point(3, 5);
			this.labelExcludedFileName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.labelExcludedFileName.Name = "labelExcludedFileName";
			this.labelExcludedFileName.Size = new System.Drawing.Size(142, 17);
			this.labelExcludedFileName.TabIndex = 52;
			this.labelExcludedFileName.Text = "Exclude File Names";
			// 
			// dgv_ExcludeFile
			// 
			this.dgv_ExcludeFile.AllowUserToAddRows = false;
			this.dgv_ExcludeFile.AllowUserToDeleteRows = false;
			this.dgv_ExcludeFile.AllowUserToResizeRows = false;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(253, 251, 252);
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
			this.dgv_ExcludeFile.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
			this.dgv_ExcludeFile.BackgroundColor = System.Drawing.Color.White;
			this.dgv_ExcludeFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgv_ExcludeFile.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.dgv_ExcludeFile.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dgv_ExcludeFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.dgv_ExcludeFile.ColumnHeadersHeight = 27;
			this.dgv_ExcludeFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgv_ExcludeFile.ColumnHeadersVisible = false;
			this.dgv_ExcludeFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnExcludedFile});
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(86, 86, 86);
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_ExcludeFile.DefaultCellStyle = dataGridViewCellStyle6;
			this.dgv_ExcludeFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgv_ExcludeFile.EnableHeadersVisualStyles = false;
			this.dgv_ExcludeFile.GridColor = System.Drawing.Color.FromArgb(238, 238, 238);
			this.dgv_ExcludeFile.Location = new System.Drawing.Point(1, 28);
			this.dgv_ExcludeFile.Margin = new System.Windows.Forms.Padding(0);
			this.dgv_ExcludeFile.Name = "dgv_ExcludeFile";
			this.dgv_ExcludeFile.ReadOnly = true;
			this.dgv_ExcludeFile.RowHeadersVisible = false;
			this.dgv_ExcludeFile.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.dgv_ExcludeFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgv_ExcludeFile.Size = new System.Drawing.Size(723, 94);
			this.dgv_ExcludeFile.TabIndex = 49;
			// 
			// columnExcludedFile
			// 
			this.columnExcludedFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.columnExcludedFile.Frozen = true;
			this.columnExcludedFile.HeaderText = "Excluded File Names";
			this.columnExcludedFile.Name = "columnExcludedFile";
			this.columnExcludedFile.ReadOnly = true;
			this.columnExcludedFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.columnExcludedFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.columnExcludedFile.Width = 722;
			// 
			// textBoxExcludeFileName
			// 
			this.textBoxExcludeFileName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.textBoxExcludeFileName.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
			this.textBoxExcludeFileName.Location = new System.Drawing.Point(361, 3);
			this.textBoxExcludeFileName.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
			this.textBoxExcludeFileName.MaxLength = 35;
			this.textBoxExcludeFileName.Name = "textBoxExcludeFileName";
			this.textBoxExcludeFileName.Size = new System.Drawing.Size(200, 22);
			this.textBoxExcludeFileName.TabIndex = 53;
			this.textBoxExcludeFileName.TextChanged += new System.EventHandler(this.textBoxExcludeFileName_TextChanged);
			this.textBoxExcludeFileName.Leave += new System.EventHandler(this.textBoxExcludeFileName_Leave);
			// 
			// panelExcludeFolders
			// 
			this.panelExcludeFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelExcludeFolders.Controls.Add(this.dgv_ExcludedFolders);
			this.panelExcludeFolders.Controls.Add(this.panelExcludeFoldersHeader);
			this.panelExcludeFolders.Location = new System.Drawing.Point(14, 26);
			this.panelExcludeFolders.Name = "panelExcludeFolders";
			this.panelExcludeFolders.Padding = new System.Windows.Forms.Padding(1);
			this.panelExcludeFolders.Size = new System.Drawing.Size(725, 127);
			this.panelExcludeFolders.TabIndex = 55;
			this.panelExcludeFolders.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExcludeFolders_Paint);
			// 
			// panelExcludeFoldersHeader
			// 
			this.panelExcludeFoldersHeader.BackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.panelExcludeFoldersHeader.Controls.Add(this.bt_DeleteExcludedFolder);
			this.panelExcludeFoldersHeader.Controls.Add(this.labelExcludeFolder);
			this.panelExcludeFoldersHeader.Controls.Add(this.bt_AddExcludedFolder);
			this.panelExcludeFoldersHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExcludeFoldersHeader.Location = new System.Drawing.Point(1, 1);
			this.panelExcludeFoldersHeader.Name = "panelExcludeFoldersHeader";
			this.panelExcludeFoldersHeader.Size = new System.Drawing.Size(723, 27);
			this.panelExcludeFoldersHeader.TabIndex = 43;
			// 
			// bt_DeleteExcludedFolder
			// 
			this.bt_DeleteExcludedFolder.BackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFolder.BackgroundImage = global::TalreLinUI.Properties.Resources.remove_destination;
			this.bt_DeleteExcludedFolder.FlatAppearance.BorderSize = 0;
			this.bt_DeleteExcludedFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bt_DeleteExcludedFolder.Location = new System.Drawing.Point(696, 4);
			this.bt_DeleteExcludedFolder.Margin = new System.Windows.Forms.Padding(0);
			this.bt_DeleteExcludedFolder.MaximumSize = new System.Drawing.Size(18, 18);
			this.bt_DeleteExcludedFolder.MinimumSize = new System.Drawing.Size(17, 17);
			this.bt_DeleteExcludedFolder.Name = "bt_DeleteExcludedFolder";
			this.bt_DeleteExcludedFolder.Size = new System.Drawing.Size(18, 18);
			this.bt_DeleteExcludedFolder.TabIndex = 49;
			this.bt_DeleteExcludedFolder.UseVisualStyleBackColor = false;
			this.bt_DeleteExcludedFolder.Click += new System.EventHandler(this.bt_DeleteExcludedFolder_Click);
			// 
			// bt_AddExcludedFolder
			// 
			this.bt_AddExcludedFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bt_AddExcludedFolder.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
			this.bt_AddExcludedFolder.DecreaseFontSizeAccordingToContent = true;
			this.bt_AddExcludedFolder.DialogResult = System.Windows.Forms.DialogResult.None;
			this.bt_AddExcludedFolder.DisabledFont = null;
			this.bt_AddExcludedFolder.DisabledForeColor = System.Drawing.Color.Empty;
			this.bt_AddExcludedFolder.DisabledIcon = null;
			this.bt_AddExcludedFolder.DownFont = null;
			this.bt_AddExcludedFolder.DownForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludedFolder.DownIcon = null;
			this.bt_AddExcludedFolder.DownShiftToBottom = 0;
			this.bt_AddExcludedFolder.DownShiftToRight = 0;
			this.bt_AddExcludedFolder.ForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludedFolder.HoverFont = null;
			this.bt_AddExcludedFolder.HoverForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludedFolder.HoverIcon = null;
			this.bt_AddExcludedFolder.IconLeft = 0F;
			this.bt_AddExcludedFolder.IconTop = 0F;
			this.bt_AddExcludedFolder.ImageContainsDisableImage = false;
			this.bt_AddExcludedFolder.LeftImage = null;
			this.bt_AddExcludedFolder.Location = new System.Drawing.Point(672, 4);
			this.bt_AddExcludedFolder.MiddleImage = null;
			this.bt_AddExcludedFolder.MinimumFontSize = 7F;
			this.bt_AddExcludedFolder.Name = "bt_AddExcludedFolder";
			this.bt_AddExcludedFolder.NormalFont = null;
			this.bt_AddExcludedFolder.NormalForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludedFolder.NormalIcon = ((System.Drawing.Image)(resources.GetObject("bt_AddExcludedFolder.NormalIcon")));
			this.bt_AddExcludedFolder.RightImage = null;
			this.bt_AddExcludedFolder.Size = new System.Drawing.Size(17, 17);
			this.bt_AddExcludedFolder.TabIndex = 44;
			this.bt_AddExcludedFolder.TabStop = false;
			this.bt_AddExcludedFolder.TextLeft = 0F;
			this.bt_AddExcludedFolder.TextTop = 0F;
			this.bt_AddExcludedFolder.ThreePartImage = false;
			this.bt_AddExcludedFolder.UseIconLeft = true;
			this.bt_AddExcludedFolder.UseIconTop = true;
			this.bt_AddExcludedFolder.UseTextLeft = false;
			this.bt_AddExcludedFolder.UseTextTop = false;
			this.bt_AddExcludedFolder.Click += new System.EventHandler(this.bt_AddExcludedFolder_Click);
			// 
			// panelExcludeFiles
			// 
			this.panelExcludeFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelExcludeFiles.Controls.Add(this.dgv_ExcludeFile);
			this.panelExcludeFiles.Controls.Add(this.panelExcludeFilesHeader);
			this.panelExcludeFiles.Location = new System.Drawing.Point(12, 169);
			this.panelExcludeFiles.Name = "panelExcludeFiles";
			this.panelExcludeFiles.Padding = new System.Windows.Forms.Padding(1);
			this.panelExcludeFiles.Size = new System.Drawing.Size(725, 123);
			this.panelExcludeFiles.TabIndex = 56;
			this.panelExcludeFiles.Paint += new System.Windows.Forms.PaintEventHandler(this.panelExcludeFolders_Paint);
			// 
			// panelExcludeFilesHeader
			// 
			this.panelExcludeFilesHeader.BackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.panelExcludeFilesHeader.Controls.Add(this.flowLayoutPanelExcludeFiles);
			this.panelExcludeFilesHeader.Controls.Add(this.panelExcludeFilesButtons);
			this.panelExcludeFilesHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExcludeFilesHeader.Location = new System.Drawing.Point(1, 1);
			this.panelExcludeFilesHeader.Name = "panelExcludeFilesHeader";
			this.panelExcludeFilesHeader.Size = new System.Drawing.Size(723, 27);
			this.panelExcludeFilesHeader.TabIndex = 57;
			// 
			// flowLayoutPanelExcludeFiles
			// 
			this.flowLayoutPanelExcludeFiles.Controls.Add(this.labelExcludedFileName);
			this.flowLayoutPanelExcludeFiles.Controls.Add(this.labelFileSize);
			this.flowLayoutPanelExcludeFiles.Controls.Add(this.textBoxExcludeFileName);
			this.flowLayoutPanelExcludeFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanelExcludeFiles.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanelExcludeFiles.Name = "flowLayoutPanelExcludeFiles";
			this.flowLayoutPanelExcludeFiles.Size = new System.Drawing.Size(569, 27);
			this.flowLayoutPanelExcludeFiles.TabIndex = 59;
			// 
			// labelFileSize
			// 
			this.labelFileSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelFileSize.AutoSize = true;
			this.labelFileSize.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.labelFileSize.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
			this.labelFileSize.Location = new System.Drawing.Point(145, 7);
			this.labelFileSize.Margin = new System.Windows.Forms.Padding(0);
			this.labelFileSize.Name = "labelFileSize";
			this.labelFileSize.Size = new System.Drawing.Size(196, 13);
			this.labelFileSize.TabIndex = 53;
			this.labelFileSize.Text = "File names or types";
			// 
			// panelExcludeFilesButtons
			// 
			this.panelExcludeFilesButtons.Controls.Add(this.bt_DeleteExcludedFile);
			this.panelExcludeFilesButtons.Controls.Add(this.bt_AddExcludeFile);
			this.panelExcludeFilesButtons.Controls.Add(this.bt_ResetFileNames);
			this.panelExcludeFilesButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelExcludeFilesButtons.Location = new System.Drawing.Point(569, 0);
			this.panelExcludeFilesButtons.Name = "panelExcludeFilesButtons";
			this.panelExcludeFilesButtons.Size = new System.Drawing.Size(154, 27);
			this.panelExcludeFilesButtons.TabIndex = 58;
			// 
			// bt_AddExcludeFile
			// 
			this.bt_AddExcludeFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bt_AddExcludeFile.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
			this.bt_AddExcludeFile.DecreaseFontSizeAccordingToContent = true;
			this.bt_AddExcludeFile.DialogResult = System.Windows.Forms.DialogResult.None;
			this.bt_AddExcludeFile.DisabledFont = null;
			this.bt_AddExcludeFile.DisabledForeColor = System.Drawing.Color.Empty;
			this.bt_AddExcludeFile.DisabledIcon = null;
			this.bt_AddExcludeFile.DownFont = null;
			this.bt_AddExcludeFile.DownForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludeFile.DownIcon = null;
			this.bt_AddExcludeFile.DownShiftToBottom = 0;
			this.bt_AddExcludeFile.DownShiftToRight = 0;
			this.bt_AddExcludeFile.ForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludeFile.HoverFont = null;
			this.bt_AddExcludeFile.HoverForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludeFile.HoverIcon = null;
			this.bt_AddExcludeFile.IconLeft = 0F;
			this.bt_AddExcludeFile.IconTop = 0F;
			this.bt_AddExcludeFile.ImageContainsDisableImage = false;
			this.bt_AddExcludeFile.LeftImage = null;
			this.bt_AddExcludeFile.Location = new System.Drawing.Point(103, 5);
			this.bt_AddExcludeFile.MiddleImage = null;
			this.bt_AddExcludeFile.MinimumFontSize = 7F;
			this.bt_AddExcludeFile.Name = "bt_AddExcludeFile";
			this.bt_AddExcludeFile.NormalFont = null;
			this.bt_AddExcludeFile.NormalForeColor = System.Drawing.Color.Black;
			this.bt_AddExcludeFile.NormalIcon = ((System.Drawing.Image)(resources.GetObject("bt_AddExcludeFile.NormalIcon")));
			this.bt_AddExcludeFile.RightImage = null;
			this.bt_AddExcludeFile.Size = new System.Drawing.Size(17, 17);
			this.bt_AddExcludeFile.TabIndex = 55;
			this.bt_AddExcludeFile.TabStop = false;
			this.bt_AddExcludeFile.TextLeft = 0F;
			this.bt_AddExcludeFile.TextTop = 0F;
			this.bt_AddExcludeFile.ThreePartImage = false;
			this.bt_AddExcludeFile.UseIconLeft = true;
			this.bt_AddExcludeFile.UseIconTop = false;
			this.bt_AddExcludeFile.UseTextLeft = false;
			this.bt_AddExcludeFile.UseTextTop = false;
			this.bt_AddExcludeFile.Click += new System.EventHandler(this.bt_AddExcludeFile_Click);
			// 
			// bt_ResetFileNames
			// 
			this.bt_ResetFileNames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bt_ResetFileNames.BackColor = System.Drawing.Color.FromArgb(174, 164, 172);
			this.bt_ResetFileNames.DecreaseFontSizeAccordingToContent = true;
			this.bt_ResetFileNames.DialogResult = System.Windows.Forms.DialogResult.None;
			this.bt_ResetFileNames.DisabledFont = null;
			this.bt_ResetFileNames.DisabledForeColor = System.Drawing.Color.Empty;
			this.bt_ResetFileNames.DisabledIcon = null;
			this.bt_ResetFileNames.DownFont = null;
			this.bt_ResetFileNames.DownForeColor = System.Drawing.Color.White;
			this.bt_ResetFileNames.DownIcon = null;
			this.bt_ResetFileNames.DownShiftToBottom = 0;
			this.bt_ResetFileNames.DownShiftToRight = 0;
			this.bt_ResetFileNames.ForeColor = System.Drawing.Color.White;
			this.bt_ResetFileNames.HoverFont = null;
			this.bt_ResetFileNames.HoverForeColor = System.Drawing.Color.White;
			this.bt_ResetFileNames.HoverIcon = null;
			this.bt_ResetFileNames.IconLeft = 10F;
			this.bt_ResetFileNames.IconTop = 0F;
			this.bt_ResetFileNames.ImageContainsDisableImage = false;
			this.bt_ResetFileNames.LeftImage = null;
			this.bt_ResetFileNames.Location = new System.Drawing.Point(14, 5);
			this.bt_ResetFileNames.MiddleImage = null;
			this.bt_ResetFileNames.MinimumFontSize = 7F;
			this.bt_ResetFileNames.Name = "bt_ResetFileNames";
			this.bt_ResetFileNames.NormalFont = null;
			this.bt_ResetFileNames.NormalForeColor = System.Drawing.Color.White;
			this.bt_ResetFileNames.NormalIcon = global::TalreLinUI.Properties.Resources.reset_icon1;
			this.bt_ResetFileNames.RightImage = null;
			this.bt_ResetFileNames.Size = new System.Drawing.Size(75, 18);
			this.bt_ResetFileNames.TabIndex = 54;
			this.bt_ResetFileNames.TabStop = false;
			this.bt_ResetFileNames.Text = "Reset";
			this.bt_ResetFileNames.TextLeft = 25F;
			this.bt_ResetFileNames.TextTop = 0F;
			this.bt_ResetFileNames.ThreePartImage = false;
			this.bt_ResetFileNames.UseIconLeft = true;
			this.bt_ResetFileNames.UseIconTop = false;
			this.bt_ResetFileNames.UseTextLeft = true;
			this.bt_ResetFileNames.UseTextTop = false;
			this.bt_ResetFileNames.Click += new System.EventHandler(this.bt_ResetFolder_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn1.Frozen = true;
			this.dataGridViewTextBoxColumn1.HeaderText = "Excluded Folders";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxColumn1.Width = 841;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.Frozen = true;
			this.dataGridViewTextBoxColumn2.HeaderText = "Path";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxColumn2.Visible = false;
			// 
			// bt_DeleteExcludedFile
			// 
			this.bt_DeleteExcludedFile.BackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFile.BackgroundImage = global::TalreLinUI.Properties.Resources.remove_destination;
			this.bt_DeleteExcludedFile.FlatAppearance.BorderSize = 0;
			this.bt_DeleteExcludedFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(248, 243, 247);
			this.bt_DeleteExcludedFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bt_DeleteExcludedFile.Location = new System.Drawing.Point(127, 5);
			this.bt_DeleteExcludedFile.Margin = new System.Windows.Forms.Padding(0);
			this.bt_DeleteExcludedFile.MaximumSize = new System.Drawing.Size(18, 18);
			this.bt_DeleteExcludedFile.MinimumSize = new System.Drawing.Size(17, 17);
			this.bt_DeleteExcludedFile.Name = "bt_DeleteExcludedFile";
			this.bt_DeleteExcludedFile.Size = new System.Drawing.Size(18, 18);
			this.bt_DeleteExcludedFile.TabIndex = 50;
			this.bt_DeleteExcludedFile.UseVisualStyleBackColor = false;
			this.bt_DeleteExcludedFile.Click += new System.EventHandler(this.bt_DeleteExcludedFile_Click);
			// 
			// ucWizardExcludeSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelExcludeFiles);
			this.Controls.Add(this.panelExcludeFolders);
			this.Controls.Add(this.domainUpDownFileSize);
			this.Controls.Add(this.numericUpDownMinFileSize);
			this.Controls.Add(this.labelMinFileSize);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.Name = "ucWizardExcludeSettings";
			this.Size = new System.Drawing.Size(750, 362);
			this.Load += new System.EventHandler(this.ucWizardExcludeSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgv_ExcludedFolders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinFileSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgv_ExcludeFile)).EndInit();
			this.panelExcludeFolders.ResumeLayout(false);
			this.panelExcludeFoldersHeader.ResumeLayout(false);
			this.panelExcludeFoldersHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bt_AddExcludedFolder)).EndInit();
			this.panelExcludeFiles.ResumeLayout(false);
			this.panelExcludeFilesHeader.ResumeLayout(false);
			this.flowLayoutPanelExcludeFiles.ResumeLayout(false);
			this.flowLayoutPanelExcludeFiles.PerformLayout();
			this.panelExcludeFilesButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bt_AddExcludeFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bt_ResetFileNames)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public System.Windows.Forms.DataGridView dgv_ExcludedFolders;
		private System.Windows.Forms.cMultiResButton bt_AddExcludedFolder;
		public System.Windows.Forms.DomainUpDown domainUpDownFileSize;
		public System.Windows.Forms.NumericUpDown numericUpDownMinFileSize;
		private System.Windows.Forms.Label labelMinFileSize;
		private System.Windows.Forms.Label labelExcludeFolder;
		private System.Windows.Forms.Label labelExcludedFileName;
		public System.Windows.Forms.DataGridView dgv_ExcludeFile;
		private System.Windows.Forms.TextBox textBoxExcludeFileName;
		private System.Windows.Forms.cMultiResButton bt_ResetFileNames;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnExcludedFolder;
		private System.Windows.Forms.Panel panelExcludeFolders;
		private System.Windows.Forms.Panel panelExcludeFoldersHeader;
		private System.Windows.Forms.Panel panelExcludeFiles;
		private System.Windows.Forms.Label labelFileSize;
		private System.Windows.Forms.Panel panelExcludeFilesHeader;
		private System.Windows.Forms.Panel panelExcludeFilesButtons;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelExcludeFiles;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.cMultiResButton bt_AddExcludeFile;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnExcludedFile;
		private System.Windows.Forms.Button bt_DeleteExcludedFolder;
		private System.Windows.Forms.Button bt_DeleteExcludedFile;
	}
}
