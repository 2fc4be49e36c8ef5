/*
 * Shop entry for an offerwall placement, with an item image and coin and shield sprites. It
 * receives offerwall events only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Crystal;

public class ShopOwMenu : MonoBehaviour {
	[SerializeField] Image ImgItem;
	[SerializeField] Sprite SprCoins;
	[SerializeField] Sprite SprShields;

	string PlacementId;

	void OnEnable() {
		EventManager.OnOfferwall += OnOfferwall;
	}

	void OnDisable() {
		EventManager.OnOfferwall -= OnOfferwall;
	}

	public void Set(string placementId) {

	}

	public void Open() {

	}

	private void OnOfferwall(OfferwallEventArgs e) {

	}
}
