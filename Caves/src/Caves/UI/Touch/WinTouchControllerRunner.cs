using UnityEngine;

namespace Caves.UI.Touch
{
    /// <summary>
    /// Touch scheme without pads: a quick swipe up jumps until the finger lifts, a quick swipe left
    /// or right keeps running that way, and a touch without a swipe stops. Presses go to Main with
    /// the key codes of WinTouchController: 276 left, 275 right, 273 jump.
    /// </summary>
    public class WinTouchControllerRunner : WinNGUIElement
    {
        private const int KeyLeft = 276;
        private const int KeyRight = 275;
        private const int KeyJump = 273;

        /// <summary>
        /// A swipe counts only when it covers _swipeDist centimetres within _swipeTime milliseconds
        /// of the touch.
        /// </summary>
        [SerializeField]
        private float _swipeTime = 300;

        [SerializeField]
        private float _swipeDist = 1;

        private Main _main;

        private float _pressTime;
        private Vector2 _drag;
        private bool _swiped;
        private bool _jumpHeld;
        private int _runKey;

        public override void Awake()
        {
            base.Awake();
            _main = FindObjectOfType<Main>();
        }

        /// <summary>
        /// NGUI sends this when a touch starts and ends on the window.
        /// </summary>
        public void OnPress(bool pressed)
        {
            if (pressed)
            {
                _pressTime = Time.time;
                _drag = new Vector2(0, 0);
                _swiped = false;
                return;
            }

            if (_jumpHeld)
            {
                _main.handleTouchButtonPressUp(KeyJump);
                _jumpHeld = false;
            }
            if (!_swiped)
            {
                Run(0);
            }
        }

        /// <summary>
        /// NGUI sends the movement of the touch in screen pixels.
        /// </summary>
        public void OnDrag(Vector2 delta)
        {
            if (_swiped || (Time.time - _pressTime) * 1000 > _swipeTime)
            {
                return;
            }

            _drag.x += delta.x;
            _drag.y += delta.y;

            // Pixels to centimetres through the screen's dots per inch.
            float distX = Mathf.Abs(_drag.x) / Screen.dpi * 2.54f;
            float distY = Mathf.Abs(_drag.y) / Screen.dpi * 2.54f;

            if (_drag.y > 0 && distY >= _swipeDist && distY > distX)
            {
                _main.handleTouchButtonPressDown(KeyJump);
                _jumpHeld = true;
                _swiped = true;
            }
            else if (distX >= _swipeDist)
            {
                Run(_drag.x > 0 ? KeyRight : KeyLeft);
                _swiped = true;
            }
        }

        /// <summary>
        /// Releases the direction held so far and holds the new one; 0 holds none.
        /// </summary>
        private void Run(int key)
        {
            if (_runKey != 0)
            {
                _main.handleTouchButtonPressUp(_runKey);
            }
            _runKey = key;
            if (_runKey != 0)
            {
                _main.handleTouchButtonPressDown(_runKey);
            }
        }
    }
}
