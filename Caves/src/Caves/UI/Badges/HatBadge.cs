/*
 * Shows the badge while Skin.I.CanBeBoughtSomething() is true, rechecked on every currency change.
 */
namespace Caves.UI.Badges
{
    public class HatBadge : BaseMoneyBadge
    {
        public override bool BadgeVisible
        {
            get { return Skin.I.CanBeBoughtSomething(); }
        }
    }
}
