/*
 * Shows the badge when some powerup is affordable, but never during the tutorial.
 */
using Caves.src;

namespace Caves.UI.Badges
{
    public class UpgradesBadge : BaseMoneyBadge
    {
        public override bool BadgeVisible
        {
            get { return Powerup.I.CanBeBoughtSomething() && !Registry.I.isTutorial; }
        }
    }
}
