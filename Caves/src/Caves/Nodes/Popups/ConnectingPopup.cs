/*
 * Loading popup whose first text depends on a saved counter, while later text rotates through the
 * inherited tip timer.
 */
using ParadoxNotion.Design;

namespace Caves.Nodes.Popups
{
    [Category("Caves State/Popups")]
    public class ConnectingPopup : LoadingPopup
    {
        private const int ShowTip5Count = 5;

		protected override void InitPopup()
		{
		    // While the saved count is at most 5, the label key gets "5" appended (label "X" reads
		    // key "X5") and the count rises; after that a random tip is shown.
		    if (Caves.ApplicationManager.AM.I.SaveManager.InfoTip5Count <= ShowTip5Count)
		    {
                SimplePopup.value.SetPopup(Title.value, Localization.Get(Label.value + ShowTip5Count));
		        Caves.ApplicationManager.AM.I.SaveManager.InfoTip5Count++;
		    }
		    else
		    {
		        SimplePopup.value.SetPopup(Title.value, GetRandomTip());
		    }
		}
    }
}
