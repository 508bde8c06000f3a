/*
 * Hosts the main window's toolbar menus and switches the shared content area between an album
 * browser, a publication editor and a welcome page. The Show methods initialise each view once,
 * set the two visibility flags, clear the hidden view's picture list source, and refresh the
 * Edit/Back button, the Insert menu and the toolbar. CurrentAlbumPictureList reads those same
 * flags to pick the picture list that is live. Clipboard, undo, delete and select-all commands are
 * registered as class-level command bindings on the editor, picture list, ListBox and this
 * control's types, and their handlers pass both the availability check and the work to
 * Program.Utils. Most menu handlers check a Can... predicate before calling the matching action,
 * and the submenu-opened handlers recompute enabled states and headers each time a menu is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Zendavio.Common.WPF;
using Zendavio.Controls;
using Zendavio.Phobo.AlbumBrowserControls;
using Zendavio.Phobo.BusLa;
using static Zendavio.Phobo.BusLa.PublicationList;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.PublicationEditorControls;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
  /// <summary>
  /// Interaction logic for wcMain.xaml
  /// </summary>
  public partial class wcMain : UserControl
  {
    #region Constructor
    /// <summary>
    /// InitializeComponent must run first because the named elements used below (mniInsert and the
    /// child views whose resources InitSharedMenus reads) exist only after it. The Insert menu
    /// starts collapsed and is shown only by ShowPublicationEditor.
    /// </summary>
    public wcMain()
    {
      this.InitializeComponent();

      this.Background =  ApplicationConfig.cBackgroundBrush;

      InitSharedMenus();  // inicializace sdilenych casti menu

      // v zacatku je nezobrazovat a az bude album otevren, tak se budou zobrzevat
      mniInsert.Visibility = Visibility.Collapsed;

      RegisterCommands();
    }
    #endregion Constructor

    #region Properties
    /// <summary>
    /// Reads the current item of the shared publication collection view, so it follows whatever
    /// item is current there. It returns null when there is no current item or when that item is
    /// not a Publication.
    /// </summary>
    public Publication CurrentPublication
    {
      get
      {
        return GPublicationList.AllPublications.CurrentItem as Publication;
      }
    }

    /// <summary>
    /// The browser flag is tested first, so if both flags were true the browser's list would win.
    /// When neither view has been shown (for example, only the welcome page is up), the result is
    /// null.
    /// </summary>
    public AlbumBrowserControls.wcAlbumPictureList CurrentAlbumPictureList
    {
      get
      {
        if (fAlbumBrowserVisible)
          return this.wcoAlbumBrowser.wcoAlbumPictureList;

        if (fPublicationEditorVisible)
          return this.wcoPublicationEditor.wcoAlbumPictureList;

        return null;
      }
    }
    #endregion Properties

    #region Toolbar buttons
    // Updates state of toolbar buttons
    public void UpdateToolbar()
    {
      // The button is enabled if navigation is possible in either direction. btnEditBack_Click
      // then decides which direction to take.
      btnEditBack.IsEnabled = Program.Utils.CanNavigateBack() || Program.Utils.CanNavigateForward();
      mniNewBook.IsEnabled = Program.Utils.CanNewBook();
      mniPreview.IsEnabled = Program.Utils.CanShowPreview();
      mniOrder.IsEnabled = Program.Utils.CanOrder();
      mniInsertPictures.IsEnabled = Program.Utils.CanAddPicture();

      mniInsert.IsEnabled = Program.Utils.CanInsertObject();

      // The Editor menu is enabled from a flag rather than a Can... check.
      mniEditor.IsEnabled = Program.Utils.ActivePublicationEditor;
    }

    // Aktualizuje zobrazeni tlacitka Edit/Back
    public void UpdateEditBackButton(bool aBackLook)
    {
      // ShowPublicationEditor passes true, giving a "back to list" look. ShowAlbumBrowser passes
      // false, giving an "edit book" look. Both the template and the localised caption are swapped
      // together, and FindResource throws if the template key is not found.
      if (aBackLook)
      {
        btnEditBack.Template = this.FindResource("BackToListButton") as ControlTemplate;
        btnEditBack.Content = Properties.Resources.frmMain_SeznamKnih;
      }
      else
      {
        btnEditBack.Template = this.FindResource("EditBookButton") as ControlTemplate;
        btnEditBack.Content = Properties.Resources.frmMain_UpravitKnihu;
      }
    }
   
    // Obsluha tlacitka pro navigaci zpet do alba nebo do editoru
    private void btnEditBack_Click(object sender, RoutedEventArgs e)
    {
      // Forward is tested before back, so when both are possible the editor is shown.
      if (Program.Utils.CanNavigateForward())
        this.ShowPublicationEditor();
      else if (Program.Utils.CanNavigateBack())
        this.ShowAlbumBrowser();
    }
    #endregion Toolbar buttons

    #region Global Commands
    /// <summary>
    /// Class bindings apply to every instance of the given type, and routed commands bubble up from
    /// the focused element. When focus is inside a wcAlbumPictureList, its Copy and Delete bindings
    /// are reached before the wcMain or editor ones. Because their CanExecute handlers always set
    /// Handled, the outer bindings for the same command are not asked.
    /// </summary>
    private void RegisterCommands()
    {
      // Undo
      CommandManager.RegisterClassCommandBinding(typeof(wcPublicationEditor), new CommandBinding(ApplicationCommands.Undo, OnExecutedUndo, OnCanExecuteUndo));
      // Alt+Backspace and Alt+Shift+Backspace are added to the static gesture collections of Undo
      // and Redo. This adds to the gestures the commands already have.
      ApplicationCommands.Undo.InputGestures.Add(new KeyGesture(Key.Back, ModifierKeys.Alt));

      // Redo
      CommandManager.RegisterClassCommandBinding(typeof(wcPublicationEditor), new CommandBinding(ApplicationCommands.Redo, OnExecutedRedo, OnCanExecuteRedo));
      ApplicationCommands.Redo.InputGestures.Add(new KeyGesture(Key.Back, ModifierKeys.Alt | ModifierKeys.Shift));

      // Cut
      CommandManager.RegisterClassCommandBinding(typeof(wcMain), new CommandBinding(ApplicationCommands.Cut, OnExecutedCut, OnCanExecuteCut));

      // Copy
      CommandManager.RegisterClassCommandBinding(typeof(wcMain), new CommandBinding(ApplicationCommands.Copy, OnExecutedCopyEditor, OnCanExecuteCopyEditor));

      // Paste
      CommandManager.RegisterClassCommandBinding(typeof(wcMain), new CommandBinding(ApplicationCommands.Paste, OnExecutedPaste, OnCanExecutePaste));

      // Copy / Paste for Pictures
      CommandManager.RegisterClassCommandBinding(typeof(wcAlbumPictureList), new CommandBinding(ApplicationCommands.Copy, OnExecutedCopyPictures, OnCanExecuteCopyPictures));

      // Delete picture
      CommandManager.RegisterClassCommandBinding(typeof(wcAlbumPictureList), new CommandBinding(ApplicationCommands.Delete, OnExecutedDeletePicture, OnCanExecuteDeletePicture));

      // Delete
      CommandManager.RegisterClassCommandBinding(typeof(wcSpreadEditor), new CommandBinding(ApplicationCommands.Delete, OnExecutedDeleteEditor, OnCanExecuteDeleteEditor));
      // The spread editor and the multi-page list share the same Delete handlers, so Delete acts
      // on page items in either one.
      CommandManager.RegisterClassCommandBinding(typeof(wcMultiPageList), new CommandBinding(ApplicationCommands.Delete, OnExecutedDeleteEditor, OnCanExecuteDeleteEditor));

      // Select All
      CommandManager.RegisterClassCommandBinding(typeof(ListBox), new CommandBinding(ApplicationCommands.SelectAll, OnExecutedSelectAll, OnCanExecuteSelectAll));
      // This class input binding makes Ctrl+A raise SelectAll on any ListBox in the application.
      InputBinding lInputBinding = new InputBinding(ApplicationCommands.SelectAll, new KeyGesture(Key.A, ModifierKeys.Control));
      CommandManager.RegisterClassInputBinding(typeof(ListBox), lInputBinding);

      // One CommandBinding instance is registered for both editor types, so their select-all
      // behaviour cannot drift apart.
      CommandBinding lOnExecutedSelectAllEditor = new CommandBinding(ApplicationCommands.SelectAll, OnExecutedSelectAllEditor, OnCanExecuteSelectAllEditor);
      CommandManager.RegisterClassCommandBinding(typeof(wcSpreadEditor), lOnExecutedSelectAllEditor);
      CommandManager.RegisterClassCommandBinding(typeof(wcMultiPageList), lOnExecutedSelectAllEditor);

    }

    // Rutiny pro "Undo"
    protected static void OnCanExecuteUndo(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      // Setting Handled stops the CanExecute query from routing further up, so no ancestor binding
      // can override this answer.
      aArgs.CanExecute = Program.Utils.CanUndo();
      aArgs.Handled = true;
    }

    protected static void OnExecutedUndo(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      // Provadi undo
      if (Program.Utils.CanUndo()) 
      {
        // Handled is set only when undo actually ran; otherwise the command keeps routing.
        Program.Utils.DoUndo();
        aArgs.Handled = true;
      }
    }

    // Rutiny pro "Redo"
    protected static void OnCanExecuteRedo(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      aArgs.CanExecute = Program.Utils.CanRedo();
      aArgs.Handled = true;
    }

    protected static void OnExecutedRedo(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      // Provadi redo
      if (Program.Utils.CanRedo()) 
      {
        Program.Utils.DoRedo();
        aArgs.Handled = true;
      }
    }

    // Rutiny pro "Cut" v editoru
    protected static void OnCanExecuteCut(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      aArgs.CanExecute = Program.Utils.CanCutPageItems();
      aArgs.Handled = true;
    }

    /// <summary>
    /// Cut works as a copy followed by a delete. The originals are deleted only when
    /// ClipboardSetDataSafe reports success, so if the clipboard write fails the page items stay in
    /// place.
    /// </summary>
    protected static void OnExecutedCut(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      // Vlozi serializovane cary/cervaneky do systemoveho clipboardu
      if (Program.Utils.CanCutPageItems())
      {
        // paste to clipboard
        if (WPFUtils.ClipboardSetDataSafe(cPhoboXMLCliboardFormat, Program.Utils.CopyPageItems()))
          Program.Utils.DeleteSelectedPageItems(); // then delete original
      }
    }

    // Rutiny pro "Copy" v editoru
    protected static void OnCanExecuteCopyEditor(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      aArgs.CanExecute = Program.Utils.CanCopyPageItems();
      aArgs.Handled = true;
    }

    protected static void OnExecutedCopyEditor(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      // Vlozi serializovane cary/cervaneky do systemoveho clipboardu
      if (Program.Utils.CanCopyPageItems())
      {    
        // The result of the clipboard write is not checked here, and the command is marked handled
        // either way.
        WPFUtils.ClipboardSetDataSafe(cPhoboXMLCliboardFormat, Program.Utils.CopyPageItems());
        aArgs.Handled = true;
      }
    }

    // Rutiny pro "Copy" pro obrazky
    protected static void OnCanExecuteCopyPictures(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      aArgs.CanExecute = Program.Utils.CanCopyPictures(Program.Utils.CurrentAlbumPictureList);
      aArgs.Handled = true;
    }

    protected static void OnExecutedCopyPictures(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      wcAlbumPictureList lList = Program.Utils.CurrentAlbumPictureList;

      // Serializuje obrazek a vlozi do systemoveho clipboardu
      if (Program.Utils.CanCopyPictures(lList))
      {        
        // The selected pictures are serialised together with their list's publication under the
        // private PhoboPictures format, which OnExecutedPaste reads first.
        WPFUtils.ClipboardSetDataSafe(cPhoboPicturesFormat, Program.Utils.CopyImages(lList.Publication, CallaViaUtilities.GetSelectedPictures(lList)));
        aArgs.Handled = true;
      }
    }

    // Rutiny pro "Paste" pro obrazky i strany
    protected static void OnCanExecutePaste(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      // CanExecute is true in two cases. The first is when page-item data is present and the
      // editor can accept it. The second is when picture data is present and pictures can be
      // pasted; picture data means either a format CallaViaUtilities recognises or the private
      // PhoboPictures format.
      IDataObject lIDataObject = WPFUtils.ClipboardGetDataObjectSafe();

      aArgs.CanExecute = (
        ( // Paste pro page items
        lIDataObject.GetDataPresent(cPhoboXMLCliboardFormat) &&
        Program.Utils.CanPastePageItems()
        ) ||
        ( // Paste pro BMP, JPEG, PNG, PhoboPictures
        (CallaViaUtilities.IsKnownClipboardFormat(lIDataObject) || lIDataObject.GetDataPresent(cPhoboPicturesFormat)) && 
        Program.Utils.CanPastePictures()
        ));

      aArgs.Handled = true;
    }

    protected static void OnExecutedPaste(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      IDataObject lIDataObject = WPFUtils.ClipboardGetDataObjectSafe();

      // Formats are tried in a fixed order: private pictures first, then private page items, then
      // external images or files. When several formats are on the clipboard, only the first match
      // is pasted.
      if (lIDataObject.GetDataPresent(cPhoboPicturesFormat) && Program.Utils.CanPastePictures()) // Pasteje obrazek
        Program.Utils.PasteImages(Program.Utils.CurrentPublication, lIDataObject.GetData(cPhoboPicturesFormat));
      else if (lIDataObject.GetDataPresent(cPhoboXMLCliboardFormat) && Program.Utils.CanPastePageItems()) // Pasteje capary a rectangle
        Program.Utils.PastePageItems(lIDataObject.GetData(cPhoboXMLCliboardFormat) as byte[]);
      else if (CallaViaUtilities.IsKnownClipboardFormat(lIDataObject) && Program.Utils.CanPastePictures())
      {
        // Paste is bound on the wcMain class, so the sender is this control, and its flags decide
        // the target picture list. The files are pasted into that list's publication by ID, and
        // ShowInsertedImages then displays them.
        wcMain lWcMain = aSender as wcMain;
        wcAlbumPictureList lList = lWcMain.CurrentAlbumPictureList;
        CallaViaUtilities.PasteFiles(new System.Windows.Forms.DataObject(lIDataObject), lList.Publication.ID);
        Program.Utils.ShowInsertedImages(lList.Publication);
      }
    }

    // Rutiny pro "Delete Picture"
    protected static void OnCanExecuteDeletePicture(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {      
      aArgs.CanExecute = Program.Utils.CanDeletePictures(Program.Utils.CurrentAlbumPictureList);
      aArgs.Handled = true;
    }

    protected static void OnExecutedDeletePicture(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      wcAlbumPictureList lList = Program.Utils.CurrentAlbumPictureList;

      if (Program.Utils.CanDeletePictures(lList)) 
      {
        Program.Utils.DeleteImages(lList.Publication, CallaViaUtilities.GetSelectedPictures(lList));
      }
      // Handled is set even when nothing was deleted, so the Delete key never reaches the editor's
      // Delete binding while focus is in a picture list.
      aArgs.Handled = true;
    }

    // Rutiny pro "Delete v editroru"
    protected static void OnCanExecuteDeleteEditor(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      aArgs.CanExecute = Program.Utils.CanDeletePageItems();
      aArgs.Handled = true;
    }

    protected static void OnExecutedDeleteEditor(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      if (Program.Utils.CanDeletePageItems())
      {
        Program.Utils.DeletePageItems();
        aArgs.Handled = true;
      }
    }

    // Rutiny pro "Select All"
    protected static void OnCanExecuteSelectAll(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      // A Single-selection ListBox cannot select all items. Handled mirrors CanExecute, so for
      // such lists the query keeps routing and an enclosing editor binding can still answer
      // Ctrl+A.
      aArgs.CanExecute = (aSender as ListBox).SelectionMode != SelectionMode.Single;
      aArgs.Handled = aArgs.CanExecute;
    }

    protected static void OnExecutedSelectAll(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      if ((aSender as ListBox).SelectionMode != SelectionMode.Single)
      {
        (aSender as ListBox).SelectAll();
        aArgs.Handled = true;
      }
    }
    
    protected static void OnCanExecuteSelectAllEditor(Object aSender, CanExecuteRoutedEventArgs aArgs)
    {
      // This serves the spread editor and multi-page list bindings, and is reached when focus is
      // not inside a multi-select ListBox that answered first.
      aArgs.CanExecute = Program.Utils.CanSelectAllPageItems();
      aArgs.Handled = true;
    }

    protected static void OnExecutedSelectAllEditor(Object aSender, ExecutedRoutedEventArgs aArgs)
    {
      if (Program.Utils.CanSelectAllPageItems())
      {
        Program.Utils.SelectAllPageItems();
        aArgs.Handled = true;
      }
    }
    #endregion Global Commands

    #region Main Navigation

    /// <summary>
    /// After either Show call, at most one of the two visible flags is true. The two initialized
    /// flags make each view's Init run only once. fWelcomePageVisible records whether a welcome
    /// page was added to MainGrid.
    /// </summary>
    bool fAlbumBrowserVisible;
    bool fAlbumBrowserInitialized;
    bool fPublicationEditorVisible;
    bool fPublicationEditorInitialized;
    bool fWelcomePageVisible;

    #region Constants
    /// <summary>
    /// These are custom clipboard format names used for both writing and reading. Renaming one
    /// means data already on the clipboard under the old name is no longer recognised as pasteable.
    /// </summary>
    const String cPhoboXMLCliboardFormat = "PhoboPageItems";
    const String cPhoboPicturesFormat = "PhoboPictures";
    #endregion Constants

    public bool AlbumBrowserVisible { get { return this.fAlbumBrowserVisible; } }
    public bool PublicationEditorVisible { get { return this.fPublicationEditorVisible; } }

    /// <summary>
    /// The order of steps matters here. The editor's CheckChanges runs while
    /// fPublicationEditorVisible is still true, before the editor is hidden. The browser flag is
    /// set before SetPicturesPublication, so from that point CurrentAlbumPictureList already
    /// returns the browser's list even though the editor flag is cleared only further down.
    /// </summary>
    public void ShowAlbumBrowser()
    {
      InitAlbumBrowser();

      // pred navigaci zpet do AlbumBrowseru ulozit vsechny zmeny v editoru a vymazat EditorList
      if (this.fPublicationEditorVisible)
        wcoMain.wcoPublicationEditor.CheckChanges();

      // Viditelnost a Default tab v AlbumBrowser
      wcoAlbumBrowser.Visibility = Visibility.Visible;

      fAlbumBrowserVisible = true;
      wcoAlbumBrowser.SetPicturesPublication(CurrentPublication);

      // PublicationEditor
      wcoPublicationEditor.Visibility = Visibility.Hidden;

      // vymaze pointer, tak aby se vsechno po navratu nacitalo znovu a zbavit se DataBindingWarningu ("Cannot retrieve page list")
      wcoPublicationEditor.wcoAlbumPictureList.livPictures.ItemsSource = null;
      // The editor flag is cleared only after its picture list source has been detached.
      fPublicationEditorVisible = false;

      HideWelcomePage();
      wcoAlbumBrowser.CheckActualizePicturesView();
      wcoAlbumBrowser.CheckActualizeInfoPanel();
      this.UpdateEditBackButton(false);  // Aktualizuje vzhled tlacitka Back/Edit

      // The Insert menu is hidden in the browser, undoing what ShowPublicationEditor made visible.
      mniInsert.Visibility = Visibility.Collapsed;

      // aktualizace toolbaru
      UpdateToolbar();

      // nastaveni focusu na samotny vlad albumbrowseru
      RFocusScope.SetFocusOnActiveElementInScope(wcoAlbumBrowser);
    }


    /// <summary>
    /// This binds the publication list to the shared collection view with its sort order applied.
    /// MoveCurrentToFirst gives CurrentPublication a value as soon as the list has at least one
    /// item. The info panel visibility is restored from the saved "infopanel_visible" setting,
    /// defaulting to true when none is stored.
    /// </summary>
    public void InitAlbumBrowser()
    {
      if (!fAlbumBrowserInitialized)
      {
        wcoMain.wcoAlbumBrowser.Init(Program.MainForm.Handle);
        wcoMain.wcoAlbumBrowser.wcoPublicationList.SetPublicationsSort(GPublicationList.AllPublications);
        wcoMain.wcoAlbumBrowser.wcoPublicationList.livPublications.ItemsSource = GPublicationList.AllPublications;
        GPublicationList.AllPublications.MoveCurrentToFirst(); // kvuli Publication InsertAnnotation
        Boolean lValue = ApplicationConfig.GetFormConfig(this, "infopanel_visible", true);
        Program.Utils.SetInfoPanelVisibility(lValue);

        fAlbumBrowserInitialized = true;
      }
    }

    public void InitPublicationEditor()
    {
      if (!fPublicationEditorInitialized)
      {
        // The editor is initialised with the main form's window handle, as the album browser is.
        // The flag prevents a second Init on later visits.
        wcoMain.wcoPublicationEditor.Init(Program.MainForm.Handle);

        fPublicationEditorInitialized = true;
      }
    }

    /// <summary>
    /// The editor receives CurrentPublication before it is made visible. Unlike ShowAlbumBrowser,
    /// no CheckChanges call runs here.
    /// </summary>
    public void ShowPublicationEditor()
    {
      InitPublicationEditor();

      wcoMain.wcoPublicationEditor.Publication = this.CurrentPublication;
      wcoMain.wcoPublicationEditor.Visibility = Visibility.Visible;      
      fPublicationEditorVisible = true;

      // AlbumBrowser
      wcoAlbumBrowser.Visibility = Visibility.Hidden;

      // vymaze pointer, tak aby se vsechno po navratu nacitalo znovu a zbavit se DataBindingWarningu ("Cannot retrieve page list")
      wcoAlbumBrowser.wcoAlbumPictureList.livPictures.ItemsSource = null;
      // The browser flag is cleared after its list source has been detached, which leaves only the
      // editor flag set.
      fAlbumBrowserVisible = false;

      HideWelcomePage();

      // Update button Back/Edit
      wcoMain.UpdateEditBackButton(true);
      // The Insert menu is visible only while the editor is shown.
      wcoMain.mniInsert.Visibility = Visibility.Visible;

      // event aktualizace toolbaru
      this.UpdateToolbar();

      // nastaveni focusu na samotny vlad wcoPublicationEditor
      RFocusScope.SetFocusOnActiveElementInScope(wcoPublicationEditor);
    }

    /// <summary>
    /// A new welcome page is created on every call. It is added to MainGrid hidden, placed in row
    /// 2, and then made visible.
    /// </summary>
    public void ShowWelcomePage()
    {
      wcWelcomePage lWelcome = new wcWelcomePage();
      lWelcome.Visibility = Visibility.Hidden;
      wcoMain.MainGrid.Children.Add(lWelcome);
      Grid.SetRow(lWelcome, 2);
      lWelcome.Visibility = Visibility.Visible;

      fWelcomePageVisible = true;
    }

    /// <summary>
    /// Only the first wcWelcomePage found among MainGrid's children is removed. The break is
    /// required because RemoveAt shifts the indices of the remaining children.
    /// </summary>
    private void HideWelcomePage()
    {
      if (fWelcomePageVisible)
      {
        for (Int32 i = 0; i < wcoMain.MainGrid.Children.Count; i++)
          if (wcoMain.MainGrid.Children[i] is wcWelcomePage)
          {
            wcoMain.MainGrid.Children.RemoveAt(i);
            break;
          }

        fWelcomePageVisible = false;
      }
    }

    /// <summary>
    /// The clicked Button sits inside a split-button MenuItem, so the ancestor MenuItem identifies
    /// which split menu's main part was pressed. Each one runs its default action: publish, insert
    /// object, order or insert pictures.
    /// </summary>
    private void SplitButtonMenuItem_ButtonClick(object sender, RoutedEventArgs e)
    {
      MenuItem lMenuItem = WPFUtils.FindParent<MenuItem>(sender as Button);

      if (lMenuItem == mniPochlubSe)
        Program.Utils.CreatePublished();
      else if (lMenuItem == mniInsert)
        Program.Utils.DoInsertObject();
      else if (lMenuItem == mniOrder)
      {
        this.Order_Click();
      }
      else if (lMenuItem == mniInsertPictures)
        this.InsertPictures_Click();
    }
    #endregion Main Navigation

    #region Edit SplitButtonMenuItem event handlery
    /// <summary>
    /// The visible view configures mniSelectedObject for its own selection. With neither view
    /// visible, the item is simply disabled.
    /// </summary>
    private void mniEdit_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      if (wcoAlbumBrowser.IsVisible)
      {
        this.wcoAlbumBrowser.Edit_SubmenuOpened(mniSelectedObject);
      }
      else if (wcoPublicationEditor.IsVisible)
      {
        wcoPublicationEditor.Edit_SubmenuOpened(mniSelectedObject);
      }
      else
      {
        mniSelectedObject.IsEnabled = false;
      }

      mniInsertSub.IsEnabled = Program.Utils.CanInsertObject();
    }
    #endregion Edit SplitButtonMenuItem event handlery

    #region Options SplitButtonMenuItem event handlery
    private void mniOptions_Click(object sender, RoutedEventArgs e)
    {
      if (!Program.Utils.CanOptions())
        return;

      Boolean lPagesReload;
      frmOptions.ShowAndApply(out lPagesReload);

      // Pages are refreshed only when the options dialog asks for a reload and the editor has a
      // current multi-page. Otherwise there is nothing to redraw.
      if (lPagesReload && wcoPublicationEditor.CurrMultiPage != null)
      {
        wcoPublicationEditor.RefreshEditor();
      }
    }
    #endregion Options SplitButtonMenuItem event handlery

    #region Editor SplitButtonMenuItem event handlery
    /// <summary>
    /// All four zoom items share CanZoomChange. Previous shares CanFirstPage, and Next shares
    /// CanLastPage.
    /// </summary>
    private void mniEditor_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      mniLeftTemplate.IsEnabled = Program.Utils.CanLeftTemplate();
      mniRightTemplate.IsEnabled = Program.Utils.CanRightTemplate();
      mniZoom.IsEnabled = Program.Utils.CanZoomChange();
      mniZoomIn.IsEnabled = Program.Utils.CanZoomChange();
      mniZoomOut.IsEnabled = Program.Utils.CanZoomChange();
      mniZoom2Fit.IsEnabled = Program.Utils.CanZoomChange();

      // The Zoom-to-fit check mark is updated only while the item is enabled, so a disabled item
      // keeps its last state.
      if (mniZoom2Fit.IsEnabled)
        mniZoom2Fit.IsChecked = this.wcoPublicationEditor.IsZoom2Fit;

      mniFirst.IsEnabled = Program.Utils.CanFirstPage();
      mniPrev.IsEnabled = Program.Utils.CanFirstPage();
      mniNext.IsEnabled = Program.Utils.CanLastPage();
      mniLast.IsEnabled = Program.Utils.CanLastPage();

      // The header names the action a click would perform: unlock when the background is already
      // locked, lock otherwise.
      if (ApplicationConfig.BackgroundLocked)
        mniLockBackground.Header = Properties.Resources.frmMain_mniLockBackground_unlock;
      else
        mniLockBackground.Header = Properties.Resources.frmMain_mniLockBackground_lock;

      mniLockBackground.IsEnabled = Program.Utils.CanLockBackground();
    }

    private void mniLeftTemplate_Click(object sender, RoutedEventArgs e)
    {
      Program.Utils.ChangeLeftTemplate_Click();
    }

    private void mniRightTemplate_Click(object sender, RoutedEventArgs e)
    {
      Program.Utils.ChangeRightTemplate_Click();
    }

    private void mniFirst_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanFirstPage())
        Program.Utils.FirstPage();
    }

    private void mniPrev_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanFirstPage())
        Program.Utils.PrevPage();
    }

    private void mniNext_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanLastPage())
        Program.Utils.NextPage();
    }

    private void mniLast_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanLastPage())
        Program.Utils.LastPage();
    }

    private void mniPublicationsList_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanNavigateBack())
        this.ShowAlbumBrowser();
    }

    private void mniZoom2Fit_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanZoomChange())
        Program.Utils.PageZoom2Fit();
    }

    private void mniZoomIn_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanZoomChange())
        Program.Utils.PageZoomIn();
    }

    private void mniZoomOut_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanZoomChange())
        Program.Utils.PageZoomOut();
    }

    private void mniLockBackground_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanLockBackground())
        Program.Utils.ToggleLockBackground();
    }
    #endregion Editor SplitButtonMenuItem event handlery

    #region Studio SplitButtonMenuItem event handlery
    private void mniDesigns_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanDesigns())
        frmDownloadDesigns.DownloadDesigns();
    }

    private void mniSyncPublications_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanSyncPublication())
      {
        frmSyncPublications.SyncPublicationsWizard();
        // After the sync wizard closes, publication states are re-read so the list reflects what
        // the sync changed.
        Program.Utils.ReReadPublicationsState();
      }
    }

    private void mniPublicationUpload_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanPublicationUpload())
      {
        CallaViaUtilities.CheckForOrders(CallaViaUtilities.enCheckForOrdersMode.Standalone, null);
        // After the standalone order check, publication states are re-read, as is done after a
        // sync.
        Program.Utils.ReReadPublicationsState();
      }
    }

    private void mniNewBook_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanNewBook())
        Program.Utils.NewPublicationWizard();
    }

    private void ButtonMenuItem_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // kvuli sipce prdel VS2010 a podpora Window RT - musi se potlacit vyvolani submenu
      if (e.Key == Key.Down)
        e.Handled = true;
    }
    #endregion Studio SplitButtonMenuItem event handlery

    #region Insert SplitButtonMenuItem event handler
    private void mniInsertPictures_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      mniInsertPictureFile.IsEnabled = Program.Utils.CanAddPicture();
      mniInsertFolder.IsEnabled = Program.Utils.CanAddPicture();
      mniInsertRajce.IsEnabled = Program.Utils.CanAddPicture();
      // Whether the Rajce item is shown depends on configuration, while its enabled state follows
      // CanAddPicture like the other insert items.
      mniInsertRajce.Visibility = ApplicationConfig.RajceVisible ? Visibility.Visible : Visibility.Collapsed;
    }

    private void mniInsertPictureFile_Click(object sender, RoutedEventArgs e)
    {
      InsertPictures_Click();
    }

    private void InsertPictures_Click()
    {
      if (Program.Utils.CanAddPicture())
        Program.Utils.InsertImages();
    }

    private void mniInsertFolder_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanAddPicture())
        Program.Utils.InsertImagesFolder();
    }

    private void mniInsertRajce_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanAddPicture())
        Program.Utils.InsertImagesFolder();
    }

    private void mniPreview_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanShowPreview())
        Program.Utils.ShowPreview();
    }

    /// <summary>
    /// The split-button click and the studio order menu item both use this, so they share the same
    /// CanOrder check.
    /// </summary>
    private void Order_Click()
    {
      if (Program.Utils.CanOrder())
        Program.Utils.DoOrderWizard();
    }

    private void mniStudioOrder_Click(object sender, RoutedEventArgs e)
    {
      Order_Click();
    }

    private void mniWebOrder_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanWebOrder())
        Program.Utils.DoWebOrderWizard();
    }
    #endregion Insert SplitButtonMenuItem event handlery

    #region Insert SplitButtonMenuItem event handler
    /// <summary>
    /// mniInsert.Tag holds the last insert type, and null is treated as Text. The item for that
    /// type is shown in bold. All four names must exist among the items, because MenuItemByName's
    /// result is used without a null check.
    /// </summary>
    private void mniInsert_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      var lType = mniInsert.Tag == null ? MainUtils.enLastInsertType.Text : (MainUtils.enLastInsertType)mniInsert.Tag;
      var lItems = (sender as MenuItem).Items;

      MenuItemByName(lItems, "mniInsertText").FontWeight = lType == MainUtils.enLastInsertType.Text ? FontWeights.Bold : FontWeights.Regular;
      MenuItemByName(lItems, "mniInsertPicture").FontWeight = lType == MainUtils.enLastInsertType.Picture ? FontWeights.Bold : FontWeights.Regular;
      MenuItemByName(lItems, "mniInsertRectangle").FontWeight = lType == MainUtils.enLastInsertType.Rectangle ? FontWeights.Bold : FontWeights.Regular;
      MenuItemByName(lItems, "mniInsertLine").FontWeight = lType == MainUtils.enLastInsertType.Line ? FontWeights.Bold : FontWeights.Regular;
    }

    #endregion Insert SplitButtonMenuItem event handlery

    #region Help SplitButtonMenuItem event handlery
    private void mniPochlubSe_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      // When the book is already published, the header offers an update instead of a new publish.
      // Enabling is still decided by CanPublish.
      mniCreatePublished.IsEnabled = Program.Utils.CanPublish();
      if (!Program.Utils.CanShowPublished())
        mniCreatePublished.Header = Properties.Resources.frmMain_PublishBook;
      else
        mniCreatePublished.Header = Properties.Resources.frmMain_UpdatePublished;

      mniShowPublished.IsEnabled = Program.Utils.CanShowPublished();
      mniDeletePublished.IsEnabled = Program.Utils.CanDeletePublished();
    }

    private void mniCreatePublished_Click(object sender, RoutedEventArgs e)
    {
      Program.Utils.CreatePublished();
    }

    private void mniShowPublished_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanShowPublished())
        Program.Utils.DoShowPublished();
    }

    private void mniDeletePublished_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanDeletePublished())
        Program.Utils.DoDeletePublishedBook();
    }

    private void mniAbout_Click(object sender, RoutedEventArgs e)
    {
      // The About form is shown modally, owned by the main form, and disposed when it closes.
      using (FormAbout lFrmAbout = new FormAbout())
        lFrmAbout.ShowDialog(Program.MainForm);
    }

    private void mniCheckForUpdates_Click(object sender, RoutedEventArgs e)
    {
      if (Program.Utils.CanCheckForUpdates())
        CallaViaUtilities.CheckForUpdates(CallaViaUtilities.enCheckForUpdatesMode.Standalone, null);
    }

    #endregion Help SplitButtonMenuItem event handlery

    #region Shared menu
    /// <summary>
    /// Only the top-level items of the collection are searched, in order. Non-MenuItem entries such
    /// as separators are skipped, the first name match is returned, and null is returned when
    /// nothing matches.
    /// </summary>
    public MenuItem MenuItemByName(ItemCollection aItems, String aName)
    {
      for (int i = 0; i < aItems.Count; i++)
      {
        MenuItem lMenuItem = aItems[i] as MenuItem;

        if (lMenuItem != null)
          if (lMenuItem.Name == aName)
            return lMenuItem;
      }

      return null;
    }

    // Inicializuje sdilene casti menu, ktere se nachazi v jezu wcAlbumBrowser a wcPublicationEditor
    private void InitSharedMenus()
    {
      // Smycka pres polozky menu Publikace
      mniBook.ItemsSource = wcoAlbumBrowser.wcoPublicationList.FindResource("pumPublication_Items") as System.Collections.IEnumerable;

      // The Book menu takes its items from the publication list's pumPublication_Items resource.
      // Each item is cast to Control, so that resource must hold only controls. Every item is
      // forced visible whatever state it had in the resource.
      for (int i = 0; i < mniBook.Items.Count; i++)
        ((Control)mniBook.Items[i]).Visibility = Visibility.Visible;

      // The same pumInsert_Items resource lookup feeds both mniInsert and mniInsertSub, so the two
      // Insert menus always list the same entries.
      mniInsert.ItemsSource = wcoMain.wcoPublicationEditor.wcoSpreadEditor.FindResource("pumInsert_Items") as System.Collections.IEnumerable;
      mniInsertSub.ItemsSource = wcoMain.wcoPublicationEditor.wcoSpreadEditor.FindResource("pumInsert_Items") as System.Collections.IEnumerable;
    }

    /// <summary>
    /// When the Book menu opens, its items are passed to the publication list's opening handler,
    /// which updates them as it would for its own context menu.
    /// </summary>
    private void mniBook_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      MenuItem lMenuItem = sender as MenuItem;

      if (lMenuItem != null && lMenuItem.Items != null)
        wcoAlbumBrowser.wcoPublicationList.pumPublication_Opening(lMenuItem.Items);      
    }
    #endregion Shared menu
  }
}
