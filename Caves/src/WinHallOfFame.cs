/*
 * A window that fills the inherited grid with the hall-of-fame leaderboard list in the Hall2 state
 * before the base show logic runs.
 */
using ServersideGameCode.ServerMessages.RequestsWithResponses;
using UnityEngine;
using Caves.src;
using Caves;

public class WinHallOfFame : WinTournamentBase
{
    public override void OnShow()
    {
        Leaderboard.addListHall(_grid.gameObject, LeaderboardHallState.Hall2);
        base.OnShow();
    }
}
