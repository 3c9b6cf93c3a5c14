/*
 * Turns PlayerIO errors, server messages and the result of loading game data into NodeCanvas
 * global events for the UI graphs to handle. Connection and server errors go out as
 * "OnReloadGameError", and registration problems go out as "OnSignUpError". Known cases map to
 * fixed keys, and other texts pass through upper-cased. onGameDataLoaded checks the server version
 * and then the maintenance flag before starting in-app purchases.
 */
using System.Diagnostics.CodeAnalysis;
using Caves.InApps;
using Caves.src;
using PlayerIOClient;
using UnityEngine;

namespace Caves.System
{
    [ExcludeFromCodeCoverage]
    public class StandardMessagesHandler
    {
        public static void ResponseServerError(Message m)
        {
            // The server message's first string is shown as the error text.
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnReloadGameError", "Server error: " + m.GetString(0));
		}

		public static void HandleError( PlayerIOError e )
		{
			// The raw message is logged before it is mapped, so the original text stays in the log
			// even when a fixed key is sent.
			Debug.Log ("PLAYER IO ERROR: " + e.Message);

            string result;

            switch (e.ErrorCode)
            {
                case ErrorCode.NetworkError:
                    // A network error sends this fixed key whatever the message text says.
                    result = "ERROR_NO_INTERNET";
                    break;
                default:
                    // Other error messages are upper-cased to serve as lookup keys.
                    result = e.Message.ToUpperInvariant();
                    break;
            }

            NodeCanvas.Framework.Graph.SendGlobalEvent("OnReloadGameError", result);
		}

        public static void HandleErrorRegister( PlayerIORegistrationError e )
        {
            // A null registration error is treated as a lost connection.
            if (e == null)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnReloadGameError", "ERROR_NO_INTERNET");
            }
            else if (e.UsernameError != null)
            {
                // Only one error goes out per call. A username error hides any password error,
                // because the username branch is checked first.
                switch (e.UsernameError)
                {
                    // These cases match exact server wording; any change to that text falls
                    // through to the upper-cased default.
                    case "Missing username":
                        NodeCanvas.Framework.Graph.SendGlobalEvent("OnSignUpError", "ERROR_USERNAME_MISSING");
                        break;
                    case "The username is already registered":
                        NodeCanvas.Framework.Graph.SendGlobalEvent("OnSignUpError", "ERROR_USERNAME_EXISTS");
                        break;
                    default:
                        NodeCanvas.Framework.Graph.SendGlobalEvent("OnSignUpError", e.UsernameError.ToUpperInvariant());
                        break;
                }
            }
            else if (e.PasswordError != null)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnSignUpError", e.PasswordError.ToUpperInvariant());
            }

            else
            {
                // Reached for a non-null error that has neither a username nor a password error,
                // so the sign-up screen still gets an event.
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnSignUpError", "UNKOWN ERROR");
            }
        }

		public static void MsgMaintenance(Message m)
		{
            // This is the same event onGameDataLoaded sends when the settings flag maintenance, so
            // both paths reach one handler.
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnGameMaintenance");
		}

		public static void MsgBan( Message m )
		{
            NodeCanvas.Framework.Graph.SendGlobalEvent("OnGameBanned");
		}

        public static void onGameDataLoaded()
        {
            // A version mismatch takes priority over maintenance, and in-app setup runs only once
            // both checks pass.
            if (CONFIG.I.ServerVersion != Registry.I.settingsServerVersion)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnGameDataGameNeedsUpdate");
            }
            else if (Registry.I.settingsMaintenance)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnGameMaintenance");
            }
            else
            {
                // In-app setup runs before OnGameDataLoaded is sent, so the manager is already
                // initialized when listeners of that event run.
                InAppBehaviour.I.InAppManager.Initialize();

                NodeCanvas.Framework.Graph.SendGlobalEvent("OnGameDataLoaded");
            }
        }

        

    }
}
