/*
 * Decides whether the player can afford a purchase and reports the outcome to NodeCanvas graphs as
 * global events rather than returning a value. Each public check looks up a price in a definition
 * table and passes it to CheckCoins or CheckDiamonds, which compare it with the balances on
 * User.I. An affordable price raises OnBuyingContinue; a shortfall raises OnNeedCoins or
 * OnNeedDiamonds carrying the missing amount.
 */
using ServersideGameCode;
using UnityEngine;

namespace Caves.Logic {
    public class BuyManager {
        private static void CheckDiamonds(int priceDiamonds) {
            // A price of zero or less raises no event. Example: 7 diamonds against a price of 10
            // raises OnNeedDiamonds with 3.
            if (priceDiamonds > 0)
                if (User.I.diamonds >= priceDiamonds) {
                    NodeCanvas.Framework.Graph.SendGlobalEvent("OnBuyingContinue", false);
                } else {
                    NodeCanvas.Framework.Graph.SendGlobalEvent("OnNeedDiamonds", priceDiamonds - User.I.diamonds);
                }
        }

        private static void CheckCoins(int priceCoins) {
            if (priceCoins > 0)
                if (User.I.coins >= priceCoins) {
                    NodeCanvas.Framework.Graph.SendGlobalEvent("OnBuyingContinue", false);
                } else {
                    NodeCanvas.Framework.Graph.SendGlobalEvent("OnNeedCoins", priceCoins - User.I.coins);
                }
        }

        public static void SkinCheck(int skin) {
            // Coins and diamonds are checked independently, so a skin priced in both currencies
            // can raise one event for each.
            var p = Skin.I.Definition[skin].Price;
            CheckCoins(p.Coins);
            CheckDiamonds(p.Diamonds);
        }

        public static void OutfitCheck(int outfit) {
            CheckDiamonds(Caves.Outfit.Outfits.I.Definition[outfit].UnlockPrice);
        }

        public static void OutfitAbilityUnlockCheck(int outfit, int ability) {
            CheckDiamonds(Caves.Outfit.Outfits.I.GetAbilityDefinition(outfit, ability).UnlockPrice);
        }

        public static void OutfitAbilityUpgradeCheck(int outfit, int ability) {
            var state = Caves.Outfit.Outfits.I.GetAbilityState(outfit, ability);
            var definition = Caves.Outfit.Outfits.I.GetAbilityDefinition(outfit, ability);

            // Charges the price of the next level, one past the ability's current level.
            CheckCoins(definition.PriceValues[state.Level + 1].Price);
        }

        public static void PowerupCheck(int powerup) {
            CheckCoins(Powerup.I.info[powerup].price[Powerup.I.state[powerup] + 1]);
        }

        public static void ReviveCheck() {
            CheckDiamonds(ReviveCost());
        }

        public static int ReviveCost()
        {
            var revives = PlayState.Instance.GameRevives;
            // The revive count indexes the cost table and is clamped to its last entry. Example:
            // with three costs and five revives, index 2 is used.
            return Caves.src.Registry.I.reviveCosts[Mathf.Min(revives, Caves.src.Registry.I.reviveCosts.Length - 1)];
        }

        public static void MissionResetCheck() {
            CheckDiamonds(10);
        }

        public static void BoostCheck(int boost) {
            int definitionCost = Caves.Boost.Boosts.I.Definition[boost].Price;
            CheckDiamonds(definitionCost);
        }
    }
}
