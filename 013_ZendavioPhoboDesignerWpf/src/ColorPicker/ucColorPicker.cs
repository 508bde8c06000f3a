/*
 * Draws the 200 by 200 field once into a bitmap, shows it in a clipping Canvas with a ring marker
 * on top, and turns mouse input into colors. A press captures the mouse, and each press or
 * captured move calls PickColor, which clamps the point, takes the color from the same ColorAt
 * formula the bitmap was drawn with, moves the marker and raises ColorChanged. The reverse path,
 * the RGBColor setter and InitColor, turns an RGB value back into hue and lightness in SetMarker
 * to place the marker, and raises no event. fRGBColor is the state both paths write.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Zendavio.Phobo.DesignerWpf.ColorPicker
{
    /// <summary>
    /// Color field of the color picker: hue runs from left to right, lightness from white at the top
    /// through the full color in the middle to black at the bottom. A click or drag picks the color
    /// under the mouse and raises ColorChanged; setting RGBColor only moves the marker.
    /// </summary>
    public class ucColorPicker : UserControl
    {
        /// <summary>
        /// Side of the square field in bitmap pixels and in layout units; ColorAt, CreateField,
        /// PickColor and SetMarker all scale by it.
        /// </summary>
        private const int cSize = 200;

        /// <summary>
        /// The event carries no arguments; handlers read RGBColor, which PickColor has already
        /// updated before raising it.
        /// </summary>
        public delegate void ColorChangedEvent();
        public event ColorChangedEvent ColorChanged;

        private Color fRGBColor = Colors.White;
        private Canvas fCanvas;
        private Ellipse fMarker;

        public ucColorPicker()
        {
            fCanvas = new Canvas();
            fCanvas.Width = cSize;
            fCanvas.Height = cSize;
            fCanvas.ClipToBounds = true;

            Image lField = new Image();
            lField.Source = CreateField();
            lField.Width = cSize;
            lField.Height = cSize;
            fCanvas.Children.Add(lField);

            fMarker = new Ellipse();
            fMarker.Width = 9;
            fMarker.Height = 9;
            fMarker.Stroke = Brushes.Black;
            fMarker.StrokeThickness = 1;
            // Takes the marker out of hit testing, so a click on the ring lands on the field image
            // under it.
            fMarker.IsHitTestVisible = false;
            fCanvas.Children.Add(fMarker);

            fCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(Field_MouseLeftButtonDown);
            fCanvas.MouseMove += new MouseEventHandler(Field_MouseMove);
            fCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(Field_MouseLeftButtonUp);
            Content = fCanvas;
            // White has hue 0 and lightness 1, so the marker starts centered on the top-left
            // corner, with three quarters of it clipped away.
            SetMarker(fRGBColor);
        }

        /// <summary>
        /// The color shown as picked; setting it moves the marker to where the color lies in the field.
        /// </summary>
        public Color RGBColor
        {
            get
            {
                return fRGBColor;
            }
            set
            {
                // Keeps the exact value given; a color below full saturation stays as is here,
                // even though the field color under the marker differs from it.
                fRGBColor = value;
                SetMarker(value);
            }
        }

        /// <summary>
        /// Sets the color the picker starts with.
        /// </summary>
        public void InitColor(Color aColor)
        {
            // Goes through the RGBColor setter, so it moves the marker but never raises
            // ColorChanged.
            RGBColor = aColor;
        }

        private void Field_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capture keeps MouseMove coming while a drag leaves the field; PickColor then clamps
            // the outside position to the edge.
            fCanvas.CaptureMouse();
            PickColor(e.GetPosition(fCanvas));
        }

        private void Field_MouseMove(object sender, MouseEventArgs e)
        {
            // The capture check ignores a move that enters with the button already held down from
            // a press outside the field.
            if (e.LeftButton == MouseButtonState.Pressed && fCanvas.IsMouseCaptured)
            {
                PickColor(e.GetPosition(fCanvas));
            }
        }

        private void Field_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            fCanvas.ReleaseMouseCapture();
        }

        private void PickColor(Point aPoint)
        {
            // Clamps to 0..199, so a drag outside the field maps to the edge pixel, and a Y of 199
            // gives lightness exactly 0.
            double lX = Math.Max(0, Math.Min(cSize - 1, aPoint.X));
            double lY = Math.Max(0, Math.Min(cSize - 1, aPoint.Y));
            // Writes the field directly rather than through RGBColor, so the marker sits at the
            // mouse point and not at a point computed back from the rounded color.
            fRGBColor = ColorAt(lX, lY);
            PlaceMarker(lX, lY);
            if (ColorChanged != null)
            {
                ColorChanged();
            }
        }

        /// <summary>
        /// Color at a point of the field: hue 0..360 along X, lightness 1..0 along Y, full saturation.
        /// </summary>
        private static Color ColorAt(double aX, double aY)
        {
            // For example, x 0 gives hue 0, x 100 gives 180 and x 199 gives 358.2, so no field
            // point reaches 360.
            double lHue = aX * 360.0 / cSize;
            double lLightness = 1.0 - aY / (cSize - 1);
            // This is the HSL chroma at saturation 1: it peaks at 1 for lightness 0.5 and falls to
            // 0 at white and black.
            double lChroma = (1.0 - Math.Abs(2.0 * lLightness - 1.0));
            double lSector = lHue / 60.0;
            double lSecond = lChroma * (1.0 - Math.Abs(lSector % 2.0 - 1.0));
            double lR = 0, lG = 0, lB = 0;
            // Traced example: x 0 and y 99 give lightness 0.5025, chroma 0.995, sector 0, lSecond
            // 0 and lMin 0.005, so the color is RGB (255, 1, 1).
            switch ((int)lSector % 6)
            {
                case 0: lR = lChroma; lG = lSecond; break;
                case 1: lR = lSecond; lG = lChroma; break;
                case 2: lG = lChroma; lB = lSecond; break;
                case 3: lG = lSecond; lB = lChroma; break;
                case 4: lR = lSecond; lB = lChroma; break;
                default: lR = lChroma; lB = lSecond; break;
            }
            double lMin = lLightness - lChroma / 2.0;
            return Color.FromRgb(ToByte(lR + lMin), ToByte(lG + lMin), ToByte(lB + lMin));
        }

        private static byte ToByte(double aValue)
        {
            // Clamps to 0..1 before scaling, so rounding error cannot push the byte cast past 255.
            return (byte)Math.Round(Math.Max(0, Math.Min(1, aValue)) * 255);
        }

        private static BitmapSource CreateField()
        {
            byte[] lPixels = new byte[cSize * cSize * 4];
            for (int y = 0; y < cSize; y++)
            {
                for (int x = 0; x < cSize; x++)
                {
                    Color lColor = ColorAt(x, y);
                    int lIndex = (y * cSize + x) * 4;
                    // Bgra32 stores blue, green, red and alpha in that byte order; alpha 255 makes
                    // each pixel opaque.
                    lPixels[lIndex] = lColor.B;
                    lPixels[lIndex + 1] = lColor.G;
                    lPixels[lIndex + 2] = lColor.R;
                    lPixels[lIndex + 3] = 255;
                }
            }
            // At 96 dpi, one pixel is one layout unit, so the bitmap matches the 200-unit Image;
            // the stride is cSize*4 bytes per row.
            return BitmapSource.Create(cSize, cSize, 96, 96, PixelFormats.Bgra32, null, lPixels, cSize * 4);
        }

        /// <summary>
        /// Moves the marker to the hue and lightness of the color (a grey lies on the left edge).
        /// </summary>
        private void SetMarker(Color aColor)
        {
            double lR = aColor.R / 255.0, lG = aColor.G / 255.0, lB = aColor.B / 255.0;
            double lMax = Math.Max(lR, Math.Max(lG, lB));
            double lMin = Math.Min(lR, Math.Min(lG, lB));
            double lDelta = lMax - lMin;
            double lHue = 0;
            // lDelta 0 means a grey; hue stays 0, so the marker goes to the left edge at the
            // grey's lightness.
            if (lDelta > 0)
            {
                if (lMax == lR)
                {
                    // Adding 6 before the modulo keeps the hue non-negative, e.g. (255, 0, 128)
                    // gives 60 * 5.498, about 330.
                    lHue = 60.0 * (((lG - lB) / lDelta + 6.0) % 6.0);
                }
                else if (lMax == lG)
                {
                    lHue = 60.0 * ((lB - lR) / lDelta + 2.0);
                }
                else
                {
                    lHue = 60.0 * ((lR - lG) / lDelta + 4.0);
                }
            }
            double lLightness = (lMax + lMin) / 2.0;
            // Inverts the mapping of ColorAt: pure green has hue 120 and lightness 0.5, which puts
            // the marker at x 66.7 and y 99.5.
            PlaceMarker(lHue * cSize / 360.0, (1.0 - lLightness) * (cSize - 1));
        }

        private void PlaceMarker(double aX, double aY)
        {
            // Offsets by half the 9-unit size so that the ring is centered on the point.
            Canvas.SetLeft(fMarker, aX - fMarker.Width / 2);
            Canvas.SetTop(fMarker, aY - fMarker.Height / 2);
        }
    }
}
