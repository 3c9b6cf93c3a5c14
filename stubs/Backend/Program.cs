// Stand-in for the game's back-end: the console program that runs Backend.Server until Enter or Ctrl+C.
using System;
using System.Threading;

namespace Backend
{
    public static class Program
    {
        /// <summary>
        /// Options: --port &lt;n&gt; for the web API (default 8090), --data &lt;folder&gt; for the
        /// seed files (default: data beside the program).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 8090;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--data")
                    data = args[i + 1];
                else
                {
                    Console.Error.WriteLine("Usage: Backend [--port <n>] [--data <folder>]");
                    return 2;
                }
            }
            using (var server = new Server(port, data))
            {
                server.Start();
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.Wait();
            }
            return 0;
        }
    }
}
