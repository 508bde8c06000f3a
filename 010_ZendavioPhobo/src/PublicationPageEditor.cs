/*
 * Shows one publication page for editing and lets the user act on its components with the mouse.
 * PageChanged builds the page model from the template page's XML, merges in the customized page
 * unless it is marked clear, and hands it to an inner designer control that ZoomView sizes and
 * centres inside a scrollable host. In Normal mode a click selects a component: a text box opens
 * an edit dialog and saves the page XML, while a picture frame gets a drop-down toolbar to zoom,
 * move, rotate or refit the picture. Picture changes collect in fChangedImage and go to
 * OnSaveImageChanges when the toolbar closes, or when move mode ends by a press elsewhere. Picture
 * frames can also be dragged onto one another, or receive pictures dropped from outside.
 */
using System;
using System.Windows.Forms;
using Zendavio.SQL.Calroren;
using Zendavio.SQL.Module;
using Zendavio.Controls;
using Zendavio.Common;
using Zendavio.BrimeRel;
using System.Drawing;
using Zendavio.Phobo.Wizard;
using DevExpress.XtraEditors;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Raised when the user has moved, zoomed or rotated a picture in its frame; the handler stores
    /// the change.
    /// </summary>
    public delegate void SaveImageChanges(EdPhoboImage aPhoboImage, DataPicture aDataPicture);

    /// <summary>
    /// The control owns the scrollable host, the inner designer control and a lazily built
    /// drop-down toolbar. All editing state lives in the fields below and is shared by the mouse,
    /// keyboard, toolbar and drag-and-drop handlers.
    /// </summary>
    public class PublicationPageEditor : XtraUserControl
    {
        /// <summary>
        /// Zoom limits are percentages of the picture's fitted rectangle, and cZoomUnit is the 100
        /// they are measured against. With cMaxZoom 400 and cMinZoom 40, a picture may grow to four
        /// times its fitted size or shrink to two fifths of it.
        /// </summary>
        private const int cZoomUnit = 100;
        private const int cMaxZoom = 400;
        private const int cMinZoom = 40;
        /// <summary>
        /// Percent by which one zoom-button click grows or shrinks the picture rectangle; holding
        /// Shift uses the small step.
        /// </summary>
        private const int cZoomStepBig = 10;
        private const int cZoomStepSmall = 1;

        /// <summary>
        /// Names of embedded cursor resources, looked up relative to this type's namespace. The
        /// first is shown while hovering over the selected frame in move mode, the second while the
        /// mouse button is held down to move.
        /// </summary>
        private const string cCursorHand = "Resources.Cursor_Hand.cur";
        private const string cCursorHand2 = "Resources.Cursor_Hand2.cur";

        /// <summary>
        /// Pixels reserved at the top of the view. GetFitPageZoom subtracts them from the height,
        /// and ZoomView uses them to shift the page in fit-to-page mode.
        /// </summary>
        private const int cInnerFitSpace = 17;

        /// <summary>
        /// Designer control that paints the page; it is the source of all mouse, key and drag
        /// events wired in SetDrawingMode.
        /// </summary>
        private EdDesignerControl fInnerPaintBox;
        /// <summary>
        /// Built on the first click on an editable picture frame and reused after that; it hosts
        /// the tlbImageEdit panel.
        /// </summary>
        private ToolStripDropDown fToolStrip;        
        private ToolStripControlHost fToolStripHost;

        /// <summary>
        /// Set by the hand button. It is cleared by mouse up, by loss of mouse capture, or by a
        /// press outside the selected image.
        /// </summary>
        private bool fPictureMoveMode = false;
        /// <summary>
        /// Set by OnKeyDown when a move is aborted with the left button held, so OnMouseClick
        /// ignores the click that follows, once.
        /// </summary>
        private bool fInCancelMove = false;
        /// <summary>
        /// Picture frame whose placement changed and has not yet been handed to OnSaveImageChanges;
        /// null when nothing is pending.
        /// </summary>
        private EdPhoboImage fChangedImage = null;
        /// <summary>
        /// Image bounds captured when a move starts. Every move step offsets from this rectangle,
        /// and a cancelled move restores it.
        /// </summary>
        private Rectangle fStartImageRect = new Rectangle();

        /// <summary>
        /// Where the toolbar was last shown, so it can be reshown at the same spot after move mode
        /// ends.
        /// </summary>
        private Point fToolStripLocation = new Point();

        // dragging
        private Point fHitPoint = new Point();
        /// <summary>
        /// True from a mouse press until a drag starts, so that one press starts at most one
        /// drag-and-drop operation.
        /// </summary>
        private bool fHitPointValid = false;

        private System.ComponentModel.IContainer components = null;
        private RDXScrollableControl sbcEditor;
        private PanelControl tlbImageEdit;
        private RDXButton btnRotateCW;
        private RDXButton btnRotateCCW;
        private RDXButton btnHand;
        private RDXButton btnZoomOut;
        private RDXButton btnZoomIn;
        private RDXButton btnReset;

        /// <summary>
        /// Raised with the changed frame and its DataPicture record. When no handler is attached,
        /// fChangedImage stays pending.
        /// </summary>
        public event SaveImageChanges OnSaveImageChanges;

        /// <summary>
        /// Page model shown by the inner control. ZoomView and GetCurrentImage check it for null
        /// before use.
        /// </summary>
        public EdContainerMultiPage MultiPage
        {
            get { return fInnerPaintBox.MultiPage; }
        }

        /// <summary>
        /// The inner control starts at 400 by 400 at the origin; ZoomView later sets its real
        /// bounds. Layout is suspended while it is added and is resumed in finally without forcing
        /// a layout pass.
        /// </summary>
        public PublicationPageEditor()
        {
            InitializeComponent();
            this.SuspendLayout();
            try
            {
                sbcEditor.BackColor = WizColor.LightGray;
                sbcEditor.Appearance.Options.UseBackColor = true;

                fInnerPaintBox = new EdDesignerControl();
                sbcEditor.Controls.Add(fInnerPaintBox);
                fInnerPaintBox.Size = new Size(400, 400);
                fInnerPaintBox.Location = new Point(0,0);
            }
            finally
            {
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Normal mode subscribes the full set of editing handlers, with DragEnter sharing
        /// OnDragOver so the drop effect is decided on entry as well. Preview mode turns off
        /// scrolling and dropping and only forwards clicks to the parent. Any other mode just sets
        /// the convertor.
        /// </summary>
        public void SetDrawingMode(EdCoordinateConvertor.enDrawingMode aMode)
        {
            fInnerPaintBox.CoordinateConvertor.DrawingMode = aMode;
            switch (aMode)
            {
                case EdCoordinateConvertor.enDrawingMode.Normal:
                    fInnerPaintBox.AllowDrop = true;
                    fInnerPaintBox.MouseClick += new MouseEventHandler(OnMouseClick);
                    fInnerPaintBox.MouseDown += new MouseEventHandler(OnMouseDown);
                    fInnerPaintBox.MouseMove += new MouseEventHandler(OnMouseMove);
                    fInnerPaintBox.MouseUp += new MouseEventHandler(OnMouseUp);
                    fInnerPaintBox.MouseCaptureChanged += new EventHandler(OnMouseCaptureChanged);
                    fInnerPaintBox.KeyDown += new KeyEventHandler(OnKeyDown);
                    fInnerPaintBox.DragDrop += new DragEventHandler(OnDragDrop);
                    fInnerPaintBox.DragOver += new DragEventHandler(OnDragOver);
                    fInnerPaintBox.DragEnter += new DragEventHandler(OnDragOver);
                    break;
                case EdCoordinateConvertor.enDrawingMode.Preview:
                    sbcEditor.AutoScroll = false;
                    fInnerPaintBox.AllowDrop = false;
                    fInnerPaintBox.MouseClick += new MouseEventHandler(OnMouseClickPreview);
                    break;
            }
        }

        /// <summary>
        /// The list returns two pages for the index. If r is present it is the template and l the
        /// customization. If only l exists, l serves as the template. If neither exists, the method
        /// returns and the current page model stays in place.
        /// </summary>
        public void PageChanged(DataPublicationPageList aPublicationPages, int aNewSelectedPage)
        {
            DataPublicationPage lPubPage_Template = null;
            DataPublicationPage lPubPage_Customized = null;
            DataPublicationPage r;
            DataPublicationPage l;

            // získání stran ze seznamu
            aPublicationPages.GetBothPages(aNewSelectedPage, out r, out l);
            if (r != null)
            {
                lPubPage_Template = r;
                if (l != null)
                {
                    lPubPage_Customized = l;
                }
            }
            else
            {
                if (l != null)
                {
                    lPubPage_Template = l;
                }
                else
                {
                    return;
                }
            }

            EdXMLReader lReader = new EdXMLReader();
            EdContainerMultiPage lMultiPage =
                (EdContainerMultiPage)lReader.ReadXML(lPubPage_Template.Xml);
            // Each component is tagged with the ID of the page it came from, so later saves such
            // as the text-box edit know which page's XML to write.
            lMultiPage.TagComponents(lPubPage_Template.ID);

            // The publication resolution is set on the convertor before the new model is assigned,
            // so the first paint uses the right DPI.
            fInnerPaintBox.CoordinateConvertor.PublicationDPI = 
                DataPublication.GPublication.PublicationResolution;

            // A customized page marked tkClear is skipped, and the template is shown alone.
            if (lPubPage_Customized != null && 
                lPubPage_Customized.Suitable != enPageTemplateSuitable.tkClear)
            {
                lReader = new EdXMLReader();
                EdContainerMultiPage lVariantMultiPage =
                    (EdContainerMultiPage)lReader.ReadXML(lPubPage_Customized.Xml);
                lVariantMultiPage.TagComponents(lPubPage_Customized.ID);

                lMultiPage.AddMultiPage(lVariantMultiPage);
            }

            fInnerPaintBox.MultiPage = lMultiPage;
        }

        #region Comopnent dragging events

        /// <summary>
        /// Every press records the hit point for drag detection. In move mode, a press on the
        /// selected picture frame starts a move from its current bounds. A press anywhere else ends
        /// move mode and hands any pending change to OnSaveImageChanges.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            fHitPoint = e.Location;
            fHitPointValid = true;

            if (fPictureMoveMode)
            {
                EdComponent lComponent = fInnerPaintBox.GetItemOnMousePosition(e.Location);
                if (lComponent != null &&                     
                    lComponent == MultiPage.CurrentComponent &&
                    lComponent is EdPhoboImage)
                {
                    fStartImageRect = (lComponent as EdPhoboImage).ImageRect.Bounds;
                    Cursor = new System.Windows.Forms.Cursor(this.GetType(), cCursorHand2);
                }
                else
                {
                    // cancel movement mode
                    fPictureMoveMode = false;
                    Cursor = Cursors.Default;
                    if (fChangedImage != null)
                    {
                        if (OnSaveImageChanges != null)
                        {
                            // The frame's OimID must match a record in the picture list; otherwise
                            // the save is aborted with an exception rather than saving against
                            // nothing.
                            DataPicture lDataPicture = PhoboSheet.PictureList.GetByOimID((int)fChangedImage.OimID);
                            if (lDataPicture == null)
                            {
                                throw new ApplicationException("Picture not found");
                            }

                            OnSaveImageChanges(fChangedImage, lDataPicture);
                            fChangedImage = null;
                            fPictureMoveMode = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In move mode with the left button held, the picture is shifted; without a button, only
        /// the cursor changes. Outside move mode, a left-button drag of a database picture frame
        /// starts drag-and-drop.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (fPictureMoveMode)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Cursor = new System.Windows.Forms.Cursor(this.GetType(), cCursorHand2);
                    if (this.MultiPage.CurrentComponent is EdPhoboImage)
                    {
                        EdPhoboImage lImage = MultiPage.CurrentComponent as EdPhoboImage;
                        // Both points are converted from viewport pixels to page units and then
                        // normalized by the image. The shift is always measured from the original
                        // hit point against fStartImageRect, so repeated moves do not build up
                        // error. For example, if the hit point maps to 5 and the pointer to 12,
                        // the rectangle sits 7 units from its start.
                        Point lStart = fInnerPaintBox.CoordinateConvertor.ViewPortPixToMM(fHitPoint);
                        Point lEnd = fInnerPaintBox.CoordinateConvertor.ViewPortPixToMM(e.Location);

                        lStart = lImage.NormalizePoint(lStart);
                        lEnd = lImage.NormalizePoint(lEnd);

                        // shifting image rectangle
                        Rectangle lShiftedRect = fStartImageRect;
                        lShiftedRect.Offset(lEnd.X - lStart.X, lEnd.Y - lStart.Y);
                        lImage.ImageRect.Bounds = lShiftedRect;

                        fChangedImage = lImage;
                    }
                    // The whole control repaints on each move step so the shifted picture shows at
                    // once.
                    Refresh();
                }
                else
                {
                    EdComponent lItem = fInnerPaintBox.GetItemOnMousePosition(e.Location);
                    if (lItem != null && 
                        lItem == MultiPage.CurrentComponent)
                    {
                        Cursor = new System.Windows.Forms.Cursor(this.GetType(), cCursorHand);
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                }
                // Returning here keeps a move-mode drag from also starting drag-and-drop.
                return;
            }

            if (!fHitPointValid)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // Read-only publications never start a drag.
            if (DataPublication.GPublication.ReadOnly)
                return;

            // check for drag start
            Rectangle lDragRect = new Rectangle(
                new Point(
                    fHitPoint.X - SystemInformation.DragSize.Width / 2,
                    fHitPoint.Y - SystemInformation.DragSize.Height / 2),
                SystemInformation.DragSize);

            // A drag starts only once the pointer leaves a DragSize box centred on the hit point.
            // With a 4 by 4 size and a hit at (100,100), the box is (98,98,4,4); a move to
            // (102,100) falls outside it because Contains excludes the right edge.
            if (!lDragRect.Contains(e.Location))
            {
                // can drag only images, which are from database
                EdComponent lComponent = fInnerPaintBox.GetItemOnMousePosition(e.Location);
                if (lComponent != null && lComponent is EdPhoboImage)
                {
                    int? lID = (lComponent as EdPhoboImage).ImageDataID;
                    if (lID.HasValue)
                    {
                        // Only negative image IDs may be dragged; this matches the negative-ID
                        // check in GetPicture and OnMouseClick.
                        if (lID < 0)
                        {
                            EdPhoboImageDragSource lSource = new EdPhoboImageDragSource();
                            lSource.Image = lComponent as EdPhoboImage;
                            lSource.MultiPage = this.MultiPage;

                            // DoDragDrop blocks until the drop finishes or is cancelled. The hit
                            // point is cleared afterwards so the same press cannot start a second
                            // drag.
                            DoDragDrop(lSource, DragDropEffects.Move | DragDropEffects.Link);
                            fHitPointValid = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releasing the button after a move brings the toolbar back where it was. Move mode and
        /// the cursor are reset on every release.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (fPictureMoveMode)
            {
                fToolStrip.Show(this, fToolStripLocation);
            }
            fPictureMoveMode = false;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loss of capture, for example when OnKeyDown releases it, also ends move mode and reshows
        /// the toolbar. This covers moves that end without a mouse-up on the paint box.
        /// </summary>
        private void OnMouseCaptureChanged(object sender, EventArgs e)
        {
            if (fPictureMoveMode)
            {
                fToolStrip.Show(this, fToolStripLocation);
                fPictureMoveMode = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Any key pressed while the paint box holds the mouse releases the capture. If the left
        /// button is down, the move is undone by restoring fStartImageRect, and fInCancelMove makes
        /// OnMouseClick skip the click that follows.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (fInnerPaintBox.Capture)
            {
                fInCancelMove = (MouseButtons == MouseButtons.Left);
                if (fInCancelMove && MultiPage.CurrentComponent is EdPhoboImage)
                {
                    EdPhoboImage lImage = this.MultiPage.CurrentComponent as EdPhoboImage;
                    lImage.ImageRect.Bounds = fStartImageRect;
                    Refresh();
                }
                fInnerPaintBox.Capture = false;
                e.Handled = true;
            }
        }

        #endregion

        #region onMouseClick

        /// <summary>
        /// Clicks that end a move or a cancelled move are swallowed first. Otherwise the component
        /// under the pointer becomes the current one and is edited by its kind.
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (fPictureMoveMode || fInCancelMove)
            {
                fInCancelMove = false;
                return;
            }

            EdComponent lComponent = fInnerPaintBox.GetItemOnMousePosition(e.Location);
            if (lComponent != null)
            {
                this.MultiPage.CurrentComponent = lComponent;
                EdPhoboText lTextBox = lComponent as EdPhoboText;

                // call textbox editor
                if (lTextBox != null && !DataPublication.GPublication.ReadOnly)
                {
                    using (FormEditTextBox lEditor = new FormEditTextBox())
                    {
                        lEditor.MemoText = lTextBox.Text;
                        if (lEditor.ShowDialog() == DialogResult.OK)
                        {
                            // An empty or whitespace-only entry restores the box's alternate text
                            // instead of storing blank text.
                            if (lEditor.MemoText.Trim() == "")
                            {
                                lTextBox.Text = lTextBox.AlternateText;
                            }
                            else
                            {
                                lTextBox.Text = lEditor.MemoText;
                            }

                            // The page XML is saved inside a transaction. The page record is then
                            // reread and its list entry invalidated, so other views show the new
                            // text.
                            DataCommon.DBClient.Query.ExecuteInTransaction(
                                delegate()
                                {
                                    DataPublication.GPublication.SavePublicationPageXML(
                                        lComponent.PageID, fInnerPaintBox.MultiPage);
                                });

                            DataPublicationPage lPage = DataPublication.GPublicationPageList
                                .GetByID_Check(lTextBox.PageID);
                            lPage.ReRead();
                            PhoboSheet.Page5.InvalidateListPage(lPage.ID);
                            fInnerPaintBox.Invalidate();
                        }
                    }
                }
                else
                {
                    EdPhoboImage lImage = lComponent as EdPhoboImage;
                    if (lImage != null && !DataPublication.GPublication.ReadOnly)
                    {
                        int? lImageID = lImage.ImageDataID;
                        // The toolbar opens only for frames whose image ID is present and
                        // negative; other frames are selected but get no toolbar.
                        if (!lImageID.HasValue ||
                            (lImageID.HasValue && lImageID >= 0))
                        {
                            return;
                        }

                        // The click point is shifted into this control's coordinates, because the
                        // paint box may be offset inside the host by centring or scrolling.
                        Point lLocation = e.Location;
                        lLocation.Offset(fInnerPaintBox.Location);
                        Size lSize = this.Size;

                        // Scroll bar sizes are removed from the usable area before the overflow
                        // test.
                        if (sbcEditor.HScrollVisible)
                        {
                            lSize.Width -= sbcEditor.DefaultHScrollBarHeight;
                        }
                        if (sbcEditor.VScrollVisible)
                        {
                            lSize.Height -= sbcEditor.DefaultVScrollBarWidth;
                        }

                        // The toolbar flips to the left or upward when it would extend past the
                        // usable area. For example, with a usable width of 500 and a toolbar 150
                        // wide, a click at x 400 gives 550 > 500, so the toolbar opens at x 250.
                        if (lLocation.X + tlbImageEdit.Width > lSize.Width)
                        {
                            lLocation.X -= tlbImageEdit.Width;
                        }
                        if (lLocation.Y + tlbImageEdit.Height > lSize.Height)
                        {
                            lLocation.Y -= tlbImageEdit.Height;
                        }
                        if (fToolStrip == null)
                        {
                            // Window updates are locked while the drop-down is built and first
                            // shown. The finally block unlocks them even if building fails.
                            Win32.LockWindowUpdate(this.Handle);
                            try
                            {
                                fToolStrip = new ToolStripDropDown();
                                fToolStrip.Closed += new ToolStripDropDownClosedEventHandler(
                                    ToolStripDown_Closed);

                                // The existing tlbImageEdit panel is moved into the drop-down
                                // through a control host, with auto-sizing off so the panel keeps
                                // its designed size.
                                fToolStripHost  = new ToolStripControlHost(tlbImageEdit);
                                fToolStripHost.AutoSize = false;

                                fToolStrip.Margin = fToolStripHost.Margin = System.Windows.Forms.Padding.Empty;
                                fToolStrip.Padding = fToolStripHost.Margin = System.Windows.Forms.Padding.Empty;

                                fToolStrip.Items.Add(fToolStripHost);
                                fToolStrip.Show(this, lLocation);
                            }
                            finally
                            {
                                Win32.LockWindowUpdate(IntPtr.Zero);
                            }
                        }
                        else
                        {
                            fToolStrip.Show(this, lLocation);
                        }

                        // A new toolbar session starts with nothing pending. The location is kept
                        // so move mode can reshow the toolbar at the same spot.
                        fChangedImage = null;
                        fToolStripLocation = lLocation;
                    }
                }
            }
        }

        /// <summary>
        /// Pending picture changes are saved when the toolbar closes. btnHand_Click sets move mode
        /// before it hides the toolbar, so hiding it for a move skips the save here, and the save
        /// happens later in OnMouseDown.
        /// </summary>
        private void ToolStripDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (!fPictureMoveMode && fChangedImage != null)
            {
                if (OnSaveImageChanges != null)
                {
                    DataPicture lDataPicture = PhoboSheet.PictureList.GetByOimID((int)fChangedImage.OimID);
                    if (lDataPicture == null)
                    {
                        throw new ApplicationException("Picture not found");
                    }

                    OnSaveImageChanges(fChangedImage, lDataPicture);
                    fChangedImage = null;
                    fPictureMoveMode = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// The inner control is repainted while the scroll thumb is dragged, so the page follows
        /// the thumb.
        /// </summary>
        private void OnWizScroll(object sender, DevExpress.XtraEditors.XtraScrollEventArgs e)
        {
            if (e.Type == ScrollEventType.ThumbTrack)
                fInnerPaintBox.Refresh();
        }

        /// <summary>
        /// The zoom level is taken from the publication. The inner control is resized for it, then
        /// centred on any axis where it fits. Where it does not fit, it is placed at the host's
        /// scroll position.
        /// </summary>
        internal void ZoomView(double aZoomCoefficient)
        {
            if (MultiPage != null)
            {
                Point lAS = sbcEditor.AutoScrollPosition;
                lAS = new System.Drawing.Point(lAS.X, sbcEditor.AutoScrollPosition.Y);
                Rectangle lrNewSize = fInnerPaintBox.SetZoom(
                    DataPublication.GPublication.Zoom, lAS);

                int lLeft, lTop;
                {
                    Rectangle lrPaintBoxBounds = sbcEditor.Bounds;
                    int lWidth = lrPaintBoxBounds.Width;
                    int lHeight = sbcEditor.Bounds.Height;
                    // When the page fits horizontally, it is centred and the horizontal scroll is
                    // reset to 0. For example, a 900-wide host and a 700-wide page give a left
                    // offset of 100.
                    if (lWidth >= lrNewSize.Width)
                    {
                        lLeft = (lWidth - lrNewSize.Width) / 2;
                        lAS.X = 0;
                    }
                    else
                    {
                        lLeft = lAS.X;
                    }
                    if (lHeight >= lrNewSize.Height)
                    {
                        lTop = (lHeight - lrNewSize.Height) / 2;
                        // In fit-to-page mode, a top gap smaller than cInnerFitSpace is reduced
                        // further by the shortfall. For example, a 600-high host and a 580-high
                        // page give a gap of 10, which becomes 10 - 7 = 3.
                        if (DataPublication.GPublication.LastZoomType == ZoomType.FitToPage
                            && lTop < cInnerFitSpace)
                            lTop -= cInnerFitSpace - lTop;
                        lAS.Y = 0;
                    }
                    else
                    {
                        lTop = lAS.Y;
                    }

                    // The scroll position is written back only when it changed, which avoids an
                    // extra scroll when nothing moved.
                    if (lAS != sbcEditor.AutoScrollPosition)
                    {
                        sbcEditor.AutoScrollPosition = lAS;
                    }

                    fInnerPaintBox.Bounds = new Rectangle
                      (lLeft, lTop, lrNewSize.Width, lrNewSize.Height);
                }
            }
            // The inner control is invalidated even when no page is loaded.
            fInnerPaintBox.Invalidate();
        }

        /// <summary>
        /// The fit zoom is computed for the control's size less 34 pixels of width and
        /// cInnerFitSpace of height. For example, 800 by 600 gives 766 by 583.
        /// </summary>
        internal float GetFitPageZoom(bool aCoverPage)
        {
            return fInnerPaintBox.GetFitPageZoom(
                new Size(Width - 34, Height - cInnerFitSpace), aCoverPage);
        }

        #region drag&drop events

        /// <summary>
        /// Drop coordinates arrive in screen pixels and are converted to paint box client pixels
        /// for the hit test. A picture record dropped on a frame is placed into it. A frame dragged
        /// from this editor onto a different frame has its placement changed, and a drop onto its
        /// own frame is ignored. Errors are logged and shown so they do not escape the
        /// drag-and-drop loop.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Point lMM = fInnerPaintBox.PointToClient(new Point(e.X, e.Y));
                
                EdComponent lComponent = fInnerPaintBox.GetItemOnMousePosition(lMM);
                if (lComponent != null)
                {
                    EdPhoboImage lImage = lComponent as EdPhoboImage;                        
                    if (lImage != null)
                    {
                        if (e.Data.GetDataPresent(typeof(DataPicture)))
                        {
                            DataPicture lPicture = (DataPicture)e.Data.GetData(typeof(DataPicture));
                            PhoboSheet.Page5.PlaceImage(lImage, lPicture);
                        }
                        else if (e.Data.GetDataPresent(typeof(EdPhoboImageDragSource)))
                        {
                            EdPhoboImageDragSource lSource = 
                                (EdPhoboImageDragSource)e.Data.GetData(typeof(EdPhoboImageDragSource));
                            if (lSource != null && 
                                lSource.Image.ID != lImage.ID)
                            {
                                PhoboSheet.Page5.ChangeImagePlacement(lImage, lSource);
                            }
                        }
                    }
                }
            }
            catch (Exception lErr)
            {
                ApplicationLog.LogAndShowException(lErr);
            }
        }

        /// <summary>
        /// Move is offered only over a picture frame of an editable publication, and only for the
        /// two supported data kinds. Everything else gets None, so the drop handler is not reached.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            Point lMM = fInnerPaintBox.PointToClient(new Point(e.X, e.Y));

            EdComponent lComponent = fInnerPaintBox.GetItemOnMousePosition(lMM);
            if (lComponent != null)
            {
                EdPhoboImage lImage = lComponent as EdPhoboImage;
                if (lImage != null && !DataPublication.GPublication.ReadOnly)
                {
                    if (e.Data.GetDataPresent(typeof(DataPicture)) ||
                        e.Data.GetDataPresent(typeof(EdPhoboImageDragSource)))
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }
            e.Effect = DragDropEffects.None;
        }

        #endregion

        #region image editor

        /// <summary>
        /// Returns null when no page is loaded, nothing is selected, or the selection is not a
        /// picture frame.
        /// </summary>
        private EdPhoboImage GetCurrentImage()
        {
            if (MultiPage != null && MultiPage.CurrentComponent != null &&
                MultiPage.CurrentComponent is EdPhoboImage)
            {
                return MultiPage.CurrentComponent as EdPhoboImage;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Linear search of the page's components that returns the first frame whose OimID equals
        /// the one given. Frames without an OimID are skipped, and null means no match.
        /// </summary>
        private EdPhoboImage GetImageByOimID(EdContainerMultiPage aMultiPage, int aOimID)
        {
            EdPhoboImage result = null;
            foreach (EdComponent lComp in aMultiPage.Components)
                if (lComp is EdPhoboImage)
                {
                    EdPhoboImage im = lComp as EdPhoboImage;
                    if (im.OimID.HasValue && im.OimID.Value == aOimID)
                    {
                        result = im;
                        break;
                    }
                }
            return result;
        }

        /// <summary>
        /// Only negative image IDs are looked up in the picture cache. Any other ID, or none at
        /// all, gives null, and the toolbar buttons then do nothing.
        /// </summary>
        private EdPicture GetPicture(EdPhoboImage aImage)
        {
            int? lID = aImage.ImageDataID;
            if (lID.HasValue)
            {
                if (lID < 0)
                {
                    EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lID.Value);
                    return lPicture;
                }
            }
            return null;
        }

        // klik na tlačítko pro zvětšení obrázku
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            // No change is made unless a picture frame is selected and its picture is in the
            // cache.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            EdPicture lPicture = GetPicture(lImage);
            if (lPicture == null)
                return;

            Rectangle lPictureFitRect = lImage.CalculateFittingRectangle(lPicture, lImage.SourceRotation);

            int lZoomStep = cZoomStepBig;
            if (ModifierKeys == Keys.Shift)
                lZoomStep = cZoomStepSmall;

            // Free fitting is switched on before the resize. The rectangle grows by step/200 of
            // its size on each side using integer division, so a width of 205 at step 10 gains 10
            // per side. At the Shift step, widths under 200 gain nothing.
            lImage.FreeFitting = true;
            Rectangle lNewRect = lImage.ImageRect.Bounds;
            lNewRect.Inflate(((lNewRect.Width * lZoomStep) / (2 * 100)),
                ((lNewRect.Height * lZoomStep) / (2 * 100)));

            // limitation
            if (((cZoomUnit * lNewRect.Width) <= (lPictureFitRect.Width * cMaxZoom)) &&
                ((cZoomUnit * lNewRect.Height) <= (lPictureFitRect.Height * cMaxZoom)))
            {
                // The new bounds apply only while both sides stay within cMaxZoom percent of the
                // fitted rectangle. Even when the limit refuses the resize, the frame is still
                // marked as changed.
                lImage.ImageRect.Bounds = lNewRect;
            }

            fChangedImage = lImage;
            Invalidate(true);
        }

        // klik na tlačítko pro zmenšení obrázku
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            // The mirror of zoom in: the rectangle shrinks by the same integer step per side and
            // is kept only while both sides stay at or above cMinZoom percent of the fitted size.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            EdPicture lPicture = GetPicture(lImage);
            if (lPicture == null)
                return;

            Rectangle lPictureFitRect = lImage.CalculateFittingRectangle(lPicture, lImage.SourceRotation);

            int lZoomStep = cZoomStepBig;
            if (ModifierKeys == Keys.Shift)
                lZoomStep = cZoomStepSmall;

            lImage.FreeFitting = true;
            Rectangle lNewRect = lImage.ImageRect.Bounds;
            lNewRect.Inflate(-((lNewRect.Width * lZoomStep) / (2 * 100)),
                -((lNewRect.Height * lZoomStep) / (2 * 100)));

            // limitation
            if (((cZoomUnit * lNewRect.Width) >= (lPictureFitRect.Width * cMinZoom)) &&
                ((cZoomUnit * lNewRect.Height) >= (lPictureFitRect.Height * cMinZoom)))
            {
                lImage.ImageRect.Bounds = lNewRect;  
            }

            fChangedImage = lImage;
            Invalidate(true);
        }

        // klik na tlačítko hand
        private void btnHand_Click(object sender, EventArgs e)
        {
            // Move mode is set before the toolbar is hidden so its Closed handler does not save
            // yet. The paint box captures the mouse so the next press and movement reach it.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            fPictureMoveMode = true;
            lImage.FreeFitting = true;
            fToolStrip.Hide();
            fInnerPaintBox.Capture = true;
        }

        // klik na tlačítko reset
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Unlike GetPicture, this looks up the cache with any image ID. When the picture is
            // found, free fitting is switched off and the picture is refitted to its frame. The
            // frame is marked changed in either case.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            int lID = lImage.ImageDataID.Value;
            EdPicture lPicture = EdPictures.PicturesCache.GetPicture(lID);
            if (lPicture != null)
            {
                lImage.FreeFitting = false;
                lImage.PerformFitting(lPicture, lImage.SourceRotation);
            }

            fChangedImage = lImage;
            Invalidate(true);
        }

        // klik na tlačítko pro natočení o 90 stupňů doleva
        private void btnRotateCCW_Click(object sender, EventArgs e)
        {
            // Rotates the picture 90 degrees counter-clockwise. Both the picture record and the
            // frame take the new rotation, and free fitting is switched off.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            EdPicture lPicture = GetPicture(lImage);
            if (lPicture == null)
                return;

            DataPicture lDataPicture = PhoboSheet.PictureList.GetByOimID((int)lImage.OimID);
            if (lDataPicture == null)
                return;

            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
            EdContainerPageItem lPageItem = MultiPage.PageByPosX_Check(lImage.PagePosX);

            enEdRotation lNewRotation = EdCommon.RotateCCW(lImage.SourceRotation);
            lDataPicture.OimRotation = lNewRotation;
            lImage.SourceRotation = lNewRotation;
            lImage.FreeFitting = false;

            int lOldID = (int)lImage.OimID;

            // When SetProperVariant returns false, the picture is refitted in its current frame.
            // In either case the frame is looked up again by the OimID saved before the call, so
            // fChangedImage refers to the component the page model holds afterwards. It is null if
            // none matches.
            if (!MultiPage.SetProperVariant(lPageItem, lPage.Inteligence))
            {
                lImage.PerformFitting(lPicture, lImage.SourceRotation);
            }

            lImage = GetImageByOimID(MultiPage, lOldID);

            fChangedImage = lImage;
            Invalidate(true);
        }

        // klik na tlačítko pro natočení o 90 stupňů doprava
        private void btnRotateCW_Click(object sender, EventArgs e)
        {
            // Same steps as btnRotateCCW_Click, rotating clockwise instead.
            EdPhoboImage lImage = GetCurrentImage();
            if (lImage == null)
                return;

            EdPicture lPicture = GetPicture(lImage);
            if (lPicture == null)
                return;

            DataPicture lDataPicture = PhoboSheet.PictureList.GetByOimID((int)lImage.OimID);
            if (lDataPicture == null)
                return;

            DataPublicationPage lPage = DataPublication.GPublicationPageList.GetByID_Check(lImage.PageID);
            EdContainerPageItem lPageItem = MultiPage.PageByPosX_Check(lImage.PagePosX);

            enEdRotation lNewRotation = EdCommon.RotateCW(lImage.SourceRotation);
            lDataPicture.OimRotation = lNewRotation;
            lImage.SourceRotation = lNewRotation;
            lImage.FreeFitting = false;

            int lOldID = (int) lImage.OimID;

            if (!MultiPage.SetProperVariant(lPageItem, lPage.Inteligence))
            {
                lImage.PerformFitting(lPicture, lImage.SourceRotation);
            }

            lImage = GetImageByOimID(MultiPage, lOldID);

            fChangedImage = lImage;
            Invalidate(true);
        }

        /// <summary>
        /// Preview-mode clicks are passed to the parent only when it is a Page6View; otherwise they
        /// are ignored.
        /// </summary>
        private void OnMouseClickPreview(object sender, MouseEventArgs e)
        {
            Page6View lPage = Parent as Page6View;
            if (lPage != null)
                lPage.ProcessOnClick(sender, e);
        }

        #endregion

        /// <summary>
        /// Disposes the designer-created components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated setup. Layout comes from resources, and the drag handlers are wired
        /// to both this control and the host. The image toolbar panel starts inside the host until
        /// OnMouseClick moves it into the drop-down.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicationPageEditor));
            this.sbcEditor = new Zendavio.Controls.RDXScrollableControl();
            this.tlbImageEdit = new DevExpress.XtraEditors.PanelControl();
            this.btnReset = new Zendavio.Controls.RDXButton();
            this.btnRotateCW = new Zendavio.Controls.RDXButton();
            this.btnRotateCCW = new Zendavio.Controls.RDXButton();
            this.btnHand = new Zendavio.Controls.RDXButton();
            this.btnZoomOut = new Zendavio.Controls.RDXButton();
            this.btnZoomIn = new Zendavio.Controls.RDXButton();
            this.sbcEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlbImageEdit)).BeginInit();
            this.tlbImageEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbcEditor
            // 
            this.sbcEditor.AllowDrop = true;
            this.sbcEditor.Controls.Add(this.tlbImageEdit);
            resources.ApplyResources(this.sbcEditor, "sbcEditor");
            this.sbcEditor.Name = "sbcEditor";
            this.sbcEditor.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.sbcEditor.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.sbcEditor.Scroll += new DevExpress.XtraEditors.XtraScrollEventHandler(this.OnWizScroll);
            // 
            // tlbImageEdit
            // 
            this.tlbImageEdit.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(239)))), ((int)(((byte)(41)))));
            this.tlbImageEdit.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.tlbImageEdit.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.tlbImageEdit.Appearance.ForeColor = System.Drawing.Color.Black;
            this.tlbImageEdit.Appearance.Options.UseBackColor = true;
            this.tlbImageEdit.Appearance.Options.UseBorderColor = true;
            this.tlbImageEdit.Appearance.Options.UseForeColor = true;
            this.tlbImageEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.tlbImageEdit.Controls.Add(this.btnReset);
            this.tlbImageEdit.Controls.Add(this.btnRotateCW);
            this.tlbImageEdit.Controls.Add(this.btnRotateCCW);
            this.tlbImageEdit.Controls.Add(this.btnHand);
            this.tlbImageEdit.Controls.Add(this.btnZoomOut);
            this.tlbImageEdit.Controls.Add(this.btnZoomIn);
            resources.ApplyResources(this.tlbImageEdit, "tlbImageEdit");
            this.tlbImageEdit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.tlbImageEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tlbImageEdit.Name = "tlbImageEdit";
            // 
            // btnReset
            // 
            this.btnReset.Image = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmNormal;
            this.btnReset.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmNormal;
            this.btnReset.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmDisabled;
            this.btnReset.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmHover;
            this.btnReset.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmNormal;
            this.btnReset.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonFit2FrmPressed;
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnReset.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnReset.Name = "btnReset";
            this.btnReset.UseStateImages = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnRotateCW
            // 
            this.btnRotateCW.Image = global::Zendavio.Phobo.Properties.Resources.buttonRotCWNormal;
            this.btnRotateCW.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonRotCWNormal;
            this.btnRotateCW.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonRotCWDisabled;
            this.btnRotateCW.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonRotCWHover;
            this.btnRotateCW.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonRotCWNormal;
            this.btnRotateCW.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonRotCWPressed;
            resources.ApplyResources(this.btnRotateCW, "btnRotateCW");
            this.btnRotateCW.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnRotateCW.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRotateCW.Name = "btnRotateCW";
            this.btnRotateCW.UseStateImages = true;
            this.btnRotateCW.Click += new System.EventHandler(this.btnRotateCW_Click);
            // 
            // btnRotateCCW
            // 
            this.btnRotateCCW.Image = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWNormal;
            this.btnRotateCCW.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWNormal;
            this.btnRotateCCW.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWDisabled;
            this.btnRotateCCW.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWHover;
            this.btnRotateCCW.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWNormal;
            this.btnRotateCCW.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonRotCCWPressed;
            resources.ApplyResources(this.btnRotateCCW, "btnRotateCCW");
            this.btnRotateCCW.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnRotateCCW.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRotateCCW.Name = "btnRotateCCW";
            this.btnRotateCCW.UseStateImages = true;
            this.btnRotateCCW.Click += new System.EventHandler(this.btnRotateCCW_Click);
            // 
            // btnHand
            // 
            this.btnHand.Image = global::Zendavio.Phobo.Properties.Resources.buttonHandNormal;
            this.btnHand.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonHandNormal;
            this.btnHand.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonHandDisabled;
            this.btnHand.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonHandHover;
            this.btnHand.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonHandNormal;
            this.btnHand.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonHandPressed;
            resources.ApplyResources(this.btnHand, "btnHand");
            this.btnHand.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnHand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnHand.Name = "btnHand";
            this.btnHand.UseStateImages = true;
            this.btnHand.Click += new System.EventHandler(this.btnHand_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Image = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutNormal;
            this.btnZoomOut.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutNormal;
            this.btnZoomOut.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutDisabled;
            this.btnZoomOut.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutHover;
            this.btnZoomOut.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutNormal;
            this.btnZoomOut.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonZoomOutPressed;
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnZoomOut.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.UseStateImages = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Image = global::Zendavio.Phobo.Properties.Resources.buttonZoomInNormal;
            this.btnZoomIn.ImageDefaulted = global::Zendavio.Phobo.Properties.Resources.buttonZoomInHover;
            this.btnZoomIn.ImageDisabled = global::Zendavio.Phobo.Properties.Resources.buttonZoomInDisabled;
            this.btnZoomIn.ImageHot = global::Zendavio.Phobo.Properties.Resources.buttonZoomInHover;
            this.btnZoomIn.ImageNormal = global::Zendavio.Phobo.Properties.Resources.buttonZoomInNormal;
            this.btnZoomIn.ImagePressed = global::Zendavio.Phobo.Properties.Resources.buttonZoomInPressed;
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.LookAndFeel.SkinName = "EmptyPhobo";
            this.btnZoomIn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.UseStateImages = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // PublicationPageEditor
            // 
            this.Controls.Add(this.sbcEditor);
            this.Name = "PublicationPageEditor";
            resources.ApplyResources(this, "$this");
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.sbcEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlbImageEdit)).EndInit();
            this.tlbImageEdit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
