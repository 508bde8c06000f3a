/*
 * Wizard page that shows the order reference and total in an HTML note and offers three ways to
 * pay. The constructor keeps the order data, which Load and every click handler read. The PayPal
 * and card buttons both go through PayOnline, which asks the web service for the order's domain
 * and ticket behind a progress dialog, fills the chosen URL pattern and opens it in a browser. The
 * transfer button builds its URL from the order alias alone, with no service call.
 */
using System;
using System.Windows.Forms;
using System.ServiceModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.OrderWizardControls
{
    public partial class ucPayment2 : ucWizardPage
    {
        /// <summary>
        /// Order data given to the constructor; supplies the reference, total, credentials, IDs and
        /// alias used below.
        /// </summary>
        private OrderInfoType fOrderInfo;

        public ucPayment2(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
            : base()
        {
            this.InitializeComponent();

            fOrderInfo = aOrderInfo;
            WizardForm = aWizardForm;
        }

        /// <summary>
        /// Draws the panel as a rounded rectangle of radius 5.5, filling first and outlining second
        /// so the border is painted over the fill.
        /// </summary>
        private void pnlConfirm_Paint(object sender, PaintEventArgs e)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                DrawingUtils.AddRoundRectPath(path, pnlConfirm.ClientRectangle, 5.5f);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(245, 245, 245)))
                {
                    e.Graphics.FillPath(brush, path);
                }
                using (Pen pen = new Pen(Color.FromArgb(162, 219, 110)))
                {
                    e.Graphics.DrawPath(pen, path);
                }
            }
        }
        
        private void ucPayment2_Load(object sender, EventArgs e)
        {
            // The resource pattern gets the order reference as {0} and the VAT-inclusive total,
            // formatted by the order itself, as {1}.
            wbrNote.HTMLText = String.Format(Resources.ucPayment_wbrNote2, fOrderInfo.OrdReference, 
                fOrderInfo.FormatPrice(fOrderInfo.OrdTotalIncVAT));
        }

        private void btnPayPal_Click(object sender, EventArgs e)
        {
            PayOnline(ApplicationConfig.Central.PaypalUrl);
        }

        /// <summary>
        /// Login and password are copied to locals that the delegate captures; the delegate sends
        /// them as an auth header, fetches the order info and fills the pattern with {0} the
        /// returned domain, {1} the local order ID and {2} the returned ticket.
        /// </summary>
        private void PayOnline(string aUrl)
        {
            string lLogin = fOrderInfo.Login;
            string lPassword = fOrderInfo.Password;
            string lPaypalUrl = "";
            Zendavio.Phobo.BusLa.WebServiceDBDelegateWorkerDelegate lWorkerDel = delegate(Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
                {
                    WebUserAuthHeader lUserAuthHeader = new WebUserAuthHeader();
                    lUserAuthHeader.Email = lLogin;
                    lUserAuthHeader.Password = lPassword;

					OrderInfo lOrderInfo = aWebService.GetOrderInfo(lUserAuthHeader);
                    lPaypalUrl = String.Format(aUrl, lOrderInfo.Domain, fOrderInfo.OrdID, lOrderInfo.OrderTicket);
                    return true;
                };
            using (WebServiceDBDelegateWorker lWorker = new WebServiceDBDelegateWorker(lWorkerDel))
            {
                // When ShowProgress returns false nothing is opened; otherwise lPaypalUrl holds
                // whatever the delegate assigned, and stays empty if it never assigned one.
                if (!frmProgress.ShowProgress(Resources.ucPayment2_Redirecting, lWorker))
                {
                    return;
                }
                if (!String.IsNullOrEmpty(lPaypalUrl))
                {
                    WinFormsUtils.OpenUrl(lPaypalUrl);
                }
            }
        }
        private void btnPayCard_Click(object sender, EventArgs e)
        {
            // A DomID of -1 selects the Paymuzo URL pattern; any other value uses the PayPal
            // pattern, and both go through the same PayOnline lookup.
            if (fOrderInfo.DomID == -1)
            {
                PayOnline(ApplicationConfig.Central.PaymuzoUrl);
            }
            else
            {
                PayOnline(ApplicationConfig.Central.PaypalUrl);
            }
        }

        private void btnPayTransfer_Click(object sender, EventArgs e)
        {
            // Only the order alias is put into the payment URL pattern, as {0}.
            String lUrl = String.Format(ApplicationConfig.Central.PaymentUrl, fOrderInfo.Alias);
            if (lUrl != null) WinFormsUtils.OpenUrl(lUrl);
        }
    }
}
