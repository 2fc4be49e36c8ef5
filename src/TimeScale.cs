using UnityEngine;

/// <summary>
/// The game's time scale.
/// </summary>
public static class TimeScale
{
	public static float Get()
	{
		return Time.timeScale;
	}

	public static void Set(float scale)
	{
		Time.timeScale = scale;
	}
}
