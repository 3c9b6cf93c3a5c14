/*
 * Holds four integer feature settings read once from a database object; their setters are private,
 * so they stay fixed afterwards.
 */
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class FeatureSettings
    {
        public FeatureSettings(DatabaseObject obj)
        {
            BoostsLevel = obj.GetInt("BoostsLevel");
            ProButtonLevel = obj.GetInt("ProButtonLevel");
            ReviveLevel = obj.GetInt("ReviveLevel");
            // Database keys match the property names, and each value is read without a default.
            ProOfferAdNotAvailableCount = obj.GetInt("ProOfferAdNotAvailableCount");
        }

        public int BoostsLevel { get; private set; }

        public int ProButtonLevel { get; private set; }

        public int ReviveLevel { get; private set; }

        public int ProOfferAdNotAvailableCount { get; private set; }
    }
}
