/*
 * Registers debug console commands while this component exists. The commands cover an FPS toggle,
 * build and server info, and emulation of error, ban, maintenance, update, tournament-end and
 * connection-lost flows. Emulation works either by raising global NodeCanvas graph events or by
 * calling Reload on a ReloadTrigger in the scene. The swipe commands change private fields of the
 * touch controller through reflection.
 */
using Caves.ApplicationManager;
using Caves.BuildUtils;
using Caves.System.Reload;
using Caves.UI.Touch;
using NodeCanvas.Framework;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace Caves.System.RuntimeDebug
{
    public class DebugConsoleInitiliazer : MonoBehaviour
    {
        public void Start()
        {
            // Registers the static methods on this type that carry a CommandHandler attribute. The
            // attribute's Name is the command typed in the console.
            CommandHandlers.RegisterCommandHandlers(typeof(DebugConsoleInitiliazer));
        }

        [CommandHandler(Description = "show/hide fps meter", Name = "fps")]
        public static void Fps(bool enabled)
        {
            // FPSDisplay.I is set in FPSDisplay.Awake, so an FPSDisplay must have woken before
            // this command runs.
            FPSDisplay.I.Show = enabled;
        }

        [CommandHandler(Description = "show build info", Name = "version")]
        public static void Version()
        {
            Debug.Log(BuildInfo.Load());
        }

        [CommandHandler(Description = "server info", Name = "server.info")]
        public static void CurrentServer()
        {
            Debug.Log("Server: " + AM.I.ConfigManager.Server + " Version: " + AM.I.ConfigManager.ServerVersion);
        }

        [CommandHandler(Description = "emulate reload error", Name = "emulate.reloaderror")]
        public static void EmulateReloadError()
        {
            // The first argument is the event name that graphs listen for, and the second is the
            // error text passed along with it.
            Graph.SendGlobalEvent("OnReloadGameError", "Emulated Error From Console");
        }

        [CommandHandler(Description = "emulate ban", Name = "emulate.ban")]
        public static void EmulateBan()
        {
            Graph.SendGlobalEvent("OnGameBanned");
        }

        [CommandHandler(Description = "emulate maintenance", Name = "emulate.maintenance")]
        public static void EmulateMaintenance()
        {
            Graph.SendGlobalEvent("OnGameMaintenance");
        }

        [CommandHandler(Description = "emulate game needs update", Name = "emulate.update")]
        public static void EmulateUpdate()
        {
            Graph.SendGlobalEvent("OnGameDataGameNeedsUpdate");
        }

        [CommandHandler(Description = "emulate tournament finished", Name = "emulate.tournament.finished")]
        public static void EmulateTournamentFinished()
        {
            // FindObjectOfType returns the first active ReloadTrigger it finds. If there is none,
            // it returns null and this call throws.
            FindObjectOfType<ReloadTrigger>().Reload(ReloadTrigger.ReloadReason.TournamentFinished);
        }

        [CommandHandler(Description = "emulate connection lost", Name = "emulate.connection.lost")]
        public static void EmulateConnectionLost()
        {
            FindObjectOfType<ReloadTrigger>().Reload(ReloadTrigger.ReloadReason.ConnectionLost);
        }

        /// <summary>
        /// Raises any global graph event by name, with no arguments.
        /// </summary>
        [CommandHandler(Description = "send global graph event", Name = "graph")]
        public static void GraphEvent(string eventName)
        {
            Graph.SendGlobalEvent(eventName);
        }

        [CommandHandler(Description = "Set time for swipe detection in ms", Name = "swipe.time")]
        public static void SetSwipeTime(float time)
        {
            var um = FindObjectOfType<UIRoot>();
            // Passing true includes inactive children in the search, so the controller is found
            // even when its panel is hidden.
            var touch = um.GetComponentInChildren<Caves.UI.Touch.WinTouchControllerRunner>(true);
            // The field is found by name. If "_swipeTime" is renamed, GetField returns null and
            // SetValue throws.
            var fi = touch.GetType().GetField("_swipeTime", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance);
            fi.SetValue(touch, time);
        }

        [CommandHandler(Description = "Set dist for swipe detection in cm", Name = "swipe.dist")]
        public static void SetSwipeDist(float dist)
        {
            var um = FindObjectOfType<UIRoot>();
            var touch = um.GetComponentInChildren<Caves.UI.Touch.WinTouchControllerRunner>(true);
            // Works the same way as swipe.time, but for the private "_swipeDist" field.
            var fi = touch.GetType().GetField("_swipeDist", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance);
            fi.SetValue(touch, dist);
        }

        [CommandHandler(Description = "Get Screen Dpi", Name = "screen.dpi")]
        public static void GetScreenDpi()
        {
            Debug.Log("Screen dpi: " + Screen.dpi);
        }
    }
}
