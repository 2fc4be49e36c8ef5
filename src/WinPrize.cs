/*
 * Offers a prize draw once the player has CoinsReq coins. Refresh updates the coins-to-go text
 * every second until IsComplete holds, then enables the button. Activate sets Rewarded, which
 * keeps IsComplete false afterwards, and fires an opening prize event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// Allow for user chance at winning a new avatar
/// </summary>
public class WinPrize:Incentive {
	public const int CoinsReq = 500;
	private bool Rewarded = false;
	void Start() {
		StartCoroutine(Refresh());
	}
	
	System.Collections.IEnumerator Refresh() {
		while (!IsComplete()) {
			RefreshCoinsToGo();
			yield return new WaitForSeconds(1f);
		}
		BtnIncentive.interactable = true;
		LocIncentive.SetKey(GetTextKey());
		RunHighlight();
	}
	
	protected override string GetTextKey() {
		return "WinPrize";
	}
	
	protected override bool IsComplete() {
		return Coins.Total >= CoinsReq && !Rewarded;
	}
	
	protected override void Activate() {
		Rewarded = true;
		EventManager.FirePrize(new PrizeEventArgs(true));
		StopHighlight();
	}
	
	public static bool IsAvailable() {
		bool firstPrizeUnowned = !Avatars.IsUnlockOwned(1);
		bool enoughCoins = Coins.Total >= CoinsReq;
		bool wonByChance = UnityEngine.Random.Range(0f, 1f) < 0.25f;
		return firstPrizeUnowned || enoughCoins || wonByChance;
	}
	
	private void RefreshCoinsToGo() {
		// The clamp keeps the shown count between 0 and 500; for example, 620 coins shows 0 and
		// 120 shows 380.
		LocIncentive.SetKeyVars("CoinsToGo", new object[] {Mathf.Clamp(CoinsReq - Coins.Total, 0, CoinsReq)});
	}
}
