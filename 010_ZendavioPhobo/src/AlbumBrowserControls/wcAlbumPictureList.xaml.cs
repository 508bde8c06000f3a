/*
 * A WPF user control that shows an album's pictures as square tiles in a list view, with value
 * converters for the tile image and group header text. The host calls SetItemsSource, then
 * AdoptBrowserMode (zoom through a toolbar slider) or AdoptEditorMode (extra menu handlers and a
 * menu callback). Context menus for one picture and for the whole list are refreshed each time
 * they open, asking Phobo.Program.Utils what the current picture list allows; their clicks are
 * forwarded to Utils. Tile size, text label and sort order are kept as form config on livPictures
 * under "value", "showtext", "sort" and "ascending", and are read back whenever a menu opens or a
 * size is applied. Drag handlers decide the drop effect in DragEnter and pass it to DragOver and
 * Drop through the list's LastEffect.
 */
namespace Zendavio.Phobo.AlbumBrowserControls
{
  using System;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Input;
  using Zendavio.Common;
  using Zendavio.Common.WPF;
  using Zendavio.Controls;
  using Zendavio.Controls.WPFDragDropLib;
  using Zendavio.Phobo.BusLa;
  using ApplicationConfig = Zendavio.Phobo.Config;
  using RListView = Zendavio.Common.WPF.RListView;


