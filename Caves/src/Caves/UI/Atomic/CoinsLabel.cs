/*
 * Shows the stored coin balance in its UILabel, refreshing on enable and on each OnCoinsChanged
 * event. The handler is removed on disable, so a hidden label gets no updates.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Caves.UI.Atomic
{
    [ExcludeFromCodeCoverage]
    public class CoinsLabel : MonoBehaviour
    {
        private UILabel _label;

        private void Awake()
        {
            _label = GetComponent<UILabel>();
        }

        private void OnEnable()
        {
            UpdateLabel();
            User.I.OnCoinsChanged += UpdateLabel;
        }

        private void OnDisable()
        {
            User.I.OnCoinsChanged -= UpdateLabel;
        }

        private void UpdateLabel()
        {
            _label.text = User.I.coins.ToString();
        }
    }
}
