using UnityEngine;

public enum PromoItem {
	Web,
	Video
}

/// <summary>
/// Whether each promotion's reward has been claimed, saved.
/// </summary>
public static class Promo
{
	public static bool Get(PromoItem item)
	{
		return PlayerPrefs.GetInt("Promo" + item) == 1;
	}

	public static void Set(PromoItem item, bool rewarded)
	{
		PlayerPrefs.SetInt("Promo" + item, rewarded ? 1 : 0);
	}
}
