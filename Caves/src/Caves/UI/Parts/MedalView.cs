/*
 * Hides both medal views, then shows the one that matches the cup CupMath assigns to this
 * zero-based place. A place of -1, or any cup without a case, such as Rest, leaves both hidden.
 */
using Caves.ApplicationManager;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class MedalView : MonoBehaviour
    {
        [SerializeField]
        private GameObject _goldDoubleMedal;

        [SerializeField]
        private UISprite _singleMedal;

        public void SetView(int place, int totalPlaces)
        {
            _goldDoubleMedal.SetActive(false);
            _singleMedal.gameObject.SetActive(false);

            if (place == -1)
            {
                return;
            }

            switch (AM.I.GameSettings.CupMath.GetPlace(place, totalPlaces))
            {
                case ServersideGameCode.Cups.Cup.GoldDouble:

                    _goldDoubleMedal.SetActive(true);
                    break;

                case ServersideGameCode.Cups.Cup.Gold:

                    _singleMedal.gameObject.SetActive(true);
                    _singleMedal.spriteName = "MedalGold";
                    break;

                case ServersideGameCode.Cups.Cup.Silver:

                    _singleMedal.gameObject.SetActive(true);
                    _singleMedal.spriteName = "MedalSilver";
                    break;

                case ServersideGameCode.Cups.Cup.Bronze:

                    _singleMedal.gameObject.SetActive(true);
                    _singleMedal.spriteName = "MedalBronze";
                    break;
            }
        }
    }
}
