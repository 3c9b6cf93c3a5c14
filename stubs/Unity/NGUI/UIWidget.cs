// Stand-in for NGUI's UIWidget: holds colour (alpha is its a), size, pivot, depth and its geometry; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    /// <summary>False when the geometry is filled from outside (a label's PrintOverlay) and not by the widget.</summary>
    public bool fillGeometry = true;

    public UIGeometry geometry = new UIGeometry();

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public void MarkAsChanged()
    {
    }

    /// <summary>Where the pivot sits in the rectangle: 0 left/bottom, 0.5 centre, 1 right/top.</summary>
    internal void GetPivotOffset(out float x, out float y)
    {
        switch (mPivot)
        {
            case Pivot.TopLeft: x = 0f; y = 1f; break;
            case Pivot.Top: x = 0.5f; y = 1f; break;
            case Pivot.TopRight: x = 1f; y = 1f; break;
            case Pivot.Left: x = 0f; y = 0.5f; break;
            case Pivot.Right: x = 1f; y = 0.5f; break;
            case Pivot.BottomLeft: x = 0f; y = 0f; break;
            case Pivot.Bottom: x = 0.5f; y = 0f; break;
            case Pivot.BottomRight: x = 1f; y = 0f; break;
            default: x = 0.5f; y = 0.5f; break;
        }
    }
}
