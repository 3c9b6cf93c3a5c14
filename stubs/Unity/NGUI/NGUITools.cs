// Stand-in for NGUI's NGUITools (with the project's DestroyChildrenMod): child creation, activation and destruction helpers.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab as a child of parent, at its origin with no rotation and unit scale, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    /// <summary>A new child of go holding a T widget at the depth.</summary>
    public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        var child = new GameObject(typeof(T).Name);
        Attach(go, child);
        T widget = child.AddComponent<T>();
        widget.depth = depth;
        return widget;
    }

    /// <summary>A new child of go holding a UISprite of the atlas's sprite, at the depth.</summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
    {
        UISprite sprite = AddWidget<UISprite>(go, depth);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>GameObject.SetActive that ignores a null object.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    /// <summary>Sets each direct child of go active or inactive.</summary>
    public static void SetActiveChildren(GameObject go, bool state)
    {
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActive(state);
        }
    }

    /// <summary>Object.Destroy that ignores null.</summary>
    public static void Destroy(Object obj)
    {
        if (obj != null)
        {
            Object.Destroy(obj);
        }
    }

    /// <summary>
    /// The project's variant of DestroyChildren: every child is taken off the parent at once and destroyed at the
    /// end of the frame, so a Reposition and childCount right after see only what is added next.
    /// </summary>
    public static void DestroyChildrenMod(Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}
