using UnityEngine;

namespace Caves.CameraUtils
{
    /// <summary>
    /// Scales the height of the camera according to device screen size constraints in inches.
    /// The NGUI coordinate system is used.
    /// </summary>
    public class NGUICameraHeightChanger : MonoBehaviour
    {
        /// <summary>
        /// Raises the NGUI manual height on screens taller than three inches, so the interface
        /// keeps its physical size.
        /// </summary>
        private void Awake()
        {
            var dpi = Screen.dpi;

            // Screen.dpi is zero when the platform cannot report it, and dividing by it would give
            // infinity.
            if (dpi != 0)
            {
                var root = GetComponent<UIRoot>();
                var inches = Screen.height / dpi;

                const int maxHeight = 3;
                if (inches > maxHeight)
                {
                    // Example: a 6-inch screen with manualHeight 720 becomes 720 * (6 / 3) = 1440.
                    root.manualHeight = (int)(root.manualHeight * (inches / maxHeight));
                }
            }
        }
    }
}
