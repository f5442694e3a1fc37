/*
 * Lets the user view, add and remove excluded folders, shown in a one-column grid kept beside the
 * list held by csExcludedFolders. On Load the grid is filled from that list, and the Remove button
 * is enabled only while rows exist. Adding goes through a folder dialog into addExcludFolderPath.
 * That method checks the path in turn against the excluded list and cGlobal.listScanPath, may ask
 * the user to drop overlapping scan paths from both the scan list and the XML store, and returns a
 * message that the caller shows when it is non-empty. Removing deletes the selected paths from the
 * list first and then their rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using PhotoOrganizerCore;
using QuareRel.Engine;
using PhotoOrganizer;
using System.Drawing;

namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public class ucExcludeSettings : UserControl
    {
        private IContainer components = null;
        private Panel pnlMain;
        public Button btnRemoveFolder;
        public Button btnAddFolder;
        private cLabel lblSeparator;
        private Label lblIcon;
        private Label lblTitle;
        private Panel pnlGrid;
        /// <summary>
        /// Holds one visible column, colFolderPath, so Cells[0] of a row is the folder path; rows
        /// come from the excluded list on load and are added alongside it in addExcludFolderPath.
        /// </summary>
        public DataGridView dgv_ExcludedFolders;
        private DataGridViewTextBoxColumn colFolderPath;
        private Panel pnlGridHeader;
        private Label lblGridHeader;
        private DataGridViewTextBoxColumn colFolderName;
        private cLabel lblTopBorder;
        private cLabel lblLeftBorder;

        public ucExcludeSettings()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it overwrites the designer's text and fonts
            // with resource strings and shared fonts.
            ApplyTextAndFonts();
        }
        private void ApplyTextAndFonts()
        {
            this.lblGridHeader.Text = cResourceManager.LoadString("lblExcludedFolders");
            this.btnAddFolder.Text = cResourceManager.LoadString("btnAddFolder");
            this.lblGridHeader.Font = cGlobal.gfntSegoeUI12Bold;
            this.dgv_ExcludedFolders.Font = cGlobal.gfntSegoeUI12;
            this.btnAddFolder.Font = this.btnRemoveFolder.Font = cGlobal.gfntSegoeUI15;
            this.lblTitle.Font = cGlobal.gfntSegoeUI22;
        }
        private void ucExcludeSettings_Load(object sender, EventArgs e)
        {
            this.LoadExcludedFolderList();
           
            // Runs after the grid is filled so the Remove button state matches the loaded row
            // count.
            setDataGridView_HeightColumn();
            
        }
        /// <summary>
        /// Runs its checks in a fixed order, and each one only runs while blProceed is still true;
        /// the path is added only if all pass or initialLoad is set.
        /// </summary>
        public string addExcludFolderPath(string excludedFolder,bool initialLoad)
        {     
            bool blProceed = true;
            string message = string.Empty;
            try
            {
                // An exact, case-sensitive match against the excluded list rejects the path. If
                // the list holds the path twice, SingleOrDefault throws, and the catch logs the
                // error and returns the message built so far.
                if (blProceed
                    &&(csExcludedFolders.GetExcludedFolderList().Where(p => p == excludedFolder).SingleOrDefault()) != null)
                {
                    blProceed = false;
                    if (string.IsNullOrEmpty(message))
                        message = cResourceManager.LoadString("messagefileExists");
                }
                if(blProceed)
                {
                    // Only this comparison trims the input; the other checks use excludedFolder as
                    // given.
                    PhotoOrganizer.ClassDictionary.cScanPaths foundScanpath = cGlobal.listScanPath.Where(path => path.strPath == excludedFolder.Trim()).FirstOrDefault();
                    if (foundScanpath != null)
                    {
                        // In a system scan the user may give up the matching scan path, which is
                        // then dropped from the list and the XML store. Answering No stops the add
                        // with no message.
                        if (cGlobal.oOrganizeSettings.IsSystemScan)
                        {
                            if (MessageBox.Show(cResourceManager.LoadString("messageExcludeFolder"),
                                cGlobal.GetProductName(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                blProceed = true;
                                cGlobal.listScanPath.Remove(foundScanpath);
                                csXmlOperations.removeXmlElement(foundScanpath.strPath);

                            }
                            else
                                blProceed = false;
                        }
                        else
                        {
                            // In a custom scan a path that is itself a scan path is refused
                            // outright, with a message.
                            foundScanpath = null;
                            blProceed = false;
                            if (string.IsNullOrEmpty(message))
                                message = cResourceManager.LoadString("messageUseCustomScan");
                        }
                    }
                }
                if (blProceed)
                {
                    #region Validate Path Exclude
                    // Stops at the first existing excluded folder for which isChildFolder(f,
                    // excludedFolder) holds.
                    foreach (string f in csExcludedFolders.GetExcludedFolderList())
                    {
                        if (AppFunctions.isChildFolder(f, excludedFolder))
                        {
                            blProceed = false;
                            message = cResourceManager.LoadString("messageExcludeFolderExist");
                            break;
                        }
                    }
                    #endregion
                }
                if (blProceed)
                {
                    // ToList iterates a snapshot, so removing p from cGlobal.listScanPath inside
                    // the loop does not disturb the enumeration.
                    cGlobal.listScanPath.ToList().ForEach(p =>
                    {
                        
                        if (AppFunctions.isChildFolder(excludedFolder, p.strPath))
                        {
                            if (cGlobal.oOrganizeSettings.IsSystemScan)
                            {
                                // The prompt is shown once for each scan path that matches.
                                if (MessageBox.Show(cResourceManager.LoadString("MessageBox1ExcludeFolder"), cGlobal.GetProductName(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    blProceed = true;
                                    cGlobal.listScanPath.Remove(p);
                                    csXmlOperations.removeXmlElement(p.strPath);
                                }
                                else
                                    blProceed = false;
                            }
                            else
                            {
                                blProceed = false;
                                message = cResourceManager.LoadString("MessageBox2ExcludeFolder");
                            }
                        }
                    });
                }
                
                // With initialLoad true, a row is added even after a failed check. For example, a
                // path already in the list sets the "exists" message but still gets a grid row.
                if ((blProceed || initialLoad) && !string.IsNullOrEmpty(excludedFolder))
                {
                    this.dgv_ExcludedFolders.Rows.Add(excludedFolder);
                    // Keeps the stored list free of a second copy when initialLoad forces the row
                    // in.
                    if (csExcludedFolders.GetExcludedFolderList().Where(file => file == excludedFolder).SingleOrDefault() == null)
                        csExcludedFolders.AddFolderToExcludeList(excludedFolder);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addExcludFolderPath() " + excludedFolder, ex,false);
            }
            // A non-empty result is the reason for rejection. It is empty on success, when the
            // user answers No, or after a logged exception.
            return message;

        }
        public void LoadExcludedFolderList()
        {
            try
            {
                if (this.dgv_ExcludedFolders.Rows.Count>0)
                    this.dgv_ExcludedFolders.Rows.Clear();

                IEnumerable<string> excludedFolderList = csExcludedFolders.GetExcludedFolderList();
                // Count() enumerates the sequence once here, and the foreach below enumerates it
                // again.
                if (excludedFolderList == null ||excludedFolderList.Count() == 0)
                    return;

                foreach (string excludeData in excludedFolderList)
                {
                    this.dgv_ExcludedFolders.Rows.Add(excludeData);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadExcludedFolderList()", ex, false);
            }
            // Runs after the try block; the first row is selected only when the grid has rows.
            if (this.dgv_ExcludedFolders.Rows.Count > 0)
                this.dgv_ExcludedFolders.Rows[0].Selected=true;
        }
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            try
            {
               FolderSelectDialog dlg = new FolderSelectDialog();

                dlg.Title = cResourceManager.LoadString("headerExcludeFolder");
                // ShowDialog takes the parent window handle and returns true only when a folder
                // was chosen.
                if(dlg.ShowDialog(ParentForm.Handle))
                {
                    string selecteedFolder = dlg.FileName;
                    string message = addExcludFolderPath(selecteedFolder,false);
                    if (!string.IsNullOrEmpty(message))
                        MessageBoxEx.Show(this, message, cGlobal.GetProductName(), MessageBoxButtons.OK,MessageBoxIcon.Information);
                    // Re-evaluates the Remove button after a possible new row.
                    setDataGridView_HeightColumn();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("btnAddFolder_Click()", ex, false);
            }
        }
        
        private void btnRemoveFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgv_ExcludedFolders.Rows.Count > 0)
                {
                    // Paths are removed from the stored list while the selected rows still exist;
                    // the rows are deleted only after that.
                    for (int selectIndex = 0; selectIndex < dgv_ExcludedFolders.SelectedRows.Count; selectIndex++)
                    {
                        // A selected row whose first cell is null makes ToString throw. The catch
                        // then logs the error, leaving earlier paths already dropped from the list
                        // but every row still in the grid.
                        csExcludedFolders.RemoveFolderToExcludeList(dgv_ExcludedFolders.SelectedRows[selectIndex].Cells[0].Value.ToString());
                    }
                    foreach (DataGridViewRow row in this.dgv_ExcludedFolders.SelectedRows)
                    {
                        this.dgv_ExcludedFolders.Rows.Remove(row);
                    }
                }
                setDataGridView_HeightColumn();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("btnRemoveFolder_Click()", ex,  false);
            }
        }
        private void ucExcludeSettings_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Control c = sender as Control;
                // Shared by this control and pnlGrid; the border is drawn around whichever control
                // raised the event.
                ControlPaint.DrawBorder(e.Graphics, c.ClientRectangle, Color.FromArgb(238, 238, 238), ButtonBorderStyle.Solid);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(" ", ex,  false);
            }
        }
        /// <summary>
        /// Only sets the Remove button: enabled when the grid has at least one row, disabled when
        /// it is empty.
        /// </summary>
        private void setDataGridView_HeightColumn()
        {
            try
            {
                if (this.dgv_ExcludedFolders.Rows.Count > 0)
                {
                    this.btnRemoveFolder.Enabled = true;
                }
                else
                {
                    this.btnRemoveFolder.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("setDataGridView_HeightColumn()", ex,  false);
            }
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
        /// Column headers are hidden, and pnlGridHeader with lblGridHeader is docked above the grid
        /// in their place.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            this.pnlMain = new Panel();
            this.lblLeftBorder = new cLabel();
            this.lblTopBorder = new cLabel();
            this.btnRemoveFolder = new Button();
            this.btnAddFolder = new Button();
            this.lblSeparator = new cLabel();
            this.lblIcon = new Label();
            this.lblTitle = new Label();
            this.pnlGrid = new Panel();
            this.dgv_ExcludedFolders = new DataGridView();
            this.colFolderPath = new DataGridViewTextBoxColumn();
            this.pnlGridHeader = new Panel();
            this.lblGridHeader = new Label();
            this.colFolderName = new DataGridViewTextBoxColumn();
            this.pnlMain.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((ISupportInitialize)(this.dgv_ExcludedFolders)).BeginInit();
            this.pnlGridHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblLeftBorder);
            this.pnlMain.Controls.Add(this.lblTopBorder);
            this.pnlMain.Controls.Add(this.btnRemoveFolder);
            this.pnlMain.Controls.Add(this.btnAddFolder);
            this.pnlMain.Controls.Add(this.lblSeparator);
            this.pnlMain.Controls.Add(this.lblIcon);
            this.pnlMain.Controls.Add(this.lblTitle);
            this.pnlMain.Controls.Add(this.pnlGrid);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(687, 460);
            this.pnlMain.TabIndex = 44;
            // 
            // lblLeftBorder
            // 
            this.lblLeftBorder.AlternateFont = null;
            this.lblLeftBorder.BackColor = Color.FromArgb(201, 201, 201);
            this.lblLeftBorder.Dock = DockStyle.Left;
            this.lblLeftBorder.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLeftBorder.ImeMode = ImeMode.NoControl;
            this.lblLeftBorder.Location = new Point(0, 2);
            this.lblLeftBorder.MainFont = null;
            this.lblLeftBorder.MaximumSize = new Size(1, 560);
            this.lblLeftBorder.Name = "lblLeftBorder";
            this.lblLeftBorder.Size = new Size(1, 458);
            this.lblLeftBorder.Spacing = 0F;
            this.lblLeftBorder.TabIndex = 159;
            // 
            // lblTopBorder
            // 
            this.lblTopBorder.AlternateFont = null;
            this.lblTopBorder.BackColor = Color.FromArgb(201, 201, 201);
            this.lblTopBorder.Dock = DockStyle.Top;
            this.lblTopBorder.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTopBorder.ImeMode = ImeMode.NoControl;
            this.lblTopBorder.Location = new Point(0, 0);
            this.lblTopBorder.MainFont = null;
            this.lblTopBorder.MaximumSize = new Size(685, 4);
            this.lblTopBorder.Name = "lblTopBorder";
            this.lblTopBorder.Size = new Size(685, 2);
            this.lblTopBorder.Spacing = 0F;
            this.lblTopBorder.TabIndex = 158;
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnRemoveFolder.BackColor = Color.DarkGray;
            this.btnRemoveFolder.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnRemoveFolder.FlatAppearance.BorderSize = 0;
            this.btnRemoveFolder.FlatStyle = FlatStyle.Flat;
            this.btnRemoveFolder.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnRemoveFolder.ForeColor = Color.White;
            this.btnRemoveFolder.Location = new Point(392, 402);
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Size = new Size(119, 32);
            this.btnRemoveFolder.TabIndex = 157;
            this.btnRemoveFolder.Text = "Remove";
            this.btnRemoveFolder.UseVisualStyleBackColor = false;
            this.btnRemoveFolder.Click += new EventHandler(this.btnRemoveFolder_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnAddFolder.BackColor = Color.FromArgb(89, 155, 80);
            this.btnAddFolder.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnAddFolder.FlatAppearance.BorderSize = 0;
            this.btnAddFolder.FlatStyle = FlatStyle.Flat;
            this.btnAddFolder.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnAddFolder.ForeColor = Color.White;
            this.btnAddFolder.Location = new Point(523, 402);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new Size(120, 32);
            this.btnAddFolder.TabIndex = 156;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new EventHandler(this.btnAddFolder_Click);
            // 
            // lblSeparator
            // 
            this.lblSeparator.AlternateFont = null;
            this.lblSeparator.BackColor = Color.FromArgb(229, 229, 229);
            this.lblSeparator.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSeparator.ImeMode = ImeMode.NoControl;
            this.lblSeparator.Location = new Point(25, 61);
            this.lblSeparator.MainFont = null;
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new Size(600, 1);
            this.lblSeparator.Spacing = 0F;
            this.lblSeparator.TabIndex = 155;
            this.lblSeparator.UseCompatibleTextRendering = true;
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = Color.Transparent;
            this.lblIcon.Font = new Font("Segoe UI", 12.5F);
            this.lblIcon.ForeColor = Color.Black;
            this.lblIcon.Image = global::TalreLinUI.Properties.Resources.option_bottom;
            this.lblIcon.Location = new Point(15, 16);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new Size(53, 46);
            this.lblIcon.TabIndex = 154;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Segoe UI", 22F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.Black;
            this.lblTitle.Location = new Point(68, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(169, 30);
            this.lblTitle.TabIndex = 153;
            this.lblTitle.Text = "Exclude Folders";
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.dgv_ExcludedFolders);
            this.pnlGrid.Controls.Add(this.pnlGridHeader);
            this.pnlGrid.Location = new Point(22, 83);
            this.pnlGrid.MaximumSize = new Size(622, 350);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Padding = new Padding(1);
            this.pnlGrid.Size = new Size(622, 292);
            this.pnlGrid.TabIndex = 152;
            this.pnlGrid.Paint += new PaintEventHandler(this.ucExcludeSettings_Paint);
            // 
            // dgv_ExcludedFolders
            // 
            this.dgv_ExcludedFolders.AllowUserToAddRows = false;
            this.dgv_ExcludedFolders.AllowUserToDeleteRows = false;
            this.dgv_ExcludedFolders.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.FromArgb(253, 251, 252);
            alternatingRowsStyle.Font = new Font("Segoe UI", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            alternatingRowsStyle.ForeColor = Color.Black;
            this.dgv_ExcludedFolders.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgv_ExcludedFolders.BackgroundColor = Color.White;
            this.dgv_ExcludedFolders.BorderStyle = BorderStyle.None;
            this.dgv_ExcludedFolders.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_ExcludedFolders.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgv_ExcludedFolders.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = Color.FromArgb(255, 242, 214);
            columnHeadersStyle.Font = new Font("Segoe UI", 8.25F);
            columnHeadersStyle.ForeColor = Color.FromArgb(78, 73, 64);
            columnHeadersStyle.SelectionBackColor = Color.FromArgb(255, 242, 214);
            columnHeadersStyle.SelectionForeColor = Color.FromArgb(78, 73, 64);
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgv_ExcludedFolders.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgv_ExcludedFolders.ColumnHeadersHeight = 27;
            this.dgv_ExcludedFolders.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_ExcludedFolders.ColumnHeadersVisible = false;
            this.dgv_ExcludedFolders.Columns.AddRange(new DataGridViewColumn[] {
            this.colFolderPath});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.White;
            defaultCellStyle.Font = new Font("Segoe UI", 8.25F);
            defaultCellStyle.ForeColor = Color.FromArgb(86, 86, 86);
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgv_ExcludedFolders.DefaultCellStyle = defaultCellStyle;
            this.dgv_ExcludedFolders.Dock = DockStyle.Fill;
            this.dgv_ExcludedFolders.EnableHeadersVisualStyles = false;
            this.dgv_ExcludedFolders.GridColor = Color.FromArgb(238, 238, 238);
            this.dgv_ExcludedFolders.Location = new Point(1, 28);
            this.dgv_ExcludedFolders.Margin = new Padding(0);
            this.dgv_ExcludedFolders.MaximumSize = new Size(620, 350);
            this.dgv_ExcludedFolders.Name = "dgv_ExcludedFolders";
            this.dgv_ExcludedFolders.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = Color.FromArgb(255, 242, 214);
            rowHeadersStyle.Font = new Font("Segoe UI", 8.25F);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(255, 242, 214);
            rowHeadersStyle.SelectionForeColor = SystemColors.WindowText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgv_ExcludedFolders.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgv_ExcludedFolders.RowHeadersVisible = false;
            this.dgv_ExcludedFolders.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.dgv_ExcludedFolders.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_ExcludedFolders.Size = new Size(620, 263);
            this.dgv_ExcludedFolders.TabIndex = 42;
            // 
            // colFolderPath
            // 
            this.colFolderPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colFolderPath.Frozen = true;
            this.colFolderPath.HeaderText = "Folder Path";
            this.colFolderPath.Name = "colFolderPath";
            this.colFolderPath.ReadOnly = true;
            this.colFolderPath.Resizable = DataGridViewTriState.True;
            this.colFolderPath.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colFolderPath.Width = 722;
            // 
            // pnlGridHeader
            // 
            this.pnlGridHeader.BackColor = Color.FromArgb(248, 243, 247);
            this.pnlGridHeader.Controls.Add(this.lblGridHeader);
            this.pnlGridHeader.Dock = DockStyle.Top;
            this.pnlGridHeader.Location = new Point(1, 1);
            this.pnlGridHeader.MaximumSize = new Size(685, 27);
            this.pnlGridHeader.Name = "pnlGridHeader";
            this.pnlGridHeader.Size = new Size(620, 27);
            this.pnlGridHeader.TabIndex = 43;
            // 
            // lblGridHeader
            // 
            this.lblGridHeader.Anchor = AnchorStyles.Left;
            this.lblGridHeader.AutoSize = true;
            this.lblGridHeader.Font = new Font("Segoe UI", 13F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblGridHeader.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblGridHeader.Location = new Point(3, 5);
            this.lblGridHeader.Name = "lblGridHeader";
            this.lblGridHeader.Size = new Size(112, 17);
            this.lblGridHeader.TabIndex = 48;
            this.lblGridHeader.Text = "Excluded Folders";
            // 
            // colFolderName
            // 
            this.colFolderName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colFolderName.Frozen = true;
            this.colFolderName.HeaderText = "Folder Name";
            this.colFolderName.Name = "colFolderName";
            this.colFolderName.Resizable = DataGridViewTriState.True;
            this.colFolderName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colFolderName.Width = 722;
            // 
            // ucExcludeSettings
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlMain);
            this.MaximumSize = new Size(687, 460);
            this.Name = "ucExcludeSettings";
            this.Size = new Size(687, 460);
            this.Load += new EventHandler(this.ucExcludeSettings_Load);
            this.Paint += new PaintEventHandler(this.ucExcludeSettings_Paint);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlGrid.ResumeLayout(false);
            ((ISupportInitialize)(this.dgv_ExcludedFolders)).EndInit();
            this.pnlGridHeader.ResumeLayout(false);
            this.pnlGridHeader.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
