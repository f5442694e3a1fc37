namespace QuareRel.RightBackupClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="cUserMachines", Namespace="rb")]
    public class cUserMachines : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ldtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> tfcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> tfzField;
        
        private int umiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string umnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> umtField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ldt {
            get {
                return this.ldtField;
            }
            set {
                if ((this.ldtField.Equals(value) != true)) {
                    this.ldtField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(1592888900 ^ 1592910316));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> tfc {
            get {
                return this.tfcField;
            }
            set {
                if ((this.tfcField.Equals(value) != true)) {
                    this.tfcField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-111267607 ^ -111255717));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> tfz {
            get {
                return this.tfzField;
            }
            set {
                if ((this.tfzField.Equals(value) != true)) {
                    this.tfzField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(533291657 ^ 533269813));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public int umi {
            get {
                return this.umiField;
            }
            set {
                if ((this.umiField.Equals(value) != true)) {
                    this.umiField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-656849174 ^ -328172587 ^ 883511547));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string umn {
            get {
                return this.umnField;
            }
            set {
                if ((object.ReferenceEquals(this.umnField, value) != true)) {
                    this.umnField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(160668280 >> 5 ^ 5042965));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<short> umt {
            get {
                return this.umtField;
            }
            set {
                if ((this.umtField.Equals(value) != true)) {
                    this.umtField = value;
                    this.RaisePropertyChanged(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(1751022173 - 431699918) ^ 1319316831));
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler a = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler b;
                do {
                    b = a;
                    System.ComponentModel.PropertyChangedEventHandler c = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, c, b);
                }
                    while ((object.ReferenceEquals(a, b) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler a = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler b;
                do {
                    b = a;
                    System.ComponentModel.PropertyChangedEventHandler c = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, c, b);
                }
                    while ((object.ReferenceEquals(a, b) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler a = this.propertyChangedField;
            if ((a != null)) {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace QuareRel.RightBackupClient {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RightBackupServerClient : System.ServiceModel.ClientBase<IRightBackupServer>, IRightBackupServer {

        public RightBackupServerClient() {
        }

        public RightBackupServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public RightBackupServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RightBackupServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RightBackupServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public cList RegisterUser(cUserDetail UserDetail) {
            return base.Channel.RegisterUser(UserDetail);
        }

        public cList LoginUser(cUserDetail UserDetail) {
            return base.Channel.LoginUser(UserDetail);
        }

        public cList SetMachineInfo(string userid, cUserDetail UserDetail) {
            return base.Channel.SetMachineInfo(userid, UserDetail);
        }

        public cS3Crendentials GetAmazonCredentials() {
            return base.Channel.GetAmazonCredentials();
        }

        public cList GetUserConfig(string userid, string planid, string getmachines) {
            return base.Channel.GetUserConfig(userid, planid, getmachines);
        }

        public cList GetUserConfigOrderId(string userid, string planid, string getmachines, string orderid) {
            return base.Channel.GetUserConfigOrderId(userid, planid, getmachines, orderid);
        }

        public cList GetUserConfig2(string userid, string planid) {
            return base.Channel.GetUserConfig2(userid, planid);
        }

        public cReturnValue UpdateMachineInfo(string usermachineid, cUserDetail UserDetail) {
            return base.Channel.UpdateMachineInfo(usermachineid, UserDetail);
        }

        public cReturnValue BeginFileBackup(string usermachineid, string userid, string bucketid, string storageid, cFileDetail FileDetail) {
            return base.Channel.BeginFileBackup(usermachineid, userid, bucketid, storageid, FileDetail);
        }

        public cReturnValue CommitFileBackup(string usermachineid, string userid, cSmartItem oCommitFile) {
            return base.Channel.CommitFileBackup(usermachineid, userid, oCommitFile);
        }

        public cRetValCollection BeginFileSetBackup(string usermachineid, string userid, string bucketid, string storageid, string totalsize, System.Collections.Generic.List<cFileCollection> FileCollection) {
            return base.Channel.BeginFileSetBackup(usermachineid, userid, bucketid, storageid, totalsize, FileCollection);
        }

        public cReturnValue CommitFileSetBackup(string usermachineid, string userid, System.Collections.Generic.List<cSmartItem> CommitFiles) {
            return base.Channel.CommitFileSetBackup(usermachineid, userid, CommitFiles);
        }

        public cReturnValue BeginDeltaFileBackup(string usermachineid, string userid, string bucketid, string storageid, cFileDetail FileDetail) {
            return base.Channel.BeginDeltaFileBackup(usermachineid, userid, bucketid, storageid, FileDetail);
        }

        public cReturnValue CommitDeltaFileBackup(string usermachineid, string userid, string userdeltafileid) {
            return base.Channel.CommitDeltaFileBackup(usermachineid, userid, userdeltafileid);
        }

        public cRetValCollection BeginDeltaFileSetBackup(string usermachineid, string userid, string bucketid, string storageid, string totalsize, System.Collections.Generic.List<cFileCollection> FileCollection) {
            return base.Channel.BeginDeltaFileSetBackup(usermachineid, userid, bucketid, storageid, totalsize, FileCollection);
        }

        public cReturnValue CommitDeltaFileSetBackup(string usermachineid, string userid, System.Collections.Generic.List<cSmartItem> CommitFiles) {
            return base.Channel.CommitDeltaFileSetBackup(usermachineid, userid, CommitFiles);
        }

        public System.Collections.Generic.List<cReturnValue> DeleteFilesById(string usermachineid, System.Collections.Generic.List<int> DeletedFiles) {
            return base.Channel.DeleteFilesById(usermachineid, DeletedFiles);
        }

        public System.Collections.Generic.List<cReturnValue> DeleteFilesFromWeb(string usermachineid, string userid, System.Collections.Generic.List<int> DeletedFiles) {
            return base.Channel.DeleteFilesFromWeb(usermachineid, userid, DeletedFiles);
        }

        public cReturnValue DeleteFilesByPath(string usermachineid, System.Collections.Generic.List<cFileCollection> DeletedFileCollection) {
            return base.Channel.DeleteFilesByPath(usermachineid, DeletedFileCollection);
        }

        public cReturnValue BeginWebFileBackup(string userid, string bucketid, string storageid, cFileDetail FileDetail) {
            return base.Channel.BeginWebFileBackup(userid, bucketid, storageid, FileDetail);
        }

        public cReturnValue CommitWebFileBackup(string userid, string userwebfileid) {
            return base.Channel.CommitWebFileBackup(userid, userwebfileid);
        }

        public System.Data.DataSet GetDirTree(cDirTree dirtree) {
            return base.Channel.GetDirTree(dirtree);
        }

        public cUserDirCollection GetDirTreeList(cDirTree dirtree) {
            return base.Channel.GetDirTreeList(dirtree);
        }

        public System.Data.DataSet GetDirTreeById(cDirTree dirtree) {
            return base.Channel.GetDirTreeById(dirtree);
        }

        public cUserDirCollection GetDirTreeByIdList(cDirTree dirtree) {
            return base.Channel.GetDirTreeByIdList(dirtree);
        }

        public System.Data.DataSet GetDirTreeByPathHash(cDirTree dirtree) {
            return base.Channel.GetDirTreeByPathHash(dirtree);
        }

        public cUserDirCollection GetDirTreeByPathHashList(cDirTree dirtree) {
            return base.Channel.GetDirTreeByPathHashList(dirtree);
        }

        public System.Data.DataSet GetDirTreeByNode(cDirTree dirtree) {
            return base.Channel.GetDirTreeByNode(dirtree);
        }

        public cUserDirCollection GetDirTreeByNodeList(cDirTree dirtree) {
            return base.Channel.GetDirTreeByNodeList(dirtree);
        }

        public cUserDirCollection GetDirTreeByLevelList(cDirTree oDirTree) {
            return base.Channel.GetDirTreeByLevelList(oDirTree);
        }

        public System.Data.DataSet GetDirTreeByLevel(cDirTree oDirTree) {
            return base.Channel.GetDirTreeByLevel(oDirTree);
        }

        public System.Data.DataSet GetUserFiles(string usermachineid, string userdirectoryid, string LastFileId) {
            return base.Channel.GetUserFiles(usermachineid, userdirectoryid, LastFileId);
        }

        public cFileCollection GetUserFilesListByDir(string usermachineid, System.Collections.Generic.List<int> userdirectoryid, string LastFileId, string Count) {
            return base.Channel.GetUserFilesListByDir(usermachineid, userdirectoryid, LastFileId, Count);
        }

        public cFileCollection GetUserSmartDirDetails(string usermachineid, string LastUserDiretoryID, string Count, System.Collections.Generic.List<int> DirectoryId) {
            return base.Channel.GetUserSmartDirDetails(usermachineid, LastUserDiretoryID, Count, DirectoryId);
        }

        public cFileCollection GetUserSmartFilesList(string usermachineid, string LastFileId, string sCount, cGetSMTInput DirectoryId) {
            return base.Channel.GetUserSmartFilesList(usermachineid, LastFileId, sCount, DirectoryId);
        }

        public cFileCollection GetUserFilesList(string usermachineid, string userdirectoryid, string LastFileId) {
            return base.Channel.GetUserFilesList(usermachineid, userdirectoryid, LastFileId);
        }

        public cFileCollection GetUserFilesListWithLastId(string usermachineid, string userdirectoryid, string LastFileId) {
            return base.Channel.GetUserFilesListWithLastId(usermachineid, userdirectoryid, LastFileId);
        }

        public System.Collections.Generic.List<cFileDetail> GetUserFilesByStatus(string usermachineid, string userdirectoryid, string LastFileId, string sStatus, string sTopCount, string sToSearch) {
            return base.Channel.GetUserFilesByStatus(usermachineid, userdirectoryid, LastFileId, sStatus, sTopCount, sToSearch);
        }

        public System.Collections.Generic.List<cFileDetail> GetUserWebFilesList(string userid) {
            return base.Channel.GetUserWebFilesList(userid);
        }

        public System.Data.DataSet GetUserDeltaFiles(string usermachineid, string userfileid) {
            return base.Channel.GetUserDeltaFiles(usermachineid, userfileid);
        }

        public cFileCollection GetUserDeltaFilesList(string usermachineid, string userfileid) {
            return base.Channel.GetUserDeltaFilesList(usermachineid, userfileid);
        }

        public System.Data.DataSet GetUserDeltaFileSet(string usermachineid, System.Collections.Generic.List<int> lsuserfileid) {
            return base.Channel.GetUserDeltaFileSet(usermachineid, lsuserfileid);
        }

        public cFileCollection GetUserDeltaFileSetList(string usermachineid, System.Collections.Generic.List<int> lsuserfileid) {
            return base.Channel.GetUserDeltaFileSetList(usermachineid, lsuserfileid);
        }

        public System.Collections.Generic.List<cFileCollection> GetUserSmartTypeFiles(string usermachineid, string LastUserFileId, string sdate, cGetSMTInput lsSmartTypeInput) {
            return base.Channel.GetUserSmartTypeFiles(usermachineid, LastUserFileId, sdate, lsSmartTypeInput);
        }

        public System.Collections.Generic.List<cFileCollection> GetUserSmartDirFiles(string usermachineid, string LastUserFileID, string SmartTypes, string DirPathHash, string sdate) {
            return base.Channel.GetUserSmartDirFiles(usermachineid, LastUserFileID, SmartTypes, DirPathHash, sdate);
        }

        public cSmartBackupDetailCollection GetUserSmartBackupDetails(string usermachineid, string lastDate) {
            return base.Channel.GetUserSmartBackupDetails(usermachineid, lastDate);
        }

        public System.Collections.Generic.List<cFileCollection> GetFileSearchByName(cFileSearch oFileSearch) {
            return base.Channel.GetFileSearchByName(oFileSearch);
        }

        public System.Collections.Generic.List<cUserMachines> GetUserMachines(string userid) {
            return base.Channel.GetUserMachines(userid);
        }

        public cReturnValue IsWebFileDelta(string usermachineid, string sFileNameHash) {
            return base.Channel.IsWebFileDelta(usermachineid, sFileNameHash);
        }

        public void SetRestoreLogs(string usermachineid, System.Collections.Generic.List<cRestoreFileLogs> userRestoreFiles) {
            base.Channel.SetRestoreLogs(usermachineid, userRestoreFiles);
        }

        public System.Collections.Generic.List<string> GetEmailExistStatus(System.Collections.Generic.List<string> userEmailList) {
            return base.Channel.GetEmailExistStatus(userEmailList);
        }

        public cList SendInvitation(cInvite invite) {
            return base.Channel.SendInvitation(invite);
        }

        public cList AddPromotion(cPromotion promotion) {
            return base.Channel.AddPromotion(promotion);
        }

        public cEnums GetEnums() {
            return base.Channel.GetEnums();
        }

        public string GetCountryIdFromIP() {
            return base.Channel.GetCountryIdFromIP();
        }
    }
}
