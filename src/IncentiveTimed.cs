using System;
using UnityEngine;

/// <summary>
/// An incentive with a cooldown between activations; the last activation is saved under a key.
/// </summary>
public abstract class IncentiveTimed:Incentive {
	/// <summary>
	/// Start-up time plus real time since, so Time.timeScale does not stretch it.
	/// </summary>
	private static DateTime Now {
		get { return Settings.StartupTime.AddSeconds(Time.realtimeSinceStartup); }
	}

	/// <summary>
	/// True when nothing is saved under the key yet.
	/// </summary>
	public static bool IsCooldownComplete(string key, int secs) {
		return !PlayerPrefs.HasKey(key) || CooldownRemaining(GetLastActivation(key), secs) <= 0;
	}

	/// <summary>
	/// Whole seconds left, rounded up, so 0 or less means the cooldown is over.
	/// </summary>
	public static int CooldownRemaining(DateTime last, int secs) {
		return (int)Math.Ceiling((last.AddSeconds(secs) - Now).TotalSeconds);
	}

	/// <summary>
	/// The last activation saved under the key, which must exist.
	/// </summary>
	public static DateTime GetLastActivation(string key) {
		return new DateTime(long.Parse(PlayerPrefs.GetString(key)));
	}

	public static void SetLastActivation(string key, DateTime time) {
		PlayerPrefs.SetString(key, time.Ticks.ToString());
	}
}
