/*
 * Text field driven by the on-screen WinKeyboard. While enabled, it subscribes to the keyboard's
 * symbol, backspace and enter actions. Symbols pass through OnValidate before they are appended,
 * and every change of Value redraws the label and places a blinking caret after the text. Enter
 * only raises OnSumbit.
 */
using System;
using UnityEngine;

namespace Caves.UI.Keyboard
{
    public class GameKeyboardInput : MonoBehaviour
    {
        public delegate bool ValidateDelegate(string newSymbol);

        public Action OnSumbit;
        public ValidateDelegate OnValidate;

        public UILabel label;
        public Color caretColor = new Color(1f, 1f, 1f, 0.8f);

        protected UITexture mCaret;
        protected float mNextBlink = 0f;
        protected Texture2D mBlankTex;
        private string _value;

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                UpdateLabel();
            }
        }

        /// <summary>
        /// The keyboard is found only if it was shown before this component is enabled; otherwise
        /// nothing is subscribed until the next enable.
        /// </summary>
        void OnEnable()
        {
            if (WinKeyboard.Keyboard == null)
            {
                return;
            }

            WinKeyboard.Keyboard.OnBackspacePressed += OnBackspacePressed;
            WinKeyboard.Keyboard.OnEnterPressed += OnEnterPressed;
            WinKeyboard.Keyboard.OnSymbolPressed += OnSymbolPressed;
        }

        void OnDisable()
        {
            if (WinKeyboard.Keyboard == null)
            {
                return;
            }

            WinKeyboard.Keyboard.OnBackspacePressed -= OnBackspacePressed;
            WinKeyboard.Keyboard.OnEnterPressed -= OnEnterPressed;
            WinKeyboard.Keyboard.OnSymbolPressed -= OnSymbolPressed;
        }

        private void OnBackspacePressed()
        {
            if (_value.Length > 0)
            {
                Value = _value.Remove(_value.Length - 1);
            }
        }

        private void OnEnterPressed()
        {
            if (OnSumbit != null)
            {
                OnSumbit();
            }
        }

        private void OnSymbolPressed(string newChar)
        {
            var isValid = true;
            if (OnValidate != null)
            {
                // A null OnValidate accepts every symbol; a validator that returns false leaves
                // Value unchanged.
                isValid = OnValidate(newChar);
            }
            if (isValid)
            {
                Value = _value + newChar;
            }
        }

        public void OnDestroy()
        {
            // A Texture2D created at runtime is not destroyed with the GameObject, so it is
            // released here.
            if (mBlankTex)
            {
                NGUITools.Destroy(mBlankTex);
                mBlankTex = null;
            }
        }

        protected virtual void Update()
        {
            // RealTime keeps the caret blinking at 0.5-second intervals even when the time scale
            // changes.
            if (mCaret != null && mNextBlink < RealTime.time)
            {
                mNextBlink = RealTime.time + 0.5f;
                mCaret.enabled = !mCaret.enabled;
            }
        }

        protected void UpdateLabel()
        {
            label.text = _value;

            // The caret widget and its 2x2 white texture are built lazily on the first redraw, so
            // label must be assigned before Value is first set.
            if (mCaret == null)
            {
                if (mBlankTex == null)
                {
                    mBlankTex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                    for (int y = 0; y < 2; ++y)
                        for (int x = 0; x < 2; ++x)
                            mBlankTex.SetPixel(x, y, Color.white);
                    mBlankTex.Apply();
                }

                // Depth int.MaxValue puts the caret above the other widgets under the label.
                mCaret = NGUITools.AddWidget<UITexture>(label.cachedGameObject, int.MaxValue);
                mCaret.name = "Input Caret";
                mCaret.mainTexture = mBlankTex;
                mCaret.fillGeometry = false;
                mCaret.pivot = label.pivot;
                mCaret.SetAnchor(label.cachedTransform);
            }
            else
            {
                mCaret.pivot = label.pivot;
                mCaret.mainTexture = mBlankTex;
                mCaret.MarkAsChanged();
                mCaret.enabled = true;
            }

            // Start and end are both the text length, an empty selection at the end of the text,
            // which places the caret geometry there.
            label.PrintOverlay(label.text.Length, label.text.Length, mCaret.geometry, null, caretColor, Color.white);
            // Pushing the next blink back keeps the caret visible for half a second after each
            // edit.
            mNextBlink = RealTime.time + 0.5f;
        }
    }
}
