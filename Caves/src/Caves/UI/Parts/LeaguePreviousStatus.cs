/*
 * When shown, reports the outcome of the last period: top league, promoted, or not promoted.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LeaguePreviousStatus : MonoBehaviour, IOnShowListener
    {
        [SerializeField]
        private UILabel _text;

        public void OnShow()
        {
            // The max-league check comes first, so a player now in the top league always sees the
            // highest-league text, even right after being promoted.
            if (User.I.caveCurrent == ServersideGameCode.Cups.CupMath.I.MaxLeague)
            {
                _text.text = Localization.Get("LEAGUE_STATUS_HIGHEST");
            }
            else if (User.I.caveCurrent != User.I.cavePrevious)
            {
                _text.text = Localization.Get("LEAGUE_STATUS_WASPROMOTED");
            }
            else
            {
                _text.text = Localization.Get("LEAGUE_STATUS_WASNOTPROMOTED");
            }
        }
    }
}
