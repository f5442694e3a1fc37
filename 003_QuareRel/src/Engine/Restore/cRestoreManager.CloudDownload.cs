/*
 * Restores a single backed-up file from cloud storage into its target path and counts it toward
 * restore progress. RestoreFileFromCloud first lets CopyIfFileHashWithDeltaAlreadyDownloaded clear
 * bNotDownloaded. If that does not happen, it picks the newest delta version, or the base file
 * when there is none, downloads it to a temporary path on the volume of pathOrDrive and moves it
 * into place. DownloadFile writes empty files locally, fetches credentials when any is missing and
 * retries the storage call, with CheckIfRetryRequired deciding which results loop again. Each step
 * honours the shared pause flag, which blocks on RestorePauseObject, and the stop flag, which
 * returns SUCCESS at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using QuareRel.Engine.Backup;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Restore
{
public partial class cRestoreManager
{
	/// <summary>
	/// Holds a cUserDir together with two path strings; all three fields are public and stay null
	/// until assigned.
	/// </summary>
	public class cUserDirWithPath
	{
		public cUserDir dir;
		public string path;
		public string DirectoryPathFileBackedupFrom;
	}
	/// <summary>
	/// Groups several cUserDir entries under one path; both fields start non-null (empty string and
	/// empty list), so callers can add entries without checks.
	/// </summary>
	private class cDirsWithPath
	{
		public string path = "";
		public List<cUserDir> dirs = new List<cUserDir>();
	}
	/// <summary>
	/// Returns SUCCESS both on completion and when a stop is requested, so a stopped file cannot be
	/// told from a restored one by the result alone. Download failures return the downloader's own
	/// code, and any exception becomes CLIENT_FAILED.
	/// </summary>
	private cEnums.eErrorCodes RestoreFileFromCloud(IPCCommunication.stCustomRestoreData restoreThreadParam, IPCCommunication.cFileAndDeltaDetail cfdAndDeltaDetail, string pathOrDrive, string sTargetPath, RestoreItem restoreItem)
	{
		cEnums.eErrorCodes oOperationStatus = cEnums.eErrorCodes.AMZ_FAILED;
		string tempDownloadPath = string.Empty; string currFile = string.Empty;
		try {
		// WaitOne blocks this thread until the pause object is signalled, and the stop check runs
		// afterwards, so a stop issued during a pause ends this file at once; the same pair guards
		// each long step below.
		if (cGlobalSettings.bIsRestorePause) {
		cGlobalSettings.RestorePauseObject.WaitOne();
		}
		if (cGlobalSettings.bIsRestoreStop) {
		return cEnums.eErrorCodes.SUCCESS;
		}
		cGlobalSettings.oLogger.WriteLogVerbose("Handling & Downloading the file " + cfdAndDeltaDetail.oFileDetail.fmd.ToLower(), false);
		long deltaSize = 0L;
		bool bNotDownloaded = true;
		// bNotDownloaded starts true; when the call clears it, the file was satisfied without a
		// download and is only counted toward progress.
		CopyIfFileHashWithDeltaAlreadyDownloaded(restoreThreadParam, cfdAndDeltaDetail, restoreItem, ref deltaSize, ref bNotDownloaded);
		if (!bNotDownloaded) {
		cGlobalSettings.oLogger.WriteLogVerbose("Found the file " + cfdAndDeltaDetail.oFileDetail.fmd.ToLower() + " in already downloaded", false);
		this.lonTotalRestoredFilesFound++;
		// Progress is the restored count times 100 over the total, clamped at 100: 3 of 8 gives
		// 300 / 8 = 37 in integer division. A total of zero throws DivideByZeroException, which
		// the catch turns into CLIENT_FAILED.
		this.lonOverAllProgress = this.lonTotalRestoredFilesFound * 100L / this.GetTotalFilesCountToRestore();
		this.lonOverAllProgress = this.lonOverAllProgress > 100L ? 100L : this.lonOverAllProgress;
		this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, cEnums.eErrorCodes.SUCCESS);
		return cEnums.eErrorCodes.SUCCESS;
		}

		// Takes the delta with the latest dtm; a null dtm sorts lowest, so such entries come last.
		// An empty list yields null and the base file is downloaded instead.
		cFileDetail fileDetail = System.Linq.Enumerable.FirstOrDefault<cFileDetail>(	System.Linq.Enumerable.OrderByDescending<cFileDetail, DateTime?>(b_DeltaFiles(cfdAndDeltaDetail), (cFileDetail p) => p.dtm));
		if (cGlobalSettings.bIsRestorePause)
		{
			cGlobalSettings.RestorePauseObject.WaitOne();
		}
		if (cGlobalSettings.bIsRestoreStop)
		{
			return cEnums.eErrorCodes.SUCCESS;
		}
		if (fileDetail != null) {//Found latest version of the file in delta
		// Drops every delta whose fmd starts with the chosen one's fmd, including the chosen entry
		// itself, so later passes over this shared detail object no longer see it.
		cfdAndDeltaDetail.DeltaFiles = cfdAndDeltaDetail.DeltaFiles.Where(z => !z.fmd.StartsWith(fileDetail.fmd)).ToList<cFileDetail>();

		// The temp file goes under a temp folder derived from the root of pathOrDrive; the last
		// argument is true for every restore option except RestoreToCustomLocation.
		tempDownloadPath = Path.GetPathRoot(pathOrDrive);
		tempDownloadPath = cGlobalSettings.GetTempPath(tempDownloadPath, true);
		tempDownloadPath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(
		    tempDownloadPath,
		    fileDetail.fmd,
		    !(restoreThreadParam.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation));
		cGlobalSettings.VerifyTempDirExists();
		// Delta downloads pass fsz as the size, while base-file downloads pass daz; .Value on a
		// null size throws and lands in the catch.
		oOperationStatus = this.DownloadFile(tempDownloadPath, fileDetail.fmd, fileDetail.fsz.Value, sTargetPath);
		if (oOperationStatus != cEnums.eErrorCodes.SUCCESS) {
		cGlobalSettings.oLogger.WriteLogVerbose(	"DownloadFile from delta failed: tempDownloadPath:{0}, sTargetPath:{1}, oOperationStatus:{2}",	new object[]{tempDownloadPath,sTargetPath,oOperationStatus});
		return oOperationStatus;
		}
		} else {
		tempDownloadPath = Path.GetPathRoot(pathOrDrive);
		tempDownloadPath = cGlobalSettings.GetTempPath(tempDownloadPath, true);
		tempDownloadPath = PathEx.CombineAndRemoveEndVolumeSeparatorChar(
		    tempDownloadPath,
		    cfdAndDeltaDetail.oFileDetail.fmd,
		    !(restoreThreadParam.restoreOption == cClientEnum.RestoreOptions.RestoreToCustomLocation));
		cGlobalSettings.VerifyTempDirExists();
		oOperationStatus = this.DownloadFile(tempDownloadPath, cfdAndDeltaDetail.oFileDetail.fmd, cfdAndDeltaDetail.oFileDetail.daz.Value, sTargetPath);
		if (oOperationStatus != cEnums.eErrorCodes.SUCCESS) {
		cGlobalSettings.oLogger.WriteLogVerbose("DownloadFile from oFileDetail failed: tempDownloadPath:{0}, sTargetPath:{1}, oOperationStatus:{2}",new object[]{tempDownloadPath,sTargetPath,oOperationStatus});
		return oOperationStatus;
		}
		}
		if (cGlobalSettings.bIsRestorePause) {
		cGlobalSettings.RestorePauseObject.WaitOne();
		}
		if (cGlobalSettings.bIsRestoreStop) {
		return cEnums.eErrorCodes.SUCCESS;
		}
		if (cGlobalSettings.bIsRestorePause) {
		cGlobalSettings.RestorePauseObject.WaitOne();
		}
		if (cGlobalSettings.bIsRestoreStop) {
		return cEnums.eErrorCodes.SUCCESS;
		}
		if (oOperationStatus != cEnums.eErrorCodes.SUCCESS) {
		return oOperationStatus;
		}
		// File.Move fails when the destination exists, so any existing target is deleted first,
		// and the parent directory is created for restores into folders that are not there yet.
		if (File.Exists(sTargetPath)) {
		File.Delete(sTargetPath);
		}
		if (!Directory.Exists(Path.GetDirectoryName(sTargetPath))) {
		Directory.CreateDirectory(Path.GetDirectoryName(sTargetPath));
		}
		// Moves the downloaded temp file into place, then counts progress with the same clamped
		// formula as the early return above.
		File.Move(tempDownloadPath, sTargetPath);
		this.lonTotalRestoredFilesFound++;
		this.lonOverAllProgress = this.lonTotalRestoredFilesFound * 100L / this.GetTotalFilesCountToRestore();
		this.lonOverAllProgress = this.lonOverAllProgress > 100L ? 100L : this.lonOverAllProgress;
		this.SendProgressEventToUI(IPCCommunication.eProgressType.ProgressUploadDownload, cEnums.eErrorCodes.SUCCESS);
		} catch (Exception ex) {
		cGlobalSettings.oLogger.WriteLogException("Error: RestoreFileFromCloud - ", ex);
		oOperationStatus = cEnums.eErrorCodes.CLIENT_FAILED;
		}
		return oOperationStatus;
	}
	/// <summary>
	/// Returns the detail's own DeltaFiles reference, so a null list makes the sort in
	/// RestoreFileFromCloud throw.
	/// </summary>
	private static List<cFileDetail> b_DeltaFiles(IPCCommunication.cFileAndDeltaDetail cfdAndDeltaDetail)
	{
		return cfdAndDeltaDetail.DeltaFiles;
	}
	/// <summary>
	/// Downloads the stored object named by sDownloadFileId into sDownloadFilePath and returns the
	/// last result seen. A stop request returns SUCCESS without writing a file.
	/// </summary>
	public cEnums.eErrorCodes DownloadFile(string sDownloadFilePath,string sDownloadFileId,long nDownloadFileSize,string sCurrentFile)
	{
		cEnums.eErrorCodes oOperationStatus = cEnums.eErrorCodes.AMZ_FAILED;
		List<cEnums.eErrorCodes> oOperationStatusList = null;
		if (cGlobalSettings.bIsRestorePause) {
		cGlobalSettings.RestorePauseObject.WaitOne();
		}
		if (cGlobalSettings.bIsRestoreStop) {
		return cEnums.eErrorCodes.SUCCESS;
		}
		try {
		cGlobalSettings.oLogger.WriteLogVerbose("*** Local variables  DownloadFile sDownloadFilePath:{0}, sDownloadFileId:{1}, nDownloadFileSize:{2}, sCurrentFile:{3}",new object[]{sDownloadFileId,sDownloadFilePath,nDownloadFileSize,sCurrentFile});
		// For a zero size or zero-byte hash no network call is made: any old file is replaced by a
		// newly created empty one.
		if (nDownloadFileSize == 0L || cGlobalSettings.ZeroByteHash(sDownloadFileId.ToLower())) {
		cGlobalSettings.oLogger.WriteLogVerbose("*** nDownloadFileSize == 0, sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile });
		if (File.Exists(sDownloadFilePath)) {
		File.Delete(sDownloadFilePath);
		}
		using (FileStream fileStream =
		new FileStream(sDownloadFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite)) {
		fileStream.Close();
		fileStream.Dispose();
		}
		oOperationStatus = cEnums.eErrorCodes.SUCCESS;
		return oOperationStatus;
		}
		// If any of the three credentials is empty, fresh ones are fetched first, and the callback
		// reports connectivity to the UI; if the fetch fails, AMZ_FAILED is returned without a
		// download attempt.
		if (string.IsNullOrEmpty(cGlobalSettings.sAccessKey) || string.IsNullOrEmpty(cGlobalSettings.sSecretKey) || string.IsNullOrEmpty(cGlobalSettings.sSessionToken)) {
		cGlobalSettings.oLogger.WriteLogVerbose("****** attempting to get cGlobalSettings.sAccessKey     sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile });
		if (	!cGlobalSettings.oServer.GetS3Credential(
		new Action<bool>(delegate(bool bInternetFound)
		{
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, (bInternetFound ? cEnums.eErrorCodes.SUCCESS : cEnums.eErrorCodes.AMZ_CONNECTION_FAILED));
		})
		)) {
		cGlobalSettings.oLogger.WriteLogVerbose(
		"****** failed to get cGlobalSettings.sAccessKey     sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile });
		return oOperationStatus;
		}
		}
		oOperationStatusList = new List<cEnums.eErrorCodes>();

		// num is raised before each call, so the wrapper sees 1 on the first attempt. A continue
		// in a do-while jumps to the while condition, so every retry still needs num below 99, no
		// stop request and CheckIfRetryRequired true, which allows at most 99 calls.
		int num = 0;	do	{
		if (cGlobalSettings.bIsRestorePause)
		{cGlobalSettings.RestorePauseObject.WaitOne();}
		if (cGlobalSettings.bIsRestoreStop)
		{return cEnums.eErrorCodes.SUCCESS;}
		num++;
		cGlobalSettings.oLogger.WriteLogVerbose("***** calling DownloadFile - sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3},{4}",new object[]{sDownloadFileId,sDownloadFilePath,nDownloadFileSize,sCurrentFile,num});
		// The three callbacks forward connectivity, job-in-progress and request-initiated states
		// to the UI as ProgressAnalyze events. Every result is recorded in oOperationStatusList
		// for the per-status limits below.
		oOperationStatus = this.oS3Wraper.DownloadFile(sDownloadFilePath, sDownloadFileId, nDownloadFileSize, sCurrentFile, num, new Action<bool>(delegate(bool bInternetFound)
		{
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, bInternetFound ? cEnums.eErrorCodes.SUCCESS : cEnums.eErrorCodes.AMZ_CONNECTION_FAILED);
		}), new Action(delegate
		{
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, cEnums.eErrorCodes.AMZ_DOWNLOADJOB_INPROGRESS);
		}), new Action(delegate
		{
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, cEnums.eErrorCodes.AMZ_DOWNLOAD_REQUEST_INITIATED);
		}), true, "");
		oOperationStatusList.Add(oOperationStatus);
		cGlobalSettings.oLogger.WriteLogVerbose("***** after DownloadFile - sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3},{4},{5}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, num, oOperationStatus });
		// Results not listed here fall through to the loop condition: SUCCESS ends the loop, while
		// unlisted failures retry.
		switch (oOperationStatus)
		{
		// Sharing violations, forbidden, access-denied and missing-key results end the method at
		// once without a retry.
		case cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION:
		case cEnums.eErrorCodes.AMZ_FORBIDDEN:
		case cEnums.eErrorCodes.AMZ_AccessDenied:
		case cEnums.eErrorCodes.AMZ_NoSuchKey:
		cGlobalSettings.oLogger.WriteLogVerbose("***** DownloadFile failed, no retry - sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3},{4},{5}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, num, oOperationStatus });
		return oOperationStatus;
		// For transient network errors the loop waits a second and retries at once if the host
		// answers. Otherwise it tells the UI the connection dropped, waits
		// WAIT_PERIOD_TO_RETRY_AWS_CALL, blocks until connected, reports the reconnection, then
		// retries.
		case cEnums.eErrorCodes.AMZ_TIMEOUT:
		case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
		case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
		case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
		Thread.Sleep(1000);
		if (cInternet.IsInternetConnected(cGlobalSettings.HostToVerifyAWSRunningStatus))
		{
		continue;
		}
		this.SendProgressEventToUIAboutInternet(false);
		Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
		cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);
		this.SendProgressEventToUIAboutInternet(true);
		continue;
		// Credentials are refreshed and the download retried. The count includes the current
		// result, so the first three invalid-credential results retry and the fourth returns; a
		// failed refresh returns at once.
		case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
		{
		cGlobalSettings.oLogger.WriteLogVerbose("***** calling Update Ami credential - sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3},{4},{5}", new object[]{sDownloadFileId,sDownloadFilePath,nDownloadFileSize,sCurrentFile,num,oOperationStatus});
		bool flag = cGlobalSettings.oServer.GetS3Credential(new Action<bool>(delegate(bool bInternetFound)
		{
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, (bInternetFound ? cEnums.eErrorCodes.SUCCESS : cEnums.eErrorCodes.AMZ_CONNECTION_FAILED));
		}));
		cGlobalSettings.oLogger.WriteLogVerbose("***** Update Ami credential - sDownloadFileId:{0}, sDownloadFilePath:{1}, nDownloadFileSize:{2}, sCurrentFile:{3},{4},{5},{6}", new object[] { sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, num, oOperationStatus, flag });
		if (!flag)
		{
		return oOperationStatus;
		}
		if (oOperationStatusList.Count((cEnums.eErrorCodes x) => x == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL) <= 3)
		{
		continue;
		}
		return oOperationStatus;
		}
		// The bad file is deleted before retrying. The limit counts only
		// AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND entries, so the fifth such result returns, while
		// MD5NOTMATCH results keep retrying under the loop condition alone.
		case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH:
		case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND:
		FileFunctions.SafeDelete(sDownloadFilePath);
		if (oOperationStatusList.Count((cEnums.eErrorCodes x) => x == cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND) < 5)
		{
		continue;
		}
		return oOperationStatus;
		// Clock skew is reported to the UI. The continue reaches the while condition, where
		// CheckIfRetryRequired returns false for this code, so the method returns
		// AMZ_RequestTimeTooSkewed.
		case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
		SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed);
		continue;
		}
		}
		while(num < 99 && !cGlobalSettings.bIsRestoreStop && (num <= 99 && this.CheckIfRetryRequired(oOperationStatus)));
		}
		catch (Exception exc)
		{
		// Exceptions are logged, and the last recorded status is returned, or AMZ_FAILED if no
		// attempt ran.
		cGlobalSettings.oLogger.WriteLogException("Error: DownloadFile - ", exc);
		}
		finally
		{
		if (oOperationStatusList != null)
		{
		oOperationStatusList.Clear();
		}
		oOperationStatusList = null;
		}
		return oOperationStatus;

	}
	/// <summary>
	/// Decides whether DownloadFile's loop runs again: it returns false for success, cancellation,
	/// invalid bucket, filename or key, and time skew, and true for every other code, including
	/// ones not listed.
	/// </summary>
	public bool CheckIfRetryRequired(cEnums.eErrorCodes oOperationStatus)
	{
		switch (oOperationStatus) {
		case cEnums.eErrorCodes.CLIENT_RESTORE_CANCELED:
		case cEnums.eErrorCodes.SUCCESS:
		case cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME:
		case cEnums.eErrorCodes.AMZ_INVALID_FILENAME:
		case cEnums.eErrorCodes.AMZ_INVALID_KEY:
		case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
		return false;
		default:
		return true;
		}
	}
}
}
