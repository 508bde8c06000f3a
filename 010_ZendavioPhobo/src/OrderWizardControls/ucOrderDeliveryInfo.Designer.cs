namespace Zendavio.Phobo.OrderWizardControls
{
  partial class ucOrderDeliveryInfo
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Zendavio.Phobo.OrderWizardControls.ucOrderDeliveryInfo));
      this.lblPhone = new System.Windows.Forms.Label();
      this.edtPhone = new System.Windows.Forms.TextBox();
      this.edtName2 = new System.Windows.Forms.TextBox();
      this.lblCountry = new System.Windows.Forms.Label();
      this.cbxCountry = new System.Windows.Forms.ComboBox();
      this.lblCity = new System.Windows.Forms.Label();
      this.edtCity = new System.Windows.Forms.TextBox();
      this.lblZIP = new System.Windows.Forms.Label();
      this.edtZIP = new System.Windows.Forms.TextBox();
      this.lblStreet = new System.Windows.Forms.Label();
      this.edtStreet = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.edtName = new System.Windows.Forms.TextBox();
      this.chkDifferentAddress = new System.Windows.Forms.CheckBox();
      this.edtName2Inv = new System.Windows.Forms.TextBox();
      this.edtDIC = new System.Windows.Forms.TextBox();
      this.lblICO = new System.Windows.Forms.Label();
      this.edtICO = new System.Windows.Forms.TextBox();
      this.lblCountryInv = new System.Windows.Forms.Label();
      this.cbxCountryInv = new System.Windows.Forms.ComboBox();
      this.lblCityInv = new System.Windows.Forms.Label();
      this.edtCityInv = new System.Windows.Forms.TextBox();
      this.lblZIPInv = new System.Windows.Forms.Label();
      this.edtZIPInv = new System.Windows.Forms.TextBox();
      this.lblStreetInv = new System.Windows.Forms.Label();
      this.edtStreetInv = new System.Windows.Forms.TextBox();
      this.lblNameInv = new System.Windows.Forms.Label();
      this.edtNameInv = new System.Windows.Forms.TextBox();
      this.bvlDelivery = new Zendavio.Controls.RBevel();
      this.lblCompany = new System.Windows.Forms.Label();
      this.lblDeliveryAddress = new System.Windows.Forms.Label();
      this.lblInvAddress = new System.Windows.Forms.Label();
      this.lblCompanyInv = new System.Windows.Forms.Label();
      this.lblDIC = new System.Windows.Forms.Label();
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
      // lblPhone
      // 
      resources.ApplyResources(this.lblPhone, "lblPhone");
      this.lblPhone.Name = "lblPhone";
      // 
      // edtPhone
      // 
      resources.ApplyResources(this.edtPhone, "edtPhone");
      this.edtPhone.Name = "edtPhone";
      // 
      // edtName2
      // 
      resources.ApplyResources(this.edtName2, "edtName2");
      this.edtName2.Name = "edtName2";
      this.edtName2.TextChanged += new System.EventHandler(this.edtName2_TextChanged);
      // 
      // lblCountry
      // 
      resources.ApplyResources(this.lblCountry, "lblCountry");
      this.lblCountry.Name = "lblCountry";
      // 
      // cbxCountry
      // 
      this.cbxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxCountry.FormattingEnabled = true;
      resources.ApplyResources(this.cbxCountry, "cbxCountry");
      this.cbxCountry.Name = "cbxCountry";
      this.cbxCountry.SelectedIndexChanged += new System.EventHandler(this.cbxCountry_SelectedIndexChanged);
      // 
      // lblCity
      // 
      resources.ApplyResources(this.lblCity, "lblCity");
      this.lblCity.Name = "lblCity";
      // 
      // edtCity
      // 
      resources.ApplyResources(this.edtCity, "edtCity");
      this.edtCity.Name = "edtCity";
      this.edtCity.TextChanged += new System.EventHandler(this.edtCity_TextChanged);
      // 
      // lblZIP
      // 
      resources.ApplyResources(this.lblZIP, "lblZIP");
      this.lblZIP.Name = "lblZIP";
      // 
      // edtZIP
      // 
      resources.ApplyResources(this.edtZIP, "edtZIP");
      this.edtZIP.Name = "edtZIP";
      this.edtZIP.TextChanged += new System.EventHandler(this.edtZIP_TextChanged);
      // 
      // lblStreet
      // 
      resources.ApplyResources(this.lblStreet, "lblStreet");
      this.lblStreet.Name = "lblStreet";
      // 
      // edtStreet
      // 
      resources.ApplyResources(this.edtStreet, "edtStreet");
      this.edtStreet.Name = "edtStreet";
      this.edtStreet.TextChanged += new System.EventHandler(this.edtStreet_TextChanged);
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // edtName
      // 
      resources.ApplyResources(this.edtName, "edtName");
      this.edtName.Name = "edtName";
      this.edtName.TextChanged += new System.EventHandler(this.edtName_TextChanged);
      // 
      // chkDifferentAddress
      // 
      resources.ApplyResources(this.chkDifferentAddress, "chkDifferentAddress");
      this.chkDifferentAddress.Checked = true;
      this.chkDifferentAddress.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkDifferentAddress.Name = "chkDifferentAddress";
      this.chkDifferentAddress.UseVisualStyleBackColor = true;
      this.chkDifferentAddress.CheckedChanged += new System.EventHandler(this.chkSameAddress_CheckedChanged);
      // 
      // edtName2Inv
      // 
      resources.ApplyResources(this.edtName2Inv, "edtName2Inv");
      this.edtName2Inv.Name = "edtName2Inv";
      // 
      // edtDIC
      // 
      resources.ApplyResources(this.edtDIC, "edtDIC");
      this.edtDIC.Name = "edtDIC";
      // 
      // lblICO
      // 
      resources.ApplyResources(this.lblICO, "lblICO");
      this.lblICO.Name = "lblICO";
      // 
      // edtICO
      // 
      resources.ApplyResources(this.edtICO, "edtICO");
      this.edtICO.Name = "edtICO";
      // 
      // lblCountryInv
      // 
      resources.ApplyResources(this.lblCountryInv, "lblCountryInv");
      this.lblCountryInv.Name = "lblCountryInv";
      // 
      // cbxCountryInv
      // 
      this.cbxCountryInv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxCountryInv.FormattingEnabled = true;
      resources.ApplyResources(this.cbxCountryInv, "cbxCountryInv");
      this.cbxCountryInv.Name = "cbxCountryInv";
      this.cbxCountryInv.SelectedValueChanged += new System.EventHandler(this.cbxCountryInv_SelectedValueChanged);
      // 
      // lblCityInv
      // 
      resources.ApplyResources(this.lblCityInv, "lblCityInv");
      this.lblCityInv.Name = "lblCityInv";
      // 
      // edtCityInv
      // 
      resources.ApplyResources(this.edtCityInv, "edtCityInv");
      this.edtCityInv.Name = "edtCityInv";
      // 
      // lblZIPInv
      // 
      resources.ApplyResources(this.lblZIPInv, "lblZIPInv");
      this.lblZIPInv.Name = "lblZIPInv";
      // 
      // edtZIPInv
      // 
      resources.ApplyResources(this.edtZIPInv, "edtZIPInv");
      this.edtZIPInv.Name = "edtZIPInv";
      // 
      // lblStreetInv
      // 
      resources.ApplyResources(this.lblStreetInv, "lblStreetInv");
      this.lblStreetInv.Name = "lblStreetInv";
      // 
      // edtStreetInv
      // 
      resources.ApplyResources(this.edtStreetInv, "edtStreetInv");
      this.edtStreetInv.Name = "edtStreetInv";
      // 
      // lblNameInv
      // 
      resources.ApplyResources(this.lblNameInv, "lblNameInv");
      this.lblNameInv.Name = "lblNameInv";
      // 
      // edtNameInv
      // 
      resources.ApplyResources(this.edtNameInv, "edtNameInv");
      this.edtNameInv.Name = "edtNameInv";
      // 
      // bvlDelivery
      // 
      this.bvlDelivery.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
      this.bvlDelivery.BevelType = Zendavio.Controls.BevelType.Rectangle;
      this.bvlDelivery.Fade = Zendavio.Controls.FadeType.LeftToRightTop;
      this.bvlDelivery.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
      resources.ApplyResources(this.bvlDelivery, "bvlDelivery");
      this.bvlDelivery.Name = "bvlDelivery";
      this.bvlDelivery.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
      this.bvlDelivery.TabStop = false;
      // 
      // lblCompany
      // 
      resources.ApplyResources(this.lblCompany, "lblCompany");
      this.lblCompany.Name = "lblCompany";
      // 
      // lblDeliveryAddress
      // 
      resources.ApplyResources(this.lblDeliveryAddress, "lblDeliveryAddress");
      this.lblDeliveryAddress.Name = "lblDeliveryAddress";
      // 
      // lblInvAddress
      // 
      resources.ApplyResources(this.lblInvAddress, "lblInvAddress");
      this.lblInvAddress.Name = "lblInvAddress";
      // 
      // lblCompanyInv
      // 
      resources.ApplyResources(this.lblCompanyInv, "lblCompanyInv");
      this.lblCompanyInv.Name = "lblCompanyInv";
      // 
      // lblDIC
      // 
      resources.ApplyResources(this.lblDIC, "lblDIC");
      this.lblDIC.Name = "lblDIC";
      // 
      // ucOrderDeliveryInfo
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.lblDIC);
      this.Controls.Add(this.lblCompanyInv);
      this.Controls.Add(this.lblInvAddress);
      this.Controls.Add(this.lblDeliveryAddress);
      this.Controls.Add(this.lblCompany);
      this.Controls.Add(this.bvlDelivery);
      this.Controls.Add(this.chkDifferentAddress);
      this.Controls.Add(this.edtName2Inv);
      this.Controls.Add(this.edtDIC);
      this.Controls.Add(this.lblICO);
      this.Controls.Add(this.edtICO);
      this.Controls.Add(this.lblCountryInv);
      this.Controls.Add(this.cbxCountryInv);
      this.Controls.Add(this.lblCityInv);
      this.Controls.Add(this.edtCityInv);
      this.Controls.Add(this.lblZIPInv);
      this.Controls.Add(this.edtZIPInv);
      this.Controls.Add(this.lblStreetInv);
      this.Controls.Add(this.edtStreetInv);
      this.Controls.Add(this.lblNameInv);
      this.Controls.Add(this.edtNameInv);
      this.Controls.Add(this.edtName2);
      this.Controls.Add(this.lblCountry);
      this.Controls.Add(this.cbxCountry);
      this.Controls.Add(this.lblCity);
      this.Controls.Add(this.edtCity);
      this.Controls.Add(this.lblZIP);
      this.Controls.Add(this.edtZIP);
      this.Controls.Add(this.lblStreet);
      this.Controls.Add(this.edtStreet);
      this.Controls.Add(this.lblName);
      this.Controls.Add(this.edtName);
      this.Controls.Add(this.lblPhone);
      this.Controls.Add(this.edtPhone);
      this.Name = "ucOrderDeliveryInfo";
      this.Controls.SetChildIndex(this.pnlBanner, 0);
      this.Controls.SetChildIndex(this.pnlInfo, 0);
      this.Controls.SetChildIndex(this.edtPhone, 0);
      this.Controls.SetChildIndex(this.lblPhone, 0);
      this.Controls.SetChildIndex(this.edtName, 0);
      this.Controls.SetChildIndex(this.lblName, 0);
      this.Controls.SetChildIndex(this.edtStreet, 0);
      this.Controls.SetChildIndex(this.lblStreet, 0);
      this.Controls.SetChildIndex(this.edtZIP, 0);
      this.Controls.SetChildIndex(this.lblZIP, 0);
      this.Controls.SetChildIndex(this.edtCity, 0);
      this.Controls.SetChildIndex(this.lblCity, 0);
      this.Controls.SetChildIndex(this.cbxCountry, 0);
      this.Controls.SetChildIndex(this.lblCountry, 0);
      this.Controls.SetChildIndex(this.edtName2, 0);
      this.Controls.SetChildIndex(this.edtNameInv, 0);
      this.Controls.SetChildIndex(this.lblNameInv, 0);
      this.Controls.SetChildIndex(this.edtStreetInv, 0);
      this.Controls.SetChildIndex(this.lblStreetInv, 0);
      this.Controls.SetChildIndex(this.edtZIPInv, 0);
      this.Controls.SetChildIndex(this.lblZIPInv, 0);
      this.Controls.SetChildIndex(this.edtCityInv, 0);
      this.Controls.SetChildIndex(this.lblCityInv, 0);
      this.Controls.SetChildIndex(this.cbxCountryInv, 0);
      this.Controls.SetChildIndex(this.lblCountryInv, 0);
      this.Controls.SetChildIndex(this.edtICO, 0);
      this.Controls.SetChildIndex(this.lblICO, 0);
      this.Controls.SetChildIndex(this.edtDIC, 0);
      this.Controls.SetChildIndex(this.edtName2Inv, 0);
      this.Controls.SetChildIndex(this.chkDifferentAddress, 0);
      this.Controls.SetChildIndex(this.bvlDelivery, 0);
      this.Controls.SetChildIndex(this.lblCompany, 0);
      this.Controls.SetChildIndex(this.lblDeliveryAddress, 0);
      this.Controls.SetChildIndex(this.lblInvAddress, 0);
      this.Controls.SetChildIndex(this.lblCompanyInv, 0);
      this.Controls.SetChildIndex(this.lblDIC, 0);
      this.pnlInfo.ResumeLayout(false);
      this.pnlInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
      this.pnlBanner.ResumeLayout(false);
      this.pnlBanner.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblPhone;
    private System.Windows.Forms.TextBox edtPhone;
    private System.Windows.Forms.TextBox edtName2;
    private System.Windows.Forms.Label lblCountry;
    private System.Windows.Forms.ComboBox cbxCountry;
    private System.Windows.Forms.Label lblCity;
    private System.Windows.Forms.TextBox edtCity;
    private System.Windows.Forms.Label lblZIP;
    private System.Windows.Forms.TextBox edtZIP;
    private System.Windows.Forms.Label lblStreet;
    private System.Windows.Forms.TextBox edtStreet;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.TextBox edtName;
    private System.Windows.Forms.CheckBox chkDifferentAddress;
    private System.Windows.Forms.TextBox edtName2Inv;
    private System.Windows.Forms.TextBox edtDIC;
    private System.Windows.Forms.Label lblICO;
    private System.Windows.Forms.TextBox edtICO;
    private System.Windows.Forms.Label lblCountryInv;
    private System.Windows.Forms.ComboBox cbxCountryInv;
    private System.Windows.Forms.Label lblCityInv;
    private System.Windows.Forms.TextBox edtCityInv;
    private System.Windows.Forms.Label lblZIPInv;
    private System.Windows.Forms.TextBox edtZIPInv;
    private System.Windows.Forms.Label lblStreetInv;
    private System.Windows.Forms.TextBox edtStreetInv;
    private System.Windows.Forms.Label lblNameInv;
    private System.Windows.Forms.TextBox edtNameInv;
    private Zendavio.Controls.RBevel bvlDelivery;
    private System.Windows.Forms.Label lblCompany;
    private System.Windows.Forms.Label lblDeliveryAddress;
    private System.Windows.Forms.Label lblInvAddress;
    private System.Windows.Forms.Label lblCompanyInv;
    private System.Windows.Forms.Label lblDIC;


  }
}
