/*
 * Every frame, reads the player's current and total health from the shared registry and shows them
 * as a slider fraction and a "current/total" label.
 */
using Caves.src;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class HealthBar : MonoBehaviour
    {
        [SerializeField]
        private UISlider _slider;
        [SerializeField]
        private UILabel _label;

        private void Update()
        {
            float currentHealth = Registry.I.player.CurrentHealth;
            float totalHealth = Registry.I.player.TotalHealth;
            _slider.value = currentHealth / totalHealth;
            // Both numbers are truncated to whole values, and current health is floored at 0, so
            // 37.8 of 100 reads "37/100" and negative health reads "0/100".
            _label.text = Mathf.Max(0, (int)currentHealth) + "/" + ((int)totalHealth);
        }
    }
}
