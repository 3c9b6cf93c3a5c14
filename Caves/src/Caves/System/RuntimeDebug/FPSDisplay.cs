using UnityEngine;

namespace Caves.System.RuntimeDebug
{
    public class FPSDisplay : MonoBehaviour
    {
        private static FPSDisplay _instance;

        private float _deltaTime;

        private bool _show = false;

        public static FPSDisplay I
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        void Awake()
        {
            _instance = this;
        }

        void Update()
        {
            // This is an exponential moving average that moves 10% toward each new frame time. For
            // example, an average of 0.020 with a 0.010 frame becomes 0.019.
            _deltaTime += (UnityEngine.Time.deltaTime - _deltaTime) * 0.1f;
        }

        public float FPS
        {
            get
            {
                // Before the first Update, _deltaTime is 0, so the division gives Infinity.
                return 1.0f / _deltaTime;
            }
        }

        public bool Show
        {
            get
            {
                return _show;
            }
            set
            {
                _show = value;
            }
        }

        void OnGUI()
        {
            if (_show)
            {
                int w = Screen.width, h = Screen.height;

                var style = new GUIStyle();

                // The label height and font size are 2% of the screen height, using integer math.
                // For example, a height of 1080 gives 21.
                var rect = new Rect(0, 0, w, h * 2 / 100);
                style.alignment = TextAnchor.UpperLeft;
                style.fontSize = h * 2 / 100;
                style.normal.textColor = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                float msec = _deltaTime * 1000.0f;
                // The text shows milliseconds with one decimal and FPS with no decimals.
                var text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, FPS);
                GUI.Label(rect, text, style);
            }
        }
    }
}
