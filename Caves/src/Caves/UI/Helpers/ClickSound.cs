/*
 * Plays the shared button click sound on every OnClick.
 */
using UnityEngine;

namespace Caves.UI.Helpers
{
    public class ClickSound : MonoBehaviour
    {
        public void OnClick()
        {
            ApplicationManager.AM.I.SoundManager.PlayButtonClick();
        }
    }
}
