using System;
using UnityEngine;

/// <summary>
/// Scream control: the peak level of the microphone's latest samples. Recording starts on first
/// use.
/// </summary>
public static class Scream
{
	private const int   Frequency = 44100;
	private const int   Window    = 1024;   // Latest samples read, about 23 ms
	private const float Threshold = 0.1f;   // Above this the player runs
	private const float Loud      = 0.5f;   // Below this the run is slow

	private static AudioClip Clip;
	private static readonly float[] Samples = new float[Window];

	public static bool IsAboveThreshold()
	{
		return GetLevel() > Threshold;
	}

	public static bool IsSlow()
	{
		return GetLevel() < Loud;
	}

	public static string GetInfo()
	{
		float level = GetLevel();
		return string.Format("Scream {0:0.00} ({1})", level, level <= Threshold ? "quiet" : level < Loud ? "slow" : "run");
	}

	private static float GetLevel()
	{
		if (Clip == null)
			Clip = Microphone.Start(null, true, 1, Frequency);
		// The recording loops over one second, so a window before the start wraps to the end.
		int pos = Microphone.GetPosition(null) - Window;
		Clip.GetData(Samples, pos < 0 ? pos + Frequency : pos);
		float peak = 0;
		foreach (float s in Samples)
			peak = Math.Max(peak, Math.Abs(s));
		return peak;
	}
}
