namespace Zendavio.LorsaVan.PhoboWebService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseInfo", Namespace="http://bookservice.example/PhoboCore")]
    public partial class ReleaseInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal releaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal versionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Release {
            get {
                return this.releaseField;
            }
            set {
                if ((this.releaseField.Equals(value) != true)) {
                    this.releaseField = value;
                    this.RaisePropertyChanged("Release");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Version {
            get {
                return this.versionField;
            }
            set {
                if ((this.versionField.Equals(value) != true)) {
                    this.versionField = value;
                    this.RaisePropertyChanged("Version");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bookservice.example/", ConfigurationName="PhoboWebService.PhoboWebServiceSoap")]
    public interface PhoboWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetCurrentRelease", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseResponse GetCurrentRelease(Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetCurrentVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionResponse GetCurrentVersion(Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetLoginInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetLoginInfoResponse GetLoginInfo(Zendavio.LorsaVan.PhoboWebService.GetLoginInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/AllocatePublicationID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDResponse AllocatePublicationID(Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/CheckInstalledFonts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsResponse CheckInstalledFonts(Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetRequiredFonts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsResponse GetRequiredFonts(Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetFontsURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetFontsURLResponse GetFontsURL(Zendavio.LorsaVan.PhoboWebService.GetFontsURLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetFontsDownloadURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLResponse GetFontsDownloadURL(Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/DeletePublishedBook", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.DeletePublishedBookResponse DeletePublishedBook(Zendavio.LorsaVan.PhoboWebService.DeletePublishedBookRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/PublishBook", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.PublishBookResponse PublishBook(Zendavio.LorsaVan.PhoboWebService.PublishBookRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/SavePublicationData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.SavePublicationDataResponse SavePublicationData(Zendavio.LorsaVan.PhoboWebService.SavePublicationDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/HideOtherPublications", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.HideOtherPublicationsResponse HideOtherPublications(Zendavio.LorsaVan.PhoboWebService.HideOtherPublicationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/SavePublicationImage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.SavePublicationImageResponse SavePublicationImage(Zendavio.LorsaVan.PhoboWebService.SavePublicationImageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/SelectPublicationsStates", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesResponse SelectPublicationsStates(Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/ValidatePublication", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.ValidatePublicationResponse ValidatePublication(Zendavio.LorsaVan.PhoboWebService.ValidatePublicationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/FinishPublicationUpload", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.FinishPublicationUploadResponse FinishPublicationUpload(Zendavio.LorsaVan.PhoboWebService.FinishPublicationUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetSubjectTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetSubjectTableResponse GetSubjectTable(Zendavio.LorsaVan.PhoboWebService.GetSubjectTableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetCountryTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetCountryTableResponse GetCountryTable(Zendavio.LorsaVan.PhoboWebService.GetCountryTableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetTransportTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetTransportTableResponse GetTransportTable(Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetVoucherInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoResponse GetVoucherInfo(Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/GetPriceInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.GetPriceInfoResponse GetPriceInfo(Zendavio.LorsaVan.PhoboWebService.GetPriceInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/UpdateAddress", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.UpdateAddressResponse UpdateAddress(Zendavio.LorsaVan.PhoboWebService.UpdateAddressRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://bookservice.example/CreateBasket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        Zendavio.LorsaVan.PhoboWebService.CreateBasketResponse CreateBasket(Zendavio.LorsaVan.PhoboWebService.CreateBasketRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetCurrentReleaseRequestBody {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetCurrentReleaseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public decimal GetCurrentReleaseResult;
        
        public GetCurrentReleaseResponseBody() {
        }
        
        public GetCurrentReleaseResponseBody(decimal GetCurrentReleaseResult) {
            this.GetCurrentReleaseResult = GetCurrentReleaseResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetCurrentVersionRequestBody {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetCurrentVersionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public decimal GetCurrentVersionResult;
        
        public GetCurrentVersionResponseBody() {
        }
        
        public GetCurrentVersionResponseBody(decimal GetCurrentVersionResult) {
            this.GetCurrentVersionResult = GetCurrentVersionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetLoginInfoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public decimal phoboVersion;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string phoboPlatform;
        
        public GetLoginInfoRequestBody() {
        }
        
        public GetLoginInfoRequestBody(decimal phoboVersion, string phoboPlatform) {
            this.phoboVersion = phoboVersion;
            this.phoboPlatform = phoboPlatform;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetLoginInfoResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int GetLoginInfoResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Nullable<int> accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string login;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string pass;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string email;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public System.Nullable<int> siteID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string displayName;
        
        public GetLoginInfoResponseBody() {
        }
        
        public GetLoginInfoResponseBody(int GetLoginInfoResult, System.Nullable<int> accountID, string login, string pass, string email, System.Nullable<int> siteID, string displayName) {
            this.GetLoginInfoResult = GetLoginInfoResult;
            this.accountID = accountID;
            this.login = login;
            this.pass = pass;
            this.email = email;
            this.siteID = siteID;
            this.displayName = displayName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class AllocatePublicationIDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        public AllocatePublicationIDRequestBody() {
        }
        
        public AllocatePublicationIDRequestBody(int accountID) {
            this.accountID = accountID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class AllocatePublicationIDResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int AllocatePublicationIDResult;
        
        public AllocatePublicationIDResponseBody() {
        }
        
        public AllocatePublicationIDResponseBody(int AllocatePublicationIDResult) {
            this.AllocatePublicationIDResult = AllocatePublicationIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class CheckInstalledFontsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string[] Fonts;
        
        public CheckInstalledFontsRequestBody() {
        }
        
        public CheckInstalledFontsRequestBody(string[] Fonts) {
            this.Fonts = Fonts;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class CheckInstalledFontsResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string[] CheckInstalledFontsResult;
        
        public CheckInstalledFontsResponseBody() {
        }
        
        public CheckInstalledFontsResponseBody(string[] CheckInstalledFontsResult) {
            this.CheckInstalledFontsResult = CheckInstalledFontsResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetRequiredFontsRequestBody {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetRequiredFontsResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string[] GetRequiredFontsResult;
        
        public GetRequiredFontsResponseBody() {
        }
        
        public GetRequiredFontsResponseBody(string[] GetRequiredFontsResult) {
            this.GetRequiredFontsResult = GetRequiredFontsResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetFontsURLRequestBody {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetFontsURLResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetFontsURLResult;
        
        public GetFontsURLResponseBody() {
        }
        
        public GetFontsURLResponseBody(string GetFontsURLResult) {
            this.GetFontsURLResult = GetFontsURLResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetFontsDownloadURLRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string[] Fonts;
        
        public GetFontsDownloadURLRequestBody() {
        }
        
        public GetFontsDownloadURLRequestBody(string[] Fonts) {
            this.Fonts = Fonts;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class GetFontsDownloadURLResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetFontsDownloadURLResult;
        
        public GetFontsDownloadURLResponseBody() {
        }
        
        public GetFontsDownloadURLResponseBody(string GetFontsDownloadURLResult) {
            this.GetFontsDownloadURLResult = GetFontsDownloadURLResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class DeletePublishedBookRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        public DeletePublishedBookRequestBody() {
        }
        
        public DeletePublishedBookRequestBody(int accountID, int publicationID) {
            this.accountID = accountID;
            this.publicationID = publicationID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class PublishBookRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string pdfFile;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] proofData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public bool proofDataContinues;
        
        public PublishBookRequestBody() {
        }
        
        public PublishBookRequestBody(int accountID, int publicationID, string pdfFile, byte[] proofData, bool proofDataContinues) {
            this.accountID = accountID;
            this.publicationID = publicationID;
            this.pdfFile = pdfFile;
            this.proofData = proofData;
            this.proofDataContinues = proofDataContinues;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class SavePublicationDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public int state;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string coverImageName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public byte[] bookData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public bool bookDataContinues;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string author;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string name;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public int subjectID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public int countryID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public System.Nullable<double> price;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string Fonts;
        
        public SavePublicationDataRequestBody() {
        }
        
        public SavePublicationDataRequestBody(int accountID, int publicationID, int state, string coverImageName, byte[] bookData, bool bookDataContinues, string author, string name, int subjectID, int countryID, System.Nullable<double> price, string Fonts) {
            this.accountID = accountID;
            this.publicationID = publicationID;
            this.state = state;
            this.coverImageName = coverImageName;
            this.bookData = bookData;
            this.bookDataContinues = bookDataContinues;
            this.author = author;
            this.name = name;
            this.subjectID = subjectID;
            this.countryID = countryID;
            this.price = price;
            this.Fonts = Fonts;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class HideOtherPublicationsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public bool showPublication;
        
        public HideOtherPublicationsRequestBody() {
        }
        
        public HideOtherPublicationsRequestBody(int accountID, int publicationID, bool showPublication) {
            this.accountID = accountID;
            this.publicationID = publicationID;
            this.showPublication = showPublication;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class SavePublicationImageRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public int pageNo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] imageData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public bool imageDataContinues;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string hashString;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public int index;
        
        public SavePublicationImageRequestBody() {
        }
        
        public SavePublicationImageRequestBody(int accountID, int publicationID, int pageNo, byte[] imageData, bool imageDataContinues, string hashString, int index) {
            this.accountID = accountID;
            this.publicationID = publicationID;
            this.pageNo = pageNo;
            this.imageData = imageData;
            this.imageDataContinues = imageDataContinues;
            this.hashString = hashString;
            this.index = index;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class SelectPublicationsStatesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        public SelectPublicationsStatesRequestBody() {
        }
        
        public SelectPublicationsStatesRequestBody(int accountID) {
            this.accountID = accountID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class SelectPublicationsStatesResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string rawXml;
        
        public SelectPublicationsStatesResponseBody() {
        }
        
        public SelectPublicationsStatesResponseBody(string rawXml) {
            this.rawXml = rawXml;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class ValidatePublicationRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        public ValidatePublicationRequestBody() {
        }
        
        public ValidatePublicationRequestBody(int accountID, int publicationID) {
            this.accountID = accountID;
            this.publicationID = publicationID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class ValidatePublicationResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string rawXml;
        
        public ValidatePublicationResponseBody() {
        }
        
        public ValidatePublicationResponseBody(string rawXml) {
            this.rawXml = rawXml;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://bookservice.example/")]
    public partial class FinishPublicationUploadRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public int accountID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public int publicationID;
        
        public FinishPublicationUploadRequestBody() {
        }
        
        public FinishPublicationUploadRequestBody(int accountID, int publicationID) {
            this.accountID = accountID;
            this.publicationID = publicationID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrentRelease", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCurrentReleaseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseRequestBody Body;
        
        public GetCurrentReleaseRequest() {
        }
        
        public GetCurrentReleaseRequest(Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrentReleaseResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCurrentReleaseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseResponseBody Body;
        
        public GetCurrentReleaseResponse() {
        }
        
        public GetCurrentReleaseResponse(Zendavio.LorsaVan.PhoboWebService.GetCurrentReleaseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrentVersion", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCurrentVersionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionRequestBody Body;
        
        public GetCurrentVersionRequest() {
        }
        
        public GetCurrentVersionRequest(Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCurrentVersionResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCurrentVersionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionResponseBody Body;
        
        public GetCurrentVersionResponse() {
        }
        
        public GetCurrentVersionResponse(Zendavio.LorsaVan.PhoboWebService.GetCurrentVersionResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLoginInfo", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetLoginInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetLoginInfoRequestBody Body;
        
        public GetLoginInfoRequest() {
        }
        
        public GetLoginInfoRequest(Zendavio.LorsaVan.PhoboWebService.GetLoginInfoRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLoginInfoResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetLoginInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetLoginInfoResponseBody Body;
        
        public GetLoginInfoResponse() {
        }
        
        public GetLoginInfoResponse(Zendavio.LorsaVan.PhoboWebService.GetLoginInfoResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AllocatePublicationID", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class AllocatePublicationIDRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDRequestBody Body;
        
        public AllocatePublicationIDRequest() {
        }
        
        public AllocatePublicationIDRequest(Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AllocatePublicationIDResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class AllocatePublicationIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDResponseBody Body;
        
        public AllocatePublicationIDResponse() {
        }
        
        public AllocatePublicationIDResponse(Zendavio.LorsaVan.PhoboWebService.AllocatePublicationIDResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInstalledFonts", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class CheckInstalledFontsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsRequestBody Body;
        
        public CheckInstalledFontsRequest() {
        }
        
        public CheckInstalledFontsRequest(Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInstalledFontsResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class CheckInstalledFontsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsResponseBody Body;
        
        public CheckInstalledFontsResponse() {
        }
        
        public CheckInstalledFontsResponse(Zendavio.LorsaVan.PhoboWebService.CheckInstalledFontsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRequiredFonts", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetRequiredFontsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsRequestBody Body;
        
        public GetRequiredFontsRequest() {
        }
        
        public GetRequiredFontsRequest(Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRequiredFontsResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetRequiredFontsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsResponseBody Body;
        
        public GetRequiredFontsResponse() {
        }
        
        public GetRequiredFontsResponse(Zendavio.LorsaVan.PhoboWebService.GetRequiredFontsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFontsURL", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetFontsURLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetFontsURLRequestBody Body;
        
        public GetFontsURLRequest() {
        }
        
        public GetFontsURLRequest(Zendavio.LorsaVan.PhoboWebService.GetFontsURLRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFontsURLResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetFontsURLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetFontsURLResponseBody Body;
        
        public GetFontsURLResponse() {
        }
        
        public GetFontsURLResponse(Zendavio.LorsaVan.PhoboWebService.GetFontsURLResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFontsDownloadURL", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetFontsDownloadURLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLRequestBody Body;
        
        public GetFontsDownloadURLRequest() {
        }
        
        public GetFontsDownloadURLRequest(Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFontsDownloadURLResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetFontsDownloadURLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLResponseBody Body;
        
        public GetFontsDownloadURLResponse() {
        }
        
        public GetFontsDownloadURLResponse(Zendavio.LorsaVan.PhoboWebService.GetFontsDownloadURLResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletePublishedBook", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class DeletePublishedBookRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.DeletePublishedBookRequestBody Body;
        
        public DeletePublishedBookRequest() {
        }
        
        public DeletePublishedBookRequest(Zendavio.LorsaVan.PhoboWebService.DeletePublishedBookRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletePublishedBookResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class DeletePublishedBookResponse {
        
        public DeletePublishedBookResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PublishBook", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class PublishBookRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.PublishBookRequestBody Body;
        
        public PublishBookRequest() {
        }
        
        public PublishBookRequest(Zendavio.LorsaVan.PhoboWebService.PublishBookRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PublishBookResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class PublishBookResponse {
        
        public PublishBookResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePublicationData", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SavePublicationDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.SavePublicationDataRequestBody Body;
        
        public SavePublicationDataRequest() {
        }
        
        public SavePublicationDataRequest(Zendavio.LorsaVan.PhoboWebService.SavePublicationDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePublicationDataResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SavePublicationDataResponse {
        
        public SavePublicationDataResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HideOtherPublications", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class HideOtherPublicationsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.HideOtherPublicationsRequestBody Body;
        
        public HideOtherPublicationsRequest() {
        }
        
        public HideOtherPublicationsRequest(Zendavio.LorsaVan.PhoboWebService.HideOtherPublicationsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="HideOtherPublicationsResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class HideOtherPublicationsResponse {
        
        public HideOtherPublicationsResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePublicationImage", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SavePublicationImageRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.SavePublicationImageRequestBody Body;
        
        public SavePublicationImageRequest() {
        }
        
        public SavePublicationImageRequest(Zendavio.LorsaVan.PhoboWebService.SavePublicationImageRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePublicationImageResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SavePublicationImageResponse {
        
        public SavePublicationImageResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SelectPublicationsStates", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SelectPublicationsStatesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesRequestBody Body;
        
        public SelectPublicationsStatesRequest() {
        }
        
        public SelectPublicationsStatesRequest(Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SelectPublicationsStatesResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class SelectPublicationsStatesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesResponseBody Body;
        
        public SelectPublicationsStatesResponse() {
        }
        
        public SelectPublicationsStatesResponse(Zendavio.LorsaVan.PhoboWebService.SelectPublicationsStatesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidatePublication", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class ValidatePublicationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.ValidatePublicationRequestBody Body;
        
        public ValidatePublicationRequest() {
        }
        
        public ValidatePublicationRequest(Zendavio.LorsaVan.PhoboWebService.ValidatePublicationRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidatePublicationResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class ValidatePublicationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.ValidatePublicationResponseBody Body;
        
        public ValidatePublicationResponse() {
        }
        
        public ValidatePublicationResponse(Zendavio.LorsaVan.PhoboWebService.ValidatePublicationResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FinishPublicationUpload", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class FinishPublicationUploadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.FinishPublicationUploadRequestBody Body;
        
        public FinishPublicationUploadRequest() {
        }
        
        public FinishPublicationUploadRequest(Zendavio.LorsaVan.PhoboWebService.FinishPublicationUploadRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FinishPublicationUploadResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class FinishPublicationUploadResponse {
        
        public FinishPublicationUploadResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSubjectTable", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetSubjectTableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetSubjectTableRequestBody Body;
        
        public GetSubjectTableRequest() {
        }
        
        public GetSubjectTableRequest(Zendavio.LorsaVan.PhoboWebService.GetSubjectTableRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSubjectTableResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetSubjectTableResponse {
        
        public GetSubjectTableResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCountryTable", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCountryTableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetCountryTableRequestBody Body;
        
        public GetCountryTableRequest() {
        }
        
        public GetCountryTableRequest(Zendavio.LorsaVan.PhoboWebService.GetCountryTableRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCountryTableResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetCountryTableResponse {
        
        public GetCountryTableResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTransportTable", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetTransportTableRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bookservice.example/", Order=0)]
        public Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequestBody Body;
        
        public GetTransportTableRequest() {
        }
        
        public GetTransportTableRequest(Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTransportTableResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetTransportTableResponse {
        
        public GetTransportTableResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVoucherInfo", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetVoucherInfoRequest {
        
        public GetVoucherInfoRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVoucherInfoResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetVoucherInfoResponse {
        
        public GetVoucherInfoResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPriceInfo", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetPriceInfoRequest {
        
        public GetPriceInfoRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPriceInfoResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class GetPriceInfoResponse {
        
        public GetPriceInfoResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAddress", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class UpdateAddressRequest {
        
        public UpdateAddressRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAddressResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class UpdateAddressResponse {
        
        public UpdateAddressResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBasket", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class CreateBasketRequest {
        
        public CreateBasketRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.xml", "4.0.30319.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBasketResponse", WrapperNamespace="http://bookservice.example/", IsWrapped=true)]
    public partial class CreateBasketResponse {
        
        public CreateBasketResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface PhoboWebServiceSoapChannel : Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap {
        
        public event System.EventHandler<GetCurrentReleaseCompletedEventArgs> GetCurrentReleaseCompleted;
        
        public event System.EventHandler<GetCurrentVersionCompletedEventArgs> GetCurrentVersionCompleted;
        
        public event System.EventHandler<GetLoginInfoCompletedEventArgs> GetLoginInfoCompleted;
        
        public event System.EventHandler<AllocatePublicationIDCompletedEventArgs> AllocatePublicationIDCompleted;
        
        public event System.EventHandler<CheckInstalledFontsCompletedEventArgs> CheckInstalledFontsCompleted;
        
        public event System.EventHandler<GetRequiredFontsCompletedEventArgs> GetRequiredFontsCompleted;
        
        public event System.EventHandler<GetFontsURLCompletedEventArgs> GetFontsURLCompleted;
        
        public event System.EventHandler<GetFontsDownloadURLCompletedEventArgs> GetFontsDownloadURLCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeletePublishedBookCompleted;
        
        public event System.EventHandler<PublishBookCompletedEventArgs> PublishBookCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SavePublicationDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> HideOtherPublicationsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SavePublicationImageCompleted;
        
        public event System.EventHandler<SelectPublicationsStatesCompletedEventArgs> SelectPublicationsStatesCompleted;
        
        public event System.EventHandler<ValidatePublicationCompletedEventArgs> ValidatePublicationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> FinishPublicationUploadCompleted;
        
        public event System.EventHandler<GetSubjectTableCompletedEventArgs> GetSubjectTableCompleted;
        
        public event System.EventHandler<GetCountryTableCompletedEventArgs> GetCountryTableCompleted;
        
        public event System.EventHandler<GetTransportTableCompletedEventArgs> GetTransportTableCompleted;
        
        public event System.EventHandler<GetVoucherInfoCompletedEventArgs> GetVoucherInfoCompleted;
        
        public event System.EventHandler<GetPriceInfoCompletedEventArgs> GetPriceInfoCompleted;
        
        public event System.EventHandler<UpdateAddressCompletedEventArgs> UpdateAddressCompleted;
        
        public event System.EventHandler<CreateBasketCompletedEventArgs> CreateBasketCompleted;
    }
}
