/*
 * Loads prefabs and audio clips from Unity Resources and caches each under its full path, so
 * repeated requests reuse the loaded asset. A path with no asset throws NotFoundResourceException
 * instead of returning null. Init loads the EmbedProvider asset and must run before Embed is read.
 * Uninit empties both caches and drops Embed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Caves.ApplicationManager.ResourceManagement
{
    public class ResourceManager : IManager
    {
        /// <summary>
        /// Keys are full Resources paths; when reached through InstantiateUi they include the "UI/"
        /// prefix.
        /// </summary>
        private Dictionary<string, GameObject> _prefabCache = new Dictionary<string, GameObject>();
        private Dictionary<string, AudioClip> _audioClipsCache = new Dictionary<string, AudioClip>();

        public EmbedProvider Embed { get; private set; }

        public void Init()
        {
            // Resources.Load returns null when no asset named "Embed" exists, and no check
            // follows.
            Embed = Resources.Load<EmbedProvider>("Embed");
        }

        public void Uninit()
        {
            _prefabCache.Clear();
            _audioClipsCache.Clear();
            Embed = null;
        }

        public T InstantiateUi<T>(string path) where T : WinNGUIElement
        {
            // New UI is parented under the scene object named "NGUIRoot". Copying the prefab's
            // localPosition keeps its authored offset inside that root.
            GameObject prefab = GetPrefab("UI/" + path);
            GameObject root = GameObject.Find("NGUIRoot");
            GameObject instance = NGUITools.AddChild(root, prefab);
            instance.transform.localPosition = prefab.transform.localPosition;
            T winElement = instance.GetComponentInChildren<T>();
            // The window starts hidden.
            winElement.visible = false;
            return winElement;
        }

		/// <summary>
		/// Unlike the overload above, T has no constraint, the caller picks the parent, and only
		/// the instance's root object is searched for T.
		/// </summary>
		public T InstantiateUi<T>(string path, GameObject parent)
		{
			GameObject prefab = GetPrefab("UI/" + path);
			GameObject instance = NGUITools.AddChild(parent, prefab);
			return instance.GetComponent<T>();
		}

        public GameObject GetPrefab(string path)
        {
            GameObject prefab;

            if (!_prefabCache.TryGetValue(path, out prefab))
            {
                prefab = Resources.Load<GameObject>(path);
                // Failed loads are not cached, so each retry asks Resources again before throwing.
                if (prefab == null)
                    throw new NotFoundResourceException(path);

                _prefabCache.Add(path, prefab);
            }

            return prefab;
        }

        public AudioClip GetAudioClip(string path)
        {
            // The prefix is added before the cache lookup, so cache keys include "Sounds/".
            path = "Sounds/" + path;
            AudioClip clip;

            if (!_audioClipsCache.TryGetValue(path, out clip))
            {
                clip = Resources.Load<AudioClip>(path);
                if (clip == null)
                    throw new NotFoundResourceException(path);

                _audioClipsCache.Add(path, clip);
            }

            return clip;
        }
    }
}
