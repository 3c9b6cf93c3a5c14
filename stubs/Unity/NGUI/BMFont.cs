// Stand-in for NGUI's BMFont and BMGlyph: a bitmap font's glyph table; no font asset ships, so it has no glyphs.
public class BMFont
{
    /// <summary>The glyph of the character code, or null when the font lacks it.</summary>
    public BMGlyph GetGlyph(int index)
    {
        return null;
    }
}

public class BMGlyph
{
}
