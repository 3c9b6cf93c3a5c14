/*
 * Base for badge markers: Start shows or hides the _badge object from the subclass's BadgeVisible,
 * and subclasses call UpdateBadge again when their condition may change.
 */
using UnityEngine;

namespace Caves.UI.Badges
{
    public abstract class BaseBadge : MonoBehaviour
    {
        [SerializeField]
        private GameObject _badge;

        public abstract bool BadgeVisible { get; }

        protected virtual void Start()
        {
            UpdateBadge();
        }

        protected void UpdateBadge()
        {
            NGUITools.SetActive(_badge, BadgeVisible);
        }
    }
}
