/*
 * The base window class. It maps WindowElementBase's properties onto the NGUI object: visibility
 * toggles the GameObject, alpha goes to the UIRect, scale goes to the transform, and size is read
 * from the UIWidget. OnShow and OnHide notify every show or hide listener found under the object.
 * Subclasses that override Awake call base.Awake so the UIRect used by alpha is cached.
 */
using Caves.System;
using Caves.UI;
using NodeCanvas.StateMachines;
using UnityEngine;

public class WinNGUIElement : WindowElementBase
{
    /// <summary>
    /// Cached in Awake. The alpha setter writes through it, so alpha must not be set before Awake
    /// has run.
    /// </summary>
    protected UIRect _uiRect;

    /// <summary>
    /// Screen analytics are on by default and can be turned off per window in the inspector.
    /// </summary>
    [SerializeField]
    private bool _trackScreenToAnalytics = true;

    public override bool visible
    {
        get
        {
            return _visible;
        }
        set
        {
            _visible = value;
            NGUITools.SetActive(gameObject, _visible);
        }
    }

    public override double alpha
    {
        get
        {
            return _alpha;
        }

        set
        {
            _alpha = value;
            _uiRect.alpha = (float)_alpha;
        }
    }

    public override double scaleX
    {
        get
        {
            return _scaleX;
        }

        set
        {
            _scaleX = value;
            // Both axes are written together with z fixed at 1. For example, scaleX 2 with scaleY
            // 0.5 gives (2, 0.5, 1).
            transform.localScale = new Vector3((float)_scaleX, (float)_scaleY, 1);
        }
    }

    public override double scaleY
    {
        get
        {
            return _scaleY;
        }

        set
        {
            _scaleY = value;
            transform.localScale = new Vector3((float)_scaleX, (float)_scaleY, 1);
        }
    }

    public override double height
    {
        get
        {
            // Read from the UIWidget on each access, not cached.
            return GetComponent<UIWidget>().height;
        }
    }

    public override double width
    {
        get
        {
            return GetComponent<UIWidget>().width;
        }
    }

    public virtual void Awake()
    {
        _uiRect = GetComponent<UIRect>();
    }

    public override void destroy()
    {
        NGUITools.Destroy(gameObject);
    }

    public override void TryToTrack()
    {
        if (_trackScreenToAnalytics)
        {
            // The screen is reported under the GameObject's name.
            Analitika.trackScreen(name);
        }
    }

    public override void OnShow()
    {
        // The true argument includes inactive children, and the search also covers this object, so
        // listeners on hidden parts are notified too.
        foreach (var listener in GetComponentsInChildren<IOnShowListener>(true))
        {
            listener.OnShow();
        }
    }

    public override void OnHide()
    {
        foreach (var listener in GetComponentsInChildren<IOnHideListener>(true))
        {
            listener.OnHide();
        }
    }
}
