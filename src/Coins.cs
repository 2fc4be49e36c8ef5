using UnityEngine;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// Holds the player's total count of coins, the twin of Shields. This controller is mostly a UI
/// element.
/// </summary>
public class Coins : MonoBehaviour
{
	#region FIELDS

	private static Text TxtCoins;                   // UI element for displaying total count
	#endregion

	#region PROPERTIES

	public static int Total { get; private set; }   // All coins currently owned
	#endregion

	#region MONOBEHAVIOURS

	/// <summary>
	/// Load our coin count from PlayerPrefs and get the text element.
	/// </summary>
	void Awake()
	{
		Total    = PlayerPrefs.HasKey("Coins") ? Crypto.DecryptInt32(PlayerPrefs.GetString("Coins")) : 0;
		TxtCoins = GetComponent<Text>();
	}

	void OnEnable()
	{
		EventManager.OnCoinShower += OnCoinShower;
	}

	void OnDisable()
	{
		EventManager.OnCoinShower -= OnCoinShower;
	}

	void Start()
	{
		Refresh();
	}
	#endregion

	#region EVENTS

	/// <summary>
	/// Each coin shower adds its amount, times Shields.Mult when it asks for the multiplier.
	/// </summary>
	void OnCoinShower(CoinShowerEventArgs e)
	{
		Add(e.UseMult ? e.Amt * Shields.Mult : e.Amt);
	}
	#endregion

	#region METHODS

	/// <summary>
	/// Updates the UI element.
	/// </summary>
	private static void Refresh()
	{
		TxtCoins.text = Total.ToString();
	}

	/// <summary>
	/// Encrypt the coins value and save it back to PlayerPrefs.
	/// </summary>
	private static void Set()
	{
		PlayerPrefs.SetString("Coins", Crypto.EncryptInt32(Total));
	}

	public static void Add(int num)
	{
		Total += num;
		Set();
		Refresh();
	}

	/// <summary>
	/// Removes coins from the total; a result below zero is refused with an error.
	/// </summary>
	public static void Subtract(int num)
	{
		if (Total - num >= 0)
		{
			Total -= num;
			Set();
			Refresh();
		}
		else
			LogWrap.LogErrorFormat("Could not subtract {0} coins from current total of {1}.", num, Total);
	}
	#endregion
}
