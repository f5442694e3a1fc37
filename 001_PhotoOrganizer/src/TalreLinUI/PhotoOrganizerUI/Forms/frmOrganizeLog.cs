/*
 * Shows the history of organize runs from the SQLite log. The details panel shows one run at a
 * time, and the grid below lists the files that run handled. On Load, bDNavigator_RefreshItems
 * attaches the navigator to bindingSource and calls BindData. BindData copies every ScanHistory
 * row into dSet, binds the detail labels to the current row through Format handlers, and loads the
 * grid for the first row. Each later navigator move raises PositionChanged, and DataRowChanged
 * then reloads the grid for the new current run through BindGrid. BindGrid queries OrganizeHistory
 * on a pool thread and fills dgVU back on the form's thread.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuareRel.Engine;

using PhotoOrganizerCore;
using PhotoOrganizer.Sqlite;
using photo.ClassDictionary;


namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public class frmOrganizeLog : Form 
    {
        public const int pageSize = 100;
        /// <summary>
        /// Static, so one count is shared by every instance of this form; totalRecords reads and
        /// writes this field directly.
        /// </summary>
        private static int nTotalRecords;
        /// <summary>
        /// Holds the form's own copy of the ScanHistory table; BindData adds it as Tables[0], and
        /// bindingSource shows its DefaultView.
        /// </summary>
        private DataSet dSet;
        private DataTable bindingTable ;
        /// <summary>
        /// Last mouse-down point in dgVU, in the grid's own coordinates; dgVU_CellMouseClick opens
        /// the row menu there, since MouseDown fires before the click.
        /// </summary>
        private Point MouseLocation;

        private System.ComponentModel.IContainer components;
        private global::TalreLinUI.CustomControls.cPNagUI pnlNagUI;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblTimeText;
        private Label lbldate;
        private Label lblTime;
        private Label lblDuration;
        private Label lblDateText;
        private Label lbltotalduplicated;
        private Label lbltotalrenamed;
        private Label lbltotalorganized;
        private Label lbltotalerrors;
        private Label lblTotalMediaFilesFound;
        private Label lblTotalMediaFilesDuplicated;
        private Label lblInfo;
        private DataGridView dgVU;
        private BindingSource bindingSource;
        private ImageList imageList1;
        private ImageList imageList2;
        private Label lblDestPath;
        private Label lblDur;
        private Label lblSourcePath;
        private Label message;
        private Label label5;
        private Label lbltotalfound;
        private Label lblfilesmoved;
        private BindingNavigator bDNavigator;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private ContextMenuStrip OpenFileRowMenu;
        private ToolStripMenuItem openFileToolStripMenuItem;
        
        public static int totalRecords
        {
            get { return frmOrganizeLog.nTotalRecords; }
            set { frmOrganizeLog.nTotalRecords = value; }
        }

        /// <summary>
        /// The data holders are created after InitializeComponent, but they are first used by
        /// BindData from the Load event, so they exist by then.
        /// </summary>
        public frmOrganizeLog()
        {
           
            InitializeComponent();
            this.dSet = new DataSet();
            this.bindingTable = new DataTable();
            this.MouseLocation = new Point();
       }
       
        /// <summary>
        /// base.OnLoad raises Load first, so bDNavigator_RefreshItems and BindData have already run
        /// when the bounds below are set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.IsDisposed)
            {
                // A maximized form fills the working area of the screen it is on, not the whole
                // screen; MaximumSize also caps manual resizing at the primary screen's working
                // area.
                this.MaximizedBounds =  Screen.GetWorkingArea(this); 
                this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
            }
            if (dgVU != null)
            {
                global::PhotoOrganizer.AppFunctions.SetDoubleBuffered(dgVU);
            }
        }

        private void BindData()
        {
            global::PhotoOrganizer.cSerializer ser = new global::PhotoOrganizer.cSerializer();
            try 
            {
                
                // The logger is created and its database initialized only when no shared one
                // exists yet; it is kept in cGlobalSettings, so later opens of the form reuse it.
                if(cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new  global::PhotoOrganizer.Sqlite.cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                
                // Table and column names come from enum ToString values. BindGrid later looks up
                // its result table by the same name it passes as the last argument, so the two
                // must match.
                DataSet dSummary =  cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(string.Format("SELECT * FROM {0} ORDER BY {1}",
                                                                                 SqliteEnums.MediaDatabaseLogType.ScanHistory,
                                                                                 SqliteEnums.ScanHistoryColumnNames.Id),
                                                                                 SqliteEnums.MediaDatabaseLogType.ScanHistory.ToString());

                // Copy gives dSet its own table, so the bindings below do not depend on dSummary.
                this.dSet.Tables.Add(dSummary.Tables[0].Copy());
                                                
                // The source is set before the row check, so an empty history still gives the
                // navigator an empty list while every label keeps its blank text.
                this.bindingSource.DataSource = this.dSet.Tables[0].DefaultView;

                if (dSummary.Tables.Count > 0 && dSummary.Tables[0].Rows.Count > 0  )
                {
                    lbldate.Text =  cResourceManager.LoadString("Date");  
                    lblTime.Text = cResourceManager.LoadString("Time");                               
                    message.Text = cResourceManager.LoadString("Message");           
                    pnlNagUI.TopTitle =  cResourceManager.LoadString("OrganizeScanLog");                   
                    groupBox1.Text  = cResourceManager.LoadString("Details");

                    // The navigator formats its total row count through this localized string.
                    this.bDNavigator.CountItemFormat = cResourceManager.LoadString("TotalEntries");    


                    lblTotalMediaFilesFound.Text = cResourceManager.LoadString("TotalMediaFilesFound"); ;
                    lblTotalMediaFilesDuplicated.Text = cResourceManager.LoadString("TotalMediaFilesDuplicated");
                    label5.Text = cResourceManager.LoadString("TotalMediaFilesMoved");
                    

                    lblDuration.Text = cResourceManager.LoadString("Duration");
                    
                    lblSourcePath.Text = cResourceManager.LoadString("RootFolderToOrganize");
                    
                    lblDestPath.Text = cResourceManager.LoadString("RootFolderWhereToOrganizeTo");

                    Binding dateBinding = new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.ScanStart.ToString());
                    dateBinding.Format +=  ((object lv_s, ConvertEventArgs lv_e) =>
                    {
                        // Stored times are seconds since 1970-01-01. For example, 86400 shows as
                        // 1970-01-02 00:00:00. No time zone conversion is applied, so the label
                        // shows the stored instant as it is.
                        // It is handed back as text: Mono drops a Format value of another type.
                        DateTime dt = new DateTime(1970, 1,1);
                        lv_e.Value = dt.AddSeconds(Convert.ToInt64(lv_e.Value)).ToString();
                    } 
                    );

                    this.lblDateText.DataBindings.Add(dateBinding);
                    
                    // ScanEnd uses the same seconds-since-1970 conversion as ScanStart above, so a
                    // stored 3600 shows as 1970-01-01 01:00:00.
                    Binding timeBinding = new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.ScanEnd.ToString());
                    timeBinding.Format +=  ((object lv_s, ConvertEventArgs lv_e) =>
                    {
                        DateTime dt = new DateTime(1970, 1,1);
                        lv_e.Value = dt.AddSeconds(Convert.ToInt64(lv_e.Value)).ToString();
                    } 
                    );
                    
                    this.lblTimeText.DataBindings.Add(timeBinding);
                    
                    
                    // One helper binds a counter column to its label with the clamping Format
                    // handler; the six calls below each pair one ScanHistory counter with one
                    // value label.
                    Action<SqliteEnums.ScanHistoryColumnNames, System.Windows.Forms.Label> bindlabelcolumn = 
                           ((SqliteEnums.ScanHistoryColumnNames hisColumn, System.Windows.Forms.Label lbl) =>
                        {
                             Binding binding = new Binding("Text", this.bindingSource, hisColumn.ToString());
                             binding.Format +=  ((object lv_s, ConvertEventArgs lv_e) =>
                                 {
                                     // Negative counters are shown as 0. For example, a stored -1
                                     // displays as "0", and so does a counter the run did not write (NULL);
                                     // as text, since Mono drops a Format value of another type.
                                     lv_e.Value = (lv_e.Value == DBNull.Value || Convert.ToInt32(lv_e.Value) < 0 ? 0 : Convert.ToInt32(lv_e.Value)).ToString();
                                 }   
                             );
                             lbl.DataBindings.Add(binding);
                        }
                     );
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.DuplicateFound, lbltotalduplicated);
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.OrganizeMoved, lblfilesmoved);
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.ScanCount, lbltotalfound);
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.OrganizedFailedCount, lbltotalerrors);
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.TotalOrganizedCount, lbltotalorganized);
                    bindlabelcolumn(SqliteEnums.ScanHistoryColumnNames.TotalRenamed, lbltotalrenamed);
                          
                          
                    // lblDuration, though captioned above, is also bound, so its text follows the
                    // current run's status in the three-way form described here.
                    Binding scanTimeBinding = new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.Status.ToString());
                    scanTimeBinding.Format += ((object parentobj, ConvertEventArgs lv_e) =>
                    {
                        // A Status of 0 shows "Unknown", a completed run "Completed". Any other value shows "Canceled".
                        lv_e.Value = Convert.ToInt32(lv_e.Value) == 0 ?  cResourceManager.LoadString("Unknown") : Convert.ToInt32(lv_e.Value) == (int)global::PhotoOrganizer.cClientEnum.ORGANIZE_FINAL_STATUS.COMPLETED ? cResourceManager.LoadString("Completed") : cResourceManager.LoadString("Canceled");
                    }
                    );
                    this.lblDuration.DataBindings.Add(scanTimeBinding);
                   
                    // The same status mapping drives groupBox1's title, so the box heading changes
                    // with the run selected in the navigator.
                    Binding moveActionBinding = new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.Status.ToString());
                    moveActionBinding.Format += ((object parentobj, ConvertEventArgs lv_e) =>
                    {
                        lv_e.Value = Convert.ToInt32(lv_e.Value) == 0 ?  cResourceManager.LoadString("Unknown") : Convert.ToInt32(lv_e.Value) == (int)global::PhotoOrganizer.cClientEnum.ORGANIZE_FINAL_STATUS.COMPLETED ? cResourceManager.LoadString("Completed") : cResourceManager.LoadString("Canceled");
                    }
                    );
                    this.groupBox1.DataBindings.Add(moveActionBinding);
                    

                    if(ScanEngine.cGlobal.IsLanguageSmall()) 
                        groupBox1.Font = global::PhotoOrganizer.cGlobal.gfntSegoeUI20;
                    
                    
                    // Formatting is enabled, but the Format handler leaves the value unchanged, so
                    // Duration appears as the binding's default text for the stored value.
                    Binding DurationBind = new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.Duration.ToString(), true);
                    DurationBind.Format += ((parentobj, lv_e) =>
                        {
                        }
                     );
                     this.lblDur.DataBindings.Add(DurationBind);
                    // The folder the run organized into, beside its caption lblDestPath.
                    this.lblInfo.DataBindings.Add(new Binding("Text", this.bindingSource, SqliteEnums.ScanHistoryColumnNames.DestinationFolder.ToString()));
                            
                    // The grid starts with the run in the first column of the first row, which is
                    // the row the navigator shows first because the query orders by Id.
                    BindGrid(Convert.ToInt32(dSummary.Tables[0].Rows[0][0]));
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0} Exception_Messsage={1} ", this, ex.Message), false);
            }

        }
        
        /// <summary>
        /// Changes a column's type by copying into a new column and swapping names; the result is
        /// false when the column is missing or the swap throws, and true when the column already
        /// has the type.
        /// </summary>
        public static bool ChangeColumnDataType(DataTable table, string columnname, Type newtype)
        {
            if (!table.Columns.Contains(columnname))
                return false;

            if (table.Columns[columnname].DataType == newtype)
                return true;

           
            try
            {
                // The new column is appended, so after the rename the converted column sits last
                // in the table. Any existing column named "temporary" makes this Add throw, which
                // returns false.
                DataColumn newcolumn = new DataColumn("temporary", newtype);
                table.Columns.Add(newcolumn);
                foreach (DataRow row in table.Rows)
                {
                    try
                    {

                        // A value that fails to convert is skipped and leaves that row's new cell
                        // empty; for example, converting "5" and "x" to int gives 5 and DBNull.
                        row["temporary"] = Convert.ChangeType(row[columnname], newtype);
                    }
                    catch 
                    {
                        
                    }
                }
                // The old column is removed before the rename so that the new column can take its
                // name without a clash.
                table.Columns.Remove(columnname);
                newcolumn.ColumnName = columnname;
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
      
        /// <summary>
        /// Runs the OrganizeHistory query on a pool thread so the form stays responsive. Results
        /// are localized there, and only the grid binding goes back to the form's thread.
        /// </summary>
        public void BindGrid(int nSummaryId)
        {

            try
            {
                // The grid is filled back on the form's thread through BeginInvoke, because
                // controls may only be touched on the thread that owns them.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback((uiContext) =>
                {
                    try
                    {
                        // nSummaryId is an int, so only digits are formatted into the SQL text. A duplicate's
                        // status is read as Duplicated, whatever IsAlreadyOrganized says of its group.
                        DataSet dsItems =  cGlobalSettings.sqliteLogger.osqlDBWriter.SelectData(
                                        string.Format("SELECT {4}, {5}, CASE WHEN {7} = 1 THEN '{8}' ELSE {6} END AS {6} FROM {0} WHERE {1} = {2} ORDER BY {3} ASC",
                                        SqliteEnums.MediaDatabaseLogType.OrganizeHistory,
                                        SqliteEnums.OrganizeHistoryColumnNames.ScanId,
                                        nSummaryId,
                                        SqliteEnums.OrganizeHistoryColumnNames.OrganizeTime,
                                        SqliteEnums.OrganizeHistoryColumnNames.SourceFile,
                                        SqliteEnums.OrganizeHistoryColumnNames.DestinationFile,
                                        SqliteEnums.OrganizeHistoryColumnNames.IsAlreadyOrganized,
                                        SqliteEnums.OrganizeHistoryColumnNames.IsDuplicate,
                                        (int)global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.Duplicated),
                                        SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString());

                        // Each row's status number is turned into text in place; a failing row is
                        // logged with its index, and the loop continues with the next row.
                        for (int i = 0; i < dsItems.Tables[SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString()].Rows.Count; ++i)
                        {
                            try
                            {
                                
                                // For a duplicate, the CASE in the query returns the number as
                                // quoted text, which Convert.ToInt32 below still parses.
                                object scanitemStatus = dsItems.Tables[SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString()].Rows[i][SqliteEnums.OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()];
                                if (scanitemStatus != null)
                                {
                                    // The known statuses are replaced by localized text, read as
                                    // InsertOrganizeHistoryToDB stores them (0 processed, 1 already
                                    // organized, 2 unknown). Any other value keeps its stored number.
                                    switch ((global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS)Convert.ToInt32(scanitemStatus))
                                    {
                                        case global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.AUTO_RENAMED:
                                            scanitemStatus = cResourceManager.LoadString("Renamed"); break;
                                        case global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.Organized:
                                            scanitemStatus =  cResourceManager.LoadString("Organized"); break;
                                        case global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.AlreadyOrganized:
                                            scanitemStatus = cResourceManager.LoadString("AlreadyOrganized"); break;
                                        case global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.Unknown:
                                            scanitemStatus = cResourceManager.LoadString("Unknown"); break;
                                        case global::PhotoOrganizer.cClientEnum.ORGANIZE_ITEM_STATUS.Duplicated:
                                            scanitemStatus = cResourceManager.LoadString("Duplicated");break;
                                    }
                                    // The localized text, or the unchanged value for an unlisted
                                    // status, is written back into the same column that the grid
                                    // shows third.
                                    dsItems.Tables[SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString()].Rows[i][SqliteEnums.OrganizeHistoryColumnNames.IsAlreadyOrganized.ToString()] = scanitemStatus;
                                }
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException("i=" + i, ex, false);
                            }
                        }
                        
                        // The form's own BeginInvoke: under Mono a WindowsFormsSynchronizationContext posts to the
                        // thread that first made one (the splash screen's), not to this form's.
                        this.BeginInvoke((System.Threading.SendOrPostCallback)((x) =>
                        {
                            try
                            {
                                // A null result leaves the grid as it was, with no rebinding.
                                if (dsItems == null)
                                    return;
                                this.dgVU.DataGridFastLoad(() =>
                                {
                                    this.dgVU.DataSource = dsItems.Tables[SqliteEnums.MediaDatabaseLogType.OrganizeHistory.ToString()];
                                    // Headers are set by position, so they follow the SELECT's
                                    // order of source file, destination file and status;
                                    // reordering the query means reordering these lines.
                                    this.dgVU.Columns[0].HeaderText = cResourceManager.LoadString("FileName");
                                    this.dgVU.Columns[1].HeaderText = cResourceManager.LoadString("FilePath");
                                    this.dgVU.Columns[2].HeaderText = cResourceManager.LoadString("MoveAction");
                                });

                                // Every column keeps at least 120 pixels; the status column then
                                // takes any spare width, and rows size only to the cells on
                                // screen.
                                this.dgVU.Columns[0].MinimumWidth = 120;
                                this.dgVU.Columns[1].MinimumWidth = 120;
                                this.dgVU.Columns[2].MinimumWidth = 120;

                                this.dgVU.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                this.dgVU.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException("message1", ex, false);
                            }
                        }
                        ), new object[] { null });
                        
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("message2", ex, false);
                    }
                }), System.Threading.SynchronizationContext.Current);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("{0} Exception_Messsage={1} ", this, ex.Message), false);
            }

           
        }

        /// <summary>
        /// Toggles between maximized and normal and swaps the title-bar button's icons to match;
        /// any state other than Normal, minimized included, goes back to Normal.
        /// </summary>
        private void MaximizeForm(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                pnlNagUI.cMaximizeBtn.HoverIcon = global::TalreLinUI.Properties.Resources.restore_hover_log;
                pnlNagUI.cMaximizeBtn.DownIcon = global::TalreLinUI.Properties.Resources.restore_down_log;
                pnlNagUI.cMaximizeBtn.NormalIcon = global::TalreLinUI.Properties.Resources.restore_normal_log;
            }
            else
            {
                WindowState = FormWindowState.Normal;
                pnlNagUI.cMaximizeBtn.HoverIcon = global::TalreLinUI.Properties.Resources.maximize_hover_log;
                pnlNagUI.cMaximizeBtn.DownIcon = global::TalreLinUI.Properties.Resources.maximize_down_log;
                pnlNagUI.cMaximizeBtn.NormalIcon = global::TalreLinUI.Properties.Resources.maximize_normal;
            }
        }

        private void MinimizeFormInsteadOfTray(object sender, EventArgs e)
        {
           // Minimizing goes through the options form's MinimizeAppToTray with true.
           PhotoOrganizer.AppForms.oOptions.MinimizeAppToTray(true);
        }

        private void dgVU_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Opens the row menu only on a right click over a cell whose text names an existing file;
        /// directories do not open it.
        /// </summary>
        private void dgVU_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            { 
                // A header click gives RowIndex -1 and an empty cell has a null Value. Both throw
                // here and end in the log, so no menu appears.
                System.Windows.Forms.DataGridViewRow dr = ((System.Windows.Forms.DataGridView)sender).Rows[e.RowIndex ];
                string itemFullPath = dr.Cells[e.ColumnIndex].Value.ToString();

                if (dr == null)
                    return;

                if (!string.IsNullOrEmpty(itemFullPath))
                    if (File.Exists(itemFullPath))
                        if (e.Button == System.Windows.Forms.MouseButtons.Right)
                            OpenFileRowMenu.Show(dgVU, MouseLocation);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("dgVU_CellMouseClick", ex, false);
            }
        }



        /// <summary>
        /// Opens Explorer on the selected cell's path, with that item highlighted. When the path no
        /// longer exists, a path type stored in the row's Tag chooses an informational message.
        /// </summary>
        private void OpenFileClick(object sender, EventArgs e)
        {
            ProcessStartInfo fileProcessStartInfo = null;
            try
            {

                // Uses the first selected cell, so the path comes from the current selection
                // rather than from the point where the menu was opened.
                int i = dgVU.SelectedCells[0].RowIndex;
                string itemFullPath = dgVU.Rows[i].Cells[dgVU.SelectedCells[0].ColumnIndex].Value.ToString();

                if(File.Exists(itemFullPath) || Directory.Exists(itemFullPath))
                {
                    // The path is quoted after /select so that paths with spaces reach Explorer as
                    // one argument.
                    string strCmd = "/select,\"" + itemFullPath + "\"";
                    fileProcessStartInfo = new ProcessStartInfo("explorer.exe", strCmd);
                    Process.Start(fileProcessStartInfo);

                }
                else if (dgVU.Rows[i].Tag is global::PhotoOrganizer.cEnums.ePathType)
                {
                    // Only the spd and sp path types show a message; any other Tag value, or none,
                    // does nothing.
                    global::PhotoOrganizer.cEnums.ePathType pathType = (global::PhotoOrganizer.cEnums.ePathType)dgVU.Rows[i].Tag;
                    if (pathType == global::PhotoOrganizer.cEnums.ePathType.spd)
                        MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString("FolderRenamed"),
                                                                                                           global::PhotoOrganizer.cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else if (pathType == global::PhotoOrganizer.cEnums.ePathType.sp)
                        MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString("FolderDeleted"),
                                                                                            global::PhotoOrganizer.cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) { cGlobalSettings.oLogger.WriteLogException("btnOpenFileSourcePath_Click", ex, false); }
            finally
            {
                if (fileProcessStartInfo != null)
                    fileProcessStartInfo = null;
            }
        }


        private void dgVU_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseLocation = e.Location;
        }

        /// <summary>
        /// Wired to the form's Load event. The navigator gets its source first, and BindData then
        /// loads data and grid. PositionChanged is subscribed only afterwards, because BindData
        /// already loads the grid for the first row.
        /// </summary>
        private void bDNavigator_RefreshItems(object sender, EventArgs e)
        {
            this.bDNavigator.BindingSource = this.bindingSource;
            BindData();
            this.bindingSource.PositionChanged += new EventHandler(this.DataRowChanged);
        }

        private void DataRowChanged(object sender, EventArgs e)
        {
            int i = (int)this.BindingContext[0].Current;
            // The current row is read from bindingSource, and its Id column selects the run whose
            // files the grid reloads.
            DataRowView drv = (DataRowView)this.bindingSource.Current;
            this.BindGrid(Convert.ToInt32(drv[SqliteEnums.ScanHistoryColumnNames.Id.ToString()]));
        }

       
        /// <summary>
        /// Closes the form through the UIThread helper rather than by calling Close directly.
        /// </summary>
        private void lblClose_Click(object sender, EventArgs e)
        {
            this.UIThread(() =>
                          {
                              this.Close();
                          }
                          );
        }

        /// <summary>
        /// Releases the components container, which owns bindingSource, the image lists, the
        /// navigator and the row menu, before the base form disposes its controls.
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
        /// Builds the borderless layout. pnlNagUI fills the form and carries the title and window
        /// buttons, whose close, maximize and minimize events are wired to this form's handlers.
        /// The details sit in a five-column table inside groupBox1, the grid is below, and the
        /// navigator is anchored at the bottom. Load is wired to bDNavigator_RefreshItems, which
        /// starts all data binding.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOrganizeLog));
            this.groupBox1 = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lbldate = new Label();
            this.lbltotalduplicated = new Label();
            this.lblDuration = new Label();
            this.lbltotalerrors = new Label();
            this.lblSourcePath = new Label();
            this.lblTime = new Label();
            this.message = new Label();
            this.label5 = new Label();
            this.lbltotalorganized = new Label();
            this.lbltotalfound = new Label();
            this.lbltotalrenamed = new Label();
            this.lblfilesmoved = new Label();
            this.lblDestPath = new Label();
            this.lblDur = new Label();
            this.lblTotalMediaFilesDuplicated = new Label();
            this.lblTimeText = new Label();
            this.lblTotalMediaFilesFound = new Label();
            this.lblDateText = new Label();
            this.lblInfo = new Label();
            this.dgVU = new DataGridView();
            this.bindingSource = new BindingSource(this.components);
            this.imageList1 = new ImageList(this.components);
            this.imageList2 = new ImageList(this.components);
            this.bDNavigator = new BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new ToolStripButton();
            this.bindingNavigatorSeparator = new ToolStripSeparator();
            this.bindingNavigatorPositionItem = new ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new ToolStripButton();
            this.bindingNavigatorMoveLastItem = new ToolStripButton();
            this.bindingNavigatorSeparator2 = new ToolStripSeparator();
            this.OpenFileRowMenu = new ContextMenuStrip(this.components);
            this.openFileToolStripMenuItem = new ToolStripMenuItem();
            this.pnlNagUI = new global::TalreLinUI.CustomControls.cPNagUI();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgVU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bDNavigator)).BeginInit();
            this.bDNavigator.SuspendLayout();
            this.OpenFileRowMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.tableLayoutPanel1.Controls.Add(this.lblInfo, 4, 4);
            this.groupBox1.Font = new Font(FontFamily.GenericSansSerif, 15.75f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.groupBox1.Location = new Point(13, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(867, 205);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.82899f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.7373f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 26.32208f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.01312f));
            this.tableLayoutPanel1.Controls.Add(this.lbldate, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbltotalduplicated, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblDuration, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbltotalerrors, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSourcePath, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTime, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.message, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbltotalorganized, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbltotalfound, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbltotalrenamed, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblfilesmoved, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblDestPath, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblDur, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTotalMediaFilesDuplicated, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTimeText, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTotalMediaFilesFound, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDateText, 1, 0);
            this.tableLayoutPanel1.Location = new Point(11, 37);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.Size = new Size(847, 173);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // lbldate
            // 
            this.lbldate.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lbldate.Location = new Point(3, 0);
            this.lbldate.Name = "lbldate";
            this.lbldate.Size = new Size(275, 30);
            this.lbldate.TabIndex = 16;
            this.lbldate.Text = "";
            // 
            // lbltotalduplicated
            // 
            this.lbltotalduplicated.AutoSize = true;
            this.lbltotalduplicated.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbltotalduplicated.Location = new Point(284, 0);
            this.lbltotalduplicated.Name = "lbltotalduplicated";
            this.lbltotalduplicated.Size = new Size(48, 15);
            this.lbltotalduplicated.TabIndex = 4;
            this.lbltotalduplicated.Text = "";
            // 
            // lblDuration
            // 
            this.lblDuration.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDuration.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblDuration.Location = new Point(430, 0);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new Size(212, 30);
            this.lblDuration.TabIndex = 13;
            this.lblDuration.Text = "";
            // 
            // lbltotalerrors
            // 
            this.lbltotalerrors.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbltotalerrors.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbltotalerrors.Location = new Point(648, 0);
            this.lbltotalerrors.Name = "lbltotalerrors";
            this.lbltotalerrors.Size = new Size(196, 26);
            this.lbltotalerrors.TabIndex = 8;
            this.lbltotalerrors.Text = "";
            // 
            // lblSourcePath
            // 
            this.lblSourcePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSourcePath.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblSourcePath.Location = new Point(3, 120);
            this.lblSourcePath.Name = "lblSourcePath";
            this.lblSourcePath.Size = new Size(275, 30);
            this.lblSourcePath.TabIndex = 21;
            this.lblSourcePath.Text = "";
            // 
            // lblTime
            // 
            this.lblTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTime.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTime.Location = new Point(3, 30);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(275, 30);
            this.lblTime.TabIndex = 19;
            this.lblTime.Text = "";
            // 
            // message
            // 
            this.message.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.message.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.message.Location = new Point(3, 60);
            this.message.Name = "message";
            this.message.Size = new Size(275, 30);
            this.message.TabIndex = 26;
            this.message.Text = "";
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label5.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.label5.Location = new Point(3, 90);
            this.label5.Name = "label5";
            this.label5.Size = new Size(275, 30);
            this.label5.TabIndex = 27;
            this.label5.Text = "";
            // 
            // lbltotalorganized
            // 
            this.lbltotalorganized.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbltotalorganized.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbltotalorganized.Location = new Point(284, 90);
            this.lbltotalorganized.Name = "lbltotalorganized";
            this.lbltotalorganized.Size = new Size(124, 27);
            this.lbltotalorganized.TabIndex = 22;
            this.lbltotalorganized.Text = "";
            // 
            // lbltotalfound
            // 
            this.lbltotalfound.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbltotalfound.AutoSize = true;
            this.lbltotalfound.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbltotalfound.Location = new Point(284, 120);
            this.lbltotalfound.Name = "lbltotalfound";
            this.lbltotalfound.Size = new Size(124, 15);
            this.lbltotalfound.TabIndex = 29;
            this.lbltotalfound.Text = "";
            // 
            // lbltotalrenamed
            // 
            this.lbltotalrenamed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbltotalrenamed.AutoSize = true;
            this.lbltotalrenamed.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbltotalrenamed.Location = new Point(284, 60);
            this.lbltotalrenamed.Name = "lbltotalrenamed";
            this.lbltotalrenamed.Size = new Size(124, 15);
            this.lbltotalrenamed.TabIndex = 7;
            this.lbltotalrenamed.Text = "";
            // 
            // lblfilesmoved
            // 
            this.lblfilesmoved.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblfilesmoved.AutoSize = true;
            this.lblfilesmoved.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblfilesmoved.Location = new Point(284, 30);
            this.lblfilesmoved.Name = "lblfilesmoved";
            this.lblfilesmoved.Size = new Size(124, 15);
            this.lblfilesmoved.TabIndex = 28;
            this.lblfilesmoved.Text = "";
            // 
            // lblDestPath
            // 
            this.lblDestPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDestPath.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblDestPath.Location = new Point(430, 120);
            this.lblDestPath.Name = "lblDestPath";
            this.lblDestPath.Size = new Size(212, 30);
            this.lblDestPath.TabIndex = 20;
            this.lblDestPath.Text = "";
            // 
            // lblDur
            // 
            this.lblDur.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDur.AutoSize = true;
            this.lblDur.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDur.Location = new Point(648, 120);
            this.lblDur.Name = "lblDur";
            this.lblDur.Size = new Size(196, 15);
            this.lblDur.TabIndex = 9;
            this.lblDur.Text = "";
            // 
            // lblTotalMediaFilesDuplicated
            // 
            this.lblTotalMediaFilesDuplicated.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTotalMediaFilesDuplicated.Location = new Point(430, 90);
            this.lblTotalMediaFilesDuplicated.Name = "lblTotalMediaFilesDuplicated";
            this.lblTotalMediaFilesDuplicated.Size = new Size(164, 30);
            this.lblTotalMediaFilesDuplicated.TabIndex = 15;
            this.lblTotalMediaFilesDuplicated.Text = "";
            // 
            // lblTimeText
            // 
            this.lblTimeText.AutoSize = true;
            this.lblTimeText.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTimeText.Location = new Point(648, 90);
            this.lblTimeText.Name = "lblTimeText";
            this.lblTimeText.Size = new Size(48, 15);
            this.lblTimeText.TabIndex = 3;
            this.lblTimeText.Text = "";
            // 
            // lblTotalMediaFilesFound
            // 
            this.lblTotalMediaFilesFound.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTotalMediaFilesFound.Location = new Point(430, 60);
            this.lblTotalMediaFilesFound.Name = "lblTotalMediaFilesFound";
            this.lblTotalMediaFilesFound.Size = new Size(164, 30);
            this.lblTotalMediaFilesFound.TabIndex = 14;
            this.lblTotalMediaFilesFound.Text = "";
            // 
            // lblDateText
            // 
            this.lblDateText.AutoSize = true;
            this.lblDateText.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDateText.Location = new Point(648, 60);
            this.lblDateText.Name = "lblDateText";
            this.lblDateText.Size = new Size(48, 15);
            this.lblDateText.TabIndex = 2;
            this.lblDateText.Text = "";
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblInfo.Location = new Point(592, 221);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(48, 15);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.Text = "";
            // 
            // dgVU
            // 
            this.dgVU.AllowUserToAddRows = false;
            this.dgVU.AllowUserToDeleteRows = false;
            this.dgVU.AllowUserToOrderColumns = true;
            this.dgVU.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgVU.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgVU.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgVU.BackgroundColor = Color.DimGray;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgVU.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgVU.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgVU.DefaultCellStyle = defaultCellStyle;
            this.dgVU.GridColor = Color.White;
            this.dgVU.Location = new Point(14, 281);
            this.dgVU.Name = "dgVU";
            this.dgVU.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgVU.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgVU.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgVU.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgVU.ShowEditingIcon = false;
            this.dgVU.Size = new Size(866, 279);
            this.dgVU.TabIndex = 36;
            this.dgVU.CellContentClick += new DataGridViewCellEventHandler(this.dgVU_CellContentClick);
            this.dgVU.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgVU_CellMouseClick);
            this.dgVU.MouseDown += new MouseEventHandler(this.dgVU_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = (ImageListStreamer)resources.GetObject("imageList2.ImageStream");
            this.imageList2.TransparentColor = Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            // 
            // bDNavigator
            // 
            this.bDNavigator.AddNewItem = null;
            this.bDNavigator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bDNavigator.AutoSize = false;
            this.bDNavigator.CountItem = this.bindingNavigatorCountItem;
            this.bDNavigator.CountItemFormat = "";
            this.bDNavigator.DeleteItem = null;
            this.bDNavigator.Dock = DockStyle.None;
            this.bDNavigator.Items.AddRange(new ToolStripItem[] {
                this.bindingNavigatorMoveFirstItem,
                this.bindingNavigatorMovePreviousItem,
                this.bindingNavigatorSeparator,
                this.bindingNavigatorPositionItem,
                this.bindingNavigatorCountItem,
                this.bindingNavigatorSeparator1,
                this.bindingNavigatorMoveNextItem,
                this.bindingNavigatorMoveLastItem,
                this.bindingNavigatorSeparator2});
            this.bDNavigator.Location = new Point(1, 562);
            this.bDNavigator.MaximumSize = new Size(5000, 36);
            this.bDNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bDNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bDNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bDNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bDNavigator.Name = "bDNavigator";
            this.bDNavigator.Padding = new Padding(0, 1, 1, 1);
            this.bDNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.bDNavigator.Size = new Size(890, 36);
            this.bDNavigator.TabIndex = 39;
            this.bDNavigator.Text = "";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new Size(63, 31);
            this.bindingNavigatorCountItem.Text = "";
            this.bindingNavigatorCountItem.ToolTipText = "";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = global::TalreLinUI.Properties.Resources.left_next;
            this.bindingNavigatorMoveFirstItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveFirstItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new Size(34, 31);
            this.bindingNavigatorMoveFirstItem.Text = "";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = global::TalreLinUI.Properties.Resources.left_play;
            this.bindingNavigatorMovePreviousItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMovePreviousItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new Size(34, 31);
            this.bindingNavigatorMovePreviousItem.Text = "";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new Size(6, 34);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.BorderStyle = BorderStyle.FixedSingle;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new Size(58, 23);
            this.bindingNavigatorPositionItem.Text = "";
            this.bindingNavigatorPositionItem.ToolTipText = "";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new Size(6, 34);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = global::TalreLinUI.Properties.Resources.right_play;
            this.bindingNavigatorMoveNextItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveNextItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new Size(34, 31);
            this.bindingNavigatorMoveNextItem.Text = "";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = global::TalreLinUI.Properties.Resources.right_next;
            this.bindingNavigatorMoveLastItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveLastItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new Size(34, 31);
            this.bindingNavigatorMoveLastItem.Text = "";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new Size(6, 34);
            // 
            // OpenFileRowMenu
            // 
            this.OpenFileRowMenu.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.OpenFileRowMenu.Items.AddRange(new ToolStripItem[] {
                this.openFileToolStripMenuItem});
            this.OpenFileRowMenu.Name = "OpenFileRowMenu";
            this.OpenFileRowMenu.ShowImageMargin = false;
            this.OpenFileRowMenu.Size = new Size(137, 26);
            this.OpenFileRowMenu.Text = "";
            // 
            // openFileToolStripMenuItem
            // 
            this.openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            this.openFileToolStripMenuItem.Size = new Size(136, 22);
            this.openFileToolStripMenuItem.Text = "";
            this.openFileToolStripMenuItem.Click += new EventHandler(this.OpenFileClick);
            // 
            // pnlNagUI
            // 
            this.pnlNagUI.BackColor = SystemColors.Control;
            this.pnlNagUI.Dock = DockStyle.Fill;
            this.pnlNagUI.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.pnlNagUI.Location = new Point(0, 0);
            this.pnlNagUI.Name = "pnlNagUI";
            this.pnlNagUI.ShowMaximizeButton = true;
            this.pnlNagUI.Size = new Size(893, 599);
            this.pnlNagUI.TabIndex = 35;
            this.pnlNagUI.TopTitle = "";
            this.pnlNagUI.OnClose_Event += new EventHandler(this.lblClose_Click);
            this.pnlNagUI.OnMaximize_Event += new EventHandler(this.MaximizeForm);
            this.pnlNagUI.OnMinimize_Event += new EventHandler(this.MinimizeFormInsteadOfTray);
            // 
            // frmOrganizeLog
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(893, 599);
            this.Controls.Add(this.bDNavigator);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dgVU);
            this.Controls.Add(this.pnlNagUI);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmOrganizeLog";
            this.ShowInTaskbar = false;
            this.Text = "";
            this.Load += new EventHandler(this.bDNavigator_RefreshItems);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgVU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.bDNavigator.ResumeLayout(false);
            this.bDNavigator.PerformLayout();
            // EndInit enables the position box, which Mono repaints at once; it has its parent
            // only after the navigator's layout.
            ((System.ComponentModel.ISupportInitialize)(this.bDNavigator)).EndInit();
            this.OpenFileRowMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
