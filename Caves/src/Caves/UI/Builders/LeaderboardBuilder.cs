/*
 * Fills NGUI containers with leaderboard rows. AddList walks the ranked list and inserts a reward
 * row before the first player of each new reward tier, with each player row built by AddUserInfo.
 * AddListHall builds hall-of-fame rows from the registry. SetLeagueGroup shows a group label only
 * for leagues with more than one table.
 */
using System.Collections.Generic;
using Caves.ApplicationManager;
using Caves.Data;
using Caves.src;
using Caves.UI.Parts;
using DG.Tweening;
using ServersideGameCode.Cups;
using UnityEngine;

namespace Caves.UI.Builders
{
    public static class LeaderboardBuilder
    {
        /// <summary>
        /// place is zero-based, and -1 means the player has no place. In that case the place text
        /// shows "---" and MedalView hides every medal.
        /// </summary>
        public static void AddUserInfo(GameObject gameObject, GameObject prefab, bool player, int place, int totalPlaces, PlayerLeaderboardData data)
        {
            var child = NGUITools.AddChild(gameObject, prefab);
            var info = child.GetComponent<TournamentInfo>();
            info.MedalView.SetView(place, totalPlaces);
            // The hat sprite is indexed by the entry's skin, so data.skin must be a valid index
            // into Skin.I.info.
            info.Hat.sprite2D = Skin.I.info[data.skin].imgHat.Default;
            info.Player.text = data.name;

            if (player)
            {
                info.Player.color = Color.yellow;
            }

            info.Level.text = data.level.ToString();
            info.Score.text = data.score.ToString();
            info.Place.text = place != -1 ? (place + 1).ToString() : "---";
        }

