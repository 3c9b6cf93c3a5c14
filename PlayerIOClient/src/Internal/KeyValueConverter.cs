using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Turns the dictionaries of the public API into the repeated key/value entries of the
    /// service messages.
    /// </summary>
    internal static class KeyValueConverter
    {
        /// <summary>
        /// A null dictionary gives an empty list, which is sent the same as no entries.
        /// </summary>
        public static List<ServiceChannel.KeyValueEntry> Convert(Dictionary<string, string> dictionary)
        {
            var entries = new List<ServiceChannel.KeyValueEntry>();
            if (dictionary != null)
            {
                foreach (var kv in dictionary)
                    entries.Add(new ServiceChannel.KeyValueEntry { Key = kv.Key, Value = kv.Value });
            }
            return entries;
        }
    }
}