  #region AlbumPictureThumbConverter
  /// <summary>
  /// Převádí fyzický obsah obrázku (bajty v klasickém bitmapovém formátu (v našem případě JPEG)) 
  /// na objekt BitmapSource použitelný pro zobrazení v Image.Source.
  /// </summary>
  class AlbumPictureThumbConverter : System.Windows.Data.IValueConverter
  {
    /// <summary>
    /// Returns null for null, for anything that is not an AlbumPicture, and for a picture whose
    /// ThumbnailArray is null or empty, so the bound Image stays blank. Otherwise the picture
    /// builds the image itself, called with 300, the same value as cMaxTileSize.
    /// </summary>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || !(value is AlbumPicture))
        return null;
      AlbumPicture lPicture = (AlbumPicture)value;
      if (lPicture.ThumbnailArray != null && lPicture.ThumbnailArray.Length > 0)
      {
        return lPicture.GenerateThumbnail(300);
      }
      return null;
    }
    /// <summary>
    /// One-way only; any attempt to bind back throws.
    /// </summary>
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotSupportedException("ConvertBack not supported");
    }
  }


  /// <summary>
  /// Maps a bool to a localized header: true gives the "placed" resource string, false the
  /// "unplaced" one, and null or a non-bool gives an empty string.
  /// </summary>
  class AlbumPictureGroupNameConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || !(value is bool))
        return string.Empty;

      if ((bool)value)
        return Zendavio.Phobo.Properties.Resources.AlbumPictureGroupNameConverter_Placed;
      else
        return Zendavio.Phobo.Properties.Resources.AlbumPictureGroupNameConverter_UnPlaced;
    }
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotSupportedException("ConvertBack not supported");
    }
  }


  /// <summary>
  /// Uses the same mapping and the same two resource strings as AlbumPictureGroupNameConverter.
  /// </summary>
  class ErrorVisibleNameConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || !(value is bool))
        return string.Empty;

      if ((bool)value)
        return Zendavio.Phobo.Properties.Resources.AlbumPictureGroupNameConverter_Placed;
      else
        return Zendavio.Phobo.Properties.Resources.AlbumPictureGroupNameConverter_UnPlaced;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new System.NotSupportedException("ConvertBack not supported");
    }
  }
  #endregion
 

	public partial class wcAlbumPictureList : System.Windows.Controls.UserControl
	{
    #region constants, validators, message criteria
    /// <summary>
    /// Bounds for the tile edge in WPF units. SetTileSize clamps every size to them, and
    /// AdoptBrowserMode copies them into the slider range.
    /// </summary>
    public const int cMinTileSize = 50;
    public const int cMaxTileSize = 300;
    #endregion

    #region delegates
    /// <summary>
    /// Receives the multi-picture menu items at the end of pumPictures_Opening, after this control
    /// has set its own states, so the host has the last word.
    /// </summary>
    public delegate void PicturesMenuOpeningEvent(ItemCollection aItems);
    /// <summary>
    /// Consulted in DragEnter only for data that is neither a known clipboard format nor a
    /// collection of AlbumPicture. The host sets e.Effects and returns the message and parameter
    /// that DropTargetHelper shows.
    /// </summary>
    public delegate void CustomDragEnterEvent(System.Windows.DragEventArgs e, out string aMessage, out string aMessageParam);
    /// <summary>
    /// Called on drop for such data with the index of the item under the cursor and whether the
    /// drop falls before it, both from GetRelativeItemAt.
    /// </summary>
    public delegate void CustomDragDropEvent(System.Windows.DragEventArgs e, int aIndex, bool aBefore);
    #endregion

    #region public fields
    /// <summary>
    /// Drop target. When it is null or ReadOnly, every drag resolves to None and Drop does nothing.
    /// </summary>
    public Publication Publication;
    /// <summary>
    /// Window handle passed to DropTargetHelper.DragEnter; it stays zero until the host assigns it.
    /// </summary>
    public IntPtr HostHandle = IntPtr.Zero;
    #endregion

    #region private fields
    /// <summary>
    /// Set only by AdoptBrowserMode. When it is present, zooming changes the slider value instead
    /// of calling SetTileSize directly.
    /// </summary>
    private ToolbarSlider fSizeSlider;
    private PicturesMenuOpeningEvent PicturesMenuOpening;
    /// <summary>
    /// Written by SetTileSize: the tile shows the name, the date, or no text.
    /// </summary>
    public AlbumPicturePanel.enShowText ShowText;
    public CustomDragEnterEvent CustomDragEnter;
    public CustomDragDropEvent CustomDragDrop;
    #endregion

    #region construction and destruction
    public wcAlbumPictureList()
		{
			this.InitializeComponent();
      this.livPictures.Background = ApplicationConfig.cBackgroundBrush;
      RContextMenu lPictureMenu = FindResource("pumPicture") as RContextMenu;
      // EnableAll casts every item to Control, so any menu passed to it must hold only Control
      // items, or the cast throws.
      EnableAll(lPictureMenu.Items);
    }
    #endregion

    #region public Methods
    /// <summary>
    /// DoSetPicturesSort only sorts when ItemsSource is a ListCollectionView, so a source of
    /// another CollectionView type shows the pictures unsorted.
    /// </summary>
    public void SetItemsSource(System.Windows.Data.CollectionView aSource)
    {
      this.livPictures.ItemsSource = aSource;

      // when re-using wcAlbumPictureList, vertical position of VirtulizingTilePanel might be "too low",
      // resulting in top row of icons being skipped. Scroll back.

      VirtualizingTilePanel lPanel = WPFUtils.FindChild<VirtualizingTilePanel>(livPictures);
      if (lPanel != null)
        lPanel.SetVerticalOffset(0.0);
    }
    #endregion
    
    #region private helper methods
    /// <summary>
    /// Searches only the top-level items, comparing Name. It returns null when nothing matches, and
    /// callers use the result without a check, so every name they ask for must exist in that menu.
    /// </summary>
    public System.Windows.Controls.MenuItem MenuItemByName(System.Windows.Controls.ItemCollection aItems, string aName)
    {
      for (int lIdx = 0; lIdx < aItems.Count; lIdx++)
      {
        MenuItem lItem = aItems[lIdx] as MenuItem;
        if (lItem != null && lItem.Name == aName)
          return lItem;
      }
      return null;
    }

    /// <summary>
    /// Makes every item visible; enabled state is left to the opening handlers.
    /// </summary>
    void EnableAll(ItemCollection aItems)
    {
      for (int lIdx = 0; lIdx < aItems.Count; lIdx++)
        ((Control)aItems[lIdx]).Visibility = Visibility.Visible;
    }
    #endregion
    
    #region Adopting specific modi
    /// <summary>
    /// Only sets the slider range. The slider's value change must be routed to SetTileSize
    /// elsewhere for zooming to resize tiles.
    /// </summary>
    public void AdoptBrowserMode(ToolbarSlider aSlider)
    {
      fSizeSlider = aSlider;
      fSizeSlider.Minimum = cMinTileSize;
      fSizeSlider.Maximum = cMaxTileSize;
    }

    /// <summary>
    /// Wires the handlers into both places where the picture-list menu appears: the "mniPictures"
    /// submenu of the single-picture menu and the standalone multi-picture menu. Each call
    /// subscribes again, so a second call makes each click run the handlers twice.
    /// </summary>
    public void AdoptEditorMode(PicturesMenuOpeningEvent aPicturesOpening, RoutedEventHandler aAutoFlowClick, RoutedEventHandler aSwitchStackClick)
    {
      PicturesMenuOpening = aPicturesOpening;

      RContextMenu lPictureMenu = FindResource("pumPicture") as RContextMenu;
      MenuItem lPictures = MenuItemByName(lPictureMenu.Items, "mniPictures");
      AdoptMenuPictures(lPictures.Items, aAutoFlowClick, aSwitchStackClick);

      RContextMenu lPicturesMenu = FindResource("pumPictures") as RContextMenu;
      AdoptMenuPictures(lPicturesMenu.Items, aAutoFlowClick, aSwitchStackClick);
    }
    #endregion

    #region Adopting specific menues
    void AdoptMenuPictures(ItemCollection aItems, RoutedEventHandler aAutoFlowClick, RoutedEventHandler aSwitchStackClick)
    {
      EnableAll(aItems);
      MenuItemByName(aItems, "mniAutoFlow").Click += aAutoFlowClick;
      MenuItemByName(aItems, "mniSwitchStackPosition").Click += aSwitchStackClick;
    }
    #endregion

    #region Single Pictures
    /// <summary>
    /// State is taken from Phobo.Program.Utils.CurrentAlbumPictureList rather than from this
    /// instance; the method returns quietly for a null item collection.
    /// </summary>
    public void pumPicture_Opening(ItemCollection aItems)
    {
      if (aItems == null)
        return;
      wcAlbumPictureList lPictureList = Phobo.Program.Utils.CurrentAlbumPictureList;
      MenuItemByName(aItems, "mniPicFindMissing").Visibility = Phobo.Program.Utils.CanPicFindMissing(lPictureList) ? Visibility.Visible : Visibility.Collapsed;
      // This second find-missing entry needs both the per-list check and the general
      // CanFindMissing check.
      MenuItemByName(aItems, "mniFindMissing2").Visibility = Phobo.Program.Utils.CanPicFindMissing(lPictureList) && Phobo.Program.Utils.CanFindMissing() ? Visibility.Visible : Visibility.Collapsed;
      MenuItemByName(aItems, "mniPicOpen").IsEnabled = Phobo.Program.Utils.CanPicOpen(lPictureList);
      MenuItemByName(aItems, "mniPicOpenFolder").IsEnabled = Phobo.Program.Utils.CanPicOpen(lPictureList);
      MenuItemByName(aItems, "mniPicRotateCW").IsEnabled = Phobo.Program.Utils.CanRotateCW(lPictureList);
      MenuItemByName(aItems, "mniPicRotateCCW").IsEnabled = Phobo.Program.Utils.CanRotateCCW(lPictureList);
      MenuItemByName(aItems, "mniPicDuplicate").IsEnabled = Phobo.Program.Utils.CanDuplicatePicture(lPictureList);

      MenuItem lShowInBook = MenuItemByName(aItems, "mniPicShowInBook");
      lShowInBook.IsEnabled = Phobo.Program.Utils.CanShowInBook(lPictureList);
      // Show-in-book is hidden, not just greyed, when it is unavailable. Bold marks the case where
      // CanPicCheckPlacement also holds.
      lShowInBook.Visibility = lShowInBook.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
      lShowInBook.FontWeight = Phobo.Program.Utils.CanPicCheckPlacement(lPictureList) ? FontWeights.Bold : FontWeights.Normal;

      MenuItemByName(aItems, "mniPicProperties").IsEnabled = Phobo.Program.Utils.CanShowProperties(lPictureList);

      // The nested pictures submenu does not get its own opening call, so its content
      // is refreshed from here.
      lShowInBook = MenuItemByName(aItems, "mniPictures");
      pumPictures_Opening(lShowInBook.Items);
    }

    /// <summary>
    /// These handlers pass neither sender nor selection; each calls the matching Utils action with
    /// no arguments.
    /// </summary>
    private void mniPicFindMissing_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.PicFindMissing_Click();
    }

    private void mniFindMissing2_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.FindMissing2_Click();
    }

    private void mniPicOpen_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.OpenPicture_Click();
    }

    private void mniPicOpenFolder_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.OpenPictureFolder_Click();
    }

    private void mniPicRotateCW_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.RotateCW_Click();
    }

    private void mniPicRotateCCW_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.RotateCCW_Click();
    }

    private void mniPicDuplicate_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.PicDuplicate_Click();
    }

    private void mniPicShowInBook_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.PicShowInBook_Click();
    }

    private void mniPicProperties_Click(object sender, RoutedEventArgs e)
    {
      Phobo.Program.Utils.PicProperties_Click();
    }
    #endregion

    #region Multiple Pictures
    /// <summary>
    /// Check marks mirror the settings stored on the current list, using the defaults "name",
    /// ascending true and showtext false when nothing is saved yet. Enabled states come next, and
    /// the host callback runs last.
    /// </summary>
    public void pumPictures_Opening(ItemCollection aItems)
    {
      if (aItems == null)
        return;
      wcAlbumPictureList lPictureList = Phobo.Program.Utils.CurrentAlbumPictureList;
      string lSort = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "sort", "name");
      bool lAscending = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "ascending", true);

      MenuItemByName(aItems, "mniShowText").IsChecked = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "showtext", false);
      MenuItemByName(aItems, "mniSortName").IsChecked = lSort == "name";
      MenuItemByName(aItems, "mniSortDate").IsChecked = lSort == "date";
      MenuItemByName(aItems, "mniAscending").IsChecked = lAscending;

      MenuItemByName(aItems, "mniAddPictures").IsEnabled = Phobo.Program.Utils.CanAddPicture();
      MenuItemByName(aItems, "mniAddPicturesFolder").IsEnabled = Phobo.Program.Utils.CanAddPicture();
      MenuItemByName(aItems, "mniAddPicturesRajce").IsEnabled = Phobo.Program.Utils.CanAddPicture();
      // The insert-from-service entry shows only when the config flag is set, independent of
      // whether adding is allowed.
      MenuItemByName(aItems, "mniAddPicturesRajce").Visibility = ApplicationConfig.RajceVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

      if (PicturesMenuOpening != null)
        PicturesMenuOpening(aItems);
    }

    private void mniAddPictures_Click(object sender, RoutedEventArgs e)
    {
      // CanAddPicture is checked again at click time, so nothing is inserted if the state changed
      // after the menu opened.
      if (Phobo.Program.Utils.CanAddPicture())
        Phobo.Program.Utils.InsertImages();
    }

    private void mniAddPicturesFolder_Click(object sender, RoutedEventArgs e)
    {
      if (Phobo.Program.Utils.CanAddPicture())
        Phobo.Program.Utils.InsertImagesFolder();
    }

    private void mniAddPicturesRajce_Click(object sender, RoutedEventArgs e)
    {
      if (Phobo.Program.Utils.CanAddPicture())
        Phobo.Program.Utils.InsertImagesRajce();
    }

    /// <summary>
    /// Sorting by name always resets to ascending. Re-applying the current width makes SetTileSize
    /// read the new sort key, so a visible label switches from date to name.
    /// </summary>
    private void mniSortName_Click(object sender, RoutedEventArgs e)
    {
      SetPicturesSort("name", true);
      SetTileSize(this.TileSize.Width);
    }

    private void mniSortDate_Click(object sender, RoutedEventArgs e)
    {
      // Date sort starts descending. With text shown, the following SetTileSize switches labels to
      // Date.
      SetPicturesSort("date", false);
      SetTileSize(this.TileSize.Width);
    }

    /// <summary>
    /// Keeps the stored sort key and only flips the direction, reading both values from the current
    /// list's config.
    /// </summary>
    private void mniAscending_Click(object sender, RoutedEventArgs e)
    {
      wcAlbumPictureList lPictureList = Phobo.Program.Utils.CurrentAlbumPictureList;
      string lSort = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "sort", "name");
      bool lAscending = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "ascending", true);
      SetPicturesSort(lSort, !lAscending);
    }

    /// <summary>
    /// The new flag is passed to SetTileSize explicitly because it is saved to config only
    /// afterwards. LocalUpdate then writes the change.
    /// </summary>
    private void mniShowText_Click(object sender, RoutedEventArgs e)
    {
      wcAlbumPictureList lPictureList = Phobo.Program.Utils.CurrentAlbumPictureList;
      bool lShowText = ApplicationConfig.GetFormConfig(lPictureList.livPictures, "showtext", false);
      SetTileSize(this.TileSize.Width, !lShowText);
      ApplicationConfig.SetFormConfig(lPictureList.livPictures, "showtext", !lShowText);
      ApplicationConfig.LocalUpdate();
    }

    private void mniZoomIn_Click(object sender, RoutedEventArgs e)
    {
      // One click changes the edge by 6 units. Without a slider, SetTileSize clamps, so a width of
      // 298 becomes 304 and is stored as 300.
      int lDelta = 6;

      if (fSizeSlider != null)
      {
        fSizeSlider.Value = fSizeSlider.Value + lDelta;
        return;
      }
      SetTileSize(TileSize.Width + lDelta);
    }

    private void mniZoomOut_Click(object sender, RoutedEventArgs e)
    {
      int lDelta = 6;
      
      if (fSizeSlider != null)
      {
        // Through the slider, the slider's own Minimum (cMinTileSize) limits the result.
        fSizeSlider.Value = fSizeSlider.Value - lDelta;
        return;
      }
      SetTileSize(TileSize.Width - lDelta);
    }
    #endregion

    #region actions
    /// <summary>
    /// Width always equals the clamped edge. Height is larger when a text label is shown.
    /// </summary>
    public System.Windows.Size TileSize
    {
      get { return this.livPictures.TileSize; }
    }

    /// <summary>
    /// Keeps the stored show-text flag and only changes the size.
    /// </summary>
    public void SetTileSize(double aSize)
    {
      bool lShowText = ApplicationConfig.GetFormConfig(this.livPictures, "showtext", false);
      SetTileSize(aSize, lShowText);
    }

    /// <summary>
    /// With text on, "name" sort gives Name labels and every other key, such as "date" or "custom",
    /// gives Date labels.
    /// </summary>
    public void SetTileSize(double aSize, bool aShowText)
    {
      AlbumPicturePanel.enShowText lShowText = AlbumPicturePanel.enShowText.None;

      if (aShowText)
      {
        string lSort = ApplicationConfig.GetFormConfig(this.livPictures, "sort", "name");
        if (lSort == "name")
          lShowText = AlbumPicturePanel.enShowText.Name;
        else
          lShowText = AlbumPicturePanel.enShowText.Date;
      }

      // Rounded first, then clamped. For example, 47.6 becomes 48 and then 50, and 312.2 becomes
      // 312 and then 300.
      aSize = Math.Round(aSize);
      if (aSize > cMaxTileSize)
        aSize = cMaxTileSize;
      if (aSize < cMinTileSize)
        aSize = cMinTileSize;

      ShowText = lShowText;
      Size lPictureSize = new System.Windows.Size(aSize, aSize);
      if (ShowText != AlbumPicturePanel.enShowText.None)
        lPictureSize.Height += (int)AlbumPicturePanel.AddedTextBorderSize(aSize);

      this.livPictures.TileSize = lPictureSize;
      // Only the edge is saved, without the text height, so reapplying "value" later rebuilds the
      // same tile.
      ApplicationConfig.SetFormConfig(this.livPictures, "value", aSize);
    }

    /// <summary>
    /// Saves the settings and writes them before sorting the view, so the next menu opening reads
    /// the new values.
    /// </summary>
    public void SetPicturesSort(string aSort, bool aAsc)
    {
      ApplicationConfig.SetFormConfig(this.livPictures, "sort", aSort);
      ApplicationConfig.SetFormConfig(this.livPictures, "ascending", aAsc);
      ApplicationConfig.LocalUpdate();

      DoSetPicturesSort(aSort, aAsc, this.livPictures.ItemsSource as ListCollectionView);
    }

    /// <summary>
    /// DeferRefresh makes the view re-sort once, when the using block ends, instead of after each
    /// change.
    /// </summary>
    public void DoSetPicturesSort(string aSort, bool aAscending, ListCollectionView aDataSource)
    {
      if (aDataSource == null)
        return;

      System.ComponentModel.ListSortDirection lDirection = aAscending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending;
      using (aDataSource.DeferRefresh())
      {
        aDataSource.SortDescriptions.Clear();
        // IsPlaced is always the first key, ascending, so unplaced pictures (false) come before
        // placed ones whatever the chosen direction. The chosen key only orders pictures within
        // each group.
        aDataSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(MemberUtil.MemberName<AlbumPicture, bool>(x => x.IsPlaced), System.ComponentModel.ListSortDirection.Ascending));
        // An unknown key leaves IsPlaced as the only sort. The menus here only pass "name" or
        // "date"; "custom" is reached only when other code passes it.
        switch (aSort)
        {
          case "name":
            aDataSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(MemberUtil.MemberName<AlbumPicture, string>(x => x.FileName), lDirection));
            break;
          case "date":
            aDataSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(MemberUtil.MemberName<AlbumPicture, DateTime>(x => x.DateCreated), lDirection));
            break;
          case "custom":
            aDataSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(MemberUtil.MemberName<AlbumPicture, int>(x => x.CustomSortOrder), lDirection));
            break;
        }
      }
    }

    #endregion

    #region mouse and keyboard support
    /// <summary>
    /// Enter opens the picture and is marked handled, so the list view does not act on it as well.
    /// </summary>
    private void livPictures_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        e.Handled = true;
        Phobo.Program.Utils.OpenPicture_Click();
      }
    }

    /// <summary>
    /// Refreshes the list's own menu before WPF shows it, because settings and permissions may have
    /// changed.
    /// </summary>
    private void livPictures_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
      pumPictures_Opening(livPictures.ContextMenu.Items);
    }

    /// <summary>
    /// A double click opens only the first entry of SelectedItems in the default program, and only
    /// when CanPicOpen allows it for this list.
    /// </summary>
    private void Item_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // dvojklik
      if (e.ClickCount == 2 && Phobo.Program.Utils.CanPicOpen(this) && livPictures.SelectedItems.Count > 0)
      {
        WinFormsUtils.OpenInDefaultProg(((AlbumPicture)livPictures.SelectedItems[0]).FileName);
        // je-li obsluha události dvojkliku na dokumentu v ListBoxu definována a je výsledkem akce vytvoření nového okna
        // (což je právě náš případ) vrací se špatný index prvku v ListBoxu - omezení WPF - http://social.msdn.microsoft.com/Forums/en-US/wpf/thread/dc3ce0f8-9518-43d8-99c0-4892177c47bd
        e.Handled = true;
      }
    }

    /// <summary>
    /// Every mouse-up on an item is marked handled, left button included. A right click refreshes
    /// that item's own menu and opens it by hand.
    /// </summary>
    private void Item_MouseUp(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
      if (e.ChangedButton == MouseButton.Right)
      {
        // Nutno projít menu, které prvek zobrazí, a disablovat to, co by nemělo být akceptováno v tomto stavu dokumentu
        // (nebo naopak povolit, pokud by původně bylo disablováno).

        FrameworkElement lItem = sender as FrameworkElement;
        this.pumPicture_Opening(lItem.ContextMenu.Items);

        OpenContextMenu(sender as FrameworkElement);
      }
    }

    void OpenContextMenu(System.Windows.FrameworkElement element)
    {
      if (element.ContextMenu != null)
      { 
        // Placing the menu at the clicked element positions it there rather than at a default
        // target.
        element.ContextMenu.PlacementTarget = element;
        element.ContextMenu.IsOpen = true;
      }
    }
    #endregion

    #region drag and drop support
    /// <summary>
    /// Starts from None and handled. Files in a known clipboard format copy into the publication,
    /// with a message naming it. A dragged AlbumPicture collection stays None. Any other data is
    /// left to CustomDragEnter. Exceptions are only logged.
    /// </summary>
    private void livPictures_DragEnter(object sender, System.Windows.DragEventArgs e)
    {
      RListView lList = livPictures;
      try
      {
        string lMessage = "";
        string lMessageParam = "";

        e.Effects = DragDropEffects.None;
        e.Handled = true;

        if (this.Publication != null && !this.Publication.ReadOnly)
        {
          if (CallaViaUtilities.IsKnownClipboardFormat(e.Data))
          {
            e.Effects = System.Windows.DragDropEffects.Copy;
            lMessage = Zendavio.Phobo.Properties.Resources.wcAlbumPictureList_AddPictures;
            lMessageParam = this.Publication.Name;
          }
          else
          {
            if (e.Data.GetDataPresent(typeof(System.Collections.ObjectModel.Collection<AlbumPicture>)))
            {
              e.Effects = DragDropEffects.None;
            }
            else
            { 
              if (CustomDragEnter != null)
                CustomDragEnter(e, out lMessage, out lMessageParam);
            }
          }
        }

        Point lPoint = e.GetPosition(this);
        // The helper is told about every drag, even refused ones, so it can show the None cursor
        // and the message.
        DropTargetHelper.DragEnter(this.HostHandle, e.Data, lPoint, e.Effects, lMessage, lMessageParam);

        // Protože System.Windows.DragEventArgs nepodporují přístup k Effects v DragOver, odložím si výsledek do LastEffect seznamu
        lList.LastEffect = e.Effects;
      }
      catch (System.Exception lEx)
      {
        ApplicationLog.LogException(lEx);
      }
    }

    private void livPictures_DragOver(object sender, System.Windows.DragEventArgs e)
    {
      RListView lList = livPictures;
      try 
      {
        e.Handled = true;

        // Protože System.Windows.DragEventArgs nepodporují přístup k Effects v DragOver, převezmu si výsledek, který jsem odložil v DragEnter
        e.Effects = lList.LastEffect.Value;

        // Checks the publication again on every move, so a publication that turns read-only
        // mid-drag stops accepting.
        if (this.Publication == null || this.Publication.ReadOnly)
        {
          e.Effects = DragDropEffects.None;
          lList.LastEffect = e.Effects;
        }

        Point lPoint = e.GetPosition(this);
        DropTargetHelper.DragOver(lPoint, e.Effects);

        // Protože System.Windows.DragEventArgs nepodporují přístup k Effects v DragOver, odložím si výsledek do LastEffect seznamu
        lList.LastEffect = e.Effects;
      }
      catch (System.Exception lEx)
      {
        ApplicationLog.LogException(lEx);
      }
    }

    /// <summary>
    /// Unlike the other drag handlers, errors here are logged and shown to the user. Known file
    /// formats are pasted into the publication by ID and then shown; other data reaches
    /// CustomDragDrop only when the drop point maps to an item.
    /// </summary>
    private void livPictures_Drop(object sender, System.Windows.DragEventArgs e)
    {
      bool lNotify = false;
      RListView lList = livPictures;
      try
      {
        e.Handled = true;
        // Protože System.Windows.DragEventArgs nepodporují přístup k Effects v DragOver, převezmu si výsledek, který jsem odložil v DragEnter
        e.Effects = lList.LastEffect.Value;

        Point lPoint = e.GetPosition(this);
        try
        {
          // Returning here still runs the finally block, so the helper is told the drag ended even
          // when nothing is dropped.
          if (this.Publication == null || this.Publication.ReadOnly)
            return;

          if (this.Publication.ReadOnly)
            lNotify = true;
          else
          {
            if (CallaViaUtilities.IsKnownClipboardFormat(e.Data))
            {
              CallaViaUtilities.PasteFiles(new System.Windows.Forms.DataObject(e.Data), this.Publication.ID);
              Phobo.Program.Utils.ShowInsertedImages(this.Publication);
            }
            else
            {
              int lIndex;
              bool lBefore;
              if (CustomDragDrop != null && livPictures.GetRelativeItemAt(lPoint, out lIndex, out lBefore))
                CustomDragDrop(e, lIndex, lBefore);
            }
          }
        }
        finally
        {
          // Runs after an early return, a paste or an exception, so the helper sees the end of
          // every drag that reached Drop.
          DropTargetHelper.Drop(e.Data, lPoint, e.Effects);
        }

        if (lNotify)
          CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
      }
      catch (System.Exception lEx)
      {
        WinFormsUtils.LogAndShowException(lEx);
      }
    }

    /// <summary>
    /// Lets the helper clear whatever it showed for this drag when the cursor leaves; failures are
    /// only logged.
    /// </summary>
    private void livPictures_DragLeave(object sender, System.Windows.DragEventArgs e)
    {
      try
      {
        e.Handled = true;
        DropTargetHelper.DragLeave(e.Data);
      }
      catch (System.Exception lEx)
      {
        ApplicationLog.LogException(lEx);
      }
    }
    #endregion

  }
}
