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

}
