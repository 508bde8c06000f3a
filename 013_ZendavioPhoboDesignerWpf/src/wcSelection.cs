/*
 * Implements the selection overlay of a page editor as a Canvas. The canvas sits at the
 * selection's top-left (fParentOffset) and is rotated by its angle. It hosts the move, resize,
 * rotate and endpoint thumbs, the outlines and the snapping guides, and for a single picture a
 * dragger, toolbar and panning overlay. InitSelection builds all of this, and ActualizeSelection
 * takes a baseline (fSelRectOrig, fSelAngleOrig, line endpoints) from the components. Each drag
 * step turns the pointer's total offset into new geometry via UpdateSelection, and
 * UpdateComponents writes the bounds back. On completion the change is committed or restored, the
 * owner is notified and a new baseline is taken; arrow keys follow the same path through
 * KeyboardMove.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using Zendavio.Phobo.DesignerWpf.Properties;
using System.IO;
using System.Windows.Ink;

namespace Zendavio.Phobo.DesignerWpf
{
    public partial class wcSelection : Canvas
    {
        /// <summary>
        /// These colour and opacity values are static, so every instance shares them. SetColors
        /// overwrites all three on each focus change.
        /// </summary>
        private static double fOpacity = 1.0;
        private static System.Windows.Media.Color fPolygonColor = System.Windows.Media.Color.FromRgb(79, 128, 255);
        private static System.Windows.Media.Color fRedTextPolygonColor = Colors.Red;

        /// <summary>
        /// cSnapDiffPrecision is the tolerance within which a coordinate counts as aligned with a
        /// snapping point when guides are drawn. cCrossSize is the half-length of the arms of the X
        /// mark drawn at a snap target.
        /// </summary>
        private const double cSnapDiffPrecision = 0.000001;
        private const int cCrossSize = 3;

        public enum enSelectionType { None, Picture, PictureEmpty, Text, Rect, Line, Group,
            // The later version's names of the editable components: a frame holding a picture, an
            // empty frame an album picture is dropped into, a text box, a line and a rectangle.
            eEditableImage = Picture, eEditableAlbumImage = PictureEmpty, eEditableTextBox = Text, eEditableLine = Line, eEditableRectangle = Rect };
        /// <summary>
        /// Spad points are the page corners pushed out by the spad offset, and PageLimit points
        /// come from snapping lines that have no ID. The SelectedObject kinds come from the
        /// selection itself and are replaced after every operation.
        /// </summary>
        private enum enSnappingPointType { Normal_Corner, Normal_Center, SelectedObject_Corner, SelectedObject_Center, Spad, PageLimit };

        /// <summary>
        /// fSelPolygon outlines the selection rectangle. fSelPolygonLine is the rotate stick for
        /// boxes, or the line itself for a line selection.
        /// </summary>
        private Polygon fSelPolygon;
        private System.Windows.Shapes.Line fSelPolygonLine;
        // od Line komponenty
        private Point fPoint1;
        /// <summary>
        /// fPoint1Orig and fPoint2Orig are the line endpoints at the start of a drag, in
        /// selection-canvas coordinates. fPoint1 and fPoint2 are recomputed from them on each step.
        /// </summary>
        private Point fPoint2;
        private Point fPoint1Orig;
        private Point fPoint2Orig;

        /// <summary>
        /// This is the page position of the canvas top-left. Applying RenderTransform and then
        /// adding it converts a selection-space point to page space, and the reverse order converts
        /// back.
        /// </summary>
        private Vector fParentOffset;
        /// <summary>
        /// fSelAngle is the current rotation and fSelAngleOrig is restored on cancel.
        /// fSelectionAngle is the angle at which item baselines were taken: the group angle for
        /// several items and 0 for one.
        /// </summary>
        private double fSelAngle;
        private double fSelAngleOrig;
        /// <summary>
        /// fSelRect is the current rectangle in selection-canvas coordinates. fSelRectOrig is its
        /// baseline; ActualizeSelection starts it at (0,0).
        /// </summary>
        private Rect fSelRect;
        private Rect fSelRectOrig;
        private double fSelectionAngle;
        /// <summary>
        /// fDifferenceBase is the dragged thumb's Canvas.Left/Top at drag start. fTotalDifference
        /// is the pointer offset from that point, which UpdateSelection applies to the baseline.
        /// </summary>
        private Point fDifferenceBase;
        private Point fTotalDifference;

        /// <summary>
        /// fDragedThumb is non-null while a thumb drag runs. Escape handling, DraggerLocked and the
        /// mover hit area all depend on it.
        /// </summary>
        private Thumb fDragedThumb;
        private RCanvas fPictDragger;
        private enSelectionType fSelectionType;
        private Collection<SelectionItem> fItems;
        private Collection<SnappingPoint> fSnappingPoints;
        private Collection<SnappingAngle> fSnappingAngles;
        /// <summary>
        /// This is a pool of guide lines that are hidden and reused instead of removed.
        /// </summary>
        private Collection<Line> fSnappingLinesCache;
        /// <summary>
        /// Together with fSnappingTopLeft and fSnappingBottomRight, these describe the spad
        /// rectangle, which is the page grown by SpadOffset on every side, and the width of the
        /// band along its edges.
        /// </summary>
        private double fSnappingSpadSensitivity;
        private Point fSnappingTopLeft;
        private Point fSnappingBottomRight;
        private Point fPageOffset; // saczerovane souradnice vuci snapovaci strance
        /// <summary>
        /// The page size is used, together with fPageOffset, to decide whether a selection has left
        /// the page entirely.
        /// </summary>
        private Size fPageSize;
        /// <summary>
        /// Holds one rectangle per non-line snapping item; these are used only by arrow-key moves.
        /// </summary>
        private Collection<SnappingRect> fKeyboardSnappingPoints;
        /// <summary>
        /// The smallest width or height a resize may produce, and the smallest span a line may
        /// shrink to. InitSelection replaces this value.
        /// </summary>
        private double fMinPixSize = 12;

        /// <summary>
        /// fImageContent is the hand-mode overlay showing the picture. fHitPoint is the pointer
        /// position at a press, used for panning and the picture-drag threshold. fImageRectBounds
        /// holds the inner image bounds captured at that press.
        /// </summary>
        private Canvas fImageContent;
        private Point fHitPoint;
        private Rect fImageRectBounds;
        private RThumb fMoverThumb;
        /// <summary>
        /// Loaded once by EnsureResources; CreateThumb reads handle templates from it.
        /// </summary>
        private static ResourceDictionary fResourceDictionary;

        // teoreticky by uzivatel mel delat na jednom selection najednou
        // hold on a while to mark that distance were compared with Thumb.DragDeltaEventArgs
        private bool fOverflowThumb;
        /// <summary>
        /// fOverflowThumb records whether the south-east thumb shows the warning template, so
        /// templates are swapped only when the state changes. fThumbDelta becomes true on any drag
        /// step; it chooses Finished or FinishedUnchanged and whether the spad warning may appear.
        /// </summary>
        private bool fThumbDelta;

        /// <summary>
        /// Tracks the colour state so that ChangeFocused acts only when focus actually changes.
        /// </summary>
        private bool fKeyboardFocus = true;

        // SPAD Sensitivity jednorazove
        private bool fLeftSpadVisible;
        /// <summary>
        /// These flags ensure that each spad edge and the page-limit guide are drawn at most once
        /// per UpdateSnappingLines pass. They are reset at the start of every pass.
        /// </summary>
        private bool fTopSpadVisible;
        private bool fRightSpadVisible;
        private bool fBottomSpadVisible;
        private bool fPageLimitVisible;

        /// <summary>
        /// May be null; OnSelectionNotify checks for that before calling.
        /// </summary>
        private SelectionNotify fSelectionNotify;

        #region Properties

        /// <summary>
        /// Each cursor is built from resource bytes on first use and then cached per instance.
        /// </summary>
        private Cursor RotateCursor
        {
            get
            {
                if (fRotateCursor == null) fRotateCursor = new Cursor(new MemoryStream(Properties.Resources.rotate));
                return fRotateCursor;
            }
        }
        private Cursor fRotateCursor;

        private Cursor MoveCursor
        {
            get
            {
                if (fMoveCursor == null) fMoveCursor = new Cursor(new MemoryStream(Properties.Resources.move));
                return fMoveCursor;
            }
        }
        private Cursor fMoveCursor;

        private Cursor NWSECursor
        {
            get
            {
                if (fNWSECursor == null) fNWSECursor = new Cursor(new MemoryStream(Properties.Resources.nwse));
                return fNWSECursor;
            }
        }
        private Cursor fNWSECursor;

        private Cursor NESWCursor
        {
            get
            {
                if (fNESWCursor == null) fNESWCursor = new Cursor(new MemoryStream(Properties.Resources.nesw));
                return fNESWCursor;
            }
        }
        private Cursor fNESWCursor;

        private Cursor NSCursor
        {
            get
            {
                if (fNSCursor == null) fNSCursor = new Cursor(new MemoryStream(Properties.Resources.ns));
                return fNSCursor;
            }
        }
        private Cursor fNSCursor;

        private Cursor WECursor
        {
            get
            {
                if (fWECursor == null) fWECursor = new Cursor(new MemoryStream(Properties.Resources.we));
                return fWECursor;
            }
        }
        private Cursor fWECursor;

        private Cursor HandCursor
        {
            get
            {
                if (fHandCursor == null) fHandCursor = new Cursor(new MemoryStream(Properties.Resources.Cursor_Hand));
                return fHandCursor;
            }
        }
        private Cursor fHandCursor;

        private Cursor Hand2Cursor
        {
            get
            {
                if (fHand2Cursor == null) fHand2Cursor = new Cursor(new MemoryStream(Properties.Resources.Cursor_Hand2));
                return fHand2Cursor;
            }
        }
        private Cursor fHand2Cursor;

        /// <summary>
        /// Remains null unless exactly one component is selected and the helper reports a visible
        /// toolbar. It is set back to null after Unplace.
        /// </summary>
        public ImageToolbar ImageToolbar
        {
            get;
            private set;
        }

        private IImageToolbarHelper fImageToolbarHelper;

        /// <summary>
        /// Null when the list-taking constructor is used. The mover thumb and picture dragger are
        /// given it as their hit-test callback.
        /// </summary>
        private IHitTestCallback fMoverHitTest;
        #endregion

        /// <summary>
        /// Focusable and the KeyDown handler let arrow keys and Escape reach the canvas; a null
        /// FocusVisualStyle suppresses the dashed focus rectangle. No selection is built here, so
        /// InitSelection must run before any other member uses fItems.
        /// </summary>
        public wcSelection(SelectionNotify aSelectionNotify, IImageToolbarHelper aImageToolbarHelper, IHitTestCallback aMoverHitTest)
        {
            Focusable = true;
            KeyDown += new KeyEventHandler(SelectionKeyDown);
            FocusVisualStyle = null;
            Opacity = 1.0;
            fSelectionNotify = aSelectionNotify;
            fImageToolbarHelper = aImageToolbarHelper;
            fMoverHitTest = aMoverHitTest;

            // The resource dictionary must be loaded before CreateThumb reads any template from
            // it.
            EnsureResources();
        }

        /// <summary>
        /// A selection of aComponents, made at once for an editor whose picture toolbar helper
        /// is aImageToolbarHelper; it starts focused and has no mover hit test.
        /// </summary>
        public wcSelection(List<EditableComponent> aComponents, SnappingInfo aSnappingInfo, double aMinPixSize,
            SelectionNotify aSelectionNotify, IImageToolbarHelper aImageToolbarHelper)
            : this(aSelectionNotify, aImageToolbarHelper, null)
        {
            InitSelection(aComponents, aSnappingInfo, aMinPixSize, true);
        }

        /// <summary>
        /// The outline of aComponent, its bounds turned by its rotation or its line, in the
        /// selection's colour: the editor shows it on the component a mouse button went down on.
        /// </summary>
        public static Shape GetFocusShape(EditableComponent aComponent)
        {
            Rect lBounds = aComponent.GetBounds();
            enComponentType lType = aComponent.GetEditType();
            if (lType == enComponentType.Box)
            {
                // Rotating around the bounds centre matches how the components themselves are
                // rotated.
                RotateTransform lTransform = new RotateTransform(aComponent.GetRotation(), lBounds.X + lBounds.Width / 2, lBounds.Y + lBounds.Height / 2);
                Polygon lPolygon = new Polygon();
                lPolygon.Points.Add(lTransform.Transform(lBounds.TopLeft));
                lPolygon.Points.Add(lTransform.Transform(lBounds.TopRight));
                lPolygon.Points.Add(lTransform.Transform(lBounds.BottomRight));
                lPolygon.Points.Add(lTransform.Transform(lBounds.BottomLeft));
                lPolygon.Stroke = new SolidColorBrush(fPolygonColor);
                lPolygon.StrokeThickness = 1;
                return lPolygon;
            }
            // A line ignores rotation here; its edit type picks which diagonal of the bounds it
            // runs along.
            Line lLine = new Line();
            Point lPoint1 = lType == enComponentType.LineNWSE ? lBounds.TopLeft : lBounds.TopRight;
            Point lPoint2 = lType == enComponentType.LineNWSE ? lBounds.BottomRight : lBounds.BottomLeft;
            lLine.X1 = lPoint1.X;
            lLine.Y1 = lPoint1.Y;
            lLine.X2 = lPoint2.X;
            lLine.Y2 = lPoint2.Y;
            lLine.Stroke = new SolidColorBrush(fPolygonColor);
            lLine.StrokeThickness = 1;
            return lLine;
        }

        /// <summary>
        /// Rebuilds the overlay from scratch, so the same instance can be reused. An empty list
        /// returns right after clearing the children and snapping collections, leaving
        /// fSelectionType and fItems unchanged.
        /// </summary>
        public void InitSelection(List<EditableComponent> aComponents, SnappingInfo aSnappingInfo, 
            double aMinPixSize, bool aKeyboardFocus)
        {
            fSelAngle = 0.0;
            fMinPixSize = aMinPixSize;

            // Prepare snapping info
            fSnappingPoints = new Collection<SnappingPoint>();
            fSnappingAngles = new Collection<SnappingAngle>();
            fSnappingLinesCache = new Collection<Line>();

            fDragedThumb = null;
            fImageContent = null;
            fPictDragger = null;
            fKeyboardSnappingPoints = new Collection<SnappingRect>();

            // Clearing removes every child, including pooled guide lines, which is why the line
            // cache was renewed just above.
            Children.Clear();

            // Init Selections
            if (aComponents.Count == 1) 
                fSelectionType = aComponents[0].GetSelectionType();
            else if (aComponents.Count > 1) 
                fSelectionType = enSelectionType.Group;
            else 
                return;

            fItems = new Collection<SelectionItem>();
            for (int i = 0; i < aComponents.Count; i++)
            {
                // A canvas is passed only when several components are selected. A single component
                // therefore gets no separate outline; the selection polygon itself covers it.
                fItems.Add(SelectionItem.CreateItem(aComponents[i], (aComponents.Count <= 1) ? null : this));
            }

            // A transparent background makes the whole canvas hit-testable. A lone line keeps a
            // null background, so clicks beside the line pass through.
            if (fItems.Count != 1 || fItems[0].Component.GetEditType() == enComponentType.Box)
            {
                // kvuli klicum je potreba chytat klavesy v panelu - jinak by nefungovaly
                Background = Brushes.Transparent;
            }

            // Prepare snapping info
            fSnappingSpadSensitivity = aSnappingInfo.SpadSensitivity;
            // Example: page offset (100,100), size 500×700 and SpadOffset 10 give spad corners
            // (90,90) and (610,810).
            fSnappingTopLeft = new Point(aSnappingInfo.PageOffset.X - aSnappingInfo.SpadOffset, aSnappingInfo.PageOffset.Y - aSnappingInfo.SpadOffset);
            fSnappingBottomRight = new Point(aSnappingInfo.PageOffset.X + aSnappingInfo.PageSize.Width + aSnappingInfo.SpadOffset,
                aSnappingInfo.PageOffset.Y + aSnappingInfo.PageSize.Height + aSnappingInfo.SpadOffset);

            fPageOffset = aSnappingInfo.PageOffset;
            fPageSize = aSnappingInfo.PageSize;

            // Snapping data is built before AddSelectionSnappingPoints adds the selection's own
            // points. Thumbs and outlines must exist before ActualizeSelection positions them.
            InitKeyboardSnapping(aSnappingInfo);

            InitSnappingPointsAndAngles(aSnappingInfo);

            AddSelectionSnappingPoints();

            SetColors(aKeyboardFocus); // barvy se prevezmou z nastaveni Config v designeru, 
                                       // neda se zde pouzit Config.DefaultKeyboardFocusFirst, protoze tento objekt je na designeru zpravidla jiny
            CreatePolygon();
            CreateThumbs();
            CreatePictDragger();

            ActualizeSelection();
            ImageToolbar = null;
            // fImageToolbarHelper must be non-null here, because it is queried whenever exactly
            // one component is selected.
            if (aComponents.Count == 1 && fImageToolbarHelper.ToolbarVisible(aComponents[0]))
            {
                ImageToolbar = new ImageToolbar();
                ImageToolbar.RenderTransform = new RotateTransform();
                ImageToolbar.ButtonClick = new ClickNotify(Toolbar_ButtonClick);
                Children.Add(ImageToolbar);
                ShowImageToolbar();
            }
        }

        /// <summary>
        /// Re-dispatches a press the owner received onto this overlay as a synthetic left-button
        /// down. A hit on the picture dragger goes to it and records the hit point for the drag
        /// threshold. Any other hit goes to the mover thumb, so a move drag can start from a press
        /// made elsewhere.
        /// </summary>
        public void ReRaiseMouseDown(MouseButtonEventArgs e)
        {
            Point lPos = e.GetPosition(this);
            IInputElement lHit = InputHitTest(lPos);
            if(lHit != null)
            {
                MouseButtonEventArgs lArgs = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left);
                lArgs.RoutedEvent = UIElement.MouseLeftButtonDownEvent;

                if (lHit == fPictDragger)
                {
                    fPictDragger.RaiseEvent(lArgs);
                    fHitPoint = e.GetPosition(this);
                }
                else if (fMoverThumb != null)
                {
                    fMoverThumb.RaiseEvent(lArgs);
                }
            }
        }

        /// <summary>
        /// True while a thumb drag is running or while the hand-mode overlay is visible.
        /// </summary>
        public bool DraggerLocked
        {
            get { return fDragedThumb != null || (fImageContent != null && fImageContent.Visibility == Visibility.Visible); } //  locked on Thumb drag
        }

        /// <summary>
        /// On a real change, every outline is recoloured and every child gets the new opacity (1
        /// when focused, 0.7 when not).
        /// </summary>
        public void ChangeFocused(bool aFocused)
        {
            if (fKeyboardFocus != aFocused)
            {
                SetColors(aFocused);

                UpdatePolygonColor();
                for (int i = 0; i < fItems.Count; i++)
                {
                    fItems[i].UpdatePolygonColor();
                }

                foreach (UIElement lElem in Children)
                {
                    lElem.Opacity = fOpacity;
                }
            }
        }

        private void SetColors(bool aFocused)
        {
            if(aFocused)
            {
                fPolygonColor = System.Windows.Media.Color.FromRgb(79, 128, 255);
                fRedTextPolygonColor = Colors.Red;
                fOpacity = 1;
            }
            else
            {
                fPolygonColor = Colors.Gray;
                fRedTextPolygonColor = Colors.Gray;
                fOpacity = 0.7;
            }
            fKeyboardFocus = aFocused;
        }

        /// <summary>
        /// All buttons act on the first item, since the toolbar exists only for a single component.
        /// After a zoom, UpdateHandMode refits the overlay to the new image rectangle; rotating
        /// leaves hand mode first.
        /// </summary>
        private void Toolbar_ButtonClick(ImageToolbarButton aButton)
        {
            switch(aButton)
            {
                case ImageToolbarButton.ZoomIn:
                case ImageToolbarButton.ZoomOut:
                case ImageToolbarButton.Zoom2Fit:
                    fImageToolbarHelper.ZoomImage(fItems[0].Component, aButton);
                    UpdateHandMode();
                    break;
                case ImageToolbarButton.RotateCW:
                case ImageToolbarButton.RotateCCW:
                    SetHandModeOff();
                    fImageToolbarHelper.RotateImage(fItems[0].Component, aButton);
                    break;
                case ImageToolbarButton.Unplace:
                    fImageToolbarHelper.UnplaceImage(fItems[0].Component);
                    // HideImageToolbar also exits hand mode, which still needs ImageToolbar, so it
                    // runs before the property is cleared. ShowImageToolbar does nothing
                    // afterwards.
                    HideImageToolbar();
                    ImageToolbar = null;
                    break;
                case ImageToolbarButton.HandModeOn:
                    SetHandModeOn();
                    break;
                case ImageToolbarButton.HandModeOff:
                    SetHandModeOff();
                    break;
                case ImageToolbarButton.ToolbarClick:
                    Focus();
                    break;
            }
        }
        #region Hand Mode + Panning

        /// <summary>
        /// The overlay is created once, with the picture as a VisualBrush at 35% opacity and
        /// Z-index −1 so it stays behind the other children. The dragger is hidden and the mover
        /// made hit-test invisible so that presses reach the overlay.
        /// </summary>
        private void SetHandModeOn()
        {
            Image lImage;
            Rect lImageRect;
            fImageToolbarHelper.GetWPFImageInfo(fItems[0].Component, out lImage, out lImageRect);
            if (lImage == null) return;

            if (fImageContent == null)
            {
                fImageContent = new Canvas();
                fImageContent.MouseDown += new MouseButtonEventHandler(ImageToolbar_MouseDown);
                fImageContent.MouseMove += new MouseEventHandler(ImageContent_MouseMove);
                fImageContent.MouseUp += new MouseButtonEventHandler(ImageContent_MouseUp);
                Children.Add(fImageContent);
                fImageContent.Background = new VisualBrush(lImage);
                fImageContent.Opacity = 0.35;
                Panel.SetZIndex(fImageContent, -1);
            }
            fImageContent.Visibility = Visibility.Visible;
            fImageContent.Cursor = HandCursor; 

            if (fPictDragger != null) fPictDragger.Visibility = Visibility.Hidden;
            if (fMoverThumb != null) fMoverThumb.IsHitTestVisible = false;

            UpdateHandMode();
        }

        /// <summary>
        /// Does nothing unless the overlay is visible; otherwise it moves and sizes the overlay to
        /// the image rectangle reported by the helper.
        /// </summary>
        private void UpdateHandMode()
        {
            if (fImageContent == null || fImageContent.Visibility != Visibility.Visible) return;
            Image lImage;
            Rect lImageRect;
            fImageToolbarHelper.GetWPFImageInfo(fItems[0].Component, out lImage, out lImageRect);
            if (lImage == null) return;

            Canvas.SetLeft(fImageContent, lImageRect.Left);
            Canvas.SetTop(fImageContent, lImageRect.Top);
            fImageContent.Width = lImageRect.Width;
            fImageContent.Height = lImageRect.Height;
        }

        /// <summary>
        /// ImageToolbar.SetHandModeOff is called only once the overlay exists. The dragger and
        /// mover are re-enabled in every case.
        /// </summary>
        private void SetHandModeOff()
        {
            if (fImageContent != null)
            {
                Cursor = Cursors.Arrow;
                fImageContent.Visibility = Visibility.Collapsed;
                ImageToolbar.SetHandModeOff();
            }
            if (fPictDragger != null) fPictDragger.Visibility = Visibility.Visible;
            if (fMoverThumb != null) fMoverThumb.IsHitTestVisible = true;
        }

        /// <summary>
        /// This handler belongs to the hand-mode overlay. It captures the mouse and stores the
        /// press position and the image bounds of that moment, which the move handler offsets.
        /// </summary>
        private void ImageToolbar_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Image lImage;
                Rect lImageRectBounds;
                fImageToolbarHelper.GetWPFImageInfo(fItems[0].Component, out lImage, out lImageRectBounds);
                if (lImage != null)
                {
                    e.Handled = true;
                    fHitPoint = e.GetPosition(this);
                    fImageRectBounds = lImageRectBounds;
                    fImageContent.CaptureMouse();
                    fImageContent.Cursor = Hand2Cursor;
                }
            }
        }

        /// <summary>
        /// Releasing the captured button commits the panning with a Finished notification.
        /// </summary>
        private void ImageContent_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (fImageContent.IsMouseCaptured)
            {
                e.Handled = true;
                fImageContent.ReleaseMouseCapture();
                fImageContent.Cursor = HandCursor;
                OnSelectionNotify(SelectionOperationType.Finished);
            }
        }

        /// <summary>
        /// Each move computes new bounds as the bounds at press plus the pointer travel since the
        /// press, so steps do not accumulate. Example: press at (50,50), bounds (−20,−10,300,200),
        /// pointer at (60,45) gives (−10,−15,300,200).
        /// </summary>
        private void ImageContent_MouseMove(object sender, MouseEventArgs e)
        {
            if (fImageContent.IsMouseCaptured )
            {
                e.Handled = true;
                Point lPoint = e.GetPosition(this);
                Rect lNewBounds = fImageRectBounds;
                lNewBounds.X += lPoint.X - fHitPoint.X;
                lNewBounds.Y += lPoint.Y - fHitPoint.Y;
                fItems[0].Component.InnerBoundsChanging(lNewBounds);
                UpdateHandMode();
            }
        }

        /// <summary>
        /// Escape either cancels the running drag, which raises DragCompleted with Canceled, or
        /// sends Deselect and removes the overlay from its parent canvas. Return reaches the owner
        /// only for a text selection.
        /// </summary>
        private void SelectionKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (fDragedThumb == null)
                {
                    Canvas lImageCanvas = Parent as Canvas;
                    if (lImageCanvas != null)
                    {
                        OnSelectionNotify(SelectionOperationType.Deselect);
                        lImageCanvas.Children.Remove(this);
                        e.Handled = true;
                    }
                }
                else
                {
                    fDragedThumb.CancelDrag();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Return && fSelectionType == enSelectionType.Text)
            {
                OnSelectionNotify(SelectionOperationType.EditText);
            }
            else if (e.Key == Key.Left)
            {
                KeyboardMove(-1, 0);
                e.Handled = true;
            }
            else if (e.Key == Key.Right)
            {
                KeyboardMove(+1, 0);
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                KeyboardMove(0, -1);
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                KeyboardMove(0, +1);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The arrow direction is rotated by −fSelAngle into selection space, so Right still moves
        /// right on the page. Example: at 90° the step (1,0) becomes (0,−1), which the canvas's
        /// +90° rotation maps back to (1,0). Shift sets a step of 10; Ctrl turns snapping off.
        /// </summary>
        private void KeyboardMove(int aDX, int aDY)
        {
            fDragedThumb = null; // aby se v designeru nepojilo, ze je to drag v prubehu
            RotateTransform lRotateTransform = new RotateTransform(-fSelAngle);
            Point lDif = lRotateTransform.Transform(new Point(aDX, aDY));
            int lStep = (Keyboard.Modifiers & ModifierKeys.Shift) == 0 ? 1 : 10;
            bool lAutomaticSnap = (Keyboard.Modifiers & ModifierKeys.Control) == 0;
            fTotalDifference.X = lDif.X * lStep;
            fTotalDifference.Y = lDif.Y * lStep;
            Vector lSnappingOffset = new Vector(0, 0);
            // Keyboard snapping uses 3 as the gap it pulls toward or away from neighbouring
            // rectangles. Its correction is added on top of the step.
            if(lAutomaticSnap) lSnappingOffset = GetKeyboardSnapping(new Vector(fTotalDifference.X, fTotalDifference.Y), fSelRect, fSelAngle, 3);
            lSnappingOffset.X += fTotalDifference.X;
            lSnappingOffset.Y += fTotalDifference.Y;

            // Lines are moved from their stored baseline. That baseline equals the current
            // position because ActualizeSelection re-baselines after every step.
            if (fSelectionType != enSelectionType.Line)
            {
                Rect lOriginalRect = fSelRect;
                fSelRect.Offset(lSnappingOffset);
                // A step that would leave the selection entirely off the page is rolled back, with
                // no component update and no notification.
                if (ComponentsDeleted())
                {
                    fSelRect = lOriginalRect;
                    return;
                }
            }
            else
            {
                Point lOrigPoint1 = fPoint1;
                Point lOrigPoint2 = fPoint2;
                fPoint1 = Point.Add(fPoint1Orig, lSnappingOffset);
                fPoint2 = Point.Add(fPoint2Orig, lSnappingOffset);
                if (ComponentsDeleted())
                {
                    fPoint1 = lOrigPoint1;
                    fPoint2 = lOrigPoint2;
                    return;
                }
            }
            // Bounds are pushed, committed and announced as one step, then a fresh baseline is
            // taken and the selection's own snapping points are rebuilt.
            UpdateComponents();
            UpdateComponentsCompleted();
            OnSelectionNotify(SelectionOperationType.KeyboardStep);

            ActualizeSelection();
            ShowImageToolbar();
            AddSelectionSnappingPoints();
            // The spad warning is checked only when snapping was active for this step.
            if(lAutomaticSnap) ShowSpadWarning();
        } 
        #endregion

        /// <summary>
        /// The shared dictionary of handle templates is loaded on the first call only; later calls
        /// return at once.
        /// </summary>
        public static void EnsureResources()
        {
            if (fResourceDictionary == null)
            {
                fResourceDictionary = Application.LoadComponent(new Uri("BrimeRelWpf;component/Dictionary.xaml", UriKind.Relative)) as ResourceDictionary;
            }
        }

        /// <summary>
        /// Takes a new baseline from the components. With several items, the canvas is fitted
        /// around all of them at the current group angle. With one item, the component's own bounds
        /// and rotation are used directly and fSelectionAngle stays 0. fItems must not be empty.
        /// </summary>
        private void ActualizeSelection()
        {
            // Actualize state after user operation, or at start of function
            if (fItems.Count > 1)  // do groupy sa vela okenok
            {
                Rect lBounds = GetBoundsRect(fSelAngle);
                fSelectionAngle = fSelAngle;
                // First process Multiselectkcia

                fSelRect = new Rect(0, 0, lBounds.Width, lBounds.Height);
                fParentOffset = new Vector(lBounds.Left, lBounds.Top);
                fSelAngleOrig = fSelAngle;
                fSelRectOrig = fSelRect;
                Canvas.SetLeft(this, fParentOffset.X);
                Canvas.SetTop(this, fParentOffset.Y);
                Width = lBounds.Width;
                Height = lBounds.Height;
                // The canvas rotates around its own centre, matching how GetBoundsRect derived its
                // unrotated top-left.
                RenderTransform = new RotateTransform(fSelAngle, lBounds.Width / 2, lBounds.Height / 2);
            }
            else // a pri editaci jen ramecky, ktere slouzi i pro otacenu selection
            {
                Rect lBounds = fItems[0].Component.GetBounds();
                fSelAngle = fItems[0].Component.GetRotation();
                fSelectionAngle = 0;
                fSelRect = new Rect(0, 0, lBounds.Width, lBounds.Height);
                fParentOffset = new Vector(lBounds.Left, lBounds.Top);
                fSelAngleOrig = fSelAngle;
                fSelRectOrig = fSelRect;
                Canvas.SetLeft(this, fParentOffset.X);
                Canvas.SetTop(this, fParentOffset.Y);
                Width = lBounds.Width;
                Height = lBounds.Height;
                RenderTransform = new RotateTransform(fSelAngle, lBounds.Width / 2, lBounds.Height / 2);
                // Endpoints are placed in selection coordinates on the diagonal given by the
                // line's edit type.
                if (fSelectionType == enSelectionType.Line)
                {
                    enComponentType lEdit = fItems[0].Component.GetEditType();
                    if (lEdit == enComponentType.LineNWSE)
                    {
                        fPoint1 = new Point(0, 0);
                        fPoint2 = new Point(lBounds.Width, lBounds.Height);
                    }
                    else
                    {
                        fPoint1 = new Point(lBounds.Width, 0);
                        fPoint2 = new Point(0, lBounds.Height);
                    }
                    fPoint1Orig = fPoint1;
                    fPoint2Orig = fPoint2;
                }
            }

            UpdateThumbsLocation();
            UpdatePolygon();
            for (int i = 0; i < fItems.Count; i++)
            {
                // InitOrigValues has to run before UpdatePolygon, which scales the baseline it
                // stores.
                fItems[i].InitOrigValues(fParentOffset, fItems.Count > 1);
                // Item geometry follows page axes while the canvas is rotated by fSelectionAngle,
                // so items are counter-rotated around the canvas centre to land at their page
                // positions.
                fItems[i].UpdatePolygon(fSelRectOrig, fSelRect,
                    new RotateTransform(-fSelectionAngle, fSelRectOrig.Width / 2, fSelRectOrig.Height / 2));
            }
            
            UpdatePictDragger();
            UpdateCursors();
            HideSnappingLines();
        }

        #region Update Selection area after operation end

        /// <summary>
        /// Finds the smallest rectangle aligned with aSelAngle that encloses every box's rotated
        /// corners and every line's two endpoints. It is returned in page coordinates as the
        /// unrotated rectangle that lands on that enclosure when rotated by aSelAngle around its
        /// centre. With no items it returns a zero-sized rect at the origin.
        /// </summary>
        private Rect GetBoundsRect(double aSelAngle)
        {
            // The ±1,000,000 starting values assume all coordinates lie within that range.
            Point lMin = new Point(1000000, 1000000);
            Point lMax = new Point(-1000000, -1000000);

            if (fItems.Count > 0)
            {
                // Rotating by −aSelAngle brings the points into the selection's axes, where plain
                // min/max gives an aligned box.
                RotateTransform lRotate = new RotateTransform(-aSelAngle);

                // vypocitat velikost tak, aby se do ni polozky normalne vesly i s rotaci
                for (int i = 0; i < fItems.Count; i++)
                {
                    enComponentType lType = fItems[i].Component.GetEditType();
                    Rect lRect = fItems[i].Component.GetBounds();

                    TransformGroup lTransform = new TransformGroup();
                    if (lType == enComponentType.Box)
                    {
                        lTransform.Children.Add(new RotateTransform(fItems[i].Component.GetRotation(), lRect.Left + lRect.Width / 2, lRect.Top + lRect.Height / 2));
                    }
                    lTransform.Children.Add(lRotate);

                    // A line contributes only the two corners on its own diagonal.
                    if (lType == enComponentType.Box || lType == enComponentType.LineNWSE)
                    {
                        GetRanges(lTransform.Transform(lRect.TopLeft), ref lMin, ref lMax);
                    }
                    if (lType == enComponentType.Box || lType == enComponentType.LineNESW)
                    {
                        GetRanges(lTransform.Transform(lRect.TopRight), ref lMin, ref lMax);
                    }
                    if (lType == enComponentType.Box || lType == enComponentType.LineNWSE)
                    {
                        GetRanges(lTransform.Transform(lRect.BottomRight), ref lMin, ref lMax);
                    }
                    if (lType == enComponentType.Box || lType == enComponentType.LineNESW)
                    {
                        GetRanges(lTransform.Transform(lRect.BottomLeft), ref lMin, ref lMax);
                    }
                }

                // spatna transformace by zkomplikovala pocitani nasnapovani, tak jsme ji radsi dodelali
                Size lSize = new Size(lMax.X - lMin.X, lMax.Y - lMin.Y);
                // The enclosure's centre and minimum corner are mapped back to page space. Turning
                // that corner by −aSelAngle around the centre gives the unrotated top-left. At
                // angle 0 both transforms are identities and the result is (minX, minY, width,
                // height).
                Point lBasePoint = lRotate.Inverse.Transform(new Point(lMin.X + lSize.Width / 2, lMin.Y + lSize.Height / 2));
                RotateTransform lTopLeft2Origin = new RotateTransform(-aSelAngle, lBasePoint.X, lBasePoint.Y);

                lMin = lRotate.Inverse.Transform(lMin);
                lMin = lTopLeft2Origin.Transform(lMin);

                return new Rect(lMin, lSize);
            }
            else return new Rect();
        }

        /// <summary>
        /// Widens a running min/max pair so that it includes aPoint.
        /// </summary>
        private void GetRanges(Point aPoint, ref Point aTopLeft, ref Point aBottomRight)
        {
            aTopLeft.X = Math.Min(aPoint.X, aTopLeft.X);
            aTopLeft.Y = Math.Min(aPoint.Y, aTopLeft.Y);
            aBottomRight.X = Math.Max(aPoint.X, aBottomRight.X);
            aBottomRight.Y = Math.Max(aPoint.Y, aBottomRight.Y);
        }
        #endregion

        #region Create Thumb for Move, Size, Rotate operations

        /// <summary>
        /// Each thumb stores its kind in Tag; every layout, cursor and drag routine switches on it.
        /// </summary>
        private enum enThumbType { None, Mover, MoverFrame, Rotate, NorthWest, North, NorthEast, East, SouthEast, South, SouthWest, West, Point1, Point2 };

        /// <summary>
        /// A line gets a mover and two endpoint handles. Boxes get mover, frame, rotate and corner
        /// handles; side handles are left out for groups, which scale only through corners.
        /// </summary>
        private void CreateThumbs()
        {
            fMoverThumb = null;
            if (fSelectionType == enSelectionType.Line)
            {
                fMoverThumb = CreateThumb(enThumbType.Mover);
                CreateThumb(enThumbType.Point1);
                CreateThumb(enThumbType.Point2);
            }
            else
            {
                fMoverThumb = CreateThumb(enThumbType.Mover);
                CreateThumb(enThumbType.MoverFrame);
                CreateThumb(enThumbType.Rotate);
                if (fSelectionType != enSelectionType.Group)
                {
                    CreateThumb(enThumbType.North);
                    CreateThumb(enThumbType.West);
                    CreateThumb(enThumbType.East);
                    CreateThumb(enThumbType.South);
                }
                CreateThumb(enThumbType.NorthWest);
                CreateThumb(enThumbType.NorthEast);
                CreateThumb(enThumbType.SouthWest);
                CreateThumb(enThumbType.SouthEast);
            }
        }

        /// <summary>
        /// Builds a 15×15 handle wired to the drag events and adds it to Children. Children added
        /// later are drawn above earlier ones.
        /// </summary>
        private RThumb CreateThumb(enThumbType aType)
        {
            RThumb lThumb = new RThumb();
            lThumb.Width = 15;
            lThumb.Height = 15;
            lThumb.Tag = aType;
            lThumb.Background = Brushes.Black;
            lThumb.Cursor = Cursors.SizeAll;
            // Focusing on press keeps keyboard input with this selection during and after a drag.
            lThumb.PreviewMouseDown += new MouseButtonEventHandler(Thumb_PreviewMouseDown);
            lThumb.DragStarted += new DragStartedEventHandler(ThumbDragStarted);
            lThumb.DragDelta += new DragDeltaEventHandler(ThumbDragDelta);
            lThumb.DragCompleted += new DragCompletedEventHandler(ThumbDragCompleted);
            if (aType == enThumbType.Rotate)
            {
                lThumb.Template = fResourceDictionary["handle-round_green"] as ControlTemplate;
            }
            else if (aType == enThumbType.Mover)
            {
                // A line's mover gets no hit-test callback; its hit area is set along the line by
                // SetThumbLocation instead.
                if (fSelectionType == enSelectionType.Line)
                {
                    // pri Line jsou dulezite thumby, ale ne mover
                    lThumb.Template = null;
                }
                else
                {
                    lThumb.Template = null;
                    lThumb.SetHitTestCallback(fMoverHitTest);
                }
            }
            else if (aType == enThumbType.MoverFrame)
            {
                lThumb.Template = fResourceDictionary["border-mover"] as ControlTemplate;
            }
            else
            {
                // Handle colour follows the selection type. Pictures get round corners and square
                // sides, and groups fall through to the default.
                switch (fSelectionType)
                {
                    case enSelectionType.Picture:
                    case enSelectionType.PictureEmpty:
                        if (aType == enThumbType.NorthEast || aType == enThumbType.NorthWest || aType == enThumbType.SouthEast || aType == enThumbType.SouthWest)
                        {
                            lThumb.Template = fResourceDictionary["handle-round_blue"] as ControlTemplate;
                        }
                        else
                        {
                            lThumb.Template = fResourceDictionary["handle-square_blue"] as ControlTemplate;
                        }
                        break;
                    case enSelectionType.Text:
                        lThumb.Template = fResourceDictionary["handle-square_yellow"] as ControlTemplate;
                        break;
                    case enSelectionType.Rect:
                    case enSelectionType.Line:
                        lThumb.Template = fResourceDictionary["handle-square_grey"] as ControlTemplate;
                        break;
                    default:
                        lThumb.Template = fResourceDictionary["handle-square_blue"] as ControlTemplate;
                        break;
                }
            }

            Children.Add(lThumb);
            return lThumb;
        }

        /// <summary>
        /// Walks every child; SetThumbLocation ignores children that are not RThumb.
        /// </summary>
        private void UpdateThumbsLocation()
        {
            // refreshes thumbs offset after operation end (change of bounds)
            for (int i = 0; i < Children.Count; i++)
            {
                SetThumbLocation(Children[i] as RThumb);
            }
        }

        /// <summary>
        /// Centres the handle on its anchor point of fSelRect, in selection-canvas coordinates.
        /// </summary>
        private void SetThumbLocation(RThumb aThumb)
        {
            if (aThumb == null) return;

            enThumbType lType = (enThumbType)aThumb.Tag;
            double lHalfWidth = aThumb.Width / 2;
            double lHalfHeight = aThumb.Height / 2;
            switch (lType)
            {
                case enThumbType.NorthWest:
                    aThumb.SetLocation(fSelRect.Left - lHalfWidth, fSelRect.Top - lHalfHeight);
                    break;
                case enThumbType.North:
                    aThumb.SetLocation(fSelRect.Left + fSelRect.Width / 2 - lHalfWidth, fSelRect.Top - lHalfHeight);
                    break;
                case enThumbType.NorthEast:
                    aThumb.SetLocation(fSelRect.Right - lHalfWidth, fSelRect.Top - lHalfHeight);
                    break;
                case enThumbType.West:
                    aThumb.SetLocation(fSelRect.Left - lHalfWidth, fSelRect.Top + fSelRect.Height / 2 - lHalfHeight);
                    break;
                case enThumbType.East:
                    aThumb.SetLocation(fSelRect.Right - lHalfWidth, fSelRect.Top + fSelRect.Height / 2 - lHalfHeight);
                    break;
                case enThumbType.SouthWest:
                    aThumb.SetLocation(fSelRect.Left - lHalfWidth, fSelRect.Bottom - lHalfHeight);
                    break;
                case enThumbType.South:
                    aThumb.SetLocation(fSelRect.Left + fSelRect.Width / 2 - lHalfWidth, fSelRect.Bottom - lHalfHeight);
                    break;
                case enThumbType.SouthEast:
                    aThumb.SetLocation(fSelRect.Right - lHalfWidth, fSelRect.Bottom - lHalfHeight);
                    // The south-east handle doubles as the text overflow marker.
                    ActualizeThumbTextOverflow(aThumb);
                    break;
                case enThumbType.Rotate:
                    Point lPoint = GetRotatePointCenter(fSelRect);
                    aThumb.SetLocation(lPoint.X - lHalfWidth, lPoint.Y - lHalfHeight);
                    break;
                // The mover's hit area depends on state. A line uses a band along its endpoints
                // with the stroke width. A group or a running drag uses fSelRect grown by 4. A
                // single idle selection ends up with the component's mover bounds shifted into
                // selection coordinates.
                case enThumbType.Mover:
                    if (fSelectionType == enSelectionType.Line)
                        // hit test area for Line Thumb is more precisely
                       aThumb.SetLineBounds(fPoint1, fPoint2, fItems[0].fComponent.GetStrokeWidth());
                    else if (fItems.Count != 1 || fDragedThumb != null)
                        // bud se jedna o group nebo se jedna o drag rezim
                        aThumb.SetBounds(Rect.Inflate(fSelRect, 4, 4));
                    else
                    {
                        // single selection v non drag mode, pouzije se specialni TemplateMask
                        aThumb.SetBounds(Rect.Inflate(fSelRect, 4, 4));
                        Rect lMask = fItems[0].fComponent.GetMoverBounds();
                        lMask.Offset(-fParentOffset.X, -fParentOffset.Y);
                        aThumb.SetBounds(lMask);
                    }
                    break;
                case enThumbType.MoverFrame:
                    aThumb.SetBounds(Rect.Inflate(fSelRect, 4, 4));
                    break;
                case enThumbType.Point1:
                    aThumb.SetLocation(fPoint1.X - lHalfWidth, fPoint1.Y - lHalfHeight);
                    break;
                case enThumbType.Point2:
                    aThumb.SetLocation(fPoint2.X - lHalfWidth, fPoint2.Y - lHalfHeight);
                    break;
                default:
                    // Reached only for None, which no created thumb carries.
                    throw new ApplicationException(string.Format("Unsupported ThumbType {0}", lType.ToString()));
            }
        }

        /// <summary>
        /// Example: for rect (0,0,100,50) the rotate handle centre is (50,−24).
        /// </summary>
        private Point GetRotatePointCenter(Rect aBounds)
        {
            return new Point(aBounds.Left + aBounds.Width / 2, aBounds.Top - 24); // rotate stick is 24px long (costant)
        }


        /// <summary>
        /// Only text selections use this. The template changes only when the overflow state differs
        /// from the one recorded in fOverflowThumb.
        /// </summary>
        private void ActualizeThumbTextOverflow(RThumb aThumb)
        {
            if (fSelectionType != enSelectionType.Text) return;
            bool lOverflow = fItems[0].Component.GetOverflow();
            if (fOverflowThumb)
            {
                if (!lOverflow)
                {
                    aThumb.Template = fResourceDictionary["handle-square_yellow"] as ControlTemplate;
                    fOverflowThumb = false;
                }
            }
            else
            {
                if (lOverflow)
                {
                    aThumb.Template = fResourceDictionary["handle-square_yellow_warn"] as ControlTemplate;
                    fOverflowThumb = true;
                }
            }
        }

        #endregion

        #region Create and Update Selection Polygon

        /// <summary>
        /// The stick line always exists; the rectangle polygon exists only for non-line selections.
        /// In both branches the polygon and the line share one brush, so recolouring the line's
        /// brush recolours both.
        /// </summary>
        private void CreatePolygon()
        {
            fSelPolygonLine = new System.Windows.Shapes.Line();
            fSelPolygonLine.Stroke = new SolidColorBrush();
            fSelPolygonLine.StrokeThickness = 1;
            Children.Add(fSelPolygonLine);

            if (fSelectionType != enSelectionType.Line)
            {
                fSelPolygon = new Polygon();
                fSelPolygon.Points.Add(new Point(0, 0));
                fSelPolygon.Points.Add(new Point(0, 0));
                fSelPolygon.Points.Add(new Point(0, 0));
                fSelPolygon.Points.Add(new Point(0, 0));

                if (fSelectionType == enSelectionType.Group)
                {
                    // Dashes mark a group outline.
                    fSelPolygon.StrokeDashArray = new DoubleCollection(new double[] { 5, 5 });
                    fSelPolygon.Stroke = fSelPolygonLine.Stroke;
                    fSelPolygonLine.StrokeDashArray = new DoubleCollection(new double[] { 4, 4 });
                    fSelPolygonLine.Stroke = fSelPolygon.Stroke;
                    fSelPolygonLine.StrokeThickness = fSelPolygon.StrokeThickness;
                }
                else
                {
                    fSelPolygon.Stroke = fSelPolygonLine.Stroke;
                    fSelPolygon.StrokeThickness = fSelPolygonLine.StrokeThickness;
                }
                Children.Add(fSelPolygon);
            }
        }

        /// <summary>
        /// For a line, the shape follows the endpoints. Otherwise the stick runs from 4 below the
        /// rotate handle's centre down to the top edge, and the polygon follows the rectangle's
        /// corners.
        /// </summary>
        private void UpdatePolygon()
        {
            if (fSelectionType == enSelectionType.Line)
            {
                fSelPolygonLine.X1 = fPoint1.X;
                fSelPolygonLine.Y1 = fPoint1.Y;
                fSelPolygonLine.X2 = fPoint2.X;
                fSelPolygonLine.Y2 = fPoint2.Y;
            }
            else
            {
                // Actualize rotate line
                Point lLength = GetRotatePointCenter(fSelRect);
                fSelPolygonLine.X1 = lLength.X;
                fSelPolygonLine.Y1 = lLength.Y + 4;
                fSelPolygonLine.X2 = lLength.X;
                fSelPolygonLine.Y2 = fSelRect.Top;

                // First update selection polygon
                fSelPolygon.Points[0] = fSelRect.TopLeft;
                fSelPolygon.Points[1] = fSelRect.TopRight;
                fSelPolygon.Points[2] = fSelRect.BottomRight;
                fSelPolygon.Points[3] = fSelRect.BottomLeft;
            }
            UpdatePolygonColor();
        }

        private void UpdatePolygonColor()
        {
            // Returns early when no items or shapes exist yet, since ChangeFocused and
            // UpdatePolygon can run at such times.
            if (fItems == null || fItems.Count == 0 || fSelPolygonLine == null) return;
            if (fSelectionType == enSelectionType.Text && fItems[0].Component.GetOverflow())
            {
                ((SolidColorBrush)fSelPolygonLine.Stroke).Color = fRedTextPolygonColor;
            }
            else
            {
                ((SolidColorBrush)fSelPolygonLine.Stroke).Color = fPolygonColor;
            }
        }
        #endregion

        #region Update Cursors of ResizeThumbs in respect to current gRotate angle

        private enum enResizeCursor { NWSE, NS, NESW, WE };

        /// <summary>
        /// The angle is brought into [0,360) and split into eight 45° zones centred on multiples of
        /// 45°. Example: 30° gives (52/45) = zone 1, and 170° gives zone 4.
        /// </summary>
        private void UpdateCursors()
        {
            double lAngle = fSelAngle;
            for (; lAngle < 0; lAngle += 360) ;
            lAngle %= 360;
            // the * 8 / 360 is there because we have 8 cursors to rotate
            // the + 22 is there because the rotation should happen at the 23/24 degrees mark
            int lZone = ((int)(Math.Truncate((lAngle + 22) / 45)) % 8);
            for (int i = 0; i < Children.Count; i++)
            {
                SetThumbCursor(Children[i] as Thumb, lZone);
            }
        }

        private void SetThumbCursor(Thumb aThumb, int aZone)
        {
            if (aThumb == null) return;

            enThumbType lType = (enThumbType)aThumb.Tag;
            switch (lType)
            {
                case enThumbType.NorthWest:
                case enThumbType.SouthEast:
                    aThumb.Cursor = GetResizeCursor(enResizeCursor.NWSE, aZone);
                    break;
                case enThumbType.NorthEast:
                case enThumbType.SouthWest:
                    aThumb.Cursor = GetResizeCursor(enResizeCursor.NESW, aZone);
                    break;
                case enThumbType.North:
                case enThumbType.South:
                    aThumb.Cursor = GetResizeCursor(enResizeCursor.NS, aZone);
                    break;
                case enThumbType.East:
                case enThumbType.West:
                    aThumb.Cursor = GetResizeCursor(enResizeCursor.WE, aZone);
                    break;
                case enThumbType.Mover:
                case enThumbType.MoverFrame:
                    aThumb.Cursor = MoveCursor;
                    break;
                case enThumbType.Rotate:
                    aThumb.Cursor = RotateCursor;
                    break;
                case enThumbType.Point1:
                case enThumbType.Point2:
                    aThumb.Cursor = MoveCursor;
                    break;
                default:
                    throw new ApplicationException(string.Format("Unsupported ThumbType {0}", lType.ToString()));
            }
        }

        /// <summary>
        /// The enum lists the four cursors 45° apart, so adding the zone rotates the choice.
        /// Example: an NS handle (1) in zone 1 shows NESW, and in zone 4 shows NS again because
        /// 180° looks the same.
        /// </summary>
        private Cursor GetResizeCursor(enResizeCursor aType, int aZone)
        {
            switch ((enResizeCursor)(((int)aType + aZone) % 4))
            {
                case enResizeCursor.NWSE:
                    return NWSECursor;
                case enResizeCursor.NS:
                    return NSCursor;
                case enResizeCursor.NESW:
                    return NESWCursor;
                case enResizeCursor.WE:
                    return WECursor;
            }
            throw new ApplicationException(string.Format("Unknown cursor type {0}/{1}", aType.ToString(), aZone.ToString()));
        }
        #endregion

        #region Manipulation Functions

        private void OnSelectionNotify(SelectionOperationType aOperation)
        {
            if (fSelectionNotify != null)
            {
                fSelectionNotify(aOperation);
            }
        }

        /// <summary>
        /// Geometry is rebuilt from the baseline on every step: fSelRect is reset and the total
        /// pointer offset applied once. The order is aspect-ratio projection, then snapping, then
        /// minimum-size clamping with aspect expansion.
        /// </summary>
        private void UpdateSelection(enThumbType aType)
        {
            // Test for additional operation switches
            bool lAspectRatio;
            bool lSnapping;
            GetExtraOperations(aType, out lAspectRatio, out lSnapping);

            Vector lDifVector = new Vector(fTotalDifference.X, fTotalDifference.Y);
            fSelRect = fSelRectOrig;
            Vector lSnappingOffset;

            // The centre of the baseline rectangle is the fixed end of the line along which
            // aspect-preserving snaps move a corner.
            Point lCentr = new Point(fSelRect.X + fSelRect.Width / 2, fSelRect.Y + fSelRect.Height / 2);

            // AA - volano pri zmene velkosti a presunu, AA pri zmene velkosti, SN pri presunu
            lDifVector = !lAspectRatio ? lDifVector : AspectRatio(lDifVector, aType, fSelRectOrig.Size);

            switch (aType)
            {
                // Moving the top-left shrinks the size by the same amount. Example: diff (10,5) on
                // (0,0,100,50) gives (10,5,90,45).
                case enThumbType.NorthWest:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, lAspectRatio, lCentr, fSelRect.TopLeft, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Offset(lDifVector.X, lDifVector.Y);
                    fSelRect.Width -= lDifVector.X;
                    fSelRect.Height -= lDifVector.Y;
                    break;
                case enThumbType.North:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, lCentr, new Point(lCentr.X, fSelRect.Y), 
                        new Vector(0, lDifVector.Y)); // vertical AA is not supported for Y
                    lDifVector.Y += lSnappingOffset.Y;
                    lDifVector = CheckDifference(false, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Y += lDifVector.Y;
                    fSelRect.Height -= lDifVector.Y;
                    break;
                case enThumbType.NorthEast:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, lAspectRatio, lCentr, fSelRect.TopRight, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Y += lDifVector.Y;
                    fSelRect.Width += lDifVector.X;
                    fSelRect.Height -= lDifVector.Y;
                    break;
                case enThumbType.West:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, lCentr, new Point(fSelRect.X, lCentr.Y), 
                        new Vector(lDifVector.X, 0)); // horizontal AA not supported
                    lDifVector.X += lSnappingOffset.X;
                    lDifVector = CheckDifference(false, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.X += lDifVector.X;
                    fSelRect.Width -= lDifVector.X;
                    break;
                case enThumbType.East:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, lCentr, new Point(fSelRect.Right, lCentr.Y), 
                        new Vector(lDifVector.X, 0)); // horizontal AA not supported
                    lDifVector.X += lSnappingOffset.X;
                    // GetExtraOperations sets no aspect ratio for side handles, so East and South
                    // behave like North and West here.
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Width += lDifVector.X;
                    break;
                case enThumbType.SouthWest:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, lAspectRatio, lCentr, fSelRect.BottomLeft, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.X += lDifVector.X;
                    fSelRect.Width -= lDifVector.X;
                    fSelRect.Height += lDifVector.Y;
                    break;
                case enThumbType.South:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, lCentr, new Point(lCentr.X, fSelRect.Bottom), 
                        new Vector(0, lDifVector.Y)); // vertical AA is not supported for Y
                    lDifVector.Y += lSnappingOffset.Y;
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Height += lDifVector.Y;
                    break;
                case enThumbType.SouthEast:
                    // AA:SN
                    lSnappingOffset = GetSnappingOffset(lSnapping, lAspectRatio, lCentr, fSelRect.BottomRight, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                    lDifVector = CheckDifference(lAspectRatio, lDifVector, aType, fSelRectOrig.Size);
                    fSelRect.Width += lDifVector.X;
                    fSelRect.Height += lDifVector.Y;
                    break;
                case enThumbType.Mover:
                case enThumbType.MoverFrame:
                    if (fSelectionType != enSelectionType.Line)
                    {
                        // Corners and centre are all candidate anchors; the closest one to any
                        // snapping point sets the offset for the whole rectangle.
                        lSnappingOffset = GetSnappingOffsetMove(lSnapping, new Point[5] { fSelRect.TopLeft, fSelRect.TopRight, 
                            fSelRect.BottomRight, fSelRect.BottomLeft, lCentr}, lDifVector);
                        lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                        // In move direction there is no MinPrecisionTest
                        fSelRect.Offset(lDifVector);
                    }
                    else
                    {
                        lSnappingOffset = GetSnappingOffsetMove(lSnapping, new Point[2] { fPoint1Orig, fPoint2Orig}, lDifVector);
                        lDifVector = Vector.Add(lDifVector, lSnappingOffset);
                        // In move direction there is no MinPrecisionTest
                        fPoint1 = Point.Add(fPoint1Orig, lDifVector);
                        fPoint2 = Point.Add(fPoint2Orig, lDifVector);
                    }
                    break;
                // The angles of the stick tip relative to the centre are compared before and after
                // adding the pointer offset. Example: tip at (0,−49) gives 90°; moved by (49,49)
                // it becomes (49,0) at 0°, so 90° is added and the selection turns clockwise on
                // screen.
                case enThumbType.Rotate:
                    Point lCenter = GetRotatePointCenter(fSelRectOrig);
                    lCenter.Offset(-(fSelRectOrig.X + fSelRectOrig.Width / 2), -(fSelRectOrig.Y + fSelRectOrig.Height / 2));
                    double lOriginalAngle = GetAngle(lCenter);
                    lCenter.Offset(fTotalDifference.X, fTotalDifference.Y);
                    double lMovedAngle = GetAngle(lCenter);
                    double lDiffAngle = lOriginalAngle - lMovedAngle;

                    // AA:Shift Disabled
                    RotateTransform lRenderTransform = this.RenderTransform as RotateTransform;
                    // The summed angle is normalised and, with snapping on, pulled to the nearest
                    // snapping angle within sensitivity.
                    double lAngle = GetSnappingAngle(lSnapping, lRenderTransform.Angle + lDiffAngle);

                    lRenderTransform.Angle = lAngle;
                    fSelAngle = lAngle;

                    break;
                case enThumbType.Point1:
                    // AA:Shift Disabled
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, new Point(), fPoint1Orig, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);

                    fPoint1 = Point.Add(fPoint1Orig, lDifVector);
                    CheckLineSize(aType);
                    break;
                case enThumbType.Point2:
                    // AA:Shift Disabled
                    lSnappingOffset = GetSnappingOffset(lSnapping, false, new Point(), fPoint2Orig, lDifVector);
                    lDifVector = Vector.Add(lDifVector, lSnappingOffset);

                    fPoint2 = Point.Add(fPoint2Orig, lDifVector);
                    CheckLineSize(aType);
                    break;
                default:
                    throw new ApplicationException(string.Format("Unsupported ThumbType {0}", aType.ToString()));
            }
        }

        /// <summary>
        /// Y is negated because screen Y grows downward, giving a counter-clockwise math angle in
        /// degrees. Example: (1,−1) gives 45.
        /// </summary>
        private double GetAngle(Point aPoint)
        {
            return Math.Atan2(-aPoint.Y, aPoint.X) * 180 / Math.PI;
        }

        /// <summary>
        /// Returns −1 for handles on the west edge, where a positive X change shrinks the width.
        /// DYSign does the same for the north edge.
        /// </summary>
        private double DXSign(enThumbType aType)
        {
            if (aType == enThumbType.West || aType == enThumbType.NorthWest || aType == enThumbType.SouthWest)
                return -1;
            else
                return 1;
        }

        private double DYSign(enThumbType aType)
        {
            if (aType == enThumbType.North || aType == enThumbType.NorthWest || aType == enThumbType.NorthEast)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Pushes the difference back so the resulting size is at least fMinPixSize. Example: East,
        /// width 100, diff.X −95 and minimum 12 give width 5, so diff.X becomes −88 and the width
        /// 12.
        /// </summary>
        private Vector CheckDifference(bool aAspectRatio, Vector aDiff, enThumbType aType, Size aOrigSize)
        {
            Vector lDiff = aDiff;
            double lWidth = aOrigSize.Width + DXSign(aType) * lDiff.X;
            double lHeight = aOrigSize.Height + DYSign(aType) * lDiff.Y;
            if (lWidth < fMinPixSize)
                lDiff.X += DXSign(aType) * (fMinPixSize - lWidth);
            if (lHeight < fMinPixSize)
                lDiff.Y += DYSign(aType) * (fMinPixSize - lHeight);

            if (!aAspectRatio)  // AA uz je udelany, nemelo by se to delat podruhe
                return lDiff;
            return AspectRatioExpand(lDiff, aType, aOrigSize);
        }

        /// <summary>
        /// Applies only when both spans are within fMinPixSize. It then moves the dragged endpoint
        /// along the larger span so that span equals fMinPixSize, keeping its direction. Example:
        /// p1 (0,0), p2 (5,3), minimum 12 and dragging Point2 give p2 (12,3).
        /// </summary>
        private void CheckLineSize(enThumbType aType)
        {
            double lWidth = fPoint2.X - fPoint1.X;
            double lHeight = fPoint2.Y - fPoint1.Y;
            int lWSign = lWidth < 0 ? -1 : 1;
            int lHSign = lHeight < 0 ? -1 : 1;
            lWidth = Math.Abs(lWidth);
            lHeight = Math.Abs(lHeight);
            if (lWidth <= fMinPixSize && lHeight <= fMinPixSize)
            {
                if (aType == enThumbType.Point1)
                {
                    if (lWidth > lHeight)
                        fPoint1.X = fPoint2.X - lWSign * fMinPixSize;
                    else
                        fPoint1.Y = fPoint2.Y - lHSign * fMinPixSize;
                }
                else
                {
                    if (lWidth > lHeight)
                        fPoint2.X = fPoint1.X + lWSign * fMinPixSize;
                    else
                        fPoint2.Y = fPoint1.Y + lHSign * fMinPixSize;
                }
            }
        }

        /// <summary>
        /// Projects the dragged corner onto the rectangle diagonal through its centre, so width and
        /// height keep their ratio. It rotates the diagonal level, drops the point onto it by
        /// setting Y to the centre height, and rotates back. Example: 100×100, SE, diff (10,0)
        /// projects (110,100) to (105,105), returning (5,5).
        /// </summary>
        private Vector AspectRatio(Vector aDiff, enThumbType aType, Size aOrigSize)
        {
            Point lCorner = new Point(0, 0);
            // Transformme diagonalnu na vektor kolmy na NWSE diagonalu

            if (aType == enThumbType.NorthEast || aType == enThumbType.SouthEast)
                lCorner.X += aOrigSize.Width;
            if (aType == enThumbType.SouthWest || aType == enThumbType.SouthEast)
                lCorner.Y += aOrigSize.Height;

            double lDiagonal = Math.Atan2(aOrigSize.Height, aOrigSize.Width) * 180 / Math.PI;

            // NE and SW corners lie on the other diagonal, whose slope has the opposite sign.
            if (aType == enThumbType.NorthEast || aType == enThumbType.SouthWest)
                lDiagonal = -lDiagonal;

            RotateTransform lPushOntoDiagonal = new RotateTransform(-lDiagonal, aOrigSize.Width / 2, aOrigSize.Height / 2);
            Point lTransformedPoint = lPushOntoDiagonal.Transform(Point.Add(lCorner, aDiff));
            lTransformedPoint.Y = aOrigSize.Height / 2;
            lTransformedPoint = lPushOntoDiagonal.Inverse.Transform(lTransformedPoint);

            return Point.Subtract(lTransformedPoint, lCorner);

        }

        /// <summary>
        /// After clamping, the dimension that fell short is grown so the size matches the original
        /// ratio again. Example: 100×50 clamped to 12×12 gives 24 &gt; 12, so the width becomes 24
        /// and the size 24×12.
        /// </summary>
        private Vector AspectRatioExpand(Vector aDiff, enThumbType aType, Size aOrigSize)
        {
            Vector lResult = aDiff;

            double lBaseY = aOrigSize.Height + DYSign(aType) * lResult.Y;
            double lBaseX = aOrigSize.Width + DXSign(aType) * lResult.X;
            double lXX = lBaseY * aOrigSize.Width / aOrigSize.Height;
            if (lXX > lBaseX)
            {
                lResult.X = DXSign(aType) * (lXX - fSelRectOrig.Width);
            }
            else
            {
                double lYY = lBaseX * aOrigSize.Height / aOrigSize.Width;
                lResult.Y = DYSign(aType) * (lYY - aOrigSize.Height);
            }
            return lResult;
        }

        /// <summary>
        /// Example: −30 gives 330 and 400 gives 40.
        /// </summary>
        private double NormalizeAngle(double aAngle)
        {
            for (; aAngle < 0; aAngle += 360);
            return aAngle % 360;
        }

        /// <summary>
        /// Aspect ratio applies only to corner handles: always for groups, for pictures unless
        /// Shift is held, and never for other types. Snapping is the configured default toggled by
        /// Ctrl. Modifiers are read from the first component.
        /// </summary>
        private void GetExtraOperations(enThumbType aType, out bool aAspectRatio, out bool aSnapping)
        {
            ModifierKeys lModifiers = fItems[0].Component.Modifiers();
            switch (aType)
            {
                case enThumbType.NorthWest:
                case enThumbType.NorthEast:
                case enThumbType.SouthWest:
                case enThumbType.SouthEast:
                    if (fSelectionType != enSelectionType.Group)
                    {
                        if (fSelectionType == enSelectionType.Picture || fSelectionType == enSelectionType.PictureEmpty)  // Shift - PictureScale
                            aAspectRatio = ((lModifiers & ModifierKeys.Shift) == 0); // shift, nema AA
                        else
                            aAspectRatio = false;
                    }
                    else
                        aAspectRatio = true;
                    break;
                default:
                    aAspectRatio = false;
                    break;
            }

            aSnapping = Config.DefaultSnappingOn ^ ((lModifiers & ModifierKeys.Control) != 0);  // Ctrl, neni snap
        }

        #endregion

        #region Thumb Drag Events and Functions

        private void Thumb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// The thumb's start position becomes the base for total differences. The toolbar is hidden
        /// for the drag, and fThumbDelta is cleared so a click without movement counts as
        /// unchanged.
        /// </summary>
        private void ThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            Thumb lThumb = sender as Thumb;
            if (lThumb is Thumb)
            {
                fDifferenceBase.X = Canvas.GetLeft(lThumb);
                fDifferenceBase.Y = Canvas.GetTop(lThumb);
                fDragedThumb = lThumb;

                HideImageToolbar();

                OnSelectionNotify(SelectionOperationType.Started);
            }
            fThumbDelta = false;
        }

        /// <summary>
        /// The total offset is the thumb's position plus the reported change minus its position at
        /// drag start. That offset runs through geometry, live component updates, handles, outlines
        /// and guides on every step.
        /// </summary>
        private void ThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb lThumb = sender as Thumb;
            if (lThumb == null) return;

            fThumbDelta = true;

            fTotalDifference.X = Canvas.GetLeft(lThumb) + e.HorizontalChange - fDifferenceBase.X;
            fTotalDifference.Y = Canvas.GetTop(lThumb) + e.VerticalChange - fDifferenceBase.Y;

            UpdateSelection((enThumbType)lThumb.Tag);
            UpdateComponents();

            UpdateThumbsLocation();
            UpdatePolygon();
            for (int i = 0; i < fItems.Count; i++)
            {
                fItems[i].UpdatePolygon(fSelRectOrig, fSelRect,
                    new RotateTransform(-fSelectionAngle, fSelRectOrig.Width / 2, fSelRectOrig.Height / 2));
            }
            UpdateSnappingLines((enThumbType)lThumb.Tag);
            UpdatePictDragger();
            e.Handled = true; // to catch PreviewMouseDown event 
        }

        private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // On cancel, the original angle and a zero offset are re-run through UpdateSelection,
            // which resets the geometry to the baseline, and the components are pushed back to it.
            if (e.Canceled && fDragedThumb != null)
            {
                // Cancel - user pressed Escape key
                (RenderTransform as RotateTransform).Angle = fSelAngleOrig;
                fSelAngle = fSelAngleOrig;
                fTotalDifference = new Point(0, 0);
                UpdateSelection((enThumbType)fDragedThumb.Tag);
                UpdateComponents();

                OnSelectionNotify(SelectionOperationType.Canceled);
            }
            else
            {
                // Finished
                if (ComponentsDeleted())
                {
                    OnSelectionNotify(SelectionOperationType.Deleted);
                    return;
                }
                UpdateComponentsCompleted();
                if (fThumbDelta)
                {
                    OnSelectionNotify(SelectionOperationType.Finished);
                }
                else
                {
                    OnSelectionNotify(SelectionOperationType.FinishedUnchanged);
                }
            }
            // The drag flag is cleared before ActualizeSelection so the mover hit area returns to
            // its idle form.
            fDragedThumb = null;
            ActualizeSelection();
            ShowImageToolbar();

            AddSelectionSnappingPoints();
            if (fThumbDelta) ShowSpadWarning();
        }

        /// <summary>
        /// Maps selection geometry to page space by applying RenderTransform and adding
        /// fParentOffset. Boxes are rebuilt from their TL/BR points and the angle difference. Lines
        /// are normalised into a bounding rectangle with a direction, at angle 0.
        /// </summary>
        private void UpdateComponents()
        {
            RotateTransform lRenderTransform = RenderTransform as RotateTransform;
            for (int i = 0; i < fItems.Count; i++)
            {
                if(fItems[i] is RectSelectionItem)
                {
                    RectSelectionItem lItem = (RectSelectionItem)fItems[i];
                    // Example: single item at render angle 30 gives 30. A group turned from 10° to
                    // 25° holding an item at 40° gives 25+40−10 = 55.
                    double lDelta = lRenderTransform.Angle + lItem.OrigAngle - fSelectionAngle;

                    PointCollection lPoints = lItem.GetPoints(RectSelectionItem.enPoints.NWSE, fSelRectOrig, fSelRect,
                        new RotateTransform(-fSelectionAngle, fSelRectOrig.Width / 2, fSelRectOrig.Height / 2));

                    Point lPoint1 = Point.Add(lRenderTransform.Transform(lPoints[0]), fParentOffset);
                    Point lPoint2 = Point.Add(lRenderTransform.Transform(lPoints[1]), fParentOffset);
                    Rect lBounds = Transform2Bounds(lPoint1, lPoint2, lDelta);

                    fItems[i].Component.BoundsChanging(lBounds, lDelta, enComponentType.Box);
                }
                else if(fItems[i] is LineSelectionItem)
                {
                    LineSelectionItem lItem = (LineSelectionItem) fItems[i];
                    Point lPoint1;
                    Point lPoint2;
                    // A single line uses the endpoints UpdateSelection moved. A line inside a
                    // group is derived from the scaled group rectangle.
                    if (fItems.Count > 1)
                    {
                        lItem.GetPoints(out lPoint1, out lPoint2, fSelRectOrig, fSelRect,
                        new RotateTransform(-fSelectionAngle, fSelRectOrig.Width / 2, fSelRectOrig.Height / 2));
                    }
                    else
                    {
                        lPoint1 = fPoint1;
                        lPoint2 = fPoint2;
                    }
                    lPoint1 = Point.Add(lRenderTransform.Transform(lPoint1), fParentOffset);
                    lPoint2 = Point.Add(lRenderTransform.Transform(lPoint2), fParentOffset);
                    enComponentType lType = lItem.NormalizePoints(ref lPoint1, ref lPoint2);
                    
                    fItems[i].Component.BoundsChanging(new Rect(lPoint1, lPoint2), 0, lType);
                }
            }
        }

        /// <summary>
        /// Un-rotates two opposite corners around their midpoint to get axis-aligned bounds.
        /// Example: (75,−25) and (25,75) at 90° give back (0,0)–(100,50).
        /// </summary>
        private Rect Transform2Bounds(Point aTopLeft, Point aBottomRight, double aAngle)
        {
            // Transformuje body zarotovane o aAngle na porovnani bounds
            Point lCenter = new Point((aTopLeft.X + aBottomRight.X) / 2, (aTopLeft.Y + aBottomRight.Y) / 2);
            RotateTransform lRotate = new RotateTransform(-aAngle, lCenter.X, lCenter.Y);
            Point lTopLeft = lRotate.Transform(aTopLeft);
            Point lBottomRight = lRotate.Transform(aBottomRight);
            return new Rect(lTopLeft, lBottomRight);
        }

        private void UpdateComponentsCompleted()
        {
            for (int i = 0; i < fItems.Count; i++)
            {
                // Passes true only for the last item, marking the end of the batch.
                fItems[i].Component.BoundsChanged(i == fItems.Count - 1);
            }
        }

        /// <summary>
        /// Builds the selection's page-space quadrilateral and reports true when the page rectangle
        /// and it do not overlap at all.
        /// </summary>
        private bool ComponentsDeleted()
        {
            // test first to be certain, that component is not placed outside of boundaries
            RotateTransform lRenderTransform = RenderTransform as RotateTransform;
            Point lTopLeft = Point.Add(lRenderTransform.Transform(fSelRect.TopLeft), fParentOffset);
            Point lTopRight = Point.Add(lRenderTransform.Transform(fSelRect.TopRight), fParentOffset);
            Point lBottomLeft = Point.Add(lRenderTransform.Transform(fSelRect.BottomLeft), fParentOffset);
            Point lBottomRight = Point.Add(lRenderTransform.Transform(fSelRect.BottomRight), fParentOffset);

            PathFigure lPathFigure = new PathFigure();
            lPathFigure.StartPoint = lTopLeft;
            lPathFigure.Segments.Add(new LineSegment(lTopRight, false));
            lPathFigure.Segments.Add(new LineSegment(lBottomRight, false));
            lPathFigure.Segments.Add(new LineSegment(lBottomLeft, false));

            PathFigureCollection lFigures = new PathFigureCollection();
            lFigures.Add(lPathFigure);

            PathGeometry lSelectionPath = new PathGeometry();
            lSelectionPath.Figures = lFigures;

            RectangleGeometry lPage = new RectangleGeometry(new Rect(fPageOffset.X, fPageOffset.Y, fPageSize.Width, fPageSize.Height));
            bool lDeleted = lPage.FillContainsWithDetail(lSelectionPath) == IntersectionDetail.Empty;

            return lDeleted;
        }
        #endregion

        #region Snapping Support

        private class SnappingPoint
        {
            public Point Point;
            public enSnappingPointType Type;

            public SnappingPoint(Point aPoint, enSnappingPointType aType)
            {
                Point = aPoint;
                Type = aType;
            }
        }

        private class SnappingAngle
        {
            public double Angle;
            public bool SelectedObject;

            public SnappingAngle(double aAngle, bool aSelectedObject)
            {
                Angle = aAngle;
                SelectedObject = aSelectedObject;
            }
        }

        /// <summary>
        /// The angle is reduced modulo 90, and the sector is the parity of whole quarter turns; in
        /// the other sector width and height swap. Example: angle 100 gives 10 and sector 1, so
        /// GetWidth(0) returns the height.
        /// </summary>
        private class SnappingRect
        { 
            public Point ObjectCenter; // stred snapovaciho obdelnika
            private Size fObjectSize;
            public double ObjectAngle;
            private int fObjectAngleSector;

            public SnappingRect(Point aCenter, Size aSize, double aAngle)
            {
                ObjectCenter = aCenter;
                fObjectSize = aSize;
                ObjectAngle = aAngle % 90;
                fObjectAngleSector = (int) Math.Floor(aAngle / 90) % 2;
            }

            public double GetWidth(int aSector)
            {
                if (aSector != fObjectAngleSector) return fObjectSize.Height;
                else return fObjectSize.Width;
            }

            public double GetHeight(int aSector)
            {
                if (aSector != fObjectAngleSector) return fObjectSize.Width;
                else return fObjectSize.Height;
            }
        }

        /// <summary>
        /// Box corners are kept only when inside the area from (0,0) to the page size. A box's
        /// centre and angle count only if at least one of its corners did. Line endpoints of items
        /// without an ID count as PageLimit and are always kept. Right angles are added once thanks
        /// to the distinct check, and the spad corners are added last.
        /// </summary>
        private void InitSnappingPointsAndAngles(SnappingInfo aSnappingInfo)
        {
            // Calculate Snapping Points + Angles (used during snapping operations)
            Rect lArea = new Rect(new Point(0, 0), aSnappingInfo.PageSize);
            for (int i = 0; i < aSnappingInfo.Items.Count; i++)
            {
                Point lPoint1 = aSnappingInfo.Items[i].P1;
                Point lPoint2 = aSnappingInfo.Items[i].P2;
                Point lCenter = new Point((lPoint1.X + lPoint2.X) / 2, (lPoint1.Y + lPoint2.Y) / 2);
                RotateTransform lTransform = new RotateTransform(aSnappingInfo.Items[i].Angle, lCenter.X, lCenter.Y);

                if (aSnappingInfo.Items[i].IsLine)
                {
                    Point lP = lTransform.Transform(lPoint1);
                    enSnappingPointType lType = string.IsNullOrEmpty(aSnappingInfo.Items[i].ID) ? enSnappingPointType.PageLimit : enSnappingPointType.Normal_Corner;
                    if (lArea.Contains(lP) || lType == enSnappingPointType.PageLimit)
                    {
                        AddPointDistinct(lP, lType);
                    }
                    lP = lTransform.Transform(lPoint2);
                    if (lArea.Contains(lP) || lType == enSnappingPointType.PageLimit)
                    {
                        AddPointDistinct(lP, lType);
                    }
                }
                else
                {
                    Rect lRect = new Rect(lPoint1, lPoint2);
                    bool lInside = false;
                    Point lP = lTransform.Transform(lRect.TopLeft);
                    if (lArea.Contains(lP))
                    {
                        AddPointDistinct(lP, enSnappingPointType.Normal_Corner);
                        lInside = true;
                    }
                    lP = lTransform.Transform(lRect.TopRight);
                    if (lArea.Contains(lP))
                    {
                        AddPointDistinct(lP, enSnappingPointType.Normal_Corner);
                        lInside = true;
                    }
                    lP = lTransform.Transform(lRect.BottomRight);
                    if (lArea.Contains(lP))
                    {
                        AddPointDistinct(lP, enSnappingPointType.Normal_Corner);
                        lInside = true;
                    }
                    lP = lTransform.Transform(lRect.BottomLeft);
                    if (lArea.Contains(lP))
                    {
                        AddPointDistinct(lP, enSnappingPointType.Normal_Corner);
                        lInside = true;
                    }

                    lP = lCenter;
                    if(lInside)
                    {
                        if (lArea.Contains(lP))
                        {
                            AddPointDistinct(lP, enSnappingPointType.Normal_Center);
                        }
                     
                        AddAngleDistinct(NormalizeAngle(aSnappingInfo.Items[i].Angle), false);                  
                    }
                }

                AddAngleDistinct(0, false);
                AddAngleDistinct(90, false);
                AddAngleDistinct(180, false);
                AddAngleDistinct(270, false);
            }

            // finally add spad points in algorithm
            AddPointDistinct(fSnappingTopLeft, enSnappingPointType.Spad);
            AddPointDistinct(fSnappingBottomRight, enSnappingPointType.Spad);
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries still to be visited.
        /// </summary>
        private void RemoveSelectionSnappingPoints()
        {
            for (int i = fSnappingPoints.Count - 1; i >= 0; i--)
            {
                if (fSnappingPoints[i].Type == enSnappingPointType.SelectedObject_Corner ||
                    fSnappingPoints[i].Type == enSnappingPointType.SelectedObject_Center)
                {
                    fSnappingPoints.RemoveAt(i);
                }
            }
            for (int i = fSnappingAngles.Count - 1; i >= 0; i--)
            {
                if (fSnappingAngles[i].SelectedObject) fSnappingAngles.RemoveAt(i);
            }
        }

        /// <summary>
        /// Adds the centre and angle of each box and both endpoints of each line. Because the
        /// selection has moved, these are rebuilt after every operation.
        /// </summary>
        private void AddSelectionSnappingPoints()
        {
            // Pridat snapping rohu/stredu oznaceneho objektu(ov)
            // This function should be called only after selection operation end (or before drag is started)

            RemoveSelectionSnappingPoints();
            
            for (int i = 0; i < fItems.Count; i++)
            {
                enComponentType lType = fItems[i].Component.GetEditType();
                Rect lRect = fItems[i].Component.GetBounds();
                Point lCenter = new Point(lRect.X + lRect.Width / 2, lRect.Y + lRect.Height / 2);
                if (lType == enComponentType.Box)
                {
                    AddPointDistinct(lCenter, enSnappingPointType.SelectedObject_Center);
                    AddAngleDistinct(NormalizeAngle(fItems[i].Component.GetRotation()), true);
                }
                else
                {
                    // Line is taken from GetBounds, correct coordinates are extracted with Transformation
                    RotateTransform lTransform = new RotateTransform(fItems[i].Component.GetRotation(), lCenter.X, lCenter.Y);
                    if (lType == enComponentType.LineNWSE)
                    {
                        AddPointDistinct(lTransform.Transform(lRect.TopLeft), enSnappingPointType.SelectedObject_Corner);
                        AddPointDistinct(lTransform.Transform(lRect.BottomRight), enSnappingPointType.SelectedObject_Corner);
                    }
                    else
                    {
                        AddPointDistinct(lTransform.Transform(lRect.TopRight), enSnappingPointType.SelectedObject_Corner);
                        AddPointDistinct(lTransform.Transform(lRect.BottomLeft), enSnappingPointType.SelectedObject_Corner);
                    }
                }
            }
        }

        /// <summary>
        /// True when the rotation is a multiple of 90° within 1e-10, or when there is no
        /// RotateTransform. Only then do spad edges line up with the selection.
        /// </summary>
        private bool SpadSnapping()
        {
            // Indicates, that spad snapping has to be also calculated
            System.Windows.Media.RotateTransform lRenderTransform = RenderTransform as System.Windows.Media.RotateTransform;
            if (lRenderTransform == null) return true;
            double lAngle = Math.Abs(lRenderTransform.Angle) % 90;
            return lAngle < 0.0000000001 || lAngle > 89.9999999999;
        }

        /// <summary>
        /// Uses exact coordinate and type equality, checked with a linear scan.
        /// </summary>
        private void AddPointDistinct(Point aPoint, enSnappingPointType aType)
        {
            // Prida SnappingPoint do seznamu pouze pokud se stejne body nenachazi v seznamu
            bool lHasDuplicity = false;
            foreach (SnappingPoint lPoint in fSnappingPoints)
            {
                if (lPoint.Point == aPoint && lPoint.Type == aType)
                {
                    lHasDuplicity = true;
                    break;
                }
            }
            if (!lHasDuplicity)
                fSnappingPoints.Add(new SnappingPoint(aPoint, aType));
        }

        private void AddAngleDistinct(double aAngle, bool aSelectedObject)
        {
            // Prida Angle do seznamu pouze pokud se stejna hodnota v seznamu nenachazi
            bool lHasDuplicity = false;
            foreach (SnappingAngle lAngle in fSnappingAngles)
            {
                if (lAngle.Angle == aAngle && lAngle.SelectedObject == aSelectedObject)
                {
                    lHasDuplicity = true;
                    break;
                }
            }

            if (!lHasDuplicity)
            {
                fSnappingAngles.Add(new SnappingAngle(aAngle, aSelectedObject));
                
            }
        }

        /// <summary>
        /// When axis-aligned, spad and page-limit points are tried first; ordinary points are used
        /// only if that gave no offset.
        /// </summary>
        private Vector GetSnappingOffset(bool aSnapping, bool aXYDepend, Point aCentr, Point aOrig, Vector aDiff)
        {
            Vector lResult = new Vector(0, 0);
            if (SpadSnapping())
            {
                lResult = GetSnappingOffsetCore(aSnapping, aXYDepend, aCentr, aOrig, aDiff, true);
            }
            if (Math.Abs(lResult.X) < 0.0000000001 && Math.Abs(lResult.Y) < 0.0000000001)
            {
                lResult = GetSnappingOffsetCore(aSnapping, aXYDepend, aCentr, aOrig, aDiff, false);
            }

            return lResult;
        }

        /// <summary>
        /// Measures distances in page space, or in selection space when so configured; spad checks
        /// always use page space. Both axes start at the sensitivity, and any closer candidate on
        /// an axis replaces the best one. The chosen target is returned as an offset from the
        /// dragged destination in selection space.
        /// </summary>
        private Vector GetSnappingOffsetCore(bool aSnapping, bool aXYDepend, Point aCentr, Point aOrig, Vector aDiff, bool aSpadPoints)
        {
            // calculates the difference of current position to the snapping point
            if (!aSnapping) return new Vector(0, 0);
            bool lInSelectionSpace = Config.SnappingInSelectionSpace;
            Vector lRes = new Vector(Config.SnappingSensitivity, Config.SnappingSensitivity);
            if(aSpadPoints)
            {
                lInSelectionSpace = false;
                lRes.X = fSnappingSpadSensitivity;
                lRes.Y = fSnappingSpadSensitivity;
            }

            RotateTransform lTransform = RenderTransform as RotateTransform;

            Point lDest = Point.Add(aOrig, aDiff);
            Point lCentr;
            Point lOrig;
            Point lTgt;
            if (lInSelectionSpace)
            {
                lCentr = aCentr;
                lOrig = aOrig;
                lTgt = lDest;
            }
            else
            {
                lCentr = Point.Add(lTransform.Transform(aCentr), fParentOffset);
                lOrig = Point.Add(lTransform.Transform(aOrig), fParentOffset);
                lTgt = Point.Add(lTransform.Transform(lDest), fParentOffset);
            }

            Point lResult = lTgt;

            for (int i = 0; i < fSnappingPoints.Count; i++)
            {
                bool lIsSpad = fSnappingPoints[i].Type == enSnappingPointType.Spad || fSnappingPoints[i].Type == enSnappingPointType.PageLimit;
                if (!aSpadPoints && lIsSpad) continue;
                if (aSpadPoints && lIsSpad == false) continue;
                // Centre points are never snap targets for a resize or an endpoint drag.
                if (fSnappingPoints[i].Type == enSnappingPointType.Normal_Center ||
                   fSnappingPoints[i].Type == enSnappingPointType.SelectedObject_Center)
                    continue;                    // without AA it would crash anyway, without SN nobody would want to use it

                Point lPoint = fSnappingPoints[i].Point;
                // In selection-space mode, candidates are mapped into the rotated canvas before
                // comparing.
                if (lInSelectionSpace) lPoint = lTransform.Inverse.Transform(Point.Subtract(lPoint, fParentOffset));
                Vector lCurrent = new Vector(lPoint.X - lTgt.X, lPoint.Y - lTgt.Y);
                if (Math.Abs(lCurrent.X) < Math.Abs(lRes.X))
                {
                    // With aspect ratio, an X snap is taken only if the point on the
                    // centre-to-corner line at that X is also within the Y limit. Both coordinates
                    // then move together, keeping the ratio.
                    if (aXYDepend)
                    {
                        double lCalcY;
                        if (CalcIntersectX(lCentr, lOrig, lPoint.X, out lCalcY))
                        {
                            if (Math.Abs(lCalcY - lTgt.Y) < Math.Abs(lRes.Y))
                            {
                                lRes.X = lCurrent.X;
                                lResult.X = lPoint.X;
                                lRes.Y = lCalcY - lTgt.Y;
                                lResult.Y = lCalcY;
                            }
                        }
                    }
                    else
                    {
                        lRes.X = lCurrent.X;
                        lResult.X = lPoint.X;
                    }
                }

                if (Math.Abs(lCurrent.Y) < Math.Abs(lRes.Y))
                {
                    if (aXYDepend)
                    {
                        double lCalcX;
                        if (CalcIntersectY(lCentr, lOrig, lPoint.Y, out lCalcX))
                        {
                            if (Math.Abs(lCalcX - lTgt.X) < Math.Abs(lRes.X))
                            {
                                lRes.Y = lCurrent.Y;
                                lResult.Y = lPoint.Y;
                                lRes.X = lCalcX - lTgt.X;
                                lResult.X = lCalcX;
                            }
                        }
                    }
                    else
                    {
                        lRes.Y = lCurrent.Y;
                        lResult.Y = lPoint.Y;
                    }
                }                
            }

            if (lInSelectionSpace)
            {
                return new Vector(lResult.X - lDest.X, lResult.Y - lDest.Y);
            }
            else
            {
                Point lR = lTransform.Inverse.Transform(Point.Subtract(lResult, fParentOffset));
                return new Vector(lR.X - lDest.X, lR.Y - lDest.Y);
            }
        }

        /// <summary>
        /// Example: the line through (0,0) and (100,50) gives Y = 20 at X = 40. A vertical line has
        /// no single Y, so the method fails.
        /// </summary>
        private bool CalcIntersectX(Point aP1, Point aP2, double aX, out double aY)
        {
            if (Math.Abs(aP2.X - aP1.X) < 0.0000000001)
            {
                aY = 0;
                return false;
            }
            double lK = (aP2.Y - aP1.Y) / (aP2.X - aP1.X);
            double lF = aP1.Y - lK * aP1.X;

            aY = lK * aX + lF;
            return true;
        }

        /// <summary>
        /// Example: the same line gives X = 40 at Y = 20. A vertical line returns its X, and a
        /// horizontal one fails.
        /// </summary>
        private bool CalcIntersectY(Point aP1, Point aP2, double aY, out double aX)
        {
            if (Math.Abs(aP2.X - aP1.X) < 0.0000000001)
            {
                aX = aP2.X;
                return true;
            }
            double lK = (aP2.Y - aP1.Y) / (aP2.X - aP1.X);
            if (Math.Abs(lK) < 0.0000000001)
            {
                aX = 0;
                return false;
            }
            double lF = aP1.Y - lK * aP1.X;
            aX = (aY - lF) / lK;

            return true;
        }

        private Vector GetSnappingOffsetMove(bool aSnapping, Point[] aPoints, Vector aDiff)
        {
            Vector lResult = new Vector(0, 0);
            if (SpadSnapping())
            {
                lResult = GetSnappingOffsetMoveCore(aSnapping, aPoints, aDiff, true);
            }
            if (Math.Abs(lResult.X) < 0.0000000001 && Math.Abs(lResult.Y) < 0.0000000001)
            {
                lResult = GetSnappingOffsetMoveCore(aSnapping, aPoints, aDiff, false);
            }
            return lResult;
        }

        /// <summary>
        /// Finds the smallest X and Y distances from any of the given anchors to any candidate. The
        /// offset is then applied through the first anchor, which is valid because a move shifts
        /// every anchor equally.
        /// </summary>
        private Vector GetSnappingOffsetMoveCore(bool aSnapping, Point[] aPoints, Vector aDiff, bool aSpadPoints)
        {
            if (!aSnapping) return new Vector(0, 0);
            bool lInSelectionSpace = Config.SnappingInSelectionSpace;
            Vector lRes = new Vector(Config.SnappingSensitivity, Config.SnappingSensitivity);
            if(aSpadPoints)
            {
                lInSelectionSpace = false;
                lRes.X = fSnappingSpadSensitivity;
                lRes.Y = fSnappingSpadSensitivity;
            }
            double lMax = lRes.X;
            RotateTransform lTransform = RenderTransform as RotateTransform;
            foreach (Point lGivenPoint in aPoints)
            {
                Point lDest = Point.Add(lGivenPoint, aDiff);
                Point lTgt;
                if (lInSelectionSpace)
                {
                    lTgt = lDest;
                }
                else
                {
                    lTgt = Point.Add(lTransform.Transform(lDest), fParentOffset);
                }

                for (int i = 0; i < fSnappingPoints.Count; i++)
                {
                    bool lIsSpad = fSnappingPoints[i].Type == enSnappingPointType.Spad || fSnappingPoints[i].Type == enSnappingPointType.PageLimit;
                    if (!aSpadPoints && lIsSpad) continue;
                    if (aSpadPoints && lIsSpad == false) continue;
                    Point lPoint = fSnappingPoints[i].Point;
                    if (lInSelectionSpace) lPoint = lTransform.Inverse.Transform(Point.Subtract(lPoint, fParentOffset));
                    Vector lCurrent = new Vector(lPoint.X - lTgt.X, lPoint.Y - lTgt.Y);
                    if (Math.Abs(lCurrent.X) < Math.Abs(lRes.X))
                    {
                        lRes.X = lCurrent.X;
                    }
                    if (Math.Abs(lCurrent.Y) < Math.Abs(lRes.Y))
                    {
                        lRes.Y = lCurrent.Y;
                    }
                }
            }

            // lRes starts at lMax and is replaced only by values of smaller magnitude, so a value
            // below lMax means a snap was found on that axis; negatives also compare below.
            if (lRes.X < lMax || lRes.Y < lMax)
            {
                Point lDest = Point.Add(aPoints[0], aDiff);
                Point lTgt;
                if (lInSelectionSpace)
                {
                    lTgt = lDest;
                }
                else
                {
                    lTgt = Point.Add(lTransform.Transform(lDest), fParentOffset);
                }
                if (lRes.X < lMax) lTgt.X += lRes.X;
                if (lRes.Y < lMax) lTgt.Y += lRes.Y;

                if (lInSelectionSpace)
                {
                    return new Vector(lTgt.X - lDest.X, lTgt.Y - lDest.Y);
                }
                else
                {
                    Point lR = lTransform.Inverse.Transform(Point.Subtract(lTgt, fParentOffset));

                    return new Vector(lR.X - lDest.X, lR.Y - lDest.Y);
                }
            }
            
            return new Vector(0, 0);
        }

        /// <summary>
        /// Example: with sensitivity 5, 87° snaps to 90 and 358° snaps to 0 through the wrap-around
        /// in AngleBetween.
        /// </summary>
        private double GetSnappingAngle(bool aSnapping, double aAngle)
        {
            double lAngle = NormalizeAngle(aAngle);
            if (aSnapping)
            {
                double lRes = Config.SnappingSensitivityAngle;
                for (int i = 0; i < fSnappingAngles.Count; i++)
                {
                    double lNewRes = AngleBetween(fSnappingAngles[i].Angle, lAngle);
                    if (lNewRes < lRes)
                    {
                        lAngle = fSnappingAngles[i].Angle;
                        lRes = lNewRes;
                    }
                }
            }

            return lAngle;
        }

        /// <summary>
        /// Gives the shorter way around the circle. Example: 350 and 10 give 20.
        /// </summary>
        private double AngleBetween(double aAngle1, double aAngle2)
        {
            double lRes = Math.Abs(aAngle1 - aAngle2);
            return Math.Min(lRes, 360 - lRes);
        }

        /// <summary>
        /// Warns when, while axis-aligned, any selection corner lies in the band along the spad
        /// edge. Example: spad (90,90)–(610,810) with sensitivity 10 leaves inner
        /// (100,100)–(600,800), so a corner at (95,300) triggers the message box.
        /// </summary>
        private void ShowSpadWarning()
        {
            if (SpadSnapping() == false) return;
            RotateTransform lRenderTransform = RenderTransform as RotateTransform;
            Point lTopLeft = Point.Add(lRenderTransform.Transform(fSelRect.TopLeft), fParentOffset);
            Point lTopRight = Point.Add(lRenderTransform.Transform(fSelRect.TopRight), fParentOffset);
            Point lBottomLeft = Point.Add(lRenderTransform.Transform(fSelRect.BottomLeft), fParentOffset);
            Point lBottomRight = Point.Add(lRenderTransform.Transform(fSelRect.BottomRight), fParentOffset);
            Rect lRect = new Rect(fSnappingTopLeft, fSnappingBottomRight);
            var lX = Rect.Inflate(lRect, -fSnappingSpadSensitivity, -fSnappingSpadSensitivity);

            lRect.Inflate(-0.01, -0.01); // To avoid rounding errors

            lX.Inflate(0.01, 0.01); // To avoid rounding errors

            if ((lRect.Contains(lTopLeft) && lX.Contains(lTopLeft) == false) ||
                (lRect.Contains(lTopRight) && lX.Contains(lTopRight) == false) ||
                (lRect.Contains(lBottomLeft) && lX.Contains(lBottomLeft) == false) ||
                (lRect.Contains(lBottomRight) && lX.Contains(lBottomRight) == false)
                )
            {
                MessageBox.Show(Properties.Resources.wcSelection_SpadWarning, "", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Clears the previous guides and redraws them for the anchor of the dragged handle.
        /// Nothing is drawn while snapping is off.
        /// </summary>
        private void UpdateSnappingLines(enThumbType aType)
        {
            HideSnappingLines();
            bool lAspectRatio;
            bool lSnapping;

            GetExtraOperations(aType, out lAspectRatio, out lSnapping);

            if (!lSnapping)	return;

            fLeftSpadVisible = fTopSpadVisible = fRightSpadVisible = fBottomSpadVisible = fPageLimitVisible = false;

            Point lCentr = new Point(fSelRect.X + fSelRect.Width / 2, fSelRect.Y + fSelRect.Height / 2);

            switch (aType)
            {
                case enThumbType.NorthWest:
                    UpdateSnappingLinesCore(fSelRect.TopLeft);
                    break;
                case enThumbType.NorthEast:
                    UpdateSnappingLinesCore(fSelRect.TopRight);
                    break;
                case enThumbType.SouthWest:
                    UpdateSnappingLinesCore(fSelRect.BottomLeft);
                    break;
                case enThumbType.SouthEast:
                    UpdateSnappingLinesCore(fSelRect.BottomRight);
                    break;
                case enThumbType.North:
                    UpdateSnappingLinesCore(new Point(lCentr.X, fSelRect.Y));
                    break;
                case enThumbType.West:
                    UpdateSnappingLinesCore(new Point(fSelRect.Left, lCentr.Y));
                    break;
                case enThumbType.East:
                    UpdateSnappingLinesCore(new Point(fSelRect.Right, lCentr.Y));
                    break;
                case enThumbType.South:
                    UpdateSnappingLinesCore(new Point(lCentr.X, fSelRect.Bottom));
                    break;
                case enThumbType.Mover:
                case enThumbType.MoverFrame:
                    // pri presunu se kazdy cilovy bod vykresli jen jednou
                    Collection<Point> lXEndPoints = new Collection<Point>();
                    Collection<Point> lYEndPoints = new Collection<Point>();
                    if (fSelectionType != enSelectionType.Line)
                    {
                        UpdateSnappingLinesCore(fSelRect.TopLeft, lXEndPoints, lYEndPoints);
                        UpdateSnappingLinesCore(fSelRect.TopRight, lXEndPoints, lYEndPoints);
                        UpdateSnappingLinesCore(fSelRect.BottomLeft, lXEndPoints, lYEndPoints);
                        UpdateSnappingLinesCore(fSelRect.BottomRight, lXEndPoints, lYEndPoints);
                        UpdateSnappingLinesCore(lCentr, lXEndPoints, lYEndPoints);
                    }
                    else
                    {
                        UpdateSnappingLinesCore(fPoint1, lXEndPoints, lYEndPoints);
                        UpdateSnappingLinesCore(fPoint2, lXEndPoints, lYEndPoints);
                    }
                    break;
                case enThumbType.Rotate:
                    UpdateSnappingLinesRotate(lCentr, fSelAngle);
                    break;
                case enThumbType.Point1:
                    UpdateSnappingLinesCore(fPoint1);
                    break;
                case enThumbType.Point2:
                    UpdateSnappingLinesCore(fPoint2);
                    break;
            }            
        }

        /// <summary>
        /// Draws the spad pass first when axis-aligned, then the ordinary pass.
        /// </summary>
        private void UpdateSnappingLinesCore(Point aPoint)
        {
            if(SpadSnapping())
            {
                UpdateSnappingLinesCore(aPoint, null, null, true);
            }
            UpdateSnappingLinesCore(aPoint, null, null, false);
        }

        private void UpdateSnappingLinesCore(Point aPoint, Collection<Point> aXEndPoints, Collection<Point> aYEndPoints)
        {
            if(SpadSnapping())
            {
                UpdateSnappingLinesCore(aPoint, aXEndPoints, aYEndPoints, true);
            }
            UpdateSnappingLinesCore(aPoint, aXEndPoints, aYEndPoints, false);
        }

        /// <summary>
        /// Guides are drawn only for points aligned within 1e-6: the nearest point sharing X gives
        /// a vertical guide and the nearest sharing Y a horizontal one. Here PageLimit points
        /// belong to the ordinary pass, and centre points count only during a move.
        /// </summary>
        private void UpdateSnappingLinesCore(Point aPoint, Collection<Point> aXEndPoints, Collection<Point> aYEndPoints, bool aSpadPoints)
        {
            // Na kazdy snapovaci bod se da linka prave jedna 

            bool lXLineAllowed = aXEndPoints != null;
            bool lInSelectionSpace = Config.SnappingInSelectionSpace;
            if (aSpadPoints)
            {
                lInSelectionSpace = false;
            }
            Point lPoint;
            if (lInSelectionSpace)
            {
                lPoint = aPoint;
            }
            else
            {
                lPoint = Point.Add(RenderTransform.Transform(aPoint), fParentOffset);
            }

            double lYLen = Double.MaxValue;
            double lXLen = Double.MaxValue;
            Point lXTarget = new Point();
            Point lYTarget = new Point();
            enSnappingPointType lYType = enSnappingPointType.Normal_Corner;
            enSnappingPointType lXType = enSnappingPointType.Normal_Corner;

            for (int i = 0; i < fSnappingPoints.Count; i++)
            {
                if (!aSpadPoints && fSnappingPoints[i].Type == enSnappingPointType.Spad) continue;
                if (aSpadPoints && fSnappingPoints[i].Type != enSnappingPointType.Spad) continue;
                if (lXLineAllowed == false && 
                    (fSnappingPoints[i].Type == enSnappingPointType.Normal_Center || fSnappingPoints[i].Type == enSnappingPointType.SelectedObject_Center)) 
                    continue; 
                Point lTestPoint = fSnappingPoints[i].Point;
                if (lInSelectionSpace) lTestPoint = RenderTransform.Inverse.Transform(Point.Subtract(lTestPoint, fParentOffset));

                Vector lDiff = new Vector(Math.Abs(lTestPoint.X - lPoint.X), Math.Abs(lTestPoint.Y - lPoint.Y));
                
                if (lDiff.X < cSnapDiffPrecision && lDiff.Y < lYLen)
                {
                    lYLen = lDiff.Y;
                    lYTarget = lTestPoint;
                    lYType = fSnappingPoints[i].Type;
                }
                if (lDiff.Y < cSnapDiffPrecision && lDiff.X < lXLen)
                {
                    lXLen = lDiff.X;
                    lXTarget = lTestPoint;
                    lXType = fSnappingPoints[i].Type;
                }
            }

            if (lYLen < Double.MaxValue)
            {
                Point lTargetPoint = lYTarget;
                if (lInSelectionSpace == false)  lTargetPoint = RenderTransform.Inverse.Transform(Point.Subtract(lYTarget, fParentOffset));
                // Spad targets are not recorded, so they may be drawn for several anchors;
                // ShowSpadLine's flags limit them instead.
                if (lXLineAllowed == false || !aXEndPoints.Contains(lTargetPoint))
                {
                    ShowSnappingLine(aPoint, lTargetPoint,lYType);
                    if(!aSpadPoints)
                        if (lXLineAllowed) aXEndPoints.Add(lTargetPoint);
                }
            }

            if (lXLen < Double.MaxValue)
            {
                Point lTargetPoint = lXTarget;
                if (lInSelectionSpace == false) lTargetPoint = RenderTransform.Inverse.Transform(Point.Subtract(lXTarget, fParentOffset));
                if (aYEndPoints == null || !aYEndPoints.Contains(lTargetPoint))
                {
                    ShowSnappingLine(aPoint, lTargetPoint, lXType);
                    if (!aSpadPoints)
                        if (aYEndPoints != null) aYEndPoints.Add(lTargetPoint);
                }
            }
        }

        /// <summary>
        /// For a spad point, the whole edge of the spad rectangle is drawn. Whether the anchor
        /// shares the corner's X decides between the vertical and horizontal edge. A page-limit
        /// point gives a vertical guide across the spad height; any other point gives a segment
        /// with an X mark.
        /// </summary>
        private void ShowSnappingLine(Point aBase, Point aTarget, enSnappingPointType aPointType)
        {
            Point lTopLeft;
            Point lBottomRight;
            Point lStart;
            Point lEnd;
            switch(aPointType)
            {
                case enSnappingPointType.Spad:
                    // nejprve spocitat spad bez selection transformace
                    lTopLeft = RenderTransform.Inverse.Transform(Point.Subtract(fSnappingTopLeft, fParentOffset));
                    lBottomRight = RenderTransform.Inverse.Transform(Point.Subtract(fSnappingBottomRight, fParentOffset));
                    lStart = lTopLeft;
                    lEnd = lBottomRight;
                    if (Math.Abs(aTarget.X - lTopLeft.X) < cSnapDiffPrecision)
                    {
                        if (Math.Abs(aBase.X - lTopLeft.X) < cSnapDiffPrecision)
                        {
                            lEnd.X = lStart.X;
                            ShowSpadLine(lStart, lEnd, ref fLeftSpadVisible);
                        }
                        else
                        {
                            lEnd.Y = lStart.Y;
                            ShowSpadLine(lStart, lEnd, ref fTopSpadVisible);
                        }
                    }
                    else if (Math.Abs(aTarget.X - lBottomRight.X) < cSnapDiffPrecision)
                    {
                        if (Math.Abs(aBase.X - lBottomRight.X) < cSnapDiffPrecision)
                        {
                            lStart.X = lEnd.X;
                            ShowSpadLine(lStart, lEnd, ref fRightSpadVisible);
                        }
                        else
                        {
                            lStart.Y = lEnd.Y;
                            ShowSpadLine(lStart, lEnd, ref fBottomSpadVisible);
                        }
                    }
                    break;
                case enSnappingPointType.PageLimit:
                    lTopLeft = RenderTransform.Inverse.Transform(Point.Subtract(fSnappingTopLeft, fParentOffset));
                    lBottomRight = RenderTransform.Inverse.Transform(Point.Subtract(fSnappingBottomRight, fParentOffset));
                    ShowSpadLine(new Point(aTarget.X, lTopLeft.Y), new Point(aTarget.X, lBottomRight.Y), ref fPageLimitVisible);
                    break;
                default:
                    ShowSnappingLineCore(aBase, aTarget);
                    break;
            }
        }

        private void ShowSpadLine(Point aStart, Point aEnd, ref bool aVisible)
        {
            if (aVisible) return;

            System.Windows.Shapes.Line lLine = GetLineFromCache();
            lLine.X1 = aStart.X;
            lLine.Y1 = aStart.Y;
            lLine.X2 = aEnd.X;
            lLine.Y2 = aEnd.Y;
            aVisible = true;
        }

        /// <summary>
        /// Uses three pooled lines: the guide itself and two diagonals forming an X of ±cCrossSize
        /// around the target.
        /// </summary>
        private void ShowSnappingLineCore(Point aBase, Point aTarget)
        {
            System.Windows.Shapes.Line lLine = GetLineFromCache();
            lLine.X1 = aBase.X;
            lLine.Y1 = aBase.Y;
            lLine.X2 = aTarget.X;
            lLine.Y2 = aTarget.Y;

            lLine = GetLineFromCache();
            lLine.X1 = aTarget.X - cCrossSize;
            lLine.Y1 = aTarget.Y - cCrossSize;
            lLine.X2 = aTarget.X + cCrossSize;
            lLine.Y2 = aTarget.Y + cCrossSize;
            lLine = GetLineFromCache();
            lLine.X1 = aTarget.X + cCrossSize;
            lLine.Y1 = aTarget.Y - cCrossSize;
            lLine.X2 = aTarget.X - cCrossSize;
            lLine.Y2 = aTarget.Y + cCrossSize;

        }

        /// <summary>
        /// Reuses the first pooled line that is not visible. Otherwise it creates a translucent
        /// cyan line and adds it to both the pool and Children.
        /// </summary>
        private System.Windows.Shapes.Line GetLineFromCache()
        {
            System.Windows.Shapes.Line lResult = null;

            for (int i = 0; i < fSnappingLinesCache.Count; i++)
            {
                if (fSnappingLinesCache[i].IsVisible == false)
                {
                    lResult = fSnappingLinesCache[i];
                    lResult.Visibility = Visibility.Visible;
                    break;
                }
            }
            if (lResult == null)
            {
                lResult = new System.Windows.Shapes.Line();
                lResult.Stroke = new SolidColorBrush(Color.FromArgb(140, 0, 255, 255));
                lResult.StrokeThickness = 1;
                fSnappingLinesCache.Add(lResult);
                Children.Add(lResult);
            }
            return lResult;
        }

        private void HideSnappingLines()
        {
            foreach (System.Windows.Shapes.Line lLine in fSnappingLinesCache)
            {
                lLine.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Draws a 50-unit vertical mark above the centre when the current angle sits on a snapping
        /// angle within 1e-4, meaning the rotation has snapped.
        /// </summary>
        private void UpdateSnappingLinesRotate(Point lCenter, double aAngle)
        {
            double lSensitivity = Config.SnappingSensitivityAngle;

            for (int i = 0; i < fSnappingAngles.Count; i++)
            {
                double lNewRes = AngleBetween(fSnappingAngles[i].Angle, aAngle);
                if (lNewRes < 0.0001)
                {
                    Point lSignPos = lCenter;
                    lSignPos.Y -= 50;
                    ShowSnappingLineCore(lSignPos, lCenter);
                    break;
                }
            }
        }
        #endregion

        #region KeyboardSnapping

        /// <summary>
        /// Each non-line item becomes a rectangle with its centre, absolute size and angle.
        /// </summary>
        private void InitKeyboardSnapping(SnappingInfo aSnappingInfo)
        {
            for (int i = 0; i < aSnappingInfo.Items.Count; i++)
            {
                if (aSnappingInfo.Items[i].IsLine == false)
                {
                    Point lPoint1 = aSnappingInfo.Items[i].P1;
                    Point lPoint2 = aSnappingInfo.Items[i].P2;
                    Point lCenter = new Point((lPoint1.X + lPoint2.X) / 2, (lPoint1.Y + lPoint2.Y) / 2);
                    Size lSize = new Size(Math.Abs(lPoint1.X - lPoint2.X), Math.Abs(lPoint1.Y - lPoint2.Y));
                    fKeyboardSnappingPoints.Add(new SnappingRect(lCenter, lSize, aSnappingInfo.Items[i].Angle));
                }
            }
        }

        /// <summary>
        /// Zero counts as positive.
        /// </summary>
        private int Sgn(double aValue)
        {
            if (aValue < 0) return -1;
            else return +1;
        }

        /// <summary>
        /// Returns a correction added to an arrow step. Only rectangles whose angle modulo 90
        /// matches within 0.002 are used, compared in the selection's axes around its centre. On
        /// each axis the largest correction wins.
        /// </summary>
        private Vector GetKeyboardSnapping(Vector aDifference, Rect aSelRect, double aAngle, double aOuterSnap)
        {
            double lObjectAngle = aAngle % 90;

            Collection<SnappingRect> lAngles = new Collection<SnappingRect>();
            int i;
            for (i = 0; i < fKeyboardSnappingPoints.Count; i++)
            {
                if (Math.Abs(fKeyboardSnappingPoints[i].ObjectAngle - lObjectAngle) < 0.002)
                    lAngles.Add(fKeyboardSnappingPoints[i]);
            }

            Point lCaretPosition = new Point((aSelRect.Left + aSelRect.Right) / 2 + fParentOffset.X, 
                (aSelRect.Top + aSelRect.Bottom) / 2 + fParentOffset.Y);

            int lSector = (int) Math.Floor(aAngle / 90) % 2;

            // The rotation centre is fixed before the caret is moved by the step, because Point is
            // a value type.
            RotateTransform lTransform = new RotateTransform(-aAngle, lCaretPosition.X, lCaretPosition.Y);
            int lSign;
            double lResult;
            Vector lFinalResult = new Vector(0, 0);

            lCaretPosition.Offset(aDifference.X, aDifference.Y);
            // Spad edges are checked only at angle 0. An edge inside the band is pushed across it
            // in the direction of travel. Example: spad left 90, sensitivity 10, left edge at 97
            // moving left gives −7, landing at 90; moving right gives +3, landing at 100.
            if (Math.Abs(aAngle) < 0.001)
            {
                // snapovani jen v kategorii osy page + a -
                double lV = (fSnappingTopLeft.X + fSnappingSpadSensitivity) - (lCaretPosition.X - aSelRect.Width / 2);
                if (lV >= 0 && lV < fSnappingSpadSensitivity - 0.005)
                {
                    lResult = Sgn(aDifference.X) > 0 ? lV : lV - fSnappingSpadSensitivity;
                    if (Math.Abs(lResult) > Math.Abs(lFinalResult.X)) lFinalResult.X = lResult;
                }
                lV = (lCaretPosition.X + aSelRect.Width / 2) - (fSnappingBottomRight.X - fSnappingSpadSensitivity);
                if (lV >= 0 && lV < fSnappingSpadSensitivity - 0.005)
                {
                    lResult = Sgn(aDifference.X) > 0 ? fSnappingSpadSensitivity - lV : -lV;
                    if (Math.Abs(lResult) > Math.Abs(lFinalResult.X)) lFinalResult.X = lResult;
                }
                lV = (fSnappingTopLeft.Y + fSnappingSpadSensitivity) - (lCaretPosition.Y - aSelRect.Height / 2);
                if (lV >= 0 && lV < fSnappingSpadSensitivity - 0.005)
                {
                    lResult = Sgn(aDifference.Y) > 0 ? lV : lV - fSnappingSpadSensitivity;
                    if (Math.Abs(lResult) > Math.Abs(lFinalResult.Y)) lFinalResult.Y = lResult;
                }
                lV = (lCaretPosition.Y + aSelRect.Height / 2) - (fSnappingBottomRight.Y - fSnappingSpadSensitivity);
                if (lV >= 0 && lV < fSnappingSpadSensitivity - 0.005)
                {
                    lResult = Sgn(aDifference.Y) > 0 ? fSnappingSpadSensitivity - lV : -lV;
                    if (Math.Abs(lResult) > Math.Abs(lFinalResult.Y)) lFinalResult.Y = lResult;
                }
            }

            for (int i2 = 0; i2 < lAngles.Count; i2++)
            {
                SnappingRect lSnappingRect = lAngles[i2];

                // Half the summed sizes is the centre distance at which the two rectangles touch,
                // so lRealXLen and lRealYLen are the gaps between them.
                Size lTestSize = new Size((lSnappingRect.GetWidth(lSector) + aSelRect.Width) / 2, (lSnappingRect.GetHeight(lSector) + aSelRect.Height) / 2);

                Point lTransformedPosition = lTransform.Transform(lSnappingRect.ObjectCenter);

                double lXLen = Math.Abs(lTransformedPosition.X - lCaretPosition.X);
                double lYLen = Math.Abs(lTransformedPosition.Y - lCaretPosition.Y);
                double lRealXLen = lXLen - lTestSize.Width;
                double lRealYLen = lYLen - lTestSize.Height;

                bool lSnapping = lXLen < lTestSize.Width + aOuterSnap;
                bool lVertical = lYLen < lTestSize.Height + aOuterSnap;

                // A side gap is snapped only when the rectangles overlap, within aOuterSnap, on
                // the other axis.
                if (lVertical)
                {
                    if (lRealXLen >= 0 && lRealXLen < aOuterSnap - 0.005)
                    {
                        lSign = Sgn(lTransformedPosition.X - lCaretPosition.X);
                        // Moving toward the neighbour closes the gap to touching; moving away
                        // opens it to aOuterSnap. Example: gap 1 with outer snap 3 gives +1 toward
                        // or −2 away.
                        if (Sgn(aDifference.X) == Sgn(lRealXLen * lSign))
                        {
                            lResult = lRealXLen * lSign;
                        }
                        else
                        {
                            lResult = (lRealXLen - aOuterSnap) * lSign;
                        }

                        if (Math.Abs(lResult) > Math.Abs(lFinalResult.X)) lFinalResult.X = lResult;
                    }
                }
                if (lSnapping)
                {
                    if (lRealYLen >= 0 && lRealYLen < aOuterSnap - 0.005)
                    {
                        lSign = Sgn(lTransformedPosition.Y - lCaretPosition.Y);
                        if (Sgn(aDifference.Y) == Sgn(lRealYLen * lSign))
                        {
                            lResult = lRealYLen * lSign;
                        }
                        else
                        {
                            lResult = (lRealYLen - aOuterSnap) * lSign;
                        }

                        if (Math.Abs(lResult) > Math.Abs(lFinalResult.Y)) lFinalResult.Y = lResult;
                    }
                }
            }
            return lFinalResult;
        }
        #endregion

        #region Image resizer + CloseImageTool

        /// <summary>
        /// Created only for a single picture whose toolbar is shown; it covers the selection
        /// rectangle.
        /// </summary>
        private void CreatePictDragger()
        {
            if (fSelectionType == enSelectionType.Picture && fItems.Count == 1 && 
                fImageToolbarHelper.ToolbarVisible(fItems[0].Component))
            {
                RCanvas lDragger = new RCanvas();
                lDragger.Cursor = Cursors.Arrow;
                lDragger.SetHitTestCallback(fMoverHitTest);
                
                lDragger.MouseDown += new MouseButtonEventHandler(PictDraggerMouseDown);
                lDragger.MouseMove += new MouseEventHandler(PictDraggerMouseMove);

                Children.Add(lDragger);
                fPictDragger = lDragger;
            }
        }

        private void UpdatePictDragger()
        {
            if (fPictDragger != null)
            {
                Canvas.SetLeft(fPictDragger, fSelRect.X);
                Canvas.SetTop(fPictDragger, fSelRect.Y);
                fPictDragger.Width = fSelRect.Width;
                fPictDragger.Height = fSelRect.Height;
            }
        }

        private void PictDraggerMouseDown(object sender, MouseButtonEventArgs e)
        {
            fHitPoint = e.GetPosition(this);
            Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Once the pointer leaves a box twice the system drag size around the press, DragPicture
        /// is sent. This repeats on each further move while the button stays down.
        /// </summary>
        private void PictDraggerMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point lPoint = e.GetPosition(this);
                Rect lDragToleranceRect = new Rect(new Point(fHitPoint.X - System.Windows.Forms.SystemInformation.DragSize.Width,
                            fHitPoint.Y - System.Windows.Forms.SystemInformation.DragSize.Height),
                                               new Size(System.Windows.Forms.SystemInformation.DragSize.Width * 2,
                                                        System.Windows.Forms.SystemInformation.DragSize.Height * 2));
                if (lDragToleranceRect.Contains(lPoint) == false)
                {
                    OnSelectionNotify(SelectionOperationType.DragPicture);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Finds the canvas's rotated bounding box in local space and centres the toolbar 6 below
        /// it, or above it between 90° and 270°. The helper may clamp the rectangle. Its top-left
        /// is then mapped back into the canvas, and the toolbar is counter-rotated so it stays
        /// level on screen.
        /// </summary>
        private void ShowImageToolbar()
        {
            if (ImageToolbar == null) return;

            ImageToolbar.Visibility = Visibility.Visible;

            RotateTransform lTransf = new RotateTransform(fSelAngle, Width / 2, Height / 2);

            Point lTopLeft = lTransf.Transform(new Point(0, 0));
            Point lTopRight = lTransf.Transform(new Point(Width, 0));
            Point lBottomLeft = lTransf.Transform(new Point(0, Height));
            Point lBottomRight = lTransf.Transform(new Point(Width, Height));

            double lMinX = Math.Min(Math.Min(lTopLeft.X, lTopRight.X), Math.Min(lBottomLeft.X, lBottomRight.X));
            double lMaxX = Math.Max(Math.Max(lTopLeft.X, lTopRight.X), Math.Max(lBottomLeft.X, lBottomRight.X));
            double lMinY = Math.Min(Math.Min(lTopLeft.Y, lTopRight.Y), Math.Min(lBottomLeft.Y, lBottomRight.Y));
            double lMaxY = Math.Max(Math.Max(lTopLeft.Y, lTopRight.Y), Math.Max(lBottomLeft.Y, lBottomRight.Y));
            double lCentrX = (lMinX + lMaxX) / 2;
            double lCentrY;
            // pokud je obrazek otoceny horni stranou dolu, zobrazi se toolbar na opacne strane
            if (fSelAngle > 90 && fSelAngle < 270)
            {
                lCentrY = lMinY - 6 - ImageToolbar.Height / 2;
            }
            else
            {
                lCentrY = lMaxY + 6 + ImageToolbar.Height / 2;
            }

            Rect lRect = new Rect(lCentrX - ImageToolbar.Width / 2, lCentrY - ImageToolbar.Height / 2, ImageToolbar.Width, ImageToolbar.Height);
            lRect = fImageToolbarHelper.CheckBounds(lRect, fParentOffset);
            Point lImageToolbarPos = lTransf.Inverse.Transform(new Point(lRect.X, lRect.Y));

            Canvas.SetLeft(ImageToolbar, lImageToolbarPos.X);
            Canvas.SetTop(ImageToolbar, lImageToolbarPos.Y);
            lTransf = ImageToolbar.RenderTransform as RotateTransform;
            lTransf.Angle = -fSelAngle;
            lTransf.CenterX = 0;
            lTransf.CenterY = 0;

        }

        /// <summary>
        /// Hiding the toolbar also exits hand mode.
        /// </summary>
        private void HideImageToolbar()
        {
            if (ImageToolbar == null) return;
            ImageToolbar.Visibility = Visibility.Collapsed;

            SetHandModeOff();
        }
        #endregion
    }
}
