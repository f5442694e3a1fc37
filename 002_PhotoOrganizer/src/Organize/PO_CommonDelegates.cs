/*
 * Callback signatures for organizing, importing and reverting. The progress and pause handlers
 * only receive data. The rename-confirmation and alternate-path delegates return a value of the
 * same type they receive, so the handler's answer goes back to the caller.
 */
using System;

namespace PhotoOrganizer.Organize
{
    public delegate void delOrganizeProgress(object sender, stOrganizeProgress oOrganizeProgress);
    public delegate void delImportProgress(object sender, stOrganizeProgress oOrganizeProgress);
    public delegate void delPauseOrganizing(object sender, EventArgs e);
    public delegate stConfirmRenameOrganize delRenameOrganize(object sender, stConfirmRenameOrganize oRenameOrganize);
    public delegate void delRevertProgress(object sender, stRevertingProgress oRevertProgress);
    public delegate void delPauseReverting(object sender, EventArgs e);
    public delegate stRevertAlternatePath delRevertAlternatePath(object sender, stRevertAlternatePath oAlternatePath);
}
