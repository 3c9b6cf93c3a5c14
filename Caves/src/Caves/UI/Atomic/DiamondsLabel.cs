/*
 * Keeps a UILabel showing User.I.diamonds. OnEnable writes the current count at once and
 * subscribes to OnDiamondsChanged; OnDisable unsubscribes, so a hidden label gets no updates.
 */
using UnityEngine;

namespace Caves.UI.Atomic
{
    public class DiamondsLabel : MonoBehaviour 
    {
        private UILabel _label;

        void Awake()
        {
            _label = GetComponent<UILabel>();
        }

        void OnEnable()
        {
            UpdateLabel();
            User.I.OnDiamondsChanged += UpdateLabel;
        }

        void OnDisable()
        {
            User.I.OnDiamondsChanged -= UpdateLabel;
        }

        private void UpdateLabel()
        {
            _label.text = User.I.diamonds.ToString();
        }
    }
}
