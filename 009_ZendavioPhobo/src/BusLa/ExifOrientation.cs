/*
 * The eight EXIF orientation values, 1 through 8; TopLeft, value 1, means no rotation.
 */
namespace Zendavio.Phobo.BusLa
{
    using System.Diagnostics.CodeAnalysis;

    public enum ExifOrientation
    {
        TopLeft = 1,
        TopRight = 2,
        BottomRight = 3,
        BottomLeft = 4,
        LeftTop = 5,
        RightTop = 6,
        RightBottom = 7,
        LeftBottom = 8
    }
}
