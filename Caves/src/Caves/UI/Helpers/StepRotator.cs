/*
 * Rotates about z in discrete steps. With the defaults, 0.6 seconds gives int(0.6/0.25)=2 steps,
 * which is -90 degrees.
 */
using UnityEngine;

namespace Caves.UI.Helpers
{
    public class StepRotator : MonoBehaviour
    {
        [SerializeField]
        private float _angle = -45;
        [SerializeField]
        private float _delay = 0.25f;

        public void Update()
        {
            transform.eulerAngles = new Vector3(0, 0, _angle * (int) (Time.timeSinceLevelLoad / _delay));
        }
    }
}
