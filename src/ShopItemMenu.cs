using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shop, showing its item.
/// </summary>
public class ShopItemMenu : MonoBehaviour {
	[SerializeField] Text TxtItem;

	public void Set(ShopItem item) {
		TxtItem.text = item.ToString();
	}
}
