namespace QuareRel.RightBackupClient {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RightBackupClient.IRightBackupServer")]
    public interface IRightBackupServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/RegisterUser", ReplyAction="http://tempuri.org/IRightBackupServer/RegisterUserResponse")]
        QuareRel.RightBackupClient.cList RegisterUser(QuareRel.RightBackupClient.cUserDetail UserDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/LoginUser", ReplyAction="http://tempuri.org/IRightBackupServer/LoginUserResponse")]
        QuareRel.RightBackupClient.cList LoginUser(QuareRel.RightBackupClient.cUserDetail UserDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/SetMachineInfo", ReplyAction="http://tempuri.org/IRightBackupServer/SetMachineInfoResponse")]
        QuareRel.RightBackupClient.cList SetMachineInfo(string userid, QuareRel.RightBackupClient.cUserDetail UserDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetAmazonCredentials", ReplyAction="http://tempuri.org/IRightBackupServer/GetAmazonCredentialsResponse")]
        QuareRel.RightBackupClient.cS3Crendentials GetAmazonCredentials();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserConfig", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserConfigResponse")]
        QuareRel.RightBackupClient.cList GetUserConfig(string userid, string planid, string getmachines);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserConfigOrderId", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserConfigOrderIdResponse")]
        QuareRel.RightBackupClient.cList GetUserConfigOrderId(string userid, string planid, string getmachines, string orderid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserConfig2", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserConfig2Response")]
        QuareRel.RightBackupClient.cList GetUserConfig2(string userid, string planid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/UpdateMachineInfo", ReplyAction="http://tempuri.org/IRightBackupServer/UpdateMachineInfoResponse")]
        QuareRel.RightBackupClient.cReturnValue UpdateMachineInfo(string usermachineid, QuareRel.RightBackupClient.cUserDetail UserDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/BeginFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/BeginFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue BeginFileBackup(string usermachineid, string userid, string bucketid, string storageid, QuareRel.RightBackupClient.cFileDetail FileDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/CommitFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/CommitFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue CommitFileBackup(string usermachineid, string userid, QuareRel.RightBackupClient.cSmartItem oCommitFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/BeginFileSetBackup", ReplyAction="http://tempuri.org/IRightBackupServer/BeginFileSetBackupResponse")]
        QuareRel.RightBackupClient.cRetValCollection BeginFileSetBackup(string usermachineid, string userid, string bucketid, string storageid, string totalsize, System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> FileCollection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/CommitFileSetBackup", ReplyAction="http://tempuri.org/IRightBackupServer/CommitFileSetBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue CommitFileSetBackup(string usermachineid, string userid, System.Collections.Generic.List<QuareRel.RightBackupClient.cSmartItem> CommitFiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/BeginDeltaFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/BeginDeltaFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue BeginDeltaFileBackup(string usermachineid, string userid, string bucketid, string storageid, QuareRel.RightBackupClient.cFileDetail FileDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/CommitDeltaFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/CommitDeltaFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue CommitDeltaFileBackup(string usermachineid, string userid, string userdeltafileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/BeginDeltaFileSetBackup", ReplyAction="http://tempuri.org/IRightBackupServer/BeginDeltaFileSetBackupResponse")]
        QuareRel.RightBackupClient.cRetValCollection BeginDeltaFileSetBackup(string usermachineid, string userid, string bucketid, string storageid, string totalsize, System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> FileCollection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/CommitDeltaFileSetBackup", ReplyAction="http://tempuri.org/IRightBackupServer/CommitDeltaFileSetBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue CommitDeltaFileSetBackup(string usermachineid, string userid, System.Collections.Generic.List<QuareRel.RightBackupClient.cSmartItem> CommitFiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/DeleteFilesById", ReplyAction="http://tempuri.org/IRightBackupServer/DeleteFilesByIdResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cReturnValue> DeleteFilesById(string usermachineid, System.Collections.Generic.List<int> DeletedFiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/DeleteFilesFromWeb", ReplyAction="http://tempuri.org/IRightBackupServer/DeleteFilesFromWebResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cReturnValue> DeleteFilesFromWeb(string usermachineid, string userid, System.Collections.Generic.List<int> DeletedFiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/DeleteFilesByPath", ReplyAction="http://tempuri.org/IRightBackupServer/DeleteFilesByPathResponse")]
        QuareRel.RightBackupClient.cReturnValue DeleteFilesByPath(string usermachineid, System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> DeletedFileCollection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/BeginWebFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/BeginWebFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue BeginWebFileBackup(string userid, string bucketid, string storageid, QuareRel.RightBackupClient.cFileDetail FileDetail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/CommitWebFileBackup", ReplyAction="http://tempuri.org/IRightBackupServer/CommitWebFileBackupResponse")]
        QuareRel.RightBackupClient.cReturnValue CommitWebFileBackup(string userid, string userwebfileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTree", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeResponse")]
        System.Data.DataSet GetDirTree(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeList", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeListResponse")]
        QuareRel.RightBackupClient.cUserDirCollection GetDirTreeList(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeById", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByIdResponse")]
        System.Data.DataSet GetDirTreeById(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByIdList", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByIdListResponse")]
        QuareRel.RightBackupClient.cUserDirCollection GetDirTreeByIdList(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByPathHash", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByPathHashResponse")]
        System.Data.DataSet GetDirTreeByPathHash(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByPathHashList", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByPathHashListResponse")]
        QuareRel.RightBackupClient.cUserDirCollection GetDirTreeByPathHashList(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByNode", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByNodeResponse")]
        System.Data.DataSet GetDirTreeByNode(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByNodeList", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByNodeListResponse")]
        QuareRel.RightBackupClient.cUserDirCollection GetDirTreeByNodeList(QuareRel.RightBackupClient.cDirTree dirtree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByLevelList", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByLevelListResponse")]
        QuareRel.RightBackupClient.cUserDirCollection GetDirTreeByLevelList(QuareRel.RightBackupClient.cDirTree oDirTree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetDirTreeByLevel", ReplyAction="http://tempuri.org/IRightBackupServer/GetDirTreeByLevelResponse")]
        System.Data.DataSet GetDirTreeByLevel(QuareRel.RightBackupClient.cDirTree oDirTree);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserFiles", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserFilesResponse")]
        System.Data.DataSet GetUserFiles(string usermachineid, string userdirectoryid, string LastFileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserFilesListByDir", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserFilesListByDirResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserFilesListByDir(string usermachineid, System.Collections.Generic.List<int> userdirectoryid, string LastFileId, string Count);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserSmartDirDetails", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserSmartDirDetailsResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserSmartDirDetails(string usermachineid, string LastUserDiretoryID, string Count, System.Collections.Generic.List<int> DirectoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserSmartFilesList", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserSmartFilesListResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserSmartFilesList(string usermachineid, string LastFileId, string sCount, QuareRel.RightBackupClient.cGetSMTInput DirectoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserFilesList", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserFilesListResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserFilesList(string usermachineid, string userdirectoryid, string LastFileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserFilesListWithLastId", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserFilesListWithLastIdResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserFilesListWithLastId(string usermachineid, string userdirectoryid, string LastFileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserFilesByStatus", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserFilesByStatusResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cFileDetail> GetUserFilesByStatus(string usermachineid, string userdirectoryid, string LastFileId, string sStatus, string sTopCount, string sToSearch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserWebFilesList", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserWebFilesListResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cFileDetail> GetUserWebFilesList(string userid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserDeltaFiles", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserDeltaFilesResponse")]
        System.Data.DataSet GetUserDeltaFiles(string usermachineid, string userfileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserDeltaFilesList", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserDeltaFilesListResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserDeltaFilesList(string usermachineid, string userfileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserDeltaFileSet", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserDeltaFileSetResponse")]
        System.Data.DataSet GetUserDeltaFileSet(string usermachineid, System.Collections.Generic.List<int> lsuserfileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserDeltaFileSetList", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserDeltaFileSetListResponse")]
        QuareRel.RightBackupClient.cFileCollection GetUserDeltaFileSetList(string usermachineid, System.Collections.Generic.List<int> lsuserfileid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserSmartTypeFiles", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserSmartTypeFilesResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> GetUserSmartTypeFiles(string usermachineid, string LastUserFileId, string sdate, QuareRel.RightBackupClient.cGetSMTInput lsSmartTypeInput);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserSmartDirFiles", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserSmartDirFilesResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> GetUserSmartDirFiles(string usermachineid, string LastUserFileID, string SmartTypes, string DirPathHash, string sdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserSmartBackupDetails", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserSmartBackupDetailsResponse")]
        QuareRel.RightBackupClient.cSmartBackupDetailCollection GetUserSmartBackupDetails(string usermachineid, string lastDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetFileSearchByName", ReplyAction="http://tempuri.org/IRightBackupServer/GetFileSearchByNameResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cFileCollection> GetFileSearchByName(QuareRel.RightBackupClient.cFileSearch oFileSearch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetUserMachines", ReplyAction="http://tempuri.org/IRightBackupServer/GetUserMachinesResponse")]
        System.Collections.Generic.List<QuareRel.RightBackupClient.cUserMachines> GetUserMachines(string userid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/IsWebFileDelta", ReplyAction="http://tempuri.org/IRightBackupServer/IsWebFileDeltaResponse")]
        QuareRel.RightBackupClient.cReturnValue IsWebFileDelta(string usermachineid, string sFileNameHash);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/SetRestoreLogs", ReplyAction="http://tempuri.org/IRightBackupServer/SetRestoreLogsResponse")]
        void SetRestoreLogs(string usermachineid, System.Collections.Generic.List<QuareRel.RightBackupClient.cRestoreFileLogs> userRestoreFiles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetEmailExistStatus", ReplyAction="http://tempuri.org/IRightBackupServer/GetEmailExistStatusResponse")]
        System.Collections.Generic.List<string> GetEmailExistStatus(System.Collections.Generic.List<string> userEmailList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/SendInvitation", ReplyAction="http://tempuri.org/IRightBackupServer/SendInvitationResponse")]
        QuareRel.RightBackupClient.cList SendInvitation(QuareRel.RightBackupClient.cInvite invite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/AddPromotion", ReplyAction="http://tempuri.org/IRightBackupServer/AddPromotionResponse")]
        QuareRel.RightBackupClient.cList AddPromotion(QuareRel.RightBackupClient.cPromotion promotion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetEnums", ReplyAction="http://tempuri.org/IRightBackupServer/GetEnumsResponse")]
        QuareRel.RightBackupClient.cEnums GetEnums();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRightBackupServer/GetCountryIdFromIP", ReplyAction="http://tempuri.org/IRightBackupServer/GetCountryIdFromIPResponse")]
        string GetCountryIdFromIP();
    }
}
