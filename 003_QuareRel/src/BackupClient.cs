/*
 * Enumerations naming log kinds and the columns of backup logs, restore logs and summary records.
 * The two summary enums attach a SQL column type to each member through a Description attribute,
 * so a member's name and description together read as a column definition, such as "BeginTime
 * varchar(50)".
 */
namespace QuareRel
{
    /// <summary>
    /// Members have no explicit values, so they count up from zero in declaration order: BackupLog
    /// is 0, RestoreLog 1, Summary 2.
    /// </summary>
    public enum LogType
    {
        BackupLog,
        RestoreLog,
        Summary
    }

    /// <summary>
    /// Declaration order fixes each integer value, LogDate 0 through SummaryId 4, so inserting or
    /// reordering members changes those numbers.
    /// </summary>
    public enum BackupLogColumnNames
    {
        LogDate,
        FilePath,
        Status,
        FileSize,
        SummaryId
    }

    public enum RestoreLogColumnNames
    {
        LogDate,
        FileLocation,
        RestoreLocation,
        FileSize,
        Status,
        SummaryId,
        udi,
        ufi
    }

    public enum RBProcessSummaryColumnNames
    {
        /// <summary>
        /// SummaryId alone is declared as an autoincrement primary key, and both log enums also end
        /// their key columns with SummaryId.
        /// </summary>
        [System.ComponentModel.Description("integer PRIMARY KEY autoincrement")]
        SummaryId,
        [System.ComponentModel.Description("int")]
        TotalFiles,
        [System.ComponentModel.Description("int")]
        SuccessFiles,
        [System.ComponentModel.Description("int")]
        DeletedFiles,
        [System.ComponentModel.Description("int")]
        ModifiedFiles,
        [System.ComponentModel.Description("int")]
        AddedFiles,
        [System.ComponentModel.Description("int")]
        OpenedFiles,
        [System.ComponentModel.Description("int")]
        UnchangedFiles,
        [System.ComponentModel.Description("int")]
        Unprocessed,
        [System.ComponentModel.Description("int")]
        Failed,
        [System.ComponentModel.Description("int")]
        Skipped,
        [System.ComponentModel.Description("int")]
        InterruptCode,
        [System.ComponentModel.Description("int")]
        BackupType,
        [System.ComponentModel.Description("int")]
        TypeReason,
        /// <summary>
        /// Begin and end times are declared as varchar rather than a date type.
        /// </summary>
        [System.ComponentModel.Description("varchar(50)")]
        BeginTime,
        [System.ComponentModel.Description("varchar(50)")]
        EndTime,
        [System.ComponentModel.Description("varchar(100)")]
        Comments,
        [System.ComponentModel.Description("int")]
        usermachineid
    }

    /// <summary>
    /// Restore summaries have fewer counters than backup summaries and use RestoreType where those
    /// use BackupType.
    /// </summary>
    public enum RBRestoreSummaryColumnNames
    {
        [System.ComponentModel.Description("integer PRIMARY KEY autoincrement")]
        SummaryId,
        [System.ComponentModel.Description("int")]
        TotalFiles,
        [System.ComponentModel.Description("int")]
        SuccessFiles,
        [System.ComponentModel.Description("int")]
        Failed,
        [System.ComponentModel.Description("int")]
        Unprocessed,
        [System.ComponentModel.Description("int")]
        InterruptCode,
        [System.ComponentModel.Description("int")]
        RestoreType,
        [System.ComponentModel.Description("int")]
        TypeReason,
        [System.ComponentModel.Description("varchar(50)")]
        BeginTime,
        [System.ComponentModel.Description("varchar(50)")]
        EndTime,
        [System.ComponentModel.Description("varchar(100)")]
        Comments,
        [System.ComponentModel.Description("int")]
        usermachineid
    }
}
