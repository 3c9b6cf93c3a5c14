using UnityEngine;

namespace Caves.UI.MainMenu
{
    /// <summary>
    /// After the base show handling, runs EnvelopContent again so the footer is refitted every time
    /// it appears.
    /// </summary>
    public class WinMenuFooter : WinNGUIElement
    {
        [SerializeField]
        private EnvelopContent _envelopContent;

        public override void OnShow()
        {
            base.OnShow();

            _envelopContent.Execute();
        }
    }
}
