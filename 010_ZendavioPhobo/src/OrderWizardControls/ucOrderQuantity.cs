/*
 * Lets the user choose a quantity and optionally a voucher for an order, shows the resulting
 * prices, and decides whether the wizard may move past the page. SetPageData copies the shared
 * order object into the controls and GetPageData copies them back. Quantity and voucher checkbox
 * changes rerun UpdateVisible then UpdatePrice. CheckVoucher asks the web service about a code and
 * writes the answer into the order object, while fUsedVoucher remembers the code last accepted, so
 * ValidatePage can refuse a code edited after confirmation.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.OrderWizardControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;
  /// <summary>
  /// Страница за избор на количество и ваучер при поръчка на вестник или списание.
  /// </summary>
  public partial class ucOrderQuantity : ucWizardPage
  {
    #region Fields

    /// <summary>
    /// Order being edited, assigned only by the two-argument constructor. Every method reads it,
    /// and GetPageData and CheckVoucher write into it.
    /// </summary>
    OrderInfoType fOrderInfo;
    /// <summary>
    /// Информация за ваучера.
    /// </summary>
    VoucherInfo fVoucherInfo;
    /// <summary>
    /// Ваучера за момента влизащ в сила.
    /// </summary>
    string fUsedVoucher = "";

    #endregion

    #region Constructors

    /// <summary>
    /// Инициализира нова инстанция на <see cref="ucOrderQuantity"/>.
    /// </summary>
    public ucOrderQuantity()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Инициализира нова инстанция на <see cref="ucOrderQuantity"/>.
    /// </summary>
    /// <param name="aOrderInfo">Информация за поръчвания вестник или списание.</param>
    /// <param name="aWizardForm">Формата съдържаща тази страница.</param>
    public ucOrderQuantity(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
    {
      InitializeComponent();

      fOrderInfo = aOrderInfo;
      WizardForm = aWizardForm;

      // Подсказка за цени на онлайн поръчки
      string lHint = Properties.Resources.ucOrderQuantity_Hint2;
      // The link area starts where the placeholder begins and spans the inserted text, e.g. hint
      // "See {0}." with parameter "price list" gives LinkArea(4, 10).
      int lParamPos = lHint.IndexOf("{0");
      if (lParamPos == -1)
      {
        // Without a placeholder the hint is cleared and no link area is set.
        lblHint2Descr.Text = "";
        return;
      }

      lblHint2Descr.Text = string.Format(lHint, Properties.Resources.ucOrderQuantity_Hint2_Param);
      lblHint2Descr.LinkArea = new LinkArea(lParamPos, Properties.Resources.ucOrderQuantity_Hint2_Param.Length);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Поставя данните на страницата според информацията в полето <see cref="fOrderInfo"/>.
    /// </summary>
    public override void SetPageData()
    {
      base.SetPageData();

      // Setting Value and Checked fires edtQuantity_ValueChanged and chkVoucher_CheckedChanged
      // when they differ; NumericUpDown throws if Quantity lies outside the designer range 1 to
      // 250.
      edtQuantity.Value = fOrderInfo.Quantity;
      chkVoucher.Checked = fOrderInfo.UseVoucher;
      edtVoucher.Text = fOrderInfo.Voucher;
      // A voucher stored in the order counts as already confirmed, so ValidatePage compares
      // against it instead of calling the web service again.
      fUsedVoucher = fOrderInfo.Voucher;

      if (fOrderInfo.Dealer)
        lblPriceName.Text = Properties.Resources.ucOrderQuantity_DealerPrice;
      else
        lblPriceName.Text = Properties.Resources.ucOrderQuantity_Price;
      lblDealerPrice.Visible = fOrderInfo.Dealer;

      UpdateVisible();
      UpdatePrice();
    }

    /// <summary>
    /// Взема данните от страницата и ги записва в полето <see cref="fOrderInfo"/>.
    /// </summary>
    public override void GetPageData()
    {
      base.GetPageData();

      // The control keeps the value within 1 to 250.
      fOrderInfo.Quantity = (int)edtQuantity.Value;
      fOrderInfo.UseVoucher = chkVoucher.Checked;
      fOrderInfo.Voucher = edtVoucher.Text;
    }

    /// <summary>
    /// Проверява валидността на настройките на страницата.
    /// </summary>
    /// <returns>Налични ли са валидни настройки. Ако стойността е <c>false</c> преминаването към следващата страница ще бъде преустановено.</returns>
    public override bool ValidatePage()
    {
      // Провяка дали цената е определена.

      if (NoPriceDefined())
      {
        MessageBox.Show(Program.MainForm, Properties.Resources.ucOrderQuantity_NoPriceDefined, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning,
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      // Ако е посочен ваучер и той не е потвърден, да се потвърди.

      string lTestNewVoucher = edtVoucher.Text;
      // Voucher checks run only while the checkbox is on; an unchecked box passes whatever text is
      // in edtVoucher.
      if (chkVoucher.Checked)
      {
        if (fUsedVoucher != "")
        {
          // A confirmed code was edited afterwards; the user must press btnVoucher again before
          // continuing.
          if (lTestNewVoucher != fUsedVoucher)
          {
            MessageBox.Show(Program.MainForm, Properties.Resources.ucOrderQuantity_InactiveVoucher, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }
        }
        else
        {
          // No code confirmed yet, so it is checked now; this path does not set fUsedVoucher.
          if (!CheckVoucher(lTestNewVoucher))
            return false;
        }
      }

      // Ако за публикацията има грешни изображения, не позволява поръчка.

      System.Collections.ObjectModel.Collection<string> lWrongImages = new System.Collections.ObjectModel.Collection<string>();

      // Collects the file name of each error image recorded for the publication; only the count is
      // used below.
      DBClient.AssignQueryCommandText("Read error images");
      DBClient.Query.Parameters.Add("pubID", fOrderInfo.Publication.ID);
      DBClient.Query.Execute(delegate()
      {
        using (IDataReader lReader = DBClient.Query.ExecuteReader())
          while (lReader.Read())
            lWrongImages.Add(Convert.ToString(lReader["oimFileName"]));
      });

      if (lWrongImages.Count > 0)
      {
        MessageBox.Show(Program.MainForm, Properties.Resources.ucOrderQuantity_ErrorImages, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning,
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Обновява контролите на страницата според някои изчисления.
    /// </summary>
    private void UpdateVisible()
    {
      bool lUseVoucher = chkVoucher.Checked;
      edtVoucher.Visible = lUseVoucher;
      btnVoucher.Visible = lUseVoucher;
      lblDiscName.Visible = lUseVoucher;
      lblDiscount.Visible = lUseVoucher;

      // Променяме и наличността 2+1
      bool lUseDiscount2 = fOrderInfo.GetFreeQuantity((int)edtQuantity.Value, chkVoucher.Checked) > 0;
      lblDisc2plus1.Visible = lUseDiscount2;
      lblDiscount2plus1.Visible = lUseDiscount2;

      // The total row is shown whenever at least one discount row is.
      bool lTotalVisible = lUseVoucher || lUseDiscount2;
      lblTotalName.Visible = lTotalVisible;
      lblTotal.Visible = lTotalVisible;
      // Repaints the panel so pnlPrices_Paint draws or drops the line above the total.
      pnlPrices.Invalidate();
    }

    /// <summary>
    /// Обновява контролите на страницата според някои изчисления.
    /// </summary>
    private void UpdatePrice()
    {
      if (NoPriceDefined())
      {
        // Dashes replace every amount when the order has no price information.
        lblPrice.Text = " - - - - ";
        lblDiscount2plus1.Text = " - - - - ";
        lblDiscount.Text = " - - - - ";
        lblTotal.Text = " - - - - ";
        return;
      }

      decimal lPrice = 0;
      decimal lVoucherDiscount = 0;
      decimal lDiscount2 = 0;

      int lQuantity = (int)edtQuantity.Value;
      // Unit price depends on both quantity and whether a voucher is used.
      decimal lFixedUnitPrice = fOrderInfo.GetUnitPrice(lQuantity, chkVoucher.Checked);
      lPrice = lFixedUnitPrice * lQuantity;
      lDiscount2 = fOrderInfo.Calc2plus1AbsolutDiscount(lFixedUnitPrice, lQuantity, chkVoucher.Checked);
      lVoucherDiscount = fOrderInfo.CalcVoucherAbsolutDiscout(lFixedUnitPrice, lQuantity, chkVoucher.Checked);

      lblPrice.Text = fOrderInfo.FormatPrice(lPrice);
      lblDiscount2plus1.Text = fOrderInfo.FormatPrice(lDiscount2);
      lblDiscount.Text = fOrderInfo.FormatPrice(lVoucherDiscount);

      // The discounts are added to the price, not subtracted, and a sum below zero is clamped,
      // e.g. 10.00 with -4.00 and -8.00 yields -2.00, shown as 0.
      decimal lTotal = (lPrice) + (lDiscount2) + (lVoucherDiscount);
      if (lTotal < 0)
        lTotal = 0;
      lblTotal.Text = fOrderInfo.FormatPrice(lTotal);
    }

    /// <summary>
    /// Показва миниатюра от корица на вестник или списание.
    /// </summary>
    private void pnlPublication_Paint(object sender, PaintEventArgs e)
    {
      // Draws the publication cover tile into the whole client area of the panel.
      RendererPublicationTile.RenderPublication(e.Graphics, fOrderInfo.Publication, false, pnlPublication.ClientRectangle, pnlPublication.Font);
    }

    private void lblHint2Descr_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The configured price list pattern receives the order alias as its {0} argument.
      string lCatalogUrl = string.Format(ApplicationConfig.Central.PriceListUrl, fOrderInfo.Alias);
      if (lCatalogUrl != null)
        WinFormsUtils.OpenUrl(lCatalogUrl);
    }

    private void edtQuantity_ValueChanged(object sender, EventArgs e)
    {
      UpdateVisible();
      UpdatePrice();
    }

    private void chkVoucher_CheckedChanged(object sender, EventArgs e)
    {
      UpdateVisible();
      UpdatePrice();
      // Moves the caret to the code box as soon as the voucher option is switched on.
      if (chkVoucher.Checked)
        edtVoucher.Focus();
    }

    private void btnVoucher_Click(object sender, EventArgs e)
    {
      // On success the prices are recomputed, since CheckVoucher changed the voucher fields of
      // fOrderInfo, and the code is remembered; on failure the memory is cleared so ValidatePage
      // checks again.
      if (CheckVoucher(edtVoucher.Text))
      {
        UpdateVisible();
        UpdatePrice();
        fUsedVoucher = edtVoucher.Text;
      }
      else
        fUsedVoucher = "";
    }

    /// <summary>
    /// Проверява валидност на ваучер.
    /// </summary>
    private bool CheckVoucher(string aVoucher)
    {

      using (WebServiceDBDelegateWorker lWorker = new WebServiceDBDelegateWorker(delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
      {
        // Both ProID and PvaID are read with .Value, so a publication lacking either throws here.
        fVoucherInfo = aWebService.GetVoucherInfo(aVoucher, fOrderInfo.SubID, fOrderInfo.OfiID, fOrderInfo.Publication.ProID.Value,
          fOrderInfo.Publication.PvaID.Value, fOrderInfo.RealizationDate, fOrderInfo.CrcID, fOrderInfo.OrdID);
        // No answer from the service is recorded as status -7, which ShowVoucherError reports as
        // not found.
        if (fVoucherInfo == null)
          fOrderInfo.VouStatus = -7;
        else
        {
          fOrderInfo.VouFreeTransport = fVoucherInfo.FreeTransport;
          fOrderInfo.VouID = fVoucherInfo.VouID;
          fOrderInfo.VouStatus = fVoucherInfo.Status;
          fOrderInfo.VouDiscount = fVoucherInfo.Discount;
          fOrderInfo.VouDiscountAbs = fVoucherInfo.DiscountAbs;
          fOrderInfo.VouOneOnly = fVoucherInfo.OneOnly;
        }
        return true;
      }))
      {
        // If the progress dialog reports failure, the method returns false without a voucher
        // message.
        if (!frmProgress.ShowProgress(Properties.Resources.ucOrderQuantity_ProgressVoucher, lWorker))
          return false;
      }
      // Any negative status means the voucher was rejected.
      if (fOrderInfo.VouStatus < 0)
      {
        ShowVoucherError(fOrderInfo.VouStatus);

        return false;
      }
      return true;
    }

    /// <summary>
    /// Показва съобщения за съответните пропуски при ваучерите.
    /// </summary>
    private void ShowVoucherError(int aStatus)
    {
      string lMsg;
      // Statuses other than -1, -3, -5, -6 and -7, such as -2, fall to the common message with the
      // code filled in.
      switch (aStatus)
      {
        case -1:
          lMsg = Properties.Resources.ucOrderQuantity_VouErr_Used;
          break;
        case -3:
          lMsg = Properties.Resources.ucOrderQuantity_VouErr_WrongIssueState;
          break;
        case -5:
          lMsg = Properties.Resources.ucOrderQuantity_VouErr_Dated;
          break;
        case -6:
          lMsg = Properties.Resources.ucOrderQuantity_VouErr_OnlyForOrdered;
          break;
        case -7:
          lMsg = Properties.Resources.ucOrderQuantity_VouErr_NotFound;
          break;
        default:
          lMsg = string.Format(Properties.Resources.ucOrderQuantity_VouErr_CommonError, fOrderInfo.VouStatus);
          break;
      }
      MessageBox.Show(Program.MainForm, lMsg, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning,
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Чертае линиите на панела с изчислените цени.
    /// </summary>
    private void pnlPrices_Paint(object sender, PaintEventArgs e)
    {
      // The line is drawn only while the total row is visible.
      if (lblTotal.Visible)
      {
        using (SolidBrush lBrush = new SolidBrush(Color.FromArgb(197, 197, 197)))
        {
          // The line starts one caption text width left of the caption's right edge and runs to
          // the total's right edge, 2 px tall and 6 px above the panel bottom; e.g. caption right
          // 200, text width 60 and total right 320 give left 140 and width 180.
          Size lSize = TextRenderer.MeasureText(lblTotalName.Text, lblTotal.Font);
          int lLeft = lblTotalName.Bounds.Right - lSize.Width;
          e.Graphics.FillRectangle(lBrush, lLeft, pnlPrices.ClientRectangle.Bottom - 6,
            lblTotal.Bounds.Right - lLeft, 2);
        }
      }
    }

    private bool NoPriceDefined()
    {
      // Used by both UpdatePrice and ValidatePage to detect a missing price.
      return fOrderInfo.PriceInfo == null;
    }

    /// <summary>
    /// Пренасочване към онлайн поръчка.
    /// </summary>
    private void btnOrderWeb_Click(object sender, EventArgs e)
    {
      // Passes the order's login and password to the online ordering helper.
      CallaViaUtilities.OrderOnline(fOrderInfo.Login, fOrderInfo.Password); 
    }

    #endregion

  }
}
