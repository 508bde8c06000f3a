namespace Zendavio.LorsaVan.PhoboWebService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class FullPriceSetInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int prsIDField;
        
        private int crcIDField;
        
        private string crcShortNameField;
        
        private int prsIncVATField;
        
        private int prsActionField;
        
        private int prsTypeField;
        
        private decimal pswQuanityField;
        
        private decimal pswPriceField;
        
        private decimal pswPrice1Field;
        
        private int pswPriceMultField;
        
        private int pswBonusPointsField;
        
        private int pswAgentPointsField;
        
        private int pswMarkField;
        
        private bool is2Plus1FreeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int prsID {
            get {
                return this.prsIDField;
            }
            set {
                this.prsIDField = value;
                this.RaisePropertyChanged("prsID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int crcID {
            get {
                return this.crcIDField;
            }
            set {
                this.crcIDField = value;
                this.RaisePropertyChanged("crcID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string crcShortName {
            get {
                return this.crcShortNameField;
            }
            set {
                this.crcShortNameField = value;
                this.RaisePropertyChanged("crcShortName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int prsIncVAT {
            get {
                return this.prsIncVATField;
            }
            set {
                this.prsIncVATField = value;
                this.RaisePropertyChanged("prsIncVAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int prsAction {
            get {
                return this.prsActionField;
            }
            set {
                this.prsActionField = value;
                this.RaisePropertyChanged("prsAction");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int prsType {
            get {
                return this.prsTypeField;
            }
            set {
                this.prsTypeField = value;
                this.RaisePropertyChanged("prsType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal pswQuanity {
            get {
                return this.pswQuanityField;
            }
            set {
                this.pswQuanityField = value;
                this.RaisePropertyChanged("pswQuanity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal pswPrice {
            get {
                return this.pswPriceField;
            }
            set {
                this.pswPriceField = value;
                this.RaisePropertyChanged("pswPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal pswPrice1 {
            get {
                return this.pswPrice1Field;
            }
            set {
                this.pswPrice1Field = value;
                this.RaisePropertyChanged("pswPrice1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int pswPriceMult {
            get {
                return this.pswPriceMultField;
            }
            set {
                this.pswPriceMultField = value;
                this.RaisePropertyChanged("pswPriceMult");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int pswBonusPoints {
            get {
                return this.pswBonusPointsField;
            }
            set {
                this.pswBonusPointsField = value;
                this.RaisePropertyChanged("pswBonusPoints");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int pswAgentPoints {
            get {
                return this.pswAgentPointsField;
            }
            set {
                this.pswAgentPointsField = value;
                this.RaisePropertyChanged("pswAgentPoints");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int pswMark {
            get {
                return this.pswMarkField;
            }
            set {
                this.pswMarkField = value;
                this.RaisePropertyChanged("pswMark");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool Is2Plus1Free {
            get {
                return this.is2Plus1FreeField;
            }
            set {
                this.is2Plus1FreeField = value;
                this.RaisePropertyChanged("Is2Plus1Free");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class OrderBasketInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int resultField;
        
        private string ordReferenceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string OrdReference {
            get {
                return this.ordReferenceField;
            }
            set {
                this.ordReferenceField = value;
                this.RaisePropertyChanged("OrdReference");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class OrderVoucherCreatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int vorIDField;
        
        private int vouIDField;
        
        private string vouReferenceField;
        
        private bool isUsedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int vorID {
            get {
                return this.vorIDField;
            }
            set {
                this.vorIDField = value;
                this.RaisePropertyChanged("vorID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int vouID {
            get {
                return this.vouIDField;
            }
            set {
                this.vouIDField = value;
                this.RaisePropertyChanged("vouID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vouReference {
            get {
                return this.vouReferenceField;
            }
            set {
                this.vouReferenceField = value;
                this.RaisePropertyChanged("vouReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool isUsed {
            get {
                return this.isUsedField;
            }
            set {
                this.isUsedField = value;
                this.RaisePropertyChanged("isUsed");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class SurchargesetCreatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int sseIDField;
        
        private int sseOrderField;
        
        private int sseTypeField;
        
        private int sseSubTypeField;
        
        private string sseNameField;
        
        private System.Nullable<int> sseSurIDField;
        
        private int sseApplyField;
        
        private decimal sseEditValueField;
        
        private System.Nullable<decimal> sseSurchargeField;
        
        private System.Nullable<decimal> sseSurchargeAbsField;
        
        private decimal sseBasicPriceField;
        
        private decimal sseUnitPriceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int sseID {
            get {
                return this.sseIDField;
            }
            set {
                this.sseIDField = value;
                this.RaisePropertyChanged("sseID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int sseOrder {
            get {
                return this.sseOrderField;
            }
            set {
                this.sseOrderField = value;
                this.RaisePropertyChanged("sseOrder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int sseType {
            get {
                return this.sseTypeField;
            }
            set {
                this.sseTypeField = value;
                this.RaisePropertyChanged("sseType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int sseSubType {
            get {
                return this.sseSubTypeField;
            }
            set {
                this.sseSubTypeField = value;
                this.RaisePropertyChanged("sseSubType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sseName {
            get {
                return this.sseNameField;
            }
            set {
                this.sseNameField = value;
                this.RaisePropertyChanged("sseName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<int> sseSurID {
            get {
                return this.sseSurIDField;
            }
            set {
                this.sseSurIDField = value;
                this.RaisePropertyChanged("sseSurID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int sseApply {
            get {
                return this.sseApplyField;
            }
            set {
                this.sseApplyField = value;
                this.RaisePropertyChanged("sseApply");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal sseEditValue {
            get {
                return this.sseEditValueField;
            }
            set {
                this.sseEditValueField = value;
                this.RaisePropertyChanged("sseEditValue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<decimal> sseSurcharge {
            get {
                return this.sseSurchargeField;
            }
            set {
                this.sseSurchargeField = value;
                this.RaisePropertyChanged("sseSurcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<decimal> sseSurchargeAbs {
            get {
                return this.sseSurchargeAbsField;
            }
            set {
                this.sseSurchargeAbsField = value;
                this.RaisePropertyChanged("sseSurchargeAbs");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal sseBasicPrice {
            get {
                return this.sseBasicPriceField;
            }
            set {
                this.sseBasicPriceField = value;
                this.RaisePropertyChanged("sseBasicPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal sseUnitPrice {
            get {
                return this.sseUnitPriceField;
            }
            set {
                this.sseUnitPriceField = value;
                this.RaisePropertyChanged("sseUnitPrice");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class OrderLineCreatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int orlIDField;
        
        private int orlOrderField;
        
        private int proIDField;
        
        private System.Nullable<int> pvaIDField;
        
        private int orlProdKindField;
        
        private decimal orlVATRateField;
        
        private decimal orlBasicPriceField;
        
        private decimal orlBasicTotalField;
        
        private decimal orlSurchargeTotalField;
        
        private decimal orlDiscountTotalField;
        
        private decimal orlSubjectTotalField;
        
        private decimal orlVoucherTotalField;
        
        private decimal orlBonusTotalField;
        
        private decimal orlAgentTotalField;
        
        private decimal orlNetTotalField;
        
        private SurchargesetCreatedInfo[] surchagesetListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int orlID {
            get {
                return this.orlIDField;
            }
            set {
                this.orlIDField = value;
                this.RaisePropertyChanged("orlID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int orlOrder {
            get {
                return this.orlOrderField;
            }
            set {
                this.orlOrderField = value;
                this.RaisePropertyChanged("orlOrder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int proID {
            get {
                return this.proIDField;
            }
            set {
                this.proIDField = value;
                this.RaisePropertyChanged("proID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<int> pvaID {
            get {
                return this.pvaIDField;
            }
            set {
                this.pvaIDField = value;
                this.RaisePropertyChanged("pvaID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int orlProdKind {
            get {
                return this.orlProdKindField;
            }
            set {
                this.orlProdKindField = value;
                this.RaisePropertyChanged("orlProdKind");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal orlVATRate {
            get {
                return this.orlVATRateField;
            }
            set {
                this.orlVATRateField = value;
                this.RaisePropertyChanged("orlVATRate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal orlBasicPrice {
            get {
                return this.orlBasicPriceField;
            }
            set {
                this.orlBasicPriceField = value;
                this.RaisePropertyChanged("orlBasicPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal orlBasicTotal {
            get {
                return this.orlBasicTotalField;
            }
            set {
                this.orlBasicTotalField = value;
                this.RaisePropertyChanged("orlBasicTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal orlSurchargeTotal {
            get {
                return this.orlSurchargeTotalField;
            }
            set {
                this.orlSurchargeTotalField = value;
                this.RaisePropertyChanged("orlSurchargeTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal orlDiscountTotal {
            get {
                return this.orlDiscountTotalField;
            }
            set {
                this.orlDiscountTotalField = value;
                this.RaisePropertyChanged("orlDiscountTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal orlSubjectTotal {
            get {
                return this.orlSubjectTotalField;
            }
            set {
                this.orlSubjectTotalField = value;
                this.RaisePropertyChanged("orlSubjectTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal orlVoucherTotal {
            get {
                return this.orlVoucherTotalField;
            }
            set {
                this.orlVoucherTotalField = value;
                this.RaisePropertyChanged("orlVoucherTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal orlBonusTotal {
            get {
                return this.orlBonusTotalField;
            }
            set {
                this.orlBonusTotalField = value;
                this.RaisePropertyChanged("orlBonusTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal orlAgentTotal {
            get {
                return this.orlAgentTotalField;
            }
            set {
                this.orlAgentTotalField = value;
                this.RaisePropertyChanged("orlAgentTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal orlNetTotal {
            get {
                return this.orlNetTotalField;
            }
            set {
                this.orlNetTotalField = value;
                this.RaisePropertyChanged("orlNetTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=15)]
        public SurchargesetCreatedInfo[] surchagesetList {
            get {
                return this.surchagesetListField;
            }
            set {
                this.surchagesetListField = value;
                this.RaisePropertyChanged("surchagesetList");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vendor.example/Phobo")]
    public class OrderCreatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int ordIDField;
        
        private decimal ordBasicTotalField;
        
        private decimal ordSurchargeTotalField;
        
        private decimal ordDiscountTotalField;
        
        private decimal ordSubjectTotalField;
        
        private decimal ordVoucherTotalField;
        
        private decimal ordBonusTotalField;
        
        private decimal ordAgentTotalField;
        
        private decimal ordNetTotalField;
        
        private decimal ordVATBaseField;
        
        private decimal ordVATField;
        
        private decimal ordRoundingField;
        
        private decimal ordTotalIncVATField;
        
        private decimal ordTransportNetTotalField;
        
        private decimal ordProductBeforeVoucherTotalField;
        
        private decimal ordProductNetTotalField;
        
        private OrderLineCreatedInfo[] orderLineListField;
        
        private OrderLineCreatedInfo transportLineField;
        
        private OrderVoucherCreatedInfo[] orderVoucherListField;
        
        private int lErrorCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ordID {
            get {
                return this.ordIDField;
            }
            set {
                this.ordIDField = value;
                this.RaisePropertyChanged("ordID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal ordBasicTotal {
            get {
                return this.ordBasicTotalField;
            }
            set {
                this.ordBasicTotalField = value;
                this.RaisePropertyChanged("ordBasicTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal ordSurchargeTotal {
            get {
                return this.ordSurchargeTotalField;
            }
            set {
                this.ordSurchargeTotalField = value;
                this.RaisePropertyChanged("ordSurchargeTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal ordDiscountTotal {
            get {
                return this.ordDiscountTotalField;
            }
            set {
                this.ordDiscountTotalField = value;
                this.RaisePropertyChanged("ordDiscountTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal ordSubjectTotal {
            get {
                return this.ordSubjectTotalField;
            }
            set {
                this.ordSubjectTotalField = value;
                this.RaisePropertyChanged("ordSubjectTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal ordVoucherTotal {
            get {
                return this.ordVoucherTotalField;
            }
            set {
                this.ordVoucherTotalField = value;
                this.RaisePropertyChanged("ordVoucherTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal ordBonusTotal {
            get {
                return this.ordBonusTotalField;
            }
            set {
                this.ordBonusTotalField = value;
                this.RaisePropertyChanged("ordBonusTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal ordAgentTotal {
            get {
                return this.ordAgentTotalField;
            }
            set {
                this.ordAgentTotalField = value;
                this.RaisePropertyChanged("ordAgentTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal ordNetTotal {
            get {
                return this.ordNetTotalField;
            }
            set {
                this.ordNetTotalField = value;
                this.RaisePropertyChanged("ordNetTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal ordVATBase {
            get {
                return this.ordVATBaseField;
            }
            set {
                this.ordVATBaseField = value;
                this.RaisePropertyChanged("ordVATBase");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal ordVAT {
            get {
                return this.ordVATField;
            }
            set {
                this.ordVATField = value;
                this.RaisePropertyChanged("ordVAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal ordRounding {
            get {
                return this.ordRoundingField;
            }
            set {
                this.ordRoundingField = value;
                this.RaisePropertyChanged("ordRounding");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal ordTotalIncVAT {
            get {
                return this.ordTotalIncVATField;
            }
            set {
                this.ordTotalIncVATField = value;
                this.RaisePropertyChanged("ordTotalIncVAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal ordTransportNetTotal {
            get {
                return this.ordTransportNetTotalField;
            }
            set {
                this.ordTransportNetTotalField = value;
                this.RaisePropertyChanged("ordTransportNetTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal ordProductBeforeVoucherTotal {
            get {
                return this.ordProductBeforeVoucherTotalField;
            }
            set {
                this.ordProductBeforeVoucherTotalField = value;
                this.RaisePropertyChanged("ordProductBeforeVoucherTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal ordProductNetTotal {
            get {
                return this.ordProductNetTotalField;
            }
            set {
                this.ordProductNetTotalField = value;
                this.RaisePropertyChanged("ordProductNetTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=16)]
        public OrderLineCreatedInfo[] orderLineList {
            get {
                return this.orderLineListField;
            }
            set {
                this.orderLineListField = value;
                this.RaisePropertyChanged("orderLineList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public OrderLineCreatedInfo transportLine {
            get {
                return this.transportLineField;
            }
            set {
                this.transportLineField = value;
                this.RaisePropertyChanged("transportLine");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=18)]
        public OrderVoucherCreatedInfo[] orderVoucherList {
            get {
                return this.orderVoucherListField;
            }
            set {
                this.orderVoucherListField = value;
                this.RaisePropertyChanged("orderVoucherList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public int lErrorCode {
            get {
                return this.lErrorCodeField;
            }
            set {
                this.lErrorCodeField = value;
                this.RaisePropertyChanged("lErrorCode");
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
