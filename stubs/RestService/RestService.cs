// Stands in for the backup service (the vendor's REST interface) that cRbRestClient and ConnectService call:
// JSON over HTTP at <base URL><Function>/<path arguments>, each request signed as cServiceAuth defines
// (Authorization = signature of the RBTimeStamp header). It is the sign-in service too (register, sign in,
// the user's configuration and machines) and keeps the directory tree and file sets it was given, answering
// from them (cServiceStore). Every account is a trial account: no plan is sold or unlocked here, the trial
// quota and file size limit hold, and no e-mail is sent (so none is verified).
// Start: mono RestService.exe PORT [DATA FOLDER] [S3 URL]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading;
using QuareRel.RightBackupClient;
using RightBackupService;

namespace RestService
{
    public static class Program
    {
        /// <summary>The trial plan every account has here.</summary>
        const string TrialPlan = "Trial";
        const long TrialQuota = 2L * 1024 * 1024 * 1024;
        const long TrialMaxFileSize = 100L * 1024 * 1024;
        /// <summary>No e-mail is sent by the stand-in: status 0, nothing sent (not bounced).</summary>
        const int EmailNotSent = 0;

        static cServiceStore oStore;
        static readonly object Lock = new object();
        /// <summary>What the client checks to see the servers are up (WebserverRetryUrl, AWSRetryUrl).</summary>
        static string sOwnUrl, sS3Url;

