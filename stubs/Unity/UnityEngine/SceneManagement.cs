// Stand-in for the engine's SceneManager: a scene is the builder registered with EngineLoop.RegisterScene; loads happen at the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            return EngineLoop.RequestScene(sceneName, op) ? op : null;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }

        static string NameOf(int buildIndex) { return EngineLoop.SceneName(buildIndex) ?? "#" + buildIndex; }

        internal static void SetActive(string name, int buildIndex) { active = new Scene { name = name, buildIndex = buildIndex }; }

        internal static void Reset() { SetActive("", -1); }
    }
}
