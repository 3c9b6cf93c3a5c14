/*
 * Keeps this object alive across scene loads and activates each of its direct children when it
 * wakes.
 */
using UnityEngine;

namespace Caves.System
{
    public class FinalBuildSpecific: MonoBehaviour
    {
        public void Awake()
        {
            DontDestroyOnLoad(this);
            
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
        }
    }
}
