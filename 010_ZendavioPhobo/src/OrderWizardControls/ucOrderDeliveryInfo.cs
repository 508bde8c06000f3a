/*
 * Edits the delivery and invoice addresses held in the first subject row of the order, then
 * validates them, saves them back to the row and sends them to the web service. SetPageData fills
 * the controls from the row. StoreAddress copies the controls back, and ValidatePage validates,
 * stores, uploads the address and loads the transport table. While the checkbox is cleared, the
 * invoice fields mirror the delivery fields through the TextChanged and country handlers. The
 * fUpdatesEnabled counter silences those handlers whenever the code itself changes the controls,
 * so that a fill does not start a chain of copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.LorsaVan.PhoboWebService;
using static Zendavio.LorsaVan.PhoboWebService.Countries;
using static Zendavio.LorsaVan.PhoboWebService.Subjects;
using Zendavio.Controls;
using Zendavio.Phobo.Properties;
using ControlsResources = Zendavio.Controls.Properties.Resources;

namespace Zendavio.Phobo.OrderWizardControls
{
  public partial class ucOrderDeliveryInfo : Zendavio.Phobo.ucWizardPage
  {
    /// <summary>
    /// Order data shared with the wizard. Every read and write in this class goes through its
    /// SubjectData[0] row, so the row must exist before SetPageData or ValidatePage runs.
    /// </summary>
    private OrderInfoType fOrderInfo;

    /// <summary>
    /// Counts nested LockUpdates calls. Handlers act only at zero, so every lock must be paired
    /// with an unlock in a finally block.
    /// </summary>
    private int fUpdatesEnabled;

    /// <summary>
    /// True when the address stored at load time failed validation. ValidatePage sends this value
    /// as MakeCurrent.
    /// </summary>
    private bool fAddressNeedUpdate;

    /// <summary>
    /// A separate copy of the country rows for the invoice combo. Two combos bound to the same
    /// table would share one binding position, so choosing a country in one would move the other.
    /// </summary>
    public CountryDataTable fInvCountryData;

    /// <summary>
    /// Leaves fOrderInfo null, so SetPageData and ValidatePage need an instance built by the other
    /// constructor.
    /// </summary>
    public ucOrderDeliveryInfo()
    {
      InitializeComponent();
    }

    public ucOrderDeliveryInfo(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
    {
      InitializeComponent();
      fOrderInfo = aOrderInfo;
      WizardForm = aWizardForm;
      // ImportRow copies each row into the new table, so the invoice combo binds to its own rows.
      fInvCountryData = new CountryDataTable();
      foreach (CountryRow vRow in fOrderInfo.CountryData)
        fInvCountryData.ImportRow(vRow);
    }

    //** Tato vlastnost oznamuje, jestli jsou povoleny aktualizace
    private bool UpdatesEnabled
    {
      get { return fUpdatesEnabled == 0; }
    }

    /// <summary>
    /// Calls nest. For example, SetPageData locks (count 1) and FillInvoiceAddress locks again
    /// (count 2), and handlers stay silent until both unlock and the count is back to 0.
    /// </summary>
    private void LockUpdates()
    {
      fUpdatesEnabled++;
    }

    private void UnlockUpdates()
    {
      fUpdatesEnabled--;
    }

    public override void SetPageData()
    {
      base.SetPageData();
      // Setting Text, SelectedValue and Checked below raises the change events. The lock keeps
      // those handlers from copying half-loaded delivery fields into the invoice fields.
      LockUpdates();
      try
      {
        SubjectRow vSubjectRow = fOrderInfo.SubjectData[0];
        edtName.Text = vSubjectRow.IssuhNameNull() ? "" : vSubjectRow.suhName;
        edtName2.Text = vSubjectRow.IssuhName2Null() ? "" : vSubjectRow.suhName2;
        edtStreet.Text = vSubjectRow.IssuhStreetNull() ? "" : vSubjectRow.suhStreet;
        edtCity.Text = vSubjectRow.IssuhCityNull() ? "" : vSubjectRow.suhCity;
        edtZIP.Text = vSubjectRow.IssuhZIPNull() ? "" : vSubjectRow.suhZIP;

        cbxCountry.DataSource = fOrderInfo.CountryData;
        cbxCountry.DisplayMember = "cntText";
        cbxCountry.ValueMember = "cntID";
        // A row with no country selects 32767 instead of a real country ID.
        cbxCountry.SelectedValue = vSubjectRow.IssuhcntIDNull() ? 32767 : vSubjectRow.suhcntID;

        edtPhone.Text = vSubjectRow.IssuhPhoneNull() ? "" : vSubjectRow.suhPhone;

        // subPersonKind 2 means the invoice address is the same as the delivery address, so any
        // other value ticks the checkbox.
        chkDifferentAddress.Checked = vSubjectRow.subPersonKind != 2;

        // The lock suppresses chkSameAddress_CheckedChanged, so editability and the invoice fields
        // have to be set up explicitly here.
        UpdateEditable();

        // Passing true makes a shared invoice address copy the stored delivery values from the row
        // rather than the edit boxes.
        FillInvoiceAddress(true);

        fAddressNeedUpdate = !ValidAddress(false);
      }
      finally
      {
        UnlockUpdates();
      }
    }

    public override void GetPageData()
    {
      base.GetPageData();
    }

    /// <summary>
    /// Writes all controls back into the subject row. ValidatePage calls this before the upload,
    /// because the upload reads only from the row.
    /// </summary>
    public void StoreAddress()
    {
      SubjectRow vSubjectRow = fOrderInfo.SubjectData[0];
      vSubjectRow.suhName = edtName.Text;
      vSubjectRow.suhName2 = edtName2.Text;
      vSubjectRow.suhStreet = edtStreet.Text;
      vSubjectRow.suhCity = edtCity.Text;
      vSubjectRow.suhZIP = edtZIP.Text;
      if (cbxCountry.SelectedValue == null)
        vSubjectRow.SetsuhcntIDNull();
      else
        vSubjectRow.suhcntID = (int)cbxCountry.SelectedValue;
      vSubjectRow.suhPhone = edtPhone.Text;
      // Inverse of the mapping in SetPageData: checked stores 0 and unchecked stores 2.
      vSubjectRow.subPersonKind = (sbyte)(chkDifferentAddress.Checked ? 0 : 2);
      vSubjectRow.suhinvName = edtNameInv.Text;
      vSubjectRow.suhinvName2 = edtName2Inv.Text;
      vSubjectRow.suhinvStreet = edtStreetInv.Text;
      vSubjectRow.suhinvCity = edtCityInv.Text;
      vSubjectRow.suhinvZIP = edtZIPInv.Text;
      vSubjectRow.suhinvVATNumber = edtICO.Text;
      vSubjectRow.suhinvDIC = edtDIC.Text;
      if (cbxCountryInv.SelectedValue == null)
        vSubjectRow.SetsuhinvcntIDNull();
      else
        vSubjectRow.suhinvcntID = (int)cbxCountryInv.SelectedValue;
    }

    /// <summary>
    /// Checks required fields in a fixed order and stops at the first gap, so the user sees one
    /// warning at a time. Name2, ICO and DIC are never required.
    /// </summary>
    private bool ValidAddress(bool aShowMsg)
    {
      if (!CheckField(edtName, lblName, aShowMsg))
        return false;
      if (!CheckField(edtStreet, lblStreet, aShowMsg))
        return false;
      if (!CheckField(edtZIP, lblZIP, aShowMsg))
        return false;
      if (!CheckField(edtCity, lblCity, aShowMsg))
        return false;
      if (cbxCountry.SelectedValue == null)
      {
        if (aShowMsg)
          ShowWarning(lblCountry.Text);
        return false;
      }
      if (!CheckField(edtPhone, lblPhone, aShowMsg))
        return false;
      // Invoice fields are checked only when they are separate. The warnings reuse the delivery
      // labels, so an empty invoice street is reported under the street label.
      if (chkDifferentAddress.Checked)
      {
        if (!CheckField(edtNameInv, lblName, aShowMsg))
          return false;
        if (!CheckField(edtStreetInv, lblStreet, aShowMsg))
          return false;
        if (!CheckField(edtZIPInv, lblZIP, aShowMsg))
          return false;
        if (!CheckField(edtCityInv, lblCity, aShowMsg))
          return false;
        if (cbxCountryInv.SelectedValue == null)
        {
          if (aShowMsg)
            ShowWarning(lblCountry.Text);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// A blank field fails. With aShowWarning set, focus moves to the box before the message
    /// appears.
    /// </summary>
    private bool CheckField(TextBox aTextBox, Label aLabel, bool aShowWarning)
    {
      // Whitespace counts as empty. For example, "   " trims to "" and fails.
      if (aTextBox.Text.Trim() == "")
      {
        if (aShowWarning)
        {
          aTextBox.Focus();
          ShowWarning(aLabel.Text);
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Builds the empty-field warning from a label caption. For example, "City:" becomes "City".
    /// The length check keeps an empty caption from indexing position -1.
    /// </summary>
    private void ShowWarning(string aFieldName)
    {
      // remove last colon
      if ((aFieldName.Length > 0) && (aFieldName[aFieldName.Length - 1] == ':'))
        aFieldName = aFieldName.Remove(aFieldName.Length - 1);

      MessageBox.Show(WinFormsUtils.MainForm, String.Format(Resources.ucOrderDeliveryInfo_EmptyWarn, aFieldName), ControlsResources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Returning false keeps the wizard on this page. This happens on a missing field, a cancelled
    /// or failed progress dialog, or an empty transport list.
    /// </summary>
    public override bool ValidatePage()
    {
      if (!ValidAddress(true))
        return false;

      // Must come before the worker runs, because the delegate builds its request from the row and
      // not from the controls.
      StoreAddress();

      // Assigned inside the delegate and read after ShowProgress returns, so it stays null if the
      // delegate never reaches UpdateAddress.
      AddressUpdatedInfo vAddresUpdatedInfo = null;
      using (WebServiceDBDelegateWorker vWorker = new WebServiceDBDelegateWorker(delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
      {
        AddressInfo vAddressInfo = new AddressInfo();
        vAddressInfo.MakeCurrent = fAddressNeedUpdate;
        vAddressInfo.subID = fOrderInfo.SubID;
        SubjectRow vSubjectRow = fOrderInfo.SubjectData[0];
        vAddressInfo.suhID = vSubjectRow.IssuhIDNull() ? 0 : vSubjectRow.suhID;
        vAddressInfo.suhName = vSubjectRow.IssuhNameNull() ? "" : vSubjectRow.suhName;
        vAddressInfo.suhName2 = vSubjectRow.IssuhName2Null() ? "" : vSubjectRow.suhName2;
        vAddressInfo.suhStreet = vSubjectRow.IssuhStreetNull() ? "" : vSubjectRow.suhStreet;
        vAddressInfo.suhCity = vSubjectRow.IssuhCityNull() ? "" : vSubjectRow.suhCity;
        vAddressInfo.suhZIP = vSubjectRow.IssuhZIPNull() ? "" : vSubjectRow.suhZIP;
        // No null check is needed: ValidAddress has just required a delivery country, so
        // StoreAddress set suhcntID.
        vAddressInfo.suhcntID = vSubjectRow.suhcntID;
        vAddressInfo.suhPhone = vSubjectRow.IssuhPhoneNull() ? "" : vSubjectRow.suhPhone;
        // The service gets the inverse of the checkbox, so subPersonKind 2 maps to SameInvAddress
        // true.
        vAddressInfo.SameInvAddress = vSubjectRow.subPersonKind == 2;
        vAddressInfo.suhinvID = vSubjectRow.IssuhIDInvNull() ? 0 : vSubjectRow.suhIDInv;
        vAddressInfo.suhinvName = vSubjectRow.IssuhinvNameNull() ? "" : vSubjectRow.suhinvName;
        vAddressInfo.suhinvName2 = vSubjectRow.IssuhinvName2Null() ? "" : vSubjectRow.suhinvName2;
        vAddressInfo.suhinvStreet = vSubjectRow.IssuhinvStreetNull() ? "" : vSubjectRow.suhinvStreet;
        vAddressInfo.suhinvCity = vSubjectRow.IssuhinvCityNull() ? "" : vSubjectRow.suhinvCity;
        vAddressInfo.suhinvZIP = vSubjectRow.IssuhinvZIPNull() ? "" : vSubjectRow.suhinvZIP;
        vAddressInfo.suhinvcntID = vSubjectRow.IssuhinvcntIDNull() ? null : (int?)vSubjectRow.suhinvcntID;
        vAddressInfo.suhinvVATNumber = vSubjectRow.IssuhinvVATNumberNull() ? "" : vSubjectRow.suhinvVATNumber;
        vAddressInfo.suhinvDIC = vSubjectRow.IssuhinvDICNull() ? "" : vSubjectRow.suhinvDIC;
        vAddresUpdatedInfo = aWebService.UpdateAddress(vAddressInfo);
        aWorker.ReportProgress(0, Resources.ucOrderDeliveryInfo_ProgressTransport);
        // The transport options depend on the delivery country just stored, so they are fetched
        // after the address update.
        fOrderInfo.TransportsData = aWebService.GetTransportTable(fOrderInfo.SubjectData[0].suhcntID, ApplicationConfig.Read_Local_lngID(), 
          fOrderInfo.DomID, fOrderInfo.SubID, fOrderInfo.RealizationDate, fOrderInfo.OfiID, 
          fOrderInfo.Publication.ProID, fOrderInfo.Publication.PvaID, fOrderInfo.Quantity); 
        return true;
      }))
      {
        // A false result from the progress dialog aborts the page before the returned IDs or
        // transports are used.
        if (!frmProgress.ShowProgress(Resources.ucOrderDeliveryInfo_ProgressAddress, vWorker))
          return false;

        // Writes the record IDs returned by the service into the row. A null invoice ID clears
        // suhIDInv.
        if (vAddresUpdatedInfo != null)
        {
          SubjectRow vSubjectRow = fOrderInfo.SubjectData[0];
          vSubjectRow.suhID = vAddresUpdatedInfo.suhID;
          if (vAddresUpdatedInfo.suhinvID == null)
            vSubjectRow.SetsuhIDInvNull();
          else
            vSubjectRow.suhIDInv = (int)vAddresUpdatedInfo.suhinvID;
        }

        // With no transport available for this address the order cannot continue, so the user is
        // warned and kept on the page.
        if (fOrderInfo.TransportsData.Count == 0)
        {
          MessageBox.Show(WinFormsUtils.MainForm, Resources.ucOrderDeliveryInfo_NoTransport, ControlsResources.rsMessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs for user clicks only, not during SetPageData. Checking reloads the stored invoice
    /// address from the row, and clearing copies the current delivery edits.
    /// </summary>
    private void chkSameAddress_CheckedChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled)
      {
        UpdateEditable();
        FillInvoiceAddress(false);
      }
    }

    /// <summary>
    /// Makes the invoice fields editable or read-only to match the checkbox. The country combo has
    /// no ReadOnly, so it is only recoloured, and cbxCountryInv_SelectedValueChanged undoes any
    /// change to it.
    /// </summary>
    private void UpdateEditable()
    {
      bool vDifferentInvoiceAddress = chkDifferentAddress.Checked;
      // Editable fields take edtName's normal colours. Locked ones use grey text (158,158,158) on
      // a light grey background (245,245,245).
      Color vTextColor = vDifferentInvoiceAddress ? edtName.ForeColor : Color.FromArgb(158, 158, 158);
      Color vBackColor = vDifferentInvoiceAddress ? edtName.BackColor : Color.FromArgb(245, 245, 245);
      SetTextBoxEditable(lblNameInv, edtNameInv, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblCompanyInv, edtName2Inv, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblStreetInv, edtStreetInv, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblCityInv, edtCityInv, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblZIPInv, edtZIPInv, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblICO, edtICO, vDifferentInvoiceAddress, vTextColor, vBackColor);
      SetTextBoxEditable(lblDIC, edtDIC, vDifferentInvoiceAddress, vTextColor, vBackColor);
      cbxCountryInv.ForeColor = vTextColor;
      cbxCountryInv.BackColor = vBackColor;
      lblCountryInv.ForeColor = vTextColor;
    }

    /// <summary>
    /// Text boxes stay enabled so they remain readable and selectable. Locking is done with
    /// ReadOnly plus colour.
    /// </summary>
    private void SetTextBoxEditable(Label aLabel, TextBox aTextBox, bool aEnabled, Color aTextColor, Color aBackColor)
    {
      aTextBox.ReadOnly = !aEnabled;
      aTextBox.BackColor = aBackColor;
      aTextBox.ForeColor = aTextColor;
      aLabel.ForeColor = aTextColor;
    }

    /// <summary>
    /// The lock stops the invoice combo's SelectedValueChanged handler from reacting while the
    /// invoice fields are filled in.
    /// </summary>
    private void FillInvoiceAddress(bool aFromDB)
    {
      LockUpdates();
      try
      {
        if (chkDifferentAddress.Checked)
          FillInvAddressWithInvoiceAddress();
        else
          FillInvAddressWithDeliveryAddress(aFromDB);
      }
      finally
      {
        UnlockUpdates();
      }
    }

    /// <summary>
    /// aFromDB picks the source of the shared address: true reads the saved delivery fields, and
    /// false reads the edit boxes as they are now.
    /// </summary>
    private void FillInvAddressWithDeliveryAddress(bool aFromDB)
    {
      // The DataSource is re-bound on each fill before the SelectedValue is set, so the selection
      // applies to fInvCountryData.
      if (aFromDB)
      {
        edtNameInv.Text = fOrderInfo.SubjectData[0].IssuhNameNull() ? "" : fOrderInfo.SubjectData[0].suhName;
        edtName2Inv.Text = fOrderInfo.SubjectData[0].IssuhName2Null() ? "" : fOrderInfo.SubjectData[0].suhName2;
        edtStreetInv.Text = fOrderInfo.SubjectData[0].IssuhStreetNull() ? "" : fOrderInfo.SubjectData[0].suhStreet;
        edtCityInv.Text = fOrderInfo.SubjectData[0].IssuhCityNull() ? "" : fOrderInfo.SubjectData[0].suhCity;
        edtZIPInv.Text = fOrderInfo.SubjectData[0].IssuhZIPNull() ? "" : fOrderInfo.SubjectData[0].suhZIP;
        cbxCountryInv.DataSource = fInvCountryData;
        cbxCountryInv.DisplayMember = "cntText";
        cbxCountryInv.ValueMember = "cntID";
        cbxCountryInv.SelectedValue = fOrderInfo.SubjectData[0].IssuhcntIDNull() ? 32767 : fOrderInfo.SubjectData[0].suhcntID;
      }
      else
      {
        edtNameInv.Text = edtName.Text;
        edtName2Inv.Text = edtName2.Text;
        edtStreetInv.Text = edtStreet.Text;
        edtCityInv.Text = edtCity.Text;
        edtZIPInv.Text = edtZIP.Text;
        cbxCountryInv.DataSource = fInvCountryData;
        cbxCountryInv.DisplayMember = "cntText";
        cbxCountryInv.ValueMember = "cntID";
        // An empty delivery country selects Int32.MaxValue in the invoice combo.
        cbxCountryInv.SelectedValue = cbxCountry.SelectedValue == null ? Int32.MaxValue : cbxCountry.SelectedValue;
      }
      // ICO and DIC have no delivery counterpart, so they always come from the row's saved invoice
      // values.
      edtICO.Text = fOrderInfo.SubjectData[0].IssuhinvVATNumberNull() ? "" : fOrderInfo.SubjectData[0].suhinvVATNumber;
      edtDIC.Text = fOrderInfo.SubjectData[0].IssuhinvDICNull() ? "" : fOrderInfo.SubjectData[0].suhinvDIC;
    }

    /// <summary>
    /// Loads the separately stored invoice address. A row with no invoice country selects
    /// Int32.MaxValue.
    /// </summary>
    private void FillInvAddressWithInvoiceAddress()
    {
      edtNameInv.Text = fOrderInfo.SubjectData[0].IssuhinvNameNull() ? "" : fOrderInfo.SubjectData[0].suhinvName;
      edtName2Inv.Text = fOrderInfo.SubjectData[0].IssuhinvName2Null() ? "" : fOrderInfo.SubjectData[0].suhinvName2;
      edtStreetInv.Text = fOrderInfo.SubjectData[0].IssuhinvStreetNull() ? "" : fOrderInfo.SubjectData[0].suhinvStreet;
      edtCityInv.Text = fOrderInfo.SubjectData[0].IssuhinvCityNull() ? "" : fOrderInfo.SubjectData[0].suhinvCity;
      edtZIPInv.Text = fOrderInfo.SubjectData[0].IssuhinvZIPNull() ? "" : fOrderInfo.SubjectData[0].suhinvZIP;
      cbxCountryInv.DataSource = fInvCountryData;
      cbxCountryInv.DisplayMember = "cntText";
      cbxCountryInv.ValueMember = "cntID";
      cbxCountryInv.SelectedValue = fOrderInfo.SubjectData[0].IssuhinvcntIDNull() ? Int32.MaxValue : fOrderInfo.SubjectData[0].suhinvcntID;
      edtICO.Text = fOrderInfo.SubjectData[0].IssuhinvVATNumberNull() ? "" : fOrderInfo.SubjectData[0].suhinvVATNumber;
      edtDIC.Text = fOrderInfo.SubjectData[0].IssuhinvDICNull() ? "" : fOrderInfo.SubjectData[0].suhinvDIC;
    }

    /// <summary>
    /// This handler and the four below mirror each delivery field into its invoice field while the
    /// address is shared. Phone has no invoice field and is not mirrored.
    /// </summary>
    private void edtName_TextChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
        edtNameInv.Text = edtName.Text;
    }

    private void edtName2_TextChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
        edtName2Inv.Text = edtName2.Text;
    }

    private void edtStreet_TextChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
        edtStreetInv.Text = edtStreet.Text;
    }

    private void edtZIP_TextChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
        edtZIPInv.Text = edtZIP.Text;
    }

    private void edtCity_TextChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
        edtCityInv.Text = edtCity.Text;
    }

    /// <summary>
    /// Mirrors the delivery country into the invoice combo. The inner lock stops this assignment
    /// from setting off cbxCountryInv_SelectedValueChanged.
    /// </summary>
    private void cbxCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
      {
        LockUpdates();
        try
        {
          if (cbxCountry.SelectedValue == null)
            cbxCountryInv.SelectedValue = Int32.MaxValue;
          else
            cbxCountryInv.SelectedValue = cbxCountry.SelectedValue;
        }
        finally
        {
          UnlockUpdates();
        }
      }
    }

    /// <summary>
    /// While the address is shared, any change to the invoice country is reset to the delivery
    /// country. The lock keeps the reset itself from re-entering this handler.
    /// </summary>
    private void cbxCountryInv_SelectedValueChanged(object sender, EventArgs e)
    {
      if (UpdatesEnabled && !chkDifferentAddress.Checked)
      {
        LockUpdates();
        try
        {
          if (cbxCountry.SelectedValue == null)
            cbxCountryInv.SelectedValue = Int32.MaxValue;
          else
            cbxCountryInv.SelectedValue = cbxCountry.SelectedValue;
        }
        finally
        {
          UnlockUpdates();
        }
      }
    }
  }
}
