/*
 * Client-side model of the player's outfits, held as two parallel arrays: mutable per-outfit State
 * and static Definition, indexed by outfit number and then by one of four ability slots. Query
 * methods combine these with the current user's level, coins and diamonds. They decide whether
 * anything is affordable or newly available, and they read ability values for the worn outfit:
 * slot 0 gives start health, slot 1 gives regeneration, and slots 2 and 3 are searched by ability
 * type. The three Response handlers apply a server-confirmed purchase locally by deducting the
 * price, updating state, playing feedback and recording analytics. State and Definition are null
 * until assigned, so they must be set before any member is used.
 */
using ServersideGameCode.Outfits;
using PlayerIOClient;
using Caves.src;
using Caves.System;

namespace Caves.Outfit
{
    public class Outfits
    {
        private static Outfits _instance;

        /// <summary>
        /// Created lazily on the first read; the setter lets another instance replace it.
        /// </summary>
        public static Outfits I
        {
            get { return _instance ?? (_instance = new Outfits()); }
            set { _instance = value; }
        }

        /// <summary>
        /// Parallel to Definition: index i in both arrays is the same outfit, and each outfit's
        /// Abilities array is read at slots 0 to 3.
        /// </summary>
        public OutfitState[] State;
        public OutfitDefinition[] Definition;

        public AbilityState GetAbilityState(int outfit, int ability)
        {
            return State[outfit].Abilities[ability];
        }

        public OutfitAbilityDefinition GetAbilityDefinition(int outfit, int ability)
        {
            return Definition[outfit].Abilities[ability];
        }

