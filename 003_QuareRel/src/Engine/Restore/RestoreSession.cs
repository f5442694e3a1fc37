/*
 * Delegate for restore progress callbacks, carrying the same stCompleteProgress payload type as
 * backup progress.
 */
using System.Security.Principal;

namespace QuareRel.Engine.Restore
{
    public delegate void delRestoreProgress(object sender, IPCCommunication.stCompleteProgress oOperationStatusEventArgs);
}
