/// <summary>
/// The items the shop can list.
/// </summary>
public enum ShopItem {
	Shield10,
	Shield100,
	Shield1000
}
