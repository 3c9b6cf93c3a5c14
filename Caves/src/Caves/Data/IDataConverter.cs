using PlayerIOClient;

namespace Caves.Data
{
    /// <summary>
    /// Turns loaded BigDB objects into the game's data entries.
    /// </summary>
    public interface IDataConverter<T>
    {
        T[] Convert(DatabaseObject[] objects);
    }
}
