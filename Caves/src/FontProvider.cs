/*
 * Scene-wide lookup of fonts assigned in the inspector, reached through the instance set by the
 * latest Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class FontProvider : MonoBehaviour
{
    private static FontProvider _instance;
    public List<Font> Fonts;

    public void Awake()
    {
        _instance = this;
    }
    public static FontProvider Instance()
    {
        return _instance;
    }

    public Font GetByName(string pname)
    {
        // The first font with a matching name wins; no match gives null.
        foreach (var font in Fonts)
        {
            if (font.name == pname)
            {
                return font;
            }
        }

        return null;
    }
}
