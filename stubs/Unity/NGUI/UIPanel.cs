// Stand-in for NGUI's UIPanel: holds the alpha of everything under it; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
    protected float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
