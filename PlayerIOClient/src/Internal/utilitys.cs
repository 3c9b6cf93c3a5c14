using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    #region utilitys

    /// <summary>
    /// Will convert data to network endian byte arrays and back.
    /// </summary>
    internal static class EndianBitConverter
    {
        // Convert to Bytes

        public static byte[] GetBytes(int value)
        {
            // BitConverter yields host byte order and swap always reverses, so the result is
            // big-endian only on a little-endian host. For example, 1 becomes 00 00 00 01.
            return swap(BitConverter.GetBytes(value), 4, 0);
        }

        public static byte[] GetBytes(uint value)
        {
            return swap(BitConverter.GetBytes(value), 4, 0);
        }

        public static byte[] GetBytes(long value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }

        public static byte[] GetBytes(ulong value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }

        public static byte[] GetBytes(float value)
        {
            return swap(BitConverter.GetBytes(value), 4, 0);
        }

        public static byte[] GetBytes(double value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }

        /// <summary>
        /// Converts from bytes, swapping the value starting at startIndex.
        /// </summary>
        
        public static int ToInt32(byte[] value, int startIndex, int length)
        {
            // Reverses the caller's array in place, so a second call on the same bytes reads them
            // back in the original order. length is the span reversed and should equal the type's
            // size.
            return BitConverter.ToInt32(swap(value, length, startIndex), startIndex);
        }
        
        public static uint ToUInt32(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToUInt32(swap(value, length, startIndex), startIndex);
        }

        public static long ToInt64(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToInt64(swap(value, length, startIndex), startIndex);
        }

        public static ulong ToUInt64(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToUInt64(swap(value, length, startIndex), startIndex);
        }

        public static float ToSingle(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToSingle(swap(value, length, startIndex), startIndex);
        }

        public static double ToDouble(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToDouble(swap(value, length, startIndex), startIndex);
        }

        // Reverse the length bytes in the specified input, starting at startIndex

        private static byte[] swap(byte[] input, int length, int startIndex)
        {
            // Throws ArgumentException when startIndex + length runs past the end of input.
            Array.Reverse(input, startIndex, length);
            return input;
        }
    }

    #endregion

    #region [DeSerialize]

    internal static class DeSerialize
    {
        const string MarkerStringDictionary = "A";
        const string MarkerStringArray = "B";

        #region [StringDictionary]
        /// <summary>
        /// Deserializes a string into a dictionary, use only when you know it's serialized from a dictionary.
        /// </summary>
        /// <param name="input">The serialized dictionary in string format</param>
        /// <returns>Deserialized dictionary</returns>
        public static Dictionary<string, string> DecodeStringDictionary(string input)
        {
            try
            {
                //loop from after the delimiter to the end
                Dictionary<string, string> ret = new Dictionary<string, string>();
                string lastKey = null; //if this is not null, we should fill it with the next value

                // Skips the first two characters, then reads "len:text" entries. Each entry is
                // followed by one separator character, which the i++ skips. Entries alternate key,
                // then value. For example, "xx3:abc,2:de" gives {"abc":"de"}.
                for (int i = 2; i < input.Length; i++)
                {
                    //it's a metadataset, lets read it
                    int delimPos = input.IndexOf(":", i);
                    int length = int.Parse(input.Substring(i, delimPos - i));
                    string value = input.Substring(delimPos + 1, length);
                    // Points i at the separator after the value; the loop increment steps past it.
                    i = delimPos + 1 + length; //set new i, when loops then will go to new startplace

                    // A key with no value after it is dropped. A repeated key keeps its last
                    // value.
                    if (lastKey == null)
                    {
                        //no last key, current value is key value
                        lastKey = value;
                    }
                    else
                    {
                        //last key, so it's a filler
                        ret[lastKey] = value;
                        lastKey = null;
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Any failure, including null input or a bad length, returns a single "error"
                // entry holding the exception text instead of throwing. Callers cannot tell it
                // from a real key named "error".
                Dictionary<string, string> ret = new Dictionary<string, string>();
                ret.Add("error", ex.ToString());
                return ret;
            }
        }
        #endregion //[StringDictionary]
    }
    #endregion//[DeSerialize]
}
