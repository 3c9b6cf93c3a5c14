/*
 * When shown, writes one status line for the player's current league: the top league is reached,
 * more players are needed before promotion, or promotion is available.
 */
using Caves.src;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LeagueCurrentStatus : MonoBehaviour, IOnShowListener
    {
        [SerializeField]
        private UILabel _text;

        public void OnShow()
        {
            if (User.I.caveCurrent == ServersideGameCode.Cups.CupMath.I.MaxLeague)
            {
                _text.text = Localization.Get("LEAGUE_STATUS_HIGHEST");
            }
            else
            {
                // The needed count comes from CupMath, given the number of leaderboards in the
                // registry. A positive result replaces XXX in the text, and zero or less means
                // promotion is open.
                int players = ServersideGameCode.Cups.CupMath.I.NeedPlayersToPromote(Registry.I.allLeaderbards.Count);
                if (players > 0)
                {
                    _text.text = Localization.Get("LEAGUE_STATUS_NOTENOUGHPLAYERS").Replace("XXX", players.ToString());
                }
                else
                {
                    _text.text = Localization.Get("LEAGUE_STATUS_PROMOTIONAVAILABLE");
                }
            }
        }
    }
}
