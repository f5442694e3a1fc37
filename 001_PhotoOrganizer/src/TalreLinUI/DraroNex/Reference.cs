namespace TalreLinUI.DraroNex {
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="cUserDetails", Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class cUserDetails : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int _userIdField;
        
        private int _usermachineIdField;
        
        private int _appIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _titleField;
        
        private int _typeidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] _bFileContentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _fNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _fPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _MD5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _OSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _versionField;
        
        private long _fSizeField;
        
        private bool _isUploadedToAmazonField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;

		 [global::System.ComponentModel.Browsable(false)] 
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int _userId {
            get {
                return this._userIdField;
            }
            set {
                if ((this._userIdField.Equals(value) != true)) {
                    this._userIdField = value;
                    this.RaisePropertyChanged("_userId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int _usermachineId {
            get {
                return this._usermachineIdField;
            }
            set {
                if ((this._usermachineIdField.Equals(value) != true)) {
                    this._usermachineIdField = value;
                    this.RaisePropertyChanged("_usermachineId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int _appId {
            get {
                return this._appIdField;
            }
            set {
                if ((this._appIdField.Equals(value) != true)) {
                    this._appIdField = value;
                    this.RaisePropertyChanged("_appId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string _title {
            get {
                return this._titleField;
            }
            set {
                if ((object.ReferenceEquals(this._titleField, value) != true)) {
                    this._titleField = value;
                    this.RaisePropertyChanged("_title");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int _typeid {
            get {
                return this._typeidField;
            }
            set {
                if ((this._typeidField.Equals(value) != true)) {
                    this._typeidField = value;
                    this.RaisePropertyChanged("_typeid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public byte[] _bFileContent {
            get {
                return this._bFileContentField;
            }
            set {
                if ((object.ReferenceEquals(this._bFileContentField, value) != true)) {
                    this._bFileContentField = value;
                    this.RaisePropertyChanged("_bFileContent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string _fName {
            get {
                return this._fNameField;
            }
            set {
                if ((object.ReferenceEquals(this._fNameField, value) != true)) {
                    this._fNameField = value;
                    this.RaisePropertyChanged("_fName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string _fPath {
            get {
                return this._fPathField;
            }
            set {
                if ((object.ReferenceEquals(this._fPathField, value) != true)) {
                    this._fPathField = value;
                    this.RaisePropertyChanged("_fPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string _MD5 {
            get {
                return this._MD5Field;
            }
            set {
                if ((object.ReferenceEquals(this._MD5Field, value) != true)) {
                    this._MD5Field = value;
                    this.RaisePropertyChanged("_MD5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string _description {
            get {
                return this._descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this._descriptionField, value) != true)) {
                    this._descriptionField = value;
                    this.RaisePropertyChanged("_description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string _OS {
            get {
                return this._OSField;
            }
            set {
                if ((object.ReferenceEquals(this._OSField, value) != true)) {
                    this._OSField = value;
                    this.RaisePropertyChanged("_OS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string _version {
            get {
                return this._versionField;
            }
            set {
                if ((object.ReferenceEquals(this._versionField, value) != true)) {
                    this._versionField = value;
                    this.RaisePropertyChanged("_version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public long _fSize {
            get {
                return this._fSizeField;
            }
            set {
                if ((this._fSizeField.Equals(value) != true)) {
                    this._fSizeField = value;
                    this.RaisePropertyChanged("_fSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public bool _isUploadedToAmazon {
            get {
                return this._isUploadedToAmazonField;
            }
            set {
                if ((this._isUploadedToAmazonField.Equals(value) != true)) {
                    this._isUploadedToAmazonField = value;
                    this.RaisePropertyChanged("_isUploadedToAmazon");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, combined, expected);
                }
                        while ((object.ReferenceEquals(current, expected) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current;
                current = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler expected;
                do {
                    expected = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expected, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, combined, expected);
                }
                        while ((object.ReferenceEquals(current, expected) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="DraroNex.Service1Soap")]
    public interface Service1Soap {
        
        // The request and the response are wrapped in the GetUserDetails and GetUserDetailsResponse body elements.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUserDetails", ReplyAction="*")]
        TalreLinUI.DraroNex.GetUserDetailsResponse GetUserDetails(TalreLinUI.DraroNex.GetUserDetailsRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetUserDetailsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetUserDetails", Namespace="http://tempuri.org/", Order=0)]
        public TalreLinUI.DraroNex.GetUserDetailsRequestBody Body;

        public GetUserDetailsRequest() {
        }

        public GetUserDetailsRequest(TalreLinUI.DraroNex.GetUserDetailsRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetUserDetailsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public TalreLinUI.DraroNex.cUserDetails oUserDetails;

        public GetUserDetailsRequestBody() {
        }

        public GetUserDetailsRequestBody(TalreLinUI.DraroNex.cUserDetails oUserDetails) {
            this.oUserDetails = oUserDetails;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetUserDetailsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetUserDetailsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TalreLinUI.DraroNex.GetUserDetailsResponseBody Body;

        public GetUserDetailsResponse() {
        }

        public GetUserDetailsResponse(TalreLinUI.DraroNex.GetUserDetailsResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetUserDetailsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool GetUserDetailsResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string sErrors;

        public GetUserDetailsResponseBody() {
        }

        public GetUserDetailsResponseBody(bool GetUserDetailsResult, string sErrors) {
            this.GetUserDetailsResult = GetUserDetailsResult;
            this.sErrors = sErrors;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service1SoapClient : System.ServiceModel.ClientBase<TalreLinUI.DraroNex.Service1Soap>, TalreLinUI.DraroNex.Service1Soap {
        
        public Service1SoapClient() {
        }
        
        public Service1SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        TalreLinUI.DraroNex.GetUserDetailsResponse TalreLinUI.DraroNex.Service1Soap.GetUserDetails(TalreLinUI.DraroNex.GetUserDetailsRequest request) {
            return base.Channel.GetUserDetails(request);
        }
        
        public bool GetUserDetails(TalreLinUI.DraroNex.cUserDetails oUserDetails, out string sErrors) {
            TalreLinUI.DraroNex.GetUserDetailsRequest inValue = new TalreLinUI.DraroNex.GetUserDetailsRequest();
            inValue.Body = new TalreLinUI.DraroNex.GetUserDetailsRequestBody();
            inValue.Body.oUserDetails = oUserDetails;
            TalreLinUI.DraroNex.GetUserDetailsResponse retVal = ((TalreLinUI.DraroNex.Service1Soap)(this)).GetUserDetails(inValue);
            sErrors = retVal.Body.sErrors;
            return retVal.Body.GetUserDetailsResult;
        }
    }
}
