using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Zendavio.Common.WPF
{
  // adds some smarts to winfx's Virtualizingpanel - see base class for how this is should timplemented
  public class VirtualizingTilePanel : VirtualizingPanel, IScrollInfo
  {

    // Dependency Properties
    public static readonly DependencyProperty TileSizeProperty
      = DependencyProperty.RegisterAttached("TileSize",
                                            typeof(Size),
                                            typeof(VirtualizingTilePanel),
                                            new FrameworkPropertyMetadata(new Size(150, 150),
                                                                          FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                          FrameworkPropertyMetadataOptions.AffectsArrange));

    #region properties
    /// <summary>
    /// TileSize is also registered as attached, and a change forces a new measure and arrange.
    /// </summary>
    public Size TileSize
    {
      get { return (Size)GetValue(TileSizeProperty); }
      set { SetValue(TileSizeProperty, value); }
    }
    #endregion

    // variables
    private Point fOffset;
    /// <summary>
    /// Scrolling moves the whole panel by this transform instead of rearranging children; children
    /// are arranged at absolute content positions.
    /// </summary>
    private TranslateTransform fPanelRenderTransform = new TranslateTransform();
    private Size fExtentSize = new Size(0, 0);
    private Size fViewportSize = new Size(0, 0);

    // Constructor
    public VirtualizingTilePanel()
    {
      // The transform is set once here; only its Y value changes when scrolling.
      RenderTransform = fPanelRenderTransform;
    }

    // Measure override measures visible items
    protected override Size MeasureOverride(Size aAvailableSize)
    {
      // always update scrollable area info
      UpdateScrollInfo(aAvailableSize);

      // Get index of first and last visible item
      int startIndex, endIndex;
      GetVisibleRange(out startIndex, out endIndex);

      // reference, to avout constantly calling it
      UIElementCollection internalChildren = InternalChildren;

      // reference, to avout constantly calling it
      IItemContainerGenerator generator = this.ItemContainerGenerator;

      // Where the first item is generated and placed.
      GeneratorPosition startPos = generator.GeneratorPositionFromIndex(startIndex);
      // Index in the children collection - generated + newly added elements
      int childIndex = (startPos.Offset == 0) ? startPos.Index : startPos.Index + 1;

      // Passing true lets the generator return containers that already exist, so only newly
      // scrolled-in items are created.
      using (generator.StartAt(startPos, GeneratorDirection.Forward, true)) {
        for (int itemIndex = startIndex; itemIndex <= endIndex; ++itemIndex, ++childIndex) {
          // Eventhough this says next, we are passing 'true' in StartAt. Hence we get the control if these ItemUIs already exists, ow we
          // will create new ones and add it to the 'internal children' collection
          bool newlyRealized;
          UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;

          // Add the child if it was not found in 'internal children' collection
          if (newlyRealized) {
            // A new container goes into InternalChildren at the position matching its generator
            // position, so child order follows item order.
            if (childIndex >= internalChildren.Count) {
              AddInternalChild(child);
            } else {
              InsertInternalChild(childIndex, child);
            }
            generator.PrepareItemContainer(child);
          }

          // Measure the item
          child.Measure(TileSize);

        }
      }

      // Containers outside the visible range are removed after generation so only visible tiles
      // stay realised.
      CleanUpItems(startIndex, endIndex);
      if (double.IsPositiveInfinity(aAvailableSize.Height)) {
        // An infinite size cannot be returned from measure, so 512 is used instead when the parent
        // gives unlimited space.
        aAvailableSize.Height = 512.0;
      }
      if (double.IsPositiveInfinity(aAvailableSize.Width)) {
        aAvailableSize.Width = 512.0;
      }
      return (aAvailableSize);
    }

    /// <summary>
    /// Children are walked from last to first so removing one does not shift the indexes still to
    /// visit.
    /// </summary>
    private void CleanUpItems(int aMinDesiredGenerated, int aMaxDesiredGenerated)
    {
      UIElementCollection childern = this.InternalChildren;
      IItemContainerGenerator generator = this.ItemContainerGenerator;

      for (int i = childern.Count - 1; i >= 0; i--) {
        GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
        int itemIndex = generator.IndexFromGeneratorPosition(childGeneratorPos);
        if ((itemIndex < aMinDesiredGenerated) || (itemIndex > aMaxDesiredGenerated)) {
          ListViewItem item = childern[i] as ListViewItem;
          // The data item is told it is no longer painted before its container is thrown away.
          if ((item != null) && (item.Content != null) &&
             (item.Content is IVirtualTilePanelDataItem)) {
            ((IVirtualTilePanelDataItem)item.Content).ResetPainted();
          }

          generator.Remove(childGeneratorPos, 1);
          RemoveInternalChildRange(i, 1);
        }
      }
    }

    // Arrange override lays out items - only visible items are found in "InternalChildren" collection
    protected override Size ArrangeOverride(Size finalSize)
    {
      // reference, to avout constantly calling it
      IItemContainerGenerator generator = this.ItemContainerGenerator;

      // always update scrollable area info
      UpdateScrollInfo(finalSize);

      // Number of children per row
      int numberOfChildrenPerRow = CalculateChildrenPerRow(finalSize);

      // Only realised children are arranged, each at the position its item index gives in the full
      // grid; e.g. with 3 per row item 7 goes to row 2, column 1.
      for (int i = 0; i < this.Children.Count; i++) {
        UIElement child = this.Children[i];

        // Map the child offset to an item offset
        int itemIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));

        // Row
        int rowIndex = itemIndex / numberOfChildrenPerRow;

        // Column
        int colIndex = itemIndex % numberOfChildrenPerRow;

        child.Arrange(new Rect(colIndex * TileSize.Width, // X coordinate
                               rowIndex * TileSize.Height, // Y coordinate
                               TileSize.Width, // Width of the child
                               TileSize.Height)); //Height of the child
      }

      return finalSize;
    }

    // This class overrides OnItemsChanged to remove the generated elements that represent a data item that has been removed from the collection.
    protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
    {
      // Removed, replaced or moved items drop their containers so the next measure regenerates
      // them; adds need nothing here.
      switch (args.Action) {
        case NotifyCollectionChangedAction.Remove:
        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
          break;
      }
    }

    // helper function
    private Size CalculateExtent(Size aAvailableSize, int aDataItemCount)
    {
      // Extent is the total of all the items, irrespective if they are generated or not
      int childrenPerRow = CalculateChildrenPerRow(aAvailableSize);

      // extent and viewport area
      double extentWidth = Math.Max(aAvailableSize.Width, TileSize.Width * childrenPerRow);
      // The height holds every row even when most items are not realised, e.g. 10 items at 4 per
      // row and height 150 gives 3 rows and 450.
      double extentHeight = Math.Max(aAvailableSize.Height, TileSize.Height * Math.Ceiling((double)aDataItemCount / childrenPerRow));

      return new Size(extentWidth, extentHeight);
    }

    // helper function to identify which elements are truly visible
    private void GetVisibleRange(out int aFirstVisibleItemIndex, out int aLastVisibleItemIndex)
    {
      int childrenPerRow = CalculateChildrenPerRow(fExtentSize);
      // The first visible item starts the row containing the offset; with offset 320 and height
      // 150 that is row 2, so item 8 at 4 per row.
      aFirstVisibleItemIndex = (int)Math.Floor(fOffset.Y / TileSize.Height) * childrenPerRow;
      aLastVisibleItemIndex = (int)Math.Ceiling((fOffset.Y + fViewportSize.Height) / TileSize.Height) * childrenPerRow - 1;

      // Bound check
      ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
      // The last index is cut to the item count; with no items it becomes -1, so the generating
      // loop does not run.
      int itemCount = itemsControl.HasItems ? itemsControl.Items.Count : 0;
      if (aLastVisibleItemIndex >= itemCount) {
        aLastVisibleItemIndex = itemCount - 1;
      }
    }

    // helper function - returns the number of items(tiles) that fit horizontally in the given space
    private int CalculateChildrenPerRow(Size aAvailableSize)
    {
      // Figure out how many children fit on each row
      if (aAvailableSize.Width == Double.PositiveInfinity) {
        // special case: - unconstrained horizontal (e.g. Listview + WrapPanel), stack all items on one line
        return this.Children.Count;

      } else {
        // Determine number of children (tiles) per row - lower bound is 1!
        return (Math.Max(1, (int)Math.Floor(aAvailableSize.Width / TileSize.Width)));
      }
    }

    //
    // monitor keys to provide list view keyboard support
    //
    protected override void OnKeyDown(KeyEventArgs e)
    {
      switch (e.Key) {
        case Key.Down:
          NavigateVertical(+1);
          e.Handled = true;
          break;

        case Key.Up:
          NavigateVertical(-1);
          e.Handled = true;
          break;

        case Key.PageUp:
          // A page move is the number of whole tile rows in the viewport, at least one.
          NavigateVertical(-(int)Math.Max(1, this.ViewportHeight / this.TileSize.Height));
          e.Handled = true;
          break;

        case Key.PageDown:
          NavigateVertical((int)Math.Max(1, this.ViewportHeight / this.TileSize.Height));
          e.Handled = true;
          break;

        case Key.Home:
          // int.MinValue and int.MaxValue mark Home and End, which NavigateVertical treats
          // specially.
          NavigateVertical(int.MinValue);
          e.Handled = true;
          break;

        case Key.End:
          NavigateVertical(int.MaxValue);
          e.Handled = true;
          break;

        default:
          // possibly process "search by keystroke"
          base.OnKeyDown(e);
          break;
      }
    }

    //
    // Change index of item with keyboard focus by "aLines", alter index by "+1" navigates "down" the 
    // vertical axis, an increment of "-2" navigates up by two lines.
    //
    // int.MinValue, with focus somewhere in the list, move focus to the first item in the list
    // int.MaxValue, moves focus to last item in the list
    //
    private void NavigateVertical(int aLines)
    {
      // reference to ItemsSource
      ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
      int itemCount = itemsControl.HasItems ? itemsControl.Items.Count : 0;

      // locate focused element and its index in the list of items
      UIElement curr = Keyboard.FocusedElement as UIElement;

      // sanity check
      if ((itemCount == 0) || (curr == null) || (aLines == 0)) {
        return;
      }

      UIElementCollection children = this.InternalChildren;
      ItemContainerGenerator generator = this.ItemContainerGenerator.GetItemContainerGeneratorForPanel(this);

      // If the focused element is not one of this panel's containers the index is -1, which gives
      // a negative row and column.
      int prevIndex = generator.IndexFromContainer(curr);

      // 2-dimensional model to simulate vertical and horizontal movement
      int childrenPerRow = CalculateChildrenPerRow(fExtentSize);

      // 2-dimensional index - [ lastRow, column ]
      int currRow = prevIndex / childrenPerRow;
      int currColumn = prevIndex % childrenPerRow;

      // bounds checking
      int newIndex;
      int lastIndex = itemCount - 1;
      int lastRow = lastIndex / childrenPerRow;
      int newRow = currRow + aLines;

      //
      // compute new index
      //
      if (aLines == int.MinValue) {
        // First
        newRow = 0;
        // Home and End are tested before the Up and Down branches, since currRow plus these values
        // overflows.
        newIndex = 0;
      } else if (aLines == int.MaxValue) {
        // Last
        newRow = lastRow;
        newIndex = lastIndex;
      } else if (aLines < 0) {
        // Up
        newRow = Math.Max(0, newRow);
        newIndex = (newRow * childrenPerRow) + currColumn;
      } else {
        // Down
        newRow = Math.Min(lastRow, newRow);
        // Down can land past the last item in a short final row, so the index is also capped at
        // the last item.
        newIndex = Math.Min(lastIndex, (newRow * childrenPerRow) + currColumn);
      }

      //
      // verify that visible portion of AdornedElement is such that our target is actually visible
      //
      // new offset
      double newVertOffset = newRow * this.TileSize.Height;

      // top of visible area above top of target element?
      if (newVertOffset < this.VerticalOffset) {
        // The target row is scrolled into view and layout updated first, because the container
        // only exists once it is generated.
        this.SetVerticalOffset(this.VerticalOffset + (newVertOffset - this.VerticalOffset));
        this.UpdateLayout();
  

      } else if (newVertOffset + this.TileSize.Height > this.VerticalOffset + this.ViewportHeight) {
        // is target element beyond visible area?
        this.SetVerticalOffset(this.VerticalOffset + ((newVertOffset + this.TileSize.Height) - (this.VerticalOffset + this.ViewportHeight)));
        this.UpdateLayout();
      }

      //
      // The index is used to access the ListViewItem instance, having done that, give it focus
      // so the operating system has a handle on it.
      //
      UIElement focus = generator.ContainerFromIndex(newIndex) as UIElement;
      if (focus != null) {
        focus.Focus();
      }
    }

    // IScrollInfo
    #region IScrollInfo properties and methods
    public ScrollViewer ScrollOwner { get; set; }

    /// <summary>
    /// These flags are stored but never consulted; only vertical scrolling is supported.
    /// </summary>
    public bool CanHorizontallyScroll { get; set; }
    public bool CanVerticallyScroll { get; set; }

    // Horizontal offset
    public double HorizontalOffset
    {
      get { return fOffset.X; }
    }

    // Vertical offset
    public double VerticalOffset
    {
      get { return fOffset.Y; }
    }

    public double ExtentHeight
    {
      get { return fExtentSize.Height; }
    }


    public double ExtentWidth
    {
      get { return fExtentSize.Width; }
    }

    public double ViewportHeight
    {
      get { return fViewportSize.Height; }
    }

    public double ViewportWidth
    {
      get { return fViewportSize.Width; }
    }

    // Move one "line" - 20 pixels arbitrarily
    public void LineUp()
    {
      // One line scrolls 20 pixels regardless of tile height.
      this.SetVerticalOffset(this.VerticalOffset - 20);
    }

    // Move one "line" - 20 pixels arbitrarily
    public void LineDown()
    {
      this.SetVerticalOffset(this.VerticalOffset + 20);
    }

    public void LineLeft()
    {
      // Horizontal scrolling is not supported; any horizontal scroll request throws.
      throw new InvalidOperationException();
    }

    public void LineRight()
    {
      throw new InvalidOperationException();
    }

    public void PageUp()
    {
      // A page scrolls 80 percent of the viewport so part of the previous view stays visible.
      this.SetVerticalOffset(VerticalOffset - (this.ViewportHeight * 0.8));
    }

    public void PageDown()
    {
      this.SetVerticalOffset(VerticalOffset + (this.ViewportHeight * 0.8));
    }

    public void PageLeft()
    {
      throw new InvalidOperationException();
    }

    public void PageRight()
    {
      throw new InvalidOperationException();
    }

    public void MouseWheelUp()
    {
      this.SetVerticalOffset(this.VerticalOffset - 64);
    }

    public void MouseWheelDown()
    {
      this.SetVerticalOffset(this.VerticalOffset + 64);
    }

    public void MouseWheelLeft()
    {
      throw new InvalidOperationException();
    }

    public void MouseWheelRight()
    {
      throw new InvalidOperationException();
    }

    public void SetVerticalOffset(double aOffset)
    {
      // verify and adjust (e.g. do we actually have to scroll?)
      if ((aOffset < 0) || this.ViewportHeight >= this.ExtentHeight) {
        // When all content fits, the offset is always 0; otherwise it is clamped to 0 to extent
        // minus viewport, e.g. extent 900 and viewport 400 allows 0 to 500.
        aOffset = 0;
      } else if (aOffset + this.ViewportHeight >= this.ExtentHeight) {
        aOffset = this.ExtentHeight - this.ViewportHeight;
      }
      this.fOffset.Y = aOffset;

      if (this.ScrollOwner != null) {
        this.ScrollOwner.InvalidateScrollInfo();
      }

      // The transform is moved opposite to the offset so content scrolls up as the offset grows.
      this.fPanelRenderTransform.Y = -aOffset;

      // Force the canvas to go through measure and arrange pass
      this.InvalidateMeasure();
    }

    public void SetHorizontalOffset(double offset)
    {
      throw new InvalidOperationException();
    }

    // synchronize "scrollable area" metrics with display surface
    private void UpdateScrollInfo(Size aAvailableSize)
    {
      ItemsControl itemsControl = ItemsControl.GetItemsOwner(this);
      int itemCount = itemsControl.HasItems ? itemsControl.Items.Count : 0;

      Size extent = CalculateExtent(aAvailableSize, itemCount);
      Size oldViewport = fViewportSize;
      double prevVerticalOffset = this.VerticalOffset;
      // This is the room left below the view before the extent changes, used to keep the same
      // relative scroll position.
      double maxVerticalOffset = Math.Max(0.0, this.ExtentHeight - prevVerticalOffset - this.ViewportHeight);

      bool changed = false;

      // Update extent only if it has changed
      if (extent != fExtentSize) {
        fExtentSize = extent;
        changed = true;
      }

      // Update viewport only if it has changed
      if (aAvailableSize != fViewportSize) {
        fViewportSize = aAvailableSize;
        changed = true;
      }

      // Use cached values to see if anything has changed
      if (changed) {
        // If only the viewport height has changed, just let the owning ScrollViewer re-query the
        // scroll info; otherwise the offset is recomputed for the new extent.
        if ((oldViewport.Width == this.ViewportWidth) && (oldViewport.Height != this.ViewportHeight)) {
          if (this.ScrollOwner != null) {
            this.ScrollOwner.InvalidateScrollInfo();
          }
        } else {
          // regard extent (now known), recompute offset if necessary

          // new offset
          double newVerticalOffset = this.ExtentHeight - this.ViewportHeight;
          double vertOffset = 0.0;

          if ((newVerticalOffset > 0.0) && (prevVerticalOffset > 0.0)) {
            // The old position is kept as a fraction: prev/(prev+remaining) times the new maximum;
            // e.g. prev 200, remaining 600 and a new maximum of 1000 gives 250.
            vertOffset = (int)(newVerticalOffset / (1 + (maxVerticalOffset / prevVerticalOffset)));
          }

          // The recomputed offset is clamped so the view never extends past the content.
          if ((vertOffset + this.ViewportHeight) > this.ExtentHeight) {
            vertOffset = Math.Max(0.0, this.ExtentHeight - this.ViewportHeight);
          }

          fOffset.Y = vertOffset;

          if (this.ScrollOwner != null) {
            this.ScrollOwner.InvalidateScrollInfo();
          }

          this.fPanelRenderTransform.Y = -vertOffset;
        }
      }

      return;
    }

    // Brings the required visual into view, if it is not already visible
    //
    // Parameters:
    //     visual: the Visual that should be made visible
    //
    //     rect: the region that should be visible
    //
    // Returns:
    //     A rect to which the visual was transformed.
    public Rect MakeVisible(Visual aVisual, Rect aRectangle)
    {
      // reference, to avout constantly calling it
      ItemContainerGenerator generator = this.ItemContainerGenerator.GetItemContainerGeneratorForPanel(this);

      // determine index and row
      int itemIndex = generator.IndexFromContainer((UIElement)aVisual);
      // MakeVisible applies the same row and column maths as ArrangeOverride, and the returned
      // rectangle is in content coordinates.
      int childrenPerRow = CalculateChildrenPerRow(fExtentSize);
      int rowIndex = itemIndex / childrenPerRow;
      int colIndex = itemIndex % childrenPerRow;

      // new offset
      double newVerticalOffset = rowIndex * this.TileSize.Height;

      // top of visible area above top of target element?
      if (newVerticalOffset < this.VerticalOffset) {
        this.SetVerticalOffset(this.VerticalOffset + (newVerticalOffset - this.VerticalOffset));
        this.UpdateLayout();

      } else if (newVerticalOffset + this.TileSize.Height > this.VerticalOffset + this.ViewportHeight) {
        this.SetVerticalOffset(this.VerticalOffset + ((newVerticalOffset + this.TileSize.Height) - (this.VerticalOffset + this.ViewportHeight)));
        this.UpdateLayout();
      }

      return new Rect(colIndex * TileSize.Width, // X coordinate
                      rowIndex * TileSize.Height, // Y coordinate
                      TileSize.Width, // Width of the child
                      TileSize.Height); //Height of the child
    }
    #endregion
  }
}
