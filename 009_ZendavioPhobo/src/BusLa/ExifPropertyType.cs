/*
 * EXIF SHORT data type code 3, an unsigned 16-bit integer.
 */
namespace Zendavio.Phobo.BusLa
{
    using System.Diagnostics.CodeAnalysis;

    public enum ExifPropertyType
    {
        PropertyTypeShort = 3
    }
}
