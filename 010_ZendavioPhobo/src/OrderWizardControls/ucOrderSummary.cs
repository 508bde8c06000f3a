/*
 * Shows the last page of the order wizard. On entering the page, SetPageData creates a basket
 * through the web service, fills the delivery and invoice address labels from the first subject
 * row, and lays out the price rows from the returned totals. ValidatePage then orders that basket
 * through OrderBasket, which reads the ordID stored by CreateBasket, so SetPageData must run
 * first. The paint handlers draw a grey rule under the total row and dotted leaders from each item
 * label to its price.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.SQL.Calroren;
using Zendavio.LorsaVan.PhoboWebService;

using Zendavio.LorsaVan;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo.OrderWizardControls
{
    public partial class ucOrderSummary : ucWizardPage
    {
        /// <summary>
        /// Set by SetPageData: true when CreateBasket returned false, meaning the progress run
        /// failed or the service error code was not cbsOK.
        /// </summary>
        private bool fCreateBasketFailed;

        public bool CreateBasketFailed
        {
            get { return fCreateBasketFailed; }
        }

        /// <summary>
        /// Order state shared across the wizard; CreateBasket writes OrdID and OrdTotalIncVAT back
        /// into it, and OrderBasket writes OrdReference.
        /// </summary>
        private OrderInfoType fOrderInfo;
        /// <summary>
        /// Assigned inside the worker delegate of CreateBasket; stays null if that call never
        /// completed.
        /// </summary>
        private BasketCreatedInfo fBasketCreatedInfo;

        public ucOrderSummary()
        {
            InitializeComponent();
        }

        public ucOrderSummary(OrderInfoType aOrderInfo, frmCommonWizard aWizardForm)
        {
            InitializeComponent();
            fOrderInfo = aOrderInfo;
            WizardForm = aWizardForm;
        }

        public override void SetPageData()
        {
            base.SetPageData();
            // The basket is created before anything else because the price texts and the discount
            // row's visibility depend on fBasketCreatedInfo.
            fCreateBasketFailed = !CreateBasket();

            String lStr2;
            // Only the first subject row is read, so SubjectData must hold at least one row.
            var lFirstSubject = fOrderInfo.SubjectData[0];
            // The address is built line by line and null or empty parts are skipped. For example,
            // name "A", no name2, street "B", ZIP "1" and city "C" give "A\r\nB\r\n1  C".
            String lDelAddrStr = lFirstSubject.IssuhNameNull() || (lFirstSubject.suhName == "") ? "" : lFirstSubject.suhName;
            lDelAddrStr += lFirstSubject.IssuhName2Null() || (lFirstSubject.suhName2 == "") ? "" : "\r\n" + lFirstSubject.suhName2;
            lDelAddrStr += lFirstSubject.IssuhStreetNull() || (lFirstSubject.suhStreet == "") ? "" : "\r\n" + lFirstSubject.suhStreet;
            // ZIP and city share one line, joined by two spaces; only null is tested here, so an
            // empty ZIP with city "X" gives "  X".
            lStr2 = (lFirstSubject.IssuhZIPNull() ? "" : lFirstSubject.suhZIP) + (lFirstSubject.IssuhCityNull() ? "" : "  " + lFirstSubject.suhCity);
            lDelAddrStr += (lStr2 == "" ? "" : "\r\n" + lStr2);
            lDelAddrStr += lFirstSubject.IssuhcntIDNull() ? "" : "\r\n" + (GetCountryName(lFirstSubject.suhcntID));
            lblDelAddr.Text = lDelAddrStr;

            String lInvAddrStr = lFirstSubject.IssuhinvNameNull() || (lFirstSubject.suhinvName == "") ? "" : lFirstSubject.suhinvName;
            lInvAddrStr += lFirstSubject.IssuhinvName2Null() || (lFirstSubject.suhinvName2 == "") ? "" : "\r\n" + lFirstSubject.suhinvName2;
            lInvAddrStr += lFirstSubject.IssuhinvStreetNull() || (lFirstSubject.suhinvStreet == "") ? "" : "\r\n" + lFirstSubject.suhinvStreet;
            lStr2 = (lFirstSubject.IssuhinvZIPNull() ? "" : lFirstSubject.suhinvZIP) + (lFirstSubject.IssuhinvCityNull() ? "" : "  " + lFirstSubject.suhinvCity);
            lInvAddrStr += (lStr2 == "" ? "" : "\r\n" + lStr2);
            lInvAddrStr += lFirstSubject.IssuhinvcntIDNull() ? "" : "\r\n" + (GetCountryName(lFirstSubject.suhinvcntID));
            lStr2 = "";
            // IČ and DIČ share one line, separated by three spaces when both are present.
            if (!lFirstSubject.IssuhinvVATNumberNull() && lFirstSubject.suhinvVATNumber != "")
            {
                lStr2 = "IČ: " + lFirstSubject.suhinvVATNumber;
            }
            if (!lFirstSubject.IssuhinvDICNull() && lFirstSubject.suhinvDIC != "")
            {
                if (lStr2 != "")
                {
                    lStr2 += "   ";
                }
                lStr2 = lStr2 + "DIČ: " + lFirstSubject.suhinvDIC;
            }
            lInvAddrStr += (lStr2 == "" ? "" : "\r\n" + lStr2);
            lblInvAddr.Text = lInvAddrStr;

            lblProduct.Text = fOrderInfo.Quantity.ToString() + " x " + (fOrderInfo.Publication.Product.Name);
            lblTransport.Text = GetTransportName(fOrderInfo.TraID);

            int lDY;
            Decimal lOrdTotalIncVAT;
            Decimal lOrdTransportPrice;
            Decimal lOrl2Plus1FreeDiscount;
            Decimal lOrlBasicTotal;
            Decimal lVoucherValue;

            // lDY is the vertical step from the discount row to the product row; each hidden row
            // moves the rows after it by this step.
            lDY = lblProduct.Location.Y - lblDiscount.Location.Y;
            // The discount row is hidden when there is no basket info or the discount is zero, and
            // the voucher and transport rows move by one step.
            if (fBasketCreatedInfo == null || fBasketCreatedInfo.orl2Plus1FreeDiscount == 0)
            {
                lblDiscount.Visible = false;
                lblPriceDiscount.Visible = false;
                YMove(lDY, lblVoucher);
                YMove(lDY, lblPriceVoucher);
                YMove(lDY, lblTransport);
                YMove(lDY, lblPriceTransport);
            }
            // Hiding the voucher row moves transport again, so with both rows hidden transport
            // moves by 2 × lDY.
            if (!fOrderInfo.UseVoucher)
            {
                lblVoucher.Visible = false;
                lblPriceVoucher.Visible = false;
                YMove(lDY, lblTransport);
                YMove(lDY, lblPriceTransport);
            }

            if (!fCreateBasketFailed)
            {
                lOrdTotalIncVAT = fBasketCreatedInfo.ordTotalIncVAT;
                lOrdTransportPrice = fBasketCreatedInfo.ordTransportNetTotal;
                lOrl2Plus1FreeDiscount = fBasketCreatedInfo.orl2Plus1FreeDiscount;
                lOrlBasicTotal = fBasketCreatedInfo.orlBasicTotal;
                // The service returns no voucher amount, so it is the remainder. For example,
                // total 500, transport 50, discount 100 and basic 300 give 500 - 50 - 100 - 300 =
                // 50.
                lVoucherValue = lOrdTotalIncVAT - lOrdTransportPrice - lOrl2Plus1FreeDiscount - lOrlBasicTotal;

                lblPriceProduct.Text = fOrderInfo.FormatPrice(lOrlBasicTotal);
                // Each price is right-aligned to lblTotalPrice after its text is set; if
                // lblTotalPrice.Right is 400 and the label's right edge is 380, X grows by 20.
                SetLocation(lblPriceProduct);
                lblPriceDiscount.Text = fOrderInfo.FormatPrice(lOrl2Plus1FreeDiscount);
                SetLocation(lblPriceDiscount);
                lblPriceVoucher.Text = fOrderInfo.FormatPrice(lVoucherValue);
                SetLocation(lblPriceVoucher);
                lblPriceTransport.Text = fOrderInfo.FormatPrice(lOrdTransportPrice);
                SetLocation(lblPriceTransport);
                lblTotalPrice.Text = fOrderInfo.FormatPrice(lOrdTotalIncVAT);
            }
            else
            {
                // On failure every price is hidden. The message gets empty error text when no
                // basket info came back.
                lblPriceProduct.Visible = false;
                lblPriceDiscount.Visible = false;
                lblPriceVoucher.Visible = false;
                lblPriceTransport.Visible = false;
                lblTotalPrice.Visible = false;
                MessageBox.Show(Program.MainForm, String.Format(Properties.Resources.ucOrderSummary_BasketCreatedInfo, fBasketCreatedInfo == null ? "" : GetErrorString((enCreateBasketErrorState)fBasketCreatedInfo.lErrorCode)),
                    Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves a label vertically by aDY pixels, keeping X.
        /// </summary>
        private void YMove(int aDY, Label aLabel)
        {
            Point lPoint = aLabel.Location;
            lPoint.Y += aDY;
            aLabel.Location = lPoint;
        }

        /// <summary>
        /// Shifts a label horizontally so its right edge lines up with lblTotalPrice's right edge.
        /// </summary>
        private void SetLocation(Label aLabel)
        {
            Point lPoint = aLabel.Location;
            lPoint.X += lblTotalPrice.Right - aLabel.Right;
            aLabel.Location = lPoint;
        }


        /// <summary>
        /// Linear search of CountryData; returns "" when no row has the id.
        /// </summary>
        private String GetCountryName(int aCntID)
        {
            int i;

            for (i = 0; i < fOrderInfo.CountryData.Count; i++)
            {
                if (fOrderInfo.CountryData[i].cntID == aCntID)
                {
                    return fOrderInfo.CountryData[i].cntText;
                }
            }
            return "";
        }

        /// <summary>
        /// Builds a BasketInfo from the order state and runs the CreateBasket service call under a
        /// progress dialog. It returns false when the progress run fails or the error code is not
        /// cbsOK. On success it copies ordID and the total into fOrderInfo.
        /// </summary>
        private bool CreateBasket()
        {
            BasketInfo lBasketInfo = new BasketInfo();
            lBasketInfo.subID = fOrderInfo.SubID;
            lBasketInfo.domID = fOrderInfo.DomID;
            lBasketInfo.ofiID = fOrderInfo.OfiID;
            lBasketInfo.crcID = fOrderInfo.CrcID;
            lBasketInfo.ordRealizationDate = fOrderInfo.RealizationDate;
            lBasketInfo.proID = fOrderInfo.Publication.ProID.Value;
            lBasketInfo.pvaID = fOrderInfo.Publication.PvaID;
            lBasketInfo.pubID = fOrderInfo.Publication.ID;
            lBasketInfo.orlQuantity = fOrderInfo.Quantity;
            if (fOrderInfo.UseVoucher)
            {
                lBasketInfo.vouID = fOrderInfo.VouID;
            }
            else
            {
                lBasketInfo.vouID = null;
            }
            lBasketInfo.traID = fOrderInfo.TraID;
            Transports.TransportRow lTransport = fOrderInfo.GetTransport(fOrderInfo.TraID);
            // Payment kind is Other when the chosen transport has a nonzero proCOD. Otherwise,
            // including when no transport row is found, it is Cash.
            if ((lTransport != null) && (lTransport.proCOD != 0))
            {
                lBasketInfo.ordPaymentKind = (int)enPaymentKind.Other;
            }
            else
            {
                lBasketInfo.ordPaymentKind = (int)enPaymentKind.Cash;
            }

            lBasketInfo.ordApplyAgentPoints = 0;
            lBasketInfo.ordApplyBonusPoints = 0;

            Subjects.SubjectRow lFirstSubject = fOrderInfo.SubjectData[0];
            // This replaces the subID taken from fOrderInfo with the subject row's own id; missing
            // address ids are sent as 0.
            lBasketInfo.subID = lFirstSubject.subID;
            lBasketInfo.suhID = lFirstSubject.IssuhIDNull() ? 0 : lFirstSubject.suhID;
            // SameInvAddress is true only for juridical persons.
            lBasketInfo.SameInvAddress = (lFirstSubject.subPersonKind == (int)enPersonKind.JuridicalPerson);
            lBasketInfo.suhinvID = lFirstSubject.IssuhIDInvNull() ? 0 : lFirstSubject.suhIDInv;

            WebServiceDBDelegateWorkerDelegate lFunc = delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
            {
                // The result goes into the field, not a return value. It is read below only after
                // ShowProgress returns true.
                fBasketCreatedInfo = aWebService.CreateBasket(lBasketInfo);
                return true;
            };

            using (var lWorker = new WebServiceDBDelegateWorker(lFunc))
            {
                if (!frmProgress.ShowProgress(Properties.Resources.ucOrderSummary_CreatingBasket, lWorker)) return false;

                if (fBasketCreatedInfo.lErrorCode == (int)enCreateBasketErrorState.cbsOK)
                {
                    fOrderInfo.OrdID = fBasketCreatedInfo.ordID;
                    fOrderInfo.OrdTotalIncVAT = fBasketCreatedInfo.ordTotalIncVAT;
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// Looks up fOrderInfo.TraID rather than aTraID and returns that transport's description,
        /// or "" when none is found.
        /// </summary>
        private String GetTransportName(int? aTraID)
        {
            Transports.TransportRow lData = fOrderInfo.GetTransport(fOrderInfo.TraID);
            if (lData != null)
            {
                return lData.proDescription;
            }
            return "";
        }

        /// <summary>
        /// cbsOK and cbsDoNotRecalculate map to empty text; every other state gets its resource
        /// string.
        /// </summary>
        private String GetErrorString(enCreateBasketErrorState aErr)
        {
            if ((aErr == enCreateBasketErrorState.cbsOK) || (aErr == enCreateBasketErrorState.cbsDoNotRecalculate))
            {
                return "";
            }
            return ModuleResources.ResourceString(aErr);
        }

        public override bool ValidatePage() {
            // The && short-circuits, so a failed basket is never ordered and the page does not
            // validate.
            return !fCreateBasketFailed && OrderBasket();
        }

        /// <summary>
        /// Orders the basket created in SetPageData, stores the returned reference, and refreshes
        /// publication states. It returns false when the progress run fails or the result is not
        /// obsOK, and shows an error box in the second case.
        /// </summary>
        private bool OrderBasket()
        {
            int lRes = 0;
            Program.MainForm.CheckResetUndoBuffer(fOrderInfo.Publication.ID);
            // Captured before the worker runs so SelectPublicationsStates gets this page's
            // synchronization context, not the worker's.
            var lSyncContext = System.Threading.SynchronizationContext.Current;

            WebServiceDBDelegateWorkerDelegate lFunc = delegate(WebServiceDBDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService)
            {
                OrderBasketInfo lOrderInfo = aWebService.OrderBasket(fBasketCreatedInfo.ordID);
                fOrderInfo.OrdReference = lOrderInfo.OrdReference;
                lRes = lOrderInfo.Result;
                CallaViaUtilities.SelectPublicationsStates(lSyncContext, aWebService);
                return true;
            };

            using (var lWorker = new WebServiceDBDelegateWorker(lFunc))
            {
                if (!frmProgress.ShowProgress(Properties.Resources.ucOrderSummary_OrderingBasket, lWorker)) return false;
                if (lRes != (int)enOrderBasketErrorState.obsOK)
                {
                    MessageBox.Show(Program.MainForm, String.Format(Properties.Resources.ucOrderSummary_OrderingBasketError, ModuleResources.ResourceString((enOrderBasketErrorState)lRes)),
                        Zendavio.Controls.Properties.Resources.rsMessageBoxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        private void pnlPublication_Paint(object sender, PaintEventArgs e)
        {
            // Draws the publication tile into the panel's client area with the panel's font.
            RendererPublicationTile.RenderPublication(e.Graphics, fOrderInfo.Publication, false, pnlPublication.ClientRectangle, pnlPublication.Font);
        }

        /// <summary>
        /// Shared by lblTotal and lblTotalPrice: fills a 2-pixel-high grey bar across the label's
        /// full width, starting 3 pixels above its bottom edge.
        /// </summary>
        private void lblTotal_Paint(object sender, PaintEventArgs e)
        {
            Label lLabel = (sender as Label);
            if (lLabel != null)
            {
                using (SolidBrush lColorForLines = new SolidBrush(System.Drawing.Color.FromArgb(197, 197, 197)))
                {
                    e.Graphics.FillRectangle(
                        lColorForLines,
                        lLabel.ClientRectangle.Left,
                        lLabel.ClientRectangle.Bottom - 3,
                        lLabel.ClientRectangle.Width,
                        2);
                }
            }
        }

        /// <summary>
        /// Draws a dotted leader from the end of an item label's text to just before its price
        /// label. Labels with no matching price label draw nothing.
        /// </summary>
        private void lblProduct_Paint(object sender, PaintEventArgs e)
        {
            Label lLabel = (sender as Label);
            if (lLabel == null)
            {
                return;
            }

            Label lLabelPrice = null; 
            
            if (lLabel == lblProduct)
            {
                lLabelPrice = lblPriceProduct;
            }
            else if (lLabel == lblTransport)
            {
                lLabelPrice = lblPriceTransport;
            }
            else if (lLabel == lblVoucher)
            {
                lLabelPrice = lblPriceVoucher;
            }
            else if (lLabel == lblDiscount)
            {
                lLabelPrice = lblPriceDiscount;
            }

            if (lLabelPrice == null)
            {
                return;
            }

            Size lSize = TextRenderer.MeasureText(lLabel.Text, lLabel.Font);
            // The leader starts 3 pixels after the measured text. lEndX turns the price label's
            // position into this label's client coordinates, minus 2 pixels.
            int lLineX = lLabel.ClientRectangle.X + lSize.Width + 3;
            int lEndX = lLabelPrice.Location.X - lLabel.Location.X - 2;
            Rectangle lRect = new Rectangle(lLineX , lLabel.ClientRectangle.Y + lLabel.Height - 3, 1, 2);
            using (SolidBrush lColorForLines = new SolidBrush(Color.FromArgb(195, 195, 195)))
            {
                // Draws 1×2 dots every 5 pixels. With the text 100 wide, lLineX is 103; with the
                // price at X 300 and the label at X 20, lEndX is 278, giving 35 dots at 103, 108,
                // … 273.
                while (lLineX < lEndX)
                {
                    lRect.X = lLineX;
                    lLineX += 5;
                    e.Graphics.FillRectangle(lColorForLines, lRect);
                }
            }
        }
    }
}
