/*
 * Declares one delegate, delRestoreProgress, whose handlers take a sender object and an
 * IPCCommunication.stCompleteProgress value; no other type is declared.
 */
using QuareRel.Engine.Storage;
using QuareRel.Engine.Utility;
using QuareRel.RightBackupClient;
using System.Windows.Forms;
using System.Windows;
using Microsoft.Win32;
using Amazon.S3.Model;
using Amazon.S3.Util;
using Microsoft.VisualBasic.Devices;
using Amazon.S3;


namespace QuareRel.Storage.GS
{
    public delegate void delRestoreProgress(object sender, IPCCommunication.stCompleteProgress oOperationStatusEventArgs);
}
