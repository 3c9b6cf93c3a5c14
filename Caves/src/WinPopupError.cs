/// <summary>
/// Shows an error popup whose text is the localization of the upper-cased error key.
/// </summary>
public class WinPopupError : WinPopupNoButtons
{
    public void SetError(string error)
    {
        PopupText.text = Localization.Get(error.ToUpperInvariant());
    }
}
