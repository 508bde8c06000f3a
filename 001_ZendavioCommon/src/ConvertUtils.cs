/*
 * Static conversions between database column values, hex text, byte arrays, images and display
 * sizes. The DB readers treat null and DBNull alike, mapping both to null, Guid.Empty or no image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Zendavio.Common
{
    /// <summary>
    /// Conversions of database values, bytes and sizes used across the parts.
    /// </summary>
    public sealed class ConvertUtils
    {
        public static string BytesToHexString(byte[] aBytes)
        {
            StringBuilder result = new StringBuilder(aBytes.Length * 2);
            foreach (byte b in aBytes)
                result.Append(b.ToString("X2"));
            return result.ToString();
        }

        public static byte[] HexStringToBytes(string aHex)
        {
            // Integer division drops a trailing odd digit: "ABC" gives the single byte 0xAB.
            byte[] result = new byte[aHex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(aHex.Substring(i * 2, 2), 16);
            return result;
        }

        public static string DBObjectToString(object aValue)
        {
            return (aValue == null || aValue == DBNull.Value) ? null : Convert.ToString(aValue);
        }

        public static int? DBObjectToInt32Nullable(object aValue)
        {
            return (aValue == null || aValue == DBNull.Value) ? (int?)null : Convert.ToInt32(aValue);
        }

        public static Guid DBObjectToGuid(object aValue)
        {
            if (aValue == null || aValue == DBNull.Value)
                return Guid.Empty;
            // The Guid constructor needs an array of exactly 16 bytes.
            if (aValue is byte[])
                return new Guid((byte[])aValue);
            // Any other value goes through its string form.
            return aValue is Guid ? (Guid)aValue : new Guid(Convert.ToString(aValue));
        }

        /// <summary>
        /// A picture stored as a BLOB; null for a NULL column.
        /// </summary>
        public static Image DBObjectToImage(object aValue)
        {
            // A value that is not a byte array, such as DBNull, yields null as well.
            byte[] data = aValue as byte[];
            if (data == null || data.Length == 0)
                return null;
            using (MemoryStream stream = new MemoryStream(data))
                return new Bitmap(Image.FromStream(stream));
        }

        /// <summary>
        /// A PostScript point and a GraphicsUnit.Point are both 1/72 inch.
        /// </summary>
        public static float PostScriptPointToPoint(float aPoints)
        {
            return aPoints;
        }

        public static string SizeToHumanReadable(long aSize)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = aSize;
            int unit = 0;
            // Divides by 1024 until below it or at TB: 1536 gives "1.5 KB", and 5000 TB stays in
            // TB.
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // "0.#" shows at most one decimal, so 1024 prints "1 KB".
            return string.Format("{0:0.#} {1}", size, units[unit]);
        }
    }
}
