// Stand-in for NGUI's BMFont and BMGlyph: a bitmap font's glyph table by character code (empty until glyphs are added).
using System.Collections.Generic;

public class BMFont
{
    private readonly Dictionary<int, BMGlyph> mDict = new Dictionary<int, BMGlyph>();

    /// <summary>The glyph of the character code, or null when the font lacks it.</summary>
    public BMGlyph GetGlyph(int index)
    {
        return GetGlyph(index, false);
    }

    /// <summary>With createIfMissing a blank glyph is added for the code (how a font is filled).</summary>
    public BMGlyph GetGlyph(int index, bool createIfMissing)
    {
        BMGlyph glyph;
        if (!mDict.TryGetValue(index, out glyph) && createIfMissing)
        {
            glyph = new BMGlyph { index = index };
            mDict.Add(index, glyph);
        }
        return glyph;
    }
}

public class BMGlyph
{
    public int index;
    /// <summary>How far the pen moves after this glyph.</summary>
    public int advance;
}
