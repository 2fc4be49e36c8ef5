using UnityEngine;

/// <summary>
/// The play button: starts a game and closes itself.
/// </summary>
public class PlayBuy : MonoBehaviour {
	/// <summary>
	/// The player's intro fires Game once it is over.
	/// </summary>
	public void ClkPlayBuy() {
		EventManager.FirePlay();
		EventManager.FirePostPlay();
		EventManager.FireIntro();
		Destroy(gameObject);
	}
}
