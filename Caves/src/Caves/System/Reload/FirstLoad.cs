/*
 * Loads the scene named Main as soon as its object awakes, replacing the current scene.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.SceneManagement;
 
namespace Caves.System.Reload
{
    [ExcludeFromCodeCoverage]
    public class FirstLoad : MonoBehaviour
    {
        void Awake()
        {
            SceneManager.LoadScene("Main");
        }
    }
}
