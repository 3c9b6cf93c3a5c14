using UnityEngine;

/// <summary>
/// The full tournament board: the current table in the main grid and the previous tournament's
/// table below it.
/// </summary>
public class WinTournament : WinTournamentBase
{
    [SerializeField] private UIGrid _gridPrevious;

    public override void OnShow()
    {
        Leaderboard.addList(_grid.gameObject, LeaderboardState.Current);
        Leaderboard.addList(_gridPrevious.gameObject, LeaderboardState.Previous);
        _gridPrevious.Reposition();
        base.OnShow();
    }

    public override void OnHide()
    {
        NGUITools.DestroyChildrenMod(_gridPrevious.transform);
        base.OnHide();
    }
}
