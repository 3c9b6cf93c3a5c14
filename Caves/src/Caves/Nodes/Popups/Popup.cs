/*
 * Generic popup state: on entry it fills the shared simple popup with title and text, animates it
 * in and reports a screen view; on exit it animates it out.
 */
using Caves;
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes.Popups
{
    [Category("Caves State/Popups")]
    public class Popup : FSMState
    {
        public BBParameter<WinSimplePopup> SimplePopup;
        public BBParameter<string> Title;
        public BBParameter<string> Label;
        public BBParameter<string> AnalitikaTrack;

        protected override void OnEnter()
        {
            base.OnEnter();
            // Content is set before the show animation so the popup appears with the new text;
            // subclasses replace only this step.
            InitPopup();
            Gui.animatedShow(SimplePopup.value, 0.2);
            // The screen name is "WinPopup" followed by the parameter, e.g. "Shop" gives
            // "WinPopupShop".
            Caves.System.Analitika.trackScreen("WinPopup" + AnalitikaTrack.value);
        }

		protected virtual void InitPopup()
        {
			SimplePopup.value.SetPopup(Title.value, Label.value);
        }

        protected override void OnExit()
        {
            base.OnExit();
            Gui.animatedHide(SimplePopup.value, 0.2);
        }
    }
}
