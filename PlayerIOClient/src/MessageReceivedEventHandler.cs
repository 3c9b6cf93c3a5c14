/*
 * Delegate for handlers that receive a Message along with its sender.
 */
using System;

namespace PlayerIOClient
{
	public delegate void MessageReceivedEventHandler(Object sender, Message e);
}
