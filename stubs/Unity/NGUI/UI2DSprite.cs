// Stand-in for NGUI's UI2DSprite: a widget showing an engine Sprite; nothing is drawn.
using UnityEngine;

public class UI2DSprite : UIWidget
{
    protected Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }
}
