/*
 * Base for state-machine states that show a typed popup held in a blackboard parameter: on entry
 * the subclass fills the popup through InitPopup, then it animates in over 0.2; on exit it
 * animates out.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Caves.Nodes
{
    public abstract class BaseParametrizedPopup<T> : FSMState where T : WinNGUIElement
    {
        public BBParameter<T> Popup;

        protected BaseParametrizedPopup(){}

        protected override void OnEnter()
        {
            base.OnEnter();
            InitPopup();
            Gui.animatedShow(Popup.value, 0.2);
        }

        protected override void OnExit()
        {
            base.OnExit();
            Gui.animatedHide(Popup.value, 0.2);
        }

        protected abstract void InitPopup();
    }
}
