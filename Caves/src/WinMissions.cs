/*
 * The missions window. A fixed set of in-progress slots is hidden and then handed to
 * Mission.I.addListCurrent. Completed missions are added as children of a grid, and that grid is
 * destroyed on hide and refilled on Redraw. The scroll view is reset to its start each time the
 * window is shown.
 */
using ServersideGameCode;
using ServersideGameCode.Mission;
using UnityEngine;

public class WinMissions : WinNGUIElement
{
    [SerializeField]
    private UILabel _resetPrice;

    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private UIScrollView _scrollView;

    public MissionInProgressInfo[] missionsInProgress;
    public GameObject allMissionIsDone;
    public UILabel MissionsEmptyLabel;

    public override void OnShow()
    {
        Draw();
        _scrollView.ResetPosition();
        base.OnShow();
    }

    public override void OnHide()
    {
        NGUITools.DestroyChildrenMod(_grid.transform);
        base.OnHide();
    }

    public void Redraw()
    {
        NGUITools.DestroyChildrenMod(_grid.transform);
        Draw();
    }

    private void Draw()
    {

        // Every slot is hidden before addListCurrent runs, so each draw starts with none of them
        // visible.
        foreach (var mipInfo in missionsInProgress)
        {
            NGUITools.SetActive(mipInfo.gameObject, false);
        }
        
        var anyInProgress = Mission.I.addListCurrent(missionsInProgress);
        // The all-done marker shows when addListCurrent reports that no mission is in progress.
        NGUITools.SetActive(allMissionIsDone, !anyInProgress);

        _resetPrice.text = Mission.RESET_COST.ToString();
        bool isCompleted = Mission.I.addListComplete(_grid.gameObject);
        // The empty label shows when addListComplete returns false.
        NGUITools.SetActive(MissionsEmptyLabel.gameObject, !isCompleted);
        
        _grid.Reposition();
    }
}
