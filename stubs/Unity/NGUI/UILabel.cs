// Stand-in for NGUI's UILabel: holds the text, colour and bitmap font the game sets; nothing is drawn (PrintOverlay fills no caret).
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";
    protected UIFont mFont = new UIFont();

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>A blank font (no glyphs) until one is given, as no font asset ships.</summary>
    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public void PrintOverlay(int start, int end, UIGeometry caret, UIGeometry highlight, Color caretColor, Color highlightColor)
    {
    }
}
