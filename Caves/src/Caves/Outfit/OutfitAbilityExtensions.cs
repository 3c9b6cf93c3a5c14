/*
 * Maps each outfit ability to the key used to look up its localized name; an ability not listed
 * yields an empty string.
 */
using ServersideGameCode.Outfits;

namespace Caves.Outfit
{
    public static class OutfitAbilityExtensions
    {
        public static string GetLocalizationKey(this OutfitAbility ability)
        {
            switch (ability)
            {
                // Health and Regeneration use keys without the OUTFIT_ABILITY_ prefix, unlike the
                // other abilities.
                case OutfitAbility.Health:
                    return "HEALTH";
                case OutfitAbility.Regeneration:
                    return "REGENERATION";
                case OutfitAbility.Medkit:
                    return "OUTFIT_ABILITY_MEDKIT";
                case OutfitAbility.LavaRegen:
                    return "OUTFIT_ABILITY_LAVAREGEN";
                case OutfitAbility.DoubleJump:
                    return "OUTFIT_ABILITY_DOUBLEJUMP";
                case OutfitAbility.Magnet:
                    return "OUTFIT_ABILITY_MAGNET";
                // LavaRevive maps to the SAVEDHEALTH key, not a LAVAREVIVE one.
                case OutfitAbility.LavaRevive:
                    return "OUTFIT_ABILITY_SAVEDHEALTH";
                case OutfitAbility.GoldenHealth:
                    return "OUTFIT_ABILITY_GOLDENHEALTH";
            }
            return string.Empty;
        }
    }
}
