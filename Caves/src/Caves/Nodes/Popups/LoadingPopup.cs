/*
 * Popup state that replaces its text with a random localized tip each time more than 20 seconds of
 * frame time pass while it is active.
 */
using Caves.ApplicationManager;
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;
using UnityEngine;

namespace Caves.Nodes.Popups
{
    [Category("Caves State/Popups")]
    public class LoadingPopup : Popup
    {
        private const float TimeToChangeTitle = 20f;

        private float _timer;

        protected override void OnEnter()
        {
            base.OnEnter();
            // This is set after base.OnEnter has shown the popup, so each entry starts a fresh 20
            // second interval.
            _timer = 0f;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            _timer += Time.deltaTime;
            if (_timer > TimeToChangeTitle)
            {
                SimplePopup.value.SetPopup(Title.value, GetRandomTip());
                _timer = 0;
            }
        }

        protected string GetRandomTip()
        {
            // Unity's integer Random.Range excludes the upper bound, so keys run from "INFO_TIP1"
            // to "INFO_TIP18".
            return Localization.Get("INFO_TIP" + Random.Range(1, 19));
        }
    }
}
