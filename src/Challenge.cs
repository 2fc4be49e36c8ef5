using UnityEngine;

/// <summary>
/// Challenge mode progress.
/// </summary>
public static class Challenge
{
	private const string KeyLevel = "ChallengeLevel";

	/// <summary>
	/// The saved level counts from 0; players see it from 1.
	/// </summary>
	public static int GetLogicalLevel()
	{
		return PlayerPrefs.GetInt(KeyLevel) + 1;
	}
}
