/*
 * Draws the highlight behind an album tile in place of a template: the constructor loads one
 * shared set of pens and brushes from a theme resource dictionary, and OnRender chooses among them
 * by the tile's TileVisualState. Each state except Normal paints a rounded outer border 1 pixel
 * wide. Most states also paint a second, inset rounded rectangle with a fill and its own border.
 * Setting TileVisualState re-renders the control because the property is registered with
 * AffectsRender, so callers only change the state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    /// <summary>
    /// ContentPresenter still lays out and shows its content, and what OnRender draws sits beneath
    /// the content, since a visual's own drawing is rendered before its children.
    /// </summary>
    internal class AlbumPictureContentPresenter : ContentPresenter
    {
        /// <summary>
        /// Defaults to Normal, which draws nothing; AffectsRender makes each change invalidate the
        /// visual so OnRender runs again with the new state.
        /// </summary>
        public static readonly DependencyProperty TileVisualStateProperty = DependencyProperty.Register("TileVisualState", typeof(TileVisualState), typeof(AlbumPictureContentPresenter), new FrameworkPropertyMetadata(TileVisualState.Normal, FrameworkPropertyMetadataOptions.AffectsRender));

        public TileVisualState TileVisualState
        {
            get
            {
                return (TileVisualState)GetValue(TileVisualStateProperty);
            }
            set
            {
                SetValue(TileVisualStateProperty, value);
            }
        }

        /// <summary>
        /// These fields are static, so the first instance loads the dictionary and builds the pens
        /// and brushes, and every later instance shares them; the flag is set only after the last
        /// resource is read.
        /// </summary>
        private static bool fBrushesInitialized = false;
        private static ResourceDictionary fResourceDictionary;
        /// <summary>
        /// Each border pen is 1 pixel wide and wraps a brush taken from the dictionary.
        /// </summary>
        private static Pen fHoverBorderPen;
        private static Pen fHoverInnerBorderPen;
        private static Brush fHoverBackgroundBrush;
        private static Pen fSelectedHoverBorderPen;
        private static Pen fSelectedHoverInnerBorderPen;
        private static Brush fSelectedHoverBackgroundBrush;
        private static Pen fSelectedFocusedBorderPen;
        private static Pen fSelectedFocusedInnerBorderPen;
        private static Brush fSelectedFocusedBackgroundBrush;
        private static Pen fSelectedBorderPen;
        private static Pen fSelectedInnerBorderPen;
        private static Brush fSelectedBackgroundBrush;
        private static Pen fFocusedBorderPen;
        private static Pen fFocusedHoverBorderPen;
        private static Pen fFocusedHoverInnerBorderPen;
        private static Brush fFocusedHoverBackgroundBrush;

        /// <summary>
        /// If a lookup or cast throws before the flag is set, the flag stays false and the next
        /// instance runs the whole load again.
        /// </summary>
        public AlbumPictureContentPresenter()
        {
            if (!fBrushesInitialized)
            {
                fResourceDictionary = Application.LoadComponent(new Uri("Zendavio.Common.WPF;component/themes/ListView.xaml", UriKind.Relative)) as ResourceDictionary;

                Brush brush = (Brush)fResourceDictionary["ListViewHoverStrokeBrush"];
                // Brushes and pens are frozen so one instance can be shared by all presenters and
                // drawn without change tracking.
                brush.Freeze();
                fHoverBorderPen = new Pen(brush, 1);
                fHoverBorderPen.Freeze();
                brush = (Brush)fResourceDictionary["ListViewHoverInnerStrokeBrush"];
                brush.Freeze();
                fHoverInnerBorderPen = new Pen(brush, 1);
                fHoverInnerBorderPen.Freeze();
                fHoverBackgroundBrush = (Brush)fResourceDictionary["ListViewHoverBackgroundBrush"];
                fHoverBackgroundBrush.Freeze();

                brush = (Brush)fResourceDictionary["ListViewSelectedHoverStrokeBrush"];
                brush.Freeze();
                fSelectedHoverBorderPen = new Pen(brush, 1);
                fSelectedHoverBorderPen.Freeze();
                brush = (Brush)fResourceDictionary["ListViewSelectedHoverInnerStrokeBrush"];
                brush.Freeze();
                fSelectedHoverInnerBorderPen = new Pen(brush, 1);
                fSelectedHoverInnerBorderPen.Freeze();
                fSelectedHoverBackgroundBrush = (Brush)fResourceDictionary["ListViewSelectedHoverBackgroundBrush"];
                fSelectedHoverBackgroundBrush.Freeze();

                brush = (Brush)fResourceDictionary["ListViewSelectedFocusedStrokeBrush"];
                brush.Freeze();
                fSelectedFocusedBorderPen = new Pen(brush, 1);
                fSelectedFocusedBorderPen.Freeze();
                brush = (Brush)fResourceDictionary["ListViewSelectedFocusedInnerStrokeBrush"];
                brush.Freeze();
                fSelectedFocusedInnerBorderPen = new Pen(brush, 1);
                fSelectedFocusedInnerBorderPen.Freeze();
                fSelectedFocusedBackgroundBrush = (Brush)fResourceDictionary["ListViewSelectedFocusedBackgroundBrush"];
                fSelectedFocusedBackgroundBrush.Freeze();

                brush = (Brush)fResourceDictionary["ListViewSelectedStrokeBrush"];
                brush.Freeze();
                fSelectedBorderPen = new Pen(brush, 1);
                fSelectedBorderPen.Freeze();
                brush = (Brush)fResourceDictionary["ListViewSelectedInnerStrokeBrush"];
                brush.Freeze();
                fSelectedInnerBorderPen = new Pen(brush, 1);
                fSelectedInnerBorderPen.Freeze();
                fSelectedBackgroundBrush = (Brush)fResourceDictionary["ListViewSelectedBackgroundBrush"];
                fSelectedBackgroundBrush.Freeze();

                brush = (Brush)fResourceDictionary["ListViewFocusedStrokeBrush"];
                brush.Freeze();
                // Focused has only an outer border pen; no inner pen or fill is loaded for it.
                fFocusedBorderPen = new Pen(brush, 1);
                fFocusedBorderPen.Freeze();

                brush = (Brush)fResourceDictionary["ListViewFocusedHoverStrokeBrush"];
                brush.Freeze();
                fFocusedHoverBorderPen = new Pen(brush, 1);
                fFocusedHoverBorderPen.Freeze();
                brush = (Brush)fResourceDictionary["ListViewFocusedHoverInnerStrokeBrush"];
                brush.Freeze();
                fFocusedHoverInnerBorderPen = new Pen(brush, 1);
                fFocusedHoverInnerBorderPen.Freeze();
                fFocusedHoverBackgroundBrush = (Brush)fResourceDictionary["ListViewFocusedHoverBackgroundBrush"];
                fFocusedHoverBackgroundBrush.Freeze();
                fBrushesInitialized = true;
            }
        }


        protected override void OnRender(DrawingContext dc)
        {
            // In the Normal state OnRender returns before drawing, leaving only the content
            // visible.
            if (ActualWidth == double.NaN || ActualHeight == double.NaN || TileVisualState == TileVisualState.Normal)
            {
                return;
            }
            // Example: for a 100 by 80 tile the rectangle becomes x 0.5, y 0.5, width 99, height
            // 79. A 1-pixel pen centred on that line covers whole pixels from 0 to 100 and 0 to 80
            // instead of blurring across two half pixels, and the right and bottom edges stay
            // inside the bounds.
            Rect r = new Rect(0, 0, ActualWidth, ActualHeight);
            r.Offset(0.5, 0.5);
            r.Width -= 1;
            r.Height -= 1;
            switch (TileVisualState)
            {
                case TileVisualState.Hover:
                    {
                        dc.DrawRoundedRectangle(null, fHoverBorderPen, r, 5, 5);
                        // Shrinking by 1 on each side puts the inner rectangle at 1.5, 1.5 with
                        // size 97 by 77 in that example, so the inner border lies directly inside
                        // the outer one; its corner radius drops from 5 to 4 to follow the outer
                        // curve.
                        r.Inflate(-1, -1);
                        dc.DrawRoundedRectangle(fHoverBackgroundBrush, fHoverInnerBorderPen, r, 4, 4);
                        break;
                    }
                case TileVisualState.SelectedHover:
                // SelectedFocused2 is drawn exactly like SelectedHover, with the selected-hover
                // pens and fill.
                case TileVisualState.SelectedFocused2:
                    {
                        dc.DrawRoundedRectangle(null, fSelectedHoverBorderPen, r, 5, 5);
                        r.Inflate(-1, -1);
                        dc.DrawRoundedRectangle(fSelectedHoverBackgroundBrush, fSelectedHoverInnerBorderPen, r, 4, 4);
                        break;
                    }
                case TileVisualState.SelectedFocused:
                    {
                        dc.DrawRoundedRectangle(null, fSelectedFocusedBorderPen, r, 5, 5);
                        r.Inflate(-1, -1);
                        dc.DrawRoundedRectangle(fSelectedFocusedBackgroundBrush, fSelectedFocusedInnerBorderPen, r, 4, 4);
                        break;
                    }
                case TileVisualState.Selected:
                    {
                        dc.DrawRoundedRectangle(null, fSelectedBorderPen, r, 5, 5);
                        r.Inflate(-1, -1);
                        dc.DrawRoundedRectangle(fSelectedBackgroundBrush, fSelectedInnerBorderPen, r, 4, 4);
                        break;
                    }
                case TileVisualState.Focused:
                    {
                        // Focused draws only the outer border and no fill, so the tile background
                        // shows through.
                        dc.DrawRoundedRectangle(null, fFocusedBorderPen, r, 5, 5);
                        break;
                    }
                case TileVisualState.FocusedHover:
                    {
                        dc.DrawRoundedRectangle(null, fFocusedHoverBorderPen, r, 5, 5);
                        r.Inflate(-1, -1);
                        dc.DrawRoundedRectangle(fFocusedHoverBackgroundBrush, fFocusedHoverInnerBorderPen, r, 4, 4);
                        break;
                    }
                // Any other state value draws nothing.
                default: return;
            }
        }
    }
}
