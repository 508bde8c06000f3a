/*
 * Runs the order wizard for a publication and adjusts the wizard navigation inherited from
 * frmCommonWizard. OrderWizard checks for changes, handles already ordered publications and
 * updates, then opens the login, quantity, delivery, transport, summary and payment pages over one
 * static OrderInfoType. The overrides block going back and cancelling on payment pages and make
 * the summary's finish move forward. They pick the payment page from the chosen transport's COD
 * flag, and FormClosing asks for confirmation when a payment page is cancelled.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using System.Windows;

using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.NewPublicationWizardControls;
using Zendavio.Phobo.OrderWizardControls;
using Zendavio.Phobo.Properties;
using Zendavio.LorsaVan;
using Remote = Zendavio.LorsaVan;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
  /// <summary>
  /// <para>Formulář průvodce pro objednávka</para>
  /// </summary>
  public partial class frmOrder : frmCommonWizard
  {
    /// <summary>
    /// Static because the static OrderWizard creates it and the instance override OnGetNextType
    /// reads it. Each OrderWizard call replaces it.
    /// </summary>
    private static OrderInfoType fOrderInfo;

    /// <summary>
    /// <para>Konstruktor</para>
    /// </summary>
    public frmOrder()
    {
      InitializeComponent();
    }

    /// <summary>
    /// <para>Metoda provede zobrazení průvodce pro objednávku</para>
    /// </summary>
    /// <param name="aPublication">
    /// <para>Materiál, který se má objednat</para>
    /// </param>
    public static void OrderWizard(Publication aPublication)
    {
      Program.MainForm.CheckChanges();

      // An already ordered publication never opens the wizard: OK in the message runs the order
      // check, and both answers return.
      if (aPublication.State == enPublicationState.Ordered) {
        MessageBoxResult ret;
        ret = WPFMessageBox.Show(
          Program.MainForm,
          Resources.frmOrder_OrderedWarn_Text,
          Resources.frmOrder_OrderedWarn_Caption,
          Resources.frmOrder_OrderedWarn_Button,
          MessageBoxButton.OKCancel,
          System.Windows.MessageBoxImage.Asterisk,
          WPFMessageBoxDefaultButton.Button1);
        if (ret == MessageBoxResult.OK) { 
          CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.OrderWizard,null);
        }
        return;
      }
      // The wizard opens only when CheckForUpdates returns true.
      if (!CallaViaUtilities.CheckForUpdates(CallaViaUtilities.enCheckForUpdatesMode.OrderWizard, null)) 
        return;

      fOrderInfo = new OrderInfoType(aPublication);
      
      // ucPaymentCOD is not in this list; OnGetNextType returns it after the summary for COD
      // transports.
      DialogResult ret2 = ShowDialog(
              typeof (frmOrder), 
              new System.Collections.Generic.List<Type>
              {
                typeof (ucOrderLogin),
                typeof (ucOrderQuantity),
                typeof (ucOrderDeliveryInfo), 
                typeof (ucOrderTransport), 
                typeof (ucOrderSummary), 
                typeof (ucPayment2)
              },
              fOrderInfo);

      // An OK result, including the one FormClosing sets after confirmation, runs the order check.
      if (ret2 == DialogResult.OK)
        CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.OrderWizard, null);
    }

    /// <summary>
    /// Going back from either payment page is not allowed.
    /// </summary>
    protected override bool OnCanPrev(Type aCurrType)
    {
      if (aCurrType == typeof(ucPayment2) || aCurrType == typeof(ucPaymentCOD))
        return false;

      return base.OnCanPrev(aCurrType);
    }

    protected override bool OnCanNext(Type aCurrType)
    {
      // The summary and payment pages can only finish, and on the summary OnFinishWizard turns
      // that into moving forward.
      if (aCurrType == typeof(ucOrderSummary) || aCurrType == typeof(ucPayment2) || aCurrType == typeof(ucPaymentCOD))
        return false;

      return base.OnCanNext(aCurrType);
    } 

    protected override bool OnCanFinished(Type aCurrType)
    {
      if (aCurrType == typeof(ucOrderSummary) || aCurrType == typeof (ucPayment2) || aCurrType == typeof (ucPaymentCOD))
        return true;

      return base.OnCanFinished(aCurrType);
    }

    protected override bool OnCanCancel(Type aCurrType)
    {
      if (aCurrType == typeof(ucPayment2) || aCurrType == typeof (ucPaymentCOD))
        return false;

      return base.OnCanCancel(aCurrType);
    }

    protected override string OnFinishedText(Type aCurrType)
    {
      if(aCurrType == typeof(ucOrderSummary))
        return Resources.frmOrder_Finish_OrderSummary;
      else if (aCurrType == typeof (ucPayment2) || aCurrType == typeof (ucPaymentCOD))
        return Resources.frmOrder_Finish_Payment;

      return base.OnFinishedText(aCurrType);
    }

    protected override void OnFinishWizard(Type aCurrType)
    {
      // On the summary, the finish button shows the next page chosen by OnGetNextType instead of
      // closing the wizard.
      if (aCurrType == typeof(ucOrderSummary))
        base.OnShowNextPage(aCurrType);
      else
        base.OnFinishWizard(aCurrType);
    }

    protected override Type OnGetNextType(Type aType)
    {
      if (aType == typeof(ucOrderSummary))
      {
        // Picks the payment page from the transport chosen on ucOrderTransport. proCOD 0 gives
        // ucPayment2, any other value gives ucPaymentCOD, and a TraID with no matching transport
        // gives null.
        Remote.PhoboWebService.Transports.TransportRow zTransport = fOrderInfo.GetTransport(fOrderInfo.TraID);
        if (zTransport == null) 
          return null;

        if (zTransport.proCOD == 0) 
          return typeof(ucPayment2);

        return typeof(ucPaymentCOD);
      }
      
      return base.OnGetNextType(aType);
    }

    private void frmOrder_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only closing with Cancel on a payment page asks for confirmation.
      if(ContentType == typeof(ucPayment2) || ContentType == typeof(ucPaymentCOD))
      {
        if(DialogResult == DialogResult.Cancel)
        {
          DialogResult zNotSendResult;
          using(frmNotSendConfirm zfrmNotSendConfirmation = new frmNotSendConfirm())
            zNotSendResult = zfrmNotSendConfirmation.ShowDialog(Program.MainForm);

          // Cancel in frmNotSendConfirm keeps the wizard open. OK closes it with OK, so
          // OrderWizard runs the order check, and any other answer closes it with Yes.
          if (zNotSendResult == DialogResult.Cancel)
            e.Cancel = true;
          else
          {
            e.Cancel = false;

            if (zNotSendResult == DialogResult.OK)
              DialogResult = DialogResult.OK;
            else
              DialogResult = DialogResult.Yes;
          }
        }
      }
    }
  }
}
