/*
 * Shows a spread of one or two publication pages, either as an editable canvas or as a read-only
 * book preview, and turns mouse, keyboard and drag-and-drop input into edits of the placed images
 * and texts. LoadSpreadEditor builds fMultiPage from the page XML, SetDrawingMode wires the canvas
 * events, and SetPageZoom/ZoomView work out the zoom and fContainerPixBounds, which
 * ucoCanvas_Paint and every hit test then rely on. An image edit is made on the in-memory
 * component and recorded in fChangedImage. It is handed to the host through SaveImageChanges when
 * the floating image toolbar closes or move mode ends. Placing, moving, unplacing and template
 * changes are only raised as events for the host to carry out.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.Common;
using Zendavio.Common.Data;

using Zendavio.BrimeRel;
using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.ToolStripControls;

using Zendavio.Controls;
using Zendavio.Controls.SwfDragDropLib;

namespace Zendavio.Phobo.PublicationEditorControls
{
    /// <summary>
    /// Control for Spread Editor
    /// </summary>
    public partial class ucSpreadEditor : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Zoom values are percentages, so 100 means 100%; the view zoom is clamped to the range
        /// cMinZoom to cMaxZoom + cZoomUnit (10 to 500).
        /// </summary>
        const int cZoomUnit       = 100;
        const int cMaxZoom        = 400;
        const int cMinZoom        = 10;
        /// <summary>
        /// Image zoom steps in percent: a button click grows or shrinks the image rectangle by 10%,
        /// or by 1% while Shift is held.
        /// </summary>
        const int cZoomStepBig    = 10;
        const int cZoomStepSmall  = 1;
        /// <summary>
        /// Margin in pixels kept round the page when fitting in edit mode. It is subtracted twice
        /// from each window dimension in GetFitPageZoom, and it also nudges the top offset in
        /// ZoomView.
        /// </summary>
        const int cInnerFitSpace  = 17;
        const int cPreviewSpace       = 60;
        /// <summary>
        /// Height in pixels kept free below the spread when fitting in preview mode.
        /// </summary>
        const int cPreviewSpaceBottom = 70;

        /// <summary>
        /// Shared with the page components during painting and hit testing; it holds the zoom, DPI,
        /// drawing mode and container position used for converting between millimetres and pixels.
        /// </summary>
        private EdCoordinateConvertor fCoordinateConvertor;
        /// <summary>
        /// Spread model built by LoadSpreadEditor; stays null until a page is loaded, and most
        /// zoom, paint and hit-test paths check for that.
        /// </summary>
        private EdContainerMultiPage fMultiPage;
        /// <summary>
        /// Pixel rectangle of the spread on the canvas, computed by ZoomView; painting and
        /// ContainerPosition are derived from it.
        /// </summary>
        private Rectangle fContainerPixBounds;
        private Bitmap fBookShade;
        /// <summary>
        /// Cached copy of fBookShade scaled to the last size drawn, rebuilt only when the target
        /// size changes.
        /// </summary>
        private Bitmap fBookShadeSized;

        /// <summary>
        /// Drop-down that hosts either tlbImage or tlbCheckPlacement; it is recreated only when the
        /// hosted toolbar changes.
        /// </summary>
        private ToolStripDropDown fToolStrip;
        private ToolStripControlHost fToolStripHost;
        /// <summary>
        /// ID of the image whose toolbar was last opened by a left click, used to tell a click that
        /// merely closed the toolbar from one that should reopen it.
        /// </summary>
        private string fToolStripVisibleImageGUID = String.Empty;
        private enPreviewPageMode fPreviewPageMode;

        /// <summary>
        /// True while the hand tool drags the picture inside its frame; it is set by btnHand_Click
        /// and cleared on mouse up, on capture loss or on clicking elsewhere.
        /// </summary>
        private bool fPictureMoveMode;
        /// <summary>
        /// Set when a key cancels a drag with the left button still down, so the click that follows
        /// the release is swallowed by _MouseClick.
        /// </summary>
        private bool fInCancelMove;
        /// <summary>
        /// Image edited since its toolbar opened; it is passed to SaveImageChanges and then
        /// cleared.
        /// </summary>
        private EdPhoboImage fChangedImage;
        /// <summary>
        /// Image rectangle at the start of a hand drag; moves are offset from it, and a cancel
        /// restores it.
        /// </summary>
        private Rectangle fStartImageRect;
        private Point fToolStripLocation;
        /// <summary>
        /// Mouse-down position and the ID of the component under it; _MouseMove uses them to decide
        /// when a press has become a drag.
        /// </summary>
        private Point fHitPoint;
        private string fHitPointComponentID;

        /// <summary>
        /// Fit makes SetPageZoom recompute the zoom from the window size on every resize; any other
        /// value keeps the current Zoom.
        /// </summary>
        public ZoomType LastZoomType = ZoomType.Fit;
        private float zoom = 100.0f;
        /// <summary>
        /// Guards ZoomView against re-entry, since setting AutoScrollPosition or canvas bounds can
        /// raise Resize and call it again.
        /// </summary>
        private bool InZoomView;

        /// <summary>
        /// True when the toolbar was last closed by a click inside the application.
        /// </summary>
        private bool fCloseToolStrip;
        /// <summary>
        /// Colour sum from the loaded page(s), the smaller one for two pages; CalcAlpha turns it
        /// into the opacity of the book shade.
        /// </summary>
        private int fColorSum;

        /// <summary>
        /// Drop effect last reported to the drag helper; DragOver restarts the helper's feedback
        /// only when the effect changes.
        /// </summary>
        private DragDropEffects? fLastEffect = null;

        /// <summary>
        /// Index of the spread in the publication's multipage list; set before LoadSpreadEditor,
        /// which reads both pages for it.
        /// </summary>
        public int MultipageIndex;

        #endregion
        #region Events

        /// <summary>
        /// Raised with an edited image when its changes should be stored.
        /// </summary>
        [Category("Zendavio added")]
        public event SaveImageChangesEvent SaveImageChanges;

        /// <summary>
        /// Raised when an album picture is dropped onto an image frame.
        /// </summary>
        [Category("Zendavio added")]
        public event PlaceImageEvent PlaceImage;

        /// <summary>
        /// Raised when an image dragged from a spread is dropped onto a different frame.
        /// </summary>
        [Category("Zendavio added")]
        public event ChangeImagePlacementEvent ChangeImagePlacement;

        [Category("Zendavio added")]
        public event UnplaceImageEvent UnplaceImage;

        /// <summary>
        /// Raised after a text edit was saved so the host can refresh the page's card.
        /// </summary>
        [Category("Zendavio added")]
        public event InvalidateSpreadCardEvent InvalidateSpreadCard;

        /// <summary>
        /// Preview mode only; the argument is true when the click lies in the right half of the
        /// canvas.
        /// </summary>
        [Category("Zendavio added")]
        public event PageMouseClickEvent PageMouseClick;

        [Category("Zendavio added")]
        public event TipSupport_MouseMoveEvent TipSupport_MouseMove;

        [Category("Zendavio added")]
        public event TipSupport_MouseLeaveEvent TipSupport_MouseLeave;

        [Category("Zendavio added")]
        public event TipSupport_MouseEnterEvent TipSupport_MouseEnter;

        /// <summary>
        /// Asked on right click whether the template of the page at the given position may be
        /// changed; its answer enables the menu item.
        /// </summary>
        [Category("Zendavio added")]
        public event CanChangeTemplateEvent CanChangeTemplate;

        /// <summary>
        /// Raised with the page position stored in the menu item's Tag.
        /// </summary>
        [Category("Zendavio added")]
        public event ChangeTemplateEvent ChangeTemplate;

        #endregion
        #region Public Constructor

        /// <summary>
        /// The graphics object is created only to read the screen DPI, which fixes the pixel and
        /// millimetre conversion for the life of the control.
        /// </summary>
        public ucSpreadEditor ()
        {
            InitializeComponent();

            Graphics G = CreateGraphics ();
            fCoordinateConvertor = new EdCoordinateConvertor (G.DpiX, G.DpiY);
            // Only the page context menu gets this renderer; the image toolbar gets its renderer
            // in ShowToolStrip.
            pumPage.Renderer = new RToolStripLiveRenderer(RToolStripLiveRenderer.LiveVisualStyle.Top);

            fBookShade = Zendavio.Phobo.Properties.Resources.bookShade_open_large;
        }

        #endregion
        #region Public Methods - Default Functions

        public EdContainerMultiPage MultiPage
        {
            // Null until LoadSpreadEditor has found at least one page.
            get {return fMultiPage;}
        }

        /// <summary>
        /// Coordinates Converter
        /// </summary>
        public EdCoordinateConvertor CoordinateConvertor
        {
            get {return fCoordinateConvertor;}
        }

        /// <summary>
        /// Initializes Visual Component Properties
        /// </summary>
        public void InitVisuals()
        {
            // The control and its canvas share the configured background, so the area round the
            // spread, and the part painted over in single-page previews, matches.
            this.BackColor = ApplicationConfig.cBackgroundColor;
            ucoCanvas.BackColor = ApplicationConfig.cBackgroundColor;
        }

        /// <summary>
        /// Changes Drawing Mode
        /// </summary>
        /// <param name="aMode">Draw mode param</param>
        public void SetDrawingMode (EdCoordinateConvertor.enDrawingMode aMode)
        {
            // Edit mode attaches mouse, keyboard and drag-and-drop handlers to the canvas; Preview
            // attaches only a click handler and turns off scrolling and dropping. Handlers are
            // only added here and never removed, so a second call would attach each handler a
            // second time.
            fCoordinateConvertor.DrawingMode = aMode;
            switch (aMode) {
                case EdCoordinateConvertor.enDrawingMode.Edit:
                    ucoCanvas.AllowDrop = true;
                    ucoCanvas.MouseClick  += new MouseEventHandler (this._MouseClick);
                    ucoCanvas.MouseDown += new MouseEventHandler (this._MouseDown);
                    ucoCanvas.MouseMove += new MouseEventHandler (this._MouseMove);
                    ucoCanvas.MouseUp    += new MouseEventHandler (this._MouseUp);
                    ucoCanvas.MouseLeave += new EventHandler (this._MouseLeave);
                    ucoCanvas.MouseEnter += new EventHandler (this._MouseEnter);
                    ucoCanvas.MouseCaptureChanged += new EventHandler (this._MouseCaptureChanged);
                    ucoCanvas.KeyDown += new KeyEventHandler (this._KeyDown);
                    ucoCanvas.DragDrop += new DragEventHandler (this._DragDrop);
                    ucoCanvas.DragOver += new DragEventHandler (this._DragOver);
                    ucoCanvas.DragEnter += new DragEventHandler (this._DragEnter);
                    ucoCanvas.DragLeave += new EventHandler (this._DragLeave);
                    break;
                case EdCoordinateConvertor.enDrawingMode.Preview:
                    AutoScroll = false;
                    ucoCanvas.AllowDrop = false;
                    ucoCanvas.MouseClick += new MouseEventHandler (this._MouseClickPrev);
                    break;
            }
        }

        /// <summary>
        /// Ustavi typ aktualni front
        /// </summary>
        /// <param name="aPreviewPageMode">Preview front mode.</param>
        public void SetPreviewPageMode(ucSpreadEditor.enPreviewPageMode aPreviewPageMode)
        {
            // Read only by ucoCanvas_Paint in preview mode to pick the open, first or last book
            // decoration.
            fPreviewPageMode = aPreviewPageMode;
        }

        /// <summary>
        /// Loads Spread Editor
        /// </summary>
        public void LoadSpreadEditor ()
        {
            // Builds fMultiPage for the spread at MultipageIndex from the XML of its pages. If
            // only the second page exists it becomes the primary page; if neither exists the
            // method returns and fMultiPage is left as it was.
            DataPublicationPage lPagePosX = null, lPagePosXP1 = null, lPublicationPage = null, lPublicationPageP1 = null;

            DataPublication.GPublicationMultiPageList.GetBothPages (MultipageIndex, out lPagePosX, out lPagePosXP1);
            if (lPagePosX != null) {
                lPublicationPage = lPagePosX;
                if (lPagePosXP1 != null) {
                    lPublicationPageP1 = lPagePosXP1;
                }
            } else if (lPagePosXP1 != null) {
                lPublicationPage = lPagePosXP1;
            } else {
                return;
            }

            // The convertor takes cover and DPI settings from the primary page and the publication
            // before any zoom is computed.
            fCoordinateConvertor.CoverPage = lPublicationPage.CoverPage;
            fCoordinateConvertor.PublicationDPI = DataPublication.GPublication.PublicationResolution;

            // In preview of a normal publication a lone inner page is shown as half of an open
            // spread: the same page is read twice and one of the two copies has its components
            // cleared.
            bool lPagePosXP1_Destroy = 
                !lPublicationPage.CoverPage &&
                lPublicationPageP1 == null &&
                DataPublication.GPublication.PublicationType == enPublicationType.Normal &&
                fCoordinateConvertor.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview;

            EdXMLReader lReader = new EdXMLReader ();
            EdContainerMultiPage lMultiPage = (EdContainerMultiPage) lReader.ReadXML (lPublicationPage.Xml);
            lMultiPage.TagComponents (lPublicationPage.PageID);
            // Trace: only the left page exists, so this copy keeps its content and the copy read
            // below is cleared; only the right page exists, so this copy is cleared and the copy
            // below keeps it. The empty half gets colour sum 765, which never lowers the minimum
            // taken below.
            if (lPagePosXP1_Destroy && lPagePosX == null) {
                lMultiPage.Components.Clear ();
                fColorSum = 3 * 255;
            } else {
                fColorSum = lPublicationPage.ColorSum;
            }

            if (lPagePosXP1_Destroy) {
                lPublicationPageP1 = lPublicationPage;
            }
            // A second page whose Suitable is Block is not added, so the spread stays one page.
            if (lPublicationPageP1 != null && lPublicationPageP1.Suitable != enPageTemplateSuitable.Block) {
                lReader = new EdXMLReader ();
                EdContainerMultiPage lMultiPageP1 = (EdContainerMultiPage) lReader.ReadXML (lPublicationPageP1.Xml);
                lMultiPageP1.TagComponents (lPublicationPageP1.PageID);
                int lLastMultipageP1ColorSum = 0;
                if (lPagePosXP1_Destroy && lPagePosXP1 == null) {
                    lMultiPageP1.Components.Clear ();
                    lLastMultipageP1ColorSum = 3 * 255;
                } else {
                    lLastMultipageP1ColorSum = lPublicationPageP1.ColorSum;
                }
                // The darker of the two pages decides the shade opacity; for example sums 120 and
                // 765 give 120.
                fColorSum = Math.Min (fColorSum, lLastMultipageP1ColorSum);
                lMultiPage.AddMultiPage (lMultiPageP1);
            }

            // Assigned only once the whole spread is built, so painting never sees a half-built
            // model.
            fMultiPage = lMultiPage;
        }

        #endregion
        #region Private Overriden Functions

        private void ucSpreadEditor_Resize (object sender, EventArgs e)
        {
            // Every resize recomputes the fit zoom (if Fit is active) and the layout.
            SetPageZoom ();
        }

        #endregion

        #region Public Properties - Page Zooming

        /// <summary>
        /// Control Zoom
        /// </summary>
        public float Zoom
        {
            get {return zoom;}
            // Clamps to 10..500; for example 600 becomes 500 and 5 becomes 10. The clamped value
            // is copied to the convertor so drawing and hit tests use it.
            set {
                if (value < cMinZoom) {
                    zoom = cMinZoom;
                } else if (value > (cMaxZoom+cZoomUnit)) {
                    zoom = cMaxZoom+cZoomUnit;
                } else {
                    zoom = value;
                }
                fCoordinateConvertor.Zoom = zoom;
            }
        }


        public void SetPageZoom ()
        {
            // Does nothing before the constructor has created the convertor, which covers resize
            // events raised while the designer code runs.
            if (fCoordinateConvertor != null) {
                if (LastZoomType == ZoomType.Fit) {
                    Zoom = GetFitPageZoom (fCoordinateConvertor.CoverPage);
                }

                ZoomView ();
            }
        }

        internal void ZoomView ()
        {
            // Centres the spread when it is smaller than the control and keeps the scroll offset
            // when it is larger. It then stores the result in fContainerPixBounds and sizes the
            // canvas to at least the view, so the control's auto-scroll shows the rest.
            if (!InZoomView && fMultiPage != null) {
                InZoomView = true;
                try {
                    Point lScrollPosition = this.AutoScrollPosition, lPpnt = new Point (lScrollPosition.X, this.AutoScrollPosition.Y);
                    int lLeft, lTop;
                    Rectangle lCnt = CalculateContainerSize ();

                    int lViewWidth = this.Bounds.Width, lViewHeight = this.Bounds.Height;
                    // Example: view width 800, spread width 600 gives left offset 100 and
                    // horizontal scroll 0.
                    if (lViewWidth >= lCnt.Width) {
                        lLeft = (lViewWidth - lCnt.Width) / 2;
                        lPpnt.X = 0;
                    } else {
                        lLeft = lPpnt.X;
                    }
                    if (lViewHeight >= lCnt.Height) {
                        lTop = (lViewHeight - lCnt.Height) / 2;
                        // With fit zoom and a top gap under 17 pixels the spread is moved up by
                        // the shortfall; for example a gap of 10 becomes 10 - 7 = 3.
                        if (DataPublication.GPublication.LastZoomType == ZoomType.Fit) {
                            if (lTop < cInnerFitSpace) {
                                lTop -= (cInnerFitSpace - lTop);
                            }
                        }
                        lPpnt.Y = 0;
                    } else {
                        lTop = lPpnt.Y;
                    }
                    // Setting the scroll position only when it changed avoids an extra scroll and
                    // repaint.
                    if (lPpnt != this.AutoScrollPosition) {
                        this.AutoScrollPosition = lPpnt;
                    }

                    #region "photoshop like zoom"
                    fContainerPixBounds = new Rectangle (lLeft, lTop, lCnt.Width, lCnt.Height);
                    Rectangle lBnds = this.Bounds;
                    if (lCnt.Width > lViewWidth || lCnt.Height > lViewHeight) {
                        // When the spread is larger than the view in either direction the canvas
                        // grows to the larger of the two sizes, so it can be scrolled.
                        lBnds = new Rectangle (0, 0, Math.Max (lCnt.Width, lViewWidth), Math.Max (lCnt.Height, lViewHeight));
                    }
                    ucoCanvas.Bounds = lBnds;
                    #endregion "photoshop like zoom"
                    // Invalidating the children as well repaints any child controls of the canvas.
                    ucoCanvas.Invalidate (true);
                }
                finally {
                    InZoomView = false;
                }
            }
        }

        internal float GetFitPageZoom (bool aCoverPage)
        {
            // Returns 100% before a spread is loaded, so early resize events get a neutral value.
            if (fMultiPage == null || fCoordinateConvertor == null) {
                return cZoomUnit;
            }
            Size lWindowSize;
            if (fCoordinateConvertor.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) {
                // Preview leaves 120 pixels of width and 70 of height free for the book
                // decoration; edit leaves 17 pixels on each side.
                lWindowSize = new Size (this.Width - 120, this.Height - cPreviewSpaceBottom);
            } else {
                lWindowSize = new Size (this.Width - cInnerFitSpace*2, this.Height - cInnerFitSpace*2);
            }
            int pageWidth = fMultiPage.ExtentWidth;
            // A single non-cover page is fitted as if it were a two-page spread, so its size
            // matches that of pages shown in pairs.
            if (fMultiPage.Pages.Count == 1 && !aCoverPage) {
                pageWidth *= 2;
            }
            float lZoomX = fCoordinateConvertor.CalcZoomX (pageWidth, lWindowSize.Width);
            float lZoomY = fCoordinateConvertor.CalcZoomY (fMultiPage.ExtentHeight, lWindowSize.Height);
            // The smaller of the two zooms fits the spread in both directions; for example 80
            // across and 65 down gives 65.
            return Math.Min (lZoomX, lZoomY);
        }

        /// <summary>
        /// Converts the spread extent from millimetres to pixels at the current zoom; only the size
        /// is used by ZoomView, not the position.
        /// </summary>
        private Rectangle CalculateContainerSize ()
        {
            Size lCntSize = new Size (fMultiPage.ExtentWidth, fMultiPage.ExtentHeight);
            lCntSize.Width = fCoordinateConvertor.MMToPixX (lCntSize.Width);
            lCntSize.Height = fCoordinateConvertor.MMToPixY (lCntSize.Height);

            return (new Rectangle (Bounds.Left, this.Bounds.Top, lCntSize.Width, lCntSize.Height));
        }

        #endregion
        #region Private MenuItem Events

        /// <summary>
        /// Changes page template
        /// </summary>
        /// <param name="sender">Invoking object (ToolStripMenuItem)</param>
        /// <param name="e">EventArgs</param>
        private void mniSetPageTemplate_Click(object sender, EventArgs e)
        {
            // The Tag holds the page position set by _MouseClick on the right click that opened
            // the menu.
            ToolStripMenuItem lToolStripMenuItem = sender as ToolStripMenuItem;
            if (ChangeTemplate != null) {
                int ltag = (int) lToolStripMenuItem.Tag;
                ChangeTemplate(ltag);
            }
        }

        private void mniEditText_Click(object sender, EventArgs e)
        {
            // The component comes from the last click; EditText returns at once if it is not a
            // text.
            EditText(fMultiPage.CurrentComponent as EdPhoboText);
        }

        private void mniPicFindMissing_Click(object sender, EventArgs e)
        {
            EdPhoboImage lPhoboImage = fMultiPage.CurrentComponent as EdPhoboImage;
            if (lPhoboImage == null) {
                return;
            }

            // OimID is read without a check here, unlike in mniPicProperties_Click; the item is
            // shown only for images whose state says the file is missing.
            Zendavio.Phobo.BusLa.AlbumPicture lAlbumPic = DataPublication.GPublication.AlbumPictures.FindByID (lPhoboImage.OimID.Value);
            Program.MainForm.FindMissingPicture(lAlbumPic);
        }

        /// <summary>
        /// Show CheckPlacement toolStrip.
        /// </summary>
        /// <param name="sender">Invoking Object.</param>
        /// <param name="e">EventArgs.</param>
        private void mniPicCheckPlacement_Click(object sender, EventArgs e)
        {
            ShowCheckPlacementToolStrip();
        }

        private void mniPicOpen_Click(object sender, EventArgs e)
        {
            OpenImageOrPath(fMultiPage.CurrentComponent as EdPhoboImage, false);
        }

        private void mniPicOpenFolder_Click(object sender, EventArgs e)
        {
            OpenImageOrPath(fMultiPage.CurrentComponent as EdPhoboImage, true);
        }

        private void mniPicProperties_Click(object sender, EventArgs e)
        {
            EdPhoboImage lPhoboImage = fMultiPage.CurrentComponent as EdPhoboImage;
            // Images without an offline image ID, or whose album picture is no longer found, show
            // nothing.
            if (lPhoboImage == null || !lPhoboImage.OimID.HasValue) {
                return;
            }
            
            AlbumPicture lAlbumPic = DataPublication.GPublication.AlbumPictures.FindByID (lPhoboImage.OimID.Value);
            if (lAlbumPic == null) {
                return;
            }

            // The file may have been moved or deleted since it was added to the album, so its
            // existence is checked before showing its properties.
            if (File.Exists (lAlbumPic.FileName)) {
                FileUtils.ShowFileInfo (lAlbumPic.FileName);
            } else {
                MessageBox.Show (WinFormsUtils.MainForm,
                                 String.Format (Zendavio.Controls.Properties.Resources.rsFileNotFound, lAlbumPic.FileName),
                                 Zendavio.Controls.Properties.Resources.rsMessageBoxWarning,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
            }
        }

        #endregion
        #region Event handlers

        private Point GetToolStripLocation (MouseEventArgs e)
        {
            // Places the toolbar 10 pixels right of and below the click, in control coordinates.
            // It flips to the left or upward when it would cross the visible area, which is
            // reduced by 16 pixels for each scroll bar shown.
            Point lLoc = e.Location;
            lLoc.Offset (ucoCanvas.Location);
            lLoc.Offset (10, 10);

            Size lSize = Size;
            if (HScroll)
                lSize.Width -= 16;
            if (VScroll)
                lSize.Height -= 16;

            // Example: control width 500, no vertical scroll, click at x 450 and toolbar width 120
            // gives 570 > 500, so x becomes 330.
            if (lLoc.X + tlbImage.Width > lSize.Width)
                lLoc.X -= tlbImage.Width;
            if (lLoc.Y + tlbImage.Height > lSize.Height)
                lLoc.Y -= tlbImage.Height;

            return lLoc;
        }

        public void ShowCheckPlacementToolStrip () {
            // The placement toolbar is always shown at the control's top left corner.
            ShowToolStrip (tlbCheckPlacement, new Point (0, 0));
        }

        public void ShowToolStrip (ToolStrip aToolStrip, Point aLocation)
        {
            // A new drop-down is built the first time or when a different toolbar is to be hosted;
            // otherwise the existing one is only shown again at the new place.
            if (fToolStrip == null || fToolStripHost == null || fToolStripHost.Control != aToolStrip) {
                tlbImage.Location = new Point (0, 0);
                tlbImage.Renderer = new RToolStripSystemRenderer ();
                // Window updates are suspended while the drop-down is built and shown, and the
                // lock is always released in finally, even if showing throws.
                Win32.LockWindowUpdate (Handle);
                try {
                    fToolStrip = new ToolStripDropDown ();
                    fToolStrip.DropShadowEnabled = true;
                    fToolStrip.Opacity = 0.85;
                    // Closing the drop-down is where pending image changes get saved.
                    fToolStrip.Closed += new ToolStripDropDownClosedEventHandler (this.ToolStripDown_Closed);

                    fToolStripHost = new ToolStripControlHost (aToolStrip);
                    // AutoSize off keeps the hosted toolbar at its own size.
                    fToolStripHost.AutoSize = false;

                    fToolStrip.Margin = fToolStripHost.Margin = Padding.Empty;
                    fToolStrip.Padding = fToolStripHost.Margin = Padding.Empty;

                    fToolStrip.Items.Add (fToolStripHost);
                    fToolStrip.Show (this, aLocation);
                    fToolStrip.Focus ();
                }
                finally {
                    Win32.LockWindowUpdate (IntPtr.Zero);
                }
            }
            else {
                fToolStrip.Show (this, aLocation);
                fToolStrip.Focus (); // toto zajisti zavreni panelu pri kliku na volnou plochu uvnitr formu
            }
        }

        private void ToolStripDown_Closed (object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Saves when the toolbar closes outside hand-move mode. btnHand_Click sets move mode
            // before hiding the toolbar, so entering move mode does not save; the save comes when
            // move mode ends.
            if (!fPictureMoveMode && fChangedImage != null && SaveImageChanges != null) {
                SaveImageChanges (fChangedImage);
                fChangedImage = null;
                fPictureMoveMode = false;
            }
            // Remembers whether a click inside the application closed the toolbar, so the click on
            // the same image that caused it does not reopen it at once.
            fCloseToolStrip = (e.CloseReason == ToolStripDropDownCloseReason.AppClicked);
        }

        public void HideToolStrip ()
        {
            // Only hides the drop-down; it is kept for reuse by ShowToolStrip.
            if ((fToolStrip != null) && fToolStrip.Visible) {
                fToolStrip.Visible = false;
            }
        }

        /// <summary>
        /// Returns selected image
        /// </summary>
        /// <returns>Found image</returns>
        private EdPhoboImage GetCurrentImage ()
        {
            // Returns the selected component only when it is an image; texts and empty selections
            // give null, and toolbar actions then do nothing.
            if ((fMultiPage != null) && (fMultiPage.CurrentComponent != null) && (fMultiPage.CurrentComponent is EdPhoboImage)) {
                return (fMultiPage.CurrentComponent as EdPhoboImage);
            } else {
                return null;
            }
        }

        private EdPicture GetPicture (EdPhoboImage aImage)
        {
            // Only negative image data IDs refer to a picture in the shared picture cache; null or
            // non-negative IDs give null here, and callers skip the action.
            int? lImageDataID = aImage.ImageDataID;
            if (lImageDataID != null && lImageDataID < 0) {
                return EdPictures.PicturesCache.GetPicture (lImageDataID.Value);
            }
            return null;
        }

        /// <summary>
        /// Performs zoom in
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnZoomIn_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            EdPicture lPicture = GetPicture (lImage);
            if (lPicture == null) {
                return;
            }

            // The fitting rectangle is the size that fills the frame; zooming is limited relative
            // to it.
            Rectangle lFitting = lImage.CalculateFittingRectangle (lPicture, lImage.SourceRotation);
            int lZoomStep = cZoomStepBig; // 10%
            if (Control.ModifierKeys == Keys.Shift) {
                lZoomStep = cZoomStepSmall; // 1% pri drzeni Shift
            }
            // Once the user zooms, the image keeps its own rectangle instead of being refitted
            // automatically.
            lImage.FreeFitting = true;
            Rectangle lNew = lImage.ImageRect.Bounds;
            // Inflating each side by width × step / 200 grows the total by step percent; for
            // example width 400 at 10% grows by 20 per side to 440.
            lNew.Inflate (lNew.Width * lZoomStep / 200, lNew.Height * lZoomStep / 200);
            // Growth is refused beyond 400% of the fitting size; for example a fitting width of
            // 300 allows at most 1200.
            if (lNew.Width * cZoomUnit <= lFitting.Width * cMaxZoom &&
                lNew.Height * cZoomUnit <= lFitting.Height * cMaxZoom) {
                lImage.ImageRect.Bounds = lNew;
            }

            // Marked as changed even when the step was refused; it is saved when the toolbar
            // closes.
            fChangedImage = lImage;
            this.Invalidate (true);
        }

        /// <summary>
        /// Performs zoom out
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnZoomOut_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            EdPicture lPicture = GetPicture (lImage);
            if (lPicture == null) {
                return;
            }

            Rectangle lFitting = lImage.CalculateFittingRectangle (lPicture, lImage.SourceRotation);
            int lZoomStep = cZoomStepBig; // 10%
            if (Control.ModifierKeys == Keys.Shift) {
                lZoomStep = cZoomStepSmall; // 1% pri drzeni Shift
            }

            lImage.FreeFitting = true;
            Rectangle lNew = lImage.ImageRect.Bounds;
            // Shrinking mirrors zoom in: width 400 at 10% loses 20 per side to 360, and the step
            // is refused below 10% of the fitting size.
            lNew.Inflate (-(lNew.Width * lZoomStep) / 200, -(lNew.Height * lZoomStep) / 200);
            if (lNew.Width * cZoomUnit >= lFitting.Width * cMinZoom &&
                lNew.Height * cZoomUnit >= lFitting.Height * cMinZoom) {
                lImage.ImageRect.Bounds = lNew;
            }

            fChangedImage = lImage;
            this.Invalidate (true);
        }

        /// <summary>
        /// Image zoom to frame fit
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnZoom2Fit_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            // Here the cache is queried directly with the image data ID, not through GetPicture.
            int lImageDataID = (int) lImage.ImageDataID;

            EdPicture lPicture = EdPictures.PicturesCache.GetPicture (lImageDataID);
            if (lPicture != null) {
                // Turning FreeFitting off lets the image be fitted into its frame again, as it is
                // after placement.
                lImage.FreeFitting = false;
                lImage.PerformFitting (lPicture, lImage.SourceRotation);
            }

            fChangedImage = lImage;
            this.Invalidate (true);
        }

        /// <summary>
        /// Starts move mode (Picture Hand)
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnHand_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            // Hand mode starts with the toolbar hidden and the canvas holding the mouse capture.
            // Mouse down on the selected image then starts the drag, mouse up or capture loss ends
            // it, and the toolbar comes back.
            fPictureMoveMode = true;
            lImage.FreeFitting = true;
            fToolStrip.Hide ();
            ucoCanvas.Capture = true;
        }

        /// <summary>
        /// Performs rotation
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnRotateCCW_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            EdPicture lPicture = GetPicture (lImage);
            if (lPicture == null) {
                return;
            }

            // The page record and its container page are looked up before the rotation so the
            // page's variant can be adjusted.
            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check (lImage.PageID);
            EdContainerPageItem lCntPage = fMultiPage.PageByPosX_Check (lImage.PagePosX);

            enEdRotation lNewRot = lImage.SourceRotation;

            // Rotation replaces any manual zoom or pan: FreeFitting is cleared and the image is
            // fitted again for the new orientation.
            lNewRot = EdCommon.RotateCCW (lImage.SourceRotation);

            lImage.SourceRotation = lNewRot;
            lImage.FreeFitting = false;

            // With automatic variants the page layout is chosen again first, so the fitting below
            // uses the frame of the page as it stands after that choice.
            if (lPage.AutoVariants) {
                fMultiPage.SetProperVariant (lCntPage, lPage.Inteligence);
            }
            lImage.PerformFitting (lPicture, lImage.SourceRotation);

            // Like the other toolbar actions, the change is saved when the toolbar closes.
            fChangedImage = lImage;
            this.Invalidate (true);
        }

        /// <summary>
        /// Performs rotation
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnRotateCW_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            EdPicture lPicture = GetPicture (lImage);
            if (lPicture == null) {
                return;
            }


            // Same sequence as btnRotateCCW_Click, only turning the other way.
            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check (lImage.PageID);
            EdContainerPageItem lCntPage = fMultiPage.PageByPosX_Check (lImage.PagePosX);

            enEdRotation lNewRot = lImage.SourceRotation;

            lNewRot = EdCommon.RotateCW (lImage.SourceRotation);

            lImage.SourceRotation = lNewRot;
            lImage.FreeFitting = false;

            if (lPage.AutoVariants) {
                fMultiPage.SetProperVariant (lCntPage, lPage.Inteligence);
            }
            lImage.PerformFitting (lPicture, lImage.SourceRotation);

            fChangedImage = lImage;
            this.Invalidate (true);
        }

        /// <summary>
        /// Removes Picture from page
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">EventArgs</param>
        private void btnRemovePic_Click (object sender, EventArgs e)
        {
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            // The toolbar is hidden before the event, so the host's handling does not run with the
            // toolbar still open, and hidden again afterwards.
            HideToolStrip ();
            if (UnplaceImage != null) {
                UnplaceImage (lImage);
            }
            HideToolStrip ();
        }

        private void ucoCanvas_Paint (object sender, PaintEventArgs e)
        {
            // The designer has no loaded spread or configuration, so painting is skipped there.
            if (DesignMode) {
                return;
            }

            // Preview mode draws the book edges before the pages and the shading after them, so
            // pages cover the edge images and the shading lies on top of the pages.
            if (fCoordinateConvertor.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) {
                // The spread rectangle is extended by one pixel at top and bottom so the edge
                // images and border lines meet the page edge.
                Rectangle lSpreadImageRect = Rectangle.Inflate (fContainerPixBounds, 0, 1);
                Rectangle lImageRect = lSpreadImageRect;
                // Width of one album page: the spread width minus ShelfBackWidth, halved.
                int lAlbumImageWidth = (lSpreadImageRect.Width - ShelfBackWidth ()) / 2;
                // stinovani strany

                if (fPreviewPageMode == enPreviewPageMode.Normal) {
                    // Open book: a bottom strip starting 24 pixels above the spread bottom and
                    // spanning both side images, then the left and right edge images beside the
                    // spread.
                    Rectangle lRect = lSpreadImageRect;
                    //stinovani spreadu tintovanym pozadim (vizualni depth)
                    lRect.Y = lRect.Bottom - 24;
                    lRect.Height = Zendavio.Phobo.Properties.Resources.previewbook_bottom.Height;
                    lRect.X -= Zendavio.Phobo.Properties.Resources.previewbook_left.Width;
                    lRect.Width += Zendavio.Phobo.Properties.Resources.previewbook_left.Width + Zendavio.Phobo.Properties.Resources.previewbook_right.Width;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_bottom, lRect);
                    lRect = lSpreadImageRect;
                    lRect.Width = Zendavio.Phobo.Properties.Resources.previewbook_left.Width;
                    lRect.X -= lRect.Width;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_left, lRect);
                    lRect.Width = Zendavio.Phobo.Properties.Resources.previewbook_right.Width;
                    lRect.X = lSpreadImageRect.Right;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_right, lRect);
                } else if (fPreviewPageMode == enPreviewPageMode.First) {
                    // First page: only the right half is shown, so the decoration is drawn round
                    // the right page only.
                    lImageRect.X += lImageRect.Width - lAlbumImageWidth;
                    lImageRect.Width = lAlbumImageWidth;

                    Rectangle lRect = lImageRect;
                    lRect.Y = lRect.Bottom - 13;
                    lRect.Height = Zendavio.Phobo.Properties.Resources.previewbook_closed_bottomright.Height;
                    lRect.Width += Zendavio.Phobo.Properties.Resources.previewbook_closed_right.Width;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_closed_bottomright, lRect);

                    //stinovani stranek tmavou caravou
                    lRect = lImageRect;
                    lRect.Width = Zendavio.Phobo.Properties.Resources.previewbook_closed_right.Width;
                    lRect.X = lImageRect.Right;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_closed_right, lRect);
                } else if (fPreviewPageMode == enPreviewPageMode.Last) {
                    // Last page: only the left half is shown, so the decoration is drawn to its
                    // left.
                    lImageRect.Width = lAlbumImageWidth;

                    Rectangle lRect = lImageRect;
                    lRect.Y = lRect.Bottom - 13;
                    lRect.Height = Zendavio.Phobo.Properties.Resources.previewbook_closed_bottomright.Height;
                    lRect.X -= Zendavio.Phobo.Properties.Resources.previewbook_closed_left.Width;
                    lRect.Width += Zendavio.Phobo.Properties.Resources.previewbook_closed_left.Width;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_closed_bottomleft, lRect);

                    lRect = lImageRect;
                    lRect.X -= Zendavio.Phobo.Properties.Resources.previewbook_closed_left.Width;
                    lRect.Width = Zendavio.Phobo.Properties.Resources.previewbook_closed_left.Width;
                    e.Graphics.DrawImage (Zendavio.Phobo.Properties.Resources.previewbook_closed_left, lRect);
                }

                // rovna cara
                using (SolidBrush lSB = new SolidBrush (Color.FromArgb (215, 215, 215))) {
                    // Draws one-pixel lines along the top and bottom of the shown page area.
                    int lYBottom = lImageRect.Bottom - 1;
                    lImageRect.Height = 1;
                    e.Graphics.FillRectangle (lSB, lImageRect);
                    lImageRect.Y = lYBottom;
                    lImageRect.Height = 1;
                    e.Graphics.FillRectangle (lSB, lImageRect);
                }
            }

            // The container position is the spread's millimetre origin shifted by the pixel offset
            // of fContainerPixBounds, so the components are drawn at the place ZoomView chose.
            fCoordinateConvertor.ContainerPosition.X = fMultiPage.LeftExtent + fCoordinateConvertor.PixToMMX (fContainerPixBounds.X);
            fCoordinateConvertor.ContainerPosition.Y = fMultiPage.TopExtent + fCoordinateConvertor.PixToMMX (fContainerPixBounds.Y);
            // The graphics object is lent to the convertor only for this paint and cleared in
            // finally, so it is not kept after the paint event ends.
            fCoordinateConvertor.Graphics = e.Graphics;
            try {
                fMultiPage.Paint (fCoordinateConvertor, fCoordinateConvertor.DrawingMode);
            } finally {
                fCoordinateConvertor.Graphics = null;
            }

            if (fCoordinateConvertor.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview) {
                // Shading after the pages: the open book gets the spine shade; first and last page
                // modes paint the unused half over with the background colour and add a dark line
                // with a fading shadow at the spine.
                Rectangle lSpreadImageRect = fContainerPixBounds;
                lSpreadImageRect.Height += 1;
                Rectangle lImageRect = lSpreadImageRect;
                int lAlbumImageWidth = (lSpreadImageRect.Width - ShelfBackWidth ()) / 2;
                int lLimbCenterPosX = lSpreadImageRect.X + lSpreadImageRect.Width / 2;
                if (fPreviewPageMode == enPreviewPageMode.Normal) {
                    // The shade bitmap is scaled to the spread height and placed so its column
                    // 307, scaled, falls on the spread centre.
                    int lShadeWidth = (307 * lSpreadImageRect.Height) / fBookShade.Height;
                    lSpreadImageRect.Width = fBookShade.Width * lSpreadImageRect.Height / fBookShade.Height;
                    lSpreadImageRect.X = lLimbCenterPosX - lShadeWidth;
                    DrawImageAlpha (e.Graphics, fBookShade, lSpreadImageRect, CalcAlpha ());
                } else if (fPreviewPageMode == enPreviewPageMode.First) {
                    // mezera mezi strankama
                    // zastineni nepouziteho mista pro album
                    using (SolidBrush lBackBrush = new SolidBrush (this.BackColor)) {
                        // The left part, up to the start of the right album page, is filled with
                        // the background colour; a 2-pixel line and an 8-pixel gradient fading to
                        // the right follow at its edge.
                        lSpreadImageRect.Width -= lAlbumImageWidth;
                        e.Graphics.FillRectangle (lBackBrush, lSpreadImageRect);
                        lImageRect.X = lSpreadImageRect.Right;
                        lImageRect.Width = 2;
                        lBackBrush.Color = Color.FromArgb (200, 106, 106, 106);
                        e.Graphics.FillRectangle (lBackBrush, lImageRect);

                        lImageRect.X += 2;
                        lImageRect.Width = 8;
                        using (LinearGradientBrush lShadeBrush = new LinearGradientBrush (lImageRect, Color.FromArgb (200, 111, 111, 111), Color.FromArgb (0, 247, 247, 247), LinearGradientMode.Horizontal)) {
                            e.Graphics.FillRectangle (lShadeBrush, lImageRect);
                        }
                    }
                } else  if (fPreviewPageMode == enPreviewPageMode.Last) {
                    // mezera mezi strankama
                    using (SolidBrush lBackBrush = new SolidBrush (this.BackColor)) {
                        // The right part, after the left album page, is filled with the background
                        // colour; the 8-pixel gradient darkens toward the spine and ends in the
                        // 2-pixel line.
                        lSpreadImageRect.X += lAlbumImageWidth;
                        lSpreadImageRect.Width -= lAlbumImageWidth;
                        e.Graphics.FillRectangle (lBackBrush, lSpreadImageRect);
                        lImageRect.X += lAlbumImageWidth-10;
                        lImageRect.Width = 8;

                        using (LinearGradientBrush lShadeBrush = new LinearGradientBrush (lImageRect, Color.FromArgb (0, 247, 247, 247), Color.FromArgb (200, 111, 111, 111), LinearGradientMode.Horizontal)) {
                            e.Graphics.FillRectangle (lShadeBrush, lImageRect);
                        }
                        lImageRect.X += 8;
                        lImageRect.Width = 2;
                        lBackBrush.Color = Color.FromArgb (200, 106, 106, 106);
                        e.Graphics.FillRectangle (lBackBrush, lImageRect);
                    }
                }
            } else if (fCoordinateConvertor.DrawingMode == EdCoordinateConvertor.enDrawingMode.Edit && fMultiPage.Pages.Count > 1) {
                Rectangle lSpreadImageRect = fContainerPixBounds;
                int lLimbCenterPosX = lSpreadImageRect.X + lSpreadImageRect.Width / 2;

                int lShadeWidth = (307 * lSpreadImageRect.Height) / fBookShade.Height;
                lSpreadImageRect.Width = fBookShade.Width * lSpreadImageRect.Height / fBookShade.Height;
                lSpreadImageRect.X = lLimbCenterPosX - lShadeWidth;
                DrawImageAlpha (e.Graphics, fBookShade, lSpreadImageRect, CalcAlpha ());
            }
        }

        private int ShelfBackWidth ()
        {
            // Pixel width of the spine gap: container pixel width × 6000 / fMultiPage.Width.
            return fContainerPixBounds.Width * 6 * 1000 /
                (fMultiPage.Width);
        }

        private void DrawImageAlpha (Graphics aGraphics, Bitmap aBitmap, Rectangle aRect, float aAlpha)
        {
            // Resizing fBookShade is costly, so the scaled copy is kept and rebuilt only when the
            // target size differs from the last one.
            if (fBookShadeSized == null || fBookShadeSized.Width != aRect.Width || fBookShadeSized.Height != aRect.Height) {
                fBookShadeSized = new Bitmap (fBookShade, aRect.Width, aRect.Height);
            }

            //create new color matrix
            ColorMatrix cm = new ColorMatrix ();
            // The identity colour matrix with Matrix33 set to the alpha scales only the alpha
            // channel, so the shade is drawn with that opacity and its colours unchanged.
            cm.Matrix00 = cm.Matrix11 = cm.Matrix22 = cm.Matrix44 = 1;
            cm.Matrix33 = aAlpha;

            //create image attributes
            using (ImageAttributes ia = new ImageAttributes ()) {
                ia.SetColorMatrix (cm);
                aGraphics.DrawImage (fBookShadeSized, aRect, 0, 0, aRect.Width, aRect.Height, GraphicsUnit.Pixel, ia);
            }
        }

        private float CalcAlpha ()
        {
            // Sums above 150 draw the shade fully opaque. Below that the opacity rises with the
            // square of the sum from 0.3 to 1.0; for example 75 gives 0.3 + 0.25 × 0.7 = 0.475,
            // and 0 gives 0.3.
            if (fColorSum > 150) {
                return 1.0f;
            } else {
                return 0.3f + ((float) (fColorSum * fColorSum) / (150.0f * 150.0f)) * (1.0f - 0.3f);
            }
        }

        private void _MouseClickPrev (object sender, MouseEventArgs e)
        {
            if (PageMouseClick != null) {
                // Reports which half of the canvas was clicked.
                PageMouseClick (e.X > ucoCanvas.Width / 2);
            }
        }

        private void _MouseClick (object sender, MouseEventArgs e)
        {
            // A click that ends hand-move mode or a cancelled drag is not a selection; the cancel
            // flag is cleared here so only one click is swallowed.
            if (fPictureMoveMode || fInCancelMove) {
                fInCancelMove = false;
                return;
            }

            // The clicked component, or null for empty space, becomes the current component for
            // the toolbar and menu actions.
            EdComponent lComponent = GetEditableItemOnMousePosition (e.Location);
            MultiPage.CurrentComponent = lComponent;

            if (e.Button == MouseButtons.Left) {
                if (lComponent != null) {
                    MultiPage.CurrentComponent = lComponent;

                    EdPhoboText lTextBox = lComponent as EdPhoboText;
                    if (lTextBox != null) {
                        // Read-only publications show the reason instead of opening an editor or
                        // toolbar.
                        if (DataPublication.GPublication.ReadOnly) {
                            CallaViaUtilities.ShowReadOnlyReason (DataPublication.GPublication);
                            return;
                        }
                        EditText (lTextBox);
                        return;
                    }

                    EdPhoboImage lImage = lComponent as EdPhoboImage;
                    if (lImage != null) {
                        if (DataPublication.GPublication.ReadOnly) {
                            CallaViaUtilities.ShowReadOnlyReason (DataPublication.GPublication);
                            return;
                        }
                        int? lImageDataID = lImage.ImageDataID;
                        // Frames without a cached picture (null or non-negative data ID) get no
                        // toolbar.
                        if (lImageDataID == null || lImageDataID >= 0) {
                            return;
                        }

                        // A click that just closed this image's toolbar must not reopen it; the
                        // flags are reset so the next click opens it again.
                        if (fCloseToolStrip && fToolStripVisibleImageGUID == lImage.ID) {
                            fCloseToolStrip = false;
                            fToolStripVisibleImageGUID = String.Empty;
                            return;
                        }

                        Point lLoc = GetToolStripLocation (e);
                        ShowToolStrip (tlbImage, lLoc);

                        fToolStripVisibleImageGUID = lImage.ID;
                        // A new toolbar session starts with no pending change.
                        fChangedImage = null;
                        fToolStripLocation = lLoc;
                    }
                }
            } else if (e.Button == MouseButtons.Right) {
                // Right click opens the page menu only over a page. Items are shown or hidden by
                // the kind of component under the mouse and, for images, by the picture's offline
                // state.
                EdContainerPageItem lCntPage = GetPageOnMousePosition (e.Location);
                if (lCntPage != null) {
                    // The page position is stored in the Tag and read back by
                    // mniSetPageTemplate_Click.
                    mniSetPageTemplate.Tag = lCntPage.PagePosX;
                    mniSetPageTemplate.Enabled = (CanChangeTemplate != null) && CanChangeTemplate (lCntPage.PagePosX);

                    bool lTextPic = lComponent is EdPhoboText;
                    mniEditText.Visible = lTextPic;
                    mniEditText.Enabled = !DataPublication.GPublication.ReadOnly;

                    bool lImagePic = false, lImagePicMissing = false, lImagePicManagable = false;
                    EdPhoboImage lPhoboImage = lComponent as EdPhoboImage;
                    if (lPhoboImage != null) {
                        int? lImageDataID = lPhoboImage.ImageDataID;
                        lImagePic = lImageDataID != null && lImageDataID < 0;
                        if (lImagePic) {
                            EdPicture lPicture = EdPictures.PicturesCache.GetPicture ((int) lPhoboImage.ImageDataID);
                            if (lPicture != null) {
                                var lStateInfo = lPicture.StateInfoByOimID (lPhoboImage.OimID.Value);
                                // A missing file shows the find item; a rotation difference shows
                                // the placement check item.
                                lImagePicMissing = lStateInfo.OimState == enOfflineImageState.ErrFindMissingFile;
                                lImagePicManagable = lStateInfo.OimState == enOfflineImageState.ErrRotationDifference;
                            }
                        }
                    }
                    mniPicFindMissing.Visible = lImagePicMissing;
                    mniPicCheckPlacement.Visible = lImagePicManagable;
                    mniPicOpen.Visible = lImagePic;
                    mniPicOpenFolder.Visible = lImagePic;
                    mniPicProperties.Visible = lImagePic;
                    // The separator is shown only when at least one component item is shown above
                    // it.
                    mniSeparator1.Visible = lTextPic || lImagePic;

                    pumPage.Show ((sender as Control).PointToScreen (e.Location));
                }
            }
        }

        private void _MouseDown (object sender, MouseEventArgs e)
        {
            EdComponent lComponent = GetEditableItemOnMousePosition (e.Location);
            // The press position and component are remembered so _MouseMove can start a drag once
            // the mouse leaves the drag threshold over the same component.
            fHitPoint = e.Location;
            fHitPointComponentID = String.Empty;
            if (lComponent != null) {
                fHitPointComponentID = lComponent.ID;
            }

            // In hand mode a press on the selected image starts panning from its current
            // rectangle; a press anywhere else leaves hand mode and saves the pending change.
            if (fPictureMoveMode) {
                if (lComponent != null
                    && lComponent == fMultiPage.CurrentComponent
                    && lComponent is EdPhoboImage) {
                    
                    fStartImageRect = (lComponent as EdPhoboImage).ImageRect.Bounds;
                    Cursor = new Cursor (new MemoryStream (Zendavio.Phobo.Properties.Resources.Cursor_Hand));
                    return;
                }
                fPictureMoveMode = false;
                Cursor = Cursors.Default;
                if (fChangedImage != null && SaveImageChanges != null) {
                    SaveImageChanges (fChangedImage);
                    fChangedImage = null;
                    fPictureMoveMode = false;
                }
            }
        }

        private void _MouseMove (object sender, MouseEventArgs e)
        {
            // Hand mode: with the left button down the image rectangle follows the mouse; without
            // it only the cursor shows whether the mouse is over the selected image.
            if (fPictureMoveMode) {
                if (e.Button == MouseButtons.Left) {
                    Cursor = new Cursor (new MemoryStream (Zendavio.Phobo.Properties.Resources.Cursor_Hand2));
                    if (fMultiPage.CurrentComponent is EdPhoboImage) {
                        EdPhoboImage lImage = fMultiPage.CurrentComponent as EdPhoboImage;
                        Point lHitPointMM = fCoordinateConvertor.ViewPortPixToMM (fHitPoint);
                        Point lCurrentPointMM = fCoordinateConvertor.ViewPortPixToMM (e.Location);
                        // Both points are normalised by the image before the difference is taken,
                        // so the rectangle moves in the image's own coordinates.
                        lHitPointMM = lImage.NormalizePoint (lHitPointMM);
                        lCurrentPointMM = lImage.NormalizePoint (lCurrentPointMM);
                        Rectangle lNewRect = fStartImageRect;
                        // Example: press at image point (10, 10) and current point (25, 5) move
                        // the start rectangle by (15, -5).
                        lNewRect.Offset (lCurrentPointMM.X - lHitPointMM.X, lCurrentPointMM.Y - lHitPointMM.Y);
                        lImage.ImageRect.Bounds = lNewRect;

                        fChangedImage = lImage;
                    }
                    // Refresh paints at once, so the image follows the mouse without waiting for
                    // idle.
                    this.Refresh ();
                } else {
                    EdComponent lMoveComponent = GetEditableItemOnMousePosition (e.Location);
                    if (lMoveComponent != null && lMoveComponent == fMultiPage.CurrentComponent) {
                        Cursor = new Cursor (new MemoryStream (Zendavio.Phobo.Properties.Resources.Cursor_Hand));
                    } else {
                        Cursor = Cursors.Default;
                    }
                }
                return;
            }

            EdComponent lComponentOnMousePosition = GetEditableItemOnMousePosition (e.Location);

            // Tooltip support receives the point in control coordinates along with the component
            // under the mouse, or null.
            if (TipSupport_MouseMove != null) {
                Point lPoint = PointToClient ((sender as Control).PointToScreen (e.Location));
                if (lComponentOnMousePosition != null) {
                    TipSupport_MouseMove (lComponentOnMousePosition, lPoint);
                } else {
                    TipSupport_MouseMove (null, lPoint);
                }
            }

            // A drag needs the left button held over the same component that was under the mouse
            // at the press.
            if (e.Button != MouseButtons.Left || lComponentOnMousePosition == null || fHitPointComponentID != lComponentOnMousePosition.ID) {
                return;
            }

            // The threshold rectangle is the system drag size centred on the press point; moves
            // inside it do not start a drag.
            Rectangle lHitRect = new Rectangle (new Point (fHitPoint.X - SystemInformation.DragSize.Width / 2,
                fHitPoint.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);
            if (lHitRect.Contains (e.Location) || lComponentOnMousePosition == null) {
                return;
            }

            if (lComponentOnMousePosition == null || !(lComponentOnMousePosition is EdPhoboImage)) {
                return;
            }

            int? lImageDataID = (lComponentOnMousePosition as EdPhoboImage).ImageDataID;
            // Only frames holding a cached picture (negative data ID) can be dragged.
            if (lImageDataID == null || lImageDataID >= 0) {
                return;
            }

            // Clearing the ID means one press starts at most one drag.
            fHitPointComponentID = String.Empty;
            EdPhoboImageDragSource lPhoboImageSource = new EdPhoboImageDragSource ();
            lPhoboImageSource.Image = lComponentOnMousePosition as EdPhoboImage;
            lPhoboImageSource.MultiPage = MultiPage;

            EdPicture lPicture = EdPictures.PicturesCache.GetPicture ((int) lPhoboImageSource.Image.ImageDataID);
            if (lPicture != null) {
                Bitmap lBitmap = lPicture.GetDragBitmap (ApplicationConfig.cDragBitmapSize, lPhoboImageSource.Image.SourceRotation);
                try {
                    // The drag image is centred on the cursor; the bitmap is disposed in finally
                    // once DoDragDrop returns, even if it throws.
                    DragSourceHelper.DoDragDrop (
                        this,
                        lBitmap,
                        new Point (lBitmap.Width / 2, lBitmap.Height / 2),
                        DragDropEffects.Move | DragDropEffects.Link,
                        lPhoboImageSource);
                } finally {
                    if (lBitmap != null) {
                        lBitmap.Dispose ();
                    }
                }
            }
        }

        private void _MouseUp (object sender, MouseEventArgs e)
        {
            if (fPictureMoveMode) {
                // Ending hand mode shows the toolbar again beside the release point; the pending
                // change is saved when it later closes.
                fToolStrip.Show (this, GetToolStripLocation (e));
                fToolStrip.Focus ();
            }
            fHitPointComponentID = String.Empty;
            fPictureMoveMode = false;
            Cursor = Cursors.Default;
        }

        private void _MouseLeave (object sender, EventArgs e)
        {
            if (TipSupport_MouseLeave != null) {
                TipSupport_MouseLeave ();
            }
        }

        private void _MouseEnter (object sender, EventArgs e)
        {
            if (TipSupport_MouseEnter != null) {
                TipSupport_MouseEnter ();
            }
        }

        private void _MouseCaptureChanged (object sender, EventArgs e)
        {
            // Capture lost during hand mode, as when a key releases it, puts the toolbar back
            // where it last was and leaves hand mode.
            if (fPictureMoveMode) {
                fToolStrip.Show (this, fToolStripLocation);
                fToolStrip.Focus ();
                fPictureMoveMode = false;
                Cursor = Cursors.Default;
            }
        }

        private void _KeyDown (object sender, KeyEventArgs e)
        {
            // Any key while the canvas holds capture ends the hand drag. If the left button is
            // still down the image returns to its start rectangle and the click that follows the
            // release is ignored.
            if (ucoCanvas.Capture) {
                fInCancelMove = MouseButtons == MouseButtons.Left;
                if (fInCancelMove && fMultiPage.CurrentComponent is EdPhoboImage) {
                    EdPhoboImage lImage = fMultiPage.CurrentComponent as EdPhoboImage;
                    lImage.ImageRect.Bounds = fStartImageRect;
                    this.Refresh ();
                }
                // Releasing capture raises MouseCaptureChanged, which shows the toolbar again and
                // leaves hand mode.
                ucoCanvas.Capture = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Performs DragEnter event
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">Event arguments</param>
        private void _DragEnter (object sender, DragEventArgs e)
        {
            try {
                String lTitle = null, lDescription = null;
                // Drops are refused unless the point is over an image frame and the data is an
                // album picture or an image dragged from a spread.
                e.Effect = DragDropEffects.None;
                Point lViewPoint = (sender as Control).PointToClient (new Point (e.X, e.Y));

                EdComponent lComponent = GetEditableItemOnMousePosition (lViewPoint);
                if (lComponent != null) {
                    EdPhoboImage lImage = lComponent as EdPhoboImage;
                    if (lImage != null) {
                        if (e.Data.GetDataPresent (typeof (AlbumPicture))) {
                            e.Effect = DragDropEffects.Move;
                            lTitle = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_VlozitSnimekDoStrany;
                            // The drop description names the page position of this spread.
                            lDescription = DataPublication.GPublicationMultiPageList.PagePosString (MultipageIndex);
                        } else if (e.Data.GetDataPresent (typeof (EdPhoboImageDragSource))) {
                            e.Effect = DragDropEffects.Move;
                            lTitle = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_PresunoutSnimekNaStranu;
                            lDescription = DataPublication.GPublicationMultiPageList.PagePosString (MultipageIndex);
                        }
                    }
                }
                // Remembered so DragOver only restarts the helper's feedback when the effect
                // changes.
                fLastEffect = e.Effect;
                DropTargetHelper.DragEnter (sender as Control, e.Data, new Point (e.X, e.Y), e.Effect, lTitle, lDescription);
            } catch (Exception ex) {
                // Exceptions are logged and not rethrown, so a failure here does not break the
                // drag.
                Zendavio.Common.ApplicationLog.LogException (ex);
            }
        }

        /// <summary>
        /// Performs DragOver event
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">Event arguments</param>
        private void _DragOver (object sender, DragEventArgs e)
        {
            try {
                String lTitle = null, lDescription = null;
                e.Effect = DragDropEffects.None;
                Point lViewPoint = (sender as Control).PointToClient (new Point (e.X, e.Y));

                EdComponent lComponent = GetEditableItemOnMousePosition (lViewPoint);
                // Unlike DragEnter, any editable component under the point is accepted here, not
                // only image frames.
                if (lComponent != null) {
                    if (e.Data.GetDataPresent (typeof (AlbumPicture))) {
                        e.Effect = DragDropEffects.Move;
                        lTitle = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_VlozitSnimekDoStrany;
                        lDescription = DataPublication.GPublicationMultiPageList.PagePosString (MultipageIndex);
                    } else if (e.Data.GetDataPresent (typeof (EdPhoboImageDragSource))) {
                        e.Effect = DragDropEffects.Move;
                        lTitle = Zendavio.Phobo.Properties.Resources.ucSpreadEditor_PresunoutSnimekNaStranu;
                        lDescription = DataPublication.GPublicationMultiPageList.PagePosString (MultipageIndex);
                    }
                }

                // When the effect changes the helper is left and entered again so the new title
                // and description appear.
                if (fLastEffect == e.Effect) {
                    DropTargetHelper.DragOver (new Point (e.X, e.Y), e.Effect);
                } else {
                    fLastEffect = e.Effect;
                    DropTargetHelper.DragLeave (sender as Control);
                    DropTargetHelper.DragEnter (sender as Control, e.Data, new Point (e.X, e.Y), e.Effect, lTitle, lDescription);
                    DropTargetHelper.DragOver (new Point (e.X, e.Y), e.Effect);
                }
            } catch (Exception ex) {
                Zendavio.Common.ApplicationLog.LogException (ex);
            }
        }

        /// <summary>
        /// Performs drag'n'drop action
        /// </summary>
        /// <param name="sender">Invoking object</param>
        /// <param name="e">Event argument</param>
        private void _DragDrop (object sender, DragEventArgs e)
        {
            // The read-only notice is deferred until the drag helper has finished the drop, so no
            // message box opens while the drop is still in progress.
            bool lShowReadOnlyMessageBox = false;
            try {
                e.Effect = DragDropEffects.None;

                try {
                    Point lViewPoint = (sender as Control).PointToClient (new Point (e.X, e.Y));

                    EdComponent lComponent = GetEditableItemOnMousePosition (lViewPoint);
                    if (lComponent != null) {
                        EdPhoboImage lImage = lComponent as EdPhoboImage;
                        if (lImage != null) {
                            if (DataPublication.GPublication.ReadOnly) {
                                lShowReadOnlyMessageBox = true;
                            } else if (e.Data.GetDataPresent (typeof (AlbumPicture))) {
                                e.Effect = DragDropEffects.Move;
                                // The dropped object is taken from DragDropData.Data, not from
                                // e.Data.
                                AlbumPicture lAlbumPicture = (AlbumPicture) DragDropData.Data;
                                if (PlaceImage != null) {
                                    PlaceImage (lAlbumPicture, lImage);
                                }
                            } else if (e.Data.GetDataPresent (typeof (EdPhoboImageDragSource))) {
                                e.Effect = DragDropEffects.Move;
                                EdPhoboImageDragSource lPhoboImageSource = (EdPhoboImageDragSource) DragDropData.Data;
                                if (lPhoboImageSource != null) {
                                    // Dropping an image onto its own frame on the same page
                                    // changes nothing, so no event is raised.
                                    if (lPhoboImageSource.Image.PageID != lImage.PageID || lPhoboImageSource.Image.ID != lImage.ID) {
                                        if (ChangeImagePlacement != null) {
                                            ChangeImagePlacement (lPhoboImageSource, lImage);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally {
                    // The helper is always told about the drop, even when placing fails, so its
                    // drag image is cleared.
                    DropTargetHelper.Drop (e.Data, new Point (e.X, e.Y), e.Effect);
                }
                if (lShowReadOnlyMessageBox) {
                    CallaViaUtilities.ShowReadOnlyReason (DataPublication.GPublication);
                }
            } catch (Exception ex) {
                // Any failure is logged and shown to the user.
                WinFormsUtils.LogAndShowException (ex);
            }
        }

        /// <summary>
        /// Performs DragLeave event
        /// </summary>
        /// <param name="sender">Invoking Object</param>
        /// <param name="e">Event parameters</param>
        private void _DragLeave (object sender, EventArgs e)
        {
            try {
                DropTargetHelper.DragLeave (sender as Control);
            } catch (Exception ex) {
                Zendavio.Common.ApplicationLog.LogException (ex);
            }
        }

        /// <summary>
        /// Returns component on mouse position
        /// </summary>
        /// <param name="aPosition">Mouse position</param>
        /// <returns>Found Component</returns>
        private EdComponent GetEditableItemOnMousePosition (Point aPosition)
        {
            if (fMultiPage == null) {
                return null;
            }

            // Mouse pixels are converted to spread millimetres, and the hit test is done by the
            // multipage model.
            Point lPosLogical = fCoordinateConvertor.ViewPortPixToMM (aPosition);
            EdComponent lComponent = fMultiPage.GetEditableComponent (lPosLogical);

            return lComponent;
        }

        /// <summary>
        /// Returns Page on mouse position
        /// </summary>
        /// <param name="aPosition">Mouse position</param>
        /// <returns>Found Page</returns>
        public EdContainerPageItem GetPageOnMousePosition (Point aPosition)
        {
            if (fMultiPage == null) {
                return null;
            }

            // Pages are tested in order in millimetres, and the first page containing the point is
            // returned.
            Point lPosLogical = fCoordinateConvertor.ViewPortPixToMM (aPosition);

            for (int j = 0; j < fMultiPage.Pages.Count; j++) {
                Rectangle lPageRect = new Rectangle (fMultiPage.Pages[j].Left, fMultiPage.Pages[j].Top,
                    fMultiPage.Pages[j].Width, fMultiPage.Pages[j].Height);

                if (lPageRect.Contains (lPosLogical)) {
                    return fMultiPage.Pages[j];
                }
            }

            return null;
        }

        #endregion
        #region Private Functions

        /// <summary>
        /// Opens an image or an image path in the default program of the operating system
        /// </summary>
        /// <param name="aPhoboImage">Phobo Image that is opened</param>
        /// <param name="aOpenPath">Determines whether the file or its path is opened</param>
        private void OpenImageOrPath (EdPhoboImage aPhoboImage, bool aOpenPath)
        {
            // Images without an offline ID or album entry are ignored.
            if (aPhoboImage == null || !aPhoboImage.OimID.HasValue) {
                return;
            }

            Zendavio.Phobo.BusLa.AlbumPicture lAlbumPicture = DataPublication.GPublication.AlbumPictures.FindByID (aPhoboImage.OimID.Value);
            if (lAlbumPicture == null) {
                return;
            }

            if (aOpenPath) {
                // For the folder, only the directory part of the file path is opened.
                WinFormsUtils.OpenPath (Path.GetDirectoryName (lAlbumPicture.FileName));
                return;
            } else {
                WinFormsUtils.OpenInDefaultProg (lAlbumPicture.FileName);
            }
        }

        /// <summary>
        /// Edits TextBox
        /// </summary>
        /// <param name="aTextBox">TextBox for editing</param>
        private void EditText (EdPhoboText aTextBox)
        {
            // Read-only publications are checked again here as well, since the menu item can call
            // this too.
            if (aTextBox == null || DataPublication.GPublication.ReadOnly) {
                return;
            }

            using (frmEditText frm = new frmEditText ()) {
                frm.MemoText = aTextBox.Text;
                // The dialog is filled with the current text and the publication's unplaced texts.
                frm.ReadUnplacedTexts (DataPublication.GPublication.PublicationID);

                if (frm.ShowDialog (Program.MainForm) == DialogResult.OK) {
                    DataPublicationPage lPublPage = DataPublication.GPublicationPageList.GetByID_Check (aTextBox.PageID);

                    // Trailing white space is trimmed before saving.
                    aTextBox.Text = frm.MemoText.TrimEnd ();
                    // Storing a non-empty text and saving the page XML happen in one transaction,
                    // so both are stored or neither is.
                    DatabaseAccess.DBClient.Query.ExecuteInTransaction (() =>
                        {
                            if (aTextBox.Text != String.Empty) {
                                frm.InsertText (aTextBox.Text, DataPublication.GPublication.PublicationID);
                            }

                            DataPublication.SavePublicationPageXML (aTextBox.PageID, fMultiPage,
                                DataPublication.CreateMultipageHelper (MultipageIndex, EdCoordinateConvertor.enDrawingMode.Edit));
                        });

                    // The page record is read again after the save so the spread card raised next
                    // shows the stored state.
                    lPublPage.ReRead ();
                    if (InvalidateSpreadCard != null) {
                        InvalidateSpreadCard (lPublPage);
                    }
                    this.Invalidate (true);
                }
            }
        }

        private void btnKeepPlacement_Click (object sender, EventArgs e)
        {
            // The placement is kept only after the user confirms with Yes.
            if (MessageBox.Show (Program.MainForm,
                Zendavio.Phobo.Properties.Resources.ucSpreadEditor_KeepPlacement,
                Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) != DialogResult.Yes) {
                return;
            }
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }
            int lOimID = lImage.OimID.Value;
            // The image is marked as checked, and the processing finished notification is raised
            // for its ID.
            DatabaseAccess.UpdateImageState (lOimID, enOfflineImageState.OkPlacementCheckDone);
            BusLa.ImageProcessing.TaskCreationFinished (this, new ImageProcessingTaskFinishedArgs (lOimID));
        }

        private void btnResetPlacement_Click (object sender, EventArgs e)
        {
            // Refits the image for its frame, choosing the page variant again first when the page
            // uses automatic variants, then marks the placement as checked like
            // btnKeepPlacement_Click.
            EdPhoboImage lImage = GetCurrentImage ();
            if (lImage == null) {
                return;
            }

            EdPicture lPicture = GetPicture (lImage);
            if (lPicture == null) {
                return;
            }

            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check (lImage.PageID);
            EdContainerPageItem lCntPage = fMultiPage.PageByPosX_Check (lImage.PagePosX);

            lImage.FreeFitting = false;

            if (lPage.AutoVariants) {
                fMultiPage.SetProperVariant (lCntPage, lPage.Inteligence);
            }
            lImage.PerformFitting (lPicture, lImage.SourceRotation);

            fChangedImage = lImage;
            this.Invalidate (true);
            int lOimID = lImage.OimID.Value;
            DatabaseAccess.UpdateImageState (lOimID, enOfflineImageState.OkPlacementCheckDone);
            BusLa.ImageProcessing.TaskCreationFinished (this, new ImageProcessingTaskFinishedArgs (lOimID));
        }

        #endregion
        #region Public Types

        /// <summary>
        /// Selects the book decoration in preview: Normal draws an open spread, First shows only
        /// the right page, and Last shows only the left page.
        /// </summary>
        public enum enPreviewPageMode
        {
            Normal = 0,
            First = 1,
            Last = 2,
        }

        #endregion
    }
}
