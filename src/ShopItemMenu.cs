using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shop, showing its item.
/// </summary>
public class ShopItemMenu : MonoBehaviour {
	[SerializeField] Text TxtItem;

	public ShopItem Item { get; private set; }

	public void Set(ShopItem item) {
		Item = item;
		TxtItem.text = item.ToString();
	}
}
