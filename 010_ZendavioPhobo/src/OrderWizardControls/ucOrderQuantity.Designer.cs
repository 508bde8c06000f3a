namespace Zendavio.Phobo.OrderWizardControls
{
  partial class ucOrderQuantity
  {
    /// <summary>
    /// Контейнер за компонентите.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Освобождава използваните ресурси.
    /// </summary>
    /// <param name="disposing"><c>true</c> ако управляваните ресурси трябва да се освободят.</param>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucOrderQuantity));
      this.edtQuantity = new System.Windows.Forms.NumericUpDown();
      this.lblPcs = new System.Windows.Forms.Label();
      this.chkVoucher = new System.Windows.Forms.CheckBox();
      this.edtVoucher = new System.Windows.Forms.MaskedTextBox();
      this.pnlPublication = new System.Windows.Forms.Panel();
      this.btnVoucher = new System.Windows.Forms.Button();
      this.pnlPrices = new System.Windows.Forms.Panel();
      this.lblDiscount2plus1 = new System.Windows.Forms.Label();
      this.lblDisc2plus1 = new System.Windows.Forms.Label();
      this.lblTotal = new System.Windows.Forms.Label();
      this.lblDiscount = new System.Windows.Forms.Label();
      this.lblPrice = new System.Windows.Forms.Label();
      this.lblTotalName = new System.Windows.Forms.Label();
      this.lblDiscName = new System.Windows.Forms.Label();
      this.lblPriceName = new System.Windows.Forms.Label();
      this.btnOrderWeb = new System.Windows.Forms.Button();
      this.lblHint2Descr = new System.Windows.Forms.LinkLabel();
      this.lblOrderWeb = new System.Windows.Forms.Label();
      this.lblDealerPrice = new System.Windows.Forms.Label();
      this.pnlInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
      this.pnlBanner.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtQuantity)).BeginInit();
      this.pnlPrices.SuspendLayout();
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
      this.pnlInfo.Controls.Add(this.lblHint2Descr);
      resources.ApplyResources(this.pnlInfo, "pnlInfo");
      this.pnlInfo.Controls.SetChildIndex(this.picHint, 0);
      this.pnlInfo.Controls.SetChildIndex(this.lblHintDescription, 0);
      this.pnlInfo.Controls.SetChildIndex(this.lblHint, 0);
      this.pnlInfo.Controls.SetChildIndex(this.lblHint2Descr, 0);
      // 
      // picHint
      // 
      this.picHint.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_tip;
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
      // edtQuantity
      // 
      resources.ApplyResources(this.edtQuantity, "edtQuantity");
      this.edtQuantity.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
      this.edtQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.edtQuantity.Name = "edtQuantity";
      this.edtQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.edtQuantity.ValueChanged += new System.EventHandler(this.edtQuantity_ValueChanged);
      // 
      // lblPcs
      // 
      resources.ApplyResources(this.lblPcs, "lblPcs");
      this.lblPcs.Name = "lblPcs";
      // 
      // chkVoucher
      // 
      resources.ApplyResources(this.chkVoucher, "chkVoucher");
      this.chkVoucher.Name = "chkVoucher";
      this.chkVoucher.UseVisualStyleBackColor = true;
      this.chkVoucher.CheckedChanged += new System.EventHandler(this.chkVoucher_CheckedChanged);
      // 
      // edtVoucher
      // 
      this.edtVoucher.AsciiOnly = true;
      resources.ApplyResources(this.edtVoucher, "edtVoucher");
      this.edtVoucher.Name = "edtVoucher";
      // 
      // pnlPublication
      // 
      resources.ApplyResources(this.pnlPublication, "pnlPublication");
      this.pnlPublication.Name = "pnlPublication";
      this.pnlPublication.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPublication_Paint);
      // 
      // btnVoucher
      // 
      resources.ApplyResources(this.btnVoucher, "btnVoucher");
      this.btnVoucher.Name = "btnVoucher";
      this.btnVoucher.UseVisualStyleBackColor = true;
      this.btnVoucher.Click += new System.EventHandler(this.btnVoucher_Click);
      // 
      // pnlPrices
      // 
      this.pnlPrices.Controls.Add(this.lblDiscount2plus1);
      this.pnlPrices.Controls.Add(this.lblDisc2plus1);
      this.pnlPrices.Controls.Add(this.lblTotal);
      this.pnlPrices.Controls.Add(this.lblDiscount);
      this.pnlPrices.Controls.Add(this.lblPrice);
      this.pnlPrices.Controls.Add(this.lblTotalName);
      this.pnlPrices.Controls.Add(this.lblDiscName);
      this.pnlPrices.Controls.Add(this.lblPriceName);
      resources.ApplyResources(this.pnlPrices, "pnlPrices");
      this.pnlPrices.Name = "pnlPrices";
      this.pnlPrices.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPrices_Paint);
      // 
      // lblDiscount2plus1
      // 
      resources.ApplyResources(this.lblDiscount2plus1, "lblDiscount2plus1");
      this.lblDiscount2plus1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblDiscount2plus1.Name = "lblDiscount2plus1";
      // 
      // lblDisc2plus1
      // 
      resources.ApplyResources(this.lblDisc2plus1, "lblDisc2plus1");
      this.lblDisc2plus1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblDisc2plus1.Name = "lblDisc2plus1";
      // 
      // lblTotal
      // 
      resources.ApplyResources(this.lblTotal, "lblTotal");
      this.lblTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblTotal.Name = "lblTotal";
      // 
      // lblDiscount
      // 
      resources.ApplyResources(this.lblDiscount, "lblDiscount");
      this.lblDiscount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblDiscount.Name = "lblDiscount";
      // 
      // lblPrice
      // 
      resources.ApplyResources(this.lblPrice, "lblPrice");
      this.lblPrice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblPrice.Name = "lblPrice";
      // 
      // lblTotalName
      // 
      resources.ApplyResources(this.lblTotalName, "lblTotalName");
      this.lblTotalName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblTotalName.Name = "lblTotalName";
      // 
      // lblDiscName
      // 
      resources.ApplyResources(this.lblDiscName, "lblDiscName");
      this.lblDiscName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblDiscName.Name = "lblDiscName";
      // 
      // lblPriceName
      // 
      resources.ApplyResources(this.lblPriceName, "lblPriceName");
      this.lblPriceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
      this.lblPriceName.Name = "lblPriceName";
      // 
      // btnOrderWeb
      // 
      this.btnOrderWeb.Image = global::Zendavio.Phobo.Properties.Resources.webOrder;
      resources.ApplyResources(this.btnOrderWeb, "btnOrderWeb");
      this.btnOrderWeb.Name = "btnOrderWeb";
      this.btnOrderWeb.UseVisualStyleBackColor = true;
      this.btnOrderWeb.Click += new System.EventHandler(this.btnOrderWeb_Click);
      // 
      // lblHint2Descr
      // 
      this.lblHint2Descr.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(143)))), ((int)(((byte)(244)))));
      this.lblHint2Descr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
      resources.ApplyResources(this.lblHint2Descr, "lblHint2Descr");
      this.lblHint2Descr.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(143)))), ((int)(((byte)(244)))));
      this.lblHint2Descr.Name = "lblHint2Descr";
      this.lblHint2Descr.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHint2Descr_LinkClicked);
      // 
      // lblOrderWeb
      // 
      resources.ApplyResources(this.lblOrderWeb, "lblOrderWeb");
      this.lblOrderWeb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
      this.lblOrderWeb.Name = "lblOrderWeb";
      // 
      // lblDealerPrice
      // 
      resources.ApplyResources(this.lblDealerPrice, "lblDealerPrice");
      this.lblDealerPrice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
      this.lblDealerPrice.Name = "lblDealerPrice";
      // 
      // ucOrderQuantity
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.lblDealerPrice);
      this.Controls.Add(this.lblOrderWeb);
      this.Controls.Add(this.btnOrderWeb);
      this.Controls.Add(this.btnVoucher);
      this.Controls.Add(this.pnlPublication);
      this.Controls.Add(this.edtVoucher);
      this.Controls.Add(this.chkVoucher);
      this.Controls.Add(this.edtQuantity);
      this.Controls.Add(this.lblPcs);
      this.Controls.Add(this.pnlPrices);
      this.Name = "ucOrderQuantity";
      this.Controls.SetChildIndex(this.pnlBanner, 0);
      this.Controls.SetChildIndex(this.pnlPrices, 0);
      this.Controls.SetChildIndex(this.pnlInfo, 0);
      this.Controls.SetChildIndex(this.lblPcs, 0);
      this.Controls.SetChildIndex(this.edtQuantity, 0);
      this.Controls.SetChildIndex(this.chkVoucher, 0);
      this.Controls.SetChildIndex(this.edtVoucher, 0);
      this.Controls.SetChildIndex(this.pnlPublication, 0);
      this.Controls.SetChildIndex(this.btnVoucher, 0);
      this.Controls.SetChildIndex(this.btnOrderWeb, 0);
      this.Controls.SetChildIndex(this.lblOrderWeb, 0);
      this.Controls.SetChildIndex(this.lblDealerPrice, 0);
      this.pnlInfo.ResumeLayout(false);
      this.pnlInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
      this.pnlBanner.ResumeLayout(false);
      this.pnlBanner.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtQuantity)).EndInit();
      this.pnlPrices.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.NumericUpDown edtQuantity;
    private System.Windows.Forms.Label lblPcs;
    private System.Windows.Forms.CheckBox chkVoucher;
    private System.Windows.Forms.MaskedTextBox edtVoucher;
    private System.Windows.Forms.Panel pnlPublication;
    private System.Windows.Forms.Button btnVoucher;
    private System.Windows.Forms.Panel pnlPrices;
    private System.Windows.Forms.Label lblTotalName;
    private System.Windows.Forms.Label lblDiscName;
    private System.Windows.Forms.Label lblPriceName;
    private System.Windows.Forms.Label lblTotal;
    private System.Windows.Forms.Label lblDiscount;
    private System.Windows.Forms.Label lblPrice;
    private System.Windows.Forms.Button btnOrderWeb;
    private System.Windows.Forms.LinkLabel lblHint2Descr;
    private System.Windows.Forms.Label lblOrderWeb;
    private System.Windows.Forms.Label lblDealerPrice;
    private System.Windows.Forms.Label lblDiscount2plus1;
    private System.Windows.Forms.Label lblDisc2plus1;
  }
}
