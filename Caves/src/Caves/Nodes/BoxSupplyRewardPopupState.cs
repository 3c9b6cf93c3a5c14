/*
 * Popup state that fills the supply box reward popup with the box result from its blackboard
 * parameter before the base class shows it.
 */
using Caves.SupplyBox;
using Caves.UI.Popups;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State/Popups")]
    public class BoxSupplyRewardPopupState : BaseParametrizedPopup<WinPopupSupplyBoxReward>
    {
        public BBParameter<SupplyBoxResult> Result;

        protected override void InitPopup()
        {
            Popup.value.Init(Result.value);
        }
    }
}
