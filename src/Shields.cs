using UnityEngine;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// Holds and manages the players total count of shields to be used in game. Shields are generally
/// accumulated and added to the total via the shop. This controller is mostly a UI element.
/// </summary>
public class Shields : MonoBehaviour
{
	#region FIELDS

	private const int MaxShields = 999999;          // The maximum possible count

	[SerializeField]
	private TweenCollection TwnShieldsLink;         // Link to prefab for animating UI element

	/// <summary>
	/// These statics are set by the most recent Awake, so the static methods assume one live
	/// instance. Refresh or PlayEquip before any Awake would hit null references.
	/// </summary>
	private static TweenCollection TwnShields;      // Static TweenCollection for animating element
	private static Text     TxtShields;             // UI element for displaying total count
	private static AudioSource AudEquip;            // Audio to play while playing the game
	#endregion

	#region PROPERTIES

	public static int Total { get; private set; }   // All shields currently owned

	public static bool UseShield { get; private set; }

	public static bool Spent { get; private set; }   // A shield was spent on the latest play

	public static int Mult
	{
		get { return Avatars.IsUnlockOwned(30) == true ? 2 : 1; }
	}
	#endregion

	#region MONOBEHAVIOURS

	/// <summary>
	/// Load our shield count from PlayerPrefs. Set the reference to the animation collection
	/// so we can animate the UI element when it changes. Get all of the child components.
	/// </summary>
	void Awake()
	{
		// Grab the key
		Total           = Get();

		// Some status booleans
		TwnShields      = TwnShieldsLink;
		TxtShields      = GetComponent<Text>();
		AudEquip        = GetComponent<AudioSource>();
		// The shield starts switched on whenever any are owned.
		UseShield       = Total > 0;
	}

	/// <summary>
	/// Add some event handlers for when the game starts or the shield is toggled.
	/// </summary>
	void OnEnable()
	{
		EventManager.OnShield += OnShield;
		EventManager.OnPlay   += OnPlay;
		EventManager.OnShieldShower += OnShieldShower;
	}

	/// <summary>
	/// Unset all of our references to prevent memory leaks.
	/// </summary>
	void OnDisable()
	{
		EventManager.OnShield -= OnShield;
		EventManager.OnPlay   -= OnPlay;
		EventManager.OnShieldShower -= OnShieldShower;
	}

	/// <summary>
	/// Update the UI element.
	/// </summary>
	void Start()
	{
		Refresh(false);
	}
	#endregion

	#region EVENTS

	/// <summary>
	/// Set the status of the shield being active.
	/// </summary>
	void OnShield(ShieldEventArgs e)
	{
		UseShield = e.Active;
	}

	/// <summary>
	/// We are playing a game so we stop the equipment audio and subtract one off the top
	/// if the shield is in use.
	/// </summary>
	void OnPlay()
	{		
		PlayEquip(false);
		// OnPlay spends at most one shield per game, and only when one is both switched on and
		// available.
		Spent = UseShield == true && Total > 0;
		if (Spent)
			Subtract(1);
		// Running out switches the shield off, so the next game does not try to spend one.
		if (Total == 0)
			UseShield = false;
	}

	/// <summary>
	/// Each shield shower adds its amount, times Mult when it asks for the multiplier.
	/// </summary>
	void OnShieldShower(ShieldShowerEventArgs e)
	{
		Add(e.UseMult ? e.Amt * Mult : e.Amt);
	}
	#endregion

	#region METHODS

	/// <summary>
	/// Updates the UI element, playing an animation if it's true
	/// </summary>
	public static void Refresh(bool animate)
	{
		TxtShields.text = Total.ToString();
		if (animate)
			TwnShields.RunTweenLoops();
	}

	/// <summary>
	/// Get the amount of shields the player currently has, or zero if none are saved.
	/// </summary>
	private static int Get()
	{
		// The count is stored encrypted under a fixed key, and a missing key reads as zero.
		return PlayerPrefs.HasKey("ffc60000") ? Crypto.DecryptInt32(PlayerPrefs.GetString("ffc60000")) : 0;
	}

	/// <summary>
	/// Encrypt the shields value and save it back to PlayerPrefs.
	/// </summary>
	private static void Set()
	{
		PlayerPrefs.SetString("ffc60000", Crypto.EncryptInt32(Total));
	}

	/// <summary>
	/// Add some more shields to the total and not exceed the maximum possible count.
	/// Update the UI element, playing the animations. Any overage is lost.
	/// </summary>
	public static void Add(int num)
	{
		// Just bought one, turn it on
		if (Total == 0 && num > 0)
		{
			// With no Player object in the scene, the event is fired so listeners learn the shield
			// is on. During a game, the flag is set directly instead.
			if (GameObject.FindWithTag("Player") == null)
				EventManager.FireShield(new ShieldEventArgs(true));
			else
				UseShield = true;
		}
		// Capped at MaxShields. With 999990 owned, adding 100 leaves exactly 999999.
		int tmp = Total + num;
		// Nothing stops a negative num, and a result below zero is not clamped here.
		Total   = tmp > MaxShields ? MaxShields : tmp;
		Set();
		Refresh(true);
	}

	/// <summary>
	/// Removes a shield from previously stored shields and updates the UI element.
	/// Overage is simply removed.
	/// </summary>
	public static void Subtract(int num)
	{
		// CanSubtract already rules out a negative result, so the clamp below never comes into
		// play for valid input.
		if (CanSubtract(num) == true)
		{
			int tmp = Total - num;
			Total   = tmp < 0 ? 0 : tmp;
			Set();
			Refresh(false);
		}
		else
			LogWrap.LogErrorFormat("Could not subtract {0} shields from current total of {1}.", num, Total);
	}

	/// <summary>
	/// Determines whether this instance can subtract the specified num.
	/// </summary>
	public static bool CanSubtract(int num)
	{
		return Total - num >= 0;
	}

	/// <summary>
	/// Starts and stops the shield equipment audio clip.
	/// </summary>
	public static void PlayEquip(bool play)
	{
		if (play)
			AudioWrap.Play(AudCat.Sfx, AudEquip, AudEquip.clip);
		else
			AudioWrap.Stop(AudEquip);
	}

	/// <summary>
	/// When clicking the icon in the upper right corner, open the shop scene and
	/// Show only the shield items to view and purchase.
	/// </summary>
	public void ClkBuy()
	{
		// Opening the shop is ignored while Settings.IsAction is set.
		if(!Settings.IsAction)
			EventManager.FireShop(new ShopEventArgs(new ShopItem[] { ShopItem.Shield10, ShopItem.Shield100, ShopItem.Shield1000 }, null));
	}
	#endregion
}
