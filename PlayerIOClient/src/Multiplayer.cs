using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	public abstract class Multiplayer 
	{
		public abstract void CreateJoinRoom(String roomId, String roomType, Boolean visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);

		#region Advanced Configuration

		/// <summary>
		/// Gets or sets the development server endpoint
		/// </summary>
		public ServerEndpoint DevelopmentServer { get; set; }

		/// <summary>
		/// Nothing in this class assigns these fields, so the getters return their defaults, null
		/// and false.
		/// </summary>
		public GameServerEndpointFilterDelegate GameServerEndpointFilter { 
			get { return _gameServerEndpointFilter; }
		}

		/// <summary>
		/// Signals if secure connections should be used when connecting to the game server
		/// </summary>
		public Boolean UseSecureConnections {
			get { return _useSecureConnections; }
		}

        #endregion

		private GameServerEndpointFilterDelegate _gameServerEndpointFilter;
		private bool _useSecureConnections;
    }
}