        /// <summary>
        /// limitElements caps reward rows and player rows together. cave is one-based.
        /// </summary>
        public static void AddList(GameObject gameObject, int limitElements, List<PlayerLeaderboardData> list, GameObject infoPrefab, GameObject rewardPrefab, int cave)
        {
            var totalPlaces = list.Count;
            int prevReward = -1;
            var placesAdded = 0;

            var settings = ApplicationManager.AM.I.GameSettings;

            // CupMath indexes leagues from zero, so the one-based cave is reduced by one.
            var leagueInfo = settings.CupMath.GetLeagueInfo(cave - 1);

            for (var i = 0; i < list.Count; i++)
            {
                // Each index i maps to a cup and then to a reward tier. A reward row is added
                // whenever the tier rises. Because prevReward starts at -1, a row always comes
                // before the first player. For example, if places 0–2 give tier 0 and places 3–9
                // give tier 1, the output is: reward 0, players 1–3, reward 1, players 4 onward.
                int reward = settings.CupMath.CupToReward(settings.CupMath.GetPlace(i, totalPlaces));

                if (reward > prevReward)
                {
                    prevReward = reward;

                    var nchild = NGUITools.AddChild(gameObject, rewardPrefab);
                    var tr = nchild.GetComponent<TournamentReward>();

                    // The tier is used directly as an index into the league's Prizes.
                    var tournamentPrize = leagueInfo.Prizes[prevReward];

                    // The third Init argument is true only for tier 0, and only when
                    // NeedPlayersToPromote returns 0 for this list size and the cave is below
                    // MaxLeague.
                    tr.Init(tournamentPrize.Diamonds, tournamentPrize.Coins, prevReward == 0 && settings.CupMath.NeedPlayersToPromote(totalPlaces) == 0 && cave < settings.CupMath.MaxLeague);

                    ++placesAdded;

                    // Reaching the limit on a reward row stops the loop before the player under it
                    // is added.
                    if (placesAdded == limitElements)
                    {
                        break;
                    }
                }

                // The local player is recognized by name equality alone.
                var player = list[i].name == User.I.name;
                AddUserInfo(gameObject, infoPrefab, player, i, totalPlaces, list[i]);

                ++placesAdded;

                if (placesAdded == limitElements)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Adds one row for each registry entry that has at least one cup. An entry with none
        /// creates no row, but it still uses up a place number because the number comes from its
        /// list index.
        /// </summary>
        public static void AddListHall(GameObject gameObject)
        {
            var hallData = Registry.I.hallOfFame2;
            var hallCount = hallData.Count;
            for (var i = 0; i < hallCount; i++)
            {
                if (hallData[i].gold <= 0 && hallData[i].silver <= 0 && hallData[i].bronze <= 0)
                {
                    continue;
                }
                var hallItemInfo = ApplicationManager.AM.I.ResourceManager.InstantiateUi<HallItemInfo>("Screens/Parts/HallItemInfo", gameObject);

                // Names over 12 characters are shown cut to 12 plus "..."; the shared registry entry
                // keeps the whole name.
                var shownName = hallData[i].name;
                if (shownName.Length > 12)
                {
                    shownName = shownName.Substring(0, 12);
                    shownName += "...";
                }

                Color colorPlaces;
                Color colorNames;

                // The whole name is compared, so a long own name is matched too.
                if (hallData[i].name == User.I.name)
                {
                    colorPlaces = Color.yellow;
                    colorNames = Color.yellow;
                }
                else
                {
                    colorPlaces = FH.convertColorInt(0xf7f0a2, 1);
                    colorNames = Color.white;
                }

                // The place is the registry index plus one, so skipped entries leave gaps in the
                // numbering.
                hallItemInfo.Place.text = string.Empty + (i + 1);
                hallItemInfo.Place.color = colorPlaces;

                // The sprite name is built from the league number, for example "League3Small".
                hallItemInfo.League.spriteName = "League" + hallData[i].league + "Small";
                hallItemInfo.Player.text = shownName;
                hallItemInfo.Player.color = colorNames;
                hallItemInfo.Level.text = hallData[i].level.ToString();

                if (hallData[i].gold > 0)
                {
                    hallItemInfo.GoldCups.text = string.Empty + hallData[i].gold;
                    hallItemInfo.GoldCups.color = colorPlaces;
                }
                else
                {
                    // For a zero count, both the number and its cup sprite are hidden.
                    NGUITools.SetActive(hallItemInfo.GoldCups.gameObject, false);
                    NGUITools.SetActive(hallItemInfo.GoldSprite.gameObject, false);
                }

                if (hallData[i].silver > 0)
                {
                    hallItemInfo.SilverCups.text = string.Empty + hallData[i].silver;
                    hallItemInfo.SilverCups.color = colorPlaces;
                }
                else
                {
                    NGUITools.SetActive(hallItemInfo.SilverCups.gameObject, false);
                    NGUITools.SetActive(hallItemInfo.SilverSprite.gameObject, false);
                }

                if (hallData[i].bronze > 0)
                {
                    hallItemInfo.BronzeCups.text = string.Empty + hallData[i].bronze;
                    hallItemInfo.BronzeCups.color = colorPlaces;
                }
                else
                {
                    NGUITools.SetActive(hallItemInfo.BronzeCups.gameObject, false);
                    NGUITools.SetActive(hallItemInfo.BronzeSprite.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Does nothing when label is null. cave is one-based.
        /// </summary>
        public static void SetLeagueGroup(UILabel label, int cave, string table)
        {
            if (label != null)
            {
                var li = ApplicationManager.AM.I.GameSettings.LeagueSettings.Leagues[cave - 1];

                if (li.Tables.Length > 1)
                {
                    label.gameObject.SetActive(true);
                    // The group shown is the second character of the table string, so table must
                    // have at least two characters. For example, "t3" fills "###" with "3".
                    label.text = Localization.Get("LEAGUE_GROUP").Replace("###", table[1].ToString());
                }
                else
                {
                    // Leagues with a single table show no group label.
                    label.gameObject.SetActive(false);
                }
            }
        }
    }
}
