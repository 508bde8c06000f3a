using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Zendavio.Phobo.PublicationEditorControls
{
	/// <summary>
	/// The spreads of the edited book in a row (DataPublication.GPublicationMultiPageList, whose
	/// list index is the spread's MultipageIndex); choosing one asks the editor to show it. Delete
	/// and Select All pressed here act on the spread editor's components (wcMain's class bindings).
	/// </summary>
	public partial class wcMultiPageList : UserControl
	{
		public delegate void MultipageSelectedEvent(int aMultipageIndex);

		public MultipageSelectedEvent MultipageSelected;

		private bool fSelecting;

		public wcMultiPageList()
		{
			InitializeComponent();
		}

		public void SetItemsSource(ICollectionView aSource)
		{
			livMultiPages.ItemsSource = aSource;
		}

		/// <summary>
		/// Marks the spread the editor shows, without asking the editor to show it again.
		/// </summary>
		public void SelectMultipage(int aMultipageIndex)
		{
			fSelecting = true;
			livMultiPages.SelectedIndex = aMultipageIndex;
			if (livMultiPages.SelectedItem != null)
			{
				livMultiPages.ScrollIntoView(livMultiPages.SelectedItem);
			}
			fSelecting = false;
		}

		private void livMultiPages_SelectionChanged(Object sender, SelectionChangedEventArgs e)
		{
			// Re-reading the spreads empties the list, which leaves no selection (-1).
			if (!fSelecting && MultipageSelected != null && livMultiPages.SelectedIndex >= 0)
			{
				MultipageSelected(livMultiPages.SelectedIndex);
			}
		}
	}
}
