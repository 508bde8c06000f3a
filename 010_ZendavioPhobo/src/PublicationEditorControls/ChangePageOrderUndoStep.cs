/*
 * Records a page reorder as a list of page IDs, each with its old and new position order, and can
 * replay it in either direction. Undo writes every old position and Redo writes every new one.
 * Each page gets its own "Reorder PublicationPage" query, and all of them run inside one
 * ExecuteInTransaction call. After the database work, the editor rereads the publication and shows
 * the page whose ID was given at construction.
 */
using System;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.PublicationEditorControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;

    public class ChangePageOrderUndoStep : UndoStep
    {
        /// <summary>
        /// Page the editor is told to show once Undo or Redo has rewritten the order.
        /// </summary>
        Int32 ppgID_Current;

        Collection<ChangePageOrderPage> fPages;

        public ChangePageOrderUndoStep(Int32 aPpgID)
        {
            ppgID_Current = aPpgID;
            fPages = new Collection<ChangePageOrderPage>();
        }

        /// <summary>
        /// Each call appends one entry, and entries are replayed in the order they were added. A
        /// page added twice is written twice, so its later entry wins.
        /// </summary>
        public void AddPages(Int32 aPageID, Int32 aPageOrderNew, Int32 aPageOrderOld)
        {
            fPages.Add(new ChangePageOrderPage(aPageID, aPageOrderNew, aPageOrderOld));
        }


        /// <summary>
        /// True until AddPages has been called at least once.
        /// </summary>
        public Boolean IsEmpty
        {
            get { return fPages.Count == 0; }
        }

        public override void Undo()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DBClient.Query.ExecuteInTransaction(delegate()
                {
                    for (Int32 i = 0 ; i < fPages.Count ; i++)
                    {
                        fPages[i].UndoRehook();
                    }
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
                    for (Int32 i = 0; i < fPages.Count; i++)
                    {
                        fPages[i].RedoRehook();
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
        /// Size estimate grows by 8 per page entry; three entries give 256 + 24 = 280.
        /// </summary>
        public override Int32 StepObjectSize()
        {
            return 256 + fPages.Count * 8;
        }

        /// <summary>
        /// Shared refresh for Undo and Redo: the publication is reread first, then the page stored
        /// at construction is shown.
        /// </summary>
        private void Commit()
        {
            UndoBuffer.PublicationEditor.GlobalReReadPublication();
            UndoBuffer.PublicationEditor.ShowPage(ppgID_Current);
        }

    }
    public class ChangePageOrderPage
    {
        // propaguje se PublicationPage (ID CPV) jen ppgPositionOrder
        Int32 ppgID;
        Int32 ppgPositionOrder_New;
        Int32 ppgPositionOrder_Old;

        public ChangePageOrderPage(Int32 aPpgID, Int32 aPageOrder_New, Int32 aPageOrder_Old)
        {
            ppgID = aPpgID;
            ppgPositionOrder_New = aPageOrder_New;
            ppgPositionOrder_Old = aPageOrder_Old;
        }

        /// <summary>
        /// Writes back the position the page had before the reorder; RedoRehook writes the position
        /// after it.
        /// </summary>
        public void UndoRehook()
        {
            RehookPage(ppgID, ppgPositionOrder_Old);
        }

        public void RedoRehook()
        {
            RehookPage(ppgID, ppgPositionOrder_New);
        }

        /// <summary>
        /// Issues the reorder query for one page only; the transaction comes from the caller's
        /// ExecuteInTransaction.
        /// </summary>
        private void RehookPage(Int32 aPpgID, Int32 aPageOrder)
        {
            DBClient.AssignQueryCommandText("Reorder PublicationPage");
            DBClient.Query.Parameters.Add("ppgID", aPpgID);
            DBClient.Query.Parameters.Add("ppgPositionOrder", aPageOrder);
            DBClient.Query.Execute();
        }

    }

}
