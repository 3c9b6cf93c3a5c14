/*
 * Marks features that aren't implemented: that logs a warning when the given port is in the
 * enabled flag set, and always returns false.
 */
using UnityEngine;

public class Implement
{
    /// <summary>
    /// Every port listed here is reported; removing a flag silences its warnings.
    /// </summary>
    private static Port showCurPort = Port.SOUND | Port.GRAPHICS | Port.INPUT | Port.GAME | Port.CAMERA | Port.SERVER | Port.INTERFACE | Port.PHYSICS | Port.REPLAY;

    public static bool that(Port port)
    {
        if ((showCurPort & port) != 0)
        {
            Debug.LogWarning(port + ": using not implemented function");
        }
        return false;
    }

    public static bool that(Port port, string additionalInfo)
    {
        if ((showCurPort & port) != 0)
        {
            Debug.LogWarning(port + ": " + additionalInfo);
        }
        return false;
    }
}
