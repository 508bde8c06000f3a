using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Zendavio.Common.WPF
{
  // Provides visual indication for "Rubberband Selection"
  public class SelectionAdorner : Adorner
  {
    // dependency property
    public static DependencyProperty StartPositionProperty =
      DependencyProperty.Register("StartPosition", typeof(Point), typeof(SelectionAdorner),
                                  new FrameworkPropertyMetadata(new Point(0, 0),
                                                                FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// The default end of (10,10) is always overwritten by the constructor, so a fresh adorner
    /// starts as an empty rectangle at the origin.
    /// </summary>
    public static DependencyProperty EndPositionProperty =
      DependencyProperty.Register("EndPosition", typeof(Point), typeof(SelectionAdorner),
                                  new FrameworkPropertyMetadata(new Point(10, 10),
                                                                FrameworkPropertyMetadataOptions.AffectsRender));

    #region data members
    private Pen fSelectionBorder;
    private Brush fSelectionBrush;

    private DispatcherTimer fScrollTimer;
    private enum ScrollDirection { UpSlow, UpFast, DownSlow, DownFast };
    #endregion

    #region constructor
    public SelectionAdorner(UIElement adornedElement)
      : base(adornedElement)
    {
      // initialize position
      StartPosition = new Point();
      EndPosition = new Point();

      // create pen for border
      fSelectionBorder = new Pen(SystemColors.HighlightBrush, 1.0);

      // create brush for fill
      fSelectionBrush = new SolidColorBrush(SystemColors.HighlightColor);
      // Opacity 0.25 keeps the tiles under the rubberband visible while the fill marks the dragged
      // area.
      fSelectionBrush.Opacity = 0.25;

      // create timer for scrolling
      fScrollTimer = new DispatcherTimer();
      fScrollTimer.Tick += new EventHandler(ScrollTimer_Tick);
      // A 20 ms tick gives about 50 auto-scroll steps per second, so the slow step of 2 moves
      // about 100 pixels a second and the fast step of 16 about 800.
      fScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
      // The timer starts stopped; only a mouse move outside the viewport starts it.
      fScrollTimer.Stop();
    }
    #endregion

    #region properties
    // start of "rubberband" selection
    public Point StartPosition
    {
      get { return (Point)GetValue(StartPositionProperty); }
      set { SetValue(StartPositionProperty, value); }
    }

    // end of "rubberband" selection
    public Point EndPosition
    {
      get { return (Point)GetValue(EndPositionProperty); }
      set { SetValue(EndPositionProperty, value); }
    }
    #endregion

    #region helper methods
    // helper method to instantiate the SelectionAdorner, and bind it to aListView
    static public SelectionAdorner CreateSelectionAdorner(ListView aListView)
    {
      // Null is returned when the list view has no adorner layer yet, for example before it is
      // loaded; callers must check for it.
      SelectionAdorner result = null;

      AdornerLayer layer = AdornerLayer.GetAdornerLayer(aListView);
      if (layer != null) {
        result = new SelectionAdorner(aListView);
        // Added hidden so nothing is drawn until StartSelection sets both points.
        result.Visibility = Visibility.Hidden;
        layer.Add(result);
      }

      return (result);
    }

    public void StartSelection(Point aStart, Point aEnd)
    {
      // assign start/end positions
      StartPosition = aStart;
      EndPosition = aEnd;

      // make this visible
      Visibility = Visibility.Visible;

      // capture mouse
      Mouse.Capture(this);
    }

    public void EndSelection()
    {
      // stop scrolling
      fScrollTimer.Stop();

      // release capture
      this.ReleaseMouseCapture();

      // no longer visible
      Visibility = Visibility.Hidden;

      // give AdornedElement the focus
      AdornedElement.Focus();
    }
    #endregion

    #region Adorner abstract overrides
    protected override void OnRender(DrawingContext drawingContext)
    {
      // create rectangle from start/end positions
      Rect rect = new Rect(StartPosition, EndPosition);

      // some guidelines for sharp rendering
      double xAdjust = fSelectionBorder.Thickness / 2.0;

      // Guidelines offset by half the pen width snap the one-pixel border to device pixels; with
      // thickness 1.0 each edge moves by 0.5.
      GuidelineSet guidelines = new GuidelineSet();
      guidelines.GuidelinesX.Add(rect.Left + xAdjust);
      guidelines.GuidelinesX.Add(rect.Right + xAdjust);
      guidelines.GuidelinesY.Add(rect.Top + xAdjust);
      guidelines.GuidelinesY.Add(rect.Bottom + xAdjust);
      drawingContext.PushGuidelineSet(guidelines);

      // Pop must match the PushGuidelineSet even if drawing throws, or the drawing context stack
      // is left unbalanced.
      try {
        drawingContext.DrawRectangle(fSelectionBrush, 
                                      fSelectionBorder,
                                      rect);
      } finally {
        drawingContext.Pop();
      }

      // base implementation no-ops
      base.OnRender(drawingContext);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      Point curLoc = e.GetPosition(AdornedElement);

      // compute new end point
      Point newEndPoint = curLoc;

      // limit to AdornedElement width/height
      ScrollViewer sv = WPFUtils.FindChild<ScrollViewer>(AdornedElement);
      // Without a ScrollViewer nothing is clamped, scrolled or selected; the move is ignored.
      if (sv != null) {
        // use ScrollViewer metrics to set up limits
        double maxX = sv.ViewportWidth - 1.0;
        // The end point is clamped to the viewport, e.g. a viewport 400 high allows Y in 0 to 399,
        // so the rectangle never draws outside the visible list.
        double maxY = sv.ViewportHeight - 1.0;

        // adjust 
        newEndPoint.X = Math.Min(Math.Max(0, newEndPoint.X), maxX);
        newEndPoint.Y = Math.Min(Math.Max(0, newEndPoint.Y), maxY);

        // update EndPosition
        EndPosition = newEndPoint;

        //
        // help the user with scrolling the AdornedElement if the mouse location moves above
        // or below the visible area, scrolling faster beyond 24 pixels
        //
        if (curLoc.Y < 0) {
          // scroll toward the top of the content
          fScrollTimer.Tag = (curLoc.Y < -24.0) ? ScrollDirection.UpFast : ScrollDirection.UpSlow;
          // The timer is only started when idle; restarting it on every move would keep resetting
          // its interval and delay the next tick.
          if (!fScrollTimer.IsEnabled) {
            fScrollTimer.Start();
          }
        } else if (curLoc.Y > maxY) {
          // scroll toward the bottom of the content
          fScrollTimer.Tag = (curLoc.Y - maxY > 24.0) ? ScrollDirection.DownFast : ScrollDirection.DownSlow;
          if (!fScrollTimer.IsEnabled) {
            fScrollTimer.Start();
          }
        } else {
          // no scrolling
          fScrollTimer.Stop();
        }

        // Selection is recomputed on every move, so items leaving the rectangle are deselected
        // again.
        UpdateSelectedItems();
      }
    }

    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
      // end selection
      EndSelection();
    }
    #endregion

    #region Timer event handler
    private void ScrollTimer_Tick(object sender, EventArgs e)
    {
      // perform auto-scrolling
      if ((fScrollTimer.Tag != null) && (fScrollTimer.Tag is ScrollDirection)) {
        int delta = 0;

        // Negative deltas scroll toward the top; the fast steps are eight times the slow ones.
        switch ((ScrollDirection)fScrollTimer.Tag)
        {
          case ScrollDirection.UpFast:
            delta = -16;
            break;
          case ScrollDirection.UpSlow:
            delta = -2;
            break;
          case ScrollDirection.DownFast:
            delta = 16;
            break;
          case ScrollDirection.DownSlow:
            delta = 2;
            break;
        }

        ScrollViewer sv = WPFUtils.FindChild<ScrollViewer>(AdornedElement);
        if (sv != null) {
          double prevOffset = sv.VerticalOffset;
          sv.ScrollToVerticalOffset(sv.VerticalOffset + delta);

          // adjust start position
          Point newStartPosition = StartPosition;
          // The start point is kept in viewport coordinates, so it moves opposite to the actual
          // scroll; using the offset change after clamping keeps it anchored to the same content
          // when the scroll stops at an end.
          newStartPosition.Y -= (sv.VerticalOffset - prevOffset);
          StartPosition = newStartPosition;

          // re-compute selected items
          UpdateSelectedItems();
        }
      }
    }
    #endregion

    #region Selection Update
    private void UpdateSelectedItems()
    {
      // RListView only!
      RListView listView = AdornedElement as RListView;

      // Selection is only updated for an RListView; any other adorned element just shows the
      // rectangle.
      if (listView == null) {
        return;
      }

      // Get VirtualiziingTilePanel itself,
      VirtualizingTilePanel panel = WPFUtils.FindChild<VirtualizingTilePanel>(listView);

      // If no such panel,
      if (panel == null) {
        return;
      }

      // extract tile size for math
      Size itemSize = panel.TileSize;

      // compute drag rectangle
      Rect selectionRect = new Rect(StartPosition, EndPosition);

      // Loop through all items, with access to generated ListViewItem
      for (int i = 0; i < listView.Items.Count; i++) {
        // Only generated containers are tested, so items scrolled out of view keep whatever
        // selection they had.
        ListViewItem item = listView.GetListViewItem(i);

        // if ListViewItem generated (i.e. visible), compute intersection with rubberband
        if (item != null) {
          // Find the top-level location of the ListViewitem
          Point itemLocation = item.TranslatePoint(new Point(), listView);

          // Tile size from the panel is used instead of each item's own size, so every hit test
          // uses the full tile rectangle.
          Rect itemRect = new Rect(itemLocation, itemSize);
          item.IsSelected = itemRect.IntersectsWith(selectionRect);
        }
      }
    }
    #endregion
  }
}
