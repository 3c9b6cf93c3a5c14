/*
 * Sends game analytics events to Google Analytics through static helpers, and keeps counters and
 * per-level and per-league statistics in PlayerPrefs between sessions. Every tracking method goes
 * through a track2 overload, which drops the event when no GoogleAnalyticsV3 instance exists.
 * purchase sets a flag that the next checkMotivator call consumes, so those two calls are meant to
 * run in that order. trackGameOver and trackLeagueUp each load a save object, update it, report
 * and reset it when a level or league is gained, and write it back.
 */
using System;
using Caves.Data;
using Caves.Outfit;
using JetBrains.Annotations;
using UnityEngine;

namespace Caves.System
{
    public class Analitika
    {
        /// <summary>
        /// Flag key, present only between a purchase and the next checkMotivator call.
        /// </summary>
        private const string MotivatorKey = "Analitika_Motivator";
        private const string PurchasesKey = "Analitila_Purchases";
        /// <summary>
        /// Prefix; the tournament id is appended so each tournament keeps its own play counter.
        /// </summary>
        private const string PlayKey = "Analitika_Play";

        private const string LevelData = "Analitika_LevelData";
        private const string LeagueData = "Analitika_LeagueData";

        /// <summary>
        /// When true, each event is also printed as a warning with its fields joined by ' :: '.
        /// </summary>
        static bool _trackToConsole = false;

        /// <summary>
        /// The echo runs before the null check, so console output still appears when analytics is
        /// not set up, while the event itself is dropped.
        /// </summary>
        public static void track2(string category, string action)
        {
            if (_trackToConsole)
            {
                Debug.LogWarning(category + " :: " + action);
            }
            if (GoogleAnalyticsV3.instance == null)
            {
                return;
            }
            GoogleAnalyticsV3.instance.LogEvent(
                new EventHitBuilder().SetEventCategory(category).SetEventAction(action));
        }
        public static void track2(string category, string action, int value)
        {
            if (_trackToConsole)
            {
                Debug.LogWarning(category + " :: " + action + " :: " + value);
            }
            if (GoogleAnalyticsV3.instance == null)
            {
                return;
            }
            GoogleAnalyticsV3.instance.LogEvent(
                new EventHitBuilder().SetEventCategory(category).SetEventAction(action).SetEventValue(value));
        }
        public static void track2(string category, string action, string label)
        {
            if (_trackToConsole)
            {
                Debug.LogWarning(category + " :: " + action + " :: " + label);
            }
            if (GoogleAnalyticsV3.instance == null)
            {
                return;
            }
            GoogleAnalyticsV3.instance.LogEvent(
                new EventHitBuilder().SetEventCategory(category).SetEventAction(action).SetEventLabel(label));
        }
        /// <summary>
        /// Unlike the other overloads, passes the four fields straight to LogEvent instead of
        /// building an EventHitBuilder.
        /// </summary>
        public static void track2(string category, string action, string label, int value)
        {
            if (_trackToConsole)
            {
                Debug.LogWarning(category + " :: " + action + " :: " + label + " :: " + value);
            }
            if (GoogleAnalyticsV3.instance == null)
            {
                return;
            }
            GoogleAnalyticsV3.instance.LogEvent(category, action, label, value);
        }

        public static void trackScreen(string window)
        {
            // Removes every occurrence of both substrings, not only suffixes: a window object
            // named ShopWin(Clone) is reported as Shop.
            string cleanWindowName = window.Replace("Win", string.Empty).Replace("(Clone)", string.Empty);

            if (_trackToConsole)
            {
                Debug.LogWarning("Screen: " + cleanWindowName);
            }
            if (GoogleAnalyticsV3.instance == null)
            {
                return;
            }
            GoogleAnalyticsV3.instance.LogScreen(cleanWindowName);
        }

        public static void trackPlay(string tournamentId)
        {
            var key = PlayKey + tournamentId;
            // The third call with the same tournament id stores 3 and sends the label 'Number 3';
            // the count is saved before any event is sent.
            var number = PlayerPrefs.GetInt(key, 0) + 1;

            PlayerPrefs.SetInt(key, number);
            PlayerPrefs.Save();

            string numbered = "Number " + number;

            track2("Run", "Start " + User.I.Level, numbered);
            // Reports the current outfit's Key, the same value CurrentOutfitIcon uses as a sprite
            // name.
            track2("Run", "Costume", Outfits.I.Definition[User.I.Outfit].Key);
            track2("Run", "Health", Outfits.I.StartHealth.ToString());
            track2("Run", "League " + User.I.caveCurrent, numbered);
        }

