/*
 * Stores a few player settings in Unity PlayerPrefs through one shared instance that is created on
 * first use. Every key this class reads or writes gets the "item_" prefix. Each write helper saves
 * to disk at once, and reads return the caller's default when the key is absent. Ghost visibility
 * is loaded once by init and then kept in a field, while the other properties go to PlayerPrefs on
 * every access.
 */
using UnityEngine;

public class Save
{
    private static Save _instance;

    private bool _isGhostVisible;

    public Save() { }
  
    public static Save I
    {
        get
        {
            if (_instance != null) return _instance;

            _instance = new Save();
            // Instances made with the public constructor or assigned through the setter skip init,
            // so their ghost flag starts false.
            _instance.init();
            return _instance;
        }
        set { _instance = value; }
    }

    public bool IsGhostsVisible
    {
        get { return _isGhostVisible; }
        set
        {
            _isGhostVisible = value;

            writeBool("StateGhosts", _isGhostVisible);
        }
    }

    private string LoginNameKey
    {
        // The Staging server uses its own keys, so its credentials and the other server's are kept
        // apart.
        get { return CONFIG.I.Server == Server.Staging ? "LoginNameDev" : "LoginName"; }
    }

    private string LoginPassKey
    {
        get { return CONFIG.I.Server == Server.Staging ? "LoginPassDev" : "LoginPass"; }
    }

    public string loginName
    {
        get { return readString(LoginNameKey, "none"); }
        set { writeString(LoginNameKey, value); }
    }

    public string loginPass
    {
        get { return readString(LoginPassKey, "none"); }
        set { writeString(LoginPassKey, value); }
    }

    public int AdGameOversCount
    {
        get { return readInt("AdGameOversCount", 0); }
        set { writeInt("AdGameOversCount", value); }
    }

    void init()
    {
        _isGhostVisible = readBool("StateGhosts", true);
    }

    public void writeString(string fieldName, string value)
    {
        PlayerPrefs.SetString("item_" + fieldName, value);
        flushData();
    }

    public void writeBool(string fieldName, bool value)
    {
        PlayerPrefs.SetInt("item_" + fieldName, value ? 1 : 0);
        flushData();
    }

    public void writeInt(string fieldName, int value)
    {
        PlayerPrefs.SetInt("item_" + fieldName, value);
        flushData();
    }

    public string readString(string fieldName, string defaultV)
    {
        return PlayerPrefs.GetString("item_" + fieldName, defaultV);
    }

    public bool readBool(string fieldName, bool defaultV)
    {
        // Bools are stored as 1 or 0, and any other stored int reads as false; a default of true
        // becomes 1, which reads back as true.
        return PlayerPrefs.GetInt("item_" + fieldName, defaultV ? 1 : 0) == 1;
    }

    public int readInt(string fieldName, int defaultV)
    {
        return PlayerPrefs.GetInt("item_" + fieldName, defaultV);
    }

    private void flushData()
    {
        PlayerPrefs.Save();
    }

    public void clearItem(string fieldName)
    {
        // Checking first avoids a save to disk when there is nothing to delete.
        if (isItemExist(fieldName))
        {
            PlayerPrefs.DeleteKey("item_" + fieldName);
            flushData();
        }
    }

    public void clear()
    {
        // This removes every PlayerPrefs key, not just the prefixed ones, does not call flushData,
        // and leaves the cached ghost flag unchanged.
        PlayerPrefs.DeleteAll();
    }

    public bool isItemExist(string fieldName)
    {
        fieldName = "item_" + fieldName;
        return PlayerPrefs.HasKey(fieldName);
    }
}
