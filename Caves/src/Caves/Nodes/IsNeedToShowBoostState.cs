/*
 * FSM state that immediately sends OnDontShowBoosts for user levels below 4 and OnShowBoosts
 * otherwise, so level 3 skips boosts.
 */
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")] 
    public class IsNeedToShowBoostState : FSMState
    {
        protected override void OnEnter()
        {
            FSM.SendEvent(User.I.Level < 4 ? "OnDontShowBoosts" : "OnShowBoosts");
        }
    }
}
