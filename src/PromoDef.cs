/*
 * Asset describing one promotion: its store links, icon and coin reward. The reward is paid only
 * once, because the shared Promo store records which promotions are already rewarded.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PromoDef", menuName = "Obstacles/Promo Definition")]
public class PromoDef : ScriptableObject {
	public PromoItem Id;
	public string LocKey;
	public Sprite Icon;
	public int Coins = 500;
	public bool ComingSoon;

	[TextArea] public string LinkAos;
	[TextArea] public string LinkAmos;
	[TextArea] public string LinkAxos;
	[TextArea] public string LinkIos;

	public bool OnCooldown { get; set; } = false;

	/// <summary>
	/// Android picks the Amazon link, then the Xiaomi link, then the default link, in that order of
	/// priority. iPhone and all listed desktop and editor platforms use the iOS link. Any other
	/// platform gets an empty string.
	/// </summary>
	public string GetLink() {
		string link = string.Empty;

		switch (Application.platform) {
			case RuntimePlatform.Android:
				if (Settings.Amazon) {
					link = LinkAmos;
				} else if (Settings.Xiaomi) {
					link = LinkAxos;
				} else {
					link = LinkAos;
				}
				break;

			case RuntimePlatform.IPhonePlayer:
				link = LinkIos;
				break;

			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.LinuxPlayer:
			case RuntimePlatform.LinuxEditor:
				link = LinkIos;
				break;
		}

		return link;
	}

	/// <summary>
	/// This is also true when Coins is set to 0, not only when the promotion is coming soon or
	/// already rewarded.
	/// </summary>
	public bool IsRewarded() {
		return GetReward() == 0;
	}

	public int GetReward() {
		if (ComingSoon || Promo.Get(Id)) {
			return 0;
		}

		return Coins;
	}

	public void SetRewarded() {
		Promo.Set(Id, true);
	}
}
