/*
 * Lets the designer select, move, resize and rotate publication components, and keeps an undo/redo
 * history per publication. EditableEdComponent wraps an EdComponent with its WPF parent, a layout
 * transform and a multipage context. It maps model coordinates to screen through the transform,
 * and dragged screen bounds back through the transform's inverse. UndoBuffer holds an ordered list
 * of UndoStep objects and a cursor: adding a step drops the redo tail, trims the oldest steps by
 * size, then appends. Steps reach the editor through the static UndoBuffer.PublicationEditor,
 * which each UndoBuffer constructor sets, so a buffer must exist before any step runs.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zendavio.Common.ZLib;
using Zendavio.Common.Data;
using Zendavio.Phobo.BusLa;
using Zendavio.BrimeRel;
using System.Windows;
using System.Windows.Media;
using Zendavio.Phobo.DesignerWpf;
using System.Windows.Controls;

namespace Zendavio.Phobo.PublicationEditorControls
{
  using static Zendavio.Phobo.BusLa.DatabaseAccess;

  // ********** EditableEdComponent **********
  internal class EditableEdComponent : EditableComponent
  {
    private FrameworkElement fWPFParent;
    public FrameworkElement WPFParent
		{
			get { return fWPFParent; }
		}
    private EdComponent fEdComponent;
    public EdComponent Component
		{
			get { return fEdComponent; }
		}

    /// <summary>
    /// Removes the first entry whose component ID matches the given one, otherwise appends it.
    /// Matching is by ID, not by reference, so a fresh wrapper for an already listed component
    /// deselects it. Entries that are not EditableEdComponent are skipped.
    /// </summary>
    public static void Toggle(List<EditableComponent> aCollection, EditableEdComponent aEditableComponent)
    {
      for (int N = 0; N < aCollection.Count; N++)
      {
        EditableEdComponent lEditableComponent = aCollection[N] as EditableEdComponent;
        if (lEditableComponent != null && lEditableComponent.fEdComponent.ID == aEditableComponent.fEdComponent.ID)
        {
          aCollection.RemoveAt(N);
          return;
        }
      }
      aCollection.Add(aEditableComponent);
    }

    /// <summary>
    /// Maps model units (the component's Left/Top/Width/Height) to the designer's coordinates; its
    /// Inverse is used to map dragged bounds back.
    /// </summary>
    private System.Windows.Media.Transform fLayoutTransform;
    private IMultipageContext fMultipageContext;

    public EditableEdComponent(EdComponent aEdComponent, FrameworkElement aParent, Transform aLayoutTransform, IMultipageContext aMultipageContext)
    {
      fWPFParent = aParent;
      fEdComponent = aEdComponent;
      fLayoutTransform = aLayoutTransform;
      fMultipageContext = aMultipageContext;
    }

    #region EditableComponent
    
    /// <summary>
    /// Images with an ImageDataID are plain editable images, and those without are album images.
    /// Text boxes and lines get their own types, and every other component falls back to a
    /// rectangle selection.
    /// </summary>
    public override Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType GetSelectionType() 
    {
      if (fEdComponent is EdAbstractImage)
      {
        return ((EdAbstractImage)fEdComponent).ImageDataID.HasValue ? 
          Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType.eEditableImage : Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType.eEditableAlbumImage;
      }
      else
      if (fEdComponent is EdAbstractTextBox)
        return Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType.eEditableTextBox;
      else
      if (fEdComponent is EdLine)
        return Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType.eEditableLine;
      else
        return Zendavio.Phobo.DesignerWpf.wcSelection.enSelectionType.eEditableRectangle;
    }

    public override string GetID() { return fEdComponent.ID; }
    
    public override enComponentType GetEditType()
    {
      EdLine lLine = fEdComponent as EdLine;
      if (lLine != null)
      {
        // ldLTRB becomes the NWSE line type and any other direction becomes NESW; BoundsChanging
        // maps the chosen type back the same way.
        return lLine.LineDirection == SQL.Module.enEdLineDirection.ldLTRB ?
          enComponentType.eTypeLineNWSE : enComponentType.eTypeLineNESW;
      }
      return enComponentType.eTypeRegular;
    }

    public override Rect GetBounds()
    {
      return fLayoutTransform.TransformBounds(new Rect(fEdComponent.Left, fEdComponent.Top, fEdComponent.Width, fEdComponent.Height));
    }

    /// <summary>
    /// FreeRotation is stored as an integer scaled by 1000, so 45500 yields 45.5; BoundsChanging
    /// does the reverse scaling.
    /// </summary>
    public override double GetRotation() { return fEdComponent.FreeRotation / 1000.0;  }
    
    public override Rect GetMoverBounds()
    {
      Rect lRect = new Rect(fEdComponent.Left, fEdComponent.Top, fEdComponent.Width, fEdComponent.Height);
      // Inflating by half the stroke on each side grows each dimension by the full stroke, e.g.
      // 100x50 with stroke 4 becomes 104x54 before transforming.
      double lStrokeWidth = StrokeWidth() / 2;
      lRect.Inflate(new Size(lStrokeWidth, lStrokeWidth));
      return fLayoutTransform.TransformBounds(lRect);
    }

    private double StrokeWidth()
    {
      double lWidth = 0;
      // Each component type keeps its frame or pen width under a different property. An unknown
      // type triggers a debug assert and keeps width 0.
      if (fEdComponent is EdAbstractImage)
        lWidth = ((EdAbstractImage)fEdComponent).FrameWidth;
      else if (fEdComponent is EdRectangle)
        lWidth = ((EdRectangle)fEdComponent).FrameWidth;
      else if (fEdComponent is EdAbstractTextBox)
        lWidth = ((EdAbstractTextBox)fEdComponent).FrameWidth;
      else if (fEdComponent is EdLine)
        lWidth = ((EdLine)fEdComponent).PenWidth;
      else
        System.Diagnostics.Debug.Assert(false);
      // The raw width is truncated to an integer before EdCoordinateConvertor converts it.
      lWidth = EdCoordinateConvertor.GetStrokeWidth((int)lWidth);
      return lWidth;
    }

    public override double GetStrokeWidth()
    {
      double lStrokeWidth = StrokeWidth();
      // The model stroke width is put through the layout transform as a point, and its X
      // coordinate is taken as the on-screen width.
      return fLayoutTransform.Transform(new Point(lStrokeWidth, lStrokeWidth)).X;
    }

    public override bool GetOverflow()
    {
      return (fEdComponent is EdPhoboText) ? ((EdPhoboText)fEdComponent).TextOverflow : false;
    }

    public override void BoundsChanging(Rect aNewBounds, double aNewAngle, enComponentType aComponentType)
    {
      // Inverse-transformed bounds are rounded up with Ceiling, so 10.2 becomes 11. The angle is
      // scaled by 1000 and rounded, so 12.3456 becomes 12346.
      Rect lRect = fLayoutTransform.Inverse.TransformBounds(aNewBounds);
      fEdComponent.Left = (Int32)System.Math.Ceiling(lRect.Left);
      fEdComponent.Top = (Int32)System.Math.Ceiling(lRect.Top);
      fEdComponent.Width = (Int32)System.Math.Ceiling(lRect.Width);
      fEdComponent.Height = (Int32)System.Math.Ceiling(lRect.Height);
      fEdComponent.FreeRotation = (Int32)System.Math.Round(aNewAngle * 1000);
      // Type-specific follow-up after the resize: images refit their picture if it is in the
      // cache, lines take their direction from the handle type, and text recomputes its overflow.
      if (fEdComponent is EdAbstractImage)
      {
        EdAbstractImage lEdImage = (EdAbstractImage)fEdComponent;
        if (lEdImage.ImageDataID != null)
        {
          EdPicture lPicture = EdPictures.PicturesCache.GetPicture((int)lEdImage.ImageDataID);
          if (lPicture != null)
            lEdImage.PerformFitting(lPicture, lEdImage.SourceRotation);
        }
      }
      else
      if (fEdComponent is EdLine)
      {
        EdLine lEdLine = (EdLine) fEdComponent;
        lEdLine.LineDirection = aComponentType == enComponentType.eTypeLineNWSE ? 
          SQL.Module.enEdLineDirection.ldLTRB : SQL.Module.enEdLineDirection.ldLBRT;
      }
      else
      if (fEdComponent is EdPhoboText)
      {
        (fEdComponent as EdPhoboText).UpdateOverflow(fMultipageContext);
      }
      // Runs last so the WPF control reflects geometry and all type-specific updates together.
      fEdComponent.UpdateWPFControl(fMultipageContext, fWPFParent);
    }

    /// <summary>
    /// Moves the picture's inner ImageRect rather than the component frame, using the same Ceiling
    /// rounding. Only images react; other types ignore the call.
    /// </summary>
    public override void InnerBoundsChanging(Rect aNewBounds)
    {
      Rect lRect = fLayoutTransform.Inverse.TransformBounds(aNewBounds);
      Int32 lLeft = (Int32)System.Math.Ceiling(lRect.Left);
      Int32 lTop = (Int32)System.Math.Ceiling(lRect.Top);
      Int32 lWidth = (Int32)System.Math.Ceiling(lRect.Width);
      Int32 lHeight = (Int32)System.Math.Ceiling(lRect.Height);
      System.Drawing.Rectangle lRectZLib = new System.Drawing.Rectangle(lLeft, lTop, lWidth, lHeight);
      
      if (fEdComponent is EdAbstractImage)
      {
        EdAbstractImage lEdImage = (EdAbstractImage) fEdComponent;
        lEdImage.ImageRect.Bounds = lRectZLib;
        fEdComponent.UpdateWPFControl(fMultipageContext, fWPFParent);
      }
    }
    
    /// <summary>
    /// Nothing to finalize; every change was already applied to the component during
    /// BoundsChanging.
    /// </summary>
    public override void BoundsChanged(bool aFinalize) { }
    
    public override System.Windows.Input.ModifierKeys Modifiers()
    { return WPFUtils.Modifiers(); }
    #endregion
    
    /// <summary>
    /// For non-image components the image is null and the bounds are an empty Rect, so callers must
    /// check the image before using it.
    /// </summary>
    public void GetWPFImageInfo(out Image aImage, out Rect aBounds)
    {
      if (fEdComponent is EdAbstractImage)
      {
        EdAbstractImage lEdImage = (EdAbstractImage)fEdComponent;
        aImage = lEdImage.GetWPFImage(fWPFParent as Canvas);
        System.Drawing.Rectangle lImageRect = lEdImage.ImageRect.Bounds;
        aBounds = fLayoutTransform.TransformBounds(new Rect(lImageRect.Left, lImageRect.Top, lImageRect.Width, lImageRect.Height));
      }
      else
      {
        aImage = null;
        aBounds = new Rect();
      }
    }
  }

  // ********** UndoBuffer **********
  public class UndoBuffer
  {
    /// <summary>
    /// The publication this history belongs to; Reset sets it to 0.
    /// </summary>
    private Int32 fPubID;
    public Int32 PubID
		{
			get { return fPubID; }
		}

    /// <summary>
    /// The number of steps currently applied, from 0 to fUndoSteps.Count. Steps at this index and
    /// above are available for redo.
    /// </summary>
    private Int32 fCurrStep;

    /// <summary>
    /// Static, so creating another UndoBuffer changes the editor used by every step.
    /// </summary>
    internal static IPublicationEditor PublicationEditor;

    public UndoBuffer(IPublicationEditor aPublicationEditor)
    {
      fUndoSteps = new System.Collections.ObjectModel.Collection<UndoStep>();
      PublicationEditor = aPublicationEditor;
    }

    /// <summary>
    /// Both checks require the publication to match, so history kept for another publication is
    /// never offered.
    /// </summary>
    public Boolean CanUndo(Int32 aPubID)
    { return (aPubID == fPubID) && (fCurrStep > 0); }

    public Boolean CanRedo(Int32 aPubID)
    { return (aPubID == fPubID) && (fCurrStep < fUndoSteps.Count); }

    public void AddUndoStep(Int32 aPubID, UndoStep aUndoStep)
    {
      // A null step clears the whole history before the exception is thrown.
      if (aUndoStep == null)
      {
        Reset();
        throw new System.ApplicationException("AddUndoStep - step undefined");
      }
      // Same publication: drops the redo tail, e.g. with 5 steps and fCurrStep 3, indices 4 and 3
      // are removed. A different publication discards the old history and adopts the new ID.
      if (aPubID == fPubID)
      { for (Int32 N = fUndoSteps.Count - 1; N >= fCurrStep; N--) fUndoSteps.RemoveAt(N); }
      else
      { Reset(); fPubID = aPubID; }
      
      // The size budget counts only the existing steps, not the incoming one. The oldest steps are
      // dropped until the total is at most 2,000,000, e.g. sizes 1.5M, 0.6M and 0.1M total 2.2M,
      // and dropping the first leaves 0.7M.
      Int32 lTotalSize = 0;
      for (Int32 N = 0; N < fUndoSteps.Count; N++) lTotalSize += fUndoSteps[N].StepObjectSize();
      const Int32 cMaxTotalSize = 2000000;
      if (lTotalSize > cMaxTotalSize)
      {
        while (fUndoSteps.Count > 0 && lTotalSize > cMaxTotalSize)
        {
          lTotalSize -= fUndoSteps[0].StepObjectSize();
          fUndoSteps.RemoveAt(0);
        }
      }
      
      fUndoSteps.Add(aUndoStep);
      // The cursor moves past the new step, so nothing is left to redo.
      fCurrStep = fUndoSteps.Count;
    }

    /// <summary>
    /// Decrements first, then undoes the step at the new index. Redo works in the opposite order,
    /// so the pair step back and forth over the same entries. Neither checks the publication, so
    /// callers rely on CanUndo and CanRedo.
    /// </summary>
    public void Undo()
    {
      if (fCurrStep == 0) return;
      fCurrStep--;
      fUndoSteps[fCurrStep].Undo();
    }

    public void Redo()
    {
      if (fCurrStep >= fUndoSteps.Count) return;
      fUndoSteps[fCurrStep].Redo();
      fCurrStep++;
    }

    public void Reset()
    {
      fPubID = 0; fCurrStep = 0; fUndoSteps.Clear();
    }

    /// <summary>
    /// Index 0 holds the oldest step.
    /// </summary>
    private Collection<UndoStep> fUndoSteps;
  }

  // ********** UndoStep **********
  public abstract class UndoStep
  {
    public abstract void Undo();
    
    public abstract void Redo();
    
    public abstract Int32 StepObjectSize();
    
    /// <summary>
    /// Switches the editor only when the page's multipage index differs from the one shown, and
    /// throws if ShowPage reports failure.
    /// </summary>
    protected void ScrollToPage(Int32 aPageID)
    {
      DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check(aPageID);
      if (UndoBuffer.PublicationEditor.MultipageIndex != lPublPage.MultipageIndex && 
          !UndoBuffer.PublicationEditor.ShowPage(lPublPage.PageID))
        throw new System.ApplicationException("ScrollToPage - page not found");
    }

    /// <summary>
    /// Looks the picture up among live album pictures first, then tries to undelete it; throws if
    /// both fail.
    /// </summary>
    public static AlbumPicture GetAlbumPictureUndelete(Int32 aOimID)
    {
      AlbumPicture lPicture = UndoBuffer.PublicationEditor.Publication.AlbumPictures.FindByID(aOimID);
      if (lPicture == null)
      {
        lPicture = UndoBuffer.PublicationEditor.Publication.AlbumPictures.UndeleteByID(aOimID);
        if (lPicture == null)
          throw new System.ApplicationException("Undo step: picture not found");
      }
      return lPicture;
    }
  }

  // ********** MultiPageEditUndoStep **********
  public class MultiPageEditUndoStep : UndoStep
  {
    private IMultipageContext fMultipageContext;
    /// <summary>
    /// Page 1 is always recorded. fPage2_ID stays null unless the spread has a separate second
    /// page.
    /// </summary>
    protected Int32 fPage1_ID;
    /// <summary>
    /// The Orig arrays come from the stored rows and the New arrays from GetMultipageData. Both are
    /// passed through DecompressDBData when applied.
    /// </summary>
    protected Byte[] fPage1_XML_Orig;
    protected Byte[] fPage1_XML_New;
    protected Boolean fPage1_AutoVariants_Orig;
    protected Boolean fPage1_AutoVariants_New;
    protected Byte[] fPage2_XML_Orig;
    protected Byte[] fPage2_XML_New;
    protected Boolean fPage2_AutoVariants_Orig;
    protected Boolean fPage2_AutoVariants_New;
    protected Int32? fPage2_ID = null;

    /// <summary>
    /// aIndex 1 selects page 1, and any other value selects page 2, which needs fPage2_ID to be
    /// set. Any nonzero ppgAutoVariants reads as true, and a missing row throws.
    /// </summary>
    private void ReadOrig(Int32 aIndex)
    {
      Int32 lPageID = aIndex == 1 ? fPage1_ID : fPage2_ID.Value;
      DBClient.AssignQueryCommandText("UNDO select PageXML,AutoVariants by ppgID");
      DBClient.Query.Parameters.Add("ppgID", lPageID);
      DBClient.Query.Execute(() =>
             {
               using (System.Data.IDataReader lDR = DBClient.Query.ExecuteReader())
               {
                 if (!lDR.Read())
                   throw new System.ApplicationException(String.Format("Page not found (ID ={0})", lPageID));
                 if (aIndex == 1)
                 {
                   fPage1_XML_Orig = (Byte[])lDR["ppgXML"];
                   fPage1_AutoVariants_Orig = Convert.ToInt32(lDR["ppgAutoVariants"]) == 0 ? false : true;
                 }
                 else
                 {
                   fPage2_XML_Orig = (Byte[])lDR["ppgXML"];
                   fPage2_AutoVariants_Orig = Convert.ToInt32(lDR["ppgAutoVariants"]) == 0 ? false : true;
                 }
               }
             });
    }

    /// <summary>
    /// The Orig snapshots hold whatever the database contains at construction time, while the New
    /// snapshots are built from aMultiPage.
    /// </summary>
    public MultiPageEditUndoStep(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, Boolean aClearAutoVariants)
    {
      fMultipageContext = aMultipageContext;
      Int32 lIndex = 1;
      EdContainerPageItem lPage1 = aMultiPage.Pages[0];
      EdContainerPageItem lPage2;
      // A second page is recorded only when there is more than one page and the multipage is not a
      // double page; a double page is handled through page 1 alone.
      lPage2 = (aMultiPage.Pages.Count > 1 && !aMultiPage.IsDoublePage) ? aMultiPage.Pages[1] : null;
      fPage1_ID = lPage1.PageID;
      ReadOrig(lIndex);
      fPage1_XML_New = DataPublication.GetMultipageData(lPage1.PageID, aMultiPage);
      // aClearAutoVariants forces the new flag to false; otherwise the original flag is kept.
      fPage1_AutoVariants_New = aClearAutoVariants ? false : fPage1_AutoVariants_Orig;
      if (lPage2 != null)
      {
        fPage2_ID = lPage2.PageID;
        ReadOrig(lIndex + 1);
        fPage2_XML_New = DataPublication.GetMultipageData(lPage2.PageID, aMultiPage);
        fPage2_AutoVariants_New = aClearAutoVariants ? false : fPage2_AutoVariants_Orig;
      }
    }

    public override void Undo()
    {
      // Scrolls to the page first, then writes the database state inside one transaction. Page
      // reloading and UI refresh happen afterwards, followed by updating placed images for each
      // recorded page.
      ScrollToPage(fPage1_ID);
      DataPublicationPage lPublPage1 = null,
                          lPublPage2 = null;
      EdContainerMultiPage lMultiPage = null;
      DBClient.Query.ExecuteInTransaction(new DBQuery.DBQueryExecute(() =>
                                            {
                                              ApplyUndo(out lMultiPage, out lPublPage1, out lPublPage2);
                                            }));
      CommitDo(CommitDoOperation.Undo, lPublPage1, lPublPage2);
      DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPublPage1.PageID, UndoBuffer.PublicationEditor.Publication.AlbumPictures);
      if (lPublPage2 != null)
        DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPublPage2.PageID, UndoBuffer.PublicationEditor.Publication.AlbumPictures);
    }

    public override void Redo()
    {
      ScrollToPage(fPage1_ID);
      DataPublicationPage lPublPage1 = null,
                          lPublPage2 = null;
      EdContainerMultiPage lMultiPage = null;
      DBClient.Query.ExecuteInTransaction(new DBQuery.DBQueryExecute(() =>
                                            {
                                              ApplyRedo(out lMultiPage, out lPublPage1, out lPublPage2);
                                            }));
      CommitDo(CommitDoOperation.Redo, lPublPage1, lPublPage2);
      DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPublPage1.PageID, 
        UndoBuffer.PublicationEditor.Publication.AlbumPictures);
      if (lPublPage2 != null)
        DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPublPage2.PageID, 
          UndoBuffer.PublicationEditor.Publication.AlbumPictures);
    }
    
    /// <summary>
    /// A fixed overhead of 254 plus the byte lengths of every stored snapshot; UndoBuffer uses this
    /// for its size budget.
    /// </summary>
    public override Int32 StepObjectSize()
    {
      Int32 lSize = 254;
      if (fPage1_XML_Orig!= null) lSize += fPage1_XML_Orig.Length;
      if (fPage1_XML_New != null) lSize += fPage1_XML_New.Length;
      if (fPage2_XML_Orig != null) lSize += fPage2_XML_Orig.Length;
      if (fPage2_XML_New != null) lSize += fPage2_XML_New.Length;
      return lSize;
    }
                               
    /// <summary>
    /// Puts the original XML into the cached page entries and loads the spread editor from them. It
    /// saves the result with SaveMultipageEx and restores the original AutoVariants flags, throwing
    /// if the editor cannot load.
    /// </summary>
    public virtual void ApplyUndo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      DataPublicationPage lPage1 = DataPublication.GPublicationPageList.GetByID_Check(fPage1_ID);
      lPage1.Xml = (Byte[])Zendavio.Common.ZLib.ZLib.DecompressDBData(fPage1_XML_Orig);
      DataPublicationPage lPage2 = fPage2_ID == null ? null : DataPublication.GPublicationPageList.GetByID_Check(fPage2_ID.Value);
      if (lPage2 != null)
        lPage2.Xml = (Byte[])Zendavio.Common.ZLib.ZLib.DecompressDBData(fPage2_XML_Orig);
      EdContainerMultiPage lMultiPage = UndoBuffer.PublicationEditor.LoadSpreadEditor(lPage1.MultipageIndex);
      if (lMultiPage == null) throw new System.ApplicationException("Undo MultiPageEdit failed");
      DataPublication.SaveMultipageEx(fPage1_ID, fPage2_ID, lMultiPage, fMultipageContext);
      DataPublication.SetPageAutoVariants(lPage1.PageID, fPage1_AutoVariants_Orig);
      if (lPage2 != null)
        DataPublication.SetPageAutoVariants(lPage2.PageID, fPage2_AutoVariants_Orig);
      aMultiPage = lMultiPage;
      aPublPage1 = lPage1;
      aPublPage2 = lPage2;
    }

    /// <summary>
    /// Mirrors ApplyUndo using the New snapshots and flags.
    /// </summary>
    public virtual void ApplyRedo(out EdContainerMultiPage aMultiPage, out DataPublicationPage aPublPage1, out DataPublicationPage aPublPage2)
    {
      DataPublicationPage lPage1 = DataPublication.GPublicationPageList.GetByID_Check(fPage1_ID);
      lPage1.Xml = (Byte[])Zendavio.Common.ZLib.ZLib.DecompressDBData(fPage1_XML_New);
      DataPublicationPage lPage2 = fPage2_ID == null ? null : DataPublication.GPublicationPageList.GetByID_Check(fPage2_ID.Value);
      if (lPage2 != null)
        lPage2.Xml = (Byte[])Zendavio.Common.ZLib.ZLib.DecompressDBData(fPage2_XML_New);
      EdContainerMultiPage lMultiPage = UndoBuffer.PublicationEditor.LoadSpreadEditor(lPage1.MultipageIndex);
      if (lMultiPage == null) throw new System.ApplicationException("Undo MultiPageEdit failed");
      DataPublication.SaveMultipageEx(fPage1_ID, fPage2_ID, lMultiPage, fMultipageContext);
      DataPublication.SetPageAutoVariants(lPage1.PageID, fPage1_AutoVariants_New);
      if (lPage2 != null)
        DataPublication.SetPageAutoVariants(lPage2.PageID, fPage2_AutoVariants_New);
      aMultiPage = lMultiPage;
      aPublPage1 = lPage1;
      aPublPage2 = lPage2;
    }

    /// <summary>
    /// Add shares Undo's value, so the two cannot be told apart at run time.
    /// </summary>
    public enum CommitDoOperation { Undo, Redo,
      // The steps' name for the undo direction, in which taken pictures and components are added
      // back ("not on redo").
      Add = Undo }

    /// <summary>
    /// Rereads each recorded page, invalidates page 1's spread card and makes its multipage
    /// current.
    /// </summary>
    public virtual void CommitDo(CommitDoOperation aOperation, DataPublicationPage aPublPage1, DataPublicationPage aPublPage2)
    {
      aPublPage1.ReRead();
      if (aPublPage2 != null)
        aPublPage2.ReRead();
      UndoBuffer.PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(aPublPage1);
      UndoBuffer.PublicationEditor.SetPage(aPublPage1.MultipageIndex);
    }
  }
}
