using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Interop;

using Zendavio.SQL.Calroren;
using Zendavio.Phobo.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.Properties;
using Zendavio.SQL.Module;
using System.Windows.Threading;
using System.Windows.Ink;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    /// <summary>
    /// Draws one album tile directly in OnRender instead of composing child elements. Brushes, pens
    /// and the typeface are static and are built once by the first instance.
    /// </summary>
    public class AlbumPicturePanel : FrameworkElement
    {
        #region Public Enums

        public enum enShowText
        {
            Unknown, None, Name, Date
        }


        #endregion

        #region Static

        /// <summary>
        /// Calculate the width of the inner border between the tile and its thumbnail drawing area.
        /// </summary>
        /// <param name="aTileWidth">Width of the tile</param>
        /// <returns>width of the inner border</returns>
        public static int InnerBorder(double aTileWidth)
        {
            // Grows by 13 px per 240 px of width beyond 100 px. Example: width 340 gives (340 -
            // 100) * 13 / 240 = 13, so 5 + 13 = 18. Width 100 gives 5, and width 60 gives 5 +
            // round(-2.17) = 3.
            double myGap = (aTileWidth - 20 - 80) * 13 / 240;

            return 5 + (int)Math.Round(myGap);
        }

        /// <summary>
        /// How large is the maximum available drawing area for a thumbnail?
        /// </summary>
        /// <param name="aAvailableSize"></param>
        /// <returns></returns>
        public static Size InnerSize(Size aAvailableSize)
        {
            // subtract the borders
            double myBorderSize = 2 * InnerBorder(aAvailableSize.Width);

            // Example: 340 x 340 loses 2 * 18 on each axis, giving 304 x 304. The border comes
            // from the width alone, even for the height.
            return new Size(aAvailableSize.Width - myBorderSize, aAvailableSize.Height - myBorderSize);
        }

        /// <summary>
        /// Width of the lower right side and hence the drawing area for the drop shadow
        /// </summary>
        /// <param name="aMasterSize">Size of the largest object (maximum width or max height) int the drawing area</param>
        /// <returns>Size of drop shadow drawing area</returns>
        public static double ShadowWidth(double aMasterSize)
        {
            // Clamped to the range 2 to 12. Example: 100 / 21 = 4.76 is kept, 340 / 21 = 16.2
            // becomes 12, and 30 / 21 = 1.43 becomes 2.
            double myWidth = aMasterSize / 21;

            if(myWidth > 12)
                myWidth = 12;

            if(myWidth < 2)
                myWidth = 2;

            return myWidth;
        }

        /// <summary>
        /// Since the drop shadow intrudes the (dedicated) inner border, the tile has to be slightly resized to make room
        /// for text rendering.
        /// </summary>
        /// <param name="aTileWidth">Initial tile width</param>
        /// <returns>Amount of pixels by which tile has to be resized to make room for text rendering.</returns>
        public static double AddedTextBorderSize(double aTileWidth)
        {
            int myBorderSize = InnerBorder(aTileWidth);
            double myShadowWidth = ShadowWidth(aTileWidth);

            double myRemaining = myBorderSize - myShadowWidth;

            // A caption needs 16 px left over after the shadow. Example: width 340 leaves 18 - 12
            // = 6, so 10 is added. Width 100 leaves 5 - 4.76 = 0.24, so 15 is added after
            // truncation. Width 580 leaves 31 - 12 = 19 and adds nothing.
            if(myRemaining < 16)
            {
                return (int)(16 - myRemaining);
            }

            return 0;
        }
        #endregion

        #region Private and protected

        private const int cTileTextPixelHeight = 16;
        private const int cTileTextPixelOffset = 5;

        private int fBorderWidth = 2;
        private int fBorderHeight = 2;
        /// <summary>
        /// Set from the parent list in MeasureOverride. It stays Unknown, meaning no caption, until
        /// the first measure.
        /// </summary>
        private enShowText fShowText = enShowText.Unknown;
        /// <summary>
        /// Created on the first captioned render and recreated when the caption text changes.
        /// Other renders only update its maximum width.
        /// </summary>
        private FormattedText fFormattedText;

        // render brushes and pens
        private static SolidColorBrush fNormal;
        private static SolidColorBrush fYellow;
        private static SolidColorBrush fRed;

        private static Pen fBorderPen_Normal;
        private static Pen fBorderPen_Yellow;
        private static Pen fBorderPen_Red;

        private static SolidColorBrush fShadeFillBrush;

        /// <summary>
        /// Must be assigned before the first panel is constructed, because the typeface is created
        /// from it only once.
        /// </summary>
        public static FontFamily TileFontFamily;
        private static Typeface fTypeface;
        private static SolidColorBrush fFontBrush;
        /// <summary>
        /// Shared by all instances. The first successful initialisation sets it, and later changes
        /// to TileFontFamily have no effect.
        /// </summary>
        private static bool fInited = false;
        private static NumberSubstitution fNumberSubstitution = new NumberSubstitution();

        private static GlyphRun glyphRun;
        private static GlyphTypeface glyphTypeface;

        private static LinearGradientBrush fDSRightBrush;
        private static LinearGradientBrush fDSBottomBrush;
        private static RadialGradientBrush fDSBottomRightBrush;
        private static RadialGradientBrush fDSTopRightBrush;
        private static RadialGradientBrush fDSBottomLeftBrush;

        // OnRender property bindings
        private static Binding fThisBinding = new Binding("This");
        /// <summary>
        /// These bindings resolve "This" and "Timestamp" against the DataContext. One Binding
        /// instance serves every panel.
        /// </summary>
        private static Binding fTimestampBinding = new Binding("Timestamp");

        #endregion

        #region Public dependency properties
        /// <summary>
        /// This objece represents the picture the panel should visualize.
        /// This is implemented as a standard dependency property for performance reasons
        /// since the INPC would lead to too many bindings and binding notifications.
        /// </summary>
        public static readonly DependencyProperty AlbumPictureProperty =
            DependencyProperty.Register("AlbumPicture", typeof(AlbumPicture), typeof(AlbumPicturePanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Bound to the picture's Timestamp so that a change there re-renders the tile through
        /// AffectsRender. The value itself is not read here.
        /// </summary>
        public static readonly DependencyProperty AlbumPictureTimestampProperty =
            DependencyProperty.Register("AlbumPictureTimestamp", typeof(int), typeof(AlbumPicturePanel), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion

        public AlbumPicturePanel()
        {
            // first-use initialization of brushes and geometries (like FormattedText)
            InitRenderBrushes();
            // Binds both render-affecting properties to the DataContext, so a new picture or a new
            // Timestamp value invalidates the rendering.
            InitBinding();
        }

        #region Public Instance Properties

        /// <summary>
        /// Backing AlbumPicture of this BusinessLa tile
        /// </summary>
        public AlbumPicture AlbumPicture
        {
            get
            {
                return (AlbumPicture)GetValue(AlbumPictureProperty);
            }
            set
            {
                SetValue(AlbumPictureProperty, value);
            }
        }

        #endregion

        #region Overriden members

        protected override void OnRender(DrawingContext dc)
        {
            // Tile or snippet canvas dr rendering area
            Size myRenderArea = new Size(this.ActualWidth, this.ActualHeight);

            if(myRenderArea.Width == double.NaN ||
               myRenderArea.Height == double.NaN)
                return;

            // Tiles smaller than 40 px on either side are left blank.
            if(myRenderArea.Width < 40 || myRenderArea.Height < 40)
                return;

            // as a general rule, use the width as a base measure to evaluate the
            // render thumb size
            Size myInnerSize = InnerSize(myRenderArea);

            // shrink the inner size by 4 pixels
            myInnerSize.Height -= 4;
            // Together with the height, this leaves a 2 px margin on each side. The centring
            // offsets below are cast to int so the rect stays on whole pixels.
            myInnerSize.Width -= 4;

            // this rect is the canvas where the thumbnail image can be drawn at all
            Rect myInnerRect = new Rect(new Point(), myInnerSize);

            // center the reference rect in the render area.
            myInnerRect.Offset((int)(myRenderArea.Width - myInnerSize.Width) / 2,
                               (int)(myRenderArea.Height - myInnerSize.Height) / 2);

            // if we dont have a bitmap, draw nothing. We will be notifiedd of the bitmaps creation late
            AlbumPicture myPicture = AlbumPicture;

            // With no picture bound the tile stays empty. AffectsRender redraws it once a picture
            // arrives.
            if(myPicture != null)
            {
                // measure text height - this enables us to adjust this tiles layout to the 
                // measured with...
                double myAddedBorderSize = fShowText == enShowText.Date || fShowText == enShowText.Name
                                           ? AddedTextBorderSize(myRenderArea.Width)
                                           : 0;

                // The caption space is taken from the bottom of the image area only. The caption
                // itself is positioned from myInnerRect further down.
                Rect myImgRect = myInnerRect;

                // shift rect by half a pixel to match the pixel-based border
                myImgRect.Offset(.5, .5);

                // determine the aspect ratio of the thumb
                if(myPicture.ThumbnailWPF != null)
                {
                    // Falls back to square when the pixel size is unknown or not positive.
                    double myAspectRatio = 1.0;

                    if (myPicture.PixWidth != null && myPicture.PixHeight != null)
                    {
                        if (myPicture.PixWidth > 0 && myPicture.PixHeight > 0 && myPicture.PixWidth != null && myPicture.PixHeight != null)
                        {
                            myAspectRatio = (double)myPicture.PixWidth.Value / (double)myPicture.PixHeight.Value;
                        }
                    }
                    // if the image is rotated, switch width and height of its image source
                    if(myPicture.Rotation == enEdRotation.ir270 || myPicture.Rotation == enEdRotation.ir90)
                    {
                        // A quarter turn swaps width and height, so the ratio inverts. Example:
                        // 4000 x 3000 (1.33) becomes 0.75.
                        myAspectRatio = 1 / myAspectRatio;
                    }

                    // Example: a 300 x 300 inner rect with 10 px of caption space and ratio 1.5
                    // fits into 296 x 286 and yields 296 x 197. Adding the borders gives 300 x
                    // 201.
                    Size mySize = FitSize(new Size(myInnerRect.Width, myInnerRect.Height - myAddedBorderSize), myAspectRatio);

                    myImgRect.X += (int)(myInnerRect.Width - mySize.Width) / 2;
                    // Vertical centring also leaves out the caption space, so the image is centred
                    // in the area above the caption.
                    myImgRect.Y += (int)(myInnerRect.Height - mySize.Height - myAddedBorderSize) / 2;

                    myImgRect.Size = mySize;
                    // Trims 1 px so that the 1 px stroke, centred on the half-pixel edge, covers
                    // exactly the fitted pixel size.
                    myImgRect.Width -= 1;
                    myImgRect.Height -= 1;
                }
                else
                {
                    // Without a thumbnail the frame fills the inner rect, giving up only the
                    // caption space.
                    myImgRect.Height -= myAddedBorderSize;
                }

                // Draw shade, if thumb is present
                if(myPicture.ThumbnailWPF != null)
                {
                    // The shadow is drawn before the white-filled frame, so the frame covers any
                    // overlap.
                    DrawDropShadow(dc, myImgRect, myRenderArea.Width);
                }

                // Draw colored border around image
                StateHelper.enVisualType myVisual = StateHelper.State2Type(myPicture.State);

                // Pending shares the normal grey frame, Differs is yellow, and Missing and Error
                // are red. The white fill shows wherever no thumbnail is drawn.
                switch(myVisual)
                {
                    case StateHelper.enVisualType.Normal:
                    case StateHelper.enVisualType.Pending:
                        dc.DrawRectangle(Brushes.White, fBorderPen_Normal, myImgRect);
                        break;
                    case StateHelper.enVisualType.Differs:
                        dc.DrawRectangle(Brushes.White, fBorderPen_Yellow, myImgRect);
                        break;

                    case StateHelper.enVisualType.Missing:
                    case StateHelper.enVisualType.Error:
                        dc.DrawRectangle(Brushes.White, fBorderPen_Red, myImgRect);
                        break;
                }

                // shrink rect to the area inside the border
                myImgRect.Inflate(-1.5, -1.5);

                // The larger side of the drawable area decides between the mini thumbnail and the
                // full thumbnail.
                int myThumbSize = (int)Math.Max(myImgRect.Width, myImgRect.Height);

                // Up to cMiniThumbSize + 8 px the mini thumbnail is drawn. If it is absent, the
                // tile shows only the frame and icons.
                if(myThumbSize <= AlbumPicture.cMiniThumbSize + 8)
                {
                    if (myPicture.MiniThumbnailWPF != null)
                    {
                        dc.DrawImage(myPicture.MiniThumbnailWPF, myImgRect);
                    }
                }
                else
                {
                    if (myPicture.ThumbnailWPF != null)
                    {
                        // Draw the image itself, if thumb is present
                        dc.DrawImage(myPicture.ThumbnailWPF, myImgRect);


                        // this tile wants to display a different size - see if the stored thumb is different from
                        // where the tile wants it to be.
                        int mySourceThumbSize = (int)Math.Max(myPicture.ThumbnailWPF.PixelWidth, myPicture.ThumbnailWPF.PixelHeight);

                        // Both sizes are whole pixels, so any mismatch requests a thumbnail
                        // regenerated at the tile's current size. Until then the existing
                        // thumbnail is scaled.
                        if(Math.Abs(myThumbSize - mySourceThumbSize) >= 1)
                        {
                            myPicture.DesiredThumbSize = myThumbSize;

                            // thumb has been cached, now create the thumb if image is available
                            BusLa.ImageProcessing.AddThumbToRecreate(myPicture, myThumbSize);
                        }
                    }
                }

                // Draw image state icon and shader layer on top of image
                switch(myVisual)
                {
                    case StateHelper.enVisualType.Normal:
                        break;
                    case StateHelper.enVisualType.Pending:
                        break;
                    default:
                        // Every state except Normal and Pending gets a white wash at alpha 180
                        // over the thumbnail, beneath the state icon.
                        dc.DrawRectangle(fShadeFillBrush, null, myImgRect);
                        break;
                }// draw gray translucent box over image

                // Pending still gets an icon, although it gets no wash.
                ImageSource myIconSource = ErrorICOConverter.GetErrorIco(myPicture.State);

                if(myIconSource != null)
                {
                    Rect myIcoRect = new Rect(myImgRect.TopLeft, new Size(myIconSource.Width, myIconSource.Height));

                    // Centres the icon in the image area at the icon's own size, using whole-pixel
                    // offsets.
                    myIcoRect.Offset((int)(myImgRect.Width - myIcoRect.Width) / 2, (int)(myImgRect.Height - myIcoRect.Height) / 2);
                    dc.DrawImage(myIconSource, myIcoRect);
                }

                if (myPicture.IsPlaced)
                {
                    // Pulls the check mark 1 px further inward for each threshold passed. Example:
                    // width 100 shifts it by 1 px, 80 by 2 and 60 by 3.
                    int mySteps = 0;
                    if (myRenderArea.Width < 110) mySteps++;
                    if (myRenderArea.Width < 90)  mySteps++;
                    if (myRenderArea.Width < 70)  mySteps++;

                    ImageSource myIconSource2 = IconSources.ICO_PlacedCheck;
                    Rect myIcoRect2 = new Rect();
                    // The icon is centred on the image's bottom-right corner, so half of it
                    // extends beyond the frame.
                    myIcoRect2.X = (myImgRect.Right - (myIconSource2.Width / 2.0)) - mySteps;
                    myIcoRect2.Y = (myImgRect.Bottom - (myIconSource2.Height / 2.0)) - mySteps;
                    myIcoRect2.Width = myIconSource2.Width;
                    myIcoRect2.Height = myIconSource2.Height;
                    
                    dc.DrawImage(myIconSource2, myIcoRect2);
                }

                if(fShowText == enShowText.Name || fShowText == enShowText.Date)
                {
                    Rect myTextRect = myInnerRect;

                    // Equals 2 * added - 15. Example: width 340 adds 10, giving 5, so the caption
                    // starts at the inner bottom. Adding 15 places it 10 px above that bottom, and
                    // adding 0 places it 20 px below.
                    double mytileheight = myAddedBorderSize - (15 - myAddedBorderSize);

                    myTextRect.Y = myInnerRect.Bottom - mytileheight + 5;
                    myTextRect.Height = 16;

                    String myText = fShowText == enShowText.Name ? myPicture.DisplayName : myPicture.DisplayDate;

                    if (fFormattedText ==  null || fFormattedText.Text != myText)
                    {
                        // Uses size 11 with Display formatting. Wider text is cut with an
                        // ellipsis, and MaxTextHeight limits the text to the 16 px rect height.
                        fFormattedText = new FormattedText(myText, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, fTypeface, 11, fFontBrush, fNumberSubstitution, TextFormattingMode.Display);
                        fFormattedText.Trimming = TextTrimming.CharacterEllipsis;
                        fFormattedText.TextAlignment = TextAlignment.Center;
                        fFormattedText.MaxTextHeight = myTextRect.Height;
                    }
                    // Updated on every render because the width follows the tile size.
                    fFormattedText.MaxTextWidth = myTextRect.Width;

                    dc.DrawText(fFormattedText, new Point(myTextRect.Left, myTextRect.Top));

                }

            } //if currentImage != null
        }
        
        /// <summary>
        /// Fits the ratio inside the size less a 2 px border per side, then adds the border back.
        /// </summary>
        private Size FitSize(Size availableSize, double aAspectRatio)
        {
            // subtract borders from available size
            Size myTargetSize = new Size(availableSize.Width - 2 * fBorderWidth,
                availableSize.Height - 2 * fBorderHeight);

            // calculate desired size from aspect ratio
            Size myFitSize = GetFitSize(aAspectRatio, myTargetSize);

            myFitSize.Width += 2 * fBorderWidth;
            myFitSize.Height += 2 * fBorderHeight;

            return myFitSize;
        }

        /// <summary>
        /// Calculate size that retains original aspect ratio
        /// </summary>
        /// <param name="aAspectRatio">Aspect ratio (width / height) of image</param>
        /// <param name="aMaxSize">Maximum size alvailable</param>
        /// <returns>Fit size</returns>
        private Size GetFitSize(double aAspectRatio, Size aMaxSize)
        {
            Size mySize = new Size();

            mySize.Width = aMaxSize.Width;

            // Sizes are truncated to whole pixels. Example: 296 x 286 at ratio 0.75 gives height
            // 394, which exceeds 286, so the result is 286 high and (int)214.5 = 214 wide.
            mySize.Height = (int)(aMaxSize.Width / aAspectRatio);

            if(mySize.Height > aMaxSize.Height)
            {
                mySize.Height = aMaxSize.Height;
                mySize.Width = (int)(aMaxSize.Height * aAspectRatio);
            }

            return mySize;
        }

        /// <summary>
        /// Runs until one initialisation succeeds. After that every later constructor skips it.
        /// </summary>
        private void InitRenderBrushes()
        {
            if(!fInited)
            {
                fNormal = new SolidColorBrush(Color.FromRgb(191, 191, 191));
                fNormal.Freeze();

                fBorderPen_Normal = new Pen(fNormal, 1.0);
                fBorderPen_Normal.Freeze();

                fYellow = new SolidColorBrush(Color.FromRgb(218, 146, 3));
                fYellow.Freeze();

                fBorderPen_Yellow = new Pen(fYellow, 1.0);
                fBorderPen_Yellow.Freeze();

                fRed = new SolidColorBrush(Color.FromRgb(216, 118, 118));
                fRed.Freeze();

                fBorderPen_Red = new Pen(fRed, 1.0);
                fBorderPen_Red.Freeze();

                fShadeFillBrush = new SolidColorBrush(Color.FromArgb(180, 255, 255, 255));
                fShadeFillBrush.Freeze();

                CreateDropShadowBrushes();

                fTypeface = new Typeface(TileFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                fFontBrush = new SolidColorBrush(Color.FromRgb(86, 88, 90));
                fFontBrush.Freeze();

                // Throws if the tile font has no glyph typeface. fInited stays false, so the next
                // constructor retries the whole initialisation.
                if(!fTypeface.TryGetGlyphTypeface(out glyphTypeface))
                {
                    throw new InvalidOperationException("No glyphtypeface found");
                }
                fInited = true;
            }
        }

        /// <summary>
        /// aSize is the tile width. Example: width 340 gives 5 + (298 / 67 truncated to 4) = 9 px,
        /// and width 100 gives 5. The pieces are drawn in order: bottom-left corner, bottom strip,
        /// bottom-right corner, right strip, top-right corner, all offset by half a pixel to match
        /// the frame.
        /// </summary>
        private void DrawDropShadow(DrawingContext dc, Rect aRect, double aSize)
        {
            // corner handling!!!  1 pixel overlap!!!
            int myWidth = 5 + (int)((aSize-42) / 67);    // default shadow size, depending on outer size
            int myGap = 0;               // offset between shadow and border rect

            // bottom
            Rect myBottomRect = new Rect(aRect.Left + .5 + myGap, aRect.Bottom + .5 + myGap, myWidth, myWidth);
            dc.DrawRectangle(fDSBottomLeftBrush, null, myBottomRect);

            myBottomRect.X = myBottomRect.Right;
            // The bottom strip starts one shadow width in from the left and ends at the image's
            // right edge.
            myBottomRect.Width = aRect.Width - myWidth;

            dc.DrawRectangle(fDSBottomBrush, null, myBottomRect);

            myBottomRect.X = myBottomRect.Right;
            myBottomRect.Width = myWidth;

            dc.DrawRectangle(fDSBottomRightBrush, null, myBottomRect);

            // right
            myBottomRect.Y -= aRect.Height - myWidth;
            // The right strip climbs from the bottom-right corner up to one shadow width below the
            // image top.
            myBottomRect.Height = aRect.Height - myWidth;

            dc.DrawRectangle(fDSRightBrush, null, myBottomRect);

            // top
            myBottomRect.Y -= myWidth;
            // The top-right corner fills the remaining square beside the image's top.
            myBottomRect.Height = myWidth;

            dc.DrawRectangle(fDSTopRightBrush, null, myBottomRect);
        }

        private void CreateDropShadowBrushes()
        {
            // Grey at alpha 128 fading to fully transparent. All five brushes share these stops.
            GradientStopCollection myGSC = new GradientStopCollection(3);

            myGSC.Add(new GradientStop(Color.FromArgb(128, 96, 96, 96), 0));
            myGSC.Add(new GradientStop(Color.FromArgb(0, 128, 128, 128), 1));

            fDSRightBrush = new LinearGradientBrush(myGSC, new Point(0, 0), new Point(1, 0));
            fDSRightBrush.Freeze();

            fDSBottomBrush = new LinearGradientBrush(myGSC, new Point(0, 0), new Point(0, 1));
            fDSBottomBrush.Freeze();

            // radial shadow right, bottom
            fDSBottomRightBrush = new RadialGradientBrush(myGSC);
            // Each radial corner centres on the corner of its square that touches the image, with
            // radius 1 in relative units, so it fades outwards across the square.
            fDSBottomRightBrush.GradientOrigin = new Point(0, 0);
            fDSBottomRightBrush.Center = new Point(0, 0);
            fDSBottomRightBrush.RadiusX = 1;
            fDSBottomRightBrush.RadiusY = 1;
            fDSBottomRightBrush.Freeze();

            // radial shadow right, top
            fDSTopRightBrush = new RadialGradientBrush(myGSC);
            fDSTopRightBrush.GradientOrigin = new Point(0, 1);
            fDSTopRightBrush.Center = new Point(0, 1);
            fDSTopRightBrush.RadiusX = 1;
            fDSTopRightBrush.RadiusY = 1;
            fDSTopRightBrush.Freeze();

            // radial shadow left, bottom
            fDSBottomLeftBrush = new RadialGradientBrush(myGSC);
            fDSBottomLeftBrush.GradientOrigin = new Point(1, 0);
            fDSBottomLeftBrush.Center = new Point(1, 0);
            fDSBottomLeftBrush.RadiusX = 1;
            fDSBottomLeftBrush.RadiusY = 1;
            fDSBottomLeftBrush.Freeze();
        }

        /// <summary>
        /// The paths are resolved against the DataContext, so the bound object must expose This and
        /// Timestamp properties.
        /// </summary>
        private void InitBinding()
        {
            // initialize OnRender's dependency on the This property of its AlbumPicture dependency property
            this.SetBinding(AlbumPictureProperty, fThisBinding);

            // initialize OnRender's dependency on the Timestamp property of its AlbumPicture dependency property
            this.SetBinding(AlbumPictureTimestampProperty, fTimestampBinding);
        }

        #endregion

        protected override Size MeasureOverride(Size availableSize)
        {
            // The caption mode comes from the nearest wcAlbumPictureList ancestor. Without one, no
            // caption is drawn.
            wcAlbumPictureList myParent = WPFUtils.FindParent<wcAlbumPictureList>(this);

            fShowText = myParent == null ? enShowText.Unknown : myParent.ShowText;

            if(double.IsPositiveInfinity(availableSize.Width))
            {
                // Unbounded space is replaced by 300 px, because WPF does not accept an infinite
                // desired size.
                availableSize.Width = 300;
            }

            if(double.IsPositiveInfinity(availableSize.Height))
            {
                availableSize.Height = 300;
            }
            else if(fShowText == enShowText.Date || fShowText == enShowText.Name)
            {
                // Reserves the caption space from the height. Example: 340 x 340 with a caption
                // measures 340 x 330.
                availableSize.Height -= AddedTextBorderSize(availableSize.Width);
            }

            // The panel asks for all the space it is offered.
            return availableSize;
        }
    }
}
