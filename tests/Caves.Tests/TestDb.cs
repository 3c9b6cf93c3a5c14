extern alias backend;
using PlayerIOClient;
using PlayerIOClient.Internal;

namespace Caves.Tests
{
    /// <summary>
    /// DatabaseObjects for tests, written as the back-end stand-in's JSON (numbers, text, bools,
    /// objects, arrays; {"$bytes": base64} and {"$date": ISO 8601} for the rest) and taken through
    /// the wire object as the client receives it.
    /// </summary>
    public static class TestDb
    {
        public static DatabaseObject Object(string json)
        {
            return BigDBImpl.ToDatabaseObject(null, "Test", backend::Backend.DbJson.ToWire("test", backend::Backend.DbJson.Parse(json)));
        }
    }
}
