namespace QuareRel.RightBackupClient {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="cFileDetail", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    public partial class cFileDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string damField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> dazField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> dcnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int didField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> dtaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> dtmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> fhcField;
        
        private string fmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fnaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> fncField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> fpcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fshField;
        
        private System.Nullable<long> fszField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool icdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short smtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> stField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> udiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ufiField;
        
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
        public string dam {
            get {
                return this.damField;
            }
            set {
                if ((object.ReferenceEquals(this.damField, value) != true)) {
                    this.damField = value;
                    this.RaisePropertyChanged("dam");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> daz {
            get {
                return this.dazField;
            }
            set {
                if ((this.dazField.Equals(value) != true)) {
                    this.dazField = value;
                    this.RaisePropertyChanged("daz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> dcn {
            get {
                return this.dcnField;
            }
            set {
                if ((this.dcnField.Equals(value) != true)) {
                    this.dcnField = value;
                    this.RaisePropertyChanged("dcn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int did {
            get {
                return this.didField;
            }
            set {
                if ((this.didField.Equals(value) != true)) {
                    this.didField = value;
                    this.RaisePropertyChanged("did");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> dta {
            get {
                return this.dtaField;
            }
            set {
                if ((this.dtaField.Equals(value) != true)) {
                    this.dtaField = value;
                    this.RaisePropertyChanged("dta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> dtm {
            get {
                return this.dtmField;
            }
            set {
                if ((this.dtmField.Equals(value) != true)) {
                    this.dtmField = value;
                    this.RaisePropertyChanged("dtm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> fhc {
            get {
                return this.fhcField;
            }
            set {
                if ((this.fhcField.Equals(value) != true)) {
                    this.fhcField = value;
                    this.RaisePropertyChanged("fhc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string fmd {
            get {
                return this.fmdField;
            }
            set {
                if ((object.ReferenceEquals(this.fmdField, value) != true)) {
                    this.fmdField = value;
                    this.RaisePropertyChanged("fmd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string fna {
            get {
                return this.fnaField;
            }
            set {
                if ((object.ReferenceEquals(this.fnaField, value) != true)) {
                    this.fnaField = value;
                    this.RaisePropertyChanged("fna");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> fnc {
            get {
                return this.fncField;
            }
            set {
                if ((this.fncField.Equals(value) != true)) {
                    this.fncField = value;
                    this.RaisePropertyChanged("fnc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> fpc {
            get {
                return this.fpcField;
            }
            set {
                if ((this.fpcField.Equals(value) != true)) {
                    this.fpcField = value;
                    this.RaisePropertyChanged("fpc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string fsh {
            get {
                return this.fshField;
            }
            set {
                if ((object.ReferenceEquals(this.fshField, value) != true)) {
                    this.fshField = value;
                    this.RaisePropertyChanged("fsh");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public System.Nullable<long> fsz {
            get {
                return this.fszField;
            }
            set {
                if ((this.fszField.Equals(value) != true)) {
                    this.fszField = value;
                    this.RaisePropertyChanged("fsz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool icd {
            get {
                return this.icdField;
            }
            set {
                if ((this.icdField.Equals(value) != true)) {
                    this.icdField = value;
                    this.RaisePropertyChanged("icd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public short smt {
            get {
                return this.smtField;
            }
            set {
                if ((this.smtField.Equals(value) != true)) {
                    this.smtField = value;
                    this.RaisePropertyChanged("smt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<byte> st {
            get {
                return this.stField;
            }
            set {
                if ((this.stField.Equals(value) != true)) {
                    this.stField = value;
                    this.RaisePropertyChanged("st");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> udi {
            get {
                return this.udiField;
            }
            set {
                if ((this.udiField.Equals(value) != true)) {
                    this.udiField = value;
                    this.RaisePropertyChanged("udi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ufi {
            get {
                return this.ufiField;
            }
            set {
                if ((this.ufiField.Equals(value) != true)) {
                    this.ufiField = value;
                    this.RaisePropertyChanged("ufi");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="cFileCollection", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    public class cFileCollection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<cFileDetail> delField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int errField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<cUserDir> ldrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<cFileDetail> lsdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<cFileDetail> lsfField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> psmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> smtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> tliField;
        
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
        public System.Collections.Generic.List<cFileDetail> del {
            get {
                return this.delField;
            }
            set {
                if ((object.ReferenceEquals(this.delField, value) != true)) {
                    this.delField = value;
                    this.RaisePropertyChanged("del");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string din {
            get {
                return this.dinField;
            }
            set {
                if ((object.ReferenceEquals(this.dinField, value) != true)) {
                    this.dinField = value;
                    this.RaisePropertyChanged("din");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public System.Collections.Generic.List<cUserDir> ldr {
            get {
                return this.ldrField;
            }
            set {
                if ((object.ReferenceEquals(this.ldrField, value) != true)) {
                    this.ldrField = value;
                    this.RaisePropertyChanged("ldr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.Generic.List<cFileDetail> lsd {
            get {
                return this.lsdField;
            }
            set {
                if ((object.ReferenceEquals(this.lsdField, value) != true)) {
                    this.lsdField = value;
                    this.RaisePropertyChanged("lsd");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.Generic.List<cFileDetail> lsf {
            get {
                return this.lsfField;
            }
            set {
                if ((object.ReferenceEquals(this.lsfField, value) != true)) {
                    this.lsfField = value;
                    this.RaisePropertyChanged("lsf");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<short> psm {
            get {
                return this.psmField;
            }
            set {
                if ((this.psmField.Equals(value) != true)) {
                    this.psmField = value;
                    this.RaisePropertyChanged("psm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<short> smt {
            get {
                return this.smtField;
            }
            set {
                if ((this.smtField.Equals(value) != true)) {
                    this.smtField = value;
                    this.RaisePropertyChanged("smt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> tli {
            get {
                return this.tliField;
            }
            set {
                if ((this.tliField.Equals(value) != true)) {
                    this.tliField = value;
                    this.RaisePropertyChanged("tli");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="cUserDir", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    public partial class cUserDir : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> didField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dnaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dnoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> lvlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> phsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> udiField;
        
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
        public System.Nullable<int> did {
            get {
                return this.didField;
            }
            set {
                if ((this.didField.Equals(value) != true)) {
                    this.didField = value;
                    this.RaisePropertyChanged("did");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dna {
            get {
                return this.dnaField;
            }
            set {
                if ((object.ReferenceEquals(this.dnaField, value) != true)) {
                    this.dnaField = value;
                    this.RaisePropertyChanged("dna");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dno {
            get {
                return this.dnoField;
            }
            set {
                if ((object.ReferenceEquals(this.dnoField, value) != true)) {
                    this.dnoField = value;
                    this.RaisePropertyChanged("dno");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<short> lvl {
            get {
                return this.lvlField;
            }
            set {
                if ((this.lvlField.Equals(value) != true)) {
                    this.lvlField = value;
                    this.RaisePropertyChanged("lvl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> phs {
            get {
                return this.phsField;
            }
            set {
                if ((this.phsField.Equals(value) != true)) {
                    this.phsField = value;
                    this.RaisePropertyChanged("phs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> udi {
            get {
                return this.udiField;
            }
            set {
                if ((this.udiField.Equals(value) != true)) {
                    this.udiField = value;
                    this.RaisePropertyChanged("udi");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
