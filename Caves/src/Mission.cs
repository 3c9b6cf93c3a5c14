/*
 * Tracks the player's progress through 47 missions. Each entry of state holds either a
 * non-negative progress count or one of four negative codes, and info gives each mission's key,
 * localization text key and target. Gameplay calls inc, or check, which activates a mission once
 * its value reaches the target. activate sends a request to the server, and the reply handler
 * responseMissionActivateSuccess marks the mission completed, pays coins and shows a fading
 * notification. unlockAndSave and responseResetMissionsSuccess open missions, and the addList
 * methods fill UI slots from the same state array.
 */
using System;
using System.Collections.Generic;
using Caves.src;
using Caves.System;
using PlayerIOClient;
using UnityEngine;
using System.Linq;

public class Mission
{
	/// <summary>
	/// Mission ids index both state and info, so the order of these constants must match the order
	/// of entries in info.
	/// </summary>
	public const int MISSION_PLAY_TOTAL = 0;
	public const int MISSION_SURVIVE_SEC1 = 1;
	public const int MISSION_COLLECT_COINS_TOTAL1 = 2;
	public const int MISSION_JUMPS_ONEGAME1 = 3;
	public const int MISSION_COLLECT_POWERUPS_TOTAL1 = 4;
	public const int MISSION_SURVIVE_SEC_NOCOINS1 = 5;
	public const int MISSION_PLAY_NEWUPGRADE1 = 6;
	public const int MISSION_TOUCHFLOWERS_TOTAL1 = 7;
	public const int MISSION_SAVE1 = 8;
	public const int MISSION_COLLECT_POWERUPS_ONEGAME1 = 9;
	public const int MISSION_ELEVATORS_TOTAL1 = 10;
	public const int MISSION_COLLECT_CROWNS_ONEGAME1 = 11;
	public const int MISSION_TOUCHFLOWERS_TOTAL2 = 12;
	public const int MISSION_SURVIVE_SEC_NOWAYBACK1 = 13;
	public const int MISSION_PLAY_NEWSKIN1 = 14;
	public const int MISSION_COLLECT_COINS_ONEGAME1 = 15;
	public const int MISSION_COLLECT_CROWNS_TOTAL1 = 16;
	public const int MISSION_SURVIVE_SEC2 = 17;
	public const int MISSION_COLLECT_POWERUPS_TOTAL2 = 18;
	public const int MISSION_PLAY_NEWUPGRADE2 = 19;
	public const int MISSION_TOUCHFLOWERS_ONEGAME1 = 20;
	public const int MISSION_COLLECT_COINS_TOTAL2 = 21;
	public const int MISSION_JUMPS_ONEGAME2 = 22;
	public const int MISSION_SURVIVE_SEC_NOCOINS2 = 23;
	public const int MISSION_ELEVATORS_TOTAL2 = 24;
	public const int MISSION_COLLECT_POWERUPS_ONEGAME2 = 25;
	public const int MISSION_COLLECT_CROWNS_TOTAL2 = 26;
	public const int MISSION_TOUCHFLOWERS_ONEGAME2 = 27;
	public const int MISSION_SURVIVE_SEC_NOWAYBACK2 = 28;
	public const int MISSION_COLLECT_COINS_ONEGAME2 = 29;
	public const int MISSION_PLAY_NEWSKIN2 = 30;
	public const int MISSION_SAVE2 = 31;
	public const int MISSION_SURVIVE_SEC3 = 32;
	public const int MISSION_COLLECT_POWERUPS_TOTAL3 = 33;
	public const int MISSION_COLLECT_CROWNS_ONEGAME2 = 34;
	public const int MISSION_TOUCHFLOWERS_TOTAL3 = 35;
	public const int MISSION_SURVIVE_SEC_NOWAYBACK3 = 36;
	public const int MISSION_JUMPS_ONEGAME3 = 37;
	public const int MISSION_COLLECT_CROWNS_TOTAL3 = 38;
	public const int MISSION_COLLECT_COINS_ONEGAME3 = 39;
	public const int MISSION_SURVIVE_SEC_NOCOINS3 = 40;
	public const int MISSION_ELEVATORS_TOTAL3 = 41;
	public const int MISSION_TOUCHFLOWERS_ONEGAME3 = 42;
	public const int MISSION_SAVE3 = 43;
	public const int MISSION_COLLECT_POWERUPS_ONEGAME3 = 44;
	public const int MISSION_COLLECT_COINS_TOTAL3 = 45;
	public const int MISSION_COLLECT_CROWNS_ONEGAME3 = 46;
	/// <summary>
	/// Number of missions; it sizes state, and every loop over missions stops at it.
	/// </summary>
	public const int MAX = 47;
	/// <summary>
	/// State codes are negative so they never collide with a progress count, which starts at 0.
	/// </summary>
	public const int STATE_COMPLETED = -1;
	public const int STATE_LOCKED = -2;
	public const int STATE_ACTIVATEREQUESTSENT = -3;
	public const int STATE_NEW = -4;
	/// <summary>
	/// Diamonds charged when the reset reply arrives.
	/// </summary>
	public const int RESET_COST = 10;
	/// <summary>
	/// Seconds the completion notification stays before fading out; responseMissionActivateSuccess
	/// doubles it for the play missions.
	/// </summary>
	private const double NOTIFIER_TIME_SHOW = 4.0;
	private const double NOTIFIER_TIME_FADEIN = 0.5;
	private const double NOTIFIER_TIME_FADEOUT = 0.5;
	private static Mission _instance;
	public int[] state = new int[MAX];
	/// <summary>
	/// Set when any mission completes; nothing in this class clears it.
	/// </summary>
	public bool flagCompleted;
	private MissionNotification _notification;
	/// <summary>
	/// The second argument is the localization key and is shared by missions of the same kind. The
	/// third is the target that check compares against and that descriptions insert in place of
	/// NNN.
	/// </summary>
	private MissionInfo[] info = new MissionInfo[]{
		new MissionInfo("MISSION_PLAY_TOTAL", "MISSION_PLAY_TOTAL", 3),
		new MissionInfo("MISSION_SURVIVE_SEC1", "MISSION_SURVIVE_SEC", 30),
		new MissionInfo("MISSION_COLLECT_COINS_TOTAL1", "MISSION_COLLECT_COINS_TOTAL", 50),
		new MissionInfo("MISSION_JUMPS_ONEGAME1", "MISSION_JUMPS_ONEGAME", 30),
		new MissionInfo("MISSION_COLLECT_POWERUPS_TOTAL1", "MISSION_COLLECT_POWERUPS_TOTAL", 10),
		new MissionInfo("MISSION_SURVIVE_SEC_NOCOINS1", "MISSION_SURVIVE_SEC_NOCOINS", 10),
		new MissionInfo("MISSION_PLAY_NEWUPGRADE1", "MISSION_PLAY_NEWUPGRADE1", 1),
		new MissionInfo("MISSION_TOUCHFLOWERS_TOTAL1", "MISSION_TOUCHFLOWERS_TOTAL", 10),
		new MissionInfo("MISSION_SAVE1", "MISSION_SAVE", 1),
		new MissionInfo("MISSION_COLLECT_POWERUPS_ONEGAME1", "MISSION_COLLECT_POWERUPS_ONEGAME", 2),
		new MissionInfo("MISSION_ELEVATORS_TOTAL1", "MISSION_ELEVATORS_TOTAL", 10),
		new MissionInfo("MISSION_COLLECT_CROWNS_ONEGAME1", "MISSION_COLLECT_CROWNS_ONEGAME", 3),
		new MissionInfo("MISSION_TOUCHFLOWERS_TOTAL2", "MISSION_TOUCHFLOWERS_TOTAL", 20),
		new MissionInfo("MISSION_SURVIVE_SEC_NOWAYBACK1", "MISSION_SURVIVE_SEC_NOWAYBACK", 30),
		new MissionInfo("MISSION_PLAY_NEWSKIN1", "MISSION_PLAY_NEWSKIN1", 1),
		new MissionInfo("MISSION_COLLECT_COINS_ONEGAME1", "MISSION_COLLECT_COINS_ONEGAME", 50),
		new MissionInfo("MISSION_COLLECT_CROWNS_TOTAL1", "MISSION_COLLECT_CROWNS_TOTAL", 20),
		new MissionInfo("MISSION_SURVIVE_SEC2", "MISSION_SURVIVE_SEC", 60),
		new MissionInfo("MISSION_COLLECT_POWERUPS_TOTAL2", "MISSION_COLLECT_POWERUPS_TOTAL", 25),
		new MissionInfo("MISSION_PLAY_NEWUPGRADE2", "MISSION_PLAY_NEWUPGRADE2", 1),
		new MissionInfo("MISSION_TOUCHFLOWERS_ONEGAME1", "MISSION_TOUCHFLOWERS_ONEGAME", 3),
		new MissionInfo("MISSION_COLLECT_COINS_TOTAL2", "MISSION_COLLECT_COINS_TOTAL", 500),
		new MissionInfo("MISSION_JUMPS_ONEGAME2", "MISSION_JUMPS_ONEGAME", 45),
		new MissionInfo("MISSION_SURVIVE_SEC_NOCOINS2", "MISSION_SURVIVE_SEC_NOCOINS", 20),
		new MissionInfo("MISSION_ELEVATORS_TOTAL2", "MISSION_ELEVATORS_TOTAL", 20),
		new MissionInfo("MISSION_COLLECT_POWERUPS_ONEGAME2", "MISSION_COLLECT_POWERUPS_ONEGAME", 5),
		new MissionInfo("MISSION_COLLECT_CROWNS_TOTAL2", "MISSION_COLLECT_CROWNS_TOTAL", 30),
		new MissionInfo("MISSION_TOUCHFLOWERS_ONEGAME2", "MISSION_TOUCHFLOWERS_ONEGAME", 6),
		new MissionInfo("MISSION_SURVIVE_SEC_NOWAYBACK2", "MISSION_SURVIVE_SEC_NOWAYBACK", 60),
		new MissionInfo("MISSION_COLLECT_COINS_ONEGAME2", "MISSION_COLLECT_COINS_ONEGAME", 100),
		new MissionInfo("MISSION_PLAY_NEWSKIN2", "MISSION_PLAY_NEWSKIN2", 1),
		new MissionInfo("MISSION_SAVE2", "MISSION_SAVE", 1),
		new MissionInfo("MISSION_SURVIVE_SEC3", "MISSION_SURVIVE_SEC", 180),
		new MissionInfo("MISSION_COLLECT_POWERUPS_TOTAL3", "MISSION_COLLECT_POWERUPS_TOTAL", 50),
		new MissionInfo("MISSION_COLLECT_CROWNS_ONEGAME2", "MISSION_COLLECT_CROWNS_ONEGAME", 6),
		new MissionInfo("MISSION_TOUCHFLOWERS_TOTAL3", "MISSION_TOUCHFLOWERS_TOTAL", 30),
		new MissionInfo("MISSION_SURVIVE_SEC_NOWAYBACK3", "MISSION_SURVIVE_SEC_NOWAYBACK", 90),
		new MissionInfo("MISSION_JUMPS_ONEGAME3", "MISSION_JUMPS_ONEGAME", 70),
		new MissionInfo("MISSION_COLLECT_CROWNS_TOTAL3", "MISSION_COLLECT_CROWNS_TOTAL", 50),
		new MissionInfo("MISSION_COLLECT_COINS_ONEGAME3", "MISSION_COLLECT_COINS_ONEGAME", 200),
		new MissionInfo("MISSION_SURVIVE_SEC_NOCOINS3", "MISSION_SURVIVE_SEC_NOCOINS", 30),
		new MissionInfo("MISSION_ELEVATORS_TOTAL3", "MISSION_ELEVATORS_TOTAL", 30),
		new MissionInfo("MISSION_TOUCHFLOWERS_ONEGAME3", "MISSION_TOUCHFLOWERS_ONEGAME", 9),
		new MissionInfo("MISSION_SAVE3", "MISSION_SAVE", 1),
		new MissionInfo("MISSION_COLLECT_POWERUPS_ONEGAME3", "MISSION_COLLECT_POWERUPS_ONEGAME", 8),
		new MissionInfo("MISSION_COLLECT_COINS_TOTAL3", "MISSION_COLLECT_COINS_TOTAL", 2000),
		new MissionInfo("MISSION_COLLECT_CROWNS_ONEGAME3", "MISSION_COLLECT_CROWNS_ONEGAME", 10)
	};

