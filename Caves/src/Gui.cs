using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Creates the NGUI windows and shows or hides them, at once or animated. Showing sets the window
/// visible and then calls OnShow; hiding calls OnHide and then sets it invisible. An animated hide
/// finishes only when its tween ends, and is dropped if the window was shown or hidden again since.
/// </summary>
public static class Gui
{
    /// <summary>
    /// Counts every show and hide per window, so a hide whose tween ends late can tell that a newer
    /// call has taken over the window.
    /// </summary>
    private static Dictionary<WindowElementBase, int> _changes = new Dictionary<WindowElementBase, int>();

    /// <summary>
    /// Instantiates the prefab under the NGUIRoot object, keeps the prefab's local position and
    /// returns its window component hidden.
    /// </summary>
    public static T createWindowNGUIWithoutRegister<T>(GameObject prefab) where T : WinNGUIElement
    {
        GameObject root = GameObject.Find("NGUIRoot");
        GameObject instance = NGUITools.AddChild(root, prefab);
        instance.transform.localPosition = prefab.transform.localPosition;
        // The window component may sit below the root of the prefab.
        T window = instance.GetComponentInChildren<T>();
        window.visible = false;
        return window;
    }

    public static void show(WindowElementBase window)
    {
        NextChange(window);
        window.alpha = 1;
        window.scaleX = 1;
        window.scaleY = 1;
        Open(window);
    }

    public static void hide(WindowElementBase window)
    {
        NextChange(window);
        Close(window);
    }

    /// <summary>
    /// A pop-in for popups: the window grows from half size while it fades in.
    /// </summary>
    public static void animatedShow(WindowElementBase window, double time)
    {
        NextChange(window);
        window.alpha = 0;
        window.scaleX = 0.5;
        window.scaleY = 0.5;
        Open(window);

        Dictionary<string, double> to = new Dictionary<string, double>();
        to["alpha"] = 1;
        to["scaleX"] = 1;
        to["scaleY"] = 1;
        Tweener.addTween(window, to, time, 0, Ease.OutBack);
    }

    public static void animatedHide(WindowElementBase window, double time)
    {
        int change = NextChange(window);

        Dictionary<string, double> to = new Dictionary<string, double>();
        to["alpha"] = 0;
        to["scaleX"] = 0.5;
        to["scaleY"] = 0.5;
        Tweener.addTween(window, to, time, 0, Ease.InQuad, delegate { CloseIfUnchanged(window, change); });
    }

    /// <summary>
    /// The window is visible at once with alpha 0 and fades in after the delay.
    /// </summary>
    public static void animationShowFade(WindowElementBase window, double time, double delay = 0)
    {
        NextChange(window);
        window.alpha = 0;
        window.scaleX = 1;
        window.scaleY = 1;
        Open(window);

        Dictionary<string, double> to = new Dictionary<string, double>();
        to["alpha"] = 1;
        Tweener.addTween(window, to, time, delay, Ease.Linear);
    }

    /// <summary>
    /// The window stays as it is for the delay, fades out and is hidden at the end of the fade.
    /// </summary>
    public static void animationHideFade(WindowElementBase window, double time, double delay = 0)
    {
        int change = NextChange(window);

        Dictionary<string, double> to = new Dictionary<string, double>();
        to["alpha"] = 0;
        Tweener.addTween(window, to, time, delay, Ease.Linear, delegate { CloseIfUnchanged(window, change); });
    }

    private static int NextChange(WindowElementBase window)
    {
        int change;
        _changes.TryGetValue(window, out change);
        change++;
        _changes[window] = change;
        return change;
    }

    private static void Open(WindowElementBase window)
    {
        window.visible = true;
        window.TryToTrack();
        window.OnShow();
    }

    private static void Close(WindowElementBase window)
    {
        window.OnHide();
        window.visible = false;
    }

    private static void CloseIfUnchanged(WindowElementBase window, int change)
    {
        // A window destroyed meanwhile compares equal to null.
        if (window == null || _changes[window] != change)
        {
            return;
        }
        Close(window);
    }
}
