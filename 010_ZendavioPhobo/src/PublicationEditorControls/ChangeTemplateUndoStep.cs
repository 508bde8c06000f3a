/*
 * Holds before-and-after snapshots of a change to a whole publication so that it can be undone and
 * redone. A TransformPublicationUndoStep keeps the publication row's old and new product, variant,
 * theme, design and resolution values. It also keeps one ChangeTemplatePage per affected page,
 * with that page's old and new row values and layout bytes, and ChangeTemplateImages records that
 * say which page each image pointed to before and after. Undo and Redo write one side of these
 * snapshots back inside a single database transaction, in this order: the publication row, then
 * each page with its images, then the unplaced images, then each affected multipage is reloaded
 * from the cached pages and saved again. After the transaction the editor re-reads the
 * publication.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.ZLib;
using Zendavio.BrimeRel;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.PublicationEditorControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    /// <summary>
    /// Before-and-after snapshot of one publication page row. ReadOldValues fills the _Old side
    /// from the database, and SetCurrValues fills the _New side (the UnplaceAllPage subclass fills
    /// it from the database instead). SubApplyUndo and SubApplyRedo write the matching side back.
    /// The _New fields are protected so a subclass can fill them; the _Old fields are private.
    /// </summary>
    public class ChangeTemplatePage
    {
        public int PageID;
        /// <summary>
        /// Identifies the multipage this page belongs to; the owning step collects these indexes so
        /// that each multipage is re-saved once, after all its pages are restored.
        /// </summary>
        public int MultipageIndex;
        protected int PictureCount_New;
        int PictureCount_Old;
        protected int Suitable_New;
        int Suitable_Old;
        protected int Inteligence_New;
        int Inteligence_Old;
        protected int? PageTemplateID_New;
        int? PageTemplateID_Old;
        protected int AutoVariants_New;
        int AutoVariants_Old;
        /// <summary>
        /// Only the subclass can set this, which lets UnplaceAllPage load the after-side design
        /// style from the database.
        /// </summary>
        public int? DstID_New { get; protected set; }
        public int? DstID_Old { get; private set; }
        /// <summary>
        /// Layout bytes in the form stored in ppgXML; they are decompressed only when put on the
        /// cached page object. Null means no layout, and applying that side clears the page's Xml
        /// and marks the page NotUsed.
        /// </summary>
        protected byte[] XML_New;
        byte[] XML_Old;

        /// <summary>
        /// Image-to-page links that switch together with this page; they are applied as the last
        /// step of SubApplyUndo and SubApplyRedo.
        /// </summary>
        public ChangeTemplateImages Images;

        public ChangeTemplatePage(int aPageID, int aMultipageIndex)
        {
            PageID = aPageID;
            MultipageIndex = aMultipageIndex;
            Images = new ChangeTemplateImages();
        }

        /// <summary>
        /// True unless the stored Suitable value equals NotUsed. The _Old variant only means
        /// something after ReadOldValues has run.
        /// </summary>
        public bool IsUsed_New { get { return (Suitable_New != (int)enPageTemplateSuitable.NotUsed); } }
        public bool IsUsed_Old { get { return (Suitable_Old != (int)enPageTemplateSuitable.NotUsed); } }

        /// <summary>
        /// Rough size estimate summed by the owning step's StepObjectSize: a fixed 32 plus both
        /// layout arrays, e.g. 32 + 1000 + 800 = 1832. Images are counted separately by the step,
        /// not here.
        /// </summary>
        public int ObjectSize()
        {
            int result = 32;
            if (XML_New != null)
                result += XML_New.Length;
            if (XML_Old != null)
                result += XML_Old.Length;
            return result;
        }

        /// <summary>
        /// Snapshots the page row as the database holds it now, so it has to run before the change
        /// is stored. Throws ApplicationException when no row matches PageID; a database null in
        /// ppgXML leaves XML_Old null.
        /// </summary>
        public void ReadOldValues()
        {
            DBClient.AssignQueryCommandText("UNDO Get PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", PageID);
            DBClient.Query.Execute(delegate
            {
                using (IDataReader AReader = DBClient.Query.ExecuteReader())
                {
                    if (!AReader.Read())
                        throw new ApplicationException(String.Format("Page not found (ID ={0})", PageID));
                    PictureCount_Old = Convert.ToInt32(AReader["ppgPictureCount"]);
                    Suitable_Old = Convert.ToInt32(AReader["ppgSuitable"]);
                    Inteligence_Old = Convert.ToInt32(AReader["ppgInteligence"]);
                    PageTemplateID_Old = ConvertUtils.DBObjectToInt32Nullable(AReader["pgtID"]);
                    AutoVariants_Old = Convert.ToInt32(AReader["ppgAutoVariants"]);
                    DstID_Old = ConvertUtils.DBObjectToInt32Nullable(AReader["dstID"]);

                    if (AReader["ppgXML"] != null && !Convert.IsDBNull(AReader["ppgXML"]))
                        XML_Old = (byte[])AReader["ppgXML"];
                    else
                        XML_Old = null;
                }
            }
            );
        }


        /// <summary>
        /// Records the after-change values supplied by the caller. The layout comes from the given
        /// multipage through DataPublication.GetMultipageData; a null multipage stores no layout,
        /// so a later redo clears the page's Xml and marks the page NotUsed.
        /// </summary>
        public void SetCurrValues(int aPictureCount, int aSuitable, int aInteligence, int? aPageTemplateID, int aAutoVariants, int? aDstID, EdContainerMultiPage aMultiPage)
        {
            PictureCount_New = aPictureCount;
            Suitable_New = aSuitable;
            Inteligence_New = aInteligence;
            PageTemplateID_New = aPageTemplateID;
            AutoVariants_New = aAutoVariants;
            DstID_New = aDstID;
            if (aMultiPage != null)
                XML_New = DataPublication.GetMultipageData(PageID, aMultiPage);
            else
                XML_New = null;
        }

        /// <summary>
        /// Restores the old side in two places: first the database row, then the cached page
        /// object, so the multipage reload that the owning step runs next sees the old values. This
        /// method opens no transaction of its own; it runs inside the step's transaction.
        /// </summary>
        public void SubApplyUndo()
        {
            DBClient.AssignQueryCommandText("UNDO ChangeTemplateStep PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", PageID);
            DBClient.Query.Parameters.Add("ppgPictureCount", PictureCount_Old);
            DBClient.Query.Parameters.Add("ppgSuitable", Suitable_Old);
            DBClient.Query.Parameters.Add("ppgInteligence", Inteligence_Old);
            DBClient.Query.Parameters.Add("pgtID", PageTemplateID_Old);
            DBClient.Query.Parameters.Add("ppgAutoVariants", AutoVariants_Old);
            DBClient.Query.Parameters.Add("dstID", DstID_Old);
            DBClient.Query.Execute();

            // The row update above carries no ppgXML, so the layout is restored only through this
            // cached object; GetByID_Check looks the page up in the global page list.
            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(PageID);
            lPage.DesignStyleID = DstID_Old;
            lPage.Suitable = (enPageTemplateSuitable)Convert.ToInt32(Suitable_Old);
            // If the old side had no layout, the page is cleared in memory and a second query
            // marks the row NotUsed in the database.
            if (XML_Old != null)
                lPage.Xml = (byte[])ZLib.DecompressDBData(XML_Old);
            else
            {
                lPage.Xml = null;
                DBClient.AssignQueryCommandText("UpdatePublicationPage to NotUsed");
                DBClient.Query.Parameters.Add("ppgID", PageID);
                DBClient.Query.Execute();
            }
            Images.ApplyUndo();
        }

        /// <summary>
        /// Mirrors SubApplyUndo with the _New values, including the NotUsed query when XML_New is
        /// null.
        /// </summary>
        public void SubApplyRedo()
        {
            DBClient.AssignQueryCommandText("UNDO ChangeTemplateStep PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", PageID);
            DBClient.Query.Parameters.Add("ppgPictureCount", PictureCount_New);
            DBClient.Query.Parameters.Add("ppgSuitable", Suitable_New);
            DBClient.Query.Parameters.Add("ppgInteligence", Inteligence_New);
            DBClient.Query.Parameters.Add("pgtID", PageTemplateID_New);
            DBClient.Query.Parameters.Add("ppgAutoVariants", AutoVariants_New);
            DBClient.Query.Parameters.Add("dstID", DstID_New);
            DBClient.Query.Execute();

            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(PageID);
            lPage.DesignStyleID = DstID_New;
            lPage.Suitable = (enPageTemplateSuitable)Convert.ToInt32(Suitable_New);
            if (XML_New != null)
                lPage.Xml = (byte[])ZLib.DecompressDBData(XML_New);
            else
            {
                lPage.Xml = null;
                DBClient.AssignQueryCommandText("UpdatePublicationPage to NotUsed");
                DBClient.Query.Parameters.Add("ppgID", PageID);
                DBClient.Query.Execute();
            }

            Images.ApplyRedo();
        }
    }

    /// <summary>
    /// One image's page assignment before and after the change. Either page ID may be null, and it
    /// is passed to the query unchanged.
    /// </summary>
    public class ChangeTemplateImage
    {
        int oimID;
        int? ppgIDNew;
        int? ppgIDOld;

        public ChangeTemplateImage(int aOimID, int? aPpgIDNew, int? aPpgIDOld)
        {
            oimID = aOimID;
            ppgIDNew = aPpgIDNew;
            ppgIDOld = aPpgIDOld;
        }

        /// <summary>
        /// Points image oimID back at ppgIDOld; ApplyRedo runs the same query with ppgIDNew.
        /// </summary>
        public void ApplyUndo()
        {
            DBClient.AssignQueryCommandText("UNDO ChangeTemplateImages OfflineImages");
            DBClient.Query.Parameters.Add("oimID", oimID);
            DBClient.Query.Parameters.Add("ppgID", ppgIDOld);
            DBClient.Query.Execute();
        }

        public void ApplyRedo()
        {
            DBClient.AssignQueryCommandText("UNDO ChangeTemplateImages OfflineImages");
            DBClient.Query.Parameters.Add("oimID", oimID);
            DBClient.Query.Parameters.Add("ppgID", ppgIDNew);
            DBClient.Query.Execute();
        }

        /// <summary>
        /// Fetches the album picture object for this image through UndoStep.GetAlbumPictureUndelete
        /// and calls ReRead on it.
        /// </summary>
        public void Commit()
        {
            var ap = UndoStep.GetAlbumPictureUndelete(oimID);
            ap.ReRead();
        }
    }

    /// <summary>
    /// Ordered list of image reassignments. Each bulk operation walks the list in insertion order,
    /// and a repeated image ID stays a separate entry, so the last entry for an image decides its
    /// final page.
    /// </summary>
    public class ChangeTemplateImages
    {
        private Collection<ChangeTemplateImage> images;

        public ChangeTemplateImages()
        {
            images = new Collection<ChangeTemplateImage>();
        }

        public void Add(int aOimID, int? aPpgIDNew, int? aPpgIDOld)
        {
            images.Add(new ChangeTemplateImage(aOimID, aPpgIDNew, aPpgIDOld));
        }

        public void ApplyUndo()
        {
            foreach (var item in images)
            {
                item.ApplyUndo();
            }
        }

        public void ApplyRedo()
        {
            foreach (var item in images)
            {
                item.ApplyRedo();
            }
        }

        public void Commit()
        {
            foreach (var item in images)
            {
                item.Commit();
            }
        }

        /// <summary>
        /// Flat estimate per entry: for example, 3 images give 30.
        /// </summary>
        public int ObjectSize()
        {
            return 10 * images.Count; // int a int? je plus mínus 10
        }


    }

    #region TransformPublicationUndoStep
    /// <summary>
    /// Undo step that holds the publication row's before and after values, the per-page records,
    /// and the image links that are not tied to a recorded page.
    /// </summary>
    public class TransformPublicationUndoStep : UndoStep
    {
        int pubID;
        /// <summary>
        /// The nullable pairs match columns read with DBObjectToInt32Nullable, and either side may
        /// be null; the query receives the null as it is.
        /// </summary>
        int? proID_Old;
        int? proID_New;
        int? pvaID_Old;
        int? pvaID_New;
        int theID_Old;
        int theID_New;
        int degIDInner_Old;
        int degIDInner_New;
        int? degIDCover_Old;
        int? degIDCover_New;
        int pubResolution_Old;
        int pubResolution_New;

        /// <summary>
        /// Filled through AddChangeTemplateStep. Several entries may share one MultipageIndex, for
        /// example both pages of a two-page multipage.
        /// </summary>
        public Collection<ChangeTemplatePage> Pages;
        /// <summary>
        /// Applied after all pages and before the multipages are re-saved.
        /// </summary>
        public ChangeTemplateImages UnplacedImages;

        /// <summary>
        /// The new side comes from the objects passed in, while the old side is read from the
        /// database. The step therefore has to be built after aPublication and aTheme hold the new
        /// values but before those values are written. Throws if the publication row is missing.
        /// </summary>
        public TransformPublicationUndoStep(Publication aPublication, ProductTheme aTheme)
        {
            Pages = new Collection<ChangeTemplatePage>();
            UnplacedImages = new ChangeTemplateImages();

            pubID = aPublication.ID;
            proID_New = aPublication.ProID;
            pvaID_New = aPublication.PvaID;
            theID_New = aTheme.ID;
            degIDInner_New = aTheme.DesignID;
            degIDCover_New = aTheme.CoverDesignID;
            pubResolution_New = aTheme.Resolution;
            ReadOldValues();
        }

        /// <summary>
        /// Creates and registers a page record; the caller still has to fill it with ReadOldValues
        /// and SetCurrValues.
        /// </summary>
        public ChangeTemplatePage AddChangeTemplateStep(int aPageID, int aMultipageIndex)
        {
            ChangeTemplatePage result = new ChangeTemplatePage(aPageID, aMultipageIndex);
            Pages.Add(result);
            return result;
        }

        /// <summary>
        /// Reads the stored publication row into the _Old fields and throws ApplicationException
        /// when pubID has no row.
        /// </summary>
        private void ReadOldValues()
        {
            DBClient.AssignQueryCommandText("UNDO Get Publication");
            DBClient.Query.Parameters.Add("pubID", pubID);
            DBClient.Query.Execute(delegate
            {
                using (IDataReader AReader = DBClient.Query.ExecuteReader())
                {
                    if (!AReader.Read())
                        throw new ApplicationException(String.Format("Publication not found (ID ={0})", pubID));
                    proID_Old = ConvertUtils.DBObjectToInt32Nullable(AReader["proID"]);
                    pvaID_Old = ConvertUtils.DBObjectToInt32Nullable(AReader["pvaID"]);
                    theID_Old = Convert.ToInt32(AReader["theID"]);
                    degIDInner_Old = Convert.ToInt32(AReader["degIDInner"]);
                    degIDCover_Old = ConvertUtils.DBObjectToInt32Nullable(AReader["degIDCover"]);
                    pubResolution_Old = Convert.ToInt32(AReader["pubResolution"]);
                }
            }
            );
        }

        /// <summary>
        /// Everything that writes to the database runs in one ExecuteInTransaction delegate. Commit
        /// runs only if that delegate returns normally, and the finally block restores the cursor
        /// even when an exception is thrown.
        /// </summary>
        public override void Undo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Distinct multipage indexes in the order first seen: pages with indexes 2, 2 and
                // 3 give [2, 3], so each multipage is loaded and saved once.
                Collection<int> lMultipageIndexes = new Collection<int>();
                DBClient.Query.ExecuteInTransaction(delegate
                {
                    DBClient.AssignQueryCommandText("UNDO TransformPublication");
                    DBClient.Query.Parameters.Add("pubID", pubID);
                    DBClient.Query.Parameters.Add("proID", proID_Old);
                    DBClient.Query.Parameters.Add("pvaID", pvaID_Old);
                    DBClient.Query.Parameters.Add("theID", theID_Old);
                    DBClient.Query.Parameters.Add("degIDInner", degIDInner_Old);
                    DBClient.Query.Parameters.Add("degIDCover", degIDCover_Old);
                    DBClient.Query.Parameters.Add("pubResolution", pubResolution_Old);
                    DBClient.Query.Execute();
                    foreach (ChangeTemplatePage page in Pages)
                    {
                        page.SubApplyUndo();
                        if (!lMultipageIndexes.Contains(page.MultipageIndex))
                            lMultipageIndexes.Add(page.MultipageIndex);
                    }
                    UnplacedImages.ApplyUndo();

                    // A single helper is shared across all multipages; SetPage re-targets it
                    // before each save.
                    StandaloneMultipageHelper lContext = new StandaloneMultipageHelper(pubID, DataPublication.DrawingMode);
                    foreach (int MultipageIndex in lMultipageIndexes)
                    {
                        DataPublicationPage RPg = null;
                        DataPublicationPage LPg = null;
                        DataPublication.GPublicationMultiPageList.GetBothPages(MultipageIndex, out RPg, out LPg);

                        DataPublicationPage FirstPg = null;
                        DataPublicationPage SecondPg = null;
                        DataPublication.GetFirstSecondPage(RPg, LPg, out FirstPg, out SecondPg);

                        EdContainerMultiPage multiPage = DataPublication.LoadMultiPage(RPg, LPg, DataPublication.DrawingMode);
                        // A multipage that cannot be loaded aborts the undo by throwing out of the
                        // transaction delegate, so Commit is skipped.
                        if (multiPage == null)
                            throw new ApplicationException("Undo TransformPublication failed");
                        int? secondPageID = null;
                        int? secondDesignStyleID = null;
                        // The second page is passed only if it exists and is in use; otherwise its
                        // ID and design style stay null and only the first page is saved.
                        if (SecondPg != null && SecondPg.Suitable != enPageTemplateSuitable.NotUsed)
                        {
                            secondPageID = SecondPg.PageID;
                            secondDesignStyleID = SecondPg.DesignStyleID;
                        }

                        // FirstPg is used without a null check, so GetFirstSecondPage has to
                        // return a first page for every recorded multipage index.
                        lContext.SetPage(FirstPg.CoverPage, FirstPg.PageID, FirstPg.DesignStyleID, secondPageID, secondDesignStyleID);
                        DataPublication.SaveMultipageEx(FirstPg.PageID, secondPageID, multiPage, lContext);
                    }
                });
                Commit();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the same sequence as Undo, but with the _New values and SubApplyRedo.
        /// </summary>
        public override void Redo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Collection<int> lMultipageIndexes = new Collection<int>();
                DBClient.Query.ExecuteInTransaction(delegate
                {
                    DBClient.AssignQueryCommandText("UNDO TransformPublication");
                    DBClient.Query.Parameters.Add("pubID", pubID);
                    DBClient.Query.Parameters.Add("proID", proID_New);
                    DBClient.Query.Parameters.Add("pvaID", pvaID_New);
                    DBClient.Query.Parameters.Add("theID", theID_New);
                    DBClient.Query.Parameters.Add("degIDInner", degIDInner_New);
                    DBClient.Query.Parameters.Add("degIDCover", degIDCover_New);
                    DBClient.Query.Parameters.Add("pubResolution", pubResolution_New);
                    DBClient.Query.Execute();
                    foreach (ChangeTemplatePage page in Pages)
                    {
                        page.SubApplyRedo();
                        if (!lMultipageIndexes.Contains(page.MultipageIndex))
                            lMultipageIndexes.Add(page.MultipageIndex);
                    }
                    UnplacedImages.ApplyRedo();

                    StandaloneMultipageHelper lContext = new StandaloneMultipageHelper(pubID, DataPublication.DrawingMode);
                    foreach (int MultipageIndex in lMultipageIndexes)
                    {
                        DataPublicationPage RPg = null;
                        DataPublicationPage LPg = null;
                        DataPublication.GPublicationMultiPageList.GetBothPages(MultipageIndex, out RPg, out LPg);

                        DataPublicationPage FirstPg = null;
                        DataPublicationPage SecondPg = null;
                        DataPublication.GetFirstSecondPage(RPg, LPg, out FirstPg, out SecondPg);

                        EdContainerMultiPage multiPage = DataPublication.LoadMultiPage(RPg, LPg, DataPublication.DrawingMode);
                        if (multiPage == null)
                            throw new ApplicationException("Undo TransformPublication failed");
                        int? secondPageID = null;
                        int? secondDesignStyleID = null;
                        if (SecondPg != null && SecondPg.Suitable != enPageTemplateSuitable.NotUsed)
                        {
                            secondPageID = SecondPg.PageID;
                            secondDesignStyleID = SecondPg.DesignStyleID;
                        }

                        lContext.SetPage(FirstPg.CoverPage, FirstPg.PageID, FirstPg.DesignStyleID, secondPageID, secondDesignStyleID);
                        DataPublication.SaveMultipageEx(FirstPg.PageID, secondPageID, multiPage, lContext);
                    }
                });
                Commit();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fixed 254 plus each page's estimate plus 10 per unplaced image; for example, one page of
        /// 1832 and 2 images give 254 + 1832 + 20 = 2106.
        /// </summary>
        public override int StepObjectSize()
        {
            int result = 254;
            foreach (ChangeTemplatePage lPage in Pages)
                result += lPage.ObjectSize();
            result += UnplacedImages.ObjectSize();
            return result;
        }

        /// <summary>
        /// Runs after the transaction: re-reads the publication into the editor and updates its
        /// thumbnail size.
        /// </summary>
        private void Commit()
        {
            UndoBuffer.PublicationEditor.GlobalReReadPublication();
            UndoBuffer.PublicationEditor.ActualizeThumbSize();
        }
    }
    #endregion TransformPublicationUndoStep
}