	/// <summary>
	/// Created lazily on first read. The setter lets the instance be replaced or cleared, after
	/// which the next read builds a fresh one with a new notification window.
	/// </summary>
	public static Mission I {
		get {
			if (_instance == null) {
				_instance = new Mission();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	public Mission()
	{
		// Builds the notification window up front, so the first access to Mission.I needs the UI
		// provider to be ready.
		_notification = Gui.createWindowNGUIWithoutRegister<MissionNotification>(NewUIProvider.Instance().MissionNotification);
	}

	public bool AnyNewMission()
	{
		// True while any mission opened by unlockAndSave has not yet been shown by addListCurrent
		// or addListCurrentInGame.
		return state.Any(s => s == STATE_NEW);
	}
	
	public void TrackStartMissions() {
		// Reports the first three missions, which are the ones a reset leaves open.
		for (int i = 0; i < 3; i++)
			Caves.System.Analitika.track2("Mission", "Get", info[i].key);
	}

	static string DeleteXXXToGo(string input)
	{
		// Cuts the text at its first "(" and drops everything from there on; text without "(" is
		// returned unchanged. Used only for completed missions, whose descriptions skip the XXX
		// replacement.
		int s = input.IndexOf("(", StringComparison.OrdinalIgnoreCase);
		if (s != -1)
		{
			return input.Remove(s);	
		} else
			return input;
	}
	
	/// <summary>
	/// Fills the given slots in id order with open missions, meaning those in progress or new, and
	/// stops when the slots run out. Returns false if no slot was filled.
	/// </summary>
	public bool addListCurrent(MissionInProgressInfo[] missions)
	{
		int index = 0;
		for (int i = 0; i < Mission.MAX; i++)
		{
			if (state[i] != Mission.STATE_LOCKED &&
			    state[i] != Mission.STATE_COMPLETED && 
			    state[i] != STATE_ACTIVATEREQUESTSENT)
			{
				if (index >= missions.Length)
					break;
				
				MissionInProgressInfo missionProgressInfo = missions[index++];
				
				// Read before the reset below, so the new marker shows only once; later calls see
				// progress 0 and show the checkbox instead.
				bool stateNew = state[i] == STATE_NEW;
				
				NGUITools.SetActive(missionProgressInfo.NewMission, stateNew);
				NGUITools.SetActive(missionProgressInfo.Checkbox, !stateNew);
				
				if (stateNew)
				{
					state[i] = 0;
				}
				
				NGUITools.SetActive(missionProgressInfo.gameObject, true);
				
				// The state is non-negative here, so the remaining count in the description is the
				// target minus progress.
				missionProgressInfo.Mission.text = GetMissionDescription(info[i], state[i]);
				missionProgressInfo.Reward.text = "+" + info[i].reward;
			}
		}	
		return index != 0;
	}
	/// <summary>
	/// Uses the same selection as addListCurrent but for in-game labels and without the new marker;
	/// a new mission still becomes progress 0 here.
	/// </summary>
	public void addListCurrentInGame(UILabel[] missions)
	{
		int index = 0;
		for (int i = 0; i < Mission.MAX; i++)
		{
			if (state[i] != Mission.STATE_LOCKED &&
			    state[i] != Mission.STATE_COMPLETED && 
			    state[i] != STATE_ACTIVATEREQUESTSENT)
			{
				if (index >= missions.Length)
					break;
				
				if (state[i] == STATE_NEW)
				{
					state[i] = 0;
				}
				UILabel missionInProgressInfo = missions[index++];
			
				NGUITools.SetActive(missionInProgressInfo.gameObject, true);
				missionInProgressInfo.text = GetMissionDescription(info[i], state[i]);
			}
		}	
	}

    /// <summary>
    /// Example: with a target of 30 and state 12, NNN becomes [c]30[/c] and XXX becomes [c]18[/c].
    /// XXX is filled only when the localized text contains it.
    /// </summary>
    private static string GetMissionDescription(MissionInfo info, int state)
    {
        string needText = "[c]" + info.need + "[/c]";
        string text = Localization.Get(info.desc);
        text = text.Replace("NNN", needText);
        if (text.Contains("XXX"))
        {
            int left = info.need - state;
            string leftText = "[c]" + left + "[/c]";
            text = text.Replace("XXX", leftText);
        }
        return text;
    }

	/// <summary>
	/// Adds one child object per completed mission and returns true if at least one was added.
	/// </summary>
	public bool addListComplete(GameObject gameObject)
	{
		bool result = false;
		// Starts at the highest id, which equals MAX - 1, so completed missions are added highest
		// id first.
		for (int i = Mission.MISSION_COLLECT_CROWNS_ONEGAME3; i >= 0; i--)
		{			
			if (state[i] == Mission.STATE_COMPLETED )
			{
				GameObject missionInfoCompleted = NGUITools.AddChild(gameObject, NewUIProvider.Instance().MissionCompleteInfo);
				MissionBaseInfo missionInfo = missionInfoCompleted.GetComponent<MissionBaseInfo>();
				
				string needText = "[c]" + info[i].need + "[/c]";
				string text = Localization.Get(info[i].desc);
				text = text.Replace("NNN", needText);
				text = DeleteXXXToGo(text);
				missionInfo.Mission.text = text;
				result = true;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Handles missions measured by a value rather than by counting calls. For example, a target of
	/// 30 and a valueCheck of 31 triggers activate. A mission whose request was already sent passes
	/// this test, but activate then ignores it.
	/// </summary>
	public void check(int mis, int valueCheck)
	{
		if (Registry.I.isShowingReplay)
			return;
		if (state[mis] != STATE_LOCKED && state[mis] != STATE_COMPLETED && state[mis] != STATE_NEW && valueCheck >= info[mis].need)
		{
			activate(mis);
		}
	}
	
	/// <summary>
	/// Adds one to local progress and reports it to the server; it does not itself compare progress
	/// with the target.
	/// </summary>
	public void inc(int mis)
	{
		if (Registry.I.isShowingReplay)
			return;
		// A mission waiting for its activation reply is not counted, nor reported.
		if (state[mis] != STATE_LOCKED && state[mis] != STATE_COMPLETED && state[mis] != STATE_ACTIVATEREQUESTSENT && state[mis] != STATE_NEW)
		{
			state[mis]++;
			Registry.I.connection.Send("RequestMissionInc", mis);
		}
	}
	
	/// <summary>
	/// Sends the activation request once; the state change below stops later calls from sending
	/// again until the reply arrives.
	/// </summary>
	public void activate(int mis)
	{
		if (Registry.I.isShowingReplay)
			return;
		if (state[mis] != STATE_LOCKED && state[mis] != STATE_COMPLETED && state[mis] != STATE_ACTIVATEREQUESTSENT && state[mis] != STATE_NEW)
		{
			Registry.I.connection.Send("RequestMissionActivate", mis);
			state[mis] = STATE_ACTIVATEREQUESTSENT;
		}
	}

	/// <summary>
	/// Server reply to activate; runs without the replay check and without looking at the current
	/// state.
	/// </summary>
	public void responseMissionActivateSuccess(int mis)
	{
		state[mis] = STATE_COMPLETED;
		flagCompleted = true;

		// The reward is read from the registry by key each time it is accessed.
		Analitika.track2("Mission", "Complete", info[mis].key, info[mis].reward);

		User.I.addCoins(info[mis].reward, CoinsAdd.Missions);
		
		string needText = "[c]" + info[mis].need + "[/c]";
		string text = Localization.Get(info[mis].desc);
		text = text.Replace("NNN", needText);
		text = DeleteXXXToGo(text);
		_notification.Mission.text = text;
		_notification.Reward.text = "+" + info[mis].reward;

		// Play missions stay on screen for 8 seconds, all others for 4.
		double delayHide = 0;
		if (mis == MISSION_PLAY_TOTAL || mis == MISSION_PLAY_NEWSKIN1 || mis == MISSION_PLAY_NEWSKIN2 || mis == MISSION_PLAY_NEWUPGRADE1 || mis == MISSION_PLAY_NEWUPGRADE2)
		{
			delayHide = NOTIFIER_TIME_SHOW * 2;
		}
		else 
		{
			delayHide = NOTIFIER_TIME_SHOW;
		}
		// Fades in at once and schedules the fade-out to start after delayHide.
		Gui.animationShowFade(_notification, NOTIFIER_TIME_FADEIN, 0);
		Gui.animationHideFade(_notification, NOTIFIER_TIME_FADEOUT, delayHide);
	}
	
	/// <summary>
	/// Asks the server to unlock missions, then locally opens them until three are open. Any state
	/// other than locked or completed counts toward the three, and locked missions become new and
	/// count too. Example: ids 0 and 1 are completed, 2 is in progress, 3 and 4 are locked. Mission
	/// 2 counts as one, 3 and 4 become new, and the loop stops.
	/// </summary>
	public void unlockAndSave()
	{
		if (Registry.I.isShowingReplay)
			return;
		Registry.I.connection.Send("RequestMissionUnlock");
		int total = 0;
		for (int i = 0; i < Mission.MAX; i++)
		{
			if (total >= 3)
				break;
			
			if (state[i] != STATE_LOCKED && state[i] != STATE_COMPLETED)
			{
				total++;
				continue;
			}
			else if (state[i] == STATE_LOCKED)
			{
				Analitika.track2("Mission", "Get", info[i].key);
				state[i] = STATE_NEW;
				total++;
			}
		}
	}

	/// <summary>
	/// Server reply to a reset request. It charges RESET_COST diamonds and plays feedback, then
	/// locks every mission.
	/// </summary>
	public void responseResetMissionsSuccess(Message m)
	{
		NodeCanvas.Framework.Graph.SendGlobalEvent("OnResetMissionsSuccess");
		AnimationUtils.I.hideProcessing();
		Sounds.I.play(Sounds.I.SndSuccess);
		User.I.spendDiamonds(RESET_COST, GemsSpend.MissionsReset);
		Caves.System.Analitika.checkMotivator("MissionReset", RESET_COST);
		Analitika.track2("Mission", "Reset", -RESET_COST);
		AnimationUtils.I.showText("-" + RESET_COST, AnimationUtils.LabelType.Shop, 0.5, 1.5, 0xEEEEEE, 1.0);
		
		for (int i = 0; i < Mission.MAX; i++)
		{
			state[i] = Mission.STATE_LOCKED;
		}
		// The first three missions reopen at progress 0 rather than as new, so no new marker shows
		// for them.
		state[0] = 0;
		state[1] = 0;
		state[2] = 0;
	}
}

/// <summary>
/// Fixed description of one mission: the key used for analytics and reward lookup, the localization
/// key, and the target count.
/// </summary>
public class MissionInfo
{
	public string key;
	public string desc;
	public int need;

	public MissionInfo(string pkey, string pdesc, int pneed)
	{
		this.key = pkey;
		this.desc = pdesc;
		this.need = pneed;
	}

	/// <summary>
	/// Not stored; looked up in Registry.I.missionRewards by key on every access, so the amount
	/// follows whatever the registry holds.
	/// </summary>
	public int reward
	{
		get { return Registry.I.missionRewards[key]; }
	}
}
