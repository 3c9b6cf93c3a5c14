/*
 * Rewrites its UILabel every frame with the stored coin balance plus the coins collected in the
 * current run.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Caves.UI.Atomic
{
    [ExcludeFromCodeCoverage]
    public class CoinsInGameLabel : MonoBehaviour
    {
        UILabel _label;

        void Awake()
        {
            _label = GetComponent<UILabel>();
        }

        void Update()
        {
            _label.text = (User.I.coins + PlayState.Instance.GameCoins).ToString();
        }
    }
}
