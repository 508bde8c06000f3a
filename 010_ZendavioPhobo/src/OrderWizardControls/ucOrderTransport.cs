/*
 * Shows the transport step of the order wizard as a column of radio buttons, one for each listed
 * transport row, each followed by a wrapped description label. GenerateTransportUI uses the
 * designer's radTransport and lblTransportDescription pair for the first listed row and creates
 * new pairs below it for later rows. It stores the row's traID in each radio's Tag. SetPageData
 * builds the list and then re-checks the radio matching an earlier TraID, and GetPageData copies
 * the checked radio's Tag back into the OrderInfoType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zendavio.Common;
using Zendavio.Common.ZLib;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.Phobo.OrderWizardControls
{
  [Serializable]
  public partial class ucOrderTransport : ucWizardPage
  {
    /// <summary>
    /// Order data passed in by the wizard. Prices and transport rows are read from it, and
    /// GetPageData writes TraID into it.
    /// </summary>
    private OrderInfoType fOrderInfo;

    #region Konstruktory

    public ucOrderTransport()
    {
      InitializeComponent();
    }

    public ucOrderTransport(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
    {
      InitializeComponent();
      fOrderInfo = aOrderInfo;
      WizardForm = aWizardForm;      
    }
    #endregion konstruktory
   

    private void GenerateTransportUI()
    {
      lblHintDescription.Text = String.Format(Properties.Resources.ucOrderTransport_HintDescription, fOrderInfo.FormatPrice(fOrderInfo.NoTransFeeLimit));

      bool notFirst = false;
      // nextTop is the Y of the next control to place. shift keeps the designer's gap between a
      // radio's bottom and its label's top, and every added pair reuses that gap.
      int nextTop = lblTransportDescription.Location.Y; //pozice labelu pro první radu
      int shift = lblTransportDescription.Top - radTransport.Bottom; //pozice Radu versus pozice labelu
      decimal basePrice = fOrderInfo.GetUnitPrice(fOrderInfo.Quantity, fOrderInfo.UseVoucher);
      decimal disc2by1 = fOrderInfo.Calc2plus1AbsolutDiscount(basePrice, fOrderInfo.Quantity, fOrderInfo.UseVoucher);
      decimal discVou = fOrderInfo.CalcVoucherAbsolutDiscout(basePrice, fOrderInfo.Quantity, fOrderInfo.UseVoucher);
      // Order total used for the free and COD checks: unit price times quantity, plus both
      // discount values as returned. For example, NoTransFeeLimit 1000 and allPrice 1200 make
      // canBeFree true without a voucher.
      decimal allPrice = basePrice * fOrderInfo.Quantity + disc2by1 + discVou;
      bool canBeFree = fOrderInfo.UseVoucher && fOrderInfo.VouFreeTransport || fOrderInfo.NoTransFeeLimit <= allPrice;
      bool canBeCOD = fOrderInfo.CanCOD && fOrderInfo.CODLimit >= allPrice;
      bool alreadyUsedOne = false;

      for (int i = 0; i < fOrderInfo.TransportsData.Rows.Count; i++)
      {
        // A COD row (proCOD non-zero) is listed only when COD is allowed and the total does not
        // exceed CODLimit.
        if (fOrderInfo.TransportsData[i].proCOD == 0 || canBeCOD)
        {
          string desc = fOrderInfo.TransportsData[i].proDescription;
          decimal price = 250;

          // doprava má nastavenou cenu
          if (!fOrderInfo.TransportsData[i].IsprsIDNull() && fOrderInfo.TransportsData[i].prsID > 0)
          {
            // Only rows with a positive prsID reach this block, so a row without a set price adds
            // no control. The shown price is pswPrice divided by pswPriceMult.
            price = fOrderInfo.TransportsData[i].pswPrice / fOrderInfo.TransportsData[i].pswPriceMult;

            // pokud je zdarma, pak ji zobrazím pouze, pokud není voucher nebo je voucher s ní
            // pokud je zaplacená, pak ji zobrazím vždy, protože ji tady nelze vybrat
            if (price == 0)
            {
              // A zero-priced option is listed when no voucher is used, or when the voucher gives
              // free transport.
              if (fOrderInfo.UseVoucher && !fOrderInfo.VouFreeTransport) continue;
            }
            else if (canBeFree && fOrderInfo.TransportsData[i].traCanFree != 0) // pokud je zdarma :)
            {
              // A paid row that may be free is shown as free, and it counts as zero-priced when
              // the default choice is picked below.
              price = 0;
              desc += Properties.Resources.ucOrderTransport_Zdarma;
            }
            else
            {
              desc = desc + " - " + fOrderInfo.FormatPrice(price);
            }


            // The first listed row reuses the designer controls, and each later row gets a new
            // radio and label.
            if (!notFirst)
            {
              radTransport.Text = desc;
              radTransport.Tag = fOrderInfo.TransportsData[i].traID;

              InitLabel(lblTransportDescription, fOrderInfo.TransportsData[i].proDescriptionLong, fOrderInfo.TransportsData[i].traDeliveryDays, lblTransportDescription.Width);
              //pre novu poziciu
              nextTop = lblTransportDescription.Bottom + shift;
              notFirst = true;

              // The first zero-priced option listed becomes the default choice, which SetPageData
              // may later override.
              if (!alreadyUsedOne && price == 0)
              {
                radTransport.Checked = true;
                alreadyUsedOne = true;
              }
            }
            else
            {
              // vytvor dalsie UI elementy
              RadioButton radio = new RadioButton();
              // This is the same parent as radTransport, which the designer adds to this control's
              // Controls. That is why SetPageData and GetPageData find the new radios when they
              // loop over Controls.
              radio.Parent = radTransport.Parent;
              radio.Location = new Point(radTransport.Location.X, nextTop);
              radio.AutoSize = true;
              radio.Font = radTransport.Font;
              radio.Text = desc;
              radio.Tag = fOrderInfo.TransportsData[i].traID;
              // Bottom is read after AutoSize and Text are set, so the label is placed below the
              // radio's sized height.
              nextTop = radio.Bottom + shift;

              Label label = new Label();
              label.Parent = lblTransportDescription.Parent;
              label.Location = new Point(lblTransportDescription.Location.X, nextTop);
              InitLabel(label, fOrderInfo.TransportsData[i].proDescriptionLong, fOrderInfo.TransportsData[i].traDeliveryDays, lblTransportDescription.Width);
              nextTop = label.Bottom + shift;

              if (!alreadyUsedOne && price == 0)
              {
                radio.Checked = true;
                alreadyUsedOne = true;
              }
            }

            // Leaves an extra 16-pixel gap between one option's label and the next radio.
            nextTop += 16;
          }
        }
      }
    }

    private const string cDeliveryDays = "#DODANI_DNY#";
    /// <summary>
    /// Replaces the cDeliveryDays token with the day count, then measures the text wrapped at
    /// aWidth. It gives the label that fixed width and a height of the measured value, truncated,
    /// plus one: a measured 31.6 gives 32.
    /// </summary>
    private void InitLabel(Label aLabel, string aText, int aDeliveryDays, int aWidth)
    {
      aText = aText.Replace(cDeliveryDays, aDeliveryDays.ToString());

      Graphics gr = aLabel.CreateGraphics();
      SizeF textSize = gr.MeasureString(aText, aLabel.Font, aWidth);
      aLabel.AutoSize = false;
      aLabel.Width = aWidth;
      aLabel.Height = (int)textSize.Height + 1;
      aLabel.Text = aText;
    }

    public override void SetPageData()
    {
      base.SetPageData();
      // Rebuilds the options from the current order data. If a transport was chosen before, the
      // loop below checks the radio whose Tag matches it, which overrides the default set in
      // GenerateTransportUI.
      GenerateTransportUI();
      if(fOrderInfo.TraID.HasValue)
        foreach(Control ctl in Controls)
        {
          if(ctl is RadioButton && (int)ctl.Tag == fOrderInfo.TraID.Value)
          {
            ((RadioButton)ctl).Checked = true;
            break;
          }
        }
    }

    public override void GetPageData()
    {
      base.GetPageData();

      //Nastavime dopravu
      foreach(Control ctl in Controls)
      {
        // The first checked radio wins. If none is checked, TraID keeps its earlier value.
        if(ctl is RadioButton && ((RadioButton)ctl).Checked)
        {
          fOrderInfo.TraID = (int)ctl.Tag;
          break;
        }
      }
    }

    public override bool ValidatePage()
    {
      // Nothing is checked here, so the page always validates.
      return true;
    }
  }
}
