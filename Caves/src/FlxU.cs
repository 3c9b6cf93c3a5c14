/// <summary>
/// Small formatting helpers.
/// </summary>
public class FlxU{
    /// <summary>
    /// The type's full name, or only the class name when Simple is set.
    /// </summary>
    public static string getClassName(object Object, bool Simple = false){
        System.Type type = Object.GetType();
        return Simple ? type.Name : type.FullName;
    }

    /// <summary>
    /// Minutes and seconds, "m:ss"; ShowMS adds hundredths, "m:ss.hh". Example: 75.5 gives "1:15",
    /// or "1:15.50".
    /// </summary>
    public static string formatTime(float Seconds, bool ShowMS = false){
        int seconds = (int)Seconds;
        string time = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        if(ShowMS)
            time += "." + ((int)((Seconds - seconds) * 100)).ToString("00");
        return time;
    }

    /// <summary>
    /// Hours, minutes and seconds, "h:mm:ss"; hours are not wrapped at a day. Example: 90061 gives
    /// "25:01:01".
    /// </summary>
    public static string formatHour(float Seconds){
        int seconds = (int)Seconds;
        return (seconds / 3600) + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
