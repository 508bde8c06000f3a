using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

using Zendavio.BrimeRel;
using Zendavio.Common.BusLa;
using Zendavio.Common.WPF;
using Zendavio.Phobo.AlbumBrowserControls;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;
using Zendavio.SQL.Module;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.PublicationEditorControls
{
	using static Zendavio.Phobo.BusLa.DatabaseAccess;

	/// <summary>
	/// The WPF shell's book editor, ucPublicationEditor's twin: the publication's unplaced pictures
	/// in a stack left of the spread or above it, the current spread in the spread editor with the
	/// book's spreads below it, and the upload and thumbnail progress at the bottom. Every change of
	/// a spread is saved at once and recorded in UndoBuffer, whose editor this is once made.
	/// </summary>
	public partial class wcPublicationEditor : UserControl, IPublicationEditor
	{
		private Publication fPublication;
		private UndoBuffer fUndoBuffer;
		private int fMultipageIndex;
		private EdContainerMultiPage fMultiPage;
		private String fStackPosition;

		public wcPublicationEditor()
		{
			InitializeComponent();

			fUndoBuffer = new UndoBuffer(this);
			wcoSpreadEditor.PublicationEditor = this;
			wcoSpreadEditor.DoChangeImagePlacement = wcoSpreadEditor_ChangeImagePlacement;
			wcoMultiPageList.MultipageSelected = ShowMultipage;
		}

		/// <summary>
		/// Once, before the editor is first shown: the drag-and-drop helpers get the host window,
		/// the stack its menu, size and position, the spread list the book's spreads.
		/// </summary>
		public void Init(IntPtr aHostHandle)
		{
			wcoAlbumPictureList.HostHandle = aHostHandle;
			wcoSpreadEditor.HostHandle = aHostHandle;
			InitVisuals();
			SetProgressVisible(false);
			SetThumbProgressVisible(false);

			wcoAlbumPictureList.AdoptEditorMode(wcoAlbumPictureList_PicturesMenuOpening, mniAutoFlow_Click, mniSwitchStackPosition_Click);
			// 118 is the album browser's default tile size when nothing has been stored.
			wcoAlbumPictureList.SetTileSize(ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "value", 118));
			SetStackPosition(ApplicationConfig.GetFormConfig(pnlStack, "position", "left"));

			wcoMultiPageList.SetItemsSource(DataPublication.GPublicationMultiPageList.MultiPagesView);
		}

		private void InitVisuals()
		{
			System.Drawing.Color lColor = ApplicationConfig.cBackgroundColor;
			this.Background = new SolidColorBrush(Color.FromArgb(lColor.A, lColor.R, lColor.G, lColor.B));
			wcoSpreadEditor.InitVisuals();
		}

		#region publication

		/// <summary>
		/// The edited book. The stack is given the book's unplaced pictures each time, because the
		/// shell empties it when it leaves the editor. Setting another book saves pending changes
		/// of the spread shown, reads the book's pages and shows its first spread; setting the book
		/// already edited keeps the spread shown.
		/// </summary>
		public Publication Publication
		{
			get { return fPublication; }
			set
			{
				wcoAlbumPictureList.Publication = value;
				wcoAlbumPictureList.SetItemsSource(value == null ? null : value.AlbumPictures.UnplacedPictures);
				if (value == fPublication && value != null && DataPublication.GPublication.PublicationID == value.ID)
				{
					return;
				}
				CheckChanges();
				fPublication = value;
				if (fPublication == null)
				{
					return;
				}
				ReadPublication();
				SetUnplacedPicturesSort();
				SetPage(0);
				ActualizeThumbSize();
			}
		}

		public UndoBuffer UndoBuffer
		{
			get { return fUndoBuffer; }
		}

		/// <summary>
		/// Index of the spread shown, as DataPublication.GPublicationMultiPageList numbers them.
		/// </summary>
		public int MultipageIndex
		{
			get { return fMultipageIndex; }
		}

		/// <summary>
		/// The spread shown; null before a book's spread was loaded.
		/// </summary>
		public EdContainerMultiPage CurrMultiPage
		{
			get { return fMultiPage; }
		}

		/// <summary>
		/// The spread shown, which the spread editor edits.
		/// </summary>
		public EdContainerMultiPage MultiPage
		{
			get { return fMultiPage; }
		}

		/// <summary>
		/// Reads the publication's data, its picture cache and its spreads. A page is found in
		/// GPublicationPageList and its spread in GPublicationMultiPageList, so both lists hold the
		/// same page objects.
		/// </summary>
		private void ReadPublication()
		{
			DataPublication.InitCaches(fPublication.ID);
			DataPublication.GPublication.InitPublication(fPublication.ID);
			DataPublication.GPublication.ReadPublication(fPublication);
			DataPublication.GPublicationMultiPageList.ReadMultiPages(fPublication.ID);
			DataPublication.GPublicationPageList.Clear();
			DataPublication.GPublicationPageList.AddRange(DataPublication.GPublicationMultiPageList.CreatePageList());
		}

		/// <summary>
		/// Reads the whole book again after a change of many pages (variant, design, unplace all,
		/// reopening) and shows the spread shown before, or the last one if the book became shorter.
		/// </summary>
		public void GlobalReReadPublication()
		{
			if (fPublication == null)
			{
				return;
			}
			int lMultipageIndex = MultipageIndex;
			ReadPublication();
			// The placements may have changed in the database, so the pictures take them from there.
			fPublication.AlbumPictures.ReReadStates(fPublication.ID);
			SetUnplacedPicturesSort();
			SetPage(Math.Min(lMultipageIndex, DataPublication.GPublicationMultiPageList.MaxMultipageIndex()));
		}

		/// <summary>
		/// Saves a change still pending in the spread editor (a picture zoomed in its frame).
		/// </summary>
		public void CheckChanges()
		{
			wcoSpreadEditor.CheckChanges();
		}

		/// <summary>
		/// Shows the spread again from its pages, after the options changed how pages are drawn.
		/// </summary>
		public void RefreshEditor()
		{
			ShowMultipage(MultipageIndex);
		}

		#endregion publication

		#region pages

		public bool OnFirstPage
		{
			get { return MultipageIndex <= 0; }
		}

		public bool OnLastPage
		{
			get { return MultipageIndex >= DataPublication.GPublicationMultiPageList.MaxMultipageIndex(); }
		}

		public void FirstPage()
		{
			ShowMultipage(0);
		}

		public void PrevPage()
		{
			if (!OnFirstPage)
			{
				ShowMultipage(MultipageIndex - 1);
			}
		}

		public void NextPage()
		{
			if (!OnLastPage)
			{
				ShowMultipage(MultipageIndex + 1);
			}
		}

		public void LastPage()
		{
			ShowMultipage(DataPublication.GPublicationMultiPageList.MaxMultipageIndex());
		}

		/// <summary>
		/// Moves the user to a spread: pending changes are saved first.
		/// </summary>
		public void ShowMultipage(int aMultipageIndex)
		{
			CheckChanges();
			SetPage(aMultipageIndex);
			ActualizeThumbSize();
		}

		/// <summary>
		/// Shows the spread holding the page. False when no spread holds it.
		/// </summary>
		public bool ShowPage(int aPageID)
		{
			DataPublicationMultiPage lMultiPage = DataPublication.GPublicationMultiPageList.GetByPageID(aPageID);
			if (lMultiPage == null)
			{
				return false;
			}
			SetPage(lMultiPage.MultipageIndex);
			return true;
		}

		/// <summary>
		/// Shows the spread from the pages in memory.
		/// </summary>
		public void SetPage(int aMultipageIndex)
		{
			LoadSpreadEditor(aMultipageIndex);
		}

		/// <summary>
		/// Loads the spread from its pages' layouts in memory into the spread editor, marks it in
		/// the spread list and returns it; null, with the editor unchanged, when no page has the
		/// index.
		/// </summary>
		public EdContainerMultiPage LoadSpreadEditor(int aMultipageIndex)
		{
			EdContainerMultiPage lMultiPage = DataPublication.LoadMultiPage(aMultipageIndex, DataPublication.GPublicationMultiPageList, EdCoordinateConvertor.enDrawingMode.Edit);
			if (lMultiPage == null)
			{
				return null;
			}
			fMultipageIndex = aMultipageIndex;
			fMultiPage = lMultiPage;
			wcoSpreadEditor.InitWPFEditor(fMultiPage, CreateMultipageHelper());
			wcoSpreadEditor.ZoomView();
			wcoMultiPageList.SelectMultipage(aMultipageIndex);
			return fMultiPage;
		}

		/// <summary>
		/// A page's layout or pictures changed: its card in the spread list (picture and warning)
		/// is read again; the spread editor redraws what it changed itself.
		/// </summary>
		public void ucSpreadEditor_InvalidateSpreadCard(DataPublicationPage aPage)
		{
			aPage.ReadPagePicture();
			DataPublication.GPublicationMultiPageList.ReInitInfos(aPage.MultipageIndex);
		}

		/// <summary>
		/// Shows the spread holding the placed picture with its frame selected.
		/// </summary>
		public void ShowPicture(AlbumPicture aPicture)
		{
			if (aPicture.PublicationPageID == null)
			{
				return;
			}
			CheckChanges();
			if (!ShowPage(aPicture.PublicationPageID.Value))
			{
				return;
			}
			foreach (EdPhoboImage lImage in fMultiPage.GetPhoboImageListByPageID(aPicture.PublicationPageID.Value))
			{
				if (lImage.OimID == aPicture.ID)
				{
					wcoSpreadEditor.Select(lImage);
					break;
				}
			}
			ActualizeThumbSize();
		}

		/// <summary>
		/// The context the spread shown is drawn and saved in.
		/// </summary>
		public IMultipageContext CreateMultipageHelper()
		{
			return DataPublication.CreateMultipageHelper(MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
		}

		/// <summary>
		/// Whether the spread shown is the cover, as its first page tells.
		/// </summary>
		public bool GetCoverPage()
		{
			DataPublicationPage lLeftPage, lRightPage, lFirstPage, lSecondPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			DataPublication.GetFirstSecondPage(lLeftPage, lRightPage, out lFirstPage, out lSecondPage);
			return lFirstPage != null && lFirstPage.CoverPage;
		}

		#endregion pages

		#region zoom

		public bool IsZoom2Fit
		{
			get { return wcoSpreadEditor.LastZoomType == ZoomType.Fit; }
		}

		/// <summary>
		/// The spread editor's zoom is a percentage of the fitting size, so fitting is 100.
		/// </summary>
		public void Zoom2Fit()
		{
			SetZoomType(ZoomType.Fit);
			wcoSpreadEditor.Zoom = 100;
			wcoSpreadEditor.ZoomView();
			ActualizeThumbSize();
		}

		/// <summary>
		/// Each step enlarges the spread by a quarter, as the WinForms editor does.
		/// </summary>
		public void ZoomIn()
		{
			SetZoomType(ZoomType.FixedZoom);
			wcoSpreadEditor.Zoom = wcoSpreadEditor.Zoom * 1.25f;
			wcoSpreadEditor.ZoomView();
			ActualizeThumbSize();
		}

		public void ZoomOut()
		{
			SetZoomType(ZoomType.FixedZoom);
			wcoSpreadEditor.Zoom = wcoSpreadEditor.Zoom * 0.8f;
			wcoSpreadEditor.ZoomView();
			ActualizeThumbSize();
		}

		private void SetZoomType(ZoomType aZoomType)
		{
			wcoSpreadEditor.LastZoomType = aZoomType;
			DataPublication.GPublication.LastZoomType = aZoomType;
		}

		#endregion zoom

		#region undo

		public bool CanUndo()
		{
			return fPublication != null && fUndoBuffer.CanUndo(fPublication.ID);
		}

		public bool CanRedo()
		{
			return fPublication != null && fUndoBuffer.CanRedo(fPublication.ID);
		}

		public void Undo()
		{
			if (CanUndo())
			{
				fUndoBuffer.Undo();
			}
		}

		public void Redo()
		{
			if (CanRedo())
			{
				fUndoBuffer.Redo();
			}
		}

		#endregion undo

		#region pictures

		/// <summary>
		/// The unplaced pictures, which autoflow places in their order, and all pictures take the
		/// sort of the stack.
		/// </summary>
		public void SetUnplacedPicturesSort()
		{
			if (fPublication == null)
			{
				return;
			}
			SetPictureSort(fPublication.AlbumPictures.UnplacedPictures);
			SetPictureSort(fPublication.AlbumPictures.AllPictures);
		}

		private void SetPictureSort(ListCollectionView aDataSource)
		{
			String lSort = ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "sort", "name");
			Boolean lAscending = ApplicationConfig.GetFormConfig(wcoAlbumPictureList.livPictures, "ascending", true);
			wcoAlbumPictureList.DoSetPicturesSort(lSort, lAscending, aDataSource);
		}

		/// <summary>
		/// A picture taken off its page goes back among the unplaced pictures at the position it
		/// had there (0 is the first).
		/// </summary>
		public void InsertUnplacedToStack(AlbumPicture aPicture, int aIndex)
		{
			AlbumPictureList lPictures = fPublication.AlbumPictures;
			lPictures.UnplacedPictures.Refresh();
			if (aIndex >= 0 && aIndex < lPictures.UnplacedPictures.Count)
			{
				AlbumPicture lAtIndex = lPictures.UnplacedPictures.GetItemAt(aIndex) as AlbumPicture;
				if (lAtIndex != null && lAtIndex != aPicture)
				{
					lPictures.Move(lPictures.IndexOf(aPicture), lPictures.IndexOf(lAtIndex));
				}
			}
			SetUnplacedPicturesSort();
		}

		/// <summary>
		/// The image processing has finished a picture: its data is read again and the frames
		/// showing it on the spread are drawn again.
		/// </summary>
		public void PictureChanged(int aPicID)
		{
			EdPicture lPicture = EdPictures.PicturesCache == null ? null : EdPictures.PicturesCache.TryGetPicture(aPicID);
			if (lPicture != null)
			{
				lPicture.ReRead();
			}
			if (fMultiPage == null)
			{
				return;
			}
			IMultipageContext lMultipageContext = CreateMultipageHelper();
			foreach (EdPhoboImage lImage in fMultiPage.GetPhoboImageListByPageID(0))
			{
				if (lImage.ImageDataID == aPicID)
				{
					lImage.UpdateWPFControl(lMultipageContext, wcoSpreadEditor.GetWPFParentByID(lImage.ID));
				}
			}
		}

		/// <summary>
		/// Asks the image processing for thumbnails of the pictures on the spread shown at the size
		/// they are drawn at now (their size on the spread times the spread editor's scale); the
		/// rethumb thread makes those that differ.
		/// </summary>
		public void ActualizeThumbSize()
		{
			if (fPublication == null || fMultiPage == null)
			{
				return;
			}
			double lScale = wcoSpreadEditor.Zoom * wcoSpreadEditor.GetFitPageZoom(GetCoverPage()) / 100;
			foreach (EdPhoboImage lImage in fMultiPage.GetPhoboImageListByPageID(0))
			{
				if (lImage.OimID == null || lImage.ImageDataID == null || lImage.ImageDataID >= 0)
				{
					continue;
				}
				AlbumPicture lPicture = fPublication.AlbumPictures.FindByID(lImage.OimID.Value);
				if (lPicture == null)
				{
					continue;
				}
				int lThumbSize = (int)(Math.Max(lImage.ImageRect.Bounds.Width, lImage.ImageRect.Bounds.Height) * lScale);
				if (lThumbSize > 0 && lThumbSize != lPicture.CurrentThumbSize)
				{
					lPicture.DesiredThumbSize = lThumbSize;
					Zendavio.Phobo.BusLa.ImageProcessing.AddThumbToRecreate(lPicture, lThumbSize);
				}
			}
		}

		/// <summary>
		/// The editor's part of the stack's menu: autoflow of the unplaced pictures.
		/// </summary>
		private void wcoAlbumPictureList_PicturesMenuOpening(ItemCollection aItems)
		{
			wcoAlbumPictureList.MenuItemByName(aItems, "mniAutoFlow").IsEnabled = Program.Utils.CanAutoFlow();
		}

		private void mniAutoFlow_Click(Object sender, RoutedEventArgs e)
		{
			if (Program.Utils.CanAutoFlow())
			{
				Program.Utils.AutoFlow();
			}
		}

		/// <summary>
		/// The stack moves from the left of the spread to above it, or back.
		/// </summary>
		private void mniSwitchStackPosition_Click(Object sender, RoutedEventArgs e)
		{
			String lPosition = fStackPosition == "top" ? "left" : "top";
			ApplicationConfig.SetFormConfig(pnlStack, "position", lPosition);
			SetStackPosition(lPosition);
		}

		/// <summary>
		/// Lays the grid out for the stack's position: "left" puts the stack in a column left of
		/// the spread, "top" in a row above it; the splitter between them keeps its size in
		/// left_size or top_size.
		/// </summary>
		private void SetStackPosition(String aPosition)
		{
			fStackPosition = aPosition;
			bool lTop = aPosition == "top";
			grdEditor.ColumnDefinitions.Clear();
			grdEditor.RowDefinitions.Clear();
			if (lTop)
			{
				RowDefinition lStackRow = new RowDefinition();
				lStackRow.Height = new GridLength(ApplicationConfig.GetFormConfig(splEditor, "top_size", 200));
				lStackRow.MinHeight = 100;
				grdEditor.RowDefinitions.Add(lStackRow);
				RowDefinition lEditorRow = new RowDefinition();
				lEditorRow.MinHeight = 200;
				grdEditor.RowDefinitions.Add(lEditorRow);
				splEditor.ResizeDirection = GridResizeDirection.Rows;
				splEditor.Width = Double.NaN;
				splEditor.Height = 5;
				splEditor.HorizontalAlignment = HorizontalAlignment.Stretch;
				splEditor.VerticalAlignment = VerticalAlignment.Bottom;
				pnlStack.Margin = new Thickness(0, 0, 0, 5);
			}
			else
			{
				// 300 is the default stack width when nothing has been stored.
				ColumnDefinition lStackColumn = new ColumnDefinition();
				lStackColumn.Width = new GridLength(ApplicationConfig.GetFormConfig(splEditor, "left_size", 300));
				lStackColumn.MinWidth = 150;
				grdEditor.ColumnDefinitions.Add(lStackColumn);
				ColumnDefinition lEditorColumn = new ColumnDefinition();
				lEditorColumn.MinWidth = 200;
				grdEditor.ColumnDefinitions.Add(lEditorColumn);
				splEditor.ResizeDirection = GridResizeDirection.Columns;
				splEditor.Width = 5;
				splEditor.Height = Double.NaN;
				splEditor.HorizontalAlignment = HorizontalAlignment.Right;
				splEditor.VerticalAlignment = VerticalAlignment.Stretch;
				pnlStack.Margin = new Thickness(0, 0, 5, 0);
			}
			// The stack and the splitter stay in the first cell, the spread goes to the second.
			Grid.SetRow(pnlEditor, lTop ? 1 : 0);
			Grid.SetColumn(pnlEditor, lTop ? 0 : 1);
		}

		private void splEditor_DragCompleted(Object sender, DragCompletedEventArgs e)
		{
			// Saved as whole pixels, as the album browser's splitter does.
			if (fStackPosition == "top")
			{
				ApplicationConfig.SetFormConfig(splEditor, "top_size", (double)(int)grdEditor.RowDefinitions[0].Height.Value);
			}
			else
			{
				ApplicationConfig.SetFormConfig(splEditor, "left_size", (double)(int)grdEditor.ColumnDefinitions[0].Width.Value);
			}
		}

		/// <summary>
		/// The Edit menu's selected object is the picture selected in the stack, as in the album
		/// browser.
		/// </summary>
		public void Edit_SubmenuOpened(MenuItem aMenuItem_SelectedObject)
		{
			// The Tag marks a menu item that already has the picture items, so ItemsSource is
			// assigned only once per item.
			if (!(aMenuItem_SelectedObject.Tag is String) || ((String)aMenuItem_SelectedObject.Tag != "pumPicture_Items"))
			{
				aMenuItem_SelectedObject.ItemsSource = wcoAlbumPictureList.FindResource("pumPicture_Items") as IEnumerable;
				aMenuItem_SelectedObject.Tag = "pumPicture_Items";
			}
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

		#endregion pictures

		#region progress

		public void SetThumbProgressVisible(bool aVisible)
		{
			wcoToolbarProgress.SetThumbProgressVisible(aVisible);
		}

		public void ShowThumbProgress(string aMessage)
		{
			wcoToolbarProgress.ShowThumbProgress(aMessage);
		}

		public void SetProgressVisible(bool aVisible)
		{
			wcoToolbarProgress.SetProgressVisible(aVisible);
		}

		public void SetProgress(ProgressChangedEventArgs e)
		{
			wcoToolbarProgress.SetProgress(e);
		}

		#endregion progress

		#region spread changes

		private DataPublicationPage GetPage(int aPageID)
		{
			return DataPublication.GPublicationMultiPageList.GetPageByID_Check(aPageID);
		}

		/// <summary>
		/// The pages the spread is saved under: a double page only under its first page.
		/// </summary>
		private void GetSpreadPageIDs(EdContainerMultiPage aMultiPage, out int aPage1ID, out int? aPage2ID)
		{
			aPage1ID = aMultiPage.Pages[0].PageID;
			aPage2ID = (aMultiPage.Pages.Count > 1 && !aMultiPage.IsDoublePage) ? aMultiPage.Pages[1].PageID : (int?)null;
		}

		/// <summary>
		/// After a spread was saved its pages are read again and their cards refreshed.
		/// </summary>
		private void RefreshSpreadPages(EdContainerMultiPage aMultiPage)
		{
			int lPage1ID;
			int? lPage2ID;
			GetSpreadPageIDs(aMultiPage, out lPage1ID, out lPage2ID);
			DataPublicationPage lPage1 = GetPage(lPage1ID);
			lPage1.ReRead();
			ucSpreadEditor_InvalidateSpreadCard(lPage1);
			if (lPage2ID.HasValue)
			{
				DataPublicationPage lPage2 = GetPage(lPage2ID.Value);
				lPage2.ReRead();
				ucSpreadEditor_InvalidateSpreadCard(lPage2);
			}
		}

		/// <summary>
		/// After pictures were placed or taken off, the lists of pictures follow.
		/// </summary>
		private void PicturesPlacementChanged()
		{
			fPublication.AlbumPictures.CommitChanges();
			SetUnplacedPicturesSort();
			Program.MainForm.ActualizePublicationPicturesView();
			ActualizeThumbSize();
		}

		/// <summary>
		/// Draws the changed frame again, and the components a new variant of its page moved
		/// (marked by their BoundsChanged, which the caller reset before the change).
		/// </summary>
		private void UpdateChangedControls(EdComponent aComponent, FrameworkElement aParent, IMultipageContext aMultipageContext)
		{
			aComponent.UpdateWPFControl(aMultipageContext, aParent);
			aComponent.BoundsChanged = false;
			foreach (EdComponent lComponent in fMultiPage.GetBoundsChangedComponents())
			{
				lComponent.UpdateWPFControl(aMultipageContext, wcoSpreadEditor.GetWPFParentByID(lComponent.ID));
			}
		}

		/// <summary>
		/// An album picture was dropped on a frame of the spread. The frame's former picture, if
		/// any, goes back among the unplaced pictures.
		/// </summary>
		public void Editor_PlaceImage(AlbumPicture aAlbumPicture, EdPhoboImage aPhoboImage, FrameworkElement aImageParent)
		{
			CheckChanges();
			EdContainerMultiPage lMultiPage = fMultiPage;
			IMultipageContext lMultipageContext = CreateMultipageHelper();
			DataPublicationPage lPage = GetPage(aPhoboImage.PageID);
			int lPage1ID;
			int? lPage2ID;
			GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);

			AlbumPicture lPictureOrig = null;
			if (aPhoboImage.ImageDataID != null && aPhoboImage.ImageDataID < 0)
			{
				lPictureOrig = fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value);
				if (lPictureOrig == null)
				{
					throw new ApplicationException("Picture not found");
				}
			}

			PlaceImageUndoStep lUndoStep = null;
			bool lAlreadyPlaced = false;
			lMultiPage.ResetBoundsChanged();
			DBClient.Query.ExecuteInTransaction(delegate()
			{
				DBClient.AssignQueryCommandText("Place OfflineImage");
				DBClient.Query.Parameters.Add("oimID", aAlbumPicture.ID);
				aAlbumPicture.PublicationPageIDNew = aPhoboImage.PageID;
				DBClient.Query.Parameters.Add("ppgID", aAlbumPicture.PublicationPageIDNew);
				try
				{
					DBClient.Query.Execute();
				}
				catch (Exception ex)
				{
					// Only the database's "already placed" condition is reported to the user;
					// any other error rolls the transaction back.
					if (!DBClient.Connection.CheckException(ex, 3))
					{
						throw;
					}
					aAlbumPicture.PublicationPageIDNew = aAlbumPicture.PublicationPageID;
					lAlreadyPlaced = true;
					return;
				}
				if (lPictureOrig != null)
				{
					DBClient.AssignQueryCommandText("Unplace OfflineImage");
					DBClient.Query.Parameters.Add("oimID", lPictureOrig.ID);
					DBClient.Query.Execute();
					lPictureOrig.PublicationPageIDNew = null;
				}

				aPhoboImage.SetDatabinding(aAlbumPicture.ID, aAlbumPicture.PicID, aAlbumPicture.Rotation);
				aPhoboImage.FreeFitting = false;
				if (lPage.AutoVariants)
				{
					lMultiPage.SetProperVariant(lMultiPage.PageByPosX_Check(aPhoboImage.PagePosX), lPage.Inteligence);
				}
				EdPicture lPicture = EdPictures.PicturesCache.GetPicture(aAlbumPicture.PicID);
				if (lPicture != null)
				{
					aPhoboImage.PerformFitting(lPicture, aPhoboImage.SourceRotation);
				}
				// The undo step keeps the stored pages and the spread as changed here.
				lUndoStep = new PlaceImageUndoStep(lMultiPage, lMultipageContext, aAlbumPicture.ID, aPhoboImage.PageID,
					lPictureOrig == null ? (int?)null : lPictureOrig.ID, false);
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
			});

			if (lAlreadyPlaced)
			{
				WPFMessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.msgImageIsAlreadyPlaced,
					Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			RefreshSpreadPages(lMultiPage);
			UpdateChangedControls(aPhoboImage, aImageParent, lMultipageContext);
			Editor_PlaceImage_CommitStack(aAlbumPicture, lPictureOrig);
		}

		/// <summary>
		/// A picture placed on the spread (dropped on a frame or on the page) leaves the unplaced
		/// pictures; the picture its frame held, if any, goes back among them.
		/// </summary>
		public void Editor_PlaceImage_CommitStack(AlbumPicture aAlbumPicture, AlbumPicture aPictureOrig)
		{
			aAlbumPicture.CommitPublicationPage();
			if (aPictureOrig != null)
			{
				aPictureOrig.CommitPublicationPage();
			}
			SetUnplacedPicturesSort();
			Program.MainForm.ActualizePublicationPicturesView();
			ActualizeThumbSize();
		}

		/// <summary>
		/// The spread editor's handler of a picture dragged between two frames of the spread.
		/// </summary>
		private void wcoSpreadEditor_ChangeImagePlacement(EdPhoboImageDragSource aPhoboImageSource, EdPhoboImage aPhoboImage)
		{
			EdPhoboImageWpfDragSource lSource = new EdPhoboImageWpfDragSource();
			lSource.Image = aPhoboImageSource.Image;
			lSource.MultiPage = aPhoboImageSource.MultiPage;
			lSource.ImageParent = wcoSpreadEditor.GetWPFParentByID(aPhoboImageSource.Image.ID);
			Editor_ChangeImagePlacement(lSource, aPhoboImage, wcoSpreadEditor.GetWPFParentByID(aPhoboImage.ID));
		}

		/// <summary>
		/// A picture was dragged from one frame to another: it moves there, and the picture the
		/// target frame held takes its place in the source frame.
		/// </summary>
		public void Editor_ChangeImagePlacement(EdPhoboImageWpfDragSource aPhoboImageSource, EdPhoboImage aPhoboImage, FrameworkElement aImageParent)
		{
			CheckChanges();
			EdContainerMultiPage lMultiPage = fMultiPage;
			EdContainerMultiPage lSrcMultiPage = aPhoboImageSource.MultiPage;
			EdPhoboImage lSrcImage = aPhoboImageSource.Image;
			if (lSrcMultiPage == null || lSrcMultiPage.Pages[0].PageID == lMultiPage.Pages[0].PageID)
			{
				lSrcMultiPage = lMultiPage;
				lSrcImage = lMultiPage.ComponentByID(lSrcImage.ID) as EdPhoboImage;
			}
			if (lSrcImage == null || lSrcImage.ImageDataID == null || lSrcImage.ImageDataID >= 0)
			{
				return;
			}
			AlbumPicture lSrcPicture = fPublication.AlbumPictures.FindByID(lSrcImage.OimID.Value);
			if (lSrcPicture == null)
			{
				throw new ApplicationException("Picture not found");
			}
			AlbumPicture lDstPicture = null;
			if (aPhoboImage.ImageDataID != null && aPhoboImage.ImageDataID < 0)
			{
				lDstPicture = fPublication.AlbumPictures.FindByID(aPhoboImage.OimID.Value);
				if (lDstPicture == null)
				{
					throw new ApplicationException("Picture not found");
				}
			}
			int lSrcPageID = lSrcImage.PageID;
			int lDstPageID = aPhoboImage.PageID;

			lMultiPage.ResetBoundsChanged();
			// Both pictures are looked up before either frame changes.
			aPhoboImage.SetDatabinding(lSrcPicture.ID, lSrcPicture.PicID, lSrcPicture.Rotation);
			if (lDstPicture == null)
			{
				lSrcImage.ClearDatabinding();
			}
			else
			{
				lSrcImage.SetDatabinding(lDstPicture.ID, lDstPicture.PicID, lDstPicture.Rotation);
			}

			DataPublicationPage lDstPage = GetPage(lDstPageID);
			EdContainerPageItem lDstPageItem = lMultiPage.PageByPosX_Check(aPhoboImage.PagePosX);
			if (lDstPage.AutoVariants)
			{
				lMultiPage.SetProperVariant(lDstPageItem, lDstPage.Inteligence);
			}
			DataPublicationPage lSrcPage = GetPage(lSrcPageID);
			EdContainerPageItem lSrcPageItem = lSrcMultiPage.PageByPosX_Check(lSrcImage.PagePosX);
			if (lSrcPageItem != lDstPageItem && lDstPicture != null && lSrcPage.AutoVariants)
			{
				lSrcMultiPage.SetProperVariant(lSrcPageItem, lSrcPage.Inteligence);
			}
			PerformFitting(aPhoboImage);
			PerformFitting(lSrcImage);

			IMultipageContext lMultipageContext = CreateMultipageHelper();
			int lPage1ID;
			int? lPage2ID;
			GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);
			ChangeImagePlacementUndoStep lUndoStep = null;
			DBClient.Query.ExecuteInTransaction(delegate()
			{
				DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
				DBClient.Query.Parameters.Add("oimID", lSrcPicture.ID);
				lSrcPicture.PublicationPageIDNew = lDstPageID;
				DBClient.Query.Parameters.Add("ppgID", lSrcPicture.PublicationPageIDNew);
				DBClient.Query.Execute();
				if (lDstPicture != null)
				{
					DBClient.AssignQueryCommandText("Update OfflineImage.ppgID");
					DBClient.Query.Parameters.Add("oimID", lDstPicture.ID);
					lDstPicture.PublicationPageIDNew = lSrcPageID;
					DBClient.Query.Parameters.Add("ppgID", lDstPicture.PublicationPageIDNew);
					DBClient.Query.Execute();
				}
				// Within the spread shown one step covers both frames; a source in another spread
				// gets a step of its own.
				EdContainerMultiPage lUndoSrcMultiPage = lSrcMultiPage == lMultiPage ? null : lSrcMultiPage;
				IMultipageContext lSrcMultipageContext = lUndoSrcMultiPage == null ? null : DataPublication.CreateMultipageHelper(lSrcPage.MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
				lUndoStep = new ChangeImagePlacementUndoStep(lSrcPicture.ID, lDstPageID, lSrcPageID,
					lDstPicture == null ? (int?)null : lDstPicture.ID, lMultiPage, lMultipageContext, lUndoSrcMultiPage, lSrcMultipageContext);
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
				if (lUndoSrcMultiPage != null)
				{
					int lSrcPage1ID;
					int? lSrcPage2ID;
					GetSpreadPageIDs(lUndoSrcMultiPage, out lSrcPage1ID, out lSrcPage2ID);
					DataPublication.SaveMultipageEx(lSrcPage1ID, lSrcPage2ID, lUndoSrcMultiPage, lSrcMultipageContext);
				}
			});
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			RefreshSpreadPages(lMultiPage);
			if (lSrcMultiPage != lMultiPage)
			{
				RefreshSpreadPages(lSrcMultiPage);
			}
			else
			{
				lSrcImage.UpdateWPFControl(lMultipageContext, aPhoboImageSource.ImageParent);
				lSrcImage.BoundsChanged = false;
			}
			UpdateChangedControls(aPhoboImage, aImageParent, lMultipageContext);
			PicturesPlacementChanged();
		}

		private void PerformFitting(EdPhoboImage aPhoboImage)
		{
			if (aPhoboImage.ImageDataID == null)
			{
				return;
			}
			aPhoboImage.FreeFitting = false;
			EdPicture lPicture = EdPictures.PicturesCache.GetPicture(aPhoboImage.ImageDataID.Value);
			if (lPicture != null)
			{
				aPhoboImage.PerformFitting(lPicture, aPhoboImage.SourceRotation);
			}
		}

		/// <summary>
		/// A picture was taken off its frame (the picture toolbar's unplace); it goes back among the
		/// unplaced pictures at the position given (0 is the first).
		/// </summary>
		public void Editor_UnplaceImage(EdPhoboImageWpfDragSource aPhoboImageSource, int aIndex)
		{
			EdPhoboImage lImage = aPhoboImageSource.Image;
			if (lImage.ImageDataID == null || lImage.ImageDataID >= 0)
			{
				return;
			}
			AlbumPicture lPicture = fPublication.AlbumPictures.FindByID(lImage.OimID.Value);
			if (lPicture == null)
			{
				throw new ApplicationException("Picture not found");
			}
			EdContainerMultiPage lMultiPage = fMultiPage;
			IMultipageContext lMultipageContext = CreateMultipageHelper();
			DataPublicationPage lPage = GetPage(lImage.PageID);
			int lPage1ID;
			int? lPage2ID;
			GetSpreadPageIDs(lMultiPage, out lPage1ID, out lPage2ID);

			lMultiPage.ResetBoundsChanged();
			lImage.ClearDatabinding();
			if (lPage.AutoVariants)
			{
				lMultiPage.SetProperVariant(lMultiPage.PageByPosX_Check(lImage.PagePosX), lPage.Inteligence);
			}
			UnplaceImageUndoStep lUndoStep = null;
			DBClient.Query.ExecuteInTransaction(delegate()
			{
				DBClient.AssignQueryCommandText("Unplace OfflineImage");
				DBClient.Query.Parameters.Add("oimID", lPicture.ID);
				DBClient.Query.Execute();
				lPicture.PublicationPageIDNew = null;
				lUndoStep = new UnplaceImageUndoStep(lMultiPage, lMultipageContext, lPicture.ID, lPage.PageID, aIndex);
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
			});
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			RefreshSpreadPages(lMultiPage);
			UpdateChangedControls(lImage, aPhoboImageSource.ImageParent, lMultipageContext);
			fPublication.AlbumPictures.CommitChanges();
			InsertUnplacedToStack(lPicture, aIndex);
			Program.MainForm.ActualizePublicationPicturesView();
			ActualizeThumbSize();
		}

		#endregion spread changes

		#region inserting

		// The spread editor inserts a component in the middle of the page body, saves the spread
		// and selects the component.

		public void InsertLine(int aRotation)
		{
			EdComponent lSelected = wcoSpreadEditor.SelectedComponent();
			wcoSpreadEditor.InsertLine();
			RotateInserted(lSelected, aRotation);
		}

		public void InsertRect(int aRotation)
		{
			EdComponent lSelected = wcoSpreadEditor.SelectedComponent();
			wcoSpreadEditor.InsertRect();
			RotateInserted(lSelected, aRotation);
		}

		public void InsertPicture(int aRotation)
		{
			EdComponent lSelected = wcoSpreadEditor.SelectedComponent();
			wcoSpreadEditor.InsertPicture();
			RotateInserted(lSelected, aRotation);
		}

		public void InsertText(int aRotation)
		{
			EdComponent lSelected = wcoSpreadEditor.SelectedComponent();
			wcoSpreadEditor.InsertText();
			RotateInserted(lSelected, aRotation);
		}

		/// <summary>
		/// The insert menu's item may ask for a rotation, in degrees; the component the spread
		/// editor has just inserted and selected (not the one selected before, when the book was
		/// read-only and nothing was inserted) takes it, and the spread is saved with it.
		/// </summary>
		private void RotateInserted(EdComponent aSelectedBefore, int aRotation)
		{
			EdComponent lComponent = wcoSpreadEditor.SelectedComponent();
			if (aRotation == 0 || lComponent == null || lComponent == aSelectedBefore)
			{
				return;
			}
			// FreeRotation is stored in thousandths of a degree.
			lComponent.FreeRotation = aRotation * 1000;
			lComponent.UpdateWPFControl(CreateMultipageHelper(), wcoSpreadEditor.GetWPFParentByID(lComponent.ID));
			// Showing the selection again saves the pending change first.
			DataPublication.GPublication.Changed = true;
			wcoSpreadEditor.ShowSelection();
		}

		/// <summary>
		/// Locks the design's background components against editing, or unlocks them; the spread
		/// editor's hit test reads the setting.
		/// </summary>
		public void ToggleLockBackground()
		{
			ApplicationConfig.BackgroundLocked = !ApplicationConfig.BackgroundLocked;
		}

		#endregion inserting

		#region templates

		private void GetSpreadPages(out DataPublicationPage aLeftPage, out DataPublicationPage aRightPage)
		{
			DataPublication.GPublicationMultiPageList.GetBothPages(MultipageIndex, out aLeftPage, out aRightPage);
		}

		private bool CanChangeTemplate(DataPublicationPage aPage)
		{
			return aPage != null && fPublication != null && !fPublication.ReadOnly
				&& aPage.Suitable != enPageTemplateSuitable.CoverPage
				&& aPage.Suitable != enPageTemplateSuitable.DoublePage;
		}

		public bool CanChangeLeftTemplate()
		{
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			return CanChangeTemplate(lLeftPage);
		}

		public bool CanChangeRightTemplate()
		{
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			return CanChangeTemplate(lRightPage);
		}

		/// <summary>
		/// A double-page template needs both pages of an inner spread.
		/// </summary>
		public bool CanChangeDoubleTemplate()
		{
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			return CanChangeTemplate(lLeftPage) && lRightPage != null && !lLeftPage.CoverPage && !lRightPage.CoverPage
				&& lRightPage.Suitable != enPageTemplateSuitable.CoverPage;
		}

		public void ChangeLeftTemplate()
		{
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			ChangeTemplate(lLeftPage);
		}

		public void ChangeRightTemplate()
		{
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			ChangeTemplate(lRightPage);
		}

		/// <summary>
		/// Lets the user pick a template or colour variant for the page and applies it to the
		/// spread with an undo step; pictures the new template has no frame for are unplaced.
		/// </summary>
		private void ChangeTemplate(DataPublicationPage aPage)
		{
			if (!CanChangeTemplate(aPage))
			{
				return;
			}
			CheckChanges();
			EdContainerMultiPage lMultiPage = fMultiPage;
			DataPublicationPage lLeftPage, lRightPage;
			GetSpreadPages(out lLeftPage, out lRightPage);
			int lPageIndex = lMultiPage.PageIndexByPageID(aPage.PageID);
			int lVariantIndex = lPageIndex < 0 ? -1 : lMultiPage.Pages[lPageIndex].VariantIndex;
			int lDegID = aPage.CoverPage ? DataPublication.GPublication.DegIDCover.Value : DataPublication.GPublication.DegIDInner;
			// Two pages of an inner spread can take a double-page template.
			bool lNoDoublePage = aPage.CoverPage || lLeftPage == null || lRightPage == null;

			TemplateChange lTemplateChange = new TemplateChange();
			frmSelectPageTemplate.SelectPageTemplate(aPage, lVariantIndex, lMultiPage.GetPhoboImageListByPageID(aPage.PageID), lDegID, lNoDoublePage, ref lTemplateChange);
			if (lTemplateChange.Result != System.Windows.Forms.DialogResult.OK || lTemplateChange.Changed == frmSelectPageTemplate.ChangedType.None)
			{
				return;
			}

			MultipageHelper lMultipageHelper = DataPublication.CreateMultipageHelper(MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit);
			ChangeTemplateUndoStep lUndoStep = null;
			if (lTemplateChange.Changed == frmSelectPageTemplate.ChangedType.ColorVariant)
			{
				if (lTemplateChange.DstID.HasValue)
				{
					PublicationOperation.ChangeColorVariant(lMultiPage, aPage, lTemplateChange.DstID.Value, lMultipageHelper, out lUndoStep);
				}
			}
			else
			{
				PublicationOperation.ChangeMultipageTemplate(lMultiPage, lTemplateChange.TemplateID, lTemplateChange.DstID,
					lTemplateChange.VariantIndex, lTemplateChange.AutoVariant, DataPublication.GPublication.DegIDInner,
					lLeftPage, lRightPage, lTemplateChange.Pos, fPublication.AlbumPictures, lMultipageHelper, out lUndoStep);
			}
			if (lUndoStep == null)
			{
				return;
			}
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);

			// As the template step's undo does: the pages are read again, then the spread is shown
			// from them.
			int lMultipageIndex = MultipageIndex;
			foreach (ChangeTemplatePage lChangedPage in lUndoStep.Pages)
			{
				DataPublicationPage lPage = GetPage(lChangedPage.PageID);
				lPage.ReRead();
				ucSpreadEditor_InvalidateSpreadCard(lPage);
			}
			SetPage(lMultipageIndex);
			PicturesPlacementChanged();
		}

		#endregion templates

		#region whole publication

		/// <summary>
		/// After a change of the whole book, as its undo step's commit does.
		/// </summary>
		private void PublicationChanged()
		{
			GlobalReReadPublication();
			ActualizeThumbSize();
			Program.MainForm.ActualizePublicationPicturesView();
		}

		/// <summary>
		/// Changes the product variant (page count) of the book, from the inner layout given. False
		/// when the book has this variant already and nothing changed.
		/// </summary>
		public bool SetPublicationVariant(Zendavio.Phobo.BusLa.DataProductVariant aVariant, int aLayIDInner)
		{
			CheckChanges();
			ChangePublicationVariantUndoStep lUndoStep;
			PublicationOperation.SetPublicationVariant(fPublication, aVariant, aLayIDInner, out lUndoStep);
			if (lUndoStep == null)
			{
				return false;
			}
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			fPublication.ReRead();
			PublicationChanged();
			return true;
		}

		/// <summary>
		/// Takes every picture and text off the book's pages.
		/// </summary>
		public void UnplaceAll()
		{
			CheckChanges();
			UnplaceAllUndoStep lUndoStep;
			PublicationOperation.UnplaceAll(out lUndoStep);
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			PublicationChanged();
		}

		/// <summary>
		/// Fills the book's empty frames, spread by spread, with the pictures in their order.
		/// </summary>
		public void PlaceAll(BindableListCollectionView aImages)
		{
			CheckChanges();
			UnplaceAllUndoStep lUndoStep;
			PublicationOperation.PlaceAll(aImages, out lUndoStep);
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			PublicationChanged();
		}

		/// <summary>
		/// Lays the book out again with the templates of its new design, format or product, which
		/// the user has just chosen. True once the book was laid out again (with its undo step).
		/// </summary>
		public bool TransformPublication()
		{
			CheckChanges();
			TransformPublicationUndoStep lUndoStep;
			PublicationOperation.TransformPublication(fPublication, out lUndoStep);
			if (lUndoStep == null)
			{
				return false;
			}
			fUndoBuffer.AddUndoStep(fPublication.ID, lUndoStep);
			PublicationChanged();
			return true;
		}

		#endregion whole publication
	}
}