        /// <summary>
        /// Returns true at the first outfit the player's level allows that offers a purchase:
        /// either a locked outfit whose diamond unlock price is affordable, or an unlocked outfit
        /// with any affordable ability. Outfits above the player's level are skipped entirely. The
        /// loop bound comes from State, so Definition must be at least as long.
        /// </summary>
        public bool CanBeBoughtSomething()
        {
            for (int i = 0; i < State.Length; i++)
            {
                if (User.I.Level < Definition[i].RequiredLevel) continue;
                if (!State[i].Unlocked)
                {
                    if (User.I.diamonds >= Definition[i].UnlockPrice) return true;
                }
                else if (CanBeBoughtAnyAbility(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks all four ability slots: a locked ability needs its unlock price in diamonds, and
        /// an unlocked one needs the coin price of its next level.
        /// </summary>
        public bool CanBeBoughtAnyAbility(int outfit)
        {
            for (int j = 0; j < 4; j++)
            {
                AbilityState abilityState = State[outfit].Abilities[j];
                // Level 15 is treated as the cap here, so no upgrade beyond it is offered.
                if (abilityState.Level == 15) continue;
                OutfitAbilityDefinition abilityDefinition = Definition[outfit].Abilities[j];
                if (!abilityState.Unlocked)
                {
                    if (User.I.diamonds >= abilityDefinition.UnlockPrice) return true;
                }
                else
                {
                    // PriceValues is indexed by level, so upgrading from level 3 costs
                    // PriceValues[4].Price.
                    int upgradePrice = abilityDefinition.PriceValues[abilityState.Level + 1].Price;
                    if (User.I.coins >= upgradePrice) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether a still-locked outfit became reachable since lastLevel: its
        /// RequiredLevel must be above lastLevel but no higher than the current level. With
        /// lastLevel 4 and level 6, an outfit requiring 5 counts, while one requiring 4 or 7 does
        /// not.
        /// </summary>
        public bool AnyNewProduct(int lastLevel)
        {
            for (int i = 0; i < State.Length; i++)
            {
                if (State[i].Unlocked) continue;
                if (User.I.Level < Definition[i].RequiredLevel) continue;
                if (Definition[i].RequiredLevel <= lastLevel) continue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Searches only slots 2 and 3 of the worn outfit for an unlocked ability of the requested
        /// type and returns its value at the current level; if none matches, it returns 0.
        /// </summary>
        public int GetAbilityValue(OutfitAbility ability)
        {
            for (int capeAbility = 2; capeAbility < 4; capeAbility++)
            {
                OutfitAbilityDefinition definition = GetAbilityDefinition(User.I.Outfit, capeAbility);
                AbilityState state = GetAbilityState(User.I.Outfit, capeAbility);
                if (definition.OutfitAbility == ability && state.Unlocked) return definition.PriceValues[state.Level].Value;
            }
            return 0;
        }

        public bool IsDoubleJumpPossible
        {
            get
            {
                // With no unlocked double jump the limit is 0, so this is false; with a value of
                // 2, jumps are allowed while the counter is 0 or 1.
                return Registry.I.counterDoubleJump < GetAbilityValue(OutfitAbility.DoubleJump);
            }
        }

        public int StartHealth
        {
            get
            {
                int outfit = User.I.Outfit;
                // Slot 0 is read at its current level without checking its Unlocked flag.
                byte level = GetAbilityState(outfit, 0).Level;
                return GetAbilityDefinition(outfit, 0).PriceValues[level].Value;
            }
        }

        public int RegenerationPerSec
        {
            get
            {
                int outfit = User.I.Outfit;
                // Slot 1 is read the same way, ignoring Unlocked.
                byte level = GetAbilityState(outfit, 1).Level;
                return GetAbilityDefinition(outfit, 1).PriceValues[level].Value;
            }
        }

        public string GetValue(int value, OutfitAbility ability)
        {
            // GoldenHealth values are held in hundredths, so 150 displays as 1.5; every other
            // ability prints the plain integer.
            if (ability == OutfitAbility.GoldenHealth) return (value / 100f).ToString();
            return value.ToString();
        }


        // PlayerIO responses
        public void ResponseOutfitBuySuccess(Message m)
        {
            // Applies a server-confirmed outfit purchase, where message field 0 is the outfit
            // index. The diamond price comes from the local definition and is deducted and shown
            // as a floating label. The outfit is then marked unlocked and worn before analytics
            // run.
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnOutfitBuySuccess");
            int outfit = m.GetInt(0);
            Sounds.I.play(Sounds.I.SndSuccess);
            AnimationUtils.I.hideProcessing();
            int unlockPrice = Definition[outfit].UnlockPrice;
            User.I.spendDiamonds(unlockPrice, GemsSpend.UnlockOutfit);
            AnimationUtils.I.showText("-" + unlockPrice, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xEEEEEE, 1);
            State[outfit].Unlocked = true;
            User.I.changeOutfit(outfit);
            Analitika.checkMotivator(Definition[outfit].Key, unlockPrice);
            Analitika.track2("Outfit " + Definition[outfit].Key, "Bought outfit", User.I.Level.ToString(), -unlockPrice);
        }

        /// <summary>
        /// Server-confirmed ability unlock, where fields 0 and 1 are the outfit and the ability
        /// slot. The ability's diamond unlock price is deducted locally and the slot is marked
        /// unlocked; its level is left unchanged.
        /// </summary>
        public void ResponseOutfitAbilityUnlockSuccess(Message m)
        {
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnOutfitAbilityUnlocked");
            int outfit = m.GetInt(0);
            int ability = m.GetInt(1);
            Sounds.I.play(Sounds.I.SndSuccess);
            AnimationUtils.I.hideProcessing();
            OutfitAbilityDefinition abilityDefinition = GetAbilityDefinition(outfit, ability);
            int unlockPrice = abilityDefinition.UnlockPrice;
            User.I.spendDiamonds(unlockPrice, GemsSpend.UnlockOutfitAbility);
            AnimationUtils.I.showText("-" + unlockPrice, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xEEEEEE, 1);
            GetAbilityState(outfit, ability).Unlocked = true;
            Analitika.checkMotivator(Definition[outfit].Key + "_" + abilityDefinition.OutfitAbility, unlockPrice);
            Analitika.track2("Outfit " + Definition[outfit].Key, "Unlock " + abilityDefinition.OutfitAbility, "0", -unlockPrice);
        }

        /// <summary>
        /// Server-confirmed ability upgrade: the fields are the outfit, the ability slot, and two
        /// values that are passed through to spendCoinsAndDiamonds along with the cost.
        /// </summary>
        public void ResponseOutfitAbilityUpgradeSuccess(Message m)
        {
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnOutfitAbilityUpgraded");
            int outfit = m.GetInt(0);
            int ability = m.GetInt(1);
            int coins = m.GetInt(2);
            int diamonds = m.GetInt(3);
            Sounds.I.play(Sounds.I.SndSuccess);
            AnimationUtils.I.hideProcessing();
            AbilityState abilityState = GetAbilityState(outfit, ability);
            OutfitAbilityDefinition abilityDefinition = GetAbilityDefinition(outfit, ability);
            // The cost is read before the increment below; reading it afterwards would charge the
            // price of the level after the new one. From level 3 this charges PriceValues[4].Price
            // and leaves the level at 4.
            int cost = abilityDefinition.PriceValues[abilityState.Level + 1].Price;
            AnimationUtils.I.showText("-" + cost, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xF7F0A2, 1);
            abilityState.Level++;
            User.I.spendCoinsAndDiamonds(cost, coins, diamonds, CoinsSpend.UpgradeOutfit);
            Analitika.track2("Outfit " + Definition[outfit].Key, "Upgrade " + abilityDefinition.OutfitAbility, abilityState.Level.ToString(), -cost);
        }
    }
}
