/*
 * Contract for a page context that resolves text styles, colours and style IDs by numeric IDs. It
 * also reports cover-page state, drawing mode, shelf back width and scale factors, and can clone
 * itself for another drawing mode.
 */
namespace Zendavio.BrimeRel
{
    using System;
    using System.Windows.Media;

    public interface IMultipageContext
    {
        DesignTextStyle GetDesignTextStyleByXID(Int32? aXID);
        Color GetColor(Int32 aDclID, Int32? aDstID);
        Int32? GetDesignStyleID(Int32 aPageID);

        IMultipageContext CreateClone(EdCoordinateConvertor.enDrawingMode aDrawingMode);
        Boolean CoverPage { get; }

        EdCoordinateConvertor.enDrawingMode DrawingMode { get; }

        Int32 ShelfBackWidth { get; }
        double ScaleFactorX { get; }
        double ScaleFactorY { get; }
        double SizeFactor { get; }
    }
}
