/*
 * MonoBehaviour that turns Unity's per-frame Update and OnApplicationPause callbacks into C#
 * events for the managers.
 */
using System;
using UnityEngine;
using Caves.ApplicationManager.Provider.Interfaces;

namespace Caves.ApplicationManager.Provider.Unity
{
    public class UnityProvider : MonoBehaviour, IUpdatePrivider, IApplicationPauseProvider
    {
        public event Action EventUpdate;
        public event Action<bool> EventApplicationPause;

        public void Update()
        {
            // With no subscribers the event is null, so the check avoids a NullReferenceException.
            if (EventUpdate != null)
            {
                EventUpdate();
            }
        }

        public void OnApplicationPause(bool pause)
        {
            if (EventApplicationPause != null)
            {
                EventApplicationPause(pause);
            }
        }
    }
}
