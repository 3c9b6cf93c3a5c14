/*
 * Holds a room's type, id, online user count and data dictionary.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
	public class RoomInfo
	{
		private String _roomType;
		private String _roomId;
		Int32 _onlineUsers;
		private Dictionary<String, String> _data;
	}
}
