/*
 * Scene object that gives the game access to one purchase manager. The manager is static, so it is
 * created on the first Awake and kept for later instances.
 */
using UnityEngine;

namespace Caves.InApps
{
    public class InAppBehaviour : MonoBehaviour
    {
        private static InAppManager _inAppManager;
        private static InAppBehaviour _instance;

        public InAppManager InAppManager
        {
            get { return _inAppManager; }
        }
        
        public void Awake()
        {
            _instance = this;

            if (_inAppManager == null)
            {
                _inAppManager = new InAppManager();
            }
        }

        
        public static InAppBehaviour I
        {
            get
            {                
                // Null until an instance has run Awake; after that, the latest instance.
                return _instance;
            }
        }
    }
}
