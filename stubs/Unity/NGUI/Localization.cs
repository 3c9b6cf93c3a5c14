// Stand-in for NGUI's Localization: no string table ships, so Get gives back the key; the language is kept in PlayerPrefs "Language".
using UnityEngine;

public static class Localization
{
    /// <summary>
    /// The chosen language, as stored under PlayerPrefs "Language" (English when none is stored). Setting it stores
    /// it and relabels every live UILocalize.
    /// </summary>
    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set
        {
            PlayerPrefs.SetString("Language", value);
            foreach (UILocalize loc in UILocalize.live.ToArray())
            {
                if (loc != null)
                {
                    loc.OnLocalize();
                }
            }
        }
    }

    /// <summary>The string of the key in the current language; with no table loaded, the key itself.</summary>
    public static string Get(string key)
    {
        return key;
    }
}
