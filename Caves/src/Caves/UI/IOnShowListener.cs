namespace Caves.UI
{
    /// <summary>
    /// A part of a window that WinNGUIElement tells when the window is shown.
    /// </summary>
    public interface IOnShowListener
    {
        void OnShow();
    }
}
