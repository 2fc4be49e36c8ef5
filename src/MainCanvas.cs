using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main canvas: opens the shop and wait menus under itself and keeps the stack of open back
/// menus, newest last.
/// </summary>
public class MainCanvas : MonoBehaviour {
	[SerializeField] ShopMenu PfbShopMenu;
	[SerializeField] WaitMenu PfbWaitMenu;

	internal static readonly List<BackMenu> BackStack = new List<BackMenu>();

	void OnEnable() {
		EventManager.OnShop += OnShop;
		EventManager.OnWait += OnWait;
	}

	void OnDisable() {
		EventManager.OnShop -= OnShop;
		EventManager.OnWait -= OnWait;
	}

	public static int GetBackCount() {
		return BackStack.Count;
	}

	/// <summary>
	/// Clicks the newest menu's back button; the menu leaves the stack when it is disabled.
	/// </summary>
	public static void PopBackMenu() {
		BackStack[BackStack.Count - 1].Back();
	}

	private GameObject Open(GameObject prefab) {
		GameObject clone = Instantiate(prefab);
		clone.transform.SetParent(transform, false);
		return clone;
	}

	private void OnShop(ShopEventArgs e) {
		Open(PfbShopMenu.gameObject).GetComponent<ShopMenu>().Populate(e.Items, e.OfferwallPid);
	}

	private void OnWait(WaitEventArgs e) {
		if (e.Enable) {
			Open(PfbWaitMenu.gameObject).GetComponent<WaitMenu>().Set(e.Id, e.LocKey);
		}
	}
}
