/*
 * Resizes the orthographic camera every frame so its visible width stays fixed whatever the
 * screen's aspect ratio.
 */
using UnityEngine;

namespace Caves.CameraUtils
{
	public class CameraKeepWidth : MonoBehaviour
	{
		private Camera _camera;
		private float _initialOrthographicSize;

		private void Start()
		{
			_camera = GetComponent<Camera>();
			_initialOrthographicSize = _camera.orthographicSize;				
		}
		
		private void Update()
		{
			float virtualOrthographicSize = _initialOrthographicSize/180f*340f;
			// For example, a start size of 90 becomes 170, and on a 1080x1920 screen 170*1920/1080
			// gives about 302.
			_camera.orthographicSize = virtualOrthographicSize/(Screen.width)*Screen.height;
		}
		
		public int RealGameHeight
		{
			get
			{
				return (int) (340f*Screen.height/ Screen.width);
			}
		}
	}
}
