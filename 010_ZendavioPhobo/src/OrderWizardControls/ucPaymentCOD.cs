/*
 * Cash-on-delivery wizard page that shows the order reference and total in the second note panel
 * and puts the order's COD limit into the hint text. The constructor keeps the order data; Load
 * hides the first confirmation panel and fills both texts. Each panel has its own Paint handler,
 * which draws a rounded box with its own radius and border colour.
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
    public partial class ucPaymentCOD : ucWizardPage
    {
        /// <summary>
        /// Order data given to the constructor and read only by Load.
        /// </summary>
        private OrderInfoType fOrderInfo;

        public ucPaymentCOD(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
            : base()
        {
            this.InitializeComponent();

            fOrderInfo = aOrderInfo;
            WizardForm = aWizardForm;
        }

        private void ucPaymentCOD_Load(object sender, EventArgs e)
        {
            // The first panel is hidden on each load, so pnlConfirm2 carries the order note.
            pnlConfirm.Visible = false;
            
            wbrNote2.HTMLText = String.Format(Resources.ucPaymentCOD_wbrNote2, fOrderInfo.OrdReference,
                fOrderInfo.FormatPrice(fOrderInfo.OrdTotalIncVAT));

            // The label's current text is the format pattern, so its {0} must still come from
            // resources; a second Load would find no placeholder left to fill.
            String lCODPrice = fOrderInfo.FormatPrice(fOrderInfo.CODLimit);
            lblHintDescription.Text = String.Format(lblHintDescription.Text, lCODPrice);
        }

        private void pnlConfirm_Paint(object sender, PaintEventArgs e)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // Radius 3 with a grey border, while pnlConfirm2 uses radius 5.5 with a green one.
                DrawingUtils.AddRoundRectPath(path, pnlConfirm.ClientRectangle, 3f);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(245, 245, 245)))
                {
                    e.Graphics.FillPath(brush, path);
                }
                using (Pen pen = new Pen(Color.FromArgb(226, 226, 226)))
                {
                    e.Graphics.DrawPath(pen, path);
                }
            }
        }

        private void pnlConfirm2_Paint(object sender, PaintEventArgs e)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                DrawingUtils.AddRoundRectPath(path, pnlConfirm2.ClientRectangle, 5.5f);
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
    }
}
