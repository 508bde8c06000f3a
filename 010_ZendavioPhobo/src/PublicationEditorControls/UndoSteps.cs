/*
 * Undo and redo steps for the publication editor: placing, unplacing, moving, deleting and
 * rotating images, and changing page templates. Most steps derive from MultiPageEditUndoStep. Each
 * override calls the base ApplyUndo or ApplyRedo first and then rewrites image rows through the
 * parameterised "UNDO update OflineImage ppgID" query, where a null ppgID leaves an image
 * unplaced. CommitDo then re-reads the affected AlbumPicture objects and refreshes the unplaced
 * stack, the pictures view and the thumb size. ChangeImagePlacementUndoStep and
 * ChangeTemplateUndoStep override Undo and Redo themselves, doing all database writes inside one
 * DBClient.Query.ExecuteInTransaction call and refreshing in-memory objects only after it returns.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;


using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.BrimeRel;
using Zendavio.LorsaVan;
using Zendavio.Phobo.Replication;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using WPF = System.Windows;
using Wfrm = System.Windows.Forms;

namespace Zendavio.Phobo.PublicationEditorControls
{
  using static Zendavio.Phobo.BusLa.DatabaseAccess;

  // Undo step for place image.
  public class PlaceImageUndoStep : MultiPageEditUndoStep
  {
    /// <summary>
    /// Image that the step placed; fPpgID is the page it was placed on.
    /// </summary>
    private int fOimID;
    private int fPpgID;
    /// <summary>
    /// Image that sat on fPpgID before the placement, or null if there was none; its page link is
    /// always flipped the opposite way to fOimID.
    /// </summary>
    private int? fOimIDOrig = null;

    public PlaceImageUndoStep(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aOimID, int aPpgID, int? aOimIDOrig, bool aClearAutoVariants)
      : base(aMultiPage, aMultipageContext, aClearAutoVariants)
    {
      fOimID = aOimID;
      fPpgID = aPpgID;
      fOimIDOrig = aOimIDOrig;
    }

    // Virtual metody
    public override void ApplyUndo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      // The base restores the multipage layout first, then fOimID is detached by writing a null
      // ppgID.
      base.ApplyUndo(out aMultiPage, out aPublPage1, out aPublPage2);
      DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("ppgID", null);
      DBClient.Query.Execute();

      // Aktualizuj predchozi OIM
      if (fOimIDOrig != null)
      {
        // The displaced image goes back onto the same page, so after undo the page again holds its
        // former image.
        DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
        DBClient.Query.Parameters.Add("oimID", fOimIDOrig.Value);
        DBClient.Query.Parameters.Add("ppgID", fPpgID);
        DBClient.Query.Execute();
      }
    }

    public override void ApplyRedo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      // Redo mirrors undo: fOimID is linked to fPpgID and the displaced image, if any, is
      // detached.
      base.ApplyRedo(out aMultiPage, out aPublPage1, out aPublPage2);
      DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("ppgID", fPpgID);
      DBClient.Query.Execute();

      // Aktualizuj predchozi OIM
      if (fOimIDOrig != null)
      {
        DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
        DBClient.Query.Parameters.Add("oimID", fOimIDOrig.Value);
        DBClient.Query.Parameters.Add("ppgID", null);
        DBClient.Query.Execute();
      }
    }

    public override void CommitDo(CommitDoOperation aOperation, DataPublicationPage aPublPage1, DataPublicationPage aPublPage2)
    {
      // The base commit runs before the pictures are re-read, so the page state is settled first.
      base.CommitDo(aOperation, aPublPage1, aPublPage2);

      // Znovu nacti obrazek
      AlbumPicture lPicture = GetAlbumPictureUndelete(fOimID);
      // The row was changed by a raw query, so the cached picture object is re-read to match the
      // database.
      lPicture.ReRead();

      // Aktualizuj predchozi OIM
      if (fOimIDOrig != null)
      {
        AlbumPicture lPictureOrig = GetAlbumPictureUndelete(fOimIDOrig.Value);
        lPictureOrig.ReRead();
      }
      
      // Aktualizuj stack nepouzitych obrazku
      UndoBuffer.PublicationEditor.SetUnplacedPicturesSort();
      Program.MainForm.ActualizePublicationPicturesView();
      UndoBuffer.PublicationEditor.ActualizeThumbSize();
    }
  }

  // Undo step for unplace image.
  public class UnplaceImageUndoStep : MultiPageEditUndoStep
  {
    /// <summary>
    /// fIndex is the position in the unplaced stack where the picture is put back when the
    /// operation is not Add.
    /// </summary>
    private int fOimID;
    private int fPpgID;
    private int fIndex;

    /// <summary>
    /// Passes false as the base's third argument, unlike PlaceImageUndoStep, which forwards its
    /// caller's value.
    /// </summary>
    public UnplaceImageUndoStep(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aOimID, int aPpgID, int aIndex)
      : base(aMultiPage, aMultipageContext, false)
    {
      fOimID = aOimID;
      fPpgID = aPpgID;
      fIndex = aIndex;
    }

    // Virtual metody
    public override void ApplyUndo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      // Undo places the image back on its recorded page.
      base.ApplyUndo(out aMultiPage, out aPublPage1, out aPublPage2);
      DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("ppgID", fPpgID);
      DBClient.Query.Execute();
    }

    public override void ApplyRedo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      base.ApplyRedo(out aMultiPage, out aPublPage1, out aPublPage2);
      // Redo unplaces it again by clearing ppgID.
      DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("ppgID", null);
      DBClient.Query.Execute();
    }

    public override void CommitDo(CommitDoOperation aOperation, DataPublicationPage aPublPage1, DataPublicationPage aPublPage2)
    {
      base.CommitDo(aOperation, aPublPage1, aPublPage2);
      
      // Znovu nacti obrazek
      AlbumPicture lPicture = GetAlbumPictureUndelete(fOimID);
      lPicture.ReRead();
      
      // Aktualizuj stack nepouzitych obrazku
      if (aOperation == CommitDoOperation.Add)
      {
        UndoBuffer.PublicationEditor.SetUnplacedPicturesSort();
      }
      else
      {
        // Re-inserting at fIndex puts the picture back in its recorded slot instead of a sorted
        // position.
        UndoBuffer.PublicationEditor.InsertUnplacedToStack(lPicture, fIndex);
      }
      
      Program.MainForm.ActualizePublicationPicturesView();
      UndoBuffer.PublicationEditor.ActualizeThumbSize();
    }
  }

  // Undo step for change image placement position.
  public class ChangeImagePlacementUndoStep : MultiPageEditUndoStep
  {
    /// <summary>
    /// fPpgIDDst and fPpgIDSrc are the target and origin pages of the move; fOimIDSrc is the image
    /// that swaps the other way between them, or null.
    /// </summary>
    private int fOimID;
    private int fPpgIDDst;
    private int fPpgIDSrc;
    private int? fOimIDSrc;
    /// <summary>
    /// Separate layout step for the origin multipage; it stays null when no origin multipage was
    /// given, and every use checks for null.
    /// </summary>
    private MultiPageEditUndoStep fSrcMultiPageUndoStep;

    /// <summary>
    /// The base snapshots the destination multipage, and the origin multipage gets its own step
    /// below.
    /// </summary>
    public ChangeImagePlacementUndoStep(int aOimID, int aPpgIDDst, int aPpgIDSrc, int? aOimIDSrc, 
      EdContainerMultiPage aMultiPageDst, IMultipageContext aMultipageContextDst, EdContainerMultiPage aMultiPageSrc, IMultipageContext aMultipageContextSrc)
      : base(aMultiPageDst, aMultipageContextDst, false)
    {
      fOimID = aOimID;
      fPpgIDDst = aPpgIDDst;
      fPpgIDSrc = aPpgIDSrc;
      fOimIDSrc = aOimIDSrc;

      // Without an origin multipage only the destination layout is restored, but the image rows
      // are still swapped.
      if (aMultiPageSrc != null)
      {
        fSrcMultiPageUndoStep = new MultiPageEditUndoStep(aMultiPageSrc, aMultipageContextSrc, false);
      }
    }

    // Virtual metody
    public override void Undo()
    {
      DataPublicationPage lPublPage1 = null, lPublPage2 = null;
      EdContainerMultiPage lMultiPage = null;

      DataPublicationPage lPublPage1Src = null, lPublPage2Src = null;
      EdContainerMultiPage lMultiPageSrc = null;

      // fPage1_ID comes from the base step; the editor is scrolled to that page before the
      // destination layout is applied.
      ScrollToPage(fPage1_ID);

      // Destination layout first, then origin layout, then the rows. For example, if image 7 moved
      // from page 3 to page 5 and displaced image 9, undo sets 7 to page 3 and 9 to page 5.
      DBClient.Query.ExecuteInTransaction(() =>
        {
          ApplyUndo(out lMultiPage, out lPublPage1, out lPublPage2);

          if (fSrcMultiPageUndoStep != null)
          {
            // The editor is scrolled to the origin page before its layout is restored, as was done
            // for the destination page.
            ScrollToPage(fPpgIDSrc);
            fSrcMultiPageUndoStep.ApplyUndo(out lMultiPageSrc, out lPublPage1Src, out lPublPage2Src);
          }

          DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
          DBClient.Query.Parameters.Add("oimID", fOimID);
          DBClient.Query.Parameters.Add("ppgID", fPpgIDSrc);
          DBClient.Query.Execute();

          if (fOimIDSrc != null)
          {
            DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
            DBClient.Query.Parameters.Add("oimID", fOimIDSrc.Value);
            DBClient.Query.Parameters.Add("ppgID", fPpgIDDst);
            DBClient.Query.Execute();
          }
        });

      // Pictures are re-read only after the transaction call returns, so the cached objects
      // reflect the committed rows.
      CommitPictures();

      // ApplyUndo must set lPublPage1; lPublPage2 is optional and is checked for null.
      lPublPage1.ReRead();
      if (lPublPage2 != null) lPublPage2.ReRead();
      UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPublPage1);

      if (fSrcMultiPageUndoStep != null)
      {
        lPublPage1Src.ReRead();
        if (lPublPage2Src != null) lPublPage2Src.ReRead();
        UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPublPage1Src);

        // Undo ends on the origin page when one exists, otherwise on the destination page.
        UndoBuffer.PublicationEditor.SetPage(lPublPage1Src.MultipageIndex);
      }
      else UndoBuffer.PublicationEditor.SetPage(lPublPage1.MultipageIndex);
    }

    public override void Redo()
    {
      DataPublicationPage lPublPage1 = null, lPublPage2 = null;
      EdContainerMultiPage lMultiPage = null;

      DataPublicationPage lPublPage1Src = null, lPublPage2Src = null;
      EdContainerMultiPage lMultiPageSrc = null;

      // Redo reverses Undo's order: origin layout first, then destination. With the earlier
      // example it writes 7 to page 5 and 9 to page 3.
      DBClient.Query.ExecuteInTransaction(() =>
        {
          if (fSrcMultiPageUndoStep != null)
          {
            ScrollToPage(fPpgIDSrc);
            fSrcMultiPageUndoStep.ApplyRedo(out lMultiPageSrc, out lPublPage1Src, out lPublPage2Src);
          }

          ScrollToPage(fPage1_ID);
          ApplyRedo(out lMultiPage, out lPublPage1, out lPublPage2);

          DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
          DBClient.Query.Parameters.Add("oimID", fOimID);
          DBClient.Query.Parameters.Add("ppgID", fPpgIDDst);
          DBClient.Query.Execute();

          if (fOimIDSrc != null)
          {
            DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
            DBClient.Query.Parameters.Add("oimID", fOimIDSrc.Value);
            DBClient.Query.Parameters.Add("ppgID", fPpgIDSrc);
            DBClient.Query.Execute();
          }
        });

      // Same post-transaction refresh as in Undo, with the origin page processed before the
      // destination.
      CommitPictures();

      if (fSrcMultiPageUndoStep != null)
      {
        lPublPage1Src.ReRead();
        if (lPublPage2Src != null) lPublPage2Src.ReRead();
        UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPublPage1Src);
      }

      lPublPage1.ReRead();
      if (lPublPage2 != null) lPublPage2.ReRead();
      UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPublPage1);

      // Redo always ends on the destination page, where the image now sits.
      UndoBuffer.PublicationEditor.SetPage(lPublPage1.MultipageIndex);
    }

    public override int StepObjectSize()
    {
      // The size includes both layout snapshots when an origin step exists.
      int size = base.StepObjectSize();

      if (fSrcMultiPageUndoStep != null) size += fSrcMultiPageUndoStep.StepObjectSize();

      return size;
    }

    /// <summary>
    /// Re-reads the moved image and, if present, the swapped one; both are used by Undo and Redo.
    /// </summary>
    private void CommitPictures()
    {
      AlbumPicture lPicture = GetAlbumPictureUndelete(fOimID);
      lPicture.ReRead();

      if (fOimIDSrc != null)
      {
        lPicture = GetAlbumPictureUndelete(fOimIDSrc.Value);
        lPicture.ReRead();
      }
    }
  }

  // Technicka trida, ktera pro kazdy obrazek pamatuje OimID a PpgID. Zde je pouzita pro DeleteUndoStep.
  public class DeleteUndoStepImageInfo
  {
    /// <summary>
    /// Page the image was on before deletion, used to reattach it on undo.
    /// </summary>
    public int OimID { get; set; }
    public int PpgID { get; set; }

    public DeleteUndoStepImageInfo(int aOimID, int aPpgID)
    {
      OimID = aOimID;
      PpgID = aPpgID;
    }
  }
  
  // Undo step for delete with images.
  public class DeleteUndoStep : MultiPageEditUndoStep
  {
    // Zde je nutne ukladat vic informaci nez jen OimID.
    private Collection<DeleteUndoStepImageInfo> fUnplacedImages;

    /// <summary>
    /// Every picture passed in must have a PublicationPageID, since Value on a null nullable throws
    /// InvalidOperationException.
    /// </summary>
    public DeleteUndoStep(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, Collection<AlbumPicture> aUnplacedImages)
      : base(aMultiPage, aMultipageContext, true)
    {
      fUnplacedImages = new Collection<DeleteUndoStepImageInfo>();
      foreach (var image in aUnplacedImages)
      {
        // Only ids are kept, so undo does not depend on the AlbumPicture objects staying the same.
        fUnplacedImages.Add(new DeleteUndoStepImageInfo(image.ID, image.PublicationPageID.Value));
      }
    }

    // Virtual metody
    public override void ApplyUndo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      // Undo reattaches each image to the page it had when the step was created.
      base.ApplyUndo(out aMultiPage, out aPublPage1, out aPublPage2);

      foreach (var image in fUnplacedImages)
      {
        DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
        DBClient.Query.Parameters.Add("oimID", image.OimID);
        DBClient.Query.Parameters.Add("ppgID", image.PpgID);
        DBClient.Query.Execute();
      }
    }

    public override void ApplyRedo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      // Redo detaches every recorded image by writing a null ppgID.
      base.ApplyRedo(out aMultiPage, out aPublPage1, out aPublPage2);

      foreach (var image in fUnplacedImages)
      {
        DBClient.AssignQueryCommandText("UNDO update OflineImage ppgID");
        DBClient.Query.Parameters.Add("oimID", image.OimID);
        DBClient.Query.Parameters.Add("ppgID", null);
        DBClient.Query.Execute();
      }
    }

    public override void CommitDo(CommitDoOperation aOperation, DataPublicationPage aPublPage1, DataPublicationPage aPublPage2)
    {
      // All recorded pictures are re-read before the unplaced stack is re-sorted, so the sort sees
      // their current page links.
      base.CommitDo(aOperation, aPublPage1, aPublPage2);

      // Znovu nacti obrazky
      foreach (var image in fUnplacedImages)
      {
        AlbumPicture picture = GetAlbumPictureUndelete(image.OimID);
        picture.ReRead();
      }

      // Aktualizuj stack nepouzitych obrazku

      // Tohle je nutne provest pro undo i redo.

      UndoBuffer.PublicationEditor.SetUnplacedPicturesSort();

      Program.MainForm.ActualizePublicationPicturesView();


      // Tohle se nemuze provest pri redo akci.
      if (aOperation == CommitDoOperation.Add)
      {
        UndoBuffer.PublicationEditor.ActualizeThumbSize();
      }




    }
  }

  // Undo step for rotate image.
  public class RotateImageUndoStep : MultiPageEditUndoStep
  {
    /// <summary>
    /// fOrigRotation is written on undo and fNewRotation on redo.
    /// </summary>
    private int fOimID;
    private enEdRotation fOrigRotation;
    private enEdRotation fNewRotation;

    public RotateImageUndoStep(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aOimID, enEdRotation aOrigRotation, enEdRotation aNewRotation)
      : base(aMultiPage, aMultipageContext, false)
    {
      fOimID = aOimID;
      fOrigRotation = aOrigRotation;
      fNewRotation = aNewRotation;
    }

    // Virtual metody
    public override void ApplyUndo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      base.ApplyUndo(out aMultiPage, out aPublPage1, out aPublPage2);
      // Uses the rotation update query rather than the page link query; only oimRotation is
      // changed.
      DBClient.AssignQueryCommandText("UNDO Update OfflineImage.oimRotation");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("oimRotation", fOrigRotation);
      DBClient.Query.Execute();
    }

    public override void ApplyRedo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      base.ApplyRedo(out aMultiPage, out aPublPage1, out aPublPage2);
      DBClient.AssignQueryCommandText("UNDO Update OfflineImage.oimRotation");
      DBClient.Query.Parameters.Add("oimID", fOimID);
      DBClient.Query.Parameters.Add("oimRotation", fNewRotation);
      DBClient.Query.Execute();
    }

    public override void CommitDo(CommitDoOperation aOperation, DataPublicationPage aPublPage1, DataPublicationPage aPublPage2)
    {
      base.CommitDo(aOperation, aPublPage1, aPublPage2);

      // Znovu nacti obrazek
      AlbumPicture lPicture = UndoBuffer.PublicationEditor.Publication.AlbumPictures.FindByID(fOimID);
      lPicture.ReRead();

      Program.MainForm.ActualizePublicationPicturesView();
      UndoBuffer.PublicationEditor.ActualizeThumbSize();
    }
  }

  /// <summary>
  /// Template change spanning one or more pages. Each page restores its own state, then the whole
  /// multipage is saved again with old or new style ids.
  /// </summary>
  public class ChangeTemplateUndoStep : UndoStep
  {
    /// <summary>
    /// Selects which style id, old or new, GetMultipageHelper applies to each page.
    /// </summary>
    public enum ContextType : int
    {
      Undo,
      Redo
    }

    /// <summary>
    /// Pages must hold at least one entry before Undo or Redo runs, because Pages[0] gives the
    /// scroll target and the multipage index.
    /// </summary>
    public Collection<ChangeTemplatePage> Pages;
    public ChangeTemplateImages UnplacedImages;

    public ChangeTemplateUndoStep()
    {
      Pages = new Collection<ChangeTemplatePage>();
      UnplacedImages = new ChangeTemplateImages();
    }

    /// <summary>
    /// Creates and appends a page entry, returning it so the caller can fill in its images and ids.
    /// </summary>
    public ChangeTemplatePage AddChangeTemplateStep(int aPageID, int aMultipageIndex)
    {
      ChangeTemplatePage lPage = new ChangeTemplatePage(aPageID, aMultipageIndex);
      Pages.Add(lPage);
      return lPage;
    }

    public override void Undo()
    {
      // Page sub-steps, the multipage save and the unplaced images all run inside one transaction
      // call, and Commit runs after it.
      ScrollToPage(Pages[0].PageID);
      DBClient.Query.ExecuteInTransaction(() =>
      {
        foreach (ChangeTemplatePage lPage in Pages)
        {
          lPage.SubApplyUndo();
        }

        // Dynamic pages
        DataPublicationPage lPage1st = DataPublication.GPublicationPageList.GetByID_Check(Pages[0].PageID);
        // The second page id is passed only when a second entry exists and IsUsed_Old is true; for
        // example, two pages with IsUsed_Old true give Pages[1].PageID, otherwise null.
        int? lPageID = Pages.Count > 1 && Pages[1].IsUsed_Old ? Pages[1].PageID : (int?)null;
        EdContainerMultiPage lMultiPage = UndoBuffer.PublicationEditor.LoadSpreadEditor(lPage1st.MultipageIndex);
        if (lMultiPage == null)
        {
          // Throwing inside the transaction lambda stops the remaining writes, including the
          // unplaced images.
          throw new ApplicationException("Undo ChangeTemplate failed");
        }
        // Saves the multipage with each page's style overridden to its pre-change id.
        DataPublication.SaveMultipageEx(lPage1st.PageID, lPageID, lMultiPage, GetMultipageHelper(ContextType.Undo));

        UnplacedImages.ApplyUndo();
      });
      
      Commit();
    }

    public override void Redo()
    {
      ScrollToPage(Pages[0].PageID);
      DBClient.Query.ExecuteInTransaction(() =>
        {
          foreach (ChangeTemplatePage lPage in Pages)
          {
            lPage.SubApplyRedo();
          }

          // Dynamic pages
          DataPublicationPage lPage1st = DataPublication.GPublicationPageList.GetByID_Check(Pages[0].PageID);
          // Redo uses IsUsed_New, so the second page is saved only if it is in use after the
          // change.
          int? lPageID = Pages.Count > 1 && Pages[1].IsUsed_New ? Pages[1].PageID : (int?)null;
          EdContainerMultiPage lMultiPage = UndoBuffer.PublicationEditor.LoadSpreadEditor(lPage1st.MultipageIndex);
          if (lMultiPage == null)
          {
            throw new ApplicationException("Undo ChangeTemplate failed");
          }
          DataPublication.SaveMultipageEx(lPage1st.PageID, lPageID, lMultiPage, GetMultipageHelper(ContextType.Redo));

          UnplacedImages.ApplyRedo();
        });
      
      Commit();
    }

    private MultipageHelper GetMultipageHelper(ContextType aContextType)
    {
      // The helper is built for the first page's multipage in Normal drawing mode, and every page
      // in Pages gets a style override.
      MultipageHelper lHelper = DataPublication.CreateMultipageHelper(Pages[0].MultipageIndex, EdCoordinateConvertor.enDrawingMode.Normal);

      foreach (ChangeTemplatePage lPage in Pages)
      {
        if (aContextType == ContextType.Undo)
        {
          lHelper.OverrideStyleID(lPage.PageID, lPage.DstID_Old);
        }
        else if (aContextType == ContextType.Redo)
        {
          lHelper.OverrideStyleID(lPage.PageID, lPage.DstID_New);
        }
      }

      return lHelper;
    }

    public override int StepObjectSize()
    {
      // Fixed base of 254 plus each page's and the unplaced images' ObjectSize.
      int size = 254;

      foreach (ChangeTemplatePage lPage in Pages)
      {
        size += lPage.ObjectSize();
      }

      size += UnplacedImages.ObjectSize();

      return size;
    }

    private void Commit()
    {
      // Ends as the multipage index of the last entry in Pages, which the editor then shows.
      int lMultipageIndex = 0;

      foreach (ChangeTemplatePage lPage in Pages)
      {
        DataPublicationPage lNewPage = DataPublication.GPublicationPageList.GetByID_Check(lPage.PageID);
        lNewPage.ReRead();
        UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lNewPage);
        // Each page's images are committed after the page is re-read and its spread card is
        // invalidated.
        lPage.Images.Commit();
        lMultipageIndex = lNewPage.MultipageIndex;
      }

      UnplacedImages.Commit();

      // Sets the page before re-sorting the unplaced stack and refreshing the pictures view and
      // thumb size.
      UndoBuffer.PublicationEditor.SetPage(lMultipageIndex);
      UndoBuffer.PublicationEditor.SetUnplacedPicturesSort();

      Program.MainForm.ActualizePublicationPicturesView();
      UndoBuffer.PublicationEditor.ActualizeThumbSize();
    }
  }
}
