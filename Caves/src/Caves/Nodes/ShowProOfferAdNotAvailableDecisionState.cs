/*
 * Counts ad-unavailable occurrences in save data and chooses between two state-machine events:
 * once the count reaches the configured threshold it sends the show event and resets the counter.
 */
using ParadoxNotion.Design;
using NodeCanvas.StateMachines;

namespace Caves.Nodes
{
    [Category("Caves State")]
    public class ShowProOfferAdNotAvailableDecisionState : FSMState
    {
        protected override void OnEnter()
        {
            int adNotAvailableCount = Caves.ApplicationManager.AM.I.SaveManager.AdNotAvailableCount;
            adNotAvailableCount += 1;

            // With a threshold of 3 and a saved count of 2, the incremented 3 sends the show event
            // and 0 is saved; a saved 0 becomes 1 and the other event is sent.
            if (adNotAvailableCount >= Caves.ApplicationManager.AM.I.GameSettings.FeatureSettings.ProOfferAdNotAvailableCount)
            {
                adNotAvailableCount = 0;
                FSM.SendEvent("ShowProOfferAdNotAvailable");
            }
            else
            {
                FSM.SendEvent("DontShowProOfferAdNotAvailable");
            }

            Caves.ApplicationManager.AM.I.SaveManager.AdNotAvailableCount = adNotAvailableCount;
        }
    }
}
