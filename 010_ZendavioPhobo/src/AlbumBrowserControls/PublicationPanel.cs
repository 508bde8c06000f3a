/*
 * Draws a thumbnail as a layered object: a custom panel stacks a drop-shadow polygon, the bound
 * thumbnail image, a shelf gradient, a shine overlay and page-edge shapes. It sizes itself to the
 * image's OuterSize and places each piece at fixed offsets from that frame. Gradient brushes are
 * built once, frozen, and shared by every panel through static fields. A second control plays a
 * GIF from an application resource by stepping through its decoded frames on a 100 ms dispatcher
 * timer, but only while the control is loaded and visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    /// <summary>
    /// Children are added in a fixed order that also sets the drawing order: the shadow is at the
    /// back, the image sits above it, the shelf gradient and shine cover the image, and the page
    /// strips are on top. ArrangeOverride reaches each child through its field, not through the
    /// Children collection.
    /// </summary>
    public class PublicationPanel : Panel
    {
        /// <summary>
        /// Width of the strip on the right that the image leaves free for the page edges; it is
        /// passed to fImage and subtracted from the frame width in ArrangeOverride.
        /// </summary>
        private const double cRightMargin = 3.4d;
        private RImage fImage;
        private Rectangle fShelfBack, fShine;
        private Rectangle fPagesTopBorder, fPagesBottomBorder;
        private Polygon fPages;
        private Polygon fDropShadowPoly;

        /// <summary>
        /// These brushes are shared by all panels; Freeze makes them read-only so one instance can
        /// serve every panel, and the flag lets InitBrushes build them on the first construction
        /// only.
        /// </summary>
        private static bool fBrushesInitialized = false;
        private static LinearGradientBrush fShelfBackBrush, fShineBrush, fPagesTopBorderBrush, fPagesBrush;
        private static SolidColorBrush fPagesStrokeBrush, fPagesBottomBorderBrush; 

        public PublicationPanel()
        {
            InitBrushes();

            // Six points, rewritten on every arrange, trace the frame with a notch cut from its
            // bottom right. The white fill only carries the drop-shadow effect, and because this
            // is the first child it is drawn behind the image.
            fDropShadowPoly = new Polygon();
            fDropShadowPoly.Fill = Brushes.White;
            fDropShadowPoly.Points.Add(new Point());
            fDropShadowPoly.Points.Add(new Point());
            fDropShadowPoly.Points.Add(new Point());
            fDropShadowPoly.Points.Add(new Point());
            fDropShadowPoly.Points.Add(new Point());
            fDropShadowPoly.Points.Add(new Point());

            DropShadowEffect dse = new DropShadowEffect();
            dse.Color = Color.FromRgb(0x4c, 0x4c, 0x4c);
            dse.Opacity = 0.3712;
            dse.BlurRadius = 5.0;
            dse.ShadowDepth = 3;
            fDropShadowPoly.Effect = dse;
            Children.Add(fDropShadowPoly);

            // The image binds Source to ThumbnailWPF on the data context it inherits from this
            // panel. Stretch.Fill makes the picture fill whatever rectangle it is arranged into.
            fImage = new RImage(cRightMargin, 0);
            fImage.Stretch = Stretch.Fill;
            fImage.SetBinding(Image.SourceProperty, new System.Windows.Data.Binding("ThumbnailWPF"));
            Children.Add(fImage);

            fShelfBack = new Rectangle();
            fShelfBack.Width = 15;
            fShelfBack.Fill = fShelfBackBrush;
            Children.Add(fShelfBack);

            fShine = new Rectangle();
            fShine.Fill = fShineBrush;
            Children.Add(fShine);

            // Created on the first construction and then reused by every later panel through the
            // static field.
            if (fPagesBottomBorderBrush == null)
            {
                fPagesBottomBorderBrush = new SolidColorBrush(Color.FromRgb(0xa5, 0xa5, 0xa5));
            }
            fPagesBottomBorder = new Rectangle();
            fPagesBottomBorder.Width = 3;
            fPagesBottomBorder.Fill = fPagesBottomBorderBrush;
            Children.Add(fPagesBottomBorder);

            // The four points set in ArrangeOverride span x from -1 to 4, which is wider than this
            // 2.9-wide element; ClipToBounds trims the polygon to the element, so only a sliver of
            // its slanted shape shows.
            fPages = new Polygon();
            fPages.Width = 2.9; // overlaps by 0.1 to cover the 0.3-width pixels at the seam between fPages and fDropShadowPoly.
            fPages.ClipToBounds = true;
            fPages.Fill = fPagesBrush;
            fPages.Stroke = fPagesStrokeBrush;
            fPages.StrokeThickness = 0.3;
            fPages.Points.Add(new Point());
            fPages.Points.Add(new Point());
            fPages.Points.Add(new Point());
            fPages.Points.Add(new Point());
            Children.Add(fPages);

            fPagesTopBorder = new Rectangle();
            fPagesTopBorder.Width = 7;
            fPagesTopBorder.Fill = fPagesTopBorderBrush;
            Children.Add(fPagesTopBorder);
        }

        /// <summary>
        /// Gradient points are in the default relative coordinates of the filled shape (0 to 1
        /// across its bounds), so the same frozen brushes fit panels of any size.
        /// </summary>
        private void InitBrushes()
        {
            if (fBrushesInitialized)
            {
                return;
            }
            
            fShelfBackBrush = new LinearGradientBrush();
            fShelfBackBrush.StartPoint = new Point(0, 0.5);
            fShelfBackBrush.EndPoint = new Point(1, 0.5);
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x73, 0x5E, 0x5E, 0x5E), 0));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x6d, 0x8a, 0x8a, 0x8a), 0.0560736));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x66, 0xb6, 0xb6, 0xb6), 0.0744186));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x31, 0x62, 0x62, 0x62), 0.148837));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x2f, 0xa1, 0xa1, 0xa1), 0.227907));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x2d, 0xE0, 0xE0, 0xE0), 0.302326));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x17, 0xCE, 0xCE, 0xCE), 0.609302));
            fShelfBackBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x00, 0xbc, 0xbc, 0xbc), 1));
            fShelfBackBrush.Freeze();

            fShineBrush = new LinearGradientBrush();
            fShineBrush.StartPoint = new Point(0.0938165, 0.117479);
            fShineBrush.EndPoint = new Point(1.15534, 0.117479);
            // The skew and the rotation both pivot on the gradient's start point, which tilts the
            // shine bands diagonally across the image.
            fShineBrush.RelativeTransform = new TransformGroup();
            ((TransformGroup)fShineBrush.RelativeTransform).Children.Add(new SkewTransform(16.5107, 0, 0.0938165, 0.117479));
            ((TransformGroup)fShineBrush.RelativeTransform).Children.Add(new RotateTransform(49.0948, 0.0938165, 0.117479));
            fShineBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x00, 0xbc, 0xbc, 0xbc), 0.339535));
            fShineBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x6b, 0xf5, 0xf5, 0xf5), 1));
            fShineBrush.Freeze();

            fPagesBrush = new LinearGradientBrush();
            fPagesBrush.StartPoint = new Point(0.0157643, 0.494772);
            fPagesBrush.EndPoint = new Point(1.59663, 0.494772);
            fPagesBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0xff, 0xd0, 0xd0, 0xd0), 0));
            fPagesBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0xff, 0xf5, 0xf5, 0xf5), 0.457));
            fPagesBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0xff, 0xbc, 0xbc, 0xbc), 0.972093));
            fPagesBrush.Freeze();

            fPagesStrokeBrush = new SolidColorBrush(Color.FromRgb(0xbc, 0xbc, 0xbc));
            fPagesStrokeBrush.Freeze();

            fPagesTopBorderBrush = new LinearGradientBrush();
            fPagesTopBorderBrush.StartPoint = new Point(1.0, 0.5);
            fPagesTopBorderBrush.EndPoint = new Point(0.0, 0.5);
            fPagesTopBorderBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0xff, 0x8d, 0x8d, 0x8d), 0));
            fPagesTopBorderBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0xe2, 0xb6, 0xb6, 0xb6), 0.086));
            fPagesTopBorderBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x60, 0xe0, 0xe0, 0xe0), 0.310));
            fPagesTopBorderBrush.GradientStops.Add(new GradientStop(Color.FromArgb(0x00, 0xbc, 0xbc, 0xbc), 0.905));
            fPagesTopBorderBrush.Freeze();

            fBrushesInitialized = true;
        }

        /// <summary>
        /// Infinite available sizes are replaced by 50 so children are never measured against
        /// infinity. The desired size returned is always fImage.OuterSize, whatever space is
        /// offered.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (double.IsPositiveInfinity(availableSize.Width))
            {
                availableSize.Width = 50;
            }
            if (double.IsPositiveInfinity(availableSize.Height))
            {
                availableSize.Height = 50;
            }

            foreach (UIElement child in this.InternalChildren)
            {
                child.Measure(availableSize);
            }

            return fImage.OuterSize;
        }

        /// <summary>
        /// All pieces are laid out inside a frame taken from fImage.OuterSize, not from finalSize.
        /// Example with OuterSize 100x140: the shine and the image get 96.6x140 at the origin, and
        /// the shelf gradient gets the left 15x140 of that area.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Rect frame = new Rect(new Point(), fImage.OuterSize);

            Rect arrangement = frame;
            arrangement.Width -= cRightMargin;

            fShine.Arrange(arrangement);
            
            fImage.Arrange(arrangement);

            arrangement.Width = fShelfBack.Width;
            fShelfBack.Arrange(arrangement);

            arrangement = frame;
            // The top border ends where the image ends: with a frame width of 100 it starts at X =
            // 100 - 3.4 - 7 = 89.6 and is 7 wide.
            arrangement.X = frame.Right - cRightMargin - fPagesTopBorder.Width;
            arrangement.Width = fPagesTopBorder.Width;
            fPagesTopBorder.Arrange(arrangement);

            arrangement = frame;
            // The bottom border hugs the right edge of the frame and is inset 1.876 from the top
            // and 1.343 from the bottom; with a height of 140 it is arranged at (97, 1.876) with
            // size 3x136.781.
            arrangement.X = arrangement.Right - fPagesBottomBorder.Width;
            arrangement.Width = fPagesBottomBorder.Width;
            arrangement.Y = 1.876;
            arrangement.Height -= 1.876 + 1.343;
            fPagesBottomBorder.Arrange(arrangement);

            arrangement = frame;

            // With a 100x140 frame the shadow points are (0,140), (96.6,140), (96.6,136.657),
            // (100,136.657), (100,1.876) and (0,1.876). The top edge drops to the same 1.876 inset
            // as the bottom border.
            fDropShadowPoly.Points[0] = new Point(0.0, arrangement.Bottom);
            fDropShadowPoly.Points[1] = new Point(arrangement.Width - cRightMargin, arrangement.Bottom);
            fDropShadowPoly.Points[2] = new Point(arrangement.Width - cRightMargin, arrangement.Bottom - 1.343 - 1);
            fDropShadowPoly.Points[3] = new Point(arrangement.Width, arrangement.Bottom - 1.343 - 1);
            fDropShadowPoly.Points[4] = new Point(arrangement.Width, 1.876);
            fDropShadowPoly.Points[5] = new Point(0.0, 1.876);
            fDropShadowPoly.Arrange(arrangement); 

            arrangement = frame;
            // Because 2.9 + 0.5 equals cRightMargin, the strip starts exactly at the image's right
            // edge; with a width of 100 that is X = 96.6.
            arrangement.X = arrangement.Right - fPages.Width - 0.5;
            arrangement.Width = fPages.Width;

            fPages.Points[0] = new Point(-1, 0.778);
            fPages.Points[1] = new Point(4, 2.778);
            // The right side is shorter than the left by 2 at the top and 1.5 at the bottom, so
            // the edge narrows towards the right. With a height of 140 the points are (-1,0.778),
            // (4,2.778), (4,138.1) and (-1,139.6).
            fPages.Points[2] = new Point(4, arrangement.Height - 0.4 - 1.5);
            fPages.Points[3] = new Point(-1, arrangement.Height - 0.4);
            fPages.Arrange(arrangement);

            // Any space in finalSize beyond OuterSize stays empty, because nothing above was
            // arranged into it.
            return finalSize;
        }
    }

    /// <summary>
    /// Shows a GIF by swapping Source between decoded frames on a timer rather than through a WPF
    /// animation.
    /// </summary>
    public class AnimatedGifImage : Image
    {
        public string GifSource
        {
            get { return (string)GetValue(GifSourceProperty); }
            set { SetValue(GifSourceProperty, value); }
        }
        /// <summary>
        /// Each change re-creates the decoder. The empty default raises no change callback, so
        /// nothing is decoded until a path is set.
        /// </summary>
        public static readonly DependencyProperty GifSourceProperty =
            DependencyProperty.Register("GifSource", typeof(string), typeof(AnimatedGifImage),
            new UIPropertyMetadata(string.Empty, GifSourcePropertyChanged));

        private static void GifSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as AnimatedGifImage).Initialize();
        }

        public AnimatedGifImage()
        {
            Loaded += new RoutedEventHandler(AnimatedGifImage_Loaded);
            Unloaded += new RoutedEventHandler(AnimatedGifImage_Unloaded);

            // The frame rate is a fixed 100 ms per frame; the frame delays stored in the GIF are
            // not read.
            fTimer = new System.Windows.Threading.DispatcherTimer();
            fTimer.Tick += new EventHandler(fTimer_Tick);
            fTimer.Interval = new System.TimeSpan(0, 0, 0, 0, 100);
            fTimer.Stop();
        }

        /// <summary>
        /// The current frame is shown first and the counter advances afterwards. For a 3-frame GIF,
        /// fFrameMax is 2 and the ticks show 0, 1, 2, 0, and so on. The first tick repeats frame 0,
        /// which Initialize has already shown.
        /// </summary>
        void fTimer_Tick(object sender, EventArgs e)
        {
            this.Source = fGifDecoder.Frames[fFrame];

            fFrame++;
            if (fFrame > fFrameMax)
            {
                fFrame = 0;
            }
        }

        /// <summary>
        /// Loaded can fire more than once. Removing the handler before adding it keeps a single
        /// visibility subscription, because delegates to the same method on the same instance
        /// compare as equal.
        /// </summary>
        private void AnimatedGifImage_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Image.VisibilityProperty, typeof(Image));
            dpd.RemoveValueChanged(this, new EventHandler(GifVisibilityChanged));
            dpd.AddValueChanged(this, new EventHandler(GifVisibilityChanged));
            if (this.Visibility == System.Windows.Visibility.Visible)
            {
                StartAnimation();
            }
        }

        /// <summary>
        /// Detaching the visibility listener and stopping the timer here halts the ticks while the
        /// control is out of the tree.
        /// </summary>
        private void AnimatedGifImage_Unloaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(Image.VisibilityProperty, typeof(Image));
            dpd.RemoveValueChanged(this, new EventHandler(GifVisibilityChanged));
            StopAnimation();
        }

        private void GifVisibilityChanged(object sender, EventArgs e)
        {
            if( this.Visibility == System.Windows.Visibility.Visible )
            {
                StartAnimation();
            }
            else
            {
                StopAnimation();
            }
        }

        private void Initialize()
        {
            fGifDecoder = new System.Windows.Media.Imaging.GifBitmapDecoder(new
                Uri("pack://application:,,," + GifSource), System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);

            fFrameMax = fGifDecoder.Frames.Count - 1;
            fFrame = 0;

            this.Source = fGifDecoder.Frames[0];

            if (this.Visibility == System.Windows.Visibility.Visible)
            {
                StartAnimation();
            }
        }

        /// <summary>
        /// A GIF with a single frame, or a control that was never initialised, leaves fFrameMax at
        /// 0, so the timer never starts and Tick never reads a null decoder.
        /// </summary>
        private void StartAnimation()
        {
            if (fFrameMax > 0)
            {
                fTimer.Start();
            }
        }

        private void StopAnimation()
        {
            if (fFrameMax > 0)
            {
                fTimer.Stop();
            }
        }

        // Internal variables.
        private int fFrame;
        /// <summary>
        /// Index of the last decoded frame, not the frame count.
        /// </summary>
        private int fFrameMax;
        private System.Windows.Media.Imaging.GifBitmapDecoder fGifDecoder;
        private Int32Animation fAnimation;
        private bool fInitialized = false;
        private System.Windows.Threading.DispatcherTimer fTimer;
    }
}
