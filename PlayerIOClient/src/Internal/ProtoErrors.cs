using System;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Exceptions thrown while reading protocol buffer messages.
    /// </summary>
    internal static class ProtoErrors
    {
        /// <summary>
        /// A known field arrived with a wire type other than the one its type is written with.
        /// </summary>
        public class WireTypeMismatchException : Exception
        {
            public WireTypeMismatchException(int tag, string field)
                : base("Wire type mismatch for field " + field + " (tag " + tag + ")")
            {
            }
        }

        /// <summary>
        /// The data ended inside a field, or a length or varint is out of range.
        /// </summary>
        public class MalformedMessageException : Exception
        {
            public MalformedMessageException(string message)
                : base(message)
            {
            }
        }
    }
}
