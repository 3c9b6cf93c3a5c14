namespace Caves.UI.Popups
{
    /// <summary>
    /// A popup with a title and a text. Both are looked up as localization keys; text that is no
    /// key comes back unchanged, so ready-made text can be passed too.
    /// </summary>
    public class WinSimplePopup : WinNGUIElement
    {
        public UILabel Title;
        public UILabel Label;

        public void SetPopup(string title, string label)
        {
            Title.text = Localization.Get(title);
            Label.text = Localization.Get(label);
        }
    }
}
