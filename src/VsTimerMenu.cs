/*
 * Versus countdown that shows 5 down to 0, one step per second, and knocks the player out when
 * time runs out. A versus result stops it by destroying the object.
 */
using UnityEngine;
using System.Collections;
using Crystal;
using Photon;
using UnityEngine.UI;

public class VsTimerMenu : PunBehaviour {
	[SerializeField] Text TxtTimer;
	[SerializeField] TweenCollection TwnTimer;
	[SerializeField] AudioSource AudTimeout;

	int TimeLeft = 5;

	void OnEnable() {
		EventManager.OnVsResult += OnVsResult;
	}

	void OnDisable() {
		EventManager.OnVsResult -= OnVsResult;
	}

	void Start() {
		StartCoroutine(RunTimer());
	}

	private IEnumerator RunTimer() {
		TxtTimer.text = TimeLeft.ToString();
		TwnTimer.RunTweenLoops();

		// The sound plays on the step that reaches 0, and the knockout follows one second later.
		while (TimeLeft > 0) {
			yield return new WaitForSeconds(1);
			TimeLeft--;
			TxtTimer.text = TimeLeft.ToString();
			TwnTimer.RunTweenLoops();

			if (TimeLeft == 0) {
				AudioWrap.Play(AudCat.Sfx, AudTimeout, AudTimeout.clip);
			}
		}

		yield return new WaitForSeconds(1f);

		Player.ForceKnockout(Versus.KoReasonTimer);
	}

	/// <summary>
	/// Destroying the object also stops RunTimer, so no knockout happens once a result has arrived.
	/// The destroy waits one frame rather than happening inside the event handler.
	/// </summary>
	private void OnVsResult(VsResultEventArgs e) {
		StartCoroutine(DestroyDelayed());
	}

	private IEnumerator DestroyDelayed() {
		yield return null;
		Destroy(gameObject);
	}
}
