/*
 * Shows the badge while Mission.I.AnyNewMission() is true, rechecking it every frame in Update.
 */
namespace Caves.UI.Badges
{
    public class MissionBadge : BaseBadge
    {
        public override bool BadgeVisible
        {
            get { return Mission.I.AnyNewMission(); }
        }

        private void Update()
        {
            UpdateBadge();
        }
    }
}
