/*
 * When clicked, players at cave 1 or lower trigger a global OnChatBlocked event instead of the
 * chat. Everyone else gets the localized chat link opened in the web view.
 */
using UnityEngine;

namespace Caves.UI.Helpers
{
    public class ChatOpener : MonoBehaviour
    {
        public void OnClick()
        {
            if (User.I.caveCurrent <= 1)
            {
                NodeCanvas.Framework.Graph.SendGlobalEvent("OnChatBlocked");
            }
            else
            {
                ApplicationManager.AM.I.WebViewManager.ShowInWebView(Localization.Get("CHAT_LINK"));
            }
        }
    }
}
