/*
 * Builds NGUI leaderboard rows from player lists held in Registry, and refreshes the current list
 * from PlayerIO BigDB. getLeaderboardsFromServer loads a range whose callback replaces
 * Registry.I.allLeaderbards and stores the user's score in playerScoreCurrent. addList then reads
 * that list or the previous one, together with PlayerPosition and playerScoreCurrent, to lay out
 * reward headers and player cards. SetCupIcon maps a zero-based place to a medal sprite through
 * CupMath, and addListHall separately lists hall-of-fame entries holding at least one cup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Caves.Data;
using Caves.src;
using Caves.UI.Parts;

using PlayerIOClient;

using ServersideGameCode;
using ServersideGameCode.Cups;

public class Leaderboard {
	/// <summary>
	/// One-based index of the first entry in allLeaderbards whose name matches the user, or -1 when
	/// none does; an entry found at index 0 gives 1. It always reads the current list, even when
	/// addList shows the previous one.
	/// </summary>
	public static int PlayerPosition {
		get {
			int pos = Registry.I.allLeaderbards.FindIndex( l => l.name == User.I.name );
			return pos == -1 ? -1 : pos + 1;
		}
	}

	/// <summary>
	/// place is zero-based, as addList passes the row index; -1 hides the sprite, and so does a
	/// Rest cup.
	/// </summary>
	public static void SetCupIcon(UISprite sprite, int place, int totalPlaces) {
		NGUITools.SetActive(sprite.gameObject, place != -1);

		if (place == -1) {
			return;
		}

		Cup p = CupMath.I.GetPlace(place, totalPlaces);

		switch (p) {
		case Cup.Gold: sprite.spriteName = "MedalGold"; break;
		case Cup.Silver: sprite.spriteName = "MedalSilver"; break;
		case Cup.Bronze: sprite.spriteName = "MedalBronze"; break;
		case Cup.Rest: NGUITools.SetActive(sprite.gameObject, false); break;
        }
    }

	/// <summary>
	/// Adds one card as a child of gameObject; a zero-based place is shown plus one, so index 0
	/// reads "1", and a negative place reads "---".
	/// </summary>
	private static void AddUserInfo(GameObject gameObject, GameObject prefab, bool player, int place, int totalPlaces, PlayerLeaderboardData data) {
		GameObject item = NGUITools.AddChild(gameObject, prefab);
		TournamentInfo playerInfoParts = item.GetComponent<TournamentInfo>();
		SetCupIcon(playerInfoParts.Cup, place, totalPlaces);
		
		playerInfoParts.Hat.sprite2D = Skin.I.info[data.skin].imgHat.Default;
		
		playerInfoParts.Player.text = data.name;
		
		if (player) {
			playerInfoParts.Player.color = Color.yellow;
        }
		
		playerInfoParts.Level.text = data.level.ToString();
		playerInfoParts.Score.text = data.score.ToString();
		playerInfoParts.Place.text = place < 0 ? "---" : (place + 1).ToString();
    }

	/// <summary>
	/// Builds a card from the live user state rather than a loaded record, so the score comes from
	/// playerScoreCurrent.
	/// </summary>
	private static PlayerLeaderboardData CollectPlayerData() {
		return new PlayerLeaderboardData() {
			score = Registry.I.playerScoreCurrent,
			skin = User.I.skin,
			name = User.I.name,
			level = User.I.Level
		};
	}

	public static void addList(GameObject gameObject, LeaderboardState state) {
		List<PlayerLeaderboardData> dataContext = state == LeaderboardState.Previous ? Registry.I.prevLeaderbards : Registry.I.allLeaderbards;

		int playersTotal = dataContext.Count;

		int playerPosition = PlayerPosition;

		GameObject tournamentInfoPrefab = state == LeaderboardState.MainMenu ? NewUIProvider.Instance().TournamentShortInfo : NewUIProvider.Instance().TournamentInfo;
		GameObject tournamentRewardPrefab = state == LeaderboardState.MainMenu ? NewUIProvider.Instance().TournamentShortReward : NewUIProvider.Instance().TournamentReward;

		// League data is indexed by cave number minus one, from the previous cave for the Previous
		// state.
		LeagueInfo currentLeague = CupMath.I.GetLeagueInfo(state == LeaderboardState.Previous ? User.I.cavePrevious - 1 : User.I.caveCurrent - 1);
		
		// A reward header goes in before row i whenever its cup value is greater than every
		// earlier one, and that value also indexes currentLeague.Prizes.
		int currentReward = -1;
		int placesAdded = 0;

		for (int i = 0; i < dataContext.Count; i++) {
			int place = (int)CupMath.I.GetPlace(i, playersTotal);

			if (place > currentReward) {
				currentReward = place;
				TournamentReward reward = NGUITools.AddChild(gameObject, tournamentRewardPrefab).GetComponent<TournamentReward>();
				PrizeValue prize = currentLeague.Prizes[currentReward];
				// The promote flag is set only on the first tier, when CupMath needs no more
				// players to promote and the user's current cave is below MaxLeague.
				reward.Init(prize.Diamonds, prize.Coins, currentReward == 0 && CupMath.I.NeedPlayersToPromote(playersTotal) == 0 && User.I.caveCurrent < CupMath.I.MaxLeague);
				placesAdded++;

				// placesAdded counts headers and cards together, so the main menu stops at six
				// rows in total, for example one header and five cards.
				if (state == LeaderboardState.MainMenu && placesAdded == 6) {
					break;
				}
			}

			// The user's row is matched by name; outside the Previous state it is redrawn from
			// live data.
			bool player = dataContext[i].name == User.I.name;

			// if player is listed (loaded from server with score)
			if (player && state != LeaderboardState.Previous) {

				// then add player card from current data
				AddUserInfo(gameObject, tournamentInfoPrefab, true, i, playersTotal, CollectPlayerData());

			} else {

				// else print loaded record
				AddUserInfo(gameObject, tournamentInfoPrefab, player, i, playersTotal, dataContext[i]);

			}

			placesAdded++;
			if (state == LeaderboardState.MainMenu && placesAdded == 6) {
				break;
			}
		}

		// if leaderboard entry is not found (and game is over), then just ADD current data as a record without saving
		if (state == LeaderboardState.GameOver && playerPosition == -1 && Registry.I.playerScoreCurrent != -1) {
			// playerPosition is -1 here, so the place passed is -2 and the card shows "---".
			AddUserInfo(gameObject, tournamentInfoPrefab, true, playerPosition - 1, playersTotal, CollectPlayerData());
        }
    }

	public static void getLeaderboardsFromServer(){
		// The table name is the tournament's leaderboard name plus the letter for the current
		// cave, indexed by cave number minus one. The null start and stop values request the whole
		// Score index, capped at settingsMaxLoadLeaderboards rows.
		string namespaceCurrent = User.I.caveLetter[User.I.caveCurrent - 1];
        Registry.I.client.BigDB.LoadRange(
				LeaderboardManager.GetCurrentLeaderboard(Registry.I.settingsTournamentId) + namespaceCurrent,
				"Score",
				new object[] {},
				null,
				null,
				Registry.I.settingsMaxLoadLeaderboards,
				handleBackgroundRefreshLeaderboards
				);
	}

	/// <summary>
	/// Replaces the list wholesale in the order the index returns. playerScoreCurrent changes only
	/// when the user's name is found; otherwise it keeps its earlier value.
	/// </summary>
	private static void handleBackgroundRefreshLeaderboards(DatabaseObject[] list) {		
        Registry.I.allLeaderbards = new List<PlayerLeaderboardData>();
        for(int i = 0; i < list.Length; i++) {
			DatabaseObject dbEntity = list[i];
            
			PlayerLeaderboardData data = Load.convertDbToLeaderboardData(dbEntity);
            Registry.I.allLeaderbards.Add(data);

			if (data.name == User.I.name) {
				Registry.I.playerScoreCurrent = data.score;
            }
        }
		Debug.Log("PLAYER IO: LeaderboardsCurrent were REFRESHED" + Registry.I.allLeaderbards.Count);
	}

	public static void addListHall(GameObject gameObject, LeaderboardHallState hallType) {
        List<HallOfFameData> dataContext = null;

		// Only Hall2 is handled; any other value logs an error and adds nothing.
		if (hallType == LeaderboardHallState.Hall2) {
			dataContext = Registry.I.hallOfFame2;
        } else {
			Debug.LogError("WRONG HALL REQUESTED");
			return;
		}

        // Rows are capped at settingsMaxLoadLeaderboards even when more are held.
        int len = dataContext.Count;
		if (len > Registry.I.settingsMaxLoadLeaderboards) {
			len = Registry.I.settingsMaxLoadLeaderboards;
		}

		for(int i = 0; i < len; i++) {
			// if user have at least 1 cup
			if (dataContext[i].gold > 0 || dataContext[i].silver > 0 || dataContext[i].bronze > 0) {
				// Entries without a cup are skipped, but the place still uses i + 1, so the shown
				// numbering can have gaps.
				GameObject item = NGUITools.AddChild(gameObject, NewUIProvider.Instance().HallItemInfo );
				HallItemInfo playerInfoParts = item.GetComponent<HallItemInfo>();
				
				string shownName = dataContext[i].name;
				// A name longer than 12 characters is shown as its first 12 plus "...", so a
				// 15-character name shows 15 characters.
				if (shownName.Length > 12){
					// Only the shown name is cut; the shared entry keeps the whole name.
					shownName = shownName.Substring(0,12);
					shownName += "...";
				}

				Color colorCupsCounter;
				Color colorNickname;
				
				if (dataContext[i].name == User.I.name) {
					colorCupsCounter = Color.yellow;
					colorNickname = Color.yellow;
				} else {
					// Other players' counters get a fixed color from a hex value with alpha 1.
					colorCupsCounter = FH.convertColorInt(0xF7F0A2, 1);
					colorNickname = Color.white;
				}

				playerInfoParts.Place.text = string.Empty + (i + 1);
				playerInfoParts.Place.color = colorCupsCounter;

				// The sprite name is built from the league number, so league 3 gives
				// "League3Small".
				playerInfoParts.League.spriteName = "League" + dataContext[i].league + "Small";

				playerInfoParts.Player.text = shownName;
				playerInfoParts.Player.color = colorNickname;

				playerInfoParts.Level.text = dataContext[i].level.ToString();
				
				// A cup type with a zero count hides both its counter label and its sprite.
				if (dataContext[i].gold > 0) {
					playerInfoParts.GoldCups.text = string.Empty + dataContext[i].gold;
					playerInfoParts.GoldCups.color = colorCupsCounter;
				} else {
					NGUITools.SetActive(playerInfoParts.GoldCups.gameObject, false);
					NGUITools.SetActive(playerInfoParts.GoldSprite.gameObject, false);
				}

				if (dataContext[i].silver > 0) {
					playerInfoParts.SilverCups.text = string.Empty + dataContext[i].silver;
					playerInfoParts.SilverCups.color = colorCupsCounter;
				} else {
					NGUITools.SetActive(playerInfoParts.SilverCups.gameObject, false);
					NGUITools.SetActive(playerInfoParts.SilverSprite.gameObject, false);
				}

				if (dataContext[i].bronze > 0) {
					playerInfoParts.BronzeCups.text = string.Empty + dataContext[i].bronze;
					playerInfoParts.BronzeCups.color = colorCupsCounter;
				} else {
					NGUITools.SetActive(playerInfoParts.BronzeCups.gameObject, false);
					NGUITools.SetActive(playerInfoParts.BronzeSprite.gameObject, false);
				}
			}
        }
    }
}
