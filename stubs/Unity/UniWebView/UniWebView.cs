// Stand-in for UniWebView 2's web view component: there is no browser; it records its url and Load/Show/Hide calls, and a Load reports failure on the next frame.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Driver: <c>UniWebView.StandInCalls</c> holds every view's calls in order, as "Load url", "Show url",
/// "Hide url". The frame after Load, OnLoadComplete is raised with success false.
/// </summary>
public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public static readonly List<string> StandInCalls = new List<string>();

    public event LoadCompleteDelegate OnLoadComplete;

    /// <summary>Asked when the user closes the page; with no browser nobody does.</summary>
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public string url;

    private bool _loading;

    public void Load()
    {
        StandInCalls.Add("Load " + url);
        _loading = true;
    }

    public void Show()
    {
        StandInCalls.Add("Show " + url);
    }

    public void Hide()
    {
        StandInCalls.Add("Hide " + url);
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
            handlers(this, false, "no browser in this build");
        }
    }
}
