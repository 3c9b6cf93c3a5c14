/*
 * Every LateUpdate widens the BoxCollider to 5000 units along x and keeps y and z. Width changes
 * made during Update are therefore overridden each frame.
 */
using UnityEngine;

namespace Caves.UI
{
    public class ColliderHack : MonoBehaviour
    {
        private const int _hackWidth = 5000;
        private BoxCollider _boxCollider;

        public void Awake()
        {
            _boxCollider = GetComponent<BoxCollider>();
        }

        public void LateUpdate()
        {
            if (_boxCollider.size.x != _hackWidth)
            {
                _boxCollider.size = new Vector3(_hackWidth, _boxCollider.size.y, _boxCollider.size.z);
            }
        }
    }
}
