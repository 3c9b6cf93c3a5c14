extern alias backend;
using System;
using System.IO;
using System.Linq;
using Example;
using NodeCanvas.Framework;
using PlayerIOClient;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Caves.Tests.Start
{
    // The start as example/ runs it: its scenes (MainScene) and its stand-in for the absent graph (AbsentGraph),
    // from ApplicationInitializer with empty PlayerPrefs, against the back-end stand-in in-process.
    public abstract class StartSession : IDisposable
    {
        protected backend::Backend.Server _server;

        protected StartSession()
        {
            EngineLoop.Reset(Path.Combine(Path.GetTempPath(), "caves-tests-start-" + Guid.NewGuid().ToString("N")));
            MainScene.Register();
            Graph.EventLog.Clear();
            // No back-end until a test starts one: nothing listens on port 1.
            PlayerIO.ApiServerHost = "127.0.0.1:1";
            MainScene.BuildStart();
        }

        public void Dispose()
        {
            // The session ends through the game's reload screen (build index 1): it disconnects, stops the managers
            // and drops the singletons.
            SceneManager.LoadScene(1);
            EngineLoop.Frame();
            if (_server != null)
                _server.Dispose();
            PlayerIO.ApiServerHost = null;
        }

        protected void StartBackend()
        {
            _server = new backend::Backend.Server(0);
            _server.Log = line => { };
            _server.Start();
            PlayerIO.ApiServerHost = "127.0.0.1:" + _server.ApiPort;
        }

        // The events of this session: one sent to an earlier session's FSM (its connection closing late) is left out.
        protected static GraphEvent[] Events()
        {
            return Graph.EventLog.Where(e => e.Global || e.Owner).ToArray();
        }

        // Runs frames until one of the events is sent.
        protected static GraphEvent RunUntil(params string[] names)
        {
            Func<GraphEvent> found = () => Events().FirstOrDefault(e => names.Contains(e.Name));
            Assert.True(EngineLoop.RunUntil(() => found() != null, 3000), "no " + string.Join("/", names) + " in " + string.Join(", ", Graph.EventLog));
            return found();
        }
    }
}
