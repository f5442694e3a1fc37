#region Using Directives

using System;
using System.Windows.Forms;


#endregion Using Directives



using QuareRel.Engine.Scanner;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Storage;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Backup
{
    /// <summary>
    /// Represents a class interface to coordinate and manage Backup operations
    /// </summary>
    /// 
    public partial class cBackupManager
    {
        #region BackupProgressStatus

        /// <summary>
        /// This is the structure being used for Backup Progress data.
        /// </summary>
        public struct BackupProgressStatus
        {
            /// <summary>
            /// Represents the data of percentage being done for a particular item
            /// </summary>
            public Int32 PersentageDone;
        }
        #endregion BackupProgressStatus

    }
}
