using Caves.System;
using UnityEngine;

namespace Caves.UI.Popups
{
    public class WinPopupUpdate : WinNGUIElement
    {
        [SerializeField]
        private UIButton _button;


        public override void Awake()
        {
            // The base Awake runs first so the inherited UIRect is cached before the button is
            // wired.
            base.Awake();
            _button.onClick.Add(new EventDelegate(() => {
                string url = "market://details?id=" + Application.bundleIdentifier;
                Application.OpenURL(url);
            }));
        }
    }

}
