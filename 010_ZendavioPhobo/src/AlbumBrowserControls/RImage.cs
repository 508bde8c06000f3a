/*
 * Image that sizes itself to keep its source's aspect ratio inside the space left after a fixed
 * border on every side, and reports that size with the border added back through OuterSize. The
 * border widths come from the constructor and are not changed afterwards.
 */
using System;
using Zendavio.Phobo.BusLa;
using System.Windows.Controls;
using System.Windows;

namespace Zendavio.Phobo.AlbumBrowserControls
{
    class RImage : Image
    {
        #region ctor
        public RImage(double aBorderWidth, double aBorderHeight)
        {
            fBorderWidth  = aBorderWidth;
            fBorderHeight = aBorderHeight;
        }
        #endregion

        #region variables
        private double fBorderWidth;
        private double fBorderHeight;
        #endregion

        #region Public Instance properties
        public Size OuterSize
        {
            get
            {
                Size mySize = DesiredSize;
                // MeasureOverride returns the fitted size without borders, so twice each border is
                // added back; a 100x50 desired size with borders 5 and 3 gives 110x56.
                return new Size(mySize.Width + 2 * fBorderWidth, DesiredSize.Height + 2 * fBorderHeight);
            }
        }
        #endregion

        #region Overriden members
        protected override Size MeasureOverride(Size availableSize)
        {
            // calculate target size
            double myTargetWidth = Math.Max(0, availableSize.Width - 2 * fBorderWidth);
            double myTargetHeight = Math.Max(0, availableSize.Height - 2 * fBorderHeight);
            // Only when both sides are unbounded does the image fall back to its source's own
            // size, or 0x0 without a source; with one side unbounded, GetFitSize lets the bounded
            // side limit the result.
            if (double.IsInfinity(myTargetWidth) && double.IsInfinity(myTargetHeight))
            {
                myTargetWidth = Source == null ? 0 : Source.Width;
                myTargetHeight = Source == null ? 0 : Source.Height;
            }
            Size myTargetSize = new Size(myTargetWidth, myTargetHeight);

            // get aspect ratio of source image
            double myAspectRatio = Source == null ? 1 : Source.Width / Source.Height;

            // calculate desired size from aspect ratio
            return GetFitSize(myAspectRatio, myTargetSize);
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
            mySize.Height = aMaxSize.Width / aAspectRatio;

            // Width-first fit: in a 190x140 box with ratio 2 the height of 95 fits, while with
            // ratio 0.5 the height of 380 exceeds 140, so height becomes 140 and width 70.
            if (mySize.Height > aMaxSize.Height)
            {
                mySize.Height = aMaxSize.Height;
                mySize.Width = aMaxSize.Height * aAspectRatio;
            }

            return mySize;
        }
        #endregion
    }
}
