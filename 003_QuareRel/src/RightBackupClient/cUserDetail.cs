using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Collections.Generic;
using System.ServiceModel.Description;
using System.CodeDom.Compiler;
using System.Runtime.Serialization.Json;

namespace QuareRel.RightBackupClient
{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Runtime.Serialization.DataContractAttribute(Name="cUserDetail", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
	[System.SerializableAttribute()]
	public class cUserDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		
		[System.NonSerializedAttribute()]
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string axfProAccKeyField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> cntrCountryField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string dbnmeDBNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string emlEmailField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> esEnableStatsField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string hhHouseField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> invIDField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> lidLanguageField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Collections.Generic.List<cSmartItem> lsmSMARTField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> mbMachineBackupField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<long> mcaMaxCheckSizeField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string mcnMachinenameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<short> mctMachineCountField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<short> mirMachinesIncludedField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> mivMachineIDField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<short> mrMemberResellerField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> mvMachineRetentionField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string onFrequencyNameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ovForeverDeleteExclusionsInLocalBackupField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> pcProxyCommsField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string pfPasswordField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> pidPriceIDField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string pinfPricingInfoField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string pnPhoneField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<byte> ptpPaidTrialField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string pwdProductIdField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<short> rpiResellerPriceStructerField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<int> rvRetentionField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.Nullable<short> skmSMARTRecipientsField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string spMobileField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string stpnPausedTitleField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string uagUserAgentField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string usnUsernameField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string utmaField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string utmcField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string utmcoField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string utmmField;
		
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string utmsField;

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
		public string av {
			get {
				return this.axfProAccKeyField;
			}
			set {
				if ((object.ReferenceEquals(this.axfProAccKeyField, value) != true)) {
					this.axfProAccKeyField = value;
					this.RaisePropertyChanged("axfProAccKey");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> ctr {
			get {
				return this.cntrCountryField;
			}
			set {
				if ((this.cntrCountryField.Equals(value) != true)) {
					this.cntrCountryField = value;
					this.RaisePropertyChanged("cntrCountry");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string dnul {
			get {
				return this.dbnmeDBNameField;
			}
			set {
				if ((object.ReferenceEquals(this.dbnmeDBNameField, value) != true)) {
					this.dbnmeDBNameField = value;
					this.RaisePropertyChanged("dbnmeDBName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string eml {
			get {
				return this.emlEmailField;
			}
			set {
				if ((object.ReferenceEquals(this.emlEmailField, value) != true)) {
					this.emlEmailField = value;
					this.RaisePropertyChanged("emlEmail");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> es {
			get {
				return this.esEnableStatsField;
			}
			set {
				if ((this.esEnableStatsField.Equals(value) != true)) {
					this.esEnableStatsField = value;
					this.RaisePropertyChanged("esEnableStats");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string hh {
			get {
				return this.hhHouseField;
			}
			set {
				if ((object.ReferenceEquals(this.hhHouseField, value) != true)) {
					this.hhHouseField = value;
					this.RaisePropertyChanged("hhHouse");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> invid {
			get {
				return this.invIDField;
			}
			set {
				if ((this.invIDField.Equals(value) != true)) {
					this.invIDField = value;
					this.RaisePropertyChanged("invID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> lid {
			get {
				return this.lidLanguageField;
			}
			set {
				if ((this.lidLanguageField.Equals(value) != true)) {
					this.lidLanguageField = value;
					this.RaisePropertyChanged("lidLanguage");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Collections.Generic.List<cSmartItem> lsm {
			get {
				return this.lsmSMARTField;
			}
			set {
				if ((object.ReferenceEquals(this.lsmSMARTField, value) != true)) {
					this.lsmSMARTField = value;
					this.RaisePropertyChanged("lsmSMART");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> mb {
			get {
				return this.mbMachineBackupField;
			}
			set {
				if ((this.mbMachineBackupField.Equals(value) != true)) {
					this.mbMachineBackupField = value;
					this.RaisePropertyChanged("mbMachineBackup");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<long> mca {
			get {
				return this.mcaMaxCheckSizeField;
			}
			set {
				if ((this.mcaMaxCheckSizeField.Equals(value) != true)) {
					this.mcaMaxCheckSizeField = value;
					this.RaisePropertyChanged("mcaMaxCheckSize");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string mcn {
			get {
				return this.mcnMachinenameField;
			}
			set {
				if ((object.ReferenceEquals(this.mcnMachinenameField, value) != true)) {
					this.mcnMachinenameField = value;
					this.RaisePropertyChanged("mcnMachinename");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<short> mct {
			get {
				return this.mctMachineCountField;
			}
			set {
				if ((this.mctMachineCountField.Equals(value) != true)) {
					this.mctMachineCountField = value;
					this.RaisePropertyChanged("mctMachineCount");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<short> mir {
			get {
				return this.mirMachinesIncludedField;
			}
			set {
				if ((this.mirMachinesIncludedField.Equals(value) != true)) {
					this.mirMachinesIncludedField = value;
					this.RaisePropertyChanged("mirMachinesIncluded");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> miv {
			get {
				return this.mivMachineIDField;
			}
			set {
				if ((this.mivMachineIDField.Equals(value) != true)) {
					this.mivMachineIDField = value;
					this.RaisePropertyChanged("mivMachineID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<short> mr {
			get {
				return this.mrMemberResellerField;
			}
			set {
				if ((this.mrMemberResellerField.Equals(value) != true)) {
					this.mrMemberResellerField = value;
					this.RaisePropertyChanged("mrMemberReseller");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> mv {
			get {
				return this.mvMachineRetentionField;
			}
			set {
				if ((this.mvMachineRetentionField.Equals(value) != true)) {
					this.mvMachineRetentionField = value;
					this.RaisePropertyChanged("mvMachineRetention");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string on {
			get {
				return this.onFrequencyNameField;
			}
			set {
				if ((object.ReferenceEquals(this.onFrequencyNameField, value) != true)) {
					this.onFrequencyNameField = value;
					this.RaisePropertyChanged("onFrequencyName");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string ov {
			get {
				return this.ovForeverDeleteExclusionsInLocalBackupField;
			}
			set {
				if ((object.ReferenceEquals(this.ovForeverDeleteExclusionsInLocalBackupField, value) != true)) {
					this.ovForeverDeleteExclusionsInLocalBackupField = value;
					this.RaisePropertyChanged("ovForeverDeleteExclusionsInLocalBackup");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> pc {
			get {
				return this.pcProxyCommsField;
			}
			set {
				if ((this.pcProxyCommsField.Equals(value) != true)) {
					this.pcProxyCommsField = value;
					this.RaisePropertyChanged("pcProxyComms");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string pf {
			get {
				return this.pfPasswordField;
			}
			set {
				if ((object.ReferenceEquals(this.pfPasswordField, value) != true)) {
					this.pfPasswordField = value;
					this.RaisePropertyChanged("pfPassword");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> pid {
			get {
				return this.pidPriceIDField;
			}
			set {
				if ((this.pidPriceIDField.Equals(value) != true)) {
					this.pidPriceIDField = value;
					this.RaisePropertyChanged("pidPriceID");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string pinf {
			get {
				return this.pinfPricingInfoField;
			}
			set {
				if ((object.ReferenceEquals(this.pinfPricingInfoField, value) != true)) {
					this.pinfPricingInfoField = value;
					this.RaisePropertyChanged("pinfPricingInfo");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string pn {
			get {
				return this.pnPhoneField;
			}
			set {
				if ((object.ReferenceEquals(this.pnPhoneField, value) != true)) {
					this.pnPhoneField = value;
					this.RaisePropertyChanged("pnPhone");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<byte> ptp {
			get {
				return this.ptpPaidTrialField;
			}
			set {
				if ((this.ptpPaidTrialField.Equals(value) != true)) {
					this.ptpPaidTrialField = value;
					this.RaisePropertyChanged("ptpPaidTrial");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string pwd {
			get {
				return this.pwdProductIdField;
			}
			set {
				if ((object.ReferenceEquals(this.pwdProductIdField, value) != true)) {
					this.pwdProductIdField = value;
					this.RaisePropertyChanged("pwdProductId");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<short> rpi {
			get {
				return this.rpiResellerPriceStructerField;
			}
			set {
				if ((this.rpiResellerPriceStructerField.Equals(value) != true)) {
					this.rpiResellerPriceStructerField = value;
					this.RaisePropertyChanged("rpiResellerPriceStructer");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<int> rv {
			get {
				return this.rvRetentionField;
			}
			set {
				if ((this.rvRetentionField.Equals(value) != true)) {
					this.rvRetentionField = value;
					this.RaisePropertyChanged("rvRetention");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public System.Nullable<short> skm {
			get {
				return this.skmSMARTRecipientsField;
			}
			set {
				if ((this.skmSMARTRecipientsField.Equals(value) != true)) {
					this.skmSMARTRecipientsField = value;
					this.RaisePropertyChanged("skmSMARTRecipients");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string sp {
			get {
				return this.spMobileField;
			}
			set {
				if ((object.ReferenceEquals(this.spMobileField, value) != true)) {
					this.spMobileField = value;
					this.RaisePropertyChanged("spMobile");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string stpn {
			get {
				return this.stpnPausedTitleField;
			}
			set {
				if ((object.ReferenceEquals(this.stpnPausedTitleField, value) != true)) {
					this.stpnPausedTitleField = value;
					this.RaisePropertyChanged("stpnPausedTitle");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string uag {
			get {
				return this.uagUserAgentField;
			}
			set {
				if ((object.ReferenceEquals(this.uagUserAgentField, value) != true)) {
					this.uagUserAgentField = value;
					this.RaisePropertyChanged("uagUserAgent");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string usn {
			get {
				return this.usnUsernameField;
			}
			set {
				if ((object.ReferenceEquals(this.usnUsernameField, value) != true)) {
					this.usnUsernameField = value;
					this.RaisePropertyChanged("usnUsername");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string utma {
			get {
				return this.utmaField;
			}
			set {
				if ((object.ReferenceEquals(this.utmaField, value) != true)) {
					this.utmaField = value;
					this.RaisePropertyChanged("utmaField");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string utmc {
			get {
				return this.utmcField;
			}
			set {
				if ((object.ReferenceEquals(this.utmcField, value) != true)) {
					this.utmcField = value;
					this.RaisePropertyChanged("utmcField");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string utmco {
			get {
				return this.utmcoField;
			}
			set {
				if ((object.ReferenceEquals(this.utmcoField, value) != true)) {
					this.utmcoField = value;
					this.RaisePropertyChanged("utmcoField");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string utmm {
			get {
				return this.utmmField;
			}
			set {
				if ((object.ReferenceEquals(this.utmmField, value) != true)) {
					this.utmmField = value;
					this.RaisePropertyChanged("utmmField");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public string utms {
			get {
				return this.utmsField;
			}
			set {
				if ((object.ReferenceEquals(this.utmsField, value) != true)) {
					this.utmsField = value;
					this.RaisePropertyChanged("utmsField");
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
