/*
 * Connects the main window's menus and hotkeys to the album browser and the publication editor.
 * The Can* predicates decide whether each command is enabled. Each one starts from the main form's
 * hotkey gate and then looks at whether there is a current publication, whether it is read-only,
 * its State, which view is visible, and what is selected in the editor or the picture list. The
 * action methods repeat those checks and then run dialogs, database queries and editor operations.
 * Init must run first, because every member reaches the window through MainX and the
 * image-processing events only arrive after Init registers handlers for them. Background
 * image-processing and upload callbacks pass counts and refreshes onto the UI controls.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using Zendavio.Controls;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.BusLa;
using Zendavio.Common.WPF;
using Zendavio.SQL.Calroren;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.AlbumBrowserControls;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.Phobo.NewPublicationWizardControls;
using Zendavio.Phobo.WebGalleryWizardControls;
using Zendavio.Windows.Forms;
using Zendavio.Phobo.Properties;
using Zendavio.Phobo.CallaVia;
using MenuItem = System.Windows.Controls.MenuItem;
using Rsrc = Zendavio.Controls.Properties.Resources;
using Remote = Zendavio.LorsaVan;

namespace Zendavio.Phobo
{
  public class MainUtils
  {
    //Main method
    //=============================================================================
    public HotKeys HotKeys { get; private set; }

    /// <summary>
    /// Sets up the shared state that everything else reads. MainX has to be assigned first, because
    /// SetLastInsertType receives MainX.mniInsert, and every property in the class goes through
    /// MainX. The handlers are registered on the Program.Utils instance. Text becomes the initial
    /// last-insert type, so the insert button starts out with the text icon.
    /// </summary>
    public void Init(wcMain aMain)
    {
      MainX = aMain;
      this.HotKeys = new HotKeys();
      Program.Utils.AddImageImageProcessingHandlers();
      IconSources.InitIconSources();
      SetLastInsertType(enLastInsertType.Text , MainX.mniInsert);
    }
    //Main Form access
    //=============================================================================
    // Held as object: Program holds this class in Utils, and under Mono, where the program
    // runs, no field of the classes it loads may have a WPF type.
    private object fMainX;
    private wcMain MainX
    {
      // The field is cast back on every read. Before Init runs it holds null, so the first member
      // access through MainX throws NullReferenceException.
      get { return (wcMain)fMainX; }
      set { fMainX = value; }
    }

    public Publication CurrentPublication
    {
      get
      {
        // Null when no publication is selected in the main window. Every Can* predicate that reads
        // ReadOnly, State or AuthorGuid first tests IsCurrentPublication (or
        // ActivePublicationEditor, which includes it). Short-circuit && then keeps those reads
        // from ever reaching a null publication.
        return MainX.CurrentPublication;
      }
    }

    public Boolean IsCurrentPublication
    {
      get
      {
        return (CurrentPublication != null);
      }
    }

    public Boolean ActivePublicationEditor //current publication and publication editor is visible
    {
      // This is the gate for undo, redo, paging, zoom, template, insert and page-item commands.
      // All of them need both a publication and the visible editor.
      get { return IsCurrentPublication && MainX.PublicationEditorVisible; }
    }

    private wcAlbumBrowser AlbumBrowser
    {
      get { return MainX.wcoAlbumBrowser; }
    }

    private wcPublicationEditor PublicationEditor
    {
      get { return MainX.wcoPublicationEditor; }
    }

    public wcAlbumPictureList CurrentAlbumPictureList
    {
      get { return MainX.CurrentAlbumPictureList; }
    }

    //Hotkey Support
    //=============================================================================

    private Boolean CanHotKey()
    {
      // Every Can* predicate starts with this call. When the main form refuses hotkeys, every
      // command reports itself disabled, whatever the publication state.
      return Program.MainForm.CanHotKey();
    }

    //Other Methods
    //=============================================================================
    public Boolean CanNavigateBack()
    {
      // Going back only needs the editor to be visible. Going forward needs a publication to open
      // and the album browser to be the visible view.
      return CanHotKey() && MainX.PublicationEditorVisible;
    }

    public Boolean CanNavigateForward()
    {
      return CanHotKey() && IsCurrentPublication && MainX.AlbumBrowserVisible;
    }

    public Boolean CanEditBook()
    {
      // Uses the same rule as CanNavigateForward, because both move from the browser into the
      // editor.
      return CanHotKey() && IsCurrentPublication && MainX.AlbumBrowserVisible;
    }

    public Boolean CanUndo()
    {
      // Undo and redo follow the editor's own history, once the editor is active.
      return CanHotKey() && ActivePublicationEditor && PublicationEditor.CanUndo();
    }

    public Boolean CanRedo()
    {
      return CanHotKey() && ActivePublicationEditor && PublicationEditor.CanRedo();
    }

    public Boolean CanFirstPage()
    {
      // Enabled only while the editor is not already on the first page. CanLastPage mirrors this
      // with OnLastPage, so each button greys out at its end of the book.
      return CanHotKey() && ActivePublicationEditor && !PublicationEditor.OnFirstPage;
    }

    public Boolean CanLastPage()
    {
      return CanHotKey() && ActivePublicationEditor && !PublicationEditor.OnLastPage;
    }

    public Boolean CanUnlockBackground()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly;
    }

    public Boolean CanNewBook()
    {
      // The commands that do not depend on a publication are gated only by CanHotKey. These are
      // new book, designs, exit, options, update check, sync, upload and web order.
      return CanHotKey();
    }

    public Boolean CanRenameBook()
    {
      // Rename, design, format, product, variant, auto-flow, unplace-all, add-picture and
      // paste-picture all need a publication that is not ReadOnly.
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanChangeDesign()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanChangeFormat()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanChangeProduct()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanSetVariant()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanOrder()
    {
      // Order, publish, info panel, preview and thumbnail checks are allowed on read-only
      // publications too. They need only that a publication exists.
      return CanHotKey() && IsCurrentPublication;
    }

    public Boolean CanPublish()
    {
      return CanHotKey() && IsCurrentPublication;
    }

    public Boolean CanShowPublished()
    {
      // A non-empty AuthorGuid is required. DoShowPublished formats this value into the configured
      // published-books address, and deleting works on the same published entry.
      return CanHotKey() && IsCurrentPublication && !String.IsNullOrEmpty(CurrentPublication.AuthorGuid);
    }

    public Boolean CanDeletePublished()
    {
      return CanHotKey() && IsCurrentPublication && !String.IsNullOrEmpty(CurrentPublication.AuthorGuid);
    }

    public Boolean CanShowInfoPanel()
    {
      return CanHotKey() && IsCurrentPublication;
    }

    public Boolean CanDesigns()
    {
      return CanHotKey();
    }

    public Boolean CanAutoFlow()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanUnplaceAll()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanShowPreview()
    {
      return CanHotKey() && IsCurrentPublication;
    }

    public Boolean CanExit()
    {
      return CanHotKey();
    }

    public Boolean CanOptions()
    {
      return CanHotKey();
    }

    public Boolean CanCheckForUpdates()
    {
      return CanHotKey();
    }

    public Boolean CanSyncPublication()
    {
      return CanHotKey();
    }

    public Boolean CanPublicationUpload()
    {
      return CanHotKey();
    }

    public Boolean CanWebOrder()
    {
      return CanHotKey();
    }

    public Boolean CanCheckPublicationThumbs()
    {
      return CanHotKey() && IsCurrentPublication;
    }

    public Boolean CanFindMissing()
    {
      // Scans the pictures one by one and stops at the first Missing state. A publication without
      // missing pictures, or no publication at all, gives false.
      if (CanHotKey() && IsCurrentPublication)
        foreach (AlbumPicture pic in CurrentPublication.AlbumPictures)
          if (pic.State == enOfflineImageState.Missing)
            return true;
      return false;
    }

    public Boolean CanReOpenBook()
    {
      // Reopening is offered only in the Ordered and Uploaded states. Every other state, including
      // Ordering, keeps the command disabled.
      return CanHotKey() && IsCurrentPublication && (CurrentPublication.State == enPublicationState.Ordered || CurrentPublication.State == enPublicationState.Uploaded);
    }

    public Boolean CanDeleteBook()
    {
      // Delete and cancel split on the Ordering state. With a publication selected and the browser
      // visible, a publication in Ordering can only be cancelled, and one in any other state can
      // only be deleted.
      return CanHotKey() && IsCurrentPublication && MainX.AlbumBrowserVisible && CurrentPublication.State != enPublicationState.Ordering;
    }

    public Boolean CanCancelBook()
    {
      return CanHotKey() && IsCurrentPublication && MainX.AlbumBrowserVisible && CurrentPublication.State == enPublicationState.Ordering;
    }

    public Boolean CanAddPicture()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanPicOpen(wcAlbumPictureList aAlbumPictureList)
    {
      // Opening a file or its folder needs exactly one selected picture. With two selected, the
      // command is disabled rather than opening the first one.
      return CanHotKey() && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count == 1;
    }

    public Boolean CanPicFindMissing(wcAlbumPictureList aAlbumPictureList)
    {
      // Needs exactly one selected item, and that item's State must be Missing. The item is cast
      // directly to AlbumPicture, so the list must only contain that type.
      if (CanHotKey() && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count == 1 &&
          aAlbumPictureList.livPictures.SelectedItems.Count > 0 && ((AlbumPicture)aAlbumPictureList.livPictures.SelectedItems[0]).State == enOfflineImageState.Missing)
        return true;
      return false;
    }

    public Boolean CanPicCheckPlacement(wcAlbumPictureList aAlbumPictureList)
    {
      if (CanHotKey() && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count == 1)
      {
        AlbumPicture picture = (AlbumPicture)aAlbumPictureList.livPictures.SelectedItems[0];
        // Checking placement needs a picture that is both placed in the book and in the OK state.
        // A missing or unplaced picture gives false.
        if (picture.IsPlaced && picture.State == enOfflineImageState.OK)
          return true;
      }
      return false;
    }

    public Boolean CanRotateCW(wcAlbumPictureList aAlbumPictureList)
    {
      // Any number of selected pictures is accepted. ReadOnly is not checked here; RotateImages
      // later refuses the whole batch if any picture is placed.
      return CanHotKey() && IsCurrentPublication && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count > 0;
    }

    public Boolean CanRotateCCW(wcAlbumPictureList aAlbumPictureList)
    {
      // Counter-clockwise rotation has exactly the clockwise rule.
      return CanRotateCW(aAlbumPictureList);
    }

    public Boolean CanDeletePictures(wcAlbumPictureList aAlbumPictureList)
    {
      // Deletion is gated only on a publication and a non-empty selection. DeleteImages later
      // refuses the batch when any picture is placed.
      return CanHotKey() && IsCurrentPublication && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count > 0;
    }

    public Boolean CanPastePictures()
    {
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly;
    }

    public Boolean CanCopyPictures(wcAlbumPictureList aAlbumPictureList)
    {
      return CanHotKey() && IsCurrentPublication && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count > 0;
    }

    public Boolean CanDuplicatePicture(wcAlbumPictureList aAlbumPictureList)
    {
      // Unlike copy, duplication adds pictures to the publication, so it also requires the
      // publication not to be ReadOnly. DuplicateImages checks ReadOnly again.
      return CanHotKey() && IsCurrentPublication && !CurrentPublication.ReadOnly && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count > 0;
    }

    public Boolean CanShowInBook(wcAlbumPictureList aAlbumPictureList)
    {
      if (CanHotKey() && MainX.AlbumBrowserVisible && IsCurrentPublication && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count == 1)
      {
        // Uses as rather than a cast, so a selected item of another type gives false instead of
        // throwing.
        AlbumPicture pic = aAlbumPictureList.livPictures.SelectedItems[0] as AlbumPicture;
        return pic != null && pic.IsPlaced;
      }
      return false;
    }

    public Boolean CanShowProperties(wcAlbumPictureList aAlbumPictureList)
    {
      // Properties need only a selection, not a current publication, because they show the file's
      // information.
      return CanHotKey() && aAlbumPictureList != null && aAlbumPictureList.livPictures.SelectedItems.Count > 0;
    }

    public Boolean CanZoomChange()
    {
      return CanHotKey() && ActivePublicationEditor;
    }

    public Boolean CanLeftTemplate()
    {
      // Each template change combines the read-only rule with the editor's own answer for that
      // side. CanRightTemplate and CanDoubleTemplate follow the same pattern.
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.CanChangeLeftTemplate();
    }

    public Boolean CanRightTemplate()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.CanChangeRightTemplate();
    }

    public Boolean CanDoubleTemplate()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.CanChangeDoubleTemplate();
    }

    public Boolean CanInsertObject()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly;
    }

    public Boolean CanLockBackground()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly;
    }

    public Boolean CanCutPageItems()
    {
      // All five page-item checks (cut, copy, paste, delete, select all) require an active,
      // non-read-only publication. Only after that do they ask the spread editor, so even copy and
      // select-all are disabled on read-only publications.
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.wcoSpreadEditor.CanCut();
    }

    public Boolean CanCopyPageItems()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.wcoSpreadEditor.CanCopy();
    }

    public Boolean CanPastePageItems()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.wcoSpreadEditor.CanPaste();
    }

    public Boolean CanDeletePageItems()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.wcoSpreadEditor.CanDelete();
    }

    public Boolean CanSelectAllPageItems()
    {
      return CanHotKey() && ActivePublicationEditor && !CurrentPublication.ReadOnly && PublicationEditor.wcoSpreadEditor.CanSelectAll();
    }

    //==============================================================================================================

    //Menu Hit Action Real Methods
    //==============================================================================================================

    //==============================================================================================================

    //--------------------------------------------------------------------------------------------------------------

    public void NewPublicationWizard()
    {
      // Lets the editor deal with its pending changes before the wizard runs and the current
      // publication changes.
      PublicationEditor.CheckChanges();

      NewPublicationInfo info = frmNewPublication.NewPublicationWizard();
      // Cancelling the wizard, or a result without a publication or theme ID, returns before
      // anything is written.
      if (info == null || info.Publication == null || info.Publication.TheID == null)
        return;

      //create publication
      Product product = info.Publication.Product;
      if (product == null)
        return;
      // The theme is looked up from the product and the theme ID chosen in the wizard. If there is
      // no product or theme, the method returns before the database insert.
      ProductTheme theme = ProductTheme.ReadTheme(product.ID, info.Publication.TheID.Value); //should be OK
      if (theme == null)
        return;

      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // Inserts the database row using the product's cheapest variant and the theme's inner
        // design, cover design and resolution. ReRead then loads the stored values back into the
        // object before it joins the global list.
        DataPublication.GPublication.InsertPublication(info.Publication.ID, info.Publication.Name, info.Publication.PublicationType,
                                                       product.ID, product.GetCheapestVariantID(), theme.ID, theme.DesignID, theme.CoverDesignID, theme.Resolution,
                                                       ApplicationConfig.Read_Local_lngID());
        info.Publication.ReRead();
        PublicationList.GPublicationList.Add(info.Publication);

        //process new images
        if (info.PictureFiles.Count > 0)
        {
          // Estimates the copy sizes and the free cache space, and asks the user before copying.
          // If the user declines, the publication still exists, just without the picked images.
          String[] lFiles = (String[])info.PictureFiles.ToArray(typeof(String));
          int lToSelectCount;
          long lNewFilesSize;
          OfflineImageCopied lCopySizes = BusLa.ImageProcessing.GetNewFilesSize(lFiles, out lToSelectCount, out lNewFilesSize);
          UInt64 lCacheAvailableSpace = BusLa.ImageProcessing.GetCacheFreeSpace();
          if (CallaViaUtilities.AskFileCopy(lCopySizes, lNewFilesSize, lToSelectCount, lCacheAvailableSpace))
            BusLa.ImageProcessing.ProcessNewInsertedImages(lFiles, info.Publication.ID);
        }
        // ShowInsertedImages reads CurrentPublication, so it relies on FocusPublication having
        // selected the new publication first.
        MainX.ShowAlbumBrowser();
        AlbumBrowser.FocusPublication(info.Publication);
        ShowInsertedImages(CurrentPublication);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
      // Runs only when nothing above threw. The cursor is already reset by the finally block.
      MainX.ShowPublicationEditor();
    }

    //----------------------------------------------------------------------------------

    public void ChangeLeftTemplate_Click()
    {
      // Menu clicks check the predicate again, because a hotkey can fire while the command is
      // disabled.
      if (!CanLeftTemplate())
        return;

      PublicationEditor.ChangeLeftTemplate();
    }

    //----------------------------------------------------------------------------------

    public void ChangeRightTemplate_Click()
    {
      if (!CanRightTemplate())
        return;

      PublicationEditor.ChangeRightTemplate();
    }

    //---------------------------------------------------------------------------------

    public void CheckSetPublicationVariant(BusLa.DataProductVariant aVariant)
    {
      // When the command is refused, a reason is shown only if the publication exists and is
      // read-only. The Ordering flag picks which explanation appears. A refusal for any other
      // reason (no publication, hotkeys blocked) is silent.
      if (!CanSetVariant())
      {
        if (IsCurrentPublication && CurrentPublication.ReadOnly)
          CallaViaUtilities.ShowReadOnlyReason(CurrentPublication.State == enPublicationState.Ordering);
        return;
      }

      SetPublicationVariant(aVariant);
    }

    /// <summary>
    /// Does not check ReadOnly itself. Callers go through CheckSetPublicationVariant, or must check
    /// first.
    /// </summary>
    public void SetPublicationVariant(BusLa.DataProductVariant aVariant)
    {
      if (aVariant == null)
        return;

      Publication lPublication = CurrentPublication;
      if (lPublication == null)
        return;

      // The order matters. The editor is created if needed, its pending changes are handled, and
      // only then is the current publication bound, so the variant change works on up-to-date
      // editor state.
      MainX.InitPublicationEditor();
      PublicationEditor.CheckChanges();
      PublicationEditor.Publication = lPublication;

      int lDegID = DataPublication.GPublication.DegIDInner;
      // The inner layout is looked up for the inner design, the publication's product and the new
      // variant. A null result means the variant has no layout, and the method stops with a
      // warning.
      int? lPolID = DataPublication.GetInnerLayoutID(lDegID, lPublication.ProID.Value, aVariant.PvaID);
      if (!lPolID.HasValue)
      {
        WPFMessageBox.Show(Program.MainForm, Resources.frmMain_MissingInnerLayout, Rsrc.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }
      // The confirmation shows the variant's page count. For example, a variant with 40 pages
      // inserts 40 into the message.
      if (WPFMessageBox.Show(Program.MainForm, String.Format(Resources.frmMain_SetVariant, aVariant.PvaPageCount), Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      Boolean lChangeCount = false;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // Returns true when the publication's page count changed. Only then is the editor shown
        // and the notice offered.
        lChangeCount = PublicationEditor.SetPublicationVariant(aVariant, lPolID.Value);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
      if (lChangeCount)
      {
        MainX.ShowPublicationEditor();
        // The notice has a don't-show-again checkbox. Ticking it sets the config flag and saves
        // the configuration, so the message is skipped from then on.
        if (!ApplicationConfig.DontShowPublicationChangePageCount)
        {
          Boolean lCheckBoxChecked = false;
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_PublicationChangePageCount, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information, WPFMessageBoxDefaultButton.Button1, true, ref lCheckBoxChecked);
          if (lCheckBoxChecked)
          {
            ApplicationConfig.DontShowPublicationChangePageCount = true;
            ApplicationConfig.UpdateConfiguration();
          }
        }
      }
    }

    //--------------------------------------------------------------------------------------------------------------

    public void DoOrderWizard()
    {
      PublicationEditor.CheckChanges();
      // The info panel is refreshed afterwards so it shows whatever the order wizard changed on
      // the publication.
      frmOrder.OrderWizard(CurrentPublication);

      ActualizeInfoPanel();
    }

    public void DoWebOrderWizard()
    {
      PublicationEditor.CheckChanges();
      frmWebOrder.WebOrderWizard();
    }

    //--------------------------------------------------------------------------------------------------------------

    public void DoRenamePublication()
    {
      // Passes CurrentPublication without a null check, so callers gate this with CanRenameBook.
      RenamePublicationWizard(CurrentPublication);
    }

    public void RenamePublicationWizard(Publication aPublication)
    {
      // The edit brackets the dialog. OK commits the name and ends the edit, any other result
      // cancels it, and an exception cancels before rethrowing.
      aPublication.BeginEdit();
      try
      {
        if (frmCommonWizard.ShowDialog(typeof(frmPublicationRename), new List<Type> { typeof(ucPublicationNameEditor) }, aPublication) == DialogResult.OK)
        {
          aPublication.UpdatePublicationName();
          aPublication.EndEdit();
        }
        else
          aPublication.CancelEdit();
      }
      catch
      {
        aPublication.CancelEdit();
        // A bare throw rethrows the same exception with its original stack trace.
        throw;
      }
    }

    //--------------------------------------------------------------------------------------------------------------
    public void DoCancelBook()
    {
      PublicationEditor.CheckChanges();

      // Confirmation comes first; the upload check only runs after the user agrees.
      if (WPFMessageBox.Show(Program.MainForm, Resources.frmMain_ConfirmCancel, Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      // Cancelling is refused while the upload worker runs in the background. The user only gets
      // an information message.
      if (Program.UploadWorker.Backgrounded)
      {
        WPFMessageBox.Show(Program.MainForm, Resources.frmMain_CannotCancel_Upload, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information);
        return;
      }

      // Captured on the calling UI thread, so the worker can post the publication state refresh
      // back to it.
      SynchronizationContext lSyncContext = SynchronizationContext.Current;
      WebServiceDBDelegateWorker lWorker =
        new WebServiceDBDelegateWorker(
          (WebServiceDBDelegateWorker aWorker, Remote.PhoboWebService.PhoboWebServiceSoapClient aWebService) =>
          {
            // CurrentPublication is read when the worker runs the delegate, not when the delegate
            // is built.
            aWebService.ValidatePublication(CurrentPublication.ID, -1, -1);

            CallaViaUtilities.SelectPublicationsStates(lSyncContext, aWebService);

            return true;
          }
        );

      // The using block disposes the worker on every path. The success message appears only when
      // ShowProgress returns true.
      using (lWorker)
      {
        if (frmProgress.ShowProgress(Resources.frmMain_CancelProgress, lWorker))
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_BookCancelSuccess, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }
    //--------------------------------------------------------------------------------------------------------------
    public void DoReOpenPublication()
    {
      if (WPFMessageBox.Show(Program.MainForm, Resources.frmMain_ConfirmReOpen, Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      // The new ID is obtained before the transaction, so all three statements and the later
      // in-memory ChangeID use the same value.
      int lNewID = CurrentPublication.GetNewID(false);

      //move publication, change ID
      DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate
        {
          // The ID is moved first, because the two state queries that follow address the
          // publication by lNewID.
          DatabaseAccess.UpdatePublicationID(CurrentPublication.ID, lNewID);

          //change PublicationState
          DatabaseAccess.DBClient.AssignQueryCommandText("ReOpen Publication");
          DatabaseAccess.DBClient.Query.Parameters.Add("pubID", lNewID);
          DatabaseAccess.DBClient.Query.Execute();

          //change OfflineImage.State
          DatabaseAccess.DBClient.AssignQueryCommandText("ReOpen Publication.OfflineImages");
          DatabaseAccess.DBClient.Query.Parameters.Add("pubID", lNewID);
          DatabaseAccess.DBClient.Query.Execute();
        }
      );

      // The in-memory object changes its ID only after the database rows have moved, so ReRead
      // loads the row stored under the new ID.
      CurrentPublication.ChangeID(lNewID);
      CurrentPublication.ReRead();
      AlbumBrowser.FocusPublication(CurrentPublication);

      // The editor is reloaded only when its data belongs to this publication. By now the
      // comparison uses the new ID.
      ActualizeInfoPanel();

      //check DataPublication
      if (DataPublication.GPublication.PublicationID == CurrentPublication.ID)
        PublicationEditor.GlobalReReadPublication();
    }
    //--------------------------------------------------------------------------------------------------------------
    public void DoDeleteBook()
    {
      if (WPFMessageBox.Show(Program.MainForm, Resources.frmMain_ConfirmDelete, Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      // Deletion is a soft delete: pubHidden is set to 1 and the row stays in the database.
      DatabaseAccess.DBClient.AssignQueryCommandText("Set Publication.pubHidden");
      DatabaseAccess.DBClient.Query.Parameters.Add("pubHidden", 1);
      DatabaseAccess.DBClient.Query.Parameters.Add("pubID", CurrentPublication.ID);
      // The removal from the list comes last. The lines before it read CurrentPublication, which
      // may point to another publication once this one leaves the list.
      DatabaseAccess.DBClient.Query.Execute();

      //check undo buffer
      CheckResetUndoBuffer(CurrentPublication.ID);

      //odeberu Publikaci ze seznamu Publikaci
      PublicationList.GPublicationList.Remove(CurrentPublication);
    }
    //==============================================================================================================

    //Picture menu
    //==============================================================================================================
    public void PicFindMissing_Click()
    {
      // Checks again because a hotkey can reach this while disabled. The inner Count test guards
      // the SelectedItems[0] access.
      if (!CanPicFindMissing(CurrentAlbumPictureList))
        return;

      if (CurrentAlbumPictureList.livPictures.SelectedItems.Count > 0)
        FindMissingPicture((AlbumPicture)CurrentAlbumPictureList.livPictures.SelectedItems[0]);
    }

    public void FindMissingPicture(AlbumPicture aPicture)
    {
      // Pictures that are not in the Missing state are ignored. A null argument returns as well.
      if (aPicture == null || aPicture.State != enOfflineImageState.Missing)
        return;

      //ask for user decision
      if (System.IO.File.Exists(aPicture.FileName))
      {
        // The file exists at its recorded path. Yes goes on to the file dialog, No queues the
        // publication for a re-check so its state can be evaluated again, and Cancel stops.
        MessageBoxResult lResult = WPFMessageBox.Show(Program.MainForm, String.Format(Resources.frmMain_FindMissing_FindSelf, aPicture.FileName), Rsrc.rsMessageBoxWarning, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
        switch (lResult)
        {
          case MessageBoxResult.Cancel:
            return;
          case MessageBoxResult.No:
            BusLa.ImageProcessing.AddPublicationToCheck(CurrentPublication.ID);
            return;
        }
      }

      //ShowOpenFileDialog
      using (OpenFileDialog lDialog = new OpenFileDialog())
      {
        lDialog.Filter = Resources.frmMain_FindMissing_DialogFilter;
        lDialog.DefaultExt = "jpg";
        lDialog.Title = Resources.frmMain_FindMissing_DialogTitle;
        // The dialog starts at the old path, so the user sees the name that went missing.
        lDialog.FileName = aPicture.FileName;
        try
        {
          // If the dialog itself throws, the error is logged and shown, and nothing is written to
          // the database.
          if (lDialog.ShowDialog(Program.MainForm) != DialogResult.OK)
            return;
        }
        catch (Exception ex)
        {
          ApplicationLog.Log(ex.Message);
          WPFMessageBox.Show(Program.MainForm, String.Format(Resources.frmMain_CannotOpenFile, ex.Message), Rsrc.rsMessageBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }
        //change OfflineImageFileName
        DBClient.ThreadDBClient.AssignQueryCommandText("UpdateOfflineImageFilename");
        // Stores the chosen path for this picture ID. The publication is then queued for a check
        // so the image state reflects the new file.
        DBClient.ThreadDBClient.Query.Parameters.Add("picID", aPicture.PicID);
        DBClient.ThreadDBClient.Query.Parameters.Add("oimFileName", lDialog.FileName);
        DBClient.ThreadDBClient.Query.Execute();
        BusLa.ImageProcessing.AddPublicationToCheck(CurrentPublication.ID);
      }
    }

    public void FindMissing2_Click()
    {
      if (!CanPicFindMissing(CurrentAlbumPictureList))
        return;

      // Both conditions must hold: one missing picture is selected, and the publication has any
      // missing picture. The wizard then runs over the list's own publication.
      if (CanFindMissing())
        frmFindMissingFiles.FindMissingFilesWizard(CurrentAlbumPictureList.Publication.ID);
    }

    //-------------------------------------------

    public void OpenPicture_Click()
    {
      if (!CanPicOpen(CurrentAlbumPictureList))
        return;

      // Opens the single selected file in the default program; CanPicOpen has already limited the
      // selection to one item.
      if (CurrentAlbumPictureList.livPictures.SelectedItems.Count > 0)
        WinFormsUtils.OpenInDefaultProg(((AlbumPicture)CurrentAlbumPictureList.livPictures.SelectedItems[0]).FileName);
    }

    public void OpenPictureFolder_Click()
    {
      if (!CanPicOpen(CurrentAlbumPictureList))
        return;

      // Opens the folder that contains the selected picture's file.
      if (CurrentAlbumPictureList.livPictures.SelectedItems.Count > 0)
        WinFormsUtils.OpenPath(Path.GetDirectoryName(((AlbumPicture)CurrentAlbumPictureList.livPictures.SelectedItems[0]).FileName));
    }

    //-----------------------------------

    public void RotateCW_Click()
    {
      // Passes the selected pictures collected from the list. The false argument means clockwise,
      // and RotateCCW_Click passes true.
      if (CanRotateCW(CurrentAlbumPictureList))
        RotateImages(CurrentAlbumPictureList.Publication, CallaViaUtilities.GetSelectedPictures(CurrentAlbumPictureList), false);
    }

    public void RotateCCW_Click()
    {
      if (CanRotateCCW(CurrentAlbumPictureList))
        RotateImages(CurrentAlbumPictureList.Publication, CallaViaUtilities.GetSelectedPictures(CurrentAlbumPictureList), true);
    }

    //-----------------------------------

    public void PicDuplicate_Click()
    {
      // Duplicates every selected picture into the list's publication.
      if (CanDuplicatePicture(CurrentAlbumPictureList))
        DuplicateImages(CurrentAlbumPictureList.Publication, CallaViaUtilities.GetSelectedPictures(CurrentAlbumPictureList));
    }

    //-----------------------------------

    public void PicShowInBook_Click()
    {
      if (!CanShowInBook(CurrentAlbumPictureList))
        return;

      // Goes to the spread where the single selected picture is placed.
      if (CurrentAlbumPictureList.livPictures.SelectedItems.Count > 0)
        ShowInBook((AlbumPicture)CurrentAlbumPictureList.livPictures.SelectedItems[0]);
    }

    //-------------------------------------------

    public void PicProperties_Click()
    {
      if (!CanShowProperties(CurrentAlbumPictureList))
        return;

      if (CurrentAlbumPictureList.livPictures.SelectedItems.Count > 0)
      {
        AlbumPicture lPicture = (AlbumPicture)CurrentAlbumPictureList.livPictures.SelectedItems[0];
        // Shows file information only if the file exists on disk. Otherwise a file-not-found
        // warning names the path.
        if (File.Exists(lPicture.FileName))
        {
          FileUtils.ShowFileInfo(lPicture.FileName);
          return;
        }

        WPFMessageBox.Show(Program.MainForm, String.Format(Rsrc.rsFileNotFound, lPicture.FileName), Rsrc.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    //==============================================================================================================

    public void RotateImages(Publication aPublication, Collection<AlbumPicture> aImages, Boolean aCCW)
    {
      // A null publication or an empty collection returns quietly. A null collection throws.
      if (aPublication == null || aImages.Count == 0)
        return;

      // All or nothing: if any picture in the batch is placed in the book, a warning is shown and
      // no picture is rotated.
      foreach (AlbumPicture pic in aImages)
        if (pic.IsPlaced)
        {
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_RotateImages_ErrPlaced, Rsrc.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return;
        }

      // All rotations run inside one ExecuteInTransaction call. CommitChanges afterwards refreshes
      // the publication's picture collection.
      DatabaseAccess.DBClient.Query.ExecuteInTransaction(
        delegate
        {
          foreach (AlbumPicture pic in aImages)
            pic.Rotate(aCCW);
        }
      );

      //refresh images
      aPublication.AlbumPictures.CommitChanges();
    }

    //----------------------------------------------------------------------------------------

    public void PasteImages(Publication aPublication, Object aData)
    {
      //ziskam Data
      PhoboClipboardImages lClipboardData = aData as PhoboClipboardImages;
      // Payloads are rejected if they were copied from another database or carry a version other
      // than 4205. The IDs would not mean the same pictures there.
      if (lClipboardData.DatabaseGUID != DatabaseAccess.DBClient.Connection.DatabaseGUID)
        return;
      if (lClipboardData.PhoboVersion != 4205)
        return;
      // Each ID in the payload is duplicated into the target publication, so pasting twice adds
      // two copies of each picture.
      foreach (int lOimID in lClipboardData.OimIDs)
        aPublication.AlbumPictures.Add(AlbumPicture.DuplicateImageFrom(lOimID, aPublication.ID));
    }

    public Object CopyImages(Publication aPublication, Collection<AlbumPicture> aImages)
    {
      if (aPublication == null || aImages.Count == 0)
        return null;

      // The payload records the version number, the database GUID, the source publication and the
      // picture IDs. PasteImages checks the first two before using the IDs.
      PhoboClipboardImages lClipboardData = new PhoboClipboardImages();
      lClipboardData.PhoboVersion = 4205;
      lClipboardData.DatabaseGUID = DatabaseAccess.DBClient.Connection.DatabaseGUID;
      lClipboardData.PublicationID = aPublication.ID;
      lClipboardData.OimIDs = new List<int>();
      foreach (AlbumPicture pic in aImages)
        lClipboardData.OimIDs.Add(pic.ID);

      return lClipboardData;
    }

    public void DeleteImages(Publication aPublication, Collection<AlbumPicture> aImages)
    {
      if (aPublication == null || aImages.Count == 0)
        return;

      // Same all-or-nothing rule as rotation: one placed picture aborts the whole deletion with a
      // warning.
      foreach (AlbumPicture pic in aImages)
        if (pic.IsPlaced)
        {
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_DeleteImages_ErrPlaced, Rsrc.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return;
        }

      foreach (AlbumPicture pic in aImages)
        aPublication.AlbumPictures.DeleteImage(pic);

      // Refreshes the thumbnail progress display with the image-processing queue's remaining
      // count. A count of zero hides it.
      ShowImageProcessingProgress(BusLa.ImageProcessing.RemainingCount());
    }

    public void DuplicateImages(Publication aPublication, Collection<AlbumPicture> aImages)
    {
      // ReadOnly is checked here as well as in CanDuplicatePicture, so direct callers cannot add
      // pictures to a read-only publication.
      if (aPublication == null || aPublication.ReadOnly || aImages.Count == 0)
        return;

      foreach (AlbumPicture lPicture in aImages)
        aPublication.AlbumPictures.Add(AlbumPicture.DuplicateImage(lPicture.ID));
    }

    public void ShowInBook(AlbumPicture aPicture)
    {
      // An unplaced picture has no spread to show, so the call does nothing. The editor is
      // switched in only when hidden, then it navigates to the picture.
      if (!aPicture.IsPlaced)
        return;

      if (!MainX.PublicationEditorVisible)
        ShowPublicationEditor();
      PublicationEditor.ShowPicture(aPicture);
    }

    //==============================================================================================================

    //Edit publication
    //==============================================================================================================
    public void DoUndo()
    {
      // The editor actions do not check their predicates again here. Callers gate them with
      // CanUndo, CanFirstPage and the other predicates.
      PublicationEditor.Undo();
    }

    public void DoRedo()
    {
      PublicationEditor.Redo();
    }

    public void FirstPage()
    {
      PublicationEditor.FirstPage();
    }

    public void PrevPage()
    {
      PublicationEditor.PrevPage();
    }

    public void NextPage()
    {
      PublicationEditor.NextPage();
    }

    public void LastPage()
    {
      PublicationEditor.LastPage();
    }

    //==============================================================================================================
    public void ToggleLockBackground()
    {
      // Flips the editor's background lock. CanLockBackground and CanUnlockBackground gate the two
      // menu states.
      PublicationEditor.ToggleLockBackground();
    }
    //==============================================================================================================

    public void AutoFlow()
    {
      PublicationEditor.CheckChanges();
      // Pending editor changes are handled before the confirmation. A No leaves the publication
      // untouched.
      if (WPFMessageBox.Show(Program.MainForm, Resources.frmMain_AutoFlow_Confirm, Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      BindableListCollectionView lCollection;
      // With the editor visible, only unplaced pictures are flowed. From the browser, all pictures
      // are flowed. For example, 30 pictures with 10 already placed give 20 pictures from the
      // editor and 30 from the browser.
      if (MainX.PublicationEditorVisible)
        lCollection = CurrentPublication.AlbumPictures.UnplacedPictures;
      else
        lCollection = CurrentPublication.AlbumPictures.AllPictures;

      // The editor is initialised and bound to the current publication before PlaceAll, so the
      // placement applies to that publication even when it was opened from the browser.
      MainX.InitPublicationEditor();
      PublicationEditor.Publication = CurrentPublication;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        PublicationEditor.PlaceAll(lCollection);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
      MainX.ShowPublicationEditor();
    }

    public void UnplaceAll()
    {
      PublicationEditor.CheckChanges();
      // Same sequence as AutoFlow: handle pending changes, confirm, bind the publication, run
      // under a wait cursor, then show the editor.
      if (WPFMessageBox.Show(Program.MainForm, Resources.frmMain_UnplaceAll_Confirm, Rsrc.rsMessageBoxConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        return;

      MainX.InitPublicationEditor();
      PublicationEditor.Publication = CurrentPublication;
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        PublicationEditor.UnplaceAll();
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
      MainX.ShowPublicationEditor();
    }
    //----------------------------------------------------------------------------------

    public void CheckChangeDesign()
    {
      // Shows the read-only reason only when a publication exists and is read-only. Other refusals
      // are silent.
      if (!CanChangeDesign())
      {
        if (IsCurrentPublication && CurrentPublication.ReadOnly)
          CallaViaUtilities.ShowReadOnlyReason(CurrentPublication.State == enPublicationState.Ordering);
        return;
      }

      DoChangeDesign();
    }

    public void DoChangeDesign()
    {
      // Initialise, handle pending changes, then bind. TransformPublication relies on the editor
      // holding the current publication.
      MainX.InitPublicationEditor();
      PublicationEditor.CheckChanges();
      PublicationEditor.Publication = CurrentPublication;

      Boolean lHasChanged = false;
      // The wizard returns true when the user accepted a new design. Only then is the publication
      // transformed. A cancelled wizard leaves lHasChanged false and shows nothing.
      if (frmPublicationDesign.ChangeDesignWizard(CurrentPublication))
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          lHasChanged = PublicationEditor.TransformPublication();
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
      }

      if (lHasChanged)
      {
        MainX.ShowPublicationEditor();
        // The notice is suppressed for good once its don't-show-again box is ticked, because the
        // flag is saved to the configuration.
        if (!ApplicationConfig.DontShowPublicationChangeDesign)
        {
          Boolean lCheckBoxChecked = false;
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_PublicationChangeDesign, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information, WPFMessageBoxDefaultButton.Button1, true, ref lCheckBoxChecked);
          if (lCheckBoxChecked)
          {
            ApplicationConfig.DontShowPublicationChangeDesign = true;
            ApplicationConfig.UpdateConfiguration();
          }
        }
      }
    }

    //--------------------------------------------------------------------

    public void CheckChangeFormat()
    {
      // Uses CanChangeDesign, which evaluates the same conditions as CanChangeFormat.
      if (!CanChangeDesign())
      {
        if (IsCurrentPublication && CurrentPublication.ReadOnly)
          CallaViaUtilities.ShowReadOnlyReason(CurrentPublication.State == enPublicationState.Ordering);
        return;
      }

      ChangeFormat();
    }

    public void ChangeFormat()
    {
      MainX.InitPublicationEditor();
      PublicationEditor.CheckChanges();
      PublicationEditor.Publication = CurrentPublication;

      Boolean lHasChanged = false;
      // Format changes follow the design sequence: wizard, wait-cursor transform, then the editor
      // and an optional notice with its own config flag.
      if (frmPublicationFormat.ChangeFormatWizard(CurrentPublication))
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          lHasChanged = PublicationEditor.TransformPublication();
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
      }

      if (lHasChanged)
      {
        MainX.ShowPublicationEditor();
        if (!ApplicationConfig.DontShowPublicationChangeFormat)
        {
          Boolean lCheckBoxChecked = false;
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_PublicationChangeFormat, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information, WPFMessageBoxDefaultButton.Button1, true, ref lCheckBoxChecked);
          if (lCheckBoxChecked)
          {
            ApplicationConfig.DontShowPublicationChangeFormat = true;
            ApplicationConfig.UpdateConfiguration();
          }
        }
      }
    }

    public void CheckChangeProduct()
    {
      // Same guard-and-explain pattern as CheckChangeDesign, here for product changes.
      if (!CanChangeProduct())
      {
        if (IsCurrentPublication && CurrentPublication.ReadOnly)
          CallaViaUtilities.ShowReadOnlyReason(CurrentPublication.State == enPublicationState.Ordering);
        return;
      }

      DoChangeProduct();
    }

    public void DoChangeProduct()
    {
      MainX.InitPublicationEditor();
      PublicationEditor.CheckChanges();
      PublicationEditor.Publication = CurrentPublication;

      Boolean lHasChanged = false;
      // The product wizard works like the design and format wizards, and TransformPublication
      // applies the result.
      if (frmPublicationProduct.ChangeProductWizard(CurrentPublication))
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          lHasChanged = PublicationEditor.TransformPublication();
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
      }

      if (lHasChanged)
      {
        MainX.ShowPublicationEditor();
        if (!ApplicationConfig.DontShowPublicationChangeProduct)
        {
          Boolean lCheckBoxChecked = false;
          WPFMessageBox.Show(Program.MainForm, Resources.frmMain_PublicationChangeProduct, Rsrc.rsMessageBoxInformation, MessageBoxButton.OK, MessageBoxImage.Information, WPFMessageBoxDefaultButton.Button1, true, ref lCheckBoxChecked);
          if (lCheckBoxChecked)
          {
            ApplicationConfig.DontShowPublicationChangeProduct = true;
            ApplicationConfig.UpdateConfiguration();
          }
        }
      }
    }
    
    //----------------------------------------------------------------------------------

    public void CheckResetUndoBuffer(int aPubID)
    {
      //check publication editor
      if (PublicationEditor.UndoBuffer.PubID == aPubID)
        PublicationEditor.UndoBuffer.Reset();
    }

    //----------------------------------------------------------------------------------

    public void CreatePublished()
    {
      // Rechecks CanPublish, because the menu command can arrive while it is disabled.
      if (!CanPublish())
        return;

      // Publishes directly when the user has opted out of the intro dialog, or when the
      // publication is already published (it has an AuthorGuid). Otherwise only the wfmPochlubse
      // dialog is shown.
      if (ApplicationConfig.DontShowPublishWizard || !String.IsNullOrEmpty(CurrentPublication.AuthorGuid))
      {
        DoPublishBook();
      }
      else
      {
        wfmPochlubse lForm = new wfmPochlubse();
        lForm.WindowOwner = Program.MainForm;
        Boolean? lResult = lForm.ShowDialog();
        // A null or false dialog result leaves the configuration untouched. The checkbox is
        // persisted only when the dialog is accepted.
        if ((lResult.HasValue) && lResult.Value)
        {
          Boolean? lChecked = lForm.chkDontShowAgain.IsChecked;
          if ((lChecked.HasValue) && lChecked.Value)
          {
            ApplicationConfig.DontShowPublishWizard = true;
            ApplicationConfig.UpdateConfiguration();
          }
        }
      }
    }

    public void DoShowPublished()
    {
      // AuthorGuid is formatted into the configured address template, which CanShowPublished
      // requires to be non-empty.
      String lAddress = String.Format(ApplicationConfig.Central_PublishedBooksUrl, CurrentPublication.AuthorGuid);
      WinFormsUtils.OpenUrl(lAddress);
    }

    public void DoDeletePublishedBook()
    {
      // The publication and the info panel are refreshed only when the delete reports success.
      if (CallaViaUtilities.DeletePublishedBook(CurrentPublication.ID))
      {
        CurrentPublication.ReRead();
        AlbumBrowser.CheckActualizeInfoPanel();
      }
    }

    public void DoPublishBook()
    {
      //refresh and exit editor
      MainX.InitPublicationEditor();
      // Binds the editor to the current publication before publishing, as the remark above notes.
      // Afterwards ReRead picks up the state the publish step wrote.
      PublicationEditor.Publication = CurrentPublication;

      CallaViaUtilities.PublishBook();

      CurrentPublication.ReRead();
      AlbumBrowser.CheckActualizeInfoPanel();
    }

    //--------------------------------------------------------------------------------------------------------------

    public void InsertImages()
    {
      if (!CanAddPicture())
        return;

      // The publication is captured before the dialog, so the files go to the publication that was
      // current when the command started.
      Publication lPublication = CurrentPublication;
      DialogResult lResult = DialogResult.None;
      using (OpenFileDialog lDialog = new OpenFileDialog())
      {
        lDialog.Title = Resources.frmMain_InsertImages_Title;
        lDialog.Filter = Resources.frmMain_InsertImages_Filter;
        lDialog.DefaultExt = "jpg";
        // Several files can be picked at once. They are all handed to the private InsertImages
        // together.
        lDialog.Multiselect = true;
        try
        {
          lResult = lDialog.ShowDialog(Program.MainForm);
        }
        catch (Exception ex)
        {
          // A failure to show the dialog is logged and reported. Nothing is inserted.
          ApplicationLog.Log(ex.Message);
          WPFMessageBox.Show(Program.MainForm, String.Format(Resources.ucSelectPictures_CannotInsertFiles, ex.Message), Rsrc.rsMessageBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }
        if (lResult == DialogResult.OK)
          InsertImages(lPublication, lDialog.FileNames);
      }
    }

    public void InsertImagesFolder()
    {
      if (!CanAddPicture())
        return;

      Publication lPublication = CurrentPublication;
      DialogResult lResult = DialogResult.None;
      using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
      {
        lDialog.Description = Resources.frmMain_InsertImagesFolder_Description;
        lDialog.ShowNewFolderButton = false;
        try
        {
          lResult = lDialog.ShowDialog(Program.MainForm); 
        }
        catch (Exception ex)
        {
          ApplicationLog.Log(ex.Message);
          WPFMessageBox.Show(Program.MainForm, String.Format(Resources.ucSelectPictures_CannotOpenDir, ex.Message), Rsrc.rsMessageBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }
        // Only the top level of the chosen folder is searched, for jpg, png, tif, gif and bmp
        // files. Subfolders are ignored.
        if (lResult == DialogResult.OK)
          InsertImages(lPublication, FileUtils.GetMultipleFiles(lDialog.SelectedPath, "*.jpg|*.png|*.tif|*.gif|*.bmp", SearchOption.TopDirectoryOnly));
      }
    }

    /// <summary>
    /// Created once and reused, so what the user entered in the wizard carries over to the next
    /// call. Only PubID is refreshed each time.
    /// </summary>
    RajceInfo fRajceInfo;
    public void InsertImagesRajce()
    {
      if (!CanAddPicture())
        return;

      if (fRajceInfo == null)
        fRajceInfo = new RajceInfo();

      Publication lPublication = CurrentPublication;
      fRajceInfo.PubID = lPublication.ID;

      // The wizard runs through three pages in order (login, album selection, picture selection),
      // sharing fRajceInfo.
      DialogResult lResult = frmCommonWizard.ShowDialog(typeof(frmWebGallery), new List<Type> { typeof(ucRajceLogin), typeof(ucRajceSelectAlbum), typeof(ucRajceSelectPictures) }, fRajceInfo);

      if (lResult == DialogResult.OK)
      {
        //get images from rajce.net
        SynchronizationContext lSyncContext = SynchronizationContext.Current;
        // The false argument and the captured UI context go to the download worker. The worker
        // runs under the progress dialog below.
        RajceDownloadWorker lWorker = new RajceDownloadWorker(fRajceInfo, false, lSyncContext);
        if (frmProgress.ShowProgress(Resources.frmMain_RajceDownload, lWorker, false, typeof(frmProgress)))
        {
          Object lDownloadResult = lWorker.Result;
        }
      }
    }

    private void InsertImages(Publication aPublication, String[] aFiles)
    {
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        int lToSelectCount;
        long lNewFilesSize;
        // Same copy check as in the new-publication wizard. If the user declines, the method
        // returns, and the finally block still resets the cursor.
        OfflineImageCopied lCopySizes = BusLa.ImageProcessing.GetNewFilesSize(aFiles, out lToSelectCount, out lNewFilesSize);
        UInt64 lCacheAvailableSpace = BusLa.ImageProcessing.GetCacheFreeSpace();
        if (!CallaViaUtilities.AskFileCopy(lCopySizes, lNewFilesSize, lToSelectCount, lCacheAvailableSpace))
          return;

        // Processing comes before ReadNewPictures so the collection can pick up the newly inserted
        // rows.
        BusLa.ImageProcessing.ProcessNewInsertedImages(aFiles, aPublication.ID);
        ShowInsertedImages(aPublication);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    public void ShowInsertedImages()
    {
      ShowInsertedImages(CurrentPublication);
    }

    public void ShowInsertedImages(Publication aPublication)
    {
      // Loads only the pictures that are new for this publication into its collection.
      aPublication.AlbumPictures.ReadNewPictures(aPublication.ID);
    }
    //----------------------------------------------------------------------------------

    public void ShowUploadProgress()
    {
      // Does nothing unless the upload runs in the background. Otherwise both views show their
      // progress bars.
      if (!Program.UploadWorker.Backgrounded)
        return;

      AlbumBrowser.SetProgressVisible(true);
      PublicationEditor.SetProgressVisible(true);
    }

    public void UploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Hides both bars and clears the background flag; the publication states are then read
      // again, since an upload may have changed them.
      AlbumBrowser.SetProgressVisible(false);
      PublicationEditor.SetProgressVisible(false);
      Program.UploadWorker.Backgrounded = false;

      ReReadPublicationsState();
    }

    public void UploadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // The same progress event goes to both views, so either one shows the upload state.
      AlbumBrowser.SetProgress(e);
      PublicationEditor.SetProgress(e);
    }

    public void ReReadPublicationsState()
    {
      // After the states are reloaded, the undo buffer is reset if its publication no longer
      // exists or has become read-only. This keeps undo from changing such a publication.
      PublicationList.GPublicationList.ReReadState();

      Publication lPublication = PublicationList.GPublicationList.FindByID(PublicationEditor.UndoBuffer.PubID);
      if (lPublication == null || lPublication.ReadOnly)
        PublicationEditor.UndoBuffer.Reset();
    }

    public void AddImageImageProcessingHandlers()
    {
      // Must be paired with RemoveImageImageProcessingHandlers. Adding twice makes each event run
      // its handler twice.
      BusLa.ImageProcessing.ProcessingStarted += new EventHandler(ImageProcessing_ProcessingStarted);
      BusLa.ImageProcessing.TaskCreationFinished += new EventHandler<ImageProcessingTaskFinishedArgs>(ImageProcessing_TaskCreationFinished);
    }

    public void RemoveImageImageProcessingHandlers()
    {
      BusLa.ImageProcessing.ProcessingStarted -= ImageProcessing_ProcessingStarted;
      // A new delegate for the same method and target compares equal, so this removal works the
      // same way as the method-group form on the line above.
      BusLa.ImageProcessing.TaskCreationFinished -= new EventHandler<ImageProcessingTaskFinishedArgs>(ImageProcessing_TaskCreationFinished);
    }

    void ImageProcessing_ProcessingStarted(object sender, EventArgs e)
    {
      // The count is read on the thread that raised the event. The display update is posted to the
      // album browser's dispatcher at Background priority, so the controls are touched only on
      // their own thread.
      int lCount = BusLa.ImageProcessing.RemainingCount();
      AlbumBrowser.Dispatcher.BeginInvoke(DispatcherPriority.Background,
        new DispatcherOperationCallback(
          delegate
          {
            ShowImageProcessingProgress(lCount);
            return null;
          }
        ), null
      );
    }

    void ImageProcessing_TaskCreationFinished(object sender, ImageProcessingTaskFinishedArgs e)
    {
      int lCount = BusLa.ImageProcessing.RemainingCount();

      // The picture's publication and picture IDs are looked up in the database on the raising
      // thread, before anything is posted to the UI.
      int loimID = e.OimID;
      int? lpubID = null;
      int? lpicID = null;
      DatabaseAccess.DBClient.AssignQueryCommandText("Select pubID,picID from OfflineImage");
      DatabaseAccess.DBClient.Query.Parameters.Add("oimID", loimID);
      DatabaseAccess.DBClient.Query.Execute(
        delegate
        {
          using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
          {
            if (lReader.Read())
            {
              lpubID = Convert.ToInt32(lReader["pubID"]);
              lpicID = Convert.ToInt32(lReader["picID"]);
            }
          }
        }
      );

      // No row for this image ID means nothing can be refreshed.
      if (lpubID == null)
        return;
      AlbumBrowser.Dispatcher.BeginInvoke(DispatcherPriority.Background,
        new DispatcherOperationCallback(
          delegate(object i)
          {
            // Runs on the UI thread. It updates the count, then re-reads the picture only if its
            // publication and picture are still loaded. Any missing step ends the callback early.
            ShowImageProcessingProgress(lCount);
            Publication lPublication= PublicationList.GPublicationList.FindByID(lpubID.Value);
            if (lPublication == null)
              return null;
            AlbumPicture lPicture = lPublication.AlbumPictures.FindByID(loimID);
            if (lPicture == null)
              return null;
            lPicture.ReRead();
            // The editor is told about the picture only when it holds this picture's publication.
            // lpicID was filled from the same row as lpubID, so its Value is set here.
            if (DataPublication.GPublication.PublicationID == lpubID)
              PublicationEditor.PictureChanged(lpicID.Value);
            return null;
          }
        ), null
      );
    }

    private void ShowImageProcessingProgress(int aToProcess)
    {
      // Zero means the queue is empty. Both thumbnail indicators are hidden and no text is built.
      if (aToProcess == 0)
      {
        AlbumBrowser.SetThumbProgressVisible(false);
        PublicationEditor.SetThumbProgressVisible(false);
        return;
      }

      // The count is formatted into the resource text and padded with two leading spaces and one
      // trailing space. For example, 3 gives the resource text with 3 inserted, and it is shown in
      // both views.
      String lText = "  " + String.Format(Resources.frmMain_ThumbProgress, aToProcess) + " ";
      AlbumBrowser.ShowThumbProgress(lText);
      PublicationEditor.ShowThumbProgress(lText);
    }

    public void ActualizeInfoPanel()
    {
      AlbumBrowser.ActualizeInfoPanel();
    }

    public void SetInfoPanelVisibility(Boolean aVisibility)
    {
      // Saves the panel state under infopanel_visible. The value is read back from the browser, so
      // the saved value is whatever the browser reports after the change.
      AlbumBrowser.SetInfoPanelVisibility(aVisibility);
      ApplicationConfig.SetFormConfig(MainX, "infopanel_visible", IsInfoPanelVisible);
    }

    public Boolean IsInfoPanelVisible
    {
      get
      {
        return AlbumBrowser.IsInfoPanelVisible;
      }
    }

    /// <summary>
    /// Stored in the insert button's Tag, so the plain insert command repeats the last object type
    /// used.
    /// </summary>
    public enum enLastInsertType
    {
      Picture,
      Text,
      Rectangle,
      Line
    }


    /// <summary>
    /// Loaded once per type and shared by all instances. ImageSources held as object, as fMainX.
    /// </summary>
    private static object ICO_InsertLine = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/insertLine.png");
    private static object ICO_InsertRect = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/insertRect.png");
    private static object ICO_InsertImg = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/insertImg.png");
    private static object ICO_InsertTxt = WPFUtils.ResourceToImageWPF("/CallaVia;component/Resources/Toolbar/insertTxt.png");

    /// <summary>
    /// Records the type in the button's Tag and swaps its icon to match. The button's Icon must be
    /// an Image control, or the cast throws.
    /// </summary>
    public void SetLastInsertType(enLastInsertType aInsertType, MenuItem aMenuInsert)
    {
      aMenuInsert.Tag = aInsertType;

      switch (aInsertType) 
      { 
        case enLastInsertType.Line: ((System.Windows.Controls.Image)aMenuInsert.Icon).Source = (ImageSource)ICO_InsertLine;  break;
        case enLastInsertType.Rectangle: ((System.Windows.Controls.Image)aMenuInsert.Icon).Source = (ImageSource)ICO_InsertRect; break;
        case enLastInsertType.Picture: ((System.Windows.Controls.Image)aMenuInsert.Icon).Source = (ImageSource)ICO_InsertImg; break;
        case enLastInsertType.Text: ((System.Windows.Controls.Image)aMenuInsert.Icon).Source = (ImageSource)ICO_InsertTxt; break;
      }


    }

    public void DoInsertObject()
    {
      // An empty Tag falls back to Text, the same default that Init sets.
      enLastInsertType lType = (MainX.mniInsert.Tag == null) ? enLastInsertType.Text : (enLastInsertType)MainX.mniInsert.Tag;
      DoInsertObject(lType,null);
    }

    public void DoInsertObject(enLastInsertType aType, MenuItem aMenuItem)
    {
      int lRotation = 0;
      // A menu item whose Tag is an int supplies the rotation; for example, a Tag of 90 passes 90
      // to the insert call. The is int test also rejects null, and other tags leave 0.
      if (aMenuItem!=null && aMenuItem.Tag!=null && aMenuItem.Tag is int)
        lRotation = (int)(aMenuItem.Tag);


      // Checked through Program.Utils. The insert type is remembered only when the insertion
      // actually happened.
      if (Program.Utils.CanInsertObject())
      {
        switch (aType)
        {
          case enLastInsertType.Line: PublicationEditor.InsertLine(lRotation); break;
          case enLastInsertType.Rectangle: PublicationEditor.InsertRect(lRotation); break;
          case enLastInsertType.Picture: PublicationEditor.InsertPicture(lRotation); break;
          case enLastInsertType.Text: PublicationEditor.InsertText(lRotation); break;
        }
        SetLastInsertType(aType,MainX.mniInsert);
      }
    }

    public void ShowPublicationEditor()
    {
      MainX.ShowPublicationEditor();
    }

    //PUBLICATION EDITOR ============
    public void ShowPreview()
    {
      // Binds the editor and refreshes the toolbar before the preview, so the preview starts at
      // the editor's current spread.
      MainX.InitPublicationEditor();
      PublicationEditor.CheckChanges();
      PublicationEditor.Publication = CurrentPublication;

      UpdateToolbar();

      // The preview returns the spread index where the user stopped. The editor jumps there only
      // if it is visible.
      Int32 lMultiPageIndex = wfmPreview.ShowFullScreenPreview(PublicationEditor.MultipageIndex);
      if (MainX.PublicationEditorVisible)
        PublicationEditor.ShowMultipage(lMultiPageIndex);
    }


    public void UpdateToolbar()
    {
      MainX.UpdateToolbar();
    }
    //ALBUM BROWSER ================

    public void ActualizePublicationPicturesView()
    {
      AlbumBrowser.ActualizePicturesView();
    }

    public void ActualizePublicationThumb()
    {
      // Only marks the thumbnail as out of date. Nothing happens without a current publication.
      if (CurrentPublication != null)
        CurrentPublication.InvalidateThumbnail();
    }

    public void ToggleDebugInfo()
    {
      // The global flag is toggled first. The debug data is then read for the current publication,
      // if there is one, and the panel visibility follows the new flag.
      ApplicationConfig.gShowDebugInfo = !ApplicationConfig.gShowDebugInfo;

      if (CurrentPublication != null)
        AlbumBrowser.DebugReadPublicationInfo(CurrentPublication.ID);

      AlbumBrowser.SetDebugInfoVisible(ApplicationConfig.gShowDebugInfo);
    }

    //COLLECTION EDITOR ================

    public void DeleteSelectedPageItems()
    {
      // Deletes without any predicate check. DeletePageItems is the checked variant.
      PublicationEditor.wcoSpreadEditor.DeleteSelected();
    }

    public Object CopyPageItems()
    {
      // Returns the spread editor's copy payload as it is. PastePageItems takes that data back as
      // a byte array.
      return PublicationEditor.wcoSpreadEditor.CopyPageItems();
    }

    public void PastePageItems(Byte[] aData)
    {
      PublicationEditor.wcoSpreadEditor.PastePageItems(aData);
    }

    public void DeletePageItems()
    {
      // Like the zoom and select-all commands below, this is silently ignored when its predicate
      // refuses.
      if (CanDeletePageItems())
        PublicationEditor.wcoSpreadEditor.DeleteSelected();
    }

    public void SelectAllPageItems()
    {
      if (CanSelectAllPageItems())
        PublicationEditor.wcoSpreadEditor.SelectAll();
    }

    public void PageZoom2Fit()
    {
      // Zoom commands need only an active editor. Read-only publications can still be zoomed.
      if (CanZoomChange())
        PublicationEditor.Zoom2Fit();
    }

    public void PageZoomIn()
    {
      if (CanZoomChange())
        PublicationEditor.ZoomIn();
    }

    public void PageZoomOut()
    {
      if (CanZoomChange())
        PublicationEditor.ZoomOut();
    }

    //Picture Lists supporting

    [Serializable]
    private class PhoboClipboardImages
    {
      /// <summary>
      /// Version stamp that PasteImages compares against 4205.
      /// </summary>
      public Int32 PhoboVersion;
      /// <summary>
      /// Database identity. Pasting into a database with another GUID is refused.
      /// </summary>
      public String DatabaseGUID;
      /// <summary>
      /// The source publication's ID, recorded when the pictures are copied.
      /// </summary>
      public Int32 PublicationID;
      /// <summary>
      /// Picture IDs from the source publication. Each one is duplicated on paste.
      /// </summary>
      public List<int> OimIDs;
    }
  }
}
