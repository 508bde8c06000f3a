/*
 * Builds a zoomable preview of a multi-page spread inside canMaster. InitWPFPreview generates the
 * spread's control, wraps it in a sizing canvas above a drop-shadow canvas and may add book
 * shades. It must run before ZoomView, which does nothing while fMultipageCanvas is null.
 * GetFitPageZoomPreview computes a zoom that fits the spread into this control minus fixed
 * margins. ZoomView applies that zoom, crops the wrapper to the whole spread or one page, and
 * resizes canMaster, the shadow and the shades to match.
 */
using System;
using System.Linq;
using Zendavio.BrimeRel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;


namespace Zendavio.Phobo.Preview
{
    /// <summary>
    /// Interaction logic for wcSpreadPreview.xaml
    /// </summary>
    public partial class wcSpreadPreview : UserControl
    {
        /// <summary>
        /// Chooses what ZoomView shows: the whole spread, only its right page (First) or only its
        /// left page (Last).
        /// </summary>
        public enum enWPFPreviewPageMode
        {
            Normal,
            First,
            Last,
        }

        /// <summary>
        /// Margin taken from both sides of the control's width when fitting, while
        /// cPreviewSpaceBottom is taken once from its height.
        /// </summary>
        const int cPreviewSpace = 60;
        const int cPreviewSpaceBottom = 70;

        /// <summary>
        /// Set by InitWPFPreview, and its parent is the wrapper canvas that ZoomView resizes and
        /// clips.
        /// </summary>
        Canvas fMultipageCanvas = null;
        FrameworkElement fBookShadeLeft = null;
        FrameworkElement fBookShadeRight = null;
        Canvas fDropShadow = null;
        
        public wcSpreadPreview()
        {
            InitializeComponent();
        }

        public void InitWPFPreview(EdContainerMultiPage aMultiPage, IMultipageContext aMultipageContext, int aMultipageIndex)
        {
          FrameworkElement lMultipageControl = aMultiPage.GenerateWPFControl();  
          aMultiPage.GenerateWPFControls(lMultipageControl, aMultipageContext);
          canMaster.Children.Clear();

          // Black canvas behind the spread that ZoomView makes 2 pixels smaller than the shown
          // area and that sits at (1,1), so the effect's shadow shows around the spread's edges.
          fDropShadow = new Canvas();
          fDropShadow.Background = Brushes.Black;
          
          DropShadowEffect lDropShadowEffect = new DropShadowEffect();
          lDropShadowEffect.ShadowDepth = 5;
          lDropShadowEffect.BlurRadius  = 20;
          lDropShadowEffect.Color = Color.FromRgb(167, 171, 175);
          lDropShadowEffect.Opacity = 100;
          fDropShadow.Effect = lDropShadowEffect;
          
          canMaster.Children.Add(fDropShadow);
          Canvas.SetLeft(fDropShadow, 1);
          Canvas.SetTop(fDropShadow, 1);

          fMultipageCanvas = lMultipageControl as Canvas;
          Canvas lC = new Canvas();
          lC.Children.Add(fMultipageCanvas);
          canMaster.Children.Add(lC);

          // Reset so that AdoptBookShadeSize receives nulls when no shades are added for this
          // spread.
          fBookShadeLeft = null;
          fBookShadeRight = null;
          // Shading links und rechts bei Buchansicht
          if ((aMultipageContext.DrawingMode == EdCoordinateConvertor.enDrawingMode.Edit) || (aMultipageContext.DrawingMode == EdCoordinateConvertor.enDrawingMode.Preview)) 
          {
            if (aMultiPage.Pages.Count > 1)
            {
              fBookShadeLeft = WPFUtils.ResourceDictionary["BookShadeLeft"] as FrameworkElement;
              canMaster.Children.Add(fBookShadeLeft);
              fBookShadeRight = WPFUtils.ResourceDictionary["BookShadeRight"] as FrameworkElement;
              canMaster.Children.Add(fBookShadeRight);
              DataPublicationPage p1, p2;
              // If either page of the pair is missing, the shades stay added but their alpha is
              // not adapted.
              DataPublication.GPublicationPageList.GetBothPages(aMultipageIndex, out p1, out p2);
              if ((p1 == null) || (p2 == null)) 
              {
                return;
              }
              WPFUtils.AdoptBookShadeAlpha(fBookShadeLeft, fBookShadeRight, p1.ColorSum, p2.ColorSum);
            }
          }
        }

