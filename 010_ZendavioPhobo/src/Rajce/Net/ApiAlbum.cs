using System.Xml.Serialization;

namespace Zendavio.Phobo.Rajce.Net {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://rajce.net/rpc/v1/")]
    public class ApiAlbum : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ulong albumIDField;
        
        private ulong userIDField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string localPathField;
        
        private ulong albumSizeField;
        
        private System.Nullable<System.DateTime> createDateField;
        
        private System.Nullable<System.DateTime> updateDateField;
        
        private System.Nullable<System.DateTime> viewDateField;
        
        private int viewCountField;
        
        private int mediumCountField;
        
        private bool hiddenField;
        
        private bool secureField;
        
        private bool uploadingField;
        
        private ulong thumbMediumIDField;
        
        private string thumbUrlField;
        
        private string imageUrlField;
        
        private EnableComments enableCommentsField;
        
        private ulong lastCommentIDField;
        
        private int commentCountField;
        
        private int mediaCommentCountField;
        
        private bool manualDateIntervalField;
        
        private System.Nullable<System.DateTime> startDateIntervalField;
        
        private System.Nullable<System.DateTime> endDateIntervalField;
        
        private string urlField;
        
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
        public ulong UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
                this.RaisePropertyChanged("UserID");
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
        public string LocalPath {
            get {
                return this.localPathField;
            }
            set {
                this.localPathField = value;
                this.RaisePropertyChanged("LocalPath");
            }
        }
        
        /// <remarks/>
        public ulong AlbumSize {
            get {
                return this.albumSizeField;
            }
            set {
                this.albumSizeField = value;
                this.RaisePropertyChanged("AlbumSize");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
                this.RaisePropertyChanged("CreateDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
                this.RaisePropertyChanged("UpdateDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ViewDate {
            get {
                return this.viewDateField;
            }
            set {
                this.viewDateField = value;
                this.RaisePropertyChanged("ViewDate");
            }
        }
        
        /// <remarks/>
        public int ViewCount {
            get {
                return this.viewCountField;
            }
            set {
                this.viewCountField = value;
                this.RaisePropertyChanged("ViewCount");
            }
        }
        
        /// <remarks/>
        public int MediumCount {
            get {
                return this.mediumCountField;
            }
            set {
                this.mediumCountField = value;
                this.RaisePropertyChanged("MediumCount");
            }
        }
        
        /// <remarks/>
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
                this.RaisePropertyChanged("Hidden");
            }
        }
        
        /// <remarks/>
        public bool Secure {
            get {
                return this.secureField;
            }
            set {
                this.secureField = value;
                this.RaisePropertyChanged("Secure");
            }
        }
        
        /// <remarks/>
        public bool Uploading {
            get {
                return this.uploadingField;
            }
            set {
                this.uploadingField = value;
                this.RaisePropertyChanged("Uploading");
            }
        }
        
        /// <remarks/>
        public ulong ThumbMediumID {
            get {
                return this.thumbMediumIDField;
            }
            set {
                this.thumbMediumIDField = value;
                this.RaisePropertyChanged("ThumbMediumID");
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
        public EnableComments EnableComments {
            get {
                return this.enableCommentsField;
            }
            set {
                this.enableCommentsField = value;
                this.RaisePropertyChanged("EnableComments");
            }
        }
        
        /// <remarks/>
        public ulong LastCommentID {
            get {
                return this.lastCommentIDField;
            }
            set {
                this.lastCommentIDField = value;
                this.RaisePropertyChanged("LastCommentID");
            }
        }
        
        /// <remarks/>
        public int CommentCount {
            get {
                return this.commentCountField;
            }
            set {
                this.commentCountField = value;
                this.RaisePropertyChanged("CommentCount");
            }
        }
        
        /// <remarks/>
        public int MediaCommentCount {
            get {
                return this.mediaCommentCountField;
            }
            set {
                this.mediaCommentCountField = value;
                this.RaisePropertyChanged("MediaCommentCount");
            }
        }
        
        /// <remarks/>
        public bool ManualDateInterval {
            get {
                return this.manualDateIntervalField;
            }
            set {
                this.manualDateIntervalField = value;
                this.RaisePropertyChanged("ManualDateInterval");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> StartDateInterval {
            get {
                return this.startDateIntervalField;
            }
            set {
                this.startDateIntervalField = value;
                this.RaisePropertyChanged("StartDateInterval");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> EndDateInterval {
            get {
                return this.endDateIntervalField;
            }
            set {
                this.endDateIntervalField = value;
                this.RaisePropertyChanged("EndDateInterval");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
