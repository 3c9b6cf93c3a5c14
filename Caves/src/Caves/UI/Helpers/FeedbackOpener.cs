/*
 * Opens the localized feedback link when clicked, hides the feedback marker and saves a flag.
 * OnShow reads that flag, so the marker appears on each show until the link has been opened once.
 */
using Caves.ApplicationManager;
using UnityEngine;

namespace Caves.UI.Helpers
{
    public class FeedbackOpener : MonoBehaviour, IOnShowListener
    {
        private const string Key = "FeedbackWasOpened";

        [SerializeField]
        private GameObject _feedbackWord;

        public void OnClick()
        {
            AM.I.WebViewManager.ShowInWebView(Localization.Get("FEEDBACK_LINK"));
            _feedbackWord.gameObject.SetActive(false);
            AM.I.SaveManager.WriteBool(Key, true);
        }

        public void OnShow()
        {
            _feedbackWord.gameObject.SetActive(!AM.I.SaveManager.ReadBool(Key, false));
        }
    }
}
