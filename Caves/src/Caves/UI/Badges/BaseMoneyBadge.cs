/*
 * Recomputes the badge immediately whenever coins or diamonds change, because affordability
 * depends on both; the handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;

namespace Caves.UI.Badges
{
    public abstract class BaseMoneyBadge : BaseBadge
    {
        protected override void Start()
        {
            base.Start();

            User.I.OnCoinsChanged += UpdateBadge;
            User.I.OnDiamondsChanged += UpdateBadge;
        }

        private void OnDestroy()
        {
            User.I.OnCoinsChanged -= UpdateBadge;
            User.I.OnDiamondsChanged -= UpdateBadge;
        }
    }
}
