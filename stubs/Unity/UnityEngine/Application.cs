// Stand-in for the engine's Application, SystemInfo, Screen, Time, Debug and Input: a desktop player without a window.
using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, IPhonePlayer = 8, LinuxPlayer = 13, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum DeviceType { Desktop = 3 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish,
        Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }

    public static class Application
    {
        static string dataPath;

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor { get { return false; } }

        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Only stored: frames come whenever EngineLoop.Frame is called, so setting it paces
        /// nothing, whereas the player throttles its frame rate to it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        // The player's identifier when none was configured.
        public static string bundleIdentifier { get { return "com.Company.ProductName"; } }

        /// <summary>
        /// A fixed CavesGame folder under the local application data folder, or the path given to
        /// Reset, and it is created on every read; the player builds its path from the company and
        /// product names instead.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CavesGame");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
        }

        // From the user's UI culture, as the player reads the OS language.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh")
                    return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")
                        ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "nb": case "nn": case "no": return SystemLanguage.Norwegian;
                    case "sr": case "hr": case "bs": return SystemLanguage.SerboCroatian;
                }
                string english = (c.IsNeutralCulture || c.Parent == CultureInfo.InvariantCulture ? c : c.Parent).EnglishName.Split(' ')[0];
                SystemLanguage lang;
                return Enum.TryParse(english, out lang) ? lang : SystemLanguage.Unknown;
            }
        }

        // No browser is opened by the headless player; the request is logged.
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        // The player does not exit the host process; the loop's owner reads EngineLoop.QuitRequested.
        public static void Quit() { EngineLoop.RequestQuit(); }

        internal static void Reset(string path)
        {
            dataPath = path;
            targetFrameRate = -1;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get
            {
                string dmi = "/sys/class/dmi/id/product_name";
                string model = File.Exists(dmi) ? SafeRead(dmi) : null;
                return string.IsNullOrEmpty(model) ? RuntimeInformation.OSArchitecture + " PC" : model;
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }

        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        // Stable per machine and user: a hash of both names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static string processorType
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
                if (!string.IsNullOrEmpty(id)) return id;
                if (File.Exists("/proc/cpuinfo"))
                    foreach (string line in (SafeRead("/proc/cpuinfo") ?? "").Split('\n'))
                        if (line.StartsWith("model name")) return line.Substring(line.IndexOf(':') + 1).Trim();
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        // Megabytes.
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

        // No graphics device in the headless player.
        public static int graphicsMemorySize { get { return 0; } }

        static string SafeRead(string path)
        {
            try { return File.ReadAllText(path).Trim(); }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
    }

    // A fixed window size for the headless player.
    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }

        /// <summary>
        /// Fixed at 160; the engine reports the display's DPI, or 0 when it cannot tell.
        /// </summary>
        public static float dpi { get { return 160f; } }
    }

    // Advanced by EngineLoop.Frame only, so runs are repeatable.
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }

        static float levelLoadTime;

        /// <summary>
        /// dt is added to time as given; the engine measures real time, clamps deltaTime to
        /// maximumDeltaTime and scales it by timeScale, none of which this stub has.
        /// </summary>
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += deltaTime;
            unscaledTime += dt;
        }

        internal static void SceneLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            deltaTime = time = unscaledTime = levelLoadTime = 0f;
            frameCount = 0;
        }
    }

    // Each call writes one line to standard output.
    public static class Debug
    {
        // A release player.
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(Text(message)); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }

        public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }

        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    // Keys come from EngineLoop.SetKey; there is no touch screen.
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return EngineLoop.KeyHeld(key); }

        public static bool GetKeyDown(KeyCode key) { return EngineLoop.KeyDown(key); }
    }

    public enum KeyCode
    {
        Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }
}