        [UsedImplicitly]
        public static void purchase(string product, int delta)
        {
            // This counter grows for every product, not only diamond packs, so 'First' is sent
            // only when the first purchase ever is a diamond pack.
            PlayerPrefs.SetInt(MotivatorKey, 1);
            var number = PlayerPrefs.GetInt(PurchasesKey, 0) + 1;
            PlayerPrefs.SetInt(PurchasesKey, number);
            PlayerPrefs.Save();

            if (product.StartsWith("ProductDiamonds"))
            {
                // The prefix is swapped for the literal word plus a space and 'Pack ' is
                // prepended, so the pack's suffix ends the label.
                string label = "Pack " + product.Replace("ProductDiamonds", "Daimonds ");

                if (number == 1)
                    track2("Purchase", "First", label);
                if (number == 2)
                    track2("Purchase", "Second", label);

                track2("Purchase", label, User.I.Level.ToString());
            }
        }

        [UsedImplicitly]
        public static void checkMotivator(string item, int gems)
        {
            // Reports at most once per purchase, because the flag is deleted and saved before the
            // event is sent.
            if (PlayerPrefs.HasKey(MotivatorKey))
            {
                PlayerPrefs.DeleteKey(MotivatorKey);
                PlayerPrefs.Save();
                track2("Motivator", item, gems);
            }
        }

        [UsedImplicitly]
        public static void trackRunDie(string method, int fps)
        {
            // Lower bounds are inclusive: fps 20 lands in '20-30', 50 or more in 'more 50', and
            // anything under 10, negatives included, in 'less 10'.
            track2("Run", "Die", method, fps);
            if (fps < 10)
            {
                track2("FPS", "less 10");
            }
            else if (fps < 20)
            {
                track2("FPS", "10-20");
            }
            else if (fps < 30)
            {
                track2("FPS", "20-30");
            }
            else if (fps < 40)
            {
                track2("FPS", "30-40");
            }
            else if (fps < 50)
            {
                track2("FPS", "40-50");
            }
            else
            {
                track2("FPS", "more 50");
            }
        }

        [UsedImplicitly]
        public static void trackRunDamage(string method, int hp)
        {
            track2("Run", "Damage", method, hp);
        }

        [UsedImplicitly]
        public static void trackGameOver(int coinsGameOver, bool levelUp)
        {
            LevelDataSave save = PlayerPrefsSerializer.I.Load<LevelDataSave>(LevelData);
            if (save == null)
            {
                save = new LevelDataSave();
            }

            // AddRun runs first, so Days holds at least one entry when DailyRuns is read below.
            save.AddRun(coinsGameOver);
            if (levelUp)
            {
                var level = "LVL UP " + User.I.Level;
                track2(level, "Daily", save.DailyRuns);
                track2(level, "Runs", save.Runs);
                track2(level, "Coins", save.Coins);
                track2(level, "Active days", save.Days.Count);
                // Cleared after reporting so the next level starts from zero; the cleared object
                // is still saved below.
                save.Flush();
            }
            PlayerPrefsSerializer.I.Save(LevelData, save);
        }

        #region League

        [UsedImplicitly]
        public static void trackRevive(string type)
        {
            // Value is the recorded revive count plus one, e.g. 1 when PlayState has none yet.
            track2("Revive", type, PlayState.Instance.GameRevives + 1);
        }

        [UsedImplicitly]
        public static void trackStart()
        {
            LeagueDataSave save = PlayerPrefsSerializer.I.Load<LeagueDataSave>(LeagueData);
            if (save == null)
            {
                save = new LeagueDataSave();
            }
            // Adds today at most once, however many times it is called that day.
            save.CountDay();
            PlayerPrefsSerializer.I.Save(LeagueData, save);
        }

        [UsedImplicitly]
        public static void trackLeagueUp()
        {
            LeagueDataSave save = PlayerPrefsSerializer.I.Load<LeagueDataSave>(LeagueData);
            if (save == null)
            {
                save = new LeagueDataSave();
            }
            // Reports the number of distinct days with a trackStart call since the last league-up,
            // then clears that list.
            track2("League Up", User.I.caveCurrent.ToString(), save.Days.Count);
            save.Flush();
            PlayerPrefsSerializer.I.Save(LeagueData, save);
        }

        #endregion
    }

    public static class AnalitikaHelper
    {
        /// <summary>
        /// Whole days between a fixed reference day and the local clock; the fraction is truncated,
        /// so the number advances at local midnight.
        /// </summary>
        public static int TodayDayNumber()
        {
            return (DateTime.Now - new DateTime(2016, 1, 1)).Days;
        }
    }

}