        public void ZoomView(double aFitPageZoom, enWPFPreviewPageMode aPreviewMode)
        {
          // Equals aFitPageZoom itself, so 0.5 scales the spread to half size.
          double lZoom = 100 * aFitPageZoom / 100;
          Canvas lC = fMultipageCanvas;
          {
            if (lC != null)
            {
              if (lC.LayoutTransform is ScaleTransform)
              {
                ((ScaleTransform)lC.LayoutTransform).ScaleX = lZoom;
                ((ScaleTransform)lC.LayoutTransform).ScaleY = lZoom;
              }
              else
              {
                lC.LayoutTransform = new ScaleTransform(lZoom, lZoom);
              }
              // Forces a measure pass so DesiredSize already reflects the new scale, and the
              // sizing below is skipped while the measure is still invalid.
              lC.UpdateLayout();
              if (lC.IsMeasureValid)
              {
                Size lNewSize = lC.DesiredSize;
                double lBackWidth = DataPublication.GPublication.ShelfBackWidth * lZoom;

                Canvas lParent = lC.Parent as Canvas;
                lParent.Width = lNewSize.Width;
                lParent.Height = lNewSize.Height;

                switch (aPreviewMode)
                {
                  case enWPFPreviewPageMode.Normal:
                    lParent.ClipToBounds = true; // Offset der gesamten Publikation auf den Viewportwert
                    Canvas.SetLeft(lC, 0);
                    break;
                  case enWPFPreviewPageMode.First:
                    // One page width is half of the spread minus the spine, so a DesiredSize width
                    // of 1000 with a back width of 20 gives 490.
                    lNewSize.Width = (lNewSize.Width - lBackWidth) / 2;
                    // In that example the spread shifts left by 510, which puts the right page at
                    // 0, and the 490-wide clipped parent shows only that page.
                    Canvas.SetLeft(lC, -lNewSize.Width - lBackWidth);
                    // Offset der gesamten Publikation auf den Viewportwert
                    lParent.ClipToBounds = true;
                    lParent.Width = lNewSize.Width; 
                    break;                 
                  case enWPFPreviewPageMode.Last:
                    // Uses the same page width as First, but the spread stays at 0, so the clip
                    // keeps only the left page.
                    lNewSize.Width = (lNewSize.Width - lBackWidth) / 2;
                    Canvas.SetLeft(lC, 0);
                    // Offset der gesamten Publikation auf den Viewportwert
                    lParent.ClipToBounds = true;
                    lParent.Width = lNewSize.Width; 
                    break;
                }
                
                canMaster.Height = lNewSize.Height;
                canMaster.Width = lNewSize.Width;

                // Two pixels less than the shown area, matching the shadow's 1-pixel offset on
                // each side.
                fDropShadow.Height = lNewSize.Height - 2;
                fDropShadow.Width = lNewSize.Width - 2;

                AdoptBookShadeSize();
              }
            }
          }
        }

        /// <summary>
        /// Fits both shades to canMaster's current size, so it must follow the resizing of
        /// canMaster.
        /// </summary>
        private void AdoptBookShadeSize()
        {
          WPFUtils.AdoptBookShadeSize(fBookShadeLeft, fBookShadeRight, new Rect(0, 0, canMaster.Width, canMaster.Height));
        }

        /// <summary>
        /// Returns the larger zoom that still fits the spread into the free area both horizontally
        /// and vertically.
        /// </summary>
        internal double GetFitPageZoomPreview(bool aCoverPage, EdContainerMultiPage aMultiPage)
        {
          Size lVisibleViewport;
          if (this.ActualWidth != 0) 
          {
            // Zur Mitte hin noch etwas mehr Abstand lassen.
            lVisibleViewport = new Size(Math.Max(1, this.ActualWidth - cPreviewSpace * 2), Math.Max(1, this.ActualHeight - cPreviewSpaceBottom));
          }
          else 
          {
            // Before layout ActualWidth is 0, so a 1x1 viewport gives a very small zoom.
            lVisibleViewport = new Size(1, 1);
          }
          
          int lPageCount = aMultiPage.ExtentWidth;
          // A single page that is not a cover is fitted as half of a two-page spread. With a
          // 1200x800 viewport, an ExtentWidth of 600 and an ExtentHeight of 400, the width zoom is
          // 1200/1200 = 1, the height zoom is 2, and the result is 1.
          if ((aMultiPage.Pages.Count == 1) && (!aCoverPage)) 
          {
            lPageCount = lPageCount * 2;
          }
          
          double lHorZoom = lVisibleViewport.Width / lPageCount;
          double lVerZoom = lVisibleViewport.Height / aMultiPage.ExtentHeight;

          return Math.Min(lHorZoom, lVerZoom);
        }

    }
}
