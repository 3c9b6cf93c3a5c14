namespace PlayerIOClient.Internal {
	internal delegate Client CreateClientDelegate(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, ServiceChannel.PlayerInsightState playerInsightState);

    /// <summary>
    /// Members take the values 0 to 10 in declaration order, so inserting one shifts every later
    /// value.
    /// </summary>
    public enum BigDBValueType : int
    {
        String,
        Int,
        UInt,
        Long,
        Bool,
        Float,
        Double,
        ByteArray,
        DateTime,
        Array,
        Obj
    }

    internal interface IBinarySerializable
    {
        void Serialize(MessageWriter writer, object sizeCacheId);

        void Deserialize(MessageReader reader);

        int CalculateSize(object cacheId);
    }

    enum PropertyOperation { Get, Set, Remove }

    /// <summary>
    /// Http is the byte 'G' (71), which keeps it clear of the small numeric values.
    /// </summary>
    internal enum WebsocketProtocol : byte
    {
        // Http request where data is in body
        Http = (byte)'G',

        // Format = || 1 Byte Uint Prefix || N message bytes ||
        Binary = 0,

        // Format = || 1 Byte Uint Prefix || 6 Byte Base64 message ||
        // There is a missmatch between prefix length and base64 message type ('A' for type 0,
        // 'B' for type 1, 'C' for type 2) but we can't change it now for backward compatibility
        WebsocketV76Base64 = 12,

        // Format = || 1 Byte FinOp || 1 Byte Mask&Len || 2 Bytes len || 4 Bytes mask || N message bytes ||
        WebsocketRfc6544Binary = 11,

        // Auto choose and negotiate protocol
        Auto = 2,
    }

    /// <summary>
    /// The names and values follow the Protocol Buffers wire types, so they must not be renumbered.
    /// </summary>
    internal enum WireType : uint
    {
        Varint = 0,
        Fixed64 = 1,
        LengthDelimited = 2,
        StartGroup = 3,
        EndGroup = 4,
        Fixed32 = 5,
    }

}
