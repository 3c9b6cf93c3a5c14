// Stand-in for NGUI's RealTime: seconds of the engine clock that time scale does not slow.
using UnityEngine;

public static class RealTime
{
    public static float time
    {
        get { return Time.unscaledTime; }
    }
}
