/*
 * Moves backup files to and from Amazon S3 through cAmazonS3Wrapper, and puts every wrapper call
 * inside a retry loop that reacts to the returned error code. UploadFile opens the source, falling
 * back to a temp copy when that fails, and hashes it. It then asks the wrapper whether the object
 * already exists and uploads only when that check does not settle it. CheckFileExistsOnAmazonS3
 * runs the same existence loop without uploading, while DownloadFileFromS3 has its own loop driven
 * by the restore pause and stop flags. All three read cancellation, pause, credential and
 * connectivity state from cGlobalSettings, fetch new credentials from the server on credential
 * errors, and let CheckIfRetryRequired decide whether another pass runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace QuareRel
{
	using Engine;
	using Engine.Backup;
	using Engine.Scanner;
	using Engine.Server;
	using Engine.Settings;
	using RightBackupClient;

	public class cAmazonS3Uploader
	{
		/// <summary>
		/// UploadFile skips its upload call when the existence check returns one of these codes,
		/// and ShouldRetry returns true only for these codes.
		/// </summary>
		public static List<cEnums.eErrorCodes> ErrorCodesToSkipRetryOn = new List<cEnums.eErrorCodes>() {
																									cEnums.eErrorCodes.SUCCESS,
																									cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL,
																									cEnums.eErrorCodes.AMZ_INVALID_BUCKETNAME,
																									};

        /// <summary>
        /// Connection-level WebExceptionStatus values treated as retryable; the HashSet gives
        /// constant-time Contains checks.
        /// </summary>
        public static ICollection<WebExceptionStatus> WebExceptionStatusesToRetryOn = new HashSet<WebExceptionStatus> {
			WebExceptionStatus.ConnectFailure,
			WebExceptionStatus.ConnectionClosed,
			WebExceptionStatus.KeepAliveFailure,
			WebExceptionStatus.NameResolutionFailure
		};


        /// <summary>
        /// Uploads one file and returns its final status. Cancellation, a missing source, an empty
        /// file that the scanner rules refuse and an unreadable temp copy all return SUCCESS, so
        /// callers see them as done. A failure to load settings returns FAILED. The size is always
        /// re-read from disk, but a supplied hash is kept. With the default MaxRetries of 99,
        /// nRetry runs from 1 to 100, giving up to 100 attempts. When
        /// bIsInfiniteRetriesForInternetEnabled is false, a network error is returned instead of
        /// waiting for connectivity.
        /// </summary>
        public static cEnums.eErrorCodes UploadFile(string bucketName, string sFilePathToUpload, string sFilePath, string awsKeyName, Action ExitOnUploadHang, string sFileHash = "", long nFileSize = 0, int MaxRetries = 99, bool bIsInfiniteRetriesForInternetEnabled = true)
		{
			var eStatus = cEnums.eErrorCodes.SUCCESS;

			// Stays open until the finally block; its FileShare.Read stops other handles from
			// writing to the file while the wrapper uploads by path.
			FileStream fs = null;
			// Set only after a temp copy is opened; it tells the finally block to delete that copy
			// and reset the temp directory.
			bool bDeleteFileAfterComplete = false;
			List<cEnums.eErrorCodes> oErrorCodesCollection = null;
			cAmazonS3Wrapper oAwsObj = null;

			try
			{
				// Cancellation and pause are checked here and again around each step. WaitOne
				// blocks this thread until BackupPauseObject is signalled, and a cancel returns
				// SUCCESS.
				if (cGlobalSettings.IsCancellationRequested())
				{
					return eStatus = cEnums.eErrorCodes.SUCCESS;
				}
				if (cGlobalSettings.bIsBackupPause)
				{
					cGlobalSettings.BackupPauseObject.WaitOne();
				}

				cGlobalSettings.oLogger.WriteLogVerbose("Entered into AmazonS3Uploader to Upload file: ", sFilePathToUpload, sFilePath, awsKeyName, nFileSize);

				// A vanished or empty path counts as nothing to upload, not as an error.
				if (string.IsNullOrEmpty(sFilePathToUpload) || !File.Exists(sFilePathToUpload))
				{
					cGlobalSettings.oLogger.WriteLogVerbose("File does not exist: ", sFilePathToUpload, sFilePath, awsKeyName, nFileSize);
					return eStatus = cEnums.eErrorCodes.SUCCESS;
				}

				try
				{
					// Overwrites any caller-supplied size with the size on disk.
					nFileSize = sFilePathToUpload.GetFileSizeEx();
					// Both tests must hold, so only a size of zero or less that the scanner rules
					// also refuse ends here; a positive size always goes on.
					if (nFileSize <= 0 && !cGlobalSettings.scannerRules.IsFileSizeAllowedToUpload(nFileSize))
					{
						eStatus = cEnums.eErrorCodes.SUCCESS;
						cGlobalSettings.oLogger.WriteLogVerbose("File size will be ZERO to allow to backup. Upload is not required.", sFilePathToUpload, sFilePath, awsKeyName, nFileSize);
						return eStatus;
					}
					// The MD5 is computed only when no hash was passed in, and the ref lets the
					// hasher update nFileSize.
					if (string.IsNullOrEmpty(sFileHash))
					{
						sFileHash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sFilePathToUpload, ref nFileSize);
					}

                    fs = File.Open(sFilePathToUpload, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				catch (Exception ex)
				{
					// Reached by any failure in the size, hash or open steps, not only by locks.
					// The file is copied to a randomly named temp file, and the rest of the method
					// works on that copy.
					try
					{
                        cGlobalSettings.oLogger.WriteLogException("File sharing or lock error: " + sFilePath + " with Hash: " + sFileHash + " : create file in temp", ex);
						//Copy file into TEMP folder and Create File Stream
						string sTempPath = PathEx.Combine(cGlobalSettings.GetTempPath(), Path.GetRandomFileName());
						File.Copy(sFilePathToUpload, sTempPath);
						// From here on, the upload and the finally block use the copy's path,
						// while sFilePath still names the original for logs and for the wrapper.
						sFilePathToUpload = sTempPath;
						if (string.IsNullOrEmpty(sFileHash))
						{
							sFileHash = cGlobalSettings.oFileHashAlgorithm.GetMd5Hash(sFilePathToUpload, ref nFileSize);
						}

                        fs = File.Open(sFilePathToUpload, FileMode.Open, FileAccess.Read, FileShare.Read);
						// Set only once the copy is open, so the cleanup in finally runs only for
						// a copy that was actually used.
						bDeleteFileAfterComplete = true;
					}
					catch (Exception exTempPath)
					{
						// If even the copy cannot be read, the file is skipped and reported as
						// SUCCESS.
						eStatus = cEnums.eErrorCodes.SUCCESS;
                        cGlobalSettings.oLogger.WriteLogException("Temp File sharing or lock error: " + sFilePath + " with Hash: " + sFileHash, exTempPath);

						return eStatus;
					}
				}

				cGlobalSettings.oLogger.WriteLogVerbose("File stream has been created for: " + sFilePath + " with Hash: " + sFileHash);

				//Get Settings form Database
				if (!cSettings.GetSettingsFromDB())
				{
					cGlobalSettings.oLogger.WriteLogVerbose("Failed to get Settings from Database. cAmazonS3Uploader UploadFile: : " + sFilePath + " with Hash: " + sFileHash);
					eStatus = cEnums.eErrorCodes.FAILED;
					return eStatus;
				}

				if (cGlobalSettings.IsCancellationRequested())
				{
					return eStatus = cEnums.eErrorCodes.SUCCESS;
				}
				if (cGlobalSettings.bIsBackupPause)
				{
					cGlobalSettings.BackupPauseObject.WaitOne();
				}

				cGlobalSettings.oLogger.WriteLogVerbose("Settings has been retrieved: " + sFilePath + " with Hash: " + sFileHash);

				//Retry to upload
				oErrorCodesCollection = new List<cEnums.eErrorCodes>();
				oAwsObj = new cAmazonS3Wrapper();
				// Counts passes. It is incremented before the wrapper calls, so the first attempt
				// passes the value 1.
				int nRetry = 0;
				do
				{
					// Reset on each pass. AMZ_FAILED is not in ErrorCodesToSkipRetryOn, so the
					// existence check below runs on every pass.
					eStatus = cEnums.eErrorCodes.AMZ_FAILED;
					cGlobalSettings.oLogger.WriteLogVerbose("Entered into Retry Loop for: " + sFilePath + " with Hash: " + sFileHash + (nRetry > 0 ? nRetry.ToString() : string.Empty));

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}

					nRetry++;

					//Check Does File Exist
					if (!ErrorCodesToSkipRetryOn.Contains(eStatus))
					{
						// Asks S3 about an object with this key, hash and size. A result in
						// ErrorCodesToSkipRetryOn (SUCCESS, invalid credential or invalid bucket
						// name) skips the upload below for this pass.
						eStatus = oAwsObj.FileExists(awsKeyName, sFileHash, nFileSize, nRetry, ExitOnUploadHang, bucketName, "");
						cGlobalSettings.oLogger.WriteLogVerbose("File Exisitence verification completed for: ", sFilePath, sFileHash, eStatus, nRetry);
					}

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}

					if (!ErrorCodesToSkipRetryOn.Contains(eStatus))
					{
						//Call Upload
						eStatus = oAwsObj.UploadFile(sFilePathToUpload, awsKeyName, sFileHash, nFileSize, Convert.ToInt32(eUploadType.AmazonS3), sFilePath, nRetry, null, null, null, null, ExitOnUploadHang, bucketName, "");
						cGlobalSettings.oLogger.WriteLogVerbose("File Upload completed for: ", sFilePath, sFileHash, eStatus, nRetry);
					}
					else
					{
						cGlobalSettings.oLogger.WriteLogVerbose("File skipped upload for: ", sFilePath, sFileHash, eStatus, nRetry);
					}

					cGlobalSettings.oLogger.WriteLogVerbose("Now more retries to attempt for: ", sFilePath, sFileHash, eStatus, nRetry, eStatus);

					oErrorCodesCollection.Add(eStatus);
					// Five AMZ_RequestTimeTooSkewed results end the loop. CheckIfRetryRequired
					// also returns false for that code, so the while condition ends the loop after
					// the first such result as well.
					if (oErrorCodesCollection.Count(x => x == cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed) >= 5)
					{
						cGlobalSettings.oLogger.WriteLogVerbose("We have reached the similar error status count too many times: ", sFilePath, sFileHash, eStatus, nRetry);
						break;
					}

					// The matching case acts before the while condition runs; codes not listed go
					// to the condition unchanged.
					switch (eStatus)
					{
						case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
							{
								cGlobalSettings.oLogger.WriteLogVerbose("Got AMazon Credntial issue for: ", sFilePath, sFileHash, eStatus, nRetry);

								// A credential error fetches new credentials from the server; if
								// that fetch fails, AMZ_INVALID_CREDENTIAL is returned.
								if (!cGlobalSettings.oServer.GetS3Credential(null))
								{
									cGlobalSettings.oLogger.WriteLogVerbose("Credential retrieval failed for: ", sFilePath, sFileHash, eStatus, nRetry);
									return eStatus = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
								}

								cGlobalSettings.oLogger.WriteLogVerbose("Going to retry after getting the credentials for: ", sFilePath, sFileHash, eStatus, nRetry);

								// New credentials are fetched before this limit is checked. A
								// credential error on pass 4 fetches them and then returns
								// CLIENT_FAILED, while passes 1 to 3 retry.
								if (nRetry > 3)
								{
									return cEnums.eErrorCodes.CLIENT_FAILED;
								}

								break;
							}
						case cEnums.eErrorCodes.AMZ_TIMEOUT:
						case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
						case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
						case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
							{
								if (cGlobalSettings.IsCancellationRequested())
								{
									return eStatus = cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
									cGlobalSettings.BackupPauseObject.WaitOne();
								}
								// On passes 1 to 99 the thread sleeps for
								// WAIT_PERIOD_TO_RETRY_AWS_CALL and may then block until the AWS
								// host is reachable; later passes go straight to the loop
								// condition.
								if (nRetry <= 99) //Set to default retries
								{
									Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
									if (bIsInfiniteRetriesForInternetEnabled)
									{
										cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);
									}
									else
									{
										// Without infinite retries, the network error is returned
										// at once rather than waited out.
										return eStatus;
									}
								}

								break;
							}
						default:
							{
								break;
							}
					}

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}
				} while (!cGlobalSettings.IsCancellationRequested() && nRetry <= MaxRetries && CheckIfRetryRequired(eStatus));

				oErrorCodesCollection = null;

				// A BACKUP_CANCELLED result from the wrapper is mapped to SUCCESS, matching the
				// early cancellation returns.
				if (eStatus == cEnums.eErrorCodes.BACKUP_CANCELLED)
				{
					eStatus = cEnums.eErrorCodes.SUCCESS;
					return eStatus;
				}
			}
			finally
			{
				// Runs on every return above, including the early ones, so the stream is always
				// closed here and any temp copy is removed.
				oAwsObj = null;
				if (fs != null)
				{
					fs.Close();
					fs.TryDispose();
					fs = null;
				}

				// The copy is deleted only if its path lies under cGlobalSettings.sTempPath, and
				// the whole temp directory is then cleared and recreated.
				if (bDeleteFileAfterComplete && sFilePathToUpload.Contains(cGlobalSettings.sTempPath))
				{
					FileFunctions.SafeDelete(sFilePathToUpload);
				}

				if (bDeleteFileAfterComplete)
				{
					cGlobalSettings.ClearAndRecreateTempDir();
				}

				if (oErrorCodesCollection != null)
				{
					oErrorCodesCollection.Clear();
					oErrorCodesCollection = null;
				}
			}

			return eStatus;
		}


		/// <summary>
		/// Only Check File exists in AmazonS3 remote
		/// </summary>
		public static cEnums.eErrorCodes CheckFileExistsOnAmazonS3(string bucketName, string sFilePathToUpload, string sFilePath, string awsKeyName, Action ExitOnUploadHang, string sFileHash = "", long nFileSize = 0, int RetryCount = -1, bool bVerifyHash = true)
		{
			// Follows UploadFile's loop but never opens or uploads the file. RetryCount -1 becomes
			// 99, which allows passes 1 to 100. Network errors always wait for connectivity,
			// because there is no flag for returning early.
			cEnums.eErrorCodes eStatus = cEnums.eErrorCodes.SUCCESS;
			List<cEnums.eErrorCodes> oErrorCodesCollection = null;
			cAmazonS3Wrapper oAwsObj = null;

			try
			{
				if (cGlobalSettings.IsCancellationRequested())
				{
					return eStatus = cEnums.eErrorCodes.SUCCESS;
				}
				if (cGlobalSettings.bIsBackupPause)
				{
					cGlobalSettings.BackupPauseObject.WaitOne();
				}

				if (RetryCount == -1)
				{
					RetryCount = 99; //Set to default retries
				}

				cGlobalSettings.oLogger.WriteLogVerbose("Entered into Check for file : ", sFilePathToUpload, sFilePath, awsKeyName, nFileSize);

				//Get Settings form Database
				if (!cSettings.GetSettingsFromDB())
				{
					cGlobalSettings.oLogger.WriteLogVerbose("Failed to get Settings from Database. cAmazonS3Uploader FileExistsOnAmazonS3 : " + sFilePath + " with Hash: " + sFileHash);
					eStatus = cEnums.eErrorCodes.FAILED;
					return eStatus;
				}

				if (cGlobalSettings.IsCancellationRequested())
				{
					return eStatus = cEnums.eErrorCodes.SUCCESS;
				}
				if (cGlobalSettings.bIsBackupPause)
				{
					cGlobalSettings.BackupPauseObject.WaitOne();
				}

				cGlobalSettings.oLogger.WriteLogVerbose("Settings has been retrieved: " + sFilePath + " with Hash: " + sFileHash);

				//Retry to upload
				oErrorCodesCollection = new List<cEnums.eErrorCodes>();
				oAwsObj = new cAmazonS3Wrapper();
				int nRetry = 0;
				do
				{
					eStatus = cEnums.eErrorCodes.AMZ_FAILED;
					cGlobalSettings.oLogger.WriteLogVerbose("Entered into FileExistsOnAmazonS3 Retry Loop for: " + sFilePath + " with Hash: " + sFileHash + (nRetry > 0 ? nRetry.ToString() : string.Empty));

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}

					nRetry++;

					//Check Does File Exist
					if (!ErrorCodesToSkipRetryOn.Contains(eStatus))
					{
						// bVerifyHash is passed on to the wrapper's existence check.
						eStatus = oAwsObj.FileExists(awsKeyName, sFileHash, nFileSize, nRetry, ExitOnUploadHang, bucketName, "", bVerifyHash);
						cGlobalSettings.oLogger.WriteLogVerbose("File Exisitence verification completed from FileExistsOnAmazonS3 for: ", sFilePath, sFileHash, eStatus, nRetry);
					}

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}
					cGlobalSettings.oLogger.WriteLogVerbose("Got file status from FileExistsOnAmazonS3 for: ", sFilePath, sFileHash, eStatus, nRetry, eStatus);

					//Do not retry if acces denied or file not exists
					if (eStatus == cEnums.eErrorCodes.AMZ_AccessDenied || eStatus == cEnums.eErrorCodes.AMZ_NoSuchKey)
					{
						// These two codes are returned before being recorded, so they never reach
						// the retry logic.
						return eStatus;
					}

					oErrorCodesCollection.Add(eStatus);
					if (oErrorCodesCollection.Count(x => x == cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed) >= 5)
					{
						cGlobalSettings.oLogger.WriteLogVerbose("We have reached the similar error status count too many times from FileExistsOnAmazonS3: ", sFilePath, sFileHash, eStatus, nRetry);
						break;
					}


					switch (eStatus)
					{
						case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
							{
								cGlobalSettings.oLogger.WriteLogVerbose("Got AMazon Credntial issue from FileExistsOnAmazonS3 for: ", sFilePath, sFileHash, eStatus, nRetry);

								if (!cGlobalSettings.oServer.GetS3Credential(null))
								{
									cGlobalSettings.oLogger.WriteLogVerbose("Credential retrieval failed from FileExistsOnAmazonS3 for: ", sFilePath, sFileHash, eStatus, nRetry);
									return eStatus = cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL;
								}

								cGlobalSettings.oLogger.WriteLogVerbose("Going to retry after getting the credentials for FileExistsOnAmazonS3: ", sFilePath, sFileHash, eStatus, nRetry);

								// Same limit as in UploadFile: a credential error after pass 3
								// returns CLIENT_FAILED once new credentials have been fetched.
								if (nRetry > 3)
								{
									return cEnums.eErrorCodes.CLIENT_FAILED;
								}

								break;
							}
						case cEnums.eErrorCodes.AMZ_TIMEOUT:
						case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
						case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
						case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
							{
								if (cGlobalSettings.IsCancellationRequested())
								{
									return eStatus = cEnums.eErrorCodes.SUCCESS;
								}
								if (cGlobalSettings.bIsBackupPause)
								{
									cGlobalSettings.BackupPauseObject.WaitOne();
								}
								if (nRetry <= 99)
								{
									Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
									cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(cGlobalSettings.HostToVerifyAWSRunningStatus);
								}
								break;
							}
						default:
							{
								break;
							}
					}

					if (cGlobalSettings.IsCancellationRequested())
					{
						return eStatus = cEnums.eErrorCodes.SUCCESS;
					}
					if (cGlobalSettings.bIsBackupPause)
					{
						cGlobalSettings.BackupPauseObject.WaitOne();
					}
				} while (!cGlobalSettings.IsCancellationRequested() && nRetry <= RetryCount && CheckIfRetryRequired(eStatus));

				oErrorCodesCollection = null;
				if (eStatus == cEnums.eErrorCodes.BACKUP_CANCELLED)
				{
					eStatus = cEnums.eErrorCodes.SUCCESS;
					return eStatus;
				}
			}
			finally
			{
				oAwsObj = null;
				if (oErrorCodesCollection != null)
				{
					oErrorCodesCollection.Clear();
					oErrorCodesCollection = null;
				}
			}

			return eStatus;
		}

		/// <summary>
		/// Downloads one object to sDownloadFilePath and retries according to the status. A restore
		/// stop returns SUCCESS at any check, and zero-size files are created locally without
		/// contacting S3. NoOfRetry -1 becomes 99, and the loop stops once nRetry reaches
		/// NoOfRetry, so 99 allows 99 passes. Any exception is logged, and the last status is
		/// returned.
		/// </summary>
		public static cEnums.eErrorCodes DownloadFileFromS3(string bucketName, string sDownloadFilePath, string sDownloadFileId, long nDownloadFileSize, string sCurrentFile, bool bVerifyMd5, int NoOfRetry, Action<bool> callbackInternetStatus, Action PowerModeResume, Action InformS3Responded, Action<IPCCommunication.eProgressType, cEnums.eErrorCodes> SendProgressEventToUI)
		{
            // Starts as AMZ_FAILED, so a failed credential fetch before the loop, or an exception
            // before any download, returns this value.
            cEnums.eErrorCodes oStatus = cEnums.eErrorCodes.AMZ_FAILED;
			List<cEnums.eErrorCodes> oErrorCodesCollection = null;

			if (cGlobalSettings.bIsRestorePause)
			{
				cGlobalSettings.RestorePauseObject.WaitOne();
			}

			if (cGlobalSettings.bIsRestoreStop)
			{
				return cEnums.eErrorCodes.SUCCESS;
			}

			cAmazonS3Wrapper oAwsObj = null;
			try
			{
				cGlobalSettings.oLogger.WriteLogVerbose("Entered into Download file: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile);

				oAwsObj = new cAmazonS3Wrapper();

				if (NoOfRetry == -1)
				{
					NoOfRetry = 99; //Set to default retries
				}

				// A size of zero, or a file id that ZeroByteHash accepts, produces a local empty
				// file: any existing file is deleted and a new zero-length one is created.
				if (nDownloadFileSize == 0 || cGlobalSettings.ZeroByteHash(sDownloadFileId.ToLower()))
				{
					cGlobalSettings.oLogger.WriteLogVerbose("Little hacking to get the 0 size files as Amazon throws 'invalid bucket issue'. ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile);
					if (File.Exists(sDownloadFilePath))
					{
						File.Delete(sDownloadFilePath);
					}

					using (FileStream fs = new FileStream(sDownloadFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
					{
						fs.Close();
						fs.Dispose();
					}
					return oStatus = cEnums.eErrorCodes.SUCCESS;
				}

				// Credentials are fetched only when one of the three global values is empty, and
				// callbackInternetStatus receives the internet status reported during the fetch.
				if (string.IsNullOrEmpty(cGlobalSettings.sAccessKey) || string.IsNullOrEmpty(cGlobalSettings.sSecretKey) || string.IsNullOrEmpty(cGlobalSettings.sSessionToken))
				{
					cGlobalSettings.oLogger.WriteLogVerbose("Credentials missing. Retrieving it from Server for: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile);
					if (!cGlobalSettings.oServer.GetS3Credential(bInternetFound =>
					{
						callbackInternetStatus(bInternetFound);
					}))
					{
						cGlobalSettings.oLogger.WriteLogVerbose("Credential retrieval failed for: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile);
						return oStatus;
					}
				}

				// The status of every pass is recorded so that credential errors and MD5 failures
				// can be counted.
				oErrorCodesCollection = new List<cEnums.eErrorCodes>();
				int nRetry = 0;
				do
				{

					//restore pause/stop
					if (cGlobalSettings.bIsRestorePause)
					{
						cGlobalSettings.RestorePauseObject.WaitOne();
					}
					if (cGlobalSettings.bIsRestoreStop)
					{
						return cEnums.eErrorCodes.SUCCESS;
					}


					nRetry++;

					// The wrapper receives three callbacks. One passes on the internet status, one
					// sends CLIENT_SYSTEM_POWERMODE_RESUME_RESTART to the UI, and one removes the
					// recorded AMZ_INVALID_CREDENTIAL entries, which resets the credential limit
					// below whenever the wrapper calls it.
					cGlobalSettings.oLogger.WriteLogVerbose("Entered into Retry Loop for Download File: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetry);

					//Download
					oStatus = oAwsObj.DownloadFile(sDownloadFilePath, sDownloadFileId, nDownloadFileSize,
																				sCurrentFile, nRetry, bInternetFound =>
																				callbackInternetStatus(bInternetFound),
																				() =>
																				{
																					SendProgressEventToUI(
																						IPCCommunication.eProgressType.
																							ProgressUploadDownload,
																						cEnums.eErrorCodes
																							.CLIENT_SYSTEM_POWERMODE_RESUME_RESTART);
																					cGlobalSettings.oLogger.WriteLogVerbose("Informed S3 that he can continue errors now: ");
																				}, () =>
																						oErrorCodesCollection.RemoveAll(x => x == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL), bVerifyMd5, bucketName);
					oErrorCodesCollection.Add(oStatus);

					cGlobalSettings.oLogger.WriteLogVerbose("Download File has failed to download: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetry, oStatus);


					// In a do-while loop, continue jumps to the while condition and skips the
					// second switch.
					switch (oStatus)
					{
						case cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL:
							{
								cGlobalSettings.oLogger.WriteLogVerbose("Got AMazon Credntial issue for: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetry, oStatus);
								bool bStatus = cGlobalSettings.oServer.GetS3Credential(bInternetFound =>
									callbackInternetStatus(bInternetFound));

								cGlobalSettings.oLogger.WriteLogVerbose("Credential retrieval for AMZ_INVALID_CREDENTIAL response from S3: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetry, oStatus, bStatus);

								if (!bStatus)
								{
									return oStatus;
								}

								// The fourth recorded credential error is returned; this pass is
								// already in the collection, so counts 1 to 3 retry, and removals
								// made by the wrapper callback lower the count.
								if (oErrorCodesCollection.Count(x => x == cEnums.eErrorCodes.AMZ_INVALID_CREDENTIAL) > 3)
								{
									return oStatus;
								}

								break;
							}
						case cEnums.eErrorCodes.AMZ_TIMEOUT:
						case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
						case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
						case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
							{
								//Retry after wait as downloading / uploading receieved timeout / internet failure
								Thread.Sleep(1000);
								// Waits for connectivity only when the AWS host is still
								// unreachable after a one-second pause, calling
								// callbackInternetStatus with false before the wait and with true
								// after it.
								if (!cInternet.IsInternetConnected(cGlobalSettings.HostToVerifyAWSRunningStatus))
								{
									callbackInternetStatus(false);
									Thread.Sleep(cGlobalSettings.WAIT_PERIOD_TO_RETRY_AWS_CALL);
									cGlobalSettings.InternetConnection.WaitUntilConnectedToInternet(
										cGlobalSettings.HostToVerifyAWSRunningStatus);
									callbackInternetStatus(true);
								}
								break;
							}
						// SUCCESS and BACKUP_CANCELLED end the loop through CheckIfRetryRequired,
						// while AMZ_OPERATION_NOT_STARTED retries there without reaching the
						// access checks below.
						case cEnums.eErrorCodes.SUCCESS:
						case cEnums.eErrorCodes.BACKUP_CANCELLED:
						case cEnums.eErrorCodes.AMZ_OPERATION_NOT_STARTED:
							continue;
						case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH:
						case cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND:
							//Delete the file as MD5 doesnt match. We are sure ,file will be donwloaded form the Amazon so it will be new file
							FileFunctions.SafeDelete(sDownloadFilePath);
							// The downloaded file is deleted each time. The fifth combined
							// mismatch or missing-ETag result returns that status, for example
							// after three mismatches and two missing ETags.
							if (oErrorCodesCollection.Count(x => x == cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5NOTMATCH || x == cEnums.eErrorCodes.AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND) >= 5)
							{
								return oStatus;
							}
							break;
						case cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed:
							{
								// The UI is told about the clock skew, then continue reaches the
								// condition, where CheckIfRetryRequired returns false and the loop
								// ends.
								SendProgressEventToUI(IPCCommunication.eProgressType.ProgressAnalyze, cEnums.eErrorCodes.AMZ_RequestTimeTooSkewed);
								continue;
							}
						default:
							{
								break;
							}
					}

					// These four statuses are returned at once, with no further pass.
					switch (oStatus)
					{
						case cEnums.eErrorCodes.AMZ_AccessDenied:
						case cEnums.eErrorCodes.AMZ_NoSuchKey:
						case cEnums.eErrorCodes.CLIENT_FILE_SHARING_VOILATION:
						case cEnums.eErrorCodes.AMZ_FORBIDDEN:
							cGlobalSettings.oLogger.WriteLogVerbose("Stop immediately with ERROR as Credentials are invalid / doesnt have access for the specific operation: ", sDownloadFileId, sDownloadFilePath, nDownloadFileSize, sCurrentFile, nRetry, oStatus);
							return oStatus;
						default:
							break;
					}
				} while (nRetry < NoOfRetry && (nRetry <= NoOfRetry && CheckIfRetryRequired(oStatus)));
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("We got clear from limit if icommitted host exception here in download", ex);
			}
			finally
			{

				if (oErrorCodesCollection != null)
					oErrorCodesCollection.Clear();
				oErrorCodesCollection = null;

				oAwsObj = null;
			}


			return oStatus;
		}


		/// <summary>
		/// Returns true only when retries is below MaxErrorRetry and errorCode is in
		/// ErrorCodesToSkipRetryOn. For example, SUCCESS with retries 2 and a limit of 5 gives
		/// true, while AMZ_TIMEOUT gives false.
		/// </summary>
		public static bool ShouldRetry(cEnums.eErrorCodes errorCode, int retries, int MaxErrorRetry)
		{
			if (retries >= MaxErrorRetry)
			{
				return false;
			}

			if (ErrorCodesToSkipRetryOn.Contains(errorCode))
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Controls whether each retry loop goes on: the six listed codes stop it, and any other
		/// code, including AMZ_FAILED and credential errors, asks for another pass.
		/// </summary>
		public static bool CheckIfRetryRequired(cEnums.eErrorCodes oOperationStatus)
		{
			switch (oOperationStatus)
			{
				case cEnums.eErrorCodes.BACKUP_CANCELLED:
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


		/// <summary>
		/// Returns true for SUCCESS and for the four network-failure codes, because the empty
		/// SUCCESS case falls through to their return; any other code returns false.
		/// </summary>
		public static bool CanWeMoveToNextFile(cEnums.eErrorCodes oOperationStatus)
		{
			switch (oOperationStatus)
			{
				case cEnums.eErrorCodes.SUCCESS:
					//Move to next file, no problem here
				case cEnums.eErrorCodes.AMZ_TIMEOUT:
				case cEnums.eErrorCodes.AMZ_BAD_REQUEST:
				case cEnums.eErrorCodes.AMZ_CONNECTION_FAILED:
				case cEnums.eErrorCodes.AMZ_NAME_RESOLUTION_FAILURE:
					return true;
				default:
					return false;
			}
		}
	}
}
