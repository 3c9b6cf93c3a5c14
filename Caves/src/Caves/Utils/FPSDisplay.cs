/*
 * Shows a smoothed frame time and frame rate as a cyan label in the top-left corner. Update folds
 * each frame's delta into a running average, FPS inverts it, and OnGUI draws both. Awake registers
 * the singleton and hides the label in non-debug builds unless _enableInRelease is set.
 */
using UnityEngine;

namespace Caves.Utils
{
  public class FPSDisplay : MonoBehaviour
  {
    private static FPSDisplay _instance;

    public static FPSDisplay I { get { return _instance; } set { _instance = value; } }

    private float _deltaTime;

    private void Awake()
    {
      _instance = this;
      if (!Debug.isDebugBuild && !_enableInRelease)
      {
        _show = false;
      }
    }

    private void Update()
    {
      // This is an exponential moving average with weight 0.1: from 0.016 s, a 0.026 s frame moves
      // it to 0.017 s.
      _deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;
    }

    public float FPS
    {
      get
      {
        return 1.0f / _deltaTime;
      }
    }

    [SerializeField]
    public bool _enableInRelease;

    private bool _show = true;

    void OnGUI()
    {
      if (_show)
      {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 1.0f, 1.0f, 1.0f);
        float msec = _deltaTime * 1000.0f;

        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, FPS);
        GUI.Label(rect, text, style);
      }
    }
  }
}
