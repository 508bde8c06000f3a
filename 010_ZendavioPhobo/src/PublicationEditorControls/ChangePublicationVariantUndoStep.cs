/*
 * Makes a switch of a publication's variant undoable by remembering the old and new variant IDs
 * and enough page data to delete or rebuild left/right page pairs. In expand mode Redo recreates
 * the recorded pairs and Undo deletes them. In shrink mode Undo recreates them and re-places the
 * recorded offline images, while Redo unplaces the images and then deletes the pairs. Each
 * direction first points the publication at the matching variant, then does the page work, then
 * sets one recorded page's position order, all inside one ExecuteInTransaction call. Finally the
 * editor rereads the publication and adjusts thumbnail size.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.ZLib;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.PublicationEditorControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    // Controls the change of the ponter PublicationVariant in PublicationIssue.
    // Instead of CtrlZ, this stores IDs of created/deleted pages
    // and their order in the chain (to restore in the order)
    public class ChangePublicationVariantUndoStep : UndoStep
    {
        /// <summary>
        /// Chooses which direction creates pages: true means Redo creates and Undo deletes, false
        /// the reverse.
        /// </summary>
        private bool fExpandMode;
        private Int32 fPubID;
        private Int32 fPvaID_New;
        private Int32 fPvaID_Old;

        /// <summary>
        /// Only one page's reorder is remembered; each RehookPage call overwrites these three
        /// fields.
        /// </summary>
        private int fLastPage_ID;
        private int fLastPage_PageOrderNew;
        private int fLastPage_PageOrderOld;

        // contains paries of 
        //  if expandMode : LeftToBeDeletedPages, RightToBeDeletedPages
        //  if shinkMode : LeftToBeRecreatedPages, RightToBeRecreatedPages
        private Collection<ChangePublicationVariantPages> fPages;
        // image placing
        private Collection<ChangePublicationVariantImage> fImages;

        public ChangePublicationVariantUndoStep(Boolean aExpandMode, Int32 aPubID, Int32 aPvaID_New, Int32 aPvaID_Old)
        {
            fExpandMode = aExpandMode;

            fPubID = aPubID;
            fPvaID_New = aPvaID_New;
            fPvaID_Old = aPvaID_Old;

            fPages = new Collection<ChangePublicationVariantPages>();
            fImages = new Collection<ChangePublicationVariantImage>();
        }
	

        /// <summary>
        /// Both page rows are read from the database right away, so both pages must exist when this
        /// is called. A missing row, or a pair not marked left then right, throws
        /// ApplicationException and nothing is added.
        /// </summary>
        public void AddPages(int aLeftPageID, int aRightPageID)
        {
            fPages.Add(new ChangePublicationVariantPages(aLeftPageID, aRightPageID));
        }


        /// <summary>
        /// The image is re-placed on the given page ID in shrink-mode Undo and unplaced in
        /// shrink-mode Redo; expand mode never touches the images.
        /// </summary>
        public void AddImage(int aOimID, int aPpgID)
        {
            fImages.Add(new ChangePublicationVariantImage(aOimID, aPpgID));
        }


        /// <summary>
        /// Only stores the values; the reorder is applied at the end of Undo with the old order or
        /// of Redo with the new order.
        /// </summary>
        public void RehookPage(Int32 aPageID, Int32 aPageOrder_New, Int32 aPageOrder_Old)
        {
            fLastPage_ID = aPageID;
            fLastPage_PageOrderNew = aPageOrder_New;
            fLastPage_PageOrderOld = aPageOrder_Old;
        }

        public override void Undo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DBClient.Query.ExecuteInTransaction(delegate()
                {
                    // rehook publicationpage
                    UpdatePublicationVariant(fPvaID_Old);

                    if (fExpandMode)
                    {
                        // delete pages and thumbs
                        for (Int32 i = 0; i < fPages.Count; i++)
                        {
                            fPages[i].DeletePages();
                        }
                    }
                    else
                    {
                        // re-create pages and thumbs

                        StandaloneMultipageHelper aMultipageContext = new StandaloneMultipageHelper(fPubID, EdCoordinateConvertor.enDrawingMode.Edit);

                        // One helper instance is shared by every pair created in this Undo, and
                        // CreatePages hands it to SetPage and SaveMultipageEx for each pair.
                        for (Int32 i = 0; i < fPages.Count; i++)
                        {
                            fPages[i].CreatePages(aMultipageContext);
                        }

                        // images are not used, but let's have... symetry
                        for (Int32 i = 0; i < fImages.Count; i++)
                        {
                            fImages[i].SetPlaced();
                        }
                    }

                    // Runs in both modes after the page work, still inside the transaction.
                    RehookLastPage(fLastPage_PageOrderOld);
                });

                // Reached only when ExecuteInTransaction returns normally; the wait cursor is
                // reset in finally either way.
                Commit();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public override void Redo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DBClient.Query.ExecuteInTransaction(delegate()
                {
                    // rehook publicationpage
                    UpdatePublicationVariant(fPvaID_New);


                    if (fExpandMode)
                    {
                        // re-create pages and thumbs


						StandaloneMultipageHelper aMultipageContext = new StandaloneMultipageHelper(fPubID, EdCoordinateConvertor.enDrawingMode.Edit);
                        
                        for (Int32 i = 0; i < fPages.Count; i++)
                        {
                            fPages[i].CreatePages(aMultipageContext);
                        }
                    }
                    else
                    {

                        // unplace images
                        for (Int32 i = 0; i < fImages.Count; i++)
                        {
                            // Images are unplaced before their pages are deleted, the reverse of
                            // Undo, where pages are recreated before images are placed.
                            fImages[i].SetUnplaced();
                        }

                        // delete pages and thumbs
                        for (Int32 i = 0; i < fPages.Count; i++)
                        {
                            fPages[i].DeletePages();
                        }
                    }

                    RehookLastPage(fLastPage_PageOrderNew);

                });

                Commit();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public override Int32 StepObjectSize()
        {
            // Base of 254 plus each pair's size plus 8 per image. For example, one pair with 1000-
            // and 500-byte XML and two images gives 254 + 1100 + 600 + 16 = 1970.
            Int32 aStep = 254;

            foreach (ChangePublicationVariantPages aPages in fPages)
            {
                aStep += aPages.ObjectSize();
            }
            aStep += fImages.Count * 8; // PIcID & ParentID

            return aStep;
        }

        /// <summary>
        /// Points publication fPubID at the given variant; Undo passes the old ID and Redo the new
        /// one, each as its first query.
        /// </summary>
        private void UpdatePublicationVariant(Int32 aPvaID)
        {
            DBClient.AssignQueryCommandText("Change Publication variant");
            DBClient.Query.Parameters.Add("pubID", fPubID);
            DBClient.Query.Parameters.Add("pvaID", aPvaID);
            DBClient.Query.Execute();
        }

        /// <summary>
        /// Same "Reorder PublicationPage" query as ChangePageOrderPage, applied to the single page
        /// stored by RehookPage.
        /// </summary>
        private void RehookLastPage(Int32 aPageOrder)
        {
            DBClient.AssignQueryCommandText("Reorder PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", fLastPage_ID);
            DBClient.Query.Parameters.Add("ppgPositionOrder", aPageOrder);
            DBClient.Query.Execute();
        }

        /// <summary>
        /// Unlike the page-order step, no page is selected; the editor rereads the publication and
        /// then adjusts thumbnail size.
        /// </summary>
        private void Commit()
        {
            UndoBuffer.PublicationEditor.GlobalReReadPublication();
            UndoBuffer.PublicationEditor.ActualizeThumbSize();
        }

    }

    // spread this class
    public class ChangePublicationVariantPages
    {
        ChangePublicationVariantPage leftPage;
        ChangePublicationVariantPage rightPage;

        /// <summary>
        /// Each page constructor queries that page's row. The check then requires the first ID to
        /// be a left page and the second a right page, going by ppgLeftRight.
        /// </summary>
        public ChangePublicationVariantPages(Int32 aLeftPageID, Int32 aRightPageID)
        {
            leftPage = new ChangePublicationVariantPage(aLeftPageID);
            rightPage = new ChangePublicationVariantPage(aRightPageID);

            if (leftPage.PpgLeftRight != (Int32)enPageTemplateSuitable.LeftPage || rightPage.PpgLeftRight != (Int32)enPageTemplateSuitable.RightPage)
            {
                throw new System.ApplicationException("Invalid page order (IDs ="
                    + aLeftPageID.ToString() + "," + aRightPageID.ToString() + ")");
            }
        }

        /// <summary>
        /// Inserts both rows from their stored data, builds DataPublicationPage objects with
        /// decompressed XML, loads them as one multipage container and saves it with the helper. A
        /// right page whose ppgSuitable is Cover gets no XML and is saved with a null right ID,
        /// though SetPage still receives its ID.
        /// </summary>
        public void CreatePages(StandaloneMultipageHelper aMultipageContext)
        {
            leftPage.InsertPage();
            rightPage.InsertPage();

            DataPublicationPage aDataLeftPage = new DataPublicationPage();

            aDataLeftPage.PageID = this.leftPage.PpgID;
            aDataLeftPage.DesignStyleID = this.leftPage.DstID;
            aDataLeftPage.Suitable = (enPageTemplateSuitable)this.leftPage.PpgSuitable;
            aDataLeftPage.Xml = (Byte[])ZLib.DecompressDBData(this.leftPage.PpgXML);

            DataPublicationPage aDataRightPage = new DataPublicationPage();

            aDataRightPage.PageID = this.rightPage.PpgID;
            aDataRightPage.DesignStyleID = this.rightPage.DstID;
            aDataRightPage.Suitable = (enPageTemplateSuitable)this.rightPage.PpgSuitable;
            // cover = no right page !
            aDataRightPage.Xml = aDataRightPage.Suitable == enPageTemplateSuitable.Cover ? null : (Byte[])ZLib.DecompressDBData(this.rightPage.PpgXML);

            // A null container aborts with ApplicationException, which propagates out of the
            // transaction delegate.
            Zendavio.BrimeRel.EdContainerMultiPage container = DataPublication.LoadMultiPage(aDataLeftPage, aDataRightPage, EdCoordinateConvertor.enDrawingMode.Edit);
            if (container == null)
            {
                throw new System.ApplicationException("Undo SetPublicationVariant failed");
            }

            Int32? aRightMultipageId;
            aRightMultipageId = null;
            if (aDataRightPage.Suitable != enPageTemplateSuitable.Cover)
            {
                aRightMultipageId = aDataRightPage.PageID;
            }
            aMultipageContext.SetPage(aDataLeftPage.CoverPage, aDataLeftPage.PageID, aDataLeftPage.DesignStyleID, aDataRightPage.PageID, aDataRightPage.DesignStyleID);

            DataPublication.SaveMultipageEx(aDataLeftPage.PageID, aRightMultipageId, container, aMultipageContext);
        }

        /// <summary>
        /// Left then right, each with one "Delete page and thumb" query.
        /// </summary>
        public void DeletePages()
        {
            leftPage.DeletePage();
            rightPage.DeletePage();
        }

        /// <summary>
        /// Sum of both pages' sizes; XML of 1000 and 500 bytes gives 1100 + 600 = 1700.
        /// </summary>
        public Int32 ObjectSize()
        {
            return leftPage.ObjectSize() + rightPage.ObjectSize();
        }
    }


    #region ChangePublicationVariantPage

    // Stores all data of a page to be recreated by undo or redo
    public class ChangePublicationVariantPage
    {
        /// <summary>
        /// The internal fields are read by ChangePublicationVariantPages to check order and build
        /// DataPublicationPage; the rest feed only InsertPage.
        /// </summary>
        internal Int32 PpgID;
        Int32 pubID;
        Int32 ppgPositionOrder;
        internal Int32 PpgLeftRight;
        Int32 ppgPictureCount;
        internal Int32 PpgSuitable;
        Int32 ppgInteligence;
        internal Byte[] PpgXML;
        Int32? picID;
        Int32? pgtID;
        internal Int32? DstID;
        Int32 ppgAutoVariants;

        /// <summary>
        /// Reads the row once, at construction, and throws ApplicationException if it is missing.
        /// Nullable columns become null, and ppgXML is kept as the raw bytes from the reader,
        /// decompressed only in CreatePages.
        /// </summary>
        public ChangePublicationVariantPage(Int32 aPpgID)
        {
            DBClient.AssignQueryCommandText("UNDO CPV Get PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", aPpgID);
            DBClient.Query.Execute(delegate()
            {
                using (IDataReader aReader = DBClient.Query.ExecuteReader())
                {
                    if (aReader.Read() == false)
                    {
                        throw new System.ApplicationException("Page not found (ID ="
                            + aPpgID + ")");
                    }

                    PpgID = Convert.ToInt32(aReader["ppgID"]);
                    pubID = Convert.ToInt32(aReader["pubID"]);
                    ppgPositionOrder = Convert.ToInt32(aReader["ppgPositionOrder"]);
                    PpgLeftRight = Convert.ToInt32(aReader["ppgLeftRight"]);
                    ppgPictureCount = Convert.ToInt32(aReader["ppgPictureCount"]);
                    PpgSuitable = Convert.ToInt32(aReader["ppgSuitable"]);
                    ppgInteligence = Convert.ToInt32(aReader["ppgInteligence"]);
                    picID = ConvertUtils.DBObjectToInt32Nullable(aReader["picID"]);
                    pgtID = ConvertUtils.DBObjectToInt32Nullable(aReader["pgtID"]);
                    DstID = ConvertUtils.DBObjectToInt32Nullable(aReader["dstID"]);
                    ppgAutoVariants = Convert.ToInt32(aReader["ppgAutoVariants"]);

                    // A null value and DBNull both store null, which ObjectSize counts as zero
                    // bytes.
                    if (aReader["ppgXML"] == null || Convert.IsDBNull(aReader["ppgXML"]))
                    {
                        PpgXML = null;
                    }
                    else
                    {
                        PpgXML = (Byte[])aReader["ppgXML"];
                    }
                }
            });
        }


        /// <summary>
        /// Three queries in order: the picture row keyed by picID with the page ID as parent, then
        /// empty thumbnails for that picture, then the page row with its original ID, stored
        /// position and ppgCover fixed at 0.
        /// </summary>
        public void InsertPage()
        {
            DBClient.AssignQueryCommandText("INSERT PublicationPage Picture");
            DBClient.Query.Parameters.Add("picID", picID);
            DBClient.Query.Parameters.Add("picParentID", PpgID);
            DBClient.Query.Execute();

            DBClient.AssignQueryCommandText("INSERT Empty PicThumbs");
            DBClient.Query.Parameters.Add("picID", picID);
            DBClient.Query.Execute();

            DBClient.AssignQueryCommandText("INSERT PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", PpgID);	// mustn't be propagated to owner (many pubvar versions of pg)
            DBClient.Query.Parameters.Add("pubID", pubID);
            DBClient.Query.Parameters.Add("ppgPositionOrder", ppgPositionOrder);
            DBClient.Query.Parameters.Add("ppgLeftRight", PpgLeftRight);
            DBClient.Query.Parameters.Add("ppgPictureCount", ppgPictureCount);
            DBClient.Query.Parameters.Add("ppgSuitable", PpgSuitable);
            DBClient.Query.Parameters.Add("ppgInteligence", ppgInteligence);
            DBClient.Query.Parameters.Add("picID", picID);
            DBClient.Query.Parameters.Add("pgtID", pgtID);
            DBClient.Query.Parameters.Add("ppgCover", 0);
            DBClient.Query.Parameters.Add("dstID", DstID);		// dst_ID
            DBClient.Query.Parameters.Add("ppgAutoVariants", ppgAutoVariants);
            DBClient.Query.Execute();
        }

        public void DeletePage()
        {
            // delete 
            DBClient.AssignQueryCommandText("Delete page and thumb");
            DBClient.Query.Parameters.Add("ppgID", PpgID);
            DBClient.Query.Execute();
        }

        /// <summary>
        /// Base of 100 plus the XML length; 2048 bytes of XML give 2148.
        /// </summary>
        public Int32 ObjectSize()
        {
            return 100 + (this.PpgXML == null ? 0 : this.PpgXML.Length);
        }
    }

    #endregion

    #region ChangePublicationVariantImage

    // Stores all data of a image to be replaced after undo, shrinkMode = true
    class ChangePublicationVariantImage
    {
        /// <summary>
        /// Offline image ID and the page it is placed on.
        /// </summary>
        Int32 fOimID;
        Int32 fPpgID;

        public ChangePublicationVariantImage(Int32 aOimID, Int32 aPpgID)
        {
            fOimID = aOimID;
            fPpgID = aPpgID;
        }

        public void SetPlaced()
        {
            DBClient.AssignQueryCommandText("Place OfflineImage");
            DBClient.Query.Parameters.Add("oimID", fOimID);
            DBClient.Query.Parameters.Add("ppgID", fPpgID);
            DBClient.Query.Execute();
        }

        /// <summary>
        /// Unplaces by image ID alone; the stored page ID is used only by SetPlaced.
        /// </summary>
        public void SetUnplaced()
        {
            DBClient.AssignQueryCommandText("Unplace OfflineImage");
            DBClient.Query.Parameters.Add("oimID", fOimID);
            DBClient.Query.Execute();
        }
    }

    #endregion
}
