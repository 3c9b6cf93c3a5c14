// Stand-in for NGUI's UISlider: holds the fill value, kept within 0..1; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
