/*
 * Shows the current league's name and cup sprite, both looked up by league number, and refreshes
 * the remaining time every frame.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LeagueInfoCurrent : MonoBehaviour
    {
        [SerializeField]
        private UILabel _timeLeftText;

        [SerializeField]
        private UILabel _leagueName;

        [SerializeField]
        private UISprite _leagueCup;

        public void Start()
        {
            // League number 3, for example, gives the localization key LEAGUE3 and the sprite
            // League3.
            _leagueName.text = Localization.Get("LEAGUE"+User.I.caveCurrent);
            _leagueCup.spriteName = "League"+User.I.caveCurrent;
        }
    
        public void Update()
        {
            // Runs each frame so the countdown follows ServerTime's remaining seconds.
            _timeLeftText.text = FlxU.formatHour(Caves.System.Time.ServerTime.I.SecondsLeft);
        }
    }
}
