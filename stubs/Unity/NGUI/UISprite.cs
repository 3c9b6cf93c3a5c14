// Stand-in for NGUI's UISprite and UIAtlas: a widget that names a sprite of an atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

/// <summary>The sprite sheet a UISprite names its sprite in; the game only passes it on.</summary>
public class UIAtlas : MonoBehaviour
{
}
