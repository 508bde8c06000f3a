namespace Zendavio.LorsaVan.PhoboWebService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/Phobo", ConfigurationName="PhoboWebService.PhoboWebServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface PhoboWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetPublicationFiles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetPublicationFiles(int aPubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetPublicationFiles", ReplyAction="*")]
        System.IAsyncResult BeginGetPublicationFiles(int aPubID, System.AsyncCallback callback, object asyncState);
        
        string[] EndGetPublicationFiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetDesignDataPackageUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDesignDataPackageUrl(int aDesignID, int aReleaseID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetDesignDataPackageUrl", ReplyAction="*")]
        System.IAsyncResult BeginGetDesignDataPackageUrl(int aDesignID, int aReleaseID, System.AsyncCallback callback, object asyncState);
        
        string EndGetDesignDataPackageUrl(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/SelectOrderedPublications", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int[] SelectOrderedPublications(int[] aPubIDs);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/SelectOrderedPublications", ReplyAction="*")]
        System.IAsyncResult BeginSelectOrderedPublications(int[] aPubIDs, System.AsyncCallback callback, object asyncState);
        
        int[] EndSelectOrderedPublications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CheckFileResume", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        long CheckFileResume(string aFileName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CheckFileResume", ReplyAction="*")]
        System.IAsyncResult BeginCheckFileResume(string aFileName, System.AsyncCallback callback, object asyncState);
        
        long EndCheckFileResume(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/StoreFileChunk", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StoreFileChunkResponse StoreFileChunk(StoreFileChunkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/StoreFileChunk", ReplyAction="*")]
        System.IAsyncResult BeginStoreFileChunk(StoreFileChunkRequest request, System.AsyncCallback callback, object asyncState);
        
        StoreFileChunkResponse EndStoreFileChunk(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/FinishFileUpload", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void FinishFileUpload(string aFileName, string aHash);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/FinishFileUpload", ReplyAction="*")]
        System.IAsyncResult BeginFinishFileUpload(string aFileName, string aHash, System.AsyncCallback callback, object asyncState);
        
        void EndFinishFileUpload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://vendor.example/Phobo/MergeRelease")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void MergeRelease(int aRelID);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://vendor.example/Phobo/MergeRelease")]
        System.IAsyncResult BeginMergeRelease(int aRelID, System.AsyncCallback callback, object asyncState);
        
        void EndMergeRelease(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/ClearMergeReleaseResult", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ClearMergeReleaseResult(int aRelID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/ClearMergeReleaseResult", ReplyAction="*")]
        System.IAsyncResult BeginClearMergeReleaseResult(int aRelID, System.AsyncCallback callback, object asyncState);
        
        void EndClearMergeReleaseResult(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetMergeReleaseResult", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        MergeReleaseResult GetMergeReleaseResult(out string aResult, int aRelID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetMergeReleaseResult", ReplyAction="*")]
        System.IAsyncResult BeginGetMergeReleaseResult(int aRelID, System.AsyncCallback callback, object asyncState);
        
        MergeReleaseResult EndGetMergeReleaseResult(out string aResult, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/DumpPictures", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DumpPictures();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/DumpPictures", ReplyAction="*")]
        System.IAsyncResult BeginDumpPictures(System.AsyncCallback callback, object asyncState);
        
        void EndDumpPictures(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/ReintegrateBaseData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ReintegrateBaseData(int aRelID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/ReintegrateBaseData", ReplyAction="*")]
        System.IAsyncResult BeginReintegrateBaseData(int aRelID, System.AsyncCallback callback, object asyncState);
        
        void EndReintegrateBaseData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetPublicationFiles2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DownloadFileInfo[] GetPublicationFiles2(int aPubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetPublicationFiles2", ReplyAction="*")]
        System.IAsyncResult BeginGetPublicationFiles2(int aPubID, System.AsyncCallback callback, object asyncState);
        
        DownloadFileInfo[] EndGetPublicationFiles2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetPublicationDownloadUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetPublicationDownloadUrl(int aPubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetPublicationDownloadUrl", ReplyAction="*")]
        System.IAsyncResult BeginGetPublicationDownloadUrl(int aPubID, System.AsyncCallback callback, object asyncState);
        
        string EndGetPublicationDownloadUrl(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CommitPublicationDownload", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void CommitPublicationDownload(int aPubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CommitPublicationDownload", ReplyAction="*")]
        System.IAsyncResult BeginCommitPublicationDownload(int aPubID, System.AsyncCallback callback, object asyncState);
        
        void EndCommitPublicationDownload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/ClearWebCache", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ClearWebCache();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/ClearWebCache", ReplyAction="*")]
        System.IAsyncResult BeginClearWebCache(System.AsyncCallback callback, object asyncState);
        
        void EndClearWebCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetStampPackageUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DownloadURLInfo GetStampPackageUrl();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetStampPackageUrl", ReplyAction="*")]
        System.IAsyncResult BeginGetStampPackageUrl(System.AsyncCallback callback, object asyncState);
        
        DownloadURLInfo EndGetStampPackageUrl(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CreateStampReplicationPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int CreateStampReplicationPackage(int aLastStamp);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CreateStampReplicationPackage", ReplyAction="*")]
        System.IAsyncResult BeginCreateStampReplicationPackage(int aLastStamp, System.AsyncCallback callback, object asyncState);
        
        int EndCreateStampReplicationPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/MergeStampPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void MergeStampPackage(int aStamp);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/MergeStampPackage", ReplyAction="*")]
        System.IAsyncResult BeginMergeStampPackage(int aStamp, System.AsyncCallback callback, object asyncState);
        
        void EndMergeStampPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetLastReplicationStamp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetLastReplicationStamp();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetLastReplicationStamp", ReplyAction="*")]
        System.IAsyncResult BeginGetLastReplicationStamp(System.AsyncCallback callback, object asyncState);
        
        int EndGetLastReplicationStamp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/UpdateDesignVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void UpdateDesignVersion(int aDegID, int aRelID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/UpdateDesignVersion", ReplyAction="*")]
        System.IAsyncResult BeginUpdateDesignVersion(int aDegID, int aRelID, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateDesignVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetOrderInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOrderInfoResponse GetOrderInfo(GetOrderInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetOrderInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetOrderInfo(GetOrderInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetOrderInfoResponse EndGetOrderInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetCurrentPrices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProductPrices.ProductPriceDataTable GetCurrentPrices();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetCurrentPrices", ReplyAction="*")]
        System.IAsyncResult BeginGetCurrentPrices(System.AsyncCallback callback, object asyncState);
        
        ProductPrices.ProductPriceDataTable EndGetCurrentPrices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetDesignDataPackageInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DownloadURLInfo GetDesignDataPackageInfo(int aDesignID, int aReleaseID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetDesignDataPackageInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetDesignDataPackageInfo(int aDesignID, int aReleaseID, System.AsyncCallback callback, object asyncState);
        
        DownloadURLInfo EndGetDesignDataPackageInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CheckForUpdatedDesigns", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DesignVersion[] CheckForUpdatedDesigns(int aNewestDesign);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CheckForUpdatedDesigns", ReplyAction="*")]
        System.IAsyncResult BeginCheckForUpdatedDesigns(int aNewestDesign, System.AsyncCallback callback, object asyncState);
        
        DesignVersion[] EndCheckForUpdatedDesigns(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CheckForUpdates", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckForUpdatesResult CheckForUpdates(string aPackages);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CheckForUpdates", ReplyAction="*")]
        System.IAsyncResult BeginCheckForUpdates(string aPackages, System.AsyncCallback callback, object asyncState);
        
        CheckForUpdatesResult EndCheckForUpdates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetCurrentRelease", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetCurrentRelease();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetCurrentRelease", ReplyAction="*")]
        System.IAsyncResult BeginGetCurrentRelease(System.AsyncCallback callback, object asyncState);
        
        int EndGetCurrentRelease(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetCurrentVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetCurrentVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetCurrentVersion", ReplyAction="*")]
        System.IAsyncResult BeginGetCurrentVersion(System.AsyncCallback callback, object asyncState);
        
        string EndGetCurrentVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetLoginInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLoginInfoResponse GetLoginInfo(GetLoginInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetLoginInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetLoginInfo(GetLoginInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetLoginInfoResponse EndGetLoginInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/AllocatePublicationID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int AllocatePublicationID();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/AllocatePublicationID", ReplyAction="*")]
        System.IAsyncResult BeginAllocatePublicationID(System.AsyncCallback callback, object asyncState);
        
        int EndAllocatePublicationID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CheckInstalledFonts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] CheckInstalledFonts(string[] aUserFontHashList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CheckInstalledFonts", ReplyAction="*")]
        System.IAsyncResult BeginCheckInstalledFonts(string[] aUserFontHashList, System.AsyncCallback callback, object asyncState);
        
        string[] EndCheckInstalledFonts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetRequiredFonts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequiredFontInfo[] GetRequiredFonts(int[] aDegIDs, string aCulture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetRequiredFonts", ReplyAction="*")]
        System.IAsyncResult BeginGetRequiredFonts(int[] aDegIDs, string aCulture, System.AsyncCallback callback, object asyncState);
        
        RequiredFontInfo[] EndGetRequiredFonts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetFontsURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequiredFontInfo[] GetFontsURL(RequiredFontInfo[] aFonts, string aCulture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetFontsURL", ReplyAction="*")]
        System.IAsyncResult BeginGetFontsURL(RequiredFontInfo[] aFonts, string aCulture, System.AsyncCallback callback, object asyncState);
        
        RequiredFontInfo[] EndGetFontsURL(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetFontsDownloadURL", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequiredFontDownloadInfo[] GetFontsDownloadURL(RequiredFontInfo[] aFonts, string aCulture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetFontsDownloadURL", ReplyAction="*")]
        System.IAsyncResult BeginGetFontsDownloadURL(RequiredFontInfo[] aFonts, string aCulture, System.AsyncCallback callback, object asyncState);
        
        RequiredFontDownloadInfo[] EndGetFontsDownloadURL(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/DeletePublishedBook", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeletePublishedBook(int aPubID, string aAuthorGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/DeletePublishedBook", ReplyAction="*")]
        System.IAsyncResult BeginDeletePublishedBook(int aPubID, string aAuthorGuid, System.AsyncCallback callback, object asyncState);
        
        void EndDeletePublishedBook(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/PublishBook", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool PublishBook(out string aPublicGuid, out string aAuthorGuid, int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/PublishBook", ReplyAction="*")]
        System.IAsyncResult BeginPublishBook(int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight, System.AsyncCallback callback, object asyncState);
        
        bool EndPublishBook(out string aPublicGuid, out string aAuthorGuid, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/SavePublicationData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SavePublicationDataResponse SavePublicationData(SavePublicationDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/SavePublicationData", ReplyAction="*")]
        System.IAsyncResult BeginSavePublicationData(SavePublicationDataRequest request, System.AsyncCallback callback, object asyncState);
        
        SavePublicationDataResponse EndSavePublicationData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/HideOtherPublications", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        HideOtherPublicationsResponse HideOtherPublications(HideOtherPublicationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/HideOtherPublications", ReplyAction="*")]
        System.IAsyncResult BeginHideOtherPublications(HideOtherPublicationsRequest request, System.AsyncCallback callback, object asyncState);
        
        HideOtherPublicationsResponse EndHideOtherPublications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/SavePublicationImage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SavePublicationImage(int aPubID, string aFileName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/SavePublicationImage", ReplyAction="*")]
        System.IAsyncResult BeginSavePublicationImage(int aPubID, string aFileName, System.AsyncCallback callback, object asyncState);
        
        void EndSavePublicationImage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/SelectPublicationsStates", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PublicationState[] SelectPublicationsStates(int[] aPubIDs);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/SelectPublicationsStates", ReplyAction="*")]
        System.IAsyncResult BeginSelectPublicationsStates(int[] aPubIDs, System.AsyncCallback callback, object asyncState);
        
        PublicationState[] EndSelectPublicationsStates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/ValidatePublication", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ValidatePublication(int aPubID, int aProID, int aPvaID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/ValidatePublication", ReplyAction="*")]
        System.IAsyncResult BeginValidatePublication(int aPubID, int aProID, int aPvaID, System.AsyncCallback callback, object asyncState);
        
        bool EndValidatePublication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/FinishPublicationUpload", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void FinishPublicationUpload(int aPubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/FinishPublicationUpload", ReplyAction="*")]
        System.IAsyncResult BeginFinishPublicationUpload(int aPubID, System.AsyncCallback callback, object asyncState);
        
        void EndFinishPublicationUpload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetSubjectTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Subjects.SubjectDataTable GetSubjectTable(int AsubID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetSubjectTable", ReplyAction="*")]
        System.IAsyncResult BeginGetSubjectTable(int AsubID, System.AsyncCallback callback, object asyncState);
        
        Subjects.SubjectDataTable EndGetSubjectTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetCountryTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Countries.CountryDataTable GetCountryTable();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetCountryTable", ReplyAction="*")]
        System.IAsyncResult BeginGetCountryTable(System.AsyncCallback callback, object asyncState);
        
        Countries.CountryDataTable EndGetCountryTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetTransportTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTransportTableResponse GetTransportTable(GetTransportTableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetTransportTable", ReplyAction="*")]
        System.IAsyncResult BeginGetTransportTable(GetTransportTableRequest request, System.AsyncCallback callback, object asyncState);
        
        GetTransportTableResponse EndGetTransportTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetVoucherInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetVoucherInfoResponse GetVoucherInfo(GetVoucherInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetVoucherInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetVoucherInfo(GetVoucherInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetVoucherInfoResponse EndGetVoucherInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetPriceInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PriceInfo GetPriceInfo(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetPriceInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetPriceInfo(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity, System.AsyncCallback callback, object asyncState);
        
        PriceInfo EndGetPriceInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/UpdateAddress", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddressUpdatedInfo UpdateAddress(AddressInfo aAddressInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/UpdateAddress", ReplyAction="*")]
        System.IAsyncResult BeginUpdateAddress(AddressInfo aAddressInfo, System.AsyncCallback callback, object asyncState);
        
        AddressUpdatedInfo EndUpdateAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CreateBasket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BasketCreatedInfo CreateBasket(BasketInfo aBasketInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CreateBasket", ReplyAction="*")]
        System.IAsyncResult BeginCreateBasket(BasketInfo aBasketInfo, System.AsyncCallback callback, object asyncState);
        
        BasketCreatedInfo EndCreateBasket(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CalcBasket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BasketCreatedInfo CalcBasket(BasketInfo aBasketInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CalcBasket", ReplyAction="*")]
        System.IAsyncResult BeginCalcBasket(BasketInfo aBasketInfo, System.AsyncCallback callback, object asyncState);
        
        BasketCreatedInfo EndCalcBasket(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CreateBasket2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OrderCreatedInfo CreateBasket2(BasketInfo2 aBasketInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CreateBasket2", ReplyAction="*")]
        System.IAsyncResult BeginCreateBasket2(BasketInfo2 aBasketInfo, System.AsyncCallback callback, object asyncState);
        
        OrderCreatedInfo EndCreateBasket2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/CalcBasket2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OrderCreatedInfo CalcBasket2(BasketInfo2 aBasketInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/CalcBasket2", ReplyAction="*")]
        System.IAsyncResult BeginCalcBasket2(BasketInfo2 aBasketInfo, System.AsyncCallback callback, object asyncState);
        
        OrderCreatedInfo EndCalcBasket2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/OrderBasket", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        OrderBasketInfo OrderBasket(int aOrdID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/OrderBasket", ReplyAction="*")]
        System.IAsyncResult BeginOrderBasket(int aOrdID, System.AsyncCallback callback, object asyncState);
        
        OrderBasketInfo EndOrderBasket(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/GetFullPriceSet", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FullPriceSetInfo[] GetFullPriceSet(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/GetFullPriceSet", ReplyAction="*")]
        System.IAsyncResult BeginGetFullPriceSet(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, System.AsyncCallback callback, object asyncState);
        
        FullPriceSetInfo[] EndGetFullPriceSet(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/ReportException", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ReportException(string aGUID, string aReport);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/ReportException", ReplyAction="*")]
        System.IAsyncResult BeginReportException(string aGUID, string aReport, System.AsyncCallback callback, object asyncState);
        
        void EndReportException(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Phobo/Ping", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int Ping();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/Phobo/Ping", ReplyAction="*")]
        System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState);
        
        int EndPing(System.IAsyncResult result);
    }
}
