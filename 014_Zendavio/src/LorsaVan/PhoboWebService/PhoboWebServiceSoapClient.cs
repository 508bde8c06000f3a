namespace Zendavio.LorsaVan.PhoboWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<PhoboWebServiceSoap>, PhoboWebServiceSoap {
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetPublicationFilesDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetPublicationFilesDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublicationFilesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetDesignDataPackageUrlDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetDesignDataPackageUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetDesignDataPackageUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginSelectOrderedPublicationsDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndSelectOrderedPublicationsDelegate;
        
        private System.Threading.SendOrPostCallback onSelectOrderedPublicationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCheckFileResumeDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCheckFileResumeDelegate;
        
        private System.Threading.SendOrPostCallback onCheckFileResumeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginStoreFileChunkDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndStoreFileChunkDelegate;
        
        private System.Threading.SendOrPostCallback onStoreFileChunkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginFinishFileUploadDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndFinishFileUploadDelegate;
        
        private System.Threading.SendOrPostCallback onFinishFileUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginMergeReleaseDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndMergeReleaseDelegate;
        
        private System.Threading.SendOrPostCallback onMergeReleaseCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginClearMergeReleaseResultDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndClearMergeReleaseResultDelegate;
        
        private System.Threading.SendOrPostCallback onClearMergeReleaseResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetMergeReleaseResultDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetMergeReleaseResultDelegate;
        
        private System.Threading.SendOrPostCallback onGetMergeReleaseResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginDumpPicturesDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndDumpPicturesDelegate;
        
        private System.Threading.SendOrPostCallback onDumpPicturesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginReintegrateBaseDataDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndReintegrateBaseDataDelegate;
        
        private System.Threading.SendOrPostCallback onReintegrateBaseDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetPublicationFiles2Delegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetPublicationFiles2Delegate;
        
        private System.Threading.SendOrPostCallback onGetPublicationFiles2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetPublicationDownloadUrlDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetPublicationDownloadUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetPublicationDownloadUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCommitPublicationDownloadDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCommitPublicationDownloadDelegate;
        
        private System.Threading.SendOrPostCallback onCommitPublicationDownloadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginClearWebCacheDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndClearWebCacheDelegate;
        
        private System.Threading.SendOrPostCallback onClearWebCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetStampPackageUrlDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetStampPackageUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetStampPackageUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCreateStampReplicationPackageDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCreateStampReplicationPackageDelegate;
        
        private System.Threading.SendOrPostCallback onCreateStampReplicationPackageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginMergeStampPackageDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndMergeStampPackageDelegate;
        
        private System.Threading.SendOrPostCallback onMergeStampPackageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetLastReplicationStampDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetLastReplicationStampDelegate;
        
        private System.Threading.SendOrPostCallback onGetLastReplicationStampCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginUpdateDesignVersionDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndUpdateDesignVersionDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateDesignVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetOrderInfoDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetOrderInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrderInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetCurrentPricesDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetCurrentPricesDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentPricesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetDesignDataPackageInfoDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetDesignDataPackageInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetDesignDataPackageInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCheckForUpdatedDesignsDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCheckForUpdatedDesignsDelegate;
        
        private System.Threading.SendOrPostCallback onCheckForUpdatedDesignsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCheckForUpdatesDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCheckForUpdatesDelegate;
        
        private System.Threading.SendOrPostCallback onCheckForUpdatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetCurrentReleaseDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetCurrentReleaseDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentReleaseCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetCurrentVersionDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetCurrentVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetLoginInfoDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetLoginInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetLoginInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginAllocatePublicationIDDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndAllocatePublicationIDDelegate;
        
        private System.Threading.SendOrPostCallback onAllocatePublicationIDCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCheckInstalledFontsDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCheckInstalledFontsDelegate;
        
        private System.Threading.SendOrPostCallback onCheckInstalledFontsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetRequiredFontsDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetRequiredFontsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRequiredFontsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetFontsURLDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetFontsURLDelegate;
        
        private System.Threading.SendOrPostCallback onGetFontsURLCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetFontsDownloadURLDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetFontsDownloadURLDelegate;
        
        private System.Threading.SendOrPostCallback onGetFontsDownloadURLCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginDeletePublishedBookDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndDeletePublishedBookDelegate;
        
        private System.Threading.SendOrPostCallback onDeletePublishedBookCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginPublishBookDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndPublishBookDelegate;
        
        private System.Threading.SendOrPostCallback onPublishBookCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginSavePublicationDataDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndSavePublicationDataDelegate;
        
        private System.Threading.SendOrPostCallback onSavePublicationDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginHideOtherPublicationsDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndHideOtherPublicationsDelegate;
        
        private System.Threading.SendOrPostCallback onHideOtherPublicationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginSavePublicationImageDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndSavePublicationImageDelegate;
        
        private System.Threading.SendOrPostCallback onSavePublicationImageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginSelectPublicationsStatesDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndSelectPublicationsStatesDelegate;
        
        private System.Threading.SendOrPostCallback onSelectPublicationsStatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginValidatePublicationDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndValidatePublicationDelegate;
        
        private System.Threading.SendOrPostCallback onValidatePublicationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginFinishPublicationUploadDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndFinishPublicationUploadDelegate;
        
        private System.Threading.SendOrPostCallback onFinishPublicationUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetSubjectTableDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetSubjectTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubjectTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetCountryTableDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetCountryTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetCountryTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetTransportTableDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetTransportTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetTransportTableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetVoucherInfoDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetVoucherInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetVoucherInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetPriceInfoDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetPriceInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetPriceInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginUpdateAddressDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndUpdateAddressDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAddressCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCreateBasketDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCreateBasketDelegate;
        
        private System.Threading.SendOrPostCallback onCreateBasketCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCalcBasketDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCalcBasketDelegate;
        
        private System.Threading.SendOrPostCallback onCalcBasketCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCreateBasket2Delegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCreateBasket2Delegate;
        
        private System.Threading.SendOrPostCallback onCreateBasket2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginCalcBasket2Delegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndCalcBasket2Delegate;
        
        private System.Threading.SendOrPostCallback onCalcBasket2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginOrderBasketDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndOrderBasketDelegate;
        
        private System.Threading.SendOrPostCallback onOrderBasketCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginGetFullPriceSetDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndGetFullPriceSetDelegate;
        
        private System.Threading.SendOrPostCallback onGetFullPriceSetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginReportExceptionDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndReportExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onReportExceptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate onBeginPingDelegate;
        
        private System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate onEndPingDelegate;
        
        private System.Threading.SendOrPostCallback onPingCompletedDelegate;
        
        public event System.EventHandler<GetPublicationFilesCompletedEventArgs> GetPublicationFilesCompleted;
        
        public event System.EventHandler<GetDesignDataPackageUrlCompletedEventArgs> GetDesignDataPackageUrlCompleted;
        
        public event System.EventHandler<SelectOrderedPublicationsCompletedEventArgs> SelectOrderedPublicationsCompleted;
        
        public event System.EventHandler<CheckFileResumeCompletedEventArgs> CheckFileResumeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StoreFileChunkCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> FinishFileUploadCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeReleaseCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearMergeReleaseResultCompleted;
        
        public event System.EventHandler<GetMergeReleaseResultCompletedEventArgs> GetMergeReleaseResultCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DumpPicturesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReintegrateBaseDataCompleted;
        
        public event System.EventHandler<GetPublicationFiles2CompletedEventArgs> GetPublicationFiles2Completed;
        
        public event System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> GetPublicationDownloadUrlCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CommitPublicationDownloadCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearWebCacheCompleted;
        
        public event System.EventHandler<GetStampPackageUrlCompletedEventArgs> GetStampPackageUrlCompleted;
        
        public event System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> CreateStampReplicationPackageCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeStampPackageCompleted;
        
        public event System.EventHandler<GetLastReplicationStampCompletedEventArgs> GetLastReplicationStampCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateDesignVersionCompleted;
        
        public event System.EventHandler<GetOrderInfoCompletedEventArgs> GetOrderInfoCompleted;
        
        public event System.EventHandler<GetCurrentPricesCompletedEventArgs> GetCurrentPricesCompleted;
        
        public event System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> GetDesignDataPackageInfoCompleted;
        
        public event System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> CheckForUpdatedDesignsCompleted;
        
        public event System.EventHandler<CheckForUpdatesCompletedEventArgs> CheckForUpdatesCompleted;
        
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
        
        public event System.EventHandler<CalcBasketCompletedEventArgs> CalcBasketCompleted;
        
        public event System.EventHandler<CreateBasket2CompletedEventArgs> CreateBasket2Completed;
        
        public event System.EventHandler<CalcBasket2CompletedEventArgs> CalcBasket2Completed;
        
        public event System.EventHandler<OrderBasketCompletedEventArgs> OrderBasketCompleted;
        
        public event System.EventHandler<GetFullPriceSetCompletedEventArgs> GetFullPriceSetCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReportExceptionCompleted;
        
        public event System.EventHandler<PingCompletedEventArgs> PingCompleted;
        
        public PhoboWebServiceSoapClient() {
        }
        
        public PhoboWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PhoboWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PhoboWebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PhoboWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
