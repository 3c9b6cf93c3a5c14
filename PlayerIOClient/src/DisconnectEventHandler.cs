/*
 * Delegate for disconnect notifications, which pass the sender object and a message string.
 */
using System;

namespace PlayerIOClient
{
	public delegate void DisconnectEventHandler(Object sender, String message);
}
