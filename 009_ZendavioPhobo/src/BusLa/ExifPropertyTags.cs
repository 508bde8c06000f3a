/*
 * EXIF tag number of the orientation property, 0x112 (274 decimal).
 */
namespace Zendavio.Phobo.BusLa
{
    using System.Diagnostics.CodeAnalysis;

    public enum ExifPropertyTags
    {
        PropertyTagOrientation = 0x112
    }
}
