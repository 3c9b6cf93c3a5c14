/*
 * The main menu window, which rebuilds its leaderboard grid each time it is shown.
 */
using Caves;
using Caves.src;
using Caves.UI.Parts;
using ServersideGameCode;
using ServersideGameCode.Cups;
using ServersideGameCode.ServerMessages.RequestsWithResponses;
using ServersideGameCode.Skin;
using UnityEngine;

public class WinMenu : WinNGUIElement
{
    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private UILabel _emptyTournamentLabel;

    public override void OnShow()
    {
        UpdateLeaderboards();
        base.OnShow();
    }

    private void UpdateLeaderboards()
    {
        // Old entries are destroyed first so each show starts from an empty grid.
        NGUITools.DestroyChildrenMod(_grid.transform);

        // The empty-tournament label is visible only when there are no leaderboards at all.
        NGUITools.SetActive(_emptyTournamentLabel.gameObject, Registry.I.allLeaderbards.Count == 0);

        Leaderboard.addList(_grid.gameObject, LeaderboardState.MainMenu);
        _grid.Reposition();
    }
}
