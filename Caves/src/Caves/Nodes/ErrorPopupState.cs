/*
 * FSM state that fills the error popup with the blackboard error text, logs it to analytics with
 * the current play mode, shows the popup on entry and hides it on exit.
 */
using Caves.System;
using Caves.UI;
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]    
    public class ErrorPopupState : FSMState
    {
        public BBParameter<WinPopupError> Popup;
        public BBParameter<string> ErrorString;

        protected override void OnEnter()
        {
            base.OnEnter();
            Popup.value.SetError(ErrorString.value);
            // Uses Nothing as the mode when no play session exists.
            Analitika.track2("Error", ErrorString.value, PlayState.Instance != null ? PlayState.Instance.Mode.ToString() : "Nothing");
            Gui.show(Popup.value);
        }

        protected override void OnExit()
        {
            base.OnExit();
            Gui.hide(Popup.value);
        }
    }
}
