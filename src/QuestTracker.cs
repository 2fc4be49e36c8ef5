using System;
using UnityEngine;

/// <summary>
/// The current quest, saved: knock out Goal times on a target obstacle. Refresh gives a new quest
/// when none is active; the knockout reasons that name the target count towards it.
/// </summary>
public static class QuestTracker
{
	private const string KeyTarget = "QuestTarget";
	private const string KeyCount  = "QuestCount";
	private const string KeyGoal   = "QuestGoal";
	private const int    GoalMax   = 3;
	private const int    CoinsPer  = 100;   // Reward per knockout of the goal

	private static string Target { get { return PlayerPrefs.GetString(KeyTarget); } }
	private static int    Count  { get { return PlayerPrefs.GetInt(KeyCount); } }
	private static int    Goal   { get { return PlayerPrefs.GetInt(KeyGoal); } }

	public static string Status
	{
		get { return string.Format("{0} {1}/{2}", Target, Count, Goal); }
	}

	public static string TextKey
	{
		get { return IsComplete() ? "QuestDone" : "Quest"; }
	}

	public static int RewardAmt
	{
		get { return Goal * CoinsPer; }
	}

	public static bool IsActive()
	{
		return Goal > 0;
	}

	public static bool IsComplete()
	{
		return IsActive() && Count >= Goal;
	}

	/// <summary>
	/// Starts counting knockouts, and picks a random obstacle other than None as a new target when
	/// no quest is active.
	/// </summary>
	public static void Refresh()
	{
		EventManager.OnKnockoutDetailed -= OnKnockoutDetailed;
		EventManager.OnKnockoutDetailed += OnKnockoutDetailed;
		if (!IsActive())
		{
			string[] names = Array.FindAll(Enum.GetNames(typeof(ObstacleRsc)), n => n != ObstacleRsc.None.ToString());
			Set(names[UnityEngine.Random.Range(0, names.Length)].ToLower(), 0, UnityEngine.Random.Range(1, GoalMax + 1));
		}
	}

	public static void Clear()
	{
		Set(string.Empty, 0, 0);
	}

	private static void Set(string target, int count, int goal)
	{
		PlayerPrefs.SetString(KeyTarget, target);
		PlayerPrefs.SetInt(KeyCount, count);
		PlayerPrefs.SetInt(KeyGoal, goal);
	}

	private static void OnKnockoutDetailed(KnockoutEventArgs e)
	{
		if (IsActive() && !IsComplete() && e.Reason == Target)
			PlayerPrefs.SetInt(KeyCount, Count + 1);
	}
}
