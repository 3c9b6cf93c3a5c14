/*
 * Subscribes a handler to one message type on a PlayerIO connection and can later unsubscribe it.
 * Each handler is wrapped in a filter on the message type. The wrapper is stored under its
 * connection, type and handler, so removal can find it and detach exactly that wrapper.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using Message = PlayerIOClient.Message;

public static class ConnectionExtensions
{
    private static Dictionary<HandlerKey, MessageReceivedEventHandler> _connectionsHandlers =
        new Dictionary<HandlerKey, MessageReceivedEventHandler>();

    public delegate void ExtensionMessageReceived(Message e);

    public static void addMessageHandler(this Connection connection, string type, ExtensionMessageReceived handler)
    {
        MessageReceivedEventHandler messageHandler = (sender, m) =>
        {
            if (m.Type == type)
            {
                handler(m);
            }
        };

        connection.OnMessage += messageHandler;
        
        // Adding the same connection, type and handler twice throws, because that key already
        // exists.
        _connectionsHandlers.Add(new HandlerKey { Connection = connection, Type = type, Handler = handler }, messageHandler);                
    }

    public static void removeMessageHandler(this Connection connection, string type, ExtensionMessageReceived handler)
    {
        // The struct key compares by field values, so a delegate equal to the original, with the
        // same method and target, finds the entry.
        var key = new HandlerKey { Connection = connection, Type = type, Handler = handler};
        
        MessageReceivedEventHandler messageHandler;
        if (_connectionsHandlers.TryGetValue(key, out messageHandler))
        {
            connection.OnMessage -= messageHandler;
            _connectionsHandlers.Remove(key);
        }
        else
        {
            Debug.LogError("NOT FOUND SUBSCRIBE FOR " + type);
        }        
    }

    private struct HandlerKey
    {
        public Connection Connection;
        public string Type;
        public ExtensionMessageReceived Handler;
    }
}
