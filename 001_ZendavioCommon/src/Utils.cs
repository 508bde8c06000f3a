using System;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace Zendavio.Common
{
    /// <summary>
    /// Facilitates various helper methods. 
    /// </summary>
    public class Utils
    {
        [DllImport("kernel32.dll")]
        private static extern short QueryPerformanceCounter(out long count);

        /// <summary>
        /// Returns raw counter ticks, not a time unit. Differences need the counter frequency to
        /// become seconds.
        /// </summary>
        public static long TimeStamp()
        {
            long lpPerformanceCount;
            QueryPerformanceCounter(out lpPerformanceCount);

            return lpPerformanceCount;
        }

        /// <summary>
        /// Mask j selects bits 6j to 6j+5 of a 32-bit value, and cShifts[j] moves them down to bits
        /// 0 to 5.
        /// </summary>
        static readonly int[] cMasks = new int[] { 0x3F, 0x3F * 0x40, 0x3F * 0x40 * 0x40, 0x3F * 0x40 * 0x40 * 0x40 };

        static readonly int[] cShifts = new int[] { 0, 0 + 6, 0 + 6 + 6, 0 + 6 + 6 + 6 };

        /// <summary>
        /// Computes MD5 digest of the given text and returns it encoded in a custom base-64 format.
        /// </summary>
        /// <param name="aPassText">This value is converted to md5 digest and returned as a string.</param>
        /// <returns>MD5 digest of the given text.</returns>
        public static String MD5Digest(String aPassText)
        {
            // create md5 hash
            byte[] md5bit = new byte[19];
            // 16 hash bytes become 24 characters: six groups of 3 bytes, each split into four
            // 6-bit values. md5bit has 19 bytes, so the last 4-byte read at offset 15 stays in
            // range. Bytes 16 to 18 are zero.
            byte[] md5 = new byte[24];
            using (MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider())
            {
                // Non-ASCII characters all encode as '?', so texts that differ only in such
                // characters give the same digest.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(aPassText);
                byte[] hash = hasher.ComputeHash(bytes);

                // copy it to bit longer array so that we can abuse some overflow conditions in the loop
                Array.Copy(hash, md5bit, hash.Length);
            }

            // split md5 into custom base 64 format
            for (int i = 0; i < 6; ++i)
            {
                // Only the low 24 bits of x are used. Byte order follows BitConverter, which uses
                // the machine's order.
                int x = BitConverter.ToInt32(md5bit, i * 3);

                for (int j = 0; j < 4; j++)
                {
                    // Setting 0x40 maps each 6-bit value 0 to 63 onto characters 0x40 to 0x7F. For
                    // example, 0x01 becomes 'A'.
                    md5[i * 4 + j] = (byte)(((x & cMasks[j]) >> cShifts[j]) | 0x40);
                }
            }

            // convert back to ASCII
            return System.Text.Encoding.ASCII.GetString(md5);
        }

        // Pattern matching - searching byte array for another byte array
        public static int IndexOfDataInArray(byte[] aData, byte[] aSearchPattern)
        {
            // Returns -1 for null arrays, an empty pattern, or a pattern longer than the data.
            // Example: {1,2,3,2,3} searched for {2,3} gives 1, the first match.
            if (aData != null && aSearchPattern != null && aData.Length >= aSearchPattern.Length && aSearchPattern.Length > 0)
            {
                for (int i = 0; i <= (aData.Length - aSearchPattern.Length); i++)
                {
                    bool found = true;
                    for (int j = 0; j < aSearchPattern.Length; j++)
                    {
                        if (aData[j + i] != aSearchPattern[j])
                        {
                            found = false;
                            break;
                        }
                    }

                    if (found) return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Finds embedded resource in a given assembly and returns it as a stream. If such resource cannot
        /// be found, exception is thrown.
        /// </summary>
        /// <param name="aResourceName">The name of the resource as it was embedded in the given assembly.</param>
        /// <param name="aAssembly">Assembly that shall be searched for the resource with given name.</param>
        /// <returns>Stream representing the given resource. It shall be disposed after its last use.</returns>
        public static Stream GetResourceStream(string aResourceName, Assembly aAssembly)
        {
            Stream resourceStream = aAssembly.GetManifestResourceStream(aResourceName);
            if (resourceStream == null)
            {
                throw new ResourceNotFoundException(aResourceName, aAssembly);
            }

            return resourceStream;
        }

        /// <summary>
        /// Finds embedded resource in a given assembly and returns its content as a string. If such resource cannot
        /// be found, exception is thrown.
        /// </summary>
        /// <param name="aResourceName">The name of the resource as it was embedded in the given assembly.</param>
        /// <param name="aAssembly">Assembly that shall be searched for the resource with given name.</param>
        /// <returns>Content of the given resource read as UTF-8 text.</returns>
        public static string LoadStringFromResource(string aResourceName, Assembly aAssembly)
        {
            // Closing the reader also closes the resource stream. A byte-order mark in the
            // resource is honored.
            StreamReader resourceStreamReader = new StreamReader(GetResourceStream(aResourceName, aAssembly), System.Text.Encoding.UTF8);
            try
            {
                return resourceStreamReader.ReadToEnd();
            }
            finally
            {
                resourceStreamReader.Close();
            }
        }

        /// <summary>
        /// Converts the given array to a string delimited by the given character.
        /// </summary>
        /// <remarks>This also removes the trailing (last) delimitter character.
        /// If the given array has only 1 or 0 items (i.e. .Length=1 or .Length=0), the string will not be delimited.</remarks>
        /// <param name="aData">The array to delimit</param>
        /// <param name="aDelimiter">The character to delimit the array with.</param>
        /// <returns>The string of array items delimited by the given delimiter.</returns>
        /// <example> This sample shows how to call the <see cref="Utils.ArrayToStringDelimited"/> method.
        /// <code>
        /// int[] data = new int[] {1, 2, 3, 4};
        /// string delimited = Utils.ArrayToStringDelimited(data, '-');
        /// </code>
        /// <p>
        /// Result: delimited = "1-2-3-4".
        /// </p>
        /// </example>
        public static string ArrayToStringDelimited(Array aData, char aDelimiter)
        {
            string result = "";
            foreach (object item in aData)
            {
                // A null element throws NullReferenceException.
                result = result + item.ToString() + aDelimiter;
            }

            // Remove last delimitter from string
            // Empty array returns empty string (i.e. "")
            if (result.Length == 0) return result;
            return result.Remove(result.Length - 1, 1);
        }

        public static string EnumArrayToStringDelimited(Array aData, char aDelimiter)
        {
            string result = "";
            // Every element must be an Enum, or the cast throws. "d" writes its numeric value,
            // e.g. 2 rather than the member name.
            foreach (Enum item in aData)
            {
                result = result + item.ToString("d") + aDelimiter;
            }

            if (result.Length == 0) return result;
            return result.Remove(result.Length - 1, 1);
        }
    }
}
