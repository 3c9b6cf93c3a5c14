/*
 * When shown, fills in the cup sprite and the first prize entry (diamonds and coins) of the league
 * set in the inspector.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LeaguePrizeInfo : MonoBehaviour, IOnShowListener
    {
        [SerializeField]
        private int _league;

        [SerializeField]
        private UISprite _sprite;

        [SerializeField]
        private UILabel _diamonds;

        [SerializeField]
        private UILabel _coins;

        public void OnShow()
        {
            // Sprite numbers are one above the league index passed to CupMath, so _league 0 uses
            // sprite League1.
            _sprite.spriteName = "League"+(_league+1);
            ServersideGameCode.Cups.PrizeValue info = ServersideGameCode.Cups.CupMath.I.GetLeagueInfo(_league).Prizes[0];
            _diamonds.text = info.Diamonds.ToString();
            _coins.text = info.Coins.ToString();
        }
    }
}
