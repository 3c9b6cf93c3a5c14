/*
 * Price in coins or diamonds read from a database object.
 */
using PlayerIOClient;

namespace ServersideGameCode.Skin
{
    public struct PriceSettings
    {
        public int Coins;
        public int Diamonds;

        public static PriceSettings GetPrice(DatabaseObject priceObj)
        {
            // If "Coins" is present, only Coins is set and Diamonds stays 0; otherwise Diamonds is
            // read and Coins stays 0.
            if (priceObj.Contains("Coins"))
            {
                return new PriceSettings {Coins = priceObj.GetInt("Coins")};
            }

            return new PriceSettings {Diamonds = priceObj.GetInt("Diamonds")};
        }
    }
}
