/*
 * Looks up the value of an unlocked ability for one outfit, checking only ability slots 2 and 3.
 */
using PlayerIOClient;
using ServersideGameCode.Outfits;

namespace ServersideGameCode.Outfits
{
    public static class OutfitHelper
    {
        public static int GetAbilityValue(OutfitDefinition[] definitions, OutfitState[] states, int outfit, OutfitAbility ability)
        {
            // The outfit index selects both the definition and the state; the first matching
            // unlocked slot returns the value at its level, otherwise the result is 0.
            for(int i=2; i<4; ++i)
            {
                OutfitAbilityDefinition def = definitions[outfit].Abilities[i];
                AbilityState state = states[outfit].Abilities[i];
                if(def.OutfitAbility == ability && state.Unlocked)
                {
                    return def.PriceValues[(int)state.Level].Value;
                }
            }

            return 0;
        }
    }
}
