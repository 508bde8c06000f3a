/*
 * Compresses and decompresses byte arrays with SharpZipLib deflate streams, using in-memory
 * streams on both sides. DecompressDBData passes DBNull through unchanged and hands any other
 * value to DecompressData. A null array yields null in both directions.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace Zendavio.Common.ZLib
{
    public class ZLib 
    {
        public static byte[] CompressData(byte[] aData)
        {
            if (aData == null)
            {
                return null;
            } // if

            MemoryStream lOutputStream = new MemoryStream();

            // Best compression level
            Deflater lDeflater = new Deflater( 0x09 );
            DeflaterOutputStream lCompressStream
                = new DeflaterOutputStream( lOutputStream, lDeflater );

            lCompressStream.Write( aData, 0, aData.Length );  
            lCompressStream.Flush();
            // Finish writes the last buffered block and the stream trailer; without it the output
            // array would be cut short and would not decompress.
            lCompressStream.Finish();

            return lOutputStream.ToArray();
        }
        public static byte[] DecompressData(byte[] aData)
        {
            if ( aData == null )
            {
                return null;
            }
            MemoryStream lInputStream = new MemoryStream( aData );
            InflaterInputStream lInflateStream
                = new InflaterInputStream( lInputStream);
            MemoryStream lRunStream = new MemoryStream();
            byte[] lReadBuffer = new byte[0x1000];                       // Zip buffer

            int lSize = 0; 
            // Read returns 0 once the compressed stream ends, so the output is copied in chunks of
            // up to 4096 bytes.
            while ( ( lSize = lInflateStream.Read(lReadBuffer, 0, lReadBuffer.Length) ) > 0)
            { 
                lRunStream.Write(lReadBuffer, 0, lSize );
            }
  
            return lRunStream.ToArray();
        }
        public static object DecompressDBData(object aData)
        {
            // If system NULL, return system NULL
            if ( aData == DBNull.Value )
            {
                return aData;
            } // if
            // If not, return the decompressed data
            else
            {
                // Any value other than DBNull must be a byte array or the cast throws; a null
                // reference casts to null and returns null.
                return ZLib.DecompressData( (byte[])aData );
            } // else
        }
    }
}
