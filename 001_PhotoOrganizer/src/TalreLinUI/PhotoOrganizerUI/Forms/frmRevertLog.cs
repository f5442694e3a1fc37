/*
 * Shows the stored revert history: a summary panel for one revert run at a time, and a grid of
 * that run's per-item log entries. On Load, LoadSummary reads the summary rows from the revert log
 * database into dsSummary and binds the labels to them through bindingSource, which
 * bindingNavigator moves between runs. Each change of the binding position calls BindGrid.
 * BindGrid queries that run's item rows on a thread-pool thread, turns numeric status codes into
 * display text, and posts the table back to the UI thread to fill dgvRevertLog. Right-clicking a
 * grid cell that holds an existing file path opens a menu whose item starts a process with that
 * path in its arguments.
 */
namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    using TalreLinUI.CustomControls;
    using TalreLinUI.PhotoOrganizerUI;
    using TalreLinUI.Properties;
    using PhotoOrganizer;
    using PhotoOrganizer.Sqlite;
    using PhotoOrganizerCore;
    using QuareRel.Engine;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Diagnostics;
    using System.Windows.Forms;
    using photo.ClassDictionary;

    /// <summary>
    /// Borderless, taskbar-less form; the cPNagUI control docked over it supplies the title bar and
    /// the close and maximize buttons.
    /// </summary>
    public class frmRevertLog : System.Windows.Forms.Form
    {
        public const int pageSize = 100;
        /// <summary>
        /// Backing store for totalRecords; being static, it is shared by every instance of the
        /// form.
        /// </summary>
        private static int _totalRecords;
        /// <summary>
        /// Holds the copied summary table that bindingSource points at; its first table is the only
        /// one used.
        /// </summary>
        private System.Data.DataSet dsSummary;
        private System.Data.DataTable dtLog;
        /// <summary>
        /// Grid-relative point of the last mouse press, recorded by dgvRevertLog_MouseDown and used
        /// as the context-menu position.
        /// </summary>
        private System.Drawing.Point ptMouseLocation;
        private IContainer components;
        private GroupBox grpSummary;
        private TableLayoutPanel tlpSummary;
        private Label lblEndTime;
        private Label lblTotalCountCaption;
        private Label lblSkippedCountCaption;
        private Label lblSuccessCountCaption;
        private Label lblFailureCountCaption;
        private Label lblStartTime;
        private Label lblTotalCount;
        private Label lblSkippedCount;
        private Label lblSuccessCount;
        private Label lblFailureCount;
        private Label lblStartTimeCaption;
        private Label lblEndTimeCaption;
        private Label lblInfo;
        private BindingNavigator bindingNavigator;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private DataGridView dgvRevertLog;
        private cPNagUI cPNagUI;
        private BindingSource bindingSource;
        private ImageList imageList;
        private ImageList imageListStatus;
        private System.Windows.Forms.Label lblTotalTimeCaption;
        private System.Windows.Forms.Label lblTotalTime;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenLocation;

        public static int totalRecords
        {
            get
            {
                return _totalRecords;
            }
            set
            {
                _totalRecords = value;
            }
        }

        /// <summary>
        /// The data containers are created before InitializeComponent so they exist before any
        /// designer-wired event can fire; the mouse point starts at (0,0).
        /// </summary>
        public frmRevertLog()
        {
            NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY();
            this.dsSummary = new System.Data.DataSet();
            this.dtLog = new System.Data.DataTable();
            this.InitializeComponent();
            this.ptMouseLocation = new System.Drawing.Point();
        }

        /// <summary>
        /// base.OnLoad raises Load first, so frmRevertLog_Load and LoadSummary have run before the
        /// bounds below are set. Because the form has no border, MaximizedBounds is limited to the
        /// working area of the screen holding the form, so maximizing does not cover the taskbar.
        /// MaximumSize caps manual resizing at the primary screen's working area.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!base.IsDisposed)
            {
                System.Windows.Forms.Screen.GetWorkingArea(this);
                base.MaximizedBounds = System.Windows.Forms.Screen.GetWorkingArea(this);
                this.MaximumSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            }
            if (this.dgvRevertLog != null)
            {
                // Double buffering the grid reduces flicker when it redraws rows after BindGrid
                // rebinds it.
                AppFunctions.SetDoubleBuffered(this.dgvRevertLog);
            }
        }

        /// <summary>
        /// Runs once from the Load handler. It creates and initialises the shared SQLite logger if
        /// no other code has done so yet, then selects the summary rows. Every failure in this
        /// method is caught and only logged, which leaves the design-time label texts in place and
        /// the grid empty.
        /// </summary>
        private void LoadSummary()
        {
            new cSerializer();
            try
            {
                if (cGlobalSettings.sqliteLogger == null)
                {
                    cGlobalSettings.sqliteLogger = new PhotoOrganizer.Sqlite.cSqliteLogger();
                    cGlobalSettings.sqliteLogger.InitDB();
                }
                // The format string receives the summary table enum and the SummaryId column enum,
                // and the last argument names the table inside the returned DataSet.
                System.Data.DataSet oDataset = cGlobalSettings.sqliteLogger.oDbfRevert.SelectData(string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1874775522 ^ 1874744289), PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.Summary, PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.SummaryId), PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.Summary.ToString());
                // A DataTable can belong to only one DataSet, so the table is copied before it is
                // added to dsSummary. If the query returned no table, Tables[0] throws here and
                // the catch below logs it.
                this.dsSummary.Tables.Add(oDataset.Tables[0].Copy());
                // The data source is set even when the table is empty; the captions, bindings and
                // grid load below happen only when at least one summary row exists.
                this.bindingSource.DataSource = this.dsSummary.Tables[0].DefaultView;
                if (oDataset.Tables.Count > 0 && oDataset.Tables[0].Rows.Count > 0)
                {
                    // Captions and the navigator's count format are replaced with localized
                    // resource strings only in the non-empty case.
                    this.cPNagUI.TopTitle = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1532969012 - -1470783657) ^ -1289750361));
                    this.grpSummary.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1254316244 ^ -1255473266));
                    this.bindingNavigator.CountItemFormat = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(1675548945)) ^ -1674084817));
                    this.lblStartTimeCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(160397467 - -1151024012) ^ 1312615677));
                    this.lblEndTimeCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-579142269 << 3 ^ -339626782));
                    this.lblTotalCountCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1557183515 >> 5 ^ 49343674));
                    this.lblSkippedCountCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2126650989 + 689705805) ^ -1437622924));
                    this.lblFailureCountCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1888191518 ^ 1889398229));
                    this.lblSuccessCountCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1672189127 ^ -1673395513));
                    this.lblTotalTimeCaption.Text = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-13594811 << 2 ^ -53192924));
                    // The time columns hold seconds counted from 1970-01-01, so the Format handler
                    // converts them for display. For example, a stored 86400 becomes 1970-01-02
                    // 00:00:00. The result has no time-zone adjustment applied.
                    System.DateTime dateCalculatedFrom = new System.DateTime(1970, 1, 1);
                    System.Windows.Forms.Binding grossExcludedBind = new System.Windows.Forms.Binding(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183182214), this.bindingSource, PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.BeginTime.ToString());
                    // Both lambdas capture the same local variable, not its value, so they both
                    // read dateCalculatedFrom at format time; the reassignment below sets it to
                    // the same date.
                    grossExcludedBind.Format += new ConvertEventHandler((s, e) => e.Value = dateCalculatedFrom.AddSeconds(Convert.ToInt64(e.Value)));
                    this.lblStartTime.DataBindings.Add(grossExcludedBind);
                    dateCalculatedFrom = new System.DateTime(1970, 1, 1);
                    System.Windows.Forms.Binding pensionPersonalContributionBind = new System.Windows.Forms.Binding(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1964912914 ^ 1964913244), this.bindingSource, PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.EndTime.ToString());
                    pensionPersonalContributionBind.Format += new ConvertEventHandler((s, e) => e.Value = dateCalculatedFrom.AddSeconds(Convert.ToInt64(e.Value)));
                    this.lblEndTime.DataBindings.Add(pensionPersonalContributionBind);
                    // Each count label gets a binding that clamps negative stored values to 0; see
                    // BindCountLabel.
                    Action<PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames, System.Windows.Forms.Label> action = new Action<PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames, System.Windows.Forms.Label>(this.BindCountLabel);
                    action.Invoke(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.TotalFiles, this.lblTotalCount);
                    action.Invoke(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.SkippedCount, this.lblSkippedCount);
                    action.Invoke(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.RevertedCount, this.lblSuccessCount);
                    action.Invoke(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.Failed, this.lblFailureCount);
                    action.Invoke(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.TotalTime, this.lblTotalTime);
                    // The Status column is bound to a property of the group box, with negative
                    // values clamped to 0 in the same way as the counts.
                    System.Windows.Forms.Binding revisionContribution1915Binding = new System.Windows.Forms.Binding(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(409673246 ^ 409673040), this.bindingSource, PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.Status.ToString());
                    revisionContribution1915Binding.Format += delegate (object s, ConvertEventArgs e) {
                        e.Value = Convert.ToInt32(e.Value) < 0 ? 0 : Convert.ToInt32(e.Value);
                    };
                    this.grpSummary.DataBindings.Add(revisionContribution1915Binding);
                    // The first detail load uses the first summary row, whose first column
                    // supplies the id; this matches the binding source's initial position 0. Later
                    // moves are handled by bindingSource_PositionChanged.
                    this.BindGrid(Convert.ToInt32(oDataset.Tables[0].Rows[0][0]));
                }
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1073673219), this, exception.Message), false);
            }
        }

        /// <summary>
        /// Replaces a column with one of a different type while keeping its name. It returns false
        /// if the column is missing, and true at once if the column already has the requested type.
        /// Otherwise it adds a temporary column, copies each row's value converted with
        /// Convert.ChangeType, drops the original column and renames the new one. The replaced
        /// column ends up last in the column order.
        /// </summary>
        public static bool ChangeColumnDataType(System.Data.DataTable table, string columnname, Type newtype)
        {
            if (!table.Columns.Contains(columnname))
            {
                return false;
            }
            if (table.Columns[columnname].DataType == newtype)
            {
                return true;
            }
            try
            {
                System.Data.DataColumn newColumn = new System.Data.DataColumn(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1482622887 + -1098995699) ^ 382465444), newtype);

                table.Columns.Add(newColumn);
                foreach (System.Data.DataRow row in table.Rows)
                {
                    // A value that fails to convert is skipped, so that row keeps DBNull in the
                    // new column. For example, converting "3" to int gives 3, while "abc" leaves
                    // DBNull.
                    try
                    {
                        row[IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-608749622 ^ -698316131 ^ 230811463)] = Convert.ChangeType(row[columnname], newtype);
                    }
                    catch
                    {
                    }
                }
                table.Columns.Remove(columnname);
                newColumn.ColumnName = columnname;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the item log for one summary id without blocking the UI.
        /// SynchronizationContext.Current is captured on the calling thread and handed to the
        /// worker, which uses it to post the grid binding back. Both callers run on the UI thread.
        /// Each call queues its own work item, and the order in which they finish is not
        /// controlled, so after quick navigation the grid shows whichever posted callback runs
        /// last.
        /// </summary>
        public void BindGrid(int nSummaryId)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(delegate (object uiContext)
                {
                    try
                    {
                        // Selects the RevertLog rows whose SummaryId column equals nSummaryId; the
                        // result table is looked up by the RevertLog enum name.
                        System.Data.DataSet oDataSet = cGlobalSettings.sqliteLogger.oDbfRevert.SelectData(string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1057013504 ^ 1058434139), PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog, PhotoOrganizer.Sqlite.SqliteEnums.RevertLogColumnNames.SummaryId.ToString(), nSummaryId), PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString());
                        for (int index = 0; index < oDataSet.Tables[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString()].Rows.Count; index++)
                        {
                            // Each row has its own try, so a row that fails to convert is logged
                            // with its index and the loop goes on with the next row.
                            try
                            {
                                object objStatus = oDataSet.Tables[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString()].Rows[index][PhotoOrganizer.Sqlite.SqliteEnums.RevertLogColumnNames.Status.ToString()];
                                // The IsDuplicate value picks between the two display strings for
                                // SUCCESS and FAILURE in the switch below.
                                object objParentId = oDataSet.Tables[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString()].Rows[index][PhotoOrganizer.Sqlite.SqliteEnums.RevertLogColumnNames.IsDuplicate.ToString()];

                                // Replaces the numeric status with display text. For SUCCESS and
                                // FAILURE, an IsDuplicate of 0 selects a different string from a
                                // nonzero one. Any other status value is written back as the raw
                                // number.
                                if (objStatus != null)
                                {
                                    switch ((cClientEnum.REVERT_ITEM_STATUS)Convert.ToInt32(objStatus))
                                    {
                                        // NONE always maps to one fixed string, whatever
                                        // IsDuplicate holds.
                                        case cClientEnum.REVERT_ITEM_STATUS.NONE:
                                            objStatus = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1466048132 ^ -1467272516));
                                            break;

                                        case cClientEnum.REVERT_ITEM_STATUS.SUCCESS:
                                            if (objParentId != null)
                                            {
                                                objStatus = (Convert.ToInt32(objParentId) == 0) ? cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1988664255 ^ 1990086567)) : cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1601202701 ^ 1600567781));
                                            }
                                            break;

                                        case cClientEnum.REVERT_ITEM_STATUS.FAILURE:
                                            if (objParentId != null)
                                            {
                                                objStatus = (Convert.ToInt32(objParentId) == 0) ? cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1302047598 ^ -1301117174)) : cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1899440198 ^ -1898052378));
                                            }
                                            break;
                                    }
                                    // The converted value is written back into the same row's
                                    // Status cell, so the grid shows it directly.
                                    oDataSet.Tables[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString()].Rows[index][PhotoOrganizer.Sqlite.SqliteEnums.RevertLogColumnNames.Status.ToString()] = objStatus;
                                }
                            }
                            catch (Exception ex)
                            {
                                cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-701882733 ^ -2112304736 ^ 1411647145) + index, ex, false);
                            }
                        }
                        ((SynchronizationContext)uiContext).Post(delegate (object x)
                        {
                            try
                            {
                                // Binding and header setup run inside the delegate passed to
                                // DataGridFastLoad. The code expects at least four columns: the
                                // first three get localized headers, and the fourth is hidden. A
                                // table with fewer columns throws, and the catch below logs it.
                                if (oDataSet != null)
                                {
                                    ExtensionMethods1.DataGridFastLoad(this.dgvRevertLog, delegate
                                    {
                                        this.dgvRevertLog.DataSource = oDataSet.Tables[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogDatabaseType.RevertLog.ToString()];
                                        this.dgvRevertLog.Columns[0].HeaderText = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-412214631 ^ 411513170));
                                        this.dgvRevertLog.Columns[1].HeaderText = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1257741136 ^ 1256279825));
                                        this.dgvRevertLog.Columns[2].HeaderText = cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(51006710 ^ 52207240));
                                        this.dgvRevertLog.Columns[3].Visible = false;
                                    });
                                    // Column widths are set after binding, because the columns
                                    // exist only once DataSource is set.
                                    this.dgvRevertLog.Columns[0].MinimumWidth = 120;
                                    this.dgvRevertLog.Columns[1].MinimumWidth = 120;
                                    this.dgvRevertLog.Columns[2].MinimumWidth = 120;
                                    // The third column takes the remaining width. Rows then size
                                    // only to the displayed cells, rather than to all cells as set
                                    // at design time.
                                    this.dgvRevertLog.Columns[2].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
                                    this.dgvRevertLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
                                }
                            }
                            catch (Exception exception)
                            {
                                cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1395014491 ^ 1395714371), exception, false);
                            }
                        }, null);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(766448285 ^ 767148913), ex, false);
                    }
                }, SynchronizationContext.Current);
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(521621128 ^ 520164526), this, exception.Message), false);
            }
        }


        /// <summary>
        /// The close button closes the form through UIThread and CloseForm.
        /// </summary>
        private void cPNagUI_OnClose(object b, EventArgs e)
        {
            this.UIThread(new System.Action(this.CloseForm));
        }

        /// <summary>
        /// Toggles between Normal and Maximized. The button icons then offer the opposite action:
        /// maximize images while the form is normal, restore images while it is maximized.
        /// </summary>
        private void cPNagUI_OnMaximize(object b, EventArgs e)
        {
            base.WindowState = (base.WindowState == FormWindowState.Normal) ? FormWindowState.Maximized : FormWindowState.Normal;
            if (base.WindowState == FormWindowState.Normal)
            {
                this.cPNagUI.cMaximizeBtn.HoverIcon = Resources.maximize_hover_log;
                this.cPNagUI.cMaximizeBtn.DownIcon = Resources.maximize_down_log;
                this.cPNagUI.cMaximizeBtn.NormalIcon = Resources.maximize_normal;
            }
            else
            {
                this.cPNagUI.cMaximizeBtn.HoverIcon = Resources.restore_hover_log;
                this.cPNagUI.cMaximizeBtn.DownIcon = Resources.restore_down_log;
                this.cPNagUI.cMaximizeBtn.NormalIcon = Resources.restore_normal_log;
            }
        }

        /// <summary>
        /// Fires on every navigator move and reloads the grid for the summary row now current.
        /// Current is cast directly to DataRowView, and its SummaryId column supplies the id for
        /// BindGrid.
        /// </summary>
        private void bindingSource_PositionChanged(object b, EventArgs e)
        {
            DataRowView oDRW = (DataRowView)this.bindingSource.Current;
            this.BindGrid(Convert.ToInt32(oDRW[PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames.SummaryId.ToString()]));
        }

        /// <summary>
        /// The order matters. The navigator is attached first, LoadSummary then sets the data
        /// source and triggers the initial BindGrid itself, and PositionChanged is subscribed last.
        /// This keeps setting the data source from causing a second load.
        /// </summary>
        private void frmRevertLog_Load(object b, EventArgs e)
        {
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.LoadSummary();
            this.bindingSource.PositionChanged += new System.EventHandler(this.bindingSource_PositionChanged);
        }

        /// <summary>
        /// WinForms raises MouseDown before CellMouseClick, so ptMouseLocation already holds this
        /// click's point. A click on a header (RowIndex -1) or on an empty cell throws while the
        /// row or value is read, and the catch only logs it.
        /// </summary>
        private void dgvRevertLog_CellMouseClick(object b, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DataGridView dv = (DataGridView)b;
                DataGridViewRow gvRow = dv.Rows[e.RowIndex];
                string sPath = gvRow.Cells[e.ColumnIndex].Value.ToString();

                if (gvRow != null)
                {
                    if (!string.IsNullOrEmpty(sPath))
                    {
                        // The menu opens only for a right-click on a cell whose text is an
                        // existing file path. Only that cell is left selected, because
                        // mnuOpenLocation_Click reads the first selected cell.
                        if (System.IO.File.Exists(sPath) && e.Button == MouseButtons.Right)
                        {
                            dv.ClearSelection();
                            gvRow.Cells[e.ColumnIndex].Selected = true;
                            // The point is in the grid's client coordinates, matching the
                            // MouseEventArgs location stored by dgvRevertLog_MouseDown.
                            this.contextMenu.Show(dgvRevertLog, this.ptMouseLocation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(286541954 ^ 286600950), exception, false);
            }
        }

        /// <summary>
        /// Reads the path from the first selected cell, which CellMouseClick made the right-clicked
        /// one. If that path exists as a file or a directory, it starts a process with the path
        /// placed between two fixed argument pieces. Otherwise it shows a message only when the
        /// row's Tag is an ePathType of LOCAL or CLOUD. Any other Tag shows nothing, and all
        /// exceptions are logged.
        /// </summary>
        private void mnuOpenLocation_Click(object b, EventArgs e)
        {
            System.Diagnostics.ProcessStartInfo ps = null;
            try
            {
                int nRowIndex = this.dgvRevertLog.SelectedCells[0].RowIndex;
                string sItem = this.dgvRevertLog.Rows[nRowIndex].Cells[this.dgvRevertLog.SelectedCells[0].ColumnIndex].Value.ToString();

                if (System.IO.File.Exists(sItem) || System.IO.Directory.Exists(sItem))
                {
                    string parameters = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1107147130 << 1 ^ -2080762410) + sItem + IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-925174950)) ^ 925133724);
                    ps = new System.Diagnostics.ProcessStartInfo(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1072222919), parameters);
                    Process.Start(ps);
                }
                else
                {
                    if (this.dgvRevertLog.Rows[nRowIndex].Tag is cEnums.ePathType)
                    {
                        var ePathType = (cEnums.ePathType)this.dgvRevertLog.Rows[nRowIndex].Tag;

                        if (ePathType == cEnums.ePathType.LOCAL)
                        {
                            // The message box is owned by the options form from
                            // PhotoOrganizer.AppForms, not by this form; LOCAL and CLOUD each use
                            // their own resource string.
                            MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-1240387217 - 346336280) ^ -1586634217)), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (ePathType == cEnums.ePathType.CLOUD)
                        {
                            MessageBoxEx.Show(PhotoOrganizer.AppForms.oOptions, cResourceManager.LoadString(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-94407181 ^ 2142614345 ^ -2048155168)), cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1072213457 ^ -1072286495), ex, false);
            }
            finally
            {
                if (ps != null)
                {
                    ps = null;
                }
            }
        }

        /// <summary>
        /// Records the press point for the context menu that CellMouseClick may show next.
        /// </summary>
        private void dgvRevertLog_MouseDown(object b, MouseEventArgs e)
        {
            this.ptMouseLocation = e.Location;
        }

        /// <summary>
        /// components owns the navigator, binding source, image lists and context menu created with
        /// it. Child controls are disposed by base.Dispose through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Summary captions sit in table column 0 with their counts in column
        /// 1, and time captions sit in column 3 with their values in column 4. Column 2 is a fixed
        /// 8-pixel gap. The grid is read-only, uses cell selection and has its mouse handlers wired
        /// here. The Load and cPNagUI close and maximize events are hooked up here too. Layout is
        /// suspended and the ISupportInitialize components stay in BeginInit until every property
        /// is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRevertLog));
            this.grpSummary = new System.Windows.Forms.GroupBox();
            this.tlpSummary = new System.Windows.Forms.TableLayoutPanel();
            this.lblTotalCountCaption = new System.Windows.Forms.Label();
            this.lblSkippedCountCaption = new System.Windows.Forms.Label();
            this.lblSuccessCountCaption = new System.Windows.Forms.Label();
            this.lblTotalCount = new System.Windows.Forms.Label();
            this.lblSkippedCount = new System.Windows.Forms.Label();
            this.lblSuccessCount = new System.Windows.Forms.Label();
            this.lblFailureCount = new System.Windows.Forms.Label();
            this.lblEndTimeCaption = new System.Windows.Forms.Label();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblStartTimeCaption = new System.Windows.Forms.Label();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblTotalTimeCaption = new System.Windows.Forms.Label();
            this.lblTotalTime = new System.Windows.Forms.Label();
            this.lblFailureCountCaption = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.bindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dgvRevertLog = new System.Windows.Forms.DataGridView();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
            this.cPNagUI = new TalreLinUI.CustomControls.cPNagUI();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOpenLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.grpSummary.SuspendLayout();
            this.tlpSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.bindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRevertLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.contextMenu.SuspendLayout();
            base.SuspendLayout();
            this.grpSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpSummary.Controls.Add(this.tlpSummary);
            this.grpSummary.Controls.Add(this.lblInfo);
            this.grpSummary.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1964912914 ^ 1964926916), 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.grpSummary.Location = new System.Drawing.Point(13, 52);
            this.grpSummary.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(971312117 ^ 972247447);
            this.grpSummary.Size = new System.Drawing.Size(867, 186);
            this.grpSummary.TabIndex = 0x2a;
            this.grpSummary.TabStop = false;
            this.grpSummary.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-467615761 << 3 ^ 554931494);
            this.tlpSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tlpSummary.ColumnCount = 5;
            this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.22765f));
            this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.87843f));
            this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8f));
            this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.90798f));
            this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.76687f));
            this.tlpSummary.Controls.Add(this.lblTotalCountCaption, 0, 0);
            this.tlpSummary.Controls.Add(this.lblSkippedCountCaption, 0, 1);
            this.tlpSummary.Controls.Add(this.lblSuccessCountCaption, 0, 2);
            this.tlpSummary.Controls.Add(this.lblTotalCount, 1, 0);
            this.tlpSummary.Controls.Add(this.lblSkippedCount, 1, 1);
            this.tlpSummary.Controls.Add(this.lblSuccessCount, 1, 2);
            this.tlpSummary.Controls.Add(this.lblFailureCount, 1, 3);
            this.tlpSummary.Controls.Add(this.lblEndTimeCaption, 3, 2);
            this.tlpSummary.Controls.Add(this.lblEndTime, 4, 2);
            this.tlpSummary.Controls.Add(this.lblStartTimeCaption, 3, 1);
            this.tlpSummary.Controls.Add(this.lblStartTime, 4, 1);
            this.tlpSummary.Controls.Add(this.lblTotalTimeCaption, 3, 0);
            this.tlpSummary.Controls.Add(this.lblTotalTime, 4, 0);
            this.tlpSummary.Controls.Add(this.lblFailureCountCaption, 0, 3);
            this.tlpSummary.Location = new System.Drawing.Point(11, 0x24);
            this.tlpSummary.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(183181512 ^ 183207698);
            this.tlpSummary.RowCount = 5;
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tlpSummary.Size = new System.Drawing.Size(0x34f, 0x8b);
            this.tlpSummary.TabIndex = 0x19;
            this.tlpSummary.TabStop = true;
            this.lblTotalCountCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1032561491 << 5 ^ -1317786288), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTotalCountCaption.Location = new System.Drawing.Point(3, 0);
            this.lblTotalCountCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1595665346 << 6 ^ 957568292);
            this.lblTotalCountCaption.Size = new System.Drawing.Size(200, 30);
            this.lblTotalCountCaption.TabIndex = 0x10;
            this.lblTotalCountCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1050183328 << 2 ^ 93032194);
            this.lblSkippedCountCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSkippedCountCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(509000362 ^ 509017498), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSkippedCountCaption.Location = new System.Drawing.Point(3, 30);
            this.lblSkippedCountCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-480782439 ^ -482230945);
            this.lblSkippedCountCaption.Size = new System.Drawing.Size(0x100, 30);
            this.lblSkippedCountCaption.TabIndex = 0x13;
            this.lblSkippedCountCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1840171934 ^ 1840816503);
            this.lblSuccessCountCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSuccessCountCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1047948310 ^ -1047931686), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSuccessCountCaption.Location = new System.Drawing.Point(3, 60);
            this.lblSuccessCountCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1238559365 ^ 1237615033);
            this.lblSuccessCountCaption.Size = new System.Drawing.Size(0x100, 30);
            this.lblSuccessCountCaption.TabIndex = 0x15;
            this.lblSuccessCountCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956003399 << 5 ^ 1831754878);
            this.lblTotalCount.AutoSize = true;
            this.lblTotalCount.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1526535572 << 5 ^ -1604515152), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTotalCount.Location = new System.Drawing.Point(0x109, 0);
            this.lblTotalCount.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1964912914 ^ 1963485722);
            this.lblTotalCount.Size = new System.Drawing.Size(0x30, 15);
            this.lblTotalCount.TabIndex = 4;
            this.lblTotalCount.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-73965576 ^ -36258890 ^ 106413924);
            this.lblSkippedCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSkippedCount.AutoSize = true;
            this.lblSkippedCount.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-111267607 ^ -111249447), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSkippedCount.Location = new System.Drawing.Point(0x109, 30);
            this.lblSkippedCount.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-181701775 ^ -180545283);
            this.lblSkippedCount.Size = new System.Drawing.Size(0x90, 15);
            this.lblSkippedCount.TabIndex = 7;
            this.lblSkippedCount.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1466048132 ^ -1467237176);
            this.lblSuccessCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSuccessCount.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(730692965 ^ 730675797), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSuccessCount.Location = new System.Drawing.Point(0x109, 60);
            this.lblSuccessCount.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~55331428 ^ -56238551);
            this.lblSuccessCount.Size = new System.Drawing.Size(0x90, 27);
            this.lblSuccessCount.TabIndex = 0x16;
            this.lblSuccessCount.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(778409724 ^ 883221554 ^ 450310054);
            this.lblFailureCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblFailureCount.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-183257185)) ^ 183242577), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFailureCount.Location = new System.Drawing.Point(0x109, 90);
            this.lblFailureCount.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1526535572 << 5 ^ -1605687720);
            this.lblFailureCount.Size = new System.Drawing.Size(0x90, 26);
            this.lblFailureCount.TabIndex = 8;
            this.lblFailureCount.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1047948310 ^ -1046493112);
            this.lblEndTimeCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(384108375 ^ 384122983), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblEndTimeCaption.Location = new System.Drawing.Point(0x1a7, 60);
            this.lblEndTimeCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~1821360175 ^ -1822006862);
            this.lblEndTimeCaption.Size = new System.Drawing.Size(0x93, 30);
            this.lblEndTimeCaption.TabIndex = 15;
            this.lblEndTimeCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-73965576 ^ -36258890 ^ 106412596);
            this.lblEndTime.AutoSize = true;
            this.lblEndTime.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(2115096842 << 5 ^ -1036360080), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblEndTime.Location = new System.Drawing.Point(0x278, 60);
            this.lblEndTime.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1466048132 ^ -1467236372);
            this.lblEndTime.Size = new System.Drawing.Size(0x30, 15);
            this.lblEndTime.TabIndex = 3;
            this.lblEndTime.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(384108375 ^ 385047033);
            this.lblStartTimeCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-2003215304 >> 4 ^ -125185293), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblStartTimeCaption.Location = new System.Drawing.Point(0x1a7, 30);
            this.lblStartTimeCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1364213779 ^ -1363549907);
            this.lblStartTimeCaption.Size = new System.Drawing.Size(0x93, 30);
            this.lblStartTimeCaption.TabIndex = 14;
            this.lblStartTimeCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1437805067 >> 6 ^ 21009014);
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(1214220368)) ^ -1214238592), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStartTime.Location = new System.Drawing.Point(0x278, 30);
            this.lblStartTime.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1068317589 ^ -1069245805);
            this.lblStartTime.Size = new System.Drawing.Size(0x30, 15);
            this.lblStartTime.TabIndex = 2;
            this.lblStartTime.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~1821360175 ^ -1822007094);
            this.lblTotalTimeCaption.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTotalTimeCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1277554614 ^ 1277536389), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTotalTimeCaption.Location = new System.Drawing.Point(0x1a7, 0);
            this.lblTotalTimeCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1192910219 + 517613405) ^ 1709369570);
            this.lblTotalTimeCaption.Size = new System.Drawing.Size(0xcb, 30);
            this.lblTotalTimeCaption.TabIndex = 0x17;
            this.lblTotalTimeCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1437805067 >> 6 ^ 21012634);
            this.lblTotalTime.AutoSize = true;
            this.lblTotalTime.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1493117111 ^ 1493135238), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTotalTime.Location = new System.Drawing.Point(0x278, 0);
            this.lblTotalTime.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1988664255 ^ 1988736663);
            this.lblTotalTime.Size = new System.Drawing.Size(0x30, 15);
            this.lblTotalTime.TabIndex = 0x18;
            this.lblTotalTime.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-13594811 << 2 ^ -53190130);
            this.lblFailureCountCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblFailureCountCaption.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1620982225 >> 3 ^ -202604555), 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblFailureCountCaption.Location = new System.Drawing.Point(3, 90);
            this.lblFailureCountCaption.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1956003399 << 5 ^ 1831758876);
            this.lblFailureCountCaption.Size = new System.Drawing.Size(0x100, 30);
            this.lblFailureCountCaption.TabIndex = 13;
            this.lblFailureCountCaption.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1032561491 << 5 ^ -1317671236);
            this.lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(119056890 << 2 ^ 476242136), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblInfo.Location = new System.Drawing.Point(0x250, 0xdd);
            this.lblInfo.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1489117012 ^ 1490305144);
            this.lblInfo.Size = new System.Drawing.Size(0x30, 15);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(509000362 ^ 507569542);
            this.bindingNavigator.AddNewItem = null;
            this.bindingNavigator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bindingNavigator.AutoSize = false;
            this.bindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator.CountItemFormat = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-111267607 ^ -112693323);
            this.bindingNavigator.DeleteItem = null;
            this.bindingNavigator.Dock = DockStyle.None;
            this.bindingNavigator.Items.AddRange(new ToolStripItem[] { this.bindingNavigatorMoveFirstItem, this.bindingNavigatorMovePreviousItem, this.bindingNavigatorSeparator, this.bindingNavigatorPositionItem, this.bindingNavigatorCountItem, this.bindingNavigatorSeparator1, this.bindingNavigatorMoveNextItem, this.bindingNavigatorMoveLastItem, this.bindingNavigatorSeparator2 });
            this.bindingNavigator.Location = new System.Drawing.Point(1, 0x232);
            this.bindingNavigator.MaximumSize = new System.Drawing.Size(0x1388, 0x24);
            this.bindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1493117111 ^ 1491695552);
            this.bindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigator.Size = new System.Drawing.Size(890, 0x24);
            this.bindingNavigator.TabIndex = 0x29;
            this.bindingNavigator.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1875291323 ^ 1875964732);
            this.bindingNavigatorCountItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-871926445 ^ -190281364 ^ 951690131);
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(0x3f, 0x21);
            this.bindingNavigatorCountItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(1214220368)) ^ -1212798740);
            this.bindingNavigatorCountItem.ToolTipText = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1394198553 ^ 1393530875);
            this.bindingNavigatorMoveFirstItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = Resources.left_next;
            this.bindingNavigatorMoveFirstItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveFirstItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveFirstItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1307256995 ^ -1308444851);
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(0x22, 0x21);
            this.bindingNavigatorMoveFirstItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2119241418 - 1215589326) ^ 959243558);
            this.bindingNavigatorMovePreviousItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = Resources.left_play;
            this.bindingNavigatorMovePreviousItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMovePreviousItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMovePreviousItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1238559365 ^ 1237617379);
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(0x22, 0x21);
            this.bindingNavigatorMovePreviousItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1620982225 >> 3 ^ -201697169);
            this.bindingNavigatorSeparator.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(521621128 ^ 520171072);
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 0x24);
            this.bindingNavigatorPositionItem.AccessibleName = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-776326499 ^ 139395502 ^ -639413299);
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingNavigatorPositionItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-549559951 ^ -551026589);
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(0x3a, 0x17);
            this.bindingNavigatorPositionItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1257741136 ^ 1257738815);
            this.bindingNavigatorPositionItem.ToolTipText = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1891605427 ^ -1468979519 ^ 656876482);
            this.bindingNavigatorSeparator1.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-335534251 >> 1 ^ -166300968);
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 0x24);
            this.bindingNavigatorMoveNextItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = Resources.right_play;
            this.bindingNavigatorMoveNextItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveNextItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveNextItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-2100254344 ^ 2100901677);
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(0x22, 0x21);
            this.bindingNavigatorMoveNextItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(282863859 ^ 281692437);
            this.bindingNavigatorMoveLastItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = Resources.right_next;
            this.bindingNavigatorMoveLastItem.ImageAlign = ContentAlignment.TopCenter;
            this.bindingNavigatorMoveLastItem.ImageScaling = ToolStripItemImageScaling.None;
            this.bindingNavigatorMoveLastItem.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-419593478 ^ -420748538);
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(0x22, 0x21);
            this.bindingNavigatorMoveLastItem.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1285428251 >> 4 ^ -81757050);
            this.bindingNavigatorSeparator2.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-2119241418 - 1215589326) ^ 959244070);
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 0x24);
            this.dgvRevertLog.AllowUserToAddRows = false;
            this.dgvRevertLog.AllowUserToDeleteRows = false;
            this.dgvRevertLog.AllowUserToOrderColumns = true;
            this.dgvRevertLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvRevertLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvRevertLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvRevertLog.BackgroundColor = System.Drawing.Color.DimGray;
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = System.Drawing.SystemColors.Control;
            style.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-673227954 - 1811582361) ^ 1810130357), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            style.ForeColor = System.Drawing.SystemColors.WindowText;
            style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dgvRevertLog.ColumnHeadersDefaultCellStyle = style;
            this.dgvRevertLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = System.Drawing.SystemColors.Window;
            style2.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-419593478 ^ -419616006), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            style2.ForeColor = System.Drawing.SystemColors.ControlText;
            style2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.False;
            this.dgvRevertLog.DefaultCellStyle = style2;
            this.dgvRevertLog.GridColor = System.Drawing.Color.White;
            this.dgvRevertLog.Location = new System.Drawing.Point(14, 244);
            this.dgvRevertLog.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-1240387217 - 346336280) ^ -1585784215);
            this.dgvRevertLog.ReadOnly = true;
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = System.Drawing.SystemColors.Control;
            style3.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(~-1364484839 ^ 1364511462), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            style3.ForeColor = System.Drawing.SystemColors.WindowText;
            style3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dgvRevertLog.RowHeadersDefaultCellStyle = style3;
            this.dgvRevertLog.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dgvRevertLog.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvRevertLog.ShowEditingIcon = false;
            this.dgvRevertLog.Size = new System.Drawing.Size(0x362, 0x13c);
            this.dgvRevertLog.TabIndex = 40;
            this.dgvRevertLog.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvRevertLog_CellMouseClick);
            this.dgvRevertLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvRevertLog_MouseDown);
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(0x10, 0x10);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatus.ImageStream = (ImageListStreamer) resources.GetObject(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1985724176 << 2 ^ 647081586));
            this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatus.Images.SetKeyName(0, IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1570055150 ^ -1570082316));
            this.cPNagUI.BackColor = System.Drawing.SystemColors.Control;

            this.cPNagUI.Dock = DockStyle.Fill;
            this.cPNagUI.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-792587360 ^ 1735250351 ^ -1213233857), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPNagUI.Location = new System.Drawing.Point(0, 0);
            this.cPNagUI.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-(-1542269827)) ^ 1543194991);
            this.cPNagUI.ShowMaximizeButton = true;
            this.cPNagUI.Size = new System.Drawing.Size(0x37d, 0x257);
            this.cPNagUI.TabIndex = 0x27;
            this.cPNagUI.TopTitle = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1306704102 ^ -1307892710);
            this.cPNagUI.OnClose_Event += new System.EventHandler(this.cPNagUI_OnClose);
            this.cPNagUI.OnMaximize_Event += new System.EventHandler(this.cPNagUI_OnMaximize);
            this.contextMenu.Font = new System.Drawing.Font(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-1814484548 - 465440626) ^ 2015055004), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.mnuOpenLocation });
            this.contextMenu.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1107147130 << 1 ^ -2080746566);
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new System.Drawing.Size(0x89, 0x30);
            this.contextMenu.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(1532969012 - -1470783657) ^ -1291260675);
            this.mnuOpenLocation.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(356309831 ^ 355121601);
            this.mnuOpenLocation.Size = new System.Drawing.Size(0x88, 0x16);
            this.mnuOpenLocation.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1238559365 ^ 1237616717);
            this.mnuOpenLocation.Click += new System.EventHandler(this.mnuOpenLocation_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x37d, 0x257);
            base.Controls.Add(this.grpSummary);
            base.Controls.Add(this.bindingNavigator);
            base.Controls.Add(this.dgvRevertLog);
            base.Controls.Add(this.cPNagUI);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Name = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(unchecked(-673227954 - 1811582361) ^ 1811063263);
            this.ShowInTaskbar = false;
            this.Text = IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(1032561491 << 5 ^ -1318975990);
            base.Load += new System.EventHandler(this.frmRevertLog_Load);
            this.grpSummary.ResumeLayout(false);
            this.grpSummary.PerformLayout();
            this.tlpSummary.ResumeLayout(false);
            this.tlpSummary.PerformLayout();
            this.bindingNavigator.ResumeLayout(false);
            this.bindingNavigator.PerformLayout();
            // EndInit enables the position box, which Mono repaints at once; it has its parent
            // only after the navigator's layout.
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRevertLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.contextMenu.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Binds one property of the given label to a summary column through bindingSource. The
        /// Format handler shows negative values as 0, so -1 displays as 0 and 42 as 42. The stored
        /// value itself is never changed.
        /// </summary>
        private void BindCountLabel(PhotoOrganizer.Sqlite.SqliteEnums.RevertLogSummaryColumnNames columnName, System.Windows.Forms.Label control)
        {
            System.Windows.Forms.Binding binding = new System.Windows.Forms.Binding(IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(-1899440198 ^ -1899440908), this.bindingSource, columnName.ToString());
            binding.Format += delegate (object s, ConvertEventArgs e) {
                e.Value = (Convert.ToInt32(e.Value) < 0) ? 0 : Convert.ToInt32(e.Value);
            };
            control.DataBindings.Add(binding);
        }

        /// <summary>
        /// Target of the cPNagUI close handler.
        /// </summary>
        private void CloseForm()
        {
            base.Close();
        }
    }
}
