// Stand-in for NGUI's UIFont: the bitmap font of a label, only its BMFont glyph table.
public class UIFont
{
    private BMFont mFont = new BMFont();

    public BMFont bmFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}
