/*
 * Runs the wizard page where offline pictures are placed into the publication's page layouts. A
 * virtual, owner-drawn list on the side holds the pictures not yet placed, a horizontal strip of
 * Page5Card controls shows the page spreads, and publicationPageEditor shows the spread chosen by
 * currPublicationPageID. Dragging between these three areas places, swaps, unplaces or reorders
 * pictures and moves whole spreads; most such changes write page XML and OfflineImage rows inside
 * one ExecuteInTransaction call, then reread the touched pages, run CommitNewValues and
 * SortByOimOrder on PhoboSheet.PictureList and refresh the views. UpdateData must run before the
 * rest, since it loads the picture list, caches, publication and page list that every other method
 * reads through the static DataPublication and PhoboSheet members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using DevExpress.XtraEditors;
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.BrimeRel;
using Zendavio.Phobo.Properties;
using Zendavio.Phobo.Wizard;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo
{
  /// <summary>
  /// Page5PicturePos
  /// </summary>
  [ToolboxItem(false)]
  public class Page5PicturePos : WizPage
  {
    // Constants
    private const int cIconSpacing = 4;
    private const int cInnerFrame = 6;
    /// <summary>
    /// Left margin of the first card in sbcPages; both RefreshListPages and the card drag-drop
    /// relayout start laying out cards at this X.
    /// </summary>
    private const int cPageLeftOffset = 15;
    /// <summary>
    /// Horizontal gap between neighbouring page cards, also passed to ShowInsertionPoint. Example:
    /// with 200-pixel cards the second card starts at 15 + 200 + 16 = 231.
    /// </summary>
    private const int cPageSpace = 16;
    /// <summary>
    /// Used as the right AutoScrollMargin of sbcPages, so the last card can scroll 10 pixels clear
    /// of the right edge.
    /// </summary>
    private const int cPageRightOffset = 10;
    // Data
    private int currPublicationPageID = 0;
    /// <summary>
    /// A single ListViewItem handed out by every RetrieveVirtualItem call; the handler overwrites
    /// its Name and ToolTipText for each index instead of allocating a new item.
    /// </summary>
    private ListViewItem fListViewItem = new ListViewItem();
    /// <summary>
    /// Auto-scroll state of the picture list during a drag: the DragOver handler sets its Zone, and
    /// tmrTimer_Tick asks it for the step to scroll by.
    /// </summary>
    private ScrollInfo fScrollInfo;
    /// <summary>
    /// Variants of the current product, in the same order as the cbxVariants items, so a combo
    /// index maps straight to a variant through fVariants[i].
    /// </summary>
    private DataProductVariants fVariants = new DataProductVariants();
    /// <summary>
    /// Drop-down hosting pageTemplateViewer through fToolStripHost; both are created on the first
    /// template button click and reused for every later one.
    /// </summary>
    private ToolStripDropDown fToolStrip;
    private ToolStripControlHost fToolStripHost;
    /// <summary>
    /// Press location on a page card in card client coordinates; MouseMove measures the drag
    /// threshold from it, and fPagesHitPointValid lets a card drag start at most once per press.
    /// </summary>
    private Point fPagesHitPoint;
    private bool fPagesHitPointValid;
    /// <summary>
    /// Signed pixel amount added to the horizontal scroll of sbcPages on each tmrPagesScroll tick:
    /// -32 scrolls left, +32 scrolls right.
    /// </summary>
    private int fPagesScrollStep;
    /// <summary>
    /// Card under a dragged picture that the editor switches to when tmrPagesSwitch fires; null
    /// means no switch is pending.
    /// </summary>
    private Page5Card fPage5CardSwitchCandidate;

    // Controls
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.LabelControl labelBadPictures;
    private DevExpress.XtraEditors.LabelControl labelBadPicturesNum;
    private DevExpress.XtraEditors.LabelControl labelEmptyPlace;
    private DevExpress.XtraEditors.LabelControl labelEmptyPlaceNum;
    private RDXScrollableControl sbcPages;
    private PageTemplateViewer pageTemplateViewer;
    private RListView livPictures;
    private DevExpress.XtraEditors.PanelControl panelStatus;
    private DevExpress.XtraEditors.PanelControl panelToolbar;
    private PublicationPageEditor publicationPageEditor;
    private RDXButton btnSelectTemplateLeft;
    private RDXButton btnSelectTemplateRight;
    private DevExpress.XtraEditors.VScrollBar sbarPictures;
    private System.Windows.Forms.ImageList lstLargeImages;
    private RDXButton btnSelectTemplateDouble;
    private System.Windows.Forms.PictureBox pictureLowQuality;
    private RDXButton btnZoomIn;
    private RDXButton btnFit2Page;
    private RDXButton btnZoomOut;
    private RDXButton btnNextPage;
    private RDXButton btnPrevPage;
    private DevExpress.XtraEditors.LabelControl lblSlash;
    private System.Windows.Forms.Panel pnlPagesPos;
    private DevExpress.XtraEditors.TextEdit edtPagePos;
    private System.Windows.Forms.Panel pnlVariants;
    private RDXComboBoxEdit cbxVariants;
    private RContextMenuStrip mnuAction;
    private System.Windows.Forms.ToolStripMenuItem mniRotateCW;
    private System.Windows.Forms.ToolStripMenuItem mniRotateCCW;
    private System.Windows.Forms.ToolStripMenuItem mniDeleteImage;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem mniGoTo;
    private System.Windows.Forms.ToolStripMenuItem mniSetPage0;
    private System.Windows.Forms.Timer tmrTimer;
    private System.Windows.Forms.ToolStripMenuItem mniSetPage7;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mniPrevPage;
    private System.Windows.Forms.ToolStripMenuItem mniNextPage;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem mniPrevDoublePage;
    private System.Windows.Forms.ToolStripMenuItem mniNextDoublePage;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem mniDuplicateImage;
    private System.Windows.Forms.ToolTip tipToolTip;
    private System.Windows.Forms.ToolStripMenuItem mniSortUnplacedImages;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem mniPaste;
    private System.Windows.Forms.ToolStripMenuItem mniFirstDoublePage;
    private System.Windows.Forms.ToolStripMenuItem mniLastDoublePage;
    private System.Windows.Forms.ToolStripMenuItem mniOpen;
    private System.Windows.Forms.Timer tmrPagesScroll;
    private System.Windows.Forms.Timer tmrPagesSwitch;

    /// <summary>
    /// Builds the controls, overrides designer colours with theme colours and fonts, sizes the
    /// picture list cells, adds the sheet buttons and subscribes to thumbnail events. Page data is
    /// not loaded here but later in UpdateData.
    /// </summary>
    public Page5PicturePos(WizSheet aSheet) : base(aSheet)
    {
      PageData = new WizPageData(PageColor.Blue, "5");
      PageData.Label = Resources.Page5PicturePos_Label;
      PageData.ShortName = typeof(Page5PicturePos).Name;

      InitializeComponent();

      livPictures.BackColor = WizColor.LightGray;
      panelToolbar.BackColor = WizColor.LightGray;
      panelStatus.BackColor = WizColor.DarkGray;
      labelBadPictures.Font = WizFont.Regular11;
      labelBadPictures.ForeColor = WizColor.White;
      labelBadPicturesNum.Font = WizFont.Regular11;
      labelBadPicturesNum.ForeColor = WizColor.White;
      labelEmptyPlace.Font = WizFont.Regular11;
      labelEmptyPlace.ForeColor = WizColor.White;
      labelEmptyPlaceNum.Font = WizFont.Regular11;
      labelEmptyPlaceNum.ForeColor = WizColor.White;

      sbcPages.Appearance.BackColor = WizColor.DarkGray;
      sbcPages.Appearance.Options.UseBackColor = true;

      sbcPages.AutoScrollMargin = new Size(cPageRightOffset, 0);

      pnlVariants.BackColor = WizColor.Shadow;

      pnlPagesPos.BackColor = WizColor.Shadow;

      cbxVariants.ListBoxHighlightColor = WizColor.TextOrange;

      // The list's own scroll bars are hidden; sbarPictures stands in for them and is kept in step
      // through UpdateVScrollBar and sbarPictures_Scroll.
      livPictures.HideScrollBars();

      // Cell width of the picture list. With 120, the scroll small change and icon spacing are 124
      // (120 + cIconSpacing), thumbnails in lstLargeImages are 99 by 99, and the list is exactly
      // one 124-pixel column wide.
      int xStdWidth = 120;

      sbarPictures.SmallChange = xStdWidth + cIconSpacing;
      lstLargeImages.ImageSize = new Size(xStdWidth - 21, xStdWidth - 21);
      livPictures.IconSpacing = new Size(xStdWidth + cIconSpacing, xStdWidth + cIconSpacing);
      livPictures.InsertionMark.Color = Color.Green;
      livPictures.Width = xStdWidth + cIconSpacing;

      // ScrollInfo receives 10, a quarter of the small change (124 / 4 = 31), the full small
      // change of 124 and the timer that drives drag scrolling of the list.
      fScrollInfo = new ScrollInfo(10, sbarPictures.SmallChange / 4, sbarPictures.SmallChange, tmrTimer);

      AddButtons();
      SetPagesButtonsEnabled();
      publicationPageEditor.SetDrawingMode(EdCoordinateConvertor.enDrawingMode.Normal);

      // Thumbnails are reported from processing threads; the handler hands the list refresh to the
      // sender's SyncContext.
      ProcessingThreads.ThumbCreated += ProcessingThreads_ThumbCreated;
    }

    /// <summary>
    /// Pushes this page's state into the sheet's top panel: the read-only marker, the product and
    /// theme names, and this page's action menu.
    /// </summary>
    protected internal override void UpdateSheet()
    {
      base.UpdateSheet();
      Sheet.TopPanel.SetReadOnlyStatusVisibility(DataPublication.GPublication.ReadOnly);
      Sheet.TopPanel.SetDescriptionText(DataPublication.GPublication.ProductName,
                                        DataPublication.GPublication.ThemeName);
      Sheet.TopPanel.SetActionMenuStrip(mnuAction);
    }

    /// <summary>
    /// Loads everything the page reads, in dependency order: picture list, caches and publication
    /// first, then the page list from which the card strip and editor are built. Afterwards the
    /// first page in the list is opened, or page 0 when the list is empty; RefreshEditor treats 0
    /// as no page and only repaints.
    /// </summary>
    protected internal override void UpdateData()
    {
      int xPublicationID = DataPublication.GPublication.PublicationID;

      PhoboSheet.PictureList.InitFromDB(xPublicationID);
      // The caches and the publication are initialised before the page list because the cards and
      // editor built from the page list read them.
      DataCommon.InitCaches(xPublicationID);
      DataPublication.GPublication.InitPublication(xPublicationID);
      DataPublication.GPublicationPageList.InitFromDBReader(DataCommon.DBClient, xPublicationID);
      RefreshPicturesView();

      RefreshListPages();

      ShowButtons();
      // InitVariants runs after the page list has been loaded because, when no variant applies,
      // the combo shows the page count.
      InitVariants();
      UpdateStatusInfo();

      // With no pages, SetPage(0) still runs so the buttons and the position box are updated for
      // the empty state.
      if (DataPublication.GPublicationPageList.Count == 0)
      {
        SetPage(0);
      }
      else
      {
        SetPage(DataPublication.GPublicationPageList[0].ID);
        SelectPageInPages(currPublicationPageID);
      }
      SetVariantEnable();
    }

    /// <summary>
    /// initialize combo box with variants
    /// </summary>
    private void InitVariants()
    {
      // Rereads the variants of the product. With no variants, or no variant chosen for the
      // publication, the combo list stays empty and only shows the page count as text, such as 24.
      // Otherwise the list is filled and the publication's variant selected; that raises
      // SelectedIndexChanged, but the chosen PvaID equals the current ProductVariantID, so no
      // question is asked.
      fVariants.ReRead(DataPublication.GPublication.ProductID);

      cbxVariants.Properties.Items.Clear();
      if (fVariants.Count == 0 || !DataPublication.GPublication.ProductVariantID.HasValue)
      {
        cbxVariants.Text = DataPublication.GPublicationPageList.Count.ToString();
      }
      else
      {
        for (Int32 i = 0; i < fVariants.Count; i++)
        {
          cbxVariants.Properties.Items.Add(fVariants[i].ToString());
        }
        cbxVariants.SelectedIndex = fVariants.GetIndexByID(DataPublication.GPublication.ProductVariantID.Value);
      }
    }

    /// <summary>
    /// Changing the variant asks for confirmation, quoting the new variant's page count. On OK the
    /// variant is stored and the page list, editor and picture list are reloaded from the database,
    /// since the set of pages changes. On Cancel the previous variant is reselected; the nested
    /// event then finds the IDs equal and does nothing.
    /// </summary>
    private void cbxVariants_SelectedIndexChanged(object sender, EventArgs e)
    {
      int i = cbxVariants.SelectedIndex;
      if (i != -1)
      {
        if (fVariants[i].PvaID != DataPublication.GPublication.ProductVariantID || !DataPublication.GPublication.ProductVariantID.HasValue)
        {
          DialogResult lResult = ShowMessageBoxQuestion(String.Format(Resources.Page5PicturePos_ChangeVariant, fVariants[i].PvaPageCount), MessageBoxButtons.OKCancel);
          if (lResult == DialogResult.OK)
          {
            // Order matters: the variant is stored first, then pages are reread before the editor
            // and picture list, which depend on them.
            DataPublication.GPublication.SetPublicationVariant(fVariants[i]);
            RefreshDataPageList();
            RefreshEditor();
            // The picture list is forced to reload because the variant change can alter which
            // pictures have a page.
            PhoboSheet.PictureList.InitForceFromDB(DataPublication.GPublication.PublicationID, false);
            RefreshPicturesView();
            UpdateStatusInfo();
          }
          else
          {
            cbxVariants.SelectedIndex = fVariants.GetIndexByID(DataPublication.GPublication.ProductVariantID.Value);
          }
        }
      }
    }

    /// <summary>
    /// Moves a picture from a page slot back into the unplaced list, in front of aDataPictureDst or
    /// at the end when that is null. The dropped picture takes the target's OimOrder, or
    /// GetNewMaxOrder for the end, and every picture at or after the target's order moves up one.
    /// Example: target order 5, pictures at 5 and 6: the dropped picture gets 5 and the others 6
    /// and 7.
    /// </summary>
    private void UnplaceImage(EdPhoboImageDragSource aPhoboImageSrc, DataPicture aDataPictureDst)
    {
      int lNewOrder;

      if (aPhoboImageSrc == null)
        return;
      // Slots whose ImageDataID is null or positive end the call without change; only zero or
      // negative IDs are unplaced.
      if (aPhoboImageSrc.Image.ImageDataID == null || (aPhoboImageSrc.Image.ImageDataID != null && aPhoboImageSrc.Image.ImageDataID > 0))
        return;
      // The list entry is found by the slot's OimID; a slot that is bound but has no list entry
      // raises an ApplicationException.
      DataPicture lDataPicture_Src = PhoboSheet.PictureList.GetByOimID((int)aPhoboImageSrc.Image.OimID);
      if (lDataPicture_Src == null)
        throw new ApplicationException("Picture not found");
      if (aDataPictureDst == null)
      {
        lNewOrder = PhoboSheet.PictureList.GetNewMaxOrder();
      }
      else
      {
        lNewOrder = aDataPictureDst.OimOrder;
      }

      DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check(aPhoboImageSrc.Image.PageID);

      // remove image from OfflineImages
      aPhoboImageSrc.Image.ClearDatabinding();
      // The slot is cleared in memory just above, so the page XML saved here no longer holds the
      // picture. The XML save, the reorder of later pictures and the row update all run inside one
      // ExecuteInTransaction call.
      DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
      {
        DataPublication.GPublication.SavePublicationPageXML(aPhoboImageSrc.Image.PageID, aPhoboImageSrc.MultiPage);
        // reorder others images (after adding)
        if (aDataPictureDst != null)
        {
          // The reorder query runs only for a drop before a target; a drop at the end already has
          // a free order from GetNewMaxOrder.
          DataCommon.DBClient.AssignQueryCommandText("Reorder OfflineImages after remove");
          DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
          DataCommon.DBClient.Query.Parameters.Add("oimOrder", aDataPictureDst.OimOrder);
          DataCommon.DBClient.Query.Execute();
        }
        // update OfflineImage
        DataCommon.DBClient.AssignQueryCommandText("Unplace OfflineImage");
        lDataPicture_Src.PpgID_NewValue = null;
        DataCommon.DBClient.Query.Parameters.Add("oimID", lDataPicture_Src.ID);
        lDataPicture_Src.OimOrder_NewValue = lNewOrder;
        DataCommon.DBClient.Query.Parameters.Add("oimOrder", lDataPicture_Src.OimOrder_NewValue);
        DataCommon.DBClient.Query.Execute();
      });

      // After the transaction the page is reread so its card repaints from stored data, and the
      // local orders are then shifted the same way the reorder query shifted the rows.
      lPublPage.ReRead();
      InvalidateListPage(lPublPage.ID);

      publicationPageEditor.Invalidate(true);
      if (aDataPictureDst != null)
      {
        for (var i = 0; i < PhoboSheet.PictureList.Count; i++)
        {
          if (PhoboSheet.PictureList[i].OimOrder >= aDataPictureDst.OimOrder)
          {
            PhoboSheet.PictureList[i].OimOrder = PhoboSheet.PictureList[i].OimOrder + 1;
          }
        }
      }

      // CommitNewValues and the sort bring the list back into OimOrder before the view reads
      // unplaced items by index.
      PhoboSheet.PictureList.CommitNewValues();
      PhoboSheet.PictureList.SortByOimOrder();
      RefreshPicturesView();
      UpdateStatusInfo();
    }

    /// <summary>
    /// Binds aDataPicture to the page slot aPhoboImage and saves placement, variant, fitting and
    /// page XML inside one ExecuteInTransaction call. If the slot already held a picture, that one
    /// is unplaced and takes the placed picture's former order, so no shift is needed. Otherwise
    /// the gap is closed: every picture after the old order moves down one, e.g. placing order 4
    /// turns 5 and 6 into 4 and 5.
    /// </summary>
    public void PlaceImage(EdPhoboImage aPhoboImage, DataPicture aDataPicture)
    {
      DataPicture lDataPicture_Orig = null;
      int loimID = aDataPicture.ID;
      int lpicID = aDataPicture.PicID;
      // GetByID_Check is called before the transaction starts, so a slot whose page is not in the
      // list fails before anything is written.
      DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check(aPhoboImage.PageID);

      // set data to free Photo on offline Image
      DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
      {
        DataCommon.DBClient.AssignQueryCommandText("Place OfflineImage");
        DataCommon.DBClient.Query.Parameters.Add("oimID", loimID);
        aDataPicture.PpgID_NewValue = aPhoboImage.PageID;
        DataCommon.DBClient.Query.Parameters.Add("ppgID", aDataPicture.PpgID_NewValue);
        // The stored order is derived from the page's PositionOrder and the slot's Order through
        // GetPlacedImageOrder.
        aDataPicture.OimOrder_NewValue = DataCommon.GetPlacedImageOrder(lPublPage.PositionOrder, aPhoboImage.Order);
        DataCommon.DBClient.Query.Parameters.Add("oimOrder", aDataPicture.OimOrder_NewValue);

        try
        {
          // The place query runs before the binding changes, so a rejected query leaves the slot
          // as it was.
          DataCommon.DBClient.Query.Execute();
          // The slot's previous binding is read here because SetDatabinding overwrites it.
          int? oldImageDataID = aPhoboImage.ImageDataID;
          int? oldOimID = aPhoboImage.OimID;
          // databinding to photo
          aPhoboImage.SetDatabinding(loimID, lpicID, aDataPicture.OimRotation);

          // old photo - remove databinding
          if (oldImageDataID != null && oldImageDataID < 0)
          {
            // A negative old ImageDataID means the slot held a picture from the list; that picture
            // is unplaced at aDataPicture.OimOrder, which still holds the old order because the
            // new values are applied only after the transaction.
            lDataPicture_Orig = PhoboSheet.PictureList.GetByOimID((int)oldOimID);
            if (lDataPicture_Orig == null)
              throw new ApplicationException("Picture not found");

            lDataPicture_Orig.PpgID_NewValue = null;
            DataCommon.DBClient.AssignQueryCommandText("Unplace OfflineImage");
            DataCommon.DBClient.Query.Parameters.Add("oimID", lDataPicture_Orig.ID);
            lDataPicture_Orig.OimOrder_NewValue = aDataPicture.OimOrder;
            DataCommon.DBClient.Query.Parameters.Add("oimOrder", lDataPicture_Orig.OimOrder_NewValue);
            DataCommon.DBClient.Query.Execute();
          }

          // set proper variant position
          EdContainerPageItem lPCC = publicationPageEditor.MultiPage.PageByPosX_Check(aPhoboImage.PagePosX);
          if (!publicationPageEditor.MultiPage.SetProperVariant(lPCC, lPublPage.Inteligence))
          {
            // photo is big and its needed to rescale - set proper master rectangle
            EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lpicID);
            if (lPicture != null)
            {
                aPhoboImage.PerformFitting(lPicture, aPhoboImage.SourceRotation);
            }
          }
          // The XML is saved after binding, variant and fitting so it reflects the final state of
          // the spread.
          DataPublication.GPublication.SavePublicationPageXML(aPhoboImage.PageID, publicationPageEditor.MultiPage);

          // reorder others images (after adding)
          if (lDataPicture_Orig == null)
          {
            // The reorder query runs only for a plain placement; a replacement kept the list count
            // unchanged.
            DataCommon.DBClient.AssignQueryCommandText("Reorder OfflineImages after place");
            DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
            DataCommon.DBClient.Query.Parameters.Add("oimOrder", aDataPicture.OimOrder);
            DataCommon.DBClient.Query.Execute();
          }
        }
        catch (Exception e)
        {
          // Only an exception that CheckException accepts for the argument 3 turns into the
          // already-placed warning; any other is rethrown. Setting lPublPage to null then skips
          // every refresh below.
          if (!DataCommon.DBClient.Connection.CheckException(e, 3))
            throw;
          ShowMessageBoxWarning(Resources.Page5PicturePos_ImageIsAlreadyPlaced);
          lPublPage = null;
        }
      });


      if (lPublPage != null)
      {
        lPublPage.ReRead();
        InvalidateListPage(lPublPage.ID);
        publicationPageEditor.Invalidate(true);

        // Mirrors the reorder query locally: orders above the placed picture's old order drop by
        // one before commit.
        if (lDataPicture_Orig == null)
        {
          for (var i = 0; i < PhoboSheet.PictureList.Count; i++)
          {
            if (PhoboSheet.PictureList[i].OimOrder > aDataPicture.OimOrder)
            {
              PhoboSheet.PictureList[i].OimOrder = PhoboSheet.PictureList[i].OimOrder - 1;
            }
          }
          PhoboSheet.PictureList.CommitNewValues();
          PhoboSheet.PictureList.SortByOimOrder();
        }
        else
        {
          // image wasnt removed from PictureList when replaced
          PhoboSheet.PictureList.CommitNewValues();
          PhoboSheet.PictureList.SortByOimOrder();
        }
        RefreshPicturesView();
        UpdateStatusInfo();
      }
    }

    /// <summary>
    /// Moves a picture from one slot to another, or swaps two pictures when the destination already
    /// holds one; the source may lie on another spread than the editor's. A destination whose
    /// ImageDataID is positive counts as empty. Both slots are refitted, variants reapplied, and
    /// the page XML and OfflineImage orders saved for one or both pages inside one
    /// ExecuteInTransaction call.
    /// </summary>
    public void ChangeImagePlacement(EdPhoboImage aPhoboImageDst, EdPhoboImageDragSource aPhoboImageDragSrc)
    {
      EdPhoboImage lPhoboImageSrc = aPhoboImageDragSrc.Image;
      EdContainerMultiPage lSrcMultiPage = aPhoboImageDragSrc.MultiPage;

      // check srcMultiPage
      if (lSrcMultiPage.Pages[0].PageID == publicationPageEditor.MultiPage.Pages[0].PageID)
      {
        // When the drag started on the spread now in the editor, the source is remapped to the
        // editor's live MultiPage by component ID, so both edits land in the object that is saved.
        lSrcMultiPage = publicationPageEditor.MultiPage;
        lPhoboImageSrc = lSrcMultiPage.ComponentByID(lPhoboImageSrc.ID) as EdPhoboImage;
      }
      // A source whose ImageDataID is null or positive ends the call with nothing changed.
      if (lPhoboImageSrc.ImageDataID == null || (lPhoboImageSrc.ImageDataID != null && lPhoboImageSrc.ImageDataID > 0))
        return;
      int lSrcOimID = (int) lPhoboImageSrc.OimID; 

      // The destination binding is read before it is overwritten; for a swap these values are
      // written back into the source slot.
      int? lDstImgDataID = aPhoboImageDst.ImageDataID;
      int? lDstOimID = aPhoboImageDst.OimID;
      if (lDstImgDataID != null && lDstImgDataID > 0)
        lDstImgDataID = null;
      DataPicture lDataPicture_Dst = null;
      // Both list entries must exist; a bound slot without one raises an ApplicationException
      // before any binding changes.
      DataPicture lDataPicture_Src = PhoboSheet.PictureList.GetByOimID(lSrcOimID);
      if (lDataPicture_Src == null)
        throw new ApplicationException("Picture not found");
      if (lDstImgDataID != null)
      {
        lDataPicture_Dst = PhoboSheet.PictureList.GetByOimID((int)lDstOimID);
        if (lDataPicture_Dst == null)
          throw new ApplicationException("Picture not found");
      }

      // The destination gets the source picture with that picture's rotation; the source slot is
      // then cleared for a move, or given the destination's former picture and rotation for a
      // swap.
      aPhoboImageDst.SetDatabinding(lSrcOimID, (int)lPhoboImageSrc.ImageDataID, lDataPicture_Src.OimRotation);
      if (lDstImgDataID == null)
        lPhoboImageSrc.ClearDatabinding();
      else
        lPhoboImageSrc.SetDatabinding((int) lDstOimID, (int) lDstImgDataID, lDataPicture_Dst.OimRotation);

      // The destination page item always gets its variant reapplied; the source page item only
      // when it differs and a swap put a new picture there.
      EdContainerPageItem lCurPCC = publicationPageEditor.MultiPage.PageByPosX_Check(aPhoboImageDst.PagePosX);
      DataPublicationPage lCurPage = DataPublication.GPublicationPageList.GetByID_Check(aPhoboImageDst.PageID);
      publicationPageEditor.MultiPage.SetProperVariant(lCurPCC, lCurPage.Inteligence);

      EdContainerPageItem lSrcPCC = lSrcMultiPage.PageByPosX_Check(lPhoboImageSrc.PagePosX);
      DataPublicationPage lSrcPage = DataPublication.GPublicationPageList.GetByID_Check(lPhoboImageSrc.PageID);
      if (lCurPCC != lSrcPCC && (lDstImgDataID != null))
        lSrcMultiPage.SetProperVariant(lSrcPCC, lSrcPage.Inteligence);

      // picture rectangles
      int? lNewDstImgDataID = aPhoboImageDst.ImageDataID;
      if (lNewDstImgDataID != null)
      {
        EdPicture lPicture = EdPictures.PicturesCache.GetPicture((int)lNewDstImgDataID);
        if (lPicture != null)
        {
            aPhoboImageDst.PerformFitting(lPicture, aPhoboImageDst.SourceRotation);
        }
      }

      int? lSrcImgDataID = lPhoboImageSrc.ImageDataID;
      if (lSrcImgDataID != null)
      {
        EdPicture lPicture = EdPictures.PicturesCache.GetPicture((int)lSrcImgDataID);
        if (lPicture != null)
        {
            lPhoboImageSrc.PerformFitting(lPicture, lPhoboImageSrc.SourceRotation);
        }
      }

      // Saves the XML and orders of the destination page, and of the source page when it is a
      // different page; UpdateImagesOrder rewrites ppgID and order for each bound picture on that
      // page.
      DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
          {
            DataPublication.GPublication.SavePublicationPageXML(aPhoboImageDst.PageID, publicationPageEditor.MultiPage);
            UpdateImagesOrder(publicationPageEditor.MultiPage, aPhoboImageDst.PageID);
            if (aPhoboImageDst.PageID != lPhoboImageSrc.PageID)
            {
              DataPublication.GPublication.SavePublicationPageXML(lPhoboImageSrc.PageID, lSrcMultiPage);
              UpdateImagesOrder(lSrcMultiPage, lPhoboImageSrc.PageID);
            }
          });

      // Both cards are reread and repainted; the second reread is skipped when both lookups
      // returned the same page object.
      lCurPage.ReRead();
      PhoboSheet.Page5.InvalidateListPage(lCurPage.ID);
      if (lCurPage != lSrcPage)
      {
        lSrcPage.ReRead();
        PhoboSheet.Page5.InvalidateListPage(lSrcPage.ID);
      }
      publicationPageEditor.Invalidate(true);

      PhoboSheet.PictureList.CommitNewValues();
      PhoboSheet.PictureList.SortByOimOrder();
      UpdateStatusInfo();
    }

    /// <summary>
    /// Writes the page ID and placed order for every picture bound to aPageID in aMultiPage. Slots
    /// with null or non-negative ImageDataID are skipped, as are pictures missing from PictureList.
    /// Values go into the pending PpgID_NewValue and OimOrder_NewValue fields, which the caller
    /// commits; the queries use the shared DBClient query, so ChangeImagePlacement calls this
    /// inside its transaction.
    /// </summary>
    public void UpdateImagesOrder(EdContainerMultiPage aMultiPage, int aPageID)
    {
      // Looked up first so a page missing from the list fails before any query runs.
      DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check(aPageID);
      List<EdPhoboImage> aPhoboImages = aMultiPage.GetPhoboImageListByPageID(aPageID);
      foreach (EdPhoboImage lPhoboImage in aPhoboImages)
      {
        if (lPhoboImage.ImageDataID != null && lPhoboImage.ImageDataID < 0)
        {
          var oimID = (int) lPhoboImage.OimID;
          var lDataPicture = PhoboSheet.PictureList.GetByOimID(oimID);
          if (lDataPicture != null)
          {
            DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimOrder.ppgID");
            DataCommon.DBClient.Query.Parameters.Add("oimID", lDataPicture.ID);
            lDataPicture.PpgID_NewValue = aPageID;
            DataCommon.DBClient.Query.Parameters.Add("ppgID", lDataPicture.PpgID_NewValue);
            lDataPicture.OimOrder_NewValue = DataCommon.GetPlacedImageOrder(lPublPage.PositionOrder, lPhoboImage.Order);
            DataCommon.DBClient.Query.Parameters.Add("oimOrder", lDataPicture.OimOrder_NewValue);
            DataCommon.DBClient.Query.Execute();
          }
        }
      }
    }

    /// <summary>
    /// After confirmation, clears every placed picture, skipping cover pages. Each other page's XML
    /// is parsed, slots with negative ImageDataID are cleared, and the page is saved only if
    /// something changed. Then every row loses its page, all pictures are renumbered from 1 in list
    /// order, and low-quality counts are cleaned, inside one ExecuteInTransaction call; pages,
    /// editor and picture list are reloaded afterwards.
    /// </summary>
    public void UnplaceAllImages()
    {
      if (ShowMessageBoxQuestion(Resources.Page5PicturePos_ConfirmClearImages, MessageBoxButtons.OKCancel) != DialogResult.OK)
        return;
      // The wait cursor is restored in the finally block even when the transaction throws.
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
        {
          // Works on freshly parsed XML of each page rather than on the editor, so spreads not
          // shown are cleared too.
          foreach (DataPublicationPage lPublPage in DataPublication.GPublicationPageList)
          {
            if (lPublPage.Suitable != enPageTemplateSuitable.CoverPage)
            {
              // update page locally
              EdXMLReader lXMLReader = new EdXMLReader();
              EdContainerMultiPage lMultiPage = (EdContainerMultiPage) lXMLReader.ReadXML(lPublPage.Xml);
              lMultiPage.TagComponents(lPublPage.ID);
              List<EdPhoboImage> lPhoboImageList = lMultiPage.GetPhoboImageListByPageID(lPublPage.ID);
              bool lModified = false;
              foreach (EdPhoboImage lPhoboImage in lPhoboImageList)
              {
                if (lPhoboImage.ImageDataID != null && lPhoboImage.ImageDataID < 0)
                {
                  lModified = true;
                  lPhoboImage.ClearDatabinding();
                }
              }

              // page change transactionally
              if (lModified)
              {
                // Pages with no bound slot are not rewritten.
                DataPublication.GPublication.SavePublicationPageXML(lPublPage.ID, lMultiPage);
              }
            }
          }

          // Update OfflineImages
          DataCommon.DBClient.AssignQueryCommandText("CLEAR OfflineImages.ppgID");
          DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
          DataCommon.DBClient.Query.Execute();
          DataPicture.DataPictures lPictures = PhoboSheet.PictureList;
          // Example: three pictures get orders 1, 2 and 3 in their present list order, whether
          // they were placed or not.
          int lOrder = 1;
          for (int i = 0; i < lPictures.Count; i++)
          {
            DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimOrder");
            DataCommon.DBClient.Query.Parameters.Add("oimID", lPictures[i].ID);
            DataCommon.DBClient.Query.Parameters.Add("oimOrder", lOrder);
            DataCommon.DBClient.Query.Execute();
            lOrder++;
          }
          // clean publicationPages
          DataCommon.DBClient.AssignQueryCommandText("Clean PublicationPages ppgLowQualityPictCount");
          // Runs last in the same transaction, after all pictures lost their pages.
          DataCommon.DBClient.Query.Parameters.Add("pubID", DataPublication.GPublication.PublicationID);
          DataCommon.DBClient.Query.Execute();
        });
        RefreshDataPageList();
        RefreshEditor();
        // The picture list is cleared and read again so its in-memory orders and pages match the
        // rows just written.
        PhoboSheet.PictureList.Clear();
        PhoboSheet.PictureList.InitFromDB(DataPublication.GPublication.PublicationID);
        RefreshPicturesView();
        UpdateStatusInfo();
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// After confirmation, fills free slots page by page with unplaced, valid pictures in list
    /// order. Cover pages are skipped, and a slot keeps its binding when its ImageDataID is zero or
    /// negative. Each changed page gets its variants reapplied, the new pictures fitted, its XML
    /// saved and one Place query per picture, inside one ExecuteInTransaction call, followed by a
    /// renumbering pass and a full reload.
    /// </summary>
    public void PlaceAllImages()
    {
      if (ShowMessageBoxQuestion(Resources.Page5PicturePos_ConfirmAutoflow, MessageBoxButtons.OKCancel) != DialogResult.OK)
        return;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
        {
          bool lNoMorePhotos = false;
          int i = 0;
          DataPicture lDataPicture;
          Collection<EdPhoboImage> updEdImages = new Collection<EdPhoboImage>();
          Collection<DataPicture> updOims = new Collection<DataPicture>();
          foreach (DataPublicationPage lPublPage in DataPublication.GPublicationPageList)
          {
            // Once the list runs out of pictures, all later pages are skipped.
            if (lNoMorePhotos)
              break;
            if (lPublPage.Suitable != enPageTemplateSuitable.CoverPage)
            {
              updEdImages.Clear();
              updOims.Clear();
              bool lModified = false;
              EdXMLReader lXMLReader = new EdXMLReader();
              EdContainerMultiPage lMultiPage = (EdContainerMultiPage) lXMLReader.ReadXML(lPublPage.Xml);
              lMultiPage.TagComponents(lPublPage.ID);
              List<EdPhoboImage> lPhoboImageList = lMultiPage.GetPhoboImageListByPageID(lPublPage.ID);
              foreach (EdPhoboImage lPhoboImage in lPhoboImageList)
              {
                // next image
                if (lPhoboImage.ImageDataID != null && lPhoboImage.ImageDataID <= 0)
                {
                  continue;
                }

                // find next unplaced picture
                lDataPicture = null;
                // The index i lives across slots and pages, so each picture is taken once; the
                // scan resumes at i and leaves i one past the chosen picture. Example: pictures 0
                // and 1 placed, 2 unplaced: the first free slot takes picture 2 and i becomes 3
                // for the next slot.
                for (i = i; i < PhoboSheet.PictureList.Count; i++)
                {
                  if (PhoboSheet.PictureList[i].IsUnplacedAndValid())
                  {
                    lDataPicture = PhoboSheet.PictureList[i];
                    i++;
                    break;
                  }
                }
                // No picture left: the current page keeps what it has been given so far and is
                // still saved below.
                if (lDataPicture == null)
                {
                  lNoMorePhotos = true;
                  break;
                }

                // Picture and slot are collected side by side so the fitting and the Place queries
                // can walk them after all slots of the page are bound.
                updOims.Add(lDataPicture);
                updEdImages.Add(lPhoboImage);
                // PlaceImage PageID
                lPhoboImage.SetDatabinding(lDataPicture.ID, lDataPicture.PicID, lDataPicture.OimRotation);
                // Values are only staged on the picture here; the Place query below writes them.
                lDataPicture.PpgID_NewValue = lPublPage.ID;
                lDataPicture.OimOrder_NewValue = DataCommon.GetPlacedImageOrder(lPublPage.PositionOrder, lPhoboImage.Order);
                lModified = true;
              }
              // pageChange
              if (lModified)
              {
                // Variants are reapplied for every page item of the spread, not only those that
                // received a picture.
                foreach (EdContainerPageItem lPCC in lMultiPage.Pages)
                {
                  lMultiPage.SetProperVariant(lPCC, lPublPage.Inteligence);
                }
                for (int j = 0; j < updEdImages.Count; j++)
                {
                  var imageID = (int) updEdImages[j].ImageDataID;
                  var lPicture = EdPictures.PicturesCache.GetPicture(imageID);
                  if (lPicture != null)
                  {
                      updEdImages[j].PerformFitting(lPicture, updEdImages[j].SourceRotation);
                  }
                }

                // The XML is saved before the Place queries for that page's pictures run.
                DataPublication.GPublication.SavePublicationPageXML(lPublPage.ID, lMultiPage);
                foreach (DataPicture lOimItem in updOims)
                {
                  DataCommon.DBClient.AssignQueryCommandText("Place OfflineImage");
                  DataCommon.DBClient.Query.Parameters.Add("oimID", lOimItem.ID);
                  DataCommon.DBClient.Query.Parameters.Add("ppgID", lOimItem.PpgID_NewValue);
                  DataCommon.DBClient.Query.Parameters.Add("oimOrder", lOimItem.OimOrder_NewValue);
                  DataCommon.DBClient.Query.Execute();
                }
              }
            }
          }
          // Update OfflineImages
          DataPicture.DataPictures lPictures = PhoboSheet.PictureList;
          int lOrder = 1;
          for (int j = 0; j < lPictures.Count; j++)
          {
            if (lPictures[j].OimOrder_NewValue >= 0)
            {
              DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimOrder");
              DataCommon.DBClient.Query.Parameters.Add("oimID", lPictures[j].ID);
              DataCommon.DBClient.Query.Parameters.Add("oimOrder", lOrder);
              DataCommon.DBClient.Query.Execute();
              lOrder++;
            }
          }
        });
        RefreshDataPageList();
        RefreshEditor();
        PhoboSheet.PictureList.Clear();
        PhoboSheet.PictureList.InitFromDB(DataPublication.GPublication.PublicationID);
        RefreshPicturesView();
        UpdateStatusInfo();
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// adds buttons for next, previous and publish
    /// </summary>
    private void AddButtons()
    {
      // Fill goes on the right and Clear is positioned relative to Fill by its name. panelStatus
      // is moved from this page into the sheet's centre container and docked right there, so it
      // shows in the sheet's button area.
      RDXButton tmpButton;

      tmpButton = Sheet.PageButtonArea.AddPageButton("Page5FillBook", Resources.Page5PicturePos_FillBook, WizSheetButtonsPos.Right);
      tmpButton.Click += OnFillBookClick;
      tmpButton = Sheet.PageButtonArea.AddPageButton("Page5ClearBook", Resources.Page5PicturePos_ClearBook, "Page5FillBook");
      tmpButton.Click += OnClearBookClick;

      Panel lPanel = Sheet.PageButtonArea.AddCenterContainer("Page5Status");
      SuspendLayout();
      try
      {
        this.Controls.Remove(panelStatus);
        lPanel.Controls.Add(panelStatus);
        panelStatus.Dock = DockStyle.Right;
      }
      finally
      {
        ResumeLayout();
      }
    }

    /// <summary>
    /// Fill and Clear are hidden for read-only publications; the status container is shown in every
    /// case.
    /// </summary>
    private void ShowButtons()
    {
      Sheet.PageButtonArea.ShowPageButton("Page5FillBook", !DataPublication.GPublication.ReadOnly);
      Sheet.PageButtonArea.ShowPageButton("Page5ClearBook", !DataPublication.GPublication.ReadOnly);
      Sheet.PageButtonArea.ShowPageButton("Page5Status", true);
      panelStatus.Show();
    }

    private void OnFillBookClick(object sender, EventArgs e)
    {
      PlaceAllImages();
    }

    private void OnClearBookClick(object sender, EventArgs e)
    {
      UnplaceAllImages();
    }

    /// <summary>
    /// Invalidates list page
    /// </summary>
    /// <param name="aPageID">Page ID</param>
    public void InvalidateListPage(int aPageID)
    {
      // The card is found by either of its pages, so both pages of a spread repaint the same card.
      Page5Card xCard = GetPage5Card(aPageID);

      // Only repaints the content.
      xCard.Invalidate();
    }

    /// <summary>
    /// Refreshes sbcPages panel
    /// </summary>
    private void RefreshListPages()
    {
      // Window painting is locked and layout suspended while the strip is rebuilt; both are
      // released in finally blocks even if building a card throws.
      Win32.LockWindowUpdate(Handle);
      try
      {
        sbcPages.SuspendLayout();
        try
        {
          // Clears sbcPages panel.
          sbcPages.AutoScrollPosition = new Point(0, 0);
          // The scroll is reset to the origin before clearing so the new cards are laid out from X
          // = cPageLeftOffset in unscrolled coordinates. Disposing a child control removes it from
          // Controls, which lets the while loop end.
          sbcPages.AutoScroll = false;
          while (sbcPages.Controls.Count > 0)
          {
            ((Control) sbcPages.Controls[0]).Dispose();
          }
          sbcPages.Controls.Clear();
          // AutoScroll stays off while the cards are placed at absolute positions and is switched
          // on at the end, so the scroll range is computed from the finished strip.
          sbcPages.AutoScroll = true;
          sbcPages.AutoScroll = false;

          // Adds new page divs.
          int xLeft = cPageLeftOffset;
          // The index advances by the number of pages the card got, not by one. Example: when
          // GetBothPages returns only one page for index 0, i goes to 1; a two-page spread then
          // moves it from 1 to 3.
          for (int i = 0; i < DataPublication.GPublicationPageList.Count; )
          {
            Page5Card xPage5Card = new Page5Card();
            xPage5Card.MouseDown += Page5Card_MouseDown;
            xPage5Card.MouseUp += Page5Card_MouseUp;
            xPage5Card.MouseMove += Page5Card_MouseMove;
            // DragEnter and DragOver share a handler, so entering a card already shows the
            // insertion point or schedules a page switch.
            xPage5Card.DragEnter += Page5Card_DragOver;
            xPage5Card.DragOver += Page5Card_DragOver;
            xPage5Card.DragDrop += Page5Card_DragDrop;
            xPage5Card.DragLeave += Page5Card_DragLeave;
            DataPublicationPage lLeft, lRight;
            DataPublication.GPublicationPageList.GetBothPages(i, out lLeft, out lRight);
            xPage5Card.Pages.LeftPage = lLeft;
            xPage5Card.Pages.RightPage = lRight;
            xPage5Card.SetSize();
            i += Convert.ToInt32(lLeft != null) + Convert.ToInt32(lRight != null);
            sbcPages.Controls.Add(xPage5Card);
            xPage5Card.Location = new Point(xLeft, 0);
            xLeft += xPage5Card.Width + cPageSpace;
          }
          sbcPages.AutoScroll = true;
        }
        finally
        {
          sbcPages.ResumeLayout();
        }
      }
      finally
      {
        Win32.LockWindowUpdate(IntPtr.Zero);
      }
    }

    /// <summary>
    /// A press selects the card at once; the editor follows the selection on MouseUp.
    /// </summary>
    private void Page5Card_MouseDown(object sender, MouseEventArgs e)
    {
      fPagesHitPoint = e.Location;
      fPagesHitPointValid = true;
      // selects Page5Card
      if (sender != null && sender is Page5Card)
      {
        SelectPage5Card(sender as Page5Card);
      }
    }

    /// <summary>
    /// A card drag starts once the pointer leaves a DragSize box centred on the press, with the
    /// left button down, for editable publications and cards whose CanMove allows it. Example: a 4
    /// by 4 DragSize and a press at (50, 20) give a box from (48, 18), 4 pixels wide and high.
    /// </summary>
    private void Page5Card_MouseMove(object sender, MouseEventArgs e)
    {
      if (!fPagesHitPointValid)
        return;
      if (e.Button != MouseButtons.Left)
        return;
      if (DataPublication.GPublication.ReadOnly)
        return;

      Rectangle xHitRegion = new Rectangle(
        new Point(
          fPagesHitPoint.X - SystemInformation.DragSize.Width/2,
          fPagesHitPoint.Y - SystemInformation.DragSize.Height/2),
        SystemInformation.DragSize);

      if (!xHitRegion.Contains(e.Location))
      {
        if (sender != null && sender is Page5Card)
        {
          Page5Card xPage5Card = sender as Page5Card;
          if (xPage5Card.CanMove())
          {
            // Starts dragging.
            DoDragDrop(xPage5Card, DragDropEffects.Move);
            // DoDragDrop returns only after the drop or cancel; the hit point is then invalidated
            // so further moves need a new press.
            fPagesHitPointValid = false;
          }
        }
      }
    }

    /// <summary>
    /// On release, insertion markers are removed from the cards and the selected card is loaded
    /// into the editor and scrolled into view.
    /// </summary>
    private void Page5Card_MouseUp(object sender, MouseEventArgs e)
    {
      if (sender != null && sender is Page5Card)
      {
        for (int i = 0; i < sbcPages.Controls.Count; i++)
        {
          Page5Card xControl = sbcPages.Controls[i] as Page5Card;
          xControl.HideInsertionPoint();
          if (xControl != null && xControl.Selected)
          {
            SetPage(xControl);
            sbcPages.ScrollControlIntoView(xControl);
          }
        }
      }
    }

    /// <summary>
    /// Handles drags over a card. A picture from the list or from a slot gets the Link effect and
    /// schedules a switch to this card. A dragged card gets Move only where a move is possible, and
    /// shows one insertion point on the card it will follow. Every branch ends by checking the
    /// auto-scroll edges; exceptions are logged and shown rather than passed into the drag loop.
    /// </summary>
    private void Page5Card_DragOver(object sender, DragEventArgs e)
    {
      try
      {
        // image over page - in order to place
        if (e.Data.GetDataPresent(typeof (DataPicture)) ||
            e.Data.GetDataPresent(typeof(EdPhoboImageDragSource)))
        {
          e.Effect = DragDropEffects.Link;
          if (sender != null && sender is Page5Card)
          {
            StartPageSwitch(sender as Page5Card);
          }
        }
        // page over page - for rehook
        else if (e.Data.GetDataPresent(typeof (Page5Card)))
        {
          e.Effect = DragDropEffects.None;
          if (sender != null && sender is Page5Card)
          {
            Page5Card xCurrentPage5Card = sender as Page5Card;
            Page5Card lPrevCard, lNextCard;
            GetNeighboursPage5Cards(xCurrentPage5Card, out lPrevCard, out lNextCard);
            Point lpoint = xCurrentPage5Card.PointToClient(new Point(e.X, e.Y));
            // The left part of a card, before the centred insertion band, targets the previous
            // card instead. Example: width 200 and InsertionPointExtent 40 give a margin of 80, so
            // X below 80 shows the marker on the previous card.
            int lMargin = (xCurrentPage5Card.Width - xCurrentPage5Card.InsertionPointExtent) / 2;
            if (lpoint.X < lMargin && lPrevCard != null)
            {
              lNextCard = xCurrentPage5Card;
              xCurrentPage5Card = lPrevCard;
            }

            // A move is allowed when either card on the two sides of the gap can move.
            bool lMovePossible = xCurrentPage5Card.CanMove();
            if (!lMovePossible && lNextCard != null)
              lMovePossible = lNextCard.CanMove();
            if (lMovePossible)
            {
              e.Effect = DragDropEffects.Move;
            }

            if (!xCurrentPage5Card.InsertionPointVisible)
            {
              // Only one Insertion Point is visible.
              HideInsertionPoint();
            }
            if (lMovePossible)
            {
              xCurrentPage5Card.ShowInsertionPoint(cPageSpace);
            }
          }
        }

        TryScrollPages(sbcPages.PointToClient(new Point(e.X, e.Y)));
      }
      catch (Exception xException)
      {
        ApplicationLog.LogAndShowException(xException);
      }
    }

    /// <summary>
    /// Drops a card after the card whose insertion marker is visible. The new order is built in a
    /// Collection, saved by rehooking pages whose position changed, and mirrored in the control
    /// order and X positions of the strip.
    /// </summary>
    private void Page5Card_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof (Page5Card)))
      {
        StopPagesScroll();

        Page5Card xSelectedPage5Card = (Page5Card) e.Data.GetData(typeof (Page5Card));
        Page5Card xTargetPage5Card = null;
        // Defines target Page5Card for selected Page5Card.
        for (int i = 0; i < sbcPages.Controls.Count; i++)
        {
          Page5Card xControl = sbcPages.Controls[i] as Page5Card;
          if (xControl != null && xControl.InsertionPointVisible)
          {
            xTargetPage5Card = xControl;
            break;
          }
        }

        HideInsertionPoint();

        if (xSelectedPage5Card != null && xTargetPage5Card != null && xTargetPage5Card != xSelectedPage5Card)
        {
          // Builds new page sequence.
          int xTargetIndex = sbcPages.Controls.GetChildIndex(xTargetPage5Card) + 1;
          int xSelectedIndex = sbcPages.Controls.GetChildIndex(xSelectedPage5Card);
          // The target is the slot after the marked card, less one when the dragged card sits
          // before it, because removing it shifts the rest left. With cards A, B, C, D: A dropped
          // on C's marker gives 3 - 1 = 2 and the order B, C, A, D; D dropped on A's marker gives
          // 1 and A, D, B, C.
          if (xTargetIndex > xSelectedIndex) xTargetIndex--;
          Collection<Page5Card> lCardCollection = new Collection<Page5Card>();
          for (int i = 0; i < sbcPages.Controls.Count; i++)
          {
            Page5Card xControl = sbcPages.Controls[i] as Page5Card;
            if (xControl != null)
            {
              lCardCollection.Add(xControl);
            }
          }
          Page5Card xCard = lCardCollection[xSelectedIndex];
          lCardCollection.RemoveAt(xSelectedIndex);
          lCardCollection.Insert(xTargetIndex, xCard);

          // Modifies DataPublicationPage list.
          DataCommon.DBClient.Query.ExecuteInTransaction(delegate
          {
            // Positions are counted per page across cards from 0, and RehookPage runs only for
            // pages whose PositionOrder differs. Example: a one-page card followed by a two-page
            // card gives positions 0, 1 and 2.
            int xPosOrder = 0;
            for (int i = 0; i < lCardCollection.Count; i++)
            {
              Page5Card lCard = lCardCollection[i];
              if (lCard != null)
              {
                if (lCard.Pages.LeftPage != null)
                {
                  if (lCard.Pages.LeftPage.PositionOrder != xPosOrder)
                  {
                    DataPublication.GPublication.RehookPage(lCard.Pages.LeftPage, xPosOrder);
                  }
                  xPosOrder++;
                }
                if (lCard.Pages.RightPage != null)
                {
                  if (lCard.Pages.RightPage.PositionOrder != xPosOrder)
                  {
                    DataPublication.GPublication.RehookPage(lCard.Pages.RightPage, xPosOrder);
                  }
                  xPosOrder++;
                }
              }
            }
          });
          // Both lists commit their pending values and are resorted before the strip is relaid
          // out.
          DataPublication.GPublicationPageList.CommitNewValues();
          DataPublication.GPublicationPageList.SortByPositionOrder();
          PhoboSheet.PictureList.CommitNewValues();
          PhoboSheet.PictureList.SortByOimOrder();

          // Restores new page sequence.
          for (int i = 0; i < lCardCollection.Count; i++)
          {
            sbcPages.Controls.SetChildIndex(lCardCollection[i], i);
          }
          sbcPages.SuspendLayout();
          try
          {
            // Resets page locations.
            int xLeft = cPageLeftOffset + sbcPages.AutoScrollPosition.X;
            // Positions start from the current scroll offset, which is negative when scrolled, so
            // the cards keep their place on screen. Example: scrolled by 100, the first card goes
            // to 15 - 100 = -85.
            for (int i = 0; i < sbcPages.Controls.Count; i++)
            {
              Page5Card xControl = sbcPages.Controls[i] as Page5Card;
              if (xControl != null)
              {
                xControl.Location = new Point(xLeft, 0);
                xLeft += xControl.Width + cPageSpace;
              }
            }
          }
          finally
          {
            sbcPages.ResumeLayout();
          }

          sbcPages.Invalidate(true);
          // Refresh selection.
          SetPage(xSelectedPage5Card);
        }
      }
    }

    /// <summary>
    /// Leaving the strip stops edge scrolling, cancels a pending page switch and clears the
    /// insertion markers.
    /// </summary>
    private void Page5Card_DragLeave(object sender, EventArgs e)
    {
      StopPagesScroll();
      StopPageSwitch();
      HideInsertionPoint();
    }

    /// <summary>
    /// Keeps at most one card selected: each selected card is cleared and repainted before the new
    /// one is marked.
    /// </summary>
    private void SelectPage5Card(Page5Card aPage5Card)
    {
      // Deselects previous selected Page5Card.
      for (int i = 0; i < sbcPages.Controls.Count; i++)
      {
        Page5Card xControl = sbcPages.Controls[i] as Page5Card;
        if (xControl != null && xControl.Selected)
        {
          xControl.Selected = false;
          xControl.Invalidate();
        }
      }
      // Selects new Page5Card.
      aPage5Card.Selected = true;
      aPage5Card.Invalidate();
    }

    /// <summary>
    /// Linear search through the strip; returns the first card whose pages contain the ID, or null
    /// when none does.
    /// </summary>
    private Page5Card GetPage5Card(int aPageID)
    {
      for (int i = 0; i < sbcPages.Controls.Count; i++)
      {
        Page5Card xControl = sbcPages.Controls[i] as Page5Card;
        if (xControl != null && xControl.Pages.ContainsPageID(aPageID))
        {
          return xControl;
        }
      }
      return null;
    }

    /// <summary>
    /// Neighbours follow the control order of sbcPages, which the drag-drop relayout keeps equal to
    /// page order; both stay null at the ends or when the card is not found.
    /// </summary>
    private void GetNeighboursPage5Cards(Page5Card aPage5Card, out Page5Card aPrevPage5Card, out Page5Card aNextPage5Card)
    {
      aPrevPage5Card = null;
      aNextPage5Card = null;
      for (int i = 0; i < sbcPages.Controls.Count; i++)
      {
        if ((sbcPages.Controls[i] as Page5Card) == aPage5Card)
        {
          if (i > 0)
          {
            aPrevPage5Card = sbcPages.Controls[i - 1] as Page5Card;
          }
          if (i < (sbcPages.Controls.Count - 1))
          {
            aNextPage5Card = sbcPages.Controls[i + 1] as Page5Card;
          }
        }
      }
    }

    private void SelectPageInPages(int aPageID)
    {
      Page5Card xPage5Card = GetPage5Card(aPageID);
      SelectPage5Card(xPage5Card);
    }

    /// <summary>
    /// Clears the marker on every card; a following ShowInsertionPoint then leaves exactly one
    /// visible.
    /// </summary>
    private void HideInsertionPoint()
    {
      for (int i = 0; i < sbcPages.Controls.Count; i++)
      {
        Page5Card xControl = sbcPages.Controls[i] as Page5Card;
        if (xControl != null)
        {
          xControl.HideInsertionPoint();
        }
      }
    }

    /// <summary>
    /// While the thumb is being dragged, Update paints the strip at each new value right away.
    /// </summary>
    private void sbcPages_Scroll(object sender, XtraScrollEventArgs e)
    {
      // Optimize scrolling - use not buffered repaint only.
      if (e.Type == ScrollEventType.ThumbTrack && e.NewValue != e.OldValue)
      {
        sbcPages.Update();
      }
    }

    /// <summary>
    /// Dragging over the strip's empty area also drives edge scrolling.
    /// </summary>
    private void sbcPages_DragOver(object sender, DragEventArgs e)
    {
      TryScrollPages(sbcPages.PointToClient(new Point(e.X, e.Y)));
    }

    private void sbcPages_DragLeave(object sender, EventArgs e)
    {
      Page5Card_DragLeave(sender, e);
    }

    /// <summary>
    /// Within 32 pixels of either edge of sbcPages the scroll timer runs with a 32-pixel step in
    /// that direction; elsewhere it stops. Example: width 600 and X 580: 580 + 32 &gt; 600, so it
    /// scrolls right.
    /// </summary>
    private void TryScrollPages(Point aPoint)
    {
      if (aPoint.X < 32)
      {
        // Start scrolling to left.
        fPagesScrollStep = -32;
        tmrPagesScroll.Enabled = true;
      }
      else if (aPoint.X + 32 > sbcPages.Width)
      {
        // Start scrolling to right.
        fPagesScrollStep = 32;
        tmrPagesScroll.Enabled = true;
      }
      else
      {
        // Stop auto-scrolling.
        tmrPagesScroll.Enabled = false;
      }
    }

    private void StopPagesScroll()
    {
      tmrPagesScroll.Enabled = false;
    }

    /// <summary>
    /// Each tick restarts tmrPagesSwitch, so a page switch can only fire 400 ms after scrolling
    /// stops. AutoScrollPosition reads negative but is set positive, hence the sign flip: reading
    /// (-100, 0) with a right step sets 132.
    /// </summary>
    private void tmrPagesScroll_Tick(object sender, EventArgs e)
    {
      tmrPagesSwitch.Enabled = false;
      tmrPagesSwitch.Enabled = true;
      Point xAutoScrollPosition = sbcPages.AutoScrollPosition;
      Point xViewStart = new Point(-xAutoScrollPosition.X, -sbcPages.AutoScrollPosition.Y);
      xViewStart.X += fPagesScrollStep;
      sbcPages.AutoScrollPosition = xViewStart;
    }

    /// <summary>
    /// A new candidate restarts the 400 ms timer; hovering the same card or a selected one leaves
    /// it running, so the switch happens 400 ms after the pointer reaches a new card.
    /// </summary>
    private void StartPageSwitch(Page5Card aPage5Card)
    {
      if (fPage5CardSwitchCandidate != aPage5Card && !aPage5Card.Selected)
      {
        tmrPagesSwitch.Enabled = false;
        // Switch page via draged image.
        fPage5CardSwitchCandidate = aPage5Card;
        tmrPagesSwitch.Enabled = true;
      }
    }

    /// <summary>
    /// Clears the candidate; the timer keeps running but its tick does nothing without a candidate.
    /// </summary>
    private void StopPageSwitch()
    {
      fPage5CardSwitchCandidate = null;
      tmrPagesSwitch.Enabled = true;
    }

    /// <summary>
    /// The timer is stopped while the card is selected and loaded, then restarted; clearing the
    /// candidate keeps the same hover from firing again.
    /// </summary>
    private void tmrPagesSwitch_Tick(object sender, EventArgs e)
    {
      if (fPage5CardSwitchCandidate != null)
      {
        tmrPagesSwitch.Enabled = false;
        if (!fPage5CardSwitchCandidate.Selected)
        {
          SelectPage5Card(fPage5CardSwitchCandidate);
          SetPage(fPage5CardSwitchCandidate);
        }
        fPage5CardSwitchCandidate = null;
        tmrPagesSwitch.Enabled = true;
      }
    }

    /// <summary>
    /// The low-quality icon, label and count are hidden when the count is 0; the empty-place count
    /// is shown whatever its value.
    /// </summary>
    public void InvalidateStatusInfo(int aBadPicturesCount, int aEmptyPlacesCount)
    {
      pictureLowQuality.Visible = aBadPicturesCount > 0;
      labelBadPictures.Visible = aBadPicturesCount > 0;
      labelBadPicturesNum.Visible = aBadPicturesCount > 0;
      labelBadPicturesNum.Text = aBadPicturesCount.ToString();
      labelEmptyPlaceNum.Text = aEmptyPlacesCount.ToString();
    }

    /// <summary>
    /// Empty places are the first count from GetImageCountInfo minus the pictures already placed,
    /// e.g. 20 and 12 give 8; the second count drives the low-quality marker.
    /// </summary>
    public void UpdateStatusInfo()
    {
      int lplacedPictures = PhoboSheet.PictureList.GetPlacedImagesCount();
      int lMissingPictures, lNLQPictures;
      DataPublication.GPublicationPageList.GetImageCountInfo(out lMissingPictures, out lNLQPictures);
      InvalidateStatusInfo(lNLQPictures, lMissingPictures - lplacedPictures);
    }

    /// <summary>
    /// A card is opened at the page returned by GetFirstPageID.
    /// </summary>
    private void SetPage(Page5Card aPage5Card)
    {
      SetPage(aPage5Card.Pages.GetFirstPageID());
    }

    /// <summary>
    /// set page and enables/disables button to next page
    /// </summary>
    /// <param name="aID">publication page ID</param>
    private void SetPage(int aID)
    {
      // The current ID is set first because RefreshEditor and SetPagesButtonsEnabled both read it.
      currPublicationPageID = aID;
      RefreshEditor();
      SetPagesButtonsEnabled();
      edtPagePos.Text = DataPublication.GPublicationPageList.PagePosString(aID);
    }

    /// <summary>
    /// ID 0 means no page, so the editor only repaints. Otherwise the editor receives the list and
    /// the page's index, and fit-to-page zoom is reapplied for the new page.
    /// </summary>
    private void RefreshEditor()
    {
      Win32.LockWindowUpdate(Handle);
      try
      {
        if (currPublicationPageID != 0)
        {
          int indx = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
          publicationPageEditor.PageChanged(DataPublication.GPublicationPageList, indx);
          SetPageZoom();
        }
        publicationPageEditor.Invalidate(true);
      }
      finally
      {
        Win32.LockWindowUpdate(IntPtr.Zero);
      }
    }

    /// <summary>
    /// enables/disables button to prev/next page
    /// </summary>
    private void SetPagesButtonsEnabled()
    {
      // Template buttons are disabled for read-only publications; the right one also when the
      // right page is a cover page, and the double one unless both pages exist. Prev and next are
      // enabled when a selectable page exists on that side.
      DataPublicationPage lLeftPage, lRightPage;

      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      DataPublication.GPublicationPageList.GetBothPages(lIndex, out lLeftPage, out lRightPage);

      // button template enable
      bool coverPage = DataPublication.GPublication.ReadOnly;
      btnSelectTemplateLeft.Enabled = !coverPage && lLeftPage != null;
      btnSelectTemplateRight.Enabled = !coverPage && lRightPage != null && lRightPage.Suitable != enPageTemplateSuitable.CoverPage;
      btnSelectTemplateDouble.Enabled = !coverPage && lLeftPage != null && lRightPage != null;

      // button prev/next enable
      int lPageIndex = DataPublication.GPublicationPageList.GetPrevSelectablePageIndex(lIndex);
      btnPrevPage.Enabled = DataPublication.GPublicationPageList.IsValidIndex(lPageIndex);
      lPageIndex = DataPublication.GPublicationPageList.GetNextSelectablePageIndex(lIndex);
      btnNextPage.Enabled = DataPublication.GPublicationPageList.IsValidIndex(lPageIndex);
    }

    /// <summary>
    /// sets read-only for varinat if product cant be change
    /// </summary>
    private void SetVariantEnable()
    {
      cbxVariants.Enabled = !DataPublication.GPublication.ReadOnly;
    }

    /// <summary>
    /// on click prev page button - goes to the prev page
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnPrevPage_Click(object sender, EventArgs e)
    {
      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      // Steps by selectable page index, so pages the list does not mark as selectable are passed
      // over; the strip selection follows the editor.
      int lPrevIndex = DataPublication.GPublicationPageList.GetPrevSelectablePageIndex(lIndex);
      if (DataPublication.GPublicationPageList.IsValidIndex(lPrevIndex))
      {
        currPublicationPageID = DataPublication.GPublicationPageList[lPrevIndex].ID;
        SetPage(DataPublication.GPublicationPageList[lPrevIndex].ID);
        SelectPageInPages(currPublicationPageID);
      }
    }

    /// <summary>
    /// on click next page button - goes to the next page
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btnNextPage_Click(object sender, EventArgs e)
    {
      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      int lNextIndex = DataPublication.GPublicationPageList.GetNextSelectablePageIndex(lIndex);
      if (DataPublication.GPublicationPageList.IsValidIndex(lNextIndex))
      {
        SetPage(DataPublication.GPublicationPageList[lNextIndex].ID);
        SelectPageInPages(currPublicationPageID);
      }
    }

    /// <summary>
    /// button for show left page templates is clicked
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void btnSelectTemplateLeft_Click(object sender, EventArgs e)
    {
      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      DataPublicationPage lLeftPage = DataPublication.GPublicationPageList.GetLeftPage(lIndex);
      if (lLeftPage != null)
      {
        InitAndShowTemplateViewer(PageTemplateSuitable.LeftPage, btnSelectTemplateLeft, lLeftPage);
      }
    }

    /// <summary>
    /// button for show double page templates is clicked
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void btnSelectTemplate_DoublePage(object sender, EventArgs e)
    {
      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      DataPublicationPage lLeftPage = DataPublication.GPublicationPageList.GetLeftPage(lIndex);
      if (lLeftPage != null)
      {
        InitAndShowTemplateViewer(PageTemplateSuitable.DoublePage, btnSelectTemplateDouble, lLeftPage);
      }
    }

    /// <summary>
    /// button for show right page templates is clicked
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void btnSelectTemplateRight_Click(object sender, EventArgs e)
    {
      int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
      DataPublicationPage lRightPage = DataPublication.GPublicationPageList.GetRightPage(lIndex);
      if (lRightPage != null)
      {
        InitAndShowTemplateViewer(PageTemplateSuitable.RightPage, btnSelectTemplateRight, lRightPage);
      }
    }

    /// <summary>
    /// sets data to Page Template Viewer and show it
    /// </summary>
    /// <param name="aSuitable">suitable for templages enum</param>
    /// <param name="aButton">butoon object</param>
    /// <param name="aPage">publication page</param>
    private void InitAndShowTemplateViewer(PageTemplateSuitable aSuitable, SimpleButton aButton, DataPublicationPage aPage)
    {
      // inicialize page template viewer
      if (aPage.CoverPage)
      {
        // Cover pages list templates from DegIDCover, other pages from DegIDInner, filtered by the
        // requested side.
        pageTemplateViewer.ReReadItems((int)DataPublication.GPublication.DegIDCover, aSuitable);
      }
      else
      {
        pageTemplateViewer.ReReadItems(DataPublication.GPublication.DegIDInner, aSuitable);
      }
      pageTemplateViewer.RefreshTemplatesView(aPage.CoverPage);

      // find position for template veiwer
      Point lPoint = PointToClient(aButton.Parent.PointToScreen(aButton.Location));
      // Anchors the viewer below the button with right edges aligned. Example: a 30 by 30 button
      // at (500, 10) and a 300-pixel viewer give (230, 40) in page coordinates.
      lPoint.Offset(aButton.Width - pageTemplateViewer.Width, aButton.Height);
      

      // The drop-down is built once around the hosted viewer with zero margins; later clicks only
      // show it again at the new point.
      if (fToolStrip == null)
      {
        Win32.LockWindowUpdate(Handle);
        try
        {
          fToolStrip = new ToolStripDropDown();
          fToolStripHost = new ToolStripControlHost(pageTemplateViewer);
          fToolStripHost.AutoSize = false;
          fToolStrip.Margin = fToolStripHost.Margin = new Padding(0);
          fToolStrip.Padding = fToolStripHost.Margin = new Padding(0);
          fToolStrip.Items.Add(fToolStripHost);
          fToolStrip.Show(this, lPoint);
        }
        finally
        {
          Win32.LockWindowUpdate(IntPtr.Zero);
        }
      }
      else
      {
        fToolStrip.Show(this, lPoint);
      }
      // The current template is preselected after the viewer is shown and focused.
      pageTemplateViewer.Focus();
      pageTemplateViewer.SelectItem(aPage.PageTemplateID);
    }

    /// <summary>
    /// select page template from template selecter is called then page template is change
    /// </summary>
    /// <param name="aPageTemplate">selected page template</param>
    private void pageTemplateViewer_OnTemplateSelected(DataPageTemplate aPageTemplate)
    {
      // Applies the chosen template to the spread in the editor: left and double-page templates go
      // to the left position, right templates to the right. Both pages are reread and their cards
      // repainted, and the picture list's pending values are committed and resorted before the
      // view refreshes.
      if (aPageTemplate != null)
      {
        fToolStrip.Hide();

        int lIndex = DataPublication.GPublicationPageList.FindID(currPublicationPageID);
        ChangeTemplatePagePosition lPosition;
        if (pageTemplateViewer.Suitable == PageTemplateSuitable.LeftPage || pageTemplateViewer.Suitable == PageTemplateSuitable.DoublePage)
        {
          lPosition = ChangeTemplatePagePosition.Left;
        }
        else
        {
          lPosition = ChangeTemplatePagePosition.Right;
        }

        // change template
        DataPublicationPage lLeftPage = DataPublication.GPublicationPageList.GetLeftPage(lIndex);
        DataPublicationPage lRightPage = DataPublication.GPublicationPageList.GetRightPage(lIndex);
        bool lvariantChanged = false;
        lvariantChanged = DataPublication.GPublication.ChangeMultipageTemplate(publicationPageEditor.MultiPage, aPageTemplate.PgtID,
                                             lLeftPage, lRightPage, lPosition);
        if (lLeftPage != null)
        {
          lLeftPage.ReRead();
          InvalidateListPage(lLeftPage.ID);
        }
        if (lRightPage != null)
        {
          lRightPage.ReRead();
          InvalidateListPage(lRightPage.ID);
        }

        RefreshEditor();
        UpdateStatusInfo();

        PhoboSheet.PictureList.CommitNewValues();
        PhoboSheet.PictureList.SortByOimOrder();
        RefreshPicturesView();
        UpdateStatusInfo();

        SetPagesButtonsEnabled();
        if (lvariantChanged)
        {
          livPictures.SelectedIndices.Clear();
          livPictures.SelectedIndices.Add(0);
          livPictures.EnsureVisible(0);
          livPictures.FocusItem(0);
        }
      }
    }

    /// <summary>
    /// re-reads DataPublicationPageList from database and refreshes sbcPage
    /// </summary>
    private void RefreshDataPageList()
    {
      // Rebuilding the strip resets its scroll to 0, so the position is saved first as a positive
      // offset and restored, with the selection, only when the current page still exists.
      DataPublication.GPublicationPageList.InitForceFromDBReader(DataCommon.DBClient, DataPublication.GPublication.PublicationID, true);
      Point lCurPosition;
      Point lPoint = sbcPages.AutoScrollPosition;
      lCurPosition = new Point(-lPoint.X, -sbcPages.AutoScrollPosition.Y);
      RefreshListPages();
      if (DataPublication.GPublicationPageList.FindID(currPublicationPageID) > -1)
      {
        sbcPages.AutoScrollPosition = lCurPosition;
        SelectPageInPages(currPublicationPageID);
      }
    }

    /// <summary>
    /// on click any button in toolbar
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void OnToolbarItemClick(object sender, EventArgs e)
    {
      // The new zoom comes from the button's Tag, and the editor is scaled by new over old.
      // Example: zoom 100 and ZoomIn give 125 and a scale of 1.25; ZoomOut then gives 100 and 0.8.
      // Every button but Fit2Page marks the zoom as fixed; Fit2Page marks it fit-to-page so later
      // page changes and resizes refit.
      RDXButton lbutton = sender as RDXButton;
      if (lbutton != null)
      {
        float lCurZoom = DataPublication.GPublication.Zoom;
        DataPublication.GPublication.LastZoomType = ZoomType.FixedZoom;
        switch (lbutton.Tag.ToString())
        {
          case "Zoom100":
            lCurZoom = 100;
            break;
          case "ZoomIn":
            lCurZoom = (lCurZoom * 1.25f);
            break;
          case "ZoomOut":
            lCurZoom = (lCurZoom * 0.8f);
            break;
          case "Fit2Page":
            DataPublication.GPublication.LastZoomType = ZoomType.FitToPage;
            lCurZoom = publicationPageEditor.GetFitPageZoom(
                        DataPublication.GPublicationPageList.CoverPage(currPublicationPageID));
            break;
        }
        double lscale = (double)lCurZoom / DataPublication.GPublication.Zoom;
        DataPublication.GPublication.Zoom = lCurZoom;
        publicationPageEditor.ZoomView(lscale);
      }
    }

    /// <summary>
    /// Acts only in fit-to-page mode: the fit zoom for the current page is applied as a ratio to
    /// the stored zoom, e.g. stored 125 and fit 80 give 0.64.
    /// </summary>
    private void SetPageZoom()
    {
      float lCurZoom = DataPublication.GPublication.Zoom;
      // fit to page -- in order to changed page
      if (DataPublication.GPublication.LastZoomType == ZoomType.FitToPage)
      {
        float lzoom = publicationPageEditor.GetFitPageZoom(
                    DataPublication.GPublicationPageList.CoverPage(currPublicationPageID));
        double lscale = (double)lzoom / lCurZoom;
        DataPublication.GPublication.Zoom = lzoom;
        publicationPageEditor.ZoomView(lscale);
      }
    }

    /// <summary>
    /// on resize, if last zoomtype is fit to page then zoom to fit page
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void OnResize(object sender, EventArgs e)
    {
      SetPageZoom();
    }

    /// <summary>
    /// calls when scroll (wheel)
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void sbarPictures_Scroll(object sender, ScrollEventArgs e)
    {
      // Scrolls the list by the gap between bar and list, e.g. bar 248 and list at 124 scroll 124
      // down.
      livPictures.Scroll(0, sbarPictures.Value - livPictures.ScrollPosY);
    }

    /// <summary>
    /// display new thumb
    /// </summary>
    /// <param name="aSender">sender thread</param>
    /// <param name="aOimID">oim ID</param>
    private void ProcessingThreads_ThumbCreated(ThreadProcessingThumbs aSender, int aOimID)
    {
      // Post queues the refresh on the sender's SyncContext rather than running it on the thread
      // that raised the event.
      aSender.SyncContext.Post((e) => RefreshPicturesView(), null);
    }

    /// <summary>
    /// update count of icons in RListView and repaints it
    /// </summary>
    private void RefreshPicturesView()
    {
      // The list size equals the unplaced count; horizontal scroll is reset to 0 and the external
      // bar resynced.
      livPictures.VirtualListSize = PhoboSheet.PictureList.UnplacedCount;
      if (livPictures.ScrollPosX != 0)
      {
        livPictures.Scroll(-livPictures.ScrollPosX, 0);
      }
      livPictures.Invalidate();
      livPictures.UpdateVScrollBar(sbarPictures);
    }

    /// <summary>
    /// RetrieveVirtualItem is called when: Changing Items.Count, RefreshList or UpdateVScrollBar
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void livPictures_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      // sets the name and tooltip of the DataPicture
      DataPicture lDataPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(e.ItemIndex);
      // Only name and tooltip are filled, since drawing happens in DrawItem; a missing picture or
      // thumbnail gives empty strings.
      if (lDataPicture != null && lDataPicture.Picture != null)
      {
        fListViewItem.Name = lDataPicture.Name;
        string lToolTip = string.Format(Resources.Page5PicturePos_ImageToolTip,
                                        Path.GetFileName(lDataPicture.OimFileName),
                                        lDataPicture.PicWidth.ToString(),
                                        lDataPicture.PicHeight.ToString(),
                                        lDataPicture.PicDateTime.ToShortDateString(),
                                        lDataPicture.PicDateTime.ToShortTimeString(),
                                        Path.GetDirectoryName(lDataPicture.OimFileName)
                                        );
        fListViewItem.ToolTipText = lToolTip;
      }
      else
      {
        fListViewItem.Name = "";
        fListViewItem.ToolTipText = "";
      }
      e.Item = fListViewItem;
    }

    /// <summary>
    /// after RListView scrolling is change scroll bar thumb position
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">event arguments</param>
    private void livPictures_ScrollBarThumbUpdate(object sender, EventArgs e)
    {
      livPictures.UpdateVScrollBar(sbarPictures);
    }

    private void livPictures_Resize(object sender, EventArgs e)
    {
      livPictures.UpdateVScrollBar(sbarPictures);
    }

    private void livPictures_DrawItem(object sender, DrawListViewItemEventArgs e)
    {
      DataPicture lDataPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(e.ItemIndex);

      DrawDataPictureListViewItem(livPictures, true, lDataPicture, 2, e);
    }

    /// <summary>
    /// Draws one picture cell: the thumbnail centred in e.Bounds, or a 108 by 108 warning image
    /// without one, then background strips of aXSpace at both sides, a frame filling the space
    /// around the picture and a selection border. In page mode focus draws a 3-pixel green border;
    /// otherwise focus draws a 1-pixel dark grey inner border and the picture's Selected4 flag
    /// drives the green one.
    /// </summary>
    public static void DrawDataPictureListViewItem(RListView aLivPictures, bool aPage5Mode, DataPicture aDataPicture, int aXSpace, DrawListViewItemEventArgs e)
    {
      using (SolidBrush lBrush = new SolidBrush(aLivPictures.BackColor))
      {
        Rectangle lRectangle;
        // small image drawing

        Rectangle lOuterFrame = Rectangle.Inflate(e.Bounds, -aXSpace, 0);

        // picture rectangle
        Rectangle lPictRect;
        if (aDataPicture.Picture != null)
        {
          // At 90 and 270 degrees width and height swap before centring. Example: 124 by 124
          // bounds and a 99 by 66 thumbnail at 90 give a 66 by 99 rect at offset (29, 12).
          if (aDataPicture.OimRotation == enEdRotation.ir270 || aDataPicture.OimRotation == enEdRotation.ir90)
          {
            lPictRect = new Rectangle(e.Bounds.Left + (e.Bounds.Width - aDataPicture.Picture.Size.Height) / 2,
              e.Bounds.Top + (e.Bounds.Height - aDataPicture.Picture.Size.Width) / 2,
              aDataPicture.Picture.Height,
              aDataPicture.Picture.Width);
          }
          else
          {
            lPictRect = new Rectangle(e.Bounds.Left + (e.Bounds.Width - aDataPicture.Picture.Size.Width)/2,
              e.Bounds.Top + (e.Bounds.Height - aDataPicture.Picture.Size.Height)/2,
              aDataPicture.Picture.Width,
              aDataPicture.Picture.Height);
          }
        }
        else
        {
          lPictRect = new Rectangle(e.Bounds.Left + (e.Bounds.Width - 108)/2, e.Bounds.Top + (e.Bounds.Height - 108)/2, 108, 108);
        }
        bool lSelected4 = false;
        bool lSelected2 = false;
        int lFocusedIndex = aLivPictures.FocusedItemIndex;
        if (aPage5Mode)
        {
          lSelected2 = lFocusedIndex != -1 && lFocusedIndex == e.ItemIndex;
        }
        else
        {
          lSelected4 = lFocusedIndex != -1 && lFocusedIndex == e.ItemIndex;
          lSelected2 = aDataPicture.Selected4;
        }

        // image frame
        if (aDataPicture.Picture != null)
        {
          // Three-point DrawImage maps the image's upper-left, upper-right and lower-left corners
          // onto the given points, which rotates the picture into lPictRect.
          switch (aDataPicture.OimRotation)
          {
          case enEdRotation.irNone:
            e.Graphics.DrawImage(aDataPicture.Picture, lPictRect);
            break;
          case enEdRotation.ir90:
            Point[] lPointsLeft = new Point[3] { new Point(lPictRect.Right, lPictRect.Top), new Point(lPictRect.Right, lPictRect.Bottom), new Point(lPictRect.Left, lPictRect.Top) };
            e.Graphics.DrawImage(aDataPicture.Picture, lPointsLeft);
            break;
          case enEdRotation.ir270:
            Point[] lPointsRight = new Point[3] { new Point(lPictRect.Left, lPictRect.Bottom), new Point(lPictRect.Left, lPictRect.Top), new Point(lPictRect.Right, lPictRect.Bottom) };
            e.Graphics.DrawImage(aDataPicture.Picture, lPointsRight);
            break;
          case enEdRotation.ir180:
            Point[] lPointstOverTurn = new Point[3] { new Point(lPictRect.Right, lPictRect.Bottom), new Point(lPictRect.Left, lPictRect.Bottom), new Point(lPictRect.Right, lPictRect.Top) };
            e.Graphics.DrawImage(aDataPicture.Picture, lPointstOverTurn);
            break;
          }
        }
        else
        {
          e.Graphics.DrawImage(DataPicture.WarningImage, lPictRect);
        }

        lRectangle = e.Bounds;
        lRectangle.Width = aXSpace;
        e.Graphics.FillRectangle(lBrush, lRectangle);
        lRectangle.X += (e.Bounds.Width - aXSpace);
        e.Graphics.FillRectangle(lBrush, lRectangle);

        // Unless selected, each corner pixel of the outer frame is painted in background colour.
        if (!lSelected2)
        {
          // transparents
          lRectangle = lOuterFrame;
          lRectangle.Size = new Size(1, 1);
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.X = lOuterFrame.Right - 1;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.Y = lOuterFrame.Bottom - 1;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.X = lOuterFrame.X;
          e.Graphics.FillRectangle(lBrush, lRectangle);
        }

        // frame backgrond
        Color lFrameColor = Color.Black;
        // The frame is white for placed, valid pictures and black otherwise; top and bottom bands
        // fill from the outer frame to the picture, then left and right bands.
        if (aDataPicture.IsPlaced() && aDataPicture.IsValidPicture())
          lFrameColor = Color.White;
        lBrush.Color = lFrameColor;
        lRectangle = Rectangle.Inflate(lOuterFrame, -1, 0);
        lRectangle.Height = lPictRect.Y - lRectangle.Y;
        e.Graphics.FillRectangle(lBrush, lRectangle);
        // BottomFrame
        lRectangle.Y = lPictRect.Bottom;
        lRectangle.Height = e.Bounds.Bottom - lRectangle.Y;
        e.Graphics.FillRectangle(lBrush, lRectangle);
        // "Y" frame
       lRectangle = Rectangle.Inflate(lOuterFrame, 0, -1);
       lRectangle.Width = lPictRect.X - lRectangle.X;
       e.Graphics.FillRectangle(lBrush, lRectangle);
       lRectangle.X = lPictRect.Right;
       lRectangle.Width = e.Bounds.Right - aXSpace - lRectangle.X;
       e.Graphics.FillRectangle(lBrush, lRectangle);
       
        if (lSelected2)
        {
          int selectedFrameSize = 3;
          lBrush.Color = Color.LawnGreen;

          Rectangle lOuterOuterFrame = Rectangle.Inflate(lOuterFrame, 0, 0);
          lRectangle = lOuterOuterFrame;
          lRectangle.Width = selectedFrameSize;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.X += (lOuterOuterFrame.Width - selectedFrameSize);
          e.Graphics.FillRectangle(lBrush, lRectangle);

          lRectangle = lOuterOuterFrame;
          lRectangle.Height = selectedFrameSize;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.Y += (lOuterOuterFrame.Height - selectedFrameSize);
          e.Graphics.FillRectangle(lBrush, lRectangle);          
        }
        if (lSelected4)
        {
          int selectedFrameSize = 1;
          lBrush.Color = WizColor.DarkGray;
          Rectangle lOuterOuterFrame = Rectangle.Inflate(lOuterFrame, -1, -1);
          lRectangle = lOuterOuterFrame;
          lRectangle.Width = selectedFrameSize;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.X += (lOuterOuterFrame.Width - selectedFrameSize);
          e.Graphics.FillRectangle(lBrush, lRectangle);

          lRectangle = lOuterOuterFrame;
          lRectangle.Height = selectedFrameSize;
          e.Graphics.FillRectangle(lBrush, lRectangle);
          lRectangle.Y += (lOuterOuterFrame.Height - selectedFrameSize);
          e.Graphics.FillRectangle(lBrush, lRectangle);
        }
      }
    }

    #region Drag and Drop - images

    /// <summary>
    /// Read-only publications refuse drops. Files in a known clipboard format are copied; a list
    /// picture or a slot image is moved.
    /// </summary>
    private void livPictures_DragEnter(object sender, DragEventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      if (PhoboSheet.PictureList.IsKnownClipboardFormat(e.Data))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else if (e.Data.GetDataPresent(typeof (DataPicture)))
      {
        e.Effect = DragDropEffects.Move;
      }
      else if (e.Data.GetDataPresent(typeof (EdPhoboImageDragSource)))
      {
        e.Effect = DragDropEffects.Move;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Within 32 pixels of the top or bottom the scroll zone is set, and tmrTimer then scrolls the
    /// list every 150 ms.
    /// </summary>
    private void livPictures_DragOver(object sender, DragEventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      // Handle scrolling.
      Point xHitPoint = livPictures.PointToClient(new Point(e.X, e.Y));
      if (xHitPoint.Y < 32)
      {
        // Start scrolling up.
        fScrollInfo.Zone = HotZoneHit.UpDown;
      }
      else if (xHitPoint.Y > livPictures.Height - 32)
      {
        // Start scrolling down.
        fScrollInfo.Zone = HotZoneHit.DownDown;
      }
      else
      {
        // Stop auto-scrolling.
        fScrollInfo.Zone = HotZoneHit.None;
      }
    }

    private void livPictures_DragLeave(object sender, EventArgs e)
    {
      fScrollInfo.Zone = HotZoneHit.None; // Stop scrolling.
    }

    /// <summary>
    /// Works out the drop target, then acts by data type: files are pasted, a list picture is
    /// reordered before the target, and a slot image is unplaced before it. A null target means the
    /// end of the list.
    /// </summary>
    private void livPictures_DragDrop(object sender, DragEventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
      {
        return;
      }
      // Auto-scroll stops before the drop is processed.
      fScrollInfo.Zone = HotZoneHit.None;
      try
      {
        // Getting actual icon cell.
        Point xHitPoint = livPictures.PointToClient(new Point(e.X, e.Y));
        ListViewItem xTargetItem = livPictures.GetItemAt(xHitPoint.X, xHitPoint.Y);
        if (xTargetItem != null)
        {
          // A drop in the lower half of a cell targets the next cell, or the end after the last
          // item. Example: 124-pixel cells and a drop 70 pixels into cell 3 target cell 4.
          Rectangle lformerRect = livPictures.GetItemRect(xTargetItem.Index);
          lformerRect.Height = lformerRect.Height / 2;
          if (!lformerRect.Contains(xHitPoint))
          {
            // Setup right icon cell.
            if (xTargetItem.Index + 1 < livPictures.Items.Count)
            {
              xTargetItem = livPictures.Items[xTargetItem.Index + 1];
            }
            else
            {
              xTargetItem = null;
            }
          }
        }
        else
        {
          // In a gap, the cell 108 pixels below is tried first; failing that, the cell 108 above,
          // whose successor is taken.
          int lCWidth = 108;
          xTargetItem = livPictures.GetItemAt(xHitPoint.X, xHitPoint.Y + lCWidth);
          if (xTargetItem == null)
          {
            xTargetItem = livPictures.GetItemAt(xHitPoint.X, xHitPoint.Y - lCWidth);
            if (xTargetItem != null)
            {
              if (xTargetItem.Index + 1 < livPictures.Items.Count)
              {
                xTargetItem = livPictures.Items[xTargetItem.Index + 1];
              }
              else
              {
                xTargetItem = null;
              }
            }
          }
        }

        DataPicture lTargetPicture = null;
        if (xTargetItem != null)
        {
          lTargetPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(xTargetItem.Index);
        }

        // New files dropped from Windows Explorer.
        if (PhoboSheet.PictureList.IsKnownClipboardFormat(e.Data))
        {
          PhoboSheet.PictureList.PasteFiles(Sheet as PhoboSheet, e.Data);
        }
        // Moving icon.
        else if (e.Data.GetDataPresent(typeof (DataPicture)))
        {
          // picture from PictureList is moved
          DataPicture lPictureSource = (DataPicture) e.Data.GetData(typeof (DataPicture));
          var lDraggedCollection = new Collection<DataPicture>();
          lDraggedCollection.Add(lPictureSource);
          PhoboSheet.PictureList.ReorderImages(lDraggedCollection, lTargetPicture);

          // The moved picture is reselected at its new unplaced index.
          livPictures.SelectedIndices.Clear();
          int lIndex = PhoboSheet.PictureList.GetUnplacedIndexByItem(lPictureSource);
          if (lIndex != -1)
          {
            livPictures.SelectedIndices.Add(lIndex);
          }
          RefreshPicturesView();
        }
        // Moving image from page.
        else if (e.Data.GetDataPresent(typeof (EdPhoboImageDragSource)))
        {
          EdPhoboImageDragSource xPhoboImageSrc = (EdPhoboImageDragSource) e.Data.GetData(typeof (EdPhoboImageDragSource));
          UnplaceImage(xPhoboImageSrc, lTargetPicture);
        }
      }
      catch (Exception xException)
      {
        ApplicationLog.LogAndShowException(xException);
      }
    }

    /// <summary>
    /// Only the first selected picture is dragged; Move matches the list's own drop and Link the
    /// page cards, which offer Link.
    /// </summary>
    private void livPictures_ItemDrag(object sender, ItemDragEventArgs e)
    {
      try
      {
        if (livPictures.SelectedIndices.Count == 0)
        {
          return;
        }
        DoDragDrop(PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]), DragDropEffects.Move | DragDropEffects.Link);
      }
      catch (Exception xException)
      {
        ApplicationLog.LogAndShowException(xException);
      }
    }

    #endregion

    private void livPictures_DoubleClick(object sender, EventArgs e)
    {
      if (livPictures.SelectedIndices.Count == 0)
      {
        return;
      }
      // DblClick opens a image
      DataPicture xPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
      if (xPicture != null)
      {
        xPicture.OpenInDefBrowser();
      }
    }

    /// <summary>
    /// save rotation image (event OnSaveImageChanges)
    /// </summary>
    /// <param name="aPhoboImage">pho-bo image </param>
    /// <param name="aDataPicture">datapicture</param>
    private void publicationPageEditor_OnSaveImageChanges(EdPhoboImage aPhoboImage, DataPicture aDataPicture)
    {
      // The rotation row and page XML are saved inside one ExecuteInTransaction call after the
      // editor rotates a placed picture; the card, editor and list then repaint.
      DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check(aPhoboImage.PageID);
      DataCommon.DBClient.Query.ExecuteInTransaction(delegate()
      {
        DataCommon.DBClient.AssignQueryCommandText("Update OfflineImage.oimRotation");
        DataCommon.DBClient.Query.Parameters.Add("oimID", aDataPicture.ID);
        DataCommon.DBClient.Query.Parameters.Add("oimRotation", aDataPicture.OimRotation);
        DataCommon.DBClient.Query.Execute();
        DataPublication.GPublication.SavePublicationPageXML(aPhoboImage.PageID, publicationPageEditor.MultiPage);
      });
      lPublPage.ReRead();
      InvalidateListPage(lPublPage.ID);
      publicationPageEditor.Invalidate(true);

      RefreshPicturesView(); 
      UpdateStatusInfo();
    }

    /// <summary>
    /// A number is matched by SelectablePageIndexByNumber(int), other text by its string overload.
    /// No match cancels validation and keeps focus in the box; a match opens the page and selects
    /// its card.
    /// </summary>
    private void edtPagePos_Validating(object sender, CancelEventArgs e)
    {
      int lNumber;
      if (int.TryParse(edtPagePos.Text, out lNumber))
      {
        int lIndex = DataPublication.GPublicationPageList.SelectablePageIndexByNumber(lNumber);
        if (lIndex == -1)
        {
          e.Cancel = true;
        }
        else
        {
          SetPage(DataPublication.GPublicationPageList[lIndex].ID);
          SelectPageInPages(currPublicationPageID);
          e.Cancel = false;
        }
      }
      else
      {
        int lIndex = DataPublication.GPublicationPageList.SelectablePageIndexByNumber(edtPagePos.Text);
        if (lIndex != -1)
        {
          SetPage(DataPublication.GPublicationPageList[lIndex].ID);
          SelectPageInPages(currPublicationPageID);
          e.Cancel = false;
        }
        else
        {
          e.Cancel = true;
        }
      }
    }

    private void edtPagePos_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
    {
      // Ignore suppresses the editor's own invalid-value error display.
      e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
    }

    /// <summary>
    /// Image actions need an editable publication and a selection, paste needs a known clipboard
    /// format, sorting needs more than one unplaced picture, and spread navigation mirrors the
    /// toolbar's prev and next buttons.
    /// </summary>
    private void mnuAction_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // These depend on selected item
      mniRotateCW.Enabled = !DataPublication.GPublication.ReadOnly && livPictures.SelectedIndices.Count > 0;
      mniRotateCCW.Enabled = mniRotateCW.Enabled;
      mniDuplicateImage.Enabled = mniRotateCW.Enabled;
      mniDeleteImage.Enabled = mniRotateCW.Enabled;

      mniOpen.Enabled = livPictures.SelectedIndices.Count > 0;
      mniPaste.Enabled = !DataPublication.GPublication.ReadOnly && PhoboSheet.PictureList.IsKnownClipboardFormat(Clipboard.GetDataObject());
      mniPrevPage.Enabled = Sheet.ButtonState(WizButtonType.Prev);
      mniNextPage.Enabled = Sheet.ButtonState(WizButtonType.Next);
      mniPrevDoublePage.Enabled = btnPrevPage.Enabled;
      mniNextDoublePage.Enabled = btnNextPage.Enabled;
      mniFirstDoublePage.Enabled = btnPrevPage.Enabled;
      mniLastDoublePage.Enabled = btnNextPage.Enabled;
      mniSortUnplacedImages.Enabled = !DataPublication.GPublication.ReadOnly && PhoboSheet.PictureList.UnplacedCount > 1;
    }
    /// <summary>
    /// After closing, every item is enabled again; most click handlers below repeat their own
    /// read-only and selection checks.
    /// </summary>
    private void mnuAction_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
    {
      // unlock buttons
      mniRotateCW.Enabled = true;
      mniRotateCCW.Enabled = true;
      mniDuplicateImage.Enabled = true;
      mniDeleteImage.Enabled = true;
      mniOpen.Enabled = true;
      mniPaste.Enabled = true;
      mniPrevPage.Enabled = true;
      mniNextPage.Enabled = true;
      mniPrevDoublePage.Enabled = true;
      mniNextDoublePage.Enabled = true;
      mniFirstDoublePage.Enabled = true;
      mniLastDoublePage.Enabled = true;
      mniSortUnplacedImages.Enabled = true;
    }

    private void mniRotateCW_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (livPictures.SelectedIndices.Count > 0)
      {
        DataPicture xPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
        PhoboSheet.PictureList.RotateImageCW(xPicture);
        livPictures.Invalidate();
      }
    }

    private void mniRotateCCW_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (livPictures.SelectedIndices.Count > 0)
      {
        DataPicture xPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
        PhoboSheet.PictureList.RotateImageCCW(xPicture);
        livPictures.Invalidate();
      }
    }

    private void mniOpen_Click(object sender, EventArgs e)
    {
      // Open image
      if (livPictures.SelectedIndices.Count > 0)
      {
        DataPicture xPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
        if (xPicture != null)
        {
          xPicture.OpenInDefBrowser();
        }
      }
    }

    private void mniDuplicate_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (livPictures.SelectedIndices.Count > 0)
      {
        DataPicture lDataPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
        // The duplicate is found by its new ID in the full list, then mapped to its unplaced
        // index.
        int lNewID = PhoboSheet.PictureList.DuplicateImage(lDataPicture);
        RefreshPicturesView();
        // RefreshPicturesView - selects and gives focus to the duplicated photo
        livPictures.SelectedIndices.Clear();
        int lindx = PhoboSheet.PictureList.FindID(lNewID);
        if (lindx != -1)
        {
          DataPicture lNewDataPicture = PhoboSheet.PictureList[lindx];
          lindx = PhoboSheet.PictureList.GetUnplacedIndexByItem(lNewDataPicture);
          if (lindx != -1)
          {
            livPictures.SelectedIndices.Add(lindx);
            livPictures.EnsureVisible(lindx);
            livPictures.FocusItem(lindx);
          }
        }
      }
    }

    /// <summary>
    /// After deletion the focused index, if any, becomes the selection.
    /// </summary>
    private void mniDelete_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (livPictures.SelectedIndices.Count > 0)
      {
        DataPicture xPicture = PhoboSheet.PictureList.GetUnplacedItemByIndex(livPictures.SelectedIndices[0]);
        PhoboSheet.PictureList.DeleteImage(xPicture);
        livPictures.SelectedIndices.Clear();
        RefreshPicturesView();
        int xIndex = livPictures.FocusedItemIndex;
        if (xIndex >= 0)
        {
          livPictures.SelectedIndices.Add(xIndex);
        }
      }
    }

    private void mniPrevDoublePage_Click(object sender, EventArgs e)
    {
      if (btnPrevPage.Enabled)
      {
        btnPrevPage_Click(sender, e);
      }
    }

    private void mniNextDoublePage_Click(object sender, EventArgs e)
    {
      if (btnNextPage.Enabled)
      {
        btnNextPage_Click(sender, e);
      }
    }

    /// <summary>
    /// First and last are gated on prev and next being enabled, so they act only when not already
    /// at that end.
    /// </summary>
    private void mniFirstDoublePage_Click(object sender, EventArgs e)
    {
      if (btnPrevPage.Enabled)
      {
        int lprevIndex = DataPublication.GPublicationPageList.GetFirstSelectablePageIndex();
        SetPage(DataPublication.GPublicationPageList[lprevIndex].ID);
        SelectPageInPages(currPublicationPageID);
      }
    }

    private void mniLastDoublePage_Click(object sender, EventArgs e)
    {
      if (btnNextPage.Enabled)
      {
        int lnextIndex = DataPublication.GPublicationPageList.GetLastSelectablePageIndex();
        SetPage(DataPublication.GPublicationPageList[lnextIndex].ID);
        SelectPageInPages(currPublicationPageID);
      }
    }

    private void mniSetPage0_Click(object sender, EventArgs e)
    {
      Sheet.SwitchToPage(typeof(Page0Registration).Name);
    }

    private void mniSetPage7_Click(object sender, EventArgs e)
    {
      Sheet.SwitchToPage(typeof(Page7Shopping).Name);
    }

    private void mniPrevPage_Click(object sender, EventArgs e)
    {
      Sheet.PressButton(WizButtonType.Prev);
    }

    private void mniNextPage_Click(object sender, EventArgs e)
    {
      Sheet.PressButton(WizButtonType.Next);
    }

    private void mniSortUnplacedImages_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (PhoboSheet.PictureList.UnplacedCount > 1)
      {
        PhoboSheet.PictureList.ReorderUnplacedImagesByDate();
        RefreshPicturesView();
      }
    }

    private void mniPaste_Click(object sender, EventArgs e)
    {
      if (DataPublication.GPublication.ReadOnly)
        return;
      if (PhoboSheet.PictureList.IsKnownClipboardFormat(Clipboard.GetDataObject()))
      {
        PhoboSheet.PictureList.PasteFiles((PhoboSheet) Sheet, Clipboard.GetDataObject());
      }
    }

    /// <summary>
    /// Direction follows the zone set in DragOver; the step comes from fScrollInfo and the bar is
    /// resynced each tick.
    /// </summary>
    private void tmrTimer_Tick(object sender, EventArgs e)
    {
      if (fScrollInfo.Zone == HotZoneHit.UpDown)
      {
        livPictures.Scroll(0, -fScrollInfo.GetScrollStep());
        livPictures.UpdateVScrollBar(sbarPictures);
      }
      else if (fScrollInfo.Zone == HotZoneHit.DownDown)
      {
        livPictures.Scroll(0, fScrollInfo.GetScrollStep());
        livPictures.UpdateVScrollBar(sbarPictures);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Timer intervals set here shape drag behaviour: 150 ms for list auto-scroll, 50 ms for strip
    /// scrolling and 400 ms for the page switch delay. The picture list runs in virtual,
    /// owner-drawn mode with single selection.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page5PicturePos));
      this.labelBadPictures = new DevExpress.XtraEditors.LabelControl();
      this.labelBadPicturesNum = new DevExpress.XtraEditors.LabelControl();
      this.labelEmptyPlace = new DevExpress.XtraEditors.LabelControl();
      this.labelEmptyPlaceNum = new DevExpress.XtraEditors.LabelControl();
      this.sbcPages = new RDXScrollableControl();
      this.panelStatus = new DevExpress.XtraEditors.PanelControl();
      this.pictureLowQuality = new System.Windows.Forms.PictureBox();
      this.panelToolbar = new DevExpress.XtraEditors.PanelControl();
      this.pnlVariants = new System.Windows.Forms.Panel();
      this.cbxVariants = new RDXComboBoxEdit();
      this.pnlPagesPos = new System.Windows.Forms.Panel();
      this.edtPagePos = new DevExpress.XtraEditors.TextEdit();
      this.lblSlash = new DevExpress.XtraEditors.LabelControl();
      this.btnPrevPage = new RDXButton();
      this.btnNextPage = new RDXButton();
      this.btnFit2Page = new RDXButton();
      this.btnZoomOut = new RDXButton();
      this.btnZoomIn = new RDXButton();
      this.btnSelectTemplateDouble = new RDXButton();
      this.btnSelectTemplateRight = new RDXButton();
      this.btnSelectTemplateLeft = new RDXButton();
      this.sbarPictures = new DevExpress.XtraEditors.VScrollBar();
      this.lstLargeImages = new System.Windows.Forms.ImageList(this.components);
      this.livPictures = new RListView();
      this.mnuAction = new RContextMenuStrip(this.components);
      this.mniRotateCW = new System.Windows.Forms.ToolStripMenuItem();
      this.mniRotateCCW = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.mniPaste = new System.Windows.Forms.ToolStripMenuItem();
      this.mniOpen = new System.Windows.Forms.ToolStripMenuItem();
      this.mniDuplicateImage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniDeleteImage = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.mniSortUnplacedImages = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.mniFirstDoublePage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniPrevDoublePage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniNextDoublePage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniLastDoublePage = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.mniGoTo = new System.Windows.Forms.ToolStripMenuItem();
      this.mniSetPage0 = new System.Windows.Forms.ToolStripMenuItem();
      this.mniSetPage7 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.mniPrevPage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniNextPage = new System.Windows.Forms.ToolStripMenuItem();
      this.tmrTimer = new System.Windows.Forms.Timer(this.components);
      this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.tmrPagesScroll = new System.Windows.Forms.Timer(this.components);
      this.tmrPagesSwitch = new System.Windows.Forms.Timer(this.components);
      this.pageTemplateViewer = new PageTemplateViewer();
      this.publicationPageEditor = new PublicationPageEditor();
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
      this.panelStatus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureLowQuality)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelToolbar)).BeginInit();
      this.panelToolbar.SuspendLayout();
      this.pnlVariants.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbxVariants.Properties)).BeginInit();
      this.pnlPagesPos.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtPagePos.Properties)).BeginInit();
      this.mnuAction.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelBadPictures
      // 
      resources.ApplyResources(this.labelBadPictures, "labelBadPictures");
      this.labelBadPictures.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelBadPictures.Appearance.Options.UseForeColor = true;
      this.labelBadPictures.Name = "labelBadPictures";
      // 
      // labelBadPicturesNum
      // 
      resources.ApplyResources(this.labelBadPicturesNum, "labelBadPicturesNum");
      this.labelBadPicturesNum.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelBadPicturesNum.Appearance.Options.UseForeColor = true;
      this.labelBadPicturesNum.Name = "labelBadPicturesNum";
      // 
      // labelEmptyPlace
      // 
      resources.ApplyResources(this.labelEmptyPlace, "labelEmptyPlace");
      this.labelEmptyPlace.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelEmptyPlace.Appearance.Options.UseForeColor = true;
      this.labelEmptyPlace.Name = "labelEmptyPlace";
      // 
      // labelEmptyPlaceNum
      // 
      this.labelEmptyPlaceNum.AllowDrop = true;
      resources.ApplyResources(this.labelEmptyPlaceNum, "labelEmptyPlaceNum");
      this.labelEmptyPlaceNum.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
      this.labelEmptyPlaceNum.Appearance.Options.UseForeColor = true;
      this.labelEmptyPlaceNum.Name = "labelEmptyPlaceNum";
      // 
      // sbcPages
      // 
      this.sbcPages.AllowDrop = true;
      resources.ApplyResources(this.sbcPages, "sbcPages");
      this.sbcPages.Name = "sbcPages";
      this.sbcPages.ScrollBarSmallChange = 20;
      this.sbcPages.DragOver += new System.Windows.Forms.DragEventHandler(this.sbcPages_DragOver);
      this.sbcPages.Scroll += new DevExpress.XtraEditors.XtraScrollEventHandler(this.sbcPages_Scroll);
      this.sbcPages.DragLeave += new System.EventHandler(this.sbcPages_DragLeave);
      // 
      // panelStatus
      // 
      this.panelStatus.Appearance.BackColor = System.Drawing.SystemColors.Control;
      this.panelStatus.Appearance.Options.UseBackColor = true;
      this.panelStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelStatus.Controls.Add(this.pictureLowQuality);
      this.panelStatus.Controls.Add(this.labelEmptyPlaceNum);
      this.panelStatus.Controls.Add(this.labelEmptyPlace);
      this.panelStatus.Controls.Add(this.labelBadPicturesNum);
      this.panelStatus.Controls.Add(this.labelBadPictures);
      resources.ApplyResources(this.panelStatus, "panelStatus");
      this.panelStatus.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.panelStatus.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelStatus.Name = "panelStatus";
      // 
      // pictureLowQuality
      // 
      resources.ApplyResources(this.pictureLowQuality, "pictureLowQuality");
      this.pictureLowQuality.Image = Resources.lowQuality;
      this.pictureLowQuality.Name = "pictureLowQuality";
      this.pictureLowQuality.TabStop = false;
      this.tipToolTip.SetToolTip(this.pictureLowQuality, resources.GetString("pictureLowQuality.ToolTip"));
      // 
      // panelToolbar
      // 
      this.panelToolbar.Appearance.BackColor = System.Drawing.Color.Silver;
      this.panelToolbar.Appearance.Options.UseBackColor = true;
      this.panelToolbar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelToolbar.Controls.Add(this.pnlVariants);
      this.panelToolbar.Controls.Add(this.pnlPagesPos);
      this.panelToolbar.Controls.Add(this.lblSlash);
      this.panelToolbar.Controls.Add(this.btnPrevPage);
      this.panelToolbar.Controls.Add(this.btnNextPage);
      this.panelToolbar.Controls.Add(this.btnFit2Page);
      this.panelToolbar.Controls.Add(this.btnZoomOut);
      this.panelToolbar.Controls.Add(this.btnZoomIn);
      this.panelToolbar.Controls.Add(this.btnSelectTemplateDouble);
      this.panelToolbar.Controls.Add(this.btnSelectTemplateRight);
      this.panelToolbar.Controls.Add(this.btnSelectTemplateLeft);
      resources.ApplyResources(this.panelToolbar, "panelToolbar");
      this.panelToolbar.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.panelToolbar.LookAndFeel.UseDefaultLookAndFeel = false;
      this.panelToolbar.Name = "panelToolbar";
      // 
      // pnlVariants
      // 
      resources.ApplyResources(this.pnlVariants, "pnlVariants");
      this.pnlVariants.BackColor = System.Drawing.Color.Red;
      this.pnlVariants.Controls.Add(this.cbxVariants);
      this.pnlVariants.Name = "pnlVariants";
      // 
      // cbxVariants
      // 
      resources.ApplyResources(this.cbxVariants, "cbxVariants");
      this.cbxVariants.Name = "cbxVariants";
      this.cbxVariants.Properties.Appearance.BackColor = System.Drawing.Color.White;
      this.cbxVariants.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
      this.cbxVariants.Properties.Appearance.Options.UseBackColor = true;
      this.cbxVariants.Properties.Appearance.Options.UseForeColor = true;
      this.cbxVariants.Properties.AppearanceDropDown.BackColor = System.Drawing.Color.White;
      this.cbxVariants.Properties.AppearanceDropDown.ForeColor = System.Drawing.Color.Black;
      this.cbxVariants.Properties.AppearanceDropDown.Options.UseBackColor = true;
      this.cbxVariants.Properties.AppearanceDropDown.Options.UseForeColor = true;
      this.cbxVariants.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.cbxVariants.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.Utils.HorzAlignment.Default, Resources.arrowBackDisabled)});
      this.cbxVariants.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
      this.cbxVariants.Properties.ShowPopupShadow = false;
      this.cbxVariants.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.cbxVariants.SelectedIndexChanged += new System.EventHandler(this.cbxVariants_SelectedIndexChanged);
      // 
      // pnlPagesPos
      // 
      resources.ApplyResources(this.pnlPagesPos, "pnlPagesPos");
      this.pnlPagesPos.BackColor = System.Drawing.Color.Red;
      this.pnlPagesPos.Controls.Add(this.edtPagePos);
      this.pnlPagesPos.Name = "pnlPagesPos";
      // 
      // edtPagePos
      // 
      resources.ApplyResources(this.edtPagePos, "edtPagePos");
      this.edtPagePos.EnterMoveNextControl = true;
      this.edtPagePos.Name = "edtPagePos";
      this.edtPagePos.Properties.Appearance.BackColor = System.Drawing.Color.White;
      this.edtPagePos.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
      this.edtPagePos.Properties.Appearance.Options.UseBackColor = true;
      this.edtPagePos.Properties.Appearance.Options.UseForeColor = true;
      this.edtPagePos.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.edtPagePos.Validating += new System.ComponentModel.CancelEventHandler(this.edtPagePos_Validating);
      this.edtPagePos.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.edtPagePos_InvalidValue);
      // 
      // lblSlash
      // 
      resources.ApplyResources(this.lblSlash, "lblSlash");
      this.lblSlash.Appearance.ForeColor = System.Drawing.Color.White;
      this.lblSlash.Appearance.Options.UseForeColor = true;
      this.lblSlash.Name = "lblSlash";
      // 
      // btnPrevPage
      // 
      resources.ApplyResources(this.btnPrevPage, "btnPrevPage");
      this.btnPrevPage.Image = Resources.arrowBackNormal;
      this.btnPrevPage.ImageDefaulted = Resources.arrowBackNormal;
      this.btnPrevPage.ImageDisabled = Resources.arrowBackDisabled;
      this.btnPrevPage.ImageHot = Resources.arrowBackHover;
      this.btnPrevPage.ImageNormal = Resources.arrowBackNormal;
      this.btnPrevPage.ImagePressed = Resources.arrowBackPressed;
      this.btnPrevPage.LookAndFeel.SkinName = "BlackPhobo";
      this.btnPrevPage.Name = "btnPrevPage";
      this.btnPrevPage.UseStateImages = true;
      this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
      // 
      // btnNextPage
      // 
      resources.ApplyResources(this.btnNextPage, "btnNextPage");
      this.btnNextPage.Image = Resources.arrowNextNormal;
      this.btnNextPage.ImageDefaulted = Resources.arrowNextNormal;
      this.btnNextPage.ImageDisabled = Resources.arrowNextDisabled;
      this.btnNextPage.ImageHot = Resources.arrowNextHover;
      this.btnNextPage.ImageNormal = Resources.arrowNextNormal;
      this.btnNextPage.ImagePressed = Resources.arrowNextPressed;
      this.btnNextPage.LookAndFeel.SkinName = "BlackPhobo";
      this.btnNextPage.Name = "btnNextPage";
      this.btnNextPage.UseStateImages = true;
      this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
      // 
      // btnFit2Page
      // 
      this.btnFit2Page.Image = Resources.buttonFit2FrmNormal;
      this.btnFit2Page.ImageDefaulted = Resources.buttonFit2FrmNormal;
      this.btnFit2Page.ImageDisabled = Resources.buttonFit2FrmDisabled;
      this.btnFit2Page.ImageHot = Resources.buttonFit2FrmHover;
      this.btnFit2Page.ImageNormal = Resources.buttonFit2FrmNormal;
      this.btnFit2Page.ImagePressed = Resources.buttonFit2FrmPressed;
      resources.ApplyResources(this.btnFit2Page, "btnFit2Page");
      this.btnFit2Page.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnFit2Page.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnFit2Page.Name = "btnFit2Page";
      this.btnFit2Page.Tag = "Fit2Page";
      this.btnFit2Page.UseStateImages = true;
      this.btnFit2Page.Click += new System.EventHandler(this.OnToolbarItemClick);
      // 
      // btnZoomOut
      // 
      this.btnZoomOut.Image = Resources.buttonZoomOutNormal;
      this.btnZoomOut.ImageDefaulted = Resources.buttonZoomOutNormal;
      this.btnZoomOut.ImageDisabled = Resources.buttonZoomOutDisabled;
      this.btnZoomOut.ImageHot = Resources.buttonZoomOutHover;
      this.btnZoomOut.ImageNormal = Resources.buttonZoomOutNormal;
      this.btnZoomOut.ImagePressed = Resources.buttonZoomOutPressed;
      resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
      this.btnZoomOut.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnZoomOut.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnZoomOut.Name = "btnZoomOut";
      this.btnZoomOut.Tag = "ZoomOut";
      this.btnZoomOut.UseStateImages = true;
      this.btnZoomOut.Click += new System.EventHandler(this.OnToolbarItemClick);
      // 
      // btnZoomIn
      // 
      this.btnZoomIn.Image = Resources.buttonZoomInNormal;
      this.btnZoomIn.ImageDefaulted = Resources.buttonZoomInNormal;
      this.btnZoomIn.ImageDisabled = Resources.buttonZoomInDisabled;
      this.btnZoomIn.ImageHot = Resources.buttonZoomInHover;
      this.btnZoomIn.ImageNormal = Resources.buttonZoomInNormal;
      this.btnZoomIn.ImagePressed = Resources.buttonZoomInPressed;
      resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
      this.btnZoomIn.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnZoomIn.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnZoomIn.Name = "btnZoomIn";
      this.btnZoomIn.Tag = "ZoomIn";
      this.btnZoomIn.UseStateImages = true;
      this.btnZoomIn.Click += new System.EventHandler(this.OnToolbarItemClick);
      // 
      // btnSelectTemplateDouble
      // 
      this.btnSelectTemplateDouble.AllowFocus = false;
      resources.ApplyResources(this.btnSelectTemplateDouble, "btnSelectTemplateDouble");
      this.btnSelectTemplateDouble.Image = Resources.buttonDblPageNormal;
      this.btnSelectTemplateDouble.ImageDefaulted = Resources.buttonDblPageNormal;
      this.btnSelectTemplateDouble.ImageDisabled = Resources.buttonDblPageDisabled;
      this.btnSelectTemplateDouble.ImageHot = Resources.buttonDblPageHover;
      this.btnSelectTemplateDouble.ImageNormal = Resources.buttonDblPageNormal;
      this.btnSelectTemplateDouble.ImagePressed = Resources.buttonDblPagePressed;
      this.btnSelectTemplateDouble.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnSelectTemplateDouble.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnSelectTemplateDouble.Name = "btnSelectTemplateDouble";
      this.btnSelectTemplateDouble.TabStop = false;
      this.btnSelectTemplateDouble.UseStateImages = true;
      this.btnSelectTemplateDouble.Click += new System.EventHandler(this.btnSelectTemplate_DoublePage);
      // 
      // btnSelectTemplateRight
      // 
      this.btnSelectTemplateRight.AllowFocus = false;
      resources.ApplyResources(this.btnSelectTemplateRight, "btnSelectTemplateRight");
      this.btnSelectTemplateRight.Image = Resources.buttonRgtPageNormal;
      this.btnSelectTemplateRight.ImageDefaulted = Resources.buttonRgtPageNormal;
      this.btnSelectTemplateRight.ImageDisabled = Resources.buttonRgtPageDisabled;
      this.btnSelectTemplateRight.ImageHot = Resources.buttonRgtPageHover;
      this.btnSelectTemplateRight.ImageNormal = Resources.buttonRgtPageNormal;
      this.btnSelectTemplateRight.ImagePressed = Resources.buttonRgtPagePressed;
      this.btnSelectTemplateRight.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnSelectTemplateRight.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnSelectTemplateRight.Name = "btnSelectTemplateRight";
      this.btnSelectTemplateRight.TabStop = false;
      this.btnSelectTemplateRight.UseStateImages = true;
      this.btnSelectTemplateRight.Click += new System.EventHandler(this.btnSelectTemplateRight_Click);
      // 
      // btnSelectTemplateLeft
      // 
      this.btnSelectTemplateLeft.AllowFocus = false;
      resources.ApplyResources(this.btnSelectTemplateLeft, "btnSelectTemplateLeft");
      this.btnSelectTemplateLeft.Image = Resources.buttonLftPageNormal;
      this.btnSelectTemplateLeft.ImageDefaulted = Resources.buttonLftPageNormal;
      this.btnSelectTemplateLeft.ImageDisabled = Resources.buttonLftPageDisabled;
      this.btnSelectTemplateLeft.ImageHot = Resources.buttonLftPageHover;
      this.btnSelectTemplateLeft.ImageNormal = Resources.buttonLftPageNormal;
      this.btnSelectTemplateLeft.ImagePressed = Resources.buttonLftPagePressed;
      this.btnSelectTemplateLeft.LookAndFeel.SkinName = "EmptyPhobo";
      this.btnSelectTemplateLeft.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnSelectTemplateLeft.Name = "btnSelectTemplateLeft";
      this.btnSelectTemplateLeft.TabStop = false;
      this.btnSelectTemplateLeft.UseStateImages = true;
      this.btnSelectTemplateLeft.Click += new System.EventHandler(this.btnSelectTemplateLeft_Click);
      // 
      // sbarPictures
      // 
      resources.ApplyResources(this.sbarPictures, "sbarPictures");
      this.sbarPictures.Name = "sbarPictures";
      this.sbarPictures.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbarPictures_Scroll);
      // 
      // lstLargeImages
      // 
      this.lstLargeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      resources.ApplyResources(this.lstLargeImages, "lstLargeImages");
      this.lstLargeImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // livPictures
      // 
      this.livPictures.AllowDrop = true;
      this.livPictures.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(this.livPictures, "livPictures");
      this.livPictures.DoubleBuffer = true;
      this.livPictures.LargeImageList = this.lstLargeImages;
      this.livPictures.MultiSelect = false;
      this.livPictures.Name = "livPictures";
      this.livPictures.OwnerDraw = true;
      this.livPictures.ShowItemToolTips = true;
      this.livPictures.UseCompatibleStateImageBehavior = false;
      this.livPictures.VirtualMode = true;
      this.livPictures.DragEnter += new System.Windows.Forms.DragEventHandler(this.livPictures_DragEnter);
      this.livPictures.DragDrop += new System.Windows.Forms.DragEventHandler(this.livPictures_DragDrop);
      this.livPictures.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.livPictures_DrawItem);
      this.livPictures.DoubleClick += new System.EventHandler(this.livPictures_DoubleClick);
      this.livPictures.Resize += new System.EventHandler(this.livPictures_Resize);
      this.livPictures.DragOver += new System.Windows.Forms.DragEventHandler(this.livPictures_DragOver);
      this.livPictures.DragLeave += new System.EventHandler(this.livPictures_DragLeave);
      this.livPictures.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.livPictures_RetrieveVirtualItem);
      this.livPictures.ScrollBarThumbUpdate += new System.EventHandler(this.livPictures_ScrollBarThumbUpdate);
      this.livPictures.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.livPictures_ItemDrag);
      // 
      // mnuAction
      // 
      this.mnuAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniRotateCW,
            this.mniRotateCCW,
            this.toolStripSeparator3,
            this.mniPaste,
            this.mniOpen,
            this.mniDuplicateImage,
            this.mniDeleteImage,
            this.toolStripSeparator1,
            this.mniSortUnplacedImages,
            this.toolStripSeparator5,
            this.mniFirstDoublePage,
            this.mniPrevDoublePage,
            this.mniNextDoublePage,
            this.mniLastDoublePage,
            this.toolStripSeparator4,
            this.mniGoTo});
      this.mnuAction.Name = "actionMenuStrip";
      resources.ApplyResources(this.mnuAction, "mnuAction");
      this.mnuAction.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.mnuAction_Closed);
      this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler(this.mnuAction_Opening);
      // 
      // mniRotateCW
      // 
      this.mniRotateCW.Name = "mniRotateCW";
      resources.ApplyResources(this.mniRotateCW, "mniRotateCW");
      this.mniRotateCW.Click += new System.EventHandler(this.mniRotateCW_Click);
      // 
      // mniRotateCCW
      // 
      this.mniRotateCCW.Name = "mniRotateCCW";
      resources.ApplyResources(this.mniRotateCCW, "mniRotateCCW");
      this.mniRotateCCW.Click += new System.EventHandler(this.mniRotateCCW_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      // 
      // mniPaste
      // 
      this.mniPaste.Name = "mniPaste";
      resources.ApplyResources(this.mniPaste, "mniPaste");
      this.mniPaste.Click += new System.EventHandler(this.mniPaste_Click);
      // 
      // mniOpen
      // 
      this.mniOpen.Name = "mniOpen";
      resources.ApplyResources(this.mniOpen, "mniOpen");
      this.mniOpen.Click += new System.EventHandler(this.mniOpen_Click);
      // 
      // mniDuplicateImage
      // 
      this.mniDuplicateImage.Name = "mniDuplicateImage";
      resources.ApplyResources(this.mniDuplicateImage, "mniDuplicateImage");
      this.mniDuplicateImage.Click += new System.EventHandler(this.mniDuplicate_Click);
      // 
      // mniDeleteImage
      // 
      this.mniDeleteImage.Name = "mniDeleteImage";
      resources.ApplyResources(this.mniDeleteImage, "mniDeleteImage");
      this.mniDeleteImage.Click += new System.EventHandler(this.mniDelete_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // mniSortUnplacedImages
      // 
      this.mniSortUnplacedImages.Name = "mniSortUnplacedImages";
      resources.ApplyResources(this.mniSortUnplacedImages, "mniSortUnplacedImages");
      this.mniSortUnplacedImages.Click += new System.EventHandler(this.mniSortUnplacedImages_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
      // 
      // mniFirstDoublePage
      // 
      this.mniFirstDoublePage.Name = "mniFirstDoublePage";
      resources.ApplyResources(this.mniFirstDoublePage, "mniFirstDoublePage");
      this.mniFirstDoublePage.Click += new System.EventHandler(this.mniFirstDoublePage_Click);
      // 
      // mniPrevDoublePage
      // 
      this.mniPrevDoublePage.Name = "mniPrevDoublePage";
      resources.ApplyResources(this.mniPrevDoublePage, "mniPrevDoublePage");
      this.mniPrevDoublePage.Click += new System.EventHandler(this.mniPrevDoublePage_Click);
      // 
      // mniNextDoublePage
      // 
      this.mniNextDoublePage.Name = "mniNextDoublePage";
      resources.ApplyResources(this.mniNextDoublePage, "mniNextDoublePage");
      this.mniNextDoublePage.Click += new System.EventHandler(this.mniNextDoublePage_Click);
      // 
      // mniLastDoublePage
      // 
      this.mniLastDoublePage.Name = "mniLastDoublePage";
      resources.ApplyResources(this.mniLastDoublePage, "mniLastDoublePage");
      this.mniLastDoublePage.Click += new System.EventHandler(this.mniLastDoublePage_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
      // 
      // mniGoTo
      // 
      this.mniGoTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniSetPage0,
            this.mniSetPage7,
            this.toolStripSeparator2,
            this.mniPrevPage,
            this.mniNextPage});
      this.mniGoTo.Name = "mniGoTo";
      resources.ApplyResources(this.mniGoTo, "mniGoTo");
      // 
      // mniSetPage0
      // 
      this.mniSetPage0.Name = "mniSetPage0";
      resources.ApplyResources(this.mniSetPage0, "mniSetPage0");
      this.mniSetPage0.Click += new System.EventHandler(this.mniSetPage0_Click);
      // 
      // mniSetPage7
      // 
      this.mniSetPage7.Name = "mniSetPage7";
      resources.ApplyResources(this.mniSetPage7, "mniSetPage7");
      this.mniSetPage7.Click += new System.EventHandler(this.mniSetPage7_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // mniPrevPage
      // 
      this.mniPrevPage.Name = "mniPrevPage";
      resources.ApplyResources(this.mniPrevPage, "mniPrevPage");
      this.mniPrevPage.Click += new System.EventHandler(this.mniPrevPage_Click);
      // 
      // mniNextPage
      // 
      this.mniNextPage.Name = "mniNextPage";
      resources.ApplyResources(this.mniNextPage, "mniNextPage");
      this.mniNextPage.Click += new System.EventHandler(this.mniNextPage_Click);
      // 
      // tmrTimer
      // 
      this.tmrTimer.Interval = 150;
      this.tmrTimer.Tick += new System.EventHandler(this.tmrTimer_Tick);
      // 
      // tmrPagesScroll
      // 
      this.tmrPagesScroll.Interval = 50;
      this.tmrPagesScroll.Tick += new System.EventHandler(this.tmrPagesScroll_Tick);
      // 
      // tmrPagesSwitch
      // 
      this.tmrPagesSwitch.Interval = 400;
      this.tmrPagesSwitch.Tick += new System.EventHandler(this.tmrPagesSwitch_Tick);
      // 
      // pageTemplateViewer
      // 
      resources.ApplyResources(this.pageTemplateViewer, "pageTemplateViewer");
      this.pageTemplateViewer.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.pageTemplateViewer.Appearance.Options.UseBackColor = true;
      this.pageTemplateViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pageTemplateViewer.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.pageTemplateViewer.LookAndFeel.UseDefaultLookAndFeel = false;
      this.pageTemplateViewer.Name = "pageTemplateViewer";
      this.pageTemplateViewer.OnTemplateSelected += new TemplateSelectedEvent(this.pageTemplateViewer_OnTemplateSelected);
      // 
      // publicationPageEditor
      // 
      this.publicationPageEditor.AllowDrop = true;
      this.publicationPageEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(53, 53, 53);
      this.publicationPageEditor.Appearance.Options.UseBackColor = true;
      resources.ApplyResources(this.publicationPageEditor, "publicationPageEditor");
      this.publicationPageEditor.Name = "publicationPageEditor";
      this.publicationPageEditor.OnSaveImageChanges += new SaveImageChanges(this.publicationPageEditor_OnSaveImageChanges);
      // 
      // Page5PicturePos
      // 
      this.Controls.Add(this.panelStatus);
      this.Controls.Add(this.pageTemplateViewer);
      this.Controls.Add(this.publicationPageEditor);
      this.Controls.Add(this.sbcPages);
      this.Controls.Add(this.panelToolbar);
      this.Controls.Add(this.sbarPictures);
      this.Controls.Add(this.livPictures);
      this.Name = "Page5PicturePos";
      resources.ApplyResources(this, "$this");
      this.Resize += new System.EventHandler(this.OnResize);
      ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
      this.panelStatus.ResumeLayout(false);
      this.panelStatus.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureLowQuality)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelToolbar)).EndInit();
      this.panelToolbar.ResumeLayout(false);
      this.panelToolbar.PerformLayout();
      this.pnlVariants.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cbxVariants.Properties)).EndInit();
      this.pnlPagesPos.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edtPagePos.Properties)).EndInit();
      this.mnuAction.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
