/*
 * Helpers for a millisecond game clock and for colors packed into integers.
 */
using UnityEngine;

public static class FH
{
    public static int getTimer()
    {
        return (int)(Time.time * 1000);
    }

    public static Color convertColor(uint color)
    {
        // Reads the color as 0xAARRGGBB. Example: 0x80FF0000 gives pure red with alpha 128/255,
        // about 0.5.
        var a = (byte)(color >> 24);
        var r = (byte)(color >> 16);
        var g = (byte)(color >> 8);
        var b = (byte)(color);

        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static Color convertColorInt(int color, double alpha = 1)
    {
        // Only the low 24 bits count as RGB; alpha comes from the parameter.
        var r = (byte)(color >> 16);
        var g = (byte)(color >> 8);
        var b = (byte)(color);

        return new Color(r / 255f, g / 255f, b / 255f, (float)alpha);
    }
}
