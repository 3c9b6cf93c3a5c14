/*
 * Keeps itself alive while "Main" loads asynchronously, then initializes the AM instance and
 * destroys itself. Without DontDestroyOnLoad, the scene change would remove this object and end
 * the coroutine before initialization.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Caves.System.Reload
{
    /// <summary>
    /// Simple one to start application.
    /// </summary>
    public class ApplicationInitializer : MonoBehaviour
    {
        private IEnumerator Start()
        {
            DontDestroyOnLoad(gameObject);
            yield return SceneManager.LoadSceneAsync("Main");

            ApplicationManager.AM.InitInstance();
            Destroy(gameObject);
        }
    }
}
