using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zendavio.Common
{
    /// <summary>
    /// GDI+ geometry helpers for the renderers and the page-layout model.
    /// </summary>
    public static class DrawingUtils
    {
        public static Point CenterPoint(Rectangle aRect)
        {
            return new Point(aRect.Left + aRect.Width / 2, aRect.Top + aRect.Height / 2);
        }

        public static PointF CenterPointF(Rectangle aRect)
        {
            return new PointF(aRect.Left + aRect.Width / 2f, aRect.Top + aRect.Height / 2f);
        }

        /// <summary>
        /// The largest rectangle with the given aspect ratio (width / height) that fits in aBounds,
        /// centred in aBounds when aCenter is set, otherwise at its top-left corner.
        /// </summary>
        public static Rectangle GetFitRectangle(double aAspectRatio, Rectangle aBounds, bool aCenter)
        {
            int lWidth = aBounds.Width;
            int lHeight = (int)Math.Round(lWidth / aAspectRatio);
            if (lHeight > aBounds.Height)
            {
                lHeight = aBounds.Height;
                lWidth = (int)Math.Round(lHeight * aAspectRatio);
            }
            Rectangle lResult = new Rectangle(aBounds.Location, new Size(lWidth, lHeight));
            if (aCenter)
            {
                lResult.Offset((aBounds.Width - lWidth) / 2, (aBounds.Height - lHeight) / 2);
            }
            return lResult;
        }

        /// <summary>
        /// Adds a closed rectangle with corners rounded by aRadius; the outline stays inside aRect
        /// when drawn with a one-pixel pen.
        /// </summary>
        public static void AddRoundRectPath(GraphicsPath aPath, Rectangle aRect, float aRadius)
        {
            float lDiameter = aRadius * 2;
            float lRight = aRect.Right - 1 - lDiameter;
            float lBottom = aRect.Bottom - 1 - lDiameter;
            aPath.StartFigure();
            aPath.AddArc(aRect.Left, aRect.Top, lDiameter, lDiameter, 180, 90);
            aPath.AddArc(lRight, aRect.Top, lDiameter, lDiameter, 270, 90);
            aPath.AddArc(lRight, lBottom, lDiameter, lDiameter, 0, 90);
            aPath.AddArc(aRect.Left, lBottom, lDiameter, lDiameter, 90, 90);
            aPath.CloseFigure();
        }
    }
}
