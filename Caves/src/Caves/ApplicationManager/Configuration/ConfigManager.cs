/*
 * Loads the build's configuration asset from Resources and exposes its server choice, server
 * version, game size and the game key that follows from the server.
 */
using UnityEngine;

namespace Caves.ApplicationManager.Configuration
{
    public class ConfigManager : IManager
    {
        private ConfigSettings _configSettings;
        
        public ConfigManager()
        {
            // Loaded in the constructor rather than in Init so GameManager can read GameWidth and
            // GameHeight while AppManager is still constructing managers; if the asset is missing
            // this stays null and every property then throws.
            _configSettings = Resources.Load<ConfigSettings>("ConfigSettings");
            Application.targetFrameRate = 60;
        }

        public void Init()
        {
            
        }

        public void Uninit()
        {
            
        }

        public Server Server
        {
            get { return _configSettings.Server; }
        }

        public int ServerVersion
        {
            get { return _configSettings.ServerVersion; }
        }

        public string CavesKey
        {
            get
            {
                // Staging and Local share the staging key; every other Server value gets the
                // production key.
                return (Server != Server.Staging && Server != Server.Local) ? "your-production-game-id" : "your-staging-game-id";
            }
        }
        
        public int GameWidth
        {
            get { return _configSettings.GameWidth; }
        }

        public int GameHeight
        {
            get { return _configSettings.GameHeight; }
        }
    }
}
