namespace Zendavio.Phobo.Serialization {
	using System.Xml.Serialization;
	

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class CentralConfig {
		
		public CentralConfigWebService WebService;
		
		public CentralConfigUpload Upload;
		
		public CentralConfigClientConfig ClientConfig;
		
		[System.Xml.Serialization.XmlElementAttribute("ProductDetailUrl")]
		public CentralConfigProductDetailUrl[] ProductDetailUrl;
		
		[System.Xml.Serialization.XmlElementAttribute("RegistrationUrl")]
		public CentralConfigRegistrationUrl[] RegistrationUrl;
		
		public string OrderUrl;
		
		public string RegistrationDetailsUrl;
		
		[System.Xml.Serialization.XmlElementAttribute("RecoveryPasswdUrl")]
		public CentralConfigRecoveryPasswdUrl[] RecoveryPasswdUrl;
		
		public string PaymentUrl;
		
		public string PaymuzoUrl;
		
		public string PaypalUrl;
		
		[System.Xml.Serialization.XmlElementAttribute("PublishedBooksUrl")]
		public CentralConfigPublishedBooksUrl[] PublishedBooksUrl;
		
		public string InstallType;
		
		[System.Xml.Serialization.XmlElementAttribute("DesignsUrl")]
		public CentralConfigDesignsUrl[] DesignsUrl;
		
		public string PriceListUrl;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigDesignsUrl {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigPublishedBooksUrl {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigWebService {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Url;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigUpload {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public UploadMethod Method;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string WebService;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Ftp;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigClientConfig {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DefaultLanguage;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigProductDetailUrl {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigRegistrationUrl {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class CentralConfigRecoveryPasswdUrl {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Culture;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	public enum UploadMethod {
		
		WebService,
		
		Ftp,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class LocalConfig {
		
		public LocalConfigDatabase Database;
		
		public LocalConfigIdentities Identities;
		
		public LocalConfigUserFolders UserFolders;
		
		public LocalConfigInstallation Installation;
		
		public LocalConfigWebConnection WebConnection;
		
		public LocalConfigWebCredentials WebCredentials;
		
		public LocalConfigDisplay Display;
		
		public LocalConfigDontShow DontShow;
		
		public LocalConfigEditor Editor;
		
		public LocalConfigImage Image;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Form", IsNullable=false)]
		public LocalConfigForms[] FormsConfig;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigDatabase {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ConnectionString;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DatabaseType;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DatabaseName;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool UseHash;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigIdentities {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public IdentitiesMode Mode;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Default;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	public enum IdentitiesMode {
		
		Default,
		
		Select,
		
		Windows,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigUserFolders {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Cache;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Data;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Logs;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigInstallation {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DefaultCulture;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigWebConnection {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int TrasferBlockSize;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TrasferBlockSizeSpecified;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigWebCredentials {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Email;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Password;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool StorePassword;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StorePasswordSpecified;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigDisplay {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ThumbQuality;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string AnimateWindows;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string UseColorProfiles;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigDontShow {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ImageCopyWarning;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ImageCopyWarningSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ImageCopyWarningRemovable;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ImageCopyWarningRemovableSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ShowPublishWizard;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ShowPublishWizardSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool PublicationChangeProduct;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PublicationChangeProductSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool PublicationChangeFormat;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PublicationChangeFormatSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool PublicationChangePageCount;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PublicationChangePageCountSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool PublicationChangeDesign;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PublicationChangeDesignSpecified;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigEditor {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Snapping_DefaultOn;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Snapping_DefaultOnSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Snapping_Sensitivity;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Snapping_SensitivitySpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Snapping_SensitivityAngle;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Snapping_SensitivityAngleSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Snapping_SelectionSpace;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool Snapping_SelectionSpaceSpecified;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigImage {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool AllwaysCopy;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AllwaysCopySpecified;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigForms {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name;
		
		[System.Xml.Serialization.XmlElementAttribute("Value")]
		public LocalConfigFormsValues[] Values;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class LocalConfigFormsValues {
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name;
		
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}
}
