/*
 * Performs layout edits on the current publication: recoloring a page, swapping the template of a
 * page or spread, retheming the whole publication, placing or unplacing all album pictures, and
 * changing the product variant's page count. Database writes go through DataPublication.DBClient
 * inside ExecuteInTransaction, and the editing methods hand back an undo step through an out
 * parameter. That step reads old values before a change and current values after it.
 * ChangePageTemplate is the shared core: it builds a fresh container from a template's XML, moves
 * the old frames' picture bindings and texts into it in order, and removes what it moved from the
 * caller's lists. Whatever is left is passed to UnplaceImages, which releases the pictures that no
 * longer fit. Throughout, a frame whose ImageDataID is negative is treated as bound to an album
 * picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using System.Xml;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.BusLa;
using Zendavio.BrimeRel;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.SQL.Calroren;
using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.Common.ZLib;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Holds only static operations. Shared state lives in DataPublication's static members
    /// (GPublication, the page lists and DBClient) and in the editor reached through UndoBuffer.
    /// </summary>
    public class PublicationOperation
    {
        /// <summary>
        /// Applies design style aDstID to one page of the spread shown in aMultiPage and stores the
        /// page's new dstID and layout. The page's template, picture count and other fields stay as
        /// they are.
        /// </summary>
        public static void ChangeColorVariant(EdContainerMultiPage aMultiPage, DataPublicationPage aPage, int aDstID, MultipageHelper aMultipageHelper, out ChangeTemplateUndoStep aUndoStep)
        {
            // Stays null when the page is not in this container or the style has no XID, which
            // tells the caller that nothing was changed.
            aUndoStep = null;
            int lContainerIndex = aMultiPage.PageIndexByPageID(aPage.PageID);
            if (lContainerIndex < 0) 
            {
                return;
            }
            EdContainerPageItem lContainerPageItem = aMultiPage.Pages[lContainerIndex];
            // The container's color API works with XIDs, so the style ID is converted first. An ID
            // without an XID stops the method before any change is made.
            Nullable<int> lDstXID = DesignStyles.GetXIDByID(aDstID);
            if (!lDstXID.HasValue)
            {
                return;
            }
            aUndoStep = new ChangeTemplateUndoStep();
            ChangeTemplatePage lStep = aUndoStep.AddChangeTemplateStep(aPage.PageID, aPage.MultipageIndex);
            // The old values must be captured before the container or the database is touched, so
            // that undo can restore them.
            lStep.ReadOldValues();
            // A LeftRight page carries a spread template, so the style is applied across both
            // halves.
            bool lLeftRight = (aPage.Suitable == enPageTemplateSuitable.LeftRight);
            // The in-memory container and the helper's style override are both updated before the
            // transaction opens. SaveMultipageEx then serializes the new colors.
            aMultiPage.SetColorStyleByXID(lContainerPageItem, lDstXID.Value, lLeftRight);
            aMultipageHelper.OverrideStyleID(aPage.PageID, aDstID);
            DataPublication.DBClient.Query.ExecuteInTransaction(
                delegate()
                {
                    DataPublication.DBClient.AssignQueryCommandText("CVS Update Page.dstID");
                    DataPublication.DBClient.Query.Parameters.Add("ppgID", lContainerPageItem.PageID);
                    DataPublication.DBClient.Query.Parameters.Add("dstID", aDstID);
                    DataPublication.DBClient.Query.Execute();
                    DataPublication.SaveMultipageEx(lContainerPageItem.PageID, null, aMultiPage, aMultipageHelper);
                    // Current values are recorded last, after the save. Only the style and the
                    // container differ from the old snapshot.
                    lStep.SetCurrValues(aPage.PictureCount, (int)aPage.Suitable, (int)aPage.Inteligence, aPage.PageTemplateID, Convert.ToInt32(aPage.AutoVariants), aDstID, aMultiPage);
                });
        }

       
        /// <summary>
        /// Applies template aPageTemplateID to one page of a spread, or merges two pages into one
        /// spread, or splits a spread. It returns the album pictures that were unplaced because
        /// they no longer fit. The mode comes from the template and the right page. A LeftRight
        /// template over two ordinary pages merges them. A non-LeftRight template, when the right
        /// page is a DoublePage placeholder, splits the spread. Anything else rewrites only the
        /// page chosen by aPos. If a LeftRight template is requested without a right page, the
        /// method returns null with an empty undo step.
        /// </summary>
        public static Collection<AlbumPicture> ChangeMultipageTemplate(
            EdContainerMultiPage aMultiPage,
            int aPageTemplateID,
            Nullable<int> aDstID,
            int aVariantIndex, 
            bool aAutoVariant, 
            int aDegIDInner, 
            DataPublicationPage aPageL, 
            DataPublicationPage aPageR,
            ChangeTemplatePagePosition aPos,
            AlbumPictureList aAlbumPictures, 
            MultipageHelper aMultipageHelper,
            out ChangeTemplateUndoStep aUndoStep)
        {
            // Assigned at the end of the transaction delegate. It stays null when the delegate
            // returns early.
            Collection<AlbumPicture> lToUnplacePictures = null;
            ChangeTemplateUndoStep lUndoStep = new ChangeTemplateUndoStep();
            DataPublication.DBClient.Query.ExecuteInTransaction(
            delegate()
            {
                DataPublication.DBClient.AssignQueryCommandText("SelectPageTemplateInfo");
                DataPublication.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
                int lPictCount;
                enPageTemplateSuitable lSuitable;
                enPageTemplateInteligence lInteligence; 
                using (IDataReader lReader = DataPublication.DBClient.Query.ExecuteReader())
                {
                    // A missing template row aborts the whole change with an exception that names
                    // the template ID.
                    if (!lReader.Read())
                    {
                        throw new ApplicationException(string.Format("Page template not found (ID ={0})", aPageTemplateID));
                    }
                    lPictCount = Convert.ToInt32(lReader["pgtPictureCount"]);
                    // Enum.ToObject turns the raw column value into the enum, whatever integer
                    // type the reader returns.
                    lSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]);
                    lInteligence = (enPageTemplateInteligence)Enum.ToObject(typeof(enPageTemplateInteligence), lReader["pgtInteligence"]);
                }
                ChangeTemplateMode lMode = ChangeTemplateMode.Page2Page;
                if (lSuitable == enPageTemplateSuitable.LeftRight)
                {
                    // A spread template needs both halves, so without a right page nothing is
                    // changed.
                    if (aPageR == null)
                    {
                        return;
                    }
                    // If the right page is already a DoublePage placeholder, the spread is already
                    // merged. The mode stays Page2Page, and only the page chosen by aPos is
                    // rewritten.
                    if (aPageR.Suitable != enPageTemplateSuitable.DoublePage)
                    {
                        lMode = ChangeTemplateMode.Pages2DoublePage;
                    }
                }
                else
                {
                    // A single-page template over a merged spread means the spread has to be split
                    // back into two pages.
                    if ((aPageR != null) &&
                        (aPageR.Suitable == enPageTemplateSuitable.DoublePage))
                    {
                        lMode = ChangeTemplateMode.DoublePage2Pages;
                    }
                }

                // In merge and split modes the template goes onto the left page first. lPage2 is
                // set only in those two modes, so it is null in Page2Page.
                DataPublicationPage lPage;
                DataPublicationPage lPage2 = null;
                if (lMode == ChangeTemplateMode.DoublePage2Pages ||
                    lMode == ChangeTemplateMode.Pages2DoublePage)
                {
                    lPage = aPageL;
                    lPage2 = aPageR;
                }
                else
                {
                    if (aPos == ChangeTemplatePagePosition.Left)
                    {
                        lPage = aPageL;
                    }
                    else
                    {
                        lPage = aPageR;
                    }
                }
                
                aMultiPage.CheckPageID(lPage.PageID);
                List<EdPhoboImage> lImages = aMultiPage.GetPhoboImageListByPageID(lPage.PageID);
                List<EdPhoboText> lTexts = aMultiPage.GetPhoboTextList(lPage.PageID);
                // A Portrait page on the RightMost side and a Landscape page on the LeftMost side
                // are laid out mirrored, so their lists are reversed before mapping.
                // ChangePageTemplate applies the same test to the template's lists and mirrors the
                // result.
                if (
                (((lPage.Suitable == enPageTemplateSuitable.Portrait) && (lPage.LeftRight == enPageTemplateSuitable.RightMost)) ||
                ((lPage.Suitable == enPageTemplateSuitable.Landscape) && (lPage.LeftRight == enPageTemplateSuitable.LeftMost)))
                )
                {
                    lImages.Reverse();
                    lTexts.Reverse();
                }

                if (lMode == ChangeTemplateMode.Pages2DoublePage)
                {
                    aMultiPage.CheckPageID(lPage2.PageID);
                    List<EdPhoboImage> lImages2 = aMultiPage.GetPhoboImageListByPageID(lPage2.PageID);
                    List<EdPhoboText> lTexts2 = aMultiPage.GetPhoboTextList(lPage2.PageID);
                    if (
                    (((lPage2.Suitable == enPageTemplateSuitable.Portrait) && (lPage2.LeftRight == enPageTemplateSuitable.RightMost)) ||
                    ((lPage2.Suitable == enPageTemplateSuitable.Landscape) && (lPage2.LeftRight == enPageTemplateSuitable.LeftMost)))
                    )
                    {
                        lImages2.Reverse();
                        lTexts2.Reverse();
                    }
                    for (int i = 0; i  < lImages2.Count; i++)
                    {
                        // Each item taken from the right page has its Order raised by 1000000. As
                        // long as the left page's orders stay below that value, the right page's
                        // items rank after the left page's items in the merged lists.
                        lImages2[i].Order += 1000000; 
                        lImages.Add(lImages2[i]);
                    }
                    for (int i = 0; i < lTexts2.Count; i++)
                    {
                        lTexts2[i].Order += 1000000;
                        lTexts.Add(lTexts2[i]);
                    }
                }
                
                // The helper must carry the new style before ChangePageTemplate runs, because
                // ChangePageTemplate uses the helper as its context for scaling and text layout.
                aMultipageHelper.OverrideStyleID(lPage.PageID, aDstID);
                // ChangePageTemplate removes from lImages and lTexts every element it maps onto
                // the template. Whatever remains afterwards is surplus.
                ChangePageTemplate(aPageTemplateID, lSuitable, lInteligence, lPictCount, aVariantIndex, aDstID, aAutoVariant, lPage, lImages, lTexts, aAlbumPictures, aMultipageHelper, lUndoStep.AddChangeTemplateStep(lPage.PageID, lPage.MultipageIndex));
               
                // save
                EdContainerMultiPage lMultiPage;
                if (lMode == ChangeTemplateMode.Page2Page)
                {
                    // The spread is reloaded from the editor after the page XML changed, and the
                    // reloaded container is the one that gets saved.
                    lMultiPage = PublicationEditor.LoadSpreadEditor(lPage.MultipageIndex);

                    if (lMultiPage == null)
                    {
                        throw new ApplicationException("ChangeTemplate failed");
                    }
                    DataPublication.SaveMultipageEx(lPage.PageID, (lPage2 == null ? null : (Nullable<int>)lPage2.PageID), lMultiPage, aMultipageHelper);
                }
                else if (lMode == ChangeTemplateMode.Pages2DoublePage)
                {
                    // The right page gets its own undo entry because it is turned into a not-used
                    // placeholder.
                    ChangeTemplatePage lUndoRightPage = lUndoStep.AddChangeTemplateStep(aPageR.PageID, aPageR.MultipageIndex);
                    lUndoRightPage.ReadOldValues();

                    // unplace right
                    DataPublication.DBClient.AssignQueryCommandText("UpdatePublicationPage to NotUsed");
                    DataPublication.DBClient.Query.Parameters.Add("ppgID", aPageR.PageID);
                    DataPublication.DBClient.Query.Execute();
                    // The placeholder's current values are an empty DoublePage: no pictures,
                    // template, style or layout.
                    lUndoRightPage.SetCurrValues(0, (int)enPageTemplateSuitable.DoublePage, 0, null, 0, null, null);
                    // The page object is updated in memory as well, so later checks on Suitable
                    // see the merged spread.
                    aPageR.Suitable = enPageTemplateSuitable.DoublePage;
                    // save left
                    lMultiPage = PublicationEditor.LoadSpreadEditor(lPage.MultipageIndex);
                    if (lMultiPage == null)
                    {
                        throw new ApplicationException("ChangeTemplate failed");
                    }
                    DataPublication.SaveMultipageEx(lPage.PageID, null, lMultiPage, aMultipageHelper);

                }
                else if (lMode == ChangeTemplateMode.DoublePage2Pages)
                {
                    // The frames still bound in lImages, left over after the left page took what
                    // its template could hold, decide how large the right template must be.
                    // Example: a spread has five bound frames and one empty frame, and the left
                    // template has three frames. The empty frame is dropped and three bound frames
                    // are mapped, which leaves two. Zero is raised to one so that a template is
                    // always requested.
                    int lRightSideTemplatePictCount = 0;
                    for (int i = 0; i < lImages.Count; i ++)
                    {
                        Nullable<int> lPctID = lImages[i].ImageDataID;
                        if (lPctID.HasValue)
                        {
                            if (lPctID.Value < 0)
                            {
                                lRightSideTemplatePictCount++;
                            }
                        }
                    }
                    if (lRightSideTemplatePictCount == 0)
                    {
                        lRightSideTemplatePictCount++;
                    }
                    // The right template is chosen by the leftover picture count and the inner
                    // design aDegIDInner. Its details are then read in the same way as the first
                    // template's.
                    int lNewTemplateID = DataPublication.GetBestRightTemplate(lRightSideTemplatePictCount, aDegIDInner);

                    DataPublication.DBClient.AssignQueryCommandText("SelectPageTemplateInfo");
                    DataPublication.DBClient.Query.Parameters.Add("pgtID", lNewTemplateID);
                    using (IDataReader lReader = DataPublication.DBClient.Query.ExecuteReader())
                    {
                        if (!lReader.Read())
                        {
                            throw new ApplicationException(string.Format("Page template not found (ID ={0})", lNewTemplateID));
                        }
                        lPictCount = Convert.ToInt32(lReader["pgtPictureCount"]);
                        lSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), lReader["pgtSuitable"]);
                        lInteligence = (enPageTemplateInteligence)Enum.ToObject(typeof(enPageTemplateInteligence), lReader["pgtInteligence"]);
                    }
                    aMultipageHelper.OverrideStyleID(aPageR.PageID, aDstID);
                    // Passing no variant index lets ChangePageTemplate choose a variant from the
                    // template's intelligence. The right page takes the leftovers, and anything it
                    // cannot hold is unplaced below.
                    ChangePageTemplate(lNewTemplateID, lSuitable, lInteligence, lPictCount, null, aDstID, aAutoVariant, aPageR, lImages, lTexts, aAlbumPictures, aMultipageHelper, lUndoStep.AddChangeTemplateStep(aPageR.PageID, aPageR.MultipageIndex));
                    // save dbl
                    lMultiPage = PublicationEditor.LoadSpreadEditor(lPage.MultipageIndex);
                    if (lMultiPage == null)
                    {
                        throw new ApplicationException("ChangeTemplate failed");
                    }
                    // After a split, both page IDs are saved, because each half is now an ordinary
                    // page again.
                    DataPublication.SaveMultipageEx(lPage.PageID, aPageR.PageID, lMultiPage, aMultipageHelper);
                }
                // Runs in every mode. Any frame still bound in lImages loses its picture, and that
                // picture is returned to the caller.
                lToUnplacePictures = UnplaceImages(lImages, aAlbumPictures, lUndoStep.UnplacedImages);
            });
            aUndoStep = lUndoStep;
            return lToUnplacePictures;
        }


        /// <summary>
        /// Rewrites one page from a template. It updates the page row, loads the template XML
        /// scaled to the context, moves bound pictures and texts from aPhoboImages and aPhoboTexts
        /// into the template's frames in order, sets style and variant, and fits the pictures. It
        /// then mirrors and positions the page where needed and stores the result in aPage.Xml.
        /// Every caller runs it inside a transaction. It consumes the two lists: mapped elements
        /// are removed, and the rest stay for the caller to unplace.
        /// </summary>
        private static void ChangePageTemplate(
            int aPageTemplateID, enPageTemplateSuitable aSuitable, enPageTemplateInteligence aInteligence, int aPictCount,
            Nullable<int> aVariantIndex, 
            Nullable<int> aDstID,
            bool aAutoVariant, 
            DataPublicationPage aPage, 
            List<EdPhoboImage> aPhoboImages, 
            List<EdPhoboText> aPhoboTexts,
            AlbumPictureList aAlbumPictures,
            IMultipageContext aMultipageContext,
            ChangeTemplatePage aChangeTemplateStep
            )
        {
            // The old values are read before the UPDATE below overwrites them.
            aChangeTemplateStep.ReadOldValues();

            DataPublication.DBClient.AssignQueryCommandText("UpdatePublicationPage");
            DataPublication.DBClient.Query.Parameters.Add("ppgID", aPage.PageID);
            DataPublication.DBClient.Query.Parameters.Add("ppgPictureCount", aPictCount);
            DataPublication.DBClient.Query.Parameters.Add("ppgSuitable", aSuitable);
            DataPublication.DBClient.Query.Parameters.Add("ppgInteligence", aInteligence);
            DataPublication.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
            DataPublication.DBClient.Query.Parameters.Add("ppgAutoVariants", aAutoVariant ? 1 : 0);
            DataPublication.DBClient.Query.Parameters.Add("dstID", aDstID);
            DataPublication.DBClient.Query.Execute();

            byte[] lTemplateXml = null;
            DataPublication.DBClient.AssignQueryCommandText("Select PagetTemplateXML by pgtID");
            DataPublication.DBClient.Query.Parameters.Add("pgtID", aPageTemplateID);
            DataPublication.DBClient.Query.Execute(
                delegate()
                {
                    using (IDataReader lReader = DataPublication.DBClient.Query.ExecuteReader())
                    {
                        if (!lReader.Read())
                        {
                            throw new ApplicationException(string.Format("Page template not found (ID ={0})", aPageTemplateID));
                        }
                        // Template XML is stored compressed, so it is unpacked before EdXMLReader
                        // parses it.
                        lTemplateXml = (byte[])ZLib.DecompressDBData(lReader["ptxXML"]);
                    }
                });
            EdXMLReader lXmlReader = new EdXMLReader();
            EdContainerMultiPage lTemplateMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lTemplateXml);
            lTemplateMultiPage.TagComponents(aPage.PageID);
            // Template coordinates are scaled by the context's X and Y factors so that the frames
            // match the publication's size.
            lTemplateMultiPage.Scale(aMultipageContext.ScaleFactorX, aMultipageContext.ScaleFactorY);
            
            lTemplateMultiPage.PerformFittingFixed(-1);
            
            List<EdPhoboImage> lTemplateImages = lTemplateMultiPage.GetPhoboImageListByPageID(0);
            List<EdPhoboText> lTemplateTexts = lTemplateMultiPage.GetPhoboTextList(0);
                       
            // This is the same side test the callers apply to the old lists, so old and template
            // elements are paired in the same direction.
            if (
            (((aSuitable == enPageTemplateSuitable.Portrait) && (aPage.LeftRight == enPageTemplateSuitable.RightMost)) ||
            ((aSuitable == enPageTemplateSuitable.Landscape) && (aPage.LeftRight == enPageTemplateSuitable.LeftMost)))
            )
            {
                lTemplateImages.Reverse();
                lTemplateTexts.Reverse();
            }

            // remove extra pictures
            if (lTemplateImages.Count < aPhoboImages.Count)
            {
                // Walking from the end, empty frames (no ID, or a positive ID) are dropped
                // together with the text at the same index, until the counts match. Frames with an
                // ID of zero or below are kept, even if that leaves more than the template holds.
                // Example: the template has 2 frames and the old list is [bound, empty, bound,
                // empty]. Index 3 goes, index 2 is kept, index 1 goes, the count reaches 2 and the
                // loop stops.
                for (int i = aPhoboImages.Count - 1; i >= 0; i--)
                {
                    Nullable<int> lPictureID = aPhoboImages[i].ImageDataID;
                    if (lPictureID.HasValue)
                    {
                        if ((lPictureID.Value <= 0))
                        {
                            continue;
                        }
                    }
                                
                    if (i < aPhoboTexts.Count)
                    {
                        aPhoboTexts.RemoveAt(i);
                    }
                    aPhoboImages.RemoveAt(i);
                    if (aPhoboImages.Count == lTemplateImages.Count)
                    {
                        break;
                    }
                }
            }
                            

            // set databindings
            Nullable<int> lPictureIDNew;
            // Each template frame takes the first remaining old frame, bound or not, and that old
            // frame is removed from the list. Only a bound old frame (negative ID) passes its
            // picture on, so an empty old frame leaves its template frame empty. The loop ends
            // when either list runs out.
            for (int i = 0; (aPhoboImages.Count > 0) && (i < lTemplateImages.Count); )
            {
                lPictureIDNew = aPhoboImages[0].ImageDataID;
                if (lPictureIDNew.HasValue)
                {
                    if (lPictureIDNew.Value < 0)
                    {
                        lTemplateImages[i].SetDatabinding(aPhoboImages[0].OimID.Value, lPictureIDNew.Value, aPhoboImages[0].SourceRotation);
                        // The album picture is moved to this page both in memory
                        // (PublicationPageIDNew) and in its OfflineImage row. The undo entry keeps
                        // the page it was on before.
                        AlbumPicture lPicture = aAlbumPictures.FindByID(aPhoboImages[0].OimID.Value);
                        aChangeTemplateStep.Images.Add(lPicture.ID, aPage.PageID, lPicture.PublicationPageID);
                        DataPublication.DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
                        DataPublication.DBClient.Query.Parameters.Add("oimID", lPicture.ID);
                        lPicture.PublicationPageIDNew = aPage.PageID;
                        DataPublication.DBClient.Query.Parameters.Add("ppgID", lPicture.PublicationPageIDNew);
                        DataPublication.DBClient.Query.Execute();
                    }
                }
                aPhoboImages.RemoveAt(0);
                i++;
            }
                            
            // set text
            
            for (int i = 0; (aPhoboTexts.Count > 0) && (i < lTemplateTexts.Count); )
            {
                // An empty old text leaves the template's own text in place. A non-empty one
                // replaces it, and its flow document XML and overflow state are rebuilt with the
                // context.
                if (aPhoboTexts[0].Text != "")
                {
                    lTemplateTexts[i].Text = aPhoboTexts[0].Text;
                    FlowDocument lFlowDoc = new FlowDocument();
                    lTemplateTexts[i].GenerateFlowDocument(lFlowDoc, aMultipageContext);
                    lTemplateTexts[i].FlowDocumentXML = WPFUtils.GetFlowDocumentXML(lFlowDoc);
                    lTemplateTexts[i].UpdateOverflow(aMultipageContext);
                }
                aPhoboTexts.RemoveAt(0);
                i++;
            }
            
            // The style is applied only when one is given and maps to an XID. Otherwise the
            // template keeps its own colors.
            if (aDstID.HasValue)
            {
                Nullable<int> lDstXID = DesignStyles.GetXIDByID(aDstID);
                if (lDstXID.HasValue)
                {
                    lTemplateMultiPage.SetColorStyleByXID(lTemplateMultiPage.Pages[0], lDstXID.Value, aSuitable == enPageTemplateSuitable.LeftRight);
                }
            }
            
            // With no variant index, a variant is chosen from the template's intelligence. A given
            // index is stored on the page and is pushed down to the components unless it is -1.
            if (!aVariantIndex.HasValue)
            {
                lTemplateMultiPage.SetProperVariant(lTemplateMultiPage.Pages[0], aInteligence);
            }
            else
            {
                lTemplateMultiPage.Pages[0].VariantIndex = aVariantIndex.Value;
                if ((aVariantIndex.Value != -1) || !aVariantIndex.HasValue)
                {
                    lTemplateMultiPage.SetVariantToComponents(-1, aVariantIndex.Value);
                }
            }
            
            // paint images
            for (int i = 0; i < lTemplateImages.Count; i++)
            {
                // Only bound frames (negative ID) are fitted, and only when the picture cache
                // returns the picture. Empty frames are skipped.
                Nullable<int> lImageID = lTemplateImages[i].ImageDataID;
                if (lImageID.HasValue)
                {
                    if (lImageID.Value >= 0)
                    {
                        continue;
                    }

                    EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lImageID.Value);
                    if (lPicture != null)
                    {
                        lTemplateImages[i].PerformFitting(lPicture, lTemplateImages[i].SourceRotation);
                    }
                }
            }

            lTemplateMultiPage.AssignNewGuids();
            if (
            (((aSuitable == enPageTemplateSuitable.Portrait) && (aPage.LeftRight == enPageTemplateSuitable.RightMost)) ||
            ((aSuitable == enPageTemplateSuitable.Landscape) && (aPage.LeftRight == enPageTemplateSuitable.LeftMost)))
            )
            {
                // Mirroring comes after mapping and fitting and uses the same side test that
                // reversed the lists, so the mapped content ends up on the correct side.
                lTemplateMultiPage.MirrorPage();
            }
            
            // SET PAGEPOSX
            if (lTemplateMultiPage.Pages.Count == 1)
            {
                // A single-page container is told which side it sits on: 1 for the RightMost side
                // and -1 otherwise. Every component except the container itself gets the same
                // value.
                int lPagePosX;
                if (aPage.LeftRight == enPageTemplateSuitable.RightMost)
                {
                    lPagePosX = 1;
                }
                else
                {
                    lPagePosX = -1;
                }
                lTemplateMultiPage.Pages[0].PagePosX = lPagePosX;
                lTemplateMultiPage.EnumComponents(delegate(EdComponent aComponent)
                    {
                        if (aComponent == lTemplateMultiPage)
                        {
                            return;
                        }
                        aComponent.PagePosX = lPagePosX;
                    });
            }
            // END SET PAGEPOSX
            

            aPage.Xml = (byte[])ZLib.DecompressDBData(DataPublication.GetMultipageData(aPage.PageID, lTemplateMultiPage));
            // aPage.Xml now holds the new layout uncompressed. Suitable follows the template, and
            // the callers' later checks read it.
            aPage.Suitable = aSuitable;

            // Current values are recorded after all changes, so the undo step has both snapshots.
            aChangeTemplateStep.SetCurrValues(aPictCount, (int)aSuitable, (int)aInteligence, aPageTemplateID, aAutoVariant ? 1 : 0, aDstID, lTemplateMultiPage);

        }

        /// <summary>
        /// Releases every album picture bound to a frame in aPhoboImages, that is, every frame with
        /// a negative ImageDataID. The pictures are marked unplaced in memory and in the database,
        /// each one gets an undo entry, and the released pictures are returned. The result is empty
        /// if no frame was bound.
        /// </summary>
        public static Collection<AlbumPicture> UnplaceImages(List<EdPhoboImage> aPhoboImages, AlbumPictureList aAlbumPictures, ChangeTemplateImages aUndoImages)
        {
            Collection<AlbumPicture> lResult = new Collection<AlbumPicture>();
            // The first pass looks up each picture and clears the frame bindings. All database
            // writes happen in the second pass, so a bound frame whose OimID has no album picture
            // throws before any row is unplaced.
            for (int i = 0; i < aPhoboImages.Count; i++)
            {
                Nullable<int> lPictureIDNew = aPhoboImages[i].ImageDataID;
                if (lPictureIDNew.HasValue)
                {
                    if (lPictureIDNew.Value < 0)
                    {
                        AlbumPicture lPicture = aAlbumPictures.FindByID(aPhoboImages[i].OimID.Value);
                        if (lPicture == null)
                        {
                            throw new ApplicationException("Picture not found");
                        }
                        lResult.Add(lPicture);
                        aPhoboImages[i].ClearDatabinding();
                    }
                }
            }
            for (int i = 0; i < lResult.Count; i ++)
            {
                AlbumPicture lPicture = lResult[i];
                lPicture.PublicationPageIDNew = null;
                DataPublication.DBClient.AssignQueryCommandText("Unplace OfflineImage");
                DataPublication.DBClient.Query.Parameters.Add("oimID", lPicture.ID);
                DataPublication.DBClient.Query.Execute();
                // The picture's new page is already null at this point, so the undo entry pairs
                // the unplaced state with the page the picture was on before.
                aUndoImages.Add(lPicture.ID, lPicture.PublicationPageIDNew, lPicture.PublicationPageID);
            }
            return lResult;
        }


        /// <summary>
        /// Tells ChangeMultipageTemplate how to treat the spread. Page2Page rewrites one page,
        /// Pages2DoublePage merges two pages into one spread template, and DoublePage2Pages splits
        /// a spread template back into two pages.
        /// </summary>
        private enum ChangeTemplateMode
        {
            Page2Page,
            Pages2DoublePage,
            DoublePage2Pages
        }

        /// <summary>
        /// Moves the whole publication to the theme in aPublication.TheID. Every page is rebuilt
        /// with the best-matching template from the theme's cover or inner design, and every
        /// touched spread is saved again, all in one transaction. Pictures that no longer fit are
        /// unplaced and recorded in the returned undo step.
        /// </summary>
        public static void TransformPublication(Publication aPublication, out TransformPublicationUndoStep aUndoStep)
        {
            aUndoStep = null;
            Product lProduct = aPublication.Product;
            // TheID must be set. The theme's designs provide both template lists and the default
            // styles.
            ProductTheme lNewTheme = ProductTheme.ReadTheme(lProduct.ID, aPublication.TheID.Value);
            DataPublication lPublicationData = new DataPublication();
            lPublicationData.ReadPublication(aPublication);
            bool lCoverOnly = false;
            DataPublicationPageList lPageList = DataPublication.GPublicationPageList;
            PageTemplateList lCoverTemplates = null;
            if (lNewTheme.CoverDesignID != null)
            {
                lCoverTemplates = PageTemplateList.Load((int)lNewTheme.CoverDesignID);
            }
            PageTemplateList lInnerTemplates = null;
            if (!lCoverOnly)
            {
                lInnerTemplates = PageTemplateList.Load(lNewTheme.DesignID);
            }
            // The first style of each design becomes that design's default. A design with no
            // styles leaves the default null, and pages then keep their template colors.
            Nullable<int> lDstIDBody = null;
            DesignStyles lDT = new DesignStyles(lNewTheme.DesignID);
            if (lDT.Styles.Count > 0)
            {
                lDstIDBody = lDT.Styles[0].DstID;
            }
            Nullable<int> lDstIDCover = null;
            if (lNewTheme.CoverDesignID != null)
            {
                lDT = new DesignStyles((int)lNewTheme.CoverDesignID);
                if (lDT.Styles.Count > 0)
                {
                    lDstIDCover = lDT.Styles[0].DstID;
                }
            }

            TransformPublicationUndoStep lUndoStep = new TransformPublicationUndoStep(aPublication, lNewTheme);

            DataPublication.DBClient.Query.ExecuteInTransaction(delegate()
            {
                DataPublication.DBClient.AssignQueryCommandText("Transform Publication");
                DataPublication.DBClient.Query.Parameters.Add("pubID", aPublication.ID);
                DataPublication.DBClient.Query.Parameters.Add("proID", aPublication.ProID);
                DataPublication.DBClient.Query.Parameters.Add("pvaID", aPublication.PvaID);
                DataPublication.DBClient.Query.Parameters.Add("theID", lNewTheme.ID);
                DataPublication.DBClient.Query.Parameters.Add("degIDInner", lNewTheme.DesignID);
                DataPublication.DBClient.Query.Parameters.Add("degIDCover", lNewTheme.CoverDesignID);
                DataPublication.DBClient.Query.Parameters.Add("pubResolution", lNewTheme.Resolution);
                DataPublication.DBClient.Query.Execute();
                StandaloneMultipageHelper lMultipageHelper = new StandaloneMultipageHelper(aPublication.ID, EdCoordinateConvertor.enDrawingMode.SourceCoords);
                Collection<int> lMIndexes = new Collection<int>();
                // Pages are handled in list order. DoublePage placeholders are skipped, and each
                // spread index touched is noted once for the second pass.
                for (int i = 0; i < lPageList.Count; )
                {
                    DataPublicationPage lPage = lPageList[i];
                    if (lPage.Suitable == enPageTemplateSuitable.DoublePage)
                    {
                        i++;
                        continue;
                    }

                    if (lCoverOnly && !lPage.CoverPage)
                    {
                        i++;
                        continue;
                    }
                    if (!lMIndexes.Contains(lPage.MultipageIndex))
                    {
                        lMIndexes.Add(lPage.MultipageIndex);
                    }
                    EdXMLReader lXmlReader = new EdXMLReader();
                    EdContainerMultiPage lMultiPage = (EdContainerMultiPage)lXmlReader.ReadXML(lPage.Xml);
                    lMultiPage.TagComponents(lPage.PageID);
                    List<EdPhoboImage> lSelImages = lMultiPage.GetPhoboImageListByPageID(0);
                    List<EdPhoboText> lSelTexts = lMultiPage.GetPhoboTextList(0);
                    PageTemplate lPageTemplate;
                    PageTemplate lPageTemplate2;
                    Nullable<int> lDstID;
                    if (lPage.CoverPage)
                    {
                        // GetBestTemplates chooses by the page's current frame and text counts. A
                        // second template means the content must be split across this page and the
                        // next one in the list.
                        lCoverTemplates.GetBestTemplates(lPage, lSelImages.Count, lSelTexts.Count, out lPageTemplate, out lPageTemplate2);
                        lDstID = lDstIDCover;
                    }
                    else
                    {
                        lInnerTemplates.GetBestTemplates(lPage, lSelImages.Count, lSelTexts.Count, out lPageTemplate, out lPageTemplate2);
                        lDstID = lDstIDBody;
                    }
                    
                    Nullable<int> lVariantIndex = null;
                    // The current variant is kept only when all of these hold: the page is not on
                    // auto variants, it has an explicit variant, and the new template has the same
                    // intelligence, other than None. CheckVariantIndex then drops the variant if
                    // the new picture count cannot hold it.
                    if ((!lPage.AutoVariants) && (lMultiPage.Pages[0].VariantIndex != -1))
                    {
                        if (lPageTemplate.PgtInteligence == lPage.Inteligence)
                        {
                            if (lPageTemplate.PgtInteligence != enPageTemplateInteligence.None)
                            {
                                lVariantIndex = CheckVariantIndex(lMultiPage.Pages[0].VariantIndex, lPageTemplate.PictureCount, lPageTemplate.PgtInteligence);
                            }
                        }
                    }

                    // Before each ChangePageTemplate call the helper is switched to the page and
                    // its style, because it serves as the scaling and text context.
                    lMultipageHelper.SetPage(lPage.CoverPage, lPage.PageID, lDstID, null, null);
                    ChangePageTemplate(
                        lPageTemplate.PgtID, lPageTemplate.PgtSuitable, lPageTemplate.PgtInteligence, lPageTemplate.PictureCount, lVariantIndex, lDstID, lPage.AutoVariants, lPage, lSelImages, lSelTexts, aPublication.AlbumPictures,
                        lMultipageHelper, 
                        lUndoStep.AddChangeTemplateStep(lPage.PageID, lPage.MultipageIndex));
                    // The next page in the list takes whatever the first template left in
                    // lSelImages and lSelTexts. i moves past that page so it is not processed
                    // twice, and its variant is chosen automatically.
                    if (lPageTemplate2 != null)
                    {
                        i++;
                        lPage = lPageList[i];
                        lMultipageHelper.SetPage(lPage.CoverPage, lPage.PageID, lDstID, null, null);
                        lVariantIndex = null;
                        ChangePageTemplate(lPageTemplate2.PgtID, lPageTemplate2.PgtSuitable, lPageTemplate2.PgtInteligence, lPageTemplate2.PictureCount, lVariantIndex, lDstID, lPage.AutoVariants, lPage, lSelImages, lSelTexts, aPublication.AlbumPictures,
                            lMultipageHelper,
                            lUndoStep.AddChangeTemplateStep(lPage.PageID, lPage.MultipageIndex));
                    }

                    // Anything neither template could hold is unplaced here.
                    UnplaceImages(lSelImages, aPublication.AlbumPictures, lUndoStep.UnplacedImages);
                    i++;
                }
                // Second pass: each touched spread is loaded again from its pages' new XML and
                // saved once, with both pages' IDs and the design's default style.
                foreach (int lMIndex in lMIndexes)
                {
                    DataPublicationPage lPage = null;
                    DataPublicationPage lPage2 = null;
                    DataPublicationPage lPage3 = null;
                    DataPublicationPage lPage4 = null;
                    DataPublication.GPublicationMultiPageList.GetBothPages(lMIndex, out lPage3, out lPage4);
                    DataPublication.GetFirstSecondPage(lPage3, lPage4, out lPage, out lPage2);
                    EdContainerMultiPage lMultiPage = DataPublication.LoadMultiPage(lPage3, lPage4, lMultipageHelper.DrawingMode);
                    if (lMultiPage == null)
                    {
                        throw new ApplicationException(string.Format("TransformPublication: layout check failed (MIndex = {0})", lMIndex));
                    }
                    Nullable<int> lDstID = (lPage.CoverPage) ? lDstIDCover : lDstIDBody;
                    Nullable<int> lPage2ID = null;
                    // A DoublePage second page is a placeholder, so it is not passed as a page of
                    // its own.
                    if ((lPage2 != null) && (lPage2.Suitable != enPageTemplateSuitable.DoublePage))
                    {
                        lPage2ID = lPage2.PageID;
                    }
                    lMultipageHelper.SetPage(lPage.CoverPage, lPage.PageID, lDstID, lPage2ID, lDstID);
                    DataPublication.SaveMultipageEx(lPage.PageID, lPage2ID, lMultiPage, lMultipageHelper);
                }
            });
            aUndoStep = lUndoStep;
            // Thumbnail sizes are refreshed only after the transaction has finished.
            PublicationEditor.ActualizeThumbSize();
        }

        /// <summary>
        /// Returns aVariantIndex if it does not exceed the maximum for the intelligence and picture
        /// count. Otherwise it returns null, so the variant is chosen automatically. Example: with
        /// a maximum of 3, index 3 is kept and index 4 becomes null.
        /// </summary>
        static Nullable<int> CheckVariantIndex(int aVariantIndex, int aPictureCount, enPageTemplateInteligence aInteligence)
        {
            int lMax = EdCommon.GetMaxVariantIndex(aInteligence, aPictureCount);
            if (aVariantIndex > lMax)
            {
                return null;
            }
            return aVariantIndex;
        }

        
        /// <summary>
        /// Resolved from UndoBuffer on every access, so it follows whichever editor UndoBuffer
        /// currently holds.
        /// </summary>
        static IPublicationEditor PublicationEditor
        {
            get
            {
                return UndoBuffer.PublicationEditor; 
            }
        }

        /// <summary>
        /// Removes every picture from every spread and clears every text in one transaction. Page
        /// snapshots are recorded only for spreads that actually changed.
        /// </summary>
        public static void UnplaceAll(out UnplaceAllUndoStep aUndoStep)
        {
            DataPublication lPublication = DataPublication.GPublication;
            DataPublicationMultiPageList lPageList = DataPublication.GPublicationMultiPageList;
            UnplaceAllUndoStep lUndoStep = new UnplaceAllUndoStep(lPublication.PublicationID);
                    
            DataPublication.DBClient.Query.ExecuteInTransaction(
                delegate()
                {
                    // get multipage containers, unplace images, rewrite page xml
                    int lMaxMIndex = lPageList.MaxMultipageIndex();
                    // Indexes run from 0 to the largest multipage index inclusive. A spread whose
                    // layout cannot be loaded aborts the whole operation, and the message names
                    // the index.
                    for (int i = 0; i <= lMaxMIndex; i++)
                    {
                        DataPublicationPage lPage = null;
                        DataPublicationPage lPage2 = null;
                        lPageList.GetBothPages(i, out lPage, out lPage2);
                        EdContainerMultiPage lMultiPage = DataPublication.LoadMultiPage(lPage, lPage2, EdCoordinateConvertor.enDrawingMode.SourceCoords);
                        if (lMultiPage == null)
                        {
                            throw new ApplicationException(string.Format("Unplace all: layout check failed (MIndex = {0})", i));
                        }
                        List<EdPhoboImage> lImages = lMultiPage.GetPhoboImageListByPageID(0);
                        List<EdPhoboText> lTexts = lMultiPage.GetPhoboTextList(0);
                        // This releases the spread's bound pictures and clears their frame
                        // bindings in the loaded container.
                        Collection<AlbumPicture> lPictures = PublicationOperation.UnplaceImages(lImages, lPublication.AlbumPictures, lUndoStep.UnplacedImages);
                        bool lModified = false;
                        // A spread counts as modified only if some text had content, but every
                        // text is reset, including its flow document and overflow flag.
                        for (int j = 0; j < lTexts.Count; j++)
                        {
                            if (!string.IsNullOrEmpty(lTexts[j].Text))
                            {
                                lModified = true;
                            }
                            lTexts[j].FlowDocumentXML = null;
                            lTexts[j].Text = null;
                            lTexts[j].TextOverflow = false;
                        }

                        if (lModified || (lPictures.Count > 0))
                        {
                            DataPublicationPage lFirstPage = null;
                            DataPublicationPage lSecondPage = null;
                            DataPublication.GetFirstSecondPage(lPage, lPage2, out lFirstPage, out lSecondPage);
                            // Old values are read before SaveMultipageEx overwrites the pages.
                            // Current values are read right after it.
                            UnplaceAllPage lUndoPage = lUndoStep.AddUnplaceAllPage(lFirstPage.PageID, lFirstPage.MultipageIndex);
                            lUndoPage.ReadOldValues();
                            UnplaceAllPage lUndoPage2 = null;
                            if (lSecondPage != null)
                            {
                                lUndoPage2 = lUndoStep.AddUnplaceAllPage(lSecondPage.PageID, lSecondPage.MultipageIndex);
                                lUndoPage2.ReadOldValues();
                            }

                            Nullable<int> lSecondId = null;
                            Nullable<int> lSecondDstId = null;
                            // A DoublePage second page is a placeholder, so it gets no ID or style
                            // of its own in the save.
                            if ((lSecondPage != null) && (lSecondPage.Suitable != enPageTemplateSuitable.DoublePage))
                            {
                                lSecondId = lSecondPage.PageID;
                                lSecondDstId = lSecondPage.DesignStyleID;
                            }
                            // A fresh helper for each spread carries both pages' own styles, so
                            // saving keeps the colors each page already had.
                            MultipageHelper lMultipageHelper = new MultipageHelper(lFirstPage.CoverPage, EdCoordinateConvertor.enDrawingMode.SourceCoords, lPublication, lFirstPage.PageID,
                                lFirstPage.DesignStyleID, lSecondId, lSecondDstId);                            
                            DataPublication.SaveMultipageEx(lFirstPage.PageID, lSecondId, lMultiPage, lMultipageHelper);
                            lUndoPage.ReadCurrValues();
                            if (lUndoPage2 != null)
                            {
                                lUndoPage2.ReadCurrValues();
                            }
                        }
                        else
                        {
                            // clean pictures count records
                            if (lPage != null)
                            {
                                // Spreads with nothing to remove are not saved again, but each
                                // existing page still has its low-quality picture count cleared.
                                DataPublication.DBClient.AssignQueryCommandText("Clean PublicationPage.ppgLowQualityPictCount");
                                DataPublication.DBClient.Query.Parameters.Add("ppgID", lPage.PageID);
                                DataPublication.DBClient.Query.Execute();
                            }
                            if (lPage2 != null)
                            {
                                DataPublication.DBClient.AssignQueryCommandText("Clean PublicationPage.ppgLowQualityPictCount");
                                DataPublication.DBClient.Query.Parameters.Add("ppgID", lPage2.PageID);
                                DataPublication.DBClient.Query.Execute();
                            }
                        }
                    }
                    
                });
            aUndoStep = lUndoStep;
        }

        /// <summary>
        /// Fills empty frames spread by spread, in multipage order, with the valid, not yet placed
        /// album pictures of aImages, taken in view order. Each spread that received pictures is
        /// saved, and placing stops once the view has no eligible picture left.
        /// </summary>
        public static void PlaceAll(BindableListCollectionView aImages, out UnplaceAllUndoStep aUndoStep)
        {
            DataPublication lPublication = DataPublication.GPublication;
            DataPublicationMultiPageList lPageList = DataPublication.GPublicationMultiPageList;
            UnplaceAllUndoStep lUndoStep = new UnplaceAllUndoStep(lPublication.PublicationID);

            DataPublication.DBClient.Query.ExecuteInTransaction(
                delegate()
                {
                    // get multipage containers, place images, rewrite page xml
                    bool lContinue = false;
                    // The view position carries over from one spread to the next, so each picture
                    // is taken at most once per call.
                    int lStartIndex = 0;
                    int lMaxMIndex = lPageList.MaxMultipageIndex();
                    for (int i = 0; i <= lMaxMIndex; i++)
                    {
                        // Set when a frame found no picture. The spread where that happened is
                        // still saved below, and the next iteration then leaves the delegate,
                        // which ends the pass.
                        if (lContinue)
                        { 
                            return;
                        }     
                        DataPublicationPage lPage = null;
                        DataPublicationPage lPage2 = null;
                        lPageList.GetBothPages(i, out lPage, out lPage2);
                        EdContainerMultiPage lMultiPage = DataPublication.LoadMultiPage(lPage, lPage2, EdCoordinateConvertor.enDrawingMode.SourceCoords);
                        if (lMultiPage == null)
                        {
                            throw new ApplicationException(string.Format("Place all: layout check failed (MIndex = {0})", i));
                        }
                        bool lImagesAdded = false;
                        Collection<EdPhoboImage> lSelectedImages = new Collection<EdPhoboImage>();
                        Collection<AlbumPicture> lSelectedPictures = new Collection<AlbumPicture>();
                        List<EdPhoboImage> lPhoboImages = lMultiPage.GetPhoboImageListByPageID(0);
                        foreach (EdPhoboImage lPhoboImage in lPhoboImages)
                        {
                            // Frames with an ID of zero or below are already taken. Frames with no
                            // ID or a positive ID are free.
                            if (lPhoboImage.ImageDataID.HasValue)
                            {
                                if (lPhoboImage.ImageDataID.Value <= 0)
                                {
                                    continue;
                                }
                            }
                            AlbumPicture lPicture = null;
                            // The scan starts just after the last picture used. Example: in a view
                            // of five pictures where index 1 is already placed, the first free
                            // frame gets index 0 and the start becomes 1. The next frame skips
                            // index 1, takes index 2, and the start becomes 3.
                            for (int j = lStartIndex; j < aImages.Count; j++)
                            {
                                lPicture = aImages.GetItemAt(j) as AlbumPicture;
                                if ((lPicture != null) && !lPicture.IsPlaced && lPicture.IsValid)
                                {
                                    lStartIndex = j + 1;
                                    break;
                                }
                                lPicture = null;
                            }

                            if (lPicture == null)
                            {
                                lContinue = true;
                                break;
                            }

                            lSelectedPictures.Add(lPicture);
                            lSelectedImages.Add(lPhoboImage);
                            lPhoboImage.SetDatabinding(lPicture.ID, lPicture.PicID, lPicture.Rotation);
                            // The frame's page ID becomes the picture's new page, and it is
                            // written to the OfflineImage row below.
                            lPicture.PublicationPageIDNew = lPhoboImage.PageID;
                            lImagesAdded = true;
                        }
                        
                        if (lImagesAdded)
                        {
                            foreach (AlbumPicture lPicture in lSelectedPictures)
                            {
                                DataPublication.DBClient.AssignQueryCommandText("Place OfflineImage");
                                DataPublication.DBClient.Query.Parameters.Add("oimID", lPicture.ID);
                                DataPublication.DBClient.Query.Parameters.Add("ppgID", lPicture.PublicationPageIDNew);
                                DataPublication.DBClient.Query.Execute();
                                // A null previous page means undo returns the picture to the
                                // unplaced state.
                                lUndoStep.UnplacedImages.Add(lPicture.ID, lPicture.PublicationPageIDNew, null);
                            }
                            DataPublicationPage lFirstPage = null;
                            DataPublicationPage lSecondPage = null;
                            DataPublication.GetFirstSecondPage(lPage, lPage2, out lFirstPage, out lSecondPage);
                            // Auto-variant pages choose a variant for their new picture count.
                            // Pages[1] is used only when a second page exists.
                            if (lFirstPage.AutoVariants)
                            {
                                lMultiPage.SetProperVariant(lMultiPage.Pages[0], lFirstPage.Inteligence);
                            }
                            if ((lSecondPage != null) && (lSecondPage.AutoVariants))
                            {
                                lMultiPage.SetProperVariant(lMultiPage.Pages[1], lSecondPage.Inteligence);
                            }
                            // Newly bound frames are fitted to their cached pictures. A picture
                            // the cache does not return stays unfitted.
                            foreach (EdPhoboImage lImage in lSelectedImages)
                            {
                                int lPictureID = lImage.ImageDataID.Value;
                                EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lPictureID);
                                if (lPicture != null)
                                {
                                    lImage.PerformFitting(lPicture, lImage.SourceRotation);
                                }
                            }
                            UnplaceAllPage lUndoPage = lUndoStep.AddUnplaceAllPage(lFirstPage.PageID, lFirstPage.MultipageIndex);
                            // Old values are read before SaveMultipageEx writes the new layout,
                            // and current values are read after it.
                            lUndoPage.ReadOldValues();
                            UnplaceAllPage lUndoPage2 = null;
                            if (lSecondPage != null)
                            {
                                lUndoPage2 = lUndoStep.AddUnplaceAllPage(lSecondPage.PageID, lSecondPage.MultipageIndex);
                                lUndoPage2.ReadOldValues();
                            }
                            Nullable<int> lSecondId = null;
                            Nullable<int> lSecondDstId = null;
                            if ((lSecondPage != null) && (lSecondPage.Suitable != enPageTemplateSuitable.DoublePage))
                            {
                                lSecondId = lSecondPage.PageID;
                                lSecondDstId = lSecondPage.DesignStyleID;
                            }
                            MultipageHelper lMultipageHelper = new MultipageHelper(lFirstPage.CoverPage, EdCoordinateConvertor.enDrawingMode.SourceCoords, DataPublication.GPublication, lFirstPage.PageID,
                                lFirstPage.DesignStyleID, lSecondId, lSecondDstId);
                            DataPublication.SaveMultipageEx(lFirstPage.PageID, lSecondId, lMultiPage, lMultipageHelper);
                            lUndoPage.ReadCurrValues();
                            if (lUndoPage2 != null)
                            {
                                lUndoPage2.ReadCurrValues();
                            }
                        }

                    }
                });
            aUndoStep = lUndoStep;

        }

        /// <summary>
        /// Switches the publication to aProductVariant and adds or deletes inner pages so their
        /// count matches PvaPageCount, keeping the last page at the end. When the variant is
        /// already set, the method returns immediately with a null undo step. A variant with the
        /// same page count also yields null and changes nothing.
        /// </summary>
        public static void SetPublicationVariant(Publication aPublication, BusLa.DataProductVariant aProductVariant, int aLayIDInner, out ChangePublicationVariantUndoStep aUndoStep)
        {
            aUndoStep = null;
            ChangePublicationVariantUndoStep lUndoStep = null;
            if (aPublication.PvaID != null)
            {
                if (aPublication.PvaID.Value == aProductVariant.PvaID)
                {
                    return;
                }
            }
            DataPublicationPageList lPageList = DataPublication.GPublicationPageList;
            DataPublicationPage lLastPage = lPageList[lPageList.Count - 1];
            // Inner pages are all pages minus the cover pages, and the difference must be even.
            // Example: 24 inner pages and a 30-page variant give a difference of 6.
            int lCurrPagesCount = (lPageList.Count - lPageList.CoverPages());
            int lPageDiff = aProductVariant.PvaPageCount - lCurrPagesCount;
            if (lPageDiff % 2 != 0)
            {
                throw new ApplicationException("Wrong publication wariant");
                
            }
            
            if (lPageDiff > 0)
            {
                lUndoStep = new ChangePublicationVariantUndoStep(true, aPublication.ID, aProductVariant.PvaID, aPublication.PvaID.Value);
                DataPublication.DBClient.Query.ExecuteInTransaction(
                delegate()
                {
                    DataPublication.DBClient.AssignQueryCommandText("Change Publication variant");
                    DataPublication.DBClient.Query.Parameters.Add("pubID", aPublication.ID);
                    DataPublication.DBClient.Query.Parameters.Add("pvaID", aProductVariant.PvaID);
                    DataPublication.DBClient.Query.Execute();

                    
                    // Position of the first inner page. Example: if the last page is at position
                    // 25 and there are 24 inner pages, the first is at 25 - 23 = 2.
                    int lCurrentPositionOrder = lLastPage.PositionOrder - (lCurrPagesCount - 1);
                    DataTable lDataTable = new DataTable();
                    DataPublication.DBClient.AssignQueryCommandText("Select LayoutPages info from");
                    DataPublication.DBClient.Query.Parameters.Add("layID", aLayIDInner);
                    DataPublication.DBClient.Query.Parameters.Add("lpgPositionOrder", lCurrPagesCount - 1);
                    DataPublication.DBClient.Query.ExecuteDataTable(lDataTable);
                    StandaloneMultipageHelper lMultipageHelper = new StandaloneMultipageHelper(DataPublication.GPublication.PublicationID, EdCoordinateConvertor.enDrawingMode.SourceCoords);
                    Collection<int> lPublPageIDList = new Collection<int>();
                    // A page is generated for each returned layout row except the last one.
                    for (int i = 0; i < lDataTable.Rows.Count - 1; i++)
                    {
                        lPublPageIDList.Add(DataPublication.GPublication.GeneratePublicationPage(aPublication.ID, lDataTable.Rows[i], lCurrentPositionOrder, false, lMultipageHelper));
                    }
                    // The generated IDs are taken two at a time as one undo entry, which relies on
                    // their count being even.
                    for (int i = 0; i < lPublPageIDList.Count; i += 2)
                    {
                        lUndoStep.AddPages(lPublPageIDList[i], lPublPageIDList[i + 1]);
                    }
                    // The last page moves to the new end, and the move is recorded before it
                    // happens. Example: a first inner position of 2 and 30 pages put it at 30 - 1
                    // + 2 = 31.
                    lUndoStep.RehookPage(lLastPage.PageID, aProductVariant.PvaPageCount - 1 + lCurrentPositionOrder, lLastPage.PositionOrder);
                    DataPublication.RehookPageOrder(lLastPage, aProductVariant.PvaPageCount - 1 + lCurrentPositionOrder);
                    
                });
            }
            else if (lPageDiff < 0)
            {
                lUndoStep = new ChangePublicationVariantUndoStep(false, aPublication.ID, aProductVariant.PvaID, aPublication.PvaID.Value);
                DataPublication.DBClient.Query.ExecuteInTransaction(
                delegate()
                {
                    DataPublication.DBClient.AssignQueryCommandText("Change Publication variant");
                    DataPublication.DBClient.Query.Parameters.Add("pubID", aPublication.ID);
                    DataPublication.DBClient.Query.Parameters.Add("pvaID", aProductVariant.PvaID);
                    DataPublication.DBClient.Query.Execute();

                    // lPageDiff is negative here. Example: if the last page is at 31 and the new
                    // variant has 6 fewer pages, the result is 25. That is the first position
                    // removed and the position the last page moves to.
                    int lFirstPositionOrder = lLastPage.PositionOrder + lPageDiff;
                    
                    Collection<int> lPpgIDs = new Collection<int>();
                    DataPublication.DBClient.AssignQueryCommandText("Select PublicationPages from");
                    DataPublication.DBClient.Query.Parameters.Add("pubID", aPublication.ID);
                    DataPublication.DBClient.Query.Parameters.Add("ppgPositionOrder", lFirstPositionOrder);
                    DataPublication.DBClient.Query.Parameters.Add("ppgID", lLastPage.PageID);
                    // Collects the page IDs the query returns for that start position, with the
                    // last page's ID passed in.
                    DataPublication.DBClient.Query.Execute(
                        delegate()
                        {
                            using (IDataReader lReader = DataPublication.DBClient.Query.ExecuteReader())
                            {
                                while (lReader.Read())
                                {
                                    lPpgIDs.Add(Convert.ToInt32(lReader["ppgID"]));
                                }
                            }
                        });
                    // Read in pairs as in the growing branch, so the returned count is expected to
                    // be even.
                    for (int i = 0; i < lPpgIDs.Count; i += 2)
                    {
                        lUndoStep.AddPages(lPpgIDs[i], lPpgIDs[i + 1]);
                    }
                    
                    DataTable lDataTable = new DataTable();
                    DataPublication.DBClient.AssignQueryCommandText("Select Images at pages from");
                    DataPublication.DBClient.Query.Parameters.Add("pubID", aPublication.ID);
                    DataPublication.DBClient.Query.Parameters.Add("ppgPositionOrder", lFirstPositionOrder);
                    DataPublication.DBClient.Query.Parameters.Add("ppgID", lLastPage.PageID);
                    DataPublication.DBClient.Query.ExecuteDataTable(lDataTable);

                    // Every picture on the pages being removed is recorded and unplaced before
                    // those pages are deleted, so no OfflineImage row is left pointing at a
                    // deleted page.
                    for (int i = 0; i < lDataTable.Rows.Count; i++)
                    {
                        DataRow lRow =lDataTable.Rows[i];
                        int lPpgID = (int)lRow["ppgID"];
                        int lOimID = (int)lRow["oimID"];
                        lUndoStep.AddImage(lOimID, lPpgID);

                        DataPublication.DBClient.AssignQueryCommandText("Unplace OfflineImage");
                        DataPublication.DBClient.Query.Parameters.Add("oimID", lOimID);
                        DataPublication.DBClient.Query.Execute();
                    }
                    for (int i = 0; i < lPpgIDs.Count; i ++)
                    {
                        DataPublication.DBClient.AssignQueryCommandText("Delete page and thumb");
                        DataPublication.DBClient.Query.Parameters.Add("ppgID", lPpgIDs[i]);
                        DataPublication.DBClient.Query.Execute();
                    }
                    // The move is recorded for undo with the last page's old position before it is
                    // applied.
                    lUndoStep.RehookPage(lLastPage.PageID, lFirstPositionOrder, lLastPage.PositionOrder);
                    DataPublication.RehookPageOrder(lLastPage, lFirstPositionOrder);
                });
            }
            aUndoStep = lUndoStep;

        }
    }
}
