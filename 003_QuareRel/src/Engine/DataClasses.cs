/*
 * Delegate types for sign-out, backup-progress and scan-progress callbacks; both progress
 * delegates pass the sender and a struct from IPCCommunication.
 */
namespace QuareRel.Engine
{
    public delegate void delSignOutResponse();
    public delegate void delBackupProgress(object sender, IPCCommunication.stCompleteProgress oCompleteProgress);
    public delegate void delScanProgress(object sender, IPCCommunication.stScanProgress oScanProgress);
}
