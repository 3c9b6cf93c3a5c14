/*
 * Sets the cup sprite from the previous league's number, for example League2.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LeagueInfoPrevious : MonoBehaviour
    {
        [SerializeField]
        private UISprite _leagueCup;

        public void Start()
        {
            _leagueCup.spriteName = "League"+User.I.cavePrevious;
        }
    }
}
