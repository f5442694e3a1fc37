/*
 * Declares the progress callback shapes and the state enums for storage operations. delProgress
 * serves .NET event handlers and IProgressEvents serves COM clients, and both receive a
 * structOperationStatus value.
 */
using System.Runtime.InteropServices;

namespace QuareRel.Engine.Storage
{
    public delegate void delProgress(object sender, structOperationStatus oOperationStatusEventArgs);

    /// <summary>
    /// InterfaceIsIUnknown exposes only a vtable, so COM callers must bind early. Late-bound
    /// clients that need IDispatch cannot call OnProgress.
    /// </summary>
    [ComVisibleAttribute(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProgressEvents
    {
        void OnProgress(structOperationStatus operationStatus);
    }

    public enum OperationNames : int
    {
        None = 0,
        CF_Download = 1,
        MP_Download = 2,
        CF_Upload = 3,
        MP_Upload = 4,
        Copy = 5,
        Rename = 6,
        Delete = 7,
        VerifyFile = 8
    }

    public enum eOperationState
    {
        NotStarted = 0,
        Started = 1,
        Error = 2,
        Completed = 3,
        Partial = 4
    }

    public enum eRunningOperationState
    {
        NotRunning = 0,
        Running = 1,
        Pause = 2,
        Stop = 3,
        Completed = 4
    }
}
