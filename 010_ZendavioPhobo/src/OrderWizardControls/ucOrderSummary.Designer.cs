namespace Zendavio.Phobo.OrderWizardControls
{
    partial class ucOrderSummary
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucOrderSummary));
            this.lblDeliveryAddr = new System.Windows.Forms.Label();
            this.lblInvoiceAddr = new System.Windows.Forms.Label();
            this.lblDelAddr = new System.Windows.Forms.Label();
            this.lblInvAddr = new System.Windows.Forms.Label();
            this.rBevel1 = new Zendavio.Controls.RBevel();
            this.pnlPublication = new System.Windows.Forms.Panel();
            this.lblSummary = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblPriceProduct = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblTransport = new System.Windows.Forms.Label();
            this.lblVoucher = new System.Windows.Forms.Label();
            this.lblPriceTransport = new System.Windows.Forms.Label();
            this.lblPriceVoucher = new System.Windows.Forms.Label();
            this.lblTotalPrice = new System.Windows.Forms.Label();
            this.lblPriceDiscount = new System.Windows.Forms.Label();
            this.lblDiscount = new System.Windows.Forms.Label();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPageName
            // 
            resources.ApplyResources(this.lblPageName, "lblPageName");
            // 
            // lblPageDescription
            // 
            resources.ApplyResources(this.lblPageDescription, "lblPageDescription");
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            // 
            // picHint
            // 
            this.picHint.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_note;
            // 
            // lblHintDescription
            // 
            resources.ApplyResources(this.lblHintDescription, "lblHintDescription");
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            // 
            // pnlBanner
            // 
            resources.ApplyResources(this.pnlBanner, "pnlBanner");
            // 
            // lblDeliveryAddr
            // 
            resources.ApplyResources(this.lblDeliveryAddr, "lblDeliveryAddr");
            this.lblDeliveryAddr.Name = "lblDeliveryAddr";
            // 
            // lblInvoiceAddr
            // 
            resources.ApplyResources(this.lblInvoiceAddr, "lblInvoiceAddr");
            this.lblInvoiceAddr.Name = "lblInvoiceAddr";
            // 
            // lblDelAddr
            // 
            resources.ApplyResources(this.lblDelAddr, "lblDelAddr");
            this.lblDelAddr.Name = "lblDelAddr";
            // 
            // lblInvAddr
            // 
            resources.ApplyResources(this.lblInvAddr, "lblInvAddr");
            this.lblInvAddr.Name = "lblInvAddr";
            // 
            // rBevel1
            // 
            this.rBevel1.BevelStyle = ((Zendavio.Controls.BevelStyle)(0));
            this.rBevel1.BevelType = ((Zendavio.Controls.BevelType)(4));
            this.rBevel1.Fade = ((Zendavio.Controls.FadeType)(3));
            this.rBevel1.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            resources.ApplyResources(this.rBevel1, "rBevel1");
            this.rBevel1.Name = "rBevel1";
            this.rBevel1.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.rBevel1.TabStop = false;
            // 
            // pnlPublication
            // 
            resources.ApplyResources(this.pnlPublication, "pnlPublication");
            this.pnlPublication.Name = "pnlPublication";
            this.pnlPublication.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPublication_Paint);
            // 
            // lblSummary
            // 
            resources.ApplyResources(this.lblSummary, "lblSummary");
            this.lblSummary.Name = "lblSummary";
            // 
            // lblProduct
            // 
            resources.ApplyResources(this.lblProduct, "lblProduct");
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Paint += new System.Windows.Forms.PaintEventHandler(this.lblProduct_Paint);
            // 
            // lblPriceProduct
            // 
            resources.ApplyResources(this.lblPriceProduct, "lblPriceProduct");
            this.lblPriceProduct.Name = "lblPriceProduct";
            // 
            // lblTotal
            // 
            resources.ApplyResources(this.lblTotal, "lblTotal");
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTotal_Paint);
            // 
            // lblTransport
            // 
            resources.ApplyResources(this.lblTransport, "lblTransport");
            this.lblTransport.Name = "lblTransport";
            this.lblTransport.Paint += new System.Windows.Forms.PaintEventHandler(this.lblProduct_Paint);
            // 
            // lblVoucher
            // 
            resources.ApplyResources(this.lblVoucher, "lblVoucher");
            this.lblVoucher.Name = "lblVoucher";
            this.lblVoucher.Paint += new System.Windows.Forms.PaintEventHandler(this.lblProduct_Paint);
            // 
            // lblPriceTransport
            // 
            resources.ApplyResources(this.lblPriceTransport, "lblPriceTransport");
            this.lblPriceTransport.Name = "lblPriceTransport";
            // 
            // lblPriceVoucher
            // 
            resources.ApplyResources(this.lblPriceVoucher, "lblPriceVoucher");
            this.lblPriceVoucher.Name = "lblPriceVoucher";
            // 
            // lblTotalPrice
            // 
            resources.ApplyResources(this.lblTotalPrice, "lblTotalPrice");
            this.lblTotalPrice.Name = "lblTotalPrice";
            this.lblTotalPrice.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTotal_Paint);
            // 
            // lblPriceDiscount
            // 
            resources.ApplyResources(this.lblPriceDiscount, "lblPriceDiscount");
            this.lblPriceDiscount.Name = "lblPriceDiscount";
            // 
            // lblDiscount
            // 
            resources.ApplyResources(this.lblDiscount, "lblDiscount");
            this.lblDiscount.Name = "lblDiscount";
            this.lblDiscount.Paint += new System.Windows.Forms.PaintEventHandler(this.lblProduct_Paint);
            // 
            // ucOrderSummary
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblPriceDiscount);
            this.Controls.Add(this.lblDiscount);
            this.Controls.Add(this.lblTotalPrice);
            this.Controls.Add(this.lblPriceVoucher);
            this.Controls.Add(this.lblPriceTransport);
            this.Controls.Add(this.lblVoucher);
            this.Controls.Add(this.lblTransport);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblPriceProduct);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.pnlPublication);
            this.Controls.Add(this.rBevel1);
            this.Controls.Add(this.lblInvAddr);
            this.Controls.Add(this.lblDelAddr);
            this.Controls.Add(this.lblInvoiceAddr);
            this.Controls.Add(this.lblDeliveryAddr);
            this.Name = "ucOrderSummary";
            this.Controls.SetChildIndex(this.pnlBanner, 0);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.Controls.SetChildIndex(this.lblDeliveryAddr, 0);
            this.Controls.SetChildIndex(this.lblInvoiceAddr, 0);
            this.Controls.SetChildIndex(this.lblDelAddr, 0);
            this.Controls.SetChildIndex(this.lblInvAddr, 0);
            this.Controls.SetChildIndex(this.rBevel1, 0);
            this.Controls.SetChildIndex(this.pnlPublication, 0);
            this.Controls.SetChildIndex(this.lblSummary, 0);
            this.Controls.SetChildIndex(this.lblProduct, 0);
            this.Controls.SetChildIndex(this.lblPriceProduct, 0);
            this.Controls.SetChildIndex(this.lblTotal, 0);
            this.Controls.SetChildIndex(this.lblTransport, 0);
            this.Controls.SetChildIndex(this.lblVoucher, 0);
            this.Controls.SetChildIndex(this.lblPriceTransport, 0);
            this.Controls.SetChildIndex(this.lblPriceVoucher, 0);
            this.Controls.SetChildIndex(this.lblTotalPrice, 0);
            this.Controls.SetChildIndex(this.lblDiscount, 0);
            this.Controls.SetChildIndex(this.lblPriceDiscount, 0);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDeliveryAddr;
        private System.Windows.Forms.Label lblInvoiceAddr;
        private System.Windows.Forms.Label lblDelAddr;
        private System.Windows.Forms.Label lblInvAddr;
        private Zendavio.Controls.RBevel rBevel1;
        private System.Windows.Forms.Panel pnlPublication;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblPriceProduct;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblTransport;
        private System.Windows.Forms.Label lblVoucher;
        private System.Windows.Forms.Label lblPriceTransport;
        private System.Windows.Forms.Label lblPriceVoucher;
        private System.Windows.Forms.Label lblTotalPrice;
        private System.Windows.Forms.Label lblPriceDiscount;
        private System.Windows.Forms.Label lblDiscount;
    }
}
