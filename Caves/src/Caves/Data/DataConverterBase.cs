/*
 * Base class for converters from PlayerIO DatabaseObject arrays. Convert drops null entries and
 * maps the rest through the subclass's ConvertOneObject, so the result can be shorter than the
 * input.
 */
using System;
using PlayerIOClient;
using System.Linq;
using Caves.Data;
using Caves.ApplicationManager;

namespace Caves.Data
{
    public abstract class DataConverterBase<T> : IDataConverter<T>
    {
        public T[] Convert(DatabaseObject[] objects)
        {
            return objects
                .Where(dobject => dobject != null) // Skip null values
                .Select(dobject => ConvertOneObject(dobject))
                .ToArray();
        }
        public abstract T ConvertOneObject(DatabaseObject dobject);
    }
}
