namespace Zendavio.Phobo.Rajce.Net {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://rajce.net/rpc/v1/")]
    public class ApiMedium : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ulong mediumIDField;
        
        private ulong albumIDField;
        
        private string nameField;
        
        private string descriptionField;
        
        private int mediumIndexField;
        
        private int fileSizeField;
        
        private System.Nullable<int> fileSizeOriginalField;
        
        private int widthField;
        
        private int heightField;
        
        private System.Nullable<int> sourceWidthField;
        
        private System.Nullable<int> sourceHeightField;
        
        private System.Nullable<System.DateTime> dateField;
        
        private string cameraModelField;
        
        private string cameraMakeField;
        
        private System.Nullable<int> isoField;
        
        private System.Nullable<decimal> focalLengthField;
        
        private System.Nullable<decimal> aperatureFNumberField;
        
        private System.Nullable<int> flashUsedField;
        
        private System.Nullable<int> exposureProgramField;
        
        private System.Nullable<int> orientationField;
        
        private System.Nullable<float> exposureTimeField;
        
        private System.Nullable<float> brightnessField;
        
        private System.Nullable<int> versionField;
        
        private GeoPoint gpsField;
        
        private System.Nullable<ulong> originalCodeField;
        
        private string fileFullNameField;
        
        private int rotateField;
        
        private MediumType typeField;
        
        private string urlField;
        
        private string thumbUrlField;
        
        private string imageUrlField;
        
        private ApiVideo videoField;
        
        /// <remarks/>
        public ulong MediumID {
            get {
                return this.mediumIDField;
            }
            set {
                this.mediumIDField = value;
                this.RaisePropertyChanged("MediumID");
            }
        }
        
        /// <remarks/>
        public ulong AlbumID {
            get {
                return this.albumIDField;
            }
            set {
                this.albumIDField = value;
                this.RaisePropertyChanged("AlbumID");
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        /// <remarks/>
        public int MediumIndex {
            get {
                return this.mediumIndexField;
            }
            set {
                this.mediumIndexField = value;
                this.RaisePropertyChanged("MediumIndex");
            }
        }
        
        /// <remarks/>
        public int FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
                this.RaisePropertyChanged("FileSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> FileSizeOriginal {
            get {
                return this.fileSizeOriginalField;
            }
            set {
                this.fileSizeOriginalField = value;
                this.RaisePropertyChanged("FileSizeOriginal");
            }
        }
        
        /// <remarks/>
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                this.RaisePropertyChanged("Width");
            }
        }
        
        /// <remarks/>
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
                this.RaisePropertyChanged("Height");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> SourceWidth {
            get {
                return this.sourceWidthField;
            }
            set {
                this.sourceWidthField = value;
                this.RaisePropertyChanged("SourceWidth");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> SourceHeight {
            get {
                return this.sourceHeightField;
            }
            set {
                this.sourceHeightField = value;
                this.RaisePropertyChanged("SourceHeight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
                this.RaisePropertyChanged("Date");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string CameraModel {
            get {
                return this.cameraModelField;
            }
            set {
                this.cameraModelField = value;
                this.RaisePropertyChanged("CameraModel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string CameraMake {
            get {
                return this.cameraMakeField;
            }
            set {
                this.cameraMakeField = value;
                this.RaisePropertyChanged("CameraMake");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> Iso {
            get {
                return this.isoField;
            }
            set {
                this.isoField = value;
                this.RaisePropertyChanged("Iso");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> FocalLength {
            get {
                return this.focalLengthField;
            }
            set {
                this.focalLengthField = value;
                this.RaisePropertyChanged("FocalLength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> AperatureFNumber {
            get {
                return this.aperatureFNumberField;
            }
            set {
                this.aperatureFNumberField = value;
                this.RaisePropertyChanged("AperatureFNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> FlashUsed {
            get {
                return this.flashUsedField;
            }
            set {
                this.flashUsedField = value;
                this.RaisePropertyChanged("FlashUsed");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> ExposureProgram {
            get {
                return this.exposureProgramField;
            }
            set {
                this.exposureProgramField = value;
                this.RaisePropertyChanged("ExposureProgram");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
                this.RaisePropertyChanged("Orientation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<float> ExposureTime {
            get {
                return this.exposureTimeField;
            }
            set {
                this.exposureTimeField = value;
                this.RaisePropertyChanged("ExposureTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<float> Brightness {
            get {
                return this.brightnessField;
            }
            set {
                this.brightnessField = value;
                this.RaisePropertyChanged("Brightness");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("Version");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public GeoPoint Gps {
            get {
                return this.gpsField;
            }
            set {
                this.gpsField = value;
                this.RaisePropertyChanged("Gps");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<ulong> OriginalCode {
            get {
                return this.originalCodeField;
            }
            set {
                this.originalCodeField = value;
                this.RaisePropertyChanged("OriginalCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string FileFullName {
            get {
                return this.fileFullNameField;
            }
            set {
                this.fileFullNameField = value;
                this.RaisePropertyChanged("FileFullName");
            }
        }
        
        /// <remarks/>
        public int Rotate {
            get {
                return this.rotateField;
            }
            set {
                this.rotateField = value;
                this.RaisePropertyChanged("Rotate");
            }
        }
        
        /// <remarks/>
        public MediumType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        /// <remarks/>
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
                this.RaisePropertyChanged("Url");
            }
        }
        
        /// <remarks/>
        public string ThumbUrl {
            get {
                return this.thumbUrlField;
            }
            set {
                this.thumbUrlField = value;
                this.RaisePropertyChanged("ThumbUrl");
            }
        }
        
        /// <remarks/>
        public string ImageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
                this.RaisePropertyChanged("ImageUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public ApiVideo Video {
            get {
                return this.videoField;
            }
            set {
                this.videoField = value;
                this.RaisePropertyChanged("Video");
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
