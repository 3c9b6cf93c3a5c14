/*
 * Deactivates its object on Awake unless the inspector-set Platform mask includes the Android
 * flag.
 */
using UnityEngine;

namespace Caves.System
{
    public class PlatformSpecific : MonoBehaviour
    {
        [SerializeField]
        private Platform _platform;

        public void Awake()
        {
            if ((_platform & Platform.Android) == default(Platform))
            {
                gameObject.SetActive(false);
            }
        }
    }
}
