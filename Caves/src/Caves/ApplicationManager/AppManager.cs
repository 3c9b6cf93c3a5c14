/*
 * Creates, starts and tears down the app's set of managers, each exposed as a property. Init first
 * makes a persistent UnityProvider object that supplies per-frame updates and pause events. It
 * then constructs every manager in a fixed order, recording each in a list, and only afterwards
 * calls Init on each in that order. Uninit walks the same list backwards and drops every
 * reference, including the server-side settings. Game and tournament settings arrive later from
 * database objects. NotifyAllDataLoaded must come after them, since it lets the leaderboard and
 * notification managers finish setup against that data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Caves;
using Caves.ApplicationManager.Configuration;
using Caves.ApplicationManager.Save;
using Caves.ApplicationManager.WebView;
using Caves.ApplicationManager.ResourceManagement;
using Caves.ApplicationManager.SoundManagement;
using Caves.ApplicationManager.GameManagement;
using Caves.ApplicationManager.Leaderboards;
using Caves.ApplicationManager.Replays;
using Caves.ApplicationManager.Localization;
using Caves.ApplicationManager.Notification;
using Caves.ApplicationManager.Provider.Unity;
using DG.Tweening;

namespace Caves.ApplicationManager
{
    public class AppManager
	{
        #region fields

        // Managers
        private List<IManager> _managers;

        /// <summary>
        /// MonoBehaviour that relays Unity's Update and OnApplicationPause callbacks to the
        /// managers subscribed to it.
        /// </summary>
        private UnityProvider _unityProvider;

        #endregion

        #region Properties
        
        public ServersideGameCode.Settings.GameSettings GameSettings { get; private set; }
        
        public ServersideGameCode.Settings.TournamentSettings TournamentSettings { get; private set; }

        /// <summary>
        /// Set only by NotifyAllDataLoaded and never reset here, not even by Uninit.
        /// </summary>
        public bool AllDataLoaded { get; private set; }
        #endregion

        #region Managers

        public ConfigManager ConfigManager { get; private set; }

        public SaveManager SaveManager { get; private set; }

        public WebViewManager WebViewManager { get; private set; }

        public ResourceManager ResourceManager { get; private set; }
        
        public SoundManager SoundManager { get; private set; }
        
        public GameManager GameManager { get; private set; }

        public LeaderboardManager LeaderboardManager { get; private set; }

        public ReplayManager ReplayManager { get; private set; }

        public LocalizationManager LocalizationManager { get; private set; }

        public NotificationManager NotificationManager { get; private set; }

        #endregion

        #region Constructors

        public AppManager()
        {
            _managers = new List<IManager>();
        }

        #endregion
        
        #region Methods
        
        internal void Init()
        {
            _unityProvider = new GameObject("!UnityProvider").AddComponent<UnityProvider>();
            // Keeps the provider alive across scene loads, so update and pause events continue for
            // the whole session.
            Object.DontDestroyOnLoad(_unityProvider.gameObject);
            
            ConfigManager = new ConfigManager();
            _managers.Add(ConfigManager);

            SaveManager = new SaveManager();
            _managers.Add(SaveManager);

            WebViewManager = new WebViewManager();
            _managers.Add(WebViewManager);
            // WebViewManager hears pause events from construction onward, unlike
            // NotificationManager, which subscribes only once data is loaded.
            _unityProvider.EventApplicationPause += WebViewManager.OnApplicationPause;

            ResourceManager = new ResourceManager();
            _managers.Add(ResourceManager);
            
            SoundManager = new SoundManager();
            _managers.Add(SoundManager);
            
            // Reads the game size from ConfigManager, which works because ConfigManager loads its
            // settings asset in its constructor, before any manager's Init has run.
            GameManager = new GameManager(_unityProvider, ConfigManager.GameWidth, ConfigManager.GameHeight);
            _managers.Add(GameManager);

            LeaderboardManager = new LeaderboardManager();
            _managers.Add(LeaderboardManager);

            ReplayManager = new ReplayManager();
            _managers.Add(ReplayManager);

            LocalizationManager = new LocalizationManager();
			_managers.Add(LocalizationManager);

            NotificationManager = new NotificationManager(_unityProvider);
            _managers.Add(NotificationManager);

            // All managers exist before any Init runs, so an Init may reach other managers through
            // their properties.
            foreach (var manager in _managers)
            {
                manager.Init();
            }
        }

        internal void Uninit()
        {
            // Destroying the provider's object stops further Update and pause callbacks, though
            // Unity carries out the destroy at the end of the frame.
            Object.Destroy(_unityProvider.gameObject);

            foreach (var manager in Enumerable.Reverse(_managers))
            {
                manager.Uninit();
            }

            ConfigManager = null;
            SaveManager = null;
            WebViewManager = null;
            ResourceManager = null;
            SoundManager = null;
            GameManager = null;
            LeaderboardManager = null;
            ReplayManager = null;
            LocalizationManager = null;
            NotificationManager = null;

            _managers = null;
            GameSettings = null;
            TournamentSettings = null;

            // Stops running tweens and clears DOTween so no tween keeps running after shutdown.
            Tweener.StopAll();
            DOTween.Clear(true);
        }
        
        public void InitGameSettings(PlayerIOClient.DatabaseObject dbo)
        {
            GameSettings = new ServersideGameCode.Settings.GameSettings(dbo);
        }
        
        public void InitTournamentSettings(PlayerIOClient.DatabaseObject dbo)
        {
            TournamentSettings = new ServersideGameCode.Settings.TournamentSettings(dbo);
        }

        /// <summary>
        /// LeaderboardManager.InitWithDataReady reads TournamentSettings, so InitTournamentSettings
        /// must have been called first.
        /// </summary>
        public void NotifyAllDataLoaded()
        {
            AllDataLoaded = true;
            LeaderboardManager.InitWithDataReady();
            NotificationManager.InitWithDataReady();
        }

        #endregion
	}
}
