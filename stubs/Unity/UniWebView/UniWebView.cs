// Stand-in for UniWebView 2's web view component: there is no browser; a Load completes the next frame and Show records the page shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    /// <summary>The view whose page is shown; null once hidden.</summary>
    public static UniWebView StandInShown;

    public event LoadCompleteDelegate OnLoadComplete;

    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public string url;

    private bool _loading;

    public void Load()
    {
        _loading = true;
    }

    public void Show()
    {
        StandInShown = this;
        Debug.Log("web view shows " + url);
    }

    public void Hide()
    {
        if (StandInShown == this)
        {
            StandInShown = null;
        }
    }

    /// <summary>The user's close: asked of OnWebViewShouldClose, as the plug-in does.</summary>
    public void StandInUserClose()
    {
        var handlers = OnWebViewShouldClose;
        if (handlers == null || handlers(this))
        {
            Hide();
        }
    }

    private void Update()
    {
        if (!_loading)
        {
            return;
        }
        _loading = false;
        var handlers = OnLoadComplete;
        if (handlers != null)
        {
            handlers(this, true, null);
        }
    }
}
