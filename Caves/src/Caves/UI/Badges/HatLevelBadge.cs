/*
 * Level badge shown when Skin.I.AnyNewProduct reports something new since the last recorded level,
 * stored under "HatLevelBadge".
 */
using UnityEngine;

namespace Caves.UI.Badges
{
    public class HatLevelBadge : BaseLevelBadge
    {
        public override bool BadgeVisible
        {
            get { return Skin.I.AnyNewProduct(LastLevelEnter); }
        }

        protected override string PrefsKey { get { return "HatLevelBadge"; } }
    }
}
