/*
 * Popup state whose localized label has each "###" replaced by the user's current energy, e.g.
 * "Energy: ###" becomes "Energy: 3".
 */
using Caves;
using Caves.Energy;
using ParadoxNotion.Design;

namespace Caves.Nodes.Popups
{
    [Category("Caves State/Popups")]
    public class EnergyStatusPopup : Popup
    {
        protected override void InitPopup()
        {
            SimplePopup.value.SetPopup(Title.value, Localization.Get(Label.value).Replace("###", User.I.EnergySystem.Energy.Energy.ToString()));
        }
    }
}
