/*
 * A window type that adds nothing to the base NGUI window behavior.
 */
namespace Caves.UI
{
    public class WinLeagues : WinNGUIElement
    {
    }
}
