/*
 * Shows a list of publications with a "My books" button and two context menus, one for the whole
 * list and one for a single item. The sort order is read from and saved to form configuration
 * under the keys "sort" and "ascending", and it is applied to the list's ListCollectionView. Each
 * menu's opening handler sets the enabled and checked state of its items from the Program.Utils
 * predicates just before the menu appears. Each click handler checks the same predicate again
 * before it acts. Three one-way value converters turn dates, publication states and booleans into
 * display values for bindings.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Zendavio.Phobo;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.Properties;

using Zendavio.Common.Data;

using Zendavio.SQL.Calroren;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.WPF;


namespace Zendavio.Phobo.AlbumBrowserControls {
	/// <summary>
	/// Interaction logic for wcPublicationList.xaml
	/// </summary>
	public partial class wcPublicationList : UserControl {
		
		/// <summary>
		/// Shared by all instances: the normal icon and the hover icon, which
		/// MyBooksButtonIsMouseOverChanged swaps between.
		/// </summary>
		private static ImageSource ICO_MyBooks = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/Toolbar/tomasArrow.png");
		private static ImageSource ICO_MyBooksSel = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/Toolbar/tomasArrow_sel.png");

		/// <summary>
		/// Applied to btnMyBooks only while the mouse is over it; at any other time both brushes
		/// are reset to transparent.
		/// </summary>
		private SolidColorBrush fMyBooksButtonBorder = new SolidColorBrush(Color.FromRgb(186, 216, 252));
		private SolidColorBrush fMyBooksButtonBackground = new SolidColorBrush(Color.FromRgb(247, 250, 255));


		public wcPublicationList()
		{
			InitializeComponent();
			// The control and the list take their background from configuration in code,
			// overriding any value set in the markup.
			Background = ApplicationConfig.cBackgroundBrush;
			this.livPublications.Background = ApplicationConfig.cBackgroundBrush;

			// The descriptor watches IsMouseOver on btnMyBooks, so the handler runs both when the
			// mouse enters and when it leaves.
			DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.
				FromProperty(UIElement.IsMouseOverProperty, typeof(Border));
			prop.AddValueChanged(this.btnMyBooks, new EventHandler(this.MyBooksButtonIsMouseOverChanged));
			// The handler runs only when the value changes, so the starting icon has to be set
			// here.
			this.imgMyBooks.Source = ICO_MyBooks;
		}

		private void MyBooksButtonIsMouseOverChanged(object sender, EventArgs e)
		{
			if (this.btnMyBooks.IsMouseOver)
			{
				this.btnMyBooks.BorderBrush = this.fMyBooksButtonBorder;
				this.btnMyBooks.Background = this.fMyBooksButtonBackground;
				this.imgMyBooks.Source = ICO_MyBooksSel;
			}
			else
			{
				this.btnMyBooks.BorderBrush = Brushes.Transparent;
				this.btnMyBooks.Background = Brushes.Transparent;
				this.imgMyBooks.Source = ICO_MyBooks;
			}
		}


		#region Contextove menu

		private void btnMyBooks_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			pumPublications_Opening(btnMyBooks.ContextMenu.Items);
		}

		/// <summary>
		/// Used when a new data source is supplied: it applies the saved sort, defaulting to "name"
		/// ascending, and writes nothing back to configuration.
		/// </summary>
		public void SetPublicationsSort(ListCollectionView aDataSource) {
			string sort = ApplicationConfig.GetFormConfig(this.livPublications, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPublications, "ascending", true);
			DoSetPublicationsSort(sort, asc, aDataSource);
		}

		/// <summary>
		/// Applies the sort to the current ItemsSource and then saves both keys before one
		/// LocalUpdate. If the source is not a ListCollectionView, the view is left as it is but
		/// the choice is still saved.
		/// </summary>
		public void SetPublicationsSort(string aSort, bool aAsc)
		{
			DoSetPublicationsSort(aSort, aAsc, this.livPublications.ItemsSource as ListCollectionView);
			ApplicationConfig.SetFormConfig(this.livPublications, "sort", aSort);
			ApplicationConfig.SetFormConfig(this.livPublications, "ascending", aAsc);
			ApplicationConfig.LocalUpdate();
		}

		/// <summary>
		/// Clears every sort description and then adds at most one. An unknown key leaves the view
		/// unsorted, and a null source does nothing.
		/// </summary>
		private void DoSetPublicationsSort(string aSort, bool aAscending, ListCollectionView aDataSource)
		{
			if (aDataSource == null)
				return;
			ListSortDirection direction = aAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			// DeferRefresh makes the view re-sort once when it is disposed, not once after Clear
			// and again after Add.
			using (aDataSource.DeferRefresh())
			{
				aDataSource.SortDescriptions.Clear();
				switch (aSort)
				{
					case "name":
						// The property name comes from a lambda, so the sort path follows any
						// rename of Publication.Name.
						aDataSource.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, string>(x => x.Name), direction));
						break;
					case "date":
						aDataSource.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, DateTime>(x => x.DateCreated), direction));
						break;
					case "state":
						aDataSource.SortDescriptions.Add(new SortDescription(MemberUtil.MemberName<Publication, enPublicationState>(x => x.State), direction));
						break;
				}
			}
		}


		/// <summary>
		/// Only a double click (ClickCount 2) opens the editor; single clicks pass through, and the
		/// event is not marked handled.
		/// </summary>
		private void Item_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount == 2)
				Program.Utils.ShowPublicationEditor();
		}

		/// <summary>
		/// Each item carries its own context menu; its entries are refreshed through
		/// pumPublication_Opening.
		/// </summary>
		private void Item_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{	
			FrameworkElement item = sender as FrameworkElement;
			pumPublication_Opening(item.ContextMenu.Items);
		}

		private void livPublications_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				Program.Utils.ShowPublicationEditor();
				// Marking the event handled keeps Return from being processed further after the
				// editor opens.
				e.Handled = true;
			}
		}

		private void livPublications_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
			pumPublications_Opening(this.livPublications.ContextMenu.Items);
		}

		/// <summary>
		/// Refreshes the list-level menu; a null collection is ignored. The check marks reflect the
		/// saved configuration, not the view: with sort "date" and ascending false, only
		/// mniSortDate is checked and mniSortAsc is unchecked.
		/// </summary>
		private void pumPublications_Opening(ItemCollection aItems)
		{
			if (aItems == null)
				return;

			string sort = ApplicationConfig.GetFormConfig(this.livPublications, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPublications, "ascending", true);

			MenuItemByName(aItems, "mniCreateBook").IsEnabled = Program.Utils.CanNewBook();

			MenuItemByName(aItems, "mniSortName").IsChecked = (sort == "name");
			MenuItemByName(aItems, "mniSortDate").IsChecked = (sort == "date");
			MenuItemByName(aItems, "mniSortState").IsChecked = (sort == "state");
			MenuItemByName(aItems, "mniSortAsc").IsChecked = asc;

		}

		private void mniCreateBook_Click(object sender, RoutedEventArgs e) {
			if (Program.Utils.CanNewBook())
				Program.Utils.NewPublicationWizard();
		}

		/// <summary>
		/// Choosing a key also resets the direction: name and state sort ascending, while date
		/// sorts descending so the newest come first.
		/// </summary>
		private void mniSortName_Click(object sender, RoutedEventArgs e) {
			SetPublicationsSort("name", true);
		}

		private void mniSortDate_Click(object sender, RoutedEventArgs e) {
			SetPublicationsSort("date", false);
		}

		private void mniSortState_Click(object sender, RoutedEventArgs e) {
			SetPublicationsSort("state", true);
		}

		/// <summary>
		/// Keeps the saved key and inverts the saved direction; for example, "date" with false
		/// becomes "date" with true, and the result is saved.
		/// </summary>
		private void mniSortAsc_Click(object sender, RoutedEventArgs e) {
			string sort = ApplicationConfig.GetFormConfig(this.livPublications, "sort", "name");
			bool asc = ApplicationConfig.GetFormConfig(this.livPublications, "ascending", true);
			SetPublicationsSort(sort, !asc);
		}


		/// <summary>
		/// Refreshes the item menu before it opens. MenuItemByName returns null for a name it
		/// cannot find, and each result here is used directly, so the markup must hold every named
		/// item at the top level, with mniInsertRajce inside mniInsertPictures.
		/// </summary>
		public void pumPublication_Opening(ItemCollection aItems) {

			MenuItemByName(aItems, "mniNewBook").IsEnabled = Program.Utils.CanNewBook();
			MenuItemByName(aItems, "mniEditBook").IsEnabled = Program.Utils.CanEditBook();

			MenuItem item = MenuItemByName(aItems, "mniInsertPictures");
			item.IsEnabled = Program.Utils.CanAddPicture();
			MenuItemByName(item.Items, "mniInsertRajce").Visibility = ApplicationConfig.RajceVisible ? Visibility.Visible : Visibility.Collapsed;

			MenuItemByName(aItems, "mniRenameBook").IsEnabled = Program.Utils.CanRenameBook();
			MenuItemByName(aItems, "mniShowBookInfopanel").IsEnabled = Program.Utils.CanShowInfoPanel();
			MenuItemByName(aItems, "mniShowBookInfopanel").IsChecked = Program.Utils.IsInfoPanelVisible;

			MenuItemByName(aItems, "mniPublish").IsEnabled = Program.Utils.CanPublish();
			// The publish submenu is filled with aSubMenu set to true, so its main entry is drawn
			// in normal weight.
			this.pumPochlubSe_Opening(MenuItemByName(aItems, "mniPublish").Items, true);

			MenuItemByName(aItems, "mniOrder").IsEnabled = Program.Utils.CanOrder();
			MenuItemByName(aItems, "mniAutoFlow").IsEnabled = Program.Utils.CanAutoFlow();
			MenuItemByName(aItems, "mniUnplaceAll").IsEnabled = Program.Utils.CanUnplaceAll();

			MenuItemByName(aItems, "mniChangeProduct").IsEnabled = Program.Utils.CanChangeProduct();
			MenuItemByName(aItems, "mniChangeFormat").IsEnabled = Program.Utils.CanChangeFormat();
			MenuItemByName(aItems, "mniChangeDesign").IsEnabled = Program.Utils.CanChangeDesign();

			MenuItem miVariant = MenuItemByName(aItems, "mniSetMainVariant");
			miVariant.IsEnabled = Program.Utils.CanSetVariant();
			// The variant submenu is rebuilt on every opening: it is cleared first so entries do
			// not pile up, and it is filled only when setting a variant is allowed.
			miVariant.Items.Clear();
			if (miVariant.IsEnabled)
				CallaViaUtilities.InitVariantSubmenu(miVariant.Items, Program.Utils.CurrentPublication, this.SetPublicationVariant_Click);

			MenuItemByName(aItems, "mniCancelOrder").IsEnabled = Program.Utils.CanCancelBook();

			MenuItemByName(aItems, "mniReOpenPublication").IsEnabled = Program.Utils.CanReOpenBook();

			MenuItemByName(aItems, "mniDeleteBook").IsEnabled = Program.Utils.CanDeleteBook();
			MenuItemByName(aItems, "mniFindMissing").IsEnabled = Program.Utils.CanFindMissing();

			MenuItemByName(aItems, "mniShowPreview").IsEnabled = Program.Utils.CanShowPreview();
		}

		/// <summary>
		/// aSubMenu picks the font weight: normal inside a submenu, bold otherwise. The header
		/// reads "update" when a published version can be shown and "publish" when it cannot.
		/// </summary>
		private void pumPochlubSe_Opening(ItemCollection aItems, bool aSubMenu)
		{
			MenuItem mnuPublish = MenuItemByName(aItems, "mniCreatePublished");
			mnuPublish.FontWeight = (aSubMenu ? FontWeights.Normal : FontWeights.Bold);
			mnuPublish.IsEnabled = Program.Utils.CanPublish();
			if (!Program.Utils.CanShowPublished())
				mnuPublish.Header = Zendavio.Phobo.Properties.Resources.frmMain_PublishBook;
			else
				mnuPublish.Header = Zendavio.Phobo.Properties.Resources.frmMain_UpdatePublished;
			
			MenuItemByName(aItems, "mniShowPublished").IsEnabled = Program.Utils.CanShowPublished();
			MenuItemByName(aItems, "mniDeletePublished").IsEnabled = Program.Utils.CanDeletePublished();
		}

		public void mniNewBook_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanNewBook())
				Program.Utils.NewPublicationWizard();
		}

		private void mniEditBook_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanEditBook())
				Program.Utils.ShowPublicationEditor();
		}

		private void mniInsertPictureFile_Click(object sender, RoutedEventArgs e)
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
				Program.Utils.InsertImagesRajce();
		}

		private void mniRenameBook_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanRenameBook())
				Program.Utils.RenamePublicationWizard(Program.Utils.CurrentPublication);
		}

		private void mniShowBookInfopanel_Click(object sender, RoutedEventArgs e)
		{
			// Toggles the info panel by inverting its current visibility.
			Program.Utils.SetInfoPanelVisibility(!Program.Utils.IsInfoPanelVisible);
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


		private void mniOrder_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanOrder())
				Program.Utils.DoOrderWizard();
		}

		private void mniAutoFlow_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanAutoFlow())
				Program.Utils.AutoFlow();
		}

		private void mniUnplaceAll_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanUnplaceAll())
				Program.Utils.UnplaceAll();
		}

		private void mniChangeProduct_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanChangeProduct())
				Program.Utils.DoChangeProduct();
		}

		private void mniChangeFormat_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanChangeFormat())
				Program.Utils.ChangeFormat();
		}

		private void mniChangeDesign_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanChangeDesign())
				Program.Utils.DoChangeDesign();
		}

		/// <summary>
		/// Attached to the generated variant entries; each entry's Tag holds its
		/// DataProductVariant. A Tag of any other type is passed on as null.
		/// </summary>
		public void SetPublicationVariant_Click(object sender, RoutedEventArgs e) {
			MenuItem item = sender as MenuItem;
			if (item != null)
				Program.Utils.SetPublicationVariant(item.Tag as BusLa.DataProductVariant);
		}

		private void mniCancel_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanCancelBook())
				Program.Utils.DoCancelBook();
		}

		private void mniReOpenPublication_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanReOpenBook())
				Program.Utils.DoReOpenPublication();
		}

		private void mniDeleteBook_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanDeleteBook())
				Program.Utils.DoDeleteBook();
		}


		private void mniFindMissing_Click(object sender, RoutedEventArgs e)
		{
			// The wizard receives the ID of the current publication.
			if (Program.Utils.CanFindMissing())
				frmFindMissingFiles.FindMissingFilesWizard(Program.Utils.CurrentPublication.ID);
		}


		private void mniShowPreview_Click(object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanShowPreview())
				Program.Utils.ShowPreview();
		}

		private void mniExit_Click(object sender, RoutedEventArgs e)
		{
			// The main form is closed only when CanExit allows it.
			if (Program.Utils.CanExit())
				Program.MainForm.Close();
		}


		/// <summary>
		/// Scans only the direct children of the collection and skips entries that are not
		/// MenuItems, such as separators. It returns the first item whose Name matches, or null
		/// when nothing matches.
		/// </summary>
		private MenuItem MenuItemByName(ItemCollection aItems, string aName)
		{
			MenuItem retvalue = null;
			MenuItem item;
			for (int i = 0; i < aItems.Count; i++)
			{
				item = aItems[i] as MenuItem;
				if (item != null && item.Name == aName)
				{
					retvalue = item;
					break;
				}
			}

			return retvalue;
		}

		#endregion

	}

	/// <summary>
	/// One-way converter: a null value or a value that is not a DateTime gives null. Otherwise it
	/// returns ToShortDateString, which formats with the current thread culture and ignores the
	/// culture argument.
	/// </summary>
	public class ShortDateConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is DateTime))
				return null;
			DateTime date = (DateTime)value;
			return date.ToShortDateString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converting back always throws, so bindings that use this converter must be one-way.
			throw new NotSupportedException("ConvertBack not supported");
		}
	}

	/// <summary>
	/// Maps an enPublicationState to its display text through ModuleResources; a null value or any
	/// other type gives null.
	/// </summary>
	public class PublicationStateConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is enPublicationState))
				return null;
			return ModuleResources.ResourceString((enPublicationState)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("ConvertBack not supported");
		}
	}

	/// <summary>
	/// Turns a boolean into a font weight: true gives bold, false gives normal, and null or a
	/// non-boolean gives null.
	/// </summary>
	public class SelectedBoldConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is bool))
				return null;
			return ((bool)value) ? FontWeights.Bold : FontWeights.Normal;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("ConvertBack not supported");
		}
	}
}
