using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NodeCanvas.Framework;
using Opencoding.CommandHandlerSystem;
using PlayerIOClient;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: the engine's part for the game. It points the back-end client at the API, opens the first
    /// scene (ApplicationInitializer, which loads "Main" and starts the application) and runs frames at 60 a
    /// second until the game quits or Ctrl+C (which pauses the application first). Lines typed on standard input
    /// go to the debug console between frames. The game's own log lines and each graph event (the graphs are
    /// absent) are what it prints.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string api = "127.0.0.1:8090";
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CavesGame");
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 < args.Length && args[i] == "--api")
                    api = args[i + 1];
                else if (i + 1 < args.Length && args[i] == "--data")
                    data = args[i + 1];
                else
                {
                    Console.Error.WriteLine("Usage: Example [--api <host:port>] [--data <folder>]");
                    return 2;
                }
            }

            PlayerIO.ApiServerHost = api;
            EngineLoop.Reset(data);
            Graph.EventSent += e => Console.WriteLine("[graph] " + e);
            MainScene.Register();
            Console.WriteLine("start: back-end API " + api + ", data " + data + "; type console commands, Ctrl+C to stop");

            var lines = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Enqueue(line);
            }) { IsBackground = true }.Start();
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };

            // The first scene: ApplicationInitializer on a new GameObject.
            MainScene.BuildStart();
            var clock = Stopwatch.StartNew();
            long frames = 0;
            while (!stop.IsSet && !EngineLoop.QuitRequested)
            {
                EngineLoop.Frame(1f / 60f);
                frames++;
                string line;
                while (lines.TryDequeue(out line))
                    CommandHandlers.Execute(line);
                long wait = frames * 1000 / 60 - clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
            }
            // Ctrl+C is the user leaving the game: the application is paused first, as on a phone.
            if (stop.IsSet)
                EngineLoop.Pause(true);
            return 0;
        }
    }
}
