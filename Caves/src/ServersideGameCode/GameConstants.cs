/*
 * Fixed coin and crown costs plus two small pricing helpers.
 */
namespace ServersideGameCode
{
    public class GameConstants
    {
        public const int COIN_COST_SINGLE = 1;
        public const int COIN_COST_DOUBLE = 2;
        public const int CROWN_COST_SINGLE = 10;
        public const int CROWN_COST_DOUBLE = 20;
        public const int MISSION_RESET_COST = 10;

        /// <summary>
        /// Maps a coin flag from a frame record to its cost: 1 and 2 are coins, 3 and 4 are crowns,
        /// and any other flag costs 0.
        /// </summary>
        public static int CoinFlagToCost(int flag)
        {
            int coinCost = 0;
            switch (flag)
            {
                case 1: coinCost = COIN_COST_SINGLE; break;
                case 2: coinCost = COIN_COST_DOUBLE; break;
                case 3: coinCost = CROWN_COST_SINGLE; break;
                case 4: coinCost = CROWN_COST_DOUBLE; break;
            }
            return coinCost;
        }

        public static int GetDiamondPrice(int coins, int coinsPerDiamond)
        {
            // Ceiling division: 25 coins at 10 per diamond give 2 + 1 = 3 diamonds, 20 coins give
            // exactly 2, and coinsPerDiamond must be nonzero.
            return coins / coinsPerDiamond + ((coins % coinsPerDiamond == 0) ? 0 : 1);
        }
    }
}
