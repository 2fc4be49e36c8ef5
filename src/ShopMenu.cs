/*
 * Shop screen that fills its list from prefab clones and tells listeners when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class ShopMenu : BackMenu {
	[SerializeField] Scrollbar ScbShopItems;
	[SerializeField] Transform PnlShopItems;
	[SerializeField] ShopItemMenu PfbShopItemMenu;
	[SerializeField] ShopOwMenu PfbShopOwMenu;

	/// <summary>
	/// The avatar selection is re-announced only when the current index is an owned unlock.
	/// </summary>
	public void Deactivate() {
		if (Avatars.IsUnlockOwned(Avatars.Idx)) {
			Avatars.FireNewSelection();
		}

		EventManager.FireShopClose();
		Destroy(gameObject);
	}

	/// <summary>
	/// Each item gets its own clone, parented without keeping its world position so that the panel
	/// layout controls placement.
	/// </summary>
	public void Populate(ShopItem[] items, string offerwallPid = null) {
		for (int i = 0; i < items.Length; i++) {
			GameObject clone = Instantiate(PfbShopItemMenu.gameObject);
			clone.transform.SetParent(PnlShopItems, false);
			ShopItemMenu shopItemMenu = clone.GetComponent<ShopItemMenu>();
			shopItemMenu.Set(items[i]);
		}

		if (offerwallPid != null) {
		}

		StartCoroutine(Util.ScrollAfter(2, ScbShopItems, 0f));
	}
}
