/*
 * Each frame sets this object's x to the followed transform's whole-number x, rounded toward zero
 * to a multiple of _step.
 */
using UnityEngine;

namespace Caves.CameraUtils
{
	public class AlignWithXOnStep : MonoBehaviour
	{
		[SerializeField] private Transform _keepTo;
		[SerializeField] private int _step;
		
		public void Update()
		{
			var x = (int)_keepTo.position.x;
			var xs = x/_step*_step;
			transform.position = new Vector3(xs, transform.position.y, transform.position.z);
		}
	}
}
