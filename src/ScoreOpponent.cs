using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Crystal;

/// <summary>
/// A simple script that keeps track of the score based on the opponent's current position, which is just the
/// X axis of the transform component. This does not interact with the server - it's just a client-side thing
/// that updates the UI for the user to see how their opponent is doing.
/// </summary>
public class ScoreOpponent : MonoBehaviour
{
	#region FIELDS

	private Transform TfmOpponent; // Transform of the other person controlling a ship in a multiplayer match
	private Text      TxtOpponent; // UI element that displays the opponent's current score
	private int       OppScore;    // Value of the opponent's current score, just an int
	#endregion

	#region MONOBEHAVIOURS

	/// <summary>
	/// Get all of our components, reset the text to zero.
	/// </summary>
	void Awake()
	{
		TxtOpponent      = GetComponent<Text>(); 
		TxtOpponent.text = "0";
	}
	
	/// <summary>
	/// Look for the remote player up to five times, waiting a second between tries,
	/// so we can resolve references that take a bit of time to load.
	/// </summary>
	IEnumerator Start()
	{
		// Five tries one second apart give the remote player about five seconds to appear. After
		// that the score stays at "0" unless SetOpponent assigns a transform.
		for (int i = 0; i < 5; i++)
		{
			GameObject plrNetRemote = GameObject.FindWithTag("PlrNetRemote");
			if (plrNetRemote != null) {
				TfmOpponent = plrNetRemote.transform;
				break;
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Get the opponent's current position, update the UI element if it changed.
	/// </summary>
	void Update()
	{
		if (TfmOpponent != null) {
			// Negative x is clamped to zero, and the cast truncates toward zero, so an x of 12.7
			// shows as 12.
			int currentScore = (int) Mathf.Max(0, TfmOpponent.position.x);
			// The text is only rewritten when the whole number changes, so no new string is built
			// every frame.
			if (currentScore != OppScore) {
				OppScore         = currentScore;
				TxtOpponent.text = OppScore.ToString();
			}
		}
	}
	#endregion

	#region METHODS

	/// <summary>
	/// When we're in the Versus scene we can actually assign the transform to
	/// use for the status of the other player manually via the PlayerIndicator.
	/// </summary>
	public void SetOpponent(Transform opponent)
	{
		// This may replace a transform already found by Start. Passing null stops the updates and
		// leaves the last score shown.
		TfmOpponent = opponent;
	}
	#endregion
}
