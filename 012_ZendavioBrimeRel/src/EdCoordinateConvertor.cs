using System;
using System.Drawing;

namespace Zendavio.BrimeRel
{
    /// <summary>
    /// Trida pro zajisteni prevodu vzdalenosti a souradnic mezi systemem souradnic zarizeni a systemem v jednotkach odpovidajicich N/1000 Milimetru
    /// </summary>
    public  class EdCoordinateConvertor
    {
        /// <summary>
        /// Selects how components render: on screen, in previews, as thumbnails, or as editor
        /// helpers.
        /// </summary>
        public enum enDrawingMode
        {
            Normal = 0,
            Preview = 1,
            Thumb = 2,
            CoverThumb = 3,
            EditorHelper = 4,
            // The later version's names: the editor's own drawing, the page picture of a
            // publication page, and the printed album.
            Editor = Normal,
            EditorFull = Normal,
            PublicationPage = Thumb,
            EditorPrint = 5,
            enOutput = EditorPrint,
            Business = EditorPrint,
            Designer = Normal,
            // The later version's names: the spread editor's editing mode, and a stored layout
            // loaded and saved again in its own coordinates, which the editor's mode does.
            Edit = Normal,
            SourceCoords = Normal,
            // The later version's names: the WPF spread editor's drawing on the screen, and the
            // full-screen preview's, which the WinForms preview draws in Preview.
            GUI = Normal,
            ScreenDrawing = Preview
        }

        public Graphics Graphics;
        public enDrawingMode DrawingMode;
        /// <summary>
        /// Whether the spread drawn is a cover, set by the spread's editor, which fits covers
        /// differently.
        /// </summary>
        public bool CoverPage;
        /// <summary>
        /// Resolution of the publication the page belongs to, set by the page's editor.
        /// </summary>
        public int PublicationDPI;

        /// <summary>
        /// Pocet pixelu na palec (inch) v horizontalnim a vertikalnim smeru
        /// </summary>
        public float PixelsPerInchX;
        public float PixelsPerInchY;

        /// <summary>
        /// relativni poloha objektu kontejabern pro ktery se pocitaji souradnice v baliku zarizeni
        /// </summary>
        public Point ContainerPosition;

        /// <summary>
        /// Zoom is a percentage; 100 means real size. A zoom of 0 makes every conversion return 0.
        /// </summary>
        public float Zoom = 100;
        public int? PageID = null;

        public EdCoordinateConvertor(float aPixelsPerInchX, float aPixelsPerInchY)
        {
            PixelsPerInchX = aPixelsPerInchX;
            PixelsPerInchY = aPixelsPerInchY;
        }

        public EdCoordinateConvertor(float aPixelsPerInchX, float aPixelsPerInchY, Point aContainerPosition)
            : this(aPixelsPerInchX, aPixelsPerInchY)
        {
            ContainerPosition = aContainerPosition;
        }

        /// <summary>
        /// Prevede vzdalenost v N1/1000MM na pixely tisk. zarizeni
        /// </summary>
        /// <param name="aMM"></param>
        /// <returns></returns>
        public int MMToPixX(int aMM)
        {
            // 25400 thousandths of a millimetre equal one inch. At 96 DPI and 100% zoom, 25400
            // gives 96 pixels.
            if (Zoom != 0)
                return (int)Math.Round((double)aMM / 25400 * (double)PixelsPerInchX * (double)Zoom / 100);
            else
                return 0;
        }

        public int MMToPixY(int aMM)
        {
            if (Zoom != 0)
                return (int)Math.Round((double)aMM / 25400 * (double)PixelsPerInchY * (double)Zoom / 100);
            else
                return 0;
        }

        public int PixToMMX(int aPix)
        {
            if (Zoom != 0)
                return (int)Math.Round((double)aPix * 25400 / PixelsPerInchX / (double)Zoom * 100);
            else
                return 0;
        }

        public int PixToMMY(int aPix)
        {
            if (Zoom != 0)
                return (int)Math.Round((double)aPix * 25400 / PixelsPerInchY / (double)Zoom * 100);
            else
                return 0;
        }

        public Point MMToViewPortPix(Point aPoint)
        {
            // ContainerPosition is converted as millimetres here. In ViewPortPixToMM it is
            // subtracted after conversion, so the offset must be kept in millimetre units.
            return new Point(MMToPixX(aPoint.X) + MMToPixX(ContainerPosition.X), MMToPixY(aPoint.Y) + MMToPixY(ContainerPosition.Y));
        }

        public Rectangle MMToViewPortPix(Rectangle aRect)
        {
            Point vPos = MMToViewPortPix(aRect.Location);
            Point vRight = MMToViewPortPix(new Point(aRect.Right, aRect.Bottom));
            Rectangle vRes = Rectangle.FromLTRB(vPos.X, vPos.Y, vRight.X, vRight.Y);
            return vRes;
        }

        public Point ViewPortPixToMM(Point aPixel)
        {
            // Both conversions round separately, so a round trip can be off by a unit.
            return new Point(PixToMMX(aPixel.X) - ContainerPosition.X, PixToMMY(aPixel.Y) - ContainerPosition.Y);
        }

        public Rectangle ViewPortPixToMM(Rectangle aRect)
        {
            Point vPos = ViewPortPixToMM(aRect.Location);
            Point vRight = ViewPortPixToMM(new Point(aRect.Right, aRect.Bottom));
            Rectangle vRes = Rectangle.FromLTRB(vPos.X, vPos.Y, vRight.X, vRight.Y);
            return vRes;
        }

        public Rectangle OffsetBounds(Rectangle aRect)
        {
            // Offsets without any unit conversion; the rectangle and ContainerPosition must use
            // the same units.
            aRect.Offset(ContainerPosition);
            return aRect;
        }

        public static float GetStrokeWidth(int aWidth)
        {
            // Converts points at 1/72 inch to millimetres. For example, 72 gives 25.4.
            return (float)aWidth * 25.4f / 72;

        }
        public float GetFontSize(int aSize)
        {
            return (float)aSize * Zoom / 100f;
        }

        public static double GetStrokeWidthWPF(int aWidth)
        {
            return (double)aWidth * 25.4d / 72d;

        }
        public static double GetFontSizeWPF(int aSize)
        {
            return (double)aSize * 25.4d / 72d;
        }
        public static double GetFontSizeWPFPoint(int aSize)
        {
            return (double)aSize / 1000;
        }
        public static double GetSizeWPFPoint96(double aSize)
        {
            // Thousandths of a millimetre to WPF units at 96 per inch. For example, 25400 gives
            // 96.
            return aSize / 1000 / 25.4 * 96;
        }

        public static double ConvertMM1000ToMM(int aSize)
        {
            return (double)aSize / 1000;
        }

        public static double ConvertPoint72ToPoint96(double aSize)
        {
            return aSize / 72 * 96;
        }
        /// <summary>
        /// Prevede rozdil v MM a pixelech na zoomm procenta
        /// </summary>
        /// <param name="aMM"></param>
        /// <param name="aPix"></param>
        /// <returns></returns>
        public float CalcZoomX(int aMM, int aPix)
        {
            // Zoom percentage that makes aMM span aPix. A zero input returns 0 instead of dividing
            // by zero.
            if (aMM != 0 && aPix != 0)
                return (float)aPix * 25400 / PixelsPerInchX / (float)aMM * 100;
            else return 0;
            ;
        }

        public float CalcZoomY(int aMM, int aPix)
        {
            if (aMM != 0 && aPix != 0)
                return (float)aPix * 25400 / PixelsPerInchY / (float)aMM * 100;
            else return 0;
            ;
        }


    }
}
