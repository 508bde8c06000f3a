namespace Zendavio.Phobo.Rajce.Net {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://rajce.net/rpc/v1/")]
    public class ApiVideo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ulong mediumIDField;
        
        private string videoCodecField;
        
        private string videoCodecSrcField;
        
        private string colorSpaceField;
        
        private decimal durationField;
        
        private decimal durationSrcField;
        
        private decimal beginTimeField;
        
        private decimal endTimeField;
        
        private decimal thumbTimeField;
        
        private decimal framerateField;
        
        private string framerateSrcField;
        
        private int videoBitrateField;
        
        private int videoBitrateSrcField;
        
        private int audioChannelCountField;
        
        private string audioCodecField;
        
        private string audioCodecSrcField;
        
        private int audioSamplingRateField;
        
        private int audioSamplingRateSrcField;
        
        private int audioBitrateField;
        
        private int audioBitrateSrcField;
        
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
        public string VideoCodec {
            get {
                return this.videoCodecField;
            }
            set {
                this.videoCodecField = value;
                this.RaisePropertyChanged("VideoCodec");
            }
        }
        
        /// <remarks/>
        public string VideoCodecSrc {
            get {
                return this.videoCodecSrcField;
            }
            set {
                this.videoCodecSrcField = value;
                this.RaisePropertyChanged("VideoCodecSrc");
            }
        }
        
        /// <remarks/>
        public string ColorSpace {
            get {
                return this.colorSpaceField;
            }
            set {
                this.colorSpaceField = value;
                this.RaisePropertyChanged("ColorSpace");
            }
        }
        
        /// <remarks/>
        public decimal Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("Duration");
            }
        }
        
        /// <remarks/>
        public decimal DurationSrc {
            get {
                return this.durationSrcField;
            }
            set {
                this.durationSrcField = value;
                this.RaisePropertyChanged("DurationSrc");
            }
        }
        
        /// <remarks/>
        public decimal BeginTime {
            get {
                return this.beginTimeField;
            }
            set {
                this.beginTimeField = value;
                this.RaisePropertyChanged("BeginTime");
            }
        }
        
        /// <remarks/>
        public decimal EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
                this.RaisePropertyChanged("EndTime");
            }
        }
        
        /// <remarks/>
        public decimal ThumbTime {
            get {
                return this.thumbTimeField;
            }
            set {
                this.thumbTimeField = value;
                this.RaisePropertyChanged("ThumbTime");
            }
        }
        
        /// <remarks/>
        public decimal Framerate {
            get {
                return this.framerateField;
            }
            set {
                this.framerateField = value;
                this.RaisePropertyChanged("Framerate");
            }
        }
        
        /// <remarks/>
        public string FramerateSrc {
            get {
                return this.framerateSrcField;
            }
            set {
                this.framerateSrcField = value;
                this.RaisePropertyChanged("FramerateSrc");
            }
        }
        
        /// <remarks/>
        public int VideoBitrate {
            get {
                return this.videoBitrateField;
            }
            set {
                this.videoBitrateField = value;
                this.RaisePropertyChanged("VideoBitrate");
            }
        }
        
        /// <remarks/>
        public int VideoBitrateSrc {
            get {
                return this.videoBitrateSrcField;
            }
            set {
                this.videoBitrateSrcField = value;
                this.RaisePropertyChanged("VideoBitrateSrc");
            }
        }
        
        /// <remarks/>
        public int AudioChannelCount {
            get {
                return this.audioChannelCountField;
            }
            set {
                this.audioChannelCountField = value;
                this.RaisePropertyChanged("AudioChannelCount");
            }
        }
        
        /// <remarks/>
        public string AudioCodec {
            get {
                return this.audioCodecField;
            }
            set {
                this.audioCodecField = value;
                this.RaisePropertyChanged("AudioCodec");
            }
        }
        
        /// <remarks/>
        public string AudioCodecSrc {
            get {
                return this.audioCodecSrcField;
            }
            set {
                this.audioCodecSrcField = value;
                this.RaisePropertyChanged("AudioCodecSrc");
            }
        }
        
        /// <remarks/>
        public int AudioSamplingRate {
            get {
                return this.audioSamplingRateField;
            }
            set {
                this.audioSamplingRateField = value;
                this.RaisePropertyChanged("AudioSamplingRate");
            }
        }
        
        /// <remarks/>
        public int AudioSamplingRateSrc {
            get {
                return this.audioSamplingRateSrcField;
            }
            set {
                this.audioSamplingRateSrcField = value;
                this.RaisePropertyChanged("AudioSamplingRateSrc");
            }
        }
        
        /// <remarks/>
        public int AudioBitrate {
            get {
                return this.audioBitrateField;
            }
            set {
                this.audioBitrateField = value;
                this.RaisePropertyChanged("AudioBitrate");
            }
        }
        
        /// <remarks/>
        public int AudioBitrateSrc {
            get {
                return this.audioBitrateSrcField;
            }
            set {
                this.audioBitrateSrcField = value;
                this.RaisePropertyChanged("AudioBitrateSrc");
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
