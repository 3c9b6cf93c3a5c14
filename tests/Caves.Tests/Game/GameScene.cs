using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Caves.Tests.Game
{
    /// <summary>
    /// The "Main" scene as the start builds it (example/MainScene), opened without starting the application.
    /// </summary>
    internal static class GameScene
    {
        public static void Build(string name)
        {
            EngineLoop.Reset(Path.Combine(Path.GetTempPath(), "caves-tests-" + name));
            Example.MainScene.Register();
            SceneManager.LoadScene("Main");
            EngineLoop.Frame();
        }
    }
}
