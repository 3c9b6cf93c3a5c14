// Stand-in for the engine's SceneManager: a scene is the builder registered with EngineLoop.RegisterScene; loads happen at the next frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            return EngineLoop.RequestScene(sceneName, op) ? op : null;
        }

        static string NameOf(int buildIndex) { return EngineLoop.SceneName(buildIndex) ?? "#" + buildIndex; }
    }
}
