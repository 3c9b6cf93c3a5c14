/*
 * Three outfit badges: a level badge for products that are new since the last recorded level, a
 * per-outfit badge for affordable abilities of Outfit, and a general badge for anything
 * affordable. The last two are rechecked on currency changes.
 */
using Caves.Outfit;

namespace Caves.UI.Badges
{
    public class OutfitLevelBadge : BaseLevelBadge
    {
        public override bool BadgeVisible
        {
            get { return Outfits.I.AnyNewProduct(LastLevelEnter); }
        }

        protected override string PrefsKey { get { return "OutfitLevelBadge"; } }
    }

    public class OutfitUpgradeBadge : BaseMoneyBadge
    {
        public int Outfit
        {
            get; set;
        }

        public override bool BadgeVisible
        {
            get { return Outfits.I.CanBeBoughtAnyAbility(Outfit); }
        }
    }

    public class OutfitsBadge : BaseMoneyBadge
    {
        public override bool BadgeVisible
        {
            get { return Outfits.I.CanBeBoughtSomething(); }
        }
    }
}
