/*
 * While alpha is above zero, draws a full-screen overlay tinted by color, with its opacity scaled
 * by alpha.
 */
using UnityEngine;

namespace Caves.CameraUtils
{
	public class CameraFade : MonoBehaviour
	{
		Texture2D fadeOutTexture;
		public double alpha = 1;
		public Color color = Color.white;


		/// <summary>
		/// Lower GUI.depth draws on top, so this overlay covers other OnGUI content.
		/// </summary>
		int drawDepth = -1000;


		public void OnGUI() {
			if (alpha > 0) {
				GUI.color = color;
				Color tempColor = GUI.color;
				tempColor.a *= (float)alpha;
				GUI.color = tempColor;
				GUI.depth = drawDepth;
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fadeOutTexture);
			}
		}
		
		public void Awake() {
			// One white pixel, stretched over the screen, takes any tint from GUI.color.
			fadeOutTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			fadeOutTexture.SetPixel(0, 0, Color.white);
			fadeOutTexture.Apply();
		}
	}
}
