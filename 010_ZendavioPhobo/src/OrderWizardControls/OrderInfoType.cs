using System;
using Zendavio.Phobo.BusLa;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Common;

namespace Zendavio.Phobo.OrderWizardControls {
    /// <summary>
    /// Informace o objednávce
    /// </summary>
    public class OrderInfoType {
        /// <summary>
        /// Informace o vydání
        /// </summary>
        private Publication publication;
        /// <summary>
        /// Informace o vydání
        /// </summary>
        public Publication Publication { get { return publication; } }
        /// <summary>
        /// ID subjektu
        /// </summary>
        public int SubID;
        /// <summary>
        /// ID domény
        /// </summary>
        public int DomID;
        /// <summary>
        /// ID pracoviště
        /// </summary>
        public int OfiID;
        /// <summary>
        /// Zda se jedná o registraci subjektu bez klientské části
        /// </summary>
        public bool Dealer;
        /// <summary>
        /// ID měny
        /// </summary>
        public int CrcID;
        /// <summary>
        /// Zkrácený název měny
        /// </summary>
        public string CrcShortName;
        /// <summary>
        /// Zaokrouhlení fakturace v měně (0/1)
        /// </summary>
        public int CrcInvRoundCode;
        /// <summary>
        /// Limit (počet kusů) pro bezplatné zaslání na prodejnu
        /// </summary>
        public decimal NoTransFeeLimit;
        /// <summary>
        /// Limit pro platbu na dobírku
        /// </summary>
        public decimal CODLimit;
        /// <summary>
        /// Indikuje zda může zákazník zvolit dobírku jako dopravu
        /// </summary>
        public bool CanCOD;
        /// <summary>
        /// Alias facebookového uživatele
        /// </summary>
        public string Alias;
        /// <summary>
        /// Expedice
        /// </summary>
        public DateTime RealizationDate;
        /// <summary>
        /// Typ hromadné (půl)automatické expedice
        /// </summary>
        public enum DoUploadType { None, Single }
        /// <summary>
        /// Počet produktů
        /// </summary>
        public int Quantity = 1;
        /// <summary>
        /// Přihlašovací jméno zákazníka
        /// </summary> 
        public string Login;
        /// <summary>
        /// Heslo zákazníka (nemusí být vyplněno v toplevelu)
        /// </summary>
        public string Password;
        /// <summary>
        /// Slevové kupony.
        /// </summary>
        public string Voucher = "";
        /// <summary>
        /// Ceny
        /// </summary>
        public FullPriceSetInfo[] PriceInfo;
        /// <summary>
        /// Zda je použit slevový kupón
        /// </summary>
        public bool UseVoucher = false;
        /// <summary>
        /// Id slevového kupónu
        /// </summary>
        public int? VouID = null;
        /// <summary>
        /// Stav slevového kupónu
        /// </summary>
        public int VouStatus = 0;
        /// <summary>
        /// Zda poskytuje slevový kupon dopravu zdarma
        /// </summary>
        public bool VouFreeTransport = false;
        /// <summary>
        /// Procenta slevového kupónu
        /// </summary>
        public decimal? VouDiscount = null;
        /// <summary>
        /// Absolutni cena slevového kupónu
        /// </summary>
        public decimal? VouDiscountAbs = null;
        /// <summary>
        /// Zda je slevový kupón je povolen pouze pro první produkt
        /// </summary>
        public bool VouOneOnly = false;


