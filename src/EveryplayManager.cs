using System;
using UnityEngine;

/// <summary>
/// Screen recording sizes.
/// </summary>
public static class EveryplayManager
{
	/// <summary>
	/// The smaller side of the screen, read fresh each time.
	/// </summary>
	public static int RefResMin
	{
		get { return Math.Min(Screen.width, Screen.height); }
	}
}
