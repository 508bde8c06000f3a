/*
 * Builds a color picker menu: a menu item whose template canvas shows three rows of ten swatches,
 * wrapped by a static factory into a context menu with a "no color" entry and a "more colors"
 * entry. OnApplyTemplate creates the swatch rectangles, each tagged with a SwatchColorInfo. The
 * static FillColors recolors them from the supplied collections and places the selection mark.
 * Mouse handlers hit-test the pointer against those tags through a static field to move the hover
 * mark and, on mouse-up, to record the picked swatch in Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Shapes;

using Zendavio.Phobo.DesignerWpf.Properties;


namespace Zendavio.Phobo.DesignerWpf
{

  /// <summary>
  /// Menu item whose template must supply a Canvas named MainCanvas plus Canvases named HoverMark
  /// and SelectedMark.
  /// </summary>
  public class SwatchMenuItem : MenuItem
  {
    Canvas fHoverMark;
    Canvas fSelectedMark;
    /// <summary>
    /// Carries the result of HitTestColor back to GetColorAtPosition; it is static, so it is shared
    /// by every instance.
    /// </summary>
    static SwatchColorInfo fColorInfo;
    static System.Windows.Media.Imaging.BitmapImage fImageNoColor;
    static System.Windows.Media.Imaging.BitmapImage fImageNoColor_active;

    /// <summary>
    /// Loads the two "no color" icons once for all menus and points the default style key at this
    /// type so its own theme template is used.
    /// </summary>
    static SwatchMenuItem()
    {
      fImageNoColor = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BrimeRelWpf;component/Themes/noColor.png", UriKind.Relative));
      fImageNoColor_active = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BrimeRelWpf;component/Themes/noColor-active.png", UriKind.Relative));
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SwatchMenuItem), new FrameworkPropertyMetadata(typeof(SwatchMenuItem)));
    }

    public SwatchMenuItem()
    {
      MouseMove += SwatchItem_MouseMove;
      PreviewMouseUp += SwatchItem_PreviewMouseUp;
    }

    #region Creation and initialization

    /// <summary>
    /// Rows sit at y 20, 55 and 90 on MainCanvas; the hover mark gets the higher z-index so it
    /// draws above the selection mark.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      Canvas lCanvas = GetTemplateChild("MainCanvas") as Canvas;

      GenerateColorLine(lCanvas, 2, 20, SwatchColorInfo.ColorLineType.Standard);
      GenerateColorLine(lCanvas, 2, 55, SwatchColorInfo.ColorLineType.Design);
      GenerateColorLine(lCanvas, 2, 90, SwatchColorInfo.ColorLineType.User);
      fHoverMark = GetTemplateChild("HoverMark") as Canvas;
      Panel.SetZIndex(fHoverMark, 2);
      fSelectedMark = GetTemplateChild("SelectedMark") as Canvas;
      Panel.SetZIndex(fSelectedMark, 1);
    }
    private void GenerateColorLine(Canvas aCanvas, int aStartX, int aStartY, SwatchColorInfo.ColorLineType aType)
    {
      // Ten cells per row on a 17-pixel pitch; for example, i = 9 gives left = 2 + 153 = 155, so
      // the 13-pixel cell spans 155 to 168, leaving a 4-pixel gap between cells.
      for (int i = 0; i < 10; i++)
      {
        int lLeft = aStartX + (i * 17);
        Rectangle lColorRect = new Rectangle();
        lColorRect.Width = 13;
        lColorRect.Height = 13;
        lColorRect.StrokeThickness = 1;
        // Each rectangle gets its own brushes because FillColors changes their Color in place,
        // which would otherwise recolor every cell sharing a brush.
        lColorRect.Stroke = new SolidColorBrush(Color.FromRgb(198, 199, 198));
        lColorRect.Fill = new SolidColorBrush(Colors.Transparent);
        aCanvas.Children.Add(lColorRect);
        Canvas.SetLeft(lColorRect, lLeft);
        Canvas.SetTop(lColorRect, aStartY);
        // Bounds are in canvas coordinates and are later used to position the hover and selection
        // marks over this cell.
        SwatchColorInfo lColorInfo = new SwatchColorInfo(new Rect(lLeft, aStartY, 13, 13), aType, i);
        lColorRect.Tag = lColorInfo;
      }
    }
    /// <summary>
    /// Reads MainCanvas through the template, so it has to run after the template has been applied.
    /// </summary>
    private void FillColors(Color aCurrColor, Collection<Color?> aDesignColors, Collection<Color?> aUserColors)
    {
      Canvas lCanvas = (Canvas)Template.FindName("MainCanvas", this);
      Collection<Color?> lSystemColors = GetSystemColors();
      if (fHoverMark != null)
      {
        fHoverMark.Visibility = Visibility.Hidden;
      }
      if (fSelectedMark != null)
      {
        fSelectedMark.Visibility = Visibility.Hidden;
      }
      // Walks the children from last to first so removing the "NoColor" images left by an earlier
      // fill, which carry a string Tag rather than a SwatchColorInfo, does not shift unvisited
      // indices. Images added during this pass land beyond the start index and are not revisited.
      for (int i = lCanvas.Children.Count - 1; i >= 0; i--)
      {
        FrameworkElement lFrameworkElement = lCanvas.Children[i] as FrameworkElement;
        if (lFrameworkElement != null && lFrameworkElement.Tag != null)
        {
          SwatchColorInfo lColorInfo = lFrameworkElement.Tag as SwatchColorInfo;
          if (lColorInfo == null)
          {
            lCanvas.Children.RemoveAt(i);
          }
          else
          {
            Collection<Color?> lColorCollection = null;
            switch (lColorInfo.Type)
            {
              case SwatchColorInfo.ColorLineType.User:
                lColorCollection = aUserColors;
                break;
              case SwatchColorInfo.ColorLineType.Standard:
                lColorCollection = lSystemColors;
                break;
              case SwatchColorInfo.ColorLineType.Design:
                lColorCollection = aDesignColors;
                break;
            }
            SolidColorBrush lFillBrush = ((Rectangle)lFrameworkElement).Fill as SolidColorBrush;
            SolidColorBrush lStrokeBrush = ((Rectangle)lFrameworkElement).Stroke as SolidColorBrush;
            // A cell is filled only if its collection exists, reaches its index and holds a
            // non-null color. For example, a user list of three colors leaves user cells 3 to 9
            // empty.
            if (lColorCollection != null
                && lColorCollection.Count > lColorInfo.Index
                && lColorCollection[lColorInfo.Index] != null)
            {
              lColorInfo.Empty = false;
              lStrokeBrush.Color = Color.FromRgb(198, 199, 198);
              Color lColor = (Color)lColorCollection[lColorInfo.Index];
#region Handling of transparent colors
              // A fully transparent color is drawn as a white cell under an 11-pixel "no color"
              // image inset by one pixel. The image is not hit-testable, so pointer hits fall
              // through to the rectangle.
              if (lColor.A == 0)
              {
                Image lNoColorImage = new Image();
                lNoColorImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/BrimeRelWpf;component/Themes/noColor.png", UriKind.Relative));
                lNoColorImage.Width = 11;
                lNoColorImage.Height = 11;
                lNoColorImage.Tag = "NoColor";
                lNoColorImage.IsHitTestVisible = false;
                lCanvas.Children.Add(lNoColorImage);
                Canvas.SetLeft(lNoColorImage, lColorInfo.Bounds.Left + 1);
                Canvas.SetTop(lNoColorImage, lColorInfo.Bounds.Top + 1);
                lColorInfo.Color = Colors.Transparent;
                lFillBrush.Color = Colors.White;
              }
              else
              {
                lColorInfo.Color = lColor;
                lFillBrush.Color = lColor;
              }
#endregion
              // Compares the raw collection value with the current color. Because children are
              // visited in reverse, when the color occurs in several cells the mark ends on the
              // one added first, so the standard row wins over the design and user rows.
              if ((Color?)lColorCollection[lColorInfo.Index] == aCurrColor
                  && fSelectedMark != null)
              {
                fSelectedMark.Visibility = Visibility.Visible;
                Canvas.SetLeft(fSelectedMark, lColorInfo.Bounds.Left);
                Canvas.SetTop(fSelectedMark, lColorInfo.Bounds.Top);
              }
            }
            else
            {
              // Empty cells get a lighter border and the Empty flag, which makes the hover and
              // mouse-up handlers ignore them.
              lColorInfo.Empty = true;
              lStrokeBrush.Color = Color.FromRgb(231, 231, 231);
              lColorInfo.Color = Colors.Transparent;
              lFillBrush.Color = Colors.Transparent;
            }
          }
        }
      }
    }
    /// <summary>
    /// Builds a new ten-entry list on each call, one color per cell of the standard row.
    /// </summary>
    public static Collection<Color?> GetSystemColors()
    {
      return new Collection<Color?> {
                                            Color.FromRgb(  0,   0,   0),
                                            Color.FromRgb(115, 115, 115),
                                            Color.FromRgb(198, 198, 198),
                                            Color.FromRgb(255, 255, 255),
                                            Color.FromRgb(237,  32,  36),
                                            Color.FromRgb(255, 195,   0),
                                            Color.FromRgb(246, 235,  20),
                                            Color.FromRgb(149, 202,  86),
                                            Color.FromRgb( 55, 174, 228),
                                            Color.FromRgb(255,  51, 153)
                                        };
    }

    #endregion Creation and initialization

    #region Show color selection

    /// <summary>
    /// Shows the hover mark only over a non-empty swatch and hides it everywhere else, including
    /// the gaps between cells.
    /// </summary>
    public void SwatchItem_MouseMove(object sender, MouseEventArgs e)
    {
      if (fHoverMark == null)
      {
        return;
      }
      SwatchColorInfo lInfo = GetColorAtPosition(e.GetPosition(this));
      if (lInfo != null)
      {
        if (lInfo.Empty)
        {
          fHoverMark.Visibility = Visibility.Hidden;
        }
        else
        {
          Canvas.SetLeft(fHoverMark, lInfo.Bounds.Left);
          Canvas.SetTop(fHoverMark, lInfo.Bounds.Top);
          fHoverMark.Visibility = Visibility.Visible;
        }
      }
      else
      {
        fHoverMark.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// Runs on the tunnelling pass before the bubbling mouse-up, storing the picked SwatchColorInfo
    /// in Tag for the Click handler. On an empty cell or a gap it marks the event handled instead
    /// of recording a color.
    /// </summary>
    public void SwatchItem_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      SwatchColorInfo lInfo = GetColorAtPosition(e.GetPosition(this));
      if (lInfo != null)
      {
        if (lInfo.Empty)
        {
          e.Handled = true;
        }
        else
        {
          Tag = lInfo;
        }
      } else
      {
        e.Handled = true;
      }
    }

    #endregion Show color selection
    /// <summary>
    /// Clears the shared field first so that a miss returns null instead of the previous result.
    /// </summary>
    private SwatchColorInfo GetColorAtPosition (Point aPoint)
    {
      fColorInfo = null;
      VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(HitTestColor), new PointHitTestParameters(aPoint));
      return fColorInfo;
    }
    /// <summary>
    /// Stops at the first hit visual tagged with a SwatchColorInfo; every other hit continues the
    /// walk.
    /// </summary>
    private HitTestResultBehavior HitTestColor (HitTestResult aResult)
    {
      FrameworkElement lHit = aResult.VisualHit as FrameworkElement;
      if (lHit != null && lHit.Tag != null)
      {
        SwatchColorInfo lInfo = lHit.Tag as SwatchColorInfo;
        if (lInfo != null)
        {
          fColorInfo = lInfo;
          return HitTestResultBehavior.Stop;
        }
      }
      return HitTestResultBehavior.Continue;
    }

    /// <summary>
    /// Item order matters: the static FillColors expects the swatch item at index 0 and the "no
    /// color" item at index 1. The same swatch handler is attached to both, so it receives a
    /// SwatchColorInfo through the sender's Tag either way.
    /// </summary>
    public static ContextMenu CreateContextMenu(System.Windows.RoutedEventHandler aSwatchClick,
                                                System.Windows.RoutedEventHandler aColorPickerClick,
                                                System.Windows.RoutedEventHandler aSwatchOpened)
    {
      RoundedContextMenu lMenu = new RoundedContextMenu();
      SwatchMenuItem lSwatchItem = new SwatchMenuItem();
      lMenu.Items.Add(lSwatchItem);
      MenuItem lNoColorItem = new MenuItem();
      TextBlock lTextBlock = new TextBlock();
      lTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      lTextBlock.Text = Properties.Resources.SwatchMenuItem_NoColor;
      lNoColorItem.Header = lTextBlock;
      Image lImage = new Image();
      lImage.Source = fImageNoColor;
      lNoColorItem.Icon = lImage;
      SwatchColorInfo lNoColor = new SwatchColorInfo(new Rect(), SwatchColorInfo.ColorLineType.Standard, 0);
      // Zero alpha is the same test FillColors uses to detect "no color", so choosing this entry
      // matches the transparent-cell handling.
      lNoColor.Color = Color.FromArgb(0, 255, 255, 255);
      lNoColorItem.Tag = lNoColor;
      lMenu.Items.Add(lNoColorItem);
      lMenu.Items.Add (new Separator());
      MenuItem lMoreItem = new MenuItem();
      TextBlock lMoreText = new TextBlock();
      lMoreText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      lMoreText.Text = Properties.Resources.SwatchMenuItem_MoreColors;
      lMoreItem.Header = lMoreText;
      Image lMoreImage = new Image();
      System.Windows.Media.Imaging.BitmapImage lBitmap = new System.Windows.Media.Imaging.BitmapImage(
        new Uri("/BrimeRelWpf;component/Themes/moreColors.png", UriKind.Relative));
      lMoreImage.Source = lBitmap;
      lMoreItem.Icon = lMoreImage;
      lMenu.Items.Add(lMoreItem);

      if (aSwatchClick != null)
      {
        lSwatchItem.Click += aSwatchClick;
        lNoColorItem.Click += aSwatchClick;
      }
      if (aColorPickerClick != null)
      {
        lMoreItem.Click += aColorPickerClick;
      }
      if (aSwatchOpened != null)
      {
        lMenu.Opened += new System.Windows.RoutedEventHandler(aSwatchOpened);
      }

      return lMenu;
    }

    /// <summary>
    /// Does nothing unless the menu has at least two items. It fills the swatch item and switches
    /// the "no color" icon to its active image when the current color's alpha is zero.
    /// </summary>
    public static void FillColors (ContextMenu aMenu, Color aCurrColor, Collection<Color?> aDesignColors, Collection<Color?> aUserColors)
    {
      if (aMenu.Items.Count < 2)
      {
        return;
      }
      if (aMenu.Items[0] is SwatchMenuItem)
      {
        ((SwatchMenuItem)(aMenu.Items[0])).FillColors(aCurrColor, aDesignColors, aUserColors);
      }
      if (aMenu.Items[1] is MenuItem)
      {
        MenuItem lNoColorItem = (MenuItem)aMenu.Items[1];
        Image lImage = lNoColorItem.Icon as Image;
        if (lImage != null)
        {
          if (aCurrColor.A == 0)
          {
            lImage.Source = fImageNoColor_active;
          }
          else
          {
            lImage.Source = fImageNoColor;
          }
        }
      }
    }
  }

  /// <summary>
  /// Per-cell data shared by the swatch rectangles and the "no color" entry. Color and Empty change
  /// on every fill, while Bounds, Type and Index are fixed at construction.
  /// </summary>
  public class SwatchColorInfo
  {
    public enum ColorLineType { Design, Standard, User };

    public Color Color { get; set; }
    public Rect Bounds { get; private set; }
    public ColorLineType Type { get; private set; }
    public int Index { get; private set; }
    public bool Empty { get; set; }

    public SwatchColorInfo(Rect aRect, ColorLineType aType, int aIndex)
    {
      // Empty starts false and Color starts Transparent until FillColors sets both for the cell.
      Color = Colors.Transparent;
      Bounds = aRect;
      Type = aType;
      Index = aIndex;
    }
  }
}
