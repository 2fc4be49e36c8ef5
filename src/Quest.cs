using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// User provided quest to complete (e.g. explode a sword).  
/// </summary>
public class Quest:IncentiveTimed {
	/// <summary>
	/// Last activation in this session; it is saved
	/// under KeyLastActivation, which the countdown
	/// reads, so it also holds after a restart.
	/// </summary>
	private static DateTime LastActivation;
	/// <summary>
	/// A reminder is only scheduled when local time of day is between 05:00 and 18:00.
	/// </summary>
	private TimeSpan NotifyMin = new TimeSpan(5,0,0);
	private TimeSpan NotifyMax = new TimeSpan(18,0,0);
	/// <summary>
	/// This is 10800 seconds and serves as both the cooldown and the reminder delay.
	/// </summary>
	private const int Cooldown = 3 * 3600; // quest every 3 hours
	private const string KeyNextQuest = "QNext";
	private const string KeyLastActivation = "ffc40200";
	
	protected override void Awake () {
		QuestTracker.Refresh();
		// The base Awake runs after the refresh so it reads the refreshed tracker state.
		base.Awake();
		// Set text udpater after tracker is refreshed so we have correct
		// key to write to the updater
		LocIncentive.SetVars(new object[] {QuestTracker.Status});
		GetComponentInChildren<IncentiveImg>().Set(IncentImg.Coin);
	}
	
	void Start() {
		if (IsComplete())
			RunHighlight();
		StartCoroutine(UpdateProperties());
	}
	
	IEnumerator UpdateProperties() {
		while (gameObject != null)
		{
			// Completion and the countdown both read the stored key, so the countdown also shows
			// after a restart. When remaining is 0 or less, the text is left as it is.
			if (!IncentiveTimed.IsCooldownComplete(KeyLastActivation, Cooldown))
			{
				int remaining = IncentiveTimed.CooldownRemaining(GetLastActivation(KeyLastActivation), Cooldown);
				if (remaining > 0)
				{
					// For example, 3725 s shows as 1 h 2 m 5 s.
					TimeSpan remainingTime = new TimeSpan(0, 0, remaining);
					LocIncentive.SetVars(new object[] {remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds});
					// The key is set only when it changes, not on every tick.
					if (!LocIncentive.GetKey().Equals(KeyNextQuest))
						LocIncentive.SetKey(KeyNextQuest);
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
	
	protected override string GetTextKey() {
		return QuestTracker.TextKey;
	}
	
	protected override bool IsComplete() {
		return QuestTracker.IsComplete();
	}
	
	protected override void Activate() {
		// Real time since startup is used, so Time.timeScale cannot stretch the timestamp.
		LastActivation = Settings.StartupTime.AddSeconds(Time.realtimeSinceStartup);
		IncentiveTimed.SetLastActivation(KeyLastActivation, LastActivation);
		EventManager.FireCoinShower(new CoinShowerEventArgs(QuestTracker.RewardAmt, 0, true));
		FireReward();
		// The tracker is cleared only after RewardAmt has been read for the shower.
		QuestTracker.Clear();
		StopHighlight();
		// Just in case session is still open, remind player later
		if (Util.IsInRange(DateTime.Now.TimeOfDay, NotifyMin, NotifyMax)) {
			Notify.Schedule(Cooldown, "NotifQuest");
		}
	}

	/// <summary>
	/// Quests have no start params, and are checked
	/// earlier than other incentives so they can show a
	/// countdown even if other incentives are unavailable.
	/// </summary>
	public static bool IsAvailable()
	{
		// The first server-timed run seeds the activation with startup time, so the first quest
		// waits a full cooldown.
		if (Settings.IsServerTime() && !PlayerPrefs.HasKey(KeyLastActivation))
			SetLastActivation(KeyLastActivation, Settings.StartupTime);
		return IsCooldownComplete(KeyLastActivation, Cooldown)
			|| (Settings.IsServerTime() && QuestTracker.IsActive() && QuestTracker.IsComplete());
	}

}
