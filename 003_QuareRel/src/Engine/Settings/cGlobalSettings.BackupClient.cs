using QuareRel.Engine;

namespace PhotoOrganizerCore
{
    /// <summary>
    /// The backup client in the settings holder. It stands in a file of its own, so the settings
    /// and the rest of the engine build without the backup manager behind it.
    /// </summary>
    public partial class cGlobalSettings
    {
        private static cBackupClientManager _oBackupClientManager = null;

        public static cBackupClientManager oBackupClientManager
        {
            get
            {
                if (_oBackupClientManager == null)
                    _oBackupClientManager = new cBackupClientManager();
                return _oBackupClientManager;
            }
            set { _oBackupClientManager = value; }
        }
    }
}
