/*
 * Each time it is shown, picks one of the tips INFO_TIP1 to INFO_TIP18. The integer Random.Range
 * excludes its upper bound of 19, and Awake must run first to cache the label.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class RandomTip : MonoBehaviour, IOnShowListener
    {
        private UILabel _label;

        public void Awake()
        {
            _label = GetComponent<UILabel>();
        }

        public void OnShow()
        {
            _label.text = Localization.Get("INFO_TIP" + Random.Range(1, 19));
        }
    }
}
