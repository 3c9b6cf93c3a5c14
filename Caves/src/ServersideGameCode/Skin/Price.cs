/*
 * Reads a price as either coins or diamonds, preferring Coins when that key is present; the other
 * field stays zero.
 */
using PlayerIOClient;

namespace ServersideGameCode.Skin
{
    public struct Price
    {
        public int Coins, Diamonds;

        public static Price GetPrice(DatabaseObject priceObj)
        {
            return priceObj.Contains("Coins") ? new Price{Coins = priceObj.GetInt("Coins")} : new Price{Diamonds = priceObj.GetInt("Diamonds")};
        }
    }
}
