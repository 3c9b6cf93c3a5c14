// Stand-in for NGUI's UILabel: holds the text, colour and bitmap font the game sets; PrintOverlay places the caret quad by the font's glyph advances; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";
    protected UIFont mFont = new UIFont();
    protected int mFontSize = 16;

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

    /// <summary>
    /// Fills caret with a 2-unit-wide quad after the character at end, and highlight with the span between start and
    /// end (when they differ), in the label's space. A glyph missing from the font counts half the font size.
    /// </summary>
    public void PrintOverlay(int start, int end, UIGeometry caret, UIGeometry highlight, Color caretColor, Color highlightColor)
    {
        if (caret != null)
        {
            caret.Clear();
        }
        if (highlight != null)
        {
            highlight.Clear();
        }
        float px, py;
        GetPivotOffset(out px, out py);
        float left = -px * mWidth;
        float bottom = -py * mHeight;
        float top = bottom + mHeight;
        float startX = left + OffsetOf(start);
        float endX = left + OffsetOf(end);
        if (caret != null)
        {
            caret.AddQuad(endX, bottom, endX + 2f, top, caretColor);
        }
        if (highlight != null && start != end)
        {
            highlight.AddQuad(Mathf.Min(startX, endX), bottom, Mathf.Max(startX, endX), top, highlightColor);
        }
    }

    private float OffsetOf(int index)
    {
        float x = 0f;
        for (int i = 0; i < index && i < mText.Length; i++)
        {
            BMGlyph glyph = mFont != null && mFont.bmFont != null ? mFont.bmFont.GetGlyph(mText[i]) : null;
            x += glyph != null ? glyph.advance : mFontSize * 0.5f;
        }
        return x;
    }
}
