/*
 * Static conversions between int arrays and bytes, and between strings and Deflate-compressed
 * UTF-8 bytes; each pair of methods round-trips.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.IO.Compression;

namespace ServersideGameCode
{
    [ExcludeFromCodeCoverage]
    public class Util
    {
        /// <summary>
        /// Four bytes per int in BitConverter's machine byte order; on little-endian hardware, 1
        /// becomes 01 00 00 00.
        /// </summary>
        public static byte[] GetByteArrayFromIntArray(int[] intArray)
        {
            var byteArray = new byte[intArray.Length*4];

            for (var i = 0; i < intArray.Length; i++)
            {
                var intBytes = System.BitConverter.GetBytes(intArray[i]);
                System.Array.Copy(intBytes, 0, byteArray, i*4, 4);
            }
            return byteArray;
        }

        /// <summary>
        /// Inverse of the method above; the byte length must be a multiple of four, since a
        /// trailing partial group makes ToInt32 throw.
        /// </summary>
        public static int[] GetIntArrayFromByteArray(byte[] byteArray)
        {
            var intArray = new int[byteArray.Length/4];

            for (var i = 0; i < byteArray.Length; i += 4)
            {
                intArray[i/4] = System.BitConverter.ToInt32(byteArray, i);
            }

            return intArray;
        }

        public static string GetStringFromByteArray(byte[] bytes)
        {
            using (var inS = new MemoryStream(bytes))
            {
                using (var outS = new MemoryStream())
                {
                    using (var decompr = new DeflateStream(inS, CompressionMode.Decompress))
                    {
                        CopyTo(decompr, outS);
                    }
                    return Encoding.UTF8.GetString(outS.ToArray());
                }
            }
        }

        /// <summary>
        /// Produces raw Deflate with no zlib or gzip header, so readers must decode raw Deflate, as
        /// GetStringFromByteArray does.
        /// </summary>
        public static byte[] GetByteArrayFromString(string str)
        {
            var array = Encoding.UTF8.GetBytes(str);
            using (var inS = new MemoryStream(array))
            {
                using (var outS = new MemoryStream())
                {
                    // The compressor is disposed before ToArray so its final block is written;
                    // ToArray still works after that disposal closes the MemoryStream.
                    using (var compr = new DeflateStream(outS, CompressionMode.Compress))
                    {
                        CopyTo(inS, compr);
                    }
                    return outS.ToArray();
                }
            }
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, and leaves both streams open.
        /// </summary>
        public static void CopyTo(Stream src, Stream dest)
        {
            var bytes = new byte[4096];
            int count;
            while ((count = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, count);
            }
        }
    }
}
