/*
 * Holds before-and-after snapshots of many pages of one publication and of image-to-page links, so
 * that a bulk change can be undone and redone. UnplaceAllUndoStep keeps one UnplaceAllPage per
 * affected page plus a set of image reassignments; unlike the transform step, it writes no
 * publication row. UnplaceAllPage reuses ChangeTemplatePage but reads its after-side from the
 * database instead of taking it from a multipage. Undo and Redo restore the pages and images in
 * one transaction, reload and save each affected multipage, and then refresh the editor.
 */
using System;
using System.Windows.Forms;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common;
using System.Data;
using Zendavio.Common.ZLib;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;
using System.Collections.ObjectModel;

namespace Zendavio.Phobo.PublicationEditorControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    #region UnplaceAllUndoStep
    /// <summary>
    /// Undo step made of UnplaceAllPage records. The order in which it applies changes and its size
    /// estimate follow TransformPublicationUndoStep, minus the publication row.
    /// </summary>
    public class UnplaceAllUndoStep : UndoStep
    {
        int fPubID;

        public Collection<UnplaceAllPage> Pages;
        public ChangeTemplateImages UnplacedImages;

        public UnplaceAllUndoStep(int aPubID)
          : base()
        {
            Pages = new Collection<UnplaceAllPage>();
            UnplacedImages = new ChangeTemplateImages();
            fPubID = aPubID;
        }

        /// <summary>
        /// Registers a page record, which the caller then fills with the inherited ReadOldValues
        /// and with ReadCurrValues.
        /// </summary>
        public UnplaceAllPage AddUnplaceAllPage(int aPageID, int aMultipageIndex)
        {
            UnplaceAllPage result = new UnplaceAllPage(aPageID, aMultipageIndex);
            Pages.Add(result);
            return result;
        }

        /// <summary>
        /// Restores each page's old row and layout, then the image links, then re-saves every
        /// affected multipage. All of this happens in one transaction, and Commit runs only if the
        /// transaction delegate succeeds.
        /// </summary>
        public override void Undo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Collects each multipage index once, in first-seen order, so that a multipage
                // shared by two recorded pages is saved a single time.
                Collection<int> lMultipageIndexes = new Collection<int>();
                DBClient.Query.ExecuteInTransaction(delegate
                {
                    foreach (UnplaceAllPage page in Pages)
                    {
                        page.SubApplyUndo();
                        if (!lMultipageIndexes.Contains(page.MultipageIndex))
                            lMultipageIndexes.Add(page.MultipageIndex);
                    }
                    UnplacedImages.ApplyUndo();

                    foreach (int MultipageIndex in lMultipageIndexes)
                    {
                        DataPublicationPage RPg = null;
                        DataPublicationPage LPg = null;
                        DataPublication.GPublicationMultiPageList.GetBothPages(MultipageIndex, out RPg, out LPg);

                        DataPublicationPage FirstPg = null;
                        DataPublicationPage SecondPg = null;
                        DataPublication.GetFirstSecondPage(RPg, LPg, out FirstPg, out SecondPg);

                        EdContainerMultiPage multiPage = DataPublication.LoadMultiPage(RPg, LPg, DataPublication.DrawingMode);
                        // A multipage that fails to load aborts the operation by throwing out of
                        // the transaction delegate, so Commit is skipped.
                        if (multiPage == null)
                            throw new ApplicationException("Undo UnplaceAll failed");
                        int? secondPageID = null;
                        int? secondDesignStyleID = null;
                        // The second page counts only if it exists and is not NotUsed; otherwise
                        // the multipage is saved with a null second ID.
                        if (SecondPg != null && SecondPg.Suitable != enPageTemplateSuitable.NotUsed)
                        {
                            secondPageID = SecondPg.PageID;
                            secondDesignStyleID = SecondPg.DesignStyleID;
                        }

                        // Builds a new MultipageHelper for each multipage from the global
                        // publication and this multipage's page IDs and design styles, rather than
                        // re-targeting one shared helper.
                        MultipageHelper context = new MultipageHelper(FirstPg.CoverPage, DataPublication.DrawingMode, DataPublication.GPublication, FirstPg.PageID, FirstPg.DesignStyleID, secondPageID, secondDesignStyleID);
                        DataPublication.SaveMultipageEx(FirstPg.PageID, secondPageID, multiPage, context);
                    }
                });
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
                Collection<int> lMultipageIndexes = new Collection<int>();
                DBClient.Query.ExecuteInTransaction(delegate
                {
                    // Iterating as the base type works because each entry is an UnplaceAllPage;
                    // SubApplyRedo writes the _New values loaded by ReadCurrValues.
                    foreach (ChangeTemplatePage page in Pages)
                    {
                        page.SubApplyRedo();
                        if (!lMultipageIndexes.Contains(page.MultipageIndex))
                            lMultipageIndexes.Add(page.MultipageIndex);
                    }
                    UnplacedImages.ApplyRedo();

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
                            throw new ApplicationException("Undo UnplaceAll failed");
                        int? secondPageID = null;
                        int? secondDesignStyleID = null;
                        if (SecondPg != null && SecondPg.Suitable != enPageTemplateSuitable.NotUsed)
                        {
                            secondPageID = SecondPg.PageID;
                            secondDesignStyleID = SecondPg.DesignStyleID;
                        }

                        MultipageHelper context = new MultipageHelper(FirstPg.CoverPage, DataPublication.DrawingMode, DataPublication.GPublication, FirstPg.PageID, FirstPg.DesignStyleID, secondPageID, secondDesignStyleID);
                        DataPublication.SaveMultipageEx(FirstPg.PageID, secondPageID, multiPage, context);
                    }
                });
                Commit();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public override int StepObjectSize()
        {
            // Fixed 254 plus each page's estimate plus 10 per unplaced image: for example, two
            // pages of 500 and no images give 1254.
            int result = 254;
            foreach (UnplaceAllPage lPage in Pages)
                result += lPage.ObjectSize();
            result += UnplacedImages.ObjectSize();
            return result;
        }

        private void Commit()
        {
            UndoBuffer.PublicationEditor.GlobalReReadPublication();
            UndoBuffer.PublicationEditor.ActualizeThumbSize();
        }

    }
    #endregion UnplaceAllUndoStep

    #region UnplaceAllPage
    /// <summary>
    /// Page record whose after-side is read from the database rather than passed in by the caller.
    /// </summary>
    public class UnplaceAllPage : ChangeTemplatePage
    {
        public UnplaceAllPage(int aPageID, int aMultipageIndex)
          : base(aPageID, aMultipageIndex)
        {
        }

        /// <summary>
        /// Runs the same query as ReadOldValues but loads the results into the _New fields. For
        /// undo and redo to differ, this has to run after the change is stored, and ReadOldValues
        /// has to run before it. Throws ApplicationException when PageID has no row.
        /// </summary>
        public void ReadCurrValues()
        {
            DBClient.AssignQueryCommandText("UNDO Get PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", PageID);
            DBClient.Query.Execute(delegate
            {
                using (IDataReader AReader = DBClient.Query.ExecuteReader())
                {
                    if (!AReader.Read())
                        throw new ApplicationException(String.Format("Page not found (ID ={0})", PageID));
                    PictureCount_New = Convert.ToInt32(AReader["ppgPictureCount"]);
                    Suitable_New = Convert.ToInt32(AReader["ppgSuitable"]);
                    Inteligence_New = Convert.ToInt32(AReader["ppgInteligence"]);
                    PageTemplateID_New = ConvertUtils.DBObjectToInt32Nullable(AReader["pgtID"]);
                    AutoVariants_New = Convert.ToInt32(AReader["ppgAutoVariants"]);
                    DstID_New = ConvertUtils.DBObjectToInt32Nullable(AReader["dstID"]);

                    // Keeps the raw column value, in the same stored form as XML_Old, so
                    // SubApplyRedo can decompress it the same way; a database null leaves the page
                    // without a layout when redone.
                    if (AReader["ppgXML"] != null && !Convert.IsDBNull(AReader["ppgXML"]))
                        XML_New = (byte[])AReader["ppgXML"];
                    else
                        XML_New = null;
                }
            }
            );
        }

    }
    #endregion UnplaceAllPage
}
