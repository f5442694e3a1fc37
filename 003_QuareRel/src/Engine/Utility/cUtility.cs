using System;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine
{
    /// <summary>
    /// Helpers of the engine's components: the prefix of their log lines.
    /// </summary>
    public static class cUtility
    {
        /// <summary>
        /// "[Component] ", put before a component's log lines.
        /// </summary>
        public static string LogNameSpace(cEnums.eRb_Components eComponent)
        {
            return "[" + eComponent.ToString() + "] ";
        }
    }

    /// <summary>
    /// Name endings of the work files the backup keeps beside the user's files.
    /// </summary>
    public static class WorkFileIdentifier
    {
        public const string SnapShotFile = ".snapshot";
    }

    /// <summary>
    /// Actions shared by the engine's components.
    /// </summary>
    public static class cCommonHelper
    {
        /// <summary>
        /// Signs the user out when the service no longer accepts the session: every window is told
        /// (WM_CALLSIGNOUT), as cSettings.InitLoginDetails does.
        /// </summary>
        public static void AutoSignOut()
        {
            cWin32APIs.PostMessage(new IntPtr(65535), cWin32APIs.WM_CALLSIGNOUT, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
