/*
 * Inspector-edited asset holding server and game-size settings, read by ConfigManager from
 * Resources.
 */
using UnityEngine;

namespace Caves.ApplicationManager.Configuration
{
    [CreateAssetMenu]
    public class ConfigSettings : ScriptableObject
    {
        public Server Server;

        public int ServerVersion;
        
        public int GameWidth;

        public int GameHeight;
    }
}
