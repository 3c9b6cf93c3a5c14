/*
 * A popup base that only exposes the label that holds its message.
 */
using Caves.UI.Popups;
using UnityEngine;

public class WinPopupNoButtons : WinNGUIElement
{
    public UILabel PopupText;
}
