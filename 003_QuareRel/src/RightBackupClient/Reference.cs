namespace QuareRel.RightBackupClient {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="cSmartItem", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    [System.SerializableAttribute()]
    public class cSmartItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DICField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DSMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> DTZField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ICField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SMTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> TZField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> UFIField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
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
        public System.Nullable<int> dic {
            get {
                return this.DICField;
            }
            set {
                if ((this.DICField.Equals(value) != true)) {
                    this.DICField = value;
                    this.RaisePropertyChanged("dic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> dsm {
            get {
                return this.DSMField;
            }
            set {
                if ((this.DSMField.Equals(value) != true)) {
                    this.DSMField = value;
                    this.RaisePropertyChanged("dsm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> dtz {
            get {
                return this.DTZField;
            }
            set {
                if ((this.DTZField.Equals(value) != true)) {
                    this.DTZField = value;
                    this.RaisePropertyChanged("dtz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ic {
            get {
                return this.ICField;
            }
            set {
                if ((this.ICField.Equals(value) != true)) {
                    this.ICField = value;
                    this.RaisePropertyChanged("ic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> smt {
            get {
                return this.SMTField;
            }
            set {
                if ((this.SMTField.Equals(value) != true)) {
                    this.SMTField = value;
                    this.RaisePropertyChanged("smt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> tz {
            get {
                return this.TZField;
            }
            set {
                if ((this.TZField.Equals(value) != true)) {
                    this.TZField = value;
                    this.RaisePropertyChanged("tz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ufi {
            get {
                return this.UFIField;
            }
            set {
                if ((this.UFIField.Equals(value) != true)) {
                    this.UFIField = value;
                    this.RaisePropertyChanged("ufi");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="cList", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService", ItemName="cKeyVal")]
    public class cList : System.Collections.Generic.List<QuareRel.RightBackupClient.cKeyVal> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="cKeyVal", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cInvitee))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cInvite))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cPromotion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cInvitee>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cFileSearch))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cSmartBackupDetail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cRestoreFileLogs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cRestoreFileLogs>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eSmartOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eSettingKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eServerFunc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cUserMachines>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<int>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cUserMachines))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eRBProductId))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eLanguages))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eMachineType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.ePromotionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.ePlanType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cEnums.eMethods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cS3Crendentials))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cUserDetail>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cFileDetail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cReturnValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cSmartItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cSmartItem>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cUserDetail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cFileCollection>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cUserDirCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cDirTree))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cGetSMTInput))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cSmartBackupDetail>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cSmartBackupDetailCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cReturnValue>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cFileDetail>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cFileCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.List<cUserDir>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cRetValCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(cUserDir))]
    [System.SerializableAttribute()]
    public class cKeyVal : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object VField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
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
        public string K {
            get {
                return this.KField;
            }
            set {
                if ((object.ReferenceEquals(this.KField, value) != true)) {
                    this.KField = value;
                    this.RaisePropertyChanged("K");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object V {
            get {
                return this.VField;
            }
            set {
                if ((object.ReferenceEquals(this.VField, value) != true)) {
                    this.VField = value;
                    this.RaisePropertyChanged("V");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="cS3Crendentials", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    [System.SerializableAttribute()]
    public class cS3Crendentials : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string bknField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int errField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> expField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sckField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tokField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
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
        public string ack {
            get {
                return this.ackField;
            }
            set {
                if ((object.ReferenceEquals(this.ackField, value) != true)) {
                    this.ackField = value;
                    this.RaisePropertyChanged("ack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bkn {
            get {
                return this.bknField;
            }
            set {
                if ((object.ReferenceEquals(this.bknField, value) != true)) {
                    this.bknField = value;
                    this.RaisePropertyChanged("bkn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int err {
            get {
                return this.errField;
            }
            set {
                if ((this.errField.Equals(value) != true)) {
                    this.errField = value;
                    this.RaisePropertyChanged("err");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> exd {
            get {
                return this.expField;
            }
            set {
                if ((this.expField.Equals(value) != true)) {
                    this.expField = value;
                    this.RaisePropertyChanged("exd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sck {
            get {
                return this.sckField;
            }
            set {
                if ((object.ReferenceEquals(this.sckField, value) != true)) {
                    this.sckField = value;
                    this.RaisePropertyChanged("sck");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tok {
            get {
                return this.tokField;
            }
            set {
                if ((object.ReferenceEquals(this.tokField, value) != true)) {
                    this.tokField = value;
                    this.RaisePropertyChanged("tok");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="cReturnValue", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    [System.SerializableAttribute()]
    public class cReturnValue : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> crcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int errField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int rtvField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string srtField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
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
        public System.Nullable<long> crc {
            get {
                return this.crcField;
            }
            set {
                if ((this.crcField.Equals(value) != true)) {
                    this.crcField = value;
                    this.RaisePropertyChanged("crc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int err {
            get {
                return this.errField;
            }
            set {
                if ((this.errField.Equals(value) != true)) {
                    this.errField = value;
                    this.RaisePropertyChanged("err");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int rtv {
            get {
                return this.rtvField;
            }
            set {
                if ((this.rtvField.Equals(value) != true)) {
                    this.rtvField = value;
                    this.RaisePropertyChanged("rtv");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string srt {
            get {
                return this.srtField;
            }
            set {
                if ((object.ReferenceEquals(this.srtField, value) != true)) {
                    this.srtField = value;
                    this.RaisePropertyChanged("srt");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do
                {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler updated = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, updated, expected);
                }
                while ((current != expected));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
