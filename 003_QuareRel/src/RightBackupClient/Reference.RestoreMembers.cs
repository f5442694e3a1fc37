namespace QuareRel.RightBackupClient {
    
    // Members of the service contract that the restore manager reads and that the other Reference
    // pieces lack.
    public partial class cFileDetail {
        
        private string dnaField;
        
        /// <summary>Name of the directory the file was backed up from.</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string dna {
            get {
                return this.dnaField;
            }
            set {
                this.dnaField = value;
            }
        }
    }
    
    public partial class cUserDir {
        
        private System.Nullable<int> osField;
        
        private string sUserOSFilePathField;
        
        private System.Nullable<int> statusField;
        
        /// <summary>Order of the directory among directories of the same name (null: 0).</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> os {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }
        
        /// <summary>The directory's full path on the machine it was backed up from.</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sUserOSFilePath {
            get {
                return this.sUserOSFilePathField ?? string.Empty;
            }
            set {
                this.sUserOSFilePathField = value;
            }
        }
        
        /// <summary>A cEnums.DirectoryStatus value.</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
}
