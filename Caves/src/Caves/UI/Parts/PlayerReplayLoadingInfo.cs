using Caves.Data;
using UnityEngine;

namespace Caves.UI.Parts
{
    /// <summary>
    /// Shows a leaderboard entry's hat for its skin and its name, and tints the name yellow when
    /// isPlayer is true.
    /// </summary>
    public class PlayerReplayLoadingInfo : MonoBehaviour
    {
        [SerializeField]
        private UI2DSprite _hat;

        [SerializeField]
        private UILabel _name;

        public void Set(PlayerLeaderboardData player, bool isPlayer)
        {
            _hat.sprite2D = Skin.I.info[player.skin].imgHat.Default;
            _name.text = player.name;

            if (isPlayer)
            {
                _name.color = Color.yellow;
            }
        }
    }
}
