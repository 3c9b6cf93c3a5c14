/*
 * FSM state that shows the need-currency popup with a count from the blackboard. It fades the
 * popup in over 0.2 seconds on entry and fades it out again on exit.
 */
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]
    public class NeedCoinsPopupState : FSMState
    {
        public BBParameter<WinPopupNeedCurrency> Popup;
        public BBParameter<int> CurrencyCount;

        protected override void OnEnter()
        {
            base.OnEnter();
            Popup.value.SetCurrencyCount(CurrencyCount.value);
            Gui.animationShowFade(Popup.value, 0.2);
        }

        protected override void OnExit()
        {
            base.OnExit();
            Gui.animationHideFade(Popup.value, 0.2);
        }
    }
}
