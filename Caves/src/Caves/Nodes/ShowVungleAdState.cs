using System.Collections.Generic;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]
    public class ShowVungleAdState : FSMState
    {
        public bool Incentivized = true;

        protected override void OnEnter()
        {
            // Ad sound follows the game's own sound setting.
            Vungle.setSoundEnabled(Sounds.I.stateSound);
            // Subscribed per entry and removed in the handler or when the state is left, so an ad
            // finish reaches only the active state.
            Vungle.onAdFinishedEvent += VungleOnOnAdFinishedEvent;
            Vungle.playAdWithOptions(new Dictionary<string, object>
            {
                {"immersive", true},
                {"incentivized", Incentivized}
            });
        }

        void VungleOnOnAdFinishedEvent(AdFinishedEventArgs adFinishedEventArgs)
        {
            // Unsubscribe first so a later ad does not drive this state again.
            Vungle.onAdFinishedEvent -= VungleOnOnAdFinishedEvent;
            // Only a completed view counts as watched; skipping or closing early sends
            // "OnAdIgnored".
            FSM.SendEvent(adFinishedEventArgs.IsCompletedView ? "OnAdWatched" : "OnAdIgnored");
            Finish();
        }

        protected override void OnExit()
        {
            Vungle.onAdFinishedEvent -= VungleOnOnAdFinishedEvent;
        }
    }
}
