namespace Caves.UI
{
    /// <summary>
    /// A part of a window that WinNGUIElement tells when the window is hidden.
    /// </summary>
    public interface IOnHideListener
    {
        void OnHide();
    }
}
