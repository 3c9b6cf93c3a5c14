// Stand-in for the game's back-end and game server together: starts the web API and the room server on loopback.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using PlayerIOClient.Internal;
using ServersideGameCode.Settings;

namespace Backend
{
    /// <summary>
    /// The web API on 127.0.0.1:apiPort (0 picks a free port, see ApiPort) and the room server on
    /// 127.0.0.1:8184, over one BigDB seeded from dataFolder (default: the data folder beside the
    /// program). Each request answered is printed as one line through Log.
    /// </summary>
    public sealed class Server : IDisposable
    {
        internal readonly Db Db;
        internal readonly Accounts Accounts;
        internal readonly Boards Boards;
        internal readonly Random Random = new Random();
        internal Action<string> Log = Console.WriteLine;

        internal GameSettings GameSettings { get; private set; }

        /// <summary>
        /// The ScoreSettings object of the game settings, as ScoreChecker reads it.
        /// </summary>
        internal PlayerIOClient.DatabaseObject ScoreSettingsObject { get; private set; }

        readonly ApiServer api;
        readonly RoomServer rooms;

        public Server(int apiPort, string dataFolder = null)
        {
            Db = Db.Load(dataFolder ?? Path.Combine(AppContext.BaseDirectory, "data"));
            Accounts = new Accounts(Db);
            Boards = new Boards(this);
            api = new ApiServer(apiPort, Db, Accounts, line => Log(line));
            rooms = new RoomServer(this);
        }

        public int ApiPort
        {
            get { return api.Port; }
        }

        /// <summary>
        /// The tournament settings as the game reads them, from their object at the time of asking.
        /// </summary>
        internal TournamentSettings Tournament
        {
            get { return new TournamentSettings(SettingsObject(Boards.TournamentKey)); }
        }

        internal PlayerIOClient.DatabaseObject SettingsObject(string key)
        {
            lock (Db)
                return BigDBImpl.ToDatabaseObject(null, Boards.Settings, DbJson.ToWire(key, Db.Get(Boards.Settings, key)));
        }

        /// <summary>
        /// Reads the settings with the game's own readers (a bad data file fails here), then listens.
        /// </summary>
        public void Start()
        {
            PlayerIOClient.DatabaseObject settings = SettingsObject("GameSettings");
            GameSettings = new GameSettings(settings);
            ScoreSettingsObject = settings.GetObject("ScoreSettings");
            Boards.StartSeedTournament();
            rooms.Start();
            api.Start();
            Log("back-end stand-in: API on http://127.0.0.1:" + ApiPort + "/api, rooms on 127.0.0.1:" + RoomServer.Port);
        }

        public void Dispose()
        {
            api.Stop();
            rooms.Stop();
        }
    }
}
