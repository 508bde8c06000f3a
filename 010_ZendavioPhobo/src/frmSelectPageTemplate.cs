/*
 * Runs a modal dialog in which the user picks a page template and a design style (color variant)
 * for one publication page, and reports the choice through a TemplateChange. The static
 * SelectPageTemplate entry creates the form and calls InitSelectorData before ShowDialog. That
 * order is required because the Load handler reads the design styles, track labels and page fields
 * that InitSelectorData fills. InitSelectorData loads the template pictures, encodes the page's
 * images as bit masks and builds one trackbar position per non-empty picture-count bucket. Moving
 * the trackbar or changing the color calls ShowTemplates, which lists the matching templates split
 * into suitable and available groups by IsTemplateSuitable; OK, a double-click or Enter then
 * writes the selection through FillTemplateChange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.BrimeRel;
using Zendavio.Phobo.Properties;
using Designer = Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    public partial class frmSelectPageTemplate : frmCommon
    {
        /// <summary>
        /// Kind of change the chosen template makes relative to the page, decided by GetChangedType
        /// and stored in TemplateChange.Changed.
        /// </summary>
        public enum ChangedType
        {
            /// <summary>
            /// Same template, variant and design style as the page already has.
            /// </summary>
            None,
            /// <summary>
            /// Different template or variant, or the page was not using automatic variants.
            /// </summary>
            Template,
            /// <summary>
            /// Same template and variant, only the design style ID differs.
            /// </summary>
            ColorVariant
        };


        //-----------------------------------------------------------------------------------------------------------------------
        private const Int32 cMoreCnt4       = 4;
        /// <summary>
        /// Horizontal padding of the trackbar: GetTickRect subtracts twice this from its width and
        /// offsets the first tick by half of it (6, by integer division).
        /// </summary>
        private const Int32 cPaddingX       = 13;
        private const Int32 cTextOffsetX    = -7;

  

        //-----------------------------------------------------------------------------------------------------------------------

        private PageTemplatePictureList fPageTemplatePictureList;
        /// <summary>
        /// Page side derived from the page's LeftRight in InitSelectorData and copied into
        /// TemplateChange.Pos.
        /// </summary>
        private ChangeTemplatePagePosition fCurrentPagePos;
        /// <summary>
        /// Picture count of the page; compared with each template's count in IsTemplateSuitable and
        /// used by Load to pick the starting trackbar position.
        /// </summary>
        private Int32 fCurrentPagePictureCount;
        private enPageTemplateSuitable fCurrentPageSuitable;
        /// <summary>
        /// Template ID of the page; ShowTemplates preselects the item with this ID and
        /// GetChangedType compares the choice with it.
        /// </summary>
        private Int32 fCurrentPagePageTemplateID;
        private Boolean fCurrentPageAutoVariants;
        /// <summary>
        /// Variant index of the page, -1 standing for a Standard template; used together with the
        /// template ID for preselection and change detection.
        /// </summary>
        private Int32 fCurrentPageVariantIndex;
        /// <summary>
        /// Design style of the page, null when none is set; Load selects its index in the combo
        /// box.
        /// </summary>
        private Int32? fCurrentPageDesignStyleID;
        /// <summary>
        /// Set by the static entry; makes Load start on the double-page position even when the page
        /// itself is not a double page.
        /// </summary>
        private Boolean fSelectDouble;
        private DesignStyles fDesignStyles;

        /// <summary>
        /// Labels of the trackbar positions in order: "0", "1", "2", "3", the localized "more" text
        /// and "D", each present only when matching templates exist, so a trackbar value is an
        /// index into this list.
        /// </summary>
        private Collection<String> fTrackValues;
        /// <summary>
        /// Result holder from the caller; FillTemplateChange fills it and the static entry stores
        /// the dialog result in it.
        /// </summary>
        private TemplateChange fTemplateChange;

        /// <summary>
        /// One bit per image with the first image in the highest bit: the mask marks images with a
        /// negative ImageDataID, the variant marks those of them that are portrait. Filled by
        /// PrepareBits.
        /// </summary>
        private Int32 fCurrentPageMask;
        private Int32 fCurrentPageVariant;        
        /// <summary>
        /// The same bits with unmarked positions squeezed out and the marked ones packed into the
        /// low end, plus the number of marked images; IsTemplateSuitable uses them for templates
        /// with fewer pictures than the page.
        /// </summary>
        private Int32 fCurrentPageMaskCompr; 
        private Int32 fCurrentPageVariantCompr;
        private Int32 fCurrentPagePictureCountCompr;

        /// <summary>
        /// Names of the two list view groups; FillTemplateChange tests an item's group name against
        /// the available one to set AutoVariant.
        /// </summary>
        private String cSuitableGroupName = "grpSuitable";
        private String cAvailableGroupName = "grpAvailable";

        //-----------------------------------------------------------------------------------------------------------------------
        public static void SelectPageTemplate(DataPublicationPage aPage, Int32 aVariantIndex, List<Designer.EdPhoboImage> aImages, Int32 aDegID, Boolean aNoDoublePage, ref TemplateChange aTemplateChange)
        {
            // Same as the full overload with aSelectDouble false, so the dialog starts on the
            // page's own picture count.
            SelectPageTemplate(aPage, aVariantIndex, aImages, aDegID, aNoDoublePage, ref aTemplateChange, false);
        }

        //-----------------------------------------------------------------------------------------------------------------------
        public static void SelectPageTemplate(DataPublicationPage aPage, Int32 aVariantIndex, List<Designer.EdPhoboImage> aImages, Int32 aDegID, Boolean aNoDoublePage, ref TemplateChange aTemplateChange, Boolean aSelectDouble)
        {
            // The using block disposes the form only after ShowDialog has returned and the result
            // has been stored.
            using (frmSelectPageTemplate lWindow = new frmSelectPageTemplate())
            {
                lWindow.fTemplateChange = aTemplateChange;
                lWindow.fSelectDouble = aSelectDouble;
                // Must run before ShowDialog, which raises Load; Load depends on everything this
                // call fills.
                lWindow.InitSelectorData(aPage, aVariantIndex, aImages, aDegID, aNoDoublePage);
                // Cancel, by button or Escape through CancelButton, gives DialogResult.Cancel; OK
                // is set only by handlers that managed to fill the change.
                lWindow.fTemplateChange.Result = lWindow.ShowDialog(WinFormsUtils.MainForm);
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        public frmSelectPageTemplate()
        {
            InitializeComponent();

            // The list starts empty and is loaded by InitSelectorData; the renderer set next draws
            // the owner-drawn tiles.
            fPageTemplatePictureList = new PageTemplatePictureList();
            livTemplates.ListViewItemRenderer = new RendererPageTemplate();
            fTrackValues = new Collection<String>();

            BackColor = ApplicationConfig.cWizardBackgroundColor;

            // Starts keyboard focus on the template list.
            ActiveControl = livTemplates;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void frmSelectPageTemplate_Load(Object sender, EventArgs e)
        {
            // Restores the window position and size saved by the FormClosed handler, with the
            // designer values as defaults.
            Location = ApplicationConfig.GetFormConfig(this, "window_location", Location);
            Size = new Size(ApplicationConfig.GetFormConfig(this, "window_size", new Point(Size)));

            // The info panel is a debug aid; UpdateInfoPanel does nothing while it is hidden.
            pnlInfo.Visible = ApplicationConfig.gShowDebugInfo;


            cbxColors.Enabled = fDesignStyles.Styles.Count > 0;
            // Selecting the page's style may raise SelectedIndexChanged, which fills the list for
            // the trackbar's current value before the loop below picks the real position.
            cbxColors.SelectedIndex = fDesignStyles.IndexOfStyle(fCurrentPageDesignStyleID);

            String lValue = "";
            if (fSelectDouble || fCurrentPageSuitable == enPageTemplateSuitable.DoublePage)  //Velky pozor - pokud je layout 
                                                                                             //strnky connected, neznamena to, ze lze doubling
            { 
                lValue = "D";
            }
            else
            {
                // Compared as text with the track labels; a count with no label of its own finds
                // no match and leaves the trackbar and list as they are.
                lValue = fCurrentPagePictureCount.ToString();
            }

            // ShowTemplates is called directly because assigning the value the trackbar already
            // has raises no ValueChanged; when the value does change, the list is simply filled
            // twice.
            for (Int32 lIndex = 0; lIndex < fTrackValues.Count; lIndex++)
            {
                if (fTrackValues[lIndex] == lValue)
                {
                    traPages.Value = lIndex;
                    ShowTemplates(lIndex);
                    break;
                }
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void frmSelectPageTemplate_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // Stores the position and size that the Load handler reads back, then calls
            // LocalUpdate.
            ApplicationConfig.SetFormConfig(this, "window_location", Location);
            ApplicationConfig.SetFormConfig(this, "window_size", new Point(Size));
            ApplicationConfig.LocalUpdate();
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void ShowTemplates(Int32 aValue)
        {
            // Groups are cleared as well because FillListView adds both groups again on every
            // call.
            livTemplates.Items.Clear();
            livTemplates.Groups.Clear();
            
            Int32? lDstID = null;
            // With no combo selection lDstID stays null, and GetTemplates then falls back to the
            // first design style.
            if (cbxColors.SelectedIndex != -1)
            {
                lDstID = ((DesignStyle)cbxColors.Items[cbxColors.SelectedIndex]).DstID;
            }

            // aValue is an index into fTrackValues; an index past its end, as with the single
            // position kept when there are no labels, leaves the list empty.
            if (aValue < fTrackValues.Count)
            {
                if (fTrackValues[aValue] == "D")
                {
                    // Double-page position: every picture count, double-page templates only.
                    FillListView(lDstID, 0, Int32.MaxValue, true);
                }
                else if (fTrackValues[aValue] == Zendavio.Phobo.Properties.Resources.frmSelectPageTemplate_more)
                {
                    // The "more" position covers 4 pictures and up, the same range
                    // InitSelectorData used to decide whether that position exists.
                    FillListView(lDstID, cMoreCnt4, Int32.MaxValue, false);
                }
                else
                {
                    // Any other label is a single count, e.g. "2" lists templates with exactly 2
                    // pictures.
                    Int32 lPictureCnt = Int32.Parse(fTrackValues[aValue]);
                    FillListView(lDstID, lPictureCnt, lPictureCnt, false);
                }
            }

            Boolean lFind = false;
            PageTemplatePicture lPtp;
            // Preselects the page's current template: a Standard template matches only when the
            // page's variant index is -1, any other must also have the same variant.
            foreach (ListViewItem lItem in livTemplates.Items)
            {
                lPtp = (PageTemplatePicture)((RListViewItem)lItem).Data;
                if (lPtp.PgtID == fCurrentPagePageTemplateID)
                {
                    if ((lPtp.PgtInteligence == enPageTemplateInteligence.Standard && fCurrentPageVariantIndex == -1)
                            || (lPtp.PgtInteligence != enPageTemplateInteligence.Standard && lPtp.PtpVariant == fCurrentPageVariantIndex))
                    {
                        lFind = true;
                        lItem.Selected = true;
                        lItem.EnsureVisible();
                        break;
                    }
                }
            }
                        
            // Falls back to the first item; selecting raises SelectedIndexChanged, which enables
            // OK and refreshes the info panel.
            if (!lFind && livTemplates.Items.Count > 0)
            {
                livTemplates.Items[0].Selected = true;
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        public void InitSelectorData(DataPublicationPage aPage, Int32 aVariantIndex, 
                                    List<Designer.EdPhoboImage> aImages, Int32 aDegID, Boolean aNoDoublePage)
        {
            // Copies the page state that Load, ShowTemplates, IsTemplateSuitable and
            // GetChangedType compare against.
            fCurrentPagePictureCount = aPage.PictureCount;
            fCurrentPageVariantIndex = aVariantIndex;
            // Any side other than LeftPage counts as Right.
            fCurrentPagePos = (aPage.LeftRight == enPageTemplateSuitable.LeftPage) ? ChangeTemplatePagePosition.Left : ChangeTemplatePagePosition.Right;
            fCurrentPageSuitable = aPage.Suitable;
            fCurrentPagePageTemplateID = aPage.PageTemplateID;
            fCurrentPageAutoVariants = aPage.AutoVariants;

            // When a left page uses a layout meant only for right pages, or the opposite, the
            // image order is reversed so the highest bit below comes from the other end;
            // List.Reverse changes the caller's list in place.
            if ((aPage.LeftRight == enPageTemplateSuitable.LeftPage && aPage.Suitable == enPageTemplateSuitable.OnlyRightPage) ||
                (aPage.LeftRight == enPageTemplateSuitable.RightPage && aPage.Suitable == enPageTemplateSuitable.OnlyLeftPage))
            {
                aImages.Reverse();
            }

            // The bits must exist before any list is filled, because FillListView groups items
            // through IsTemplateSuitable.
            PrepareBits(aImages, out fCurrentPageMask, out fCurrentPageVariant, out fCurrentPageMaskCompr, out fCurrentPageVariantCompr, out fCurrentPagePictureCountCompr);

            fDesignStyles = new DesignStyles(aDegID);
            fCurrentPageDesignStyleID = aPage.DesignStyleID;

            // The page side picks which stored script condition is passed to LoadTemplateVariants.
            String lScript = "";
            if (aPage.LeftRight == enPageTemplateSuitable.LeftPage)
            {
                lScript = DBClient.ScriptList.GetScript("PTS Select PageTemplatePictures left page condition");
            }
            else
            {
                lScript = DBClient.ScriptList.GetScript("PTS Select PageTemplatePictures right page condition");
            }
            fPageTemplatePictureList.LoadTemplateVariants(aDegID, aNoDoublePage, lScript);


            Int32 lTrackMaximum = 0;

            // Buckets are counted with the first design style, or with none when there are no
            // styles, not with the page's own style, so a position can exist whose list is empty
            // for another style.
            Int32? lDstID = null;
            if (fDesignStyles.Styles.Count > 0)
            {
                lDstID = fDesignStyles.Styles[0].DstID;
            }

            // Zero-picture bucket; when it is empty the "no picture" label is hidden since no
            // position exists for it.
            Collection<PageTemplatePicture> lPtps = GetTemplates(lDstID, 0, 0, false);
            if (lPtps.Count != 0)
            {
                fTrackValues.Add("0"); 
                lTrackMaximum++;

            }
            else
            {
                lblNoPicture.Visible = false;
            }

            // Single counts 1 to 3 follow, then 4 and up as "more"; none include double-page
            // templates because BelongsToTab requires the double-page flag to match.
            lPtps = GetTemplates(lDstID, 1, 1, false);
            if (lPtps.Count != 0)
            { 
                fTrackValues.Add("1"); 
                lTrackMaximum++; 
            }

            lPtps = GetTemplates(lDstID, 2, 2, false);
            if (lPtps.Count != 0)
            { 
                fTrackValues.Add("2"); 
                lTrackMaximum++; 
            }

            lPtps = GetTemplates(lDstID, 3, 3, false);
            if (lPtps.Count != 0)
            { 
                fTrackValues.Add("3"); 
                lTrackMaximum++; 
            }

            lPtps = GetTemplates(lDstID, 4, Int32.MaxValue, false);
            if (lPtps.Count != 0)
            { 
                fTrackValues.Add(Zendavio.Phobo.Properties.Resources.frmSelectPageTemplate_more); 
                lTrackMaximum++; 
            }

            // Double-page bucket of any count, always the last position, which lets
            // lblDoublePage_MouseClick jump to the maximum. Example: templates with 1 and 2
            // pictures plus a double page give labels "1", "2", "D" and a maximum of 2.
            lPtps = GetTemplates(lDstID, 0, Int32.MaxValue, true);
            if (lPtps.Count != 0)
            { 
                fTrackValues.Add("D"); 
                lTrackMaximum++; 
            }
            else
            {
                lblDoublePage.Visible = false;
            }

            // Keeps the maximum at 0 or above when no bucket has templates; the single position
            // then has no label.
            if (lTrackMaximum == 0)
            {
                lTrackMaximum = 1;
            }

            traPages.Minimum = 0;
            traPages.Maximum = lTrackMaximum - 1;

            // Tick labels are painted by lblTicks_Paint, so the label's own text is cleared.
            lblTicks.Text = "";

            // Combo items are the DesignStyle objects themselves; ShowTemplates casts them back to
            // read DstID and cbxColors_DrawItem to read ColID.
            fDesignStyles = new DesignStyles(aDegID);
            cbxColors.Items.Clear();
            for (Int32 i = 0; i < fDesignStyles.Styles.Count; i++)
            {
                cbxColors.Items.Add(fDesignStyles.Styles[i]);
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void PrepareBits(List<Designer.EdPhoboImage> aImages, out Int32 aMask, out Int32 aVariant, out Int32 aMaskCompr, out Int32 aVariantCompr, out Int32 fCurrentPagePictureCountCompr)
        {
            // All outputs start at zero and stay so for no images or more than 8; with a zero mask
            // IsTemplateSuitable accepts every non-Standard template.
            aMask = 0;
            aVariant = 0;                       
            aMaskCompr = 0; 
            aVariantCompr = 0; 
            fCurrentPagePictureCountCompr = 0;

            if (aImages.Count == 0)
            {
                return;
            }

            if (aImages.Count > 8)
            {
                return;
            }

            // The first image gets the highest of Count bits; e.g. 3 images use bits 4, 2 and 1.
            Int32 lBit = 1 << (aImages.Count - 1);

            for (Int32 i = 0; i < aImages.Count; i++)
            {
                // Only images with a negative ImageDataID are marked; their picture is fetched
                // from the cache and counted as portrait when its height exceeds its width after
                // the source rotation.
                if (aImages[i].ImageDataID.HasValue)
                {
                    if (aImages[i].ImageDataID < 0)
                    {
                        aMask |= lBit;
                        Int32 lImageDataID = aImages[i].ImageDataID.Value;
                        EdPicture lOriginalPicture = EdPictures.PicturesCache.GetPicture(lImageDataID);
                        Size ProperSize = lOriginalPicture.GetProperSize(aImages[i].SourceRotation);
                        if (ProperSize.Height > ProperSize.Width)
                        {
                            aVariant |= lBit;
                        }
                    }
                }
                lBit >>= 1;
            }

            // Same start value as above, since subtraction binds tighter than the shift.
            lBit = 1 << aImages.Count - 1;

            // Walks from the top bit down: a set bit is kept, a clear bit shifts everything
            // collected so far one place right, squeezing that position out. Example: mask 101
            // with variant 001 gives mask 11, variant 01 and count 2; mask 100 gives 1 and count
            // 1.
            for (; lBit != 0; lBit >>= 1)
            {
                if ((lBit & aMask) != 0)
                {
                    aMaskCompr |= lBit;
                    aVariantCompr |= lBit & aVariant;
                    fCurrentPagePictureCountCompr++;
                }
                else
                {
                    aMaskCompr >>= 1;
                    aVariantCompr >>= 1;
                }
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void FillListView(Int32? aDstID, Int32 aMinImageCnt, Int32 aMaxImageCnt, Boolean aDoublePage)
        {
            Collection<PageTemplatePicture> lPtps = GetTemplates(aDstID, aMinImageCnt, aMaxImageCnt, aDoublePage);
            if (lPtps.Count == 0)
            {
                return;
            }

            // Both groups are added even if one stays empty; their indexes 0 and 1 are the ones
            // used below.
            livTemplates.Groups.Add(cSuitableGroupName, Zendavio.Phobo.Properties.Resources.ucPageTemplateSelector_GroupSuitable);
            livTemplates.Groups.Add(cAvailableGroupName, Zendavio.Phobo.Properties.Resources.ucPageTemplateSelector_GroupAvailable);

            Int32 lSuitableGroupIndex = 0;
            Int32 lAvailableGroupIndex = 1;
            

            //Pridani vsech znamych sablon
            for (Int32 i = 0; i < lPtps.Count; i++)
            {
                RListViewItem lItem = new RListViewItem(lPtps[i]);
                if (IsTemplateSuitable(lPtps[i]))
                {
                    lItem.Group = livTemplates.Groups[lSuitableGroupIndex];
                }
                else
                {
                    lItem.Group = livTemplates.Groups[lAvailableGroupIndex];
                }
                livTemplates.Items.Add(lItem);
            }
           

            // The tile size comes from the first template's thumbnail and applies to all tiles.
            Int32 lWidth = lPtps[0].Thumbnail.Width;
            Int32 lHeight = lPtps[0].Thumbnail.Height;
            livTemplates.TileSize = RendererPageTemplate.TileSize(lWidth, lHeight);
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private Collection<PageTemplatePicture> GetTemplates(Int32? aDstID, Int32 aMinImageCnt, Int32 aMaxImageCnt, Boolean aDoublePage)
        {
            Collection<PageTemplatePicture> lPtps = new Collection<PageTemplatePicture>();
            foreach (PageTemplatePicture lPtp in fPageTemplatePictureList)
            {
                Boolean lPagTemplBoubling = lPtp.PgtSuitable == enPageTemplateSuitable.DoublePage;
                Int32 lPagTemplImageCount = lPtp.PgtPictureCount;

                //Podminka designu existuje-li v seznamu
                if (aDstID.HasValue)
                {
                    // A template without a design style never matches a requested style.
                    if (lPtp.DstID.HasValue && aDstID.Value == lPtp.DstID.Value)
                    {
                        //OK
                    }
                    else
                    {
                        continue;
                    }
                }

                //Predvolba defaultniho designu a v aktualni sablone ten styl nebyl forced
                if (!aDstID.HasValue && fDesignStyles.Styles.Count > 0)
                {
                    // Without a requested style the first style of the list filters; only when
                    // there are no styles at all does every template pass this step.
                    Int32 lDstID1 = fDesignStyles.Styles[0].DstID;
                    Int32? lDstID2 = lPtp.DstID;
                    if (lDstID1 == lDstID2)
                    {
                        //OK
                    }
                    else
                    {
                        continue;
                    }
                }

                if (BelongsToTab(lPagTemplImageCount, lPagTemplBoubling, aMinImageCnt, aMaxImageCnt, aDoublePage))
                {
                    lPtps.Add(lPtp);
                }
            }
            return lPtps;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private Boolean BelongsToTab(Int32 aPictures, Boolean aDoublePage, Int32 aShowMinImageCnt, Int32 aShowMaxImageCnt, Boolean aShowDoublePage)
        {
            // True when the picture count lies in the inclusive range and the double-page flag
            // equals the requested one; e.g. min 4, max Int32.MaxValue, not double, accepts a
            // 6-picture single-page template.
            return ((aPictures >= aShowMinImageCnt) && (aPictures <= aShowMaxImageCnt) && (!(aDoublePage ^ aShowDoublePage)));
        }

        //-----------------------------------------------------------------------------------------------------------------------
        protected Boolean IsTemplateSuitable(PageTemplatePicture aPageTemplate)
        {
            // Standard templates are never grouped as suitable.
            if (aPageTemplate.PgtInteligence == enPageTemplateInteligence.Standard)
            {
                return false;
            }

            Int32 lMask;
            Int32 lVariant;
            Int32 lDiff;

            // A template with at least as many pictures as the page is compared with the full
            // bits, a smaller one with the compressed bits that hold only the marked images.
            if (aPageTemplate.PgtPictureCount >= fCurrentPagePictureCount)
            {
                lDiff = aPageTemplate.PgtPictureCount - fCurrentPagePictureCount;
                lMask = fCurrentPageMask;
                lVariant = fCurrentPageVariant;
            }
            else
            {
                lDiff = aPageTemplate.PgtPictureCount - fCurrentPagePictureCountCompr;
                lMask = fCurrentPageMaskCompr;
                lVariant = fCurrentPageVariantCompr;
            }

            // Aligns the bits to the template's picture count; e.g. page mask 101 and variant 001
            // against a 4-picture template become 1010 and 0010.
            if (lDiff > 0)
            {
                lMask <<= lDiff;
                lVariant <<= lDiff;
            }
            else if (lDiff < 0)
            {
                lMask >>= -lDiff;
                lVariant >>= -lDiff;            
            }
            
            Int32 lPtVariant = EdCommon.GetVariantCode(aPageTemplate.PgtInteligence, aPageTemplate.PtpVariant);
            if (aPageTemplate.PtpMirror)
            {
                lPtVariant = EdCommon.MirrorVariantCode(lPtVariant, aPageTemplate.PgtPictureCount);
            }

            // Marked positions must equal the template's code bit for bit, unmarked ones are
            // ignored because the variant never has a bit outside the mask. With mask 1010 and
            // variant 0010, code 0110 passes and 1110 fails.
            if ((lPtVariant & lMask) == lVariant)
            {
                return true;
            }
            return false;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void traPages_ValueChanged(Object sender, EventArgs e)
        {
            // Refills the list for the new position, then moves focus back from the trackbar to
            // the list.
            ShowTemplates(traPages.Value);
            ActiveControl = livTemplates;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void lblTicks_Paint(Object sender, PaintEventArgs e)
        {
            if (fTrackValues.Count == 0)
            {
                return;
            }

            Point lTickPos = new Point();
            Rectangle lTickRect = new Rectangle();

            // One tick per trackbar position, i.e. Maximum - Minimum + 1.
            Int32 lPositionCnt = traPages.Maximum - traPages.Minimum;
            for (Int32 i = 0; i < lPositionCnt + 1; i++)
            {
                lTickRect = GetTickRect(i);

                lTickPos.X = lTickRect.X;
                lTickPos.Y = lTickRect.Y;

                // "0" and "D" get no painted tick because their positions have their own labels,
                // lblNoPicture and lblDoublePage.
                if (i < fTrackValues.Count && fTrackValues[i] != "0" && fTrackValues[i] != "D")
                {
                    TextRenderer.DrawText(e.Graphics, fTrackValues[i], lblTicks.Font, lTickPos, lblTicks.ForeColor);
                }
            }           
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void lblTicks_MouseClick(Object sender, MouseEventArgs e)
        {
            if (fTrackValues.Count == 0)
            {
                return;
            }

            {
                Rectangle lTickRect;

                Int32 lPositionCnt = traPages.Maximum - traPages.Minimum;
                
                for (Int32 i = 0; i < lPositionCnt + 1; i++)
                {
                    
                    // Same skip rule and rectangles as the paint handler, so only painted labels
                    // react; the trackbar change then refills the list.
                    if (i < fTrackValues.Count && fTrackValues[i] != "0" && fTrackValues[i] != "D")
                    {
                        lTickRect = GetTickRect(i);

                        if (lTickRect.Contains(e.Location))
                        {
                            traPages.Value = i + traPages.Minimum;
                        }
                    }
                }
                
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void lblNoPicture_MouseClick(Object sender, MouseEventArgs e)
        {
            // Position 0 is "0" whenever this label is shown, since the label is hidden when no
            // zero-picture templates exist.
            traPages.Value = traPages.Minimum;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void lblDoublePage_MouseClick(Object sender, MouseEventArgs e)
        {
            traPages.Value = traPages.Maximum;
        }
       
        //-----------------------------------------------------------------------------------------------------------------------
        private Rectangle GetTickRect(Int32 aIndex)
        {
            // Tick X is the trackbar's left client edge plus half the padding plus an even share
            // of the width without padding; e.g. width 226 and 4 positions give 200, and index 2
            // lands at 6 + 133 = 139.
            Int32 lTrackWidth = traPages.Width - (cPaddingX * 2);
            Int32 lPositionCnt = traPages.Maximum - traPages.Minimum;
                       
            Point lTickPos;
            Size lTickSize;
            
            Rectangle lTrackRect = traPages.ClientRectangle;
            lTickPos = new Point(lTrackRect.X, lblTicks.ClientRectangle.Y);
            
            lTickPos.X += cPaddingX / 2;
            // With a single position the division is skipped and the tick stays at the start.
            if (lPositionCnt > 0)
            {
                lTickPos.X += (lTrackWidth * aIndex) / lPositionCnt;
            }
            
            // The hit box is as wide as a "0" and as tall as the label.
            lTickSize = TextRenderer.MeasureText("0", lblTicks.Font);

            return new Rectangle(lTickPos.X, lTickPos.Y, lTickSize.Width, lblTicks.Height);
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void livTemplates_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            if (FillTemplateChange())
            {
                DialogResult = DialogResult.OK;
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void livTemplates_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) confirms like OK; Handled stops further handling of the key.
            if (e.KeyChar == 13 && FillTemplateChange())
            {
                DialogResult = DialogResult.OK;
                e.Handled = true;
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void livTemplates_SelectedIndexChanged(Object sender, EventArgs e)
        {
            btnOK.Enabled = livTemplates.SelectedIndices.Count > 0;
            UpdateInfoPanel();
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void btnOK_Click(Object sender, EventArgs e)
        {
            if (FillTemplateChange())
            {
                DialogResult = DialogResult.OK;
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private Boolean FillTemplateChange()
        {
            // Nothing is written unless exactly one item is selected, and the callers then leave
            // DialogResult unchanged.
            if (livTemplates.SelectedIndices.Count != 1) 
            {
                return false;
            }

            RListViewItem lItem = (RListViewItem)livTemplates.Items[livTemplates.SelectedIndices[0]];
            PageTemplatePicture lPTP = (PageTemplatePicture)lItem.Data;

            Int32 lVariantIndex = (lPTP.PgtInteligence == enPageTemplateInteligence.Standard) ? -1 : lPTP.PtpVariant;

            fTemplateChange.TemplateID = lPTP.PgtID;
            fTemplateChange.VariantIndex = lVariantIndex;
            // AutoVariant is false only for a non-Standard template taken from the available
            // group, i.e. one IsTemplateSuitable rejected.
            fTemplateChange.AutoVariant = ((lPTP.PgtInteligence == enPageTemplateInteligence.Standard) || (lItem.Group.Name != cAvailableGroupName));
            fTemplateChange.DstID = lPTP.DstID;
            fTemplateChange.Pos = fCurrentPagePos;
            
            fTemplateChange.Changed = GetChangedType(lPTP);

            return true;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private ChangedType GetChangedType(PageTemplatePicture lPTP)
        {
            // Template differences win over a style difference, and a page not using automatic
            // variants always counts as a template change.
            if (!fCurrentPageAutoVariants || fCurrentPagePageTemplateID != lPTP.PgtID)
            {
                return ChangedType.Template;
            }

            if ((lPTP.PgtInteligence == enPageTemplateInteligence.Standard && fCurrentPageVariantIndex != -1)
                    || (lPTP.PgtInteligence != enPageTemplateInteligence.Standard && fCurrentPageVariantIndex != lPTP.PtpVariant))
            {
                return ChangedType.Template;
            }

            // Comparing the nullable IDs with != treats null against a value as different and two
            // nulls as equal, e.g. page style null and template style 5 give ColorVariant.
            if ((fCurrentPageDesignStyleID == null && lPTP.DstID != null)
                || (fCurrentPageDesignStyleID != null && lPTP.DstID == null)
                || (fCurrentPageDesignStyleID == null && lPTP.DstID != null)
                || (fCurrentPageDesignStyleID != lPTP.DstID))
            {
                return ChangedType.ColorVariant;
            }

            return ChangedType.None;
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void cbxColors_DrawItem(Object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // The focus rectangle is drawn only when the state is exactly Selected, not when other
            // flags are combined with it.
            if (e.State == DrawItemState.Selected)
            {
                e.DrawFocusRectangle();
            }

            // The index is -1 when there is no item to draw.
            if (e.Index >= 0)
            {
                DesignStyle lStyle = (DesignStyle)cbxColors.Items[e.Index];
                Color lColor = Color.White;
                // A style without a color ID is shown white.
                if (lStyle.ColID != null)
                {
                    lColor = EdColor.GetColor(lStyle.ColID.Value);
                }

                Rectangle lRect = Rectangle.Inflate(e.Bounds, -2, -2);
                using (SolidBrush lBrush = new SolidBrush(lColor))
                {
                    e.Graphics.FillRectangle(lBrush, lRect);
                }
                using (Pen lPen = new Pen(Color.FromArgb(192, 192, 192)))
                {
                    // Shrinks the border by one pixel because DrawRectangle covers one pixel past
                    // the width and height.
                    lRect.Width -= 1;
                    lRect.Height -= 1;
                    e.Graphics.DrawRectangle(lPen, lRect);
                }
            }
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void cbxColors_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // A new style changes which templates GetTemplates lets through, so the current
            // position is listed again.
            ShowTemplates(traPages.Value);
        }

        //-----------------------------------------------------------------------------------------------------------------------
        private void UpdateInfoPanel()
        {
            if (!pnlInfo.Visible)
            {
                return;
            }

            // Prefixes are reset first so that without a single selection the labels show no stale
            // values.
            lblName.Text = "Template: ";
            lblSuitable.Text = "Suitable: ";
            lblMirror.Text = "Mirror: ";
            lblInteligence.Text = "Inteligence: ";
            lblVariant.Text = "Variant: ";

            if (livTemplates.SelectedIndices.Count != 1)
            {
                return;
            }

            RListViewItem lItem = (RListViewItem)livTemplates.Items[livTemplates.SelectedIndices[0]];
            PageTemplatePicture lPTP = (PageTemplatePicture)lItem.Data;

            lblName.Text += lPTP.PgtName + " (ID:" + lPTP.PgtID + ")";
            lblSuitable.Text += ModuleResources.ResourceString(lPTP.PgtSuitable);
            lblMirror.Text += lPTP.PtpMirror.ToString();
            lblInteligence.Text += ModuleResources.ResourceString(lPTP.PgtInteligence);
            lblVariant.Text += lPTP.PtpVariant;
        }
    }
}
