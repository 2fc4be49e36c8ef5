/*
 * Shows the outcome of a versus match, then pays out and ends the game. DisplayResult must run
 * first, because DisplayReward reads the winner and pot it stores. The object destroys itself
 * after the game-over event.
 */
using UnityEngine;
using System.Collections;
using Crystal;
using Photon;

public class VsResultMenu : PunBehaviour {
	[SerializeField] LocText LocResult;
	[SerializeField] AudioSource AudResult;
	[SerializeField] AudioClip ClpWin;
	[SerializeField] AudioClip ClpLose;

	const string VsDraw = "VsDraw";
	const string VsLose = "VsLose";
	const string VsWin = "VsWin";

	/// <summary>
	/// A value of -10 marks a draw. Any ID other than the local player's or -10 counts as a loss.
	/// </summary>
	int WinnerId = 0;
	int Pot = 0;

	void Deactivate() {
		Destroy(gameObject);
	}

	public void DisplayResult(int winnerId, int pot) {
		WinnerId = winnerId;
		Pot = pot;

		if (WinnerId == PhotonNetwork.player.ID) {
			LocResult.SetKey(VsWin);
			AudioWrap.Play(AudCat.Sfx, AudResult, ClpWin);

		} else if (WinnerId == -10) {
			LocResult.SetKey(VsDraw);
			AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);

		} else {
			LocResult.SetKey(VsLose);
			AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);
		}
	}

	public void DisplayReward() {
		float delay = 1f;
		// Integer division, so larger pots use smaller fractions: a pot of 800 gives 800 / 16 =
		// 50, and a pot of 400 gives 400 / 8 = 50.
		int shower = Pot >= 500 ? Pot / 16 : Pot / 8;

		// A draw pays half the pot. A loss fires no shower and ends after 1 second instead of 4.
		if (WinnerId == PhotonNetwork.player.ID) {
			delay = 4f;
			EventManager.FireCoinShower(new CoinShowerEventArgs(Pot, shower, false));

		} else if (WinnerId == -10) {
			delay = 4f;
			EventManager.FireCoinShower(new CoinShowerEventArgs(Pot/2, shower, false));
		}

		StartCoroutine(FireGameOver(delay));
	}

	private IEnumerator FireGameOver(float delay) {
		yield return new WaitForSeconds(delay);
		EventManager.FireGameOver();
		Deactivate();
	}
}
