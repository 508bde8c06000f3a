/*
 * Hosts the album browser: a publication list beside a picture tile view with zoom, sorting, an
 * info panel, a debug line and a resizable splitter. Init must run after construction; it
 * subscribes to changes of the current publication and applies the stored zoom and splitter width.
 * Each change of the current publication flows through PublicationsCurrentChanged, which queues
 * the publication once for an image check, re-sorts its pictures, refreshes the info panel and
 * rebinds the picture list. Zoom changes from the wheel, the buttons or the slider all go through
 * traPictureZoom, whose ValueChanged handler resizes the tiles.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    using static Zendavio.Phobo.BusLa.DatabaseAccess;
	public partial class wcAlbumBrowser : UserControl
	{
		/// <summary>
		/// Wheel steps not yet applied to the zoom; only the fraction below one step is carried
		/// between events.
		/// </summary>
		private double fDelta;
		/// <summary>
		/// Set when a picture refresh was requested while the control was hidden, so
		/// CheckActualizePicturesView can apply it later.
		/// </summary>
		private bool needActualizePicturesView;
		/// <summary>
		/// Filled by DebugReadPublicationInfo and shown by SetDebugInfoVisible, so the read must
		/// come first for the text to be current.
		/// </summary>
		private string fPublicationInfo = "";
		/// <summary>
		/// Grid column of the splitter, set in PrepareSplitter; GridSizeChanged also reads the
		/// column after it.
		/// </summary>
		private int fSplitterColumn;

		public wcAlbumBrowser()
		{
			InitializeComponent();
			Background = ApplicationConfig.cBackgroundBrush;
			txtDebugInfo.Background = ApplicationConfig.cBackgroundBrush;
			// Closing goes through Program.Utils rather than hiding the panel here, so the shared
			// visibility state is updated too.
			wcoInfoPanel.OnCloseInfoPanelEvent = OnCloseInfoPanel;
		}

		public void Init(IntPtr aHostHandle)
		{
			wcoAlbumPictureList.HostHandle = aHostHandle;
			PrepareSplitter(splMain);
			if (PublicationList.GPublicationList != null)
			{
				PublicationList.GPublicationList.AllPublications.CurrentChanged += PublicationsCurrentChanged;
				SetProgressVisible(false);
				SetThumbProgressVisible(false);

				Brush lBrush = ApplicationConfig.InstallType_Brush();
				if (lBrush != null)
				{
					wcoPublicationList.txtMyBooks.Foreground = lBrush;
				}
				wcoPublicationList.txtMyBooks.Text = wcoPublicationList.txtMyBooks.Text + ApplicationConfig.InstallType_Name();
				wcoAlbumPictureList.AdoptBrowserMode(traPictureZoom);
				// A slider's ValueChanged fires only when the value actually changes, so when the
				// stored zoom (default 118) already equals the slider value the tiles are sized
				// directly; otherwise the assignment triggers traPictureZoom_ValueChanged.
				int lValue = ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "value", 118);
				if (traPictureZoom.Value == lValue)
				{
					SetTileSize(lValue);
				}
				else
				{
					traPictureZoom.Value = lValue;
				}
			}

			pnlGroup.ContextMenu.ItemsSource = wcoAlbumPictureList.FindResource("pumPictures_Items") as IEnumerable;
		}

		private void PublicationsCurrentChanged(Object sender, EventArgs e)
		{
			Publication lCurrentPublication = PublicationList.GPublicationList.AllPublications.CurrentItem as Publication;
			if (lCurrentPublication != null)
			{
				// The ImagesChecked flag keeps a publication from being queued for image checking
				// more than once.
				if (!lCurrentPublication.ImagesChecked)
				{
					BusLa.ImageProcessing.AddPublicationToCheck(lCurrentPublication.ID);
					lCurrentPublication.ImagesChecked = true;
				}
				SetPictureSort(lCurrentPublication.AlbumPictures.AllPictures);
				ActualizeInfoPanel();
				if (ApplicationConfig.gShowDebugInfo)
				{
					DebugReadPublicationInfo(lCurrentPublication.ID);
					SetDebugInfoVisible(true);
				}
			}
			SetPicturesPublication(lCurrentPublication); // always, not only "lCurrentPublication != null", because texts in list need to be changed, even if predecessor had no pictures
			Program.Utils.UpdateToolbar();
		}

		public void SetPicturesPublication(Publication aPublication)
		{
			wcoAlbumPictureList.Publication = aPublication;
			if (aPublication != null)
			{
				wcoAlbumPictureList.SetItemsSource(aPublication.AlbumPictures.AllPictures);
			}
			else
			{
				wcoAlbumPictureList.SetItemsSource(null);
			}
			// Counts placed pictures and treats the rest as unplaced; e.g. 10 pictures with 3
			// placed gives 3 and 7, in that order in the text.
			int lCount = 0;
			int lCountUsed = 0;
			if (aPublication != null && aPublication.AlbumPictures != null)
			{
				lCount = (aPublication.AlbumPictures).Count;
				for (int i = 0; i < lCount; i++)
				{
					AlbumPicture lAlbumPicture = aPublication.AlbumPictures[i];
					if (lAlbumPicture.IsPlaced)
					{
						lCountUsed += 1;
					}
				}
			}
			txtPicturesCounts.Text = String.Format("({0} použito, {1} připraveno)", lCountUsed, (lCount - lCountUsed));
		}

		private void pnlGroup_ContextMenuOpening(Object sender, ContextMenuEventArgs e)
		{
			wcoAlbumPictureList.pumPictures_Opening(pnlGroup.ContextMenu.Items);
		}

		public void OnPreviewMouseWheel(Object sender, MouseWheelEventArgs e)
		{
			// Only Ctrl+wheel zooms; without Ctrl the event is left unhandled so the view scrolls
			// as usual.
			if (((Keyboard.Modifiers) & ModifierKeys.Control) != 0)
			{
				fDelta += WPFUtils.CalcRealWheelDelta(e.Delta);
				// Small deltas accumulate until they reach one whole step; e.g. three deltas of
				// 0.4 give 1.2, so one step is applied and 0.2 is kept. The int cast truncates
				// toward zero, so negative deltas behave the same way.
				if (Math.Abs(fDelta) >= +1)
				{
					int lDelta = (int) fDelta; fDelta -= lDelta;
					// One step moves the zoom by a fortieth of the slider range; with a range of
					// 200 that is 5, the same as the plus and minus buttons.
					double lNewValue = (int) (lDelta * (traPictureZoom.Maximum - traPictureZoom.Minimum) / 40);
					traPictureZoom.Value = traPictureZoom.Value + lNewValue;
				}
				e.Handled = true;
			}
		}

		public void SetThumbProgressVisible(Boolean aVisible)
		{
			wcoToolbarProgress.SetThumbProgressVisible(aVisible);
		}

		public void ShowThumbProgress(String aMessage)
		{
			wcoToolbarProgress.ShowThumbProgress(aMessage);
		}

		public void SetProgressVisible(Boolean aVisible)
		{
			wcoToolbarProgress.SetProgressVisible(aVisible);
		}

		public void SetProgress(ProgressChangedEventArgs e)
		{
			wcoToolbarProgress.SetProgress(e);
		}

		public void CheckActualizeInfoPanel()
		{
			ActualizeInfoPanel();
		}

		public void CheckActualizePicturesView()
		{
			if (needActualizePicturesView)
			{
				ActualizePicturesView();
			}
		}

		/// <summary>
		/// Re-sorting is deferred while the control is hidden; the flag records the pending work.
		/// </summary>
		public void ActualizePicturesView()
		{
			if (IsVisible)
			{
				SetPictureSort(Program.Utils.CurrentPublication.AlbumPictures.AllPictures);
				needActualizePicturesView = false;
			}
			else
			{
				needActualizePicturesView = true;
			}
		}

		public void FocusPublication(Publication aPublication)
		{
			BindableListCollectionView lPublications = wcoPublicationList.livPublications.ItemsSource as BindableListCollectionView;
			lPublications.MoveCurrentTo(aPublication);
			wcoPublicationList.livPublications.Focus();
			wcoPublicationList.livPublications.ScrollIntoView(lPublications.CurrentItem as Publication);
		}

		public void SetTileSize(double aValue)
		{
			if (wcoAlbumPictureList != null)
			{
				wcoAlbumPictureList.SetTileSize(aValue);
			}
		}

		/// <summary>
		/// Sort field and direction come from the stored form settings, defaulting to ascending by
		/// name.
		/// </summary>
		public void SetPictureSort(ListCollectionView aDataSource)
		{
			String lSort = ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "sort", "name");
			Boolean lAscending = ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "ascending", true);
			wcoAlbumPictureList.DoSetPicturesSort(lSort, lAscending, aDataSource);
		}

		private void OnCloseInfoPanel()
		{
			Program.Utils.SetInfoPanelVisibility(false);
		}

		public void SetInfoPanelVisibility(Boolean aVisibility)
		{
			if (aVisibility)
			{
				wcoInfoPanel.Visibility = Visibility.Visible;
				ActualizeInfoPanel();
			}
			else
			{
				wcoInfoPanel.Visibility = Visibility.Collapsed;
			}
		}

		public void ActualizeInfoPanel()
		{
			if (IsInfoPanelVisible)
			{
				wcoInfoPanel.ShowPublication(Program.Utils.CurrentPublication);
			}
		}

		public Boolean IsInfoPanelVisible
		{
			get { return wcoInfoPanel.Visibility == Visibility.Visible; }
		}

		/// <summary>
		/// Clears the previous text first, so a publication with no row leaves only the web service
		/// part in the debug line.
		/// </summary>
		public void DebugReadPublicationInfo(int aPubID)
		{
			fPublicationInfo = "";
			DBClient.AssignQueryCommandText("Debug read Publication info");
			DBClient.Query.Parameters.Add("pubID", aPubID);
			DBClient.Query.Execute(
				delegate
				{
					using (IDataReader lReader = DBClient.Query.ExecuteReader())
					{
						if (lReader.Read())
						{
							fPublicationInfo = String.Format("degIDCover={0},  degIDInner={1},  pubID={2}", lReader["degIDCover"].ToString(), lReader["degIDInner"].ToString(), aPubID.ToString());
						}
					}
				});
		}

		public void SetDebugInfoVisible(Boolean aVisible)
		{
			txtDebugInfo.Text = "WebService: " + ApplicationConfig.Central.WebService.Url + "  " + fPublicationInfo;
			txtDebugInfo.Visibility = aVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		public void PrepareSplitter(GridSplitter aSplitter)
		{
			// The stored width, 300 by default, is applied to the splitter's own column; if the
			// splitter has no parent Grid nothing is applied and no handlers are attached.
			int lWidth = ApplicationConfig.GetFormConfig(splMain, "left_size", 300);
			Grid lGrid = WPFUtils.FindParent<Grid>(aSplitter);
			if (lGrid == null) return;
			fSplitterColumn = Grid.GetColumn(aSplitter);
			lGrid.ColumnDefinitions[fSplitterColumn].Width = new GridLength(lWidth);
			aSplitter.DragCompleted += SplitterDragCompleted;
			lGrid.SizeChanged += GridSizeChanged;
		}

		private void SplitterDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
		{
			GridSplitter lSplitter = sender as GridSplitter;
			Grid lGrid = WPFUtils.FindParent<Grid>(lSplitter);
			if (lGrid == null) return;
			
			double lLeftPanelWidth = grdLayout.ColumnDefinitions[0].Width.Value;
			// The width is truncated to whole pixels before it is stored.
			ApplicationConfig.SetFormConfig(splMain, "left_size", (double) (int) lLeftPanelWidth);
		}

		private void GridSizeChanged(object sender, SizeChangedEventArgs e)
		{
			Grid lGrid = sender as Grid;
			if (lGrid == null) return;
			
			// Caps the left column so the right column keeps its MinWidth, but never below the
			// left column's own MinWidth; e.g. widths 300 and 700 with a right minimum of 400 give
			// a cap of 600, and a left minimum of 650 would raise it to 650.
			double lTotal = lGrid.ColumnDefinitions[fSplitterColumn].ActualWidth + lGrid.ColumnDefinitions[fSplitterColumn + 1].ActualWidth;
			double lPossibleMax = lTotal - lGrid.ColumnDefinitions[fSplitterColumn + 1].MinWidth;
			if (lPossibleMax < lGrid.ColumnDefinitions[fSplitterColumn].MinWidth)
			{
				lPossibleMax = lGrid.ColumnDefinitions[fSplitterColumn].MinWidth;
			}
			lGrid.ColumnDefinitions[fSplitterColumn].MaxWidth = lPossibleMax;
		}

		private void btnRotateCCW_Click(Object sender, RoutedEventArgs e)
		{
			Program.Utils.RotateCCW_Click();
		}

		private void btnRotateCW_Click(Object sender, RoutedEventArgs e)
		{
			Program.Utils.RotateCW_Click();
		}

		/// <summary>
		/// Deletion runs only when Program.Utils allows it for the current picture list, and acts
		/// on that list's selection.
		/// </summary>
		private void btnRemovePicture_Click(Object sender, RoutedEventArgs e)
		{
			wcAlbumPictureList lAlbumPictureList = Program.Utils.CurrentAlbumPictureList;
			if (Program.Utils.CanDeletePictures(lAlbumPictureList))
			{
				Program.Utils.DeleteImages(lAlbumPictureList.Publication, CallaViaUtilities.GetSelectedPictures(lAlbumPictureList));
			}
		}
		private void traPictureZoom_ValueChanged(Object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			SetTileSize(traPictureZoom.Value);
		}

		private void btnMinus_Click(Object sender, RoutedEventArgs e)
		{
			// The slider clamps values to its range, so repeated clicks stop at the minimum or
			// maximum.
			traPictureZoom.Value = traPictureZoom.Value - 5;
		}

		private void btnPlus_Click(Object sender, RoutedEventArgs e)
		{
			traPictureZoom.Value = traPictureZoom.Value + 5;
		}

		public void Edit_SubmenuOpened(MenuItem aMenuItem_SelectedObject)
		{
			// The Tag marks that the picture items are already attached, so ItemsSource is
			// assigned only once per menu item.
			if (!(aMenuItem_SelectedObject.Tag is String) || ((String) aMenuItem_SelectedObject.Tag != "pumPicture_Items"))
			{
				aMenuItem_SelectedObject.ItemsSource = wcoAlbumPictureList.FindResource("pumPicture_Items") as IEnumerable;
				aMenuItem_SelectedObject.Tag = "pumPicture_Items";
			}
			// The submenu is usable only with at least one selected picture; its items are then
			// prepared for that selection.
			if (wcoAlbumPictureList.livPictures.SelectedItems.Count > 0)
			{
				aMenuItem_SelectedObject.IsEnabled = true;
				wcoAlbumPictureList.pumPicture_Opening(aMenuItem_SelectedObject.Items);
			}
			else
			{
				aMenuItem_SelectedObject.IsEnabled = false;
			}
		}
	}
}
