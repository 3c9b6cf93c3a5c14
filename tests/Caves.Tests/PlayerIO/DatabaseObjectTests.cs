/*
 * Builds BigDB objects as protocol-buffer wire messages, round-trips them through the serializer
 * and converts them with BigDBImpl.ToDatabaseObject, then checks the getters of the resulting
 * DatabaseObject. Prop, Obj, Str and Int assemble wire values. FromWire wraps the properties in a
 * LoadObjectsOutput holding one object, serializes it and reads it back, so only what survives the
 * bytes reaches the conversion. The tests cover dotted property paths, numeric coercion, date
 * conversion, array ordering, and defaults or exceptions for missing or mismatched values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;
using Wire = PlayerIOClient.Internal.ServiceChannel;

namespace Caves.Tests.Library
{
    // A BigDB object as the service sends it (protocol buffer bytes), read back as the game reads it.
    public class DatabaseObjectTests
    {
        private static Wire.ObjectProperty Prop(string name, Wire.Value value)
        {
            return new Wire.ObjectProperty { Name = name, Value = value };
        }

        private static Wire.Value Obj(params Wire.ObjectProperty[] properties)
        {
            return new Wire.Value { ValueType = Wire.ValueKind.Obj, ObjectProperties = properties.ToList() };
        }

        private static Wire.Value Str(string s) { return new Wire.Value { ValueType = Wire.ValueKind.String, StringValue = s }; }

        private static Wire.Value Int(int i) { return new Wire.Value { ValueType = Wire.ValueKind.Int, IntValue = i }; }

        // Through the service's bytes and back, as LoadObjects delivers it.
        private static DatabaseObject FromWire(params Wire.ObjectProperty[] properties)
        {
            // Key and version are fixed; only the properties vary between tests.
            var wire = new Wire.LoadObjectsOutput { Objects = new List<Wire.DatabaseObject> {
                new Wire.DatabaseObject { Key = "k1", Version = "v1", Properties = properties.ToList() } } };
            // Serializing and reading back drops whatever the wire format does not carry, as a
            // reply from the service would.
            var read = MessageSerializer.Deserialize<Wire.LoadObjectsOutput>(new MemoryStream(MessageSerializer.Serialize(wire)));
            return BigDBImpl.ToDatabaseObject(null, "Table", read.Objects[0]);
        }

        [Fact]
        public void GettersWalkPathsCoerceNumbersAndKeepArrayOrder()
        {
            var when = new DateTime(2020, 5, 17, 10, 30, 0, DateTimeKind.Utc);
            // The DateTime travels as milliseconds since the Unix epoch in UTC. The array entries
            // are sent out of order (indexes 2, 0, 1), and index 2 holds an object so that paths
            // can step through it.
            var o = FromWire(
                Prop("Neg", Int(-5)),
                Prop("Zero", Int(0)),
                Prop("D", new Wire.Value { ValueType = Wire.ValueKind.Double, DoubleValue = 2.25 }),
                Prop("When", new Wire.Value { ValueType = Wire.ValueKind.DateTime, DateTimeValue = (long)(when - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds }),
                Prop("Inner", Obj(Prop("Deeper", Obj(Prop("X", Str("x")))))),
                Prop("List", new Wire.Value { ValueType = Wire.ValueKind.Array, ArrayProperties = new List<Wire.ArrayProperty> {
                    new Wire.ArrayProperty { Index = 2, Value = Obj(Prop("Weight", Int(7))) },
                    new Wire.ArrayProperty { Index = 0, Value = Str("a") },
                    new Wire.ArrayProperty { Index = 1, Value = Str("") } } }));

            Assert.Equal(0, o.GetInt("Zero"));              // zeros are not sent, yet keep their kind
            Assert.Equal(2.25f, o.GetFloat("D"));             // a stored double or int reads as float
            Assert.Equal(-5f, o.GetFloat("Neg"));
            Assert.Equal(when, o.GetDateTime("When"));
            Assert.Equal("x", o.GetString("Inner.Deeper.X"));  // a property expression walks nested levels
            // A numeric path segment indexes into the array: List.2 is the object that holds
            // Weight.
            Assert.Equal(7, o.GetInt("List.2.Weight"));

            var list = o.GetArray("List");
            Assert.Equal(new object[] { "a", "" }, list.Take(2));  // enumerates in index order
            Assert.IsType<DatabaseObject>(list.Last());

            // GameSettings reads an object's values boxed as int.
            var ints = FromWire(Prop("A", Int(1)), Prop("B", Int(0))).ToDictionary(kv => kv.Key, kv => (int)kv.Value);
            Assert.Equal(new Dictionary<string, int> { { "A", 1 }, { "B", 0 } }, ints);
        }

        [Fact]
        public void MissingPropertiesGiveDefaultsOrThrow()
        {
            var o = FromWire(Prop("Name", Str("n")), Prop("Inner", Obj(Prop("A", Int(1)))));

            // Getters given a default return it when the path is absent; GetObject, GetArray and
            // GetBytes return null instead.
            Assert.Equal("fallback", o.GetString("Nope", "fallback"));
            Assert.Equal("n", o.GetString("Name", "fallback"));
            Assert.True(o.GetBool("Nope", true));
            Assert.Equal(9, o.GetInt("Inner.Nope", 9));
            Assert.Null(o.GetObject("Nope"));
            Assert.Null(o.GetArray("Nope"));
            Assert.Null(o.GetBytes("Nope"));
            Assert.True(o.Contains("Inner.A"));
            // Contains is false when a path steps into a string value.
            Assert.False(o.Contains("Name.A"));
            Assert.ThrowsAny<Exception>(() => o.GetString("Nope"));
            Assert.ThrowsAny<Exception>(() => o.GetInt("Name"));   // a string is not an int
        }
    }
}
