/*
 * On-screen keyboard window. It publishes itself in the static Keyboard while shown and turns
 * button clicks into actions: backspace and enter raise their own actions, and each child of
 * _symbols raises OnSymbolPressed with its GameObject name as the symbol.
 */
using System;
using UnityEngine;

namespace Caves.UI.Keyboard
{
    public class WinKeyboard : WinNGUIElement 
    {
        /// <summary>
        /// Null whenever the window is hidden; listeners such as GameKeyboardInput check it before
        /// subscribing.
        /// </summary>
        public static WinKeyboard Keyboard;

        [SerializeField]
        private Transform _symbols;
        [SerializeField]
        private UIButton _backSpace;
        [SerializeField]
        private UIButton _enter;

        public Action<string> OnSymbolPressed;
        public Action OnEnterPressed;
        public Action OnBackspacePressed;

        public override void OnShow()
        {
            Keyboard = this;
        }

        public override void OnHide()
        {
            Keyboard = null;
        }

        public void Start()
        {
            // Each click handler reads its action at click time, so listeners may subscribe after
            // Start and none need be present.
            _backSpace.onClick.Add(new EventDelegate(delegate
            {
                if (OnBackspacePressed != null)
                {
                    OnBackspacePressed();
                }
            }));
            _enter.onClick.Add(new EventDelegate(delegate
            {
                if (OnEnterPressed != null)
                {
                    OnEnterPressed();
                }
            }));

            // button is declared inside the loop, so each closure captures its own button.
            for (int i = 0, iMax = _symbols.childCount; i < iMax; i++)
            {
                var button = _symbols.GetChild(i).GetComponent<UIButton>();
                button.onClick.Add(new EventDelegate(delegate
                {
                    if (OnSymbolPressed != null)
                    {
                        OnSymbolPressed(button.name);
                    }
                }));
            }
        }
    }
}