        public static void Main(string[] args)
        {
            int nPort = args.Length > 0 ? int.Parse(args[0]) : 8731;
            string sFolder = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servicedata"));
            oStore = cServiceStore.Load(sFolder);
            sOwnUrl = string.Format("http://127.0.0.1:{0}/", nPort);
            sS3Url = args.Length > 2 ? args[2] : null;
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nPort));
            oListener.Start();
            Console.WriteLine("Backup service stand-in on http://127.0.0.1:{0}/, data in {1}", nPort, sFolder);
            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(oContext));
            }
        }

        static void Handle(HttpListenerContext oContext)
        {
            HttpListenerResponse oResponse = oContext.Response;
            try
            {
                HttpListenerRequest oRequest = oContext.Request;
                // The bare address answers anyone: the client's "is the server up" check (a HEAD request).
                if (oRequest.Url.AbsolutePath == "/")
                {
                    Send(oResponse, 200, null);
                    return;
                }
                long nTimeStamp, nSignature;
                if (!long.TryParse(oRequest.Headers["Authorization"], out nSignature))
                {
                    Send(oResponse, 401, null);
                    return;
                }
                if (!long.TryParse(oRequest.Headers["RBTimeStamp"], out nTimeStamp) || Math.Abs(cServiceAuth.GenerateTimeStamp() - nTimeStamp) > cServiceAuth.DateTimeStampValidity)
                {
                    Send(oResponse, 412, null);
                    return;
                }
                if (nSignature != cServiceAuth.GenerateSignature(nTimeStamp))
                {
                    Send(oResponse, 401, null);
                    return;
                }
                string sPath = oRequest.Url.AbsolutePath;
                string[] arrArgs = sPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
                string sFunction = arrArgs.Length > 0 ? arrArgs[0] : "";
                arrArgs = arrArgs.Skip(1).ToArray();
                byte[] arrBody;
                using (MemoryStream oBody = new MemoryStream())
                {
                    oRequest.InputStream.CopyTo(oBody);
                    arrBody = oBody.ToArray();
                }
                lock (Lock)
                {
                    if (sFunction != "LoginUser" && sFunction != "RegisterUser" && !IsSignedIn(oRequest))
                    {
                        Send(oResponse, 401, null);
                        return;
                    }
                    object oResult = Call(sFunction, arrArgs, arrBody, oRequest);
                    if (oResult == null)
                    {
                        Send(oResponse, 404, null);
                        return;
                    }
                    oStore.Save();
                    using (MemoryStream oOut = new MemoryStream())
                    {
                        new DataContractJsonSerializer(oResult.GetType()).WriteObject(oOut, oResult);
                        oResponse.ContentType = "application/json; charset=utf-8";
                        Send(oResponse, 200, oOut.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Send(oResponse, 400, null); } catch { }
            }
        }

        /// <summary>
        /// A call after sign-in names its user (UserId) and carries the Crc64 of the e-mail signed in with
        /// (CustomerEmail), which must match the account. (The password's Crc64, CustomerPassword, is not checked:
        /// the client stores the password under one key and reads it back under another, so it cannot match.)
        /// </summary>
        static bool IsSignedIn(HttpListenerRequest oRequest)
        {
            int nUserId;
            if (!int.TryParse(oRequest.Headers["UserId"], out nUserId))
                return false;
            cStoreUser oUser = oStore.Users.FirstOrDefault(u => u.Id == nUserId);
            if (oUser == null)
                return false;
            string sEmail = oRequest.Headers["CustomerEmail"];
            return sEmail == null || sEmail == ((long)cServiceStore.Crc64(oUser.Email)).ToString() || sEmail == ((long)cServiceStore.Crc64(oUser.LoginEmail ?? "")).ToString();
        }

        static T Read<T>(byte[] arrBody)
        {
            if (arrBody == null || arrBody.Length == 0)
                return default(T);
            using (MemoryStream oIn = new MemoryStream(arrBody))
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(oIn);
        }

        static int Arg(string[] arrArgs, int nIndex)
        {
            int n;
            return arrArgs.Length > nIndex && int.TryParse(arrArgs[nIndex], out n) ? n : 0;
        }

        static long LongArg(string[] arrArgs, int nIndex)
        {
            long n;
            return arrArgs.Length > nIndex && long.TryParse(arrArgs[nIndex], out n) ? n : 0;
        }

        static object Call(string sFunction, string[] a, byte[] arrBody, HttpListenerRequest oRequest)
        {
            switch (sFunction)
            {
                case "RegisterUser": return RegisterUser(Read<cUserDetail>(arrBody));
                case "LoginUser": return LoginUser(Read<cUserDetail>(arrBody));
                case "GetUserConfig":
                case "GetUserConfigOrderId":
                    // An order id changes nothing: no plan is sold here, the account stays on the trial.
                    return UserConfig(oStore.Users.FirstOrDefault(u => u.Id == Arg(a, 0)), Arg(a, 2) == 1);
                case "GetUserMachines": return Machines(Arg(a, 0));
                case "GetAmazonCredentials":
                    return Credentials(oRequest.Headers["UserId"]);
                case "UpdateMachineInfo": return UpdateMachineInfo(Arg(a, 0), Read<cUserDetail>(arrBody));
                case "BeginFileSetBackup": return BeginFileSetBackup(Arg(a, 0), Arg(a, 1), Arg(a, 2), Arg(a, 3), LongArg(a, 4), Read<List<cFileCollection>>(arrBody), false);
                case "BeginDeltaFileSetBackup": return BeginFileSetBackup(Arg(a, 0), Arg(a, 1), Arg(a, 2), Arg(a, 3), LongArg(a, 4), Read<List<cFileCollection>>(arrBody), true);
                case "BeginFileBackup":
                case "BeginDeltaFileBackup":
                    {
                        cFileDetail oFile = Read<cFileDetail>(arrBody);
                        cFileCollection oColl = new cFileCollection { din = Path.GetDirectoryName(oFile.fna) ?? "", lsf = new List<cFileDetail> { oFile } };
                        cRetValCollection oRet = BeginFileSetBackup(Arg(a, 0), Arg(a, 1), Arg(a, 2), Arg(a, 3), oFile.fsz ?? 0, new List<cFileCollection> { oColl }, sFunction == "BeginDeltaFileBackup");
                        return oRet.err != (int)cEnums.eErrorCodes.SUCCESS ? new cReturnValue { err = oRet.err } : (oRet.rtf ?? oRet.rtd).First();
                    }
                case "CommitFileSetBackup":
                case "CommitDeltaFileSetBackup": return Commit(Arg(a, 0), Read<List<cSmartItem>>(arrBody).Select(s => s.ufi ?? 0));
                case "CommitFileBackup": return Commit(Arg(a, 0), new[] { Read<cSmartItem>(arrBody).ufi ?? 0 });
                case "CommitDeltaFileBackup": return Commit(Arg(a, 0), new[] { Arg(a, 1) });
                case "GetDirTreeList":
                    {
                        cDirTree oTree = Read<cDirTree>(arrBody) ?? new cDirTree { umi = Arg(a, 0), did = Arg(a, 1) };
                        return DirTree(oTree, d => d.ParentId == (oTree.did ?? 0)).ldr;
                    }
                case "GetDirTreeByLevelList":
                    {
                        // The folders below the one named (below the root for none), down to the level asked.
                        cDirTree oTree = Read<cDirTree>(arrBody);
                        cStoreDir oTop = oTree == null ? null : oStore.Dirs.FirstOrDefault(d => d.MachineId == oTree.umi && d.Id == oTree.did);
                        return DirTree(oTree, d => d.Level <= (oTree.lvl ?? 1) && (oTop == null ? oTree.did.GetValueOrDefault() == 0 : d.Id != oTop.Id && d.Node.StartsWith(oTop.Node, StringComparison.Ordinal)));
                    }
                case "GetDirTreeByNodeList":
                    {
                        cDirTree oTree = Read<cDirTree>(arrBody);
                        return DirTree(oTree, d => d.ParentId == (oTree.did ?? 0));
                    }
                case "GetDirTreeByPathHashList":
                    {
                        cDirTree oTree = Read<cDirTree>(arrBody);
                        return DirTree(oTree, d => d.Id == oTree.did);
                    }
                case "GetUserFilesList":
                case "GetUserFilesListWithLastId":
                    return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS, lsf = Visible(Arg(a, 0)).Where(f => f.DirId == Arg(a, 1) && f.Id > Arg(a, 2)).OrderBy(f => f.Id).Select(ToDetail).ToList() };
                case "GetUserFilesListByDir":
                    {
                        List<int> lsDirs = Read<List<int>>(arrBody) ?? new List<int>();
                        return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS, lsf = Visible(Arg(a, 0)).Where(f => lsDirs.Contains(f.DirId) && f.Id > Arg(a, 1)).OrderBy(f => f.Id).Take(Count(Arg(a, 2))).Select(ToDetail).ToList() };
                    }
                case "GetUserSmartDirDetails":
                    {
                        // The folders asked for, with the folders above them, so the client can rebuild their paths.
                        List<int> lsDirs = Read<List<int>>(arrBody) ?? new List<int>();
                        List<cStoreDir> lsFound = oStore.Dirs.Where(d => d.MachineId == Arg(a, 0) && lsDirs.Contains(d.Id)).SelectMany(oStore.WithParents)
                            .Distinct().Where(d => d.Id > Arg(a, 1)).OrderBy(d => d.Id).Take(Count(Arg(a, 2))).ToList();
                        // A smart folder is named by its full path, lower-cased (the client rebuilds the path from dna and checks it against phs).
                        return new cFileCollection { err = lsFound.Count > 0 ? (int)cEnums.eErrorCodes.SUCCESS : (int)cEnums.eErrorCodes.RESTORE_DETAILS_NOT_AVAIALABLE, ldr = lsFound.Select(d => { cUserDir oDir = ToUserDir(d); oDir.dna = d.Path.ToLower(); return oDir; }).ToList() };
                    }
                case "GetUserSmartFilesList":
                    {
                        cGetSMTInput oInput = Read<cGetSMTInput>(arrBody) ?? new cGetSMTInput();
                        List<cFileDetail> lsFiles = Visible(Arg(a, 0)).Where(f => f.Id > Arg(a, 1) && IsSmartMatch(f, oInput)).OrderBy(f => f.Id).Take(Count(Arg(a, 2))).Select(ToDetail).ToList();
                        return new cFileCollection { err = lsFiles.Count > 0 ? (int)cEnums.eErrorCodes.SUCCESS : (int)cEnums.eErrorCodes.RESTORE_DETAILS_NOT_AVAIALABLE, lsf = lsFiles };
                    }
                case "GetUserSmartDirFiles":
                    {
                        // The files under the folder whose path hash is given, backed up by the date given (0: any), one a call.
                        cStoreDir oDir = oStore.Dirs.FirstOrDefault(d => d.MachineId == Arg(a, 0) && d.PathHash == LongArg(a, 3));
                        if (oDir == null)
                            return new List<cFileCollection>();
                        List<int> lsDirs = oStore.WithChildren(oDir).Select(d => d.Id).ToList();
                        return ByDir(Visible(Arg(a, 0)).Where(f => lsDirs.Contains(f.DirId) && f.Id > Arg(a, 1) && ByDate(f, LongArg(a, 4))).OrderBy(f => f.Id).Take(1));
                    }
                case "GetUserSmartTypeFiles":
                    {
                        cGetSMTInput oInput = Read<cGetSMTInput>(arrBody) ?? new cGetSMTInput();
                        return ByDir(Visible(Arg(a, 0)).Where(f => f.Id > Arg(a, 1) && IsSmartMatch(f, oInput) && ByDate(f, LongArg(a, 2))).OrderBy(f => f.Id).Take(500));
                    }
                case "GetUserDeltaFilesList":
                    return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS, lsd = Deltas(Arg(a, 0), new List<int> { Arg(a, 1) }) };
                case "GetUserDeltaFileSetList":
                    return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS, lsd = Deltas(Arg(a, 0), Read<List<int>>(arrBody) ?? new List<int>()) };
                case "GetUserSmartBackupDetails":
                    return new cSmartBackupDetailCollection();
                case "GetFileSearchByName":
                    return new List<cFileCollection>();
                case "DeleteFilesById":
                case "DeleteFilesFromWeb":
                    {
                        List<int> lsIds = Read<List<int>>(arrBody) ?? new List<int>();
                        foreach (cStoreFile oFile in oStore.Files.Where(f => f.MachineId == Arg(a, 0) && (lsIds.Contains(f.Id) || lsIds.Contains(f.BaseFileId))))
                            oFile.Deleted = true;
                        return new cReturnValue { err = (int)cEnums.eErrorCodes.SUCCESS };
                    }
                case "DeleteFilesByPath":
                    {
                        List<long> lsHashes = (Read<List<cFileCollection>>(arrBody) ?? new List<cFileCollection>()).SelectMany(c => (c.del ?? new List<cFileDetail>()).Concat(c.lsf ?? new List<cFileDetail>())).Select(f => f.fpc ?? 0).ToList();
                        foreach (cStoreFile oFile in oStore.Files.Where(f => f.MachineId == Arg(a, 0) && lsHashes.Contains(f.PathHash)))
                            oFile.Deleted = true;
                        return new cReturnValue { err = (int)cEnums.eErrorCodes.SUCCESS };
                    }
                case "SetRestoreLogs":
                    oStore.RestoreLogCount += (Read<List<cRestoreFileLogs>>(arrBody) ?? new List<cRestoreFileLogs>()).Count;
                    return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS };
                case "GetEmailExistStatus":
                    return (Read<List<string>>(arrBody) ?? new List<string>()).Where(e => oStore.Users.Any(u => string.Equals(u.Email, e, StringComparison.OrdinalIgnoreCase))).ToList();
                default:
                    return null;
            }
        }

        #region Sign-in

        const string BucketName = "photo-backup";

        static cList RegisterUser(cUserDetail oDetail)
        {
            if (oDetail == null || string.IsNullOrEmpty(oDetail.eml) || string.IsNullOrEmpty(oDetail.pwd))
                return Answer(cEnums.eErrorCodes.NO_POST_DATA_FOUND);
            if (oStore.Users.Any(u => string.Equals(u.Email, oDetail.eml, StringComparison.OrdinalIgnoreCase)))
                return Answer(cEnums.eErrorCodes.NOT_ALLOWED);
            cStoreUser oUser = new cStoreUser { Id = oStore.NextId(), Name = string.IsNullOrEmpty(oDetail.usn) ? oDetail.eml : oDetail.usn, Email = oDetail.eml, Password = oDetail.pwd, Registered = DateTime.UtcNow, LastLogin = DateTime.UtcNow };
            oStore.Users.Add(oUser);
            cStoreMachine oMachine = MachineFor(oUser, oDetail);
            cList oAnswer = UserConfig(oUser, true);
            oAnswer.Add(new cKeyVal { K = cEnums.eSettingKey.UserMachineID.ToString(), V = oMachine.Id });
            return oAnswer;
        }

        static cList LoginUser(cUserDetail oDetail)
        {
            if (oDetail == null || string.IsNullOrEmpty(oDetail.eml))
                return Answer(cEnums.eErrorCodes.NO_POST_DATA_FOUND);
            cStoreUser oUser = oStore.Users.FirstOrDefault(u => string.Equals(u.Email, oDetail.eml, StringComparison.OrdinalIgnoreCase));
            if (oUser == null)
                return Answer(cEnums.eErrorCodes.NOT_FOUND);
            if (oUser.Password != oDetail.pwd)
                return Answer(cEnums.eErrorCodes.UNAUTHORIZED);
            oUser.LastLogin = DateTime.UtcNow;
            oUser.LoginEmail = oDetail.eml;
            cStoreMachine oMachine = MachineFor(oUser, oDetail);
            cList oAnswer = UserConfig(oUser, true);
            oAnswer.Add(new cKeyVal { K = cEnums.eSettingKey.UserMachineID.ToString(), V = oMachine.Id });
            return oAnswer;
        }

        /// <summary>The machine signing in, found by its hardware hash (else its name), added when new.</summary>
        static cStoreMachine MachineFor(cStoreUser oUser, cUserDetail oDetail)
        {
            cStoreMachine oMachine = oStore.Machines.FirstOrDefault(m => m.UserId == oUser.Id &&
                (!string.IsNullOrEmpty(oDetail.hh) ? m.HardwareHash == oDetail.hh : m.Name == (oDetail.mcn ?? "")));
            if (oMachine == null)
            {
                oMachine = new cStoreMachine { Id = oStore.NextId(), UserId = oUser.Id, Name = oDetail.mcn ?? "", Type = oDetail.mct ?? 0, HardwareHash = oDetail.hh };
                oStore.Machines.Add(oMachine);
            }
            oMachine.LastSeen = DateTime.UtcNow;
            return oMachine;
        }

        /// <summary>Session credentials for the S3 stand-in, which takes any; they name the caller and expire in an hour.</summary>
        static cS3Crendentials Credentials(object oUserId)
        {
            return new cS3Crendentials { err = (int)cEnums.eErrorCodes.SUCCESS, ack = "standin-" + oUserId, sck = Guid.NewGuid().ToString("N"), tok = Guid.NewGuid().ToString("N"), exd = DateTime.UtcNow.AddHours(1), bkn = BucketName };
        }

        static cList UserConfig(cStoreUser oUser, bool bWithMachines)
        {
            if (oUser == null)
                return Answer(cEnums.eErrorCodes.NOT_FOUND);
            long nUsed = oStore.Files.Where(f => f.Committed && !f.Deleted && oStore.Machines.Any(m => m.Id == f.MachineId && m.UserId == oUser.Id)).Sum(f => f.Size);
            cList oAnswer = Answer(cEnums.eErrorCodes.SUCCESS);
            Action<cEnums.eSettingKey, object> Add = (eKey, oValue) => oAnswer.Add(new cKeyVal { K = eKey.ToString(), V = oValue });
            Add(cEnums.eSettingKey.UserID, oUser.Id);
            Add(cEnums.eSettingKey.UserName, oUser.Name);
            Add(cEnums.eSettingKey.Email, oUser.Email);
            Add(cEnums.eSettingKey.RegisterDate, oUser.Registered.ToString("yyyy-MM-dd HH:mm:ss"));
            Add(cEnums.eSettingKey.LastLoginDate, oUser.LastLogin.ToString("yyyy-MM-dd HH:mm:ss"));
            Add(cEnums.eSettingKey.PlanDescription, TrialPlan);
            Add(cEnums.eSettingKey.CurrentSpace, TrialQuota);
            Add(cEnums.eSettingKey.UsedSpace, nUsed);
            Add(cEnums.eSettingKey.BackupUserMaxFileSize, TrialMaxFileSize);
            Add(cEnums.eSettingKey.BackupFilesTotal, oStore.Files.Count(f => f.Committed && !f.Deleted && oStore.Machines.Any(m => m.Id == f.MachineId && m.UserId == oUser.Id)));
            // Restoring one's own backed-up files is part of the trial.
            Add(cEnums.eSettingKey.AllowRestore, true);
            Add(cEnums.eSettingKey.EmailVerified, false);
            Add(cEnums.eSettingKey.EmailSentStatus, EmailNotSent);
            Add(cEnums.eSettingKey.BucketName, BucketName);
            // The store's session credentials come with the user's settings, under the keys the client keeps them by.
            cS3Crendentials oCredentials = Credentials(oUser.Id);
            Add(cEnums.eSettingKey.AWSAccessKey, oCredentials.ack);
            Add(cEnums.eSettingKey.AWSSecretKey, oCredentials.sck);
            Add(cEnums.eSettingKey.AWSSessionToken, oCredentials.tok);
            Add(cEnums.eSettingKey.WebserverRetryUrl, sOwnUrl);
            if (!string.IsNullOrEmpty(sS3Url))
                Add(cEnums.eSettingKey.AWSRetryUrl, sS3Url);
            if (bWithMachines)
                Add(cEnums.eSettingKey.AllMachineInfo, Machines(oUser.Id).Cast<object>().ToArray());
            return oAnswer;
        }

        static List<cUserMachines> Machines(int nUserId)
        {
            return oStore.Machines.Where(m => m.UserId == nUserId).Select(m =>
            {
                List<cStoreFile> lsFiles = Visible(m.Id).ToList();
                return new cUserMachines { umi = m.Id, umn = m.Name, umt = m.Type, ldt = m.LastSeen, tfc = lsFiles.Count, tfz = lsFiles.Sum(f => f.Size) };
            }).ToList();
        }

        static cReturnValue UpdateMachineInfo(int nMachineId, cUserDetail oDetail)
        {
            cStoreMachine oMachine = oStore.Machines.FirstOrDefault(m => m.Id == nMachineId);
            if (oMachine == null || oDetail == null)
                return new cReturnValue { err = (int)cEnums.eErrorCodes.NOT_FOUND };
            if (oDetail.mcn != null) oMachine.Name = oDetail.mcn;
            if (oDetail.mct != null) oMachine.Type = oDetail.mct.Value;
            return new cReturnValue { err = (int)cEnums.eErrorCodes.SUCCESS, rtv = oMachine.Id };
        }

        static cList Answer(cEnums.eErrorCodes eCode)
        {
            return new cList { new cKeyVal { K = cEnums.eSettingKey.ErrorCode.ToString(), V = (int)eCode } };
        }

        #endregion

        #region Backup

        /// <summary>
        /// Files the sets in the machine's tree. Each file gets an answer keyed by its path hash (crc): a new file
        /// or a new version of one gets a file id (rtv) to upload and commit; a file already there with the same
        /// content is FILE_ALREADY_EXIST (or _BUT_NOT_COMMITTED). Past the trial quota nothing is taken
        /// (USER_QUOTA_EXCEEDED, with the machines' totals).
        /// </summary>
        static cRetValCollection BeginFileSetBackup(int nMachineId, int nUserId, int nStorageId, int nBucketId, long nTotalSize, List<cFileCollection> lsSets, bool bDelta)
        {
            cStoreMachine oMachine = oStore.Machines.FirstOrDefault(m => m.Id == nMachineId && m.UserId == nUserId);
            if (oMachine == null || lsSets == null)
                return new cRetValCollection { err = (int)cEnums.eErrorCodes.BAD_REQUEST };
            long nUsed = oStore.Files.Where(f => f.Committed && !f.Deleted && oStore.Machines.Any(m => m.Id == f.MachineId && m.UserId == nUserId)).Sum(f => f.Size);
            if (nUsed + nTotalSize > TrialQuota)
                return new cRetValCollection { err = (int)cEnums.eErrorCodes.USER_QUOTA_EXCEEDED, lmi = Machines(nUserId), ser = EmailNotSent, iev = 0 };

            cRetValCollection oRet = new cRetValCollection { err = (int)cEnums.eErrorCodes.SUCCESS, rtf = new List<cReturnValue>(), rtd = new List<cReturnValue>(), ser = EmailNotSent, iev = 0 };
            foreach (cFileCollection oSet in lsSets)
            {
                cStoreDir oDir = oStore.GetOrAddDir(nMachineId, oSet.din ?? "", oSet.smt ?? oSet.psm ?? 0);
                foreach (cFileDetail oFile in oSet.del ?? new List<cFileDetail>())
                    foreach (cStoreFile oStored in oStore.Files.Where(f => f.MachineId == nMachineId && f.PathHash == oFile.fpc))
                        oStored.Deleted = true;
                foreach (cFileDetail oFile in oSet.lsf ?? new List<cFileDetail>())
                    oRet.rtf.Add(AddFile(oMachine, oDir, oFile, nStorageId, nBucketId, false));
                foreach (cFileDetail oFile in oSet.lsd ?? new List<cFileDetail>())
                    oRet.rtd.Add(AddFile(oMachine, oDir, oFile, nStorageId, nBucketId, true));
            }
            return oRet;
        }

        static cReturnValue AddFile(cStoreMachine oMachine, cStoreDir oDir, cFileDetail oFile, int nStorageId, int nBucketId, bool bDelta)
        {
            long nPathHash = oFile.fpc ?? 0;
            cReturnValue oRet = new cReturnValue { crc = nPathHash };
            if ((oFile.fsz ?? 0) > TrialMaxFileSize)
            {
                oRet.err = (int)cEnums.eErrorCodes.USER_QUOTA_EXCEEDED;
                return oRet;
            }
            List<cStoreFile> lsSame = oStore.Files.Where(f => f.MachineId == oMachine.Id && f.PathHash == nPathHash && !f.Deleted).ToList();
            cStoreFile oBase = lsSame.Where(f => f.BaseFileId == 0 && f.Committed).OrderByDescending(f => f.Id).FirstOrDefault();
            if (bDelta)
            {
                if (oBase == null)
                {
                    oRet.err = (int)cEnums.eErrorCodes.ORGINAL_FILE_NOT_FOUND;
                    return oRet;
                }
                cStoreFile oDelta = lsSame.FirstOrDefault(f => f.BaseFileId == oBase.Id && f.Md5 == oFile.fmd);
                if (oDelta != null)
                {
                    oRet.rtv = oDelta.Id;
                    oRet.err = (int)(oDelta.Committed ? cEnums.eErrorCodes.FILE_DELTA_ALREADY_EXIST : cEnums.eErrorCodes.FILE_DELTA_ALREADY_EXIST_BUT_NOT_COMMITTED);
                    return oRet;
                }
            }
            else
            {
                cStoreFile oSame = lsSame.Where(f => f.BaseFileId == 0 && f.Md5 == oFile.fmd).OrderByDescending(f => f.Id).FirstOrDefault();
                if (oSame != null)
                {
                    oRet.rtv = oSame.Id;
                    oRet.err = (int)(oSame.Committed ? cEnums.eErrorCodes.FILE_ALREADY_EXIST : cEnums.eErrorCodes.FILE_ALREADY_EXIST_BUT_NOT_COMMITTED);
                    return oRet;
                }
            }
            cStoreFile oNew = new cStoreFile
            {
                Id = oStore.NextId(), MachineId = oMachine.Id, DirId = oDir.Id, BaseFileId = bDelta ? oBase.Id : 0,
                Name = oFile.fna, Md5 = oFile.fmd, Size = oFile.fsz ?? 0, PathHash = nPathHash, NameHash = oFile.fnc ?? 0,
                HashCode = oFile.fhc ?? 0, SmartType = oFile.smt, DeltaMd5 = oFile.dam, DeltaSize = oFile.daz, IsCompleteDelta = oFile.icd,
                StorageId = nStorageId, BucketId = nBucketId, Added = DateTime.UtcNow, Modified = oFile.dtm
            };
            oStore.Files.Add(oNew);
            oRet.rtv = oNew.Id;
            oRet.err = (int)cEnums.eErrorCodes.SUCCESS;
            return oRet;
        }

        /// <summary>Commits uploaded files: a committed file is the newest version of its path, older ones give way.</summary>
        static cReturnValue Commit(int nMachineId, IEnumerable<int> lsIds)
        {
            int nCommitted = 0;
            foreach (int nId in lsIds)
            {
                cStoreFile oFile = oStore.Files.FirstOrDefault(f => f.Id == nId && f.MachineId == nMachineId && !f.Deleted);
                if (oFile == null || oFile.Committed)
                    continue;
                oFile.Committed = true;
                nCommitted++;
                if (oFile.BaseFileId == 0)
                    foreach (cStoreFile oOld in oStore.Files.Where(f => f.MachineId == nMachineId && f.PathHash == oFile.PathHash && f.Id != oFile.Id && f.BaseFileId == 0 && f.Committed))
                        oOld.Deleted = true;
            }
            return new cReturnValue { err = (int)(nCommitted > 0 ? cEnums.eErrorCodes.SUCCESS : cEnums.eErrorCodes.FILE_ALREADY_COMMITED_OR_NOT_EXISTS), rtv = nCommitted };
        }

        #endregion

        #region Restore

        /// <summary>The machine's committed, not deleted, whole files.</summary>
        static IEnumerable<cStoreFile> Visible(int nMachineId)
        {
            return oStore.Files.Where(f => f.MachineId == nMachineId && f.Committed && !f.Deleted && f.BaseFileId == 0);
        }

        static int Count(int nCount)
        {
            return nCount > 0 ? nCount : int.MaxValue;
        }

        static bool IsSmartMatch(cStoreFile oFile, cGetSMTInput oInput)
        {
            if (oInput.eud != null && oInput.eud.Contains(oFile.DirId))
                return false;
            if (oInput.smt == null || oInput.smt.Count == 0)
                return true;
            cStoreDir oDir = oStore.Dirs.FirstOrDefault(d => d.Id == oFile.DirId);
            return oInput.smt.Contains(oFile.SmartType) || (oDir != null && oStore.WithParents(oDir).Any(d => oInput.smt.Contains(d.SmartType)));
        }

        /// <summary>Backed up by the date given as yyyyMMddHHmmss (0: any date).</summary>
        static bool ByDate(cStoreFile oFile, long nDate)
        {
            return nDate <= 0 || long.Parse(oFile.Added.ToString("yyyyMMddHHmmss")) <= nDate;
        }

        static List<cFileCollection> ByDir(IEnumerable<cStoreFile> lsFiles)
        {
            return lsFiles.GroupBy(f => f.DirId).Select(g =>
            {
                cStoreDir oDir = oStore.Dirs.First(d => d.Id == g.Key);
                return new cFileCollection { err = (int)cEnums.eErrorCodes.SUCCESS, din = oDir.Path, smt = oDir.SmartType, ldr = new List<cUserDir> { ToUserDir(oDir) }, lsf = g.Select(ToDetail).ToList(), tli = g.Max(f => f.Id) };
            }).ToList();
        }

        static List<cFileDetail> Deltas(int nMachineId, List<int> lsFileIds)
        {
            return oStore.Files.Where(f => f.MachineId == nMachineId && f.Committed && !f.Deleted && lsFileIds.Contains(f.BaseFileId)).OrderBy(f => f.Id).Select(ToDetail).ToList();
        }

        static cUserDirCollection DirTree(cDirTree oTree, Func<cStoreDir, bool> fncWhich)
        {
            if (oTree == null)
                return new cUserDirCollection { err = (int)cEnums.eErrorCodes.NO_POST_DATA_FOUND };
            List<cUserDir> lsDirs = oStore.Dirs.Where(d => d.MachineId == oTree.umi && d.Id > oTree.ldi.GetValueOrDefault() && fncWhich(d))
                .OrderBy(d => d.Id).Take(Count(oTree.icn.GetValueOrDefault())).Select(ToUserDir).ToList();
            return new cUserDirCollection { err = (int)cEnums.eErrorCodes.SUCCESS, ldr = lsDirs };
        }

        /// <summary>
        /// A folder as the client reads it: its name and full path, its place in the tree, its path hash, its order among
        /// the machine's folders of the same name (os) and its state (all kept folders are active).
        /// </summary>
        static cUserDir ToUserDir(cStoreDir oDir)
        {
            return new cUserDir
            {
                did = oDir.Id, udi = oDir.Id, dna = oDir.Name, dno = oDir.Node, lvl = oDir.Level, phs = oDir.PathHash, sUserOSFilePath = oDir.Path,
                os = oStore.Dirs.Count(d => d.MachineId == oDir.MachineId && d.Id < oDir.Id && string.Equals(d.Name, oDir.Name, StringComparison.OrdinalIgnoreCase)),
                status = (int)cEnums.DirectoryStatus.ACTIVE
            };
        }

        static cFileDetail ToDetail(cStoreFile oFile)
        {
            return new cFileDetail
            {
                ufi = oFile.BaseFileId == 0 ? oFile.Id : oFile.BaseFileId, did = oFile.DirId, udi = oFile.DirId, fna = oFile.Name, fmd = oFile.Md5, fsz = oFile.Size,
                dna = oStore.Dirs.Where(d => d.Id == oFile.DirId).Select(d => d.Name).FirstOrDefault(),
                fpc = oFile.PathHash, fnc = oFile.NameHash, fhc = oFile.HashCode, smt = oFile.SmartType, dam = oFile.DeltaMd5, daz = oFile.DeltaSize,
                icd = oFile.IsCompleteDelta, dta = oFile.Added, dtm = oFile.Modified, st = 1,
                dcn = oStore.Files.Count(f => f.BaseFileId == oFile.Id && f.Committed && !f.Deleted)
            };
        }

        #endregion

        static void Send(HttpListenerResponse oResponse, int nStatus, byte[] arrBody)
        {
            oResponse.StatusCode = nStatus;
            oResponse.ContentLength64 = arrBody == null ? 0 : arrBody.Length;
            if (arrBody != null) oResponse.OutputStream.Write(arrBody, 0, arrBody.Length);
            oResponse.Close();
        }
    }
}
