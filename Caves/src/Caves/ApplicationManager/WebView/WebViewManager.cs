using UnityEngine;

namespace Caves.ApplicationManager.WebView
{
    /// <summary>
    /// Shows a single UniWebView with a processing indicator, and closes it on load failure or when
    /// the app is paused.
    /// </summary>
    public class WebViewManager : IManager
    {
        private GameObject _webViewGO;
        private UniWebView _currentWebView;

        public void ShowInWebView(string url)
        {
            // A new component is added on every call and destroyed when it closes; IsOpened reflects
            // only the most recent one.
            _currentWebView = _webViewGO.AddComponent<UniWebView>();
            // The insets are a small margin based on screen size. For example, at 1080 x 1920 the
            // margins are 21 and 38 px, with a right margin of 32 px.
            _currentWebView.insets = new UniWebViewEdgeInsets((int)(Screen.height * 0.02f), (int)(Screen.width * 0.02f), (int)(Screen.height * 0.02f), (int)(Screen.width * 0.03f));
            _currentWebView.OnLoadComplete += OnLoadComplete;
            _currentWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            _currentWebView.url = url;
            _currentWebView.Load();

            // The indicator is hidden in OnWebViewClosed when the view closes by any path.
            AnimationUtils.I.showProcessing();
        }

        private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
        {
            if (success)
            {
                webView.Show();
            }
            else
            {
                Debug.LogWarning("Something wrong in webview loading: " + errorMessage);
                ForceClose();
            }
        }

        private bool OnWebViewShouldClose(UniWebView webView)
        {
            OnWebViewClosed();
            // Returning true lets UniWebView close the view.
            return true;
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused && IsOpened)
            {
                ForceClose();
            }
        }

        private void OnWebViewClosed()
        {
            AnimationUtils.I.hideProcessing();
            Object.Destroy(_currentWebView);
            _currentWebView = null;
        }

        public void ForceClose()
        {
            // Throws when nothing is open; callers check IsOpened first.
            _currentWebView.Hide();
            OnWebViewClosed();
        }

        public bool IsOpened
        {
            get { return _currentWebView != null; }
        }

        public void Init()
        {
            _webViewGO = new GameObject("WebViewManager");
        }

        public void Uninit()
        {
            Object.Destroy(_webViewGO);
        }
    }
}
