using UnityEngine.Advertisements;

/// <summary>
/// Video ads.
/// </summary>
public static class AdManager
{
	public static bool IsVideoShowing()
	{
		return Advertisement.isShowing;
	}
}
