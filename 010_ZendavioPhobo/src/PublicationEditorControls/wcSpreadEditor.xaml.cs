/*
 * A WPF user control that edits one spread of a publication. It hosts the rendered multipage
 * canvas in a scroll viewer, scales it, and lets the user select, drag, insert, reorder, paste,
 * delete and edit the properties of its components. InitWPFEditor builds the layer stack on
 * canMaster and ZoomView scales it. The mouse handlers turn a press into a pending component,
 * which ProcessMouseUp adds to fSelectedComponents and ShowSelection turns into a wcSelection
 * overlay. The overlay reports drags and deletes through SpreadEditor_SelectionNotify, and edits
 * end in SaveMultipage, which saves the spread in one transaction, records an undo step and
 * refreshes spread cards and book shading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Shell;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

using Zendavio.Controls;
using Zendavio.Controls.WPFDragDropLib;
using Zendavio.Common.WPF;

using Zendavio.Common;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;

using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;

using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.DesignerWpf;
using Zendavio.BrimeRel;
using Zendavio.Phobo.DesignerWpf.ColorPicker;
using Zendavio.Phobo.DesignerWpf.PropertyEditors;
using Zendavio.Phobo.DesignerWpf.RTFEditor;
using WPFUtils = Zendavio.BrimeRel.WPFUtils;

namespace Zendavio.Phobo.PublicationEditorControls
	{
	/// <summary>
	/// Interaction logic for wcSpreadEditor.xaml
	/// </summary>
	public partial class wcSpreadEditor : UserControl, Zendavio.Phobo.DesignerWpf.PropertyEditors.ISpreadEditor, Zendavio.Phobo.DesignerWpf.IImageToolbarHelper
		{
		#region Consts	

		/// <summary>
		/// Margin that GetFitPageZoom subtracts on each side of the control before fitting; a 1034
		/// x 734 control leaves a 1000 x 700 area to fit the spread into.
		/// </summary>
		private const int cInnerFitSpace = 17; // miemisto pro body OK, X ( 1 + (16 +- 4) = 12 - 20 )
		/// <summary>
		/// Base of the percentage checks in ZoomImage: an image width times 100 is compared with
		/// the fitting width times a percent limit.
		/// </summary>
		private const int cZoomUnit = 100; // krok pro zvetsovani/zmensovani		
		/// <summary>
		/// Upper bound, in percent of the fitting rectangle, that ZoomImage lets a zoomed-in
		/// picture reach; the Zoom property of the view clamps separately.
		/// </summary>
		private const int cMaxZoom = 400; // max % zoom
		/// <summary>
		/// Lower bound the Zoom setter clamps to, so any smaller value becomes 10.
		/// </summary>
		private const int cMinZoom = 10; // min % zoom
		/// <summary>
		/// Percent by which a ZoomIn or ZoomOut toolbar click grows or shrinks a picture; with
		/// Shift held, cZoomStepSmall is used instead.
		/// </summary>
		private const int cZoomStepBig = 10; // velky zoom krok
		private const int cZoomStepSmall = 1; // maly zoom krok

		/// <summary>
		/// These four values are passed through the canvas LayoutTransform in ShowSelection, so the
		/// snapping distances given to SnappingInfo scale with the zoom; the Cover pair is used
		/// when the spread is a cover.
		/// </summary>
		private const double cSpadSize = 2500; // citlivost pro flaghip, GUI rozmer
		private const double cSpadSensitivity = 5000; // citlivost pro flaghip, flaghip rozmer
		private const double cSpadSizeCover = 7000; // citlivost pro flaghip, GUI rozmer
		private const double cSpadSensitivityCover = 9500; // citlivost pro flaghip, flaghip rozmer

		#endregion Consts

		#region Inits

		/// <summary>
		/// Raised from the canvas mouse handlers for a host that shows tips; the move event fires
		/// only while no mouse button is held and passes the component under the pointer, or null.
		/// </summary>
		public event TipSupport_MouseMoveEvent TipSupport_MouseMove;

		public event TipSupport_MouseLeaveEvent TipSupport_MouseLeave;

		public event TipSupport_MouseEnterEvent TipSupport_MouseEnter;
		
		/// <summary>
		/// Raised on every preview mouse down on the canvas, including double clicks that open an
		/// editor.
		/// </summary>
		public event TipSupport_MouseDownEvent TipSupport_MouseDown;
				
		#endregion
		
		#region Propreties

		/// <summary>
		/// Window handle passed to DropTargetHelper.DragEnter; stays IntPtr.Zero until the host
		/// sets it.
		/// </summary>
		public IntPtr	 HostHandle = IntPtr.Zero;
		/// <summary>
		/// Only while this is Fit does a change in the control size recompute the zoom in
		/// UserControl_SizeChanged.
		/// </summary>
		public ZoomType LastZoomType = ZoomType.Fit;

		/// <summary>
		/// Percent applied on top of the fit-to-window factor in ZoomView; 100 shows the spread
		/// exactly fitted.
		/// </summary>
		private float zoom = 100;
		/// <summary>
		/// Position of the last canvas mouse press in control coordinates; canMaster_MouseMove
		/// measures the system drag distance from it.
		/// </summary>
		private Point fHitPoint;
		/// <summary>
		/// ID of the component under the last press; cleared on mouse up and when an image drag
		/// starts, so one press starts at most one drag and a move over another component starts
		/// none.
		/// </summary>
		private string fHitPointComponentID;

		#region PublicationEditor
		
		/// <summary>
		/// Owner editor supplying the multipage, its index, the undo buffer and the spread card
		/// refresh; the handlers dereference it, so it must be set before user input arrives.
		/// </summary>
		public wcPublicationEditor PublicationEditor;

		/// <summary>
		/// Only tested for null in the drop handler: while it is unset, dropping a placed image on
		/// another frame changes nothing.
		/// </summary>
		public ChangeImagePlacementEvent DoChangeImagePlacement;
		/// <summary>
		/// Called after a right-button release with the screen point and the page under the
		/// pointer.
		/// </summary>
		public ShowPopupEvent DoShowPopup;
		/// <summary>
		/// Outline drawn on the selection canvas between a press on a component and its release;
		/// removed on mouse up, on leaving the canvas and when an image drag starts.
		/// </summary>
		private Shape fFocusShape = null;
		
		#endregion PublicationEditor

		#endregion Propreties

		#region Consts Methods
		public wcSpreadEditor()
			{
			InitializeComponent();
			// The selection lists are created here, before any handler can run, because
			// InitWPFEditor and the mouse handlers clear and read them.
			fSelectedComponents = new List<EditableComponent>();
			fOrigAlign = new Collection<ComponentEdAlign>();
			fBookShadeImageSource = WPFUtils.ResourceToImageWPF("/CallaVia;component/resources/bookShade-open_large.png");
			}

		#endregion Consts

		#region Methods

		#region Init

		public void InitWPFEditor(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext)
			{
			// Rebuilds the whole canvas stack for a new spread: the multipage generates its canvas
			// and component controls, then canMaster receives, in this order, the drop shadow, the
			// multipage canvas, the book shade pieces and the selection canvas, so each later
			// child draws on top of the earlier ones.
			bool lCoverPage = aMultipageContext.CoverPage;
			FrameworkElement lMasterCanvas = aMultiPage.GenerateWPFControl();
			aMultiPage.GenerateWPFControls(lMasterCanvas, aMultipageContext);
			canMaster.Children.Clear();
			// The shadow is a black canvas with a blur effect, offset by one pixel and sized by
			// ZoomView to two pixels less than the page, so only its blurred edge shows around the
			// page.
			fDropShadow = new Canvas();
			fDropShadow.Background = Brushes.Black;
			DropShadowEffect lEffect = new DropShadowEffect();
			lEffect.ShadowDepth = 5;
			lEffect.BlurRadius = 20;
			lEffect.Color = Color.FromRgb(167, 171, 175);
			lEffect.Opacity = 100;
			fDropShadow.Effect = lEffect;
			canMaster.Children.Add(fDropShadow);
			Canvas.SetLeft(fDropShadow, 1);
			Canvas.SetTop(fDropShadow, 1);
			fMultipageCanvas = lMasterCanvas as Canvas;
			canMaster.Children.Add(fMultipageCanvas);
			// vzhled stranky v knize
			fBookShadeLeft = null;
			fBookShadeRight = null;
			fBookShadeMiddle = null; 
			ResourceDictionary resourceDict = WPFUtils.ResourceDictionary;
			if (aMultipageContext.DrawingMode == EdCoordinateConvertor.enDrawingMode.GUI)
				{
				// A cover gets three pieces, including a middle one that AdoptBookShadeSize sizes
				// to the spine; an ordinary spread with more than one page gets left and right
				// pieces only.
				if (lCoverPage)
					{
					fBookShadeLeft = resourceDict["CoverShadeLeft"] as FrameworkElement;
					canMaster.Children.Add(fBookShadeLeft);
					fBookShadeMiddle = resourceDict["CoverShadeMiddle"] as FrameworkElement;
					canMaster.Children.Add(fBookShadeMiddle);
					fBookShadeRight = resourceDict["CoverShadeRight"] as FrameworkElement;
					canMaster.Children.Add(fBookShadeRight);
					AdoptBookShadeAlpha();
					}
				else if (aMultiPage.Pages.Count > 1)
					{
					fBookShadeLeft = resourceDict["BookShadeLeft"] as FrameworkElement;
					canMaster.Children.Add(fBookShadeLeft);
					fBookShadeRight = resourceDict["BookShadeRight"] as FrameworkElement;
					canMaster.Children.Add(fBookShadeRight);
					AdoptBookShadeAlpha();
					}
				}
			// selection editace
			fSelectionCanvas = new Canvas();
			canMaster.Children.Add(fSelectionCanvas);
			fSelectedComponents.Clear();
			fMouseDownParent = null;
			fMouseDownComponent = null;
			}

		public void InitVisuals()
			{
			// barvy pozadí
			System.Drawing.Color lColor = ApplicationConfig.cBackgroundColor;
			// Copies the configured System.Drawing colour channel by channel, alpha included, into
			// a WPF brush.
			this.Background = new SolidColorBrush(Color.FromArgb(lColor.A, lColor.R, lColor.G, lColor.B));
			}

		public void AdoptBookShadeSize(double aShelfBackWidth)
			{
			// Without a middle piece the two-piece overload is used; with one, the spine width
			// already scaled by ZoomView is passed so the middle piece can be sized from it.
			if (fBookShadeMiddle == null)
				{
				WPFUtils.AdoptBookShadeSize(fBookShadeLeft, fBookShadeRight, new Rect(0, 0, canMaster.Width, canMaster.Height));
				}
			else
				{
				WPFUtils.AdoptBookShadeSize(fBookShadeLeft, fBookShadeRight, fBookShadeMiddle, new Rect(0, 0, canMaster.Width, canMaster.Height), aShelfBackWidth, 1);
				}
			}

		public void AdoptBookShadeAlpha()
			{
			DataPublicationPage lPage1 = null;
			DataPublicationPage lPage2 = null;
			// Fetches the two pages of the current spread by MultipageIndex and delegates to the
			// overload below.
			DataPublication.GPublicationPageList.GetBothPages(PublicationEditor.MultipageIndex, out lPage1, out lPage2);
			AdoptBookShadeAlpha(lPage1, lPage2);
			}

		public void AdoptBookShadeAlpha(DataPublicationPage aPage1, DataPublicationPage aPage2)
			{
			// Sorts the pages into left and right by LeftRight; any value other than Left counts
			// as right, and a second page on the same side overwrites the first.
			DataPublicationPage lPageLeft = null;
			DataPublicationPage lPageRight = null;
			if (aPage1 != null) 
				{
				if (aPage1.LeftRight == enPageTemplateSuitable.Left) 
					{ lPageLeft = aPage1; }
				else 
					{ lPageRight = aPage1; }
				}
			if (aPage2 != null) 
				{
				if (aPage2.LeftRight == enPageTemplateSuitable.Left) 
					{ lPageLeft = aPage2; }
				else 
					{ lPageRight = aPage2; }
				}

			// With one side missing, shading changes only when the remaining page is a right cover
			// page, which shades both sides from its own ColorSum; a lone left page leaves the
			// shading as it was.
			if (lPageLeft == null || lPageRight == null) {
				if (lPageRight != null && lPageRight.CoverPage) {
					WPFUtils.AdoptBookShadeAlpha(fBookShadeLeft, fBookShadeRight, lPageRight.ColorSum, lPageRight.ColorSum);
					return;
					}
				}
			else
				{
				// With both sides present, a left page whose Suitable is Cover shades both sides
				// from its own ColorSum; otherwise each side takes the ColorSum of its own page.
				if (lPageLeft.Suitable == enPageTemplateSuitable.Cover)
					{
					WPFUtils.AdoptBookShadeAlpha(fBookShadeLeft, fBookShadeRight, lPageLeft.ColorSum, lPageLeft.ColorSum);
					return;
					}
				WPFUtils.AdoptBookShadeAlpha(fBookShadeLeft, fBookShadeRight, lPageLeft.ColorSum, lPageRight.ColorSum);
				}
			}

		#endregion Init

		#region Zoom

		/// <summary>
		/// Zoom in percent; the setter clamps to 10 through 500, so 5 stores 10 and 600 stores 500.
		/// Setting it does not rescale anything: ZoomView has to be called afterwards.
		/// </summary>
		public float Zoom
			{
			get { return zoom; }
			set
				{
				if (value < cMinZoom)
					{
					zoom = cMinZoom;
					return;
					}
				if (value > 500)
					{
					zoom = 500;
					return;
					}
				zoom = value;
				}
			}

		public void ZoomView()
			{
			// Returns quietly before InitWPFEditor has filled canMaster. Otherwise the fit factor
			// is recomputed for the current size, and the overlay is rebuilt with
			// aSafeToolbarPosition false, so CheckBounds leaves the image toolbar where it is.
			if (PublicationEditor == null || canMaster.Children.Count == 0)
				{ return; }
			bool lCoverPage = PublicationEditor.GetCoverPage();
			ZoomView(GetFitPageZoom(lCoverPage));
			ShowSelection(true, false);
			}
		
		public void ZoomView(double aFitPageZoom)
			{
			// The scale is the zoom percent times the fit factor: zoom 150 with a fit factor of
			// 0.25 gives 0.375. An existing ScaleTransform is updated in place rather than
			// replaced.
			double lZoomNow = (zoom * aFitPageZoom) / 100;
			Canvas lMultipageCanvas = fMultipageCanvas;
			if (lMultipageCanvas != null)
				{
				if (lMultipageCanvas.LayoutTransform is ScaleTransform)
					{
					((ScaleTransform)lMultipageCanvas.LayoutTransform).ScaleX = lZoomNow;
					((ScaleTransform)lMultipageCanvas.LayoutTransform).ScaleY = lZoomNow;
					}
				else
					{
					lMultipageCanvas.LayoutTransform = new ScaleTransform(lZoomNow, lZoomNow);
					}
				// UpdateLayout forces a measure so DesiredSize already reflects the new scale;
				// canMaster is then sized to it, which gives the scroll viewer its scrollable
				// extent.
				lMultipageCanvas.UpdateLayout();
				if (lMultipageCanvas.IsMeasureValid)
					{
					Size lSize = lMultipageCanvas.DesiredSize;
					canMaster.Height = lSize.Height;
					canMaster.Width = lSize.Width;
					// udelat stín
					fDropShadow.Height = Math.Max(0, (lSize.Height - 2));
					fDropShadow.Width = Math.Max(0, (lSize.Width - 2));
					// ShelfBackWidth is in spread units and is scaled by the same factor before
					// the shades are sized.
					AdoptBookShadeSize(DataPublication.GPublication.ShelfBackWidth * lZoomNow);
					}
				// Text components redraw their pixel graphics for the new scale.
				UpdateWPFPixelGraphics(PublicationEditor.MultiPage);
				}
			}

		internal double GetFitPageZoom(bool aCoverPage)
			{
			// Returns the largest scale at which the whole spread fits inside the control less
			// cInnerFitSpace per side. A single non-cover page is fitted as if twice as wide,
			// matching a full spread. Example: fit area 1000 x 700, ExtentWidth 2000 doubled to
			// 4000, ExtentHeight 1400: width ratio 0.25, height ratio 0.5, result 0.25. Before
			// layout ActualWidth is 0 and a 1 x 1 area gives a tiny factor; without an editor or
			// multipage the factor is 1.
			if (PublicationEditor == null || PublicationEditor.MultiPage == null)
				{ return 1; }
			Size lFitSize;
			if (this.ActualWidth != 0)
				{
				// Math.Max keeps each side at least 1, so a control smaller than the margins does
				// not produce a zero or negative scale.
				lFitSize = new Size(Math.Max(1, this.ActualWidth - cInnerFitSpace * 2), Math.Max(1, this.ActualHeight - cInnerFitSpace * 2));
				}
			else
				{
				lFitSize = new Size(1, 1);
				}
			int exWidth = (PublicationEditor.MultiPage).ExtentWidth;
			if (PublicationEditor.MultiPage.Pages.Count == 1 && !aCoverPage)
				{ exWidth *= 2; }
			double wZoom = (lFitSize.Width / exWidth);
			double hZoom = (lFitSize.Height / PublicationEditor.MultiPage.ExtentHeight);
			return Math.Min(wZoom, hZoom);
			}

		/// <summary>
		/// Zajisti prepocitani zoom pri zmene velikosti obrazovky
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
			{
			// Other zoom types keep their scale when the control is resized.
			if (LastZoomType == ZoomType.Fit)
				{ ZoomView(); }
			}

		#endregion Zoom

		#region WPFGraphics

		private void UpdateWPFPixelGraphics(EdContainer aContainer)
			{
			// Only EdPhoboText components are refreshed; each gets the current scale and whether
			// its ID is in the selection, found by scanning fSelectedComponents once per text.
			for (int i = 0; i < aContainer.Components.Count; i++)
				{
				EdComponent lComponent = aContainer.Components[i];
				if (lComponent is EdPhoboText)
					{
					bool lSelected = false;
					// zjistit jeslti neni soucasti seleontu
					foreach (EditableComponent item in fSelectedComponents)
						{
						if (item.GetID() == lComponent.ID)
							{
							lSelected = true;
							break;
							}
						}
					// The parent is null when no child of the multipage canvas carries the text's
					// ID, and is passed on as it is.
					FrameworkElement refParent = GetWPFParentByID(lComponent.ID);
					((EdPhoboText)lComponent).UpdateWPFPixelGraphics(fMultipageCanvas.LayoutTransform as ScaleTransform, refParent, lSelected);
					}
				}
			}

		#endregion WPFGraphics

		#region UserEvents

		#region MouseEvents

		#region WPFScrollViewer

		private void wscvScrollViewer_MouseDown(object sender, MouseButtonEventArgs e)
			{
			// A press with any button other than the right clears the selection; a right press
			// leaves it unchanged.
			if (e.RightButton != MouseButtonState.Pressed)
				{ DeselectAll(); }
			}

		private void wscvScrollViewer_KeyDown(object sender, KeyEventArgs e)
			{
			// Delete and Backspace without modifiers delete the selection, except while
			// wcSelection reports a drag; the key is marked handled in both cases so the scroll
			// viewer does not act on it.
			if (e.Key == Key.Delete || e.Key  == Key.Back)
				{
				if (Keyboard.Modifiers == ModifierKeys.None)
					{
					if (!fSelectionDragging)
						{
						DeleteSelected();
						}
					e.Handled = true;
					}
				}
			}

		public void DeleteSelected()
			{
			// Does nothing in a read-only publication or with an empty selection.
			if (DataPublication.GPublication.ReadOnly || fSelectedComponents.Count < 1)
				{ return; }

			// zrusim vazby zpetne
			foreach (EdComponent item in ((EdContainer)PublicationEditor.MultiPage).Components)
				{
				if (item.Align.LeftRef != "" || item.Align.TopRef != "" || item.Align.RightRef != "" || item.Align.BottomRef != "")
					{
					item.Align = new EdComponent.EdAlign();
					}
				}

			// Placed pictures are collected before anything is removed; a selected image with a
			// negative ImageDataID must have its album picture in the publication, otherwise the
			// exception leaves the spread untouched.
			Collection<AlbumPicture> lUnplacedAlbumPictures = new Collection<AlbumPicture>();
			for (int i = 0; i < fSelectedComponents.Count; i++)
				{
				EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[i]).Component;
				if (lComponent is EdPhoboImage)
					{
					EdPhoboImage lEdImage = (EdPhoboImage)lComponent;
					if (lEdImage.ImageDataID != null && lEdImage.ImageDataID < 0)
						{
						AlbumPicture lAlbumPicture = PublicationEditor.Publication.AlbumPictures.FindByID((int)lEdImage.OimID);
						if (lAlbumPicture == null)
							{
							throw new ApplicationException("Picture not found");
							}
						lUnplacedAlbumPictures.Add(lAlbumPicture);
						}
					}
				}

			// Components leave both the model and the canvas before the transaction, so the undo
			// step and the save below see the spread without them.
			for (int i = 0; i < fSelectedComponents.Count; i++)
				{
				EditableEdComponent lEditableComponent = (EditableEdComponent)fSelectedComponents[i];
				EdComponent lComponent = lEditableComponent.Component;
				((EdContainer)PublicationEditor.MultiPage).Components.Remove(lComponent);
				fMultipageCanvas.Children.Remove(lEditableComponent.WPFParent);
				}

			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			// The second page is handled on its own only for a spread of several pages that is not
			// a double page; otherwise lPage2ID stays null and SaveMultipageEx gets the first page
			// ID only.
			DataPublicationPage lPage1 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[0].PageID);
			DataPublicationPage lPage2 = null;
			if (lMultiPage.Pages.Count > 1 && !lMultiPage.IsDoublePage)
				{ lPage2 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[1].PageID); }
			int lPage1ID = lPage1.PageID;
			int? lPage2ID = lPage2 == null ? (int?)null : lPage2.PageID;
			DeleteUndoStep lUndoStep = null;
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
				{
				// The undo step, switching off automatic variants on both pages, unplacing each
				// collected picture with the page ID reset to null, and saving the spread are
				// grouped in one ExecuteInTransaction call.
				lUndoStep = new DeleteUndoStep(lMultiPage, lMultipageContext, lUnplacedAlbumPictures); // ulozit undo
				DataPublication.SetPageAutoVariants(lPage1ID, false);
				if (lPage2ID.HasValue)
					{ DataPublication.SetPageAutoVariants(lPage2ID.Value, false); }
				foreach (AlbumPicture item in lUnplacedAlbumPictures)
					{
					DatabaseAccess.DBClient.AssignQueryCommandText("Unplace OfflineImage"); // set null   
					item.PublicationPageIDNew = null;
					DatabaseAccess.DBClient.Query.Parameters.Add("oimID", item.ID);
					DatabaseAccess.DBClient.Query.Execute();
					}
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
				});
			// pridat redo historii, aby bylo mozne undo/redo
			PublicationEditor.UndoBuffer.AddUndoStep(PublicationEditor.Publication.ID, lUndoStep);

			// After the transaction the pages are reread and the spread card refreshed; album
			// picture changes are then committed and the unplaced picture sort and view refreshed
			// before the selection is cleared and the shading recomputed from the edited pages.
			lPage1.ReRead();
			if (lPage2 != null)
				{ lPage2.ReRead(); }
			PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage1);

			// zrusim nepriorazene obrazky
			PublicationEditor.Publication.AlbumPictures.CommitChanges();
			PublicationEditor.SetUnplacedPicturesSort();
			Program.MainForm.ActualizePublicationPicturesView();

			// deselect
			DeselectAll();
			AdoptBookShadeAlpha(lPage1, lPage2);
			}

		#endregion WPFScrollViewer

		#region Multipage

		private bool MouseOnMultipage(Point aPoint)
			{
			// The point must be relative to fMultipageCanvas, whose own coordinates are unaffected
			// by its LayoutTransform, so it can be compared with the unscaled Width and Height;
			// the right and bottom edges count as outside.
			return aPoint.X >= 0 && aPoint.X < fMultipageCanvas.Width && aPoint.Y >= 0 && aPoint.Y < fMultipageCanvas.Height;
			}

		private string getName(FrameworkElement aElement)
			{
			// Builds a diagnostic label from the element's name and ToString, or a fixed text for
			// null.
			if (aElement != null)
				{ return aElement.Name + aElement.ToString() + "  | "; }
			else
				{ return "not element  | "; }
			}

		private void wscvScrollViewer_DragEnter(object sender, DragEventArgs e)
			{
			try
				{	
				// Decides the drop effect: over an image frame, an album picture or a dragged
				// placed image gives Move with a caption and the page position as hint; over empty
				// spread area only an album picture gives Copy; everything else gives None.
				string lFileName = null;
				string lHint = null;
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				// After a DragLeave that did not end the drag, the drop helper was never told
				// about the leave, so this enter reuses the previous effect and does not call
				// DragEnter on the helper again.
				if (fIgnoreNextEnter && fLastEffect.HasValue)
					{
					fIgnoreNextEnter = false;
					e.Effects = fLastEffect.Value;
					return;
					}
				Point lPoint = e.GetPosition(this);
				// The hit test accepts only elements of type EdPhoboImage, so other components
				// under the pointer are treated as empty page area.
				EdPhoboImage lImage = GetEdPhoboImageFromParent(GetEditableImageParentOnMousePosition(lPoint));

				if (lImage != null)
					{
					if (e.Data.GetDataPresent(typeof(AlbumPicture)))
						{
						e.Effects = DragDropEffects.Move;
						lFileName = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_VlozitSnimekDoStrany;
						lHint = DataPublication.GPublicationPageList.PagePosString(PublicationEditor.MultipageIndex); ;
						}
					else if (e.Data.GetDataPresent(typeof(EdPhoboImageWpfDragSource)))
						{
						e.Effects = DragDropEffects.Move;
						lFileName = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_PresunoutSnimekNaStranu;
						lHint = DataPublication.GPublicationPageList.PagePosString(PublicationEditor.MultipageIndex); ;
						}
					}
				else if (MouseOnMultipage(e.GetPosition(fMultipageCanvas)))
					{
					if (e.Data.GetDataPresent(typeof(AlbumPicture)))
						{
						e.Effects = DragDropEffects.Copy;
						}
					}
				// The effect is remembered so DragOver can tell whether the helper needs to be
				// re-entered.
				fLastEffect = e.Effects;
				DropTargetHelper.DragEnter(this.HostHandle, e.Data, lPoint, e.Effects, lFileName, lHint);
				}
			catch (System.Exception ex)
				{
				// Errors are logged and not rethrown, so a failure here does not end the drag
				// operation.
				ApplicationLog.LogException(ex);
				}
			}

		/// <summary>
		/// Effect last reported to DropTargetHelper; null until the first DragEnter.
		/// </summary>
		DragDropEffects? fLastEffect = null;

		private void wscvScrollViewer_DragOver(object sender, DragEventArgs e)
			{
			try
				{
				string lFileName = null;	
				string lHint = null;
				// Repeats the DragEnter decision on every move of the pointer.
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				Point lPoint = e.GetPosition(this);
				EdPhoboImage lImage = GetEdPhoboImageFromParent(GetEditableImageParentOnMousePosition(lPoint));
				if (lImage != null)
					{
					if (e.Data.GetDataPresent(typeof(AlbumPicture)))
						{
						e.Effects = DragDropEffects.Move;
						lFileName = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_VlozitSnimekDoStrany;
						lHint = DataPublication.GPublicationPageList.PagePosString(PublicationEditor.MultipageIndex);
						}
					else if (e.Data.GetDataPresent(typeof(EdPhoboImageWpfDragSource)))
						{
						e.Effects = DragDropEffects.Move;
						lFileName = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_PresunoutSnimekNaStranu;
						lHint = DataPublication.GPublicationPageList.PagePosString(PublicationEditor.MultipageIndex);
						}
					}
				else if (MouseOnMultipage(e.GetPosition(fMultipageCanvas)))
					{
					if (e.Data.GetDataPresent(typeof(AlbumPicture)))
						{
						e.Effects = DragDropEffects.Copy;
						}
					}

				// An unchanged effect only moves the drag image; a changed one replays leave and
				// enter so the helper shows the new caption and hint, for example when the pointer
				// moves from empty page area (Copy, no caption) onto an image frame (Move, placing
				// caption).
				if (fLastEffect == e.Effects)
					{
					DropTargetHelper.DragOver(lPoint, e.Effects);
					}
				else
					{
					fLastEffect = e.Effects;
					DropTargetHelper.DragLeave(e.Data);
					DropTargetHelper.DragEnter(this.HostHandle, e.Data, lPoint, e.Effects, lFileName, lHint);
					DropTargetHelper.DragOver(lPoint, e.Effects);
					}
				}
			catch (System.Exception ex)
				{
				ApplicationLog.LogException(ex);
				}
			}

		private void wscvScrollViewer_Drop(object sender, DragEventArgs e)
			{		
			// Set when the drop would be valid but the publication is read-only; the reason is
			// shown only after DropTargetHelper.Drop has run.
			bool lAlreadyInfoAllowMove = false;
			try
				{				
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				Point lPoint = e.GetPosition(this);
				try 
					{
					e.Handled = true;
					// An image frame under the pointer takes priority over the empty-area case.
					FrameworkElement lOn = GetEditableImageParentOnMousePosition(lPoint);
					if (lOn != null)
						{
						EdPhoboImage lImage = GetEdPhoboImageFromParent(lOn);
						if (lImage != null)
							{
							if (DataPublication.GPublication.ReadOnly) 
								{ lAlreadyInfoAllowMove = true; }
							else if (e.Data.GetDataPresent(typeof(AlbumPicture)))
								{
								e.Effects = DragDropEffects.Move;
								// The dragged object is read from DragDropData.Data; e.Data is
								// only used to test which type is being dragged.
								AlbumPicture lAlbumPicture = (AlbumPicture)DragDropData.Data;
								PublicationEditor.Editor_PlaceImage(lAlbumPicture, lImage, lOn);
								ShowSelection();
								}
							else if (e.Data.GetDataPresent(typeof(EdPhoboImageWpfDragSource)))
								{
								e.Effects = DragDropEffects.Move;
								EdPhoboImageWpfDragSource lImageDragSource = (EdPhoboImageWpfDragSource)DragDropData.Data;
								// Dropping a placed image back onto its own frame, same page and
								// same ID, does nothing.
								if (lImageDragSource != null && (lImageDragSource.Image.PageID != lImage.PageID || lImageDragSource.Image.ID != lImage.ID))
									{ 
									if (DoChangeImagePlacement != null)
										{
										PublicationEditor.Editor_ChangeImagePlacement(lImageDragSource, lImage, lOn);
										ShowSelection();
										}
									}
								}
							}
						}
					else if (MouseOnMultipage(e.GetPosition(fMultipageCanvas)))
						{
						if (DataPublication.GPublication.ReadOnly) 
							{ lAlreadyInfoAllowMove = true; }
						else if (e.Data.GetDataPresent(typeof(AlbumPicture)))
							{
							e.Effects = DragDropEffects.Copy;
							AlbumPicture lAlbumPicture = (AlbumPicture)DragDropData.Data;
							// An album picture dropped on empty area becomes a new frame centred
							// on the drop point, in canvas coordinates.
							InsertFilledPicture(e.GetPosition(fMultipageCanvas), lAlbumPicture);
							}
						}
					}
				finally
					{
					// The helper always receives Drop, even when placing throws, so it can end its
					// drag display.
					DropTargetHelper.Drop(e.Data, lPoint, e.Effects);
					}
				if (lAlreadyInfoAllowMove)
					{ CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication); }
				}
			catch (System.Exception ex)
				{
				// Unlike the other drag handlers, a failure here is shown to the user as well as
				// logged.
				WinFormsUtils.LogAndShowException(ex);
				}
			}

		private void wscvScrollViewer_DragLeave(object sender, DragEventArgs e)
			{
			try
				{
				e.Handled = true;
				// A leave with no allowed effects ends the helper's drag; any other leave is
				// treated as passing, and the next DragEnter is told to skip re-entering the
				// helper.
				if (e.AllowedEffects == DragDropEffects.None)
					{
					DropTargetHelper.DragLeave(e.Data);
					}
				else
					{
					fIgnoreNextEnter = true;
					}
				}
			catch (System.Exception ex)
				{
				ApplicationLog.LogException(ex);
				}
			}

		#endregion Multipage

		#region Multipage

		/// <summary>
		/// spusteni editace vlastnosti maleho komponentu puvodne Editor_OnDoubleClickEvent)
		/// </summary>
		private void canMaster_PreviewMouseDown(object sender, MouseButtonEventArgs e)
			{ 
			// A left double click with exactly one selected component opens its editor unless the
			// publication is read-only: text opens the rich text editor, rectangles, lines and
			// images their property dialogs. Handled is set only when a dialog opened, so other
			// clicks reach the normal handlers.
			if (e.ChangedButton == MouseButton.Left && e.ClickCount == 2 && !(DataPublication.GPublication.ReadOnly) && fSelectedComponents.Count == 1)
				{
				EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[0]).Component;
				// nataveni zda je klik aplikovten na toolbar selectu
				IInputElement lElementTool = null;
				// The overlay is the first child of the selection canvas; a double click that hits
				// its image toolbar must not open a dialog, so a toolbar hit suppresses it.
				if (fSelectionCanvas.Children.Count > 0)
					{
					wcSelection lHelper = fSelectionCanvas.Children[0] as wcSelection;
					if (lHelper != null)
						{
						if (lHelper.ImageToolbar != null)
							{
							lElementTool = lHelper.ImageToolbar.InputHitTest(e.GetPosition(lHelper.ImageToolbar));
							}
						}
					}

				if (lComponent != null && lElementTool == null)
					{
					if (MenuEditText())
						{
						EditPhoboText();
						e.Handled = true;
						}
					else
						{
						FrameworkElement lComponentParent = GetWPFParentByID(lComponent.ID);
						if (lComponent is EdRectangle)
							{ 
							EditProperties_Rectangle(lComponent as EdRectangle, lComponentParent); 
							e.Handled = true;
							}
						else if (lComponent is EdLine)
							{ 
							EditProperties_Line(lComponent as EdLine, lComponentParent); 
							e.Handled = true;
							}
						else if (lComponent is EdAbstractImage)
							{ 
							EditProperties_AbstractImage(lComponent as EdAbstractImage, lComponentParent); 
							e.Handled = true;
							}
						}
					}
				}

			if (TipSupport_MouseDown != null)
				{
				TipSupport_MouseDown();
				}
			}	

		private void canMaster_MouseDown(object sender, MouseButtonEventArgs e)
			{
			// Records the press; the selection itself changes on release in canMaster_MouseUp, so
			// a press that becomes an image drag leaves the selection alone.
			fHitPoint = e.GetPosition(this);
			fHitPointComponentID = "";
			fMouseDownParent = null;
			fMouseDownComponent = null;
			bool lBlock = false;

			// A right click on the overlay's transform handles keeps the current selection instead
			// of hit testing the components beneath.
			if (e.RightButton == MouseButtonState.Pressed && e.ClickCount == 1 && fSelectedComponents.Count > 0)
				{
				IInputElement lTransformUI = fSelectionCanvas.InputHitTest(e.GetPosition(fSelectionCanvas));
				lBlock = lTransformUI != null;
				}

			if (!(lBlock))
				{
				FrameworkElement lParent = GetEditableParentOnMousePosition(fHitPoint);
				EdObjectInfo lObjectInfo = lParent == null ? null : lParent.Tag as EdObjectInfo;

				if (lObjectInfo != null)
					{
					fHitPointComponentID = lObjectInfo.ObjectID;
					EdComponent lComponent = GetEdComponentFromParent(lParent);
					// Only a single click marks a pending component; a double click on a component
					// leaves nothing pending, and a press on no editable element clears the
					// selection.
					if (e.ClickCount == 1)
						{
						ProcessSingleDown(lParent, lComponent);
						e.Handled = true;
						return;
						}
					}
				else
					{DeselectAll();}
				}
			}

		private void canMaster_MouseMove(object sender, MouseEventArgs e)
			{
			Point lPoint = e.GetPosition(this);
			FrameworkElement lParent = GetEditableParentOnMousePosition(lPoint);
			EdObjectInfo lObjectInfo = (lParent == null)? null : (lParent.Tag as EdObjectInfo);

			// Tip events fire only while no button is held, passing the component under the
			// pointer or null.
			if (TipSupport_MouseMove != null)
				{
				if (e.LeftButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Released)
					{
					EdComponent lComponent = (lObjectInfo == null)? null : GetEdComponentFromParent(lParent);
					if (lComponent != null)
						{ TipSupport_MouseMove(lComponent, CallaViaUtilities.Point2Point(lPoint)); }
					else
						{ TipSupport_MouseMove(null, CallaViaUtilities.Point2Point(lPoint)); }
					}
				}

			// A drag starts only with the left button held over the same component that was
			// pressed.
			if (e.LeftButton != MouseButtonState.Pressed || lParent == null || lObjectInfo == null)
				{ return; }

			if (fHitPointComponentID != lObjectInfo.ObjectID)
				{ return; }

			// The allowed rectangle is the system drag size centred on the press point: with a 4 x
			// 4 drag size and a press at (100, 100) it spans 98 to 102 on both axes, and leaving
			// it starts the drag.
			Rect lAllowedRect = new Rect(new Point(fHitPoint.X - System.Windows.Forms.SystemInformation.DragSize.Width / 2, fHitPoint.Y - System.Windows.Forms.SystemInformation.DragSize.Height / 2), new Size(System.Windows.Forms.SystemInformation.DragSize.Width, System.Windows.Forms.SystemInformation.DragSize.Height));

			if (!(lAllowedRect.Contains(lPoint)) && lObjectInfo != null && lObjectInfo.ObjectType == typeof(EdPhoboImage))
				{
				EdPhoboImage lImage = GetEdPhoboImageFromParent(lParent);
				// Only frames holding a placed picture, with a negative ImageDataID, can be
				// dragged; an empty frame is selected normally on release.
				if (lImage != null && lImage.ImageDataID != null && lImage.ImageDataID < 0)
					{
					// Clearing the hit ID prevents a second drag during the same press.
					fHitPointComponentID = "";
					EdPhoboImageWpfDragSource lWpfDragSouce = new EdPhoboImageWpfDragSource();
					lWpfDragSouce.ImageParent = lParent;
					lWpfDragSouce.Image = lImage;
					lWpfDragSouce.MultiPage = PublicationEditor.MultiPage;
					EdPicture lPicture = EdPictures.PicturesCache.GetPicture((int)lWpfDragSouce.Image.ImageDataID);
					if (lPicture != null)
						{   
						// Dropping the pending press means the release after the drag does not
						// toggle the image into the selection.
						if (fFocusShape != null)
							{ 
							fSelectionCanvas.Children.Remove(fFocusShape);
							fMouseDownParent = null;
							fMouseDownComponent = null;
							}
						// The drag bitmap is built for the image's source rotation, centred under
						// the pointer, and disposed by the using block once DoDragDrop returns.
						System.Drawing.Bitmap lBitmapDrag = lPicture.GetDragBitmap(Zendavio.Phobo.Config.cDragBitmapSize, lWpfDragSouce.Image.SourceRotation);
						using (lBitmapDrag)
							{
							DragSourceHelper.DoDragDrop(lParent, lBitmapDrag, new Point(lBitmapDrag.Width / 2, lBitmapDrag.Height / 2), DragDropEffects.Move | DragDropEffects.Link, lWpfDragSouce);
							}
						}
					}
				}
			}

		private void canMaster_MouseUp(object sender, MouseButtonEventArgs e)
			{
			// Clears the drag candidate and the focus outline, then turns the pending press into a
			// selection change.
			fHitPointComponentID = "";
			if (fFocusShape != null)
				{
				fSelectionCanvas.Children.Remove(fFocusShape);
				}
			// The screen point serves the popup; the page is looked up from the position relative
			// to the multipage canvas, so it is null over the margin around the pages.
			Point pnt = this.PointToScreen(e.GetPosition(this));
			ProcessMouseUp();
			if (e.ChangedButton == MouseButton.Right)
				{
				DoShowPopup(new System.Drawing.Point((int)pnt.X, (int)pnt.Y), GetPageOnMousePosition(e.GetPosition(fMultipageCanvas)));
				}
			}

		private EdContainerPageItem GetPageOnMousePosition(Point aPosition)
			{
			// Returns the first page whose rectangle contains the point, or null outside all pages
			// or before a multipage exists; Rect.Contains includes the edges, so a point on a
			// shared edge goes to the earlier page.
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			if (lMultiPage == null)
				{
				return null;
				}
			for (int i = 0; i < lMultiPage.Pages.Count; i++)
				{
				Rect lRect = new Rect(lMultiPage.Pages[i].Left, lMultiPage.Pages[i].Top, lMultiPage.Pages[i].Width, lMultiPage.Pages[i].Height); 
				if (lRect.Contains(aPosition))
					{
					return lMultiPage.Pages[i];
					}
				}
			return null;
			}

		private void canMaster_MouseLeave(object sender, MouseEventArgs e)
			{
			// The outline is hidden when the pointer leaves, but with the left button still down
			// the pending press is kept, so canMaster_MouseEnter can show the outline again and
			// the release still selects.
			if (fFocusShape != null)
				{
				fSelectionCanvas.Children.Remove(fFocusShape);
				if (e.LeftButton != MouseButtonState.Pressed)
					{
					fMouseDownParent = null;
					fMouseDownComponent = null;
					}
				}
			if (TipSupport_MouseLeave != null)
				{
				TipSupport_MouseLeave();
				}
			}

		private void canMaster_MouseEnter(object sender, MouseEventArgs e)
			{
			// Redraws the focus outline for a press that is still pending after the pointer left
			// and came back.
			if (fMouseDownParent != null && fMouseDownComponent != null)
				{ 
				fFocusShape = wcSelection.GetFocusShape(new EditableEdComponent(fMouseDownComponent, fMouseDownParent, fMultipageCanvas.LayoutTransform, PublicationEditor.CreateMultipageHelper())); 
				fSelectionCanvas.Children.Add(fFocusShape);
				}
			if (TipSupport_MouseEnter != null)
				{
				TipSupport_MouseEnter();
				}
			}

		#endregion Multipage

		private void canMaster_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
			{
			// Handling the request stops the scroll viewer from scrolling to elements that ask to
			// be brought into view, such as the overlay when ShowSelection focuses it.
			e.Handled = true;
			}
	
		#endregion MouseEvents

		#endregion UserEvents

		#region Selection

		#region SelectionMethods

		void ProcessSingleDown(FrameworkElement aParent, EdComponent aComponent)
			{
			// Remembers the pressed component with its WPF element and draws a focus outline at
			// the current scale; ProcessMouseUp consumes the pair on release.
			fMouseDownParent = aParent;
			fMouseDownComponent = aComponent;
			fFocusShape = wcSelection.GetFocusShape(new EditableEdComponent(aComponent, aParent, fMultipageCanvas.LayoutTransform, PublicationEditor.CreateMultipageHelper()));
			fSelectionCanvas.Children.Add(fFocusShape);
			}

		public bool IsSelectedComponenet()
			{
			return fSelectedComponents.Count > 0;
			}

		public EdComponent SelectedComponent()
			{ return fSelectedComponents.Count == 1 ? ((EditableEdComponent)fSelectedComponents[0]).Component : null; }

		public bool MenuEditText()
			{ 
			// Rich text editing is offered only for a single selected text.
			return fSelectedComponents.Count == 1 && ((EditableEdComponent)(fSelectedComponents[0])).Component is EdPhoboText; 
			}

		public void EditProperties()
			{
			// Opens the dialog for the first selected component even when several are selected;
			// text goes to the text box dialog here, while a double click sends text to the rich
			// text editor instead.
			if(DataPublication.GPublication.ReadOnly)
				{ return; }
			if (fSelectedComponents.Count == 0)
				{ return; }
			EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[0]).Component;
			if (lComponent == null)
				{ return; }
			FrameworkElement lComponentParent = GetWPFParentByID(lComponent.ID);
			if (lComponentParent == null)
				{ return; }
			if (lComponent is EdPhoboText)
				{ EditProperties_TextBox(lComponent as EdPhoboText, lComponentParent); }
			else if (lComponent is EdRectangle)
				{ EditProperties_Rectangle(lComponent as EdRectangle, lComponentParent); }
			else if (lComponent is EdLine)
				{ EditProperties_Line(lComponent as EdLine, lComponentParent); }
			else if (lComponent is EdAbstractImage)
				{ EditProperties_AbstractImage(lComponent as EdAbstractImage, lComponentParent); }
			}

		private void EditProperties_TextBox(EdPhoboText aTextBox, FrameworkElement aParent)
			{
			if (aTextBox == null || aParent == null)
				{ return; }
			// Only user text boxes have a dialog; other text types return without one.
			if (aTextBox.TextType != enTextType.ttyUserText)
				{ return; }
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(aTextBox.PageID);
			wfmTextBoxProperties lForm = new wfmTextBoxProperties();
			lForm.WindowOwner = Program.MainForm;
			EdColor.GetWPFColor(aTextBox.FrameColor, aTextBox.FrameColor_Direct);
			EdColor.GetWPFColor(aTextBox.Color, aTextBox.Color_Direct);
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lForm.FrameColorValue = EdColor.GetWPFColor(aTextBox.FrameColor);
			lForm.BackgroundColorValue = EdColor.GetWPFColor(aTextBox.Color);
			lForm.DesignColorCollection = DataPublication.GPublication.DesignColors(lPage.CoverPage).GetDistinctColors(lPage.DesignStyleID);
			lForm.PublicationDefaultValues = DataPublication.GPublication.DefaultValues;
			// The dialog gets positions and sizes truncated to int, and a top inset with the
			// vertical offset added.
			lForm.Setup((int)aTextBox.Left, (int)aTextBox.Top, (int)aTextBox.Height, (int)aTextBox.Width, aTextBox.InsetSpacing.Left, aTextBox.InsetSpacing.Top + aTextBox.VerticalOffsetMM, aTextBox.InsetSpacing.Right, aTextBox.InsetSpacing.Bottom, aTextBox.ColumnCount, aTextBox.ColumnGap, aTextBox.VerticalAlign, aTextBox.FreeRotation, aTextBox.Rotation, aTextBox.FrameWidth, WPFUtils.WPFDirectColorToColorNullable(aTextBox.FrameColor_Direct), WPFUtils.WPFDirectColorToColorNullable(aTextBox.Color_Direct), aTextBox.WholeLinesOnly);
			lForm.TextBox = aTextBox;
			lForm.TextBoxParent = aParent;
			lForm.MultipageContext = lMultipageContext;
			lForm.SpreadEditor = this;
			System.Nullable<bool> lResult = lForm.ShowDialog();
			if (lResult.HasValue && lResult.Value)
				{
				// On OK, overflow is recomputed before the spread is saved as a user edit, and the
				// control is regenerated afterwards.
				aTextBox.UpdateOverflow(lMultipageContext);
				SaveMultipage(true);
				aTextBox.UpdateWPFControl(lMultipageContext, aParent);
				}
			}

		private void EditProperties_Rectangle(EdRectangle aRectangle, FrameworkElement aParent)
			{
			// Like the other property dialogs: the form is filled from the component, shown
			// modally with the main form as owner, and on OK the spread is saved as a user edit,
			// which retags selected components and switches off automatic variants, before the
			// control is regenerated.
			if (aRectangle == null || aParent == null)
				{ return; }
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(aRectangle.PageID);
			wfmRectangleProperties lForm = new wfmRectangleProperties();
			lForm.WindowOwner = Program.MainForm;
			EdColor.GetWPFColor(aRectangle.FrameColor, aRectangle.FrameColor_Direct);
			EdColor.GetWPFColor(aRectangle.Color, aRectangle.Color_Direct);
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lForm.FrameColorValue = EdColor.GetWPFColor(aRectangle.FrameColor);
			lForm.BackgroundColorValue = EdColor.GetWPFColor(aRectangle.Color);
			lForm.DesignColorCollection = DataPublication.GPublication.DesignColors(lPage.CoverPage).GetDistinctColors(lPage.DesignStyleID);
			lForm.PublicationDefaulValues = DataPublication.GPublication.DefaultValues;
			lForm.Setup((int)aRectangle.Left, (int)aRectangle.Top, (int)aRectangle.Height, (int)aRectangle.Width, aRectangle.FreeRotation, aRectangle.FrameWidth, WPFUtils.WPFDirectColorToColorNullable(aRectangle.FrameColor_Direct), WPFUtils.WPFDirectColorToColorNullable(aRectangle.Color_Direct));
			lForm.Rectangle = aRectangle;
			lForm.RectangleParent = aParent;
			lForm.MultipageContext = lMultipageContext;
			lForm.SpreadEditor = this;
			System.Nullable<bool> lResult = lForm.ShowDialog();
			if (lResult.HasValue && lResult.Value)
				{
				SaveMultipage(true);
				aRectangle.UpdateWPFControl(lMultipageContext, aParent);
				}
			}

		private void EditProperties_Line(EdLine aLine, FrameworkElement aParent)
			{
			if (aLine == null || aParent == null)
				{ return; }
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(aLine.PageID);
			wfmLineProperties lForm = new wfmLineProperties();
			lForm.WindowOwner = Program.MainForm;
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lForm.LineColorValue = EdColor.GetWPFColor(aLine.PenColor);
			lForm.DesignColorCollection = DataPublication.GPublication.DesignColors(lPage.CoverPage).GetDistinctColors(lPage.DesignStyleID);
			lForm.PublicationDefaulValues = DataPublication.GPublication.DefaultValues;
			lForm.Setup((int)aLine.Left, (int)aLine.Top, (int)aLine.Height, (int)aLine.Width, aLine.PenWidth, WPFUtils.WPFDirectColorToColorNullable(aLine.PenColor_Direct), aLine.LineDirection, false, aLine.EndCaps);
			lForm.Line = aLine;
			lForm.RectangleParent = aParent;
			lForm.MultipageContext = lMultipageContext;
			lForm.SpreadEditor = this;
			System.Nullable<bool> lResult = lForm.ShowDialog();
			
			if (lResult.HasValue && lResult.Value)
				{
				SaveMultipage(true);
				aLine.UpdateWPFControl(lMultipageContext, aParent);
				}
			}

		private void EditProperties_AbstractImage(EdAbstractImage aImage, FrameworkElement aParent)
			{
			if (aImage == null || aParent == null)
				{ return; }
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(aImage.PageID);
			
			wfmImageProperties lForm = new wfmImageProperties();
			lForm.WindowOwner = Program.MainForm;
			EdColor.GetWPFColor(aImage.FrameColor, aImage.FrameColor_Direct);
			EdColor.GetWPFColor(aImage.Color, aImage.Color_Direct);
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lForm.FrameColorValue = EdColor.GetWPFColor(aImage.FrameColor);
			lForm.BackgroundColorValue = EdColor.GetWPFColor(aImage.Color);
			lForm.PublicationDefaultValues = DataPublication.GPublication.DefaultValues;
			lForm.DesignColorCollection = DataPublication.GPublication.DesignColors(lPage.CoverPage).GetDistinctColors(lPage.DesignStyleID);
			lForm.Setup((int)aImage.Left, (int)aImage.Top, (int)aImage.Height, (int)aImage.Width, aImage.FreeRotation, aImage.FrameWidth, WPFUtils.WPFDirectColorToColorNullable(aImage.FrameColor_Direct), WPFUtils.WPFDirectColorToColorNullable(aImage.Color_Direct), aImage.Flipping, aImage.Rotation, aImage.Fitting);
			lForm.Image = aImage;
			lForm.ImageParent = aParent;
			lForm.MultipageContext = lMultipageContext;
			lForm.SpreadEditor = this;
			System.Nullable<bool> lResult = lForm.ShowDialog();
			if (lResult.HasValue && lResult.Value)
				{
				SaveMultipage(true);
				aImage.UpdateWPFControl(lMultipageContext, aParent);
				}
			}

		public void EditPhoboText()
			{
			// Returns without a dialog in a read-only publication, unless exactly one component is
			// selected, when it has no element on the canvas, or when it is not text.
			if (DataPublication.GPublication.ReadOnly)
				{ return; }
			// aktivoval klik na SelectedItem
			if (fSelectedComponents.Count != 1)
				{ return; }
			EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[0]).Component;
			if (lComponent == null)
				{ return; }
			FrameworkElement lParent = GetWPFParentByID(lComponent.ID);
			if (lParent == null)
				{ return; }
			EdPhoboText lText = lComponent as EdPhoboText;
			if (lText == null)
				{ return; }
			// The editor opens only for user text with a font ID and a ColorID other than 0, and
			// stays closed when ColorID is -1, Size is 0 or the font ID is 0.
			if (lText.TextType == enTextType.ttyUserText  && lText.Font.ID != null && lText.Font.ColorID != 0)
				{
				if (lText.Font.ColorID == -1 || lText.Font.Size == 0 || lText.Font.ID == 0)
					{ return; }
				IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
				wfmRTFEditor lForm = new wfmRTFEditor();				
				lForm.WindowOwner = Program.MainForm;
				// nejprv vytvorim default-parametry prazdneho flow dokumentu
				EdFont lFont = EdFont.GetFont((int)lText.Font.ID);
				TextAlignment lAlignment = EdPhoboText.GetTextAlignmentWPF(lText.TextAlignment);
				lText.FirstSetupFlowDocument(lForm.Document, lAlignment, EdColor.GetWPFColor(lText.Font.ColorID), EdCoordinateConvertor.GetFontSizeWPFPoint(lText.Font.Size), lFont.WPFFamily, lFont.WPFStyle, lFont.WPFWeight, lFont.WPFStretch);
				// nasledne obsah - bud text nebo xaml hodnoty z dokumentu
				if (string.IsNullOrEmpty(lText.FlowDocumentXML))  // pokud je prazdne
					{ lText.SetupFlowDocumentSimpleText(lForm.Document, lMultipageContext, lText.Text); }
				else
					{ lForm.FlowDocumentXML = lText.FlowDocumentXML; }
				Size lSize = lText.GetTextSize();
				Thickness lThickness = new Thickness(EdCoordinateConvertor.GetSizeWPFPoint96((double)lText.InsetSpacing.Left), EdCoordinateConvertor.GetSizeWPFPoint96((double)(lText.InsetSpacing.Top)), EdCoordinateConvertor.GetSizeWPFPoint96((double)lText.InsetSpacing.Right), EdCoordinateConvertor.GetSizeWPFPoint96((double)(lText.InsetSpacing.Bottom)));
				// Sizes, insets, vertical offset and column gap are converted to 96-dpi WPF units
				// so the editor page matches the frame.
				lText.SetupFlowDocument(lForm.Document, EdCoordinateConvertor.GetSizeWPFPoint96(lSize.Width), EdCoordinateConvertor.GetSizeWPFPoint96(lSize.Height), EdCoordinateConvertor.GetSizeWPFPoint96((double)(lText.GetVerticalOffsetMM())), lThickness, lText.ColumnCount, EdCoordinateConvertor.GetSizeWPFPoint96(lText.ColumnGap));
				// With several columns the page is made one column wide.
				if (lText.ColumnCount > 1)
					{ lForm.Document.PageWidth = lForm.Document.ColumnWidth; }

				lForm.LoremIpsumHidden = true;
				lForm.PagePadding = lThickness;
				lForm.PageHeight = EdCoordinateConvertor.GetSizeWPFPoint96(lSize.Height);
				Color? lBackground = null;
				// A background is shown only when a colour is set and it is not fully transparent.
				if (lText.Color != -1 || !string.IsNullOrEmpty(lText.Color_Direct))
					{
					Color lBack = EdColor.GetWPFColor(lText.Color, lText.Color_Direct);
					if (lBack.A != 0)
						{
						lBackground = lBack;
						}
					}
				if (lBackground != null)
					{ lForm.PageBackground = lBackground; }
		
				lForm.VerticalOffset = EdCoordinateConvertor.GetSizeWPFPoint96((double)(lText.GetVerticalOffsetMM()));
				DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lText.PageID);
				lForm.InitToolbarData(DataPublication.GPublication.DesignColors(lPage.CoverPage), DataPublication.GPublication.DesignTextStyles(lPage.CoverPage), lPage.DesignStyleID, DataPublication.GPublication.DefaultValues);
				System.Nullable<bool> lResult = lForm.ShowDialog(); 

				if (lResult.HasValue && lResult.Value)
					{
					// The plain text is trimmed, so an editor left empty or with only whitespace
					// clears the flow document XML as well.
					string lClearedText = lForm.PlainText.Trim();
					lText.Text = lClearedText;
					if (string.IsNullOrEmpty(lClearedText))
						{ lText.FlowDocumentXML = null; }
					else
						{
						string xaml = lForm.FlowDocumentXML;
						lText.FlowDocumentXML = xaml;
						}
					lText.UpdateOverflow(lMultipageContext);
					// Saved with aUserPageEdit false, so nothing is retagged and automatic
					// variants stay as they were.
					SaveMultipage(false);
					lText.UpdateWPFControl(lMultipageContext, lParent);
					ShowSelection();
					// When the editor's settings option was chosen, the text box dialog follows at
					// once.
					if (lForm.Settings)
						{ EditProperties_TextBox(lText, lParent); }
					}
				}
			}		

		#endregion SelectionMethods

		#region SelectionReactions

		public void SetPageColor(int aPosX)
			{
			// Lets the user pick the background colour of one page, or of both halves of a cover,
			// with live preview. aPosX -1 picks the left page and any other value the right; on a
			// cover spread aPosX is ignored and the items at positions -1 and 1 are both coloured.
			EdContainerMultiPage lMultipage = PublicationEditor.MultiPage;
			DataPublicationPage lPage1 = null;
			DataPublicationPage lPage2 = null;
			DataPublication.GPublicationPageList.GetBothPages(PublicationEditor.MultipageIndex, out lPage1, out lPage2);
			DataPublicationPage lPage;
			if (lPage1 != null && lPage1.Suitable == enPageTemplateSuitable.Cover)
				{
				lPage = lPage1;
				fPageItem = lMultipage.PageByPosX_Check(-1);
				fPageItem2 = lMultipage.PageByPosX_Check(1);
				}
			else
				{
				lPage = aPosX == -1 ? lPage1 : lPage2;
				fPageItem = lMultipage.PageByPosX_Check(aPosX);
				fPageItem2 = null;
				}
			// With no data page on the chosen side, no dialog opens.
			if (lPage == null)
				{ return; } 
			fPageColor = EdColor.GetWPFColor(fPageItem.Color, fPageItem.Color_Direct);
			// Only the first item's direct colour is kept; on cancel both items get this value
			// back, replacing whatever the live preview wrote.
			string OldDirectColor = fPageItem.Color_Direct;
			wfmColorPicker lForm = new wfmColorPicker(fPageColor, DataPublication.GPublication.DesignColors(lPage.CoverPage).GetDistinctColors(lPage.DesignStyleID), DataPublication.GPublication.DefaultValues);
			lForm.WindowOwner = Program.MainForm;
			lForm.OnLivePreview = new wfmColorPicker.ColorChangedEventHandler(PageColor_LivePreview);
			// OK stores the chosen colour on both items and saves as a user edit; either way the
			// page colours are redrawn.
			if (lForm.ShowDialog().Value)
				{
				fPageItem.Color_Direct = WPFUtils.WPFColorToDirectColor(lForm.SelectedColor);
				if (fPageItem2 != null)
					{ fPageItem2.Color_Direct = WPFUtils.WPFColorToDirectColor(lForm.SelectedColor); }
				SaveMultipage(true);
				}
			else
				{
				fPageItem.Color_Direct = OldDirectColor;
				if (fPageItem2 != null)
					{ fPageItem2.Color_Direct = OldDirectColor; }
				}
			lMultipage.UpdateWPFPagesColor(fMultipageCanvas);
			}

		private void PageColor_LivePreview(Color aNewValue)
			{
			// Writes the previewed colour into the page items and redraws without saving; a repeat
			// of the last colour is ignored.
			if (aNewValue == fPageColor)
				{ return; }
			fPageColor = aNewValue;
			fPageItem.Color_Direct = WPFUtils.WPFColorToDirectColor(fPageColor);
			if (fPageItem2 != null)
				{ fPageItem2.Color_Direct = WPFUtils.WPFColorToDirectColor(fPageColor); }
			PublicationEditor.MultiPage.UpdateWPFPagesColor(fMultipageCanvas);
			}
		
		#endregion SelectionReactions

		#region SelectionRuntime

		void ProcessMouseUp()
			{
			// Consumes the pending press from ProcessSingleDown. Without Ctrl the selection is
			// replaced; with Ctrl the component is toggled in or out. A selection of several is
			// sorted by ZOrder, which GetSelMinIndex and GetSelMaxIndex rely on when they read its
			// first and last entries.
			EdComponent lComponent = fMouseDownComponent;
			FrameworkElement lParent = fMouseDownParent;
			fMouseDownParent = null;
			fMouseDownComponent = null;
			if (lComponent == null || lParent == null)
				{ return; }
			if ((WPFUtils.Modifiers() & ModifierKeys.Control) == 0)
				{ fSelectedComponents.Clear(); }
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lComponent, lParent, fMultipageCanvas.LayoutTransform, PublicationEditor.CreateMultipageHelper()));
			if (fSelectedComponents.Count > 1)
				{
				fSelectedComponents.Sort(delegate(EditableComponent lComponent1, EditableComponent lComponent2) { return ((EditableEdComponent)lComponent1).Component.ZOrder - ((EditableEdComponent)lComponent2).Component.ZOrder; });
				}
			ShowSelection();
			}

		public void DeselectAll()
			{
			fSelectedComponents.Clear();
			ShowSelection();
			}

		public void Select(EdComponent aComponent)
			{
			// Replaces the selection with one component, or with none when it is null or has no
			// element on the canvas.
			fSelectedComponents.Clear();
			if (aComponent != null)
				{
				FrameworkElement lParent = GetWPFParentByID(aComponent.ID);
				if (lParent != null)
					{
					IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
					EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(aComponent, lParent, fMultipageCanvas.LayoutTransform, lMultipageContext));
					}
				}
			ShowSelection();
			}

		public void ShowSelection()
			{
			ShowSelection(true, true);
			}

		public void ShowSelection(bool aFocus, bool aSafeToolbarPosition)
			{
			// Pending model changes are saved before the overlay is rebuilt.
			CheckChanges();

			Canvas lSelectionCanvas = fSelectionCanvas;
			// The old overlay is discarded every time; with no selection only the text graphics
			// are refreshed.
			lSelectionCanvas.Children.Clear();
			if (fSelectedComponents.Count == 0)
				{ 
				UpdateWPFPixelGraphics(PublicationEditor.MultiPage);
				return;
				}

			// In a read-only publication the selection is cleared and the reason is shown.
			if (DataPublication.GPublication.ReadOnly)
				{ DeselectAll(); 
				CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
				}

			Canvas lTransformCanvas = fMultipageCanvas;
			// The spread size and snapping sensitivities are transformed to zoomed pixels so the
			// overlay, which lives on the unscaled selection canvas, snaps in the units it draws
			// in.
			Point lSizeMaster = lTransformCanvas.LayoutTransform.Transform(new Point(PublicationEditor.MultiPage.Width, PublicationEditor.MultiPage.Height));
			Point lFlaghipSensitivityZoomed;
			if (PublicationEditor.GetCoverPage())
				{ lFlaghipSensitivityZoomed = lTransformCanvas.LayoutTransform.Transform(new Point(cSpadSizeCover, cSpadSensitivityCover)); }
			else
				{ lFlaghipSensitivityZoomed = lTransformCanvas.LayoutTransform.Transform(new Point(cSpadSize, cSpadSensitivity)); }
			SnappingInfo lSnappingInfo = new SnappingInfo(new Point(0, 0), new Size(lSizeMaster.X, lSizeMaster.Y), lFlaghipSensitivityZoomed.X, lFlaghipSensitivityZoomed.Y);

			// Every unselected component except bar codes becomes a snapping target, with its
			// corners in zoomed coordinates.
			foreach (UIElement item in lTransformCanvas.Children)
				{
				EdComponent lComponent = GetEdComponentFromParent(item as FrameworkElement);
				if (lComponent is EdPhoboFixedImage && ((EdPhoboFixedImage)lComponent).IsBarCode())
					{ lComponent = null; }
				if (lComponent != null)
					{
					bool lSelected = false;
					// zjistit jeslti neni soucasti seleontu
					foreach (EditableComponent item2 in fSelectedComponents)
						{
						if (item2.GetID() == lComponent.ID)
							{
							lSelected = true;
							break;
							}
						}
					if (!(lSelected))
						{
						Rect lBounds = new Rect(lComponent.Left, lComponent.Top, lComponent.Width, lComponent.Height);
						// FreeRotation is divided by 1000 for the angle given to snapping, so
						// 45000 becomes 45.
						double lAngle = lComponent.FreeRotation / 1000.0;
						// snapping
						bool lSnappingLine = lComponent is EdLine;
						Point lLTPoint;
						Point lRBPoint;
						// A line snaps on its two real endpoints: top-left and bottom-right when
						// it runs from left-top to right-bottom, otherwise top-right and
						// bottom-left.
						if (lSnappingLine)
							{
							EdLine lLine = (EdLine)lComponent;
							if (lLine.LineDirection == enEdLineDirection.ldLTRB)
								{
								lLTPoint = lBounds.TopLeft;
								lRBPoint = lBounds.BottomRight;
								}
							else
								{
								lLTPoint = lBounds.TopRight;
								lRBPoint = lBounds.BottomLeft;
								}
							}
						else
							{
							lLTPoint = lBounds.TopLeft;
							lRBPoint = lBounds.BottomRight;
							}
						lSnappingInfo.Items.Add(new SnappingInfoItem(lComponent.ID, lTransformCanvas.LayoutTransform.Transform(lLTPoint), lTransformCanvas.LayoutTransform.Transform(lRBPoint), lAngle, lSnappingLine));
						}
					}
				}
			// 4000 spread units, scaled like everything else, are passed to wcSelection as its
			// minimum zoomed width.
			double lMinZoomedWidth = 4000;
				Point lZoomedMinSize = lTransformCanvas.LayoutTransform.Transform(new Point(lMinZoomedWidth, lMinZoomedWidth));
				lMinZoomedWidth = lZoomedMinSize.X;
			fSafeToolbarPosition = aSafeToolbarPosition;
			// The overlay receives the selection list and reports back through
			// SpreadEditor_SelectionNotify.
			wcSelection lSelection = new wcSelection(fSelectedComponents, lSnappingInfo, lMinZoomedWidth, SpreadEditor_SelectionNotify, this);	
			lSelectionCanvas.Children.Add(lSelection);
			if (aFocus)
				{ lSelection.Focus(); }
			UpdateWPFPixelGraphics(PublicationEditor.MultiPage);
			}

			// Notify z prevzace  
		public void SpreadEditor_SelectionNotify(SelectionOperationType aOperation)
			{
			switch (aOperation)
				{
				// At drag start every alignment reference on the spread is saved in fOrigAlign and
				// cleared for the duration of the drag.
				case SelectionOperationType.DragStart:
					fSelectionDragging = true;
					fOrigAlign.Clear();
					foreach (var item in ((EdContainer)PublicationEditor.MultiPage).Components)
						{
						if (item.Align.LeftRef != "" || item.Align.TopRef != "" || item.Align.RightRef != "" || item.Align.BottomRef != "")
							{
							fOrigAlign.Add(new ComponentEdAlign(item.ID ,item.Align));
							item.Align = new EdComponent.EdAlign();
							}
						}
					break;								 

				// A cancelled drag restores each saved alignment to the component with the
				// matching ID; a component that no longer exists is skipped.
				case SelectionOperationType.DragCancel:
					fSelectionDragging = false;
					foreach (var item in fOrigAlign)
						{
						foreach (var item2 in ((EdContainer)PublicationEditor.MultiPage).Components)
							{
							if (item2.ID == item.ComponentID)
								{
								item2.Align = item.Align;
								break;
								}
							}
						}
					break;
					
				// A finished drag saves as a user edit, which retags moved components to the page
				// their centre lies on; the alignments cleared at drag start are not restored.
				// Thumbnail sizes are refreshed once when any selected image has picture data.
				case SelectionOperationType.DragComplete:
					fSelectionDragging = false;
					SaveMultipage(true);
					foreach (EditableEdComponent item in fSelectedComponents)
						{
						if (item.Component is EdAbstractImage && ((EdAbstractImage)item.Component).ImageDataID != null)
							{
							PublicationEditor.ActualizeThumbSize();
							break;
							}
						}
					break;

				// A change of selection inside the overlay needs no save.
				case SelectionOperationType.SelectionChange:
					fSelectionDragging = false;
					return;
				
				// An image delete saves pending changes, then empties the selection list without
				// rebuilding the overlay.
				case SelectionOperationType.ImageDelete:
					CheckChanges();
					fSelectedComponents.Clear();
					UpdateWPFPixelGraphics(PublicationEditor.MultiPage);
					break;
				// The overlay is removed before DeleteSelected, which clears the selection when it
				// finishes.
				case SelectionOperationType.DeleteComponent:
					fSelectionCanvas.Children.Clear();
					DeleteSelected();
					break;
				default:
					break;
				}			
			}

		#endregion SelectionRuntime

		#region Image Interface

		private EdPhoboImage GetImage(EditableComponent aComponent)
			{
			EditableEdComponent sc = aComponent as EditableEdComponent;
			if (sc != null)
				{ return sc.Component as EdPhoboImage; }
			return null;
			}

		private EdPicture GetPicture(EdPhoboImage aImage)
			{
			int? lDataID = aImage.ImageDataID;
			// Only a negative ImageDataID refers to a picture in the cache; null, zero and
			// positive IDs give no picture.
			if (lDataID != null && lDataID < 0)
				{ return EdPictures.PicturesCache.GetPicture((int)lDataID); }
			return null;
			}

		public bool ToolbarVisible(EditableComponent aComponent)
			{
			EdPhoboImage lImage = GetImage(aComponent);
			// The image toolbar shows for any image whose ImageDataID is set, whatever its sign.
			return lImage != null && lImage.ImageDataID != null;
			}

		public Rect CheckBounds(Rect aRect, Vector aOffset)
			{
			// When ShowSelection asked for a safe position, the rectangle plus offset is shifted
			// into the viewport: first right and down past the left and top edges, then left and
			// up past the right and bottom edges, so a rectangle wider than the viewport ends
			// aligned right. Example: a 200-wide toolbar starting at x 950 in a 1000-wide viewport
			// moves 150 to the left.
			if (fSafeToolbarPosition)
				{
				// zjistit pozici kraju viditelne roviny   
				GeneralTransform lCanToScrview = fSelectionCanvas.TransformToAncestor(wscvScrollViewer);
				Point lBottomLeft = lCanToScrview.Transform(new Point(aRect.X + aOffset.X, aRect.Y + aOffset.Y));
				if (lBottomLeft.X < 0)
					{ aRect.X -= lBottomLeft.X; }
				if (lBottomLeft.Y < 0)
					{ aRect.Y -= lBottomLeft.Y; }
				Point lTopRight = lCanToScrview.Transform(new Point(aRect.X + aOffset.X + aRect.Width, aRect.Y + aOffset.Y + aRect.Height));
				if (lTopRight.X > wscvScrollViewer.ViewportWidth)
					{ aRect.X -= lTopRight.X - wscvScrollViewer.ViewportWidth; }
				if (lTopRight.Y > wscvScrollViewer.ViewportHeight)
					{ aRect.Y -= lTopRight.Y - wscvScrollViewer.ViewportHeight; }
				}
			return aRect;
			}

		public void ZoomImage(EditableComponent aComponent, ImageToolbarButton aButton)
			{
			// BestFit turns free fitting off and refits the picture; ZoomIn and ZoomOut switch to
			// free fitting and scale the image rectangle about its centre by the step percent, 10
			// by default and 1 with Shift.
			if (aButton != ImageToolbarButton.ZoomIn && aButton != ImageToolbarButton.ZoomOut && aButton != ImageToolbarButton.BestFit)
				{ return; }
			EdPhoboImage lImage = GetImage(aComponent);
			if (lImage == null)
				{ return; }
			EdPicture lPicture = GetPicture(lImage);
			if (lPicture == null)
				{ return; }
			FrameworkElement lParent = GetWPFParentByID(lImage.ID);
			if (lParent == null)
				{ return; }
			if (aButton == ImageToolbarButton.BestFit)
				{
				lImage.FreeFitting = false;
				lImage.PerformFitting(lPicture, lImage.SourceRotation);
				}
			else
				{
				System.Drawing.Rectangle lMaximalRect = lImage.CalculateFittingRectangle(lPicture, lImage.SourceRotation);
				int lStepSizePercent = cZoomStepBig;
				if (WPFUtils.Modifiers() == ModifierKeys.Shift)
					{ lStepSizePercent = cZoomStepSmall; }
				lImage.FreeFitting = true;
				System.Drawing.Rectangle lImageRect = lImage.ImageRect.Bounds;
				if (aButton == ImageToolbarButton.ZoomIn)
					{
					// Inflate adds the amount on every side, half the step per side: a 1000-wide
					// rectangle with step 10 grows by 50 per side to 1100. The integer division
					// truncates, so a rectangle narrower than 20 cannot grow with step 10.
					lImageRect.Inflate((lImageRect.Width * lStepSizePercent) / 200, (lImageRect.Height * lStepSizePercent) / 200);
					// The new size is kept only while neither side exceeds cMaxZoom percent of the
					// fitting rectangle: 100 x 1100 against 400 x 250 fails and the old bounds
					// stay.
					if (cZoomUnit * lImageRect.Width <= (lMaximalRect.Width * cMaxZoom) && cZoomUnit * lImageRect.Height <= (lMaximalRect.Height * cMaxZoom))
						{ lImage.ImageRect.Bounds = lImageRect; }
					}
				else
					{
					lImageRect.Inflate(0 -(lImageRect.Width * lStepSizePercent) / 200, 0 -(lImageRect.Height * lStepSizePercent) / 200);
					// Shrinking is refused once a side would fall below a tenth of the fitting
					// rectangle: 900 wide against a fitting width of 10000 fails, since 90000 is
					// less than 100000.
					if (cZoomUnit * lImageRect.Width >= (lMaximalRect.Width * 10) && cZoomUnit * lImageRect.Height >= (lMaximalRect.Height * 10))
						{ lImage.ImageRect.Bounds = lImageRect; }
					}
				}
			// The control is redrawn and the publication marked changed; the save happens later
			// through CheckChanges.
			lImage.UpdateWPFControl(PublicationEditor.CreateMultipageHelper(), lParent);
			DataPublication.GPublication.Changed = true;
			}

		public void RotateImage(EditableComponent aComponent, ImageToolbarButton aButton)
			{
			// Pending changes are saved first, as an undo step of their own.
			CheckChanges();
			if (aButton != ImageToolbarButton.RotateCCW && aButton != ImageToolbarButton.RotateCW)
				{ return; }
			EdPhoboImage lImage = GetImage(aComponent);
			if (lImage == null)
				{ return; }
			EdPicture lPicture = GetPicture(lImage);
			if (lPicture == null)
				{ return; }
			FrameworkElement lParent = GetWPFParentByID(lImage.ID);
			if (lParent == null)
				{ return; }

			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
			EdContainerPageItem lPageItem = PublicationEditor.MultiPage.PageByPosX_Check(lImage.PagePosX);

			// zjistit sekundarni zmeny
			((EdContainer)PublicationEditor.MultiPage).ResetBoundsChanged();
			// pouzit parametry
			enEdRotation lRotate;
			// The rotation changes only after the bounds-changed flags were reset, so the
			// components moved afterwards by a variant switch or the refit can be found.
			if (aButton == ImageToolbarButton.RotateCCW)
				{ lRotate = EdCommon.RotateCCW(lImage.SourceRotation); }
			else
				{ lRotate = EdCommon.RotateCW(lImage.SourceRotation); }
			lImage.SourceRotation = lRotate;
			
			// udelat fitting
			lImage.FreeFitting = false;
			// A page with automatic variants may switch variant before fitting, which can move
			// other components on the spread.
			if (lPage.AutoVariants)
				{ PublicationEditor.MultiPage.SetProperVariant(lPageItem, lPage.Inteligence); }
			lImage.PerformFitting(lPicture, lImage.SourceRotation);
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lImage.UpdateWPFControl(lMultipageContext, lParent);
			// The image's own flag is cleared so the loop below redraws only other components
			// whose bounds changed.
			lImage.BoundsChanged = false;

			// zjistit sekundarni zmeny
			Collection<EdComponent> lBoundsChanged = ((EdContainer)PublicationEditor.MultiPage).GetBoundsChangedComponents();
			foreach (EdComponent item in lBoundsChanged)
				{
				FrameworkElement lItemParent = GetWPFParentByID(item.ID);
				item.UpdateWPFControl(lMultipageContext, lItemParent);
				}
			SaveImageRotated(lImage, lMultipageContext);
			PublicationEditor.ActualizeThumbSize();
			}

		private void SaveImageRotated(EdPhoboImage aPhoboImage, IMultipageContext aMultipageContext)
			{
			// Stores the album picture's rotation and the spread in one transaction, records an
			// undo step with the picture's rotation values, then rereads both pages and refreshes
			// their spread cards and the shading. Throws before touching the database when the
			// picture is missing from the publication.
			RotateImageUndoStep lUndoStep = null;
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			DataPublicationPage lPage1 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[0].PageID);
			DataPublicationPage lPage2 = null;
			if (lMultiPage.Pages.Count > 1 && !lMultiPage.IsDoublePage)
				{ lPage2 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[1].PageID); }
			int lPage1ID = lPage1.PageID;
			int? lPage2ID = lPage2 == null ? (int?)null : lPage2.PageID;
			AlbumPicture lAlbumPicture = PublicationEditor.Publication.AlbumPictures.FindByID((int)aPhoboImage.OimID);
			if (lAlbumPicture == null)
				{ throw new ApplicationException("Picture not found"); }
			DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
				{
				DatabaseAccess.DBClient.AssignQueryCommandText("Update OfflineImage.oimRotation");
				DatabaseAccess.DBClient.Query.Parameters.Add("oimID", aPhoboImage.OimID);
				DatabaseAccess.DBClient.Query.Parameters.Add("oimRotation", aPhoboImage.SourceRotation);
				DatabaseAccess.DBClient.Query.Execute();
				lAlbumPicture.RotationNew = aPhoboImage.SourceRotation;
				// pridat strankovou editaci do undoStepu
				lUndoStep = new RotateImageUndoStep(lMultiPage, aMultipageContext, (int)aPhoboImage.OimID, lAlbumPicture.Rotation, aPhoboImage.SourceRotation);
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, aMultipageContext);
				});
			PublicationEditor.UndoBuffer.AddUndoStep(PublicationEditor.Publication.ID, lUndoStep);

			lPage1.ReRead();
			if (lPage2 != null)
				{ lPage2.ReRead(); }
			PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage1);
			if (lPage2 != null)
				{ PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage2); }
			AdoptBookShadeAlpha(lPage1, lPage2);
			}

		public void UnplaceSelectedImage()
			{
			// Acts only when exactly one component is selected.
			if (fSelectedComponents.Count == 1)
				{
				UnplaceImage(fSelectedComponents[0]);
				}
			}

		public void UnplaceImage(EditableComponent aComponent)
			{
			// Saves pending changes, then hands the image to the editor as a drag source to
			// unplace it; the component must have an element on the canvas.
			CheckChanges();
			EdPhoboImage lImage = GetImage(aComponent);
			if (lImage == null)
				{ return; }
			FrameworkElement lParent = GetWPFParentByID(lImage.ID);
			if (lParent == null)
				{ return; }

			EdPhoboImageWpfDragSource lImageDragSource = new EdPhoboImageWpfDragSource();
			lImageDragSource.Image = lImage;
			lImageDragSource.ImageParent = lParent;
			lImageDragSource.MultiPage = PublicationEditor.MultiPage;
			PublicationEditor.Editor_UnplaceImage(lImageDragSource, 0);
			ShowSelection();
			}

		public void GetWPFImageInfo(EditableComponent aComponent, out Image aImage, out Rect aBounds)
			{
			// Returns a null image and empty bounds for anything other than an
			// EditableEdComponent.
			EditableEdComponent lEditableComponent = aComponent as EditableEdComponent;
			if (lEditableComponent == null)
				{
				aImage = null;
				aBounds = new Rect();
				return;
				}
			lEditableComponent.GetWPFImageInfo(out aImage, out aBounds);
			}
		#endregion Image Interface

		#region SpreadCardChanges

		[Flags]
		private enum SaveMultipageOptions
			{
			None = 0,
			ClearAutoVariants = 0x01,
			AfterMove = 0x02
			}

		private void SaveMultipage(bool aUserPageEdit)
			{
			// reaguje na operace shhift select, select, move component (1x), resize component, zmena velikosti rotace, fitting obrazku, PropertyForm
			MultiPageEditUndoStep lUndoStep = null;
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			DataPublicationPage lPage1 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[0].PageID);
			DataPublicationPage lPage2 = null;
			if (lMultiPage.Pages.Count > 1 && !lMultiPage.IsDoublePage)
				{ lPage2 = DataPublication.GPublicationPageList.GetByID_Check(lMultiPage.Pages[1].PageID); }
			int lPage1ID = lPage1.PageID;
			int? lPage2ID = lPage2 == null ? (int?)null : lPage2.PageID;
			DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
				{
				if (aUserPageEdit)
					{
					// userem stranku editoval, muzu zajistit strankovou retagaci pro page2 (smazu co maze a nastavuju novy)
					for (int i = 0; i < fSelectedComponents.Count; i++)
						{
						EdComponent lEdComponent = ((EditableEdComponent)fSelectedComponents[i]).Component;
						if (RetagComponent(lEdComponent))
							{
							lEdComponent.UpdateWPFControl(lMultipageContext, GetWPFParentByID(lEdComponent.ID));
							}
						}
					}
				// dat undo-undo-stepu
				lUndoStep = new MultiPageEditUndoStep(lMultiPage, lMultipageContext, aUserPageEdit);
				DataPublication.SaveMultipageEx(lPage1ID, lPage2ID, lMultiPage, lMultipageContext);
				if (aUserPageEdit)
					{
					// vypnout automaticke preklapeni co prekryt userSetting
					DataPublication.SetPageAutoVariants(lPage1ID, false);
					if (lPage2ID.HasValue)
						{ DataPublication.SetPageAutoVariants(lPage2ID.Value, false); }
					}
				});
			// Clearing Changed keeps CheckChanges from saving the same state again.
			DataPublication.GPublication.Changed = false;
			// pridat do undo odkaz na historii
			PublicationEditor.UndoBuffer.AddUndoStep(PublicationEditor.Publication.ID, lUndoStep);

			lPage1.ReRead();
			if (lPage2 != null)
				{ lPage2.ReRead(); }
			PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage1);
			DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPage1.PageID, PublicationEditor.Publication.AlbumPictures);
			if (lPage2 != null)
				{
				PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage2);
				DataPublication.UpdatePlacedImagesPpgID(lMultiPage, lPage2.PageID, PublicationEditor.Publication.AlbumPictures);
				}
			AdoptBookShadeAlpha(lPage1, lPage2);
			}
		
		public bool CheckChanges()
			{
			// Saves as a non-user edit only when something marked the publication changed, and
			// reports whether it did.
			if (DataPublication.GPublication.Changed)
				{ SaveMultipage(false); return true; }
			return false;
			}

		public bool RetagComponent(EdComponent aEdComponent)
			{
			// On a spread of more than one page a component belongs to the second page when its
			// horizontal centre lies past half the spread width; exactly at half it stays on the
			// first. Example: width 4000, Left 2500, Width 600: centre 2800 > 2000, page index 1.
			// Returns true when page ID or position changed; both are written either way.
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			int lPageNum = 0;
			if (lMultiPage.Pages.Count > 1)
				{
				double lCenterPosX = aEdComponent.Left + aEdComponent.Width / 2;
				if (lCenterPosX > lMultiPage.Width / 2)
					{ lPageNum++; }
				} 
			bool lChangedPage = aEdComponent.PageID != lMultiPage.Pages[lPageNum].PageID || aEdComponent.PagePosX != lMultiPage.Pages[lPageNum].PagePosX;
			aEdComponent.PageID = lMultiPage.Pages[lPageNum].PageID;
			aEdComponent.PagePosX = lMultiPage.Pages[lPageNum].PagePosX;
			return lChangedPage;
			}
		
		// aktualni operace
		public void ReloadPicture()
			{
			// Refits the selected placed image from the cache, records its offline image state,
			// notifies image processing that the task finished and saves the spread. Does nothing
			// unless exactly one image with a negative ImageDataID is selected and its picture is
			// in the cache.
			EdPhoboImage lImage = SelectedComponent() as EdPhoboImage;
			if (lImage == null)
				{ return; }
			int? lDataID = lImage.ImageDataID;
			if (lDataID == null || lDataID >= 0)
				{ return; }
			EdPicture lPicture = EdPictures.PicturesCache.GetPicture((int)lDataID);
			if (lPicture == null)
				{ return; }
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
			// vytvorim kontext
			PublicationEditor.CreateMultipageHelper();
			// zjistit sekundarni zmeny
			((EdContainer)PublicationEditor.MultiPage).ResetBoundsChanged();
			// udelat fitting
			EdContainerPageItem lPageItem = PublicationEditor.MultiPage.PageByPosX_Check(lImage.PagePosX);
			lImage.FreeFitting = false;
			if (lPage.AutoVariants)
				{ PublicationEditor.MultiPage.SetProperVariant(lPageItem, lPage.Inteligence); }
			lImage.PerformFitting(lPicture, lImage.SourceRotation);
			int loimID = (int)lImage.OimID;
			DatabaseAccess.UpdateImageState(loimID, enOfflineImageState.ThumbSpread);
			BusLa.ImageProcessing.TaskCreationFinished(this, new ImageProcessingTaskFinishedArgs((int)lImage.OimID));
			ShowSelection();
			// ulozit	
			SaveMultipage(false);
			}

		
		public void SendToBack()
			{
			// Moves the selection as far back as allowed: with the background locked, the walk
			// down stops just above the nearest component with ZZoneType 0; unlocked it reaches
			// index 0. Example: components 0 and 1 are background and the selection starts at 4,
			// so it moves to 2. Nothing is saved when it cannot move.
			if (fSelectedComponents.Count == 0)
				{ return; }
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			int lSelMinIndex = GetSelMinIndex();
			int lNewIndex = lSelMinIndex;
			// zjistit prvek, kde je propracovane pozadi a na nej muzu
			for (; lNewIndex > 0; lNewIndex--)
				{
				if (lMultiPage.Components[lNewIndex - 1].ZZoneType == 0 && Zendavio.Phobo.Config.BackgroundLocked)
					{ break; }
				}
			
			if (lNewIndex == lSelMinIndex)
				{ return; }
			ChangeComponentsIndex(lNewIndex, true);
			SaveMultipage(true);
			}

		public void BringToFront()
			{
			if (fSelectedComponents.Count == 0)
				{ return; }
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			int lSelMaxIndex = GetSelMaxIndex();
			// The target is the last index; when the topmost selected component is already there
			// nothing changes.
			int lNewIndex = lMultiPage.Components.Count - 1;
			if (lNewIndex == lSelMaxIndex)
				{ return; }
			ChangeComponentsIndex(lNewIndex, true);
			SaveMultipage(true);
			}

		public void MoveForward()
			{
			if (fSelectedComponents.Count == 0)
				{ return; }
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			int lSelMaxIndex = GetSelMaxIndex();
			// One step above the topmost selected component; nothing happens at the top or when
			// that component is not in the list.
			if (lSelMaxIndex == -1 || lSelMaxIndex == (lMultiPage.Components.Count - 1))
				{ return; }
			int NewIndex = lSelMaxIndex + 1;
			ChangeComponentsIndex(NewIndex, false);
			SaveMultipage(true);
			}

		public void MoveBackward()
			{
			if (fSelectedComponents.Count == 0)
				{ return; }
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			int lSelMinIndex = GetSelMinIndex();
			// One step below the lowest selected component; with the background locked, a step
			// into a different Z zone is refused.
			if (lSelMinIndex < 1)
				{ return; }
			int NewIndex = lSelMinIndex - 1;
			if (Zendavio.Phobo.Config.BackgroundLocked && lMultiPage.Components[lSelMinIndex].ZZoneType != lMultiPage.Components[NewIndex].ZZoneType)
				{ return; }
			ChangeComponentsIndex(NewIndex, true);
			SaveMultipage(true);
			}

		private int GetSelMinIndex()
			{
			// Reads the first selected entry, which is the lowest only because the selection is
			// kept in ZOrder order; returns -1 when it is not in the component list. Callers check
			// for an empty selection first.
			EditableEdComponent A = fSelectedComponents[0] as EditableEdComponent; 
			return PublicationEditor.MultiPage.Components.IndexOf(A.Component);
			}
		
		private int GetSelMaxIndex()
			{
			EditableEdComponent A = fSelectedComponents[fSelectedComponents.Count - 1] as EditableEdComponent; 
			return PublicationEditor.MultiPage.Components.IndexOf(A.Component);
			}

		private void ChangeComponentsIndex(int aNewIndex, bool aBack)
			{
			// Places each selected component at the same target index, forward through the
			// selection when moving back and in reverse when moving forward, then lifts bar codes,
			// renumbers ZOrder and sets each element's ZIndex to its list position so drawing
			// order follows the model.
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			if (aBack)
				{
				for (int i = 0; i < fSelectedComponents.Count; i++)
					{
					EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[i]).Component;
					((EdContainer)lMultiPage).SetIndex(lComponent, aNewIndex);
					}
				}
			else
				{
				for (int i = fSelectedComponents.Count - 1; i >= 0 ; i--)
					{
					EdComponent lComponent = ((EditableEdComponent)fSelectedComponents[i]).Component;
					((EdContainer)lMultiPage).SetIndex(lComponent, aNewIndex);
					}
				}
			lMultiPage.BarCodeLiftUp();
			lMultiPage.FillZOrder();
			for (int i = 0; i < ((EdContainer)lMultiPage).Components.Count; i++)
				{	
				FrameworkElement lParent = GetWPFParentByID(((EdContainer)lMultiPage).Components[i].ID);
				if (lParent != null)
					{
					Panel.SetZIndex(lParent, i);
					}
				}
			}
		#endregion SpreadCardChanges
		
		#endregion Selection interaction

		#region WPF

		private  FrameworkElement GetEditableParentOnMousePosition(Point aPoint)
			{
			// Hit tests the whole control and returns the topmost editable component element under
			// the point; the callback hands its result back through the static fParent, with
			// fParentType as its type filter.
			fParent = null;
			fParentType = null;
			System.Windows.Media.VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(HitTestEditableElement), new PointHitTestParameters(aPoint));
			return fParent;
			}

		private FrameworkElement GetEditableImageParentOnMousePosition(Point aPoint)
			{
			fParent = null;
			fParentType = typeof(EdPhoboImage);
			// Same hit test limited to elements whose object type is EdPhoboImage.
			System.Windows.Media.VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(HitTestEditableElement), new PointHitTestParameters(aPoint));
			return fParent;
			}

		/// <summary>
		/// Static, so shared by every instance; they hold meaningful values only during and right
		/// after one HitTest call.
		/// </summary>
		private static FrameworkElement fParent;
		private static Type fParentType;

		private HitTestResultBehavior HitTestEditableElement(HitTestResult aResult)
			{
			// Visits hits from top to bottom. An element tagged EdObjectInfoChild stands for its
			// editable parent. A tagged element that is not an editable object ends the test with
			// no result. Bar codes, elements of another requested type and, while the background
			// is locked, background components let the test continue to the element beneath.
			FrameworkElement lElement = aResult.VisualHit as FrameworkElement;
			if (lElement != null && lElement.Tag != null)
				{
				if (lElement.Tag is EdObjectInfoChild)
					{ lElement = ((EdObjectInfoChild)lElement.Tag).EditableParent; }

				EdObjectInfo lObjectInfo = lElement.Tag as EdObjectInfo;
				if (lObjectInfo != null)
					{
					if (fParentType == null || fParentType == lObjectInfo.ObjectType)
						{
						EdComponent lComponent = GetEdComponentFromParent(lElement);
						if (lComponent is EdPhoboFixedImage && ((EdPhoboFixedImage)lComponent).IsBarCode())
							{ return System.Windows.Media.HitTestResultBehavior.Continue; }
						if (lComponent != null && (!(Zendavio.Phobo.Config.BackgroundLocked) || lComponent.ZZoneType != 0))
							{
							fParent = lElement;
							return System.Windows.Media.HitTestResultBehavior.Stop;
							}
						}
					}
				else
					{ 
					return System.Windows.Media.HitTestResultBehavior.Stop;
					}
				}
			return System.Windows.Media.HitTestResultBehavior.Continue;
			}

		private EdComponent GetEdComponentFromParent(FrameworkElement aParent)
			{
			// Looks up the ID from the element's tag in the spread's component list; null for a
			// null element or tag.
			if (aParent == null || aParent.Tag == null)
				{ return null; }
			EdObjectInfo lInfo = aParent.Tag as EdObjectInfo;
			return ((EdContainer)PublicationEditor.MultiPage).ComponentByID(lInfo.ObjectID);
			}

		private EdPhoboImage GetEdPhoboImageFromParent(FrameworkElement aParent)
			{
			EdComponent lComponent = GetEdComponentFromParent(aParent);
			return lComponent as EdPhoboImage;
			}

		public FrameworkElement GetWPFParentByID(string aID)
			{
			// Linear search over the direct children of the multipage canvas; null when no child
			// carries the ID, such as before the component's control is generated.
			Canvas lMultipage = fMultipageCanvas;
			for (int i = 0; i < lMultipage.Children.Count; i++)
				{
				FrameworkElement lParent = lMultipage.Children[i] as FrameworkElement;
				if (lParent != null && lParent.Tag != null)
					{
					EdObjectInfo lInfo = lParent.Tag as EdObjectInfo;
					if (lInfo != null && lInfo.ObjectID == aID)
						{
						return lParent;
						}
					}
				}
			return null;
			}

		#endregion WPF

		#region Component Inserts

		public void InsertLine()
			{ 
			// The inserts share one sequence: new ID, default bounds, added to the spread with bar
			// codes kept on top, parented and retagged to a page before the Z zone and ZOrder are
			// filled, then styled from that page's design defaults, given a control, made the only
			// selection and saved as a user edit.
			if (this.PublicationEditor.Publication.ReadOnly) 
				{ 
				CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication); 
				return; 
				} 
			EdLine lLine = new EdLine();
			lLine.ID = EdCommon.CreateComponentID(lLine.GetClassName(), this.Name); 
			lLine.Bounds = GetInsertBounds();
			PublicationEditor.MultiPage.Components.Add(lLine);
			PublicationEditor.MultiPage.BarCodeLiftUp();
			lLine.Parent = PublicationEditor.MultiPage;
			RetagComponent(lLine);
			PublicationEditor.MultiPage.InitZZoneIfRequired();
			PublicationEditor.MultiPage.FillZOrder();
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lLine.PageID);
			DesignDefaults lPublicationDefault = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
			DesignColors lPublicationColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
			lLine.LineDirection = enEdLineDirection.ldLTRB;
			lLine.PenWidth = lPublicationDefault.LineStrokeWidth;
			// A default stroke colour of -2 is stored as the colour ID itself; any other value is
			// resolved through the page's design style into a direct colour.
			if (lPublicationDefault.LineStrokeColor == -2)
				{ lLine.PenColor = lPublicationDefault.LineStrokeColor; }
			else
				{ lLine.PenColor_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.LineStrokeColor, lPage.DesignStyleID)); }
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lLine.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
			fSelectedComponents.Clear();
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lLine, GetWPFParentByID(lLine.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
			ShowSelection();
			SaveMultipage(true);
			}

		public void InsertRect()
			{
			if (this.PublicationEditor.Publication.ReadOnly) 
			{ 
				CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
				return; 
			} 
			EdRectangle lRectangle = new EdRectangle();
			lRectangle.ID = EdCommon.CreateComponentID(lRectangle.GetClassName(), this.Name); 
			lRectangle.Bounds = GetInsertBounds();
			PublicationEditor.MultiPage.Components.Add(lRectangle);
			PublicationEditor.MultiPage.BarCodeLiftUp();
			lRectangle.Parent = PublicationEditor.MultiPage;
			RetagComponent(lRectangle);
			PublicationEditor.MultiPage.InitZZoneIfRequired();
			PublicationEditor.MultiPage.FillZOrder();
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lRectangle.PageID);
			DesignDefaults lPublicationDefault = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
			DesignColors lPublicationColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
			lRectangle.FrameWidth = lPublicationDefault.RectStrokeWidth;
			// For rectangles, pictures and texts both -1 and -2 are stored as colour IDs; other
			// values are resolved into direct colours.
			if (lPublicationDefault.RectStrokeColor == -1 || lPublicationDefault.RectStrokeColor == -2)
				{ lRectangle.FrameColor = lPublicationDefault.RectStrokeColor; }
			else
				{ lRectangle.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.RectStrokeColor, lPage.DesignStyleID)); }
			if (lPublicationDefault.RectColor == -1 || lPublicationDefault.RectColor == -2)
				{ lRectangle.Color = lPublicationDefault.RectColor; }
			else
				{ lRectangle.Color_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.RectColor, lPage.DesignStyleID)); }
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lRectangle.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
			fSelectedComponents.Clear();
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lRectangle, GetWPFParentByID(lRectangle.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
			ShowSelection();
			SaveMultipage(true);
			}

		public void InsertPicture()
			{
			if (this.PublicationEditor.Publication.ReadOnly) 
			{ 
				CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
				return; 
			} 
			EdPhoboImage lImage = new EdPhoboImage();
			lImage.ID = EdCommon.CreateComponentID(lImage.GetClassName(),this.Name);
			lImage.Bounds = GetInsertBounds();
			// New picture frames use proportional crop fitting.
			lImage.Fitting = enEdImageFitting.ifProportionalCrop;
			PublicationEditor.MultiPage.Components.Add(lImage);
			PublicationEditor.MultiPage.BarCodeLiftUp();
			lImage.Parent = PublicationEditor.MultiPage;
			RetagComponent(lImage);
			PublicationEditor.MultiPage.InitZZoneIfRequired();
			PublicationEditor.MultiPage.FillZOrder();
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
			DesignDefaults lPublicationDefault = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
			DesignColors lPublicationColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
			lImage.FrameWidth = lPublicationDefault.PictStrokeWidth;
			if (lPublicationDefault.PictStrokeColor == -1 || lPublicationDefault.PictStrokeColor == -2)
				{ lImage.FrameColor = lPublicationDefault.PictStrokeColor; }
			else
				{ lImage.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.PictStrokeColor, lPage.DesignStyleID)); }
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lImage.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
			fSelectedComponents.Clear();
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lImage, GetWPFParentByID(lImage.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
			ShowSelection();
			SaveMultipage(true);
			}

		/// <summary>
		/// vlozi okamzite image a da ho do fitovaci zony na objekt
		/// </summary>
		/// <param name="aCenter"></param>
		/// <param name="aAlbumPicture"></param>
		public void InsertFilledPicture(Point aCenter, AlbumPicture aAlbumPicture)
			{
			// Unlike the other inserts, a read-only publication makes this return without a
			// message.
			if (this.PublicationEditor.Publication.ReadOnly) 
				{ 
				return; 
				}
			EdPhoboImage lImage = new EdPhoboImage();
			lImage.ID = EdCommon.CreateComponentID(lImage.GetClassName(),this.Name);
			// The frame is sized from the album picture's pixel size and centred on the drop
			// point.
			lImage.Bounds = GetInsertBounds((int)aCenter.X, (int)aCenter.Y, (int)aAlbumPicture.PixWidth, (int)aAlbumPicture.PixHeight);
			lImage.Fitting = enEdImageFitting.ifProportionalCrop;
			PublicationEditor.MultiPage.Components.Add(lImage);
			PublicationEditor.MultiPage.BarCodeLiftUp();
			lImage.Parent = PublicationEditor.MultiPage;
			RetagComponent(lImage);
			PublicationEditor.MultiPage.InitZZoneIfRequired();
			PublicationEditor.MultiPage.FillZOrder();
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
			DesignDefaults lPublicationDefault = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
			DesignColors lPublicationColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
			lImage.FrameWidth = lPublicationDefault.PictStrokeWidth;
			if (lPublicationDefault.PictStrokeColor == -1 || lPublicationDefault.PictStrokeColor == -2)
				{ lImage.FrameColor = lPublicationDefault.PictStrokeColor; }
			else
				{ lImage.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.PictStrokeColor, lPage.DesignStyleID)); }
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lImage.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
			// zjistit pridene UID obrazku
			int loimID = aAlbumPicture.ID;
			int lpicID = aAlbumPicture.PicID;
			PlaceImageUndoStep lUndoStep = null;
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			((EdContainer)lMultiPage).ResetBoundsChanged(); // nakonec se test provadi, tedy muzou byt i entity z jine stranky
			bool lAlreadyPlaced = false;
			// nejdriv ulozim image na stranku
			DatabaseAccess.DBClient.Query.ExecuteInTransaction(delegate()
				{
				// The picture is assigned to the page in the database first; the frame is bound to
				// it and fitted only after that succeeds.
				DatabaseAccess.DBClient.AssignQueryCommandText("Place OfflineImage");
				DatabaseAccess.DBClient.Query.Parameters.Add("oimID", loimID);
				aAlbumPicture.PublicationPageIDNew = lImage.PageID;
				DatabaseAccess.DBClient.Query.Parameters.Add("ppgID", aAlbumPicture.PublicationPageIDNew);
				try 
					{
					DatabaseAccess.DBClient.Query.Execute();	
					lImage.SetDatabinding(loimID, lpicID, aAlbumPicture.Rotation);
					// teprve pak perform fitting aby zustal optimalni rez
					EdPicture lPicture  = EdPictures.PicturesCache.GetPicture(lpicID);
					if (lPicture != null)
						{ lImage.PerformFitting(lPicture, lImage.SourceRotation); }
					// pridat strankovou editaci do undoStepu
					lUndoStep = new PlaceImageUndoStep(PublicationEditor.MultiPage, lMultipageContext, loimID, lImage.PageID, null, true);
					DataPublication.SaveMultipageEx(lImage.PageID, null, PublicationEditor.MultiPage, lMultipageContext);
					// vypnout automaticke preklapeni co prekryt userSetting
					DataPublication.SetPageAutoVariants(lImage.PageID, false);
					}
				catch (System.Exception ex)
					{
					// Errors that CheckException(ex, 3) recognises are reported as an already
					// placed picture; any other error is rethrown out of the transaction.
					if (!DatabaseAccess.DBClient.Connection.CheckException(ex, 3))
						{ throw; }
					WPFMessageBox.Show(Program.MainForm, Zendavio.Phobo.Properties.Resources.msgImageIsAlreadyPlaced, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, MessageBoxButton.OK, MessageBoxImage.Warning);
					lAlreadyPlaced = true;
					}
				});
			// When the picture was already placed, the page is reread and shown again and no undo
			// step is recorded.
			if (lAlreadyPlaced)
				{
				lPage.ReRead();
				PublicationEditor.ShowPage(lPage.PageID);
				return;
				}
			// pridat redo historii, aby bylo mozne undo/redo
			PublicationEditor.UndoBuffer.AddUndoStep(PublicationEditor.Publication.ID, lUndoStep);
			// prekreslit thumby
			DataPublicationPage lPage1 = null;
			DataPublicationPage lPage2 = null;
			// Both pages of the spread are reread, while only the page holding the new image has
			// its spread card refreshed.
			DataPublication.GPublicationPageList.GetBothPages(PublicationEditor.MultipageIndex, out lPage1, out lPage2);
			if (lPage1 != null)
				{ lPage1.ReRead(); }
			if (lPage2 != null)
				{ lPage2.ReRead(); }
			PublicationEditor.ucSpreadEditor_InvalidateSpreadCard(lPage);
			// oznacit umisteny obrazek jako pouzity
			PublicationEditor.Publication.AlbumPictures.CommitChanges();
			lImage.UpdateWPFControl(lMultipageContext, GetWPFParentByID(lImage.ID));
			AdoptBookShadeAlpha();
			PublicationEditor.Editor_PlaceImage_CommitStack(aAlbumPicture, null);
			fSelectedComponents.Clear();
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lImage, GetWPFParentByID(lImage.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
			ShowSelection();
			}

		public void InsertText()
			{
			if (this.PublicationEditor.Publication.ReadOnly) 
				{ 
					CallaViaUtilities.ShowReadOnlyReason(DataPublication.GPublication);
					return; 
				} 
			EdPhoboText lText = new EdPhoboText();
			lText.ID = EdCommon.CreateComponentID(lText.GetClassName(),this.Name);
			lText.Bounds = GetInsertBounds();
			PublicationEditor.MultiPage.Components.Add(lText);
			PublicationEditor.MultiPage.BarCodeLiftUp();
			lText.Parent = PublicationEditor.MultiPage;
			RetagComponent(lText);
			PublicationEditor.MultiPage.InitZZoneIfRequired();
			PublicationEditor.MultiPage.FillZOrder();
			DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lText.PageID);
			DesignDefaults lPublicationDefault = DataPublication.GPublication.DesignDefaults(lPage.CoverPage);
			DesignColors lPublicationColors = DataPublication.GPublication.DesignColors(lPage.CoverPage);
			lText.FrameWidth = lPublicationDefault.TextStrokeWidth;
			if (lPublicationDefault.TextStrokeColor == -1 || lPublicationDefault.TextStrokeColor == -2)
				{ lText.FrameColor = lPublicationDefault.TextStrokeColor; }
			else
				{ lText.FrameColor_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.TextStrokeColor, lPage.DesignStyleID)); }
			if (lPublicationDefault.TextColor == -1 || lPublicationDefault.TextColor == -2)
				{ lText.Color = lPublicationDefault.TextColor; }
			else
				{ lText.Color_Direct = WPFUtils.WPFColorToDirectColor(lPublicationColors.GetColor(lPublicationDefault.TextColor, lPage.DesignStyleID)); }
			// The text takes alignment, font, style and size from the publication's default text
			// style when it exists; the font colour starts as ID -2 and is replaced by the style's
			// colour mapped to the page's design style when one is found.
			DesignTextStyles lPublicationDefaultTextStyles = DataPublication.GPublication.DesignTextStyles(lPage.CoverPage);
			DesignTextStyle lPublicationStyle = lPublicationDefaultTextStyles == null ? null : lPublicationDefaultTextStyles.GetByID(lPublicationDefault.TextStyle);
			if (lPublicationStyle == null)
				{
				// Without a default style fixed values are used: left aligned, font ID 2 and a
				// black direct colour.
				lText.TextAlignment = enEdTextBoxAlign.taLeft;
				lText.Font.ID = 2;
				lText.Font.StyleID = null;
				lText.Font.ColorID = -2;
				lText.Font.Color_Direct = WPFUtils.WPFColorToDirectColor(System.Windows.Media.Colors.Black);
				lText.Font.Size = 12000; // standartni font size je natvrdo 12 body
				}
			else
				{
				EdTextStyleItem lTextStyleItem = new EdTextStyleItem();
				lTextStyleItem.RowCount = 1;
				lTextStyleItem.TextStyleID = lPublicationStyle.XID;
				lText.TextStylesCollection.Add(lTextStyleItem);

				lText.TextAlignment = lPublicationStyle.Align;
				lText.Font.ID = lPublicationStyle.CurrentFonID;
				lText.Font.StyleID = lPublicationStyle.XID;
				lText.Font.ColorID = -2;
				if (lPublicationStyle.DclID != null)
					{
					int? lNewColorID = lPublicationColors.GetColorID((int)lPublicationStyle.DclID, lPage.DesignStyleID);
					if (lNewColorID != null)
						{ lText.Font.ColorID = (int)lNewColorID; }
					}
				lText.Font.Size = lPublicationStyle.FontSize;
				}
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			lText.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
			fSelectedComponents.Clear();
			EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lText, GetWPFParentByID(lText.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
			ShowSelection();
			SaveMultipage(true);
			}

		private System.Drawing.Rectangle GetInsertBounds()
			{
			// Returns a rectangle of half the page size centred on the page; on the first spread
			// the page width is halved first. Example: a 2000 x 3000 page on a later spread gives
			// (500, 750, 1000, 1500). When the spread has several pages and the first selected
			// component is on position 1, the rectangle moves one page width right.
			int lWidth = PublicationEditor.MultiPage.Pages[0].Width;
			int lHeight = PublicationEditor.MultiPage.Pages[0].Height;
			if (PublicationEditor.MultipageIndex == 0)
				{ lWidth /= 2; }
			System.Drawing.Rectangle lRect = new System.Drawing.Rectangle(lWidth / 4, lHeight / 4, lWidth / 2, lHeight / 2);
			if (PublicationEditor.MultiPage.Pages.Count > 1 && fSelectedComponents.Count > 0 && ((EditableEdComponent)fSelectedComponents[0]).Component.PagePosX == 1)
				{ lRect.X += lWidth; }
			return lRect;
			}

		private System.Drawing.Rectangle GetInsertBounds(int aCenterX, int aCenterY, int aSrcWidth, int aSrcHeight)
			{
			// Fits the picture's aspect ratio into half the page width and height, centred on the
			// point. Example: page 2000 x 3000 on a later spread gives a 1000 x 1500 box; a 4000 x
			// 3000 picture becomes 1000 x 750, and centred on (1500, 1000) gives (1000, 625, 1000,
			// 750). A 1000 x 3000 picture would be 3000 high, so its height is capped at 1500 and
			// its width becomes 500.
			int lWidth = PublicationEditor.MultiPage.Pages[0].Width;
			int lHeight = PublicationEditor.MultiPage.Pages[0].Height;
			if (PublicationEditor.MultipageIndex == 0)
				{ lWidth /= 2; }
			lWidth /= 2;
			lHeight /= 2;

			int aInsertWidth = lWidth;
			int aInsterHeight = lWidth * aSrcHeight / aSrcWidth;

			if (aInsterHeight > lHeight)
				{
				aInsterHeight = lHeight;
				aInsertWidth = lHeight * aSrcWidth / aSrcHeight;
				}
			System.Drawing.Rectangle lRect = new System.Drawing.Rectangle(aCenterX - aInsertWidth / 2, aCenterY - aInsterHeight / 2, aInsertWidth, aInsterHeight);

			return lRect;
			}
		#endregion Component Inserts

		#region Clipboard

		// The clipboard's stamp, as the picture list stamps the pictures it copies.
		private const int cClipboardPhoboVersion = 4205;

		/// <summary>
		/// Cut, copy and delete work on the selected components.
		/// </summary>
		public bool CanCut()
			{
			// These checks look only at the selection, not at read-only state; DeleteSelected
			// tests that itself.
			return fSelectedComponents.Count > 0;
			}

		public bool CanCopy()
			{
			return fSelectedComponents.Count > 0;
			}

		public bool CanDelete()
			{
			return fSelectedComponents.Count > 0;
			}

		/// <summary>
		/// Components are pasted into the spread shown.
		/// </summary>
		public bool CanPaste()
			{
			return PublicationEditor != null && PublicationEditor.MultiPage != null;
			}

		public bool CanSelectAll()
			{
			return PublicationEditor != null && PublicationEditor.MultiPage != null && PublicationEditor.MultiPage.Components.Count > 0;
			}

		/// <summary>
		/// Selects every component a click can select: not the bar code, nor the background while
		/// it is locked.
		/// </summary>
		public void SelectAll()
			{
			// Components without an element on the canvas are skipped as well.
			fSelectedComponents.Clear();
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			foreach (EdComponent lComponent in ((EdContainer)PublicationEditor.MultiPage).Components)
				{
				if (lComponent is EdPhoboFixedImage && ((EdPhoboFixedImage)lComponent).IsBarCode())
					{ continue; }
				if (Zendavio.Phobo.Config.BackgroundLocked && lComponent.ZZoneType == 0)
					{ continue; }
				FrameworkElement lParent = GetWPFParentByID(lComponent.ID);
				if (lParent != null)
					{ EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lComponent, lParent, fMultipageCanvas.LayoutTransform, lMultipageContext)); }
				}
			ShowSelection();
			}

		/// <summary>
		/// The selected components in a clipboard container (stamped with this database and
		/// spread), as XML.
		/// </summary>
		public object CopyPageItems()
			{
			// Writes a container with the selected components and the stamps PastePageItems checks
			// into a byte array; the live components are written directly.
			EdClipboardContainer lContainer = new EdClipboardContainer();
			lContainer.PhoboVersion = cClipboardPhoboVersion;
			lContainer.DatabaseGUID = DatabaseAccess.DBClient.Connection.DatabaseGUID;
			lContainer.PublicationID = PublicationEditor.Publication.ID;
			lContainer.MultipageIndex = PublicationEditor.MultipageIndex;
			lContainer.Width = PublicationEditor.MultiPage.Width;
			lContainer.Height = PublicationEditor.MultiPage.Height;
			foreach (EditableEdComponent lEditableComponent in fSelectedComponents)
				{ lContainer.Components.Add(lEditableComponent.Component); }
			using (System.IO.MemoryStream lStream = new System.IO.MemoryStream())
				{
				new EdXMLWriter(0, 0).WriteXML(lContainer, lStream);
				return lStream.ToArray();
				}
			}

		/// <summary>
		/// Adds the components CopyPageItems put on the clipboard to the spread shown, as new
		/// components, and selects them. Data of another database or version is ignored; a picture
		/// is placed once only, so a pasted frame comes without its picture.
		/// </summary>
		public void PastePageItems(byte[] aData)
			{
			if (aData == null || this.PublicationEditor.Publication.ReadOnly)
				{ return; }
			EdClipboardContainer lContainer = new EdXMLReader().ReadXML(aData) as EdClipboardContainer;
			// Data with another stamp or from another database is dropped silently, before
			// anything changes.
			if (lContainer == null || lContainer.PhoboVersion != cClipboardPhoboVersion || lContainer.DatabaseGUID != DatabaseAccess.DBClient.Connection.DatabaseGUID)
				{ return; }
			EdContainerMultiPage lMultiPage = PublicationEditor.MultiPage;
			IMultipageContext lMultipageContext = PublicationEditor.CreateMultipageHelper();
			fSelectedComponents.Clear();
			foreach (EdComponent lComponent in lContainer.Components)
				{
				// A frame bound to a placed picture loses its binding; a null ImageDataID compares
				// false and the frame is kept as copied.
				if (lComponent is EdPhoboImage && ((EdPhoboImage)lComponent).ImageDataID < 0)
					{ ((EdPhoboImage)lComponent).ClearDatabinding(); }
				// Each pasted component gets a fresh ID so it never clashes with its original.
				lComponent.ID = EdCommon.CreateComponentID(lComponent.GetClassName(), this.Name);
				lMultiPage.Components.Add(lComponent);
				lComponent.Parent = lMultiPage;
				// Components keep their copied coordinates and are assigned to the page their
				// centre falls on.
				RetagComponent(lComponent);
				lComponent.GenerateWPFControl(fMultipageCanvas, lMultipageContext);
				EditableEdComponent.Toggle(fSelectedComponents, new EditableEdComponent(lComponent, GetWPFParentByID(lComponent.ID), fMultipageCanvas.LayoutTransform, lMultipageContext));
				}
			// Bar codes, Z zones and ZOrder are settled once after all components are in.
			lMultiPage.BarCodeLiftUp();
			lMultiPage.InitZZoneIfRequired();
			lMultiPage.FillZOrder();
			ShowSelection();
			SaveMultipage(true);
			}

		#endregion Clipboard

		#endregion Methods

		#region Selection

		/// <summary>
		/// True between a DragStart and the matching DragComplete, DragCancel or SelectionChange;
		/// blocks the Delete key meanwhile.
		/// </summary>
		private bool fSelectionDragging;
		/// <summary>
		/// Selected components, put in ZOrder order by ProcessMouseUp; the same list is passed to
		/// each new wcSelection.
		/// </summary>
		private List<EditableComponent> fSelectedComponents;
		/// <summary>
		/// Alignments saved at DragStart for DragCancel to restore.
		/// </summary>
		private Collection<ComponentEdAlign> fOrigAlign;
		#endregion Selection

		#region MouseUpDownTrick

		/// <summary>
		/// Press not yet turned into a selection: set by ProcessSingleDown, consumed by
		/// ProcessMouseUp, dropped when an image drag starts or the pointer leaves without the left
		/// button.
		/// </summary>
		private FrameworkElement fMouseDownParent;
		private EdComponent fMouseDownComponent;

		#endregion MouseUpDownTrick

		#region EditPageColor

		/// <summary>
		/// Colour last previewed, so repeated preview callbacks with the same colour are ignored.
		/// </summary>
		private Color fPageColor;
		/// <summary>
		/// Page items recoloured by SetPageColor and PageColor_LivePreview; fPageItem2 is set only
		/// for a cover.
		/// </summary>
		private EdContainerPageItem fPageItem;
		// na urovni knihy pro sdelene spredu
		private EdContainerPageItem fPageItem2;

		#endregion

		private static ImageSource fBookShadeImageSource = null;

		/// <summary>
		/// Copied from ShowSelection's argument and read by CheckBounds.
		/// </summary>
		bool fSafeToolbarPosition;

		#region Propreties_Methods

		/// <summary>
		/// Canvas produced by the multipage; component elements are its direct children, which
		/// GetWPFParentByID relies on.
		/// </summary>
		Canvas fMultipageCanvas;
		/// <summary>
		/// Unscaled overlay above the page holding the wcSelection and the press focus outline.
		/// </summary>
		Canvas fSelectionCanvas;

		/// <summary>
		/// Null when the spread has no shading; the middle piece is set only for covers.
		/// </summary>
		FrameworkElement fBookShadeLeft;
		FrameworkElement fBookShadeRight;
		FrameworkElement fBookShadeMiddle;
		Canvas fDropShadow;
		

		#endregion Propreties_Method
		/// <summary>
		/// Set by a DragLeave that did not end the drag and consumed by the next DragEnter.
		/// </summary>
		bool fIgnoreNextEnter = false;
		}
	}
