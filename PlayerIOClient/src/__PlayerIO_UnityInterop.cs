/*
 * Creates on first use one persistent, uniquely named GameObject carrying this component, and
 * records its scene path. It forwards JavascriptPlayerIOCallback input strings to the browser
 * bridge.
 */
using System;
using UnityEngine;

public class __PlayerIO_UnityInterop : MonoBehaviour
{
    static __PlayerIO_UnityInterop instance;

    public static __PlayerIO_UnityInterop Get()
    {
        // The instance is made only while the static field is null. A destroyed object also
        // compares equal to null under Unity, so it would be created again.
        if (instance == null)
        {
            var ownChild = new GameObject("PlayerIO-" + Guid.NewGuid().ToString().Replace("-", ""));
            DontDestroyOnLoad(ownChild);
            ownChild.AddComponent(typeof(__PlayerIO_UnityInterop));
            instance = ownChild.GetComponent<__PlayerIO_UnityInterop>();

            var go = ownChild;
            // The new object has no parent, so Path is "/" followed by its name.
            instance.Path = "/" + go.name;
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
                instance.Path = "/" + go.name + instance.Path;
            }
        }
        return instance;
    }

    public string Path { get; private set; }

    public void JavascriptPlayerIOCallback(string input)
    {
        PlayerIOClient.Internal.__PlayerIO_Browser.JavascriptPlayerIOCallback(input);
    }
}
