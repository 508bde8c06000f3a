namespace Zendavio.LorsaVan.PhoboWebService {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://vendor.example/Phobo")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    public class BasketInfo2 : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int subIDField;
        
        private int domIDField;
        
        private int ofiIDField;
        
        private int crcIDField;
        
        private System.Nullable<System.DateTime> ordRealizationDateField;
        
        private int proIDField;
        
        private System.Nullable<int> pubIDField;
        
        private System.Nullable<int> pvaIDField;
        
        private int orlQuantityField;
        
        private int[] vouchersField;
        
        private System.Nullable<int> traIDField;
        
        private string ordNoteField;
        
        private System.Nullable<int> ordPaymentKindField;
        
        private System.Nullable<int> ordApplyAgentPointsField;
        
        private System.Nullable<int> ordApplyBonusPointsField;
        
        private int suhIDField;
        
        private bool sameInvAddressField;
        
        private System.Nullable<int> suhinvIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int subID {
            get {
                return this.subIDField;
            }
            set {
                this.subIDField = value;
                RaisePropertyChanged("subID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int domID {
            get {
                return this.domIDField;
            }
            set {
                this.domIDField = value;
                RaisePropertyChanged("domID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ofiID {
            get {
                return this.ofiIDField;
            }
            set {
                this.ofiIDField = value;
                RaisePropertyChanged("ofiID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int crcID {
            get {
                return this.crcIDField;
            }
            set {
                this.crcIDField = value;
                RaisePropertyChanged("crcID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> ordRealizationDate {
            get {
                return this.ordRealizationDateField;
            }
            set {
                this.ordRealizationDateField = value;
                RaisePropertyChanged("ordRealizationDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int proID {
            get {
                return this.proIDField;
            }
            set {
                this.proIDField = value;
                RaisePropertyChanged("proID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<int> pubID {
            get {
                return this.pubIDField;
            }
            set {
                this.pubIDField = value;
                RaisePropertyChanged("pubID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<int> pvaID {
            get {
                return this.pvaIDField;
            }
            set {
                this.pvaIDField = value;
                RaisePropertyChanged("pvaID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int orlQuantity {
            get {
                return this.orlQuantityField;
            }
            set {
                this.orlQuantityField = value;
                RaisePropertyChanged("orlQuantity");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        public int[] vouchers {
            get {
                return this.vouchersField;
            }
            set {
                this.vouchersField = value;
                RaisePropertyChanged("vouchers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<int> traID {
            get {
                return this.traIDField;
            }
            set {
                this.traIDField = value;
                RaisePropertyChanged("traID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ordNote {
            get {
                return this.ordNoteField;
            }
            set {
                this.ordNoteField = value;
                RaisePropertyChanged("ordNote");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> ordPaymentKind {
            get {
                return this.ordPaymentKindField;
            }
            set {
                this.ordPaymentKindField = value;
                RaisePropertyChanged("ordPaymentKind");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<int> ordApplyAgentPoints {
            get {
                return this.ordApplyAgentPointsField;
            }
            set {
                this.ordApplyAgentPointsField = value;
                RaisePropertyChanged("ordApplyAgentPoints");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<int> ordApplyBonusPoints {
            get {
                return this.ordApplyBonusPointsField;
            }
            set {
                this.ordApplyBonusPointsField = value;
                RaisePropertyChanged("ordApplyBonusPoints");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public int suhID {
            get {
                return this.suhIDField;
            }
            set {
                this.suhIDField = value;
                RaisePropertyChanged("suhID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool sameInvAddress {
            get {
                return this.sameInvAddressField;
            }
            set {
                this.sameInvAddressField = value;
                RaisePropertyChanged("sameInvAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public System.Nullable<int> suhinvID {
            get {
                return this.suhinvIDField;
            }
            set {
                this.suhinvIDField = value;
                RaisePropertyChanged("suhinvID");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://vendor.example/Phobo")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    public class BasketCreatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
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
        
        private decimal orlOrigEUField;
        
        private decimal orlOrigEU1Field;
        
        private decimal orlBasicPriceField;
        
        private decimal orlBasicTotalField;
        
        private decimal orl2Plus1FreeDiscountField;
        
        private decimal orlDealerDiscountField;
        
        private decimal orlVoucherDiscountField;
        
        private int lErrorCodeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ordID {
            get {
                return this.ordIDField;
            }
            set {
                this.ordIDField = value;
                RaisePropertyChanged("ordID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal ordBasicTotal {
            get {
                return this.ordBasicTotalField;
            }
            set {
                this.ordBasicTotalField = value;
                RaisePropertyChanged("ordBasicTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal ordSurchargeTotal {
            get {
                return this.ordSurchargeTotalField;
            }
            set {
                this.ordSurchargeTotalField = value;
                RaisePropertyChanged("ordSurchargeTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal ordDiscountTotal {
            get {
                return this.ordDiscountTotalField;
            }
            set {
                this.ordDiscountTotalField = value;
                RaisePropertyChanged("ordDiscountTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal ordSubjectTotal {
            get {
                return this.ordSubjectTotalField;
            }
            set {
                this.ordSubjectTotalField = value;
                RaisePropertyChanged("ordSubjectTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal ordVoucherTotal {
            get {
                return this.ordVoucherTotalField;
            }
            set {
                this.ordVoucherTotalField = value;
                RaisePropertyChanged("ordVoucherTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal ordBonusTotal {
            get {
                return this.ordBonusTotalField;
            }
            set {
                this.ordBonusTotalField = value;
                RaisePropertyChanged("ordBonusTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal ordAgentTotal {
            get {
                return this.ordAgentTotalField;
            }
            set {
                this.ordAgentTotalField = value;
                RaisePropertyChanged("ordAgentTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal ordNetTotal {
            get {
                return this.ordNetTotalField;
            }
            set {
                this.ordNetTotalField = value;
                RaisePropertyChanged("ordNetTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal ordVATBase {
            get {
                return this.ordVATBaseField;
            }
            set {
                this.ordVATBaseField = value;
                RaisePropertyChanged("ordVATBase");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal ordVAT {
            get {
                return this.ordVATField;
            }
            set {
                this.ordVATField = value;
                RaisePropertyChanged("ordVAT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal ordRounding {
            get {
                return this.ordRoundingField;
            }
            set {
                this.ordRoundingField = value;
                RaisePropertyChanged("ordRounding");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal ordTotalIncVAT {
            get {
                return this.ordTotalIncVATField;
            }
            set {
                this.ordTotalIncVATField = value;
                RaisePropertyChanged("ordTotalIncVAT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal ordTransportNetTotal {
            get {
                return this.ordTransportNetTotalField;
            }
            set {
                this.ordTransportNetTotalField = value;
                RaisePropertyChanged("ordTransportNetTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal ordProductBeforeVoucherTotal {
            get {
                return this.ordProductBeforeVoucherTotalField;
            }
            set {
                this.ordProductBeforeVoucherTotalField = value;
                RaisePropertyChanged("ordProductBeforeVoucherTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal ordProductNetTotal {
            get {
                return this.ordProductNetTotalField;
            }
            set {
                this.ordProductNetTotalField = value;
                RaisePropertyChanged("ordProductNetTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal orlOrigEU {
            get {
                return this.orlOrigEUField;
            }
            set {
                this.orlOrigEUField = value;
                RaisePropertyChanged("orlOrigEU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal orlOrigEU1 {
            get {
                return this.orlOrigEU1Field;
            }
            set {
                this.orlOrigEU1Field = value;
                RaisePropertyChanged("orlOrigEU1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public decimal orlBasicPrice {
            get {
                return this.orlBasicPriceField;
            }
            set {
                this.orlBasicPriceField = value;
                RaisePropertyChanged("orlBasicPrice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal orlBasicTotal {
            get {
                return this.orlBasicTotalField;
            }
            set {
                this.orlBasicTotalField = value;
                RaisePropertyChanged("orlBasicTotal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal orl2Plus1FreeDiscount {
            get {
                return this.orl2Plus1FreeDiscountField;
            }
            set {
                this.orl2Plus1FreeDiscountField = value;
                RaisePropertyChanged("orl2Plus1FreeDiscount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public decimal orlDealerDiscount {
            get {
                return this.orlDealerDiscountField;
            }
            set {
                this.orlDealerDiscountField = value;
                RaisePropertyChanged("orlDealerDiscount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public decimal orlVoucherDiscount {
            get {
                return this.orlVoucherDiscountField;
            }
            set {
                this.orlVoucherDiscountField = value;
                RaisePropertyChanged("orlVoucherDiscount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int lErrorCode {
            get {
                return this.lErrorCodeField;
            }
            set {
                this.lErrorCodeField = value;
                RaisePropertyChanged("lErrorCode");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://vendor.example/Phobo")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    public class BasketInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int subIDField;
        
        private int domIDField;
        
        private int ofiIDField;
        
        private int crcIDField;
        
        private System.Nullable<System.DateTime> ordRealizationDateField;
        
        private int proIDField;
        
        private System.Nullable<int> pubIDField;
        
        private System.Nullable<int> pvaIDField;
        
        private int orlQuantityField;
        
        private System.Nullable<int> vouIDField;
        
        private System.Nullable<int> traIDField;
        
        private string ordNoteField;
        
        private System.Nullable<int> ordPaymentKindField;
        
        private System.Nullable<int> ordApplyAgentPointsField;
        
        private System.Nullable<int> ordApplyBonusPointsField;
        
        private int suhIDField;
        
        private bool sameInvAddressField;
        
        private System.Nullable<int> suhinvIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int subID {
            get {
                return this.subIDField;
            }
            set {
                this.subIDField = value;
                RaisePropertyChanged("subID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int domID {
            get {
                return this.domIDField;
            }
            set {
                this.domIDField = value;
                RaisePropertyChanged("domID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ofiID {
            get {
                return this.ofiIDField;
            }
            set {
                this.ofiIDField = value;
                RaisePropertyChanged("ofiID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int crcID {
            get {
                return this.crcIDField;
            }
            set {
                this.crcIDField = value;
                RaisePropertyChanged("crcID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> ordRealizationDate {
            get {
                return this.ordRealizationDateField;
            }
            set {
                this.ordRealizationDateField = value;
                RaisePropertyChanged("ordRealizationDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int proID {
            get {
                return this.proIDField;
            }
            set {
                this.proIDField = value;
                RaisePropertyChanged("proID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<int> pubID {
            get {
                return this.pubIDField;
            }
            set {
                this.pubIDField = value;
                RaisePropertyChanged("pubID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<int> pvaID {
            get {
                return this.pvaIDField;
            }
            set {
                this.pvaIDField = value;
                RaisePropertyChanged("pvaID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int orlQuantity {
            get {
                return this.orlQuantityField;
            }
            set {
                this.orlQuantityField = value;
                RaisePropertyChanged("orlQuantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<int> vouID {
            get {
                return this.vouIDField;
            }
            set {
                this.vouIDField = value;
                RaisePropertyChanged("vouID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<int> traID {
            get {
                return this.traIDField;
            }
            set {
                this.traIDField = value;
                RaisePropertyChanged("traID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ordNote {
            get {
                return this.ordNoteField;
            }
            set {
                this.ordNoteField = value;
                RaisePropertyChanged("ordNote");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> ordPaymentKind {
            get {
                return this.ordPaymentKindField;
            }
            set {
                this.ordPaymentKindField = value;
                RaisePropertyChanged("ordPaymentKind");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<int> ordApplyAgentPoints {
            get {
                return this.ordApplyAgentPointsField;
            }
            set {
                this.ordApplyAgentPointsField = value;
                RaisePropertyChanged("ordApplyAgentPoints");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<int> ordApplyBonusPoints {
            get {
                return this.ordApplyBonusPointsField;
            }
            set {
                this.ordApplyBonusPointsField = value;
                RaisePropertyChanged("ordApplyBonusPoints");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public int suhID {
            get {
                return this.suhIDField;
            }
            set {
                this.suhIDField = value;
                RaisePropertyChanged("suhID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool SameInvAddress {
            get {
                return this.sameInvAddressField;
            }
            set {
                this.sameInvAddressField = value;
                RaisePropertyChanged("SameInvAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public System.Nullable<int> suhinvID {
            get {
                return this.suhinvIDField;
            }
            set {
                this.suhinvIDField = value;
                RaisePropertyChanged("suhinvID");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://vendor.example/Phobo")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    public class AddressUpdatedInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int suhIDField;
        
        private System.Nullable<int> suhinvIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int suhID {
            get {
                return this.suhIDField;
            }
            set {
                this.suhIDField = value;
                RaisePropertyChanged("suhID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<int> suhinvID {
            get {
                return this.suhinvIDField;
            }
            set {
                this.suhinvIDField = value;
                RaisePropertyChanged("suhinvID");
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
