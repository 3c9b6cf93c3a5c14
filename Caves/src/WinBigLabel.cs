/*
 * A window that only exposes one label whose text other code sets.
 */
using UnityEngine;

public class WinBigLabel : WinNGUIElement
{
    public UILabel label;
}
