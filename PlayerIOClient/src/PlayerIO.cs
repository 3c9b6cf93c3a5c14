/*
 * Static entry point that builds web service channels for API calls and hands out QuickConnect.
 * getApiUrl picks the host from the stored endpoint list, then ApiServerHost, then a default, and
 * picks the scheme from serverApiSecurity together with UseSecureApiRequests. GetChannel wraps
 * that URL in a new WebChannel on each call. QuickConnect is given a factory that builds a
 * ClientImpl, whose LogoutChannel wrapper can fail every call with one fixed error.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using System.Diagnostics;

namespace PlayerIOClient
{
	public static class PlayerIO
	{
		/// <summary>
		/// Internal class to keep track of serverside api endpointss and their current index
		/// </summary>
		private class ServerApiEndpointsInfo
		{
			private IList<string> endpoints;
			/// <summary>
			/// Nothing in the shown code changes the index, so Current always yields the first
			/// entry.
			/// </summary>
			private int index = 0;
            private Stopwatch sw = Stopwatch.StartNew();

			public ServerApiEndpointsInfo(IList<string> endpoints)
			{
				this.endpoints = endpoints;
				index = 0;
			}

		    /// <summary>
		    /// Returns null for a null or empty list, which lets getApiUrl fall back to the next
		    /// host.
		    /// </summary>
		    public string Current
		    {
                get
                {
                    if (endpoints != null && endpoints.Count > 0)
			        {
				        return endpoints[index];
			        }
			        return null;
                }
            }
        }
		
		//Get a seed from the server with information about where we should stick to for the server-side API calls
		private static ServiceChannel.ConnectionSecurity serverApiSecurity;
		/// <summary>
		/// Starts with a null list, so Current stays null until this field is replaced.
		/// </summary>
		private static ServerApiEndpointsInfo serverApiEndpoints = new ServerApiEndpointsInfo(null);
		
		private static string getApiUrl()
		{
			//Get the correct server api url
			string baseUrl = serverApiEndpoints.Current ?? ApiServerHost ?? "api.playerio.com";
			var useHttps = serverApiSecurity == ServiceChannel.ConnectionSecurity.UseHttps || (serverApiSecurity == ServiceChannel.ConnectionSecurity.RespectClientSetting && UseSecureApiRequests);
			baseUrl = (useHttps ? "https://" : "http://") + baseUrl + "/api";		
			return baseUrl;
		}

        internal static ServiceChannel GetChannel()
        {
            // Each call builds a separate channel from the URL as it is at that moment.
            return new ServiceChannel.WebChannel(getApiUrl());
        }
				
		internal static string GetClientAPI()
		{
			return "unity3d";
		}
		
		/// <summary>
		/// Every device and platform value is stored as a string under a fixed key.
		/// </summary>
		internal static Dictionary<string,string> GetClientInfo()
		{
			Dictionary<string, string> properties = new Dictionary<string, string>();
			properties["deviceModel"] = UnityEngine.SystemInfo.deviceModel.ToString();
			properties["deviceName"] = UnityEngine.SystemInfo.deviceName.ToString();
			properties["deviceType"] = UnityEngine.SystemInfo.deviceType.ToString();
			properties["deviceUniqueIdentifier"] = UnityEngine.SystemInfo.deviceUniqueIdentifier.ToString();
			properties["applicationPlatform"] = UnityEngine.Application.platform.ToString();
			properties["os"] = UnityEngine.SystemInfo.operatingSystem;
			properties["processorType"] = UnityEngine.SystemInfo.processorType;
			properties["systemMemory"] = UnityEngine.SystemInfo.systemMemorySize.ToString();
			properties["graphicsMemory"] = UnityEngine.SystemInfo.graphicsMemorySize.ToString();
			return properties;
		}

		public class ClientImpl : Client
		{
			/// <summary>
			/// Wraps another channel; once ConstantError is set, every call fails with that error
			/// instead of reaching the inner channel.
			/// </summary>
			private class LogoutChannel : ServiceChannel
			{
				private ServiceChannel inner;
				public PlayerIOError ConstantError;

				public LogoutChannel(ServiceChannel channel)
				{
					inner = channel;
				}

                public override O Call<A, O, E>(int methodId, A args)
                {
					if (ConstantError != null)
						throw ConstantError as E;
					return inner.Call<A, O, E>(methodId, args);
                }

                public override void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
                {
					// In the async overload the success callback is never called while the error
					// is set, and a null error callback means nothing is reported.
					if (ConstantError != null)
					{
						if(error != null)
							error(ConstantError as E);
					}
					else
						inner.Call<A, O, E>(methodId, args, success, error);
                }

                public override string PlayerToken
                {
                    // The token is passed straight to the inner channel, which performs the calls.
                    set { inner.PlayerToken = value; }
                }

                internal override string EndpointUrl
                {
                    get { return inner.EndpointUrl; }
                    set { inner.EndpointUrl = value; }
                }
            }
            private LogoutChannel channel;
            private string connectUserId;
            private string gameId;
            private bool showBranding;
            private bool isSocialNetworkUser;
            private ServiceChannel.PlayerInsightState playerInsightState;

            internal ClientImpl(ServiceChannel channel, string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, bool isSocialNetworkUser, ServiceChannel.PlayerInsightState playerInsightState)
			{
				// The redirect map is registered for the game id before the channel is set up.
				GameFSRedirectMaps.SetMap(gameId, gameFSRedirectMap);

				// The token is set on the inner channel before wrapping, so every call made
				// through the wrapper carries it.
				channel.PlayerToken = token;
				this.channel = new LogoutChannel(channel);
				this.gameId = gameId;
				this.connectUserId = connectUserId;
				this.showBranding = showBranding;
				this.isSocialNetworkUser = isSocialNetworkUser;
                this.playerInsightState = playerInsightState;
			}

            protected override Multiplayer CreateMultiplayer()
            {
	            // Multiplayer and BigDB share this one LogoutChannel, so a ConstantError set on it
	            // affects both.
	            return new MultiplayerImpl(channel);
            }

            protected override BigDB CreateBigDB()
			{
				return new BigDBImpl(channel);
			}
        }
        public static string ApiServerHost { get { return apiServerHost; } set { apiServerHost = value; } }
        public static bool UseSecureApiRequests { get { return useSecureApiRequests; } }
        private static string apiServerHost;
        private static bool useSecureApiRequests;
		private static Action<string> logFunction;
		private static CreateClientDelegate createClientDelegate;

		public static QuickConnect QuickConnect {
			get {
				// The factory drops partnerId, passes false for the social network flag, and gives
				// each client its own new channel.
				return new QuickConnectImpl(GetChannel(), (gameId, gameFSRedirectMap, token, connectUserId, showBranding, partnerId, playerInsightState) => new ClientImpl(GetChannel(), gameId, gameFSRedirectMap, token, connectUserId, showBranding, false, playerInsightState));
			}
		}
	}
}
