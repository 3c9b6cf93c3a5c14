/*
 * FSM state that fills the success popup with the purchased product from the blackboard. It fades
 * the popup in over 0.2 seconds on entry and fades it out on exit.
 */
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]
    public class SuccessPurchasePopupState : FSMState
    {
        public BBParameter<WinPopupSuccessPurchase> Popup;
        public BBParameter<string> Product;

        protected override void OnEnter()
        {
            base.OnEnter();
            Popup.value.SetSuccessPurchase(Product.value);
            Gui.animationShowFade(Popup.value, 0.2);
        }

        protected override void OnExit()
        {
            base.OnExit();
            Gui.animationHideFade(Popup.value, 0.2);
        }
    }
}