        /// <summary>
        /// Cena za jeden kus pro dané množství
        /// </summary>
        /// <param name="aQuantity">Množství</param>
        /// <param name="aVoucher">Zda má zákazník platný slevový kupón</param>
        /// <returns>Cena</returns>
        public decimal GetUnitPrice(int aQuantity, bool aVoucher) {
            // An empty price table yields a zero unit price rather than an index error; a null
            // table still throws here.
            if (PriceInfo.Length == 0) return 0;
            var retval = PriceInfo[0];
            // When any item is free under the two-plus-one rule, the first tier's pswPrice1 is
            // used directly and the quantity tiers are skipped.
            if (GetFreeQuantity(aQuantity, aVoucher) > 0) return retval.pswPrice1;
            // Tiers are assumed sorted by ascending pswQuanity; the loop keeps the last tier whose
            // threshold does not exceed the quantity and stops at the first one above it.
            for (int i = 1; i < PriceInfo.Length; i++) {
                if (PriceInfo[i].pswQuanity > aQuantity) break;
                retval = PriceInfo[i];
            }
            // The tier price is stored for a batch of pswPriceMult pieces, so dividing gives one
            // piece; for example 250 per 10 pieces gives 25. A zero multiplier throws
            // DivideByZeroException.
            return retval.pswPrice / retval.pswPriceMult;
        }
        /// <summary>
        /// Absolutní sleva
        /// </summary>
        /// <param name="aPrice">Cena zpožka</param>
        /// <param name="aQuantity">Počet</param>
        /// <param name="aVoucher">Zda je použito slevové kupón</param>
        /// <returns>Kolik se odečte od ceny</returns>
        public decimal CalcVoucherAbsolutDiscout(decimal aPrice, int aQuantity, bool aVoucher) {
            decimal voucherAbsoluteDiscount = 0;
            if (aVoucher) {
                // A fixed amount is taken first, but a percentage set on the same voucher
                // overwrites it below.
                if (VouDiscountAbs != null) voucherAbsoluteDiscount = VouDiscountAbs.Value; // Pevna výše
                if (VouDiscount != null) {
                    // With VouOneOnly the percentage applies to a single piece only; otherwise to
                    // the whole line, e.g. price 40, quantity 3, 10 % gives 12 before rounding.
                    if (VouOneOnly)
                        voucherAbsoluteDiscount = NumericUtils.CustomRound(aPrice * VouDiscount.Value / 100, CrcInvRoundCode); // Procenta jen z jednoho kusu
                    else
                        voucherAbsoluteDiscount = NumericUtils.CustomRound(aPrice * aQuantity * VouDiscount.Value / 100, CrcInvRoundCode);// Procenta se počítají ze závěrečné částky
                }
            }
            return voucherAbsoluteDiscount;
        }
        /// <summary>
        /// Absolutní sleva
        /// </summary>
        /// <param name="aUnitPrice">Jednotková cena</param>
        /// <param name="aQuantity">Počet</param>
        /// <param name="aVoucher">Zda je použito slevové kupón</param>
        /// <returns>Kolik se odečte od ceny</returns>
        public decimal Calc2plus1AbsolutDiscount(decimal aUnitPrice, int aQuantity, bool aVoucher) {
            // The result is negative (unit price times free pieces), so it is added to the total
            // rather than subtracted, unlike the voucher discount.
            return -aUnitPrice * GetFreeQuantity(aQuantity, aVoucher);
        }
        /// <summary>
        /// Počet zdarma
        /// </summary>
        /// <param name="aQuantity">Počet</param>
        /// <param name="aVoucher">Zda je použito slevové kupón</param>
        /// <returns>Počet zdarma</returns>
        public int GetFreeQuantity(int aQuantity, bool aVoucher) {
            // Dealers, percentage vouchers and price tables without the flag on the first tier
            // never get free pieces.
            if (Dealer) return 0; //2+1 NE
            if (aVoucher && VouDiscount != null) return 0; //2+1 NE
            if (PriceInfo.Length == 0) return 0;
            if (!PriceInfo[0].Is2Plus1Free) return 0;
            // Every third piece is free, using integer division: 5 pieces give 1 free, 6 give 2,
            // fewer than 3 give none.
            int retval = aQuantity / 3;
            return retval;
        }
        /// <summary>
        /// Naformatovaný řetězec s cenou
        /// </summary>
        /// <param name="aPrice">Cena</param>
        /// <returns>Cena s označením měny</returns>
        public string FormatPrice(decimal aPrice) {
            // Whole koruna amounts are shown as "120,- Kč"; other currencies and fractional
            // amounts use the default decimal text with the short name appended.
            if (CrcShortName == "Kč" && decimal.ToInt32(aPrice) == aPrice) return decimal.ToInt32(aPrice).ToString() + ",- " + CrcShortName;
            return aPrice.ToString() + " " + CrcShortName;
        }
        /// <summary>
        /// Celková cena s DPH kterou má zaplatit zákazník
        /// </summary>
        public decimal OrdTotalIncVAT;
        /// <summary>
        /// Interni omkentar objednavky
        /// </summary>
        public string OrdReference;
        /// <summary>
        /// ID vybraného způsobu dopravy
        /// </summary>
        public int? TraID = null;
        /// <summary>
        /// ID objednávky (pokud je již vytvořená)
        /// </summary>
        public int? OrdID = null;
        /// <summary>
        /// Vrací záznam transportu
        /// </summary>
        /// <param name="aTraID">ID způsobu dopravy</param>
        /// <returns>Záznam dopravy nebo null</returns>
        public Transports.TransportRow GetTransport(int? aTraID) {
            // A null ID, or one not present in the loaded transports, returns null; TransportsData
            // must be loaded before a non-null ID is passed.
            if (aTraID != null) {
                for (int i = 0; i < TransportsData.Rows.Count; i++) {
                    if (TransportsData[i].traID == aTraID.Value) return TransportsData[i];
                }
            }
            return null;
        }
        /// <summary>
        ///  Konstruktor
        /// </summary>
        /// <param name="aPublication">Základní identifikační údaje vydání</param>
        public OrderInfoType(Publication aPublication) {
            publication = aPublication;
        }
        /// <summary>
        /// Zda byla již načtena informace o subjektu
        /// </summary>
        public bool SubjectReaded;
        /// <summary>
        /// Informace o subjektu
        /// </summary>
        public Subjects.SubjectDataTable SubjectData;
        /// <summary>
        /// Informace o zemích
        /// </summary>
        public Countries.CountryDataTable CountryData;
        /// <summary>
        /// Seznam dostupných způsobů dopravy
        /// </summary>
        public Transports.TransportDataTable TransportsData;
    }
}
